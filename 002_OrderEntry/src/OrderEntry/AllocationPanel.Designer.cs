using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Cryptography;
using RE = System.Text.RegularExpressions;
using System.Globalization;
using AlneNix;
using AE = System.Windows.Forms.AnchorStyles;
using DS = System.Windows.Forms.DockStyle;
using WeifenLuo.WinFormsUI.Docking;
using AS = System.Windows.Forms.AnchorStyles;
using MS = System.Windows.Forms.MenuStrip;
using OP = System.Windows.Forms.Panel;
using TBar = System.Windows.Forms.ToolStrip;
using System.Drawing;
using System.Drawing.Imaging;

namespace OrderEntry
{
    public partial class AllocationPanel : DataEntryForm
    {
        /// <summary>
        /// Designer-built layout: every container is suspended before children are added and
        /// resumed after, so SetChildIndex calls run in order; each index-0 call brings that
        /// control to front.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllocationPanel));
            this.BarProc = new SingleButtonToolBar();
            BtnIrai = new MacroButton(components);
            BtnHikaku = new MacroButton(components);
            BtnClose = new MacroButton(components);
            this.dousaCombo = new TToolStripComboBox();
            this.volumeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.priceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ProductTab = new System.Windows.Forms.TabPage();
            ProductPanel = new SplitPanelControl();
            MaterialTab = new System.Windows.Forms.TabPage();
            MaterialPanel = new SplitPanelControl();
            InformationTab = new System.Windows.Forms.TabPage();
            InformationPanel = new SplitPanelControl();
            titleLabel = new System.Windows.Forms.Label();
            subtitleLabel = new System.Windows.Forms.Label();
            dataNaviMain = new BindingCheckBox();
            dataNaviSub = new BindingCheckBox();
            noteLabel = new System.Windows.Forms.Label();
            ObjectSource = new StatefulToolStrip();
            NotShippedCheck = new MacroButton(components);
            PartlyShippedCheck = new MacroButton(components);
            FullyShippedCheck = new MacroButton(components);
            menuSeparator = new System.Windows.Forms.ToolStripSeparator();
            UnprocessedCheck = new MacroButton(components);
            ProcessedCheck = new MacroButton(components);
            hintLabel = new System.Windows.Forms.Label();
            statusLabel = new System.Windows.Forms.Label();
            sortButton = new MacroButton2();
            resetButton = new MacroButton2();
            filterButton = new MacroButton2();
            hikakuPanel = new TransactionPanel();
            dataNaviExtra = new BindingCheckBox();
            summaryLabel = new System.Windows.Forms.Label();
            multiSelectButton = new MacroButton2();
            subBarPanel = new StatefulToolStrip();
            okButton = new MacroButton(components);
            listPanel = new TransactionPanel();
            treeSplit = new System.Windows.Forms.SplitContainer();
            captionLabel = new System.Windows.Forms.Label();
            detailTree = new System.Windows.Forms.TreeView();
            infoLabel = new System.Windows.Forms.Label();
            headerTree = new System.Windows.Forms.TreeView();
            kousinnPlanMenu = new MacroMenuItem(components);
            sideBarPanel = new StatefulToolStrip();
            btnAutoSeiban = new MacroButton(components);
            NaviPanelVisible = new TransactionPanel();
            dateLabel = new Label();
            quantityTextBox = new TTextBox();
            quantityLabel = new Label();
            remainLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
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
            this.BarProc.SuspendLayout();
            ProductTab.SuspendLayout();
            MaterialTab.SuspendLayout();
            InformationTab.SuspendLayout();
            ObjectSource.SuspendLayout();
            hikakuPanel.SuspendLayout();
            subBarPanel.SuspendLayout();
            listPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeSplit)).BeginInit();
            this.treeSplit.Panel1.SuspendLayout();
            this.treeSplit.Panel2.SuspendLayout();
            this.treeSplit.SuspendLayout();
            this.sideBarPanel.SuspendLayout();
            NaviPanelVisible.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Location = new System.Drawing.Point(536, 226);
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DockPanelCondition
            // 
            this.DockPanelCondition.Location = new System.Drawing.Point(738, 125);
            this.DockPanelCondition.Size = new System.Drawing.Size(188, 100);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.sideBarPanel);
            this.PnlHeader.Controls.Add(this.subBarPanel);
            this.PnlHeader.Controls.Add(this.ObjectSource);
            this.PnlHeader.Controls.Add(this.BarProc);
            this.PnlHeader.Size = new System.Drawing.Size(1167, 42);
            this.PnlHeader.Controls.SetChildIndex(this.BarProc, 0);
            this.PnlHeader.Controls.SetChildIndex(this.ObjectSource, 0);
            this.PnlHeader.Controls.SetChildIndex(this.subBarPanel, 0);
            this.PnlHeader.Controls.SetChildIndex(this.sideBarPanel, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(ProductTab);
            this.TabCntMain.Controls.Add(MaterialTab);
            this.TabCntMain.Controls.Add(InformationTab);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(InformationTab, 0);
            this.TabCntMain.Controls.SetChildIndex(MaterialTab, 0);
            this.TabCntMain.Controls.SetChildIndex(ProductTab, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // DPnlTxMessage
            // 
            this.DPnlTxMessage.Location = new System.Drawing.Point(699, 187);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // BarProc
            // 
            this.BarProc._AllUpOnClosing = false;
            this.BarProc._Hint = AlneNix.MessageTranslator.TransMsg(38037);
            this.BarProc.ClickThrough = false;
            this.BarProc.Dock = System.Windows.Forms.DockStyle.None;
            this.BarProc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                         BtnIrai,
                                         BtnHikaku,
                                         BtnClose,
                                         dousaCombo});
            this.BarProc.Location = new System.Drawing.Point(874, 3);
            this.BarProc.Name = "BarProc";
            this.BarProc.Size = new System.Drawing.Size(112, 25);
            this.BarProc.TabIndex = 24;
            this.BarProc.Text = "ttStrp2";
            // 
            // BtnIrai
            // 
            BtnIrai._WriteSelectedRows = true;
            this.BtnIrai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnIrai.Image = ((System.Drawing.Image)(resources.GetObject("BtnIrai.Image")));
            this.BtnIrai.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnIrai.Name = "BtnIrai";
            BtnIrai.Size = new System.Drawing.Size(59, 22);
            BtnIrai.Text = MessageTranslator.TransMsg(20690);
            BtnIrai.ToolTipText = MessageTranslator.TransMsg(34106);
            BtnIrai.Visible = false;
            BtnIrai.Click += new System.EventHandler(this.OnToggleMultiSelectClick);
            // 
            // BtnHikaku
            // 
            BtnHikaku._WriteSelectedRows = true;
            this.BtnHikaku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHikaku.Image = ((System.Drawing.Image)(resources.GetObject("BtnHikaku.Image")));
            this.BtnHikaku.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnHikaku.Name = "BtnHikaku";
            BtnHikaku.Size = new System.Drawing.Size(35, 22);
            BtnHikaku.Text = MessageTranslator.TransMsg(29062);
            BtnHikaku.ToolTipText = MessageTranslator.TransMsg(38038);
            BtnHikaku.Visible = false;
            BtnHikaku.Click += new System.EventHandler(this.OnToggleSearchClick);
            // 
            // BtnClose
            // 
            BtnClose._WriteSelectedRows = true;
            this.BtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
            this.BtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new System.Drawing.Size(46, 22);
            BtnClose.Text = MessageTranslator.TransMsg(536);
            BtnClose.ToolTipText = MessageTranslator.TransMsg(32845);
            BtnClose.Visible = false;
            BtnClose.Click += new System.EventHandler(this.CancelOrders);
            // 
            // dousaCombo
            // 
            this.dousaCombo.Items.AddRange(new object[] {
                                     MessageTranslator.TransMsg(30782),
                                     MessageTranslator.TransMsg(30783),
                                     MessageTranslator.TransMsg(20100)});
            this.dousaCombo.Name = "CbxHand";
            this.dousaCombo.Size = new System.Drawing.Size(75, 25);
            this.dousaCombo.Text = MessageTranslator.TransMsg(30782);
            this.dousaCombo.SelectedIndexChanged += new System.EventHandler(this.ShowOrderModeMessage);
            // 
            // volumeColumn
            // 
            this.volumeColumn.HeaderText = MessageTranslator.TransMsg(157);
            this.volumeColumn.Name = "Column1";
            // 
            // priceColumn
            // 
            this.priceColumn.HeaderText = MessageTranslator.TransMsg(5216);
            this.priceColumn.Name = "Column2";
            // 
            // TabProd
            // 
            ProductTab.Controls.Add(this.ProductPanel);
            ProductTab.Location = new System.Drawing.Point(4, 22);
            ProductTab.Name = "TabProd";
            ProductTab.Padding = new System.Windows.Forms.Padding(3);
            ProductTab.Size = new System.Drawing.Size(156, 104);
            ProductTab.TabIndex = 2;
            ProductTab.Text = "TabProd";
            ProductTab.UseVisualStyleBackColor = true;
            // 
            // PnlBaseProd
            // 
            this.ProductPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProductPanel.Location = new System.Drawing.Point(3, 3);
            this.ProductPanel.Name = "PnlBaseProd";
            this.ProductPanel.Size = new System.Drawing.Size(150, 98);
            this.ProductPanel.SplitterDistance = 70;
            this.ProductPanel.TabIndex = 0;
            // 
            // TabMate
            // 
            MaterialTab.Controls.Add(this.MaterialPanel);
            MaterialTab.Location = new System.Drawing.Point(4, 22);
            MaterialTab.Name = "TabMate";
            MaterialTab.Padding = new System.Windows.Forms.Padding(3);
            MaterialTab.Size = new System.Drawing.Size(156, 104);
            MaterialTab.TabIndex = 3;
            MaterialTab.Text = "TabMate";
            MaterialTab.UseVisualStyleBackColor = true;
            // 
            // PnlBaseMate
            // 
            this.MaterialPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MaterialPanel.Location = new System.Drawing.Point(3, 3);
            this.MaterialPanel.Name = "PnlBaseMate";
            this.MaterialPanel.Size = new System.Drawing.Size(150, 98);
            this.MaterialPanel.SplitterDistance = 70;
            this.MaterialPanel.TabIndex = 0;
            // 
            // TabInfo
            // 
            InformationTab.Controls.Add(this.InformationPanel);
            InformationTab.Location = new System.Drawing.Point(4, 22);
            InformationTab.Name = "TabInfo";
            InformationTab.Padding = new System.Windows.Forms.Padding(3);
            InformationTab.Size = new System.Drawing.Size(156, 104);
            InformationTab.TabIndex = 4;
            InformationTab.Text = "TabInfo";
            InformationTab.UseVisualStyleBackColor = true;
            // 
            // PnlBaseInfo
            // 
            this.InformationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InformationPanel.Location = new System.Drawing.Point(3, 3);
            this.InformationPanel.Name = "PnlBaseInfo";
            this.InformationPanel.Size = new System.Drawing.Size(150, 98);
            this.InformationPanel.SplitterDistance = 70;
            this.InformationPanel.TabIndex = 0;
            // 
            // label9
            // 
            titleLabel.Location = new System.Drawing.Point(24, 60);
            titleLabel.Name = "label9";
            titleLabel.Size = new System.Drawing.Size(342, 35);
            titleLabel.TabIndex = 1;
            // 
            // label10
            // 
            subtitleLabel.Location = new System.Drawing.Point(23, 60);
            subtitleLabel.Name = "label10";
            subtitleLabel.Size = new System.Drawing.Size(342, 53);
            subtitleLabel.TabIndex = 1;
            // 
            // cBxClose
            // 
            this.dataNaviMain._PropertyName = "";
            this.dataNaviMain._Text = MessageTranslator.TransMsg(30784);
            this.dataNaviMain._UseSSBinding = false;
            this.dataNaviMain.AutoSize = true;
            this.dataNaviMain.Location = new System.Drawing.Point(35, 78);
            this.dataNaviMain.Name = "cBxClose";
            this.dataNaviMain.Size = new System.Drawing.Size(280, 16);
            this.dataNaviMain.TabIndex = 5;
            this.dataNaviMain.Text = MessageTranslator.TransMsg(30784);
            this.dataNaviMain.UseVisualStyleBackColor = true;
            // 
            // CBxTeisei
            // 
            this.dataNaviSub._PropertyName = "";
            this.dataNaviSub._Text = MessageTranslator.TransMsg(30785);
            this.dataNaviSub._UseSSBinding = false;
            this.dataNaviSub.AutoSize = true;
            this.dataNaviSub.Location = new System.Drawing.Point(35, 60);
            this.dataNaviSub.Name = "CBxTeisei";
            this.dataNaviSub.Size = new System.Drawing.Size(220, 16);
            this.dataNaviSub.TabIndex = 4;
            this.dataNaviSub.Text = MessageTranslator.TransMsg(30785);
            this.dataNaviSub.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            noteLabel.Location = new System.Drawing.Point(22, 100);
            noteLabel.Name = "label11";
            noteLabel.Size = new System.Drawing.Size(342, 105);
            noteLabel.TabIndex = 3;
            // 
            // BarSelect
            // 
            this.ObjectSource._AllUpOnClosing = false;
            this.ObjectSource.ClickThrough = false;
            this.ObjectSource.Dock = System.Windows.Forms.DockStyle.None;
            this.ObjectSource.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                    NotShippedCheck,
                                    PartlyShippedCheck,
                                    FullyShippedCheck,
                                    menuSeparator,
                                    UnprocessedCheck,
                                    ProcessedCheck});
            this.ObjectSource.Location = new System.Drawing.Point(654, 3);
            this.ObjectSource.Name = "BarSelect";
            this.ObjectSource.Size = new System.Drawing.Size(229, 25);
            this.ObjectSource.TabIndex = 19;
            this.ObjectSource.Text = "tBar1";
            // 
            // BtnMityakusyu
            // 
            NotShippedCheck._WriteSelectedRows = true;
            this.NotShippedCheck.CheckOnClick = true;
            this.NotShippedCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.NotShippedCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.NotShippedCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnMityakusyu.Image")));
            this.NotShippedCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            NotShippedCheck.Name = "BtnMityakusyu";
            NotShippedCheck.Size = new System.Drawing.Size(47, 22);
            NotShippedCheck.Text = MessageTranslator.TransMsg(30870);
            NotShippedCheck.ToolTipText = MessageTranslator.TransMsg(36750);
            this.NotShippedCheck.Click += new System.EventHandler(this.subMentBtn_Click);
            // 
            // BtnBun
            // 
            PartlyShippedCheck._WriteSelectedRows = true;
            this.PartlyShippedCheck.CheckOnClick = true;
            this.PartlyShippedCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.PartlyShippedCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.PartlyShippedCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnBun.Image")));
            this.PartlyShippedCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            PartlyShippedCheck.Name = "BtnBun";
            PartlyShippedCheck.Size = new System.Drawing.Size(35, 22);
            PartlyShippedCheck.Text = MessageTranslator.TransMsg(30868);
            PartlyShippedCheck.ToolTipText = MessageTranslator.TransMsg(36751);
            this.PartlyShippedCheck.Click += new System.EventHandler(this.subMentBtn_Click);
            // 
            // BtnKanryou
            // 
            FullyShippedCheck._WriteSelectedRows = true;
            this.FullyShippedCheck.CheckOnClick = true;
            this.FullyShippedCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FullyShippedCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.FullyShippedCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnKanryou.Image")));
            this.FullyShippedCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            FullyShippedCheck.Name = "BtnKanryou";
            FullyShippedCheck.Size = new System.Drawing.Size(35, 22);
            FullyShippedCheck.Text = MessageTranslator.TransMsg(408);
            FullyShippedCheck.ToolTipText = MessageTranslator.TransMsg(36752);
            this.FullyShippedCheck.Click += new System.EventHandler(this.subMentBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.menuSeparator.Name = "toolStripSeparator1";
            this.menuSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnMae
            // 
            UnprocessedCheck._WriteSelectedRows = true;
            UnprocessedCheck.AccessibleName = "ab";
            this.UnprocessedCheck.CheckOnClick = true;
            this.UnprocessedCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.UnprocessedCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.UnprocessedCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnMae.Image")));
            this.UnprocessedCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            UnprocessedCheck.Name = "BtnMae";
            UnprocessedCheck.Size = new System.Drawing.Size(47, 22);
            UnprocessedCheck.Text = MessageTranslator.TransMsg(30786);
            UnprocessedCheck.ToolTipText = MessageTranslator.TransMsg(30787);
            this.UnprocessedCheck.Click += new System.EventHandler(this.subMentBtn_Click);
            // 
            // BtnAto
            // 
            ProcessedCheck._WriteSelectedRows = true;
            ProcessedCheck.AccessibleName = "ab";
            this.ProcessedCheck.CheckOnClick = true;
            this.ProcessedCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ProcessedCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.ProcessedCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnAto.Image")));
            this.ProcessedCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            ProcessedCheck.Name = "BtnAto";
            ProcessedCheck.Size = new System.Drawing.Size(47, 22);
            ProcessedCheck.Text = MessageTranslator.TransMsg(30788);
            ProcessedCheck.ToolTipText = MessageTranslator.TransMsg(30787);
            this.ProcessedCheck.Click += new System.EventHandler(this.subMentBtn_Click);
            // 
            // label13
            // 
            this.hintLabel.AutoSize = true;
            this.hintLabel.Location = new System.Drawing.Point(21, 79);
            this.hintLabel.Name = "label13";
            this.hintLabel.Size = new System.Drawing.Size(168, 12);
            this.hintLabel.TabIndex = 6;
            // 
            // label12
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(21, 50);
            this.statusLabel.Name = "label12";
            this.statusLabel.Size = new System.Drawing.Size(191, 12);
            this.statusLabel.TabIndex = 5;
            // 
            // BtnPrintKousinn
            // 
            this.sortButton.Location = new System.Drawing.Point(236, 45);
            sortButton.Name = "BtnPrintKousinn";
            this.sortButton.Size = new System.Drawing.Size(115, 23);
            this.sortButton.TabIndex = 1;
            this.sortButton.Text = MessageTranslator.TransMsg(1936);
            this.Hint00.SetToolTip(this.sortButton, MessageTranslator.TransMsg(30789));
            this.sortButton.UseVisualStyleBackColor = true;
            // 
            // BtnInsatu
            // 
            this.resetButton.Location = new System.Drawing.Point(236, 77);
            resetButton.Name = "BtnInsatu";
            this.resetButton.Size = new System.Drawing.Size(51, 23);
            this.resetButton.TabIndex = 3;
            this.resetButton.Text = MessageTranslator.TransMsg(1936);
            this.resetButton.UseVisualStyleBackColor = true;
            // 
            // BtnKousin
            // 
            this.filterButton.Location = new System.Drawing.Point(293, 77);
            filterButton.Name = "BtnKousin";
            this.filterButton.Size = new System.Drawing.Size(58, 23);
            this.filterButton.TabIndex = 4;
            this.filterButton.Text = MessageTranslator.TransMsg(30790);
            this.filterButton.UseVisualStyleBackColor = true;
            // 
            // PnlIrai
            // 
            this.hikakuPanel._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.hikakuPanel._BtnDoText = MessageTranslator.TransMsg(3852);
            this.hikakuPanel._CanClose = true;
            this.hikakuPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.hikakuPanel._HeaderText = MessageTranslator.TransMsg(20778);
            this.hikakuPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hikakuPanel.Controls.Add(this.dataNaviExtra);
            this.hikakuPanel.Controls.Add(summaryLabel);
            this.hikakuPanel.Controls.Add(this.multiSelectButton);
            this.hikakuPanel.Location = new System.Drawing.Point(105, 66);
            this.hikakuPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.hikakuPanel.Name = "PnlIrai";
            this.hikakuPanel.OriginalHeight = 0;
            this.hikakuPanel.OriginalWidth = 0;
            this.hikakuPanel.Size = new System.Drawing.Size(400, 170);
            this.hikakuPanel.TabIndex = 41;
            this.hikakuPanel.Visible = false;
            this.hikakuPanel.VisibleChanged += new System.EventHandler(this.OnMultiSelectChanged);
            // 
            // Mitumorichuchk
            // 
            this.dataNaviExtra._PropertyName = "";
            this.dataNaviExtra._Text = MessageTranslator.TransMsg(46645);
            this.dataNaviExtra._UseSSBinding = false;
            this.dataNaviExtra.AutoSize = true;
            this.dataNaviExtra.Location = new System.Drawing.Point(30, 130);
            this.dataNaviExtra.Name = "Mitumorichuchk";
            this.dataNaviExtra.Size = new System.Drawing.Size(282, 16);
            this.dataNaviExtra.TabIndex = 4;
            this.dataNaviExtra.Text = MessageTranslator.TransMsg(46645);
            this.dataNaviExtra.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            summaryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            summaryLabel.Location = new System.Drawing.Point(30, 30);
            summaryLabel.Name = "label14";
            summaryLabel.Size = new System.Drawing.Size(340, 50);
            summaryLabel.TabIndex = 1;
            summaryLabel.Text = "";
            // 
            // BtnMakeIrai
            // 
            multiSelectButton.Location = new System.Drawing.Point(133, 90);
            multiSelectButton.Name = "BtnMakeIrai";
            multiSelectButton.Size = new System.Drawing.Size(75, 23);
            multiSelectButton.TabIndex = 2;
            multiSelectButton.Text = MessageTranslator.TransMsg(3988);
            multiSelectButton.UseVisualStyleBackColor = true;
            multiSelectButton.Click += new System.EventHandler(this.OnBulkAllocateClick);
            // 
            // BarSignal
            // 
            this.subBarPanel._AllUpOnClosing = false;
            this.subBarPanel.ClickThrough = false;
            this.subBarPanel.Dock = System.Windows.Forms.DockStyle.None;
            this.subBarPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                    okButton});
            this.subBarPanel.Location = new System.Drawing.Point(991, 4);
            this.subBarPanel.Name = "BarSignal";
            this.subBarPanel.Size = new System.Drawing.Size(83, 25);
            this.subBarPanel.TabIndex = 24;
            this.subBarPanel.Text = "ttStrp1";
            // 
            // BtnPull
            // 
            okButton._WriteSelectedRows = true;
            this.okButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.okButton.ForeColor = System.Drawing.Color.Maroon;
            this.okButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnPull.Image")));
            this.okButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            okButton.Name = "BtnPull";
            okButton.Size = new System.Drawing.Size(71, 22);
            okButton.Text = MessageTranslator.TransMsg(35424);
            okButton.ToolTipText = MessageTranslator.TransMsg(35425);
            this.okButton.Click += new System.EventHandler(this.OnPullClick);
            // 
            // dPnlHikaku
            // 
            this.listPanel._BtnCancelText = MessageTranslator.TransMsg(30634);
            this.listPanel._BtnDoText = MessageTranslator.TransMsg(3927);
            this.listPanel._CanClose = true;
            this.listPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.listPanel._HeaderText = MessageTranslator.TransMsg(38039);
            this.listPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listPanel.Controls.Add(this.treeSplit);
            this.listPanel.Location = new System.Drawing.Point(436, 422);
            this.listPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.listPanel.Name = "dPnlHikaku";
            this.listPanel.OriginalHeight = 0;
            this.listPanel.OriginalWidth = 0;
            this.listPanel.Size = new System.Drawing.Size(364, 186);
            this.listPanel.TabIndex = 42;
            this.Hint00.SetToolTip(this.listPanel, MessageTranslator.TransMsg(38040));
            this.listPanel.Visible = false;
            this.listPanel.VisibleChanged += new System.EventHandler(this.OnSearchHidden);
            // 
            // SPnlHikaku
            // 
            this.treeSplit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.treeSplit.Location = new System.Drawing.Point(0, 31);
            this.treeSplit.Name = "SPnlHikaku";
            // 
            // SPnlHikaku.Panel1
            // 
            this.treeSplit.Panel1.Controls.Add(this.captionLabel);
            this.treeSplit.Panel1.Controls.Add(this.detailTree);
            // 
            // SPnlHikaku.Panel2
            // 
            this.treeSplit.Panel2.Controls.Add(this.infoLabel);
            this.treeSplit.Panel2.Controls.Add(this.headerTree);
            this.treeSplit.Size = new System.Drawing.Size(362, 153);
            this.treeSplit.SplitterDistance = 181;
            this.treeSplit.TabIndex = 1;
            // 
            // label3
            // 
            this.captionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.captionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.captionLabel.Location = new System.Drawing.Point(0, 0);
            this.captionLabel.Name = "label3";
            this.captionLabel.Size = new System.Drawing.Size(181, 24);
            this.captionLabel.TabIndex = 1;
            this.captionLabel.Text = MessageTranslator.TransMsg(756);
            this.captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TrVwPrts
            // 
            this.detailTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.detailTree.BackColor = System.Drawing.Color.WhiteSmoke;
            this.detailTree.Location = new System.Drawing.Point(0, 24);
            this.detailTree.Name = "TrVwPrts";
            this.detailTree.Size = new System.Drawing.Size(181, 129);
            this.detailTree.TabIndex = 0;
            this.detailTree.Enter += new System.EventHandler(this.SelectDetailMode);
            // 
            // label4
            // 
            this.infoLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoLabel.Location = new System.Drawing.Point(0, 0);
            this.infoLabel.Name = "label4";
            this.infoLabel.Size = new System.Drawing.Size(177, 24);
            this.infoLabel.TabIndex = 2;
            this.infoLabel.Text = MessageTranslator.TransMsg(19252);
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TrVwHiki
            // 
            this.headerTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.headerTree.Location = new System.Drawing.Point(0, 24);
            this.headerTree.Name = "TrVwHiki";
            this.headerTree.Size = new System.Drawing.Size(177, 129);
            this.headerTree.TabIndex = 0;
            this.headerTree.Enter += new System.EventHandler(this.SelectHeaderMode);
            // 
            // MenuReMakeHiki
            // 
            this.kousinnPlanMenu.Name = "MenuReMakeHiki";
            this.kousinnPlanMenu.Size = new System.Drawing.Size(172, 22);
            this.kousinnPlanMenu.Text = MessageTranslator.TransMsg(11691);
            // 
            // tBar1
            // 
            this.sideBarPanel._AllUpOnClosing = false;
            this.sideBarPanel.ClickThrough = false;
            this.sideBarPanel.Dock = System.Windows.Forms.DockStyle.None;
            this.sideBarPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                    this.btnAutoSeiban});
            this.sideBarPanel.Location = new System.Drawing.Point(1075, 4);
            this.sideBarPanel.Name = "tBar1";
            this.sideBarPanel.Size = new System.Drawing.Size(107, 25);
            this.sideBarPanel.TabIndex = 23;
            this.sideBarPanel.Text = "ttStrp1";
            // 
            // maekouteibutton
            // 
            btnAutoSeiban._WriteSelectedRows = true;
            this.btnAutoSeiban.Checked = true;
            this.btnAutoSeiban.CheckOnClick = true;
            this.btnAutoSeiban.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnAutoSeiban.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAutoSeiban.ForeColor = System.Drawing.Color.Black;
            this.btnAutoSeiban.Image = ((System.Drawing.Image)(resources.GetObject("maekouteibutton.Image")));
            this.btnAutoSeiban.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnAutoSeiban.Name = "maekouteibutton";
            btnAutoSeiban.Size = new System.Drawing.Size(95, 22);
            btnAutoSeiban.Text = MessageTranslator.TransMsg(43045);
            btnAutoSeiban.ToolTipText = MessageTranslator.TransMsg(43046);
            // 
            // dPnlMentPln
            // 
            this.NaviPanelVisible._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.NaviPanelVisible._BtnDoText = MessageTranslator.TransMsg(3852);
            this.NaviPanelVisible._CanClose = true;
            this.NaviPanelVisible._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.NaviPanelVisible._HeaderText = MessageTranslator.TransMsg(30730);
            this.NaviPanelVisible.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.NaviPanelVisible.Controls.Add(this.dateLabel);
            this.NaviPanelVisible.Controls.Add(this.quantityTextBox);
            this.NaviPanelVisible.Controls.Add(this.quantityLabel);
            this.NaviPanelVisible.Controls.Add(this.remainLabel);
            this.NaviPanelVisible.Location = new System.Drawing.Point(580, 193);
            this.NaviPanelVisible.MinimumSize = new System.Drawing.Size(100, 28);
            this.NaviPanelVisible.Name = "dPnlMentPln";
            this.NaviPanelVisible.OriginalHeight = 0;
            this.NaviPanelVisible.OriginalWidth = 0;
            this.NaviPanelVisible.Padding = new System.Windows.Forms.Padding(0,4,0,0);
            this.NaviPanelVisible.Size = new System.Drawing.Size(284, 235);
            this.NaviPanelVisible.TabIndex = 100;
            this.NaviPanelVisible.TabStop = true;
            this.NaviPanelVisible.Visible = false;
            // 
            // LblPln
            // 
            this.dateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dateLabel.Location = new System.Drawing.Point(19, 33);
            this.dateLabel.Name = "LblPln";
            this.dateLabel.Size = new System.Drawing.Size(242, 147);
            this.dateLabel.TabIndex = 1;
            this.dateLabel.Text = "LblPln";
            // 
            // EditVol
            // 
            this.quantityTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.quantityTextBox.Location = new System.Drawing.Point(177, 190);
            this.quantityTextBox.Name = "EditVol";
            this.quantityTextBox.Size = new System.Drawing.Size(84, 19);
            this.quantityTextBox.TabIndex = 2;
            this.quantityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.quantityTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleEnterKey);
            // 
            // LblAct
            // 
            this.quantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.quantityLabel.AutoSize = true;
            this.quantityLabel.Location = new System.Drawing.Point(19, 188);
            this.quantityLabel.Name = "LblAct";
            this.quantityLabel.Size = new System.Drawing.Size(86, 12);
            this.quantityLabel.TabIndex = 4;
            this.quantityLabel.Text = MessageTranslator.TransMsg(30754);
            // 
            // LblTJitu
            // 
            this.remainLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.remainLabel.AutoSize = true;
            this.remainLabel.Location = new System.Drawing.Point(19, 205);
            this.remainLabel.Name = "LblTJitu";
            this.remainLabel.Size = new System.Drawing.Size(100, 12);
            this.remainLabel.TabIndex = 3;
            this.remainLabel.Text = MessageTranslator.TransMsg(30755);
            // 
            // PInpt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1443, 614);
            this.Controls.Add(this.NaviPanelVisible);
            this.Controls.Add(this.hikakuPanel);
            this.Controls.Add(this.listPanel);
            this.Name = "PInpt";
            this.Text = "PInpt";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CancelEditOnClose);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.listPanel, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.hikakuPanel, 0);
            this.Controls.SetChildIndex(this.NaviPanelVisible, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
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
            this.BarProc.ResumeLayout(false);
            this.BarProc.PerformLayout();
            ProductTab.ResumeLayout(false);
            MaterialTab.ResumeLayout(false);
            InformationTab.ResumeLayout(false);
            ObjectSource.ResumeLayout(false);
            ObjectSource.PerformLayout();
            hikakuPanel.ResumeLayout(false);
            hikakuPanel.PerformLayout();
            subBarPanel.ResumeLayout(false);
            subBarPanel.PerformLayout();
            listPanel.ResumeLayout(false);
            listPanel.PerformLayout();
            treeSplit.Panel1.ResumeLayout(false);
            treeSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeSplit)).EndInit();
            treeSplit.ResumeLayout(false);
            this.sideBarPanel.ResumeLayout(false);
            this.sideBarPanel.PerformLayout();
            NaviPanelVisible.ResumeLayout(false);
            NaviPanelVisible.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
    }
}
