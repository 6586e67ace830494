/*
 * Defines the XPAYM master table, keyed by PayeeCode alone, as a TransactionTable subclass with
 * seventeen FieldDef members. The constructor sets the table name, the translated caption, the
 * table type and the Master kind. setFieldAll first lets the base class set up its own fields and
 * then configures every member: caption, kind, type, length source, null flags, check expression
 * and, for coded columns, a choice list. Init builds on the base index setup by making PayeeCode
 * the primary index and then calling setIndexList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    /*支払先マスターTableクラス */
    public class PaymentMasterTable : TransactionTable
    {
        /// <summary>
        /// Each field object is created by its initializer, so it exists before setFieldAll or Init
        /// uses it; Init needs PayeeCode to be non-null when it builds the primary index.
        /// </summary>
        public FieldDef PayeeCode = new FieldDef();
        public FieldDef PName = new FieldDef();
        public FieldDef Bank = new FieldDef();
        public FieldDef ANum = new FieldDef();
        public FieldDef GName = new FieldDef();
        public FieldDef NName = new FieldDef();
        public FieldDef GKubu = new FieldDef();
        public FieldDef PaymentTermsM = new FieldDef();
        public FieldDef PaymentTermsD = new FieldDef();
        public FieldDef PayH = new FieldDef();
        public FieldDef Sime = new FieldDef();
        public FieldDef TaxH = new FieldDef();
        public FieldDef TaxRate = new FieldDef();
        public FieldDef OverPay = new FieldDef();
        public FieldDef Curre = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// base.setFieldAll runs first, so inherited fields are configured before this table's own
        /// fields. SetFieldFromField calls pass a Teigi.FieldMaster entry as their first argument.
        /// Where they also pass TFieldType.Unknown and a length of 0, the type and length are not
        /// given in this file.
        /// </summary>
        public override void setFieldAll()
        {
            //base
            base.setFieldAll();

            //write here
            PayeeCode.SetField(MessageTranslator.TransMsg(44434), TFieldKind.StrCode, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off, "");
            PName.SetField(MessageTranslator.TransMsg(44564), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");
            Bank.SetField(MessageTranslator.TransMsg(9367), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            ANum.SetField(MessageTranslator.TransMsg(33172), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            GName.SetField(MessageTranslator.TransMsg(9371), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");
            NName.SetField(MessageTranslator.TransMsg(33173), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");
            // The check string and the choice list hold the same three codes, including the empty
            // string. A blank value therefore passes the check and has its own caption in the
            // list. If one of the two is changed without the other, they no longer match.
            GKubu.SetField(MessageTranslator.TransMsg(44435), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, " GKUBU in ('','ODN','CRT')", "", TFieldTp.tpNon, 0, new List<ChoiceItem> { new ChoiceItem("", MessageTranslator.TransMsg(44436)), new ChoiceItem("ODN", MessageTranslator.TransMsg(32410)), new ChoiceItem("CRT", MessageTranslator.TransMsg(32411)) }, ImeMode.NoControl, "", null, null, "", null, null);
            PaymentTermsM.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(44437), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // The check text is built from PaymentTermsD.Name as it stands before this SetField
            // call runs, because arguments are evaluated first. It limits the day to 1 through 31,
            // and both null flags are NullNG.
            PaymentTermsD.SetField(MessageTranslator.TransMsg(44438), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, 31, TRequired.NullNG, TNotNull.NullNG, PaymentTermsD.Name + " Between 1 and 31", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            PayH.SetField(MessageTranslator.TransMsg(44256), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullNG, TNotNull.NullNG, " PAYH in ('CSH','CHK','TRS','BLL','OFS','OTR')", "", TFieldTp.tpNon, 0, new List<ChoiceItem> { new ChoiceItem("CSH", MessageTranslator.TransMsg(9372)), new ChoiceItem("CHK", MessageTranslator.TransMsg(9373)), new ChoiceItem("TRS", MessageTranslator.TransMsg(33174)), new ChoiceItem("BLL", MessageTranslator.TransMsg(9353)), new ChoiceItem("OFS", MessageTranslator.TransMsg(9374)), new ChoiceItem("OTR", MessageTranslator.TransMsg(4200)) }, ImeMode.NoControl, "", null, null, "", null, null);
            // This uses the same pattern as PaymentTermsD, but the range starts at 0 instead of 1
            // and both null flags are NullOK. Both calls pass 31 in the same argument position.
            Sime.SetField(MessageTranslator.TransMsg(3197), TFieldKind.IntParam, TFieldType.Int, 0, 0, false, 31, TRequired.NullOK, TNotNull.NullOK, Sime.Name + " Between 0 and 31", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // The check admits exactly the three values the choice list offers: 0, 1 and 2. The
            // caption text is also passed again near the end of the argument list.
            TaxH.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(44415), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, TaxH.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem> { new ChoiceItem(0, MessageTranslator.TransMsg(44416)), new ChoiceItem(1, MessageTranslator.TransMsg(44417)), new ChoiceItem(2, MessageTranslator.TransMsg(54850)) }, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(44415), null, "");
            TaxRate.SetFieldFromField(Teigi.FieldMaster.FloatTaxRate, MessageTranslator.TransMsg(24113), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, TaxRate.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // Unlike its neighbours, this field pairs TRequired.NullOK with TNotNull.NullNG, and
            // it states TFieldKind.FloatGaku and TFieldType.Decimal explicitly instead of leaving
            // them to the template.
            OverPay.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44418), TFieldKind.FloatGaku, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, "");
            Curre.SetField(MessageTranslator.TransMsg(3328), TFieldKind.StrCode, TFieldType.String, IdSource.CurreLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");

        }

        public override void Init()
        {
            base.Init();

            // The primary index is replaced only after base.Init has run, and setIndexList is
            // called afterwards so that it sees the new key.
            PrimaryIndex = new IndexDef(new FieldDef[] { PayeeCode }, true);
            setIndexList();
        }

        /****************************************
         * Constractor
         * **************************************/
        public PaymentMasterTable(SqlBuilder dbLib) : base(dbLib)
        {
            //テーブル情報セット
            TableName = "XPAYM";
            TableCaption = MessageTranslator.TransMsg(44095);//支払先マスター
            TableType = TTableType.Table;
            TableKind = TTableKind.Master;
        }
    }
}
