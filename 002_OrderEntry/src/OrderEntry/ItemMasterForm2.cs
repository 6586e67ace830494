/*
 * Maintains two linked master grids, a head grid (MainDh) and an item grid (SubDh), plus two more
 * item tabs bound to Item1Dh and Item2Dh, and keeps them in step. When one grid is re-queried,
 * AfterGetData re-queries the other with the same where clause and copies its search-strip
 * settings across. Add, copy, update and delete keep a head row and its item rows together,
 * including renames away from placeholder codes. Menu handlers run bulk SQL over SubDh's current
 * filter. The safety-stock panel (dPnlStZaikMent) runs multi-step updates inside one named
 * transaction that the panel later commits; FormClosing will not close the form while it is open.
 * Shared fields (FlagBeforeCommit, FlgDlgToKanren, keshouWKmap, CopyMotoCode) carry state between
 * these calls, so their order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using AlneNix;

namespace OrderEntry {
  /// <summary>
  /// メインフォーム「MItem」のクラスです。
  /// </summary>
  public class ItemMasterForm2 : DataEntryForm {
    #region 変数定義 

    /// <summary>
    /// Handlers for the two extra item tabs. Each_Load fills them through SetAllDh with indexes 2
    /// and 3, SetActiveDh makes them active when tabItem1 or tabItem2 is selected, and
    /// On_MenuTempCanWrite_Click keeps their read-only state in step with SubDh.
    /// </summary>
    public DataHouseControl Item1Dh;
    public DataHouseControl Item2Dh;

    /// <summary>
    /// Created in the constructor and also stored in the base field Lib, so both names point to the
    /// same LedgerEntry.
    /// </summary>
    public LedgerEntry FrmLib;
    public static ItemMasterForm2 Instance;
    public static Type formType = typeof(ItemMasterForm2);
    /// <summary>
    /// Snapshot of the five filter toggles that MakeFilter reads. SetOrgBtnsChecked writes these
    /// fields and ReSetBtnsChecked copies them back onto the controls.
    /// </summary>
    public bool OrgBtnProjOnlyChecked = false;
    public bool OrgBtnNotMentChecked = false;
    public bool OrgBtnNotOnlyChecked = false;
    public bool OrgCBxSelectSmallZaikChecked = false;
    public bool OrgCBxSelectLargeZaikChecked = false;

    /// <summary>
    /// Guard for AfterGetData. AfterGetData sets it before it re-queries the other grid. The next
    /// AfterGetData call that finds it true only clears it and returns, so the two grids do not
    /// keep re-querying each other.
    /// </summary>
    private bool FlagBeforeCommit = false;
    /// <summary>
    /// Button result passed into and returned from MasterChecker.MentHead or MentItem in
    /// EachCheckUpdateRecord. It is reset to OK for each record unless XPrtsFlgForLockInISMPV2 is
    /// set, so during a batch change one answer carries across every record.
    /// </summary>
    private DialogButton FlgToMenashi;
    /// <summary>
    /// True only while base.On_BtnDoHenkan_Click runs (see On_BtnDoHenkan_Click), which stops
    /// EachCheckUpdateRecord from resetting FlgToMenashi for each row.
    /// </summary>
    private bool XPrtsFlgForLockInISMPV2;
    /// <summary>
    /// Answers from the related-data dialog in DeleteAllTablesByItem. While it is non-null the
    /// dialog is not shown again, so a multi-row delete asks once. It is set back to null on the
    /// last code, on cancel, or when the dialog must be shown again.
    /// </summary>
    private TResultRc[] FlgDlgToKanren;
    /// <summary>
    /// Button the user chose in the DeleteAllTablesByItem dialog. It is kept alongside
    /// FlgDlgToKanren so that later calls in the same multi-row delete act on the same choice
    /// without asking again.
    /// </summary>
    private DialogButton BtnDoToQuery;
    /// <summary>
    /// Rows deleted so far, by table name, summed across the DeleteAllTablesByItem calls of one
    /// delete. It is cleared each time the dialog is shown, and read on the last code to build the
    /// summary the user confirms.
    /// </summary>
    private SortedList<string, int> keshouWKmap = new SortedList<string, int>();

    private System.ComponentModel.IContainer components;
    private TabPage tabItem1;
    private TabPage tabItem2;
    private SplitPanelControl PnlBaseItem1;
    private SplitPanelControl PnlBaseItem2;

    public MacroMenuItem MenuDoMent;
    public MacroMenuItem MenuDoMentProjOnly;
    public MacroMenuItem MenuDoMentNotOnly;
    public MacroMenuItem MenuMakeZaik;
    public MacroMenuItem MenuMakeTank;
    public MacroMenuItem MenuMakeTankForSlip;
    public MacroMenuItem MenuMakeTankForWork;
    public MacroMenuItem MenuMakeTankForKout;
    public MacroMenuItem MenuMakeTankForGaic;
    public MacroMenuItem MenuMakeTankForSkyu;
    public MacroMenuItem MenuMakeTankAll;
    public MacroMenuItem MenuMakeJika;
    private MacroMenuItem MenuMakeJikaForStime;
    private MacroMenuItem MenuMakeJikaForStimeKout;
    private MacroMenuItem MenuMakeJikaForFlat;
    private MacroMenuItem MenuMakeJikaAll;
    private MacroMenuItem MenuMakeBaik;
    private MacroMenuItem MenuMakeItemFromPrts;
    private MacroMenuItem MenuCheckRireki;
    private MacroMenuItem MenuReSetBumo;

    #region "ItemMasterGrid終了数の設定関連"
    public TransactionPanel dPnlStZaikEndSet;
    private Label label2;
    private Panel panel2;
    private Label label35;
    private Label label34;
    private BindingCheckBox cBxSetLateDateUchikiri;
    private MacroButton2 BtnClearUchikiri;
    private MacroButton2 BtnUchikiribi;
    private Label label1;
    private Panel panel1;
    private Label label33;
    private Label label32;
    private BindingCheckBox cBxSetLateDateStZaikEnd;
    private MacroButton2 BtnClearSTZaikEnd;
    private MacroButton2 BtnStZaikEnd;
    #endregion


    #region "ItemMasterGrid内示の計画できる数の設定関連"
    public TransactionPanel dPnlStZaikMent;
    private TabControl TabCntStZaikMent;
    private TabPage TabPageAct;
    private Label label8;
    private Label label7;
    private Panel panel9;
    private TTextBox EdtLotsRitu;
    private TTextBox EdtUpRate;
    private TTextBox EdtSelectEmaCount;
    private MacroButton2 BtnSetZeroZaik;
    private MacroButton2 BtnSetSmallZaik;
    private Label label15;
    private Label label14;
    private Label label13;
    private Panel panel8;
    private Label label18;
    private TTextBox EdtSetStZaik;
    private MacroButton2 BtnSetLargZaik;
    private Label label12;
    private Label label11;
    private Label label10;
    private Label label9;
    private TabPage TabPagePlan;
    private BindingCheckBox cBxSetZero;
    private Label label31;
    private TTextBox EdtHiritu;
    private Label label29;
    private Label label28;
    private Panel panel11;
    private TTextBox EdtDate;
    private MacroButton2 BtnDate;
    private Label label27;
    private Panel panel10;
    private MacroButton2 BtnPlan;
    public MacroMenuItem MenuMentStZaik;
    public MacroMenuItem MenuStZaikMent;
    private MacroMenuItem MenuStZaikEndSet;
    private BindingCheckBox cBxSelectLargeZaik;
    private BindingCheckBox cBxSelectSmallZaik;
    private Panel panel4;
    private MacroButton2 BtnSetFMRPParam;
    private Label label3;
    private Panel panel3;
    private MacroButton2 BtnCount;
    private TTextBox EdtStartCount;
    private Label label16;
    private Label label17;
    public MacroMenuItem MenuMakeItem;
    private MacroMenuItem MenuKoukiSyukei;
    #endregion

    /// <summary>
    /// Separator placed in BarDesName before the three PROJONLY filter buttons; the constructor
    /// hides it.
    /// </summary>
    private ToolStripSeparator menuSeperatorBottom = new ToolStripSeparator();
    /// <summary>
    /// Check-on-click filter buttons added to MainDh's BarDesName in Each_Load. Their Checked
    /// states are what MakeFilter turns into PROJONLY conditions.
    /// </summary>
    private MacroButton BtnProjOnly = new MacroButton();
    private MacroButton BtnNotMent = new MacroButton();
    private MacroButton BtnNotOnly = new MacroButton();

    //公開パラメータ
    public string CopyMotoCode = "";
    #endregion
    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ItemMasterForm2() {
      // These flags are set before InitializeComponent so that they are already in place when the
      // designer code and base setup run.
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh = true;
      FrmCnt.UseTabCnt = true;
      FrmCnt.UseLeftPanel = false;
      FrmCnt.UseSubMei = true;
      FrmCnt.UseRightPanel = false;
      FrmCnt.UseBarMaster = true;

      InitializeComponent();

      // A single LedgerEntry serves as both FrmLib and the base Lib.
      FrmLib = new LedgerEntry();
      Lib = FrmLib;

      // Stays hidden until other code makes the PROJONLY buttons visible; nothing in this file
      // shows them.
      menuSeperatorBottom.Visible = false;
    }
    #endregion

    #region TForm基本処理
    /// <summary>
    /// 初期化時に呼ばれます。
    /// </summary>
    public override void Each_Load(Object sender, EventArgs e) {
      //Tab追加
      SetAllDh(ref Item1Dh, SubDh, 2, tabItem1, true, PnlBaseItem1.Panel1, PnlBaseItem1.Panel2, PnlBaseItem1, true, true);
      // Item1Dh (index 2) and Item2Dh (index 3) are built on SubDh and placed into the split
      // panels of their tabs. SetActiveDh relies on these tab and panel pairs.
      SetAllDh(ref Item2Dh, SubDh, 3, tabItem2, true, PnlBaseItem2.Panel1, PnlBaseItem2.Panel2, PnlBaseItem2, true, true);

      // Appends the form's maintenance menus to the data-management drop-down in this order.
      // MenuKoukiSyukei is inserted separately further down.
      MenuDataKanri.DropDownItems.AddRange(new ToolStripItem[] { MenuMentStZaik, MenuMakeZaik, MenuMakeTank, MenuMakeJika,
        MenuMakeBaik, MenuMakeItem, MenuMakeItemFromPrts, MenuCheckRireki, MenuReSetBumo, MenuDoMent, MenuHenkan});
      // The three PROJONLY-lowering menus share the OptProj permission. Both submenus are wired to
      // LowerMent_Click, which tells them apart by sender.
      PermissionChecker.SetObjFunc(MenuDoMent.Name, Fields.OptProj);
      PermissionChecker.SetObjFunc(MenuDoMentNotOnly.Name, Fields.OptProj);
      PermissionChecker.SetObjFunc(MenuDoMentProjOnly.Name, Fields.OptProj);
      MenuDoMentNotOnly.Click += LowerMent_Click;
      MenuDoMentProjOnly.Click += LowerMent_Click;

      // The safety-stock parent menu is gated by a different permission from the rest.
      PermissionChecker.SetObjFunc(MenuMentStZaik.Name, Fields.envMaster);
      BtnProjOnly.Name = "BtnProjOnly";
      BtnNotMent.Name = "BtnNotMent";
      BtnNotOnly.Name = "BtnNotOnly";
      // Button captions and hints come from the message table by number.
      BtnProjOnly.Text = MessageTranslator.TransMsg(18534);
      BtnNotMent.Text = MessageTranslator.TransMsg(34459);
      BtnNotOnly.Text = MessageTranslator.TransMsg(31838);
      SetHint(BtnProjOnly, MessageTranslator.TransMsg(34095));
      SetHint(BtnNotMent, MessageTranslator.TransMsg(34460));
      SetHint(BtnNotOnly, MessageTranslator.TransMsg(34096));
      // The buttons start hidden and toggle their own Checked state on click, before any Click
      // handler runs.
      BtnProjOnly.Visible = false;
      BtnNotMent.Visible = false;
      BtnNotOnly.Visible = false;
      BtnProjOnly.CheckOnClick = true;
      BtnNotMent.CheckOnClick = true;
      BtnNotOnly.CheckOnClick = true;
      BtnProjOnly.ForeColor = Color.MediumBlue;
      BtnNotMent.ForeColor = Color.MediumBlue;
      BtnNotOnly.ForeColor = Color.MediumBlue;
      // Clicks go to the base On_BtnDesName_Click. That handler is expected to re-query, and the
      // re-query then picks up the new states through MakeFilter.
      BtnProjOnly.Click += On_BtnDesName_Click;
      BtnNotMent.Click += On_BtnDesName_Click;
      BtnNotOnly.Click += On_BtnDesName_Click;
      // Order in the bar is separator, ProjOnly, NotMent, NotOnly.
      MainDh.BarDesName.Items.Add(menuSeperatorBottom);
      MainDh.BarDesName.Items.Add(BtnProjOnly);
      MainDh.BarDesName.Items.Add(BtnNotMent);
      MainDh.BarDesName.Items.Add(BtnNotOnly);
      // The toolbar buttons use the same OptProj permission as the menus that lower PROJONLY.
      PermissionChecker.SetObjFunc(BtnProjOnly.Name, Fields.OptProj);
      PermissionChecker.SetObjFunc(BtnNotMent.Name, Fields.OptProj);
      PermissionChecker.SetObjFunc(BtnNotOnly.Name, Fields.OptProj);

      // Index 4 counts every item already in MenuDataKanri, including any the base form placed
      // there before the AddRange above.
      MenuDataKanri.DropDownItems.Insert(4, MenuKoukiSyukei);
      // The designer does not wire this item, so its handler is attached here.
      MenuKoukiSyukei.Click += MenuKoukiSyukeiiClick;
    }
    /// <summary>
    /// フォームを閉じる時に呼ばれます。
    /// </summary>
    public override void TX00_FormClosing(object sender, FormClosingEventArgs e) {
      // When a transaction is open and the safety-stock panel is showing, closing is refused. The
      // panel's transaction view is shown again so the user can commit or roll back first. In
      // every other case closing goes to the base.
      if (SqlHelper.InTrans() && dPnlStZaikMent.Visible) {
        UiMessages.MsgS(MessageTranslator.TransMsg(31152) + "\r\n" + MessageTranslator.TransMsg(31153), SystemIcons.Exclamation);
        e.Cancel = true;
        dPnlStZaikMent.ShowTrans(SqlHelper._ActTransName);
        return;
      }
      base.TX00_FormClosing(sender, e);
    }
    /// <summary>
    /// Registers the permission function for each bulk-creation menu. MenuDoMent is registered here
    /// and again in Each_Load.
    /// </summary>
    protected override void MakeObjFuncList() {
      base.MakeObjFuncList();

      PermissionChecker.SetObjFunc(MenuMakeZaik.Name, Fields.fcQZaik);
      PermissionChecker.SetObjFunc(MenuMakeTank.Name, Fields.fcMTank);
      PermissionChecker.SetObjFunc(MenuMakeJika.Name, Fields.fcMJika);

      // These two calls also pass the form Name, unlike the plain SetObjFunc calls around them.
      PermissionChecker.SetObjFunc_withReNameObj(MenuMakeJikaForFlat, Name, Fields.OptHeijyun);
      PermissionChecker.SetObjFunc_withReNameObj(MenuMakeJikaAll, Name, Fields.OptHeijyun);
      // Making Baik records needs both functions granted.
      PermissionChecker.SetObjFunc(MenuMakeBaik.Name, Fields.fcMBaik, Fields.OptJyuchuu);
      PermissionChecker.SetObjFunc(MenuCheckRireki.Name, Fields.OptRireki);
      PermissionChecker.SetObjFunc(MenuDoMent.Name, Fields.OptProj);
    }
    /// <summary>
    /// SQLのwhere句を作成します。
    /// </summary>
    /// <param name="Dh">対象データハンドラ</param>
    /// <returns>作成したwhere句を返します。</returns>
    public override string MakeFilter(DataHouseControl Dh) {
      // Builds a where fragment from the PROJONLY buttons and the two stock checkboxes, then joins
      // it with the base filter. Each part is wrapped in parentheses before the next join, so an
      // or inside a part cannot bind to a neighbouring and.
      string whereSql = "";
      string whereSqlM = "";
      string whereSqlNo = "";
      string whereSqlMNo = "";

      // PROJONLY is treated as values 0 to 3. ProjOnly matches (1,3), NotOnly matches (0,2),
      // NotMent matches (2,3). NotMent narrows whichever of the other two is checked, and the
      // results are combined with BetweenOr.
      if (BtnProjOnly.Checked || BtnNotOnly.Checked || BtnNotMent.Checked) {
        if (BtnProjOnly.Checked) {
          whereSqlM = " h.PROJONLY in (1,3)";
        }
        if (BtnNotOnly.Checked) {
          whereSqlNo = " h.PROJONLY in (0,2)";
        }
        if (BtnNotMent.Checked) {
          whereSqlMNo = " h.PROJONLY in (2,3)";
        }
        // Example: with ProjOnly and NotMent checked, whereSqlM becomes "(h.PROJONLY in (1,3) and
        // h.PROJONLY in (2,3))", which lets only 3 through. Adding NotOnly also lets 2 through.
        // With NotMent alone the condition is just in (2,3).
        if (BtnNotMent.Checked) {
          if (BtnProjOnly.Checked || BtnNotOnly.Checked) {
            if (BtnProjOnly.Checked) {
              whereSqlM = SqlHelper.BetweenAnd(whereSqlM, whereSqlMNo);
              if (TextExtensions.isNotNull(whereSqlM)) {
                whereSqlM = "(" + whereSqlM + ")";
              }
            }
            if (BtnNotOnly.Checked) {
              whereSqlNo = SqlHelper.BetweenAnd(whereSqlNo, whereSqlMNo);
              if (TextExtensions.isNotNull(whereSqlNo)) {
                whereSqlNo = "(" + whereSqlNo + ")";
              }
            }
            whereSql = SqlHelper.BetweenOr(whereSqlM, whereSqlNo);
          } else {
            whereSql = whereSqlMNo;
          }
        } else {
          // Without NotMent, ProjOnly and NotOnly together give (1,3) or (0,2), which admits every
          // one of the four values.
          whereSql = SqlHelper.BetweenOr(whereSqlM, whereSqlNo);
        }
      }
      if (TextExtensions.isNotNull(whereSql)) {
        whereSql = "(" + whereSql + ")";
      }

      // Selects rows counted in STDCOUNT but not in EMACOUNT whose ZAIKMIN is above MINZAIK.
      // 999999999999999 is the value BtnSetLargZaik_Click and BtnSetFMRPParam_Click write into
      // ZAIKMIN, so rows already processed drop out of this filter.
      if (cBxSelectLargeZaik.Checked) {
        whereSql = SqlHelper.PlusAnd(whereSql) + " (i.STDCOUNT>0 and i.EMACOUNT=0 and i.ZAIKMIN>i.MINZAIK and i.ZAIKMIN<999999999999999)";
      }
      // Applied only when the threshold parses above zero. With the designer default of "3", only
      // rows with EMACOUNT>=3 are kept.
      if (cBxSelectSmallZaik.Checked && UiMessages.ConvD(EdtSelectEmaCount.Text) > 0) {
        whereSql = SqlHelper.PlusAnd(whereSql) + " (i.EMACOUNT>=" + SqlHelper.ParenthesizeNumber(UiMessages.ConvD(EdtSelectEmaCount.Text)) + ")";
      }
      if (TextExtensions.isNotNull(whereSql)) {
        whereSql = "(" + whereSql + ")";
      }
      // The form's own conditions come first and are joined to the base filter last.
      whereSql = SqlHelper.BetweenAnd(whereSql, base.MakeFilter(Dh));
      return whereSql;
    }
    /// <summary>
    /// Copies search-strip state from one grid's toolstrip to the other's. EditValString is a
    /// comma-separated list of "source:target" field-name pairs. Every grid column header is then
    /// added as a mapping to itself, so a pair from the string wins over a header of the same name.
    /// </summary>
    private void CopyGridToGrid(ToolStrip tools1, ToolStrip tools2, EnhancedGrid lrc, DataHouseControl Dh1, DataHouseControl Dh2, string EditValString = null) {
      Dictionary<string, string> dic = new Dictionary<string, string>();

      // Each comma-separated entry is split at ":". The text before it becomes the key and the
      // remainder left in szJoinzi becomes the value. When a key appears twice, the first entry is
      // kept.
      while (EditValString.isNotNull()) {
        string szJoinzi = UiMessages.CutStr(",", ref EditValString);
        string szName = UiMessages.CutStr(":", ref szJoinzi);
        if (!dic.ContainsKey(szName)) {
          dic.Add(szName, szJoinzi);
        }
      }
      foreach (System.Windows.Forms.DataGridViewColumn dc in lrc.Columns) {
        if (!dic.ContainsKey(dc.HeaderText)) {
          dic.Add(dc.HeaderText, dc.HeaderText);
        }
      }
      Boolean setFiled = false;
      // For each source item, the first target item with the same Name is handled, and every
      // branch then breaks out of the inner loop. EditVal and ComboOpe are copied only once an
      // EditField has produced a non-empty mapped name, so EditField must come before them in
      // tools1.
      foreach (Object o1 in tools1.Items) {
        foreach (Object o2 in tools2.Items) {
          ToolStripItem w1 = (ToolStripItem)o1;
          ToolStripItem w2 = (ToolStripItem)o2;
          if (w1.Name == w2.Name) {
            if (w1 is MacroButton) {
              ((MacroButton)w2).Checked = ((MacroButton)w1).Checked;
              break;
            } else if (w1.Name == "EditField") {
              var w11 = ((ToolStripTextBox)w1).Text;
              if (!dic.ContainsKey(w11)) {
                break;
              }
              var w22 = dic[w11];
              ((ToolStripTextBox)w2).Text = w22;
              if (TextExtensions.isNotNull(w22)) {
                setFiled = true;
              }
              break;
            } else if (w1.Name == "EditVal") {
              if (!setFiled) {
                break;
              }
              if (Dh1.BtnQuick.Checked) {
                break;
              }
              if (Dh2.EditVal.ParentStrip.isNull()) {
                Dh2.EditVal.SetEdt(Dh1, Dh2.EditVal._Text);
              }
              Dh2.EditVal._isCombo = Dh1.EditVal._isCombo;
              Dh2.EditVal._Text = Dh1.EditVal._Text;
              break;
            } else if (w1.Name == "ComboOpe") {
              if (!setFiled) {
                break;
              }
              ((TToolStripComboBox)w2).SelectedIndex =
              ((TToolStripComboBox)w1).SelectedIndex;
              break;
            } else {
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// データ取得後に呼ばれます。
    /// </summary>
    /// <param name="Dh">対象データハンドラ</param>
    public override void AfterGetData(DataHouseControl Dh) {
      // Nothing is done until both grids exist and the form has finished loading. It also returns
      // at once while Mada is set; EachCheckAfterBefCmtDelete sets Mada to true while it refreshes
      // grids itself.
      if ((MainDh == null) || (SubDh == null) || Mada || FirstShown) {
        return;
      }
      // Every other call is skipped: this call finds the flag set by the previous call, clears it,
      // and does no work.
      if (FlagBeforeCommit) {
        //コミット前でのコールはスキップする。
        FlagBeforeCommit = false;
        return;
      }

      //再抽出時の再帰呼び出し抑止策
      FlagBeforeCommit = true;

      string orderBySql = "";

      // Re-fetches SubDh with MainDh's active where clause, so the item grid shows the same codes
      // as the head grid. The head grid's order is reused only when there is no "saiki" select, no
      // sort chosen in the combo and no group-by on the target grid. The search strip is then
      // mirrored using the mapping text from message 44175.
      if (Dh == MainDh) {
        if (TextExtensions.Pos(MainDh.SelectActStr, "saiki", false) < 0 && TextExtensions.isNull(ActiveDh.CmbSort.Text) && TextExtensions.isNull(SubDh.GroupByOrgStr)) {
          orderBySql = MainDh.OrderByActStr;
        }
        SubDh.GetData(SubDh.SelectOrgStr, SubDh.FromOrgStr, MainDh.WhereActStr, orderBySql, true, null, true);
        string sym = MessageTranslator.TransMsg(44175);
        CopyGridToGrid(MainDh.SearchStrip, SubDh.SearchStrip, (EnhancedGrid)SubDh.Grid, MainDh, SubDh, sym);
      } else {
        // The reverse direction: the head grid is re-fetched with the item grid's where clause,
        // and the strip is mirrored with the mapping text from message 44176.
        if (TextExtensions.Pos(SubDh.SelectActStr, "saiki", false) < 0 && TextExtensions.isNull(ActiveDh.CmbSort.Text) && TextExtensions.isNull(MainDh.GroupByOrgStr)) {
          orderBySql = SubDh.OrderByActStr;
        }
        MainDh.GetData(MainDh.SelectOrgStr, MainDh.FromOrgStr, SubDh.WhereActStr, orderBySql, true, null, true);

        string sys = MessageTranslator.TransMsg(44176);
        CopyGridToGrid(SubDh.SearchStrip, MainDh.SearchStrip, (EnhancedGrid)MainDh.Grid, SubDh, MainDh, sys);
      }
    }

    #endregion
    #region "MenuStrip Click処理"
    /// <summary>
    /// 在庫データ作成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MenuMakeZaik_Click(object sender, EventArgs e) {
      // Works on the item grid's filter, so the item tab is brought to the front and the user sees
      // the rows that will be used.
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      Int32 nCnt = 0;

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34356))) {
        return;
      }

      // Checked after the confirmation: an empty item grid means the filter matches nothing, and
      // the inserts are not run.
      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      try {
        UiMessages.MouseH();
        // The item grid's current search conditions become an and-prefixed fragment that is
        // appended to both inserts.
        string whereAct = SqlHelper.AndPlus(SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked));

        // Adds a stock row for every filtered item with no stock row yet for its CODE and HOKAN,
        // skipping NOKANRI 9. Heads with DOFUKUSUU 0 to 2 take GENKA from the head's MAINBUMO. The
        // second insert covers DOFUKUSUU 3 to 5 and uses the item's BUMO instead. The group by
        // keeps the extra joins from producing duplicate rows.
        nCnt = SqlHelper.ExeSQL_for_InsertWithUserSql("Insert Into " + AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ") " +
            "Select i.CODE,i.HOKAN,h.MAINBUMO" + SqlHelper.DateUserVal(false) + " " +
            "from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i " +
            "left join " + AppStartup.ZaikTbl + " z on i.CODE=z.CODE and i.HOKAN=z.HOKAN  " +
            "left join " + AppStartup.SectTbl + " b on i.BUMO=b.BUMO " +
            "left join " + AppStartup.SectTbl + " v on i.VENDOR=v.BUMO " +
            "left join " + AppStartup.SectTbl + " s3 on i.HOKAN=s3.BUMO " +
            "left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO=s4.BUMO " +
            "where " + SqlHelper.IsNull("z.CODE") + "and i.CODE=h.CODE and h.DOFUKUSUU in(0,1,2)" +
            "and " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9") + " " + whereAct +
            " Group by i.CODE,i.HOKAN,h.MAINBUMO");

        // nCnt adds up the rows inserted by both statements. Example: 4 rows from the first insert
        // and 2 from the second report 6.
        nCnt += SqlHelper.ExeSQL_for_InsertWithUserSql("Insert Into " + AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ") " +
            "Select i.CODE,i.HOKAN,i.BUMO" + SqlHelper.DateUserVal(false) + " " +
            "from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i " +
            "left join " + AppStartup.ZaikTbl + " z on i.CODE=z.CODE and i.HOKAN=z.HOKAN  " +
            "left join " + AppStartup.SectTbl + " b on i.BUMO=b.BUMO " +
            "left join " + AppStartup.SectTbl + " v on i.VENDOR=v.BUMO " +
            "left join " + AppStartup.SectTbl + " s3 on i.HOKAN=s3.BUMO " +
            "left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO=s4.BUMO " +
            "where " + SqlHelper.IsNull("z.CODE") + "and i.CODE=h.CODE and h.DOFUKUSUU in(3,4,5)" +
            "and " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9") + " " + whereAct +
            " Group by i.CODE,i.HOKAN,i.BUMO");

        if (nCnt == 0) {
          UiMessages.MsgS(MessageTranslator.TransMsg(1552));
          return;
        } else {
          UiMessages.MsgS(nCnt.ToString() + MessageTranslator.TransMsg(1553));
        }
      } finally {
        UiMessages.MouseD();
      }
    }
    /// <summary>
    /// Shared by the six Tank submenus. Each passes its designer Tag (0, 2, 4, 6, 8 or 9) to
    /// AddTank as an int. An open TankForm is redrawn only when rows were added.
    /// </summary>
    private void MenuMakeTankForSlip_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      if (MasterChecker.AddTank(SqlHelper.AndPlus(SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked)),
                  UiMessages.ConvI(((MacroMenuItem)sender).Tag)) > 0) {
        if ((TankForm.Instance != null) && TankForm.Instance.Visible) {
          TankForm.Instance.Redisplay(0);
        }
      }
    }
    /// <summary>
    /// Runs AddForStime over the item grid's filter, then redraws an open JikaForm if anything was
    /// added. There is no confirmation step.
    /// </summary>
    private void MenuMakeJikaForStime_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34462));
        return;
      }

      if (MasterChecker.AddForStime(SqlHelper.AndPlus(SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked))) > 0) {
        if ((JikaForm.Instance != null) && JikaForm.Instance.Visible) {
          JikaForm.Instance.Redisplay(0);
        }
      }
    }
    /// <summary>
    /// Same as the Stime variant but calls AddForStimeKout.
    /// </summary>
    private void MenuMakeJikaForStimeKout_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34462));
        return;
      }

      if (MasterChecker.AddForStimeKout(SqlHelper.AndPlus(SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked))) > 0) {
        if ((JikaForm.Instance != null) && JikaForm.Instance.Visible) {
          JikaForm.Instance.Redisplay(0);
        }
      }
    }
    /// <summary>
    /// 工程表から工期を集計して品目に反映する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void MenuKoukiSyukeiiClick(object sender, EventArgs e) {
      // Recomputes each item's KOUKI and TANIKOUKI from the work rows linked through its JCODE
      // route, then raises DKAKU and KAKU to at least KOUKI+KOUKI2. The first query only reads
      // data: it logs, code by code, the values before (MAE columns) and after the change. Both
      // updates then run in one transaction.
      ItemTable item = new ItemTable();
      DataRowEditor work = new DataRowEditor();
      int count = 0;

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(35825))) {
        return;
      }

      try {
        string selectSql = "select tes.CODE,tes.NAME,tes.MAEKOUKI,tes.KOUKI,tes.MAETANIKOUKI,tes.TANIKOUKI,tes.MAEDKAKU, " +
            SqlHelper.SQL.Case("case", "when tes.DKAKU<tes.KOUKI+i.KOUKI2 then tes.KOUKI+i.KOUKI2 else tes.DKAKU end", "") + " as DKAKU,tes.MAEKAKU, " +
            SqlHelper.SQL.Case("case", "when tes.KAKU<tes.KOUKI+i.KOUKI2 Then tes.KOUKI+i.KOUKI2 else tes.KAKU end", "") + " as KAKU " +
            "from " + AppStartup.ItemTbl + " i," +
            "(select i.CODE,h.NAME,i.KOUKI as MAEKOUKI,sum(w.KOUKI + w.LEAD) as KOUKI,i.TANIKOUKI as MAETANIKOUKI,sum(w.TANIKOUKI) as TANIKOUKI,i.DKAKU as MAEDKAKU, " +
            SqlHelper.SQL.Case("case", "when i.DKAKU<i.KOUKI+i.KOUKI2 Then i.KOUKI+i.KOUKI2 else i.DKAKU end", "") + " as DKAKU,i.KAKU as MAEKAKU, " +
            SqlHelper.SQL.Case("case", "when i.KAKU<i.KOUKI+KOUKI2 Then i.KOUKI+KOUKI2 else i.KAKU end", "") + " as KAKU " +
            "from " + AppStartup.ItemTbl + " i " +
            "left join " + AppStartup.HeadTbl + " h on i.CODE = h.CODE " +
            "left join " + AppStartup.KoutTbl + " k on i.JCODE = k.JCODE " +
            "left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE " +
            "where " + SqlHelper.IsNotNull("w.WCODE") + " and h.CODE = i.CODE and i.JCODE = k.JCODE " +
            "Group by i.CODE,h.NAME,i.KOUKI,i.TANIKOUKI,i.DKAKU,i.KAKU,i.KOUKI2) tes " +
            "where (tes.MAEKOUKI != tes.KOUKI or tes.MAETANIKOUKI != tes.TANIKOUKI or tes.MAEDKAKU != tes.DKAKU or tes.MAEKAKU != tes.KAKU) " +
            "and (exists ( select * from " + AppStartup.KoutTbl + " k where i.JCODE = k.JCODE )) " +
            "or (" + SqlHelper.IsNotNull("i.JCODE") + " and i.DKAKU<i.KOUKI+i.KOUKI2 or i.KAKU<i.KOUKI+KOUKI2) " +
            "Group by tes.CODE,tes.NAME,tes.KOUKI,tes.TANIKOUKI,tes.DKAKU,tes.KAKU,tes.MAEKOUKI,tes.MAETANIKOUKI,tes.MAEDKAKU,tes.MAEKAKU,i.KOUKI2 " +
            "order by CODE";
        // The log loop runs only when the preview returned a row with a code. Otherwise the
        // updates still run.
        item.GetSQL(selectSql, false, null);
        if (item.Code.isNotNull()) {
          do {
            AppStartup.Log.Write(1, MessageTranslator.TransMsg(118) + item.Code + MessageTranslator.TransMsg(149) + item.Name + "\r\n\r\n" +
                MessageTranslator.TransMsg(42187) +
                MessageTranslator.TransMsg(42188) + item.GetVal("MAEDKAKU")?.ToString() +
                MessageTranslator.TransMsg(42189) + item.GetVal("MAEKAKU")?.ToString() +
                MessageTranslator.TransMsg(42190) + item.GetVal("MAEKOUKI")?.ToString() +
                MessageTranslator.TransMsg(42191) + item.GetVal("MAETANIKOUKI")?.ToString() + "\r\n" +
                MessageTranslator.TransMsg(42192) +
                MessageTranslator.TransMsg(42188) + item.GetVal("DKAKU")?.ToString() +
                MessageTranslator.TransMsg(42189) + item.GetVal("KAKU")?.ToString() +
                MessageTranslator.TransMsg(42190) + item.PeriodCode.ToString() +
                MessageTranslator.TransMsg(42191) + item.TaniKouki.ToString(), true);
          } while (item.Next());
        }

        // Locks every item code that has a JCODE with a matching route row before updating.
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(43764), true);
        SqlHelper.LockWithSQLStr("CODE in(Select distinct i.CODE From " + AppStartup.ItemTbl + " i Where " + SqlHelper.IsNotNull("i.JCODE") +
            " and Exists(Select * From " + AppStartup.KoutTbl + " k Where i.JCODE=k.JCODE))", true);

        // KOUKI becomes the sum of w.KOUKI+w.LEAD, and TANIKOUKI the sum of w.TANIKOUKI, over the
        // route's work rows with a matching CODE and VENDOR. Only items whose JCODE has a route
        // row are updated. The count from this statement decides whether the grid is redrawn.
        count = SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set " +
            "KOUKI =( select sum(w.KOUKI + w.LEAD) from " + AppStartup.ItemTbl + " i " +
            "left join " + AppStartup.KoutTbl + " k on i.JCODE = k.JCODE " +
            "left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE " +
            "where " + SqlHelper.IsNotNull("w.WCODE") + " and " + AppStartup.ItemTbl + ".CODE=i.CODE and " + AppStartup.ItemTbl + ".VENDOR = i.VENDOR  " +
            "Group by i.CODE,i.VENDOR ), " +
            "TANIKOUKI = ( select sum(w.TANIKOUKI) from " + AppStartup.ItemTbl + " i " +
            "left join " + AppStartup.KoutTbl + " k on i.JCODE = k.JCODE " +
            "left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE " +
            "where " + SqlHelper.IsNotNull("w.WCODE") + " and " + AppStartup.ItemTbl + ".CODE=i.CODE and " + AppStartup.ItemTbl + ".VENDOR = i.VENDOR " +
            "Group by i.CODE,i.VENDOR ) " + SqlHelper.SetInputDate(false) +
            " where exists (  select * from " + AppStartup.KoutTbl + " k where " + AppStartup.ItemTbl + ".JCODE = k.JCODE  ) ");

        // Runs after KOUKI is updated, so it compares against the new value. Example: KOUKI 5,
        // KOUKI2 2, DKAKU 4 gives DKAKU 7, while DKAKU 10 stays 10. This statement's row count is
        // not kept.
        SqlHelper.ExeSQLNoInputDate("update " + AppStartup.ItemTbl + " set " +
            "DKAKU=" + SqlHelper.SQL.Case("case", "when DKAKU<KOUKI+KOUKI2 then KOUKI+KOUKI2 else DKAKU end", "") +
            ",KAKU= " + SqlHelper.SQL.Case("case", "when KAKU<KOUKI+KOUKI2 then KOUKI+KOUKI2 else KAKU end", "") +
            " where " + SqlHelper.IsNotNull("JCODE") + " and ((KAKU < KOUKI+KOUKI2) or (DKAKU < KOUKI + KOUKI2)) ");

        SqlHelper.EndTrans(MessageTranslator.TransMsg(43764));

        if (count > 0) {
          Redisplay(0);
        }
        UiMessages.MsgS(MessageTranslator.TransMsg(688));
      } catch (Exception ex) {
        // After rolling back, the first row of the route/work join is read. A row with a JCODE but
        // no matching work code triggers an extra message.
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(43764), ex);
        if (work.GetSQL("select i.JCODE,w.WCODE from " + AppStartup.KoutTbl + " k " +
            "left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE " +
            "left join " + AppStartup.ItemTbl + " i on i.JCODE = k.JCODE order by w.WCODE asc", false, null) &&
            work.JCode.isNotNull() && work.WCode.isNull()) {
          UiMessages.MsgS(MessageTranslator.TransMsg(43517));
        }
      }
    }
    /// <summary>
    /// Runs AddForFlat over the item grid's filter and redraws an open JikaForm when anything was
    /// added.
    /// </summary>
    private void MenuMakeJikaForFlat_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34462));
        return;
      }

      if (MasterChecker.AddForFlat(SqlHelper.AndPlus(SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked))) > 0) {
        if ((JikaForm.Instance != null) && JikaForm.Instance.Visible) {
          JikaForm.Instance.Redisplay(0);
        }
      }
    }
    /// <summary>
    /// The end message is shown even when AddAll added nothing; the only exits before it are a
    /// declined confirmation or an empty grid.
    /// </summary>
    private void MenuMakeJikaAll_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33455) + "\r\n" + MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34462));
        return;
      }
      if (MasterChecker.AddAll(SqlHelper.AndPlus(SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked))) > 0) {
        if ((JikaForm.Instance != null) && JikaForm.Instance.Visible) {
          JikaForm.Instance.Redisplay(0);
        }
      }
      UiMessages.MsgEnd(AppGlobals.EndMsg);
    }
    /// <summary>
    /// Runs AddProdBaik over the item grid's filter and redraws an open BaikForm when rows were
    /// added.
    /// </summary>
    private void MenuMakeBaik_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      if (MasterChecker.AddProdBaik(SqlHelper.AndPlus(SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked))) > 0) {
        if ((BaikForm.Instance != null) && BaikForm.Instance.Visible) {
          BaikForm.Instance.Redisplay(0);
        }
      }
    }
    /// <summary>
    /// 部品表から作成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MenuMakeItemFromPrts_Click(object sender, EventArgs e) {
      // Makes sure every code named in the parts table, whether as parent CODE or as child KCODE,
      // has a head row and then an item row. The union removes duplicates. The summary in the
      // finally block reports both steps, with an empty text for any step that did not run.
      Int32 nCnt;
      string strMes1 = "";
      string strMes2 = "";
      HeadRecordTable head;
      ItemTable item;
      PrtsTable prts;
      TItemRc itemRc = default(TItemRc);
      THeadRc headRc = default(THeadRc);

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(9520))) {
        return;
      }

      head = new HeadRecordTable();
      head.Open();
      item = new ItemTable();
      item.Open();
      prts = new PrtsTable();
      try {
        UiMessages.MouseH();

        // Codes missing from the head table each get a head row carrying the fixed name from
        // message 9521.
        if (prts.GetSQL(
            SqlHelper.MakeUnionSQLStr("Union", new[] {
            "Select CODE From " + AppStartup.PrtsTbl + " p Where not Exists(select p.CODE From " + AppStartup.HeadTbl + " i Where p.CODE=i.CODE)",
            "Select KCODE as CODE From " + AppStartup.PrtsTbl + " p Where not Exists(select KCODE From " + AppStartup.HeadTbl + " i Where KCODE=i.CODE)" }, ""), false, null)) {
          nCnt = 0;
          do {
            headRc.Clear();
            headRc.Code = prts.Code;
            headRc.Name = MessageTranslator.TransMsg(9521);
            head.Insert(headRc, TDMode.err, true, false);
            nCnt++;
          } while (prts.Next());
          // The head grid is re-fetched after the head inserts, and the item grid after the item
          // inserts.
          MainDh.GetSiboriData(true, null);
          strMes1 = nCnt.ToString() + MessageTranslator.TransMsg(1553);
        } else {
          strMes1 = MessageTranslator.TransMsg(1552);
        }

        // Runs after the head inserts, so it finds codes that still lack an item row.
        if (prts.GetSQL(
            SqlHelper.MakeUnionSQLStr("Union", new[] {
            "Select CODE From " + AppStartup.PrtsTbl + " p Where not Exists(select p.CODE From " + AppStartup.ItemTbl + " i Where p.CODE=i.CODE)",
            "Select KCODE as CODE From " + AppStartup.PrtsTbl + " p Where not Exists(select KCODE From " + AppStartup.ItemTbl + " i Where KCODE=i.CODE)" }, ""), false, null)) {
          nCnt = 0;
          do {
            itemRc.Clear();
            itemRc.Code = prts.Code;
            item.Insert(itemRc, TDMode.err, true, false);
            nCnt++;
          } while (prts.Next());
          SubDh.GetSiboriData(true, null);
          strMes2 = nCnt.ToString() + MessageTranslator.TransMsg(1553);
        } else {
          strMes2 = MessageTranslator.TransMsg(1552);
        }
      } finally {
        UiMessages.MouseD();
        prts.Free();
        item.Free();
        UiMessages.MsgS(MessageTranslator.TransMsg(26776) + " : " + strMes1 + "\r\n" + MessageTranslator.TransMsg(31933) + " : " + strMes2);
      }
    }
    /// <summary>
    /// 履歴変更チェック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eq"></param>
    private void MenuCheckRireki_Click(object sender, EventArgs eq) {
      // Finds parent heads with DORIREKIOYA=0 whose child in the parts table has DORIREKIKO 1 or
      // 2, and writes each pair to the log. It only reads; it changes no data.
      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34463) + "\r\n\r\n" + MessageTranslator.TransMsg(34464))) {
        return;
      }

      ItemTable item;
      item = new ItemTable();
      try {
        UiMessages.MouseH();
        int iCount;
        // Counts first, so a second confirmation can show how many pairs will be logged.
        iCount = SqlHelper.GetInt("Select Count(h.CODE) from " + AppStartup.HeadTbl + " h," + AppStartup.HeadTbl + " k," + AppStartup.PrtsTbl + " p  where h.DORIREKIOYA=0 and h.CODE=p.CODE and p.KCODE=k.CODE and (k.DORIREKIKO in(1,2))");
        if (iCount == 0) {
          UiMessages.MsgS(AppGlobals.NoTarget);
          return;
        }
        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(1753) + iCount.ToString() + "\r\n" + MessageTranslator.TransMsg(14955))) {
          return;
        }

        // The count above was positive, so the do loop can assume at least one row.
        item.GetSQL("Select h.CODE,h.NAME,h.DORIREKIOYA,k.CODE,k.NAME,k.DORIREKIKO from " + AppStartup.HeadTbl + " h," + AppStartup.HeadTbl + " k," + AppStartup.PrtsTbl + " p  where h.DORIREKIOYA=0 and h.CODE=p.CODE and p.KCODE=k.CODE and (k.DORIREKIKO in(1,2))", false, null);
        do {
          string strMes = item.GetVal(0).ToString();
          // Columns 0 to 5 are joined with " , ", and a wider separator goes before column 3 (the
          // child code). Example: "P1 , Parent , 0 ,    C1 , Child , 1".
          for (int iii = 1; iii <= 5; iii++) {
            string szKugiri;
            if (iii == 3) {
              szKugiri = " ,    ";
            } else {
              szKugiri = " , ";
            }
            strMes = strMes + szKugiri + item.GetVal(iii).ToString();
          }
          AppStartup.Log.Write(1, MessageTranslator.TransMsg(1755) + strMes, true);
        } while (item.Next());

        UiMessages.MsgS(MessageTranslator.TransMsg(14956) + iCount.ToString());

        item.Free();
      } finally {
        UiMessages.MouseD();
      }
    }
    /// <summary>
    /// 部門の再設定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MenuReSetBumo_Click(object sender, EventArgs e) {
      // For each filtered item whose head has DOFUKUSUU=0, re-derives the bumo through
      // MasterChecker.MentBumo. Each row gets its own transaction and lock. Rows finished before a
      // failure stay committed, and the catch rolls back only the transaction still open.
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(20096) + "\r\n" + MessageTranslator.TransMsg(20097) + "\r\n" +
          MessageTranslator.TransMsg(34465) + "\r\n" + MessageTranslator.TransMsg(10815) + "\r\n\r\n" + MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      ItemTable item = new ItemTable();
      try {
        UiMessages.MouseH();
        string whereAct = SqlHelper.AndPlus(SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked));
        if (item.GetSQL("select i.CODE,i.BUMO from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=h.CODE and h.DOFUKUSUU=0 " + whereAct, false, null)) {
          do {
            SqlHelper.BeginTrans(MessageTranslator.TransMsg(13378), true);
            SqlHelper.LockWithCode(item.Code, true);
            if (!MasterChecker.MentBumo(item.Code, null, item.Bumo, AppStartup.ItemTbl, null)) {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(34467));
            }
            SqlHelper.EndTrans(MessageTranslator.TransMsg(13378));
          } while (item.Next());
        }
        UiMessages.MsgS(AppGlobals.EndMsg);
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(13378), ex);
      } finally {
        item.Free();
        UiMessages.MouseD();
      }
    }
    /// <summary>
    /// PROJONLYの区分を下げる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LowerMent_Click(object sender, EventArgs e) {
      // Lowers PROJONLY by 2 for every head in the head grid's filter: MenuDoMentNotOnly turns 2
      // into 0, MenuDoMentProjOnly turns 3 into 1. It first refuses if any filtered head holds
      // another value or null, so a mixed selection is never partly changed.
      if (TabCntMain.SelectedTab != TabMain) {
        TabCntMain.SelectedTab = TabMain;
      }

      if (MainDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34468));
        return;
      }

      string whereAct;
      string errMsg;
      string confirmMsg;
      int projOnly;
      if ((MacroMenuItem)sender == MenuDoMentNotOnly) {
        projOnly = 2;
        errMsg = MessageTranslator.TransMsg(34469);
        confirmMsg = MessageTranslator.TransMsg(34470);
      } else {
        projOnly = 3;
        errMsg = MessageTranslator.TransMsg(34471);
        confirmMsg = MessageTranslator.TransMsg(34472);
      }

      whereAct = SqlHelper.AndPlus(MainDh.SiboriWhereBun(MainDh.SearchPanel, MainDh.SearchPanel.BtnDo.Checked, MainDh.SearchPanel.BtnAnd.Checked));
      // The alias text held in MainDh.Betumei is removed, because the count, lock and update below
      // run on the head table without that alias.
      whereAct = whereAct.Replace(MainDh.Betumei, "");

      if (SqlHelper.GetInt("select count(CODE) from " + AppStartup.HeadTbl + " where " +
          AppStartup.LedgerDb.NotEqOrNull("PROJONLY", UiMessages.IntToStr(projOnly)) + " " + whereAct) > 0) {
        UiMessages.MsgS(errMsg);
        return;
      }

      if (!UiMessages.MsgDlg(confirmMsg)) {
        return;
      }

      try {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(34482), true);
        // Locks exactly the rows the update will touch before changing them.
        SqlHelper.LockWithSQLStr("PROJONLY=" + UiMessages.IntToStr(projOnly) + " " + whereAct, true);
        SqlHelper.ExeSQL("update " + AppStartup.HeadTbl + " set PROJONLY=PROJONLY-2" + SqlHelper.SetInputDate(false) +
            " where PROJONLY=" + UiMessages.IntToStr(projOnly) + " " + whereAct);
        SqlHelper.EndTrans(MessageTranslator.TransMsg(34482));
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(34482), ex);
      }
      // Runs whether the update committed or was rolled back, so the grid shows what is stored.
      Redisplay(0);
    }
    /// <summary>
    /// 品目の無いヘッダから品目を作成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MenuMakeItem_Click(object sender, EventArgs e) {
      // Inserts an item row for each head code that has none, with BUMO taken from the head's
      // MAINBUMO. The result message and the redraw are in the finally block, so they run after
      // the insert whether or not it succeeded.
      int nCnt = 0;
      try {
        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34901))) {
          return;
        }
        UiMessages.MouseH();
        nCnt = SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.ItemTbl + " (CODE,BUMO" + SqlHelper.DateUserStr(false) + ") " +
            "select distinct h.CODE,h.MAINBUMO" + SqlHelper.DateUserVal(false) + " from " + AppStartup.HeadTbl + " h " +
            "where not Exists(select CODE from " + AppStartup.ItemTbl + " where CODE=h.CODE)");
      } finally {
        UiMessages.MouseD();
        if (nCnt == 0) {
          UiMessages.MsgS(MessageTranslator.TransMsg(1552));
        } else {
          Redisplay(0);
          UiMessages.MsgS(nCnt.ToString() + MessageTranslator.TransMsg(1553));
        }
      }
    }
    /// <summary>
    /// Dh_Copy_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void Dh_Copy_Click(object sender, EventArgs e) {
      // A pending edit on the active row is settled through GridState first; if it returns false,
      // the copy stops.
      if (TextExtensions.In(ActiveDh.Database.DbState, DataRowState.Added, DataRowState.Modified)) {
        if (!ClickInvoker.GridState(ActiveDh)) {
          return;
        }
      }
      CopyMotoCode = "";
      // Only a head copy records its source code. EachCheckNewRecord later reads CopyMotoCode to
      // copy that head's item rows to the new code.
      if (ActiveDh == MainDh) {
        CopyMotoCode = MainDh.Database.ToDisplayString(
            MainDh.Database.Table.Rows[MainDh.Database.CurrentIndex]["CODE"],
            AppGlobals.TFieldType.ftString);
      }
      base.Dh_Copy_Click(sender, e);
    }
    /// <summary>
    /// Empty override, so the base handler does not run on this form.
    /// </summary>
    public override void On_DebBtn_Click(object sender, EventArgs e) {
    }
    /// <summary>
    /// 一時書込み可の状態を品目側の各タブへ反映する
    /// </summary>
    public override void On_MenuTempCanWrite_Click(object sender, EventArgs e) {
      // When one of the item-side grids becomes temporarily writable, the same read-only state is
      // copied to the other two, and their add and delete buttons follow. A change made on the
      // head grid is left to the base.
      base.On_MenuTempCanWrite_Click(sender, e);

      if ((ActiveDh != SubDh) && (ActiveDh != Item1Dh) && (ActiveDh != Item2Dh)) {
        return;
      }
      foreach (DataHouseControl dh in new[] { SubDh, Item1Dh, Item2Dh }) {
        if (dh == ActiveDh) {
          continue;
        }
        dh.CurrentReadOnly = ActiveDh.CurrentReadOnly;
        dh.SetReadOnlyAndColor(ThisFunc);
        dh.nvAdd.Enabled = !dh.ReadOnlyGrid && !dh.CurrentReadOnly;
        dh.nvDel.Enabled = !dh.ReadOnlyGrid && !dh.CurrentReadOnly;
      }
    }
    #endregion
    #region "ユーザフォーム基本関連の処理"
    /// <summary>
    /// Keeps the current filter states so that ReSetBtnsChecked can bring them back. When called
    /// from a click, btn has already flipped, so it is flipped back for the snapshot and then
    /// flipped again. The stored value is therefore its state before the click.
    /// </summary>
    public override void SetOrgBtnsChecked(DataHouseControl dh, Object btn, bool OnClick) {
      base.SetOrgBtnsChecked(dh, btn, OnClick);

      //前のフォーム状態を引き継ぐためのバックアップ
      if (OnClick && (btn is MacroButton)) {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
      OrgBtnProjOnlyChecked = BtnProjOnly.Checked;
      OrgBtnNotMentChecked = BtnNotMent.Checked;
      OrgBtnNotOnlyChecked = BtnNotOnly.Checked;
      OrgCBxSelectSmallZaikChecked = cBxSelectSmallZaik.Checked;
      OrgCBxSelectLargeZaikChecked = cBxSelectLargeZaik.Checked;
      if (OnClick && (btn is MacroButton)) {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
    }
    /// <summary>
    /// Puts the five filter controls back from the snapshot taken in SetOrgBtnsChecked.
    /// </summary>
    public override void ReSetBtnsChecked() {
      base.ReSetBtnsChecked();

      BtnProjOnly.Checked = OrgBtnProjOnlyChecked;
      BtnNotMent.Checked = OrgBtnNotMentChecked;
      BtnNotOnly.Checked = OrgBtnNotOnlyChecked;
      cBxSelectSmallZaik.Checked = OrgCBxSelectSmallZaikChecked;
      cBxSelectLargeZaik.Checked = OrgCBxSelectLargeZaikChecked;
    }
    /// <summary>
    /// A null MyDh falls back to ActiveDh. When the trigger is that grid's BtnAll or BtnDo, or a
    /// string containing "LinkSQL", all five filter controls are cleared, so those searches are not
    /// narrowed by an old PROJONLY or stock filter.
    /// </summary>
    public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null) {
      DataHouseControl myDh;
      if (MyDh.isNull()) {
        myDh = ActiveDh;
      } else {
        myDh = MyDh;
      }
      base.MentBtnsChecked(obj, SelectChecked, OnClick, myDh);

      MacroButton menuItem = null;
      if (obj is MacroButton) {
        menuItem = (MacroButton)obj;
      }
      bool FLsqLnk = false;
      if ((obj is string) && UiMessages.ConvS(obj).Contains("LinkSQL")) {
        FLsqLnk = true;
      }

      if (((menuItem == myDh.BtnAll) || (menuItem == myDh.BtnDo) || FLsqLnk)) {
        BtnProjOnly.Checked = false;
        BtnNotMent.Checked = false;
        BtnNotOnly.Checked = false;
        cBxSelectSmallZaik.Checked = false;
        cBxSelectLargeZaik.Checked = false;
      }
    }
    /// <summary>
    /// TabControl制御
    /// </summary>
    public override void SetActiveDh() {
      // The base chooses between the head and item tabs; the two extra tabs are mapped to their
      // own handlers and panels here.
      base.SetActiveDh();

      if (TabCntMain.SelectedTab == tabItem1) {
        ActiveDh = Item1Dh;
        ActivePnl = PnlBaseItem1;
      } else if (TabCntMain.SelectedTab == tabItem2) {
        ActiveDh = Item2Dh;
        ActivePnl = PnlBaseItem2;
      }
    }
    /// <summary>
    /// 追加行の部門の初期値補正
    /// </summary>
    /// <param name="Dh"></param>
    public override void EachCheckAfterAddRecord(DataHouseControl Dh) {
      // New rows get the system default bumo in any bumo field that is still empty. For item-side
      // grids, BUMO, HOKAN and VENDOR are filled only when the grid has that column.
      if (Dh == MainDh) {
        if (TextExtensions.isNull(Dh.Database.MainBumo)) {
          Dh.Database.MainBumo = SystemSettings.DefaultBumo;
        }
      } else {
        if (Dh.Grid.GridExist("BUMO")) {
          if (TextExtensions.isNull(Dh.Database.Bumo)) {
            Dh.Database.Bumo = SystemSettings.DefaultBumo;
          }
        }
        if (Dh.Grid.GridExist("HOKAN")) {
          if (TextExtensions.isNull(Dh.Database.Hokan)) {
            Dh.Database.Hokan = SystemSettings.DefaultBumo;
          }
        }
        if (Dh.Grid.GridExist("VENDOR")) {
          if (TextExtensions.isNull(Dh.Database.Vendor)) {
            Dh.Database.Vendor = SystemSettings.DefaultBumo;
          }
        }
      }
    }

    /// <summary>
    /// アクティブな行の制御
    /// </summary>
    /// <param name="Dh"></param>
    /// <param name="e"></param>
    public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e) {
      // Keeps the cursor on the same CODE in both grids. Scrolling the head grid moves the item
      // grid. Scrolling any of the three item-side grids moves the head grid. Events from a grid
      // that is not the active one are ignored, and deleted rows are not followed.
      base.On_AfterScroll(Dh, e);
      if (ActiveDh == MainDh) {
        if (Dh != MainDh) {
          return;
        }
        if (ActiveData.DbState != DataRowState.Deleted) {
          SubDh.Grid.Locate("CODE", ActiveData.Code);
        }
      } else if ((ActiveDh == SubDh) && (Dh != SubDh)) {
        return;
      } else if ((ActiveDh == Item1Dh) && (Dh != Item1Dh)) {
        return;
      } else if ((ActiveDh == Item2Dh) && (Dh != Item2Dh)) {
        return;
      } else {
        if (ActiveData.DbState != DataRowState.Deleted) {
          MainDh.Grid.Locate("CODE", ActiveData.Code);
        }
      }
    }

    /// <summary>
    /// When DOSEIBAN changes from a value in bjs_SeibanSet to one in f0_SeibanSet,
    /// ReWriteSeikBySlipCode is called for this code. The flag passed by ref is not read
    /// afterwards.
    /// </summary>
    public override void EachCheckAfterUpdate(DataHouseControl Dh, Boolean NewRecord, ref Boolean Cancel) {
      base.EachCheckAfterUpdate(Dh, NewRecord, ref Cancel);

      if (Dh == MainDh) {
        if (UiMessages.ConvI(Dh.Database.OrgVal("DOSEIBAN")).In(AppGlobals.bjs_SeibanSet) &&
            Dh.Database.DoSeiban.In(AppGlobals.f0_SeibanSet)) {
          var W0 = new AccountingFormatter(AppStartup.Network);
          bool FLsqLnk = false;
          W0.ReWriteSeikBySlipCode(Dh.Database.Code, ref FLsqLnk, true);
        }
      }
    }

    /// <summary>
    /// 確定後における種別ごとの制御
    /// </summary>
    /// <param name="Dh">対象データハンドラ</param>
    /// <param name="NewRecord">true:ADD false:EDIT</param>
    public override void EachCheckAfterCommit(DataHouseControl Dh, Boolean NewRecord) {
      // After a new record, or when EachCheckUpdateRecord has set NeedSaihyoujiFlg, the other grid
      // is re-queried through AfterGetData. For item-side grids the form is also redrawn with
      // CommitOnDoSQL off, so the refresh cannot trigger a commit. This is skipped in text
      // read/write mode.
      if (NewRecord || (MasterChecker.NeedSaihyoujiFlg)) {
        if (!AppGlobals.TextReadWrite) {
          if (Dh == MainDh) {
            AfterGetData(MainDh);
          } else {
            AfterGetData(SubDh);
            //再抽出時のコミットを抑止する
            SubDh.CommitOnDoSQL = false;
            Redisplay(0);
            SubDh.CommitOnDoSQL = true;
          }
        }
      }
    }

    /// <summary>
    /// データ削除時の制御
    /// </summary>
    bool LnkMessageFlgForDeleteRecord = true;
    /// <summary>
    /// The flag is false only while the base delete runs, so EachCheckDeleteRecord skips the
    /// related-data cleanup on this path.
    /// </summary>
    public override void On_BtnDoDelete_Click(object sender, EventArgs e) {
      LnkMessageFlgForDeleteRecord = false;
      base.On_BtnDoDelete_Click(sender, e);
      LnkMessageFlgForDeleteRecord = true;
    }
    /// <summary>
    /// Deleting a head also deletes all of its item rows. Deleting an item row also deletes the
    /// head, but only when it is the last item row for that code. Example: code A has items at X
    /// and Y and a head with MAINBUMO X and DOFUKUSUU 1. Deleting Y goes ahead; deleting X is
    /// cancelled.
    /// </summary>
    public override void EachCheckDeleteRecord(DataHouseControl Dh) {
      if (Dh == MainDh) {
        if (LnkMessageFlgForDeleteRecord) {
          DeleteAllTablesByItem(Dh.Database.NewVal("Code", null).ToString());
        }
        SqlHelper.ExeSQL("delete from " + AppStartup.ItemTbl + " where CODE=" +
            SqlHelper.QuoteValue(Dh.Database.NewVal("Code", null).ToString()));
      } else {
        if (1 == SqlHelper.GetInt("select count(*) from " + AppStartup.ItemTbl + " where CODE=" +
            SqlHelper.QuoteValue(Dh.Database.NewVal("Code", null).ToString()))) {
          if (LnkMessageFlgForDeleteRecord) {
            DeleteAllTablesByItem(Dh.Database.NewVal("Code", null).ToString());
          }
          SqlHelper.ExeSQL("delete from " + AppStartup.HeadTbl + " where CODE=" +
            SqlHelper.QuoteValue(Dh.Database.NewVal("Code", null).ToString()));
        } else {
          if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(Dh.Database.Code) +
              " and MAINBUMO=" + AppStartup.LedgerDb.QuoteValue(Dh.Database.Bumo) + " and DOFUKUSUU>0 ")) {
            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(44177));
          }
        }
      }
    }

    /// <summary>
    /// 削除完了後でコミット前における制御
    /// </summary>
    /// <param name="DelDb">オリジナルの元情報保持クラス</param>
    /// <param name="Cancel">取消可否</param>
    public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref Boolean Cancel) {
      // The key-change time is written for this code and for XSEIK before the commit.
      CommonLib.WriteKeyChangedTime("XITEM", DelDb.Code);
      CommonLib.WriteKeyChangedTime("XSEIK", null);

      // Mada is set while the opposite grids are refreshed, so the AfterGetData calls this
      // triggers return at once. A head delete refreshes all three item-side grids; an item delete
      // refreshes the head grid.
      if (!Cancel && !CBxDelete.Checked) {
        //再抽出抑止
        Mada = true;
        if (DelDb.tName == AppStartup.HeadTbl) {
          SubDh.GetSiboriData(true);
          Item1Dh.GetSiboriData(true);
          Item2Dh.GetSiboriData(true);
        } else {
          MainDh.GetSiboriData(true);
        }
        Mada = false;
      }
    }

    /// <summary>
    /// 確定確認の制御
    /// </summary>
    /// <param name="Dh"></param>
    /// <param name="NewRecord"></param>
    /// <param name="koushinMode"></param>
    public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode) {
      // Outside a batch change the button result is reset for each record.
      if (!XPrtsFlgForLockInISMPV2) {
        FlgToMenashi = DialogButton.OK;
      }
      // In any system mode other than Normal, saving is stopped once the head table holds more
      // than 50 rows.
      if (AppGlobals.SystemMode != TSystemMode.Normal) {
        if (50 < SqlHelper.GetInt("select count(*) from " + AppStartup.HeadTbl)) {
          AppStartup.Err.Exit(MessageTranslator.TransMsg(35859) + "\r\n" + MessageTranslator.TransMsg(35861));
        }
      }
      string xCode = Dh.Database.OrgVal("CODE").ToString();
      string nCode = Dh.Database.Code;
      bool FlgForMent = false;

      if (Dh == MainDh) {
        FlgToMenashi = MasterChecker.MentHead(Dh.Database, NewRecord, FlgToMenashi);

        // Renaming a head away from a placeholder code (UDCode prefix, as made by MakeBlankRec and
        // the copy buttons) also moves the item rows under the old code to the new one. This
        // happens only while no head uses the new code yet. Example: UDCode+"3" renamed to P100
        // moves the items of UDCode+"3" to P100.
        if (nCode.isNotNull() && (xCode != nCode) &&
            (xCode.Substr(0, SystemSettings.UDCode.Length) == SystemSettings.UDCode)) {
          var W0 = new ItemTable();
          if (W0.GetSQL("Select * From " + AppStartup.ItemTbl + " Where CODE=" + SqlHelper.QuoteValue(xCode) +
              " and 0=(Select COUNT(*) From " + AppStartup.HeadTbl + " Where CODE=" + SqlHelper.QuoteValue(nCode) + ")", false, null)) {
            do {
              W0.Code = nCode;
            } while (W0.Next());
            W0.Post(true, false, true);
            FlgForMent = true;
          }
        }
      } else {
        FlgToMenashi = MasterChecker.MentItem(Dh.Database, NewRecord, FlgToMenashi);

        // Renaming an item row away from a placeholder code moves the head, and any item rows
        // under the old code at other bumos, to the new code. The row being saved is left to the
        // grid's own update.
        if (nCode.isNotNull() && (xCode != nCode) &&
            (xCode.Substr(0, SystemSettings.UDCode.Length) == SystemSettings.UDCode)) {
          var sx = Dh.Database.GetOrgVal("BUMO").ToString();
          var W0 = new HeadRecordTable();
          if (W0.GetSQL("Select * From " + AppStartup.HeadTbl + " Where CODE=" + SqlHelper.QuoteValue(xCode) +
              " and 0=(Select COUNT(*) From " + AppStartup.HeadTbl + " Where CODE=" + SqlHelper.QuoteValue(nCode) + ")", false, null)) {
            var W1 = new ItemTable();
            if (W1.GetSQL("Select * From " + AppStartup.ItemTbl + " Where CODE=" + SqlHelper.QuoteValue(xCode) +
                " and " + AppStartup.LedgerDb.NotEqOrNull("BUMO", SqlHelper.QuoteValue(sx)), false, null)) {
              do {
                W1.Code = nCode;
              } while (W1.Next());
              W1.Post(true, false, true);
            }
            W0.Code = nCode;
            W0.Post(true, false, true);
            FlgForMent = true;
          }
        }
      }

      SharedState.ErrF.Return(null);

      // NeedSaihyoujiFlg makes EachCheckAfterCommit re-query after such a cascading rename.
      if (FlgForMent) {
        MasterChecker.NeedSaihyoujiFlg = true;
      }

      // For an existing row, a change to CODE or to the bumo key is stamped as a key change for
      // the old code. Anything else is stamped as a value change for the current code.
      if (!NewRecord) {
        if ((Dh.Database.GetOrgVal("CODE").ToString() != Dh.Database.Code) ||
            ((Dh == MainDh) && (Dh.Database.GetOrgVal("MAINBUMO").ToString() != Dh.Database.MainBumo)) ||
            ((Dh != MainDh) && (Dh.Database.GetOrgVal("BUMO").ToString() != Dh.Database.Bumo))) {
          CommonLib.WriteKeyChangedTime("XITEM", Dh.Database.GetOrgVal("CODE").ToString());
          CommonLib.WriteKeyChangedTime("XSEIK", null);
          return;
        }
      }
      CommonLib.WriteValChangededTime("XITEM", Dh.Database.Code);
    }

    /// <summary>
    /// 確定時に新規データの関連・確認を行う
    /// </summary>
    /// <param name="Dh">対象データハンドラ</param>
    public override void EachCheckNewRecord(DataHouseControl Dh) {
      // bumo, hokan and defBumo gather what the stock step at the end needs. defBumo is filled
      // only on the head path.
      string bumo = "";
      string hokan = "";
      string defBumo = "";

      // Linked rows are created unless text read/write mode is on with NoAddMasterInReading set.
      // Rows coming from FromTogo are skipped here.
      if (!AppGlobals.TextReadWrite || (AppGlobals.TextReadWrite && !SystemSettings.NoAddMasterInReading)) {
        if (!AppGlobals.FromTogo) {
          if (Dh == MainDh) {
            if (SqlHelper.GetInt("select count(*) from " + AppStartup.ItemTbl + " where CODE=" +
                SqlHelper.QuoteValue(Dh.Database.Code)) == 0) {
              // A head created by Dh_Copy_Click gets every item row of the source code. Rows whose
              // BUMO equals the source head's MAINBUMO switch to the new head's MAINBUMO; other
              // bumos are kept. CopyMotoCode is cleared so the next new head is not copied.
              if (CopyMotoCode.isNotNull()) {
                var Item = new ItemTable();
                TItemRc itemRc = default(TItemRc);
                if (Item.GetSQL("Select * from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(CopyMotoCode), false, null)) {
                  string motoBumo = SqlHelper.GetStr("select MAINBUMO from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(CopyMotoCode));
                  Item.MakeUserFldList(Item);
                  do {
                    itemRc = Item.All;
                    itemRc.Code = Dh.Database.Code;
                    if (itemRc.Bumo == motoBumo) {
                      itemRc.Bumo = Dh.Database.MainBumo;
                    }
                    itemRc.InputDate = Dh.Database.InputDate;
                    itemRc.InputUser = Dh.Database.InputUser;
                    Item.Insert(itemRc, TDMode.err);
                  } while (Item.Next());
                }
                CopyMotoCode = "";
              } else {
                // Without a copy source, a single item row is created at the head's MAINBUMO.
                // Vendor and Hokan are also set to MAINBUMO when AddRow left them at cDefBumo.
                var Item = new ItemTable();
                Item.AddRow(true);
                Item.Code = Dh.Database.Code;
                Item.Bumo = Dh.Database.MainBumo;

                if (Item.Vendor == AppGlobals.cDefBumo) {
                  Item.Vendor = Dh.Database.MainBumo;
                }
                if (Item.Hokan == AppGlobals.cDefBumo) {
                  Item.Hokan = Dh.Database.MainBumo;
                }
                Item.Post(true, false, true);
              }
            }

            // アイテムのヘッダ情報
            bumo = Dh.Database.MainBumo;
            defBumo = Dh.Database.MainBumo;

            // Hokan is read from the item row that now exists for this code and bumo.
            hokan = SqlHelper.GetStr("select HOKAN from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(Dh.Database.Code) + " and BUMO=" + SqlHelper.QuoteValue(bumo));
          } else {
            // A new item row for a code with no head gets a head whose MAINBUMO is the item's
            // BUMO.
            if (SqlHelper.GetInt("select count(*) from " + AppStartup.HeadTbl + " where CODE=" +
                SqlHelper.QuoteValue(Dh.Database.Code)) == 0) {
              SqlHelper.ExeSQL_for_InsertWithUserSql(
                  "insert into " + AppStartup.HeadTbl + "(CODE,MAINBUMO" + SqlHelper.DateUserStr(false) + ") values (" +
                  SqlHelper.QuoteValue(Dh.Database.Code) + "," + SqlHelper.QuoteValue(Dh.Database.Bumo) + SqlHelper.DateUserVal(false) + ")");
            }

            // アイテムのヘッダ情報
            bumo = Dh.Database.Bumo;
            hokan = Dh.Database.Hokan;
          }
        }
      }
      // Rows from FromTogo skip master creation but still supply bumo and hokan for the stock row.
      if ((AppGlobals.FromTogo) && (Dh != MainDh)) {
        // アイテムのヘッダ情報
        bumo = Dh.Database.Bumo;
        hokan = Dh.Database.Hokan;
      }

      // A stock row is added only when AddZaik is on, hokan holds a real bumo, and the head's
      // DOFUKUSUU is in NotNextBumoSet.
      if (SystemSettings.AddZaik) {
        if (!AppGlobals.TextReadWrite || (AppGlobals.TextReadWrite && !SystemSettings.NoAddMasterInReading)) {
          if (hokan.isNotNullBumo() && SqlHelper.GetDoFukusuu(Dh.Database.Code).In(AppGlobals.NotNextBumoSet)) {
            MasterChecker.ZaikDataAdd(Dh.Database.Code, bumo, hokan, defBumo);
          }
        }
      }
    }
    #endregion

    #region 一括変更ボタンイベント
    /// <summary>
    /// 一括変更実行ボタンクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void On_BtnDoHenkan_Click(object sender, EventArgs e) {
      // Sets the flags before the base runs the batch change, so EachCheckUpdateRecord reuses one
      // button result for every record in the batch.
      FlgToMenashi = DialogButton.OK;
      XPrtsFlgForLockInISMPV2 = true;
      base.On_BtnDoHenkan_Click(sender, e);
      XPrtsFlgForLockInISMPV2 = false;
    }
    #endregion

    #region データベースに影響を与える処理
    /// <summary>
    /// 確定前のデータ検査群
    /// </summary>
    /// <param name="AllData">グリッド（アクティブなデータハンドラ）</param>
    /// <param name="FName">編集データのあるフィールド名</param>
    /// <param name="FVal">編集データの値</param>
    /// <param name="ErrStr">エラーメッセージ</param>
    public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr) {
      // Returns null when no rule applies, false to reject (most rules also append a line to
      // ErrStr), and true only in the DKAKU case. FName names a single field, so at most one rule
      // below applies to a call.
      bool? result = null;

      if (!AppGlobals.TextReadWrite) {
        // Changing the code of a saved row outside the batch panel asks for confirmation.
        // Declining rejects the change without an ErrStr line.
        if (FName == "CODE" && (AllData.DbState != DataRowState.Added) &&
            (AllData.OrgVal("CODE").ToString() != FVal.ToString()) && //コードの変更時
            (!BatchPanel.Visible)) {
          if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(47146) + "\r\n" +
              MessageTranslator.TransMsg(47142) + "\r\n\r\n" + MessageTranslator.TransMsg(47143))) {
            result = false;
          }
        }
      }

      if (FName == "TANKAH") {
        // For TANKAH only the value 1 is rejected.
        if (TextExtensions.In(FVal, 1)) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(30603));
          result = false;
        }
      }

      // LOTS must be above zero, while LOTS2 may be zero.
      if (FName == "LOTS") {
        if (UiMessages.ConvD(FVal) <= 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33426));
          result = false;
        }
      }
      if (FName == "LOTS2") {
        if (UiMessages.ConvD(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33427));
          result = false;
        }
      }
      if (FName == "MAXLOTS") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33428));
          result = false;
        }
      }
      if (FName == "FIXLEVEL") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33429));
          result = false;
        }
      }
      // FURYOU must be at least 0 and below 100: 99.9 passes, 100 fails.
      if (FName == "FURYOU") {
        if (UiMessages.ConvD(FVal) < 0 || UiMessages.ConvD(FVal) >= 100) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(38558));
          result = false;
        }
      }
      if (FName == "HIKILOTS") {
        if (UiMessages.ConvD(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33431));
          result = false;
        }
      }
      if (FName == "KANZANK") {
        if (UiMessages.ConvD(FVal) <= 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33784));
          result = false;
        }
      }
      if (FName == "KIGEN") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33433));
          result = false;
        }
      }
      if (FName == "KOUKI") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33434));
          result = false;
        }
      }
      if (FName == "TANIKOUKI") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33435));
          result = false;
        }
      }
      if (FName == "KOUKI2") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33436));
          result = false;
        }
      }
      if (FName == "LEAD") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33437));
          result = false;
        }
      }
      if (FName == "LEAD2") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33438));
          result = false;
        }
      }
      if (FName == "LOTKIKAN") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33439));
          result = false;
        }
      }
      // MINASIGENDO may be anywhere from 0 to 100, both ends included.
      if (FName == "MINASIGENDO") {
        if (UiMessages.ConvD(FVal) < 0 || UiMessages.ConvD(FVal) > 100) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33440));
          result = false;
        }
      }

      if (FName == "PCAPA") {
        if (UiMessages.ConvD(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33441));
          result = false;
        }
      }
      // PICKLOTS accepts -1 and above.
      if (FName == "PICKLOTS") {
        if (UiMessages.ConvD(FVal) < -1) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33442));
          result = false;
        }
      }
      if (FName == "SETGRPRATIO") {
        if (UiMessages.ConvD(FVal) <= 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33443));
          result = false;
        }
      }
      if (FName == "STZAIK") {
        if (UiMessages.ConvD(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33444));
          result = false;
        }
      }
      // The PeriodVol limit is checked first, then the range 0 to 8. Example: with PeriodVol 6,
      // the value 7 gets the PeriodVol message. With PeriodVol 12, the value 9 gets the range
      // message.
      if (FName == "PKET") {
        if (UiMessages.ConvI(FVal) > SystemSettings.PeriodVol) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33445) + "\r\n" + MessageTranslator.TransMsg(33446) + SystemSettings.PeriodVol.ToString());
          result = false;
        } else
        if ((UiMessages.ConvI(FVal) < 0) || (UiMessages.ConvI(FVal) > 8)) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33447));
          result = false;
        }
      }
      if (FName == "ACTLIMIT") {
        if (UiMessages.ConvD(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33448));
          result = false;
        }
      }
      if (FName == "HIKILIMIT") {
        if (UiMessages.ConvD(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33449));
          result = false;
        }
      }
      if (FName == "STDCOUNT") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33450));
          result = false;
        }
      }
      if (FName == "EMACOUNT") {
        if (UiMessages.ConvI(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33451));
          result = false;
        }
      }
      // OYAK must lie between 0 and 256.
      if (FName == "OYAK") {
        if (UiMessages.ConvI(FVal) < 0 || UiMessages.ConvI(FVal) > 256) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(36258));
          result = false;
        }
      }
      if (FName == "MAXZAIK") {
        if (UiMessages.ConvD(FVal) < 0) {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33454));
          result = false;
        }
      }
      // This rule and the LINKSLIP rule below keep a DOSEIBAN in bs_SeibanSet from coexisting with
      // LINKSLIP on any item row of the same code, whichever field is edited second.
      if (FName == "DOSEIBAN") {
        if (UiMessages.ConvI(FVal).In(AppGlobals.bs_SeibanSet)) {
          if (AppStartup.LedgerDb.GetInt("select count(*) from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(AllData.Code) +
              " and LINKSLIP>0") > 0) {
            ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(33250));
            result = false;
          }
        }
      }
      if (FName == "LINKSLIP") {
        if (UiMessages.ConvD(FVal) == 1) {
          if (AppStartup.LedgerDb.GetInt("select DOSEIBAN from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.QuoteValue(AllData.Code)).In(AppGlobals.bs_SeibanSet)) {
            ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(34902));
            result = false;
          }
        }
      }
      // NEXTBUMO may not be left empty.
      if (FName == "NEXTBUMO") { 
        if (TextExtensions.isNull(FVal)) {
            ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(38261));
            result = false;
        }
      }

      // A DKAKU above the row's Rounding is also typed into KAKU, and Rounding is raised to match.
      // Example: with Rounding 5, DKAKU 8 sets KAKU to 8 and Rounding to 8. Not done in text
      // read/write mode.
      if (FName == "DKAKU") {
        if (!AppGlobals.TextReadWrite) {
          if (UiMessages.ConvD(FVal) > AllData.Rounding) {
            LegacyMenuManager.InpVal("KAKU", FVal);
            AllData.Rounding = UiMessages.ConvD(FVal);
            result = true;
          }
        }
      }
      return result;
    }
    /// <summary>
    /// 未使用の新規コード番号を探す。
    /// </summary>
    /// <param name="head"></param>
    /// <param name="item"></param>
    /// <param name="binWk">検索を始める番号</param>
    int MakeNewCode(HeadRecordTable head, ItemTable item, int binWk) {
      // Counts upward from binWk until UDCode+n is free in both the head and item tables. Example:
      // if UDCode+"1" and UDCode+"2" exist, a call with 1 returns 3. The two tables passed in
      // serve only as scratch readers.
      while (head.GetSQL("select * from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(SystemSettings.UDCode + binWk.ToString()), false, null) ||
          item.GetSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(SystemSettings.UDCode + binWk.ToString()), false, null)) {
        binWk = binWk + 1;
      }
      return binWk;
    }
    /// <summary>
    /// Creates NUM head and item pairs at successive free placeholder codes, searching from 1.
    /// Example: NUM 2 with only UDCode+"1" taken creates +2 and +3. The default bumo is written
    /// only when it differs from cDefBumo.
    /// </summary>
    void MakeBlankRec(int NUM) {
      int iw;
      HeadRecordTable head;
      ItemTable item;

      iw = 1;
      int iCnt = 0;

      head = new HeadRecordTable();
      item = new ItemTable();
      do {
        iw = MakeNewCode(head, item, iw);

        head.AddRow(true);
        item.AddRow(true);

        if (SystemSettings.DefaultBumo != AppGlobals.cDefBumo) {
          head.MainBumo = SystemSettings.DefaultBumo;
          item.Bumo = SystemSettings.DefaultBumo;
          item.Vendor = SystemSettings.DefaultBumo;
          item.Hokan = SystemSettings.DefaultBumo;
        }
        string wss = SystemSettings.UDCode + iw.ToString();
        iCnt++;
        head.Code = wss;
        head.Post(true, false, true);
        item.Code = wss;
        item.Post(true, false, true);
        iw++;
      } while (iCnt < NUM);
    }

    /// <summary>
    /// When InTrans reports 1, nothing is done. When it reports 0 and DoCommitIkkatu is on, a
    /// transaction is begun. After the rows are created, the UDCode filter is switched on so the
    /// new placeholder rows are shown, and the transaction panel is opened for the user to commit.
    /// </summary>
    public override void On_BtnTuika00_Click(object sender, EventArgs e) {
      Int32 intInTrans;
      int NUM;

      try {
        intInTrans = SqlHelper.InTrans(AppGlobals.cSousa + Name);
        if (intInTrans == 1) {
          return;
        }

        NUM = CheckFukushaKaisuu(MessageTranslator.TransMsg(28234));
        if (NUM == 0) {
          return;
        }

        if (!UiMessages.MsgDlg(SystemSettings.UDCode + MessageTranslator.TransMsg(28235) + NUM.ToString())) {
          return;
        }

        if ((intInTrans == 0) && SystemSettings.DoCommitIkkatu) {
          SqlHelper.BeginTrans(AppGlobals.cSousa + Name, false);
        }

        MakeBlankRec(NUM);

        BtnUDCode.Checked = true;
        On_BtnUDCode_Click(sender, e);

        if (SystemSettings.DoCommitIkkatu) {
          DPnlTrans.ShowTrans(AppGlobals.cSousa + Name);
        }
      } catch (Exception ex) {
        if (SystemSettings.DoCommitIkkatu) {
          SqlHelper.RBTransErr(AppGlobals.cSousa + Name, ex);
        } else {
          AppStartup.Err.Show(AppGlobals.cSousa + Name, ex);
        }
      }
    }
    /// <summary>
    /// Copies the selected rows, or the current row if none is selected. A single row asks how many
    /// copies to make; several rows make one copy each. Each copy gets the next free placeholder
    /// code. A head copy also duplicates all of its item rows, and an item copy also duplicates its
    /// head.
    /// </summary>
    public override void On_BtnCopy_Click(object sender, EventArgs e) {
      Int32 intInTrans;

      try {
        if (ActiveData.RecordCount_Old <= 0) {
          UiMessages.MsgS(MessageTranslator.TransMsg(698));
          return;
        }

        intInTrans = SqlHelper.InTrans(AppGlobals.cSousa + Name);
        if (intInTrans == 1) {
          return;
        }

        List<int> Al = ActiveDh.SelectedList(0, true);
        if (Al.Count == 0) {
          Al.Add(ActiveDh.Grid.CurrentRow.Index);
          ActiveDh.Grid.Rows[ActiveDh.Grid.CurrentRow.Index].Selected = true;
        }

        int NUM = 1;
        if (Al.Count == 1) {
          NUM = CheckFukushaKaisuu(MessageTranslator.TransMsg(28237));
          if (NUM == 0) {
            return;
          }

          if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(32818) + "\r\n" + MessageTranslator.TransMsg(32819) + ActiveData.Code + "  " + MessageTranslator.TransMsg(32820) + NUM.ToString() +
          "  " + MessageTranslator.TransMsg(32821) + "「" + SystemSettings.UDCode + "n」")) {
            return;
          }
        } else {
          if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(30606) + Al.Count.ToString())) {
            return;
          }
        }

        if ((intInTrans == 0) && SystemSettings.DoCommitIkkatu) {
          SqlHelper.BeginTrans(AppGlobals.cSousa + Name, false);
        }

        var w0b = new HeadRecordTable();
        THeadRc W0 = default(THeadRc);
        var w1b = new ItemTable();
        TItemRc w3b = default(TItemRc);

        int cnt = 1;
        string NewCode;
        foreach (int i in Al) {
          for (int w = 0; w < NUM; w++) {
            if (ActiveDh == MainDh) {
              if (w0b.GetSQL("select * from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveDh.Grid.CodeR(i)), false, null)) {
                W0 = w0b.All;

                // cnt is not increased after use. The next MakeNewCode call moves past it because
                // rows under NewCode were inserted below.
                cnt = MakeNewCode(w0b, w1b, cnt);
                NewCode = SystemSettings.UDCode + cnt.ToString();
                CopyData(1, i);

                if (w1b.GetSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(W0.Code), false, null)) {
                  do {
                    w3b = w1b.All;
                    w3b.Code = NewCode;
                    w1b.MakeUserFldList(w1b);
                    w1b.Insert(w3b, TDMode.err);
                  } while (w1b.Next());
                  W0.Code = NewCode;
                }
              }
            } else {
              if (w1b.GetSQL("select * from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveDh.Grid.CodeR(i)) +
                  " and BUMO=" + SqlHelper.QuoteValue(ActiveDh.Grid.BumoR(i)), false, null)) {
                w3b = w1b.All;
                w1b.MakeUserFldList(w1b);

                cnt = MakeNewCode(w0b, w1b, cnt);
                NewCode = SystemSettings.UDCode + cnt.ToString();
                CopyData(1, i);

                if (w0b.GetSQL("select * from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(w3b.Code), false, null)) {
                  w0b.MakeUserFldList(w0b);
                  W0 = w0b.All;
                  W0.Code = NewCode;
                  w0b.Insert(W0, TDMode.err);
                  w3b.Code = NewCode;
                }

              }
            }
          }
        }

        BtnUDCode.Checked = true;
        On_BtnUDCode_Click(sender, e);

        if (SystemSettings.DoCommitIkkatu) {
          DPnlTrans.ShowTrans(AppGlobals.cSousa + Name);
        }
      } catch (Exception ex) {
        if (SystemSettings.DoCommitIkkatu) {
          SqlHelper.RBTransErr(AppGlobals.cSousa + Name, ex);
        } else {
          AppStartup.Err.Show(AppGlobals.cSousa + Name, ex);
        }
      }
    }
    /// <summary>
    /// 削除ボタンクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void On_BtnDel_Click(object sender, EventArgs e) {
      // A single row is locked and deleted through the grid's own delete, which goes through
      // EachCheckDeleteRecord. Several rows are deleted here directly, and failures are collected
      // with Err.Pool. Either way, the grid is redrawn and the transaction panel is shown for
      // commit.
      Int32 intInTrans;

      try {
        if (ActiveData.RecordCount_Old <= 0) {
          UiMessages.MsgS(MessageTranslator.TransMsg(698));
          return;
        }

        intInTrans = SqlHelper.InTrans(AppGlobals.cSousa + Name);
        if (intInTrans == 1) {
          return;
        }

        List<int> Al = ActiveDh.SelectedList(0, false);
        if (Al.Count == 0) {
          Al.Add(ActiveDh.Grid.CurrentRow.Index);
          ActiveDh.Grid.Rows[ActiveDh.Grid.CurrentRow.Index].Selected = true;
        }

        if (Al.Count == 1) {
          if (intInTrans == 0) {
            SqlHelper.BeginTrans(AppGlobals.cSousa + Name, true);
          }
          SqlHelper.LockWithCode(ActiveDh.Grid.Code, true);
          ActiveDh.On_nvDel_Click(sender, e);
        } else {
          if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(28242) + Al.Count.ToString())) {
            return;
          }

          if (intInTrans == 0) {
            SqlHelper.BeginTrans(AppGlobals.cSousa + Name, true);
          }
          foreach (int i in Al) {
            SqlHelper.LockWithCode(ActiveDh.Grid.CodeR(i), false);
            // An item row whose code has other item rows is removed alone, by code and bumo.
            // Otherwise the head is deleted. When that removed a row, related data and all item
            // rows for the code are deleted too.
            if ((ActiveDh == SubDh) &&
                (1 < SqlHelper.GetInt("select count(*) from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveDh.Grid.CodeR(i))))) {
              if (SqlHelper.ExeSQL("delete from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveDh.Grid.CodeR(i)) +
                  " and BUMO=" + SqlHelper.QuoteValue(ActiveDh.Grid.BumoR(i))) < 1)
                AppStartup.Err.Pool(MessageTranslator.TransMsg(30607) + ActiveDh.Grid.CodeR(i) + " Bumo=" + SqlHelper.QuoteValue(ActiveDh.Grid.BumoR(i)));
            } else {
              int iiii = SqlHelper.ExeSQL("delete from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveDh.Grid.CodeR(i)));
              if (iiii >= 1) {
                // IsLast is true only for the last index in the selection, so the related-data
                // summary and final confirmation come once, after every code has been processed.
                DeleteAllTablesByItem(ActiveDh.Grid.CodeR(i), Al[Al.Count - 1] == i);
                iiii = SqlHelper.ExeSQL("delete from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(ActiveDh.Grid.CodeR(i)));
              }
              if (iiii < 1) {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(30607) + ActiveDh.Grid.CodeR(i));
              }
            }
          }
        }
        Redisplay(0);

        DPnlTrans.ShowTrans(AppGlobals.cSousa + Name);
      } catch (Exception ex) {
        SqlHelper.RBTransErr(AppGlobals.cSousa + Name, ex);
      }
    }
    /// <summary>
    /// Deletes every row tied to Code from the other tables, after a dialog whose answers are kept
    /// in FlgDlgToKanren for the rest of a multi-row delete. The loop only repeats when no radio
    /// option was chosen, which forces the dialog to show again.
    /// </summary>
    public void DeleteAllTablesByItem(string Code, bool IsLast = true) {
      string Mojizz;
      while (true) {
        Mojizz = "";
        if (FlgDlgToKanren.isNull()) {
          BtnDoToQuery = DialogButton.OK;
          keshouWKmap.Clear();

          BtnDoToQuery = UiMessages.InputQuery(
              MessageTranslator.TransMsg(38005),
              "",
              new[] { DialogButton.Jikkou, DialogButton.No, DialogButton.Cancel },
              MessageTranslator.TransMsg(39872),
              MessageTranslator.TransMsg(39873), "0", TIQType.RBtn, "",
              MessageTranslator.TransMsg(38006), 1, TIQType.Cbx,
              "",
              MessageTranslator.TransMsg(38007), 1, TIQType.Cbx,
              "",
              MessageTranslator.TransMsg(38008), 1, TIQType.Cbx,
              "",
              MessageTranslator.TransMsg(38009), 1, TIQType.Cbx,
              "",
              MessageTranslator.TransMsg(36949), 1, TIQType.Cbx,
              "",
              MessageTranslator.TransMsg(39874) + "\r\n" + MessageTranslator.TransMsg(38012), "", TIQType.Lbl,
              out FlgDlgToKanren
              );
        }
        // A radio choice other than the first turns on the existence checks. Checkbox 1 looks at
        // the four actual-result tables, 2 at lots, 3 at seiban, and 4 at positive stock. Any hit
        // cancels the whole operation and lists the reasons.
        if (BtnDoToQuery == DialogButton.Jikkou) {
          if (FlgDlgToKanren[0].SelectedIndex == -1) {
            UiMessages.MsgLog(MessageTranslator.TransMsg(39875));
            FlgDlgToKanren = null;
            continue;
          }
          if (FlgDlgToKanren[0].SelectedIndex != 0) {
            if (FlgDlgToKanren[1].Checked) {
              if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.SActTbl + " where CODE=" + SqlHelper.QuoteValue(Code))) {
                Mojizz = Mojizz + "\r\n" + MessageTranslator.TransMsg(36950);
              }
              if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.HActTbl + " where CODE= " + SqlHelper.QuoteValue(Code))) {
                Mojizz = Mojizz + "\r\n" + MessageTranslator.TransMsg(36951);
              }
              if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.RActTbl + " where CODE= " + SqlHelper.QuoteValue(Code))) {
                Mojizz = Mojizz + "\r\n" + MessageTranslator.TransMsg(36952);
              }
              if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.PActTbl + " where CODE= " + SqlHelper.QuoteValue(Code))) {
                Mojizz = Mojizz + "\r\n" + MessageTranslator.TransMsg(36953);
              }
            }
            if (FlgDlgToKanren[2].Checked) {
              if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.SActTbl + " where CODE= " + SqlHelper.QuoteValue(Code) + " and " + SqlHelper.IsNotNull("LOTNAME"))) {
                Mojizz = Mojizz + "\r\n" + MessageTranslator.TransMsg(36954);
              }
            }
            if (FlgDlgToKanren[3].Checked) {
              if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.SlipTbl + " where  ( CODE= " + SqlHelper.QuoteValue(Code) + ") and " +
                  SqlHelper.IsNotNull("SEIBAN"))) {
                Mojizz = Mojizz + "\r\n" + MessageTranslator.TransMsg(36955);
              } else {
                if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.SeibTbl + " where CODE= " + SqlHelper.QuoteValue(Code))) {
                  Mojizz = Mojizz + "\r\n" + MessageTranslator.TransMsg(36955);
                }
              }
            }
            if (FlgDlgToKanren[4].Checked) {
              if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.ZaikTbl + " where (CODE= " + SqlHelper.QuoteValue(Code) + " ) and " +
                  "( ZAIK >0 or ZAIKK>0 or ZAIKM>0 or SIKAZAIK>0 or CHAKUSHUZAIK >0 ) ")) {
                Mojizz = Mojizz + "\r\n" + MessageTranslator.TransMsg(36956);
              }
            }
            if (Mojizz.isNotNull()) {
              Mojizz = MessageTranslator.TransMsg(38013) + "\r\n" + MessageTranslator.TransMsg(39826) + Code + "\r\n\r\n" + Mojizz;
              FlgDlgToKanren = null;
              Err.CancelProc(Mojizz);
            }
          }

          string xMoji = "";
          SeibanTable code6;
          code6 = new SeibanTable();
          // Link rows are deleted for each SEIBAN and BEDA recorded for this code, and the counts
          // are added to keshouWKmap.
          if (code6.GetSQL(" select SEIBAN,BEDA from " + AppStartup.SeibTbl + " where CODE=" + SqlHelper.QuoteValue(Code), false, null)) {
            do {
              if (!keshouWKmap.ContainsKey(AppStartup.LnkPTbl))
                keshouWKmap.Add(AppStartup.LnkPTbl, 0);
              if (!keshouWKmap.ContainsKey(AppStartup.LnkSTbl))
                keshouWKmap.Add(AppStartup.LnkSTbl, 0);
              keshouWKmap[AppStartup.LnkPTbl] += SqlHelper.ExeSQL(" delete " + AppStartup.LnkPTbl + " where" +
                  SqlHelper.MakeSeibEStr(code6.Seiban, code6.BEda, ""));
              keshouWKmap[AppStartup.LnkSTbl] += SqlHelper.ExeSQL(" delete " + AppStartup.LnkSTbl + " where" +
                  SqlHelper.MakeSeibEStr(code6.Seiban, code6.BEda, ""));
            } while (code6.Next());
          }

          // Covers ordinary tables only: not system or licence tables, not log tables, and not the
          // head or item table. Mikan tables are included only in develop or check mode, and the
          // trace table is skipped when checkbox 5 is ticked.
          foreach (TxTable tles in AppStartup.Teigi.Tables) {
            if ((tles.TableType == TTableType.Table)
                //システム系テーブルの除外
                && (!tles.TableKind.In(TTableKind.System, TTableKind.LicenseKanri))
                && (!SqlHelper.IsLogTbl(tles))
                //ヘッド又はアイテムは対象外
                && (!tles.SchemaTable.In(AppStartup.HeadTbl, AppStartup.ItemTbl))
                && ((SystemSettings.DevelopMode) || (SystemSettings.CheckMode) || (!tles.TableKind.In(TTableKind.MikanMst, TTableKind.MikanTran, TTableKind.MikanLog, TTableKind.MikanView)))
                && ((!FlgDlgToKanren[5].Checked) || (!tles.SchemaTable.In(AppStartup.TrceTbl)))
                ) {
              // Only tables with a CODE field are cleared. The Hiki and HAct tables are also
              // cleared by OYACODE, and the parts table by KCODE, so rows pointing at this code as
              // a parent or child go too.
              if (tles.GetField("CODE").Name == "CODE") {
                if (!keshouWKmap.ContainsKey(tles.SchemaTable)) {
                  keshouWKmap.Add(tles.SchemaTable, 0);
                }

                keshouWKmap[tles.SchemaTable] += SqlHelper.ExeSQL(" delete " + tles.SchemaTable + " where CODE=" + SqlHelper.QuoteValue(Code));

                if (tles.SchemaTable.In(AppStartup.HikiTbl, AppStartup.HActTbl)) {
                  keshouWKmap[tles.SchemaTable] += SqlHelper.ExeSQL(" delete " + tles.SchemaTable + " where OYACODE= " + SqlHelper.QuoteValue(Code));
                }
                //部品表
                if (tles.SchemaTable.In(AppStartup.PrtsTbl)) {
                  keshouWKmap[tles.SchemaTable] += SqlHelper.ExeSQL(" delete " + tles.SchemaTable + " where KCODE=" + SqlHelper.QuoteValue(Code));
                }
              }
              if (IsLast) {
                if (keshouWKmap.ContainsKey(tles.SchemaTable)) {
                  if (0 < keshouWKmap[tles.SchemaTable]) {
                    // Each summary line is the table caption, its name in brackets, the count, and
                    // the unit from message 385.
                    xMoji = xMoji + tles.TableCaption + UiMessages.Kakko(tles.TableName) + " " + keshouWKmap[tles.SchemaTable].ToString() + MessageTranslator.TransMsg(385) +
                    "\r\n";
                  }
                }
              }
            }
          }

          // On the last code, a non-empty summary needs a final yes, or the whole operation is
          // cancelled. On earlier codes, a stored Cancel stops at once.
          if (IsLast) {
            FlgDlgToKanren = null;
            if (xMoji.isNotNull()) {
              if (!UiMessages.MsgDlg(
                  MessageTranslator.TransMsg(46383) + "\r\n" +
                  MessageTranslator.TransMsg(46384) + "\r\n" +
                  MessageTranslator.TransMsg(46385) + "\r\n" + "\r\n" +

                  MessageTranslator.TransMsg(36880) + "\r\n" + "\r\n" +
                  xMoji)) {
                Err.CancelProc(MessageTranslator.TransMsg(36883));
              }
            }
          } else {
            if (BtnDoToQuery == DialogButton.Cancel) {
              FlgDlgToKanren = null;
              Err.CancelProc(MessageTranslator.TransMsg(36883));
            }
          }
          if (IsLast) {
            FlgDlgToKanren = null;
          }
          break;
        } else {
          // Choosing No asks whether to go on without the cleanup. Agreeing returns without
          // deleting related data.
          if (BtnDoToQuery == DialogButton.No) {
            FlgDlgToKanren = null;
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(36882))) {
              Err.CancelProc(MessageTranslator.TransMsg(36883));
            }
          } else {
            if (BtnDoToQuery == DialogButton.Cancel) {
              FlgDlgToKanren = null;
              Err.CancelProc(MessageTranslator.TransMsg(36883));
            }
          }
        }
        break;
      }
      if (IsLast) {
        FlgDlgToKanren = null;
      }
    }
    #endregion
    #region "安全在庫一括設定"
    /// <summary>
    /// Opens or closes the safety-stock panel, but only when no safety-stock transaction is already
    /// open. Showing the panel gives it the batch-change transaction name.
    /// </summary>
    private void MenuStZaikMent_Click(object sender, EventArgs e) {
      try {
        if (SqlHelper.InTrans(MessageTranslator.TransMsg(11402)) != 0) {
          return;
        }
        dPnlStZaikMent.Switch();

        if (dPnlStZaikMent.Visible) {
          dPnlStZaikMent.SetTrans(false, AppGlobals.cHenkan + Name);
        }
      } catch (Exception ex) {
        AppStartup.Err.Show(MessageTranslator.TransMsg(11402), ex);
      }
    }

    /// <summary>
    /// Shows or hides the end-setting panel; there is no transaction check.
    /// </summary>
    private void MenuStZaikEndSet_Click(object sender, EventArgs e) {
      dPnlStZaikEndSet.Switch();
    }
    /// <summary>
    /// 部品表の階層に沿って品目の区切り値を設定する
    /// </summary>
    /// <param name="FName">設定する項目名</param>
    /// <param name="Ope">比較演算子(&lt; または &gt;)</param>
    public void SetUchikiri(string FName, string Ope) {
      // Each value in FName is 8 prefix characters plus one level character. The first loop copies
      // each level's prefix to its direct parts children at the next level, one level per pass,
      // until a pass changes nothing. Ope decides which prefix wins when a child already has one.
      // Children stay blank only when their parent has no value. At the end every level character
      // is reset to 1. Example: "ABCDEFGH1" reaches children as "ABCDEFGH2", grandchildren as
      // "ABCDEFGH3", then all end as "ABCDEFGH1".
      int cnt;
      int iwk;
      ItemTable ItemData;
      string val;

      Func<int, string> GetSerial = GetSerialNumToStr;

      ItemData = new ItemTable();
      iwk = 0;
      do {
        iwk++;
        cnt = 0;
        if (ItemData.GetSQL("select CODE," + FName + " from " + AppStartup.ItemTbl + " where " + FName + " like " +
            SqlHelper.QuoteValue("________" + GetSerial(iwk)), false, null)) {
          do {
            if (FName == "UCHIKIRI") {
              val = ItemData.Uchikiri;
            } else {
              val = ItemData.STZaikEnd;
            }
            string next = val.Substr(0, 8) + GetSerial(iwk + 1);
            // A child is overwritten when it is null, or when its value compares with Ope against
            // the new one and it is not at level 1. Level-1 values are never replaced.
            cnt += SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set " + FName + "=" + SqlHelper.QuoteValue(next) + SqlHelper.SetInputDate() +
                " where (" + SqlHelper.IsNull(FName) + " or (" + FName + Ope + SqlHelper.QuoteValue(next) +
                " and " + FName + " not like " + SqlHelper.QuoteValue("________1") + "))" +
                " and CODE in (select KCODE from " + AppStartup.PrtsTbl + " where CODE=" + SqlHelper.QuoteValue(ItemData.Code) + ")");
          } while (ItemData.Next());
        }
      } while (cnt != 0);
      // Blanks the value on children whose parent has none, and repeats so the blanking passes
      // down each level.
      do {
        cnt = SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set " + FName + "=" + SqlHelper.QuoteValue("") + " " + SqlHelper.SetInputDate() +
            " where (" + SqlHelper.IsNotNull(FName) + " and " + FName + " not like " + SqlHelper.QuoteValue("________1") + ")" +
            " and CODE in (select KCODE from " + AppStartup.ItemTbl + " i," + AppStartup.PrtsTbl + " p where " + SqlHelper.IsNull(FName) + " and i.CODE=p.CODE)");
      } while (cnt != 0);
      // Keeps the first 8 characters of every non-null value and sets the level character to "1".
      SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set " + FName + "=" + SqlHelper.SQL.Substr(FName, 1, 8) + SqlHelper.SQL.Joint() + SqlHelper.QuoteValue("1") + SqlHelper.SetInputDate() +
          " where " + SqlHelper.IsNotNull(FName));

      Redisplay(1);
      ItemData.Free();

      UiMessages.MsgEnd(AppGlobals.EndMsg);
    }
    /// <summary>
    /// 階層番号を1文字に変換する
    /// </summary>
    private string GetSerialNumToStr(int num) {
      // Maps a level to one character: 1 to 9 as digits, 10 to 35 as 'A' to 'Z', 36 to 61 as 'a'
      // to 'z'. Levels 62 to 94 use the remaining character codes 33 to 47, 58 to 64, 91 to 96 and
      // 123 to 127. Example: 62 gives '!'. From 95 up, a message is shown and an empty string is
      // returned.
      string result = "";
      if (num < 10) {
        result = num.ToString();
      } else if (num < 36) {
        result = UiMessages.ConvS(Convert.ToChar(Convert.ToByte('A') + num - 10));
      } else if (num < 62) {
        result = UiMessages.ConvS(Convert.ToChar(Convert.ToByte('a') + num - 36));
      } else if (62 <= num && num <= 76) {
        result = UiMessages.ConvS(Convert.ToChar(num - 29));
      } else if (77 <= num && num <= 83) {
        result = UiMessages.ConvS(Convert.ToChar(num - 19));
      } else if (84 <= num && num <= 89) {
        result = UiMessages.ConvS(Convert.ToChar(num + 7));
      } else if (90 <= num && num <= 94) {
        result = UiMessages.ConvS(Convert.ToChar(num + 33));
      } else {
        UiMessages.MsgS("Kousei no Kaisou ga 95 wo koetatame tadasiku syori dekimasenn.");
      }
      return result;
    }
    /// <summary>
    /// STZAIKENDを設定する。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void StZaikEnd_Click(object sender, EventArgs e) {
      // The checkbox picks the comparison passed to SetUchikiri: checked gives "<", unchecked
      // gives ">".
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (UiMessages.MsgDlg(MessageTranslator.TransMsg(24446))) {
        string xOpe;
        if (cBxSetLateDateStZaikEnd.Checked) {
          xOpe = "<";
        } else {
          xOpe = ">";
        }
        SetUchikiri("STZAIKEND", xOpe);
      }
    }
    /// <summary>
    /// STZAIKENDをクリアする。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnClearSTZaikEnd_Click(object sender, EventArgs e) {
      // Clears STZAIKEND row by row for the rows loaded in the item grid, one update per CODE and
      // BUMO, with no transaction.
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      string k;
      k = "";

      if (UiMessages.MsgDlg(MessageTranslator.TransMsg(34473))) {
        if (SubDh.Grid.RowCount < 1) {
          UiMessages.MsgS(MessageTranslator.TransMsg(34461));
          return;
        }
        SubData.First();
        do {
          k = " where CODE=" + SqlHelper.QuoteValue(SubData.Code) + " and BUMO=" + SqlHelper.QuoteValue(SubData.Bumo);
          SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set STZAIKEND=" + SqlHelper.QuoteValue("") + " " + SqlHelper.SetInputDate() + k);
        } while (SubData.Next());
        Redisplay(1);
      }
    }
    /// <summary>
    /// Same as StZaikEnd_Click but for UCHIKIRI. Its checkbox starts checked in the designer, so
    /// "&lt;" is the default.
    /// </summary>
    private void UchikiribiKumiawase_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (UiMessages.MsgDlg(MessageTranslator.TransMsg(24391))) {
        string xOpe;
        if (cBxSetLateDateUchikiri.Checked) {
          xOpe = "<";
        } else {
          xOpe = ">";
        }
        SetUchikiri("UCHIKIRI", xOpe);
      }
    }

    /// <summary>
    /// Clears UCHIKIRI for each loaded item row, matched by CODE and BUMO.
    /// </summary>
    private void BtnClearUchikiri_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (UiMessages.MsgDlg(MessageTranslator.TransMsg(34474))) {
        if (SubDh.Grid.RowCount < 1) {
          UiMessages.MsgS(MessageTranslator.TransMsg(34461));
          return;
        }
        SubData.First();
        do {
          string k = " where CODE=" + SqlHelper.QuoteValue(SubData.Code) + " and BUMO=" + SqlHelper.QuoteValue(SubData.Bumo);
          SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set UCHIKIRI=" + SqlHelper.QuoteValue("") + " " + SqlHelper.SetInputDate() + k);
        } while (SubData.Next());
        Redisplay(1);
      }
    }
    /// <summary>
    /// データ抽出
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CBxSelectSmallZaik_Click(object sender, EventArgs e) {
      // Both stock checkboxes share this handler and exclude each other. The item grid is then
      // re-fetched so MakeFilter applies the new choice.
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (sender == cBxSelectLargeZaik) {
        cBxSelectSmallZaik.Checked = false;
      } else if (sender == cBxSelectSmallZaik) {
        cBxSelectLargeZaik.Checked = false;
      }
      MentBtnsChecked(sender, ((CheckBox)sender).Checked, true);
      SubDh.GetSiboriData(true, null);
    }
    /// <summary>
    /// Runs the click logic only under AutoTask, so a state change made in code during automation
    /// refreshes the grid as a click would.
    /// </summary>
    private void CBxSelectSmallZaik_CheckedChanged(object sender, EventArgs e) {
      if (AppGlobals.AutoTask.On) {
        CBxSelectSmallZaik_Click(sender, null);
      }
    }
    /// <summary>
    /// Works on the rows loaded under the large-stock filter. Items in the filter whose ZAIKMIN is
    /// already below MINZAIK are logged first. The three updates then run for each row in the same
    /// transaction, which the panel commits later. The loop stops when an update returns a negative
    /// count.
    /// </summary>
    private void BtnSetLargZaik_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (!cBxSelectLargeZaik.Checked) {
        UiMessages.MsgS("[" + cBxSelectLargeZaik.Text + MessageTranslator.TransMsg(11422));
        return;
      }

      if (UiMessages.ConvD(EdtSetStZaik.Text) <= 0) {
        UiMessages.MsgS(MessageTranslator.TransMsg(11423) + "\r\n"
            + MessageTranslator.TransMsg(34475));
        return;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(11425) + "\r\n\r\n" + MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      bool r = true;
      try {
        string k = SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked);
        var A = new ItemTable();
        if (A.GetSQL(
            "select * from " + AppStartup.ItemTbl + " i, " + AppStartup.HeadTbl + " h where i.ZAIKMIN<i.MINZAIK and i.CODE=h.CODE " + SqlHelper.AndPlus(k), false, null)) {
          UiMessages.MsgS(
              MessageTranslator.TransMsg(11426) + "\r\n" + MessageTranslator.TransMsg(11427) + "\r\n" + MessageTranslator.TransMsg(14958));
          A.First();
          do {
            AppStartup.Log.Write(1, "Code=" + A.Code + " Name=" + A.Name, true);
          } while (A.Next());
        }

        int intInTrans = 0;
        intInTrans = SqlHelper.InTrans(MessageTranslator.TransMsg(11402));
        if (intInTrans == 1) {
          return;
        }

        if (intInTrans == 0) {
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(11402), true);
        }

        string rate = SqlHelper.ParenthesizeNumber(UiMessages.ConvD(EdtSetStZaik.Text));
        SubData.First();
        do {
          SqlHelper.LockWithCode(SubData.Code, true);
          k = " CODE=" + SqlHelper.QuoteValue(SubData.Code)+ " and BUMO=" + SqlHelper.QuoteValue(SubData.Bumo);
          // Lowers STZAIK by the rate share of (ZAIKMIN-MINZAIK), and sets ZAIKMIN to the value
          // that makes the next statement skip this row. Example: STZAIK 100, ZAIKMIN 60, MINZAIK
          // 20 at rate 50 gives 100-40*50/100 = 80.
          if (r) {
            r = 0 <= SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set STZAIK=STZAIK-(ZAIKMIN-MINZAIK)*" + rate + "/100,ZAIKMIN=999999999999999,STDCOUNT=0" + SqlHelper.SetInputDate() +
                " where " + k + " and ZAIKMIN>MINZAIK and STZAIK-(ZAIKMIN-MINZAIK)>=0 and (STDCOUNT>0 and EMACOUNT=0 and ZAIKMIN<999999999999999)");
          }
          // When the full difference exceeds STZAIK, STZAIK drops to 0. Example: STZAIK 30 with a
          // difference of 40 gives 0.
          if (r) {
            r = 0 <= SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set STZAIK=0,ZAIKMIN=999999999999999" + SqlHelper.SetInputDate() +
                " where " + k + " and ZAIKMIN>MINZAIK and STZAIK-(ZAIKMIN-MINZAIK)<0 and (STDCOUNT>0 and EMACOUNT=0 and ZAIKMIN<999999999999999)");
          }
          // Then raises anything below MINZAIK back up to it, so the 0 from the example above
          // becomes 20.
          if (r) {
            r = 0 <= SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set STZAIK=MINZAIK " + SqlHelper.SetInputDate() +
                " where " + k + " and STZAIK<MINZAIK");
          }
        } while (SubData.Next() && r);

        if (r) {
          // On success the transaction stays open in the panel, and the filter is cleared because
          // the changed rows no longer match it.
          dPnlStZaikMent.SetTrans(true, MessageTranslator.TransMsg(11402));
          cBxSelectLargeZaik.Checked = false;
        } else {
          SqlHelper.RBTrans(MessageTranslator.TransMsg(11402));
        }
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(11402), ex);
      } finally {
        SubDh.GetSiboriData(true, null);
      }
    }

    /// <summary>
    /// Shared by BtnSetSmallZaik and BtnSetZeroZaik and told apart by button name. It needs the
    /// small-stock filter on, and keeps its EMACOUNT threshold. Each changed row has both counts
    /// reset, so it leaves the filter.
    /// </summary>
    private void BtnSetZeroZaik_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      string k;
      string p = "";
      string kakunin = "\r\n\r\n" + MessageTranslator.TransMsg(34356);
      if (!cBxSelectSmallZaik.Checked) {
        UiMessages.MsgS("[" + cBxSelectSmallZaik.Text + MessageTranslator.TransMsg(11422));
        return;
      }
      if (UiMessages.ConvD(EdtSelectEmaCount.Text) > 0) {
        p = " and (EMACOUNT>=" + SqlHelper.ParenthesizeNumber(UiMessages.ConvD(EdtSelectEmaCount.Text)) + ")";
      }

      bool isSmallBtn;
      if ((sender as Button).Name == "BtnSetSmallZaik") {
        isSmallBtn = true;
        k = MessageTranslator.TransMsg(11429) + "\r\n" + MessageTranslator.TransMsg(21834) + kakunin;
      } else {
        isSmallBtn = false;
        k = MessageTranslator.TransMsg(21835) + kakunin;
      }

      if (!UiMessages.MsgDlg(k)) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      bool r = true;
      try {
        string k2;
        int intInTrans = 0;
        intInTrans = SqlHelper.InTrans(MessageTranslator.TransMsg(11402));
        if (intInTrans == 1) {
          return;
        }

        if (intInTrans == 0) {
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(11402), true);
        }

        string upRate = SqlHelper.ParenthesizeNumber(UiMessages.ConvD(EdtUpRate.Text));
        string lotsRitu = SqlHelper.ParenthesizeNumber(UiMessages.ConvD(EdtLotsRitu.Text));
        SubData.First();
        do {
          k2 = " CODE=" + SqlHelper.QuoteValue(SubData.Code) + " and BUMO=" + SqlHelper.QuoteValue(SubData.Bumo);
          SqlHelper.LockWithCode(SubData.Code, true);

          // Raises STZAIK that is non-zero or null by the percentage. Example: 50 with the default
          // 30 gives 65.
          if (isSmallBtn) {
            k2 = SqlHelper.BetweenAnd(k2, " " + AppStartup.LedgerDb.NotEqOrNull("STZAIK", "0") + " " + p);
            if (r) {
              r = 0 <= SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set STZAIK=STZAIK*(100+" + upRate + ")/100,STDCOUNT=0,EMACOUNT=0 " +
                  SqlHelper.SetInputDate() + SqlHelper.PlusWhere(k2));
            }
          } else {
            // Seeds rows whose STZAIK is zero from LOTS. Example: LOTS 40 with the default 50
            // gives 20.
            k2 = SqlHelper.BetweenAnd(k2, " STZAIK=0 " + p);
            if (r) {
              r = 0 <= SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set STZAIK=LOTS*(" + lotsRitu + ")/100,STDCOUNT=0,EMACOUNT=0 " +
                  SqlHelper.SetInputDate() + SqlHelper.PlusWhere(k2));
            }
          }
        } while (SubData.Next() && r);

        if (r) {
          dPnlStZaikMent.SetTrans(true, MessageTranslator.TransMsg(11402));
          cBxSelectSmallZaik.Checked = false;
        } else {
          SqlHelper.RBTrans(MessageTranslator.TransMsg(11402));
        }
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(11402), ex);
      } finally {
        SubDh.GetSiboriData(true, null);
      }
    }
    /// <summary>
    /// Locks all heads, then runs MentStZaik once for each row of the distinct-SKAKU query, with
    /// the percentage from EdtHiritu. The work stays in the panel's transaction for the user to
    /// commit.
    /// </summary>
    private void BtnPlan_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      SeikTable g;
      decimal hiritu;
      if (!Decimal.TryParse(UiMessages.ConvS(EdtHiritu.Text), out hiritu)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(25166));
        return;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34480) + "\r\n\r\n" + MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      g = new SeikTable();
      bool r = true;
      try {
        int intInTrans = 0;
        intInTrans = SqlHelper.InTrans(MessageTranslator.TransMsg(11402));
        if (intInTrans == 1) {
          return;
        }

        if (intInTrans == 0) {
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(11402), true);
        }

        AppStartup.Log.Write(0, MessageTranslator.TransMsg(11402), true);
        SqlHelper.LockWithAllHead("", true, "", false);

        // MentStZaik runs once per distinct SKAKU among SKUBU=0 rows. The loop stops on the first
        // failure, and the transaction is then rolled back.
        if (g.GetSQL("select Distinct(SKAKU) from " + AppStartup.SeikTbl + " where SKUBU=0", false, null)) {
          string szSiborisakiWhere = SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked);
          do {
            r = MentStZaik(g.SalesConfirm, g.SalesConfirm, hiritu, szSiborisakiWhere, cBxSetZero.Checked);
            if (!r) {
              break;
            }
          } while (g.Next() && r);
        }
        if (r) {
          dPnlStZaikMent.SetTrans(true, MessageTranslator.TransMsg(11402));
          cBxSelectSmallZaik.Checked = false;
        } else {
          SqlHelper.RBTrans(MessageTranslator.TransMsg(11402));
        }
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(11402), ex);
      } finally {
        SubDh.GetSiboriData(true, null);
        g.Free();
      }
    }
    /// <summary>
    /// Turns the entered date into a period number with CaleFind and splits the periods there.
    /// Passing 0 as SKakuPV leaves out the SKAKU existence condition in MentStZaik.
    /// </summary>
    private void BtnDate_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      decimal hiritu;
      string S;
      int SDate;
      if (!Decimal.TryParse(UiMessages.ConvS(EdtHiritu.Text), out hiritu)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(25166));
        return;
      }

      S = UiMessages.SetYMD19S(EdtDate.Text);
      bool r;
      SDate = UiMessages.CaleFind(S, -1, out r);
      if (!r) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34481) + S);
        return;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(19401) + "\r\n\r\n" + MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      r = true;
      try {
        string szSiborisakiWhere;
        int intInTrans = 0;
        intInTrans = SqlHelper.InTrans(MessageTranslator.TransMsg(11402));
        if (intInTrans == 1) {
          return;
        }

        if (intInTrans == 0) {
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(11402), true);
        }

        AppStartup.Log.Write(0, MessageTranslator.TransMsg(11402), true);
        SqlHelper.LockWithAllHead("", true, "", false);

        szSiborisakiWhere = SubDh.SiboriWhereBun(SubDh.SearchPanel, SubDh.SearchPanel.BtnDo.Checked, SubDh.SearchPanel.BtnAnd.Checked);
        r = MentStZaik(SDate, 0, hiritu, szSiborisakiWhere, cBxSetZero.Checked);
        if (r) {
          dPnlStZaikMent.SetTrans(true, MessageTranslator.TransMsg(11402));
          cBxSelectSmallZaik.Checked = false;
        } else {
          SqlHelper.RBTrans(MessageTranslator.TransMsg(11402));
        }
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(11402), ex);
      } finally {
        SubDh.GetSiboriData(true, null);
      }
    }

    /// <summary>
    /// Recounts STDCOUNT from slips with EMA 0, and EMACOUNT from slips with EMA 1, 3 or 13, for
    /// each loaded row, optionally from a start date. Slips are counted once per CODE, BUMO and
    /// NDATE. Example: three EMA 0 slips on two dates give STDCOUNT 2.
    /// </summary>
    private void CountPV_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34476) + "\r\n\r\n" + MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      string k;
      string sql;
      string szSelect;
      bool r = true;
      try {
        int intInTrans = 0;
        intInTrans = SqlHelper.InTrans(MessageTranslator.TransMsg(11402));
        if (intInTrans == 1) {
          return;
        }

        if (intInTrans == 0) {
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(11402), true);
        }

        if (EdtStartCount.Text.isNotNull()) {
          k = " and s.NDATE>=" + SqlHelper.QuoteValue(UiMessages.SetYMD19S(EdtStartCount.Text));
        } else {
          k = "";
        }

        SubData.First();
        do {
          szSelect = " i.CODE=" + SqlHelper.QuoteValue(SubData.Code) + " and i.BUMO=" + SqlHelper.QuoteValue(SubData.Bumo);
          SqlHelper.LockWithCode(SubData.Code, true);

          if (r) {
            sql = "update " + AppStartup.ItemTbl + " i set STDCOUNT=(Select Count(s.CODE) from (Select distinct CODE,BUMO,NDATE from " + AppStartup.SlipTbl + " where EMA=0) s where s.CODE=i.CODE and s.BUMO=i.BUMO" + k + ")" + SqlHelper.PlusWhere(szSelect);
            r = 0 <= SqlHelper.ExeSQLNoInputDate(SqlHelper.SQL.Query.ReSetUpdateBetu(sql));
          }
          if (r) {
            sql = "update " + AppStartup.ItemTbl + " i set EMACOUNT=(Select Count(s.CODE) from (Select distinct CODE,BUMO,NDATE from " + AppStartup.SlipTbl + " where (EMA=1 or EMA=3 or EMA=13)) s where s.CODE=i.CODE and s.BUMO=i.BUMO" + k + ")" + SqlHelper.PlusWhere(szSelect);
            r = 0 <= SqlHelper.ExeSQLNoInputDate(SqlHelper.SQL.Query.ReSetUpdateBetu(sql));
          }
        } while (SubData.Next() && r);

        if (r) {
          dPnlStZaikMent.SetTrans(true, MessageTranslator.TransMsg(11402));
          cBxSelectSmallZaik.Checked = false;
        } else {
          SqlHelper.RBTrans(MessageTranslator.TransMsg(11402));
        }
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(11402), ex);
      } finally {
        SubDh.GetSiboriData(true, null);
      }
    }

    /// <summary>
    /// Resets both counts, and sets ZAIKMIN and TEMPZAIKMIN to 999999999999999 for each loaded row,
    /// which drops them from the large-stock filter.
    /// </summary>
    private void BtnSetFMRPParam_Click(object sender, EventArgs e) {
      if (TabCntMain.SelectedTab == TabMain) {
        TabCntMain.SelectedTab = TabSub;
      }

      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34477) + "\r\n\r\n" + MessageTranslator.TransMsg(34356))) {
        return;
      }

      if (SubDh.Grid.RowCount < 1) {
        UiMessages.MsgS(MessageTranslator.TransMsg(34461));
        return;
      }

      string szSelect;
      bool r = true;
      try {
        int intInTrans = 0;
        intInTrans = SqlHelper.InTrans(MessageTranslator.TransMsg(11402));
        if (intInTrans == 1) {
          return;
        }

        if (intInTrans == 0) {
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(11402), true);
        }

        SubData.First();
        do {
          szSelect = " CODE=" + SqlHelper.QuoteValue(SubData.Code)+ " and BUMO=" + SqlHelper.QuoteValue(SubData.Bumo);
          SqlHelper.LockWithCode(SubData.Code, true);

          if (r) {
            r = 0 <= SqlHelper.ExeSQL("update " + AppStartup.ItemTbl + " set EMACOUNT=0,STDCOUNT=0,ZAIKMIN=999999999999999,TEMPZAIKMIN=999999999999999" + SqlHelper.SetInputDate() + SqlHelper.PlusWhere(szSelect));
          }
        } while (SubData.Next() && r);

        if (r) {
          dPnlStZaikMent.SetTrans(true, MessageTranslator.TransMsg(11402));
          cBxSelectSmallZaik.Checked = false;
        } else {
          SqlHelper.RBTrans(MessageTranslator.TransMsg(11402));
        }
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(11402), ex);
      } finally {
        SubDh.GetSiboriData(true, null);
      }
    }

    /// <summary>
    /// Scales STZAIK by the change in average daily demand: PV1 to PVDivPV before the split against
    /// the rest after it. Day totals come from GetCDays. Returns false when DivPV is out of range,
    /// when either day total is zero, or when an update fails; callers then roll back.
    /// </summary>
    public bool MentStZaik(int DivPV, int SKakuPV, decimal KanwaParcent, string WhereSQL, bool SetZero) {
      bool r = false;

      decimal KanwaPar = KanwaParcent / 100;

      if (0 < DivPV && DivPV < AppGlobals.Maxb) {
        //************* 基準 *************
        string mae = "";
        string ato = "";
        decimal maeDay = 0;
        decimal atoDay = 0;
        for (int i = 1; i <= DivPV; i++) {
          if (i == 1) {
            mae = "s.PV" + i;
          } else {
            mae = mae + "+s.PV" + i;
          }
          maeDay = maeDay + UiMessages.GetCDays(0, i);
        }
        mae = " sum(" + mae + ")";
        for (int i = DivPV + 1; i <= AppGlobals.Maxb; i++) {
          if (i == DivPV + 1) {
            ato = "s.PV" + i;
          } else {
            ato = ato + "+s.PV" + i;
          }
          atoDay = atoDay + UiMessages.GetCDays(0, i);
        }
        ato = " sum(" + ato + ")";
        //************* 計算 *************
        if (maeDay != 0 && atoDay != 0) {
          string shosai;
          string jyoken;
          string zairitu;
          string sql;
          string all;
          string szPartsCode;
          // With a non-zero SKakuPV, only codes that have an SKUBU 0 row whose SKAKU equals DivPV
          // are used.
          if (SKakuPV == 0) {
            jyoken = "";
          } else {
            jyoken = "Exists(Select * From " + AppStartup.SeikTbl + " s0 Where s.CODE=s0.CODE and s.BUMO=s0.BUMO and " + 
              "s0.SKUBU=0"+" and s0.SKAKU=" + DivPV + ")";
          }
          // Averages are taken per CODE and BUMO from rows with SKUBU 3 or 6, within the item
          // grid's filter.
          shosai = "\r\n       Select s.CODE" +
              "\r\n             ,s.BUMO" +
              "\r\n             ,i.STZAIK" +
              "\r\n             ," + mae + "/" + SqlHelper.ParenthesizeNumber(maeDay) + " as AVG_BEFORE" +
              "\r\n             ," + ato + "/" + SqlHelper.ParenthesizeNumber(atoDay) + " as AVG_AFTER" +
              "\r\n       From " + AppStartup.SeikTbl + " s," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h" +
              "\r\n       Where i.CODE=s.CODE and i.BUMO=s.BUMO and s.SKUBU in (3,6) and i.CODE=h.CODE" +
              "\r\n         " + SqlHelper.AndPlus(jyoken) + SqlHelper.AndPlus(WhereSQL) +
              "\r\n       Group by s.CODE,s.BUMO,i.STZAIK";
          // Example: before 10 per day, after 15 per day, percentage 70 gives 1+(15-10)*0.7/10 =
          // 1.35, so STZAIK 100 becomes 135. Rows with a zero or null average are left out, so the
          // division never meets zero.
          zairitu = "1+((AVG_AFTER-AVG_BEFORE)*" + SqlHelper.ParenthesizeNumber(KanwaPar) + "/AVG_BEFORE)";
          all = "Select " + zairitu +
              "\r\n From (" + shosai +
              "\r\n       ) tmp" +
              "\r\n Where " + AppStartup.LedgerDb.NotEqOrNull("tmp.AVG_BEFORE", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("tmp.AVG_AFTER", "0");

          string selectCodeForMessage;
          // Builds one message line per affected row inside the SQL, showing the current STZAIK
          // and the new one cast to the STZAIK field type. The lines are logged before the update.
          szPartsCode = "Select " + SqlHelper.QuoteValue(MessageTranslator.TransMsg(395)) + SqlHelper.SQL.Joint() +
              "tmp.CODE" + SqlHelper.SQL.Joint() + SqlHelper.QuoteValue(MessageTranslator.TransMsg(145)) + SqlHelper.SQL.Joint() +
              "tmp.BUMO" + SqlHelper.SQL.Joint() + SqlHelper.QuoteValue(MessageTranslator.TransMsg(25320)) +
              SqlHelper.SQL.Joint() + SqlHelper.SQL.IntToStr("tmp.STZAIK", 0) + SqlHelper.SQL.Joint() +
              SqlHelper.QuoteValue(MessageTranslator.TransMsg(25321)) + SqlHelper.SQL.Joint() + SqlHelper.SQL.IntToStr(
              SqlHelper.SQL.Cast("tmp.STZAIK*(" + zairitu + ")", AppStartup.Teigi.Item.StZaik), 0) + " as CODE" +
              "\r\n From (" + shosai +
              "\r\n       ) tmp" +
              "\r\n Where " + AppStartup.LedgerDb.NotEqOrNull("tmp.AVG_BEFORE", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("tmp.AVG_AFTER", "0");

          selectCodeForMessage = "";
          var a16 = new DataRowEditor();
          if (a16.GetSQL(szPartsCode, false, null)) {
            do {
              selectCodeForMessage = selectCodeForMessage + a16.Code + "\r\n";
            } while (a16.Next());
          }
          if (selectCodeForMessage.isNotNull()) {
            AppStartup.Log.Write(1, MessageTranslator.TransMsg(34478) + "\r\n" + MessageTranslator.TransMsg(34479) + "\r\n" + selectCodeForMessage, true);
          }


          // The query in all ends in a where clause, so the added and conditions tie it to the row
          // being updated. The same correlated query supplies the factor and also limits which
          // rows are updated.
          sql = "update " + AppStartup.ItemTbl + " ui" +
              "\r\n Set STZAIK=STZAIK*(" + all + " and ui.CODE=tmp.CODE and ui.BUMO=tmp.BUMO)" + SqlHelper.SetInputDate() +
              "\r\n where Exists(" + all + " and ui.CODE=tmp.CODE and ui.BUMO=tmp.BUMO)";
          r= 0 <= SqlHelper.ExeSQL(SqlHelper.SQL.Query.ReSetUpdateBetu(sql));
          if (!r) {
              return r;
          }

          // With SetZero, rows with positive stock and no demand after the split are logged and
          // set to 0. These rows never get a factor, because a zero after-average is excluded
          // above.
          if (SetZero) {
            szPartsCode = "Select " + SqlHelper.QuoteValue(MessageTranslator.TransMsg(395)) + SqlHelper.SQL.Joint() +
                "tmp.CODE" + SqlHelper.SQL.Joint() + SqlHelper.QuoteValue(MessageTranslator.TransMsg(145)) + SqlHelper.SQL.Joint() +
                "tmp.BUMO" + SqlHelper.SQL.Joint() + SqlHelper.QuoteValue(MessageTranslator.TransMsg(25320)) +
                SqlHelper.SQL.Joint() + SqlHelper.SQL.IntToStr("tmp.STZAIK", 0) + SqlHelper.SQL.Joint() +
                SqlHelper.QuoteValue(MessageTranslator.TransMsg(25322)) + " as CODE" +
                "\r\n From (" + shosai +
                "\r\n       ) tmp" +
                "\r\n Where tmp.AVG_AFTER=0 and 0<tmp.STZAIK";
            selectCodeForMessage = "";
            a16 = new DataRowEditor();
            if (a16.GetSQL(szPartsCode, false, null)) {
              do {
                selectCodeForMessage = selectCodeForMessage + a16.Code + "\r\n";
              } while (a16.Next());
            }
            if (selectCodeForMessage.isNotNull()) {
              AppStartup.Log.Write(1, "\r\n" + selectCodeForMessage, true);
            }
            sql = "update " + AppStartup.ItemTbl + " ui" +
                "\r\n Set STZAIK=0" + SqlHelper.SetInputDate() +
                "\r\n where Exists(Select tmp.AVG_AFTER" +
                "\r\n              From (" + shosai +
                "\r\n                    ) tmp" +
                "\r\n              Where ui.CODE=tmp.CODE and ui.BUMO=tmp.BUMO" +
                "\r\n                and tmp.AVG_AFTER=0 and 0<tmp.STZAIK" +
                "\r\n              )";
            r= 0 <= SqlHelper.ExeSQL(SqlHelper.SQL.Query.ReSetUpdateBetu(sql));
          }
        }
      }

      return r;
    }

    /// <summary>
    /// Hiding the stock panel clears both stock filters and redraws, so the grid no longer hides
    /// rows through them.
    /// </summary>
    private void CBxSelectSmallZaik_VisibleChanged(object sender, EventArgs e) {
      if (!dPnlStZaikMent.Visible) {
        cBxSelectSmallZaik.Checked = false;
        cBxSelectLargeZaik.Checked = false;
        Redisplay(0);
      }
    }
    #endregion

    #region デザイナ
    /// <summary>
    /// Releases designer components before the base cleanup.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The six Tank items share one handler and are told apart by Tag.
    /// BtnSetSmallZaik and BtnSetZeroZaik share one handler, and so do the two stock checkboxes.
    /// MenuKoukiSyukei and the two MenuDoMent children get their handlers in Each_Load instead.
    /// </summary>
    private void InitializeComponent() {
      this.tabItem1 = new TabPage();
      this.PnlBaseItem1 = new SplitPanelControl();
      this.tabItem2 = new TabPage();
      this.PnlBaseItem2 = new SplitPanelControl();
      this.MenuDoMent = new MacroMenuItem();
      this.MenuDoMentProjOnly = new MacroMenuItem();
      this.MenuDoMentNotOnly = new MacroMenuItem();
      this.MenuMakeZaik = new MacroMenuItem();
      this.MenuMakeTank = new MacroMenuItem();
      this.MenuMakeTankForSlip = new MacroMenuItem();
      this.MenuMakeTankForGaic = new MacroMenuItem();
      this.MenuMakeTankForSkyu = new MacroMenuItem();
      this.MenuMakeTankAll = new MacroMenuItem();
      this.MenuMakeTankForWork = new MacroMenuItem();
      this.MenuMakeTankForKout = new MacroMenuItem();
      this.MenuMakeJika = new MacroMenuItem();
      this.MenuMakeJikaForStime = new MacroMenuItem();
      this.MenuMakeJikaForStimeKout = new MacroMenuItem();
      this.MenuMakeJikaForFlat = new MacroMenuItem();
      this.MenuMakeJikaAll = new MacroMenuItem();
      this.MenuMakeBaik = new MacroMenuItem();
      this.MenuMakeItemFromPrts = new MacroMenuItem();
      this.MenuCheckRireki = new MacroMenuItem();
      this.MenuReSetBumo = new MacroMenuItem();
      this.dPnlStZaikEndSet = new TransactionPanel();
      this.panel2 = new Panel();
      this.label35 = new Label();
      this.label34 = new Label();
      this.cBxSetLateDateUchikiri = new BindingCheckBox();
      this.BtnClearUchikiri = new MacroButton2();
      this.BtnUchikiribi = new MacroButton2();
      this.panel1 = new Panel();
      this.label33 = new Label();
      this.label32 = new Label();
      this.cBxSetLateDateStZaikEnd = new BindingCheckBox();
      this.BtnClearSTZaikEnd = new MacroButton2();
      this.BtnStZaikEnd = new MacroButton2();
      this.label2 = new Label();
      this.label1 = new Label();
      this.dPnlStZaikMent = new TransactionPanel();
      this.TabCntStZaikMent = new TabControl();
      this.TabPageAct = new TabPage();
      this.label17 = new Label();
      this.panel4 = new Panel();
      this.BtnSetFMRPParam = new MacroButton2();
      this.label3 = new Label();
      this.panel3 = new Panel();
      this.BtnCount = new MacroButton2();
      this.EdtStartCount = new TTextBox();
      this.label16 = new Label();
      this.label8 = new Label();
      this.label7 = new Label();
      this.panel9 = new Panel();
      this.cBxSelectSmallZaik = new BindingCheckBox();
      this.EdtLotsRitu = new TTextBox();
      this.EdtUpRate = new TTextBox();
      this.EdtSelectEmaCount = new TTextBox();
      this.BtnSetZeroZaik = new MacroButton2();
      this.BtnSetSmallZaik = new MacroButton2();
      this.label15 = new Label();
      this.label14 = new Label();
      this.label13 = new Label();
      this.panel8 = new Panel();
      this.cBxSelectLargeZaik = new BindingCheckBox();
      this.label18 = new Label();
      this.EdtSetStZaik = new TTextBox();
      this.BtnSetLargZaik = new MacroButton2();
      this.label12 = new Label();
      this.label11 = new Label();
      this.label10 = new Label();
      this.label9 = new Label();
      this.TabPagePlan = new TabPage();
      this.cBxSetZero = new BindingCheckBox();
      this.label31 = new Label();
      this.EdtHiritu = new TTextBox();
      this.label29 = new Label();
      this.label28 = new Label();
      this.panel11 = new Panel();
      this.EdtDate = new TTextBox();
      this.BtnDate = new MacroButton2();
      this.label27 = new Label();
      this.panel10 = new Panel();
      this.BtnPlan = new MacroButton2();
      this.MenuMentStZaik = new MacroMenuItem();
      this.MenuStZaikMent = new MacroMenuItem();
      this.MenuStZaikEndSet = new MacroMenuItem();
      this.MenuMakeItem = new MacroMenuItem();
      this.MenuKoukiSyukei = new MacroMenuItem();
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
      this.DPanelSQL.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      this.DPnlTrans.SuspendLayout();
      this.BatchPanel.SuspendLayout();
      this.DPnlCale.SuspendLayout();
      this.SplitBase.SuspendLayout();
      this.DPnlSort.SuspendLayout();
      this.plSort.SuspendLayout();
      this.tabItem1.SuspendLayout();
      this.tabItem2.SuspendLayout();
      this.dPnlStZaikEndSet.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel1.SuspendLayout();
      this.dPnlStZaikMent.SuspendLayout();
      this.TabCntStZaikMent.SuspendLayout();
      this.TabPageAct.SuspendLayout();
      this.panel4.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel9.SuspendLayout();
      this.panel8.SuspendLayout();
      this.TabPagePlan.SuspendLayout();
      this.panel11.SuspendLayout();
      this.panel10.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Location = new Point(14, 457);
      this.DPanelSQL.Margin = new Padding(4);
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // DockPanelCondition
      // 
      this.DockPanelCondition.Margin = new Padding(4);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Margin = new Padding(4);
      this.PnlHeader.Size = new Size(1016, 32);
      // 
      // TabCntMain
      // 
      this.TabCntMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.TabCntMain.Controls.Add(this.tabItem1);
      this.TabCntMain.Controls.Add(this.tabItem2);
      this.TabCntMain.Location = new Point(4, 9);
      this.TabCntMain.Margin = new Padding(4);
      this.TabCntMain.Size = new Size(255, 115);
      this.TabCntMain.Controls.SetChildIndex(this.tabItem2, 0);
      this.TabCntMain.Controls.SetChildIndex(this.tabItem1, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
      // 
      // TabMain
      // 
      this.TabMain.Size = new Size(247, 89);
      // 
      // PnlBaseMain
      // 
      this.PnlBaseMain.Size = new Size(241, 83);
      // 
      // TabSub
      // 
      this.TabSub.Size = new Size(247, 89);
      // 
      // PnlBaseSub
      // 
      this.PnlBaseSub.Size = new Size(241, 83);
      // 
      // DPnlTrans
      // 
      this.DPnlTrans.Location = new Point(721, 384);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      // 
      // BatchPanel
      // 
      this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      // 
      // DPnlCale
      // 
      this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
      // 
      // DPnlSort
      // 
      this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
      // 
      // tabItem1
      // 
      this.tabItem1.Controls.Add(this.PnlBaseItem1);
      this.tabItem1.Location = new Point(4, 22);
      this.tabItem1.Name = "TabItem1";
      this.tabItem1.Padding = new Padding(3);
      this.tabItem1.Size = new Size(156, 104);
      this.tabItem1.TabIndex = 4;
      this.tabItem1.Text = MessageTranslator.TransMsg(30608);
      this.tabItem1.UseVisualStyleBackColor = true;
      // 
      // PnlBaseItem1
      // 
      this.PnlBaseItem1.Dock = DockStyle.Fill;
      this.PnlBaseItem1.Location = new Point(3, 3);
      this.PnlBaseItem1.Name = "PnlBaseItem1";
      this.PnlBaseItem1.Size = new Size(150, 98);
      this.PnlBaseItem1.SplitterDistance = 47;
      this.PnlBaseItem1.TabIndex = 26;
      // 
      // tabItem2
      // 
      this.tabItem2.Controls.Add(this.PnlBaseItem2);
      this.tabItem2.Location = new Point(4, 22);
      this.tabItem2.Name = "TabItem2";
      this.tabItem2.Padding = new Padding(3);
      this.tabItem2.Size = new Size(156, 104);
      this.tabItem2.TabIndex = 5;
      this.tabItem2.Text = MessageTranslator.TransMsg(30609);
      this.tabItem2.UseVisualStyleBackColor = true;
      // 
      // PnlBaseItem2
      // 
      this.PnlBaseItem2.Dock = DockStyle.Fill;
      this.PnlBaseItem2.Location = new Point(3, 3);
      this.PnlBaseItem2.Name = "PnlBaseItem2";
      this.PnlBaseItem2.Size = new Size(150, 98);
      this.PnlBaseItem2.SplitterDistance = 47;
      this.PnlBaseItem2.TabIndex = 27;
      // 
      // MenuDoMent
      // 
      this.MenuDoMent.DropDownItems.AddRange(new ToolStripItem[] { this.MenuDoMentProjOnly, this.MenuDoMentNotOnly });
      this.MenuDoMent.Name = "MenuDoMent";
      this.MenuDoMent.Size = new Size(377, 22);
      this.MenuDoMent.Text = MessageTranslator.TransMsg(34482);
      // 
      // MenuDoMentProjOnly
      // 
      this.MenuDoMentProjOnly.Name = "MenuDoMentProjOnly";
      this.MenuDoMentProjOnly.Size = new Size(377, 22);
      this.MenuDoMentProjOnly.Text = MessageTranslator.TransMsg(34483);
      // 
      // MenuDoMentNotOnly
      // 
      this.MenuDoMentNotOnly.Name = "MenuDoMentNotOnly";
      this.MenuDoMentNotOnly.Size = new Size(377, 22);
      this.MenuDoMentNotOnly.Text = MessageTranslator.TransMsg(34484);
      // 
      // MenuMakeZaik
      // 
      this.MenuMakeZaik.Name = "MenuMakeZaik";
      this.MenuMakeZaik.Size = new Size(166, 22);
      this.MenuMakeZaik.Text = MessageTranslator.TransMsg(34485);
      this.MenuMakeZaik.Click += new EventHandler(this.MenuMakeZaik_Click);
      // 
      // MenuMakeTank
      // 
      this.MenuMakeTank.DropDownItems.AddRange(new ToolStripItem[] { this.MenuMakeTankForSlip, this.MenuMakeTankForGaic, this.MenuMakeTankForSkyu, this.MenuMakeTankAll, this.MenuMakeTankForWork, this.MenuMakeTankForKout });
      this.MenuMakeTank.Name = "MenuMakeTank";
      this.MenuMakeTank.Size = new Size(166, 22);
      this.MenuMakeTank.Text = MessageTranslator.TransMsg(4729);
      // 
      // MenuMakeTankForSlip
      // 
      this.MenuMakeTankForSlip.Name = "MenuMakeTankForSlip";
      this.MenuMakeTankForSlip.Size = new Size(180, 22);
      this.MenuMakeTankForSlip.Tag = "0";
      this.MenuMakeTankForSlip.Text = MessageTranslator.TransMsg(45256);
      this.MenuMakeTankForSlip.Click += new EventHandler(this.MenuMakeTankForSlip_Click);
      // 
      // MenuMakeTankForGaic
      // 
      this.MenuMakeTankForGaic.Name = "MenuMakeTankForGaic";
      this.MenuMakeTankForGaic.Size = new Size(180, 22);
      this.MenuMakeTankForGaic.Tag = "4";
      this.MenuMakeTankForGaic.Text = MessageTranslator.TransMsg(45257);
      this.MenuMakeTankForGaic.Click += new EventHandler(this.MenuMakeTankForSlip_Click);
      // 
      // MenuMakeTankForSkyu
      // 
      this.MenuMakeTankForSkyu.Name = "MenuMakeTankForSkyu";
      this.MenuMakeTankForSkyu.Size = new Size(180, 22);
      this.MenuMakeTankForSkyu.Tag = "6";
      this.MenuMakeTankForSkyu.Text = MessageTranslator.TransMsg(45258);
      this.MenuMakeTankForSkyu.Click += new EventHandler(this.MenuMakeTankForSlip_Click);
      // 
      // MenuMakeTankAll
      // 
      this.MenuMakeTankAll.Name = "MenuMakeTankAll";
      this.MenuMakeTankAll.Size = new Size(180, 22);
      this.MenuMakeTankAll.Tag = "8";
      this.MenuMakeTankAll.Text = MessageTranslator.TransMsg(37398);
      this.MenuMakeTankAll.Click += new EventHandler(this.MenuMakeTankForSlip_Click);
      // 
      // MenuMakeTankForWork
      // 
      this.MenuMakeTankForWork.Name = "MenuMakeTankForWork";
      this.MenuMakeTankForWork.Size = new Size(180, 22);
      this.MenuMakeTankForWork.Tag = "2";
      this.MenuMakeTankForWork.Text = MessageTranslator.TransMsg(45259);
      this.MenuMakeTankForWork.Click += new EventHandler(this.MenuMakeTankForSlip_Click);
      // 
      // MenuMakeTankForKout
      // 
      this.MenuMakeTankForKout.Name = "MenuMakeTankForKout";
      this.MenuMakeTankForKout.Size = new Size(180, 22);
      this.MenuMakeTankForKout.Tag = "9";
      this.MenuMakeTankForKout.Text = MessageTranslator.TransMsg(37400);
      this.MenuMakeTankForKout.Click += new EventHandler(this.MenuMakeTankForSlip_Click);
      // 
      // MenuMakeJika
      // 
      this.MenuMakeJika.DropDownItems.AddRange(new ToolStripItem[] { this.MenuMakeJikaForStime, this.MenuMakeJikaForStimeKout, this.MenuMakeJikaForFlat, this.MenuMakeJikaAll });
      this.MenuMakeJika.Name = "MenuMakeJika";
      this.MenuMakeJika.Size = new Size(178, 22);
      this.MenuMakeJika.Text = MessageTranslator.TransMsg(13992);
      // 
      // MenuMakeJikaForStime
      // 
      this.MenuMakeJikaForStime.Name = "MenuMakeJikaForStime";
      this.MenuMakeJikaForStime.Size = new Size(215, 22);
      this.MenuMakeJikaForStime.Text = MessageTranslator.TransMsg(37386);
      this.MenuMakeJikaForStime.Click += new EventHandler(this.MenuMakeJikaForStime_Click);
      // 
      // MenuMakeJikaForStimeKout
      // 
      this.MenuMakeJikaForStimeKout.Name = "MenuMakeJikaForStimeKout";
      this.MenuMakeJikaForStimeKout.Size = new Size(215, 22);
      this.MenuMakeJikaForStimeKout.Text = MessageTranslator.TransMsg(37387);
      this.MenuMakeJikaForStimeKout.Click += new EventHandler(this.MenuMakeJikaForStimeKout_Click);
      // 
      // MenuMakeJikaForFlat
      // 
      this.MenuMakeJikaForFlat.Name = "MenuMakeJikaForFlat";
      this.MenuMakeJikaForFlat.Size = new Size(215, 22);
      this.MenuMakeJikaForFlat.Text = MessageTranslator.TransMsg(37388);
      this.MenuMakeJikaForFlat.Click += new EventHandler(this.MenuMakeJikaForFlat_Click);
      // 
      // MenuMakeJikaAll
      // 
      this.MenuMakeJikaAll.Name = "MenuMakeJikaAll";
      this.MenuMakeJikaAll.Size = new Size(215, 22);
      this.MenuMakeJikaAll.Text = MessageTranslator.TransMsg(37389);
      this.MenuMakeJikaAll.Click += new EventHandler(this.MenuMakeJikaAll_Click);
      // 
      // MenuMakeBaik
      // 
      this.MenuMakeBaik.Name = "MenuMakeBaik";
      this.MenuMakeBaik.Size = new Size(183, 22);
      this.MenuMakeBaik.Text = MessageTranslator.TransMsg(4739);
      this.MenuMakeBaik.Click += new EventHandler(this.MenuMakeBaik_Click);
      // 
      // MenuMakeItemFromPrts
      // 
      this.MenuMakeItemFromPrts.Name = "MenuMakeItemFromPrts";
      this.MenuMakeItemFromPrts.Size = new Size(183, 22);
      this.MenuMakeItemFromPrts.Text = MessageTranslator.TransMsg(9526);
      this.MenuMakeItemFromPrts.Click += new EventHandler(this.MenuMakeItemFromPrts_Click);
      // 
      // MenuCheckRireki
      // 
      this.MenuCheckRireki.Name = "MenuCheckRireki";
      this.MenuCheckRireki.Size = new Size(183, 22);
      this.MenuCheckRireki.Text = MessageTranslator.TransMsg(4741);
      this.MenuCheckRireki.Click += new EventHandler(this.MenuCheckRireki_Click);
      // 
      // MenuReSetBumo
      // 
      this.MenuReSetBumo.Name = "MenuReSetBumo";
      this.MenuReSetBumo.Size = new Size(183, 22);
      this.MenuReSetBumo.Text = MessageTranslator.TransMsg(13378);
      this.MenuReSetBumo.Click += new EventHandler(this.MenuReSetBumo_Click);
      // 
      // dPnlStZaikEndSet
      // 
      this.dPnlStZaikEndSet._BtnCancelText = MessageTranslator.TransMsg(3770);
      this.dPnlStZaikEndSet._BtnDoText = MessageTranslator.TransMsg(3852);
      this.dPnlStZaikEndSet._CanClose = true;
      this.dPnlStZaikEndSet._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
      this.dPnlStZaikEndSet._HeaderText = MessageTranslator.TransMsg(24439);
      this.dPnlStZaikEndSet.BorderStyle = BorderStyle.FixedSingle;
      this.dPnlStZaikEndSet.Controls.Add(this.panel2);
      this.dPnlStZaikEndSet.Controls.Add(this.panel1);
      this.dPnlStZaikEndSet.Location = new Point(513, 599);
      this.dPnlStZaikEndSet.MinimumSize = new Size(100, 28);
      this.dPnlStZaikEndSet.Name = "dPnlStZaikEndSet";
      this.dPnlStZaikEndSet.Size = new Size(401, 388);
      this.dPnlStZaikEndSet.TabIndex = 41;
      this.dPnlStZaikEndSet.Visible = false;
      // 
      // panel2
      // 
      this.panel2.BorderStyle = BorderStyle.Fixed3D;
      this.panel2.Controls.Add(this.label35);
      this.panel2.Controls.Add(this.label34);
      this.panel2.Controls.Add(this.cBxSetLateDateUchikiri);
      this.panel2.Controls.Add(this.BtnClearUchikiri);
      this.panel2.Controls.Add(this.BtnUchikiribi);
      this.panel2.Location = new Point(21, 217);
      this.panel2.Name = "panel2";
      this.panel2.Size = new Size(356, 141);
      this.panel2.TabIndex = 19;
      // 
      // label35
      // 
      this.label35.AutoSize = true;
      this.label35.Location = new Point(103, 98);
      this.label35.Name = "label35";
      this.label35.Size = new Size(121, 12);
      this.label35.TabIndex = 21;
      this.label35.Text = MessageTranslator.TransMsg(24441);
      // 
      // label34
      // 
      this.label34.Location = new Point(103, 23);
      this.label34.Name = "label34";
      this.label34.Size = new Size(240, 25);
      this.label34.TabIndex = 20;
      this.label34.Text = MessageTranslator.TransMsg(24440);
      // 
      // cBxSetLateDateUchikiri
      // 
      this.cBxSetLateDateUchikiri.AutoSize = true;
      this.cBxSetLateDateUchikiri.Checked = true;
      this.cBxSetLateDateUchikiri.CheckState = CheckState.Checked;
      this.cBxSetLateDateUchikiri.Location = new Point(24, 62);
      this.cBxSetLateDateUchikiri.Name = "cBxSetLateDateUchikiri";
      this.cBxSetLateDateUchikiri.Size = new Size(247, 16);
      this.cBxSetLateDateUchikiri.TabIndex = 19;
      this.cBxSetLateDateUchikiri.Text = MessageTranslator.TransMsg(34487);
      this.cBxSetLateDateUchikiri.UseVisualStyleBackColor = true;
      // 
      // BtnClearUchikiri
      // 
      this.BtnClearUchikiri.Location = new Point(24, 93);
      this.BtnClearUchikiri.Name = "BtnClearUchikiri";
      this.BtnClearUchikiri.Size = new Size(66, 22);
      this.BtnClearUchikiri.TabIndex = 18;
      this.BtnClearUchikiri.Tag = "3";
      this.BtnClearUchikiri.Text = MessageTranslator.TransMsg(3988);
      this.BtnClearUchikiri.UseVisualStyleBackColor = true;
      this.BtnClearUchikiri.Click += new EventHandler(this.BtnClearUchikiri_Click);
      // 
      // BtnUchikiribi
      // 
      this.BtnUchikiribi.Location = new Point(24, 22);
      this.BtnUchikiribi.Name = "BtnUchikiribi";
      this.BtnUchikiribi.Size = new Size(66, 22);
      this.BtnUchikiribi.TabIndex = 17;
      this.BtnUchikiribi.Tag = "2";
      this.BtnUchikiribi.Text = MessageTranslator.TransMsg(3988);
      this.BtnUchikiribi.UseVisualStyleBackColor = true;
      this.BtnUchikiribi.Click += new EventHandler(this.UchikiribiKumiawase_Click);
      // 
      // panel1
      // 
      this.panel1.BorderStyle = BorderStyle.Fixed3D;
      this.panel1.Controls.Add(this.label33);
      this.panel1.Controls.Add(this.label32);
      this.panel1.Controls.Add(this.cBxSetLateDateStZaikEnd);
      this.panel1.Controls.Add(this.BtnClearSTZaikEnd);
      this.panel1.Controls.Add(this.BtnStZaikEnd);
      this.panel1.Location = new Point(21, 50);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(356, 141);
      this.panel1.TabIndex = 17;
      // 
      // label33
      // 
      this.label33.AutoSize = true;
      this.label33.Location = new Point(103, 100);
      this.label33.Name = "label33";
      this.label33.Size = new Size(169, 12);
      this.label33.TabIndex = 19;
      this.label33.Text = MessageTranslator.TransMsg(24443);
      // 
      // label32
      // 
      this.label32.Location = new Point(103, 20);
      this.label32.Name = "label32";
      this.label32.Size = new Size(238, 25);
      this.label32.TabIndex = 18;
      this.label32.Text = MessageTranslator.TransMsg(24442);
      // 
      // cBxSetLateDateStZaikEnd
      // 
      this.cBxSetLateDateStZaikEnd.AutoSize = true;
      this.cBxSetLateDateStZaikEnd.Location = new Point(24, 62);
      this.cBxSetLateDateStZaikEnd.Name = "cBxSetLateDateStZaikEnd";
      this.cBxSetLateDateStZaikEnd.Size = new Size(247, 16);
      this.cBxSetLateDateStZaikEnd.TabIndex = 17;
      this.cBxSetLateDateStZaikEnd.Text = MessageTranslator.TransMsg(24444);
      this.cBxSetLateDateStZaikEnd.UseVisualStyleBackColor = true;
      // 
      // BtnClearSTZaikEnd
      // 
      this.BtnClearSTZaikEnd.Location = new Point(24, 95);
      this.BtnClearSTZaikEnd.Name = "BtnClearSTZaikEnd";
      this.BtnClearSTZaikEnd.Size = new Size(66, 22);
      this.BtnClearSTZaikEnd.TabIndex = 16;
      this.BtnClearSTZaikEnd.Tag = "1";
      this.BtnClearSTZaikEnd.Text = MessageTranslator.TransMsg(3988);
      this.BtnClearSTZaikEnd.UseVisualStyleBackColor = true;
      this.BtnClearSTZaikEnd.Click += new EventHandler(this.BtnClearSTZaikEnd_Click);
      // 
      // BtnStZaikEnd
      // 
      this.BtnStZaikEnd.Location = new Point(24, 20);
      this.BtnStZaikEnd.Name = "BtnStZaikEnd";
      this.BtnStZaikEnd.Size = new Size(66, 22);
      this.BtnStZaikEnd.TabIndex = 15;
      this.BtnStZaikEnd.Text = MessageTranslator.TransMsg(3988);
      this.BtnStZaikEnd.UseVisualStyleBackColor = true;
      this.BtnStZaikEnd.Click += new EventHandler(this.StZaikEnd_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new Point(24, 211);
      this.label2.Name = "label2";
      this.label2.Size = new Size(51, 12);
      this.label2.TabIndex = 20;
      this.label2.Text = MessageTranslator.TransMsg(34486);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new Point(24, 43);
      this.label1.Name = "label1";
      this.label1.Size = new Size(99, 12);
      this.label1.TabIndex = 18;
      this.label1.Text = MessageTranslator.TransMsg(34488);
      // 
      // dPnlStZaikMent
      // 
      this.dPnlStZaikMent._BtnCancelText = MessageTranslator.TransMsg(3770);
      this.dPnlStZaikMent._BtnDoText = MessageTranslator.TransMsg(10252);
      this.dPnlStZaikMent._CanClose = true;
      this.dPnlStZaikMent._DPnlStyle = AppGlobals.DPnlStyle.InTrans;
      this.dPnlStZaikMent._HeaderText = MessageTranslator.TransMsg(11402);
      this.dPnlStZaikMent.BorderStyle = BorderStyle.FixedSingle;
      this.dPnlStZaikMent.Controls.Add(this.TabCntStZaikMent);
      this.dPnlStZaikMent.Location = new Point(438, 634);
      this.dPnlStZaikMent.MinimumSize = new Size(100, 28);
      this.dPnlStZaikMent.Name = "dPnlStZaikMent";
      this.dPnlStZaikMent.Size = new Size(426, 580);
      this.dPnlStZaikMent.TabIndex = 42;
      this.dPnlStZaikMent.Visible = false;
      this.dPnlStZaikMent.VisibleChanged += new EventHandler(this.CBxSelectSmallZaik_VisibleChanged);
      // 
      // TabCntStZaikMent
      // 
      this.TabCntStZaikMent.Controls.Add(this.TabPageAct);
      this.TabCntStZaikMent.Controls.Add(this.TabPagePlan);
      this.TabCntStZaikMent.Location = new Point(3, 31);
      this.TabCntStZaikMent.Name = "TabCntStZaikMent";
      this.TabCntStZaikMent.SelectedIndex = 0;
      this.TabCntStZaikMent.Size = new Size(418, 544);
      this.TabCntStZaikMent.TabIndex = 1;
      // 
      // TabPageAct
      // 
      this.TabPageAct.Controls.Add(this.label17);
      this.TabPageAct.Controls.Add(this.panel4);
      this.TabPageAct.Controls.Add(this.label3);
      this.TabPageAct.Controls.Add(this.panel3);
      this.TabPageAct.Controls.Add(this.label8);
      this.TabPageAct.Controls.Add(this.label7);
      this.TabPageAct.Controls.Add(this.panel9);
      this.TabPageAct.Controls.Add(this.panel8);
      this.TabPageAct.Location = new Point(4, 22);
      this.TabPageAct.Name = "TabPageAct";
      this.TabPageAct.Padding = new Padding(3);
      this.TabPageAct.Size = new Size(410, 518);
      this.TabPageAct.TabIndex = 0;
      this.TabPageAct.Text = MessageTranslator.TransMsg(15356);
      this.TabPageAct.UseVisualStyleBackColor = true;
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.ForeColor = Color.Navy;
      this.label17.Location = new Point(26, 433);
      this.label17.Name = "label17";
      this.label17.Size = new Size(195, 12);
      this.label17.TabIndex = 12;
      this.label17.Text = MessageTranslator.TransMsg(11412);
      // 
      // panel4
      // 
      this.panel4.BorderStyle = BorderStyle.Fixed3D;
      this.panel4.Controls.Add(this.BtnSetFMRPParam);
      this.panel4.Location = new Point(25, 439);
      this.panel4.Name = "panel4";
      this.panel4.Size = new Size(360, 53);
      this.panel4.TabIndex = 11;
      // 
      // BtnSetFMRPParam
      // 
      this.BtnSetFMRPParam.Location = new Point(270, 14);
      this.BtnSetFMRPParam.Name = "BtnSetFMRPParam";
      this.BtnSetFMRPParam.Size = new Size(66, 22);
      this.BtnSetFMRPParam.TabIndex = 9;
      this.BtnSetFMRPParam.Text = MessageTranslator.TransMsg(2573);
      this.BtnSetFMRPParam.UseVisualStyleBackColor = true;
      this.BtnSetFMRPParam.Click += new EventHandler(this.BtnSetFMRPParam_Click);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new Point(25, 338);
      this.label3.Name = "label3";
      this.label3.Size = new Size(173, 12);
      this.label3.TabIndex = 10;
      this.label3.Text = MessageTranslator.TransMsg(34489);
      // 
      // panel3
      // 
      this.panel3.BorderStyle = BorderStyle.Fixed3D;
      this.panel3.Controls.Add(this.BtnCount);
      this.panel3.Controls.Add(this.EdtStartCount);
      this.panel3.Controls.Add(this.label16);
      this.panel3.Location = new Point(25, 346);
      this.panel3.Name = "panel3";
      this.panel3.Size = new Size(360, 69);
      this.panel3.TabIndex = 9;
      // 
      // BtnCount
      // 
      this.BtnCount.Location = new Point(270, 27);
      this.BtnCount.Name = "BtnCount";
      this.BtnCount.Size = new Size(66, 22);
      this.BtnCount.TabIndex = 10;
      this.BtnCount.Tag = "3";
      this.BtnCount.Text = MessageTranslator.TransMsg(3988);
      this.BtnCount.UseVisualStyleBackColor = true;
      this.BtnCount.Click += new EventHandler(this.CountPV_Click);
      // 
      // EdtStartCount
      // 
      this.EdtStartCount.Location = new Point(49, 29);
      this.EdtStartCount.Name = "EdtStartCount";
      this.EdtStartCount.Size = new Size(66, 19);
      this.EdtStartCount.TabIndex = 9;
      this.EdtStartCount.Tag = "4";
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new Point(20, 14);
      this.label16.Name = "label16";
      this.label16.Size = new Size(87, 12);
      this.label16.TabIndex = 8;
      this.label16.Text = MessageTranslator.TransMsg(11413);
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new Point(26, 182);
      this.label8.Name = "label8";
      this.label8.Size = new Size(157, 12);
      this.label8.TabIndex = 3;
      this.label8.Text = MessageTranslator.TransMsg(11409);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new Point(26, 18);
      this.label7.Name = "label7";
      this.label7.Size = new Size(157, 12);
      this.label7.TabIndex = 2;
      this.label7.Text = MessageTranslator.TransMsg(11408);
      // 
      // panel9
      // 
      this.panel9.BorderStyle = BorderStyle.Fixed3D;
      this.panel9.Controls.Add(this.cBxSelectSmallZaik);
      this.panel9.Controls.Add(this.EdtLotsRitu);
      this.panel9.Controls.Add(this.EdtUpRate);
      this.panel9.Controls.Add(this.EdtSelectEmaCount);
      this.panel9.Controls.Add(this.BtnSetZeroZaik);
      this.panel9.Controls.Add(this.BtnSetSmallZaik);
      this.panel9.Controls.Add(this.label15);
      this.panel9.Controls.Add(this.label14);
      this.panel9.Controls.Add(this.label13);
      this.panel9.Location = new Point(26, 190);
      this.panel9.Name = "panel9";
      this.panel9.Size = new Size(360, 132);
      this.panel9.TabIndex = 1;
      // 
      // cBxSelectSmallZaik
      // 
      this.cBxSelectSmallZaik.Appearance = Appearance.Button;
      this.cBxSelectSmallZaik.ForeColor = Color.MediumBlue;
      this.cBxSelectSmallZaik.Location = new Point(269, 14);
      this.cBxSelectSmallZaik.Name = "cBxSelectSmallZaik";
      this.cBxSelectSmallZaik.Size = new Size(66, 22);
      this.cBxSelectSmallZaik.TabIndex = 9;
      this.cBxSelectSmallZaik.Tag = "1";
      this.cBxSelectSmallZaik.Text = MessageTranslator.TransMsg(4500);
      this.cBxSelectSmallZaik.TextAlign = ContentAlignment.MiddleCenter;
      this.cBxSelectSmallZaik.UseVisualStyleBackColor = true;
      this.cBxSelectSmallZaik.CheckedChanged += new EventHandler(this.CBxSelectSmallZaik_CheckedChanged);
      this.cBxSelectSmallZaik.Click += new EventHandler(this.CBxSelectSmallZaik_Click);
      // 
      // EdtLotsRitu
      // 
      this.EdtLotsRitu.Location = new Point(21, 88);
      this.EdtLotsRitu.Name = "EdtLotsRitu";
      this.EdtLotsRitu.Size = new Size(51, 19);
      this.EdtLotsRitu.TabIndex = 8;
      this.EdtLotsRitu.Tag = "3";
      this.EdtLotsRitu.Text = "50";
      // 
      // EdtUpRate
      // 
      this.EdtUpRate.Location = new Point(21, 52);
      this.EdtUpRate.Name = "EdtUpRate";
      this.EdtUpRate.Size = new Size(51, 19);
      this.EdtUpRate.TabIndex = 7;
      this.EdtUpRate.Tag = "2";
      this.EdtUpRate.Text = "30";
      // 
      // EdtSelectEmaCount
      // 
      this.EdtSelectEmaCount.Location = new Point(21, 16);
      this.EdtSelectEmaCount.Name = "EdtSelectEmaCount";
      this.EdtSelectEmaCount.Size = new Size(51, 19);
      this.EdtSelectEmaCount.TabIndex = 6;
      this.EdtSelectEmaCount.Tag = "1";
      this.EdtSelectEmaCount.Text = "3";
      // 
      // BtnSetZeroZaik
      // 
      this.BtnSetZeroZaik.Location = new Point(269, 94);
      this.BtnSetZeroZaik.Name = "BtnSetZeroZaik";
      this.BtnSetZeroZaik.Size = new Size(66, 22);
      this.BtnSetZeroZaik.TabIndex = 5;
      this.BtnSetZeroZaik.Tag = "2";
      this.BtnSetZeroZaik.Text = MessageTranslator.TransMsg(3988);
      this.BtnSetZeroZaik.UseVisualStyleBackColor = true;
      this.BtnSetZeroZaik.Click += new EventHandler(this.BtnSetZeroZaik_Click);
      // 
      // BtnSetSmallZaik
      // 
      this.BtnSetSmallZaik.Location = new Point(269, 50);
      this.BtnSetSmallZaik.Name = "BtnSetSmallZaik";
      this.BtnSetSmallZaik.Size = new Size(66, 22);
      this.BtnSetSmallZaik.TabIndex = 4;
      this.BtnSetSmallZaik.Tag = "2";
      this.BtnSetSmallZaik.Text = MessageTranslator.TransMsg(3988);
      this.BtnSetSmallZaik.UseVisualStyleBackColor = true;
      this.BtnSetSmallZaik.Click += new EventHandler(this.BtnSetZeroZaik_Click);
      // 
      // label15
      // 
      this.label15.Location = new Point(75, 91);
      this.label15.Name = "label15";
      this.label15.Size = new Size(176, 25);
      this.label15.TabIndex = 2;
      this.label15.Text = MessageTranslator.TransMsg(21830);
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new Point(75, 55);
      this.label14.Name = "label14";
      this.label14.Size = new Size(70, 12);
      this.label14.TabIndex = 1;
      this.label14.Text = MessageTranslator.TransMsg(34490);
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new Point(75, 19);
      this.label13.Name = "label13";
      this.label13.Size = new Size(145, 12);
      this.label13.TabIndex = 0;
      this.label13.Text = MessageTranslator.TransMsg(11410);
      // 
      // panel8
      // 
      this.panel8.BorderStyle = BorderStyle.Fixed3D;
      this.panel8.Controls.Add(this.cBxSelectLargeZaik);
      this.panel8.Controls.Add(this.label18);
      this.panel8.Controls.Add(this.EdtSetStZaik);
      this.panel8.Controls.Add(this.BtnSetLargZaik);
      this.panel8.Controls.Add(this.label12);
      this.panel8.Controls.Add(this.label11);
      this.panel8.Controls.Add(this.label10);
      this.panel8.Controls.Add(this.label9);
      this.panel8.Location = new Point(26, 26);
      this.panel8.Name = "panel8";
      this.panel8.Size = new Size(360, 141);
      this.panel8.TabIndex = 0;
      // 
      // cBxSelectLargeZaik
      // 
      this.cBxSelectLargeZaik.Appearance = Appearance.Button;
      this.cBxSelectLargeZaik.ForeColor = Color.MediumBlue;
      this.cBxSelectLargeZaik.Location = new Point(269, 21);
      this.cBxSelectLargeZaik.Name = "cBxSelectLargeZaik";
      this.cBxSelectLargeZaik.Size = new Size(66, 22);
      this.cBxSelectLargeZaik.TabIndex = 8;
      this.cBxSelectLargeZaik.Text = MessageTranslator.TransMsg(4500);
      this.cBxSelectLargeZaik.TextAlign = ContentAlignment.MiddleCenter;
      this.cBxSelectLargeZaik.UseVisualStyleBackColor = true;
      this.cBxSelectLargeZaik.CheckedChanged += new EventHandler(this.CBxSelectSmallZaik_CheckedChanged);
      this.cBxSelectLargeZaik.Click += new EventHandler(this.CBxSelectSmallZaik_Click);
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.Location = new Point(273, 75);
      this.label18.Name = "label18";
      this.label18.Size = new Size(17, 12);
      this.label18.TabIndex = 7;
      this.label18.Text = "％";
      // 
      // EdtSetStZaik
      // 
      this.EdtSetStZaik.Location = new Point(217, 72);
      this.EdtSetStZaik.Name = "EdtSetStZaik";
      this.EdtSetStZaik.Size = new Size(51, 19);
      this.EdtSetStZaik.TabIndex = 6;
      this.EdtSetStZaik.Text = "100";
      // 
      // BtnSetLargZaik
      // 
      this.BtnSetLargZaik.Location = new Point(269, 98);
      this.BtnSetLargZaik.Name = "BtnSetLargZaik";
      this.BtnSetLargZaik.Size = new Size(66, 22);
      this.BtnSetLargZaik.TabIndex = 5;
      this.BtnSetLargZaik.Text = MessageTranslator.TransMsg(3988);
      this.BtnSetLargZaik.UseVisualStyleBackColor = true;
      this.BtnSetLargZaik.Click += new EventHandler(this.BtnSetLargZaik_Click);
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new Point(62, 77);
      this.label12.Name = "label12";
      this.label12.Size = new Size(139, 12);
      this.label12.TabIndex = 3;
      this.label12.Text = MessageTranslator.TransMsg(11406);
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new Point(19, 62);
      this.label11.Name = "label11";
      this.label11.Size = new Size(113, 12);
      this.label11.TabIndex = 2;
      this.label11.Text = MessageTranslator.TransMsg(34491);
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new Point(19, 31);
      this.label10.Name = "label10";
      this.label10.Size = new Size(136, 12);
      this.label10.TabIndex = 1;
      this.label10.Text = MessageTranslator.TransMsg(11404);
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new Point(19, 15);
      this.label9.Name = "label9";
      this.label9.Size = new Size(139, 12);
      this.label9.TabIndex = 0;
      this.label9.Text = MessageTranslator.TransMsg(11403);
      // 
      // TabPagePlan
      // 
      this.TabPagePlan.Controls.Add(this.cBxSetZero);
      this.TabPagePlan.Controls.Add(this.label31);
      this.TabPagePlan.Controls.Add(this.EdtHiritu);
      this.TabPagePlan.Controls.Add(this.label29);
      this.TabPagePlan.Controls.Add(this.label28);
      this.TabPagePlan.Controls.Add(this.panel11);
      this.TabPagePlan.Controls.Add(this.label27);
      this.TabPagePlan.Controls.Add(this.panel10);
      this.TabPagePlan.Location = new Point(4, 22);
      this.TabPagePlan.Name = "TabPagePlan";
      this.TabPagePlan.Padding = new Padding(3);
      this.TabPagePlan.Size = new Size(410, 518);
      this.TabPagePlan.TabIndex = 1;
      this.TabPagePlan.Text = MessageTranslator.TransMsg(15359);
      this.TabPagePlan.UseVisualStyleBackColor = true;
      // 
      // cBxSetZero
      // 
      this.cBxSetZero.Location = new Point(25, 235);
      this.cBxSetZero.Name = "cBxSetZero";
      this.cBxSetZero.Size = new Size(216, 30);
      this.cBxSetZero.TabIndex = 10;
      this.cBxSetZero.Text = MessageTranslator.TransMsg(34492);
      this.cBxSetZero.UseVisualStyleBackColor = true;
      // 
      // label31
      // 
      this.label31.AutoSize = true;
      this.label31.Location = new Point(236, 198);
      this.label31.Name = "label31";
      this.label31.Size = new Size(17, 12);
      this.label31.TabIndex = 9;
      this.label31.Text = "％";
      // 
      // EdtHiritu
      // 
      this.EdtHiritu.Location = new Point(179, 194);
      this.EdtHiritu.Name = "EdtHiritu";
      this.EdtHiritu.Size = new Size(51, 19);
      this.EdtHiritu.TabIndex = 8;
      this.EdtHiritu.Tag = "1";
      this.EdtHiritu.Text = "70";
      // 
      // label29
      // 
      this.label29.AutoSize = true;
      this.label29.Location = new Point(23, 197);
      this.label29.Name = "label29";
      this.label29.Size = new Size(108, 12);
      this.label29.TabIndex = 7;
      this.label29.Text = MessageTranslator.TransMsg(15362);
      // 
      // label28
      // 
      this.label28.AutoSize = true;
      this.label28.Location = new Point(25, 101);
      this.label28.Name = "label28";
      this.label28.Size = new Size(219, 12);
      this.label28.TabIndex = 6;
      this.label28.Text = MessageTranslator.TransMsg(15363);
      // 
      // panel11
      // 
      this.panel11.BorderStyle = BorderStyle.Fixed3D;
      this.panel11.Controls.Add(this.EdtDate);
      this.panel11.Controls.Add(this.BtnDate);
      this.panel11.Location = new Point(25, 109);
      this.panel11.Name = "panel11";
      this.panel11.Size = new Size(360, 59);
      this.panel11.TabIndex = 5;
      // 
      // EdtDate
      // 
      this.EdtDate.Location = new Point(58, 19);
      this.EdtDate.Name = "EdtDate";
      this.EdtDate.Size = new Size(66, 19);
      this.EdtDate.TabIndex = 7;
      // 
      // BtnDate
      // 
      this.BtnDate.Location = new Point(269, 18);
      this.BtnDate.Name = "BtnDate";
      this.BtnDate.Size = new Size(66, 22);
      this.BtnDate.TabIndex = 5;
      this.BtnDate.Tag = "1";
      this.BtnDate.Text = MessageTranslator.TransMsg(3988);
      this.BtnDate.UseVisualStyleBackColor = true;
      this.BtnDate.Click += new EventHandler(this.BtnDate_Click);
      // 
      // label27
      // 
      this.label27.Location = new Point(25, 18);
      this.label27.Name = "label27";
      this.label27.Size = new Size(184, 37);
      this.label27.TabIndex = 4;
      this.label27.Text = MessageTranslator.TransMsg(34493);
      // 
      // panel10
      // 
      this.panel10.BorderStyle = BorderStyle.Fixed3D;
      this.panel10.Controls.Add(this.BtnPlan);
      this.panel10.Location = new Point(25, 26);
      this.panel10.Name = "panel10";
      this.panel10.Size = new Size(360, 59);
      this.panel10.TabIndex = 3;
      // 
      // BtnPlan
      // 
      this.BtnPlan.Location = new Point(269, 18);
      this.BtnPlan.Name = "BtnPlan";
      this.BtnPlan.Size = new Size(66, 22);
      this.BtnPlan.TabIndex = 5;
      this.BtnPlan.Text = MessageTranslator.TransMsg(3988);
      this.BtnPlan.UseVisualStyleBackColor = true;
      this.BtnPlan.Click += new EventHandler(this.BtnPlan_Click);
      // 
      // MenuMentStZaik
      // 
      this.MenuMentStZaik.DropDownItems.AddRange(new ToolStripItem[] { this.MenuStZaikMent, this.MenuStZaikEndSet });
      this.MenuMentStZaik.Name = "MenuMentStZaik";
      this.MenuMentStZaik.Size = new Size(172, 22);
      this.MenuMentStZaik.Text = MessageTranslator.TransMsg(24445);
      // 
      // MenuStZaikMent
      // 
      this.MenuStZaikMent.Name = "MenuStZaikMent";
      this.MenuStZaikMent.Size = new Size(230, 22);
      this.MenuStZaikMent.Text = MessageTranslator.TransMsg(11402);
      this.MenuStZaikMent.Click += new EventHandler(this.MenuStZaikMent_Click);
      // 
      // MenuStZaikEndSet
      // 
      this.MenuStZaikEndSet.Name = "MenuStZaikEndSet";
      this.MenuStZaikEndSet.Size = new Size(230, 22);
      this.MenuStZaikEndSet.Text = MessageTranslator.TransMsg(24439);
      this.MenuStZaikEndSet.Click += new EventHandler(this.MenuStZaikEndSet_Click);
      // 
      // MenuMakeItem
      // 
      this.MenuMakeItem.Name = "MenuMakeItem";
      this.MenuMakeItem.Size = new Size(191, 22);
      this.MenuMakeItem.Text = MessageTranslator.TransMsg(34903);
      this.MenuMakeItem.Click += new EventHandler(this.MenuMakeItem_Click);
      // 
      // MenuKoukiSyukei
      // 
      this.MenuKoukiSyukei.Name = "MenuKoukiSyukei";
      this.MenuKoukiSyukei.Size = new Size(292, 22);
      this.MenuKoukiSyukei.Text = MessageTranslator.TransMsg(35792);
      // 
      // ItemMasterForm2
      // 
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.ClientSize = new Size(1016, 785);
      this.Controls.Add(this.dPnlStZaikMent);
      this.Controls.Add(this.dPnlStZaikEndSet);
      this.Margin = new Padding(4);
      this.Name = "MItem";
      this.Text = "MItem";
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.dPnlStZaikEndSet, 0);
      this.Controls.SetChildIndex(this.dPnlStZaikMent, 0);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
      this.DPanelSQL.ResumeLayout(false);
      this.DPanelSQL.PerformLayout();
      this.TabCntMain.ResumeLayout(false);
      this.TabMain.ResumeLayout(false);
      this.TabSub.ResumeLayout(false);
      this.DPnlTrans.ResumeLayout(false);
      this.DPnlTrans.PerformLayout();
      this.BatchPanel.ResumeLayout(false);
      this.BatchPanel.PerformLayout();
      this.DPnlCale.ResumeLayout(false);
      this.DPnlCale.PerformLayout();
      this.SplitBase.ResumeLayout(false);
      this.DPnlSort.ResumeLayout(false);
      this.DPnlSort.PerformLayout();
      this.plSort.ResumeLayout(false);
      this.plSort.PerformLayout();
      this.tabItem1.ResumeLayout(false);
      this.tabItem2.ResumeLayout(false);
      this.dPnlStZaikEndSet.ResumeLayout(false);
      this.dPnlStZaikEndSet.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.dPnlStZaikMent.ResumeLayout(false);
      this.dPnlStZaikMent.PerformLayout();
      this.TabCntStZaikMent.ResumeLayout(false);
      this.TabPageAct.ResumeLayout(false);
      this.TabPageAct.PerformLayout();
      this.panel4.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel3.PerformLayout();
      this.panel9.ResumeLayout(false);
      this.panel9.PerformLayout();
      this.panel8.ResumeLayout(false);
      this.panel8.PerformLayout();
      this.TabPagePlan.ResumeLayout(false);
      this.TabPagePlan.PerformLayout();
      this.panel11.ResumeLayout(false);
      this.panel11.PerformLayout();
      this.panel10.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
