using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.Common;
using System.Data.OracleClient;
using System.Collections.Generic;

namespace OrderEntry
{
    public partial class DeliveryForm2 : DataEntryForm
    {
		/// <summary>
		/// Designer layout; layout is suspended first so controls resize only once, at the end.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle cc = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle cd = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager ce = new System.ComponentModel.ComponentResourceManager(typeof(DeliveryForm2));
			mainTab = new System.Windows.Forms.TabPage();
			kekkaGrid = new EnhancedGrid();
			tabBar = new StatefulToolStrip();
			mainButton = new MacroButton(components);
			allCheckBox = new MacroButton(components);
			printButton = new MacroButton(components);
			otherCheckButton = new MacroButton(components);
			delvTab = new System.Windows.Forms.TabPage();
			delvGrid = new EnhancedGrid();
			BarSKubu = new StatefulToolStrip();
			OyaButton = new MacroButton(components);
			BtnKu0 = new MacroButton(components);
			BtnKu3 = new MacroButton(components);
			BtnKu6 = new MacroButton(components);
			BtnKuT = new MacroButton(components);
			BtnKuR = new MacroButton(components);
			BtnKu9 = new MacroButton(components);
			BtnToday = new MacroButton(components);
			slctDelv = new SingleButtonToolBar();
			EditFieldDelv = new TToolStripTextBox();
			EditValDelv = new ValueEditBox();
			ComboOpeDelv = new TToolStripComboBox();
			BtnDoDelv = new MacroButton(components);
			nvDelv = new System.Windows.Forms.BindingNavigator(components);
			nvCount = new System.Windows.Forms.ToolStripLabel();
			delvViewButton = new MacroButton(components);
			nvFirst = new MacroButton(components);
			nvPrev = new MacroButton(components);
			nvSeparator = new System.Windows.Forms.ToolStripSeparator();
			nvPosition = new System.Windows.Forms.ToolStripLabel();
			nvSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			nvNext = new MacroButton(components);
			nvLast = new MacroButton(components);
			nvSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			kekkaNavigator = new System.Windows.Forms.BindingNavigator(components);
			nvCountKK = new System.Windows.Forms.ToolStripLabel();
			kekkaViewButton = new MacroButton(components);
			nvFirstKK = new MacroButton(components);
			nvPrevKK = new MacroButton(components);
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			nvPositionKK = new System.Windows.Forms.ToolStripLabel();
			toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			kekkaNext = new MacroButton(components);
			nvLastKK = new MacroButton(components);
			toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			kekkaSelector = new SingleButtonToolBar();
			EditFieldKekka = new TToolStripTextBox();
			EditValKekka = new ValueEditBox();
			ComboOpeKekka = new TToolStripComboBox();
			BtnDoKekka = new MacroButton(components);
			skubuBar = new StatefulToolStrip();
			BtnMakeRece = new MacroButton(components);
			BtnMakeSlip = new MacroButton(components);
			tabBarSub = new StatefulToolStrip();
			userCombo = new TToolStripComboBox();
			((System.ComponentModel.ISupportInitialize)(SourceBinding)).BeginInit();
			DPanelSQL.SuspendLayout();
			PnlHeader.SuspendLayout();
			TabCntMain.SuspendLayout();
			TabMain.SuspendLayout();
			TabSub.SuspendLayout();
			DPnlTrans.SuspendLayout();
			BatchPanel.SuspendLayout();
			DPnlCale.SuspendLayout();
			SplitBase.SuspendLayout();
			DPnlSort.SuspendLayout();
			plSort.SuspendLayout();
			mainTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(kekkaGrid)).BeginInit();
			tabBar.SuspendLayout();
			delvTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(delvGrid)).BeginInit();
			BarSKubu.SuspendLayout();
			slctDelv.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(nvDelv)).BeginInit();
			nvDelv.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(kekkaNavigator)).BeginInit();
			kekkaNavigator.SuspendLayout();
			kekkaSelector.SuspendLayout();
			skubuBar.SuspendLayout();
			tabBarSub.SuspendLayout();
			SuspendLayout();
			// 
			// DPanelSQL
			// 
			DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
			// 
			// PnlHeader
			// 
			PnlHeader.Controls.Add(tabBarSub);
			PnlHeader.Controls.Add(BarSKubu);
			PnlHeader.Controls.Add(skubuBar);
			PnlHeader.Controls.Add(tabBar);
			PnlHeader.Size = new System.Drawing.Size(1200, 38);
			PnlHeader.Controls.SetChildIndex(tabBar, 0);
			PnlHeader.Controls.SetChildIndex(skubuBar, 0);
			PnlHeader.Controls.SetChildIndex(BarSKubu, 0);
			PnlHeader.Controls.SetChildIndex(tabBarSub, 0);
			// 
			// TabCntMain
			// 
			TabCntMain.Controls.Add(mainTab);
			TabCntMain.Controls.Add(delvTab);
			TabCntMain.Controls.SetChildIndex(delvTab, 0);
			TabCntMain.Controls.SetChildIndex(mainTab, 0);
			TabCntMain.Controls.SetChildIndex(TabSub, 0);
			TabCntMain.Controls.SetChildIndex(TabMain, 0);
			// 
			// DPnlTrans
			// 
			DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
			DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			BatchPanel.Controls.SetChildIndex(CBxDelete, 0);
			BatchPanel.Controls.SetChildIndex(ECValue, 0);
			BatchPanel.Controls.SetChildIndex(BtnDoHenkan00, 0);
			BatchPanel.Controls.SetChildIndex(EditKoumoku00, 0);
			// 
			// DPnlCale
			// 
			DPnlCale.Controls.SetChildIndex(Calendar, 0);
			// 
			// DPnlSort
			// 
			DPnlSort.Controls.SetChildIndex(plSort, 0);
			// 
			// mainTab
			// 
			mainTab.Controls.Add(kekkaGrid);
			mainTab.Location = new System.Drawing.Point(4, 22);
			mainTab.Name = "TabKekka";
			mainTab.Padding = new System.Windows.Forms.Padding(3);
			mainTab.Size = new System.Drawing.Size(156, 104);
			mainTab.TabIndex = 2;
			mainTab.Text = AlneNix.MessageTranslator.TransMsg(43261);
			mainTab.UseVisualStyleBackColor = true;
			// 
			// kekkaGrid
			// 
			kekkaGrid.AllowUserToAddRows = false;
			kekkaGrid.AllowUserToOrderColumns = true;
			kekkaGrid.AllowUserToResizeRows = false;
			cc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
			kekkaGrid.AlternatingRowsDefaultCellStyle = cc;
			kekkaGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			kekkaGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			kekkaGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			kekkaGrid.EnableHeadersVisualStyles = false;
			kekkaGrid.Location = new System.Drawing.Point(3, 3);
			kekkaGrid.MultiSelect = false;
			kekkaGrid.Name = "GridKekka";
			kekkaGrid.ReadOnly = true;
			kekkaGrid.RowHeadersWidth = 21;
			kekkaGrid.RowTemplate.Height = 21;
			kekkaGrid.Size = new System.Drawing.Size(150, 98);
			kekkaGrid.TabIndex = 43;
			kekkaGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnKekkaCellEnter);
			// 
			// tabBar
			// 
			tabBar._AllUpOnClosing = false;
			tabBar.ClickThrough = false;
			tabBar.Dock = System.Windows.Forms.DockStyle.None;
			tabBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mainButton, allCheckBox, printButton, otherCheckButton });
			tabBar.Location = new System.Drawing.Point(372, 2);
			tabBar.Name = "tBar1";
			tabBar.Size = new System.Drawing.Size(152, 25);
			tabBar.TabIndex = 20;
			tabBar.Text = "tBar1";
			// 
			// mainButton
			// 
			mainButton._WriteSelectedRows = true;
			mainButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			mainButton.ForeColor = System.Drawing.Color.Maroon;
			mainButton.Image = ((System.Drawing.Image)(ce.GetObject("BtnCalc.Image")));
			mainButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			mainButton.Name = "BtnCalc";
			mainButton.Size = new System.Drawing.Size(35, 22);
			mainButton.Text = AlneNix.MessageTranslator.TransMsg(4931);
			mainButton.Click += new System.EventHandler(this.SaveDelivery);
			// 
			// allCheckBox
			// 
			allCheckBox._WriteSelectedRows = true;
			allCheckBox.Checked = true;
			allCheckBox.CheckOnClick = true;
			allCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			allCheckBox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			allCheckBox.Image = ((System.Drawing.Image)(ce.GetObject("BtnSyuuyaku.Image")));
			allCheckBox.ImageTransparentColor = System.Drawing.Color.Magenta;
			allCheckBox.Name = "BtnSyuuyaku";
			allCheckBox.Size = new System.Drawing.Size(35, 22);
			allCheckBox.Text = AlneNix.MessageTranslator.TransMsg(42505);
			allCheckBox.ToolTipText = AlneNix.MessageTranslator.TransMsg(43361);
			// 
			// printButton
			// 
			printButton._WriteSelectedRows = true;
			printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			printButton.Image = ((System.Drawing.Image)(ce.GetObject("BtnClear.Image")));
			printButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			printButton.Name = "BtnClear";
			printButton.Size = new System.Drawing.Size(35, 22);
			printButton.Text = AlneNix.MessageTranslator.TransMsg(3772);
			printButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(43186);
			printButton.Click += new System.EventHandler(this.PurgeCompletedDelv);
			// 
			// otherCheckButton
			// 
			otherCheckButton._WriteSelectedRows = true;
			otherCheckButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			otherCheckButton.Image = ((System.Drawing.Image)(ce.GetObject("BtnWrite.Image")));
			otherCheckButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			otherCheckButton.Name = "BtnWrite";
			otherCheckButton.Size = new System.Drawing.Size(35, 22);
			otherCheckButton.Text = AlneNix.MessageTranslator.TransMsg(42567);
			otherCheckButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(43362);
			otherCheckButton.Click += new System.EventHandler(this.OnWriteClick);
			// 
			// delvTab
			// 
			delvTab.Controls.Add(delvGrid);
			delvTab.Location = new System.Drawing.Point(4, 22);
			delvTab.Name = "TabDelv";
			delvTab.Padding = new System.Windows.Forms.Padding(3);
			delvTab.Size = new System.Drawing.Size(156, 104);
			delvTab.TabIndex = 3;
			delvTab.Text = AlneNix.MessageTranslator.TransMsg(43264);
			delvTab.UseVisualStyleBackColor = true;
			// 
			// delvGrid
			// 
			delvGrid.AllowUserToAddRows = false;
			delvGrid.AllowUserToOrderColumns = true;
			delvGrid.AllowUserToResizeRows = false;
			cd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
			delvGrid.AlternatingRowsDefaultCellStyle = cd;
			delvGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			delvGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			delvGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			delvGrid.EnableHeadersVisualStyles = false;
			delvGrid.Location = new System.Drawing.Point(3, 3);
			delvGrid.MultiSelect = false;
			delvGrid.Name = "GridDelv";
			delvGrid.RowHeadersWidth = 21;
			delvGrid.RowTemplate.Height = 21;
			delvGrid.Size = new System.Drawing.Size(150, 98);
			delvGrid.TabIndex = 43;
			delvGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDelvCellEnter);
			delvGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.SyncGridSelection);
			// 
			// BarSKubu
			// 
			BarSKubu._AllUpOnClosing = false;
			BarSKubu.ClickThrough = false;
			BarSKubu.Dock = System.Windows.Forms.DockStyle.None;
			BarSKubu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { OyaButton, BtnKu0, BtnKu3, BtnKu6, BtnKuT, BtnKuR, BtnKu9, BtnToday });
			BarSKubu.Location = new System.Drawing.Point(734, 2);
			BarSKubu.Name = "BarSKubu";
			BarSKubu.Size = new System.Drawing.Size(280, 25);
			BarSKubu.TabIndex = 23;
			BarSKubu.Text = "ttStrp1";
			// 
			// OyaButton
			// 
			OyaButton._WriteSelectedRows = true;
			OyaButton.AccessibleName = "";
			OyaButton.CheckOnClick = true;
			OyaButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			OyaButton.ForeColor = System.Drawing.Color.MediumBlue;
			OyaButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			OyaButton.Name = "BtnOya";
			OyaButton.Size = new System.Drawing.Size(23, 22);
			OyaButton.Text = AlneNix.MessageTranslator.TransMsg(4927);
			OyaButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(30916);
			OyaButton.Click += new System.EventHandler(this.OnAllCheckChanged);
			// 
			// BtnKu0
			// 
			BtnKu0._WriteSelectedRows = true;
			BtnKu0.AccessibleName = "";
			BtnKu0.CheckOnClick = true;
			BtnKu0.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnKu0.ForeColor = System.Drawing.Color.MediumBlue;
			BtnKu0.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnKu0.Name = "BtnKu0";
			BtnKu0.Size = new System.Drawing.Size(35, 22);
			BtnKu0.Text = AlneNix.MessageTranslator.TransMsg(3720);
			BtnKu0.ToolTipText = AlneNix.MessageTranslator.TransMsg(30917);
			BtnKu0.Click += new System.EventHandler(this.OnAllCheckChanged);
			// 
			// BtnKu3
			// 
			BtnKu3._WriteSelectedRows = true;
			BtnKu3.AccessibleName = "";
			BtnKu3.CheckOnClick = true;
			BtnKu3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnKu3.ForeColor = System.Drawing.Color.MediumBlue;
			BtnKu3.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnKu3.Name = "BtnKu3";
			BtnKu3.Size = new System.Drawing.Size(35, 22);
			BtnKu3.Text = AlneNix.MessageTranslator.TransMsg(3723);
			BtnKu3.ToolTipText = AlneNix.MessageTranslator.TransMsg(30919);
			BtnKu3.Click += new System.EventHandler(this.OnAllCheckChanged);
			// 
			// BtnKu6
			// 
			BtnKu6._WriteSelectedRows = true;
			BtnKu6.AccessibleName = "";
			BtnKu6.CheckOnClick = true;
			BtnKu6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnKu6.ForeColor = System.Drawing.Color.MediumBlue;
			BtnKu6.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnKu6.Name = "BtnKu6";
			BtnKu6.Size = new System.Drawing.Size(35, 22);
			BtnKu6.Text = AlneNix.MessageTranslator.TransMsg(3724);
			BtnKu6.ToolTipText = AlneNix.MessageTranslator.TransMsg(30921);
			BtnKu6.Click += new System.EventHandler(this.OnAllCheckChanged);
			// 
			// BtnKuT
			// 
			BtnKuT._WriteSelectedRows = true;
			BtnKuT.AccessibleName = "";
			BtnKuT.CheckOnClick = true;
			BtnKuT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnKuT.ForeColor = System.Drawing.Color.MediumBlue;
			BtnKuT.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnKuT.Name = "BtnKuT";
			BtnKuT.Size = new System.Drawing.Size(35, 22);
			BtnKuT.Text = AlneNix.MessageTranslator.TransMsg(40364);
			BtnKuT.ToolTipText = AlneNix.MessageTranslator.TransMsg(41911);
			BtnKuT.Click += new System.EventHandler(this.OnAllCheckChanged);
			// 
			// BtnKuR
			// 
			BtnKuR._WriteSelectedRows = true;
			BtnKuR.AccessibleName = "";
			BtnKuR.CheckOnClick = true;
			BtnKuR.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnKuR.ForeColor = System.Drawing.Color.MediumBlue;
			BtnKuR.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnKuR.Name = "BtnKuR";
			BtnKuR.Size = new System.Drawing.Size(35, 22);
			BtnKuR.Text = AlneNix.MessageTranslator.TransMsg(42205);
			BtnKuR.ToolTipText = AlneNix.MessageTranslator.TransMsg(42046);
			BtnKuR.Click += new System.EventHandler(this.OnAllCheckChanged);
			// 
			// BtnKu9
			// 
			BtnKu9._WriteSelectedRows = true;
			BtnKu9.AccessibleName = "";
			BtnKu9.CheckOnClick = true;
			BtnKu9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnKu9.ForeColor = System.Drawing.Color.MediumBlue;
			BtnKu9.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnKu9.Name = "BtnKu9";
			BtnKu9.Size = new System.Drawing.Size(35, 22);
			BtnKu9.Text = AlneNix.MessageTranslator.TransMsg(3726);
			BtnKu9.ToolTipText = AlneNix.MessageTranslator.TransMsg(30922);
			BtnKu9.Click += new System.EventHandler(this.OnAllCheckChanged);
			// 
			// BtnToday
			// 
			BtnToday._WriteSelectedRows = true;
			BtnToday.AccessibleName = "";
			BtnToday.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnToday.ForeColor = System.Drawing.SystemColors.ControlText;
			BtnToday.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnToday.Name = "BtnToday";
			BtnToday.Size = new System.Drawing.Size(35, 22);
			BtnToday.Text = AlneNix.MessageTranslator.TransMsg(4887);
			BtnToday.ToolTipText = AlneNix.MessageTranslator.TransMsg(6868);
			BtnToday.Click += new System.EventHandler(this.OnRefreshClick);
			// 
			// slctDelv
			// 
			slctDelv._AllUpOnClosing = false;
			slctDelv._Hint = AlneNix.MessageTranslator.TransMsg(30040);
			slctDelv.ClickThrough = false;
			slctDelv.Dock = System.Windows.Forms.DockStyle.None;
			slctDelv.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { EditFieldDelv, EditValDelv, ComboOpeDelv, BtnDoDelv });
			slctDelv.Location = new System.Drawing.Point(441, 105);
			slctDelv.Name = "slctDelv";
			slctDelv.Size = new System.Drawing.Size(417, 25);
			slctDelv.TabIndex = 65;
			slctDelv.Text = "slct";
			// 
			// EditFieldDelv
			// 
			EditFieldDelv.Name = "EditFieldDelv";
			EditFieldDelv.Size = new System.Drawing.Size(80, 25);
			EditFieldDelv.ToolTipText = AlneNix.MessageTranslator.TransMsg(29116);
			EditFieldDelv.Visible = false;
			// 
			// EditValDelv
			// 
			EditValDelv._Text = "";
			EditValDelv.Name = "EditValDelv";
			EditValDelv.Size = new System.Drawing.Size(130, 25);
			EditValDelv.ToolTipText = AlneNix.MessageTranslator.TransMsg(30012);
			EditValDelv.Visible = false;
			// 
			// ComboOpeDelv
			// 
			ComboOpeDelv.Name = "ComboOpeDelv";
			ComboOpeDelv.Size = new System.Drawing.Size(75, 25);
			ComboOpeDelv.ToolTipText = AlneNix.MessageTranslator.TransMsg(30044);
			ComboOpeDelv.Visible = false;
			// 
			// BtnDoDelv
			// 
			BtnDoDelv._WriteSelectedRows = true;
			BtnDoDelv.AccessibleName = "";
			BtnDoDelv.CheckOnClick = true;
			BtnDoDelv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnDoDelv.ForeColor = System.Drawing.Color.MediumBlue;
			BtnDoDelv.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnDoDelv.Name = "BtnDoDelv";
			BtnDoDelv.Size = new System.Drawing.Size(35, 22);
			BtnDoDelv.Text = AlneNix.MessageTranslator.TransMsg(1166);
			BtnDoDelv.ToolTipText = AlneNix.MessageTranslator.TransMsg(29300);
			BtnDoDelv.Visible = false;
			BtnDoDelv.Click += new System.EventHandler(this.OnDoButtonClick);
			// 
			// nvDelv
			// 
			nvDelv.AddNewItem = null;
			nvDelv.CountItem = nvCount;
			nvDelv.DeleteItem = null;
			nvDelv.Dock = System.Windows.Forms.DockStyle.None;
			nvDelv.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { delvViewButton, nvFirst, nvPrev, nvSeparator, nvPosition, nvCount, nvSeparator1, nvNext, nvLast, nvSeparator2 });
			nvDelv.Location = new System.Drawing.Point(441, 65);
			nvDelv.MoveFirstItem = nvFirst;
			nvDelv.MoveLastItem = nvLast;
			nvDelv.MoveNextItem = nvNext;
			nvDelv.MovePreviousItem = nvPrev;
			nvDelv.Name = "nvDelv";
			nvDelv.PositionItem = nvPosition;
			nvDelv.Size = new System.Drawing.Size(212, 25);
			nvDelv.TabIndex = 54;
			nvDelv.Text = "nv";
			// 
			// nvCount
			// 
			nvCount.Name = "nvCount";
			nvCount.Size = new System.Drawing.Size(37, 22);
			nvCount.Text = "/ {0}";
			nvCount.ToolTipText = AlneNix.MessageTranslator.TransMsg(5097);
			nvCount.Visible = false;
			// 
			// delvViewButton
			// 
			delvViewButton._WriteSelectedRows = true;
			delvViewButton.CheckOnClick = true;
			delvViewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			delvViewButton.Image = ((System.Drawing.Image)(ce.GetObject("BtnVnv.Image")));
			delvViewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			delvViewButton.Name = "BtnVnv";
			delvViewButton.Size = new System.Drawing.Size(23, 22);
			delvViewButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(32513);
			delvViewButton.Click += new System.EventHandler(this.OnVnvDelvClick);
			// 
			// nvFirst
			// 
			nvFirst._WriteSelectedRows = true;
			nvFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			nvFirst.Image = ((System.Drawing.Image)(ce.GetObject("nvFirst.Image")));
			nvFirst.Name = "nvFirst";
			nvFirst.RightToLeftAutoMirrorImage = true;
			nvFirst.Size = new System.Drawing.Size(23, 22);
			nvFirst.Text = AlneNix.MessageTranslator.TransMsg(29081);
			nvFirst.Visible = false;
			// 
			// nvPrev
			// 
			nvPrev._WriteSelectedRows = true;
			nvPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			nvPrev.Image = ((System.Drawing.Image)(ce.GetObject("nvPrev.Image")));
			nvPrev.Name = "nvPrev";
			nvPrev.RightToLeftAutoMirrorImage = true;
			nvPrev.Size = new System.Drawing.Size(23, 22);
			nvPrev.Text = AlneNix.MessageTranslator.TransMsg(29082);
			nvPrev.Visible = false;
			// 
			// nvSeparator
			// 
			nvSeparator.Name = "nvSeparator";
			nvSeparator.Size = new System.Drawing.Size(6, 25);
			nvSeparator.Visible = false;
			// 
			// nvPosition
			// 
			nvPosition.AccessibleName = AlneNix.MessageTranslator.TransMsg(6525);
			nvPosition.Name = "nvPosition";
			nvPosition.Size = new System.Drawing.Size(14, 22);
			nvPosition.Text = "0";
			nvPosition.ToolTipText = AlneNix.MessageTranslator.TransMsg(29083);
			nvPosition.Visible = false;
			// 
			// nvSeparator1
			// 
			nvSeparator1.Name = "nvSeparator1";
			nvSeparator1.Size = new System.Drawing.Size(6, 25);
			nvSeparator1.Visible = false;
			// 
			// nvNext
			// 
			nvNext._WriteSelectedRows = true;
			nvNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			nvNext.Image = ((System.Drawing.Image)(ce.GetObject("nvNext.Image")));
			nvNext.Name = "nvNext";
			nvNext.RightToLeftAutoMirrorImage = true;
			nvNext.Size = new System.Drawing.Size(23, 22);
			nvNext.Text = AlneNix.MessageTranslator.TransMsg(29084);
			nvNext.Visible = false;
			// 
			// nvLast
			// 
			nvLast._WriteSelectedRows = true;
			nvLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			nvLast.Image = ((System.Drawing.Image)(ce.GetObject("nvLast.Image")));
			nvLast.Name = "nvLast";
			nvLast.RightToLeftAutoMirrorImage = true;
			nvLast.Size = new System.Drawing.Size(23, 22);
			nvLast.Text = AlneNix.MessageTranslator.TransMsg(29085);
			nvLast.Visible = false;
			// 
			// nvSeparator2
			// 
			nvSeparator2.Name = "nvSeparator2";
			nvSeparator2.Size = new System.Drawing.Size(6, 25);
			nvSeparator2.Visible = false;
			// 
			// kekkaNavigator
			// 
			kekkaNavigator.AddNewItem = null;
			kekkaNavigator.CountItem = nvCountKK;
			kekkaNavigator.DeleteItem = null;
			kekkaNavigator.Dock = System.Windows.Forms.DockStyle.None;
			kekkaNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { kekkaViewButton, nvFirstKK, nvPrevKK, toolStripSeparator1, nvPositionKK, nvCountKK, toolStripSeparator2, kekkaNext, nvLastKK, toolStripSeparator3 });
			kekkaNavigator.Location = new System.Drawing.Point(441, 138);
			kekkaNavigator.MoveFirstItem = nvFirstKK;
			kekkaNavigator.MoveLastItem = nvLastKK;
			kekkaNavigator.MoveNextItem = kekkaNext;
			kekkaNavigator.MovePreviousItem = nvPrevKK;
			kekkaNavigator.Name = "nvKekka";
			kekkaNavigator.PositionItem = nvPositionKK;
			kekkaNavigator.Size = new System.Drawing.Size(212, 25);
			kekkaNavigator.TabIndex = 54;
			kekkaNavigator.Text = "nv";
			// 
			// nvCountKK
			// 
			nvCountKK.Name = "nvCountKK";
			nvCountKK.Size = new System.Drawing.Size(37, 22);
			nvCountKK.Text = "/ {0}";
			nvCountKK.ToolTipText = AlneNix.MessageTranslator.TransMsg(5097);
			nvCountKK.Visible = false;
			// 
			// kekkaViewButton
			// 
			kekkaViewButton._WriteSelectedRows = true;
			kekkaViewButton.CheckOnClick = true;
			kekkaViewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			kekkaViewButton.Image = ((System.Drawing.Image)(ce.GetObject("BtnVnvKK.Image")));
			kekkaViewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			kekkaViewButton.Name = "BtnVnvKK";
			kekkaViewButton.Size = new System.Drawing.Size(23, 22);
			kekkaViewButton.ToolTipText = AlneNix.MessageTranslator.TransMsg(32513);
			kekkaViewButton.Click += new System.EventHandler(this.OnVnvKekkaClick);
			// 
			// nvFirstKK
			// 
			nvFirstKK._WriteSelectedRows = true;
			nvFirstKK.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			nvFirstKK.Image = ((System.Drawing.Image)(ce.GetObject("nvFirstKK.Image")));
			nvFirstKK.Name = "nvFirstKK";
			nvFirstKK.RightToLeftAutoMirrorImage = true;
			nvFirstKK.Size = new System.Drawing.Size(23, 22);
			nvFirstKK.Text = AlneNix.MessageTranslator.TransMsg(29081);
			nvFirstKK.Visible = false;
			// 
			// nvPrevKK
			// 
			nvPrevKK._WriteSelectedRows = true;
			nvPrevKK.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			nvPrevKK.Image = ((System.Drawing.Image)(ce.GetObject("nvPrevKK.Image")));
			nvPrevKK.Name = "nvPrevKK";
			nvPrevKK.RightToLeftAutoMirrorImage = true;
			nvPrevKK.Size = new System.Drawing.Size(23, 22);
			nvPrevKK.Text = AlneNix.MessageTranslator.TransMsg(29082);
			nvPrevKK.Visible = false;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			toolStripSeparator1.Visible = false;
			// 
			// nvPositionKK
			// 
			nvPositionKK.AccessibleName = AlneNix.MessageTranslator.TransMsg(6525);
			nvPositionKK.Name = "nvPositionKK";
			nvPositionKK.Size = new System.Drawing.Size(14, 22);
			nvPositionKK.Text = "0";
			nvPositionKK.ToolTipText = AlneNix.MessageTranslator.TransMsg(29083);
			nvPositionKK.Visible = false;
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			toolStripSeparator2.Visible = false;
			// 
			// kekkaNext
			// 
			kekkaNext._WriteSelectedRows = true;
			kekkaNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			kekkaNext.Image = ((System.Drawing.Image)(ce.GetObject("nvNextKK.Image")));
			kekkaNext.Name = "nvNextKK";
			kekkaNext.RightToLeftAutoMirrorImage = true;
			kekkaNext.Size = new System.Drawing.Size(23, 22);
			kekkaNext.Text = AlneNix.MessageTranslator.TransMsg(29084);
			kekkaNext.Visible = false;
			// 
			// nvLastKK
			// 
			nvLastKK._WriteSelectedRows = true;
			nvLastKK.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			nvLastKK.Image = ((System.Drawing.Image)(ce.GetObject("nvLastKK.Image")));
			nvLastKK.Name = "nvLastKK";
			nvLastKK.RightToLeftAutoMirrorImage = true;
			nvLastKK.Size = new System.Drawing.Size(23, 22);
			nvLastKK.Text = AlneNix.MessageTranslator.TransMsg(29085);
			nvLastKK.Visible = false;
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			toolStripSeparator3.Visible = false;
			// 
			// kekkaSelector
			// 
			kekkaSelector._AllUpOnClosing = false;
			kekkaSelector._Hint = AlneNix.MessageTranslator.TransMsg(30040);
			kekkaSelector.ClickThrough = false;
			kekkaSelector.Dock = System.Windows.Forms.DockStyle.None;
			kekkaSelector.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { EditFieldKekka, EditValKekka, ComboOpeKekka, BtnDoKekka });
			kekkaSelector.Location = new System.Drawing.Point(441, 173);
			kekkaSelector.Name = "slctKekka";
			kekkaSelector.Size = new System.Drawing.Size(417, 25);
			kekkaSelector.TabIndex = 65;
			kekkaSelector.Text = "slct";
			// 
			// EditFieldKekka
			// 
			EditFieldKekka.Name = "EditFieldKekka";
			EditFieldKekka.Size = new System.Drawing.Size(80, 25);
			EditFieldKekka.ToolTipText = AlneNix.MessageTranslator.TransMsg(29116);
			EditFieldKekka.Visible = false;
			// 
			// EditValKekka
			// 
			EditValKekka._Text = "";
			EditValKekka.Name = "EditValKekka";
			EditValKekka.Size = new System.Drawing.Size(130, 25);
			EditValKekka.ToolTipText = AlneNix.MessageTranslator.TransMsg(30012);
			EditValKekka.Visible = false;
			// 
			// ComboOpeKekka
			// 
			ComboOpeKekka.Name = "ComboOpeKekka";
			ComboOpeKekka.Size = new System.Drawing.Size(75, 25);
			ComboOpeKekka.ToolTipText = AlneNix.MessageTranslator.TransMsg(30044);
			ComboOpeKekka.Visible = false;
			// 
			// BtnDoKekka
			// 
			BtnDoKekka._WriteSelectedRows = true;
			BtnDoKekka.AccessibleName = "";
			BtnDoKekka.CheckOnClick = true;
			BtnDoKekka.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnDoKekka.ForeColor = System.Drawing.Color.MediumBlue;
			BtnDoKekka.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnDoKekka.Name = "BtnDoKekka";
			BtnDoKekka.Size = new System.Drawing.Size(35, 22);
			BtnDoKekka.Text = AlneNix.MessageTranslator.TransMsg(1166);
			BtnDoKekka.ToolTipText = AlneNix.MessageTranslator.TransMsg(29300);
			BtnDoKekka.Visible = false;
			BtnDoKekka.Click += new System.EventHandler(this.OnDoButtonClick);
			// 
			// skubuBar
			// 
			skubuBar._AllUpOnClosing = false;
			skubuBar.ClickThrough = false;
			skubuBar.Dock = System.Windows.Forms.DockStyle.None;
			skubuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { BtnMakeRece, BtnMakeSlip });
			skubuBar.Location = new System.Drawing.Point(524, 2);
			skubuBar.Name = "tBar2";
			skubuBar.Size = new System.Drawing.Size(154, 25);
			skubuBar.TabIndex = 21;
			skubuBar.Text = "tBar2";
			// 
			// BtnMakeRece
			// 
			BtnMakeRece._WriteSelectedRows = true;
			BtnMakeRece.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnMakeRece.ForeColor = System.Drawing.Color.Maroon;
			BtnMakeRece.Image = ((System.Drawing.Image)(ce.GetObject("BtnMakeRece.Image")));
			BtnMakeRece.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnMakeRece.Name = "BtnMakeRece";
			BtnMakeRece.Size = new System.Drawing.Size(59, 22);
			BtnMakeRece.Text = AlneNix.MessageTranslator.TransMsg(43188);
			BtnMakeRece.Click += new System.EventHandler(this.MakeSeibanForSelectedRows);
			// 
			// BtnMakeSlip
			// 
			BtnMakeSlip._WriteSelectedRows = true;
			BtnMakeSlip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnMakeSlip.ForeColor = System.Drawing.Color.Maroon;
			BtnMakeSlip.Image = ((System.Drawing.Image)(ce.GetObject("BtnMakeSlip.Image")));
			BtnMakeSlip.ImageTransparentColor = System.Drawing.Color.Magenta;
			BtnMakeSlip.Name = "BtnMakeSlip";
			BtnMakeSlip.Size = new System.Drawing.Size(83, 22);
			BtnMakeSlip.Text = AlneNix.MessageTranslator.TransMsg(29586);
			BtnMakeSlip.Click += new System.EventHandler(this.AllocateSelectedRows);
			// 
			// tabBarSub
			// 
			tabBarSub._AllUpOnClosing = false;
			tabBarSub.ClickThrough = false;
			tabBarSub.Dock = System.Windows.Forms.DockStyle.None;
			tabBarSub.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { userCombo });
			tabBarSub.Location = new System.Drawing.Point(689, -1);
			tabBarSub.Name = "tBar3";
			tabBarSub.Size = new System.Drawing.Size(168, 27);
			tabBarSub.TabIndex = 22;
			tabBarSub.Text = "tBar3";
			// 
			// userCombo
			// 
			userCombo.Name = "CombEntryUser";
			userCombo.Size = new System.Drawing.Size(121, 27);
			userCombo.ToolTipText = AlneNix.MessageTranslator.TransMsg(43363);
			userCombo.SelectedIndexChanged += new System.EventHandler(this.ReloadSiboriData);
			userCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleEnterKey);
			// 
			// DeliveryForm2
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			ClientSize = new System.Drawing.Size(1227, 599);
			Controls.Add(kekkaSelector);
			Controls.Add(kekkaNavigator);
			Controls.Add(nvDelv);
			Controls.Add(slctDelv);
			Name = "PDelv";
			Text = "PDelv";
			Controls.SetChildIndex(PnlShadow00, 0);
			Controls.SetChildIndex(SplitBase, 0);
			Controls.SetChildIndex(PnlHeader, 0);
			Controls.SetChildIndex(slctDelv, 0);
			Controls.SetChildIndex(nvDelv, 0);
			Controls.SetChildIndex(kekkaNavigator, 0);
			Controls.SetChildIndex(kekkaSelector, 0);
			Controls.SetChildIndex(DockPanelCondition, 0);
			Controls.SetChildIndex(DPnlTrans, 0);
			Controls.SetChildIndex(DPnlTxMessage, 0);
			Controls.SetChildIndex(BatchPanel, 0);
			Controls.SetChildIndex(DPnl10Key, 0);
			Controls.SetChildIndex(DPnlCale, 0);
			Controls.SetChildIndex(DPnlSort, 0);
			Controls.SetChildIndex(DPanelSQL, 0);
			((System.ComponentModel.ISupportInitialize)(SourceBinding)).EndInit();
			DPanelSQL.ResumeLayout(false);
			DPanelSQL.PerformLayout();
			PnlHeader.ResumeLayout(false);
			PnlHeader.PerformLayout();
			TabCntMain.ResumeLayout(false);
			TabMain.ResumeLayout(false);
			TabSub.ResumeLayout(false);
			DPnlTrans.ResumeLayout(false);
			DPnlTrans.PerformLayout();
			BatchPanel.ResumeLayout(false);
			BatchPanel.PerformLayout();
			DPnlCale.ResumeLayout(false);
			DPnlCale.PerformLayout();
			SplitBase.ResumeLayout(false);
			DPnlSort.ResumeLayout(false);
			DPnlSort.PerformLayout();
			plSort.ResumeLayout(false);
			plSort.PerformLayout();
			mainTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(kekkaGrid)).EndInit();
			tabBar.ResumeLayout(false);
			tabBar.PerformLayout();
			delvTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(delvGrid)).EndInit();
			BarSKubu.ResumeLayout(false);
			BarSKubu.PerformLayout();
			slctDelv.ResumeLayout(false);
			slctDelv.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(nvDelv)).EndInit();
			nvDelv.ResumeLayout(false);
			nvDelv.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(kekkaNavigator)).EndInit();
			kekkaNavigator.ResumeLayout(false);
			kekkaNavigator.PerformLayout();
			kekkaSelector.ResumeLayout(false);
			kekkaSelector.PerformLayout();
			skubuBar.ResumeLayout(false);
			skubuBar.PerformLayout();
			tabBarSub.ResumeLayout(false);
			tabBarSub.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}
    }
}
