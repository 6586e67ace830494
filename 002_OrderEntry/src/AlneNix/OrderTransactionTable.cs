/*
 * Defines the columns and indexes of the XPACT transaction table as public FieldDef objects. The
 * constructor sets the table name, caption, type and kind. setFieldAll gives each column its
 * caption, type, length, default, required and null rules, check expression and remark text. Many
 * columns copy an existing Teigi definition through SetFieldFromField instead of stating their own
 * type and length. Init then builds a primary index and four secondary indexes from the same
 * FieldDef objects. Both overrides call the base implementation first.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace AlneNix
{
  /// <summary>
  /// テーブル定義クラス
  /// </summary>
  public class OrderTransactionTable : TransactionTable
  {
    /// <summary>
    /// POrder, PEda and Bun appear both in the primary key and in the unique Index1, so changing
    /// any of them affects two indexes.
    /// </summary>
    public FieldDef POrder = new FieldDef();     // 方向箇所
    public FieldDef PEda = new FieldDef();       // 方向枝番
    public FieldDef Code = new FieldDef();       // 品目コード
    public FieldDef Bun = new FieldDef();        // 分納連番
    public FieldDef Moto = new FieldDef();       // 方向プロセス
    public FieldDef Hokan = new FieldDef();      // 方向場所
    public FieldDef Jitu0 = new FieldDef();      // 実行容量
    public FieldDef iPOrder = new FieldDef();    // 移動方向箇所
    public FieldDef iEda = new FieldDef();       // 移動方向枝番
    public FieldDef iBun = new FieldDef();       // 移動分納
    public FieldDef fromPS = new FieldDef();     // 元工程
    public FieldDef LotName = new FieldDef();    // ロット名
    public FieldDef HPrice = new FieldDef();     // タンク単価
    public FieldDef TUVol = new FieldDef();      // 投入量
    public FieldDef KariUVol = new FieldDef();   // 仮消費量
    public FieldDef Haiki = new FieldDef();      // 投入量
    public FieldDef Rev = new FieldDef();        // 変更回数
    public FieldDef DoRirekiKo = new FieldDef(); // 確認履歴項目番号
    public FieldDef DoSeiban = new FieldDef();   // 確認区分
    public FieldDef Note = new FieldDef();       // タックシール記述欄
    public FieldDef SysNote = new FieldDef();    // 注記欄
    public FieldDef FDate = new FieldDef();      // 確認日
    public FieldDef FTime = new FieldDef();      // 確認時刻
    public FieldDef GDate = new FieldDef();      // 入庫日付（倉庫）
    public FieldDef Kubu = new FieldDef();       // 申請区分
    /// <summary>
    /// HID is the second primary-key column and is also the only column of Index4.
    /// </summary>
    public FieldDef HID = new FieldDef();        // 在庫ユニークキー
    /// <summary>
    /// fromHR is the leading column of the primary key; setFieldAll gives it the default value H.
    /// </summary>
    public FieldDef fromHR = new FieldDef();     // 倉庫の出所 BPCMaster.Atu=A
    public FieldDef WAtrn = new FieldDef();      // 投入済みかの確認
    public FieldDef KEda = new FieldDef();      // 即枝番

    /// <summary>
    /// The caption comes from MessageTranslator by message number, while TableName stays the fixed
    /// name XPACT.
    /// </summary>
    public OrderTransactionTable(SqlBuilder dbLib) : base(dbLib)
    {
      TableName = "XPACT";
      TableCaption = MessageTranslator.TransMsg(13061);
      TableType = TTableType.Table;
      TableKind = TTableKind.Transaction;
    }

    #region 初期設定
    /// <summary>
    /// テーブル項目設定
    /// SetField( 項目名, 項目区分, タイプ, 桁数, 小数部の桁数, 数値にカンマがあるか,
    ///           デフォルト値, 必須入力, NULL値, 検証, 更新可, 項目特殊, 参照テーブル名,
    ///           参照フィールド名, 参照インデックス名, 参照Join句, リスト値一覧,
    ///           ImeMode, 入力時イベントON/OFF, テーブル名やSQL, Xmlファイル1(dset),
    ///           Xmlファイル2(idxText), 表示フォーマット, 計算式or対象項目(\0区切り), 表示メッセージ,
    ///           備考)
    ///           注
    ///             項目特殊には 必須入力を無くすため主にtpKeyField, tpChkCodeをセットする
    /// </summary>
    public override void setFieldAll()
    {
      // The base call must come first so the common fields exist before the columns below are
      // defined.
      base.setFieldAll(); // 共通フィールド保存

      // POrder takes its length from IdSource.OrderLen and pairs TRequired.NullOK with
      // TNotNull.NullNG; PEda below uses the same pairing and the same remark message.
      POrder.SetField(MessageTranslator.TransMsg(12988) /*"方向箇所"*/ ,
        TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullOK, TNotNull.NullNG,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1079));

      PEda.SetField(MessageTranslator.TransMsg(2278) /*"枝番"*/ ,
        TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1079));

      Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739) /*"品目コード"*/ ,
        TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "");

      // Bun is a required, not-null integer with default 0 and is marked tpKeyField; it is the
      // last column of the primary key and of Index1.
      Bun.SetField(MessageTranslator.TransMsg(3255) /*"分納"*/ ,
        TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG,
        "", "", TFieldTp.tpKeyField);

      // Moto and Hokan both default to IdSource.DefaultBumo, use the BumoLen length, are typed
      // tpChkCode, and are required and not null.
      Moto.SetField(MessageTranslator.TransMsg(12984) /*"プロセス記号"*/ ,
        TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG,
        "", "", TFieldTp.tpChkCode);

      Hokan.SetField(MessageTranslator.TransMsg(12986) /*"保管場所"*/ ,
          TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG,
          "", "", TFieldTp.tpChkCode);

      // Jitu0 is copied from the FloatVol definition but typed tpZaik rather than the tpVol used
      // by TUVol and KariUVol.
      Jitu0.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(12990) /*"容量"*/ ,
                    TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                    "", "", TFieldTp.tpZaik);

      // iPOrder is copied from the POrder definition in Teigi.SAct; with iEda and iBun it forms
      // Index2, and all three are nullable.
      iPOrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(33702) /*"移動方向箇所"*/,
                   TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                   "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32100) /*"移動方向"*/);

      iEda.SetField(MessageTranslator.TransMsg(33703) /*"移動方向枝番"*/ ,
        TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32101) /*"移動方向 "*/);

      iBun.SetField(MessageTranslator.TransMsg(33704) /*"移動分納連番"*/ ,
        TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32102) /*"移動分納"*/);

      // fromPS, Rev and Kubu are all strings of length 4, and only Kubu is not null.
      fromPS.SetField(MessageTranslator.TransMsg(3024) /*"元工程"*/ ,
        TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(15189) /*"製品工程"*/);

      // LotName is a nullable string of up to 25 characters with the IME turned off.
      LotName.SetField(MessageTranslator.TransMsg(3261) /*"ロット名"*/ ,
        TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1052) /*"入庫番号"*/);

      // HPrice is copied from the FloatTank definition and typed tpVTank, with default 0.
      HPrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(12992) /*"単価"*/,
              TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
              "", "", TFieldTp.tpVTank, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(13794) /*"Tank単価"*/);

      // TUVol and KariUVol are not-null decimals with default 0; only KariUVol has a check, and
      // that check rejects negative values.
      TUVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(35023) /*"決定求要量"*/ ,
                    TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG,
                    "", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1050) /*"使用量"*/);

      KariUVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(35024) /*"仮消費"*/ ,
          TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG,
          KariUVol.Name + ">=0", "", TFieldTp.tpVol, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32093));

      // Haiki is also copied from FloatVol, but it passes Unknown type and tpNon rather than the
      // Decimal type and tpVol used above.
      Haiki.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3276) /*"配棄"*/ ,
                    TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
                    "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1060) /*"プラス値" */);

      Rev.SetField(MessageTranslator.TransMsg(15174) /*"実績変更回数"*/ ,
        TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");

      // DoRirekiKo is the only column in this table whose required and null rules are Misettei.
      DoRirekiKo.SetFieldFromField(Teigi.Head.DoRirekiKo, MessageTranslator.TransMsg(3119) /*"確認履歴項目"*/,
                    TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei,
                    "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");

      // DoSeiban copies the Teigi.Slip.DoSeiban definition and passes null for the last four
      // arguments.
      DoSeiban.SetFieldFromField(Teigi.Slip.DoSeiban, MessageTranslator.TransMsg(15695) /*"製番表示区分"*/,
                    TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                    "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null);

      Note.SetField(MessageTranslator.TransMsg(3209) /*"記述欄"*/ ,
        TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "");

      SysNote.SetField(MessageTranslator.TransMsg(45037) /*"システム備考欄"*/ ,
        TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "");

      // FDate is a not-null date string of length 9, and FTime copies the shared StrTime
      // definition.
      FDate.SetField(MessageTranslator.TransMsg(12991) /*"確認日"*/ ,
        TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullNG,
        "", "", TFieldTp.tpDate);

      FTime.SetFieldFromField(Teigi.FieldMaster.StrTime, MessageTranslator.TransMsg(8759) /*"時刻"*/,
                    TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
                    "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32090) /*"hh:MM:ss"*/);

      // GDate is the only date column here with an empty-string default; FDate passes null.
      GDate.SetField(MessageTranslator.TransMsg(23278) /*"入庫日付（倉庫）"*/ ,
        TFieldKind.UnKind, TFieldType.String, 9, 0, false, "", TRequired.NullOK, TNotNull.NullOK,
        "", "", TFieldTp.tpDate);

      Kubu.SetField(MessageTranslator.TransMsg(14616) /*"申請区分"*/ ,
        TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullNG,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(15190) /*"確定指示"*/);

      // HID's caption is the literal HID rather than a translated message; it is a required,
      // not-null integer with default 0.
      HID.SetField("HID",
        TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(35457) /*"在庫ユニークキー"*/);

      // fromHR is a not-null string of length 4 with default H; its position at the start of the
      // primary key means every key lookup starts from it.
      fromHR.SetField(MessageTranslator.TransMsg(10737) /*"倉庫の出所"*/ ,
        TFieldKind.UnKind, TFieldType.String, 4, 0, false, "H", TRequired.NullOK, TNotNull.NullNG,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(44557) /*"吸収原庫（新規生成は区分C)"*/);

      // WAtrn is the only column in this table that passes true for the comma flag; it has no
      // check expression, so the values given in its remark are not enforced here.
      WAtrn.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(35025) /*"投入済み区分"*/,
              TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullNG,
              "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(45419) /*"0/1/2/4 投入/未/未/投待"*/);

      // The check expression joins a fixed lower-bound clause with KEda.Name and an upper bound,
      // keeping the value between 0 and 9999; the column is required and not null.
      KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(44761) /*"即枝番"*/,
              TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG,
              "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
              null, null, null, MessageTranslator.TransMsg(44760) /*"0 から9999"*/);
    }

    /// <summary>
    /// 初期化（フィールド・インデックス設定）
    /// </summary>
    public override void Init()
    {
      // The base Init runs before the table-specific indexes are assigned.
      base.Init();      // 一般フィールド共用
      // The primary key has six columns, in this order: fromHR, HID, POrder, PEda, Code, Bun.
      PrimaryIndex = new IndexDef(new FieldDef[] { fromHR, HID, POrder, PEda, Code, Bun }, true
        );
      // Index1 covers POrder, PEda and Bun. It is marked unique through IsUnique on the next line
      // rather than through its constructor argument.
      Index1 = new IndexDef(new FieldDef[] { POrder, PEda, Bun }, false
        );
      Index1.IsUnique = true;
      // Index2 covers the movement columns iPOrder, iEda and iBun.
      Index2 = new IndexDef(new FieldDef[] { iPOrder, iEda, iBun }, false
        );
      // Index3 is a single-column index on Code.
      Index3 = new IndexDef(new FieldDef[] { Code }, false
        );
      Index4 = new IndexDef(new FieldDef[] { HID }, false
        );

      // setIndexList runs last, after all five indexes have been assigned.
      setIndexList();
    }
    #endregion 初期設定
  }

}
