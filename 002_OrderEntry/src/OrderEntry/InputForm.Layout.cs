/*
 * Builds the input form's header toolbars and hidden popup panels, hooking button clicks to
 * handlers while layout is suspended.
 */
namespace OrderEntry
{
    using System;
    using System.ComponentModel;
    using System.Data.OracleClient;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;
    using AlneNix;

    /// <summary>
    /// 入力画面
    /// </summary>
    public partial class InputForm : DataEntryForm
    {
        /// <summary>
        /// Layout stays suspended while children are added and reordered, then resumes once at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InputForm));
            this.hikiTabPage = new TabPage();
            this.DblPanelHikiMoto = new ResizablePanel();
            this.karisuuData = new StatefulToolStrip();
            this.btnSave = new MacroButton(this.components);
            this.btnPrint = new MacroButton(this.components);
            this.btnSearch = new MacroButton(this.components);
            this.btnReset = new MacroButton(this.components);
            this.tStrpKarisuu = new StatefulToolStrip();
            this.BitBtnKari = new MacroButton(this.components);
            this.DblPanelKarisuu = new TransactionPanel();
            this.leftPanel = new Panel();
            this.btnCalendar = new MacroButton2();
            this.detailPanel = new Panel();
            this.lblInfo = new Label();
            this.btnF4 = new MacroButton2();
            this.lblDateCaption = new Label();
            this.EditSakuseiDate = new TTextBox();
            this.btnTodayDate = new MacroButton2();
            this.aKubuGroupPrimary = new SingleButtonToolBar();
            this.BtnAKubu_J = new MacroButton(this.components);
            this.BtnAKubu_M = new MacroButton(this.components);
            this.BtnAKubu_K = new MacroButton(this.components);
            this.BtnAKubu_L = new MacroButton(this.components);
            this.BtnAKubu_N = new MacroButton(this.components);
            this.BtnAKubu_I = new MacroButton(this.components);
            this.aKubuGroupSecondary = new SingleButtonToolBar();
            this.BtnAKubu_F = new MacroButton(this.components);
            this.BtnAKubu_T = new MacroButton(this.components);
            this.BtnAKubu_B = new MacroButton(this.components);
            this.BtnAKubu_D = new MacroButton(this.components);
            this.BtnAKubu_G = new MacroButton(this.components);
            this.BtnAKubu_Z = new MacroButton(this.components);
            this.BtnAKubu_Q = new MacroButton(this.components);
            this.BtnAKubu_U = new MacroButton(this.components);
            this.checkModiMode = new SingleButtonToolBar();
            this.alwaysShowCheck = new MacroButton(this.components);
            this.TBtnHiki = new MacroButton(this.components);
            this.TBtnMaeKout = new MacroButton(this.components);
            this.TBtnGenr = new MacroButton(this.components);
            this.panelButtons = new StatefulToolStrip();
            this.BtnHatu = new MacroButton(this.components);
            this.BtnSagyou = new MacroButton(this.components);
            this.BtnGai = new MacroButton(this.components);
            this.BtnShikyu = new MacroButton(this.components);
            this.actionBar = new ResizablePanel();

            ((ISupportInitialize)this.SourceBinding).BeginInit();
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
            this.karisuuData.SuspendLayout();
            this.tStrpKarisuu.SuspendLayout();
            this.DblPanelKarisuu.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.detailPanel.SuspendLayout();
            this.aKubuGroupPrimary.SuspendLayout();
            this.aKubuGroupSecondary.SuspendLayout();
            this.checkModiMode.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            this.DPanelSQL.Location = new System.Drawing.Point(757, 189);
            this.DPanelSQL.Controls.SetChildIndex((Control)this.SqlPanel, 0);
            this.DockPanelCondition.Location = new System.Drawing.Point(816, 115);
            this.DockPanelCondition.Size = new System.Drawing.Size(408, 242);
            this.PnlHeader.Controls.Add((Control)this.panelButtons);
            this.PnlHeader.Controls.Add((Control)this.checkModiMode);
            this.PnlHeader.Controls.Add((Control)this.aKubuGroupSecondary);
            this.PnlHeader.Controls.Add((Control)this.aKubuGroupPrimary);
            this.PnlHeader.Controls.Add((Control)this.tStrpKarisuu);
            this.PnlHeader.Controls.Add((Control)this.karisuuData);
            this.PnlHeader.Size = new System.Drawing.Size(997, 55);
            this.PnlHeader.Controls.SetChildIndex((Control)this.karisuuData, 0);
            this.PnlHeader.Controls.SetChildIndex((Control)this.tStrpKarisuu, 0);
            this.PnlHeader.Controls.SetChildIndex((Control)this.aKubuGroupPrimary, 0);
            this.PnlHeader.Controls.SetChildIndex((Control)this.aKubuGroupSecondary, 0);
            this.PnlHeader.Controls.SetChildIndex((Control)this.checkModiMode, 0);
            this.PnlHeader.Controls.SetChildIndex((Control)this.panelButtons, 0);
            this.DPnlTxMessage.Location = new System.Drawing.Point(837, 90);
            this.DPnlTrans.Location = new System.Drawing.Point(789, 158);
            this.DPnlTrans.Controls.SetChildIndex((Control)this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex((Control)this.LabelTrans0, 0);
            this.BatchPanel.Controls.SetChildIndex((Control)this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex((Control)this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex((Control)this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex((Control)this.EditKoumoku00, 0);
            this.DPnlCale.Controls.SetChildIndex((Control)this.Calendar, 0);
            this.DPnlSort.Controls.SetChildIndex((Control)this.plSort, 0);

            // hikiTabPage
            this.hikiTabPage.Location = new System.Drawing.Point(4, 22);
            this.hikiTabPage.Name = "tabItem";
            this.hikiTabPage.Padding = new Padding(3);
            this.hikiTabPage.Size = new System.Drawing.Size(68, 206);
            this.hikiTabPage.TabIndex = 1;
            this.hikiTabPage.Text = MessageTranslator.TransMsg(755);
            this.hikiTabPage.UseVisualStyleBackColor = true;

            // DblPanelHikiMoto
            this.DblPanelHikiMoto._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DblPanelHikiMoto._BtnDoText = MessageTranslator.TransMsg(3852);
            this.DblPanelHikiMoto._CanClose = true;
            this.DblPanelHikiMoto._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.DblPanelHikiMoto._HeaderText = MessageTranslator.TransMsg(3776);
            this.DblPanelHikiMoto.BackColor = SystemColors.Control;
            this.DblPanelHikiMoto.BorderStyle = BorderStyle.FixedSingle;
            this.DblPanelHikiMoto.Location = new System.Drawing.Point(666, 302);
            this.DblPanelHikiMoto.MinimumSize = new System.Drawing.Size(100, 28);
            this.DblPanelHikiMoto.Name = "DblPanelHikiMoto";
            this.DblPanelHikiMoto.OriginalHeight = 0;
            this.DblPanelHikiMoto.Padding = new Padding(2, 4, 2, 2);
            this.DblPanelHikiMoto.Size = new System.Drawing.Size(475, 209);
            this.DblPanelHikiMoto.TabIndex = 29;
            this.DblPanelHikiMoto.TabStop = true;
            this.DblPanelHikiMoto.Visible = false;

            // karisuuData
            this.karisuuData._AllUpOnClosing = false;
            this.karisuuData.AllowItemReorder = true;
            this.karisuuData.ClickThrough = false;
            this.karisuuData.Dock = DockStyle.None;
            this.karisuuData.Items.AddRange(new ToolStripItem[] { this.btnSave, this.btnPrint, this.btnSearch, this.btnReset });
            this.karisuuData.Location = new System.Drawing.Point(520, 30);
            this.karisuuData.Name = "tStrpCodePOrder";
            this.karisuuData.Size = new System.Drawing.Size(161, 25);
            this.karisuuData.TabIndex = 31;
            this.karisuuData.Text = "ttStrp1";

            // btnSave
            this.btnSave._WriteSelectedRows = true;
            this.btnSave.AccessibleName = "CodePOrderMode";
            this.btnSave.Checked = true;
            this.btnSave.CheckOnClick = true;
            this.btnSave.CheckState = CheckState.Checked;
            this.btnSave.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnSave.ForeColor = System.Drawing.Color.MediumBlue;
            this.btnSave.Image = (Image)resources.GetObject("TBtnGrid.Image");
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "TBtnGrid";
            this.btnSave.Size = new System.Drawing.Size(44, 22);
            this.btnSave.Text = MessageTranslator.TransMsg(1918);

            // btnPrint
            this.btnPrint._WriteSelectedRows = true;
            this.btnPrint.AccessibleName = "CodePOrderMode";
            this.btnPrint.CheckOnClick = true;
            this.btnPrint.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnPrint.ForeColor = System.Drawing.Color.MediumBlue;
            this.btnPrint.Image = (Image)resources.GetObject("TBtnCode.Image");
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "TBtnCode";
            this.btnPrint.Size = new System.Drawing.Size(35, 22);
            this.btnPrint.Text = MessageTranslator.TransMsg(2247);

            // btnSearch
            this.btnSearch._WriteSelectedRows = true;
            this.btnSearch.AccessibleName = "CodePOrderMode";
            this.btnSearch.CheckOnClick = true;
            this.btnSearch.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnSearch.ForeColor = System.Drawing.Color.MediumBlue;
            this.btnSearch.Image = (Image)resources.GetObject("TBtnPOrder.Image");
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearch.Name = "TBtnPOrder";
            this.btnSearch.Size = new System.Drawing.Size(35, 22);
            this.btnSearch.Text = MessageTranslator.TransMsg(3226);

            // btnReset
            this.btnReset._WriteSelectedRows = true;
            this.btnReset.AccessibleName = "CodePOrderMode";
            this.btnReset.CheckOnClick = true;
            this.btnReset.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnReset.ForeColor = System.Drawing.Color.MediumBlue;
            this.btnReset.Image = (Image)resources.GetObject("TBtnSeiban.Image");
            this.btnReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReset.Name = "TBtnSeiban";
            this.btnReset.Size = new System.Drawing.Size(35, 22);
            this.btnReset.Text = MessageTranslator.TransMsg(2277);

            // tStrpKarisuu
            this.tStrpKarisuu._AllUpOnClosing = true;
            this.tStrpKarisuu.AllowItemReorder = true;
            this.tStrpKarisuu.ClickThrough = false;
            this.tStrpKarisuu.Dock = DockStyle.None;
            this.tStrpKarisuu.Items.AddRange(new ToolStripItem[] { this.BitBtnKari });
            this.tStrpKarisuu.Location = new System.Drawing.Point(732, 2);
            this.tStrpKarisuu.Name = "tStrpKarisuu";
            this.tStrpKarisuu.Size = new System.Drawing.Size(47, 25);
            this.tStrpKarisuu.TabIndex = 33;

            // BitBtnKari
            this.BitBtnKari._WriteSelectedRows = true;
            this.BitBtnKari.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BitBtnKari.ForeColor = System.Drawing.Color.Maroon;
            this.BitBtnKari.Image = (Image)resources.GetObject("BitBtnKari.Image");
            this.BitBtnKari.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BitBtnKari.Name = "BitBtnKari";
            this.BitBtnKari.Size = new System.Drawing.Size(35, 22);
            this.BitBtnKari.Text = MessageTranslator.TransMsg(3787);
            this.BitBtnKari.ToolTipText = MessageTranslator.TransMsg(6787);

            // DblPanelKarisuu
            this.DblPanelKarisuu._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.DblPanelKarisuu._BtnDoText = MessageTranslator.TransMsg(3852);
            this.DblPanelKarisuu._CanClose = true;
            this.DblPanelKarisuu._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.DblPanelKarisuu._HeaderText = MessageTranslator.TransMsg(45492);
            this.DblPanelKarisuu.BackColor = SystemColors.ControlLight;
            this.DblPanelKarisuu.BorderStyle = BorderStyle.FixedSingle;
            this.DblPanelKarisuu.Controls.Add((Control)this.leftPanel);
            this.DblPanelKarisuu.Controls.Add((Control)this.detailPanel);
            this.DblPanelKarisuu.Location = new System.Drawing.Point(520, 246);
            this.DblPanelKarisuu.MinimumSize = new System.Drawing.Size(100, 28);
            this.DblPanelKarisuu.Name = "DblPanelKarisuu";
            this.DblPanelKarisuu.OriginalHeight = 0;
            this.DblPanelKarisuu.Padding = new Padding(2, 4, 2, 2);
            this.DblPanelKarisuu.Size = new System.Drawing.Size(291, 223);
            this.DblPanelKarisuu.TabIndex = 38;
            this.DblPanelKarisuu.TabStop = true;
            this.DblPanelKarisuu.Visible = false;

            // leftPanel
            this.leftPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.leftPanel.BackColor = SystemColors.Control;
            this.leftPanel.Controls.Add((Control)this.btnCalendar);
            this.leftPanel.Location = new System.Drawing.Point(3, 170);
            this.leftPanel.Name = "PanelKarisuuHead";
            this.leftPanel.Padding = new Padding(3, 0, 3, 0);
            this.leftPanel.Size = new System.Drawing.Size(283, 48);
            this.leftPanel.TabIndex = 2;

            // btnCalendar
            this.btnCalendar.Location = new System.Drawing.Point(165, 15);
            this.btnCalendar.Name = "BBtnDoKarisuu";
            this.btnCalendar.Size = new System.Drawing.Size(75, 22);
            this.btnCalendar.TabIndex = 1;
            this.btnCalendar.Text = MessageTranslator.TransMsg(3988);
            this.btnCalendar.UseVisualStyleBackColor = true;
            this.btnCalendar.Visible = false;

            // detailPanel
            this.detailPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.detailPanel.BackColor = SystemColors.Control;
            this.detailPanel.Controls.Add((Control)this.lblInfo);
            this.detailPanel.Controls.Add((Control)this.btnF4);
            this.detailPanel.Controls.Add((Control)this.lblDateCaption);
            this.detailPanel.Controls.Add((Control)this.EditSakuseiDate);
            this.detailPanel.Controls.Add((Control)this.btnTodayDate);
            this.detailPanel.Location = new System.Drawing.Point(3, 31);
            this.detailPanel.Name = "PanelKarisuuDate";
            this.detailPanel.Padding = new Padding(3, 0, 3, 0);
            this.detailPanel.Size = new System.Drawing.Size(283, 136);
            this.detailPanel.TabIndex = 1;

            // lblInfo
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(11, 81);
            this.lblInfo.Name = "label11";
            this.lblInfo.Size = new System.Drawing.Size(172, 12);
            this.lblInfo.TabIndex = 4;
            this.lblInfo.Text = MessageTranslator.TransMsg(37951);

            // btnF4
            this.btnF4.Location = new System.Drawing.Point(165, 97);
            this.btnF4.Name = "BitBtnIkkatu";
            this.btnF4.Size = new System.Drawing.Size(75, 23);
            this.btnF4.TabIndex = 3;
            this.btnF4.Text = MessageTranslator.TransMsg(535);
            this.btnF4.UseVisualStyleBackColor = true;

            // lblDateCaption
            this.lblDateCaption.AutoSize = true;
            this.lblDateCaption.Location = new System.Drawing.Point(13, 14);
            this.lblDateCaption.Name = "LabelSakuseiDate";
            this.lblDateCaption.Size = new System.Drawing.Size(262, 12);
            this.lblDateCaption.TabIndex = 2;
            this.lblDateCaption.Text = MessageTranslator.TransMsg(45493);

            // EditSakuseiDate
            this.EditSakuseiDate.Location = new System.Drawing.Point(38, 38);
            this.EditSakuseiDate.Name = "EditSakuseiDate";
            this.EditSakuseiDate.Size = new System.Drawing.Size(100, 19);
            this.EditSakuseiDate.TabIndex = 1;

            // btnTodayDate
            this.btnTodayDate.Location = new System.Drawing.Point(165, 36);
            this.btnTodayDate.Name = "ButtonSakuseiDate";
            this.btnTodayDate.Size = new System.Drawing.Size(75, 23);
            this.btnTodayDate.TabIndex = 0;
            this.btnTodayDate.Text = MessageTranslator.TransMsg(3988);
            this.btnTodayDate.UseVisualStyleBackColor = true;

            // aKubuGroupPrimary
            this.aKubuGroupPrimary._AllUpOnClosing = false;
            this.aKubuGroupPrimary._Hint = "";
            this.aKubuGroupPrimary.ClickThrough = false;
            this.aKubuGroupPrimary.Dock = DockStyle.None;
            this.aKubuGroupPrimary.Items.AddRange(new ToolStripItem[] { this.BtnAKubu_J, this.BtnAKubu_M, this.BtnAKubu_K, this.BtnAKubu_L, this.BtnAKubu_N, this.BtnAKubu_I });
            this.aKubuGroupPrimary.Location = new System.Drawing.Point(9, 27);
            this.aKubuGroupPrimary.Name = "BarAKubuOnPlan";
            this.aKubuGroupPrimary.Size = new System.Drawing.Size(35, 25);
            this.aKubuGroupPrimary.TabIndex = 23;
            this.aKubuGroupPrimary.Text = "On";

            // BtnAKubu_J
            this.BtnAKubu_J._WriteSelectedRows = true;
            this.BtnAKubu_J.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_J.CheckOnClick = true;
            this.BtnAKubu_J.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_J.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_J.Image = (Image)resources.GetObject("BtnAKubu_J.Image");
            this.BtnAKubu_J.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_J.Name = "BtnAKubu_J";
            this.BtnAKubu_J.Size = new System.Drawing.Size(35, 22);
            this.BtnAKubu_J.Text = MessageTranslator.TransMsg(408);
            this.BtnAKubu_J.ToolTipText = MessageTranslator.TransMsg(30408);
            this.BtnAKubu_J.Visible = false;
            this.BtnAKubu_J.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_M
            this.BtnAKubu_M._WriteSelectedRows = true;
            this.BtnAKubu_M.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_M.CheckOnClick = true;
            this.BtnAKubu_M.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_M.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_M.Image = (Image)resources.GetObject("BtnAKubu_M.Image");
            this.BtnAKubu_M.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_M.Name = "BtnAKubu_M";
            this.BtnAKubu_M.Size = new System.Drawing.Size(47, 22);
            this.BtnAKubu_M.Text = MessageTranslator.TransMsg(11723);
            this.BtnAKubu_M.ToolTipText = MessageTranslator.TransMsg(30409);
            this.BtnAKubu_M.Visible = false;
            this.BtnAKubu_M.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_K
            this.BtnAKubu_K._WriteSelectedRows = true;
            this.BtnAKubu_K.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_K.CheckOnClick = true;
            this.BtnAKubu_K.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_K.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_K.Image = (Image)resources.GetObject("BtnAKubu_K.Image");
            this.BtnAKubu_K.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_K.Name = "BtnAKubu_K";
            this.BtnAKubu_K.Size = new System.Drawing.Size(59, 22);
            this.BtnAKubu_K.Text = MessageTranslator.TransMsg(30410);
            this.BtnAKubu_K.ToolTipText = MessageTranslator.TransMsg(30411);
            this.BtnAKubu_K.Visible = false;
            this.BtnAKubu_K.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_L
            this.BtnAKubu_L._WriteSelectedRows = true;
            this.BtnAKubu_L.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_L.CheckOnClick = true;
            this.BtnAKubu_L.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_L.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_L.Image = (Image)resources.GetObject("BtnAKubu_L.Image");
            this.BtnAKubu_L.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_L.Name = "BtnAKubu_L";
            this.BtnAKubu_L.Size = new System.Drawing.Size(91, 22);
            this.BtnAKubu_L.Text = MessageTranslator.TransMsg(30412);
            this.BtnAKubu_L.ToolTipText = MessageTranslator.TransMsg(30413);
            this.BtnAKubu_L.Visible = false;
            this.BtnAKubu_L.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_N
            this.BtnAKubu_N._WriteSelectedRows = true;
            this.BtnAKubu_N.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_N.CheckOnClick = true;
            this.BtnAKubu_N.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_N.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_N.Image = (Image)resources.GetObject("BtnAKubu_N.Image");
            this.BtnAKubu_N.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_N.Name = "BtnAKubu_N";
            this.BtnAKubu_N.Size = new System.Drawing.Size(71, 22);
            this.BtnAKubu_N.Text = MessageTranslator.TransMsg(30414);
            this.BtnAKubu_N.ToolTipText = MessageTranslator.TransMsg(30415);
            this.BtnAKubu_N.Visible = false;
            this.BtnAKubu_N.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_I
            this.BtnAKubu_I._WriteSelectedRows = true;
            this.BtnAKubu_I.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_I.CheckOnClick = true;
            this.BtnAKubu_I.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_I.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_I.Image = (Image)resources.GetObject("BtnAKubu_I.Image");
            this.BtnAKubu_I.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_I.Name = "BtnAKubu_I";
            this.BtnAKubu_I.Size = new System.Drawing.Size(85, 22);
            this.BtnAKubu_I.Text = MessageTranslator.TransMsg(30416);
            this.BtnAKubu_I.ToolTipText = MessageTranslator.TransMsg(30417);
            this.BtnAKubu_I.Visible = false;
            this.BtnAKubu_I.Click += new EventHandler(this.OnModeSelected);

            // aKubuGroupSecondary
            this.aKubuGroupSecondary._AllUpOnClosing = false;
            this.aKubuGroupSecondary._Hint = "";
            this.aKubuGroupSecondary.ClickThrough = false;
            this.aKubuGroupSecondary.Dock = DockStyle.None;
            this.aKubuGroupSecondary.Items.AddRange(new ToolStripItem[] { this.BtnAKubu_F, this.BtnAKubu_T, this.BtnAKubu_B, this.BtnAKubu_D, this.BtnAKubu_G, this.BtnAKubu_Z, this.BtnAKubu_Q, this.BtnAKubu_U });
            this.aKubuGroupSecondary.Location = new System.Drawing.Point(57, 27);
            this.aKubuGroupSecondary.Name = "BarAKubuOffPlan";
            this.aKubuGroupSecondary.Size = new System.Drawing.Size(35, 25);
            this.aKubuGroupSecondary.TabIndex = 24;
            this.aKubuGroupSecondary.Text = "Off";

            // BtnAKubu_F
            this.BtnAKubu_F._WriteSelectedRows = true;
            this.BtnAKubu_F.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_F.CheckOnClick = true;
            this.BtnAKubu_F.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_F.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_F.Image = (Image)resources.GetObject("BtnAKubu_F.Image");
            this.BtnAKubu_F.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_F.Name = "BtnAKubu_F";
            this.BtnAKubu_F.Size = new System.Drawing.Size(109, 22);
            this.BtnAKubu_F.Text = MessageTranslator.TransMsg(30418);
            this.BtnAKubu_F.ToolTipText = MessageTranslator.TransMsg(30419);
            this.BtnAKubu_F.Visible = false;
            this.BtnAKubu_F.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_T
            this.BtnAKubu_T._WriteSelectedRows = true;
            this.BtnAKubu_T.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_T.CheckOnClick = true;
            this.BtnAKubu_T.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_T.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_T.Image = (Image)resources.GetObject("BtnAKubu_T.Image");
            this.BtnAKubu_T.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_T.Name = "BtnAKubu_T";
            this.BtnAKubu_T.Size = new System.Drawing.Size(121, 22);
            this.BtnAKubu_T.Text = MessageTranslator.TransMsg(30420);
            this.BtnAKubu_T.ToolTipText = MessageTranslator.TransMsg(30421);
            this.BtnAKubu_T.Visible = false;
            this.BtnAKubu_T.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_B
            this.BtnAKubu_B._WriteSelectedRows = true;
            this.BtnAKubu_B.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_B.CheckOnClick = true;
            this.BtnAKubu_B.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_B.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_B.Image = (Image)resources.GetObject("BtnAKubu_B.Image");
            this.BtnAKubu_B.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_B.Name = "BtnAKubu_B";
            this.BtnAKubu_B.Size = new System.Drawing.Size(109, 22);
            this.BtnAKubu_B.Text = MessageTranslator.TransMsg(30422);
            this.BtnAKubu_B.ToolTipText = MessageTranslator.TransMsg(30423);
            this.BtnAKubu_B.Visible = false;
            this.BtnAKubu_B.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_D
            this.BtnAKubu_D._WriteSelectedRows = true;
            this.BtnAKubu_D.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_D.CheckOnClick = true;
            this.BtnAKubu_D.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_D.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_D.Image = (Image)resources.GetObject("BtnAKubu_D.Image");
            this.BtnAKubu_D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_D.Name = "BtnAKubu_D";
            this.BtnAKubu_D.Size = new System.Drawing.Size(71, 22);
            this.BtnAKubu_D.Text = MessageTranslator.TransMsg(30402);
            this.BtnAKubu_D.ToolTipText = MessageTranslator.TransMsg(30424);
            this.BtnAKubu_D.Visible = false;
            this.BtnAKubu_D.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_G
            this.BtnAKubu_G._WriteSelectedRows = true;
            this.BtnAKubu_G.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_G.CheckOnClick = true;
            this.BtnAKubu_G.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_G.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_G.Image = (Image)resources.GetObject("BtnAKubu_G.Image");
            this.BtnAKubu_G.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_G.Name = "BtnAKubu_G";
            this.BtnAKubu_G.Size = new System.Drawing.Size(56, 22);
            this.BtnAKubu_G.Text = MessageTranslator.TransMsg(30401);
            this.BtnAKubu_G.ToolTipText = MessageTranslator.TransMsg(30425);
            this.BtnAKubu_G.Visible = false;
            this.BtnAKubu_G.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_Z
            this.BtnAKubu_Z._WriteSelectedRows = true;
            this.BtnAKubu_Z.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_Z.CheckOnClick = true;
            this.BtnAKubu_Z.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_Z.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_Z.Image = (Image)resources.GetObject("BtnAKubu_Z.Image");
            this.BtnAKubu_Z.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_Z.Name = "BtnAKubu_Z";
            this.BtnAKubu_Z.Size = new System.Drawing.Size(121, 22);
            this.BtnAKubu_Z.Text = MessageTranslator.TransMsg(30426);
            this.BtnAKubu_Z.ToolTipText = MessageTranslator.TransMsg(30427);
            this.BtnAKubu_Z.Visible = false;
            this.BtnAKubu_Z.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_Q
            this.BtnAKubu_Q._WriteSelectedRows = true;
            this.BtnAKubu_Q.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_Q.CheckOnClick = true;
            this.BtnAKubu_Q.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_Q.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_Q.Image = (Image)resources.GetObject("BtnAKubu_Q.Image");
            this.BtnAKubu_Q.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_Q.Name = "BtnAKubu_Q";
            this.BtnAKubu_Q.Size = new System.Drawing.Size(115, 22);
            this.BtnAKubu_Q.Text = MessageTranslator.TransMsg(38750);
            this.BtnAKubu_Q.ToolTipText = MessageTranslator.TransMsg(38751);
            this.BtnAKubu_Q.Visible = false;
            this.BtnAKubu_Q.Click += new EventHandler(this.OnModeSelected);

            // BtnAKubu_U
            this.BtnAKubu_U._WriteSelectedRows = true;
            this.BtnAKubu_U.AccessibleName = "AKubuBtns_NAUP";
            this.BtnAKubu_U.CheckOnClick = true;
            this.BtnAKubu_U.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAKubu_U.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAKubu_U.Image = (Image)resources.GetObject("BtnAKubu_U.Image");
            this.BtnAKubu_U.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAKubu_U.Name = "BtnAKubu_U";
            this.BtnAKubu_U.Size = new System.Drawing.Size(35, 22);
            this.BtnAKubu_U.Text = MessageTranslator.TransMsg(3812);
            this.BtnAKubu_U.ToolTipText = MessageTranslator.TransMsg(30428);
            this.BtnAKubu_U.Visible = false;
            this.BtnAKubu_U.Click += new EventHandler(this.OnModeSelected);

            // checkModiMode
            this.checkModiMode._AllUpOnClosing = false;
            this.checkModiMode._Hint = MessageTranslator.TransMsg(43589);
            this.checkModiMode.ClickThrough = false;
            this.checkModiMode.Dock = DockStyle.None;
            this.checkModiMode.Items.AddRange(new ToolStripItem[] { this.alwaysShowCheck, this.TBtnHiki, this.TBtnMaeKout, this.TBtnGenr });
            this.checkModiMode.Location = new System.Drawing.Point(789, 2);
            this.checkModiMode.Name = "BarProc";
            this.checkModiMode.Size = new System.Drawing.Size(315, 25);
            this.checkModiMode.TabIndex = 25;
            this.checkModiMode.Text = "taBar1";

            // alwaysShowCheck
            this.alwaysShowCheck._WriteSelectedRows = true;
            this.alwaysShowCheck.CheckOnClick = true;
            this.alwaysShowCheck.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.alwaysShowCheck.ForeColor = System.Drawing.Color.MediumBlue;
            this.alwaysShowCheck.Image = (Image)resources.GetObject("TBtnHikiPnl.Image");
            this.alwaysShowCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.alwaysShowCheck.Name = "TBtnHikiPnl";
            this.alwaysShowCheck.Size = new System.Drawing.Size(96, 22);
            this.alwaysShowCheck.Text = MessageTranslator.TransMsg(46508);
            this.alwaysShowCheck.ToolTipText = MessageTranslator.TransMsg(46509);
            this.alwaysShowCheck.Visible = false;
            this.alwaysShowCheck.CheckedChanged += new EventHandler(this.OnAlwaysShowChanged);

            // TBtnHiki
            this.TBtnHiki._WriteSelectedRows = true;
            this.TBtnHiki.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.TBtnHiki.Image = (Image)resources.GetObject("TBtnHiki.Image");
            this.TBtnHiki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnHiki.Name = "TBtnHiki";
            this.TBtnHiki.Size = new System.Drawing.Size(59, 22);
            this.TBtnHiki.Text = MessageTranslator.TransMsg(37422);
            this.TBtnHiki.ToolTipText = MessageTranslator.TransMsg(37423);
            this.TBtnHiki.Visible = false;
            this.TBtnHiki.Click += new EventHandler(this.TBtnHikiClick);

            // TBtnMaeKout
            this.TBtnMaeKout._WriteSelectedRows = true;
            this.TBtnMaeKout.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.TBtnMaeKout.Image = (Image)resources.GetObject("TBtnMaeKout.Image");
            this.TBtnMaeKout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnMaeKout.Name = "TBtnMaeKout";
            this.TBtnMaeKout.Size = new System.Drawing.Size(47, 22);
            this.TBtnMaeKout.Text = MessageTranslator.TransMsg(3845);
            this.TBtnMaeKout.ToolTipText = MessageTranslator.TransMsg(6797);
            this.TBtnMaeKout.Visible = false;

            // TBtnGenr
            this.TBtnGenr._WriteSelectedRows = true;
            this.TBtnGenr.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.TBtnGenr.Image = (Image)resources.GetObject("TBtnGenr.Image");
            this.TBtnGenr.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnGenr.Name = "TBtnGenr";
            this.TBtnGenr.Size = new System.Drawing.Size(47, 22);
            this.TBtnGenr.Text = MessageTranslator.TransMsg(3800);
            this.TBtnGenr.ToolTipText = MessageTranslator.TransMsg(6785);
            this.TBtnGenr.Visible = false;

            // panelButtons
            this.panelButtons._AllUpOnClosing = false;
            this.panelButtons.ClickThrough = false;
            this.panelButtons.Dock = DockStyle.None;
            this.panelButtons.Items.AddRange(new ToolStripItem[] { this.BtnHatu, this.BtnSagyou, this.BtnGai, this.BtnShikyu });
            this.panelButtons.Location = new System.Drawing.Point(107, 27);
            this.panelButtons.Name = "BarSelect";
            this.panelButtons.Size = new System.Drawing.Size(152, 25);
            this.panelButtons.TabIndex = 10000;
            this.panelButtons.Text = "tBar1";

            // BtnHatu
            this.BtnHatu._WriteSelectedRows = true;
            this.BtnHatu.AccessibleName = "";
            this.BtnHatu.CheckOnClick = true;
            this.BtnHatu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnHatu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnHatu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHatu.Name = "BtnHatu";
            this.BtnHatu.Size = new System.Drawing.Size(35, 22);
            this.BtnHatu.Text = MessageTranslator.TransMsg(18562);
            this.BtnHatu.ToolTipText = MessageTranslator.TransMsg(45263);
            this.BtnHatu.Click += new EventHandler(this.OnAKubuButtonClick);

            // BtnSagyou
            this.BtnSagyou._WriteSelectedRows = true;
            this.BtnSagyou.AccessibleName = "";
            this.BtnSagyou.CheckOnClick = true;
            this.BtnSagyou.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnSagyou.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSagyou.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSagyou.Name = "BtnSagyou";
            this.BtnSagyou.Size = new System.Drawing.Size(35, 22);
            this.BtnSagyou.Text = MessageTranslator.TransMsg(18564);
            this.BtnSagyou.ToolTipText = MessageTranslator.TransMsg(45264);
            this.BtnSagyou.Click += new EventHandler(this.OnAKubuButtonClick);

            // BtnGai
            this.BtnGai._WriteSelectedRows = true;
            this.BtnGai.AccessibleName = "";
            this.BtnGai.CheckOnClick = true;
            this.BtnGai.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnGai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnGai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnGai.Name = "BtnGai";
            this.BtnGai.Size = new System.Drawing.Size(35, 22);
            this.BtnGai.Text = MessageTranslator.TransMsg(8588);
            this.BtnGai.ToolTipText = MessageTranslator.TransMsg(45265);
            this.BtnGai.Click += new EventHandler(this.OnAKubuButtonClick);

            // BtnShikyu
            this.BtnShikyu._WriteSelectedRows = true;
            this.BtnShikyu.AccessibleName = "";
            this.BtnShikyu.CheckOnClick = true;
            this.BtnShikyu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnShikyu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnShikyu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnShikyu.Name = "BtnShikyu";
            this.BtnShikyu.Size = new System.Drawing.Size(35, 22);
            this.BtnShikyu.Text = MessageTranslator.TransMsg(4991);
            this.BtnShikyu.ToolTipText = MessageTranslator.TransMsg(45266);
            this.BtnShikyu.Click += new EventHandler(this.OnAKubuButtonClick);

            // actionBar
            this.actionBar._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.actionBar._BtnDoText = MessageTranslator.TransMsg(27);
            this.actionBar._CanClose = true;
            this.actionBar._DPnlStyle = AppGlobals.DPnlStyle.UseCancelBtn;
            this.actionBar._HeaderText = MessageTranslator.TransMsg(44721);
            this.actionBar.BorderStyle = BorderStyle.FixedSingle;
            this.actionBar.Location = new System.Drawing.Point(115, 90);
            this.actionBar.MinimumSize = new System.Drawing.Size(100, 28);
            this.actionBar.Name = "DPnlKouteiMoto";
            this.actionBar.OriginalHeight = 0;
            this.actionBar.Size = new System.Drawing.Size(403, 200);
            this.actionBar.TabIndex = 47;
            this.actionBar.Visible = false;

            // AInpt
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1120, 599);
            this.Controls.Add((Control)this.actionBar);
            this.Controls.Add((Control)this.DblPanelHikiMoto);
            this.Controls.Add((Control)this.DblPanelKarisuu);
            this.Name = "AInpt";
            this.Text = "AInpt";
            this.Controls.SetChildIndex((Control)this.PnlShadow00, 0);
            this.Controls.SetChildIndex((Control)this.DPnlSort, 0);
            this.Controls.SetChildIndex((Control)this.SplitBase, 0);
            this.Controls.SetChildIndex((Control)this.DPnl10Key, 0);
            this.Controls.SetChildIndex((Control)this.DPnlCale, 0);
            this.Controls.SetChildIndex((Control)this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex((Control)this.BatchPanel, 0);
            this.Controls.SetChildIndex((Control)this.DockPanelCondition, 0);
            this.Controls.SetChildIndex((Control)this.PnlHeader, 0);
            this.Controls.SetChildIndex((Control)this.DPnlTrans, 0);
            this.Controls.SetChildIndex((Control)this.DblPanelKarisuu, 0);
            this.Controls.SetChildIndex((Control)this.DblPanelHikiMoto, 0);
            this.Controls.SetChildIndex((Control)this.actionBar, 0);
            this.Controls.SetChildIndex((Control)this.DPanelSQL, 0);
            ((ISupportInitialize)this.SourceBinding).EndInit();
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
            this.karisuuData.ResumeLayout(false);
            this.karisuuData.PerformLayout();
            this.tStrpKarisuu.ResumeLayout(false);
            this.tStrpKarisuu.PerformLayout();
            this.DblPanelKarisuu.ResumeLayout(false);
            this.DblPanelKarisuu.PerformLayout();
            this.leftPanel.ResumeLayout(false);
            this.detailPanel.ResumeLayout(false);
            this.detailPanel.PerformLayout();
            this.aKubuGroupPrimary.ResumeLayout(false);
            this.aKubuGroupPrimary.PerformLayout();
            this.aKubuGroupSecondary.ResumeLayout(false);
            this.aKubuGroupSecondary.PerformLayout();
            this.checkModiMode.ResumeLayout(false);
            this.checkModiMode.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
