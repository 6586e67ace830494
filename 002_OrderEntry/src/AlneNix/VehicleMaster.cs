/*
 * Declares the vehicle master table, its change log table and a view over them. They follow the
 * same master → log → view inheritance as the other dispatch tables. setFieldAll defines the
 * columns, and Init registers a key on Vehicle, which the log replaces with (OrgDate, LID). The
 * constructors run from the base class outward, so the view's table name, type and kind are the
 * ones that stay. The Area column here is built from the same template and caption as the area
 * master's key column.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace AlneNix
{
  /// <summary>
  /// AlneNix クラス VehicleMaster ： 配車マスタクラス
  /// </summary>
  public class VehicleMaster : TransactionTable   // LocalDBのクラス;
  {
    /// <summary>
    /// フィールドの設定
    /// </summary>
    public override void setFieldAll()
    {
      // ベースのフィールドを設定;
      base.setFieldAll();

      Vehicle.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(38388));
      VName.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK,
        "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "");
      // Unlike Dispatch.Carrier, "ALL" is passed in the argument position where Dispatch passes
      // null. This column is marked tpNon, not tpChkCode.
      Carrier.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(38311), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "ALL",
        TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl);
      // The expression allows only 0, 1 or 2. That is one more value than the 0/1 range of
      // PackMaster.CanBara.
      VKubu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
        TRequired.NullOK, TNotNull.NullOK, VKubu.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");
      Capacity.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38312), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
        TRequired.NullOK, TNotNull.NullOK, Capacity.Name + ">=0",
        null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38305));
      Payload.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38313), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
        TRequired.NullOK, TNotNull.NullOK, Payload.Name + ">=0",
        null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38306));
      // This call uses the same template and caption ID as AreaMaster.Area and Dispatch.Area. Null
      // values are allowed here.
      Area.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(38390), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.NullOK, TNotNull.NullOK);
      // VRate is built like Capacity and Payload, with a ">=0" expression. It passes the same
      // final message ID as Payload.
      VRate.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38391), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
        TRequired.NullOK, TNotNull.NullOK, VRate.Name + ">=0",
        null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38306));
      Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209));
      SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037));
    }

    /// <summary>
    /// Vehicle is the only column in the key. VehicleMasterLog clears this registration again after
    /// calling this method.
    /// </summary>
    public override void Init()
    {
      // ベースの初期化;
      base.Init();

      // プライマリーキーを作成
      PrimaryIndex = new IndexDef(new FieldDef[] { Vehicle }, true);

      // プライマリーキーを登録
      setIndexList();
    }

    // フィールドを宣言
    public FieldDef Vehicle = new FieldDef();		// 車両コード
    public FieldDef VName = new FieldDef();			// 略名
    public FieldDef Carrier = new FieldDef();		// 配車会社
    public FieldDef VKubu = new FieldDef();		  // 配車区分
    public FieldDef Capacity = new FieldDef();	// 容積
    public FieldDef Payload = new FieldDef();   // 積載量
    public FieldDef Area = new FieldDef();      // 荷役地区
    public FieldDef VRate = new FieldDef();     // 係数
    public FieldDef Note = new FieldDef();      // 備考
    public FieldDef SysNote = new FieldDef();   // システム備考

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public VehicleMaster(SqlBuilder dbLib)
      : base(dbLib)
    {
      // The kind is HaisMst, the same kind AreaMaster uses. The log and view constructors
      // overwrite it.
      TableName = "XVHCL";
      TableCaption = MessageTranslator.TransMsg(38334);
      TableType = TTableType.Table;
      TableKind = TTableKind.HaisMst;
    }
  }


  /// <summary>
  /// AlneNix クラス VehicleMasterLog ： 配車Log配車マスタクラス
  /// </summary>
  public class VehicleMasterLog : VehicleMaster   // LocalDBのクラス;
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

      // The log columns are defined first. base.setFieldAll then defines the base columns and the
      // vehicle columns.
      base.setFieldAll();
    }

    /// <summary>
    /// Clearing Indexs after base.Init removes the Vehicle key, so only (OrgDate, LID) is
    /// registered. Without the clear, each vehicle could have only one log row.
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
    public VehicleMasterLog(SqlBuilder dbLib)
      : base(dbLib)
    {
      // The kind is HaisLog, the same as the area and dispatch logs.
      TableName = "XLVHC";
      TableCaption = MessageTranslator.TransMsg(38392);
      TableType = TTableType.Table;
      TableKind = TTableKind.HaisLog;
    }
  }


  /// <summary>
  /// AlneNix クラス VehicleView ： 配車Log配車ビュークラス
  /// </summary>
  public class VehicleView : VehicleMasterLog   // LocalDBのクラス;
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public VehicleView(SqlBuilder dbLib)
      : base(dbLib)
    {
      // TableName goes from XVHCL to XLVHC and then to VVHCL. TableType is changed to View only
      // here, in the last class.
      TableName = "VVHCL";
      TableCaption = MessageTranslator.TransMsg(38393);
      TableType = TTableType.View;
      TableKind = TTableKind.HaisView;
    }
    /// <summary>
    /// View用のSelect文
    /// </summary>
    public override string ViewSelect
    {
      get
      {
        // Built from the vehicle log table and then the vehicle master table. The text is rebuilt
        // on every read.
        return MakeLogViewSQL(AppStartup.LVhcTbl, AppStartup.VhclTbl);
      }
    }
  }
}
