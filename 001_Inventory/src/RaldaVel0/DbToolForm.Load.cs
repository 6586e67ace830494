/*
 * Sets up and runs the main window of a database settings tool: it holds the form's controls,
 * keeps references to shared objects taken from AppGlobals, and configures everything when
 * InitializeForm runs. InitializeForm reads the configuration path, builds the window title from
 * the connection, and enables or disables tabs depending on whether the application and management
 * settings are ready. It also wires event handlers so that secondary connection and authentication
 * combos follow the main ones. For SQL Server data connections it reads the database collation,
 * the auto-update-statistics flag and the read-committed-snapshot flag, shows them, and can switch
 * the two flags with ALTER DATABASE. Combo item lists must be filled before the Load methods
 * select an index, and the current language must be set before its save handler is attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Inventory;
using AlneNix;

namespace RaldaVel0
{
	/// <summary>
	/// データベース設定ツールのメイン画面
	/// </summary>
	public partial class DbToolForm : Form
	{
		/// <summary>
		/// Status text kept by the form; nothing in this part reads or writes it.
		/// </summary>
		private string statusText;
		public FormUserSettings ServerSettings;
		public AlneNix.FuncPermissionManager Session;

		public Control MenuControl;

		#region インスタンスとその種類
		/// <summary>
		/// DBインスタンス
		/// </summary>
		public InventoryCalculator Database = AppGlobals.LL;
		/// <summary>
		/// These fields copy the references held in AppGlobals when the form is constructed. If
		/// AppGlobals is assigned new objects later, these fields keep the old ones.
		/// </summary>
		public ContStore CjmConnection = AppGlobals.CL;
		public AlneNix.SettingStore CjmReadConnection = AppGlobals.RLX;
		public AppUtilities Dialogs = AppGlobals.UL;
		public AlneNix.ServiceConfig ConfigFile = AppGlobals.FF;
		public AlneNix.AppSettings AppState = AppGlobals.NN;
		/// <summary>
		/// A BindingSource owned by this form instance, separate from the static TransTable.BSrc
		/// bound in InitializeForm.
		/// </summary>
		public BindingSource BSS = new BindingSource();

		TransTable DataAccess;
		DbConnectionSettings MdbConnection;
		DictionaryDataAccess ConnectionSettings;
		/// <summary>
		/// A calculator of its own, built with "MDB", that backs the translation-table access
		/// created in InitializeForm. It is kept apart from the main Database connection.
		/// </summary>
		private InventoryCalculator MdbDatabase = new InventoryCalculator("MDB");
		/// <summary>
		/// Two parallel lists of TxTable; what they hold comes from code in other parts of this
		/// class.
		/// </summary>
		private List<TxTable> ConnectionHistory = new List<TxTable>();
		private List<TxTable> ConnectionHistoryCopy = new List<TxTable>();
		private List<FieldDef> ColumnList = new List<FieldDef>();
		private FieldDef ColumnInfo = new FieldDef();
		private TxTable currentTable = new TxTable();
		private AlneNix.TDictRc dictRecord;
		#endregion

		#region フォーム内で使用頻度高いフィールド
		bool isInitialized;
		/// <summary>
		/// 画面タイトルに表示している接続先の説明。書式つき。
		/// </summary>
		string connectionDescription;
		bool isConfigured;

		/// <summary>
		/// Field initializers run before the constructor body, so these captions are fetched once
		/// at construction, before InitializeForm sets ServiceConfig.MyLanguage. A later language
		/// change does not refresh them.
		/// </summary>
		private string OracleCaption = MessageTranslator.TransMsg(35291);
		private string MssqlCaption = MessageTranslator.TransMsg(6453);
		private string MdbCaption = MessageTranslator.TransMsg(42290);
		private string ServerUserCaption = MessageTranslator.TransMsg(35359);
		private string PlainUserCaption = MessageTranslator.TransMsg(4128);
		private bool isDefaultLanguage = true;
		/// <summary>
		/// Two blank lines followed by two translated messages joined by CRLF, ready to be appended
		/// to other text.
		/// </summary>
		private string ReleaseNoteText = "\r\n\r\n" + MessageTranslator.TransMsg(38917) + "\r\n" + MessageTranslator.TransMsg(35712);
		#endregion

		#region コントロール
		private IContainer components;
		public TabControl TabContDB;
		public TabPage TabPageDbConn;
		public PanelHeader HeaderDbConn;
		private ToolStripButton DbConnSaveButton;
		private LabeledEditControl ServerNameBox;
		private LabeledEditControl ServerUserBox;
		private LabeledEditControl ServerPasswordBox;
		public LabeledEditControl EdtPassword;
		private LabeledEditControl DatabaseNameBox;
		private DbTypeComboBox DbTypeCombo;
		private DbTypeComboBox ConnTypeCombo;
		private Label DbConnHintLabel;
		private Label ServerLabel;
		private Panel DbConnPanel;
		private Label UserLabel;
		private Label PasswordLabel;
		private Label DatabaseLabel;
		private Label DbTypeLabel;
		public TabPage TabPageMngConn;
		private SettingCheckBox ManageConnCheck;
		private LabeledEditControl MngServerNameBox;
		private LabeledEditControl MngUserBox;
		private LabeledEditControl MngPasswordBox;
		private LabeledEditControl MngDatabaseBox;
		private LabeledEditControl MngSchemaBox;
		private DbTypeComboBox MngDbTypeCombo;
		private DbTypeComboBox MngConnTypeCombo;
		private TabPage MngConnTab;
		private SplitContainer MngSplitter;
		private TTextBoxLib MngScriptBox;
		private TTextBoxLib MngOutputBox;
		public PanelHeader HeaderVer;
		private ToolStripButton CreateTablesButton;
		private ToolStripLabel StatusLabel;
		private ToolStripButton CheckTablesButton;
		public TabPage TabPageFuku;
		public PanelHeader HeaderFuku;
		private ToolStripButton FukuSaveButton;
		private LabeledEditControl DbNameBox;
		private LabeledEditControl FukuUserBox;
		private LabeledEditControl FukuPasswordBox;
		private LabeledEditControl FukuDatabaseBox;
		private LabeledEditControl FukuSchemaBox;
		private DbTypeComboBox FukuDbTypeCombo;
		private DbTypeComboBox FukuConnTypeCombo;
		public TabPage TabPageFMRP;
		public PanelHeader HeaderFMRP;
		private ToolStripButton FmrpSaveButton;
		private LabeledEditControl ColumnBox;
		private LabeledEditControl FmrpUserBox;
		private LabeledEditControl FmrpPasswordBox;
		private LabeledEditControl FmrpDatabaseBox;
		private LabeledEditControl FmrpSchemaBox;
		private DbTypeComboBox FmrpDbTypeCombo;
		private DbTypeComboBox FmrpConnTypeCombo;
		private TabPage CreateTab;
		public PanelHeader HeaderCreate;
		private ToolStripButton CreateSaveButton;
		private DataGridView CreateGrid;
		private ToolStripButton CreateAddButton;
		private ToolStripButton CreateDeleteButton;
		private ToolStripSeparator CreateToolSeparator;
		private TabPage TabPageOptions;
		public PanelHeader HeaderTblSetting;
		private ToolStripButton KetaCalcButton;
		private ToolStripButton MojiKetaButton;
		private ToolStripButton DecimalPointButton;
		public SettingGrid Grid;
		private ToolStripSeparator MenuSeparator;
		private ToolStripButton CheckOtherButton;
		private Button BrowseConfigButton;
		private Label ConfigPathLabel;
		private TTextBoxLib ConfigPathBox;
		public PanelHeader HeaderMnge;
		private ToolStripButton MngeSaveButton;
		private ToolStripLabel MngeInfoLabel;
		private ToolStripButton MngeRunButton;
		private ToolStripButton CheckDecimalButton;
		private ToolStripButton MngeRefreshButton;
		private TabPage DictTab;
		public PanelHeader HeaderDict;
		private ToolStripButton DictSearchButton;
		private ToolStripTextBox DatabasePathBox;
		private ToolStripButton DictAddButton;
		private ToolStripButton DictEditButton;
		private ToolStripButton DictDeleteButton;
		private SplitContainer DictSplitter;
		private BindingNavigator DictNavigator;
		private ToolStripButton DictFirstButton;
		private ToolStripLabel DictPositionLabel;
		private ToolStripButton DictPrevButton;
		private ToolStripButton DictNextButton;
		private ToolStripButton DictLastButton;
		private ToolStripSeparator DictSeparator1;
		private ToolStripTextBox DictPageBox;
		private ToolStripSeparator DictSeparator2;
		private ToolStripButton DictSaveButton;
		private ToolStripButton DictCancelButton;
		private ToolStripSeparator DictSeparator3;
		private DataGridView DatabaseGrid;
		private BindingNavigator DictBottomNavigator;
		private ToolStripButton DictBottomFirstButton;
		private ToolStripLabel DictBottomPositionLabel;
		private ToolStripButton DictBottomPrevButton;
		private ToolStripButton DictBottomNextButton;
		private ToolStripButton DictBottomLastButton;
		private ToolStripSeparator DictBottomSeparator1;
		private ToolStripTextBox DictBottomPageBox;
		private ToolStripSeparator DictBottomSeparator2;
		private ToolStripButton DictBottomSaveButton;
		private ToolStripButton DictBottomCancelButton;
		private ToolStripSeparator DictBottomSeparator3;
		private DataGridView DictDetailGrid;
		private BindingSource DictBindingSource;
		private ToolStripDropDownButton DictMenuDropDown;
		private ToolStripMenuItem DictMenuItemImport;
		private ToolStripMenuItem DictMenuItemExport;
		private ToolStripMenuItem DictMenuItemCopy;
		private ToolStripMenuItem DictMenuItemPaste;
		private ToolStripButton FieldToolButton1;
		private ToolStripButton DebugButton;
		private ToolStripButton FieldToolButton2;
		private ToolStripButton FieldToolButton3;
		private ToolStripLabel FieldToolLabel;
		private DbTypeComboBox FieldTypeCombo;
		private ToolStripButton FieldToolButton4;
		private ToolStripMenuItem FieldMenuItem;
		private ToolStripButton LicenseButton;
		private TabPage FieldAddTab;
		private CheckedListBox FieldAddCheckList;
		private LabeledEditControl FieldAddNameBox;
		private RadioButtonGroup FieldAddTypeRadio;
		public PanelHeader HeaderFieldAdd;
		private ToolStripButton FieldAddSaveButton;
		private ToolStripLabel FieldAddInfoLabel;
		private ToolStripButton FieldAddRunButton;
		private LabeledEditControl FieldAddSizeBox;
		private TextBox FieldAddDefaultBox;
		private Label FieldAddDefaultLabel;
		private ToolStripLabel FieldAddStatusLabel;
		private TabPage FieldDelTab;
		private Label FieldDelNameLabel;
		private Label FieldDelTypeLabel;
		public PanelHeader HeaderFieldDel;
		private ToolStripButton FieldDelSaveButton;
		private ToolStripLabel FieldDelInfoLabel;
		private ToolStripButton FieldDelRunButton;
		private CheckedListBox FieldDelFieldList;
		private CheckedListBox FieldDelKeyList;
		private TextBox FieldDelNameBox;
		private TabPage ReCreateTab;
		private Label ReCreateInfoLabel;
		private CheckedListBox ReCreateTableList;
		public PanelHeader HeaderReCreate;
		private ToolStripButton ReCreateSaveButton;
		private ToolStripLabel ReCreateInfoTitle;
		private ToolStripButton ReCreateRunButton;
		private ToolStripLabel ReCreateStatusLabel;
		private ToolStripButton ReCreateStopButton;
		private ToolStripButton ReCreateRefreshButton;
		private ToolStripLabel ReCreateCountLabel;
		private ToolStripButton ReCreateLogButton;
		private Label ReCreateSourceLabel;
		private Label ReCreateTargetLabel;
		private ListBox ReCreateSourceList;
		private ListBox ReCreateTargetList;
		private ToolStripButton ReCreateSwapButton;
		private Label ReCreateNoteLabel;
		private ToolStripButton CheckAllButton;
		private ToolStripDropDownButton ReCreateDropDown;
		public ContextMenuStrip MenuMain;
		private Label ReCreateLabel1;
		private Label ReCreateLabel2;
		private Label ReCreateLabel3;
		private TabPage VersionTab;
		private Button VersionCheckButton;
		private Button VersionUpdateButton;
		private Label VersionLabel1;
		private Label VersionLabel2;
		private Label VersionLabel3;
		private Label VersionLabel4;
		private Button AutoStatsOnButton;
		private Button AutoStatsOffButton;
		private DbTypeComboBox AutoStatsCombo;
		private TextBox CollationWarningBox;
		private Button CollationFixButton;
		private GroupBox SnapshotGroup;
		private TextBox SnapshotInfoBox;
		private LabeledEditControl SnapshotServerBox;
		private Label SnapshotLabel;
		private Button SnapshotOnButton;
		private Label SnapshotStatusLabel;
		private Button SnapshotOffButton;
		private Button SnapshotApplyButton;
		private DbTypeComboBox SnapshotCombo;
		private TabControl OptionTabControl;
		private TabPage OptionTabPage1;
		private TabPage OptionTabPage2;
		private Label OptionLabel;
		private Button OptionButton;
		private SplitContainer OptionSplitter;
		#endregion

		/// <summary>
		/// InitializeComponent creates every control declared above. InitializeForm dereferences
		/// those controls, so it can only run after this constructor has finished.
		/// </summary>
		public DbToolForm()
		{
		    InitializeComponent();
		}

		#region メソッド
		/// <summary>
		/// 接続先の説明文字列を作成する
		/// </summary>
		private void BuildConnectionDescription()
		{
		    // Exactly one of three connection types sets the description. For any other type the
		    // field keeps its earlier value, which is null on the first call and then appears as
		    // nothing in the title. Example: with OracleType, Server "srv" and Schema "APP", the
		    // result is the message 35028 text, then "srv", then the message 40227 text, then
		    // "APP".
		    if (Database.DBConnType == AlneNix.TDBConnType.MSSQLType)
		    {
		        connectionDescription = MessageTranslator.TransMsg(28969) + AppGlobals.FF.DataConn.Database;
		        return;
		    }
		    if (Database.DBConnType == AlneNix.TDBConnType.OracleType)
		    {
		        connectionDescription = MessageTranslator.TransMsg(35028) + AppGlobals.FF.DataConn.Server + MessageTranslator.TransMsg(40227) + AppGlobals.FF.DataConn.Schema;
		        return;
		    }
		    if (Database.DBConnType == AlneNix.TDBConnType.OracleODPType)
		    {
		        // The ODP form is the only one that includes the server, the database and the
		        // schema.
		        connectionDescription = MessageTranslator.TransMsg(42298) + AppGlobals.FF.DataConn.Server + MessageTranslator.TransMsg(42299) + AppGlobals.FF.DataConn.Database + MessageTranslator.TransMsg(40227) + AppGlobals.FF.DataConn.Schema;
		    }
		}
		#endregion

		#region イベント
		/// <summary>
		/// Startup handler that prepares the whole form. It fixes the title prefix, locates the
		/// config file, loads settings, and enables tabs according to readiness. It then wires
		/// handlers, colours buttons, binds the translation grids, and reads SQL Server options.
		/// Several later steps depend on values set by earlier ones in this method.
		/// </summary>
		private void InitializeForm(object a, EventArgs b)
		{
		    // GetFields is called again on every pass. When Nandokuka_Lib is false, the first
		    // field already matches and the loop stops at once. Otherwise it searches for a field
		    // named DumFldForNandokuka.
		    for(int i = 0; i < GetType().GetFields(BindingFlags.Instance | BindingFlags.Public
		                                  | BindingFlags.NonPublic).Length; i++){
		        var o = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)[i];
		        if(!AlneNix.AppGlobals.Nandokuka_Lib || o.Name == "DumFldForNandokuka"){
		            AlneNix.AppGlobals.NotNandokukaStr = AlneNix.AppGlobals.cNotNandokuka;
		            break;
		        }
		    }
		    // If the loop set nothing, the prefix falls back to cPreRelease, so the title prefix
		    // is never left null here.
		    if(TextExtensions.isNull(AlneNix.AppGlobals.NotNandokukaStr)){
		        AlneNix.AppGlobals.NotNandokukaStr = AlneNix.AppGlobals.cPreRelease;
		    }
		    string _resPath;
		    // GetConfigDirectory returns a folder without a trailing backslash, or an empty value.
		    // Example: "C:\App\conf\x.cfg" gives "C:\App\conf\Tx41.Cfg", and "C:\x.cfg" gives
		    // "C:\Tx41.Cfg". With no usable folder the result is just "\Tx41.Cfg".
		    string sch_path2 = GetConfigDirectory(out _resPath) + "\\Tx41.Cfg";
		    ConfigPathBox.Text = sch_path2;
		    // Places the browse button 3 pixels to the right of the path box.
		    BrowseConfigButton.Left = ConfigPathBox.Left + ConfigPathBox.Width + 3;

		    // The path box must be filled first because its text is passed in here. The created
		    // instance is not stored.
		    new AlneNix.AppStartup(1, ConfigPathBox.Text);
		    
		    new LibraryLoader();
		    // The language is copied after LibraryLoader is created and before the title and other
		    // translated texts below are built.
		    AlneNix.ServiceConfig.MyLanguage = MessageTranslator.CfgLanguage;

		    // 接続先の説明を作成し、画面タイトルに表示する
		    BuildConnectionDescription();
		    // Title layout: prefix, then the designer's title, two spaces, the connection
		    // description, two spaces, and the executable's compile-date string.
		    this.Text = AlneNix.AppGlobals.NotNandokukaStr + this.Text + "  " + connectionDescription + "  " + Dialogs.GetExeCompileDateStr();

		    // Both readiness flags must be true to open licensing and permissions against the
		    // license database. Otherwise the else branch restricts which tabs are usable.
		    if(AppGlobals.NN.IsReady && AppState.IsReadyMnge){
		        // Config.cfg情報からセッションパラメータを取得し、
		        // 対象データベースに対してSetを行い、DBアクセスを可能とする
		        AlneNix.LicenseManager.MakeInstance(AlneNix.ApplicationRole.DBSetting, AlneNix.AppGlobals.HowConnect);
		        AppGlobals.FL.MakeFunctionList(
		            AlneNix.LicenseManager.ClientManager.LicenseDb,
		            AppGlobals.Teigi.Mnge.IsCreated
		        );
		        // This replaces the global permission manager. The Session field of this form is
		        // not touched here.
		        AppGlobals.RR = new AlneNix.FuncPermissionManager(AlneNix.LicenseManager.ClientManager.LicenseDb, false);
		        AppGlobals.PP.ResetSetAll();
		        Database.InitializeFldDefVal();
		    } else{
		        // TabPageDbConn is never disabled here. TabPageMngConn is enabled only while the
		        // management settings are not ready. CreateTab is left as it is when the
		        // management settings are ready and AppGlobals.CL is open, and every other tab is
		        // disabled.
		        foreach(TabPage tp in TabContDB.TabPages){
		            if(tp != TabPageDbConn){
		                if(tp == TabPageMngConn){
		                    tp.Enabled = !AppState.IsReadyMnge;
		                    continue;
		                }
		                if(tp != CreateTab || !(AppState.IsReadyMnge && AppGlobals.CL.IsOpened)){
		                    tp.Enabled = false;
		                }
		            }
		        }
		    }
		    // どういうわけか、TabContDbCtrl.TabPages.Add()すると、
		    // TabPage.Dockプロパティの設定が無効になる。。。
		    TabContDB.Anchor = AnchorStyles.None;
		    TabContDB.Dock = DockStyle.Fill;
		    // タイトル文字列のクリック処理を組み込む
		    HeaderDbConn.BtnTitle.Click += this.CloseOnClick;
		    HeaderMnge.BtnTitle.Click += this.CloseOnClick;
		    HeaderCreate.BtnTitle.Click += this.CloseOnClick;
		    HeaderVer.BtnTitle.Click += this.CloseOnClick;
		    HeaderFuku.BtnTitle.Click += this.CloseOnClick;
		    HeaderFMRP.BtnTitle.Click += this.CloseOnClick;
		    HeaderTblSetting.BtnTitle.Click += this.CloseOnClick;
		    HeaderDict.BtnTitle.Click += this.CloseOnClick;
		    HeaderFieldAdd.BtnTitle.Click += this.CloseOnClick;
		    HeaderFieldDel.BtnTitle.Click += this.CloseOnClick;
		    HeaderReCreate.BtnTitle.Click += this.CloseOnClick;
		    // タイトルバーのフォント色を緑系統にする
		    HeaderDbConn.BtnTitle.ForeColor = Color.Teal;
		    HeaderMnge.BtnTitle.ForeColor = Color.Teal;
		    HeaderCreate.BtnTitle.ForeColor = Color.Teal;
		    HeaderVer.BtnTitle.ForeColor = Color.Teal;
		    HeaderFuku.BtnTitle.ForeColor = Color.Teal;
		    HeaderFMRP.BtnTitle.ForeColor = Color.Teal;
		    HeaderTblSetting.BtnTitle.ForeColor = Color.Teal;
		    HeaderDict.BtnTitle.ForeColor = Color.Teal;
		    HeaderFieldAdd.BtnTitle.ForeColor = Color.Teal;
		    HeaderFieldDel.BtnTitle.ForeColor = Color.Teal;
		    HeaderReCreate.BtnTitle.ForeColor = Color.Teal;

		    // No.340-->
		    MngeSaveButton.Click += this.ApplyManageConnection;
		    CreateSaveButton.Click += this.OnRefreshTablesClick;
		    CreateSaveButton.ToolTipText = MessageTranslator.TransMsg(29138);
		    SetConn();
		    // The same four buttons get the bar colours when the application is ready and panel
		    // header colouring is on, and the menu colours in every other case.
		    if(AppState.IsReady && AppState.SetPanelHeaderColor){
		        CreateSaveButton.BackColor = AlneNix.AppGlobals.BarBtnColor;
		        CreateSaveButton.ForeColor = AlneNix.AppGlobals.BarFontColor;
		        CheckOtherButton.BackColor = AlneNix.AppGlobals.BarBtnColor;
		        CheckOtherButton.ForeColor = AlneNix.AppGlobals.BarFontColor;
		        ReCreateRunButton.BackColor = AlneNix.AppGlobals.BarBtnColor;
		        ReCreateRunButton.ForeColor = AlneNix.AppGlobals.BarFontColor;
		        ReCreateStopButton.BackColor = AlneNix.AppGlobals.BarBtnColor;
		        ReCreateStopButton.ForeColor = AlneNix.AppGlobals.BarFontColor;
		    } else{
		        CreateSaveButton.BackColor = AlneNix.AppGlobals.MenuBtnColor;
		        CreateSaveButton.ForeColor = AlneNix.AppGlobals.MenuBtnFontColor;
		        CheckOtherButton.BackColor = AlneNix.AppGlobals.MenuBtnColor;
		        CheckOtherButton.ForeColor = AlneNix.AppGlobals.MenuBtnFontColor;
		        ReCreateRunButton.BackColor = AlneNix.AppGlobals.MenuBtnColor;
		        ReCreateRunButton.ForeColor = AlneNix.AppGlobals.MenuBtnFontColor;
		        ReCreateStopButton.BackColor = AlneNix.AppGlobals.MenuBtnColor;
		        ReCreateStopButton.ForeColor = AlneNix.AppGlobals.MenuBtnFontColor;
		    }

		    // Both the Fuku and the FMRP server names start as the main server name, but only once
		    // the application settings are ready.
		    if(AppState.IsReady){
		        AppState.ServerFuku = ServerNameBox._StrVal;
		    }
		    if(AppState.IsReady){
		        AppState.ServerFMRP = ServerNameBox._StrVal;
		    }

		    if(AppState.IsReady){
		        // Copies the configured command timeout into the global used by other code.
		        AlneNix.AppGlobals.CommandTimeout = AppGlobals.NN.CommandTimeout;
		    }

		    // Clearing the check before the connection-type handlers are attached means a later
		    // run of OnConnectionTypeChanged keeps MngUserBox disabled until the user ticks it.
		    ManageConnCheck.Checked = false;

		    // Resets two grid flags, disables two check buttons, and copies two settings from
		    // AppState into globals.
		    Grid.Enter2Yoko = false;
		    Grid.HenkouMada = false;
		    CheckDecimalButton.Enabled = false;
		    CheckAllButton.Enabled = false;
		    AlneNix.AppGlobals.Maxb = AppState.Maxb;
		    AlneNix.AppGlobals.CalendarRange = AppState.CalendarRange;
		    DictAddButton.Image = Properties.Resources.Ten3;

		    // The translation grid and its navigator share one static BindingSource. Any other
		    // user of TransTable.BSrc sees the same current row.
		    DataAccess = new TransTable(MdbDatabase);
		    // The static BindingSource is replaced on every run, so a newer form instance takes
		    // over the binding from an older one. The bottom navigator and detail grid use
		    // DictBindingSource instead, which belongs to this instance.
		    TransTable.BSrc = new BindingSource();
		    DictNavigator.BindingSource = TransTable.BSrc;
		    DatabaseGrid.DataSource = TransTable.BSrc;
		    MdbConnection = new DbConnectionSettings();
		    MdbConnection.DBConnType = AlneNix.TDBConnType.MDBType;
		    DictBottomNavigator.BindingSource = DictBindingSource;
		    DictDetailGrid.DataSource = DictBindingSource;

		    // The debug button is shown only when IamTranslator is true.
		    DebugButton.Visible = IamTranslator;

		    //すべて使えるようにする
		    TabPageFMRP.Visible = true;
		    TabPageFuku.Visible = true;
		    TabPageMngConn.Visible = true;

		    // Both combos share one handler, which tells them apart by comparing the sender with
		    // ConnTypeCombo.ComboCbx0.
		    ConnTypeCombo.ComboCbx0.SelectedIndexChanged += this.OnConnectionTypeChanged;
		    MngConnTypeCombo.ComboCbx0.SelectedIndexChanged += this.OnConnectionTypeChanged;

		    // The FMRP, Fuku and management combos are disabled for user input. They change only
		    // when code copies the main combo's index into them.
		    FmrpConnTypeCombo.Enabled = false;
		    FukuConnTypeCombo.Enabled = false;
		    MngConnTypeCombo.Enabled = false;

		    // A change of the main authentication combo is copied to the FMRP, Fuku and management
		    // combos and stored on AppGlobals.NN.
		    DbTypeCombo.ComboCbx0.SelectedIndexChanged += this.SyncFmrpAuthSelection;
		    FmrpDbTypeCombo.Enabled = false;
		    FukuDbTypeCombo.Enabled = false;
		    MngDbTypeCombo.Enabled = false;

		    // この項目は決まっている
		    DbNameBox.Enabled = false;
		    ColumnBox.Enabled = false;

		    // 初期値設定
		    DbNameBox._StrVal = ServerNameBox._StrVal;
		    ColumnBox._StrVal = ServerNameBox._StrVal;

		    // These assignments happen after the handlers are attached, so a changed selection
		    // here already runs OnConnectionTypeChanged. All four connections are set to
		    // ReadCommitted when either the main or the read connection is Oracle.
		    if(Database.DBType == AlneNix.TDBType.OracleType || AppGlobals.RLX.DBType == AlneNix.TDBType.OracleType){
		        ConnTypeCombo.SelectedValue = Database.DBConnType;
		        MngConnTypeCombo.SelectedValue = AppGlobals.RLX.DBConnType;
		        Database.IsolationLvl = IsolationLevel.ReadCommitted;
		        CjmConnection.IsolationLvl = IsolationLevel.ReadCommitted;
		        AppGlobals.RLX.IsolationLvl = IsolationLevel.ReadCommitted;
		        AppGlobals.GL.IsolationLvl = IsolationLevel.ReadCommitted;	// Added by 2017/02/23(Thr)
		    }

		    // <--No.340
		    FieldTypeCombo.ComboCbx0.Items.AddRange(AlneNix.AppGlobals.LangStrList);
		    // The current language is set before the handler is attached. Otherwise this assignment
		    // would already save the config and show a message. A choice in the drop-down list runs
		    // it (Mono raises no TextChanged for a choice there).
		    FieldTypeCombo._StrVal = MessageTranslator.ReadLanguage;
		    FieldTypeCombo.ComboCbx0.SelectedIndexChanged += this.SaveLanguageSettings;
		    // DropDownList blocks typed text, so only an entry from LangStrList can be chosen.
		    FieldTypeCombo.ComboCbx0.DropDownStyle = ComboBoxStyle.DropDownList;
		    FieldAddTypeRadio.SetRButton();

		    // The collation controls are hidden first, so they stay hidden unless
		    // CheckCaseInsensitiveCollation finds a case-insensitive SQL Server collation.
		    SnapshotServerBox.Enabled = false;
		    CollationFixButton.Visible = false;
		    CollationWarningBox.Visible = false;
		    CheckCaseInsensitiveCollation();
		    StaticLoader.MainLibrary.SetWidth(DictSplitter);

		    // 自動統計情報の更新設定 Added by 2014/12/18(Thr)-->
		    AutoStatsCombo.ComboCbx0.Items.Clear();
		    AutoStatsCombo.ComboCbx0.Items.Add("ON");
		    AutoStatsCombo.ComboCbx0.Items.Add("OFF");

		    LoadAutoUpdateStatsSetting();
		    SnapshotInfoBox.Text += "\r\n" + MessageTranslator.TransMsg(43018);
		    // <-- Added by 2014/12/18(Thr)

		    // 読み取り時のスナップショット設定 Added by 2016/12/07(Wed) -->
		    SnapshotCombo.ComboCbx0.Items.Clear();
		    SnapshotCombo.ComboCbx0.Items.Add("ON");
		    SnapshotCombo.ComboCbx0.Items.Add("OFF");

		    LoadReadCommittedSnapshotSetting();
		    SnapshotCombo.Visible = false;
		    SnapshotApplyButton.Visible = false;
		    OptionSplitter.SplitterDistance = 10;
		    SnapshotStatusLabel.Text =
		      MessageTranslator.TransMsg(46342)
		    + MessageTranslator.TransMsg(46343)
		    + MessageTranslator.TransMsg(46344)
		    ;
		    // <-- Added by 2016/12/07(Wed)
		}
		
		/// <summary>
		/// Marks the license button as checked.
		/// </summary>
		private void SelectDefaultOption(object c, EventArgs d)
		{
		    LicenseButton.Checked = true;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// For SQL Server only, reads the database collation and shows either the
		/// case-insensitivity warning with its fix button or the plain hint label. It returns
		/// quietly when the database, its connection object, its info or its password is null.
		/// </summary>
		private void CheckCaseInsensitiveCollation()
		{
		    if (Database == null || Database.OOPdce == null || Database.Info == null || Database.Info.Password == null) return;
		    if (ConfigFile.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		    {
		        try
		        {
		            DataTable dt = new DataTable();
		            // The stored connection string is extended with the password from
		            // Database.Info before it is used. SqlDataAdapter.Fill opens and closes the
		            // connection itself.
		            SqlConnection cfg_path = new SqlConnection(Database.OOPdce.ConnectionString + ";PASSWORD=" + Database.Info.Password);
		            SqlDataAdapter da = new SqlDataAdapter("Select DATABASEPROPERTYEX(" + Database.MojiIns(ConfigFile.DataConn.Database) + ",'collation')", cfg_path);
		            da.Fill(dt);
		            // SQL Server collation names mark case-insensitive collations with "_CI_".
		            // Example: "Japanese_CI_AS" shows the warning, and "Japanese_CS_AS" shows the
		            // hint. A missing database gives NULL, which converts to "" and takes the hint
		            // branch.
		            if (dt.Rows[0][0].ToString().Contains("_CI_"))
		            {
		                CollationFixButton.Visible = true;
		                CollationWarningBox.Visible = true;
		                DbConnHintLabel.Visible = false;

		                string mssql_warning = "\r\n" + MessageTranslator.TransMsg(38580);
		                CollationWarningBox.Text = ConfigFile.DataConn.Database + MessageTranslator.TransMsg(38581) + "\r\n" + MessageTranslator.TransMsg(38582) + mssql_warning;
		            }
		            else
		            {
		                CollationFixButton.Visible = false;
		                CollationWarningBox.Visible = false;
		                // The outer check has already limited this code to MSSQLType, so this case
		                // is the one that runs.
		                switch (ConfigFile.DataConn.DBConnType)
		                {
		                    case AlneNix.TDBConnType.MSSQLType:
		                        DbConnHintLabel.Visible = true;
		                        DbConnHintLabel.Text = ConfigFile.DataConn.Database + MessageTranslator.TransMsg(38583);
		                        break;
		                }
		            }
		        }
		        catch (Exception ex)
		        {
		            // Any failure, whether connecting, querying or reading row 0, is reported in a
		            // message box with the exception text, and the controls keep their earlier
		            // state.
		            Dialogs.MsgBox(MessageTranslator.TransMsg(38584) + "\r\n" + ex.Message);
		        }
		    }
		}
		
		/// <summary>
		/// 自動統計情報の状態を取得する  Added by 2014/12/20(Sat)
		/// </summary>
		private void LoadAutoUpdateStatsSetting()
		{
		    // The snapshot group is hidden first and shown again only for SQL Server, so non-SQL
		    // Server connections never see it.
		    SnapshotGroup.Visible = false;
		    if (Database == null || Database.OOPdce == null || Database.Info == null || Database.Info.Password == null) return;
		    if (ConfigFile.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		    {
		        SnapshotGroup.Visible = true;
		        int flg = Database.GetInt("Select is_auto_update_stats_on from sys.databases where name=" + Database.MojiIns(ConfigFile.DataConn.Database));
		        // sys.databases stores the flag as 1 or 0. Any value other than 1 selects OFF
		        // (index 1).
		        if (flg == 1)
		        {
		            AutoStatsCombo.SelectedIndex = 0;
		        }
		        else
		        {
		            AutoStatsCombo.SelectedIndex = 1;
		        }
		    }
		}
		
		/// <summary>
		/// Applies the ON/OFF choice to the configured SQL Server database. It shows the end
		/// message on success and a generic failure message on any exception, and the exception
		/// details are not shown.
		/// </summary>
		private void ApplyAutoUpdateStats(object e, EventArgs f)
		{
		    if (Database == null || Database.OOPdce == null || Database.Info == null || Database.Info.Password == null) return;
		    if (ConfigFile.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		    {
		        string str;
		        // Index 0 maps to ON. Every other index, including -1 when nothing is selected,
		        // maps to OFF.
		        if (AutoStatsCombo.SelectedIndex == 0)
		        {
		            str = "ON";
		        }
		        else
		        {
		            str = "OFF";
		        }
		        try
		        {
		            // T-SQL escapes a closing bracket inside a bracketed name by doubling it.
		            // Example: a database named "ab]c" becomes "[ab]]c]".
		            Database.ExeSQLNoCheck(
		                "Alter Database ["
		                + ConfigFile.DataConn.Database.Replace("]", "]]")
		                + "] set AUTO_UPDATE_STATISTICS " + str
		            );
		            Dialogs.MsgEnd();
		        }
		        catch (Exception)
		        {
		            Dialogs.MsgBox(MessageTranslator.TransMsg(43019));
		        }
		    }
		}
		
		/// <summary>
		/// コミット済み読み取りでのスナップショット利用の状態を取得する Added by 2016/12/07(Wed)
		/// </summary>
		private void LoadReadCommittedSnapshotSetting()
		{
		    // Uses the same visibility rule and ON/OFF index mapping as
		    // LoadAutoUpdateStatsSetting, but reads is_read_committed_snapshot_on.
		    SnapshotGroup.Visible = false;
		    if (Database == null || Database.OOPdce == null || Database.Info == null || Database.Info.Password == null) return;
		    if (ConfigFile.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		    {
		        SnapshotGroup.Visible = true;
		        int flg = Database.GetInt("Select is_read_committed_snapshot_on from sys.databases where name=" + Database.MojiIns(ConfigFile.DataConn.Database));
		        if (flg == 1)
		        {
		            SnapshotCombo.SelectedIndex = 0;
		        }
		        else
		        {
		            SnapshotCombo.SelectedIndex = 1;
		        }
		    }
		}
		
		/// <summary>
		/// Uses the same mapping and bracket quoting as ApplyAutoUpdateStats. SQL Server needs no
		/// other active connections to the database to change READ_COMMITTED_SNAPSHOT, so this can
		/// fail or wait while others are connected.
		/// </summary>
		private void ApplyReadCommittedSnapshot(object g, EventArgs h)
		{
		    if (Database == null || Database.OOPdce == null || Database.Info == null || Database.Info.Password == null) return;
		    if (ConfigFile.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		    {
		        string str;
		        if (SnapshotCombo.SelectedIndex == 0)
		        {
		            str = "ON";
		        }
		        else
		        {
		            str = "OFF";
		        }
		        try
		        {
		            Database.ExeSQLNoCheck(
		                "Alter Database ["
		                + ConfigFile.DataConn.Database.Replace("]", "]]")
		                + "] set READ_COMMITTED_SNAPSHOT " + str
		            );
		            Dialogs.MsgEnd();
		        }
		        catch (Exception)
		        {
		            Dialogs.MsgBox(MessageTranslator.TransMsg(46334));
		        }
		    }
		}
		#endregion

		#region イベント Added by 2018/01/26(Fri)
		/// <summary>
		/// Runs when a language is picked. The language is stored without asking when the path box
		/// differs from the config file path. Otherwise the user is asked only if the picked
		/// language differs from the current one.
		/// </summary>
		private void SaveLanguageSettings(object i, EventArgs j)
		{
		    string sFileName = ConfigPathBox.Text;
		    bool isConfigPathChanged = ConfigFile.ConfigFilePath != sFileName;
		    // The path from the box is assigned before the prompt, so the prompt and the save
		    // below use the new path.
		    ConfigFile.ConfigFilePath = sFileName;
		    // 連続して同じ言語を設定しようとした場合には質問しないようにする。
		    if (isConfigPathChanged || (AlneNix.ServiceConfig.MyLanguage != FieldTypeCombo._StrVal && AppGlobals.UL.MsgDlg(MessageTranslator.TransMsg(36126) + AlneNix.ServiceConfig.GetConfigPath() + ")"))){
		        AlneNix.ServiceConfig.MyLanguage = FieldTypeCombo._StrVal;
		    }
		    // The config is saved and the message shown even when the user declines. In that case
		    // the file keeps the previous language.
		    ConfigFile.Save();
		    Dialogs.MsgBox(MessageTranslator.TransMsg(35290));
		}
		#endregion
		
		#region イベント Added by 2016/10/03(Mon)
		/// <summary>
		/// Copies the main authentication index to the FMRP, Fuku and management combos. Only FMRP
		/// and Fuku also get their authentication stored on AppGlobals.NN, converted from the main
		/// combo's text.
		/// </summary>
		private void SyncFmrpAuthSelection(object k, EventArgs l)
		{
		    FmrpDbTypeCombo.SelectedIndex = DbTypeCombo.SelectedIndex;
		    AppGlobals.NN.DBAuthFMRP = AppGlobals.CL.StrToTDBAuth(DbTypeCombo._StrVal);
		    FukuDbTypeCombo.SelectedIndex = DbTypeCombo.SelectedIndex;
		    AppGlobals.NN.DBAuthFuku = AppGlobals.CL.StrToTDBAuth(DbTypeCombo._StrVal);
		    MngDbTypeCombo.SelectedIndex = DbTypeCombo.SelectedIndex;
		}
		#endregion
		
		#region イベント Added by 2016/06/16(Thu)
		private void OnConnectionTypeChanged(object m, EventArgs n)
		{
		    // Validate commits any pending edit in the focused control before the combos are read.
		    this.Validate();
		    if (m == ConnTypeCombo.ComboCbx0)
		    {
		        // IsCI is true only for MSSQLType and OracleODPType. Only then are the three user
		        // boxes enabled and shown.
		        bool IsCI = TextExtensions.In((AlneNix.TDBConnType)ConnTypeCombo.ComboCbx0.SelectedValue, new object[] { AlneNix.TDBConnType.MSSQLType, AlneNix.TDBConnType.OracleODPType });
		        ServerUserBox.Enabled = IsCI;
		        ServerUserBox.TextHidden = !IsCI;
		        FukuUserBox.Enabled = IsCI;
		        FukuUserBox.TextHidden = !IsCI;
		        FmrpUserBox.Enabled = IsCI;
		        FmrpUserBox.TextHidden = !IsCI;
		        string cap;
		        // The captions depend on the connection type saved in ConfigFile.DataConn, not on
		        // the value just selected. They change only after the configuration is updated.
		        if (ConfigFile.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		        {
		            cap = MssqlCaption;
		        }
		        else if (ConfigFile.DataConn.DBConnType == AlneNix.TDBConnType.OracleType)
		        {
		            cap = OracleCaption;
		        }
		        else
		        {
		            cap = MdbCaption;
		        }
		        ServerNameBox._Caption = cap;
		        DbNameBox._Caption = cap;
		        ColumnBox._Caption = cap;

		        if (ConfigFile.DataConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		        {
		            cap = PlainUserCaption;
		        }
		        else
		        {
		            cap = ServerUserCaption;
		        }
		        ServerUserBox._Caption = cap;
		        FukuUserBox._Caption = cap;
		        FmrpUserBox._Caption = cap;

		        // The FMRP and Fuku connection types follow the main combo by index, so all three
		        // combos must hold their items in the same order.
		        FmrpConnTypeCombo.SelectedIndex = ConnTypeCombo.SelectedIndex;
		        FukuConnTypeCombo.SelectedIndex = ConnTypeCombo.SelectedIndex;
		    }
		    else
		    {
		        // This branch handles the management combo. The user box needs both IsCI and the
		        // ManageConnCheck tick, so it stays disabled while the check is cleared.
		        bool IsCI = TextExtensions.In((AlneNix.TDBConnType)MngConnTypeCombo.ComboCbx0.SelectedValue, new object[] { AlneNix.TDBConnType.MSSQLType, AlneNix.TDBConnType.OracleODPType });
		        CtrlManageSettingEnable();
		        MngUserBox.Enabled = IsCI && ManageConnCheck.Checked;
		        MngUserBox.TextHidden = !IsCI;
		        string cap2;
		        if (ConfigFile.MngeConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		        {
		            cap2 = MssqlCaption;
		        }
		        else if (ConfigFile.MngeConn.DBConnType == AlneNix.TDBConnType.OracleType)
		        {
		            cap2 = OracleCaption;
		        }
		        else
		        {
		            cap2 = OracleCaption;
		        }
		        MngServerNameBox._Caption = cap2;
		        if (ConfigFile.MngeConn.DBConnType == AlneNix.TDBConnType.MSSQLType)
		        {
		            cap2 = PlainUserCaption;
		        }
		        else
		        {
		            cap2 = ServerUserCaption;
		        }
		        MngUserBox._Caption = cap2;
		    }
		}
		#endregion

		#region メソッド
		/// <summary>
		/// _resPath always receives the full config file path. The return value is that file's
		/// folder without a trailing backslash. It is "" when the folder does not exist, and the
		/// path unchanged when TextExtensions.isNotNull rejects it.
		/// </summary>
		private string GetConfigDirectory(out string _resPath)
		{
		    _resPath = AppGlobals.FF.ConfigFilePath;
		    var path = _resPath;
		    if (TextExtensions.isNotNull(path)) {
		        path = Path.GetDirectoryName(path);
		        if(Directory.Exists(path)){
		            // Only a root folder such as "C:\" keeps a trailing backslash after
		            // GetDirectoryName. Removing it stops a doubled backslash when "\Tx41.Cfg" is
		            // appended.
		            path = System.Text.RegularExpressions.Regex.Replace(path, @"\\$", "", System.Text.RegularExpressions.RegexOptions.Singleline);
		            return path;
		        }else{
		            path = "";
		        }
		    }
		    return path;
		}
		#endregion

		#region イベントインプリメンテーションの宣言 Added by 2014/11/21(Fri)-->
		/// <summary>
		/// タイトルボタンがクリックされたら画面を閉じる。
		/// </summary>
		private void CloseOnClick(object p, EventArgs q)
		{
		    // Attached to every panel title button in InitializeForm.
		    this.Close();
		}
		#endregion <-- No.267

		#region 更新ボタンの中で使用しているフィールド
		/// <summary>
		/// These fields are filled by code in other parts of this class. The two message texts are
		/// fetched at construction, like the captions above.
		/// </summary>
		private List<DbToolForm.TableCheckItem> FieldItemList = new List<DbToolForm.TableCheckItem>();

		private SortedList<string, string> SettingsSortedList = new SortedList<string, string>();

		private string DbTypeText = MessageTranslator.TransMsg(29159);

		private string DbDescriptionText = MessageTranslator.TransMsg(44463);

		private string changeUser = "";
		#endregion
	}
}
