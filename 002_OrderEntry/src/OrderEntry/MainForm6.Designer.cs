using System;
using System.IO.Compression;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OracleClient;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using WeifenLuo.WinFormsUI.Docking;

using AlneNix;

namespace OrderEntry
{
    public partial class MainForm6 : DockContent
    {
        /// <summary>
        /// Builds the launcher layout. Many controls' Name values differ from their field names
        /// (ReloadButton is "BtnUserForm", HostPanel is "PnlSetMode"), and images come from
        /// resource keys such as "BtnEMente._Image", so any lookup by name or key must use those
        /// strings. Menus, timers and image lists are added to Components so they are disposed with
        /// the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.Components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm6));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblReceived = new System.Windows.Forms.Label();
            this.LblKyousei = new System.Windows.Forms.Label();
            this.lblVer = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.EdtDate = new TTextBox();
            this.tabC = new System.Windows.Forms.TabControl();
            this.tabMain = new System.Windows.Forms.TabPage();
            this.ReloadButton = new MenuButton();
            this.BtnSrvc = new MenuButton();
            this.BtnDashBoard = new MenuButton();
            this.EditBoard = new TTextBox();
            this.HelpButton = new MenuButton();
            this.RefreshButton = new MenuButton();
            this.ToggleButton = new MenuButton();
            this.BtnKanriD = new MenuButton();
            this.BtnMaster = new MenuButton();
            this.BtnCost = new MenuButton();
            this.BtnShukka = new MenuButton();
            this.BtnSales = new MenuButton();
            this.BtnAct = new MenuButton();
            this.BtnMate = new MenuButton();
            this.BtnPlan = new MenuButton();
            this.BtnTeikei = new MenuButton();
            this.ExitButton = new MenuButton();
            this.HostPanel = new System.Windows.Forms.Panel();
            this.InfoPanel = new BindingCheckBox();
            this.LeftPanel = new BindingCheckBox();
            this.CenterPanel = new BindingCheckBox();
            this.RightPanel = new BindingCheckBox();
            this.BottomPanel = new BindingCheckBox();
            this.TopPanel = new BindingCheckBox();
            this.FilterButton = new MacroButton2();
            this.QuickButton = new MacroButton2();
            this.PinButton = new MacroButton2();
            this.FooterPanel = new BindingCheckBox();
            this.SidePanel = new BindingCheckBox();
            this.StatusPanel = new BindingCheckBox();
            this.ToolPanel = new BindingCheckBox();
            this.tabMy = new System.Windows.Forms.TabPage();
            this.tabTrVw = new System.Windows.Forms.TabPage();
            this.NavTree = new System.Windows.Forms.TreeView();
            this.TxMenuFrm = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.ProjectMenu = new MacroMenuItem(this.Components);
            this.ReportMenu = new MacroMenuItem(this.Components);
            this.ViewMenu = new MacroMenuItem(this.Components);
            this.ToolsMenu = new MacroMenuItem(this.Components);
            this.SortMenu = new MacroMenuItem(this.Components);
            this.GroupMenu = new MacroMenuItem(this.Components);
            this.PrintMenu = new MacroMenuItem(this.Components);
            this.ThemeMenu = new MacroMenuItem(this.Components);
            this.ZoomMenu = new MacroMenuItem(this.Components);
            this.LayoutMenu = new MacroMenuItem(this.Components);
            this.LanguageMenu = new MacroMenuItem(this.Components);
            this.StatusMenu = new MacroMenuItem(this.Components);
            this.PreviewMenu = new MacroMenuItem(this.Components);
            this.SearchMenu = new MacroMenuItem(this.Components);
            this.FilterMenu = new MacroMenuItem(this.Components);
            this.ExportMenu = new MacroMenuItem(this.Components);
            this.ImportMenu = new MacroMenuItem(this.Components);
            this.SettingsMenu = new MacroMenuItem(this.Components);
            this.UserMenu = new MacroMenuItem(this.Components);
            this.AlertMenu = new MacroMenuItem(this.Components);
            this.NoticeMenu = new MacroMenuItem(this.Components);
            this.LogMenu = new MacroMenuItem(this.Components);
            this.ReviewMenu = new MacroMenuItem(this.Components);
            this.MailMenu = new MacroMenuItem(this.Components);
            this.ChartMenu = new MacroMenuItem(this.Components);
            this.GraphMenu = new MacroMenuItem(this.Components);
            this.TableMenu = new MacroMenuItem(this.Components);
            this.MapMenu = new MacroMenuItem(this.Components);
            this.ArchiveMenu = new MacroMenuItem(this.Components);
            this.HelpMenu = new MacroMenuItem(this.Components);
            this.FileMenu = new MacroMenuItem(this.Components);
            this.AuditMenu = new MacroMenuItem(this.Components);
            this.RestoreMenu = new MacroMenuItem(this.Components);
            this.EditMenu = new MacroMenuItem(this.Components);
            this.ImageForMenu = new System.Windows.Forms.ImageList(this.Components);
            this.tabEnv = new System.Windows.Forms.TabPage();
            this.BtnAllLevel = new MenuButton();
            this.BtnMentLog = new MenuButton();
            this.BtnEUser = new MenuButton();
            this.BtnEDatabase = new MenuButton();
            this.BtnEPrv = new MenuButton();
            this.BtnEGym = new MenuButton();
            this.BtnESys = new MenuButton();
            this.BtnClose3 = new MenuButton();
            this.TreeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.ItemContextMenu = new MacroMenuItem(this.Components);
            this.ListMenu = new MacroMenuItem(this.Components);
            this.TimerMenu = new System.Windows.Forms.Timer(this.Components);
            this.ItemContextStrip = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.SyncMenu = new MacroMenuItem(this.Components);
            this.BackupMenu = new MacroMenuItem(this.Components);
            this.TreeMenu = new MacroMenuItem(this.Components);
            this.ImageForTreeView = new System.Windows.Forms.ImageList(this.Components);
            this.TimerAuto = new System.Windows.Forms.Timer(this.Components);
            this.ImageForHikaku = new System.Windows.Forms.ImageList(this.Components);
            this.pnlHeader.SuspendLayout();
            this.tabC.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.HostPanel.SuspendLayout();
            this.tabTrVw.SuspendLayout();
            this.TxMenuFrm.SuspendLayout();
            this.tabEnv.SuspendLayout();
            this.TreeContextMenu.SuspendLayout();
            this.ItemContextStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.pnlHeader.Controls.Add(this.lblReceived);
            this.pnlHeader.Controls.Add(this.LblKyousei);
            this.pnlHeader.Controls.Add(this.lblVer);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.EdtDate);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(265, 53);
            this.pnlHeader.TabIndex = 1;
            // 
            // lblReceived
            // 
            this.lblReceived.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReceived.BackColor = System.Drawing.Color.Red;
            this.lblReceived.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblReceived.ForeColor = System.Drawing.Color.White;
            this.lblReceived.Location = new System.Drawing.Point(3, 19);
            this.lblReceived.Name = "lblReceived";
            this.lblReceived.Size = new System.Drawing.Size(265, 14);
            this.lblReceived.TabIndex = 4;
            this.lblReceived.Text = AlneNix.MessageTranslator.TransMsg(41566);
            this.lblReceived.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblReceived.Visible = false;
            // 
            // LblKyousei
            // 
            this.LblKyousei.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LblKyousei.BackColor = System.Drawing.Color.Red;
            this.LblKyousei.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblKyousei.ForeColor = System.Drawing.Color.White;
            this.LblKyousei.Location = new System.Drawing.Point(0, 19);
            this.LblKyousei.Name = "LblKyousei";
            this.LblKyousei.Size = new System.Drawing.Size(265, 14);
            this.LblKyousei.TabIndex = 3;
            this.LblKyousei.Text = AlneNix.MessageTranslator.TransMsg(39344);
            this.LblKyousei.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LblKyousei.Visible = false;
            // 
            // lblVer
            // 
            this.lblVer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVer.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblVer.ForeColor = System.Drawing.Color.Navy;
            this.lblVer.Location = new System.Drawing.Point(0, 19);
            this.lblVer.Name = "lblVer";
            this.lblVer.Size = new System.Drawing.Size(262, 13);
            this.lblVer.TabIndex = 1;
            this.lblVer.Text = AlneNix.MessageTranslator.TransMsg(43992);
            this.lblVer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTitle.ForeColor = System.Drawing.Color.Navy;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(265, 19);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = AlneNix.MessageTranslator.TransMsg(1719);
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EdtDate
            // 
            this.EdtDate.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.EdtDate.Location = new System.Drawing.Point(0, 33);
            this.EdtDate.Multiline = true;
            this.EdtDate.Name = "EdtDate";
            this.EdtDate.Size = new System.Drawing.Size(265, 20);
            this.EdtDate.TabIndex = 2;
            this.EdtDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.EdtDate.Click += new System.EventHandler(this.ToggleHeaderView);
            // 
            // tabC
            // 
            this.tabC.Controls.Add(this.tabMain);
            this.tabC.Controls.Add(this.tabMy);
            this.tabC.Controls.Add(this.tabTrVw);
            this.tabC.Controls.Add(this.tabEnv);
            this.tabC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabC.Font = new System.Drawing.Font(AlneNix.MessageTranslator.TransMsg(1172), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabC.ItemSize = new System.Drawing.Size(78, 22);
            this.tabC.Location = new System.Drawing.Point(0, 53);
            this.tabC.Multiline = true;
            this.tabC.Name = "tabC";
            this.tabC.SelectedIndex = 0;
            this.tabC.Size = new System.Drawing.Size(265, 667);
            this.tabC.TabIndex = 3;
            this.tabC.SelectedIndexChanged += new System.EventHandler(this.ResizeAndAddEditBoard);
            // 
            // tabMain
            // 
            this.tabMain.BackColor = System.Drawing.Color.Transparent;
            this.tabMain.Controls.Add(this.ReloadButton);
            this.tabMain.Controls.Add(this.BtnSrvc);
            this.tabMain.Controls.Add(this.BtnDashBoard);
            this.tabMain.Controls.Add(this.EditBoard);
            this.tabMain.Controls.Add(this.HelpButton);
            this.tabMain.Controls.Add(this.RefreshButton);
            this.tabMain.Controls.Add(this.ToggleButton);
            this.tabMain.Controls.Add(this.BtnKanriD);
            this.tabMain.Controls.Add(this.BtnMaster);
            this.tabMain.Controls.Add(this.BtnCost);
            this.tabMain.Controls.Add(this.BtnShukka);
            this.tabMain.Controls.Add(this.BtnSales);
            this.tabMain.Controls.Add(this.BtnAct);
            this.tabMain.Controls.Add(this.BtnMate);
            this.tabMain.Controls.Add(this.BtnPlan);
            this.tabMain.Controls.Add(this.BtnTeikei);
            this.tabMain.Controls.Add(this.ExitButton);
            this.tabMain.Controls.Add(this.HostPanel);
            this.tabMain.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabMain.Location = new System.Drawing.Point(4, 26);
            this.tabMain.Name = "tabMain";
            this.tabMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabMain.Size = new System.Drawing.Size(257, 637);
            this.tabMain.TabIndex = 0;
            this.tabMain.Text = AlneNix.MessageTranslator.TransMsg(29020);
            this.tabMain.UseVisualStyleBackColor = true;
            this.tabMain.Click += new System.EventHandler(this.FocusMainTabs);
            // 
            // ReloadButton
            // 
            this.ReloadButton.Access = AlneNix.AppGlobals.AttribType.pub;
            this.ReloadButton._ForSet = false;
            this.ReloadButton._Func = null;
            this.ReloadButton._Image = global::BRABERIO.Properties.Resources.UserForm;
            this.ReloadButton._Text = AlneNix.MessageTranslator.TransMsg(46083);
            this.ReloadButton.BackColor = System.Drawing.SystemColors.Control;
            this.ReloadButton.Location = new System.Drawing.Point(21, 62);
            this.ReloadButton.Name = "BtnUserForm";
            this.ReloadButton.Size = new System.Drawing.Size(170, 23);
            this.ReloadButton.TabIndex = 29;
            // 
            // BtnSrvc
            // 
            this.BtnSrvc.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnSrvc._ForSet = false;
            this.BtnSrvc._Func = null;
            this.BtnSrvc._Image = global::BRABERIO.Properties.Resources.Srvc;
            this.BtnSrvc._Text = AlneNix.MessageTranslator.TransMsg(40599);
            this.BtnSrvc.BackColor = System.Drawing.SystemColors.Control;
            this.BtnSrvc.Location = new System.Drawing.Point(21, 200);
            this.BtnSrvc.Name = "BtnSrvc";
            this.BtnSrvc.Size = new System.Drawing.Size(170, 23);
            this.BtnSrvc.TabIndex = 28;
            // 
            // BtnDashBoard
            // 
            this.BtnDashBoard.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnDashBoard._ForSet = false;
            this.BtnDashBoard._Func = null;
            this.BtnDashBoard._Image = global::BRABERIO.Properties.Resources.Chart;
            this.BtnDashBoard._Text = AlneNix.MessageTranslator.TransMsg(33545);
            this.BtnDashBoard.BackColor = System.Drawing.SystemColors.Control;
            this.BtnDashBoard.Location = new System.Drawing.Point(21, 296);
            this.BtnDashBoard.Name = "BtnDashBoard";
            this.BtnDashBoard.Size = new System.Drawing.Size(170, 23);
            this.BtnDashBoard.TabIndex = 27;
            // 
            // EditBoard
            // 
            this.EditBoard.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.EditBoard.Location = new System.Drawing.Point(3, 409);
            this.EditBoard.Multiline = true;
            this.EditBoard.Name = "EditBoard";
            this.EditBoard.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.EditBoard.Size = new System.Drawing.Size(251, 58);
            this.EditBoard.TabIndex = 26;
            this.EditBoard.Visible = false;
            this.EditBoard.TextChanged += new System.EventHandler(this.ShowEditBoardOnEnter);
            // 
            // HelpButton
            // 
            this.HelpButton.Access = AlneNix.AppGlobals.AttribType.pub;
            this.HelpButton._ForSet = false;
            this.HelpButton._Func = null;
            this.HelpButton._Image = null;
            this.HelpButton._Text = "DebBtn";
            this.HelpButton.BackColor = System.Drawing.SystemColors.Control;
            this.HelpButton.Location = new System.Drawing.Point(21, 368);
            this.HelpButton.Name = "DebBtn";
            this.HelpButton.Size = new System.Drawing.Size(170, 23);
            this.HelpButton.TabIndex = 16;
            // 
            // RefreshButton
            // 
            this.RefreshButton.Access = AlneNix.AppGlobals.AttribType.pub;
            this.RefreshButton._ForSet = false;
            this.RefreshButton._Func = null;
            this.RefreshButton._Image = null;
            this.RefreshButton._Text = AlneNix.MessageTranslator.TransMsg(29021);
            this.RefreshButton.BackColor = System.Drawing.SystemColors.Control;
            this.RefreshButton.Location = new System.Drawing.Point(21, 345);
            this.RefreshButton.Name = "BtnTest";
            this.RefreshButton.Size = new System.Drawing.Size(170, 23);
            this.RefreshButton.TabIndex = 15;
            // 
            // ToggleButton
            // 
            this.ToggleButton.Access = AlneNix.AppGlobals.AttribType.pub;
            this.ToggleButton._ForSet = false;
            this.ToggleButton._Func = null;
            this.ToggleButton._Image = ((System.Drawing.Image)(resources.GetObject("BtnEMente._Image")));
            this.ToggleButton._Text = AlneNix.MessageTranslator.TransMsg(6652);
            this.ToggleButton.BackColor = System.Drawing.SystemColors.Control;
            this.ToggleButton.Location = new System.Drawing.Point(21, 320);
            this.ToggleButton.Name = "BtnEMente";
            this.ToggleButton.Size = new System.Drawing.Size(170, 23);
            this.ToggleButton.TabIndex = 10;
            // 
            // BtnKanriD
            // 
            this.BtnKanriD.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnKanriD._ForSet = false;
            this.BtnKanriD._Func = null;
            this.BtnKanriD._Image = ((System.Drawing.Image)(resources.GetObject("BtnKanriD._Image")));
            this.BtnKanriD._Text = AlneNix.MessageTranslator.TransMsg(32365);
            this.BtnKanriD.BackColor = System.Drawing.SystemColors.Control;
            this.BtnKanriD.Location = new System.Drawing.Point(21, 272);
            this.BtnKanriD.Name = "BtnKanriD";
            this.BtnKanriD.Size = new System.Drawing.Size(170, 23);
            this.BtnKanriD.TabIndex = 9;
            // 
            // BtnMaster
            // 
            this.BtnMaster.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnMaster._ForSet = false;
            this.BtnMaster._Func = null;
            this.BtnMaster._Image = ((System.Drawing.Image)(resources.GetObject("BtnMaster._Image")));
            this.BtnMaster._Text = AlneNix.MessageTranslator.TransMsg(8876);
            this.BtnMaster.BackColor = System.Drawing.SystemColors.Control;
            this.BtnMaster.Location = new System.Drawing.Point(21, 247);
            this.BtnMaster.Name = "BtnMaster";
            this.BtnMaster.Size = new System.Drawing.Size(170, 23);
            this.BtnMaster.TabIndex = 8;
            // 
            // BtnCost
            // 
            this.BtnCost.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnCost._ForSet = false;
            this.BtnCost._Func = null;
            this.BtnCost._Image = ((System.Drawing.Image)(resources.GetObject("BtnCost._Image")));
            this.BtnCost._Text = AlneNix.MessageTranslator.TransMsg(26358);
            this.BtnCost.BackColor = System.Drawing.SystemColors.Control;
            this.BtnCost.Location = new System.Drawing.Point(21, 223);
            this.BtnCost.Name = "BtnCost";
            this.BtnCost.Size = new System.Drawing.Size(170, 23);
            this.BtnCost.TabIndex = 7;
            // 
            // BtnShukka
            // 
            this.BtnShukka.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnShukka._ForSet = false;
            this.BtnShukka._Func = null;
            this.BtnShukka._Image = ((System.Drawing.Image)(resources.GetObject("BtnShukka._Image")));
            this.BtnShukka._Text = AlneNix.MessageTranslator.TransMsg(26349);
            this.BtnShukka.BackColor = System.Drawing.SystemColors.Control;
            this.BtnShukka.Location = new System.Drawing.Point(21, 177);
            this.BtnShukka.Name = "BtnShukka";
            this.BtnShukka.Size = new System.Drawing.Size(170, 23);
            this.BtnShukka.TabIndex = 6;
            // 
            // BtnSales
            // 
            this.BtnSales.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnSales._ForSet = false;
            this.BtnSales._Func = null;
            this.BtnSales._Image = ((System.Drawing.Image)(resources.GetObject("BtnSales._Image")));
            this.BtnSales._Text = AlneNix.MessageTranslator.TransMsg(26342);
            this.BtnSales.BackColor = System.Drawing.SystemColors.Control;
            this.BtnSales.Location = new System.Drawing.Point(21, 154);
            this.BtnSales.Name = "BtnSales";
            this.BtnSales.Size = new System.Drawing.Size(170, 23);
            this.BtnSales.TabIndex = 5;
            // 
            // BtnAct
            // 
            this.BtnAct.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnAct._ForSet = false;
            this.BtnAct._Func = null;
            this.BtnAct._Image = ((System.Drawing.Image)(resources.GetObject("BtnAct._Image")));
            this.BtnAct._Text = AlneNix.MessageTranslator.TransMsg(26317);
            this.BtnAct.BackColor = System.Drawing.SystemColors.Control;
            this.BtnAct.Location = new System.Drawing.Point(21, 131);
            this.BtnAct.Name = "BtnAct";
            this.BtnAct.Size = new System.Drawing.Size(170, 23);
            this.BtnAct.TabIndex = 4;
            // 
            // BtnMate
            // 
            this.BtnMate.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnMate._ForSet = false;
            this.BtnMate._Func = null;
            this.BtnMate._Image = ((System.Drawing.Image)(resources.GetObject("BtnMate._Image")));
            this.BtnMate._Text = AlneNix.MessageTranslator.TransMsg(26292);
            this.BtnMate.BackColor = System.Drawing.SystemColors.Control;
            this.BtnMate.Location = new System.Drawing.Point(21, 109);
            this.BtnMate.Name = "BtnMate";
            this.BtnMate.Size = new System.Drawing.Size(170, 23);
            this.BtnMate.TabIndex = 3;
            // 
            // BtnPlan
            // 
            this.BtnPlan.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnPlan._ForSet = false;
            this.BtnPlan._Func = null;
            this.BtnPlan._Image = ((System.Drawing.Image)(resources.GetObject("BtnPlan._Image")));
            this.BtnPlan._Text = AlneNix.MessageTranslator.TransMsg(26266);
            this.BtnPlan.BackColor = System.Drawing.SystemColors.Control;
            this.BtnPlan.Location = new System.Drawing.Point(21, 86);
            this.BtnPlan.Name = "BtnPlan";
            this.BtnPlan.Size = new System.Drawing.Size(170, 23);
            this.BtnPlan.TabIndex = 2;
            // 
            // BtnTeikei
            // 
            this.BtnTeikei.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnTeikei._ForSet = false;
            this.BtnTeikei._Func = null;
            this.BtnTeikei._Image = ((System.Drawing.Image)(resources.GetObject("BtnTeikei._Image")));
            this.BtnTeikei._Text = AlneNix.MessageTranslator.TransMsg(26259);
            this.BtnTeikei.BackColor = System.Drawing.SystemColors.Control;
            this.BtnTeikei.Location = new System.Drawing.Point(21, 39);
            this.BtnTeikei.Name = "BtnTeikei";
            this.BtnTeikei.Size = new System.Drawing.Size(170, 23);
            this.BtnTeikei.TabIndex = 1;
            // 
            // ExitButton
            // 
            this.ExitButton.Access = AlneNix.AppGlobals.AttribType.pub;
            this.ExitButton._ForSet = false;
            this.ExitButton._Func = null;
            this.ExitButton._Image = ((System.Drawing.Image)(resources.GetObject("BtnClose1._Image")));
            this.ExitButton._Text = AlneNix.MessageTranslator.TransMsg(28958);
            this.ExitButton.BackColor = System.Drawing.SystemColors.Control;
            this.ExitButton.Location = new System.Drawing.Point(21, 16);
            this.ExitButton.Name = "BtnClose1";
            this.ExitButton.Size = new System.Drawing.Size(170, 23);
            this.ExitButton.TabIndex = 0;
            this.ExitButton.Click += new System.EventHandler(this.BtnClose1_Click);
            // 
            // HostPanel
            // 
            this.HostPanel.BackColor = System.Drawing.Color.SkyBlue;
            this.HostPanel.Controls.Add(this.InfoPanel);
            this.HostPanel.Controls.Add(this.LeftPanel);
            this.HostPanel.Controls.Add(this.CenterPanel);
            this.HostPanel.Controls.Add(this.RightPanel);
            this.HostPanel.Controls.Add(this.BottomPanel);
            this.HostPanel.Controls.Add(this.TopPanel);
            this.HostPanel.Controls.Add(this.FilterButton);
            this.HostPanel.Controls.Add(this.QuickButton);
            this.HostPanel.Controls.Add(this.PinButton);
            this.HostPanel.Controls.Add(this.FooterPanel);
            this.HostPanel.Controls.Add(this.SidePanel);
            this.HostPanel.Controls.Add(this.StatusPanel);
            this.HostPanel.Controls.Add(this.ToolPanel);
            this.HostPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.HostPanel.Location = new System.Drawing.Point(3, 467);
            this.HostPanel.Name = "PnlSetMode";
            this.HostPanel.Size = new System.Drawing.Size(251, 167);
            this.HostPanel.TabIndex = 25;
            this.HostPanel.Visible = false;
            // 
            // InfoPanel
            // 
            this.InfoPanel._PropertyName = "ManualMode";
            this.InfoPanel._Text = "ManualMode";
            this.InfoPanel.AutoSize = true;
            this.InfoPanel.Location = new System.Drawing.Point(20, 134);
            this.InfoPanel.Name = "tCheck1";
            this.InfoPanel.Size = new System.Drawing.Size(87, 16);
            this.InfoPanel.TabIndex = 52;
            this.InfoPanel.Text = "ManualMode";
            this.InfoPanel.UseVisualStyleBackColor = true;
            // 
            // LeftPanel
            // 
            this.LeftPanel._PropertyName = "DoingStopMode";
            this.LeftPanel._Text = "DoingStopMode";
            this.LeftPanel.AutoSize = true;
            this.LeftPanel.Location = new System.Drawing.Point(20, 103);
            this.LeftPanel.Name = "CBXDoingStopMode";
            this.LeftPanel.Size = new System.Drawing.Size(103, 16);
            this.LeftPanel.TabIndex = 51;
            this.LeftPanel.Text = "DoingStopMode";
            this.LeftPanel.UseVisualStyleBackColor = true;
            // 
            // CenterPanel
            // 
            this.CenterPanel._PropertyName = "LockStopMode";
            this.CenterPanel._Text = "LockStopMode";
            this.CenterPanel.AutoSize = true;
            this.CenterPanel.Location = new System.Drawing.Point(20, 118);
            this.CenterPanel.Name = "CBXLockStopMode";
            this.CenterPanel.Size = new System.Drawing.Size(98, 16);
            this.CenterPanel.TabIndex = 50;
            this.CenterPanel.Text = "LockStopMode";
            this.CenterPanel.UseVisualStyleBackColor = true;
            // 
            // RightPanel
            // 
            this.RightPanel._PropertyName = "LockTestMode";
            this.RightPanel._Text = "LockTestMode";
            this.RightPanel.AutoSize = true;
            this.RightPanel.Location = new System.Drawing.Point(20, 89);
            this.RightPanel.Name = "cBxLockTestMode";
            this.RightPanel.Size = new System.Drawing.Size(98, 16);
            this.RightPanel.TabIndex = 49;
            this.RightPanel.Text = "LockTestMode";
            this.RightPanel.UseVisualStyleBackColor = true;
            // 
            // BottomPanel
            // 
            this.BottomPanel._PropertyName = "ErrExitOnPool";
            this.BottomPanel._Text = "ErrExitOnPool";
            this.BottomPanel.AutoSize = true;
            this.BottomPanel.Location = new System.Drawing.Point(20, 75);
            this.BottomPanel.Name = "cBxErrExitOnPool";
            this.BottomPanel.Size = new System.Drawing.Size(95, 16);
            this.BottomPanel.TabIndex = 48;
            this.BottomPanel.Text = "ErrExitOnPool";
            this.BottomPanel.UseVisualStyleBackColor = true;
            // 
            // TopPanel
            // 
            this.TopPanel._PropertyName = "SpeedTestMode";
            this.TopPanel._Text = "SpeedTestMode";
            this.TopPanel.AutoSize = true;
            this.TopPanel.Location = new System.Drawing.Point(20, 61);
            this.TopPanel.Name = "cBxSpeed";
            this.TopPanel.Size = new System.Drawing.Size(105, 16);
            this.TopPanel.TabIndex = 45;
            this.TopPanel.Text = "SpeedTestMode";
            this.TopPanel.UseVisualStyleBackColor = true;
            // 
            // FilterButton
            // 
            this.FilterButton.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FilterButton.Location = new System.Drawing.Point(73, 148);
            this.FilterButton.Name = "BtnLog";
            this.FilterButton.Size = new System.Drawing.Size(52, 19);
            this.FilterButton.TabIndex = 44;
            this.FilterButton.Text = "DelLog";
            this.FilterButton.UseVisualStyleBackColor = true;
            this.FilterButton.Click += new System.EventHandler(this.ClearJournalTable);
            // 
            // QuickButton
            // 
            this.QuickButton.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.QuickButton.Location = new System.Drawing.Point(131, 148);
            this.QuickButton.Name = "BtnMnge";
            this.QuickButton.Size = new System.Drawing.Size(59, 17);
            this.QuickButton.TabIndex = 43;
            this.QuickButton.Text = "DelMnge";
            this.QuickButton.UseVisualStyleBackColor = true;
            this.QuickButton.Click += new System.EventHandler(this.ClearManageTable);
            // 
            // PinButton
            // 
            this.PinButton.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PinButton.Location = new System.Drawing.Point(9, 148);
            this.PinButton.Name = "BtnCont";
            this.PinButton.Size = new System.Drawing.Size(58, 19);
            this.PinButton.TabIndex = 42;
            this.PinButton.Text = "DelCont";
            this.PinButton.UseVisualStyleBackColor = true;
            this.PinButton.Click += new System.EventHandler(this.ClearContTable);
            // 
            // FooterPanel
            // 
            this.FooterPanel._PropertyName = "NoTransForDebug";
            this.FooterPanel._Text = "NoTransForDebug";
            this.FooterPanel.AutoSize = true;
            this.FooterPanel.Location = new System.Drawing.Point(20, 47);
            this.FooterPanel.Name = "cBxNoTrans";
            this.FooterPanel.Size = new System.Drawing.Size(116, 16);
            this.FooterPanel.TabIndex = 41;
            this.FooterPanel.Text = "NoTransForDebug";
            this.FooterPanel.UseVisualStyleBackColor = true;
            this.FooterPanel.Click += new System.EventHandler(this.SetNoTransForDebug);
            // 
            // SidePanel
            // 
            this.SidePanel._PropertyName = "ViewStyle";
            this.SidePanel._Text = "ViewStyle";
            this.SidePanel.AutoSize = true;
            this.SidePanel.Location = new System.Drawing.Point(20, 33);
            this.SidePanel.Name = "cBxViewStyle";
            this.SidePanel.Size = new System.Drawing.Size(75, 16);
            this.SidePanel.TabIndex = 40;
            this.SidePanel.Text = "ViewStyle";
            this.SidePanel.UseVisualStyleBackColor = true;
            // 
            // StatusPanel
            // 
            this.StatusPanel._PropertyName = "CheckMode";
            this.StatusPanel._Text = "CheckMode";
            this.StatusPanel.AutoSize = true;
            this.StatusPanel.Location = new System.Drawing.Point(20, 19);
            this.StatusPanel.Name = "CBXChckMode";
            this.StatusPanel.Size = new System.Drawing.Size(83, 16);
            this.StatusPanel.TabIndex = 1;
            this.StatusPanel.Text = "CheckMode";
            this.StatusPanel.UseVisualStyleBackColor = true;
            // 
            // ToolPanel
            // 
            this.ToolPanel._PropertyName = "DevelopMode";
            this.ToolPanel._Text = "DevelopMode";
            this.ToolPanel.AutoSize = true;
            this.ToolPanel.Location = new System.Drawing.Point(20, 5);
            this.ToolPanel.Name = "CBXDevelopMode";
            this.ToolPanel.Size = new System.Drawing.Size(92, 16);
            this.ToolPanel.TabIndex = 0;
            this.ToolPanel.Text = "DevelopMode";
            this.ToolPanel.UseVisualStyleBackColor = true;
            // 
            // tabMy
            // 
            this.tabMy.Location = new System.Drawing.Point(4, 26);
            this.tabMy.Name = "tabMy";
            this.tabMy.Padding = new System.Windows.Forms.Padding(3);
            this.tabMy.Size = new System.Drawing.Size(257, 637);
            this.tabMy.TabIndex = 3;
            this.tabMy.Text = AlneNix.MessageTranslator.TransMsg(29022);
            this.tabMy.UseVisualStyleBackColor = true;
            this.tabMy.Click += new System.EventHandler(this.FocusMainTabs);
            // 
            // tabTrVw
            // 
            this.tabTrVw.Controls.Add(this.NavTree);
            this.tabTrVw.Location = new System.Drawing.Point(4, 26);
            this.tabTrVw.Name = "tabTrVw";
            this.tabTrVw.Padding = new System.Windows.Forms.Padding(3);
            this.tabTrVw.Size = new System.Drawing.Size(257, 637);
            this.tabTrVw.TabIndex = 2;
            this.tabTrVw.Text = AlneNix.MessageTranslator.TransMsg(29023);
            this.tabTrVw.UseVisualStyleBackColor = true;
            // 
            // NavTree
            // 
            this.NavTree.ContextMenuStrip = this.TxMenuFrm;
            this.NavTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NavTree.ImageIndex = 0;
            this.NavTree.ImageList = this.ImageForMenu;
            this.NavTree.Location = new System.Drawing.Point(3, 3);
            this.NavTree.Name = "TrVw";
            this.NavTree.SelectedImageIndex = 0;
            this.NavTree.Size = new System.Drawing.Size(251, 631);
            this.NavTree.TabIndex = 0;
            this.NavTree.Click += new System.EventHandler(this.FocusMainTabs);
            this.NavTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TreeNodeDoubleClick);
            // 
            // TxMenuFrm
            // 
            this.TxMenuFrm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ProjectMenu,
            this.ReportMenu,
            this.SortMenu,
            this.SearchMenu,
            this.ImportMenu,
            this.SettingsMenu,
            this.UserMenu,
            this.AlertMenu,
            this.MailMenu,
            this.ChartMenu,
            this.ArchiveMenu,
            this.HelpMenu,
            this.FileMenu,
            this.AuditMenu,
            this.RestoreMenu,
            this.EditMenu});
            this.TxMenuFrm.Name = "TxMenuFrm";
            this.TxMenuFrm.Size = new System.Drawing.Size(214, 356);
            this.TxMenuFrm.Text = "TxMenuFrm";
            // 
            // ProjectMenu
            // 
            this.ProjectMenu.Name = "MenuClose";
            this.ProjectMenu.Size = new System.Drawing.Size(213, 22);
            this.ProjectMenu.Text = AlneNix.MessageTranslator.TransMsg(3415);
            this.ProjectMenu.Click += new System.EventHandler(this.CloseButtonClicked);
            // 
            // ReportMenu
            // 
            this.ReportMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ViewMenu,
            this.ToolsMenu});
            this.ReportMenu.Name = "MenuSettei";
            this.ReportMenu.Size = new System.Drawing.Size(213, 22);
            this.ReportMenu.Text = AlneNix.MessageTranslator.TransMsg(29024);
            // 
            // ViewMenu
            // 
            this.ViewMenu.Name = "MenuDesign";
            this.ViewMenu.Size = new System.Drawing.Size(200, 22);
            this.ViewMenu.Text = AlneNix.MessageTranslator.TransMsg(29025);
            this.ViewMenu.Click += new System.EventHandler(this.EnableNormalMode);
            // 
            // ToolsMenu
            // 
            this.ToolsMenu.Name = "MenuBtnhenkouEnd";
            this.ToolsMenu.Size = new System.Drawing.Size(200, 22);
            this.ToolsMenu.Text = AlneNix.MessageTranslator.TransMsg(29026);
            this.ToolsMenu.Click += new System.EventHandler(this.EnableEditMode);
            // 
            // SortMenu
            // 
            this.SortMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GroupMenu,
            this.PrintMenu,
            this.ThemeMenu,
            this.ZoomMenu,
            this.LayoutMenu,
            this.LanguageMenu,
            this.StatusMenu,
            this.PreviewMenu});
            this.SortMenu.Name = "MenuState";
            this.SortMenu.Size = new System.Drawing.Size(213, 22);
            this.SortMenu.Text = AlneNix.MessageTranslator.TransMsg(33195);
            // 
            // GroupMenu
            // 
            this.GroupMenu.Name = "MenuMax";
            this.GroupMenu.Size = new System.Drawing.Size(208, 22);
            this.GroupMenu.Text = AlneNix.MessageTranslator.TransMsg(33196);
            this.GroupMenu.Click += new System.EventHandler(this.ArrangeWindowsAsStyled);
            // 
            // PrintMenu
            // 
            this.PrintMenu.Name = "MenuNomal";
            this.PrintMenu.Size = new System.Drawing.Size(208, 22);
            this.PrintMenu.Text = AlneNix.MessageTranslator.TransMsg(33197);
            this.PrintMenu.Click += new System.EventHandler(this.ArrangeWindowsAsStyled);
            // 
            // ThemeMenu
            // 
            this.ThemeMenu.Name = "MenuSeiretu";
            this.ThemeMenu.Size = new System.Drawing.Size(208, 22);
            this.ThemeMenu.Text = AlneNix.MessageTranslator.TransMsg(33198);
            this.ThemeMenu.Click += new System.EventHandler(this.ArrangeWindowsAsStyled);
            // 
            // ZoomMenu
            // 
            this.ZoomMenu.Name = "MenuYoko";
            this.ZoomMenu.Size = new System.Drawing.Size(208, 22);
            this.ZoomMenu.Text = AlneNix.MessageTranslator.TransMsg(33199);
            this.ZoomMenu.Click += new System.EventHandler(this.TileWindows);
            // 
            // LayoutMenu
            // 
            this.LayoutMenu.Name = "MenuTate";
            this.LayoutMenu.Size = new System.Drawing.Size(208, 22);
            this.LayoutMenu.Text = AlneNix.MessageTranslator.TransMsg(33200);
            this.LayoutMenu.Click += new System.EventHandler(this.TileWindows);
            // 
            // LanguageMenu
            // 
            this.LanguageMenu.Name = "MenuYoko2";
            this.LanguageMenu.Size = new System.Drawing.Size(208, 22);
            this.LanguageMenu.Text = AlneNix.MessageTranslator.TransMsg(33201);
            this.LanguageMenu.Click += new System.EventHandler(this.TileWindows);
            // 
            // StatusMenu
            // 
            this.StatusMenu.Name = "MenuTate2";
            this.StatusMenu.Size = new System.Drawing.Size(208, 22);
            this.StatusMenu.Text = AlneNix.MessageTranslator.TransMsg(33202);
            this.StatusMenu.Click += new System.EventHandler(this.TileWindows);
            // 
            // PreviewMenu
            // 
            this.PreviewMenu.Name = "MenuMini";
            this.PreviewMenu.Size = new System.Drawing.Size(208, 22);
            this.PreviewMenu.Text = AlneNix.MessageTranslator.TransMsg(5157);
            this.PreviewMenu.Click += new System.EventHandler(this.ArrangeWindowsAsStyled);
            // 
            // SearchMenu
            // 
            this.SearchMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FilterMenu,
            this.ExportMenu});
            this.SearchMenu.Name = "MenuViewStyle";
            this.SearchMenu.Size = new System.Drawing.Size(213, 22);
            this.SearchMenu.Text = AlneNix.MessageTranslator.TransMsg(26556);
            // 
            // FilterMenu
            // 
            this.FilterMenu.Name = "MenuMDIStyle";
            this.FilterMenu.Size = new System.Drawing.Size(240, 22);
            this.FilterMenu.Text = AlneNix.MessageTranslator.TransMsg(29027);
            this.FilterMenu.Click += new System.EventHandler(this.SwitchViewStyle);
            // 
            // ExportMenu
            // 
            this.ExportMenu.Name = "MenuSDIStyle";
            this.ExportMenu.Size = new System.Drawing.Size(240, 22);
            this.ExportMenu.Text = AlneNix.MessageTranslator.TransMsg(29028);
            this.ExportMenu.Click += new System.EventHandler(this.SwitchViewStyle);
            // 
            // ImportMenu
            // 
            this.ImportMenu.Name = "MenuLogVw";
            this.ImportMenu.Size = new System.Drawing.Size(213, 22);
            this.ImportMenu.Text = AlneNix.MessageTranslator.TransMsg(43993);
            this.ImportMenu.Click += new System.EventHandler(this.ShowLogView);
            // 
            // SettingsMenu
            // 
            this.SettingsMenu.Name = "MenuTuujyouMode";
            this.SettingsMenu.Size = new System.Drawing.Size(213, 22);
            this.SettingsMenu.Text = AlneNix.MessageTranslator.TransMsg(29029);
            this.SettingsMenu.Click += new System.EventHandler(this.OnRestartClick);
            // 
            // UserMenu
            // 
            this.UserMenu.Name = "MenuClearDoing";
            this.UserMenu.Size = new System.Drawing.Size(213, 22);
            this.UserMenu.Text = AlneNix.MessageTranslator.TransMsg(29030);
            this.UserMenu.Click += new System.EventHandler(this.ReleaseDoingEntries);
            // 
            // AlertMenu
            // 
            this.AlertMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NoticeMenu,
            this.LogMenu,
            this.ReviewMenu});
            this.AlertMenu.Name = "MenuStopOtherClient";
            this.AlertMenu.Size = new System.Drawing.Size(213, 22);
            this.AlertMenu.Text = AlneNix.MessageTranslator.TransMsg(36682);
            // 
            // NoticeMenu
            // 
            this.NoticeMenu.Name = "MenuStopOtherStart";
            this.NoticeMenu.Size = new System.Drawing.Size(170, 22);
            this.NoticeMenu.Text = AlneNix.MessageTranslator.TransMsg(36689);
            this.NoticeMenu.Click += new System.EventHandler(this.EditShutDownMessage);
            // 
            // LogMenu
            // 
            this.LogMenu.Name = "MenuStopOtherStop";
            this.LogMenu.Size = new System.Drawing.Size(170, 22);
            this.LogMenu.Text = AlneNix.MessageTranslator.TransMsg(36690);
            this.LogMenu.Click += new System.EventHandler(this.MenuStopOtherStop_Click);
            // 
            // ReviewMenu
            // 
            this.ReviewMenu.Name = "MenuStopLoginChk";
            this.ReviewMenu.Size = new System.Drawing.Size(170, 22);
            this.ReviewMenu.Text = AlneNix.MessageTranslator.TransMsg(43994);
            this.ReviewMenu.Click += new System.EventHandler(this.ShowUsageCount);
            // 
            // MailMenu
            // 
            this.MailMenu.Name = "MenuClearMailServer";
            this.MailMenu.Size = new System.Drawing.Size(213, 22);
            this.MailMenu.Text = AlneNix.MessageTranslator.TransMsg(41177);
            this.MailMenu.Click += new System.EventHandler(this.ClearMailIfEnabled);
            // 
            // ChartMenu
            // 
            this.ChartMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GraphMenu,
            this.TableMenu,
            this.MapMenu});
            this.ChartMenu.Name = "MenuBoard";
            this.ChartMenu.Size = new System.Drawing.Size(213, 22);
            this.ChartMenu.Text = AlneNix.MessageTranslator.TransMsg(39345);
            // 
            // GraphMenu
            // 
            this.GraphMenu.Name = "MenuBoardShow";
            this.GraphMenu.Size = new System.Drawing.Size(104, 22);
            this.GraphMenu.Text = AlneNix.MessageTranslator.TransMsg(3927);
            this.GraphMenu.Click += new System.EventHandler(this.ShowEditBoard);
            // 
            // TableMenu
            // 
            this.TableMenu.Name = "MenuBoardTouroku";
            this.TableMenu.Size = new System.Drawing.Size(104, 22);
            this.TableMenu.Text = AlneNix.MessageTranslator.TransMsg(27);
            this.TableMenu.Click += new System.EventHandler(this.SaveEditBoard);
            // 
            // MapMenu
            // 
            this.MapMenu.Name = "MenuBoardClose";
            this.MapMenu.Size = new System.Drawing.Size(104, 22);
            this.MapMenu.Text = AlneNix.MessageTranslator.TransMsg(3859);
            this.MapMenu.Click += new System.EventHandler(this.HideEditBoard);
            // 
            // ArchiveMenu
            // 
            this.ArchiveMenu.Name = "MenuSystemInfo";
            this.ArchiveMenu.Size = new System.Drawing.Size(213, 22);
            this.ArchiveMenu.Text = AlneNix.MessageTranslator.TransMsg(41635);
            this.ArchiveMenu.Click += new System.EventHandler(this.ShowSummary);
            // 
            // HelpMenu
            // 
            this.HelpMenu.Name = "MenuSupportCenter";
            this.HelpMenu.Size = new System.Drawing.Size(213, 22);
            this.HelpMenu.Text = AlneNix.MessageTranslator.TransMsg(29031);
            this.HelpMenu.Click += new System.EventHandler(this.ShowTelephone);
            // 
            // FileMenu
            // 
            this.FileMenu.Name = "MenuHelp";
            this.FileMenu.Size = new System.Drawing.Size(213, 22);
            this.FileMenu.Text = AlneNix.MessageTranslator.TransMsg(3865);
            this.FileMenu.Click += new System.EventHandler(this.MenuHelp_Click);
            // 
            // AuditMenu
            // 
            this.AuditMenu.Name = "MenuUserQA";
            this.AuditMenu.Size = new System.Drawing.Size(213, 22);
            this.AuditMenu.Text = AlneNix.MessageTranslator.TransMsg(40203);
            this.AuditMenu.Click += new System.EventHandler(this.OpenUserQA);
            // 
            // RestoreMenu
            // 
            this.RestoreMenu.Name = "MenuFrmClose";
            this.RestoreMenu.Size = new System.Drawing.Size(213, 22);
            this.RestoreMenu.Text = AlneNix.MessageTranslator.TransMsg(41394);
            this.RestoreMenu.Click += new System.EventHandler(this.ConfirmCloseAllForms);
            // 
            // EditMenu
            // 
            this.EditMenu.Name = "MenuSaikidou";
            this.EditMenu.Size = new System.Drawing.Size(213, 22);
            this.EditMenu.Text = AlneNix.MessageTranslator.TransMsg(5156);
            this.EditMenu.Click += new System.EventHandler(this.ConfirmRestart);
            // 
            // ImageForMenu
            // 
            this.ImageForMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageForMenu.ImageStream")));
            this.ImageForMenu.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageForMenu.Images.SetKeyName(0, "Folder.png");
            this.ImageForMenu.Images.SetKeyName(1, "Func.png");
            this.ImageForMenu.Images.SetKeyName(2, "Stop.png");
            this.ImageForMenu.Images.SetKeyName(3, "Teikei.ico");
            this.ImageForMenu.Images.SetKeyName(4, "Keikaku.png");
            this.ImageForMenu.Images.SetKeyName(5, "Sizai.png");
            this.ImageForMenu.Images.SetKeyName(6, "seisan.png");
            this.ImageForMenu.Images.SetKeyName(7, "Eigyou.png");
            this.ImageForMenu.Images.SetKeyName(8, "Shukka.ico");
            this.ImageForMenu.Images.SetKeyName(9, "Genka.ico");
            this.ImageForMenu.Images.SetKeyName(10, "Master.ico");
            this.ImageForMenu.Images.SetKeyName(11, "DataKanri.png");
            this.ImageForMenu.Images.SetKeyName(12, "DataKousin.png");
            this.ImageForMenu.Images.SetKeyName(13, "users.ico");
            this.ImageForMenu.Images.SetKeyName(14, "Keys.ico");
            this.ImageForMenu.Images.SetKeyName(15, "SystemControl.png");
            this.ImageForMenu.Images.SetKeyName(16, "dbs.ico");
            this.ImageForMenu.Images.SetKeyName(17, "GyoumSettei.png");
            this.ImageForMenu.Images.SetKeyName(18, "Nichijyou.png");
            this.ImageForMenu.Images.SetKeyName(19, "Settei.png");
            this.ImageForMenu.Images.SetKeyName(20, "Opt.png");
            this.ImageForMenu.Images.SetKeyName(21, "Top.png");
            this.ImageForMenu.Images.SetKeyName(22, "Siborikomi.png");
            this.ImageForMenu.Images.SetKeyName(23, "MentLog.png");
            this.ImageForMenu.Images.SetKeyName(24, "Chart.png");
            this.ImageForMenu.Images.SetKeyName(25, "Srvc.png");
            // 
            // tabEnv
            // 
            this.tabEnv.Controls.Add(this.BtnAllLevel);
            this.tabEnv.Controls.Add(this.BtnMentLog);
            this.tabEnv.Controls.Add(this.BtnEUser);
            this.tabEnv.Controls.Add(this.BtnEDatabase);
            this.tabEnv.Controls.Add(this.BtnEPrv);
            this.tabEnv.Controls.Add(this.BtnEGym);
            this.tabEnv.Controls.Add(this.BtnESys);
            this.tabEnv.Controls.Add(this.BtnClose3);
            this.tabEnv.Location = new System.Drawing.Point(4, 26);
            this.tabEnv.Name = "tabEnv";
            this.tabEnv.Padding = new System.Windows.Forms.Padding(3);
            this.tabEnv.Size = new System.Drawing.Size(257, 637);
            this.tabEnv.TabIndex = 4;
            this.tabEnv.Text = AlneNix.MessageTranslator.TransMsg(3402);
            this.tabEnv.UseVisualStyleBackColor = true;
            this.tabEnv.Click += new System.EventHandler(this.FocusMainTabs);
            // 
            // BtnAllLevel
            // 
            this.BtnAllLevel.Access = AlneNix.AppGlobals.AttribType.sys;
            this.BtnAllLevel._ForSet = true;
            this.BtnAllLevel._Func = null;
            this.BtnAllLevel._Image = ((System.Drawing.Image)(resources.GetObject("BtnAllLevel._Image")));
            this.BtnAllLevel._Text = AlneNix.MessageTranslator.TransMsg(45039);
            this.BtnAllLevel.BackColor = System.Drawing.SystemColors.Control;
            this.BtnAllLevel.Location = new System.Drawing.Point(16, 158);
            this.BtnAllLevel.Name = "BtnAllLevel";
            this.BtnAllLevel.Size = new System.Drawing.Size(170, 23);
            this.BtnAllLevel.TabIndex = 26;
            // 
            // BtnMentLog
            // 
            this.BtnMentLog.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnMentLog._ForSet = false;
            this.BtnMentLog._Func = null;
            this.BtnMentLog._Image = global::BRABERIO.Properties.Resources.MentLog;
            this.BtnMentLog._Text = AlneNix.MessageTranslator.TransMsg(36332);
            this.BtnMentLog.BackColor = System.Drawing.SystemColors.Control;
            this.BtnMentLog.Location = new System.Drawing.Point(16, 129);
            this.BtnMentLog.Name = "BtnMentLog";
            this.BtnMentLog.Size = new System.Drawing.Size(170, 23);
            this.BtnMentLog.TabIndex = 25;
            // 
            // BtnEUser
            // 
            this.BtnEUser.Access = AlneNix.AppGlobals.AttribType.sys;
            this.BtnEUser._ForSet = false;
            this.BtnEUser._Func = null;
            this.BtnEUser._Image = ((System.Drawing.Image)(resources.GetObject("BtnEUser._Image")));
            this.BtnEUser._Text = AlneNix.MessageTranslator.TransMsg(26412);
            this.BtnEUser.BackColor = System.Drawing.SystemColors.Control;
            this.BtnEUser.Location = new System.Drawing.Point(16, 42);
            this.BtnEUser.Name = "BtnEUser";
            this.BtnEUser.Size = new System.Drawing.Size(170, 23);
            this.BtnEUser.TabIndex = 24;
            // 
            // BtnEDatabase
            // 
            this.BtnEDatabase.Access = AlneNix.AppGlobals.AttribType.sys;
            this.BtnEDatabase._ForSet = false;
            this.BtnEDatabase._Func = null;
            this.BtnEDatabase._Image = ((System.Drawing.Image)(resources.GetObject("BtnEDatabase._Image")));
            this.BtnEDatabase._Text = AlneNix.MessageTranslator.TransMsg(8883);
            this.BtnEDatabase.BackColor = System.Drawing.SystemColors.Control;
            this.BtnEDatabase.Location = new System.Drawing.Point(16, 71);
            this.BtnEDatabase.Name = "BtnEDatabase";
            this.BtnEDatabase.Size = new System.Drawing.Size(170, 23);
            this.BtnEDatabase.TabIndex = 23;
            // 
            // BtnEPrv
            // 
            this.BtnEPrv.Access = AlneNix.AppGlobals.AttribType.prv;
            this.BtnEPrv._ForSet = true;
            this.BtnEPrv._Func = null;
            this.BtnEPrv._Image = ((System.Drawing.Image)(resources.GetObject("BtnEPrv._Image")));
            this.BtnEPrv._Text = AlneNix.MessageTranslator.TransMsg(45040);
            this.BtnEPrv.BackColor = System.Drawing.SystemColors.Control;
            this.BtnEPrv.Location = new System.Drawing.Point(16, 216);
            this.BtnEPrv.Name = "BtnEPrv";
            this.BtnEPrv.Size = new System.Drawing.Size(170, 23);
            this.BtnEPrv.TabIndex = 22;
            // 
            // BtnEGym
            // 
            this.BtnEGym.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnEGym._ForSet = true;
            this.BtnEGym._Func = null;
            this.BtnEGym._Image = ((System.Drawing.Image)(resources.GetObject("BtnEGym._Image")));
            this.BtnEGym._Text = AlneNix.MessageTranslator.TransMsg(45041);
            this.BtnEGym.BackColor = System.Drawing.SystemColors.Control;
            this.BtnEGym.Location = new System.Drawing.Point(16, 187);
            this.BtnEGym.Name = "BtnEGym";
            this.BtnEGym.Size = new System.Drawing.Size(170, 23);
            this.BtnEGym.TabIndex = 3;
            // 
            // BtnESys
            // 
            this.BtnESys.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnESys._ForSet = false;
            this.BtnESys._Func = null;
            this.BtnESys._Image = ((System.Drawing.Image)(resources.GetObject("BtnESys._Image")));
            this.BtnESys._Text = AlneNix.MessageTranslator.TransMsg(26425);
            this.BtnESys.BackColor = System.Drawing.SystemColors.Control;
            this.BtnESys.Location = new System.Drawing.Point(16, 100);
            this.BtnESys.Name = "BtnESys";
            this.BtnESys.Size = new System.Drawing.Size(170, 23);
            this.BtnESys.TabIndex = 2;
            // 
            // BtnClose3
            // 
            this.BtnClose3.Access = AlneNix.AppGlobals.AttribType.pub;
            this.BtnClose3._ForSet = false;
            this.BtnClose3._Func = null;
            this.BtnClose3._Image = ((System.Drawing.Image)(resources.GetObject("BtnClose3._Image")));
            this.BtnClose3._Text = AlneNix.MessageTranslator.TransMsg(28958);
            this.BtnClose3.BackColor = System.Drawing.SystemColors.Control;
            this.BtnClose3.Location = new System.Drawing.Point(16, 13);
            this.BtnClose3.Name = "BtnClose3";
            this.BtnClose3.Size = new System.Drawing.Size(170, 23);
            this.BtnClose3.TabIndex = 0;
            // 
            // TreeContextMenu
            // 
            this.TreeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemContextMenu,
            this.ListMenu});
            this.TreeContextMenu.Name = "MenuTrVw";
            this.TreeContextMenu.Size = new System.Drawing.Size(201, 48);
            // 
            // ItemContextMenu
            // 
            this.ItemContextMenu.Name = "MenuToMyPage";
            this.ItemContextMenu.Size = new System.Drawing.Size(200, 22);
            this.ItemContextMenu.Text = AlneNix.MessageTranslator.TransMsg(29034);
            this.ItemContextMenu.Click += new System.EventHandler(this.AddUserButton);
            // 
            // ListMenu
            // 
            this.ListMenu.Name = "MenuTrvHenkouEnd";
            this.ListMenu.Size = new System.Drawing.Size(200, 22);
            this.ListMenu.Text = AlneNix.MessageTranslator.TransMsg(29026);
            this.ListMenu.Click += new System.EventHandler(this.EnableEditMode);
            // 
            // TimerMenu
            // 
            this.TimerMenu.Tick += new System.EventHandler(this.TimerMenu_Tick);
            // 
            // ItemContextStrip
            // 
            this.ItemContextStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SyncMenu,
            this.BackupMenu,
            this.TreeMenu});
            this.ItemContextStrip.Name = "MenuMyBtn";
            this.ItemContextStrip.Size = new System.Drawing.Size(177, 70);
            // 
            // SyncMenu
            // 
            this.SyncMenu.Name = "MenuMyBtnClr";
            this.SyncMenu.Size = new System.Drawing.Size(176, 22);
            this.SyncMenu.Text = AlneNix.MessageTranslator.TransMsg(41567);
            this.SyncMenu.Click += new System.EventHandler(this.ChooseButtonColor);
            // 
            // BackupMenu
            // 
            this.BackupMenu.Name = "MenuMyBtnClrReset";
            this.BackupMenu.Size = new System.Drawing.Size(176, 22);
            this.BackupMenu.Text = AlneNix.MessageTranslator.TransMsg(41568);
            this.BackupMenu.Click += new System.EventHandler(this.ResetButtonColor);
            // 
            // TreeMenu
            // 
            this.TreeMenu.Name = "MenuMyBtnDelete";
            this.TreeMenu.Size = new System.Drawing.Size(176, 22);
            this.TreeMenu.Text = AlneNix.MessageTranslator.TransMsg(29035);
            this.TreeMenu.Click += new System.EventHandler(this.DeleteUserButton);
            // 
            // ImageForTreeView
            // 
            this.ImageForTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageForTreeView.ImageStream")));
            this.ImageForTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageForTreeView.Images.SetKeyName(0, AlneNix.MessageTranslator.TransMsg(29036));
            this.ImageForTreeView.Images.SetKeyName(1, AlneNix.MessageTranslator.TransMsg(29037));
            this.ImageForTreeView.Images.SetKeyName(2, AlneNix.MessageTranslator.TransMsg(29038));
            this.ImageForTreeView.Images.SetKeyName(3, AlneNix.MessageTranslator.TransMsg(29039));
            this.ImageForTreeView.Images.SetKeyName(4, AlneNix.MessageTranslator.TransMsg(29040));
            this.ImageForTreeView.Images.SetKeyName(5, "05hikae.bmp");
            this.ImageForTreeView.Images.SetKeyName(6, AlneNix.MessageTranslator.TransMsg(29041));
            this.ImageForTreeView.Images.SetKeyName(7, AlneNix.MessageTranslator.TransMsg(29042));
            this.ImageForTreeView.Images.SetKeyName(8, AlneNix.MessageTranslator.TransMsg(29043));
            this.ImageForTreeView.Images.SetKeyName(9, AlneNix.MessageTranslator.TransMsg(29044));
            this.ImageForTreeView.Images.SetKeyName(10, AlneNix.MessageTranslator.TransMsg(29045));
            this.ImageForTreeView.Images.SetKeyName(11, AlneNix.MessageTranslator.TransMsg(29046));
            this.ImageForTreeView.Images.SetKeyName(12, AlneNix.MessageTranslator.TransMsg(29047));
            this.ImageForTreeView.Images.SetKeyName(13, AlneNix.MessageTranslator.TransMsg(29048));
            this.ImageForTreeView.Images.SetKeyName(14, AlneNix.MessageTranslator.TransMsg(29049));
            this.ImageForTreeView.Images.SetKeyName(15, AlneNix.MessageTranslator.TransMsg(29050));
            this.ImageForTreeView.Images.SetKeyName(16, AlneNix.MessageTranslator.TransMsg(29051));
            this.ImageForTreeView.Images.SetKeyName(17, AlneNix.MessageTranslator.TransMsg(37999));
            this.ImageForTreeView.Images.SetKeyName(18, AlneNix.MessageTranslator.TransMsg(38000));
            this.ImageForTreeView.Images.SetKeyName(19, "Folder.png");
            this.ImageForTreeView.Images.SetKeyName(20, "Karimono.png");
            // 
            // TimerAuto
            // 
            this.TimerAuto.Tick += new System.EventHandler(this.TimerAuto_Tick);
            // 
            // ImageForHikaku
            // 
            this.ImageForHikaku.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageForHikaku.ImageStream")));
            this.ImageForHikaku.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageForHikaku.Images.SetKeyName(0, "Maru.png");
            this.ImageForHikaku.Images.SetKeyName(1, "MaruA.png");
            this.ImageForHikaku.Images.SetKeyName(2, "Batu.png");
            this.ImageForHikaku.Images.SetKeyName(3, "BatuA.png");
            this.ImageForHikaku.Images.SetKeyName(4, "Sankaku.png");
            this.ImageForHikaku.Images.SetKeyName(5, "SankakuA.png");
            this.ImageForHikaku.Images.SetKeyName(6, AlneNix.MessageTranslator.TransMsg(38083));
            this.ImageForHikaku.Images.SetKeyName(7, AlneNix.MessageTranslator.TransMsg(38084));
            this.ImageForHikaku.Images.SetKeyName(8, "MinusBl.png");
            this.ImageForHikaku.Images.SetKeyName(9, "MinusA.png");
            this.ImageForHikaku.Images.SetKeyName(10, "Plus.png");
            this.ImageForHikaku.Images.SetKeyName(11, "PlusA.png");
            this.ImageForHikaku.Images.SetKeyName(12, AlneNix.MessageTranslator.TransMsg(29041));
            this.ImageForHikaku.Images.SetKeyName(13, "shikaku.png");
            this.ImageForHikaku.Images.SetKeyName(14, "S_Seiban.png");
            // 
            // TxMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(265, 720);
            this.ContextMenuStrip = this.TxMenuFrm;
            this.Controls.Add(this.tabC);
            this.Controls.Add(this.pnlHeader);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.KeyPreview = true;
            this.Name = "TxMenu";
            this.Text = AlneNix.MessageTranslator.TransMsg(43992);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfirmAndClose);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SaveFormState);
            this.Load += new System.EventHandler(this.OnLoadInit);
            this.Shown += new System.EventHandler(this.OnShownAutoTask);
            this.SizeChanged += new System.EventHandler(this.ResizeButtons);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxMenu_KeyDown);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.tabC.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tabMain.PerformLayout();
            this.HostPanel.ResumeLayout(false);
            this.HostPanel.PerformLayout();
            this.tabTrVw.ResumeLayout(false);
            this.TxMenuFrm.ResumeLayout(false);
            this.tabEnv.ResumeLayout(false);
            this.TreeContextMenu.ResumeLayout(false);
            this.ItemContextStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sits at the same position as lblVer and lblReceived and starts hidden; whichever red
        /// label is shown covers the version text.
        /// </summary>
        private Label LblKyousei;
        /// <summary>
        /// Starts hidden. Each check box binds through its _PropertyName string, not its field
        /// name, so renaming a field leaves the binding unchanged.
        /// </summary>
        private Panel HostPanel;
        /// <summary>
        /// Also serves as the whole form's context menu, so its items appear both on the tree and
        /// on the form.
        /// </summary>
        public ContextMenuStrip TxMenuFrm;
        /// <summary>
        /// NavTree uses index 0 for its default and selected images, so reordering these keys
        /// changes every node icon set by index.
        /// </summary>
        public ImageList ImageForMenu;
        /// <summary>
        /// Ticks only after Enabled is set and an interval is chosen; neither is set here.
        /// </summary>
        private System.Windows.Forms.Timer TimerMenu;
    }
}
