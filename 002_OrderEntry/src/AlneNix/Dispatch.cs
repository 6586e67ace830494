/*
 * Declares the dispatch slip table, its change log table and a view over them. Classes are
 * inherited slip → log → view, and each one adds to the column set and key of the class before it.
 * setFieldAll fills the column definitions and then Init registers the primary key. The log
 * replaces the slip key on VOrder with (OrgDate, LID), and the view reuses that key.
 * Delivery-point and route columns are kept in a single list, with the two kinds alternating. The
 * view's SELECT text combines the log table and the slip table.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace AlneNix
{
  /// <summary>
  /// AlneNix クラス Dispatch ： 配荷伝票クラス
  /// </summary>
  public class Dispatch : TransactionTable   // LocalDBのクラス;
  {
    /// <summary>
    /// フィールドの設定
    /// </summary>
    public override void setFieldAll()
    {
      // ベースのフィールドを設定;
      base.setFieldAll();

      // VOrder is the whole primary key and the only column here marked tpKeyField. Both required
      // flags are NullNG.
      VOrder.SetField(MessageTranslator.TransMsg(38309), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1082));
      // Built from the same HeadCode template used for the vehicle master's key column, but with a
      // different caption.
      Vehicle.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(38310));
      // Like Area below, this uses the shorter overload of SetFieldFromField. Carrier must be
      // filled in (NullNG) and is marked tpChkCode.
      Carrier.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(38311), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode);
      // Capacity.Name is evaluated before the call, so the ">=0" expression uses the name as it
      // stands at that moment. The text allows zero and excludes only negative values. Payload is
      // built the same way.
      Capacity.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38312), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
        TRequired.NullOK, TNotNull.NullOK, Capacity.Name + ">=0",
        null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38305));
      Payload.SetFieldFromField(Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(38313), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1,
        TRequired.NullOK, TNotNull.NullOK, Payload.Name + ">=0",
        null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(38306));
      Area.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(38390), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.NullOK, TNotNull.NullOK);
      // Of the five date and time columns, HDate is the only one marked NullNG in both flags.
      // CDate, DDate and FDate have the same length 9 and tpDate type, but null values are allowed
      // in them.
      HDate.SetField(MessageTranslator.TransMsg(38444), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "");
      // HTime is the only column here with StrTime kind and tpJikoku type, and its length is 5.
      HTime.SetField(MessageTranslator.TransMsg(38652), TFieldKind.StrTime, TFieldType.String, 5, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpJikoku, 0, null, ImeMode.Off, "", "", "", "");
      CDate.SetField(MessageTranslator.TransMsg(38314), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "");
      DDate.SetField(MessageTranslator.TransMsg(3241), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "");
      FDate.SetField(MessageTranslator.TransMsg(3369), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", "");
      // Each pass adds two entries to Nouba, first a delivery point and then its route. With
      // MaxNouba = 2 the list would be NOUBA0, ROUTE0, NOUBA1, ROUTE1. Point i is at position 2i
      // and route i is at position 2i+1.
      for (int i = 0; i < IdSource.MaxNouba; i++)
      {
        var WK = new FieldDef();
        WK.Name = "NOUBA" + i.ToString();
        // Here the delivery-point columns use tpNon. In the area master the same columns use
        // tpChkCode.
        WK.SetField(MessageTranslator.TransMsg(3238) + i.ToString(), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK,
          "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
        Nouba.Add(WK);
        // The ROUTE columns are Int, and 0 is passed where the string columns pass null.
        var WJ = new FieldDef();
        WJ.Name = "ROUTE" + i.ToString();
        WJ.SetField(MessageTranslator.TransMsg(38480) + i.ToString(), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK,
          "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
        // Because the route is added to the same list, Nouba has 2 × MaxNouba entries, not
        // MaxNouba. Any code that reads this list by position has to allow for the alternating
        // order.
        Nouba.Add(WJ);
      }
      Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(3209));
      SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null,
        TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(45037));
    }

    /// <summary>
    /// base.Init is called before the VOrder key is created and registered with setIndexList.
    /// DispatchLog clears this key again after it calls this method.
    /// </summary>
    public override void Init()
    {
      // ベースの初期化;
      base.Init();

      // プライマリーキーを作成
      PrimaryIndex = new IndexDef(new FieldDef[] { VOrder }, true);

      // プライマリーキーを登録
      setIndexList();
    }

    // フィールドを宣言
    public FieldDef VOrder = new FieldDef();		      // 配送番号
    public FieldDef Vehicle = new FieldDef();		      // 車両
    public FieldDef Carrier = new FieldDef();		      // 配車会社
    public FieldDef Capacity = new FieldDef();	      // 容積
    public FieldDef Payload = new FieldDef();   	    // 積載量
    public FieldDef Area = new FieldDef();            // 配送地区
    public FieldDef HDate = new FieldDef();      	    // 配荷日
    public FieldDef HTime = new FieldDef();      	    // 集荷時刻
    public FieldDef CDate = new FieldDef();      	    // 集荷予定日
    public FieldDef DDate = new FieldDef();      	    // 配荷予定日
    public FieldDef FDate = new FieldDef();      	    // 配荷完了日
    /// <summary>
    /// Filled by setFieldAll with NOUBA and ROUTE entries in alternating order (see the loop).
    /// </summary>
    public System.Collections.Generic.List<FieldDef> Nouba = new System.Collections.Generic.List<FieldDef>();	
                                                  // 納場
    public FieldDef Note = new FieldDef();	            // 備考
    public FieldDef SysNote = new FieldDef();	        // システム備考

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public Dispatch(SqlBuilder dbLib)
      : base(dbLib)
    {
      // Both DispatchLog and DispatchView set these properties again in their constructors.
      TableName = "XHAIS";
      TableCaption = MessageTranslator.TransMsg(38315);
      TableType = TTableType.Table;
      TableKind = TTableKind.HaisTran;
    }
  }


  /// <summary>
  /// AlneNix クラス DispatchLog ： 配荷Log伝票明細クラス
  /// </summary>
  public class DispatchLog : Dispatch   // LocalDBのクラス;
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

      // The three log columns are defined before base.setFieldAll adds the TransactionTable base
      // columns and the slip columns.
      base.setFieldAll();
    }

    /// <summary>
    /// Clearing Indexs after base.Init removes the VOrder key that Dispatch.Init registered, so the
    /// only key created here is (OrgDate, LID). Without the clear, VOrder's key would still be in
    /// the list. A single VOrder can then have many log rows, which LID tells apart within one
    /// OrgDate.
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
    public DispatchLog(SqlBuilder dbLib)
      : base(dbLib)
    {
      // Unlike the master logs in the other classes, this log is of kind HaisLog.
      TableName = "XLHAI";
      TableCaption = MessageTranslator.TransMsg(38316);
      TableType = TTableType.Table;
      TableKind = TTableKind.HaisLog;
    }
  }


  /// <summary>
  /// AlneNix クラス DispatchView ： 配荷Log伝票ビュークラス
  /// </summary>
  public class DispatchView : DispatchLog   // LocalDBのクラス;
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dbLib">データベースライブラリ</param>
    public DispatchView(SqlBuilder dbLib)
      : base(dbLib)
    {
      // This body runs last in the chain, so TableName ends as VHAIS after first being set to
      // XHAIS and then XLHAI. The view keeps the log columns and the (OrgDate, LID) key.
      TableName = "VHAIS";
      TableCaption = MessageTranslator.TransMsg(38317);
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
        // The first argument is the log table and the second is the slip table, in the same order
        // as the other views.
        return MakeLogViewSQL(AppStartup.LHaiTbl, AppStartup.HaisTbl);
      }
    }
  }
}
