/*
 * Describes the XNYUK receipt transaction table: its columns are given types, lengths, required
 * and not-null flags, check constraints and choice lists in setFieldAll, and Init keys it on NNum
 * plus NEda. Both overrides call the TransactionTable version first and then add this table's
 * part, and ReceiptLogTable builds on the same two methods. Several columns copy a shared
 * definition from Teigi.FieldMaster through SetFieldFromField instead of spelling out a type and
 * length. The constructor sets only the table name, caption, type and kind, so the field objects
 * stay empty until setFieldAll runs.
 */
using System;
using System.Collections.Generic;

namespace AlneNix {
    ///<summary>入出金残テーブル</summary>
    public class ReceiptTable3 : TransactionTable {
        /// <summary>
        /// Each field object exists from construction but carries no name, type or size until
        /// setFieldAll runs.
        /// </summary>
        public FieldDef NNum = new FieldDef();
        public FieldDef NEda = new FieldDef();
        public FieldDef SkyOrder = new FieldDef();
        public FieldDef SkyEda = new FieldDef();
        public FieldDef PDate = new FieldDef();
        public FieldDef Cust = new FieldDef();
        public FieldDef Hito = new FieldDef();
        public FieldDef NKubu = new FieldDef();
        public FieldDef Bank = new FieldDef();
        public FieldDef Bill = new FieldDef();
        public FieldDef BDate = new FieldDef();
        public FieldDef Amount = new FieldDef();
        public FieldDef Charge = new FieldDef();
        public FieldDef SMonth = new FieldDef();
        public FieldDef Keiri = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();
        
        /// <summary>
        /// Only table identity is set here; columns are filled in by setFieldAll and the key by
        /// Init.
        /// </summary>
        public ReceiptTable3(SqlBuilder dbLib) : base(dbLib) {
            TableName = "XNYUK";
            TableCaption = MessageTranslator.TransMsg(8836);
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }
        public override void setFieldAll() {
            // TransactionTable's own column setup runs before the receipt columns below are
            // defined.
            base.setFieldAll();
            // NNum's length follows IdSource.OrderLen; together with NEda it forms the primary key
            // set in Init, which is why both are required and not null.
            NNum.SetField(MessageTranslator.TransMsg(45427),        TFieldKind.UnKind, TFieldType.String,     IdSource.OrderLen, 0, false,   null,       TRequired.NullNG, TNotNull.NullNG, "",""                         , TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.Off,    "","","",MessageTranslator.TransMsg(11669),null,null); 
            NEda.SetFieldFromField(Teigi.FieldMaster.PEda,  MessageTranslator.TransMsg(45428), TFieldKind.UnKind, TFieldType.Unknown, 0, 0,  false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11669), null, "");
            SkyOrder.SetField(MessageTranslator.TransMsg(44428),TFieldKind.UnKind, TFieldType.String,      IdSource.OrderLen, 0, false,  null,        TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,   "", "", "", "", null, null);
            // SkyEda may be left empty on entry, but the column itself is not nullable, and 0 is
            // passed where the string fields pass null.
            SkyEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int,         0,             0, false,   0,       TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,   "", "", "", "", null, null);
            PDate.SetField(MessageTranslator.TransMsg(9365),      TFieldKind.UnKind, TFieldType.String,      9, 0, false,   null,      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 000, null, System.Windows.Forms.ImeMode.Off,   "", "", "", "", null, null);
            Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            Hito.SetField(MessageTranslator.TransMsg(3194),        TFieldKind.UnKind, TFieldType.String,      25, 0, false,  null,       TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.On,    "", "", "", MessageTranslator.TransMsg(32159), null, null);
            // The check constraint and the choice list name the same seven codes in the same
            // order, so a new code has to be added to both to be both selectable and accepted; the
            // length of 4 leaves room beyond the three-letter codes.
            NKubu.SetField(MessageTranslator.TransMsg(9366),      TFieldKind.UnKind, TFieldType.String,       4, 0, false,  null,       TRequired.NullNG, TNotNull.NullNG, " NKUBU in ('CSH','CHK','TRS','BLL','OFS','DSC','OTR')", "", TFieldTp.tpNon, 000,
                new List<ChoiceItem> {
                    new ChoiceItem("CSH",MessageTranslator.TransMsg(9372),""), new ChoiceItem("CHK",MessageTranslator.TransMsg(9373),""), new ChoiceItem("TRS",MessageTranslator.TransMsg(33174),""), new ChoiceItem("BLL",MessageTranslator.TransMsg(9353),""),
                    new ChoiceItem("OFS",MessageTranslator.TransMsg(9374),""), new ChoiceItem("DSC",MessageTranslator.TransMsg(33175),""), new ChoiceItem("OTR",MessageTranslator.TransMsg(4200),"")
                }
                ,System.Windows.Forms.ImeMode.NoControl,                                 "", null,       null, "",null, null);
            // The reference text takes the form <Bank schema>(<bank column name>), with both parts
            // read from Teigi.Bank.
            Bank.SetField(  MessageTranslator.TransMsg(9367), TFieldKind.UnKind, TFieldType.String,IdSource.BumoLen,0,false, null,TRequired.NullOK, TNotNull.NullOK, "", Teigi.Bank.Schema + "(" + Teigi.Bank.Bank.Name + ")", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.Off,  "", "", "", "", null, null);
            Bill.SetField(  MessageTranslator.TransMsg(9368), TFieldKind.UnKind, TFieldType.String,       26,  0, false, null,  TRequired.NullOK, TNotNull.NullOK, "", "",  TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,  "","","",  "",null,null);
            BDate.SetField( MessageTranslator.TransMsg(9369),TFieldKind.UnKind, TFieldType.String,9,0,false, null,TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpDate, 000, null, System.Windows.Forms.ImeMode.Off,  "", "", "", "", null, null);
            // Amount and Charge both copy the FloatGaku master as decimals, with 0 where the
            // string fields pass null, but only Amount is required and not null.
            Amount.SetFieldFromField(Teigi.FieldMaster.FloatGaku, MessageTranslator.TransMsg(1179), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpJPGaku, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", "", null, "");
            Charge.SetFieldFromField( Teigi.FieldMaster.FloatGaku,  MessageTranslator.TransMsg(9370), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJPGaku, 0, null, System.Windows.Forms.ImeMode.Off,  "", "", "", "", null, "");
            SMonth.SetField(   MessageTranslator.TransMsg(3378), TFieldKind.UnKind, TFieldType.String,      6, 0,  false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.Off,  "", "", "", "", null, null);
            // The constraint admits 0, 1, 2 and 9, while the choice list offers only 0, 1 and 2,
            // so 9 passes the check in stored rows but cannot be picked from the list.
            Keiri.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(15922), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, Keiri.Name + " in(0,1,2,9)", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem> { new ChoiceItem(0, MessageTranslator.TransMsg(17880), ""), new ChoiceItem(1, MessageTranslator.TransMsg(32091), ""), new ChoiceItem(2, MessageTranslator.TransMsg(32092), "") },
                System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            // Note and SysNote both hold up to 1000 characters and turn the input method on,
            // unlike the code columns, which turn it off.
            Note.SetField(  MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String,  1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "",TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.On,   "", "", "", "", null, null);
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 000, null, System.Windows.Forms.ImeMode.On, "", "", "", "", null, null);
        }
        public override void Init() {
            base.Init();
            // Assigned after base.Init so that this key is the one in place when setIndexList
            // runs.
            PrimaryIndex = new IndexDef(new FieldDef[] { NNum, NEda }, true);
            setIndexList();
        }
    }
}
