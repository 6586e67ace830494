/*
 * Edits order rows held in a receipt table: MainDh carries the detail grid, SubDh one header row
 * whose customer, delivery and date values seed new rows, Dh2 the Seiban candidates shown in
 * PnlSeibanHikiate, and Dh1 a second view of MainDh's data on its own tab. Each_Load must run
 * first, since it builds SubDh's row, creates ReceMgr, adopts the SORDER, IPORDER and IEDA edits
 * and wires most handlers. A save runs On_BtnTouroku_Click, then EachValidatingChk for each
 * changed field, then EachCheckUpdateRecord, which locks, checks concurrency, calls
 * ReceMgr.MentRece and SeibanMgr, and may draw quantity from a referenced order. ItemRc, SectRc,
 * CustRc1 and CurrRc act as a cache refilled by ReceMgr.SetRcs, while ValidRc and dBID hold
 * validation state that is cleared on grid click, cancel and save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {

  public class ReceOrderForm : DataEntryForm {
    /// <summary>
    /// Static instance reached by BtnHiki_Click and the customer and delivery-place text handlers,
    /// which read its EditCust, EditNouba, SubData and SubDh through this field rather than through
    /// this.
    /// </summary>
    public static ReceOrderForm Frm;

    /// <summary>
    /// Dh1 is set up in Each_Load with MainDh as its parent and lives on tabCurreAddress;
    /// SetActiveDh makes it the active data host while that tab is selected.
    /// </summary>
    private DataHouseControl Dh1;
    /// <summary>
    /// Dh2 has no parent and fills PnlSeibanHikiate; its rows are limited by the Dh2 branches of
    /// MakeFilter and PrepareSQL, so its content depends on MainData's current row and on
    /// PnlSeibanHikiate.Tag.
    /// </summary>
    private DataHouseControl Dh2;

    /// <summary>
    /// Snapshot of the row as first read, taken from AllOrg in EachCheckUpdateRecord and
    /// EachCheckDeleteRecord and cleared for new rows, then passed to ReceMgr.MentRece and
    /// SeibanMgr together with NewRc.
    /// </summary>
    private TReceRc OrgRc;
    private TReceRc NewRc;
    /// <summary>
    /// The receipt row whose candidates ShowSeibanCandidates last listed; tolBtnSeibanKaijyo_Click
    /// compares the current row against it so the chosen Seiban goes to that order even if the grid
    /// has moved.
    /// </summary>
    private TReceRc CheckOrg;
    /// <summary>
    /// Cached master records for the current item, section, customers and currency, refilled by
    /// ReceMgr.SetRcs in validation, save, delete and slip release; later steps such as HOKAN
    /// colouring read ItemRc without reloading it.
    /// </summary>
    private TItemMemoryRc ItemRc;
    private TSectRc SectRc;
    private TCustRc CustRc1;
    private TCustRc CustRc2;
    private TCurrRc CurrRc;
    private ReceManager ReceMgr;
    /// <summary>
    /// Created on first use by every method that needs it, so any of them may be the first to run.
    /// </summary>
    private AllocationManager SeibanMgr;
    /// <summary>
    /// Set only by SetMakeSeibanMode and SetAutoMode; EachCheckUpdateRecord reads it to decide
    /// whether saving a row makes, allocates or ignores Seiban.
    /// </summary>
    public TMakeSeibanMode MakeSeibanMode;
    /// <summary>
    /// BtnMiHikiate's checked state as recorded by SetOrgBtnsChecked, put back by ReSetBtnsChecked.
    /// </summary>
    public bool OrgBtnMiHikiateChecked;

    public UnusedFormLib FrmLib;

    /// <summary>
    /// True while On_BtnTouroku_Click runs, so On_AfterScroll, fired by the save itself, leaves the
    /// referenced-order edits filled and editable instead of clearing them.
    /// </summary>
    private bool InTouroku;
    /// <summary>
    /// Key fields of the row as last seen by EachValidatingChk; comparing it with the row being
    /// checked shows which of CODE, CUST, NOUBA and CCODE has just changed. Cleared to start over
    /// on grid click, cancel, save and delete.
    /// </summary>
    private TReceRc ValidRc;
    private IContainer components;

    private System.Windows.Forms.Splitter Splttr;
    private System.Windows.Forms.Panel Panel1;
    private System.Windows.Forms.Panel Panel2;
    private SingleButtonToolBar BarPlan;
    private MacroButton BtnMakeSlip;
    private MacroButton BtnHiki;
    private MacroButton BtnSlip;
    private MacroButton BtnKaijyo;
    private System.Windows.Forms.Label LblTrans;
    private StatefulToolStrip BarProjSeib;
    private MacroDropDownButton DDBtnAutoMode;
    private MacroMenuItem DDBtnSeibMakeMode;
    private MacroMenuItem DDBtnProjMakeMode;
    private MacroMenuItem DDBtnAutoHikiateMode;
    private TransactionPanel PnlSeibanHikiate;
    private MacroMenuItem DDBtnManualHikiateMode;
    private MacroMenuItem DDBtnDontCareMode;
    private MacroMenuItem DDBtnSeibKakuninnMode;
    private MacroMenuItem DDBtnNoHikiMakeSeibanMode;
    private TransactionPanel PnlItem;
    private TextBoxWithLabel EdtBunr;
    private TextBoxWithLabel EdtName;
    private System.Windows.Forms.GroupBox GBoxSeiban;
    private System.Windows.Forms.RadioButton Radio4;
    private System.Windows.Forms.RadioButton Radio2;
    private System.Windows.Forms.RadioButton Radio1;
    private System.Windows.Forms.RadioButton Radio0;
    private EditDbControl EdtNextBumo;
    private EditDbControl EdtHokan;
    private EditDbControl EdtVendor;
    private EditDbControl EdtBumo;
    private TextBoxWithLabel EdtCode;
    private System.Windows.Forms.TabPage tabCurreAddress;
    public SplitPanelControl PnlCurreAddress;
    public MacroMenuItem MenuItemcorrectKeyField;
    private TransactionPanel PnlDelNaiji;
    private System.Windows.Forms.Label labelDelNaiji;
    private System.Windows.Forms.Label labelSetumei;
    private EditDbControl EdtSyukka;
    private EditDbControl EdtNouki;
    private EditDbControl EdtNouba;
    private EditDbControl EdtCust;
    private MacroMenuItem DDBtnProjHikiateMode;
    private MacroMenuItem DDBtnAutoChooseMode;
    public MacroMenuItem MenuCalcCDateFromHDate;
    private EditDbControl EdtProjOnly;
    private MacroMenuItem DDBtnSeibMakeAutoMode;

    /// <summary>
    /// Header edits built in code and placed in Panel1 by Each_Load; EditSOrderMain, EditHikiOrder,
    /// EditHikiEda and EditSLevel2 start as placeholders that Each_Load replaces with the main
    /// detail panel's own controls.
    /// </summary>
    public EditDbControl EditSOrder = new EditDbControl();
    public EditDbControl EditCDate = new EditDbControl();
    public EditDbControl EditHDate = new EditDbControl();
    public EditDbControl EditCust = new EditDbControl();
    public EditDbControl EditNouba = new EditDbControl();
    public EditDbControl EditRStatus = new EditDbControl();
    public EditDbControl EditSLevel = new EditDbControl();
    public EditDbControl EditSOrderMain = new EditDbControl();
    public EditDbControl EditHikiOrder = new EditDbControl();
    public EditDbControl EditHikiEda = new EditDbControl();
    public EditDbControl EditKvol = new EditDbControl();
    public EditDbControl EditCvol = new EditDbControl();
    public EditDbControl EditSLevel2 = new EditDbControl();

    private MacroButton BtnAutoMakeBaikM = new MacroButton();
    private MacroButton BtnMakeBaikM = new MacroButton();
    private MacroButton BtnItemMaster = new MacroButton();
    private MacroButton BtnMiHikiate = new MacroButton();
    private MacroButton BtnSeibanHikiate = new MacroButton();
    private MacroButton BtnSeibanMake = new MacroButton();
    private MacroButton BtnProjMake = new MacroButton();
    private MacroButton BtnProjHikiate = new MacroButton();
    private MacroButton BtnSeibanKaijyo = new MacroButton();
    private ToolStripLabel lblSeibanInfo = new ToolStripLabel();
    private ToolStripLabel lblprojInfo = new ToolStripLabel();
    private ToolStripLabel lblSpace1 = new ToolStripLabel();
    private ToolStripLabel tlabelSpace = new ToolStripLabel();
    private ToolStripSeparator menuSeparator12 = new ToolStripSeparator();
    private ToolStripSeparator menuSeparator34 = new ToolStripSeparator();
    private MacroButton BtnHeaderKaijyo = new MacroButton();
    private MacroMenuItem menuDelNaiji = new MacroMenuItem();

    /// <summary>
    /// Passed by reference into ReceMgr.CheckRece; -1 means no value yet. When it is 0 or less
    /// after a key-field check, EachValidatingChk sets the row's BuyerId to 0.
    /// </summary>
    public int dBID = -1;
    /// <summary>
    /// Grid row index of the order whose Seiban is being chosen by hand while PnlSeibanHikiate is
    /// open; -1 when no row is fixed, which lets On_AfterScroll refresh the candidate list freely.
    /// </summary>
    public int FixRow = -1;

    /// <summary>
    /// Filter values that hold text only during BtnNaijiDel_Click; MakeFilter adds a clause for
    /// each non-empty one to the MainDh and Dh1 queries, and the finally block of that method
    /// empties them again.
    /// </summary>
    private string sViewCust = "";
    private string sViewNouba = "";
    private string sViewCDate = "";
    private string sViewHDate = "";

    /// <summary>
    /// Chooses which base-form areas this screen uses, builds the controls, and hides the optional
    /// toolbar buttons; Each_Load gives them text and handlers but leaves them hidden.
    /// </summary>
    public ReceOrderForm() {
      FrmCnt.UseMainMei       = true;
      FrmCnt.UseSubDh         = false;
      FrmCnt.UseTabCnt        = true;
      FrmCnt.UseLeftPanel     = false;
      FrmCnt.UseSubMei        = true;
      FrmCnt.UseRightPanel    = false;
      FrmCnt.UseTreeView      = true;
      FrmCnt.UseNaviPanel     = true;
      FrmCnt.UseDousaBtn      = true;
      FrmCnt.UseModeBtn       = true;
      FrmCnt.UseSeibanHyouji  = true;
      FrmCnt.UseBarDesName    = false;

      InitializeComponent();
      FrmLib = new UnusedFormLib();
      Lib = FrmLib;

      this.BtnAutoMakeBaikM.Visible = false;
      this.BtnMakeBaikM.Visible = false;
      this.BtnItemMaster.Visible = false;
      this.BtnSeibanHikiate.Visible = false;
      this.BtnSeibanMake.Visible = false;
      this.BtnProjMake.Visible = false;
      this.BtnProjHikiate.Visible = false;
      this.BtnSeibanKaijyo.Visible = false;
      BarMultiSelect.BtnV.Visible = true;
      this.BtnMiHikiate.Visible = false;
    }

    public override void On_DebBtn_Click(object sender, EventArgs e) {
    }

    /// <summary>
    /// Builds the three data hosts, adds toolbar, menu and header controls, replaces placeholder
    /// edits with the detail panel's real ones, and applies permission and setting flags; many
    /// later handlers rely on the fields it assigns.
    /// </summary>
    public override void Each_Load(object sender, EventArgs e) {
      SetAllDh(ref Dh2, null, 3, null, false, null, PnlSeibanHikiate, null, false, true, null);
      SetAllDh(ref Dh1, MainDh, 2, tabCurreAddress, true, PnlCurreAddress.Panel1, PnlCurreAddress.Panel2, PnlCurreAddress, true, true, null);
      MenuSettei.DropDownItems.Insert(3, MenuItemcorrectKeyField);
      MenuSettei.DropDownItems.Insert(4, MenuCalcCDateFromHDate);

      // SubDh gets a single row at once, so the header edits bound to it have something to write
      // to and BtnHiki_Click can set values in Rows[0].
      SetAllDh(ref SubDh, null, 1, null, FrmCnt.UseSubMei, Panel2, null, null, false, true, null);
      SubData = SubDh.Database;
      SubDh.SkipDataKoushinFlg = true;
      SubData.AddRow(true);
      ReceMgr = new ReceManager(SystemSettings);

      BtnMakeSlip.Click += new EventHandler(this.BtnMakeSlip_Click);
      BtnSlip.Click += new EventHandler(BtnSlip_Click);
      BtnKaijyo.Click += new EventHandler(BtnKaijyo_Click);
      BtnHiki.Click += new EventHandler(BtnHiki_Click);
      BarPlan.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

      MainDh.On_SetRequiredColor += new DataHouseControl.SetRequiredColorEvent(this.MainDh_On_SetRequiredColor);

      #region ToolBar

      // The Seiban toolbar is cleared and BtnV put back first, so the buttons added below follow
      // it in a fixed order.
      BarSeibanHyouji.Items.Clear();
      BarSeibanHyouji.Items.Add(BarSeibanHyouji.BtnV);
      BarMultiSelect.BtnV.ToolTipText = MessageTranslator.TransMsg(33411);
      BarSeibanHyouji.BtnV.Image = BRABERIO.Properties.Resources.Seiban2;
      this.BtnMiHikiate.Text = MessageTranslator.TransMsg(34546);
      this.BtnMiHikiate.Name = "BtnMiHikiate";
      this.BtnMiHikiate.CheckOnClick = true;
      this.BtnMiHikiate.ToolTipText = MessageTranslator.TransMsg(38752);
      this.BtnMiHikiate.ForeColor = Color.MediumBlue;
      this.BtnMiHikiate.Click += new EventHandler(this.BtnMiHikiate_Click);
      this.BtnSeibanHikiate.Text = MessageTranslator.TransMsg(41932);
      this.BtnSeibanHikiate.Name = "BtnSeibanHikiate";
      this.BtnSeibanHikiate.ToolTipText = MessageTranslator.TransMsg(42535);
      this.BtnSeibanHikiate.Click += new EventHandler(this.ToolBtnHikiate_Click);
      this.BtnSeibanMake.Text = MessageTranslator.TransMsg(32755);
      this.BtnSeibanMake.Name = "BtnSeibanMake";
      this.BtnSeibanMake.ToolTipText = string.Format(MessageTranslator.TransMsg(46631), UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(46600), AppStartup.Pipeline.InputSameSeibanSOrder, true, true)) + "\r\n" + MessageTranslator.TransMsg(33416);
      this.BtnSeibanMake.Click += new EventHandler(this.ToolBtnSeibanMake_Click);
      this.BtnProjMake.Text = MessageTranslator.TransMsg(36254);
      this.BtnProjMake.Name = "BtnProjectMake";
      this.BtnProjMake.ToolTipText = MessageTranslator.TransMsg(36367);
      this.BtnProjMake.Click += new EventHandler(ToolBtnSeibanMake_Click);
      this.BtnProjHikiate.Text = MessageTranslator.TransMsg(41933);
      this.BtnProjHikiate.Name = "BtnProjectHikiate";
      this.BtnProjHikiate.ToolTipText = MessageTranslator.TransMsg(41763);
      this.BtnProjHikiate.Click += new EventHandler(this.ToolBtnHikiate_Click);
      this.BtnSeibanKaijyo.Text = MessageTranslator.TransMsg(3404);
      this.BtnSeibanKaijyo.Name = "BtnSeibanKaijyo";
      this.BtnSeibanKaijyo.ToolTipText = MessageTranslator.TransMsg(33417) + "\r\n" + MessageTranslator.TransMsg(33418);
      this.BtnSeibanKaijyo.Click += new EventHandler(ToolBtnSeibanMake_Click);

      BarSeibanHyouji.Items.Add(this.BtnMiHikiate);
      BarSeibanHyouji.Items.Add(this.BtnSeibanHikiate);
      BarSeibanHyouji.Items.Add(this.BtnSeibanMake);
      BarSeibanHyouji.Items.Add(this.BtnProjMake);
      BarSeibanHyouji.Items.Add(this.BtnProjHikiate);
      BarSeibanHyouji.Items.Add(this.BtnSeibanKaijyo);
      SetHint(BarSeibanHyouji.BtnV, MessageTranslator.TransMsg(38753));
      BarSeibanHyouji.BtnV.Click += new EventHandler(On_BtnSentaku_Click);
      lblSeibanInfo.Text = "";
      lblprojInfo.Text = "";
      lblSpace1.Text = " ";
      tlabelSpace.Text = " ";
      BtnHeaderKaijyo.Text = MessageTranslator.TransMsg(37856);
      BtnHeaderKaijyo.ToolTipText = MessageTranslator.TransMsg(39746);
      BtnHeaderKaijyo.Click += new EventHandler(this.tolBtnSeibanKaijyo_Click);
      PnlSeibanHikiate.Header.Items.Add(this.lblSpace1);
      PnlSeibanHikiate.Header.Items.Add(this.BtnHeaderKaijyo);
      PnlSeibanHikiate.Header.Items.Add(this.tlabelSpace);
      PnlSeibanHikiate.Header.Items.Add(this.menuSeparator12);
      PnlSeibanHikiate.Header.Items.Add(this.lblSeibanInfo);
      PnlSeibanHikiate.Header.Items.Add(this.menuSeparator34);
      PnlSeibanHikiate.Header.Items.Add(this.lblprojInfo);
      PnlSeibanHikiate.BtnDo.Text = MessageTranslator.TransMsg(37858);
      PnlSeibanHikiate.BtnDo.Click += new EventHandler(this.tolBtnSeibanKaijyo_Click);
      PnlSeibanHikiate.BtnDo.ToolTipText = MessageTranslator.TransMsg(39747);
      // Without the Seiban option the mode drop-down is disabled, and SetAutoMode fixes
      // MakeSeibanMode at DontCare; without the Proj option only the project-make mode item is
      // disabled.
      if (!AppStartup.Opt.Seiban) {
        DDBtnAutoMode.Enabled = false;
      }
      if (!AppStartup.Opt.Proj) {
        DDBtnProjMakeMode.Enabled = false;
      }
      #endregion ToolBar

      LblUeTitle.Text = MessageTranslator.TransMsg(30532);
      MainDh.Grid.RowsAdded += new DataGridViewRowsAddedEventHandler(this.MainDh_Grid_RowsAdded);
      MainDh.Grid.Click += new EventHandler(this.MainDh_Grid_Click);

      menuDelNaiji.Text = MessageTranslator.TransMsg(32756);
      menuDelNaiji.Name = "MenuDelNaiji";
      MenuDataKanri.DropDownItems.Add(menuDelNaiji);
      menuDelNaiji.Click += new System.EventHandler(this.menuDelNaiji_Click);
      PnlDelNaiji.BtnDo.Click += new EventHandler(this.BtnNaijiDel_Click);
      PnlDelNaiji.BtnCancel.Click += new EventHandler(this.BtnNaijiDelCancel_Click);

      MacroMenuItem reCalcMenu;
      reCalcMenu = new MacroMenuItem(MessageTranslator.TransMsg(47073));
      reCalcMenu.Name = "MenuReCalcFromCDate";
      MenuDataKanri.DropDownItems.Add(reCalcMenu);
      reCalcMenu.Click += new EventHandler(MenuReCalcFromCDate_Click);

      BarMode.BtnV.Image = BRABERIO.Properties.Resources.BaikaM;
      SetHint(BarMode.BtnV, MessageTranslator.TransMsg(38754));
      // Item-master and price-master buttons appear only when CanMakeMaster is set; otherwise the
      // mode bar keeps just BtnV, unchecked and disabled.
      if (SystemSettings.CanMakeMaster) {
        this.BtnItemMaster.Text = MessageTranslator.TransMsg(38755);
        this.BtnAutoMakeBaikM.Text = MessageTranslator.TransMsg(38756);
        this.BtnMakeBaikM.Text = MessageTranslator.TransMsg(37862);
        this.BtnItemMaster.ToolTipText = MessageTranslator.TransMsg(38757);
        this.BtnAutoMakeBaikM.ToolTipText = MessageTranslator.TransMsg(37863);
        this.BtnMakeBaikM.ToolTipText = MessageTranslator.TransMsg(32761);
        this.BtnItemMaster.Click += new EventHandler(this.BtnItemMaster_Click);
        this.BtnAutoMakeBaikM.CheckOnClick = true;
        this.BtnAutoMakeBaikM.ForeColor = Color.MediumBlue;
        this.BtnAutoMakeBaikM.Click += new EventHandler(this.ToggleBtn_Click);
        this.BtnMakeBaikM.Click += new EventHandler(this.ToggleBtn_Click);
        BarMode.Items.Clear();
        BarMode.Items.Add(BarMode.BtnV);
        BarMode.Items.Add(this.BtnItemMaster);
        BarMode.Items.Add(this.BtnAutoMakeBaikM);
        BarMode.Items.Add(this.BtnMakeBaikM);
      } else {
        BarMode.BtnV.Checked = false;
        BarMode.BtnV.Enabled = false;
        BarMode.Items.Clear();
        BarMode.Items.Add(BarMode.BtnV);
      }

      // Every edit in Panel2 becomes read-only with no search button, so that side of the header
      // only shows data.
      EditDbControl headEdit = null;
      foreach (System.Windows.Forms.Control ctrl in Panel2.Controls) {
        if (ctrl is EditDbControl) {
          headEdit = (EditDbControl)ctrl;
          headEdit._ReadOnly = true;
          headEdit._UseSearchBtn = false;
          SubDh.SetReadOnly(ref headEdit, headEdit._ReadOnly);
        }
      }

      int editWidth;
      int boxLeft;
      // Header edits are sized from the detail panel's SORDER edit, 3% wider and with the box 5%
      // further right; a width of 200 gives about 206 and a box left of 100 gives about 105.
      editWidth = UiMessages.ConvI(MainDh.FindEditDb("SORDER", true).Width * 1.03);
      boxLeft = UiMessages.ConvI(MainDh.FindEditDb("SORDER", true)._BxLeft * 1.05);

      EditSOrder._Caption = MessageTranslator.TransMsg(3315);
      EditSOrder.Name = "EditSOrder";
      EditSOrder.Width = editWidth;
      EditSOrder._BxLeft = boxLeft;
      // The new-order button on the header SORDER edit exists only when order numbers are made
      // automatically; it fills in the next number through SOrder_btn0_Click.
      if (SystemSettings.MakeSOrderAut) {
        EditSOrder._UseSearchBtn = true;
        EditSOrder.EditDbBtn0.Click += new EventHandler(this.SOrder_btn0_Click);
        EditSOrder.EditDbBtn0.Image = BRABERIO.Properties.Resources.NewOrder;
        EditSOrder._SearchBtnType = AppGlobals.SearchBtnType.NewOrder;
        SetHint(EditSOrder.EditDbBtn0, MessageTranslator.TransMsg(30534));
      }
      EditSOrder._DspOrder = 1;
      Panel1.Controls.Add(EditSOrder);

      EditCust._Caption = MessageTranslator.TransMsg(3340);
      EditCust.Name = "EditCust";
      EditCust.Width = editWidth;
      EditCust._BxLeft = boxLeft;
      EditCust._UseSearchBtn = true;
      EditCust._DataField = "CUST";
      EditCust.dataHost = SubDh;
      EditCust._DspOrder = 2;
      Panel1.Controls.Add(EditCust);

      EditNouba._Caption = MessageTranslator.TransMsg(3238);
      EditNouba.Name = "EditNouba";
      EditNouba.Width = editWidth;
      EditNouba._BxLeft = boxLeft;
      EditNouba._UseSearchBtn = true;
      EditNouba._DataField = "NOUBA";
      EditNouba.dataHost = SubDh;
      EditNouba._DspOrder = 3;
      Panel1.Controls.Add(EditNouba);

      EditCDate._Caption = MessageTranslator.TransMsg(3232);
      EditCDate.Name = "EditCDate";
      EditCDate.HalfSize = true;
      // The start value is the first six characters of Today19S followed by "__1", so it holds
      // underscores; SetSOrderSEda skips any date containing "_", and EditCDate_TextChanged fills
      // EditHDate only for lengths 6, 8 or 9 that parse as a date.
      EditCDate._StrVal = UiMessages.ShowDateFormat(TextExtensions.Substr(AppGlobals.Today19S, 0, 6) + "__1");
      EditCDate.EditDbEdt0.TextChanged += new EventHandler(this.EditCDate_TextChanged);
      EditCDate._DspOrder = 4;
      EditCDate._DataField = "CDATE";
      EditCDate._UseSearchBtn = true;
      EditCDate.EditDbBtn0.Image = BRABERIO.Properties.Resources.Calendar;
      EditCDate._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
      EditCDate.dataHost = SubDh;
      Panel1.Controls.Add(EditCDate);

      EditHDate._Caption = MessageTranslator.TransMsg(30535);
      EditHDate.Name = "EditHDate";
      EditHDate.HalfSize = true;
      // HDate starts as the same text as CDate; EditCDate_TextChanged keeps it in step from then
      // on.
      EditHDate._StrVal = EditCDate._StrVal;
      EditHDate._DspOrder = 5;
      EditHDate._DataField = "HDATE";
      EditHDate._UseSearchBtn = true;
      EditHDate.EditDbBtn0.Image = BRABERIO.Properties.Resources.Calendar;
      EditHDate._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
      EditHDate.dataHost = SubDh;
      Panel1.Controls.Add(EditHDate);

      EditRStatus._Caption = MessageTranslator.TransMsg(9341);
      EditRStatus.Name = "EditRStatus";
      EditRStatus._DataField = "RSTATUS";
      EditRStatus._FieldType = AppGlobals.TFieldType.ftInteger;
      EditRStatus.dataHost = MainDh;
      EditRStatus.HalfSize = true;
      EditRStatus._DspOrder = 6;
      string rRStatus;
      rRStatus = AppGlobals.DDListRStatus;
      UiMessages.CutStr("=", ref rRStatus, false);
      EditRStatus._PullDownList = rRStatus;
      Panel1.Controls.Add(EditRStatus);

      EditSLevel._Caption = MessageTranslator.TransMsg(30536);
      EditSLevel.Name = "EditSLevel";
      EditSLevel._DataField = "SLEVEL";
      EditSLevel._FieldType = AppGlobals.TFieldType.ftInteger;
      EditSLevel.dataHost = MainDh;
      EditSLevel.HalfSize = true;
      EditSLevel._DspOrder = 7;
      string rSLevel;
      rSLevel = AppGlobals.DDListSLevel;
      UiMessages.CutStr("=", ref rSLevel, false);
      EditSLevel._PullDownList = rSLevel;
      Panel1.Controls.Add(EditSLevel);

      BtnKoNavi.Text = MessageTranslator.TransMsg(30537);
      BtnKoNavi.Click += new EventHandler(this.KoNavi_Click);
      BtnKoNavi.ToolTipText = MessageTranslator.TransMsg(30538);

      BtnFukushaNavi.Text = MessageTranslator.TransMsg(13715);
      BtnFukushaNavi.Click += new EventHandler(this.Fukusha_Click);
      BtnFukushaNavi.ToolTipText = MessageTranslator.TransMsg(32762);

      // The splitter sits 20 pixels beyond the header edit width and Panel2 takes the rest of
      // PnlNaviMeisai's width; Splitter1_SplitterMoved repeats this calculation whenever the
      // splitter moves.
      Splttr.SplitPosition = editWidth + 20;
      Panel2.Left = Splttr.Right;
      Panel2.Width = PnlNaviMeisai.Width - Splttr.Right;
      Panel2.Top = 0;
      Panel2.Height = Panel1.Height;
      ClickInvoker.SortEditDb(Panel1, 0, false, false);

      Panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      Panel1.SizeChanged += new EventHandler(this.Panel1_SizeChanged);
      Panel2.SizeChanged += new EventHandler(this.Panel1_SizeChanged);
      EditCust.Click += new EventHandler(this.EditCust_Click);
      EditCust.EditDbEdt0.KeyDown += new KeyEventHandler(this.EditCust_KeyDown);
      EditCust.EditDbEdt0.TextChanged += new EventHandler(this.EditCust_TextChanged);
      EditSOrder.EditDbEdt0.KeyDown += new KeyEventHandler(this.SOrder_KeyDown);
      EditNouba.EditDbEdt0.TextChanged += new EventHandler(this.EditNouba_TextChanged);

      // Each detail edit gets the empty-table warning. The SORDER, IPORDER and IEDA edits replace
      // the placeholders, which are disposed first; IPORDER and IEDA are adopted and made editable
      // only when the form is not read-only, so in a read-only form the placeholders stay in use.
      foreach (EditDbControl Efww in PnlBaseMain.Panel1.Controls) {
        Efww.EditDbEdt0.TextChanged += new System.EventHandler(this.MainEdit_TextChanged);
        if (Efww._DataField == "SORDER") {
          EditSOrderMain.Dispose();
          EditSOrderMain = Efww;
          EditSOrderMain._UseSearchBtn = true;
          // The default search click is removed, so this button adds a new row through BtnAdd00
          // instead.
          EditSOrderMain.EditDbBtn0.Click -= EditSOrderMain.On_btn0_Click;
          EditSOrderMain.EditDbBtn0.Click += new EventHandler(this.EditSOrderMain_Click);
          EditSOrderMain.EditDbBtn0.Image = BRABERIO.Properties.Resources.NewOrder;
          EditSOrderMain._SearchBtnType = AppGlobals.SearchBtnType.NewOrder;
          SetHint(EditSOrderMain.EditDbBtn0, MessageTranslator.TransMsg(30534));
        } else if (Efww._DataField == "IPORDER" && !ThisReadOnly) {
          Efww._ReadOnly = false;
          EditHikiOrder.Dispose();
          EditHikiOrder = Efww;
        } else if (Efww._DataField == "IEDA" && !ThisReadOnly) {
          Efww._ReadOnly = false;
          EditHikiEda.Dispose();
          EditHikiEda = Efww;
        }
      }

      // The referenced-order edit is bound to MainDh with a search button, while the branch edit
      // is left with no data host.
      EditHikiOrder._UseSearchBtn = true;
      EditHikiOrder.dataHost = MainDh;
      EditHikiOrder.EditDbEdt0.TextAlign = HorizontalAlignment.Left;
      EditHikiEda.dataHost = null;

      // These four columns are hidden in the grid when present; their values are reached through
      // the detail edits.
      if (MainDh.Grid.Columns.Contains("HIKIORDER")) {
        MainDh.Grid.Columns["HIKIORDER"].Visible = false;
      }
      if (MainDh.Grid.Columns.Contains("HIKIEDA")) {
        MainDh.Grid.Columns["HIKIEDA"].Visible = false;
      }
      if (MainDh.Grid.Columns.Contains("IPORDER")) {
        MainDh.Grid.Columns["IPORDER"].Visible = false;
      }
      if (MainDh.Grid.Columns.Contains("IEDA")) {
        MainDh.Grid.Columns["IEDA"].Visible = false;
      }

      SystemSettings.SetHint(BtnAdd00, SystemSettings.KeySubBtn);

      PnlItem.VisibleChanged += new EventHandler(this.PnlItem_VisibleChanged);
      PnlItem.BtnDo.Click += new EventHandler(this.BtnDoSetBase_Click);
      // SetAutoMode runs after the toolbar is built because it checks drop-down items and re-sorts
      // the header bars.
      SetAutoMode();
      EdtBumo.SetBx();
      EdtVendor.SetBx();
      EdtHokan.SetBx();
      EdtNextBumo.SetBx();

      string sh;
      sh = AppGlobals.DDListProjOnly;
      UiMessages.CutStr("=", ref sh, false);
      // PROJONLY shows a combo box filled from DDListProjOnly instead of a text box;
      // SetMakeSeibanMode and PnlItem_VisibleChanged select its value by the strings "0", "1" and
      // "3".
      EdtProjOnly.EditDbEdt0.Visible = false;
      EdtProjOnly.EditDbCmb0.Visible = true;
      ClickInvoker.SetPullDownList(EdtProjOnly.EditDbCmb0, typeof(int), sh);

      // CanCorrectKeyJ of 1 hides the key-correction menu item and 3 starts it checked; its
      // checked state later lets EachValidatingChk and EachCheckUpdateRecord accept changes to
      // SORDER, SEDA or CODE.
      MenuItemcorrectKeyField.Visible = (SystemSettings.CanCorrectKeyJ != 1);
      MenuItemcorrectKeyField.Checked = (SystemSettings.CanCorrectKeyJ == 3);
      MenuCalcCDateFromHDate.Checked = SystemSettings.CalcCDateFromHDate;

      TKengen Kkg;
      Kkg = AppStartup.Sessions.MyKengen(Fields.envJRece);
      // Only ReadWrite2 may change the option, and None does not see it.
      MenuCalcCDateFromHDate.Enabled = (Kkg == TKengen.ReadWrite2);
      MenuCalcCDateFromHDate.Visible = (Kkg != TKengen.None);
      MenuCalcCDateFromHDate.CheckedChanged += new EventHandler(MenuCalcCDateFromHDate_CheckedChanged);

      MainDh.Grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(Grid_EditingControlShowing);

      // EditSLevel2 is the detail panel's SLEVEL edit; it shares EditSLevel's ReadOnlyList, so the
      // header combo, the detail edit and the grid combo (con_DrawItem, con_SelectedIndexChanged)
      // grey out and refuse the same levels.
      EditSLevel2 = MainDh.FindEditDb("SLEVEL", true);
      if (!ThisReadOnly) {

        var readOnlyTargetEdit = new List<FuncItem> {
          Fields.fcOrikomiAll,
          Fields.fcOrikominouki,
          Fields.fcOrikomisyutu,
          Fields.fcOrikomiNo
        };
        EditSLevel.MakeReadOnlyList(readOnlyTargetEdit);
        EditSLevel2.ReadOnlyList = EditSLevel.ReadOnlyList;

        // Moves the header SLEVEL combo to the first level not in the read-only list: with items
        // A, B, C and A read-only, A is set, found in the list, then B is set and the loop stops.
        // If every item is read-only the last one stays selected.
        if (EditSLevel.ReadOnlyList.Count > 0) {
          foreach (DataRowView Dk in EditSLevel.EditDbCmb0.Items) {
            EditSLevel.EditDbCmb0.SelectedValue = Dk.Row[0];
            if (!EditSLevel.ReadOnlyList.ContainsValue(Dk.Row[0].ToString())) { break; }
          }
        }
        EditSLevel2.MakeDrawEvent(readOnlyTargetEdit, false);
        EditSLevel.MakeDrawEvent(readOnlyTargetEdit, true);
      }
    }

    private void MenuCalcCDateFromHDate_CheckedChanged(object sender, EventArgs e) {
    }

    /// <summary>
    /// The grid reuses one combo editing control across columns, so the owner-draw mode and both
    /// handlers are attached for SLEVEL and taken off again when another combo column is edited.
    /// </summary>
    private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
      if (e.Control is DataGridViewComboBoxEditingControl) {
        if (((DataGridView)sender).CurrentCell.OwningColumn.Name == "SLEVEL") {
          ((DataGridViewComboBoxEditingControl)e.Control).DrawMode = DrawMode.OwnerDrawFixed;
          ((DataGridViewComboBoxEditingControl)e.Control).DrawItem += new DrawItemEventHandler(con_DrawItem);
          ((DataGridViewComboBoxEditingControl)e.Control).SelectedIndexChanged += new EventHandler(con_SelectedIndexChanged);
        } else {
          ((DataGridViewComboBoxEditingControl)e.Control).DrawMode = DrawMode.Normal;
          ((DataGridViewComboBoxEditingControl)e.Control).DrawItem -= new DrawItemEventHandler(con_DrawItem);
          ((DataGridViewComboBoxEditingControl)e.Control).SelectedIndexChanged -= new EventHandler(con_SelectedIndexChanged);
        }
      }
    }

    /// <summary>
    /// Draws each SLEVEL item from column 1 of the grid column's DataTable, in grey when its index
    /// is a key in the shared read-only list and in black otherwise; a negative index means no item
    /// and nothing is drawn.
    /// </summary>
    private void con_DrawItem(object sender, DrawItemEventArgs e) {
      if (e.Index < 0) { return; }

      string itemText = ((DataTable)((DataGridViewComboBoxColumn)MainDh.Grid.Columns["SLEVEL"]).DataSource).Rows[e.Index].ItemArray[1].ToString();

      Brush brs;

      if (EditSLevel2.ReadOnlyList.ContainsKey(e.Index)) {
        brs = Brushes.Gray;
      } else {
        brs = Brushes.Black;
      }

      e.DrawBackground();
      e.Graphics.DrawString(itemText, e.Font, brs, e.Bounds.X, e.Bounds.Y);
      e.DrawFocusRectangle();
    }

    /// <summary>
    /// Only for the main grid: if the picked index is read-only, or the level already stored in the
    /// row is read-only, the combo goes back to the stored SLEVEL, so a read-only level can neither
    /// be chosen nor left. A DataRowView as SelectedValue means binding is still in progress and is
    /// ignored.
    /// </summary>
    private void con_SelectedIndexChanged(object sender, EventArgs e) {
      if (this.ActiveDh != MainDh) { return; }
      if (((ComboBox)sender).SelectedValue is DataRowView) { return; }

      if (((ComboBox)sender).SelectedIndex != -1) {
        if (EditSLevel2.ReadOnlyList.Keys.Contains(UiMessages.ConvI(((ComboBox)sender).SelectedIndex)) ||
            EditSLevel2.ReadOnlyList.ContainsValue(ActiveDh.Database.GetStr("SLEVEL"))) {

          if (((ComboBox)sender).SelectedValue.ToString() != ActiveDh.Database.GetStr("SLEVEL")) {
            ((ComboBox)sender).SelectedValue = ActiveDh.Database.GetVal("SLEVEL");
          }
        }
      }
    }

    /// <summary>
    /// The start button does nothing unless at least one other MacroButton on the Seiban bar is
    /// checked; any other sender, or the start button with a checked button, applies the button
    /// state and redisplays from the top.
    /// </summary>
    public virtual void On_BtnSentaku_Click(object sender, EventArgs e) {
      bool anyChecked;
      anyChecked = false;
      if (sender == BarSeibanHyouji.BtnV) {
        //スタートボタン
        foreach (ToolStripItem item in BarSeibanHyouji.Items) {
          if (item is MacroButton && item != BarSeibanHyouji.BtnV && ((MacroButton)item).Checked) {
            anyChecked = true;
            break;
          }
        }
        if (!anyChecked) {
          return;
        }
      }
      MentBtnsChecked(sender, ((MacroButton)sender).Checked, true, null);
      Redisplay(0);
    }

    /// <summary>
    /// Applies the BtnMiHikiate state through MentBtnsChecked and redisplays; MakeFilter then adds
    /// or drops the not-fully-allocated filter.
    /// </summary>
    private void BtnMiHikiate_Click(object sender, EventArgs e) {
      MacroButton button = null;
      bool isChecked = false;
      bool isPush = false;
      if (sender is MacroButton) {
        button = (MacroButton)sender;
        isChecked = button.Checked;
        isPush = true;
      }
      MentBtnsChecked(button, isChecked, isPush, null);
      Redisplay(0);
    }

    /// <summary>
    /// Runs only once the calendar is open: automatic price-master creation starts checked when
    /// both CanMakeMaster and CanInputNoBaik are set, and the manual button starts disabled until
    /// ToggleBtn_Click re-enables it.
    /// </summary>
    public override void Each_Shown(object sender, EventArgs e) {
      if (!CaleOpened) return;
      BtnAutoMakeBaikM.Checked = (SystemSettings.CanMakeMaster && SystemSettings.CanInputNoBaik);
      BtnMakeBaikM.Enabled = false;
    }

    /// <summary>
    /// Recolours the main detail panel. The seven key fields get NeedColor when a decimal field is
    /// empty or 0 and RequiredColor when blank, but are skipped while required-field colouring is
    /// off and they are in RequiredList. HOKAN follows ItemRc.DoMultiple; other required, blank,
    /// editable fields turn RequiredColor, and a leftover RequiredColor goes back to white.
    /// </summary>
    private void MainDh_On_SetRequiredColor(bool refresh = true) {
      if (AppGlobals.TextReadWrite) { return; }
      if (ActiveDh != MainDh) { return; }

      foreach (EditDbControl edit in ActiveDh.MeisaiPanel.Controls) {
        if (TextExtensions.In(edit._DataField, new string[] { "SORDER", "CODE", "CUST", "CDATE", "HDATE", "CVOL", "KVOL" })) {
          if (!MenuColorRequiredField.Checked
              && ActiveDh.RequiredList.Contains(edit._DataField)) {
            continue;
          }
          if (TextExtensions.In((object)edit._FieldType, new object[] { AppGlobals.TFieldType.ftDecimal })) {
            if (TextExtensions.isNull(edit._StrVal) || UiMessages.ConvD(edit._StrVal) == 0) {
              edit._BackColor = AppGlobals.NeedColor;
              continue;
            }
          }
          if (TextExtensions.isNull(edit._StrVal)) {
            edit._BackColor = AppGlobals.RequiredColor;
          }
        } else if (edit._DataField == "HOKAN") {
          if (TextExtensions.In(ItemRc.DoMultiple, AppGlobals.MultiHikiSet)) {
            if (TextExtensions.isNull(edit._Value)) {
              edit._BackColor = AppGlobals.NeedColor;
            } else {
              edit._BackColor = AppGlobals.RequiredColor;
            }
          } else {
            edit._BackColor = Color.White;
          }
        } else if (ActiveDh.RequiredList.Contains(edit._DataField) && TextExtensions.isNull(edit._Value) && !edit._ReadOnly) {
          edit._BackColor = AppGlobals.RequiredColor;
        } else if (edit._BackColor == AppGlobals.RequiredColor) {
          edit._BackColor = Color.White;
        }
      }
    }

    /// <summary>
    /// Refreshes Dh2 for the current order, but only while the panel is visible. Without rows, with
    /// DoSeiban 0, or with KeyVolume not above HVolume (10 against 10), the labels and list are
    /// cleared; at 10 against 4 it lists same-item Seiban with KVOL above HVOL, limited to NDATE
    /// not after the order's NDate unless HikiateAfterNDateRece is set.
    /// </summary>
    private void ShowSeibanCandidates() {
      if (!PnlSeibanHikiate.Visible) {
        return;
      }
      if (MainData.RecordCount == 0 || TextExtensions.In(MainData.DoSeiban, new int[] { 0 }) || MainData.KeyVolume <= MainData.HVolume) {
        lblSeibanInfo.Text = "";
        lblprojInfo.Text = "";
        Dh2.GetNoRecord();
        return;
      }
      lblSeibanInfo.Text = MainData.SOrder + " : " + MainData.SlipNumber.ToString();
      lblprojInfo.Text = MainData.Code + " : " + MainData.Name;

      // Remembers which order the list belongs to, for the checks in tolBtnSeibanKaijyo_Click.
      CheckOrg = ((ReceiptTableAccess)MainData).All;
      string filter = " f.CODE=" + SqlHelper.MojiIns(MainData.Code) + " and f.KVOL>f.HVOL ";
      if (!SystemSettings.HikiateAfterNDateRece) {
        filter = filter + " and f.NDATE<=" + SqlHelper.MojiIns(MainData.NDate);
      }
      Dh2.GetSiboriData(filter, "", true);
    }

    /// <summary>
    /// Closing the candidate panel releases the fixed row and forgets the listed order, so
    /// On_AfterScroll stops asking before leaving the row.
    /// </summary>
    private void PnlSeibanHikiate_VisibleChanged(object sender, EventArgs e) {
      if (!PnlSeibanHikiate.Visible) {
        FixRow = -1;
        CheckOrg.Clear();
      }
    }

    public override void AfterGetData(DataHouseControl Dh) {
      if (Dh == MainDh) {
        ShowSeibanCandidates();
      }
    }

    /// <summary>
    /// Records BtnMiHikiate.Checked as it would be with the clicked button's check flipped, then
    /// flips it back; for an unchecked BtnMiHikiate clicked, true is stored. ReSetBtnsChecked
    /// restores the stored value.
    /// </summary>
    public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick) {
      base.SetOrgBtnsChecked(dh, btn, OnClick);
      if (OnClick && btn is MacroButton) {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
      OrgBtnMiHikiateChecked = BtnMiHikiate.Checked;
      if (OnClick && btn is MacroButton) {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
    }

    public override void ReSetBtnsChecked() {
      base.ReSetBtnsChecked();
      BtnMiHikiate.Checked = OrgBtnMiHikiateChecked;
    }

    /// <summary>
    /// Besides the base handling, BtnAll, BtnDo or a string sender containing "LinkSQL" clears
    /// BtnMiHikiate, which drops the allocation filter that MakeFilter adds when it is checked.
    /// </summary>
    public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null) {
      DataHouseControl ActDh;
      if (TextExtensions.isNull(MyDh)) {
        ActDh = ActiveDh;
      }else{
        ActDh = MyDh;
      }
      base.MentBtnsChecked(obj, SelectChecked, OnClick, ActDh);
      MacroButton btn = null;
      if(obj is MacroButton){
        btn = (MacroButton)obj;
      }
      bool gIsSql = false;
      if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL")) {
        gIsSql = true;
      }

      if (btn == ActDh.BtnAll || btn == ActDh.BtnDo || gIsSql) {
        BtnMiHikiate.Checked = false;
      }
    }

    /// <summary>
    /// Guards against saving over a newer copy: it reads INPUTDATE for the order and branch, and if
    /// the row is gone or the stored date is later than the one in memory (100 against 105 gives
    /// CompareTo below 0) it redisplays and ends through Err.Exit with the order number and branch.
    /// </summary>
    private void ToolBtnSeibanMake_SubProc(string SOrder, Int32 SEda, decimal InputDate) {
      ReceiptTableAccess Fgs = new ReceiptTableAccess();
      if (Fgs.GetSQL(" select INPUTDATE from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(SOrder, SEda, ""))) {
        if (InputDate.CompareTo(Fgs.InputDate) < 0) {
          Redisplay(0);
          AppStartup.Err.Exit(MessageTranslator.TransMsg(43498) + "\r\n" + MessageTranslator.TransMsg(3315) + "=" + SOrder + ", " + MessageTranslator.TransMsg(2278) + "=" + SEda.ToString());
          return;
        }
      } else {
        Redisplay(0);
        AppStartup.Err.Exit(MessageTranslator.TransMsg(43498) + "\r\n" + MessageTranslator.TransMsg(3315) + "=" + SOrder + ", " + MessageTranslator.TransMsg(2278) + "=" + SEda.ToString());
        return;
      }
    }

    /// <summary>
    /// Shared by the make, release and project buttons, and called by ToolBtnHikiate_Click and
    /// tolBtnSeibanKaijyo_Click. It saves the pending edit first, asks once for the selected rows
    /// taken in NDATE, SORDER, SEDA order, then handles each row in its own locked transaction and
    /// redisplays at the end.
    /// </summary>
    private void ToolBtnSeibanMake_Click(object sender, EventArgs e) {
      SalesLinkLedger ILm;
      SeibanTable IRm;
      ILm = new SalesLinkLedger();
      IRm = new SeibanTable();
      string oIls = "";
      string tyjs = "";
      try {
        List<int> IJYp = ActiveDh.SelectedList(1, true, "NDATE,SORDER,SEDA");
        On_BtnTouroku_Click(sender, e);
        if (SeibanMgr == null) {
          SeibanMgr = new AllocationManager(SystemSettings);
        }

        // A single fully allocated row stops here, except for release, which needs allocated
        // quantity.
        if (IJYp.Count == 1 && MainData.HVolume >= MainData.KeyVolume && sender != BtnSeibanKaijyo) {
          UiMessages.MsgS(MessageTranslator.TransMsg(37864));
          return;
        }

        if (MainData.RecordCount_Old <= 0) {
          UiMessages.MsgS(MessageTranslator.TransMsg(698));
          return;
        }
        string msgJuPa;
        // The message prefix tells apart one row, all rows, and part of the rows; the count of
        // rows is appended to the question built below.
        if (IJYp.Count == 1) {
          msgJuPa = MessageTranslator.TransMsg(37865);
        }else if(IJYp.Count == MainData.RecordCount_Old){
          msgJuPa = MessageTranslator.TransMsg(15545);
        }else{
          msgJuPa = MessageTranslator.TransMsg(35135);
        }
        if (sender == BtnSeibanHikiate) {
          oIls = msgJuPa + MessageTranslator.TransMsg(41764) + "\r\n" + msgJuPa + MessageTranslator.TransMsg(35137) + IJYp.Count.ToString();
          tyjs = MessageTranslator.TransMsg(14820);
        } else if (sender == BtnSeibanMake) {
          oIls = msgJuPa + MessageTranslator.TransMsg(35138) + "\r\n" + msgJuPa + MessageTranslator.TransMsg(35137) + IJYp.Count.ToString();
          tyjs = MessageTranslator.TransMsg(32583);
        } else if (sender == BtnSeibanKaijyo) {
          oIls = msgJuPa + MessageTranslator.TransMsg(40154) + "\r\n" + msgJuPa + MessageTranslator.TransMsg(35137) + IJYp.Count.ToString();
          tyjs = MessageTranslator.TransMsg(34516);
        } else if (sender == BtnProjMake) {
          oIls = msgJuPa + MessageTranslator.TransMsg(36257) + "\r\n" + msgJuPa + MessageTranslator.TransMsg(35137) + IJYp.Count.ToString();
          tyjs = MessageTranslator.TransMsg(32931);
        } else if (sender == BtnProjHikiate) {
          oIls = msgJuPa + MessageTranslator.TransMsg(41765) + "\r\n" + msgJuPa + MessageTranslator.TransMsg(35137) + IJYp.Count.ToString();
          tyjs = MessageTranslator.TransMsg(32931);
        }
        if (!UiMessages.MsgDlg(oIls)) {
          return;
        }
        AppStartup.Log.Write(0, tyjs, true);
        // The progress counter is used only when more than one row is selected.
        if (IJYp.Count > 1) {
          AppStartup.Counter.Start(tyjs, IJYp.Count, "", true);
        }
        foreach (int NNT in IJYp) {
          if (IJYp.Count > 1) {
            AppStartup.Counter.Count();
          }
          MainData.CurrentIndex = NNT;
          // Rows whose DoSeiban is outside fbs_SeibanSet are skipped without a transaction or
          // message.
          if (TextExtensions.In(MainData.DoSeiban, AppGlobals.fbs_SeibanSet)) {
            SqlHelper.BeginTrans(tyjs, true);
            SqlHelper.LockWithPrtsAll(MainData.Code, true, null, "");
            ToolBtnSeibanMake_SubProc(MainData.SOrder, MainData.SlipNumber, MainData.InputDate);

            // An allocated order that has an R-kind actual in RActTbl stops the run through
            // Err.Exit.
            if (MainData.HVolume > 0) {
              if (SqlHelper.ExistsSQL(" select CODE from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEStr(MainData.SOrder, MainData.SlipNumber, "") + " and AKUBU=" + SqlHelper.MojiIns("R"))) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(40297));
              }
            }
            // Release uses ProjKaijyo when any linked Seiban has HLEVEL 3, otherwise Kaijyo, and
            // runs only when HVolume is above 0; a single row with nothing allocated gets a
            // message.
            if (sender == BtnSeibanKaijyo) {
              TDMode tLK;
              tLK = TDMode.Kaijyo;
              if (SqlHelper.ExistsSQL(" select ls.SEIBAN from " + AppStartup.LnkSTbl + " ls ," + AppStartup.SeibTbl + " se where " + SqlHelper.MakeSOrderEStr(MainData.SOrder, MainData.SlipNumber, "ls") + " and se.SEIBAN = ls.SEIBAN and se.BEDA = ls. BEDA and se.HLEVEL = 3 ")) {
                tLK = TDMode.ProjKaijyo;
              }
              if (MainData.HVolume > 0) {
                SeibanMgr.KaijyoFromRece(ILm, IRm, MainData.HVolume, 0, (ReceiptTableAccess)MainData, true, tLK);
              } else if (IJYp.Count == 1) {
                UiMessages.MsgS(MessageTranslator.TransMsg(39599));
              }
            } else if (MainData.KeyVolume > MainData.HVolume) {
              TMakeSeibanMode tLK = TMakeSeibanMode.HikiateAuto;
              if (sender == BtnSeibanMake) {
                tLK = TMakeSeibanMode.NoHikiMakeSeiban;
                if (MakeSeibanMode == TMakeSeibanMode.SeibanAutoAut) {
                  tLK = TMakeSeibanMode.NoHikiMakeSeibanAut;
                }
              } else if (sender == BtnProjMake) {
                tLK = TMakeSeibanMode.ProjAuto;
              } else if (sender == BtnProjHikiate) {
                tLK = TMakeSeibanMode.ProjHikiate;
              }
              SeibanMgr.MakeSeibanFromRece(ReceMgr, ILm, IRm, (ReceiptTableAccess)MainData, ref ItemRc, tLK, true, decimal.MinusOne);
            } else if (IJYp.Count == 1) {
              UiMessages.MsgS(MessageTranslator.TransMsg(37868) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(MainData.Code, MainData.SOrder, MainData.SlipNumber));
            } else {
              AppStartup.Log.Write(1, MessageTranslator.TransMsg(37869) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(MainData.Code, MainData.SOrder, MainData.SlipNumber), true);
            }
            SqlHelper.EndTrans(tyjs);
          }
        }
        if (IJYp.Count > 1) {
          AppStartup.Counter.Stop();
        }
        // Changes made by SeibanMgr are accepted in memory before the redisplay reloads the grid.
        MainData.AcceptChanges();
        Redisplay(0);
      } catch (Exception ex) {
        SqlHelper.RBTransErr(tyjs, ex);
      }
    }

    /// <summary>
    /// Tag records whether the project variant was used, which PrepareSQL and
    /// tolBtnSeibanKaijyo_Click read, and the panel's BtnDo is hidden in that case. Several
    /// selected rows go straight to batch allocation; a single row that still has unallocated
    /// quantity opens the panel and lists candidates.
    /// </summary>
    private void ToolBtnHikiate_Click(object sender, EventArgs e) {
      PnlSeibanHikiate.Tag = (sender == BtnProjHikiate);
      PnlSeibanHikiate.BtnDo.Visible = !(sender == BtnProjHikiate);
      if (TextExtensions.NotIn(MainData.DoSeiban, AppGlobals.fbs_SeibanSet)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(37870));
        return;
      }
      if (MainDh.Grid.SelectedRows.Count > 1) {
        this.ToolBtnSeibanMake_Click(BtnSeibanHikiate, e);
        return;
      } else {
        if (MainData.HVolume >= MainData.KeyVolume) {
          UiMessages.MsgS(MessageTranslator.TransMsg(39748));
          return;
        }
        PnlSeibanHikiate.Switch(1);
        ShowSeibanCandidates();
        return;
      }
    }

    /// <summary>
    /// BtnDo hands the current order to the batch routine with automatic choice. The header button
    /// instead allocates the Seiban selected in Dh2 to the listed order, after the checks below, in
    /// one transaction; both paths close the panel unless a check returns first.
    /// </summary>
    private void tolBtnSeibanKaijyo_Click(object sender, EventArgs e) {
      if (sender == PnlSeibanHikiate.BtnDo) {
        this.ToolBtnSeibanMake_Click(BtnSeibanHikiate, e);
      } else {
        try {
          // In project mode an order that already has quantity allocated accepts only a candidate
          // linked to it through a HLEVEL 3 Seiban.
          if (TextExtensions.isNotNull(PnlSeibanHikiate.Tag) && (bool)PnlSeibanHikiate.Tag && MainData.HVolume != 0) {
            if (!SqlHelper.ExistsSQL("select CODE from " + AppStartup.SeibTbl + " s , " + AppStartup.LnkSTbl + " ls where ls.SORDER = " + SqlHelper.MojiIns(MainData.SOrder) + " and ls.SEDA = " + MainData.SlipNumber.ToString() + " and s.SEIBAN = " + SqlHelper.MojiIns(Dh2.Database.Seiban) + " and s.BEDA = " + Dh2.Database.BEda.ToString() + "  and s.SEIBAN = ls.SEIBAN and s.BEDA = ls. BEDA and s.HLEVEL = 3 ")) {
              UiMessages.MsgS(MessageTranslator.TransMsg(41934));
              return;
            }
          }
          if (MainDh.Grid.SelectedRows.Count > 1) {
            UiMessages.MsgS(MessageTranslator.TransMsg(37872));
            return;
          }
          if (TextExtensions.isNull(lblSeibanInfo.Text)) {
            UiMessages.MsgS(MessageTranslator.TransMsg(37873));
            return;
          }
          // When the grid has moved since the list was built, it is repositioned on the listed
          // order; if that row cannot be found nothing is allocated.
          if (MainData.SOrder != CheckOrg.SOrder || MainData.SlipNumber != CheckOrg.SEda) {
            if (!MainDh.Grid.Locate(CheckOrg.SOrder, CheckOrg.SEda)) {
              UiMessages.MsgS(MessageTranslator.TransMsg(37874));
              return;
            }
          }
          // The warning is shown but does not stop the allocation.
          if (((ReceiptTableAccess)MainData).All.SOrder != CheckOrg.SOrder) {
            UiMessages.MsgS(MessageTranslator.TransMsg(37875) + "\r\n" + MessageTranslator.TransMsg(37876));
          }
          if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(39749) + "\r\n" + MessageTranslator.TransMsg(2312) + Dh2.Database.Seiban + MessageTranslator.TransMsg(2) + Dh2.Database.BEda.ToString() + MessageTranslator.TransMsg(19528) + MainData.SOrder + MessageTranslator.TransMsg(2) + MainData.SlipNumber.ToString() + MessageTranslator.TransMsg(118) + MainData.Code)) {
            return;
          }

          SqlHelper.BeginTrans(MessageTranslator.TransMsg(14820), true);
          ToolBtnSeibanMake_SubProc(MainData.SOrder, MainData.SlipNumber, MainData.InputDate);
          if (SeibanMgr == null) {
            SeibanMgr = new AllocationManager(SystemSettings);
          }
          // Allocation runs in its own transaction. Any exception rolls it back and leaves the
          // panel open.
          SeibanMgr.HikiateFromRece(MainData, Dh2.Database.Seiban, Dh2.Database.BEda, true, decimal.MinusOne, (bool)PnlSeibanHikiate.Tag);
          SqlHelper.EndTrans(MessageTranslator.TransMsg(14820));
          Redisplay(0);
        } catch (Exception ex) {
          SqlHelper.RBTransErr(MessageTranslator.TransMsg(14820), ex);
          return;
        }
      }
      PnlSeibanHikiate.Switch(-1);
    }

    /// <summary>
    /// For Dh2, project mode keeps only HLEVEL 3 Seiban and every other mode keeps the rest; a null
    /// Tag counts as not project. All other hosts use the base query.
    /// </summary>
    public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr) {
      if (Dh == Dh2) {
        if (TextExtensions.isNotNull(PnlSeibanHikiate.Tag) && (bool)PnlSeibanHikiate.Tag) {
          WhereStr = SqlHelper.PlusAnd(WhereStr) + " f.HLEVEL = 3 ";
        } else {
          WhereStr = SqlHelper.PlusAnd(WhereStr) + "  " + SqlHelper.NotEqStr("f.HLEVEL", "3");
        }
      } else {
        base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
      }
    }

    /// <summary>
    /// Clears the four filter fields, then shows the panel.
    /// </summary>
    private void menuDelNaiji_Click(object sender, EventArgs e) {
      EdtCust._StrVal = "";
      EdtNouba._StrVal = "";
      EdtNouki._StrVal = "";
      EdtSyukka._StrVal = "";
      PnlDelNaiji.Switch();
    }

    /// <summary>
    /// Copies the panel values into the sView filters, re-queries MainDh so MakeFilter applies
    /// them, then turns MainDh's active condition into a bare clause by stripping "where" and the
    /// alias. It counts rows with TJITU=0 and RSTATUS from 1 up to NaijiStatus; with NaijiStatus 3
    /// that covers 1, 2 and 3.
    /// </summary>
    private void BtnNaijiDel_Click(object sender, EventArgs e) {
      sViewCust = EdtCust._StrVal;
      sViewNouba = EdtNouba._StrVal;
      sViewCDate = UiMessages.SetDateFormat(EdtNouki._StrVal);
      sViewHDate = UiMessages.SetDateFormat(EdtSyukka._StrVal);
      MainDh.GetSiboriData(true);
      string FromStr = "";
      string WhereStr;
      WhereStr = MainDh.MakeWhereStrKouseiHyouji(MainDh.WhereActStr, out FromStr, true);
      WhereStr = TextExtensions.ReplaceUpLw(WhereStr, "where", "");
      WhereStr = TextExtensions.ReplaceUpLw(WhereStr, MainDh.Betumei, "");
      int k;
      string sMihaneiH = "";
      try {
        string sCntSQL = FromStr + "Select Count(CODE) From " + AppStartup.ReceTbl + " where TJITU=0 and (RSTATUS>0 and RSTATUS<=" + SystemSettings.NaijiStatus.ToString() + ") " + SqlHelper.AndPlus(WhereStr);
        k = SqlHelper.GetInt(sCntSQL);
        // A positive count asks for confirmation, adding a notice when some of those rows have
        // MIHANEI=1; a count of 0 reports no target, and a negative count returns without a
        // message.
        if (0 < k) {
          if (0 < SqlHelper.GetInt(sCntSQL + " and MIHANEI=1")) {
            sMihaneiH = MessageTranslator.TransMsg(24458) + "\r\n" + MessageTranslator.TransMsg(24418);
          }
          if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(14885) + "\r\n" + MessageTranslator.TransMsg(11950) + k.ToString() + "\r\n" + sMihaneiH)) {
            return;
          }
        } else {
          if (k == 0) {
            UiMessages.MsgS(AppGlobals.NoTarget);
          }
          return;
        }

        // The transaction is opened only when DoCommitNaiji is set and ProtectMode is off, and in
        // that case it is finished through DPnlTrans.ShowTrans; otherwise EndTrans is called
        // directly after DelNaiji.
        if (SystemSettings.DoCommitNaiji && !AppGlobals.ProtectMode) {
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(32770), true);
        }

        AccountingFormatter rm = new AccountingFormatter(SystemSettings);
        rm.DelNaiji(999, WhereStr, FromStr, SystemSettings.DoCommitNaiji);

        if (SystemSettings.DoCommitNaiji && !AppGlobals.ProtectMode) {
          DPnlTrans.ShowTrans(MessageTranslator.TransMsg(32770), null);
        } else {
          SqlHelper.EndTrans(MessageTranslator.TransMsg(32770));
        }
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(32770), ex);
      } finally {
        PnlDelNaiji.On_BtnClose_Click(null, null);
        Redisplay(1);
        sViewCust = "";
        sViewNouba = "";
        sViewCDate = "";
        sViewHDate = "";
      }
    }

    private void BtnNaijiDelCancel_Click(object sender, EventArgs e) {
      CloseDPnl();
    }

    /// <summary>
    /// Recomputes HDate from CDate and then NDate from the new HDate for each selected row, each in
    /// its own transaction with the item locked. The delivery place's lead time and calendar are
    /// used, falling back to the customer's record when NOUBA is blank. Only DbOperationException
    /// is rolled back per row; the original current index is restored afterwards.
    /// </summary>
    private void MenuReCalcFromCDate_Click(object sender, EventArgs e) {
      if (!ActiveDh.Database.ExistRecord) {
        UiMessages.MsgS(MessageTranslator.TransMsg(30898));
        return;
      }
      List<int> rows = ActiveDh.SelectedList(1, true, "");
      if (rows.Count == 0) {
        UiMessages.MsgS(MessageTranslator.TransMsg(44169));
        return;
      }
      if (rows.Count > 0) {
        if (UiMessages.MsgDlg(MessageTranslator.TransMsg(47074) + "\r\n\r\n" + MessageTranslator.TransMsg(45686) + rows.Count.ToString())) {
          int ig;
          ig = ActiveDh.Database.CurrentIndex;
          TItemMemoryRc itemRc;
          itemRc = new TItemMemoryRc();
          TSectRc sectRc;
          sectRc = new TSectRc();
          TCustRc custRc;
          custRc = new TCustRc();
          TCustRc noubaRc;
          noubaRc = new TCustRc();
          TCurrRc currRc;
          currRc = new TCurrRc();
          foreach (int row in rows) {
            ActiveDh.Database.CurrentIndex = row;
            try {
              SqlHelper.BeginTrans(MessageTranslator.TransMsg(47073), true);
              SqlHelper.LockWithCode(ActiveDh.Database.Code, true);
              ReceMgr.SetRcs(ActiveDh.Database.Code, ActiveDh.Database.Hokan, ActiveDh.Database.Cust, "", ref itemRc, ref sectRc, ref custRc, ref currRc);
              if (TextExtensions.isNotNull(ActiveDh.Database.Nouba)) {
                SqlHelper.GetCustRc(ActiveDh.Database.Nouba, ref noubaRc, SystemSettings.DoNoubaCheck, true);
              } else {
                noubaRc = custRc;
              }
              ActiveDh.Database.HDate = ReceMgr.CalcHDate(ActiveDh.Database.CDate, ActiveDh.Database.HDate, noubaRc.YLead, noubaRc.CaleN, sectRc.CaleN);
              ActiveDh.Database.NDate = ReceMgr.CalcSeikDate(itemRc.Bumo, itemRc.Lead, itemRc.Lead2, ActiveDh.Database.HDate);
              ActiveDh.DataKoushin();
              SqlHelper.EndTrans(MessageTranslator.TransMsg(47073));
            } catch (DbOperationException ex) {
              SqlHelper.RBTransErr(MessageTranslator.TransMsg(47073), ex);
            }
          }
          ActiveDh.Database.CurrentIndex = ig;
          Redisplay(0);
          UiMessages.MsgEnd(rows.Count);
        }
      }
    }

    /// <summary>
    /// Attached to both date edits of the delete panel; leaving either one rewrites both into
    /// display form by passing each through SetDateFormat and then ShowDateFormat.
    /// </summary>
    private void JRece_Validating(object sender, CancelEventArgs e) {
      EdtNouki._StrVal = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(EdtNouki._StrVal));
      EdtSyukka._StrVal = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(EdtSyukka._StrVal));
    }

    /// <summary>
    /// The general-bar list is cleared before the base rebuilds it, so BarProjSeib appears once;
    /// the Seiban bar's items are tied to this form's function for permission handling.
    /// </summary>
    protected override void MakeObjFuncList() {
      EachFrmGeneralBarList.Clear();
      base.MakeObjFuncList();
      EachFrmGeneralBarList.Add(BarProjSeib.Name.ToUpper());
      PermissionChecker.SetObjFunc_withReNameObj(BarSeibanHyouji, this.Name, new FuncItem[] { ThisFunc });
    }

    /// <summary>
    /// The SORDER search button in the detail panel adds a new row instead of searching.
    /// </summary>
    private void EditSOrderMain_Click(object sender, EventArgs e) {
      ClickInvoker.Click(BtnAdd00, true);
    }

    /// <summary>
    /// With a fixed allocation row, moving to another row asks first, and answering no closes the
    /// panel. The slip buttons follow LinkSlip, the Seiban bar is enabled only for a nonzero
    /// DoSeiban and only when the user has read-write permission, and the candidate list is
    /// refreshed unless a row is fixed.
    /// </summary>
    public override void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e) {
      if (Dh == MainDh && ActiveData.DbState != DataRowState.Deleted) {
        if (FixRow >= 0 && MainDh.Grid.CurrentRow != null && e.RowIndex != FixRow && !UiMessages.MsgDlg(MessageTranslator.TransMsg(37878) + "\r\n" + MessageTranslator.TransMsg(37879) + "\r\n" + MessageTranslator.TransMsg(37880) + "\r\n" + MessageTranslator.TransMsg(37881))) {
          PnlSeibanHikiate.Switch(-1);
        }
        base.On_AfterScroll(Dh, e);
        bool linked = MainData.LinkSlip != 0;
        BtnMakeSlip.Enabled = !linked;
        BtnKaijyo.Enabled = linked;
        BtnSlip.Enabled = linked;
        BtnHiki.Enabled = linked;
        bool seiban = MainData.DoSeiban != 0;
        if (TextExtensions.isNull(ReceMgr)) {
          ReceMgr = new ReceManager(SystemSettings);
        }
        if (PermissionChecker.MyKengenRW(ThisFunc)) {
          BarSeibanHyouji.Enabled = seiban;
        }
        BtnSOrder00.Enabled = seiban;
        if (FixRow < 0 && Dh == MainDh) {
          ShowSeibanCandidates();
        }
      }
      // Outside a save, the referenced-order edits are emptied and locked on each scroll;
      // On_BtnAdd_Click unlocks them for a new row.
      if (!InTouroku) {
        EditHikiOrder._StrVal = "";
        EditHikiEda._StrVal = "";
        EditHikiOrder._ReadOnly = true;
        EditHikiEda._ReadOnly = true;
      }
    }

    /// <summary>
    /// Opens the allocation panel filtered on PORDER and PEDA equal to this order and branch; with
    /// no order number it opens unfiltered.
    /// </summary>
    private void BtnSlip_Click(object sender, EventArgs e) {
      if (TextExtensions.isNull(MainData.SOrder)) {
        ClickInvoker.FormShow(AllocationPanel.PanelType, sender, "", Fields.fcPInpt, MainForm2.Instance);
        return;
      }
      string filter = "[Betumei]PORDER=" + SqlHelper.MojiIns(MainData.SOrder) + " and [Betumei]PEDA=" + MainData.SlipNumber.ToString();
      ClickInvoker.FormShow(AllocationPanel.PanelType, sender, filter, Fields.fcPInpt, MainForm2.Instance);
    }

    /// <summary>
    /// Opens the purchase form filtered on this order, then copies each MainData column that Frm's
    /// header table also has into its single header row, mapping SORDER to PORDER and SEDA to PEDA,
    /// and skipping null values.
    /// </summary>
    private void BtnHiki_Click(object sender, EventArgs e) {
      if (TextExtensions.isNull(MainData.SOrder)) {
        ClickInvoker.FormShow(PurchaseEntryForm.FormType, sender, "", Fields.fcPInptH, MainForm2.Instance);
        return;
      }
      string filter = "[Betumei]PORDER=" + SqlHelper.MojiIns(MainData.SOrder) + " and [Betumei]PEDA=" + MainData.SlipNumber.ToString();
      ClickInvoker.FormShow(PurchaseEntryForm.FormType, sender, filter, Fields.fcPInptH, MainForm2.Instance);
      string colName;
      foreach (DataColumn column in MainData.Table.Columns) {
        if (column.ColumnName == "SORDER") {
          colName = "PORDER";
        } else if (column.ColumnName == "SEDA") {
          colName = "PEDA";
        } else {
          colName = column.ColumnName;
        }
        if (Frm.SubData.Table.Columns.Contains(colName) && MainData.GetVal(column.ColumnName) != null) {
          Frm.SubData.Table.Rows[0][colName] = MainData.GetVal(column.ColumnName);
        }
      }
      Frm.SubDh.MeisaiHyouji();
    }

    /// <summary>
    /// For each selected row with an order number: DoSeiban 2 or 4 is refused, as is a row already
    /// linked. Otherwise the row is linked when no slip exists, when the slip's PSumi is "D", or
    /// when the user confirms reusing it; LinkSlip becomes 1 and the row is saved at once.
    /// </summary>
    private void BtnMakeSlip_Click(object sender, EventArgs e) {
      List<int> rows = ActiveDh.SelectedList(1, true, "NDATE,SORDER,SEDA");
      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(32780) + rows.Count.ToString() + MessageTranslator.TransMsg(385))) {
        return;
      }
      foreach (int row in rows) {
        if (rows.Count > 1) {
          AppStartup.Counter.Count();
        }
        MainData.CurrentIndex = row;
        if (!TextExtensions.isNull(MainData.SOrder)) {
          if (TextExtensions.In(MainData.DoSeiban, new int[] { 2, 4 })) {
            UiMessages.MsgS(MessageTranslator.TransMsg(34440));
          } else if (TextExtensions.NotIn(MainData.LinkSlip, new int[] { 0 })) {
            UiMessages.MsgS(MessageTranslator.TransMsg(32777));
          } else {
            SlipTable slip = new SlipTable();
            if (!slip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(MainData.SOrder, MainData.SlipNumber, ""))
                || slip.PSumi == "D"
                || UiMessages.MsgDlg(MessageTranslator.TransMsg(32778) + "\r\n" + MessageTranslator.TransMsg(32779))) {
              BtnMakeSlip.Enabled = false;
              BtnKaijyo.Enabled = true;
              BtnSlip.Enabled = true;
              BtnHiki.Enabled = true;
              MainData.LinkSlip = 1;
              MainDh.DataKoushin();
            }
          }
        }
      }
    }

    /// <summary>
    /// Unlinks the selected orders. Each of the two questions is asked at most once per run and its
    /// answer is reused for every later row of that kind, so one answer covers the batch. Rows
    /// without an order number or already unlinked are skipped, the latter with a message.
    /// </summary>
    private void BtnKaijyo_Click(object sender, EventArgs e) {
      List<int> rows = ActiveDh.SelectedList(1, true, "NDATE,SORDER,SEDA");
      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(46268) + rows.Count.ToString() + MessageTranslator.TransMsg(385))) {
        return;
      }
      bool askedNoLink = false;
      bool askedLink = false;
      DialogButton noLinkAnswer = DialogButton.Abort;
      bool linkAnswer = true;
      foreach (int row in rows) {
        if (rows.Count > 1) {
          AppStartup.Counter.Count();
        }
        MainData.CurrentIndex = row;
        if (TextExtensions.isNull(MainData.SOrder)) {
          continue;
        }
        if (TextExtensions.In(MainData.LinkSlip, new int[] { 0 })) {
          UiMessages.MsgS(MessageTranslator.TransMsg(32781));
          continue;
        }
        if (ItemRc.Code != MainData.Code) {
          // Picks the date used to look up masters: JDATE when SearchByJDate is 1, CDATE when it
          // is 0 or 2, each only if the field exists, and today otherwise; EachValidatingChk,
          // EachCheckUpdateRecord and EachCheckDeleteRecord repeat the same choice.
          string dateKey = "";
          if (SystemSettings.SearchByJDate == 1 && MainData.FieldExist("JDATE")) {
            dateKey = MainData.JDate;
          } else if (TextExtensions.In(SystemSettings.SearchByJDate, new int[] { 0, 2 }) && MainData.FieldExist("CDATE")) {
            dateKey = MainData.CDate;
          } else {
            dateKey = AppGlobals.Today19S;
          }
          ReceMgr.SetRcs(MainData.Code, MainData.Hokan, "", dateKey, ref ItemRc, ref SectRc, ref CustRc1, ref CurrRc);
        }
        // Items whose master has LinkSlip 0 get the three-way question, and Abort skips those
        // rows; items with linking get a yes/no question.
        if (ItemRc.LinkSlip == 0) {
          if (!askedNoLink) {
            noLinkAnswer = UiMessages.MsgDlg3(MessageTranslator.TransMsg(32782) + "\r\n" + MessageTranslator.TransMsg(32783) + "\r\n" + MessageTranslator.TransMsg(32784) + "\r\n" + MessageTranslator.TransMsg(19261), null, false);
            askedNoLink = true;
          }
          if (noLinkAnswer == DialogButton.Abort) {
            continue;
          }
        } else {
          if (!askedLink) {
            linkAnswer = UiMessages.MsgDlg(MessageTranslator.TransMsg(32785) + "\r\n" + MessageTranslator.TransMsg(32786));
            askedLink = true;
          }
          if (!linkAnswer) {
            continue;
          }
        }
        // After a No, the tables are updated by SQL: an existing slip gets LINKSLIP=0 and PSUMI
        // "N" turned into blank, a missing slip needs confirmation, and the receipt row is set to
        // LINKSLIP=0. Every other case clears LinkSlip on the loaded row and saves it through
        // DataKoushin.
        if (noLinkAnswer == DialogButton.No && ItemRc.LinkSlip == 0) {
          if (TextExtensions.isNotNull(SqlHelper.GetStr("select PORDER from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(MainData.SOrder, MainData.SlipNumber, "")))) {
            SqlHelper.ExeSQL("update " + AppStartup.SlipTbl + " set LINKSLIP=0,PSUMI=(case when PSUMI=" + SqlHelper.MojiIns_Cast("N") + " then " + SqlHelper.MojiIns_Cast("") + " else PSUMI end)" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakePOrderEStr(MainData.SOrder, MainData.SlipNumber, ""));
          } else if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(32787) + "\r\n" + MessageTranslator.TransMsg(34065))) {
            continue;
          }
          SqlHelper.ExeSQL("update " + AppStartup.ReceTbl + " set LINKSLIP=0" + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeSOrderEStr(MainData.SOrder, MainData.SlipNumber, ""));
        } else {
          MainData.LinkSlip = 0;
          MainDh.DataKoushin();
        }
      }
      // The buttons are reset to the unlinked state whatever happened to the individual rows.
      Redisplay(0);
      BtnMakeSlip.Enabled = true;
      BtnKaijyo.Enabled = false;
      BtnSlip.Enabled = false;
      BtnHiki.Enabled = false;
    }

    /// <summary>
    /// Needs both header dates to be at least six characters long, then opens BaikForm2 and links
    /// it to BtnKoNavi.
    /// </summary>
    private void KoNavi_Click(object sender, EventArgs e) {
      if (EditCDate._StrVal.Length < 6 || EditHDate._StrVal.Length < 6) {
        UiMessages.MsgS(MessageTranslator.TransMsg(30539));
        return;
      }
      ClickInvoker.FormShow(BaikForm2.FormType, null, "", AppStartup.FileLib.fcSBaik, null);
      ((Control)BaikForm2.Instance).BringToFront();
      BaikForm2.Instance.SetLinkedBtn(BtnKoNavi, this, true);
    }

    /// <summary>
    /// Warns when a detail edit receives text while the table has no rows and the current row is
    /// not a newly added one.
    /// </summary>
    private void MainEdit_TextChanged(object sender, EventArgs e) {
      if (TextExtensions.isNotNull(((TextBox)sender).Text) && MainData.RecordCount_Old <= 0 && TextExtensions.NotIn(MainData.DbState, new DataRowState[] { DataRowState.Added })) {
        UiMessages.MsgS(MessageTranslator.TransMsg(30540));
      }
    }

    /// <summary>
    /// Prepares the header for the next entry: CDate and HDate keep only their first four
    /// characters, RStatus and SLevel keep their values, every other Panel1 edit is emptied, and
    /// every Panel2 edit is emptied.
    /// </summary>
    private void Fukusha_Click(object sender, EventArgs e) {
      foreach (System.Windows.Forms.Control Sij in Panel1.Controls) {
        if (Sij is EditDbControl) {
          EditDbControl Fgs = (EditDbControl) Sij;
          if (TextExtensions.In((object)Fgs, new object[] { EditCDate, EditHDate })) {
            Fgs._StrVal = TextExtensions.Substr(Fgs._StrVal,0,4);
            continue;
          }else if (TextExtensions.NotIn((object)Fgs, new object[] { EditRStatus, EditSLevel })) {
            Fgs._StrVal = "";
            continue;
          }
        }
      }
      foreach (System.Windows.Forms.Control Sij in Panel2.Controls) {
        if (Sij is EditDbControl) {
          EditDbControl Fgs = (EditDbControl) Sij;
            Fgs._StrVal = "";
            continue;
        }
      }
    }

    /// <summary>
    /// On the extra tab the active host becomes Dh1, overriding the base choice.
    /// </summary>
    public override void SetActiveDh() {
      base.SetActiveDh();
      if (TabCntMain.SelectedTab == tabCurreAddress) {
        ActiveDh = Dh1;
        ActivePnl = PnlCurreAddress;
      }
    }

    private void JRece_FormClosing(object sender, FormClosingEventArgs e) {
    }

    /// <summary>
    /// Sets the BaikForm2 filter on b.CUST matching the delivery place when SearchByNouba is set,
    /// or the customer otherwise, and also letting b.CUST be null; the filter is emptied when both
    /// edits are visible and the value it would use is blank.
    /// </summary>
    private void EditNouba_TextChanged(object sender, EventArgs e) {
      if (SystemSettings.SearchByNouba) {
        if (Frm.EditCust.Visible && Frm.EditNouba.Visible && TextExtensions.isNull(Frm.EditNouba._StrVal)) {
          BaikForm2.BaikAndWhere = "";
        }else{
          BaikForm2.BaikAndWhere = " (b.CUST = " + SqlHelper.MojiIns(EditNouba._StrVal) + " or " + SqlHelper.IsNull("b.CUST", false) + ")";
        }
      }else{
        if (Frm.EditCust.Visible && Frm.EditNouba.Visible && TextExtensions.isNull(Frm.EditCust._StrVal)) {
          BaikForm2.BaikAndWhere = "";
        }else{
          BaikForm2.BaikAndWhere = " (b.CUST = " + SqlHelper.MojiIns(EditCust._StrVal) + " or " + SqlHelper.IsNull("b.CUST", false) + ")";
        }
      }
    }

    /// <summary>
    /// Always sets the filter and BaikCust from the customer and closes an open BaikForm2. Copying
    /// the customer into EditNouba then fires EditNouba_TextChanged, which may replace the filter;
    /// the last check clears it when both edits are visible and blank.
    /// </summary>
    private void EditCust_TextChanged(object sender, EventArgs e) {
      BaikForm2.BaikAndWhere = " (b.CUST = " + SqlHelper.MojiIns(EditCust._StrVal) + " or " + SqlHelper.IsNull("b.CUST", false) + ")";
      BaikForm2.BaikCust = EditCust._StrVal;
      if(ClickInvoker.Appeared(BaikForm2.Instance)){
        ((Form)BaikForm2.Instance).Close();
      }
      EditNouba._StrVal = EditCust._StrVal;
      if (Frm.EditCust.Visible && Frm.EditNouba.Visible && TextExtensions.isNull(Frm.EditNouba._StrVal) && TextExtensions.isNull(Frm.EditCust._StrVal)) {
        BaikForm2.BaikAndWhere = "";
      }
    }

    /// <summary>
    /// Enter with a customer code loads that customer into SubDh and, when found, caches its record
    /// in CustRc1 for the next added row.
    /// </summary>
    private void EditCust_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return && TextExtensions.isNotNull(EditCust._StrVal)) {
        SubDh.GetSiboriData(" CUST=" + SqlHelper.MojiIns(EditCust._StrVal), "", true);
        if (SubDh.Database.ExistRecord) {
          CustRc1 = ((CustomerTable)SubDh.Database).All;
        }
      }
    }

    private void EditCust_Click(object sender, EventArgs e) {
      EditCust.On_btn0_Click(sender, e);
    }

    /// <summary>
    /// Enter with an order number re-queries the main grid for that order.
    /// </summary>
    private void SOrder_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return && TextExtensions.isNotNull(EditSOrder._StrVal)) {
        MainDh.GetSiboriData(" SORDER=" + SqlHelper.MojiIns(EditSOrder._StrVal), "", true);
      }
    }

    /// <summary>
    /// Fills in the next order number from GetSetLastOrder.
    /// </summary>
    private void SOrder_btn0_Click(object sender, EventArgs e) {
      EditSOrder._StrVal = UiMessages.GetSetLastOrder(10, SystemSettings.MultiSetSOrder);
    }

    /// <summary>
    /// Applies the chosen mode and re-sorts the header bars, since the drop-down text may have
    /// changed width.
    /// </summary>
    private void DDBtnMode_Click(object sender, EventArgs e) {
      SetMakeSeibanMode((MacroMenuItem)sender);
      ClickInvoker.SortToolBar(this, PnlHeader);
    }

    /// <summary>
    /// Checks only the chosen item and copies its text to the drop-down, then maps it to a mode; an
    /// item not matched falls to ProjHikiate. While PnlItem is open, project modes set PROJONLY to
    /// "3" with MarkNewItem or "1" without, and other modes set "0".
    /// </summary>
    private void SetMakeSeibanMode(MacroMenuItem modeItem) {
      foreach (MacroMenuItem item in DDBtnAutoMode.DropDownItems) {
        if (item != null) {
          item.Checked = (item == modeItem);
          if (item == modeItem) {
            DDBtnAutoMode.Text = modeItem.Text;
          }
        }
      }
      if (modeItem == DDBtnSeibMakeMode) {
        MakeSeibanMode = TMakeSeibanMode.SeibanAuto;
      } else if (modeItem == DDBtnSeibMakeAutoMode) {
        MakeSeibanMode = TMakeSeibanMode.SeibanAutoAut;
      } else if (modeItem == DDBtnSeibKakuninnMode) {
        MakeSeibanMode = TMakeSeibanMode.SeibanKakunin;
      } else if (modeItem == DDBtnNoHikiMakeSeibanMode) {
        MakeSeibanMode = TMakeSeibanMode.NoHikiMakeSeiban;
      } else if (modeItem == DDBtnProjMakeMode) {
        MakeSeibanMode = TMakeSeibanMode.ProjAuto;
      } else if (modeItem == DDBtnAutoHikiateMode) {
        MakeSeibanMode = TMakeSeibanMode.HikiateAuto;
      } else if (modeItem == DDBtnManualHikiateMode) {
        MakeSeibanMode = TMakeSeibanMode.ManualHikiate;
      } else if (modeItem == DDBtnDontCareMode) {
        MakeSeibanMode = TMakeSeibanMode.DontCare;
      } else if (modeItem == DDBtnAutoChooseMode) {
        MakeSeibanMode = TMakeSeibanMode.AutoChoose;
      } else {
        MakeSeibanMode = TMakeSeibanMode.ProjHikiate;
      }
      if (PnlItem.Visible) {
        if (TextExtensions.In((object)MakeSeibanMode, new object[] { TMakeSeibanMode.ProjAuto, TMakeSeibanMode.ProjHikiate })) {
          if (SystemSettings.MarkNewItem) {
            EdtProjOnly.EditDbCmb0.SelectedValue = "3";
          } else {
            EdtProjOnly.EditDbCmb0.SelectedValue = "1";
          }
        } else {
          EdtProjOnly.EditDbCmb0.SelectedValue = "0";
        }
      }
    }

    /// <summary>
    /// Grid keys are handled first; the post key clicks the save button and the sub key clicks the
    /// add button, and other keys go to the base.
    /// </summary>
    public override void TX00_KeyDown(object sender, KeyEventArgs e) {
      if (UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode, false)) {
        return;
      }
      if (TextExtensions.In(e.KeyCode, new Keys[] { SystemSettings.KeyPost })) {
        ClickInvoker.ClickV(BtnTouroku00, ref e);
        return;
      }
      if (TextExtensions.In(e.KeyCode, new Keys[] { SystemSettings.KeySubBtn })) {
        ClickInvoker.ClickV(BtnAdd00, ref e);
        return;
      }
      base.TX00_KeyDown(sender, e);
    }

    private void MainDh_Grid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
    }

    /// <summary>
    /// Returns New for an added row and Modi for a modified one; any other state, such as
    /// unchanged, gives err.
    /// </summary>
    public override TDMode GetDMode() {
      if (MainData.DbState == DataRowState.Added) {
        return TDMode.New;
      }
      if (MainData.DbState == DataRowState.Modified) {
        return TDMode.Modi;
      }
      return TDMode.err;
    }

    /// <summary>
    /// Fills a new row from the header: order number when given, SEDA from GetMaxSEda1, JDate
    /// today, dates only when complete (six or more characters with no "_"), HDate today first when
    /// the menu option is checked. A user name longer than BumoLen is cut to that length and
    /// logged: with BumoLen 4, a six-character name gives its first four.
    /// </summary>
    public void SetSOrderSEda(DataRowEditor ad) {
      if (TextExtensions.isNotNull(EditSOrder._StrVal)) {
        ad.SOrder = EditSOrder._StrVal;
      }
      ad.SlipNumber = SqlHelper.GetMaxSEda1(ad.SOrder);
      ad.JDate = AppGlobals.Today19S;
      if (MenuCalcCDateFromHDate.Checked) {
        ad.HDate = AppGlobals.Today19S;
      }
      if (EditCDate._StrVal.Length >= 6 && !EditCDate._StrVal.Contains("_")) {
        ad.CDate = UiMessages.SetDateFormat(EditCDate._StrVal);
      }
      if (EditHDate._StrVal.Length >= 6 && !EditHDate._StrVal.Contains("_")) {
        ad.HDate = UiMessages.SetDateFormat(EditHDate._StrVal);
      }
      ad.RStatus = EditRStatus._IntVal;
      ad.SLevel = EditSLevel._IntVal;
      ad.Nouba = EditNouba._StrVal;
      if (AppStartup.Network.BumoLen < AppGlobals.MyUserName.Length) {
        ad.SalesOffice = TextExtensions.Substr(AppGlobals.MyUserName, 0, AppStartup.Network.BumoLen);
        AppStartup.Log.Write(1, MessageTranslator.TransMsg(40243) + "\r\n" + MessageTranslator.TransMsg(40244) + "\r\n｢" + MessageTranslator.TransMsg(3923) + "｣=" + AppGlobals.MyUserName + " (" + UiMessages.ConvS(AppGlobals.MyUserName.Length, false) + MessageTranslator.TransMsg(40245) + ")\r\n[" + MessageTranslator.TransMsg(27932) + "]=" + UiMessages.ConvS(SystemSettings.BumoLen, false) + MessageTranslator.TransMsg(40245), true);
        return;
      }
      ad.SalesOffice = AppGlobals.MyUserName;
    }

    public override void Dh_Add_Click(object sender, EventArgs e) {
      if (GetDh(sender) != MainDh) {
        base.Dh_Add_Click(sender, e);
        return;
      }
      On_BtnAdd_Click(sender, e);
    }

    /// <summary>
    /// Switches to the main tab and adds a row, filling SORDER automatically when the header has
    /// none. When the header has a customer, every header column the detail also has is copied and
    /// its record cached. If the detail panel is hidden, the new row's own RStatus and SLevel
    /// survive SetSOrderSEda; otherwise the header values win.
    /// </summary>
    public override void On_BtnAdd_Click(object sender, EventArgs e) {
      if (ActiveDh != MainDh) {
        TabCntMain.SelectedTab = TabMain;
      }
      MainDh.On_nvAdd_Click(BtnAdd00, null);
      if (TextExtensions.isNull(EditSOrder._StrVal) && SystemSettings.MakeSOrderAut) {
        MainDh.Grid.SetGrid("SORDER", UiMessages.GetSetLastOrder(10, SystemSettings.MultiSetSOrder));
      }
      if (TextExtensions.isNotNull(SubData.Cust)) {
        foreach (DataColumn column in SubData.Table.Columns) {
          if (MainData.FieldExist(column.ColumnName)) {
            MainDh.Grid.SetGrid(column.ColumnName, SubData.GetVal(column.ColumnName));
          }
        }
        CustRc1 = ((CustomerTable)SubData).All;
      }
      if (!PnlNaviMeisaiIsVisible(10)) {
        int rStatus = MainDh.Database.RStatus;
        int sLevel = MainDh.Database.SLevel;
        SetSOrderSEda(MainData);
        SetBtnAndSkipFlg(true);
        MainDh.Database.RStatus = rStatus;
        MainDh.Database.SLevel = sLevel;
      } else {
        SetSOrderSEda(MainData);
        SetBtnAndSkipFlg(true);
      }
      MainDh.MeisaiHyouji();
      MainDh.MeisaiFocus("CODE");
      EditHikiOrder._StrVal = "";
      EditHikiEda._StrVal = "";
      // A new row may name a referenced order, so those edits are unlocked here; On_AfterScroll
      // locks them again outside a save.
      EditHikiOrder._ReadOnly = false;
      EditHikiEda._ReadOnly = false;
      base.On_BtnAdd_Click(sender, e);
      BtnMakeSlip.Enabled = true;
    }

    /// <summary>
    /// Runs per field during a save. Customer-table rows pass without checks; otherwise it
    /// refreshes the master cache, opens item creation for an unknown CODE, recolours HOKAN, and
    /// calls ReceMgr.CheckRece, then tells LegacyMenuManager about key fields that changed since
    /// the last call and stores the row as ValidRc.
    /// </summary>
    public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr) {
      if (TextExtensions.In(AllData.tName, new string[] { AppStartup.CustTbl })) {
        return true;
      }
      if (ReceMgr == null) {
        ReceMgr = new ReceManager(SystemSettings);
      }
      string dateKey = "";
      if (SystemSettings.SearchByJDate == 1 && AllData.FieldExist("JDATE")) {
        dateKey = AllData.JDate;
      } else if (TextExtensions.In(SystemSettings.SearchByJDate, new int[] { 0, 2 }) && AllData.FieldExist("CDATE")) {
        dateKey = AllData.CDate;
      } else {
        dateKey = AppGlobals.Today19S;
      }
      ReceMgr.SetRcs(AllData.Code, AllData.Hokan, AllData.Cust, dateKey, ref ItemRc, ref SectRc, ref CustRc1, ref CurrRc);
      if (SystemSettings.CanMakeMaster && FName == "CODE" && TextExtensions.isNull(ItemRc.Code)) {
        PnlItem.Switch(1);
      }
      if (!AppGlobals.TextReadWrite) {
        if (TextExtensions.In(FName, new string[] { "CODE", "HOKAN" })) {
          if (TextExtensions.In(ItemRc.DoMultiple, AppGlobals.MultiHikiSet)) {
            if (TextExtensions.isNull(ActiveDh.FindEditDb("HOKAN", true)._StrVal)) {
              ActiveDh.FindEditDb("HOKAN", true)._BackColor = AppGlobals.NeedColor;
            } else {
              ActiveDh.FindEditDb("HOKAN", true)._BackColor = AppGlobals.RequiredColor;
            }
          }
        } else {
          ActiveDh.FindEditDb("HOKAN", true)._BackColor = Color.White;
        }
      }
      TDMode mode;
      if (!AppGlobals.TextReadWrite) {
        mode = GetDMode();
      } else {
        mode = TDMode.err;
      }
      // ValidRc counts as empty when CODE, CCODE, CUST and NOUBA are all blank; it then starts
      // from the stored original row, so the first change after a reset is still detected.
      if (TextExtensions.isNull(ValidRc.Code) && TextExtensions.isNull(ValidRc.CCode) && TextExtensions.isNull(ValidRc.Cust) && TextExtensions.isNull(ValidRc.Nouba) && AllData.HaveOrgRow) {
        ValidRc = ((ReceiptTableAccess)AllData).AllOrg;
      }
      // A new item code clears HOKAN, because the old one belongs to another item.
      if (FName == "CODE" && ValidRc.Code != AllData.Code) {
        AllData.Hokan = "";
      }
      // Key correction is allowed when text input runs with CanCorrectCode set, or when the menu
      // item is checked, since && binds before ||.
      bool result = ReceMgr.CheckRece(true, AllData, mode, FName, ref dBID, ref ErrStr, ref ItemRc, ref SectRc, ref CustRc1, ref CustRc2, ref CurrRc, AppGlobals.TextReadWrite && SystemSettings.CanCorrectCode || MenuItemcorrectKeyField.Checked, ValidRc, false, false, default(TRActRc), MenuCalcCDateFromHDate.Checked);
      if (!AppGlobals.TextReadWrite && dBID <= 0 && TextExtensions.In(FName, new string[] { "CODE", "CCODE", "CUST", "NOUBA", "JDATE", "CDATE", "HDATE", "CVOL", "KVOL" })) {
        AllData.BuyerId = 0;
      }
      // For items that need HOKAN, focus moves to HOKAN when validation passed and it is still
      // blank.
      if (result && TextExtensions.In(ItemRc.DoMultiple, AppGlobals.MultiHikiSet) && TextExtensions.isNullBumo(AllData.Hokan)) {
        MainDh.MeisaiFocus("HOKAN");
      }
      if (ValidRc.Code != AllData.Code) {
        LegacyMenuManager.InpVal("CODE", AllData.Code);
      }
      if (ValidRc.Cust != AllData.Cust) {
        LegacyMenuManager.InpVal("CUST", AllData.Cust);
      }
      if (ValidRc.Nouba != AllData.Nouba) {
        LegacyMenuManager.InpVal("NOUBA", AllData.Nouba);
      }
      if (ValidRc.CCode != AllData.CCode) {
        LegacyMenuManager.InpVal("CCODE", AllData.CCode);
      }
      ValidRc = ((ReceiptTableAccess)AllData).All;
      return result;
    }

    /// <summary>
    /// Maps MakeSeibanAut to a menu item: 0 Seiban make, 1 confirm, 2 make without allocation, 3
    /// project make, 4 automatic allocation, 5 manual allocation, 6 don't care, 7 project
    /// allocation, 9 automatic make. 3 and 7 need the Proj option, so 3 without it, or 8, reaches
    /// AutoChoose.
    /// </summary>
    public void SetAutoMode() {
      if (!AppStartup.Opt.Seiban) {
        MakeSeibanMode = TMakeSeibanMode.DontCare;
        return;
      }
      if (SeibanMgr == null) {
        SeibanMgr = new AllocationManager(SystemSettings);
      }
      if (SystemSettings.MakeSeibanAut == 0) {
        SetMakeSeibanMode(DDBtnSeibMakeMode);
      } else if (SystemSettings.MakeSeibanAut == 1) {
        SetMakeSeibanMode(DDBtnSeibKakuninnMode);
      } else if (SystemSettings.MakeSeibanAut == 2) {
        SetMakeSeibanMode(DDBtnNoHikiMakeSeibanMode);
      } else if (SystemSettings.MakeSeibanAut == 3 && AppStartup.Opt.Proj) {
        SetMakeSeibanMode(DDBtnProjMakeMode);
      } else if (SystemSettings.MakeSeibanAut == 4) {
        SetMakeSeibanMode(DDBtnAutoHikiateMode);
      } else if (SystemSettings.MakeSeibanAut == 5) {
        SetMakeSeibanMode(DDBtnManualHikiateMode);
      } else if (SystemSettings.MakeSeibanAut == 6) {
        SetMakeSeibanMode(DDBtnDontCareMode);
      } else if (AppStartup.Opt.Proj && SystemSettings.MakeSeibanAut == 7) {
        SetMakeSeibanMode(DDBtnProjHikiateMode);
      } else if (SystemSettings.MakeSeibanAut == 9) {
        SetMakeSeibanMode(DDBtnSeibMakeAutoMode);
      } else {
        SetMakeSeibanMode(DDBtnAutoChooseMode);
      }
      ClickInvoker.SortToolBar(this, PnlHeader);
    }

    /// <summary>
    /// Writes the record as a remote activity row instead of changing the table: SORDER and SEDA
    /// become PORDER and PEDA and DKUBU is "RE-" plus the mode's code. A pending activity for the
    /// same order with ASTATUS 0, 2 or 8 and a matching DKUBU cancels the write. TextReadWrite is
    /// raised for the copy and lowered on both shown return paths.
    /// </summary>
    private bool WriteRemoteAct(DataRowEditor data, TDMode mode) {
      bool result = true;
      string dKubu = "RE-" + UiMessages.GetDKubu(mode);
      AppGlobals.TextReadWrite = true;
      ActivityTable act = new ActivityTable();
      act.GetNoData();
      act.AddRow(true);
      SqlHelper.CopyDt2Dt(data, act, null, false, new Dictionary<string, string>() { { "SORDER", "PORDER" }, { "SEDA", "PEDA" } }, true, true);
      string where = " where PORDER=" + SqlHelper.MojiIns(data.SOrder) + " and PEDA=" + data.SlipNumber.ToString();
      string kubuCond = "";
      // With NotUseWroteFlagOnRemoteAct only pending delete activities block; otherwise pending
      // activities of this kind or of the delete kind both do.
      if (SystemSettings.NotUseWroteFlagOnRemoteAct) {
        kubuCond = "DKUBU=" + SqlHelper.MojiIns("RE-" + SystemSettings.DKubuDel);
      } else {
        kubuCond = "DKUBU in(" + SqlHelper.MojiIns(dKubu) + "," + SqlHelper.MojiIns("RE-" + SystemSettings.DKubuDel) + ")";
      }
      if (0 < SqlHelper.GetInt("select Count(*) from " + AppStartup.AActTbl + where + " and ASTATUS in(0,2,8) and " + kubuCond)) {
        AppGlobals.TextReadWrite = false;
        act.CancelEdit(false);
        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32650) + "\r\n" + MessageTranslator.TransMsg(32651));
        return false;
      }
      SqlHelper.AllActSet(act, dKubu);
      act.Post(true, false, true);
      AppGlobals.TextReadWrite = false;
      return result;
    }

    /// <summary>
    /// For a new linked row, fills the XSLIP user fields whose USERSQL mentions XRECE on each slip
    /// of this order in KBAN order; the field list is queried again for every slip so its cursor
    /// starts over. Any exception cancels the commit.
    /// </summary>
    public override void EachCheckBeforeCommit(DataHouseControl Dh, bool NewRecord, ref bool Cancel) {
      try {
        if (NewRecord && Dh.Database.LinkSlip == 1) {
          UserFieldDataAccess ufld = new UserFieldDataAccess();
          string ufldSql = "select * from " + AppStartup.UfldTbl + " where TNAME=" + SqlHelper.MojiIns("XSLIP") + " and USERSQL like " + SqlHelper.MojiIns("%XRECE%");
          if (ufld.GetSQL(ufldSql, false, null)) {
            SlipTable slip = new SlipTable();
            string slipSql = "select * from " + AppStartup.SlipTbl + " where PORDER=" + SqlHelper.MojiIns(Dh.Database.SOrder) + " and PEDA=" + Dh.Database.SlipNumber.ToString() + " order by KBAN";
            if (slip.GetSQL(slipSql, false, null)) {
              do {
                ufld.GetSQL(ufldSql, false, null);
                do {
                  object value = Dh.Database.GetUserSQLValue(ufld.UserSql, slip);
                  slip.SetVal(ufld.Field, value, null);
                } while (ufld.Next());
              } while (slip.Next());
              slip.Post(true, false, true);
            }
          }
        }
      } catch (Exception ex) {
        Cancel = true;
        AppStartup.Err.Show("EachCheckBeforeCommit", ex, 0);
      }
    }

    /// <summary>
    /// With remote entry the row was not written locally, so the grid is reloaded.
    /// </summary>
    public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord) {
      if (SystemSettings.UseRemoteRece) {
        Redisplay(0);
      }
    }

    /// <summary>
    /// Main save step. It resets validation state, takes OrgRc and NewRc, locks the needed rows,
    /// checks concurrency and allocation totals, verifies price masters, then either writes a
    /// remote activity or runs MentRece and Seiban maintenance. Last, it draws quantity from a
    /// referenced order.
    /// </summary>
    public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode) {
      ValidRc.Clear();
      dBID = -1;
      if (Dh.Database.HaveOrgRow) {
        OrgRc = ((ReceiptTableAccess)Dh.Database).AllOrg;
      } else {
        OrgRc.Clear();
      }
      Dh.Database.WAtrn = 0;
      NewRc = ((ReceiptTableAccess)Dh.Database).All;
      NewRc.InputDate = OrgRc.InputDate;
      // A zero order quantity with a positive case quantity, for a row that had quantity or a new
      // row, asks first; declining copies the case quantity into KeyVolume, so CVol 5 and KVol 0
      // becomes KVol 5.
      if (TextExtensions.isNotNull(OrgRc.Code) && OrgRc.KVol > 0 && NewRc.CVol > 0 && NewRc.KVol == 0 || TextExtensions.isNull(OrgRc.Code) && NewRc.CVol > 0 && NewRc.KVol == 0) {
        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(47011) + "\r\n" + MessageTranslator.TransMsg(47016))) {
          Dh.Database.KeyVolume = Dh.Database.CaseVolume;
          NewRc.KVol = NewRc.CVol;
        }
      }
      // A linked row whose quantity goes from 0 to positive loses its existing slip and HikiTbl
      // rows.
      if (TextExtensions.isNotNull(OrgRc.Code) && OrgRc.KVol == 0 && NewRc.KVol > 0 && NewRc.LinkSlip == 1) {
        SqlHelper.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEStr(NewRc.SOrder, NewRc.SEda, ""));
        SqlHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where " + SqlHelper.MakePOrderEStr(NewRc.SOrder, NewRc.SEda, ""));
      }
      // New rows go remote under UseRemoteRece and changed rows under UseRemoteReceModi.
      bool remote = NewRecord && SystemSettings.UseRemoteRece || !NewRecord && SystemSettings.UseRemoteReceModi;
      string dateKey;
      TDMode mode;
      string mentMsg;
      bool skipSeiban;
      // With a referenced order for another item, that item is locked (with its order when
      // linked); otherwise a non-remote save locks this row's item, also by order when LinkSlip is
      // nonzero.
      if (EditHikiOrder != null && TextExtensions.isNotNull(EditHikiOrder._StrVal)) {
        ReceiptTableAccess hikiRece = new ReceiptTableAccess();
        if (hikiRece.GetSQL("select SORDER,SEDA,CODE,LINKSLIP,DOSEIBAN from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(EditHikiOrder._StrVal, EditHikiEda._IntVal, "")) && hikiRece.Code != Dh.Database.Code) {
          if (TextExtensions.NotIn(hikiRece.LinkSlip, new int[] { 0 })) {
            SqlHelper.LockWithHiki(hikiRece.Code, hikiRece.SOrder, hikiRece.SlipNumber);
          } else if (TextExtensions.NotIn(hikiRece.DoSeiban, new int[] { 0 })) {
            SqlHelper.LockWithCode(hikiRece.Code, true);
          } else {
            SqlHelper.LockWithCode(hikiRece.Code, true);
          }
        }
      } else if (!remote) {
        if (TextExtensions.NotIn(Dh.Database.LinkSlip, new int[] { 0 })) {
          SqlHelper.LockWithHiki(Dh.Database.Code, Dh.Database.SOrder, Dh.Database.SlipNumber);
        } else if (!NewRecord && TextExtensions.NotIn(Dh.Database.DoSeiban, new int[] { 0 })) {
          SqlHelper.LockWithCode(Dh.Database.Code, true);
        } else {
          SqlHelper.LockWithCode(Dh.Database.Code, true);
        }
      }
      if (!NewRecord) {
        ToolBtnSeibanMake_SubProc(OrgRc.SOrder, OrgRc.SEda, OrgRc.InputDate);
      }
      if (Dh.Database.HaveOrgRow) {
        // When the original row had allocated quantity, HVolume must equal the sum of HVOL linked
        // to the order: 8 against 6 stops the save.
        if (OrgRc.HVol > 0 && TextExtensions.In(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet)) {
          decimal linkedVol = SqlHelper.GetDcm("Select Sum(HVOL) from " + AppStartup.LnkSTbl + " where SORDER=" + SqlHelper.MojiIns(OrgRc.SOrder) + " and SEDA=" + UiMessages.ConvS(OrgRc.SEda, false));
          if (MainData.HVolume != linkedVol) {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(43471) + "\r\n" + MessageTranslator.TransMsg(8254) + OrgRc.SOrder + " " + MessageTranslator.TransMsg(43472) + UiMessages.ConvS(OrgRc.SEda, false));
          }
        }
        // Changing the order number, branch or item needs the key-correction menu and no actual
        // quantities; allocated quantity is released first with confirmation, and HVolume is then
        // set to 0.
        if (NewRc.SOrder != OrgRc.SOrder || NewRc.SEda != OrgRc.SEda || NewRc.Code != OrgRc.Code) {
          if (!MenuItemcorrectKeyField.Checked) {
            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39537) + "\r\n" + MessageTranslator.TransMsg(39600));
          }
          if (NewRc.TJitu > 0 || NewRc.TJituM > 0) {
            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39538));
          }
          if (MainData.HVolume > 0 && MainData.FieldExist("DOSEIBAN") && TextExtensions.In(UiMessages.ConvI(MainData.GetOrgVal("DOSEIBAN", -1)), AppGlobals.fbs_SeibanSet)) {
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(39750))) {
              AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32452));
            }
            SalesLinkLedger ledger = new SalesLinkLedger();
            SeibanTable seibanTable = new SeibanTable();
            ReceiptTableAccess receCopy = new ReceiptTableAccess();
            SqlHelper.CopyDt2Dt(MainData, receCopy, null, false, null, true, true);
            SeibanMgr._KaijyoFromRece(ledger, seibanTable, Dh.Database.HVolume, 0, OrgRc.SOrder, OrgRc.SEda, receCopy, false, TDMode.Modi);
            Dh.Database.HVolume = 0;
          }
        }
        if (TextExtensions.In(NewRc.DoSeiban, AppGlobals.fbs_SeibanSet) && SqlHelper.ExistsSQL(" select CODE from " + AppStartup.RActTbl + " where " + SqlHelper.MakeSOrderEStr(NewRc.SOrder, NewRc.SEda, "") + " and AKUBU=" + SqlHelper.MojiIns("R"))) {
          AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40297));
        }
      }
      if (ReceMgr == null) {
        ReceMgr = new ReceManager(SystemSettings);
      }
      dateKey = "";
      if (SystemSettings.SearchByJDate == 1 && Dh.Database.FieldExist("JDATE")) {
        dateKey = Dh.Database.JDate;
      } else if (TextExtensions.In(SystemSettings.SearchByJDate, new int[] { 0, 2 }) && Dh.Database.FieldExist("CDATE")) {
        dateKey = Dh.Database.CDate;
      } else {
        dateKey = AppGlobals.Today19S;
      }
      ReceMgr.SetRcs(Dh.Database.Code, Dh.Database.Hokan, Dh.Database.Cust, dateKey, ref ItemRc, ref SectRc, ref CustRc1, ref CurrRc);
      if (NewRecord) {
        mode = TDMode.New;
      } else {
        mode = TDMode.Modi;
      }
      // When no price master matches: with CanInputNoBaik, a new row gets one made automatically
      // if that button is checked and takes its new BID, otherwise the user must confirm or the
      // save is cancelled; without CanInputNoBaik the save ends.
      if (!AppGlobals.TextReadWrite) {
        bool baikExists = ReceMgr.isExistBaikM(Dh.Database, false);
        if (!baikExists) {
          if (SystemSettings.CanInputNoBaik) {
            if (BtnAutoMakeBaikM.Checked) {
              if (mode == TDMode.New) {
                int newBid = 0;
                SaveBaikMaster(false, ref newBid);
                if (newBid != 0 && Dh.Database.FieldExist("BID")) {
                  Dh.Database.BuyerId = newBid;
                }
              }
            } else if (!UiMessages.MsgCheck3("JRece", "MsgForReceTourokuNoBaik", MessageTranslator.TransMsg(43963) + "\r\n" + MessageTranslator.TransMsg(32789), null, false)) {
              AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34887));
            }
          } else if (!baikExists && !SystemSettings.CanInputNoBaik) {
            Err.Exit(MessageTranslator.TransMsg(34888));
          }
        }
      }
      // The remote path cancels the local edit and returns Skip, so the caller writes nothing to
      // the table.
      if (remote) {
        WriteRemoteAct(Dh.Database, mode);
        Dh.CancelEdit();
        koushinMode = AppGlobals.TKoushinMode.Skip;
        return;
      }
      // A referenced-order row carrying the NaijiKesikomi status is reset to status 0 before
      // MentRece.
      if (EditHikiOrder != null && TextExtensions.isNotNull(EditHikiOrder._StrVal) && NewRc.RStatus == SystemSettings.NaijiKesikomi) {
        NewRc.RStatus = 0;
      }
      ReceMgr.MentRece(mode, OrgRc, ref NewRc, ItemRc, ref SectRc, MakeSeibanMode, false, out skipSeiban, out mentMsg, MenuCalcCDateFromHDate.Checked, false);
      SharedState.ErrF.Return(null);
      // Rows still marked NaijiKesikomi take back the values MentRece put into NewRc.
      if (Dh.Database.RStatus == SystemSettings.NaijiKesikomi) {
        ((ReceiptTableAccess)Dh.Database).Put(NewRc);
      }
      if (TextExtensions.In(ItemRc.DoSeiban, AppGlobals.fbs_SeibanSet) && !skipSeiban) {
        if (SeibanMgr == null) {
          SeibanMgr = new AllocationManager(SystemSettings);
        }
        TMakeSeibanMode seibanMode = MakeSeibanMode;
        // AutoChoose is resolved per item: ProjOnly 0 or 2 gives SeibanAuto and other values give
        // ProjAuto.
        if (MakeSeibanMode == TMakeSeibanMode.AutoChoose) {
          if (TextExtensions.In(ItemRc.ProjOnly, new int[] { 0, 2 })) {
            seibanMode = TMakeSeibanMode.SeibanAuto;
          } else {
            seibanMode = TMakeSeibanMode.ProjAuto;
          }
        }
        // In the two manual modes, a new row or one whose quantity now exceeds what was allocated
        // fixes the current grid row and opens the candidate panel by clicking the matching
        // button.
        if (TextExtensions.In((object)MakeSeibanMode, new object[] { TMakeSeibanMode.ManualHikiate, TMakeSeibanMode.ProjHikiate })) {
          if (!Dh.Database.HaveOrgRow || TextExtensions.isNotNull(OrgRc) && OrgRc.HVol < NewRc.KVol) {
            FixRow = MainDh.Grid.CurrentRow.Index;
            if (MakeSeibanMode == TMakeSeibanMode.ManualHikiate) {
              ClickInvoker.Click(BtnSeibanHikiate, true);
            } else {
              ClickInvoker.Click(BtnProjHikiate, true);
            }
          }
        }
        if (NewRecord) {
          // New rows make Seiban only in the automatic modes listed, and only when
          // MakeNaijiSeibanAut is set or RSTATUS is 0.
          if (TextExtensions.In((object)MakeSeibanMode, new object[] { TMakeSeibanMode.SeibanAuto, TMakeSeibanMode.SeibanAutoAut, TMakeSeibanMode.AutoChoose, TMakeSeibanMode.SeibanKakunin, TMakeSeibanMode.HikiateAuto, TMakeSeibanMode.NoHikiMakeSeiban, TMakeSeibanMode.ProjAuto }) && (SystemSettings.MakeNaijiSeibanAut || Dh.Database.FieldExist("RSTATUS") && Dh.Database.RStatus == 0)) {
            SalesLinkLedger ledger = new SalesLinkLedger();
            SeibanTable seibanTable = new SeibanTable();
            SeibanMgr.MakeSeibanFromRece(ReceMgr, ledger, seibanTable, (ReceiptTableAccess)Dh.Database, ref ItemRc, seibanMode, false, decimal.MinusOne);
          }
        } else {
          // For changed rows, text input reloads HVOL from the table, and manual modes become
          // DontCare. When allocation now exceeds the order quantity, HikiateAuto is used if the
          // order is project-linked, in text mode, or the user agrees; otherwise the save is
          // cancelled.
          if (AppGlobals.TextReadWrite && !AppGlobals.IsLogicNasiTextRead) {
            Dh.Database.HVolume = SqlHelper.GetDcm(" select HVOL from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(Dh.Database.SOrder, Dh.Database.SlipNumber, ""));
          }
          bool isProj = SqlHelper.ExistsSQL("select CODE from " + AppStartup.SeibTbl + " s , " + AppStartup.LnkSTbl + " ls where ls.SORDER = " + SqlHelper.MojiIns(NewRc.SOrder) + " and ls.SEDA = " + NewRc.SEda.ToString() + " and s.SEIBAN = ls.SEIBAN and s.BEDA = ls. BEDA and s.HLEVEL = 3 ");
          if (TextExtensions.In((object)MakeSeibanMode, new object[] { TMakeSeibanMode.ManualHikiate, TMakeSeibanMode.ProjHikiate })) {
            seibanMode = TMakeSeibanMode.DontCare;
          }
          if (Dh.Database.HVolume > Dh.Database.KeyVolume) {
            if (isProj || AppGlobals.TextReadWrite || UiMessages.MsgDlg(MessageTranslator.TransMsg(46662) + "\r\n" + MessageTranslator.TransMsg(46663) + "\r\n" + MessageTranslator.TransMsg(46664) + "\r\n" + MessageTranslator.TransMsg(29534))) {
              seibanMode = TMakeSeibanMode.HikiateAuto;
            } else {
              Err.CancelProc(MessageTranslator.TransMsg(41987));
            }
          } else if (Dh.Database.HaveOrgRow && OrgRc.KVol != NewRc.KVol || OrgRc.NDate != NewRc.NDate) {
            if (!AppGlobals.TextReadWrite && isProj && !UiMessages.MsgDlg(MessageTranslator.TransMsg(41988) + "\r\n" + MessageTranslator.TransMsg(41989) + "\r\n\r\n" + MessageTranslator.TransMsg(21689) + NewRc.SOrder + MessageTranslator.TransMsg(2) + NewRc.SEda.ToString() + "\r\n\r\n" + MessageTranslator.TransMsg(41990))) {
              Err.CancelProc(MessageTranslator.TransMsg(41987));
            }
          }
          SeibanMgr.MentSeibanFromRece(OrgRc, (ReceiptTableAccess)Dh.Database, ref ItemRc, NewRecord, seibanMode, false, TDMode.Modi);
          if (Dh.Database.HVolume > 0) {
            SeibanMgr.MentSeibanNDateFromRece(OrgRc, (ReceiptTableAccess)Dh.Database);
          }
        }
      }
      Dh.Database.LinkSlip = NewRc.LinkSlip;
      // Draws this row's KeyVolume from the referenced order. A different item needs
      // CanHikiateOtherCode and a yes, a different customer or delivery place a yes, a remaining
      // quantity (KeyVolume minus ActualQuantity) of 0 stops, and drawing more than remains needs
      // CanHikiateLargeVol and a yes.
      if (EditHikiOrder != null && TextExtensions.isNotNull(EditHikiOrder._StrVal)) {
        ReceiptTableAccess hikiRece = new ReceiptTableAccess();
        if (!hikiRece.GetSQL("select * from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(EditHikiOrder._StrVal, EditHikiEda._IntVal, ""))) {
          AppStartup.Err.Exit(MessageTranslator.TransMsg(46951));
        } else {
          TItemMemoryRc hikiItemRc;
          hikiItemRc = new TItemMemoryRc();
          if (Dh.Database.Code != hikiRece.Code) {
            if (!SystemSettings.CanHikiateOtherCode) {
              AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(34889) + "\r\n" + MessageTranslator.TransMsg(34890) + "\r\n\r\n" + MessageTranslator.TransMsg(34891), AppStartup.Pipeline.CanHikiateOtherCode, true, true));
            }
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34442) + "\r\n" + MessageTranslator.TransMsg(34443) + "\r\n" + MessageTranslator.TransMsg(34444))) {
              AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34445));
            }
            ReceMgr.SetItem(hikiRece.Code, hikiRece.Hokan, ref hikiItemRc);
          } else {
            hikiItemRc = ItemRc;
          }
          if (Dh.Database.Cust != hikiRece.Cust || Dh.Database.Nouba != hikiRece.Nouba) {
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34446) + "\r\n" + MessageTranslator.TransMsg(34443) + "\r\n" + MessageTranslator.TransMsg(34444))) {
              AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34447));
            }
          }
          decimal remain = hikiRece.KeyVolume - hikiRece.ActualQuantity;
          if (remain == 0) {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(34448));
          }
          if (Dh.Database.KeyVolume > remain) {
            if (!SystemSettings.CanHikiateLargeVol) {
              AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(34892) + "\r\n" + MessageTranslator.TransMsg(34893) + "\r\n\r\n" + MessageTranslator.TransMsg(34891), AppStartup.Pipeline.CanHikiateLargeVol, true, true));
            }
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34449) + "\r\n" + MessageTranslator.TransMsg(34450) + "\r\n" + MessageTranslator.TransMsg(34444))) {
              AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34451));
            }
          }
          TReceRc hikiOrg = hikiRece.All;
          TReceRc hikiNew = hikiOrg;
          if (TextExtensions.NotIn(hikiOrg.LinkSlip, new int[] { 0 })) {
            if (!SystemSettings.CanHikiateLinkSlip) {
              AppStartup.Err.Exit(UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(34894) + "\r\n" + MessageTranslator.TransMsg(34895) + "\r\n" + MessageTranslator.TransMsg(1872) + "\r\n" + MessageTranslator.TransMsg(34896), AppStartup.Pipeline.CanHikiateLinkSlip, true, true));
            }
            if (TextExtensions.In(Dh.Database.LinkSlip, new int[] { 0 })) {
              UiMessages.MsgCheck(this.Name, "HikiateLinkSlip", MessageTranslator.TransMsg(34897) + "\r\n" + MessageTranslator.TransMsg(34898), null, false);
            }
          }
          // Case and order quantities both drop by this row's quantity, floored at 0: with 10 and
          // a draw of 4 both become 6, with a draw of 12 both become 0.
          hikiNew.CVol = UiMessages.Large(hikiNew.CVol - Dh.Database.KeyVolume, 0);
          hikiRece.CaseVolume = hikiNew.CVol;
          hikiNew.KVol = UiMessages.Large(hikiNew.KVol - Dh.Database.KeyVolume, 0);
          hikiRece.KeyVolume = hikiNew.KVol;
          if (SystemSettings.MemoMotoOrder) {
            Dh.Database.SysNote = Dh.Database.SysNote + MessageTranslator.TransMsg(34899) + hikiOrg.SOrder + MessageTranslator.TransMsg(2) + hikiOrg.SEda.ToString();
            hikiRece.SysNote = hikiRece.SysNote + MessageTranslator.TransMsg(34899) + Dh.Database.SOrder + MessageTranslator.TransMsg(2) + Dh.Database.SlipNumber.ToString();
          }
          ReceMgr.MentRece(TDMode.Modi, hikiOrg, ref hikiNew, hikiItemRc, ref SectRc, MakeSeibanMode, false, out skipSeiban, out mentMsg, MenuCalcCDateFromHDate.Checked, false);
          if (hikiRece.HVolume > 0) {
            SeibanMgr.MentSeibanFromRece(hikiOrg, hikiRece, ref hikiItemRc, false, MakeSeibanMode, false, TDMode.Kesikomi);
          }
          // A referenced order left with no quantity is deleted; otherwise its changes are posted.
          if (hikiRece.KeyVolume == 0) {
            hikiRece.Delete(true, true, true);
          } else {
            hikiRece.Post(true, true, true);
          }
        }
      }
      // A null PSumi is stored as an empty string.
      if (TextExtensions.isNull(Dh.Database.PSumi)) {
        Dh.Database.PSumi = "";
      }
      if (thisShown) {
        SetBtnAndSkipFlg(false);
      }
      CustRc1.Clear();
      SharedState.ErrF.Return(null);
    }

    /// <summary>
    /// Checks that the row still exists in the table, then either writes a remote delete activity
    /// or locks, checks concurrency, runs MentRece in Del mode and, for Seiban items, removes
    /// allocations using the original HVol.
    /// </summary>
    public override void EachCheckDeleteRecord(DataHouseControl Dh) {
      ValidRc.Clear();
      dBID = -1;
      if (Dh.Database.HaveOrgRow) {
        OrgRc = ((ReceiptTableAccess)Dh.Database).AllOrg;
      } else {
        OrgRc.Clear();
      }
      NewRc.Clear();
      if (!SqlHelper.ExistsSQL("select CODE from " + AppStartup.ReceTbl + " " + ActiveDh.MakeWhereStr(ActiveData.Table.Rows[ActiveData.CurrentIndex], false))) {
        Redisplay(0);
        AppStartup.Err.Exit(MessageTranslator.TransMsg(39990) + "\r\n" + MessageTranslator.TransMsg(39991) + ActiveData.SOrder + MessageTranslator.TransMsg(2) + ActiveData.SlipNumber.ToString() + MessageTranslator.TransMsg(10) + ActiveData.Code);
      }
      // Remote deletion needs both remote settings, unlike a save, which needs only one; the local
      // delete is then skipped.
      if (SystemSettings.UseRemoteRece && SystemSettings.UseRemoteReceModi) {
        WriteRemoteAct(Dh.Database, TDMode.Del);
        Dh.On_nvCancel_Click(null, null);
        Dh.SkipDeleteFlgForEachCheckDeleteRecord = true;
        return;
      }
      if (TextExtensions.NotIn(Dh.Database.LinkSlip, new int[] { 0 })) {
        SqlHelper.LockWithHiki(Dh.Database.Code, Dh.Database.SOrder, Dh.Database.SlipNumber);
      } else if (TextExtensions.NotIn(Dh.Database.DoSeiban, new int[] { 0 })) {
        SqlHelper.LockWithCode(Dh.Database.Code, true);
      } else {
        SqlHelper.LockWithCode(Dh.Database.Code, true);
      }
      ToolBtnSeibanMake_SubProc(OrgRc.SOrder, OrgRc.SEda, OrgRc.InputDate);
      if (ReceMgr == null) {
        ReceMgr = new ReceManager(SystemSettings);
      }
      string dateKey = "";
      if (SystemSettings.SearchByJDate == 1 && Dh.Database.FieldExist("JDATE")) {
        dateKey = Dh.Database.JDate;
      } else if (TextExtensions.In(SystemSettings.SearchByJDate, new int[] { 0, 2 }) && Dh.Database.FieldExist("CDATE")) {
        dateKey = Dh.Database.CDate;
      } else {
        dateKey = AppGlobals.Today19S;
      }
      ReceMgr.SetRcs(Dh.Database.Code, Dh.Database.Hokan, Dh.Database.Cust, dateKey, ref ItemRc, ref SectRc, ref CustRc1, ref CurrRc);
      string mentMsg;
      bool skipSeiban;
      ReceMgr.MentRece(TDMode.Del, OrgRc, ref NewRc, ItemRc, ref SectRc, MakeSeibanMode, false, out skipSeiban, out mentMsg, MenuCalcCDateFromHDate.Checked, false);
      if (TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.fbs_SeibanSet)) {
        if (SeibanMgr == null) {
          SeibanMgr = new AllocationManager(SystemSettings);
        }
        SalesLinkLedger ledger = new SalesLinkLedger();
        SeibanTable seibanTable = new SeibanTable();
        SeibanMgr.DeleteFromRece(ledger, seibanTable, OrgRc.HVol, 0, (ReceiptTableAccess)Dh.Database, false, TDMode.Del);
      }
      SharedState.ErrF.Return(null);
    }

    public override void Dh_Put_Click(object sender, EventArgs e) {
      if (GetDh(sender) != MainDh) {
        base.Dh_Put_Click(sender, e);
        return;
      }
      On_BtnTouroku_Click(sender, e);
    }

    /// <summary>
    /// Refreshes ItemRc when the item changed, and refuses the save button for an item with no
    /// name. Takes the NaijiKesikomi state before the base call changes it, offers to cancel on
    /// data errors, validates, moves grid values into the host and posts. On success it accepts
    /// changes, and reloads when other rows may have changed through NaijiKesikomi or a referenced
    /// order.
    /// </summary>
    public override void On_BtnTouroku_Click(object sender, EventArgs e) {
      if (ItemRc.Code != MainData.Code) {
        ReceMgr.SetItem(MainData.Code, MainData.Hokan, ref ItemRc);
      }
      if (!AppGlobals.TextReadWrite && sender == BtnTouroku00 && TextExtensions.isNull(ItemRc.Name)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(31577));
        return;
      }
      InTouroku = true;
      EditHikiOrder.cell = null;
      bool wasKesikomi = MainData.RStatus == SystemSettings.NaijiKesikomi;
      base.On_BtnTouroku_Click(sender, e);
      if (ActiveDh.Database.Err_Have) {
        if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou)) {
          ActiveDh.On_nvCancel_Click(null, null);
        }
        return;
      }
      if (!base.Validate()) {
        return;
      }
      SetBtnAndSkipFlg(true);
      GridToDh(MainDh);
      MainDh.On_nvPut_Click(sender, e);
      bool succeed = MainDh.result == AppGlobals.KoushinResult.Succeed;
      if (succeed) {
        MainDh.Database.AcceptChanges();
        SetBtnAndSkipFlg(false);
      }
      if (succeed) {
        if (wasKesikomi || TextExtensions.isNotNull(EditHikiOrder._StrVal)) {
          Redisplay(0);
        }
      }
      InTouroku = false;
    }

    public override void Dh_Cancel_Click(object sender, EventArgs e) {
      if (GetDh(sender) != MainDh) {
        base.Dh_Cancel_Click(sender, e);
        return;
      }
      On_BtnCancel_Click(sender, e);
    }

    /// <summary>
    /// Besides cancelling, this clears the master checks and validation state and re-enables slip
    /// creation only for an unlinked row.
    /// </summary>
    public override void On_BtnCancel_Click(object sender, EventArgs e) {
      ActiveDh.On_nvCancel_Click(sender, e);
      SetBtnAndSkipFlg(false);
      MasterChecker.Clear();
      ValidRc.Clear();
      dBID = -1;
      BtnMakeSlip.Enabled = MainData.LinkSlip == 0;
    }

    /// <summary>
    /// For a 6, 8 or 9 character valid date it finds the calendar point, shifts it by the header
    /// customer's lead time and calendar, and writes HDate; an added row with blank CDate or HDate
    /// takes these values and is redisplayed. Any other text is copied to HDate unchanged.
    /// </summary>
    private void EditCDate_TextChanged(object sender, EventArgs e) {
      string cDate = UiMessages.SetDateFormat(EditCDate._StrVal);
      if (TextExtensions.In(EditCDate._StrVal.Length, new int[] { 6, 8, 9 }) && UiMessages.IsDate(EditCDate._StrVal, false, true)) {
        bool found;
        int point = UiMessages.CaleFind(cDate, 0, out found);
        if (!found) {
          return;
        }
        point = UiMessages.CaleOiageYLead(point, SubData.YLead, SubData.CaleN, SubData.CaleN);
        EditHDate._StrVal = UiMessages.ShowDateFormat(UiMessages.GetDate(point));
        bool changed = false;
        if (TextExtensions.In(MainData.DbState, new DataRowState[] { DataRowState.Added }) && TextExtensions.isNull(MainData.CDate)) {
          MainData.CDate = UiMessages.SetDateFormat(EditCDate._StrVal);
          changed = true;
        }
        if (TextExtensions.In(MainData.DbState, new DataRowState[] { DataRowState.Added }) && TextExtensions.isNull(MainData.HDate)) {
          MainData.HDate = UiMessages.SetDateFormat(EditHDate._StrVal);
          changed = true;
        }
        if (changed) {
          MainDh.MeisaiHyouji();
        }
      } else {
        EditHDate._StrVal = EditCDate._StrVal;
      }
    }

    private void Splitter1_SplitterMoved(object sender, SplitterEventArgs e) {
      Panel2.Left = Splttr.Right;
      Panel2.Width = PnlNaviMeisai.Width - Splttr.Right;
    }

    /// <summary>
    /// Panel1 is always re-sorted; Panel2 is re-sorted, with its second flag set, only once Mada is
    /// false.
    /// </summary>
    private void Panel1_SizeChanged(object sender, EventArgs e) {
      System.Windows.Forms.Panel panel = (System.Windows.Forms.Panel)sender;
      if (panel == Panel1) {
        ClickInvoker.SortEditDb(panel, 0, false, false);
        return;
      }
      if (!Mada) {
        ClickInvoker.SortEditDb(panel, 0, true, false);
      }
    }

    /// <summary>
    /// Moves the start point by the offset and lead time, but never later than the start point and
    /// never before today: start 100 with a result of 103 gives 100, 95 gives 95, and 95 with today
    /// at 97 gives 97.
    /// </summary>
    private string CalcSyukkaDate(int startPoint, int offset, decimal lead, int caleN, int bumoCaleN) {
      int point = UiMessages.CaleOiageYLead(startPoint + offset, lead, caleN, bumoCaleN);
      if (startPoint < point) {
        point = startPoint;
      }
      point = UiMessages.Large(point, AppGlobals.TodayPoint);
      return UiMessages.GetDate(point);
    }

    /// <summary>
    /// Returns "-1" for a blank CDate, a date missing from the calendar, a blank delivery place
    /// (unless the user adopts the customer under DoNoubaCheck), or an unknown one that the user
    /// does not agree to handle with OiageNissuu on calendar 0; otherwise it returns the computed
    /// date.
    /// </summary>
    public string SetSyukkei(string Nouba, string CDate, string Code) {
      if (TextExtensions.isNull(CDate)) {
        UiMessages.MsgIkkatu(Footer, AppGlobals.TextReadWrite, MessageTranslator.TransMsg(25287), null);
        return "-1";
      }
      string result;
      bool found;
      int point = UiMessages.CaleFind(CDate, -1, out found);
      if (!found) {
        UiMessages.MsgIkkatu(Footer, AppGlobals.TextReadWrite, MessageTranslator.TransMsg(30543) + "\r\n" + MessageTranslator.TransMsg(33771), null);
        return "-1";
      }
      int bumoCaleN = SqlHelper.GetCaleNo(SqlHelper.GetMainBumo(Code));
      if (TextExtensions.isNull(Nouba)) {
        if (SystemSettings.DoNoubaCheck && !AppGlobals.TextReadWrite) {
          if (UiMessages.MsgDlg(MessageTranslator.TransMsg(19544))) {
            MainData.Nouba = MainData.Cust;
            Nouba = MainData.Nouba;
          } else {
            return "-1";
          }
        } else {
          return "-1";
        }
      }
      CustomerTable cust = new CustomerTable();
      if (cust.FindCust(Nouba)) {
        result = CalcSyukkaDate(point, UiMessages.CaleFindIndex, cust.YLead, cust.CaleN, bumoCaleN);
      } else if (SystemSettings.DoNoubaCheck && !AppGlobals.TextReadWrite) {
        if (UiMessages.MsgCheck3("JRece", "MsgForReceHDateSetNoNouba", MessageTranslator.TransMsg(1567) + "\r\n" + UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(47245), AppStartup.Pipeline.OiageNissuu, true, true), null, false)) {
          result = CalcSyukkaDate(point, UiMessages.CaleFindIndex, (decimal)SystemSettings.OiageNissuu, 0, bumoCaleN);
        } else {
          return "-1";
        }
      } else {
        return "-1";
      }
      return result;
    }

    public override string MakeFilter(DataHouseControl Dh) {
      string filter = "";
      // Dh2 uses the same candidate condition as ShowSeibanCandidates, joined to the base filter.
      if (Dh == Dh2) {
        filter = " f.CODE=" + SqlHelper.MojiIns(MainData.Code) + " and f.KVOL>f.HVOL ";
        if (!SystemSettings.HikiateAfterNDateRece) {
          filter = filter + " and f.NDATE<=" + SqlHelper.MojiIns(MainData.NDate);
        }
        return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
      }
      if (Dh == MainDh || Dh == Dh1) {
        if (TextExtensions.isNotNull(sViewCust)) {
          filter = SqlHelper.BetweenAnd(filter, MainDh.Betumei + "CUST=" + SqlHelper.MojiIns(sViewCust));
        }
        if (TextExtensions.isNotNull(sViewNouba)) {
          filter = SqlHelper.BetweenAnd(filter, MainDh.Betumei + "NOUBA=" + SqlHelper.MojiIns(sViewNouba));
        }
        if (TextExtensions.isNotNull(sViewCDate)) {
          filter = SqlHelper.BetweenAnd(filter, MainDh.Betumei + "CDATE<=" + SqlHelper.MojiIns(sViewCDate));
        }
        if (TextExtensions.isNotNull(sViewHDate)) {
          filter = SqlHelper.BetweenAnd(filter, MainDh.Betumei + "HDATE<=" + SqlHelper.MojiIns(sViewHDate));
        }
        // The not-fully-allocated filter applies only while the button is both checked and
        // visible: KVOL 10, HVOL 4, TJITU 3 qualifies, whereas HVOL 10 or TJITU 10 does not.
        if (BtnMiHikiate.Checked && BtnMiHikiate.Visible) {
          filter = SqlHelper.BetweenAnd(filter, MainDh.Betumei + "HVOL<" + MainDh.Betumei + "KVOL and " + MainDh.Betumei + "DOSEIBAN<>0 and " + MainDh.Betumei + "KVOL-" + MainDh.Betumei + "TJITU>0");
        }
        return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
      }
      return base.MakeFilter(Dh);
    }

    /// <summary>
    /// A grid click starts validation over, so the next check compares against the newly current
    /// row.
    /// </summary>
    private void MainDh_Grid_Click(object sender, EventArgs e) {
      ValidRc.Clear();
      dBID = -1;
    }

    /// <summary>
    /// Opening the item panel fills it from the current row, sets a default next section when
    /// blank, and picks PROJONLY by mode with the same rule as SetMakeSeibanMode.
    /// </summary>
    private void PnlItem_VisibleChanged(object sender, EventArgs e) {
      if (PnlItem.Visible) {
        EdtBunr.TabIndex = 7;
        EdtCode._StrVal = MainData.Code;
        if (TextExtensions.isNull(EdtNextBumo._StrVal)) {
          EdtNextBumo._StrVal = AppGlobals.NotNextBumo;
        }
        if (TextExtensions.isNotNull(MainData.Hokan)) {
          EdtHokan._StrVal = MainData.Hokan;
        }
        if (TextExtensions.In((object)MakeSeibanMode, new object[] { TMakeSeibanMode.ProjAuto, TMakeSeibanMode.ProjHikiate })) {
          if (SystemSettings.MarkNewItem) {
            EdtProjOnly.EditDbCmb0.SelectedValue = "3";
          } else {
            EdtProjOnly.EditDbCmb0.SelectedValue = "1";
          }
        }else{
          EdtProjOnly.EditDbCmb0.SelectedValue = "0";
        }
      }
    }

    private void BtnItemMaster_Click(object sender, EventArgs e) {
      PnlItem.Switch(EdtName);
    }

    /// <summary>
    /// Needs a name, a section and a next section, a known section, and a known vendor when one is
    /// given, plus confirmation, before SaveProjMaster runs with the existence check on.
    /// </summary>
    private void BtnDoSetBase_Click(object sender, EventArgs e) {
      if (TextExtensions.isNull(EdtName._StrVal)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(38758));
        return;
      }
      if (TextExtensions.isNull(EdtBumo._StrVal)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(38759));
        return;
      }
      if (TextExtensions.isNull(EdtNextBumo._StrVal)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(38760));
        return;
      }
      if (!SqlHelper.GetSectRc(EdtBumo._StrVal, ref SectRc, true, true)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(38761));
        return;
      }
      if (TextExtensions.isNotNull(EdtVendor._StrVal) && !SqlHelper.GetSectRc(EdtVendor._StrVal, ref SectRc, true, true)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(38762));
        return;
      }
      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(38763))) {
        return;
      }
      try {
        if (!base.Validate()) return;
        SaveProjMaster(true);
      } catch (Exception ex) {
        AppStartup.Err.Show(MessageTranslator.TransMsg(38764), ex, 0);
      }
    }

    /// <summary>
    /// Both price-master buttons share this handler; only the manual one creates a master, and the
    /// manual button is enabled exactly when automatic creation is unchecked.
    /// </summary>
    private void ToggleBtn_Click(object sender, EventArgs e) {
      if (sender == BtnMakeBaikM) {
        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(32790))) {
          return;
        }
        try {
          if (!base.Validate()) {
            return;
          }
          int newBid = 0;
          SaveBaikMaster(true, ref newBid);
          if (newBid != 0 && MainData.FieldExist("BID")) {
            MainData.BuyerId = newBid;
          }
        } catch (Exception ex) {
          AppStartup.Err.Show(MessageTranslator.TransMsg(32791), ex, 0);
        }
      }
      BtnMakeBaikM.Enabled = !BtnAutoMakeBaikM.Checked;
    }

    /// <summary>
    /// Returns the DoSeiban value of the first checked radio button, 0, 1, 2 or 4, and 99 when none
    /// is checked.
    /// </summary>
    private int GetDoSeiban(System.Windows.Forms.GroupBox box) {
      if (Radio0.Checked) {
        return 0;
      }
      if (Radio1.Checked) {
        return 1;
      }
      if (Radio2.Checked) {
        return 2;
      }
      if (Radio4.Checked) {
        return 4;
      }
      return 99;
    }

    /// <summary>
    /// Allowed only on a newly added row. In one transaction it either reports that the item
    /// already exists and commits, or creates head and item records copied from MainData and
    /// overridden by the panel values, updates MainData, reloads ItemRc and closes the panel.
    /// </summary>
    private bool SaveProjMaster(bool checkExists) {
      if (MainData.DbState != DataRowState.Added) {
        AppStartup.Err.Exit(MessageTranslator.TransMsg(38765));
      }
      if (ReceMgr == null) {
        ReceMgr = new ReceManager(SystemSettings);
      }
      try {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(38766), true);
        if (checkExists && SqlHelper.GetItemRc(EdtCode._StrVal, EdtBumo._StrVal, ref ItemRc, "", true)) {
          UiMessages.MsgS(MessageTranslator.TransMsg(38767));
          SqlHelper.EndTrans(MessageTranslator.TransMsg(38766));
          return true;
        }
        HeadRecordTable head = new HeadRecordTable();
        ItemTable item = new ItemTable();
        SqlHelper.CopyDt2Dt(MainData, head, null, false, null, true, true);
        SqlHelper.CopyDt2Dt(MainData, item, null, false, null, true, true);
        head.Code = EdtCode._StrVal;
        head.Name = EdtName._StrVal;
        head.MainBumo = EdtBumo._StrVal;
        head.DoSeiban = GetDoSeiban(GBoxSeiban);
        head.ProjOnly = UiMessages.ConvI(EdtProjOnly.EditDbCmb0.SelectedValue);
        item.Code = EdtCode._StrVal;
        item.Bumo = EdtBumo._StrVal;
        item.Vendor = EdtVendor._StrVal;
        item.Hokan = EdtHokan._StrVal;
        item.NextBumo = EdtNextBumo._StrVal;
        head.Post(true, false, true);
        item.Post(true, false, true);
        MainData.Hokan = EdtHokan._StrVal;
        MainData.DoSeiban = GetDoSeiban(GBoxSeiban);
        MainData.Name = EdtName._StrVal;
        MainDh.FindEditDb("NAME", true).SetFocus();
        SqlHelper.GetItemRc(head.Code, "", ref ItemRc, "", true);
        SqlHelper.EndTrans(MessageTranslator.TransMsg(38766));
        PnlItem.Switch(-1);
        return true;
      } catch (Exception ex) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(38766), ex);
        return false;
      }
    }

    /// <summary>
    /// Allowed only on a newly added row. Copies MainData into a price record and requires an item
    /// code; a zero price or other prices for the same code need confirmation. The price is
    /// converted when KanzanK is nonzero, HOKAN is blanked and CCode defaults to the item code; a
    /// missing BuyerId gets the next ID, which is returned through newBid.
    /// </summary>
    private bool SaveBaikMaster(bool checkExists, ref int newBid) {
      if (MainData.DbState != DataRowState.Added) {
        AppStartup.Err.Exit(MessageTranslator.TransMsg(32792));
      }
      if (ReceMgr == null) {
        ReceMgr = new ReceManager(SystemSettings);
      }
      if (checkExists && ReceMgr.isExistBaikM(MainData, false)) {
        UiMessages.MsgS(MessageTranslator.TransMsg(32793));
        return true;
      }
      BaikRecordTable baik = new BaikRecordTable();
      SqlHelper.CopyDt2Dt(MainData, baik, null, false, null, true, true);
      if (TextExtensions.isNull(baik.Code)) {
        AppStartup.Err.Exit(MessageTranslator.TransMsg(32794));
      }
      if (baik.Price == 0 && !UiMessages.MsgDlg(MessageTranslator.TransMsg(32795))) {
        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34900));
        return false;
      }
      int count = SqlHelper.GetInt("select count(*) from " + AppStartup.BaikTbl + " where CODE=" + SqlHelper.MojiIns(baik.Code));
      if (count > 0 && !UiMessages.MsgDlg(MessageTranslator.TransMsg(32797) + "\r\n" + MessageTranslator.TransMsg(52) + "\r\n" + MessageTranslator.TransMsg(32798) + count.ToString())) {
        AppStartup.Err.Pool(MessageTranslator.TransMsg(32796));
        return false;
      }
      if (ItemRc.KanzanK != 0) {
        baik.Price = ReceMgr.quantityCalc.SetKanzanJ(baik.Price, ItemRc.KanzanJ, ItemRc.KanzanK);
      }
      baik.Hokan = "";
      if (TextExtensions.isNull(baik.CCode)) {
        baik.CCode = baik.Code;
      }
      if (baik.BuyerId == 0) {
        baik.BuyerId = CommonLib.GetMaxID(AppStartup.BaikTbl);
        newBid = baik.BuyerId;
      }
      baik.Post(true, false, true);
      return true;
    }

    /// <summary>
    /// Only the active grid is formatted; a KVOL cell whose value is 0 or empty gets NeedColor.
    /// </summary>
    public override void On_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
      if (!(sender is EnhancedGrid) || (EnhancedGrid)sender != ActiveDh.Grid) {
        return;
      }
      base.On_CellFormatting(sender, e);
      int col = e.ColumnIndex;
      int row = e.RowIndex;
      EnhancedGrid grid;
      if (sender is EnhancedGrid) {
        grid = (EnhancedGrid)sender;
      } else {
        UiMessages.MsgS("in CellFormatting sender is not TxGrid");
        return;
      }
      if (TextExtensions.In(grid.Columns[col].DataPropertyName, new string[] { "KVOL" }) && UiMessages.ConvD(grid[col, row].Value) == 0) {
        grid[col, row].Style.BackColor = AppGlobals.NeedColor;
      }
    }

    public void GQFNewRecord() {
    }

    /// <summary>
    /// The drop-down text follows the checked item, and when several are checked the last one wins.
    /// </summary>
    private void DDBtnAutoMode_Clicked(object sender, ToolStripItemClickedEventArgs e) {
      foreach (MacroMenuItem item in DDBtnAutoMode.DropDownItems) {
        if (item.Checked) {
          DDBtnAutoMode.Text = item.Text;
        }
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
       components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// Creates the header bars, the candidate, item and delete panels and the extra tab, adds them
    /// into the base form's containers with layout suspended, and wires the splitter, mode items,
    /// panel visibility and date validation handlers.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceOrderForm));
      this.Panel1 = new System.Windows.Forms.Panel();
      this.Panel2 = new System.Windows.Forms.Panel();
      this.Splttr = new System.Windows.Forms.Splitter();
      this.BarPlan = new SingleButtonToolBar();
      this.BtnMakeSlip = new MacroButton(this.components);
      this.BtnKaijyo = new MacroButton(this.components);
      this.BtnSlip = new MacroButton(this.components);
      this.BtnHiki = new MacroButton(this.components);
      this.LblTrans = new System.Windows.Forms.Label();
      this.BarProjSeib = new StatefulToolStrip();
      this.DDBtnAutoMode = new MacroDropDownButton();
      this.DDBtnSeibMakeMode = new MacroMenuItem(this.components);
      this.DDBtnSeibKakuninnMode = new MacroMenuItem(this.components);
      this.DDBtnNoHikiMakeSeibanMode = new MacroMenuItem(this.components);
      this.DDBtnProjMakeMode = new MacroMenuItem(this.components);
      this.DDBtnProjHikiateMode = new MacroMenuItem(this.components);
      this.DDBtnAutoHikiateMode = new MacroMenuItem(this.components);
      this.DDBtnManualHikiateMode = new MacroMenuItem(this.components);
      this.DDBtnAutoChooseMode = new MacroMenuItem(this.components);
      this.DDBtnDontCareMode = new MacroMenuItem(this.components);
      this.PnlSeibanHikiate = new TransactionPanel();
      this.PnlItem = new TransactionPanel();
      this.EdtProjOnly = new EditDbControl();
      this.EdtNextBumo = new EditDbControl();
      this.EdtHokan = new EditDbControl();
      this.EdtVendor = new EditDbControl();
      this.EdtBumo = new EditDbControl();
      this.GBoxSeiban = new System.Windows.Forms.GroupBox();
      this.Radio4 = new System.Windows.Forms.RadioButton();
      this.Radio2 = new System.Windows.Forms.RadioButton();
      this.Radio1 = new System.Windows.Forms.RadioButton();
      this.Radio0 = new System.Windows.Forms.RadioButton();
      this.EdtBunr = new TextBoxWithLabel();
      this.EdtName = new TextBoxWithLabel();
      this.EdtCode = new TextBoxWithLabel();
      this.tabCurreAddress = new System.Windows.Forms.TabPage();
      this.PnlCurreAddress = new SplitPanelControl();
      this.MenuItemcorrectKeyField = new MacroMenuItem(this.components);
      this.PnlDelNaiji = new TransactionPanel();
      this.EdtCust = new EditDbControl();
      this.EdtNouba = new EditDbControl();
      this.EdtSyukka = new EditDbControl();
      this.EdtNouki = new EditDbControl();
      this.labelSetumei = new System.Windows.Forms.Label();
      this.labelDelNaiji = new System.Windows.Forms.Label();
      this.MenuCalcCDateFromHDate = new MacroMenuItem(this.components);
      this.DDBtnSeibMakeAutoMode = new MacroMenuItem(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
      this.DPanelSQL.SuspendLayout();
      this.PnlHeader.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      this.DPnlTrans.SuspendLayout();
      this.Pnl00Sita.SuspendLayout();
      this.PnlNaviMeisai.SuspendLayout();
      this.BatchPanel.SuspendLayout();
      this.DPnlCale.SuspendLayout();
      this.SplitBase.SuspendLayout();
      this.DPnlSort.SuspendLayout();
      this.plSort.SuspendLayout();
      this.BarPlan.SuspendLayout();
      this.BarProjSeib.SuspendLayout();
      this.PnlItem.SuspendLayout();
      this.GBoxSeiban.SuspendLayout();
      this.tabCurreAddress.SuspendLayout();
      this.PnlDelNaiji.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Controls.Add(this.BarPlan);
      this.PnlHeader.Controls.Add(this.BarProjSeib);
      this.PnlHeader.Margin = new System.Windows.Forms.Padding(4);
      this.PnlHeader.Size = new System.Drawing.Size(997, 38);
      this.PnlHeader.Controls.SetChildIndex(this.BarProjSeib, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BarPlan, 0);
      // 
      // TabCntMain
      // 
      this.TabCntMain.Controls.Add(this.tabCurreAddress);
      this.TabCntMain.Controls.SetChildIndex(this.tabCurreAddress, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
      // 
      // TabMain
      // 
      this.TabMain.Margin = new System.Windows.Forms.Padding(4);
      this.TabMain.Padding = new System.Windows.Forms.Padding(4);
      // 
      // PnlBaseMain
      // 
      this.PnlBaseMain.Location = new System.Drawing.Point(4, 4);
      this.PnlBaseMain.Margin = new System.Windows.Forms.Padding(2);
      this.PnlBaseMain.Size = new System.Drawing.Size(148, 96);
      // 
      // TabSub
      // 
      this.TabSub.Margin = new System.Windows.Forms.Padding(4);
      this.TabSub.Padding = new System.Windows.Forms.Padding(4);
      // 
      // PnlBaseSub
      // 
      this.PnlBaseSub.Location = new System.Drawing.Point(4, 4);
      this.PnlBaseSub.Margin = new System.Windows.Forms.Padding(2);
      this.PnlBaseSub.Size = new System.Drawing.Size(148, 96);
      // 
      // DPnlTrans
      // 
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      // 
      // PnlNaviMeisai
      // 
      this.PnlNaviMeisai.Controls.Add(this.Splttr);
      this.PnlNaviMeisai.Controls.Add(this.Panel1);
      this.PnlNaviMeisai.Controls.Add(this.Panel2);
      this.PnlNaviMeisai.Location = new System.Drawing.Point(81, 24);
      this.PnlNaviMeisai.Margin = new System.Windows.Forms.Padding(4);
      this.PnlNaviMeisai.Size = new System.Drawing.Size(167, 43);
      // 
      // BatchPanel
      // 
      this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      // 
      // EditKoumoku00
      // 
      this.EditKoumoku00.Margin = new System.Windows.Forms.Padding(4);
      // 
      // DPnlCale
      // 
      this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
      // 
      // DPnlSort
      // 
      this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
      // 
      // Panel1
      // 
      this.Panel1.Dock = System.Windows.Forms.DockStyle.Left;
      this.Panel1.Location = new System.Drawing.Point(0, 0);
      this.Panel1.Name = "Panel1";
      this.Panel1.Size = new System.Drawing.Size(63, 43);
      this.Panel1.TabIndex = 0;
      // 
      // Panel2
      // 
      this.Panel2.Location = new System.Drawing.Point(74, 3);
      this.Panel2.Name = "Panel2";
      this.Panel2.Size = new System.Drawing.Size(86, 37);
      this.Panel2.TabIndex = 1;
      // 
      // Splttr
      // 
      this.Splttr.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
      this.Splttr.Location = new System.Drawing.Point(63, 0);
      this.Splttr.Name = "Splttr";
      this.Splttr.Size = new System.Drawing.Size(4, 43);
      this.Splttr.TabIndex = 2;
      this.Splttr.TabStop = false;
      this.Splttr.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.Splitter1_SplitterMoved);
      // 
      // BarPlan
      // 
      this.BarPlan._AllUpOnClosing = false;
      this.BarPlan._Hint = "";
      this.BarPlan.ClickThrough = false;
      this.BarPlan.Dock = System.Windows.Forms.DockStyle.None;
      this.BarPlan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnMakeSlip,
            this.BtnKaijyo,
            this.BtnSlip,
            this.BtnHiki});
      this.BarPlan.Location = new System.Drawing.Point(654, 2);
      this.BarPlan.Name = "BarPlan";
      this.BarPlan.Size = new System.Drawing.Size(35, 25);
      this.BarPlan.TabIndex = 25;
      this.BarPlan.Text = "BarPlan";
      // 
      // BtnMakeSlip
      // 
      this.BtnMakeSlip._WriteSelectedRows = true;
      this.BtnMakeSlip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnMakeSlip.Image = ((System.Drawing.Image)(resources.GetObject("BtnMakeSlip.Image")));
      this.BtnMakeSlip.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnMakeSlip.Name = "BtnMakeSlip";
      this.BtnMakeSlip.Size = new System.Drawing.Size(83, 22);
      this.BtnMakeSlip.Text = MessageTranslator.TransMsg(29586);
      this.BtnMakeSlip.ToolTipText = MessageTranslator.TransMsg(32799);
      this.BtnMakeSlip.Visible = false;
      // 
      // BtnKaijyo
      // 
      this.BtnKaijyo._WriteSelectedRows = true;
      this.BtnKaijyo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnKaijyo.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnKaijyo.Name = "BtnKaijyo";
      this.BtnKaijyo.Size = new System.Drawing.Size(35, 22);
      this.BtnKaijyo.Text = MessageTranslator.TransMsg(3404);
      this.BtnKaijyo.ToolTipText = MessageTranslator.TransMsg(32800);
      this.BtnKaijyo.Visible = false;
      // 
      // BtnSlip
      // 
      this.BtnSlip._WriteSelectedRows = true;
      this.BtnSlip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnSlip.Image = ((System.Drawing.Image)(resources.GetObject("BtnSlip.Image")));
      this.BtnSlip.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnSlip.Name = "BtnSlip";
      this.BtnSlip.Size = new System.Drawing.Size(59, 22);
      this.BtnSlip.Text = MessageTranslator.TransMsg(19252);
      this.BtnSlip.ToolTipText = MessageTranslator.TransMsg(32801);
      this.BtnSlip.Visible = false;
      // 
      // BtnHiki
      // 
      this.BtnHiki._WriteSelectedRows = true;
      this.BtnHiki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnHiki.Image = ((System.Drawing.Image)(resources.GetObject("BtnHiki.Image")));
      this.BtnHiki.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnHiki.Name = "BtnHiki";
      this.BtnHiki.Size = new System.Drawing.Size(59, 22);
      this.BtnHiki.Text = MessageTranslator.TransMsg(8966);
      this.BtnHiki.ToolTipText = MessageTranslator.TransMsg(32802);
      this.BtnHiki.Visible = false;
      // 
      // LblTrans
      // 
      this.LblTrans.AutoSize = true;
      this.LblTrans.Location = new System.Drawing.Point(47, 45);
      this.LblTrans.Name = "LblTrans";
      this.LblTrans.Size = new System.Drawing.Size(0, 12);
      this.LblTrans.TabIndex = 1;
      // 
      // BarProjSeib
      // 
      this.BarProjSeib._AllUpOnClosing = false;
      this.BarProjSeib.ClickThrough = false;
      this.BarProjSeib.Dock = System.Windows.Forms.DockStyle.None;
      this.BarProjSeib.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DDBtnAutoMode});
      this.BarProjSeib.Location = new System.Drawing.Point(766, 2);
      this.BarProjSeib.Name = "BarProjSeib";
      this.BarProjSeib.Size = new System.Drawing.Size(136, 25);
      this.BarProjSeib.TabIndex = 23;
      this.BarProjSeib.Text = "BarY4MD";
      // 
      // DDBtnAutoMode
      // 
      this.DDBtnAutoMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.DDBtnAutoMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DDBtnSeibMakeMode,
            this.DDBtnSeibMakeAutoMode,
            this.DDBtnSeibKakuninnMode,
            this.DDBtnNoHikiMakeSeibanMode,
            this.DDBtnProjMakeMode,
            this.DDBtnProjHikiateMode,
            this.DDBtnAutoHikiateMode,
            this.DDBtnManualHikiateMode,
            this.DDBtnAutoChooseMode,
            this.DDBtnDontCareMode});
      this.DDBtnAutoMode.Image = ((System.Drawing.Image)(resources.GetObject("DDBtnAutoMode.Image")));
      this.DDBtnAutoMode.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.DDBtnAutoMode.Name = "DDBtnAutoMode";
      this.DDBtnAutoMode.Size = new System.Drawing.Size(93, 22);
      this.DDBtnAutoMode.Text = MessageTranslator.TransMsg(37845);
      this.DDBtnAutoMode.ToolTipText = MessageTranslator.TransMsg(38741);
      this.DDBtnAutoMode.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.DDBtnAutoMode_Clicked);
      // 
      // DDBtnSeibMakeMode
      // 
      this.DDBtnSeibMakeMode.CheckOnClick = true;
      this.DDBtnSeibMakeMode.Name = "DDBtnSeibMakeMode";
      this.DDBtnSeibMakeMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnSeibMakeMode.Text = MessageTranslator.TransMsg(36243);
      this.DDBtnSeibMakeMode.ToolTipText = MessageTranslator.TransMsg(42854);
      this.DDBtnSeibMakeMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // DDBtnSeibKakuninnMode
      // 
      this.DDBtnSeibKakuninnMode.CheckOnClick = true;
      this.DDBtnSeibKakuninnMode.Name = "DDBtnSeibKakuninnMode";
      this.DDBtnSeibKakuninnMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnSeibKakuninnMode.Text = MessageTranslator.TransMsg(37847);
      this.DDBtnSeibKakuninnMode.ToolTipText = MessageTranslator.TransMsg(42855);
      this.DDBtnSeibKakuninnMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // DDBtnNoHikiMakeSeibanMode
      // 
      this.DDBtnNoHikiMakeSeibanMode.CheckOnClick = true;
      this.DDBtnNoHikiMakeSeibanMode.Name = "DDBtnNoHikiMakeSeibanMode";
      this.DDBtnNoHikiMakeSeibanMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnNoHikiMakeSeibanMode.Text = MessageTranslator.TransMsg(37848);
      this.DDBtnNoHikiMakeSeibanMode.ToolTipText = MessageTranslator.TransMsg(42856);
      this.DDBtnNoHikiMakeSeibanMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // DDBtnProjMakeMode
      // 
      this.DDBtnProjMakeMode.CheckOnClick = true;
      this.DDBtnProjMakeMode.Name = "DDBtnProjMakeMode";
      this.DDBtnProjMakeMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnProjMakeMode.Text = MessageTranslator.TransMsg(36244);
      this.DDBtnProjMakeMode.ToolTipText = MessageTranslator.TransMsg(42857);
      this.DDBtnProjMakeMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // DDBtnProjHikiateMode
      // 
      this.DDBtnProjHikiateMode.Name = "DDBtnProjHikiateMode";
      this.DDBtnProjHikiateMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnProjHikiateMode.Text = MessageTranslator.TransMsg(41755);
      this.DDBtnProjHikiateMode.ToolTipText = MessageTranslator.TransMsg(42858);
      this.DDBtnProjHikiateMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // DDBtnAutoHikiateMode
      // 
      this.DDBtnAutoHikiateMode.CheckOnClick = true;
      this.DDBtnAutoHikiateMode.Name = "DDBtnAutoHikiateMode";
      this.DDBtnAutoHikiateMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnAutoHikiateMode.Text = MessageTranslator.TransMsg(37849);
      this.DDBtnAutoHikiateMode.ToolTipText = MessageTranslator.TransMsg(42859);
      this.DDBtnAutoHikiateMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // DDBtnManualHikiateMode
      // 
      this.DDBtnManualHikiateMode.CheckOnClick = true;
      this.DDBtnManualHikiateMode.Name = "DDBtnManualHikiateMode";
      this.DDBtnManualHikiateMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnManualHikiateMode.Text = MessageTranslator.TransMsg(37850);
      this.DDBtnManualHikiateMode.ToolTipText = MessageTranslator.TransMsg(42860);
      this.DDBtnManualHikiateMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // DDBtnAutoChooseMode
      // 
      this.DDBtnAutoChooseMode.Name = "DDBtnAutoChooseMode";
      this.DDBtnAutoChooseMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnAutoChooseMode.Text = MessageTranslator.TransMsg(42154);
      this.DDBtnAutoChooseMode.ToolTipText = MessageTranslator.TransMsg(45844);
      this.DDBtnAutoChooseMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // DDBtnDontCareMode
      // 
      this.DDBtnDontCareMode.CheckOnClick = true;
      this.DDBtnDontCareMode.Name = "DDBtnDontCareMode";
      this.DDBtnDontCareMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnDontCareMode.Text = MessageTranslator.TransMsg(37851);
      this.DDBtnDontCareMode.ToolTipText = MessageTranslator.TransMsg(42862);
      this.DDBtnDontCareMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // PnlSeibanHikiate
      // 
      this.PnlSeibanHikiate._BtnCancelText = MessageTranslator.TransMsg(3770);
      this.PnlSeibanHikiate._BtnDoText = MessageTranslator.TransMsg(3988);
      this.PnlSeibanHikiate._CanClose = true;
      this.PnlSeibanHikiate._DPnlStyle = AppGlobals.DPnlStyle.Normal;
      this.PnlSeibanHikiate._HeaderText = MessageTranslator.TransMsg(14820);
      this.PnlSeibanHikiate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PnlSeibanHikiate.Location = new System.Drawing.Point(9, 53);
      this.PnlSeibanHikiate.MinimumSize = new System.Drawing.Size(100, 28);
      this.PnlSeibanHikiate.Name = "PnlSeibanHikiate";
      this.PnlSeibanHikiate.OriginalHeight = 0;
      this.PnlSeibanHikiate.Size = new System.Drawing.Size(409, 252);
      this.PnlSeibanHikiate.TabIndex = 42;
      this.PnlSeibanHikiate.Visible = false;
      this.PnlSeibanHikiate.VisibleChanged += new System.EventHandler(this.PnlSeibanHikiate_VisibleChanged);
      // 
      // PnlItem
      // 
      this.PnlItem._BtnCancelText = MessageTranslator.TransMsg(3770);
      this.PnlItem._BtnDoText = MessageTranslator.TransMsg(27);
      this.PnlItem._CanClose = true;
      this.PnlItem._DPnlStyle = AppGlobals.DPnlStyle.Normal;
      this.PnlItem._HeaderText = MessageTranslator.TransMsg(38742);
      this.PnlItem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PnlItem.Controls.Add(this.EdtProjOnly);
      this.PnlItem.Controls.Add(this.EdtNextBumo);
      this.PnlItem.Controls.Add(this.EdtHokan);
      this.PnlItem.Controls.Add(this.EdtVendor);
      this.PnlItem.Controls.Add(this.EdtBumo);
      this.PnlItem.Controls.Add(this.GBoxSeiban);
      this.PnlItem.Controls.Add(this.EdtBunr);
      this.PnlItem.Controls.Add(this.EdtName);
      this.PnlItem.Controls.Add(this.EdtCode);
      this.PnlItem.Location = new System.Drawing.Point(1001, 6);
      this.PnlItem.MinimumSize = new System.Drawing.Size(100, 28);
      this.PnlItem.Name = "PnlItem";
      this.PnlItem.OriginalHeight = 0;
      this.PnlItem.Size = new System.Drawing.Size(375, 329);
      this.PnlItem.TabIndex = 43;
      this.PnlItem.Visible = false;
      // 
      // EdtProjOnly
      // 
      this.EdtProjOnly._BackColor = System.Drawing.Color.White;
      this.EdtProjOnly._BxLeft = 123;
      this.EdtProjOnly._Caption = MessageTranslator.TransMsg(18534);
      this.EdtProjOnly._DataField = "PROJONLY";
      this.EdtProjOnly._DspOrder = 0;
      this.EdtProjOnly._FieldType = AppGlobals.TFieldType.ftInteger;
      this.EdtProjOnly._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtProjOnly._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtProjOnly._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtProjOnly._MaxLen = 0;
      this.EdtProjOnly._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtProjOnly._OrgBxWidth = 199;
      this.EdtProjOnly._OrgReadOnly = false;
      this.EdtProjOnly._PullDownList = "";
      this.EdtProjOnly._ReadOnly = false;
      this.EdtProjOnly._RowCount = 0;
      this.EdtProjOnly._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtProjOnly._StrVal = "";
      this.EdtProjOnly._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtProjOnly._UseSearchBtn = false;
      this.EdtProjOnly.BackColor = System.Drawing.SystemColors.Control;
      this.EdtProjOnly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtProjOnly.Location = new System.Drawing.Point(24, 227);
      this.EdtProjOnly.Name = "EdtProjOnly";
      this.EdtProjOnly.Size = new System.Drawing.Size(322, 21);
      this.EdtProjOnly.TabIndex = 8;
      // 
      // EdtNextBumo
      // 
      this.EdtNextBumo._BackColor = System.Drawing.Color.White;
      this.EdtNextBumo._BxLeft = 123;
      this.EdtNextBumo._Caption = MessageTranslator.TransMsg(13374);
      this.EdtNextBumo._DataField = "NEXTBUMO";
      this.EdtNextBumo._DspOrder = 0;
      this.EdtNextBumo._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtNextBumo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtNextBumo._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtNextBumo._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtNextBumo._MaxLen = 0;
      this.EdtNextBumo._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtNextBumo._OrgBxWidth = 199;
      this.EdtNextBumo._OrgReadOnly = false;
      this.EdtNextBumo._PullDownList = "";
      this.EdtNextBumo._ReadOnly = false;
      this.EdtNextBumo._RowCount = 0;
      this.EdtNextBumo._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtNextBumo._StrVal = "";
      this.EdtNextBumo._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtNextBumo._UseSearchBtn = true;
      this.EdtNextBumo.BackColor = System.Drawing.SystemColors.Control;
      this.EdtNextBumo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtNextBumo.Location = new System.Drawing.Point(24, 174);
      this.EdtNextBumo.Name = "EdtNextBumo";
      this.EdtNextBumo.Size = new System.Drawing.Size(322, 21);
      this.EdtNextBumo.TabIndex = 6;
      // 
      // EdtHokan
      // 
      this.EdtHokan._BackColor = System.Drawing.Color.White;
      this.EdtHokan._BxLeft = 123;
      this.EdtHokan._Caption = MessageTranslator.TransMsg(3068);
      this.EdtHokan._DataField = "HOKAN";
      this.EdtHokan._DspOrder = 0;
      this.EdtHokan._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtHokan._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtHokan._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtHokan._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtHokan._MaxLen = 0;
      this.EdtHokan._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtHokan._OrgBxWidth = 199;
      this.EdtHokan._OrgReadOnly = false;
      this.EdtHokan._PullDownList = "";
      this.EdtHokan._ReadOnly = false;
      this.EdtHokan._RowCount = 0;
      this.EdtHokan._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtHokan._StrVal = "";
      this.EdtHokan._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtHokan._UseSearchBtn = true;
      this.EdtHokan.BackColor = System.Drawing.SystemColors.Control;
      this.EdtHokan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtHokan.Location = new System.Drawing.Point(24, 148);
      this.EdtHokan.Name = "EdtHokan";
      this.EdtHokan.Size = new System.Drawing.Size(322, 21);
      this.EdtHokan.TabIndex = 5;
      // 
      // EdtVendor
      // 
      this.EdtVendor._BackColor = System.Drawing.Color.White;
      this.EdtVendor._BxLeft = 123;
      this.EdtVendor._Caption = MessageTranslator.TransMsg(13968);
      this.EdtVendor._DataField = "VENDOR";
      this.EdtVendor._DspOrder = 0;
      this.EdtVendor._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtVendor._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtVendor._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtVendor._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtVendor._MaxLen = 0;
      this.EdtVendor._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtVendor._OrgBxWidth = 199;
      this.EdtVendor._OrgReadOnly = false;
      this.EdtVendor._PullDownList = "";
      this.EdtVendor._ReadOnly = false;
      this.EdtVendor._RowCount = 0;
      this.EdtVendor._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtVendor._StrVal = "";
      this.EdtVendor._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtVendor._UseSearchBtn = true;
      this.EdtVendor.BackColor = System.Drawing.SystemColors.Control;
      this.EdtVendor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtVendor.Location = new System.Drawing.Point(24, 122);
      this.EdtVendor.Name = "EdtVendor";
      this.EdtVendor.Size = new System.Drawing.Size(322, 21);
      this.EdtVendor.TabIndex = 4;
      // 
      // EdtBumo
      // 
      this.EdtBumo._BackColor = System.Drawing.Color.White;
      this.EdtBumo._BxLeft = 123;
      this.EdtBumo._Caption = MessageTranslator.TransMsg(1916);
      this.EdtBumo._DataField = "BUMO";
      this.EdtBumo._DspOrder = 0;
      this.EdtBumo._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtBumo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtBumo._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtBumo._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtBumo._MaxLen = 0;
      this.EdtBumo._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtBumo._OrgBxWidth = 199;
      this.EdtBumo._OrgReadOnly = false;
      this.EdtBumo._PullDownList = "";
      this.EdtBumo._ReadOnly = false;
      this.EdtBumo._RowCount = 0;
      this.EdtBumo._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtBumo._StrVal = "";
      this.EdtBumo._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtBumo._UseSearchBtn = true;
      this.EdtBumo.BackColor = System.Drawing.SystemColors.Control;
      this.EdtBumo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtBumo.Location = new System.Drawing.Point(24, 96);
      this.EdtBumo.Name = "EdtBumo";
      this.EdtBumo.Size = new System.Drawing.Size(322, 21);
      this.EdtBumo.TabIndex = 3;
      // 
      // GBoxSeiban
      // 
      this.GBoxSeiban.Controls.Add(this.Radio4);
      this.GBoxSeiban.Controls.Add(this.Radio2);
      this.GBoxSeiban.Controls.Add(this.Radio1);
      this.GBoxSeiban.Controls.Add(this.Radio0);
      this.GBoxSeiban.Location = new System.Drawing.Point(26, 262);
      this.GBoxSeiban.Name = "GBoxSeiban";
      this.GBoxSeiban.Size = new System.Drawing.Size(325, 40);
      this.GBoxSeiban.TabIndex = 9;
      this.GBoxSeiban.TabStop = false;
      this.GBoxSeiban.Text = MessageTranslator.TransMsg(3117);
      // 
      // Radio4
      // 
      this.Radio4.AutoSize = true;
      this.Radio4.Location = new System.Drawing.Point(249, 18);
      this.Radio4.Name = "Radio4";
      this.Radio4.Size = new System.Drawing.Size(54, 16);
      this.Radio4.TabIndex = 3;
      this.Radio4.Text = MessageTranslator.TransMsg(38743);
      this.Radio4.UseVisualStyleBackColor = true;
      // 
      // Radio2
      // 
      this.Radio2.AutoSize = true;
      this.Radio2.Checked = true;
      this.Radio2.Location = new System.Drawing.Point(167, 18);
      this.Radio2.Name = "Radio2";
      this.Radio2.Size = new System.Drawing.Size(55, 16);
      this.Radio2.TabIndex = 2;
      this.Radio2.TabStop = true;
      this.Radio2.Text = MessageTranslator.TransMsg(38744);
      this.Radio2.UseVisualStyleBackColor = true;
      // 
      // Radio1
      // 
      this.Radio1.AutoSize = true;
      this.Radio1.Location = new System.Drawing.Point(89, 18);
      this.Radio1.Name = "Radio1";
      this.Radio1.Size = new System.Drawing.Size(54, 16);
      this.Radio1.TabIndex = 1;
      this.Radio1.Text = MessageTranslator.TransMsg(38745);
      this.Radio1.UseVisualStyleBackColor = true;
      // 
      // Radio0
      // 
      this.Radio0.AutoSize = true;
      this.Radio0.Location = new System.Drawing.Point(12, 18);
      this.Radio0.Name = "Radio0";
      this.Radio0.Size = new System.Drawing.Size(51, 16);
      this.Radio0.TabIndex = 0;
      this.Radio0.Text = "ｆMRP";
      this.Radio0.UseVisualStyleBackColor = true;
      // 
      // EdtBunr
      // 
      this.EdtBunr.EditorWidth = 199;
      this.EdtBunr._Caption = MessageTranslator.TransMsg(3050);
      this.EdtBunr._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtBunr._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtBunr._HintMsg = null;
      this.EdtBunr._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtBunr._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtBunr.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtBunr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtBunr._PropertyName = "";
      this.EdtBunr._RowCount = 0;
      this.EdtBunr._StrVal = "";
      this.EdtBunr._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
      this.EdtBunr._UseSSBinding = false;
      this.EdtBunr.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EdtBunr.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.EdtBunr.Location = new System.Drawing.Point(24, 201);
      this.EdtBunr.Name = "EdtBunr";
      this.EdtBunr.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.EdtBunr.Size = new System.Drawing.Size(322, 21);
      this.EdtBunr.TabIndex = 7;
      this.EdtBunr.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.EdtBunr.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EdtBunr.TxBxForeColor = System.Drawing.SystemColors.ControlText;
      // 
      // EdtName
      // 
      this.EdtName.EditorWidth = 199;
      this.EdtName._Caption = MessageTranslator.TransMsg(1740);
      this.EdtName._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtName._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtName._HintMsg = null;
      this.EdtName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtName._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtName.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtName.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtName._PropertyName = "";
      this.EdtName._RowCount = 0;
      this.EdtName._StrVal = "";
      this.EdtName._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
      this.EdtName._UseSSBinding = false;
      this.EdtName.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EdtName.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.EdtName.Location = new System.Drawing.Point(24, 70);
      this.EdtName.Name = "EdtName";
      this.EdtName.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.EdtName.Size = new System.Drawing.Size(322, 21);
      this.EdtName.TabIndex = 2;
      this.EdtName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.EdtName.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EdtName.TxBxForeColor = System.Drawing.SystemColors.ControlText;
      // 
      // EdtCode
      // 
      this.EdtCode.EditorWidth = 199;
      this.EdtCode._Caption = MessageTranslator.TransMsg(1739);
      this.EdtCode._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtCode._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtCode._HintMsg = null;
      this.EdtCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtCode._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtCode.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtCode.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtCode._PropertyName = "";
      this.EdtCode._RowCount = 0;
      this.EdtCode._StrVal = "";
      this.EdtCode._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Left;
      this.EdtCode._UseSSBinding = false;
      this.EdtCode.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EdtCode.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.EdtCode.Location = new System.Drawing.Point(24, 44);
      this.EdtCode.Name = "EdtCode";
      this.EdtCode.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.EdtCode.Size = new System.Drawing.Size(322, 21);
      this.EdtCode.TabIndex = 1;
      this.EdtCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.EdtCode.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.EdtCode.TxBxForeColor = System.Drawing.SystemColors.ControlText;
      // 
      // tabCurreAddress
      // 
      this.tabCurreAddress.Controls.Add(this.PnlCurreAddress);
      this.tabCurreAddress.Location = new System.Drawing.Point(4, 22);
      this.tabCurreAddress.Name = "tabCurreAddress";
      this.tabCurreAddress.Padding = new System.Windows.Forms.Padding(3);
      this.tabCurreAddress.Size = new System.Drawing.Size(156, 104);
      this.tabCurreAddress.TabIndex = 2;
      this.tabCurreAddress.Text = MessageTranslator.TransMsg(30207);
      this.tabCurreAddress.UseVisualStyleBackColor = true;
      // 
      // PnlCurreAddress
      // 
      this.PnlCurreAddress.BackColor = System.Drawing.SystemColors.Control;
      this.PnlCurreAddress.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PnlCurreAddress.Location = new System.Drawing.Point(3, 3);
      this.PnlCurreAddress.Name = "PnlCurreAddress";
      this.PnlCurreAddress.Size = new System.Drawing.Size(150, 98);
      this.PnlCurreAddress.SplitterDistance = 56;
      this.PnlCurreAddress.TabIndex = 9;
      // 
      // MenuItemcorrectKeyField
      // 
      this.MenuItemcorrectKeyField.CheckOnClick = true;
      this.MenuItemcorrectKeyField.Name = "MenuItemcorrectKeyField";
      this.MenuItemcorrectKeyField.Size = new System.Drawing.Size(292, 22);
      this.MenuItemcorrectKeyField.Text = MessageTranslator.TransMsg(39539);
      // 
      // PnlDelNaiji
      // 
      this.PnlDelNaiji._BtnCancelText = MessageTranslator.TransMsg(3770);
      this.PnlDelNaiji._BtnDoText = "OK";
      this.PnlDelNaiji._CanClose = true;
      this.PnlDelNaiji._DPnlStyle = AppGlobals.DPnlStyle.UseCancelBtn;
      this.PnlDelNaiji._HeaderText = MessageTranslator.TransMsg(32770);
      this.PnlDelNaiji.AutoSize = true;
      this.PnlDelNaiji.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PnlDelNaiji.Controls.Add(this.EdtCust);
      this.PnlDelNaiji.Controls.Add(this.EdtNouba);
      this.PnlDelNaiji.Controls.Add(this.EdtSyukka);
      this.PnlDelNaiji.Controls.Add(this.EdtNouki);
      this.PnlDelNaiji.Controls.Add(this.labelSetumei);
      this.PnlDelNaiji.Controls.Add(this.labelDelNaiji);
      this.PnlDelNaiji.Location = new System.Drawing.Point(424, 54);
      this.PnlDelNaiji.MinimumSize = new System.Drawing.Size(100, 28);
      this.PnlDelNaiji.Name = "PnlDelNaiji";
      this.PnlDelNaiji.OriginalHeight = 0;
      this.PnlDelNaiji.Size = new System.Drawing.Size(407, 298);
      this.PnlDelNaiji.TabIndex = 44;
      this.PnlDelNaiji.TabStop = true;
      this.PnlDelNaiji.Visible = false;
      // 
      // EdtCust
      // 
      this.EdtCust._BackColor = System.Drawing.Color.White;
      this.EdtCust._BxLeft = 123;
      this.EdtCust._Caption = MessageTranslator.TransMsg(3340);
      this.EdtCust._DataField = null;
      this.EdtCust._DspOrder = 0;
      this.EdtCust._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtCust._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtCust._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtCust._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtCust._MaxLen = 0;
      this.EdtCust._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtCust._OrgBxWidth = 0;
      this.EdtCust._OrgReadOnly = false;
      this.EdtCust._PullDownList = "";
      this.EdtCust._ReadOnly = false;
      this.EdtCust._RowCount = 0;
      this.EdtCust._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtCust._StrVal = "";
      this.EdtCust._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtCust._UseSearchBtn = false;
      this.EdtCust.BackColor = System.Drawing.SystemColors.Control;
      this.EdtCust.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtCust.Location = new System.Drawing.Point(39, 80);
      this.EdtCust.Name = "EdtCust";
      this.EdtCust.Size = new System.Drawing.Size(318, 21);
      this.EdtCust.TabIndex = 8;
      // 
      // EdtNouba
      // 
      this.EdtNouba._BackColor = System.Drawing.Color.White;
      this.EdtNouba._BxLeft = 123;
      this.EdtNouba._Caption = MessageTranslator.TransMsg(3238);
      this.EdtNouba._DataField = null;
      this.EdtNouba._DspOrder = 0;
      this.EdtNouba._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtNouba._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtNouba._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtNouba._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtNouba._MaxLen = 0;
      this.EdtNouba._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtNouba._OrgBxWidth = 0;
      this.EdtNouba._OrgReadOnly = false;
      this.EdtNouba._PullDownList = "";
      this.EdtNouba._ReadOnly = false;
      this.EdtNouba._RowCount = 0;
      this.EdtNouba._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtNouba._StrVal = "";
      this.EdtNouba._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtNouba._UseSearchBtn = false;
      this.EdtNouba.BackColor = System.Drawing.SystemColors.Control;
      this.EdtNouba.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtNouba.Location = new System.Drawing.Point(39, 117);
      this.EdtNouba.Name = "EdtNouba";
      this.EdtNouba.Size = new System.Drawing.Size(318, 21);
      this.EdtNouba.TabIndex = 9;
      this.EdtNouba.Tag = "1";
      // 
      // EdtSyukka
      // 
      this.EdtSyukka._BackColor = System.Drawing.Color.White;
      this.EdtSyukka._BxLeft = 123;
      this.EdtSyukka._Caption = MessageTranslator.TransMsg(32773);
      this.EdtSyukka._DataField = null;
      this.EdtSyukka._DspOrder = 0;
      this.EdtSyukka._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtSyukka._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtSyukka._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtSyukka._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtSyukka._MaxLen = 0;
      this.EdtSyukka._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtSyukka._OrgBxWidth = 0;
      this.EdtSyukka._OrgReadOnly = false;
      this.EdtSyukka._PullDownList = "";
      this.EdtSyukka._ReadOnly = false;
      this.EdtSyukka._RowCount = 0;
      this.EdtSyukka._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
      this.EdtSyukka._StrVal = "";
      this.EdtSyukka._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtSyukka._UseSearchBtn = true;
      this.EdtSyukka.BackColor = System.Drawing.SystemColors.Control;
      this.EdtSyukka.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtSyukka.Location = new System.Drawing.Point(39, 191);
      this.EdtSyukka.Name = "EdtSyukka";
      this.EdtSyukka.Size = new System.Drawing.Size(318, 21);
      this.EdtSyukka.TabIndex = 11;
      this.EdtSyukka.Tag = "3";
      this.EdtSyukka.Validating += new System.ComponentModel.CancelEventHandler(this.JRece_Validating);
      // 
      // EdtNouki
      // 
      this.EdtNouki._BackColor = System.Drawing.Color.White;
      this.EdtNouki._BxLeft = 123;
      this.EdtNouki._Caption = MessageTranslator.TransMsg(32772);
      this.EdtNouki._DataField = null;
      this.EdtNouki._DspOrder = 0;
      this.EdtNouki._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtNouki._ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtNouki._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtNouki._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtNouki._MaxLen = 0;
      this.EdtNouki._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtNouki._OrgBxWidth = 0;
      this.EdtNouki._OrgReadOnly = false;
      this.EdtNouki._PullDownList = "";
      this.EdtNouki._ReadOnly = false;
      this.EdtNouki._RowCount = 0;
      this.EdtNouki._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
      this.EdtNouki._StrVal = "";
      this.EdtNouki._TBx0AnchorStyle = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.EdtNouki._UseSearchBtn = true;
      this.EdtNouki.BackColor = System.Drawing.SystemColors.Control;
      this.EdtNouki.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.EdtNouki.Location = new System.Drawing.Point(39, 154);
      this.EdtNouki.Name = "EdtNouki";
      this.EdtNouki.Size = new System.Drawing.Size(318, 21);
      this.EdtNouki.TabIndex = 10;
      this.EdtNouki.Tag = "2";
      this.EdtNouki.Validating += new System.ComponentModel.CancelEventHandler(this.JRece_Validating);
      // 
      // labelSetumei
      // 
      this.labelSetumei.Location = new System.Drawing.Point(39, 234);
      this.labelSetumei.Name = "labelSetumei";
      this.labelSetumei.Size = new System.Drawing.Size(293, 36);
      this.labelSetumei.TabIndex = 11;
      this.labelSetumei.Text = MessageTranslator.TransMsg(41655);
      // 
      // labelDelNaiji
      // 
      this.labelDelNaiji.Location = new System.Drawing.Point(39, 52);
      this.labelDelNaiji.Name = "labelDelNaiji";
      this.labelDelNaiji.Size = new System.Drawing.Size(174, 12);
      this.labelDelNaiji.TabIndex = 1;
      this.labelDelNaiji.Text = MessageTranslator.TransMsg(41656);
      // 
      // MenuCalcCDateFromHDate
      // 
      this.MenuCalcCDateFromHDate.CheckOnClick = true;
      this.MenuCalcCDateFromHDate.Name = "MenuCalcCDateFromHDate";
      this.MenuCalcCDateFromHDate.Size = new System.Drawing.Size(316, 22);
      this.MenuCalcCDateFromHDate.Text = MessageTranslator.TransMsg(43445);
      // 
      // DDBtnSeibMakeAutoMode
      // 
      this.DDBtnSeibMakeAutoMode.Name = "DDBtnSeibMakeAutoMode";
      this.DDBtnSeibMakeAutoMode.Size = new System.Drawing.Size(212, 22);
      this.DDBtnSeibMakeAutoMode.Text = MessageTranslator.TransMsg(46226);
      this.DDBtnSeibMakeAutoMode.ToolTipText = MessageTranslator.TransMsg(46227);
      this.DDBtnSeibMakeAutoMode.Click += new System.EventHandler(this.DDBtnMode_Click);
      // 
      // JRece
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(1382, 810);
      this.Controls.Add(this.PnlDelNaiji);
      this.Controls.Add(this.PnlItem);
      this.Controls.Add(this.PnlSeibanHikiate);
      this.Name = "JRece";
      this.Text = "JRece";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JRece_FormClosing);
      this.Controls.SetChildIndex(this.PnlShadow00, 0);
      this.Controls.SetChildIndex(this.PnlSeibanHikiate, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.PnlItem, 0);
      this.Controls.SetChildIndex(this.PnlDelNaiji, 0);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
      this.DPanelSQL.ResumeLayout(false);
      this.DPanelSQL.PerformLayout();
      this.PnlHeader.ResumeLayout(false);
      this.PnlHeader.PerformLayout();
      this.TabCntMain.ResumeLayout(false);
      this.TabMain.ResumeLayout(false);
      this.TabSub.ResumeLayout(false);
      this.DPnlTrans.ResumeLayout(false);
      this.DPnlTrans.PerformLayout();
      this.Pnl00Sita.ResumeLayout(false);
      this.Pnl00Sita.PerformLayout();
      this.PnlNaviMeisai.ResumeLayout(false);
      this.BatchPanel.ResumeLayout(false);
      this.BatchPanel.PerformLayout();
      this.DPnlCale.ResumeLayout(false);
      this.DPnlCale.PerformLayout();
      this.SplitBase.ResumeLayout(false);
      this.DPnlSort.ResumeLayout(false);
      this.DPnlSort.PerformLayout();
      this.plSort.ResumeLayout(false);
      this.plSort.PerformLayout();
      this.BarPlan.ResumeLayout(false);
      this.BarPlan.PerformLayout();
      this.BarProjSeib.ResumeLayout(false);
      this.BarProjSeib.PerformLayout();
      this.PnlItem.ResumeLayout(false);
      this.PnlItem.PerformLayout();
      this.GBoxSeiban.ResumeLayout(false);
      this.GBoxSeiban.PerformLayout();
      this.tabCurreAddress.ResumeLayout(false);
      this.PnlDelNaiji.ResumeLayout(false);
      this.PnlDelNaiji.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Type handle for opening this form through ClickInvoker.FormShow.
    /// </summary>
    public static System.Type FormType = typeof(ReceOrderForm);
  }
}
