/*
 * The MDI main window that hosts a DockPanel filling its client area. On load it restores its
 * saved position and size from the client store. On first show it takes the context menu and key
 * handler from MainForm6's instance. On closing it runs checks that can cancel the close, may roll
 * back an open ledger transaction, and saves its position. Once closed it exits the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;

using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry;

public class MainForm2 : Form
{
  public static MainForm2 Instance;

  public DockContent DockManager;

  public ContStore Translator = AppStartup.ClientDb;

  private AppUtilities ui = AppStartup.Ui;

  private FormManager formManager = SharedState.Vocabulary;

  private IContainer components;

  public DockPanel dockPanel1;

  public MainForm2()
  {
    InitializeComponent();
  }

  private void MainForm2_Load(object sender, EventArgs e)
  {
    // The key is the form's Name, "BaseFrm", with "FormPos" and "Local", the same keys FormClosing
    // writes, so the saved position round-trips.
    string Get_Pos_StringPlane = Translator.GetTxt(Name, "FormPos", "Local", "", AppGlobals.AttribType.prv);
    formManager.SetPositionAndSize(this, Get_Pos_StringPlane, 0.95m, 0.95m);
    DockManager = new DockContent();
  }

  private void MainForm2_Shown(object sender, EventArgs e)
  {
    ContextMenuStrip = MainForm6.Instance.TxMenuFrm;
    KeyDown += MainForm6.Instance.TxMenu_KeyDown;
  }

  private void MainForm2_FormClosed(object sender, FormClosedEventArgs e)
  {
    try
    {
      // Exceptions are swallowed so a failing exit does not escape the closed event.
      AppStartup.Ui.ApplicationExit(true);
    }
    catch (Exception)
    {
    }
  }

  private void MainForm2_FormClosing(object sender, FormClosingEventArgs e)
  {
    try
    {
      // Paired with EndF in the finally block, so EndF runs even on the early returns below.
      SharedState.ErrF.BeginF();
      // The checks run in order, and the first one that refuses stops the close. A transaction
      // with the counter visible blocks closing, while one without the batch panel visible is
      // rolled back and the close goes ahead.
      if (!e.Cancel && SharedState.Vocabulary.CheckShuuchuuReading(MessageTranslator.TransMsg(39212)))
      {
        e.Cancel = true;
        return;
      }
      if (!e.Cancel && AppStartup.LedgerDb.InTrans() && formManager.CheckCounterVisible())
      {
        ui.MsgS(MessageTranslator.TransMsg(31152) + "\r\n" + MessageTranslator.TransMsg(33120) + AppStartup.LedgerDb._ActTransName + "\r\n\r\n" + MessageTranslator.TransMsg(42937));
        e.Cancel = true;
        return;
      }
      if (!SharedState.Vocabulary.MentFormClosing(sender, e))
      {
        e.Cancel = true;
        return;
      }
      if (!e.Cancel && AppStartup.LedgerDb.InTrans() && !formManager.CheckPnlTransPnlIkkatuVisible())
      {
        ui.MsgS(MessageTranslator.TransMsg(42994) + "\r\n" + MessageTranslator.TransMsg(37997) + " = " + AppStartup.LedgerDb._ActTransName + "\r\n\r\n" + MessageTranslator.TransMsg(42995));
        ((SqlBuilder)AppStartup.LedgerDb).RBTrans(AppStartup.LedgerDb._ActTransName);
      }
      // Position is saved only in the Normal state, so closing while maximized or minimized keeps
      // the previously stored position.
      if (base.WindowState == FormWindowState.Normal)
      {
        string Get_Pos_StringPlane = formManager.GetPositionString(this);
        Translator.SetTxt(AppGlobals.MyUserID, Name, "FormPos", "Local", Get_Pos_StringPlane, AppGlobals.AttribType.prv);
      }
    }
    finally
    {
      SharedState.ErrF.EndF();
    }
  }

  private void MainForm2_Activated(object sender, EventArgs e)
  {
    _ = MainForm6.Instance;
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
    WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
    WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
    WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
    WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
    WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
    WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
    WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
    WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
    WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
    WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
    WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
    WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
    WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
    WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
    dockPanel1 = new DockPanel();
    SuspendLayout();
    dockPanel1.ActiveAutoHideContent = null;
    dockPanel1.BackColor = System.Drawing.SystemColors.AppWorkspace;
    dockPanel1.Dock = DockStyle.Fill;
    dockPanel1.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
    dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
    dockPanel1.Location = new System.Drawing.Point(0, 0);
    dockPanel1.Name = "dockPanel1";
    dockPanel1.RightToLeftLayout = true;
    dockPanel1.Size = new System.Drawing.Size(593, 389);
    dockPanelGradient.EndColor = SystemColors.ControlLight;
    dockPanelGradient.StartColor = SystemColors.ControlLight;
    autoHideStripSkin.DockStripGradient = dockPanelGradient;
    tabGradient.EndColor = SystemColors.Control;
    tabGradient.StartColor = SystemColors.Control;
    tabGradient.TextColor = SystemColors.ControlDarkDark;
    autoHideStripSkin.TabGradient = tabGradient;
    dockPanelSkin.AutoHideStripSkin = autoHideStripSkin;
    tabGradient2.EndColor = SystemColors.ControlLightLight;
    tabGradient2.StartColor = SystemColors.ControlLightLight;
    tabGradient2.TextColor = SystemColors.ControlText;
    dockPaneStripGradient.ActiveTabGradient = tabGradient2;
    dockPanelGradient2.EndColor = SystemColors.Control;
    dockPanelGradient2.StartColor = SystemColors.Control;
    dockPaneStripGradient.DockStripGradient = dockPanelGradient2;
    tabGradient3.EndColor = SystemColors.ControlLight;
    tabGradient3.StartColor = SystemColors.ControlLight;
    tabGradient3.TextColor = SystemColors.ControlText;
    dockPaneStripGradient.InactiveTabGradient = tabGradient3;
    dockPaneStripSkin.DocumentGradient = dockPaneStripGradient;
    tabGradient4.EndColor = SystemColors.ActiveCaption;
    tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
    tabGradient4.StartColor = SystemColors.GradientActiveCaption;
    tabGradient4.TextColor = SystemColors.ActiveCaptionText;
    dockPaneStripToolWindowGradient.ActiveCaptionGradient = tabGradient4;
    tabGradient5.EndColor = SystemColors.Control;
    tabGradient5.StartColor = SystemColors.Control;
    tabGradient5.TextColor = SystemColors.ControlText;
    dockPaneStripToolWindowGradient.ActiveTabGradient = tabGradient5;
    dockPanelGradient3.EndColor = SystemColors.ControlLight;
    dockPanelGradient3.StartColor = SystemColors.ControlLight;
    dockPaneStripToolWindowGradient.DockStripGradient = dockPanelGradient3;
    tabGradient6.EndColor = SystemColors.GradientInactiveCaption;
    tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
    tabGradient6.StartColor = SystemColors.GradientInactiveCaption;
    tabGradient6.TextColor = SystemColors.ControlText;
    dockPaneStripToolWindowGradient.InactiveCaptionGradient = tabGradient6;
    tabGradient7.EndColor = Color.Transparent;
    tabGradient7.StartColor = Color.Transparent;
    tabGradient7.TextColor = SystemColors.ControlDarkDark;
    dockPaneStripToolWindowGradient.InactiveTabGradient = tabGradient7;
    dockPaneStripSkin.ToolWindowGradient = dockPaneStripToolWindowGradient;
    dockPanelSkin.DockPaneStripSkin = dockPaneStripSkin;
    dockPanel1.TabIndex = 1;
    dockPanel1.Theme = new VS2005Theme();
    base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
    base.AutoScaleMode = AutoScaleMode.Font;
    base.ClientSize = new System.Drawing.Size(593, 389);
    base.Controls.Add(dockPanel1);
    base.IsMdiContainer = true;
    base.Name = "BaseFrm";
    base.Activated += MainForm2_Activated;
    base.FormClosing += MainForm2_FormClosing;
    base.FormClosed += MainForm2_FormClosed;
    base.Load += MainForm2_Load;
    base.Shown += MainForm2_Shown;
    ResumeLayout(false);
  }
}
