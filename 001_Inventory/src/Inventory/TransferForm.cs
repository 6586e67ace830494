/*
 * Moves or copies inventory data between two databases: the main connection LL and the second
 * connection LLFuku, whose tables are reached through its schema name. Each_Load checks that
 * LLFuku can connect, then builds a sub grid over LLFuku's XHEAD and a search grid over the search
 * work table. The search buttons go through CallSrchRelatedItem to SrchRelatedItem, which fills
 * that work table with the selected codes and their parts tree. The move and copy buttons then
 * call Copy2FukuItemSelected, which uses transactions on both connections to copy the listed rows
 * table by table. In move mode it also deletes the source rows. The direction is main to Fuku when
 * the active grid is MainDh, and the reverse otherwise.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Linq;
#pragma warning disable CS0675, CS0618, IDE1006

/// <summary>
/// 複写画面
/// </summary>
namespace Inventory
{
  /// <summary>
  /// 複写画面
  /// </summary>
  public partial class TransferForm : TemplatePage
  {
    /// <summary>
    /// 自クラス型
    /// </summary>
    public static System.Type FormType = typeof(TransferForm);

    /// <summary>
    /// パブリック・シングルトンインスタンス
    /// </summary>
    public static TransferForm Instance;
    /// <summary>
    /// ライブラリ用変数
    /// </summary>
    public TransferFormLib FrmLib;
    /// <summary>
    /// SrchDhインスタンス
    /// </summary>
    public GridEditor SrchDh;
    /// <summary>
    /// LLFukuインスタンス
    /// </summary>
    public static AlneNix.InventoryCalculator LLFuku = new AlneNix.InventoryCalculator("LLFuku");
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TransferForm()
    {
      // The layout flags are set before InitializeComponent runs; Each_Load sets UseSubDh to false
      // again before it builds the sub grid.
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh = false;
      FrmCnt.UseTabCnt = true;
      FrmCnt.UseLeftPanel = false;
      FrmCnt.UseSubMei = true;
      FrmCnt.UseRightPanel = true;
      FrmCnt.UseTreeView = true;
      //
      InitializeComponent();
      //
      FrmLib = new TransferFormLib();
      // The same TransferFormLib object is kept in FrmLib and in the base Lib member.
      this.Lib = FrmLib;
    }

    /// <summary>
    /// Debボタンのクリックイベント
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    public override void On_DebBtn_Click(object sender, EventArgs e)
    {
      // This debug action only reports whether BtnLRRight is visible and whether BarTitle holds
      // it; any exception goes to Err.Show.
      try
      {
        Msg("v=" + BtnLRRight.Visible.ToString() + " p=" + BarTitle.Items.Contains(BtnLRRight).ToString());
      }
      catch (Exception ex)
      {
        AlneNix.AppGlobals.Err.Show("DebBtn_Click", ex);
      }
    }

    /// <summary>
    /// These four captions are swapped onto the two drop-down buttons by tab: Souko/Chousa on the
    /// main tab and Buhin/Hontai on the sub tab.
    /// </summary>
    private string MsgSouko = AlneNix.MessageTranslator.TransMsg(35433);
    private string MsgBuhin = AlneNix.MessageTranslator.TransMsg(35434);
    private string MsgChousa = AlneNix.MessageTranslator.TransMsg(35435);
    private string MsgHontai = AlneNix.MessageTranslator.TransMsg(35436);
    // 確認メッセージ
    string msgKakunin0 = "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(36885) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36886);

    /// <summary>
    /// LoadイベントのEach_Load
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    public override void Each_Load(object sender, EventArgs e)
    {
      // LLFukuの接続
      if (!LLFuku.ConnectDB("Fuku", ""))
      {
        // If LLFuku cannot connect, every item on each header ToolStrip is disabled except
        // BtnTitle00, a settings message is shown and loading stops, so the sub and search grids
        // are never built.
        foreach (System.Windows.Forms.Control it in this.PnlHeader.Controls)
        {
          if (it is System.Windows.Forms.ToolStrip)
          {
            System.Windows.Forms.ToolStrip wTool = (System.Windows.Forms.ToolStrip)it;
            for (int i=0; i<wTool.Items.Count;i++)
            {
              if (wTool.Items[i] != BtnTitle00) // BtnTitle00だけは有効にしておく
                wTool.Items[i].Enabled = false;
            }
          }
        }
        AlneNix.AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(30980) +"\r\n"+ 
                      AlneNix.AppStartup.Ui.MakeSetteiMsg(AlneNix.MessageTranslator.TransMsg(29613), AlneNix.MessageTranslator.TransMsg(30981), true));
        return;
      }
      // SQLServerのMSWにおけるトランザクション分離レベル Snapshotは追加構成が必要
      if (LLFuku.DBType == AlneNix.TDBType.OracleType)
        LLFuku.IsolationLvl = System.Data.IsolationLevel.ReadCommitted;
      // The connection was opened only as a probe and to set the isolation level, so it is closed
      // before the grids are built.
      LLFuku.CloseConnection(null, "");
      //
      FrmCnt.UseSubDh = false;
      // SubDh is built on TabSub over LLFuku, and its data reads the schema-qualified XHEAD table
      // on the Fuku side.
      SetAllDh(ref SubDh, null, 1, TabSub, FrmCnt.UseSubMei, PnlBaseSub.Panel1, PnlBaseSub.Panel2, PnlBaseSub, true, true, LLFuku);
      SubData = SubDh.Db;
      SubData.GetSQL("select * from " + LLFuku.Info.SchemaName + ".XHEAD", false);
      TabCntMain.TabPages.Add(TabSub);
      // When the design-name toggle of the active grid is checked, the Kansei filter and
      // multi-select start out checked.
      if (ActiveDh.BarDesName.BtnV.Checked)
      {
        ActiveDh.BtnDesKansei.Checked = true;
        BarMultiSelect.BtnV.Checked = true;
      }
      // The search grid is built on the right panel with no second connection, so it reads through
      // LL.
      SetAllDh(ref SrchDh, null, 2, BasePnlRight, false, null, BasePnlRight, null, false, true, null);
      // This user's leftover rows in the main search work table are deleted before the first load.
      LL.ExeSQL("delete from " + AlneNix.AppGlobals.SrchTbl + " where USERID=" + LL.MojiIns(AlneNix.AppGlobals.MyUserID));
      // A click on the search grid reloads it only while it holds no records; see onSrchGridClick.
      SrchDh.grid.Click += onSrchGridClick;
      SrchDh.GetAllData();
      //
      ULF.Click(MainDh.BarDesName.BtnV);
      DDBtnIdou.Text = MsgSouko;
      DDBtnCopy.Text = MsgChousa;
      // ラベル
      String s1 = "." + LL.Info.Database;
      String s2 = "." + LLFuku.Info.Database;
      // Oracle omits the database part, so the tab shows "(server.schema)"; other types show
      // "(server.database.schema)", for example "(S.D.X)".
      if (LL.DBType == AlneNix.TDBType.OracleType) s1 = "";
      if (LLFuku.DBType == AlneNix.TDBType.OracleType) s2 = "";
      TabMain.Text = TabMain.Text + "(" + LL.Info.Server + s1 + "." + LL.Info.Schema + ")";
      TabSub.Text = TabSub.Text + "(" + LLFuku.Info.Server + s2 + "." + LLFuku.Info.Schema + ")";
    }

    private void onSrchGridClick(object sender, EventArgs e)
    {
      // RecordCount_Old at or below zero means the grid is empty, so clicking it fetches the data;
      // a grid that already has rows is left as it is.
      if (SrchDh.Db.RecordCount_Old <= 0)
        SrchDh.GetAllData();
    }

    /// <summary>
    /// With true the table name is returned unchanged; with false the bare table name is prefixed
    /// with LLFuku's schema, for example XSRCH becomes SCH.XSRCH when the schema is SCH.
    /// </summary>
    private string GetTableOrFuku(string table, bool IsMotoreba)
    {
      return IsMotoreba ? table : (LLFuku.Info.SchemaName + "." + LL.SQL.Lib.GetTableNameOnly(table));
    }
    /// <summary>
    /// This is the mirror of GetTableOrFuku: true gives the Fuku-qualified name and false the name
    /// unchanged. Giving both the same flag therefore names the two opposite sides.
    /// </summary>
    private string GetFukuStr(string str, bool MotoKa)
    {
      return MotoKa ? LLFuku.Info.SchemaName + "." + LL.SQL.Lib.GetTableNameOnly(str) : str;
    }

    /// <summary>
    /// 関連アイテム抽出
    /// </summary>
    /// <param name="SGrid">SGrid</param>
    /// <param name="Main2FukuMode">Main2FukuModetrue、Fuku2Mainはfalse</param>
    /// <param name="lst"></param>
    /// <returns>抽出の成功</returns>
    public bool SrchRelatedItem(ExtendedDataGrid SGrid, bool Main2FukuMode, List<int> lst)
    {
      // Returns false with a message when no grid row is selected. All the SQL below runs through
      // LL and reaches the Fuku side through schema-qualified names.
      LL.SetNoLockCheck();
      if (SGrid.SelectedRows.Count <= 0)
      {
        AlneNix.AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(30982));
        return false;
      }
      // The work tables on both sides are emptied first, so the result reflects only this
      // selection.
      LL.TruncateTable(GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode), true);
      LLFuku.TruncateTable(LLFuku.Info.SchemaName + ".XSRCH", true);
      //
      Func<List<string>, bool> lmd = (List<String> codes) =>
      {
        // Inserts each selected code one by one and returns whether at least one insert affected
        // exactly one row.
        int Cnt = 0;
        foreach (String code in codes)
        {
          if (1 == LL.ExeSQL("Insert into " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " (CODE" + LL.DateUserStr(true) + ") VALUES ("
                             + LL.MojiIns(code) + LL.DateUserVal(true) + ")"))
            Cnt++;
        }
        return Cnt > 0;
      };
      //
      List<String> lstSel = new List<String>();
      if (SGrid.SelectedRows.Count >= 1)
        foreach (System.Windows.Forms.DataGridViewRow row in SGrid.SelectedRows)
          lstSel.Add(row.Cells["CODE"].Value.ToString());
      //
      Action logic1 = () =>
      {
        String strSQL;
        Int32 recAffect;
        // 子部品を繰り返し抽出
        strSQL = "Insert into " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) +
                 " (CODE" + LL.DateUserStr(true) + ") Select Distinct p.KCODE" + LL.DateUserVal(true) + " From " + GetTableOrFuku(AlneNix.AppGlobals.PrtsTbl, Main2FukuMode) +
                 " p," + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " t Where t.CODE=p.CODE and "
                 + LL.NotInOrNull("p.KCODE", "(Select CODE From " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + ")");
        // Each pass adds the children of codes already listed that are not yet listed, until a
        // pass adds nothing. Example: for selection A with parts A→B and B→C, pass 1 adds B, pass
        // 2 adds C and pass 3 adds 0.
        do
        {
          recAffect = LL.ExeSQL(strSQL);
        } while (0 < recAffect);
        // 親品目をFLAG=Aで追加
        strSQL = "Insert into " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) +
                 " (CODE,FLAG" + LL.DateUserStr(true) + ") Select Distinct p.CODE," + LL.MojiIns("A") + LL.DateUserVal(true) + " From " + GetTableOrFuku(AlneNix.AppGlobals.PrtsTbl, Main2FukuMode) +
                 " p," + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " t Where p.KCODE=t.CODE and "
                 + LL.NotInOrNull("p.CODE", "(Select CODE From " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + ")");
        // A single pass adds, with FLAG A, any direct parent of a listed code that is itself not
        // listed.
        LL.ExeSQL(strSQL);
        // FLAGのある親を持つ子部品にFLAG=C
        strSQL = "update " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " Set FLAG=" + LL.MojiIns("C") + " where "
                 + LL.IsNull("FLAG") + " and CODE in (Select KCODE From " + GetTableOrFuku(AlneNix.AppGlobals.PrtsTbl, Main2FukuMode)
                 + " p," + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " t Where p.CODE=t.CODE and " + LL.IsNotNull("t.FLAG") + ")";
        // FLAG C spreads down from flagged rows to their unflagged children, repeating until no
        // row changes. C therefore marks items also reached from a parent outside the extracted
        // tree.
        do
        {
          recAffect = LL.ExeSQLNoInputDate(strSQL);
        } while (0 < recAffect);
        // ヘッダが無いものはFLAG=D
        strSQL = "update " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " Set FLAG=" + LL.MojiIns("D") + " where "
                 + LL.IsNull("FLAG") + " and " + LL.NotInOrNull("CODE", "(Select CODE From " + GetTableOrFuku(AlneNix.AppGlobals.HeadTbl, Main2FukuMode) + ")");
        // Unflagged codes that have no row in the head table are marked D.
        LL.ExeSQLNoInputDate(strSQL);
        //
        String s = LL.MojiIns("A") + "," + LL.MojiIns("D");
        // The A parents and D codes are removed. What remains is unflagged rows, plus C rows that
        // move mode later leaves behind.
        LL.ExeSQL("delete From " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " where FLAG in (" + s + ")");
      };
      //
      lmd(lstSel);
      // After the extraction, the search grid is re-queried from the work table of the chosen
      // side.
      logic1();
      //
      SrchDh.GetData(SrchDh.SelectOrgStr, " from " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " s", SrchDh.WhereOrgStr, SrchDh.OrderByOrgStr, true);
      return true;
    }

    /// <summary>
    /// 関連アイテム抽出の呼出し
    /// MoveModeTrueならone移動でfalseはoneコピー
    /// </summary>
    /// <param name="MoveModeTrueCopyFalse">MoveModeTrueならone移動でfalseはoneコピー</param>
    /// <param name="Dh">Dh</param>
    /// <returns></returns>
    public bool CallSrchRelatedItem(bool MoveModeTrueCopyFalse, GridEditor Dh)
    {
      // The count in the confirmation comes from MainDh's selection. Cancelling returns false, so
      // callers skip the copy.
      List<int> lstSel = MainDh.SelectedList(1, false);
      if (!AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(41770) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30633) + lstSel.Count + msgKakunin0)) return false;
      try
      {
        // BtnLRRight is clicked only while its text differs from YoseMigiHe.
        if (BtnLRRight.Text != AlneNix.AppGlobals.YoseMigiHe)
          ULF.Click(BtnLRRight);
        // Main2FukuMode is true only when the given grid is MainDh. Any exception is shown and
        // turned into false.
        if (!SrchRelatedItem(Dh.grid, Dh == this.MainDh, lstSel))
          return false;
        return true;
      }
      catch (Exception ex)
      {
        Err.Show(AlneNix.MessageTranslator.TransMsg(30983), ex);
        return false;
      }
    }

    private void BtnKensakuIdou_Click(object sender, EventArgs e)
    {
      CallSrchRelatedItem(true, ActiveDh);
    }
    private void BtnKensakuKo_Click(object sender, EventArgs e)
    {
      CallSrchRelatedItem(false, ActiveDh);
    }

    /// <summary>
    /// Copies the rows of one table whose search column is in this user's work-table codes. For
    /// Fuku to main, the caller swaps the two connections, and GetTableOrFuku and GetFukuStr, which
    /// use the class-level LLFuku, flip the source and destination names.
    /// </summary>
    private void Copy2FukuItem(AlneNix.InventoryCalculator LL, AlneNix.InventoryCalculator LLFuku, AlneNix.TxTable TblIndex, bool MoveModeTrueCopyFalse, bool Main2FukuMode)
    {
      AlneNix.DataRowEditor SrcData = new AlneNix.DataRowEditor(LLFuku);
      AlneNix.DataRowEditor DstData = new AlneNix.DataRowEditor();
      String wh;
      String fld = "", seLect = "", strSQL = "";
      String SrchColName;
      //
      wh = "";
      // A move from main to Fuku takes only unflagged codes, which leaves C rows in place. A copy,
      // or a move back from Fuku, takes every listed code.
      if (MoveModeTrueCopyFalse)
        wh = " and " + LL.IsNull("FLAG");
      if(MoveModeTrueCopyFalse && !Main2FukuMode)
        wh = "";
      //
      fld = "";
      seLect = "";
      strSQL = "";
      // HikiTbl and HActTbl are matched on OYACODE and all other tables on CODE.
      if (AlneNix.TextExtensions.In(TblIndex.SchemaTable, AlneNix.AppGlobals.HikiTbl, AlneNix.AppGlobals.HActTbl))
        SrchColName = "OYACODE"; // 親品目コードで検索
      else
        SrchColName = "CODE";

      // The "where 1=2" query returns no rows and only reads the column list, which then builds
      // the insert and select lists.
      DstData.GetSQL("select * from " + TblIndex.SchemaTable + " where 1=2");
      foreach (System.Data.DataColumn col in DstData.Table.Columns)
      {
        fld += "," + col.ColumnName;
      }
      if (AlneNix.TextExtensions.isNotNull(fld))
      {
        // Only in the main-to-Fuku direction are matching destination rows deleted before the
        // insert.
        if(Main2FukuMode)
          LLFuku.ExeSQL("delete from " + GetFukuStr(TblIndex.SchemaTable, Main2FukuMode) + " where " + SrchColName +
                        " in(select CODE from " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " where USERID=" + LL.MojiIns(AlneNix.AppGlobals.MyUserID) + wh + ")");
        fld = AlneNix.TextExtensions.RemoveStart(fld, 1);
        seLect = " select " + fld + "\r\n from " + GetTableOrFuku(TblIndex.SchemaTable, Main2FukuMode)
          + "\r\n where " + SrchColName + " in(select CODE from " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " where USERID=" + LL.MojiIns(AlneNix.AppGlobals.MyUserID) + wh + ")";
        fld = "(" + fld + ")";
        strSQL = "insert into " + GetFukuStr(TblIndex.SchemaTable, Main2FukuMode) + fld + "\r\n" + seLect;

        // IDENTITY列の対応
        bool bIdentity = LLFuku.DBType == AlneNix.TDBType.MSSQLType && AlneNix.TextExtensions.In(TblIndex.SchemaTable,
                 AlneNix.AppGlobals.GnkLTbl, AlneNix.AppGlobals.LRecTbl, AlneNix.AppGlobals.LRAcTbl, AlneNix.AppGlobals.LSAcTbl, AlneNix.AppGlobals.LHAcTbl, AlneNix.AppGlobals.LPAcTbl, AlneNix.AppGlobals.LSlpTbl, AlneNix.AppGlobals.LHikTbl,
                                         AlneNix.AppGlobals.TogoTbl, AlneNix.AppGlobals.LTogTbl, AlneNix.AppGlobals.MMstTbl, AlneNix.AppGlobals.TmplTbl);
        // On SQL Server, IDENTITY_INSERT must be ON to write explicit values into these tables'
        // identity columns; it is turned OFF again after the insert.
        if (bIdentity)
          LLFuku.ExeSQLNoInputDate("SET IDENTITY_INSERT " + GetFukuStr(TblIndex.SchemaTable, Main2FukuMode) + " ON");
        // For SeikTbl the insert runs only in copy mode; every other table is always inserted.
        if(AlneNix.TextExtensions.NotIn(TblIndex.SchemaTable, AlneNix.AppGlobals.SeikTbl) || !MoveModeTrueCopyFalse)
          LLFuku.ExeSQL(strSQL);
        if (bIdentity)
          LLFuku.ExeSQLNoInputDate("SET IDENTITY_INSERT " + GetFukuStr(TblIndex.SchemaTable, Main2FukuMode) + " OFF");

        // This delete uses the same filter as the select, so in move mode it removes exactly the
        // source rows that were selected for copying.
        if (MoveModeTrueCopyFalse) // 移動の場合は複写が終わったら元を削除
          LL.ExeSQL("delete from " + GetTableOrFuku(TblIndex.SchemaTable, Main2FukuMode) + " where " + SrchColName +
                    " in(select CODE from " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " where USERID=" + LL.MojiIns(AlneNix.AppGlobals.MyUserID) + wh + ")");
      }
    }

    /// <summary>
    /// Copies a whole table with no code filter. In the main-to-Fuku direction the destination is
    /// emptied first.
    /// </summary>
    private void Copy2FukuWithYuu(AlneNix.InventoryCalculator LL, AlneNix.InventoryCalculator LLFuku, AlneNix.TxTable TblIndex, bool Main2FukuMode)
    {
      AlneNix.DataRowEditor SrcData = new AlneNix.DataRowEditor(LLFuku);
      AlneNix.DataRowEditor DstData = new AlneNix.DataRowEditor();
      String fld = "", seLect = "", strSQL = "";
      //
      fld = "";
      seLect = "";
      strSQL = "";

      DstData.GetSQL("select * from " + TblIndex.SchemaTable + " where 1=2");
      foreach (System.Data.DataColumn col in DstData.Table.Columns)
      {
        fld += "," + col.ColumnName;
      }
      if (AlneNix.TextExtensions.isNotNull(fld))
      {
        if (Main2FukuMode)
          LLFuku.ExeSQL("delete from " + GetFukuStr(TblIndex.SchemaTable, Main2FukuMode));
        fld = AlneNix.TextExtensions.RemoveStart(fld, 1);
        seLect = " select " + fld + " from " + GetTableOrFuku(TblIndex.SchemaTable, Main2FukuMode);
        fld = "(" + fld + ")";
        strSQL = "insert into " + GetFukuStr(TblIndex.SchemaTable, Main2FukuMode) + fld + "\r\n" + seLect;
        LLFuku.ExeSQL(strSQL);
      }
    }

    /// <summary>
    /// 移動イベント
    /// </summary>
    private void BtnIdou_Click(object sender, EventArgs e)
    {
      // After confirmation, moves in the direction set by the active grid.
      if (!AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(36888) + msgKakunin0)) return;
      Copy2FukuItemSelected(true, ActiveDh == this.MainDh);
    }
    /// <summary>
    /// Opens a transaction on both connections, copies every qualifying table, then commits. Any
    /// exception rolls back both sides, and the finally block empties the work tables and refreshes
    /// the search grid.
    /// </summary>
    private void Copy2FukuItemSelected(bool MoveModeTrueCopyFalse, bool Main2FukuMode)
    {
      string msg;
      if (MoveModeTrueCopyFalse)
        msg = AlneNix.MessageTranslator.TransMsg(30984);
      else
        msg = AlneNix.MessageTranslator.TransMsg(30985);
      // The progress counter is sized to all defined tables and advanced once per table, whether
      // or not that table is copied.
      AlneNix.AppGlobals.Counter.Start(msg, AlneNix.AppGlobals.Teigi.Tables.Count);
      try
      {
        // トランザクション開始とロック
        LL.BeginTrans(msg, false);
        LLFuku.BeginTrans(msg, false);
        // The source-side heads are locked only in the main-to-Fuku direction.
        if (Main2FukuMode)  //対象側をロックする（コピー元）
          LL.LockWithAllHead(" where CODE in(select CODE from " + AlneNix.AppGlobals.SrchTbl + ")");
        // Snapshot分離レベルを有効にする
        if (!LLFuku.SetSnapshotIsolationLevel(AlneNix.AppStartup.Network.DatabaseFuku))
        {
          // If the snapshot level cannot be set, both transactions are rolled back before
          // returning; the finally block still runs.
          AlneNix.AppStartup.Ui.MsgBox("err", null);
          LL.RBTrans(msg);
          LLFuku.RBTrans(msg);
          return;
        }
        // テーブルコピー
        foreach (AlneNix.TxTable index in AlneNix.AppGlobals.Teigi.Tables)
        {
          if (index.TableType == AlneNix.TTableType.Table)
          {
            // A table is copied only if it is a real, created table of the listed kinds that has a
            // CODE field, and is not the action, transfer, journal or search table.
            if (AlneNix.TextExtensions.NotIn(index.SchemaTable, AlneNix.AppGlobals.AActTbl, AlneNix.AppGlobals.ATrnTbl, AlneNix.AppGlobals.JrnlTbl, AlneNix.AppGlobals.SrchTbl))
            {
              if (AlneNix.TextExtensions.In(index.TableKind, AlneNix.TTableKind.Kanri, AlneNix.TTableKind.Master, AlneNix.TTableKind.Transaction, 
                                             AlneNix.TTableKind.HaisMst, AlneNix.TTableKind.HaisTran, AlneNix.TTableKind.SrvcMst, AlneNix.TTableKind.SrvcTran) &&
                    index.GetFieldNameList.Contains("CODE") && index.IsCreated)
              {
                // For Fuku to main, the connections are passed swapped, so the inserts run on LL.
                if (Main2FukuMode)
                  Copy2FukuItem(LL, LLFuku, index, MoveModeTrueCopyFalse, Main2FukuMode);
                else
                  Copy2FukuItem(LLFuku, LL, index, MoveModeTrueCopyFalse, Main2FukuMode);
              }
            }
          }
          AlneNix.AppGlobals.Counter.Count();
        }
        // 関連情報個別テーブル
        if (Main2FukuMode)  //対象側をテーブルにコピー（コピー元）
        {
          // These four tables are copied whole, and only in the main-to-Fuku direction.
          Copy2FukuWithYuu(LL, LLFuku, AlneNix.AppGlobals.Teigi.GetTable(AlneNix.AppGlobals.SectTbl), Main2FukuMode);
          Copy2FukuWithYuu(LL, LLFuku, AlneNix.AppGlobals.Teigi.GetTable(AlneNix.AppGlobals.CustTbl), Main2FukuMode);
          Copy2FukuWithYuu(LL, LLFuku, AlneNix.AppGlobals.Teigi.GetTable(AlneNix.AppGlobals.WorkTbl), Main2FukuMode);
          Copy2FukuWithYuu(LL, LLFuku, AlneNix.AppGlobals.Teigi.GetTable(AlneNix.AppGlobals.KoutTbl), Main2FukuMode);
        }
        //
        AlneNix.AppGlobals.Counter.Stop();
        // The side that received the rows commits first, so a failure between the two commits
        // leaves moved rows on both sides instead of on neither.
        (Main2FukuMode ? LLFuku : LL).EndTrans(msg);
        (Main2FukuMode ? LL : LLFuku).EndTrans(msg);
        SaiHyouji(0);
      }
      catch (Exception ex)
      {
        // The main side is rolled back first, then LLFuku through RBTransErr, which is given the
        // exception.
        LL.RBTrans(msg);
        LLFuku.RBTransErr(msg, ex);
      }
      finally
      {
        AlneNix.AppGlobals.Counter.Stop();
        // The work tables are emptied on every path, so the grid reloaded next is empty.
        LL.TruncateTable(GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode), true); // 作成した抽出用ワークを削除
        LLFuku.TruncateTable(LLFuku.Info.SchemaName + ".XSRCH", true);
        SrchDh.GetData(SrchDh.SelectOrgStr, " from " + GetTableOrFuku(AlneNix.AppGlobals.SrchTbl, Main2FukuMode) + " s", SrchDh.WhereOrgStr, SrchDh.OrderByOrgStr, true);
      }
    }

    private void BtnIkkatsuIdou_Click(object sender, EventArgs e)
    {
      // After confirmation, copies with the move flag false.
      if (!AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(36889) + msgKakunin0)) return;
      Copy2FukuItemSelected(false, ActiveDh == this.MainDh);
    }
    private void BtnSrchIkkatsuIdou_Click(object sender, EventArgs e)
    {
      // There are two confirmations: this one, and the count prompt in CallSrchRelatedItem. The
      // copy runs only if extraction returned true.
      if (!AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(35543) + msgKakunin0)) return;
      if (CallSrchRelatedItem(true, ActiveDh))
        Copy2FukuItemSelected(true, ActiveDh == this.MainDh);
    }
    private void BtnSrchIkkatsuKo_Click(object sender, EventArgs e)
    {
      if (!AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(35544) + msgKakunin0)) return;
      if (CallSrchRelatedItem(false, ActiveDh))
        Copy2FukuItemSelected(false, ActiveDh == this.MainDh);
    }

    /// <summary>
    /// On the sub tab, DDBtnCopy is disabled, and both drop-downs take the Buhin/Hontai captions.
    /// </summary>
    private void TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (TabCntMain.SelectedTab == TabMain)
      {
        DDBtnIdou.Text = MsgSouko;
        DDBtnCopy.Text = MsgChousa;
        DDBtnCopy.Enabled = true;
      }
      else
      {
        DDBtnIdou.Text = MsgBuhin;
        DDBtnCopy.Text = MsgHontai;
        DDBtnCopy.Enabled = false;
      }
      // The header toolbar is re-laid out after the caption changes.
      ULF.SortToolBar(this, PnlHeader);
    }

    /// <summary>
    /// DesNameボタンによるフィルタ条件
    /// </summary>
    /// <param name="Dh">Dh</param>
    /// <param name="whereStr">WHERE条件</param>
    /// <returns>WHERE条件</returns>
    public override string DesNameFilter(GridEditor Dh, string whereStr)
    {
      // Builds a WHERE fragment by OR-ing the conditions of each visible, checked design-name
      // button, then ANDs it onto whereStr.
      string wh = "";
      string inNer = "";
      // The item and section joins use the main tables for MainDh and the Fuku schema's XITEM and
      // XSECT for SubDh; any other grid gets no join.
      if (Dh == MainDh)
        inNer = " left join " + AlneNix.AppGlobals.ItemTbl + " i on h.CODE= i.CODE and h.MAINBUMO = i.BUMO left join " + AlneNix.AppGlobals.SectTbl + " s on i.VENDOR = s.BUMO ";
      else if (Dh == SubDh)
        inNer = " left join " + LLFuku.Info.SchemaName + ".XITEM i on h.CODE= i.CODE and h.MAINBUMO = i.BUMO left join " + LLFuku.Info.SchemaName + ".XSECT s on i.VENDOR = s.BUMO ";
      // This first block assigns wh directly, while the later blocks OR onto it, so it has to stay
      // first.
      if (Dh.BtnDesKansei.Visible && Dh.BtnDesKansei.Checked)
      {
        String s = "";
        s = "(h.OYAK=0) and (" + AlneNix.AppGlobals.LL.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
        if (s != "")
          wh = "(" + s + ")";
      }
      if (Dh.BtnDesKout.Visible && Dh.BtnDesKout.Checked)
      {
        // The Kout, Gai and Hatu filters test s.DESNAME, so they also append the joins to
        // FromWorkStr; Kansei and Shikyu use only h columns.
        Dh.FromWorkStr = Dh.FromOrgStr + inNer;
        String s = "";
        s = "(h.OYAK>0) and (h.OYAK<255) and (" + AlneNix.AppGlobals.LL.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
        s = LL.BetweenAnd(s, "(s.DESNAME like " + LL.MojiIns("WORK%") + ")");
        if (s != "")
        {
          s = "(" + s + ")";
          wh = LL.BetweenOr(wh, s);
        }
      }
      if (Dh.BtnDesGai.Visible && Dh.BtnDesGai.Checked)
      {
        Dh.FromWorkStr = Dh.FromOrgStr + inNer;
        String s = "";
        s = "(" + AlneNix.AppGlobals.LL.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
        s = LL.BetweenAnd(s, "(s.DESNAME like " + LL.MojiIns("GAIC%") + ")");
        if (s != "")
        {
          s = "(" + s + ")";
          wh = LL.BetweenOr(wh, s);
        }
      }
      if (Dh.BtnDesHatu.Visible && Dh.BtnDesHatu.Checked)
      {
        Dh.FromWorkStr = Dh.FromOrgStr + inNer;
        String s = "";
        s = "(" + AlneNix.AppGlobals.LL.NotEqOrNull("h.DOFUKUSUU", "5") + ")";
        s = LL.BetweenAnd(s, "(s.DESNAME like " + LL.MojiIns("SLIP%") + ")");
        if (s != "")
        {
          s = "(" + s + ")";
          wh = LL.BetweenOr(wh, s);
        }
      }
      // Shikyu is the one filter that keeps DOFUKUSUU=5 rows; the other filters use NotEqOrNull
      // against 5.
      if (Dh.BtnDesShikyu.Visible && Dh.BtnDesShikyu.Checked)
      {
        String s = "";
        s = "(h.DOFUKUSUU=5)";
        if (s != "")
        {
          s = "(" + s + ")";
          wh = LL.BetweenOr(wh, s);
        }
      }
      // The OR-combined conditions are wrapped in parentheses so that the AND with whereStr covers
      // all of them.
      if (wh != "")
        wh = "(" + wh + ")";
      return LL.BetweenAnd(whereStr, wh);
    }
  }
}
