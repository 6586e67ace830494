using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
  public partial class DataEntryForm : WeifenLuo.WinFormsUI.Docking.DockContent {
    #region Msg
    /// <summary>
    /// メッセージボックスを表示（MessageBoxクラス呼び出し）
    /// </summary>
    /// <param name="msg"></param>
    public void Msg(string msg) {
      UiMessages.MsgS(msg, null);
    }
    /// <summary>
    /// メッセージボックスを表示（MessageBoxクラス呼び出し）
    /// </summary>
    public void Msg(string msg, string OkikaeStr) {
      UiMessages.MsgS(msg, OkikaeStr, null);
    }
    private System.Drawing.Rectangle dockAreaBounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
    #endregion
    #region 変数
    public DataHouseControl MainDh;                //'base用
    public DataHouseControl SubDh;                 //'base用
    public DataHouseControl PrevDh;                //'base用
    public DataHouseControl ActiveDh = null;       //'base用
    public DataHouseControl InptDh = null;         //'base用
    public AlneNix.ScreenLayoutOptions FrmCnt;       //'base用
    public ErrorHandler Err = AppStartup.Err;
    public AlneNix.DataRowEditor ActiveData;         //'Baseform用
    public SplitPanelControl ActivePnl;            //'Baseform用
    private System.Windows.Forms.Control anchorControl;
    public object MenuControl;
    public SharedServices Lib;              //'base用
    public UserSettings SessionState;       //'base用
    public FuncItem ThisFunc;               //'base用
    public Type ThisType;                   //'base用
    public bool _ThisReadOnly = false;
    public ContStore CommonLib = AppStartup.ClientDb;
    public InventoryCalculator SqlHelper = AppStartup.LedgerDb;
    public AppUtilities UiMessages = AppStartup.Ui;
    public AccountingFormatter UAll;
    public StockAllocator UserAccess;
    public FormManager ClickInvoker = SharedState.Vocabulary;
    public FunctionCatalog Fields = AppStartup.FileLib;
    public OptionFlags Opt = AppStartup.Opt;
    public AlneNix.AppSettings SystemSettings = AppStartup.Network;
    public BindingSource SourceBinding = new BindingSource();
    public FuncPermissionManager PermissionChecker = AppStartup.Sessions;
    public bool KeyCancel = false;

    public bool ThisReadOnly {
      get { return _ThisReadOnly; }
      set { _ThisReadOnly = value; }
    }
    public TreeViewBuilder MainTableView = new TreeViewBuilder();

    public List<DataHouseControl> DhList = new List<DataHouseControl>();

    private bool checkCellFormatting = true;

    protected bool FirstShown = true;
    protected bool FirstTabChenge = true;
    public bool Mada = true;

    public DataRowEditor MainData;
    public DataRowEditor SubData;
    public DataRowEditor LogicMainData;
    public DataRowEditor LogicSubData;

    ToolStripTextBox tempTextBox1 = new ToolStripTextBox();
    ToolStripTextBox tempTextBox2 = new ToolStripTextBox();
    TToolStripComboBox sqlComboBox = new TToolStripComboBox();
    MacroButton tempButton1 = new MacroButton();
    public TToolStripTextBox TextSortTitle = new TToolStripTextBox();
    MacroButton tempButton2 = new MacroButton();
    protected bool CaleOpened = true;
    private bool isDirty = true;
    public List<Form> OpenFormsList = new List<Form>();
    public List<string> GeneralBarList = new List<string>() { "BARDESNAME", "NV", "SLCT", "BARSORT", "BARUSER", "BARTITLE", "BARTREE", "BARYOSE", "BARGAZOU", "BARSEIBANHYOUJI" };
    public List<string> EachFrmGeneralBarList = new List<string>();
    private string pendingText = "";
    public DepartmentChangeService MasterChecker;
    public FieldValueStore LegacyMenuManager;

    public bool FrmClosingNGFlg = false;
    public bool UpDownKeyPressed = false;
    private bool formatPending;
    public bool thisShown = false;              //'■ｖ.３登場 2007/8/8
    private int workCounter;
    private bool skipFlag;
    private string lastKey;
    private string lastFilter;
    public bool isLoaded = false;               //'■ｖ.３登場 2007/10/25
    public bool GaibuClosefrm = false;          //外部から呼ばれたか
    public bool IsUserForm = false;
    public bool Change = false;                 // ＨＸＲ廃止のためのThis.Change 2014/11/01
    private bool pendingRefresh;
    List<ColumnPair> ColumnPairs = new List<ColumnPair>();
    public AlneNix.TDMode SelectedDMode;
    private bool isInitialized;
    public bool CopyCanceled = false;           //[複写]が中止されたら、~
    private bool deleteConfirmPending;
    public bool NotCommitOnGridRowChng00 = false;
    public object SearchedRc = null;
    public bool nowFloatFrmOperating = false;
    private int dragStartX;
    private int dragStartY;
    private int dragDistance;

    private IContainer components;
    public TransactionPanel DPanelSQL;

    public SplitPanelControl SqlPanel;
    public ContextMenuStrip MenuMain;
    public MacroMenuItem MenuToMenu;
    public ToolTip Hint00;
    public MacroMenuItem MenuClose;
    public MacroMenuItem MenuPrint;
    public MacroMenuItem MenuSQL;
    public MacroMenuItem MenuSettei;
    public MacroMenuItem MenuRecordCount;
    public MacroMenuItem MenuLog;
    public MacroMenuItem MenuHelp;
    public MacroMenuItem MenuUserQA;
    public TransactionPanel DockPanelCondition;
    public ContextMenuStrip MenuBtn;
    public MacroMenuItem BtnMenuToLeft;
    public MacroMenuItem BtnMenuToMigi;
    public MacroMenuItem BtnMenuSort;
    public ProgressStatusStrip Footer;
    public MacroMenuItem MenuJyouken;
    public MacroMenuItem MenuDataKanri;
    public MacroMenuItem MenuTempCanWrite;
    public MacroMenuItem MenuHenkan;

    Label lblBaseTitle;
    public Panel BasePnlLeft;
    public Panel PnlHeader;
    public SingleButtonToolBar BarYose;
    public MacroButton BtnLeftYose;
    public MacroButton BtnUeYose;
    public MacroButton BtnSitaYose;
    public MacroButton BtnMigiYose;
    public SingleButtonToolBar BarGazou;
    public MacroButton BtnImage;
    public ToolStripSeparator BarGazouSeparator1;
    public MacroButton BtnAllUser1;
    public MacroButton BtnAllUser2;
    public MacroButton BtnAllUser3;
    public ToolStripSeparator BarGazouSeparator2;
    public MacroButton BtnEachUser1;
    public MacroButton BtnEachUser2;
    public MacroButton BtnEachUser3;
    public StatefulToolStrip BarTitle;
    public ToolStripSeparator BarBaseSeparator1;
    public MacroButton BtnRenkei;
    public MacroButton BtnUD;
    public MacroButton BtnLRRight;
    public MacroButton DebBtn;
    public TabControl TabCntMain;
    public TabPage TabMain;
    public SplitPanelControl PnlBaseMain;
    public TabPage TabSub;
    public SplitPanelControl PnlBaseSub;
    public MacroButton BtnLeftRightLeft;
    public TransactionPanel DPnlTxMessage;
    public MacroButton BtnTitle00;
    public TToolStripTextBox DebEdit;
    public TransactionPanel DPnlTrans;
    public Label LabelTrans0;
    public Label LabelTrans1;
    public Panel Pnl00Sita;
    public Splitter SpltrLeft;
    Splitter RightSplitter;
    public Panel PnlTop;
    public MacroMenuItem MenuExcel;
    public MacroMenuItem MenuOPRO;
    public MacroButton BtnTouroku00;
    public StatefulToolStrip BarDousa;
    public MacroButton BtnCancel00;
    protected Panel PnlNaviMeisai;
    protected Label LblUeTitle;
    public MacroButton BtnAdd00;
    public SingleButtonToolBar BarMode;
    public MacroButton BtnNew000;
    public MacroButton BtnModi000;
    public MacroButton BtnDel000;
    public MacroButton BtnMinusJitu000;
    public MacroButton BtnRedisplay;
    public TransactionPanel BatchPanel;
    MacroButton2 DisabledOnDeleteButton;
    RadioButton MultiplyRadio;
    protected BindingCheckBox CBxDelete;
    public MacroButton2 BtnDoHenkan00;
    RadioButton AssignRadio;
    public TTextBox EditKoumoku00;
    RadioButton AddRadio;
    Label Label25;
    Label valueLabel;
    public MacroButton BtnSeitenkai00;
    public MacroButton BtnGyakutenkai00;
    public MacroButton BtnKousei00;
    public TToolStripTextBox EditTree00;
    public SingleButtonToolBar BarTree;
    public SingleButtonToolBar BarMultiSelect; //(FYI)BaseForm内の多重選択バー
    public MacroButton BtnTuika00;
    public TToolStripTextBox EditMaster00;
    public MacroButton BtnCopy00;
    public MacroButton BtnDel00;
    public MacroButton BtnUDCode;
    public SplitPanelControl BasePnlCenter;
    public Panel BasePnlRight;
    public TextBoxWithLabel ECValue;
    public ToolStripSeparator BarBaseSeparator2;
    public SingleButtonToolBar BarNaviPnl;
    MacroButton2 naviButton;
    public MacroButton BtnKoNavi;
    public MacroButton BtnFukushaNavi;
    BindingCheckBox TextModeCheck;
    public TransactionPanel DPnlCale;
    public SingleButtonToolBar BarSeibanHyouji;
    public MacroButton BtnSeiban00;
    public MacroButton BtnSOrder00;
    public TToolStripTextBox EditBun00;
    public TToolStripTextBox EditEda00;
    public TToolStripComboBox CmbSeiban00;
    public TransactionPanel DPnl10Key;
    MacroButton2 clearKey;
    TTextBox keyInputBox;
    MacroButton2 backspaceKey;
    MacroButton2 keypadButton3;
    MacroButton2 keypadButton4;
    MacroButton2 keypadButton5;
    MacroButton2 keypadButton6;
    MacroButton2 keypadButton7;
    MacroButton2 keypadButton8;
    MacroButton2 keypadButton9;
    MacroButton2 keypadButton10;
    MacroButton2 keypadButton11;
    MacroButton2 keypadButton12;
    MacroButton2 keypadButton13;
    MacroButton2 keypadButton14;
    public MacroButton ReverseButton;
    public MacroButton BtnKos00;
    public MacroButton BtnOyas00;
    public MacroButton BtnPOrder00;
    public MacroButton BtnTreeSeib00;
    protected Panel SplitBase;
    MacroMenuItem subMenuItem1;
    MacroMenuItem subMenuItem2;
    MacroMenuItem subMenuItem3;
    MacroMenuItem maximizeButton;
    MacroMenuItem restoreButton;
    MacroMenuItem minimizeButton;
    MacroMenuItem deleteSettingsButton;
    protected MacroButton BtnSelectRecord;
    public MacroMenuItem MenuColorRequiredField;
    MacroMenuItem subMenuItem8;
    public MacroButton2 LblUeBtn;
    protected MacroDropDownButton BtnkoDrop;
    protected MacroMenuItem BtnKoTank;
    protected MacroMenuItem BtnDirect;
    protected MacroMenuItem BtnKoItem;
    Label valueCaptionLabel;
    Label LblTxMessage;
    public MonthCalendar Calendar;
    public TransactionPanel DPnlSort;
    protected Panel plSort;
    public TTextBox TextSort;
    MacroButton2 sortButton1;
    MacroButton2 sortButton2;
    public TTextBox TextSortField;
    Label sortLabel1;
    Label sortLabel2;
    MacroMenuItem DeleteToggle;
    public MacroButton BtnBoxSelect00;
    TransactionPanel boxPanel;
    MacroButton2 boxButton1;
    MacroButton2 boxButton2;
    MacroButton2 boxButton3;
    Label infoLabel;
    TTextBox boxTextBox;
    MacroButton2 boxButton4;
    RadioButtonGroup boxPicker;
    protected System.Windows.Forms.Timer TimerStarted;
    public Panel PnlShadow00;
    protected MacroMenuItem MenuCSV;
    protected MacroMenuItem MenuXML;
    protected MacroMenuItem MenuTabCSV;
    protected MacroMenuItem MenuTabXLS;
    protected MacroMenuItem MenuNippou;
    protected MacroMenuItem MenuDirectPrint;
    public MacroButton BtnAllselect;
    public ToolStripTextBox EditTreeBumo00;
    MacroButton termButton;
    public TToolStripTextBox EditPrtsYuukDateS00;
    ToolStripLabel periodLabel;
    public TToolStripTextBox EditPrtsYuukDateE00;
    ToolStripButton calendarButtonStart;
    ToolStripButton calendarButtonEnd;
    public MacroButton BtnSetTodayForYuukTerm00;
    public ToolStripTextBox EditTreeOpt00;

    public MacroButton BtnAlivePrtsOnly00;
    #endregion

    #region コンストラクタ
    public DataEntryForm() {
      FrmCnt = new AlneNix.ScreenLayoutOptions();

      InitializeComponent();
      SuspendLayout();
      var x = MainForm2.Instance;
    }
    #endregion

    #region セルの書式設定・解析
    /// <summary>
    ///  各Formの個別なOnCellFormatting のコールバック用
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public virtual void Call_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e) {

    }
    public virtual void On_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e) {
      
      if (TextExtensions.In((Form)this, TableViewForm.Frm) || TextExtensions.In((Form)this, LogViewForm.Frm) && ((OrderGrid)sender).Columns[e.ColumnIndex].DataPropertyName != "INPUTDATE") {
        return;
      }

      if (e.Value == null || AppGlobals.NowPrinting && e.FormattingApplied) {
        return;
      }

      DataHouseControl cc = ((OrderGrid)sender).OwnerDh;
      if (e.RowIndex >= cc.Grid.RowCount || !cc.Database.CurrentExist()) {
        return;
      }
      if ((object)cc != (object)ActiveDh) {
        if (cc.MeisaiPanel == null || !cc.MeisaiPanel.Visible) {
          if (!cc.Grid.Visible) {
            return;
          }
        }
      }
      string cd = ((OrderGrid)sender).Columns[e.ColumnIndex].DataPropertyName;
      if (TextExtensions.In(cd, "INPUTDATE")) {
        if (e.Value == null || e.Value.ToString() == "0") {
          return;
        }
      }
      if (!checkCellFormatting) {
        if (cc.Database.CurrentIndex != e.RowIndex || formatPending) {
          if (!cc.ForceCellFormatingFlg && !AppGlobals.TextReadWrite) {
            return;
          }
        }
      }
      int ce = cc.Database.CurrentIndex;
      string cf = "";
      try {
        cc.Database.CurrentIndex = cc.Grid.GetDtRowIndex(e.RowIndex);
        cf = UiMessages.ConvS(e.Value);
        if (cc.isTxTable || cc.IsUserForm) {  //コンボボックス表示項目〜
          TFieldTp cg = AppStartup.Teigi.GetField(cc.Database.tName, cd).Tp;
          int ch;
          cg = cc.SetTpFromList(cd, out ch, cg);
          DataGridViewColumn ci = cc.Grid.Columns[cd];
          AppStartup.Transactions.EachGetText(cc.Database, cg, cd, ref cf, ci);
        }
        e.Value = cf;
        e.FormattingApplied = true;
        Call_CellFormatting(sender, e);
      } finally {
        cc.Database.CurrentIndex = ce;
      }
    }
    /// <summary>
    /// CellParsingイベントの共通部分
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public virtual void On_CellParsing(Object sender, DataGridViewCellParsingEventArgs e) {

      try {
        if (TextExtensions.In((Form)this, TableViewForm.Frm) && !SystemSettings.CheckTableVw) {
          return;
        }
        Err.Begin("CellParsing");
        string cc = ((DataGridView)sender).Columns[e.ColumnIndex].DataPropertyName;
        DataHouseControl cd = ((OrderGrid)sender).OwnerDh;
        TFieldTp ce = AppStartup.Teigi.GetField(cd.Database.tName, cc).Tp;
        int cf;
        ce = cd.SetTpFromList(cc, out cf, ce);
        string cg = UiMessages.ConvS(e.Value);
        object ch = AppStartup.Transactions.EachSetText(cd.Database, ce, cc, cg);
        if (!(ch is string) || !(cg == UiMessages.ConvS(ch))) {
          e.Value = ch;
          e.ParsingApplied = true;
        }
        Err.End("CellParsing");
      } catch (Exception ex) {
        Err.Show("CellParsing", ex);
      }
    }
    #endregion
  }
}
