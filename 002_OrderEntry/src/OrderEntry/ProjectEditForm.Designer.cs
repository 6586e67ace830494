using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.MessageTranslator;

namespace OrderEntry {
    /// <summary>プロジェクトメンテナンス</summary>
    public partial class ProjectEditForm : DataEntryForm {

        #region デザイナコード

        /// <summary>
        /// Builds the form's controls and wires their events. Every SuspendLayout here is paired
        /// with a ResumeLayout at the end, so a control added between them must also be added
        /// inside that pair. SetChildIndex(x, 0) puts x at the front of the z-order, and each later
        /// call pushes the earlier ones back. So the last control moved to index 0 is drawn on top.
        /// Changing the order of those calls changes which docked bar or floating panel covers the
        /// others. Captions come from TransMsg ids and are resolved once, here, at construction.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectEditForm));
            this.barProjHyouji = new StatefulToolStrip();
            this.RbanFilterCheck = new MacroButton(this.components);
            this.StatusFilterCheck = new MacroButton(this.components);
            this.NextEdaFilterCheck = new MacroButton(this.components);
            this.SubNextEdaFilterCheck = new MacroButton(this.components);
            this.BtnKahi = new MacroButton(this.components);
            this.EditJEda = new TToolStripTextBox();
            this.separatorKahi = new System.Windows.Forms.ToolStripSeparator();
            this.modeComboBox = new TToolStripComboBox();
            this.projectTree = new MacroTreeView();
            this.MenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeItemMenu = new MacroMenuItem(this.components);
            this.menuStatusToKaijo = new MacroMenuItem(this.components);
            this.menuStatusToHikitori = new MacroMenuItem(this.components);
            this.menuStatusRollback = new MacroMenuItem(this.components);
            this.proj2Tab = new System.Windows.Forms.TabPage();
            this.proj2Panel = new SplitPanelControl();
            this.proj3Tab = new System.Windows.Forms.TabPage();
            this.proj3Panel = new SplitPanelControl();
            this.proj4Tab = new System.Windows.Forms.TabPage();
            this.proj4Panel = new SplitPanelControl();
            this.listPanel = new System.Windows.Forms.Panel();
            this.subPanelBar = new SingleButtonToolBar();
            this.btnSeibTouroku = new MacroButton(this.components);
            this.btnSeibCancel = new MacroButton(this.components);
            this.BarTreeHeader = new StatefulToolStrip();
            this.BtnTreeTenkai = new MacroButton(this.components);
            this.EditTreeSeib = new TToolStripTextBox();
            this.EditTreeJEda = new TToolStripTextBox();
            this.btnMaster = new MacroDropDownButton();
            this.btnTank = new MacroMenuItem(this.components);
            this.btnJika = new MacroMenuItem(this.components);
            this.btnItem = new MacroMenuItem(this.components);
            this.EditTreeBEda = new TToolStripTextBox();
            this.BtnTreeUe = new MacroButton(this.components);
            this.BtnTreeOpen = new MacroButton(this.components);
            this.EditPanel = new TransactionPanel();
            this.EditNewJEda = new EditDbControl();
            this.EditOrgJEda = new TextBoxWithLabel();
            this.EditNewSeiban = new EditDbControl();
            this.EditNewBEda = new EditDbControl();
            this.EditNewKVol = new EditDbControl();
            this.EditOrgBEda = new TextBoxWithLabel();
            this.labelNewHeader = new System.Windows.Forms.Label();
            this.EditNewNDate = new EditDbControl();
            this.labelOrgHeader = new System.Windows.Forms.Label();
            this.EditOrgSeiban = new TextBoxWithLabel();
            this.EditOrgKVol = new TextBoxWithLabel();
            this.EditOrgNDate = new TextBoxWithLabel();
            this.teikPanelSwitcher = new TransactionPanel();
            this.teikTabControl = new System.Windows.Forms.TabControl();
            this.tabTeikNew = new System.Windows.Forms.TabPage();
            this.labelTeikNewNote = new System.Windows.Forms.Label();
            this.btnNewFromTeik = new MacroButton2();
            this.labelTeikNewDate = new System.Windows.Forms.Label();
            this.EditTeikProjJEdaNew = new EditDbControl();
            this.EditTeikSeibanNew = new EditDbControl();
            this.EditTeikNDateNew = new EditDbControl();
            this.EditTeikBEdaNew = new EditDbControl();
            this.EditTeikKVolNew = new EditDbControl();
            this.labelTeikNewStatus = new System.Windows.Forms.Label();
            this.EditTeikJEdaNew = new EditDbControl();
            this.EditTeikPCodeNew = new EditDbControl();
            this.tabTeikTuika = new System.Windows.Forms.TabPage();
            this.labelTeikTuikaNote = new System.Windows.Forms.Label();
            this.btnTuikaFromTeik = new MacroButton2();
            this.labelTeikTuikaDate = new System.Windows.Forms.Label();
            this.labelTeikTuikaStatus = new System.Windows.Forms.Label();
            this.EditTeikProjJEda = new EditDbControl();
            this.EditTeikJEda = new EditDbControl();
            this.EditTeikPCode = new EditDbControl();
            this.EditTeikSeiban = new EditDbControl();
            this.EditTeikNDate = new EditDbControl();
            this.EditTeikBEda = new EditDbControl();
            this.EditTeikKVol = new EditDbControl();
            this.viewSwitcher = new TransactionPanel();
            this.labelIraiAll = new System.Windows.Forms.Label();
            this.btnIraiAll = new MacroButton2();
            this.labelShanai = new System.Windows.Forms.Label();
            this.btnShanai = new MacroButton2();
            this.edaInput = new EditDbControl();
            this.labelMituNote = new System.Windows.Forms.Label();
            this.labelShagai = new System.Windows.Forms.Label();
            this.seibanInput = new EditDbControl();
            this.labelNotZero = new System.Windows.Forms.Label();
            this.btnShagai = new MacroButton2();
            this.labelIraiData = new System.Windows.Forms.Label();
            this.btnIraiData = new MacroButton2();
            this.btnNotZero = new MacroButton2();
            this.barProj = new SingleButtonToolBar();
            this.btnTeikMaster = new MacroButton(this.components);
            this.btnInfo = new MacroButton(this.components);
            this.seibanPanelSwitcher = new TransactionPanel();
            this.slipHikiateCheck = new BindingCheckBox();
            this.resetLabel = new System.Windows.Forms.Label();
            this.btnTenkai = new MacroButton2();
            this.EditBEda = new EditDbControl();
            this.labelTorikomiNote = new System.Windows.Forms.Label();
            this.labelAllTorikomi = new System.Windows.Forms.Label();
            this.EditSeiban = new EditDbControl();
            this.btnAllTorikomi = new MacroButton2();
            this.labelDelProj = new System.Windows.Forms.Label();
            this.recalcLabel = new System.Windows.Forms.Label();
            this.btnDelProj = new MacroButton2();
            this.labelKaijyo = new System.Windows.Forms.Label();
            this.btnKaijyo = new MacroButton2();
            this.btnTuika = new MacroButton2();
            this.menuMentBySlip = new MacroMenuItem(this.components);
            this.menuCheckSeibMeis = new MacroMenuItem(this.components);
            this.barSource = new StatefulToolStrip();
            this.funcSelector = new MacroButton(this.components);
            this.editPanelSwitch = new TransactionPanel();
            this.infoTabControl = new System.Windows.Forms.TabControl();
            this.tabTuika = new System.Windows.Forms.TabPage();
            this.keepRowCheck = new BindingCheckBox();
            this.autoDeleteCheck = new BindingCheckBox();
            this.labelTuikaNote = new System.Windows.Forms.Label();
            this.JedaEdit = new EditDbControl();
            this.BEdaFieldEdit = new EditDbControl();
            this.autoSpreadCheck = new BindingCheckBox();
            this.btnTuikaFromMInfo = new MacroButton2();
            this.EdName = new EditDbControl();
            this.EdCode = new EditDbControl();
            this.EdSeiban = new EditDbControl();
            this.tabNew = new System.Windows.Forms.TabPage();
            this.labelNewDate = new System.Windows.Forms.Label();
            this.labelNewStatus = new System.Windows.Forms.Label();
            this.labelNewNote = new System.Windows.Forms.Label();
            this.EdNewNextEda = new EditDbControl();
            this.EdNewBEda = new EditDbControl();
            this.EdNewKVol = new EditDbControl();
            this.btnNewFromMInfo = new MacroButton2();
            this.EdNewNDate = new EditDbControl();
            this.EdNewName = new EditDbControl();
            this.EdNewCode = new EditDbControl();
            this.EdNewSeiban = new EditDbControl();
            this.tabSettei = new System.Windows.Forms.TabPage();
            this.labelSetteiDate = new System.Windows.Forms.Label();
            this.editKouki = new TextBoxWithLabel();
            this.editLead = new TextBoxWithLabel();
            this.btnMInfoSettei = new MacroButton2();
            this.labelSetteiKouki = new System.Windows.Forms.Label();
            this.labelSetteiHeader = new System.Windows.Forms.Label();
            this.barCancelClose = new SingleButtonToolBar();
            this.btnHikaku = new MacroButton(this.components);
            this.btnClose = new MacroButton(this.components);
            this.btnPrts = new MacroButton(this.components);
            this.menuProjDousa = new MacroMenuItem(this.components);
            this.sameDateCheck = new MacroMenuItem(this.components);
            this.sameKVolCheck = new MacroMenuItem(this.components);
            this.sameBumoCheck = new MacroMenuItem(this.components);
            this.sameVendorCheck = new MacroMenuItem(this.components);
            this.sameHokanCheck = new MacroMenuItem(this.components);
            this.previewPanel = new TransactionPanel();
            this.compareSplit = new System.Windows.Forms.SplitContainer();
            this.oldHeaderPanel = new System.Windows.Forms.Panel();
            this.currentVolBox = new TTextBox();
            this.bedaText2 = new TTextBox();
            this.currentButton = new MacroButton2();
            this.leftSeibanBox = new TTextBox();
            this.labelOld = new System.Windows.Forms.Label();
            this.leftTree = new System.Windows.Forms.TreeView();
            this.newHeaderPanel = new System.Windows.Forms.Panel();
            this.nDateText1 = new TTextBox();
            this.bedaText1 = new TTextBox();
            this.btnNew = new MacroButton2();
            this.rightSeibanBox = new TTextBox();
            this.labelNew = new System.Windows.Forms.Label();
            this.rightTree = new System.Windows.Forms.TreeView();
            this.menuPrintTree = new MacroMenuItem(this.components);
            this.barSyori = new StatefulToolStrip();
            this.mainButton = new MacroButton(this.components);
            this.btnIrai = new MacroButton(this.components);
            this.btnClearAll = new MacroButton(this.components);
            this.barNewSeib = new StatefulToolStrip();
            this.subButton = new MacroButton(this.components);
            this.dialogPanel = new TransactionPanel();
            this.viewSwitcher2 = new TransactionPanel();
            this.labelDispData = new System.Windows.Forms.Label();
            this.btnDispData = new MacroButton2();
            this.EditChkBEda = new EditDbControl();
            this.labelChkNote = new System.Windows.Forms.Label();
            this.EditChkSeiban = new EditDbControl();
            this.labelChkDelete = new System.Windows.Forms.Label();
            this.labelChangeNewData = new System.Windows.Forms.Label();
            this.btnChkUnused1 = new MacroButton2();
            this.labelChkCut = new System.Windows.Forms.Label();
            this.btnChkUnused2 = new MacroButton2();
            this.btnChangeNewData = new MacroButton2();
            this.menuCheckExistSlip = new MacroMenuItem(this.components);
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
            this.barProjHyouji.SuspendLayout();
            this.MenuTree.SuspendLayout();
            this.proj2Tab.SuspendLayout();
            this.proj3Tab.SuspendLayout();
            this.proj4Tab.SuspendLayout();
            this.subPanelBar.SuspendLayout();
            this.BarTreeHeader.SuspendLayout();
            this.EditPanel.SuspendLayout();
            this.teikPanelSwitcher.SuspendLayout();
            this.teikTabControl.SuspendLayout();
            this.tabTeikNew.SuspendLayout();
            this.tabTeikTuika.SuspendLayout();
            this.viewSwitcher.SuspendLayout();
            this.barProj.SuspendLayout();
            this.seibanPanelSwitcher.SuspendLayout();
            this.barSource.SuspendLayout();
            this.editPanelSwitch.SuspendLayout();
            this.infoTabControl.SuspendLayout();
            this.tabTuika.SuspendLayout();
            this.tabNew.SuspendLayout();
            this.tabSettei.SuspendLayout();
            this.barCancelClose.SuspendLayout();
            this.previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compareSplit)).BeginInit();
            this.compareSplit.Panel1.SuspendLayout();
            this.compareSplit.Panel2.SuspendLayout();
            this.compareSplit.SuspendLayout();
            this.oldHeaderPanel.SuspendLayout();
            this.newHeaderPanel.SuspendLayout();
            this.barSyori.SuspendLayout();
            this.barNewSeib.SuspendLayout();
            this.viewSwitcher2.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Location = new System.Drawing.Point(708, 356);
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DockPanelCondition
            // 
            this.DockPanelCondition.Location = new System.Drawing.Point(379, 629);
            // 
            // BasePnlLeft
            // 
            this.BasePnlLeft.Controls.Add(this.projectTree);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.barNewSeib);
            this.PnlHeader.Controls.Add(this.barCancelClose);
            this.PnlHeader.Controls.Add(this.barSource);
            this.PnlHeader.Controls.Add(this.barProjHyouji);
            this.PnlHeader.Controls.Add(this.subPanelBar);
            this.PnlHeader.Controls.Add(this.barProj);
            this.PnlHeader.Controls.Add(this.barSyori);
            this.PnlHeader.Size = new System.Drawing.Size(1500, 38);
            this.PnlHeader.Controls.SetChildIndex(this.barSyori, 0);
            this.PnlHeader.Controls.SetChildIndex(this.barProj, 0);
            this.PnlHeader.Controls.SetChildIndex(this.subPanelBar, 0);
            this.PnlHeader.Controls.SetChildIndex(this.barProjHyouji, 0);
            this.PnlHeader.Controls.SetChildIndex(this.barSource, 0);
            this.PnlHeader.Controls.SetChildIndex(this.barCancelClose, 0);
            this.PnlHeader.Controls.SetChildIndex(this.barNewSeib, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.proj2Tab);
            this.TabCntMain.Controls.Add(this.proj3Tab);
            this.TabCntMain.Controls.Add(this.proj4Tab);
            this.TabCntMain.Controls.SetChildIndex(this.proj4Tab, 0);
            this.TabCntMain.Controls.SetChildIndex(this.proj3Tab, 0);
            this.TabCntMain.Controls.SetChildIndex(this.proj2Tab, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // DPnlTxMessage
            // 
            this.DPnlTxMessage.Location = new System.Drawing.Point(179, 697);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Location = new System.Drawing.Point(764, 316);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Location = new System.Drawing.Point(497, 556);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Location = new System.Drawing.Point(441, 592);
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnl10Key
            // 
            this.DPnl10Key.Location = new System.Drawing.Point(281, 656);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Location = new System.Drawing.Point(571, 485);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // barProjHyouji
            // 
            this.barProjHyouji._AllUpOnClosing = false;
            this.barProjHyouji.ClickThrough = false;
            this.barProjHyouji.Dock = System.Windows.Forms.DockStyle.None;
            this.barProjHyouji.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RbanFilterCheck,
            this.StatusFilterCheck,
            this.NextEdaFilterCheck,
            this.SubNextEdaFilterCheck,
            this.BtnKahi,
            this.EditJEda,
            this.separatorKahi,
            this.modeComboBox});
            this.barProjHyouji.Location = new System.Drawing.Point(726, 2);
            this.barProjHyouji.Name = "BarProjHyouji";
            this.barProjHyouji.Size = new System.Drawing.Size(261, 25);
            this.barProjHyouji.TabIndex = 25;
            this.barProjHyouji.Text = "tBar1";
            // 
            // RbanFilterCheck
            // 
            this.RbanFilterCheck._WriteSelectedRows = true;
            this.RbanFilterCheck.CheckOnClick = true;
            this.RbanFilterCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.RbanFilterCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.RbanFilterCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnRBan.Image")));
            this.RbanFilterCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RbanFilterCheck.Name = "BtnRBan";
            this.RbanFilterCheck.Size = new System.Drawing.Size(35, 22);
            this.RbanFilterCheck.Text = TransMsg(19111);
            this.RbanFilterCheck.ToolTipText = TransMsg(47312);
            this.RbanFilterCheck.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // StatusFilterCheck
            // 
            this.StatusFilterCheck._WriteSelectedRows = true;
            this.StatusFilterCheck.CheckOnClick = true;
            this.StatusFilterCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.StatusFilterCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.StatusFilterCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnFuyou.Image")));
            this.StatusFilterCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StatusFilterCheck.Name = "BtnFuyou";
            this.StatusFilterCheck.Size = new System.Drawing.Size(35, 22);
            this.StatusFilterCheck.Text = TransMsg(18949);
            this.StatusFilterCheck.ToolTipText = TransMsg(33819);
            this.StatusFilterCheck.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // NextEdaFilterCheck
            // 
            this.NextEdaFilterCheck._WriteSelectedRows = true;
            this.NextEdaFilterCheck.CheckOnClick = true;
            this.NextEdaFilterCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.NextEdaFilterCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.NextEdaFilterCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnOya.Image")));
            this.NextEdaFilterCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NextEdaFilterCheck.Name = "BtnOya";
            this.NextEdaFilterCheck.Size = new System.Drawing.Size(59, 22);
            this.NextEdaFilterCheck.Text = TransMsg(38059);
            this.NextEdaFilterCheck.ToolTipText = TransMsg(38060);
            this.NextEdaFilterCheck.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // SubNextEdaFilterCheck
            // 
            this.SubNextEdaFilterCheck._WriteSelectedRows = true;
            this.SubNextEdaFilterCheck.CheckOnClick = true;
            this.SubNextEdaFilterCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubNextEdaFilterCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.SubNextEdaFilterCheck.Image = ((System.Drawing.Image)(resources.GetObject("BtnOyaTeik.Image")));
            this.SubNextEdaFilterCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubNextEdaFilterCheck.Name = "BtnOyaTeik";
            this.SubNextEdaFilterCheck.Size = new System.Drawing.Size(59, 22);
            this.SubNextEdaFilterCheck.Text = TransMsg(38059);
            this.SubNextEdaFilterCheck.ToolTipText = TransMsg(38060);
            this.SubNextEdaFilterCheck.Visible = false;
            this.SubNextEdaFilterCheck.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // BtnKahi
            // 
            this.BtnKahi._WriteSelectedRows = true;
            this.BtnKahi.Checked = true;
            this.BtnKahi.CheckOnClick = true;
            this.BtnKahi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnKahi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnKahi.Image = ((System.Drawing.Image)(resources.GetObject("BtnKahi.Image")));
            this.BtnKahi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnKahi.Name = "BtnKahi";
            this.BtnKahi.Size = new System.Drawing.Size(47, 22);
            this.BtnKahi.Text = TransMsg(18696);
            this.BtnKahi.ToolTipText = TransMsg(20403);
            this.BtnKahi.Visible = false;
            this.BtnKahi.Click += new System.EventHandler(this.OnModeChanged);
            // 
            // EditJEda
            // 
            this.EditJEda.Font = new System.Drawing.Font(TransMsg(46972), 9F);
            this.EditJEda.Name = "EditJEda";
            this.EditJEda.Size = new System.Drawing.Size(35, 25);
            // 
            // separatorKahi
            // 
            this.separatorKahi.Name = "SeparatorKahi";
            this.separatorKahi.Size = new System.Drawing.Size(6, 25);
            // 
            // modeComboBox
            // 
            this.modeComboBox.Items.AddRange(new object[] {
            TransMsg(32162),
            TransMsg(18696)});
            this.modeComboBox.Name = "CbxKahi";
            this.modeComboBox.Size = new System.Drawing.Size(75, 25);
            this.modeComboBox.Text = TransMsg(18696);
            // 
            // projectTree
            // 
            this.projectTree.ContextMenuStrip = this.MenuTree;
            this.projectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectTree.Location = new System.Drawing.Point(0, 0);
            this.projectTree.Name = "TrVw";
            this.projectTree.Size = new System.Drawing.Size(66, 232);
            this.projectTree.TabIndex = 0;
            this.Hint00.SetToolTip(this.projectTree, TransMsg(33494));
            // 
            // MenuTree
            // 
            this.MenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeItemMenu,
            this.menuStatusToKaijo,
            this.menuStatusToHikitori,
            this.menuStatusRollback});
            this.MenuTree.Name = "MenuTree";
            this.MenuTree.Size = new System.Drawing.Size(257, 92);
            // 
            // removeItemMenu
            // 
            this.removeItemMenu.Name = "MenuChangePStatusToCancel";
            this.removeItemMenu.Size = new System.Drawing.Size(256, 22);
            this.removeItemMenu.Text = TransMsg(47192);
            this.removeItemMenu.Click += new System.EventHandler(this.ApplyDeleteStatus);
            // 
            // menuStatusToKaijo
            // 
            this.menuStatusToKaijo.Name = "MenuChangePStatusToKaijo";
            this.menuStatusToKaijo.Size = new System.Drawing.Size(256, 22);
            this.menuStatusToKaijo.Text = TransMsg(47193);
            this.menuStatusToKaijo.Click += new System.EventHandler(this.ApplyDeleteStatus);
            // 
            // menuStatusToHikitori
            // 
            this.menuStatusToHikitori.Name = "MenuChangePStatusToHikitori";
            this.menuStatusToHikitori.Size = new System.Drawing.Size(256, 22);
            this.menuStatusToHikitori.Text = TransMsg(47194);
            this.menuStatusToHikitori.Click += new System.EventHandler(this.ApplyDeleteStatus);
            // 
            // menuStatusRollback
            // 
            this.menuStatusRollback.Name = "MenuChangePStatusRollback";
            this.menuStatusRollback.Size = new System.Drawing.Size(256, 22);
            this.menuStatusRollback.Text = TransMsg(47195);
            this.menuStatusRollback.Click += new System.EventHandler(this.MarkSeibanComplete);
            // 
            // proj2Tab
            // 
            this.proj2Tab.Controls.Add(this.proj2Panel);
            this.proj2Tab.Location = new System.Drawing.Point(4, 22);
            this.proj2Tab.Name = "TabProj2";
            this.proj2Tab.Padding = new System.Windows.Forms.Padding(3);
            this.proj2Tab.Size = new System.Drawing.Size(156, 104);
            this.proj2Tab.TabIndex = 2;
            this.proj2Tab.Text = TransMsg(33331);
            this.proj2Tab.UseVisualStyleBackColor = true;
            // 
            // proj2Panel
            // 
            this.proj2Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.proj2Panel.Location = new System.Drawing.Point(3, 3);
            this.proj2Panel.Name = "PnlBaseProj2";
            this.proj2Panel.Size = new System.Drawing.Size(150, 98);
            this.proj2Panel.SplitterDistance = 70;
            this.proj2Panel.TabIndex = 0;
            // 
            // proj3Tab
            // 
            this.proj3Tab.Controls.Add(this.proj3Panel);
            this.proj3Tab.Location = new System.Drawing.Point(4, 22);
            this.proj3Tab.Name = "TabProj3";
            this.proj3Tab.Padding = new System.Windows.Forms.Padding(3);
            this.proj3Tab.Size = new System.Drawing.Size(156, 104);
            this.proj3Tab.TabIndex = 3;
            this.proj3Tab.Text = TransMsg(30143);
            this.proj3Tab.UseVisualStyleBackColor = true;
            // 
            // proj3Panel
            // 
            this.proj3Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.proj3Panel.Location = new System.Drawing.Point(3, 3);
            this.proj3Panel.Name = "PnlBaseProj3";
            this.proj3Panel.Size = new System.Drawing.Size(150, 98);
            this.proj3Panel.SplitterDistance = 70;
            this.proj3Panel.TabIndex = 0;
            // 
            // proj4Tab
            // 
            this.proj4Tab.Controls.Add(this.proj4Panel);
            this.proj4Tab.Location = new System.Drawing.Point(4, 22);
            this.proj4Tab.Name = "TabProj4";
            this.proj4Tab.Padding = new System.Windows.Forms.Padding(3);
            this.proj4Tab.Size = new System.Drawing.Size(156, 104);
            this.proj4Tab.TabIndex = 4;
            this.proj4Tab.Text = TransMsg(30141);
            this.proj4Tab.UseVisualStyleBackColor = true;
            // 
            // proj4Panel
            // 
            this.proj4Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.proj4Panel.Location = new System.Drawing.Point(3, 3);
            this.proj4Panel.Name = "PnlBaseProj4";
            this.proj4Panel.Size = new System.Drawing.Size(150, 98);
            this.proj4Panel.SplitterDistance = 70;
            this.proj4Panel.TabIndex = 0;
            // 
            // listPanel
            // 
            this.listPanel.BackColor = System.Drawing.SystemColors.Control;
            this.listPanel.Location = new System.Drawing.Point(379, 408);
            this.listPanel.Name = "PnlNaviSeib";
            this.listPanel.Size = new System.Drawing.Size(69, 43);
            this.listPanel.TabIndex = 41;
            // 
            // subPanelBar
            // 
            this.subPanelBar._AllUpOnClosing = false;
            this.subPanelBar._Hint = "";
            this.subPanelBar.ClickThrough = false;
            this.subPanelBar.Dock = System.Windows.Forms.DockStyle.None;
            this.subPanelBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSeibTouroku,
            this.btnSeibCancel});
            this.subPanelBar.Location = new System.Drawing.Point(1392, 7);
            this.subPanelBar.Name = "BarNewSeiban";
            this.subPanelBar.Size = new System.Drawing.Size(35, 25);
            this.subPanelBar.TabIndex = 21;
            this.subPanelBar.Text = "BarNewSeiban";
            this.subPanelBar.Visible = false;
            // 
            // btnSeibTouroku
            // 
            this.btnSeibTouroku._WriteSelectedRows = true;
            this.btnSeibTouroku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSeibTouroku.ForeColor = System.Drawing.Color.Maroon;
            this.btnSeibTouroku.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeibTouroku.Image")));
            this.btnSeibTouroku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSeibTouroku.Name = "BtnSeibTouroku";
            this.btnSeibTouroku.Size = new System.Drawing.Size(35, 22);
            this.btnSeibTouroku.Text = TransMsg(27);
            this.btnSeibTouroku.ToolTipText = TransMsg(33496);
            this.btnSeibTouroku.Visible = false;
            this.btnSeibTouroku.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // btnSeibCancel
            // 
            this.btnSeibCancel._WriteSelectedRows = true;
            this.btnSeibCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSeibCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnSeibCancel.Image")));
            this.btnSeibCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSeibCancel.Name = "BtnSeibCancel";
            this.btnSeibCancel.Size = new System.Drawing.Size(57, 22);
            this.btnSeibCancel.Text = TransMsg(3770);
            this.btnSeibCancel.ToolTipText = TransMsg(33497);
            this.btnSeibCancel.Visible = false;
            this.btnSeibCancel.Click += new System.EventHandler(this.OnCancelClick);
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
            this.EditTreeJEda,
            this.btnMaster,
            this.EditTreeBEda,
            this.BtnTreeUe,
            this.BtnTreeOpen});
            this.BarTreeHeader.Location = new System.Drawing.Point(46, 275);
            this.BarTreeHeader.Name = "BarTreeHeader";
            this.BarTreeHeader.Size = new System.Drawing.Size(350, 25);
            this.BarTreeHeader.TabIndex = 98;
            // 
            // BtnTreeTenkai
            // 
            this.BtnTreeTenkai._WriteSelectedRows = true;
            this.BtnTreeTenkai.AccessibleName = "";
            this.BtnTreeTenkai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTreeTenkai.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeTenkai.Image")));
            this.BtnTreeTenkai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTreeTenkai.Name = "BtnTreeTenkai";
            this.BtnTreeTenkai.Size = new System.Drawing.Size(35, 22);
            this.BtnTreeTenkai.Text = TransMsg(4900);
            this.BtnTreeTenkai.ToolTipText = TransMsg(33498);
            this.BtnTreeTenkai.Click += new System.EventHandler(this.OnTreeSearchClick);
            // 
            // EditTreeSeib
            // 
            this.EditTreeSeib.Font = new System.Drawing.Font(TransMsg(46972), 9F);
            this.EditTreeSeib.Name = "EditTreeSeib";
            this.EditTreeSeib.Size = new System.Drawing.Size(120, 25);
            this.EditTreeSeib.ToolTipText = TransMsg(33499);
            // 
            // EditTreeJEda
            // 
            this.EditTreeJEda.Font = new System.Drawing.Font(TransMsg(46972), 9F);
            this.EditTreeJEda.Name = "EditTreeJEda";
            this.EditTreeJEda.Size = new System.Drawing.Size(25, 25);
            this.EditTreeJEda.ToolTipText = TransMsg(33501);
            // 
            // btnMaster
            // 
            this.btnMaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMaster.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnTank,
            this.btnJika,
            this.btnItem});
            this.btnMaster.Image = ((System.Drawing.Image)(resources.GetObject("BtnMaster.Image")));
            this.btnMaster.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMaster.Name = "BtnMaster";
            this.btnMaster.Size = new System.Drawing.Size(29, 22);
            this.btnMaster.Text = "toolStripDropDownButton1";
            this.btnMaster.ToolTipText = TransMsg(40238);
            // 
            // btnTank
            // 
            this.btnTank.Name = "BtnTank";
            this.btnTank.Size = new System.Drawing.Size(157, 22);
            this.btnTank.Text = TransMsg(759);
            // 
            // btnJika
            // 
            this.btnJika.Name = "BtnJika";
            this.btnJika.Size = new System.Drawing.Size(157, 22);
            this.btnJika.Text = TransMsg(13056);
            // 
            // btnItem
            // 
            this.btnItem.Name = "BtnItem";
            this.btnItem.Size = new System.Drawing.Size(157, 22);
            this.btnItem.Text = TransMsg(755);
            // 
            // EditTreeBEda
            // 
            this.EditTreeBEda.Font = new System.Drawing.Font(TransMsg(46972), 9F);
            this.EditTreeBEda.Name = "EditTreeBEda";
            this.EditTreeBEda.Size = new System.Drawing.Size(20, 25);
            this.EditTreeBEda.ToolTipText = TransMsg(33500);
            // 
            // BtnTreeUe
            // 
            this.BtnTreeUe._WriteSelectedRows = true;
            this.BtnTreeUe.AccessibleName = "";
            this.BtnTreeUe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTreeUe.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeUe.Image")));
            this.BtnTreeUe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTreeUe.Name = "BtnTreeUe";
            this.BtnTreeUe.Size = new System.Drawing.Size(33, 22);
            this.BtnTreeUe.Text = TransMsg(4711);
            this.BtnTreeUe.ToolTipText = TransMsg(33502);
            this.BtnTreeUe.Click += new System.EventHandler(this.OnTreeTopNodeExpand);
            // 
            // BtnTreeOpen
            // 
            this.BtnTreeOpen._WriteSelectedRows = true;
            this.BtnTreeOpen.AccessibleName = "";
            this.BtnTreeOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTreeOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeOpen.Image")));
            this.BtnTreeOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTreeOpen.Name = "BtnTreeOpen";
            this.BtnTreeOpen.Size = new System.Drawing.Size(30, 22);
            this.BtnTreeOpen.Text = TransMsg(5865);
            this.BtnTreeOpen.ToolTipText = TransMsg(34086);
            this.BtnTreeOpen.Click += new System.EventHandler(this.ToggleTreeView);
            // 
            // EditPanel
            // 
            this.EditPanel._BtnCancelText = TransMsg(3770);
            this.EditPanel._BtnDoText = TransMsg(3988);
            this.EditPanel._CanClose = true;
            this.EditPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.EditPanel._HeaderText = TransMsg(33481);
            this.EditPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EditPanel.Controls.Add(this.EditNewJEda);
            this.EditPanel.Controls.Add(this.EditOrgJEda);
            this.EditPanel.Controls.Add(this.EditNewSeiban);
            this.EditPanel.Controls.Add(this.EditNewBEda);
            this.EditPanel.Controls.Add(this.EditNewKVol);
            this.EditPanel.Controls.Add(this.EditOrgBEda);
            this.EditPanel.Controls.Add(this.labelNewHeader);
            this.EditPanel.Controls.Add(this.EditNewNDate);
            this.EditPanel.Controls.Add(this.labelOrgHeader);
            this.EditPanel.Controls.Add(this.EditOrgSeiban);
            this.EditPanel.Controls.Add(this.EditOrgKVol);
            this.EditPanel.Controls.Add(this.EditOrgNDate);
            this.EditPanel.Location = new System.Drawing.Point(939, 193);
            this.EditPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.EditPanel.Name = "PnlFukusha";
            this.EditPanel.OriginalHeight = 0;
            this.EditPanel.OriginalWidth = 0;
            this.EditPanel.Size = new System.Drawing.Size(474, 227);
            this.EditPanel.TabIndex = 105;
            this.EditPanel.Visible = false;
            // 
            // EditNewJEda
            // 
            this.EditNewJEda._BackColor = System.Drawing.Color.White;
            this.EditNewJEda._BxLeft = 110;
            this.EditNewJEda._Caption = TransMsg(2278);
            this.EditNewJEda._DataField = null;
            this.EditNewJEda._DspOrder = 0;
            this.EditNewJEda._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditNewJEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewJEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditNewJEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewJEda._MaxLen = 0;
            this.EditNewJEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewJEda._OrgBxWidth = 96;
            this.EditNewJEda._OrgReadOnly = false;
            this.EditNewJEda._PullDownList = "";
            this.EditNewJEda._ReadOnly = false;
            this.EditNewJEda._RowCount = 0;
            this.EditNewJEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditNewJEda._StrVal = "";
            this.EditNewJEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditNewJEda._UseAddBtn1 = false;
            this.EditNewJEda._UseAddBtn2 = false;
            this.EditNewJEda._UseSearchBtn = true;
            this.EditNewJEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditNewJEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewJEda.Location = new System.Drawing.Point(233, 121);
            this.EditNewJEda.Name = "EditNewJEda";
            this.EditNewJEda.Size = new System.Drawing.Size(210, 21);
            this.EditNewJEda.TabIndex = 30;
            this.EditNewJEda.Tag = "7";
            // 
            // EditOrgJEda
            // 
            this.EditOrgJEda.EditorWidth = 100;
            this.EditOrgJEda._Caption = TransMsg(2278);
            this.EditOrgJEda._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgJEda._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditOrgJEda._HintMsg = null;
            this.EditOrgJEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgJEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditOrgJEda.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgJEda.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgJEda._PropertyName = "";
            this.EditOrgJEda._RowCount = 0;
            this.EditOrgJEda._StrVal = "1";
            this.EditOrgJEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.EditOrgJEda._UseSSBinding = false;
            this.EditOrgJEda.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgJEda.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditOrgJEda.Location = new System.Drawing.Point(21, 121);
            this.EditOrgJEda.Name = "EditOrgJEda";
            this.EditOrgJEda.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditOrgJEda.Size = new System.Drawing.Size(173, 20);
            this.EditOrgJEda.TabIndex = 25;
            this.EditOrgJEda.Tag = "2";
            this.EditOrgJEda.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.EditOrgJEda.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgJEda.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditNewSeiban
            // 
            this.EditNewSeiban._BackColor = System.Drawing.Color.White;
            this.EditNewSeiban._BxLeft = 110;
            this.EditNewSeiban._Caption = TransMsg(18421);
            this.EditNewSeiban._DataField = "SEIBAN";
            this.EditNewSeiban._DspOrder = 0;
            this.EditNewSeiban._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditNewSeiban._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewSeiban._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditNewSeiban._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewSeiban._MaxLen = 0;
            this.EditNewSeiban._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewSeiban._OrgBxWidth = 96;
            this.EditNewSeiban._OrgReadOnly = false;
            this.EditNewSeiban._PullDownList = "";
            this.EditNewSeiban._ReadOnly = false;
            this.EditNewSeiban._RowCount = 0;
            this.EditNewSeiban._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditNewSeiban._StrVal = "";
            this.EditNewSeiban._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditNewSeiban._UseAddBtn1 = false;
            this.EditNewSeiban._UseAddBtn2 = false;
            this.EditNewSeiban._UseSearchBtn = true;
            this.EditNewSeiban.BackColor = System.Drawing.SystemColors.Control;
            this.EditNewSeiban.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewSeiban.Location = new System.Drawing.Point(233, 69);
            this.EditNewSeiban.Name = "EditNewSeiban";
            this.EditNewSeiban.Size = new System.Drawing.Size(210, 21);
            this.EditNewSeiban.TabIndex = 28;
            this.EditNewSeiban.Tag = "5";
            // 
            // EditNewBEda
            // 
            this.EditNewBEda._BackColor = System.Drawing.Color.White;
            this.EditNewBEda._BxLeft = 110;
            this.EditNewBEda._Caption = TransMsg(12880);
            this.EditNewBEda._DataField = null;
            this.EditNewBEda._DspOrder = 0;
            this.EditNewBEda._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditNewBEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewBEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditNewBEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewBEda._MaxLen = 0;
            this.EditNewBEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewBEda._OrgBxWidth = 96;
            this.EditNewBEda._OrgReadOnly = false;
            this.EditNewBEda._PullDownList = "";
            this.EditNewBEda._ReadOnly = false;
            this.EditNewBEda._RowCount = 0;
            this.EditNewBEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditNewBEda._StrVal = "";
            this.EditNewBEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditNewBEda._UseAddBtn1 = false;
            this.EditNewBEda._UseAddBtn2 = false;
            this.EditNewBEda._UseSearchBtn = true;
            this.EditNewBEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditNewBEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewBEda.Location = new System.Drawing.Point(233, 95);
            this.EditNewBEda.Name = "EditNewBEda";
            this.EditNewBEda.Size = new System.Drawing.Size(210, 21);
            this.EditNewBEda.TabIndex = 29;
            this.EditNewBEda.Tag = "6";
            // 
            // EditNewKVol
            // 
            this.EditNewKVol._BackColor = System.Drawing.Color.White;
            this.EditNewKVol._BxLeft = 110;
            this.EditNewKVol._Caption = TransMsg(1176);
            this.EditNewKVol._DataField = null;
            this.EditNewKVol._DspOrder = 0;
            this.EditNewKVol._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditNewKVol._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewKVol._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditNewKVol._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewKVol._MaxLen = 0;
            this.EditNewKVol._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewKVol._OrgBxWidth = 96;
            this.EditNewKVol._OrgReadOnly = false;
            this.EditNewKVol._PullDownList = "";
            this.EditNewKVol._ReadOnly = false;
            this.EditNewKVol._RowCount = 0;
            this.EditNewKVol._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditNewKVol._StrVal = "";
            this.EditNewKVol._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditNewKVol._UseAddBtn1 = false;
            this.EditNewKVol._UseAddBtn2 = false;
            this.EditNewKVol._UseSearchBtn = true;
            this.EditNewKVol.BackColor = System.Drawing.SystemColors.Control;
            this.EditNewKVol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewKVol.Location = new System.Drawing.Point(233, 173);
            this.EditNewKVol.Name = "EditNewKVol";
            this.EditNewKVol.Size = new System.Drawing.Size(210, 21);
            this.EditNewKVol.TabIndex = 32;
            this.EditNewKVol.Tag = "9";
            // 
            // EditOrgBEda
            // 
            this.EditOrgBEda.EditorWidth = 100;
            this.EditOrgBEda._Caption = TransMsg(12880);
            this.EditOrgBEda._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgBEda._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditOrgBEda._HintMsg = null;
            this.EditOrgBEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgBEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditOrgBEda.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgBEda.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgBEda._PropertyName = "";
            this.EditOrgBEda._RowCount = 0;
            this.EditOrgBEda._StrVal = "0";
            this.EditOrgBEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.EditOrgBEda._UseSSBinding = false;
            this.EditOrgBEda.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgBEda.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditOrgBEda.Location = new System.Drawing.Point(21, 95);
            this.EditOrgBEda.Name = "EditOrgBEda";
            this.EditOrgBEda.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditOrgBEda.Size = new System.Drawing.Size(173, 20);
            this.EditOrgBEda.TabIndex = 24;
            this.EditOrgBEda.Tag = "1";
            this.EditOrgBEda.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.EditOrgBEda.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgBEda.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // labelNewHeader
            // 
            this.labelNewHeader.AutoSize = true;
            this.labelNewHeader.Location = new System.Drawing.Point(313, 41);
            this.labelNewHeader.Name = "label12";
            this.labelNewHeader.Size = new System.Drawing.Size(41, 12);
            this.labelNewHeader.TabIndex = 8;
            this.labelNewHeader.Text = TransMsg(33820);
            // 
            // EditNewNDate
            // 
            this.EditNewNDate._BackColor = System.Drawing.Color.White;
            this.EditNewNDate._BxLeft = 110;
            this.EditNewNDate._Caption = TransMsg(3249);
            this.EditNewNDate._DataField = null;
            this.EditNewNDate._DspOrder = 0;
            this.EditNewNDate._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditNewNDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewNDate._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditNewNDate._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewNDate._MaxLen = 0;
            this.EditNewNDate._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditNewNDate._OrgBxWidth = 96;
            this.EditNewNDate._OrgReadOnly = false;
            this.EditNewNDate._PullDownList = "";
            this.EditNewNDate._ReadOnly = false;
            this.EditNewNDate._RowCount = 0;
            this.EditNewNDate._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
            this.EditNewNDate._StrVal = "";
            this.EditNewNDate._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditNewNDate._UseAddBtn1 = false;
            this.EditNewNDate._UseAddBtn2 = false;
            this.EditNewNDate._UseSearchBtn = true;
            this.EditNewNDate.BackColor = System.Drawing.SystemColors.Control;
            this.EditNewNDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditNewNDate.Location = new System.Drawing.Point(233, 147);
            this.EditNewNDate.Name = "EditNewNDate";
            this.EditNewNDate.Size = new System.Drawing.Size(210, 21);
            this.EditNewNDate.TabIndex = 31;
            this.EditNewNDate.Tag = "8";
            this.EditNewNDate.Validating += new System.ComponentModel.CancelEventHandler(this.OnDateFieldValidating);
            // 
            // labelOrgHeader
            // 
            this.labelOrgHeader.AutoSize = true;
            this.labelOrgHeader.Location = new System.Drawing.Point(85, 41);
            this.labelOrgHeader.Name = "label11";
            this.labelOrgHeader.Size = new System.Drawing.Size(41, 12);
            this.labelOrgHeader.TabIndex = 4;
            this.labelOrgHeader.Text = TransMsg(33821);
            // 
            // EditOrgSeiban
            // 
            this.EditOrgSeiban.EditorWidth = 100;
            this.EditOrgSeiban._Caption = TransMsg(2277);
            this.EditOrgSeiban._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgSeiban._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditOrgSeiban._HintMsg = null;
            this.EditOrgSeiban._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgSeiban._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditOrgSeiban.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgSeiban.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgSeiban._PropertyName = "";
            this.EditOrgSeiban._RowCount = 0;
            this.EditOrgSeiban._StrVal = "";
            this.EditOrgSeiban._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.EditOrgSeiban._UseSSBinding = false;
            this.EditOrgSeiban.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgSeiban.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditOrgSeiban.Location = new System.Drawing.Point(21, 70);
            this.EditOrgSeiban.Name = "EditOrgSeiban";
            this.EditOrgSeiban.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditOrgSeiban.Size = new System.Drawing.Size(173, 20);
            this.EditOrgSeiban.TabIndex = 23;
            this.EditOrgSeiban.Tag = "0";
            this.EditOrgSeiban.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditOrgSeiban.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgSeiban.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditOrgKVol
            // 
            this.EditOrgKVol.EditorWidth = 100;
            this.EditOrgKVol._Caption = TransMsg(1176);
            this.EditOrgKVol._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgKVol._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditOrgKVol._HintMsg = null;
            this.EditOrgKVol._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgKVol._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditOrgKVol.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgKVol.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgKVol._PropertyName = "";
            this.EditOrgKVol._RowCount = 0;
            this.EditOrgKVol._StrVal = "";
            this.EditOrgKVol._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.EditOrgKVol._UseSSBinding = false;
            this.EditOrgKVol.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgKVol.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditOrgKVol.Location = new System.Drawing.Point(21, 173);
            this.EditOrgKVol.Name = "EditOrgKVol";
            this.EditOrgKVol.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditOrgKVol.Size = new System.Drawing.Size(173, 20);
            this.EditOrgKVol.TabIndex = 27;
            this.EditOrgKVol.Tag = "4";
            this.EditOrgKVol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.EditOrgKVol.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgKVol.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditOrgNDate
            // 
            this.EditOrgNDate.EditorWidth = 100;
            this.EditOrgNDate._Caption = TransMsg(3249);
            this.EditOrgNDate._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgNDate._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditOrgNDate._HintMsg = null;
            this.EditOrgNDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgNDate._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditOrgNDate.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgNDate.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditOrgNDate._PropertyName = "";
            this.EditOrgNDate._RowCount = 0;
            this.EditOrgNDate._StrVal = "";
            this.EditOrgNDate._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.EditOrgNDate._UseSSBinding = false;
            this.EditOrgNDate.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgNDate.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditOrgNDate.Location = new System.Drawing.Point(21, 147);
            this.EditOrgNDate.Name = "EditOrgNDate";
            this.EditOrgNDate.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditOrgNDate.Size = new System.Drawing.Size(173, 20);
            this.EditOrgNDate.TabIndex = 26;
            this.EditOrgNDate.Tag = "3";
            this.EditOrgNDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditOrgNDate.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditOrgNDate.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            this.EditOrgNDate.Validating += new System.ComponentModel.CancelEventHandler(this.OnDateFieldValidating);
            // 
            // teikPanelSwitcher
            // 
            this.teikPanelSwitcher._BtnCancelText = TransMsg(3770);
            this.teikPanelSwitcher._BtnDoText = TransMsg(3988);
            this.teikPanelSwitcher._CanClose = true;
            this.teikPanelSwitcher._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.teikPanelSwitcher._HeaderText = TransMsg(33822);
            this.teikPanelSwitcher.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.teikPanelSwitcher.Controls.Add(this.teikTabControl);
            this.teikPanelSwitcher.Location = new System.Drawing.Point(866, 235);
            this.teikPanelSwitcher.MinimumSize = new System.Drawing.Size(100, 28);
            this.teikPanelSwitcher.Name = "PnlTeik";
            this.teikPanelSwitcher.OriginalHeight = 0;
            this.teikPanelSwitcher.OriginalWidth = 0;
            this.teikPanelSwitcher.Size = new System.Drawing.Size(499, 333);
            this.teikPanelSwitcher.TabIndex = 103;
            this.teikPanelSwitcher.Visible = false;
            // 
            // teikTabControl
            // 
            this.teikTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teikTabControl.Controls.Add(this.tabTeikNew);
            this.teikTabControl.Controls.Add(this.tabTeikTuika);
            this.teikTabControl.Location = new System.Drawing.Point(3, 33);
            this.teikTabControl.Name = "tabControl2";
            this.teikTabControl.SelectedIndex = 0;
            this.teikTabControl.Size = new System.Drawing.Size(495, 298);
            this.teikTabControl.TabIndex = 8;
            this.teikTabControl.TabStop = false;
            // 
            // tabTeikNew
            // 
            this.tabTeikNew.Controls.Add(this.labelTeikNewNote);
            this.tabTeikNew.Controls.Add(this.btnNewFromTeik);
            this.tabTeikNew.Controls.Add(this.labelTeikNewDate);
            this.tabTeikNew.Controls.Add(this.EditTeikProjJEdaNew);
            this.tabTeikNew.Controls.Add(this.EditTeikSeibanNew);
            this.tabTeikNew.Controls.Add(this.EditTeikNDateNew);
            this.tabTeikNew.Controls.Add(this.EditTeikBEdaNew);
            this.tabTeikNew.Controls.Add(this.EditTeikKVolNew);
            this.tabTeikNew.Controls.Add(this.labelTeikNewStatus);
            this.tabTeikNew.Controls.Add(this.EditTeikJEdaNew);
            this.tabTeikNew.Controls.Add(this.EditTeikPCodeNew);
            this.tabTeikNew.Location = new System.Drawing.Point(4, 22);
            this.tabTeikNew.Name = "TabTeikNew";
            this.tabTeikNew.Padding = new System.Windows.Forms.Padding(3);
            this.tabTeikNew.Size = new System.Drawing.Size(487, 272);
            this.tabTeikNew.TabIndex = 1;
            this.tabTeikNew.Text = TransMsg(42016);
            this.tabTeikNew.UseVisualStyleBackColor = true;
            // 
            // labelTeikNewNote
            // 
            this.labelTeikNewNote.Location = new System.Drawing.Point(74, 23);
            this.labelTeikNewNote.Name = "label8";
            this.labelTeikNewNote.Size = new System.Drawing.Size(346, 44);
            this.labelTeikNewNote.TabIndex = 30;
            this.labelTeikNewNote.Text = TransMsg(42113);
            // 
            // btnNewFromTeik
            // 
            this.btnNewFromTeik.Location = new System.Drawing.Point(200, 234);
            this.btnNewFromTeik.Name = "BtnNewFromTeik";
            this.btnNewFromTeik.Size = new System.Drawing.Size(75, 23);
            this.btnNewFromTeik.TabIndex = 24;
            this.btnNewFromTeik.Text = TransMsg(3988);
            this.btnNewFromTeik.UseVisualStyleBackColor = true;
            this.btnNewFromTeik.Click += new System.EventHandler(this.SaveTeikEntry);
            // 
            // labelTeikNewDate
            // 
            this.labelTeikNewDate.AutoSize = true;
            this.labelTeikNewDate.Location = new System.Drawing.Point(306, 80);
            this.labelTeikNewDate.Name = "label6";
            this.labelTeikNewDate.Size = new System.Drawing.Size(80, 12);
            this.labelTeikNewDate.TabIndex = 29;
            this.labelTeikNewDate.Text = TransMsg(18092);
            // 
            // EditTeikProjJEdaNew
            // 
            this.EditTeikProjJEdaNew._BackColor = System.Drawing.Color.White;
            this.EditTeikProjJEdaNew._BxLeft = 110;
            this.EditTeikProjJEdaNew._Caption = TransMsg(2278);
            this.EditTeikProjJEdaNew._DataField = null;
            this.EditTeikProjJEdaNew._DspOrder = 0;
            this.EditTeikProjJEdaNew._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditTeikProjJEdaNew._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikProjJEdaNew._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikProjJEdaNew._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikProjJEdaNew._MaxLen = 0;
            this.EditTeikProjJEdaNew._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikProjJEdaNew._OrgBxWidth = 96;
            this.EditTeikProjJEdaNew._OrgReadOnly = false;
            this.EditTeikProjJEdaNew._PullDownList = "";
            this.EditTeikProjJEdaNew._ReadOnly = false;
            this.EditTeikProjJEdaNew._RowCount = 0;
            this.EditTeikProjJEdaNew._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditTeikProjJEdaNew._StrVal = "1";
            this.EditTeikProjJEdaNew._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikProjJEdaNew._UseAddBtn1 = false;
            this.EditTeikProjJEdaNew._UseAddBtn2 = false;
            this.EditTeikProjJEdaNew._UseSearchBtn = true;
            this.EditTeikProjJEdaNew.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikProjJEdaNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikProjJEdaNew.Location = new System.Drawing.Point(257, 148);
            this.EditTeikProjJEdaNew.Name = "EditTeikProjJEdaNew";
            this.EditTeikProjJEdaNew.Size = new System.Drawing.Size(210, 21);
            this.EditTeikProjJEdaNew.TabIndex = 21;
            this.EditTeikProjJEdaNew.Tag = "4";
            // 
            // EditTeikSeibanNew
            // 
            this.EditTeikSeibanNew._BackColor = System.Drawing.Color.White;
            this.EditTeikSeibanNew._BxLeft = 110;
            this.EditTeikSeibanNew._Caption = TransMsg(2277);
            this.EditTeikSeibanNew._DataField = "SEIBAN";
            this.EditTeikSeibanNew._DspOrder = 0;
            this.EditTeikSeibanNew._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditTeikSeibanNew._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikSeibanNew._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikSeibanNew._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikSeibanNew._MaxLen = 0;
            this.EditTeikSeibanNew._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikSeibanNew._OrgBxWidth = 96;
            this.EditTeikSeibanNew._OrgReadOnly = false;
            this.EditTeikSeibanNew._PullDownList = "";
            this.EditTeikSeibanNew._ReadOnly = false;
            this.EditTeikSeibanNew._RowCount = 0;
            this.EditTeikSeibanNew._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditTeikSeibanNew._StrVal = "";
            this.EditTeikSeibanNew._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikSeibanNew._UseAddBtn1 = false;
            this.EditTeikSeibanNew._UseAddBtn2 = false;
            this.EditTeikSeibanNew._UseSearchBtn = true;
            this.EditTeikSeibanNew.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikSeibanNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikSeibanNew.Location = new System.Drawing.Point(257, 102);
            this.EditTeikSeibanNew.Name = "EditTeikSeibanNew";
            this.EditTeikSeibanNew.Size = new System.Drawing.Size(210, 21);
            this.EditTeikSeibanNew.TabIndex = 19;
            this.EditTeikSeibanNew.Tag = "2";
            // 
            // EditTeikNDateNew
            // 
            this.EditTeikNDateNew._BackColor = System.Drawing.Color.White;
            this.EditTeikNDateNew._BxLeft = 110;
            this.EditTeikNDateNew._Caption = TransMsg(3249);
            this.EditTeikNDateNew._DataField = null;
            this.EditTeikNDateNew._DspOrder = 0;
            this.EditTeikNDateNew._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditTeikNDateNew._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikNDateNew._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikNDateNew._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikNDateNew._MaxLen = 0;
            this.EditTeikNDateNew._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikNDateNew._OrgBxWidth = 96;
            this.EditTeikNDateNew._OrgReadOnly = false;
            this.EditTeikNDateNew._PullDownList = "";
            this.EditTeikNDateNew._ReadOnly = false;
            this.EditTeikNDateNew._RowCount = 0;
            this.EditTeikNDateNew._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
            this.EditTeikNDateNew._StrVal = "";
            this.EditTeikNDateNew._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikNDateNew._UseAddBtn1 = false;
            this.EditTeikNDateNew._UseAddBtn2 = false;
            this.EditTeikNDateNew._UseSearchBtn = true;
            this.EditTeikNDateNew.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikNDateNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikNDateNew.Location = new System.Drawing.Point(257, 171);
            this.EditTeikNDateNew.Name = "EditTeikNDateNew";
            this.EditTeikNDateNew.Size = new System.Drawing.Size(210, 21);
            this.EditTeikNDateNew.TabIndex = 22;
            this.EditTeikNDateNew.Tag = "5";
            this.EditTeikNDateNew.Validating += new System.ComponentModel.CancelEventHandler(this.OnDateFieldValidating);
            // 
            // EditTeikBEdaNew
            // 
            this.EditTeikBEdaNew._BackColor = System.Drawing.Color.White;
            this.EditTeikBEdaNew._BxLeft = 110;
            this.EditTeikBEdaNew._Caption = TransMsg(12880);
            this.EditTeikBEdaNew._DataField = null;
            this.EditTeikBEdaNew._DspOrder = 0;
            this.EditTeikBEdaNew._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditTeikBEdaNew._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikBEdaNew._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikBEdaNew._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikBEdaNew._MaxLen = 0;
            this.EditTeikBEdaNew._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikBEdaNew._OrgBxWidth = 96;
            this.EditTeikBEdaNew._OrgReadOnly = false;
            this.EditTeikBEdaNew._PullDownList = "";
            this.EditTeikBEdaNew._ReadOnly = false;
            this.EditTeikBEdaNew._RowCount = 0;
            this.EditTeikBEdaNew._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditTeikBEdaNew._StrVal = "0";
            this.EditTeikBEdaNew._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikBEdaNew._UseAddBtn1 = false;
            this.EditTeikBEdaNew._UseAddBtn2 = false;
            this.EditTeikBEdaNew._UseSearchBtn = true;
            this.EditTeikBEdaNew.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikBEdaNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikBEdaNew.Location = new System.Drawing.Point(257, 125);
            this.EditTeikBEdaNew.Name = "EditTeikBEdaNew";
            this.EditTeikBEdaNew.Size = new System.Drawing.Size(210, 21);
            this.EditTeikBEdaNew.TabIndex = 20;
            this.EditTeikBEdaNew.Tag = "3";
            // 
            // EditTeikKVolNew
            // 
            this.EditTeikKVolNew._BackColor = System.Drawing.Color.White;
            this.EditTeikKVolNew._BxLeft = 110;
            this.EditTeikKVolNew._Caption = TransMsg(1176);
            this.EditTeikKVolNew._DataField = null;
            this.EditTeikKVolNew._DspOrder = 0;
            this.EditTeikKVolNew._FieldType = AlneNix.AppGlobals.TFieldType.ftDecimal;
            this.EditTeikKVolNew._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikKVolNew._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikKVolNew._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikKVolNew._MaxLen = 0;
            this.EditTeikKVolNew._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikKVolNew._OrgBxWidth = 96;
            this.EditTeikKVolNew._OrgReadOnly = false;
            this.EditTeikKVolNew._PullDownList = "";
            this.EditTeikKVolNew._ReadOnly = false;
            this.EditTeikKVolNew._RowCount = 0;
            this.EditTeikKVolNew._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditTeikKVolNew._StrVal = "";
            this.EditTeikKVolNew._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikKVolNew._UseAddBtn1 = false;
            this.EditTeikKVolNew._UseAddBtn2 = false;
            this.EditTeikKVolNew._UseSearchBtn = true;
            this.EditTeikKVolNew.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikKVolNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikKVolNew.Location = new System.Drawing.Point(257, 194);
            this.EditTeikKVolNew.Name = "EditTeikKVolNew";
            this.EditTeikKVolNew.Size = new System.Drawing.Size(210, 21);
            this.EditTeikKVolNew.TabIndex = 23;
            this.EditTeikKVolNew.Tag = "6";
            // 
            // labelTeikNewStatus
            // 
            this.labelTeikNewStatus.AutoSize = true;
            this.labelTeikNewStatus.Location = new System.Drawing.Point(71, 80);
            this.labelTeikNewStatus.Name = "label7";
            this.labelTeikNewStatus.Size = new System.Drawing.Size(78, 12);
            this.labelTeikNewStatus.TabIndex = 23;
            this.labelTeikNewStatus.Text = TransMsg(35106);
            // 
            // EditTeikJEdaNew
            // 
            this.EditTeikJEdaNew._BackColor = System.Drawing.Color.White;
            this.EditTeikJEdaNew._BxLeft = 110;
            this.EditTeikJEdaNew._Caption = TransMsg(2278);
            this.EditTeikJEdaNew._DataField = null;
            this.EditTeikJEdaNew._DspOrder = 0;
            this.EditTeikJEdaNew._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditTeikJEdaNew._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikJEdaNew._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikJEdaNew._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikJEdaNew._MaxLen = 0;
            this.EditTeikJEdaNew._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikJEdaNew._OrgBxWidth = 96;
            this.EditTeikJEdaNew._OrgReadOnly = false;
            this.EditTeikJEdaNew._PullDownList = "";
            this.EditTeikJEdaNew._ReadOnly = false;
            this.EditTeikJEdaNew._RowCount = 0;
            this.EditTeikJEdaNew._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditTeikJEdaNew._StrVal = "1";
            this.EditTeikJEdaNew._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikJEdaNew._UseAddBtn1 = false;
            this.EditTeikJEdaNew._UseAddBtn2 = false;
            this.EditTeikJEdaNew._UseSearchBtn = true;
            this.EditTeikJEdaNew.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikJEdaNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikJEdaNew.Location = new System.Drawing.Point(13, 125);
            this.EditTeikJEdaNew.Name = "EditTeikJEdaNew";
            this.EditTeikJEdaNew.Size = new System.Drawing.Size(210, 21);
            this.EditTeikJEdaNew.TabIndex = 18;
            this.EditTeikJEdaNew.Tag = "1";
            // 
            // EditTeikPCodeNew
            // 
            this.EditTeikPCodeNew._BackColor = System.Drawing.Color.White;
            this.EditTeikPCodeNew._BxLeft = 110;
            this.EditTeikPCodeNew._Caption = TransMsg(33823);
            this.EditTeikPCodeNew._DataField = "PCODE";
            this.EditTeikPCodeNew._DspOrder = 0;
            this.EditTeikPCodeNew._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditTeikPCodeNew._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikPCodeNew._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikPCodeNew._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikPCodeNew._MaxLen = 0;
            this.EditTeikPCodeNew._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikPCodeNew._OrgBxWidth = 96;
            this.EditTeikPCodeNew._OrgReadOnly = false;
            this.EditTeikPCodeNew._PullDownList = "";
            this.EditTeikPCodeNew._ReadOnly = false;
            this.EditTeikPCodeNew._RowCount = 0;
            this.EditTeikPCodeNew._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditTeikPCodeNew._StrVal = "";
            this.EditTeikPCodeNew._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikPCodeNew._UseAddBtn1 = false;
            this.EditTeikPCodeNew._UseAddBtn2 = false;
            this.EditTeikPCodeNew._UseSearchBtn = true;
            this.EditTeikPCodeNew.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikPCodeNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikPCodeNew.Location = new System.Drawing.Point(13, 102);
            this.EditTeikPCodeNew.Name = "EditTeikPCodeNew";
            this.EditTeikPCodeNew.Size = new System.Drawing.Size(210, 21);
            this.EditTeikPCodeNew.TabIndex = 17;
            this.EditTeikPCodeNew.Tag = "0";
            // 
            // tabTeikTuika
            // 
            this.tabTeikTuika.Controls.Add(this.labelTeikTuikaNote);
            this.tabTeikTuika.Controls.Add(this.btnTuikaFromTeik);
            this.tabTeikTuika.Controls.Add(this.labelTeikTuikaDate);
            this.tabTeikTuika.Controls.Add(this.labelTeikTuikaStatus);
            this.tabTeikTuika.Controls.Add(this.EditTeikProjJEda);
            this.tabTeikTuika.Controls.Add(this.EditTeikJEda);
            this.tabTeikTuika.Controls.Add(this.EditTeikPCode);
            this.tabTeikTuika.Controls.Add(this.EditTeikSeiban);
            this.tabTeikTuika.Controls.Add(this.EditTeikNDate);
            this.tabTeikTuika.Controls.Add(this.EditTeikBEda);
            this.tabTeikTuika.Controls.Add(this.EditTeikKVol);
            this.tabTeikTuika.Location = new System.Drawing.Point(4, 22);
            this.tabTeikTuika.Name = "TabTeikTuika";
            this.tabTeikTuika.Padding = new System.Windows.Forms.Padding(3);
            this.tabTeikTuika.Size = new System.Drawing.Size(487, 272);
            this.tabTeikTuika.TabIndex = 2;
            this.tabTeikTuika.Text = TransMsg(19061);
            this.tabTeikTuika.UseVisualStyleBackColor = true;
            // 
            // labelTeikTuikaNote
            // 
            this.labelTeikTuikaNote.Location = new System.Drawing.Point(74, 23);
            this.labelTeikTuikaNote.Name = "label9";
            this.labelTeikTuikaNote.Size = new System.Drawing.Size(351, 42);
            this.labelTeikTuikaNote.TabIndex = 31;
            this.labelTeikTuikaNote.Text = TransMsg(43064) + "。";
            // 
            // btnTuikaFromTeik
            // 
            this.btnTuikaFromTeik.Location = new System.Drawing.Point(200, 234);
            this.btnTuikaFromTeik.Name = "BtnTuikaFromTeik";
            this.btnTuikaFromTeik.Size = new System.Drawing.Size(75, 23);
            this.btnTuikaFromTeik.TabIndex = 24;
            this.btnTuikaFromTeik.Text = TransMsg(3988);
            this.btnTuikaFromTeik.UseVisualStyleBackColor = true;
            this.btnTuikaFromTeik.Click += new System.EventHandler(this.SaveTeikEntry);
            // 
            // labelTeikTuikaDate
            // 
            this.labelTeikTuikaDate.AutoSize = true;
            this.labelTeikTuikaDate.Location = new System.Drawing.Point(306, 80);
            this.labelTeikTuikaDate.Name = "label5";
            this.labelTeikTuikaDate.Size = new System.Drawing.Size(80, 12);
            this.labelTeikTuikaDate.TabIndex = 26;
            this.labelTeikTuikaDate.Text = TransMsg(18092);
            // 
            // labelTeikTuikaStatus
            // 
            this.labelTeikTuikaStatus.AutoSize = true;
            this.labelTeikTuikaStatus.Location = new System.Drawing.Point(71, 80);
            this.labelTeikTuikaStatus.Name = "label2";
            this.labelTeikTuikaStatus.Size = new System.Drawing.Size(78, 12);
            this.labelTeikTuikaStatus.TabIndex = 25;
            this.labelTeikTuikaStatus.Text = TransMsg(35106);
            // 
            // EditTeikProjJEda
            // 
            this.EditTeikProjJEda._BackColor = System.Drawing.Color.White;
            this.EditTeikProjJEda._BxLeft = 110;
            this.EditTeikProjJEda._Caption = TransMsg(2278);
            this.EditTeikProjJEda._DataField = null;
            this.EditTeikProjJEda._DspOrder = 0;
            this.EditTeikProjJEda._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditTeikProjJEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikProjJEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikProjJEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikProjJEda._MaxLen = 0;
            this.EditTeikProjJEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikProjJEda._OrgBxWidth = 96;
            this.EditTeikProjJEda._OrgReadOnly = false;
            this.EditTeikProjJEda._PullDownList = "";
            this.EditTeikProjJEda._ReadOnly = false;
            this.EditTeikProjJEda._RowCount = 0;
            this.EditTeikProjJEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditTeikProjJEda._StrVal = "1";
            this.EditTeikProjJEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikProjJEda._UseAddBtn1 = false;
            this.EditTeikProjJEda._UseAddBtn2 = false;
            this.EditTeikProjJEda._UseSearchBtn = true;
            this.EditTeikProjJEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikProjJEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikProjJEda.Location = new System.Drawing.Point(257, 148);
            this.EditTeikProjJEda.Name = "EditTeikProjJEda";
            this.EditTeikProjJEda.Size = new System.Drawing.Size(210, 21);
            this.EditTeikProjJEda.TabIndex = 21;
            this.EditTeikProjJEda.Tag = "4";
            // 
            // EditTeikJEda
            // 
            this.EditTeikJEda._BackColor = System.Drawing.Color.White;
            this.EditTeikJEda._BxLeft = 110;
            this.EditTeikJEda._Caption = TransMsg(2278);
            this.EditTeikJEda._DataField = null;
            this.EditTeikJEda._DspOrder = 0;
            this.EditTeikJEda._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditTeikJEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikJEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikJEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikJEda._MaxLen = 0;
            this.EditTeikJEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikJEda._OrgBxWidth = 96;
            this.EditTeikJEda._OrgReadOnly = false;
            this.EditTeikJEda._PullDownList = "";
            this.EditTeikJEda._ReadOnly = false;
            this.EditTeikJEda._RowCount = 0;
            this.EditTeikJEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditTeikJEda._StrVal = "1";
            this.EditTeikJEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikJEda._UseAddBtn1 = false;
            this.EditTeikJEda._UseAddBtn2 = false;
            this.EditTeikJEda._UseSearchBtn = true;
            this.EditTeikJEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikJEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikJEda.Location = new System.Drawing.Point(13, 125);
            this.EditTeikJEda.Name = "EditTeikJEda";
            this.EditTeikJEda.Size = new System.Drawing.Size(210, 21);
            this.EditTeikJEda.TabIndex = 18;
            this.EditTeikJEda.Tag = "1";
            // 
            // EditTeikPCode
            // 
            this.EditTeikPCode._BackColor = System.Drawing.Color.White;
            this.EditTeikPCode._BxLeft = 110;
            this.EditTeikPCode._Caption = TransMsg(33823);
            this.EditTeikPCode._DataField = "PCODE";
            this.EditTeikPCode._DspOrder = 0;
            this.EditTeikPCode._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditTeikPCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikPCode._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikPCode._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikPCode._MaxLen = 0;
            this.EditTeikPCode._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikPCode._OrgBxWidth = 96;
            this.EditTeikPCode._OrgReadOnly = false;
            this.EditTeikPCode._PullDownList = "";
            this.EditTeikPCode._ReadOnly = false;
            this.EditTeikPCode._RowCount = 0;
            this.EditTeikPCode._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditTeikPCode._StrVal = "";
            this.EditTeikPCode._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikPCode._UseAddBtn1 = false;
            this.EditTeikPCode._UseAddBtn2 = false;
            this.EditTeikPCode._UseSearchBtn = true;
            this.EditTeikPCode.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikPCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikPCode.Location = new System.Drawing.Point(13, 102);
            this.EditTeikPCode.Name = "EditTeikPCode";
            this.EditTeikPCode.Size = new System.Drawing.Size(210, 21);
            this.EditTeikPCode.TabIndex = 17;
            this.EditTeikPCode.Tag = "0";
            // 
            // EditTeikSeiban
            // 
            this.EditTeikSeiban._BackColor = System.Drawing.Color.White;
            this.EditTeikSeiban._BxLeft = 110;
            this.EditTeikSeiban._Caption = TransMsg(2277);
            this.EditTeikSeiban._DataField = "SEIBAN";
            this.EditTeikSeiban._DspOrder = 0;
            this.EditTeikSeiban._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditTeikSeiban._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikSeiban._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikSeiban._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikSeiban._MaxLen = 0;
            this.EditTeikSeiban._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikSeiban._OrgBxWidth = 96;
            this.EditTeikSeiban._OrgReadOnly = false;
            this.EditTeikSeiban._PullDownList = "";
            this.EditTeikSeiban._ReadOnly = false;
            this.EditTeikSeiban._RowCount = 0;
            this.EditTeikSeiban._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditTeikSeiban._StrVal = "";
            this.EditTeikSeiban._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikSeiban._UseAddBtn1 = false;
            this.EditTeikSeiban._UseAddBtn2 = false;
            this.EditTeikSeiban._UseSearchBtn = true;
            this.EditTeikSeiban.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikSeiban.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikSeiban.Location = new System.Drawing.Point(257, 102);
            this.EditTeikSeiban.Name = "EditTeikSeiban";
            this.EditTeikSeiban.Size = new System.Drawing.Size(210, 21);
            this.EditTeikSeiban.TabIndex = 19;
            this.EditTeikSeiban.Tag = "2";
            // 
            // EditTeikNDate
            // 
            this.EditTeikNDate._BackColor = System.Drawing.Color.White;
            this.EditTeikNDate._BxLeft = 110;
            this.EditTeikNDate._Caption = TransMsg(3249);
            this.EditTeikNDate._DataField = null;
            this.EditTeikNDate._DspOrder = 0;
            this.EditTeikNDate._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditTeikNDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikNDate._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikNDate._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikNDate._MaxLen = 0;
            this.EditTeikNDate._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikNDate._OrgBxWidth = 96;
            this.EditTeikNDate._OrgReadOnly = false;
            this.EditTeikNDate._PullDownList = "";
            this.EditTeikNDate._ReadOnly = false;
            this.EditTeikNDate._RowCount = 0;
            this.EditTeikNDate._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
            this.EditTeikNDate._StrVal = "";
            this.EditTeikNDate._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikNDate._UseAddBtn1 = false;
            this.EditTeikNDate._UseAddBtn2 = false;
            this.EditTeikNDate._UseSearchBtn = true;
            this.EditTeikNDate.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikNDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikNDate.Location = new System.Drawing.Point(257, 171);
            this.EditTeikNDate.Name = "EditTeikNDate";
            this.EditTeikNDate.Size = new System.Drawing.Size(210, 21);
            this.EditTeikNDate.TabIndex = 22;
            this.EditTeikNDate.Tag = "5";
            this.EditTeikNDate.Validating += new System.ComponentModel.CancelEventHandler(this.OnDateFieldValidating);
            // 
            // EditTeikBEda
            // 
            this.EditTeikBEda._BackColor = System.Drawing.Color.White;
            this.EditTeikBEda._BxLeft = 110;
            this.EditTeikBEda._Caption = TransMsg(12880);
            this.EditTeikBEda._DataField = null;
            this.EditTeikBEda._DspOrder = 0;
            this.EditTeikBEda._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
            this.EditTeikBEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikBEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikBEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikBEda._MaxLen = 0;
            this.EditTeikBEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikBEda._OrgBxWidth = 96;
            this.EditTeikBEda._OrgReadOnly = false;
            this.EditTeikBEda._PullDownList = "";
            this.EditTeikBEda._ReadOnly = false;
            this.EditTeikBEda._RowCount = 0;
            this.EditTeikBEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditTeikBEda._StrVal = "0";
            this.EditTeikBEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikBEda._UseAddBtn1 = false;
            this.EditTeikBEda._UseAddBtn2 = false;
            this.EditTeikBEda._UseSearchBtn = true;
            this.EditTeikBEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikBEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikBEda.Location = new System.Drawing.Point(257, 125);
            this.EditTeikBEda.Name = "EditTeikBEda";
            this.EditTeikBEda.Size = new System.Drawing.Size(210, 21);
            this.EditTeikBEda.TabIndex = 20;
            this.EditTeikBEda.Tag = "3";
            // 
            // EditTeikKVol
            // 
            this.EditTeikKVol._BackColor = System.Drawing.Color.White;
            this.EditTeikKVol._BxLeft = 110;
            this.EditTeikKVol._Caption = TransMsg(1176);
            this.EditTeikKVol._DataField = null;
            this.EditTeikKVol._DspOrder = 0;
            this.EditTeikKVol._FieldType = AlneNix.AppGlobals.TFieldType.ftDecimal;
            this.EditTeikKVol._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikKVol._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditTeikKVol._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikKVol._MaxLen = 0;
            this.EditTeikKVol._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditTeikKVol._OrgBxWidth = 96;
            this.EditTeikKVol._OrgReadOnly = false;
            this.EditTeikKVol._PullDownList = "";
            this.EditTeikKVol._ReadOnly = false;
            this.EditTeikKVol._RowCount = 0;
            this.EditTeikKVol._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EditTeikKVol._StrVal = "";
            this.EditTeikKVol._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditTeikKVol._UseAddBtn1 = false;
            this.EditTeikKVol._UseAddBtn2 = false;
            this.EditTeikKVol._UseSearchBtn = true;
            this.EditTeikKVol.BackColor = System.Drawing.SystemColors.Control;
            this.EditTeikKVol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTeikKVol.Location = new System.Drawing.Point(257, 194);
            this.EditTeikKVol.Name = "EditTeikKVol";
            this.EditTeikKVol.Size = new System.Drawing.Size(210, 21);
            this.EditTeikKVol.TabIndex = 23;
            this.EditTeikKVol.Tag = "6";
            // 
            // viewSwitcher
            // 
            this.viewSwitcher._BtnCancelText = TransMsg(3770);
            this.viewSwitcher._BtnDoText = TransMsg(3852);
            this.viewSwitcher._CanClose = true;
            this.viewSwitcher._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.viewSwitcher._HeaderText = TransMsg(20778);
            this.viewSwitcher.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.viewSwitcher.Controls.Add(this.labelIraiAll);
            this.viewSwitcher.Controls.Add(this.btnIraiAll);
            this.viewSwitcher.Controls.Add(this.labelShanai);
            this.viewSwitcher.Controls.Add(this.btnShanai);
            this.viewSwitcher.Controls.Add(this.edaInput);
            this.viewSwitcher.Controls.Add(this.labelMituNote);
            this.viewSwitcher.Controls.Add(this.labelShagai);
            this.viewSwitcher.Controls.Add(this.seibanInput);
            this.viewSwitcher.Controls.Add(this.labelNotZero);
            this.viewSwitcher.Controls.Add(this.btnShagai);
            this.viewSwitcher.Controls.Add(this.labelIraiData);
            this.viewSwitcher.Controls.Add(this.btnIraiData);
            this.viewSwitcher.Controls.Add(this.btnNotZero);
            this.viewSwitcher.Location = new System.Drawing.Point(601, 437);
            this.viewSwitcher.MinimumSize = new System.Drawing.Size(100, 28);
            this.viewSwitcher.Name = "PnlMitumori";
            this.viewSwitcher.OriginalHeight = 0;
            this.viewSwitcher.OriginalWidth = 0;
            this.viewSwitcher.Size = new System.Drawing.Size(442, 295);
            this.viewSwitcher.TabIndex = 102;
            this.viewSwitcher.Visible = false;
            // 
            // labelIraiAll
            // 
            this.labelIraiAll.AutoSize = true;
            this.labelIraiAll.Location = new System.Drawing.Point(106, 129);
            this.labelIraiAll.Name = "label23";
            this.labelIraiAll.Size = new System.Drawing.Size(125, 12);
            this.labelIraiAll.TabIndex = 26;
            this.labelIraiAll.Text = TransMsg(34165);
            // 
            // btnIraiAll
            // 
            this.btnIraiAll.ForeColor = System.Drawing.Color.Maroon;
            this.btnIraiAll.Location = new System.Drawing.Point(32, 124);
            this.btnIraiAll.Name = "BtnIraiAll";
            this.btnIraiAll.Size = new System.Drawing.Size(51, 23);
            this.btnIraiAll.TabIndex = 43;
            this.btnIraiAll.Tag = "0";
            this.btnIraiAll.Text = TransMsg(3988);
            this.btnIraiAll.UseVisualStyleBackColor = true;
            this.btnIraiAll.Click += new System.EventHandler(this.OnMarkAllClick);
            // 
            // labelShanai
            // 
            this.labelShanai.AutoSize = true;
            this.labelShanai.Location = new System.Drawing.Point(106, 159);
            this.labelShanai.Name = "label19";
            this.labelShanai.Size = new System.Drawing.Size(272, 12);
            this.labelShanai.TabIndex = 24;
            this.labelShanai.Text = TransMsg(46605);
            this.Hint00.SetToolTip(this.labelShanai, TransMsg(35185));
            // 
            // btnShanai
            // 
            this.btnShanai.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShanai.Location = new System.Drawing.Point(32, 154);
            this.btnShanai.Name = "BtnShanai";
            this.btnShanai.Size = new System.Drawing.Size(51, 23);
            this.btnShanai.TabIndex = 44;
            this.btnShanai.Tag = "1";
            this.btnShanai.Text = TransMsg(3988);
            this.btnShanai.UseVisualStyleBackColor = true;
            this.btnShanai.Click += new System.EventHandler(this.OnMarkGkuClick);
            // 
            // edaInput
            // 
            this.edaInput._BackColor = System.Drawing.Color.White;
            this.edaInput._BxLeft = 100;
            this.edaInput._Caption = TransMsg(2278);
            this.edaInput._DataField = null;
            this.edaInput._DspOrder = 0;
            this.edaInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.edaInput._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.edaInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.edaInput._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.edaInput._MaxLen = 0;
            this.edaInput._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.edaInput._OrgBxWidth = 91;
            this.edaInput._OrgReadOnly = false;
            this.edaInput._PullDownList = "";
            this.edaInput._ReadOnly = false;
            this.edaInput._RowCount = 0;
            this.edaInput._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.edaInput._StrVal = "";
            this.edaInput._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.edaInput._UseAddBtn1 = false;
            this.edaInput._UseAddBtn2 = false;
            this.edaInput._UseSearchBtn = false;
            this.edaInput.BackColor = System.Drawing.SystemColors.Control;
            this.edaInput.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.edaInput.Location = new System.Drawing.Point(85, 64);
            this.edaInput.Name = "EdtBEdaMitu";
            this.edaInput.Size = new System.Drawing.Size(191, 21);
            this.edaInput.TabIndex = 42;
            this.edaInput.Tag = "1";
            // 
            // labelMituNote
            // 
            this.labelMituNote.AutoSize = true;
            this.labelMituNote.Location = new System.Drawing.Point(83, 88);
            this.labelMituNote.Name = "label18";
            this.labelMituNote.Size = new System.Drawing.Size(208, 12);
            this.labelMituNote.TabIndex = 15;
            this.labelMituNote.Text = TransMsg(33833);
            // 
            // labelShagai
            // 
            this.labelShagai.AutoSize = true;
            this.labelShagai.Location = new System.Drawing.Point(106, 218);
            this.labelShagai.Name = "label20";
            this.labelShagai.Size = new System.Drawing.Size(284, 12);
            this.labelShagai.TabIndex = 20;
            this.labelShagai.Text = TransMsg(46606);
            this.Hint00.SetToolTip(this.labelShagai, TransMsg(35186));
            // 
            // seibanInput
            // 
            this.seibanInput._BackColor = System.Drawing.Color.White;
            this.seibanInput._BxLeft = 100;
            this.seibanInput._Caption = TransMsg(6223);
            this.seibanInput._DataField = "SEIBAN";
            this.seibanInput._DspOrder = 0;
            this.seibanInput._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.seibanInput._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.seibanInput._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.seibanInput._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seibanInput._MaxLen = 0;
            this.seibanInput._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seibanInput._OrgBxWidth = 91;
            this.seibanInput._OrgReadOnly = false;
            this.seibanInput._PullDownList = "";
            this.seibanInput._ReadOnly = false;
            this.seibanInput._RowCount = 0;
            this.seibanInput._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.seibanInput._StrVal = "";
            this.seibanInput._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.seibanInput._UseAddBtn1 = false;
            this.seibanInput._UseAddBtn2 = false;
            this.seibanInput._UseSearchBtn = true;
            this.seibanInput.BackColor = System.Drawing.SystemColors.Control;
            this.seibanInput.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.seibanInput.Location = new System.Drawing.Point(85, 43);
            this.seibanInput.Name = "EdtSeibanMitu";
            this.seibanInput.Size = new System.Drawing.Size(191, 21);
            this.seibanInput.TabIndex = 41;
            this.seibanInput.Tag = "0";
            // 
            // labelNotZero
            // 
            this.labelNotZero.AutoSize = true;
            this.labelNotZero.Location = new System.Drawing.Point(106, 189);
            this.labelNotZero.Name = "label21";
            this.labelNotZero.Size = new System.Drawing.Size(305, 12);
            this.labelNotZero.TabIndex = 19;
            this.labelNotZero.Text = TransMsg(54041);
            this.Hint00.SetToolTip(this.labelNotZero, TransMsg(35187));
            // 
            // btnShagai
            // 
            this.btnShagai.Location = new System.Drawing.Point(32, 213);
            this.btnShagai.Name = "BtnShagai";
            this.btnShagai.Size = new System.Drawing.Size(51, 23);
            this.btnShagai.TabIndex = 46;
            this.btnShagai.Tag = "3";
            this.btnShagai.Text = TransMsg(3988);
            this.btnShagai.UseVisualStyleBackColor = true;
            this.btnShagai.Click += new System.EventHandler(this.OnMarkNonGkuClick);
            // 
            // labelIraiData
            // 
            this.labelIraiData.Location = new System.Drawing.Point(106, 247);
            this.labelIraiData.Name = "label22";
            this.labelIraiData.Size = new System.Drawing.Size(310, 41);
            this.labelIraiData.TabIndex = 21;
            this.labelIraiData.Text = TransMsg(46608);
            this.Hint00.SetToolTip(this.labelIraiData, TransMsg(20781));
            // 
            // btnIraiData
            // 
            this.btnIraiData.Location = new System.Drawing.Point(32, 242);
            this.btnIraiData.Name = "BtnIraiData";
            this.btnIraiData.Size = new System.Drawing.Size(51, 23);
            this.btnIraiData.TabIndex = 47;
            this.btnIraiData.Tag = "4";
            this.btnIraiData.Text = TransMsg(3988);
            this.btnIraiData.UseVisualStyleBackColor = true;
            this.btnIraiData.Click += new System.EventHandler(this.OnCreateRequestClick);
            // 
            // btnNotZero
            // 
            this.btnNotZero.Location = new System.Drawing.Point(32, 184);
            this.btnNotZero.Name = "BtnNotZero";
            this.btnNotZero.Size = new System.Drawing.Size(51, 23);
            this.btnNotZero.TabIndex = 45;
            this.btnNotZero.Tag = "2";
            this.btnNotZero.Text = TransMsg(3988);
            this.btnNotZero.UseVisualStyleBackColor = true;
            this.btnNotZero.Click += new System.EventHandler(this.OnMarkZeroPriceClick);
            // 
            // barProj
            // 
            this.barProj._AllUpOnClosing = false;
            this.barProj._Hint = "";
            this.barProj.ClickThrough = false;
            this.barProj.Dock = System.Windows.Forms.DockStyle.None;
            this.barProj.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnTeikMaster,
            this.btnInfo});
            this.barProj.Location = new System.Drawing.Point(1162, 9);
            this.barProj.Name = "BarProj";
            this.barProj.Size = new System.Drawing.Size(35, 25);
            this.barProj.TabIndex = 17;
            this.barProj.Text = "tBar1";
            // 
            // btnTeikMaster
            // 
            this.btnTeikMaster._WriteSelectedRows = true;
            this.btnTeikMaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTeikMaster.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTeikMaster.Image = ((System.Drawing.Image)(resources.GetObject("BtnTeikMaster.Image")));
            this.btnTeikMaster.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTeikMaster.Name = "BtnTeikMaster";
            this.btnTeikMaster.Size = new System.Drawing.Size(66, 22);
            this.btnTeikMaster.Text = TransMsg(34161);
            this.btnTeikMaster.ToolTipText = TransMsg(33825);
            this.btnTeikMaster.Visible = false;
            this.btnTeikMaster.Click += new System.EventHandler(this.ResetTeikInputs);
            // 
            // btnInfo
            // 
            this.btnInfo._WriteSelectedRows = true;
            this.btnInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnInfo.Image = ((System.Drawing.Image)(resources.GetObject("BtnInfo.Image")));
            this.btnInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInfo.Name = "BtnInfo";
            this.btnInfo.Size = new System.Drawing.Size(78, 22);
            this.btnInfo.Text = TransMsg(34162);
            this.btnInfo.ToolTipText = TransMsg(33827);
            this.btnInfo.Visible = false;
            this.btnInfo.Click += new System.EventHandler(this.LoadSelectedSeiban);
            // 
            // seibanPanelSwitcher
            // 
            this.seibanPanelSwitcher._BtnCancelText = TransMsg(3770);
            this.seibanPanelSwitcher._BtnDoText = TransMsg(3852);
            this.seibanPanelSwitcher._CanClose = true;
            this.seibanPanelSwitcher._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.seibanPanelSwitcher._HeaderText = TransMsg(29586);
            this.seibanPanelSwitcher.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.seibanPanelSwitcher.Controls.Add(this.slipHikiateCheck);
            this.seibanPanelSwitcher.Controls.Add(this.resetLabel);
            this.seibanPanelSwitcher.Controls.Add(this.btnTenkai);
            this.seibanPanelSwitcher.Controls.Add(this.EditBEda);
            this.seibanPanelSwitcher.Controls.Add(this.labelTorikomiNote);
            this.seibanPanelSwitcher.Controls.Add(this.labelAllTorikomi);
            this.seibanPanelSwitcher.Controls.Add(this.EditSeiban);
            this.seibanPanelSwitcher.Controls.Add(this.btnAllTorikomi);
            this.seibanPanelSwitcher.Controls.Add(this.labelDelProj);
            this.seibanPanelSwitcher.Controls.Add(this.recalcLabel);
            this.seibanPanelSwitcher.Controls.Add(this.btnDelProj);
            this.seibanPanelSwitcher.Controls.Add(this.labelKaijyo);
            this.seibanPanelSwitcher.Controls.Add(this.btnKaijyo);
            this.seibanPanelSwitcher.Controls.Add(this.btnTuika);
            this.seibanPanelSwitcher.Location = new System.Drawing.Point(1002, 147);
            this.seibanPanelSwitcher.MinimumSize = new System.Drawing.Size(100, 28);
            this.seibanPanelSwitcher.Name = "PnlTorikomi";
            this.seibanPanelSwitcher.OriginalHeight = 0;
            this.seibanPanelSwitcher.OriginalWidth = 0;
            this.seibanPanelSwitcher.Size = new System.Drawing.Size(367, 277);
            this.seibanPanelSwitcher.TabIndex = 100;
            this.seibanPanelSwitcher.Visible = false;
            // 
            // slipHikiateCheck
            // 
            this.slipHikiateCheck._PropertyName = "ProjSlipHikiateOfNoSeihin";
            this.slipHikiateCheck._Text = TransMsg(45434);
            this.slipHikiateCheck.AutoSize = true;
            this.slipHikiateCheck.Checked = true;
            this.slipHikiateCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.slipHikiateCheck.Location = new System.Drawing.Point(41, 126);
            this.slipHikiateCheck.Name = "CbxProjSlipHikiateOfNoSeihin";
            this.slipHikiateCheck.Size = new System.Drawing.Size(267, 16);
            this.slipHikiateCheck.TabIndex = 39;
            this.slipHikiateCheck.Text = TransMsg(45434);
            this.Hint00.SetToolTip(this.slipHikiateCheck, TransMsg(43447));
            this.slipHikiateCheck.UseVisualStyleBackColor = true;
            // 
            // resetLabel
            // 
            this.resetLabel.AutoSize = true;
            this.resetLabel.Location = new System.Drawing.Point(102, 194);
            this.resetLabel.Name = "label30";
            this.resetLabel.Size = new System.Drawing.Size(91, 12);
            this.resetLabel.TabIndex = 42;
            this.resetLabel.Text = TransMsg(42912);
            // 
            // btnTenkai
            // 
            this.btnTenkai.Location = new System.Drawing.Point(39, 194);
            this.btnTenkai.Name = "BtnTenkai";
            this.btnTenkai.Size = new System.Drawing.Size(51, 23);
            this.btnTenkai.TabIndex = 41;
            this.btnTenkai.Tag = "1";
            this.btnTenkai.Text = TransMsg(3988);
            this.btnTenkai.UseVisualStyleBackColor = true;
            this.btnTenkai.Click += new System.EventHandler(this.RunResetAll);
            // 
            // EditBEda
            // 
            this.EditBEda._BackColor = System.Drawing.Color.White;
            this.EditBEda._BxLeft = 100;
            this.EditBEda._Caption = TransMsg(12880);
            this.EditBEda._DataField = null;
            this.EditBEda._DspOrder = 0;
            this.EditBEda._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditBEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditBEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditBEda._MaxLen = 0;
            this.EditBEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditBEda._OrgBxWidth = 91;
            this.EditBEda._OrgReadOnly = false;
            this.EditBEda._PullDownList = "";
            this.EditBEda._ReadOnly = false;
            this.EditBEda._RowCount = 0;
            this.EditBEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditBEda._StrVal = "";
            this.EditBEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditBEda._UseAddBtn1 = false;
            this.EditBEda._UseAddBtn2 = false;
            this.EditBEda._UseSearchBtn = false;
            this.EditBEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditBEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBEda.Location = new System.Drawing.Point(49, 62);
            this.EditBEda.Name = "EditBEda";
            this.EditBEda.Size = new System.Drawing.Size(191, 21);
            this.EditBEda.TabIndex = 38;
            this.EditBEda.Tag = "1";
            // 
            // labelTorikomiNote
            // 
            this.labelTorikomiNote.AutoSize = true;
            this.labelTorikomiNote.Location = new System.Drawing.Point(39, 95);
            this.labelTorikomiNote.Name = "label13";
            this.labelTorikomiNote.Size = new System.Drawing.Size(208, 12);
            this.labelTorikomiNote.TabIndex = 2;
            this.labelTorikomiNote.Text = TransMsg(33833);
            // 
            // labelAllTorikomi
            // 
            this.labelAllTorikomi.AutoSize = true;
            this.labelAllTorikomi.Location = new System.Drawing.Point(102, 161);
            this.labelAllTorikomi.Name = "label17";
            this.labelAllTorikomi.Size = new System.Drawing.Size(50, 12);
            this.labelAllTorikomi.TabIndex = 13;
            this.labelAllTorikomi.Text = TransMsg(42903);
            // 
            // EditSeiban
            // 
            this.EditSeiban._BackColor = System.Drawing.Color.White;
            this.EditSeiban._BxLeft = 100;
            this.EditSeiban._Caption = TransMsg(6223);
            this.EditSeiban._DataField = "SEIBAN";
            this.EditSeiban._DspOrder = 0;
            this.EditSeiban._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditSeiban._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditSeiban._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditSeiban._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditSeiban._MaxLen = 0;
            this.EditSeiban._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditSeiban._OrgBxWidth = 91;
            this.EditSeiban._OrgReadOnly = false;
            this.EditSeiban._PullDownList = "";
            this.EditSeiban._ReadOnly = false;
            this.EditSeiban._RowCount = 0;
            this.EditSeiban._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditSeiban._StrVal = "";
            this.EditSeiban._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditSeiban._UseAddBtn1 = false;
            this.EditSeiban._UseAddBtn2 = false;
            this.EditSeiban._UseSearchBtn = true;
            this.EditSeiban.BackColor = System.Drawing.SystemColors.Control;
            this.EditSeiban.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditSeiban.Location = new System.Drawing.Point(49, 41);
            this.EditSeiban.Name = "EditSeiban";
            this.EditSeiban.Size = new System.Drawing.Size(191, 21);
            this.EditSeiban.TabIndex = 37;
            this.EditSeiban.Tag = "0";
            // 
            // btnAllTorikomi
            // 
            this.btnAllTorikomi.ForeColor = System.Drawing.Color.Maroon;
            this.btnAllTorikomi.Location = new System.Drawing.Point(39, 161);
            this.btnAllTorikomi.Name = "BtnAllTorikomi";
            this.btnAllTorikomi.Size = new System.Drawing.Size(51, 23);
            this.btnAllTorikomi.TabIndex = 40;
            this.btnAllTorikomi.Tag = "0";
            this.btnAllTorikomi.Text = TransMsg(3988);
            this.btnAllTorikomi.UseVisualStyleBackColor = true;
            this.btnAllTorikomi.Click += new System.EventHandler(this.RunForSeiban);
            // 
            // labelDelProj
            // 
            this.labelDelProj.AutoSize = true;
            this.labelDelProj.Location = new System.Drawing.Point(113, 286);
            this.labelDelProj.Name = "label15";
            this.labelDelProj.Size = new System.Drawing.Size(154, 12);
            this.labelDelProj.TabIndex = 8;
            this.labelDelProj.Text = TransMsg(33832);
            this.labelDelProj.Visible = false;
            // 
            // recalcLabel
            // 
            this.recalcLabel.AutoSize = true;
            this.recalcLabel.Location = new System.Drawing.Point(102, 229);
            this.recalcLabel.Name = "label14";
            this.recalcLabel.Size = new System.Drawing.Size(170, 12);
            this.recalcLabel.TabIndex = 7;
            this.recalcLabel.Text = TransMsg(42913);
            // 
            // btnDelProj
            // 
            this.btnDelProj.Location = new System.Drawing.Point(39, 281);
            this.btnDelProj.Name = "BtnDelProj";
            this.btnDelProj.Size = new System.Drawing.Size(51, 23);
            this.btnDelProj.TabIndex = 4;
            this.btnDelProj.Text = TransMsg(3988);
            this.btnDelProj.UseVisualStyleBackColor = true;
            this.btnDelProj.Visible = false;
            this.btnDelProj.Click += new System.EventHandler(this.OnUnusedEvent);
            // 
            // labelKaijyo
            // 
            this.labelKaijyo.AutoSize = true;
            this.labelKaijyo.Location = new System.Drawing.Point(113, 314);
            this.labelKaijyo.Name = "label16";
            this.labelKaijyo.Size = new System.Drawing.Size(77, 12);
            this.labelKaijyo.TabIndex = 9;
            this.labelKaijyo.Text = TransMsg(33834);
            this.labelKaijyo.Visible = false;
            // 
            // btnKaijyo
            // 
            this.btnKaijyo.Location = new System.Drawing.Point(39, 309);
            this.btnKaijyo.Name = "BtnKaijyo";
            this.btnKaijyo.Size = new System.Drawing.Size(51, 23);
            this.btnKaijyo.TabIndex = 5;
            this.btnKaijyo.Text = TransMsg(3988);
            this.btnKaijyo.UseVisualStyleBackColor = true;
            this.btnKaijyo.Visible = false;
            this.btnKaijyo.Click += new System.EventHandler(this.OnUnusedEventTwo);
            // 
            // btnTuika
            // 
            this.btnTuika.Location = new System.Drawing.Point(39, 229);
            this.btnTuika.Name = "BtnTuika";
            this.btnTuika.Size = new System.Drawing.Size(51, 23);
            this.btnTuika.TabIndex = 42;
            this.btnTuika.Tag = "2";
            this.btnTuika.Text = TransMsg(3988);
            this.btnTuika.UseVisualStyleBackColor = true;
            this.btnTuika.Click += new System.EventHandler(this.RunRecalcAll);
            // 
            // menuMentBySlip
            // 
            this.menuMentBySlip.Name = "MenuMentBySlip";
            this.menuMentBySlip.Size = new System.Drawing.Size(198, 22);
            this.menuMentBySlip.Text = TransMsg(34164);
            this.menuMentBySlip.Click += new System.EventHandler(this.OnSeibanQueryClick);
            // 
            // menuCheckSeibMeis
            // 
            this.menuCheckSeibMeis.Name = "MenuCheckSeibMeis";
            this.menuCheckSeibMeis.Size = new System.Drawing.Size(198, 22);
            this.menuCheckSeibMeis.Text = TransMsg(46973);
            this.menuCheckSeibMeis.Click += new System.EventHandler(this.OpenSeibanView);
            // 
            // barSource
            // 
            this.barSource._AllUpOnClosing = false;
            this.barSource.ClickThrough = false;
            this.barSource.Dock = System.Windows.Forms.DockStyle.None;
            this.barSource.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.funcSelector});
            this.barSource.Location = new System.Drawing.Point(680, 2);
            this.barSource.Name = "BarTreeProj";
            this.barSource.Size = new System.Drawing.Size(35, 25);
            this.barSource.TabIndex = 15;
            this.barSource.Text = "tBar1";
            // 
            // funcSelector
            // 
            this.funcSelector._WriteSelectedRows = true;
            this.funcSelector.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.funcSelector.Image = ((System.Drawing.Image)(resources.GetObject("BtnTreeProj.Image")));
            this.funcSelector.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.funcSelector.Name = "BtnTreeProj";
            this.funcSelector.Size = new System.Drawing.Size(23, 22);
            this.funcSelector.Text = TransMsg(34458);
            this.funcSelector.Click += new System.EventHandler(this.OnSearchTreeClick);
            // 
            // editPanelSwitch
            // 
            this.editPanelSwitch._BtnCancelText = TransMsg(3770);
            this.editPanelSwitch._BtnDoText = TransMsg(3852);
            this.editPanelSwitch._CanClose = true;
            this.editPanelSwitch._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.editPanelSwitch._HeaderText = TransMsg(34170);
            this.editPanelSwitch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.editPanelSwitch.Controls.Add(this.infoTabControl);
            this.editPanelSwitch.Location = new System.Drawing.Point(810, 276);
            this.editPanelSwitch.MinimumSize = new System.Drawing.Size(100, 28);
            this.editPanelSwitch.Name = "PnlInfo";
            this.editPanelSwitch.OriginalHeight = 0;
            this.editPanelSwitch.OriginalWidth = 0;
            this.editPanelSwitch.Size = new System.Drawing.Size(499, 405);
            this.editPanelSwitch.TabIndex = 104;
            this.editPanelSwitch.Visible = false;
            // 
            // infoTabControl
            // 
            this.infoTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoTabControl.Controls.Add(this.tabTuika);
            this.infoTabControl.Controls.Add(this.tabNew);
            this.infoTabControl.Controls.Add(this.tabSettei);
            this.infoTabControl.Location = new System.Drawing.Point(2, 39);
            this.infoTabControl.Name = "tabControl1";
            this.infoTabControl.SelectedIndex = 0;
            this.infoTabControl.Size = new System.Drawing.Size(494, 365);
            this.infoTabControl.TabIndex = 1;
            this.infoTabControl.TabStop = false;
            // 
            // tabTuika
            // 
            this.tabTuika.Controls.Add(this.keepRowCheck);
            this.tabTuika.Controls.Add(this.autoDeleteCheck);
            this.tabTuika.Controls.Add(this.labelTuikaNote);
            this.tabTuika.Controls.Add(this.JedaEdit);
            this.tabTuika.Controls.Add(this.BEdaFieldEdit);
            this.tabTuika.Controls.Add(this.autoSpreadCheck);
            this.tabTuika.Controls.Add(this.btnTuikaFromMInfo);
            this.tabTuika.Controls.Add(this.EdName);
            this.tabTuika.Controls.Add(this.EdCode);
            this.tabTuika.Controls.Add(this.EdSeiban);
            this.tabTuika.Location = new System.Drawing.Point(4, 22);
            this.tabTuika.Name = "TabTuika";
            this.tabTuika.Padding = new System.Windows.Forms.Padding(3);
            this.tabTuika.Size = new System.Drawing.Size(486, 339);
            this.tabTuika.TabIndex = 0;
            this.tabTuika.Text = TransMsg(19061);
            this.tabTuika.UseVisualStyleBackColor = true;
            // 
            // keepRowCheck
            // 
            this.keepRowCheck._PropertyName = "";
            this.keepRowCheck._Text = TransMsg(45636);
            this.keepRowCheck._UseSSBinding = false;
            this.keepRowCheck.Checked = true;
            this.keepRowCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.keepRowCheck.Location = new System.Drawing.Point(83, 251);
            this.keepRowCheck.Name = "CkbUpdateUserFld";
            this.keepRowCheck.Size = new System.Drawing.Size(320, 22);
            this.keepRowCheck.TabIndex = 32;
            this.keepRowCheck.Text = TransMsg(45636);
            this.Hint00.SetToolTip(this.keepRowCheck, TransMsg(45637));
            this.keepRowCheck.UseVisualStyleBackColor = true;
            // 
            // autoDeleteCheck
            // 
            this.autoDeleteCheck._PropertyName = "";
            this.autoDeleteCheck._Text = TransMsg(43125);
            this.autoDeleteCheck._UseSSBinding = false;
            this.autoDeleteCheck.Checked = true;
            this.autoDeleteCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoDeleteCheck.Location = new System.Drawing.Point(83, 201);
            this.autoDeleteCheck.Name = "CkbKeepProjAddItem";
            this.autoDeleteCheck.Size = new System.Drawing.Size(320, 22);
            this.autoDeleteCheck.TabIndex = 12;
            this.autoDeleteCheck.Text = TransMsg(43125);
            this.Hint00.SetToolTip(this.autoDeleteCheck, TransMsg(42968));
            this.autoDeleteCheck.UseVisualStyleBackColor = true;
            // 
            // labelTuikaNote
            // 
            this.labelTuikaNote.Location = new System.Drawing.Point(103, 23);
            this.labelTuikaNote.Name = "label29";
            this.labelTuikaNote.Size = new System.Drawing.Size(272, 44);
            this.labelTuikaNote.TabIndex = 31;
            this.labelTuikaNote.Text = TransMsg(42885);
            // 
            // JedaEdit
            // 
            this.JedaEdit._BackColor = System.Drawing.Color.White;
            this.JedaEdit._BxLeft = 110;
            this.JedaEdit._Caption = TransMsg(41600);
            this.JedaEdit._DataField = null;
            this.JedaEdit._DspOrder = 0;
            this.JedaEdit._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.JedaEdit._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.JedaEdit._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.JedaEdit._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.JedaEdit._MaxLen = 0;
            this.JedaEdit._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.JedaEdit._OrgBxWidth = 141;
            this.JedaEdit._OrgReadOnly = false;
            this.JedaEdit._PullDownList = "";
            this.JedaEdit._ReadOnly = false;
            this.JedaEdit._RowCount = 0;
            this.JedaEdit._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.JedaEdit._StrVal = "1";
            this.JedaEdit._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.JedaEdit._UseAddBtn1 = false;
            this.JedaEdit._UseAddBtn2 = false;
            this.JedaEdit._UseSearchBtn = true;
            this.JedaEdit.BackColor = System.Drawing.SystemColors.Control;
            this.JedaEdit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.JedaEdit.Location = new System.Drawing.Point(84, 121);
            this.JedaEdit.Name = "EdJEda";
            this.JedaEdit.Size = new System.Drawing.Size(251, 21);
            this.JedaEdit.TabIndex = 9;
            this.JedaEdit.Tag = "2";
            // 
            // BEdaFieldEdit
            // 
            this.BEdaFieldEdit._BackColor = System.Drawing.Color.White;
            this.BEdaFieldEdit._BxLeft = 110;
            this.BEdaFieldEdit._Caption = TransMsg(12880);
            this.BEdaFieldEdit._DataField = null;
            this.BEdaFieldEdit._DspOrder = 0;
            this.BEdaFieldEdit._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.BEdaFieldEdit._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BEdaFieldEdit._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.BEdaFieldEdit._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.BEdaFieldEdit._MaxLen = 0;
            this.BEdaFieldEdit._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.BEdaFieldEdit._OrgBxWidth = 141;
            this.BEdaFieldEdit._OrgReadOnly = false;
            this.BEdaFieldEdit._PullDownList = "";
            this.BEdaFieldEdit._ReadOnly = false;
            this.BEdaFieldEdit._RowCount = 0;
            this.BEdaFieldEdit._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.BEdaFieldEdit._StrVal = "0";
            this.BEdaFieldEdit._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.BEdaFieldEdit._UseAddBtn1 = false;
            this.BEdaFieldEdit._UseAddBtn2 = false;
            this.BEdaFieldEdit._UseSearchBtn = true;
            this.BEdaFieldEdit.BackColor = System.Drawing.SystemColors.Control;
            this.BEdaFieldEdit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BEdaFieldEdit.Location = new System.Drawing.Point(84, 98);
            this.BEdaFieldEdit.Name = "EdBEda";
            this.BEdaFieldEdit.Size = new System.Drawing.Size(251, 21);
            this.BEdaFieldEdit.TabIndex = 8;
            this.BEdaFieldEdit.Tag = "1";
            // 
            // autoSpreadCheck
            // 
            this.autoSpreadCheck._PropertyName = "";
            this.autoSpreadCheck._Text = TransMsg(34171);
            this.autoSpreadCheck._UseSSBinding = false;
            this.autoSpreadCheck.Location = new System.Drawing.Point(83, 226);
            this.autoSpreadCheck.Name = "CkbAddBetuEda";
            this.autoSpreadCheck.Size = new System.Drawing.Size(320, 22);
            this.autoSpreadCheck.TabIndex = 13;
            this.autoSpreadCheck.Text = TransMsg(34171);
            this.Hint00.SetToolTip(this.autoSpreadCheck, TransMsg(34172));
            this.autoSpreadCheck.UseVisualStyleBackColor = true;
            // 
            // btnTuikaFromMInfo
            // 
            this.btnTuikaFromMInfo.Location = new System.Drawing.Point(201, 290);
            this.btnTuikaFromMInfo.Name = "BtnTuikaFromMImfo";
            this.btnTuikaFromMInfo.Size = new System.Drawing.Size(75, 23);
            this.btnTuikaFromMInfo.TabIndex = 14;
            this.btnTuikaFromMInfo.Text = TransMsg(3988);
            this.btnTuikaFromMInfo.UseVisualStyleBackColor = true;
            this.btnTuikaFromMInfo.Click += new System.EventHandler(this.OnAddClick);
            // 
            // EdName
            // 
            this.EdName._BackColor = System.Drawing.Color.White;
            this.EdName._BxLeft = 110;
            this.EdName._Caption = TransMsg(1740);
            this.EdName._DataField = null;
            this.EdName._DspOrder = 0;
            this.EdName._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdName._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdName._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdName._MaxLen = 0;
            this.EdName._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdName._OrgBxWidth = 141;
            this.EdName._OrgReadOnly = false;
            this.EdName._PullDownList = "";
            this.EdName._ReadOnly = false;
            this.EdName._RowCount = 0;
            this.EdName._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdName._StrVal = "";
            this.EdName._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdName._UseAddBtn1 = false;
            this.EdName._UseAddBtn2 = false;
            this.EdName._UseSearchBtn = false;
            this.EdName.BackColor = System.Drawing.SystemColors.Control;
            this.EdName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdName.Location = new System.Drawing.Point(84, 167);
            this.EdName.Name = "EdName";
            this.EdName.Size = new System.Drawing.Size(251, 21);
            this.EdName.TabIndex = 11;
            this.EdName.Tag = "4";
            // 
            // EdCode
            // 
            this.EdCode._BackColor = System.Drawing.Color.White;
            this.EdCode._BxLeft = 110;
            this.EdCode._Caption = TransMsg(1739);
            this.EdCode._DataField = null;
            this.EdCode._DspOrder = 0;
            this.EdCode._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCode._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdCode._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdCode._MaxLen = 0;
            this.EdCode._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdCode._OrgBxWidth = 141;
            this.EdCode._OrgReadOnly = false;
            this.EdCode._PullDownList = "";
            this.EdCode._ReadOnly = false;
            this.EdCode._RowCount = 0;
            this.EdCode._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdCode._StrVal = "";
            this.EdCode._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdCode._UseAddBtn1 = false;
            this.EdCode._UseAddBtn2 = false;
            this.EdCode._UseSearchBtn = true;
            this.EdCode.BackColor = System.Drawing.SystemColors.Control;
            this.EdCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdCode.Location = new System.Drawing.Point(84, 144);
            this.EdCode.Name = "EdCode";
            this.EdCode.Size = new System.Drawing.Size(251, 21);
            this.EdCode.TabIndex = 10;
            this.EdCode.Tag = "3";
            this.EdCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCodeKeyDownLookup);
            // 
            // EdSeiban
            // 
            this.EdSeiban._BackColor = System.Drawing.Color.White;
            this.EdSeiban._BxLeft = 110;
            this.EdSeiban._Caption = TransMsg(2277);
            this.EdSeiban._DataField = "SEIBAN";
            this.EdSeiban._DspOrder = 0;
            this.EdSeiban._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdSeiban._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdSeiban._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdSeiban._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdSeiban._MaxLen = 0;
            this.EdSeiban._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdSeiban._OrgBxWidth = 141;
            this.EdSeiban._OrgReadOnly = false;
            this.EdSeiban._PullDownList = "";
            this.EdSeiban._ReadOnly = false;
            this.EdSeiban._RowCount = 0;
            this.EdSeiban._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdSeiban._StrVal = "";
            this.EdSeiban._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdSeiban._UseAddBtn1 = false;
            this.EdSeiban._UseAddBtn2 = false;
            this.EdSeiban._UseSearchBtn = true;
            this.EdSeiban.BackColor = System.Drawing.SystemColors.Control;
            this.EdSeiban.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdSeiban.Location = new System.Drawing.Point(84, 75);
            this.EdSeiban.Name = "EdSeiban";
            this.EdSeiban.Size = new System.Drawing.Size(251, 21);
            this.EdSeiban.TabIndex = 7;
            this.EdSeiban.Tag = "0";
            // 
            // tabNew
            // 
            this.tabNew.Controls.Add(this.labelNewDate);
            this.tabNew.Controls.Add(this.labelNewStatus);
            this.tabNew.Controls.Add(this.labelNewNote);
            this.tabNew.Controls.Add(this.EdNewNextEda);
            this.tabNew.Controls.Add(this.EdNewBEda);
            this.tabNew.Controls.Add(this.EdNewKVol);
            this.tabNew.Controls.Add(this.btnNewFromMInfo);
            this.tabNew.Controls.Add(this.EdNewNDate);
            this.tabNew.Controls.Add(this.EdNewName);
            this.tabNew.Controls.Add(this.EdNewCode);
            this.tabNew.Controls.Add(this.EdNewSeiban);
            this.tabNew.Location = new System.Drawing.Point(4, 22);
            this.tabNew.Name = "TabNew";
            this.tabNew.Padding = new System.Windows.Forms.Padding(3);
            this.tabNew.Size = new System.Drawing.Size(486, 339);
            this.tabNew.TabIndex = 1;
            this.tabNew.Text = TransMsg(42016);
            this.tabNew.UseVisualStyleBackColor = true;
            // 
            // labelNewDate
            // 
            this.labelNewDate.AutoSize = true;
            this.labelNewDate.Location = new System.Drawing.Point(306, 80);
            this.labelNewDate.Name = "label28";
            this.labelNewDate.Size = new System.Drawing.Size(80, 12);
            this.labelNewDate.TabIndex = 33;
            this.labelNewDate.Text = TransMsg(18092);
            // 
            // labelNewStatus
            // 
            this.labelNewStatus.AutoSize = true;
            this.labelNewStatus.Location = new System.Drawing.Point(71, 80);
            this.labelNewStatus.Name = "label27";
            this.labelNewStatus.Size = new System.Drawing.Size(105, 12);
            this.labelNewStatus.TabIndex = 32;
            this.labelNewStatus.Text = TransMsg(42886);
            // 
            // labelNewNote
            // 
            this.labelNewNote.Location = new System.Drawing.Point(45, 23);
            this.labelNewNote.Name = "label26";
            this.labelNewNote.Size = new System.Drawing.Size(409, 44);
            this.labelNewNote.TabIndex = 31;
            this.labelNewNote.Text = TransMsg(42887);
            // 
            // EdNewNextEda
            // 
            this.EdNewNextEda._BackColor = System.Drawing.Color.White;
            this.EdNewNextEda._BxLeft = 110;
            this.EdNewNextEda._Caption = TransMsg(41601);
            this.EdNewNextEda._DataField = null;
            this.EdNewNextEda._DspOrder = 0;
            this.EdNewNextEda._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdNewNextEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewNextEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdNewNextEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewNextEda._MaxLen = 0;
            this.EdNewNextEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewNextEda._OrgBxWidth = 96;
            this.EdNewNextEda._OrgReadOnly = false;
            this.EdNewNextEda._PullDownList = "";
            this.EdNewNextEda._ReadOnly = false;
            this.EdNewNextEda._RowCount = 0;
            this.EdNewNextEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EdNewNextEda._StrVal = "1";
            this.EdNewNextEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdNewNextEda._UseAddBtn1 = false;
            this.EdNewNextEda._UseAddBtn2 = false;
            this.EdNewNextEda._UseSearchBtn = true;
            this.EdNewNextEda.BackColor = System.Drawing.SystemColors.Control;
            this.EdNewNextEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewNextEda.Location = new System.Drawing.Point(257, 148);
            this.EdNewNextEda.Name = "EdNewNextEda";
            this.EdNewNextEda.Size = new System.Drawing.Size(210, 21);
            this.EdNewNextEda.TabIndex = 17;
            this.EdNewNextEda.Tag = "4";
            // 
            // EdNewBEda
            // 
            this.EdNewBEda._BackColor = System.Drawing.Color.White;
            this.EdNewBEda._BxLeft = 110;
            this.EdNewBEda._Caption = TransMsg(12880);
            this.EdNewBEda._DataField = null;
            this.EdNewBEda._DspOrder = 0;
            this.EdNewBEda._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdNewBEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewBEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdNewBEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewBEda._MaxLen = 0;
            this.EdNewBEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewBEda._OrgBxWidth = 96;
            this.EdNewBEda._OrgReadOnly = false;
            this.EdNewBEda._PullDownList = "";
            this.EdNewBEda._ReadOnly = false;
            this.EdNewBEda._RowCount = 0;
            this.EdNewBEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EdNewBEda._StrVal = "0";
            this.EdNewBEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdNewBEda._UseAddBtn1 = false;
            this.EdNewBEda._UseAddBtn2 = false;
            this.EdNewBEda._UseSearchBtn = true;
            this.EdNewBEda.BackColor = System.Drawing.SystemColors.Control;
            this.EdNewBEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewBEda.Location = new System.Drawing.Point(257, 125);
            this.EdNewBEda.Name = "EdNewBEda";
            this.EdNewBEda.Size = new System.Drawing.Size(210, 21);
            this.EdNewBEda.TabIndex = 16;
            this.EdNewBEda.Tag = "3";
            // 
            // EdNewKVol
            // 
            this.EdNewKVol._BackColor = System.Drawing.Color.White;
            this.EdNewKVol._BxLeft = 110;
            this.EdNewKVol._Caption = TransMsg(1176);
            this.EdNewKVol._DataField = null;
            this.EdNewKVol._DspOrder = 0;
            this.EdNewKVol._FieldType = AlneNix.AppGlobals.TFieldType.ftDecimal;
            this.EdNewKVol._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewKVol._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdNewKVol._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewKVol._MaxLen = 0;
            this.EdNewKVol._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewKVol._OrgBxWidth = 96;
            this.EdNewKVol._OrgReadOnly = false;
            this.EdNewKVol._PullDownList = "";
            this.EdNewKVol._ReadOnly = false;
            this.EdNewKVol._RowCount = 0;
            this.EdNewKVol._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
            this.EdNewKVol._StrVal = "1";
            this.EdNewKVol._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdNewKVol._UseAddBtn1 = false;
            this.EdNewKVol._UseAddBtn2 = false;
            this.EdNewKVol._UseSearchBtn = true;
            this.EdNewKVol.BackColor = System.Drawing.SystemColors.Control;
            this.EdNewKVol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewKVol.Location = new System.Drawing.Point(257, 194);
            this.EdNewKVol.Name = "EdNewKVol";
            this.EdNewKVol.Size = new System.Drawing.Size(210, 21);
            this.EdNewKVol.TabIndex = 19;
            this.EdNewKVol.Tag = "6";
            // 
            // btnNewFromMInfo
            // 
            this.btnNewFromMInfo.Location = new System.Drawing.Point(200, 245);
            this.btnNewFromMInfo.Name = "BtnNewFromMInfo";
            this.btnNewFromMInfo.Size = new System.Drawing.Size(75, 23);
            this.btnNewFromMInfo.TabIndex = 20;
            this.btnNewFromMInfo.Text = TransMsg(3988);
            this.btnNewFromMInfo.UseVisualStyleBackColor = true;
            this.btnNewFromMInfo.Click += new System.EventHandler(this.OnCreateClick);
            // 
            // EdNewNDate
            // 
            this.EdNewNDate._BackColor = System.Drawing.Color.White;
            this.EdNewNDate._BxLeft = 110;
            this.EdNewNDate._Caption = TransMsg(3249);
            this.EdNewNDate._DataField = null;
            this.EdNewNDate._DspOrder = 0;
            this.EdNewNDate._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdNewNDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewNDate._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdNewNDate._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewNDate._MaxLen = 0;
            this.EdNewNDate._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewNDate._OrgBxWidth = 96;
            this.EdNewNDate._OrgReadOnly = false;
            this.EdNewNDate._PullDownList = "";
            this.EdNewNDate._ReadOnly = false;
            this.EdNewNDate._RowCount = 0;
            this.EdNewNDate._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
            this.EdNewNDate._StrVal = "";
            this.EdNewNDate._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdNewNDate._UseAddBtn1 = false;
            this.EdNewNDate._UseAddBtn2 = false;
            this.EdNewNDate._UseSearchBtn = true;
            this.EdNewNDate.BackColor = System.Drawing.SystemColors.Control;
            this.EdNewNDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewNDate.Location = new System.Drawing.Point(257, 171);
            this.EdNewNDate.Name = "EdNewNDate";
            this.EdNewNDate.Size = new System.Drawing.Size(210, 21);
            this.EdNewNDate.TabIndex = 18;
            this.EdNewNDate.Tag = "5";
            this.EdNewNDate.Validating += new System.ComponentModel.CancelEventHandler(this.OnDateFieldValidating);
            // 
            // EdNewName
            // 
            this.EdNewName._BackColor = System.Drawing.Color.White;
            this.EdNewName._BxLeft = 110;
            this.EdNewName._Caption = TransMsg(1740);
            this.EdNewName._DataField = null;
            this.EdNewName._DspOrder = 0;
            this.EdNewName._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdNewName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewName._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdNewName._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewName._MaxLen = 0;
            this.EdNewName._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewName._OrgBxWidth = 96;
            this.EdNewName._OrgReadOnly = false;
            this.EdNewName._PullDownList = "";
            this.EdNewName._ReadOnly = false;
            this.EdNewName._RowCount = 0;
            this.EdNewName._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdNewName._StrVal = "";
            this.EdNewName._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdNewName._UseAddBtn1 = false;
            this.EdNewName._UseAddBtn2 = false;
            this.EdNewName._UseSearchBtn = false;
            this.EdNewName.BackColor = System.Drawing.SystemColors.Control;
            this.EdNewName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewName.Location = new System.Drawing.Point(13, 125);
            this.EdNewName.Name = "EdNewName";
            this.EdNewName.Size = new System.Drawing.Size(210, 21);
            this.EdNewName.TabIndex = 14;
            this.EdNewName.Tag = "1";
            // 
            // EdNewCode
            // 
            this.EdNewCode._BackColor = System.Drawing.Color.White;
            this.EdNewCode._BxLeft = 110;
            this.EdNewCode._Caption = TransMsg(1739);
            this.EdNewCode._DataField = "CODE";
            this.EdNewCode._DspOrder = 0;
            this.EdNewCode._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdNewCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewCode._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdNewCode._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewCode._MaxLen = 0;
            this.EdNewCode._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewCode._OrgBxWidth = 96;
            this.EdNewCode._OrgReadOnly = false;
            this.EdNewCode._PullDownList = "";
            this.EdNewCode._ReadOnly = false;
            this.EdNewCode._RowCount = 0;
            this.EdNewCode._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdNewCode._StrVal = "";
            this.EdNewCode._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdNewCode._UseAddBtn1 = false;
            this.EdNewCode._UseAddBtn2 = false;
            this.EdNewCode._UseSearchBtn = true;
            this.EdNewCode.BackColor = System.Drawing.SystemColors.Control;
            this.EdNewCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewCode.Location = new System.Drawing.Point(13, 102);
            this.EdNewCode.Name = "EdNewCode";
            this.EdNewCode.Size = new System.Drawing.Size(210, 21);
            this.EdNewCode.TabIndex = 13;
            this.EdNewCode.Tag = "0";
            this.EdNewCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnNewCodeKeyDown);
            // 
            // EdNewSeiban
            // 
            this.EdNewSeiban._BackColor = System.Drawing.Color.White;
            this.EdNewSeiban._BxLeft = 110;
            this.EdNewSeiban._Caption = TransMsg(2277);
            this.EdNewSeiban._DataField = "SEIBAN";
            this.EdNewSeiban._DspOrder = 0;
            this.EdNewSeiban._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EdNewSeiban._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewSeiban._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EdNewSeiban._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewSeiban._MaxLen = 0;
            this.EdNewSeiban._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EdNewSeiban._OrgBxWidth = 96;
            this.EdNewSeiban._OrgReadOnly = false;
            this.EdNewSeiban._PullDownList = "";
            this.EdNewSeiban._ReadOnly = false;
            this.EdNewSeiban._RowCount = 0;
            this.EdNewSeiban._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EdNewSeiban._StrVal = "";
            this.EdNewSeiban._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EdNewSeiban._UseAddBtn1 = false;
            this.EdNewSeiban._UseAddBtn2 = false;
            this.EdNewSeiban._UseSearchBtn = true;
            this.EdNewSeiban.BackColor = System.Drawing.SystemColors.Control;
            this.EdNewSeiban.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdNewSeiban.Location = new System.Drawing.Point(257, 102);
            this.EdNewSeiban.Name = "EdNewSeiban";
            this.EdNewSeiban.Size = new System.Drawing.Size(210, 21);
            this.EdNewSeiban.TabIndex = 15;
            this.EdNewSeiban.Tag = "2";
            // 
            // tabSettei
            // 
            this.tabSettei.Controls.Add(this.labelSetteiDate);
            this.tabSettei.Controls.Add(this.editKouki);
            this.tabSettei.Controls.Add(this.editLead);
            this.tabSettei.Controls.Add(this.btnMInfoSettei);
            this.tabSettei.Controls.Add(this.labelSetteiKouki);
            this.tabSettei.Controls.Add(this.labelSetteiHeader);
            this.tabSettei.Location = new System.Drawing.Point(4, 22);
            this.tabSettei.Name = "TabSettei";
            this.tabSettei.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettei.Size = new System.Drawing.Size(486, 339);
            this.tabSettei.TabIndex = 2;
            this.tabSettei.Text = TransMsg(3402);
            this.tabSettei.UseVisualStyleBackColor = true;
            // 
            // labelSetteiDate
            // 
            this.labelSetteiDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSetteiDate.Location = new System.Drawing.Point(24, 161);
            this.labelSetteiDate.Name = "label10";
            this.labelSetteiDate.Size = new System.Drawing.Size(442, 39);
            this.labelSetteiDate.TabIndex = 23;
            this.labelSetteiDate.Text = TransMsg(42684);
            // 
            // editKouki
            // 
            this.editKouki.EditorWidth = 101;
            this.editKouki._Caption = TransMsg(18542);
            this.editKouki._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editKouki._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.editKouki._HintMsg = null;
            this.editKouki._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.editKouki._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.editKouki.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editKouki.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editKouki._PropertyName = "DefProjKouki";
            this.editKouki._RowCount = 0;
            this.editKouki._StrVal = "";
            this.editKouki._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.editKouki.BackColor = System.Drawing.SystemColors.Control;
            this.editKouki.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.editKouki.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.editKouki.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.editKouki.Location = new System.Drawing.Point(24, 72);
            this.editKouki.Name = "EditKouki";
            this.editKouki.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.editKouki.Size = new System.Drawing.Size(251, 21);
            this.editKouki.TabIndex = 21;
            this.editKouki.Tag = "1";
            this.editKouki.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.editKouki.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.editKouki.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // editLead
            // 
            this.editLead.EditorWidth = 101;
            this.editLead._Caption = TransMsg(18541);
            this.editLead._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editLead._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.editLead._HintMsg = null;
            this.editLead._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.editLead._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.editLead.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editLead.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editLead._PropertyName = "DefProjLead";
            this.editLead._RowCount = 0;
            this.editLead._StrVal = "";
            this.editLead._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.editLead.BackColor = System.Drawing.SystemColors.Control;
            this.editLead.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.editLead.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.editLead.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.editLead.Location = new System.Drawing.Point(24, 45);
            this.editLead.Name = "EditLead";
            this.editLead.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.editLead.Size = new System.Drawing.Size(251, 21);
            this.editLead.TabIndex = 20;
            this.editLead.Tag = "0";
            this.editLead.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.editLead.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.editLead.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // btnMInfoSettei
            // 
            this.btnMInfoSettei.Location = new System.Drawing.Point(140, 226);
            this.btnMInfoSettei.Name = "BtnMInfoSettei";
            this.btnMInfoSettei.Size = new System.Drawing.Size(75, 23);
            this.btnMInfoSettei.TabIndex = 22;
            this.btnMInfoSettei.Text = TransMsg(3988);
            this.btnMInfoSettei.UseVisualStyleBackColor = true;
            this.btnMInfoSettei.Visible = false;
            this.btnMInfoSettei.Click += new System.EventHandler(this.ValidateEditors);
            // 
            // labelSetteiKouki
            // 
            this.labelSetteiKouki.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSetteiKouki.Location = new System.Drawing.Point(22, 108);
            this.labelSetteiKouki.Name = "label25";
            this.labelSetteiKouki.Size = new System.Drawing.Size(422, 41);
            this.labelSetteiKouki.TabIndex = 4;
            this.labelSetteiKouki.Text = TransMsg(42685);
            // 
            // labelSetteiHeader
            // 
            this.labelSetteiHeader.AutoSize = true;
            this.labelSetteiHeader.Location = new System.Drawing.Point(24, 20);
            this.labelSetteiHeader.Name = "label24";
            this.labelSetteiHeader.Size = new System.Drawing.Size(149, 12);
            this.labelSetteiHeader.TabIndex = 0;
            this.labelSetteiHeader.Text = TransMsg(34175);
            // 
            // barCancelClose
            // 
            this.barCancelClose._AllUpOnClosing = false;
            this.barCancelClose._Hint = "";
            this.barCancelClose.ClickThrough = false;
            this.barCancelClose.Dock = System.Windows.Forms.DockStyle.None;
            this.barCancelClose.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnHikaku,
            this.btnClose,
            this.btnPrts});
            this.barCancelClose.Location = new System.Drawing.Point(780, 0);
            this.barCancelClose.Name = "BarCancelClose";
            this.barCancelClose.Size = new System.Drawing.Size(35, 25);
            this.barCancelClose.TabIndex = 24;
            this.barCancelClose.Text = "taBar1";
            // 
            // btnHikaku
            // 
            this.btnHikaku._WriteSelectedRows = true;
            this.btnHikaku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnHikaku.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnHikaku.Image = ((System.Drawing.Image)(resources.GetObject("BtnHikaku.Image")));
            this.btnHikaku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHikaku.Name = "BtnHikaku";
            this.btnHikaku.Size = new System.Drawing.Size(87, 22);
            this.btnHikaku.Text = TransMsg(45290);
            this.btnHikaku.ToolTipText = TransMsg(38061);
            this.btnHikaku.Visible = false;
            this.btnHikaku.Click += new System.EventHandler(this.ResetForm);
            // 
            // btnClose
            // 
            this.btnClose._WriteSelectedRows = true;
            this.btnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
            this.btnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClose.Name = "BtnClose";
            this.btnClose.Size = new System.Drawing.Size(46, 22);
            this.btnClose.Text = TransMsg(536);
            this.btnClose.ToolTipText = TransMsg(33830);
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.OnProjectReleaseClick);
            // 
            // btnPrts
            // 
            this.btnPrts._WriteSelectedRows = true;
            this.btnPrts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPrts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPrts.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrts.Image")));
            this.btnPrts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrts.Name = "BtnPrts";
            this.btnPrts.Size = new System.Drawing.Size(71, 22);
            this.btnPrts.Text = TransMsg(33828);
            this.btnPrts.ToolTipText = TransMsg(33829);
            this.btnPrts.Visible = false;
            this.btnPrts.Click += new System.EventHandler(this.OnInputDialogClick);
            // 
            // menuProjDousa
            // 
            this.menuProjDousa.Name = "MenuProjDousa";
            this.menuProjDousa.Size = new System.Drawing.Size(280, 22);
            this.menuProjDousa.Text = TransMsg(35674);
            // 
            // sameDateCheck
            // 
            this.sameDateCheck.Name = "MenuSetSameDate";
            this.sameDateCheck.Size = new System.Drawing.Size(326, 22);
            this.sameDateCheck.Text = TransMsg(35675);
            this.sameDateCheck.Click += new System.EventHandler(this.OnSameSettingToggle);
            // 
            // sameKVolCheck
            // 
            this.sameKVolCheck.Name = "MenuSetSameKVol";
            this.sameKVolCheck.Size = new System.Drawing.Size(326, 22);
            this.sameKVolCheck.Text = TransMsg(35676);
            this.sameKVolCheck.Click += new System.EventHandler(this.OnSameSettingToggle);
            // 
            // sameBumoCheck
            // 
            this.sameBumoCheck.Name = "MenuSetSameBumo";
            this.sameBumoCheck.Size = new System.Drawing.Size(326, 22);
            this.sameBumoCheck.Text = TransMsg(35677);
            this.sameBumoCheck.Click += new System.EventHandler(this.OnSameSettingToggle);
            // 
            // sameVendorCheck
            // 
            this.sameVendorCheck.Name = "MenuSetSameVendor";
            this.sameVendorCheck.Size = new System.Drawing.Size(326, 22);
            this.sameVendorCheck.Text = TransMsg(35678);
            this.sameVendorCheck.Click += new System.EventHandler(this.OnSameSettingToggle);
            // 
            // sameHokanCheck
            // 
            this.sameHokanCheck.Name = "MenuSetSameHokan";
            this.sameHokanCheck.Size = new System.Drawing.Size(326, 22);
            this.sameHokanCheck.Text = TransMsg(35679);
            this.sameHokanCheck.Click += new System.EventHandler(this.OnSameSettingToggle);
            // 
            // previewPanel
            // 
            this.previewPanel._BtnCancelText = TransMsg(30634);
            this.previewPanel._BtnDoText = TransMsg(3927);
            this.previewPanel._CanClose = true;
            this.previewPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.previewPanel._HeaderText = TransMsg(38749);
            this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewPanel.Controls.Add(this.compareSplit);
            this.previewPanel.Location = new System.Drawing.Point(59, 738);
            this.previewPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.previewPanel.Name = "dPnlHikaku";
            this.previewPanel.OriginalHeight = 0;
            this.previewPanel.OriginalWidth = 0;
            this.previewPanel.Size = new System.Drawing.Size(552, 207);
            this.previewPanel.TabIndex = 106;
            this.Hint00.SetToolTip(this.previewPanel, TransMsg(38040));
            this.previewPanel.Visible = false;
            this.previewPanel.VisibleChanged += new System.EventHandler(this.RefreshSiboriData);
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
            this.compareSplit.Panel2.Controls.Add(this.rightTree);
            this.compareSplit.Size = new System.Drawing.Size(550, 174);
            this.compareSplit.SplitterDistance = 273;
            this.compareSplit.TabIndex = 1;
            // 
            // oldHeaderPanel
            // 
            this.oldHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.oldHeaderPanel.Controls.Add(this.currentVolBox);
            this.oldHeaderPanel.Controls.Add(this.bedaText2);
            this.oldHeaderPanel.Controls.Add(this.currentButton);
            this.oldHeaderPanel.Controls.Add(this.leftSeibanBox);
            this.oldHeaderPanel.Controls.Add(this.labelOld);
            this.oldHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.oldHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.oldHeaderPanel.Name = "hdOld";
            this.oldHeaderPanel.Size = new System.Drawing.Size(273, 25);
            this.oldHeaderPanel.TabIndex = 1;
            // 
            // currentVolBox
            // 
            this.currentVolBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.currentVolBox.Location = new System.Drawing.Point(205, 0);
            this.currentVolBox.Name = "EdtOldJe";
            this.currentVolBox.Size = new System.Drawing.Size(32, 19);
            this.currentVolBox.TabIndex = 32;
            this.Hint00.SetToolTip(this.currentVolBox, TransMsg(2278));
            // 
            // bedaText2
            // 
            this.bedaText2.Dock = System.Windows.Forms.DockStyle.Right;
            this.bedaText2.Location = new System.Drawing.Point(237, 0);
            this.bedaText2.Name = "EdtOldBe";
            this.bedaText2.Size = new System.Drawing.Size(32, 19);
            this.bedaText2.TabIndex = 33;
            this.Hint00.SetToolTip(this.bedaText2, TransMsg(12880));
            // 
            // currentButton
            // 
            this.currentButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.currentButton.Image = global::BRABERIO.Properties.Resources.Torikomi;
            this.currentButton.Location = new System.Drawing.Point(0, 0);
            this.currentButton.Name = "BtnOld";
            this.currentButton.Size = new System.Drawing.Size(31, 22);
            this.currentButton.TabIndex = 4;
            this.currentButton.UseVisualStyleBackColor = true;
            this.currentButton.Click += new System.EventHandler(this.SetCompareSource);
            // 
            // leftSeibanBox
            // 
            this.leftSeibanBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leftSeibanBox.Location = new System.Drawing.Point(143, 0);
            this.leftSeibanBox.Name = "EdtOld";
            this.leftSeibanBox.Size = new System.Drawing.Size(60, 19);
            this.leftSeibanBox.TabIndex = 31;
            this.Hint00.SetToolTip(this.leftSeibanBox, TransMsg(2277));
            // 
            // labelOld
            // 
            this.labelOld.Location = new System.Drawing.Point(31, 0);
            this.labelOld.Name = "label3";
            this.labelOld.Size = new System.Drawing.Size(109, 18);
            this.labelOld.TabIndex = 1;
            this.labelOld.Text = TransMsg(38062);
            this.labelOld.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // leftTree
            // 
            this.leftTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leftTree.BackColor = System.Drawing.Color.WhiteSmoke;
            this.leftTree.Location = new System.Drawing.Point(0, 27);
            this.leftTree.Name = "TrVwPrts";
            this.leftTree.Size = new System.Drawing.Size(273, 145);
            this.leftTree.TabIndex = 0;
            this.leftTree.Enter += new System.EventHandler(this.SetModeAlternate);
            // 
            // newHeaderPanel
            // 
            this.newHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.newHeaderPanel.Controls.Add(this.nDateText1);
            this.newHeaderPanel.Controls.Add(this.bedaText1);
            this.newHeaderPanel.Controls.Add(this.btnNew);
            this.newHeaderPanel.Controls.Add(this.rightSeibanBox);
            this.newHeaderPanel.Controls.Add(this.labelNew);
            this.newHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.newHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.newHeaderPanel.Name = "hdNew";
            this.newHeaderPanel.Size = new System.Drawing.Size(273, 25);
            this.newHeaderPanel.TabIndex = 2;
            // 
            // nDateText1
            // 
            this.nDateText1.Dock = System.Windows.Forms.DockStyle.Right;
            this.nDateText1.Location = new System.Drawing.Point(205, 0);
            this.nDateText1.Name = "EdtNewJe";
            this.nDateText1.Size = new System.Drawing.Size(32, 19);
            this.nDateText1.TabIndex = 35;
            this.Hint00.SetToolTip(this.nDateText1, TransMsg(2278));
            // 
            // bedaText1
            // 
            this.bedaText1.Dock = System.Windows.Forms.DockStyle.Right;
            this.bedaText1.Location = new System.Drawing.Point(237, 0);
            this.bedaText1.Name = "EdtNewBe";
            this.bedaText1.Size = new System.Drawing.Size(32, 19);
            this.bedaText1.TabIndex = 36;
            this.Hint00.SetToolTip(this.bedaText1, TransMsg(12880));
            // 
            // btnNew
            // 
            this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNew.Image = global::BRABERIO.Properties.Resources.Torikomi;
            this.btnNew.Location = new System.Drawing.Point(0, 0);
            this.btnNew.Name = "BtnNew";
            this.btnNew.Size = new System.Drawing.Size(31, 22);
            this.btnNew.TabIndex = 5;
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.SetCompareSource);
            // 
            // rightSeibanBox
            // 
            this.rightSeibanBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rightSeibanBox.Location = new System.Drawing.Point(143, 0);
            this.rightSeibanBox.Name = "EdtNew";
            this.rightSeibanBox.Size = new System.Drawing.Size(59, 19);
            this.rightSeibanBox.TabIndex = 34;
            this.Hint00.SetToolTip(this.rightSeibanBox, TransMsg(2277));
            // 
            // labelNew
            // 
            this.labelNew.Location = new System.Drawing.Point(31, 0);
            this.labelNew.Name = "label4";
            this.labelNew.Size = new System.Drawing.Size(109, 18);
            this.labelNew.TabIndex = 1;
            this.labelNew.Text = TransMsg(38063);
            this.labelNew.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // rightTree
            // 
            this.rightTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rightTree.Location = new System.Drawing.Point(0, 27);
            this.rightTree.Name = "TrVwHiki";
            this.rightTree.Size = new System.Drawing.Size(273, 150);
            this.rightTree.TabIndex = 0;
            this.rightTree.Enter += new System.EventHandler(this.SetModeStandard);
            // 
            // menuPrintTree
            // 
            this.menuPrintTree.Name = "MenuPrintTree";
            this.menuPrintTree.Size = new System.Drawing.Size(174, 22);
            this.menuPrintTree.Text = TransMsg(39909);
            // 
            // barSyori
            // 
            this.barSyori._AllUpOnClosing = false;
            this.barSyori.ClickThrough = false;
            this.barSyori.Dock = System.Windows.Forms.DockStyle.None;
            this.barSyori.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainButton,
            this.btnIrai,
            this.btnClearAll});
            this.barSyori.Location = new System.Drawing.Point(1016, 1);
            this.barSyori.Name = "BarSyori";
            this.barSyori.Size = new System.Drawing.Size(232, 25);
            this.barSyori.TabIndex = 16;
            this.barSyori.Text = "tBar1";
            // 
            // mainButton
            // 
            this.mainButton._WriteSelectedRows = true;
            this.mainButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mainButton.ForeColor = System.Drawing.Color.Maroon;
            this.mainButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnSlip.Image")));
            this.mainButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mainButton.Name = "BtnSlip";
            this.mainButton.Size = new System.Drawing.Size(83, 22);
            this.mainButton.Text = TransMsg(29586);
            this.mainButton.ToolTipText = TransMsg(45291);
            this.mainButton.Click += new System.EventHandler(this.ApplySeibanSelection);
            // 
            // btnIrai
            // 
            this.btnIrai._WriteSelectedRows = true;
            this.btnIrai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnIrai.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnIrai.Image = ((System.Drawing.Image)(resources.GetObject("BtnIrai.Image")));
            this.btnIrai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnIrai.Name = "BtnIrai";
            this.btnIrai.Size = new System.Drawing.Size(59, 22);
            this.btnIrai.Text = TransMsg(20690);
            this.btnIrai.ToolTipText = TransMsg(34160);
            this.btnIrai.Click += new System.EventHandler(this.OnSaveAndSwitch);
            // 
            // btnClearAll
            // 
            this.btnClearAll._WriteSelectedRows = true;
            this.btnClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClearAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClearAll.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
            this.btnClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClearAll.Name = "BtnCancel";
            this.btnClearAll.Size = new System.Drawing.Size(78, 22);
            this.btnClearAll.Text = TransMsg(42177);
            this.btnClearAll.ToolTipText = TransMsg(35188);
            this.btnClearAll.Click += new System.EventHandler(this.OnLockButtonClick);
            // 
            // barNewSeib
            // 
            this.barNewSeib._AllUpOnClosing = false;
            this.barNewSeib.ClickThrough = false;
            this.barNewSeib.Dock = System.Windows.Forms.DockStyle.None;
            this.barNewSeib.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.subButton});
            this.barNewSeib.Location = new System.Drawing.Point(1240, 7);
            this.barNewSeib.Name = "tBar1";
            this.barNewSeib.Size = new System.Drawing.Size(59, 25);
            this.barNewSeib.TabIndex = 23;
            this.barNewSeib.Text = "tBar1";
            // 
            // subButton
            // 
            this.subButton._WriteSelectedRows = true;
            this.subButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.subButton.Image = ((System.Drawing.Image)(resources.GetObject("BtnNewSeib.Image")));
            this.subButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.subButton.Name = "BtnNewSeib";
            this.subButton.Size = new System.Drawing.Size(47, 22);
            this.subButton.Text = TransMsg(33484);
            this.subButton.ToolTipText = TransMsg(33495);
            this.subButton.Click += new System.EventHandler(this.OnFormLoad);
            // 
            // dialogPanel
            // 
            this.dialogPanel._BtnCancelText = TransMsg(3770);
            this.dialogPanel._BtnDoText = TransMsg(27);
            this.dialogPanel._CanClose = false;
            this.dialogPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.dialogPanel._HeaderText = TransMsg(45292);
            this.dialogPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dialogPanel.Location = new System.Drawing.Point(1049, 105);
            this.dialogPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.dialogPanel.Name = "PnlNewSeiban";
            this.dialogPanel.OriginalHeight = 0;
            this.dialogPanel.OriginalWidth = 0;
            this.dialogPanel.Size = new System.Drawing.Size(602, 201);
            this.dialogPanel.TabIndex = 107;
            this.dialogPanel.Visible = false;
            this.dialogPanel.SizeChanged += new System.EventHandler(this.OnListVisibleSort);
            // 
            // viewSwitcher2
            // 
            this.viewSwitcher2._BtnCancelText = TransMsg(3770);
            this.viewSwitcher2._BtnDoText = TransMsg(3852);
            this.viewSwitcher2._CanClose = true;
            this.viewSwitcher2._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.viewSwitcher2._HeaderText = TransMsg(47069);
            this.viewSwitcher2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.viewSwitcher2.Controls.Add(this.labelDispData);
            this.viewSwitcher2.Controls.Add(this.btnDispData);
            this.viewSwitcher2.Controls.Add(this.EditChkBEda);
            this.viewSwitcher2.Controls.Add(this.labelChkNote);
            this.viewSwitcher2.Controls.Add(this.EditChkSeiban);
            this.viewSwitcher2.Controls.Add(this.labelChkDelete);
            this.viewSwitcher2.Controls.Add(this.labelChangeNewData);
            this.viewSwitcher2.Controls.Add(this.btnChkUnused1);
            this.viewSwitcher2.Controls.Add(this.labelChkCut);
            this.viewSwitcher2.Controls.Add(this.btnChkUnused2);
            this.viewSwitcher2.Controls.Add(this.btnChangeNewData);
            this.viewSwitcher2.Location = new System.Drawing.Point(1107, 75);
            this.viewSwitcher2.MinimumSize = new System.Drawing.Size(100, 28);
            this.viewSwitcher2.Name = "PnlCheckExistSlip";
            this.viewSwitcher2.OriginalHeight = 0;
            this.viewSwitcher2.OriginalWidth = 0;
            this.viewSwitcher2.Size = new System.Drawing.Size(419, 227);
            this.viewSwitcher2.TabIndex = 101;
            this.viewSwitcher2.Visible = false;
            // 
            // labelDispData
            // 
            this.labelDispData.Location = new System.Drawing.Point(138, 135);
            this.labelDispData.Name = "label31";
            this.labelDispData.Size = new System.Drawing.Size(266, 30);
            this.labelDispData.TabIndex = 42;
            this.labelDispData.Text = TransMsg(47070);
            // 
            // btnDispData
            // 
            this.btnDispData.Location = new System.Drawing.Point(39, 131);
            this.btnDispData.Name = "BtnDispData";
            this.btnDispData.Size = new System.Drawing.Size(80, 23);
            this.btnDispData.TabIndex = 41;
            this.btnDispData.Tag = "1";
            this.btnDispData.Text = TransMsg(1166);
            this.btnDispData.UseVisualStyleBackColor = true;
            this.btnDispData.Click += new System.EventHandler(this.OnSearchClick);
            // 
            // EditChkBEda
            // 
            this.EditChkBEda._BackColor = System.Drawing.Color.White;
            this.EditChkBEda._BxLeft = 100;
            this.EditChkBEda._Caption = TransMsg(12880);
            this.EditChkBEda._DataField = null;
            this.EditChkBEda._DspOrder = 0;
            this.EditChkBEda._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditChkBEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditChkBEda._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditChkBEda._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditChkBEda._MaxLen = 0;
            this.EditChkBEda._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditChkBEda._OrgBxWidth = 91;
            this.EditChkBEda._OrgReadOnly = false;
            this.EditChkBEda._PullDownList = "";
            this.EditChkBEda._ReadOnly = false;
            this.EditChkBEda._RowCount = 0;
            this.EditChkBEda._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditChkBEda._StrVal = "";
            this.EditChkBEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditChkBEda._UseAddBtn1 = false;
            this.EditChkBEda._UseAddBtn2 = false;
            this.EditChkBEda._UseSearchBtn = false;
            this.EditChkBEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditChkBEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditChkBEda.Location = new System.Drawing.Point(49, 62);
            this.EditChkBEda.Name = "EditChkBEda";
            this.EditChkBEda.Size = new System.Drawing.Size(191, 21);
            this.EditChkBEda.TabIndex = 38;
            this.EditChkBEda.Tag = "1";
            // 
            // labelChkNote
            // 
            this.labelChkNote.AutoSize = true;
            this.labelChkNote.Location = new System.Drawing.Point(39, 95);
            this.labelChkNote.Name = "label32";
            this.labelChkNote.Size = new System.Drawing.Size(208, 12);
            this.labelChkNote.TabIndex = 2;
            this.labelChkNote.Text = TransMsg(33833);
            // 
            // EditChkSeiban
            // 
            this.EditChkSeiban._BackColor = System.Drawing.Color.White;
            this.EditChkSeiban._BxLeft = 100;
            this.EditChkSeiban._Caption = TransMsg(6223);
            this.EditChkSeiban._DataField = "SEIBAN";
            this.EditChkSeiban._DspOrder = 0;
            this.EditChkSeiban._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
            this.EditChkSeiban._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditChkSeiban._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
            this.EditChkSeiban._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditChkSeiban._MaxLen = 0;
            this.EditChkSeiban._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.EditChkSeiban._OrgBxWidth = 91;
            this.EditChkSeiban._OrgReadOnly = false;
            this.EditChkSeiban._PullDownList = "";
            this.EditChkSeiban._ReadOnly = false;
            this.EditChkSeiban._RowCount = 0;
            this.EditChkSeiban._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            this.EditChkSeiban._StrVal = "";
            this.EditChkSeiban._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditChkSeiban._UseAddBtn1 = false;
            this.EditChkSeiban._UseAddBtn2 = false;
            this.EditChkSeiban._UseSearchBtn = true;
            this.EditChkSeiban.BackColor = System.Drawing.SystemColors.Control;
            this.EditChkSeiban.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditChkSeiban.Location = new System.Drawing.Point(49, 41);
            this.EditChkSeiban.Name = "EditChkSeiban";
            this.EditChkSeiban.Size = new System.Drawing.Size(191, 21);
            this.EditChkSeiban.TabIndex = 37;
            this.EditChkSeiban.Tag = "0";
            // 
            // labelChkDelete
            // 
            this.labelChkDelete.AutoSize = true;
            this.labelChkDelete.Location = new System.Drawing.Point(113, 286);
            this.labelChkDelete.Name = "label34";
            this.labelChkDelete.Size = new System.Drawing.Size(154, 12);
            this.labelChkDelete.TabIndex = 8;
            this.labelChkDelete.Text = TransMsg(33832);
            this.labelChkDelete.Visible = false;
            // 
            // labelChangeNewData
            // 
            this.labelChangeNewData.Location = new System.Drawing.Point(138, 173);
            this.labelChangeNewData.Name = "label35";
            this.labelChangeNewData.Size = new System.Drawing.Size(219, 33);
            this.labelChangeNewData.TabIndex = 7;
            this.labelChangeNewData.Text = TransMsg(47071);
            // 
            // btnChkUnused1
            // 
            this.btnChkUnused1.Location = new System.Drawing.Point(39, 281);
            this.btnChkUnused1.Name = "tButton3";
            this.btnChkUnused1.Size = new System.Drawing.Size(51, 23);
            this.btnChkUnused1.TabIndex = 4;
            this.btnChkUnused1.Text = TransMsg(3988);
            this.btnChkUnused1.UseVisualStyleBackColor = true;
            this.btnChkUnused1.Visible = false;
            // 
            // labelChkCut
            // 
            this.labelChkCut.AutoSize = true;
            this.labelChkCut.Location = new System.Drawing.Point(113, 314);
            this.labelChkCut.Name = "label36";
            this.labelChkCut.Size = new System.Drawing.Size(77, 12);
            this.labelChkCut.TabIndex = 9;
            this.labelChkCut.Text = TransMsg(33834);
            this.labelChkCut.Visible = false;
            // 
            // btnChkUnused2
            // 
            this.btnChkUnused2.Location = new System.Drawing.Point(39, 309);
            this.btnChkUnused2.Name = "tButton4";
            this.btnChkUnused2.Size = new System.Drawing.Size(51, 23);
            this.btnChkUnused2.TabIndex = 5;
            this.btnChkUnused2.Text = TransMsg(3988);
            this.btnChkUnused2.UseVisualStyleBackColor = true;
            this.btnChkUnused2.Visible = false;
            // 
            // btnChangeNewData
            // 
            this.btnChangeNewData.Location = new System.Drawing.Point(39, 173);
            this.btnChangeNewData.Name = "BtnChangeNewData";
            this.btnChangeNewData.Size = new System.Drawing.Size(80, 23);
            this.btnChangeNewData.TabIndex = 42;
            this.btnChangeNewData.Tag = "2";
            this.btnChangeNewData.Text = TransMsg(47072);
            this.btnChangeNewData.UseVisualStyleBackColor = true;
            this.btnChangeNewData.Click += new System.EventHandler(this.ResetPOrderOnClick);
            // 
            // menuCheckExistSlip
            // 
            this.menuCheckExistSlip.Name = "MenuCheckExistSlip";
            this.menuCheckExistSlip.Size = new System.Drawing.Size(286, 22);
            this.menuCheckExistSlip.Text = TransMsg(47069);
            this.menuCheckExistSlip.Click += new System.EventHandler(this.ClearInputsOnClick);
            // 
            // ProjectEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1524, 837);
            this.Controls.Add(this.editPanelSwitch);
            this.Controls.Add(this.viewSwitcher2);
            this.Controls.Add(this.teikPanelSwitcher);
            this.Controls.Add(this.seibanPanelSwitcher);
            this.Controls.Add(this.EditPanel);
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.viewSwitcher);
            this.Controls.Add(this.BarTreeHeader);
            this.Controls.Add(this.listPanel);
            this.Controls.Add(this.dialogPanel);
            this.Name = "Proje";
            this.Text = "Proje";
            this.Controls.SetChildIndex(this.dialogPanel, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.listPanel, 0);
            this.Controls.SetChildIndex(this.BarTreeHeader, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.viewSwitcher, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.previewPanel, 0);
            this.Controls.SetChildIndex(this.EditPanel, 0);
            this.Controls.SetChildIndex(this.seibanPanelSwitcher, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.teikPanelSwitcher, 0);
            this.Controls.SetChildIndex(this.viewSwitcher2, 0);
            this.Controls.SetChildIndex(this.editPanelSwitch, 0);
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
            this.barProjHyouji.ResumeLayout(false);
            this.barProjHyouji.PerformLayout();
            this.MenuTree.ResumeLayout(false);
            this.proj2Tab.ResumeLayout(false);
            this.proj3Tab.ResumeLayout(false);
            this.proj4Tab.ResumeLayout(false);
            this.subPanelBar.ResumeLayout(false);
            this.subPanelBar.PerformLayout();
            this.BarTreeHeader.ResumeLayout(false);
            this.BarTreeHeader.PerformLayout();
            this.EditPanel.ResumeLayout(false);
            this.EditPanel.PerformLayout();
            this.teikPanelSwitcher.ResumeLayout(false);
            this.teikPanelSwitcher.PerformLayout();
            this.teikTabControl.ResumeLayout(false);
            this.tabTeikNew.ResumeLayout(false);
            this.tabTeikNew.PerformLayout();
            this.tabTeikTuika.ResumeLayout(false);
            this.tabTeikTuika.PerformLayout();
            this.viewSwitcher.ResumeLayout(false);
            this.viewSwitcher.PerformLayout();
            this.barProj.ResumeLayout(false);
            this.barProj.PerformLayout();
            this.seibanPanelSwitcher.ResumeLayout(false);
            this.seibanPanelSwitcher.PerformLayout();
            this.barSource.ResumeLayout(false);
            this.barSource.PerformLayout();
            this.editPanelSwitch.ResumeLayout(false);
            this.editPanelSwitch.PerformLayout();
            this.infoTabControl.ResumeLayout(false);
            this.tabTuika.ResumeLayout(false);
            this.tabNew.ResumeLayout(false);
            this.tabNew.PerformLayout();
            this.tabSettei.ResumeLayout(false);
            this.tabSettei.PerformLayout();
            this.barCancelClose.ResumeLayout(false);
            this.barCancelClose.PerformLayout();
            this.previewPanel.ResumeLayout(false);
            this.previewPanel.PerformLayout();
            this.compareSplit.Panel1.ResumeLayout(false);
            this.compareSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.compareSplit)).EndInit();
            this.compareSplit.ResumeLayout(false);
            this.oldHeaderPanel.ResumeLayout(false);
            this.oldHeaderPanel.PerformLayout();
            this.newHeaderPanel.ResumeLayout(false);
            this.newHeaderPanel.PerformLayout();
            this.barSyori.ResumeLayout(false);
            this.barSyori.PerformLayout();
            this.barNewSeib.ResumeLayout(false);
            this.barNewSeib.PerformLayout();
            this.viewSwitcher2.ResumeLayout(false);
            this.viewSwitcher2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        #region 宣言

        /// <summary>
        /// Its context menu is MenuTree, so every status-change item in that menu acts on whatever
        /// node this tree has selected.
        /// </summary>
        private MacroTreeView projectTree;
        /// <summary>
        /// This item, menuStatusToKaijo and menuStatusToHikitori all share the ApplyDeleteStatus
        /// handler. The handler has to tell them apart by sender, so renaming or swapping one of
        /// these fields affects all three. menuStatusRollback uses MarkSeibanComplete instead.
        /// </summary>
        private MacroMenuItem removeItemMenu;
        private MacroMenuItem menuStatusToKaijo;
        private MacroMenuItem menuStatusToHikitori;
        private MacroMenuItem menuStatusRollback;
        private MacroButton btnSeibTouroku;
        private MacroButton btnSeibCancel;
        private MacroDropDownButton btnMaster;
        private MacroMenuItem btnTank;
        private MacroMenuItem btnJika;
        private MacroMenuItem btnItem;
        private System.Windows.Forms.Label labelNewHeader;
        private System.Windows.Forms.Label labelOrgHeader;
        private BindingCheckBox slipHikiateCheck;
        private MacroButton2 btnTenkai;
        private System.Windows.Forms.Label labelTorikomiNote;
        private System.Windows.Forms.Label labelAllTorikomi;
        private MacroButton2 btnAllTorikomi;
        private System.Windows.Forms.Label labelDelProj;
        private MacroButton2 btnDelProj;
        private System.Windows.Forms.Label labelKaijyo;
        private MacroButton2 btnKaijyo;
        private MacroButton2 btnTuika;
        private System.Windows.Forms.TabControl infoTabControl;
        private System.Windows.Forms.TabPage tabTuika;
        private System.Windows.Forms.Label labelTuikaNote;
        private MacroButton2 btnTuikaFromMInfo;
        private System.Windows.Forms.TabPage tabNew;
        private System.Windows.Forms.Label labelNewDate;
        private System.Windows.Forms.Label labelNewStatus;
        private System.Windows.Forms.Label labelNewNote;
        private MacroButton2 btnNewFromMInfo;
        private System.Windows.Forms.TabPage tabSettei;
        private System.Windows.Forms.Label labelSetteiDate;
        private TextBoxWithLabel editKouki;
        private TextBoxWithLabel editLead;
        private MacroButton2 btnMInfoSettei;
        private System.Windows.Forms.Label labelSetteiKouki;
        private System.Windows.Forms.Label labelSetteiHeader;
        private SingleButtonToolBar barCancelClose;
        private MacroButton btnHikaku;
        private MacroButton btnClose;
        private MacroButton btnPrts;
        private MacroMenuItem menuProjDousa;
        /// <summary>
        /// The five "same" items all raise OnSameSettingToggle, which must branch on sender to know
        /// which setting to toggle.
        /// </summary>
        private MacroMenuItem sameDateCheck;
        /// <summary>
        /// VisibleChanged runs RefreshSiboriData when this panel is shown and again when it is
        /// hidden.
        /// </summary>
        private TransactionPanel previewPanel;
        private System.Windows.Forms.SplitContainer compareSplit;
        private System.Windows.Forms.Panel oldHeaderPanel;
        /// <summary>
        /// This button and btnNew share SetCompareSource, so the handler must decide by sender
        /// whether to load the left tree or the right tree.
        /// </summary>
        private MacroButton2 currentButton;
        private System.Windows.Forms.Label labelOld;
        /// <summary>
        /// On Enter, this tree calls SetModeAlternate and rightTree calls SetModeStandard. Focusing
        /// either tree therefore switches the mode.
        /// </summary>
        private System.Windows.Forms.TreeView leftTree;
        private System.Windows.Forms.Panel newHeaderPanel;
        private MacroButton2 btnNew;
        private System.Windows.Forms.Label labelNew;
        private MacroMenuItem menuPrintTree;
        private StatefulToolStrip barSyori;
        private MacroButton btnIrai;
        private MacroButton btnClearAll;
        private StatefulToolStrip barNewSeib;
        private System.Windows.Forms.Label labelDispData;
        private MacroButton2 btnDispData;
        private System.Windows.Forms.Label labelChkNote;
        private System.Windows.Forms.Label labelChkDelete;
        private System.Windows.Forms.Label labelChangeNewData;
        private MacroButton2 btnChkUnused1;
        private System.Windows.Forms.Label labelChkCut;
        private MacroButton2 btnChkUnused2;
        private MacroButton2 btnChangeNewData;
        private MacroMenuItem menuCheckExistSlip;
        private StatefulToolStrip barProjHyouji;
        private System.Windows.Forms.ToolStripSeparator separatorKahi;
        private System.Windows.Forms.TabControl teikTabControl;
        private System.Windows.Forms.TabPage tabTeikNew;
        private System.Windows.Forms.Label labelTeikNewNote;
        private MacroButton2 btnNewFromTeik;
        private System.Windows.Forms.Label labelTeikNewDate;
        private System.Windows.Forms.Label labelTeikNewStatus;
        private System.Windows.Forms.TabPage tabTeikTuika;
        private System.Windows.Forms.Label labelTeikTuikaNote;
        private MacroButton2 btnTuikaFromTeik;
        private System.Windows.Forms.Label labelTeikTuikaDate;
        private System.Windows.Forms.Label labelTeikTuikaStatus;
        private System.Windows.Forms.Label labelIraiAll;
        private MacroButton2 btnIraiAll;
        private System.Windows.Forms.Label labelShanai;
        private MacroButton2 btnShanai;
        private System.Windows.Forms.Label labelMituNote;
        private System.Windows.Forms.Label labelShagai;
        private System.Windows.Forms.Label labelNotZero;
        private MacroButton2 btnShagai;
        private System.Windows.Forms.Label labelIraiData;
        private MacroButton2 btnIraiData;
        private MacroButton2 btnNotZero;
        private SingleButtonToolBar barProj;
        private MacroButton btnTeikMaster;
        private MacroButton btnInfo;
        private MacroMenuItem menuMentBySlip;
        private MacroMenuItem menuCheckSeibMeis;
        #endregion

    }
}
