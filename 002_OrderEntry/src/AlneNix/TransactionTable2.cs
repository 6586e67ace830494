/*
 * Describes the columns and primary key of the XTRML transaction-detail table for the shared
 * TransactionTable machinery. The constructor sets the table name, caption, type and kind.
 * setFieldAll lets the base class define its own fields first, then configures each public
 * FieldDef. Some are built directly with SetField; others copy another table's definition with
 * SetFieldFromField and override parts of it. Init runs the base initialisation, then builds the
 * primary index from six of these same FieldDef instances and calls setIndexList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// 取入明細データを操作するクラスです。
/// </summary>
namespace AlneNix {
    /// <summary>
    /// Each public field is one column of the table. The fields are plain, non-readonly references,
    /// and PrimaryIndex keeps the very objects passed to it in Init. Replacing a field instance
    /// after Init would therefore leave the index pointing at the old object.
    /// </summary>
    public class TransactionTable2:TransactionTable {
        /// <summary>
        /// Every column object is created when the table object is built, so none is null. Each
        /// holds only what the parameterless FieldDef constructor gives until setFieldAll
        /// configures it.
        /// </summary>
        public FieldDef DState = new FieldDef();
        public FieldDef ComState = new FieldDef();
        public FieldDef RefState = new FieldDef();
        public FieldDef Cmmd = new FieldDef();
        public FieldDef RStatus = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef CCode = new FieldDef();
        public FieldDef Name = new FieldDef();
        public FieldDef JCode = new FieldDef();
        public FieldDef WCode = new FieldDef();
        public FieldDef WName = new FieldDef();
        public FieldDef RCVol = new FieldDef();
        public FieldDef ACVol = new FieldDef();
        public FieldDef RNDate = new FieldDef();
        public FieldDef ANDate = new FieldDef();
        public FieldDef APrice = new FieldDef();
        public FieldDef RDateTime = new FieldDef();
        public FieldDef ADateTime = new FieldDef();
        public FieldDef Cust = new FieldDef();
        public FieldDef CustName = new FieldDef();
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef KBan = new FieldDef();
        public FieldDef IBan = new FieldDef();
        public FieldDef Wid = new FieldDef();
        public FieldDef OrgNum = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef BumoName = new FieldDef();
        public FieldDef RHito = new FieldDef();
        public FieldDef Nouba = new FieldDef();
        public FieldDef NoubaName = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef VendorName = new FieldDef();
        public FieldDef AHito = new FieldDef();
        public FieldDef Ema = new FieldDef();
        public FieldDef IDate = new FieldDef();
        public FieldDef TJitu = new FieldDef();
        public FieldDef TJituM = new FieldDef();
        public FieldDef YDate = new FieldDef();
        public FieldDef Rev = new FieldDef();
        public FieldDef Opt = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        public FieldDef Price = new FieldDef();
        public FieldDef HachuuGaku = new FieldDef();
        public FieldDef Curre = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef SysNote = new FieldDef();
        public FieldDef AnsErr = new FieldDef();
        public FieldDef ErrState = new FieldDef();
        public FieldDef AttachFile = new FieldDef();
        public FieldDef TranFile = new FieldDef();
        public FieldDef RequestAgain = new FieldDef();

        //コンストラクタで初期化
        public TransactionTable2 (SqlBuilder dbLib) : base(dbLib)	{
            //テーブルタイプ取得
            TableName = "XTRML";
            // The caption is looked up by message number once, in the constructor, rather than
            // each time it is read.
            TableCaption = MessageTranslator.TransMsg(28436);	// トランザクション明細
            // Table type and kind are set in the constructor, not in setFieldAll, so they already
            // hold before any field is configured.
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }

        /// <summary>
        /// The base call comes first so its fields are set up before this table adds its own. After
        /// that the order of the calls below only follows the field list; no call here reads
        /// another field's result.
        /// </summary>
        public override void setFieldAll() {
            //基底クラスのメソッドを実行
            base.setFieldAll();
            // DState, ComState, RefState and Cmmd share one shape: a 4-character string, null
            // allowed in both checks, no field-type check, IME off. Only their caption and
            // last-argument message numbers differ.
            DState.SetField(MessageTranslator.TransMsg(16834), 
                TFieldKind.UnKind, TFieldType.String, 4, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(43295));	// 明細ステータス
            ComState.SetField(MessageTranslator.TransMsg(16535), 
                TFieldKind.UnKind, TFieldType.String, 4, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(43236));	// 完了ステータス
            RefState.SetField(MessageTranslator.TransMsg(16452), 
                TFieldKind.UnKind, TFieldType.String, 4, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(16537));	// 参照ステータス
            Cmmd.SetField(MessageTranslator.TransMsg(4500), 
                TFieldKind.UnKind, TFieldType.String, 4, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(43237));	// 明細区分
            // Stored as an int that may not be null and defaults to 0. The choice list offers
            // exactly three values: 0, 1 and 2, each with two translated texts. A row created
            // without a value gets 0, which is the first choice in the list.
            RStatus.SetField(MessageTranslator.TransMsg(9341), 
                TFieldKind.UnKind, TFieldType.Int, 0, 0,false,
                0, TRequired.NullNG, TNotNull.NullNG,
                "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>(){
                            new ChoiceItem(0, MessageTranslator.TransMsg(31962), MessageTranslator.TransMsg(32136)),
                            new ChoiceItem(1, MessageTranslator.TransMsg(7740), MessageTranslator.TransMsg(32137)),
                            new ChoiceItem(2, MessageTranslator.TransMsg(32138), MessageTranslator.TransMsg(32139))},
                ImeMode.Off,
                "", "", "", "");
            // The only column checked as a code key field (tpChkCodeKeyField); nulls are refused
            // and its length follows IdSource.CodeLen.
            Code.SetField(MessageTranslator.TransMsg(1739), 
                TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0,false,
                null, TRequired.NullNG, TNotNull.NullNG,
                "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off,
                "", "", "", "");
            // Uses the same length, IdSource.CodeLen, as Code. Unlike Code, it accepts null and
            // has no code-key check, so it can stay empty while Code is required.
            CCode.SetField(MessageTranslator.TransMsg(3343), 
                TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", "");	// 製品コード
            // Its length comes from IdSource.NameLen, so changing that constant resizes this
            // column.
            Name.SetField(MessageTranslator.TransMsg(1740), 
                TFieldKind.UnKind, TFieldType.String, IdSource.NameLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", "");
            // Copies Teigi.Denp.JCode through the short overload that ends at the bool argument.
            // That bool is true here, as it is for WCode; the other copied fields below pass
            // false.
            JCode.SetFieldFromField(Teigi.Denp.JCode, 
                MessageTranslator.TransMsg(20069), TFieldKind.UnKind, 
                TFieldType.Unknown, 0, 0, true);
            // Copied from Teigi.Denp.WCode but with its own length IdSource.WCodeLen; the default
            // "NONE" together with NullNG means a row without a work code stores "NONE" rather
            // than null.
            WCode.SetFieldFromField(Teigi.Denp.WCode, 
                MessageTranslator.TransMsg(3065), TFieldKind.UnKind, 
                TFieldType.Unknown, IdSource.WCodeLen, 0, true, 
                "NONE", TRequired.NullOK, TNotNull.NullNG);	// 作業コード
            // Copies Teigi.FieldMaster.Name with ImeMode.NoControl. Where the direct SetField
            // calls pass "", this call passes null for three of the string arguments.
            WName.SetFieldFromField(Teigi.FieldMaster.Name, 
                MessageTranslator.TransMsg(31970), TFieldKind.UnKind, 
                TFieldType.Unknown, 0, 0, false, "",
                TRequired.NullOK, TNotNull.NullOK, "",
                "", TFieldTp.tpNon, 0, null,
                System.Windows.Forms.ImeMode.NoControl, null, null, null, "");
            // Copied from Teigi.FieldMaster.FloatVol and forced to Decimal with default 0 and
            // tpNoKanzanVol. ACVol, TJitu and TJituM follow the same pattern; RCVol and ACVol also
            // share one last-argument message number.
            RCVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, 
                MessageTranslator.TransMsg(15537), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, 0, 
                TRequired.NullOK, TNotNull.NullOK, "",
                "", TFieldTp.tpNoKanzanVol, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1034));	// 請求数量
            ACVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, 
                MessageTranslator.TransMsg(15538), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, 0, 
                TRequired.NullOK, TNotNull.NullOK, "",
                "", TFieldTp.tpNoKanzanVol, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1034));	// 支給数量
            // Dates here are held as 9-character strings checked as tpDate, not as a date type.
            // ANDate, IDate and YDate are declared the same way.
            RNDate.SetField(MessageTranslator.TransMsg(15539), 
                TFieldKind.UnKind, TFieldType.String, 9, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpDate, 0, null, ImeMode.Off,
                "", "", "", "");	// 請求納期
            ANDate.SetField(MessageTranslator.TransMsg(15540), 
                TFieldKind.UnKind, TFieldType.String, 9, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpDate, 0, null, ImeMode.Off,
                "", "", "", "");	// 支給納期
            // Copies Teigi.FieldMaster.FloatTank as a Decimal with default 0 and tpNTank, the same
            // settings Price uses.
            APrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, 
                MessageTranslator.TransMsg(18667), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "",
                "", TFieldTp.tpNTank, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", "");
            // Copied from the same FloatVol definition as the quantity columns, but checked as
            // tpDateTime with default null rather than 0. So the date/time is held as a decimal
            // number, and an unset one stays null instead of becoming 0. ADateTime is identical
            // apart from its messages.
            RDateTime.SetFieldFromField(Teigi.FieldMaster.FloatVol, 
                MessageTranslator.TransMsg(15631), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, null, 
                TRequired.NullOK, TNotNull.NullOK, "", "",
                TFieldTp.tpDateTime, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16539));	// 請求日/時
            ADateTime.SetFieldFromField(Teigi.FieldMaster.FloatVol, 
                MessageTranslator.TransMsg(15632), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, null, 
                TRequired.NullOK, TNotNull.NullOK, "", "",
                TFieldTp.tpDateTime, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(16540));	// 支給日/時
            // Customer code uses the department length IdSource.BumoLen and is checked as a code
            // (tpChkCode); its name column uses IdSource.CompLen.
            Cust.SetField(MessageTranslator.TransMsg(3316), 
                TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(16548));	// 得意先コード
            // CustName, NoubaName, RHito, AHito, Note and SysNote turn the IME on for free-text
            // input. BumoName and VendorName leave it off even though they are name columns of the
            // same length.
            CustName.SetField(MessageTranslator.TransMsg(3345), 
                TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.On,
                "", "", "", MessageTranslator.TransMsg(16549));	// 得意先名称
            // The first column of PrimaryIndex. It refuses null in both checks yet uses tpNon,
            // while PEda, KBan, IBan and Wid use tpKeyField. The tp value alone therefore does not
            // show which columns form the key; Init does. POrder, PEda, KBan and Wid share one
            // last-argument message number.
            POrder.SetFieldFromField(Teigi.Host.POrder, 
                MessageTranslator.TransMsg(3226), TFieldKind.UnKind, 
                TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "",
                TFieldTp.tpNon, 0, null,
                System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(16541));	// 伝票番号
            // Copies Teigi.Host.PEda, but declares it not-null and tpKeyField regardless of the
            // source definition.
            PEda.SetFieldFromField(Teigi.Host.PEda, 
                MessageTranslator.TransMsg(2278), TFieldKind.UnKind, 
                TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "",
                TFieldTp.tpKeyField, 0, null,
                System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(16541));	// 伝票番号枝番
            // Copied from Teigi.Host.KBan with the same not-null, key-field settings as PEda.
            KBan.SetFieldFromField(Teigi.Host.KBan, 
                MessageTranslator.TransMsg(31799), TFieldKind.UnKind, 
                TFieldType.Unknown, 0, 0, false, null,
                TRequired.NullNG, TNotNull.NullNG, "", "",
                TFieldTp.tpKeyField, 0, null,
                System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(16541));
            // A plain int key column with default 0 that refuses null. Unlike POrder, PEda and
            // KBan it is not copied from the Host definition.
            IBan.SetField(MessageTranslator.TransMsg(43401), 
                TFieldKind.UnKind, TFieldType.Int, 0, 0,false,
                0, TRequired.NullNG, TNotNull.NullNG,
                "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off,
                "", "", "", "");
            // Declared like IBan: an int key column with default 0 and null refused in both
            // checks.
            Wid.SetField(MessageTranslator.TransMsg(16213), 
                TFieldKind.UnKind, TFieldType.Int, 0, 0,false,
                0, TRequired.NullNG, TNotNull.NullNG,
                "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(16541));	// 作業ＩＤ
            // A 4-character optional string with no code check, sized like the status columns at
            // the top.
            OrgNum.SetField(MessageTranslator.TransMsg(41563), 
                TFieldKind.UnKind, TFieldType.String, 4, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(16550));	// 操作番号
            // Bumo, Nouba and Vendor match Cust: length IdSource.BumoLen with a tpChkCode check.
            // Each paired name column uses IdSource.CompLen.
            Bumo.SetField(MessageTranslator.TransMsg(15889), 
                TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off,
                "", "", "", "");	// 部署コード
            BumoName.SetField(MessageTranslator.TransMsg(15890), 
                TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", "");	// 部署名称
            // RHito and AHito use a fixed length of 25 rather than an IdSource constant, so
            // changing IdSource does not resize them.
            RHito.SetField(MessageTranslator.TransMsg(15633), 
                TFieldKind.UnKind, TFieldType.String, 25, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.On,
                "", "", "", "");	// 請求担当者
            Nouba.SetField(MessageTranslator.TransMsg(3238), 
                TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off,
                "", "", "", "");	// 納入先コード
            NoubaName.SetField(MessageTranslator.TransMsg(3239), 
                TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.On,
                "", "", "", "");	// 納入先名称
            Vendor.SetField(MessageTranslator.TransMsg(15891), 
                TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off,
                "", "", "", "");	// 支給先コード
            VendorName.SetField(MessageTranslator.TransMsg(15892), 
                TFieldKind.UnKind, TFieldType.String, IdSource.CompLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", "");	// 支給先名称
            AHito.SetField(MessageTranslator.TransMsg(15634), 
                TFieldKind.UnKind, TFieldType.String, 25, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.On,
                "", "", "", "");	// 支給担当者
            // An optional int that defaults to 0, so an unset value reads as 0 rather than null.
            Ema.SetField(MessageTranslator.TransMsg(3233), 
                TFieldKind.UnKind, TFieldType.Int, 0, 0,false,
                0, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(32113));
            IDate.SetField(MessageTranslator.TransMsg(16455), 
                TFieldKind.UnKind, TFieldType.String, 9, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpDate, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(32081));	// 工数日付
            // Declared like RCVol, differing only in caption and last-argument message. TJituM
            // below follows the same pattern.
            TJitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, 
                MessageTranslator.TransMsg(16412), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, 0, 
                TRequired.NullOK, TNotNull.NullOK, "",
                "", TFieldTp.tpNoKanzanVol, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1037));
            TJituM.SetFieldFromField(Teigi.FieldMaster.FloatVol, 
                MessageTranslator.TransMsg(16411), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, 0, 
                TRequired.NullOK, TNotNull.NullOK, "",
                "", TFieldTp.tpNoKanzanVol, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32083));
            YDate.SetField(MessageTranslator.TransMsg(32026), 
                TFieldKind.UnKind, TFieldType.String, 9, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpDate, 0, null, ImeMode.Off,
                "", "", "", "");
            Rev.SetField(MessageTranslator.TransMsg(15174), 
                TFieldKind.UnKind, TFieldType.String, 4, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", "");
            // The only column given TRequired.Misettei and TNotNull.Misettei; every other column
            // here picks NullOK or NullNG. Its type and length come from Teigi.Host.Opt.
            Opt.SetFieldFromField(Teigi.Host.Opt, 
                MessageTranslator.TransMsg(3234), TFieldKind.UnKind, 
                TFieldType.Unknown, 0, 0, false, null, 
                TRequired.Misettei, TNotNull.Misettei, "", "",
                TFieldTp.tpNon, 0, null,
                System.Windows.Forms.ImeMode.NoControl, "", "", "", "");	// オプション取得
            // Length follows IdSource.SeibanLen. BEda, below, is its int companion with default 0.
            Seiban.SetField(MessageTranslator.TransMsg(2277), 
                TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", "");
            BEda.SetField(MessageTranslator.TransMsg(12880), 
                TFieldKind.UnKind, TFieldType.Int, 0, 0,false,
                0, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", "");
            Price.SetFieldFromField(Teigi.FieldMaster.FloatTank, 
                MessageTranslator.TransMsg(3355), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, 0, 
                TRequired.NullOK, TNotNull.NullOK, "",
                "", TFieldTp.tpNTank, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", "");	// 単価
            // Uses the FloatGaku definition and tpNGaku rather than the FloatTank/tpNTank pair
            // used by the price columns.
            HachuuGaku.SetFieldFromField(Teigi.FieldMaster.FloatGaku, 
                MessageTranslator.TransMsg(3356), TFieldKind.UnKind, 
                TFieldType.Decimal, 0, 0, false, 0, 
                TRequired.NullOK, TNotNull.NullOK, "",
                "", TFieldTp.tpNGaku, 0, null,
                System.Windows.Forms.ImeMode.Off, "", "", "", "");	// 金額
            // Length follows IdSource.CurreLen.
            Curre.SetField(MessageTranslator.TransMsg(3328), 
                TFieldKind.UnKind, TFieldType.String, IdSource.CurreLen, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", "");	// 通貨コード
            // Note and SysNote are 1000-character strings with the IME on and no field check.
            Note.SetField(MessageTranslator.TransMsg(3209), 
                TFieldKind.UnKind, TFieldType.String, 1000, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.On,
                "", "", "", "");	// 備考
            SysNote.SetField(MessageTranslator.TransMsg(45037), 
                TFieldKind.UnKind, TFieldType.String, 1000, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.On,
                "", "", "", "");	// 備考(システム用)
            // AnsErr and ErrState are 1000-character strings. They are the only columns checked as
            // tpAnsErr and tpTrmlImportErr respectively.
            AnsErr.SetField(MessageTranslator.TransMsg(16624), 
                TFieldKind.UnKind, TFieldType.String, 1000, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpAnsErr, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(16551));
            ErrState.SetField(MessageTranslator.TransMsg(16625), 
                TFieldKind.UnKind, TFieldType.String, 1000, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpTrmlImportErr, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(16544));
            // AttachFile and TranFile are plain 1000-character strings. No field-type check is
            // applied, so the file name text is not validated here.
            AttachFile.SetField(MessageTranslator.TransMsg(16858), 
                TFieldKind.UnKind, TFieldType.String, 1000, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(16545));	// 添付ファイル
            TranFile.SetField(MessageTranslator.TransMsg(41015), 
                TFieldKind.UnKind, TFieldType.String, 1000, 0,false,
                null, TRequired.NullOK, TNotNull.NullOK,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(41016));	// 取引先ファイル名
            // An 8-character string that refuses null and defaults to "Frst". It is the last
            // column of PrimaryIndex, so every row that leaves it unset gets the same last key
            // part. For example, two rows with equal POrder, PEda, KBan, IBan and Wid that both
            // keep the default also share this part of the key.
            RequestAgain.SetField(MessageTranslator.TransMsg(41471), 
                TFieldKind.UnKind, TFieldType.String, 8, 0,false,
                "Frst", TRequired.NullNG, TNotNull.NullNG,
                "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                "", "", "", MessageTranslator.TransMsg(41565));
        }

        /// <summary>
        /// Base initialisation runs first; the primary index is then built from this class's own
        /// columns.
        /// </summary>
        public override void Init() {
            base.Init();

            // Key order is POrder, PEda, KBan, IBan, Wid, RequestAgain, passed with the flag true.
            // The array holds references to the FieldDef objects declared above, not copies of
            // their settings.
            PrimaryIndex = new IndexDef(new FieldDef[]{POrder,PEda,KBan,IBan,Wid,RequestAgain},true);
            // Called only after PrimaryIndex has been assigned, so it runs with the new key
            // already in place.
            setIndexList();
        }
    }
}
