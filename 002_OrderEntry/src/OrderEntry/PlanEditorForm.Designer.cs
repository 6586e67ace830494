namespace OrderEntry
{
    public partial class PlanEditorForm : OrderEntry.BaseDockForm2
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.container = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderEntry.PlanEditorForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.BarHeader = new OrderEntry.StatefulToolStrip();
            this.BtnTitle = new OrderEntry.MacroButton(this.container);
            this.BarBaseSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DebBtn = new OrderEntry.MacroButton(this.container);
            this.BtnMakeData = new OrderEntry.MacroButton(this.container);
            this.searchButton = new OrderEntry.MacroButton(this.container);
            this.searchBox = new OrderEntry.TToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnWrite = new OrderEntry.MacroButton(this.container);
            this.cancelPlanButton = new OrderEntry.MacroButton(this.container);
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnMeisai = new OrderEntry.MacroButton(this.container);
            this.BtnDispFukaLine = new OrderEntry.MacroButton(this.container);
            this.BtnDispNotPlan = new OrderEntry.MacroButton(this.container);
            this.zoomInButton = new OrderEntry.MacroButton(this.container);
            this.BtnHeighALL = new OrderEntry.MacroButton(this.container);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnDispKouki = new OrderEntry.MacroButton(this.container);
            this.BtnDispFukaKouki = new OrderEntry.MacroButton(this.container);
            this.BarBaseSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnToday = new OrderEntry.MacroButton(this.container);
            this.BumoGrid = new OrderEntry.DoubleBufferedControl(this.container);
            this.CellContextMenu = new System.Windows.Forms.ContextMenuStrip(this.container);
            this.MenuBunk = new OrderEntry.MacroMenuItem(this.container);
            this.MenuKVol = new OrderEntry.MacroMenuItem(this.container);
            this.SeibanMenuItem = new OrderEntry.MacroMenuItem(this.container);
            this.MenuPDate = new OrderEntry.MacroMenuItem(this.container);
            this.MenuZengo = new OrderEntry.MacroMenuItem(this.container);
            this.MenuGoToMae = new OrderEntry.MacroMenuItem(this.container);
            this.MenuGoToAto = new OrderEntry.MacroMenuItem(this.container);
            this.MenuKotei = new OrderEntry.MacroMenuItem(this.container);
            this.viewTabs = new System.Windows.Forms.TabControl();
            this.summaryTab = new System.Windows.Forms.TabPage();
            this.VendorGrid = new OrderEntry.DoubleBufferedControl(this.container);
            this.basicTab = new System.Windows.Forms.TabPage();
            this.actionPanel = new OrderEntry.TransactionPanel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.amountBox = new OrderEntry.TTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.quantityLabel = new System.Windows.Forms.Label();
            this.DragImage = new System.Windows.Forms.PictureBox();
            this.MenuRecordCount = new OrderEntry.MacroMenuItem(this.container);
            this.DPnlCale = new OrderEntry.TransactionPanel();
            this.BtnModosu = new OrderEntry.MacroButton2();
            this.BtnMigi = new OrderEntry.MacroButton2();
            this.calendar = new System.Windows.Forms.MonthCalendar();
            this.previousButton = new OrderEntry.MacroButton2();
            this.linkPanel = new OrderEntry.TransactionPanel();
            this.SPnlZengo = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.maeGrid = new OrderEntry.EnhancedGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.atoGrid = new OrderEntry.EnhancedGrid();
            this.MenuPrint = new OrderEntry.MacroMenuItem(this.container);
            this.SearchPanel = new OrderEntry.TransactionPanel();
            this.BarShibori10 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl10 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl10 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl10 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl10 = new OrderEntry.MacroButton(this.container);
            this.BarShibori9 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl9 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl9 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl9 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl9 = new OrderEntry.MacroButton(this.container);
            this.BarShibori8 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl8 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl8 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl8 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl8 = new OrderEntry.MacroButton(this.container);
            this.BarShibori7 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl7 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl7 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl7 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl7 = new OrderEntry.MacroButton(this.container);
            this.BarShibori6 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl6 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl6 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl6 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl6 = new OrderEntry.MacroButton(this.container);
            this.BarShibori5 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl5 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl5 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl5 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl5 = new OrderEntry.MacroButton(this.container);
            this.BarShibori4 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl4 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl4 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl4 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl4 = new OrderEntry.MacroButton(this.container);
            this.BarShibori3 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl3 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl3 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl3 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl3 = new OrderEntry.MacroButton(this.container);
            this.BarShibori2 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl2 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl2 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl2 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl2 = new OrderEntry.MacroButton(this.container);
            this.lblNotOnPnl = new System.Windows.Forms.Label();
            this.lblOpeOnPnl = new System.Windows.Forms.Label();
            this.lblValOnPnl = new System.Windows.Forms.Label();
            this.lblFieldOnPnl = new System.Windows.Forms.Label();
            this.BarShibori1 = new OrderEntry.StatefulToolStrip();
            this.ComboFieldOnPnl1 = new OrderEntry.TToolStripComboBox();
            this.EditValOnPnl1 = new OrderEntry.ValueEditBox();
            this.ComboOpeOnPnl1 = new OrderEntry.TToolStripComboBox();
            this.BtnNotOnPnl1 = new OrderEntry.MacroButton(this.container);
            this.sp2 = new OrderEntry.SiboriPanel();
            this.rangePanel = new OrderEntry.TransactionPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.lblPBumoKikan2 = new System.Windows.Forms.Label();
            this.rangeTextBox = new OrderEntry.TTextBox();
            this.lblPBumoKikan = new System.Windows.Forms.Label();
            this.MenuPBumoKikan = new OrderEntry.MacroMenuItem(this.container);
            this.PnlHeader = new System.Windows.Forms.Panel();
            this.bGroup = new OrderEntry.SingleButtonToolBar();
            this.BtnUserB1 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB2 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB3 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB4 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB5 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB6 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB7 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB8 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB9 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB10 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB11 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB12 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB13 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB14 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB15 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB16 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB17 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB18 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB19 = new OrderEntry.MacroButton(this.container);
            this.BtnUserB20 = new OrderEntry.MacroButton(this.container);
            this.BarDesName = new OrderEntry.SingleButtonToolBar();
            this.BtnDesKansei = new OrderEntry.MacroButton(this.container);
            this.BtnDesKout = new OrderEntry.MacroButton(this.container);
            this.BtnDesShousai = new OrderEntry.MacroButton(this.container);
            this.BtnDesGai = new OrderEntry.MacroButton(this.container);
            this.summaryHeaderBar = new OrderEntry.SingleButtonToolBar();
            this.BtnUserV1 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV2 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV3 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV4 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV5 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV6 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV7 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV8 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV9 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV10 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV11 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV12 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV13 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV14 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV15 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV16 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV17 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV18 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV19 = new OrderEntry.MacroButton(this.container);
            this.BtnUserV20 = new OrderEntry.MacroButton(this.container);
            this.DropAnchor = new OrderEntry.SingleButtonToolBar();
            this.BtnSibori = new OrderEntry.MacroButton(this.container);
            this.ComboField = new OrderEntry.TToolStripComboBox();
            this.EditVal = new OrderEntry.ValueEditBox();
            this.operatorBox = new OrderEntry.TToolStripComboBox();
            this.BtnNot = new OrderEntry.MacroButton(this.container);
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnDo = new OrderEntry.MacroButton(this.container);
            this.BtnSearchGoToAto = new OrderEntry.MacroButton(this.container);
            this.BtnSearchGoToMae = new OrderEntry.MacroButton(this.container);
            this.BarRendou = new OrderEntry.SingleButtonToolBar();
            this.BtnDouki = new OrderEntry.MacroButton(this.container);
            this.BtnChousei = new OrderEntry.MacroButton(this.container);
            this.BtnGyakutenn = new OrderEntry.MacroButton(this.container);
            this.BarHyouji = new OrderEntry.SingleButtonToolBar();
            this.autoRefreshButton = new OrderEntry.MacroButton(this.container);
            this.BtnZensen = new OrderEntry.MacroButton(this.container);
            this.BtnKesu = new OrderEntry.MacroButton(this.container);
            this.BarFukaOver = new OrderEntry.StatefulToolStrip();
            this.BtnGoToKaFuka = new OrderEntry.MacroButton(this.container);
            this.BtnGoToKaFukaAto = new OrderEntry.MacroButton(this.container);
            this.BtnGoToKaFukaMae = new OrderEntry.MacroButton(this.container);
            this.BarSeiban = new OrderEntry.SingleButtonToolBar();
            this.searchButton2 = new OrderEntry.MacroButton(this.container);
            this.CmbSeiban = new OrderEntry.TToolStripComboBox();
            this.EditEda = new OrderEntry.TToolStripTextBox();
            this.MenuFukaRitu = new OrderEntry.MacroMenuItem(this.container);
            this.planPanel = new OrderEntry.TransactionPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.costTextBox = new OrderEntry.TTextBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.BarHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BumoGrid)).BeginInit();
            this.CellContextMenu.SuspendLayout();
            this.viewTabs.SuspendLayout();
            this.summaryTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VendorGrid)).BeginInit();
            this.basicTab.SuspendLayout();
            this.actionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DragImage)).BeginInit();
            this.DPnlCale.SuspendLayout();
            this.linkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPnlZengo)).BeginInit();
            this.SPnlZengo.Panel1.SuspendLayout();
            this.SPnlZengo.Panel2.SuspendLayout();
            this.SPnlZengo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maeGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.atoGrid)).BeginInit();
            this.SearchPanel.SuspendLayout();
            this.BarShibori10.SuspendLayout();
            this.BarShibori9.SuspendLayout();
            this.BarShibori8.SuspendLayout();
            this.BarShibori7.SuspendLayout();
            this.BarShibori6.SuspendLayout();
            this.BarShibori5.SuspendLayout();
            this.BarShibori4.SuspendLayout();
            this.BarShibori3.SuspendLayout();
            this.BarShibori2.SuspendLayout();
            this.BarShibori1.SuspendLayout();
            this.rangePanel.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.bGroup.SuspendLayout();
            this.BarDesName.SuspendLayout();
            this.summaryHeaderBar.SuspendLayout();
            this.DropAnchor.SuspendLayout();
            this.BarRendou.SuspendLayout();
            this.BarHyouji.SuspendLayout();
            this.BarFukaOver.SuspendLayout();
            this.BarSeiban.SuspendLayout();
            this.planPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BarHeader
            // 
            this.BarHeader._AllUpOnClosing = false;
            this.BarHeader.ClickThrough = false;
            this.BarHeader.Dock = System.Windows.Forms.DockStyle.None;
            this.BarHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnTitle,
            this.BarBaseSeparator1,
            this.DebBtn,
            this.BtnMakeData,
            this.searchButton,
            this.searchBox,
            this.toolStripSeparator3,
            this.BtnWrite,
            this.cancelPlanButton,
            this.toolStripSeparator6,
            this.BtnMeisai,
            this.BtnDispFukaLine,
            this.BtnDispNotPlan,
            this.zoomInButton,
            this.BtnHeighALL,
            this.toolStripSeparator1,
            this.BtnDispKouki,
            this.BtnDispFukaKouki,
            this.BarBaseSeparator2,
            this.BtnToday});
            this.BarHeader.Location = new System.Drawing.Point(0, 0);
            this.BarHeader.Name = "BarHeader";
            this.BarHeader.Size = new System.Drawing.Size(992, 25);
            this.BarHeader.TabIndex = 96;
            // 
            // BtnTitle
            // 
            this.BtnTitle._WriteSelectedRows = true;
            this.BtnTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.BtnTitle.ForeColor = System.Drawing.Color.Teal;
            this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new System.Drawing.Size(145, 22);
            this.BtnTitle.Text = global::AlneNix.MessageTranslator.TransMsg(26276);
            this.BtnTitle.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(26220);
            this.BtnTitle.Click += new System.EventHandler(this.CloseForm);
            // 
            // BarBaseSeparator1
            // 
            this.BarBaseSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.BarBaseSeparator1.Name = "BarBaseSeparator1";
            this.BarBaseSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // DebBtn
            // 
            this.DebBtn._WriteSelectedRows = true;
            this.DebBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DebBtn.ForeColor = System.Drawing.Color.Red;
            this.DebBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DebBtn.Name = "DebBtn";
            this.DebBtn.Size = new System.Drawing.Size(50, 22);
            this.DebBtn.Text = "DebBtn";
            // 
            // BtnMakeData
            // 
            this.BtnMakeData._WriteSelectedRows = true;
            this.BtnMakeData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMakeData.ForeColor = System.Drawing.Color.Maroon;
            this.BtnMakeData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMakeData.Name = "BtnMakeData";
            this.BtnMakeData.Size = new System.Drawing.Size(83, 22);
            this.BtnMakeData.Text = global::AlneNix.MessageTranslator.TransMsg(42060);
            this.BtnMakeData.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(42061);
            this.BtnMakeData.Click += new System.EventHandler(this.OnMakeDataClick);
            // 
            // searchButton
            // 
            this.searchButton._WriteSelectedRows = true;
            this.searchButton.Name = "BtnSiboriSyuukei";
            this.searchButton.Size = new System.Drawing.Size(95, 22);
            this.searchButton.Text = global::AlneNix.MessageTranslator.TransMsg(42062);
            this.searchButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(41976);
            this.searchButton.Click += new System.EventHandler(this.OnMakeDataClick);
            // 
            // searchBox
            // 
            this.searchBox.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.searchBox.Name = "EditBumo";
            this.searchBox.Size = new System.Drawing.Size(150, 25);
            this.searchBox.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(42341);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnWrite
            // 
            this.BtnWrite._WriteSelectedRows = true;
            this.BtnWrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnWrite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnWrite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnWrite.Name = "BtnWrite";
            this.BtnWrite.Size = new System.Drawing.Size(35, 22);
            this.BtnWrite.Text = global::AlneNix.MessageTranslator.TransMsg(7098);
            this.BtnWrite.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(30742);
            this.BtnWrite.Click += new System.EventHandler(this.OnWriteClick);
            // 
            // cancelPlanButton
            // 
            this.cancelPlanButton._WriteSelectedRows = true;
            this.cancelPlanButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cancelPlanButton.Enabled = false;
            this.cancelPlanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cancelPlanButton.Name = "BtnCancel";
            this.cancelPlanButton.Size = new System.Drawing.Size(57, 22);
            this.cancelPlanButton.Text = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.cancelPlanButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(32843);
            this.cancelPlanButton.Click += new System.EventHandler(this.OnMakeDataClick);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnMeisai
            // 
            this.BtnMeisai._WriteSelectedRows = true;
            this.BtnMeisai.CheckOnClick = true;
            this.BtnMeisai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnMeisai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnMeisai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnMeisai.Name = "BtnMeisai";
            this.BtnMeisai.Size = new System.Drawing.Size(71, 22);
            this.BtnMeisai.Text = global::AlneNix.MessageTranslator.TransMsg(30740);
            this.BtnMeisai.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(42883);
            this.BtnMeisai.Click += new System.EventHandler(this.DetailCheckChanged);
            // 
            // BtnDispFukaLine
            // 
            this.BtnDispFukaLine._WriteSelectedRows = true;
            this.BtnDispFukaLine.Checked = true;
            this.BtnDispFukaLine.CheckOnClick = true;
            this.BtnDispFukaLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnDispFukaLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDispFukaLine.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDispFukaLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDispFukaLine.Name = "BtnDispFukaLine";
            this.BtnDispFukaLine.Size = new System.Drawing.Size(71, 22);
            this.BtnDispFukaLine.Text = global::AlneNix.MessageTranslator.TransMsg(44595);
            this.BtnDispFukaLine.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44596);
            this.BtnDispFukaLine.Click += new System.EventHandler(this.ToggleFukaLines);
            // 
            // BtnDispNotPlan
            // 
            this.BtnDispNotPlan._WriteSelectedRows = true;
            this.BtnDispNotPlan.CheckOnClick = true;
            this.BtnDispNotPlan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDispNotPlan.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDispNotPlan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDispNotPlan.Name = "BtnDispNotPlan";
            this.BtnDispNotPlan.Size = new System.Drawing.Size(25, 22);
            this.BtnDispNotPlan.Text = ">0";
            this.BtnDispNotPlan.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44597);
            this.BtnDispNotPlan.Click += new System.EventHandler(this.ReloadGrid);
            // 
            // zoomInButton
            // 
            this.zoomInButton._WriteSelectedRows = true;
            this.zoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomInButton.Name = "BtnSmallALL";
            this.zoomInButton.Size = new System.Drawing.Size(23, 22);
            this.zoomInButton.Text = global::AlneNix.MessageTranslator.TransMsg(4067);
            this.zoomInButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(41978);
            this.zoomInButton.Click += new System.EventHandler(this.ZoomRows);
            // 
            // BtnHeighALL
            // 
            this.BtnHeighALL._WriteSelectedRows = true;
            this.BtnHeighALL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnHeighALL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHeighALL.Name = "BtnHeighALL";
            this.BtnHeighALL.Size = new System.Drawing.Size(23, 22);
            this.BtnHeighALL.Text = global::AlneNix.MessageTranslator.TransMsg(4065);
            this.BtnHeighALL.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(41979);
            this.BtnHeighALL.Click += new System.EventHandler(this.ZoomRows);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnDispKouki
            // 
            this.BtnDispKouki._WriteSelectedRows = true;
            this.BtnDispKouki.CheckOnClick = true;
            this.BtnDispKouki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDispKouki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDispKouki.Image = ((System.Drawing.Image)(resources.GetObject("BtnDispKouki.Image")));
            this.BtnDispKouki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDispKouki.Name = "BtnDispKouki";
            this.BtnDispKouki.Size = new System.Drawing.Size(35, 22);
            this.BtnDispKouki.Text = global::AlneNix.MessageTranslator.TransMsg(46769);
            this.BtnDispKouki.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(46770);
            this.BtnDispKouki.Click += new System.EventHandler(this.ToggleKouki);
            // 
            // BtnDispFukaKouki
            // 
            this.BtnDispFukaKouki._WriteSelectedRows = true;
            this.BtnDispFukaKouki.CheckOnClick = true;
            this.BtnDispFukaKouki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDispFukaKouki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDispFukaKouki.Image = ((System.Drawing.Image)(resources.GetObject("BtnDispFukaKouki.Image")));
            this.BtnDispFukaKouki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDispFukaKouki.Name = "BtnDispFukaKouki";
            this.BtnDispFukaKouki.Size = new System.Drawing.Size(59, 22);
            this.BtnDispFukaKouki.Text = global::AlneNix.MessageTranslator.TransMsg(46771);
            this.BtnDispFukaKouki.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(46772);
            this.BtnDispFukaKouki.Click += new System.EventHandler(this.OnGridCellChanged);
            // 
            // BarBaseSeparator2
            // 
            this.BarBaseSeparator2.Name = "BarBaseSeparator2";
            this.BarBaseSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnToday
            // 
            this.BtnToday._WriteSelectedRows = true;
            this.BtnToday.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnToday.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnToday.Name = "BtnToday";
            this.BtnToday.Size = new System.Drawing.Size(35, 22);
            this.BtnToday.Text = global::AlneNix.MessageTranslator.TransMsg(4887);
            this.BtnToday.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(6868);
            this.BtnToday.Click += new System.EventHandler(this.OnTodayRefresh);
            // 
            // BumoGrid
            // 
            this.BumoGrid.AllowUserToAddRows = false;
            this.BumoGrid.AllowUserToOrderColumns = true;
            this.BumoGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.BumoGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.BumoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.BumoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BumoGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.BumoGrid.EnableHeadersVisualStyles = false;
            this.BumoGrid.Location = new System.Drawing.Point(3, 3);
            this.BumoGrid.MultiSelect = false;
            this.BumoGrid.Name = "dgb";
            this.BumoGrid.RowHeadersWidth = 21;
            this.BumoGrid.RowTemplate.Height = 21;
            this.BumoGrid.Size = new System.Drawing.Size(319, 202);
            this.BumoGrid.TabIndex = 0;
            this.BumoGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnLeftGridCellDown);
            this.BumoGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnLeftGridCellClick);
            this.BumoGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.OnBasicCellPainting);
            this.BumoGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.BottomGridMouseDown);
            // 
            // CellContextMenu
            // 
            this.CellContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuBunk,
            this.MenuKVol,
            this.SeibanMenuItem,
            this.MenuPDate,
            this.MenuZengo,
            this.MenuGoToMae,
            this.MenuGoToAto,
            this.MenuKotei});
            this.CellContextMenu.Name = "MenuMigi";
            this.CellContextMenu.Size = new System.Drawing.Size(177, 180);
            // 
            // MenuBunk
            // 
            this.MenuBunk.Name = "MenuBunk";
            this.MenuBunk.Size = new System.Drawing.Size(176, 22);
            this.MenuBunk.Text = global::AlneNix.MessageTranslator.TransMsg(30730);
            this.MenuBunk.Click += new System.EventHandler(this.OnGridChangeRequested);
            // 
            // MenuKVol
            // 
            this.MenuKVol.Name = "MenuKVol";
            this.MenuKVol.Size = new System.Drawing.Size(176, 22);
            this.MenuKVol.Text = global::AlneNix.MessageTranslator.TransMsg(30747);
            this.MenuKVol.Click += new System.EventHandler(this.OnGridEditRequested);
            // 
            // SeibanMenuItem
            // 
            this.SeibanMenuItem.Name = "MenuCopy";
            this.SeibanMenuItem.Size = new System.Drawing.Size(176, 22);
            this.SeibanMenuItem.Text = global::AlneNix.MessageTranslator.TransMsg(30729);
            this.SeibanMenuItem.Click += new System.EventHandler(this.OnGridLinkRequested);
            // 
            // MenuPDate
            // 
            this.MenuPDate.Name = "MenuPDate";
            this.MenuPDate.Size = new System.Drawing.Size(176, 22);
            this.MenuPDate.Text = global::AlneNix.MessageTranslator.TransMsg(36007);
            this.MenuPDate.Click += new System.EventHandler(this.OpenDatePicker);
            // 
            // MenuZengo
            // 
            this.MenuZengo.Name = "MenuZengo";
            this.MenuZengo.Size = new System.Drawing.Size(176, 22);
            this.MenuZengo.Text = global::AlneNix.MessageTranslator.TransMsg(35867);
            this.MenuZengo.Click += new System.EventHandler(this.OpenLinkPanel);
            // 
            // MenuGoToMae
            // 
            this.MenuGoToMae.Name = "MenuGoToMae";
            this.MenuGoToMae.Size = new System.Drawing.Size(176, 22);
            this.MenuGoToMae.Text = global::AlneNix.MessageTranslator.TransMsg(44598);
            this.MenuGoToMae.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44599);
            this.MenuGoToMae.Click += new System.EventHandler(this.SelectPreviousMaePlan);
            // 
            // MenuGoToAto
            // 
            this.MenuGoToAto.Name = "MenuGoToAto";
            this.MenuGoToAto.Size = new System.Drawing.Size(176, 22);
            this.MenuGoToAto.Text = global::AlneNix.MessageTranslator.TransMsg(44600);
            this.MenuGoToAto.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44601);
            this.MenuGoToAto.Click += new System.EventHandler(this.SelectNextAtoPlan);
            // 
            // MenuKotei
            // 
            this.MenuKotei.Enabled = false;
            this.MenuKotei.Name = "MenuKotei";
            this.MenuKotei.Size = new System.Drawing.Size(176, 22);
            this.MenuKotei.Text = global::AlneNix.MessageTranslator.TransMsg(35146);
            this.MenuKotei.Visible = false;
            this.MenuKotei.Click += new System.EventHandler(this.OnGridDateRequested);
            // 
            // viewTabs
            // 
            this.viewTabs.Controls.Add(this.summaryTab);
            this.viewTabs.Controls.Add(this.basicTab);
            this.viewTabs.Location = new System.Drawing.Point(0, 83);
            this.viewTabs.Name = "TabMain";
            this.viewTabs.SelectedIndex = 0;
            this.viewTabs.Size = new System.Drawing.Size(333, 234);
            this.viewTabs.TabIndex = 98;
            this.viewTabs.SelectedIndexChanged += new System.EventHandler(this.OnTabChanged);
            // 
            // summaryTab
            // 
            this.summaryTab.Controls.Add(this.VendorGrid);
            this.summaryTab.Location = new System.Drawing.Point(4, 22);
            this.summaryTab.Name = "TabVendor";
            this.summaryTab.Padding = new System.Windows.Forms.Padding(3);
            this.summaryTab.Size = new System.Drawing.Size(325, 208);
            this.summaryTab.TabIndex = 1;
            this.summaryTab.Text = global::AlneNix.MessageTranslator.TransMsg(30748);
            this.summaryTab.UseVisualStyleBackColor = true;
            // 
            // VendorGrid
            // 
            this.VendorGrid.AllowUserToAddRows = false;
            this.VendorGrid.AllowUserToOrderColumns = true;
            this.VendorGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.VendorGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.VendorGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.VendorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VendorGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.VendorGrid.EnableHeadersVisualStyles = false;
            this.VendorGrid.Location = new System.Drawing.Point(3, 3);
            this.VendorGrid.MultiSelect = false;
            this.VendorGrid.Name = "dgv";
            this.VendorGrid.RowHeadersWidth = 21;
            this.VendorGrid.RowTemplate.Height = 21;
            this.VendorGrid.Size = new System.Drawing.Size(319, 202);
            this.VendorGrid.TabIndex = 0;
            this.VendorGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnRightGridCellDown);
            this.VendorGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnRightGridCellClick);
            this.VendorGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.OnSummaryCellPainting);
            this.VendorGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TopGridMouseDown);
            // 
            // basicTab
            // 
            this.basicTab.Controls.Add(this.BumoGrid);
            this.basicTab.Location = new System.Drawing.Point(4, 22);
            this.basicTab.Name = "TabBumo";
            this.basicTab.Padding = new System.Windows.Forms.Padding(3);
            this.basicTab.Size = new System.Drawing.Size(325, 208);
            this.basicTab.TabIndex = 0;
            this.basicTab.Text = global::AlneNix.MessageTranslator.TransMsg(30749);
            this.basicTab.UseVisualStyleBackColor = true;
            // 
            // actionPanel
            // 
            this.actionPanel._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.actionPanel._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(3852);
            this.actionPanel._CanClose = true;
            this.actionPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.actionPanel._HeaderText = global::AlneNix.MessageTranslator.TransMsg(30728);
            this.actionPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.actionPanel.Controls.Add(this.infoLabel);
            this.actionPanel.Controls.Add(this.amountBox);
            this.actionPanel.Controls.Add(this.label3);
            this.actionPanel.Controls.Add(this.messageLabel);
            this.actionPanel.Controls.Add(this.quantityLabel);
            this.actionPanel.Location = new System.Drawing.Point(356, 87);
            this.actionPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.actionPanel.Name = "dPnlMentPln";
            this.actionPanel.OriginalHeight = 0;
            this.actionPanel.OriginalWidth = 0;
            this.actionPanel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.actionPanel.Size = new System.Drawing.Size(284, 245);
            this.actionPanel.TabIndex = 99;
            this.actionPanel.TabStop = true;
            this.actionPanel.Visible = false;
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoLabel.Location = new System.Drawing.Point(19, 33);
            this.infoLabel.Name = "LblPln";
            this.infoLabel.Size = new System.Drawing.Size(242, 144);
            this.infoLabel.TabIndex = 1;
            this.infoLabel.Text = "LblPln";
            // 
            // amountBox
            // 
            this.amountBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.amountBox.Location = new System.Drawing.Point(177, 208);
            this.amountBox.Name = "EditVol";
            this.amountBox.Size = new System.Drawing.Size(84, 19);
            this.amountBox.TabIndex = 2;
            this.amountBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.amountBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnAmountKeyDown);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.ForeColor = System.Drawing.Color.Maroon;
            this.label3.Location = new System.Drawing.Point(19, 179);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(242, 25);
            this.label3.TabIndex = 5;
            this.label3.Text = global::AlneNix.MessageTranslator.TransMsg(35868);
            this.Hint.SetToolTip(this.label3, global::AlneNix.MessageTranslator.TransMsg(35869));
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.messageLabel.AutoSize = true;
            this.messageLabel.Location = new System.Drawing.Point(19, 206);
            this.messageLabel.Name = "LblAct";
            this.messageLabel.Size = new System.Drawing.Size(86, 12);
            this.messageLabel.TabIndex = 4;
            this.messageLabel.Text = global::AlneNix.MessageTranslator.TransMsg(30754);
            // 
            // quantityLabel
            // 
            this.quantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.quantityLabel.AutoSize = true;
            this.quantityLabel.Location = new System.Drawing.Point(19, 223);
            this.quantityLabel.Name = "LblTJitu";
            this.quantityLabel.Size = new System.Drawing.Size(100, 12);
            this.quantityLabel.TabIndex = 3;
            this.quantityLabel.Text = global::AlneNix.MessageTranslator.TransMsg(30755);
            // 
            // DragImage
            // 
            this.DragImage.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.DragImage.Location = new System.Drawing.Point(356, 47);
            this.DragImage.Name = "DragBar";
            this.DragImage.Size = new System.Drawing.Size(84, 24);
            this.DragImage.TabIndex = 100;
            this.DragImage.TabStop = false;
            // 
            // MenuRecordCount
            // 
            this.MenuRecordCount.Name = "MenuRecordCount";
            this.MenuRecordCount.Size = new System.Drawing.Size(152, 22);
            this.MenuRecordCount.Text = global::AlneNix.MessageTranslator.TransMsg(5097);
            // 
            // DPnlCale
            // 
            this.DPnlCale._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.DPnlCale._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(3852);
            this.DPnlCale._CanClose = true;
            this.DPnlCale._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.DPnlCale._HeaderText = global::AlneNix.MessageTranslator.TransMsg(36007);
            this.DPnlCale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DPnlCale.Controls.Add(this.BtnModosu);
            this.DPnlCale.Controls.Add(this.BtnMigi);
            this.DPnlCale.Controls.Add(this.calendar);
            this.DPnlCale.Controls.Add(this.previousButton);
            this.DPnlCale.Location = new System.Drawing.Point(634, 50);
            this.DPnlCale.MinimumSize = new System.Drawing.Size(100, 100);
            this.DPnlCale.Name = "DPnlCale";
            this.DPnlCale.OriginalHeight = 0;
            this.DPnlCale.OriginalWidth = 0;
            this.DPnlCale.Size = new System.Drawing.Size(220, 241);
            this.DPnlCale.TabIndex = 101;
            this.DPnlCale.Visible = false;
            // 
            // BtnModosu
            // 
            this.BtnModosu.Location = new System.Drawing.Point(71, 197);
            this.BtnModosu.Name = "BtnModosu";
            this.BtnModosu.Size = new System.Drawing.Size(75, 23);
            this.BtnModosu.TabIndex = 3;
            this.BtnModosu.Text = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.BtnModosu.UseVisualStyleBackColor = true;
            this.BtnModosu.Click += new System.EventHandler(this.ResetCalendarDate);
            // 
            // BtnMigi
            // 
            this.BtnMigi.Image = global::BRABERIO.Properties.Resources.Migi;
            this.BtnMigi.Location = new System.Drawing.Point(148, 197);
            this.BtnMigi.Name = "BtnMigi";
            this.BtnMigi.Size = new System.Drawing.Size(60, 23);
            this.BtnMigi.TabIndex = 4;
            this.BtnMigi.UseVisualStyleBackColor = true;
            this.BtnMigi.Click += new System.EventHandler(this.ShiftCalendarDay);
            // 
            // calendar
            // 
            this.calendar.Location = new System.Drawing.Point(9, 32);
            this.calendar.Name = "Calendar";
            this.calendar.TabIndex = 1;
            // 
            // previousButton
            // 
            this.previousButton.Image = global::BRABERIO.Properties.Resources.Hidari;
            this.previousButton.Location = new System.Drawing.Point(9, 197);
            this.previousButton.Name = "BtnLeft";
            this.previousButton.Size = new System.Drawing.Size(60, 23);
            this.previousButton.TabIndex = 2;
            this.previousButton.UseVisualStyleBackColor = true;
            this.previousButton.Click += new System.EventHandler(this.ShiftCalendarDay);
            // 
            // linkPanel
            // 
            this.linkPanel._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(35870);
            this.linkPanel._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(35871);
            this.linkPanel._CanClose = true;
            this.linkPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.linkPanel._HeaderText = global::AlneNix.MessageTranslator.TransMsg(35867);
            this.linkPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkPanel.Controls.Add(this.SPnlZengo);
            this.linkPanel.Location = new System.Drawing.Point(825, 68);
            this.linkPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.linkPanel.Name = "dPnlZengo";
            this.linkPanel.OriginalHeight = 0;
            this.linkPanel.OriginalWidth = 0;
            this.linkPanel.Size = new System.Drawing.Size(313, 191);
            this.linkPanel.TabIndex = 102;
            this.linkPanel.Visible = false;
            // 
            // SPnlZengo
            // 
            this.SPnlZengo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SPnlZengo.Location = new System.Drawing.Point(3, 32);
            this.SPnlZengo.Name = "SPnlZengo";
            // 
            // SPnlZengo.Panel1
            // 
            this.SPnlZengo.Panel1.Controls.Add(this.label1);
            this.SPnlZengo.Panel1.Controls.Add(this.maeGrid);
            // 
            // SPnlZengo.Panel2
            // 
            this.SPnlZengo.Panel2.Controls.Add(this.label2);
            this.SPnlZengo.Panel2.Controls.Add(this.atoGrid);
            this.SPnlZengo.Size = new System.Drawing.Size(305, 154);
            this.SPnlZengo.SplitterDistance = 150;
            this.SPnlZengo.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = global::AlneNix.MessageTranslator.TransMsg(3845);
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // maeGrid
            // 
            this.maeGrid.AllowUserToAddRows = false;
            this.maeGrid.AllowUserToOrderColumns = true;
            this.maeGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.maeGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.maeGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.maeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.maeGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.maeGrid.EnableHeadersVisualStyles = false;
            this.maeGrid.Location = new System.Drawing.Point(0, 15);
            this.maeGrid.MultiSelect = false;
            this.maeGrid.Name = "GridMae";
            this.maeGrid.RowHeadersWidth = 21;
            this.maeGrid.RowTemplate.Height = 21;
            this.maeGrid.Size = new System.Drawing.Size(148, 139);
            this.maeGrid.TabIndex = 0;
            this.maeGrid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.SyncColumnWidths);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(151, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = global::AlneNix.MessageTranslator.TransMsg(35872);
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // atoGrid
            // 
            this.atoGrid.AllowUserToAddRows = false;
            this.atoGrid.AllowUserToOrderColumns = true;
            this.atoGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.atoGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.atoGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.atoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.atoGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.atoGrid.EnableHeadersVisualStyles = false;
            this.atoGrid.Location = new System.Drawing.Point(0, 15);
            this.atoGrid.MultiSelect = false;
            this.atoGrid.Name = "GridAto";
            this.atoGrid.RowHeadersWidth = 21;
            this.atoGrid.RowTemplate.Height = 21;
            this.atoGrid.Size = new System.Drawing.Size(151, 139);
            this.atoGrid.TabIndex = 1;
            this.atoGrid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.SyncColumnWidths);
            // 
            // MenuPrint
            // 
            this.MenuPrint.Name = "MenuPrint";
            this.MenuPrint.Size = new System.Drawing.Size(152, 22);
            this.MenuPrint.Text = global::AlneNix.MessageTranslator.TransMsg(1936);
            // 
            // SearchPanel
            // 
            this.SearchPanel._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.SearchPanel._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(1166);
            this.SearchPanel._CanClose = true;
            this.SearchPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.SearchPanel._HeaderText = global::AlneNix.MessageTranslator.TransMsg(44602);
            this.SearchPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SearchPanel.Controls.Add(this.BarShibori10);
            this.SearchPanel.Controls.Add(this.BarShibori9);
            this.SearchPanel.Controls.Add(this.BarShibori8);
            this.SearchPanel.Controls.Add(this.BarShibori7);
            this.SearchPanel.Controls.Add(this.BarShibori6);
            this.SearchPanel.Controls.Add(this.BarShibori5);
            this.SearchPanel.Controls.Add(this.BarShibori4);
            this.SearchPanel.Controls.Add(this.BarShibori3);
            this.SearchPanel.Controls.Add(this.BarShibori2);
            this.SearchPanel.Controls.Add(this.lblNotOnPnl);
            this.SearchPanel.Controls.Add(this.lblOpeOnPnl);
            this.SearchPanel.Controls.Add(this.lblValOnPnl);
            this.SearchPanel.Controls.Add(this.lblFieldOnPnl);
            this.SearchPanel.Controls.Add(this.BarShibori1);
            this.SearchPanel.Location = new System.Drawing.Point(1234, 229);
            this.SearchPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.SearchPanel.Name = "dPnlSearch";
            this.SearchPanel.OriginalHeight = 0;
            this.SearchPanel.OriginalWidth = 0;
            this.SearchPanel.Size = new System.Drawing.Size(598, 332);
            this.SearchPanel.TabIndex = 103;
            this.SearchPanel.Visible = false;
            this.SearchPanel.VisibleChanged += new System.EventHandler(this.SyncToggleState);
            // 
            // BarShibori10
            // 
            this.BarShibori10._AllUpOnClosing = false;
            this.BarShibori10.ClickThrough = false;
            this.BarShibori10.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori10.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl10,
            this.EditValOnPnl10,
            this.ComboOpeOnPnl10,
            this.BtnNotOnPnl10});
            this.BarShibori10.Location = new System.Drawing.Point(21, 277);
            this.BarShibori10.Name = "BarShibori10";
            this.BarShibori10.Size = new System.Drawing.Size(551, 25);
            this.BarShibori10.TabIndex = 14;
            this.BarShibori10.Text = "tBar9";
            // 
            // ComboFieldOnPnl10
            // 
            this.ComboFieldOnPnl10.Name = "ComboFieldOnPnl10";
            this.ComboFieldOnPnl10.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl10
            // 
            this.EditValOnPnl10._Text = "";
            this.EditValOnPnl10.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl10.Name = "EditValOnPnl10";
            this.EditValOnPnl10.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl10
            // 
            this.ComboOpeOnPnl10.Name = "ComboOpeOnPnl10";
            this.ComboOpeOnPnl10.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl10
            // 
            this.BtnNotOnPnl10._WriteSelectedRows = true;
            this.BtnNotOnPnl10.CheckOnClick = true;
            this.BtnNotOnPnl10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl10.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl10.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl10.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl10.Image")));
            this.BtnNotOnPnl10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl10.Name = "BtnNotOnPnl10";
            this.BtnNotOnPnl10.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl10.Text = "×";
            // 
            // BarShibori9
            // 
            this.BarShibori9._AllUpOnClosing = false;
            this.BarShibori9.ClickThrough = false;
            this.BarShibori9.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori9.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl9,
            this.EditValOnPnl9,
            this.ComboOpeOnPnl9,
            this.BtnNotOnPnl9});
            this.BarShibori9.Location = new System.Drawing.Point(21, 252);
            this.BarShibori9.Name = "BarShibori9";
            this.BarShibori9.Size = new System.Drawing.Size(551, 25);
            this.BarShibori9.TabIndex = 13;
            this.BarShibori9.Text = "tBar8";
            // 
            // ComboFieldOnPnl9
            // 
            this.ComboFieldOnPnl9.Name = "ComboFieldOnPnl9";
            this.ComboFieldOnPnl9.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl9
            // 
            this.EditValOnPnl9._Text = "";
            this.EditValOnPnl9.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl9.Name = "EditValOnPnl9";
            this.EditValOnPnl9.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl9
            // 
            this.ComboOpeOnPnl9.Name = "ComboOpeOnPnl9";
            this.ComboOpeOnPnl9.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl9
            // 
            this.BtnNotOnPnl9._WriteSelectedRows = true;
            this.BtnNotOnPnl9.CheckOnClick = true;
            this.BtnNotOnPnl9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl9.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl9.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl9.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl9.Image")));
            this.BtnNotOnPnl9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl9.Name = "BtnNotOnPnl9";
            this.BtnNotOnPnl9.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl9.Text = "×";
            // 
            // BarShibori8
            // 
            this.BarShibori8._AllUpOnClosing = false;
            this.BarShibori8.ClickThrough = false;
            this.BarShibori8.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori8.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl8,
            this.EditValOnPnl8,
            this.ComboOpeOnPnl8,
            this.BtnNotOnPnl8});
            this.BarShibori8.Location = new System.Drawing.Point(21, 227);
            this.BarShibori8.Name = "BarShibori8";
            this.BarShibori8.Size = new System.Drawing.Size(551, 25);
            this.BarShibori8.TabIndex = 12;
            this.BarShibori8.Text = "tBar7";
            // 
            // ComboFieldOnPnl8
            // 
            this.ComboFieldOnPnl8.Name = "ComboFieldOnPnl8";
            this.ComboFieldOnPnl8.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl8
            // 
            this.EditValOnPnl8._Text = "";
            this.EditValOnPnl8.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl8.Name = "EditValOnPnl8";
            this.EditValOnPnl8.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl8
            // 
            this.ComboOpeOnPnl8.Name = "ComboOpeOnPnl8";
            this.ComboOpeOnPnl8.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl8
            // 
            this.BtnNotOnPnl8._WriteSelectedRows = true;
            this.BtnNotOnPnl8.CheckOnClick = true;
            this.BtnNotOnPnl8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl8.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl8.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl8.Image")));
            this.BtnNotOnPnl8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl8.Name = "BtnNotOnPnl8";
            this.BtnNotOnPnl8.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl8.Text = "×";
            // 
            // BarShibori7
            // 
            this.BarShibori7._AllUpOnClosing = false;
            this.BarShibori7.ClickThrough = false;
            this.BarShibori7.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori7.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl7,
            this.EditValOnPnl7,
            this.ComboOpeOnPnl7,
            this.BtnNotOnPnl7});
            this.BarShibori7.Location = new System.Drawing.Point(21, 202);
            this.BarShibori7.Name = "BarShibori7";
            this.BarShibori7.Size = new System.Drawing.Size(551, 25);
            this.BarShibori7.TabIndex = 11;
            this.BarShibori7.Text = "tBar6";
            // 
            // ComboFieldOnPnl7
            // 
            this.ComboFieldOnPnl7.Name = "ComboFieldOnPnl7";
            this.ComboFieldOnPnl7.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl7
            // 
            this.EditValOnPnl7._Text = "";
            this.EditValOnPnl7.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl7.Name = "EditValOnPnl7";
            this.EditValOnPnl7.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl7
            // 
            this.ComboOpeOnPnl7.Name = "ComboOpeOnPnl7";
            this.ComboOpeOnPnl7.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl7
            // 
            this.BtnNotOnPnl7._WriteSelectedRows = true;
            this.BtnNotOnPnl7.CheckOnClick = true;
            this.BtnNotOnPnl7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl7.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl7.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl7.Image")));
            this.BtnNotOnPnl7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl7.Name = "BtnNotOnPnl7";
            this.BtnNotOnPnl7.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl7.Text = "×";
            // 
            // BarShibori6
            // 
            this.BarShibori6._AllUpOnClosing = false;
            this.BarShibori6.ClickThrough = false;
            this.BarShibori6.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl6,
            this.EditValOnPnl6,
            this.ComboOpeOnPnl6,
            this.BtnNotOnPnl6});
            this.BarShibori6.Location = new System.Drawing.Point(21, 177);
            this.BarShibori6.Name = "BarShibori6";
            this.BarShibori6.Size = new System.Drawing.Size(551, 25);
            this.BarShibori6.TabIndex = 10;
            this.BarShibori6.Text = "tBar5";
            // 
            // ComboFieldOnPnl6
            // 
            this.ComboFieldOnPnl6.Name = "ComboFieldOnPnl6";
            this.ComboFieldOnPnl6.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl6
            // 
            this.EditValOnPnl6._Text = "";
            this.EditValOnPnl6.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl6.Name = "EditValOnPnl6";
            this.EditValOnPnl6.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl6
            // 
            this.ComboOpeOnPnl6.Name = "ComboOpeOnPnl6";
            this.ComboOpeOnPnl6.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl6
            // 
            this.BtnNotOnPnl6._WriteSelectedRows = true;
            this.BtnNotOnPnl6.CheckOnClick = true;
            this.BtnNotOnPnl6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl6.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl6.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl6.Image")));
            this.BtnNotOnPnl6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl6.Name = "BtnNotOnPnl6";
            this.BtnNotOnPnl6.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl6.Text = "×";
            // 
            // BarShibori5
            // 
            this.BarShibori5._AllUpOnClosing = false;
            this.BarShibori5.ClickThrough = false;
            this.BarShibori5.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl5,
            this.EditValOnPnl5,
            this.ComboOpeOnPnl5,
            this.BtnNotOnPnl5});
            this.BarShibori5.Location = new System.Drawing.Point(21, 152);
            this.BarShibori5.Name = "BarShibori5";
            this.BarShibori5.Size = new System.Drawing.Size(551, 25);
            this.BarShibori5.TabIndex = 9;
            this.BarShibori5.Text = "tBar4";
            // 
            // ComboFieldOnPnl5
            // 
            this.ComboFieldOnPnl5.Name = "ComboFieldOnPnl5";
            this.ComboFieldOnPnl5.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl5
            // 
            this.EditValOnPnl5._Text = "";
            this.EditValOnPnl5.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl5.Name = "EditValOnPnl5";
            this.EditValOnPnl5.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl5
            // 
            this.ComboOpeOnPnl5.Name = "ComboOpeOnPnl5";
            this.ComboOpeOnPnl5.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl5
            // 
            this.BtnNotOnPnl5._WriteSelectedRows = true;
            this.BtnNotOnPnl5.CheckOnClick = true;
            this.BtnNotOnPnl5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl5.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl5.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl5.Image")));
            this.BtnNotOnPnl5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl5.Name = "BtnNotOnPnl5";
            this.BtnNotOnPnl5.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl5.Text = "×";
            // 
            // BarShibori4
            // 
            this.BarShibori4._AllUpOnClosing = false;
            this.BarShibori4.ClickThrough = false;
            this.BarShibori4.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl4,
            this.EditValOnPnl4,
            this.ComboOpeOnPnl4,
            this.BtnNotOnPnl4});
            this.BarShibori4.Location = new System.Drawing.Point(21, 127);
            this.BarShibori4.Name = "BarShibori4";
            this.BarShibori4.Size = new System.Drawing.Size(551, 25);
            this.BarShibori4.TabIndex = 8;
            this.BarShibori4.Text = "tBar3";
            // 
            // ComboFieldOnPnl4
            // 
            this.ComboFieldOnPnl4.Name = "ComboFieldOnPnl4";
            this.ComboFieldOnPnl4.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl4
            // 
            this.EditValOnPnl4._Text = "";
            this.EditValOnPnl4.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl4.Name = "EditValOnPnl4";
            this.EditValOnPnl4.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl4
            // 
            this.ComboOpeOnPnl4.Name = "ComboOpeOnPnl4";
            this.ComboOpeOnPnl4.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl4
            // 
            this.BtnNotOnPnl4._WriteSelectedRows = true;
            this.BtnNotOnPnl4.CheckOnClick = true;
            this.BtnNotOnPnl4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl4.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl4.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl4.Image")));
            this.BtnNotOnPnl4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl4.Name = "BtnNotOnPnl4";
            this.BtnNotOnPnl4.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl4.Text = "×";
            // 
            // BarShibori3
            // 
            this.BarShibori3._AllUpOnClosing = false;
            this.BarShibori3.ClickThrough = false;
            this.BarShibori3.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl3,
            this.EditValOnPnl3,
            this.ComboOpeOnPnl3,
            this.BtnNotOnPnl3});
            this.BarShibori3.Location = new System.Drawing.Point(21, 102);
            this.BarShibori3.Name = "BarShibori3";
            this.BarShibori3.Size = new System.Drawing.Size(551, 25);
            this.BarShibori3.TabIndex = 7;
            this.BarShibori3.Text = "tBar2";
            // 
            // ComboFieldOnPnl3
            // 
            this.ComboFieldOnPnl3.Name = "ComboFieldOnPnl3";
            this.ComboFieldOnPnl3.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl3
            // 
            this.EditValOnPnl3._Text = "";
            this.EditValOnPnl3.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl3.Name = "EditValOnPnl3";
            this.EditValOnPnl3.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl3
            // 
            this.ComboOpeOnPnl3.Name = "ComboOpeOnPnl3";
            this.ComboOpeOnPnl3.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl3
            // 
            this.BtnNotOnPnl3._WriteSelectedRows = true;
            this.BtnNotOnPnl3.CheckOnClick = true;
            this.BtnNotOnPnl3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl3.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl3.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl3.Image")));
            this.BtnNotOnPnl3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl3.Name = "BtnNotOnPnl3";
            this.BtnNotOnPnl3.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl3.Text = "×";
            // 
            // BarShibori2
            // 
            this.BarShibori2._AllUpOnClosing = false;
            this.BarShibori2.ClickThrough = false;
            this.BarShibori2.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl2,
            this.EditValOnPnl2,
            this.ComboOpeOnPnl2,
            this.BtnNotOnPnl2});
            this.BarShibori2.Location = new System.Drawing.Point(21, 77);
            this.BarShibori2.Name = "BarShibori2";
            this.BarShibori2.Size = new System.Drawing.Size(551, 25);
            this.BarShibori2.TabIndex = 6;
            this.BarShibori2.Text = "tBar1";
            // 
            // ComboFieldOnPnl2
            // 
            this.ComboFieldOnPnl2.Name = "ComboFieldOnPnl2";
            this.ComboFieldOnPnl2.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl2
            // 
            this.EditValOnPnl2._Text = "";
            this.EditValOnPnl2.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl2.Name = "EditValOnPnl2";
            this.EditValOnPnl2.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl2
            // 
            this.ComboOpeOnPnl2.Name = "ComboOpeOnPnl2";
            this.ComboOpeOnPnl2.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl2
            // 
            this.BtnNotOnPnl2._WriteSelectedRows = true;
            this.BtnNotOnPnl2.CheckOnClick = true;
            this.BtnNotOnPnl2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl2.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl2.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl2.Image")));
            this.BtnNotOnPnl2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl2.Name = "BtnNotOnPnl2";
            this.BtnNotOnPnl2.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl2.Text = "×";
            // 
            // lblNotOnPnl
            // 
            this.lblNotOnPnl.AutoSize = true;
            this.lblNotOnPnl.Location = new System.Drawing.Point(543, 35);
            this.lblNotOnPnl.Name = "lblNotOnPnl";
            this.lblNotOnPnl.Size = new System.Drawing.Size(29, 12);
            this.lblNotOnPnl.TabIndex = 5;
            this.lblNotOnPnl.Text = global::AlneNix.MessageTranslator.TransMsg(29061);
            // 
            // lblOpeOnPnl
            // 
            this.lblOpeOnPnl.AutoSize = true;
            this.lblOpeOnPnl.Location = new System.Drawing.Point(429, 35);
            this.lblOpeOnPnl.Name = "lblOpeOnPnl";
            this.lblOpeOnPnl.Size = new System.Drawing.Size(29, 12);
            this.lblOpeOnPnl.TabIndex = 4;
            this.lblOpeOnPnl.Text = global::AlneNix.MessageTranslator.TransMsg(29062);
            // 
            // lblValOnPnl
            // 
            this.lblValOnPnl.AutoSize = true;
            this.lblValOnPnl.Location = new System.Drawing.Point(216, 35);
            this.lblValOnPnl.Name = "lblValOnPnl";
            this.lblValOnPnl.Size = new System.Drawing.Size(17, 12);
            this.lblValOnPnl.TabIndex = 3;
            this.lblValOnPnl.Text = global::AlneNix.MessageTranslator.TransMsg(5064);
            // 
            // lblFieldOnPnl
            // 
            this.lblFieldOnPnl.AutoSize = true;
            this.lblFieldOnPnl.Location = new System.Drawing.Point(34, 35);
            this.lblFieldOnPnl.Name = "lblFieldOnPnl";
            this.lblFieldOnPnl.Size = new System.Drawing.Size(29, 12);
            this.lblFieldOnPnl.TabIndex = 2;
            this.lblFieldOnPnl.Text = global::AlneNix.MessageTranslator.TransMsg(4822);
            // 
            // BarShibori1
            // 
            this.BarShibori1._AllUpOnClosing = false;
            this.BarShibori1.ClickThrough = false;
            this.BarShibori1.Dock = System.Windows.Forms.DockStyle.None;
            this.BarShibori1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ComboFieldOnPnl1,
            this.EditValOnPnl1,
            this.ComboOpeOnPnl1,
            this.BtnNotOnPnl1});
            this.BarShibori1.Location = new System.Drawing.Point(21, 52);
            this.BarShibori1.Name = "BarShibori1";
            this.BarShibori1.Size = new System.Drawing.Size(551, 25);
            this.BarShibori1.TabIndex = 1;
            this.BarShibori1.Text = "tBar1";
            // 
            // ComboFieldOnPnl1
            // 
            this.ComboFieldOnPnl1.Name = "ComboFieldOnPnl1";
            this.ComboFieldOnPnl1.Size = new System.Drawing.Size(180, 25);
            // 
            // EditValOnPnl1
            // 
            this.EditValOnPnl1._Text = "";
            this.EditValOnPnl1.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditValOnPnl1.Name = "EditValOnPnl1";
            this.EditValOnPnl1.Size = new System.Drawing.Size(210, 25);
            // 
            // ComboOpeOnPnl1
            // 
            this.ComboOpeOnPnl1.Name = "ComboOpeOnPnl1";
            this.ComboOpeOnPnl1.Size = new System.Drawing.Size(120, 25);
            // 
            // BtnNotOnPnl1
            // 
            this.BtnNotOnPnl1._WriteSelectedRows = true;
            this.BtnNotOnPnl1.CheckOnClick = true;
            this.BtnNotOnPnl1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNotOnPnl1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNotOnPnl1.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNotOnPnl1.Image = ((System.Drawing.Image)(resources.GetObject("BtnNotOnPnl1.Image")));
            this.BtnNotOnPnl1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNotOnPnl1.Name = "BtnNotOnPnl1";
            this.BtnNotOnPnl1.Size = new System.Drawing.Size(23, 22);
            this.BtnNotOnPnl1.Text = "×";
            // 
            // sp2
            // 
            this.sp2._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.sp2._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(3852);
            this.sp2._CanClose = true;
            this.sp2._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.sp2._HeaderText = global::AlneNix.MessageTranslator.TransMsg(1166);
            this.sp2.BackColor = System.Drawing.SystemColors.Control;
            this.sp2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sp2.Location = new System.Drawing.Point(1374, 133);
            this.sp2.MinimumSize = new System.Drawing.Size(100, 28);
            this.sp2.Name = "sp2";
            this.sp2.OriginalHeight = 0;
            this.sp2.OriginalWidth = 0;
            this.sp2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.sp2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sp2.Size = new System.Drawing.Size(598, 334);
            this.sp2.slctCount = 0;
            this.sp2.TabIndex = 104;
            this.sp2.TabStop = true;
            this.sp2.Text = "sp";
            this.sp2.Visible = false;
            // 
            // rangePanel
            // 
            this.rangePanel._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.rangePanel._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(3852);
            this.rangePanel._CanClose = true;
            this.rangePanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.rangePanel._HeaderText = global::AlneNix.MessageTranslator.TransMsg(44603);
            this.rangePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rangePanel.Controls.Add(this.label7);
            this.rangePanel.Controls.Add(this.lblPBumoKikan2);
            this.rangePanel.Controls.Add(this.rangeTextBox);
            this.rangePanel.Controls.Add(this.lblPBumoKikan);
            this.rangePanel.Location = new System.Drawing.Point(606, 360);
            this.rangePanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.rangePanel.Name = "PnlPBumoKikan";
            this.rangePanel.OriginalHeight = 0;
            this.rangePanel.OriginalWidth = 0;
            this.rangePanel.Size = new System.Drawing.Size(278, 122);
            this.rangePanel.TabIndex = 105;
            this.rangePanel.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(32, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(214, 12);
            this.label7.TabIndex = 4;
            this.label7.Text = global::AlneNix.MessageTranslator.TransMsg(44604);
            // 
            // lblPBumoKikan2
            // 
            this.lblPBumoKikan2.AutoSize = true;
            this.lblPBumoKikan2.Location = new System.Drawing.Point(32, 35);
            this.lblPBumoKikan2.Name = "lblPBumoKikan2";
            this.lblPBumoKikan2.Size = new System.Drawing.Size(130, 12);
            this.lblPBumoKikan2.TabIndex = 3;
            this.lblPBumoKikan2.Text = global::AlneNix.MessageTranslator.TransMsg(44605);
            // 
            // rangeTextBox
            // 
            this.rangeTextBox.Location = new System.Drawing.Point(111, 82);
            this.rangeTextBox.Name = "EditPBumoKikan";
            this.rangeTextBox.Size = new System.Drawing.Size(36, 19);
            this.rangeTextBox.TabIndex = 2;
            this.rangeTextBox.Text = "31";
            this.rangeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblPBumoKikan
            // 
            this.lblPBumoKikan.AutoSize = true;
            this.lblPBumoKikan.Location = new System.Drawing.Point(45, 81);
            this.lblPBumoKikan.Name = "lblPBumoKikan";
            this.lblPBumoKikan.Size = new System.Drawing.Size(53, 12);
            this.lblPBumoKikan.TabIndex = 1;
            this.lblPBumoKikan.Text = global::AlneNix.MessageTranslator.TransMsg(44606);
            // 
            // MenuPBumoKikan
            // 
            this.MenuPBumoKikan.Name = "MenuPBumoKikan";
            this.MenuPBumoKikan.Size = new System.Drawing.Size(156, 22);
            this.MenuPBumoKikan.Text = global::AlneNix.MessageTranslator.TransMsg(44603);
            this.MenuPBumoKikan.Click += new System.EventHandler(this.OpenRangePanel);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.bGroup);
            this.PnlHeader.Controls.Add(this.BarDesName);
            this.PnlHeader.Controls.Add(this.summaryHeaderBar);
            this.PnlHeader.Controls.Add(this.DropAnchor);
            this.PnlHeader.Controls.Add(this.BarRendou);
            this.PnlHeader.Controls.Add(this.BarHyouji);
            this.PnlHeader.Controls.Add(this.BarFukaOver);
            this.PnlHeader.Controls.Add(this.BarSeiban);
            this.PnlHeader.Controls.Add(this.BarHeader);
            this.PnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlHeader.Location = new System.Drawing.Point(0, 8);
            this.PnlHeader.Name = "PnlHeader";
            this.PnlHeader.Size = new System.Drawing.Size(4500, 33);
            this.PnlHeader.TabIndex = 95;
            // 
            // bGroup
            // 
            this.bGroup._AllUpOnClosing = false;
            this.bGroup._Hint = "";
            this.bGroup.ClickThrough = false;
            this.bGroup.Dock = System.Windows.Forms.DockStyle.None;
            this.bGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnUserB1,
            this.BtnUserB2,
            this.BtnUserB3,
            this.BtnUserB4,
            this.BtnUserB5,
            this.BtnUserB6,
            this.BtnUserB7,
            this.BtnUserB8,
            this.BtnUserB9,
            this.BtnUserB10,
            this.BtnUserB11,
            this.BtnUserB12,
            this.BtnUserB13,
            this.BtnUserB14,
            this.BtnUserB15,
            this.BtnUserB16,
            this.BtnUserB17,
            this.BtnUserB18,
            this.BtnUserB19,
            this.BtnUserB20});
            this.bGroup.Location = new System.Drawing.Point(2772, 1);
            this.bGroup.Name = "BarUserB";
            this.bGroup.Size = new System.Drawing.Size(35, 25);
            this.bGroup.TabIndex = 9001;
            this.bGroup.Text = "BarUserSub";
            this.Hint.SetToolTip(this.bGroup, global::AlneNix.MessageTranslator.TransMsg(28313));
            // 
            // BtnUserB1
            // 
            this.BtnUserB1._WriteSelectedRows = true;
            this.BtnUserB1.CheckOnClick = true;
            this.BtnUserB1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB1.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB1.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB1.Image")));
            this.BtnUserB1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB1.Name = "BtnUserB1";
            this.BtnUserB1.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB1.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB1.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB1.Visible = false;
            this.BtnUserB1.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB2
            // 
            this.BtnUserB2._WriteSelectedRows = true;
            this.BtnUserB2.CheckOnClick = true;
            this.BtnUserB2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB2.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB2.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB2.Image")));
            this.BtnUserB2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB2.Name = "BtnUserB2";
            this.BtnUserB2.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB2.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB2.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB2.Visible = false;
            this.BtnUserB2.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB3
            // 
            this.BtnUserB3._WriteSelectedRows = true;
            this.BtnUserB3.CheckOnClick = true;
            this.BtnUserB3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB3.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB3.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB3.Image")));
            this.BtnUserB3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB3.Name = "BtnUserB3";
            this.BtnUserB3.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB3.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB3.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB3.Visible = false;
            this.BtnUserB3.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB4
            // 
            this.BtnUserB4._WriteSelectedRows = true;
            this.BtnUserB4.CheckOnClick = true;
            this.BtnUserB4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB4.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB4.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB4.Image")));
            this.BtnUserB4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB4.Name = "BtnUserB4";
            this.BtnUserB4.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB4.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB4.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB4.Visible = false;
            this.BtnUserB4.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB5
            // 
            this.BtnUserB5._WriteSelectedRows = true;
            this.BtnUserB5.CheckOnClick = true;
            this.BtnUserB5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB5.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB5.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB5.Image")));
            this.BtnUserB5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB5.Name = "BtnUserB5";
            this.BtnUserB5.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB5.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB5.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB5.Visible = false;
            this.BtnUserB5.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB6
            // 
            this.BtnUserB6._WriteSelectedRows = true;
            this.BtnUserB6.CheckOnClick = true;
            this.BtnUserB6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB6.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB6.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB6.Image")));
            this.BtnUserB6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB6.Name = "BtnUserB6";
            this.BtnUserB6.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB6.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB6.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB6.Visible = false;
            this.BtnUserB6.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB7
            // 
            this.BtnUserB7._WriteSelectedRows = true;
            this.BtnUserB7.CheckOnClick = true;
            this.BtnUserB7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB7.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB7.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB7.Image")));
            this.BtnUserB7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB7.Name = "BtnUserB7";
            this.BtnUserB7.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB7.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB7.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB7.Visible = false;
            this.BtnUserB7.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB8
            // 
            this.BtnUserB8._WriteSelectedRows = true;
            this.BtnUserB8.CheckOnClick = true;
            this.BtnUserB8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB8.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB8.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB8.Image")));
            this.BtnUserB8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB8.Name = "BtnUserB8";
            this.BtnUserB8.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB8.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB8.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB8.Visible = false;
            this.BtnUserB8.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB9
            // 
            this.BtnUserB9._WriteSelectedRows = true;
            this.BtnUserB9.CheckOnClick = true;
            this.BtnUserB9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB9.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB9.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB9.Image")));
            this.BtnUserB9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB9.Name = "BtnUserB9";
            this.BtnUserB9.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB9.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB9.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB9.Visible = false;
            this.BtnUserB9.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB10
            // 
            this.BtnUserB10._WriteSelectedRows = true;
            this.BtnUserB10.CheckOnClick = true;
            this.BtnUserB10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB10.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB10.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB10.Image")));
            this.BtnUserB10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB10.Name = "BtnUserB10";
            this.BtnUserB10.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB10.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB10.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB10.Visible = false;
            this.BtnUserB10.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB11
            // 
            this.BtnUserB11._WriteSelectedRows = true;
            this.BtnUserB11.CheckOnClick = true;
            this.BtnUserB11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB11.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB11.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB11.Image")));
            this.BtnUserB11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB11.Name = "BtnUserB11";
            this.BtnUserB11.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB11.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB11.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB11.Visible = false;
            this.BtnUserB11.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB12
            // 
            this.BtnUserB12._WriteSelectedRows = true;
            this.BtnUserB12.CheckOnClick = true;
            this.BtnUserB12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB12.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB12.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB12.Image")));
            this.BtnUserB12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB12.Name = "BtnUserB12";
            this.BtnUserB12.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB12.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB12.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB12.Visible = false;
            this.BtnUserB12.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB13
            // 
            this.BtnUserB13._WriteSelectedRows = true;
            this.BtnUserB13.CheckOnClick = true;
            this.BtnUserB13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB13.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB13.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB13.Image")));
            this.BtnUserB13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB13.Name = "BtnUserB13";
            this.BtnUserB13.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB13.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB13.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB13.Visible = false;
            this.BtnUserB13.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB14
            // 
            this.BtnUserB14._WriteSelectedRows = true;
            this.BtnUserB14.CheckOnClick = true;
            this.BtnUserB14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB14.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB14.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB14.Image")));
            this.BtnUserB14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB14.Name = "BtnUserB14";
            this.BtnUserB14.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB14.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB14.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB14.Visible = false;
            this.BtnUserB14.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB15
            // 
            this.BtnUserB15._WriteSelectedRows = true;
            this.BtnUserB15.CheckOnClick = true;
            this.BtnUserB15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB15.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB15.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB15.Image")));
            this.BtnUserB15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB15.Name = "BtnUserB15";
            this.BtnUserB15.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB15.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB15.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB15.Visible = false;
            this.BtnUserB15.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB16
            // 
            this.BtnUserB16._WriteSelectedRows = true;
            this.BtnUserB16.CheckOnClick = true;
            this.BtnUserB16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB16.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB16.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB16.Image")));
            this.BtnUserB16.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB16.Name = "BtnUserB16";
            this.BtnUserB16.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB16.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB16.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB16.Visible = false;
            this.BtnUserB16.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB17
            // 
            this.BtnUserB17._WriteSelectedRows = true;
            this.BtnUserB17.CheckOnClick = true;
            this.BtnUserB17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB17.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB17.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB17.Image")));
            this.BtnUserB17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB17.Name = "BtnUserB17";
            this.BtnUserB17.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB17.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB17.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB17.Visible = false;
            this.BtnUserB17.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB18
            // 
            this.BtnUserB18._WriteSelectedRows = true;
            this.BtnUserB18.CheckOnClick = true;
            this.BtnUserB18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB18.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB18.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB18.Image")));
            this.BtnUserB18.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB18.Name = "BtnUserB18";
            this.BtnUserB18.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB18.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB18.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB18.Visible = false;
            this.BtnUserB18.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB19
            // 
            this.BtnUserB19._WriteSelectedRows = true;
            this.BtnUserB19.CheckOnClick = true;
            this.BtnUserB19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB19.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB19.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB19.Image")));
            this.BtnUserB19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB19.Name = "BtnUserB19";
            this.BtnUserB19.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB19.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB19.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB19.Visible = false;
            this.BtnUserB19.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserB20
            // 
            this.BtnUserB20._WriteSelectedRows = true;
            this.BtnUserB20.CheckOnClick = true;
            this.BtnUserB20.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserB20.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserB20.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserB20.Image")));
            this.BtnUserB20.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserB20.Name = "BtnUserB20";
            this.BtnUserB20.Size = new System.Drawing.Size(47, 22);
            this.BtnUserB20.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserB20.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserB20.Visible = false;
            this.BtnUserB20.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BarDesName
            // 
            this.BarDesName._AllUpOnClosing = false;
            this.BarDesName._Hint = "";
            this.BarDesName.ClickThrough = false;
            this.BarDesName.Dock = System.Windows.Forms.DockStyle.None;
            this.BarDesName.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDesKansei,
            this.BtnDesKout,
            this.BtnDesShousai,
            this.BtnDesGai});
            this.BarDesName.Location = new System.Drawing.Point(993, 1);
            this.BarDesName.Name = "BarDesName";
            this.BarDesName.Size = new System.Drawing.Size(35, 25);
            this.BarDesName.TabIndex = 97;
            this.BarDesName.Text = "BarDesName";
            this.Hint.SetToolTip(this.BarDesName, global::AlneNix.MessageTranslator.TransMsg(28221));
            // 
            // BtnDesKansei
            // 
            this.BtnDesKansei._WriteSelectedRows = true;
            this.BtnDesKansei.CheckOnClick = true;
            this.BtnDesKansei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesKansei.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesKansei.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesKansei.Image")));
            this.BtnDesKansei.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesKansei.Name = "BtnDesKansei";
            this.BtnDesKansei.Size = new System.Drawing.Size(47, 22);
            this.BtnDesKansei.Text = global::AlneNix.MessageTranslator.TransMsg(28319);
            this.BtnDesKansei.Visible = false;
            this.BtnDesKansei.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // BtnDesKout
            // 
            this.BtnDesKout._WriteSelectedRows = true;
            this.BtnDesKout.CheckOnClick = true;
            this.BtnDesKout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesKout.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesKout.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesKout.Image")));
            this.BtnDesKout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesKout.Name = "BtnDesKout";
            this.BtnDesKout.Size = new System.Drawing.Size(59, 22);
            this.BtnDesKout.Text = global::AlneNix.MessageTranslator.TransMsg(8583);
            this.BtnDesKout.Visible = false;
            this.BtnDesKout.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // BtnDesShousai
            // 
            this.BtnDesShousai._WriteSelectedRows = true;
            this.BtnDesShousai.CheckOnClick = true;
            this.BtnDesShousai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesShousai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesShousai.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesShousai.Image")));
            this.BtnDesShousai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesShousai.Name = "BtnDesShousai";
            this.BtnDesShousai.Size = new System.Drawing.Size(59, 22);
            this.BtnDesShousai.Text = global::AlneNix.MessageTranslator.TransMsg(28320);
            this.BtnDesShousai.Visible = false;
            this.BtnDesShousai.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // BtnDesGai
            // 
            this.BtnDesGai._WriteSelectedRows = true;
            this.BtnDesGai.CheckOnClick = true;
            this.BtnDesGai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesGai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesGai.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesGai.Image")));
            this.BtnDesGai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesGai.Name = "BtnDesGai";
            this.BtnDesGai.Size = new System.Drawing.Size(47, 22);
            this.BtnDesGai.Text = global::AlneNix.MessageTranslator.TransMsg(28321);
            this.BtnDesGai.Visible = false;
            this.BtnDesGai.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // summaryHeaderBar
            // 
            this.summaryHeaderBar._AllUpOnClosing = false;
            this.summaryHeaderBar._Hint = "";
            this.summaryHeaderBar.ClickThrough = false;
            this.summaryHeaderBar.Dock = System.Windows.Forms.DockStyle.None;
            this.summaryHeaderBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnUserV1,
            this.BtnUserV2,
            this.BtnUserV3,
            this.BtnUserV4,
            this.BtnUserV5,
            this.BtnUserV6,
            this.BtnUserV7,
            this.BtnUserV8,
            this.BtnUserV9,
            this.BtnUserV10,
            this.BtnUserV11,
            this.BtnUserV12,
            this.BtnUserV13,
            this.BtnUserV14,
            this.BtnUserV15,
            this.BtnUserV16,
            this.BtnUserV17,
            this.BtnUserV18,
            this.BtnUserV19,
            this.BtnUserV20});
            this.summaryHeaderBar.Location = new System.Drawing.Point(2486, 1);
            this.summaryHeaderBar.Name = "BarUserV";
            this.summaryHeaderBar.Size = new System.Drawing.Size(35, 25);
            this.summaryHeaderBar.TabIndex = 9000;
            this.summaryHeaderBar.Text = "BarUser";
            this.Hint.SetToolTip(this.summaryHeaderBar, global::AlneNix.MessageTranslator.TransMsg(28313));
            // 
            // BtnUserV1
            // 
            this.BtnUserV1._WriteSelectedRows = true;
            this.BtnUserV1.CheckOnClick = true;
            this.BtnUserV1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV1.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV1.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV1.Image")));
            this.BtnUserV1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV1.Name = "BtnUserV1";
            this.BtnUserV1.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV1.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV1.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV1.Visible = false;
            this.BtnUserV1.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV2
            // 
            this.BtnUserV2._WriteSelectedRows = true;
            this.BtnUserV2.CheckOnClick = true;
            this.BtnUserV2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV2.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV2.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV2.Image")));
            this.BtnUserV2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV2.Name = "BtnUserV2";
            this.BtnUserV2.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV2.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV2.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV2.Visible = false;
            this.BtnUserV2.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV3
            // 
            this.BtnUserV3._WriteSelectedRows = true;
            this.BtnUserV3.CheckOnClick = true;
            this.BtnUserV3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV3.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV3.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV3.Image")));
            this.BtnUserV3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV3.Name = "BtnUserV3";
            this.BtnUserV3.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV3.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV3.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV3.Visible = false;
            this.BtnUserV3.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV4
            // 
            this.BtnUserV4._WriteSelectedRows = true;
            this.BtnUserV4.CheckOnClick = true;
            this.BtnUserV4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV4.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV4.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV4.Image")));
            this.BtnUserV4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV4.Name = "BtnUserV4";
            this.BtnUserV4.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV4.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV4.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV4.Visible = false;
            this.BtnUserV4.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV5
            // 
            this.BtnUserV5._WriteSelectedRows = true;
            this.BtnUserV5.CheckOnClick = true;
            this.BtnUserV5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV5.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV5.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV5.Image")));
            this.BtnUserV5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV5.Name = "BtnUserV5";
            this.BtnUserV5.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV5.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV5.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV5.Visible = false;
            this.BtnUserV5.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV6
            // 
            this.BtnUserV6._WriteSelectedRows = true;
            this.BtnUserV6.CheckOnClick = true;
            this.BtnUserV6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV6.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV6.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV6.Image")));
            this.BtnUserV6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV6.Name = "BtnUserV6";
            this.BtnUserV6.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV6.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV6.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV6.Visible = false;
            this.BtnUserV6.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV7
            // 
            this.BtnUserV7._WriteSelectedRows = true;
            this.BtnUserV7.CheckOnClick = true;
            this.BtnUserV7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV7.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV7.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV7.Image")));
            this.BtnUserV7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV7.Name = "BtnUserV7";
            this.BtnUserV7.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV7.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV7.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV7.Visible = false;
            this.BtnUserV7.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV8
            // 
            this.BtnUserV8._WriteSelectedRows = true;
            this.BtnUserV8.CheckOnClick = true;
            this.BtnUserV8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV8.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV8.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV8.Image")));
            this.BtnUserV8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV8.Name = "BtnUserV8";
            this.BtnUserV8.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV8.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV8.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV8.Visible = false;
            this.BtnUserV8.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV9
            // 
            this.BtnUserV9._WriteSelectedRows = true;
            this.BtnUserV9.CheckOnClick = true;
            this.BtnUserV9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV9.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV9.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV9.Image")));
            this.BtnUserV9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV9.Name = "BtnUserV9";
            this.BtnUserV9.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV9.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV9.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV9.Visible = false;
            this.BtnUserV9.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV10
            // 
            this.BtnUserV10._WriteSelectedRows = true;
            this.BtnUserV10.CheckOnClick = true;
            this.BtnUserV10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV10.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV10.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV10.Image")));
            this.BtnUserV10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV10.Name = "BtnUserV10";
            this.BtnUserV10.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV10.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV10.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV10.Visible = false;
            this.BtnUserV10.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV11
            // 
            this.BtnUserV11._WriteSelectedRows = true;
            this.BtnUserV11.CheckOnClick = true;
            this.BtnUserV11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV11.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV11.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV11.Image")));
            this.BtnUserV11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV11.Name = "BtnUserV11";
            this.BtnUserV11.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV11.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV11.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV11.Visible = false;
            this.BtnUserV11.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV12
            // 
            this.BtnUserV12._WriteSelectedRows = true;
            this.BtnUserV12.CheckOnClick = true;
            this.BtnUserV12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV12.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV12.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV12.Image")));
            this.BtnUserV12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV12.Name = "BtnUserV12";
            this.BtnUserV12.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV12.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV12.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV12.Visible = false;
            this.BtnUserV12.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV13
            // 
            this.BtnUserV13._WriteSelectedRows = true;
            this.BtnUserV13.CheckOnClick = true;
            this.BtnUserV13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV13.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV13.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV13.Image")));
            this.BtnUserV13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV13.Name = "BtnUserV13";
            this.BtnUserV13.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV13.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV13.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV13.Visible = false;
            this.BtnUserV13.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV14
            // 
            this.BtnUserV14._WriteSelectedRows = true;
            this.BtnUserV14.CheckOnClick = true;
            this.BtnUserV14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV14.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV14.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV14.Image")));
            this.BtnUserV14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV14.Name = "BtnUserV14";
            this.BtnUserV14.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV14.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV14.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV14.Visible = false;
            this.BtnUserV14.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV15
            // 
            this.BtnUserV15._WriteSelectedRows = true;
            this.BtnUserV15.CheckOnClick = true;
            this.BtnUserV15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV15.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV15.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV15.Image")));
            this.BtnUserV15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV15.Name = "BtnUserV15";
            this.BtnUserV15.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV15.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV15.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV15.Visible = false;
            this.BtnUserV15.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV16
            // 
            this.BtnUserV16._WriteSelectedRows = true;
            this.BtnUserV16.CheckOnClick = true;
            this.BtnUserV16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV16.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV16.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV16.Image")));
            this.BtnUserV16.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV16.Name = "BtnUserV16";
            this.BtnUserV16.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV16.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV16.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV16.Visible = false;
            this.BtnUserV16.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV17
            // 
            this.BtnUserV17._WriteSelectedRows = true;
            this.BtnUserV17.CheckOnClick = true;
            this.BtnUserV17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV17.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV17.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV17.Image")));
            this.BtnUserV17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV17.Name = "BtnUserV17";
            this.BtnUserV17.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV17.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV17.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV17.Visible = false;
            this.BtnUserV17.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV18
            // 
            this.BtnUserV18._WriteSelectedRows = true;
            this.BtnUserV18.CheckOnClick = true;
            this.BtnUserV18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV18.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV18.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV18.Image")));
            this.BtnUserV18.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV18.Name = "BtnUserV18";
            this.BtnUserV18.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV18.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV18.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV18.Visible = false;
            this.BtnUserV18.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV19
            // 
            this.BtnUserV19._WriteSelectedRows = true;
            this.BtnUserV19.CheckOnClick = true;
            this.BtnUserV19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV19.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV19.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV19.Image")));
            this.BtnUserV19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV19.Name = "BtnUserV19";
            this.BtnUserV19.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV19.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV19.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV19.Visible = false;
            this.BtnUserV19.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // BtnUserV20
            // 
            this.BtnUserV20._WriteSelectedRows = true;
            this.BtnUserV20.CheckOnClick = true;
            this.BtnUserV20.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUserV20.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUserV20.Image = ((System.Drawing.Image)(resources.GetObject("BtnUserV20.Image")));
            this.BtnUserV20.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUserV20.Name = "BtnUserV20";
            this.BtnUserV20.Size = new System.Drawing.Size(47, 22);
            this.BtnUserV20.Text = global::AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUserV20.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUserV20.Visible = false;
            this.BtnUserV20.Click += new System.EventHandler(this.OnFilterButtonClick);
            // 
            // DropAnchor
            // 
            this.DropAnchor._AllUpOnClosing = false;
            this.DropAnchor._Hint = global::AlneNix.MessageTranslator.TransMsg(44607);
            this.DropAnchor.ClickThrough = false;
            this.DropAnchor.Dock = System.Windows.Forms.DockStyle.None;
            this.DropAnchor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnSibori,
            this.ComboField,
            this.EditVal,
            this.operatorBox,
            this.BtnNot,
            this.toolStripSeparator9,
            this.BtnDo,
            this.BtnSearchGoToAto,
            this.BtnSearchGoToMae});
            this.DropAnchor.Location = new System.Drawing.Point(1586, 8);
            this.DropAnchor.Name = "BarSlct";
            this.DropAnchor.Size = new System.Drawing.Size(35, 25);
            this.DropAnchor.TabIndex = 100;
            this.DropAnchor.Text = global::AlneNix.MessageTranslator.TransMsg(1166);
            // 
            // BtnSibori
            // 
            this.BtnSibori._WriteSelectedRows = true;
            this.BtnSibori.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnSibori.Image = global::BRABERIO.Properties.Resources.Siborikomi;
            this.BtnSibori.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSibori.Name = "BtnSibori";
            this.BtnSibori.Size = new System.Drawing.Size(23, 22);
            this.BtnSibori.Text = global::AlneNix.MessageTranslator.TransMsg(44639);
            this.BtnSibori.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44640);
            this.BtnSibori.Visible = false;
            this.BtnSibori.Click += new System.EventHandler(this.ToggleSearchPanel);
            // 
            // ComboField
            // 
            this.ComboField.Name = "ComboField";
            this.ComboField.Size = new System.Drawing.Size(110, 25);
            this.ComboField.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(29116);
            this.ComboField.Visible = false;
            // 
            // EditVal
            // 
            this.EditVal._Text = "";
            this.EditVal.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditVal.Name = "EditVal";
            this.EditVal.Size = new System.Drawing.Size(140, 25);
            this.EditVal.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(30012);
            this.EditVal.Visible = false;
            // 
            // operatorBox
            // 
            this.operatorBox.Name = "ComboOpe";
            this.operatorBox.Size = new System.Drawing.Size(90, 25);
            this.operatorBox.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(30044);
            this.operatorBox.Visible = false;
            // 
            // BtnNot
            // 
            this.BtnNot._WriteSelectedRows = true;
            this.BtnNot.CheckOnClick = true;
            this.BtnNot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNot.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnNot.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNot.Image = ((System.Drawing.Image)(resources.GetObject("BtnNot.Image")));
            this.BtnNot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNot.Name = "BtnNot";
            this.BtnNot.Size = new System.Drawing.Size(51, 22);
            this.BtnNot.Text = "BtnNot";
            this.BtnNot.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(29119);
            this.BtnNot.Visible = false;
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator9.Visible = false;
            // 
            // BtnDo
            // 
            this.BtnDo._WriteSelectedRows = true;
            this.BtnDo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDo.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDo.Image = ((System.Drawing.Image)(resources.GetObject("BtnDo.Image")));
            this.BtnDo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDo.Name = "BtnDo";
            this.BtnDo.Size = new System.Drawing.Size(35, 22);
            this.BtnDo.Text = global::AlneNix.MessageTranslator.TransMsg(1166);
            this.BtnDo.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(29300);
            this.BtnDo.Visible = false;
            this.BtnDo.Click += new System.EventHandler(this.OnSearchRequested);
            // 
            // BtnSearchGoToAto
            // 
            this.BtnSearchGoToAto._WriteSelectedRows = true;
            this.BtnSearchGoToAto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnSearchGoToAto.Image = global::BRABERIO.Properties.Resources.Sita;
            this.BtnSearchGoToAto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSearchGoToAto.Name = "BtnSearchGoToAto";
            this.BtnSearchGoToAto.Size = new System.Drawing.Size(23, 22);
            this.BtnSearchGoToAto.Text = "tToolStripButton1";
            this.BtnSearchGoToAto.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44612);
            this.BtnSearchGoToAto.Visible = false;
            this.BtnSearchGoToAto.Click += new System.EventHandler(this.FindNext);
            // 
            // BtnSearchGoToMae
            // 
            this.BtnSearchGoToMae._WriteSelectedRows = true;
            this.BtnSearchGoToMae.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnSearchGoToMae.Image = global::BRABERIO.Properties.Resources.Ue;
            this.BtnSearchGoToMae.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSearchGoToMae.Name = "BtnSearchGoToMae";
            this.BtnSearchGoToMae.Size = new System.Drawing.Size(23, 22);
            this.BtnSearchGoToMae.Text = "tToolStripButton2";
            this.BtnSearchGoToMae.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44641);
            this.BtnSearchGoToMae.Visible = false;
            this.BtnSearchGoToMae.Click += new System.EventHandler(this.FindPrevious);
            // 
            // BarRendou
            // 
            this.BarRendou._AllUpOnClosing = false;
            this.BarRendou._Hint = global::AlneNix.MessageTranslator.TransMsg(41981);
            this.BarRendou.ClickThrough = false;
            this.BarRendou.Dock = System.Windows.Forms.DockStyle.None;
            this.BarRendou.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDouki,
            this.BtnChousei,
            this.BtnGyakutenn});
            this.BarRendou.Location = new System.Drawing.Point(1271, 1);
            this.BarRendou.Name = "BarRendou";
            this.BarRendou.Size = new System.Drawing.Size(35, 25);
            this.BarRendou.TabIndex = 99;
            this.BarRendou.Text = global::AlneNix.MessageTranslator.TransMsg(41981);
            // 
            // BtnDouki
            // 
            this.BtnDouki._WriteSelectedRows = true;
            this.BtnDouki.AccessibleName = "Renkei";
            this.BtnDouki.CheckOnClick = true;
            this.BtnDouki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDouki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDouki.Image = ((System.Drawing.Image)(resources.GetObject("BtnDouki.Image")));
            this.BtnDouki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDouki.Name = "BtnDouki";
            this.BtnDouki.Size = new System.Drawing.Size(71, 22);
            this.BtnDouki.Text = global::AlneNix.MessageTranslator.TransMsg(30743);
            this.BtnDouki.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(35994);
            this.BtnDouki.Visible = false;
            // 
            // BtnChousei
            // 
            this.BtnChousei._WriteSelectedRows = true;
            this.BtnChousei.AccessibleName = "Renkei";
            this.BtnChousei.Checked = true;
            this.BtnChousei.CheckOnClick = true;
            this.BtnChousei.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnChousei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnChousei.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnChousei.Image = ((System.Drawing.Image)(resources.GetObject("BtnChousei.Image")));
            this.BtnChousei.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnChousei.Name = "BtnChousei";
            this.BtnChousei.Size = new System.Drawing.Size(59, 22);
            this.BtnChousei.Text = global::AlneNix.MessageTranslator.TransMsg(35995);
            this.BtnChousei.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(36199);
            this.BtnChousei.Visible = false;
            // 
            // BtnGyakutenn
            // 
            this.BtnGyakutenn._WriteSelectedRows = true;
            this.BtnGyakutenn.AccessibleName = "Renkei";
            this.BtnGyakutenn.CheckOnClick = true;
            this.BtnGyakutenn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnGyakutenn.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnGyakutenn.Image = ((System.Drawing.Image)(resources.GetObject("BtnGyakutenn.Image")));
            this.BtnGyakutenn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGyakutenn.Name = "BtnGyakutenn";
            this.BtnGyakutenn.Size = new System.Drawing.Size(107, 22);
            this.BtnGyakutenn.Text = global::AlneNix.MessageTranslator.TransMsg(30744);
            this.BtnGyakutenn.Visible = false;
            // 
            // BarHyouji
            // 
            this.BarHyouji._AllUpOnClosing = false;
            this.BarHyouji._Hint = global::AlneNix.MessageTranslator.TransMsg(36570);
            this.BarHyouji.ClickThrough = false;
            this.BarHyouji.Dock = System.Windows.Forms.DockStyle.None;
            this.BarHyouji.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoRefreshButton,
            this.BtnZensen,
            this.BtnKesu});
            this.BarHyouji.Location = new System.Drawing.Point(2400, 1);
            this.BarHyouji.Name = "BarHyouji";
            this.BarHyouji.Size = new System.Drawing.Size(35, 25);
            this.BarHyouji.TabIndex = 102;
            this.BarHyouji.Text = "0";
            // 
            // autoRefreshButton
            // 
            this.autoRefreshButton._WriteSelectedRows = true;
            this.autoRefreshButton.Checked = true;
            this.autoRefreshButton.CheckOnClick = true;
            this.autoRefreshButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoRefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.autoRefreshButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.autoRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnNokosu.Image")));
            this.autoRefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.autoRefreshButton.Name = "BtnNokosu";
            this.autoRefreshButton.Size = new System.Drawing.Size(54, 22);
            this.autoRefreshButton.Text = global::AlneNix.MessageTranslator.TransMsg(35950);
            this.autoRefreshButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(35951);
            this.autoRefreshButton.Visible = false;
            this.autoRefreshButton.Click += new System.EventHandler(this.RefreshOnCheck);
            // 
            // BtnZensen
            // 
            this.BtnZensen._WriteSelectedRows = true;
            this.BtnZensen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZensen.Image = ((System.Drawing.Image)(resources.GetObject("BtnZensen.Image")));
            this.BtnZensen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZensen.Name = "BtnZensen";
            this.BtnZensen.Size = new System.Drawing.Size(35, 22);
            this.BtnZensen.Text = global::AlneNix.MessageTranslator.TransMsg(35952);
            this.BtnZensen.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(35953);
            this.BtnZensen.Visible = false;
            this.BtnZensen.Click += new System.EventHandler(this.DrawChainAllClick);
            // 
            // BtnKesu
            // 
            this.BtnKesu._WriteSelectedRows = true;
            this.BtnKesu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKesu.Image = ((System.Drawing.Image)(resources.GetObject("BtnKesu.Image")));
            this.BtnKesu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKesu.Name = "BtnKesu";
            this.BtnKesu.Size = new System.Drawing.Size(45, 22);
            this.BtnKesu.Text = global::AlneNix.MessageTranslator.TransMsg(35956);
            this.BtnKesu.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(35957);
            this.BtnKesu.Visible = false;
            this.BtnKesu.Click += new System.EventHandler(this.RefreshGrid);
            // 
            // BarFukaOver
            // 
            this.BarFukaOver._AllUpOnClosing = false;
            this.BarFukaOver.ClickThrough = false;
            this.BarFukaOver.Dock = System.Windows.Forms.DockStyle.None;
            this.BarFukaOver.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnGoToKaFuka,
            this.BtnGoToKaFukaAto,
            this.BtnGoToKaFukaMae});
            this.BarFukaOver.Location = new System.Drawing.Point(2256, 1);
            this.BarFukaOver.Name = "BarFukaOver";
            this.BarFukaOver.Size = new System.Drawing.Size(128, 25);
            this.BarFukaOver.TabIndex = 101;
            this.BarFukaOver.Text = "tBar1";
            // 
            // BtnGoToKaFuka
            // 
            this.BtnGoToKaFuka._WriteSelectedRows = true;
            this.BtnGoToKaFuka.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnGoToKaFuka.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnGoToKaFuka.Image = ((System.Drawing.Image)(resources.GetObject("BtnGoToKaFuka.Image")));
            this.BtnGoToKaFuka.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGoToKaFuka.Name = "BtnGoToKaFuka";
            this.BtnGoToKaFuka.Size = new System.Drawing.Size(70, 22);
            this.BtnGoToKaFuka.Text = global::AlneNix.MessageTranslator.TransMsg(44614);
            this.BtnGoToKaFuka.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44615);
            this.BtnGoToKaFuka.Click += new System.EventHandler(this.RebuildFukaList);
            // 
            // BtnGoToKaFukaAto
            // 
            this.BtnGoToKaFukaAto._WriteSelectedRows = true;
            this.BtnGoToKaFukaAto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnGoToKaFukaAto.Image = global::BRABERIO.Properties.Resources.Sita;
            this.BtnGoToKaFukaAto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGoToKaFukaAto.Name = "BtnGoToKaFukaAto";
            this.BtnGoToKaFukaAto.Size = new System.Drawing.Size(23, 22);
            this.BtnGoToKaFukaAto.Text = "tToolStripButton2";
            this.BtnGoToKaFukaAto.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44616);
            this.BtnGoToKaFukaAto.Click += new System.EventHandler(this.GoNextFuka);
            // 
            // BtnGoToKaFukaMae
            // 
            this.BtnGoToKaFukaMae._WriteSelectedRows = true;
            this.BtnGoToKaFukaMae.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnGoToKaFukaMae.Image = global::BRABERIO.Properties.Resources.Ue;
            this.BtnGoToKaFukaMae.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGoToKaFukaMae.Name = "BtnGoToKaFukaMae";
            this.BtnGoToKaFukaMae.Size = new System.Drawing.Size(23, 22);
            this.BtnGoToKaFukaMae.Text = "tToolStripButton3";
            this.BtnGoToKaFukaMae.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(44617);
            this.BtnGoToKaFukaMae.Click += new System.EventHandler(this.GoPreviousFuka);
            // 
            // BarSeiban
            // 
            this.BarSeiban._AllUpOnClosing = false;
            this.BarSeiban._Hint = global::AlneNix.MessageTranslator.TransMsg(44618);
            this.BarSeiban.ClickThrough = false;
            this.BarSeiban.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSeiban.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchButton2,
            this.CmbSeiban,
            this.EditEda});
            this.BarSeiban.Location = new System.Drawing.Point(983, 8);
            this.BarSeiban.Name = "BarSeiban";
            this.BarSeiban.Size = new System.Drawing.Size(35, 25);
            this.BarSeiban.TabIndex = 98;
            this.BarSeiban.Text = "BarSeiban";
            // 
            // searchButton2
            // 
            this.searchButton2._WriteSelectedRows = true;
            this.searchButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.searchButton2.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeiban.Image")));
            this.searchButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.searchButton2.Name = "BtnSeiban";
            this.searchButton2.Size = new System.Drawing.Size(35, 22);
            this.searchButton2.Text = global::AlneNix.MessageTranslator.TransMsg(2277);
            this.searchButton2.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(41980);
            this.searchButton2.Visible = false;
            this.searchButton2.Click += new System.EventHandler(this.SelectSeibanPlan);
            // 
            // CmbSeiban
            // 
            this.CmbSeiban.Name = "CmbSeiban";
            this.CmbSeiban.Size = new System.Drawing.Size(130, 25);
            this.CmbSeiban.Visible = false;
            this.CmbSeiban.SelectedIndexChanged += new System.EventHandler(this.SeibanChanged);
            this.CmbSeiban.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeibanKeyDown);
            // 
            // EditEda
            // 
            this.EditEda.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.EditEda.Name = "EditEda";
            this.EditEda.Size = new System.Drawing.Size(30, 25);
            this.EditEda.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(34234);
            this.EditEda.Visible = false;
            // 
            // MenuFukaRitu
            // 
            this.MenuFukaRitu.Name = "MenuFukaRitu";
            this.MenuFukaRitu.Size = new System.Drawing.Size(257, 22);
            this.MenuFukaRitu.Text = global::AlneNix.MessageTranslator.TransMsg(44619);
            this.MenuFukaRitu.Click += new System.EventHandler(this.OpenPlanPanel);
            // 
            // planPanel
            // 
            this.planPanel._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.planPanel._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(3852);
            this.planPanel._CanClose = true;
            this.planPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.planPanel._HeaderText = global::AlneNix.MessageTranslator.TransMsg(44619);
            this.planPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.planPanel.Controls.Add(this.label8);
            this.planPanel.Controls.Add(this.label6);
            this.planPanel.Controls.Add(this.label4);
            this.planPanel.Controls.Add(this.costTextBox);
            this.planPanel.Controls.Add(this.label5);
            this.planPanel.Location = new System.Drawing.Point(606, 495);
            this.planPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.planPanel.Name = "PnlFukaRitu";
            this.planPanel.OriginalHeight = 0;
            this.planPanel.OriginalWidth = 0;
            this.planPanel.Size = new System.Drawing.Size(295, 120);
            this.planPanel.TabIndex = 106;
            this.planPanel.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label8.Location = new System.Drawing.Point(173, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = global::AlneNix.MessageTranslator.TransMsg(3826);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label6.Location = new System.Drawing.Point(157, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 4;
            this.label6.Text = "％";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(55, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(188, 26);
            this.label4.TabIndex = 3;
            this.label4.Text = global::AlneNix.MessageTranslator.TransMsg(44620);
            // 
            // costTextBox
            // 
            this.costTextBox.Location = new System.Drawing.Point(121, 82);
            this.costTextBox.Name = "EditFukaRitu";
            this.costTextBox.Size = new System.Drawing.Size(36, 19);
            this.costTextBox.TabIndex = 2;
            this.costTextBox.Text = "150";
            this.costTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(68, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = global::AlneNix.MessageTranslator.TransMsg(3223);
            // 
            // PlanEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1924, 620);
            this.Controls.Add(this.planPanel);
            this.Controls.Add(this.SearchPanel);
            this.Controls.Add(this.rangePanel);
            this.Controls.Add(this.sp2);
            this.Controls.Add(this.DPnlCale);
            this.Controls.Add(this.linkPanel);
            this.Controls.Add(this.DragImage);
            this.Controls.Add(this.actionPanel);
            this.Controls.Add(this.viewTabs);
            this.Controls.Add(this.PnlHeader);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "PBumo";
            this.Text = "PBumo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.Click += new System.EventHandler(this.GoPreviousFuka);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.viewTabs, 0);
            this.Controls.SetChildIndex(this.actionPanel, 0);
            this.Controls.SetChildIndex(this.DragImage, 0);
            this.Controls.SetChildIndex(this.linkPanel, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.sp2, 0);
            this.Controls.SetChildIndex(this.rangePanel, 0);
            this.Controls.SetChildIndex(this.SearchPanel, 0);
            this.Controls.SetChildIndex(this.planPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.BarHeader.ResumeLayout(false);
            this.BarHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BumoGrid)).EndInit();
            this.CellContextMenu.ResumeLayout(false);
            this.viewTabs.ResumeLayout(false);
            this.summaryTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VendorGrid)).EndInit();
            this.basicTab.ResumeLayout(false);
            this.actionPanel.ResumeLayout(false);
            this.actionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DragImage)).EndInit();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.linkPanel.ResumeLayout(false);
            this.linkPanel.PerformLayout();
            this.SPnlZengo.Panel1.ResumeLayout(false);
            this.SPnlZengo.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SPnlZengo)).EndInit();
            this.SPnlZengo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.maeGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.atoGrid)).EndInit();
            this.SearchPanel.ResumeLayout(false);
            this.SearchPanel.PerformLayout();
            this.BarShibori10.ResumeLayout(false);
            this.BarShibori10.PerformLayout();
            this.BarShibori9.ResumeLayout(false);
            this.BarShibori9.PerformLayout();
            this.BarShibori8.ResumeLayout(false);
            this.BarShibori8.PerformLayout();
            this.BarShibori7.ResumeLayout(false);
            this.BarShibori7.PerformLayout();
            this.BarShibori6.ResumeLayout(false);
            this.BarShibori6.PerformLayout();
            this.BarShibori5.ResumeLayout(false);
            this.BarShibori5.PerformLayout();
            this.BarShibori4.ResumeLayout(false);
            this.BarShibori4.PerformLayout();
            this.BarShibori3.ResumeLayout(false);
            this.BarShibori3.PerformLayout();
            this.BarShibori2.ResumeLayout(false);
            this.BarShibori2.PerformLayout();
            this.BarShibori1.ResumeLayout(false);
            this.BarShibori1.PerformLayout();
            this.rangePanel.ResumeLayout(false);
            this.rangePanel.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.bGroup.ResumeLayout(false);
            this.bGroup.PerformLayout();
            this.BarDesName.ResumeLayout(false);
            this.BarDesName.PerformLayout();
            this.summaryHeaderBar.ResumeLayout(false);
            this.summaryHeaderBar.PerformLayout();
            this.DropAnchor.ResumeLayout(false);
            this.DropAnchor.PerformLayout();
            this.BarRendou.ResumeLayout(false);
            this.BarRendou.PerformLayout();
            this.BarHyouji.ResumeLayout(false);
            this.BarHyouji.PerformLayout();
            this.BarFukaOver.ResumeLayout(false);
            this.BarFukaOver.PerformLayout();
            this.BarSeiban.ResumeLayout(false);
            this.BarSeiban.PerformLayout();
            this.planPanel.ResumeLayout(false);
            this.planPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        public OrderEntry.MacroButton BtnHeighALL;
        public OrderEntry.MacroMenuItem MenuBunk;
        public OrderEntry.MacroMenuItem MenuKVol;
        public OrderEntry.MacroMenuItem MenuPDate;
        public OrderEntry.MacroMenuItem MenuZengo;
        public OrderEntry.MacroMenuItem MenuGoToMae;
        public OrderEntry.MacroMenuItem MenuGoToAto;
        public OrderEntry.MacroMenuItem MenuKotei;
        private System.Windows.Forms.Label label3;
        public OrderEntry.MacroMenuItem MenuRecordCount;
        public OrderEntry.MacroButton2 BtnModosu;
        public OrderEntry.MacroButton2 BtnMigi;
        private System.Windows.Forms.SplitContainer SPnlZengo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public OrderEntry.MacroMenuItem MenuPrint;
        public OrderEntry.StatefulToolStrip BarShibori10;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl10;
        public OrderEntry.ValueEditBox EditValOnPnl10;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl10;
        public OrderEntry.MacroButton BtnNotOnPnl10;
        public OrderEntry.StatefulToolStrip BarShibori9;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl9;
        public OrderEntry.ValueEditBox EditValOnPnl9;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl9;
        public OrderEntry.MacroButton BtnNotOnPnl9;
        public OrderEntry.StatefulToolStrip BarShibori8;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl8;
        public OrderEntry.ValueEditBox EditValOnPnl8;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl8;
        public OrderEntry.MacroButton BtnNotOnPnl8;
        public OrderEntry.StatefulToolStrip BarShibori7;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl7;
        public OrderEntry.ValueEditBox EditValOnPnl7;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl7;
        public OrderEntry.MacroButton BtnNotOnPnl7;
        public OrderEntry.StatefulToolStrip BarShibori6;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl6;
        public OrderEntry.ValueEditBox EditValOnPnl6;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl6;
        public OrderEntry.MacroButton BtnNotOnPnl6;
        public OrderEntry.StatefulToolStrip BarShibori5;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl5;
        public OrderEntry.ValueEditBox EditValOnPnl5;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl5;
        public OrderEntry.MacroButton BtnNotOnPnl5;
        public OrderEntry.StatefulToolStrip BarShibori4;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl4;
        public OrderEntry.ValueEditBox EditValOnPnl4;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl4;
        public OrderEntry.MacroButton BtnNotOnPnl4;
        public OrderEntry.StatefulToolStrip BarShibori3;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl3;
        public OrderEntry.ValueEditBox EditValOnPnl3;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl3;
        public OrderEntry.MacroButton BtnNotOnPnl3;
        public OrderEntry.StatefulToolStrip BarShibori2;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl2;
        public OrderEntry.ValueEditBox EditValOnPnl2;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl2;
        public OrderEntry.MacroButton BtnNotOnPnl2;
        private System.Windows.Forms.Label lblNotOnPnl;
        private System.Windows.Forms.Label lblOpeOnPnl;
        private System.Windows.Forms.Label lblValOnPnl;
        private System.Windows.Forms.Label lblFieldOnPnl;
        public OrderEntry.StatefulToolStrip BarShibori1;
        public OrderEntry.TToolStripComboBox ComboFieldOnPnl1;
        public OrderEntry.ValueEditBox EditValOnPnl1;
        public OrderEntry.TToolStripComboBox ComboOpeOnPnl1;
        public OrderEntry.MacroButton BtnNotOnPnl1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblPBumoKikan2;
        private System.Windows.Forms.Label lblPBumoKikan;
        public OrderEntry.MacroMenuItem MenuPBumoKikan;
        public OrderEntry.SingleButtonToolBar BarDesName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        public OrderEntry.MacroButton BtnSearchGoToAto;
        public OrderEntry.MacroButton BtnSearchGoToMae;
        public OrderEntry.SingleButtonToolBar BarHyouji;
        public OrderEntry.MacroButton BtnZensen;
        public OrderEntry.MacroButton BtnKesu;
        public OrderEntry.StatefulToolStrip BarFukaOver;
        public OrderEntry.MacroButton BtnGoToKaFuka;
        public OrderEntry.MacroButton BtnGoToKaFukaAto;
        public OrderEntry.MacroButton BtnGoToKaFukaMae;
        public OrderEntry.SingleButtonToolBar BarSeiban;
        public OrderEntry.MacroMenuItem MenuFukaRitu;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
    }
}
