/*
 * Describes the stored transaction table XMFCT, keyed by Seiban alone. It holds dates, party and
 * staff codes, an exchange rate, amounts, tax and two free-text notes. The constructor fixes its
 * name, caption and kinds, and Init sets its one-field primary index. setFieldAll defines the
 * columns after the base definitions. Tax, Note and SysNote come last: Tax is derived from
 * Teigi.FieldMaster.FloatTax as tpJFGaku, and both notes are 1000-character strings with
 * ImeMode.On.
 */
using System;
using System.Windows.Forms;

namespace AlneNix {
    //■■■ U:売上 UDGn ―――――――――――――――――――――――
    public class SalesOrder: TransactionTable {   // DBテーブルの定義
        /// <summary>
        /// Only Seiban and SEda are NullNG; every other field in this table accepts null.
        /// </summary>
        public FieldDef Seiban = new FieldDef();
        /// <summary>
        /// CDate, HDate, NDate, JDate and FDate are all stored as 9-character String fields typed
        /// tpDate, not as a date type.
        /// </summary>
        public FieldDef CDate = new FieldDef();
        public FieldDef HDate = new FieldDef();
        public FieldDef NDate = new FieldDef();
        public FieldDef JDate = new FieldDef();
        public FieldDef Cust = new FieldDef();
        public FieldDef Nouba = new FieldDef();
        public FieldDef SOrder = new FieldDef();
        public FieldDef SEda = new FieldDef();
        public FieldDef FDate = new FieldDef();
        public FieldDef Eigyou = new FieldDef();
        public FieldDef Tantou = new FieldDef();
        public FieldDef CRate = new FieldDef();

        /// <summary>
        /// UriageGaku, SGaku, MGaku, AGaku and Zan are defined identically apart from their
        /// captions.
        /// </summary>
        public FieldDef UriageGaku = new FieldDef();
        public FieldDef SGaku = new FieldDef();
        public FieldDef MGaku = new FieldDef();
        public FieldDef AGaku = new FieldDef();
        public FieldDef Zan = new FieldDef();
        public FieldDef Tax = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        public SalesOrder(SqlBuilder dbLib)
            : base(dbLib) {
            TableName = "XMFCT";
            TableCaption = MessageTranslator.TransMsg(33178);   // 売上実行予算
            //無し:データを蓄積するテーブル
            //:登録対象
            TableType = TTableType.Table;
            //通常:リスト処理の対象とするテーブル
            //:取引テーブル
            TableKind = TTableKind.Transaction;
        }//Fn

        public override void Init() {
            base.Init();
            // With Seiban as the only primary index field, the table's key is one Seiban value.
            // setIndexList follows the assignment.
            PrimaryIndex = new IndexDef(new FieldDef[] { Seiban }, true);
            setIndexList();
        }//Sb

        /// <summary>
        /// base.setFieldAll must run before the fields below are defined, the same order the other
        /// two classes use.
        /// </summary>
        public override void setFieldAll() {
            base.setFieldAll();
            Seiban.SetField(MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 
                0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            //[見積日～@CDate]
            CDate.SetField(MessageTranslator.TransMsg(3353), TFieldKind.UnKind, TFieldType.String, 9,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            //[受注日～@HDate]
            HDate.SetField(MessageTranslator.TransMsg(3317), TFieldKind.UnKind, TFieldType.String, 9,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            NDate.SetField(MessageTranslator.TransMsg(3249), TFieldKind.UnKind, TFieldType.String, 9,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            //[売上日～@JDate]
            JDate.SetField(MessageTranslator.TransMsg(3357), TFieldKind.UnKind, TFieldType.String, 9,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            // Cust and Nouba use the IdSource.BumoLen length and are typed tpChkCode.
            Cust.SetField(MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            Nouba.SetField(MessageTranslator.TransMsg(3238), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            //[客先伝票No～@SOrder]
            SOrder.SetField(MessageTranslator.TransMsg(3315), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            //[客先参考枝番～@SalesBranch]
            SEda.SetField(MessageTranslator.TransMsg(11233), TFieldKind.UnKind, TFieldType.Int, 0,
                0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.Off, "", "", "", "", null, null);
            // Eigyou and Tantou share the same length but are typed tpNon and switch the IME on,
            // unlike Cust and Nouba.
            Eigyou.SetField(MessageTranslator.TransMsg(34644), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.On, "", "", "", "", null, null);
            // CRate is taken from Teigi.Curr.CRateS with TFieldType.Unknown, TNotNull.Misettei and
            // ImeMode.NoControl. Its setup follows this field.
            Tantou.SetField(MessageTranslator.TransMsg(34648), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.On, "", "", "", "", null, null);
            //[CRate]
            CRate.SetFieldFromField(Teigi.Curr.CRateS, MessageTranslator.TransMsg(5843),TFieldKind.UnKind, TFieldType.Unknown,
                0, 0, false, null, TRequired.NullOK, TNotNull.Misettei, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.NoControl, "", "", "", "", null, "");
            //'売上高
            UriageGaku.SetField(MessageTranslator.TransMsg(30990), TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta,
                IdSource.PeriodGaku, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku,
                16, null, ImeMode.Off, "", null, null, "", null, null);
            // Each amount is a FloatGaku decimal sized by IdSource.NumKeta. Each passes
            // IdSource.PeriodGaku in the slot where the other fields pass 0, along with 16 in a
            // later numeric slot and null for two string arguments.
            SGaku.SetField(MessageTranslator.TransMsg(33176), TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta,
                IdSource.PeriodGaku, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku,
                16, null, ImeMode.Off, "", null, null, "", null, null);
            MGaku.SetField(MessageTranslator.TransMsg(34638), TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta,
                IdSource.PeriodGaku, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku,
                16, null, ImeMode.Off, "", null, null, "", null, null);
            AGaku.SetField(MessageTranslator.TransMsg(3325), TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta,
                IdSource.PeriodGaku, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku,
                16, null, ImeMode.Off, "", null, null, "", null, null);
            // Zan is the last of the five identically shaped amount fields.
            Zan.SetField(MessageTranslator.TransMsg(33177), TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta,
                IdSource.PeriodGaku, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku,
                16, null, ImeMode.Off, "", null, null, "", null, null);
            //外貨合計税額
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Decimal,
                0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJFGaku,
                0, null, ImeMode.Off, "", "", "", "", null, "");
            //[備考～@Note]
            Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.On, "", "", "", "", null, null);
            //[システム連携備考～@SysNote]
            SysNote.SetField(MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.String, 1000,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 
                0, null, ImeMode.On, "", "", "", "", null, null);
        }//Sb
    }//CL
}//NameSpc
