namespace OrderEntry {
    partial class PartsStructureForm {
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }

            base.Dispose(disposing);

        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(PartsStructureForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();

            {
                this.menuOyak = new MacroMenuItem(this.components);
                this.MenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
                this.menuTrVwAdd = new MacroMenuItem(this.components);
                this.menuTrVwDel = new MacroMenuItem(this.components);
                this.menuToggleTree = new MacroMenuItem(this.components);
                this.menuOpenTree = new MacroMenuItem(this.components);
                this.menuOpenTree1 = new MacroMenuItem(this.components);
                this.menuOpenTreeAll = new MacroMenuItem(this.components);
                this.menuCloseTree = new MacroMenuItem(this.components);
                this.menuCloseTree1 = new MacroMenuItem(this.components);
                this.menuCloseTreeAll = new MacroMenuItem(this.components);
                this.menuCanChangeTree = new MacroMenuItem(this.components);
                this.barSonota = new System.Windows.Forms.ToolStrip();
                this.btnHikaku = new OrderEntry.MacroButton(this.components);
                this.btnMentHiki = new OrderEntry.MacroButton(this.components);
                this.btnListClear = new OrderEntry.MacroButton(this.components);
                this.TrVw = new OrderEntry.MacroTreeView();
                this.BarTreeHeader = new OrderEntry.StatefulToolStrip();
                this.editTreeMPrts = new OrderEntry.TToolStripTextBox();
                this.editTreeNameMPrts = new OrderEntry.TToolStripTextBox();
                this.btnMaster = new OrderEntry.MacroButton(this.components);
                this.BtnTreeUe = new OrderEntry.MacroButton(this.components);
                this.BtnTreeOpen = new OrderEntry.MacroButton(this.components);
                this.dPnlHikaku = new OrderEntry.TransactionPanel();
                this.sPnlHikaku = new System.Windows.Forms.SplitContainer();
                this.hdOld = new System.Windows.Forms.Panel();
                this.edtOldOpt = new OrderEntry.TTextBox();
                this.edtOldBumo = new OrderEntry.TTextBox();
                this.btnOld = new OrderEntry.MacroButton2();
                this.edtOldBe = new OrderEntry.EditDbControl();
                this.edtOld = new OrderEntry.TTextBox();
                this.lblOld = new System.Windows.Forms.Label();
                this.trVwPrts = new OrderEntry.MacroTreeView();
                this.hdNew = new System.Windows.Forms.Panel();
                this.edtNewOpt = new OrderEntry.TTextBox();
                this.edtNewBumo = new OrderEntry.TTextBox();
                this.btnNew = new OrderEntry.MacroButton2();
                this.edtNewBe = new OrderEntry.EditDbControl();
                this.edtNew = new OrderEntry.TTextBox();
                this.lblNew = new System.Windows.Forms.Label();
                this.trVwHiki = new System.Windows.Forms.TreeView();
                this.menuPrintTree = new OrderEntry.MacroMenuItem(this.components);
                this.PnlPrtsTreeHeader = new System.Windows.Forms.Panel();
                this.pnlTreeOyaKouho = new OrderEntry.TransactionPanel();
                this.gridTreeOyaKouho = new OrderEntry.EnhancedGrid();
                ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
                this.DPanelSQL.SuspendLayout();
                this.BasePnlLeft.SuspendLayout();
                this.PnlHeader.SuspendLayout();
                this.TabCntMain.SuspendLayout();
                this.TabMain.SuspendLayout();
                this.TabSub.SuspendLayout();
                this.DPnlTrans.SuspendLayout();
                this.Pnl00Sita.SuspendLayout();
                this.BatchPanel.SuspendLayout();
                this.DPnlCale.SuspendLayout();
                this.SplitBase.SuspendLayout();
                this.DPnlSort.SuspendLayout();
                this.plSort.SuspendLayout();
                this.MenuTree.SuspendLayout();
                this.barSonota.SuspendLayout();
                this.BarTreeHeader.SuspendLayout();
                this.dPnlHikaku.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.sPnlHikaku)).BeginInit();
                this.sPnlHikaku.Panel1.SuspendLayout();
                this.sPnlHikaku.Panel2.SuspendLayout();
                this.sPnlHikaku.SuspendLayout();
                this.hdOld.SuspendLayout();
                this.hdNew.SuspendLayout();
                this.PnlPrtsTreeHeader.SuspendLayout();
                this.pnlTreeOyaKouho.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.gridTreeOyaKouho)).BeginInit();
                this.SuspendLayout();
                // 
                // DPanelSQL
                // 
                this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
                // 
                // BasePnlLeft
                // 
                this.BasePnlLeft.Controls.Add(this.TrVw);
                // 
                // PnlHeader
                // 
                this.PnlHeader.Controls.Add(this.barSonota);
                this.PnlHeader.Controls.SetChildIndex(this.barSonota, 0);
                // 
                // DPnlTrans
                // 
                this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
                this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
                this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
                this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
                this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
                this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
                this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
                // 
                // DPnlSort
                // 
                this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
                // 
                // menuOyak
                // 
                this.menuOyak.Name = "MenuOyak";
                this.menuOyak.Size = new System.Drawing.Size(172, 22);
                this.menuOyak.Text = AlneNix.MessageTranslator.TransMsg(4781);
                this.menuOyak.Click += this.MenuOyak_Click;
                // 
                // MenuTree
                // 
                this.MenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{this.menuTrVwAdd, this.menuTrVwDel, this.menuToggleTree, this.menuOpenTree, this.menuCloseTree, this.menuCanChangeTree});
                this.MenuTree.Name = "MenuTree";
                this.MenuTree.Size = new System.Drawing.Size(149, 136);
                // 
                // menuTrVwAdd
                // 
                this.menuTrVwAdd.Name = "MenuTrVwAdd";
                this.menuTrVwAdd.Size = new System.Drawing.Size(148, 22);
                this.menuTrVwAdd.Text = AlneNix.MessageTranslator.TransMsg(4784);
                this.menuTrVwAdd.Click += this.MenuTrVwAdd_Click;
                // 
                // menuTrVwDel
                // 
                this.menuTrVwDel.Name = "MenuTrVwDel";
                this.menuTrVwDel.Size = new System.Drawing.Size(148, 22);
                this.menuTrVwDel.Text = AlneNix.MessageTranslator.TransMsg(623);
                this.menuTrVwDel.Click += this.MenuTrVwDel_Click;
                // 
                // menuToggleTree
                // 
                this.menuToggleTree.Name = "MenuTogleTree";
                this.menuToggleTree.Size = new System.Drawing.Size(148, 22);
                this.menuToggleTree.Text = AlneNix.MessageTranslator.TransMsg(29315);
                this.menuToggleTree.Click += this.MenuToggleTree_Click;
                // 
                // menuOpenTree
                // 
                this.menuOpenTree.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{this.menuOpenTree1, this.menuOpenTreeAll});
                this.menuOpenTree.Name = "MenuOpenTree";
                this.menuOpenTree.Size = new System.Drawing.Size(148, 22);
                this.menuOpenTree.Text = AlneNix.MessageTranslator.TransMsg(5865);
                // 
                // menuOpenTree1
                // 
                this.menuOpenTree1.Name = "MenuOpenTree1";
                this.menuOpenTree1.Size = new System.Drawing.Size(136, 22);
                this.menuOpenTree1.Text = AlneNix.MessageTranslator.TransMsg(5865);
                this.menuOpenTree1.Click += this.MenuOpenTree1_Click;
                // 
                // menuOpenTreeAll
                // 
                this.menuOpenTreeAll.Name = "MenuOpenTreeAll";
                this.menuOpenTreeAll.Size = new System.Drawing.Size(136, 22);
                this.menuOpenTreeAll.Text = AlneNix.MessageTranslator.TransMsg(29316);
                this.menuOpenTreeAll.Click += this.MenuOpenTreeAll_Click;
                // 
                // menuCloseTree
                // 
                this.menuCloseTree.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{this.menuCloseTree1, this.menuCloseTreeAll});
                this.menuCloseTree.Name = "MenuCloseTree";
                this.menuCloseTree.Size = new System.Drawing.Size(148, 22);
                this.menuCloseTree.Text = AlneNix.MessageTranslator.TransMsg(3859);
                // 
                // menuCloseTree1
                // 
                this.menuCloseTree1.Name = "MenuCloseTree1";
                this.menuCloseTree1.Size = new System.Drawing.Size(148, 22);
                this.menuCloseTree1.Text = AlneNix.MessageTranslator.TransMsg(3859);
                this.menuCloseTree1.Click += this.MenuCloseTree1_Click;
                // 
                // menuCloseTreeAll
                // 
                this.menuCloseTreeAll.Name = "MenuCloseTreeAll";
                this.menuCloseTreeAll.Size = new System.Drawing.Size(148, 22);
                this.menuCloseTreeAll.Text = AlneNix.MessageTranslator.TransMsg(29317);
                this.menuCloseTreeAll.Click += this.MenuCloseTreeAll_Click;
                // 
                // menuCanChangeTree
                // 
                this.menuCanChangeTree.CheckOnClick = true;
                this.menuCanChangeTree.Name = "MenuCanChangeTree";
                this.menuCanChangeTree.Size = new System.Drawing.Size(148, 22);
                this.menuCanChangeTree.Text = AlneNix.MessageTranslator.TransMsg(39009);
                // 
                // barSonota
                // 
                this.barSonota.Dock = System.Windows.Forms.DockStyle.None;
                this.barSonota.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{this.btnHikaku, this.btnMentHiki, this.btnListClear});
                this.barSonota.Location = new System.Drawing.Point(775, 2);
                this.barSonota.Name = "BarSonota";
                this.barSonota.Size = new System.Drawing.Size(252, 25);
                this.barSonota.TabIndex = 22;
                this.barSonota.Text = "toolStrip1";
                // 
                // btnHikaku
                // 
                this.btnHikaku._WriteSelectedRows = true;
                this.btnHikaku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                this.btnHikaku.Image = ((System.Drawing.Image)(resources.GetObject("BtnHikaku.Image")));
                this.btnHikaku.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.btnHikaku.Name = "BtnHikaku";
                this.btnHikaku.Size = new System.Drawing.Size(36, 22);
                this.btnHikaku.Text = AlneNix.MessageTranslator.TransMsg(29062);
                this.btnHikaku.ToolTipText = AlneNix.MessageTranslator.TransMsg(38090);
                this.btnHikaku.Click += this.BtnHikaku_Click;
                // 
                // btnMentHiki
                // 
                this.btnMentHiki._WriteSelectedRows = true;
                this.btnMentHiki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                this.btnMentHiki.Image = ((System.Drawing.Image)(resources.GetObject("BtnMentHiki.Image")));
                this.btnMentHiki.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.btnMentHiki.Name = "BtnMentHiki";
                this.btnMentHiki.Size = new System.Drawing.Size(108, 22);
                this.btnMentHiki.Text = AlneNix.MessageTranslator.TransMsg(11691);
                this.btnMentHiki.Click += this.BtnMentHiki_Click;
                // 
                // btnListClear
                // 
                this.btnListClear._WriteSelectedRows = true;
                this.btnListClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                this.btnListClear.Image = ((System.Drawing.Image)(resources.GetObject("BtnListClear.Image")));
                this.btnListClear.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.btnListClear.Name = "BtnListClear";
                this.btnListClear.Size = new System.Drawing.Size(96, 22);
                this.btnListClear.Text = AlneNix.MessageTranslator.TransMsg(30668);
                this.btnListClear.ToolTipText = AlneNix.MessageTranslator.TransMsg(30669);
                this.btnListClear.Click += this.BtnListClear_Click;
                // 
                // TrVw
                // 
                this.TrVw.BackColor = System.Drawing.SystemColors.Window;
                this.TrVw.ContextMenuStrip = this.MenuTree;
                this.TrVw.Dock = System.Windows.Forms.DockStyle.Fill;
                this.TrVw.Location = new System.Drawing.Point(0, 0);
                this.TrVw.Name = "TrVw";
                this.TrVw.Size = new System.Drawing.Size(66, 232);
                this.TrVw.TabIndex = 99;
                this.TrVw.BeforeSelect += this.TrVw_BeforeSelect;
                this.TrVw.AfterSelect += this.TrVw_AfterSelect;
                this.TrVw.QueryContinueDrag += this.TrVw_QueryContinueDrag;
                this.TrVw.MouseDown += this.TrVw_MouseDown;
                this.TrVw.MouseUp += this.TrVw_MouseUp;
                // 
                // BarTreeHeader
                // 
                this.BarTreeHeader._AllUpOnClosing = true;
                this.BarTreeHeader.ClickThrough = false;
                this.BarTreeHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
                this.BarTreeHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{this.editTreeMPrts, this.editTreeNameMPrts, this.btnMaster, this.BtnTreeUe, this.BtnTreeOpen});
                this.BarTreeHeader.Location = new System.Drawing.Point(0, 0);
                this.BarTreeHeader.Name = "BarTreeHeader";
                this.BarTreeHeader.Size = new System.Drawing.Size(603, 25);
                this.BarTreeHeader.TabIndex = 99;
                // 
                // editTreeMPrts
                // 
                this.editTreeMPrts.AutoSize = false;
                this.editTreeMPrts.Name = "EditTreeMPrts";
                this.editTreeMPrts.Size = new System.Drawing.Size(100, 22);
                this.editTreeMPrts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.editTreeMPrts.TextChanged += this.EditTreeMPrts_TextChanged;
                // 
                // editTreeNameMPrts
                // 
                this.editTreeNameMPrts.Name = "EditTreeNameMPrts";
                this.editTreeNameMPrts.Size = new System.Drawing.Size(150, 25);
                // 
                // btnMaster
                // 
                this.btnMaster._WriteSelectedRows = true;
                this.btnMaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                this.btnMaster.Image = ((System.Drawing.Image)(resources.GetObject("BtnMaster.Image")));
                this.btnMaster.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.btnMaster.Name = "BtnMaster";
                this.btnMaster.Size = new System.Drawing.Size(23, 22);
                this.btnMaster.ToolTipText = AlneNix.MessageTranslator.TransMsg(40246);
                this.btnMaster.Click += this.BtnMaster_Click;
                // 
                // BtnTreeUe
                // 
                this.BtnTreeUe._WriteSelectedRows = true;
                this.BtnTreeUe.AccessibleName = "";
                this.BtnTreeUe.BackColor = System.Drawing.SystemColors.Control;
                this.BtnTreeUe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                this.BtnTreeUe.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeUe.Image")));
                this.BtnTreeUe.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.BtnTreeUe.Name = "BtnTreeUe";
                this.BtnTreeUe.Size = new System.Drawing.Size(24, 22);
                this.BtnTreeUe.Text = AlneNix.MessageTranslator.TransMsg(4927);
                this.BtnTreeUe.ToolTipText = AlneNix.MessageTranslator.TransMsg(45863) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45864);
                this.BtnTreeUe.Click += this.BtnTreeUe_Click;
                // 
                // BtnTreeOpen
                // 
                this.BtnTreeOpen._WriteSelectedRows = true;
                this.BtnTreeOpen.AccessibleName = "";
                this.BtnTreeOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                this.BtnTreeOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeOpen.Image")));
                this.BtnTreeOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.BtnTreeOpen.Name = "BtnTreeOpen";
                this.BtnTreeOpen.Size = new System.Drawing.Size(36, 22);
                this.BtnTreeOpen.Text = AlneNix.MessageTranslator.TransMsg(5865);
                this.BtnTreeOpen.ToolTipText = AlneNix.MessageTranslator.TransMsg(34086);
                this.BtnTreeOpen.Click += this.BtnTreeOpen_Click;
                // 
                // dPnlHikaku
                // 
                this.dPnlHikaku._BtnCancelText = AlneNix.MessageTranslator.TransMsg(30634);
                this.dPnlHikaku._BtnDoText = AlneNix.MessageTranslator.TransMsg(3927);
                this.dPnlHikaku._CanClose = true;
                this.dPnlHikaku._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
                this.dPnlHikaku._HeaderText = AlneNix.MessageTranslator.TransMsg(38746);
                this.dPnlHikaku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.dPnlHikaku.Controls.Add(this.sPnlHikaku);
                this.dPnlHikaku.Location = new System.Drawing.Point(489, 449);
                this.dPnlHikaku.MinimumSize = new System.Drawing.Size(100, 28);
                this.dPnlHikaku.Name = "dPnlHikaku";
                this.dPnlHikaku.OriginalHeight = 0;
                this.dPnlHikaku.Size = new System.Drawing.Size(1252, 264);
                this.dPnlHikaku.TabIndex = 100;
                this.Hint00.SetToolTip(this.dPnlHikaku, AlneNix.MessageTranslator.TransMsg(38040));
                this.dPnlHikaku.Visible = false;
                // 
                // sPnlHikaku
                // 
                this.sPnlHikaku.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.sPnlHikaku.Location = new System.Drawing.Point(0, 31);
                this.sPnlHikaku.Name = "SPnlHikaku";
                // 
                // sPnlHikaku.Panel1
                // 
                this.sPnlHikaku.Panel1.Controls.Add(this.hdOld);
                this.sPnlHikaku.Panel1.Controls.Add(this.trVwPrts);
                // 
                // sPnlHikaku.Panel2
                // 
                this.sPnlHikaku.Panel2.Controls.Add(this.hdNew);
                this.sPnlHikaku.Panel2.Controls.Add(this.trVwHiki);
                this.sPnlHikaku.Size = new System.Drawing.Size(1250, 231);
                this.sPnlHikaku.SplitterDistance = 620;
                this.sPnlHikaku.TabIndex = 1;
                // 
                // hdOld
                // 
                this.hdOld.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.hdOld.Controls.Add(this.edtOldOpt);
                this.hdOld.Controls.Add(this.edtOldBumo);
                this.hdOld.Controls.Add(this.btnOld);
                this.hdOld.Controls.Add(this.edtOldBe);
                this.hdOld.Controls.Add(this.edtOld);
                this.hdOld.Controls.Add(this.lblOld);
                this.hdOld.Dock = System.Windows.Forms.DockStyle.Top;
                this.hdOld.Location = new System.Drawing.Point(0, 0);
                this.hdOld.Name = "hdOld";
                this.hdOld.Size = new System.Drawing.Size(620, 25);
                this.hdOld.TabIndex = 1;
                // 
                // edtOldOpt
                // 
                this.edtOldOpt.Location = new System.Drawing.Point(548, 1);
                this.edtOldOpt.Name = "EdtOldOpt";
                this.edtOldOpt.Size = new System.Drawing.Size(63, 19);
                this.edtOldOpt.TabIndex = 6;
                this.Hint00.SetToolTip(this.edtOldOpt, AlneNix.MessageTranslator.TransMsg(38232));
                // 
                // edtOldBumo
                // 
                this.edtOldBumo.Location = new System.Drawing.Point(442, 1);
                this.edtOldBumo.Name = "EdtOldBumo";
                this.edtOldBumo.Size = new System.Drawing.Size(100, 19);
                this.edtOldBumo.TabIndex = 5;
                this.Hint00.SetToolTip(this.edtOldBumo, AlneNix.MessageTranslator.TransMsg(38233));
                // 
                // btnOld
                // 
                this.btnOld.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                this.btnOld.Image = global::BRABERIO.Properties.Resources.Torikomi;
                this.btnOld.Location = new System.Drawing.Point(0, 0);
                this.btnOld.Name = "BtnOld";
                this.btnOld.Size = new System.Drawing.Size(31, 22);
                this.btnOld.TabIndex = 4;
                this.btnOld.UseVisualStyleBackColor = true;
                this.btnOld.Click += this.BtnOldNew_Click;
                // 
                // edtOldBe
                // 
                this.edtOldBe._BxLeft = 20;
                this.edtOldBe._Caption = "";
                this.edtOldBe._BackColor = System.Drawing.Color.White;
                this.edtOldBe._DataField = null;
                this.edtOldBe._ImeMode = System.Windows.Forms.ImeMode.NoControl;
                this.edtOldBe._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
                this.edtOldBe._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
                this.edtOldBe._DspOrder = 0;
                this.edtOldBe._Max = new decimal(new int[] {0, 0, 0, 0});
                this.edtOldBe._MaxLen = 0;
                this.edtOldBe._Min = new decimal(new int[] {0, 0, 0, 0});
                this.edtOldBe._OrgBxWidth = 37;
                this.edtOldBe._OrgReadOnly = false;
                this.edtOldBe._PullDownList = "";
                this.edtOldBe._ReadOnly = false;
                this.edtOldBe._RowCount = 0;
                this.edtOldBe._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
                this.edtOldBe._StrVal = "";
                this.edtOldBe._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.edtOldBe._UseSearchBtn = false;
                this.edtOldBe.BackColor = System.Drawing.SystemColors.Control;
                this.edtOldBe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
                this.edtOldBe.Location = new System.Drawing.Point(345, 0);
                this.edtOldBe.Margin = new System.Windows.Forms.Padding(4);
                this.edtOldBe.Name = "EdtOldBe";
                this.edtOldBe.Size = new System.Drawing.Size(90, 21);
                this.edtOldBe.TabIndex = 3;
                this.Hint00.SetToolTip(this.edtOldBe, AlneNix.MessageTranslator.TransMsg(38091));
                // 
                // edtOld
                // 
                this.edtOld.Location = new System.Drawing.Point(138, 0);
                this.edtOld.Name = "EdtOld";
                this.edtOld.Size = new System.Drawing.Size(201, 19);
                this.edtOld.TabIndex = 2;
                // 
                // lblOld
                // 
                this.lblOld.Location = new System.Drawing.Point(31, 0);
                this.lblOld.Name = "label3";
                this.lblOld.Size = new System.Drawing.Size(106, 18);
                this.lblOld.TabIndex = 1;
                this.lblOld.Text = AlneNix.MessageTranslator.TransMsg(38092);
                this.lblOld.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                // 
                // trVwPrts
                // 
                this.trVwPrts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.trVwPrts.BackColor = System.Drawing.Color.WhiteSmoke;
                this.trVwPrts.Location = new System.Drawing.Point(0, 27);
                this.trVwPrts.Name = "TrVwPrts";
                this.trVwPrts.Size = new System.Drawing.Size(620, 202);
                this.trVwPrts.TabIndex = 0;
                this.trVwPrts.Enter += this.TrVwPrts_Enter;
                // 
                // hdNew
                // 
                this.hdNew.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.hdNew.Controls.Add(this.edtNewOpt);
                this.hdNew.Controls.Add(this.edtNewBumo);
                this.hdNew.Controls.Add(this.btnNew);
                this.hdNew.Controls.Add(this.edtNewBe);
                this.hdNew.Controls.Add(this.edtNew);
                this.hdNew.Controls.Add(this.lblNew);
                this.hdNew.Dock = System.Windows.Forms.DockStyle.Top;
                this.hdNew.Location = new System.Drawing.Point(0, 0);
                this.hdNew.Name = "hdNew";
                this.hdNew.Size = new System.Drawing.Size(626, 25);
                this.hdNew.TabIndex = 2;
                // 
                // edtNewOpt
                // 
                this.edtNewOpt.Location = new System.Drawing.Point(548, 1);
                this.edtNewOpt.Name = "EdtNewOpt";
                this.edtNewOpt.Size = new System.Drawing.Size(63, 19);
                this.edtNewOpt.TabIndex = 8;
                this.Hint00.SetToolTip(this.edtNewOpt, AlneNix.MessageTranslator.TransMsg(38232));
                // 
                // edtNewBumo
                // 
                this.edtNewBumo.Location = new System.Drawing.Point(442, 1);
                this.edtNewBumo.Name = "EdtNewBumo";
                this.edtNewBumo.Size = new System.Drawing.Size(100, 19);
                this.edtNewBumo.TabIndex = 7;
                this.Hint00.SetToolTip(this.edtNewBumo, AlneNix.MessageTranslator.TransMsg(38233));
                // 
                // btnNew
                // 
                this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                this.btnNew.Image = ((System.Drawing.Image)(BRABERIO.Properties.Resources.Torikomi));
                this.btnNew.Location = new System.Drawing.Point(0, 0);
                this.btnNew.Name = "BtnNew1";
                this.btnNew.Size = new System.Drawing.Size(31, 22);
                this.btnNew.TabIndex = 5;
                this.btnNew.UseVisualStyleBackColor = true;
                this.btnNew.Click += this.BtnOldNew_Click;
                // 
                // edtNewBe
                // 
                this.edtNewBe._BxLeft = 20;
                this.edtNewBe._Caption = "";
                this.edtNewBe._BackColor = System.Drawing.Color.White;
                this.edtNewBe._DataField = null;
                this.edtNewBe._ImeMode = System.Windows.Forms.ImeMode.NoControl;
                this.edtNewBe._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
                this.edtNewBe._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
                this.edtNewBe._DspOrder = 0;
                this.edtNewBe._Max = new decimal(new int[] {0, 0, 0, 0});
                this.edtNewBe._MaxLen = 0;
                this.edtNewBe._Min = new decimal(new int[] {0, 0, 0, 0});
                this.edtNewBe._OrgBxWidth = 37;
                this.edtNewBe._OrgReadOnly = false;
                this.edtNewBe._PullDownList = "";
                this.edtNewBe._ReadOnly = false;
                this.edtNewBe._RowCount = 0;
                this.edtNewBe._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
                this.edtNewBe._StrVal = "";
                this.edtNewBe._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.edtNewBe._UseSearchBtn = false;
                this.edtNewBe.BackColor = System.Drawing.SystemColors.Control;
                this.edtNewBe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
                this.edtNewBe.Location = new System.Drawing.Point(345, 0);
                this.edtNewBe.Margin = new System.Windows.Forms.Padding(4);
                this.edtNewBe.Name = "EdtNewBe";
                this.edtNewBe.Size = new System.Drawing.Size(95, 21);
                this.edtNewBe.TabIndex = 3;
                this.Hint00.SetToolTip(this.edtNewBe, AlneNix.MessageTranslator.TransMsg(38091));
                // 
                // edtNew
                // 
                this.edtNew.Location = new System.Drawing.Point(138, 0);
                this.edtNew.Name = "EdtNew";
                this.edtNew.Size = new System.Drawing.Size(201, 19);
                this.edtNew.TabIndex = 2;
                // 
                // lblNew
                // 
                this.lblNew.Location = new System.Drawing.Point(31, 0);
                this.lblNew.Name = "label4";
                this.lblNew.Size = new System.Drawing.Size(106, 18);
                this.lblNew.TabIndex = 1;
                this.lblNew.Text = AlneNix.MessageTranslator.TransMsg(38093);
                this.lblNew.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                // 
                // trVwHiki
                // 
                this.trVwHiki.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.trVwHiki.Location = new System.Drawing.Point(0, 27);
                this.trVwHiki.Name = "TrVwHiki";
                this.trVwHiki.Size = new System.Drawing.Size(626, 207);
                this.trVwHiki.TabIndex = 0;
                this.trVwHiki.Enter += this.TrVwHiki_Enter;
                // 
                // menuPrintTree
                // 
                this.menuPrintTree.Name = "MenuPrintTree";
                this.menuPrintTree.Size = new System.Drawing.Size(170, 22);
                this.menuPrintTree.Text = AlneNix.MessageTranslator.TransMsg(39909);
                // 
                // PnlPrtsTreeHeader
                // 
                this.PnlPrtsTreeHeader.BackColor = System.Drawing.SystemColors.Control;
                this.PnlPrtsTreeHeader.Controls.Add(this.BarTreeHeader);
                this.PnlPrtsTreeHeader.Dock = System.Windows.Forms.DockStyle.Top;
                this.PnlPrtsTreeHeader.Location = new System.Drawing.Point(87, 105);
                this.PnlPrtsTreeHeader.Name = "PnlPrtsTreeHeader";
                this.PnlPrtsTreeHeader.Size = new System.Drawing.Size(603, 54);
                this.PnlPrtsTreeHeader.TabIndex = 102;
                // 
                // pnlTreeOyaKouho
                // 
                this.pnlTreeOyaKouho._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
                this.pnlTreeOyaKouho._BtnDoText = AlneNix.MessageTranslator.TransMsg(28300);
                this.pnlTreeOyaKouho._CanClose = true;
                this.pnlTreeOyaKouho._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
                this.pnlTreeOyaKouho._HeaderText = AlneNix.MessageTranslator.TransMsg(44247);
                this.pnlTreeOyaKouho.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.pnlTreeOyaKouho.Controls.Add(this.gridTreeOyaKouho);
                this.pnlTreeOyaKouho.Location = new System.Drawing.Point(365, 200);
                this.pnlTreeOyaKouho.MinimumSize = new System.Drawing.Size(100, 28);
                this.pnlTreeOyaKouho.Name = "PnlTreeOyaKouho";
                this.pnlTreeOyaKouho.OriginalHeight = 0;
                this.pnlTreeOyaKouho.Size = new System.Drawing.Size(334, 176);
                this.pnlTreeOyaKouho.TabIndex = 103;
                this.pnlTreeOyaKouho.Visible = false;
                // 
                // gridTreeOyaKouho
                // 
                this.gridTreeOyaKouho.AllowUserToAddRows = false;
                this.gridTreeOyaKouho.AllowUserToOrderColumns = true;
                this.gridTreeOyaKouho.AllowUserToResizeRows = false;
                dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
                this.gridTreeOyaKouho.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
                this.gridTreeOyaKouho.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.gridTreeOyaKouho.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
                dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
                dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
                dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
                dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.gridTreeOyaKouho.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
                this.gridTreeOyaKouho.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
                dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
                dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
                dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
                dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
                this.gridTreeOyaKouho.DefaultCellStyle = dataGridViewCellStyle3;
                this.gridTreeOyaKouho.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
                this.gridTreeOyaKouho.EnableHeadersVisualStyles = false;
                this.gridTreeOyaKouho.Location = new System.Drawing.Point(3, 37);
                this.gridTreeOyaKouho.MultiSelect = false;
                this.gridTreeOyaKouho.Name = "PnlTreeOyaKouhoGrid";
                dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
                dataGridViewCellStyle4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
                dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
                dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
                dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                this.gridTreeOyaKouho.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
                this.gridTreeOyaKouho.RowHeadersWidth = 21;
                this.gridTreeOyaKouho.RowTemplate.Height = 21;
                this.gridTreeOyaKouho.Size = new System.Drawing.Size(326, 134);
                this.gridTreeOyaKouho.TabIndex = 1;
                // 
                // PartsStructureForm
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.ClientSize = new System.Drawing.Size(1257, 640);
                this.Controls.Add(this.pnlTreeOyaKouho);
                this.Controls.Add(this.PnlPrtsTreeHeader);
                this.Controls.Add(this.dPnlHikaku);
                this.Name = "MPrts";
                this.Text = "MPrts";
                this.FormClosing += this.Form_FormClosing;
                this.Controls.SetChildIndex(this.PnlShadow00, 0);
                this.Controls.SetChildIndex(this.DPnlTrans, 0);
                this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
                this.Controls.SetChildIndex(this.DockPanelCondition, 0);
                this.Controls.SetChildIndex(this.SplitBase, 0);
                this.Controls.SetChildIndex(this.BatchPanel, 0);
                this.Controls.SetChildIndex(this.PnlHeader, 0);
                this.Controls.SetChildIndex(this.DPnl10Key, 0);
                this.Controls.SetChildIndex(this.DPnlCale, 0);
                this.Controls.SetChildIndex(this.DPnlSort, 0);
                this.Controls.SetChildIndex(this.dPnlHikaku, 0);
                this.Controls.SetChildIndex(this.DPanelSQL, 0);
                this.Controls.SetChildIndex(this.PnlPrtsTreeHeader, 0);
                this.Controls.SetChildIndex(this.pnlTreeOyaKouho, 0);
                ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
                this.DPanelSQL.ResumeLayout(false);
                this.DPanelSQL.PerformLayout();
                this.BasePnlLeft.ResumeLayout(false);
                this.PnlHeader.ResumeLayout(false);
                this.PnlHeader.PerformLayout();
                this.TabCntMain.ResumeLayout(false);
                this.TabMain.ResumeLayout(false);
                this.TabSub.ResumeLayout(false);
                this.DPnlTrans.ResumeLayout(false);
                this.DPnlTrans.PerformLayout();
                this.Pnl00Sita.ResumeLayout(false);
                this.Pnl00Sita.PerformLayout();
                this.BatchPanel.ResumeLayout(false);
                this.BatchPanel.PerformLayout();
                this.DPnlCale.ResumeLayout(false);
                this.DPnlCale.PerformLayout();
                this.SplitBase.ResumeLayout(false);
                this.DPnlSort.ResumeLayout(false);
                this.DPnlSort.PerformLayout();
                this.plSort.ResumeLayout(false);
                this.plSort.PerformLayout();
                this.MenuTree.ResumeLayout(false);
                this.barSonota.ResumeLayout(false);
                this.barSonota.PerformLayout();
                this.BarTreeHeader.ResumeLayout(false);
                this.BarTreeHeader.PerformLayout();
                this.dPnlHikaku.ResumeLayout(false);
                this.dPnlHikaku.PerformLayout();
                this.sPnlHikaku.Panel1.ResumeLayout(false);
                this.sPnlHikaku.Panel2.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.sPnlHikaku)).EndInit();
                this.sPnlHikaku.ResumeLayout(false);
                this.hdOld.ResumeLayout(false);
                this.hdOld.PerformLayout();
                this.hdNew.ResumeLayout(false);
                this.hdNew.PerformLayout();
                this.PnlPrtsTreeHeader.ResumeLayout(false);
                this.PnlPrtsTreeHeader.PerformLayout();
                this.pnlTreeOyaKouho.ResumeLayout(false);
                this.pnlTreeOyaKouho.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.gridTreeOyaKouho)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
    }
}
