/*
 * Provides the base docked window for the app's forms: a context menu, a status footer, and the
 * saving and restoring of window bounds and control settings. Layout is suspended in the
 * constructor and resumed in the Load handler. Load then restores the saved bounds, colours the
 * title button of a few known singleton forms, and reads the control settings. SizeChanged records
 * the window state in the shared FormEnvironment, and the next form to load reads it back.
 * FormClosing writes the bounds and control settings back, and FormClosed logs the close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry
{
    public class BaseDockForm2 : DockContent
    {
        public AlneNix.FuncItem ThisFunc;
        public AlneNix.ConfigManager PanelHost;
        public UserSettings FormSession;
        public DepartmentChangeService MessageService;
        public bool ThisReadOnly;
        public Object MenuControl;
        public bool isLoaded = false;
        private IContainer components;
        public ProgressStatusStrip Footer;
        public ContextMenuStrip MenuMain;
        public MacroMenuItem MenuToMenu;
        public MacroMenuItem MenuClose;
        public MacroMenuItem MenuHelp;
        public ToolTip Hint;
        public MacroMenuItem MenuLog;
        private MacroMenuItem MenuWindowState;
        private MacroMenuItem MenuFormSize;
        private MacroMenuItem MenuMax;
        private MacroMenuItem MenuNomal;
        private MacroMenuItem MenuMini;
        private MacroMenuItem MenuPnlInit;

        /// <summary>
        /// These service fields are copied from the static AppStartup and SharedState holders when
        /// the form is constructed; Permissions is read again in Load.
        /// </summary>
        public InventoryCalculator Database = AppStartup.LedgerDb;
        public ContStore SettingStore = AppStartup.ClientDb;
        public AlneNix.SettingStore Records = AppStartup.ReportDb;
        public ServiceConfig Files = AppStartup.Config;
        public FunctionCatalog FieldList = AppStartup.FileLib;
        public FuncPermissionManager Permissions = AppStartup.Sessions;
        public ErrorHandler Err = AppStartup.Err;
        public AppUtilities Dialogs = AppStartup.Ui;
        public FormManager FormEnvironment = SharedState.Vocabulary;
        public AlneNix.AppSettings AppConfig = AppStartup.Network;

        public BindingSource DataBinder = new BindingSource();

        public BaseDockForm2()
        {
            DataBinder.DataSource = FormSession;
            InitializeComponent();
            // This SuspendLayout is left open until TM00_Load calls ResumeLayout, so layout stays
            // suspended from construction until the form loads.
            SuspendLayout();
            // The value is discarded; the line only reads the MainForm2.Instance getter.
            _ = MainForm2.Instance;
        }

        public void TM00_Load(object sender, EventArgs e)
        {
            if (DesignMode) { return; }
            //ログ書込み
            if (null != ThisFunc) { AppStartup.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43422), true); }
            FormSession = new UserSettings(this);
            MessageService = new DepartmentChangeService(null);
            AppStartup.Pipeline.ResetSetAll();
            Permissions = AppStartup.Sessions;
            // Forms whose function lacks write permission are flagged read-only here, after
            // Permissions is refreshed.
            ThisReadOnly = (!Permissions.MyKengenRW(ThisFunc));
            string ThisFormName = "NONE";
            // Only SettingsEditForm stores its bounds under its function name; every other form
            // uses the key "NONE".
            if (this is SettingsEditForm) { ThisFormName = (this as SettingsEditForm).ThisFunc.Name; }
            ResumeLayout();
            //boundsを読み込む
            if (FormEnvironment.LastWindowState == FormWindowState.Maximized)
            {
                // A maximized state carried over from the last form is restored, except in SDI
                // style, where it becomes Normal. The saved position is not read in either case.
                if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.SDIStyle) { WindowState = FormWindowState.Normal; }
                else { WindowState = FormEnvironment.LastWindowState; }
            }
            else
            {
                // The saved position string is looked up by form Name, "FormPos" and the form-name
                // key, with an empty default.
                string s = SettingStore.GetTxt(this.Name, "FormPos", ThisFormName, "", AppGlobals.AttribType.prv);
                FormEnvironment.SetPositionAndSize(this, s);
            }
            if (TextExtensions.isNotNull(AppConfig.MainMenuColor)) {
                Color? c1 = Dialogs.GetColorFromStr(AppConfig.MainMenuColor);
                if (c1.HasValue) {
                    // The menu colour is applied only when fully opaque (alpha 255), and only to
                    // whichever listed singleton form this instance is.
                    if (c1.Value.A == 255) {
                        if (TextExtensions.In(this, ETeikForm.Current)) { ETeikForm.Current.BtnTitle.BackColor = c1.Value; }
                        else if (TextExtensions.In(this, TextReadForm.Instance)) { TextReadForm.Instance.BtnTitle.BackColor = c1.Value; }
                        else if (TextExtensions.In(this, TextWriteForm.MainForm)) { TextWriteForm.MainForm.BtnTitle.BackColor = c1.Value; }
                        else if (TextExtensions.In(this, TxtReadForm.Instance)) { TxtReadForm.Instance.BtnTitle.BackColor = c1.Value; }
                        else if (TextExtensions.In(this, TextExportForm.Current)) { TextExportForm.Current.BtnTitle.BackColor = c1.Value; }
                        else if (TextExtensions.In(this, PlanEditorForm.Current)) { PlanEditorForm.Current.BtnTitle.BackColor = c1.Value; }
                        else if (TextExtensions.In(this, FieldDefinitionForm.Instance)) { FieldDefinitionForm.Instance.BtnTitle.BackColor = c1.Value; }
                        else if (TextExtensions.In(this, EnvUpgradeForm.Instance)) { EnvUpgradeForm.Instance.BtnTitle.BackColor = c1.Value; }
                        else if (TextExtensions.In(this, RoleEditForm.Instance)) { RoleEditForm.Instance.BtnTitle.BackColor = c1.Value; }
                    }
                }
            }
            FormEnvironment.AllReadControlEnv(this);
            Permissions.MakeObjFuncListForFields();
            // isLoaded turns true only after the control settings and the field function list are
            // ready; FormClosed sets it back to false.
            isLoaded = true;
            if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle) {
                if (TextExtensions.isNotNull(DockPanel)) {
                    // In dock style, a panel floated out of the dock opens at 600 by 600.
                    DockPanel.DefaultFloatWindowSize = new System.Drawing.Size(600, 600);
                }
            }
        }

        private void BaseDockForm2_Shown(object sender, EventArgs e)
        {
            if (DesignMode) { return; }
            FormEnvironment.CheckPnlInPnl(this);
        }

        private void BaseDockForm2_FormClosing(object Sender, FormClosingEventArgs e)
        {
            // In view style 1 the form takes focus and validates before anything is saved, so a
            // pending edit is committed first.
            if (AppConfig.ViewStyle == 1) { Focus(); Validate(); }
            // Bounds are written only for an undocked form in Normal state, so maximized or
            // minimized bounds are never stored.
            if (this.Dock == DockStyle.None) {
                if (WindowState == FormWindowState.Normal) {
                    string ThisFormName = "NONE";
                    if (this is SettingsEditForm) { ThisFormName = (this as SettingsEditForm).ThisFunc.Name; }
                    FormEnvironment.WriteXywh(this, ThisFormName);
                }
            }
            // The group list and VVList of the singleton field-definition form are emptied on
            // close.
            if (this is FieldDefinitionForm) {
                FieldDefinitionForm.Instance.GroupComboBox.Items.Clear();
                FieldDefinitionForm.Instance.VVList.Clear();
            }
            FormEnvironment.AllWriteControlEnv(this);
            //開いているウィンドウ一覧のフォームをグレーにする。
            FormEnvironment.SetMenuControlClosedColor(MenuControl);
        }

        private void BaseDockForm2_FormClosed(object Sender, FormClosedEventArgs e)
        {
            isLoaded = false;
            if (null != ThisFunc) { AppStartup.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43423), true); }
            if (AppConfig.ViewStyle == 0) { if (null != MainForm2.Instance) { MainForm2.Instance.Focus(); } }
        }

        private void MenuToMenu_Click(object sender, EventArgs e)
        {
            MainForm6.Instance.BringToFront();
        }

        private void MenuClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MenuHelp_Click(object sender, EventArgs e)
        {
            MainForm6.Instance.MenuHelp_Click(null, null);
        }

        private void MenuLog_Click(object sender, EventArgs e)
        {
            FormEnvironment.ShowLogVw();
        }

        // コントロールのツールチップ表示
        public void SetHint(Control me, string msg)
        {
            Hint.SetToolTip(me, msg);
        }

        public virtual void TM00_KeyDown(object sender, KeyEventArgs e)
        {
            AppGlobals.LastOpeTime = DateTime.Now;
            // KeyPreview is on, so this sees keys before child controls; every key updates
            // LastOpeTime, and only the configured menu and help keys act.
            if (e.KeyCode == AppConfig.KeyMenu) { MenuToMenu_Click(null, null); return; }
            if (e.KeyCode == AppConfig.KeyHelp) { MenuHelp_Click(null, null);   return; }
        }

        private void MenuPnlSetteing_Click(object sender, EventArgs e)
        {
            // The window-state items and the panel-reset item share this handler, which checks
            // which item sent the click.
            if (sender == MenuMax ) { WindowState = FormWindowState.Maximized; return; }
            if (sender == MenuNomal) { WindowState = FormWindowState.Normal;   return; }
            if (sender == MenuMini) {  WindowState = FormWindowState.Minimized;   return; }
            if (sender == MenuPnlInit) {
                if (Dialogs.MsgDlg(MessageTranslator.TransMsg(46543),null)) {
                    // After confirmation, this deletes the user's saved panel settings for this
                    // form: rows in the upper-cased Name section with CKEY 'NONE' whose ENTRY
                    // starts with PNL, DPNL, DPANEL, DBLPANEL or PANEL, or ends in "_SP". The
                    // backslash escape makes that underscore literal rather than a one-character
                    // wildcard.
                    SettingStore.ExeSQL(
                    "delete from " + AppStartup.ContTbl
                    + " where USERID = " + Database.QuoteValue(AppGlobals.MyUserID)
                    + " and SECTION = " + Database.QuoteValue(this.Name.ToUpper())
                    + " and (ENTRY like " + Database.QuoteValue("PNL%")
                    + " or ENTRY like " + Database.QuoteValue("DPNL%")
                    + " or ENTRY like " + Database.QuoteValue("DPANEL%")
                    + " or ENTRY like " + Database.QuoteValue("%\\_SP") + " escape " + Database.QuoteValue("\\")
                    + " or ENTRY like " + Database.QuoteValue("DBLPANEL%")
                    + " or ENTRY like " + Database.QuoteValue("PANEL%")
                    + " ) and CKEY = " + Database.QuoteValue("NONE"));
                }
            }
        }

        private void BaseDockForm2_SizeChanged(object sender, System.EventArgs e)
        {
            if (DesignMode) { return; }
            if (null == FormEnvironment) { return; }
            // The state is stored only when the shared flag is off, the form is not being
            // disposed, and it is not minimized, so a minimize never becomes the state the next
            // form opens in.
            if (false == FormEnvironment.SkipFormSizeChanged)
            {
                if (false == Disposing)
                {
                    if (WindowState != FormWindowState.Minimized)
                    {
                        FormEnvironment.LastWindowState = WindowState;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu, with the size items and the panel reset nested under the
        /// window-state item, and the footer, then wires every form event handler; item captions
        /// come from MessageTranslator.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Hint = new ToolTip(components);
            MenuMain = new ContextMenuStrip(components);
            MenuToMenu = new MacroMenuItem();
            MenuWindowState = new MacroMenuItem();
            MenuFormSize = new MacroMenuItem(components);
            MenuMax = new MacroMenuItem();
            MenuNomal = new MacroMenuItem();
            MenuMini = new MacroMenuItem();
            MenuPnlInit = new MacroMenuItem(components);
            MenuLog = new MacroMenuItem();
            MenuClose = new MacroMenuItem();
            MenuHelp = new MacroMenuItem();
            Footer = new ProgressStatusStrip();
            MenuMain.SuspendLayout();
            SuspendLayout();
            //
            // MenuMain
            //
            MenuMain.Items.AddRange(new ToolStripItem[] { MenuToMenu, MenuWindowState, MenuLog, MenuClose, MenuHelp });
            MenuMain.Name = "MenuMain";
            MenuMain.Size = new Size(153, 136);
            //
            // MenuToMenu
            //
            MenuToMenu.Name = "MenuToMenu";
            MenuToMenu.Size = new Size(152, 22);
            MenuToMenu.Text = MessageTranslator.TransMsg(26249);
            MenuToMenu.Click += new EventHandler(MenuToMenu_Click);
            //
            // MenuWindowState
            //
            MenuWindowState.DropDownItems.AddRange(new ToolStripItem[] { MenuFormSize, MenuPnlInit });
            MenuWindowState.Name = "MenuWindowState";
            MenuWindowState.Size = new Size(152, 22);
            MenuWindowState.Text = MessageTranslator.TransMsg(46558);
            //
            // MenuFormSize
            //
            MenuFormSize.DropDownItems.AddRange(new ToolStripItem[] { MenuMax, MenuNomal, MenuMini });
            MenuFormSize.Name = "MenuFormSize";
            MenuFormSize.Size = new Size(152, 22);
            MenuFormSize.Text = MessageTranslator.TransMsg(39165);
            //
            // MenuMax
            //
            MenuMax.Name = "MenuMax";
            MenuMax.Size = new Size(133, 22);
            MenuMax.Text = MessageTranslator.TransMsg(33196);
            MenuMax.Click += new EventHandler(MenuPnlSetteing_Click);
            //
            // MenuNomal
            //
            MenuNomal.Name = "MenuNomal";
            MenuNomal.Size = new Size(133, 22);
            MenuNomal.Text = MessageTranslator.TransMsg(33224);
            MenuNomal.Click += new EventHandler(MenuPnlSetteing_Click);
            //
            // MenuMini
            //
            MenuMini.Name = "MenuMini";
            MenuMini.Size = new Size(133, 22);
            MenuMini.Text = MessageTranslator.TransMsg(5157);
            MenuMini.Click += new EventHandler(MenuPnlSetteing_Click);
            //
            // MenuPnlInit
            //
            MenuPnlInit.Name = "MenuPnlInit";
            MenuPnlInit.Size = new Size(152, 22);
            MenuPnlInit.Text = MessageTranslator.TransMsg(46559);
            MenuPnlInit.Click += new EventHandler(MenuPnlSetteing_Click);
            //
            // MenuLog
            //
            MenuLog.Name = "MenuLog";
            MenuLog.Size = new Size(152, 22);
            MenuLog.Text = MessageTranslator.TransMsg(26252);
            MenuLog.Click += new EventHandler(MenuLog_Click);
            //
            // MenuClose
            //
            MenuClose.Name = "MenuClose";
            MenuClose.Size = new Size(152, 22);
            MenuClose.Text = MessageTranslator.TransMsg(3859);
            MenuClose.Click += new EventHandler(MenuClose_Click);
            //
            // MenuHelp
            //
            MenuHelp.Name = "MenuHelp";
            MenuHelp.Size = new Size(152, 22);
            MenuHelp.Text = MessageTranslator.TransMsg(3865);
            MenuHelp.Click += new EventHandler(MenuHelp_Click);
            //
            // Footer
            //
            Footer.BackColor = SystemColors.Control;
            Footer.Location = new Point(0, 390);
            Footer.Name = "Footer";
            Footer.Size = new Size(558, 22);
            Footer.TabIndex = 21;
            Footer.Text = "tFooter1";
            //
            // BaseDockForm2
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(558, 412);
            ContextMenuStrip = MenuMain;
            Controls.Add(Footer);
            KeyPreview = true;
            Name = "TM00";
            Text = "M00";
            FormClosing += new FormClosingEventHandler(BaseDockForm2_FormClosing);
            FormClosed += new FormClosedEventHandler(BaseDockForm2_FormClosed);
            Load += new EventHandler(TM00_Load);
            Shown += new EventHandler(BaseDockForm2_Shown);
            SizeChanged += new EventHandler(BaseDockForm2_SizeChanged);
            KeyDown += new KeyEventHandler(TM00_KeyDown);
            MenuMain.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
