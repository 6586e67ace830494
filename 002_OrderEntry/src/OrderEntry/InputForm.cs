/*
 * Handles the detail-entry side of the order form. It routes key presses to buttons according to
 * the selected mode, and loads the chosen grid row into the detail record MeiSubData. It also
 * keeps the snapshot records held by Context (MotoRc, OrgActrc, OrgRc, AkaMotoRc) in step with
 * that row. SetTEditDBValidatedEvent must run first: it hooks TEditDBExit onto editable controls
 * and sets DropCombo. TEditDBExit passes to MEExit, which recomputes fields that depend on the
 * edited one and ends by calling SubDh.MeisaiHyouji(0). GridMainMeisaiSet and GridSubMeisaiSet
 * first cancel any pending detail edit and then reload the Context records.
 */
namespace OrderEntry{
    using AlneNix;
    using System.Windows.Forms;
    using System.Linq;
    using System.ComponentModel;
    using System;
    using System.Data;
    using PdfSharp;
    using NonMailNet;
    using System.ServiceProcess;
    using HtmlAgilityPack;
    using System.Data.SqlTypes;
    using ClosedXML;
    using System.Drawing.Printing;
    using System.Drawing.Drawing2D;
    using Microsoft.Win32;

    public partial class InputForm : DataEntryForm
    {
        private string inputDate;

        public AlneNix.ActTable2 JituData;
        public string[] ssCanInputAKubu;
        protected AlneNix.TSActRc KouteiRc;
        public AlneNix.ProcessTimeTable JikaData;
        protected AlneNix.LaborCostRecord JikaMentRc;
        protected bool GenrTourokuBtnClick;
        protected bool NowRemoteActPOrderNullMode;
        public int LineCount;
        protected bool ttNotInputJ;
        protected AlneNix.ActivityTable AllActData;
        protected bool TourokuBtnClick;
        protected bool AdjustTourokuClick;
        protected bool HikiCancelClick;
        public AlneNix.DataRowEditor MeiSubData;
        public AlneNix.DataRowEditor dumPlanData;
        protected bool PanelHikimotoShowing;
        protected bool TextReadMode;
        protected bool FDateFstMsg;
        public AlneNix.ActTable HaData;
        protected bool AInptOK;
        /// <summary>
        /// Last values MEExit has seen for the detail row; MEExit compares against them to tell
        /// whether a field really changed since the previous exit, and writes them back at the end
        /// of each pass.
        /// </summary>
        protected AlneNix.TSActRc NowInputRc;
        protected EnhancedGrid GridHikiMoto;

        public static AlneNix.TSActRc InputingSActRc;
        public AlneNix.OutputTable KoutData;
        public AlneNix.PActBusiness PActData;
        protected int dumLastOrder;
        public bool AExptOK;
        private bool UseShortFormat;
        public bool DoSetAPrice;
        private AlneNix.TSActRc pendingRecord;
        public static InputForm Current = default(InputForm);
        public InputBaseLibrary FrmLib;
        public DataHouseControl SActDh;
        public DataHouseControl HActDh;
        public DataHouseControl KoutDh;
        /// <summary>
        /// Current row of the sub grid; GridSubMeisaiSet reloads OrgSActData from the table using
        /// this row's POrder, ProcessBranch, BatchNumber and Portion.
        /// </summary>
        public AlneNix.ActTable2 GridSActData;
        public AlneNix.ActTable2 OrgSActData;
        public InptType InptMode;
        /// <summary>
        /// Holds the snapshot records (MotoRc, OrgActrc, OrgRc, AkaMotoRc) that key handling, grid
        /// selection and MEExit fill, clear and compare against.
        /// </summary>
        private ActivityValidator Context;
        private bool isLoading;
        private DataHouseControl itemHandler;
        private AlneNix.DataRowEditor CurrentDetail;
        public System.Windows.Forms.Form StockRevisionForm;
        private bool isRechecking;
        public bool DoRedisplay;
        private AlneNix.TItemMemoryRc itemRecord;
        public bool OrgBtnHatuChecked;
        public bool OrgBtnSagyouChecked;
        public bool OrgBtnGaiChecked;
        public bool OrgBtnShikyuChecked;
        public bool CanInptHatu;
        public bool CanInptSagyou;
        public bool CanInptGai;
        public bool CanInptShikyu;
        private bool hikiAllowed;

        public AlneNix.TKengen KgHatu;
        public AlneNix.TKengen KgSagyou;
        public AlneNix.TKengen KgGai;
        public AlneNix.TKengen KgShikyu;

        public bool AlwaysShowHikiPnl;
        private bool includeTax;
        private int multiSelectMode;
        private bool isCancelling;
        private IContainer components;
        private TabPage hikiTabPage;
        public ResizablePanel DblPanelHikiMoto;
        private StatefulToolStrip karisuuData;
        private MacroButton btnSave;
        private MacroButton btnPrint;
        private MacroButton btnSearch;
        private MacroButton btnReset;
        public StatefulToolStrip tStrpKarisuu;
        public MacroButton BitBtnKari;
        public TransactionPanel DblPanelKarisuu;
        private Panel leftPanel;
        private Panel detailPanel;
        private MacroButton2 btnCalendar;
        public TTextBox EditSakuseiDate;
        private MacroButton2 btnTodayDate;
        private Label lblDateCaption;
        private MacroButton2 btnF4;
        private Label lblInfo;
        private SingleButtonToolBar aKubuGroupPrimary;
        public MacroButton BtnAKubu_J;
        public MacroButton BtnAKubu_M;
        public MacroButton BtnAKubu_K;
        public MacroButton BtnAKubu_L;
        public MacroButton BtnAKubu_N;
        public MacroButton BtnAKubu_I;
        private SingleButtonToolBar aKubuGroupSecondary;
        public MacroButton BtnAKubu_F;
        public MacroButton BtnAKubu_T;
        public MacroButton BtnAKubu_B;
        public MacroButton BtnAKubu_D;
        public MacroButton BtnAKubu_G;
        public MacroButton BtnAKubu_Z;
        public MacroButton BtnAKubu_U;
        private SingleButtonToolBar checkModiMode;
        public MacroButton TBtnHiki;
        public MacroButton TBtnGenr;
        public MacroButton TBtnMaeKout;
        private StatefulToolStrip panelButtons;
        public MacroButton BtnHatu;
        public MacroButton BtnSagyou;
        public MacroButton BtnGai;
        public MacroButton BtnShikyu;
        public MacroButton BtnAKubu_Q;
        private ResizablePanel actionBar;
        private MacroButton alwaysShowCheck;

        /// <summary>
        /// Looks only at the direct children of Pnl, not at nested controls. It skips anything that
        /// is not an EditDbControl or has a null _DataField. Read-only fields get no Validated
        /// handler, so editing them never reaches TEditDBExit. Each call adds another handler to
        /// the controls it visits.
        /// </summary>
        public void SetTEditDBValidatedEvent(System.Windows.Forms.Control Pnl)
        {
            foreach (System.Windows.Forms.Control ctl in Pnl.Controls)
            {
                var edit = ctl as EditDbControl;
                if (edit == null || AlneNix.TextExtensions.isNull(edit._DataField))
                {
                    continue;
                }
                if (!SubDh.IsReadOnlyEdit(edit._DataField))
                {
                    edit.Validated += new EventHandler(TEditDBExit);
                }
                // Keeps the CODE editor in MEACode for later use.
                if (edit._DataField == "CODE")
                {
                    MEACode = edit;
                }
                // The HOKAN field is shown as an owner-drawn combo instead of a text box.
                // DropCombo is set here, and GridSubMeisaiSet later clears its items, so this
                // method has to run before any sub-grid selection.
                if (edit._DataField == "HOKAN")
                {
                    edit.EditDbEdt0.Visible = false;
                    edit.EditDbCmb0.Visible = true;
                    edit.Enter += new EventHandler(MCAHokanEnter);
                    DropCombo = edit;
                    DropCombo.EditDbCmb0.DrawMode = DrawMode.OwnerDrawVariable;
                    DropCombo.EditDbCmb0.DrawItem += new DrawItemEventHandler(DrawHokanItem);
                }
            }
        }

        /// <summary>
        /// Drawing is delegated, and the current detail Code is passed so each item is drawn for
        /// the item currently in the row.
        /// </summary>
        private void DrawHokanItem(System.Object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            ClickInvoker.cmbBx_Hokan_DrawItem(sender, e, MeiSubData.Code);
        }

        /// <summary>
        /// Keys the grid consumes through KeyEffectOnGrid stop here, before any form shortcut is
        /// checked.
        /// </summary>
        public override void TX00_KeyDown(System.Object sender, KeyEventArgs e)
        {
            if (AlneNix.TextExtensions.isNotNull(ActiveDh.Grid) && UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode, false))
            {
                return;
            }
            // Because && binds tighter than ||, this block runs in two cases. The first is Insert
            // or KeyPost in New or Modi mode. The second is Del mode when the key passes both the
            // Delete-with-Ctrl/Alt-or-KeyPost test and the Insert-or-KeyPost test. Every key
            // handled here is marked handled and never reaches the base handler.
            if ((e.KeyCode == Keys.Insert || e.KeyCode == SystemSettings.KeyPost) && AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.New, AlneNix.TDMode.Modi) || (e.KeyCode == Keys.Delete && ClickInvoker.CtrlAlt(e) || e.KeyCode == SystemSettings.KeyPost) && SelectedDMode == AlneNix.TDMode.Del && (e.KeyCode == Keys.Insert || e.KeyCode == SystemSettings.KeyPost))
            {
                // While the DblPanelHikiMoto panel and StateCombo are both visible, the key goes
                // only to StateCombo and no Context snapshot is taken. F12 can match here only
                // when SystemSettings.KeyPost is F12.
                if (DblPanelHikiMoto.Visible && StateCombo.Visible)
                {
                    if (e.KeyCode == Keys.F12)
                    {
                        ClickInvoker.ClickV(StateCombo, ref e);
                    }
                }
                else
                {
                    // Before posting, the Context snapshots are taken. New mode takes MotoRc from
                    // MainData and empties OrgActrc. Other modes fill OrgActrc from the sub-grid
                    // row, and Del mode also empties MotoRc.
                    if (InptMode == InptType.none || InptMode == InptType.kinpt)
                    {
                        if (SelectedDMode == AlneNix.TDMode.New)
                        {
                            Context.SetMotoRc(MainData, ref Context.MotoRc);
                            Context.OrgActrc.Clear();
                        }
                        else
                        {
                            SetMentRc(GridSActData, ref Context.OrgActrc, TextReadMode);
                            if (SelectedDMode != AlneNix.TDMode.Modi)
                            {
                                Context.MotoRc.Clear();
                            }
                        }
                    }
                    if (BtnTouroku00.Visible)
                    {
                        if (e.KeyCode == Keys.F12)
                        {
                            ClickInvoker.Click(BtnTouroku00, true);
                        }
                        if (e.KeyCode == Keys.Insert)
                        {
                            // Reads the name of the field to focus from the control table, keyed
                            // by the upper-cased owner form name and the key EDITFOCUS, and moves
                            // focus to that detail field.
                            if (aKubuGroupSecondary.BtnV.Checked && BtnAdd00.Enabled)
                            {
                                SetAKubuChecked();
                                var fld = SqlHelper.GetStr("select TEXTVAL from " + AlneNix.AppStartup.ContTbl + " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));
                                SubDh.MeisaiFocus(fld);
                            }
                            // In New mode this runs only when the main grid has a current row. In
                            // Modi mode it re-runs the sub-grid selection handling.
                            if (aKubuGroupPrimary.BtnV.Checked || AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.New, AlneNix.TDMode.Modi))
                            {
                                if (AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.New) && MainDh.Grid.CurrentRow != null)
                                {
                                    HandleMainSelectionChanged();
                                }
                                if (AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.Modi))
                                {
                                    HandleSubSelectionChanged();
                                }
                            }
                        }
                    }
                }
                e.Handled = true;
                return;
            }
            // Insert in Del or MinusJitu mode re-runs the sub-grid selection, which in MinusJitu
            // mode builds the negated row.
            if (e.KeyCode == Keys.Insert && BtnTouroku00.Visible && AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.Del, AlneNix.TDMode.MinusJitu))
            {
                HandleSubSelectionChanged();
                return;
            }
            if (e.KeyCode == Keys.F12 && BtnTouroku00.Visible && AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.MinusJitu))
            {
                ClickInvoker.Click(BtnTouroku00, true);
                return;
            }
            if (e.KeyCode == Keys.F3 && BitBtnKari.Visible)
            {
                ClickInvoker.ClickV(BitBtnKari, ref e);
                return;
            }
            if (e.KeyCode == Keys.F4 && btnF4.Visible)
            {
                ClickInvoker.ClickV(btnF4, ref e);
                return;
            }
            // While the DblPanelHikiMoto panel is shown and EnabledCombo is visible and enabled,
            // the cancel key goes to that combo; otherwise it clicks BtnCancel00.
            if (e.KeyCode == SystemSettings.KeyCancel)
            {
                if (DblPanelHikiMoto.Visible && EnabledCombo.Visible && EnabledCombo.Enabled)
                {
                    ClickInvoker.ClickV(EnabledCombo, ref e);
                    return;
                }
                ClickInvoker.ClickV(BtnCancel00, ref e);
                return;
            }
            // Only keys not claimed above reach the base form's handler.
            base.TX00_KeyDown(sender, e);
        }

        /// <summary>
        /// The empty override means the click does nothing on this form, and the base
        /// implementation is not called.
        /// </summary>
        public override void On_DebBtn_Click(System.Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancels an unsaved Added or Modified detail row so it is not left behind when another
        /// main row is chosen. In New mode MotoRc is then reloaded from MainData, a footer message
        /// is shown, and OrgActrc is emptied.
        /// </summary>
        public void GridMainMeisaiSet()
        {
            if (AlneNix.TextExtensions.In(MeiSubData.DbState, DataRowState.Added, DataRowState.Modified))
            {
                SubDh.CancelEdit();
            }
            if (SelectedDMode == AlneNix.TDMode.New)
            {
                Context.SetMotoRc(MainData, ref Context.MotoRc);
                UiMessages.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(416));
                Context.OrgActrc.Clear();
            }
        }

        /// <summary>
        /// Clicking a main row with the same POrder, ProcessBranch and BatchNumber as the current
        /// detail row does nothing, so an edit in progress is not cancelled.
        /// </summary>
        public void GridMainMouseUp(object sender, MouseButtons Button, Keys Shift, int X, int Y)
        {
            if (MeiSubData.POrder == MainData.POrder && MeiSubData.ProcessBranch == MainData.ProcessBranch && MeiSubData.BatchNumber == MainData.BatchNumber)
            {
                return;
            }
            GridMainMeisaiSet();
        }

        /// <summary>
        /// Starts by cancelling any pending detail edit. It then clears the HOKAN combo list, which
        /// needs DropCombo to have been set by SetTEditDBValidatedEvent.
        /// </summary>
        public void GridSubMeisaiSet()
        {
            if (AlneNix.TextExtensions.In(MeiSubData.DbState, DataRowState.Added, DataRowState.Modified))
            {
                SubDh.CancelEdit();
            }
            DropCombo.EditDbCmb0.Items.Clear();
            // Reloads OrgSActData using the full key of the selected sub-grid row, Portion
            // included.
            OrgSActData.GetSQL("Select * from " + AlneNix.AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(GridSActData.POrder, GridSActData.ProcessBranch, GridSActData.BatchNumber, GridSActData.Portion, ""));
            if (AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.Modi, AlneNix.TDMode.Del) && (SelectedDMode == AlneNix.TDMode.Modi) && !SystemSettings.DoKigenFixedOnModi)
            {
                var id = SqlHelper.GetInt("Select KIGENKUBU from " + AlneNix.AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(OrgSActData.Code) + " and BUMO=" + SqlHelper.MojiIns(OrgSActData.Bumo));
                if (AlneNix.TextExtensions.In(id, AlneNix.AppGlobals.KigenAutoCalcSet))
                {
                    if (SystemSettings.CanCorrectKigen)
                    {
                    }
                }
                else
                {
                }
            }
            // Rows with AccountClass "A" only show a message. Nothing in Context is set for them.
            if (OrgSActData.AccountClass.Trim() == "A")
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(362) + "\r\n" + AlneNix.MessageTranslator.TransMsg(10882));
                return;
            }
            // When deleting in confirm mode, a row with a positive TotalVolume or KariUVol is
            // refused before anything is loaded.
            if (SelectedDMode == AlneNix.TDMode.Del && IsConfirmMode)
            {
                if (OrgSActData.TotalVolume > 0 || OrgSActData.KariUVol > 0)
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(13931) + AlneNix.MessageTranslator.TransMsg(10444));
                    return;
                }
            }
            // If no matching row was found (POrder is null), the method stops here and leaves the
            // Context records as they were.
            if (AlneNix.TextExtensions.isNull(OrgSActData.POrder))
            {
                return;
            }
            // Narrows SubDh to the rows with the same POrder, PEDA, KBAN and BUN as the loaded
            // row.
            if (AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.Modi, AlneNix.TDMode.Del))
            {
                SubDh.GetSiboriData("s.PORDER=" + SqlHelper.MojiIns(OrgSActData.POrder) + " and s.PEDA=" + UiMessages.ConvS(OrgSActData.ProcessBranch) + " and s.KBAN=" + UiMessages.ConvS(OrgSActData.BatchNumber) + " and BUN=" + UiMessages.ConvS(OrgSActData.Portion));
            }
            // The plan lookup table is freed in finally, so it is released even if a query or
            // Context call throws.
            var newPlan = new AlneNix.SlipTable();
            try
            {
                if (InptMode == InptType.none || InptMode == InptType.kinpt)
                {
                    // The plan row is looked up by PORDER, PEDA and KBAN only, without the
                    // portion. MotoRc is replaced only when such a row exists.
                    var isql = "select * from " + PlanTbl + " where PORDER=" + SqlHelper.MojiIns(OrgSActData.POrder) + " and PEDA=" + OrgSActData.ProcessBranch.ToString() + " and KBAN=" + OrgSActData.BatchNumber.ToString();
                    if (newPlan.GetSQL(isql))
                    {
                        Context.SetMotoRc(newPlan, ref Context.MotoRc);
                    }
                    if (AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.Modi, AlneNix.TDMode.Del))
                    {
                        SetMentRc(MeiSubData, ref Context.OrgActrc, TextReadMode);
                    }
                }
                // OrgRc holds the stored row as it was, and MEExit and later checks compare
                // against it in Modi and Del modes.
                if (AlneNix.TextExtensions.In(SelectedDMode, AlneNix.TDMode.Modi, AlneNix.TDMode.Del))
                {
                    SetMentRc(OrgSActData, ref Context.OrgRc, TextReadMode);
                }
                if (SelectedDMode == AlneNix.TDMode.MinusJitu)
                {
                    MeisaiSet_forMinusJitu();
                }
            }
            finally
            {
                newPlan.Free();
            }
        }

        /// <summary>
        /// Builds a new detail row that offsets an existing one. The record is added first, then
        /// the values are copied from ActiveDh.Database, or from OrgSActData when no data house is
        /// active.
        /// </summary>
        public void MeisaiSet_forMinusJitu()
        {
            SubDh.GetNoRecord();
            SubDh.On_nvAdd_Click(null, null, true);
            if (AlneNix.TextExtensions.isNotNull(ActiveDh))
            {
                SqlHelper.CopyDt2Dt(ActiveDh.Database, MeiSubData, null, false, null, true, true);
            }
            else
            {
                SqlHelper.CopyDt2Dt(OrgSActData, MeiSubData, null, false, null, true, true);
            }
            // Amounts and times are negated so the new row cancels the source. For example,
            // UnitPrice 5 and KounyuuGaku 1200 become -5 and -1200. Totals are zeroed, and class
            // "Q" rows carry no UnitPrice at all.
            MeiSubData.UnitPrice = -MeiSubData.UnitPrice;
            MeiSubData.FuryouVol = -MeiSubData.FuryouVol;
            MeiSubData.OriginalUnitPrice = -MeiSubData.OriginalUnitPrice;
            MeiSubData.MinasiZaik = -MeiSubData.MinasiZaik;
            if (MeiSubData.AccountClass == "Q")
            {
                MeiSubData.UnitPrice = 0;
            }
            MeiSubData.TotalVolume = 0;
            MeiSubData.KariUVol = 0;
            MeiSubData.KounyuuGaku = -MeiSubData.KounyuuGaku;
            MeiSubData.Tax = -MeiSubData.Tax;
            MeiSubData.ADTime = -MeiSubData.ADTime;
            MeiSubData.VMTime = -MeiSubData.VMTime;
            MeiSubData.IDate = AlneNix.AppGlobals.Today19S;
            MeiSubData.FDate = AlneNix.AppGlobals.Today19S;
            // The new row takes the next portion number under the same POrder, PEDA and KBAN. For
            // example, existing BUN values 1 and 2 give 3.
            MeiSubData.Portion = 1 + SqlHelper.GetInt("SELECT MAX(BUN) FROM " + AlneNix.AppStartup.SActTbl + " WHERE PORDER=" + SqlHelper.MojiIns(MeiSubData.POrder) + " and PEDA=" + MeiSubData.ProcessBranch.ToString() + " and KBAN=" + MeiSubData.BatchNumber.ToString());
            MeiSubData.PayOrder = "";
            MeiSubData.Keiri = 0;
            // AkaMotoRc keeps the whole source row. OrgRc and OrgActrc are emptied so the new row
            // is not treated as an edit of an existing one. Read-only rules are applied only after
            // all values are set.
            Context.AkaMotoRc = OrgSActData.All;
            Context.OrgRc.Clear();
            Context.OrgActrc.Clear();
            ApplyReadOnlyRules();
        }

        /// <summary>
        /// Reads the chosen text from either kind of combo box; any other sender gives an empty
        /// string. HaikiKubuCheck always runs on that value.
        /// </summary>
        public void MCAKubuChange(System.Object sender)
        {
            var isda = "";
            var db = MeiSubData;
            if (sender is System.Windows.Forms.ComboBox)
            {
                isda = ((System.Windows.Forms.ComboBox)sender).Text;
            }
            else if (sender is System.Windows.Forms.ToolStripComboBox)
            {
                isda = ((System.Windows.Forms.ToolStripComboBox)sender).Text;
            }
            HaikiKubuCheck(db, isda);
            // Only in New mode, with an active row that has a POrder and is not class "A", is the
            // row refilled from the plan record for its POrder, ProcessBranch and BatchNumber.
            if (SelectedDMode == AlneNix.TDMode.New && db.Active && AlneNix.TextExtensions.isNotNull(db.POrder) && db.AccountClass != "A")
            {
                var newPlan = new AlneNix.SlipTable();
                try
                {
                    newPlan.FindPOrderEdaKBan(db.POrder, db.ProcessBranch, db.BatchNumber);
                    Context.SetNewData(db, newPlan);
                    // The chosen class is written after SetNewData, so a non-empty selection is
                    // what stays in the row. Empty text keeps whatever SetNewData left.
                    if (AlneNix.TextExtensions.isNotNull(isda))
                    {
                        db.AccountClass = isda;
                    }
                    SubDh.MeisaiHyouji(0);
                }
                finally
                {
                    newPlan.Free();
                }
            }
        }

        /// <summary>
        /// Sends the exit to MEExit when InptMode is none or kinpt, and otherwise to MEACodeExit.
        /// </summary>
        public void TEditDBExit(System.Object sender, EventArgs e)
        {
            if (InptMode == InptType.none || InptMode == InptType.kinpt)
            {
                MEExit(sender, e);
            }
            else
            {
                MEACodeExit(sender, e);
            }
        }

        /// <summary>
        /// Recalculates the fields that depend on the one just left, using GetItemPrice (rs) as the
        /// factor between quantities and amounts or times. It does nothing when there is no active
        /// control or focus has moved to the cancel button, so cancelling raises no dialogs. Only
        /// Added or Modified rows are processed. ci is the edited control's data field, and stays
        /// empty for other senders such as ModeSelector.
        /// </summary>
        public void MEExit(System.Object sender, EventArgs e)
        {
            Func<decimal> ir = GetItemPrice;
            decimal rs;
            string ft = "";
            bool ie = false;
            if (ActiveControl is null || ActiveControl.Name == BtnCancel00.Name)
            {
                return;
            }
            if (AlneNix.TextExtensions.In(MeiSubData.DbState, DataRowState.Modified, DataRowState.Added))
            {
                if (IsConfirmMode)
                {
                    ft = MeiSubData.Vendor;
                }
                var ci = "";
                if (sender is EditDbControl)
                {
                    ci = ((EditDbControl)sender)._DataField;
                }
                // Price, amount, tax and time recalculation is skipped entirely while
                // NowRemoteActPOrderNullMode is set.
                if (!NowRemoteActPOrderNullMode)
                {
                    if (IsConfirmMode && ci == "VENDOR")
                    {
                        ie = false;
                        // A vendor change in confirm mode, to a vendor different from MotoRc with
                        // no row for that vendor and item code in TankTbl, clears APrice and
                        // KounyuuGaku. That happens without asking under TextReadWrite, when
                        // APrice is already 0, or when messages are off and
                        // TankaCheckForTourokuSlip is not 2; otherwise the user decides.
                        if (MeiSubData.Vendor != Context.MotoRc.Vendor && SqlHelper.GetInt("Select Count( * ) from " + AlneNix.AppStartup.TankTbl + " where VENDOR=" + SqlHelper.MojiIns(MeiSubData.Vendor) + " and CODE=" + SqlHelper.MojiIns(MeiSubData.Code)) == 0)
                        {
                            if (AlneNix.AppGlobals.TextReadWrite || MeiSubData.APrice == 0 || (!SystemSettings.DoMsgForReTakeTank && SystemSettings.TankaCheckForTourokuSlip != 2 || UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(43120) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43118) + MeiSubData.APrice.ToString())))
                            {
                                MeiSubData.APrice = 0;
                                MeiSubData.KounyuuGaku = 0;
                            }
                        }
                        else if (MeiSubData.APrice == 0)
                        {
                            if (AlneNix.AppGlobals.TextReadWrite || MeiSubData.APrice == Context.MotoRc.Price || !SystemSettings.DoMsgForReTakeTank || UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(43116) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43117) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(43118) + MeiSubData.APrice.ToString() + "\r\n" + AlneNix.MessageTranslator.TransMsg(43119) + Context.MotoRc.Price.ToString()))
                            {
                                MeiSubData.APrice = Context.MotoRc.Price;
                                ie = true;
                            }
                        }
                    }
                    // KounyuuGaku comes from rs times APrice, passed through CurrVendorGF45 for
                    // the row's vendor and FDate. For example, rs 10 and APrice 12.5 give 125
                    // before that conversion. An APRICE edit with AutoSetKounyuuGaku 2 asks for
                    // confirmation before overwriting.
                    if (ci == "JITU" || ci == "JITU0" || ci == "FURYOUVOL" || ci == "AKUBU" || sender == ModeSelector || (ci == "APRICE" && AlneNix.TextExtensions.In(SystemSettings.AutoSetKounyuuGaku, 0, 2) || ci == "VENDOR" && ie))
                    {
                        rs = ir();
                        var cf = UiMessages.CurrVendorGF45(rs * MeiSubData.APrice, MeiSubData.Vendor, MeiSubData.FDate);
                        if (cf != MeiSubData.KounyuuGaku)
                        {
                            if (!(ci == "APRICE") || SystemSettings.AutoSetKounyuuGaku != 2 || UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(10889)))
                            {
                                MeiSubData.KounyuuGaku = cf;
                            }
                        }
                    }
                    // Works the other way: an edited KounyuuGaku that differs from the last seen
                    // value sets APrice from KounyuuGaku and rs through Waru0. Mode 0 does this
                    // without asking, and mode 2 asks first.
                    if (ci == "KOUNYUUGAKU" && AlneNix.TextExtensions.In(SystemSettings.AutoSetKounyuuGaku, 0, 2) && NowInputRc.KounyuuGaku != MeiSubData.KounyuuGaku)
                    {
                        if (SystemSettings.AutoSetKounyuuGaku == 0 || SystemSettings.AutoSetKounyuuGaku == 2 && UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(10890)))
                        {
                            rs = ir();
                            MeiSubData.APrice = UiMessages.Waru0(MeiSubData.KounyuuGaku, rs);
                        }
                    }
                    if (IsConfirmMode && ci == "VENDOR" || (ci == "JITU" || ci == "JITU0" || ci == "FURYOUVOL" || ci == "KOUNYUUGAKU" || ci == "AKUBU" || sender == ModeSelector || ci == "APRICE" && AlneNix.TextExtensions.In(SystemSettings.AutoSetKounyuuGaku, 0, 2)))
                    {
                        // Tax is recomputed only when quantity, amount or vendor differ from
                        // MotoRc or from NowInputRc. The item data comes from MotoRc and the
                        // amount is the current KounyuuGaku. The starting value of pc is replaced
                        // by the out argument.
                        if (Context.MotoRc.KVol != MeiSubData.OriginalUnitPrice || Context.MotoRc.KVol * Context.MotoRc.Price != MeiSubData.KounyuuGaku || IsConfirmMode && Context.MotoRc.Vendor != MeiSubData.Vendor || NowInputRc.KounyuuGaku != MeiSubData.KounyuuGaku || NowInputRc.Vendor != MeiSubData.Vendor)
                        {
                            var pd = default(decimal);
                            var ipb = Context.MotoRc.WCode;
                            var pc = Context.MotoRc.CRate;
                            SqlHelper.GetTaxByGakuCRate(Context.MotoRc.Code, Context.MotoRc.KBan, Context.MotoRc.Bumo, 0, ft, out pc, ipb, Context.MotoRc.VCode, Context.MotoRc.Hokan, Context.MotoRc.NDate, Context.MotoRc.YDate, Context.MotoRc.KVol, Context.MotoRc.Ema, out pd, AlneNix.TUseVCodeMode.cNoUseVCode, MeiSubData.KounyuuGaku);
                            MeiSubData.Tax = pd;
                            if (AlneNix.AppGlobals.TextReadWrite || ci == "VENDOR" && NowInputRc.Vendor != MeiSubData.Vendor)
                            {
                                MeiSubData.CRate = SqlHelper.GetCRate(MeiSubData.Vendor, MeiSubData.FDate);
                            }
                            // When the vendor changes in confirm mode, Rate goes back to MotoRc's
                            // rate if the original vendor was chosen again. Otherwise it is read
                            // from SectTbl, using the vendor as BUMO.
                            if (IsConfirmMode && ci == "VENDOR" && NowInputRc.Vendor != MeiSubData.Vendor)
                            {
                                if (MeiSubData.Vendor == Context.MotoRc.Vendor)
                                {
                                    MeiSubData.Rate = Context.MotoRc.Rate;
                                }
                                else
                                {
                                    MeiSubData.Rate = SqlHelper.GetDcm("Select RATE from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(MeiSubData.Vendor));
                                }
                            }
                        }
                    }
                    if (ci == "FDATE" && NowInputRc.FDate != MeiSubData.FDate && SystemSettings.GetCRateForSAct)
                    {
                        MeiSubData.CRate = SqlHelper.GetCRate(MeiSubData.Vendor, MeiSubData.FDate);
                    }
                    // NowInputRc is updated last, so the next exit compares against the values
                    // just settled. KounyuuGaku is recorded on every pass through this block.
                    if (ci == "VENDOR")
                    {
                        NowInputRc.Vendor = MeiSubData.Vendor;
                    }
                    if (ci == "JITU")
                    {
                        NowInputRc.Jitu = MeiSubData.UnitPrice;
                    }
                    if (ci == "JITU0")
                    {
                        NowInputRc.Jitu0 = MeiSubData.OriginalUnitPrice;
                    }
                    NowInputRc.KounyuuGaku = MeiSubData.KounyuuGaku;
                }
                // This runs even in NowRemoteActPOrderNullMode. For class "A", ADTime mirrors the
                // grid row's ADTime with the sign flipped when both UnitPrice and
                // OriginalUnitPrice match it in absolute value (for example 10 against -10).
                // Otherwise ADTime is 0.
                if (ci == "JITU" || ci == "JITU0")
                {
                    if (MeiSubData.AccountClass == "A")
                    {
                        if (Math.Abs(MeiSubData.UnitPrice) == Math.Abs(GridSActData.UnitPrice) && Math.Abs(MeiSubData.OriginalUnitPrice) == Math.Abs(GridSActData.OriginalUnitPrice))
                        {
                            MeiSubData.ADTime = -GridSActData.ADTime;
                        }
                        else
                        {
                            MeiSubData.ADTime = 0;
                        }
                    }
                }
                if (!NowRemoteActPOrderNullMode)
                {
                    // VMTime is ADTime plus rs times ATime; for example ADTime 2, rs 3 and ATime 4
                    // give 14. If the user declines the mode 2 prompt after an ATIME or ADTIME
                    // edit, MEExit returns at once, skipping the expiry date step and the
                    // redisplay.
                    if (ci == "JITU" || ci == "JITU0" || ci == "FURYOUVOL" || ci == "AKUBU" || sender == ModeSelector || (ci == "ATIME" || ci == "ADTIME") && AlneNix.TextExtensions.In(SystemSettings.AutoSetVMTime, 0, 2))
                    {
                        rs = ir();
                        var vm = MeiSubData.ADTime + rs * MeiSubData.ATime;
                        if (vm != MeiSubData.VMTime)
                        {
                            if (ci == "ATIME" || ci == "ADTIME")
                            {
                                if (SystemSettings.AutoSetVMTime == 2 && !UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(10891)))
                                {
                                    return;
                                }
                            }
                            MeiSubData.VMTime = vm;
                            NowInputRc.VMTime = MeiSubData.VMTime;
                        }
                    }
                    // Works the other way: an edited VMTime sets ATime from VMTime minus ADTime
                    // and rs through Waru0. Mode 0 does this without asking, and mode 2 asks
                    // first.
                    if (ci == "VMTIME" && AlneNix.TextExtensions.In(SystemSettings.AutoSetVMTime, 0, 2) && NowInputRc.VMTime != MeiSubData.VMTime)
                    {
                        if (SystemSettings.AutoSetVMTime == 0 || SystemSettings.AutoSetVMTime == 2 && UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(10892)))
                        {
                            rs = ir();
                            MeiSubData.ATime = UiMessages.Waru0(MeiSubData.VMTime - MeiSubData.ADTime, rs);
                        }
                    }
                }
                if (ci == "JITU" || ci == "JITU0")
                {
                    Context.SetMinasiZaik(MeiSubData, 0, false, SelectedDMode);
                }
                // ci can only be "FDATE" when the sender is an EditDbControl, so the cast holds.
                // GDate is recalculated from FDate and the item's Kigen when the Rireki option is
                // on, the item is found and its KigenKubu is in the auto-calc set. This happens in
                // New mode, or in any mode when DoKigenFixedOnModi is false.
                if (ci == "FDATE" && AlneNix.AppStartup.Opt.Rireki && AlneNix.TextExtensions.isNotNull(MeiSubData.Code) && AlneNix.TextExtensions.isNotNull(((EditDbControl)sender).Text) && UserAccess.UAct_ItemData.FindCodeBumoH(MeiSubData.Code, MeiSubData.Bumo, true) && AlneNix.TextExtensions.In(UserAccess.UAct_ItemData.KigenKubu, AlneNix.AppGlobals.KigenAutoCalcSet))
                {
                    if (SelectedDMode == AlneNix.TDMode.New || !SystemSettings.DoKigenFixedOnModi)
                    {
                        MeiSubData.GDate = UiMessages.CalcYYMMDD(MeiSubData.FDate, UserAccess.UAct_ItemData.Kigen, "");
                    }
                }
                // Redisplays the detail so the recalculated values appear.
                SubDh.MeisaiHyouji(0);
            }
        }
    }
}
