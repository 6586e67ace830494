/*
 * Edits the rows of the process table (AppStartup.TeikTbl), keyed by PCODE and JEDA, in a grid and
 * in a tree where a row hangs under the row whose JEDA equals its NEXTEDA, and top rows have
 * NEXTEDA 0. Each_Load wires three data houses (MainDh, Teik2Dh on its own tab, and the one-row
 * navigation record TeikNaviDh) and the tree events. Typing PCODE/JEDA in the navigation panel or
 * double-clicking a node filters the main grid to that row's children and rebuilds the tree
 * through StartMakeTrVw and the recursive LoadChildNodes. A new row takes its parent from the
 * navigation record, and defaults come from LastCommitted. Dragging a node re-parents it: ItemDrag
 * stores dragJEda and dragParentJEda, DragOver reads them, and DragDrop rewrites NEXTEDA inside
 * the "Drop" transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using AlneNix;

namespace OrderEntry
{
  // 工程データをツリー形式で登録するフォーム MTeik
  public class TeikiTreeForm: DataEntryForm
  {
    public static new TeikiTreeForm Current = null;
    /// <summary>
    /// Hides the base field; the constructor assigns the same instance to Lib, so both names refer
    /// to one library object.
    /// </summary>
    public new DefaultFormLib FrmLib;

    #region 変数定義
    /// <summary>
    /// Grid on TabTeik2, created in Each_Load; SetActiveDh makes it active when its tab is
    /// selected, and EachCheckUpdateRecord checks its saves like MainDh's.
    /// </summary>
    private DataHouseControl Teik2Dh;
    /// <summary>
    /// Navigation data house holding one editable row; its PCODE and JEDA name the parent process
    /// that filters and new records use.
    /// </summary>
    public DataHouseControl TeikNaviDh;
    public ItemLedger TeikNaviData;
    /// <summary>
    /// Placeholder that Each_Load disposes and replaces with the PCODE control found in
    /// PnlNaviMeisai.
    /// </summary>
    private EditDbControl EditNaviPCode = new EditDbControl();  //PCODEのコントロール
    private EditDbControl EditNaviJEda = new EditDbControl();  //JEDAのコントロール
    /// <summary>
    /// Record saved last, set in EachCheckAfterCommit; On_BtnAdd_Click reuses its Bumo, Vendor and
    /// Hokan when the matching SystemSettings flag is on.
    /// </summary>
    private TTeikRc LastCommitted = new TTeikRc();
    private ToolStripSeparator SepNavi = new ToolStripSeparator();
    private TreeNode dragNode; //dragdrop
    /// <summary>
    /// Stored in TreeNode.Tag. Because it is a struct, Tag holds a boxed copy, and each cast back
    /// yields a new copy, so editing that copy leaves the node unchanged.
    /// </summary>
    private struct TeikiNodeInfo
    {
      public string PCode, Code, Name, DesName;
      public int JEda, NextEda;
    }
    /// <summary>
    /// Reused by EachValidatingChk for the item master lookup; it is overwritten on every CODE or
    /// BUMO validation.
    /// </summary>
    private ItemTable itemLookup = new ItemTable();
    /// <summary>
    /// -1 means no drag in progress. ItemDrag sets both, DragOver accepts only while dragParentJEda
    /// is not -1, and DragDrop resets only dragParentJEda.
    /// </summary>
    private int dragParentJEda = -1, dragJEda = -1;
    private System.ComponentModel.IContainer components;
    private TabPage TabTeik2;
    private SplitPanelControl PnlBaseTeik2;
    private MacroTreeView TrVw;
    public StatefulToolStrip BarTreeHeader;
    public MacroButton BtnTreeTenkai;
    public TToolStripTextBox EditTreePCode;
    public TToolStripTextBox EditTreeJEda;
    public MacroButton BtnTreeUe;
    public MacroButton BtnTreeOpen;
    private StatefulToolStrip BarTreeProj;  //ツリービューファンクションバー
    private MacroButton BtnTreeProj;
    #endregion

    #region コンストラクタ
    public TeikiTreeForm()
      : base()
    {
      #region コントロール初期化
      // These flags choose which standard panels the base form provides; the base tree view is
      // off, and the form's own TrVw is placed in BasePnlLeft by InitializeComponent.
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh = false;
      FrmCnt.UseTabCnt = true;
      FrmCnt.UseLeftPanel = true;
      FrmCnt.UseSubMei = false;
      FrmCnt.UseRightPanel = false;
      FrmCnt.UseTreeView = false;
      FrmCnt.UseNaviPanel = true;
      FrmCnt.UseBtnSelectRecord = true;
      FrmCnt.UseDousaBtn = true;
      FrmCnt.UseSeibanHyouji = true;
      #endregion
      InitializeComponent();
      FrmLib = new DefaultFormLib();
      Lib = FrmLib;
    }
    #endregion
    #region Each_Load
    public override void Each_Load(object sender, EventArgs e)
    {
      // Creates the second grid on TabTeik2 with MainDh as its companion, split across the two
      // halves of PnlBaseTeik2.
      SetAllDh(ref Teik2Dh, MainDh, 2, TabTeik2, true, PnlBaseTeik2.Panel1, PnlBaseTeik2.Panel2, PnlBaseTeik2, true, true);

      LblUeTitle.Text = MessageTranslator.TransMsg(33785);  //"工程"

      // Creates the navigation record inside PnlNaviMeisai. GetNoRecord empties it and
      // AddRow(true) then adds one row, so PCODE and JEDA can be typed before any search.
      SetAllDh(ref TeikNaviDh, null, 3, null, true, PnlNaviMeisai, null, null, false, true);
      TeikNaviData = (ItemLedger)TeikNaviDh.Database;
      TeikNaviDh.GetNoRecord();
      TeikNaviData.AddRow(true); //補正ON

      //コントロールとフィールドを紐づける
      foreach (EditDbControl wE in PnlNaviMeisai.Controls)
      {
        // Swaps each placeholder for the panel's real control. The foreach casts every control in
        // PnlNaviMeisai, so each one must be an EditDbControl.
        if (wE._DataField == "PCODE")
        {
          EditNaviPCode.Dispose();
          EditNaviPCode = wE;
        }
        else if (wE._DataField == "JEDA")
        {
          EditNaviJEda.Dispose();
          EditNaviJEda = wE;
        }
      }

      // Locks the whole navigation record, then reopens only the two key fields the user types.
      TeikNaviDh.SetReadOnlyAndColor(true);
      TeikNaviDh.SetReadOnlyAndColor("PCODE", false);
      TeikNaviDh.SetReadOnlyAndColor("JEDA", false);
      // Leaving either key field runs Eval_KoumokuCode, which reads both fields whichever one
      // fired.
      EditNaviPCode.Validated += Eval_KoumokuCode;
      EditNaviJEda.Validated += Eval_KoumokuCode;

      // ツリービュー
      BasePnlLeft.Controls.Add(BarTreeHeader);
      BarTreeHeader.Dock = DockStyle.Top;
      // 工程ナビ
      BtnKoNavi.Click += new EventHandler(BtnKoNavi_Click);
      // BarNaviPnl_BtnV_CheckedChanged later enables this bar whenever the navigation panel is
      // visible.
      BarDousa.Enabled = false;
      BarDousa.Visible = false;
      // Clicking the main grid copies the current row's PCODE and its top JEDA into the tree
      // header, but does not rebuild the tree.
      MainDh.Grid.Click += new EventHandler(SyncTreeFromMain);
      TrVw.AfterSelect += new TreeViewEventHandler(TrVw_AfterSelect);
      TrVw.DoubleClick += new EventHandler(TrVw_DoubleClick);
      // The three drag handlers share dragNode, dragJEda and dragParentJEda, in the order
      // ItemDrag, DragOver, DragDrop.
      TrVw.AllowDrop = true;
      TrVw.ItemDrag += new ItemDragEventHandler(TrVw_ItemDrag);
      TrVw.DragOver += new DragEventHandler(TrVw_DragOver);
      TrVw.DragDrop += new DragEventHandler(TrVw_DragDrop);

      //プロジェクト下でのみ必要なのでナビに追加
      BtnAdd00.Visible = false;
      BtnTouroku00.Visible = false;
      BtnCancel00.Visible = false;
      SepNavi.Visible = false;
      BarNaviPnl.Items.Add(SepNavi);
      BarNaviPnl.Items.Add(BtnAdd00);
      BarNaviPnl.Items.Add(BtnTouroku00);
      BarNaviPnl.Items.Add(BtnCancel00);
      BarNaviPnl.Items.Remove(BtnFukushaNavi);

      // Removes the designation buttons that DesNameFilter does not handle.
      MainDh.BarDesName.Items.Remove(MainDh.BtnDesKout);
      MainDh.BarDesName.Items.Remove(MainDh.BtnDesShikyu);
      MainDh.BtnDesKansei.ToolTipText = MainDh.BtnDesKansei.Text;
      SystemSettings.SetHint(MainDh.BtnDesKansei, SystemSettings.KeyKansei);
      // LOOKUPボタン
      foreach (EditDbControl wE in PnlBaseMain.Panel1.Controls)
      {
        // Turns off the lookup button on the PCODE field of the main detail panel.
        if (wE._DataField == "PCODE") { wE._UseSearchBtn = false; }
      }

      BarSeibanHyouji.Items.Remove(BtnPOrder00);
      BarSeibanHyouji.Items.Remove(BtnSOrder00);
      BarSeibanHyouji.Items.Remove(BtnTreeSeib00);
      BtnSeiban00.Text = MessageTranslator.TransMsg(5216);

      BtnTreeProj.Image = (System.Drawing.Image)BRABERIO.Properties.Resources.TreeView;

      TrVw.ImageList = MainForm6.Instance.ImageForTreeView;

      // Ties BtnTreeProj to the permission key Fields.envTenkaigyaku by the button's name.
      PermissionChecker.SetObjFunc(BtnTreeProj.Name, Fields.envTenkaigyaku);
    }
    #endregion
    public override void Each_Shown(object sender, EventArgs e)
    {
      BtnTreeProj.Checked = false; //PJ-Treeを開いていると開始→このMooeに戻ってきた時に落ちる
    }
    #region SetActiveDh
    /// <summary>
    /// The base chooses the active data house first; only the TabTeik2 case is overridden here.
    /// </summary>
    public override void SetActiveDh()
    {
      base.SetActiveDh();

      if (TabCntMain.SelectedTab == TabTeik2)
      {
        ActiveDh = Teik2Dh; ActivePnl = PnlBaseTeik2;
      }
    }
    #endregion
    #region DesNameFilter
    /// <summary>
    /// Builds the DESNAME condition from the three toggle buttons. With Kansei and Gai checked, the
    /// WORK% and GAIC% LIKE terms are joined by BetweenOr, wrapped in parentheses and ANDed onto
    /// whereStr. With none checked, wkFilter stays empty and gets no parentheses.
    /// </summary>
    public override string DesNameFilter(DataHouseControl Dh, string whereStr)
    {
      string wkFilter = "";
      if (Dh.BtnDesKansei.Checked)
      {
        wkFilter = "v.DESNAME like " + SqlHelper.MojiIns("WORK%");
      }
      if (Dh.BtnDesHatu.Checked)
      {
        wkFilter = SqlHelper.BetweenOr(wkFilter, "v.DESNAME like " + SqlHelper.MojiIns("SLIP%"));
      }
      if (Dh.BtnDesGai.Checked)
      {
        wkFilter = SqlHelper.BetweenOr(wkFilter, "v.DESNAME like " + SqlHelper.MojiIns("GAIC%"));
      }
      if (wkFilter != "") { wkFilter = "(" + wkFilter + ")"; }
      return SqlHelper.BetweenAnd(whereStr, wkFilter);
    }
    #endregion
    #region IkkatuHenkanMaeCheck
    /// <summary>
    /// Runs before a bulk replace. When the target field is PCODE, it cancels if the new value
    /// already exists as a PCODE in the table, or if the target rows (the selected rows, or every
    /// row when none is selected) do not share one PCODE.
    /// </summary>
    public override void IkkatuHenkanMaeCheck(DataHouseControl Dh, out bool Canceled)
    {
      base.IkkatuHenkanMaeCheck(Dh, out Canceled);
      string sItem = EditKoumoku00.DataPropertyName.ToString();
      if (Dh.Database.FieldExist("PCODE") && sItem == "PCODE")
      {
        if (SqlHelper.GetInt("select count(PCODE) from " + AppStartup.TeikTbl + " where PCODE=" + SqlHelper.MojiIns(ECValue._StrVal)) > 0)
        {
          UiMessages.MsgS(MessageTranslator.TransMsg(36249));
          Canceled = true;
          return;
        }
        List<int> selectedIndexs = Dh.SelectedList(0);
        string prevHead = "";
        bool fDiff = false;
        if (selectedIndexs.Count > 0)
        {
          foreach (int idx in selectedIndexs)
          {
            // Example: selected rows with PCODE A, A, B set fDiff at the third row. While prevHead
            // is still empty by isNull it takes each row's value, so leading rows with no PCODE
            // never count as different.
            string aHead = Dh.Database.GetStr("PCODE", idx);
            if (TextExtensions.isNull(prevHead)) { prevHead = aHead; }
            if (prevHead != aHead)
            {
              fDiff = true; break;
            }
          }
        }
        else
        {
          for (int idx = 0; idx < Dh.Database.RecordCount_Old; idx++)
          {
            string aHead = Dh.Database.GetStr("PCODE", idx);
            if (TextExtensions.isNull(prevHead)) { prevHead = aHead; }
            if (prevHead != aHead)
            {
              fDiff = true; break;
            }
          }
        }
        if (fDiff)
        {
          UiMessages.MsgS(MessageTranslator.TransMsg(36250) + "\r\n" + MessageTranslator.TransMsg(36251));
          Canceled = true;
          return;
        }
      }
    }
    #endregion
    #region EachCheckUpdateRecord EnterやNextでDataKoushinが発生し、重複チェックが入る
    /// <summary>
    /// Duplicate key check on save for MainDh and Teik2Dh. It counts rows with the new PCODE+JEDA,
    /// excluding the row's own original key, and a new row uses an empty TTeikRc as its original.
    /// </summary>
    public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
    {
      if (Dh == MainDh || Dh == Teik2Dh)
      {
        TTeikRc NewKey = ((ItemLedger)Dh.Database).All;
        TTeikRc OrgKey;
        if (Dh.Database.HaveOrgRow) { OrgKey = ((ItemLedger)Dh.Database).AllOrg; }
        else { OrgKey = new TTeikRc(); }

        // Example: editing (P1,3) without changing the keys matches only itself, which the
        // PCODE-or-JEDA-differs clause excludes, so the count is 0. Changing JEDA to 4 when (P1,4)
        // exists gives a count of 1, and Err.Exit is raised.
        if (SqlHelper.GetInt("select count(*) from " + AppStartup.TeikTbl + " where PCODE= " + SqlHelper.MojiIns(NewKey.PCode) +
                                      "and JEDA= " + NewKey.JEda.ToString() +
                                      " and (" + AppStartup.LedgerDb.NotEqOrNull("PCODE", SqlHelper.MojiIns(OrgKey.PCode)) +
                                      " or " + SqlHelper.NotEqOrNull("JEDA", OrgKey.JEda.ToString()) + ")") > 0)
        {
          AppStartup.Err.Exit(MessageTranslator.TransMsg(36252));     //"同じ工程コードが既に登録されています。"
        }
        // In text read/write mode, the loop and item checks below are skipped; only the duplicate
        // check runs.
        if (AppGlobals.TextReadWrite) { return; }
        SqlHelper.CheckKouseiLoop(AppStartup.TeikTbl, NewKey.JEda, NewKey.NextEda, NewKey.PCode);
        SqlHelper.CheckItemErrExit(Dh.Database.Code, Dh.Database.Bumo, AppStartup.Teigi.Teik.TableCaption);
      }
    }
    #endregion
    #region EachValidatingChk
    /// <summary>
    /// Fills related fields when CODE or BUMO is validated, and returns true on every path.
    /// </summary>
    public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
    {
      if (AppGlobals.TextReadWrite) { return true; }
      bool Res = true;

      if (MainData == null) { MainData = MainDh.Database; }

      // 補正
      if (TextExtensions.In(FName, "CODE"))
      {
        // A CODE change clears MainData.Bumo. If AllData.Bumo is empty too, the join below falls
        // back to the head row's MAINBUMO.
        MainData.Bumo = "";
      }

      if (TextExtensions.In(FName, "CODE", "BUMO"))
      {
        string sBumo = "h.MAINBUMO";
        string sBumoF = "i.BUMO,";
        if (TextExtensions.isNotNullBumo(AllData.Bumo))
        {
          sBumo = SqlHelper.MojiIns(AllData.Bumo);
        }
        // One query joins head, item, three section lookups, times and vendor code. Its columns
        // are copied into MainData only when a row is found and it has a CODE.
        if (itemLookup.GetSQL("select 0 as ITEMKUBU,i.CODE," + sBumoF + "i.VENDOR,i.HOKAN,i.SSUMPRICE as PRICE,i.BUNR as BUNRM,h.TANI1 as TANI,h.DOSEIBAN,j.DTIME,j.STIME,s.BNAME as VENDORNAME,sb.BUMO as BUMONAME,sh.BNAME as HOKANNAME,t.VCODE,s.* \r\n" +
                        "from " + AppStartup.HeadTbl + " h left join " + AppStartup.ItemTbl + " i on i.CODE=h.CODE and i.BUMO=" + sBumo + " left join " + AppStartup.SectTbl + " s on s.BUMO=i.VENDOR left join " + AppStartup.SectTbl + " sb on sb.BUMO=i.BUMO left join " + AppStartup.SectTbl + " sh on sh.BUMO=i.HOKAN \r\n" +
                        "left join " + AppStartup.JikaTbl + " j on j.CODE=i.CODE and j.VENDOR=i.VENDOR left join " + AppStartup.TankTbl + " t on t.CODE=i.CODE and t.VENDOR=i.VENDOR\r\n" +
                        "where h.CODE=" + SqlHelper.MojiIns(AllData.Code))
            && TextExtensions.isNotNull(itemLookup.Code))
        {
          SqlHelper.CopyDt2Dt(itemLookup, MainData, null);
        }
      }

      // When BUMO is set, an empty Vendor takes the same value, and so does an empty Hokan when
      // GetGku returns 1 for that BUMO.
      if (TextExtensions.In(FName, "BUMO") && TextExtensions.isNotNullBumo(AllData.Bumo))
      {
        if (TextExtensions.isNullBumo(AllData.Vendor))
        {
          AllData.Vendor = AllData.Bumo;
        }
        if (SqlHelper.GetGku(AllData.Bumo, true) == 1 && TextExtensions.isNullBumo(AllData.Hokan))
        {
          AllData.Hokan = AllData.Bumo;
        }
      }

      return Res;
    }
    #endregion
    #region Eval_KoumokuCode ガイドから取り込んでデータソースを切って値を入れてバインド
    /// <summary>
    /// Filters the main grid from the navigation keys. If PCODE is empty it writes the keys back
    /// and stops. It also stops while MainDh holds a row in the Added state.
    /// </summary>
    private void Eval_KoumokuCode(object _sender, EventArgs _e)
    {
      EditDbControl cj;
      if (_sender is EditDbControl)
      {
        cj = (EditDbControl)_sender;
      }
      else
      {
        return;
      }

      string PCode = EditNaviPCode._StrVal;
      string JEda = EditNaviJEda._StrVal;
      string whereSYM = "";
      string whereCODE = "";
      string where = "";

      if (TextExtensions.isNotNull(PCode))
      {
        whereSYM = " PCODE=" + SqlHelper.MojiIns(PCode);
      }

      if (TextExtensions.isNotNull(JEda))
      {
        whereCODE = " JEDA=" + UiMessages.ConvI(JEda).ToString();
      }
      // 名称DB・・・工程ガイドから取込対応
      if (TeikNaviData.FieldExist("PCODE") && TeikNaviData.PCode != PCode) { TeikNaviData.PCode = PCode; }
      if (TeikNaviData.FieldExist("JEDA") && TeikNaviData.JobBranch != UiMessages.ConvI(JEda)) { TeikNaviData.JobBranch = UiMessages.ConvI(JEda); }

      if (TextExtensions.isNotNull(whereSYM))
      {
        where = whereSYM + SqlHelper.AndPlus(whereCODE);
      }
      else { return; }

      if (MainDh.Database.DbState == DataRowState.Added) { return; }

      // PCODE only: the main grid shows every row of that PCODE.
      if (TextExtensions.isNotNull(PCode) && TextExtensions.isNull(JEda))
      {
        MainDh.GetSiboriData(where);
        MainDh.BtnAll.Checked = false;
      }
      else if (TextExtensions.isNotNull(PCode) && TextExtensions.isNotNull(JEda))
      {
        // Both keys, for example P1 and 3: the navigation panel loads row (P1,3), and the grid
        // shows the P1 rows whose NEXTEDA is 3, which are its children.
        DataRowEditor wMain = new DataRowEditor();   //hint:Teikiな情報が取れるデータソース

        if (wMain.GetSQL(MainDh.SelectOrgStr + " " + MainDh.FromOrgStr + " where " + where))
        {
          AppStartup.LedgerDb.CopyDt2Dt(wMain, TeikNaviDh.Database, null);
          TeikNaviDh.MeisaiHyouji();

          MainDh.GetSiboriData(whereSYM + SqlHelper.AndPlus("NEXTEDA=" + SqlHelper.MojiIns(JEda)));
          MainDh.BtnAll.Checked = false;
        }
      }
    }
    #endregion
    #region Ichi_to_KoubetuNn
    private void SetNodeInfo(DataRowEditor _NowAllData, ref TeikiNodeInfo _Data)
    {
      _Data.PCode = _NowAllData.PCode;
      _Data.Code = _NowAllData.Code;
      _Data.Name = _NowAllData.Name;
      _Data.DesName = _NowAllData.DesName;
      _Data.JEda = _NowAllData.JobBranch;
      _Data.NextEda = _NowAllData.NextEda;
    }
    #endregion
    #region _txMei 表示名設定
    /// <summary>
    /// The node caption is the name, a space and the code, for example "Cut A100".
    /// </summary>
    private string NodeText(TeikiNodeInfo _Data)
    {
      return _Data.Name + " " + _Data.Code;
    }
    #endregion
    #region Xw_Su_F_LBn 子の木を作成
    /// <summary>
    /// Recursive, depth first: adds one node per child row of NextEda, then calls itself with that
    /// child's JEDA. Rows with JEDA equal to NEXTEDA are excluded, because such a row would match
    /// its own query and recurse without end.
    /// </summary>
    public void LoadChildNodes(TreeNode TN, string PCode, int NextEda)
    {
      ItemLedger wRec = new ItemLedger();
      TreeNode wTN = null;

      if (wRec.GetSQL(@"select t.TEKIYOU,t.PCODE,t.CODE,t.NAME,s.DESNAME,t.JEDA,t.NEXTEDA,t.DOSEIBAN from " + AppStartup.TeikTbl + " t left join " + AppStartup.SectTbl + " s on s.BUMO=t.VENDOR where " + SqlHelper.MakeTeikNextStr(PCode, NextEda) + " and " + SqlHelper.NotEqOrNull("JEDA", "NEXTEDA") + " "))
      {
        do
        {
          TeikiNodeInfo wItem;

          wItem = new TeikiNodeInfo();

          SetNodeInfo(wRec, ref wItem);
          wTN = TN.Nodes.Add(NodeText(wItem));
          wTN.ToolTipText = wRec.Name;

          if (TextExtensions.isNotNull(wRec.Description))
          {
            // Rows with a description get the icon that DesNameMark chooses from DESNAME and the
            // DOSEIBAN flag; rows without one use image 6.
            wTN.ImageIndex = MainTableView.DesNameMark(wRec.DesName, wRec.DoSeiban != 0);
          }
          else
          {
            wTN.ImageIndex = 6;
          }

          wTN.Tag = wItem;
          LoadChildNodes(wTN, PCode, wRec.JobBranch);
        }
        while (wRec.Next());
        // Any child found sets the open/close button to its "close" text, because StartMakeTrVw
        // expands the whole tree afterwards.
        BtnTreeOpen.Text = AppGlobals.cClose;
      }
    }
    #endregion
    #region StartMakeTrVw 木を作成
    /// <summary>
    /// Clears the tree and adds one root from the first row matching PCode and JEda, then loads its
    /// descendants and expands everything. Errors are shown and not rethrown, so the tree can be
    /// left empty or partly built.
    /// </summary>
    public void StartMakeTrVw(string PCode, int JEda)
    {
      try
      {
        ItemLedger wRec = new ItemLedger();
        TreeNode wTN = null;

        TrVw.Nodes.Clear();

        if (wRec.GetSQL(@"select t.TEKIYOU,t.PCODE,t.CODE,t.NAME,s.DESNAME,t.JEDA,t.NEXTEDA,t.DOSEIBAN from " + AppStartup.TeikTbl + " t left join " + AppStartup.SectTbl + " s on s.BUMO=t.VENDOR where " + SqlHelper.MakeTeikStr(PCode, JEda)))
        {
          TeikiNodeInfo wItem;

          wItem = new TeikiNodeInfo();

          SetNodeInfo(wRec, ref wItem);
          wTN = TrVw.Nodes.Add(NodeText(wItem));

          if (TextExtensions.isNotNull(wRec.Description))
          {
            wTN.ImageIndex = MainTableView.DesNameMark(wRec.DesName, wRec.DoSeiban != 0);
          }
          else
          {
            wTN.ImageIndex = 6;
          }

          wTN.Tag = wItem;
          LoadChildNodes(wTN, PCode, JEda);
          TrVw.ExpandAll();
        }
      }
      catch (Exception a_err1)
      {
        AppStartup.Err.Show(MessageTranslator.TransMsg(29304), a_err1);
      }
    }
    #endregion
    #region xtekip 上の工程を返す
    /// <summary>
    /// Smallest JEDA among the top rows (NEXTEDA 0) of a PCODE. Example: top rows with JEDA 1 and 5
    /// give 1.
    /// </summary>
    private int GetTopJEda(string _PCode)
    {
      return SqlHelper.GetInt("select min(JEDA) from " + AppStartup.TeikTbl + " where PCODE=" + SqlHelper.MojiIns(_PCode) + " and NEXTEDA=0");
    }
    #endregion
    #region CTree
    private void BtnTreeTenkai_Click(object sender, EventArgs e)
    {
      // Rebuilds the tree from whatever the two header boxes hold; the JEDA text goes through
      // ConvI.
      StartMakeTrVw(EditTreePCode.Text, UiMessages.ConvI(EditTreeJEda.Text));
    }
    #endregion
    #region TreeflashJissi
    private void SyncTreeFromMain(object sender, EventArgs e)
    {
      // Also mirrors the keys into the seiban display boxes. BtnTreeProj_Click calls this and then
      // rebuilds the tree.
      EditTreePCode.Text = MainData.PCode;
      EditTreeJEda.Text = GetTopJEda(EditTreePCode.Text).ToString();
      CmbSeiban00.Text = EditTreePCode.Text;
      EditEda00.Text = EditTreeJEda.Text;
    }
    #endregion
    #region OnTreeSelect TreeP
    private void TrVw_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if (e.Node.Tag is TeikiNodeInfo)
      {
        // Copies the selected node's keys into the header, which DoubleClick and the expand button
        // then read.
        TeikiNodeInfo wItem = (TeikiNodeInfo)(e.Node.Tag);
        EditTreePCode.Text = wItem.PCode;
        EditTreeJEda.Text = wItem.JEda.ToString();
      }
    }
    #endregion
    #region SelectedNodeisthathit
    /// <summary>
    /// Uses the keys AfterSelect placed in the header. An empty JEDA becomes 0, and the navigation
    /// panel is opened if it is closed. Then the panel shows the node, the grid shows its children,
    /// and the tree is rebuilt with the node as root.
    /// </summary>
    private void TrVw_DoubleClick(object sender, EventArgs e)
    {
      if (TextExtensions.isNull(EditTreePCode.Text)) { return; }
      if (TextExtensions.isNull(EditTreeJEda.Text)) { EditTreeJEda.Text = "0"; }
      if (!BarNaviPnl.BtnV.Checked) { ClickInvoker.Click(BarNaviPnl.BtnV); }
      TeikNaviDh.GetSiboriData(" PCODE=" + SqlHelper.MojiIns(EditTreePCode.Text) + " and JEDA=" + UiMessages.ConvI(EditTreeJEda.Text).ToString(), "");
      MainDh.GetSiboriData(" PCODE=" + SqlHelper.MojiIns(EditTreePCode.Text) + " and NEXTEDA=" + UiMessages.ConvI(EditTreeJEda.Text).ToString() + " and " + SqlHelper.NotEqOrNull("JEDA", "NEXTEDA"));
      ClickInvoker.Click(BtnTreeTenkai);
    }
    #endregion
    #region TreeUe
    private void BtnTreeUe_Click(object sender, EventArgs e)
    {
      // Reads TrVw.TopNode, the first fully visible node. It stops when that node's NextEda is 0;
      // otherwise it re-roots the navigation, the grid and the tree on its parent JEDA.
      if (TrVw.TopNode != null && TrVw.TopNode.Tag is TeikiNodeInfo)
      {
        TeikiNodeInfo wItem = (TeikiNodeInfo)(TrVw.TopNode.Tag);
        if (wItem.NextEda == 0) { return; }
        EditTreePCode.Text = wItem.PCode;
        EditTreeJEda.Text = wItem.NextEda.ToString();

        TeikNaviDh.GetSiboriData(" PCODE=" + SqlHelper.MojiIns(EditTreePCode.Text) + " and JEDA=" + EditTreeJEda.Text, "");
        MainDh.GetSiboriData(" PCODE=" + SqlHelper.MojiIns(EditTreePCode.Text) + " and NEXTEDA=" + EditTreeJEda.Text + " and " + SqlHelper.NotEqOrNull("JEDA", "NEXTEDA"));

        ClickInvoker.Click(BtnTreeTenkai);
      }
    }
    #endregion
    #region Tree_F_BtnOpen 展開/収納ボタンクリック
    private void BtnTreeOpen_Click(object sender, EventArgs e)
    {
      // The button's text holds the toggle state; LoadChildNodes also sets it to close.
      if (BtnTreeOpen.Text == AppGlobals.cOpen)
      {
        ClickInvoker.OpenTreeView(TrVw);
        BtnTreeOpen.Text = AppGlobals.cClose;
      }
      else
      {
        ClickInvoker.CloseTreeView(TrVw);
        BtnTreeOpen.Text = AppGlobals.cOpen;
      }
    }
    #endregion
    #region T_Navi_Teiki
    private void BtnKoNavi_Click(object sender, EventArgs e)
    {
      // Opens or reuses SItemForm, brings it forward and links it back to BtnKoNavi on this form.
      ClickInvoker.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
      SItemForm.Instance.BringToFront();
      SItemForm.Instance.SetLinkedBtn(BtnKoNavi, this, true);
    }
    #endregion
    #region Eval_BtnNavi_Click
    protected override void BarNaviPnl_BtnV_CheckedChanged(object sender, EventArgs e)
    {
      base.BarNaviPnl_BtnV_CheckedChanged(sender, e);
      BarDousa.Enabled = PnlNaviMeisai.Visible;
    }
    #endregion
    #region Eval_BtnSelectRecord_Click
    /// <summary>
    /// After the base selection, refetches the active grid with the rows of the same PCODE whose
    /// NEXTEDA equals the current row's JEDA, which are its children. Betumei prefixes NEXTEDA.
    /// </summary>
    public override void On_BtnSelectRecord_Click(object sender, EventArgs e)
    {
      base.On_BtnSelectRecord_Click(sender, e);

      string s = " where " + ActiveDh.Betumei + "NEXTEDA = " + ActiveDh.Database.JobBranch.ToString() + " and PCODE=" + SqlHelper.MojiIns(ActiveDh.Database.PCode);
      ActiveDh.GetData(ActiveDh.SelectOrgStr + ActiveDh.FromOrgStr + s);
      ActiveDh.BtnAll.Checked = false;
    }
    #endregion
    #region On_AfterScroll
    public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
    {
      base.On_AfterScroll(Dh, e);

      MainData.SetDefaultValue();
    }
    #endregion
    #region EachCheckAfterCommit
    public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
    {
      // Kept for the next On_BtnAdd_Click, which may copy its Bumo, Vendor and Hokan.
      LastCommitted = ((ItemLedger)Dh.Database).All;
    }
    #endregion
    #region Dh_Add_Click
    public override void Dh_Add_Click(object sender, EventArgs e)
    {
      // Add, Cancel and Put from MainDh go to this form's own handlers; other data houses keep the
      // base behaviour.
      if (GetDh(sender) != MainDh)
      {
        base.Dh_Add_Click(sender, e);
      }
      else
      {
        On_BtnAdd_Click(sender, e);
      }
    }
    #endregion
    #region On_nvAdd_Click データの新規登録
    /// <summary>
    /// Starts a new row under the navigation record. Example: navigation row (P1,3) gives PCODE P1,
    /// NEXTEDA 3 and its TEKIYOU as the description. With no navigation PCODE and a
    /// SplitterDistance of 0, it opens the panel and refuses. With no PCODE and any other distance,
    /// it goes on without a parent.
    /// </summary>
    public override void On_BtnAdd_Click(object sender, EventArgs e)
    {
      try
      {
        TTeikRc wDt = new TTeikRc();

        if (TextExtensions.isNotNull(TeikNaviData.PCode))
        {
          wDt = TeikNaviData.All;
        }
        else if (BasePnlCenter.SplitterDistance == 0)
        {
          ClickInvoker.Click(BarNaviPnl.BtnV);
          UiMessages.MsgS(MessageTranslator.TransMsg(35144) + "\r\n" + MessageTranslator.TransMsg(35145));    //親工程が不明ですので新規登録できません
          return;
        }

        // Switches to the main tab before adding, since the new row is always created in MainDh.
        if (ActiveDh != MainDh) { TabCntMain.SelectedTab = TabMain; }

        // The new row must exist before the fields below are set, so these two calls come first.
        MainDh.On_nvAdd_Click(BtnAdd00, null);
        MasterChecker.Clear();

        if (TextExtensions.isNotNull(wDt.PCode))
        {
          MainData.Description = wDt.Tekiyou;
          MainData.PCode = wDt.PCode;
          MainData.NextEda = wDt.JEda;
        }

        // JEDA comes from GetMaxTeikJEda1 for the PCODE just set; with no parent, MainData.PCode
        // is whatever the new row holds.
        MainData.JobBranch = SqlHelper.GetMaxTeikJEda1(MainData.PCode);

        //dwInitialize
        if (SystemSettings.SetSameBumo && TextExtensions.isNotNullBumo(LastCommitted.Bumo)) { MainData.Bumo = LastCommitted.Bumo; } else { MainData.Bumo = SystemSettings.DefProjBumo; }
        if (SystemSettings.SetSameVendor && TextExtensions.isNotNullBumo(LastCommitted.Vendor)) { MainData.Vendor = LastCommitted.Vendor; } else { MainData.Vendor = SystemSettings.DefProjVendor; MainData.VendorName = ""; }
        if (SystemSettings.SetSameHokan && TextExtensions.isNotNullBumo(LastCommitted.Hokan)) { MainData.Hokan = LastCommitted.Hokan; } else { MainData.Hokan = SystemSettings.DefProjHokan; }
        MainData.SetDefaultCrntValue("PCode");
        MainData.SetDefaultCrntValue("NextEda");
        MainData.SetDefaultCrntValue("JEda");
        MainData.SetDefaultCrntValue("BUMO");
        MainData.SetDefaultCrntValue("Vendor");
        MainData.SetDefaultCrntValue("VendorName");
        MainData.SetDefaultCrntValue("Hokan");
        MainData.SetDefaultCrntValue("DesName");

        SetBtnAndSkipFlg(true);

        MainDh.MeisaiHyouji();
        MainDh.MeisaiFocus("NAME");
        // Focus goes to NAME, then to the field stored for this form under the EDITFOCUS key in
        // the control table, if one is set.
        string sEditField = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));
        MainDh.MeisaiFocus(sEditField);
      }
      catch (Exception ex)
      {
        AppStartup.Err.Show(MessageTranslator.TransMsg(40822), ex);     //新規登録の開始で例外が発生しました。
        // If starting the add fails, the half-started row is cancelled.
        On_BtnCancel_Click(null, null);
      }
    }
    #endregion

    #region Dh_Cancel_Click
    public override void Dh_Cancel_Click(object sender, EventArgs e)
    {
      if (GetDh(sender) != MainDh)
      {
        base.Dh_Cancel_Click(sender, e);
      }
      else
      {
        On_BtnCancel_Click(sender, e);
      }
    }
    #endregion
    #region On_nvCancel_Click 入力内容キャンセル
    public override void On_BtnCancel_Click(object sender, EventArgs e)
    {
      // Cancels on whichever data house is active, then resets the button flags and MasterChecker
      // as the add path left them.
      ActiveDh.On_nvCancel_Click(sender, e);
      SetBtnAndSkipFlg(false);
      MasterChecker.Clear();  //MeisaiStatusをクリアする。
    }
    #endregion
    #region Dh_Put_Click
    public override void Dh_Put_Click(object sender, EventArgs e)
    {
      if (GetDh(sender) != MainDh)
      {
        base.Dh_Put_Click(sender, e);
      }
      else
      {
        On_BtnTouroku_Click(sender, e);
      }
    }
    #endregion
    #region On_BtnTouroku_Click データの登録
    public override void On_BtnTouroku_Click(object sender, EventArgs e)
    {
      // With pending errors nothing is saved. The dialog only offers to cancel the edit, and the
      // method returns either way.
      if (ActiveDh.Database.Err_Have)
      {
        if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
        {
          ActiveDh.On_nvCancel_Click(null, null);
        }
        return;
      }
      if (!Validate())
      {
        return;
      }
      // Button and skip flags are reset before the put, so the save runs with the add mode flags
      // cleared.
      SetBtnAndSkipFlg(false);
      ActiveDh.On_nvPut_Click(sender, e);
    }
    #endregion
    #region TreenOFF_ACheck
    private void BtnTreeProj_Click(object sender, EventArgs e)
    {
      // If the left/right toggle currently reads YoseMigiHe, it is clicked first; then the tree is
      // synced from the grid row and rebuilt.
      if (BtnLeftRightLeft.Text == AppGlobals.YoseMigiHe)
      {
        ClickInvoker.Click(BtnLeftRightLeft);
      }
      this.SyncTreeFromMain(sender, e);
      this.BtnTreeTenkai_Click(sender, e);
    }
    #endregion
    #region DragDropJissi
    private void TrVw_ItemDrag(object sender, ItemDragEventArgs e)
    {
      if (TextExtensions.isNull(e) || TextExtensions.isNull(e.Item))
      {
        return;
      }

      try
      {
        dragNode = (TreeNode)e.Item;
        // A root node, or a node without TeikiNodeInfo on itself and its parent, cannot be
        // dragged, and the -1 markers are left as they are.
        if (TextExtensions.isNull(dragNode.Parent) || !(dragNode.Tag is TeikiNodeInfo) || !(dragNode.Parent.Tag is TeikiNodeInfo)) { return; }
        dragParentJEda = ((TeikiNodeInfo)(dragNode.Parent.Tag)).JEda;
        dragJEda = ((TeikiNodeInfo)(dragNode.Tag)).JEda;

        // DoDragDrop returns only when the drag ends, so DragOver and DragDrop run inside this
        // call.
        TrVw.DoDragDrop(dragNode, DragDropEffects.All);
      }
      catch (Exception a_err1)
      {
        AppStartup.Err.Show(MessageTranslator.TransMsg(30656), a_err1);
      }
    }
    private void TrVw_DragOver(object sender, DragEventArgs e)
    {
      // Accepts the drag only after ItemDrag recorded a parent, and selects the node under the
      // pointer as the target highlight.
      if (dragParentJEda != -1 && e.Data.GetDataPresent(typeof(TreeNode)))
      {
        e.Effect = DragDropEffects.All;
        TrVw.Focus();
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }

      if (e.Effect != DragDropEffects.None)
      {
        TreeNode wTN = TrVw.FindNodeAt(e.X, e.Y);
        if (wTN != null) { TrVw.SelectedNode = wTN; }
      }
    }
    /// <summary>
    /// Re-parents the dragged row inside the "Drop" transaction. Example: dragging JEDA 7 (parent
    /// 3) onto node JEDA 5 finds the row with PCODE, JEDA 7 and NEXTEDA 3 in MainData and sets its
    /// NEXTEDA to 5. Any exception rolls back through RBTransShowErrOldStyle.
    /// </summary>
    private void TrVw_DragDrop(object sender, DragEventArgs e)
    {
      try
      {
        SqlHelper.BeginTrans("Drop");

        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {

          TreeNode wTN = TrVw.FindNodeAt(e.X, e.Y);

          if (wTN != null)
          {
            if (dragParentJEda != -1 && dragJEda != -1)
            {
              int wNextEda = ((TeikiNodeInfo)(wTN.Tag)).JEda;
              SqlHelper.CheckKouseiLoop(AppStartup.TeikTbl, dragJEda, wNextEda, ((TeikiNodeInfo)(wTN.Tag)).PCode);
              // Dropping a node onto itself would make its NEXTEDA equal its own JEDA.
              if (wNextEda == dragJEda)
              {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(34072));    //親工程コードと自工程コードが同じです。
              }
              // Refuses when the table already has a row with JEDA dragJEda and NEXTEDA equal to
              // the target's JEDA under the header PCODE.
              if (SqlHelper.GetStr("select PCODE from " + AppStartup.TeikTbl + " where PCODE=" + SqlHelper.MojiIns(EditTreePCode.Text) + " and JEDA=" + dragJEda.ToString() + " and NEXTEDA=" + wNextEda.ToString()) == EditTreePCode.Text)
              {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(34099));    //親工程コードと自工程コードの組が親子孫の関係にあります。 変更できません。
              }

              // Searches MainData for the row by header PCODE, dragged JEDA and old parent, then
              // saves the new NEXTEDA with DataKoushin.
              if (MainData.LFindPCodeJEdaNextEda(EditTreePCode.Text, dragJEda, dragParentJEda))
              {
                MainData.NextEda = wNextEda;
                MainDh.DataKoushin();
              }
              else
              {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(34074));    //データが存在しません。
              }

              // The tree node is moved only after the database update succeeded.
              dragNode.Remove();
              wTN.Nodes.Add(dragNode);
              wTN.Expand();
            }
          }
          else
          {
            // A drop on empty space only shows a message; the marker is still reset and the
            // transaction ended.
            UiMessages.MsgS(MessageTranslator.TransMsg(12519) + "\r\n" + MessageTranslator.TransMsg(12520));
          }
        }
        dragParentJEda = -1;
        SqlHelper.EndTrans("Drop");
      }
      catch (Exception a_err1)
      {
        SqlHelper.RBTransShowErrOldStyle(MessageTranslator.TransMsg(30655), a_err1, "Drop");
      }
    }
    #endregion

    /// <summary>
    /// Disposes the designer components container, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region InitializeComponent
    /// <summary>
    /// Designer layout: adds the TabTeik2 tab with its split panel, puts TrVw in the left panel,
    /// builds the tree header bar (expand, PCODE, JEDA, up, open/close) and puts BarTreeProj in the
    /// header. BarTreeHeader is added to the form here, and Each_Load moves it into BasePnlLeft.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeikiTreeForm));
      this.TabTeik2 = new TabPage();
      this.PnlBaseTeik2 = new SplitPanelControl();
      this.TrVw = new MacroTreeView();
      this.BarTreeHeader = new StatefulToolStrip();
      this.BtnTreeTenkai = new MacroButton();
      this.EditTreePCode = new TToolStripTextBox();
      this.EditTreeJEda = new TToolStripTextBox();
      this.BtnTreeUe = new MacroButton();
      this.BtnTreeOpen = new MacroButton();
      this.BarTreeProj = new StatefulToolStrip();
      this.BtnTreeProj = new MacroButton();
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
      this.DPanelSQL.SuspendLayout();
      this.BasePnlLeft.SuspendLayout();
      this.PnlHeader.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      this.DPnlTrans.SuspendLayout();
      this.BatchPanel.SuspendLayout();
      this.SplitBase.SuspendLayout();
      this.TabTeik2.SuspendLayout();
      this.BarTreeHeader.SuspendLayout();
      this.BarTreeProj.SuspendLayout();
      this.SuspendLayout();
      //
      // DPanelSQL
      //
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      //
      // BasePnlLeft
      //
      this.BasePnlLeft.Controls.Add(this.TrVw);
      //
      // PnlHeader
      //
      this.PnlHeader.Controls.Add(this.BarTreeProj);
      this.PnlHeader.Controls.SetChildIndex(this.BarTreeProj, 0);
      //
      // TabCntMain
      //
      this.TabCntMain.Controls.Add(this.TabTeik2);
      this.TabCntMain.Controls.SetChildIndex(this.TabTeik2, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
      //
      // DPnlTrans
      //
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      //
      // BatchPanel
      //
      this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      //
      // TabTeik2
      //
      this.TabTeik2.Controls.Add(this.PnlBaseTeik2);
      this.TabTeik2.Location = new Point(4, 22);
      this.TabTeik2.Name = "TabTeik2";
      this.TabTeik2.Padding = new Padding(3);
      this.TabTeik2.Size = new Size(156, 104);
      this.TabTeik2.TabIndex = 2;
      this.TabTeik2.Text = MessageTranslator.TransMsg(33787);
      this.TabTeik2.UseVisualStyleBackColor = true;
      //
      // PnlBaseTeik2
      //
      this.PnlBaseTeik2.Dock = DockStyle.Fill;
      this.PnlBaseTeik2.Location = new Point(3, 3);
      this.PnlBaseTeik2.Name = "PnlBaseTeik2";
      this.PnlBaseTeik2.Size = new Size(150, 98);
      this.PnlBaseTeik2.SplitterDistance = 70;
      this.PnlBaseTeik2.TabIndex = 41;
      //
      // TrVw
      //
      this.TrVw.Dock = DockStyle.Fill;
      this.TrVw.Location = new Point(0, 0);
      this.TrVw.Name = "TrVw";
      this.TrVw.Size = new Size(66, 232);
      this.TrVw.TabIndex = 1;
      this.Hint00.SetToolTip(this.TrVw, MessageTranslator.TransMsg(33494));
      //
      // BarTreeHeader
      //
      this.BarTreeHeader._AllUpOnClosing = true;
      this.BarTreeHeader.Dock = DockStyle.None;
      this.BarTreeHeader.GripStyle = ToolStripGripStyle.Hidden;
      this.BarTreeHeader.Items.AddRange(new ToolStripItem[] {
        this.BtnTreeTenkai,
        this.EditTreePCode,
        this.EditTreeJEda,
        this.BtnTreeUe,
        this.BtnTreeOpen});
      this.BarTreeHeader.Location = new Point(46, 275);
      this.BarTreeHeader.Name = "BarTreeHeader";
      this.BarTreeHeader.Size = new Size(335, 25);
      this.BarTreeHeader.TabIndex = 99;
      //
      // BtnTreeTenkai
      //
      this.BtnTreeTenkai.AccessibleName = "";
      this.BtnTreeTenkai.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnTreeTenkai.Image = ((Image)(resources.GetObject("BtnTreeTenkai.Image")));
      this.BtnTreeTenkai.ImageTransparentColor = Color.Magenta;
      this.BtnTreeTenkai.Name = "BtnTreeTenkai";
      this.BtnTreeTenkai.Size = new Size(33, 22);
      this.BtnTreeTenkai.Text = MessageTranslator.TransMsg(4900);
      this.BtnTreeTenkai.ToolTipText = MessageTranslator.TransMsg(33498);
      this.BtnTreeTenkai.Click += new EventHandler(this.BtnTreeTenkai_Click);
      //
      // EditTreePCode
      //
      this.EditTreePCode.Name = "EditTreePCode";
      this.EditTreePCode.Size = new Size(120, 25);
      this.EditTreePCode.ToolTipText = MessageTranslator.TransMsg(33788);
      //
      // EditTreeJEda
      //
      this.EditTreeJEda.Name = "EditTreeJEda";
      this.EditTreeJEda.Size = new Size(25, 25);
      this.EditTreeJEda.ToolTipText = MessageTranslator.TransMsg(33501);
      //
      // BtnTreeUe
      //
      this.BtnTreeUe.AccessibleName = "";
      this.BtnTreeUe.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnTreeUe.Image = ((Image)(resources.GetObject("BtnTreeUe.Image")));
      this.BtnTreeUe.ImageTransparentColor = Color.Magenta;
      this.BtnTreeUe.Name = "BtnTreeUe";
      this.BtnTreeUe.Size = new Size(31, 22);
      this.BtnTreeUe.Text = MessageTranslator.TransMsg(4711);
      this.BtnTreeUe.ToolTipText = MessageTranslator.TransMsg(33502);
      this.BtnTreeUe.Click += new EventHandler(this.BtnTreeUe_Click);
      //
      // BtnTreeOpen
      //
      this.BtnTreeOpen.AccessibleName = "";
      this.BtnTreeOpen.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnTreeOpen.Image = ((Image)(resources.GetObject("BtnTreeOpen.Image")));
      this.BtnTreeOpen.ImageTransparentColor = Color.Magenta;
      this.BtnTreeOpen.Name = "BtnTreeOpen";
      this.BtnTreeOpen.Size = new Size(27, 22);
      this.BtnTreeOpen.Text = MessageTranslator.TransMsg(5865);
      this.BtnTreeOpen.ToolTipText = MessageTranslator.TransMsg(34086);
      this.BtnTreeOpen.Click += new EventHandler(this.BtnTreeOpen_Click);
      //
      // BarTreeProj
      //
      this.BarTreeProj._AllUpOnClosing = false;
      this.BarTreeProj.Dock = DockStyle.None;
      this.BarTreeProj.Items.AddRange(new ToolStripItem[] {
        this.BtnTreeProj});
      this.BarTreeProj.Location = new Point(791, 2);
      this.BarTreeProj.Name = "BarTreeProj";
      this.BarTreeProj.Size = new Size(33, 25);
      this.BarTreeProj.TabIndex = 15;
      this.BarTreeProj.Text = "tBar1";
      //
      // BtnTreeProj
      //
      this.BtnTreeProj.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.BtnTreeProj.Image = ((Image)(resources.GetObject("BtnTreeProj.Image")));
      this.BtnTreeProj.ImageTransparentColor = Color.Magenta;
      this.BtnTreeProj.Name = "BtnTreeProj";
      this.BtnTreeProj.Size = new Size(23, 22);
      this.BtnTreeProj.Text = MessageTranslator.TransMsg(34458);
      this.BtnTreeProj.Click += new EventHandler(this.BtnTreeProj_Click);
      //
      // TeikiTreeForm
      //
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.ClientSize = new Size(1284, 640);
      this.Controls.Add(this.BarTreeHeader);
      this.Name = "MTeik";
      this.Text = "MTeik";
      this.Controls.SetChildIndex(this.BarTreeHeader, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
      this.DPanelSQL.ResumeLayout(false);
      this.DPanelSQL.PerformLayout();
      this.BasePnlLeft.ResumeLayout(false);
      this.PnlHeader.ResumeLayout(false);
      this.PnlHeader.PerformLayout();
      this.TabCntMain.ResumeLayout(false);
      this.TabMain.ResumeLayout(false);
      this.TabSub.ResumeLayout(false);
      this.DPnlTrans.ResumeLayout(false);
      this.DPnlTrans.PerformLayout();
      this.BatchPanel.ResumeLayout(false);
      this.BatchPanel.PerformLayout();
      this.SplitBase.ResumeLayout(false);
      this.TabTeik2.ResumeLayout(false);
      this.BarTreeHeader.ResumeLayout(false);
      this.BarTreeHeader.PerformLayout();
      this.BarTreeProj.ResumeLayout(false);
      this.BarTreeProj.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    /// <summary>
    /// Hides the base FormType with this form's type, the same kind of value SItemForm.FormType
    /// supplies to ClickInvoker.FormShow.
    /// </summary>
    public new static Type FormType = typeof(TeikiTreeForm);
  }
}
