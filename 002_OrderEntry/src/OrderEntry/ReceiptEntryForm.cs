/*
 * Builds and wires a data-entry screen whose load handler reparents panels, creates several grid
 * hosts and swaps placeholder editors for the designer-placed ones matched by field name. Pressing
 * Enter in a navigation-panel editor builds a SQL filter from the filled editors and reloads the
 * main grid through MainDh. Clicking an editable IPORDER cell in the link grid edits it through
 * the shared EditLnkAIPorder editor. On_CalcFields sets the ReadOnly flags on those cells, and the
 * click handler checks them. Each_Load must run before the other handlers, because it creates the
 * grid hosts, attaches the editors and hooks every event used here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    public partial class ReceiptEntryForm : DataEntryForm
    {
        /// <summary>
        /// Static, so a single slot is shared by every instance of the form; nothing in this file
        /// assigns it.
        /// </summary>
        public static ReceiptEntryForm Instance;
        public ShippingStatusLib FrmLib;
        /// <summary>
        /// Taken from itemResolver.quantityCalc in Each_Load. It stays null until then, and the
        /// last-input lookup in Each_Load reads it.
        /// </summary>
        public StockMovementProcessor Records;
        private ReceManager itemResolver;
        private TRActRc ReceiptRecord;
        /// <summary>
        /// Grid hosts built by SetAllDh in Each_Load; they are null before the load handler runs.
        /// </summary>
        private DataHouseControl HeaderHandler;
        private DataHouseControl ListHandler;
        private DataHouseControl PopupHandler;
        public DataHouseControl LinkAHandle;
        private bool cancelRequested;
        public RActTable SubRActData;
        private RActTable afq;
        private ActTable2 HistoryDb;
        private PActBusiness SeibanDb;
        /// <summary>
        /// These four are created only when AppStartup.Opt.Seiban is set, so they stay null when
        /// that option is off.
        /// </summary>
        private AllocationManager allocator;
        private SalesLinkLedger SeibanTable;
        private PurchaseLinkLedger SeibanQuery;
        private SeibanTable SeibanSaver;
        private TRActRc SubReceiptRecord;
        public DataHouseControl TitleDh;
        private DataRowEditor TitleDb;
        private bool isBusy;
        private bool batchMode;
        private bool isDirty;
        private string currentKey;
        private const int CodeLength = 2;
        public decimal thisTaxRate;
        public bool OrgTBtnShukkaChecked;
        public bool OrgTBtnKariAriChecked;
        /// <summary>
        /// The three static lists are rebuilt on each load. Each lists its own AKubu button first,
        /// followed by the other two, so one button can be taken as primary and the rest as its
        /// group.
        /// </summary>
        public static List<MacroButton> BtnList_S;
        public static List<MacroButton> BtnList_V;
        public static List<MacroButton> BtnList_X;
        private TRActRc ReceiptRecordCopy;
        private bool isSearchMode;
        private int lastEda;
        private bool isAddingFromButton;
        private bool isSearching;
        private bool isEnterPressed;
        private bool akubuSetDone;
        private bool isRefreshing;
        private bool afm;
        private bool afu;
        private bool age;
        private bool isSelecting;
        private IContainer components;
        private SingleButtonToolBar LeftToolBar;
        private SingleButtonToolBar PlanOnBar;
        public MacroButton BtnAKubu_S;
        public MacroButton BtnAKubu_V;
        public MacroButton BtnAKubu_X;
        public MacroButton BtnAKubu_R;
        public MacroButton BtnAKubu_P;
        public MacroButton BtnAKubu_Y;
        public TransactionPanel DblPanelKarisuu;
        private Panel ProvisionalHeaderPanel;
        private MacroButton2 ProvisionalDeleteButton;
        private Panel actPanel;
        private Label DateLabel;
        private MacroButton2 BatchButton;
        private Label CreatedDateLabel;
        public TTextBox EditSakuseiDate;
        private MacroButton2 CreateDateButton;
        private TransactionPanel viewSwitcher;
        private TTextBox BunEdit;
        private TTextBox FilterTextBox2;
        private TTextBox BEdaEdit;
        private TTextBox FilterTextBox4;
        private TTextBox FilterTextBox5;
        private StatefulToolStrip ProjectBar;
        private MacroButton HikiateButton;
        private Label BEdaLabel;
        private Label BunLabel;
        private Label HintLabel;
        private Panel ExceptPanel;
        private ResizablePanel LinkPanel;
        /// <summary>
        /// The placeholder editors below keep these fields non-null before load. Each_Load disposes
        /// a placeholder and replaces it with the designer control whose _DataField matches. A
        /// placeholder with no matching control stays in place, unattached to any panel.
        /// </summary>
        private EditDbControl AkubuEditor = new EditDbControl();
        private EditDbControl Akubu2Editor = new EditDbControl();
        private EditDbControl LotNameEditor = new EditDbControl();
        private EditDbControl SorderEditor = new EditDbControl();
        private EditDbControl IporderEditor = new EditDbControl();
        private EditDbControl IedaEditor = new EditDbControl();
        private EditDbControl IbunEditor = new EditDbControl();
        private string akubuValue = "";
        private MacroButton DousaButton = new MacroButton();
        private MacroButton SubModeButton = new MacroButton();
        private MacroButton ShukkaModeButton = new MacroButton();
        private ToolStripSeparator ModeSeparator = new ToolStripSeparator();
        private ToolStripLabel HeaderLabel1 = new ToolStripLabel();
        private ToolStripLabel HeaderLabel2 = new ToolStripLabel();
        private ToolStripLabel HeaderSpacer = new ToolStripLabel();
        private ToolStripLabel HeaderLabel4 = new ToolStripLabel();
        private ToolStripSeparator HeaderSeparator1 = new ToolStripSeparator();
        private ToolStripSeparator HeaderSeparator2 = new ToolStripSeparator();
        private MacroButton ExtraButton1 = new MacroButton();
        private MacroButton ExtraButton2 = new MacroButton();
        /// <summary>
        /// Navigation-panel filter editors. Each_Load swaps them in from PnlNaviMeisai, and
        /// OnNaviKeyDown reads them to build the search condition.
        /// </summary>
        public EditDbControl EditNvCode = new EditDbControl();
        public EditDbControl EditNvCCode = new EditDbControl();
        public EditDbControl EditNvCust = new EditDbControl();
        public EditDbControl EditNvCName = new EditDbControl();
        public EditDbControl EditNvSOrder = new EditDbControl();
        public EditDbControl EditNvSEda = new EditDbControl();
        public EditDbControl EditNvCDate = new EditDbControl();
        public EditDbControl EditNvHDate = new EditDbControl();
        public EditDbControl EditNvNDate = new EditDbControl();
        public EditDbControl EditNvNouba = new EditDbControl();
        public EditDbControl EditNvNoubaName = new EditDbControl();
        public EditDbControl EditNvName = new EditDbControl();
        /// <summary>
        /// A free-standing editor bound to the LinkAHandle grid. OnLinkCellClick points it at the
        /// clicked IPORDER cell and opens its search button.
        /// </summary>
        public EditDbControl EditLnkAIPorder = new EditDbControl();
        /// <summary>
        /// Starts as an empty array rather than null, so code reading it can take Length without a
        /// null check.
        /// </summary>
        private string[] SelectedCodes = new string[0];
        /// <summary>
        /// -1 and the other -1 row index below mean no record or row has been chosen yet.
        /// </summary>
        public int CurrentId = -1;
        private RActTable SubDb = new RActTable();
        private ReceiptTableAccess ListCache = new ReceiptTableAccess();
        private ReceiptTableAccess DetailCache = new ReceiptTableAccess();
        private string fubanSOrder = "";
        private string lastCust = "";
        private string lastNoubaKey = "";
        private int lastRowIndex = -1;
        private string extraCondition = "";
        private string pOrderFilter = "";

        public ReceiptEntryForm()
        {
            // The FrmCnt layout flags are set before InitializeComponent, so they are already in
            // place while the components are built.
            FrmCnt.UseMainMei = true;      //明細画面を使用する
            FrmCnt.UseSubDh = true;      //サブ画面を使用する
            FrmCnt.UseTabCnt = true;      //上部タブを使用する
            FrmCnt.UseLeftPanel = false;     //左画面を使用しない
            FrmCnt.UseSubMei = true;
            FrmCnt.UseNaviPanel = true;      //ナビパネルを使用する
            FrmCnt.UseRightPanel = false;     //右画面を使用しない
            FrmCnt.UseTreeView = true;      //ツリービューを使用する
            FrmCnt.UseDousaBtn = true;      //動作ボタンメニューを使用する
            FrmCnt.UseModeBtn = true;      //モードボタンメニューを使用する
            FrmCnt.UseNippouMenu = true;      //日報メニューを使用する
            FrmCnt.UseBarDesName = false;     //表示名バーを使用しない
            InitializeComponent();
            // The same ShippingStatusLib instance serves as both FrmLib and the inherited Lib, so
            // changes made through either name are seen by both.
            FrmLib = new ShippingStatusLib();
            Lib = FrmLib;
        }

        public override void Each_Load(object sender, EventArgs e)
        {
            // In the designer none of the data hosts or settings exist, so all runtime setup is
            // skipped.
            if (DesignMode)
            {
                return;
            }

            ReceiptRecord.FDate = AppGlobals.Today19S;
            // ListHandler lives on ExceptPanel. PopupHandler fills the main grid panel but starts
            // hidden, does not commit on DoSQL, and loses its copy, put, add, delete and cancel
            // navigation buttons, which leaves it a view-only list.
            SetAllDh(ref ListHandler, null, 3, null, false, null, ExceptPanel, null, false, true, null);
            SetAllDh(ref PopupHandler, null, 6, null, false, null, null, null, true, true, null);
            ClickInvoker.SetFill(PopupHandler.Grid, MainDh.GridPanel);
            PopupHandler.Grid.Visible = false;
            SubDh.Grid.Visible = true;
            PopupHandler.CommitOnDoSQL = false;
            PopupHandler.DelNaviButton(new MacroButton[] { PopupHandler.nvCopy, PopupHandler.nvPut, PopupHandler.nvAdd, PopupHandler.nvDel, PopupHandler.nvCancel });
            // The sub grid is made editable and shares the main grid panel with the popup grid,
            // hidden for now. InptDh then points at SubDh, so input goes through the sub host.
            SubDh.ReadOnlyGrid = false;
            SubDh.NeedTourokuBtn = true;
            ResetMainReadOnly();
            ClickInvoker.SetFill(SubDh.Grid, MainDh.GridPanel);
            SubDh.Grid.Visible = false;
            InptDh = SubDh;

            // Only the top part of LinkPanel is used. The content panel and splitter are hidden
            // and the top panel fills the space, where the LinkAHandle grid is placed.
            LinkPanel.contentPanel.Visible = false;
            LinkPanel.splitter.Visible = false;
            LinkPanel.topPanel.Dock = DockStyle.Fill;
            SetAllDh(ref LinkAHandle, null, 5, null, false, null, LinkPanel.topPanel, null, false, true, null);
            LinkPanel.BtnCancel.Click += CancelLnkA;
            LinkPanel.BtnDo.Click += ConfirmLnkA;
            LinkPanel.BtnClose.Click += OnCloseClick;
            LinkPanel.Header.BtnTitle.Click += OnCloseClick;
            LinkAHandle.Grid.CellLeave += OnLinkCellLeave;
            LinkAHandle.Grid.CellClick += OnLinkCellClick;
            LinkAHandle.Grid.CellValueChanged += OnLinkValueChanged;

            // The editor is parented to the form rather than placed on a grid. It is set up as a
            // string field, IPORDER, with a search-form button, and SetBx applies these settings.
            EditLnkAIPorder.Parent = this;
            EditLnkAIPorder.dataHost = LinkAHandle;
            EditLnkAIPorder._UseSearchBtn = true;
            EditLnkAIPorder._DataField = "IPORDER";
            EditLnkAIPorder._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            EditLnkAIPorder._FieldType = AppGlobals.TFieldType.ftString;
            EditLnkAIPorder.SetBx();

            // The new, modify, delete and minus buttons share a single AccessibleName key.
            string accessKey = "SNTK_NAUP";
            BtnNew000.AccessibleName = accessKey;
            BtnModi000.AccessibleName = accessKey;
            BtnDel000.AccessibleName = accessKey;
            BtnMinusJitu000.AccessibleName = accessKey;

            // Both the main and sub hosts lose the same five navigation buttons, so records are
            // not added or removed through those bars.
            MainDh.DelNaviButton(new MacroButton[] { MainDh.nvCopy, MainDh.nvPut, MainDh.nvAdd, MainDh.nvDel, MainDh.nvCancel });
            SubDh.DelNaviButton(new MacroButton[] { SubDh.nvCopy, SubDh.nvPut, SubDh.nvAdd, SubDh.nvDel, SubDh.nvCancel });

            // The sub panel's parent is read before the first SetFill call, because that call can
            // move the panel. The saved parent is then where PnlBaseMain.Panel1 goes, so the two
            // panels trade places.
            Control subParent = PnlBaseSub.Panel1.Parent;
            ClickInvoker.SetFill(PnlBaseSub.Panel1, PnlBaseMain.Panel1.Parent, 0, 0);
            ClickInvoker.SetFill(PnlBaseMain.Panel1, subParent, 0, 0);
            ClickInvoker.SetFill(PnlBaseMain, BasePnlCenter.Panel2, 0, 0);
            TabCntMain.Visible = false;
            MainDh.Grid.KeyUp += OnMainKeyNavigate;
            MainDh.Grid.Click += MainDh_g_Click;
            // After the swap the main panel's own content is cleared, and ActivePnl.Panel1 points
            // at the sub panel, which now holds the editors.
            PnlBaseMain.Panel1.Controls.Clear();
            ActivePnl.Panel1 = PnlBaseSub.Panel1;

            // The history and ActTable2/PActBusiness objects exist only when either option is on.
            // Code that uses them has to allow for null.
            if (AppStartup.Opt.Rireki || AppStartup.Opt.Seiban)
            {
                HistoryDb = new ActTable2();
                SeibanDb = new PActBusiness();
            }

            // Shukka and Sub mode buttons toggle on click but start hidden, along with their
            // separator. Only DousaButton is visible at first.
            ShukkaModeButton.Text = MessageTranslator.TransMsg(32694);
            DousaButton.Text = MessageTranslator.TransMsg(3787);
            SubModeButton.Text = MessageTranslator.TransMsg(32695);
            ShukkaModeButton.CheckOnClick = true;
            SubModeButton.CheckOnClick = true;
            ShukkaModeButton.ForeColor = Color.MediumBlue;
            DousaButton.ForeColor = Color.Maroon;
            SubModeButton.ForeColor = Color.MediumBlue;
            ShukkaModeButton.Visible = false;
            SubModeButton.Visible = false;
            DousaButton.Visible = true;
            ShukkaModeButton.AccessibleName = "ks";
            SubModeButton.AccessibleName = "ks";
            ShukkaModeButton.ToolTipText = MessageTranslator.TransMsg(45267);
            SubModeButton.ToolTipText = MessageTranslator.TransMsg(32697);
            ModeSeparator.Visible = false;
            BarMode.Items.Add(ModeSeparator);
            BarMode.Items.Add(ShukkaModeButton);
            BarMode.Items.Add(SubModeButton);
            BarDousa.Items.Add(DousaButton);

            // Header items are added in this order, which is the left-to-right order shown:
            // spacer, recalc button, clear-filter button, then the labels and separators.
            ExtraButton2.Text = MessageTranslator.TransMsg(40386);
            ExtraButton2.ToolTipText = MessageTranslator.TransMsg(40387);
            ExtraButton2.Click += OnRecalcRequested;
            ExtraButton1.Text = MessageTranslator.TransMsg(3404);
            ExtraButton1.ToolTipText = MessageTranslator.TransMsg(40314);
            ExtraButton1.Click += ClearFilters;
            HeaderSpacer.Text = " ";
            ExtraButton2.BackColor = AppGlobals.BarBtnColor;
            ExtraButton1.BackColor = AppGlobals.BarBtnColor;
            viewSwitcher.Header.Items.Add(HeaderSpacer);
            viewSwitcher.Header.Items.Add(ExtraButton2);
            viewSwitcher.Header.Items.Add(ExtraButton1);
            viewSwitcher.Header.Items.Add(HeaderLabel4);
            viewSwitcher.Header.Items.Add(HeaderSeparator1);
            viewSwitcher.Header.Items.Add(HeaderLabel1);
            viewSwitcher.Header.Items.Add(HeaderSeparator2);
            viewSwitcher.Header.Items.Add(HeaderLabel2);
            viewSwitcher.BtnDo.Text = MessageTranslator.TransMsg(14820);
            viewSwitcher.BtnDo.ToolTipText = MessageTranslator.TransMsg(40315) + "\r\n" + MessageTranslator.TransMsg(40316);

            // Editor swap for the sub panel. A control that is not an EditDbControl is skipped,
            // and an editor whose _DataField is not listed keeps its own settings.
            foreach (Control control in PnlBaseSub.Panel1.Controls)
            {
                EditDbControl editor = control as EditDbControl;
                if (editor == null)
                {
                    continue;
                }

                switch (editor._DataField)
                {
                    case "AKUBU":
                        AkubuEditor.Dispose();
                        AkubuEditor = editor;
                        break;
                    case "AKUBU2":
                        Akubu2Editor.Dispose();
                        Akubu2Editor = editor;
                        break;
                    case "LOTNAME":
                        LotNameEditor.Dispose();
                        LotNameEditor = editor;
                        break;
                    // The SORDER editor also gets a new-order button. Clicking it calls
                    // AddNewRecord rather than opening a search.
                    case "SORDER":
                        SorderEditor.Dispose();
                        SorderEditor = editor;
                        SorderEditor._UseSearchBtn = true;
                        SorderEditor.EditDbBtn0.Click += AddNewRecord;
                        SorderEditor.EditDbBtn0.Image = BRABERIO.Properties.Resources.NewOrder;
                        SorderEditor._SearchBtnType = AppGlobals.SearchBtnType.NewOrder;
                        SetHint(SorderEditor.EditDbBtn0, MessageTranslator.TransMsg(30534));
                        break;
                    case "IPORDER":
                        IporderEditor.Dispose();
                        IporderEditor = editor;
                        break;
                    case "IEDA":
                        IedaEditor.Dispose();
                        IedaEditor = editor;
                        break;
                    case "IBUN":
                        IbunEditor.Dispose();
                        IbunEditor = editor;
                        break;
                }
            }

            SetHint(PlanOnBar.BtnV, MessageTranslator.TransMsg(32641));
            SetHint(LeftToolBar.BtnV, MessageTranslator.TransMsg(32642));
            PlanOnBar.BtnV.Image = BRABERIO.Properties.Resources.OnPlan;
            LeftToolBar.BtnV.Image = BRABERIO.Properties.Resources.OffPlan;

            // Clicks on the sub and popup grids are forwarded to the main click handling, so
            // selection works the same whichever grid is showing.
            SubDh.Grid.Click += ForwardMainClick;
            SubDh.On_SetRequiredColor += On_SetRequiredColor;
            // This is a direct cast, so it throws InvalidCastException if SubDh.Database is not an
            // RActTable.
            SubRActData = (RActTable)SubDh.Database;
            PopupHandler.Grid.Click += ForwardMainClick;
            ShukkaModeButton.Click += OnButtonChecked;
            SubModeButton.Click += OnButtonChecked;
            DousaButton.Click += OnDousaClick;

            // itemResolver has to exist before Records is read from it and before SetCanInptAKubu.
            // The last-input lookup below also uses Records.
            itemResolver = new ReceManager(SystemSettings);
            Records = itemResolver.quantityCalc;
            SetCanInptAKubu();

            // The saved text is split with three CutStr calls into SORDER, SEDA and BUN, and the
            // row is looked up with those three keys. SEDA and BUN pass through SqlNumber, so a
            // non-numeric part becomes NULL in the condition.
            string lastInput = SessionState.LastInputData;
            if (TextExtensions.isNotNull(lastInput))
            {
                string sOrder = UiMessages.CutStr(ref lastInput);
                string sEda = UiMessages.CutStr(ref lastInput);
                string bun = UiMessages.CutStr(ref lastInput);
                string where = "SORDER=" + SqlHelper.MojiIns(sOrder) + " and SEDA=" + SqlNumber(sEda) + " and BUN=" + SqlNumber(bun);
                if (Records.RActData.GetSQL("Select * from " + AppStartup.RActTbl + " where " + where, false, null))
                {
                    // The footer slip text joins the fetched row's SOrder, SlipNumber and Portion
                    // with slashes. For example, order A100, slip 2 and portion 1 give "A100/2/1",
                    // followed by the code, unit price and original unit price.
                    string slip = Records.RActData.SOrder + "/" + Records.RActData.SlipNumber.ToString() + "/" + Records.RActData.Portion.ToString();
                    UiMessages.MsgF(Footer, MessageTranslator.TransMsg(406) + slip
                        + MessageTranslator.TransMsg(118) + Records.RActData.Code
                        + MessageTranslator.TransMsg(32698) + UiMessages.ConvS(Records.RActData.UnitPrice, false)
                        + MessageTranslator.TransMsg(32699) + UiMessages.ConvS(Records.RActData.OriginalUnitPrice, false));
                }
            }

            SystemSettings.SetHint(BtnAdd00, SystemSettings.KeySubBtn);

            // Seiban mode allows selecting several list rows at once, shows the allocation button
            // and creates the allocation and link-ledger objects.
            if (AppStartup.Opt.Seiban)
            {
                ListHandler.Grid.MultiSelect = true;
                HikiateButton.Visible = true;
                allocator = new AllocationManager(SystemSettings);
                SeibanTable = new SalesLinkLedger();
                SeibanQuery = new PurchaseLinkLedger();
                SeibanSaver = new SeibanTable();
            }

            // TitleDh is set not to run its data update step, and its table gets one row at once,
            // so the title fields have a row to bind to.
            SetAllDh(ref TitleDh, null, 4, null, FrmCnt.UseSubMei, PnlNaviMeisai, null, null, false, true, null);
            TitleDb = TitleDh.Database;
            TitleDh.SkipDataKoushinFlg = true;
            TitleDb.AddRow(true);
            LblUeTitle.Text = MessageTranslator.TransMsg(38897);
            LblUeBtn.Visible = true;

            // Navigation editors are detached from any data host, so their values only filter the
            // search and are never written to a record. Editors with search fields become editable
            // and send Enter to OnNaviKeyDown. NAME, CUSTNAME and NOUBANAME keep their own
            // read-only setting and get no key handler.
            foreach (Control control in PnlNaviMeisai.Controls)
            {
                EditDbControl editor = control as EditDbControl;
                if (editor == null)
                {
                    continue;
                }

                switch (editor._DataField)
                {
                    case "CODE":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        editor.dataHost = null;
                        EditNvCode.Dispose();
                        EditNvCode = editor;
                        EditNvCode.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    case "CCODE":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        editor.dataHost = null;
                        EditNvCCode.Dispose();
                        EditNvCCode = editor;
                        EditNvCCode.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    case "NAME":
                        editor.dataHost = null;
                        EditNvName.Dispose();
                        EditNvName = editor;
                        break;
                    case "CUST":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        editor.dataHost = null;
                        EditNvCust.Dispose();
                        EditNvCust = editor;
                        EditNvCust.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    case "CUSTNAME":
                        editor.dataHost = null;
                        EditNvCName.Dispose();
                        EditNvCName = editor;
                        break;
                    case "NOUBA":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        editor.dataHost = null;
                        EditNvNouba.Dispose();
                        EditNvNouba = editor;
                        EditNvNouba.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    case "NOUBANAME":
                        editor.dataHost = null;
                        EditNvNoubaName.Dispose();
                        EditNvNoubaName = editor;
                        break;
                    case "SORDER":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        editor.dataHost = null;
                        EditNvSOrder.Dispose();
                        EditNvSOrder = editor;
                        EditNvSOrder.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    case "SEDA":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        // SEDA opens a ten-key pad. The three date editors open a calendar.
                        editor._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
                        editor.dataHost = null;
                        EditNvSEda.Dispose();
                        EditNvSEda = editor;
                        EditNvSEda.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    case "CDATE":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        editor._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
                        editor.dataHost = null;
                        EditNvCDate.Dispose();
                        EditNvCDate = editor;
                        EditNvCDate.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    case "HDATE":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        editor._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
                        editor.dataHost = null;
                        EditNvHDate.Dispose();
                        EditNvHDate = editor;
                        EditNvHDate.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    case "NDATE":
                        editor._ReadOnly = false;
                        editor._UseSearchBtn = true;
                        editor._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
                        editor.dataHost = null;
                        EditNvNDate.Dispose();
                        EditNvNDate = editor;
                        EditNvNDate.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                    // A navigation editor with any other field becomes editable and searchable by
                    // Enter. OnNaviKeyDown finds its column through SetBetumei.
                    default:
                        editor._ReadOnly = false;
                        editor.EditDbEdt0.KeyDown += OnNaviKeyDown;
                        break;
                }
                // This runs for every navigation editor after the switch, so the host's read-only
                // handling matches each editor's final _ReadOnly value.
                SubDh.SetReadOnly(ref editor, editor._ReadOnly);
            }

            // S, V and X each get a list starting with themselves. R, P and Y are not in any list.
            BtnList_S = new List<MacroButton>() { BtnAKubu_S, BtnAKubu_V, BtnAKubu_X };
            BtnList_V = new List<MacroButton>() { BtnAKubu_V, BtnAKubu_S, BtnAKubu_X };
            BtnList_X = new List<MacroButton>() { BtnAKubu_X, BtnAKubu_S, BtnAKubu_V };
            viewSwitcher.BtnDo.Click += OnBackClicked;
        }

        private void OnCloseClick(object obj, EventArgs e)
        {
            // After the panel's own close handling, the cancel and Enter flags are cleared so that
            // the next link session starts fresh.
            LinkPanel.On_BtnClose_Click(obj, e);
            cancelRequested = false;
            isEnterPressed = false;
        }

        /// <summary>
        /// The base calculation runs first. Only the link grid then has its IPORDER cells
        /// recoloured and locked or unlocked.
        /// </summary>
        public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            base.On_CalcFields(g, StartRow, LastRow, Db);
            if (g == LinkAHandle.Grid)
            {
                Color bc;
                bc = AppGlobals.RequiredColor;
                // In Del and MinusJitu modes editable cells show the read-only colour, but their
                // ReadOnly flag is still set to false.
                if (TextExtensions.In(SelectedDMode, new object[] { TDMode.Del, TDMode.MinusJitu }))
                {
                    bc = AppGlobals.ReadOnlyColor;
                }

                // LastRow is exclusive. Each view row is mapped to its data row with GetDtRowIndex
                // before MK is read, so sorting the grid does not mix up rows.
                for (int i = StartRow; i < LastRow; i++)
                {
                    int Row = g.GetDtRowIndex(i);
                    // A row is locked when lot changes are not allowed, an MK field exists and MK
                    // is 1 or 2. For example, MK=2 with CanChangeJizenLot off gives a read-only
                    // cell. MK=0 gets the mode colour and stays editable.
                    if (!SystemSettings.CanChangeJizenLot && Db.FieldExist("MK") && TextExtensions.In(Db.GetInt("MK", Row), new int[] { 1, 2 }))
                    {
                        g["IPORDER", i].Style.BackColor = AppGlobals.ReadOnlyColor;
                        g["IPORDER", i].ReadOnly = true;
                    }
                    else
                    {
                        g["IPORDER", i].Style.BackColor = bc;
                        g["IPORDER", i].ReadOnly = false;
                    }
                }
            }
        }

        private void OnLinkValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void OnLinkCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report a negative row or column index and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            string column = ((EnhancedGrid)sender).Columns[e.ColumnIndex].Name;
            // The editor opens only for IPORDER, outside MinusJitu mode, and on a cell that
            // On_CalcFields left editable.
            if (TextExtensions.In(column, new string[] { "IPORDER" })
                && SelectedDMode != TDMode.MinusJitu
                && !LinkAHandle.Grid.Rows[e.RowIndex].Cells["IPORDER"].ReadOnly)
            {
                DataGridViewCell cell = LinkAHandle.Grid.Rows[e.RowIndex].Cells["IPORDER"];
                // The editor is bound to the clicked cell and loaded with its current text before
                // its search button is clicked in code, so the search starts from the existing
                // value.
                EditLnkAIPorder.cell = cell;
                EditLnkAIPorder._StrVal = UiMessages.ConvS(cell.Value, false);
                ClickInvoker.Click(EditLnkAIPorder.EditDbBtn0, true);
            }
        }

        private void OnLinkCellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void OnNaviKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Enter in the TDMode.err mode starts a search. Every other key goes to
                // EditNvSOrder's normal key handling at the end, whichever editor raised it.
                if (e.KeyCode == Keys.Return && SelectedDMode == TDMode.err)
                {
                    string where = "";
                    string orderCondition = "";
                    string edaCondition = "";
                    EditDbControl editor = (EditDbControl)((TTextBox)sender).Parent;
                    // The editor's own validation runs first. If its value is rejected, nothing is
                    // searched.
                    if (!editor.CheckVal(false))
                    {
                        return;
                    }

                    // Order search: SORDER is required and SEDA is optional. For example, order
                    // "A1" with branch "3" gives " r.SORDER='A1' and r.SEDA=3", using MojiIns
                    // quoting. The other filter editors are then cleared, because an order search
                    // replaces them.
                    if (ReferenceEquals(sender, EditNvSOrder.EditDbEdt0) || ReferenceEquals(sender, EditNvSEda.EditDbEdt0))
                    {
                        if (TextExtensions.isNotNull(EditNvSOrder._StrVal))
                        {
                            orderCondition = " r.SORDER=" + SqlHelper.MojiIns(EditNvSOrder._StrVal);
                        }
                        else
                        {
                            return;
                        }
                        if (TextExtensions.isNotNull(EditNvSEda._StrVal))
                        {
                            edaCondition = " and r.SEDA=" + SqlNumber(EditNvSEda._StrVal);
                        }
                        where = orderCondition + edaCondition;

                        EditNvCode._StrVal = "";
                        EditNvCust._StrVal = "";
                        EditNvNouba._StrVal = "";
                        EditNvNDate._StrVal = "";
                        EditNvHDate._StrVal = "";
                        EditNvCDate._StrVal = "";
                        EditNvName._StrVal = "";
                        EditNvCCode._StrVal = "";
                        EditNvNoubaName._StrVal = "";
                        EditNvCName._StrVal = "";
                    }
                    else
                    {
                        if (TextExtensions.isNotNull(EditNvCode._StrVal))
                        {
                            where = SqlHelper.BetweenAnd(where, " r.CODE=" + SqlHelper.MojiIns(EditNvCode._StrVal));
                        }
                        if (TextExtensions.isNotNull(EditNvCCode._StrVal))
                        {
                            where = SqlHelper.BetweenAnd(where, " r.CCODE=" + SqlHelper.MojiIns(EditNvCCode._StrVal));
                        }
                        if (TextExtensions.isNotNull(EditNvCust._StrVal))
                        {
                            where = SqlHelper.BetweenAnd(where, " r.CUST=" + SqlHelper.MojiIns(EditNvCust._StrVal));
                        }
                        if (TextExtensions.isNotNull(EditNvNouba._StrVal))
                        {
                            where = SqlHelper.BetweenAnd(where, " r.NOUBA=" + SqlHelper.MojiIns(EditNvNouba._StrVal));
                        }
                        if (TextExtensions.isNotNull(EditNvNDate._StrVal))
                        {
                            where = SqlHelper.BetweenAnd(where, " r.NDATE=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(EditNvNDate._StrVal)));
                        }
                        if (TextExtensions.isNotNull(EditNvHDate._StrVal))
                        {
                            where = SqlHelper.BetweenAnd(where, " r.HDATE=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(EditNvHDate._StrVal)));
                        }
                        if (TextExtensions.isNotNull(EditNvCDate._StrVal))
                        {
                            where = SqlHelper.BetweenAnd(where, " r.CDATE=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(EditNvCDate._StrVal)));
                        }
                        // The editor that raised the key adds its own column when it is not one of
                        // the editors listed. Its field name is mapped through SetBetumei, and
                        // "<ERR>" stops the search.
                        if (TextExtensions.isNotNull(editor._StrVal)
                            && TextExtensions.NotIn(editor, new object[] { EditNvSOrder, EditNvSEda, EditNvCode, EditNvCust, EditNvNDate, EditNvNouba, EditNvHDate, EditNvName, EditNvCDate }))
                        {
                            string column = MainDh.SetBetumei(editor._DataField, true, false)[0];
                            if (column == "<ERR>")
                            {
                                return;
                            }
                            where = SqlHelper.BetweenAnd(where, column + "=" + SqlHelper.MojiIns(editor._StrVal));
                        }
                        // When no editor supplied a condition, the search is skipped rather than
                        // loading unfiltered data.
                        if (TextExtensions.isNull(where))
                        {
                            return;
                        }

                        // An attribute search clears the order fields. Name fields are refilled
                        // from lookups on the entered code, customer and delivery codes.
                        EditNvSOrder._StrVal = "";
                        EditNvSEda._StrVal = "";
                        if (TextExtensions.isNotNull(EditNvCode._StrVal))
                        {
                            EditNvName._StrVal = SqlHelper.GetName(EditNvCode._StrVal);
                        }
                        if (TextExtensions.isNotNull(EditNvCust._StrVal))
                        {
                            EditNvCName._StrVal = SqlHelper.GetCustName(EditNvCust._StrVal);
                        }
                        if (TextExtensions.isNotNull(EditNvNouba._StrVal))
                        {
                            EditNvNoubaName._StrVal = SqlHelper.GetCustName(EditNvNouba._StrVal);
                        }
                    }

                    // isSearching is true only while the click handler runs after the reload. The
                    // finally block clears it again on every exit, including early returns and
                    // exceptions.
                    MainDh.GetSiboriData(where, "", true, null);
                    isSearching = true;
                    MainDh_g_Click(null, null);
                    return;
                }

                EditNvSOrder.On_tBx0_KeyDown(sender, e);
            }
            finally
            {
                isSearching = false;
            }
        }

        private void OnDousaClick(object sender, EventArgs e)
        {
            // The creation-date box defaults to today moved back by SystemSettings.SakuseiKikanJ,
            // via CaleOiage with the setting negated. It is shown in display format before the
            // panel is switched.
            EditSakuseiDate.Text = UiMessages.ShowDateFormat(UiMessages.GetDate(UiMessages.CaleOiage(AppGlobals.TodayPoint, (decimal)(-SystemSettings.SakuseiKikanJ), 0, true, false, false)));
            DblPanelKarisuu.Switch();
        }

        /// <summary>
        /// Turns user text into a numeric SQL literal. NumberStyles.Number accepts signs, a decimal
        /// point and thousands separators, so " 1,200 " becomes "1200". Output is formatted with
        /// the invariant culture, so the decimal separator is always a point.
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal number;
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            // Empty or non-numeric input gives the SQL keyword NULL rather than the raw text. A
            // condition such as "SEDA=NULL" is not true for any row.
            return "NULL";
        }
    }
}
