using System.Windows.Forms;

namespace TxServiceTool40
{
    partial class ServiceSettingForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NotifyIcon TrayIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuItemClose;
        private System.Windows.Forms.TabControl TabMain;
        private System.Windows.Forms.TabPage TabService;
        private System.Windows.Forms.TabPage TabCfg;
        private AlneNix.TTextBoxLib txtPassword;
        private AlneNix.TTextBoxLib txtUser;
        private AlneNix.TTextBoxLib txtSchema;
        private AlneNix.TTextBoxLib txtDatabase;
        private AlneNix.TTextBoxLib txtServer;
        private AlneNix.TComboBoxLib CmbDBAuth;
        private AlneNix.TComboBoxLib CmbDBType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        public AlneNix.TTextBoxLib EditStatus;
        private System.Windows.Forms.StatusStrip Footer;
        private System.Windows.Forms.ToolStripStatusLabel flText;
        private System.Windows.Forms.TabPage TabHkey;
        private System.Windows.Forms.ToolStrip BarHKey;
        private System.Windows.Forms.ToolStripButton BtnHKeyDisp;
        private System.Windows.Forms.ToolStrip BarService;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnBrowsDialog;
        private AlneNix.TTextBoxLib EditCfgFolder;
        private System.Windows.Forms.ToolStripDropDownButton DBtnService;
        private System.Windows.Forms.ToolStripMenuItem MenuInstall;
        private System.Windows.Forms.ToolStripMenuItem MenuUninstall;
        private System.Windows.Forms.ToolStripDropDownButton DBtnKadou;
        private System.Windows.Forms.ToolStripMenuItem MenuStart;
        private System.Windows.Forms.ToolStripMenuItem MenuStop;
        private System.Windows.Forms.ToolStripMenuItem MenuStatus;
        private System.Windows.Forms.ToolStripMenuItem MenuSettei;
        private System.Windows.Forms.ToolStripMenuItem MenuInstInfo;
        private System.Windows.Forms.TabPage TabLog;
        private System.Windows.Forms.DataGridView GridLog;
        private System.Windows.Forms.ToolStripLabel toolStripLabel11;
        private System.Windows.Forms.ToolStripButton BtnClose;
        private System.Windows.Forms.ToolStripButton BtnClose3;
        private System.Windows.Forms.TabPage TabHKeySet;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private AlneNix.TTextBoxLib EditRetryCount;
        private AlneNix.TTextBoxLib EditHoshuKigen;
        private System.Windows.Forms.Label label10;
        private AlneNix.TTextBoxLib EditSiyouKigen;
        private System.Windows.Forms.Label label9;
        private AlneNix.TTextBoxLib EditHoshuTuuchi;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TabPage TabYobi;
        private System.Windows.Forms.ToolStrip BarYobi;
        private System.Windows.Forms.ToolStripLabel toolStripLabel16;
        private System.Windows.Forms.ToolStripButton BtnClose6;
        private System.Windows.Forms.Label LblYobi1;
        private System.Windows.Forms.Button BtnYobi;
        private System.Windows.Forms.Label LblYobi2;
        private System.Windows.Forms.Label LblYobi3;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStrip BarLog;
        private System.Windows.Forms.ToolStripButton BtnClose4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel7;
        private AlneNix.TToolStripTextBoxLib EditLogLevel;
        private System.Windows.Forms.ToolStripLabel toolStripLabel9;
        private System.Windows.Forms.ToolStripButton BtnLogKikan;
        private System.Windows.Forms.ToolStripLabel toolStripLabel8;
        private System.Windows.Forms.ToolStripButton BtnLogHyouji;
        private System.Windows.Forms.ToolStripLabel toolStripLabel10;
        private System.Windows.Forms.ToolStripDropDownButton DDBtnDel;
        private System.Windows.Forms.ToolStripMenuItem DDBtnDelAll;
        private System.Windows.Forms.ToolStripMenuItem DDBtnDelSelected;
        private System.Windows.Forms.ToolStripLabel toolStripLabel12;
        private System.Windows.Forms.ToolStrip BarHkySet;
        private System.Windows.Forms.ToolStripLabel toolStripLabel14;
        private System.Windows.Forms.ToolStripButton BtnHkySet;
        private System.Windows.Forms.ToolStripButton BtnClose5;
        private System.Windows.Forms.TabPage TabUser;
        private System.Windows.Forms.DataGridView GridUser;
        private System.Windows.Forms.ToolStrip BarUser;
        private System.Windows.Forms.ToolStripLabel toolStripLabel18;
        private System.Windows.Forms.ToolStripButton BtnUser;
        private System.Windows.Forms.ToolStripButton BtnClose7;
        private System.Windows.Forms.ToolStripLabel toolStripLabel20;
        private System.Windows.Forms.ToolStripButton BtnClear;
        private System.Windows.Forms.ToolStripButton BtnLogLevel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStrip BarCfg;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton BtnClose2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel13;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel toolStripLabel17;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel19;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton BtnCreateTable;
        private System.Windows.Forms.ToolStripLabel toolStripLabel23;
        private System.Windows.Forms.TabPage TabMnge;
        private System.Windows.Forms.DataGridView GridMnge;
        private System.Windows.Forms.ToolStrip BarMnge;
        private System.Windows.Forms.ToolStripLabel toolStripLabel21;
        private System.Windows.Forms.ToolStripButton BtnMnge;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripLabel toolStripLabel22;
        private System.Windows.Forms.ToolStripButton BtnHyoujiMnge;
        private System.Windows.Forms.RichTextBox EditHKey;
        private System.Windows.Forms.ToolStripLabel toolStripLabel24;
        private System.Windows.Forms.ToolStripButton BtnDelete;
        private System.Windows.Forms.ToolStripDropDownButton DBtnStartMode;
        private System.Windows.Forms.ToolStripMenuItem MenuToAuto;
        private System.Windows.Forms.ToolStripMenuItem MenuToManual;
        private System.Windows.Forms.ToolStripButton BtnConn;
        private System.Windows.Forms.ToolStripLabel toolStripLabel25;
        private System.Windows.Forms.ToolStripButton BtnStatus;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button BtnHosyuKoushin;
        private System.Windows.Forms.GroupBox GrpHowToYobiKaijo;
        private System.Windows.Forms.RadioButton RbYobiKaijoOnNet;
        private System.Windows.Forms.RadioButton RbYobiKaijoOnPW;
        private System.Windows.Forms.ToolStripMenuItem MenuToDelayedAuto;
        private System.Windows.Forms.Label label15;
        private AlneNix.TComboBoxLib CmbLangforSVTool;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private AlneNix.TTextBoxLib EditIMAP;
        private AlneNix.TTextBoxLib EditSMTP;
        private System.Windows.Forms.Label LblNKey;
        private AlneNix.TTextBoxLib EditNKey;
        private System.Windows.Forms.Button BtnMailTest;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label LblLID;
        private AlneNix.TTextBoxLib EditLID;
        private System.Windows.Forms.ToolStripLabel LblHKeyType;
        private System.Windows.Forms.RadioButton RdoRemote;
        private System.Windows.Forms.RadioButton RdoHKey;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem MenuReStart;
        private System.Windows.Forms.Label label20;
        private AlneNix.TTextBoxLib EditMemoryRelease;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox CBxOraKillSession;
        private System.Windows.Forms.Label LblOracle;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceSettingForm));
            this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSettei = new System.Windows.Forms.ToolStripMenuItem();
            this.TabMain = new System.Windows.Forms.TabControl();
            this.TabService = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.BarService = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.BtnClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.DBtnKadou = new System.Windows.Forms.ToolStripDropDownButton();
            this.MenuStart = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStop = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuReStart = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.DBtnStartMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.MenuToDelayedAuto = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuToAuto = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuToManual = new System.Windows.Forms.ToolStripMenuItem();
            this.DBtnService = new System.Windows.Forms.ToolStripDropDownButton();
            this.MenuInstall = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuUninstall = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuInstInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.EditStatus = new AlneNix.TTextBoxLib();
            this.TabCfg = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.BarCfg = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.BtnClose2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.BtnConn = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel25 = new System.Windows.Forms.ToolStripLabel();
            this.BtnStatus = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.BtnCreateTable = new System.Windows.Forms.ToolStripButton();
            this.btnBrowsDialog = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPassword = new AlneNix.TTextBoxLib();
            this.CmbLangforSVTool = new AlneNix.TComboBoxLib();
            this.EditCfgFolder = new AlneNix.TTextBoxLib();
            this.txtUser = new AlneNix.TTextBoxLib();
            this.txtSchema = new AlneNix.TTextBoxLib();
            this.txtDatabase = new AlneNix.TTextBoxLib();
            this.txtServer = new AlneNix.TTextBoxLib();
            this.CmbDBAuth = new AlneNix.TComboBoxLib();
            this.CmbDBType = new AlneNix.TComboBoxLib();
            this.TabHKeySet = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CBxOraKillSession = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.EditMemoryRelease = new AlneNix.TTextBoxLib();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.EditRetryCount = new AlneNix.TTextBoxLib();
            this.LblLID = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.EditLID = new AlneNix.TTextBoxLib();
            this.label9 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.EditSiyouKigen = new AlneNix.TTextBoxLib();
            this.label22 = new System.Windows.Forms.Label();
            this.EditHoshuKigen = new AlneNix.TTextBoxLib();
            this.label21 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.BtnMailTest = new System.Windows.Forms.Button();
            this.EditHoshuTuuchi = new AlneNix.TTextBoxLib();
            this.LblNKey = new System.Windows.Forms.Label();
            this.BtnHosyuKoushin = new System.Windows.Forms.Button();
            this.EditNKey = new AlneNix.TTextBoxLib();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.EditSMTP = new AlneNix.TTextBoxLib();
            this.label17 = new System.Windows.Forms.Label();
            this.EditIMAP = new AlneNix.TTextBoxLib();
            this.RdoHKey = new System.Windows.Forms.RadioButton();
            this.RdoRemote = new System.Windows.Forms.RadioButton();
            this.BarHkySet = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel14 = new System.Windows.Forms.ToolStripLabel();
            this.BtnClose5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel19 = new System.Windows.Forms.ToolStripLabel();
            this.BtnHkySet = new System.Windows.Forms.ToolStripButton();
            this.TabHkey = new System.Windows.Forms.TabPage();
            this.EditHKey = new System.Windows.Forms.RichTextBox();
            this.BarHKey = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel11 = new System.Windows.Forms.ToolStripLabel();
            this.BtnClose3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel13 = new System.Windows.Forms.ToolStripLabel();
            this.BtnHKeyDisp = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel23 = new System.Windows.Forms.ToolStripLabel();
            this.LblHKeyType = new System.Windows.Forms.ToolStripLabel();
            this.TabUser = new System.Windows.Forms.TabPage();
            this.GridUser = new System.Windows.Forms.DataGridView();
            this.BarUser = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel18 = new System.Windows.Forms.ToolStripLabel();
            this.BtnClose7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel15 = new System.Windows.Forms.ToolStripLabel();
            this.BtnUser = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel24 = new System.Windows.Forms.ToolStripLabel();
            this.BtnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel20 = new System.Windows.Forms.ToolStripLabel();
            this.BtnDelete = new System.Windows.Forms.ToolStripButton();
            this.TabLog = new System.Windows.Forms.TabPage();
            this.GridLog = new System.Windows.Forms.DataGridView();
            this.BarLog = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.BtnClose4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel17 = new System.Windows.Forms.ToolStripLabel();
            this.BtnLogHyouji = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
            this.BtnLogKikan = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.BtnLogLevel = new System.Windows.Forms.ToolStripButton();
            this.EditLogLevel = new AlneNix.TToolStripTextBoxLib();
            this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
            this.DDBtnDel = new System.Windows.Forms.ToolStripDropDownButton();
            this.DDBtnDelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.DDBtnDelSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel12 = new System.Windows.Forms.ToolStripLabel();
            this.TabYobi = new System.Windows.Forms.TabPage();
            this.GrpHowToYobiKaijo = new System.Windows.Forms.GroupBox();
            this.RbYobiKaijoOnNet = new System.Windows.Forms.RadioButton();
            this.RbYobiKaijoOnPW = new System.Windows.Forms.RadioButton();
            this.LblYobi3 = new System.Windows.Forms.Label();
            this.LblYobi2 = new System.Windows.Forms.Label();
            this.BtnYobi = new System.Windows.Forms.Button();
            this.LblYobi1 = new System.Windows.Forms.Label();
            this.BarYobi = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel16 = new System.Windows.Forms.ToolStripLabel();
            this.BtnClose6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.TabMnge = new System.Windows.Forms.TabPage();
            this.GridMnge = new System.Windows.Forms.DataGridView();
            this.BarMnge = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel21 = new System.Windows.Forms.ToolStripLabel();
            this.BtnMnge = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel22 = new System.Windows.Forms.ToolStripLabel();
            this.BtnHyoujiMnge = new System.Windows.Forms.ToolStripButton();
            this.Footer = new System.Windows.Forms.StatusStrip();
            this.flText = new System.Windows.Forms.ToolStripStatusLabel();
            this.LblOracle = new System.Windows.Forms.Label();
            this.contextMenuStrip.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.BarService.SuspendLayout();
            this.TabCfg.SuspendLayout();
            this.BarCfg.SuspendLayout();
            this.TabHKeySet.SuspendLayout();
            this.panel1.SuspendLayout();
            this.BarHkySet.SuspendLayout();
            this.TabHkey.SuspendLayout();
            this.BarHKey.SuspendLayout();
            this.TabUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridUser)).BeginInit();
            this.BarUser.SuspendLayout();
            this.TabLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridLog)).BeginInit();
            this.BarLog.SuspendLayout();
            this.TabYobi.SuspendLayout();
            this.GrpHowToYobiKaijo.SuspendLayout();
            this.BarYobi.SuspendLayout();
            this.TabMnge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMnge)).BeginInit();
            this.BarMnge.SuspendLayout();
            this.Footer.SuspendLayout();
            this.SuspendLayout();
            //
            // TrayIcon
            //
            this.TrayIcon.ContextMenuStrip = this.contextMenuStrip;
            this.TrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.TrayIcon.Text = "Tx41Control";
            this.TrayIcon.Visible = true;
            //
            // contextMenuStrip
            //
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemClose,
            this.MenuSettei});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(101, 48);
            this.contextMenuStrip.Text = AlneNix.MessageTranslator.TransMsg(32311);
            //
            // menuItemClose
            //
            this.menuItemClose.Name = "menuItemClose";
            this.menuItemClose.Size = new System.Drawing.Size(100, 22);
            this.menuItemClose.Text = AlneNix.MessageTranslator.TransMsg(3415);
            //
            // MenuSettei
            //
            this.MenuSettei.Name = "MenuSettei";
            this.MenuSettei.Size = new System.Drawing.Size(100, 22);
            this.MenuSettei.Text = AlneNix.MessageTranslator.TransMsg(3402);
            //
            // TabMain
            //
            this.TabMain.Controls.Add(this.TabService);
            this.TabMain.Controls.Add(this.TabCfg);
            this.TabMain.Controls.Add(this.TabHKeySet);
            this.TabMain.Controls.Add(this.TabHkey);
            this.TabMain.Controls.Add(this.TabUser);
            this.TabMain.Controls.Add(this.TabLog);
            this.TabMain.Controls.Add(this.TabYobi);
            this.TabMain.Controls.Add(this.TabMnge);
            this.TabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabMain.Location = new System.Drawing.Point(0, 0);
            this.TabMain.Multiline = true;
            this.TabMain.Name = "TabMain";
            this.TabMain.SelectedIndex = 0;
            this.TabMain.Size = new System.Drawing.Size(711, 554);
            this.TabMain.TabIndex = 1;
            this.TabMain.SelectedIndexChanged += new System.EventHandler(this.TabMain_SelectedIndexChanged);
            // 
            // TabService
            // 
            this.TabService.Controls.Add(this.splitContainer2);
            this.TabService.Location = new System.Drawing.Point(4, 22);
            this.TabService.Name = "TabService";
            this.TabService.Padding = new System.Windows.Forms.Padding(3);
            this.TabService.Size = new System.Drawing.Size(703, 528);
            this.TabService.TabIndex = 0;
            this.TabService.Text = AlneNix.MessageTranslator.TransMsg(32312);
            this.TabService.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.BarService);
            this.splitContainer2.Panel2.Controls.Add(this.EditStatus);
            this.splitContainer2.Size = new System.Drawing.Size(697, 522);
            this.splitContainer2.SplitterDistance = 35;
            this.splitContainer2.TabIndex = 6;
            // 
            // BarService
            // 
            this.BarService.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarService.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel4,
            this.BtnClose,
            this.toolStripSeparator1,
            this.toolStripLabel5,
            this.DBtnKadou,
            this.DBtnStartMode,
            this.DBtnService,
            this.toolStripLabel6});
            this.BarService.Location = new System.Drawing.Point(0, 0);
            this.BarService.Name = "BarService";
            this.BarService.Size = new System.Drawing.Size(697, 25);
            this.BarService.TabIndex = 5;
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel4.Text = "  ";
            // 
            // BtnClose
            // 
            this.BtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose.ForeColor = System.Drawing.Color.Teal;
            this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
            this.BtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(96, 22);
            this.BtnClose.Text = AlneNix.MessageTranslator.TransMsg(32312);
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripLabel5
            //
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel5.Text = "  ";
            // 
            // DBtnKadou
            // 
            this.DBtnKadou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DBtnKadou.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuStart,
            this.MenuStop,
            this.MenuReStart,
            this.MenuStatus});
            this.DBtnKadou.Image = ((System.Drawing.Image)(resources.GetObject("DBtnKadou.Image")));
            this.DBtnKadou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DBtnKadou.Name = "DBtnKadou";
            this.DBtnKadou.Size = new System.Drawing.Size(105, 22);
            this.DBtnKadou.Text = AlneNix.MessageTranslator.TransMsg(32313);
            this.DBtnKadou.ToolTipText = AlneNix.MessageTranslator.TransMsg(32314);
            // 
            // MenuStart
            // 
            this.MenuStart.Name = "MenuStart";
            this.MenuStart.Size = new System.Drawing.Size(172, 22);
            this.MenuStart.Text = AlneNix.MessageTranslator.TransMsg(32315);
            this.MenuStart.Click += new System.EventHandler(this.MenuService_Click);
            // 
            // MenuStop
            // 
            this.MenuStop.Name = "MenuStop";
            this.MenuStop.Size = new System.Drawing.Size(172, 22);
            this.MenuStop.Text = AlneNix.MessageTranslator.TransMsg(32316);
            this.MenuStop.Click += new System.EventHandler(this.MenuService_Click);
            // 
            // MenuReStart
            //
            this.MenuReStart.Name = "MenuReStart";
            this.MenuReStart.Size = new System.Drawing.Size(172, 22);
            this.MenuReStart.Text = AlneNix.MessageTranslator.TransMsg(39488);
            this.MenuReStart.Click += new System.EventHandler(this.MenuService_Click);
            //
            // MenuStatus
            // 
            this.MenuStatus.Name = "MenuStatus";
            this.MenuStatus.Size = new System.Drawing.Size(172, 22);
            this.MenuStatus.Text = AlneNix.MessageTranslator.TransMsg(32317);
            this.MenuStatus.Click += new System.EventHandler(this.MenuStatus_Click);
            // 
            // DBtnStartMode
            //
            this.DBtnStartMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DBtnStartMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuToDelayedAuto,
            this.MenuToAuto,
            this.MenuToManual});
            this.DBtnStartMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DBtnStartMode.Name = "DBtnStartMode";
            this.DBtnStartMode.Size = new System.Drawing.Size(141, 22);
            this.DBtnStartMode.Text = AlneNix.MessageTranslator.TransMsg(32318);
            this.DBtnStartMode.ToolTipText = AlneNix.MessageTranslator.TransMsg(35460);
            //
            // MenuToDelayedAuto
            // 
            this.MenuToDelayedAuto.Name = "MenuToDelayedAuto";
            this.MenuToDelayedAuto.Size = new System.Drawing.Size(232, 22);
            this.MenuToDelayedAuto.Text = AlneNix.MessageTranslator.TransMsg(35461);
            this.MenuToDelayedAuto.Click += new System.EventHandler(this.MenuStartMode_Click);
            //
            // MenuToAuto
            // 
            this.MenuToAuto.Name = "MenuToAuto";
            this.MenuToAuto.Size = new System.Drawing.Size(232, 22);
            this.MenuToAuto.Text = AlneNix.MessageTranslator.TransMsg(32319);
            this.MenuToAuto.Click += new System.EventHandler(this.MenuStartMode_Click);
            // 
            // MenuToManual
            // 
            this.MenuToManual.Name = "MenuToManual";
            this.MenuToManual.Size = new System.Drawing.Size(232, 22);
            this.MenuToManual.Text = AlneNix.MessageTranslator.TransMsg(32320);
            this.MenuToManual.Click += new System.EventHandler(this.MenuStartMode_Click);
            // 
            // DBtnService
            // 
            this.DBtnService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DBtnService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuInstall,
            this.MenuUninstall,
            this.MenuInstInfo});
            this.DBtnService.Image = ((System.Drawing.Image)(resources.GetObject("DBtnService.Image")));
            this.DBtnService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DBtnService.Name = "DBtnService";
            this.DBtnService.Size = new System.Drawing.Size(93, 22);
            this.DBtnService.Text = AlneNix.MessageTranslator.TransMsg(45968);
            this.DBtnService.ToolTipText = AlneNix.MessageTranslator.TransMsg(39587);
            // 
            // MenuInstall
            // 
            this.MenuInstall.Name = "MenuInstall";
            this.MenuInstall.Size = new System.Drawing.Size(230, 22);
            this.MenuInstall.Text = AlneNix.MessageTranslator.TransMsg(45968);
            this.MenuInstall.Click += new System.EventHandler(this.MenuInstall_Click);
            // 
            // MenuUninstall
            // 
            this.MenuUninstall.Name = "MenuUninstall";
            this.MenuUninstall.Size = new System.Drawing.Size(230, 22);
            this.MenuUninstall.Text = AlneNix.MessageTranslator.TransMsg(45969);
            this.MenuUninstall.Click += new System.EventHandler(this.MenuUninstall_Click);
            //
            // MenuInstInfo
            //
            this.MenuInstInfo.Name = "MenuInstInfo";
            this.MenuInstInfo.Size = new System.Drawing.Size(230, 22);
            this.MenuInstInfo.Text = AlneNix.MessageTranslator.TransMsg(45970);
            this.MenuInstInfo.Click += new System.EventHandler(this.MenuInstInfo_Click);
            // 
            // toolStripLabel6
            //
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel6.Text = "  ";
            // 
            // EditStatus
            // 
            this.EditStatus.BackColor = System.Drawing.SystemColors.Window;
            this.EditStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditStatus.Location = new System.Drawing.Point(0, 0);
            this.EditStatus.Multiline = true;
            this.EditStatus.Name = "EditStatus";
            this.EditStatus.ReadOnly = true;
            this.EditStatus.Size = new System.Drawing.Size(697, 483);
            this.EditStatus.TabIndex = 2;
            this.EditStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            // 
            // TabCfg
            //
            this.TabCfg.Controls.Add(this.LblOracle);
            this.TabCfg.Controls.Add(this.label15);
            this.TabCfg.Controls.Add(this.BarCfg);
            this.TabCfg.Controls.Add(this.btnBrowsDialog);
            this.TabCfg.Controls.Add(this.label11);
            this.TabCfg.Controls.Add(this.label7);
            this.TabCfg.Controls.Add(this.label6);
            this.TabCfg.Controls.Add(this.label5);
            this.TabCfg.Controls.Add(this.lblDatabase);
            this.TabCfg.Controls.Add(this.lblServer);
            this.TabCfg.Controls.Add(this.label2);
            this.TabCfg.Controls.Add(this.label1);
            this.TabCfg.Controls.Add(this.txtPassword);
            this.TabCfg.Controls.Add(this.CmbLangforSVTool);
            this.TabCfg.Controls.Add(this.EditCfgFolder);
            this.TabCfg.Controls.Add(this.txtUser);
            this.TabCfg.Controls.Add(this.txtSchema);
            this.TabCfg.Controls.Add(this.txtDatabase);
            this.TabCfg.Controls.Add(this.txtServer);
            this.TabCfg.Controls.Add(this.CmbDBAuth);
            this.TabCfg.Controls.Add(this.CmbDBType);
            this.TabCfg.Location = new System.Drawing.Point(4, 22);
            this.TabCfg.Name = "TabCfg";
            this.TabCfg.Padding = new System.Windows.Forms.Padding(3);
            this.TabCfg.Size = new System.Drawing.Size(703, 528);
            this.TabCfg.TabIndex = 1;
            this.TabCfg.Text = AlneNix.MessageTranslator.TransMsg(8883);
            this.TabCfg.UseVisualStyleBackColor = true;
            //
            // label15
            //
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(19, 276);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(96, 12);
            this.label15.TabIndex = 75;
            this.label15.Text = AlneNix.MessageTranslator.TransMsg(35354);
            // 
            // BarCfg
            // 
            this.BarCfg.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarCfg.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.BtnClose2,
            this.toolStripSeparator2,
            this.toolStripLabel3,
            this.BtnConn,
            this.toolStripLabel25,
            this.BtnStatus,
            this.toolStripLabel1,
            this.BtnCreateTable});
            this.BarCfg.Location = new System.Drawing.Point(3, 3);
            this.BarCfg.Name = "BarCfg";
            this.BarCfg.Size = new System.Drawing.Size(697, 25);
            this.BarCfg.TabIndex = 73;
            this.BarCfg.Text = "toolStrip1";
            //
            // toolStripLabel2
            //
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel2.Text = "    ";
            //
            // BtnClose2
            //
            this.BtnClose2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose2.ForeColor = System.Drawing.Color.Teal;
            this.BtnClose2.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose2.Image")));
            this.BtnClose2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose2.Name = "BtnClose2";
            this.BtnClose2.Size = new System.Drawing.Size(132, 22);
            this.BtnClose2.Text = AlneNix.MessageTranslator.TransMsg(29133);
            this.BtnClose2.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripLabel3
            //
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel3.Text = "  ";
            // 
            // BtnConn
            //
            this.BtnConn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnConn.Image = ((System.Drawing.Image)(resources.GetObject("BtnConn.Image")));
            this.BtnConn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnConn.Name = "BtnConn";
            this.BtnConn.Size = new System.Drawing.Size(36, 22);
            this.BtnConn.Text = AlneNix.MessageTranslator.TransMsg(4116);
            this.BtnConn.Click += new System.EventHandler(this.BtnConn_Click);
            //
            // toolStripLabel25
            //
            this.toolStripLabel25.Name = "toolStripLabel25";
            this.toolStripLabel25.Size = new System.Drawing.Size(12, 22);
            this.toolStripLabel25.Text = " ";
            // 
            // BtnStatus
            //
            this.BtnStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnStatus.Image = ((System.Drawing.Image)(resources.GetObject("BtnStatus.Image")));
            this.BtnStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnStatus.Name = "BtnStatus";
            this.BtnStatus.Size = new System.Drawing.Size(60, 22);
            this.BtnStatus.Text = AlneNix.MessageTranslator.TransMsg(5153);
            this.BtnStatus.Click += new System.EventHandler(this.BtnStatus_Click);
            //
            // toolStripLabel1
            //
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(12, 22);
            this.toolStripLabel1.Text = " ";
            // 
            // BtnCreateTable
            //
            this.BtnCreateTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnCreateTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnCreateTable.Name = "BtnCreateTable";
            this.BtnCreateTable.Size = new System.Drawing.Size(108, 22);
            this.BtnCreateTable.Text = AlneNix.MessageTranslator.TransMsg(32326);
            this.BtnCreateTable.Click += new System.EventHandler(this.BtnCreateTable_Click);
            // 
            // btnBrowsDialog
            //
            this.btnBrowsDialog.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnBrowsDialog.Location = new System.Drawing.Point(640, 40);
            this.btnBrowsDialog.Name = "btnBrowsDialog";
            this.btnBrowsDialog.Size = new System.Drawing.Size(20, 20);
            this.btnBrowsDialog.TabIndex = 70;
            this.btnBrowsDialog.Text = "…";
            this.btnBrowsDialog.UseVisualStyleBackColor = true;
            this.btnBrowsDialog.Click += new System.EventHandler(this.BtnBrowsDialog_Click);
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 44);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(118, 12);
            this.label11.TabIndex = 68;
            this.label11.Text = AlneNix.MessageTranslator.TransMsg(32212);
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 219);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 12);
            this.label7.TabIndex = 67;
            this.label7.Text = AlneNix.MessageTranslator.TransMsg(4107);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 194);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(57, 12);
            this.label6.TabIndex = 66;
            this.label6.Text = AlneNix.MessageTranslator.TransMsg(3923);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 169);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 12);
            this.label5.TabIndex = 65;
            this.label5.Text = AlneNix.MessageTranslator.TransMsg(35356);
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(19, 144);
            this.lblDatabase.Name = "label4";
            this.lblDatabase.Size = new System.Drawing.Size(74, 12);
            this.lblDatabase.TabIndex = 64;
            this.lblDatabase.Text = AlneNix.MessageTranslator.TransMsg(4128);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(19, 119);
            this.lblServer.Name = "label3";
            this.lblServer.Size = new System.Drawing.Size(57, 12);
            this.lblServer.TabIndex = 63;
            this.lblServer.Text = AlneNix.MessageTranslator.TransMsg(6453);
            // 
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 62;
            this.label2.Text = AlneNix.MessageTranslator.TransMsg(29164);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 12);
            this.label1.TabIndex = 61;
            this.label1.Text = AlneNix.MessageTranslator.TransMsg(25979);
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtPassword.BackColor = System.Drawing.Color.White;
            this.txtPassword.Location = new System.Drawing.Point(178, 219);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '●';
            this.txtPassword.Size = new System.Drawing.Size(482, 19);
            this.txtPassword.TabIndex = 7;
            this.txtPassword.Text = AlneNix.MessageTranslator.TransMsg(35357);
            // 
            // CmbLangforSVTool
            // 
            this.CmbLangforSVTool.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.CmbLangforSVTool.FormattingEnabled = true;
            this.CmbLangforSVTool.Location = new System.Drawing.Point(178, 274);
            this.CmbLangforSVTool.Name = "CmbLangforSVTool";
            this.CmbLangforSVTool.Size = new System.Drawing.Size(482, 20);
            this.CmbLangforSVTool.TabIndex = 74;
            //
            // EditCfgFolder
            //
            this.EditCfgFolder.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.EditCfgFolder.BackColor = System.Drawing.Color.White;
            this.EditCfgFolder.Location = new System.Drawing.Point(178, 42);
            this.EditCfgFolder.Name = "EditCfgFolder";
            this.EditCfgFolder.Size = new System.Drawing.Size(453, 19);
            this.EditCfgFolder.TabIndex = 69;
            //
            // txtUser
            //
            this.txtUser.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtUser.BackColor = System.Drawing.Color.White;
            this.txtUser.Location = new System.Drawing.Point(178, 194);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(482, 19);
            this.txtUser.TabIndex = 6;
            this.txtUser.Text = "sa";
            // 
            // txtSchema
            //
            this.txtSchema.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtSchema.BackColor = System.Drawing.Color.White;
            this.txtSchema.Location = new System.Drawing.Point(178, 169);
            this.txtSchema.Name = "txtSchema";
            this.txtSchema.Size = new System.Drawing.Size(482, 19);
            this.txtSchema.TabIndex = 5;
            this.txtSchema.Text = "dbo";
            //
            // txtDatabase
            //
            this.txtDatabase.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtDatabase.BackColor = System.Drawing.Color.White;
            this.txtDatabase.Location = new System.Drawing.Point(178, 144);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(482, 19);
            this.txtDatabase.TabIndex = 4;
            this.txtDatabase.Text = "TxDemoData40";
            // 
            // txtServer
            // 
            this.txtServer.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtServer.BackColor = System.Drawing.Color.White;
            this.txtServer.Location = new System.Drawing.Point(178, 119);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(482, 19);
            this.txtServer.TabIndex = 3;
            this.txtServer.Text = "localhost";
            // 
            // CmbDBAuth
            // 
            this.CmbDBAuth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.CmbDBAuth.FormattingEnabled = true;
            this.CmbDBAuth.Items.AddRange(new object[] {
            AlneNix.MessageTranslator.TransMsg(32327),
            AlneNix.MessageTranslator.TransMsg(31392)});
            this.CmbDBAuth.Location = new System.Drawing.Point(178, 93);
            this.CmbDBAuth.Name = "CmbDBAuth";
            this.CmbDBAuth.Size = new System.Drawing.Size(482, 20);
            this.CmbDBAuth.TabIndex = 2;
            //
            // CmbDBType
            // 
            this.CmbDBType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.CmbDBType.FormattingEnabled = true;
            this.CmbDBType.Items.AddRange(new object[] {
            "MSSQL",
            "Oracle",
            "PostgreSQL"});
            this.CmbDBType.Location = new System.Drawing.Point(178, 67);
            this.CmbDBType.Name = "CmbDBType";
            this.CmbDBType.Size = new System.Drawing.Size(482, 20);
            this.CmbDBType.TabIndex = 1;
            // 
            // TabHKeySet
            // 
            this.TabHKeySet.Controls.Add(this.panel1);
            this.TabHKeySet.Controls.Add(this.RdoHKey);
            this.TabHKeySet.Controls.Add(this.RdoRemote);
            this.TabHKeySet.Controls.Add(this.BarHkySet);
            this.TabHKeySet.Location = new System.Drawing.Point(4, 22);
            this.TabHKeySet.Name = "TabHKeySet";
            this.TabHKeySet.Padding = new System.Windows.Forms.Padding(3);
            this.TabHKeySet.Size = new System.Drawing.Size(703, 528);
            this.TabHKeySet.TabIndex = 5;
            this.TabHKeySet.Text = AlneNix.MessageTranslator.TransMsg(39260);
            this.TabHKeySet.UseVisualStyleBackColor = true;
            //
            // panel1
            //
            this.panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.CBxOraKillSession);
            this.panel1.Controls.Add(this.label20);
            this.panel1.Controls.Add(this.EditMemoryRelease);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.EditRetryCount);
            this.panel1.Controls.Add(this.LblLID);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.EditLID);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label24);
            this.panel1.Controls.Add(this.EditSiyouKigen);
            this.panel1.Controls.Add(this.label22);
            this.panel1.Controls.Add(this.EditHoshuKigen);
            this.panel1.Controls.Add(this.label21);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.BtnMailTest);
            this.panel1.Controls.Add(this.EditHoshuTuuchi);
            this.panel1.Controls.Add(this.LblNKey);
            this.panel1.Controls.Add(this.BtnHosyuKoushin);
            this.panel1.Controls.Add(this.EditNKey);
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.label19);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.EditSMTP);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.EditIMAP);
            this.panel1.Location = new System.Drawing.Point(15, 84);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(672, 426);
            this.panel1.TabIndex = 37;
            // 
            // CBxOraKillSession
            // 
            this.CBxOraKillSession.AutoSize = true;
            this.CBxOraKillSession.Checked = true;
            this.CBxOraKillSession.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CBxOraKillSession.Location = new System.Drawing.Point(18, 375);
            this.CBxOraKillSession.Name = "CBxOraKillSession";
            this.CBxOraKillSession.Size = new System.Drawing.Size(468, 16);
            this.CBxOraKillSession.TabIndex = 38;
            this.CBxOraKillSession.Text = AlneNix.MessageTranslator.TransMsg(40467);
            this.CBxOraKillSession.UseVisualStyleBackColor = true;
            this.CBxOraKillSession.CheckedChanged += new System.EventHandler(this.CBxOraKillSession_CheckedChanged);
            //
            // label20
            //
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(37, 328);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(369, 24);
            this.label20.TabIndex = 37;
            this.label20.Text = AlneNix.MessageTranslator.TransMsg(39884);
            //
            // EditMemoryRelease
            //
            this.EditMemoryRelease.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditMemoryRelease.BackColor = System.Drawing.Color.White;
            this.EditMemoryRelease.Location = new System.Drawing.Point(535, 309);
            this.EditMemoryRelease.Name = "EditMemoryRelease";
            this.EditMemoryRelease.Size = new System.Drawing.Size(113, 19);
            this.EditMemoryRelease.TabIndex = 36;
            this.EditMemoryRelease.TextAlign = HorizontalAlignment.Right;
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 312);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(217, 12);
            this.label13.TabIndex = 35;
            this.label13.Text = AlneNix.MessageTranslator.TransMsg(39883);
            //
            // label14
            //
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(16, 247);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(303, 12);
            this.label14.TabIndex = 4;
            this.label14.Text = AlneNix.MessageTranslator.TransMsg(39265);
            // 
            // label16
            //
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(37, 262);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(353, 36);
            this.label16.TabIndex = 5;
            this.label16.Text = AlneNix.MessageTranslator.TransMsg(33189) + AlneNix.MessageTranslator.TransMsg(32352);
            //
            // EditRetryCount
            //
            this.EditRetryCount.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditRetryCount.BackColor = System.Drawing.Color.White;
            this.EditRetryCount.Location = new System.Drawing.Point(535, 244);
            this.EditRetryCount.Name = "EditRetryCount";
            this.EditRetryCount.Size = new System.Drawing.Size(113, 19);
            this.EditRetryCount.TabIndex = 6;
            this.EditRetryCount.TextAlign = HorizontalAlignment.Right;
            //
            // LblLID
            //
            this.LblLID.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.LblLID.AutoSize = true;
            this.LblLID.Location = new System.Drawing.Point(409, 61);
            this.LblLID.Name = "LblLID";
            this.LblLID.Size = new System.Drawing.Size(61, 12);
            this.LblLID.TabIndex = 34;
            this.LblLID.Text = AlneNix.MessageTranslator.TransMsg(39259);
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 162);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 12);
            this.label10.TabIndex = 9;
            this.label10.Text = AlneNix.MessageTranslator.TransMsg(32349);
            //
            // EditLID
            //
            this.EditLID.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditLID.BackColor = System.Drawing.Color.White;
            this.EditLID.Location = new System.Drawing.Point(534, 58);
            this.EditLID.Name = "EditLID";
            this.EditLID.Size = new System.Drawing.Size(113, 19);
            this.EditLID.TabIndex = 33;
            this.EditLID.TextAlign = HorizontalAlignment.Right;
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 142);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(101, 12);
            this.label9.TabIndex = 7;
            this.label9.Text = AlneNix.MessageTranslator.TransMsg(32350);
            //
            // label24
            //
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(37, 62);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(290, 12);
            this.label24.TabIndex = 32;
            this.label24.Text = AlneNix.MessageTranslator.TransMsg(39263);
            //
            // EditSiyouKigen
            //
            this.EditSiyouKigen.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditSiyouKigen.BackColor = System.Drawing.SystemColors.Control;
            this.EditSiyouKigen.Location = new System.Drawing.Point(535, 139);
            this.EditSiyouKigen.Name = "EditSiyouKigen";
            this.EditSiyouKigen.Size = new System.Drawing.Size(113, 19);
            this.EditSiyouKigen.TabIndex = 8;
            this.EditSiyouKigen.TextAlign = HorizontalAlignment.Right;
            //
            // label22
            //
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(37, 27);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(267, 12);
            this.label22.TabIndex = 29;
            this.label22.Text = AlneNix.MessageTranslator.TransMsg(39091);
            //
            // EditHoshuKigen
            //
            this.EditHoshuKigen.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditHoshuKigen.BackColor = System.Drawing.SystemColors.Control;
            this.EditHoshuKigen.Location = new System.Drawing.Point(535, 159);
            this.EditHoshuKigen.Name = "EditHoshuKigen";
            this.EditHoshuKigen.Size = new System.Drawing.Size(113, 19);
            this.EditHoshuKigen.TabIndex = 10;
            this.EditHoshuKigen.TextAlign = HorizontalAlignment.Right;
            this.EditHoshuKigen.TextChanged += new System.EventHandler(this.EditHoshuKigen_TextChanged);
            //
            // label21
            //
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(37, 80);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(223, 12);
            this.label21.TabIndex = 28;
            this.label21.Text = AlneNix.MessageTranslator.TransMsg(39092);
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 183);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(135, 12);
            this.label12.TabIndex = 11;
            this.label12.Text = AlneNix.MessageTranslator.TransMsg(39264);
            //
            // BtnMailTest
            //
            this.BtnMailTest.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.BtnMailTest.Location = new System.Drawing.Point(534, 103);
            this.BtnMailTest.Name = "BtnMailTest";
            this.BtnMailTest.Size = new System.Drawing.Size(112, 23);
            this.BtnMailTest.TabIndex = 27;
            this.BtnMailTest.Text = AlneNix.MessageTranslator.TransMsg(39093);
            this.BtnMailTest.UseVisualStyleBackColor = true;
            this.BtnMailTest.Click += new System.EventHandler(this.BtnMailTest_Click);
            //
            // EditHoshuTuuchi
            //
            this.EditHoshuTuuchi.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditHoshuTuuchi.BackColor = System.Drawing.Color.White;
            this.EditHoshuTuuchi.Location = new System.Drawing.Point(535, 180);
            this.EditHoshuTuuchi.Name = "EditHoshuTuuchi";
            this.EditHoshuTuuchi.Size = new System.Drawing.Size(113, 19);
            this.EditHoshuTuuchi.TabIndex = 12;
            this.EditHoshuTuuchi.TextAlign = HorizontalAlignment.Right;
            //
            // LblNKey
            //
            this.LblNKey.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.LblNKey.AutoSize = true;
            this.LblNKey.Location = new System.Drawing.Point(409, 81);
            this.LblNKey.Name = "LblNKey";
            this.LblNKey.Size = new System.Drawing.Size(49, 12);
            this.LblNKey.TabIndex = 26;
            this.LblNKey.Text = AlneNix.MessageTranslator.TransMsg(39094);
            //
            // BtnHosyuKoushin
            //
            this.BtnHosyuKoushin.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.BtnHosyuKoushin.Location = new System.Drawing.Point(535, 205);
            this.BtnHosyuKoushin.Name = "BtnHosyuKoushin";
            this.BtnHosyuKoushin.Size = new System.Drawing.Size(113, 23);
            this.BtnHosyuKoushin.TabIndex = 17;
            this.BtnHosyuKoushin.Text = AlneNix.MessageTranslator.TransMsg(39657);
            this.BtnHosyuKoushin.UseVisualStyleBackColor = true;
            this.BtnHosyuKoushin.Click += new System.EventHandler(this.BtnHosyuKoushin_Click);
            //
            // EditNKey
            //
            this.EditNKey.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditNKey.BackColor = System.Drawing.Color.White;
            this.EditNKey.Location = new System.Drawing.Point(534, 78);
            this.EditNKey.Name = "EditNKey";
            this.EditNKey.Size = new System.Drawing.Size(113, 19);
            this.EditNKey.TabIndex = 25;
            this.EditNKey.TextAlign = HorizontalAlignment.Right;
            //
            // label18
            //
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(37, 44);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(253, 12);
            this.label18.TabIndex = 22;
            this.label18.Text = AlneNix.MessageTranslator.TransMsg(39211);
            //
            // label19
            //
            this.label19.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(409, 41);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(86, 12);
            this.label19.TabIndex = 23;
            this.label19.Text = AlneNix.MessageTranslator.TransMsg(39210);
            //
            // label8
            //
            this.label8.Location = new System.Drawing.Point(19, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(239, 18);
            this.label8.TabIndex = 14;
            this.label8.Text = AlneNix.MessageTranslator.TransMsg(39277);
            //
            // EditSMTP
            //
            this.EditSMTP.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditSMTP.BackColor = System.Drawing.Color.LightGray;
            this.EditSMTP.Location = new System.Drawing.Point(534, 18);
            this.EditSMTP.Name = "EditSMTP";
            this.EditSMTP.ReadOnly = true;
            this.EditSMTP.Size = new System.Drawing.Size(113, 19);
            this.EditSMTP.TabIndex = 19;
            this.EditSMTP.Text = "587";
            this.EditSMTP.TextAlign = HorizontalAlignment.Right;
            //
            // label17
            //
            this.label17.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(409, 21);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(89, 12);
            this.label17.TabIndex = 21;
            this.label17.Text = AlneNix.MessageTranslator.TransMsg(39097);
            //
            // EditIMAP
            //
            this.EditIMAP.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.EditIMAP.BackColor = System.Drawing.Color.LightGray;
            this.EditIMAP.Location = new System.Drawing.Point(534, 38);
            this.EditIMAP.Name = "EditIMAP";
            this.EditIMAP.ReadOnly = true;
            this.EditIMAP.Size = new System.Drawing.Size(113, 19);
            this.EditIMAP.TabIndex = 20;
            this.EditIMAP.Text = "143";
            this.EditIMAP.TextAlign = HorizontalAlignment.Right;
            // 
            // RdoHKey
            // 
            this.RdoHKey.AutoSize = true;
            this.RdoHKey.Location = new System.Drawing.Point(35, 62);
            this.RdoHKey.Name = "RdoHKey";
            this.RdoHKey.Size = new System.Drawing.Size(281, 16);
            this.RdoHKey.TabIndex = 36;
            this.RdoHKey.Text = AlneNix.MessageTranslator.TransMsg(39335);
            this.RdoHKey.UseVisualStyleBackColor = true;
            this.RdoHKey.Click += new System.EventHandler(this.RdoKeyType_Click);
            // 
            // RdoRemote
            // 
            this.RdoRemote.AutoSize = true;
            this.RdoRemote.Checked = true;
            this.RdoRemote.Location = new System.Drawing.Point(35, 42);
            this.RdoRemote.Name = "RdoRemote";
            this.RdoRemote.Size = new System.Drawing.Size(326, 16);
            this.RdoRemote.TabIndex = 35;
            this.RdoRemote.TabStop = true;
            this.RdoRemote.Text = AlneNix.MessageTranslator.TransMsg(39336);
            this.RdoRemote.UseVisualStyleBackColor = true;
            this.RdoRemote.Click += new System.EventHandler(this.RdoKeyType_Click);
            //
            // BarHkySet
            //
            this.BarHkySet.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarHkySet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel14,
            this.BtnClose5,
            this.toolStripSeparator6,
            this.toolStripLabel19,
            this.BtnHkySet});
            this.BarHkySet.Location = new System.Drawing.Point(3, 3);
            this.BarHkySet.Name = "BarHkySet";
            this.BarHkySet.Size = new System.Drawing.Size(697, 25);
            this.BarHkySet.TabIndex = 13;
            // 
            // toolStripLabel14
            //
            this.toolStripLabel14.Name = "toolStripLabel14";
            this.toolStripLabel14.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel14.Text = "    ";
            //
            // BtnClose5
            //
            this.BtnClose5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose5.ForeColor = System.Drawing.Color.Teal;
            this.BtnClose5.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose5.Image")));
            this.BtnClose5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose5.Name = "BtnClose5";
            this.BtnClose5.Size = new System.Drawing.Size(120, 22);
            this.BtnClose5.Text = AlneNix.MessageTranslator.TransMsg(39260);
            this.BtnClose5.Click += new System.EventHandler(this.BtnClose_Click);
            //
            // toolStripSeparator6
            //
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripLabel19
            //
            this.toolStripLabel19.Name = "toolStripLabel19";
            this.toolStripLabel19.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel19.Text = "  ";
            //
            // BtnHkySet
            //
            this.BtnHkySet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHkySet.ForeColor = System.Drawing.Color.Maroon;
            this.BtnHkySet.Image = ((System.Drawing.Image)(resources.GetObject("BtnHkySet.Image")));
            this.BtnHkySet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHkySet.Name = "BtnHkySet";
            this.BtnHkySet.Size = new System.Drawing.Size(36, 22);
            this.BtnHkySet.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnHkySet.ToolTipText = AlneNix.MessageTranslator.TransMsg(32347);
            this.BtnHkySet.Click += new System.EventHandler(this.BtnHkySet_Click);
            //
            // TabHkey
            //
            this.TabHkey.Controls.Add(this.EditHKey);
            this.TabHkey.Controls.Add(this.BarHKey);
            this.TabHkey.Location = new System.Drawing.Point(4, 22);
            this.TabHkey.Name = "TabHkey";
            this.TabHkey.Size = new System.Drawing.Size(703, 528);
            this.TabHkey.TabIndex = 3;
            this.TabHkey.Text = AlneNix.MessageTranslator.TransMsg(33961);
            this.TabHkey.UseVisualStyleBackColor = true;
            // 
            // EditHKey
            // 
            this.EditHKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditHKey.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditHKey.Location = new System.Drawing.Point(0, 25);
            this.EditHKey.Name = "EditHKey";
            this.EditHKey.Size = new System.Drawing.Size(703, 503);
            this.EditHKey.TabIndex = 2;
            this.EditHKey.Text = "";
            this.EditHKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            // 
            // BarHKey
            // 
            this.BarHKey.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarHKey.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel11,
            this.BtnClose3,
            this.toolStripSeparator3,
            this.toolStripLabel13,
            this.BtnHKeyDisp,
            this.toolStripLabel23,
            this.LblHKeyType});
            this.BarHKey.Location = new System.Drawing.Point(0, 0);
            this.BarHKey.Name = "BarHKey";
            this.BarHKey.Size = new System.Drawing.Size(703, 25);
            this.BarHKey.TabIndex = 1;
            // 
            // toolStripLabel11
            //
            this.toolStripLabel11.Name = "toolStripLabel11";
            this.toolStripLabel11.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel11.Text = "    ";
            //
            // BtnClose3
            //
            this.BtnClose3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose3.ForeColor = System.Drawing.Color.Teal;
            this.BtnClose3.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose3.Image")));
            this.BtnClose3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose3.Name = "BtnClose3";
            this.BtnClose3.Size = new System.Drawing.Size(96, 22);
            this.BtnClose3.Text = AlneNix.MessageTranslator.TransMsg(33962);
            this.BtnClose3.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripLabel13
            //
            this.toolStripLabel13.Name = "toolStripLabel13";
            this.toolStripLabel13.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel13.Text = "  ";
            //
            // BtnHKeyDisp
            //
            this.BtnHKeyDisp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHKeyDisp.Image = ((System.Drawing.Image)(resources.GetObject("btnHKeyDisp.Image")));
            this.BtnHKeyDisp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHKeyDisp.Name = "btnHKeyDisp";
            this.BtnHKeyDisp.Size = new System.Drawing.Size(60, 22);
            this.BtnHKeyDisp.Text = AlneNix.MessageTranslator.TransMsg(32330);
            this.BtnHKeyDisp.ToolTipText = AlneNix.MessageTranslator.TransMsg(39533);
            this.BtnHKeyDisp.Click += new System.EventHandler(this.BtnHKeyDisp_Click);
            //
            // toolStripLabel23
            //
            this.toolStripLabel23.Name = "toolStripLabel23";
            this.toolStripLabel23.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel23.Text = "  ";
            // 
            // LblHKeyType
            //
            this.LblHKeyType.Name = "LblHKeyType";
            this.LblHKeyType.Size = new System.Drawing.Size(104, 22);
            this.LblHKeyType.Text = AlneNix.MessageTranslator.TransMsg(39266);
            //
            // TabUser
            //
            this.TabUser.Controls.Add(this.GridUser);
            this.TabUser.Controls.Add(this.BarUser);
            this.TabUser.Location = new System.Drawing.Point(4, 22);
            this.TabUser.Name = "TabUser";
            this.TabUser.Padding = new System.Windows.Forms.Padding(3);
            this.TabUser.Size = new System.Drawing.Size(703, 528);
            this.TabUser.TabIndex = 7;
            this.TabUser.Text = AlneNix.MessageTranslator.TransMsg(3928);
            this.TabUser.UseVisualStyleBackColor = true;
            //
            // GridUser
            //
            this.GridUser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridUser.Location = new System.Drawing.Point(3, 28);
            this.GridUser.Name = "GridUser";
            this.GridUser.RowTemplate.Height = 21;
            this.GridUser.Size = new System.Drawing.Size(697, 497);
            this.GridUser.TabIndex = 15;
            this.GridUser.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.GridUser_CellFormatting);
            //
            // BarUser
            //
            this.BarUser.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel18,
            this.BtnClose7,
            this.toolStripSeparator4,
            this.toolStripLabel15,
            this.BtnUser,
            this.toolStripLabel24,
            this.BtnClear,
            this.toolStripLabel20,
            this.BtnDelete});
            this.BarUser.Location = new System.Drawing.Point(3, 3);
            this.BarUser.Name = "BarUser";
            this.BarUser.Size = new System.Drawing.Size(697, 25);
            this.BarUser.TabIndex = 14;
            //
            // toolStripLabel18
            //
            this.toolStripLabel18.Name = "toolStripLabel18";
            this.toolStripLabel18.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel18.Text = "    ";
            //
            // BtnClose7
            //
            this.BtnClose7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose7.ForeColor = System.Drawing.Color.Teal;
            this.BtnClose7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose7.Name = "BtnClose7";
            this.BtnClose7.Size = new System.Drawing.Size(60, 22);
            this.BtnClose7.Text = AlneNix.MessageTranslator.TransMsg(3928);
            this.BtnClose7.Click += new System.EventHandler(this.BtnClose_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripLabel15
            //
            this.toolStripLabel15.Name = "toolStripLabel15";
            this.toolStripLabel15.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel15.Text = "  ";
            //
            // BtnUser
            //
            this.BtnUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser.Name = "BtnUser";
            this.BtnUser.Size = new System.Drawing.Size(60, 22);
            this.BtnUser.Text = AlneNix.MessageTranslator.TransMsg(32334);
            this.BtnUser.ToolTipText = "\r\n";
            this.BtnUser.Click += new System.EventHandler(this.BtnUser_Click);
            //
            // toolStripLabel24
            //
            this.toolStripLabel24.Name = "toolStripLabel24";
            this.toolStripLabel24.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel24.Text = "  ";
            //
            // BtnClear
            //
            this.BtnClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClear.Image = ((System.Drawing.Image)(resources.GetObject("BtnClear.Image")));
            this.BtnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(60, 22);
            this.BtnClear.Text = AlneNix.MessageTranslator.TransMsg(13715);
            this.BtnClear.ToolTipText = AlneNix.MessageTranslator.TransMsg(32335);
            this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            //
            // toolStripLabel20
            //
            this.toolStripLabel20.Name = "toolStripLabel20";
            this.toolStripLabel20.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel20.Text = "  ";
            //
            // BtnDelete
            //
            this.BtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDelete.Image = ((System.Drawing.Image)(resources.GetObject("BtnDelete.Image")));
            this.BtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Size = new System.Drawing.Size(144, 22);
            this.BtnDelete.Text = AlneNix.MessageTranslator.TransMsg(32336);
            this.BtnDelete.ToolTipText = AlneNix.MessageTranslator.TransMsg(32337);
            this.BtnDelete.Visible = false;
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // TabLog
            //
            this.TabLog.Controls.Add(this.GridLog);
            this.TabLog.Controls.Add(this.BarLog);
            this.TabLog.Location = new System.Drawing.Point(4, 22);
            this.TabLog.Name = "TabLog";
            this.TabLog.Padding = new System.Windows.Forms.Padding(3);
            this.TabLog.Size = new System.Drawing.Size(703, 528);
            this.TabLog.TabIndex = 4;
            this.TabLog.Text = AlneNix.MessageTranslator.TransMsg(32338);
            this.TabLog.UseVisualStyleBackColor = true;
            // 
            // GridLog
            //
            this.GridLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridLog.Location = new System.Drawing.Point(3, 28);
            this.GridLog.Name = "GridLog";
            this.GridLog.RowTemplate.Height = 21;
            this.GridLog.Size = new System.Drawing.Size(697, 497);
            this.GridLog.TabIndex = 2;
            // 
            // BarLog
            // 
            this.BarLog.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel7,
            this.BtnClose4,
            this.toolStripSeparator5,
            this.toolStripLabel17,
            this.BtnLogHyouji,
            this.toolStripLabel9,
            this.BtnLogKikan,
            this.toolStripLabel8,
            this.BtnLogLevel,
            this.EditLogLevel,
            this.toolStripLabel10,
            this.DDBtnDel,
            this.toolStripLabel12});
            this.BarLog.Location = new System.Drawing.Point(3, 3);
            this.BarLog.Name = "BarLog";
            this.BarLog.Size = new System.Drawing.Size(697, 25);
            this.BarLog.TabIndex = 3;
            //
            // toolStripLabel7
            //
            this.toolStripLabel7.Name = "toolStripLabel7";
            this.toolStripLabel7.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel7.Text = "    ";
            //
            // BtnClose4
            //
            this.BtnClose4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose4.ForeColor = System.Drawing.Color.Teal;
            this.BtnClose4.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose4.Image")));
            this.BtnClose4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose4.Name = "BtnClose4";
            this.BtnClose4.Size = new System.Drawing.Size(144, 22);
            this.BtnClose4.Text = AlneNix.MessageTranslator.TransMsg(32339);
            this.BtnClose4.Click += new System.EventHandler(this.BtnClose_Click);
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripLabel17
            //
            this.toolStripLabel17.Name = "toolStripLabel17";
            this.toolStripLabel17.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel17.Text = "  ";
            //
            // BtnLogHyouji
            //
            this.BtnLogHyouji.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnLogHyouji.Image = ((System.Drawing.Image)(resources.GetObject("BtnLogHyouji.Image")));
            this.BtnLogHyouji.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnLogHyouji.Name = "BtnLogHyouji";
            this.BtnLogHyouji.Size = new System.Drawing.Size(36, 22);
            this.BtnLogHyouji.Text = AlneNix.MessageTranslator.TransMsg(3927);
            this.BtnLogHyouji.ToolTipText = AlneNix.MessageTranslator.TransMsg(32340);
            this.BtnLogHyouji.Click += new System.EventHandler(this.BtnLogHyouji_Click);
            //
            // toolStripLabel9
            //
            this.toolStripLabel9.Name = "toolStripLabel9";
            this.toolStripLabel9.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel9.Text = "  ";
            //
            // BtnLogKikan
            //
            this.BtnLogKikan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnLogKikan.Image = ((System.Drawing.Image)(resources.GetObject("BtnLogKikan.Image")));
            this.BtnLogKikan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnLogKikan.Name = "BtnLogKikan";
            this.BtnLogKikan.Size = new System.Drawing.Size(81, 22);
            this.BtnLogKikan.Text = AlneNix.MessageTranslator.TransMsg(32341);
            this.BtnLogKikan.ToolTipText = AlneNix.MessageTranslator.TransMsg(32342);
            this.BtnLogKikan.Click += new System.EventHandler(this.BtnLogKikan_Click);
            //
            // toolStripLabel8
            //
            this.toolStripLabel8.Name = "toolStripLabel8";
            this.toolStripLabel8.Size = new System.Drawing.Size(20, 22);
            this.toolStripLabel8.Text = "   ";
            //
            // BtnLogLevel
            //
            this.BtnLogLevel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnLogLevel.Image = ((System.Drawing.Image)(resources.GetObject("BtnLogLevel.Image")));
            this.BtnLogLevel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnLogLevel.Name = "BtnLogLevel";
            this.BtnLogLevel.Size = new System.Drawing.Size(96, 22);
            this.BtnLogLevel.Text = AlneNix.MessageTranslator.TransMsg(32343);
            this.BtnLogLevel.ToolTipText = AlneNix.MessageTranslator.TransMsg(32344);
            this.BtnLogLevel.Click += new System.EventHandler(this.BtnLogLevel_Click);
            //
            // EditLogLevel
            //
            this.EditLogLevel.Name = "EditLogLevel";
            this.EditLogLevel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.EditLogLevel.Size = new System.Drawing.Size(20, 25);
            this.EditLogLevel.Text = "0";
            this.EditLogLevel.ToolTipText = AlneNix.MessageTranslator.TransMsg(32344);
            //
            // toolStripLabel10
            //
            this.toolStripLabel10.Name = "toolStripLabel10";
            this.toolStripLabel10.Size = new System.Drawing.Size(52, 22);
            this.toolStripLabel10.Text = "  　　　";
            //
            // DDBtnDel
            //
            this.DDBtnDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DDBtnDel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DDBtnDelAll,
            this.DDBtnDelSelected});
            this.DDBtnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DDBtnDel.Name = "DDBtnDel";
            this.DDBtnDel.Size = new System.Drawing.Size(45, 22);
            this.DDBtnDel.Text = AlneNix.MessageTranslator.TransMsg(3772);
            //
            // DDBtnDelAll
            //
            this.DDBtnDelAll.Name = "DDBtnDelAll";
            this.DDBtnDelAll.Size = new System.Drawing.Size(232, 22);
            this.DDBtnDelAll.Text = AlneNix.MessageTranslator.TransMsg(32345);
            this.DDBtnDelAll.Click += new System.EventHandler(this.DDBtnDelAll_Click);
            //
            // DDBtnDelSelected
            //
            this.DDBtnDelSelected.Name = "DDBtnDelSelected";
            this.DDBtnDelSelected.Size = new System.Drawing.Size(232, 22);
            this.DDBtnDelSelected.Text = AlneNix.MessageTranslator.TransMsg(32346);
            this.DDBtnDelSelected.Click += new System.EventHandler(this.DDBtnDelSelected_Click);
            //
            // toolStripLabel12
            //
            this.toolStripLabel12.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel12.Name = "toolStripLabel12";
            this.toolStripLabel12.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel12.Text = "    ";
            //
            // TabYobi
            //
            this.TabYobi.Controls.Add(this.GrpHowToYobiKaijo);
            this.TabYobi.Controls.Add(this.LblYobi3);
            this.TabYobi.Controls.Add(this.LblYobi2);
            this.TabYobi.Controls.Add(this.BtnYobi);
            this.TabYobi.Controls.Add(this.LblYobi1);
            this.TabYobi.Controls.Add(this.BarYobi);
            this.TabYobi.Location = new System.Drawing.Point(4, 22);
            this.TabYobi.Name = "TabYobi";
            this.TabYobi.Padding = new System.Windows.Forms.Padding(3);
            this.TabYobi.Size = new System.Drawing.Size(703, 528);
            this.TabYobi.TabIndex = 6;
            this.TabYobi.Text = AlneNix.MessageTranslator.TransMsg(32354);
            this.TabYobi.UseVisualStyleBackColor = true;
            //
            // GrpHowToYobiKaijo
            //
            this.GrpHowToYobiKaijo.Controls.Add(this.RbYobiKaijoOnNet);
            this.GrpHowToYobiKaijo.Controls.Add(this.RbYobiKaijoOnPW);
            this.GrpHowToYobiKaijo.Location = new System.Drawing.Point(29, 227);
            this.GrpHowToYobiKaijo.Name = "GrpHowToYobiKaijo";
            this.GrpHowToYobiKaijo.Size = new System.Drawing.Size(264, 64);
            this.GrpHowToYobiKaijo.TabIndex = 54;
            this.GrpHowToYobiKaijo.TabStop = false;
            this.GrpHowToYobiKaijo.Text = AlneNix.MessageTranslator.TransMsg(21765);
            // 
            // RbYobiKaijoOnNet
            // 
            this.RbYobiKaijoOnNet.AutoSize = true;
            this.RbYobiKaijoOnNet.Checked = true;
            this.RbYobiKaijoOnNet.Location = new System.Drawing.Point(6, 18);
            this.RbYobiKaijoOnNet.Name = "RbYobiKaijoOnNet";
            this.RbYobiKaijoOnNet.Size = new System.Drawing.Size(211, 16);
            this.RbYobiKaijoOnNet.TabIndex = 52;
            this.RbYobiKaijoOnNet.TabStop = true;
            this.RbYobiKaijoOnNet.Text = AlneNix.MessageTranslator.TransMsg(21767);
            this.RbYobiKaijoOnNet.UseVisualStyleBackColor = true;
            // 
            // RbYobiKaijoOnPW
            // 
            this.RbYobiKaijoOnPW.AutoSize = true;
            this.RbYobiKaijoOnPW.Location = new System.Drawing.Point(6, 40);
            this.RbYobiKaijoOnPW.Name = "RbYobiKaijoOnPW";
            this.RbYobiKaijoOnPW.Size = new System.Drawing.Size(213, 16);
            this.RbYobiKaijoOnPW.TabIndex = 53;
            this.RbYobiKaijoOnPW.Text = AlneNix.MessageTranslator.TransMsg(21766);
            this.RbYobiKaijoOnPW.UseVisualStyleBackColor = true;
            // 
            // LblYobi3
            // 
            this.LblYobi3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.LblYobi3.Location = new System.Drawing.Point(460, 41);
            this.LblYobi3.Name = "LblYobi3";
            this.LblYobi3.Size = new System.Drawing.Size(145, 58);
            this.LblYobi3.TabIndex = 51;
            this.LblYobi3.Text = AlneNix.MessageTranslator.TransMsg(35523);
            // 
            // LblYobi2
            // 
            this.LblYobi2.Location = new System.Drawing.Point(27, 165);
            this.LblYobi2.Name = "LblYobi2";
            this.LblYobi2.Size = new System.Drawing.Size(327, 45);
            this.LblYobi2.TabIndex = 50;
            this.LblYobi2.Text = AlneNix.MessageTranslator.TransMsg(32356);
            // 
            // BtnYobi
            // 
            this.BtnYobi.Location = new System.Drawing.Point(168, 295);
            this.BtnYobi.Name = "BtnYobi";
            this.BtnYobi.Size = new System.Drawing.Size(125, 21);
            this.BtnYobi.TabIndex = 49;
            this.BtnYobi.Text = AlneNix.MessageTranslator.TransMsg(33969);
            this.BtnYobi.UseVisualStyleBackColor = true;
            this.BtnYobi.Click += new System.EventHandler(this.BtnYobi_Click);
            // 
            // LblYobi1
            //
            this.LblYobi1.Location = new System.Drawing.Point(27, 41);
            this.LblYobi1.Name = "LblYobi1";
            this.LblYobi1.Size = new System.Drawing.Size(313, 115);
            this.LblYobi1.TabIndex = 45;
            this.LblYobi1.Text = AlneNix.MessageTranslator.TransMsg(33970) + AlneNix.MessageTranslator.TransMsg(33971) + AlneNix.MessageTranslator.TransMsg(32359);
            // 
            // BarYobi
            //
            this.BarYobi.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarYobi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel16,
            this.BtnClose6,
            this.toolStripSeparator7});
            this.BarYobi.Location = new System.Drawing.Point(3, 3);
            this.BarYobi.Name = "BarYobi";
            this.BarYobi.Size = new System.Drawing.Size(697, 25);
            this.BarYobi.TabIndex = 3;
            //
            // toolStripLabel16
            //
            this.toolStripLabel16.Name = "toolStripLabel16";
            this.toolStripLabel16.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel16.Text = "    ";
            //
            // BtnClose6
            //
            this.BtnClose6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose6.ForeColor = System.Drawing.Color.Teal;
            this.BtnClose6.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose6.Image")));
            this.BtnClose6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClose6.Name = "BtnClose6";
            this.BtnClose6.Size = new System.Drawing.Size(108, 22);
            this.BtnClose6.Text = AlneNix.MessageTranslator.TransMsg(32360);
            this.BtnClose6.Click += new System.EventHandler(this.BtnClose_Click);
            //
            // toolStripSeparator7
            //
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // TabMnge
            //
            this.TabMnge.Controls.Add(this.GridMnge);
            this.TabMnge.Controls.Add(this.BarMnge);
            this.TabMnge.Location = new System.Drawing.Point(4, 22);
            this.TabMnge.Name = "TabMnge";
            this.TabMnge.Padding = new System.Windows.Forms.Padding(3);
            this.TabMnge.Size = new System.Drawing.Size(703, 528);
            this.TabMnge.TabIndex = 8;
            this.TabMnge.Text = "Mnge";
            this.TabMnge.UseVisualStyleBackColor = true;
            //
            // GridMnge
            //
            this.GridMnge.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridMnge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridMnge.Location = new System.Drawing.Point(3, 28);
            this.GridMnge.Name = "GridMnge";
            this.GridMnge.RowTemplate.Height = 21;
            this.GridMnge.Size = new System.Drawing.Size(697, 497);
            this.GridMnge.TabIndex = 15;
            this.GridMnge.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.GridMnge_CellFormatting);
            //
            // BarMnge
            //
            this.BarMnge.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarMnge.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel21,
            this.BtnMnge,
            this.toolStripSeparator8,
            this.toolStripLabel22,
            this.BtnHyoujiMnge});
            this.BarMnge.Location = new System.Drawing.Point(3, 3);
            this.BarMnge.Name = "BarMnge";
            this.BarMnge.Size = new System.Drawing.Size(697, 25);
            this.BarMnge.TabIndex = 14;
            //
            // toolStripLabel21
            //
            this.toolStripLabel21.Name = "toolStripLabel21";
            this.toolStripLabel21.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel21.Text = "    ";
            //
            // BtnMnge
            //
            this.BtnMnge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMnge.ForeColor = System.Drawing.Color.Teal;
            this.BtnMnge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMnge.Name = "BtnMnge";
            this.BtnMnge.Size = new System.Drawing.Size(71, 22);
            this.BtnMnge.Text = "MngeData";
            this.BtnMnge.Click += new System.EventHandler(this.BtnClose_Click);
            //
            // toolStripSeparator8
            //
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripLabel22
            //
            this.toolStripLabel22.Name = "toolStripLabel22";
            this.toolStripLabel22.Size = new System.Drawing.Size(16, 22);
            this.toolStripLabel22.Text = "  ";
            //
            // BtnHyoujiMnge
            //
            this.BtnHyoujiMnge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHyoujiMnge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHyoujiMnge.Name = "BtnHyoujiMnge";
            this.BtnHyoujiMnge.Size = new System.Drawing.Size(36, 22);
            this.BtnHyoujiMnge.Text = AlneNix.MessageTranslator.TransMsg(3927);
            this.BtnHyoujiMnge.ToolTipText = "\r\n";
            this.BtnHyoujiMnge.Click += new System.EventHandler(this.BtnHyoujiMnge_Click);
            //
            // Footer
            //
            this.Footer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.flText});
            this.Footer.Location = new System.Drawing.Point(0, 554);
            this.Footer.Name = "Footer";
            this.Footer.Size = new System.Drawing.Size(711, 22);
            this.Footer.TabIndex = 2;
            this.Footer.Text = "statusStrip1";
            //
            // flText
            //
            this.flText.Name = "flText";
            this.flText.Size = new System.Drawing.Size(0, 17);
            //
            // LblOracle
            //
            this.LblOracle.ForeColor = System.Drawing.Color.Navy;
            this.LblOracle.Location = new System.Drawing.Point(186, 324);
            this.LblOracle.Name = "LblOracle";
            this.LblOracle.Size = new System.Drawing.Size(413, 22);
            this.LblOracle.TabIndex = 77;
            this.LblOracle.Text = AlneNix.MessageTranslator.TransMsg(35358);
            // 
            // ServiceSettingForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 576);
            this.Controls.Add(this.TabMain);
            this.Controls.Add(this.Footer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "ServiceSettingForm";
            this.Text = AlneNix.MessageTranslator.TransMsg(32361);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.SizeChanged += new System.EventHandler(this.Form_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            this.contextMenuStrip.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabService.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.BarService.ResumeLayout(false);
            this.BarService.PerformLayout();
            this.TabCfg.ResumeLayout(false);
            this.TabCfg.PerformLayout();
            this.BarCfg.ResumeLayout(false);
            this.BarCfg.PerformLayout();
            this.TabHKeySet.ResumeLayout(false);
            this.TabHKeySet.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.BarHkySet.ResumeLayout(false);
            this.BarHkySet.PerformLayout();
            this.TabHkey.ResumeLayout(false);
            this.TabHkey.PerformLayout();
            this.BarHKey.ResumeLayout(false);
            this.BarHKey.PerformLayout();
            this.TabUser.ResumeLayout(false);
            this.TabUser.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridUser)).EndInit();
            this.BarUser.ResumeLayout(false);
            this.BarUser.PerformLayout();
            this.TabLog.ResumeLayout(false);
            this.TabLog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridLog)).EndInit();
            this.BarLog.ResumeLayout(false);
            this.BarLog.PerformLayout();
            this.TabYobi.ResumeLayout(false);
            this.TabYobi.PerformLayout();
            this.GrpHowToYobiKaijo.ResumeLayout(false);
            this.GrpHowToYobiKaijo.PerformLayout();
            this.BarYobi.ResumeLayout(false);
            this.BarYobi.PerformLayout();
            this.TabMnge.ResumeLayout(false);
            this.TabMnge.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMnge)).EndInit();
            this.BarMnge.ResumeLayout(false);
            this.BarMnge.PerformLayout();
            this.Footer.ResumeLayout(false);
            this.Footer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void ShowConfigTabOnError()
        {
            this.TabMain.SelectedTab = this.TabCfg;//プロセスが無応答になるから最初は設定を開く
            this.SetFooter(AlneNix.MessageTranslator.TransMsg(32281));
        }
    }
}
