/*
 * Builds and wires the main menu form. The constructor picks the system font and rescales the
 * controls. OnLoadInit then does the rest of the setup in order: it checks for tables that were
 * never created, writes notices to the board, builds the title and header text, restores the saved
 * tab and window position, and sets the clock. After that it binds each menu button to a FuncItem
 * and hides those the session gives no right to, builds the navigation tree, and adds the user's
 * own buttons. Most of this reads shared objects that the fields take from AppStartup when the
 * form is built. OnShownAutoTask runs a startup script after the form appears, and it closes the
 * form if setting the clock failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
using LicenseManager = AlneNix.LicenseManager;

namespace OrderEntry
{
    public partial class MainForm6 : DockContent
    {
        //==============================================================

        #region 変数

        bool isInitializing = true;
        string branch = Application.ExecutablePath;  //プログラム名が入る。
        /// <summary>
        /// These fields read the shared AppStartup and SharedState objects once, when the form is
        /// built; if those members are reassigned later, the fields keep the earlier references.
        /// </summary>
        InventoryCalculator database = AppStartup.LedgerDb;
        ContStore boardStore = AppStartup.ClientDb;
        AppUtilities messageService = AppStartup.Ui;
        FormManager formManager = SharedState.Vocabulary;

        /// <summary>
        /// Config is the same object as AppStartup.Network, so the load code's checks on
        /// Config.IsReady and AppStartup.Network.IsReady read the same settings.
        /// </summary>
        public global::AlneNix.AppSettings Config = AppStartup.Network;
        ConfigManager funcHaveStore = AppStartup.Pipeline;
        public FunctionCatalog Commands = AppStartup.FileLib;
        /// <summary>
        /// OnLoadInit leaves this timer disabled with a 30-second interval and HandleShutDown on
        /// Tick; nothing in this file enables it.
        /// </summary>
        Timer autoCloseTimer = new Timer();
        /// <summary>
        /// OnLoadInit sets this up like autoCloseTimer, but with a 10-second interval and
        /// ForceShutDown on Tick; it starts disabled.
        /// </summary>
        public Timer TmDblLogInClose = new Timer();
        public Color ColorAutoTask = AppGlobals.BGray3;             //色

        JournalLogger autoLog = AppStartup.Log;
        ColorDialog colorDialog = new ColorDialog();           //色選択
        /// <summary>
        /// This list is filled only when AppGlobals.TranIntfSenyou is set, with three "/TK="
        /// entries built from upper-cased ETeikForm constants.
        /// </summary>
        public List<string> CanTaskList = new List<string>();
        /// <summary>
        /// This is the SECTION key for the saved OpenTabNum and FormPos settings, and in upper case
        /// for the button query in LoadTabButtons; AddMenuButton writes 'TXMENU' literally, so
        /// renaming this value does not reach that query.
        /// </summary>
        public string cThisName = "TxMenu";
        /// <summary>
        /// MakeTV leaves these functions out of the tree unless DevelopMode is on; OnLoadInit fills
        /// the list before it calls StartMakeTV.
        /// </summary>
        public List<FuncItem> MikanFuncList = new List<FuncItem>();
        bool isFirstLoad = true;
        string pendingText = "";

        #endregion

        public MainForm6()
        {
            InitializeComponent();

            //フォント設定
            string fontName = "";
            // Only Chinese and ChiTrad have a default font; any other language leaves the name
            // empty.
            switch (Config.MyLanguage)
            {
                case "Chinese":
                    fontName = "SimSun";
                    break;
                case "ChiTrad":
                    fontName = "MingLiU";
                    break;
            }

            // A font name set in the configuration overrides the default chosen by language.
            if (Config.FontNameSys.isNotNull())
            {
                fontName = Config.FontNameSys;
            }
            // This is assigned even when empty, and the check below reads the stored value.
            AppGlobals.FontNameSys = fontName;
            // Controls are rescaled only if a size above 1 is configured or a font name is set;
            // sizes of 1 or less keep the current AppGlobals sizes.
            if (Config.FontSizeSys > 1 || Config.FontSizeData > 1 || AppGlobals.FontNameSys.isNotNull())
            {
                if (Config.FontSizeSys > 1)
                {
                    // The ratio is taken against a base size of 9, so a configured size of 18
                    // gives a ratio of 2.
                    AppGlobals.FontSizeRatioSys = Config.FontSizeSys / 9;
                    AppGlobals.FontSizeSys = (float)Config.FontSizeSys;
                }
                if (Config.FontSizeData > 1)
                {
                    AppGlobals.FontSizeRatioData = Config.FontSizeData / 9;
                    AppGlobals.FontSizeData = (float)Config.FontSizeData;
                }
                //フォント名はこれの前で設定しておくこと
                formManager.SetFontSizeAll(this, AppGlobals.FontSizeSys, AppGlobals.FontSizeData);
            }
        }

        /// <summary>
        /// Allows one window per function: an open form whose Name equals fnc.Name is brought
        /// forward and activated, and no new form is made.
        /// </summary>
        public void UserFormShow(FuncItem fnc)
        {
            UserFormDynamic userForm;
            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm.Name == fnc.Name)
                {
                    openForm.BringToFront();
                    openForm.Activate();
                    return;
                }
            }
            // The new form takes fnc.Name as its name, which is what the search above matches on a
            // later call.
            userForm = new UserFormDynamic(fnc.Name);
            userForm.ThisFunc = fnc;
            // In float style the form opens as its own window; in dock style it opens as a
            // document tab in MainForm2's dock panel.
            switch (AppGlobals.ViewStyle)
            {
                case AppGlobals.TViewStyle.FloatStyle:
                    userForm.Show();
                    break;
                case AppGlobals.TViewStyle.DockStyle:
                    userForm.Show(MainForm2.Instance.dockPanel1, DockState.Document);
                    break;
            }
            ((Control)userForm).BringToFront();
            userForm.Activate();
        }

        /// <summary>
        /// Binds a FuncItem to each menu button and then hides or removes the buttons the current
        /// session has no right to; OnLoadInit calls it after isInitializing is cleared.
        /// </summary>
        public void SetFuncs()
        {
            BtnTeikei._Func = Commands.fcN_Teikei;
            BtnPlan._Func = Commands.fcN_Plan;
            BtnMate._Func = Commands.fcN_Mate;
            BtnAct._Func = Commands.fcN_Act;
            BtnSales._Func = Commands.fcN_Sales;
            BtnShukka._Func = Commands.fcN_Shukka;
            BtnSrvc._Func = Commands.fcN_Srvc;
            BtnCost._Func = Commands.fcN_Cost;
            BtnMaster._Func = Commands.fcN_Master;
            BtnKanriD._Func = Commands.fcN_KanriD;
            ToggleButton._Func = Commands.fcN_Ment;
            BtnMentLog._Func = Commands.fcMentLog;
            BtnDashBoard._Func = Commands.fcDashBoard;
            BtnEUser._Func = Commands.fcS_User;
            BtnESys._Func = Commands.fcS_Sys;
            BtnEDatabase._Func = Commands.fcDatabase;
            // These three buttons all get fcRoot, so the loop below checks them against fcRoot's
            // right; their own level functions are checked at the end.
            BtnEGym._Func = Commands.fcRoot;
            BtnEPrv._Func = Commands.fcRoot;
            BtnAllLevel._Func = Commands.fcRoot;
            ReloadButton._Func = Commands.fcN_UserForm;

            // Only MenuButton controls are checked, and a right of 0 hides the button but leaves
            // it in the tab.
            foreach (Control ctl in tabMain.Controls)
            {
                MenuButton menuBtn = ctl as MenuButton;
                if (menuBtn != null && (int)AppStartup.Sessions.MyKengen(menuBtn._Func) == 0)
                {
                    menuBtn.Visible = false;
                }
            }
            foreach (Control ctl in tabEnv.Controls)
            {
                MenuButton menuBtn = ctl as MenuButton;
                if (menuBtn != null && (int)AppStartup.Sessions.MyKengen(menuBtn._Func) == 0)
                {
                    menuBtn.Visible = false;
                }
            }

            // These three checks remove the level buttons from tabEnv outright, based on their own
            // level-setting functions and not on the fcRoot bound above.
            if ((int)AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcAllLevelSettei) == 0)
            {
                BtnAllLevel.Visible = false;
                tabEnv.Controls.Remove(BtnAllLevel);
            }
            if ((int)AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcGrpLevelSettei) == 0)
            {
                BtnEGym.Visible = false;
                tabEnv.Controls.Remove(BtnEGym);
            }
            if ((int)AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcPrvLevelSettei) == 0)
            {
                BtnEPrv.Visible = false;
                tabEnv.Controls.Remove(BtnEPrv);
            }
        }

        private void OnLoadInit(object sender, EventArgs e)
        {
            try
            {
                string missingTables = "";
                // Collects one line for each table that is not of a Mikan kind and has not been
                // created, showing its caption and then its name in brackets.
                foreach (TxTable table in AppStartup.Teigi.Tables)
                {
                    if (table.TableKind.NotIn(new object[] {TTableKind.MikanLog,
                           TTableKind.MikanMst,
                           TTableKind.MikanTran,
                           TTableKind.MikanView}) && !(table.IsCreated))
                    {
                        missingTables = missingTables + MessageTranslator.TransMsg(28257) + table.TableCaption + "(" + table.TableName + ")\r\n";
                    }
                }
                // The warning appears only if at least one table was missing.
                if (missingTables.isNotNull())
                {
                    messageService.MsgS(MessageTranslator.TransMsg(41332) + "\r\n" + MessageTranslator.TransMsg(41333) + "\r\n" + missingTables);
                }

                // When RegistryKigen is set, a red 120x70 label is added to tabMain showing the
                // first ten characters of its text form.
                if (AppGlobals.RegistryKigen.isNotNull())
                {
                    string expiry = AppGlobals.RegistryKigen.ToString().Substr(0, 10);
                    this.InfoLabel = new Label();
                    this.InfoLabel.Text = MessageTranslator.TransMsg(33972) + expiry + "\r\n" + MessageTranslator.TransMsg(33973) + MessageTranslator.TransMsg(33974);

                    InfoLabel.Font = this.BtnTeikei.Font;
                    InfoLabel.BackColor = Color.Red;
                    InfoLabel.ForeColor = Color.Black;

                    InfoLabel.Size = new System.Drawing.Size(120, 70);
                    InfoLabel.TextAlign = ContentAlignment.MiddleCenter;
                    InfoLabel.AutoSize = false;

                    this.tabMain.Controls.Add(InfoLabel);
                }

                // Terminal functions are turned on only outside Normal system mode and only when
                // ActTrml is set.
                if (AppGlobals.SystemMode.NotIn(new object[] { TSystemMode.Normal }) && (Config.ActTrml))
                {
                    AppStartup.Sessions.SetTrmlFunc();
                }
                AppGlobals.DevelopingDelv = Config.DevelopMode;
                // Manual mode empties both markers; the title prefix below then adds nothing, and
                // the red pre-release tab drawing cannot turn on, because it needs cPreRelease to
                // be non-empty.
                if (Config.ManualMode)
                {
                    AppGlobals.cPreRelease = "";
                    AppGlobals.NotNandokukaStr = "";
                }
                MikanFuncList.Add(Commands.fcAKens);
                MikanFuncList.Add(Commands.fcQSaiB);
                MikanFuncList.Add(Commands.fcWriteLogAllOpe);
                // Development mode shows the refresh and help buttons and lets the tab headers
                // wrap onto several rows.
                this.RefreshButton.Visible = Config.DevelopMode;
                this.HelpButton.Visible = Config.DevelopMode;
                this.tabC.Multiline = Config.DevelopMode;
                AppGlobals.DevelopMode = Config.DevelopMode;
                AppGlobals.NoTransForDebug = Config.NoTransForDebug;
                // The red header shows that translation is switched off for debugging.
                if (AppGlobals.NoTransForDebug)
                {
                    pnlHeader.BackColor = Color.Red;
                }

                PendingCount = EdtDate.Height;

                this.MaximizeBox = false;
                // The board text comes from boardStore under this form's Name and the entry
                // "Board".
                this.EditBoard.Text = boardStore.GetTxt(this.Name, "Board", "NONE", "", AppGlobals.AttribType.pub);

                // When the license check returns true, it writes the expiry into
                // AppGlobals.HkeySiyouKigen, and a notice with the first ten characters of that
                // value is placed in Tag and put before the board text in red.
                if (LicenseClient.IsSiyouKigenTuutiKikan_Static(LicenseManager.ServerManager.LicenseDb, DateTime.Today, out AppGlobals.HkeySiyouKigen))
                {
                    this.EditBoard.Tag = MessageTranslator.TransMsg(39341) + "\r\n" + MessageTranslator.TransMsg(39342) + AppGlobals.HkeySiyouKigen.ToString().Substr(0, 10) + "\r\n\r\n";
                    this.EditBoard.Text = this.EditBoard.Tag.ToString() + this.EditBoard.Text;
                    this.EditBoard.ForeColor = Color.Red;
                }

                // When TanaStartDate is set, the stored BoardTana text is appended to Tag, all of
                // Tag is put before the current board text, and the board is made visible.
                if (Config.TanaStartDate.isNotNull())
                {
                    this.EditBoard.Tag += boardStore.GetTxt(this.Name, "BoardTana", "NONE", "", AppGlobals.AttribType.pub) + "\r\n\r\n";
                    this.EditBoard.Text = this.EditBoard.Tag.ToString() + this.EditBoard.Text;
                    this.EditBoard.ForeColor = Color.Red;
                    this.EditBoard.Visible = true;
                }

                string compileDate;
                string connInfo;
                // The connection text depends on the database type: MSSQL shows the database,
                // Oracle shows server and schema, ODP shows server, database and schema, and any
                // other type gets a fixed message.
                switch (database.DBConnType)
                {
                    case TDBConnType.MSSQLType:
                        connInfo = MessageTranslator.TransMsg(28969) + AppStartup.Config.DataConn.Database;
                        break;
                    case TDBConnType.OracleType:
                        connInfo = MessageTranslator.TransMsg(35028) + AppStartup.Config.DataConn.Server + MessageTranslator.TransMsg(40227) + AppStartup.Config.DataConn.Schema;
                        break;
                    case TDBConnType.OracleODPType:
                        connInfo = MessageTranslator.TransMsg(42287) + AppStartup.Config.DataConn.Server + MessageTranslator.TransMsg(42288) + AppStartup.Config.DataConn.Database + MessageTranslator.TransMsg(40227) + AppStartup.Config.DataConn.Schema;
                        break;
                    default:
                        connInfo = MessageTranslator.TransMsg(35029);
                        break;
                }
                compileDate = messageService.GetExeCompileDateStr();
                string plantInfo = "";
                // Plant text is added only in multi-plant setups with a specific plant ID, not an
                // empty one or "ALL".
                if (AppStartup.Opt.MultiPlant && AppGlobals.MyPlantID.isNotNull() && AppGlobals.MyPlantID != "ALL")
                {
                    plantInfo = MessageTranslator.TransMsg(38220) + AppGlobals.MyPlantID + "  ";
                }
                string headerText;
                // The full header with license, user, server and build date is used only when the
                // configuration is ready; otherwise only the connection text is shown.
                if (Config.IsReady)
                {
                    headerText = connInfo + "  " + LicenseManager.ClientManager.SystemStr + "  " + LicenseManager.ClientManager.UserStr + "  " + AppGlobals.MyUserName + "  " + ServerStr + "  " + compileDate;
                } else
                {
                    headerText = connInfo + "  ";
                }
                // In float style the title goes on this form and menu buttons start at 6; in dock
                // style it goes on MainForm2, led by the system name, and buttons start at 4.
                if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.FloatStyle)
                {
                    this.Text = AppGlobals.NotNandokukaStr + plantInfo + headerText;
                    formManager.LeftPosMenuBtn = 6;
                }
                else
                {
                    MainForm2.Instance.Text = AppGlobals.NotNandokukaStr + AppGlobals.MySystemName + "  " + plantInfo + headerText;
                    formManager.LeftPosMenuBtn = 4;
                }

                // When the pre-release marker is set and equals the title prefix, the tabs are
                // drawn by DrawTabItem; TextFormat has to exist before that handler runs, because
                // the selected tab is drawn with it.
                if (AppGlobals.cPreRelease.isNotNull() && AppGlobals.cPreRelease == AppGlobals.NotNandokukaStr)
                {
                    this.TextFormat = new StringFormat();
                    TextFormat.Alignment = StringAlignment.Center;
                    TextFormat.LineAlignment = StringAlignment.Center;
                    tabC.DrawMode = TabDrawMode.OwnerDrawFixed;
                    tabC.DrawItem += this.DrawTabItem;

                    if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.FloatStyle)
                    {
                        // In float style the title and version labels also turn red.
                        lblTitle.ForeColor = Color.Red;
                        lblVer.ForeColor = Color.Red;
                    }
                }

                if ((Config.IsReady))
                {
                    //初回Net参照の時、コンテナにデフォルトを作っておく。
                    if (database.GetInt("Select Count( * ) from " + AppStartup.ContTbl + " where SECTION=" + database.MojiIns("GENERAL") + " and ENTRY like " + database.MojiIns("%_LASTID")) < 12)
                    {
                        boardStore.SetEachLastID_ToCont(true);
                    }

                    // The saved value picks the tab: 0 main, 1 my, 2 tree view, 3 environment. For
                    // 1 and 3, EditBoard is moved onto that tab, and any other value keeps the
                    // designer's selection.
                    int openTab = boardStore.GetInt(cThisName, "OpenTabNum", 0, AppGlobals.AttribType.prv);
                    if (openTab == 0)
                        this.tabC.SelectedTab = this.tabMain;
                    else if (openTab == 1)
                    {
                        this.tabC.SelectedTab = this.tabMy;
                        this.tabMy.Controls.Add(this.EditBoard);
                    }
                    else if (openTab == 2)
                        this.tabC.SelectedTab = this.tabTrVw;
                    else if (openTab == 3)
                    {
                        this.tabC.SelectedTab = this.tabEnv;
                        this.tabEnv.Controls.Add(this.EditBoard);
                    }

                    if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.FloatStyle)
                    {
                        // The default string is "1,1," plus a width of cMenuBtnLength + 34 and
                        // then ",909"; for a length of 200 this gives "1,1,234,909".
                        string defaultPos = "1,1," + (AppGlobals.cMenuBtnLength + 34) + ",909";
                        string formPos = boardStore.GetTxtPP(cThisName, "FormPos", "Local", defaultPos, AppGlobals.AttribType.prv);
                        formManager.SetPositionAndSize(this, formPos, 0, 0);
                    }

                    // The clock is set only outside dock style, from the database time or the
                    // default time. A failure sets IsBusy, and OnShownAutoTask then closes the
                    // form.
                    if (AppGlobals.ViewStyle != AppGlobals.TViewStyle.DockStyle)
                    {
                        if (Config.SetMachineDate)
                        {
                            IsBusy = !(boardStore.SetDbTime(true));
                        }
                        else
                        {
                            IsBusy = !(boardStore.SetDefTime());
                        }
                        database.TodaySet("");
                    }

                    // The header date is written after the clock step so that it reflects the
                    // Today19S value in force at this point.
                    SetHeaderDate(messageService.ShowDateFormatSura(AppGlobals.Today19S));
                    //号口ごとの色を作る
                    messageService.MakeBunrColorDict(out AppGlobals.BunrColorDict);

                }
                // Order matters from here on: the buttons get their functions before the rights
                // checks, the tree is built after MikanFuncList is filled, and ReadMyButton fills
                // MyBtnList before SetMyBtn reads it.
                isInitializing = false;
                SetFuncs();
                funcHaveStore.SetFuncHave();

                StartMakeTV();

                Commands.ReadMyButton();
                SetMyBtn();

                LoadUserButtons();
                LoadTabButtons();
                ReorderButtonTabIndex(tabMy);

                this.ItemContextMenu.Enabled = false;
                ToolsMenu.Enabled = false;
                this.ListMenu.Enabled = false;
                this.MailMenu.Enabled = AppStartup.Opt.SCM;
                this.MailMenu.Visible = Config.DevelopMode;
                autoCloseTimer.Enabled = false;
                // Both timers are set up disabled here, and each gets its Tick handler added once
                // per run of OnLoadInit.
                autoCloseTimer.Interval = 30000;
                autoCloseTimer.Tick += new EventHandler(HandleShutDown);
                TmDblLogInClose.Enabled = false;
                TmDblLogInClose.Interval = 10000;
                TmDblLogInClose.Tick += new EventHandler(ForceShutDown);

                // The menu timer starts at once and fires every 10 seconds in development mode,
                // otherwise every 60 seconds.
                TimerMenu.Enabled = true;
                if (Config.DevelopMode)
                {
                    TimerMenu.Interval = 10000;
                }
                else
                {
                    TimerMenu.Interval = 60000;
                }
                // These two menus need read-write rights to their functions, not just a nonzero
                // right.
                this.AlertMenu.Enabled = AppStartup.Sessions.MyKengenRW(Commands.fcNoShutDown);
                this.UserMenu.Enabled = AppStartup.Sessions.MyKengenRW(Commands.fcKaijyoDoing);

                ExitButton.Btn.Click += new EventHandler(this.BtnClose1_Click); //戻る
                BtnClose3.Btn.Click += new EventHandler(this.BtnClose1_Click); //戻る
                // The refresh button runs OnHelpClick, which opens MenuDefForm, and the help
                // button runs OnShortcutPressed.
                RefreshButton.Btn.Click += new EventHandler(this.OnHelpClick);		    //TOPメニュー

                HelpButton.Btn.Click += new EventHandler(this.OnShortcutPressed);

                this.MouseEnter += new EventHandler(RestoreFocus);

                // With the network settings ready, the container values are read, control settings
                // applied, field defaults set and standing totals checked; otherwise a missing
                // container table is reported as an error.
                if ((AppStartup.Network.IsReady))
                {
                    TempTNetRead();
                    formManager.AllReadControlEnv(this.HostPanel);
                    database.InitializeFldDefVal();
                    AppStartup.Transactions.InitializeKanzan_PreChk();	//常設集計項目を調査
                }
                else
                {
                    if ((!AppStartup.Teigi.Cont.IsCreated))
                    {
                        messageService.MsgS(MessageTranslator.TransMsg(28952) + "\r\n" + MessageTranslator.TransMsg(28953), SystemIcons.Error, false);
                    }
                }
                // The host panel is shown only when at least one diagnostic or test mode flag is
                // set.
                HostPanel.Visible = Config.DevelopMode || Config.CheckMode || Config.NoTransForDebug ||
                Config.SpeedTestMode || Config.ErrExitOnPool || Config.LockTestMode || Config.DoingStopMode || Config.LockStopMode;

                int darken = 15;
                // Each channel of the system ButtonFace color is lowered by 15, so 240,240,240
                // becomes 225,225,225; a channel below 15 makes FromArgb throw, and the catch
                // below handles it.
                AppGlobals.DarkButtonFace = Color.FromArgb(System.Drawing.SystemColors.ButtonFace.R - darken, System.Drawing.SystemColors.ButtonFace.G - darken, System.Drawing.SystemColors.ButtonFace.B - darken);
                // These two menu checks follow Config.ViewStyle values 0 and 1.
                this.FilterMenu.Checked = Config.ViewStyle == 0;
                this.ExportMenu.Checked = Config.ViewStyle == 1;

                // The auto task runs only with a positive interval and a file name; the interval
                // is in seconds, so 30 gives 30000 ms, and the form can be hidden while it runs.
                if (Config.AutoExecInterval > 0 && Config.AutoExecFileName.isNotNull())
                {
                    TimerAuto.Interval = Config.AutoExecInterval * 1000;
                    TimerAuto.Enabled = true;
                    AppGlobals.HideOnAutoTask = Config.HideOnAutoTask;
                    if (AppGlobals.HideOnAutoTask)
                    {
                        formManager.FrmHide(this);
                    }
                }
                else
                {
                    TimerAuto.Enabled = false;
                    AppGlobals.HideOnAutoTask = false;
                }
                // In this mode tabMain keeps only BtnTeikei and ExitButton among its menu buttons,
                // the other tabs and two menu items are removed, and three task switches are
                // allowed in CanTaskList.
                if (AppGlobals.TranIntfSenyou)
                {
                    foreach (Control ctl in this.tabMain.Controls)
                    {
                        if (ctl is MenuButton && ctl.NotIn(new object[] { BtnTeikei, ExitButton }))
                        {
                            ctl.Visible = false;
                        }
                    }
                    this.tabC.TabPages.Remove(tabMy);
                    this.tabC.TabPages.Remove(tabTrVw);
                    this.tabC.TabPages.Remove(tabEnv);
                    this.TxMenuFrm.Items.Remove(this.ReportMenu);
                    this.TxMenuFrm.Items.Remove(this.ImportMenu);

                    CanTaskList.Add("/TK=" + ETeikForm.cStopTx.ToUpper());
                    CanTaskList.Add("/TK=" + ETeikForm.cBeginAAct.ToUpper());
                    CanTaskList.Add("/TK=" + ETeikForm.cEndAAct.ToUpper());
                }
                else
                {
                    //普通は動くもんではないので
                    this.SettingsMenu.Enabled = false;
                }

                AppGlobals.SQLTestMode = Config.DevelopMode;

                if (Config.MainMenuColor.isNotNull())
                {
                    // The color is applied only if the string parses and is fully opaque (alpha
                    // 255); it is set on every tab page and on the tree.
                    Color? menuColor = messageService.GetColorFromStr(Config.MainMenuColor);
                    if (menuColor.HasValue)
                    {
                        if (menuColor.Value.A == 255)
                        {
                            foreach (TabPage tab in this.tabC.Controls)
                            {
                                tab.BackColor = menuColor.Value;
                            }

                            this.NavTree.BackColor = menuColor.Value;
                        }
                    }
                }

                MeisaiColor();
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(28954), ex);
            }

            // This runs even if setup failed: test license modes and a development multiplier
            // other than 1 mark the version label red and switch to the test setup.
            if (LicenseManager.TestModeLicense || LicenseManager.TestModeWriteCKey || (LicenseManager.cBairituForDevelopMode != 1))
            {
                lblVer.Text = MessageTranslator.TransMsg(28955);
                lblVer.BackColor = Color.Red;
                LicenseManager.SetTestKankyou();
                this.ExitButton._Text = MessageTranslator.TransMsg(39278);
            }

            // When the start-up read folder exists, ReadFolder is swapped in, TextReadForm opens,
            // Ctrl+Alt+R is sent to it and its title button clicked, and then the saved folder is
            // put back, all between AutoTask.Start and End.
            if (AppGlobals.InitReadFolder.isNotNull() && Directory.Exists(AppGlobals.InitReadFolder))
            {
                if (AppGlobals.script.isNotNull())
                {
                    boardStore.WriteCnt(AppGlobals.MyUserID, "Application", "Status", "NONE", "", 1, 0);
                }
                AppGlobals.AutoTask.Start();
                string savedFolder = Config.ReadFolder;
                Config.ReadFolder = AppGlobals.InitReadFolder;
                OwnerForm = formManager.FormShow(TextReadForm.formType, sender, "", Commands.fcETxtRead, MainForm2.Instance);
                TextReadForm.Instance.ETxtRead_KeyDown(sender, new KeyEventArgs(Keys.R | Keys.Control | Keys.Alt));

                formManager.Click(TextReadForm.Instance.BtnTitle, true);
                Config.ReadFolder = savedFolder;
                AppGlobals.AutoTask.End();
            }

            // The reload button is removed when the form table is not created, when the user has
            // no right to fcN_UserForm, or when no FORMTYPE 0 rows exist for that container;
            // because of short-circuiting, the count query runs only after the first two checks
            // pass.
            if ((!AppStartup.Teigi.GetTable(AppStartup.EFrmTbl).IsCreated || AppStartup.Sessions.MyKengen(Commands.fcN_UserForm) == 0 || database.GetInt("select count(*) from " + AppStartup.EFrmTbl + " where FORMTYPE=0 and CONTAINER=" + database.MojiIns(Commands.fcN_UserForm.Name.ToUpper())) == 0))
            {
                tabMain.Controls.Remove(ReloadButton);
                formManager.SortMenuBtn(tabMain, 0);

            }


        }

        /// <summary>
        /// Runs the work that needs the visible form. It re-sorts the main tab, shows the forced
        /// label when a stored abort message for this user exists, closes the form when the clock
        /// setup failed, and starts the script when one is set.
        /// </summary>
        private void OnShownAutoTask(object sender, EventArgs e)
        {
            formManager.SortMenuBtn(tabMain, 0);

            if (AppStartup.Network.AbortMsg.isNotNull() && AppStartup.ClientDb.ExistsSQL("select * from " + AppStartup.ContTbl + this.boardStore.MakeSetWhere("ALL", this.funcHaveStore.AbortMsg.ParentFnc.Name, this.funcHaveStore.AbortMsg.Name, "TNet", AppGlobals.AttribType.sys, true) + " and INPUTUSER=" + boardStore.MojiIns(AppGlobals.MyUserID)))
            {
                LblKyouseiSet(Config.ViewStyle, true);
            }
            if (IsBusy)
            {
                this.Close();
            }
            if (AppGlobals.script.isNotNull())
            {
                boardStore.WriteCnt(AppGlobals.MyUserID, "Application", "Status", "NONE", "", 1, 0);

                // The script file is read whole with the encoding named by AutoExecChar, and its
                // lines go to StartAuotTaskShori.
                Encoding encoding = messageService.GetEncodingFromName(Config.AutoExecChar);
                string[] lines = File.ReadAllLines(AppGlobals.script, encoding);
                StartAuotTaskShori(sender, e, lines);
            }
        }

        /// <summary>
        /// Asks for confirmation, and then restarts through formManager with the current user ID;
        /// for user "U01" the argument is "/Saikidou=U01,".
        /// </summary>
        private void OnRestartClick(object sender, EventArgs e)
        {
            if (!messageService.MsgDlg(MessageTranslator.TransMsg(28956) + "\r\n" + MessageTranslator.TransMsg(28957)))
            {
                return;
            }
            // TranIntfSenyou is cleared before the restart.
            Config.TranIntfSenyou = false;
            string restartArgs = "/Saikidou=" + AppGlobals.MyUserID + ",";
            this.formManager.Saikidou(restartArgs);
        }

        /// <summary>
        /// Draws each tab header while pre-release mode is on. The selected tab gets a white fill
        /// with red text centered by TextFormat, and the others get a Gainsboro fill with red text
        /// placed near the top left.
        /// </summary>
        private void DrawTabItem(object sender, DrawItemEventArgs e)
        {
            MainTabs = (TabControl)sender;
            SelectedKey = MainTabs.TabPages[e.Index].Text;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                HighlightBrush = Brushes.Red;
                TextBrush = Brushes.White;
            }
            else
            {
                HighlightBrush = Brushes.Red;
                TextBrush = Brushes.Gainsboro;
            }

            DrawArea = e.Bounds;
            // The fill is 4 pixels taller than the tab bounds.
            DrawArea.Height = DrawArea.Height + 4;
            e.Graphics.FillRectangle(TextBrush, DrawArea);

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.DrawString(SelectedKey, this.Font, HighlightBrush, DrawArea, TextFormat);
                return;
            }

            // Text 25 or more high gets no vertical offset. Otherwise the offset is the full
            // height difference, so bounds of 22 and text of 15 place the text 7 pixels down.
            if (e.Graphics.MeasureString(SelectedKey, this.Font).Height >= 25)
            {
                ScaleFactor = 0;
            }
            else
            {
                ScaleFactor = System.Math.Abs(e.Bounds.Height - e.Graphics.MeasureString(SelectedKey, this.Font).Height);
            }
            e.Graphics.DrawString(SelectedKey, this.Font, HighlightBrush, e.Bounds.X + 2, e.Bounds.Y + messageService.ConvI(ScaleFactor));
        }

        /// <summary>
        /// Adds pf's children under TN one level at a time. A menu item is added, with its icon and
        /// the FuncItem in Tag, only when it is not in NoDispFuncList, has a nonzero right, and is
        /// not in MikanFuncList unless DevelopMode is on; its own children then go under the new
        /// node.
        /// </summary>
        public void MakeTV(TreeNode TN, FuncItem pf)
        {
            TreeNode node;
            foreach (FuncItem func in pf.ChildFuncs)
            {
                if ((!this.Commands.NoDispFuncList.Contains(func)))
                {
                    // A function that is not a menu item gets no node, and its children are added
                    // straight to the current node; a menu item that fails the checks hides its
                    // whole subtree.
                    if (func.IsMenuItem)
                    {
                        if ((int)AppStartup.Sessions.MyKengen(func) != 0)
                        {
                            if ((AppStartup.Network.DevelopMode || !this.MikanFuncList.Contains(func)))
                            {
                                node = TN.Nodes.Add(func.Text);
                                node.ImageIndex = formManager.GetImegeIndex(func);
                                node.Tag = func;
                                MakeTV(node, func);
                            }
                        }
                    }
                    else
                    {
                        MakeTV(TN, func);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from an empty state: a root for fcRoot with image 21, the permitted
        /// functions below it, and a final close node tagged with fcClose using image 2. The root
        /// is then expanded, and any error is shown with "●".
        /// </summary>
        public void StartMakeTV()
        {
            try
            {
                this.NavTree.Nodes.Clear();
                TreeNode root = this.NavTree.Nodes.Add(Commands.fcRoot.Text);
                root.ImageIndex = 21;
                MakeTV(root, this.Commands.fcRoot);
                root.Nodes.Add(MessageTranslator.TransMsg(28958));
                // fcClose gets the same translated text as the close node added just above.
                this.Commands.fcClose.Text = MessageTranslator.TransMsg(28958);
                root.Nodes[root.Nodes.Count - 1].Tag = this.Commands.fcClose;
                root.Nodes[root.Nodes.Count - 1].ImageIndex = 2;
                this.NavTree.Nodes[0].Expand();
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show("●", ex);
            }
        }

        public void BtnClose1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            // Opens MenuDefForm on the root function, with a new Label passed as the sender.
            formManager.FormShow(MenuDefForm.formType, new Label(), "", Commands.fcRoot, MainForm2.Instance);
        }

        #region ボタン関連

        /// <summary>
        /// Restores the user's saved buttons on tabMy from container rows under this section where
        /// INTVAL passes LedgerDb.NotEqOrNull against "0". With no rows, no ready network, or a
        /// failed query, click handlers are attached to the buttons already on tabMain and tabMy
        /// instead.
        /// </summary>
        private void LoadTabButtons()
        {
            Func<TabPage, TContRc, MacroButton2> myCreare = LaunchHelper.Instance.FindButton;

            bool exExt = false;
            ContData rd = new ContData();
            if (AppStartup.Network.IsReady)
            {
                try
                {
                    exExt = rd.GetSQL("select * from " + AppStartup.ContTbl + " where USERID=" + database.MojiIns(AppGlobals.MyUserID.ToUpper()) + " and SECTION=" + database.MojiIns(cThisName.ToUpper()) + " and " + AppStartup.LedgerDb.NotEqOrNull("INTVAL", "0"), false);
                }
                catch (Exception)
                {
                    exExt = false;
                }
            }
            else
            {
                exExt = false;
            }
            if (exExt)
            {
                MacroButton2 retC;
                // The do-while handles the current record before calling Next, so the first row
                // loaded by GetSQL is included.
                do
                {
                    TContRc rc = rd.All;
                    retC = myCreare(this.tabMy, rc);
                    if (retC != null)
                    {
                        // A row with IntVal 2 puts the button on tabMy, and every button found is
                        // placed by the position string saved in TextVal.
                        if (rc.IntVal == 2)
                        {
                            retC.Parent = this.tabMy;
                        }
                        formManager.SetPositionAndSize(retC, rc.TextVal, 0, 0);
                    }
                } while (rd.Next());
            }
            else
            {
                Action<TabPage> castAct = AttachClickHandlers;
                castAct(this.tabMain);
                castAct(this.tabMy);
            }
            // All three tabs are re-sorted whichever path ran, so buttons added or restored above
            // are put in order.
            isInitializing = false;
            formManager.SortMenuBtn(tabMain, 0);
            formManager.SortMenuBtn(tabMy, 0);
            formManager.SortMenuBtn(tabEnv, 0);

        }

        /// <summary>
        /// Makes a tabMy button from a name, caption and click target, sized by ButtonWidth and
        /// ButtonHeight.
        /// </summary>
        private void AddMenuButton(string Sc, string prM, object psF)
        {
            //psFは、クリック時の処理
            MacroButton2 locSyain = new MacroButton2();
            ContData rd = new ContData();

            locSyain.Padding = new Padding(AppGlobals.TButtonPadLeft, 0, 0, 0);
            locSyain.TextAlign = ContentAlignment.MiddleLeft;
            locSyain.AutoSize = false;
            locSyain.Size = new System.Drawing.Size(Config.ButtonWidth, Config.ButtonHeight);
            locSyain.ForeColor = AppGlobals.MenuBtnFontColor;
            locSyain.Name = Sc;
            locSyain.Tag = psF;
            locSyain.Text = prM;

            // A saved "COLOR" + name entry under TXMENU is read as a Win32 color number, so 255
            // gives red; without one, the default menu button color is used.
            if (rd.GetSQL("select STRVAL from " + AppStartup.ContTbl + " where USERID= " + boardStore.MojiIns(AppGlobals.MyUserID.ToUpper()) + " and SECTION = N'TXMENU' and ENTRY =" + boardStore.MojiIns("COLOR" + locSyain.Name) + " order by ENTRY", false))
            {
                Color rr = ColorTranslator.FromWin32(messageService.ConvI(rd.StrVal));
                locSyain.BackColor = rr;
            }
            else
            {
                locSyain.BackColor = AppGlobals.MenuBtnColor;
            }
            (tabMy).Controls.Add(locSyain);
            // A FuncItem target gets btn_Click, and any other target gets ExecuteButtonCommand.
            if (psF is FuncItem) locSyain.Click += new EventHandler(this.btn_Click);
            else locSyain.Click += new EventHandler(this.ExecuteButtonCommand);

        }
        /// <summary>
        /// Adds a button for each function in MyBtnList except fcTableVw, named "MY" plus
        /// Name.Substr(2). In development mode, fcTableVw is added last, named "My" plus its full
        /// name.
        /// </summary>
        public void SetMyBtn()
        {
            if (Commands.MyBtnList.Count != 0)
            {
                for (int i = 0; i < Commands.MyBtnList.Count; i++)
                {
                    FuncItem oName = Commands.MyBtnList[i];
                    if (oName != Commands.fcTableVw) AddMenuButton("MY" + oName.Name.Substr(2), oName.Text, oName);
                }
            }
            if (Config.DevelopMode) AddMenuButton("My" + Commands.fcTableVw.Name, Commands.fcTableVw.Text, Commands.fcTableVw);

        }
        #endregion

    }
}
