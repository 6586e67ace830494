using AlneNix                  ;
namespace OrderEntry{
	partial class InfoForm 
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoForm));
			this.PnlLeftTv = new System.Windows.Forms.SplitContainer();
			this.TvE = new MacroTreeView();
			this.TvM = new MacroTreeView();
			this.BarTvE = new StatefulToolStrip();
			this.LblTvETitle = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnTvETenkai = new MacroButton(this.components);
			this.BtnTvEUe = new MacroButton(this.components);
			this.BtnTvEClose = new MacroButton(this.components);
			this.BarInfo = new StatefulToolStrip();
			this.BtnTree = new MacroButton(this.components);
			this.BtnHanei = new MacroButton(this.components);
			this.PnlTorikomi = new TransactionPanel();
			this.CBxNoPrts = new BindingCheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.BtnTorikomi = new MacroButton2();
			this.label23 = new System.Windows.Forms.Label();
			this.BtnZuCd2EPBM = new MacroButton2();
			this.label19 = new System.Windows.Forms.Label();
			this.BtnEPBMToZuCd = new MacroButton2();
			this.label21 = new System.Windows.Forms.Label();
			this.PnlTvE = new System.Windows.Forms.Panel();
			this.EditOyaZuban = new TTextBox();
			this.PnlTvM = new System.Windows.Forms.Panel();
			this.EditOyaCode = new TTextBox();
			this.BarTvM = new StatefulToolStrip();
			this.LblTvMTitle = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnTvMTenkai = new MacroButton(this.components);
			this.BtnTvMUe = new MacroButton(this.components);
			this.BtnTvMClose = new MacroButton(this.components);
			this.BarSentaku = new SingleButtonToolBar();
			this.BtnKZuban = new MacroButton(this.components);
			this.BtnCode = new MacroButton(this.components);
			this.BtnKCode = new MacroButton(this.components);
			this.BtnSiyou = new MacroButton(this.components);
			this.BtnDate = new MacroButton(this.components);
			this.BtnDelete = new MacroButton(this.components);
			this.BarReadInfo = new SingleButtonToolBar();
			this.BtnReadInfo = new MacroButton(this.components);
			this.EditFileNameInfo = new TToolStripTextBox();
			this.BtnFolderInfo = new MacroButton(this.components);
			this.BarReadTaihi = new SingleButtonToolBar();
			this.BtnReadTaihi = new MacroButton(this.components);
			this.EditFileNameTaihi = new TToolStripTextBox();
			this.BtnFolderTaihi = new MacroButton(this.components);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PnlLeftTv)).BeginInit();
			this.PnlLeftTv.Panel1.SuspendLayout();
			this.PnlLeftTv.Panel2.SuspendLayout();
			this.PnlLeftTv.SuspendLayout();
			this.BarTvE.SuspendLayout();
			this.BarInfo.SuspendLayout();
			this.PnlTorikomi.SuspendLayout();
			this.PnlTvE.SuspendLayout();
			this.PnlTvM.SuspendLayout();
			this.BarTvM.SuspendLayout();
			this.BarSentaku.SuspendLayout();
			this.BarReadInfo.SuspendLayout();
			this.BarReadTaihi.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// BasePnlLeft
			// 
			this.BasePnlLeft.Controls.Add(this.PnlLeftTv);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarReadTaihi);
			this.PnlHeader.Controls.Add(this.BarSentaku);
			this.PnlHeader.Controls.Add(this.BarInfo);
			this.PnlHeader.Controls.Add(this.BarReadInfo);
			this.PnlHeader.Size = new System.Drawing.Size(997, 38);
			this.PnlHeader.Controls.SetChildIndex(this.BarReadInfo, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarInfo, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarSentaku, 0);
			this.PnlHeader.Controls.SetChildIndex(this.BarReadTaihi, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Location = new System.Drawing.Point(831, 208);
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
			// PnlLeftTv
			// 
			this.PnlLeftTv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PnlLeftTv.Location = new System.Drawing.Point(0, 0);
			this.PnlLeftTv.Name = "PnlLeftTv";
			// 
			// PnlLeftTv.Panel1
			// 
			this.PnlLeftTv.Panel1.Controls.Add(this.TvE);
			// 
			// PnlLeftTv.Panel2
			// 
			this.PnlLeftTv.Panel2.Controls.Add(this.TvM);
			this.PnlLeftTv.Size = new System.Drawing.Size(66, 232);
			this.PnlLeftTv.SplitterDistance = 31;
			this.PnlLeftTv.TabIndex = 0;
			this.PnlLeftTv.SizeChanged += new System.EventHandler(this.PnlLeftTv_SizeChanged);
			// 
			// TvE
			// 
			this.TvE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TvE.Location = new System.Drawing.Point(0, 0);
			this.TvE.Name = "TvE";
			this.TvE.Size = new System.Drawing.Size(31, 232);
			this.TvE.TabIndex = 0;
			this.TvE.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.O_AfterSelectTvE);
			// 
			// TvM
			// 
			this.TvM.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TvM.Location = new System.Drawing.Point(0, 0);
			this.TvM.Name = "TvM";
			this.TvM.Size = new System.Drawing.Size(31, 232);
			this.TvM.TabIndex = 0;
			this.TvM.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.O_AfterSelectTvE);
			// 
			// BarTvE
			// 
			this.BarTvE._AllUpOnClosing = false;
			this.BarTvE.ClickThrough = false;
			this.BarTvE.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.BarTvE.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LblTvETitle,
            this.toolStripSeparator1,
            this.BtnTvETenkai,
            this.BtnTvEUe,
            this.BtnTvEClose});
			this.BarTvE.Location = new System.Drawing.Point(0, 0);
			this.BarTvE.Name = "BarTvE";
			this.BarTvE.Size = new System.Drawing.Size(213, 25);
			this.BarTvE.TabIndex = 43;
			this.BarTvE.Text = "tBar2";
			// 
			// LblTvETitle
			// 
			this.LblTvETitle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.LblTvETitle.Name = "LblTvETitle";
			this.LblTvETitle.Size = new System.Drawing.Size(57, 22);
			this.LblTvETitle.Text = AlneNix.MessageTranslator.TransMsg(18026);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnTvETenkai
			// 
			this.BtnTvETenkai._WriteSelectedRows = true;
			this.BtnTvETenkai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTvETenkai.Image = ((System.Drawing.Image)(resources.GetObject("BtnTvETenkai.Image")));
			this.BtnTvETenkai.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTvETenkai.Name = "BtnTvETenkai";
			this.BtnTvETenkai.Size = new System.Drawing.Size(35, 22);
			this.BtnTvETenkai.Text = AlneNix.MessageTranslator.TransMsg(4900);
			this.BtnTvETenkai.Click += new System.EventHandler(this.O_BtnTvTenkai_ClickO);
			// 
			// BtnTvEUe
			// 
			this.BtnTvEUe._WriteSelectedRows = true;
			this.BtnTvEUe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTvEUe.Image = ((System.Drawing.Image)(resources.GetObject("BtnTvEUe.Image")));
			this.BtnTvEUe.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTvEUe.Name = "BtnTvEUe";
			this.BtnTvEUe.Size = new System.Drawing.Size(33, 22);
			this.BtnTvEUe.Text = AlneNix.MessageTranslator.TransMsg(4711);
			this.BtnTvEUe.Click += new System.EventHandler(this.O_BtnTvUp_Click);
			// 
			// BtnTvEClose
			// 
			this.BtnTvEClose._WriteSelectedRows = true;
			this.BtnTvEClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTvEClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnTvEClose.Image")));
			this.BtnTvEClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTvEClose.Name = "BtnTvEClose";
			this.BtnTvEClose.Size = new System.Drawing.Size(41, 22);
			this.BtnTvEClose.Text = AlneNix.MessageTranslator.TransMsg(3859);
			this.BtnTvEClose.ToolTipText = AlneNix.MessageTranslator.TransMsg(34086);
			this.BtnTvEClose.Click += new System.EventHandler(this.O_BtnTvTenkaiTojiru_Click);
			// 
			// BarInfo
			// 
			this.BarInfo._AllUpOnClosing = false;
			this.BarInfo.ClickThrough = false;
			this.BarInfo.Dock = System.Windows.Forms.DockStyle.None;
			this.BarInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnTree,
            this.BtnHanei});
			this.BarInfo.Location = new System.Drawing.Point(637, 2);
			this.BarInfo.Name = "BarInfo";
			this.BarInfo.Size = new System.Drawing.Size(70, 25);
			this.BarInfo.TabIndex = 21;
			this.BarInfo.Text = "tBar1";
			// 
			// BtnTree
			// 
			this.BtnTree._WriteSelectedRows = true;
			this.BtnTree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnTree.Image = ((System.Drawing.Image)(resources.GetObject("BtnTree.Image")));
			this.BtnTree.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTree.Name = "BtnTree";
			this.BtnTree.Size = new System.Drawing.Size(23, 22);
			this.BtnTree.Text = AlneNix.MessageTranslator.TransMsg(34458);
			this.BtnTree.Click += new System.EventHandler(this.FrmFirstRead);
			// 
			// BtnHanei
			// 
			this.BtnHanei._WriteSelectedRows = true;
			this.BtnHanei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnHanei.ForeColor = System.Drawing.Color.Maroon;
			this.BtnHanei.Image = ((System.Drawing.Image)(resources.GetObject("BtnHanei.Image")));
			this.BtnHanei.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnHanei.Name = "BtnHanei";
			this.BtnHanei.Size = new System.Drawing.Size(35, 22);
			this.BtnHanei.Text = AlneNix.MessageTranslator.TransMsg(7098);
			this.BtnHanei.Click += new System.EventHandler(this.BtnHanei_Click);
			// 
			// PnlTorikomi
			// 
			this.PnlTorikomi._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
			this.PnlTorikomi._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
			this.PnlTorikomi._CanClose = true;
			this.PnlTorikomi._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
			this.PnlTorikomi._HeaderText = AlneNix.MessageTranslator.TransMsg(34087);
			this.PnlTorikomi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PnlTorikomi.Controls.Add(this.CBxNoPrts);
			this.PnlTorikomi.Controls.Add(this.label2);
			this.PnlTorikomi.Controls.Add(this.BtnTorikomi);
			this.PnlTorikomi.Controls.Add(this.label23);
			this.PnlTorikomi.Controls.Add(this.BtnZuCd2EPBM);
			this.PnlTorikomi.Controls.Add(this.label19);
			this.PnlTorikomi.Controls.Add(this.BtnEPBMToZuCd);
			this.PnlTorikomi.Controls.Add(this.label21);
			this.PnlTorikomi.Location = new System.Drawing.Point(613, 446);
			this.PnlTorikomi.MinimumSize = new System.Drawing.Size(100, 28);
			this.PnlTorikomi.Name = "PnlTorikomi";
			this.PnlTorikomi.OriginalHeight = 0;
			this.PnlTorikomi.Size = new System.Drawing.Size(415, 208);
			this.PnlTorikomi.TabIndex = 46;
			this.PnlTorikomi.Visible = false;
			// 
			// CBxNoPrts
			// 
			this.CBxNoPrts._PropertyName = "";
			this.CBxNoPrts._Text = AlneNix.MessageTranslator.TransMsg(42906);
			this.CBxNoPrts._UseSSBinding = false;
			this.CBxNoPrts.AutoSize = true;
			this.CBxNoPrts.Location = new System.Drawing.Point(98, 86);
			this.CBxNoPrts.Name = "CBxNoPrts";
			this.CBxNoPrts.Size = new System.Drawing.Size(146, 16);
			this.CBxNoPrts.TabIndex = 34;
			this.CBxNoPrts.Text = AlneNix.MessageTranslator.TransMsg(42906);
			this.Hint00.SetToolTip(this.CBxNoPrts, AlneNix.MessageTranslator.TransMsg(42907));
			this.CBxNoPrts.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(96, 67);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(279, 12);
			this.label2.TabIndex = 33;
			this.label2.Text = AlneNix.MessageTranslator.TransMsg(42908);
			// 
			// BtnTorikomi
			// 
			this.BtnTorikomi.ForeColor = System.Drawing.Color.Maroon;
			this.BtnTorikomi.Location = new System.Drawing.Point(28, 48);
			this.BtnTorikomi.Name = "BtnTorikomi";
			this.BtnTorikomi.Size = new System.Drawing.Size(51, 23);
			this.BtnTorikomi.TabIndex = 31;
			this.BtnTorikomi.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnTorikomi.UseVisualStyleBackColor = true;
			this.BtnTorikomi.Click += new System.EventHandler(this.BtnTorikomi_Click);
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(96, 48);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(87, 12);
			this.label23.TabIndex = 32;
			this.label23.Text = AlneNix.MessageTranslator.TransMsg(19529);
			// 
			// BtnZuCd2EPBM
			// 
			this.BtnZuCd2EPBM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BtnZuCd2EPBM.Location = new System.Drawing.Point(28, 123);
			this.BtnZuCd2EPBM.Name = "BtnZuCd2EPBM";
			this.BtnZuCd2EPBM.Size = new System.Drawing.Size(51, 23);
			this.BtnZuCd2EPBM.TabIndex = 29;
			this.BtnZuCd2EPBM.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnZuCd2EPBM.UseVisualStyleBackColor = true;
			this.BtnZuCd2EPBM.Click += new System.EventHandler(this.BtnZuCd2EPBM_Click);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(96, 123);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(281, 12);
			this.label19.TabIndex = 30;
			this.label19.Text = AlneNix.MessageTranslator.TransMsg(34088);
			// 
			// BtnEPBMToZuCd
			// 
			this.BtnEPBMToZuCd.Location = new System.Drawing.Point(28, 155);
			this.BtnEPBMToZuCd.Name = "BtnEPBMToZuCd";
			this.BtnEPBMToZuCd.Size = new System.Drawing.Size(51, 23);
			this.BtnEPBMToZuCd.TabIndex = 27;
			this.BtnEPBMToZuCd.Text = AlneNix.MessageTranslator.TransMsg(3988);
			this.BtnEPBMToZuCd.UseVisualStyleBackColor = true;
			this.BtnEPBMToZuCd.Click += new System.EventHandler(this.BtnEPBMToZuCd_Click);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(96, 155);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(187, 12);
			this.label21.TabIndex = 28;
			this.label21.Text = AlneNix.MessageTranslator.TransMsg(18187);
			// 
			// PnlTvE
			// 
			this.PnlTvE.Controls.Add(this.EditOyaZuban);
			this.PnlTvE.Controls.Add(this.BarTvE);
			this.PnlTvE.Location = new System.Drawing.Point(12, 268);
			this.PnlTvE.Name = "PnlTvE";
			this.PnlTvE.Size = new System.Drawing.Size(213, 49);
			this.PnlTvE.TabIndex = 47;
			// 
			// EditOyaZuban
			// 
			this.EditOyaZuban.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EditOyaZuban.Location = new System.Drawing.Point(0, 25);
			this.EditOyaZuban.Name = "EditOyaZuban";
			this.EditOyaZuban.Size = new System.Drawing.Size(213, 19);
			this.EditOyaZuban.TabIndex = 49;
			// 
			// PnlTvM
			// 
			this.PnlTvM.Controls.Add(this.EditOyaCode);
			this.PnlTvM.Controls.Add(this.BarTvM);
			this.PnlTvM.Location = new System.Drawing.Point(231, 268);
			this.PnlTvM.Name = "PnlTvM";
			this.PnlTvM.Size = new System.Drawing.Size(240, 52);
			this.PnlTvM.TabIndex = 48;
			// 
			// EditOyaCode
			// 
			this.EditOyaCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EditOyaCode.Location = new System.Drawing.Point(0, 25);
			this.EditOyaCode.Name = "EditOyaCode";
			this.EditOyaCode.Size = new System.Drawing.Size(240, 19);
			this.EditOyaCode.TabIndex = 51;
			// 
			// BarTvM
			// 
			this.BarTvM._AllUpOnClosing = false;
			this.BarTvM.ClickThrough = false;
			this.BarTvM.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.BarTvM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LblTvMTitle,
            this.toolStripSeparator2,
            this.BtnTvMTenkai,
            this.BtnTvMUe,
            this.BtnTvMClose});
			this.BarTvM.Location = new System.Drawing.Point(0, 0);
			this.BarTvM.Name = "BarTvM";
			this.BarTvM.Size = new System.Drawing.Size(240, 25);
			this.BarTvM.TabIndex = 49;
			this.BarTvM.Text = "tBar2";
			// 
			// LblTvMTitle
			// 
			this.LblTvMTitle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.LblTvMTitle.Name = "LblTvMTitle";
			this.LblTvMTitle.Size = new System.Drawing.Size(70, 22);
			this.LblTvMTitle.Text = AlneNix.MessageTranslator.TransMsg(34089);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnTvMTenkai
			// 
			this.BtnTvMTenkai._WriteSelectedRows = true;
			this.BtnTvMTenkai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTvMTenkai.Image = ((System.Drawing.Image)(resources.GetObject("BtnTvMTenkai.Image")));
			this.BtnTvMTenkai.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTvMTenkai.Name = "BtnTvMTenkai";
			this.BtnTvMTenkai.Size = new System.Drawing.Size(35, 22);
			this.BtnTvMTenkai.Text = AlneNix.MessageTranslator.TransMsg(4900);
			this.BtnTvMTenkai.Click += new System.EventHandler(this.O_BtnTvTenkai_ClickO);
			// 
			// BtnTvMUe
			// 
			this.BtnTvMUe._WriteSelectedRows = true;
			this.BtnTvMUe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTvMUe.Image = ((System.Drawing.Image)(resources.GetObject("BtnTvMUe.Image")));
			this.BtnTvMUe.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTvMUe.Name = "BtnTvMUe";
			this.BtnTvMUe.Size = new System.Drawing.Size(33, 22);
			this.BtnTvMUe.Text = AlneNix.MessageTranslator.TransMsg(4711);
			this.BtnTvMUe.Click += new System.EventHandler(this.O_BtnTvUp_Click);
			// 
			// BtnTvMClose
			// 
			this.BtnTvMClose._WriteSelectedRows = true;
			this.BtnTvMClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnTvMClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnTvMClose.Image")));
			this.BtnTvMClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnTvMClose.Name = "BtnTvMClose";
			this.BtnTvMClose.Size = new System.Drawing.Size(41, 22);
			this.BtnTvMClose.Text = AlneNix.MessageTranslator.TransMsg(3859);
			this.BtnTvMClose.ToolTipText = AlneNix.MessageTranslator.TransMsg(34086);
			this.BtnTvMClose.Click += new System.EventHandler(this.O_BtnTvTenkaiTojiru_Click);
			// 
			// BarSentaku
			// 
			this.BarSentaku._AllUpOnClosing = false;
			this.BarSentaku._Hint = "";
			this.BarSentaku.ClickThrough = false;
			this.BarSentaku.Dock = System.Windows.Forms.DockStyle.None;
			this.BarSentaku.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnKZuban,
            this.BtnCode,
            this.BtnKCode,
            this.BtnSiyou,
            this.BtnDate,
            this.BtnDelete});
			this.BarSentaku.Location = new System.Drawing.Point(575, 0);
			this.BarSentaku.Name = "BarSentaku";
			this.BarSentaku.Size = new System.Drawing.Size(35, 25);
			this.BarSentaku.TabIndex = 20;
			this.BarSentaku.Text = "taBar1";
			// 
			// BtnKZuban
			// 
			this.BtnKZuban._WriteSelectedRows = true;
			this.BtnKZuban.CheckOnClick = true;
			this.BtnKZuban.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKZuban.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKZuban.Image = ((System.Drawing.Image)(resources.GetObject("BtnKZuban.Image")));
			this.BtnKZuban.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKZuban.Name = "BtnKZuban";
			this.BtnKZuban.Size = new System.Drawing.Size(47, 22);
			this.BtnKZuban.Text = AlneNix.MessageTranslator.TransMsg(18051);
			this.BtnKZuban.ToolTipText = AlneNix.MessageTranslator.TransMsg(34090);
			this.BtnKZuban.Visible = false;
			// 
			// BtnCode
			// 
			this.BtnCode._WriteSelectedRows = true;
			this.BtnCode.CheckOnClick = true;
			this.BtnCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnCode.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnCode.Image = ((System.Drawing.Image)(resources.GetObject("BtnCode.Image")));
			this.BtnCode.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnCode.Name = "BtnCode";
			this.BtnCode.Size = new System.Drawing.Size(49, 22);
			this.BtnCode.Text = AlneNix.MessageTranslator.TransMsg(4768);
			this.BtnCode.ToolTipText = AlneNix.MessageTranslator.TransMsg(41916);
			this.BtnCode.Visible = false;
			// 
			// BtnKCode
			// 
			this.BtnKCode._WriteSelectedRows = true;
			this.BtnKCode.CheckOnClick = true;
			this.BtnKCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKCode.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnKCode.Image = ((System.Drawing.Image)(resources.GetObject("BtnKCode.Image")));
			this.BtnKCode.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnKCode.Name = "BtnKCode";
			this.BtnKCode.Size = new System.Drawing.Size(49, 22);
			this.BtnKCode.Text = AlneNix.MessageTranslator.TransMsg(4769);
			this.BtnKCode.ToolTipText = AlneNix.MessageTranslator.TransMsg(34091);
			this.BtnKCode.Visible = false;
			// 
			// BtnSiyou
			// 
			this.BtnSiyou._WriteSelectedRows = true;
			this.BtnSiyou.CheckOnClick = true;
			this.BtnSiyou.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnSiyou.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnSiyou.Image = ((System.Drawing.Image)(resources.GetObject("BtnSiyou.Image")));
			this.BtnSiyou.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnSiyou.Name = "BtnSiyou";
			this.BtnSiyou.Size = new System.Drawing.Size(47, 22);
			this.BtnSiyou.Text = AlneNix.MessageTranslator.TransMsg(1809);
			this.BtnSiyou.ToolTipText = AlneNix.MessageTranslator.TransMsg(34092);
			this.BtnSiyou.Visible = false;
			// 
			// BtnDate
			// 
			this.BtnDate._WriteSelectedRows = true;
			this.BtnDate.CheckOnClick = true;
			this.BtnDate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnDate.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnDate.Image = ((System.Drawing.Image)(resources.GetObject("BtnDate.Image")));
			this.BtnDate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnDate.Name = "BtnDate";
			this.BtnDate.Size = new System.Drawing.Size(41, 22);
			this.BtnDate.Text = AlneNix.MessageTranslator.TransMsg(18282);
			this.BtnDate.ToolTipText = AlneNix.MessageTranslator.TransMsg(34093);
			this.BtnDate.Visible = false;
			// 
			// BtnDelete
			// 
			this.BtnDelete._WriteSelectedRows = true;
			this.BtnDelete.CheckOnClick = true;
			this.BtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnDelete.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnDelete.Image = ((System.Drawing.Image)(resources.GetObject("BtnDelete.Image")));
			this.BtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnDelete.Name = "BtnDelete";
			this.BtnDelete.Size = new System.Drawing.Size(35, 22);
			this.BtnDelete.Text = AlneNix.MessageTranslator.TransMsg(623);
			this.BtnDelete.ToolTipText = AlneNix.MessageTranslator.TransMsg(34094);
			this.BtnDelete.Visible = false;
			// 
			// BarReadInfo
			// 
			this.BarReadInfo._AllUpOnClosing = false;
			this.BarReadInfo._Hint = "";
			this.BarReadInfo.ClickThrough = false;
			this.BarReadInfo.Dock = System.Windows.Forms.DockStyle.None;
			this.BarReadInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnReadInfo,
            this.EditFileNameInfo,
            this.BtnFolderInfo});
			this.BarReadInfo.Location = new System.Drawing.Point(751, 9);
			this.BarReadInfo.Name = "BarReadInfo";
			this.BarReadInfo.Size = new System.Drawing.Size(35, 25);
			this.BarReadInfo.TabIndex = 22;
			this.BarReadInfo.Text = "tBar1";
			// 
			// BtnReadInfo
			// 
			this.BtnReadInfo._WriteSelectedRows = true;
			this.BtnReadInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnReadInfo.ForeColor = System.Drawing.Color.Maroon;
			this.BtnReadInfo.Image = ((System.Drawing.Image)(resources.GetObject("BtnReadInfo.Image")));
			this.BtnReadInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnReadInfo.Name = "BtnReadInfo";
			this.BtnReadInfo.Size = new System.Drawing.Size(46, 22);
			this.BtnReadInfo.Text = AlneNix.MessageTranslator.TransMsg(26199);
			this.BtnReadInfo.Visible = false;
			this.BtnReadInfo.Click += new System.EventHandler(this.BtnReadInfo_Click);
			// 
			// EditFileNameInfo
			// 
			this.EditFileNameInfo.Name = "EditFileNameInfo";
			this.EditFileNameInfo.Size = new System.Drawing.Size(200, 25);
			this.EditFileNameInfo.Visible = false;
			this.EditFileNameInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditFileNameInfo_KeyDown);
			// 
			// BtnFolderInfo
			// 
			this.BtnFolderInfo._WriteSelectedRows = true;
			this.BtnFolderInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnFolderInfo.Image = ((System.Drawing.Image)(resources.GetObject("BtnFolderInfo.Image")));
			this.BtnFolderInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnFolderInfo.Name = "BtnFolderInfo";
			this.BtnFolderInfo.Size = new System.Drawing.Size(23, 22);
			this.BtnFolderInfo.Text = "toolStripButton1";
			this.BtnFolderInfo.Visible = false;
			this.BtnFolderInfo.Click += new System.EventHandler(this.BtnFolderInfo_Click);
			// 
			// BarReadTaihi
			// 
			this.BarReadTaihi._AllUpOnClosing = false;
			this.BarReadTaihi._Hint = "";
			this.BarReadTaihi.ClickThrough = false;
			this.BarReadTaihi.Dock = System.Windows.Forms.DockStyle.None;
			this.BarReadTaihi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnReadTaihi,
            this.EditFileNameTaihi,
            this.BtnFolderTaihi});
			this.BarReadTaihi.Location = new System.Drawing.Point(792, 2);
			this.BarReadTaihi.Name = "BarReadTaihi";
			this.BarReadTaihi.Size = new System.Drawing.Size(35, 25);
			this.BarReadTaihi.TabIndex = 23;
			this.BarReadTaihi.Text = "tBar1";
			// 
			// BtnReadTaihi
			// 
			this.BtnReadTaihi._WriteSelectedRows = true;
			this.BtnReadTaihi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnReadTaihi.ForeColor = System.Drawing.Color.Maroon;
			this.BtnReadTaihi.Image = ((System.Drawing.Image)(resources.GetObject("BtnReadTaihi.Image")));
			this.BtnReadTaihi.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnReadTaihi.Name = "BtnReadTaihi";
			this.BtnReadTaihi.Size = new System.Drawing.Size(46, 22);
			this.BtnReadTaihi.Text = AlneNix.MessageTranslator.TransMsg(26199);
			this.BtnReadTaihi.Visible = false;
			this.BtnReadTaihi.Click += new System.EventHandler(this.BtnReadTaihi_Click);
			// 
			// EditFileNameTaihi
			// 
			this.EditFileNameTaihi.Name = "EditFileNameTaihi";
			this.EditFileNameTaihi.Size = new System.Drawing.Size(200, 25);
			this.EditFileNameTaihi.Visible = false;
			this.EditFileNameTaihi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditFileNameTaihi_KeyDown);
			// 
			// BtnFolderTaihi
			// 
			this.BtnFolderTaihi._WriteSelectedRows = true;
			this.BtnFolderTaihi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnFolderTaihi.Image = ((System.Drawing.Image)(resources.GetObject("BtnFolderTaihi.Image")));
			this.BtnFolderTaihi.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnFolderTaihi.Name = "BtnFolderTaihi";
			this.BtnFolderTaihi.Size = new System.Drawing.Size(23, 22);
			this.BtnFolderTaihi.Text = "toolStripButton1";
			this.BtnFolderTaihi.Visible = false;
			this.BtnFolderTaihi.Click += new System.EventHandler(this.BtnFolderTaihi_Click);
			// 
			// MInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(997, 599);
			this.Controls.Add(this.PnlTvM);
			this.Controls.Add(this.PnlTvE);
			this.Controls.Add(this.PnlTorikomi);
			this.Name = "MInfo";
			this.Text = "MInfo";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosingSave);
			this.Controls.SetChildIndex(this.PnlShadow00, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.PnlTorikomi, 0);
			this.Controls.SetChildIndex(this.PnlTvE, 0);
			this.Controls.SetChildIndex(this.PnlTvM, 0);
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
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.DPnlCale.ResumeLayout(false);
			this.DPnlCale.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			this.PnlLeftTv.Panel1.ResumeLayout(false);
			this.PnlLeftTv.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PnlLeftTv)).EndInit();
			this.PnlLeftTv.ResumeLayout(false);
			this.BarTvE.ResumeLayout(false);
			this.BarTvE.PerformLayout();
			this.BarInfo.ResumeLayout(false);
			this.BarInfo.PerformLayout();
			this.PnlTorikomi.ResumeLayout(false);
			this.PnlTorikomi.PerformLayout();
			this.PnlTvE.ResumeLayout(false);
			this.PnlTvE.PerformLayout();
			this.PnlTvM.ResumeLayout(false);
			this.PnlTvM.PerformLayout();
			this.BarTvM.ResumeLayout(false);
			this.BarTvM.PerformLayout();
			this.BarSentaku.ResumeLayout(false);
			this.BarSentaku.PerformLayout();
			this.BarReadInfo.ResumeLayout(false);
			this.BarReadInfo.PerformLayout();
			this.BarReadTaihi.ResumeLayout(false);
			this.BarReadTaihi.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.SplitContainer PnlLeftTv;
		private MacroTreeView TvE;
		private MacroTreeView TvM;
		private StatefulToolStrip BarTvE;
		private MacroButton BtnTvETenkai;
		private MacroButton BtnTvEUe;
		private MacroButton BtnTvEClose;
		private StatefulToolStrip BarInfo;
		private MacroButton BtnTree;
		private MacroButton BtnHanei;
		private TransactionPanel PnlTorikomi;
		private System.Windows.Forms.Label label23;
		private MacroButton2 BtnTorikomi;
		private System.Windows.Forms.Label label19;
		private MacroButton2 BtnZuCd2EPBM;
		private System.Windows.Forms.Label label21;
		private MacroButton2 BtnEPBMToZuCd;
		private System.Windows.Forms.Panel PnlTvE;
		private TTextBox EditOyaZuban;
		private System.Windows.Forms.Panel PnlTvM;
		private System.Windows.Forms.ToolStripLabel LblTvETitle;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public StatefulToolStrip BarTvM;
		private System.Windows.Forms.ToolStripLabel LblTvMTitle;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private MacroButton BtnTvMTenkai;
		private MacroButton BtnTvMUe;
		private MacroButton BtnTvMClose;
		private TTextBox EditOyaCode;
		private SingleButtonToolBar BarSentaku;
		private MacroButton BtnKZuban;
		private MacroButton BtnKCode;
		private MacroButton BtnSiyou;
		private MacroButton BtnDate;
		private MacroButton BtnDelete;
		private SingleButtonToolBar BarReadInfo;
		private MacroButton BtnReadInfo;
		private TToolStripTextBox EditFileNameInfo;
		private MacroButton BtnFolderInfo;
		private SingleButtonToolBar BarReadTaihi;
		private MacroButton BtnReadTaihi;
		private TToolStripTextBox EditFileNameTaihi;
		private MacroButton BtnFolderTaihi;
		private MacroButton BtnCode;
		private System.Windows.Forms.Label label2;
		public BindingCheckBox CBxNoPrts;
	}
}
