/*
 * Describes the sales price table, its change-log table and a view over the two, in the same
 * pattern as the customer master. setFieldAll configures every FieldDef column, Init builds
 * indexes and calls setIndexList, and each subclass renames the table in its constructor. Rows are
 * keyed by an integer BID, while two non-unique indexes cover Code, CCode and Cust, one of them
 * also TDate. The log subclass adds LID, MKubu and OrgDate and replaces every index with a unique
 * key on OrgDate and LID. The view reuses that layout and builds its select text from AppStartup's
 * log and master tables.
 */
namespace AlneNix
{

    public class SalesPriceMaster : TransactionTable
    {

        /// <summary>
        /// Runs TransactionTable's setup first, then configures each price column. Code, TDate and
        /// EDate are all required and not-null, so a price row needs a code, a start date and an
        /// end date set.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();

            // An integer ID that is required and not-null, with a default of 0; Init makes it the
            // unique primary index.
            BID.SetField("BID", TFieldKind.ID, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off
                , "", "", "", MessageTranslator.TransMsg(20551), null);

            Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null);
            // Uses tpOneSpc and IdSource.CodeLen. It is NullOK on both flags, yet it appears in
            // both secondary indexes.
            CCode.SetField(MessageTranslator.TransMsg(3343), TFieldKind.StrCode, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpOneSpc
                , 0, null
                , System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3344), null);
            // Uses tpChkCode, where the customer master's own key column uses tpChkCodeKeyField.
            // Both flags are NullOK here, so a price row can leave Cust empty.
            Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                , TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null);
            TDate.SetFieldFromField(Teigi.FieldMaster.SDate, MessageTranslator.TransMsg(3173), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", ""
                , TFieldTp.tpSDate, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(955), null);
            EDate.SetFieldFromField(Teigi.FieldMaster.EDate, MessageTranslator.TransMsg(17000), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", ""
                , TFieldTp.tpEDate, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(958), null);
            TVol.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3174), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1001), null);
            // The required flag is NullNG while the not-null flag is NullOK, the reverse of TVol's
            // pairing. Kind and type are given explicitly as FloatGaku and Decimal.
            Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3346), TFieldKind.FloatGaku, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", ""
                , TFieldTp.tpJBTank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(4600), null);
            APrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3347), TFieldKind.FloatGaku, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", ""
                , TFieldTp.tpJBTank, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32135), null);
            // The check text, "R>=0" for a Name of R, rejects negative rates. Name is read before
            // SetFieldFromField runs.
            TaxRate.SetFieldFromField(Teigi.FieldMaster.FloatTaxRate, MessageTranslator.TransMsg(24113), TFieldKind.FloatRitu, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, TaxRate.Name + ">=0", ""
                 , TFieldTp.tpTaxRate, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null);
            // The default of 1 lies within the 0 and 1 allowed by both the check text and the two
            // choices.
            TaxKubu.SetField(MessageTranslator.TransMsg(24114), TFieldKind.IntKubun, TFieldType.Int, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, TaxKubu.Name + " in (0,1)", "", TFieldTp.tpNon, 0
                , new System.Collections.Generic.List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31951), ""), new ChoiceItem(1, MessageTranslator.TransMsg(31952), "") }, System.Windows.Forms.ImeMode.Off, "", "", "", "", null);
            // Kind is IntCount while the type is Decimal.
            SousuuOut.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3348), TFieldKind.IntCount, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", ""
                , TFieldTp.tpJVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null);
            SouOutKinGaku.SetFieldFromField(Teigi.StockFieldDefinitions.SouKinGaku, MessageTranslator.TransMsg(3349), TFieldKind.FloatGaku, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", ""
                , TFieldTp.tpJBGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null);
            // Stored as a 9-character string of kind StrDateShift with the tpDate type, like
            // LastSimeDate in the customer master.
            FDate.SetField(MessageTranslator.TransMsg(3350), TFieldKind.StrDateShift, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate
                , 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null);
            Hokan.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(3361), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(9965), null);
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209), null);
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037), null);
        }

        /// <summary>
        /// After base.Init, sets BID as the unique primary index and adds two non-unique indexes
        /// that list Code, CCode and Cust in different orders, with Index1 adding TDate at the end.
        /// setIndexList runs after all three are assigned.
        /// </summary>
        public override void Init()
        {
            base.Init();

            PrimaryIndex = new IndexDef(new FieldDef[] { BID }, true);
            Index1 = new IndexDef(new FieldDef[] { Code, CCode, Cust, TDate }, false);
            Index2 = new IndexDef(new FieldDef[] { CCode, Code, Cust }, false);
            setIndexList();
        }

        public FieldDef BID = new FieldDef();
        public FieldDef Code = new FieldDef(); //品番
        public FieldDef CCode = new FieldDef();
        public FieldDef Cust = new FieldDef();
        public FieldDef TDate = new FieldDef(); //開始日
        public FieldDef EDate = new FieldDef(); //終了日
        public FieldDef TVol = new FieldDef();
        public FieldDef Price = new FieldDef(); //値段
        public FieldDef APrice = new FieldDef();
        public FieldDef TaxRate = new FieldDef();
        public FieldDef TaxKubu = new FieldDef();
        public FieldDef SousuuOut = new FieldDef();
        public FieldDef SouOutKinGaku = new FieldDef();
        public FieldDef FDate = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// Sets XBAIK. The constructors of SalesPriceMasterLog and SalesPriceMasterView run this
        /// body first and then overwrite the name, caption, type and kind.
        /// </summary>
        public SalesPriceMaster(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XBAIK"; TableCaption = MessageTranslator.TransMsg(768); TableType = TTableType.Table; TableKind = TTableKind.Master;
        }

    }

    public class SalesPriceMasterLog : SalesPriceMaster
    {

        /// <summary>
        /// The log columns are configured before base.setFieldAll, as in CustomerMasterLog, with
        /// the same captions and flags.
        /// </summary>
        public override void setFieldAll()
        {
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null
                , System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null);
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null
                , System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null);
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null);
            base.setFieldAll();
        }

        /// <summary>
        /// Clears Indexs and nulls both Index1 and Index2 left by base.Init, so neither the BID
        /// primary nor the two Code/CCode/Cust indexes carry into the log table. Only the
        /// OrgDate-plus-LID key is then set before setIndexList runs again.
        /// </summary>
        public override void Init()
        {
            base.Init();

            Indexs.Clear(); Index1 = null; Index2 = null;
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            setIndexList();
        }

        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();

        public SalesPriceMasterLog(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XLBAI"; TableCaption = MessageTranslator.TransMsg(37687); TableType = TTableType.Table; TableKind = TTableKind.MasterLog;
        }
    }

    public class SalesPriceMasterView : SalesPriceMasterLog
    {
        public SalesPriceMasterView(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "VBAIK"; TableCaption = MessageTranslator.TransMsg(37688); TableType = TTableType.View; TableKind = TTableKind.MasterView;
        }

        /// <summary>
        /// Recomputed on each read, with AppStartup.LBaiTbl as the log table and AppStartup.BaikTbl
        /// as the master, in the same argument order as the customer view.
        /// </summary>
        public override string ViewSelect
        {
            get { return MakeLogViewSQL(AppStartup.LBaiTbl, AppStartup.BaikTbl); }
        }
    }
}
