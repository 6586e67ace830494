using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaldaVel0
{
    public partial class DbToolForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbToolForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TabContDB = new System.Windows.Forms.TabControl();
            this.TabPageDbConn = new System.Windows.Forms.TabPage();
            this.FieldTypeCombo = new Inventory.DbTypeComboBox();
            this.ConfigPathLabel = new System.Windows.Forms.Label();
            this.DbConnHintLabel = new System.Windows.Forms.Label();
            this.ConfigPathBox = new AlneNix.TTextBoxLib();
            this.BrowseConfigButton = new System.Windows.Forms.Button();
            this.HeaderDbConn = new Inventory.PanelHeader();
            this.DbConnSaveButton = new System.Windows.Forms.ToolStripButton();
            this.FieldToolLabel = new System.Windows.Forms.ToolStripLabel();
            this.ServerNameBox = new Inventory.LabeledEditControl();
            this.ServerUserBox = new Inventory.LabeledEditControl();
            this.ServerPasswordBox = new Inventory.LabeledEditControl();
            this.EdtPassword = new Inventory.LabeledEditControl();
            this.DatabaseNameBox = new Inventory.LabeledEditControl();
            this.DbTypeCombo = new Inventory.DbTypeComboBox();
            this.ConnTypeCombo = new Inventory.DbTypeComboBox();
            this.ServerLabel = new System.Windows.Forms.Label();
            this.DbConnPanel = new System.Windows.Forms.Panel();
            this.UserLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.DatabaseLabel = new System.Windows.Forms.Label();
            this.DbTypeLabel = new System.Windows.Forms.Label();
            this.SnapshotGroup = new System.Windows.Forms.GroupBox();
            this.SnapshotApplyButton = new System.Windows.Forms.Button();
            this.SnapshotCombo = new Inventory.DbTypeComboBox();
            this.SnapshotInfoBox = new System.Windows.Forms.TextBox();
            this.CollationFixButton = new System.Windows.Forms.Button();
            this.AutoStatsOffButton = new System.Windows.Forms.Button();
            this.CollationWarningBox = new System.Windows.Forms.TextBox();
            this.AutoStatsCombo = new Inventory.DbTypeComboBox();
            this.TabPageMngConn = new System.Windows.Forms.TabPage();
            this.ReCreateLabel1 = new System.Windows.Forms.Label();
            this.HeaderMnge = new Inventory.PanelHeader();
            this.MngeSaveButton = new System.Windows.Forms.ToolStripButton();
            this.MngeInfoLabel = new System.Windows.Forms.ToolStripLabel();
            this.MngeRunButton = new System.Windows.Forms.ToolStripButton();
            this.FieldToolButton2 = new System.Windows.Forms.ToolStripButton();
            this.FieldToolButton3 = new System.Windows.Forms.ToolStripButton();
            this.ManageConnCheck = new Inventory.SettingCheckBox();
            this.MngServerNameBox = new Inventory.LabeledEditControl();
            this.MngUserBox = new Inventory.LabeledEditControl();
            this.MngPasswordBox = new Inventory.LabeledEditControl();
            this.MngDatabaseBox = new Inventory.LabeledEditControl();
            this.MngSchemaBox = new Inventory.LabeledEditControl();
            this.MngDbTypeCombo = new Inventory.DbTypeComboBox();
            this.MngConnTypeCombo = new Inventory.DbTypeComboBox();
            this.TabPageOptions = new System.Windows.Forms.TabPage();
            this.Grid = new Inventory.SettingGrid();
            this.HeaderTblSetting = new Inventory.PanelHeader();
            this.KetaCalcButton = new System.Windows.Forms.ToolStripButton();
            this.MojiKetaButton = new System.Windows.Forms.ToolStripButton();
            this.DecimalPointButton = new System.Windows.Forms.ToolStripButton();
            this.MngeRefreshButton = new System.Windows.Forms.ToolStripButton();
            this.CheckOtherButton = new System.Windows.Forms.ToolStripButton();
            this.MenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.CheckAllButton = new System.Windows.Forms.ToolStripButton();
            this.CheckDecimalButton = new System.Windows.Forms.ToolStripButton();
            this.CreateTab = new System.Windows.Forms.TabPage();
            this.MenuMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CreateGrid = new System.Windows.Forms.DataGridView();
            this.HeaderCreate = new Inventory.PanelHeader();
            this.CreateAddButton = new System.Windows.Forms.ToolStripButton();
            this.CreateDeleteButton = new System.Windows.Forms.ToolStripButton();
            this.LicenseButton = new System.Windows.Forms.ToolStripButton();
            this.ReCreateDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.CreateToolSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.CreateSaveButton = new System.Windows.Forms.ToolStripButton();
            this.FieldToolButton4 = new System.Windows.Forms.ToolStripButton();
            this.ReCreateSwapButton = new System.Windows.Forms.ToolStripButton();
            this.MngConnTab = new System.Windows.Forms.TabPage();
            this.MngSplitter = new System.Windows.Forms.SplitContainer();
            this.MngScriptBox = new AlneNix.TTextBoxLib();
            this.MngOutputBox = new AlneNix.TTextBoxLib();
            this.HeaderVer = new Inventory.PanelHeader();
            this.CreateTablesButton = new System.Windows.Forms.ToolStripButton();
            this.StatusLabel = new System.Windows.Forms.ToolStripLabel();
            this.CheckTablesButton = new System.Windows.Forms.ToolStripButton();
            this.TabPageFuku = new System.Windows.Forms.TabPage();
            this.ReCreateLabel2 = new System.Windows.Forms.Label();
            this.HeaderFuku = new Inventory.PanelHeader();
            this.FukuSaveButton = new System.Windows.Forms.ToolStripButton();
            this.DbNameBox = new Inventory.LabeledEditControl();
            this.FukuUserBox = new Inventory.LabeledEditControl();
            this.FukuPasswordBox = new Inventory.LabeledEditControl();
            this.FukuDatabaseBox = new Inventory.LabeledEditControl();
            this.FukuSchemaBox = new Inventory.LabeledEditControl();
            this.FukuDbTypeCombo = new Inventory.DbTypeComboBox();
            this.FukuConnTypeCombo = new Inventory.DbTypeComboBox();
            this.TabPageFMRP = new System.Windows.Forms.TabPage();
            this.ReCreateLabel3 = new System.Windows.Forms.Label();
            this.HeaderFMRP = new Inventory.PanelHeader();
            this.FmrpSaveButton = new System.Windows.Forms.ToolStripButton();
            this.ColumnBox = new Inventory.LabeledEditControl();
            this.FmrpUserBox = new Inventory.LabeledEditControl();
            this.FmrpPasswordBox = new Inventory.LabeledEditControl();
            this.FmrpDatabaseBox = new Inventory.LabeledEditControl();
            this.FmrpSchemaBox = new Inventory.LabeledEditControl();
            this.FmrpDbTypeCombo = new Inventory.DbTypeComboBox();
            this.FmrpConnTypeCombo = new Inventory.DbTypeComboBox();
            this.DictTab = new System.Windows.Forms.TabPage();
            this.DictSplitter = new System.Windows.Forms.SplitContainer();
            this.DictNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.DictFirstButton = new System.Windows.Forms.ToolStripButton();
            this.DictPositionLabel = new System.Windows.Forms.ToolStripLabel();
            this.DictPrevButton = new System.Windows.Forms.ToolStripButton();
            this.DictNextButton = new System.Windows.Forms.ToolStripButton();
            this.DictLastButton = new System.Windows.Forms.ToolStripButton();
            this.DictSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DictPageBox = new System.Windows.Forms.ToolStripTextBox();
            this.DictSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.DictSaveButton = new System.Windows.Forms.ToolStripButton();
            this.DictCancelButton = new System.Windows.Forms.ToolStripButton();
            this.DictSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.DatabaseGrid = new System.Windows.Forms.DataGridView();
            this.DictBottomNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.DictBottomFirstButton = new System.Windows.Forms.ToolStripButton();
            this.DictBottomPositionLabel = new System.Windows.Forms.ToolStripLabel();
            this.DictBottomPrevButton = new System.Windows.Forms.ToolStripButton();
            this.DictBottomNextButton = new System.Windows.Forms.ToolStripButton();
            this.DictBottomLastButton = new System.Windows.Forms.ToolStripButton();
            this.DictBottomSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DictBottomPageBox = new System.Windows.Forms.ToolStripTextBox();
            this.DictBottomSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.DictBottomSaveButton = new System.Windows.Forms.ToolStripButton();
            this.DictBottomCancelButton = new System.Windows.Forms.ToolStripButton();
            this.DictBottomSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.DictDetailGrid = new System.Windows.Forms.DataGridView();
            this.HeaderDict = new Inventory.PanelHeader();
            this.DictSearchButton = new System.Windows.Forms.ToolStripButton();
            this.DatabasePathBox = new System.Windows.Forms.ToolStripTextBox();
            this.DictAddButton = new System.Windows.Forms.ToolStripButton();
            this.DictMenuDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.DictMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.DictMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.DictMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.DictMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.FieldMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DictEditButton = new System.Windows.Forms.ToolStripButton();
            this.FieldToolButton1 = new System.Windows.Forms.ToolStripButton();
            this.DictDeleteButton = new System.Windows.Forms.ToolStripButton();
            this.DebugButton = new System.Windows.Forms.ToolStripButton();
            this.FieldAddTab = new System.Windows.Forms.TabPage();
            this.SnapshotServerBox = new Inventory.LabeledEditControl();
            this.ReCreateNoteLabel = new System.Windows.Forms.Label();
            this.FieldAddDefaultLabel = new System.Windows.Forms.Label();
            this.FieldAddDefaultBox = new System.Windows.Forms.TextBox();
            this.HeaderFieldAdd = new Inventory.PanelHeader();
            this.FieldAddSaveButton = new System.Windows.Forms.ToolStripButton();
            this.FieldAddInfoLabel = new System.Windows.Forms.ToolStripLabel();
            this.FieldAddRunButton = new System.Windows.Forms.ToolStripButton();
            this.FieldAddStatusLabel = new System.Windows.Forms.ToolStripLabel();
            this.FieldAddSizeBox = new Inventory.LabeledEditControl();
            this.FieldAddTypeRadio = new AlneNix.RadioButtonGroup();
            this.FieldAddCheckList = new System.Windows.Forms.CheckedListBox();
            this.FieldAddNameBox = new Inventory.LabeledEditControl();
            this.FieldDelTab = new System.Windows.Forms.TabPage();
            this.FieldDelNameBox = new System.Windows.Forms.TextBox();
            this.FieldDelNameLabel = new System.Windows.Forms.Label();
            this.FieldDelTypeLabel = new System.Windows.Forms.Label();
            this.HeaderFieldDel = new Inventory.PanelHeader();
            this.FieldDelSaveButton = new System.Windows.Forms.ToolStripButton();
            this.FieldDelInfoLabel = new System.Windows.Forms.ToolStripLabel();
            this.FieldDelRunButton = new System.Windows.Forms.ToolStripButton();
            this.FieldDelFieldList = new System.Windows.Forms.CheckedListBox();
            this.FieldDelKeyList = new System.Windows.Forms.CheckedListBox();
            this.ReCreateTab = new System.Windows.Forms.TabPage();
            this.ReCreateSourceLabel = new System.Windows.Forms.Label();
            this.ReCreateTargetLabel = new System.Windows.Forms.Label();
            this.ReCreateSourceList = new System.Windows.Forms.ListBox();
            this.ReCreateTargetList = new System.Windows.Forms.ListBox();
            this.ReCreateInfoLabel = new System.Windows.Forms.Label();
            this.HeaderReCreate = new Inventory.PanelHeader();
            this.ReCreateSaveButton = new System.Windows.Forms.ToolStripButton();
            this.ReCreateRefreshButton = new System.Windows.Forms.ToolStripButton();
            this.ReCreateStatusLabel = new System.Windows.Forms.ToolStripLabel();
            this.ReCreateStopButton = new System.Windows.Forms.ToolStripButton();
            this.ReCreateInfoTitle = new System.Windows.Forms.ToolStripLabel();
            this.ReCreateRunButton = new System.Windows.Forms.ToolStripButton();
            this.ReCreateCountLabel = new System.Windows.Forms.ToolStripLabel();
            this.ReCreateLogButton = new System.Windows.Forms.ToolStripButton();
            this.ReCreateTableList = new System.Windows.Forms.CheckedListBox();
            this.VersionTab = new System.Windows.Forms.TabPage();
            this.OptionSplitter = new System.Windows.Forms.SplitContainer();
            this.OptionTabControl = new System.Windows.Forms.TabControl();
            this.OptionTabPage1 = new System.Windows.Forms.TabPage();
            this.VersionUpdateButton = new System.Windows.Forms.Button();
            this.SnapshotStatusLabel = new System.Windows.Forms.Label();
            this.VersionCheckButton = new System.Windows.Forms.Button();
            this.SnapshotOffButton = new System.Windows.Forms.Button();
            this.VersionLabel1 = new System.Windows.Forms.Label();
            this.SnapshotLabel = new System.Windows.Forms.Label();
            this.VersionLabel3 = new System.Windows.Forms.Label();
            this.SnapshotOnButton = new System.Windows.Forms.Button();
            this.VersionLabel2 = new System.Windows.Forms.Label();
            this.VersionLabel4 = new System.Windows.Forms.Label();
            this.AutoStatsOnButton = new System.Windows.Forms.Button();
            this.OptionTabPage2 = new System.Windows.Forms.TabPage();
            this.OptionLabel = new System.Windows.Forms.Label();
            this.OptionButton = new System.Windows.Forms.Button();
            this.DictBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.TabContDB.SuspendLayout();
            this.TabPageDbConn.SuspendLayout();
            this.HeaderDbConn.SuspendLayout();
            this.DbConnPanel.SuspendLayout();
            this.SnapshotGroup.SuspendLayout();
            this.TabPageMngConn.SuspendLayout();
            this.HeaderMnge.SuspendLayout();
            this.TabPageOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.HeaderTblSetting.SuspendLayout();
            this.CreateTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CreateGrid)).BeginInit();
            this.HeaderCreate.SuspendLayout();
            this.MngConnTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MngSplitter)).BeginInit();
            this.MngSplitter.Panel1.SuspendLayout();
            this.MngSplitter.Panel2.SuspendLayout();
            this.MngSplitter.SuspendLayout();
            this.HeaderVer.SuspendLayout();
            this.TabPageFuku.SuspendLayout();
            this.HeaderFuku.SuspendLayout();
            this.TabPageFMRP.SuspendLayout();
            this.HeaderFMRP.SuspendLayout();
            this.DictTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DictSplitter)).BeginInit();
            this.DictSplitter.Panel1.SuspendLayout();
            this.DictSplitter.Panel2.SuspendLayout();
            this.DictSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DictNavigator)).BeginInit();
            this.DictNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DatabaseGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DictBottomNavigator)).BeginInit();
            this.DictBottomNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DictDetailGrid)).BeginInit();
            this.HeaderDict.SuspendLayout();
            this.FieldAddTab.SuspendLayout();
            this.HeaderFieldAdd.SuspendLayout();
            this.FieldDelTab.SuspendLayout();
            this.HeaderFieldDel.SuspendLayout();
            this.ReCreateTab.SuspendLayout();
            this.HeaderReCreate.SuspendLayout();
            this.VersionTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OptionSplitter)).BeginInit();
            this.OptionSplitter.Panel2.SuspendLayout();
            this.OptionSplitter.SuspendLayout();
            this.OptionTabControl.SuspendLayout();
            this.OptionTabPage1.SuspendLayout();
            this.OptionTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DictBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // TabContDB
            // 
            this.TabContDB.Controls.Add(this.TabPageDbConn);
            this.TabContDB.Controls.Add(this.TabPageMngConn);
            this.TabContDB.Controls.Add(this.TabPageOptions);
            this.TabContDB.Controls.Add(this.CreateTab);
            this.TabContDB.Controls.Add(this.MngConnTab);
            this.TabContDB.Controls.Add(this.TabPageFuku);
            this.TabContDB.Controls.Add(this.TabPageFMRP);
            this.TabContDB.Controls.Add(this.DictTab);
            this.TabContDB.Controls.Add(this.FieldAddTab);
            this.TabContDB.Controls.Add(this.FieldDelTab);
            this.TabContDB.Controls.Add(this.ReCreateTab);
            this.TabContDB.Controls.Add(this.VersionTab);
            this.TabContDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabContDB.Location = new System.Drawing.Point(0, 0);
            this.TabContDB.Multiline = true;
            this.TabContDB.Name = "TabContDB";
            this.TabContDB.SelectedIndex = 0;
            this.TabContDB.Size = new System.Drawing.Size(1081, 561);
            this.TabContDB.TabIndex = 95;
            this.TabContDB.SelectedIndexChanged += new System.EventHandler(this.OnTabSelectedChanged);
            // 
            // TabPageDbConn
            // 
            this.TabPageDbConn.Controls.Add(this.FieldTypeCombo);
            this.TabPageDbConn.Controls.Add(this.ConfigPathLabel);
            this.TabPageDbConn.Controls.Add(this.DbConnHintLabel);
            this.TabPageDbConn.Controls.Add(this.ConfigPathBox);
            this.TabPageDbConn.Controls.Add(this.BrowseConfigButton);
            this.TabPageDbConn.Controls.Add(this.HeaderDbConn);
            this.TabPageDbConn.Controls.Add(this.ServerNameBox);
            this.TabPageDbConn.Controls.Add(this.ServerUserBox);
            this.TabPageDbConn.Controls.Add(this.ServerPasswordBox);
            this.TabPageDbConn.Controls.Add(this.EdtPassword);
            this.TabPageDbConn.Controls.Add(this.DatabaseNameBox);
            this.TabPageDbConn.Controls.Add(this.DbTypeCombo);
            this.TabPageDbConn.Controls.Add(this.ConnTypeCombo);
            this.TabPageDbConn.Controls.Add(this.ServerLabel);
            this.TabPageDbConn.Controls.Add(this.DbConnPanel);
            this.TabPageDbConn.Controls.Add(this.SnapshotGroup);
            this.TabPageDbConn.Location = new System.Drawing.Point(4, 22);
            this.TabPageDbConn.Name = "TabPageDbConn";
            this.TabPageDbConn.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageDbConn.Size = new System.Drawing.Size(1073, 535);
            this.TabPageDbConn.TabIndex = 0;
            this.TabPageDbConn.Text = AlneNix.MessageTranslator.TransMsg(29162);
            this.TabPageDbConn.UseVisualStyleBackColor = true;
            // 
            // CmbLangforDBTool
            // 
            this.FieldTypeCombo._BxWidth = 230;
            this.FieldTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(35354);
            this.FieldTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.FieldTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FieldTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FieldTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FieldTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FieldTypeCombo._PropertyName = "";
            this.FieldTypeCombo._PullDownList = "";
            this.FieldTypeCombo._StrVal = "";
            this.FieldTypeCombo._UseSSBinding = false;
            this.FieldTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.FieldTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FieldTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.FieldTypeCombo.DataSource = null;
            this.FieldTypeCombo.DropDownWidth = 123;
            this.FieldTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FieldTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FieldTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FieldTypeCombo.Location = new System.Drawing.Point(33, 239);
            this.FieldTypeCombo.Name = "CmbLangforDBTool";
            this.FieldTypeCombo.SelectedIndex = -1;
            this.FieldTypeCombo.SelectedValue = null;
            this.FieldTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.FieldTypeCombo.TabIndex = 67;
            // 
            // label1
            // 
            this.ConfigPathLabel.AutoSize = true;
            this.ConfigPathLabel.Location = new System.Drawing.Point(33, 46);
            this.ConfigPathLabel.Name = "label1";
            this.ConfigPathLabel.Size = new System.Drawing.Size(118, 12);
            this.ConfigPathLabel.TabIndex = 63;
            this.ConfigPathLabel.Text = AlneNix.MessageTranslator.TransMsg(32212);
            // 
            // LblNote
            // 
            this.DbConnHintLabel.ForeColor = System.Drawing.Color.Navy;
            this.DbConnHintLabel.Location = new System.Drawing.Point(555, 261);
            this.DbConnHintLabel.Name = "LblNote";
            this.DbConnHintLabel.Size = new System.Drawing.Size(219, 29);
            this.DbConnHintLabel.TabIndex = 59;
            this.DbConnHintLabel.Text = AlneNix.MessageTranslator.TransMsg(35358);
            // 
            // EdtCfgFolder
            // 
            this.ConfigPathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConfigPathBox.Location = new System.Drawing.Point(170, 42);
            this.ConfigPathBox.Name = "EdtCfgFolder";
            this.ConfigPathBox.Size = new System.Drawing.Size(825, 19);
            this.ConfigPathBox.TabIndex = 62;
            // 
            // BtnCfgFlder
            // 
            this.BrowseConfigButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BrowseConfigButton.Location = new System.Drawing.Point(1002, 38);
            this.BrowseConfigButton.Name = "BtnCfgFlder";
            this.BrowseConfigButton.Size = new System.Drawing.Size(22, 23);
            this.BrowseConfigButton.TabIndex = 61;
            this.BrowseConfigButton.Text = "…";
            this.BrowseConfigButton.UseVisualStyleBackColor = true;
            this.BrowseConfigButton.Click += new System.EventHandler(this.BrowseConfigFolder);
            // 
            // HeaderDbConn
            // 
            this.HeaderDbConn._AllUpOnClosing = false;
            this.HeaderDbConn._CanClose = true;
            this.HeaderDbConn._ColorBtn = true;
            this.HeaderDbConn._HeaderText = AlneNix.MessageTranslator.TransMsg(29163);
            this.HeaderDbConn.ClickThrough = false;
            this.HeaderDbConn.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderDbConn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DbConnSaveButton,
            this.FieldToolLabel});
            this.HeaderDbConn.Location = new System.Drawing.Point(3, 3);
            this.HeaderDbConn.Name = "HeaderDbConn";
            this.HeaderDbConn.Size = new System.Drawing.Size(1067, 25);
            this.HeaderDbConn.TabIndex = 2;
            this.HeaderDbConn.Text = "tHeaderStrp1";
            // 
            // BtnConnect
            // 
            this.DbConnSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DbConnSaveButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnConnect.Image")));
            this.DbConnSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DbConnSaveButton.Name = "BtnConnect";
            this.DbConnSaveButton.Size = new System.Drawing.Size(35, 22);
            this.DbConnSaveButton.Text = AlneNix.MessageTranslator.TransMsg(4116);
            this.DbConnSaveButton.Click += new System.EventHandler(this.ApplyDataConnection);
            // 
            // toolStripLabel3
            // 
            this.FieldToolLabel.Name = "toolStripLabel3";
            this.FieldToolLabel.Size = new System.Drawing.Size(19, 22);
            this.FieldToolLabel.Text = "　";
            // 
            // EdtServer
            // 
            this.ServerNameBox.BoxWidth = 230;
            this.ServerNameBox._Caption = AlneNix.MessageTranslator.TransMsg(6453);
            this.ServerNameBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerNameBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ServerNameBox._HintMsg = null;
            this.ServerNameBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ServerNameBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ServerNameBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerNameBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerNameBox._PropertyName = "";
            this.ServerNameBox._RowCount = 0;
            this.ServerNameBox._StrVal = "localhost";
            this.ServerNameBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ServerNameBox._UseSSBinding = false;
            this.ServerNameBox.BackColor = System.Drawing.Color.Transparent;
            this.ServerNameBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ServerNameBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ServerNameBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.ServerNameBox.Location = new System.Drawing.Point(33, 109);
            this.ServerNameBox.Name = "EdtServer";
            this.ServerNameBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ServerNameBox.Size = new System.Drawing.Size(368, 20);
            this.ServerNameBox.TabIndex = 2;
            this.ServerNameBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ServerNameBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ServerNameBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtDatabase
            // 
            this.ServerUserBox.BoxWidth = 230;
            this.ServerUserBox._Caption = AlneNix.MessageTranslator.TransMsg(4128);
            this.ServerUserBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerUserBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ServerUserBox._HintMsg = null;
            this.ServerUserBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ServerUserBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ServerUserBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerUserBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerUserBox._PropertyName = "";
            this.ServerUserBox._RowCount = 0;
            this.ServerUserBox._StrVal = "TxDemoData40";
            this.ServerUserBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ServerUserBox._UseSSBinding = false;
            this.ServerUserBox.BackColor = System.Drawing.Color.Transparent;
            this.ServerUserBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ServerUserBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ServerUserBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.ServerUserBox.Location = new System.Drawing.Point(33, 130);
            this.ServerUserBox.Name = "EdtDatabase";
            this.ServerUserBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ServerUserBox.Size = new System.Drawing.Size(368, 20);
            this.ServerUserBox.TabIndex = 3;
            this.ServerUserBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ServerUserBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ServerUserBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtSchema
            // 
            this.ServerPasswordBox.BoxWidth = 230;
            this.ServerPasswordBox._Caption = AlneNix.MessageTranslator.TransMsg(35356);
            this.ServerPasswordBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerPasswordBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ServerPasswordBox._HintMsg = null;
            this.ServerPasswordBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ServerPasswordBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ServerPasswordBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerPasswordBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ServerPasswordBox._PropertyName = "";
            this.ServerPasswordBox._RowCount = 0;
            this.ServerPasswordBox._StrVal = "dbo";
            this.ServerPasswordBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ServerPasswordBox._UseSSBinding = false;
            this.ServerPasswordBox.BackColor = System.Drawing.Color.Transparent;
            this.ServerPasswordBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ServerPasswordBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ServerPasswordBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.ServerPasswordBox.Location = new System.Drawing.Point(33, 151);
            this.ServerPasswordBox.Name = "EdtSchema";
            this.ServerPasswordBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ServerPasswordBox.Size = new System.Drawing.Size(368, 20);
            this.ServerPasswordBox.TabIndex = 4;
            this.ServerPasswordBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ServerPasswordBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ServerPasswordBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtPassword
            // 
            this.EdtPassword.BoxWidth = 230;
            this.EdtPassword._Caption = AlneNix.MessageTranslator.TransMsg(4107);
            this.EdtPassword._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.EdtPassword._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdtPassword._HintMsg = null;
            this.EdtPassword._ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.EdtPassword._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdtPassword.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.EdtPassword.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.EdtPassword._PropertyName = "";
            this.EdtPassword._RowCount = 0;
            this.EdtPassword._StrVal = AlneNix.MessageTranslator.TransMsg(35357);
            this.EdtPassword._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.EdtPassword._UseSSBinding = false;
            this.EdtPassword.BackColor = System.Drawing.Color.Transparent;
            this.EdtPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtPassword.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtPassword.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EdtPassword.Location = new System.Drawing.Point(33, 193);
            this.EdtPassword.Name = "EdtPassword";
            this.EdtPassword.PasswordChar = '●';
            this.EdtPassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EdtPassword.Size = new System.Drawing.Size(368, 20);
            this.EdtPassword.TabIndex = 6;
            this.EdtPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EdtPassword.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtPassword.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            this.EdtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EdtPassword_KeyDown);
            // 
            // EdtUser
            // 
            this.DatabaseNameBox.BoxWidth = 230;
            this.DatabaseNameBox._Caption = AlneNix.MessageTranslator.TransMsg(3923);
            this.DatabaseNameBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.DatabaseNameBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.DatabaseNameBox._HintMsg = null;
            this.DatabaseNameBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DatabaseNameBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.DatabaseNameBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.DatabaseNameBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.DatabaseNameBox._PropertyName = "";
            this.DatabaseNameBox._RowCount = 0;
            this.DatabaseNameBox._StrVal = "sa";
            this.DatabaseNameBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.DatabaseNameBox._UseSSBinding = false;
            this.DatabaseNameBox.BackColor = System.Drawing.Color.Transparent;
            this.DatabaseNameBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DatabaseNameBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DatabaseNameBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.DatabaseNameBox.Location = new System.Drawing.Point(33, 172);
            this.DatabaseNameBox.Name = "EdtUser";
            this.DatabaseNameBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.DatabaseNameBox.Size = new System.Drawing.Size(368, 20);
            this.DatabaseNameBox.TabIndex = 5;
            this.DatabaseNameBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.DatabaseNameBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DatabaseNameBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // CmbDBAuth
            // 
            this.DbTypeCombo._BxWidth = 230;
            this.DbTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(29164);
            this.DbTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.DbTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DbTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.DbTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.DbTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.DbTypeCombo._PropertyName = "";
            this.DbTypeCombo._PullDownList = "";
            this.DbTypeCombo._StrVal = "";
            this.DbTypeCombo._UseSSBinding = false;
            this.DbTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.DbTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DbTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.DbTypeCombo.DataSource = null;
            this.DbTypeCombo.DropDownWidth = 123;
            this.DbTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DbTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DbTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.DbTypeCombo.Location = new System.Drawing.Point(33, 88);
            this.DbTypeCombo.Name = "CmbDBAuth";
            this.DbTypeCombo.SelectedIndex = -1;
            this.DbTypeCombo.SelectedValue = null;
            this.DbTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.DbTypeCombo.TabIndex = 1;
            // 
            // CmbDBType
            // 
            this.ConnTypeCombo._BxWidth = 230;
            this.ConnTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(25979);
            this.ConnTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.ConnTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ConnTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ConnTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ConnTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ConnTypeCombo._PropertyName = "";
            this.ConnTypeCombo._PullDownList = "";
            this.ConnTypeCombo._StrVal = "";
            this.ConnTypeCombo._UseSSBinding = false;
            this.ConnTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.ConnTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ConnTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.ConnTypeCombo.DataSource = null;
            this.ConnTypeCombo.DropDownWidth = 123;
            this.ConnTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ConnTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ConnTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.ConnTypeCombo.Location = new System.Drawing.Point(33, 67);
            this.ConnTypeCombo.Name = "CmbDBType";
            this.ConnTypeCombo.SelectedIndex = -1;
            this.ConnTypeCombo.SelectedValue = null;
            this.ConnTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.ConnTypeCombo.TabIndex = 0;
            // 
            // label14
            // 
            this.ServerLabel.AutoSize = true;
            this.ServerLabel.ForeColor = System.Drawing.Color.Navy;
            this.ServerLabel.Location = new System.Drawing.Point(429, 74);
            this.ServerLabel.Name = "label14";
            this.ServerLabel.Size = new System.Drawing.Size(86, 12);
            this.ServerLabel.TabIndex = 58;
            this.ServerLabel.Text = AlneNix.MessageTranslator.TransMsg(20564);
            // 
            // panel1
            // 
            this.DbConnPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DbConnPanel.Controls.Add(this.UserLabel);
            this.DbConnPanel.Controls.Add(this.PasswordLabel);
            this.DbConnPanel.Controls.Add(this.DatabaseLabel);
            this.DbConnPanel.Controls.Add(this.DbTypeLabel);
            this.DbConnPanel.Location = new System.Drawing.Point(431, 95);
            this.DbConnPanel.Name = "panel1";
            this.DbConnPanel.Size = new System.Drawing.Size(240, 104);
            this.DbConnPanel.TabIndex = 57;
            // 
            // label13
            // 
            this.UserLabel.AutoSize = true;
            this.UserLabel.Location = new System.Drawing.Point(14, 61);
            this.UserLabel.Name = "label13";
            this.UserLabel.Size = new System.Drawing.Size(50, 12);
            this.UserLabel.TabIndex = 5;
            this.UserLabel.Text = "ORACLE";
            // 
            // label10
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PasswordLabel.Location = new System.Drawing.Point(14, 78);
            this.PasswordLabel.Name = "label10";
            this.PasswordLabel.Size = new System.Drawing.Size(148, 12);
            this.PasswordLabel.TabIndex = 2;
            this.PasswordLabel.Text = "21c、19c、18c、12cR2、12c、11gR2";
            // 
            // label9
            // 
            this.DatabaseLabel.AutoSize = true;
            this.DatabaseLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DatabaseLabel.Location = new System.Drawing.Point(14, 32);
            this.DatabaseLabel.Name = "label9";
            this.DatabaseLabel.Size = new System.Drawing.Size(107, 12);
            this.DatabaseLabel.TabIndex = 1;
            this.DatabaseLabel.Text = "2019、2017、2016、2014";
            // 
            // label8
            // 
            this.DbTypeLabel.AutoSize = true;
            this.DbTypeLabel.Location = new System.Drawing.Point(14, 15);
            this.DbTypeLabel.Name = "label8";
            this.DbTypeLabel.Size = new System.Drawing.Size(115, 12);
            this.DbTypeLabel.TabIndex = 0;
            this.DbTypeLabel.Text = "Microsoft SQL Server";
            // 
            // GBDBDetail
            // 
            this.SnapshotGroup.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SnapshotGroup.Controls.Add(this.SnapshotApplyButton);
            this.SnapshotGroup.Controls.Add(this.SnapshotCombo);
            this.SnapshotGroup.Controls.Add(this.SnapshotInfoBox);
            this.SnapshotGroup.Controls.Add(this.CollationFixButton);
            this.SnapshotGroup.Controls.Add(this.AutoStatsOffButton);
            this.SnapshotGroup.Controls.Add(this.CollationWarningBox);
            this.SnapshotGroup.Controls.Add(this.AutoStatsCombo);
            this.SnapshotGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SnapshotGroup.Location = new System.Drawing.Point(431, 225);
            this.SnapshotGroup.Name = "GBDBDetail";
            this.SnapshotGroup.Size = new System.Drawing.Size(423, 258);
            this.SnapshotGroup.TabIndex = 75;
            this.SnapshotGroup.TabStop = false;
            this.SnapshotGroup.Text = AlneNix.MessageTranslator.TransMsg(26447);
            // 
            // BtnReadCommittedSnapshot
            // 
            this.SnapshotApplyButton.Location = new System.Drawing.Point(280, 207);
            this.SnapshotApplyButton.Name = "BtnReadCommittedSnapshot";
            this.SnapshotApplyButton.Size = new System.Drawing.Size(65, 23);
            this.SnapshotApplyButton.TabIndex = 78;
            this.SnapshotApplyButton.Text = AlneNix.MessageTranslator.TransMsg(7098);
            this.SnapshotApplyButton.UseVisualStyleBackColor = true;
            this.SnapshotApplyButton.Click += new System.EventHandler(this.ApplyReadCommittedSnapshot);
            // 
            // CombReadCommittedSnapshot
            // 
            this.SnapshotCombo._BxWidth = 65;
            this.SnapshotCombo._Caption = "Is Read Committed Snapshot On";
            this.SnapshotCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.SnapshotCombo._ImeMode = System.Windows.Forms.ImeMode.On;
            this.SnapshotCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.SnapshotCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.SnapshotCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.SnapshotCombo._PropertyName = "";
            this.SnapshotCombo._PullDownList = "System.Object,";
            this.SnapshotCombo._StrVal = "";
            this.SnapshotCombo._UseSSBinding = false;
            this.SnapshotCombo.BackColor = System.Drawing.Color.Transparent;
            this.SnapshotCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SnapshotCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.SnapshotCombo.DataSource = null;
            this.SnapshotCombo.DropDownWidth = 123;
            this.SnapshotCombo.ImeMode = System.Windows.Forms.ImeMode.On;
            this.SnapshotCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SnapshotCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.SnapshotCombo.Location = new System.Drawing.Point(13, 208);
            this.SnapshotCombo.Name = "CombReadCommittedSnapshot";
            this.SnapshotCombo.SelectedIndex = -1;
            this.SnapshotCombo.SelectedValue = null;
            this.SnapshotCombo.Size = new System.Drawing.Size(242, 20);
            this.SnapshotCombo.TabIndex = 79;
            // 
            // EditAutoStats_Comment
            // 
            this.SnapshotInfoBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SnapshotInfoBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SnapshotInfoBox.ForeColor = System.Drawing.Color.Navy;
            this.SnapshotInfoBox.Location = new System.Drawing.Point(18, 130);
            this.SnapshotInfoBox.Multiline = true;
            this.SnapshotInfoBox.Name = "EditAutoStats_Comment";
            this.SnapshotInfoBox.ReadOnly = true;
            this.SnapshotInfoBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.SnapshotInfoBox.Size = new System.Drawing.Size(399, 66);
            this.SnapshotInfoBox.TabIndex = 77;
            this.SnapshotInfoBox.Text = AlneNix.MessageTranslator.TransMsg(43016);
            // 
            // BtnSetCollate
            // 
            this.CollationFixButton.Location = new System.Drawing.Point(12, 24);
            this.CollationFixButton.Name = "BtnSetCollate";
            this.CollationFixButton.Size = new System.Drawing.Size(73, 23);
            this.CollationFixButton.TabIndex = 69;
            this.CollationFixButton.Text = AlneNix.MessageTranslator.TransMsg(38590);
            this.CollationFixButton.UseVisualStyleBackColor = true;
            this.CollationFixButton.Click += new System.EventHandler(this.OnResetClick);
            // 
            // BtnAutoStats
            // 
            this.AutoStatsOffButton.Location = new System.Drawing.Point(279, 98);
            this.AutoStatsOffButton.Name = "BtnAutoStats";
            this.AutoStatsOffButton.Size = new System.Drawing.Size(65, 23);
            this.AutoStatsOffButton.TabIndex = 72;
            this.AutoStatsOffButton.Text = AlneNix.MessageTranslator.TransMsg(7098);
            this.AutoStatsOffButton.UseVisualStyleBackColor = true;
            this.AutoStatsOffButton.Click += new System.EventHandler(this.ApplyAutoUpdateStats);
            // 
            // EditNote
            // 
            this.CollationWarningBox.Location = new System.Drawing.Point(91, 20);
            this.CollationWarningBox.Multiline = true;
            this.CollationWarningBox.Name = "EditNote";
            this.CollationWarningBox.ReadOnly = true;
            this.CollationWarningBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CollationWarningBox.Size = new System.Drawing.Size(326, 62);
            this.CollationWarningBox.TabIndex = 70;
            // 
            // CombAutoStats
            // 
            this.AutoStatsCombo._BxWidth = 90;
            this.AutoStatsCombo._Caption = AlneNix.MessageTranslator.TransMsg(43017);
            this.AutoStatsCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.AutoStatsCombo._ImeMode = System.Windows.Forms.ImeMode.On;
            this.AutoStatsCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.AutoStatsCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.AutoStatsCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.AutoStatsCombo._PropertyName = "";
            this.AutoStatsCombo._PullDownList = "System.Object,";
            this.AutoStatsCombo._StrVal = "";
            this.AutoStatsCombo._UseSSBinding = false;
            this.AutoStatsCombo.BackColor = System.Drawing.Color.Transparent;
            this.AutoStatsCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.AutoStatsCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.AutoStatsCombo.DataSource = null;
            this.AutoStatsCombo.DropDownWidth = 123;
            this.AutoStatsCombo.ImeMode = System.Windows.Forms.ImeMode.On;
            this.AutoStatsCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.AutoStatsCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.AutoStatsCombo.Location = new System.Drawing.Point(12, 99);
            this.AutoStatsCombo.Name = "CombAutoStats";
            this.AutoStatsCombo.SelectedIndex = -1;
            this.AutoStatsCombo.SelectedValue = null;
            this.AutoStatsCombo.Size = new System.Drawing.Size(242, 20);
            this.AutoStatsCombo.TabIndex = 75;
            // 
            // TabPageMngConn
            // 
            this.TabPageMngConn.Controls.Add(this.ReCreateLabel1);
            this.TabPageMngConn.Controls.Add(this.HeaderMnge);
            this.TabPageMngConn.Controls.Add(this.ManageConnCheck);
            this.TabPageMngConn.Controls.Add(this.MngServerNameBox);
            this.TabPageMngConn.Controls.Add(this.MngUserBox);
            this.TabPageMngConn.Controls.Add(this.MngPasswordBox);
            this.TabPageMngConn.Controls.Add(this.MngDatabaseBox);
            this.TabPageMngConn.Controls.Add(this.MngSchemaBox);
            this.TabPageMngConn.Controls.Add(this.MngDbTypeCombo);
            this.TabPageMngConn.Controls.Add(this.MngConnTypeCombo);
            this.TabPageMngConn.Location = new System.Drawing.Point(4, 22);
            this.TabPageMngConn.Name = "TabPageMngConn";
            this.TabPageMngConn.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageMngConn.Size = new System.Drawing.Size(1073, 535);
            this.TabPageMngConn.TabIndex = 4;
            this.TabPageMngConn.Text = AlneNix.MessageTranslator.TransMsg(35332);
            this.TabPageMngConn.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.ReCreateLabel1.ForeColor = System.Drawing.Color.Navy;
            this.ReCreateLabel1.Location = new System.Drawing.Point(182, 227);
            this.ReCreateLabel1.Name = "label3";
            this.ReCreateLabel1.Size = new System.Drawing.Size(219, 29);
            this.ReCreateLabel1.TabIndex = 59;
            this.ReCreateLabel1.Text = AlneNix.MessageTranslator.TransMsg(35358);
            // 
            // HeaderMnge
            // 
            this.HeaderMnge._AllUpOnClosing = false;
            this.HeaderMnge._CanClose = true;
            this.HeaderMnge._ColorBtn = true;
            this.HeaderMnge._HeaderText = AlneNix.MessageTranslator.TransMsg(39487);
            this.HeaderMnge.ClickThrough = false;
            this.HeaderMnge.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderMnge.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MngeSaveButton,
            this.MngeInfoLabel,
            this.MngeRunButton,
            this.FieldToolButton2,
            this.FieldToolButton3});
            this.HeaderMnge.Location = new System.Drawing.Point(3, 3);
            this.HeaderMnge.Name = "HeaderMnge";
            this.HeaderMnge.Size = new System.Drawing.Size(1067, 25);
            this.HeaderMnge.TabIndex = 85;
            this.HeaderMnge.Text = "tHeaderStrp1";
            // 
            // BtnMnge
            // 
            this.MngeSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MngeSaveButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnMnge.Image")));
            this.MngeSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MngeSaveButton.Name = "BtnMnge";
            this.MngeSaveButton.Size = new System.Drawing.Size(35, 22);
            this.MngeSaveButton.Text = AlneNix.MessageTranslator.TransMsg(4116);
            // 
            // toolStripLabel2
            // 
            this.MngeInfoLabel.Name = "toolStripLabel2";
            this.MngeInfoLabel.Size = new System.Drawing.Size(19, 22);
            this.MngeInfoLabel.Text = "　";
            // 
            // BtnClearMnge
            // 
            this.MngeRunButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MngeRunButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnClearMnge.Image")));
            this.MngeRunButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MngeRunButton.Name = "BtnClearMnge";
            this.MngeRunButton.Size = new System.Drawing.Size(59, 22);
            this.MngeRunButton.Text = AlneNix.MessageTranslator.TransMsg(32219);
            this.MngeRunButton.Click += new System.EventHandler(this.ClearManageConnection);
            // 
            // BtnMakeTbl
            // 
            this.FieldToolButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldToolButton2.Image = ((System.Drawing.Image)(resources.GetObject("BtnMakeTbl.Image")));
            this.FieldToolButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldToolButton2.Name = "BtnMakeTbl";
            this.FieldToolButton2.Size = new System.Drawing.Size(71, 22);
            this.FieldToolButton2.Text = AlneNix.MessageTranslator.TransMsg(3909);
            this.FieldToolButton2.Click += new System.EventHandler(this.OnCreateTablesClick);
            // 
            // BtnCopyDict
            // 
            this.FieldToolButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldToolButton3.Image = ((System.Drawing.Image)(resources.GetObject("BtnCopyDict.Image")));
            this.FieldToolButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldToolButton3.Name = "BtnCopyDict";
            this.FieldToolButton3.Size = new System.Drawing.Size(84, 22);
            this.FieldToolButton3.Text = AlneNix.MessageTranslator.TransMsg(35341);
            this.FieldToolButton3.Click += new System.EventHandler(this.OnCopyDictClick);
            // 
            // ChkUseManageConn
            // 
            this.ManageConnCheck._PropertyName = "";
            this.ManageConnCheck._Text = AlneNix.MessageTranslator.TransMsg(29167);
            this.ManageConnCheck._UseSSBinding = false;
            this.ManageConnCheck.AutoSize = true;
            this.ManageConnCheck.BackColor = System.Drawing.Color.Transparent;
            this.ManageConnCheck.Location = new System.Drawing.Point(19, 41);
            this.ManageConnCheck.Name = "ChkUseManageConn";
            this.ManageConnCheck.Size = new System.Drawing.Size(263, 16);
            this.ManageConnCheck.TabIndex = 84;
            this.ManageConnCheck.Text = AlneNix.MessageTranslator.TransMsg(29167);
            this.ManageConnCheck.UseVisualStyleBackColor = false;
            this.ManageConnCheck.CheckedChanged += new System.EventHandler(this.OnManageToggled);
            this.ManageConnCheck.Validated += new System.EventHandler(this.OnSaveConfigClick);
            // 
            // EdtServerManage
            // 
            this.MngServerNameBox.BoxWidth = 230;
            this.MngServerNameBox._Caption = AlneNix.MessageTranslator.TransMsg(6453);
            this.MngServerNameBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngServerNameBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.MngServerNameBox._HintMsg = null;
            this.MngServerNameBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngServerNameBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.MngServerNameBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngServerNameBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngServerNameBox._PropertyName = "";
            this.MngServerNameBox._RowCount = 0;
            this.MngServerNameBox._StrVal = "localhost";
            this.MngServerNameBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.MngServerNameBox._UseSSBinding = false;
            this.MngServerNameBox.BackColor = System.Drawing.Color.Transparent;
            this.MngServerNameBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngServerNameBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngServerNameBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.MngServerNameBox.Location = new System.Drawing.Point(33, 110);
            this.MngServerNameBox.Name = "EdtServerManage";
            this.MngServerNameBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.MngServerNameBox.Size = new System.Drawing.Size(368, 20);
            this.MngServerNameBox.TabIndex = 79;
            this.MngServerNameBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.MngServerNameBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngServerNameBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtDatabaseManage
            // 
            this.MngUserBox.BoxWidth = 230;
            this.MngUserBox._Caption = AlneNix.MessageTranslator.TransMsg(4128);
            this.MngUserBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngUserBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.MngUserBox._HintMsg = null;
            this.MngUserBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngUserBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.MngUserBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngUserBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngUserBox._PropertyName = "";
            this.MngUserBox._RowCount = 0;
            this.MngUserBox._StrVal = "TxDemoData40";
            this.MngUserBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.MngUserBox._UseSSBinding = false;
            this.MngUserBox.BackColor = System.Drawing.Color.Transparent;
            this.MngUserBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngUserBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngUserBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.MngUserBox.Location = new System.Drawing.Point(33, 131);
            this.MngUserBox.Name = "EdtDatabaseManage";
            this.MngUserBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.MngUserBox.Size = new System.Drawing.Size(368, 20);
            this.MngUserBox.TabIndex = 80;
            this.MngUserBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.MngUserBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngUserBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtSchemaManage
            // 
            this.MngPasswordBox.BoxWidth = 230;
            this.MngPasswordBox._Caption = AlneNix.MessageTranslator.TransMsg(35356);
            this.MngPasswordBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngPasswordBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.MngPasswordBox._HintMsg = null;
            this.MngPasswordBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngPasswordBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.MngPasswordBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngPasswordBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngPasswordBox._PropertyName = "";
            this.MngPasswordBox._RowCount = 0;
            this.MngPasswordBox._StrVal = "dbo";
            this.MngPasswordBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.MngPasswordBox._UseSSBinding = false;
            this.MngPasswordBox.BackColor = System.Drawing.Color.Transparent;
            this.MngPasswordBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngPasswordBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngPasswordBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.MngPasswordBox.Location = new System.Drawing.Point(33, 152);
            this.MngPasswordBox.Name = "EdtSchemaManage";
            this.MngPasswordBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.MngPasswordBox.Size = new System.Drawing.Size(368, 20);
            this.MngPasswordBox.TabIndex = 81;
            this.MngPasswordBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.MngPasswordBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngPasswordBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtPasswordManage
            // 
            this.MngDatabaseBox.BoxWidth = 230;
            this.MngDatabaseBox._Caption = AlneNix.MessageTranslator.TransMsg(4107);
            this.MngDatabaseBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngDatabaseBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.MngDatabaseBox._HintMsg = null;
            this.MngDatabaseBox._ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.MngDatabaseBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.MngDatabaseBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngDatabaseBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngDatabaseBox._PropertyName = "";
            this.MngDatabaseBox._RowCount = 0;
            this.MngDatabaseBox._StrVal = AlneNix.MessageTranslator.TransMsg(35357);
            this.MngDatabaseBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.MngDatabaseBox._UseSSBinding = false;
            this.MngDatabaseBox.BackColor = System.Drawing.Color.Transparent;
            this.MngDatabaseBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngDatabaseBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngDatabaseBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.MngDatabaseBox.Location = new System.Drawing.Point(33, 194);
            this.MngDatabaseBox.Name = "EdtPasswordManage";
            this.MngDatabaseBox.PasswordChar = '●';
            this.MngDatabaseBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.MngDatabaseBox.Size = new System.Drawing.Size(368, 20);
            this.MngDatabaseBox.TabIndex = 83;
            this.MngDatabaseBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.MngDatabaseBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngDatabaseBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtUserManage
            // 
            this.MngSchemaBox.BoxWidth = 230;
            this.MngSchemaBox._Caption = AlneNix.MessageTranslator.TransMsg(3923);
            this.MngSchemaBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngSchemaBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.MngSchemaBox._HintMsg = null;
            this.MngSchemaBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngSchemaBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.MngSchemaBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngSchemaBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngSchemaBox._PropertyName = "";
            this.MngSchemaBox._RowCount = 0;
            this.MngSchemaBox._StrVal = "sa";
            this.MngSchemaBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.MngSchemaBox._UseSSBinding = false;
            this.MngSchemaBox.BackColor = System.Drawing.Color.Transparent;
            this.MngSchemaBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngSchemaBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngSchemaBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.MngSchemaBox.Location = new System.Drawing.Point(33, 173);
            this.MngSchemaBox.Name = "EdtUserManage";
            this.MngSchemaBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.MngSchemaBox.Size = new System.Drawing.Size(368, 20);
            this.MngSchemaBox.TabIndex = 82;
            this.MngSchemaBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.MngSchemaBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngSchemaBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // CmbDBAuthManage
            // 
            this.MngDbTypeCombo._BxWidth = 230;
            this.MngDbTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(29164);
            this.MngDbTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.MngDbTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngDbTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.MngDbTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngDbTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngDbTypeCombo._PropertyName = "";
            this.MngDbTypeCombo._PullDownList = "";
            this.MngDbTypeCombo._StrVal = "";
            this.MngDbTypeCombo._UseSSBinding = false;
            this.MngDbTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.MngDbTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngDbTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.MngDbTypeCombo.DataSource = null;
            this.MngDbTypeCombo.DropDownWidth = 123;
            this.MngDbTypeCombo.Enabled = false;
            this.MngDbTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngDbTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngDbTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.MngDbTypeCombo.Location = new System.Drawing.Point(33, 89);
            this.MngDbTypeCombo.Name = "CmbDBAuthManage";
            this.MngDbTypeCombo.SelectedIndex = -1;
            this.MngDbTypeCombo.SelectedValue = null;
            this.MngDbTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.MngDbTypeCombo.TabIndex = 78;
            // 
            // CmbDBTypeManage
            // 
            this.MngConnTypeCombo._BxWidth = 230;
            this.MngConnTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(25979);
            this.MngConnTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.MngConnTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngConnTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.MngConnTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngConnTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.MngConnTypeCombo._PropertyName = "";
            this.MngConnTypeCombo._PullDownList = "";
            this.MngConnTypeCombo._StrVal = "";
            this.MngConnTypeCombo._UseSSBinding = false;
            this.MngConnTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.MngConnTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngConnTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.MngConnTypeCombo.DataSource = null;
            this.MngConnTypeCombo.DropDownWidth = 123;
            this.MngConnTypeCombo.Enabled = false;
            this.MngConnTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MngConnTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MngConnTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.MngConnTypeCombo.Location = new System.Drawing.Point(33, 68);
            this.MngConnTypeCombo.Name = "CmbDBTypeManage";
            this.MngConnTypeCombo.SelectedIndex = -1;
            this.MngConnTypeCombo.SelectedValue = null;
            this.MngConnTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.MngConnTypeCombo.TabIndex = 77;
            // 
            // TabTblSetting
            // 
            this.TabPageOptions.Controls.Add(this.Grid);
            this.TabPageOptions.Controls.Add(this.HeaderTblSetting);
            this.TabPageOptions.Location = new System.Drawing.Point(4, 22);
            this.TabPageOptions.Name = "TabTblSetting";
            this.TabPageOptions.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageOptions.Size = new System.Drawing.Size(1073, 535);
            this.TabPageOptions.TabIndex = 8;
            this.TabPageOptions.Text = AlneNix.MessageTranslator.TransMsg(32220);
            this.TabPageOptions.UseVisualStyleBackColor = true;
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToOrderColumns = true;
            this.Grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.Grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.Location = new System.Drawing.Point(3, 28);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersWidth = 21;
            this.Grid.RowTemplate.Height = 21;
            this.Grid.Size = new System.Drawing.Size(1067, 504);
            this.Grid.TabIndex = 87;
            // 
            // HeaderTblSetting
            // 
            this.HeaderTblSetting._AllUpOnClosing = true;
            this.HeaderTblSetting._CanClose = true;
            this.HeaderTblSetting._ColorBtn = false;
            this.HeaderTblSetting._HeaderText = AlneNix.MessageTranslator.TransMsg(32220);
            this.HeaderTblSetting.ClickThrough = false;
            this.HeaderTblSetting.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderTblSetting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.KetaCalcButton,
            this.MojiKetaButton,
            this.DecimalPointButton,
            this.MngeRefreshButton,
            this.CheckOtherButton,
            this.MenuSeparator,
            this.CheckAllButton,
            this.CheckDecimalButton});
            this.HeaderTblSetting.Location = new System.Drawing.Point(3, 3);
            this.HeaderTblSetting.Name = "HeaderTblSetting";
            this.HeaderTblSetting.Size = new System.Drawing.Size(1067, 25);
            this.HeaderTblSetting.TabIndex = 86;
            this.HeaderTblSetting.Text = "tHeaderStrp5";
            // 
            // BtnSeik
            // 
            this.KetaCalcButton.AccessibleName = "be";
            this.KetaCalcButton.CheckOnClick = true;
            this.KetaCalcButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.KetaCalcButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.KetaCalcButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.KetaCalcButton.Name = "BtnSeik";
            this.KetaCalcButton.Size = new System.Drawing.Size(71, 22);
            this.KetaCalcButton.Text = AlneNix.MessageTranslator.TransMsg(772);
            this.KetaCalcButton.Click += new System.EventHandler(this.OnKetaOptionChecked);
            // 
            // BtnLength
            // 
            this.MojiKetaButton.AccessibleName = "be";
            this.MojiKetaButton.CheckOnClick = true;
            this.MojiKetaButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MojiKetaButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.MojiKetaButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MojiKetaButton.Name = "BtnLength";
            this.MojiKetaButton.Size = new System.Drawing.Size(137, 22);
            this.MojiKetaButton.Text = AlneNix.MessageTranslator.TransMsg(38486);
            this.MojiKetaButton.Click += new System.EventHandler(this.OnKetaOptionChecked);
            // 
            // BtnPeriod
            // 
            this.DecimalPointButton.AccessibleName = "be";
            this.DecimalPointButton.CheckOnClick = true;
            this.DecimalPointButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DecimalPointButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.DecimalPointButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DecimalPointButton.Name = "BtnPeriod";
            this.DecimalPointButton.Size = new System.Drawing.Size(105, 22);
            this.DecimalPointButton.Text = AlneNix.MessageTranslator.TransMsg(4183);
            this.DecimalPointButton.Click += new System.EventHandler(this.OnKetaOptionChecked);
            // 
            // BtnView
            // 
            this.MngeRefreshButton.AccessibleName = "be";
            this.MngeRefreshButton.CheckOnClick = true;
            this.MngeRefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MngeRefreshButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.MngeRefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MngeRefreshButton.Name = "BtnView";
            this.MngeRefreshButton.Size = new System.Drawing.Size(93, 22);
            this.MngeRefreshButton.Text = AlneNix.MessageTranslator.TransMsg(34558);
            this.MngeRefreshButton.Click += new System.EventHandler(this.OnKetaOptionChecked);
            // 
            // BtnTouroku
            // 
            this.CheckOtherButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CheckOtherButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnTouroku.Image")));
            this.CheckOtherButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CheckOtherButton.Name = "BtnTouroku";
            this.CheckOtherButton.Size = new System.Drawing.Size(35, 22);
            this.CheckOtherButton.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.CheckOtherButton.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // toolStripSeparator2
            // 
            this.MenuSeparator.Name = "toolStripSeparator2";
            this.MenuSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnStrLengthTekiyou
            // 
            this.CheckAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CheckAllButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnStrLengthTekiyou.Image")));
            this.CheckAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CheckAllButton.Name = "BtnStrLengthTekiyou";
            this.CheckAllButton.Size = new System.Drawing.Size(126, 22);
            this.CheckAllButton.Text = AlneNix.MessageTranslator.TransMsg(40596);
            this.CheckAllButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(29389);
            this.CheckAllButton.Click += new System.EventHandler(this.OnRunTableCheckClick);
            // 
            // BtnKetasuuTekiyou
            // 
            this.CheckDecimalButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CheckDecimalButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnKetasuuTekiyou.Image")));
            this.CheckDecimalButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CheckDecimalButton.Name = "BtnKetasuuTekiyou";
            this.CheckDecimalButton.Size = new System.Drawing.Size(138, 22);
            this.CheckDecimalButton.Text = AlneNix.MessageTranslator.TransMsg(33188);
            this.CheckDecimalButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(29389);
            this.CheckDecimalButton.Click += new System.EventHandler(this.OnCheckDecimalClick);
            // 
            // TabCreate
            // 
            this.CreateTab.ContextMenuStrip = this.MenuMain;
            this.CreateTab.Controls.Add(this.CreateGrid);
            this.CreateTab.Controls.Add(this.HeaderCreate);
            this.CreateTab.Location = new System.Drawing.Point(4, 22);
            this.CreateTab.Name = "TabCreate";
            this.CreateTab.Padding = new System.Windows.Forms.Padding(3);
            this.CreateTab.Size = new System.Drawing.Size(1073, 535);
            this.CreateTab.TabIndex = 7;
            this.CreateTab.Text = AlneNix.MessageTranslator.TransMsg(3909);
            this.CreateTab.UseVisualStyleBackColor = true;
            // 
            // MenuMain
            // 
            this.MenuMain.Name = "MenuMain";
            this.MenuMain.Size = new System.Drawing.Size(61, 4);
            // 
            // GridCreate
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CreateGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.CreateGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CreateGrid.DefaultCellStyle = dataGridViewCellStyle5;
            this.CreateGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CreateGrid.Location = new System.Drawing.Point(3, 28);
            this.CreateGrid.Name = "GridCreate";
            this.CreateGrid.RowTemplate.Height = 21;
            this.CreateGrid.Size = new System.Drawing.Size(1067, 504);
            this.CreateGrid.TabIndex = 4;
            this.CreateGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDictCellClick);
            this.CreateGrid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.OnGridColumnsChanged);
            this.CreateGrid.SizeChanged += new System.EventHandler(this.OnGridResize);
            // 
            // HeaderCreate
            // 
            this.HeaderCreate._AllUpOnClosing = true;
            this.HeaderCreate._CanClose = false;
            this.HeaderCreate._ColorBtn = false;
            this.HeaderCreate._HeaderText = AlneNix.MessageTranslator.TransMsg(3909);
            this.HeaderCreate.ClickThrough = false;
            this.HeaderCreate.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderCreate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateAddButton,
            this.CreateDeleteButton,
            this.LicenseButton,
            this.ReCreateDropDown,
            this.CreateToolSeparator,
            this.CreateSaveButton,
            this.FieldToolButton4,
            this.ReCreateSwapButton});
            this.HeaderCreate.Location = new System.Drawing.Point(3, 3);
            this.HeaderCreate.Name = "HeaderCreate";
            this.HeaderCreate.Padding = new System.Windows.Forms.Padding(0);
            this.HeaderCreate.Size = new System.Drawing.Size(1067, 25);
            this.HeaderCreate.TabIndex = 3;
            this.HeaderCreate.Text = "tHeaderStrp4";
            // 
            // BtnTableType
            // 
            this.CreateAddButton.CheckOnClick = true;
            this.CreateAddButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CreateAddButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.CreateAddButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnTableType.Image")));
            this.CreateAddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CreateAddButton.Name = "BtnTableType";
            this.CreateAddButton.Size = new System.Drawing.Size(47, 22);
            this.CreateAddButton.Text = AlneNix.MessageTranslator.TransMsg(2967);
            this.CreateAddButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40023);
            this.CreateAddButton.CheckedChanged += new System.EventHandler(this.OnTabChanged);
            // 
            // BtnViewType
            // 
            this.CreateDeleteButton.CheckOnClick = true;
            this.CreateDeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CreateDeleteButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.CreateDeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnViewType.Image")));
            this.CreateDeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CreateDeleteButton.Name = "BtnViewType";
            this.CreateDeleteButton.Size = new System.Drawing.Size(35, 22);
            this.CreateDeleteButton.Text = AlneNix.MessageTranslator.TransMsg(18656);
            this.CreateDeleteButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40024);
            this.CreateDeleteButton.CheckedChanged += new System.EventHandler(this.OnTabChanged);
            // 
            // BtnNotCreated
            // 
            this.LicenseButton.CheckOnClick = true;
            this.LicenseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.LicenseButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.LicenseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LicenseButton.Name = "BtnNotCreated";
            this.LicenseButton.Size = new System.Drawing.Size(47, 22);
            this.LicenseButton.Text = AlneNix.MessageTranslator.TransMsg(30590);
            this.LicenseButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40027);
            this.LicenseButton.CheckedChanged += new System.EventHandler(this.OnTabChanged);
            // 
            // DDBtnBunrui
            // 
            this.ReCreateDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReCreateDropDown.Image = ((System.Drawing.Image)(resources.GetObject("DDBtnBunrui.Image")));
            this.ReCreateDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReCreateDropDown.Name = "DDBtnBunrui";
            this.ReCreateDropDown.Size = new System.Drawing.Size(68, 22);
            this.ReCreateDropDown.Text = AlneNix.MessageTranslator.TransMsg(40777);
            // 
            // toolStripSeparator1
            // 
            this.CreateToolSeparator.Name = "toolStripSeparator1";
            this.CreateToolSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnCreate
            // 
            this.CreateSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CreateSaveButton.ForeColor = System.Drawing.Color.Maroon;
            this.CreateSaveButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnCreate.Image")));
            this.CreateSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CreateSaveButton.Name = "BtnCreate";
            this.CreateSaveButton.Size = new System.Drawing.Size(35, 22);
            this.CreateSaveButton.Text = AlneNix.MessageTranslator.TransMsg(4127);
            // 
            // BtnDelete
            // 
            this.FieldToolButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldToolButton4.Image = ((System.Drawing.Image)(resources.GetObject("BtnDelete.Image")));
            this.FieldToolButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldToolButton4.Name = "BtnDelete";
            this.FieldToolButton4.Size = new System.Drawing.Size(35, 22);
            this.FieldToolButton4.Text = AlneNix.MessageTranslator.TransMsg(623);
            this.FieldToolButton4.Visible = false;
            this.FieldToolButton4.Click += new System.EventHandler(this.OnDropTablesClick);
            // 
            // BtnJyogai
            // 
            this.ReCreateSwapButton.CheckOnClick = true;
            this.ReCreateSwapButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReCreateSwapButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnJyogai.Image")));
            this.ReCreateSwapButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReCreateSwapButton.Name = "BtnJyogai";
            this.ReCreateSwapButton.Size = new System.Drawing.Size(116, 22);
            this.ReCreateSwapButton.Text = AlneNix.MessageTranslator.TransMsg(40281);
            this.ReCreateSwapButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40282);
            this.ReCreateSwapButton.Visible = false;
            this.ReCreateSwapButton.CheckedChanged += new System.EventHandler(this.OnTabChanged);
            // 
            // TabPageVer
            // 
            this.MngConnTab.Controls.Add(this.MngSplitter);
            this.MngConnTab.Controls.Add(this.HeaderVer);
            this.MngConnTab.Location = new System.Drawing.Point(4, 22);
            this.MngConnTab.Name = "TabPageVer";
            this.MngConnTab.Padding = new System.Windows.Forms.Padding(3);
            this.MngConnTab.Size = new System.Drawing.Size(1073, 535);
            this.MngConnTab.TabIndex = 3;
            this.MngConnTab.Text = AlneNix.MessageTranslator.TransMsg(31748);
            this.MngConnTab.UseVisualStyleBackColor = true;
            // 
            // splPanelDb
            // 
            this.MngSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MngSplitter.IsSplitterFixed = true;
            this.MngSplitter.Location = new System.Drawing.Point(3, 28);
            this.MngSplitter.Name = "splPanelDb";
            this.MngSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splPanelDb.Panel1
            // 
            this.MngSplitter.Panel1.Controls.Add(this.MngScriptBox);
            // 
            // splPanelDb.Panel2
            // 
            this.MngSplitter.Panel2.Controls.Add(this.MngOutputBox);
            this.MngSplitter.Size = new System.Drawing.Size(1067, 504);
            this.MngSplitter.SplitterDistance = 88;
            this.MngSplitter.SplitterWidth = 6;
            this.MngSplitter.TabIndex = 1;
            // 
            // EditSQLBun
            // 
            this.MngScriptBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MngScriptBox.Location = new System.Drawing.Point(0, 0);
            this.MngScriptBox.Multiline = true;
            this.MngScriptBox.Name = "EditSQLBun";
            this.MngScriptBox.Size = new System.Drawing.Size(1067, 88);
            this.MngScriptBox.TabIndex = 0;
            // 
            // EditSQLKekka
            // 
            this.MngOutputBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MngOutputBox.Location = new System.Drawing.Point(0, 0);
            this.MngOutputBox.Multiline = true;
            this.MngOutputBox.Name = "EditSQLKekka";
            this.MngOutputBox.Size = new System.Drawing.Size(1067, 410);
            this.MngOutputBox.TabIndex = 0;
            // 
            // HeaderVer
            // 
            this.HeaderVer._AllUpOnClosing = false;
            this.HeaderVer._CanClose = false;
            this.HeaderVer._ColorBtn = true;
            this.HeaderVer._HeaderText = AlneNix.MessageTranslator.TransMsg(32222);
            this.HeaderVer.ClickThrough = false;
            this.HeaderVer.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderVer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateTablesButton,
            this.StatusLabel,
            this.CheckTablesButton});
            this.HeaderVer.Location = new System.Drawing.Point(3, 3);
            this.HeaderVer.Name = "HeaderVer";
            this.HeaderVer.Padding = new System.Windows.Forms.Padding(0);
            this.HeaderVer.Size = new System.Drawing.Size(1067, 25);
            this.HeaderVer.TabIndex = 2;
            this.HeaderVer.Text = "tHeaderStrp4";
            // 
            // BtnVer
            // 
            this.CreateTablesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CreateTablesButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnVer.Image")));
            this.CreateTablesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CreateTablesButton.Name = "BtnVer";
            this.CreateTablesButton.Size = new System.Drawing.Size(79, 22);
            this.CreateTablesButton.Text = AlneNix.MessageTranslator.TransMsg(32223);
            this.CreateTablesButton.Click += new System.EventHandler(this.OnVersionClick);
            // 
            // toolStripLabel1
            // 
            this.StatusLabel.Name = "toolStripLabel1";
            this.StatusLabel.Size = new System.Drawing.Size(19, 22);
            this.StatusLabel.Text = "　";
            // 
            // BtnDoSQL
            // 
            this.CheckTablesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CheckTablesButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnDoSQL.Image")));
            this.CheckTablesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CheckTablesButton.Name = "BtnDoSQL";
            this.CheckTablesButton.Size = new System.Drawing.Size(68, 22);
            this.CheckTablesButton.Text = AlneNix.MessageTranslator.TransMsg(32224);
            this.CheckTablesButton.Click += new System.EventHandler(this.OnLoadResultClick);
            // 
            // TabPageFuku
            // 
            this.TabPageFuku.Controls.Add(this.ReCreateLabel2);
            this.TabPageFuku.Controls.Add(this.HeaderFuku);
            this.TabPageFuku.Controls.Add(this.DbNameBox);
            this.TabPageFuku.Controls.Add(this.FukuUserBox);
            this.TabPageFuku.Controls.Add(this.FukuPasswordBox);
            this.TabPageFuku.Controls.Add(this.FukuDatabaseBox);
            this.TabPageFuku.Controls.Add(this.FukuSchemaBox);
            this.TabPageFuku.Controls.Add(this.FukuDbTypeCombo);
            this.TabPageFuku.Controls.Add(this.FukuConnTypeCombo);
            this.TabPageFuku.Location = new System.Drawing.Point(4, 22);
            this.TabPageFuku.Name = "TabPageFuku";
            this.TabPageFuku.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageFuku.Size = new System.Drawing.Size(1073, 535);
            this.TabPageFuku.TabIndex = 5;
            this.TabPageFuku.Text = AlneNix.MessageTranslator.TransMsg(32225);
            this.TabPageFuku.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.ReCreateLabel2.ForeColor = System.Drawing.Color.Navy;
            this.ReCreateLabel2.Location = new System.Drawing.Point(183, 209);
            this.ReCreateLabel2.Name = "label4";
            this.ReCreateLabel2.Size = new System.Drawing.Size(219, 29);
            this.ReCreateLabel2.TabIndex = 59;
            this.ReCreateLabel2.Text = AlneNix.MessageTranslator.TransMsg(35358);
            // 
            // HeaderFuku
            // 
            this.HeaderFuku._AllUpOnClosing = false;
            this.HeaderFuku._CanClose = true;
            this.HeaderFuku._ColorBtn = true;
            this.HeaderFuku._HeaderText = AlneNix.MessageTranslator.TransMsg(32226);
            this.HeaderFuku.ClickThrough = false;
            this.HeaderFuku.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderFuku.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FukuSaveButton});
            this.HeaderFuku.Location = new System.Drawing.Point(3, 3);
            this.HeaderFuku.Name = "HeaderFuku";
            this.HeaderFuku.Size = new System.Drawing.Size(1067, 25);
            this.HeaderFuku.TabIndex = 85;
            this.HeaderFuku.Text = "tHeaderStrp5";
            // 
            // BtnConnectFuku
            // 
            this.FukuSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FukuSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FukuSaveButton.Name = "BtnConnectFuku";
            this.FukuSaveButton.Size = new System.Drawing.Size(35, 22);
            this.FukuSaveButton.Text = AlneNix.MessageTranslator.TransMsg(4116);
            this.FukuSaveButton.Click += new System.EventHandler(this.TestFukuConnection);
            // 
            // EdtServerFuku
            // 
            this.DbNameBox.BoxWidth = 230;
            this.DbNameBox._Caption = AlneNix.MessageTranslator.TransMsg(6453);
            this.DbNameBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.DbNameBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.DbNameBox._HintMsg = null;
            this.DbNameBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DbNameBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.DbNameBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.DbNameBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.DbNameBox._PropertyName = "ServerFuku";
            this.DbNameBox._RowCount = 0;
            this.DbNameBox._StrVal = "";
            this.DbNameBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.DbNameBox.BackColor = System.Drawing.Color.Transparent;
            this.DbNameBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DbNameBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DbNameBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.DbNameBox.Location = new System.Drawing.Point(34, 92);
            this.DbNameBox.Name = "EdtServerFuku";
            this.DbNameBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.DbNameBox.Size = new System.Drawing.Size(368, 20);
            this.DbNameBox.TabIndex = 79;
            this.DbNameBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.DbNameBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DbNameBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtDatabaseFuku
            // 
            this.FukuUserBox.BoxWidth = 230;
            this.FukuUserBox._Caption = AlneNix.MessageTranslator.TransMsg(4128);
            this.FukuUserBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuUserBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FukuUserBox._HintMsg = null;
            this.FukuUserBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuUserBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FukuUserBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuUserBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuUserBox._PropertyName = "DatabaseFuku";
            this.FukuUserBox._RowCount = 0;
            this.FukuUserBox._StrVal = "";
            this.FukuUserBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FukuUserBox.BackColor = System.Drawing.Color.Transparent;
            this.FukuUserBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuUserBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuUserBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FukuUserBox.Location = new System.Drawing.Point(34, 113);
            this.FukuUserBox.Name = "EdtDatabaseFuku";
            this.FukuUserBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FukuUserBox.Size = new System.Drawing.Size(368, 20);
            this.FukuUserBox.TabIndex = 80;
            this.FukuUserBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FukuUserBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuUserBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtSchemaFuku
            // 
            this.FukuPasswordBox.BoxWidth = 230;
            this.FukuPasswordBox._Caption = AlneNix.MessageTranslator.TransMsg(35356);
            this.FukuPasswordBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuPasswordBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FukuPasswordBox._HintMsg = null;
            this.FukuPasswordBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuPasswordBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FukuPasswordBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuPasswordBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuPasswordBox._PropertyName = "SchemaFuku";
            this.FukuPasswordBox._RowCount = 0;
            this.FukuPasswordBox._StrVal = "";
            this.FukuPasswordBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FukuPasswordBox.BackColor = System.Drawing.Color.Transparent;
            this.FukuPasswordBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuPasswordBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuPasswordBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FukuPasswordBox.Location = new System.Drawing.Point(34, 134);
            this.FukuPasswordBox.Name = "EdtSchemaFuku";
            this.FukuPasswordBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FukuPasswordBox.Size = new System.Drawing.Size(368, 20);
            this.FukuPasswordBox.TabIndex = 81;
            this.FukuPasswordBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FukuPasswordBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuPasswordBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtPasswordFuku
            // 
            this.FukuDatabaseBox.BoxWidth = 230;
            this.FukuDatabaseBox._Caption = AlneNix.MessageTranslator.TransMsg(4107);
            this.FukuDatabaseBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuDatabaseBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FukuDatabaseBox._HintMsg = null;
            this.FukuDatabaseBox._ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.FukuDatabaseBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FukuDatabaseBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuDatabaseBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuDatabaseBox._PropertyName = "PasswordFuku";
            this.FukuDatabaseBox._RowCount = 0;
            this.FukuDatabaseBox._StrVal = AlneNix.MessageTranslator.TransMsg(35357);
            this.FukuDatabaseBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FukuDatabaseBox.BackColor = System.Drawing.Color.Transparent;
            this.FukuDatabaseBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuDatabaseBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuDatabaseBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FukuDatabaseBox.Location = new System.Drawing.Point(34, 176);
            this.FukuDatabaseBox.Name = "EdtPasswordFuku";
            this.FukuDatabaseBox.PasswordChar = '●';
            this.FukuDatabaseBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FukuDatabaseBox.Size = new System.Drawing.Size(368, 20);
            this.FukuDatabaseBox.TabIndex = 83;
            this.FukuDatabaseBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FukuDatabaseBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuDatabaseBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtUserFuku
            // 
            this.FukuSchemaBox.BoxWidth = 230;
            this.FukuSchemaBox._Caption = AlneNix.MessageTranslator.TransMsg(3923);
            this.FukuSchemaBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuSchemaBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FukuSchemaBox._HintMsg = null;
            this.FukuSchemaBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuSchemaBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FukuSchemaBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuSchemaBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuSchemaBox._PropertyName = "UserFuku";
            this.FukuSchemaBox._RowCount = 0;
            this.FukuSchemaBox._StrVal = "";
            this.FukuSchemaBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FukuSchemaBox.BackColor = System.Drawing.Color.Transparent;
            this.FukuSchemaBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuSchemaBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuSchemaBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FukuSchemaBox.Location = new System.Drawing.Point(34, 155);
            this.FukuSchemaBox.Name = "EdtUserFuku";
            this.FukuSchemaBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FukuSchemaBox.Size = new System.Drawing.Size(368, 20);
            this.FukuSchemaBox.TabIndex = 82;
            this.FukuSchemaBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FukuSchemaBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuSchemaBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // CmbDBAuthFuku
            // 
            this.FukuDbTypeCombo._BxWidth = 230;
            this.FukuDbTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(29164);
            this.FukuDbTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.FukuDbTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuDbTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FukuDbTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuDbTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuDbTypeCombo._PropertyName = "DBAuthFuku";
            this.FukuDbTypeCombo._PullDownList = "";
            this.FukuDbTypeCombo._StrVal = "";
            this.FukuDbTypeCombo._UseSSBinding = false;
            this.FukuDbTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.FukuDbTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuDbTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.FukuDbTypeCombo.DataSource = null;
            this.FukuDbTypeCombo.DropDownWidth = 123;
            this.FukuDbTypeCombo.Enabled = false;
            this.FukuDbTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuDbTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuDbTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FukuDbTypeCombo.Location = new System.Drawing.Point(34, 71);
            this.FukuDbTypeCombo.Name = "CmbDBAuthFuku";
            this.FukuDbTypeCombo.SelectedIndex = -1;
            this.FukuDbTypeCombo.SelectedValue = null;
            this.FukuDbTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.FukuDbTypeCombo.TabIndex = 78;
            // 
            // CmbDBTypeFuku
            // 
            this.FukuConnTypeCombo._BxWidth = 230;
            this.FukuConnTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(25979);
            this.FukuConnTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.FukuConnTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuConnTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FukuConnTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuConnTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FukuConnTypeCombo._PropertyName = "DBTypeFuku";
            this.FukuConnTypeCombo._PullDownList = "";
            this.FukuConnTypeCombo._StrVal = "";
            this.FukuConnTypeCombo._UseSSBinding = false;
            this.FukuConnTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.FukuConnTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuConnTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.FukuConnTypeCombo.DataSource = null;
            this.FukuConnTypeCombo.DropDownWidth = 123;
            this.FukuConnTypeCombo.Enabled = false;
            this.FukuConnTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FukuConnTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FukuConnTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FukuConnTypeCombo.Location = new System.Drawing.Point(34, 50);
            this.FukuConnTypeCombo.Name = "CmbDBTypeFuku";
            this.FukuConnTypeCombo.SelectedIndex = -1;
            this.FukuConnTypeCombo.SelectedValue = null;
            this.FukuConnTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.FukuConnTypeCombo.TabIndex = 77;
            // 
            // TabPageFMRP
            // 
            this.TabPageFMRP.Controls.Add(this.ReCreateLabel3);
            this.TabPageFMRP.Controls.Add(this.HeaderFMRP);
            this.TabPageFMRP.Controls.Add(this.ColumnBox);
            this.TabPageFMRP.Controls.Add(this.FmrpUserBox);
            this.TabPageFMRP.Controls.Add(this.FmrpPasswordBox);
            this.TabPageFMRP.Controls.Add(this.FmrpDatabaseBox);
            this.TabPageFMRP.Controls.Add(this.FmrpSchemaBox);
            this.TabPageFMRP.Controls.Add(this.FmrpDbTypeCombo);
            this.TabPageFMRP.Controls.Add(this.FmrpConnTypeCombo);
            this.TabPageFMRP.Location = new System.Drawing.Point(4, 22);
            this.TabPageFMRP.Name = "TabPageFMRP";
            this.TabPageFMRP.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageFMRP.Size = new System.Drawing.Size(1073, 535);
            this.TabPageFMRP.TabIndex = 6;
            this.TabPageFMRP.Text = AlneNix.MessageTranslator.TransMsg(29614);
            this.TabPageFMRP.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.ReCreateLabel3.ForeColor = System.Drawing.Color.Navy;
            this.ReCreateLabel3.Location = new System.Drawing.Point(183, 209);
            this.ReCreateLabel3.Name = "label5";
            this.ReCreateLabel3.Size = new System.Drawing.Size(219, 29);
            this.ReCreateLabel3.TabIndex = 86;
            this.ReCreateLabel3.Text = AlneNix.MessageTranslator.TransMsg(35358);
            // 
            // HeaderFMRP
            // 
            this.HeaderFMRP._AllUpOnClosing = false;
            this.HeaderFMRP._CanClose = true;
            this.HeaderFMRP._ColorBtn = true;
            this.HeaderFMRP._HeaderText = AlneNix.MessageTranslator.TransMsg(32227);
            this.HeaderFMRP.ClickThrough = false;
            this.HeaderFMRP.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderFMRP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FmrpSaveButton});
            this.HeaderFMRP.Location = new System.Drawing.Point(3, 3);
            this.HeaderFMRP.Name = "HeaderFMRP";
            this.HeaderFMRP.Size = new System.Drawing.Size(1067, 25);
            this.HeaderFMRP.TabIndex = 85;
            this.HeaderFMRP.Text = "tHeaderStrp5";
            // 
            // BtnConnectFMRP
            // 
            this.FmrpSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FmrpSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FmrpSaveButton.Name = "BtnConnectFMRP";
            this.FmrpSaveButton.Size = new System.Drawing.Size(35, 22);
            this.FmrpSaveButton.Text = AlneNix.MessageTranslator.TransMsg(4116);
            this.FmrpSaveButton.Click += new System.EventHandler(this.TestFMRPConnection);
            // 
            // EdtServerFMRP
            // 
            this.ColumnBox.BoxWidth = 230;
            this.ColumnBox._Caption = AlneNix.MessageTranslator.TransMsg(6453);
            this.ColumnBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ColumnBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.ColumnBox._HintMsg = null;
            this.ColumnBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ColumnBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.ColumnBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ColumnBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.ColumnBox._PropertyName = "ServerFMRP";
            this.ColumnBox._RowCount = 0;
            this.ColumnBox._StrVal = "";
            this.ColumnBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ColumnBox.BackColor = System.Drawing.Color.Transparent;
            this.ColumnBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ColumnBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ColumnBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.ColumnBox.Location = new System.Drawing.Point(34, 92);
            this.ColumnBox.Name = "EdtServerFMRP";
            this.ColumnBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ColumnBox.Size = new System.Drawing.Size(368, 20);
            this.ColumnBox.TabIndex = 79;
            this.ColumnBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ColumnBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ColumnBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtDatabaseFMRP
            // 
            this.FmrpUserBox.BoxWidth = 230;
            this.FmrpUserBox._Caption = AlneNix.MessageTranslator.TransMsg(4128);
            this.FmrpUserBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpUserBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FmrpUserBox._HintMsg = null;
            this.FmrpUserBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpUserBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FmrpUserBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpUserBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpUserBox._PropertyName = "DatabaseFMRP";
            this.FmrpUserBox._RowCount = 0;
            this.FmrpUserBox._StrVal = "";
            this.FmrpUserBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FmrpUserBox.BackColor = System.Drawing.Color.Transparent;
            this.FmrpUserBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpUserBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpUserBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FmrpUserBox.Location = new System.Drawing.Point(34, 113);
            this.FmrpUserBox.Name = "EdtDatabaseFMRP";
            this.FmrpUserBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FmrpUserBox.Size = new System.Drawing.Size(368, 20);
            this.FmrpUserBox.TabIndex = 80;
            this.FmrpUserBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FmrpUserBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpUserBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtSchemaFMRP
            // 
            this.FmrpPasswordBox.BoxWidth = 230;
            this.FmrpPasswordBox._Caption = AlneNix.MessageTranslator.TransMsg(35356);
            this.FmrpPasswordBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpPasswordBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FmrpPasswordBox._HintMsg = null;
            this.FmrpPasswordBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpPasswordBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FmrpPasswordBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpPasswordBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpPasswordBox._PropertyName = "SchemaFMRP";
            this.FmrpPasswordBox._RowCount = 0;
            this.FmrpPasswordBox._StrVal = "";
            this.FmrpPasswordBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FmrpPasswordBox.BackColor = System.Drawing.Color.Transparent;
            this.FmrpPasswordBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpPasswordBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpPasswordBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FmrpPasswordBox.Location = new System.Drawing.Point(34, 134);
            this.FmrpPasswordBox.Name = "EdtSchemaFMRP";
            this.FmrpPasswordBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FmrpPasswordBox.Size = new System.Drawing.Size(368, 20);
            this.FmrpPasswordBox.TabIndex = 81;
            this.FmrpPasswordBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FmrpPasswordBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpPasswordBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtPasswordFMRP
            // 
            this.FmrpDatabaseBox.BoxWidth = 230;
            this.FmrpDatabaseBox._Caption = AlneNix.MessageTranslator.TransMsg(4107);
            this.FmrpDatabaseBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpDatabaseBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FmrpDatabaseBox._HintMsg = null;
            this.FmrpDatabaseBox._ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.FmrpDatabaseBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FmrpDatabaseBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpDatabaseBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpDatabaseBox._PropertyName = "PasswordFMRP";
            this.FmrpDatabaseBox._RowCount = 0;
            this.FmrpDatabaseBox._StrVal = AlneNix.MessageTranslator.TransMsg(35357);
            this.FmrpDatabaseBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FmrpDatabaseBox.BackColor = System.Drawing.Color.Transparent;
            this.FmrpDatabaseBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpDatabaseBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpDatabaseBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FmrpDatabaseBox.Location = new System.Drawing.Point(34, 176);
            this.FmrpDatabaseBox.Name = "EdtPasswordFMRP";
            this.FmrpDatabaseBox.PasswordChar = '●';
            this.FmrpDatabaseBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FmrpDatabaseBox.Size = new System.Drawing.Size(368, 20);
            this.FmrpDatabaseBox.TabIndex = 83;
            this.FmrpDatabaseBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FmrpDatabaseBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpDatabaseBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtUserFMRP
            // 
            this.FmrpSchemaBox.BoxWidth = 230;
            this.FmrpSchemaBox._Caption = AlneNix.MessageTranslator.TransMsg(3923);
            this.FmrpSchemaBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpSchemaBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FmrpSchemaBox._HintMsg = null;
            this.FmrpSchemaBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpSchemaBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FmrpSchemaBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpSchemaBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpSchemaBox._PropertyName = "UserFMRP";
            this.FmrpSchemaBox._RowCount = 0;
            this.FmrpSchemaBox._StrVal = "";
            this.FmrpSchemaBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FmrpSchemaBox.BackColor = System.Drawing.Color.Transparent;
            this.FmrpSchemaBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpSchemaBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpSchemaBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FmrpSchemaBox.Location = new System.Drawing.Point(34, 155);
            this.FmrpSchemaBox.Name = "EdtUserFMRP";
            this.FmrpSchemaBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FmrpSchemaBox.Size = new System.Drawing.Size(368, 20);
            this.FmrpSchemaBox.TabIndex = 82;
            this.FmrpSchemaBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FmrpSchemaBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpSchemaBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // CmbDBAuthFMRP
            // 
            this.FmrpDbTypeCombo._BxWidth = 230;
            this.FmrpDbTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(29164);
            this.FmrpDbTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.FmrpDbTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpDbTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FmrpDbTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpDbTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpDbTypeCombo._PropertyName = "DBAuthFMRP";
            this.FmrpDbTypeCombo._PullDownList = "";
            this.FmrpDbTypeCombo._StrVal = "";
            this.FmrpDbTypeCombo._UseSSBinding = false;
            this.FmrpDbTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.FmrpDbTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpDbTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.FmrpDbTypeCombo.DataSource = null;
            this.FmrpDbTypeCombo.DropDownWidth = 123;
            this.FmrpDbTypeCombo.Enabled = false;
            this.FmrpDbTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpDbTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpDbTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FmrpDbTypeCombo.Location = new System.Drawing.Point(34, 71);
            this.FmrpDbTypeCombo.Name = "CmbDBAuthFMRP";
            this.FmrpDbTypeCombo.SelectedIndex = -1;
            this.FmrpDbTypeCombo.SelectedValue = null;
            this.FmrpDbTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.FmrpDbTypeCombo.TabIndex = 78;
            // 
            // CmbDBTypeFMRP
            // 
            this.FmrpConnTypeCombo._BxWidth = 230;
            this.FmrpConnTypeCombo._Caption = AlneNix.MessageTranslator.TransMsg(25979);
            this.FmrpConnTypeCombo._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.FmrpConnTypeCombo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpConnTypeCombo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FmrpConnTypeCombo._Max = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpConnTypeCombo._Min = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FmrpConnTypeCombo._PropertyName = "DBTypeFMRP";
            this.FmrpConnTypeCombo._PullDownList = "";
            this.FmrpConnTypeCombo._StrVal = "";
            this.FmrpConnTypeCombo._UseSSBinding = false;
            this.FmrpConnTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.FmrpConnTypeCombo.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpConnTypeCombo.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
            this.FmrpConnTypeCombo.DataSource = null;
            this.FmrpConnTypeCombo.DropDownWidth = 123;
            this.FmrpConnTypeCombo.Enabled = false;
            this.FmrpConnTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FmrpConnTypeCombo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FmrpConnTypeCombo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FmrpConnTypeCombo.Location = new System.Drawing.Point(34, 50);
            this.FmrpConnTypeCombo.Name = "CmbDBTypeFMRP";
            this.FmrpConnTypeCombo.SelectedIndex = -1;
            this.FmrpConnTypeCombo.SelectedValue = null;
            this.FmrpConnTypeCombo.Size = new System.Drawing.Size(368, 20);
            this.FmrpConnTypeCombo.TabIndex = 77;
            // 
            // TabDict
            // 
            this.DictTab.Controls.Add(this.DictSplitter);
            this.DictTab.Controls.Add(this.HeaderDict);
            this.DictTab.Location = new System.Drawing.Point(4, 22);
            this.DictTab.Name = "TabDict";
            this.DictTab.Padding = new System.Windows.Forms.Padding(3);
            this.DictTab.Size = new System.Drawing.Size(1073, 535);
            this.DictTab.TabIndex = 9;
            this.DictTab.Text = AlneNix.MessageTranslator.TransMsg(35333);
            this.DictTab.UseVisualStyleBackColor = true;
            // 
            // SPnlDict
            // 
            this.DictSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DictSplitter.Location = new System.Drawing.Point(3, 28);
            this.DictSplitter.Name = "SPnlDict";
            // 
            // SPnlDict.Panel1
            // 
            this.DictSplitter.Panel1.Controls.Add(this.DictNavigator);
            this.DictSplitter.Panel1.Controls.Add(this.DatabaseGrid);
            // 
            // SPnlDict.Panel2
            // 
            this.DictSplitter.Panel2.Controls.Add(this.DictBottomNavigator);
            this.DictSplitter.Panel2.Controls.Add(this.DictDetailGrid);
            this.DictSplitter.Size = new System.Drawing.Size(1067, 504);
            this.DictSplitter.SplitterDistance = 526;
            this.DictSplitter.TabIndex = 87;
            // 
            // NvMDB
            // 
            this.DictNavigator.AddNewItem = this.DictFirstButton;
            this.DictNavigator.CountItem = this.DictPositionLabel;
            this.DictNavigator.DeleteItem = this.DictPrevButton;
            this.DictNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DictNextButton,
            this.DictLastButton,
            this.DictSeparator1,
            this.DictPageBox,
            this.DictPositionLabel,
            this.DictSeparator2,
            this.DictSaveButton,
            this.DictCancelButton,
            this.DictSeparator3,
            this.DictFirstButton,
            this.DictPrevButton});
            this.DictNavigator.Location = new System.Drawing.Point(0, 0);
            this.DictNavigator.MoveFirstItem = this.DictNextButton;
            this.DictNavigator.MoveLastItem = this.DictCancelButton;
            this.DictNavigator.MoveNextItem = this.DictSaveButton;
            this.DictNavigator.MovePreviousItem = this.DictLastButton;
            this.DictNavigator.Name = "NvMDB";
            this.DictNavigator.PositionItem = this.DictPageBox;
            this.DictNavigator.Size = new System.Drawing.Size(526, 25);
            this.DictNavigator.TabIndex = 1;
            this.DictNavigator.Text = "bindingNavigator2";
            // 
            // bindingNavigatorAddNewItem1
            // 
            this.DictFirstButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictFirstButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorAddNewItem1.Image")));
            this.DictFirstButton.Name = "bindingNavigatorAddNewItem1";
            this.DictFirstButton.RightToLeftAutoMirrorImage = true;
            this.DictFirstButton.Size = new System.Drawing.Size(23, 22);
            this.DictFirstButton.Text = AlneNix.MessageTranslator.TransMsg(35334);
            // 
            // bindingNavigatorCountItem1
            // 
            this.DictPositionLabel.Name = "bindingNavigatorCountItem1";
            this.DictPositionLabel.Size = new System.Drawing.Size(29, 22);
            this.DictPositionLabel.Text = "/ {0}";
            this.DictPositionLabel.ToolTipText = AlneNix.MessageTranslator.TransMsg(35335);
            // 
            // bindingNavigatorDeleteItem1
            // 
            this.DictPrevButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictPrevButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorDeleteItem1.Image")));
            this.DictPrevButton.Name = "bindingNavigatorDeleteItem1";
            this.DictPrevButton.RightToLeftAutoMirrorImage = true;
            this.DictPrevButton.Size = new System.Drawing.Size(23, 22);
            this.DictPrevButton.Text = AlneNix.MessageTranslator.TransMsg(623);
            // 
            // bindingNavigatorMoveFirstItem1
            // 
            this.DictNextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictNextButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem1.Image")));
            this.DictNextButton.Name = "bindingNavigatorMoveFirstItem1";
            this.DictNextButton.RightToLeftAutoMirrorImage = true;
            this.DictNextButton.Size = new System.Drawing.Size(23, 22);
            this.DictNextButton.Text = AlneNix.MessageTranslator.TransMsg(35336);
            // 
            // bindingNavigatorMovePreviousItem1
            // 
            this.DictLastButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictLastButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem1.Image")));
            this.DictLastButton.Name = "bindingNavigatorMovePreviousItem1";
            this.DictLastButton.RightToLeftAutoMirrorImage = true;
            this.DictLastButton.Size = new System.Drawing.Size(23, 22);
            this.DictLastButton.Text = AlneNix.MessageTranslator.TransMsg(35337);
            // 
            // bindingNavigatorSeparator3
            // 
            this.DictSeparator1.Name = "bindingNavigatorSeparator3";
            this.DictSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem1
            // 
            this.DictPageBox.AccessibleName = AlneNix.MessageTranslator.TransMsg(6525);
            this.DictPageBox.AutoSize = false;
            this.DictPageBox.Name = "bindingNavigatorPositionItem1";
            this.DictPageBox.Size = new System.Drawing.Size(50, 19);
            this.DictPageBox.Text = "0";
            this.DictPageBox.ToolTipText = AlneNix.MessageTranslator.TransMsg(29083);
            // 
            // bindingNavigatorSeparator4
            // 
            this.DictSeparator2.Name = "bindingNavigatorSeparator4";
            this.DictSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem1
            // 
            this.DictSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictSaveButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem1.Image")));
            this.DictSaveButton.Name = "bindingNavigatorMoveNextItem1";
            this.DictSaveButton.RightToLeftAutoMirrorImage = true;
            this.DictSaveButton.Size = new System.Drawing.Size(23, 22);
            this.DictSaveButton.Text = AlneNix.MessageTranslator.TransMsg(35338);
            // 
            // bindingNavigatorMoveLastItem1
            // 
            this.DictCancelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictCancelButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem1.Image")));
            this.DictCancelButton.Name = "bindingNavigatorMoveLastItem1";
            this.DictCancelButton.RightToLeftAutoMirrorImage = true;
            this.DictCancelButton.Size = new System.Drawing.Size(23, 22);
            this.DictCancelButton.Text = AlneNix.MessageTranslator.TransMsg(35339);
            // 
            // bindingNavigatorSeparator5
            // 
            this.DictSeparator3.Name = "bindingNavigatorSeparator5";
            this.DictSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // GridMDB
            // 
            this.DatabaseGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DatabaseGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.DatabaseGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DatabaseGrid.DefaultCellStyle = dataGridViewCellStyle7;
            this.DatabaseGrid.Location = new System.Drawing.Point(0, 28);
            this.DatabaseGrid.Name = "GridMDB";
            this.DatabaseGrid.RowTemplate.Height = 21;
            this.DatabaseGrid.Size = new System.Drawing.Size(526, 474);
            this.DatabaseGrid.TabIndex = 0;
            // 
            // NvDict
            // 
            this.DictBottomNavigator.AddNewItem = this.DictBottomFirstButton;
            this.DictBottomNavigator.CountItem = this.DictBottomPositionLabel;
            this.DictBottomNavigator.DeleteItem = this.DictBottomPrevButton;
            this.DictBottomNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DictBottomNextButton,
            this.DictBottomLastButton,
            this.DictBottomSeparator1,
            this.DictBottomPageBox,
            this.DictBottomPositionLabel,
            this.DictBottomSeparator2,
            this.DictBottomSaveButton,
            this.DictBottomCancelButton,
            this.DictBottomSeparator3,
            this.DictBottomFirstButton,
            this.DictBottomPrevButton});
            this.DictBottomNavigator.Location = new System.Drawing.Point(0, 0);
            this.DictBottomNavigator.MoveFirstItem = this.DictBottomNextButton;
            this.DictBottomNavigator.MoveLastItem = this.DictBottomCancelButton;
            this.DictBottomNavigator.MoveNextItem = this.DictBottomSaveButton;
            this.DictBottomNavigator.MovePreviousItem = this.DictBottomLastButton;
            this.DictBottomNavigator.Name = "NvDict";
            this.DictBottomNavigator.PositionItem = this.DictBottomPageBox;
            this.DictBottomNavigator.Size = new System.Drawing.Size(537, 25);
            this.DictBottomNavigator.TabIndex = 88;
            this.DictBottomNavigator.Text = "bindingNavigator1";
            // 
            // bindingNavigatorAddNewItem
            // 
            this.DictBottomFirstButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictBottomFirstButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorAddNewItem.Image")));
            this.DictBottomFirstButton.Name = "bindingNavigatorAddNewItem";
            this.DictBottomFirstButton.RightToLeftAutoMirrorImage = true;
            this.DictBottomFirstButton.Size = new System.Drawing.Size(23, 22);
            this.DictBottomFirstButton.Text = AlneNix.MessageTranslator.TransMsg(35334);
            // 
            // bindingNavigatorCountItem
            // 
            this.DictBottomPositionLabel.Name = "bindingNavigatorCountItem";
            this.DictBottomPositionLabel.Size = new System.Drawing.Size(29, 22);
            this.DictBottomPositionLabel.Text = "/ {0}";
            this.DictBottomPositionLabel.ToolTipText = AlneNix.MessageTranslator.TransMsg(35335);
            // 
            // bindingNavigatorDeleteItem
            // 
            this.DictBottomPrevButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictBottomPrevButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
            this.DictBottomPrevButton.Name = "bindingNavigatorDeleteItem";
            this.DictBottomPrevButton.RightToLeftAutoMirrorImage = true;
            this.DictBottomPrevButton.Size = new System.Drawing.Size(23, 22);
            this.DictBottomPrevButton.Text = AlneNix.MessageTranslator.TransMsg(623);
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.DictBottomNextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictBottomNextButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.DictBottomNextButton.Name = "bindingNavigatorMoveFirstItem";
            this.DictBottomNextButton.RightToLeftAutoMirrorImage = true;
            this.DictBottomNextButton.Size = new System.Drawing.Size(23, 22);
            this.DictBottomNextButton.Text = AlneNix.MessageTranslator.TransMsg(35336);
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.DictBottomLastButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictBottomLastButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.DictBottomLastButton.Name = "bindingNavigatorMovePreviousItem";
            this.DictBottomLastButton.RightToLeftAutoMirrorImage = true;
            this.DictBottomLastButton.Size = new System.Drawing.Size(23, 22);
            this.DictBottomLastButton.Text = AlneNix.MessageTranslator.TransMsg(35337);
            // 
            // bindingNavigatorSeparator
            // 
            this.DictBottomSeparator1.Name = "bindingNavigatorSeparator";
            this.DictBottomSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.DictBottomPageBox.AccessibleName = AlneNix.MessageTranslator.TransMsg(6525);
            this.DictBottomPageBox.AutoSize = false;
            this.DictBottomPageBox.Name = "bindingNavigatorPositionItem";
            this.DictBottomPageBox.Size = new System.Drawing.Size(50, 19);
            this.DictBottomPageBox.Text = "0";
            this.DictBottomPageBox.ToolTipText = AlneNix.MessageTranslator.TransMsg(29083);
            // 
            // bindingNavigatorSeparator1
            // 
            this.DictBottomSeparator2.Name = "bindingNavigatorSeparator1";
            this.DictBottomSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.DictBottomSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictBottomSaveButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.DictBottomSaveButton.Name = "bindingNavigatorMoveNextItem";
            this.DictBottomSaveButton.RightToLeftAutoMirrorImage = true;
            this.DictBottomSaveButton.Size = new System.Drawing.Size(23, 22);
            this.DictBottomSaveButton.Text = AlneNix.MessageTranslator.TransMsg(35338);
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.DictBottomCancelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictBottomCancelButton.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.DictBottomCancelButton.Name = "bindingNavigatorMoveLastItem";
            this.DictBottomCancelButton.RightToLeftAutoMirrorImage = true;
            this.DictBottomCancelButton.Size = new System.Drawing.Size(23, 22);
            this.DictBottomCancelButton.Text = AlneNix.MessageTranslator.TransMsg(35339);
            // 
            // bindingNavigatorSeparator2
            // 
            this.DictBottomSeparator3.Name = "bindingNavigatorSeparator2";
            this.DictBottomSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // GridDict
            // 
            this.DictDetailGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DictDetailGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.DictDetailGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DictDetailGrid.DefaultCellStyle = dataGridViewCellStyle9;
            this.DictDetailGrid.Location = new System.Drawing.Point(0, 28);
            this.DictDetailGrid.Name = "GridDict";
            this.DictDetailGrid.RowTemplate.Height = 21;
            this.DictDetailGrid.Size = new System.Drawing.Size(537, 474);
            this.DictDetailGrid.TabIndex = 0;
            // 
            // HeaderDict
            // 
            this.HeaderDict._AllUpOnClosing = false;
            this.HeaderDict._CanClose = true;
            this.HeaderDict._ColorBtn = true;
            this.HeaderDict._HeaderText = AlneNix.MessageTranslator.TransMsg(35342);
            this.HeaderDict.ClickThrough = false;
            this.HeaderDict.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderDict.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DictSearchButton,
            this.DatabasePathBox,
            this.DictAddButton,
            this.DictMenuDropDown,
            this.DictEditButton,
            this.FieldToolButton1,
            this.DictDeleteButton,
            this.DebugButton});
            this.HeaderDict.Location = new System.Drawing.Point(3, 3);
            this.HeaderDict.Name = "HeaderDict";
            this.HeaderDict.Size = new System.Drawing.Size(1067, 25);
            this.HeaderDict.TabIndex = 86;
            this.HeaderDict.Text = "tHeaderStrp5";
            // 
            // BtnMDB
            // 
            this.DictSearchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DictSearchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DictSearchButton.Name = "BtnMDB";
            this.DictSearchButton.Size = new System.Drawing.Size(61, 22);
            this.DictSearchButton.Text = AlneNix.MessageTranslator.TransMsg(35296);
            this.DictSearchButton.Click += new System.EventHandler(this.OnConnectDbFileClick);
            // 
            // EditMDB
            // 
            this.DatabasePathBox.Name = "EditMDB";
            this.DatabasePathBox.Size = new System.Drawing.Size(100, 25);
            this.DatabasePathBox.Text = "Trans40.mdb";
            this.DatabasePathBox.ToolTipText = AlneNix.MessageTranslator.TransMsg(35343);
            // 
            // BtnSearch
            // 
            this.DictAddButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DictAddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DictAddButton.Name = "BtnSearch";
            this.DictAddButton.Size = new System.Drawing.Size(23, 22);
            this.DictAddButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(35344);
            this.DictAddButton.Click += new System.EventHandler(this.OnBrowseDbFileClick);
            // 
            // DDBtnSelect
            // 
            this.DictMenuDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DictMenuDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DictMenuItemImport,
            this.DictMenuItemExport,
            this.DictMenuItemCopy,
            this.DictMenuItemPaste,
            this.FieldMenuItem});
            this.DictMenuDropDown.Image = ((System.Drawing.Image)(resources.GetObject("DDBtnSelect.Image")));
            this.DictMenuDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DictMenuDropDown.Name = "DDBtnSelect";
            this.DictMenuDropDown.Size = new System.Drawing.Size(126, 22);
            this.DictMenuDropDown.Text = AlneNix.MessageTranslator.TransMsg(35345);
            this.DictMenuDropDown.ToolTipText = AlneNix.MessageTranslator.TransMsg(35346);
            // 
            // DDBtnEng
            // 
            this.DictMenuItemImport.CheckOnClick = true;
            this.DictMenuItemImport.Name = "DDBtnEng";
            this.DictMenuItemImport.Size = new System.Drawing.Size(154, 22);
            this.DictMenuItemImport.Text = AlneNix.MessageTranslator.TransMsg(35199);
            // 
            // DDBtnChn
            // 
            this.DictMenuItemExport.CheckOnClick = true;
            this.DictMenuItemExport.Name = "DDBtnChn";
            this.DictMenuItemExport.Size = new System.Drawing.Size(154, 22);
            this.DictMenuItemExport.Text = AlneNix.MessageTranslator.TransMsg(35200);
            // 
            // DDBtnTrd
            // 
            this.DictMenuItemCopy.CheckOnClick = true;
            this.DictMenuItemCopy.Name = "DDBtnTrd";
            this.DictMenuItemCopy.Size = new System.Drawing.Size(154, 22);
            this.DictMenuItemCopy.Text = AlneNix.MessageTranslator.TransMsg(35201);
            // 
            // DDBtnVtn
            // 
            this.DictMenuItemPaste.CheckOnClick = true;
            this.DictMenuItemPaste.Name = "DDBtnVtn";
            this.DictMenuItemPaste.Size = new System.Drawing.Size(154, 22);
            this.DictMenuItemPaste.Text = AlneNix.MessageTranslator.TransMsg(35202);
            // 
            // DDBtnJpn
            // 
            this.FieldMenuItem.CheckOnClick = true;
            this.FieldMenuItem.Name = "DDBtnJpn";
            this.FieldMenuItem.Size = new System.Drawing.Size(154, 22);
            this.FieldMenuItem.Text = AlneNix.MessageTranslator.TransMsg(35559);
            // 
            // BtnCopy
            // 
            this.DictEditButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DictEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DictEditButton.Name = "BtnCopy";
            this.DictEditButton.Size = new System.Drawing.Size(35, 22);
            this.DictEditButton.Text = AlneNix.MessageTranslator.TransMsg(3820);
            this.DictEditButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(35347);
            this.DictEditButton.Click += new System.EventHandler(this.OnImportClick);
            // 
            // BtnMent
            // 
            this.FieldToolButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldToolButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldToolButton1.Name = "BtnMent";
            this.FieldToolButton1.Size = new System.Drawing.Size(64, 22);
            this.FieldToolButton1.Text = AlneNix.MessageTranslator.TransMsg(35348);
            this.FieldToolButton1.ToolTipText = AlneNix.MessageTranslator.TransMsg(35349);
            this.FieldToolButton1.Click += new System.EventHandler(this.OnRebuildClick);
            // 
            // BtnDict
            // 
            this.DictDeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DictDeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DictDeleteButton.Name = "BtnDict";
            this.DictDeleteButton.Size = new System.Drawing.Size(50, 22);
            this.DictDeleteButton.Text = AlneNix.MessageTranslator.TransMsg(35350);
            this.DictDeleteButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(35351);
            this.DictDeleteButton.Click += new System.EventHandler(this.OnLoadDictClick);
            // 
            // BtnShuusei
            // 
            this.DebugButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DebugButton.ForeColor = System.Drawing.Color.Maroon;
            this.DebugButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DebugButton.Name = "BtnShuusei";
            this.DebugButton.Size = new System.Drawing.Size(61, 22);
            this.DebugButton.Text = AlneNix.MessageTranslator.TransMsg(35352);
            this.DebugButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(35353);
            this.DebugButton.Visible = false;
            this.DebugButton.Click += new System.EventHandler(this.OnWriteBackClick);
            // 
            // TabFieldAdd
            // 
            this.FieldAddTab.Controls.Add(this.SnapshotServerBox);
            this.FieldAddTab.Controls.Add(this.ReCreateNoteLabel);
            this.FieldAddTab.Controls.Add(this.FieldAddDefaultLabel);
            this.FieldAddTab.Controls.Add(this.FieldAddDefaultBox);
            this.FieldAddTab.Controls.Add(this.HeaderFieldAdd);
            this.FieldAddTab.Controls.Add(this.FieldAddSizeBox);
            this.FieldAddTab.Controls.Add(this.FieldAddTypeRadio);
            this.FieldAddTab.Controls.Add(this.FieldAddCheckList);
            this.FieldAddTab.Controls.Add(this.FieldAddNameBox);
            this.FieldAddTab.Location = new System.Drawing.Point(4, 22);
            this.FieldAddTab.Name = "TabFieldAdd";
            this.FieldAddTab.Padding = new System.Windows.Forms.Padding(3);
            this.FieldAddTab.Size = new System.Drawing.Size(1073, 535);
            this.FieldAddTab.TabIndex = 10;
            this.FieldAddTab.Text = AlneNix.MessageTranslator.TransMsg(38972);
            this.FieldAddTab.UseVisualStyleBackColor = true;
            // 
            // EdtPeriod
            // 
            this.SnapshotServerBox.BoxWidth = 170;
            this.SnapshotServerBox._Caption = AlneNix.MessageTranslator.TransMsg(4183);
            this.SnapshotServerBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.SnapshotServerBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.SnapshotServerBox._HintMsg = null;
            this.SnapshotServerBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SnapshotServerBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.SnapshotServerBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.SnapshotServerBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.SnapshotServerBox._PropertyName = "";
            this.SnapshotServerBox._RowCount = 0;
            this.SnapshotServerBox._StrVal = "";
            this.SnapshotServerBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.SnapshotServerBox._UseSSBinding = false;
            this.SnapshotServerBox.BackColor = System.Drawing.Color.Transparent;
            this.SnapshotServerBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SnapshotServerBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SnapshotServerBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.SnapshotServerBox.Location = new System.Drawing.Point(29, 204);
            this.SnapshotServerBox.Name = "EdtPeriod";
            this.SnapshotServerBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.SnapshotServerBox.Size = new System.Drawing.Size(290, 20);
            this.SnapshotServerBox.TabIndex = 24;
            this.SnapshotServerBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.SnapshotServerBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SnapshotServerBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // label2
            // 
            this.ReCreateNoteLabel.AutoSize = true;
            this.ReCreateNoteLabel.Location = new System.Drawing.Point(29, 289);
            this.ReCreateNoteLabel.Name = "label2";
            this.ReCreateNoteLabel.Size = new System.Drawing.Size(455, 12);
            this.ReCreateNoteLabel.TabIndex = 23;
            this.ReCreateNoteLabel.Text = AlneNix.MessageTranslator.TransMsg(40466);
            // 
            // LblAddTbl
            // 
            this.FieldAddDefaultLabel.AutoSize = true;
            this.FieldAddDefaultLabel.Location = new System.Drawing.Point(374, 36);
            this.FieldAddDefaultLabel.Name = "LblAddTbl";
            this.FieldAddDefaultLabel.Size = new System.Drawing.Size(101, 12);
            this.FieldAddDefaultLabel.TabIndex = 22;
            this.FieldAddDefaultLabel.Text = AlneNix.MessageTranslator.TransMsg(38973);
            // 
            // TxtAddFld
            // 
            this.FieldAddDefaultBox.Location = new System.Drawing.Point(29, 254);
            this.FieldAddDefaultBox.Multiline = true;
            this.FieldAddDefaultBox.Name = "TxtAddFld";
            this.FieldAddDefaultBox.ReadOnly = true;
            this.FieldAddDefaultBox.Size = new System.Drawing.Size(581, 19);
            this.FieldAddDefaultBox.TabIndex = 21;
            this.FieldAddDefaultBox.TabStop = false;
            this.FieldAddDefaultBox.Text = AlneNix.MessageTranslator.TransMsg(40080);
            // 
            // HeaderFieldAdd
            // 
            this.HeaderFieldAdd._AllUpOnClosing = false;
            this.HeaderFieldAdd._CanClose = true;
            this.HeaderFieldAdd._ColorBtn = true;
            this.HeaderFieldAdd._HeaderText = AlneNix.MessageTranslator.TransMsg(38975);
            this.HeaderFieldAdd.ClickThrough = false;
            this.HeaderFieldAdd.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderFieldAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FieldAddSaveButton,
            this.FieldAddInfoLabel,
            this.FieldAddRunButton,
            this.FieldAddStatusLabel});
            this.HeaderFieldAdd.Location = new System.Drawing.Point(3, 3);
            this.HeaderFieldAdd.Name = "HeaderFieldAdd";
            this.HeaderFieldAdd.Padding = new System.Windows.Forms.Padding(0);
            this.HeaderFieldAdd.Size = new System.Drawing.Size(1067, 25);
            this.HeaderFieldAdd.TabIndex = 20;
            this.HeaderFieldAdd.Text = "tHeaderStrp6";
            // 
            // BtnAddField
            // 
            this.FieldAddSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldAddSaveButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnAddField.Image")));
            this.FieldAddSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldAddSaveButton.Name = "BtnAddField";
            this.FieldAddSaveButton.Size = new System.Drawing.Size(76, 22);
            this.FieldAddSaveButton.Text = AlneNix.MessageTranslator.TransMsg(38972);
            this.FieldAddSaveButton.Click += new System.EventHandler(this.OnAddFieldClick);
            // 
            // toolStripLabel4
            // 
            this.FieldAddInfoLabel.Name = "toolStripLabel4";
            this.FieldAddInfoLabel.Size = new System.Drawing.Size(19, 22);
            this.FieldAddInfoLabel.Text = "　";
            // 
            // BtnClear
            // 
            this.FieldAddRunButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldAddRunButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnClear.Image")));
            this.FieldAddRunButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldAddRunButton.Name = "BtnClear";
            this.FieldAddRunButton.Size = new System.Drawing.Size(59, 22);
            this.FieldAddRunButton.Text = AlneNix.MessageTranslator.TransMsg(26223);
            this.FieldAddRunButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40036);
            this.FieldAddRunButton.Click += new System.EventHandler(this.OnClearSelectionClick);
            // 
            // toolStripLabel5
            // 
            this.FieldAddStatusLabel.Name = "toolStripLabel5";
            this.FieldAddStatusLabel.Size = new System.Drawing.Size(19, 22);
            this.FieldAddStatusLabel.Text = "　";
            // 
            // EdtKetasuu
            // 
            this.FieldAddSizeBox.BoxWidth = 170;
            this.FieldAddSizeBox._Caption = AlneNix.MessageTranslator.TransMsg(38977);
            this.FieldAddSizeBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FieldAddSizeBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FieldAddSizeBox._HintMsg = null;
            this.FieldAddSizeBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FieldAddSizeBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FieldAddSizeBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FieldAddSizeBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FieldAddSizeBox._PropertyName = "";
            this.FieldAddSizeBox._RowCount = 0;
            this.FieldAddSizeBox._StrVal = "";
            this.FieldAddSizeBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FieldAddSizeBox._UseSSBinding = false;
            this.FieldAddSizeBox.BackColor = System.Drawing.Color.Transparent;
            this.FieldAddSizeBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FieldAddSizeBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FieldAddSizeBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FieldAddSizeBox.Location = new System.Drawing.Point(29, 167);
            this.FieldAddSizeBox.Name = "EdtKetasuu";
            this.FieldAddSizeBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FieldAddSizeBox.Size = new System.Drawing.Size(290, 20);
            this.FieldAddSizeBox.TabIndex = 10;
            this.FieldAddSizeBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FieldAddSizeBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FieldAddSizeBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // RadioFieldType
            // 
            this.FieldAddTypeRadio._Caption = AlneNix.MessageTranslator.TransMsg(38978);
            this.FieldAddTypeRadio._ItemIndex = 0;
            this.FieldAddTypeRadio._Items = AlneNix.MessageTranslator.TransMsg(38979);
            this.FieldAddTypeRadio._PropertyName = null;
            this.FieldAddTypeRadio._UseSSBinding = false;
            this.FieldAddTypeRadio.Location = new System.Drawing.Point(29, 47);
            this.FieldAddTypeRadio.Name = "RadioFieldType";
            this.FieldAddTypeRadio.Size = new System.Drawing.Size(290, 75);
            this.FieldAddTypeRadio.TabIndex = 3;
            this.FieldAddTypeRadio.TabStop = false;
            this.FieldAddTypeRadio.Text = AlneNix.MessageTranslator.TransMsg(38978);
            this.FieldAddTypeRadio.YokoNarabi = false;
            this.FieldAddTypeRadio.On_Click += new AlneNix.RadioButtonGroup.Click(this.OnFieldTypeChanged);
            // 
            // AddTableList
            // 
            this.FieldAddCheckList.CheckOnClick = true;
            this.FieldAddCheckList.FormattingEnabled = true;
            this.FieldAddCheckList.HorizontalScrollbar = true;
            this.FieldAddCheckList.Location = new System.Drawing.Point(374, 54);
            this.FieldAddCheckList.Name = "AddTableList";
            this.FieldAddCheckList.Size = new System.Drawing.Size(236, 186);
            this.FieldAddCheckList.TabIndex = 15;
            this.FieldAddCheckList.TabStop = false;
            // 
            // EdtField
            // 
            this.FieldAddNameBox.BoxWidth = 170;
            this.FieldAddNameBox._Caption = AlneNix.MessageTranslator.TransMsg(38980);
            this.FieldAddNameBox._DefNum = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FieldAddNameBox._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.FieldAddNameBox._HintMsg = null;
            this.FieldAddNameBox._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FieldAddNameBox._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.FieldAddNameBox.MaxValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FieldAddNameBox.MinValue = (new decimal(new int[] {
            0,
            0,
            0,
            0}));
            this.FieldAddNameBox._PropertyName = "";
            this.FieldAddNameBox._RowCount = 0;
            this.FieldAddNameBox._StrVal = "";
            this.FieldAddNameBox._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.FieldAddNameBox._UseSSBinding = false;
            this.FieldAddNameBox.BackColor = System.Drawing.Color.Transparent;
            this.FieldAddNameBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FieldAddNameBox.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FieldAddNameBox.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.FieldAddNameBox.Location = new System.Drawing.Point(29, 134);
            this.FieldAddNameBox.Name = "EdtField";
            this.FieldAddNameBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.FieldAddNameBox.Size = new System.Drawing.Size(290, 20);
            this.FieldAddNameBox.TabIndex = 5;
            this.FieldAddNameBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FieldAddNameBox.TxBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FieldAddNameBox.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // TabFieldDel
            // 
            this.FieldDelTab.Controls.Add(this.FieldDelNameBox);
            this.FieldDelTab.Controls.Add(this.FieldDelNameLabel);
            this.FieldDelTab.Controls.Add(this.FieldDelTypeLabel);
            this.FieldDelTab.Controls.Add(this.HeaderFieldDel);
            this.FieldDelTab.Controls.Add(this.FieldDelFieldList);
            this.FieldDelTab.Controls.Add(this.FieldDelKeyList);
            this.FieldDelTab.Location = new System.Drawing.Point(4, 22);
            this.FieldDelTab.Name = "TabFieldDel";
            this.FieldDelTab.Padding = new System.Windows.Forms.Padding(3);
            this.FieldDelTab.Size = new System.Drawing.Size(1073, 535);
            this.FieldDelTab.TabIndex = 11;
            this.FieldDelTab.Text = AlneNix.MessageTranslator.TransMsg(38983);
            this.FieldDelTab.UseVisualStyleBackColor = true;
            // 
            // TxtDelFld
            // 
            this.FieldDelNameBox.Location = new System.Drawing.Point(32, 254);
            this.FieldDelNameBox.Name = "TxtDelFld";
            this.FieldDelNameBox.ReadOnly = true;
            this.FieldDelNameBox.Size = new System.Drawing.Size(530, 19);
            this.FieldDelNameBox.TabIndex = 25;
            this.FieldDelNameBox.TabStop = false;
            this.FieldDelNameBox.Text = AlneNix.MessageTranslator.TransMsg(38984);
            // 
            // LblDelFld
            // 
            this.FieldDelNameLabel.AutoSize = true;
            this.FieldDelNameLabel.Location = new System.Drawing.Point(326, 36);
            this.FieldDelNameLabel.Name = "LblDelFld";
            this.FieldDelNameLabel.Size = new System.Drawing.Size(171, 12);
            this.FieldDelNameLabel.TabIndex = 23;
            this.FieldDelNameLabel.Text = AlneNix.MessageTranslator.TransMsg(38985);
            // 
            // LblDelTbl
            // 
            this.FieldDelTypeLabel.AutoSize = true;
            this.FieldDelTypeLabel.Location = new System.Drawing.Point(32, 36);
            this.FieldDelTypeLabel.Name = "LblDelTbl";
            this.FieldDelTypeLabel.Size = new System.Drawing.Size(101, 12);
            this.FieldDelTypeLabel.TabIndex = 22;
            this.FieldDelTypeLabel.Text = AlneNix.MessageTranslator.TransMsg(38986);
            // 
            // HeaderFieldDel
            // 
            this.HeaderFieldDel._AllUpOnClosing = false;
            this.HeaderFieldDel._CanClose = true;
            this.HeaderFieldDel._ColorBtn = true;
            this.HeaderFieldDel._HeaderText = AlneNix.MessageTranslator.TransMsg(38975);
            this.HeaderFieldDel.ClickThrough = false;
            this.HeaderFieldDel.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderFieldDel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FieldDelSaveButton,
            this.FieldDelInfoLabel,
            this.FieldDelRunButton});
            this.HeaderFieldDel.Location = new System.Drawing.Point(3, 3);
            this.HeaderFieldDel.Name = "HeaderFieldDel";
            this.HeaderFieldDel.Padding = new System.Windows.Forms.Padding(0);
            this.HeaderFieldDel.Size = new System.Drawing.Size(1067, 25);
            this.HeaderFieldDel.TabIndex = 21;
            this.HeaderFieldDel.Text = "tHeaderStrp6";
            // 
            // BtnFieldDel
            // 
            this.FieldDelSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldDelSaveButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnFieldDel.Image")));
            this.FieldDelSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldDelSaveButton.Name = "BtnFieldDel";
            this.FieldDelSaveButton.Size = new System.Drawing.Size(76, 22);
            this.FieldDelSaveButton.Text = AlneNix.MessageTranslator.TransMsg(38983);
            this.FieldDelSaveButton.Click += new System.EventHandler(this.DropColumns);
            // 
            // toolStripLabel7
            // 
            this.FieldDelInfoLabel.Name = "toolStripLabel7";
            this.FieldDelInfoLabel.Size = new System.Drawing.Size(19, 22);
            this.FieldDelInfoLabel.Text = "　";
            // 
            // BtnDelClear
            // 
            this.FieldDelRunButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FieldDelRunButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnDelClear.Image")));
            this.FieldDelRunButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FieldDelRunButton.Name = "BtnDelClear";
            this.FieldDelRunButton.Size = new System.Drawing.Size(59, 22);
            this.FieldDelRunButton.Text = AlneNix.MessageTranslator.TransMsg(26223);
            this.FieldDelRunButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40036);
            this.FieldDelRunButton.Click += new System.EventHandler(this.OnClearTargetClick);
            // 
            // DelFieldList
            // 
            this.FieldDelFieldList.CheckOnClick = true;
            this.FieldDelFieldList.FormattingEnabled = true;
            this.FieldDelFieldList.HorizontalScrollbar = true;
            this.FieldDelFieldList.Location = new System.Drawing.Point(326, 54);
            this.FieldDelFieldList.Name = "DelFieldList";
            this.FieldDelFieldList.Size = new System.Drawing.Size(236, 186);
            this.FieldDelFieldList.TabIndex = 17;
            this.FieldDelFieldList.TabStop = false;
            // 
            // DelTblList
            // 
            this.FieldDelKeyList.CheckOnClick = true;
            this.FieldDelKeyList.FormattingEnabled = true;
            this.FieldDelKeyList.HorizontalScrollbar = true;
            this.FieldDelKeyList.Location = new System.Drawing.Point(32, 55);
            this.FieldDelKeyList.Name = "DelTblList";
            this.FieldDelKeyList.Size = new System.Drawing.Size(236, 186);
            this.FieldDelKeyList.TabIndex = 16;
            this.FieldDelKeyList.TabStop = false;
            this.FieldDelKeyList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.RefreshFieldList);
            this.FieldDelKeyList.Click += new System.EventHandler(this.UncheckOtherTables);
            // 
            // TabReCreate
            // 
            this.ReCreateTab.Controls.Add(this.ReCreateSourceLabel);
            this.ReCreateTab.Controls.Add(this.ReCreateTargetLabel);
            this.ReCreateTab.Controls.Add(this.ReCreateSourceList);
            this.ReCreateTab.Controls.Add(this.ReCreateTargetList);
            this.ReCreateTab.Controls.Add(this.ReCreateInfoLabel);
            this.ReCreateTab.Controls.Add(this.HeaderReCreate);
            this.ReCreateTab.Controls.Add(this.ReCreateTableList);
            this.ReCreateTab.Location = new System.Drawing.Point(4, 22);
            this.ReCreateTab.Name = "TabReCreate";
            this.ReCreateTab.Padding = new System.Windows.Forms.Padding(3);
            this.ReCreateTab.Size = new System.Drawing.Size(1073, 535);
            this.ReCreateTab.TabIndex = 12;
            this.ReCreateTab.Text = AlneNix.MessageTranslator.TransMsg(40030);
            this.ReCreateTab.UseVisualStyleBackColor = true;
            // 
            // LblFusokuSeiyaku
            // 
            this.ReCreateSourceLabel.AutoSize = true;
            this.ReCreateSourceLabel.Location = new System.Drawing.Point(312, 170);
            this.ReCreateSourceLabel.Name = "LblFusokuSeiyaku";
            this.ReCreateSourceLabel.Size = new System.Drawing.Size(111, 12);
            this.ReCreateSourceLabel.TabIndex = 33;
            this.ReCreateSourceLabel.Text = AlneNix.MessageTranslator.TransMsg(40031);
            // 
            // LblFusokuIndex
            // 
            this.ReCreateTargetLabel.AutoSize = true;
            this.ReCreateTargetLabel.Location = new System.Drawing.Point(313, 42);
            this.ReCreateTargetLabel.Name = "LblFusokuIndex";
            this.ReCreateTargetLabel.Size = new System.Drawing.Size(139, 12);
            this.ReCreateTargetLabel.TabIndex = 32;
            this.ReCreateTargetLabel.Text = AlneNix.MessageTranslator.TransMsg(40032);
            // 
            // FusokuSeiyakuList
            // 
            this.ReCreateSourceList.FormattingEnabled = true;
            this.ReCreateSourceList.ItemHeight = 12;
            this.ReCreateSourceList.Location = new System.Drawing.Point(312, 185);
            this.ReCreateSourceList.Name = "FusokuSeiyakuList";
            this.ReCreateSourceList.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.ReCreateSourceList.Size = new System.Drawing.Size(242, 100);
            this.ReCreateSourceList.TabIndex = 31;
            // 
            // FusokuIndexList
            // 
            this.ReCreateTargetList.FormattingEnabled = true;
            this.ReCreateTargetList.ItemHeight = 12;
            this.ReCreateTargetList.Location = new System.Drawing.Point(312, 57);
            this.ReCreateTargetList.Name = "FusokuIndexList";
            this.ReCreateTargetList.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.ReCreateTargetList.Size = new System.Drawing.Size(242, 100);
            this.ReCreateTargetList.TabIndex = 30;
            // 
            // LblTable
            // 
            this.ReCreateInfoLabel.AutoSize = true;
            this.ReCreateInfoLabel.Location = new System.Drawing.Point(30, 42);
            this.ReCreateInfoLabel.Name = "LblTable";
            this.ReCreateInfoLabel.Size = new System.Drawing.Size(77, 12);
            this.ReCreateInfoLabel.TabIndex = 23;
            this.ReCreateInfoLabel.Text = AlneNix.MessageTranslator.TransMsg(40033);
            // 
            // HeaderReCreate
            // 
            this.HeaderReCreate._AllUpOnClosing = false;
            this.HeaderReCreate._CanClose = false;
            this.HeaderReCreate._ColorBtn = false;
            this.HeaderReCreate._HeaderText = AlneNix.MessageTranslator.TransMsg(40034);
            this.HeaderReCreate.ClickThrough = false;
            this.HeaderReCreate.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.HeaderReCreate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReCreateSaveButton,
            this.ReCreateRefreshButton,
            this.ReCreateStatusLabel,
            this.ReCreateStopButton,
            this.ReCreateInfoTitle,
            this.ReCreateRunButton,
            this.ReCreateCountLabel,
            this.ReCreateLogButton});
            this.HeaderReCreate.Location = new System.Drawing.Point(3, 3);
            this.HeaderReCreate.Name = "HeaderReCreate";
            this.HeaderReCreate.Padding = new System.Windows.Forms.Padding(0);
            this.HeaderReCreate.Size = new System.Drawing.Size(1067, 25);
            this.HeaderReCreate.TabIndex = 24;
            this.HeaderReCreate.Text = "tHeaderStrp6";
            // 
            // SelectAllTable
            // 
            this.ReCreateSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReCreateSaveButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ReCreateSaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReCreateSaveButton.Name = "SelectAllTable";
            this.ReCreateSaveButton.Size = new System.Drawing.Size(83, 22);
            this.ReCreateSaveButton.Text = AlneNix.MessageTranslator.TransMsg(40035);
            this.ReCreateSaveButton.Click += new System.EventHandler(this.CheckAllAllTables);
            // 
            // BtnTableClear
            // 
            this.ReCreateRefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReCreateRefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReCreateRefreshButton.Name = "BtnTableClear";
            this.ReCreateRefreshButton.Size = new System.Drawing.Size(59, 22);
            this.ReCreateRefreshButton.Text = AlneNix.MessageTranslator.TransMsg(26223);
            this.ReCreateRefreshButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40036);
            this.ReCreateRefreshButton.Click += new System.EventHandler(this.UncheckAllAllTables);
            // 
            // toolStripLabel8
            // 
            this.ReCreateStatusLabel.Name = "toolStripLabel8";
            this.ReCreateStatusLabel.Size = new System.Drawing.Size(19, 22);
            this.ReCreateStatusLabel.Text = "　";
            // 
            // ReCreateIndex
            // 
            this.ReCreateStopButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReCreateStopButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReCreateStopButton.Name = "ReCreateIndex";
            this.ReCreateStopButton.Size = new System.Drawing.Size(100, 22);
            this.ReCreateStopButton.Text = AlneNix.MessageTranslator.TransMsg(40037);
            this.ReCreateStopButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40038);
            this.ReCreateStopButton.Click += new System.EventHandler(this.RecreateIndexes);
            // 
            // toolStripLabel6
            // 
            this.ReCreateInfoTitle.Name = "toolStripLabel6";
            this.ReCreateInfoTitle.Size = new System.Drawing.Size(19, 22);
            this.ReCreateInfoTitle.Text = "　";
            // 
            // ReCreateSeiyaku
            // 
            this.ReCreateRunButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReCreateRunButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReCreateRunButton.Name = "ReCreateSeiyaku";
            this.ReCreateRunButton.Size = new System.Drawing.Size(71, 22);
            this.ReCreateRunButton.Text = AlneNix.MessageTranslator.TransMsg(40039);
            this.ReCreateRunButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40040);
            this.ReCreateRunButton.Click += new System.EventHandler(this.DropCheckConstraints);
            // 
            // toolStripLabel9
            // 
            this.ReCreateCountLabel.Name = "toolStripLabel9";
            this.ReCreateCountLabel.Size = new System.Drawing.Size(19, 22);
            this.ReCreateCountLabel.Text = "　";
            // 
            // BtnShowFusoku
            // 
            this.ReCreateLogButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReCreateLogButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReCreateLogButton.Name = "BtnShowFusoku";
            this.ReCreateLogButton.Size = new System.Drawing.Size(142, 22);
            this.ReCreateLogButton.Text = AlneNix.MessageTranslator.TransMsg(40041);
            this.ReCreateLogButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(40042);
            this.ReCreateLogButton.Click += new System.EventHandler(this.ListMissingIndexes);
            // 
            // ReCreateTableList
            // 
            this.ReCreateTableList.CheckOnClick = true;
            this.ReCreateTableList.FormattingEnabled = true;
            this.ReCreateTableList.HorizontalScrollbar = true;
            this.ReCreateTableList.Location = new System.Drawing.Point(32, 57);
            this.ReCreateTableList.Name = "ReCreateTableList";
            this.ReCreateTableList.Size = new System.Drawing.Size(236, 228);
            this.ReCreateTableList.TabIndex = 22;
            this.ReCreateTableList.TabStop = false;
            // 
            // TabFieldMent
            // 
            this.VersionTab.Controls.Add(this.OptionSplitter);
            this.VersionTab.Location = new System.Drawing.Point(4, 22);
            this.VersionTab.Name = "TabFieldMent";
            this.VersionTab.Size = new System.Drawing.Size(1073, 535);
            this.VersionTab.TabIndex = 13;
            this.VersionTab.Text = AlneNix.MessageTranslator.TransMsg(46416);
            this.VersionTab.UseVisualStyleBackColor = true;
            // 
            // splitContainerFieldDataMent
            // 
            this.OptionSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OptionSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.OptionSplitter.IsSplitterFixed = true;
            this.OptionSplitter.Location = new System.Drawing.Point(0, 0);
            this.OptionSplitter.Name = "splitContainerFieldDataMent";
            this.OptionSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.OptionSplitter.Panel1MinSize = 1;
            // 
            // splitContainerFieldDataMent.Panel2
            // 
            this.OptionSplitter.Panel2.Controls.Add(this.OptionTabControl);
            this.OptionSplitter.Size = new System.Drawing.Size(1073, 535);
            this.OptionSplitter.SplitterDistance = 10;
            this.OptionSplitter.SplitterWidth = 1;
            this.OptionSplitter.TabIndex = 82;
            // 
            // TabContFieldDataMent
            // 
            this.OptionTabControl.Controls.Add(this.OptionTabPage1);
            this.OptionTabControl.Controls.Add(this.OptionTabPage2);
            this.OptionTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OptionTabControl.Location = new System.Drawing.Point(0, 0);
            this.OptionTabControl.Name = "TabContFieldDataMent";
            this.OptionTabControl.SelectedIndex = 0;
            this.OptionTabControl.Size = new System.Drawing.Size(1073, 524);
            this.OptionTabControl.TabIndex = 81;
            // 
            // TabPage_FieldMent
            // 
            this.OptionTabPage1.Controls.Add(this.VersionUpdateButton);
            this.OptionTabPage1.Controls.Add(this.SnapshotStatusLabel);
            this.OptionTabPage1.Controls.Add(this.VersionCheckButton);
            this.OptionTabPage1.Controls.Add(this.SnapshotOffButton);
            this.OptionTabPage1.Controls.Add(this.VersionLabel1);
            this.OptionTabPage1.Controls.Add(this.SnapshotLabel);
            this.OptionTabPage1.Controls.Add(this.VersionLabel3);
            this.OptionTabPage1.Controls.Add(this.SnapshotOnButton);
            this.OptionTabPage1.Controls.Add(this.VersionLabel2);
            this.OptionTabPage1.Controls.Add(this.VersionLabel4);
            this.OptionTabPage1.Controls.Add(this.AutoStatsOnButton);
            this.OptionTabPage1.Location = new System.Drawing.Point(4, 22);
            this.OptionTabPage1.Name = "TabPage_FieldMent";
            this.OptionTabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.OptionTabPage1.Size = new System.Drawing.Size(1065, 498);
            this.OptionTabPage1.TabIndex = 0;
            this.OptionTabPage1.Text = AlneNix.MessageTranslator.TransMsg(42106);
            this.OptionTabPage1.UseVisualStyleBackColor = true;
            // 
            // BtnAddFieldForLogTbl
            // 
            this.VersionUpdateButton.Location = new System.Drawing.Point(120, 25);
            this.VersionUpdateButton.Name = "BtnAddFieldForLogTbl";
            this.VersionUpdateButton.Size = new System.Drawing.Size(240, 23);
            this.VersionUpdateButton.TabIndex = 71;
            this.VersionUpdateButton.Text = AlneNix.MessageTranslator.TransMsg(41924);
            this.VersionUpdateButton.UseVisualStyleBackColor = true;
            this.VersionUpdateButton.Click += new System.EventHandler(this.RecreateLogTables);
            // 
            // label16
            // 
            this.SnapshotStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SnapshotStatusLabel.Location = new System.Drawing.Point(154, 358);
            this.SnapshotStatusLabel.Name = "label16";
            this.SnapshotStatusLabel.Size = new System.Drawing.Size(749, 100);
            this.SnapshotStatusLabel.TabIndex = 80;
            this.SnapshotStatusLabel.Text = AlneNix.MessageTranslator.TransMsg(46520);
            // 
            // BtnSetLengthInputdate
            // 
            this.VersionCheckButton.Location = new System.Drawing.Point(120, 164);
            this.VersionCheckButton.Name = "BtnSetLengthInputdate";
            this.VersionCheckButton.Size = new System.Drawing.Size(240, 23);
            this.VersionCheckButton.TabIndex = 70;
            this.VersionCheckButton.Text = AlneNix.MessageTranslator.TransMsg(42109);
            this.VersionCheckButton.UseVisualStyleBackColor = true;
            this.VersionCheckButton.Click += new System.EventHandler(this.OnRunTableCheckAllClick);
            // 
            // BtnAlterColumnXEFld
            // 
            this.SnapshotOffButton.Location = new System.Drawing.Point(120, 324);
            this.SnapshotOffButton.Name = "BtnAlterColumnXEFld";
            this.SnapshotOffButton.Size = new System.Drawing.Size(240, 23);
            this.SnapshotOffButton.TabIndex = 79;
            this.SnapshotOffButton.Text = AlneNix.MessageTranslator.TransMsg(46282);
            this.SnapshotOffButton.UseVisualStyleBackColor = true;
            this.SnapshotOffButton.Click += new System.EventHandler(this.ConvertNtextColumns);
            // 
            // label6
            // 
            this.VersionLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.VersionLabel1.Location = new System.Drawing.Point(154, 56);
            this.VersionLabel1.Name = "label6";
            this.VersionLabel1.Size = new System.Drawing.Size(426, 12);
            this.VersionLabel1.TabIndex = 72;
            this.VersionLabel1.Text = AlneNix.MessageTranslator.TransMsg(41926);
            // 
            // label15
            // 
            this.SnapshotLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SnapshotLabel.Location = new System.Drawing.Point(154, 269);
            this.SnapshotLabel.Name = "label15";
            this.SnapshotLabel.Size = new System.Drawing.Size(426, 52);
            this.SnapshotLabel.TabIndex = 78;
            this.SnapshotLabel.Text = AlneNix.MessageTranslator.TransMsg(45744);
            // 
            // label7
            // 
            this.VersionLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.VersionLabel3.Location = new System.Drawing.Point(154, 73);
            this.VersionLabel3.Name = "label7";
            this.VersionLabel3.Size = new System.Drawing.Size(426, 12);
            this.VersionLabel3.TabIndex = 73;
            this.VersionLabel3.Text = AlneNix.MessageTranslator.TransMsg(42108);
            // 
            // BtnSetLengthXEFld
            // 
            this.SnapshotOnButton.Location = new System.Drawing.Point(120, 235);
            this.SnapshotOnButton.Name = "BtnSetLengthXEFld";
            this.SnapshotOnButton.Size = new System.Drawing.Size(240, 23);
            this.SnapshotOnButton.TabIndex = 77;
            this.SnapshotOnButton.Text = AlneNix.MessageTranslator.TransMsg(45745);
            this.SnapshotOnButton.UseVisualStyleBackColor = true;
            this.SnapshotOnButton.Click += new System.EventHandler(this.AlterFieldColumns);
            // 
            // label11
            // 
            this.VersionLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.VersionLabel2.Location = new System.Drawing.Point(154, 198);
            this.VersionLabel2.Name = "label11";
            this.VersionLabel2.Size = new System.Drawing.Size(426, 12);
            this.VersionLabel2.TabIndex = 74;
            this.VersionLabel2.Text = AlneNix.MessageTranslator.TransMsg(42107);
            // 
            // label12
            // 
            this.VersionLabel4.AutoSize = true;
            this.VersionLabel4.Location = new System.Drawing.Point(154, 130);
            this.VersionLabel4.Name = "label12";
            this.VersionLabel4.Size = new System.Drawing.Size(445, 12);
            this.VersionLabel4.TabIndex = 76;
            this.VersionLabel4.Text = AlneNix.MessageTranslator.TransMsg(42158);
            // 
            // BtnAddFieldForZold
            // 
            this.AutoStatsOnButton.Location = new System.Drawing.Point(120, 97);
            this.AutoStatsOnButton.Name = "BtnAddFieldForZold";
            this.AutoStatsOnButton.Size = new System.Drawing.Size(240, 23);
            this.AutoStatsOnButton.TabIndex = 75;
            this.AutoStatsOnButton.Text = AlneNix.MessageTranslator.TransMsg(42160);
            this.AutoStatsOnButton.UseVisualStyleBackColor = true;
            this.AutoStatsOnButton.Click += new System.EventHandler(this.ListColumnDifferences);
            // 
            // TabPage_DataMent
            // 
            this.OptionTabPage2.Controls.Add(this.OptionLabel);
            this.OptionTabPage2.Controls.Add(this.OptionButton);
            this.OptionTabPage2.Location = new System.Drawing.Point(4, 22);
            this.OptionTabPage2.Name = "TabPage_DataMent";
            this.OptionTabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.OptionTabPage2.Size = new System.Drawing.Size(1065, 498);
            this.OptionTabPage2.TabIndex = 1;
            this.OptionTabPage2.Text = AlneNix.MessageTranslator.TransMsg(46417);
            this.OptionTabPage2.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.OptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OptionLabel.Location = new System.Drawing.Point(144, 81);
            this.OptionLabel.Name = "label17";
            this.OptionLabel.Size = new System.Drawing.Size(678, 91);
            this.OptionLabel.TabIndex = 81;
            this.OptionLabel.Text = resources.GetString("label17.Text");
            // 
            // BtnMentSActADTimeOfMinusJitu
            // 
            this.OptionButton.Location = new System.Drawing.Point(120, 44);
            this.OptionButton.Name = "BtnMentSActADTimeOfMinusJitu";
            this.OptionButton.Size = new System.Drawing.Size(240, 23);
            this.OptionButton.TabIndex = 80;
            this.OptionButton.Text = AlneNix.MessageTranslator.TransMsg(46418);
            this.OptionButton.UseVisualStyleBackColor = true;
            this.OptionButton.Click += new System.EventHandler(this.RunTimeAdjustment);
            // 
            // DBSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1081, 561);
            this.Controls.Add(this.TabContDB);
            this.KeyPreview = true;
            this.Name = "DBSettingForm";
            this.Text = AlneNix.MessageTranslator.TransMsg(32228);
            this.Load += new System.EventHandler(this.InitializeForm);
            this.Shown += new System.EventHandler(this.SelectDefaultOption);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnShortcutKeyDown);
            this.TabContDB.ResumeLayout(false);
            this.TabPageDbConn.ResumeLayout(false);
            this.TabPageDbConn.PerformLayout();
            this.HeaderDbConn.ResumeLayout(false);
            this.HeaderDbConn.PerformLayout();
            this.DbConnPanel.ResumeLayout(false);
            this.DbConnPanel.PerformLayout();
            this.SnapshotGroup.ResumeLayout(false);
            this.SnapshotGroup.PerformLayout();
            this.TabPageMngConn.ResumeLayout(false);
            this.TabPageMngConn.PerformLayout();
            this.HeaderMnge.ResumeLayout(false);
            this.HeaderMnge.PerformLayout();
            this.TabPageOptions.ResumeLayout(false);
            this.TabPageOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.HeaderTblSetting.ResumeLayout(false);
            this.HeaderTblSetting.PerformLayout();
            this.CreateTab.ResumeLayout(false);
            this.CreateTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CreateGrid)).EndInit();
            this.HeaderCreate.ResumeLayout(false);
            this.HeaderCreate.PerformLayout();
            this.MngConnTab.ResumeLayout(false);
            this.MngConnTab.PerformLayout();
            this.MngSplitter.Panel1.ResumeLayout(false);
            this.MngSplitter.Panel1.PerformLayout();
            this.MngSplitter.Panel2.ResumeLayout(false);
            this.MngSplitter.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MngSplitter)).EndInit();
            this.MngSplitter.ResumeLayout(false);
            this.HeaderVer.ResumeLayout(false);
            this.HeaderVer.PerformLayout();
            this.TabPageFuku.ResumeLayout(false);
            this.TabPageFuku.PerformLayout();
            this.HeaderFuku.ResumeLayout(false);
            this.HeaderFuku.PerformLayout();
            this.TabPageFMRP.ResumeLayout(false);
            this.TabPageFMRP.PerformLayout();
            this.HeaderFMRP.ResumeLayout(false);
            this.HeaderFMRP.PerformLayout();
            this.DictTab.ResumeLayout(false);
            this.DictTab.PerformLayout();
            this.DictSplitter.Panel1.ResumeLayout(false);
            this.DictSplitter.Panel1.PerformLayout();
            this.DictSplitter.Panel2.ResumeLayout(false);
            this.DictSplitter.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DictSplitter)).EndInit();
            this.DictSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DictNavigator)).EndInit();
            this.DictNavigator.ResumeLayout(false);
            this.DictNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DatabaseGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DictBottomNavigator)).EndInit();
            this.DictBottomNavigator.ResumeLayout(false);
            this.DictBottomNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DictDetailGrid)).EndInit();
            this.HeaderDict.ResumeLayout(false);
            this.HeaderDict.PerformLayout();
            this.FieldAddTab.ResumeLayout(false);
            this.FieldAddTab.PerformLayout();
            this.HeaderFieldAdd.ResumeLayout(false);
            this.HeaderFieldAdd.PerformLayout();
            this.FieldDelTab.ResumeLayout(false);
            this.FieldDelTab.PerformLayout();
            this.HeaderFieldDel.ResumeLayout(false);
            this.HeaderFieldDel.PerformLayout();
            this.ReCreateTab.ResumeLayout(false);
            this.ReCreateTab.PerformLayout();
            this.HeaderReCreate.ResumeLayout(false);
            this.HeaderReCreate.PerformLayout();
            this.VersionTab.ResumeLayout(false);
            this.OptionSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OptionSplitter)).EndInit();
            this.OptionSplitter.ResumeLayout(false);
            this.OptionTabControl.ResumeLayout(false);
            this.OptionTabPage1.ResumeLayout(false);
            this.OptionTabPage1.PerformLayout();
            this.OptionTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DictBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
