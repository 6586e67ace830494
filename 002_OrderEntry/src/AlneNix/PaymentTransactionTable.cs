/*
 * Defines two tables. XPAYA is a detail table keyed by PayOrder, PayEda and Bun; XLPYA is a log
 * table that inherits every XPAYA field and adds LID, MKubu and OrgDate. Each constructor sets the
 * name, caption, type and kind. In the log class, setFieldAll configures its three extra fields
 * and then calls the detail version, which in turn calls its own base first. The log class's Init
 * lets the detail Init build the detail key, then discards it and rebuilds the indexes on OrgDate
 * plus LID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    /*支払明細Tableクラス */
    public class PaymentTransactionTable : TransactionTable
    {
        /// <summary>
        /// PaymentLogTable inherits all eighteen of these members, so any change here also changes
        /// the log table's field set.
        /// </summary>
        public FieldDef PayOrder = new FieldDef();
        public FieldDef PayEda = new FieldDef();
        public FieldDef Bun = new FieldDef();
        public FieldDef PMonth = new FieldDef();
        public FieldDef PayeeCode = new FieldDef();
        public FieldDef PayH = new FieldDef();
        public FieldDef SimeDate = new FieldDef();
        public FieldDef PDate = new FieldDef();
        public FieldDef YoteiGaku = new FieldDef();
        public FieldDef Tax = new FieldDef();
        public FieldDef PayGaku = new FieldDef();
        public FieldDef Curre = new FieldDef();
        public FieldDef Bill = new FieldDef();
        public FieldDef Bank = new FieldDef();
        public FieldDef Charge = new FieldDef();
        public FieldDef Keiri = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// The detail fields are configured only after base.setFieldAll returns. When this method
        /// is called through PaymentLogTable, the log's own fields have already been set before
        /// this method runs.
        /// </summary>
        public override void setFieldAll()
        {
            //base
            base.setFieldAll();

            //write here
            PayOrder.SetField(MessageTranslator.TransMsg(44423), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // PayEda is part of the primary key, yet it pairs TRequired.NullOK with
            // TNotNull.NullNG.
            PayEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // Bun is the third key field. It is marked tpKeyField, and both of its null flags are
            // NullNG.
            Bun.SetField(MessageTranslator.TransMsg(3255), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "");
            // PMonth is marked tpKeyField but is not in the primary index.
            PMonth.SetField(MessageTranslator.TransMsg(44439), TFieldKind.UnKind, TFieldType.String, 6, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "");
            PayeeCode.SetField(MessageTranslator.TransMsg(44434), TFieldKind.StrCode, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // This repeats the PayH codes and choice list used by the master and summary tables.
            PayH.SetField(MessageTranslator.TransMsg(44256), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullNG, TNotNull.NullNG, " PAYH in ('CSH','CHK','TRS','BLL','OFS','OTR')", "", TFieldTp.tpNon, 0, new List<ChoiceItem> { new ChoiceItem("CSH", MessageTranslator.TransMsg(9372)), new ChoiceItem("CHK", MessageTranslator.TransMsg(9373)), new ChoiceItem("TRS", MessageTranslator.TransMsg(33174)), new ChoiceItem("BLL", MessageTranslator.TransMsg(9353)), new ChoiceItem("OFS", MessageTranslator.TransMsg(9374)), new ChoiceItem("OTR", MessageTranslator.TransMsg(4200)) }, ImeMode.NoControl, "", null, null, "", null, null);
            SimeDate.SetField(MessageTranslator.TransMsg(45127), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "");
            PDate.SetField(MessageTranslator.TransMsg(44447), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "");
            YoteiGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44258), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            PayGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44448), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            Curre.SetField(MessageTranslator.TransMsg(3328), TFieldKind.StrCode, TFieldType.String, IdSource.CurreLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            Bank.SetField(MessageTranslator.TransMsg(9367), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // Bill is the only field here with a fixed length of 26; the other text identifiers
            // take their lengths from IdSource values.
            Bill.SetField(MessageTranslator.TransMsg(9368), TFieldKind.UnKind, TFieldType.String, 26, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // Charge uses the FloatGaku template with the same settings as YoteiGaku and PayGaku.
            Charge.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44427), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            // Keiri is the only field in the three tables that passes true in the position where
            // every other call passes false. Its check text admits 0, 1, 2 and 9, while the choice
            // list offers 0, 1 and 2.
            Keiri.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(15922), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, Keiri.Name + " in(0,1,2,9)", "", TFieldTp.tpNon, 0, new List<ChoiceItem> { new ChoiceItem(0, MessageTranslator.TransMsg(17880)), new ChoiceItem(1, MessageTranslator.TransMsg(32091)), new ChoiceItem(2, MessageTranslator.TransMsg(32092)) }, ImeMode.NoControl, "", null, null, "", null, "");
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");
        }

        public override void Init()
        {
            base.Init();

            // Rows sharing PayOrder and PayEda are told apart by Bun.
            PrimaryIndex = new IndexDef(new FieldDef[] { PayOrder, PayEda, Bun }, true);
            setIndexList();
        }

        /****************************************
         * Constractor
         * **************************************/
        public PaymentTransactionTable(SqlBuilder dbLib) : base(dbLib)
        {
            //テーブル情報セット
            TableName = "XPAYA";
            TableCaption = MessageTranslator.TransMsg(44449);//支払明細
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }
    }

    /*支払明細ログTableクラス */
    public class PaymentLogTable : PaymentTransactionTable
    {
        /// <summary>
        /// LID, MKubu and OrgDate exist only on the log table.
        /// </summary>
        public FieldDef LID = new FieldDef();
        public FieldDef MKubu = new FieldDef();
        public FieldDef OrgDate = new FieldDef();
        /// <summary>
        /// The log fields are configured before base.setFieldAll, so they are set up before any
        /// inherited field.
        /// </summary>
        public override void setFieldAll()
        {
            // LID is an auto-increment long marked tpId. It is required to be non-null in storage
            // but not on input, and it forms the second half of the log key.
            LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867), null, null);
            // MKubu is a 2-character string whose second caption text comes from a separate
            // message number.
            MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
            // OrgDate comes from the Teigi.FieldMaster.OrgDate template, both of its null flags
            // are NullNG, and it leads the log's primary key.
            OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186), null, "");

            base.setFieldAll();
        }
        public override void Init()
        {
            // base.Init installs the detail key of PayOrder, PayEda and Bun and calls
            // setIndexList. The lines that follow undo that result.
            base.Init();

            // Indexs is emptied and Index1 is cleared so that the index setup left by base.Init is
            // not carried into the log table. Only the OrgDate plus LID key is then registered.
            Indexs.Clear();
            Index1 = null;
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);
            setIndexList();
        }

        /****************************************
         * Constractor
         * **************************************/
        public PaymentLogTable(SqlBuilder dbLib) : base(dbLib)
        {
            //テーブル情報セット
            TableName = "XLPYA";
            TableCaption = MessageTranslator.TransMsg(46141);//支払明細ログ
            TableType = TTableType.Table;
            // TransactionLog separates this table from the Transaction kind it inherits from
            // XPAYA.
            TableKind = TTableKind.TransactionLog;
        }
    }
}
