/*
 * Defines the layout of the XHTMP working table, which holds picking-order lines. Each column is a
 * public FieldDef field that gets its definition only when setFieldAll calls SetFieldFromField on
 * it; most columns are based on an existing definition from Teigi, such as Denp, SAct, Head or
 * Item. Init then builds the indexes from those same FieldDef instances, and the constructor sets
 * the table name, caption and kind. The indexes use HID, Code, POrder and PEda directly, so
 * renaming or removing those fields affects both setFieldAll and Init.
 */
using System.Collections.Generic;

namespace AlneNix
{
    // XHTMPテーブル(作業ファイル_登録明細)
    #region クラス宣言
    public class PickingOrderTable : LocalTable
    {
        // テーブル定義
        #region フィールド定義
        public FieldDef HID = new FieldDef();               // HID
        /// <summary>
        /// POrder and PEda are the only columns marked tpKeyField, and together with Code they form
        /// Index2.
        /// </summary>
        public FieldDef POrder = new FieldDef();            // 製造番号
        public FieldDef PEda = new FieldDef();              // 製造枝番
        public FieldDef Code = new FieldDef();              // 品番
        public FieldDef OyaCode = new FieldDef();           // 親品番
        public FieldDef Bumo = new FieldDef();              // 工番
        public FieldDef Hokan = new FieldDef();             // 補完法
        public FieldDef NextBumo =new FieldDef();           // 次工番
        public FieldDef Opt = new FieldDef();               // オプション
        /// <summary>
        /// KVol and KVol0 are both built from Teigi.Denp.KVol and differ only in caption. They are
        /// kept as separate columns, so one can hold a value different from the other.
        /// </summary>
        public FieldDef KVol = new FieldDef();              // 子製品数
        public FieldDef KVol0 = new FieldDef();             // KVol
        /// <summary>
        /// PickVol is based on Teigi.PAct.Jitu0 rather than a Denp field, and is typed tpZaik like
        /// KVol and TJitu.
        /// </summary>
        public FieldDef PickVol = new FieldDef();           // 引落数
        public FieldDef PDate = new FieldDef();             // 製造日付
        public FieldDef NDate = new FieldDef();             // 入庫日付
        public FieldDef Seiban = new FieldDef();            // 製番
        public FieldDef BEda = new FieldDef();              // 物件枝番
        public FieldDef HVol = new FieldDef();              // 返品数
        public FieldDef TJitu = new FieldDef();             // 浮動在庫
        public FieldDef IDate = new FieldDef();             // 日付
        public FieldDef WCode = new FieldDef();             // 倉庫
        public FieldDef Hand = new FieldDef();              // 手配区分
        /// <summary>
        /// The three fields iPOrder, iEda and iBun are based on the SAct definitions POrder, PEda
        /// and Bun. iEda and iBun default to 0 and are NullNG, while iPOrder is NullOK with no
        /// default.
        /// </summary>
        public FieldDef iPOrder = new FieldDef();           // 部品製造番号(工番)
        public FieldDef iEda = new FieldDef();              // 部品製造枝番
        public FieldDef iBun = new FieldDef();              // 部品製造分番
        /// <summary>
        /// fromPS holds a one-letter code, and its choice list in setFieldAll offers S, P and D.
        /// </summary>
        public FieldDef fromPS = new FieldDef();            // 部材表区分・出庫記録
        public FieldDef Note = new FieldDef();              // 備考
        /// <summary>
        /// SysNote is built from the same FieldMaster.Note definition as Note and is told apart
        /// only by its caption.
        /// </summary>
        public FieldDef SysNote = new FieldDef();           // システム備考
        public FieldDef PSumi = new FieldDef();             // 処理実績
        /// <summary>
        /// DoFukusuu, DoSeiban, SeibHku and DoRirekiKo are based on Teigi.Head definitions, and
        /// HikiKu and PickKu on Teigi.Item. All six are nullable and have no default, choices or
        /// constraint.
        /// </summary>
        public FieldDef DoFukusuu = new FieldDef();         // HVc.DoFukusuu
        public FieldDef DoSeiban = new FieldDef();          // HVc.DoSeiban
        public FieldDef SeibHku = new FieldDef();           // HVc.SeibHku
        public FieldDef DoRirekiKo = new FieldDef();        // HVc.DoRirekiKo
        public FieldDef HikiKu = new FieldDef();            // Item.HikiKu
        public FieldDef PickKu = new FieldDef();            // Item.PickKu
        public FieldDef WAtrn = new FieldDef();             // 作業移動区分
        /// <summary>
        /// KEda is required and limited to 0..9999 by its constraint. KBan is optional and only
        /// limited to values of 0 or more.
        /// </summary>
        public FieldDef KEda = new FieldDef();              // KEda
        public FieldDef KBan = new FieldDef();              // KBan

        #endregion
        #region テーブル定義処理
        /// <summary>
        /// Gives every column its definition, its caption from MessageTranslator, its null rules
        /// and, where set, a default, a constraint string and a choice list. Init builds indexes
        /// from these fields, but no order between the two methods is enforced in this class.
        /// </summary>
        public override void setFieldAll()
        {
            // Lets the base table set up its own fields before this table's columns are defined.
            base.setFieldAll();

            // HID takes its caption from the literal "HID" rather than a translated message. It is
            // required and NullNG, and it forms the unique primary key together with UserID in
            // Init.
            HID.SetFieldFromField(Teigi.FieldMaster.ID, "HID", TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(20551), null, "");    // HID
            POrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(3297), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32003), null, "");    // 製造番号
            // PEda passes FieldDef.NotCons where other fields pass an empty string or a constraint
            // expression.
            PEda.SetFieldFromField(Teigi.Denp.PEda, MessageTranslator.TransMsg(3311), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
                                   FieldDef.NotCons, "", TFieldTp.tpKeyField, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32004), null, "");    // 製造枝番
            Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");    // 品番
            // The parent item code is based on the Denp.Code definition, while the item code
            // itself above is based on FieldMaster.ItemCode.
            OyaCode.SetFieldFromField(Teigi.Denp.Code, MessageTranslator.TransMsg(3390), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");       // OyaCode
            // Bumo must be present and falls back to IdSource.DefaultBumo when not supplied.
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(3298), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");    // 部門
            Hokan.SetFieldFromField(Teigi.Item.Hokan, MessageTranslator.TransMsg(3009), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");                           // 補完法
            // NextBumo passes AppGlobals.NotNextBumo in the same position where Bumo passes
            // IdSource.DefaultBumo.
            NextBumo.SetFieldFromField(Teigi.Denp.NextBumo, MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, AppGlobals.NotNextBumo, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpChkCode, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(13898), null, "");     // 次工番
            Opt.SetFieldFromField(Teigi.Denp.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");         // Opt
            // The caption comment here reads 必要数, while the field declaration's comment reads
            // 子製品数. The caption actually shown comes from message 3227.
            KVol.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");       // 必要数
            KVol0.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(44421), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");       // KVol
            PickVol.SetFieldFromField(Teigi.PAct.Jitu0, MessageTranslator.TransMsg(24519), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");       // 引落数
            // PDate is required (NullNG), while NDate below may be left empty.
            PDate.SetFieldFromField(Teigi.Denp.PDate, MessageTranslator.TransMsg(16861), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16902), null, "");       // 指定納期
            NDate.SetFieldFromField(Teigi.Denp.NDate, MessageTranslator.TransMsg(3392), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");         // NDate
            Seiban.SetFieldFromField(Teigi.Denp.Seiban, MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");         // 製番
            BEda.SetFieldFromField(Teigi.Denp.BEda, MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");         // 物件枝番
            HVol.SetFieldFromField(Teigi.Denp.HVol, MessageTranslator.TransMsg(15177), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(39836), null, "");       // HVol
            TJitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpZaik, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");        // 浮動在庫
            IDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3250), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");       // 日付
            // WCode may be left empty on input (NullOK), but the column itself is not nullable
            // (NullNG), so the "NONE" default must stay for empty input to be stored. Its length
            // is fixed by IdSource.WCodeLen.
            WCode.SetFieldFromField(Teigi.Denp.WCode, MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true, "NONE", TRequired.NullOK, TNotNull.NullNG,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");            // 倉庫
            // The constraint string is built from Hand.Name before SetFieldFromField runs, because
            // C# evaluates arguments first. It therefore uses whatever name Hand has before this
            // call. The constraint allows 0, 1 and 2, while the choice list offers only 0 and 1.
            Hand.SetFieldFromField(Teigi.Denp.Hand, MessageTranslator.TransMsg(17456), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                                  Hand.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4937), MessageTranslator.TransMsg(32005)), new ChoiceItem(1, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(32006)) }, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");    // 手配区分
            iPOrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3299), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(14051), null, "");   // 部品製造番号(工番)
            iEda.SetFieldFromField(Teigi.SAct.PEda, MessageTranslator.TransMsg(8516), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");       // 部品製造枝番
            iBun.SetFieldFromField(Teigi.SAct.Bun, MessageTranslator.TransMsg(8515), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");         // 部品製造分番
            // Each ChoiceItem pairs a stored code with two translated texts. Here the stored codes
            // are the strings "S", "P" and "D", while Hand uses the integers 0 and 1.
            fromPS.SetFieldFromField(Teigi.FieldMaster.StrKubun, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                  "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("S",MessageTranslator.TransMsg(751), MessageTranslator.TransMsg(32007)),
                                  new ChoiceItem("P",MessageTranslator.TransMsg(13062), MessageTranslator.TransMsg(32008)), new ChoiceItem("D", MessageTranslator.TransMsg(32009), MessageTranslator.TransMsg(32010))}, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, ""); // 出庫記録
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");          // 備考
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");       // システム備考
            // PSumi accepts seven one-letter codes (P, M, T, N, B, I, Z). Only the first text of
            // each choice is translated, and the second is left empty.
            PSumi.SetFieldFromField(Teigi.Denp.PSumi, MessageTranslator.TransMsg(3242), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                   "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("P",MessageTranslator.TransMsg(31993), ""),
                                  new ChoiceItem("M",MessageTranslator.TransMsg(31994), ""), new ChoiceItem("T",MessageTranslator.TransMsg(31995), ""),
                                  new ChoiceItem("N",MessageTranslator.TransMsg(31996), ""), new ChoiceItem("B",MessageTranslator.TransMsg(31997), ""),
                                  new ChoiceItem("I",MessageTranslator.TransMsg(31998), ""),new ChoiceItem("Z",MessageTranslator.TransMsg(41561), "") }, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");              // 処理実績
            // The Head- and Item-based flags all share the same NullOK settings and pass null in
            // places where most other fields pass an empty string.
            DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");           // HVc.DoFukusuu
            DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");           // HVc.DoSeiban
            SeibHku.SetFieldFromField(Teigi.Head.SeibHku, MessageTranslator.TransMsg(15159), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");           // HVc.SeibHku
            DoRirekiKo.SetFieldFromField(Teigi.Head.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");           // HVc.DoRirekiKo
            HikiKu.SetFieldFromField(Teigi.Item.HikiKu, MessageTranslator.TransMsg(3088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");           // Item.HikiKu
            PickKu.SetFieldFromField(Teigi.Item.PickKu, MessageTranslator.TransMsg(13369), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                                 "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");          // Item.PickKu
            // WAtrn uses the same pattern as WCode: NullOK for input but NullNG for the column,
            // with true in the fourth-from-list flag position. Unlike WCode, its default is null.
            WAtrn.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(35025), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullNG,
                                  "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(45419), null, "");    // 作業移動区分
            // The expression mixes the literal column name KEDA with KEda.Name. As with Hand,
            // KEda.Name is read before this call configures the field.
            KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(44761), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
                            "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(44760), null, "");   // KEda
            // KBan shares error message 44760 with KEda, and it passes null where the other fields
            // pass an empty string after the constraint.
            KBan.SetFieldFromField(Teigi.FieldMaster.KBan, MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                   KBan.Name + ">=0", null, TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(44760), null, "");   // KBan

        }
        #endregion

        #region Init
        // 初期化
        public override void Init()
        {
            // Base initialisation runs before any indexes are assigned, so the inherited UserID
            // field is available for the primary key.
            base.Init();

            // 主キー
            PrimaryIndex = new IndexDef(new FieldDef[] { UserID, HID }, true);

            // インデックス１
            Index1 = new IndexDef(new FieldDef[] { Code }, false);

            // 非ユニークインデックス
            Index2 = new IndexDef(new FieldDef[] { POrder, PEda, Code }, false);

            // Called only after PrimaryIndex, Index1 and Index2 have all been assigned, so that
            // every index is included when the index list is built.
            setIndexList();
        }
        #endregion

        // コンストラクタ
        public PickingOrderTable(SqlBuilder dbLib) : base(dbLib)
        {
            // XHTMP is the physical table name that all access to these rows uses.
            TableName = "XHTMP";
            // The caption comes from message 9268 through MessageTranslator, so it follows the
            // current translation rather than a fixed string.
            TableCaption = MessageTranslator.TransMsg(9268);                 // 作業ファイル
            // Marked as a real table (TTableType.Table) of the Transaction kind rather than master
            // data.
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }
    }
    #endregion
}
