using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Drawing;

using AlneNix;
using System.ComponentModel;
using System.Data.SqlClient;


namespace OrderEntry
{
    public partial class DataHouseControl : UserControl
    {
        /// <summary>
        /// Builds the panel's controls. Navigator add and delete items are null, so add and delete
        /// run only through their own click handlers.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataHouseControl));
            System.Windows.Forms.DataGridViewCellStyle AlternateStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.Navigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.nvCount = new System.Windows.Forms.ToolStripLabel();
            this.BtnNavVisible = new OrderEntry.MacroButton(this.components);
            this.nvFirst = new OrderEntry.MacroButton(this.components);
            this.nvPrev = new OrderEntry.MacroButton(this.components);
            this.nvSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.nvPosition = new System.Windows.Forms.ToolStripLabel();
            this.nvSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.nvNext = new OrderEntry.MacroButton(this.components);
            this.nvLast = new OrderEntry.MacroButton(this.components);
            this.nvSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.nvAdd = new OrderEntry.MacroButton(this.components);
            this.nvPut = new OrderEntry.MacroButton(this.components);
            this.nvCopy = new OrderEntry.MacroButton(this.components);
            this.nvDel = new OrderEntry.MacroButton(this.components);
            this.nvCancel = new OrderEntry.MacroButton(this.components);
            this.bSrc = new System.Windows.Forms.BindingSource(this.components);
            this.Hint = new System.Windows.Forms.ToolTip(this.components);
            this.MemoWhere = new OrderEntry.TTextBox();
            this.BarSort = new OrderEntry.SingleButtonToolBar();
            this.CmbSort = new OrderEntry.TToolStripComboBox();
            this.btnSearch = new OrderEntry.MacroButton(this.components);
            this.BarDesName = new OrderEntry.SingleButtonToolBar();
            this.BtnAll = new OrderEntry.MacroButton(this.components);
            this.BtnDesKansei = new OrderEntry.MacroButton(this.components);
            this.BtnDesKout = new OrderEntry.MacroButton(this.components);
            this.BtnDesShousai = new OrderEntry.MacroButton(this.components);
            this.BtnDesHatu = new OrderEntry.MacroButton(this.components);
            this.BtnDesGai = new OrderEntry.MacroButton(this.components);
            this.BtnDesShikyu = new OrderEntry.MacroButton(this.components);
            this.BarUser = new OrderEntry.SingleButtonToolBar();
            this.BtnUser1 = new OrderEntry.MacroButton(this.components);
            this.BtnUser2 = new OrderEntry.MacroButton(this.components);
            this.BtnUser3 = new OrderEntry.MacroButton(this.components);
            this.BtnUser4 = new OrderEntry.MacroButton(this.components);
            this.BtnUser5 = new OrderEntry.MacroButton(this.components);
            this.BtnUser6 = new OrderEntry.MacroButton(this.components);
            this.BtnUser7 = new OrderEntry.MacroButton(this.components);
            this.BtnUser8 = new OrderEntry.MacroButton(this.components);
            this.BtnUser9 = new OrderEntry.MacroButton(this.components);
            this.BtnUser10 = new OrderEntry.MacroButton(this.components);
            this.BtnUser11 = new OrderEntry.MacroButton(this.components);
            this.BtnUser12 = new OrderEntry.MacroButton(this.components);
            this.BtnUser13 = new OrderEntry.MacroButton(this.components);
            this.BtnUser14 = new OrderEntry.MacroButton(this.components);
            this.BtnUser15 = new OrderEntry.MacroButton(this.components);
            this.BtnUser16 = new OrderEntry.MacroButton(this.components);
            this.BtnUser17 = new OrderEntry.MacroButton(this.components);
            this.BtnUser18 = new OrderEntry.MacroButton(this.components);
            this.BtnUser19 = new OrderEntry.MacroButton(this.components);
            this.BtnUser20 = new OrderEntry.MacroButton(this.components);
            this.SearchPanel = new OrderEntry.SiboriPanel();
            this.SearchStrip = new OrderEntry.SingleButtonToolBar();
            this.BtnSibori = new OrderEntry.MacroButton(this.components);
            this.BtnQuick = new OrderEntry.MacroButton(this.components);
            this.EditField = new OrderEntry.TToolStripTextBox();
            this.EditVal = new OrderEntry.ValueEditBox();
            this.ComboOpe = new OrderEntry.TToolStripComboBox();
            this.BtnNot = new OrderEntry.MacroButton(this.components);
            this.Sepl = new System.Windows.Forms.ToolStripSeparator();
            this.BtnDo = new OrderEntry.MacroButton(this.components);
            this.Grid = new OrderEntry.OrderGrid(this.components);
            this.MemoSQL = new OrderEntry.TTextBox();
            this.filterCombo = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.Navigator)).BeginInit();
            this.Navigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bSrc)).BeginInit();
            this.BarSort.SuspendLayout();
            this.BarDesName.SuspendLayout();
            this.BarUser.SuspendLayout();
            this.SearchStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // nv
            // 
            this.Navigator.AddNewItem = null;
            this.Navigator.CountItem = this.nvCount;
            this.Navigator.DeleteItem = null;
            this.Navigator.Dock = System.Windows.Forms.DockStyle.None;
            this.Navigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnNavVisible,
            this.nvFirst,
            this.nvPrev,
            this.nvSeparator,
            this.nvPosition,
            this.nvCount,
            this.nvSeparator1,
            this.nvNext,
            this.nvLast,
            this.nvSeparator2,
            this.nvAdd,
            this.nvPut,
            this.nvCopy,
            this.nvDel,
            this.nvCancel});
            this.Navigator.Location = new System.Drawing.Point(0, 0);
            this.Navigator.MoveFirstItem = this.nvFirst;
            this.Navigator.MoveLastItem = this.nvLast;
            this.Navigator.MoveNextItem = this.nvNext;
            this.Navigator.MovePreviousItem = this.nvPrev;
            this.Navigator.Name = "nv";
            this.Navigator.PositionItem = this.nvPosition;
            this.Navigator.Size = new System.Drawing.Size(33, 25);
            this.Navigator.TabIndex = 402;
            this.Navigator.Text = "nv";
            // 
            // nvCount
            // 
            this.nvCount.Name = "nvCount";
            this.nvCount.Size = new System.Drawing.Size(27, 22);
            this.nvCount.Text = "/ {0}";
            this.nvCount.ToolTipText = AlneNix.MessageTranslator.TransMsg(5097);
            this.nvCount.Visible = false;
            // 
            // BtnVnv
            // 
            this.BtnNavVisible._WriteSelectedRows = true;
            this.BtnNavVisible.CheckOnClick = true;
            this.BtnNavVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnNavVisible.Image = ((System.Drawing.Image)(resources.GetObject("BtnVnv.Image")));
            this.BtnNavVisible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNavVisible.Name = "BtnVnv";
            this.BtnNavVisible.Size = new System.Drawing.Size(23, 22);
            this.BtnNavVisible.ToolTipText = AlneNix.MessageTranslator.TransMsg(32513);
            this.BtnNavVisible.Click += new System.EventHandler(this.OnNavigatorParentChanged);
            // 
            // nvFirst
            // 
            this.nvFirst._WriteSelectedRows = true;
            this.nvFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvFirst.Image = ((System.Drawing.Image)(resources.GetObject("nvFirst.Image")));
            this.nvFirst.Name = "nvFirst";
            this.nvFirst.RightToLeftAutoMirrorImage = true;
            this.nvFirst.Size = new System.Drawing.Size(23, 22);
            this.nvFirst.Text = AlneNix.MessageTranslator.TransMsg(29081);
            this.nvFirst.Visible = false;
            // 
            // nvPrev
            // 
            this.nvPrev._WriteSelectedRows = true;
            this.nvPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvPrev.Image = ((System.Drawing.Image)(resources.GetObject("nvPrev.Image")));
            this.nvPrev.Name = "nvPrev";
            this.nvPrev.RightToLeftAutoMirrorImage = true;
            this.nvPrev.Size = new System.Drawing.Size(23, 22);
            this.nvPrev.Text = AlneNix.MessageTranslator.TransMsg(29082);
            this.nvPrev.Visible = false;
            // 
            // nvSeparator
            // 
            this.nvSeparator.Name = "nvSeparator";
            this.nvSeparator.Size = new System.Drawing.Size(6, 25);
            this.nvSeparator.Visible = false;
            // 
            // nvPosition
            // 
            this.nvPosition.AccessibleName = AlneNix.MessageTranslator.TransMsg(6525);
            this.nvPosition.Name = "nvPosition";
            this.nvPosition.Size = new System.Drawing.Size(11, 22);
            this.nvPosition.Text = "0";
            this.nvPosition.ToolTipText = AlneNix.MessageTranslator.TransMsg(29083);
            this.nvPosition.Visible = false;
            // 
            // nvSeparator1
            // 
            this.nvSeparator1.Name = "nvSeparator1";
            this.nvSeparator1.Size = new System.Drawing.Size(6, 25);
            this.nvSeparator1.Visible = false;
            // 
            // nvNext
            // 
            this.nvNext._WriteSelectedRows = true;
            this.nvNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvNext.Image = ((System.Drawing.Image)(resources.GetObject("nvNext.Image")));
            this.nvNext.Name = "nvNext";
            this.nvNext.RightToLeftAutoMirrorImage = true;
            this.nvNext.Size = new System.Drawing.Size(23, 22);
            this.nvNext.Text = AlneNix.MessageTranslator.TransMsg(29084);
            this.nvNext.Visible = false;
            // 
            // nvLast
            // 
            this.nvLast._WriteSelectedRows = true;
            this.nvLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvLast.Image = ((System.Drawing.Image)(resources.GetObject("nvLast.Image")));
            this.nvLast.Name = "nvLast";
            this.nvLast.RightToLeftAutoMirrorImage = true;
            this.nvLast.Size = new System.Drawing.Size(23, 22);
            this.nvLast.Text = AlneNix.MessageTranslator.TransMsg(29085);
            this.nvLast.Visible = false;
            // 
            // nvSeparator2
            // 
            this.nvSeparator2.Name = "nvSeparator2";
            this.nvSeparator2.Size = new System.Drawing.Size(6, 25);
            this.nvSeparator2.Visible = false;
            // 
            // nvAdd
            // 
            this.nvAdd._WriteSelectedRows = true;
            this.nvAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvAdd.Image = ((System.Drawing.Image)(resources.GetObject("nvAdd.Image")));
            this.nvAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nvAdd.Name = "nvAdd";
            this.nvAdd.Size = new System.Drawing.Size(23, 22);
            this.nvAdd.Text = AlneNix.MessageTranslator.TransMsg(29086);
            this.nvAdd.Visible = false;
            this.nvAdd.Click += new System.EventHandler(this.On_nvAdd_Click);
            // 
            // nvPut
            // 
            this.nvPut._WriteSelectedRows = true;
            this.nvPut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvPut.Image = ((System.Drawing.Image)(resources.GetObject("nvPut.Image")));
            this.nvPut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nvPut.Name = "nvPut";
            this.nvPut.Size = new System.Drawing.Size(23, 22);
            this.nvPut.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.nvPut.Visible = false;
            this.nvPut.Click += new System.EventHandler(this.On_nvPut_Click);
            // 
            // nvCopy
            // 
            this.nvCopy._WriteSelectedRows = true;
            this.nvCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvCopy.Image = ((System.Drawing.Image)(resources.GetObject("nvCopy.Image")));
            this.nvCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nvCopy.Name = "nvCopy";
            this.nvCopy.Size = new System.Drawing.Size(23, 22);
            this.nvCopy.Text = AlneNix.MessageTranslator.TransMsg(6846);
            this.nvCopy.Visible = false;
            this.nvCopy.Click += new System.EventHandler(this.On_nvCopy_Click);
            // 
            // nvDel
            // 
            this.nvDel._WriteSelectedRows = true;
            this.nvDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvDel.Image = ((System.Drawing.Image)(resources.GetObject("nvDel.Image")));
            this.nvDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nvDel.Name = "nvDel";
            this.nvDel.Size = new System.Drawing.Size(23, 22);
            this.nvDel.Text = AlneNix.MessageTranslator.TransMsg(623);
            this.nvDel.Visible = false;
            this.nvDel.Click += new System.EventHandler(this.On_nvDel_Click);
            // 
            // nvCancel
            // 
            this.nvCancel._WriteSelectedRows = true;
            this.nvCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nvCancel.Image = ((System.Drawing.Image)(resources.GetObject("nvCancel.Image")));
            this.nvCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nvCancel.Name = "nvCancel";
            this.nvCancel.Size = new System.Drawing.Size(23, 22);
            this.nvCancel.Text = AlneNix.MessageTranslator.TransMsg(3770);
            this.nvCancel.Visible = false;
            this.nvCancel.Click += new System.EventHandler(this.On_nvCancel_Click);
            // 
            // bSrc
            // 
            this.bSrc.DataSourceChanged += new System.EventHandler(this.DoNothing);
            // 
            // MemoWhere
            // 
            this.MemoWhere.BackColor = System.Drawing.SystemColors.Window;
            this.MemoWhere.Location = new System.Drawing.Point(279, 152);
            this.MemoWhere.Multiline = true;
            this.MemoWhere.Name = "MemoWhere";
            this.MemoWhere.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.MemoWhere.Size = new System.Drawing.Size(145, 39);
            this.MemoWhere.TabIndex = 9001;
            this.Hint.SetToolTip(this.MemoWhere, AlneNix.MessageTranslator.TransMsg(36308));
            // 
            // BarSort
            // 
            this.BarSort._AllUpOnClosing = true;
            this.BarSort._Hint = "";
            this.BarSort.ClickThrough = false;
            this.BarSort.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSort.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CmbSort,
            this.btnSearch});
            this.BarSort.Location = new System.Drawing.Point(26, 165);
            this.BarSort.Name = "BarSort";
            this.BarSort.Size = new System.Drawing.Size(33, 25);
            this.BarSort.TabIndex = 9002;
            this.BarSort.Text = "BarSort";
            // 
            // CmbSort
            // 
            this.CmbSort.Name = "CmbSort";
            this.CmbSort.Size = new System.Drawing.Size(121, 25);
            this.CmbSort.Visible = false;
            this.CmbSort.SelectedIndexChanged += new System.EventHandler(this.OnSortComboChanged);
            // 
            // BtnSortSettei
            // 
            this.btnSearch._WriteSelectedRows = true;
            this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("BtnSortSettei.Image")));
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearch.Name = "BtnSortSettei";
            this.btnSearch.Size = new System.Drawing.Size(33, 22);
            this.btnSearch.Text = AlneNix.MessageTranslator.TransMsg(3402);
            this.btnSearch.ToolTipText = AlneNix.MessageTranslator.TransMsg(36809);
            this.btnSearch.Visible = false;
            this.btnSearch.Click += new System.EventHandler(this.OnSortTitleClick);
            // 
            // BarDesName
            // 
            this.BarDesName._AllUpOnClosing = true;
            this.BarDesName._Hint = "";
            this.BarDesName.ClickThrough = false;
            this.BarDesName.Dock = System.Windows.Forms.DockStyle.None;
            this.BarDesName.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnAll,
            this.BtnDesKansei,
            this.BtnDesKout,
            this.BtnDesShousai,
            this.BtnDesHatu,
            this.BtnDesGai,
            this.BtnDesShikyu});
            this.BarDesName.Location = new System.Drawing.Point(104, 0);
            this.BarDesName.Name = "BarDesName";
            this.BarDesName.Size = new System.Drawing.Size(82, 25);
            this.BarDesName.TabIndex = 31;
            this.BarDesName.Text = "BarDesName";
            // 
            // BtnAll
            // 
            this.BtnAll._WriteSelectedRows = true;
            this.BtnAll.CheckOnClick = true;
            this.BtnAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnAll.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnAll.Image = ((System.Drawing.Image)(resources.GetObject("BtnAll.Image")));
            this.BtnAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnAll.Name = "BtnAll";
            this.BtnAll.Size = new System.Drawing.Size(49, 22);
            this.BtnAll.Text = AlneNix.MessageTranslator.TransMsg(10521);
            this.BtnAll.ToolTipText = AlneNix.MessageTranslator.TransMsg(28325);
            this.BtnAll.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnDesKansei
            // 
            this.BtnDesKansei._WriteSelectedRows = true;
            this.BtnDesKansei.AccessibleName = "des";
            this.BtnDesKansei.CheckOnClick = true;
            this.BtnDesKansei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesKansei.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesKansei.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesKansei.Image")));
            this.BtnDesKansei.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesKansei.Name = "BtnDesKansei";
            this.BtnDesKansei.Size = new System.Drawing.Size(45, 22);
            this.BtnDesKansei.Text = AlneNix.MessageTranslator.TransMsg(28319);
            this.BtnDesKansei.ToolTipText = AlneNix.MessageTranslator.TransMsg(28319);
            this.BtnDesKansei.Visible = false;
            this.BtnDesKansei.Click += new System.EventHandler(this.OnBtnDesNameClick);
            // 
            // BtnDesKout
            // 
            this.BtnDesKout._WriteSelectedRows = true;
            this.BtnDesKout.AccessibleName = "des";
            this.BtnDesKout.CheckOnClick = true;
            this.BtnDesKout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesKout.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesKout.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesKout.Image")));
            this.BtnDesKout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesKout.Name = "BtnDesKout";
            this.BtnDesKout.Size = new System.Drawing.Size(57, 22);
            this.BtnDesKout.Text = AlneNix.MessageTranslator.TransMsg(8583);
            this.BtnDesKout.ToolTipText = AlneNix.MessageTranslator.TransMsg(8583);
            this.BtnDesKout.Visible = false;
            this.BtnDesKout.Click += new System.EventHandler(this.OnBtnDesNameClick);
            // 
            // BtnDesShousai
            // 
            this.BtnDesShousai._WriteSelectedRows = true;
            this.BtnDesShousai.AccessibleName = "des";
            this.BtnDesShousai.CheckOnClick = true;
            this.BtnDesShousai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesShousai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesShousai.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesShousai.Image")));
            this.BtnDesShousai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesShousai.Name = "BtnDesShousai";
            this.BtnDesShousai.Size = new System.Drawing.Size(57, 22);
            this.BtnDesShousai.Text = AlneNix.MessageTranslator.TransMsg(28320);
            this.BtnDesShousai.ToolTipText = AlneNix.MessageTranslator.TransMsg(28320);
            this.BtnDesShousai.Visible = false;
            this.BtnDesShousai.Click += new System.EventHandler(this.OnBtnDesNameClick);
            // 
            // BtnDesHatu
            // 
            this.BtnDesHatu._WriteSelectedRows = true;
            this.BtnDesHatu.AccessibleName = "des";
            this.BtnDesHatu.CheckOnClick = true;
            this.BtnDesHatu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesHatu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesHatu.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesHatu.Image")));
            this.BtnDesHatu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesHatu.Name = "BtnDesHatu";
            this.BtnDesHatu.Size = new System.Drawing.Size(45, 22);
            this.BtnDesHatu.Text = AlneNix.MessageTranslator.TransMsg(8581);
            this.BtnDesHatu.ToolTipText = AlneNix.MessageTranslator.TransMsg(8581);
            this.BtnDesHatu.Visible = false;
            this.BtnDesHatu.Click += new System.EventHandler(this.OnBtnDesNameClick);
            // 
            // BtnDesGai
            // 
            this.BtnDesGai._WriteSelectedRows = true;
            this.BtnDesGai.AccessibleName = "des";
            this.BtnDesGai.CheckOnClick = true;
            this.BtnDesGai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesGai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesGai.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesGai.Image")));
            this.BtnDesGai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesGai.Name = "BtnDesGai";
            this.BtnDesGai.Size = new System.Drawing.Size(45, 22);
            this.BtnDesGai.Text = AlneNix.MessageTranslator.TransMsg(28321);
            this.BtnDesGai.ToolTipText = AlneNix.MessageTranslator.TransMsg(28321);
            this.BtnDesGai.Visible = false;
            this.BtnDesGai.Click += new System.EventHandler(this.OnBtnDesNameClick);
            // 
            // BtnDesShikyu
            // 
            this.BtnDesShikyu._WriteSelectedRows = true;
            this.BtnDesShikyu.AccessibleName = "des";
            this.BtnDesShikyu.CheckOnClick = true;
            this.BtnDesShikyu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDesShikyu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDesShikyu.Image = ((System.Drawing.Image)(resources.GetObject("BtnDesShikyu.Image")));
            this.BtnDesShikyu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDesShikyu.Name = "BtnDesShikyu";
            this.BtnDesShikyu.Size = new System.Drawing.Size(33, 22);
            this.BtnDesShikyu.Text = AlneNix.MessageTranslator.TransMsg(4991);
            this.BtnDesShikyu.ToolTipText = AlneNix.MessageTranslator.TransMsg(4991);
            this.BtnDesShikyu.Visible = false;
            this.BtnDesShikyu.Click += new System.EventHandler(this.OnBtnDesNameClick);
            // 
            // BarUser
            // 
            this.BarUser._AllUpOnClosing = false;
            this.BarUser._Hint = AlneNix.MessageTranslator.TransMsg(28313);
            this.BarUser.ClickThrough = false;
            this.BarUser.Dock = System.Windows.Forms.DockStyle.None;
            this.BarUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnUser1,
            this.BtnUser2,
            this.BtnUser3,
            this.BtnUser4,
            this.BtnUser5,
            this.BtnUser6,
            this.BtnUser7,
            this.BtnUser8,
            this.BtnUser9,
            this.BtnUser10,
            this.BtnUser11,
            this.BtnUser12,
            this.BtnUser13,
            this.BtnUser14,
            this.BtnUser15,
            this.BtnUser16,
            this.BtnUser17,
            this.BtnUser18,
            this.BtnUser19,
            this.BtnUser20});
            this.BarUser.Location = new System.Drawing.Point(255, 0);
            this.BarUser.Name = "BarUser";
            this.BarUser.Size = new System.Drawing.Size(33, 25);
            this.BarUser.TabIndex = 9000;
            this.BarUser.Text = "BarUser";
            // 
            // BtnUser1
            // 
            this.BtnUser1._WriteSelectedRows = true;
            this.BtnUser1.CheckOnClick = true;
            this.BtnUser1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser1.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser1.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser1.Image")));
            this.BtnUser1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser1.Name = "BtnUser1";
            this.BtnUser1.Size = new System.Drawing.Size(45, 22);
            this.BtnUser1.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser1.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser1.Visible = false;
            this.BtnUser1.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser2
            // 
            this.BtnUser2._WriteSelectedRows = true;
            this.BtnUser2.CheckOnClick = true;
            this.BtnUser2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser2.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser2.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser2.Image")));
            this.BtnUser2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser2.Name = "BtnUser2";
            this.BtnUser2.Size = new System.Drawing.Size(45, 22);
            this.BtnUser2.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser2.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser2.Visible = false;
            this.BtnUser2.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser3
            // 
            this.BtnUser3._WriteSelectedRows = true;
            this.BtnUser3.CheckOnClick = true;
            this.BtnUser3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser3.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser3.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser3.Image")));
            this.BtnUser3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser3.Name = "BtnUser3";
            this.BtnUser3.Size = new System.Drawing.Size(45, 22);
            this.BtnUser3.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser3.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser3.Visible = false;
            this.BtnUser3.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser4
            // 
            this.BtnUser4._WriteSelectedRows = true;
            this.BtnUser4.CheckOnClick = true;
            this.BtnUser4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser4.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser4.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser4.Image")));
            this.BtnUser4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser4.Name = "BtnUser4";
            this.BtnUser4.Size = new System.Drawing.Size(45, 22);
            this.BtnUser4.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser4.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser4.Visible = false;
            this.BtnUser4.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser5
            // 
            this.BtnUser5._WriteSelectedRows = true;
            this.BtnUser5.CheckOnClick = true;
            this.BtnUser5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser5.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser5.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser5.Image")));
            this.BtnUser5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser5.Name = "BtnUser5";
            this.BtnUser5.Size = new System.Drawing.Size(45, 22);
            this.BtnUser5.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser5.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser5.Visible = false;
            this.BtnUser5.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser6
            // 
            this.BtnUser6._WriteSelectedRows = true;
            this.BtnUser6.CheckOnClick = true;
            this.BtnUser6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser6.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser6.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser6.Image")));
            this.BtnUser6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser6.Name = "BtnUser6";
            this.BtnUser6.Size = new System.Drawing.Size(45, 22);
            this.BtnUser6.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser6.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser6.Visible = false;
            this.BtnUser6.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser7
            // 
            this.BtnUser7._WriteSelectedRows = true;
            this.BtnUser7.CheckOnClick = true;
            this.BtnUser7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser7.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser7.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser7.Image")));
            this.BtnUser7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser7.Name = "BtnUser7";
            this.BtnUser7.Size = new System.Drawing.Size(45, 22);
            this.BtnUser7.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser7.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser7.Visible = false;
            this.BtnUser7.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser8
            // 
            this.BtnUser8._WriteSelectedRows = true;
            this.BtnUser8.CheckOnClick = true;
            this.BtnUser8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser8.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser8.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser8.Image")));
            this.BtnUser8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser8.Name = "BtnUser8";
            this.BtnUser8.Size = new System.Drawing.Size(45, 22);
            this.BtnUser8.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser8.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser8.Visible = false;
            this.BtnUser8.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser9
            // 
            this.BtnUser9._WriteSelectedRows = true;
            this.BtnUser9.CheckOnClick = true;
            this.BtnUser9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser9.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser9.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser9.Image")));
            this.BtnUser9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser9.Name = "BtnUser9";
            this.BtnUser9.Size = new System.Drawing.Size(45, 22);
            this.BtnUser9.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser9.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser9.Visible = false;
            this.BtnUser9.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser10
            // 
            this.BtnUser10._WriteSelectedRows = true;
            this.BtnUser10.CheckOnClick = true;
            this.BtnUser10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser10.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser10.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser10.Image")));
            this.BtnUser10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser10.Name = "BtnUser10";
            this.BtnUser10.Size = new System.Drawing.Size(45, 22);
            this.BtnUser10.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser10.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser10.Visible = false;
            this.BtnUser10.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser11
            // 
            this.BtnUser11._WriteSelectedRows = true;
            this.BtnUser11.CheckOnClick = true;
            this.BtnUser11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser11.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser11.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser11.Image")));
            this.BtnUser11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser11.Name = "BtnUser11";
            this.BtnUser11.Size = new System.Drawing.Size(45, 22);
            this.BtnUser11.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser11.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser11.Visible = false;
            this.BtnUser11.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser12
            // 
            this.BtnUser12._WriteSelectedRows = true;
            this.BtnUser12.CheckOnClick = true;
            this.BtnUser12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser12.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser12.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser12.Image")));
            this.BtnUser12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser12.Name = "BtnUser12";
            this.BtnUser12.Size = new System.Drawing.Size(45, 22);
            this.BtnUser12.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser12.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser12.Visible = false;
            this.BtnUser12.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser13
            // 
            this.BtnUser13._WriteSelectedRows = true;
            this.BtnUser13.CheckOnClick = true;
            this.BtnUser13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser13.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser13.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser13.Image")));
            this.BtnUser13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser13.Name = "BtnUser13";
            this.BtnUser13.Size = new System.Drawing.Size(45, 22);
            this.BtnUser13.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser13.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser13.Visible = false;
            this.BtnUser13.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser14
            // 
            this.BtnUser14._WriteSelectedRows = true;
            this.BtnUser14.CheckOnClick = true;
            this.BtnUser14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser14.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser14.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser14.Image")));
            this.BtnUser14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser14.Name = "BtnUser14";
            this.BtnUser14.Size = new System.Drawing.Size(45, 22);
            this.BtnUser14.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser14.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser14.Visible = false;
            this.BtnUser14.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser15
            // 
            this.BtnUser15._WriteSelectedRows = true;
            this.BtnUser15.CheckOnClick = true;
            this.BtnUser15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser15.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser15.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser15.Image")));
            this.BtnUser15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser15.Name = "BtnUser15";
            this.BtnUser15.Size = new System.Drawing.Size(45, 22);
            this.BtnUser15.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser15.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser15.Visible = false;
            this.BtnUser15.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser16
            // 
            this.BtnUser16._WriteSelectedRows = true;
            this.BtnUser16.CheckOnClick = true;
            this.BtnUser16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser16.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser16.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser16.Image")));
            this.BtnUser16.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser16.Name = "BtnUser16";
            this.BtnUser16.Size = new System.Drawing.Size(45, 22);
            this.BtnUser16.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser16.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser16.Visible = false;
            this.BtnUser16.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser17
            // 
            this.BtnUser17._WriteSelectedRows = true;
            this.BtnUser17.CheckOnClick = true;
            this.BtnUser17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser17.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser17.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser17.Image")));
            this.BtnUser17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser17.Name = "BtnUser17";
            this.BtnUser17.Size = new System.Drawing.Size(45, 22);
            this.BtnUser17.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser17.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser17.Visible = false;
            this.BtnUser17.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser18
            // 
            this.BtnUser18._WriteSelectedRows = true;
            this.BtnUser18.CheckOnClick = true;
            this.BtnUser18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser18.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser18.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser18.Image")));
            this.BtnUser18.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser18.Name = "BtnUser18";
            this.BtnUser18.Size = new System.Drawing.Size(45, 22);
            this.BtnUser18.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser18.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser18.Visible = false;
            this.BtnUser18.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser19
            // 
            this.BtnUser19._WriteSelectedRows = true;
            this.BtnUser19.CheckOnClick = true;
            this.BtnUser19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser19.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser19.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser19.Image")));
            this.BtnUser19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser19.Name = "BtnUser19";
            this.BtnUser19.Size = new System.Drawing.Size(45, 22);
            this.BtnUser19.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser19.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser19.Visible = false;
            this.BtnUser19.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // BtnUser20
            // 
            this.BtnUser20._WriteSelectedRows = true;
            this.BtnUser20.CheckOnClick = true;
            this.BtnUser20.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnUser20.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnUser20.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser20.Image")));
            this.BtnUser20.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnUser20.Name = "BtnUser20";
            this.BtnUser20.Size = new System.Drawing.Size(45, 22);
            this.BtnUser20.Text = AlneNix.MessageTranslator.TransMsg(2250);
            this.BtnUser20.ToolTipText = AlneNix.MessageTranslator.TransMsg(28314);
            this.BtnUser20.Visible = false;
            this.BtnUser20.Click += new System.EventHandler(this.On_BtnAll_Click);
            // 
            // sp
            // 
            this.SearchPanel._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.SearchPanel._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
            this.SearchPanel._CanClose = true;
            this.SearchPanel._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;
            this.SearchPanel._HeaderText = AlneNix.MessageTranslator.TransMsg(15148);
            this.SearchPanel.BackColor = System.Drawing.SystemColors.Control;
            this.SearchPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SearchPanel.Location = new System.Drawing.Point(40, 241);
            this.SearchPanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.SearchPanel.Name = "sp";
            this.SearchPanel.OriginalHeight = 0;
            this.SearchPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.SearchPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SearchPanel.Size = new System.Drawing.Size(425, 334);
            this.SearchPanel.slctCount = 0;
            this.SearchPanel.TabIndex = 3;
            this.SearchPanel.TabStop = true;
            this.SearchPanel.Text = "sp";
            this.SearchPanel.Visible = false;
            // 
            // slct
            // 
            this.SearchStrip._AllUpOnClosing = false;
            this.SearchStrip._Hint = AlneNix.MessageTranslator.TransMsg(30040);
            this.SearchStrip.ClickThrough = false;
            this.SearchStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.SearchStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnSibori,
            this.BtnQuick,
            this.EditField,
            this.EditVal,
            this.ComboOpe,
            this.BtnNot,
            this.Sepl,
            this.BtnDo});
            this.SearchStrip.Location = new System.Drawing.Point(81, 194);
            this.SearchStrip.Name = "slct";
            this.SearchStrip.Size = new System.Drawing.Size(463, 25);
            this.SearchStrip.TabIndex = 503;
            this.SearchStrip.Text = "slct";
            // 
            // BtnSibori
            // 
            this.BtnSibori._WriteSelectedRows = true;
            this.BtnSibori.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnSibori.Name = "BtnSibori";
            this.BtnSibori.Size = new System.Drawing.Size(23, 22);
            this.BtnSibori.Text = AlneNix.MessageTranslator.TransMsg(30041);
            this.BtnSibori.ToolTipText = AlneNix.MessageTranslator.TransMsg(30042);
            this.BtnSibori.Visible = false;
            this.BtnSibori.Click += new System.EventHandler(this.OnSiboriButtonClick);
            // 
            // BtnQuick
            // 
            this.BtnQuick._WriteSelectedRows = true;
            this.BtnQuick.CheckOnClick = true;
            this.BtnQuick.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnQuick.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnQuick.Name = "BtnQuick";
            this.BtnQuick.Size = new System.Drawing.Size(23, 22);
            this.BtnQuick.ToolTipText = AlneNix.MessageTranslator.TransMsg(30043);
            this.BtnQuick.Visible = false;
            // 
            // EditField
            // 
            this.EditField.Name = "EditField";
            this.EditField.Size = new System.Drawing.Size(80, 25);
            this.EditField.ToolTipText = AlneNix.MessageTranslator.TransMsg(29116);
            this.EditField.Visible = false;
            this.EditField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditValKeyDown);
            // 
            // EditVal
            // 
            this.EditVal._Text = "";
            this.EditVal.Name = "EditVal";
            this.EditVal.Size = new System.Drawing.Size(130, 25);
            this.EditVal.ToolTipText = AlneNix.MessageTranslator.TransMsg(43733);
            this.EditVal.Visible = false;
            this.EditVal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSearchKeyDown);
            this.EditVal.DoubleClick += new System.EventHandler(this.OnEditClick);
            this.EditVal.TextChanged += new System.EventHandler(this.OnEditValTextChanged);
            // 
            // ComboOpe
            // 
            this.ComboOpe.Name = "ComboOpe";
            this.ComboOpe.Size = new System.Drawing.Size(75, 25);
            this.ComboOpe.ToolTipText = AlneNix.MessageTranslator.TransMsg(30044);
            this.ComboOpe.Visible = false;
            this.ComboOpe.SelectedIndexChanged += new System.EventHandler(this.OnEditFieldClick);
            this.ComboOpe.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEnterKeyDown);
            // 
            // BtnNot
            // 
            this.BtnNot._WriteSelectedRows = true;
            this.BtnNot.AccessibleName = "";
            this.BtnNot.CheckOnClick = true;
            this.BtnNot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNot.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.BtnNot.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNot.Name = "BtnNot";
            this.BtnNot.Size = new System.Drawing.Size(23, 22);
            this.BtnNot.ToolTipText = AlneNix.MessageTranslator.TransMsg(29119);
            this.BtnNot.Visible = false;
            this.BtnNot.Click += new System.EventHandler(this.OnEditFieldLeave);
            // 
            // Sepl
            // 
            this.Sepl.Name = "Sepl";
            this.Sepl.Size = new System.Drawing.Size(6, 25);
            this.Sepl.Visible = false;
            // 
            // BtnDo
            // 
            this.BtnDo._WriteSelectedRows = true;
            this.BtnDo.AccessibleName = "";
            this.BtnDo.CheckOnClick = true;
            this.BtnDo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDo.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDo.Name = "BtnDo";
            this.BtnDo.Size = new System.Drawing.Size(33, 22);
            this.BtnDo.Text = AlneNix.MessageTranslator.TransMsg(1166);
            this.BtnDo.ToolTipText = AlneNix.MessageTranslator.TransMsg(29300);
            this.BtnDo.Visible = false;
            this.BtnDo.Click += new System.EventHandler(this.ApplyQuickSearch);
            // 
            // g
            // 
            this.Grid.RowAKubu = "";
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToOrderColumns = true;
            this.Grid.AllowUserToResizeRows = false;
            AlternateStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(224)))), ((int)(((byte)(237)))));
            this.Grid.AlternatingRowsDefaultCellStyle = AlternateStyle;
            this.Grid.Code = "";
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.FDate = "";
            this.Grid.Hand = 0;
            this.Grid.Location = new System.Drawing.Point(20, 47);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "g";
            this.Grid.RowPEda = 0;
            this.Grid.POrder = "";
            this.Grid.RowRBan = 0;
            this.Grid.RowHeadersWidth = 21;
            this.Grid.RowTemplate.Height = 21;
            this.Grid.Size = new System.Drawing.Size(178, 99);
            this.Grid.TabIndex = 9003;
            this.Grid.Text = "g";
            this.Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnGridCellClick);
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.On_g_CellDoubleClick);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.On_g_ColumnHeaderMouseClick);
            this.Grid.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.On_g_ColumnHeaderMouseDoubleClick);
            this.Grid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnEditingControlShowing);
            this.Grid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.On_g_RowEnter);
            this.Grid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.OnRowsAdded);
            this.Grid.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.On_g_RowValidating);
            this.Grid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnGridScrolled);
            this.Grid.Sorted += new System.EventHandler(this.OnRowLeft);
            this.Grid.SizeChanged += new System.EventHandler(this.OnRowEntered);
            this.Grid.Click += new System.EventHandler(this.On_g_Click);
            this.Grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.On_g_KeyDown);
            // 
            // MemoSQL
            // 
            this.MemoSQL.BackColor = System.Drawing.SystemColors.Window;
            this.MemoSQL.Location = new System.Drawing.Point(277, 69);
            this.MemoSQL.Multiline = true;
            this.MemoSQL.Name = "MemoSQL";
            this.MemoSQL.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.MemoSQL.Size = new System.Drawing.Size(145, 77);
            this.MemoSQL.TabIndex = 4;
            this.MemoSQL.Text = "MemoSQL";
            // 
            // cmbHistory
            // 
            this.filterCombo.Font = new System.Drawing.Font(AlneNix.MessageTranslator.TransMsg(622), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.filterCombo.FormattingEnabled = true;
            this.filterCombo.Location = new System.Drawing.Point(599, 385);
            this.filterCombo.Name = "cmbHistory";
            this.filterCombo.Size = new System.Drawing.Size(121, 20);
            this.filterCombo.TabIndex = 9004;
            // 
            // TDataHouse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filterCombo);
            this.Controls.Add(this.BarSort);
            this.Controls.Add(this.MemoWhere);
            this.Controls.Add(this.BarDesName);
            this.Controls.Add(this.BarUser);
            this.Controls.Add(this.SearchPanel);
            this.Controls.Add(this.SearchStrip);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.Navigator);
            this.Controls.Add(this.MemoSQL);
            this.Name = "TDataHouse";
            this.Size = new System.Drawing.Size(1000, 592);
            this.Load += new System.EventHandler(this.TDataHouse_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Navigator)).EndInit();
            this.Navigator.ResumeLayout(false);
            this.Navigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bSrc)).EndInit();
            this.BarSort.ResumeLayout(false);
            this.BarSort.PerformLayout();
            this.BarDesName.ResumeLayout(false);
            this.BarDesName.PerformLayout();
            this.BarUser.ResumeLayout(false);
            this.BarUser.PerformLayout();
            this.SearchStrip.ResumeLayout(false);
            this.SearchStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
