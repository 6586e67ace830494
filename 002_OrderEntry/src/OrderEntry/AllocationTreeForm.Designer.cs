using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 成番メインウィンドウ
    /// </summary>
    public partial class AllocationTreeForm : DataEntryForm
    {
        #region コンポーネント

        /// <summary>
        /// Builds the layout; layout stays suspended until every child is added, then resumes once
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllocationTreeForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.generalBar = new OrderEntry.StatefulToolStrip();
            this.unsettledFilterButton = new OrderEntry.MacroButton(this.components);
            this.btnMainAction = new OrderEntry.MacroButton(this.components);
            this.modeSelector = new OrderEntry.MacroDropDownButton();
            this.normalSeibanTenkaiItem = new OrderEntry.MacroMenuItem(this.components);
            this.manualSeibanTenkaiItem = new OrderEntry.MacroMenuItem(this.components);
            this.noHikiateSeibanTenkaiItem = new OrderEntry.MacroMenuItem(this.components);
            this.btnSubAction = new OrderEntry.MacroButton(this.components);
            this.btnClearFilter = new OrderEntry.MacroButton(this.components);
            this.btnHistory = new OrderEntry.MacroButton(this.components);
            this.settledFilterButton = new OrderEntry.MacroButton(this.components);
            this.unallocatedFilterButton = new OrderEntry.MacroButton(this.components);
            this.btnPrint = new OrderEntry.MacroButton(this.components);
            this.btnLinkAdd = new OrderEntry.MacroButton(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.receButton = new OrderEntry.MacroButton(this.components);
            this.compareButton = new OrderEntry.MacroButton(this.components);
            this.modeMenu = new OrderEntry.MacroDropDownButton();
            this.autoSeibanItem = new OrderEntry.MacroMenuItem(this.components);
            this.autoAutoSeibanItem = new OrderEntry.MacroMenuItem(this.components);
            this.noHikiMakeItem = new OrderEntry.MacroMenuItem(this.components);
            this.hikiateAutoItem = new OrderEntry.MacroMenuItem(this.components);
            this.chkHikiateOnly = new OrderEntry.MacroMenuItem(this.components);
            this.linkSTabPage = new System.Windows.Forms.TabPage();
            this.seibanPanel = new OrderEntry.SplitPanelControl();
            this.actionPanel = new OrderEntry.TransactionPanel();
            this.outerSplit = new System.Windows.Forms.SplitContainer();
            this.hikiateTree = new System.Windows.Forms.TreeView();
            this.innerSplit = new System.Windows.Forms.SplitContainer();
            this.targetGrid = new OrderEntry.EnhancedGrid();
            this.linkSearchPanel = new OrderEntry.TransactionPanel();
            this.compareSplit = new System.Windows.Forms.SplitContainer();
            this.oldHeaderPanel = new System.Windows.Forms.Panel();
            this.setMainSeibanButton = new OrderEntry.MacroButton2();
            this.leftNumberBox = new OrderEntry.TTextBox();
            this.leftSeibanBox = new OrderEntry.TTextBox();
            this.oldLabel = new System.Windows.Forms.Label();
            this.leftTree = new System.Windows.Forms.TreeView();
            this.newHeaderPanel = new System.Windows.Forms.Panel();
            this.newButton = new OrderEntry.MacroButton2();
            this.mainBedaBox = new OrderEntry.TTextBox();
            this.mainSeibanBox = new OrderEntry.TTextBox();
            this.newLabel = new System.Windows.Forms.Label();
            this.mainTree = new System.Windows.Forms.TreeView();
            this.siboriPanel = new OrderEntry.TransactionPanel();
            this.allocationTree = new OrderEntry.MacroTreeView();
            this.MenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteNodeItem = new OrderEntry.MacroMenuItem(this.components);
            this.releaseNodeItem = new OrderEntry.MacroMenuItem(this.components);
            this.hikiateNodeItem = new OrderEntry.MacroMenuItem(this.components);
            this.treeProjectBar = new OrderEntry.StatefulToolStrip();
            this.chkExpandTree = new OrderEntry.MacroButton(this.components);
            this.BarTreeHeader = new OrderEntry.StatefulToolStrip();
            this.BtnTreeTenkai = new OrderEntry.MacroButton(this.components);
            this.EditTreeSeib = new OrderEntry.TToolStripTextBox();
            this.EditTreeBEda = new OrderEntry.TToolStripTextBox();
            this.masterMenu = new OrderEntry.MacroDropDownButton();
            this.tankaItem = new OrderEntry.MacroMenuItem(this.components);
            this.jikaItem = new OrderEntry.MacroMenuItem(this.components);
            this.itemMasterItem = new OrderEntry.MacroMenuItem(this.components);
            this.BtnTreeOpen = new OrderEntry.MacroButton(this.components);
            this.printTreeItem = new OrderEntry.MacroMenuItem(this.components);
            this.linkPTabPage = new System.Windows.Forms.TabPage();
            this.linkPanel = new OrderEntry.SplitPanelControl();
            this.mainButtonPanel = new OrderEntry.TransactionPanel();
            this.detailGrid = new OrderEntry.EnhancedGrid();
            this.seibChangeItem = new OrderEntry.MacroMenuItem(this.components);
            this.dPnlChangeSeib = new OrderEntry.TransactionPanel();
            this.GridChgSeib = new OrderEntry.EnhancedGrid();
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
            this.generalBar.SuspendLayout();
            this.linkSTabPage.SuspendLayout();
            this.actionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outerSplit)).BeginInit();
            this.outerSplit.Panel1.SuspendLayout();
            this.outerSplit.Panel2.SuspendLayout();
            this.outerSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.innerSplit)).BeginInit();
            this.innerSplit.Panel2.SuspendLayout();
            this.innerSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.targetGrid)).BeginInit();
            this.linkSearchPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compareSplit)).BeginInit();
            this.compareSplit.Panel1.SuspendLayout();
            this.compareSplit.Panel2.SuspendLayout();
            this.compareSplit.SuspendLayout();
            this.oldHeaderPanel.SuspendLayout();
            this.newHeaderPanel.SuspendLayout();
            this.MenuTree.SuspendLayout();
            this.treeProjectBar.SuspendLayout();
            this.BarTreeHeader.SuspendLayout();
            this.linkPTabPage.SuspendLayout();
            this.mainButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailGrid)).BeginInit();
            this.dPnlChangeSeib.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridChgSeib)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // BasePnlLeft
            // 
            this.BasePnlLeft.Controls.Add(this.allocationTree);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.treeProjectBar);
            this.PnlHeader.Controls.Add(this.generalBar);
            this.PnlHeader.Size = new System.Drawing.Size(1297, 38);
            this.PnlHeader.Controls.SetChildIndex(this.generalBar, 0);
            this.PnlHeader.Controls.SetChildIndex(this.treeProjectBar, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.linkPTabPage);
            this.TabCntMain.Controls.Add(this.linkSTabPage);
            this.TabCntMain.Controls.SetChildIndex(this.linkSTabPage, 0);
            this.TabCntMain.Controls.SetChildIndex(this.linkPTabPage, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Location = new System.Drawing.Point(730, 333);
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnl10Key
            // 
            this.DPnl10Key.Location = new System.Drawing.Point(767, 291);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Location = new System.Drawing.Point(681, 376);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // generalBar
            // 
            this.generalBar._AllUpOnClosing = false;
            this.generalBar.ClickThrough = false;
            this.generalBar.Dock = System.Windows.Forms.DockStyle.None;
            this.generalBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.unsettledFilterButton,
            this.btnMainAction,
            this.modeSelector,
            this.btnSubAction,
            this.btnClearFilter,
            this.btnHistory,
            this.settledFilterButton,
            this.unallocatedFilterButton,
            this.btnPrint,
            this.btnLinkAdd,
            this.toolStripSeparator1,
            this.receButton,
            this.compareButton,
            this.modeMenu});
            this.generalBar.Location = new System.Drawing.Point(525, 7);
            this.generalBar.Name = "BarSeiban";
            this.generalBar.Size = new System.Drawing.Size(792, 25);
            this.generalBar.TabIndex = 22;
            this.generalBar.Text = "BarSeiban";
            // 
            // unsettledFilterButton
            // 
            this.unsettledFilterButton._WriteSelectedRows = false;
            this.unsettledFilterButton.AccessibleName = "ST";
            this.unsettledFilterButton.CheckOnClick = true;
            this.unsettledFilterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.unsettledFilterButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.unsettledFilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unsettledFilterButton.Name = "BtnMitenkai";
            this.unsettledFilterButton.Size = new System.Drawing.Size(47, 22);
            this.unsettledFilterButton.Text = global::AlneNix.MessageTranslator.TransMsg(32867);
            this.unsettledFilterButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(32868);
            this.unsettledFilterButton.Click += new System.EventHandler(this.OnFilterButtonClicked);
            // 
            // btnMainAction
            // 
            this.btnMainAction._WriteSelectedRows = true;
            this.btnMainAction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMainAction.ForeColor = System.Drawing.Color.Maroon;
            this.btnMainAction.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeibTenkai.Image")));
            this.btnMainAction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMainAction.Name = "BtnSeibTenkai";
            this.btnMainAction.Size = new System.Drawing.Size(59, 22);
            this.btnMainAction.Text = global::AlneNix.MessageTranslator.TransMsg(2276);
            this.btnMainAction.Click += new System.EventHandler(this.RunSeibanTenkai);
            // 
            // modeSelector
            // 
            this.modeSelector.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.modeSelector.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normalSeibanTenkaiItem,
            this.manualSeibanTenkaiItem,
            this.noHikiateSeibanTenkaiItem});
            this.modeSelector.ForeColor = System.Drawing.SystemColors.ControlText;
            this.modeSelector.Image = ((System.Drawing.Image)(resources.GetObject("DDbtnSeibTenkai.Image")));
            this.modeSelector.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.modeSelector.Name = "DDbtnSeibTenkai";
            this.modeSelector.Size = new System.Drawing.Size(93, 22);
            this.modeSelector.Text = global::AlneNix.MessageTranslator.TransMsg(40320);
            this.modeSelector.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(43357);
            // 
            // normalSeibanTenkaiItem
            // 
            this.normalSeibanTenkaiItem.CheckOnClick = true;
            this.normalSeibanTenkaiItem.Name = "TenkaiNomal";
            this.normalSeibanTenkaiItem.Size = new System.Drawing.Size(179, 22);
            this.normalSeibanTenkaiItem.Text = global::AlneNix.MessageTranslator.TransMsg(43358);
            this.normalSeibanTenkaiItem.Click += new System.EventHandler(this.OnSeibanTenkaiItemClick);
            // 
            // manualSeibanTenkaiItem
            // 
            this.manualSeibanTenkaiItem.Name = "TenkaiManuhiki";
            this.manualSeibanTenkaiItem.Size = new System.Drawing.Size(179, 22);
            this.manualSeibanTenkaiItem.Text = global::AlneNix.MessageTranslator.TransMsg(43359);
            this.manualSeibanTenkaiItem.Click += new System.EventHandler(this.OnSeibanTenkaiItemClick);
            // 
            // noHikiateSeibanTenkaiItem
            // 
            this.noHikiateSeibanTenkaiItem.Name = "TenkaiNohiki";
            this.noHikiateSeibanTenkaiItem.Size = new System.Drawing.Size(179, 22);
            this.noHikiateSeibanTenkaiItem.Text = global::AlneNix.MessageTranslator.TransMsg(43360);
            this.noHikiateSeibanTenkaiItem.Click += new System.EventHandler(this.OnSeibanTenkaiItemClick);
            // 
            // btnSubAction
            // 
            this.btnSubAction._WriteSelectedRows = true;
            this.btnSubAction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSubAction.ForeColor = System.Drawing.Color.Maroon;
            this.btnSubAction.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeibHikiate.Image")));
            this.btnSubAction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSubAction.Name = "BtnSeibHikiate";
            this.btnSubAction.Size = new System.Drawing.Size(44, 22);
            this.btnSubAction.Text = global::AlneNix.MessageTranslator.TransMsg(33412);
            this.btnSubAction.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(33520);
            this.btnSubAction.Click += new System.EventHandler(this.HikiateSelectedSlips);
            // 
            // btnClearFilter
            // 
            this.btnClearFilter._WriteSelectedRows = true;
            this.btnClearFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClearFilter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("BtnKaijyo.Image")));
            this.btnClearFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClearFilter.Name = "BtnKaijyo";
            this.btnClearFilter.Size = new System.Drawing.Size(35, 22);
            this.btnClearFilter.Text = global::AlneNix.MessageTranslator.TransMsg(3404);
            this.btnClearFilter.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(34522);
            this.btnClearFilter.Click += new System.EventHandler(this.ReleaseSelectedHikiate);
            // 
            // btnHistory
            // 
            this.btnHistory._WriteSelectedRows = false;
            this.btnHistory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnHistory.Image = ((System.Drawing.Image)(resources.GetObject("SeibBunkatuToolButton.Image")));
            this.btnHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHistory.Name = "SeibBunkatuToolButton";
            this.btnHistory.Size = new System.Drawing.Size(35, 22);
            this.btnHistory.Text = global::AlneNix.MessageTranslator.TransMsg(41043);
            this.btnHistory.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(42279);
            this.btnHistory.Click += new System.EventHandler(this.LoadSeibanRows);
            // 
            // settledFilterButton
            // 
            this.settledFilterButton._WriteSelectedRows = false;
            this.settledFilterButton.AccessibleName = "ST";
            this.settledFilterButton.CheckOnClick = true;
            this.settledFilterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.settledFilterButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.settledFilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.settledFilterButton.Name = "BtnSumi";
            this.settledFilterButton.Size = new System.Drawing.Size(58, 22);
            this.settledFilterButton.Text = global::AlneNix.MessageTranslator.TransMsg(33516);
            this.settledFilterButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(33517);
            this.settledFilterButton.Click += new System.EventHandler(this.OnFilterButtonClicked);
            // 
            // unallocatedFilterButton
            // 
            this.unallocatedFilterButton._WriteSelectedRows = false;
            this.unallocatedFilterButton.AccessibleName = "ST";
            this.unallocatedFilterButton.CheckOnClick = true;
            this.unallocatedFilterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.unallocatedFilterButton.ForeColor = System.Drawing.Color.MediumBlue;
            this.unallocatedFilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unallocatedFilterButton.Name = "BtnMihikiate";
            this.unallocatedFilterButton.Size = new System.Drawing.Size(71, 22);
            this.unallocatedFilterButton.Text = global::AlneNix.MessageTranslator.TransMsg(46241);
            this.unallocatedFilterButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(46242);
            this.unallocatedFilterButton.Click += new System.EventHandler(this.OnFilterButtonClicked);
            // 
            // btnPrint
            // 
            this.btnPrint._WriteSelectedRows = true;
            this.btnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPrint.ForeColor = System.Drawing.Color.Maroon;
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("BtnGenk.Image")));
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "BtnGenk";
            this.btnPrint.Size = new System.Drawing.Size(89, 22);
            this.btnPrint.Text = global::AlneNix.MessageTranslator.TransMsg(33518);
            this.btnPrint.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(33836);
            this.btnPrint.Click += new System.EventHandler(this.ReserveSelectedSeiban);
            // 
            // btnLinkAdd
            // 
            this.btnLinkAdd._WriteSelectedRows = true;
            this.btnLinkAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnLinkAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnLinkAdd.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeibDel.Image")));
            this.btnLinkAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLinkAdd.Name = "BtnSeibDel";
            this.btnLinkAdd.Size = new System.Drawing.Size(35, 22);
            this.btnLinkAdd.Text = global::AlneNix.MessageTranslator.TransMsg(3772);
            this.btnLinkAdd.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(35541);
            this.btnLinkAdd.Click += new System.EventHandler(this.DeleteSeibanRecords);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // receButton
            // 
            this.receButton._WriteSelectedRows = false;
            this.receButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.receButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.receButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnRece.Image")));
            this.receButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.receButton.Name = "BtnRece";
            this.receButton.Size = new System.Drawing.Size(80, 22);
            this.receButton.Text = global::AlneNix.MessageTranslator.TransMsg(38769);
            this.receButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(38770);
            this.receButton.Click += new System.EventHandler(this.ToggleSiboriPanel);
            // 
            // compareButton
            // 
            this.compareButton._WriteSelectedRows = false;
            this.compareButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.compareButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.compareButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnHikaku.Image")));
            this.compareButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.compareButton.Name = "BtnHikaku";
            this.compareButton.Size = new System.Drawing.Size(35, 22);
            this.compareButton.Text = global::AlneNix.MessageTranslator.TransMsg(29062);
            this.compareButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(38064);
            this.compareButton.Click += new System.EventHandler(this.ResetSearchFields);
            // 
            // modeMenu
            // 
            this.modeMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.modeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoSeibanItem,
            this.autoAutoSeibanItem,
            this.noHikiMakeItem,
            this.hikiateAutoItem,
            this.chkHikiateOnly});
            this.modeMenu.Image = ((System.Drawing.Image)(resources.GetObject("DDBtnAutoMode.Image")));
            this.modeMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.modeMenu.Name = "DDBtnAutoMode";
            this.modeMenu.Size = new System.Drawing.Size(93, 22);
            this.modeMenu.Text = global::AlneNix.MessageTranslator.TransMsg(37845);
            this.modeMenu.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(38741);
            // 
            // autoSeibanItem
            // 
            this.autoSeibanItem.CheckOnClick = true;
            this.autoSeibanItem.Name = "DDBtnSeibMakeMode";
            this.autoSeibanItem.Size = new System.Drawing.Size(202, 22);
            this.autoSeibanItem.Text = global::AlneNix.MessageTranslator.TransMsg(36243);
            this.autoSeibanItem.Click += new System.EventHandler(this.OnModeMenuItemClick);
            // 
            // autoAutoSeibanItem
            // 
            this.autoAutoSeibanItem.CheckOnClick = true;
            this.autoAutoSeibanItem.Name = "DDBtnSeibMakeAutoMode";
            this.autoAutoSeibanItem.Size = new System.Drawing.Size(202, 22);
            this.autoAutoSeibanItem.Text = global::AlneNix.MessageTranslator.TransMsg(46226);
            this.autoAutoSeibanItem.Click += new System.EventHandler(this.OnModeMenuItemClick);
            // 
            // noHikiMakeItem
            // 
            this.noHikiMakeItem.Name = "DDBtnNoHikiMakeSeibanMode";
            this.noHikiMakeItem.Size = new System.Drawing.Size(202, 22);
            this.noHikiMakeItem.Text = global::AlneNix.MessageTranslator.TransMsg(37848);
            this.noHikiMakeItem.Click += new System.EventHandler(this.OnModeMenuItemClick);
            // 
            // hikiateAutoItem
            // 
            this.hikiateAutoItem.CheckOnClick = true;
            this.hikiateAutoItem.Name = "DDBtnAutoHikiateMode";
            this.hikiateAutoItem.Size = new System.Drawing.Size(202, 22);
            this.hikiateAutoItem.Text = global::AlneNix.MessageTranslator.TransMsg(37849);
            this.hikiateAutoItem.Click += new System.EventHandler(this.OnModeMenuItemClick);
            // 
            // chkHikiateOnly
            // 
            this.chkHikiateOnly.CheckOnClick = true;
            this.chkHikiateOnly.Name = "DDBtnManualHikiateMode";
            this.chkHikiateOnly.Size = new System.Drawing.Size(202, 22);
            this.chkHikiateOnly.Text = global::AlneNix.MessageTranslator.TransMsg(37850);
            this.chkHikiateOnly.Click += new System.EventHandler(this.OnModeMenuItemClick);
            // 
            // linkSTabPage
            // 
            this.linkSTabPage.Controls.Add(this.seibanPanel);
            this.linkSTabPage.Location = new System.Drawing.Point(4, 22);
            this.linkSTabPage.Name = "TabLnkS";
            this.linkSTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.linkSTabPage.Size = new System.Drawing.Size(156, 104);
            this.linkSTabPage.TabIndex = 2;
            this.linkSTabPage.Text = global::AlneNix.MessageTranslator.TransMsg(8263);
            this.linkSTabPage.UseVisualStyleBackColor = true;
            // 
            // seibanPanel
            // 
            this.seibanPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.seibanPanel.Location = new System.Drawing.Point(3, 3);
            this.seibanPanel.Name = "PnlBaseLnkS";
            // 
            // seibanPanel.Panel2
            // 
            this.seibanPanel.Size = new System.Drawing.Size(150, 98);
            this.seibanPanel.SplitterDistance = 47;
            this.seibanPanel.TabIndex = 28;
            // 
            // actionPanel
            // 
            this.actionPanel._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(3770);
            this.actionPanel._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(3988);
            this.actionPanel._CanClose = true;
            this.actionPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.actionPanel._HeaderText = global::AlneNix.MessageTranslator.TransMsg(37950);
            this.actionPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.actionPanel.Controls.Add(this.outerSplit);
            this.actionPanel.Location = new System.Drawing.Point(499, 438);
            this.actionPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.actionPanel.Name = "PnlHikiate";
            this.actionPanel.OriginalHeight = 0;
            this.actionPanel.Size = new System.Drawing.Size(394, 202);
            this.actionPanel.TabIndex = 42;
            this.actionPanel.Visible = false;
            // 
            // outerSplit
            // 
            this.outerSplit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.outerSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.outerSplit.Location = new System.Drawing.Point(0, 26);
            this.outerSplit.Name = "PnlHikiateBase";
            // 
            // outerSplit.Panel1
            // 
            this.outerSplit.Panel1.Controls.Add(this.hikiateTree);
            // 
            // outerSplit.Panel2
            // 
            this.outerSplit.Panel2.Controls.Add(this.innerSplit);
            this.outerSplit.Size = new System.Drawing.Size(392, 174);
            this.outerSplit.SplitterDistance = 174;
            this.outerSplit.TabIndex = 1;
            // 
            // hikiateTree
            // 
            this.hikiateTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hikiateTree.Location = new System.Drawing.Point(0, 0);
            this.hikiateTree.Name = "TrVwHikiate";
            this.hikiateTree.Size = new System.Drawing.Size(174, 174);
            this.hikiateTree.TabIndex = 0;
            // 
            // innerSplit
            // 
            this.innerSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.innerSplit.Location = new System.Drawing.Point(0, 0);
            this.innerSplit.Name = "PnlHikiateGrid";
            // 
            // innerSplit.Panel2
            // 
            this.innerSplit.Panel2.Controls.Add(this.targetGrid);
            this.innerSplit.Size = new System.Drawing.Size(214, 174);
            this.innerSplit.SplitterDistance = 101;
            this.innerSplit.TabIndex = 0;
            // 
            // targetGrid
            // 
            this.targetGrid.AllowUserToAddRows = false;
            this.targetGrid.AllowUserToOrderColumns = true;
            this.targetGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.targetGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.targetGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.targetGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.targetGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.targetGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.targetGrid.EnableHeadersVisualStyles = false;
            this.targetGrid.Location = new System.Drawing.Point(0, 0);
            this.targetGrid.MultiSelect = false;
            this.targetGrid.Name = "GridTaishou";
            this.targetGrid.RowHeadersWidth = 21;
            this.targetGrid.RowTemplate.Height = 21;
            this.targetGrid.Size = new System.Drawing.Size(109, 174);
            this.targetGrid.TabIndex = 0;
            // 
            // linkSearchPanel
            // 
            this.linkSearchPanel._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(30634);
            this.linkSearchPanel._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(3927);
            this.linkSearchPanel._CanClose = true;
            this.linkSearchPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.linkSearchPanel._HeaderText = global::AlneNix.MessageTranslator.TransMsg(38749);
            this.linkSearchPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkSearchPanel.Controls.Add(this.compareSplit);
            this.linkSearchPanel.Location = new System.Drawing.Point(411, 466);
            this.linkSearchPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.linkSearchPanel.Name = "dPnlHikaku";
            this.linkSearchPanel.OriginalHeight = 0;
            this.linkSearchPanel.Size = new System.Drawing.Size(629, 221);
            this.linkSearchPanel.TabIndex = 43;
            this.Hint00.SetToolTip(this.linkSearchPanel, global::AlneNix.MessageTranslator.TransMsg(38040));
            this.linkSearchPanel.Visible = false;
            // 
            // compareSplit
            // 
            this.compareSplit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.compareSplit.Location = new System.Drawing.Point(0, 31);
            this.compareSplit.Name = "SPnlHikaku";
            // 
            // compareSplit.Panel1
            // 
            this.compareSplit.Panel1.Controls.Add(this.oldHeaderPanel);
            this.compareSplit.Panel1.Controls.Add(this.leftTree);
            // 
            // compareSplit.Panel2
            // 
            this.compareSplit.Panel2.Controls.Add(this.newHeaderPanel);
            this.compareSplit.Panel2.Controls.Add(this.mainTree);
            this.compareSplit.Size = new System.Drawing.Size(627, 188);
            this.compareSplit.SplitterDistance = 312;
            this.compareSplit.TabIndex = 1;
            // 
            // oldHeaderPanel
            // 
            this.oldHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.oldHeaderPanel.Controls.Add(this.setMainSeibanButton);
            this.oldHeaderPanel.Controls.Add(this.leftNumberBox);
            this.oldHeaderPanel.Controls.Add(this.leftSeibanBox);
            this.oldHeaderPanel.Controls.Add(this.oldLabel);
            this.oldHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.oldHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.oldHeaderPanel.Name = "hdOld";
            this.oldHeaderPanel.Size = new System.Drawing.Size(312, 25);
            this.oldHeaderPanel.TabIndex = 1;
            // 
            // setMainSeibanButton
            // 
            this.setMainSeibanButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.setMainSeibanButton.Image = global::BRABERIO.Properties.Resources.Torikomi;
            this.setMainSeibanButton.Location = new System.Drawing.Point(0, 0);
            this.setMainSeibanButton.Name = "BtnOld";
            this.setMainSeibanButton.Size = new System.Drawing.Size(31, 22);
            this.setMainSeibanButton.TabIndex = 4;
            this.setMainSeibanButton.UseVisualStyleBackColor = true;
            this.setMainSeibanButton.Click += new System.EventHandler(this.FillSeibanFromMain);
            // 
            // leftNumberBox
            // 
            this.leftNumberBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.leftNumberBox.Location = new System.Drawing.Point(276, 0);
            this.leftNumberBox.Name = "EdtOldBe";
            this.leftNumberBox.Size = new System.Drawing.Size(32, 19);
            this.leftNumberBox.TabIndex = 3;
            // 
            // leftSeibanBox
            // 
            this.leftSeibanBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leftSeibanBox.Location = new System.Drawing.Point(143, 0);
            this.leftSeibanBox.Name = "EdtOld";
            this.leftSeibanBox.Size = new System.Drawing.Size(129, 19);
            this.leftSeibanBox.TabIndex = 2;
            // 
            // oldLabel
            // 
            this.oldLabel.Location = new System.Drawing.Point(31, 0);
            this.oldLabel.Name = "label3";
            this.oldLabel.Size = new System.Drawing.Size(109, 18);
            this.oldLabel.TabIndex = 1;
            this.oldLabel.Text = global::AlneNix.MessageTranslator.TransMsg(38062);
            this.oldLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // leftTree
            // 
            this.leftTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leftTree.BackColor = System.Drawing.Color.WhiteSmoke;
            this.leftTree.Location = new System.Drawing.Point(0, 27);
            this.leftTree.Name = "TrVwPrts";
            this.leftTree.Size = new System.Drawing.Size(312, 159);
            this.leftTree.TabIndex = 0;
            this.leftTree.Enter += new System.EventHandler(this.SetModeAlternate);
            // 
            // newHeaderPanel
            // 
            this.newHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.newHeaderPanel.Controls.Add(this.newButton);
            this.newHeaderPanel.Controls.Add(this.mainBedaBox);
            this.newHeaderPanel.Controls.Add(this.mainSeibanBox);
            this.newHeaderPanel.Controls.Add(this.newLabel);
            this.newHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.newHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.newHeaderPanel.Name = "hdNew";
            this.newHeaderPanel.Size = new System.Drawing.Size(311, 25);
            this.newHeaderPanel.TabIndex = 2;
            // 
            // newButton
            // 
            this.newButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.newButton.Image = global::BRABERIO.Properties.Resources.Torikomi;
            this.newButton.Location = new System.Drawing.Point(0, 0);
            this.newButton.Name = "BtnNew";
            this.newButton.Size = new System.Drawing.Size(31, 22);
            this.newButton.TabIndex = 5;
            this.newButton.UseVisualStyleBackColor = true;
            this.newButton.Click += new System.EventHandler(this.FillSeibanFromMain);
            // 
            // mainBedaBox
            // 
            this.mainBedaBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.mainBedaBox.Location = new System.Drawing.Point(275, 0);
            this.mainBedaBox.Name = "EdtNewBe";
            this.mainBedaBox.Size = new System.Drawing.Size(32, 19);
            this.mainBedaBox.TabIndex = 3;
            // 
            // mainSeibanBox
            // 
            this.mainSeibanBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainSeibanBox.Location = new System.Drawing.Point(143, 0);
            this.mainSeibanBox.Name = "EdtNew";
            this.mainSeibanBox.Size = new System.Drawing.Size(129, 19);
            this.mainSeibanBox.TabIndex = 2;
            // 
            // newLabel
            // 
            this.newLabel.Location = new System.Drawing.Point(31, 0);
            this.newLabel.Name = "label4";
            this.newLabel.Size = new System.Drawing.Size(109, 18);
            this.newLabel.TabIndex = 1;
            this.newLabel.Text = global::AlneNix.MessageTranslator.TransMsg(38063);
            this.newLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // mainTree
            // 
            this.mainTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTree.Location = new System.Drawing.Point(0, 27);
            this.mainTree.Name = "TrVwHiki";
            this.mainTree.Size = new System.Drawing.Size(311, 164);
            this.mainTree.TabIndex = 0;
            this.mainTree.Enter += new System.EventHandler(this.SetModeSeiban);
            // 
            // siboriPanel
            // 
            this.siboriPanel._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3802);
            this.siboriPanel._BtnDoText = AlneNix.MessageTranslator.TransMsg(39607);
            this.siboriPanel._CanClose = true;
            this.siboriPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.siboriPanel._HeaderText = AlneNix.MessageTranslator.TransMsg(38772);
            this.siboriPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.siboriPanel.Location = new System.Drawing.Point(379, 509);
            this.siboriPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.siboriPanel.Name = "PnlRece";
            this.siboriPanel.OriginalHeight = 0;
            this.siboriPanel.Size = new System.Drawing.Size(514, 253);
            this.siboriPanel.TabIndex = 44;
            this.siboriPanel.Visible = false;
            // 
            // allocationTree
            // 
            this.allocationTree.AllowDrop = true;
            this.allocationTree.ContextMenuStrip = this.MenuTree;
            this.allocationTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allocationTree.Location = new System.Drawing.Point(0, 0);
            this.allocationTree.Name = "TrVw";
            this.allocationTree.Size = new System.Drawing.Size(66, 232);
            this.allocationTree.TabIndex = 1;
            this.Hint00.SetToolTip(this.allocationTree, global::AlneNix.MessageTranslator.TransMsg(33494));
            this.allocationTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnTreeItemDrag);
            this.allocationTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.LocateSelectedInSub);
            this.allocationTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnTreeDragDrop);
            this.allocationTree.DragOver += new System.Windows.Forms.DragEventHandler(this.OnTreeDragOver);
            // 
            // MenuTree
            // 
            this.MenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteNodeItem,
            this.releaseNodeItem,
            this.hikiateNodeItem});
            this.MenuTree.Name = "MenuTree";
            this.MenuTree.Size = new System.Drawing.Size(123, 70);
            // 
            // deleteNodeItem
            // 
            this.deleteNodeItem.Name = "MenuDelNode";
            this.deleteNodeItem.Size = new System.Drawing.Size(122, 22);
            this.deleteNodeItem.Text = global::AlneNix.MessageTranslator.TransMsg(623);
            this.deleteNodeItem.Click += new System.EventHandler(this.DeleteSelectedItem);
            // 
            // releaseNodeItem
            // 
            this.releaseNodeItem.Name = "MenuReleaseNode";
            this.releaseNodeItem.Size = new System.Drawing.Size(122, 22);
            this.releaseNodeItem.Text = global::AlneNix.MessageTranslator.TransMsg(44656);
            this.releaseNodeItem.Click += new System.EventHandler(this.OnCancelHikiateClick);
            // 
            // hikiateNodeItem
            // 
            this.hikiateNodeItem.Name = "MenuHikiate";
            this.hikiateNodeItem.Size = new System.Drawing.Size(122, 22);
            this.hikiateNodeItem.Text = global::AlneNix.MessageTranslator.TransMsg(45709);
            this.hikiateNodeItem.Click += new System.EventHandler(this.HikiateSelectedNode);
            // 
            // treeProjectBar
            // 
            this.treeProjectBar._AllUpOnClosing = false;
            this.treeProjectBar.ClickThrough = false;
            this.treeProjectBar.Dock = System.Windows.Forms.DockStyle.None;
            this.treeProjectBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chkExpandTree});
            this.treeProjectBar.Location = new System.Drawing.Point(632, 7);
            this.treeProjectBar.Name = "BarTreeProj";
            this.treeProjectBar.Size = new System.Drawing.Size(35, 25);
            this.treeProjectBar.TabIndex = 15;
            this.treeProjectBar.Text = "tBar1";
            // 
            // chkExpandTree
            // 
            this.chkExpandTree._WriteSelectedRows = false;
            this.chkExpandTree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chkExpandTree.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeProj.Image")));
            this.chkExpandTree.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chkExpandTree.Name = "BtnTreeProj";
            this.chkExpandTree.Size = new System.Drawing.Size(23, 22);
            this.chkExpandTree.Text = global::AlneNix.MessageTranslator.TransMsg(34458);
            this.chkExpandTree.Click += new System.EventHandler(this.ReloadAfterToggle);
            // 
            // BarTreeHeader
            // 
            this.BarTreeHeader._AllUpOnClosing = true;
            this.BarTreeHeader.ClickThrough = false;
            this.BarTreeHeader.Dock = System.Windows.Forms.DockStyle.None;
            this.BarTreeHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.BarTreeHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnTreeTenkai,
            this.EditTreeSeib,
            this.EditTreeBEda,
            this.masterMenu,
            this.BtnTreeOpen});
            this.BarTreeHeader.Location = new System.Drawing.Point(46, 291);
            this.BarTreeHeader.Name = "BarTreeHeader";
            this.BarTreeHeader.Size = new System.Drawing.Size(350, 25);
            this.BarTreeHeader.TabIndex = 99;
            // 
            // BtnTreeTenkai
            // 
            this.BtnTreeTenkai._WriteSelectedRows = false;
            this.BtnTreeTenkai.AccessibleName = "";
            this.BtnTreeTenkai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTreeTenkai.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeTenkai.Image")));
            this.BtnTreeTenkai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTreeTenkai.Name = "BtnTreeTenkai";
            this.BtnTreeTenkai.Size = new System.Drawing.Size(35, 22);
            this.BtnTreeTenkai.Text = global::AlneNix.MessageTranslator.TransMsg(4900);
            this.BtnTreeTenkai.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(33498);
            this.BtnTreeTenkai.Click += new System.EventHandler(this.LoadSearchResults);
            // 
            // EditTreeSeib
            // 
            this.EditTreeSeib.Name = "EditTreeSeib";
            this.EditTreeSeib.Size = new System.Drawing.Size(120, 25);
            this.EditTreeSeib.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(33499);
            this.EditTreeSeib.TextChanged += new System.EventHandler(this.SyncEditorsFromTree);
            // 
            // EditTreeBEda
            // 
            this.EditTreeBEda.Name = "EditTreeBEda";
            this.EditTreeBEda.Size = new System.Drawing.Size(20, 25);
            this.EditTreeBEda.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(33500);
            this.EditTreeBEda.TextChanged += new System.EventHandler(this.SyncEditorsFromTree);
            // 
            // masterMenu
            // 
            this.masterMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.masterMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tankaItem,
            this.jikaItem,
            this.itemMasterItem});
            this.masterMenu.Image = ((System.Drawing.Image)(resources.GetObject("BtnMaster.Image")));
            this.masterMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.masterMenu.Name = "BtnMaster";
            this.masterMenu.Size = new System.Drawing.Size(29, 22);
            this.masterMenu.Text = "toolStripDropDownButton1";
            this.masterMenu.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(40238);
            // 
            // tankaItem
            // 
            this.tankaItem.Name = "BtnTank";
            this.tankaItem.Size = new System.Drawing.Size(157, 22);
            this.tankaItem.Text = global::AlneNix.MessageTranslator.TransMsg(759);
            // 
            // jikaItem
            // 
            this.jikaItem.Name = "BtnJika";
            this.jikaItem.Size = new System.Drawing.Size(157, 22);
            this.jikaItem.Text = global::AlneNix.MessageTranslator.TransMsg(13056);
            // 
            // itemMasterItem
            // 
            this.itemMasterItem.Name = "BtnItem";
            this.itemMasterItem.Size = new System.Drawing.Size(157, 22);
            this.itemMasterItem.Text = global::AlneNix.MessageTranslator.TransMsg(755);
            // 
            // BtnTreeOpen
            // 
            this.BtnTreeOpen._WriteSelectedRows = false;
            this.BtnTreeOpen.AccessibleName = "";
            this.BtnTreeOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTreeOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeOpen.Image")));
            this.BtnTreeOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTreeOpen.Name = "BtnTreeOpen";
            this.BtnTreeOpen.Size = new System.Drawing.Size(30, 22);
            this.BtnTreeOpen.Text = global::AlneNix.MessageTranslator.TransMsg(5865);
            this.BtnTreeOpen.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(34086);
            this.BtnTreeOpen.Click += new System.EventHandler(this.ToggleTreeOpen);
            // 
            // printTreeItem
            // 
            this.printTreeItem.Name = "MenuPrintTree";
            this.printTreeItem.Size = new System.Drawing.Size(174, 22);
            this.printTreeItem.Text = global::AlneNix.MessageTranslator.TransMsg(39909);
            // 
            // linkPTabPage
            // 
            this.linkPTabPage.Controls.Add(this.linkPanel);
            this.linkPTabPage.Location = new System.Drawing.Point(4, 22);
            this.linkPTabPage.Name = "TabLnkP";
            this.linkPTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.linkPTabPage.Size = new System.Drawing.Size(156, 104);
            this.linkPTabPage.TabIndex = 3;
            this.linkPTabPage.Text = global::AlneNix.MessageTranslator.TransMsg(19252);
            this.linkPTabPage.UseVisualStyleBackColor = true;
            // 
            // linkPanel
            // 
            this.linkPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkPanel.Location = new System.Drawing.Point(3, 3);
            this.linkPanel.Name = "PnlBaseLnkP";
            // 
            // linkPanel.Panel2
            // 
            this.linkPanel.Size = new System.Drawing.Size(150, 98);
            this.linkPanel.SplitterDistance = 47;
            this.linkPanel.TabIndex = 29;
            // 
            // mainButtonPanel
            // 
            this.mainButtonPanel._BtnCancelText = AlneNix.MessageTranslator.TransMsg(42280);
            this.mainButtonPanel._BtnDoText = AlneNix.MessageTranslator.TransMsg(20727);
            this.mainButtonPanel._CanClose = true;
            this.mainButtonPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.mainButtonPanel._HeaderText = AlneNix.MessageTranslator.TransMsg(42274);
            this.mainButtonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.mainButtonPanel.Controls.Add(this.detailGrid);
            this.mainButtonPanel.Location = new System.Drawing.Point(184, 112);
            this.mainButtonPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.mainButtonPanel.Name = "PnlSeibanBunkatu";
            this.mainButtonPanel.OriginalHeight = 0;
            this.mainButtonPanel.Size = new System.Drawing.Size(431, 176);
            this.mainButtonPanel.TabIndex = 100;
            this.mainButtonPanel.Visible = false;
            // 
            // detailGrid
            // 
            this.detailGrid.AllowUserToAddRows = false;
            this.detailGrid.AllowUserToOrderColumns = true;
            this.detailGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.detailGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.detailGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.detailGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.detailGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.detailGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.detailGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.detailGrid.EnableHeadersVisualStyles = false;
            this.detailGrid.Location = new System.Drawing.Point(3, 37);
            this.detailGrid.MultiSelect = false;
            this.detailGrid.Name = "PnlSeibanBunkatuGrid";
            this.detailGrid.RowHeadersWidth = 21;
            this.detailGrid.RowTemplate.Height = 21;
            this.detailGrid.Size = new System.Drawing.Size(423, 134);
            this.detailGrid.TabIndex = 1;
            // 
            // seibChangeItem
            // 
            this.seibChangeItem.Name = "MenuSeibChange";
            this.seibChangeItem.Size = new System.Drawing.Size(184, 22);
            this.seibChangeItem.Text = global::AlneNix.MessageTranslator.TransMsg(42669);
            this.seibChangeItem.Click += new System.EventHandler(this.InitChangeSeibGrid);
            // 
            // dPnlChangeSeib
            // 
            this.dPnlChangeSeib._BtnCancelText = global::AlneNix.MessageTranslator.TransMsg(37856);
            this.dPnlChangeSeib._BtnDoText = global::AlneNix.MessageTranslator.TransMsg(12506);
            this.dPnlChangeSeib._CanClose = true;
            this.dPnlChangeSeib._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.dPnlChangeSeib._HeaderText = global::AlneNix.MessageTranslator.TransMsg(42670);
            this.dPnlChangeSeib.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.dPnlChangeSeib.Controls.Add(this.GridChgSeib);
            this.dPnlChangeSeib.Location = new System.Drawing.Point(1116, 567);
            this.dPnlChangeSeib.MinimumSize = new System.Drawing.Size(100, 28);
            this.dPnlChangeSeib.Name = "dPnlChangeSeib";
            this.dPnlChangeSeib.OriginalHeight = 0;
            this.dPnlChangeSeib.Size = new System.Drawing.Size(613, 158);
            this.dPnlChangeSeib.TabIndex = 101;
            this.dPnlChangeSeib.TabStop = true;
            this.dPnlChangeSeib.Visible = false;
            // 
            // GridChgSeib
            // 
            this.GridChgSeib.AllowUserToAddRows = false;
            this.GridChgSeib.AllowUserToOrderColumns = true;
            this.GridChgSeib.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.GridChgSeib.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.GridChgSeib.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridChgSeib.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.GridChgSeib.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridChgSeib.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.GridChgSeib.EnableHeadersVisualStyles = false;
            this.GridChgSeib.Location = new System.Drawing.Point(0, 38);
            this.GridChgSeib.MultiSelect = false;
            this.GridChgSeib.Name = "GridChgSeib";
            this.GridChgSeib.RowHeadersWidth = 21;
            this.GridChgSeib.RowTemplate.Height = 21;
            this.GridChgSeib.Size = new System.Drawing.Size(613, 115);
            this.GridChgSeib.TabIndex = 15;
            // 
            // PSeib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1433, 809);
            this.Controls.Add(this.siboriPanel);
            this.Controls.Add(this.dPnlChangeSeib);
            this.Controls.Add(this.actionPanel);
            this.Controls.Add(this.linkSearchPanel);
            this.Controls.Add(this.mainButtonPanel);
            this.Controls.Add(this.BarTreeHeader);
            this.Name = "PSeib";
            this.Text = "PSeib";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Controls.SetChildIndex(this.BarTreeHeader, 0);
            this.Controls.SetChildIndex(this.mainButtonPanel, 0);
            this.Controls.SetChildIndex(this.linkSearchPanel, 0);
            this.Controls.SetChildIndex(this.actionPanel, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.dPnlChangeSeib, 0);
            this.Controls.SetChildIndex(this.siboriPanel, 0);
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
            this.generalBar.ResumeLayout(false);
            this.generalBar.PerformLayout();
            this.linkSTabPage.ResumeLayout(false);
            this.actionPanel.ResumeLayout(false);
            this.actionPanel.PerformLayout();
            this.outerSplit.Panel1.ResumeLayout(false);
            this.outerSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.outerSplit)).EndInit();
            this.outerSplit.ResumeLayout(false);
            this.innerSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.innerSplit)).EndInit();
            this.innerSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.targetGrid)).EndInit();
            this.linkSearchPanel.ResumeLayout(false);
            this.linkSearchPanel.PerformLayout();
            this.compareSplit.Panel1.ResumeLayout(false);
            this.compareSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.compareSplit)).EndInit();
            this.compareSplit.ResumeLayout(false);
            this.oldHeaderPanel.ResumeLayout(false);
            this.oldHeaderPanel.PerformLayout();
            this.newHeaderPanel.ResumeLayout(false);
            this.newHeaderPanel.PerformLayout();
            this.MenuTree.ResumeLayout(false);
            this.treeProjectBar.ResumeLayout(false);
            this.treeProjectBar.PerformLayout();
            this.BarTreeHeader.ResumeLayout(false);
            this.BarTreeHeader.PerformLayout();
            this.linkPTabPage.ResumeLayout(false);
            this.mainButtonPanel.ResumeLayout(false);
            this.mainButtonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailGrid)).EndInit();
            this.dPnlChangeSeib.ResumeLayout(false);
            this.dPnlChangeSeib.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridChgSeib)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
