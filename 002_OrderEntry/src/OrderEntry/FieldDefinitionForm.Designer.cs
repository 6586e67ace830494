namespace OrderEntry
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AlneNix;

    /// <summary>
    /// 汎用入力フィールド編集画面
    /// </summary>
    public partial class FieldDefinitionForm
        : BaseDockForm2
    {
        /// <summary>
        /// Each SetChildIndex(…, 0) moves a control to the front, so FormDialog ends topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.Components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FieldDefinitionForm));
            DataGridViewCellStyle keysDataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.BarHeader = new StatefulToolStrip();
            this.GridCountLabel = new ToolStripLabel();
            this.BtnTitle = new MacroButton(this.Components);
            this.TitleLabel = new ToolStripLabel();
            this.SubtitleLabel = new ToolStripLabel();
            this.MenuSeparatorA = new ToolStripSeparator();
            this.MainButton = new MacroButton(this.Components);
            this.NewButton = new MacroButton(this.Components);
            this.EditButton = new MacroButton(this.Components);
            this.DeleteButton = new MacroButton(this.Components);
            this.ImportButton = new MacroButton(this.Components);
            this.BrowseButton = new MacroButton(this.Components);
            this.MoveUpButton = new MacroButton(this.Components);
            this.MenuSeparatorB = new ToolStripSeparator();
            this.CopyButton = new MacroButton(this.Components);
            this.StatusLabel = new ToolStripLabel();
            this.HeaderLabel = new ToolStripLabel();
            this.GroupComboBox = new TToolStripComboBox();
            this.HeaderTextLabel = new ToolStripLabel();
            this.PrintButton = new MacroButton(this.Components);
            this.BtnDDListPnl = new MacroButton(this.Components);
            this.BtnUserForm = new MacroButton(this.Components);
            this.fieldGrid = new EnhancedGrid();
            this.MainSplitter = new SplitContainer();
            this.formTree = new TreeView();
            this.DetailSplitter = new SplitContainer();
            this.editFocusBox = new TTextBox();
            this.WidthLabel = new Label();
            this.HelpIcon = new MacroButton2();
            this.TypeLabel = new Label();
            this.unionBox = new TTextBox();
            this.TreeIcon = new MacroButton2();
            this.groupByBox = new TTextBox();
            this.DescriptionLabel = new Label();
            this.SearchIcon = new MacroButton2();
            this.GroupLabel = new Label();
            this.orderByPrintBox = new TTextBox();
            this.ListIcon = new MacroButton2();
            this.ColorLabel = new Label();
            this.LeftAnchorBox = new TTextBox();
            this.ToggleIcon = new MacroButton2();
            this.ValueLabel = new Label();
            this.userNoteBox = new TTextBox();
            this.ColorIconB = new MacroButton2();
            this.FontIcon = new MacroButton2();
            this.ImageIcon = new MacroButton2();
            this.ColorIconA = new MacroButton2();
            this.HintLabel = new Label();
            this.RowCountLabel = new Label();
            this.NameLabel = new Label();
            this.CaptionLabel = new Label();
            this.DefValLabel = new Label();
            this.FontSizeLabel = new Label();
            this.editSizeBox = new TTextBox();
            this.fixColBox = new TTextBox();
            this.orderByBox = new TTextBox();
            this.whereBox = new TTextBox();
            this.fromBox = new TTextBox();
            this.selectBox = new TTextBox();
            this.DropDownDialog = new TransactionPanel();
            this.DetailTabs = new TabControl();
            this.DropDownPage = new TabPage();
            this.DropDownMenu = new ClickThroughToolStrip();
            this.DropDownGrid = new EnhancedGrid();
            this.SqlPage = new TabPage();
            this.SqlTextBox = new TTextBox();
            this.GridContextMenu = new ContextMenuStrip(this.Components);
            this.PrimaryMenuItem = new MacroMenuItem(this.Components);
            this.SecondaryMenuItem = new MacroMenuItem(this.Components);
            this.SettingsMenuItem = new MacroMenuItem(this.Components);
            this.ColumnMenuItem = new MacroMenuItem(this.Components);
            this.DialogHeaderPanel = new TransactionPanel();
            this.ButtonPanel = new Panel();
            this.HelpTextBox = new TTextBox();
            this.GroupContextMenu = new ContextMenuStrip(this.Components);
            this.NewMenuItem = new ToolStripMenuItem();
            this.RenameMenuItem = new ToolStripMenuItem();
            this.DeleteMenuItem = new ToolStripMenuItem();
            this.TreeContextMenu = new ContextMenuStrip(this.Components);
            this.ExpandMenuItem = new ToolStripMenuItem();
            this.CollapseMenuItem = new ToolStripMenuItem();
            this.RefreshMenuItem = new ToolStripMenuItem();
            this.FormDialog = new TransactionPanel();
            this.NodeIcon = new MacroButton2();
            this.LeafIcon = new MacroButton2();
            this.LeftSideItem = new TextBoxWithLabel();
            this.RightSideItem = new TextBoxWithLabel();
            this.TopSideItem = new TextBoxWithLabel();
            this.BottomSideItem = new TextBoxWithLabel();
            this.StatusPanel = new RadioButtonGroup();
            this.ColumnContextMenu = new ContextMenuStrip(this.Components);
            this.ColumnMenuEntry = new ToolStripMenuItem();
            this.FileMenuItem = new MacroMenuItem(this.Components);
            this.EditMenuItem = new MacroMenuItem(this.Components);
            this.ViewMenuItem = new MacroMenuItem(this.Components);
            this.ToolsMenuItem = new MacroMenuItem(this.Components);
            this.HelpMenuItem = new MacroMenuItem(this.Components);
            this.ExitMenuItem = new MacroMenuItem(this.Components);
            this.WindowMenuItem = new MacroMenuItem(this.Components);
            this.OptionsMenuItem = new MacroMenuItem(this.Components);
            this.FieldMenuItem = new ToolStripMenuItem();
            this.FormIdLabel = new Label();
            this.userWhereBox = new TTextBox();
            this.ExportIcon = new MacroButton2();
            ((ISupportInitialize)(this.DataBinder)).BeginInit();
            this.BarHeader.SuspendLayout();
            ((ISupportInitialize)(this.fieldGrid)).BeginInit();
            ((ISupportInitialize)(this.MainSplitter)).BeginInit();
            this.MainSplitter.Panel1.SuspendLayout();
            this.MainSplitter.Panel2.SuspendLayout();
            this.MainSplitter.SuspendLayout();
            ((ISupportInitialize)(this.DetailSplitter)).BeginInit();
            this.DetailSplitter.Panel1.SuspendLayout();
            this.DetailSplitter.Panel2.SuspendLayout();
            this.DetailSplitter.SuspendLayout();
            this.DropDownDialog.SuspendLayout();
            this.DetailTabs.SuspendLayout();
            this.DropDownPage.SuspendLayout();
            ((ISupportInitialize)(this.DropDownGrid)).BeginInit();
            this.SqlPage.SuspendLayout();
            this.GridContextMenu.SuspendLayout();
            this.DialogHeaderPanel.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.GroupContextMenu.SuspendLayout();
            this.TreeContextMenu.SuspendLayout();
            this.FormDialog.SuspendLayout();
            this.ColumnContextMenu.SuspendLayout();

            this.SuspendLayout();
            // 
            // BarHeader
            // 
            this.BarHeader._AllUpOnClosing = true;
            this.BarHeader.ClickThrough = false;
            this.BarHeader.GripStyle = ToolStripGripStyle.Hidden;
            this.BarHeader.Items.AddRange(new ToolStripItem[] {
            this.GridCountLabel,
            this.BtnTitle,
            this.TitleLabel,
            this.SubtitleLabel,
            this.MenuSeparatorA,
            this.MainButton,
            this.NewButton,
            this.EditButton,
            this.DeleteButton,
            this.ImportButton,
            this.BrowseButton,
            this.MoveUpButton,
            this.MenuSeparatorB,
            this.CopyButton,
            this.StatusLabel,
            this.HeaderLabel,
            this.GroupComboBox,
            this.HeaderTextLabel,
            this.PrintButton,
            this.BtnDDListPnl,
            this.BtnUserForm});
            this.BarHeader.Location = new Point(0, 0);
            this.BarHeader.Name = "BarHeader";
            this.BarHeader.Size = new Size(868, 25);
            this.BarHeader.TabIndex = 23;
            // 
            // toolStripLabel3
            // 
            this.GridCountLabel.Name = "toolStripLabel3";
            this.GridCountLabel.Size = new Size(10, 22);
            this.GridCountLabel.Text = " ";
            // 
            // BtnTitle
            // 
            this.BtnTitle._WriteSelectedRows = true;
            this.BtnTitle.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Bold);
            this.BtnTitle.ForeColor = Color.Teal;
            this.BtnTitle.Image = ((Image)(resources.GetObject("BtnTitle.Image")));
            this.BtnTitle.ImageTransparentColor = Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new Size(125, 22);
            this.BtnTitle.Text = MessageTranslator.TransMsg(8885);
            this.BtnTitle.ToolTipText = MessageTranslator.TransMsg(26220);
            this.BtnTitle.Click += this.OnCloseClick;
            // 
            // toolStripLabel2
            // 
            this.TitleLabel.Name = "toolStripLabel2";
            this.TitleLabel.Size = new Size(10, 22);
            this.TitleLabel.Text = " ";
            // 
            // toolStripLabel1
            // 
            this.SubtitleLabel.Name = "toolStripLabel1";
            this.SubtitleLabel.Size = new Size(10, 22);
            this.SubtitleLabel.Text = " ";
            // 
            // toolStripSeparator1
            // 
            this.MenuSeparatorA.Name = "toolStripSeparator1";
            this.MenuSeparatorA.Size = new Size(6, 25);
            // 
            // BtnTouroku
            // 
            this.MainButton._WriteSelectedRows = true;
            this.MainButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.MainButton.ForeColor = Color.Maroon;
            this.MainButton.Image = ((Image)(resources.GetObject("BtnTouroku.Image")));
            this.MainButton.ImageTransparentColor = Color.Magenta;
            this.MainButton.Name = "BtnTouroku";
            this.MainButton.Size = new Size(35, 22);
            this.MainButton.Text = MessageTranslator.TransMsg(27);
            this.MainButton.ToolTipText = MessageTranslator.TransMsg(29204);
            this.MainButton.Click += this.SaveFieldDefinitions;
            // 
            // BtnUp
            // 
            this.NewButton._WriteSelectedRows = true;
            this.NewButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.NewButton.Image = ((Image)(resources.GetObject("BtnUp.Image")));
            this.NewButton.ImageTransparentColor = Color.Magenta;
            this.NewButton.Name = "BtnUp";
            this.NewButton.Size = new Size(23, 22);
            this.NewButton.Text = "BtnUp";
            this.NewButton.ToolTipText = MessageTranslator.TransMsg(29205);
            this.NewButton.Click += this.MoveRowUp;
            // 
            // BtnDown
            // 
            this.EditButton._WriteSelectedRows = true;
            this.EditButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.EditButton.Image = ((Image)(resources.GetObject("BtnDown.Image")));
            this.EditButton.ImageTransparentColor = Color.Magenta;
            this.EditButton.Name = "BtnDown";
            this.EditButton.Size = new Size(23, 22);
            this.EditButton.Text = "BtnDown";
            this.EditButton.ToolTipText = MessageTranslator.TransMsg(29206);
            this.EditButton.Click += this.MoveRow;
            // 
            // BtnAdd
            // 
            this.DeleteButton._WriteSelectedRows = true;
            this.DeleteButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.DeleteButton.Image = ((Image)(resources.GetObject("BtnAdd.Image")));
            this.DeleteButton.ImageTransparentColor = Color.Magenta;
            this.DeleteButton.Name = "BtnAdd";
            this.DeleteButton.Size = new Size(35, 22);
            this.DeleteButton.Text = MessageTranslator.TransMsg(4784);
            this.DeleteButton.Click += this.AddFieldRow;
            // 
            // BtnColor
            // 
            this.ImportButton._WriteSelectedRows = true;
            this.ImportButton.Image = ((Image)(resources.GetObject("BtnColor.Image")));
            this.ImportButton.ImageTransparentColor = Color.Magenta;
            this.ImportButton.Name = "BtnColor";
            this.ImportButton.Size = new Size(72, 22);
            this.ImportButton.Text = MessageTranslator.TransMsg(29207);
            this.ImportButton.Click += this.PickCellColor;
            // 
            // BtnDelete
            // 
            this.BrowseButton._WriteSelectedRows = true;
            this.BrowseButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BrowseButton.Image = ((Image)(resources.GetObject("BtnDelete.Image")));
            this.BrowseButton.ImageTransparentColor = Color.Magenta;
            this.BrowseButton.Name = "BtnDelete";
            this.BrowseButton.Size = new Size(35, 22);
            this.BrowseButton.Text = MessageTranslator.TransMsg(3772);
            this.BrowseButton.Click += this.DeleteSelectedRows;
            // 
            // BtnCancel
            // 
            this.MoveUpButton._WriteSelectedRows = true;
            this.MoveUpButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.MoveUpButton.Image = ((Image)(resources.GetObject("BtnCancel.Image")));
            this.MoveUpButton.ImageTransparentColor = Color.Magenta;
            this.MoveUpButton.Name = "BtnCancel";
            this.MoveUpButton.Size = new Size(57, 22);
            this.MoveUpButton.Text = MessageTranslator.TransMsg(3770);
            this.MoveUpButton.Click += this.ReloadFields;
            // 
            // toolStripSeparator2
            // 
            this.MenuSeparatorB.Name = "toolStripSeparator2";
            this.MenuSeparatorB.Size = new Size(6, 25);
            // 
            // BtnDefault
            // 
            this.CopyButton._WriteSelectedRows = true;
            this.CopyButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.CopyButton.Image = ((Image)(resources.GetObject("BtnDefault.Image")));
            this.CopyButton.ImageTransparentColor = Color.Magenta;
            this.CopyButton.Name = "BtnDefault";
            this.CopyButton.Size = new Size(78, 22);
            this.CopyButton.Text = MessageTranslator.TransMsg(29208);
            this.CopyButton.Click += this.DeleteFormSettings;
            // 
            // toolStripLabel4
            // 
            this.StatusLabel.Name = "toolStripLabel4";
            this.StatusLabel.Size = new Size(40, 22);
            this.StatusLabel.Text = "           ";
            // 
            // LabelPrv
            // 
            this.HeaderLabel.ForeColor = Color.MediumBlue;
            this.HeaderLabel.Name = "LabelPrv";
            this.HeaderLabel.Size = new Size(101, 22);
            this.HeaderLabel.Text = MessageTranslator.TransMsg(29209);
            // 
            // CBxGroup
            // 
            this.GroupComboBox.Name = "CBxGroup";
            this.GroupComboBox.Size = new Size(121, 25);
            // 
            // toolStripLabel5
            // 
            this.HeaderTextLabel.Name = "toolStripLabel5";
            this.HeaderTextLabel.Size = new Size(40, 22);
            this.HeaderTextLabel.Text = "           ";
            // 
            // BtnHelp
            // 
            this.PrintButton._WriteSelectedRows = true;
            this.PrintButton.CheckOnClick = true;
            this.PrintButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.PrintButton.Image = ((Image)(resources.GetObject("BtnHelp.Image")));
            this.PrintButton.ImageTransparentColor = Color.Magenta;
            this.PrintButton.Name = "BtnHelp";
            this.PrintButton.Size = new Size(23, 20);
            this.PrintButton.Click += this.TogglePanel;
            // 
            // BtnDDListPnl
            // 
            this.BtnDDListPnl._WriteSelectedRows = true;
            this.BtnDDListPnl.Name = "BtnDDListPnl";
            this.BtnDDListPnl.Size = new Size(121, 19);
            this.BtnDDListPnl.Text = MessageTranslator.TransMsg(45057);
            this.BtnDDListPnl.Click += this.OnDropDownEdit;
            // 
            // BtnUserForm
            // 
            this.BtnUserForm._WriteSelectedRows = true;
            this.BtnUserForm.Name = "BtnUserForm";
            this.BtnUserForm.Size = new Size(104, 19);
            this.BtnUserForm.Text = MessageTranslator.TransMsg(46084);
            this.BtnUserForm.ToolTipText = MessageTranslator.TransMsg(46085);
            this.BtnUserForm.Click += this.ShowSwitchView;
            // 
            // FldGrid
            // 
            this.fieldGrid.AllowUserToAddRows = false;
            this.fieldGrid.AllowUserToOrderColumns = true;
            this.fieldGrid.AllowUserToResizeRows = false;
            keysDataGridViewCellStyle.BackColor = Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.fieldGrid.AlternatingRowsDefaultCellStyle = keysDataGridViewCellStyle;
            this.fieldGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.fieldGrid.Dock = DockStyle.Fill;
            this.fieldGrid.EditMode = DataGridViewEditMode.EditOnKeystroke;
            this.fieldGrid.EnableHeadersVisualStyles = false;
            this.fieldGrid.Location = new Point(0, 0);
            this.fieldGrid.MultiSelect = false;
            this.fieldGrid.Name = "FldGrid";
            this.fieldGrid.RowHeadersWidth = 21;
            this.fieldGrid.RowTemplate.Height = 21;
            this.fieldGrid.Size = new Size(566, 210);
            this.fieldGrid.TabIndex = 24;
            this.fieldGrid.CellDoubleClick += this.OnGridCellClick;
            this.fieldGrid.CellEnter += this.LoadCellToEditor;
            this.fieldGrid.CellValueChanged += this.FlagEditedColumn;
            this.fieldGrid.SizeChanged += this.ApplyColumnWidth;
            // 
            // SPnl
            // 
            this.MainSplitter.Dock = DockStyle.Fill;
            this.MainSplitter.FixedPanel = FixedPanel.Panel1;
            this.MainSplitter.Location = new Point(35, 28);
            this.MainSplitter.Name = "SPnl";
            // 
            // SPnl.Panel1
            // 
            this.MainSplitter.Panel1.Controls.Add(this.formTree);
            // 
            // SPnl.Panel2
            // 
            this.MainSplitter.Panel2.Controls.Add(this.DetailSplitter);
            this.MainSplitter.Size = new Size(770, 497);
            this.MainSplitter.SplitterDistance = 200;
            this.MainSplitter.TabIndex = 25;
            // 
            // TrVw
            // 
            this.formTree.Dock = DockStyle.Fill;
            this.formTree.Location = new Point(0, 0);
            this.formTree.Name = "TrVw";
            this.formTree.Size = new Size(200, 497);
            this.formTree.TabIndex = 0;
            this.formTree.AfterSelect += this.OnTreeNodeSelected;
            // 
            // SPnl2
            // 
            this.DetailSplitter.Dock = DockStyle.Fill;
            this.DetailSplitter.FixedPanel = FixedPanel.Panel2;
            this.DetailSplitter.IsSplitterFixed = true;
            this.DetailSplitter.Location = new Point(0, 0);
            this.DetailSplitter.Name = "SPnl2";
            this.DetailSplitter.Orientation = Orientation.Horizontal;
            // 
            // SPnl2.Panel1
            // 
            this.DetailSplitter.Panel1.Controls.Add(this.fieldGrid);
            // 
            // SPnl2.Panel2
            // 
            this.DetailSplitter.Panel2.AutoScroll = true;
            this.DetailSplitter.Panel2.Controls.Add(this.ExportIcon);
            this.DetailSplitter.Panel2.Controls.Add(this.userWhereBox);
            this.DetailSplitter.Panel2.Controls.Add(this.FormIdLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.editFocusBox);
            this.DetailSplitter.Panel2.Controls.Add(this.WidthLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.HelpIcon);
            this.DetailSplitter.Panel2.Controls.Add(this.TypeLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.unionBox);
            this.DetailSplitter.Panel2.Controls.Add(this.TreeIcon);
            this.DetailSplitter.Panel2.Controls.Add(this.groupByBox);
            this.DetailSplitter.Panel2.Controls.Add(this.DescriptionLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.SearchIcon);
            this.DetailSplitter.Panel2.Controls.Add(this.GroupLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.orderByPrintBox);
            this.DetailSplitter.Panel2.Controls.Add(this.ListIcon);
            this.DetailSplitter.Panel2.Controls.Add(this.ColorLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.LeftAnchorBox);
            this.DetailSplitter.Panel2.Controls.Add(this.ToggleIcon);
            this.DetailSplitter.Panel2.Controls.Add(this.ValueLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.userNoteBox);
            this.DetailSplitter.Panel2.Controls.Add(this.ColorIconB);
            this.DetailSplitter.Panel2.Controls.Add(this.FontIcon);
            this.DetailSplitter.Panel2.Controls.Add(this.ImageIcon);
            this.DetailSplitter.Panel2.Controls.Add(this.ColorIconA);
            this.DetailSplitter.Panel2.Controls.Add(this.HintLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.RowCountLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.NameLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.CaptionLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.DefValLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.FontSizeLabel);
            this.DetailSplitter.Panel2.Controls.Add(this.editSizeBox);
            this.DetailSplitter.Panel2.Controls.Add(this.fixColBox);
            this.DetailSplitter.Panel2.Controls.Add(this.orderByBox);
            this.DetailSplitter.Panel2.Controls.Add(this.whereBox);
            this.DetailSplitter.Panel2.Controls.Add(this.fromBox);
            this.DetailSplitter.Panel2.Controls.Add(this.selectBox);
            this.DetailSplitter.Size = new Size(566, 497);
            this.DetailSplitter.SplitterDistance = 190;
            this.DetailSplitter.TabIndex = 25;
            // 
            // EdtFocus
            // 
            this.editFocusBox.Location = new Point(135, 278);
            this.editFocusBox.Name = "EdtFocus";
            this.editFocusBox.Size = new Size(153, 19);
            this.editFocusBox.TabIndex = 32;
            // 
            // label12
            // 
            this.WidthLabel.AutoSize = true;
            this.WidthLabel.Location = new Point(14, 284);
            this.WidthLabel.Name = "label12";
            this.WidthLabel.Size = new Size(108, 12);
            this.WidthLabel.TabIndex = 31;
            this.WidthLabel.Text = MessageTranslator.TransMsg(42394);
            // 
            // BtnUnion
            // 
            this.HelpIcon.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.HelpIcon.Location = new Point(517, 168);
            this.HelpIcon.Name = "BtnUnion";
            this.HelpIcon.Size = new Size(19, 19);
            this.HelpIcon.TabIndex = 30;
            this.HelpIcon.UseVisualStyleBackColor = true;
            this.HelpIcon.Click += this.ActivateSelectedEditor;
            // 
            // label11
            // 
            this.TypeLabel.AutoSize = true;
            this.TypeLabel.Location = new Point(14, 170);
            this.TypeLabel.Name = "label11";
            this.TypeLabel.Size = new Size(46, 12);
            this.TypeLabel.TabIndex = 29;
            this.TypeLabel.Text = MessageTranslator.TransMsg(39495);
            // 
            // EdtUnion
            // 
            this.unionBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.unionBox.Location = new Point(135, 167);
            this.unionBox.Name = "EdtUnion";
            this.unionBox.Size = new Size(379, 19);
            this.unionBox.TabIndex = 28;
            // 
            // BtnGroupBy
            // 
            this.TreeIcon.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.TreeIcon.Location = new Point(517, 122);
            this.TreeIcon.Name = "BtnGroupBy";
            this.TreeIcon.Size = new Size(19, 19);
            this.TreeIcon.TabIndex = 27;
            this.TreeIcon.UseVisualStyleBackColor = true;
            this.TreeIcon.Click += this.ActivateSelectedEditor;
            // 
            // EdtGroupBy
            // 
            this.groupByBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.groupByBox.Location = new Point(135, 122);
            this.groupByBox.Name = "EdtGroupBy";
            this.groupByBox.Size = new Size(379, 19);
            this.groupByBox.TabIndex = 26;
            this.groupByBox.TextChanged += this.MarkDirty;
            this.groupByBox.Enter += this.OnEditorEnter2;
            this.groupByBox.Leave += this.OnEditorLeave;
            // 
            // label10
            // 
            this.DescriptionLabel.AutoSize = true;
            this.DescriptionLabel.Location = new Point(14, 125);
            this.DescriptionLabel.Name = "label10";
            this.DescriptionLabel.Size = new Size(61, 12);
            this.DescriptionLabel.TabIndex = 25;
            this.DescriptionLabel.Text = MessageTranslator.TransMsg(38088);
            // 
            // BtnOrderByPrint
            // 
            this.SearchIcon.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.SearchIcon.Location = new Point(517, 191);
            this.SearchIcon.Name = "BtnOrderByPrint";
            this.SearchIcon.Size = new Size(19, 19);
            this.SearchIcon.TabIndex = 24;
            this.SearchIcon.UseVisualStyleBackColor = true;
            this.SearchIcon.Click += this.ActivateSelectedEditor;
            // 
            // label9
            // 
            this.GroupLabel.AutoSize = true;
            this.GroupLabel.Location = new Point(14, 192);
            this.GroupLabel.Name = "label9";
            this.GroupLabel.Size = new Size(80, 12);
            this.GroupLabel.TabIndex = 23;
            this.GroupLabel.Text = MessageTranslator.TransMsg(32379);
            // 
            // EdtOrderByPrint
            // 
            this.orderByPrintBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.orderByPrintBox.Location = new Point(135, 190);
            this.orderByPrintBox.Name = "EdtOrderByPrint";
            this.orderByPrintBox.Size = new Size(379, 19);
            this.orderByPrintBox.TabIndex = 22;
            // 
            // BtnCell
            // 
            this.ListIcon.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.ListIcon.Location = new Point(517, 7);
            this.ListIcon.Name = "BtnCell";
            this.ListIcon.Size = new Size(19, 19);
            this.ListIcon.TabIndex = 21;
            this.ListIcon.UseVisualStyleBackColor = true;
            this.ListIcon.Click += this.ActivateSelectedEditor;
            // 
            // label8
            // 
            this.ColorLabel.AutoSize = true;
            this.ColorLabel.Location = new Point(14, 9);
            this.ColorLabel.Name = "label8";
            this.ColorLabel.Size = new Size(89, 12);
            this.ColorLabel.TabIndex = 20;
            this.ColorLabel.Text = MessageTranslator.TransMsg(29210);
            // 
            // EdtCell
            // 
            this.LeftAnchorBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.LeftAnchorBox.Location = new Point(135, 7);
            this.LeftAnchorBox.Name = "EdtCell";
            this.LeftAnchorBox.Size = new Size(379, 19);
            this.LeftAnchorBox.TabIndex = 19;
            this.LeftAnchorBox.TextChanged += this.MarkEditorDirty;
            this.LeftAnchorBox.Enter += this.OnEditorEnter2;
            this.LeftAnchorBox.KeyDown += new KeyEventHandler(this.CommitOnReturn);
            this.LeftAnchorBox.Leave += this.OnEditorEnter;
            // 
            // BtnUserNote
            // 
            this.ToggleIcon.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.ToggleIcon.Location = new Point(517, 214);
            this.ToggleIcon.Name = "BtnUserNote";
            this.ToggleIcon.Size = new Size(19, 19);
            this.ToggleIcon.TabIndex = 18;
            this.ToggleIcon.UseVisualStyleBackColor = true;
            this.ToggleIcon.Click += this.ActivateSelectedEditor;
            // 
            // label7
            // 
            this.ValueLabel.AutoSize = true;
            this.ValueLabel.Location = new Point(14, 215);
            this.ValueLabel.Name = "label7";
            this.ValueLabel.Size = new Size(69, 12);
            this.ValueLabel.TabIndex = 17;
            this.ValueLabel.Text = MessageTranslator.TransMsg(29211);
            // 
            // EdtUserNote
            // 
            this.userNoteBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.userNoteBox.Location = new Point(135, 212);
            this.userNoteBox.Name = "EdtUserNote";
            this.userNoteBox.Size = new Size(379, 19);
            this.userNoteBox.TabIndex = 16;
            this.userNoteBox.Text = MessageTranslator.TransMsg(29212);
            this.userNoteBox.TextChanged += this.MarkDirty;
            // 
            // BtnWhere
            // 
            this.ColorIconB.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.ColorIconB.Location = new Point(517, 76);
            this.ColorIconB.Name = "BtnWhere";
            this.ColorIconB.Size = new Size(19, 19);
            this.ColorIconB.TabIndex = 15;
            this.ColorIconB.UseVisualStyleBackColor = true;
            this.ColorIconB.Click += this.ActivateSelectedEditor;
            // 
            // BtnFrom
            // 
            this.FontIcon.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.FontIcon.Location = new Point(517, 53);
            this.FontIcon.Name = "BtnFrom";
            this.FontIcon.Size = new Size(19, 19);
            this.FontIcon.TabIndex = 14;
            this.FontIcon.UseVisualStyleBackColor = true;
            this.FontIcon.Click += this.ActivateSelectedEditor;
            // 
            // BtnOrderBy
            // 
            this.ImageIcon.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.ImageIcon.Location = new Point(517, 145);
            this.ImageIcon.Name = "BtnOrderBy";
            this.ImageIcon.Size = new Size(19, 19);
            this.ImageIcon.TabIndex = 13;
            this.ImageIcon.UseVisualStyleBackColor = true;
            this.ImageIcon.Click += this.ActivateSelectedEditor;
            // 
            // BtnSelect
            // 
            this.ColorIconA.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.ColorIconA.Location = new Point(517, 30);
            this.ColorIconA.Name = "BtnSelect";
            this.ColorIconA.Size = new Size(19, 19);
            this.ColorIconA.TabIndex = 12;
            this.ColorIconA.UseVisualStyleBackColor = true;
            this.ColorIconA.Click += this.ActivateSelectedEditor;
            // 
            // label6
            // 
            this.HintLabel.AutoSize = true;
            this.HintLabel.Location = new Point(14, 261);
            this.HintLabel.Name = "label6";
            this.HintLabel.Size = new Size(93, 12);
            this.HintLabel.TabIndex = 11;
            this.HintLabel.Text = MessageTranslator.TransMsg(29213);
            // 
            // label5
            // 
            this.RowCountLabel.AutoSize = true;
            this.RowCountLabel.Location = new Point(14, 238);
            this.RowCountLabel.Name = "label5";
            this.RowCountLabel.Size = new Size(110, 12);
            this.RowCountLabel.TabIndex = 10;
            this.RowCountLabel.Text = MessageTranslator.TransMsg(5082);
            // 
            // label4
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new Point(14, 148);
            this.NameLabel.Name = "label4";
            this.NameLabel.Size = new Size(59, 12);
            this.NameLabel.TabIndex = 9;
            this.NameLabel.Text = MessageTranslator.TransMsg(29214);
            // 
            // label3
            // 
            this.CaptionLabel.AutoSize = true;
            this.CaptionLabel.Location = new Point(14, 79);
            this.CaptionLabel.Name = "label3";
            this.CaptionLabel.Size = new Size(48, 12);
            this.CaptionLabel.TabIndex = 8;
            this.CaptionLabel.Text = MessageTranslator.TransMsg(29215);
            // 
            // label2
            // 
            this.DefValLabel.AutoSize = true;
            this.DefValLabel.Location = new Point(14, 54);
            this.DefValLabel.Name = "label2";
            this.DefValLabel.Size = new Size(43, 12);
            this.DefValLabel.TabIndex = 7;
            this.DefValLabel.Text = MessageTranslator.TransMsg(29216);
            // 
            // label1
            // 
            this.FontSizeLabel.AutoSize = true;
            this.FontSizeLabel.Location = new Point(14, 32);
            this.FontSizeLabel.Name = "label1";
            this.FontSizeLabel.Size = new Size(49, 12);
            this.FontSizeLabel.TabIndex = 6;
            this.FontSizeLabel.Text = MessageTranslator.TransMsg(29217);
            // 
            // EdtSize
            // 
            this.editSizeBox.Location = new Point(135, 256);
            this.editSizeBox.Name = "EdtSize";
            this.editSizeBox.Size = new Size(153, 19);
            this.editSizeBox.TabIndex = 5;
            this.Hint.SetToolTip(this.editSizeBox, MessageTranslator.TransMsg(29218));
            this.editSizeBox.TextChanged += this.MarkDirty;
            // 
            // EdtFixCols
            // 
            this.fixColBox.Location = new Point(135, 234);
            this.fixColBox.Name = "EdtFixCols";
            this.fixColBox.Size = new Size(153, 19);
            this.fixColBox.TabIndex = 4;
            this.fixColBox.TextChanged += this.MarkDirty;
            // 
            // EdtOrderBy
            // 
            this.orderByBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.orderByBox.Location = new Point(135, 145);
            this.orderByBox.Name = "EdtOrderBy";
            this.orderByBox.Size = new Size(379, 19);
            this.orderByBox.TabIndex = 3;
            this.orderByBox.TextChanged += this.MarkDirty;
            this.orderByBox.Enter += this.OnEditorEnter2;
            this.orderByBox.Leave += this.OnEditorLeave;
            // 
            // EdtWhere
            // 
            this.whereBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.whereBox.Location = new Point(135, 76);
            this.whereBox.Name = "EdtWhere";
            this.whereBox.Size = new Size(379, 19);
            this.whereBox.TabIndex = 2;
            this.whereBox.TextChanged += this.MarkDirty;
            this.whereBox.Enter += this.OnEditorEnter2;
            this.whereBox.Leave += this.OnEditorLeave;
            // 
            // EdtFrom
            // 
            this.fromBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.fromBox.Location = new Point(135, 53);
            this.fromBox.Name = "EdtFrom";
            this.fromBox.Size = new Size(379, 19);
            this.fromBox.TabIndex = 1;
            this.fromBox.TextChanged += this.MarkDirty;
            this.fromBox.Enter += this.OnEditorEnter2;
            this.fromBox.Leave += this.OnEditorLeave;
            // 
            // EdtSelect
            // 
            this.selectBox.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.selectBox.Location = new Point(135, 30);
            this.selectBox.Name = "EdtSelect";
            this.selectBox.Size = new Size(379, 19);
            this.selectBox.TabIndex = 0;
            this.selectBox.TextChanged += this.MarkDirty;
            this.selectBox.Enter += this.OnEditorEnter2;
            this.selectBox.Leave += this.OnEditorLeave;
            // 
            // DDListPnl
            // 
            this.DropDownDialog._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DropDownDialog._BtnDoText = MessageTranslator.TransMsg(3852);
            this.DropDownDialog._CanClose = true;
            this.DropDownDialog._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.DropDownDialog._HeaderText = MessageTranslator.TransMsg(45057);
            this.DropDownDialog.BorderStyle = BorderStyle.FixedSingle;
            this.DropDownDialog.Controls.Add(this.DetailTabs);
            this.DropDownDialog.Location = new Point(822, 181);
            this.DropDownDialog.MinimumSize = new Size(100, 28);
            this.DropDownDialog.Name = "DDListPnl";
            this.DropDownDialog.OriginalHeight = 0;
            this.DropDownDialog.Size = new Size(400, 318);
            this.DropDownDialog.TabIndex = 25;
            this.DropDownDialog.Visible = false;
            // 
            // tabCntDDList
            // 
            this.DetailTabs.Controls.Add(this.DropDownPage);
            this.DetailTabs.Controls.Add(this.SqlPage);
            this.DetailTabs.Dock = DockStyle.Bottom;
            this.DetailTabs.Location = new Point(0, 45);
            this.DetailTabs.Name = "tabCntDDList";
            this.DetailTabs.SelectedIndex = 0;
            this.DetailTabs.Size = new Size(398, 271);
            this.DetailTabs.TabIndex = 2;
            // 
            // tabPage_DDListGrid
            // 
            this.DropDownPage.Controls.Add(this.DropDownMenu);
            this.DropDownPage.Controls.Add(this.DropDownGrid);
            this.DropDownPage.Location = new Point(4, 22);
            this.DropDownPage.Name = "tabPage_DDListGrid";
            this.DropDownPage.Padding = new Padding(3);
            this.DropDownPage.Size = new Size(390, 245);
            this.DropDownPage.TabIndex = 0;
            this.DropDownPage.Text = MessageTranslator.TransMsg(45952);
            this.DropDownPage.UseVisualStyleBackColor = true;
            // 
            // ToolStripGridDDList
            // 
            this.DropDownMenu.ClickThrough = false;
            this.DropDownMenu.Location = new Point(3, 3);
            this.DropDownMenu.Name = "ToolStripGridDDList";
            this.DropDownMenu.Size = new Size(384, 25);
            this.DropDownMenu.TabIndex = 2;
            this.DropDownMenu.Text = "tToolStripEx1";
            // 
            // DDListGrid
            // 
            this.DropDownGrid.AllowUserToAddRows = false;
            this.DropDownGrid.AllowUserToOrderColumns = true;
            this.DropDownGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.DropDownGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.DropDownGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DropDownGrid.Dock = DockStyle.Fill;
            this.DropDownGrid.EditMode = DataGridViewEditMode.EditOnKeystroke;
            this.DropDownGrid.EnableHeadersVisualStyles = false;
            this.DropDownGrid.Location = new Point(3, 3);
            this.DropDownGrid.MultiSelect = false;
            this.DropDownGrid.Name = "DDListGrid";
            this.DropDownGrid.RowHeadersWidth = 21;
            this.DropDownGrid.RowTemplate.Height = 21;
            this.DropDownGrid.Size = new Size(384, 239);
            this.DropDownGrid.TabIndex = 1;
            // 
            // tabPage_DDListSQL
            // 
            this.SqlPage.Controls.Add(this.SqlTextBox);
            this.SqlPage.Location = new Point(4, 22);
            this.SqlPage.Name = "tabPage_DDListSQL";
            this.SqlPage.Padding = new Padding(3);
            this.SqlPage.Size = new Size(390, 245);
            this.SqlPage.TabIndex = 1;
            this.SqlPage.Text = MessageTranslator.TransMsg(45953);
            this.SqlPage.UseVisualStyleBackColor = true;
            // 
            // MemoSQLDDList
            // 
            this.SqlTextBox.Dock = DockStyle.Fill;
            this.SqlTextBox.Location = new Point(3, 3);
            this.SqlTextBox.Multiline = true;
            this.SqlTextBox.Name = "MemoSQLDDList";
            this.SqlTextBox.ScrollBars = ScrollBars.Both;
            this.SqlTextBox.Size = new Size(384, 239);
            this.SqlTextBox.TabIndex = 0;
            // 
            // MenuColor
            // 
            this.GridContextMenu.Items.AddRange(new ToolStripItem[] {
            this.PrimaryMenuItem,
            this.SecondaryMenuItem,
            this.SettingsMenuItem,
            this.ColumnMenuItem});
            this.GridContextMenu.Name = "MenuColor";
            this.GridContextMenu.Size = new Size(188, 92);
            // 
            // MenuOpenDialog
            // 
            this.PrimaryMenuItem.Name = "MenuOpenDialog";
            this.PrimaryMenuItem.Size = new Size(187, 22);
            this.PrimaryMenuItem.Text = MessageTranslator.TransMsg(29219);
            this.PrimaryMenuItem.Click += this.OnPickColor;
            // 
            // MenuCopyColor
            // 
            this.SecondaryMenuItem.Name = "MenuCopyColor";
            this.SecondaryMenuItem.Size = new Size(187, 22);
            this.SecondaryMenuItem.Text = MessageTranslator.TransMsg(41025);
            this.SecondaryMenuItem.Click += this.GridCellChanged;
            // 
            // CopyColorPaste
            // 
            this.SettingsMenuItem.Name = "CopyColorPaste";
            this.SettingsMenuItem.Size = new Size(187, 22);
            this.SettingsMenuItem.Text = MessageTranslator.TransMsg(41026);
            this.SettingsMenuItem.Click += this.ApplyCellColor;
            // 
            // MenuEraseColor
            // 
            this.ColumnMenuItem.Name = "MenuEraseColor";
            this.ColumnMenuItem.Size = new Size(187, 22);
            this.ColumnMenuItem.Text = MessageTranslator.TransMsg(29220);
            this.ColumnMenuItem.Click += this.ClearCellColor;
            // 
            // DPanelHelp
            // 
            this.DialogHeaderPanel._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DialogHeaderPanel._BtnDoText = MessageTranslator.TransMsg(3988);
            this.DialogHeaderPanel._CanClose = true;
            this.DialogHeaderPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.DialogHeaderPanel._HeaderText = MessageTranslator.TransMsg(3865);
            this.DialogHeaderPanel.BorderStyle = BorderStyle.FixedSingle;
            this.DialogHeaderPanel.Controls.Add(this.ButtonPanel);
            this.DialogHeaderPanel.Location = new Point(840, 67);
            this.DialogHeaderPanel.MinimumSize = new Size(100, 28);
            this.DialogHeaderPanel.Name = "DPanelHelp";
            this.DialogHeaderPanel.OriginalHeight = 0;
            this.DialogHeaderPanel.Size = new Size(843, 466);
            this.DialogHeaderPanel.TabIndex = 26;
            this.DialogHeaderPanel.TabStop = true;
            this.DialogHeaderPanel.Visible = false;
            // 
            // PnlHelp
            // 
            this.ButtonPanel.Anchor = (AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right));
            this.ButtonPanel.Controls.Add(this.HelpTextBox);
            this.ButtonPanel.Location = new Point(0, 29);
            this.ButtonPanel.Name = "PnlHelp";
            this.ButtonPanel.Size = new Size(841, 435);
            this.ButtonPanel.TabIndex = 1;
            // 
            // tBxHelp
            // 
            this.HelpTextBox.BackColor = Color.White;
            this.HelpTextBox.Dock = DockStyle.Fill;
            this.HelpTextBox.Location = new Point(0, 0);
            this.HelpTextBox.Multiline = true;
            this.HelpTextBox.Name = "tBxHelp";
            this.HelpTextBox.ScrollBars = ScrollBars.Both;
            this.HelpTextBox.Size = new Size(841, 435);
            this.HelpTextBox.TabIndex = 0;
            // 
            // RdoFormType
            // 
            this.StatusPanel._Caption = MessageTranslator.TransMsg(46095);
            this.StatusPanel._ItemIndex = 0;
            this.StatusPanel._Items = MessageTranslator.TransMsg(46096);
            this.StatusPanel._PropertyName = null;
            this.StatusPanel._UseSSBinding = false;
            this.StatusPanel.Location = new Point(32, 36);
            this.StatusPanel.Name = "RdoFormType";
            this.StatusPanel.Size = new Size(297, 65);
            this.StatusPanel.TabIndex = 1;
            this.StatusPanel.TabStop = false;
            this.StatusPanel.Text = MessageTranslator.TransMsg(46095);
            this.StatusPanel.YokoNarabi = false;
            // 
            // PnlUserForm
            // 
            this.FormDialog.ImeMode = ImeMode.NoControl;
            this.FormDialog._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.FormDialog._BtnDoText = MessageTranslator.TransMsg(3852);
            this.FormDialog._CanClose = true;
            this.FormDialog._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.FormDialog._HeaderText = MessageTranslator.TransMsg(46091);
            this.FormDialog.BorderStyle = BorderStyle.FixedSingle;
            this.FormDialog.Controls.Add(this.NodeIcon);
            this.FormDialog.Controls.Add(this.LeafIcon);
            this.FormDialog.Controls.Add(this.LeftSideItem);
            this.FormDialog.Controls.Add(this.RightSideItem);
            this.FormDialog.Controls.Add(this.TopSideItem);
            this.FormDialog.Controls.Add(this.BottomSideItem);
            this.FormDialog.Controls.Add(this.StatusPanel);
            this.FormDialog.Location = new Point(811, 283);
            this.FormDialog.MinimumSize = new Size(100, 28);
            this.FormDialog.Name = "PnlUserForm";
            this.FormDialog.OriginalHeight = 0;
            this.FormDialog.Size = new Size(364, 298);
            this.FormDialog.TabIndex = 27;
            this.FormDialog.Visible = false;
            // 
            // BtnFormCancel
            // 
            this.NodeIcon.Location = new Point(254, 255);
            this.NodeIcon.Name = "BtnFormCancel";
            this.NodeIcon.Size = new Size(75, 23);
            this.NodeIcon.TabIndex = 7;
            this.NodeIcon.Text = MessageTranslator.TransMsg(3770);
            this.NodeIcon.UseVisualStyleBackColor = true;
            this.NodeIcon.Click += this.CancelNewTable;
            // 
            // BtnFormCreate
            // 
            this.LeafIcon.Location = new Point(173, 255);
            this.LeafIcon.Name = "BtnFormCreate";
            this.LeafIcon.Size = new Size(75, 23);
            this.LeafIcon.TabIndex = 6;
            this.LeafIcon.Text = MessageTranslator.TransMsg(4127);
            this.LeafIcon.UseVisualStyleBackColor = true;
            this.LeafIcon.Click += this.SaveNewTable;
            // 
            // EdtMainTable
            // 
            this.LeftSideItem.EditorWidth = 150;
            this.LeftSideItem._Caption = MessageTranslator.TransMsg(46092);
            this.LeftSideItem._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.LeftSideItem._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.LeftSideItem._HintMsg = null;
            this.LeftSideItem._ImeMode = ImeMode.Alpha;
            this.LeftSideItem._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.LeftSideItem.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.LeftSideItem.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.LeftSideItem._PropertyName = "";
            this.LeftSideItem._RowCount = 0;
            this.LeftSideItem._StrVal = "";
            this.LeftSideItem._TBx0AnchorStyle = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
            this.LeftSideItem._UseSSBinding = false;
            this.LeftSideItem.ImeMode = ImeMode.NoControl;
            this.LeftSideItem.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.LeftSideItem.LabelForeColor = SystemColors.ControlText;
            this.LeftSideItem.Location = new Point(33, 205);
            this.LeftSideItem.Name = "EdtMainTable";
            this.LeftSideItem.ScrollBars = ScrollBars.None;
            this.LeftSideItem.Size = new Size(296, 20);
            this.LeftSideItem.TabIndex = 5;
            this.LeftSideItem.TextAlign = HorizontalAlignment.Left;
            this.LeftSideItem.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.LeftSideItem.TxBxForeColor = SystemColors.ControlText;
            // 
            // EdtTabTitle
            // 
            this.RightSideItem.EditorWidth = 150;
            this.RightSideItem._Caption = MessageTranslator.TransMsg(46093);
            this.RightSideItem._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.RightSideItem._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.RightSideItem._HintMsg = null;
            this.RightSideItem._ImeMode = ImeMode.Alpha;
            this.RightSideItem._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.RightSideItem.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.RightSideItem.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.RightSideItem._PropertyName = "";
            this.RightSideItem._RowCount = 0;
            this.RightSideItem._StrVal = "";
            this.RightSideItem._TBx0AnchorStyle = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
            this.RightSideItem._UseSSBinding = false;
            this.RightSideItem.ImeMode = ImeMode.NoControl;
            this.RightSideItem.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.RightSideItem.LabelForeColor = SystemColors.ControlText;
            this.RightSideItem.Location = new Point(33, 179);
            this.RightSideItem.Name = "EdtTabTitle";
            this.RightSideItem.ScrollBars = ScrollBars.None;
            this.RightSideItem.Size = new Size(296, 20);
            this.RightSideItem.TabIndex = 4;
            this.RightSideItem.TextAlign = HorizontalAlignment.Left;
            this.RightSideItem.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.RightSideItem.TxBxForeColor = SystemColors.ControlText;
            // 
            // EdtFormTitle
            // 
            this.TopSideItem.EditorWidth = 150;
            this.TopSideItem._Caption = MessageTranslator.TransMsg(28322);
            this.TopSideItem._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TopSideItem._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.TopSideItem._HintMsg = null;
            this.TopSideItem._ImeMode = ImeMode.Alpha;
            this.TopSideItem._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.TopSideItem.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TopSideItem.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TopSideItem._PropertyName = "";
            this.TopSideItem._RowCount = 0;
            this.TopSideItem._StrVal = "";
            this.TopSideItem._TBx0AnchorStyle = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
            this.TopSideItem._UseSSBinding = false;
            this.TopSideItem.ImeMode = ImeMode.NoControl;
            this.TopSideItem.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.TopSideItem.LabelForeColor = SystemColors.ControlText;
            this.TopSideItem.Location = new Point(33, 153);
            this.TopSideItem.Name = "EdtFormTitle";
            this.TopSideItem.ScrollBars = ScrollBars.None;
            this.TopSideItem.Size = new Size(296, 20);
            this.TopSideItem.TabIndex = 3;
            this.TopSideItem.TextAlign = HorizontalAlignment.Left;
            this.TopSideItem.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.TopSideItem.TxBxForeColor = SystemColors.ControlText;
            // 
            // EdtFormName
            // 
            this.BottomSideItem.EditorWidth = 150;
            this.BottomSideItem._Caption = MessageTranslator.TransMsg(46094);
            this.BottomSideItem._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.BottomSideItem._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.BottomSideItem._HintMsg = null;
            this.BottomSideItem._ImeMode = ImeMode.Alpha;
            this.BottomSideItem._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.BottomSideItem.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.BottomSideItem.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.BottomSideItem._PropertyName = "";
            this.BottomSideItem._RowCount = 0;
            this.BottomSideItem._StrVal = "";
            this.BottomSideItem._TBx0AnchorStyle = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
            this.BottomSideItem._UseSSBinding = false;
            this.BottomSideItem.LabelFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.BottomSideItem.LabelForeColor = SystemColors.ControlText;
            this.BottomSideItem.Location = new Point(33, 126);
            this.BottomSideItem.Name = "EdtFormName";
            this.BottomSideItem.ScrollBars = ScrollBars.None;
            this.BottomSideItem.Size = new Size(296, 20);
            this.BottomSideItem.TabIndex = 2;
            this.BottomSideItem.TextAlign = HorizontalAlignment.Left;
            this.BottomSideItem.EditorFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.BottomSideItem.TxBxForeColor = SystemColors.ControlText;
            // 
            // MenuUserForm
            // 
            this.GroupContextMenu.Items.AddRange(new ToolStripItem[] {
            this.NewMenuItem,
            this.RenameMenuItem,
            this.DeleteMenuItem});
            this.GroupContextMenu.Name = "MenuUserForm";
            this.GroupContextMenu.Size = new Size(190, 70);
            // 
            // TMenuUserFormNew
            // 
            this.NewMenuItem.Name = "TMenuUserFormNew";
            this.NewMenuItem.Size = new Size(189, 22);
            this.NewMenuItem.Text = MessageTranslator.TransMsg(46084);
            this.NewMenuItem.Click += this.OnSwitchViewClick;
            // 
            // TMenuUserFormMod
            // 
            this.RenameMenuItem.Name = "TMenuUserFormMod";
            this.RenameMenuItem.Size = new Size(189, 22);
            this.RenameMenuItem.Text = MessageTranslator.TransMsg(46086);
            this.RenameMenuItem.Click += this.RenameForm;
            // 
            // TMenuUserFormDel
            // 
            this.DeleteMenuItem.Name = "TMenuUserFormDel";
            this.DeleteMenuItem.Size = new Size(189, 22);
            this.DeleteMenuItem.Text = MessageTranslator.TransMsg(46087);
            this.DeleteMenuItem.Click += this.DeleteForm;
            // 
            // MenuUserTab
            // 
            this.TreeContextMenu.Items.AddRange(new ToolStripItem[] {
            this.ExpandMenuItem,
            this.CollapseMenuItem,
            this.RefreshMenuItem,
            this.FieldMenuItem});
            this.TreeContextMenu.Name = "MenuUserTab";
            this.TreeContextMenu.Size = new Size(181, 114);
            this.TreeContextMenu.Opening += this.UpdateMenuEnabled;
            // 
            // BtnTabNew
            // 
            this.ExpandMenuItem.Name = "BtnTabNew";
            this.ExpandMenuItem.Size = new Size(180, 22);
            this.ExpandMenuItem.Text = MessageTranslator.TransMsg(46088);
            this.ExpandMenuItem.Click += this.AddTabToParentForm;
            // 
            // BtnTabMod
            // 
            this.CollapseMenuItem.Name = "BtnTabMod";
            this.CollapseMenuItem.Size = new Size(180, 22);
            this.CollapseMenuItem.Text = MessageTranslator.TransMsg(46089);
            this.CollapseMenuItem.Click += this.RenameTab;
            // 
            // BtnTabDel
            // 
            this.RefreshMenuItem.Name = "BtnTabDel";
            this.RefreshMenuItem.Size = new Size(180, 22);
            this.RefreshMenuItem.Text = MessageTranslator.TransMsg(46090);
            this.RefreshMenuItem.Click += this.DeleteTab;
            // 
            // label13
            // 
            this.FormIdLabel.AutoSize = true;
            this.FormIdLabel.Location = new Point(11, 102);
            this.FormIdLabel.Name = "label13";
            this.FormIdLabel.Size = new Size(72, 12);
            this.FormIdLabel.TabIndex = 33;
            this.FormIdLabel.Text = MessageTranslator.TransMsg(46557);
            // 
            // EdtUserWhere
            // 
            this.userWhereBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.userWhereBox.Location = new Point(135, 99);
            this.userWhereBox.Name = "EdtUserWhere";
            this.userWhereBox.Size = new Size(379, 19);
            this.userWhereBox.TabIndex = 34;
            this.userWhereBox.Click += this.ActivateSelectedEditor;
            // 
            // BtnUserWhere
            // 
            this.ExportIcon.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ExportIcon.Location = new Point(517, 99);
            this.ExportIcon.Name = "BtnUserWhere";
            this.ExportIcon.Size = new Size(19, 19);
            this.ExportIcon.TabIndex = 35;
            this.ExportIcon.UseVisualStyleBackColor = true;
            this.ExportIcon.Click += this.ActivateSelectedEditor;
            // 
            // MenuSQLSyokika
            // 
            this.ColumnMenuEntry.Name = "MenuSQLSyokika";
            this.ColumnMenuEntry.Size = new Size(162, 22);
            this.ColumnMenuEntry.Text = MessageTranslator.TransMsg(46159);
            this.ColumnMenuEntry.Click += this.ConvertFocusedText;
            // 
            // MenuWriteSQL
            // 
            this.FileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.EditMenuItem,
            this.ViewMenuItem});
            this.FileMenuItem.Name = "MenuWriteSQL";
            this.FileMenuItem.Size = new Size(180, 22);
            this.FileMenuItem.Text = MessageTranslator.TransMsg(46150);
            // 
            // MenuWriteSQLOfDefault
            // 
            this.EditMenuItem.Name = "MenuWriteSQLOfDefault";
            this.EditMenuItem.Size = new Size(175, 22);
            this.EditMenuItem.Text = MessageTranslator.TransMsg(46151);
            this.EditMenuItem.Click += this.ExportSqlList;
            // 
            // MenuWriteSQLOfChanged
            // 
            this.ViewMenuItem.Name = "MenuWriteSQLOfChanged";
            this.ViewMenuItem.Size = new Size(175, 22);
            this.ViewMenuItem.Text = MessageTranslator.TransMsg(46152);
            this.ViewMenuItem.Click += this.ExportSqlList;
            // 
            // MenuWriteXLS
            // 
            this.ToolsMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.ExitMenuItem,
            this.WindowMenuItem});
            this.ToolsMenuItem.Name = "MenuWriteXLS";
            this.ToolsMenuItem.Size = new Size(180, 22);
            this.ToolsMenuItem.Text = MessageTranslator.TransMsg(46535);
            // 
            // MenuSettei
            // 
            this.HelpMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.OptionsMenuItem});
            this.HelpMenuItem.Name = "MenuSettei";
            this.HelpMenuItem.Size = new Size(180, 22);
            this.HelpMenuItem.Text = MessageTranslator.TransMsg(3402);
            // 
            // MenuXls
            // 
            this.ExitMenuItem.Name = "MenuXls";
            this.ExitMenuItem.Size = new Size(199, 22);
            this.ExitMenuItem.Text = MessageTranslator.TransMsg(46478);
            this.ExitMenuItem.Click += this.ExportAllFieldList;
            // 
            // MenuXlsGrid
            // 
            this.WindowMenuItem.Name = "MenuXlsGrid";
            this.WindowMenuItem.Size = new Size(199, 22);
            this.WindowMenuItem.Text = MessageTranslator.TransMsg(46479);
            this.WindowMenuItem.Click += this.ExportFieldList;
            // 
            // MenuInitSortingOrder
            // 
            this.OptionsMenuItem.Name = "MenuInitSortingOrder";
            this.OptionsMenuItem.Size = new Size(199, 22);
            this.OptionsMenuItem.Text = MessageTranslator.TransMsg(47123);
            this.OptionsMenuItem.Click += this.ResetSortingOrder;
            // 
            // BtnTabAlterMainTable
            // 
            this.FieldMenuItem.Name = "BtnTabAlterMainTable";
            this.FieldMenuItem.Size = new Size(180, 22);
            this.FieldMenuItem.Text = MessageTranslator.TransMsg(46545);
            this.FieldMenuItem.Click += this.ChangeMainTable;
            // 
            // MenuSQL
            // 
            this.ColumnContextMenu.Items.AddRange(new ToolStripItem[] {
            this.ColumnMenuEntry});
            this.ColumnContextMenu.Name = "MenuSQL";
            this.ColumnContextMenu.Size = new Size(163, 26);
            // 
            // FieldDefinitionForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(1310, 593);
            this.Controls.Add(this.FormDialog);
            this.Controls.Add(this.DropDownDialog);
            this.Controls.Add(this.DialogHeaderPanel);
            this.Controls.Add(this.MainSplitter);
            this.Controls.Add(this.BarHeader);
            this.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Name = "EnvFields";
            this.Text = "EnvFields";
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.Load += this.OnFormLoad;

            this.Controls.SetChildIndex(this.BarHeader, 0);
            this.Controls.SetChildIndex(this.MainSplitter, 0);
            this.Controls.SetChildIndex(this.DialogHeaderPanel, 0);
            this.Controls.SetChildIndex(this.DropDownDialog, 0);
            this.Controls.SetChildIndex(this.FormDialog, 0);
            ((ISupportInitialize)(this.DataBinder)).EndInit();
            this.BarHeader.ResumeLayout(false);
            this.BarHeader.PerformLayout();
            ((ISupportInitialize)(this.fieldGrid)).EndInit();
            this.MainSplitter.Panel1.ResumeLayout(false);
            this.MainSplitter.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.MainSplitter)).EndInit();
            this.MainSplitter.ResumeLayout(false);
            this.DetailSplitter.Panel1.ResumeLayout(false);
            this.DetailSplitter.Panel2.ResumeLayout(false);
            this.DetailSplitter.Panel2.PerformLayout();
            ((ISupportInitialize)(this.DetailSplitter)).EndInit();
            this.DetailSplitter.ResumeLayout(false);
            this.DropDownDialog.ResumeLayout(false);
            this.DropDownDialog.PerformLayout();
            this.DetailTabs.ResumeLayout(false);
            this.DropDownPage.ResumeLayout(false);
            this.DropDownPage.PerformLayout();
            ((ISupportInitialize)(this.DropDownGrid)).EndInit();
            this.SqlPage.ResumeLayout(false);
            this.SqlPage.PerformLayout();
            this.GridContextMenu.ResumeLayout(false);
            this.DialogHeaderPanel.ResumeLayout(false);
            this.DialogHeaderPanel.PerformLayout();
            this.ButtonPanel.ResumeLayout(false);
            this.ButtonPanel.PerformLayout();
            this.GroupContextMenu.ResumeLayout(false);
            this.TreeContextMenu.ResumeLayout(false);
            this.FormDialog.ResumeLayout(false);
            this.FormDialog.PerformLayout();
            this.ColumnContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
