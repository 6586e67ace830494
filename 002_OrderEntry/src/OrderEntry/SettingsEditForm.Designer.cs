namespace OrderEntry
{
    partial class SettingsEditForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsEditForm));
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.SplitPnl = new System.Windows.Forms.SplitContainer();
            this.SplitPnlTrVw = new System.Windows.Forms.SplitContainer();
            this.EdtSearch = new TextBoxWithButton();
            this.TrVw = new System.Windows.Forms.TreeView();
            this.MenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuSeiTree = new MacroMenuItem();
            this.MenuGyakuTree = new MacroMenuItem();
            this.MenuTogleTree = new MacroMenuItem();
            this.MenuOpenTree = new MacroMenuItem();
            this.MenuOpenTree1 = new MacroMenuItem();
            this.MenuOpenTreeAll = new MacroMenuItem();
            this.MenuCloseTree = new MacroMenuItem();
            this.MenuCloseTree1 = new MacroMenuItem();
            this.MenuCloseTreeAll = new MacroMenuItem();
            this.SplitPnlSet = new System.Windows.Forms.SplitContainer();
            this.PnlHeader = new System.Windows.Forms.Panel();
            this.EdtFuncSetumei = new TTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LblGroup = new System.Windows.Forms.Label();
            this.CBxGroup = new TComboBox();
            this.Grid = new SettingsGridView();
            this.BarHeader = new StatefulToolStrip();
            this.BtnTitle = new MacroButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.BtnTouroku = new MacroButton();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPnl)).BeginInit();
            this.SplitPnl.Panel1.SuspendLayout();
            this.SplitPnl.Panel2.SuspendLayout();
            this.SplitPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPnlTrVw)).BeginInit();
            this.SplitPnlTrVw.Panel1.SuspendLayout();
            this.SplitPnlTrVw.Panel2.SuspendLayout();
            this.SplitPnlTrVw.SuspendLayout();
            this.MenuTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPnlSet)).BeginInit();
            this.SplitPnlSet.Panel1.SuspendLayout();
            this.SplitPnlSet.Panel2.SuspendLayout();
            this.SplitPnlSet.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.BarHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.BottomToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.TopToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // RightToolStripPanel
            // 
            this.RightToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.RightToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // LeftToolStripPanel
            // 
            this.LeftToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.LeftToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Size = new System.Drawing.Size(517, 569);
            // 
            // SplitPnl
            // 
            this.SplitPnl.BackColor = System.Drawing.SystemColors.Control;
            this.SplitPnl.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SplitPnl.Location = new System.Drawing.Point(38, 37);
            this.SplitPnl.Name = "SplitPnl";
            // 
            // SplitPnl.Panel1
            // 
            this.SplitPnl.Panel1.Controls.Add(this.SplitPnlTrVw);
            this.SplitPnl.Panel1.SizeChanged += new System.EventHandler(this.SplitPnl_Panel1_SizeChanged);
            // 
            // SplitPnl.Panel2
            // 
            this.SplitPnl.Panel2.Controls.Add(this.SplitPnlSet);
            this.SplitPnl.Size = new System.Drawing.Size(641, 353);
            this.SplitPnl.SplitterDistance = 219;
            this.SplitPnl.TabIndex = 0;
            // 
            // SplitPnlTrVw
            // 
            this.SplitPnlTrVw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitPnlTrVw.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SplitPnlTrVw.Location = new System.Drawing.Point(0, 0);
            this.SplitPnlTrVw.Name = "SplitPnlTrVw";
            this.SplitPnlTrVw.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitPnlTrVw.Panel1
            // 
            this.SplitPnlTrVw.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.SplitPnlTrVw.Panel1.Controls.Add(this.EdtSearch);
            // 
            // SplitPnlTrVw.Panel2
            // 
            this.SplitPnlTrVw.Panel2.Controls.Add(this.TrVw);
            this.SplitPnlTrVw.Size = new System.Drawing.Size(219, 353);
            this.SplitPnlTrVw.SplitterDistance = 55;
            this.SplitPnlTrVw.TabIndex = 2;
            // 
            // EdtSearch
            // 
            this.EdtSearch.EditorWidth = 189;
            this.EdtSearch._Caption = AlneNix.MessageTranslator.TransMsg(11585);
            this.EdtSearch._FieldType = AlneNix.AppGlobals.TFieldType.ftUnknown;
            this.EdtSearch._Image = global::BRABERIO.Properties.Resources.Siborikomi;
            this.EdtSearch._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtSearch._LblPos = AlneNix.AppGlobals.EditLabelPos.Upper;
            this.EdtSearch.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdtSearch.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdtSearch._PropertyName = "";
            this.EdtSearch._RowCount = 0;
            this.EdtSearch._StrVal = "";
            this.EdtSearch._UseSSBinding = false;
            this.EdtSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtSearch.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtSearch.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EdtSearch.Location = new System.Drawing.Point(6, 0);
            this.EdtSearch.Name = "EdtSearch";
            this.EdtSearch.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EdtSearch.Size = new System.Drawing.Size(211, 33);
            this.EdtSearch.TabIndex = 6;
            this.EdtSearch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.Hint.SetToolTip(this.EdtSearch, AlneNix.MessageTranslator.TransMsg(29289));
            this.EdtSearch.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtSearch.TxBxForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // TrVw
            // 
            this.TrVw.ContextMenuStrip = this.MenuTree;
            this.TrVw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrVw.Location = new System.Drawing.Point(0, 0);
            this.TrVw.Name = "TrVw";
            this.TrVw.ShowNodeToolTips = true;
            this.TrVw.Size = new System.Drawing.Size(219, 294);
            this.TrVw.TabIndex = 1;
            this.TrVw.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TrVw_AfterSelect);
            this.TrVw.DoubleClick += new System.EventHandler(this.TrVw_DoubleClick);
            // 
            // MenuTree
            // 
            this.MenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSeiTree,
            this.MenuGyakuTree,
            this.MenuTogleTree,
            this.MenuOpenTree,
            this.MenuCloseTree});
            this.MenuTree.Name = "MenuTree";
            this.MenuTree.Size = new System.Drawing.Size(136, 114);
            // 
            // MenuSeiTree
            // 
            this.MenuSeiTree.Name = "MenuSeiTree";
            this.MenuSeiTree.Size = new System.Drawing.Size(135, 22);
            this.MenuSeiTree.Text = AlneNix.MessageTranslator.TransMsg(28300);
            this.MenuSeiTree.Click += new System.EventHandler(this.BtnOpenTreeTop_Click);
            // 
            // MenuGyakuTree
            // 
            this.MenuGyakuTree.Name = "MenuGyakuTree";
            this.MenuGyakuTree.Size = new System.Drawing.Size(135, 22);
            this.MenuGyakuTree.Text = AlneNix.MessageTranslator.TransMsg(28302);
            this.MenuGyakuTree.Click += new System.EventHandler(this.BtnOpenTreeAll_Click);
            // 
            // MenuTogleTree
            // 
            this.MenuTogleTree.Name = "MenuTogleTree";
            this.MenuTogleTree.Size = new System.Drawing.Size(135, 22);
            this.MenuTogleTree.Text = AlneNix.MessageTranslator.TransMsg(29315);
            this.MenuTogleTree.Click += new System.EventHandler(this.BtnTreeToggle_Click);
            // 
            // MenuOpenTree
            // 
            this.MenuOpenTree.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOpenTree1,
            this.MenuOpenTreeAll});
            this.MenuOpenTree.Name = "MenuOpenTree";
            this.MenuOpenTree.Size = new System.Drawing.Size(135, 22);
            this.MenuOpenTree.Text = AlneNix.MessageTranslator.TransMsg(5865);
            // 
            // MenuOpenTree1
            // 
            this.MenuOpenTree1.Name = "MenuOpenTree1";
            this.MenuOpenTree1.Size = new System.Drawing.Size(117, 22);
            this.MenuOpenTree1.Text = AlneNix.MessageTranslator.TransMsg(5865);
            this.MenuOpenTree1.Click += new System.EventHandler(this.TrVwExpandAll_Click);
            // 
            // MenuOpenTreeAll
            // 
            this.MenuOpenTreeAll.Name = "MenuOpenTreeAll";
            this.MenuOpenTreeAll.Size = new System.Drawing.Size(117, 22);
            this.MenuOpenTreeAll.Text = AlneNix.MessageTranslator.TransMsg(29316);
            this.MenuOpenTreeAll.Click += new System.EventHandler(this.MenuOpenTreeAll_Click);
            // 
            // MenuCloseTree
            // 
            this.MenuCloseTree.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuCloseTree1,
            this.MenuCloseTreeAll});
            this.MenuCloseTree.Name = "MenuCloseTree";
            this.MenuCloseTree.Size = new System.Drawing.Size(135, 22);
            this.MenuCloseTree.Text = AlneNix.MessageTranslator.TransMsg(3859);
            // 
            // MenuCloseTree1
            // 
            this.MenuCloseTree1.Name = "MenuCloseTree1";
            this.MenuCloseTree1.Size = new System.Drawing.Size(129, 22);
            this.MenuCloseTree1.Text = AlneNix.MessageTranslator.TransMsg(3859);
            this.MenuCloseTree1.Click += new System.EventHandler(this.MenuCloseTree1_Click);
            // 
            // MenuCloseTreeAll
            // 
            this.MenuCloseTreeAll.Name = "MenuCloseTreeAll";
            this.MenuCloseTreeAll.Size = new System.Drawing.Size(129, 22);
            this.MenuCloseTreeAll.Text = AlneNix.MessageTranslator.TransMsg(29317);
            this.MenuCloseTreeAll.Click += new System.EventHandler(this.MenuCloseTreeAll_Click);
            // 
            // SplitPnlSet
            // 
            this.SplitPnlSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitPnlSet.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SplitPnlSet.Location = new System.Drawing.Point(0, 0);
            this.SplitPnlSet.Name = "SplitPnlSet";
            this.SplitPnlSet.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitPnlSet.Panel1
            // 
            this.SplitPnlSet.Panel1.AutoScroll = true;
            this.SplitPnlSet.Panel1.Controls.Add(this.PnlHeader);
            // 
            // SplitPnlSet.Panel2
            // 
            this.SplitPnlSet.Panel2.Controls.Add(this.Grid);
            this.SplitPnlSet.Size = new System.Drawing.Size(418, 353);
            this.SplitPnlSet.SplitterDistance = 130;
            this.SplitPnlSet.TabIndex = 2;
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.EdtFuncSetumei);
            this.PnlHeader.Controls.Add(this.label1);
            this.PnlHeader.Controls.Add(this.LblGroup);
            this.PnlHeader.Controls.Add(this.CBxGroup);
            this.PnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlHeader.Location = new System.Drawing.Point(0, 0);
            this.PnlHeader.Name = "PnlHeader";
            this.PnlHeader.Size = new System.Drawing.Size(418, 130);
            this.PnlHeader.TabIndex = 22;
            // 
            // EdtFuncSetumei
            // 
            this.EdtFuncSetumei.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EdtFuncSetumei.BackColor = System.Drawing.SystemColors.Window;
            this.EdtFuncSetumei.Location = new System.Drawing.Point(0, 9);
            this.EdtFuncSetumei.Name = "EdtFuncSetumei";
            this.EdtFuncSetumei.ReadOnly = true;
            this.EdtFuncSetumei.Size = new System.Drawing.Size(419, 19);
            this.EdtFuncSetumei.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(14, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(390, 60);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // LblGroup
            // 
            this.LblGroup.AutoSize = true;
            this.LblGroup.Location = new System.Drawing.Point(26, 39);
            this.LblGroup.Name = "LblGroup";
            this.LblGroup.Size = new System.Drawing.Size(67, 12);
            this.LblGroup.TabIndex = 4;
            this.LblGroup.Text = AlneNix.MessageTranslator.TransMsg(29293);
            // 
            // CBxGroup
            // 
            this.CBxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBxGroup.FormattingEnabled = true;
            this.CBxGroup.Location = new System.Drawing.Point(115, 36);
            this.CBxGroup.Name = "CBxGroup";
            this.CBxGroup.Size = new System.Drawing.Size(155, 20);
            this.CBxGroup.TabIndex = 3;
            this.CBxGroup.SelectedIndexChanged += new System.EventHandler(this.CBxGroup_SelectedIndexChanged);
            // 
            // Grid
            // 
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.Location = new System.Drawing.Point(0, 0);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersWidth = 21;
            this.Grid.RowTemplate.Height = 21;
            this.Grid.Size = new System.Drawing.Size(418, 219);
            this.Grid.TabIndex = 0;
            this.Grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellValueChanged);
            this.Grid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_RowEnter);
            this.Grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DataGrid_KeyUp);
            // 
            // BarHeader
            // 
            this.BarHeader._AllUpOnClosing = true;
            this.BarHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnTitle,
            this.toolStripLabel3,
            this.BtnTouroku,
            this.toolStripLabel4});
            this.BarHeader.Location = new System.Drawing.Point(0, 0);
            this.BarHeader.Name = "BarHeader";
            this.BarHeader.Size = new System.Drawing.Size(733, 25);
            this.BarHeader.TabIndex = 19;
            // 
            // BtnTitle
            // 
            this.BtnTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold);
            this.BtnTitle.ForeColor = System.Drawing.Color.Teal;
            this.BtnTitle.Image = ((System.Drawing.Image)(resources.GetObject("BtnTitle.Image")));
            this.BtnTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTitle.Name = "BtnTitle";
            this.BtnTitle.Size = new System.Drawing.Size(125, 22);
            this.BtnTitle.Text = AlneNix.MessageTranslator.TransMsg(26426);
            this.BtnTitle.ToolTipText = AlneNix.MessageTranslator.TransMsg(26220);
            this.BtnTitle.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(13, 22);
            this.toolStripLabel3.Text = "  ";
            // 
            // BtnTouroku
            // 
            this.BtnTouroku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.BtnTouroku.Image = ((System.Drawing.Image)(resources.GetObject("BtnTouroku.Image")));
            this.BtnTouroku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTouroku.Name = "BtnTouroku";
            this.BtnTouroku.Size = new System.Drawing.Size(33, 22);
            this.BtnTouroku.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.BtnTouroku.ToolTipText = AlneNix.MessageTranslator.TransMsg(29204);
            this.BtnTouroku.Click += new System.EventHandler(this.BtnTouroku_Click);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(9, 22);
            this.toolStripLabel4.Text = " ";
            // 
            // SettingsEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 450);
            this.Controls.Add(this.BarHeader);
            this.Controls.Add(this.SplitPnl);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "EnvSet";
            this.Text = "EnvSet";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnvSet_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EnvSet_FormClosed);
            this.Load += new System.EventHandler(this.EnvSet_Load);
            this.Shown += new System.EventHandler(this.EnvSet_Shown);
            this.Controls.SetChildIndex(this.SplitPnl, 0);
            this.Controls.SetChildIndex(this.BarHeader, 0);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.SplitPnl.Panel1.ResumeLayout(false);
            this.SplitPnl.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitPnl)).EndInit();
            this.SplitPnl.ResumeLayout(false);
            this.SplitPnlTrVw.Panel1.ResumeLayout(false);
            this.SplitPnlTrVw.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitPnlTrVw)).EndInit();
            this.SplitPnlTrVw.ResumeLayout(false);
            this.MenuTree.ResumeLayout(false);
            this.SplitPnlSet.Panel1.ResumeLayout(false);
            this.SplitPnlSet.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitPnlSet)).EndInit();
            this.SplitPnlSet.ResumeLayout(false);
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.BarHeader.ResumeLayout(false);
            this.BarHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.SplitContainer SplitPnl;
        public StatefulToolStrip BarHeader;
        public System.Windows.Forms.TreeView TrVw;
        private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
        public System.Windows.Forms.SplitContainer SplitPnlSet;
        private System.Windows.Forms.SplitContainer SplitPnlTrVw;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        public MacroButton BtnTitle;
        private MacroButton BtnTouroku;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        public TComboBox CBxGroup;
        private System.Windows.Forms.Label LblGroup;
        private System.Windows.Forms.Panel PnlHeader;
        private TTextBox EdtFuncSetumei;
        public SettingsGridView Grid;
        private TextBoxWithButton EdtSearch;
        private System.Windows.Forms.ContextMenuStrip MenuTree;
        private MacroMenuItem MenuGyakuTree;
        private MacroMenuItem MenuOpenTree1;
        private MacroMenuItem MenuCloseTree1;
        private MacroMenuItem MenuOpenTreeAll;
        private MacroMenuItem MenuCloseTreeAll;
        private MacroMenuItem MenuTogleTree;
        private MacroMenuItem MenuSeiTree;
        private MacroMenuItem MenuOpenTree;
        private MacroMenuItem MenuCloseTree;
    }
}
