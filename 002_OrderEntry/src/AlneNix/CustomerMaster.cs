/*
 * Describes the customer master table, its change-log table and a view over the two as
 * TransactionTable subclasses built on one shared set of FieldDef columns. setFieldAll fills in
 * each column's caption, kind, type, length, default, required and not-null flags, check text and
 * choice list. Init then builds indexes over those configured columns and calls setIndexList.
 * CustomerMasterLog inherits every master column, adds LID, MKubu and OrgDate, and replaces the
 * master's indexes with a unique key on OrgDate and LID. CustomerMasterView inherits the log
 * layout and builds its select text from the log and master tables held by AppStartup.
 */
namespace AlneNix
{
    public class CustomerMaster : TransactionTable // (得意先) >>> (得意先.Primary = 得意先.得意先コード)
    {

        /// <summary>
        /// Calls the base first, so TransactionTable's own columns are set up before any column of
        /// this table; each call below then configures one FieldDef declared further down.
        /// SetFieldFromField calls name a shared Teigi field and mostly pass UnKind, Unknown and 0
        /// for kind, type and length, which leaves that Teigi field as the only other input for
        /// those attributes. SetField calls give every attribute inline.
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();

            // Has no check text and no choice list, unlike TaxH and CustKu, which name the same
            // Teigi template but add both.
            this.SkyTermsM.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(44437), TFieldKind.UnKind, TFieldType.Unknown
                 , 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl
                 , "", null, null, "", null);
            // The range is kept only through the check text: for a Name of D it reads "D Between 1
            // and 31". Name is read when the argument is evaluated, which is before SetField runs.
            // The default passed is 31, the top of that range.
            this.SkyTermsD.SetField(MessageTranslator.TransMsg(44438), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, 31, TRequired.NullOK, TNotNull.NullOK, this.SkyTermsD.Name + " Between 1 and 31", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // The ChoiceItem values 0, 1 and 2 are the same set the check text allows. A value
            // added to one list has to be added to the other as well if it is to be both
            // selectable and storable.
            this.TaxH.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(44415), TFieldKind.UnKind, TFieldType.Unknown
                 , 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, this.TaxH.Name + " in (0,1,2)", "", TFieldTp.tpNon
                 , 0, new System.Collections.Generic.List<ChoiceItem>() {
        new ChoiceItem(0, MessageTranslator.TransMsg(44416), "")
        , new ChoiceItem(1, MessageTranslator.TransMsg(44417), "")
        , new ChoiceItem(2, MessageTranslator.TransMsg(54850), "")}
                 , System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44415), null);
            // Stored as a 9-character string with the tpDate type, not as a date column type.
            this.LastSimeDate.SetField(MessageTranslator.TransMsg(45038), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null,
                 System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);


            // This is the only key column of the table, and both its required and not-null flags
            // are set to NG. Its length comes from IdSource.BumoLen, so changing that constant
            // changes the length of this column.
            this.Cust.SetField(MessageTranslator.TransMsg(3316), TFieldKind.StrCode, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField
                , 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // Sized by IdSource.CompLen, and it is the only column here that uses ImeMode.On; Init
            // builds a non-unique index on it.
            this.CName.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null
                , System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
            // DesName, DesNameGenp and DesNameSkyu name the same Teigi template and differ only in
            // their two message arguments.
            this.DesName.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(13059), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK
                 , "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(13762), null);
            this.DesNameGenp.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(17034), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK
                 , "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(17056), null);
            this.DesNameSkyu.SetFieldFromField(Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(17035), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK
                , "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(17057), null);
            // CaleN and YLead both default to 1.
            this.CaleN.SetFieldFromField(Teigi.Sect.CaleN, MessageTranslator.TransMsg(3190), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(953), null);
            this.YLead.SetFieldFromField(Teigi.Item.Lead, MessageTranslator.TransMsg(3342), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(948), null);
            // Takes the choice values -999, -1, 0, 1 and 999 with a default of 0. Unlike the other
            // choice columns here, no check text is passed, so nothing in this call limits the
            // stored value to those five.
            this.DelNaijiKikan.SetField(MessageTranslator.TransMsg(6414), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0
                , new System.Collections.Generic.List<ChoiceItem>() {
        new ChoiceItem(-999, MessageTranslator.TransMsg(32124),MessageTranslator.TransMsg(32125))
        , new ChoiceItem(-1, MessageTranslator.TransMsg(32126),MessageTranslator.TransMsg(32127))
        , new ChoiceItem(0, MessageTranslator.TransMsg(32128),MessageTranslator.TransMsg(32129))
        , new ChoiceItem(1, MessageTranslator.TransMsg(32130),MessageTranslator.TransMsg(32131))
        , new ChoiceItem(999, MessageTranslator.TransMsg(32132),MessageTranslator.TransMsg(32133))}
                , System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // Kind and type are given explicitly as FloatGaku and Decimal even though a Teigi
            // template is named. The required flag is NullOK while the not-null flag is NullNG,
            // with a default of 0.
            this.OverTake.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(10097), TFieldKind.FloatGaku, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG
                 , "", "", TFieldTp.tpJBGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(10150), null);
            // The choices -1, 0 and 1 match the check text "Name in (-1,0,1)".
            this.HasuuGaku.SetField(MessageTranslator.TransMsg(24356), TFieldKind.IntKubun, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, this.HasuuGaku.Name + " in (-1,0,1)"
                , "", TFieldTp.tpNon, 0, new System.Collections.Generic.List<ChoiceItem>() {
        new ChoiceItem(-1, MessageTranslator.TransMsg(4798), "")
        , new ChoiceItem(0, MessageTranslator.TransMsg(4799), "")
        , new ChoiceItem(1, MessageTranslator.TransMsg(4800), "")}
                 , System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            // Uses the same values as HasuuGaku, but the caption for 0 comes from message 32134
            // instead of 4799; the captions for -1 and 1 are shared.
            this.HasuuTax.SetField(MessageTranslator.TransMsg(24357), TFieldKind.IntKubun, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, this.HasuuTax.Name + " in (-1,0,1)", "", TFieldTp.tpNon
                , 0, new System.Collections.Generic.List<ChoiceItem>() {
        new ChoiceItem(-1, MessageTranslator.TransMsg(4798), "")
        , new ChoiceItem(0, MessageTranslator.TransMsg(32134), "")
        , new ChoiceItem(1, MessageTranslator.TransMsg(4800), "")}
                 , System.Windows.Forms.ImeMode.Off, "", "", "", "", null, null);
            this.BunrC.SetFieldFromField(Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(3050), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon
                 , 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            this.Busho.SetFieldFromField(Teigi.Sect.Busho, MessageTranslator.TransMsg(3191), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon
                 , 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            this.Hito.SetFieldFromField(Teigi.Sect.Hito, MessageTranslator.TransMsg(3194), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon
                 , 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            this.Tel.SetFieldFromField(Teigi.Sect.Tel, MessageTranslator.TransMsg(3195), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null
                , System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            this.Fax.SetFieldFromField(Teigi.Sect.Fax, MessageTranslator.TransMsg(3196), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null
                , System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            // The check text allows 0 to 31, one lower at the bottom than SkyTermsD's 1 to 31; the
            // default is 31.
            this.Sime.SetFieldFromField(Teigi.Sect.Sime, MessageTranslator.TransMsg(3197), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 31, TRequired.NullOK, TNotNull.NullOK, this.Sime.Name + " Between 0 and 31"
                , "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            this.Kamoku.SetFieldFromField(Teigi.Sect.Kamoku, MessageTranslator.TransMsg(3198), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0
                 , null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(954), null);
            // Passes IdSource.CurreLen as its length, the only SetFieldFromField call in this
            // table that sets one.
            this.Curre.SetFieldFromField(Teigi.Sect.Curre, MessageTranslator.TransMsg(3328), TFieldKind.UnKind, TFieldType.Unknown, IdSource.CurreLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", ""
                , TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(952), null);
            this.Zip.SetFieldFromField(Teigi.Sect.Zip, MessageTranslator.TransMsg(3200), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon
                , 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            this.Adr1.SetFieldFromField(Teigi.Sect.Adr1, MessageTranslator.TransMsg(3201), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon
                , 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            this.Adr2.SetFieldFromField(Teigi.Sect.Adr2, MessageTranslator.TransMsg(3202), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0
                , null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null);
            this.Mail.SetFieldFromField(Teigi.Sect.Mail, MessageTranslator.TransMsg(7615), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0
                 , null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(957), null);
            // Note and SysNote use Misettei for both the required and not-null flags, unlike every
            // other column here, and pass "" rather than null as their last argument.
            this.Note.SetFieldFromField(Teigi.Sect.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon
                , 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
            this.SysNote.SetFieldFromField(Teigi.Sect.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon
                , 0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
            // The check text and the choices both cover 0, 1 and 2, with a default of 0. This call
            // passes one more trailing argument than the other SetFieldFromField calls.
            this.CustKu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK
                 , this.CustKu.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new System.Collections.Generic.List<ChoiceItem>() {
        new ChoiceItem(0, MessageTranslator.TransMsg(45422), "")
        , new ChoiceItem(1, MessageTranslator.TransMsg(45423), "")
        , new ChoiceItem(2, MessageTranslator.TransMsg(45424), "")}
                 , System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // Same kind, length source and tpChkCodeKeyField type as Cust, but NullOK on both
            // flags, so this column may be empty where Cust may not.
            this.LinkCust.SetField(MessageTranslator.TransMsg(45425), TFieldKind.StrCode, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCodeKeyField
                , 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(45426), null, null);
        }

        /// <summary>
        /// Calls base.Init first, then sets a unique primary index on Cust and a non-unique Index1
        /// on CName. setIndexList runs last, after both are assigned. These indexes refer to the
        /// same FieldDef objects that setFieldAll configures.
        /// </summary>
        public override void Init()
        {
            base.Init();

            PrimaryIndex = new IndexDef(new FieldDef[] { Cust }, true);
            Index1 = new IndexDef(new FieldDef[] { CName }, false);
            setIndexList();
        }

        /// <summary>
        /// Field initializers run before any constructor body, including the base constructor's, so
        /// every FieldDef here exists from the start of construction.
        /// </summary>
        public FieldDef Cust = new FieldDef();
        public FieldDef SkyTermsM = new FieldDef();
        public FieldDef SkyTermsD = new FieldDef();
        public FieldDef TaxH = new FieldDef();
        public FieldDef CName = new FieldDef();
        public FieldDef DesName = new FieldDef();
        public FieldDef DesNameGenp = new FieldDef();
        public FieldDef DesNameSkyu = new FieldDef();
        public FieldDef CaleN = new FieldDef();
        public FieldDef YLead = new FieldDef();
        public FieldDef DelNaijiKikan = new FieldDef();
        public FieldDef OverTake = new FieldDef();
        public FieldDef HasuuGaku = new FieldDef();
        public FieldDef HasuuTax = new FieldDef();
        public FieldDef BunrC = new FieldDef();
        public FieldDef Busho = new FieldDef();
        public FieldDef Hito = new FieldDef();
        public FieldDef Tel = new FieldDef();
        public FieldDef Fax = new FieldDef();
        public FieldDef Sime = new FieldDef();
        public FieldDef LastSimeDate = new FieldDef();
        public FieldDef Kamoku = new FieldDef();
        public FieldDef Curre = new FieldDef();
        public FieldDef Zip = new FieldDef();
        public FieldDef Adr1 = new FieldDef();
        public FieldDef Adr2 = new FieldDef();
        public FieldDef Mail = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();
        public FieldDef CustKu = new FieldDef();
        public FieldDef LinkCust = new FieldDef();

        /// <summary>
        /// Sets the physical name XCUST and marks the table as a master. Subclass constructors run
        /// this body first and then overwrite these four properties, so CustomerMasterLog ends up
        /// as XLCST and CustomerMasterView as VCUST.
        /// </summary>
        public CustomerMaster(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XCUST"; TableCaption = MessageTranslator.TransMsg(760); TableType = TTableType.Table; TableKind = TTableKind.Master;
        }

    }

    /// <summary>
    /// Has the same columns as CustomerMaster plus three log columns, and is keyed by OrgDate and
    /// LID instead of Cust.
    /// </summary>
    public class CustomerMasterLog : CustomerMaster
    {

        /// <summary>
        /// The three log columns are configured before base.setFieldAll, so their calls run before
        /// those of TransactionTable and CustomerMaster. LID is an auto-incrementing long. LID,
        /// MKubu and OrgDate are all not-null, and OrgDate is also required.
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
        /// base.Init has already set the Cust primary index and the CName Index1 and run
        /// setIndexList once. Indexs is cleared and Index1 nulled before the OrgDate-plus-LID
        /// primary index is set, so none of the entries from that first call carry over into the
        /// second setIndexList.
        /// </summary>
        public override void Init()
        {
            base.Init();

            Indexs.Clear(); Index1 = null;
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            setIndexList();
        }

        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();

        public CustomerMasterLog(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "XLCST"; TableCaption = MessageTranslator.TransMsg(37685); TableType = TTableType.Table; TableKind = TTableKind.MasterLog;
        }
    }

    /// <summary>
    /// Takes every column and the OrgDate-plus-LID key from CustomerMasterLog, but its type is set
    /// to a view.
    /// </summary>
    public class CustomerMasterView : CustomerMasterLog
    {
        public CustomerMasterView(SqlBuilder dbLib) : base(dbLib)
        {
            TableName = "VCUST"; TableCaption = MessageTranslator.TransMsg(37686); TableType = TTableType.View; TableKind = TTableKind.MasterView;
        }

        /// <summary>
        /// Built on every read by passing the log table first and the master table second to
        /// MakeLogViewSQL. Both come from AppStartup, so the result depends on those two members at
        /// the time of reading.
        /// </summary>
        public override string ViewSelect
        {
            get { return MakeLogViewSQL(AppStartup.LCstTbl, AppStartup.CustTbl); }
        }
    }
}
