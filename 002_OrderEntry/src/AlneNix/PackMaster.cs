/*
 * Declares the packing master table, its change log table and a view over them. Each class
 * inherits from the one before it. setFieldAll defines the columns and Init registers the key. The
 * master has a two-column key on (Code, Cust). The log clears that key and uses (OrgDate, LID)
 * instead, and the view keeps the log's columns and key. Unlike the dispatch-side masters, these
 * tables use the Master, MasterLog and MasterView table kinds.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace AlneNix
{
  /// <summary>
  /// AlneNix クラス PackMaster ： 梱包マスタクラス
  /// </summary>
  public class PackMaster : TransactionTable   // LocalDBのクラス;
  {
    /// <summary>
    /// フィールドの設定
    /// </summary>
    public override void setFieldAll()
    {
      // ベースのフィールドを設定;
      base.setFieldAll();

      // This column and Cust together form the primary key. The same Code can appear once for each
      // Cust.
      Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(1739));
      // Cust is part of the key, so it is NullNG and is also marked tpChkCode.
      Cust.SetFieldFromField(Teigi.FieldMaster.Cust, MessageTranslator.TransMsg(3316), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode);
      // For Style, both required flags are Misettei rather than NullOK or NullNG, which are the
      // values used for most columns here.
      Style.SetFieldFromField(Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(38302), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");
      // The ">0" expression excludes zero as well as negative values. Volume and Weight use ">=0",
      // which allows zero.
      LotS.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38303), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
        TRequired.NullOK, TNotNull.NullOK, LotS.Name + ">0",
        null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(909));
      // The expression allows only 0 or 1. 0 is passed in the argument position where the float
      // columns pass 1.
      CanBara.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(38479), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
        TRequired.NullOK, TNotNull.NullOK, CanBara.Name + " in (0,1)",
        "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");
      // Volume.Name is read before the call, so the expression uses the name the field had
      // beforehand.
      Volume.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38304), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
        TRequired.NullOK, TNotNull.NullOK, Volume.Name + ">=0",
        null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38305));
      // The caption and the last message argument both use the same message ID.
      Weight.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38306), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
        TRequired.NullOK, TNotNull.NullOK, Weight.Name + ">=0",
        null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38306));
      Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209));
      SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037));
    }

    /// <summary>
    /// Creates the composite key from Code and Cust, in that order. For example, rows (P1, C1) and
    /// (P1, C2) are both allowed, but a second (P1, C1) breaks the unique key.
    /// </summary>
    public override void Init()
    {
      // ベースの初期化;
      base.Init();

      // プライマリーキーを作成
      PrimaryIndex = new IndexDef(new FieldDef[] { Code, Cust }, true);

      // プライマリーキーを登録
      setIndexList();
    }

    // フィールドを宣言
    public FieldDef Code = new FieldDef();			// 梱包コード
    public FieldDef Cust = new FieldDef();			// 仕向地
    public FieldDef Style = new FieldDef();			// 内容                    
    public FieldDef LotS = new FieldDef();			// ロットサイズ
    public FieldDef CanBara = new FieldDef();		// 数量区分
    public FieldDef Volume = new FieldDef();		// 容積
    public FieldDef Weight = new FieldDef();		// 重量
    public FieldDef Note = new FieldDef();			// 備考
    public FieldDef SysNote = new FieldDef();		// システム備考

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public PackMaster(SqlBuilder dbLib)
      : base(dbLib)
    {
      // PackMasterLog and PackView set these properties again after this body runs.
      TableName = "XPACK";
      TableCaption = MessageTranslator.TransMsg(38266);
      TableType = TTableType.Table;
      TableKind = TTableKind.Master;
    }
  }


  /// <summary>
  /// AlneNix クラス PackMasterLog ： Log梱包マスタクラス
  /// </summary>
  public class PackMasterLog : PackMaster   // LocalDBのクラス;
  {
    /// <summary>
    /// フィールドの設定
    /// </summary>
    public override void setFieldAll()
    {
      // フィールドを作成:データベース上は連番だがシステム上でも存在しても良い;
      LID.SetField("LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(21867));
      // 登録モード;
      MKubu.SetField(MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184));
      // 本日日付;
      OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate, MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33186));

      // The log columns are defined first. base.setFieldAll then adds the base columns and the
      // packing columns.
      base.setFieldAll();
    }

    /// <summary>
    /// After base.Init the (Code, Cust) key is in Indexs. The clear removes it, so setIndexList
    /// registers only (OrgDate, LID). This lets one (Code, Cust) pair have one log row for each
    /// change.
    /// </summary>
    public override void Init()
    {
      // ベースの初期化;
      base.Init();

      // ベースのインデックスを消す;
      Indexs.Clear();

      // プライマリーキーを作成
      PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate, LID }, true);

      // プライマリーキーを登録
      setIndexList();
    }

    // フィールドを宣言
    public FieldDef LID = new FieldDef();
    public FieldDef MKubu = new FieldDef();
    public FieldDef OrgDate = new FieldDef();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public PackMasterLog(SqlBuilder dbLib)
      : base(dbLib)
    {
      // The kind is changed to MasterLog. TableType stays Table.
      TableName = "XLPAK";
      TableCaption = MessageTranslator.TransMsg(38307);
      TableType = TTableType.Table;
      TableKind = TTableKind.MasterLog;
    }
  }


  /// <summary>
  /// AlneNix クラス PackView ： Log梱包ビュークラス
  /// </summary>
  public class PackView : PackMasterLog   // LocalDBのクラス;
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public PackView(SqlBuilder dbLib)
      : base(dbLib)
    {
      // These values are final because this body runs last. The name goes from XPACK to XLPAK and
      // then to VPACK.
      TableName = "VPACK";
      TableCaption = MessageTranslator.TransMsg(38308);
      TableType = TTableType.View;
      TableKind = TTableKind.MasterView;
    }
    /// <summary>
    /// View用のSelect文
    /// </summary>
    public override string ViewSelect
    {
      get
      {
        // Passes the log table and then the master table, the same as the area, dispatch and
        // vehicle views.
        return MakeLogViewSQL(AppStartup.LPckTbl, AppStartup.PackTbl);
      }
    }
  }
}
