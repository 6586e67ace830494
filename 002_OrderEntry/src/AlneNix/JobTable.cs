/*
 * Defines the columns and indexes of the XSEIB transaction table as public FieldDef objects. The
 * constructor sets the table name, caption, type and kind. setFieldAll then gives each column its
 * caption, data type, length, default, required and null rules, check expression and input mode.
 * Init builds the primary index and one secondary index from those same FieldDef objects. Both
 * overrides call the base implementation first, so the shared transaction fields are set up before
 * this table's own columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace AlneNix
{
  /// <summary>
  /// テーブル定義クラス
  /// </summary>
  public class JobTable : TransactionTable
  {
    /// <summary>
    /// Each FieldDef is created when the table is built, but its caption, type and rules are only
    /// applied when setFieldAll runs; Seiban and BEda together form the primary key.
    /// </summary>
    public FieldDef Seiban = new FieldDef();   // 製番
    public FieldDef BEda = new FieldDef();     // 分枝
    public FieldDef Code = new FieldDef();     // 品目コード
    public FieldDef Bumo = new FieldDef();     // 部門
    public FieldDef NDate = new FieldDef();    // 登録日
    public FieldDef RDate = new FieldDef();      // 実行日
    public FieldDef KVol = new FieldDef();     // 個数
    public FieldDef Opt = new FieldDef();      // 付加情報
    public FieldDef HLevel = new FieldDef();    // 払出レベル(低速払出レベル)
    public FieldDef PDate = new FieldDef();    // 計画日
    public FieldDef SDate = new FieldDef();     // 払出し指定日
    public FieldDef FDate = new FieldDef();    // 完了日
    public FieldDef Hand = new FieldDef();     // 編集区分（手配・払出区分)
    public FieldDef DoSeiban = new FieldDef(); // 製番表示区分
    public FieldDef SOrder = new FieldDef();   // 売上はSE払出しは箇所名
    public FieldDef SEda = new FieldDef(); // 売上はSE払出しは枝番
    public FieldDef Cust = new FieldDef();     // 売上先
    public FieldDef Nouba = new FieldDef();    // 指定納場
    public FieldDef HDate = new FieldDef();    // 払出し希望日
    public FieldDef Naiji = new FieldDef();    //ミリ秒
    public FieldDef HVol = new FieldDef();     // 払出数量

    public FieldDef UriageGaku = new FieldDef(); // 売上金額
    public FieldDef SGaku = new FieldDef(); // 売上金額
    public FieldDef MGaku = new FieldDef(); // 原材料金額
    public FieldDef AGaku = new FieldDef(); // 加工費金額
    public FieldDef Zan = new FieldDef(); // 原材料金額
    public FieldDef MySGaku = new FieldDef(); // 売上金額
    public FieldDef MyMGaku = new FieldDef(); // 原材料金額
    public FieldDef MyAGaku = new FieldDef(); // 加工費金額

    /// <summary>
    /// Tax is built from the shared FloatTax definition and typed tpJFGaku, not the tpGaku used by
    /// the eight amount fields above.
    /// </summary>
    public FieldDef Tax = new FieldDef();      // 消費税実行金額
    public FieldDef Note = new FieldDef();     // 記述欄
    public FieldDef SysNote = new FieldDef();    // 注記欄

    /// <summary>
    /// Only table-level properties are set here; the caption is looked up by message number through
    /// MessageTranslator, while TableName stays the fixed name XSEIB.
    /// </summary>
    public JobTable(SqlBuilder dbLib) : base(dbLib)
    {
      TableName = "XSEIB";
      TableCaption = MessageTranslator.TransMsg(8835);
      TableType = TTableType.Table;
      TableKind = TTableKind.Transaction;
    }

    #region 初期設定
    /// <summary>
    /// After the base call, each column call passes its arguments in a fixed order: translated
    /// caption, kind, data type, length, decimal places, comma flag, default, required rule, null
    /// rule, check expression, and then the special-field type.
    /// </summary>
    public override void setFieldAll()
    {
      base.setFieldAll(); // 共通フィールド保存

      // Seiban is copied from the existing FieldMaster.Seiban definition with Unknown type and
      // zero length passed in, marked tpKeyField, and is both required (NullNG) and not null.
      Seiban.SetFieldFromField(Teigi.FieldMaster.Seiban, MessageTranslator.TransMsg(2277) /*"製番"*/ ,
                   TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
                   "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, "", null, null, "");

      // BEda is an ID-kind integer with default 0, required and not null; with Seiban it forms the
      // primary key, so one Seiban value can have several rows that differ only in BEda.
      BEda.SetField(MessageTranslator.TransMsg(2278) /*"枝番"*/ ,
        TFieldKind.ID, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551) /*"オートインクリメント"*/);

      Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739) /*"品目コード"*/ ,
                   TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
                   "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "");

      // Bumo takes its length from IdSource.BumoLen, the same as Cust and Nouba, and all three are
      // typed tpChkCode; Bumo is required on input but allowed to be null in the column.
      Bumo.SetField(MessageTranslator.TransMsg(1916) /*"部門"*/ ,
        TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK,
        "", "", TFieldTp.tpChkCode);
      // Dates in this table are strings of length 9 typed tpDate; NDate is the only date that is
      // both required and not null, while RDate, PDate, SDate, FDate and HDate accept nulls.
      NDate.SetField(MessageTranslator.TransMsg(3249) /*"登録日"*/ ,
        TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
        "", "", TFieldTp.tpDate);

      RDate.SetField(MessageTranslator.TransMsg(33709) /*"完了日付(確認日)"*/ ,
        TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpDate);

      // KVol is a decimal with default 0 copied from the shared FloatVol definition; its check
      // expression appends >=0 to KVol.Name as that name stands when the argument is built, so
      // negative counts fail the check.
      KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3227) /*"個数"*/ ,
                  TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK,
                  KVol.Name + ">=0", "", TFieldTp.tpVol);

      // Opt is the only column in this table whose required and null rules are Misettei rather
      // than NullOK or NullNG.
      Opt.SetFieldFromField(Teigi.Parts.Opt, MessageTranslator.TransMsg(3234) /*"付加情報"*/ ,
                    TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei,
                    "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl);

      // HLevel is an integer with default 0, limited by its check expression to 0, 1, 3, 5 or 6,
      // and offered for input through a choice list.
      HLevel.SetField(MessageTranslator.TransMsg(9638) /*"払出レベル"*/ ,
        TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
        HLevel.Name + " in (0,1,3,5,6)", "", TFieldTp.tpNon, 0,
                 new List<ChoiceItem>()
                 {
            new ChoiceItem( 0, "", ""),
            new ChoiceItem( 1, "", ""),
            new ChoiceItem( 5, "", "")
                 },
                 ImeMode.Off, "", "", "", MessageTranslator.TransMsg(35651) /*"払出しレベルの値"*/);

      PDate.SetField(MessageTranslator.TransMsg(3231) /*"計画日"*/ ,
        TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpDate);

      SDate.SetField(MessageTranslator.TransMsg(33710) /*"払出し指定日"*/ ,
        TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpDate);

      FDate.SetField(MessageTranslator.TransMsg(8758) /*"完了日"*/ ,
        TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpDate);

      // Hand is built from the shared IntKubun definition with default 0 and a check allowing 0 to
      // 2; each choice item pairs a stored value with two translated texts.
      Hand.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(17456) /*"編集区分"*/ ,
                  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                  Hand.Name + " in (0,1,2)", "", TFieldTp.tpNon, 6,
                  new List<ChoiceItem>()
                  {
            new ChoiceItem( 0, MessageTranslator.TransMsg(4937) /*"通常"*/ , MessageTranslator.TransMsg(32005) /*"手配"*/ ),
            new ChoiceItem( 1, MessageTranslator.TransMsg(4938) /*"理締"*/ , MessageTranslator.TransMsg(32006) /*"払出"*/ )
                  }
                  , ImeMode.NoControl, "", null, null, "");

      // The check allows 0, 1, 2 and 4, and there is one choice item for each of those values, so
      // adding a state means changing both the check string and the list.
      DoSeiban.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(15695) /*"製番表示区分"*/ ,
                   TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                   DoSeiban.Name + " in (0,1,2,4)", "", TFieldTp.tpNon, 0,
                   new List<ChoiceItem>()
                   {
            new ChoiceItem( 0, MessageTranslator.TransMsg(4938) /*"表示"*/ , MessageTranslator.TransMsg(31813) /*"見積段階"*/ ),
            new ChoiceItem( 1, MessageTranslator.TransMsg(31814) /*"手配"*/ , MessageTranslator.TransMsg(31815) /*"製番段階"*/ ),
            new ChoiceItem( 2, MessageTranslator.TransMsg(31816) /*"製品"*/ , MessageTranslator.TransMsg(31817) /*"実行プロ"*/ ),
            new ChoiceItem( 4, MessageTranslator.TransMsg(31820) /*"払出し"*/ , MessageTranslator.TransMsg(31821) /*"完了"*/ )
                   }
                   , ImeMode.NoControl, "", null, null, "");

      // SOrder takes its length from IdSource.OrderLen and may be null, whereas its partner SEda
      // below is required and not null.
      SOrder.SetField(MessageTranslator.TransMsg(3315) /*"売上箇所"*/ ,
        TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);

      // SEda is an integer with default 0 and ImeMode.Off, so it always carries a number even when
      // SOrder is empty.
      SEda.SetField(MessageTranslator.TransMsg(11233) /*"売上枝番"*/ ,
        TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);

      Cust.SetField(MessageTranslator.TransMsg(3316) /*"売上先"*/ ,
        TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpChkCode);

      Nouba.SetField(MessageTranslator.TransMsg(3238) /*"指定納場"*/ ,
        TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpChkCode);

      HDate.SetField(MessageTranslator.TransMsg(3317) /*"払出し日"*/ ,
        TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpDate);

      // Naiji is a non-negative integer with default 0, enforced by a check built from its Name
      // followed by >=0.
      Naiji.SetField(MessageTranslator.TransMsg(7740) /*"ミリ秒"*/ ,
        TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
        Naiji.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32104) /*"ミリ秒を設定"*/);

      // HVol is copied from Teigi.StockFieldDefinitions.Zaik rather than from the
      // FieldMaster.FloatVol definition used by KVol, and it is nullable with default 0.
      HVol.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, MessageTranslator.TransMsg(39837) /*"払出数量"*/ ,
                  TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                  "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(39838) /*"現品票枚数"*/);

      // This call and the seven after it pass identical arguments apart from the caption:
      // FloatGaku kind, Decimal type, IdSource.NumKeta digits, IdSource.PeriodGaku decimal places,
      // default 0, nullable, tpGaku and 0x10. Changing either IdSource value therefore changes all
      // eight amount columns at once.
      UriageGaku.SetField(MessageTranslator.TransMsg(30990) /*"売上金額"*/,
                  TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0,
                  TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0x10, null, ImeMode.Off, "", null, null);

      SGaku.SetField(MessageTranslator.TransMsg(33176) /*"売上金額"*/,
      TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0,
      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0x10, null, ImeMode.Off, "", null, null);

      MGaku.SetField(MessageTranslator.TransMsg(34638) /*"原材料金額"*/,
      TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0,
      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0x10, null, ImeMode.Off, "", null, null);

      AGaku.SetField(MessageTranslator.TransMsg(3325) /*"加工費金額"*/,
      TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0,
      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0x10, null, ImeMode.Off, "", null, null);

      Zan.SetField(MessageTranslator.TransMsg(33177) /*"在庫金額"*/,
      TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0,
      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0x10, null, ImeMode.Off, "", null, null);

      MySGaku.SetField(MessageTranslator.TransMsg(34639) /*"自社用金額"*/,
      TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0,
      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0x10, null, ImeMode.Off, "", null, null);

      MyMGaku.SetField(MessageTranslator.TransMsg(34640) /*"自社原材料金額"*/,
      TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0,
      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0x10, null, ImeMode.Off, "", null, null);

      MyAGaku.SetField(MessageTranslator.TransMsg(34641) /*"自社加工費金額"*/,
      TFieldKind.FloatGaku, TFieldType.Decimal, IdSource.NumKeta, IdSource.PeriodGaku, false, 0,
      TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0x10, null, ImeMode.Off, "", null, null);

      Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286) /*"消費税率実行金額"*/,
                    TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                    "", "", TFieldTp.tpJFGaku);

      // Note and SysNote are nullable strings of up to 1000 characters, and they are the only
      // columns in this table that switch the IME on.
      Note.SetField(MessageTranslator.TransMsg(3209) /*"記述欄"*/,
        TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.On);

      SysNote.SetField(MessageTranslator.TransMsg(45037) /*"システム備考欄"*/,
        TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
    }

    /// <summary>
    ///  初期化（フィールド・インデックス設定）
    /// </summary>
    public override void Init()
    {
      // The base Init runs first so that the shared fields are ready before this table's own
      // indexes are defined.
      base.Init();      // 一般フィールド共用
      // The primary index is Seiban followed by BEda, in that order.
      PrimaryIndex = new IndexDef(new FieldDef[] { Seiban, BEda }, true);
      // Index1 is a secondary index over Code alone.
      Index1 = new IndexDef(new FieldDef[] { Code }, false);
      // setIndexList is called only after PrimaryIndex and Index1 are assigned, so it works with
      // the indexes defined here.
      setIndexList();
    }
    #endregion 初期設定
  }
}
