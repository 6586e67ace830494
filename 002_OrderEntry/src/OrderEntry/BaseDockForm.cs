/*
 * A dockable base form that takes shared service objects from AppStartup and SharedState when it
 * is built. On Load it applies font settings, logs the opening, restores the saved position and
 * adjusts TransactionPanel headers. When it is shown it colours panel title buttons for a fixed
 * set of singleton forms and checks nested panels. Load can only set CloseFormWithErr, and Shown,
 * which runs after Load, is where the form closes. On closing it saves the position of a floating
 * window and resets the colour of the menu control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry {
  public class BaseDockForm : DockContent {

    /// <summary>
    /// Built in the constructor with this form as its argument, and bound to DataBinder there
    /// before InitializeComponent runs.
    /// </summary>
    public UserSettings DataSource;
    public BindingSource DataBinder = new BindingSource();

    /// <summary>
    /// Set in Load, so it is null before the form loads.
    /// </summary>
    public FuncPermissionManager RecordState;

    public object MenuControl = null;
    /// <summary>
    /// When this is null, nothing is logged on open or close.
    /// </summary>
    public FuncItem ThisFunc = null;
    /// <summary>
    /// Set in Load and read in Shown, so a failed check closes the form only after it has been
    /// shown.
    /// </summary>
    protected bool CloseFormWithErr = false;

    private System.ComponentModel.IContainer components = null;
    public ToolTip Hint;

    /// <summary>
    /// These initializers read the shared objects once, before the constructor body runs, and later
    /// reassignment of those static members is not seen by this instance.
    /// </summary>
    public InventoryCalculator listHelper = AppStartup.LedgerDb;
    public ContStore ConfigReader = AppStartup.ClientDb;
    public AppUtilities ColorHelper = AppStartup.Ui;
    public FormManager LayoutManager = SharedState.Vocabulary;
    public ServiceConfig FontHelper = AppStartup.Config;
    public global::AlneNix.AppSettings DisplaySettings = AppStartup.Network;

    public BaseDockForm() {
      DataSource = new UserSettings(this);
      DataBinder.DataSource = DataSource;
      InitializeComponent();
      MainForm2 frmMenu = MainForm2.Instance;
    }

    /// <summary>
    /// The Load handler, wired in InitializeComponent.
    /// </summary>
    private void frmNV40_Load(object sender, EventArgs e) {
      // The designer also creates the form, and in that case all runtime setup is skipped.
      if(this.DesignMode) {
        return;
      }
      // The test reads sizes from DisplaySettings, but the sizes passed on come from AppGlobals.
      // With both sizes at 1 and no system font name, fonts are left alone.
      if(DisplaySettings.FontSizeSys > 1 ||
         DisplaySettings.FontSizeData > 1 ||
         AppGlobals.FontNameSys.isNotNull()) {
        LayoutManager.SetFontSizeAll(this, AppGlobals.FontSizeSys, AppGlobals.FontSizeData);
      }
      if(ThisFunc != null) {
        AppStartup.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43422), true);
      }
      // The saved bounds are found by the form's Name under the "FormPos" key in the "Local"
      // section and handed as text to SetPositionAndSize.
      string strXywh = ConfigReader.GetTxt(this.Name, "FormPos", 
                                 "Local", "", AppGlobals.AttribType.prv);
      LayoutManager.SetPositionAndSize(this, strXywh);
      // Only direct children are scanned, so a TransactionPanel nested inside another control is
      // not adjusted.
      foreach(Control con in this.Controls) {
        if(con is TransactionPanel) {
          TransactionPanel pnl = (TransactionPanel)con;
          // The minimize button is removed from the header before SetBtns runs, so SetBtns works
          // on the reduced item list.
          pnl.Header.Items.Remove(pnl.BtnMini);
          pnl.SetBtns();
        }
      }
      RecordState = AppStartup.Sessions;
      // The check runs only when this form is the EnvReCalcForm singleton, and a false result from
      // CaleCheck marks the form to be closed in Shown.
      if(TextExtensions.In(this,
         EnvReCalcForm.Instance)) {
        CloseFormWithErr = !LayoutManager.CaleCheck();
        if(CloseFormWithErr) {
          return;
        }
      }
    }

    private void frmNV40_FormClosing(object sender, FormClosingEventArgs e) {
      // With ViewStyle 1, the form takes focus and validates its active control, so that control's
      // validation runs before the window goes away.
      if(DisplaySettings.ViewStyle == 1) {
        this.Focus();
        this.Validate();
      }
      // Bounds are saved only for a floating window in normal state, so docked, minimized or
      // maximized layouts do not overwrite them.
      if(this.Dock == DockStyle.None && this.WindowState == FormWindowState.Normal) {
        LayoutManager.WriteXywh(this, "NONE");
      }
      LayoutManager.SetMenuControlClosedColor(MenuControl);
    }

    /// <summary>
    /// Logs closing with a second message id, paired with the one used on Load.
    /// </summary>
    private void frmNV40_FormClosed(object sender, FormClosedEventArgs e) {
      if(ThisFunc != null) {
        AppStartup.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43423), true);
      }
    }

    /// <summary>
    /// Uses the ToolTip created in InitializeComponent, so it works only after the constructor has
    /// run.
    /// </summary>
    public void SetHint(Control me, string msg) {
      Hint.SetToolTip(me, msg);
    }

    private void BaseDockForm_Shown(object sender, EventArgs e) {
      if(this.DesignMode) {
        return;
      }
      // The colour is applied only if the string parses and its alpha is 255. A colour with any
      // transparency, or one that cannot be parsed, leaves the buttons unchanged.
      if(DisplaySettings.MainMenuColor.isNotNull()) {
        Color? Col = ColorHelper.GetColorFromStr(DisplaySettings.MainMenuColor);
        if(Col != null) {
          if(Col?.A == 255) {
            // 色Colをセットするボタンを列挙
            if(TextExtensions.In(this, EnvDataCheckForm.Instance)) { 
              EnvDataCheckForm.Instance.dPnlChk.Header.BtnTitle.BackColor = (Color)Col;
              EnvDataCheckForm.Instance.dPnlHikiChk.Header.BtnTitle.BackColor = (Color)Col;
              EnvDataCheckForm.Instance.dPnlSActRirekiChk.Header.BtnTitle.BackColor = (Color)Col;
              EnvDataCheckForm.Instance.dPnlMasterCheck.Header.BtnTitle.BackColor = (Color)Col;
              EnvDataCheckForm.Instance.dPanelTaxHenkou.Header.BtnTitle.BackColor = (Color)Col;
              EnvDataCheckForm.Instance.dPnlChk.Focus();
            } else if(TextExtensions.In(this, EnvReCalcForm.Instance)) {
              EnvReCalcForm.Instance.dPnlClc.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlSeibShuukei.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlCalcZaik.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlCalcAPrice.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlATumiPriceSaisyuukei.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlTougetuSaiSyukei.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlMakeHiki.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlSetHPrice.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlSetAPriceTana.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlCalcTJituH.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlCalcTJituJ.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlCalcTJitu.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlTeikaHou.Header.BtnTitle.BackColor = (Color)Col;
              EnvReCalcForm.Instance.dPnlClc.Focus();
            } else if(TextExtensions.In(this, OldDataDeleteForm.Instance)) {
              OldDataDeleteForm.Instance.dPnlDel.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.dPnlDelSData.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.dPnlDelCode.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.dPnlDelAAct.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.dPnlDelZOld.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.dPnlDelSeiban.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.dPnlDelHostData.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.SkyuDeletePanel.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.dPnlDelJData.Header.BtnTitle.BackColor = (Color)Col;
              OldDataDeleteForm.Instance.dPnlDel.Focus();
            } else if(TextExtensions.In(this, DateRangeForm.Instance)) {
              DateRangeForm.Instance.ContentPanel.Header.BtnTitle.BackColor = (Color)Col;
              DateRangeForm.Instance.dPnlTogetu.Header.BtnTitle.BackColor = (Color)Col;
              DateRangeForm.Instance.TeikaHouPanel.Header.BtnTitle.BackColor = (Color)Col;
              DateRangeForm.Instance.PnlDeleteLog.Header.BtnTitle.BackColor = (Color)Col;
              DateRangeForm.Instance.ContentPanel.Focus();
            } else if(TextExtensions.In(this, DbSettingsForm.Instance)) {
              // These headers are used directly rather than through a panel, and no control is
              // focused in this branch.
              DbSettingsForm.Instance.HeaderDbConn.BtnTitle.BackColor = (Color)Col;
              DbSettingsForm.Instance.HeaderMngConn.BtnTitle.BackColor = (Color)Col;
            } else if(TextExtensions.In(this, BulkChangeForm.Instance)) {
              BulkChangeForm.Instance.ChangePanel.Header.BtnTitle.BackColor = (Color)Col;
              BulkChangeForm.Instance.dPnlChangeCode.Header.BtnTitle.BackColor = (Color)Col;
              BulkChangeForm.Instance.dPnlMentBumo.Header.BtnTitle.BackColor = (Color)Col;
              BulkChangeForm.Instance.dPnlChangePOrder.Header.BtnTitle.BackColor = (Color)Col;
              BulkChangeForm.Instance.dPnlMentCust.Header.BtnTitle.BackColor = (Color)Col;
              BulkChangeForm.Instance.RestorePanel.Header.BtnTitle.BackColor = (Color)Col;
              BulkChangeForm.Instance.ChangePanel.Focus();
              BulkChangeForm.Instance.RestorePanel.Focus();
            }
          }
        }
      }
      // Runs for every form whatever the colour setting.
      LayoutManager.CheckPnlInPnl(this);
      // Carries out the close that Load requested after CaleCheck failed.
      if(CloseFormWithErr) {
        Close();
      }
    }

    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The ToolTip is owned by components, so Dispose releases it, and the four lifecycle handlers
    /// are attached here.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.Hint = new ToolTip(this.components);
      this.SuspendLayout();
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(340, 178);
      this.Name = "TE00";
      this.Text = "TE00";
      this.FormClosing += new FormClosingEventHandler(this.frmNV40_FormClosing);
      this.FormClosed += new FormClosedEventHandler(this.frmNV40_FormClosed);
      this.Load += new EventHandler(this.frmNV40_Load);
      this.Shown += new EventHandler(this.BaseDockForm_Shown);
      this.ResumeLayout(false);
    }
  }
}
