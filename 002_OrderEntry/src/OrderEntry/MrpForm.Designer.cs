using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;


namespace OrderEntry
{
    public partial class MrpForm : DataEntryForm
    {
	#region Designer generated code
        private void InitializeComponent()
        {
			this.componentContainer = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MrpForm));
			this.BarSKubu = new OrderEntry.StatefulToolStrip();
			this.BtnParent = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu0 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu13 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu1 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu14 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu3 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu5 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu6 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu9 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnKu15 = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnZero = new OrderEntry.MacroButton(this.componentContainer);
			this.BarMeisai = new OrderEntry.StatefulToolStrip();
			this.BtnToday = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnData = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnMaster = new OrderEntry.MacroButton(this.componentContainer);
			this.BarFMRP = new OrderEntry.StatefulToolStrip();
			this.BtnMrp = new OrderEntry.MacroButton(this.componentContainer);
			this.BtnMakeMeisai = new OrderEntry.MacroButton(this.componentContainer);
			this.CkbShowSeikeiSusumi = new OrderEntry.BindingCheckBox();
			this.CkbShowSyukkeiSusumi = new OrderEntry.BindingCheckBox();
			this.CkbShowJituLine = new OrderEntry.BindingCheckBox();
			this.CkbShowSonotaLine = new OrderEntry.BindingCheckBox();
			this.CkbShowSlipChkLine = new OrderEntry.BindingCheckBox();
			this.CkbShowReceChkLine = new OrderEntry.BindingCheckBox();
			this.PnlMrp = new OrderEntry.TransactionPanel();
			this.chkItem05 = new OrderEntry.BindingCheckBox();
			this.NEStopFixLevel = new OrderEntry.TextBoxWithLabel();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.NEfMRPGroup = new OrderEntry.TextBoxWithLabel();
			this.NEStopOyak = new OrderEntry.TextBoxWithLabel();
			this.chkItem03 = new OrderEntry.BindingCheckBox();
			this.chkItem04 = new OrderEntry.BindingCheckBox();
			this.NEStopBumo = new OrderEntry.TextBoxWithLabel();
			this.NEStopCode = new OrderEntry.TextBoxWithLabel();
			this.cBxFlatMaedume = new OrderEntry.BindingCheckBox();
			this.NEFixLevel = new OrderEntry.TextBoxWithLabel();
			this.ReplanCheck = new OrderEntry.BindingCheckBox();
			this.chkItem02 = new OrderEntry.BindingCheckBox();
			this.cBxDoFlat = new OrderEntry.BindingCheckBox();
			this.cBxDoCalcStoc = new OrderEntry.BindingCheckBox();
			this.CbxSetSeikColor = new OrderEntry.BindingCheckBox();
			this.menuItem01 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem02 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem03 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem04 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem05 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem06 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.ErrorFilterButton = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem08 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem09 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem10 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem11 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem18 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem19 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem20 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem21 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem22 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem15 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem16 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem17 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem29 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem12 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem13 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem14 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem23 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem24 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem25 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem26 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem27 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem28 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem30 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem31 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem32 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem33 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem34 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem35 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem36 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem37 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem38 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem39 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem40 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.allMemoryItem = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem42 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem44 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.itemMemoryItem = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem46 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem47 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.chngMemoryItem = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem43 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuPrintItem = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.codeDetailPanel = new OrderEntry.TransactionPanel();
			this.gridPanel = new System.Windows.Forms.Panel();
			this.bumoDetailPanel = new OrderEntry.TransactionPanel();
			this.detailTabs = new System.Windows.Forms.TabControl();
			this.pageOneTab = new System.Windows.Forms.TabPage();
			this.pageTwoTab = new System.Windows.Forms.TabPage();
			this.orderTab = new System.Windows.Forms.TabPage();
			this.stockTab = new System.Windows.Forms.TabPage();
			this.seibanTab = new System.Windows.Forms.TabPage();
			this.seibanPanel = new System.Windows.Forms.Panel();
			this.statusLabel = new OrderEntry.ClickThroughToolStrip();
			this.btnItem01 = new OrderEntry.MacroButton(this.componentContainer);
			this.btnItem02 = new OrderEntry.MacroButton(this.componentContainer);
			this.toolStripHolder = new OrderEntry.SingleButtonToolBar();
			this.btnAdjust = new OrderEntry.MacroButton(this.componentContainer);
			this.btnAdjustSecond = new OrderEntry.MacroButton(this.componentContainer);
			this.sectorSearchBox = new OrderEntry.TToolStripTextBox();
			this.menuItem49 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.BtnStock = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem51 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.calcStockButton = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.calcStockAllButton = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem54 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem55 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem57 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem58 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.menuItem56 = new OrderEntry.MacroMenuItem(this.componentContainer);
			this.EdtCaleNum = new OrderEntry.TextBoxWithLabel();
			this.outputSwitch = new OrderEntry.TransactionPanel();
			this.chkWriteZero = new OrderEntry.BindingCheckBox();
			this.endDateField = new OrderEntry.EditDbControl();
			this.seikByDayStartDate = new OrderEntry.EditDbControl();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.DockPanelCondition.SuspendLayout();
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
			this.BarSKubu.SuspendLayout();
			this.BarMeisai.SuspendLayout();
			this.BarFMRP.SuspendLayout();
			this.PnlMrp.SuspendLayout();
			this.codeDetailPanel.SuspendLayout();
			this.bumoDetailPanel.SuspendLayout();
			this.detailTabs.SuspendLayout();
			this.seibanTab.SuspendLayout();
			this.seibanPanel.SuspendLayout();
			this.statusLabel.SuspendLayout();
			this.toolStripHolder.SuspendLayout();
			this.outputSwitch.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Location = new System.Drawing.Point(768, 177);
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DockPanelCondition
			// 
			this.DockPanelCondition.Controls.Add(this.EdtCaleNum);
			this.DockPanelCondition.Controls.Add(this.CkbShowSeikeiSusumi);
			this.DockPanelCondition.Controls.Add(this.CbxSetSeikColor);
			this.DockPanelCondition.Controls.Add(this.CkbShowSyukkeiSusumi);
			this.DockPanelCondition.Controls.Add(this.CkbShowJituLine);
			this.DockPanelCondition.Controls.Add(this.CkbShowSonotaLine);
			this.DockPanelCondition.Controls.Add(this.CkbShowSlipChkLine);
			this.DockPanelCondition.Controls.Add(this.CkbShowReceChkLine);
			this.DockPanelCondition.Location = new System.Drawing.Point(831, 125);
			this.DockPanelCondition.Margin = new System.Windows.Forms.Padding(4);
			this.DockPanelCondition.Size = new System.Drawing.Size(364, 249);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.toolStripHolder);
			this.PnlHeader.Controls.Add(this.BarSKubu);
			this.PnlHeader.Controls.Add(this.BarFMRP);
			this.PnlHeader.Controls.Add(this.BarMeisai);
			this.PnlHeader.Margin = new System.Windows.Forms.Padding(4);
			this.PnlHeader.Size = new System.Drawing.Size(1178, 27);
			this.PnlHeader.Controls.SetChildIndex(this.BarMeisai, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarFMRP, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarSKubu, 0);
			this.PnlHeader.Controls.SetChildIndex(this.toolStripHolder, 0);
			// 
			// TabCntMain
			// 
			this.TabCntMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TabCntMain.Size = new System.Drawing.Size(183, 145);
			// 
			// TabMain
			// 
			this.TabMain.Size = new System.Drawing.Size(175, 119);
			this.TabMain.Text = "";
			// 
			// PnlBaseMain
			// 
			this.PnlBaseMain.Size = new System.Drawing.Size(169, 113);
			this.PnlBaseMain.SplitterDistance = 83;
			// 
			// TabSub
			// 
			this.TabSub.Size = new System.Drawing.Size(175, 119);
			this.TabSub.Text = "";
			// 
			// PnlBaseSub
			// 
			this.PnlBaseSub.Size = new System.Drawing.Size(169, 113);
			// 
			// DPnlTxMessage
			// 
			this.DPnlTxMessage.Location = new System.Drawing.Point(736, 229);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Location = new System.Drawing.Point(710, 276);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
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
			// BarSKubu
			// 
			this.BarSKubu._AllUpOnClosing = false;
			this.BarSKubu.ClickThrough = false;
			this.BarSKubu.Dock = System.Windows.Forms.DockStyle.None;
			this.BarSKubu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnParent,
            this.BtnKu0,
            this.BtnKu13,
            this.BtnKu1,
            this.BtnKu14,
            this.BtnKu3,
            this.BtnKu5,
            this.BtnKu6,
            this.BtnKu9,
            this.BtnKu15,
            this.BtnZero});
			this.BarSKubu.Location = new System.Drawing.Point(375, 3);
			this.BarSKubu.Name = "BarSKubu";
			this.BarSKubu.Size = new System.Drawing.Size(381, 25);
			this.BarSKubu.TabIndex = 45;
			this.BarSKubu.Text = "ttStrp1";
			// 
			// BtnOya
			// 
			this.BtnParent._WriteSelectedRows = true;
			this.BtnParent.AccessibleName = "";
			this.BtnParent.CheckOnClick = true;
			this.BtnParent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnParent.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnParent.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnParent.Name = "BtnOya";
			this.BtnParent.Size = new System.Drawing.Size(23, 22);
			this.BtnParent.Text = AlneNix.MessageTranslator.TransMsg(4927);
			this.BtnParent.ToolTipText = AlneNix.MessageTranslator.TransMsg(30916);
			this.BtnParent.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu0
			// 
			this.BtnKu0._WriteSelectedRows = true;
			this.BtnKu0.AccessibleName = "";
			this.BtnKu0.CheckOnClick = true;
			this.BtnKu0.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu0.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu0.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu0.Name = "BtnKu0";
			this.BtnKu0.Size = new System.Drawing.Size(35, 22);
			this.BtnKu0.Text = AlneNix.MessageTranslator.TransMsg(3720);
			this.BtnKu0.ToolTipText = AlneNix.MessageTranslator.TransMsg(30917);
			this.BtnKu0.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu13
			// 
			this.BtnKu13._WriteSelectedRows = true;
			this.BtnKu13.AccessibleName = "";
			this.BtnKu13.CheckOnClick = true;
			this.BtnKu13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu13.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu13.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu13.Name = "BtnKu13";
			this.BtnKu13.Size = new System.Drawing.Size(35, 22);
			this.BtnKu13.Text = AlneNix.MessageTranslator.TransMsg(46705);
			this.BtnKu13.ToolTipText = AlneNix.MessageTranslator.TransMsg(46706);
			this.BtnKu13.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu1
			// 
			this.BtnKu1._WriteSelectedRows = true;
			this.BtnKu1.AccessibleName = "";
			this.BtnKu1.CheckOnClick = true;
			this.BtnKu1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu1.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu1.Name = "BtnKu1";
			this.BtnKu1.Size = new System.Drawing.Size(35, 22);
			this.BtnKu1.Text = AlneNix.MessageTranslator.TransMsg(3721);
			this.BtnKu1.ToolTipText = AlneNix.MessageTranslator.TransMsg(30918);
			this.BtnKu1.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu14
			// 
			this.BtnKu14._WriteSelectedRows = true;
			this.BtnKu14.AccessibleName = "";
			this.BtnKu14.CheckOnClick = true;
			this.BtnKu14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu14.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu14.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu14.Name = "BtnKu14";
			this.BtnKu14.Size = new System.Drawing.Size(35, 22);
			this.BtnKu14.Text = AlneNix.MessageTranslator.TransMsg(45502);
			this.BtnKu14.ToolTipText = AlneNix.MessageTranslator.TransMsg(45503);
			this.BtnKu14.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu3
			// 
			this.BtnKu3._WriteSelectedRows = true;
			this.BtnKu3.AccessibleName = "";
			this.BtnKu3.CheckOnClick = true;
			this.BtnKu3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu3.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu3.Name = "BtnKu3";
			this.BtnKu3.Size = new System.Drawing.Size(35, 22);
			this.BtnKu3.Text = AlneNix.MessageTranslator.TransMsg(3723);
			this.BtnKu3.ToolTipText = AlneNix.MessageTranslator.TransMsg(30919);
			this.BtnKu3.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu5
			// 
			this.BtnKu5._WriteSelectedRows = true;
			this.BtnKu5.AccessibleName = "";
			this.BtnKu5.CheckOnClick = true;
			this.BtnKu5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu5.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu5.Name = "BtnKu5";
			this.BtnKu5.Size = new System.Drawing.Size(35, 22);
			this.BtnKu5.Text = AlneNix.MessageTranslator.TransMsg(3232);
			this.BtnKu5.ToolTipText = AlneNix.MessageTranslator.TransMsg(30920);
			this.BtnKu5.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu6
			// 
			this.BtnKu6._WriteSelectedRows = true;
			this.BtnKu6.AccessibleName = "";
			this.BtnKu6.CheckOnClick = true;
			this.BtnKu6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu6.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu6.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu6.Name = "BtnKu6";
			this.BtnKu6.Size = new System.Drawing.Size(35, 22);
			this.BtnKu6.Text = AlneNix.MessageTranslator.TransMsg(3724);
			this.BtnKu6.ToolTipText = AlneNix.MessageTranslator.TransMsg(30921);
			this.BtnKu6.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu9
			// 
			this.BtnKu9._WriteSelectedRows = true;
			this.BtnKu9.AccessibleName = "";
			this.BtnKu9.CheckOnClick = true;
			this.BtnKu9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu9.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu9.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu9.Name = "BtnKu9";
			this.BtnKu9.Size = new System.Drawing.Size(35, 22);
			this.BtnKu9.Text = AlneNix.MessageTranslator.TransMsg(3726);
			this.BtnKu9.ToolTipText = AlneNix.MessageTranslator.TransMsg(30922);
			this.BtnKu9.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnKu15
			// 
			this.BtnKu15._WriteSelectedRows = true;
			this.BtnKu15.AccessibleName = "";
			this.BtnKu15.CheckOnClick = true;
			this.BtnKu15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKu15.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKu15.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKu15.Name = "BtnKu15";
			this.BtnKu15.Size = new System.Drawing.Size(35, 22);
			this.BtnKu15.Text = AlneNix.MessageTranslator.TransMsg(2277);
			this.BtnKu15.ToolTipText = AlneNix.MessageTranslator.TransMsg(45891);
			this.BtnKu15.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BtnZero
			// 
			this.BtnZero._WriteSelectedRows = true;
			this.BtnZero.AccessibleName = "";
			this.BtnZero.CheckOnClick = true;
			this.BtnZero.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnZero.ForeColor = System.Drawing.Color.Blue;
			this.BtnZero.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnZero.Name = "BtnZero";
			this.BtnZero.Size = new System.Drawing.Size(31, 22);
			this.BtnZero.Text = " >0 ";
			this.BtnZero.ToolTipText = AlneNix.MessageTranslator.TransMsg(43487);
			this.BtnZero.Click += new System.EventHandler(this.OnMentButtonClick);
			// 
			// BarMeisai
			// 
			this.BarMeisai._AllUpOnClosing = false;
			this.BarMeisai.ClickThrough = false;
			this.BarMeisai.Dock = System.Windows.Forms.DockStyle.None;
			this.BarMeisai.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnToday,
            this.BtnData,
            this.BtnMaster});
			this.BarMeisai.Location = new System.Drawing.Point(990, 3);
			this.BarMeisai.Name = "BarMeisai";
			this.BarMeisai.Size = new System.Drawing.Size(176, 25);
			this.BarMeisai.TabIndex = 46;
			this.BarMeisai.Text = "BarMeisai";
			// 
			// BtnToday
			// 
			this.BtnToday._WriteSelectedRows = true;
			this.BtnToday.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnToday.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnToday.Name = "BtnToday";
			this.BtnToday.Size = new System.Drawing.Size(35, 22);
			this.BtnToday.Text = AlneNix.MessageTranslator.TransMsg(4887);
			this.BtnToday.ToolTipText = AlneNix.MessageTranslator.TransMsg(6868);
			this.BtnToday.Click += new System.EventHandler(this.OnDispTodayClick);
			// 
			// BtnData
			// 
			this.BtnData._WriteSelectedRows = true;
			this.BtnData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnData.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnData.Name = "BtnData";
			this.BtnData.Size = new System.Drawing.Size(59, 22);
			this.BtnData.Text = AlneNix.MessageTranslator.TransMsg(32876);
			this.BtnData.Click += new System.EventHandler(this.OnDetailClick);
			// 
			// BtnMaster
			// 
			this.BtnMaster._WriteSelectedRows = true;
			this.BtnMaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnMaster.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnMaster.Name = "BtnMaster";
			this.BtnMaster.Size = new System.Drawing.Size(70, 22);
			this.BtnMaster.Text = AlneNix.MessageTranslator.TransMsg(32877);
			this.BtnMaster.Click += new System.EventHandler(this.OnSideEditClick);
			// 
			// BarFMRP
			// 
			this.BarFMRP._AllUpOnClosing = false;
			this.BarFMRP.ClickThrough = false;
			this.BarFMRP.Dock = System.Windows.Forms.DockStyle.None;
			this.BarFMRP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnMrp,
            this.BtnMakeMeisai});
			this.BarFMRP.Location = new System.Drawing.Point(623, 3);
			this.BarFMRP.Name = "BarFMRP";
			this.BarFMRP.Size = new System.Drawing.Size(166, 25);
			this.BarFMRP.TabIndex = 40;
			this.BarFMRP.Text = "ttStrp3";
			// 
			// BtnFMRP
			// 
			this.BtnMrp._WriteSelectedRows = true;
			this.BtnMrp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnMrp.ForeColor = System.Drawing.Color.Maroon;
			this.BtnMrp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnMrp.Name = "BtnFMRP";
			this.BtnMrp.Size = new System.Drawing.Size(71, 22);
			this.BtnMrp.Text = AlneNix.MessageTranslator.TransMsg(2865);
			this.BtnMrp.ToolTipText = AlneNix.MessageTranslator.TransMsg(2865);
			this.BtnMrp.Click += new System.EventHandler(this.OnSwitchFmrpClick);
			// 
			// BtnMakeMeisai
			// 
			this.BtnMakeMeisai._WriteSelectedRows = true;
			this.BtnMakeMeisai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnMakeMeisai.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnMakeMeisai.Name = "BtnMakeMeisai";
			this.BtnMakeMeisai.Size = new System.Drawing.Size(83, 22);
			this.BtnMakeMeisai.Text = AlneNix.MessageTranslator.TransMsg(29586);
			this.BtnMakeMeisai.ToolTipText = AlneNix.MessageTranslator.TransMsg(30923);
			this.BtnMakeMeisai.Click += new System.EventHandler(this.ShowSiboriQuery);
			// 
			// CkbShowSeikeiSusumi
			// 
			this.CkbShowSeikeiSusumi._PropertyName = "ShowSeikeiSusumi";
			this.CkbShowSeikeiSusumi._Text = AlneNix.MessageTranslator.TransMsg(4957);
			this.CkbShowSeikeiSusumi.AutoSize = true;
			this.CkbShowSeikeiSusumi.Location = new System.Drawing.Point(21, 71);
			this.CkbShowSeikeiSusumi.Name = "CkbShowSeikeiSusumi";
			this.CkbShowSeikeiSusumi.Size = new System.Drawing.Size(165, 16);
			this.CkbShowSeikeiSusumi.TabIndex = 22;
			this.CkbShowSeikeiSusumi.Text = AlneNix.MessageTranslator.TransMsg(4957);
			this.CkbShowSeikeiSusumi.UseVisualStyleBackColor = true;
			// 
			// CkbShowSyukkeiSusumi
			// 
			this.CkbShowSyukkeiSusumi._PropertyName = "ShowSyukkeiSusumi";
			this.CkbShowSyukkeiSusumi._Text = AlneNix.MessageTranslator.TransMsg(4958);
			this.CkbShowSyukkeiSusumi.AutoSize = true;
			this.CkbShowSyukkeiSusumi.Location = new System.Drawing.Point(21, 93);
			this.CkbShowSyukkeiSusumi.Name = "CkbShowSyukkeiSusumi";
			this.CkbShowSyukkeiSusumi.Size = new System.Drawing.Size(165, 16);
			this.CkbShowSyukkeiSusumi.TabIndex = 23;
			this.CkbShowSyukkeiSusumi.Text = AlneNix.MessageTranslator.TransMsg(4958);
			this.CkbShowSyukkeiSusumi.UseVisualStyleBackColor = true;
			// 
			// CkbShowJituLine
			// 
			this.CkbShowJituLine._PropertyName = "ShowJituLine";
			this.CkbShowJituLine._Text = AlneNix.MessageTranslator.TransMsg(30925);
			this.CkbShowJituLine.AutoSize = true;
			this.CkbShowJituLine.Location = new System.Drawing.Point(21, 115);
			this.CkbShowJituLine.Name = "CkbShowJituLine";
			this.CkbShowJituLine.Size = new System.Drawing.Size(136, 16);
			this.CkbShowJituLine.TabIndex = 24;
			this.CkbShowJituLine.Text = AlneNix.MessageTranslator.TransMsg(30925);
			this.CkbShowJituLine.UseVisualStyleBackColor = true;
			// 
			// CkbShowSonotaLine
			// 
			this.CkbShowSonotaLine._PropertyName = "ShowSonotaLine";
			this.CkbShowSonotaLine._Text = AlneNix.MessageTranslator.TransMsg(4960);
			this.CkbShowSonotaLine.AutoSize = true;
			this.CkbShowSonotaLine.Location = new System.Drawing.Point(21, 137);
			this.CkbShowSonotaLine.Name = "CkbShowSonotaLine";
			this.CkbShowSonotaLine.Size = new System.Drawing.Size(119, 16);
			this.CkbShowSonotaLine.TabIndex = 25;
			this.CkbShowSonotaLine.Text = AlneNix.MessageTranslator.TransMsg(4960);
			this.CkbShowSonotaLine.UseVisualStyleBackColor = true;
			// 
			// CkbShowSlipChkLine
			// 
			this.CkbShowSlipChkLine._PropertyName = "ShowSlipChkLine";
			this.CkbShowSlipChkLine._Text = AlneNix.MessageTranslator.TransMsg(30926);
			this.CkbShowSlipChkLine.AutoSize = true;
			this.CkbShowSlipChkLine.Location = new System.Drawing.Point(21, 159);
			this.CkbShowSlipChkLine.Name = "CkbShowSlipChkLine";
			this.CkbShowSlipChkLine.Size = new System.Drawing.Size(205, 16);
			this.CkbShowSlipChkLine.TabIndex = 26;
			this.CkbShowSlipChkLine.Text = AlneNix.MessageTranslator.TransMsg(30926);
			this.CkbShowSlipChkLine.UseVisualStyleBackColor = true;
			// 
			// CkbShowReceChkLine
			// 
			this.CkbShowReceChkLine._PropertyName = "ShowReceChkLine";
			this.CkbShowReceChkLine._Text = AlneNix.MessageTranslator.TransMsg(14545);
			this.CkbShowReceChkLine.AutoSize = true;
			this.CkbShowReceChkLine.Location = new System.Drawing.Point(21, 181);
			this.CkbShowReceChkLine.Name = "CkbShowReceChkLine";
			this.CkbShowReceChkLine.Size = new System.Drawing.Size(181, 16);
			this.CkbShowReceChkLine.TabIndex = 27;
			this.CkbShowReceChkLine.Text = AlneNix.MessageTranslator.TransMsg(14545);
			this.CkbShowReceChkLine.UseVisualStyleBackColor = true;
			// 
			// dPnlFMRP
			// 
			this.PnlMrp._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
			this.PnlMrp._BtnDoText = AlneNix.MessageTranslator.TransMsg(3988);
			this.PnlMrp._CanClose = true;
			this.PnlMrp._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
			this.PnlMrp._HeaderText = AlneNix.MessageTranslator.TransMsg(2865);
			this.PnlMrp.BackColor = System.Drawing.SystemColors.Control;
			this.PnlMrp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PnlMrp.Controls.Add(this.chkItem05);
			this.PnlMrp.Controls.Add(this.NEStopFixLevel);
			this.PnlMrp.Controls.Add(this.StatusLabel);
			this.PnlMrp.Controls.Add(this.NEfMRPGroup);
			this.PnlMrp.Controls.Add(this.NEStopOyak);
			this.PnlMrp.Controls.Add(this.chkItem03);
			this.PnlMrp.Controls.Add(this.chkItem04);
			this.PnlMrp.Controls.Add(this.NEStopBumo);
			this.PnlMrp.Controls.Add(this.NEStopCode);
			this.PnlMrp.Controls.Add(this.cBxFlatMaedume);
			this.PnlMrp.Controls.Add(this.NEFixLevel);
			this.PnlMrp.Controls.Add(this.ReplanCheck);
			this.PnlMrp.Controls.Add(this.chkItem02);
			this.PnlMrp.Controls.Add(this.cBxDoFlat);
			this.PnlMrp.Controls.Add(this.cBxDoCalcStoc);
			this.PnlMrp.Location = new System.Drawing.Point(241, 61);
			this.PnlMrp.MinimumSize = new System.Drawing.Size(100, 28);
			this.PnlMrp.Name = "dPnlFMRP";
			this.PnlMrp.OriginalHeight = 0;
			this.PnlMrp.OriginalWidth = 0;
			this.PnlMrp.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this.PnlMrp.Size = new System.Drawing.Size(381, 356);
			this.PnlMrp.TabIndex = 25;
			this.PnlMrp.TabStop = true;
			this.PnlMrp.Visible = false;
			// 
			// cBxSeibanTenkai
			// 
			this.chkItem05._PropertyName = "DoSeibanTenkai";
			this.chkItem05._Text = AlneNix.MessageTranslator.TransMsg(45825);
			this.chkItem05.AutoSize = true;
			this.chkItem05.Location = new System.Drawing.Point(21, 325);
			this.chkItem05.Name = "cBxSeibanTenkai";
			this.chkItem05.Size = new System.Drawing.Size(180, 16);
			this.chkItem05.TabIndex = 26;
			this.chkItem05.Text = AlneNix.MessageTranslator.TransMsg(45825);
			this.Hint00.SetToolTip(this.chkItem05, AlneNix.MessageTranslator.TransMsg(46064));
			this.chkItem05.UseVisualStyleBackColor = true;
			// 
			// NEStopFixLevel
			// 
			this.NEStopFixLevel.EditorWidth = 120;
			this.NEStopFixLevel._Caption = AlneNix.MessageTranslator.TransMsg(39001);
			this.NEStopFixLevel._DefNum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.NEStopFixLevel._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
			this.NEStopFixLevel._HintMsg = null;
			this.NEStopFixLevel._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEStopFixLevel._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.NEStopFixLevel.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopFixLevel.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopFixLevel._PropertyName = "StopFixLevel";
			this.NEStopFixLevel._RowCount = 0;
			this.NEStopFixLevel._StrVal = "";
			this.NEStopFixLevel._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.NEStopFixLevel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEStopFixLevel.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEStopFixLevel.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.NEStopFixLevel.Location = new System.Drawing.Point(21, 80);
			this.NEStopFixLevel.Margin = new System.Windows.Forms.Padding(4);
			this.NEStopFixLevel.Name = "NEStopFixLevel";
			this.NEStopFixLevel.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.NEStopFixLevel.Size = new System.Drawing.Size(337, 20);
			this.NEStopFixLevel.TabIndex = 25;
			this.NEStopFixLevel.Tag = "2";
			this.NEStopFixLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.NEStopFixLevel.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEStopFixLevel.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// LblCleared
			// 
			this.StatusLabel.AutoSize = true;
			this.StatusLabel.Location = new System.Drawing.Point(16, 169);
			this.StatusLabel.Name = "LblCleared";
			this.StatusLabel.Size = new System.Drawing.Size(189, 12);
			this.StatusLabel.TabIndex = 24;
			this.StatusLabel.Text = AlneNix.MessageTranslator.TransMsg(39002);
			// 
			// NEfMRPGroup
			// 
			this.NEfMRPGroup.EditorWidth = 120;
			this.NEfMRPGroup._Caption = AlneNix.MessageTranslator.TransMsg(39003);
			this.NEfMRPGroup._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEfMRPGroup._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			this.NEfMRPGroup._HintMsg = null;
			this.NEfMRPGroup._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEfMRPGroup._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.NEfMRPGroup.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEfMRPGroup.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEfMRPGroup._PropertyName = "PlantID";
			this.NEfMRPGroup._RowCount = 0;
			this.NEfMRPGroup._StrVal = "";
			this.NEfMRPGroup._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.NEfMRPGroup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEfMRPGroup.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEfMRPGroup.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.NEfMRPGroup.Location = new System.Drawing.Point(21, 147);
			this.NEfMRPGroup.Margin = new System.Windows.Forms.Padding(4);
			this.NEfMRPGroup.Name = "NEfMRPGroup";
			this.NEfMRPGroup.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.NEfMRPGroup.Size = new System.Drawing.Size(337, 20);
			this.NEfMRPGroup.TabIndex = 23;
			this.NEfMRPGroup.Tag = "5";
			this.NEfMRPGroup.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.Hint00.SetToolTip(this.NEfMRPGroup, AlneNix.MessageTranslator.TransMsg(39004));
			this.NEfMRPGroup.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEfMRPGroup.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// NEStopOyak
			// 
			this.NEStopOyak.EditorWidth = 120;
			this.NEStopOyak._Caption = AlneNix.MessageTranslator.TransMsg(4950);
			this.NEStopOyak._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopOyak._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
			this.NEStopOyak._HintMsg = null;
			this.NEStopOyak._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEStopOyak._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.NEStopOyak.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopOyak.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopOyak._PropertyName = "StopOyak";
			this.NEStopOyak._RowCount = 0;
			this.NEStopOyak._StrVal = "";
			this.NEStopOyak._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.NEStopOyak.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEStopOyak.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEStopOyak.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.NEStopOyak.Location = new System.Drawing.Point(21, 61);
			this.NEStopOyak.Margin = new System.Windows.Forms.Padding(4);
			this.NEStopOyak.Name = "NEStopOyak";
			this.NEStopOyak.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.NEStopOyak.Size = new System.Drawing.Size(337, 20);
			this.NEStopOyak.TabIndex = 5;
			this.NEStopOyak.Tag = "1";
			this.NEStopOyak.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.NEStopOyak.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEStopOyak.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// cBxKigenHanei
			// 
			this.chkItem03._PropertyName = "KigenHanei";
			this.chkItem03._Text = AlneNix.MessageTranslator.TransMsg(30927);
			this.chkItem03.AutoSize = true;
			this.chkItem03.Location = new System.Drawing.Point(21, 257);
			this.chkItem03.Name = "cBxKigenHanei";
			this.chkItem03.Size = new System.Drawing.Size(281, 16);
			this.chkItem03.TabIndex = 22;
			this.chkItem03.Text = AlneNix.MessageTranslator.TransMsg(30927);
			this.chkItem03.UseVisualStyleBackColor = true;
			// 
			// cBxDoSetSeisan
			// 
			this.chkItem04._PropertyName = "DoSetSeisan";
			this.chkItem04._Text = AlneNix.MessageTranslator.TransMsg(30928);
			this.chkItem04.AutoSize = true;
			this.chkItem04.Location = new System.Drawing.Point(21, 242);
			this.chkItem04.Name = "cBxDoSetSeisan";
			this.chkItem04.Size = new System.Drawing.Size(259, 16);
			this.chkItem04.TabIndex = 21;
			this.chkItem04.Text = AlneNix.MessageTranslator.TransMsg(30928);
			this.chkItem04.UseVisualStyleBackColor = true;
			// 
			// NEStopBumo
			// 
			this.NEStopBumo.EditorWidth = 120;
			this.NEStopBumo._Caption = AlneNix.MessageTranslator.TransMsg(9691);
			this.NEStopBumo._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopBumo._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			this.NEStopBumo._HintMsg = null;
			this.NEStopBumo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEStopBumo._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.NEStopBumo.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopBumo.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopBumo._PropertyName = "StopBumo";
			this.NEStopBumo._RowCount = 0;
			this.NEStopBumo._StrVal = "";
			this.NEStopBumo._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.NEStopBumo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEStopBumo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEStopBumo.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.NEStopBumo.Location = new System.Drawing.Point(21, 120);
			this.NEStopBumo.Margin = new System.Windows.Forms.Padding(4);
			this.NEStopBumo.Name = "NEStopBumo";
			this.NEStopBumo.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.NEStopBumo.Size = new System.Drawing.Size(337, 20);
			this.NEStopBumo.TabIndex = 4;
			this.NEStopBumo.Tag = "4";
			this.NEStopBumo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.NEStopBumo.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEStopBumo.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// NEStopCode
			// 
			this.NEStopCode.EditorWidth = 120;
			this.NEStopCode._Caption = AlneNix.MessageTranslator.TransMsg(4946);
			this.NEStopCode._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopCode._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			this.NEStopCode._HintMsg = null;
			this.NEStopCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEStopCode._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.NEStopCode.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopCode.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEStopCode._PropertyName = "StopCode";
			this.NEStopCode._RowCount = 0;
			this.NEStopCode._StrVal = "";
			this.NEStopCode._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.NEStopCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEStopCode.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEStopCode.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.NEStopCode.Location = new System.Drawing.Point(21, 100);
			this.NEStopCode.Margin = new System.Windows.Forms.Padding(4);
			this.NEStopCode.Name = "NEStopCode";
			this.NEStopCode.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.NEStopCode.Size = new System.Drawing.Size(337, 20);
			this.NEStopCode.TabIndex = 3;
			this.NEStopCode.Tag = "3";
			this.NEStopCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.NEStopCode.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEStopCode.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// cBxFlatMaedume
			// 
			this.cBxFlatMaedume._PropertyName = "FlatMaedume";
			this.cBxFlatMaedume._Text = AlneNix.MessageTranslator.TransMsg(10603);
			this.cBxFlatMaedume.AutoSize = true;
			this.cBxFlatMaedume.Location = new System.Drawing.Point(21, 228);
			this.cBxFlatMaedume.Name = "cBxFlatMaedume";
			this.cBxFlatMaedume.Size = new System.Drawing.Size(122, 16);
			this.cBxFlatMaedume.TabIndex = 10;
			this.cBxFlatMaedume.Text = AlneNix.MessageTranslator.TransMsg(10603);
			this.cBxFlatMaedume.UseVisualStyleBackColor = true;
			// 
			// NEFixLevel
			// 
			this.NEFixLevel.EditorWidth = 120;
			this.NEFixLevel._Caption = AlneNix.MessageTranslator.TransMsg(3567);
			this.NEFixLevel._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEFixLevel._FieldType = AlneNix.AppGlobals.TFieldType.ftInteger;
			this.NEFixLevel._HintMsg = null;
			this.NEFixLevel._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEFixLevel._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.NEFixLevel.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEFixLevel.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.NEFixLevel._PropertyName = "FixLevel";
			this.NEFixLevel._RowCount = 0;
			this.NEFixLevel._StrVal = "2";
			this.NEFixLevel._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.NEFixLevel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NEFixLevel.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEFixLevel.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.NEFixLevel.Location = new System.Drawing.Point(21, 34);
			this.NEFixLevel.Margin = new System.Windows.Forms.Padding(4);
			this.NEFixLevel.Name = "NEFixLevel";
			this.NEFixLevel.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.NEFixLevel.Size = new System.Drawing.Size(337, 20);
			this.NEFixLevel.TabIndex = 2;
			this.NEFixLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.NEFixLevel.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.NEFixLevel.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// cBxOkureMinai
			// 
			this.ReplanCheck._PropertyName = "";
			this.ReplanCheck._Text = AlneNix.MessageTranslator.TransMsg(30929);
			this.ReplanCheck._UseSSBinding = false;
			this.ReplanCheck.AutoSize = true;
			this.ReplanCheck.Location = new System.Drawing.Point(21, 300);
			this.ReplanCheck.Name = "cBxOkureMinai";
			this.ReplanCheck.Size = new System.Drawing.Size(228, 16);
			this.ReplanCheck.TabIndex = 20;
			this.ReplanCheck.Text = AlneNix.MessageTranslator.TransMsg(30929);
			this.Hint00.SetToolTip(this.ReplanCheck, AlneNix.MessageTranslator.TransMsg(30930));
			this.ReplanCheck.UseVisualStyleBackColor = true;
			// 
			// cBxDispItem
			// 
			this.chkItem02._PropertyName = "";
			this.chkItem02._Text = AlneNix.MessageTranslator.TransMsg(30931);
			this.chkItem02._UseSSBinding = false;
			this.chkItem02.AutoSize = true;
			this.chkItem02.Location = new System.Drawing.Point(21, 284);
			this.chkItem02.Name = "cBxDispItem";
			this.chkItem02.Size = new System.Drawing.Size(186, 16);
			this.chkItem02.TabIndex = 19;
			this.chkItem02.Text = AlneNix.MessageTranslator.TransMsg(30931);
			this.Hint00.SetToolTip(this.chkItem02, AlneNix.MessageTranslator.TransMsg(30932));
			this.chkItem02.UseVisualStyleBackColor = true;
			// 
			// cBxDoFlat
			// 
			this.cBxDoFlat._PropertyName = "DoFlat";
			this.cBxDoFlat._Text = AlneNix.MessageTranslator.TransMsg(30933);
			this.cBxDoFlat.AutoSize = true;
			this.cBxDoFlat.Location = new System.Drawing.Point(21, 213);
			this.cBxDoFlat.Name = "cBxDoFlat";
			this.cBxDoFlat.Size = new System.Drawing.Size(251, 16);
			this.cBxDoFlat.TabIndex = 9;
			this.cBxDoFlat.Text = AlneNix.MessageTranslator.TransMsg(30933);
			this.cBxDoFlat.UseVisualStyleBackColor = true;
			// 
			// cBxDoCalcStoc
			// 
			this.cBxDoCalcStoc._PropertyName = "DoCalcStock";
			this.cBxDoCalcStoc._Text = AlneNix.MessageTranslator.TransMsg(30937);
			this.cBxDoCalcStoc.AutoSize = true;
			this.cBxDoCalcStoc.Location = new System.Drawing.Point(21, 192);
			this.cBxDoCalcStoc.Name = "cBxDoCalcStoc";
			this.cBxDoCalcStoc.Size = new System.Drawing.Size(230, 16);
			this.cBxDoCalcStoc.TabIndex = 7;
			this.cBxDoCalcStoc.Text = AlneNix.MessageTranslator.TransMsg(30937);
			this.Hint00.SetToolTip(this.cBxDoCalcStoc, AlneNix.MessageTranslator.TransMsg(39005));
			this.cBxDoCalcStoc.UseVisualStyleBackColor = true;
			// 
			// CbxSetSeikColor
			// 
			this.CbxSetSeikColor._PropertyName = "SetSeikColor";
			this.CbxSetSeikColor._Text = AlneNix.MessageTranslator.TransMsg(30939);
			this.CbxSetSeikColor.AutoSize = true;
			this.CbxSetSeikColor.Location = new System.Drawing.Point(21, 46);
			this.CbxSetSeikColor.Name = "CbxSetSeikColor";
			this.CbxSetSeikColor.Size = new System.Drawing.Size(156, 16);
			this.CbxSetSeikColor.TabIndex = 19;
			this.CbxSetSeikColor.Text = AlneNix.MessageTranslator.TransMsg(30939);
			this.Hint00.SetToolTip(this.CbxSetSeikColor, AlneNix.MessageTranslator.TransMsg(30940));
			this.CbxSetSeikColor.UseVisualStyleBackColor = true;
			this.CbxSetSeikColor.Click += new System.EventHandler(this.ReloadView);
			// 
			// MenuMakeOya
			// 
			this.menuItem01.Name = "MenuMakeOya";
			this.menuItem01.Size = new System.Drawing.Size(213, 22);
			this.menuItem01.Text = AlneNix.MessageTranslator.TransMsg(4726);
			this.menuItem01.Click += new System.EventHandler(this.GenerateSeikRecords);
			// 
			// MenuMakeSeiban2
			// 
			this.menuItem02.Name = "MenuMakeSeiban2";
			this.menuItem02.Size = new System.Drawing.Size(213, 22);
			this.menuItem02.Text = AlneNix.MessageTranslator.TransMsg(11932);
			this.menuItem02.Visible = false;
			this.menuItem02.Click += new System.EventHandler(this.InsertProductionRecords);
			// 
			// MenuMakeHchTen
			// 
			this.menuItem03.Name = "MenuMakeHchTen";
			this.menuItem03.Size = new System.Drawing.Size(213, 22);
			this.menuItem03.Text = AlneNix.MessageTranslator.TransMsg(30945);
			this.menuItem03.Click += new System.EventHandler(this.CreateSeikRecordsFromHead);
			// 
			// MenuMakeAll
			// 
			this.menuItem04.Name = "MenuMakeAll";
			this.menuItem04.Size = new System.Drawing.Size(213, 22);
			this.menuItem04.Text = AlneNix.MessageTranslator.TransMsg(4971);
			this.menuItem04.Click += new System.EventHandler(this.ResetAllSeik);
			// 
			// MenuMakeKiten
			// 
			this.menuItem05.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem01,
            this.menuItem02,
            this.menuItem03,
            this.menuItem04});
			this.menuItem05.Name = "MenuMakeKiten";
			this.menuItem05.Size = new System.Drawing.Size(154, 22);
			this.menuItem05.Text = AlneNix.MessageTranslator.TransMsg(4969);
			// 
			// MenuJrnl
			// 
			this.menuItem06.Name = "MenuJrnl";
			this.menuItem06.Size = new System.Drawing.Size(169, 22);
			this.menuItem06.Text = AlneNix.MessageTranslator.TransMsg(26275);
			this.menuItem06.Click += new System.EventHandler(this.ShowJournal);
			// 
			// MenuDispCale
			// 
			this.ErrorFilterButton.Name = "MenuDispCale";
			this.ErrorFilterButton.Size = new System.Drawing.Size(172, 22);
			this.ErrorFilterButton.Text = AlneNix.MessageTranslator.TransMsg(30946);
			this.ErrorFilterButton.Click += new System.EventHandler(this.ToggleErrorFilter);
			// 
			// MenuMakeJLine
			// 
			this.menuItem08.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem09,
            this.menuItem10});
			this.menuItem08.Name = "MenuMakeJLine";
			this.menuItem08.Size = new System.Drawing.Size(227, 22);
			this.menuItem08.Text = AlneNix.MessageTranslator.TransMsg(4973);
			// 
			// MJLineMake
			// 
			this.menuItem09.Name = "MJLineMake";
			this.menuItem09.Size = new System.Drawing.Size(134, 22);
			this.menuItem09.Text = AlneNix.MessageTranslator.TransMsg(4973);
			// 
			// MJLineDel
			// 
			this.menuItem10.Name = "MJLineDel";
			this.menuItem10.Size = new System.Drawing.Size(134, 22);
			this.menuItem10.Text = AlneNix.MessageTranslator.TransMsg(30947);
			// 
			// MenuSlip
			// 
			this.menuItem11.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem18,
            this.menuItem21,
            this.menuItem22,
            this.menuItem15,
            this.menuItem29});
			this.menuItem11.Name = "MenuSlip";
			this.menuItem11.Size = new System.Drawing.Size(227, 22);
			this.menuItem11.Text = AlneNix.MessageTranslator.TransMsg(30948);
			// 
			// MenuChkSlip1
			// 
			this.menuItem18.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem19,
            this.menuItem20});
			this.menuItem18.Name = "MenuChkSlip1";
			this.menuItem18.Size = new System.Drawing.Size(280, 22);
			this.menuItem18.Text = AlneNix.MessageTranslator.TransMsg(30949);
			// 
			// MenuDoChkSlip1
			// 
			this.menuItem19.Name = "MenuDoChkSlip1";
			this.menuItem19.Size = new System.Drawing.Size(143, 22);
			this.menuItem19.Text = AlneNix.MessageTranslator.TransMsg(3988);
			// 
			// MenuDelChkSlip1
			// 
			this.menuItem20.Name = "MenuDelChkSlip1";
			this.menuItem20.Size = new System.Drawing.Size(143, 22);
			this.menuItem20.Text = AlneNix.MessageTranslator.TransMsg(11934);
			// 
			// MenuWriteSlip
			// 
			this.menuItem21.Name = "MenuWriteSlip";
			this.menuItem21.Size = new System.Drawing.Size(280, 22);
			this.menuItem21.Text = AlneNix.MessageTranslator.TransMsg(30950);
			// 
			// MenuReWiteSeikBySlipWithCode
			// 
			this.menuItem22.Name = "MenuReWiteSeikBySlipWithCode";
			this.menuItem22.Size = new System.Drawing.Size(280, 22);
			this.menuItem22.Text = AlneNix.MessageTranslator.TransMsg(30951);
			// 
			// MenuChkSlip0
			// 
			this.menuItem15.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem16,
            this.menuItem17});
			this.menuItem15.Name = "MenuChkSlip0";
			this.menuItem15.Size = new System.Drawing.Size(280, 22);
			this.menuItem15.Text = AlneNix.MessageTranslator.TransMsg(30952);
			// 
			// MenuDoChkSlip0
			// 
			this.menuItem16.Name = "MenuDoChkSlip0";
			this.menuItem16.Size = new System.Drawing.Size(143, 22);
			this.menuItem16.Text = AlneNix.MessageTranslator.TransMsg(3988);
			// 
			// MenuDelChkSlip0
			// 
			this.menuItem17.Name = "MenuDelChkSlip0";
			this.menuItem17.Size = new System.Drawing.Size(143, 22);
			this.menuItem17.Text = AlneNix.MessageTranslator.TransMsg(11934);
			// 
			// MenuSKaku
			// 
			this.menuItem29.Name = "MenuSKaku";
			this.menuItem29.Size = new System.Drawing.Size(280, 22);
			this.menuItem29.Text = AlneNix.MessageTranslator.TransMsg(32878);
			// 
			// MenuMikomiAdd
			// 
			this.menuItem12.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem13,
            this.menuItem14});
			this.menuItem12.Name = "MenuMikomiAdd";
			this.menuItem12.Size = new System.Drawing.Size(227, 22);
			this.menuItem12.Text = AlneNix.MessageTranslator.TransMsg(46707);
			// 
			// MenuMikomiAddSelected
			// 
			this.menuItem13.Name = "MenuMikomiAddSelected";
			this.menuItem13.Size = new System.Drawing.Size(131, 22);
			this.menuItem13.Text = AlneNix.MessageTranslator.TransMsg(46708);
			this.menuItem13.Click += new System.EventHandler(this.AddShipmentRecord);
			// 
			// MenuMikomiAddDisplayed
			// 
			this.menuItem14.Name = "MenuMikomiAddDisplayed";
			this.menuItem14.Size = new System.Drawing.Size(131, 22);
			this.menuItem14.Text = AlneNix.MessageTranslator.TransMsg(46709);
			this.menuItem14.Click += new System.EventHandler(this.AddShipmentsForAll);
			// 
			// MenuRece
			// 
			this.menuItem23.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem24,
            this.menuItem27,
            this.menuItem28});
			this.menuItem23.Name = "MenuRece";
			this.menuItem23.Size = new System.Drawing.Size(227, 22);
			this.menuItem23.Text = AlneNix.MessageTranslator.TransMsg(30954);
			// 
			// MenuChkRece
			// 
			this.menuItem24.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem25,
            this.menuItem26});
			this.menuItem24.Name = "MenuChkRece";
			this.menuItem24.Size = new System.Drawing.Size(272, 22);
			this.menuItem24.Text = AlneNix.MessageTranslator.TransMsg(30955);
			// 
			// MenuDoChkRece
			// 
			this.menuItem25.Name = "MenuDoChkRece";
			this.menuItem25.Size = new System.Drawing.Size(143, 22);
			this.menuItem25.Text = AlneNix.MessageTranslator.TransMsg(3988);
			// 
			// MenuDelChkRece
			// 
			this.menuItem26.Name = "MenuDelChkRece";
			this.menuItem26.Size = new System.Drawing.Size(143, 22);
			this.menuItem26.Text = AlneNix.MessageTranslator.TransMsg(11934);
			// 
			// MenuWriteRece
			// 
			this.menuItem27.Name = "MenuWriteRece";
			this.menuItem27.Size = new System.Drawing.Size(272, 22);
			this.menuItem27.Text = AlneNix.MessageTranslator.TransMsg(30956);
			// 
			// MenuReWiteSeikByReceWithCode
			// 
			this.menuItem28.Name = "MenuReWiteSeikByReceWithCode";
			this.menuItem28.Size = new System.Drawing.Size(272, 22);
			this.menuItem28.Text = AlneNix.MessageTranslator.TransMsg(30957);
			// 
			// MenuClearSeikNotMainBumo
			// 
			this.menuItem30.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem31,
            this.menuItem32,
            this.menuItem33});
			this.menuItem30.Name = "MenuClearSeikNotMainBumo";
			this.menuItem30.Size = new System.Drawing.Size(227, 22);
			this.menuItem30.Text = AlneNix.MessageTranslator.TransMsg(44276);
			// 
			// MenuClearSeikNotMainBumo0
			// 
			this.menuItem31.Name = "MenuClearSeikNotMainBumo0";
			this.menuItem31.Size = new System.Drawing.Size(282, 22);
			this.menuItem31.Text = AlneNix.MessageTranslator.TransMsg(30959);
			// 
			// MenuClearSeikNotMainBumo1
			// 
			this.menuItem32.Name = "MenuClearSeikNotMainBumo1";
			this.menuItem32.Size = new System.Drawing.Size(282, 22);
			this.menuItem32.Text = AlneNix.MessageTranslator.TransMsg(30960);
			// 
			// MenuClearSeikNotMainBumo01
			// 
			this.menuItem33.Name = "MenuClearSeikNotMainBumo01";
			this.menuItem33.Size = new System.Drawing.Size(282, 22);
			this.menuItem33.Text = AlneNix.MessageTranslator.TransMsg(30961);
			// 
			// MenuDel
			// 
			this.menuItem34.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem35,
            this.menuItem36,
            this.menuItem37,
            this.menuItem38});
			this.menuItem34.Name = "MenuDel";
			this.menuItem34.Size = new System.Drawing.Size(227, 22);
			this.menuItem34.Text = AlneNix.MessageTranslator.TransMsg(30962);
			// 
			// MenuDelNoKanri
			// 
			this.menuItem35.Name = "MenuDelNoKanri";
			this.menuItem35.Size = new System.Drawing.Size(258, 22);
			this.menuItem35.Text = AlneNix.MessageTranslator.TransMsg(30963);
			// 
			// MenuDelNoHiki
			// 
			this.menuItem36.Name = "MenuDelNoHiki";
			this.menuItem36.Size = new System.Drawing.Size(258, 22);
			this.menuItem36.Text = AlneNix.MessageTranslator.TransMsg(30964);
			// 
			// MenuDeleteHiki
			// 
			this.menuItem37.Name = "MenuDeleteHiki";
			this.menuItem37.Size = new System.Drawing.Size(258, 22);
			this.menuItem37.Text = AlneNix.MessageTranslator.TransMsg(30965);
			// 
			// MenuDelZenkSeib2
			// 
			this.menuItem38.Name = "MenuDelZenkSeib2";
			this.menuItem38.Size = new System.Drawing.Size(258, 22);
			this.menuItem38.Text = AlneNix.MessageTranslator.TransMsg(30966);
			// 
			// MenuMemory
			// 
			this.menuItem39.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem40,
            this.allMemoryItem,
            this.menuItem42,
            this.menuItem43});
			this.menuItem39.Name = "MenuMemory";
			this.menuItem39.Size = new System.Drawing.Size(169, 22);
			this.menuItem39.Text = AlneNix.MessageTranslator.TransMsg(39699);
			// 
			// MenuMemoryAllRead
			// 
			this.menuItem40.Name = "MenuMemoryAllRead";
			this.menuItem40.Size = new System.Drawing.Size(195, 22);
			this.menuItem40.Text = AlneNix.MessageTranslator.TransMsg(39700);
			// 
			// MenuMemoryAllDelete
			// 
			this.allMemoryItem.Name = "MenuMemoryAllDelete";
			this.allMemoryItem.Size = new System.Drawing.Size(195, 22);
			this.allMemoryItem.Text = AlneNix.MessageTranslator.TransMsg(39191);
			// 
			// MenuMemoryEachDel
			// 
			this.menuItem42.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem44,
            this.itemMemoryItem,
            this.menuItem46,
            this.menuItem47,
            this.chngMemoryItem});
			this.menuItem42.Name = "MenuMemoryEachDel";
			this.menuItem42.Size = new System.Drawing.Size(195, 22);
			this.menuItem42.Text = AlneNix.MessageTranslator.TransMsg(30968);
			// 
			// MenuMemorySeikDel
			// 
			this.menuItem44.Name = "MenuMemorySeikDel";
			this.menuItem44.Size = new System.Drawing.Size(157, 22);
			this.menuItem44.Text = AlneNix.MessageTranslator.TransMsg(10522);
			// 
			// MenuMemoryItemDel
			// 
			this.itemMemoryItem.Name = "MenuMemoryItemDel";
			this.itemMemoryItem.Size = new System.Drawing.Size(157, 22);
			this.itemMemoryItem.Text = AlneNix.MessageTranslator.TransMsg(755);
			// 
			// MenuMemoryPrtsDel
			// 
			this.menuItem46.Name = "MenuMemoryPrtsDel";
			this.menuItem46.Size = new System.Drawing.Size(157, 22);
			this.menuItem46.Text = AlneNix.MessageTranslator.TransMsg(756);
			// 
			// MenuMemorySectDel
			// 
			this.menuItem47.Name = "MenuMemorySectDel";
			this.menuItem47.Size = new System.Drawing.Size(157, 22);
			this.menuItem47.Text = AlneNix.MessageTranslator.TransMsg(1321);
			// 
			// MenuMemoryChngDel
			// 
			this.chngMemoryItem.Name = "MenuMemoryChngDel";
			this.chngMemoryItem.Size = new System.Drawing.Size(157, 22);
			this.chngMemoryItem.Text = AlneNix.MessageTranslator.TransMsg(766);
			// 
			// MenuMemoryWriteLog
			// 
			this.menuItem43.Name = "MenuMemoryWriteLog";
			this.menuItem43.Size = new System.Drawing.Size(195, 22);
			this.menuItem43.Text = AlneNix.MessageTranslator.TransMsg(39745);
			// 
			// MenuWriteCsvOneDay
			// 
			this.menuPrintItem.Name = "MenuWriteCsvOneDay";
			this.menuPrintItem.Size = new System.Drawing.Size(195, 22);
			this.menuPrintItem.Text = AlneNix.MessageTranslator.TransMsg(47133);
			// 
			// dPnlItem
			// 
			this.codeDetailPanel._BtnCancelText = AlneNix.MessageTranslator.TransMsg(1740);
			this.codeDetailPanel._BtnDoText = AlneNix.MessageTranslator.TransMsg(1739);
			this.codeDetailPanel._CanClose = true;
			this.codeDetailPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
			this.codeDetailPanel._HeaderText = AlneNix.MessageTranslator.TransMsg(755);
			this.codeDetailPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.codeDetailPanel.Controls.Add(this.gridPanel);
			this.codeDetailPanel.Location = new System.Drawing.Point(650, 344);
			this.codeDetailPanel.MinimumSize = new System.Drawing.Size(100, 28);
			this.codeDetailPanel.Name = "dPnlItem";
			this.codeDetailPanel.OriginalHeight = 0;
			this.codeDetailPanel.OriginalWidth = 0;
			this.codeDetailPanel.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
			this.codeDetailPanel.Size = new System.Drawing.Size(100, 288);
			this.codeDetailPanel.TabIndex = 38;
			this.codeDetailPanel.TabStop = true;
			this.codeDetailPanel.Visible = false;
			// 
			// PnlItem
			// 
			this.gridPanel.AutoScroll = true;
			this.gridPanel.BackColor = System.Drawing.SystemColors.Control;
			this.gridPanel.Location = new System.Drawing.Point(18, 42);
			this.gridPanel.Name = "PnlItem";
			this.gridPanel.Size = new System.Drawing.Size(142, 119);
			this.gridPanel.TabIndex = 14;
			this.gridPanel.SizeChanged += new System.EventHandler(this.SortEditList);
			// 
			// dPnlData
			// 
			this.bumoDetailPanel._BtnCancelText = AlneNix.MessageTranslator.TransMsg(1740);
			this.bumoDetailPanel._BtnDoText = AlneNix.MessageTranslator.TransMsg(1739);
			this.bumoDetailPanel._CanClose = true;
			this.bumoDetailPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
			this.bumoDetailPanel._HeaderText = AlneNix.MessageTranslator.TransMsg(45771);
			this.bumoDetailPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.bumoDetailPanel.Controls.Add(this.detailTabs);
			this.bumoDetailPanel.Location = new System.Drawing.Point(615, 381);
			this.bumoDetailPanel.MinimumSize = new System.Drawing.Size(100, 28);
			this.bumoDetailPanel.Name = "dPnlData";
			this.bumoDetailPanel.OriginalHeight = 0;
			this.bumoDetailPanel.OriginalWidth = 0;
			this.bumoDetailPanel.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
			this.bumoDetailPanel.Size = new System.Drawing.Size(400, 243);
			this.bumoDetailPanel.TabIndex = 39;
			this.bumoDetailPanel.TabStop = true;
			this.bumoDetailPanel.Visible = false;
			// 
			// TabData
			// 
			this.detailTabs.Controls.Add(this.pageOneTab);
			this.detailTabs.Controls.Add(this.pageTwoTab);
			this.detailTabs.Controls.Add(this.orderTab);
			this.detailTabs.Controls.Add(this.stockTab);
			this.detailTabs.Controls.Add(this.seibanTab);
			this.detailTabs.Location = new System.Drawing.Point(5, 44);
			this.detailTabs.Name = "TabData";
			this.detailTabs.SelectedIndex = 0;
			this.detailTabs.Size = new System.Drawing.Size(388, 186);
			this.detailTabs.TabIndex = 14;
			// 
			// TabPgSlip
			// 
			this.pageOneTab.Location = new System.Drawing.Point(4, 22);
			this.pageOneTab.Name = "TabPgSlip";
			this.pageOneTab.Padding = new System.Windows.Forms.Padding(3);
			this.pageOneTab.Size = new System.Drawing.Size(380, 160);
			this.pageOneTab.TabIndex = 0;
			this.pageOneTab.Text = AlneNix.MessageTranslator.TransMsg(28660);
			this.pageOneTab.UseVisualStyleBackColor = true;
			// 
			// TabPgHiki
			// 
			this.pageTwoTab.Location = new System.Drawing.Point(4, 22);
			this.pageTwoTab.Name = "TabPgHiki";
			this.pageTwoTab.Padding = new System.Windows.Forms.Padding(3);
			this.pageTwoTab.Size = new System.Drawing.Size(380, 160);
			this.pageTwoTab.TabIndex = 1;
			this.pageTwoTab.Text = AlneNix.MessageTranslator.TransMsg(9682);
			this.pageTwoTab.UseVisualStyleBackColor = true;
			// 
			// TabPgRece
			// 
			this.orderTab.Location = new System.Drawing.Point(4, 22);
			this.orderTab.Name = "TabPgRece";
			this.orderTab.Padding = new System.Windows.Forms.Padding(3);
			this.orderTab.Size = new System.Drawing.Size(380, 160);
			this.orderTab.TabIndex = 2;
			this.orderTab.Text = AlneNix.MessageTranslator.TransMsg(9110);
			this.orderTab.UseVisualStyleBackColor = true;
			// 
			// TabPgZaik
			// 
			this.stockTab.Location = new System.Drawing.Point(4, 22);
			this.stockTab.Name = "TabPgZaik";
			this.stockTab.Padding = new System.Windows.Forms.Padding(3);
			this.stockTab.Size = new System.Drawing.Size(380, 160);
			this.stockTab.TabIndex = 3;
			this.stockTab.Text = AlneNix.MessageTranslator.TransMsg(8552);
			this.stockTab.UseVisualStyleBackColor = true;
			// 
			// TabPgSeib
			// 
			this.seibanTab.Controls.Add(this.seibanPanel);
			this.seibanTab.Location = new System.Drawing.Point(4, 22);
			this.seibanTab.Name = "TabPgSeib";
			this.seibanTab.Padding = new System.Windows.Forms.Padding(3);
			this.seibanTab.Size = new System.Drawing.Size(380, 160);
			this.seibanTab.TabIndex = 4;
			this.seibanTab.Text = AlneNix.MessageTranslator.TransMsg(9759);
			this.seibanTab.UseVisualStyleBackColor = true;
			// 
			// pnlSeib
			// 
			this.seibanPanel.BackColor = System.Drawing.Color.Transparent;
			this.seibanPanel.Controls.Add(this.statusLabel);
			this.seibanPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.seibanPanel.Location = new System.Drawing.Point(3, 3);
			this.seibanPanel.Name = "pnlSeib";
			this.seibanPanel.Size = new System.Drawing.Size(374, 154);
			this.seibanPanel.TabIndex = 48;
			// 
			// tToolStripEx1
			// 
			this.statusLabel.ClickThrough = false;
			this.statusLabel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnItem01,
            this.btnItem02});
			this.statusLabel.Location = new System.Drawing.Point(0, 0);
			this.statusLabel.Name = "tToolStripEx1";
			this.statusLabel.Size = new System.Drawing.Size(374, 25);
			this.statusLabel.TabIndex = 0;
			this.statusLabel.Text = "tToolStripEx1";
			// 
			// BtnTourokuSeib
			// 
			this.btnItem01._WriteSelectedRows = true;
			this.btnItem01.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnItem01.Image = ((System.Drawing.Image)(resources.GetObject("BtnTourokuSeib.Image")));
			this.btnItem01.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnItem01.Name = "BtnTourokuSeib";
			this.btnItem01.Size = new System.Drawing.Size(35, 22);
			this.btnItem01.Text = AlneNix.MessageTranslator.TransMsg(27);
			this.btnItem01.Click += new System.EventHandler(this.SaveSeibanEdit);
			// 
			// BtnCancelSeib
			// 
			this.btnItem02._WriteSelectedRows = true;
			this.btnItem02.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnItem02.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancelSeib.Image")));
			this.btnItem02.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnItem02.Name = "BtnCancelSeib";
			this.btnItem02.Size = new System.Drawing.Size(57, 22);
			this.btnItem02.Text = AlneNix.MessageTranslator.TransMsg(3770);
			this.btnItem02.Click += new System.EventHandler(this.CancelEdits);
			// 
			// BarMail
			// 
			this.toolStripHolder._AllUpOnClosing = false;
			this.toolStripHolder._Hint = "";
			this.toolStripHolder.ClickThrough = false;
			this.toolStripHolder.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripHolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdjust,
            this.btnAdjustSecond,
            this.sectorSearchBox});
			this.toolStripHolder.Location = new System.Drawing.Point(896, 3);
			this.toolStripHolder.Name = "BarMail";
			this.toolStripHolder.Size = new System.Drawing.Size(35, 25);
			this.toolStripHolder.TabIndex = 47;
			this.toolStripHolder.Text = "taBar1";
			// 
			// BtuIkkatu
			// 
			this.btnAdjust._WriteSelectedRows = true;
			this.btnAdjust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnAdjust.Image = ((System.Drawing.Image)(resources.GetObject("BtuIkkatu.Image")));
			this.btnAdjust.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAdjust.Name = "BtuIkkatu";
			this.btnAdjust.Size = new System.Drawing.Size(59, 22);
			this.btnAdjust.Text = AlneNix.MessageTranslator.TransMsg(36489);
			this.btnAdjust.ToolTipText = AlneNix.MessageTranslator.TransMsg(36490);
			this.btnAdjust.Visible = false;
			this.btnAdjust.Click += new System.EventHandler(this.OnSendMailAllClick);
			// 
			// BtnOne
			// 
			this.btnAdjustSecond._WriteSelectedRows = true;
			this.btnAdjustSecond.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnAdjustSecond.Image = ((System.Drawing.Image)(resources.GetObject("BtnOne.Image")));
			this.btnAdjustSecond.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAdjustSecond.Name = "BtnOne";
			this.btnAdjustSecond.Size = new System.Drawing.Size(59, 22);
			this.btnAdjustSecond.Text = AlneNix.MessageTranslator.TransMsg(36491);
			this.btnAdjustSecond.ToolTipText = AlneNix.MessageTranslator.TransMsg(45501);
			this.btnAdjustSecond.Visible = false;
			this.btnAdjustSecond.Click += new System.EventHandler(this.OnSendMailVendorClick);
			// 
			// EditVendor
			// 
			this.sectorSearchBox.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
			this.sectorSearchBox.Name = "EditVendor";
			this.sectorSearchBox.Size = new System.Drawing.Size(200, 25);
			this.sectorSearchBox.ToolTipText = AlneNix.MessageTranslator.TransMsg(36493);
			this.sectorSearchBox.Visible = false;
			// 
			// KaniZaikKeisan
			// 
			this.menuItem49.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnStock,
            this.menuItem51,
            this.calcStockButton,
            this.calcStockAllButton});
			this.menuItem49.Name = "KaniZaikKeisan";
			this.menuItem49.Size = new System.Drawing.Size(152, 22);
			this.menuItem49.Text = AlneNix.MessageTranslator.TransMsg(40061);
			// 
			// OkureSusumiZaikKeisan
			// 
			this.BtnStock.Name = "OkureSusumiZaikKeisan";
			this.BtnStock.Size = new System.Drawing.Size(285, 22);
			this.BtnStock.Text = AlneNix.MessageTranslator.TransMsg(40062);
			this.BtnStock.Click += new System.EventHandler(this.RecalcSelectedStock);
			// 
			// OkureSusumiZaikKeisanAll
			// 
			this.menuItem51.Name = "OkureSusumiZaikKeisanAll";
			this.menuItem51.Size = new System.Drawing.Size(285, 22);
			this.menuItem51.Text = AlneNix.MessageTranslator.TransMsg(43746);
			this.menuItem51.Click += new System.EventHandler(this.RecalcAllStock);
			// 
			// OkureSusumiNasiZaikKeisan
			// 
			this.calcStockButton.Name = "OkureSusumiNasiZaikKeisan";
			this.calcStockButton.Size = new System.Drawing.Size(285, 22);
			this.calcStockButton.Text = AlneNix.MessageTranslator.TransMsg(40063);
			this.calcStockButton.Click += new System.EventHandler(this.RecalcSelectedStock);
			// 
			// OkureSusumiNasiZaikKeisanAll
			// 
			this.calcStockAllButton.Name = "OkureSusumiNasiZaikKeisanAll";
			this.calcStockAllButton.Size = new System.Drawing.Size(285, 22);
			this.calcStockAllButton.Text = AlneNix.MessageTranslator.TransMsg(43747);
			this.calcStockAllButton.Click += new System.EventHandler(this.RecalcAllStock);
			// 
			// MenuMakeSeibanRecord
			// 
			this.menuItem54.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem55,
            this.menuItem57,
            this.menuItem58});
			this.menuItem54.Name = "MenuMakeSeibanRecord";
			this.menuItem54.Size = new System.Drawing.Size(285, 22);
			this.menuItem54.Text = AlneNix.MessageTranslator.TransMsg(45772);
			// 
			// MakeSeibanRecordFixedItem
			// 
			this.menuItem55.Name = "MakeSeibanRecordFixedItem";
			this.menuItem55.Size = new System.Drawing.Size(245, 22);
			this.menuItem55.Text = AlneNix.MessageTranslator.TransMsg(45773);
			this.menuItem55.Click += new System.EventHandler(this.AddSkubu15ForFixedItems);
			// 
			// MakeSeibanRecordOyak0orS_Seiban
			// 
			this.menuItem57.Name = "MakeSeibanRecordOyak0orS_Seiban";
			this.menuItem57.Size = new System.Drawing.Size(245, 22);
			this.menuItem57.Text = AlneNix.MessageTranslator.TransMsg(45774);
			this.menuItem57.Click += new System.EventHandler(this.AddSkubu15ForSingleItems);
			// 
			// MakeSeibanRecordSelectedOnly
			// 
			this.menuItem58.Name = "MakeSeibanRecordSelectedOnly";
			this.menuItem58.Size = new System.Drawing.Size(245, 22);
			this.menuItem58.Text = AlneNix.MessageTranslator.TransMsg(45775);
			this.menuItem58.Click += new System.EventHandler(this.AddSkubu15ForCurrentItem);
			// 
			// MenuWriteSeibRecord
			// 
			this.menuItem56.Name = "MenuWriteSeibRecord";
			this.menuItem56.Size = new System.Drawing.Size(245, 22);
			this.menuItem56.Text = AlneNix.MessageTranslator.TransMsg(45776);
			this.menuItem56.Click += new System.EventHandler(this.WriteSeibanRecords);
			// 
			// EdtCaleNum
			// 
			this.EdtCaleNum.EditorWidth = 91;
			this.EdtCaleNum._Caption = AlneNix.MessageTranslator.TransMsg(45720);
			this.EdtCaleNum._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtCaleNum._FieldType = AlneNix.AppGlobals.TFieldType.ftString;
			this.EdtCaleNum._HintMsg = null;
			this.EdtCaleNum._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EdtCaleNum._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.EdtCaleNum.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtCaleNum.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtCaleNum._PropertyName = "";
			this.EdtCaleNum._RowCount = 0;
			this.EdtCaleNum._StrVal = "";
			this.EdtCaleNum._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.EdtCaleNum._UseSSBinding = false;
			this.EdtCaleNum.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.EdtCaleNum.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.EdtCaleNum.Location = new System.Drawing.Point(23, 207);
			this.EdtCaleNum.Name = "EdtCaleNum";
			this.EdtCaleNum.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.EdtCaleNum.Size = new System.Drawing.Size(280, 22);
			this.EdtCaleNum.TabIndex = 28;
			this.EdtCaleNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.EdtCaleNum.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.EdtCaleNum.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// dPnlWriteCsv
			// 
			this.outputSwitch._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
			this.outputSwitch._BtnDoText = AlneNix.MessageTranslator.TransMsg(3988);
			this.outputSwitch._CanClose = true;
			this.outputSwitch._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
			this.outputSwitch._HeaderText = AlneNix.MessageTranslator.TransMsg(47134);
			this.outputSwitch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.outputSwitch.Controls.Add(this.chkWriteZero);
			this.outputSwitch.Controls.Add(this.endDateField);
			this.outputSwitch.Controls.Add(this.seikByDayStartDate);
			this.outputSwitch.Location = new System.Drawing.Point(600, 475);
			this.outputSwitch.MinimumSize = new System.Drawing.Size(100, 28);
			this.outputSwitch.Name = "dPnlWriteCsv";
			this.outputSwitch.OriginalHeight = 0;
			this.outputSwitch.OriginalWidth = 0;
			this.outputSwitch.Size = new System.Drawing.Size(331, 137);
			this.outputSwitch.TabIndex = 47;
			this.outputSwitch.Visible = false;
			// 
			// CbxWriteCsvZeroVol
			// 
			this.chkWriteZero._PropertyName = "";
			this.chkWriteZero._Text = AlneNix.MessageTranslator.TransMsg(47135);
			this.chkWriteZero._UseSSBinding = false;
			this.chkWriteZero.AutoSize = true;
			this.chkWriteZero.Location = new System.Drawing.Point(20, 103);
			this.chkWriteZero.Name = "CbxWriteCsvZeroVol";
			this.chkWriteZero.Size = new System.Drawing.Size(148, 16);
			this.chkWriteZero.TabIndex = 3;
			this.chkWriteZero.Text = AlneNix.MessageTranslator.TransMsg(47135);
			this.chkWriteZero.UseVisualStyleBackColor = true;
			// 
			// EdtWriteCsvEndDay
			// 
			this.endDateField._BackColor = System.Drawing.Color.White;
			this.endDateField._BxLeft = 123;
			this.endDateField._Caption = AlneNix.MessageTranslator.TransMsg(3179);
			this.endDateField._DataField = null;
			this.endDateField._DspOrder = 0;
			this.endDateField._FieldType = AlneNix.AppGlobals.TFieldType.ftDate;
			this.endDateField._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.endDateField._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.endDateField._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.endDateField._MaxLen = 0;
			this.endDateField._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.endDateField._OrgBxWidth = 0;
			this.endDateField._OrgReadOnly = false;
			this.endDateField._PullDownList = "";
			this.endDateField._ReadOnly = false;
			this.endDateField._RowCount = 0;
			this.endDateField._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
			this.endDateField._StrVal = "";
			this.endDateField._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.endDateField._UseAddBtn1 = false;
			this.endDateField._UseAddBtn2 = false;
			this.endDateField._UseSearchBtn = true;
			this.endDateField.BackColor = System.Drawing.SystemColors.Control;
			this.endDateField.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.endDateField.Location = new System.Drawing.Point(18, 67);
			this.endDateField.Name = "EdtWriteCsvEndDay";
			this.endDateField.Size = new System.Drawing.Size(279, 20);
			this.endDateField.TabIndex = 2;
			this.endDateField.Tag = "1";
			this.endDateField.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDateCell);
			// 
			// EdtWriteCsvStartDay
			// 
			this.seikByDayStartDate._BackColor = System.Drawing.Color.White;
			this.seikByDayStartDate._BxLeft = 123;
			this.seikByDayStartDate._Caption = AlneNix.MessageTranslator.TransMsg(3178);
			this.seikByDayStartDate._DataField = null;
			this.seikByDayStartDate._DspOrder = 0;
			this.seikByDayStartDate._FieldType = AlneNix.AppGlobals.TFieldType.ftDate;
			this.seikByDayStartDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.seikByDayStartDate._LblPos = AlneNix.AppGlobals.EditLabelPos.Left;
			this.seikByDayStartDate._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.seikByDayStartDate._MaxLen = 0;
			this.seikByDayStartDate._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.seikByDayStartDate._OrgBxWidth = 0;
			this.seikByDayStartDate._OrgReadOnly = false;
			this.seikByDayStartDate._PullDownList = "";
			this.seikByDayStartDate._ReadOnly = false;
			this.seikByDayStartDate._RowCount = 0;
			this.seikByDayStartDate._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
			this.seikByDayStartDate._StrVal = "";
			this.seikByDayStartDate._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.seikByDayStartDate._UseAddBtn1 = false;
			this.seikByDayStartDate._UseAddBtn2 = false;
			this.seikByDayStartDate._UseSearchBtn = true;
			this.seikByDayStartDate.BackColor = System.Drawing.SystemColors.Control;
			this.seikByDayStartDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.seikByDayStartDate.Location = new System.Drawing.Point(18, 41);
			this.seikByDayStartDate.Name = "EdtWriteCsvStartDay";
			this.seikByDayStartDate.Size = new System.Drawing.Size(279, 20);
			this.seikByDayStartDate.TabIndex = 1;
			this.seikByDayStartDate.Tag = "0";
			this.seikByDayStartDate.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDateCell);
			// 
			// PSeik
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1178, 785);
			this.Controls.Add(this.outputSwitch);
			this.Controls.Add(this.bumoDetailPanel);
			this.Controls.Add(this.codeDetailPanel);
			this.Controls.Add(this.PnlMrp);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "PSeik";
			this.Text = "PSeik";
			this.Controls.SetChildIndex(this.PnlShadow00, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.PnlMrp, 0);
			this.Controls.SetChildIndex(this.codeDetailPanel, 0);
			this.Controls.SetChildIndex(this.bumoDetailPanel, 0);
			this.Controls.SetChildIndex(this.outputSwitch, 0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.DockPanelCondition.ResumeLayout(false);
			this.DockPanelCondition.PerformLayout();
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
			this.BarSKubu.ResumeLayout(false);
			this.BarSKubu.PerformLayout();
			this.BarMeisai.ResumeLayout(false);
			this.BarMeisai.PerformLayout();
			this.BarFMRP.ResumeLayout(false);
			this.BarFMRP.PerformLayout();
			this.PnlMrp.ResumeLayout(false);
			this.PnlMrp.PerformLayout();
			this.codeDetailPanel.ResumeLayout(false);
			this.codeDetailPanel.PerformLayout();
			this.bumoDetailPanel.ResumeLayout(false);
			this.bumoDetailPanel.PerformLayout();
			this.detailTabs.ResumeLayout(false);
			this.seibanTab.ResumeLayout(false);
			this.seibanPanel.ResumeLayout(false);
			this.seibanPanel.PerformLayout();
			this.statusLabel.ResumeLayout(false);
			this.statusLabel.PerformLayout();
			this.toolStripHolder.ResumeLayout(false);
			this.toolStripHolder.PerformLayout();
			this.outputSwitch.ResumeLayout(false);
			this.outputSwitch.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
