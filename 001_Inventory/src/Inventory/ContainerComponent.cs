/*
 * Handles user actions on a planning form with two grids, MainGrid and SubGrid, whose rows are
 * grouped by their Tag. Detail rows carry other tags, followed by an "S" row and then a "P" row. A
 * calendar date change rewrites a plan's PDATE in the database and recolours its cells. Mouse
 * clicks and toolbar toggles show or hide detail, "S" and empty rows, and zoom and row-drag events
 * rescale row heights and fonts. Search and chain navigation select plans and their linked cells.
 * Flags such as calendarResetting, suppressColumnResize and isResizing stop handlers re-entering
 * on events they raise themselves, and RefreshFukaDisplay fills DispPlanFukaList and NowFukaDisp,
 * which SelectPrevFuka and SelectNextFuka then step through.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;

using AlneNix;
using static AlneNix.TextExtensions;


namespace Inventory
{
    public partial class ContainerComponent : BindingFormC
    {
        /// <summary>
        /// Database object used for the PDATE update in OnCalendarDateChanged, taken from
        /// AppStartup.LedgerDb when the form instance is created.
        /// </summary>
        public InventoryCalculator DefaultDb = AppStartup.LedgerDb;
        /// <summary>
        /// True only while OnCalendarDateChanged steps the calendar back itself, so the DateChanged
        /// event raised by that SetDate returns at once instead of re-running the update.
        /// </summary>
        private bool calendarResetting;

        # region  === OnCalendarDateChanged ===
        /// <summary>
        /// Moves the plan held in calendar.Tag to the newly selected date. It refuses dates that
        /// sort after the plan's NDate; otherwise it updates memory and the table, recalculates,
        /// and moves the grid's current cell back onto the plan.
        /// </summary>
        private void OnCalendarDateChanged(object sender, EventArgs e)
        {
            if (calendarResetting) return;
            // Eight digits of year, month and day with a trailing "1". Because the digits are
            // fixed-width, ordinal string comparison against NDate follows date order.
            string ymd = calendar.SelectionStart.ToString("yyyyMMdd") + "1";
            PlanItem plan = (PlanItem)calendar.Tag;
            DataGridViewCell cell = br(CurrentGrid, plan);
            int planRow = 0;
            // When NDate sorts before the new value, the move is rejected: a message is shown and
            // the calendar is stepped back one day.
            if (plan.NDate.CompareTo(ymd) < 0)
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(41766));
                // The flag is set inside try/finally so it is cleared even if SetDate throws;
                // otherwise every later date change would be ignored.
                calendarResetting = true;
                try { calendar.SetDate(calendar.SelectionStart.AddDays(-1)); }
                finally { calendarResetting = false; }
                return;
            }
            // Scans activeGrid downward from the plan cell's row for the first row tagged "P".
            // planRow stays 0 when no such row follows.
            for (int i = cell.RowIndex; i < activeGrid.RowCount; i++)
            {
                if (AppStartup.Ui.ConvS(activeGrid.Rows[i].Tag, false) == "P")
                {
                    planRow = i;
                    break;
                }
            }

            // Called with -1 before PDate and the computed values change, and again with 1
            // afterwards using the same column and planRow. Keep both calls around any edit of
            // this sequence.
            aa(plan, -1, CurrentGrid, cell.ColumnIndex, planRow);

            if (showKouki)
            {
                bc(CurrentGrid, plan, false);
            }

            // PDate is set in memory first so the UPDATE writes the new value. MakePOrderEStr
            // builds the where clause from POrder and PEda.
            plan.PDate = ymd;
            DefaultDb.ExeSQL(" update   " + AppGlobals.HikiTbl +
                 " set PDATE = " + DefaultDb.MojiIns(plan.PDate) +
                 " where " + DefaultDb.MakePOrderEStr(plan.POrder, plan.PEda));

            // Recomputes VMKouki from the new date. VMKouki sets how many cells ApplyCellColor and
            // InvalidateChain walk to the left of the plan's cell.
            plan.CalcVMKouki(false);
            aa(plan, 1, CurrentGrid, cell.ColumnIndex, planRow);

            am(CurrentGrid, plan, false, false, -1);
            // Flags both the plan and the form as changed so later processing picks them up.
            plan.Changed = true;		// 計画を見直す対象にとりあえず変更印
            this.PlanChanged = true;

            // The plan's bCell is used on SubGrid and its vCell on MainGrid, matching the grid
            // each cell belongs to.
            cell.ToolTipText = z(plan, true);
            if (CurrentGrid == SubGrid) { CurrentGrid.Cell = CurrentGrid[plan.bCell.ColumnIndex, plan.bCell.RowIndex]; }
            else { CurrentGrid.Cell = CurrentGrid[plan.vCell.ColumnIndex, plan.vCell.RowIndex]; }

            // CurrentCell is cleared before being reassigned, so the assignment is a real change
            // even when the cell is the same one.
            CurrentGrid.CurrentCell = null;
            CurrentGrid.CurrentCell = CurrentGrid.Cell;
        }
        #endregion
        #region  ===ToggleGroupRows ===
        /// <summary>
        /// On a click over an "S" row, flips the visibility of that group. The new state is the
        /// opposite of the row below (dy + 1). It is applied upward to each row until the previous
        /// "P" row is reached, and then to dy + 1. Example: P at 4, details at 5–7, S at 8, P at 9,
        /// and row 9 visible; clicking row 8 hides rows 7, 6, 5 and 9. Row 0 is never reached by
        /// the upward loop.
        /// </summary>
        private void ToggleGroupRows(ExtendedDataGrid dgv, int x, int y)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            dgv.Cell = dgv.GetCellFromMose(x, y);
            if (dgv.Cell != null)
            {
                int dy = dgv.Cell.RowIndex;
                // Clicks on rows without a tag, or on rows whose tag is not "S", do nothing.
                if (TextExtensions.isNotNull(dgv.Rows[dy].Tag) && dgv.Rows[dy].Tag.ToString() == "S")
                {
                    bool b = !dgv.Rows[dy + 1].Visible;
                    for (int i = 1; i < dy; i++)
                    {
                        if (dgv.Rows[dy - i].Tag.ToString() == "P") break;
                        dgv.Rows[dy - i].Visible = b;
                    }
                    dgv.Rows[dy + 1].Visible = b;
                }
            }
        }
        #endregion
        #region  ===OnBottomGridMouseDown ===
        private void OnBottomGridMouseDown(object sender, MouseEventArgs e)
        {
            ToggleGroupRows(SubGrid, e.X, e.Y);
        }
        #endregion
        #region  ===OnTopGridMouseDown ===
        private void OnTopGridMouseDown(object sender, MouseEventArgs e)
        {
            ToggleGroupRows(MainGrid, e.X, e.Y);
        }
        #endregion
        #region  ===SetGroupRowsVisible ===
        /// <summary>
        /// Sets every detail row (tag present and not "S" or "P") to toggleOn, but only when the
        /// next "P" row after its run is visible. That "P" row is searched once per run of detail
        /// rows and cached in y. Any "S", "P" or untagged row resets y to 0 so the next run
        /// searches again.
        /// </summary>
        private void SetGroupRowsVisible(ExtendedDataGrid dgv, bool toggleOn)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            // Pending edits are ended and committed before row visibility changes.
            dgv.EndEdit(); dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            int y = 0;
            for (int i = 0; i < dgv.RowCount; i++)
            {
                if (dgv.Rows[i].Tag != null && TextExtensions.NotIn(dgv.Rows[i].Tag.ToString(), new string[] { "S", "P" }))
                {
                    if (y == 0)
                    {
                        for (int j = i + 1; j < dgv.RowCount; j++)
                        {
                            if (dgv.Rows[j].Tag != null && dgv.Rows[j].Tag.ToString() == "P")
                            {
                                y = j;
                                break;
                            }
                        }
                    }
                    // If no "P" row follows, y stays 0. The detail row is then changed only when
                    // row 0 itself is a visible "P" row.
                    if (y < dgv.RowCount && dgv.Rows[y].Tag != null && dgv.Rows[y].Tag.ToString() == "P" && dgv.Rows[y].Visible)
                    {
                        dgv.Rows[i].Visible = toggleOn;
                    }
                }
                else
                {
                    y = 0;
                }
            }
        }
        #endregion
        #region  ===OnDetailsClick  ===
        private void OnDetailsClick(object sender, EventArgs e)
        {
            // BtnMeisai's checked state is also read by ToggleNotPlanRows when it restores detail
            // rows.
            SetGroupRowsVisible(this.CurrentGrid, BtnMeisai.Checked);
        }
        #endregion
        #region OnCountClick

        private void OnCountClick(object sender, EventArgs e)
        {
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30736) + "\r\n" + PlanItem.PL.CNList.Count.ToString() + MessageTranslator.TransMsg(385), null);
        }
        #endregion
        #region  ColumnWidth

        /// <summary>
        /// Asks for confirmation, then stores the resized column's width in one of three widths.
        /// Red-header columns go to redColumnWidth. Other columns go to planColumnWidth if any "S"
        /// row has a nonzero value in that column, and to otherColumnWidth if none does. Columns
        /// left of index cx are ignored. If the dialog is declined, the new width stays but nothing
        /// is saved.
        /// </summary>
        private void OnColumnWidthSave(int cx, DataGridViewColumnEventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            if (e.Column.Index < cx) return;
            DataGridView dgv = e.Column.DataGridView;
            Color co = e.Column.HeaderCell.Style.BackColor;
            string m;
            if (co == Color.Red) m = MessageTranslator.TransMsg(42168);
            else m = MessageTranslator.TransMsg(42169);
            if (AppStartup.Ui.MsgDlg(m))
            {
                if (co == Color.Red)
                {
                    redColumnWidth = e.Column.Width;
                }
                else
                {
                    bool b = false;
                    for (int i = 0; i < dgv.RowCount; i++)
                    {
                        if (dgv.Rows[i].Tag != null && dgv.Rows[i].Tag.ToString() == "S" && AppStartup.Ui.ConvD(dgv[e.Column.Index, i].Value) != 0)
                        {
                            b = true; break;
                        }
                    }
                    if (b) planColumnWidth = e.Column.Width;
                    else otherColumnWidth = e.Column.Width;
                }
                // Saved as "plan,red,other". For example, 40, 25 and 30 become "40,25,30", so
                // readers of PBumoColumnWidth depend on this order.
                AppStartup.Network.PBumoColumnWidth = planColumnWidth.ToString() + "," + redColumnWidth.ToString() + "," + otherColumnWidth.ToString();

                if (co == Color.Red)
                {
                    // Every red-header column at or after cx gets the same width.
                    // suppressColumnResize is set first so the ColumnWidthChanged events raised by
                    // these assignments return at once.
                    foreach (DataGridViewColumn cc in dgv.Columns)
                    {
                        suppressColumnResize = true;
                        if (cc.HeaderCell.Style.BackColor == co && cc.Index >= cx)
                        {
                            cc.Width = e.Column.Width;
                        }
                    }
                }
                else
                {
                    this.m(false, false);
                }
            }
        }
        /// <summary>
        /// Routes user column resizes to OnColumnWidthSave with the grid's column limit:
        /// columnLimitTop for MainGrid and columnLimitBottom for SubGrid. It clears
        /// suppressColumnResize afterwards so the next user resize is handled again.
        /// </summary>
        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (suppressColumnResize) return;
            int cx;
            if (e.Column.DataGridView == MainGrid) cx = columnLimitTop;
            else cx = columnLimitBottom;
            OnColumnWidthSave(cx, e);
            suppressColumnResize = false;
        }
        #endregion

        private void OnAutoRefresh(object sender, EventArgs e)
        {
            // Refreshes only when autoRefreshButton is unchecked.
            if (!autoRefreshButton.Checked) CurrentGrid.Refresh();
        }
        #region OnDrawChainAllClick

        private void OnDrawChainAllClick(object sender, EventArgs e)
        {
            DrawChainAll(CurrentGrid);
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            CurrentGrid.Refresh();

        }
        #endregion


        #region  ===キーを押せば色進行 (BCode)  ===
        /// <summary>
        /// Returns 1 in place of any calendar number above AppGlobals.NN.CaleCnt. It warns once per
        /// form instance, because caleCountWarned is never reset here. Example: with CaleCnt 5, an
        /// input of 7 returns 1 and 3 returns 3. Zero and negative values pass through unchanged.
        /// </summary>
        public int CheckCaleN(string dBumo, int dCaleN)
        {
            if (dCaleN > AppGlobals.NN.CaleCnt)
            {
                if (!caleCountWarned)
                {
                    AppGlobals.UL.MsgS(MessageTranslator.TransMsg(44122) + "\r\n\r\n    " + MessageTranslator.TransMsg(1916) + "=" + dBumo +
                        ",  " + MessageTranslator.TransMsg(44019) + "=" + dCaleN.ToString() + ",  " + MessageTranslator.TransMsg(27998) + "=" + AppGlobals.NN.CaleCnt.ToString());
                    caleCountWarned = true;
                }
                return 1;
            }
            return dCaleN;
        }

        /// <summary>
        /// Same rule as CheckCaleN against CalePowerCnt, with its own one-time warning flag.
        /// Example: with CalePowerCnt 2, an input of 4 returns 1.
        /// </summary>
        public int CheckCalePowerN(string dBumo, int dCalePowerN)
        {
            if (dCalePowerN > AppGlobals.NN.CalePowerCnt)
            {
                if (!powerCountWarned)
                {
                    AppGlobals.UL.MsgS(MessageTranslator.TransMsg(44123) + "\r\n\r\n    " + MessageTranslator.TransMsg(1916) + "=" + dBumo +
                        ",  " + MessageTranslator.TransMsg(44124) + "=" + dCalePowerN.ToString() + ",  " + MessageTranslator.TransMsg(44125) + "=" + AppGlobals.NN.CalePowerCnt.ToString());
                    powerCountWarned = true;
                }
                return 1;
            }
            return dCalePowerN;
        }



        /// <summary>
        /// Paints a plan's cell (vCell on MainGrid, bCell on SubGrid) with plan.BkColor when chg is
        /// true, or restores the default colours when false. It then recurses into each plan in
        /// MaePlanList, so the whole predecessor chain gets the same treatment.
        /// </summary>
        private void ApplyCellColor(PlanItem plan, ExtendedDataGrid dgv, bool chg)
        {
            DataGridViewCell dg;
            if (dgv == MainGrid) dg = plan.vCell;
            else dg = plan.bCell;
            if (dg != null)
            {
                if (chg)
                {
                    dg.Style.BackColor = plan.BkColor;
                    dg.Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                }
                else
                {
                    dg.Style.BackColor = defaultBackColor; dg.Style.ForeColor = defaultForeColor;
                }
                // With showKouki on, also paints VMKouki cells to the left. Offset m grows by one
                // each step. Only positions where GetCDays(CaleN, PVPos - m) is nonzero count
                // toward VMKouki. Example: VMKouki 2, column 10, and GetCDays zero at PVPos - 2:
                // column 9 is painted, column 8 is skipped, column 7 is painted, and the walk
                // stops.
                if (showKouki && plan.VMKouki > 0)
                {
                    int cx = -1;
                    if (dgv == SubGrid) cx = plan.ColB;
                    else cx = plan.ColV;
                    // The plan's column must exist in the grid and its cell must have a row before
                    // any walking starts.
                    if (cx < dgv.ColumnCount && dg.RowIndex >= 0)
                    {
                        if ((dgv == SubGrid && cx >= columnLimitBottom) || (dgv == MainGrid && cx >= columnLimitTop))
                        {
                            int c = plan.VMKouki;
                            int n = 1, m = 1;
                            int ix = cx;
                            while (n <= c)
                            {
                                if (AppStartup.Ui.GetCDays(plan.CaleN, plan.PVPos - m) != 0)
                                {
                                    // Cells left of the grid's column limit are not painted but
                                    // still count toward VMKouki. The same offset m is applied to
                                    // PVPos and to the column index, so each column stands for one
                                    // position.
                                    if (dgv == MainGrid && ix - m >= columnLimitTop || dgv == SubGrid && ix - m >= columnLimitBottom)
                                    {
                                        DataGridViewCell target = dgv[ix - m, dg.RowIndex];
                                        if (chg)
                                        {
                                            target.Style.BackColor = plan.BkColor;
                                            target.Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        }
                                        else
                                        {
                                            target.Style.BackColor = defaultBackColor;
                                            target.Style.ForeColor = defaultForeColor;
                                        }
                                    }
                                    n++;
                                }
                                m++;
                            }
                        }
                    }
                }
            }
            foreach (PlanItem u in plan.MaePlanList) { ApplyCellColor(u, dgv, chg); }
        }

        /// <summary>
        /// When the selected plan still matches the combo text and EditEda, it reselects that
        /// plan's cell and flashes it: colours off and then on, with DoEvents after each so both
        /// states are painted, then it draws the chain. Otherwise it looks the plan up again with
        /// FindSeiban and shows it the same way.
        /// </summary>
        private void OnSeibanChanged(object sender, EventArgs e)
        {
            if (selectedPlan != null && ak(ref selectedPlan) != null &&
                selectedPlan.Seiban == CmbSeiban.Text && selectedPlan.BEda == AppStartup.Ui.ConvI(EditEda.Text))
            {
                CurrentGrid.CurrentCell = null;
                CurrentGrid.CurrentCell = ak(ref selectedPlan);
                ApplyCellColor(selectedPlan, CurrentGrid, false);
                Application.DoEvents();
                ApplyCellColor(selectedPlan, CurrentGrid, true);
                Application.DoEvents();

                DrawChain(selectedPlan, CurrentGrid, 0);
            }
            else
            {
                // A stale selection is dropped first. m(false, false) is called here only when the
                // combo is empty, because the lookup branch calls it itself after a match.
                if (selectedPlan != null)
                {
                    selectedPlan = null;
                    if (TextExtensions.isNull(CmbSeiban.Text)) m(false, false);
                }
                if (TextExtensions.isNull(CmbSeiban.Text)) return;
                PlanItem plan = PlanItem.PL.FindSeiban(CmbSeiban.Text, AppStartup.Ui.ConvI(EditEda.Text));
                if (plan != null)
                {
                    selectedPlan = plan;
                    m(false, false);
                    ApplyCellColor(plan, CurrentGrid, true);		// 計画基準の色表示
                    CurrentGrid.CurrentCell = null;
                    CurrentGrid.CurrentCell = ak(ref plan);
                    Application.DoEvents();
                    if (AppStartup.Network.SetMouseSeiban) CurrentGrid.SetMouseCurrentCell(null);
                }
                // Runs only when the event came from a control other than CmbSeiban, such as the
                // search path.
                if (sender != CmbSeiban) ULF.MentPickList(CmbSeiban, true, 0);
                if (plan != null) DrawChain(plan, CurrentGrid, 0);
            }
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box acts as a click on searchButton.
            if (e.KeyCode == Keys.Return)
            {
                ULF.Click(searchButton, true);
            }
        }
        #endregion


        private void OnSeibanSelected(object sender, EventArgs e)
        {
            // Selecting from the list goes through the same handler as typing.
            OnSeibanChanged(sender, e);
        }

        #region Zoom

        /// <summary>
        /// The zoom-in button multiplies row height by 0.7 and font size by 0.9; the other button
        /// divides by the same factors. Only detail rows and untagged rows are resized, and grids
        /// with two rows or fewer are left alone.
        /// </summary>
        private void OnZoomClick(object sender, EventArgs e)
        {
            float ts = 0.7f, td = 0.9f;
            if (CurrentGrid.Rows.Count <= 2) return;
            if (sender == zoomInButton) { gridRowHeight *= ts; gridFontSize *= td; }
            else { gridRowHeight /= ts; gridFontSize /= td; }
            // Snaps back to the saved default when within 2 pixels of it, so rounding drift does
            // not build up. Example: 20 × 0.7 = 14, then 14 / 0.7 ≈ 20, which snaps to
            // PBumoDataRowHeight and PBumoDataFontSize when that height is 20.
            if (Math.Abs(gridRowHeight - AppStartup.Network.PBumoDataRowHeight) <= 2) { gridRowHeight = AppStartup.Network.PBumoDataRowHeight; gridFontSize = AppStartup.Network.PBumoDataFontSize; }
            gridFont = new Font(gridFont.FontFamily, gridFontSize);
            int height = (int)gridRowHeight;
            try
            {
                // isResizing makes OnRowHeightChanged ignore the height changes made in this loop.
                // The finally block restores the cursor and clears the flag even if the loop
                // throws.
                ULF.MouseHG(CurrentGrid); isResizing = true;
                foreach (DataGridViewRow row in CurrentGrid.Rows)
                {
                    if (row.Tag == null || TextExtensions.NotIn(row.Tag.ToString(), new string[] { "S", "P" }))
                    {
                        row.Height = height;
                        row.DefaultCellStyle.Font = gridFont;
                    }
                }
            }
            finally
            {
                ULF.MouseDef(CurrentGrid);
                isResizing = false;
            }
        }

        /// <summary>
        /// When the user drags a detail row's height, applies the same scale to every row between
        /// the nearest "S"/"P" row at or above it (pp) and the nearest at or below it (qq). Heights
        /// and fonts are derived from row pp.
        /// </summary>
        private void OnRowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            if (isResizing) return;
            if (e.Row.Tag == null || TextExtensions.NotIn(e.Row.Tag.ToString(), new string[] { "S", "P" }))
            {
                // A zero height is treated as 3, so the scale factor is never zero.
                float z = e.Row.Height; if (z == 0) z = 3;
                isResizing = true;
                DataGridView dgv = this.CurrentGrid; float ts = z / baseRowHeight; float td = 0.8f;
                // isResizing is cleared on this early return as well. Otherwise every later resize
                // would be ignored.
                if (CurrentGrid.Rows.Count <= 2) { isResizing = false; return; }
                // If no bounding row is found, pp stays 0 and qq stays RowCount, so row 0 becomes
                // the reference and is itself left unchanged.
                int pp = 0, qq = dgv.Rows.Count, ix = e.Row.Index;
                for (int i = ix; i >= 0; i--)
                {
                    if (TextExtensions.isNotNull(dgv.Rows[i].Tag) && TextExtensions.In(dgv.Rows[i].Tag.ToString(), new string[] { "S", "P" }))
                    { pp = i; break; }
                }
                for (int i = ix; i < dgv.Rows.Count; i++)
                {
                    if (TextExtensions.isNotNull(dgv.Rows[i].Tag) && TextExtensions.In(dgv.Rows[i].Tag.ToString(), new string[] { "S", "P" }))
                    { qq = i; break; }
                }
                Font f = dgv.Rows[pp].DefaultCellStyle.Font;
                if (f == null) f = dgv.DefaultCellStyle.Font;
                float fs = f.Size;
                // The new height is row pp's height times (dragged height / baseRowHeight). The
                // font shrinks by 0.8 when the drag is below baseRowHeight and grows by 1/0.8
                // otherwise. Example: baseRowHeight 20, drag to 10, row pp 20 high with a 10pt
                // font gives height 10 and an 8pt font.
                float rh = dgv.Rows[pp].Height * ts;
                if (baseRowHeight > z) fs *= td;
                else fs /= td;
                if (Math.Abs(z - AppStartup.Network.PBumoDataRowHeight) <= 2) { rh = AppStartup.Network.PBumoDataRowHeight; fs = AppStartup.Network.PBumoDataFontSize; }
                f = new Font(f.FontFamily, fs);
                int height = (int)rh;
                for (int i = pp + 1; i < qq; i++)
                {
                    dgv.Rows[i].Height = height;
                    dgv.Rows[i].DefaultCellStyle.Font = f;
                }
                isResizing = false;
            }
        }
        #endregion
        #region InvalidateChain

        /// <summary>
        /// Repaints, without restyling, the cells in the VMKouki span left of plan and then of
        /// nextPlan, using the same working-day walk as ApplyCellColor. plan may be null and is
        /// then skipped. A failed column or row guard returns from the whole method, so a failure
        /// on plan also skips nextPlan.
        /// </summary>
        private void InvalidateChain(PlanItem plan, PlanItem nextPlan, ExtendedDataGrid dgv)
        {
            DataGridViewCell cell;
            if (showKouki && TextExtensions.isNotNull(plan) && plan.VMKouki > 0)
            {
                cell = br(dgv, plan);
                int cx = -1;
                if (dgv == SubGrid) cx = plan.ColB;
                else cx = plan.ColV;
                if (cx >= dgv.ColumnCount || cell.RowIndex < 0) return;
                int c = plan.VMKouki;
                int n = 1, m = 1;
                int ix = cx;
                while (n <= c)
                {
                    if (AppStartup.Ui.GetCDays(plan.CaleN, plan.PVPos - m) != 0)
                    {
                        if (dgv == MainGrid && ix - m >= columnLimitTop || dgv == SubGrid && ix - m >= columnLimitBottom)
                        {
                            DataGridViewCell target = dgv[ix - m, cell.RowIndex];
                            dgv.InvalidateCell(target);
                        }
                        n++;
                    }
                    m++;
                }
            }
            if (showKouki && nextPlan.VMKouki > 0)
            {
                cell = br(dgv, nextPlan);
                int cx = -1;
                if (dgv == SubGrid) cx = nextPlan.ColB;
                else cx = nextPlan.ColV;
                if (cx >= dgv.ColumnCount || cell.RowIndex < 0) return;
                int c = nextPlan.VMKouki;
                int n = 1, m = 1;
                int ix = cx;
                while (n <= c)
                {
                    if (AppStartup.Ui.GetCDays(nextPlan.CaleN, nextPlan.PVPos - m) != 0)
                    {
                        if (dgv == MainGrid && ix - m >= columnLimitTop || dgv == SubGrid && ix - m >= columnLimitBottom)
                        {
                            DataGridViewCell target = dgv[ix - m, cell.RowIndex];
                            dgv.InvalidateCell(target);
                        }

                        n++;
                    }
                    m++;
                }
            }
        }
        #endregion

        // おいかけサーチ
        #region SelectPrevPlan
        private void SelectPrevPlan(object sender, EventArgs e)
        {
            // Follows the first entry of the current plan's MaePlanList. chainPlan and
            // chainNextPlan are recorded before any check, so they hold the pair even when the
            // method returns early. The predecessor's cell (vCell on MainGrid, bCell otherwise) is
            // selected only if it has a row, valid indices and is visible.
            if (((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList.Count > 0)
            {
                chainPlan = (PlanItem)CurrentGrid.CurrentCell.Tag;
                chainNextPlan = ((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0];
                if (((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].RowY < 0) return;
                if (CurrentGrid == MainGrid)
                {
                    if (((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].vCell.ColumnIndex < 0
                        || ((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].vCell.RowIndex < 0) return;
                    if (!CurrentGrid[((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].vCell.ColumnIndex, ((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].vCell.RowIndex].Visible) return;
                    CurrentGrid[((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].vCell.ColumnIndex, ((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].vCell.RowIndex].Selected = true;
                }
                else
                {
                    if (((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].bCell.ColumnIndex < 0
                        || ((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].bCell.RowIndex < 0) return;
                    if (!CurrentGrid[((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].bCell.ColumnIndex, ((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].bCell.RowIndex].Visible) return;
                    CurrentGrid[((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].bCell.ColumnIndex, ((PlanItem)CurrentGrid.CurrentCell.Tag).MaePlanList[0].bCell.RowIndex].Selected = true;
                }
                // Repaints the span cells of both plans so the pair just recorded is drawn.
                InvalidateChain(chainPlan, chainNextPlan, CurrentGrid);
            }
        }
        #endregion
        #region SelectNextPlan
        /// <summary>
        /// Mirror of SelectPrevPlan over AtoPlanList[0], without the RowY test. It records
        /// chainPlan and chainNextPlan, selects the successor's visible cell, and repaints both
        /// spans.
        /// </summary>
        private void SelectNextPlan(object sender, EventArgs e)
        {
            if (((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList.Count > 0)
            {
                chainPlan = (PlanItem)CurrentGrid.CurrentCell.Tag;
                chainNextPlan = ((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0];
                if (CurrentGrid == MainGrid)
                {
                    if (((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].vCell.ColumnIndex < 0
                        || ((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].vCell.RowIndex < 0) return;
                    if (!CurrentGrid[((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].vCell.ColumnIndex, ((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].vCell.RowIndex].Visible) return;
                    CurrentGrid[((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].vCell.ColumnIndex, ((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].vCell.RowIndex].Selected = true;
                }
                else
                {
                    if (((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].bCell.ColumnIndex < 0
                        || ((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].bCell.RowIndex < 0) return;
                    if (!CurrentGrid[((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].bCell.ColumnIndex, ((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].bCell.RowIndex].Visible) return;
                    CurrentGrid[((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].bCell.ColumnIndex, ((PlanItem)CurrentGrid.CurrentCell.Tag).AtoPlanList[0].bCell.RowIndex].Selected = true;
                }
                InvalidateChain(chainPlan, chainNextPlan, CurrentGrid);
            }
        }


        #endregion


        #region RefreshFukaDisplay
        /// <summary>
        /// Rebuilds the list of cells whose ratio reaches minFukaPercent, selects the first visible
        /// one, and scrolls so it is not stuck at the window edge. It must run before
        /// SelectPrevFuka or SelectNextFuka have anything to step through. Empty or missing grids
        /// return before anything is cleared.
        /// </summary>
        private void RefreshFukaDisplay(object sender, EventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            if (TextExtensions.isNull(activeGrid) || (activeGrid == MainGrid && MainGrid.Rows.Count <= 0) || (activeGrid == SubGrid && SubGrid.Rows.Count <= 0)) return;
            int c = 0;
            DispFukaList.Clear();
            NowFukaDisp = 0;
            activeGrid.EndEdit(); activeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            int minCol = 0;
            // Leading columns are skipped: 3 on MainGrid and 4 on SubGrid.
            if (activeGrid == MainGrid) minCol = 3;
            else minCol = 4;
            DispPlanFukaList.Clear();
            decimal f1, f2;
            for (int k = 0; k < activeGrid.RowCount; k++)
            {
                if (activeGrid.Rows[k].Tag != null && activeGrid.Rows[k].Tag.ToString() == "S")
                {
                    for (int j = minCol; j < activeGrid.ColumnCount; j++)
                    {
                        // The "S" row value is divided by the value in the row below. Entries are
                        // recorded as {column, row below}, with keys 0, 1, 2 in row-then-column
                        // order. Example: 30 over 40 gives 75, which is kept when minFukaPercent
                        // is 70. Rows below with a value of zero or less, and text that does not
                        // parse, are skipped.
                        if (decimal.TryParse(AppStartup.Ui.ConvS(activeGrid[j, k].Value, false), out f1) &&
                            decimal.TryParse(AppStartup.Ui.ConvS(activeGrid[j, k + 1].Value, false), out f2) &&
                            f2 > 0)
                        {
                            if (f1 / f2 * 100 >= minFukaPercent)
                            {
                                if (activeGrid == SubGrid) DispPlanFukaList.Add(c, new int[] { j, k + 1 });
                                else DispPlanFukaList.Add(c, new int[] { j, k + 1 });
                                c++;
                            }
                        }
                    }
                }
            }
            if (DispPlanFukaList.Count > 0)
            {
                int topIdx = activeGrid.FirstDisplayedScrollingRowIndex;
                // NowFukaDisp ends on the first visible entry, or on the last entry if none is
                // visible.
                for (int i = 0; i < DispPlanFukaList.Count; i++)
                {
                    NowFukaDisp = i;
                    if (activeGrid[DispPlanFukaList[NowFukaDisp][0], DispPlanFukaList[NowFukaDisp][1]].Visible)
                    {
                        activeGrid[DispPlanFukaList[NowFukaDisp][0], DispPlanFukaList[NowFukaDisp][1]].Selected = true;
                        break;
                    }
                }
                int lastIdx = activeGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                // Compares the first displayed row before and after the selection. When it moved
                // back and the current row sits at the top edge or just above the last displayed
                // row, the view is shifted back by half the displayed span. Example: first 40 and
                // last 60 give 30, passed through Large with 0, then moved down to a visible row.
                if (topIdx > activeGrid.FirstDisplayedScrollingRowIndex)
                {//上で表示されていて下行移動
                    if (activeGrid.FirstDisplayedScrollingRowIndex == activeGrid.CurrentRow.Index ||
                        lastIdx == activeGrid.CurrentRow.Index + 1)//↓か最終行に移動
                    {
                        int m = AppStartup.Ui.Large(0, activeGrid.FirstDisplayedScrollingRowIndex - (lastIdx - activeGrid.FirstDisplayedScrollingRowIndex) / 2);
                        while (!activeGrid.Rows[m].Visible && activeGrid.RowCount - 1 > m) { m++; }
                        if (activeGrid.Rows[m].Visible)
                        {
                            activeGrid.FirstDisplayedScrollingRowIndex = m;
                        }
                    }
                }
                else
                {//下で表示されていて上行移動
                    // Otherwise, when the current row is at or beside the last displayed row, the
                    // view is moved to the middle of the span. Example: first 40 and last 60 give
                    // 50, then moved up to a visible row.
                    if (lastIdx == activeGrid.CurrentRow.Index ||
                        lastIdx == activeGrid.CurrentRow.Index + 1)//↓か最終行に移動
                    {
                        int m = activeGrid.FirstDisplayedScrollingRowIndex + (lastIdx - activeGrid.FirstDisplayedScrollingRowIndex) / 2;
                        while (!activeGrid.Rows[m].Visible && 0 < m) { m--; }
                        if (activeGrid.Rows[m].Visible)
                        {
                            activeGrid.FirstDisplayedScrollingRowIndex = m;
                        }
                    }
                }
            }
        }

        #endregion

        #region SelectPrevFuka
        /// <summary>
        /// Steps NowFukaDisp back to the nearest earlier entry whose cell is visible and selects
        /// it. When none is found, NowFukaDisp is restored to its old value. Nothing happens at
        /// index 0 or before RefreshFukaDisplay has filled the list.
        /// </summary>
        private void SelectPrevFuka(object sender, EventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            if (DispPlanFukaList.Count > 0 && NowFukaDisp > 0)
            {
                bool b = false;
                int k = NowFukaDisp;
                for (int i = NowFukaDisp - 1; i >= 0; i--)
                {
                    NowFukaDisp = i;
                    if (activeGrid[DispPlanFukaList[NowFukaDisp][0], DispPlanFukaList[NowFukaDisp][1]].Visible)
                    {
                        activeGrid[DispPlanFukaList[NowFukaDisp][0], DispPlanFukaList[NowFukaDisp][1]].Selected = true;
                        b = true;
                        //上に移動する場合少し上の行が見えるように位置修正
                        int lastIdx = activeGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                        // If the selected row landed at the top edge, scrolls back by half the
                        // displayed span so some rows above stay in view, as in
                        // RefreshFukaDisplay.
                        if (activeGrid.FirstDisplayedScrollingRowIndex == activeGrid.CurrentRow.Index ||
                            lastIdx == activeGrid.CurrentRow.Index + 1)//↓か最終行に移動
                        {
                            int m = AppStartup.Ui.Large(0, activeGrid.FirstDisplayedScrollingRowIndex - (lastIdx - activeGrid.FirstDisplayedScrollingRowIndex) / 2);
                            while (!activeGrid.Rows[m].Visible && activeGrid.RowCount - 1 > m) { m++; }
                            if (activeGrid.Rows[m].Visible)
                            {
                                activeGrid.FirstDisplayedScrollingRowIndex = m;
                            }
                        }
                        break;
                    }
                }
                if (!b) NowFukaDisp = k;
            }
        }

        #endregion

        #region SelectNextFuka

        /// <summary>
        /// Steps NowFukaDisp forward to the next entry whose cell is visible and selects it,
        /// restoring the old index when none is found.
        /// </summary>
        private void SelectNextFuka(object sender, EventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            if (DispPlanFukaList.Count > 0 && DispPlanFukaList.Count > NowFukaDisp + 1)
            {
                bool b = false;
                int k = NowFukaDisp;
                int m = 0;
                for (int i = NowFukaDisp + 1; i < DispPlanFukaList.Count; i++)
                {
                    NowFukaDisp = i;
                    if (activeGrid[DispPlanFukaList[NowFukaDisp][0], DispPlanFukaList[NowFukaDisp][1]].Visible)
                    {
                        activeGrid[DispPlanFukaList[NowFukaDisp][0], DispPlanFukaList[NowFukaDisp][1]].Selected = true;
                        b = true;
                        int lastIdx = activeGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                        // When the row landed at or beside the last displayed row, scrolls so the
                        // nearest visible row at or above the midpoint becomes first. m stays 0,
                        // which scrolls to the top, when no visible row is found.
                        if (lastIdx == activeGrid.CurrentRow.Index ||
                            lastIdx == activeGrid.CurrentRow.Index + 1)//↓か最終行に移動
                        {
                            int tp = activeGrid.FirstDisplayedScrollingRowIndex + (lastIdx - activeGrid.FirstDisplayedScrollingRowIndex) / 2;
                            for (int j = tp; j >= 0; j--)
                            {
                                if (activeGrid.Rows[j].Visible)
                                {
                                    m = j;
                                    break;
                                }
                            }
                            activeGrid.FirstDisplayedScrollingRowIndex = m;
                        }
                        break;
                    }
                }
                if (!b) NowFukaDisp = k;
            }
        }
        #endregion

        private void OnSettingsClick(object sender, EventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            settingsPanel.Switch(true);
        }


        private void OnDemandRateChanged(object sender, EventArgs e)
        {
            // Only stores the threshold. It takes effect the next time RefreshFukaDisplay runs.
            minFukaPercent = AppStartup.Ui.ConvD(demandTextBox.Text);
        }



        # region  === OnKikanClick ===

        private void OnKikanClick(object sender, EventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            // Loads the stored PBumoKikan into the text box before the panel opens. OnKikanChanged
            // writes each edit back as an integer.
            kikanTextBox.Text = AppStartup.Ui.ConvS(AppStartup.Network.PBumoKikan, false);
            kikanPanel.Switch(true);//期間ｺﾝﾄﾛｰﾙ表示
        }


        private void OnKikanChanged(object sender, EventArgs e)
        {
            AppStartup.Network.PBumoKikan = AppStartup.Ui.ConvI(kikanTextBox.Text);
        }

        #endregion

        /// <summary>
        /// Shows or hides each "S" row, following BtnDispFukaLine, but only when it is directly
        /// followed by a visible "P" row. "S" rows of hidden groups keep their state.
        /// </summary>
        private void ToggleFukaLines(object sender, EventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            bool c = BtnDispFukaLine.Checked;
            activeGrid.EndEdit(); activeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            for (int i = 0; i < activeGrid.RowCount; i++)
            {
                if (activeGrid.Rows[i].Tag != null && activeGrid.Rows[i].Tag.ToString() == "S" &&
                    i + 1 < activeGrid.RowCount && activeGrid.Rows[i + 1].Tag != null && activeGrid.Rows[i + 1].Tag.ToString() == "P" && //表示されていればフカ表示
                    activeGrid.Rows[i + 1].Visible) activeGrid.Rows[i].Visible = c;
            }
        }

        /// <summary>
        /// Finds detail rows whose cells all hold null and whose next row has a different tag, that
        /// is, the last detail row before a group's "S" row. When BtnDispNotPlan is checked it
        /// hides that row and the two rows after it. When unchecked it restores them according to
        /// BtnMeisai, BtnDispFukaLine and always-shown, respectively.
        /// </summary>
        private void ToggleNotPlanRows(object sender, EventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            bool c = !BtnDispNotPlan.Checked;
            bool b = true;
            activeGrid.EndEdit(); activeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            for (int j = 0; j < activeGrid.RowCount; j++)
            {
                b = true;
                if (activeGrid.Rows[j].Tag != null
                    && TextExtensions.NotIn(AppStartup.Ui.ConvS(activeGrid.Rows[j].Tag, false), new string[] { "S", "P" }))
                {
                    for (int i = 0; i < activeGrid.ColumnCount; i++)
                    {
                        // Any non-null value, including an empty string, makes the row count as
                        // not empty.
                        if (activeGrid[i, j].Value != null)
                        {
                            b = false;
                            break;
                        }
                    }
                    if (b && activeGrid.RowCount > j + 1 && AppStartup.Ui.ConvS(activeGrid.Rows[j].Tag, false) != AppStartup.Ui.ConvS(activeGrid.Rows[j + 1].Tag, false))
                    {
                        activeGrid.Rows[j].Visible = c && BtnMeisai.Checked;
                        activeGrid.Rows[j + 1].Visible = c && BtnDispFukaLine.Checked;
                        activeGrid.Rows[j + 2].Visible = c;
                    }
                }
            }
        }

        private void OnRedrawClick(object sender, EventArgs e)
        {
            m(false, false);
        }

        #region  ===ハイライト  ===
        private void OnKoukiToggled(object sender, EventArgs e)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            PlanItem plan = null;
            // The plan under the current cell is captured before m(false, false) runs, so the
            // selection can be put back on that plan's bCell or vCell afterwards.
            if (TextExtensions.isNotNull(CurrentGrid) && TextExtensions.isNotNull(CurrentGrid.CurrentCell) && TextExtensions.isNotNull(CurrentGrid.CurrentCell.Tag))
                plan = (PlanItem)CurrentGrid.CurrentCell.Tag;
            // showKouki also controls the span painting in ApplyCellColor and InvalidateChain and
            // the extra call in OnCalendarDateChanged.
            showKouki = BtnDispKouki.Checked;
            m(false, false);
            if (TextExtensions.isNotNull(plan))
            {
                if (CurrentGrid == SubGrid) CurrentGrid.CurrentCell = plan.bCell;
                else CurrentGrid.CurrentCell = plan.vCell;
            }
        }
        #endregion

    }
}
