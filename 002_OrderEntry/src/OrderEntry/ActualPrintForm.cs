/*
 * Drives a print screen with four grids: the main list plus three tabs bound to GenpDh,
 * AlternateData and HActDh. Toolbar toggles (category, printed, date, Akubu) feed the _MakeFilter*
 * builders, which MakeFilter picks per grid to produce the SQL filter used when a grid reloads.
 * The print handlers filter the chosen rows, write them to CSV files for an Excel design, and may
 * stamp GDDATE on the printed rows inside a transaction. The reprint button clears that stamp
 * again. MentBtnsChecked, SetOrgBtnsChecked and ReSetBtnsChecked share the toggle state, including
 * the saved* snapshot fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BRABERIO.Properties;
using AlneNix;

namespace OrderEntry
{
    public class ActualPrintForm : DataEntryForm
  {
    /// <summary>
    /// Each_Load compares this static to the loading form to choose between the two permission sets
    /// and name suffixes, so it has to be set before the form loads.
    /// </summary>
    public static ActualPrintForm Instance;
    public StandardComponent FrmLib;
    public static Type FormType = typeof (ActualPrintForm);
    /// <summary>
    /// These five flags hold a snapshot of the toggle states taken in SetOrgBtnsChecked;
    /// ReSetBtnsChecked copies them back onto the buttons.
    /// </summary>
    private bool savedSagyouChecked;
    private bool savedHatuChecked;
    private bool savedGaiChecked;
    private bool savedShikyuChecked;
    private bool savedPrintedChecked;
    /// <summary>
    /// The grid controllers for the Genp, Aka and HAct tabs. Each_Load creates them, SetActiveDh
    /// switches between them, and MakeFilter chooses a filter builder by which one it receives.
    /// </summary>
    public DataHouseControl GenpDh;
    public DataHouseControl AlternateData;
    public DataHouseControl HActDh;
    private bool isSagyForm;
    private IContainer components;
    private SingleButtonToolBar BarSonota;
    public MacroButton BtnKout;
    private MacroMenuItem MenuKoushin;
    private MacroButton BtnPrinted_Jitu;
    private MacroButton BtnPrinted;
    public StatefulToolStrip BarSelect;
    public MacroButton BtnHatu;
    public MacroButton BtnSagyou;
    public MacroButton BtnGai;
    public MacroButton BtnShikyu;
    private StatefulToolStrip BarPrint;
    public MacroButton BtnDispGenp;
    public MacroButton BtnDispAka;
    public MacroButton BtnPrintGenp;
    public MacroButton BtnPrintAka;
    private StatefulToolStrip BarFDateNippo;
    private MacroButton BtnCheckFDateNippo;
    private TToolStripTextBox EditFDateNippo;
    private MacroButton BtnOneByOne;
    private TabPage TabPageGenp;
    private SplitPanelControl PnlBaseGenp;
    private TabPage TabPageAka;
    private SplitPanelControl PnlBaseAka;
    private TabPage TabPageHact;
    private SplitPanelControl PnlBaseHact;
    private SingleButtonToolBar BtnCheckAllOnPlan;
    private MacroButton BtnCheckAkubuM;
    private MacroButton BtnCheckAkubuK;
    private MacroButton BtnCheckAkubuJ;
    private MacroButton BtnCheckAkubuL;
    private MacroButton BtnCheckAkubuI;
    private MacroButton BtnCheckAkubuN;
    private SingleButtonToolBar BtnCheck_AllOffPlan;
    private MacroButton BtnCheckAkubuZ;
    private MacroButton BtnCheckAkubuF;
    private MacroButton BtnCheckAkubuB;
    private MacroButton BtnCheckAkubuG;
    private MacroButton BtnCheckAkubuD;
    private MacroButton BtnCheckAkubuQ;
    private MacroButton BtnCheckAkubuU;
    private MacroButton BtnCheckAkubuT;
    /// <summary>
    /// The FrmCnt layout switches are set before InitializeComponent runs. FrmLib is then also
    /// published through the inherited Lib member, so both names refer to the same
    /// StandardComponent.
    /// </summary>
    public ActualPrintForm()
    {
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh = false;
      FrmCnt.UseTabCnt = true;
      FrmCnt.UseLeftPanel = false;
      FrmCnt.UseSubMei = true;
      FrmCnt.UseRightPanel = false;
      FrmCnt.UseTreeView = true;
      FrmCnt.UseBtnKousei = false;
      FrmCnt.UseDousaBtn = true;
      FrmCnt.UseBarDesName = false;
      FrmCnt.UseNippouMenu = true;
      this.InitializeComponent();
      this.FrmLib = new StandardComponent();
      this.Lib = this.FrmLib;
    }

        public override void Each_Load(object sender, EventArgs e) {
            // In the designer there is no runtime data or permission context, so setup is skipped.
            if(DesignMode)
                return;
            
            BarDousa.Visible = false;
      this.BtnDispGenp.Visible = false;
      this.BtnDispAka.Visible = false;
            BtnCheckAllOnPlan.BtnV.Image = Resources.OnPlan;
            BtnCheck_AllOffPlan.BtnV.Image = Resources.OffPlan;
            BarSonota.BtnV.Image = Resources.Sonota;
            SetHint(BtnCheckAllOnPlan.BtnV, MessageTranslator.TransMsg(46858));
            SetHint(BtnCheck_AllOffPlan.BtnV, MessageTranslator.TransMsg(46859));
      // SetAllDh builds each tab's grid controller into its split panel and stores it through the
      // ref argument. After these three calls GenpDh, AlternateData and HActDh are non-null, which
      // SetActiveDh and MakeFilter rely on.
      this.SetAllDh(ref this.GenpDh, null, 2, this.TabPageGenp, true, this.PnlBaseGenp.Panel1, this.PnlBaseGenp.Panel2, this.PnlBaseGenp, true, true, null);
      this.SetAllDh(ref this.AlternateData, null, 3, this.TabPageAka, true, this.PnlBaseAka.Panel1, this.PnlBaseAka.Panel2, this.PnlBaseAka, true, true, null);
      this.SetAllDh(ref this.HActDh, null, 1, this.TabPageHact, true, this.PnlBaseHact.Panel1, this.PnlBaseHact.Panel2, this.PnlBaseHact, true, true, null);
            // This form serves two modes. The instance stored in Instance gets the "PMJ" suffix
            // and the fcPrinMateJitu_* rights; any other instance gets "PSJ", the fcPrinSagyJitu_*
            // rights, and new captions for most Akubu buttons. The suffix is added before
            // SetObjFunc because rights are registered by the button's Name at the moment of the
            // call, so renaming afterwards would split a button from its right.
            if (Instance == this) {
                this.AppendNameSuffix("PMJ");
                this.PermissionChecker.SetObjFunc(this.BtnSagyou.Name, Fields.fcPrinMateJitu_Sagy);
                this.PermissionChecker.SetObjFunc(this.BtnHatu.Name, Fields.fcPrinMateJitu_Hatu);
                this.PermissionChecker.SetObjFunc(this.BtnGai.Name, Fields.fcPrinMateJitu_Gai);
                this.PermissionChecker.SetObjFunc(this.BtnShikyu.Name, Fields.fcPrinMateJitu_Shikyu);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuM.Name, Fields.fcPrinMateJitu_AkubuM);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuK.Name, Fields.fcPrinMateJitu_AkubuK);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuJ.Name, Fields.fcPrinMateJitu_AkubuJ);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuL.Name, Fields.fcPrinMateJitu_AkubuL);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuI.Name, Fields.fcPrinMateJitu_AkubuI);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuN.Name, Fields.fcPrinMateJitu_AkubuN);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuZ.Name, Fields.fcPrinMateJitu_AkubuZ);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuT.Name, Fields.fcPrinMateJitu_AkubuT);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuF.Name, Fields.fcPrinMateJitu_AkubuF);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuB.Name, Fields.fcPrinMateJitu_AkubuB);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuG.Name, Fields.fcPrinMateJitu_AkubuG);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuD.Name, Fields.fcPrinMateJitu_AkubuD);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuQ.Name, Fields.fcPrinMateJitu_AkubuQ);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuU.Name, Fields.fcPrinMateJitu_AkubuU);
            }
            else {
                this.AppendNameSuffix("PSJ");
                this.PermissionChecker.SetObjFunc(this.BtnSagyou.Name, Fields.fcPrinSagyJitu_Sagy);
                this.PermissionChecker.SetObjFunc(this.BtnHatu.Name, Fields.fcPrinSagyJitu_Hatu);
                this.PermissionChecker.SetObjFunc(this.BtnGai.Name, Fields.fcPrinSagyJitu_Gai);
                this.PermissionChecker.SetObjFunc(this.BtnShikyu.Name, Fields.fcPrinSagyJitu_Shikyu);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuM.Name, Fields.fcPrinSagyJitu_AkubuM);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuK.Name, Fields.fcPrinSagyJitu_AkubuK);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuJ.Name, Fields.fcPrinSagyJitu_AkubuJ);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuL.Name, Fields.fcPrinSagyJitu_AkubuL);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuI.Name, Fields.fcPrinSagyJitu_AkubuI);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuN.Name, Fields.fcPrinSagyJitu_AkubuN);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuZ.Name, Fields.fcPrinSagyJitu_AkubuZ);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuT.Name, Fields.fcPrinSagyJitu_AkubuT);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuF.Name, Fields.fcPrinSagyJitu_AkubuF);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuB.Name, Fields.fcPrinSagyJitu_AkubuB);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuG.Name, Fields.fcPrinSagyJitu_AkubuG);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuD.Name, Fields.fcPrinSagyJitu_AkubuD);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuQ.Name, Fields.fcPrinSagyJitu_AkubuQ);
                this.PermissionChecker.SetObjFunc(this.BtnCheckAkubuU.Name, Fields.fcPrinSagyJitu_AkubuU);
                this.BtnCheckAkubuJ.Text = MessageTranslator.TransMsg(408);
                this.BtnCheckAkubuM.Text = MessageTranslator.TransMsg(11723);
                this.BtnCheckAkubuK.Text = MessageTranslator.TransMsg(30410);
                this.BtnCheckAkubuL.Text = MessageTranslator.TransMsg(30412);
                this.BtnCheckAkubuI.Text = MessageTranslator.TransMsg(30416);
                this.BtnCheckAkubuN.Text = MessageTranslator.TransMsg(30414);
                this.BtnCheckAkubuZ.Text = MessageTranslator.TransMsg(46860);
                this.BtnCheckAkubuF.Text = MessageTranslator.TransMsg(30418);
                this.BtnCheckAkubuT.Text = MessageTranslator.TransMsg(30420);
                this.BtnCheckAkubuB.Text = MessageTranslator.TransMsg(30422);
                this.BtnCheckAkubuD.Text = MessageTranslator.TransMsg(30402);
                this.BtnCheckAkubuG.Text = MessageTranslator.TransMsg(30401);
            }
      // Hides the bar's own BtnV button on both Akubu toolbars, leaving only the individual Akubu
      // toggles visible.
      StatefulToolStrip.SetBtnsVisible(BtnCheckAllOnPlan.BtnV, false);
      StatefulToolStrip.SetBtnsVisible(BtnCheck_AllOffPlan.BtnV, false);
    }

    /// <summary>
    /// Makes button names unique per mode by appending the suffix to the four category buttons and
    /// to every Akubu button on both bars. The bar's own BtnV is skipped, so its name stays the
    /// same in both modes.
    /// </summary>
    private void AppendNameSuffix(string suffix)
    {
      this.BtnSagyou.Name = this.BtnSagyou.Name + suffix;
      this.BtnHatu.Name = this.BtnHatu.Name + suffix;
      this.BtnGai.Name = this.BtnGai.Name + suffix;
      this.BtnShikyu.Name = this.BtnShikyu.Name + suffix;
      foreach (MacroButton onPlanButton in this.BtnCheckAllOnPlan.Items)
      {
        if (onPlanButton != this.BtnCheckAllOnPlan.BtnV)
          onPlanButton.Name = onPlanButton.Name + suffix;
      }
      foreach (MacroButton offPlanButton in this.BtnCheck_AllOffPlan.Items)
      {
        if (offPlanButton != this.BtnCheck_AllOffPlan.BtnV)
          offPlanButton.Name = offPlanButton.Name + suffix;
      }
    }

    /// <summary>
    /// Each time the form is shown, the printed toggle is cleared and the date box is set to today.
    /// The main grid then reloads, and its filter picks up both values through _MakeFilterMain.
    /// </summary>
    public override void Each_Shown(object sender, EventArgs e)
    {
      this.BtnPrinted.Checked = false;
      this.EditFDateNippo.Text = UiMessages.ShowDateFormat(AppGlobals.Today19S);
      this.MainDh.GetSiboriData(true, new bool?());
    }
    /// <summary>
    /// Styles rows StartRow up to but not including LastRow by comparing each row with the row
    /// above it. When PORDER, PEDA and KBAN match the previous row (and BUN also matches, except on
    /// the main grid), the row is shown as read-only and its detail columns are grayed. Otherwise
    /// it gets the normal band color through RowStyler. Example: rows 4 and 5 share PORDER, PEDA
    /// and KBAN on the main grid but have different BUN; row 5 is still grayed, because BUN is
    /// ignored there.
    /// </summary>
    public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
    {
      ActualPrintForm.RowStyler styler = new ActualPrintForm.RowStyler();
      styler.Sheet = g;
      base.On_CalcFields(styler.Sheet, StartRow, LastRow, Db);
      Action<int> applyBackColor = new Action<int>(styler.ApplyRowBackColor);
      // All four key columns must exist, since the comparison below reads them by index. Grids
      // without them keep only the base styling.
      if (!styler.Sheet.GridExist("PORDER") || !styler.Sheet.GridExist("PEDA") || (!styler.Sheet.GridExist("BUN") || !styler.Sheet.GridExist("KBAN")))
        return;
      int porderCol = styler.Sheet.Columns["PORDER"].Index;
      int pedaCol = styler.Sheet.Columns["PEDA"].Index;
      int kbanCol = styler.Sheet.Columns["KBAN"].Index;
      int bunCol = styler.Sheet.Columns["BUN"].Index;
      bool isMain = this.ActiveDh == this.MainDh;
      for (int row = StartRow; row < LastRow; ++row)
      {
        // Row 0 has no previous row to compare with, so it always takes the normal band color.
        if (row == 0)
        {
          applyBackColor(row);
        }
        else
        {
          // Values are compared as strings, so a null cell would make ToString fail. The BUN
          // comparison is skipped when the main grid is active, so there rows group on three keys
          // instead of four.
          if (styler.Sheet[porderCol, row - 1].Value.ToString() == styler.Sheet[porderCol, row].Value.ToString() && styler.Sheet[pedaCol, row - 1].Value.ToString() == styler.Sheet[pedaCol, row].Value.ToString() && styler.Sheet[kbanCol, row - 1].Value.ToString() == styler.Sheet[kbanCol, row].Value.ToString() && (isMain || styler.Sheet[bunCol, row - 1].Value.ToString() == styler.Sheet[bunCol, row].Value.ToString()))
          {
            styler.Sheet.Rows[row].DefaultCellStyle.BackColor = AppGlobals.ReadOnlyColor;
            styler.Sheet.Rows[row].DefaultCellStyle.ForeColor = AppGlobals.ReadOnlyForeColor;
            // Each optional detail column is grayed only if the grid has it, so one routine works
            // for grids with different column sets.
            if (styler.Sheet.GridExist("JITU"))
              styler.Sheet["JITU", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("JITU0"))
              styler.Sheet["JITU0", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("IPORDER"))
              styler.Sheet["IPORDER", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("IEDA"))
              styler.Sheet["IEDA", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("IBUN"))
              styler.Sheet["IBUN", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("FROMPS"))
              styler.Sheet["FROMPS", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("LOTNAME"))
              styler.Sheet["LOTNAME", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("HID"))
              styler.Sheet["HID", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("AID"))
              styler.Sheet["AID", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("INPUTDATE"))
              styler.Sheet["INPUTDATE", row].Style.ForeColor = AppGlobals.Gray9;
            if (styler.Sheet.GridExist("INPUTUSER"))
              styler.Sheet["INPUTUSER", row].Style.ForeColor = AppGlobals.Gray9;
          }
          else
            applyBackColor(row);
        }
      }
    }

    /// <summary>
    /// After the base logic runs, points ActiveDh and ActivePnl at the grid of the selected tab and
    /// enables the printed toggle and daily-report menu to suit that tab. The HAct tab disables
    /// both. On the main tab the printed toggle is disabled and ActiveDh is left as the base set
    /// it. The active grid then reloads, so switching tabs always re-runs its filter.
    /// </summary>
    public override void SetActiveDh()
    {
      base.SetActiveDh();
      if (this.TabCntMain.SelectedTab == this.TabPageGenp)
      {
        this.ActiveDh = this.GenpDh;
        this.ActivePnl = this.PnlBaseGenp;
        this.BtnPrinted.Enabled = true;
        this.MenuNippou.Enabled = true;
      }
      else if (this.TabCntMain.SelectedTab == this.TabPageAka)
      {
        this.ActiveDh = this.AlternateData;
        this.ActivePnl = this.PnlBaseAka;
        this.BtnPrinted.Enabled = true;
        this.MenuNippou.Enabled = true;
      }
      else if (this.TabCntMain.SelectedTab == this.TabPageHact)
      {
        this.ActiveDh = this.HActDh;
        this.ActivePnl = this.PnlBaseHact;
        this.BtnPrinted.Enabled = false;
        this.MenuNippou.Enabled = false;
      }
      else if (this.TabCntMain.SelectedTab == this.TabMain)
      {
        this.BtnPrinted.Enabled = false;
        this.MenuNippou.Enabled = true;
      }
      this.ActiveDh.GetSiboriData(true, new bool?());
    }

    /// <summary>
    /// Builds the main grid's filter. Each category whose toggle is on adds one OR branch. When
    /// "all" or the effective printed state is on, every category is included, but a category is
    /// only added if its button is visible or TeikeiReadMode is set. The OR group is then ANDed
    /// with the optional report date and Akubu code. The optional bm prefix is placed before the c2
    /// alias in the DESNAME clauses.
    /// </summary>
    public string _MakeFilterMain(string bm = "")
    {
      string filter = "";
      // BtnPrinted counts only while it is visible. A hidden but checked button does not widen the
      // selection.
      bool printed = this.BtnPrinted.Checked && this.BtnPrinted.Visible;
            if (ActiveDh.BtnAll.Checked | printed || this.BtnSagyou.Checked)
            {
                if (this.BtnSagyou.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("WORK%");
            }
            if (ActiveDh.BtnAll.Checked | printed || this.BtnHatu.Checked) {
                if (this.BtnHatu.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("SLIP%");
            }
      if (this.ActiveDh.BtnAll.Checked | printed || this.BtnShikyu.Checked)
      {
        if (this.BtnShikyu.Visible || AppGlobals.TeikeiReadMode)
          filter = SqlHelper.PlusOr(filter) + " (h.DOFUKUSUU=5) ";
      }
            if (ActiveDh.BtnAll.Checked | printed || this.BtnGai.Checked) {
                if (BtnGai.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("GAIC%");
            }
            // With no category selected, the filter becomes the condition 1=2, which no row meets.
            // The grid shows nothing instead of everything.
            if (TextExtensions.isNull(filter))
                return "1=2";
            string akubu;
            // A report date restricts the result to rows with that FDATE. It also clears "all" and
            // the link SQL on the active grid, and sets the calendar button as a marker that a
            // date filter is in effect. These side effects take place every time the filter is
            // built.
            if (TextExtensions.isNotNull(EditFDateNippo.Text))
            {
                string fdate = UiMessages.SetDateFormat(this.EditFDateNippo.Text);
                filter = SqlHelper.PlusAnd(UiMessages.KakkoChk(filter)) + " (s.FDATE=" + SqlHelper.QuoteValue(fdate) + ")";
                if (this.ActiveDh.BtnAll.Checked)
                    this.ClearAllSelection();
                this.BtnCheckFDateNippo.Checked = true;
            }
            else
            {
                this.BtnCheckFDateNippo.Checked = false;
            }
            // _GetAkubu returns at most one code, so at most one AKUBU condition is added. An
            // empty code adds nothing.
            akubu = this._GetAkubu();
            if (TextExtensions.isNotNull(akubu))
            {
                filter = SqlHelper.PlusAnd(UiMessages.KakkoChk(filter)) + " (s.AKUBU=" + SqlHelper.QuoteValue(akubu) + ")";
                if (this.ActiveDh.BtnAll.Checked)
                    this.ClearAllSelection();
            }
            // The outer parentheses keep the whole expression as one unit when MakeFilter joins it
            // to the base filter with BetweenAnd.
            if (filter != "")
                filter = "(" + filter + ")";
            return filter;
    }

    /// <summary>
    /// Shared by the Genp and Aka grids. Builds the same category, date and Akubu filter as the
    /// main grid, plus a GDDATE condition: rows with GDDATE set when the printed toggle is
    /// effectively on, and rows without it otherwise. This splits the grid into printed and
    /// unprinted sets.
    /// </summary>
    public string _MakeFilterGenpAka(string bm = "")
    {
      string filter = "";
      bool printed = this.BtnPrinted.Checked && this.BtnPrinted.Visible;
            if (this.ActiveDh.BtnAll.Checked | printed || this.BtnSagyou.Checked)
            {
                if (this.BtnSagyou.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("WORK%");
            }
            if (ActiveDh.BtnAll.Checked | printed || this.BtnHatu.Checked) {
                if (this.BtnHatu.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("SLIP%");
            }
      if (this.ActiveDh.BtnAll.Checked | printed || this.BtnShikyu.Checked)
      {
        if (this.BtnShikyu.Visible || AppGlobals.TeikeiReadMode)
          filter = SqlHelper.PlusOr(filter) + " (h.DOFUKUSUU=5) ";
      }
      if (this.ActiveDh.BtnAll.Checked | printed || this.BtnGai.Checked)
      {
                if (this.BtnGai.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("GAIC%");
      }
      if (TextExtensions.isNull(filter))
        return "1=2";
            // The GDDATE condition is added right after the category group and before the date and
            // Akubu conditions, so every non-empty filter on these grids carries a printed-state
            // condition.
            if (printed) {
                filter = SqlHelper.PlusAnd(UiMessages.KakkoChk(filter)) + SqlHelper.IsNotNull("s.GDDATE", false);
                if (this.ActiveDh.BtnAll.Checked)
                    this.ClearAllSelection();
            }
            else
                filter = SqlHelper.PlusAnd(UiMessages.KakkoChk(filter)) + SqlHelper.IsNull("s.GDDATE", false);
            string akubu;
            if (TextExtensions.isNotNull(EditFDateNippo.Text))
            {
                string fdate = UiMessages.SetDateFormat(this.EditFDateNippo.Text);
                filter = SqlHelper.PlusAnd(UiMessages.KakkoChk(filter)) + " (s.FDATE=" + SqlHelper.QuoteValue(fdate) + ")";
                if (this.ActiveDh.BtnAll.Checked)
                    this.ClearAllSelection();
                this.BtnCheckFDateNippo.Checked = true;
            }
            else
            {
                this.BtnCheckFDateNippo.Checked = false;
            }
            akubu = this._GetAkubu();
            if (TextExtensions.isNotNull(akubu))
            {
                filter = SqlHelper.PlusAnd(UiMessages.KakkoChk(filter)) + " (s.AKUBU=" + SqlHelper.QuoteValue(akubu) + ")";
                if (this.ActiveDh.BtnAll.Checked)
                    this.ClearAllSelection();
            }
            if (filter != "")
                filter = "(" + filter + ")";
            return filter;
    }

    /// <summary>
    /// Builds the HAct grid filter. It has the same shape as _MakeFilterMain, but DOFUKUSUU is read
    /// through the oh alias and the report date is compared against a.FDATE instead of s.FDATE. The
    /// queries behind this grid therefore have to expose those aliases.
    /// </summary>
    public string _MakeFilterHact(string bm = "")
    {
      string filter = "";
      bool printed = this.BtnPrinted.Checked && this.BtnPrinted.Visible;
      if (this.ActiveDh.BtnAll.Checked | printed || this.BtnSagyou.Checked)
      {
        if (this.BtnSagyou.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("oh.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("WORK%");
      }
            if (ActiveDh.BtnAll.Checked | printed || this.BtnHatu.Checked) {
                if (this.BtnHatu.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("oh.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("SLIP%");
            }
      if (this.ActiveDh.BtnAll.Checked | printed || this.BtnShikyu.Checked)
      {
        if (this.BtnShikyu.Visible || AppGlobals.TeikeiReadMode)
          filter = SqlHelper.PlusOr(filter) + " (oh.DOFUKUSUU=5) ";
      }
            if (ActiveDh.BtnAll.Checked | printed || this.BtnGai.Checked) {
                if (this.BtnGai.Visible || AppGlobals.TeikeiReadMode)
                    filter = SqlHelper.PlusOr(filter) + " (" + AppStartup.LedgerDb.NotEqOrNull("oh.DOFUKUSUU", "5") + " or s.KBAN>0)  and " + bm + "c2.DESNAME like " + SqlHelper.QuoteValue("GAIC%");
            }
            if (TextExtensions.isNull(filter))
                return "1=2";
            string akubu;
            if (TextExtensions.isNotNull(EditFDateNippo.Text))
            {
                string fdate = UiMessages.SetDateFormat(this.EditFDateNippo.Text);
                filter = SqlHelper.PlusAnd(UiMessages.KakkoChk(filter)) + " (a.FDATE=" + SqlHelper.QuoteValue(fdate) + ")";
                if (this.ActiveDh.BtnAll.Checked)
                    this.ClearAllSelection();
                this.BtnCheckFDateNippo.Checked = true;
            }
            else
            {
                this.BtnCheckFDateNippo.Checked = false;
            }
            akubu = this._GetAkubu();
            if (TextExtensions.isNotNull(akubu))
            {
                filter = SqlHelper.PlusAnd(UiMessages.KakkoChk(filter)) + " (s.AKUBU=" + SqlHelper.QuoteValue(akubu) + ")";
                if (this.ActiveDh.BtnAll.Checked)
                    this.ClearAllSelection();
            }
            if (filter != "")
                filter = "(" + filter + ")";
            return filter;
    }

        /// <summary>
        /// Sends each grid to its own builder and ANDs the result with the inherited filter through
        /// BetweenAnd. Any other grid gets an empty filter and does not use the base filter.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh) {
            if (Dh == MainDh) {
                string filter = _MakeFilterMain();
                return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
            }
            if (Dh == GenpDh || Dh == AlternateData) {
                string filter = _MakeFilterGenpAka();
                return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
            }
            if (Dh == HActDh) {
                string filter = _MakeFilterHact();
                return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
            }
            return "";
        }

        /// <summary>
        /// Handler for the four category toggles, also reused by BtnDisp_Click and the reprint
        /// flow. A sender that is not a MacroButton is passed on as null with onClick false, so
        /// MentBtnsChecked treats it as a non-click update. The grid is redisplayed afterwards,
        /// which rebuilds the filter.
        /// </summary>
        public void DataSelect_Click(object sender, EventArgs e) {
            MacroButton button = null;
            bool selectChecked = false;
            bool onClick = false;
            if (sender is MacroButton) {
                button = (MacroButton)sender;
                selectChecked = button.Checked;
                onClick = true;
            }
            MentBtnsChecked(button, selectChecked, onClick, null);
            Redisplay(0);
        }

    /// <summary>
    /// For a click, the clicked button is flipped before the snapshot and flipped back after it.
    /// Because CheckOnClick has already toggled the button, the snapshot records it as it was
    /// before the click, and ReSetBtnsChecked can restore that state. The button's current state is
    /// unchanged when the method returns.
    /// </summary>
    public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
    {
      base.SetOrgBtnsChecked(dh, btn, OnClick);
      if (OnClick && btn is MacroButton)
        ((MacroButton) btn).Checked = !((MacroButton) btn).Checked;
      this.savedSagyouChecked = this.BtnSagyou.Checked;
      this.savedHatuChecked = this.BtnHatu.Checked;
      this.savedGaiChecked = this.BtnGai.Checked;
      this.savedShikyuChecked = this.BtnShikyu.Checked;
      this.savedPrintedChecked = this.BtnPrinted.Checked;
      if (!OnClick || !(btn is MacroButton))
        return;
      ((MacroButton) btn).Checked = !((MacroButton) btn).Checked;
    }

    /// <summary>
    /// Restores the four category toggles and the printed toggle from the snapshot taken in
    /// SetOrgBtnsChecked, after the base restore has run.
    /// </summary>
    public override void ReSetBtnsChecked()
    {
      base.ReSetBtnsChecked();
      this.BtnSagyou.Checked = this.savedSagyouChecked;
      this.BtnHatu.Checked = this.savedHatuChecked;
      this.BtnGai.Checked = this.savedGaiChecked;
      this.BtnShikyu.Checked = this.savedShikyuChecked;
      this.BtnPrinted.Checked = this.savedPrintedChecked;
    }

    /// <summary>
    /// Keeps the local toggles consistent with the grid's "all" and "do" buttons after the base
    /// update. MyDh selects the grid and falls back to ActiveDh when null. The rest of the method
    /// reads the do button of ActiveDh even when MyDh names another grid.
    /// </summary>
    public override void MentBtnsChecked(
      object obj,
      bool SelectChecked,
      bool OnClick,
      DataHouseControl MyDh = null)
    {
      MacroButton button = null;
      if (obj is MacroButton)
        button = (MacroButton) obj;
      // The do state is captured before the base call and put back afterwards if it was set, so
      // the base logic cannot clear it.
      bool doWasChecked = this.ActiveDh.BtnDo.Checked;
      DataHouseControl dh;
      if (TextExtensions.isNull(MyDh))
        dh = this.ActiveDh;
      else
        dh = MyDh;
      base.MentBtnsChecked(obj, SelectChecked, OnClick, dh);
      if (doWasChecked)
        this.ActiveDh.BtnDo.Checked = true;
      bool fromLinkSql = false;
      // A string argument containing "LinkSQL" is handled like pressing "all", so a linked query
      // also resets every local toggle.
      if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL"))
        fromLinkSql = true;
      // Pressing "all" copies its state to the four category toggles and clears everything else:
      // the printed, do and display toggles, the report date and every Akubu button. Filtering
      // then starts from a clean state.
      if (button == dh.BtnAll | fromLinkSql)
      {
        this.BtnSagyou.Checked = dh.BtnAll.Checked;
        this.BtnHatu.Checked = dh.BtnAll.Checked;
        this.BtnGai.Checked = dh.BtnAll.Checked;
        this.BtnShikyu.Checked = dh.BtnAll.Checked;
        this.BtnPrinted.Checked = false;
        dh.BtnDo.Checked = false;
        this.BtnDispGenp.Checked = false;
        this.BtnDispAka.Checked = false;
        this.EditFDateNippo.Clear();
        this.SetAkubuChecked(false);
      }
      else if (this.ActiveDh.BtnDo.Checked)
      {
        // With "do" checked but no visible category checked: if the do button itself was clicked,
        // every visible category is switched on; for any other trigger, "do" is switched off.
        // Either way "do" is never left on with an empty category set.
        if ((!this.BtnSagyou.Visible || !this.BtnSagyou.Checked) && ((!this.BtnHatu.Visible || !this.BtnHatu.Checked) && ((!this.BtnGai.Visible || !this.BtnGai.Checked) && (!this.BtnShikyu.Visible || !this.BtnShikyu.Checked))))
        {
          if (obj is MacroButton && obj as MacroButton == this.ActiveDh.BtnDo)
          {
            if (this.BtnSagyou.Visible)
              this.BtnSagyou.Checked = true;
            if (this.BtnHatu.Visible)
              this.BtnHatu.Checked = true;
            if (this.BtnGai.Visible)
              this.BtnGai.Checked = true;
            if (this.BtnShikyu.Visible)
              this.BtnShikyu.Checked = true;
          }
          else
            this.ActiveDh.BtnDo.Checked = false;
        }
      }
      // The reprint button is usable only while printed rows are shown. Excel and OPRO export are
      // turned off in that state.
      this.BtnPrinted_Jitu.Enabled = this.BtnPrinted.Checked;
      this.isSagyForm = this.Name == "PrinMateSagy";
      this.MenuExcel.Enabled = !this.BtnPrinted.Checked;
      this.MenuOPRO.Enabled = !this.BtnPrinted.Checked;
    }

        /// <summary>
        /// Prints the Genp grid. The handler switches to its tab and makes sure the design
        /// directory ends with a backslash. When ExcelPrintAuto is 1, 2 or 3, it stops unless the
        /// design workbook passes ExcelFileChk. It then filters the rows to print, asks the user to
        /// confirm with a message that reports either the row count or that nothing was selected,
        /// and calls PrintJitu in Genp mode. Declining only redisplays the grid.
        /// </summary>
        private void BtnPrintGenp_Click(object sender, EventArgs e) {
            if (TabCntMain.SelectedTab != TabPageGenp)
                TabCntMain.SelectedTab = TabPageGenp;
            string designDir = AppStartup.Network.ExcelPrintDesignDirectory;
            if (!designDir.EndsWith(@"\"))
                designDir += @"\";
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }) && !ClickInvoker.ExcelFileChk(designDir + AppStartup.Network.ExcelDesignNameSact))
                return;
            // SelectedList is read before the existence check. Its count only changes the
            // confirmation text; the rows actually printed come from DbFilter.
            List<int> lst = GenpDh.SelectedList(0, true, "");
            if (!GenpDh.Database.ExistRecord) {
                UiMessages.MsgS(MessageTranslator.TransMsg(40012), (Icon)null, new bool?());
                return;
            }
            // A null result from DbFilter ends the print with no further message.
            DataRowEditor ad = ClickInvoker.DbFilter(GenpDh, "", true);
            if (ad == null)
                return;
            string msg = MessageTranslator.TransMsg(46861) + ad.Table.Rows.Count.ToString();
            if (lst.Count == 0)
                msg = MessageTranslator.TransMsg(46862) + "\r\n" + AppGlobals.cTargetSelectMsg;
            if (UiMessages.MsgDlg(msg, (Icon)null))
                PrintJitu(ad, true, designDir, TOutPutMode.Genp);
            else
                Redisplay(0);
        }

        /// <summary>
        /// Parses SystemSettings.DDListSActPrintName. The part cut off at '=' is discarded, and the
        /// rest is split into ';'-separated entries. Each entry is cut at ':', giving a key (the
        /// part returned by CutStr) and a label (what remains). Only entries whose key contains
        /// keyPart are kept, numbered from 0 in the order they appear. Those numbers line up with
        /// the radio-button indexes returned by InputQuery.
        /// </summary>
        private SortedList<int, KeyValuePair<string, string>> GetPrintNameList(string keyPart) {
            string printNames = SystemSettings.DDListSActPrintName;
            UiMessages.CutStr("=", ref printNames, false);
            SortedList<int, KeyValuePair<string, string>> sortedList = new SortedList<int, KeyValuePair<string, string>>();
            int num = 0;
            do {
                string str1 = UiMessages.CutStr(";", ref printNames, false);
                string str2 = UiMessages.CutStr(":", ref str1, false);
                // Matching is a case-sensitive substring test, so a key such as "XAKADY" would
                // also match "AKAD".
                if (str2.Contains(keyPart)) {
                    sortedList.Add(num, new KeyValuePair<string, string>(str2, str1));
                    ++num;
                }
            } while (TextExtensions.isNotNull(printNames));
            return sortedList;
        }

        /// <summary>
        /// Joins the labels into one string with a comma before each label. Two entries with labels
        /// A and B give ",A,B". An empty list gives an empty string.
        /// </summary>
        private string JoinPrintNames(SortedList<int, KeyValuePair<string, string>> printNameList) {
            if (printNameList.Count == 0)
                return "";
            string joined = "";
            foreach (KeyValuePair<int, KeyValuePair<string, string>> keyValuePair in printNameList)
                joined = joined + "," + keyValuePair.Value.Value;
            return joined;
        }

        /// <summary>
        /// Prints the Aka grid. It follows BtnPrintGenp_Click, but before confirming it asks the
        /// user to pick one design from the "AKAD" entries of the print-name list. The chosen key
        /// is stamped into every row's DESNAMETEMP. Cancelling the choice (any result other than 0)
        /// ends the print without redisplaying the grid.
        /// </summary>
        private void BtnPrintAka_Click(object sender, EventArgs e) {
            if (TabCntMain.SelectedTab != TabPageAka)
                TabCntMain.SelectedTab = TabPageAka;
            string ccDesDir = AppStartup.Network.ExcelPrintDesignDirectory;
            if (!ccDesDir.EndsWith(@"\"))
                ccDesDir += @"\";
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }) && !ClickInvoker.ExcelFileChk(ccDesDir + AppStartup.Network.ExcelDesignNameSact))
                return;
            List<int> targetlst = AlternateData.SelectedList(0, true, "");
            if (!AlternateData.Database.ExistRecord) {
                UiMessages.MsgS(MessageTranslator.TransMsg(46863), (Icon)null, new bool?());
                return;
            }
            DataRowEditor filtered = ClickInvoker.DbFilter(AlternateData, "", true);
            if (filtered == null)
                return;
            string dMsg = MessageTranslator.TransMsg(46864) + filtered.Table.Rows.Count.ToString();
            if (targetlst.Count == 0)
                dMsg = MessageTranslator.TransMsg(46865) + "\r\n" + AppGlobals.cTargetSelectMsg;
            SortedList<int, KeyValuePair<string, string>> stringKeyValuePairList = GetPrintNameList("AKAD");
            string s = JoinPrintNames(stringKeyValuePairList);
            TResultRc[] resultRcArray;
            // The option string is the translated prefix followed by the comma-joined labels, with
            // the default choice "0". The first result's SelectedIndex is then used as the key
            // into the sorted list, so list order and button order have to match.
            if (UiMessages.InputQuery(MessageTranslator.TransMsg(46866), MessageTranslator.TransMsg(46867), new DialogButton[]{DialogButton.OK, DialogButton.Cancel}, "", MessageTranslator.TransMsg(13059) + s, "0", TIQType.RBtn, out resultRcArray, (Icon)null) != 0)
                return;
            string key = stringKeyValuePairList[resultRcArray[0].SelectedIndex].Key;
            SetDesNameTemp(filtered, key);
            if (UiMessages.MsgDlg(dMsg, (Icon)null))
                PrintJitu(filtered, true, ccDesDir, TOutPutMode.Alternate);
            else
                Redisplay(0);
        }

        /// <summary>
        /// Prints daily reports from the main grid one at a time. It uses the same steps as the Aka
        /// print, but the design choice comes from the "NIPPO" entries and PrintJitu runs in Nippo
        /// mode, which never stamps GDDATE. BtnOneByOne calls this handler too.
        /// </summary>
        public void MenuPrintNippoOneByOne_Click(object sender, EventArgs e) {
            if (TabCntMain.SelectedTab != TabMain)
                TabCntMain.SelectedTab = TabMain;
            string ccDesDir = AppStartup.Network.ExcelPrintDesignDirectory;
            if (!ccDesDir.EndsWith(@"\"))
                ccDesDir += @"\";
            if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 }) && !ClickInvoker.ExcelFileChk(ccDesDir + AppStartup.Network.ExcelDesignNameSact))
                return;
            List<int> targetlst = MainDh.SelectedList(0, true, "");
            // The existence check reads MainData, while the selection and filter read MainDh.
            if (!MainData.ExistRecord) {
                UiMessages.MsgS(MessageTranslator.TransMsg(40012), (Icon)null, new bool?());
                return;
            }
            DataRowEditor filtered = ClickInvoker.DbFilter(MainDh, "", true);
            if (filtered == null)
                return;
            string msg = MessageTranslator.TransMsg(46868) + filtered.Table.Rows.Count.ToString();
            if (targetlst.Count == 0)
                msg = MessageTranslator.TransMsg(46869) + "\r\n" + AppGlobals.cTargetSelectMsg;
            SortedList<int, KeyValuePair<string, string>> stringKeyValuePairList = GetPrintNameList("NIPPO");
            string s = JoinPrintNames(stringKeyValuePairList);
            TResultRc[] resultRcArray;
            if (UiMessages.InputQuery(MessageTranslator.TransMsg(46870), MessageTranslator.TransMsg(46867), new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, "", MessageTranslator.TransMsg(13059) + s, "0", TIQType.RBtn, out resultRcArray, (Icon)null) != 0)
                return;
            string key = stringKeyValuePairList[resultRcArray[0].SelectedIndex].Key;
            SetDesNameTemp(filtered, key);
            if (UiMessages.MsgDlg(msg, (Icon)null))
                PrintJitu(filtered, true, ccDesDir, TOutPutMode.Nippo);
            else
                Redisplay(0);
        }

        /// <summary>
        /// Adds a DESNAMETEMP column and fills every row with the chosen design key, then moves
        /// back to the first row. If the column already exists, nothing is changed, so an earlier
        /// value in the editor stays in place.
        /// </summary>
        public void SetDesNameTemp(DataRowEditor ad, string setStr) {
            if (ad.FieldExist("DESNAMETEMP"))
                return;
            ad.Table.Columns.Add("DESNAMETEMP", typeof(string));
            ad.First();
            do {
                ad.SetStr("DESNAMETEMP", setStr);
            } while (ad.Next());
            ad.First();
        }

        /// <summary>
        /// Printing has two transactions. The first writes the control CSV and the data CSVs into
        /// ExcelPrintDirectory. The second opens the Excel design or calls Kousin, and may stamp
        /// GDDATE. Genp rows are written after SplitByCapacity expands them. In every mode the
        /// matching HAct rows go to a second CSV when they can be loaded. Any failure in the first
        /// transaction rolls it back, refreshes the grid and returns before the second one starts.
        /// </summary>
        public void PrintJitu(DataRowEditor ad, bool DoMsg, string DesignDir, TOutPutMode outPutMode) {
            string str1 = AppStartup.Network.ExcelPrintFileNameJituS;
            string str2 = AppStartup.Network.ExcelPrintDirectory;
            // The data file name from settings gets ".csv" added unless it already ends in ".csv"
            // in any letter case.
            if ((!str1.ToLower().EndsWith(".csv")))
                str1 += ".csv";
            if ((!str2.EndsWith(@"\")))
                str2 += @"\";
            Encoding encode = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);
            string filePath = str2 + "TxPrintControl.csv";
            FileStream fileStream = null;
            try {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(42316), true);
                UiMessages.WritePrintCtrlCSV(filePath, 0, encode, 0, false, false);
                // The control file is kept open for reading with FileShare.Read from here until
                // the end of the method. Other processes can still read it but cannot open it for
                // writing while the handle is held.
                fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (outPutMode == TOutPutMode.Genp) {
                    DataRowEditor hactData = GetHActData(ad);
                    SplitByCapacity(ad).WriteCSV(str2 + str1, (SortedList<string, string>)null, false, true, encode, false, false, false, MainDh.UserSQLList, false, false, true);
                    if (hactData != null)
                        hactData.WriteCSV(str2 + SystemSettings.ExcelPrintFileNameHAct, (SortedList<string, string>)null, false, true, encode, false, false, false, MainDh.UserSQLList, false, false, true);
                }
                else {
                    DataRowEditor hactData = GetHActData(ad);
                    ad.WriteCSV(str2 + str1, (SortedList<string, string>)null, false, true, encode, false, false, false, MainDh.UserSQLList, false, false, true);
                    if(hactData!=null)
                        hactData.WriteCSV(str2 + SystemSettings.ExcelPrintFileNameHAct, (SortedList<string, string>)null, false, true, encode, false, false, false, MainDh.UserSQLList, false, false, true);
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(42316));
            }
            catch (IOException) {
                ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(42316));
                UiMessages.MsgS(str2 + AppGlobals.PrintControlLockedMsg + "\r\n" + MessageTranslator.TransMsg(35780), (Icon)null, new bool?());
                Redisplay(0);
                if (fileStream == null)
                    return;
                fileStream.Close();
                return;
            }
            catch (Exception ex) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(42316), ex);
                Redisplay(0);
                if (fileStream == null)
                    return;
                fileStream.Close();
                return;
            }
            try {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(32749), true);
                // ExcelPrintAuto 1, 2 or 3 opens the design workbook, and values 2 and 3 also pass
                // true as the third argument of OpenExcel. Any other value skips Excel and calls
                // Kousin instead.
                if (TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 1, 2, 3 })) {
                    ClickInvoker.OpenExcel(DesignDir + SystemSettings.ExcelDesignNameSact, "", TextExtensions.In(AppStartup.Network.ExcelPrintAuto, new int[] { 2, 3 }));
                    // Nippo output never stamps GDDATE. For the other modes, with DoMsg true the
                    // user must confirm before the rows are locked and stamped; with DoMsg false
                    // they are stamped without asking.
                    if (outPutMode != TOutPutMode.Nippo && (!DoMsg || UiMessages.MsgDlg(MessageTranslator.TransMsg(30856) + "\r\n" + MessageTranslator.TransMsg(30857), (Icon)null))) {
                        SqlHelper.LockWithCodesFromDt(ad);
                        if (SetGDDate(ad) & DoMsg)
                            UiMessages.MsgEnd(AppGlobals.EndMsg, (Icon)null, new bool?());
                    }
                }
                else if (Kousin(ad, true) & DoMsg)
                    UiMessages.MsgS(MessageTranslator.TransMsg(30856), (Icon)null, new bool?());
                SqlHelper.EndTrans(MessageTranslator.TransMsg(32749));
            }
            catch (Exception ex) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(32749), ex);
                UiMessages.MsgS(AppGlobals.cDoPSumiSet, (Icon)null, new bool?());
            }
            finally {
                // Runs on both success and failure of the second transaction. Pending changes in
                // the editor are accepted, the grid is refreshed and the control file handle is
                // released.
                ad.AcceptChanges();
                Redisplay(0);
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        /// <summary>
        /// Always returns true and touches neither the rows nor reset. In the non-Excel path of
        /// PrintJitu this means the completion message depends only on DoMsg.
        /// </summary>
        public bool Kousin(DataRowEditor ad, bool reset) {
            return true;
        }

        /// <summary>
        /// Expands each row into as many rows as PCAPA capacity units are needed to hold JITU0.
        /// INNER_VOL holds each piece's quantity, SEQ_NUM its 1-based number and DIVIDE_COUNT the
        /// total piece count. Rows with PCAPA of 0 or an empty DESNAMEGENP are left out. Example:
        /// JITU0 250 and PCAPA 100 give DIVIDE_COUNT 3 and pieces of 100 (seq 1), 100 (seq 2) and
        /// 50 (seq 3). JITU0 200 gives two pieces of 100.
        /// </summary>
        private DataRowEditor SplitByCapacity(DataRowEditor source) {
            if (!source.Table.Columns.Contains("PCAPA") || !source.Table.Columns.Contains("JITU0"))
                return null;
            DataRowEditor bubeMbu = new DataRowEditor();
            // The output table copies the source columns by name and type only, so the ItemArray
            // copies below line up with them by position.
            foreach (DataColumn column in source.Table.Columns)
            {
                DataColumn dataColumn = new DataColumn();
                dataColumn.ColumnName = column.ColumnName;
                dataColumn.DataType = column.DataType;
                bubeMbu.Table.Columns.Add(dataColumn);
            }
            DataColumn dataColumn1 = new DataColumn();
            dataColumn1.ColumnName = "INNER_VOL";
            dataColumn1.DataType = typeof (Decimal);
            bubeMbu.Table.Columns.Add(dataColumn1);
            DataColumn dataColumn2 = new DataColumn();
            dataColumn2.ColumnName = "SEQ_NUM";
            dataColumn2.DataType = typeof (int);
            bubeMbu.Table.Columns.Add(dataColumn2);
            DataColumn dataColumn3 = new DataColumn();
            dataColumn3.ColumnName = "DIVIDE_COUNT";
            dataColumn3.DataType = typeof (int);
            bubeMbu.Table.Columns.Add(dataColumn3);
            for (int index = 0; index < source.Table.Rows.Count; ++index)
            {
                // Skipping PCAPA of 0 also keeps the division and the subtraction loop from
                // running with a zero capacity.
                if (!(UiMessages.ConvD(source.Table.Rows[index]["PCAPA"]) == 0M) && !TextExtensions.isNull(source.Table.Rows[index]["DESNAMEGENP"].ToString()))
                {
                    DataRow row1 = bubeMbu.Table.NewRow();
                    row1.ItemArray = source.Table.Rows[index].ItemArray;
                    row1["INNER_VOL"] = row1["JITU0"];
                    row1["DIVIDE_COUNT"] = Math.Ceiling(UiMessages.ConvD(row1["JITU0"]) / UiMessages.ConvD(row1["PCAPA"]));
                    // A quantity that fits in one unit becomes a single row with SEQ_NUM 1 and
                    // INNER_VOL equal to JITU0.
                    if (UiMessages.ConvD(row1["INNER_VOL"]) <= UiMessages.ConvD(row1["PCAPA"]))
                    {
                        row1["SEQ_NUM"] = 1;
                        bubeMbu.Table.Rows.Add(row1);
                    }
                    else
                    {
                        int num = 1;
                        // Each pass adds one full-capacity piece and subtracts PCAPA from the
                        // remainder held in row1. The loop stops when the remainder is at most
                        // PCAPA, and row1 is then added as the last piece with that remainder and
                        // the next sequence number.
                        do
                        {
                            DataRow row2 = bubeMbu.Table.NewRow();
                            row2.ItemArray = row1.ItemArray;
                            row2["INNER_VOL"] = UiMessages.ConvD(row2["PCAPA"]);
                            row2["SEQ_NUM"] = num++;
                            bubeMbu.Table.Rows.Add(row2);
                            row1["INNER_VOL"] = UiMessages.ConvD(row1["INNER_VOL"]) - UiMessages.ConvD(row1["PCAPA"]);
                        }
                        while (UiMessages.ConvD(row1["INNER_VOL"]) > UiMessages.ConvD(row1["PCAPA"]));
                        row1["SEQ_NUM"] = num;
                        bubeMbu.Table.Rows.Add(row1);
                    }
                }
            }
            // The table name is carried over so the CSV writer treats the expanded editor like the
            // source.
            bubeMbu.tName = source.tName;
            return bubeMbu;
        }

        /// <summary>
        /// Loads the HAct rows for the PORDER, PEDA and BUN keys of the source. The keys are
        /// inserted into a temporary table, and the HAct grid's own select and from text is run
        /// with an EXISTS join against it. On a DbOperationException the transaction is rolled
        /// back, and the result may be null. PrintJitu writes the HAct CSV only when it is not
        /// null. The temporary table is dropped in every case.
        /// </summary>
        private DataRowEditor GetHActData(DataRowEditor source)
        {
            DataRowEditor bubeMbu = null;
            string xsTblName = "THACT";
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(46871), true);
                // The query with "where 1=2" returns no rows, so the temporary table gets only the
                // column shape of the three key columns. The name is passed by ref, and later
                // statements use whatever name comes back.
                SqlHelper.Ddl.TempTable.CreateTempTableFromSubQuery(ref xsTblName, "select PORDER,PEDA,BUN from " + AppStartup.SActTbl + " where 1=2", new List<string>(), false);
                source.First();
                do
                {
                    // One INSERT runs per source row. PORDER is quoted, while the branch and
                    // portion numbers are inserted as plain numeric text.
                    SqlHelper.ExeSQLNoInputDate("Insert into " + xsTblName + "(PORDER,PEDA,BUN) values(" + SqlHelper.QuoteValue(source.POrder) + "," + source.ProcessBranch.ToString() + "," + source.Portion.ToString() + ")");
                }
                while (source.Next());
                bubeMbu = new DataRowEditor();
                bubeMbu.tName = AppStartup.HActTbl;
                bubeMbu.GetSQL(HActDh.SelectOrgStr + "\r\n" + HActDh.FromActStr + "\r\n where exists(select * from " + xsTblName + " tmp where tmp.PORDER=s.PORDER and tmp.PEDA=s.PEDA and tmp.BUN=s.BUN)", false, new bool?());
                SqlHelper.EndTrans(MessageTranslator.TransMsg(46871));
            }
            catch (DbOperationException ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(46871), ex);
            }
            finally
            {
                SqlHelper.Ddl.TempTable.Drop(xsTblName);
            }
            return bubeMbu;
        }

        /// <summary>
        /// Makes the two display toggles mutually exclusive when one is switched on. Switching one
        /// off leaves the other as it is, so both can end up unchecked. The click then goes through
        /// the normal selection path.
        /// </summary>
        private void BtnDisp_Click(object sender, EventArgs e) {
            if (!(sender is MacroButton))
                return;
            MacroButton dispButton = (MacroButton) sender;
            if (dispButton.Checked) {
                if (dispButton == BtnDispGenp)
                    BtnDispAka.Checked = false;
                else if (dispButton == BtnDispAka)
                    BtnDispGenp.Checked = false;
            }
            DataSelect_Click(sender, e);
        }

        /// <summary>
        /// The reprint button follows the printed toggle, and the grid reloads so the GDDATE
        /// condition in the filter switches sides.
        /// </summary>
        private void BtnPrinted_Click(object sender, EventArgs e) {
            BtnPrinted_Jitu.Enabled = this.BtnPrinted.Checked;
            Redisplay(0);
        }

        /// <summary>
        /// Sets GDDATE to today on the SAct row matching each row of the editor, one UPDATE per row
        /// keyed by MakePOrderPKBStr. Returns true when the total number of rows updated is at
        /// least one.
        /// </summary>
        public bool SetGDDate(DataRowEditor ad) {
            ad.First();
            string condition;
            string todayS = AppGlobals.Today19S;
            int num = 0;
            do {
                condition = "where " + ad.MakePOrderPKBStr("");
                num += SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set GDDATE=" + SqlHelper.QuoteValue(todayS) + " " + SqlHelper.SetInputDate(false) + condition);
            } while (ad.Next());
            return num > 0;
        }

        /// <summary>
        /// Clears GDDATE on the rows whose CurrentIndex is in lst, which makes them show as
        /// unprinted again. A null or empty list clears every row in the editor.
        /// </summary>
        public void SetSaihakkou(DataRowEditor ad, List<int> lst) {
            ad.First();
            do
            {
                if (lst == null || lst.Count == 0 || lst.Contains(ad.CurrentIndex))
                {
                    string condition = "where " + ad.MakePOrderPKBStr("");
                    SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set GDDATE='' " + SqlHelper.SetInputDate(false) + condition);
                }
            }
            while (ad.Next());
        }

        /// <summary>
        /// Reprint: lets the user pick rows on the active grid, then locks them and clears their
        /// GDDATE in one transaction. A null result from MsgDlgDh means the dialog was cancelled
        /// and nothing changes. Afterwards the printed toggle is switched off and the selection is
        /// refreshed, so the grid goes back to unprinted rows.
        /// </summary>
        private void BtnPrinted_Jitu_Click(object sender, EventArgs e) {
            // An empty grid shows a message and stops before any dialog or transaction.
            if (ActiveData.RecordCount_Old <= 0) {
                UiMessages.MsgS(MessageTranslator.TransMsg(698), (Icon)null, new bool?());
                return;
            }
            try
            {
                List<int> checkedNumbers = ClickInvoker.MsgDlgDh(this.ActiveDh, MessageTranslator.TransMsg(30859), true, false);
                if (checkedNumbers == null)
                    return;
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(30858), true);
                SqlHelper.LockWithCodesFromDt(ClickInvoker.DbFilter(this.ActiveDh, "", true));
                SetSaihakkou(this.ActiveData, checkedNumbers);
                SqlHelper.EndTrans(MessageTranslator.TransMsg(30858));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(30858), ex);
            }
            this.BtnPrinted.Checked = false;
            this.DataSelect_Click(sender, e);
            UiMessages.MsgEnd(AppGlobals.EndMsg, (Icon) null, new bool?());
        }

        private void BtnOneByOne_Click(object sender, EventArgs e) {
            this.MenuPrintNippoOneByOne_Click(sender, e);
        }

        /// <summary>
        /// Opens the calendar panel at the date in the text box, or at today when the box is empty.
        /// The normalized date string is split into year (4 characters from position 0), month (2
        /// from 4) and day (2 from 6), so SetDateFormat is expected to return yyyyMMdd. The text
        /// box is stored in the panel's Tag so the selection handler knows which box to fill.
        /// </summary>
        private void BtnCheckFDateNippo_Click(object sender, EventArgs e) {
            string text = this.EditFDateNippo.Text;
            if (TextExtensions.isNull(text))
                text = AppGlobals.Today19S;
            string str = UiMessages.SetDateFormat(text);
            DateTime date = new DateTime(UiMessages.ConvI(TextExtensions.Substr(str, 0, 4)), UiMessages.ConvI(TextExtensions.Substr(str, 4, 2)), UiMessages.ConvI(TextExtensions.Substr(str, 6, 2)));
            this.DPnlCale.Switch(true);
            this.Calendar.SetDate(date);
            this.DPnlCale.Tag = this.EditFDateNippo;
        }

        /// <summary>
        /// Writes the selected calendar date into the text box held in DPnlCale.Tag, shown in
        /// display format, and reloads the grid. A null Tag means no target was set, so the call is
        /// ignored.
        /// </summary>
        public override void On_Calendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            if (this.DPnlCale.Tag == null)
                return;
            ToolStripTextBox tag = (ToolStripTextBox) this.DPnlCale.Tag;
            string ccYYYYMMDD = this.Calendar.SelectionStart.ToString("yyyyMMdd");
            tag.Text = UiMessages.ShowDateFormat(ccYYYYMMDD);
            this.Redisplay(0);
        }

        /// <summary>
        /// After the base cancel runs, the selection handler is called with null arguments. It
        /// ignores them and reads the calendar directly, so cancelling still writes the calendar's
        /// current date into the target box and refreshes.
        /// </summary>
        public override void DPnlCale_BtnCancel_Click(object sender, EventArgs e) {
            base.DPnlCale_BtnCancel_Click(sender, e);
            this.On_Calendar_DateSelected(null, null);
        }

        /// <summary>
        /// Enter in the date box reloads the grid with the typed date. Other keys are ignored.
        /// </summary>
        private void EditFDateNippo_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.Return)
                return;
            this.Redisplay(0);
        }

        /// <summary>
        /// Makes the Akubu buttons work like radio buttons that can also be all off. Checking one
        /// unchecks every other Akubu button on both bars, and unchecking leaves none checked.
        /// Either way the grid reloads. Clicks on the bars' own BtnV buttons are ignored.
        /// </summary>
        private void BtnAkubu_Click(object sender, EventArgs e) {
            if (!(sender is ToolStripButton))
                return;
            MacroButton akubuButton = (MacroButton) sender;
            if (akubuButton == this.BtnCheck_AllOffPlan.BtnV || akubuButton == this.BtnCheckAllOnPlan.BtnV)
                return;
            if (akubuButton.Checked)
            {
                foreach (MacroButton onPlanButton in this.BtnCheckAllOnPlan.Items)
                {
                    if (onPlanButton != akubuButton && onPlanButton != this.BtnCheckAllOnPlan.BtnV)
                        onPlanButton.Checked = false;
                }
                foreach (MacroButton offPlanButton in this.BtnCheck_AllOffPlan.Items)
                {
                    if (offPlanButton != akubuButton && offPlanButton != this.BtnCheck_AllOffPlan.BtnV)
                        offPlanButton.Checked = false;
                }
            }
            this.Redisplay(0);
        }

    /// <summary>
    /// Sets all fourteen Akubu buttons to one state. MentBtnsChecked uses it to clear them when
    /// "all" is pressed.
    /// </summary>
    private void SetAkubuChecked(bool value)
    {
      this.BtnCheckAkubuM.Checked = value;
      this.BtnCheckAkubuK.Checked = value;
      this.BtnCheckAkubuJ.Checked = value;
      this.BtnCheckAkubuL.Checked = value;
      this.BtnCheckAkubuI.Checked = value;
      this.BtnCheckAkubuN.Checked = value;
      this.BtnCheckAkubuZ.Checked = value;
      this.BtnCheckAkubuT.Checked = value;
      this.BtnCheckAkubuF.Checked = value;
      this.BtnCheckAkubuB.Checked = value;
      this.BtnCheckAkubuG.Checked = value;
      this.BtnCheckAkubuD.Checked = value;
      this.BtnCheckAkubuQ.Checked = value;
      this.BtnCheckAkubuU.Checked = value;
    }

    /// <summary>
    /// Returns the one-letter code of the first checked Akubu button in the fixed order M, K, J, L,
    /// I, N, Z, T, F, B, G, D, Q, U, or an empty string when none is checked. BtnAkubu_Click keeps
    /// at most one checked, so the order only matters if the states are set some other way.
    /// </summary>
    private string _GetAkubu()
    {
      if (this.BtnCheckAkubuM.Checked)
        return "M";
      if (this.BtnCheckAkubuK.Checked)
        return "K";
      if (this.BtnCheckAkubuJ.Checked)
        return "J";
      if (this.BtnCheckAkubuL.Checked)
        return "L";
      if (this.BtnCheckAkubuI.Checked)
        return "I";
      if (this.BtnCheckAkubuN.Checked)
        return "N";
      if (this.BtnCheckAkubuZ.Checked)
        return "Z";
      if (this.BtnCheckAkubuT.Checked)
        return "T";
      if (this.BtnCheckAkubuF.Checked)
        return "F";
      if (this.BtnCheckAkubuB.Checked)
        return "B";
      if (this.BtnCheckAkubuG.Checked)
        return "G";
      if (this.BtnCheckAkubuD.Checked)
        return "D";
      if (this.BtnCheckAkubuQ.Checked)
        return "Q";
      return this.BtnCheckAkubuU.Checked ? "U" : "";
    }

    /// <summary>
    /// Normalizes whatever was typed by converting it to storage format and back to display format
    /// when the box loses focus.
    /// </summary>
    private void EditFDateNippo_Validating(object sender, CancelEventArgs e)
    {
      this.EditFDateNippo.Text = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(this.EditFDateNippo.Text));
    }

    /// <summary>
    /// Clears the active grid's "all" and "do" toggles and its link SQL. The filter builders call
    /// it when a date or Akubu filter narrows a selection that "all" had widened.
    /// </summary>
    private void ClearAllSelection()
    {
      this.ActiveDh.BtnAll.Checked = false;
      this.ActiveDh.BtnDo.Checked = false;
      this.ActiveDh.LinkSQL = "";
    }

    /// <summary>
    /// Frees the designer components container on disposal before the base form cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Several control names differ from their field names (for example
    /// BtnPrinted_Jitu is "BtnSaihakkou" and BtnCheckFDateNippo is "BtnCale"). AppendNameSuffix and
    /// the permission keys work from these Name values. The form's own Name is "PrinMateJitu", and
    /// MentBtnsChecked compares that Name with "PrinMateSagy".
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof (ActualPrintForm));
      this.BarSonota = new SingleButtonToolBar();
      this.BtnPrinted = new MacroButton(this.components);
      this.BtnPrinted_Jitu = new MacroButton(this.components);
      this.BtnKout = new MacroButton(this.components);
      this.MenuKoushin = new MacroMenuItem(this.components);
      this.BarSelect = new StatefulToolStrip();
      this.BtnHatu = new MacroButton(this.components);
      this.BtnSagyou = new MacroButton(this.components);
      this.BtnGai = new MacroButton(this.components);
      this.BtnShikyu = new MacroButton(this.components);
      this.BarPrint = new StatefulToolStrip();
      this.BtnDispGenp = new MacroButton(this.components);
      this.BtnPrintGenp = new MacroButton(this.components);
      this.BtnDispAka = new MacroButton(this.components);
      this.BtnPrintAka = new MacroButton(this.components);
      this.BarFDateNippo = new StatefulToolStrip();
      this.BtnCheckFDateNippo = new MacroButton(this.components);
      this.EditFDateNippo = new TToolStripTextBox();
      this.BtnOneByOne = new MacroButton(this.components);
      this.TabPageGenp = new TabPage();
      this.PnlBaseGenp = new SplitPanelControl();
      this.TabPageAka = new TabPage();
      this.PnlBaseAka = new SplitPanelControl();
      this.TabPageHact = new TabPage();
      this.PnlBaseHact = new SplitPanelControl();
      this.BtnCheckAllOnPlan = new SingleButtonToolBar();
      this.BtnCheckAkubuM = new MacroButton(this.components);
      this.BtnCheckAkubuK = new MacroButton(this.components);
      this.BtnCheckAkubuJ = new MacroButton(this.components);
      this.BtnCheckAkubuL = new MacroButton(this.components);
      this.BtnCheckAkubuI = new MacroButton(this.components);
      this.BtnCheckAkubuN = new MacroButton(this.components);
      this.BtnCheck_AllOffPlan = new SingleButtonToolBar();
      this.BtnCheckAkubuZ = new MacroButton(this.components);
      this.BtnCheckAkubuF = new MacroButton(this.components);
      this.BtnCheckAkubuB = new MacroButton(this.components);
      this.BtnCheckAkubuG = new MacroButton(this.components);
      this.BtnCheckAkubuD = new MacroButton(this.components);
      this.BtnCheckAkubuQ = new MacroButton(this.components);
      this.BtnCheckAkubuU = new MacroButton(this.components);
      this.BtnCheckAkubuT = new MacroButton(this.components);
      ((ISupportInitialize) this.SourceBinding).BeginInit();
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
      this.BarSonota.SuspendLayout();
      this.BarSelect.SuspendLayout();
      this.BarPrint.SuspendLayout();
      this.BarFDateNippo.SuspendLayout();
      this.TabPageGenp.SuspendLayout();
      this.TabPageAka.SuspendLayout();
      this.TabPageHact.SuspendLayout();
      this.BtnCheckAllOnPlan.SuspendLayout();
      this.BtnCheck_AllOffPlan.SuspendLayout();
      this.SuspendLayout();
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      this.PnlHeader.Controls.Add(this.BtnCheck_AllOffPlan);
      this.PnlHeader.Controls.Add(this.BtnCheckAllOnPlan);
      this.PnlHeader.Controls.Add(this.BarFDateNippo);
      this.PnlHeader.Controls.Add(this.BarSonota);
      this.PnlHeader.Controls.Add(this.BarPrint);
      this.PnlHeader.Controls.Add(this.BarSelect);
      this.PnlHeader.Margin = new Padding(4);
      this.PnlHeader.Size = new Size(1167, 33);
      this.PnlHeader.Controls.SetChildIndex(this.BarSelect, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BarPrint, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BarSonota, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BarFDateNippo, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BtnCheckAllOnPlan, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BtnCheck_AllOffPlan, 0);
      this.TabCntMain.Controls.Add(this.TabPageGenp);
      this.TabCntMain.Controls.Add(this.TabPageAka);
      this.TabCntMain.Controls.Add(this.TabPageHact);
      this.TabCntMain.Controls.SetChildIndex(this.TabPageHact, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabPageAka, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabPageGenp, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
      this.TabMain.Margin = new Padding(4);
      this.TabMain.Padding = new Padding(4);
      this.PnlBaseMain.Location = new Point(4, 4);
      this.PnlBaseMain.Margin = new Padding(2);
      this.PnlBaseMain.Size = new Size(148, 96);
      this.TabSub.Margin = new Padding(4);
      this.TabSub.Padding = new Padding(4);
      this.PnlBaseSub.Location = new Point(4, 4);
      this.PnlBaseSub.Margin = new Padding(2);
      this.PnlBaseSub.Size = new Size(148, 96);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      this.EditKoumoku00.Margin = new Padding(4);
      this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
      this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
      this.BarSonota._AllUpOnClosing = false;
      this.BarSonota._Hint = "";
      this.BarSonota.ClickThrough = false;
      this.BarSonota.Dock = DockStyle.None;
      this.BarSonota.Items.AddRange(new ToolStripItem[] { this.BtnPrinted, this.BtnPrinted_Jitu });
      this.BarSonota.Location = new Point(821, 2);
      this.BarSonota.Name = "BarSonota";
      this.BarSonota.Size = new Size(35, 25);
      this.BarSonota.TabIndex = 26;
      this.BarSonota.Text = "tBar1";
      this.BtnPrinted._WriteSelectedRows = true;
      this.BtnPrinted.AccessibleName = "pm";
      this.BtnPrinted.CheckOnClick = true;
      this.BtnPrinted.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnPrinted.Enabled = false;
      this.BtnPrinted.ForeColor = Color.MediumBlue;
      this.BtnPrinted.ImageTransparentColor = Color.Magenta;
      this.BtnPrinted.Name = "BtnPrinted";
      this.BtnPrinted.Size = new Size(47, 22);
      this.BtnPrinted.Text = MessageTranslator.TransMsg(30866);
      this.BtnPrinted.ToolTipText = MessageTranslator.TransMsg(30867);
      this.BtnPrinted.Visible = false;
      this.BtnPrinted.Click += new EventHandler(this.BtnPrinted_Click);
      this.BtnPrinted_Jitu._WriteSelectedRows = true;
      this.BtnPrinted_Jitu.AccessibleName = "bm";
      this.BtnPrinted_Jitu.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnPrinted_Jitu.Enabled = false;
      this.BtnPrinted_Jitu.ForeColor = SystemColors.ControlText;
      this.BtnPrinted_Jitu.ImageTransparentColor = Color.Magenta;
      this.BtnPrinted_Jitu.Name = "BtnSaihakkou";
      this.BtnPrinted_Jitu.Size = new Size(47, 22);
      this.BtnPrinted_Jitu.Text = MessageTranslator.TransMsg(3240);
      this.BtnPrinted_Jitu.ToolTipText = MessageTranslator.TransMsg(30872);
      this.BtnPrinted_Jitu.Visible = false;
      this.BtnPrinted_Jitu.Click += new EventHandler(this.BtnPrinted_Jitu_Click);
      this.BtnKout._WriteSelectedRows = true;
      this.BtnKout.AccessibleName = "";
      this.BtnKout.CheckOnClick = true;
      this.BtnKout.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnKout.ForeColor = Color.MediumBlue;
      this.BtnKout.ImageTransparentColor = Color.Magenta;
      this.BtnKout.Name = "BtnKout";
      this.BtnKout.Size = new Size(36, 22);
      this.BtnKout.Text = MessageTranslator.TransMsg(7668);
      this.MenuKoushin.Name = "MenuKoushin";
      this.MenuKoushin.Size = new Size(152, 22);
      this.MenuKoushin.Text = MessageTranslator.TransMsg(30762);
      this.BarSelect._AllUpOnClosing = false;
      this.BarSelect.ClickThrough = false;
      this.BarSelect.Dock = DockStyle.None;
      this.BarSelect.Items.AddRange(new ToolStripItem[] { this.BtnHatu, this.BtnSagyou, this.BtnGai, this.BtnShikyu });
      this.BarSelect.Location = new Point(590, 2);
      this.BarSelect.Name = "BarSelect";
      this.BarSelect.Size = new Size(152, 25);
      this.BarSelect.TabIndex = 22;
      this.BarSelect.Text = "tBar1";
      this.BtnHatu._WriteSelectedRows = true;
      this.BtnHatu.AccessibleName = "";
      this.BtnHatu.CheckOnClick = true;
      this.BtnHatu.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnHatu.ForeColor = Color.MediumBlue;
      this.BtnHatu.ImageTransparentColor = Color.Magenta;
      this.BtnHatu.Name = "BtnHatu";
      this.BtnHatu.Size = new Size(35, 22);
      this.BtnHatu.Text = MessageTranslator.TransMsg(18562);
      this.BtnHatu.ToolTipText = MessageTranslator.TransMsg(45263);
      this.BtnHatu.Click += new EventHandler(this.DataSelect_Click);
      this.BtnSagyou._WriteSelectedRows = true;
      this.BtnSagyou.AccessibleName = "";
      this.BtnSagyou.CheckOnClick = true;
      this.BtnSagyou.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnSagyou.ForeColor = Color.MediumBlue;
      this.BtnSagyou.ImageTransparentColor = Color.Magenta;
      this.BtnSagyou.Name = "BtnSagyou";
      this.BtnSagyou.Size = new Size(35, 22);
      this.BtnSagyou.Text = MessageTranslator.TransMsg(18564);
      this.BtnSagyou.ToolTipText = MessageTranslator.TransMsg(45264);
      this.BtnSagyou.Click += new EventHandler(this.DataSelect_Click);
      this.BtnGai._WriteSelectedRows = true;
      this.BtnGai.AccessibleName = "";
      this.BtnGai.CheckOnClick = true;
      this.BtnGai.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnGai.ForeColor = Color.MediumBlue;
      this.BtnGai.ImageTransparentColor = Color.Magenta;
      this.BtnGai.Name = "BtnGai";
      this.BtnGai.Size = new Size(35, 22);
      this.BtnGai.Text = MessageTranslator.TransMsg(8588);
      this.BtnGai.ToolTipText = MessageTranslator.TransMsg(45265);
      this.BtnGai.Click += new EventHandler(this.DataSelect_Click);
      this.BtnShikyu._WriteSelectedRows = true;
      this.BtnShikyu.AccessibleName = "";
      this.BtnShikyu.CheckOnClick = true;
      this.BtnShikyu.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnShikyu.ForeColor = Color.MediumBlue;
      this.BtnShikyu.ImageTransparentColor = Color.Magenta;
      this.BtnShikyu.Name = "BtnShikyu";
      this.BtnShikyu.Size = new Size(35, 22);
      this.BtnShikyu.Text = MessageTranslator.TransMsg(4991);
      this.BtnShikyu.ToolTipText = MessageTranslator.TransMsg(45266);
      this.BtnShikyu.Click += new EventHandler(this.DataSelect_Click);
      this.BarPrint._AllUpOnClosing = false;
      this.BarPrint.ClickThrough = false;
      this.BarPrint.Dock = DockStyle.None;
      this.BarPrint.Items.AddRange(new ToolStripItem[] { this.BtnDispGenp, this.BtnPrintGenp, this.BtnDispAka, this.BtnPrintAka });
      this.BarPrint.Location = new Point(874, 8);
      this.BarPrint.Name = "BarPrint";
      this.BarPrint.Size = new Size(272, 25);
      this.BarPrint.TabIndex = 25;
      this.BarPrint.Text = "BarPrint";
      this.BtnDispGenp._WriteSelectedRows = true;
      this.BtnDispGenp.AccessibleName = "";
      this.BtnDispGenp.Checked = true;
      this.BtnDispGenp.CheckOnClick = true;
      this.BtnDispGenp.CheckState = CheckState.Checked;
      this.BtnDispGenp.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnDispGenp.ForeColor = Color.MediumBlue;
      this.BtnDispGenp.ImageTransparentColor = Color.Magenta;
      this.BtnDispGenp.Name = "BtnDispGenp";
      this.BtnDispGenp.Size = new Size(71, 22);
      this.BtnDispGenp.Text = MessageTranslator.TransMsg(46826);
      this.BtnDispGenp.ToolTipText = MessageTranslator.TransMsg(46827);
      this.BtnDispGenp.Click += new EventHandler(this.BtnDisp_Click);
      this.BtnPrintGenp._WriteSelectedRows = true;
      this.BtnPrintGenp.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnPrintGenp.ForeColor = Color.Maroon;
      this.BtnPrintGenp.ImageTransparentColor = Color.Magenta;
      this.BtnPrintGenp.Name = "BtnPrintGenp";
      this.BtnPrintGenp.Size = new Size(71, 22);
      this.BtnPrintGenp.Text = MessageTranslator.TransMsg(37026);
      this.BtnPrintGenp.ToolTipText = MessageTranslator.TransMsg(46828);
      this.BtnPrintGenp.Click += new EventHandler(this.BtnPrintGenp_Click);
      this.BtnDispAka._WriteSelectedRows = true;
      this.BtnDispAka.AccessibleName = "";
      this.BtnDispAka.Checked = true;
      this.BtnDispAka.CheckOnClick = true;
      this.BtnDispAka.CheckState = CheckState.Checked;
      this.BtnDispAka.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnDispAka.ForeColor = Color.MediumBlue;
      this.BtnDispAka.ImageTransparentColor = Color.Magenta;
      this.BtnDispAka.Name = "BtnDispAka";
      this.BtnDispAka.Size = new Size(59, 22);
      this.BtnDispAka.Text = MessageTranslator.TransMsg(46829);
      this.BtnDispAka.ToolTipText = MessageTranslator.TransMsg(46830);
      this.BtnDispAka.Click += new EventHandler(this.BtnDisp_Click);
      this.BtnPrintAka._WriteSelectedRows = true;
      this.BtnPrintAka.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnPrintAka.ForeColor = Color.Maroon;
      this.BtnPrintAka.ImageTransparentColor = Color.Magenta;
      this.BtnPrintAka.Name = "BtnPrintAka";
      this.BtnPrintAka.Size = new Size(59, 22);
      this.BtnPrintAka.Text = MessageTranslator.TransMsg(46831);
      this.BtnPrintAka.ToolTipText = MessageTranslator.TransMsg(46832);
      this.BtnPrintAka.Click += new EventHandler(this.BtnPrintAka_Click);
      this.BarFDateNippo._AllUpOnClosing = false;
      this.BarFDateNippo.ClickThrough = false;
      this.BarFDateNippo.Dock = DockStyle.None;
      this.BarFDateNippo.Items.AddRange(new ToolStripItem[] { this.BtnCheckFDateNippo, this.EditFDateNippo, this.BtnOneByOne });
      this.BarFDateNippo.Location = new Point(685, 2);
      this.BarFDateNippo.Name = "BarFDateNippo";
      this.BarFDateNippo.Size = new Size(176, 25);
      this.BarFDateNippo.TabIndex = 24;
      this.BarFDateNippo.Text = "BarFDateNippo";
      this.BtnCheckFDateNippo._WriteSelectedRows = true;
      this.BtnCheckFDateNippo.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.BtnCheckFDateNippo.Image = Resources.Calendar;
      this.BtnCheckFDateNippo.ImageTransparentColor = Color.Magenta;
      this.BtnCheckFDateNippo.Name = "BtnCale";
      this.BtnCheckFDateNippo.Size = new Size(23, 22);
      this.BtnCheckFDateNippo.Text = "tToolStripButton1";
      this.BtnCheckFDateNippo.ToolTipText = MessageTranslator.TransMsg(46833);
      this.BtnCheckFDateNippo.Click += new EventHandler(this.BtnCheckFDateNippo_Click);
      this.EditFDateNippo.Name = "EdtFDate";
      this.EditFDateNippo.Size = new Size(80, 25);
      this.EditFDateNippo.KeyDown += new KeyEventHandler(this.EditFDateNippo_KeyDown);
      this.EditFDateNippo.Validating += new CancelEventHandler(this.EditFDateNippo_Validating);
      this.BtnOneByOne._WriteSelectedRows = true;
      this.BtnOneByOne.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnOneByOne.Image = (Image) resources.GetObject("BtnNippoOne.Image");
      this.BtnOneByOne.ImageTransparentColor = Color.Magenta;
      this.BtnOneByOne.Name = "BtnNippoOne";
      this.BtnOneByOne.Size = new Size(59, 22);
      this.BtnOneByOne.Text = MessageTranslator.TransMsg(46834);
      this.BtnOneByOne.Click += new EventHandler(this.BtnOneByOne_Click);
      this.TabPageGenp.Controls.Add(this.PnlBaseGenp);
      this.TabPageGenp.Location = new Point(4, 22);
      this.TabPageGenp.Name = "TabGenp";
      this.TabPageGenp.Padding = new Padding(3);
      this.TabPageGenp.Size = new Size(156, 104);
      this.TabPageGenp.TabIndex = 2;
      this.TabPageGenp.Text = "tabGenp";
      this.TabPageGenp.UseVisualStyleBackColor = true;
      this.PnlBaseGenp.Dock = DockStyle.Fill;
      this.PnlBaseGenp.Location = new Point(3, 3);
      this.PnlBaseGenp.Name = "PnlBaseGenp";
      this.PnlBaseGenp.Size = new Size(150, 98);
      this.PnlBaseGenp.SplitterDistance = 70;
      this.PnlBaseGenp.TabIndex = 0;
      this.TabPageAka.Controls.Add(this.PnlBaseAka);
      this.TabPageAka.Location = new Point(4, 22);
      this.TabPageAka.Name = "TabAka";
      this.TabPageAka.Padding = new Padding(3);
      this.TabPageAka.Size = new Size(156, 104);
      this.TabPageAka.TabIndex = 3;
      this.TabPageAka.Text = "tabAka";
      this.TabPageAka.UseVisualStyleBackColor = true;
      this.PnlBaseAka.Dock = DockStyle.Fill;
      this.PnlBaseAka.Location = new Point(3, 3);
      this.PnlBaseAka.Name = "PnlBaseAka";
      this.PnlBaseAka.Size = new Size(150, 98);
      this.PnlBaseAka.SplitterDistance = 70;
      this.PnlBaseAka.TabIndex = 0;
      this.TabPageHact.Controls.Add(this.PnlBaseHact);
      this.TabPageHact.Location = new Point(4, 22);
      this.TabPageHact.Name = "TabHact";
      this.TabPageHact.Padding = new Padding(3);
      this.TabPageHact.Size = new Size(156, 104);
      this.TabPageHact.TabIndex = 4;
      this.TabPageHact.Text = "tabHact";
      this.TabPageHact.UseVisualStyleBackColor = true;
      this.PnlBaseHact.Dock = DockStyle.Fill;
      this.PnlBaseHact.Location = new Point(3, 3);
      this.PnlBaseHact.Name = "PnlBaseHact";
      this.PnlBaseHact.Size = new Size(150, 98);
      this.PnlBaseHact.SplitterDistance = 70;
      this.PnlBaseHact.TabIndex = 0;
      this.BtnCheckAllOnPlan._AllUpOnClosing = false;
      this.BtnCheckAllOnPlan._Hint = "";
      this.BtnCheckAllOnPlan.ClickThrough = false;
      this.BtnCheckAllOnPlan.Dock = DockStyle.None;
      this.BtnCheckAllOnPlan.Items.AddRange(new ToolStripItem[] { this.BtnCheckAkubuM, this.BtnCheckAkubuK, this.BtnCheckAkubuJ, this.BtnCheckAkubuL, this.BtnCheckAkubuI, this.BtnCheckAkubuN });
      this.BtnCheckAllOnPlan.Location = new Point(1060, 2);
      this.BtnCheckAllOnPlan.Name = "BarAkubuOnPlan";
      this.BtnCheckAllOnPlan.Size = new Size(394, 25);
      this.BtnCheckAllOnPlan.TabIndex = 46;
      this.BtnCheckAllOnPlan.Text = "BarAkubuOnPlan";
      this.BtnCheckAkubuM._WriteSelectedRows = true;
      this.BtnCheckAkubuM.CheckOnClick = true;
      this.BtnCheckAkubuM.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuM.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuM.Image = (Image) resources.GetObject("BtnAkubu_M.Image");
      this.BtnCheckAkubuM.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuM.Name = "BtnAkubu_M";
      this.BtnCheckAkubuM.Size = new Size(46, 22);
      this.BtnCheckAkubuM.Text = MessageTranslator.TransMsg(30392);
      this.BtnCheckAkubuM.ToolTipText = MessageTranslator.TransMsg(46835);
      this.BtnCheckAkubuM.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuK._WriteSelectedRows = true;
      this.BtnCheckAkubuK.CheckOnClick = true;
      this.BtnCheckAkubuK.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuK.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuK.Image = (Image) resources.GetObject("BtnAkubu_K.Image");
      this.BtnCheckAkubuK.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuK.Name = "BtnAkubu_K";
      this.BtnCheckAkubuK.Size = new Size(35, 22);
      this.BtnCheckAkubuK.Text = MessageTranslator.TransMsg(30393);
      this.BtnCheckAkubuK.ToolTipText = MessageTranslator.TransMsg(46836);
      this.BtnCheckAkubuK.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuJ._WriteSelectedRows = true;
      this.BtnCheckAkubuJ.CheckOnClick = true;
      this.BtnCheckAkubuJ.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuJ.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuJ.Image = (Image) resources.GetObject("BtnAkubu_J.Image");
      this.BtnCheckAkubuJ.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuJ.Name = "BtnAkubu_J";
      this.BtnCheckAkubuJ.Size = new Size(35, 22);
      this.BtnCheckAkubuJ.Text = MessageTranslator.TransMsg(30394);
      this.BtnCheckAkubuJ.ToolTipText = MessageTranslator.TransMsg(46837);
      this.BtnCheckAkubuJ.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuL._WriteSelectedRows = true;
      this.BtnCheckAkubuL.CheckOnClick = true;
      this.BtnCheckAkubuL.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuL.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuL.Image = (Image) resources.GetObject("BtnAkubu_L.Image");
      this.BtnCheckAkubuL.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuL.Name = "BtnAkubu_L";
      this.BtnCheckAkubuL.Size = new Size(91, 22);
      this.BtnCheckAkubuL.Text = MessageTranslator.TransMsg(30395);
      this.BtnCheckAkubuL.ToolTipText = MessageTranslator.TransMsg(46838);
      this.BtnCheckAkubuL.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuI._WriteSelectedRows = true;
      this.BtnCheckAkubuI.CheckOnClick = true;
      this.BtnCheckAkubuI.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuI.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuI.Image = (Image) resources.GetObject("BtnAkubu_I.Image");
      this.BtnCheckAkubuI.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuI.Name = "BtnAkubu_I";
      this.BtnCheckAkubuI.Size = new Size(85, 22);
      this.BtnCheckAkubuI.Text = MessageTranslator.TransMsg(30396);
      this.BtnCheckAkubuI.ToolTipText = MessageTranslator.TransMsg(46839);
      this.BtnCheckAkubuI.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuN._WriteSelectedRows = true;
      this.BtnCheckAkubuN.CheckOnClick = true;
      this.BtnCheckAkubuN.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuN.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuN.Image = (Image) resources.GetObject("BtnAkubu_N.Image");
      this.BtnCheckAkubuN.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuN.Name = "BtnAkubu_N";
      this.BtnCheckAkubuN.Size = new Size(67, 22);
      this.BtnCheckAkubuN.Text = MessageTranslator.TransMsg(30397);
      this.BtnCheckAkubuN.ToolTipText = MessageTranslator.TransMsg(46840);
      this.BtnCheckAkubuN.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheck_AllOffPlan._AllUpOnClosing = false;
      this.BtnCheck_AllOffPlan._Hint = "";
      this.BtnCheck_AllOffPlan.ClickThrough = false;
      this.BtnCheck_AllOffPlan.Dock = DockStyle.None;
      this.BtnCheck_AllOffPlan.Items.AddRange(new ToolStripItem[] { this.BtnCheckAkubuZ, this.BtnCheckAkubuT, this.BtnCheckAkubuF, this.BtnCheckAkubuB, this.BtnCheckAkubuG, this.BtnCheckAkubuD, this.BtnCheckAkubuQ, this.BtnCheckAkubuU });
      this.BtnCheck_AllOffPlan.Location = new Point(540, 2);
      this.BtnCheck_AllOffPlan.Name = "BarAkubuOffPlan";
      this.BtnCheck_AllOffPlan.Size = new Size(597, 25);
      this.BtnCheck_AllOffPlan.TabIndex = 47;
      this.BtnCheck_AllOffPlan.Text = "BarAkubuOffPlan";
      this.BtnCheckAkubuZ._WriteSelectedRows = true;
      this.BtnCheckAkubuZ.CheckOnClick = true;
      this.BtnCheckAkubuZ.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuZ.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuZ.Image = (Image) resources.GetObject("BtnAkubu_Z.Image");
      this.BtnCheckAkubuZ.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuZ.Name = "BtnAkubu_Z";
      this.BtnCheckAkubuZ.Size = new Size(121, 22);
      this.BtnCheckAkubuZ.Text = MessageTranslator.TransMsg(30398);
      this.BtnCheckAkubuZ.ToolTipText = MessageTranslator.TransMsg(46841);
      this.BtnCheckAkubuZ.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuF._WriteSelectedRows = true;
      this.BtnCheckAkubuF.CheckOnClick = true;
      this.BtnCheckAkubuF.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuF.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuF.Image = (Image) resources.GetObject("BtnAkubu_F.Image");
      this.BtnCheckAkubuF.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuF.Name = "BtnAkubu_F";
      this.BtnCheckAkubuF.Size = new Size(85, 22);
      this.BtnCheckAkubuF.Text = MessageTranslator.TransMsg(30400);
      this.BtnCheckAkubuF.ToolTipText = MessageTranslator.TransMsg(46842);
      this.BtnCheckAkubuF.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuB._WriteSelectedRows = true;
      this.BtnCheckAkubuB.CheckOnClick = true;
      this.BtnCheckAkubuB.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuB.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuB.Image = (Image) resources.GetObject("BtnAkubu_B.Image");
      this.BtnCheckAkubuB.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuB.Name = "BtnAkubu_B";
      this.BtnCheckAkubuB.Size = new Size(35, 22);
      this.BtnCheckAkubuB.Text = MessageTranslator.TransMsg(3276);
      this.BtnCheckAkubuB.ToolTipText = MessageTranslator.TransMsg(46843);
      this.BtnCheckAkubuB.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuG._WriteSelectedRows = true;
      this.BtnCheckAkubuG.CheckOnClick = true;
      this.BtnCheckAkubuG.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuG.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuG.Image = (Image) resources.GetObject("BtnAkubu_G.Image");
      this.BtnCheckAkubuG.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuG.Name = "BtnAkubu_G";
      this.BtnCheckAkubuG.Size = new Size(56, 22);
      this.BtnCheckAkubuG.Text = MessageTranslator.TransMsg(30401);
      this.BtnCheckAkubuG.ToolTipText = MessageTranslator.TransMsg(46844);
      this.BtnCheckAkubuG.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuD._WriteSelectedRows = true;
      this.BtnCheckAkubuD.CheckOnClick = true;
      this.BtnCheckAkubuD.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuD.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuD.Image = (Image) resources.GetObject("BtnAkubu_D.Image");
      this.BtnCheckAkubuD.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuD.Name = "BtnAkubu_D";
      this.BtnCheckAkubuD.Size = new Size(71, 22);
      this.BtnCheckAkubuD.Text = MessageTranslator.TransMsg(30402);
      this.BtnCheckAkubuD.ToolTipText = MessageTranslator.TransMsg(46845);
      this.BtnCheckAkubuD.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuQ._WriteSelectedRows = true;
      this.BtnCheckAkubuQ.CheckOnClick = true;
      this.BtnCheckAkubuQ.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuQ.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuQ.Image = (Image) resources.GetObject("BtnAkubu_Q.Image");
      this.BtnCheckAkubuQ.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuQ.Name = "BtnAkubu_Q";
      this.BtnCheckAkubuQ.Size = new Size(43, 22);
      this.BtnCheckAkubuQ.Text = MessageTranslator.TransMsg(43565);
      this.BtnCheckAkubuQ.ToolTipText = MessageTranslator.TransMsg(46846);
      this.BtnCheckAkubuQ.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuU._WriteSelectedRows = true;
      this.BtnCheckAkubuU.CheckOnClick = true;
      this.BtnCheckAkubuU.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuU.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuU.Image = (Image) resources.GetObject("BtnAkubu_U.Image");
      this.BtnCheckAkubuU.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuU.Name = "BtnAkubu_U";
      this.BtnCheckAkubuU.Size = new Size(35, 22);
      this.BtnCheckAkubuU.Text = MessageTranslator.TransMsg(3812);
      this.BtnCheckAkubuU.ToolTipText = MessageTranslator.TransMsg(46847);
      this.BtnCheckAkubuU.Click += new EventHandler(this.BtnAkubu_Click);
      this.BtnCheckAkubuT._WriteSelectedRows = true;
      this.BtnCheckAkubuT.CheckOnClick = true;
      this.BtnCheckAkubuT.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.BtnCheckAkubuT.ForeColor = Color.MediumBlue;
      this.BtnCheckAkubuT.Image = (Image) resources.GetObject("BtnAkubu_T.Image");
      this.BtnCheckAkubuT.ImageTransparentColor = Color.Magenta;
      this.BtnCheckAkubuT.Name = "BtnAkubu_T";
      this.BtnCheckAkubuT.Size = new Size(85, 22);
      this.BtnCheckAkubuT.Text = MessageTranslator.TransMsg(46848);
      this.BtnCheckAkubuT.Click += new EventHandler(this.BtnAkubu_Click);
      this.AutoScaleDimensions = new SizeF(6f, 12f);
      this.ClientSize = new Size(1167, 599);
      this.Name = "PrinMateJitu";
      this.Text = "PrinMateJitu";
      this.Controls.SetChildIndex(this.PnlShadow00, 0);
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      ((ISupportInitialize) this.SourceBinding).EndInit();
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
      this.BarSonota.ResumeLayout(false);
      this.BarSonota.PerformLayout();
      this.BarSelect.ResumeLayout(false);
      this.BarSelect.PerformLayout();
      this.BarPrint.ResumeLayout(false);
      this.BarPrint.PerformLayout();
      this.BarFDateNippo.ResumeLayout(false);
      this.BarFDateNippo.PerformLayout();
      this.TabPageGenp.ResumeLayout(false);
      this.TabPageAka.ResumeLayout(false);
      this.TabPageHact.ResumeLayout(false);
      this.BtnCheckAllOnPlan.ResumeLayout(false);
      this.BtnCheckAllOnPlan.PerformLayout();
      this.BtnCheck_AllOffPlan.ResumeLayout(false);
      this.BtnCheck_AllOffPlan.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

        /// <summary>
        /// Selects the output path in PrintJitu: Genp splits rows by capacity before writing, and
        /// Nippo never stamps GDDATE.
        /// </summary>
        public enum TOutPutMode {
            Genp,
            Alternate,
            Nippo
        }

        /// <summary>
        /// Holds the grid being styled so On_CalcFields can pass ApplyRowBackColor around as an
        /// Action&lt;int&gt;.
        /// </summary>
        private sealed class RowStyler
    {
      public OrderGrid Sheet;

      /// <summary>
      /// Gives a row the normal band color, unless it already has the required-field color, which
      /// is left as it is.
      /// </summary>
      internal void ApplyRowBackColor(int rowIndex)
      {
        if (this.Sheet.Rows[rowIndex].DefaultCellStyle.BackColor == AppGlobals.RequiredColor)
          return;
        this.Sheet.Rows[rowIndex].DefaultCellStyle.BackColor = AppGlobals.BGray1;
      }
    }
  }
}
