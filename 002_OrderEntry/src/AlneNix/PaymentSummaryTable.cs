/*
 * Defines the XPAYS summary table, whose kind is Shuukei, with twenty-one FieldDef members and a
 * primary index on PayOrder plus PayEda. The constructor sets the name, caption, type and kind.
 * setFieldAll calls the base version and then configures each member: month and order identifiers,
 * the PayH method code with its six-value choice list, two date strings, several amount columns
 * taken from FloatGaku or FloatTax templates, currency and bank, approval fields, and notes. Init
 * adds the two-field key and then calls setIndexList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    /*支払集計Tableクラス */
    public class PaymentSummaryTable : TransactionTable
    {
        /// <summary>
        /// PayOrder, PayEda, PayeeCode, PayH, Curre, Bank, Note and SysNote are set up with the
        /// same arguments used for the same-named fields in the master and detail tables. The
        /// exception is PayEda, whose caption text differs from the detail table's.
        /// </summary>
        public FieldDef PMonth = new FieldDef();
        public FieldDef PayOrder = new FieldDef();
        public FieldDef PayEda = new FieldDef();
        public FieldDef PayeeCode = new FieldDef();
        public FieldDef PayH = new FieldDef();
        public FieldDef SimeDate = new FieldDef();
        public FieldDef YoteiDate = new FieldDef();
        public FieldDef YoteiGaku = new FieldDef();
        public FieldDef Tax = new FieldDef();
        public FieldDef Discount = new FieldDef();
        public FieldDef ChouseiGaku = new FieldDef();
        public FieldDef PaySumiGaku = new FieldDef();
        public FieldDef HikiateGaku = new FieldDef();
        public FieldDef Curre = new FieldDef();
        public FieldDef Bank = new FieldDef();
        public FieldDef SNum = new FieldDef();
        public FieldDef ApproveKey = new FieldDef();
        public FieldDef Approver = new FieldDef();
        public FieldDef ApproveDate = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        /// <summary>
        /// base.setFieldAll must run first so that the inherited fields are configured before this
        /// table's own fields.
        /// </summary>
        public override void setFieldAll()
        {
            //base
            base.setFieldAll();

            //write here
            PMonth.SetField(MessageTranslator.TransMsg(44439), TFieldKind.UnKind, TFieldType.String, 6, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "");
            PayOrder.SetField(MessageTranslator.TransMsg(44423), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // PayEda is half of the primary key. It pairs TRequired.NullOK with TNotNull.NullNG,
            // so the two null flags differ even though the field sits in the key.
            PayEda.SetField(MessageTranslator.TransMsg(44440), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            PayeeCode.SetField(MessageTranslator.TransMsg(44434), TFieldKind.StrCode, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // This check string and the six-entry choice list repeat the PayH definition in the
            // master and detail tables. Changing a payment code in one table means changing it in
            // all three.
            PayH.SetField(MessageTranslator.TransMsg(44256), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullNG, TNotNull.NullNG, " PAYH in ('CSH','CHK','TRS','BLL','OFS','OTR')", "", TFieldTp.tpNon, 0, new List<ChoiceItem> { new ChoiceItem("CSH", MessageTranslator.TransMsg(9372)), new ChoiceItem("CHK", MessageTranslator.TransMsg(9373)), new ChoiceItem("TRS", MessageTranslator.TransMsg(33174)), new ChoiceItem("BLL", MessageTranslator.TransMsg(9353)), new ChoiceItem("OFS", MessageTranslator.TransMsg(9374)), new ChoiceItem("OTR", MessageTranslator.TransMsg(4200)) }, ImeMode.NoControl, "", null, null, "", null, null);
            // Dates are held as 9-character strings marked TFieldTp.tpDate instead of as a date
            // type. YoteiDate below uses the same settings.
            SimeDate.SetField(MessageTranslator.TransMsg(45127), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "");
            YoteiDate.SetField(MessageTranslator.TransMsg(44441), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "");
            // YoteiGaku, Discount, ChouseiGaku, PaySumiGaku and HikiateGaku all come from the
            // FloatGaku template with TFieldType.Decimal and the tpFGaku tag.
            YoteiGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44258), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            // Tax uses the FloatTax template with TFieldType.Unknown and the tpNGaku tag, unlike
            // the amount fields around it.
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            Discount.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(3367), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            ChouseiGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44431), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            PaySumiGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44442), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            HikiateGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(44443), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpFGaku, 0, null, ImeMode.Off, "", "", "", "", null, "");
            Curre.SetField(MessageTranslator.TransMsg(3328), TFieldKind.StrCode, TFieldType.String, IdSource.CurreLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            Bank.SetField(MessageTranslator.TransMsg(9367), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            SNum.SetField(MessageTranslator.TransMsg(44444), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "");
            // ApproveKey is a 5-character string of kind StrApproveKey. Along with Approver and
            // ApproveDate, it passes its caption a second time near the end of the arguments,
            // which the plain SetField calls in this method leave empty.
            ApproveKey.SetField(MessageTranslator.TransMsg(22478), TFieldKind.StrApproveKey, TFieldType.String, 5, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(22478), null, null);
            // The length comes from IdSource.InputUserLen rather than a fixed number.
            Approver.SetField(MessageTranslator.TransMsg(21994), TFieldKind.StrName, TFieldType.String, IdSource.InputUserLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21994), null, null);
            // The approval time is kept as a string of IdSource.NumKeta digits, with a timestamp
            // kind, rather than as a date type.
            ApproveDate.SetField(MessageTranslator.TransMsg(22569), TFieldKind.FloatTimeStamp, TFieldType.String, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(22569), null, null);
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "");
        }

        public override void Init()
        {
            base.Init();

            // The key is PayOrder plus PayEda. The detail table uses the same pair and adds Bun,
            // so its rows under one pair are told apart by Bun.
            PrimaryIndex = new IndexDef(new FieldDef[] { PayOrder, PayEda }, true);
            setIndexList();
        }

        /****************************************
         * Constractor
         * **************************************/
        public PaymentSummaryTable(SqlBuilder dbLib) : base(dbLib)
        {
            //テーブル情報セット
            TableName = "XPAYS";
            // The caption comes from the message table, and the trailing comment gives its
            // meaning.
            TableCaption = MessageTranslator.TransMsg(44445);//支払集計
            TableType = TTableType.Table;
            // Shuukei separates this table from the Master kind of XPAYM and the Transaction kind
            // of XPAYA.
            TableKind = TTableKind.Shuukei;
        }
    }
}
