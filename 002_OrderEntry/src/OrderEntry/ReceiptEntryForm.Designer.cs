using System;
using System.ComponentModel;

namespace OrderEntry 
{
    public partial class ReceiptEntryForm : DataEntryForm 
    {
        /// <summary>
        /// Each SetChildIndex(x, 0) pushes x to the front, so the last call wins. LinkPanel, set
        /// last, ends up above every other control and panel on the form.
        /// </summary>
        private void InitializeComponent() 
        {
			this.components = new Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceiptEntryForm));
			this.PlanOnBar = new SingleButtonToolBar();
			this.BtnAKubu_S = new MacroButton(this.components);
			this.BtnAKubu_V = new MacroButton(this.components);
			this.BtnAKubu_X = new MacroButton(this.components);
			this.LeftToolBar = new SingleButtonToolBar();
			this.BtnAKubu_R = new MacroButton(this.components);
			this.BtnAKubu_P = new MacroButton(this.components);
			this.BtnAKubu_Y = new MacroButton(this.components);
			this.DblPanelKarisuu = new TransactionPanel();
			this.ProvisionalHeaderPanel = new System.Windows.Forms.Panel();
			this.ProvisionalDeleteButton = new MacroButton2();
			this.actPanel = new System.Windows.Forms.Panel();
			this.DateLabel = new System.Windows.Forms.Label();
			this.BatchButton = new MacroButton2();
			this.CreatedDateLabel = new System.Windows.Forms.Label();
			this.EditSakuseiDate = new TTextBox();
			this.CreateDateButton = new MacroButton2();
			this.viewSwitcher = new TransactionPanel();
			this.ExceptPanel = new System.Windows.Forms.Panel();
			this.FilterTextBox4 = new TTextBox();
			this.BEdaLabel = new System.Windows.Forms.Label();
			this.BEdaEdit = new TTextBox();
			this.BunLabel = new System.Windows.Forms.Label();
			this.HintLabel = new System.Windows.Forms.Label();
			this.FilterTextBox2 = new TTextBox();
			this.FilterTextBox5 = new TTextBox();
			this.BunEdit = new TTextBox();
			this.ProjectBar = new StatefulToolStrip();
			this.HikiateButton = new MacroButton(this.components);
			this.LinkPanel = new ResizablePanel();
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
			this.PlanOnBar.SuspendLayout();
			this.LeftToolBar.SuspendLayout();
			this.DblPanelKarisuu.SuspendLayout();
			this.ProvisionalHeaderPanel.SuspendLayout();
			this.actPanel.SuspendLayout();
			this.viewSwitcher.SuspendLayout();
			this.ProjectBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.ProjectBar);
			this.PnlHeader.Controls.Add(this.LeftToolBar);
			this.PnlHeader.Controls.Add(this.PlanOnBar);
			this.PnlHeader.Size = new System.Drawing.Size(997, 60);
			this.PnlHeader.Controls.SetChildIndex(this.PlanOnBar, 0);
			this.PnlHeader.Controls.SetChildIndex(this.LeftToolBar, 0);
			this.PnlHeader.Controls.SetChildIndex(this.ProjectBar, 0);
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
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// PlanOnBar
			// 
			this.PlanOnBar._AllUpOnClosing = false;
			this.PlanOnBar._Hint = "";
			this.PlanOnBar.ClickThrough = false;
			this.PlanOnBar.Dock = System.Windows.Forms.DockStyle.None;
			this.PlanOnBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnAKubu_S,
            this.BtnAKubu_V,
            this.BtnAKubu_X});
			this.PlanOnBar.Location = new System.Drawing.Point(9, 32);
			this.PlanOnBar.Name = "BarAKubuOnPlan";
			this.PlanOnBar.Size = new System.Drawing.Size(35, 25);
			this.PlanOnBar.TabIndex = 23;
			this.PlanOnBar.Text = "On";
			// 
			// BtnAKubu_S
			// 
			this.BtnAKubu_S._WriteSelectedRows = true;
			this.BtnAKubu_S.AccessibleName = "AKubuBtns_NAUP";
			this.BtnAKubu_S.CheckOnClick = true;
			this.BtnAKubu_S.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnAKubu_S.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnAKubu_S.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAKubu_S.Name = "BtnAKubu_S";
			this.BtnAKubu_S.Size = new System.Drawing.Size(35, 22);
			this.BtnAKubu_S.Text = AlneNix.MessageTranslator.TransMsg(3812);
			this.BtnAKubu_S.ToolTipText = AlneNix.MessageTranslator.TransMsg(32732);
			this.BtnAKubu_S.Visible = false;
			this.BtnAKubu_S.Click += new System.EventHandler(this.MainRowChanged);
			// 
			// BtnAKubu_V
			// 
			this.BtnAKubu_V._WriteSelectedRows = true;
			this.BtnAKubu_V.AccessibleName = "AKubuBtns_NAUP";
			this.BtnAKubu_V.CheckOnClick = true;
			this.BtnAKubu_V.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnAKubu_V.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnAKubu_V.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAKubu_V.Name = "BtnAKubu_V";
			this.BtnAKubu_V.Size = new System.Drawing.Size(47, 22);
			this.BtnAKubu_V.Text = AlneNix.MessageTranslator.TransMsg(32733);
			this.BtnAKubu_V.ToolTipText = AlneNix.MessageTranslator.TransMsg(32734);
			this.BtnAKubu_V.Visible = false;
			this.BtnAKubu_V.Click += new System.EventHandler(this.MainRowChanged);
			// 
			// BtnAKubu_X
			// 
			this.BtnAKubu_X._WriteSelectedRows = true;
			this.BtnAKubu_X.AccessibleName = "AKubuBtns_NAUP";
			this.BtnAKubu_X.CheckOnClick = true;
			this.BtnAKubu_X.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnAKubu_X.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnAKubu_X.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAKubu_X.Name = "BtnAKubu_X";
			this.BtnAKubu_X.Size = new System.Drawing.Size(35, 22);
			this.BtnAKubu_X.Text = AlneNix.MessageTranslator.TransMsg(30393);
			this.BtnAKubu_X.ToolTipText = AlneNix.MessageTranslator.TransMsg(32735);
			this.BtnAKubu_X.Visible = false;
			this.BtnAKubu_X.Click += new System.EventHandler(this.MainRowChanged);
			// 
			// LeftToolBar
			// 
			this.LeftToolBar._AllUpOnClosing = false;
			this.LeftToolBar._Hint = "";
			this.LeftToolBar.ClickThrough = false;
			this.LeftToolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.LeftToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnAKubu_R,
            this.BtnAKubu_P,
            this.BtnAKubu_Y});
			this.LeftToolBar.Location = new System.Drawing.Point(167, 32);
			this.LeftToolBar.Name = "BarAKubuOffPlan";
			this.LeftToolBar.Size = new System.Drawing.Size(35, 25);
			this.LeftToolBar.TabIndex = 24;
			this.LeftToolBar.Text = "Off";
			// 
			// BtnAKubu_R
			// 
			this.BtnAKubu_R._WriteSelectedRows = true;
			this.BtnAKubu_R.AccessibleName = "AKubuBtns_NAUP";
			this.BtnAKubu_R.CheckOnClick = true;
			this.BtnAKubu_R.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnAKubu_R.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnAKubu_R.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAKubu_R.Name = "BtnAKubu_R";
			this.BtnAKubu_R.Size = new System.Drawing.Size(71, 22);
			this.BtnAKubu_R.Text = AlneNix.MessageTranslator.TransMsg(287);
			this.BtnAKubu_R.ToolTipText = AlneNix.MessageTranslator.TransMsg(32736);
			this.BtnAKubu_R.Visible = false;
			this.BtnAKubu_R.Click += new System.EventHandler(this.MainRowChanged);
			// 
			// BtnAKubu_P
			// 
			this.BtnAKubu_P._WriteSelectedRows = true;
			this.BtnAKubu_P.AccessibleName = "AKubuBtns_NAUP";
			this.BtnAKubu_P.CheckOnClick = true;
			this.BtnAKubu_P.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnAKubu_P.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnAKubu_P.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAKubu_P.Name = "BtnAKubu_P";
			this.BtnAKubu_P.Size = new System.Drawing.Size(56, 22);
			this.BtnAKubu_P.Text = AlneNix.MessageTranslator.TransMsg(32737);
			this.BtnAKubu_P.ToolTipText = AlneNix.MessageTranslator.TransMsg(32738);
			this.BtnAKubu_P.Visible = false;
			this.BtnAKubu_P.Click += new System.EventHandler(this.MainRowChanged);
			// 
			// BtnAKubu_Y
			// 
			this.BtnAKubu_Y._WriteSelectedRows = true;
			this.BtnAKubu_Y.AccessibleName = "AKubuBtns_NAUP";
			this.BtnAKubu_Y.CheckOnClick = true;
			this.BtnAKubu_Y.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnAKubu_Y.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnAKubu_Y.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAKubu_Y.Name = "BtnAKubu_Y";
			this.BtnAKubu_Y.Size = new System.Drawing.Size(71, 22);
			this.BtnAKubu_Y.Text = AlneNix.MessageTranslator.TransMsg(32739);
			this.BtnAKubu_Y.ToolTipText = AlneNix.MessageTranslator.TransMsg(32740);
			this.BtnAKubu_Y.Visible = false;
			this.BtnAKubu_Y.Click += new System.EventHandler(this.MainRowChanged);
			// 
			// DblPanelKarisuu
			// 
			this.DblPanelKarisuu._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
			this.DblPanelKarisuu._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
			this.DblPanelKarisuu._CanClose = true;
			this.DblPanelKarisuu._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
			this.DblPanelKarisuu._HeaderText = AlneNix.MessageTranslator.TransMsg(45492);
			this.DblPanelKarisuu.BackColor = System.Drawing.SystemColors.ControlLight;
			this.DblPanelKarisuu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DblPanelKarisuu.Controls.Add(this.ProvisionalHeaderPanel);
			this.DblPanelKarisuu.Controls.Add(this.actPanel);
			this.DblPanelKarisuu.Location = new System.Drawing.Point(436, 208);
			this.DblPanelKarisuu.MinimumSize = new System.Drawing.Size(100, 28);
			this.DblPanelKarisuu.Name = "DblPanelKarisuu";
			this.DblPanelKarisuu.OriginalHeight = 0;
			this.DblPanelKarisuu.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
			this.DblPanelKarisuu.Size = new System.Drawing.Size(291, 223);
			this.DblPanelKarisuu.TabIndex = 42;
			this.DblPanelKarisuu.TabStop = true;
			this.DblPanelKarisuu.Visible = false;
			// 
			// ProvisionalHeaderPanel
			// 
			this.ProvisionalHeaderPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ProvisionalHeaderPanel.BackColor = System.Drawing.SystemColors.Control;
			this.ProvisionalHeaderPanel.Controls.Add(this.ProvisionalDeleteButton);
			this.ProvisionalHeaderPanel.Location = new System.Drawing.Point(3, 170);
			this.ProvisionalHeaderPanel.Name = "PanelKarisuuHead";
			this.ProvisionalHeaderPanel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.ProvisionalHeaderPanel.Size = new System.Drawing.Size(283, 48);
			this.ProvisionalHeaderPanel.TabIndex = 2;
			// 
			// ProvisionalDeleteButton
			// 
			this.ProvisionalDeleteButton.Location = new System.Drawing.Point(165, 15);
			this.ProvisionalDeleteButton.Name = "BBtnDoKarisuu";
			this.ProvisionalDeleteButton.Size = new System.Drawing.Size(75, 22);
			this.ProvisionalDeleteButton.TabIndex = 1;
			this.ProvisionalDeleteButton.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.ProvisionalDeleteButton.UseVisualStyleBackColor = true;
			this.ProvisionalDeleteButton.Visible = false;
			// 
			// actPanel
			// 
			this.actPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.actPanel.BackColor = System.Drawing.SystemColors.Control;
			this.actPanel.Controls.Add(this.DateLabel);
			this.actPanel.Controls.Add(this.BatchButton);
			this.actPanel.Controls.Add(this.CreatedDateLabel);
			this.actPanel.Controls.Add(this.EditSakuseiDate);
			this.actPanel.Controls.Add(this.CreateDateButton);
			this.actPanel.Location = new System.Drawing.Point(3, 31);
			this.actPanel.Name = "PanelKarisuuDate";
			this.actPanel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.actPanel.Size = new System.Drawing.Size(283, 136);
			this.actPanel.TabIndex = 1;
			// 
			// DateLabel
			// 
			this.DateLabel.AutoSize = true;
			this.DateLabel.Location = new System.Drawing.Point(11, 81);
			this.DateLabel.Name = "label11";
			this.DateLabel.Size = new System.Drawing.Size(172, 12);
			this.DateLabel.TabIndex = 4;
			this.DateLabel.Text = AlneNix.MessageTranslator.TransMsg(37951);
			// 
			// BatchButton
			// 
			this.BatchButton.Location = new System.Drawing.Point(165, 97);
			this.BatchButton.Name = "BitBtnIkkatu";
			this.BatchButton.Size = new System.Drawing.Size(75, 23);
			this.BatchButton.TabIndex = 3;
			this.BatchButton.Text = AlneNix.MessageTranslator.TransMsg(535);
			this.BatchButton.UseVisualStyleBackColor = true;
			this.BatchButton.Click += new System.EventHandler(this.BatchRegister);
			// 
			// CreatedDateLabel
			// 
			this.CreatedDateLabel.AutoSize = true;
			this.CreatedDateLabel.Location = new System.Drawing.Point(13, 14);
			this.CreatedDateLabel.Name = "LabelSakuseiDate";
			this.CreatedDateLabel.Size = new System.Drawing.Size(261, 12);
			this.CreatedDateLabel.TabIndex = 2;
			this.CreatedDateLabel.Text = AlneNix.MessageTranslator.TransMsg(46254);
			// 
			// EditSakuseiDate
			// 
			this.EditSakuseiDate.Location = new System.Drawing.Point(38, 38);
			this.EditSakuseiDate.Name = "EditSakuseiDate";
			this.EditSakuseiDate.Size = new System.Drawing.Size(100, 19);
			this.EditSakuseiDate.TabIndex = 1;
			// 
			// CreateDateButton
			// 
			this.CreateDateButton.Location = new System.Drawing.Point(165, 36);
			this.CreateDateButton.Name = "ButtonSakuseiDate";
			this.CreateDateButton.Size = new System.Drawing.Size(75, 23);
			this.CreateDateButton.TabIndex = 0;
			this.CreateDateButton.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.CreateDateButton.UseVisualStyleBackColor = true;
			this.CreateDateButton.Click += new System.EventHandler(this.RecalcKariVolume);
			// 
			// dPnlExceptHikiate
			// 
			this.viewSwitcher._BtnCancelText = AlneNix.MessageTranslator.TransMsg(30634);
			this.viewSwitcher._BtnDoText = AlneNix.MessageTranslator.TransMsg(3927);
			this.viewSwitcher._CanClose = true;
			this.viewSwitcher._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
			this.viewSwitcher._HeaderText = AlneNix.MessageTranslator.TransMsg(40298);
			this.viewSwitcher.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.viewSwitcher.Controls.Add(this.ExceptPanel);
			this.viewSwitcher.Location = new System.Drawing.Point(163, 88);
			this.viewSwitcher.MinimumSize = new System.Drawing.Size(100, 28);
			this.viewSwitcher.Name = "dPnlExceptHikiate";
			this.viewSwitcher.OriginalHeight = 0;
			this.viewSwitcher.Size = new System.Drawing.Size(700, 221);
			this.viewSwitcher.TabIndex = 44;
			this.Hint00.SetToolTip(this.viewSwitcher, AlneNix.MessageTranslator.TransMsg(38040));
			this.viewSwitcher.Visible = false;
			// 
			// PnlPorederHikiate
			// 
			this.ExceptPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ExceptPanel.Location = new System.Drawing.Point(0, 35);
			this.ExceptPanel.Name = "PnlPorederHikiate";
			this.ExceptPanel.Size = new System.Drawing.Size(697, 181);
			this.ExceptPanel.TabIndex = 3;
			// 
			// EdtSeiban
			// 
			this.FilterTextBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.FilterTextBox4.Location = new System.Drawing.Point(167, 302);
			this.FilterTextBox4.Name = "EdtSeiban";
			this.FilterTextBox4.Size = new System.Drawing.Size(96, 19);
			this.FilterTextBox4.TabIndex = 103;
			// 
			// labelBEda
			// 
			this.BEdaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BEdaLabel.AutoSize = true;
			this.BEdaLabel.Location = new System.Drawing.Point(24, 303);
			this.BEdaLabel.Name = "labelBEda";
			this.BEdaLabel.Size = new System.Drawing.Size(61, 12);
			this.BEdaLabel.TabIndex = 104;
			this.BEdaLabel.Text = AlneNix.MessageTranslator.TransMsg(12880);
			// 
			// EdtBEda
			// 
			this.BEdaEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BEdaEdit.Location = new System.Drawing.Point(294, 301);
			this.BEdaEdit.Name = "EdtBEda";
			this.BEdaEdit.Size = new System.Drawing.Size(32, 19);
			this.BEdaEdit.TabIndex = 104;
			// 
			// label8
			// 
			this.BunLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BunLabel.AutoSize = true;
			this.BunLabel.Location = new System.Drawing.Point(405, 533);
			this.BunLabel.Name = "label8";
			this.BunLabel.Size = new System.Drawing.Size(29, 12);
			this.BunLabel.TabIndex = 103;
			this.BunLabel.Text = AlneNix.MessageTranslator.TransMsg(3255);
			// 
			// labelPEda
			// 
			this.HintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.HintLabel.AutoSize = true;
			this.HintLabel.Location = new System.Drawing.Point(409, 506);
			this.HintLabel.Name = "labelPEda";
			this.HintLabel.Size = new System.Drawing.Size(29, 12);
			this.HintLabel.TabIndex = 101;
			this.HintLabel.Text = AlneNix.MessageTranslator.TransMsg(2278);
			// 
			// EdtiPOrder
			// 
			this.FilterTextBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.FilterTextBox2.Location = new System.Drawing.Point(411, 463);
			this.FilterTextBox2.Name = "EdtiPOrder";
			this.FilterTextBox2.Size = new System.Drawing.Size(96, 19);
			this.FilterTextBox2.TabIndex = 102;
			// 
			// EdtiPEda
			// 
			this.FilterTextBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.FilterTextBox5.Location = new System.Drawing.Point(453, 491);
			this.FilterTextBox5.Name = "EdtiPEda";
			this.FilterTextBox5.Size = new System.Drawing.Size(27, 19);
			this.FilterTextBox5.TabIndex = 104;
			// 
			// EdtIBun
			// 
			this.BunEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BunEdit.Location = new System.Drawing.Point(455, 520);
			this.BunEdit.Name = "EdtIBun";
			this.BunEdit.Size = new System.Drawing.Size(28, 19);
			this.BunEdit.TabIndex = 103;
			// 
			// BarProjSeib
			// 
			this.ProjectBar._AllUpOnClosing = false;
			this.ProjectBar.ClickThrough = false;
			this.ProjectBar.Dock = System.Windows.Forms.DockStyle.None;
			this.ProjectBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HikiateButton});
			this.ProjectBar.Location = new System.Drawing.Point(772, 2);
			this.ProjectBar.Name = "BarProjSeib";
			this.ProjectBar.Size = new System.Drawing.Size(111, 25);
			this.ProjectBar.TabIndex = 10000;
			this.ProjectBar.Text = "BarY4MD";
			// 
			// HikiateButton
			// 
			this.HikiateButton._WriteSelectedRows = true;
			this.HikiateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.HikiateButton.Enabled = false;
			this.HikiateButton.Image = ((System.Drawing.Image)(resources.GetObject("HikiateButton.Image")));
			this.HikiateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.HikiateButton.Name = "HikiateButton";
			this.HikiateButton.Size = new System.Drawing.Size(95, 22);
			this.HikiateButton.Text = AlneNix.MessageTranslator.TransMsg(40301);
			this.HikiateButton.Visible = false;
			this.HikiateButton.Click += new System.EventHandler(this.OnSwitchViewClick);
			// 
			// PnlShukkaMoto
			// 
			this.LinkPanel._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
			this.LinkPanel._BtnDoText = AlneNix.MessageTranslator.TransMsg(27);
			this.LinkPanel._CanClose = false;
			this.LinkPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
			this.LinkPanel._HeaderText = AlneNix.MessageTranslator.TransMsg(44544);
			this.LinkPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LinkPanel.Location = new System.Drawing.Point(15, 121);
			this.LinkPanel.MinimumSize = new System.Drawing.Size(100, 28);
			this.LinkPanel.Name = "PnlShukkaMoto";
			this.LinkPanel.OriginalHeight = 0;
			this.LinkPanel.Size = new System.Drawing.Size(354, 200);
			this.LinkPanel.TabIndex = 47;
			this.LinkPanel.Visible = false;
			// 
			// JInpt
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(997, 599);
			this.Controls.Add(this.LinkPanel);
			this.Controls.Add(this.viewSwitcher);
			this.Controls.Add(this.BunLabel);
			this.Controls.Add(this.BunEdit);
			this.Controls.Add(this.HintLabel);
			this.Controls.Add(this.FilterTextBox5);
			this.Controls.Add(this.BEdaLabel);
			this.Controls.Add(this.FilterTextBox2);
			this.Controls.Add(this.BEdaEdit);
			this.Controls.Add(this.FilterTextBox4);
			this.Controls.Add(this.DblPanelKarisuu);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name = "JInpt";
			this.Text = "JInpt";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LnkAPanelClosing);
			this.Controls.SetChildIndex(this.PnlShadow00, 0);
			this.Controls.SetChildIndex(this.DblPanelKarisuu, 0);
			this.Controls.SetChildIndex(this.FilterTextBox4, 0);
			this.Controls.SetChildIndex(this.BEdaEdit, 0);
			this.Controls.SetChildIndex(this.FilterTextBox2, 0);
			this.Controls.SetChildIndex(this.BEdaLabel, 0);
			this.Controls.SetChildIndex(this.FilterTextBox5, 0);
			this.Controls.SetChildIndex(this.HintLabel, 0);
			this.Controls.SetChildIndex(this.BunEdit, 0);
			this.Controls.SetChildIndex(this.BunLabel, 0);
			this.Controls.SetChildIndex(this.viewSwitcher, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.LinkPanel, 0);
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
			this.PlanOnBar.ResumeLayout(false);
			this.PlanOnBar.PerformLayout();
			this.LeftToolBar.ResumeLayout(false);
			this.LeftToolBar.PerformLayout();
			this.DblPanelKarisuu.ResumeLayout(false);
			this.DblPanelKarisuu.PerformLayout();
			this.ProvisionalHeaderPanel.ResumeLayout(false);
			this.actPanel.ResumeLayout(false);
			this.actPanel.PerformLayout();
			this.viewSwitcher.ResumeLayout(false);
			this.viewSwitcher.PerformLayout();
			this.ProjectBar.ResumeLayout(false);
			this.ProjectBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		public static System.Type FormType = typeof(ReceiptEntryForm);
        private void AddCheckedCode(MacroButton button) 
        {
            // Buttons that are not classification toggles add nothing to SelectedCodes.
            if (!this.IsAKubuButton(button)) {
                return;
            }
            // A disabled toggle contributes no code even if it is checked.
            if (button.Enabled) {
                string code = this.GetAKubuKey(button);
                this.SelectedCodes = AlneNix.TextExtensions.Concat(this.SelectedCodes, new[] {code});
            }
		}
        private sealed class AkubuSetter 
        {
			public string CodeSuffix;
            internal void ApplyFilter(SingleButtonToolBar bar) 
            {
				// With no suffix the bar stays enabled and every toggle is unchecked. With a
				// suffix the bar is enabled only if one of its buttons matches it.
				bar.Enabled = AlneNix.TextExtensions.isNull(this.CodeSuffix);
				foreach (System.Windows.Forms.ToolStripItem item in bar.Items) {
					// The item named "BtnV" is skipped, so its checked state is kept.
					if (item is MacroButton && item.Name != "BtnV") {
						((MacroButton)item).Checked = AlneNix.TextExtensions.isNotNull(this.CodeSuffix) && item.Name.EndsWith(this.CodeSuffix);
						if (((MacroButton)item).Checked) {
							bar.Enabled = true;
						}
					}
				}
			}

		}
        private sealed class AkubuSetterWithValue 
        {
			public object Keep;
            internal void ClearChecks(SingleButtonToolBar bar) 
            {
				foreach (System.Windows.Forms.ToolStripItem item in bar.Items) {
					// Every toggle except Keep and "BtnV" is unchecked, which leaves at most Keep
					// checked among them.
					if (item is MacroButton && item != this.Keep && item.Name != "BtnV") {
						((MacroButton)item).Checked = false;
					}
				}
			}

		}
        private sealed class AllocationContext 
        {
            public ReceiptEntryForm Form;
            public AlneNix.RActTable Order;
            public AlneNix.LnkATable LinkTable;
            public decimal RemainingAmount;
            public decimal RemainingQty;
            public AlneNix.RHikTable Query;
            internal void CheckOtherOrders(string sOrder, int sEda, int orderType) 
            {
                // The check runs only when DoJizenHikiateAll is on and the order type is outside
                // fbs_SeibanSet.
                if (!Form.SystemSettings.DoJizenHikiateAll || AlneNix.TextExtensions.In(orderType, AlneNix.AppGlobals.fbs_SeibanSet)) {
                    return;
                }
                AlneNix.RHikTable query = new AlneNix.RHikTable();
                // Any IBUN=0 reservation row for this order and branch ends the run through
                // Err.Exit. The message reports the summed open quantity, KVOL-TJITU.
                if (query.GetSQL("select * from " + AlneNix.AppStartup.RHikTbl + " where " + Form.SqlHelper.MakeSOrderEStr(sOrder, sEda, "") + " and IBUN=0", false, default(bool?))) {
                    decimal remaining = Form.SqlHelper.GetDcm("select sum(KVOL-TJITU) from " + AlneNix.AppStartup.RHikTbl + " where " + Form.SqlHelper.MakeSOrderEStr(sOrder, sEda, "") + " and IBUN=0");
                    AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(45738) + "\r\n" + Form.SqlHelper.MakeCodeSOrderEMsg(this.Order.Code, sOrder, sEda) + 
                        AlneNix.MessageTranslator.TransMsg(45724) + remaining.ToString());
                }
            }
            internal void InsertLink(AlneNix.RActTable act) 
            {
                AlneNix.ActLinkRecord link = default(AlneNix.ActLinkRecord);
                // REID 0 marks a link that is not tied to any reservation row.
                link.REID = 0;
                link.RAID = Form.CommonLib.GetMaxID(AlneNix.AppStartup.LnkATbl);
                link.SOrder = act.SOrder;
                link.SEda = act.SlipNumber;
                link.Bun = act.Portion;
                link.Hokan = act.Hokan;
                link.Jitu = act.UnitPrice;
                link.Jitu0 = act.OriginalUnitPrice;
                this.LinkTable.Insert(link);
            }
            internal void AllocatePiece(AlneNix.DataRowEditor source, string fromPs, decimal qty, decimal amount, int reid) 
            {
                // A zero or negative amount writes no link and leaves both remainders unchanged.
                if (amount > 0m) {
                    AlneNix.ActLinkRecord link = default(AlneNix.ActLinkRecord);
                    link.SOrder = this.Order.SOrder;
                    link.SEda = this.Order.SlipNumber;
                    link.Bun = this.Order.Portion;
                    link.Hokan = this.Order.Hokan;
                    link.Jitu = qty;
                    link.Jitu0 = amount;
                    link.IPOrder = source.POrder;
                    link.IEda = source.ProcessBranch;
                    link.IBun = source.Portion;
                    link.FromPS = fromPs;
                    link.LotName = source.LotName;
                    link.REID = reid;
                    link.RAID = Form.CommonLib.GetMaxID(AlneNix.AppStartup.LnkATbl);
                    // The actual quantity is updated before the link row is inserted.
                    Form.UpdateActualQuantity(this.Order, link);
                    this.LinkTable.Insert(link);
                    // Both remainders shrink by what this piece took. For example, RemainingQty 10
                    // with qty 4 leaves 6.
                    this.RemainingAmount -= amount;
                    this.RemainingQty -= link.Jitu;
                }
            }
            internal void AddAllocationRow(AlneNix.RHikRecord hik) 
            {
                // The table is emptied and given one fresh row before the reservation's columns
                // are copied into it.
                this.LinkTable.GetNoData();
                this.LinkTable.AddRow(true);
                if (this.Query.GetSQL("select * from " + AlneNix.AppStartup.RHikTbl + " where REID=" + hik.REID.ToString(), false, default(bool?))) {
                    Form.SqlHelper.CopyDt2Dt(this.Query, this.LinkTable, null, false, null, true, true);
                }
                AlneNix.ActLinkRecord link = default(AlneNix.ActLinkRecord);
                link.REID = hik.REID;
                link.RAID = Form.CommonLib.GetMaxID(AlneNix.AppStartup.LnkATbl);
                link.SOrder = this.Order.SOrder;
                link.SEda = this.Order.SlipNumber;
                link.Bun = this.Order.Portion;
                link.Hokan = this.Order.Hokan;
                // The open quantity on the reservation is KVol - TJitu.
                link.Jitu = Form.UiMessages.Small(this.RemainingQty, hik.KVol - hik.TJitu);
                // The whole remaining amount goes to this row, so RemainingAmount is 0 after the
                // next lines.
                link.Jitu0 = this.RemainingAmount;
                this.RemainingQty -= link.Jitu;
                this.RemainingAmount -= link.Jitu0;
                this.LinkTable.Put(link);
                this.LinkTable.Post(true, false, true);
            }

		}
        private sealed partial class BarSearchState 
        {
			public string ContextTag;
			public ReceiptEntryForm Owner;

		}

	}
}
