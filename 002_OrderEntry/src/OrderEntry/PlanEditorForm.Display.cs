/*
 * Rebuilds plan data and draws the two capacity grids: BumoGrid on the basic tab and VendorGrid on
 * the summary tab. OnMakeDataClick confirms with the user, then inside one database transaction
 * cancels or deletes and reloads plans, and calls RefreshGrids to fill, rebuild and filter the
 * grid for the selected tab. The fill methods lay out three rows per source entry: an untagged
 * row, an "S" row whose period cells start at 0, and a "P" row holding period capacity. The
 * cell-painting handlers draw each S cell as a load bar against the P value directly below it, and
 * other data cells as plan blocks through PaintPlanCell. Pens, brushes, rectangles, bumoLinks and
 * activeGrid are form fields that these methods share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using AlneNix;
using OrderEntry;

namespace OrderEntry
{
    public partial class PlanEditorForm : BaseDockForm2
    {
        /// <summary>
        /// Handles BtnMakeData, searchButton, cancelPlanButton and any other sender wired to it.
        /// Make and search use confirmation text 30688. Search appends its own note. Make appends
        /// strMsg2 only when searchBox holds text. Any other sender first needs CheckExistPBumoData
        /// to pass and uses text 46773.
        /// </summary>
        private void OnMakeDataClick(object sender, EventArgs e)
        {
            string strMsg = "";
            string strMsg2 = "";
            // RefreshGrids makes the same Switch(-1) call on DPnlCale, so the panel state is
            // settled before any dialog or rebuild.
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            if (AlneNix.TextExtensions.In(sender, new object[] { BtnMakeData, searchButton }))
            {
                strMsg = AlneNix.MessageTranslator.TransMsg(30688);

                if (sender == searchButton)
                {
                    strMsg += "\r\n\r\n" + string.Format(MessageTranslator.TransMsg(42047), searchButton.Text) + "\r\n" + AlneNix.MessageTranslator.TransMsg(41983);
                }
                else if (TextExtensions.isNotNull(searchBox.Text))
                {
                    strMsg2 = "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(47117) + "\r\n" + AlneNix.MessageTranslator.TransMsg(47118) + "\r\n" + AlneNix.MessageTranslator.TransMsg(47119);
                }
            }
            else
            {
                // For senders other than make and search, the method returns with no dialog when
                // the check returns false.
                if (CheckExistPBumoData() == false) return;
                strMsg = AlneNix.MessageTranslator.TransMsg(46773);
            }

            AlneNix.DialogButton ans = AlneNix.DialogButton.Yes;
            // The Yes assignment above is always replaced by the dialog result. Only the returned
            // button is used; ResultRc is discarded.
            ans = AppStartup.Ui.InputQuery(AlneNix.MessageTranslator.TransMsg(42888), "", new AlneNix.DialogButton[] { AlneNix.DialogButton.Yes, AlneNix.DialogButton.No }
                        , "", strMsg + strMsg2, "", AlneNix.TIQType.Lbl, out AlneNix.TResultRc[] ResultRc, null);

            // No ends the handler. Any other result falls through to the branch below.
            if (ans == AlneNix.DialogButton.No) return;

            // With an empty searchBox, BuildSearchFilter leaves ExtraWhere empty, so clearing the
            // box removes the department condition it would otherwise build.
            if (ans == AlneNix.DialogButton.Yes && TextExtensions.isNotNull(strMsg2))
            {
                searchBox.Text = "";       // 面倒なので作りなおす
            }

            // Runs the rebuild for Yes, or whenever strMsg2 was set. A result that is neither Yes
            // nor No, with no strMsg2, only redraws the grids in the else branch.
            if (TextExtensions.isNotNull(strMsg2) || TextExtensions.In(ans, DialogButton.Yes))
            {
                try
                {
                    this.pendingPlan = null;
                    // BtnMakeData makes the grids editable and searchButton makes them read-only.
                    // The cancel button and other senders leave editability as it is.
                    if (AlneNix.TextExtensions.In(sender, new object[] { BtnMakeData, searchButton }))
                    {
                        SetEditable(sender == BtnMakeData);
                    }

                    // The transaction name from message 30691 is reused by EndTrans below and by
                    // the rollback in the catch, so all three calls refer to the same transaction.
                    Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(30691), false);
                    CmbSeiban.Text = "";
                    this.ProgressReporter.Start();
                    // The counter and the hourglass cursor started here are always undone in the
                    // finally block, even when the rebuild throws.
                    AlneNix.AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(32841), 0, "", true);
                    SharedState.Vocabulary.MouseHG(this);

                    // The cancel button runs CancelAllPlan and marks the plan unchanged, with no
                    // reload. Every other sender deletes all plans, reloads rows and builds the
                    // delay list, in that order.
                    if (sender == this.cancelPlanButton)
                    {   // キャンセル時...
                        AlneNix.PlanItem.CancelAllPlan();
                        this.PlanChanged = false;
                    }
                    else
                    {
                        AlneNix.PlanItem.DeleteAllPlan(false);
                        LoadAllRows();
                        ProgressReporter.Lap(AlneNix.MessageTranslator.TransMsg(41347));
                        MakeOkureList();                        // 遅れの作成
                    }
                    // Lap labels depend on the selected tab, so the timing string records which
                    // grid was rebuilt.
                    if (this.viewTabs.SelectedTab == this.basicTab) this.ProgressReporter.Lap(AlneNix.MessageTranslator.TransMsg(41348));
                    if (this.viewTabs.SelectedTab == this.summaryTab) this.ProgressReporter.Lap(AlneNix.MessageTranslator.TransMsg(41349));

                    RefreshGrids(false, false);
                    if (this.viewTabs.SelectedTab == this.basicTab) this.ProgressReporter.Lap(AlneNix.MessageTranslator.TransMsg(41350));
                    if (this.viewTabs.SelectedTab == this.summaryTab) this.ProgressReporter.Lap(AlneNix.MessageTranslator.TransMsg(41351));


                    // In speed-test mode the visible grid is forced to repaint. The paint time,
                    // including the cell-painting handlers, then gets its own lap.
                    if (AppStartup.Network.SpeedTestMode)
                    {
                        if (this.viewTabs.SelectedTab == this.basicTab)
                        {
                            this.BumoGrid.Refresh();
                            this.ProgressReporter.Lap(AlneNix.MessageTranslator.TransMsg(41352));
                        }
                        if (this.viewTabs.SelectedTab == this.summaryTab)
                        {
                            this.VendorGrid.Refresh();
                            this.ProgressReporter.Lap(AlneNix.MessageTranslator.TransMsg(41353));
                        }
                    }

                    // The reporter is stopped before its Str is written to the log, so the logged
                    // text holds every lap taken above.
                    this.ProgressReporter.Stop();
                    if (AppStartup.Network.SpeedTestMode)
                    {
                        AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(7126) + this.ProgressReporter.Str, true);
                        SharedState.Vocabulary.ShowLogVw();
                    }
                    Database.EndTrans(AlneNix.MessageTranslator.TransMsg(30691));
                }
                catch (Exception ex)
                {
                    // Any exception from the rebuild or the refresh rolls back the named
                    // transaction and shows error text 30692. It does not propagate further.
                    Database.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30692), ex, AlneNix.MessageTranslator.TransMsg(30691));
                }
                finally
                {
                    SharedState.Vocabulary.MouseDef(this);
                    AlneNix.AppStartup.Counter.Stop();
                    // Both grids have Cell reset to null on success and on failure alike.
                    this.BumoGrid.Cell = null;
                    this.VendorGrid.Cell = null;
                }
            }
            else
            {
                // Nothing was rebuilt, but the grids are still refilled from the current plan
                // rows.
                RefreshGrids(false, false);
            }
        }
        private void OnRefreshClick(object sender, EventArgs e)
        {
            // Refills only the grid of the selected tab and reapplies the period filter, because
            // both flags are false.
            this.RefreshGrids(false, false);
        }

        /// <summary>
        /// Refills the selected tab's grid, or both grids when boSwitchMode is true. boNotKikan
        /// true skips RunFilter. When both grids are filled, activeGrid ends as VendorGrid. After
        /// each fill, the Meisai, Fuka and no-plan visibility settings are reapplied, because
        /// filling rebuilds all rows.
        /// </summary>
        private void RefreshGrids(bool boSwitchMode = false, bool boNotKikan = false)
        {
            if (DPnlCale.Visible) DPnlCale.Switch(-1);
            if (this.viewTabs.SelectedTab == this.basicTab | boSwitchMode)
            {
                this.BumoGrid.Refresh();
                this.FillBasicGrid();
                // activeGrid is assigned before RebuildBumoGrid. The rebuild runs against the grid
                // just filled.
                this.activeGrid = this.BumoGrid;
                this.RebuildBumoGrid();
                SetPlanRowsVisible(BumoGrid, this.BtnMeisai.Checked);
                ToggleFukaLines(null, null);
                ToggleNoPlanRows(null, null);
                if (boNotKikan == false) RunFilter(null, null, true);
            }
            if (this.viewTabs.SelectedTab == this.summaryTab | boSwitchMode)
            {
                this.VendorGrid.Refresh();
                this.FillSummaryGrid();
                this.activeGrid = this.VendorGrid;
                this.RebuildVendorGrid();
                SetPlanRowsVisible(VendorGrid, this.BtnMeisai.Checked);
                ToggleFukaLines(null, null);
                ToggleNoPlanRows(null, null);
                if (boNotKikan == false) RunFilter(null, null, true);
            }
        }
        /// <summary>
        /// Any tab other than basicTab, not only summaryTab, maps to VendorGrid. DrawCostBar writes
        /// overload colours and tooltips through this property.
        /// </summary>
        private EnhancedGrid CurrentGrid
        {
            get
            {
                if (this.viewTabs.SelectedTab == this.basicTab) return this.BumoGrid;
                else return this.VendorGrid;
            }
        }
        /// <summary>
        /// Always the opposite of CurrentGrid.
        /// </summary>
        private EnhancedGrid InactiveGrid
        {
            get
            {
                if (this.viewTabs.SelectedTab == this.basicTab) return this.VendorGrid;
                else return this.BumoGrid;
            }
        }
        /// <summary>
        /// Disables SeibanMenuItem on the basic tab. The basic grid refills only when IsLoaded is
        /// true, and the summary grid only when IsReady is true; otherwise existing rows are kept.
        /// activeGrid is set in both cases. The search and Fuka display lists are emptied on every
        /// tab change.
        /// </summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            this.SeibanMenuItem.Enabled = !(this.viewTabs.SelectedTab == this.basicTab);
            if (this.viewTabs.SelectedTab == this.basicTab)
            {
                if (this.IsLoaded)
                {
                    this.FillBasicGrid();
                    this.activeGrid = this.BumoGrid;
                    this.RebuildBumoGrid();
                }
                this.bGroup.Visible = true;
                this.summaryHeaderBar.Visible = false;
                this.activeGrid = this.BumoGrid;
            }
            else if (this.viewTabs.SelectedTab == this.summaryTab)
            {
                if (this.IsReady)
                {
                    this.FillSummaryGrid();
                    this.activeGrid = this.VendorGrid;
                    this.RebuildVendorGrid();
                }
                this.summaryHeaderBar.Visible = true;
                this.bGroup.Visible = false;
                this.activeGrid = this.VendorGrid;
            }
            // When RunFilter returns false, the Meisai, Fuka and no-plan visibility settings are
            // applied here directly to the newly selected grid.
            if (RunFilter(null, null, true) == false)
            {
                SetPlanRowsVisible(this.CurrentGrid, this.BtnMeisai.Checked);
                ToggleFukaLines(null, null);
                ToggleNoPlanRows(null, null);
            }

            this.DispSearchlist.Clear();
            this.DispPlanFukaList.Clear();
            SharedState.Vocabulary.SortToolBar(this, PnlHeader);
        }

        /// <summary>
        /// Enables or disables every SingleButtonToolBar and StatefulToolStrip in PnlHeader, plus
        /// the tab control. Other control types are left alone. In BarHeader the item named
        /// BtnTitle keeps its state; every other item follows sw.
        /// </summary>
        public void ChangeBarEnabled(bool sw)
        {
            foreach (object cn in PnlHeader.Controls)
            {
                if (cn is SingleButtonToolBar)
                {
                    ((SingleButtonToolBar)cn).Enabled = sw;
                }
                else if (cn is StatefulToolStrip)
                {
                    if ((StatefulToolStrip)cn == BarHeader)
                    {
                        foreach (System.Windows.Forms.ToolStripItem x in BarHeader.Items)
                        {
                            if (x.Name != "BtnTitle") x.Enabled = sw;
                        }
                    }
                    else
                        ((StatefulToolStrip)cn).Enabled = sw;
                }
            }
            viewTabs.Enabled = sw;
        }

        /// <summary>
        /// Shows a counter sized to the CNList count, then disables the toolbars while
        /// PlanItem.Plans.UpdateAll runs. The finally block always re-enables the bars, restores
        /// the cursor and stops the counter. Exceptions still reach the caller, as in
        /// PromptSaveChanges, where a transaction wraps this call.
        /// </summary>
        public bool UpdateAll()
        {
            bool ret = false;

            try
            {
                AlneNix.AppStartup.Counter.StartAbs(AlneNix.MessageTranslator.TransMsg(44691), PlanItem.Plans.CNList.Count, "", true, true);
                SharedState.Vocabulary.MouseHG(this);
                ChangeBarEnabled(false);
                ret = AlneNix.PlanItem.Plans.UpdateAll();
            }
            finally
            {
                AppStartup.Ui.MsgEnd(AlneNix.AppGlobals.EndMsg);
                ChangeBarEnabled(true);
                SharedState.Vocabulary.MouseDef(this);
                AlneNix.AppStartup.Counter.StopAbs();
            }
            return ret;
        }

        /// <summary>
        /// Returns true only when the user picks Cancel in the three-button dialog. Yes followed by
        /// a second confirmation saves the plans in a transaction. No, or declining the second
        /// dialog, saves nothing. After Yes, No or a failed save, the result is false. With no
        /// pending changes it returns false at once.
        /// </summary>
        private bool PromptSaveChanges()
        {
            bool GOOO = false;
            if (PlanChanged)
            {
                var ans = AppStartup.Ui.MsgBtns(MessageTranslator.TransMsg(46774) + "\r\n\r\n" + MessageTranslator.TransMsg(46775) + "\r\n    "
                    + MessageTranslator.TransMsg(46410) + " : " + MessageTranslator.TransMsg(46776) + "\r\n    "
                    + MessageTranslator.TransMsg(46412) + " : " + MessageTranslator.TransMsg(46777) + "\r\n\r\n" + MessageTranslator.TransMsg(46778) + "\r\n(" + MessageTranslator.TransMsg(42278) + ")",
                        new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Cancel });

                if (ans == DialogButton.Cancel) return true;

                if (ans == DialogButton.Yes && AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30699)))
                {
                    try
                    {
                        Database.BeginTrans(MessageTranslator.TransMsg(30721), true);
                        // The bool returned by UpdateAll is not checked. PlanChanged is cleared
                        // and the transaction is ended whenever no exception occurs.
                        this.UpdateAll();
                        this.PlanChanged = false;
                        Database.EndTrans(MessageTranslator.TransMsg(30721));
                    }
                    catch (Exception ex)
                    {
                        // A failed save rolls back the transaction and shows error text 46779, and
                        // PlanChanged stays true.
                        Database.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(46779), ex, MessageTranslator.TransMsg(30721));
                    }
                }

                GOOO = false;
            }
            return GOOO;
        }

        /// <summary>
        /// Builds ExtraWhere as an OR of comparisons on s.BUMO, one per token that CutStr takes off
        /// the search text. Each pass must shorten teDL through the ref parameter, or the loop
        /// never ends. With an empty box, or when skipBumoFilter is set, ExtraWhere stays empty.
        /// </summary>
        private void BuildSearchFilter()
        {
            var teDL = searchBox.Text.Trim();
            string teD, Between = "=";
            ExtraWhere = "";
            if (teDL != "" && this.skipBumoFilter == false)
            {
                do
                {
                    teD = AppStartup.Ui.CutStr(ref teDL);
                    // Maps the * and ? wildcards to SQL % and _. Any token that then contains % or
                    // _ is compared with like; all other tokens use equality.
                    teD = teD.Replace("*", "%");
                    teD = teD.Replace("?", "_");
                    if (teD.Contains("%") || teD.Contains("_"))
                        Between = " like ";
                    else
                        Between = " = ";
                    ExtraWhere = ExtraWhere + " or s.BUMO" + Between + Database.MojiIns(teD);
                } while (teDL != "");
                // Remove(0, 4) drops the leading " or ". For tokens A1 and B*, the result has the
                // form (s.BUMO = <A1> or s.BUMO like <B%>) and , where each <…> is MojiIns output.
                // The trailing "and " lets further conditions follow.
                ExtraWhere = "(" + ExtraWhere.Remove(0, 4) + ") and ";
            }
        }

        /// <summary>
        /// The tests run in order and the first match wins. Because &amp;&amp; binds tighter than
        /// ||, the Kout test reads as (SetKura from 1 to 254, SetJun not 5 and RowKbn 0) or a code
        /// containing WORK. For example, SetKura 0, SetJun 5, RowKbn 0 and code "WORK1" skips
        /// Kansei and becomes Kout. A null BumonCode throws at the first Contains that is reached.
        /// </summary>
        private DesNameType ClassifyDesName(int RowKbn
                    , string JCode, string BumonCode, int SetKura, int SetJun)
        {
            if (SetKura == 0 && SetJun != 5)
                return DesNameType.Kansei;
            if (SetKura > 0 && SetKura < 255 && SetJun != 5 && RowKbn == 0 || BumonCode.Contains("WORK"))
                return DesNameType.Kout;
            if (RowKbn > 0 || TextExtensions.isNotNull(JCode) && JCode != "NONE" || BumonCode.Contains("KOUT"))
                return DesNameType.Shousai;
            return DesNameType.Gai;
        }


        /// <summary>
        /// Returns false only when usekout is true and the code contains "KOUT". Every other path,
        /// including all the button branches, returns true. FillBasicGrid passes true and
        /// FillSummaryGrid passes false, so KOUT rows are dropped from the basic grid only.
        /// </summary>
        private bool ShouldShowRow(bool usekout, string BumonCode, int Gku)
        {
            if (usekout && BumonCode.Contains("KOUT")) return false;

            if (BtnDesKansei.Checked || BtnDesKout.Checked || BtnDesShousai.Checked || BtnDesGai.Checked)
            {
                if (BtnDesShousai.Checked)
                {
                    if (BumonCode.Contains("KOUT") || Gku == 1) return true;
                }
                if (BtnDesKansei.Checked)
                {
                    if (BumonCode.Contains("WORK") || Gku == 1) return true;
                }
                if (BtnDesKout.Checked)
                {
                    if (BumonCode.Contains("WORK") || Gku == 1) return true;
                }
                if (BtnDesGai.Checked)
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// 表示対象かどうかをチェック
        /// </summary>
        private bool PassesDesFilter(PlanItem b)
        {
            var RowKubun = b.DesName;
            if (BtnDesKansei.Checked || BtnDesKout.Checked || BtnDesShousai.Checked || BtnDesGai.Checked)
            {
                if (BtnDesShousai.Checked)
                {
                    if (RowKubun == DesNameType.Shousai || TextExtensions.isNotNull(b.JCode)) return true;
                }

                if (BtnDesKansei.Checked == false && RowKubun == 0) return false;
                if (BtnDesKout.Checked == false && RowKubun == DesNameType.Kout) return false;
                if (BtnDesShousai.Checked == false && RowKubun == DesNameType.Shousai) return false;
                if (BtnDesGai.Checked == false && RowKubun == DesNameType.Gai) return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds BumoGrid from RowsListB. When the list is empty it returns before Rows.Clear,
        /// so the old rows stay. AllowUserToAddRows is on during the fill, so RowCount - 1 is the
        /// placeholder new-row index, which is where each Rows.Add puts its row. Entries with Power
        /// of 0 or less, or rejected by ShouldShowRow, get no rows.
        /// </summary>
        private void FillBasicGrid()          // 表示の更新
        {
            if (AlneNix.PlanItem.Plans.RowsListB.Count == 0) return;

            BumoGrid.AllowUserToAddRows = true;
            SeikTable ia = new SeikTable();

            int intDgvLastRow, intc;
            int intBumonPlanFukaSize = AppStartup.Network.PBumoFukaFontSize;
            decimal cDays = 0;
            BumoGrid.Rows.Clear();

            int BumonPlanFukaRowHeight = AppStartup.Network.PBumoFukaRowHeight;

            foreach (var x in PlanItem.Plans.RowsListB)
            {
                PlanRegistry.MakeRowInf xVal = x.Value;
                if (xVal.Power <= 0 || ShouldShowRow(true, xVal.DesName, xVal.Level) == false) continue;
                intDgvLastRow = BumoGrid.RowCount - 1;

                BumoGrid.Rows.Add();             // 日付行
                // The first row of each entry keeps the "Bumo,NextBumo" tag. The second row gets
                // the same tag here, which is then replaced by "S" below.
                BumoGrid.Rows[intDgvLastRow].Tag = xVal.Bumo + "," + xVal.NextBumo;
                intDgvLastRow++;

                BumoGrid.Rows.Add();             // 部門名称、計算
                BumoGrid.Rows[intDgvLastRow].Tag = xVal.Bumo + "," + xVal.NextBumo;

                BumoGrid.SetGrid(0, intDgvLastRow, xVal.BName);
                BumoGrid[0, intDgvLastRow].Style.Font = new System.Drawing.Font("MS UI Gothic", Convert.ToSingle(intBumonPlanFukaSize), FontStyle.Bold);
                BumoGrid.SetGrid(1, intDgvLastRow, MessageTranslator.TransMsg(2917));
                // The "S" tag makes OnBasicCellPainting draw this row's period cells as load bars,
                // with capacity taken from the "P" row added next.
                BumoGrid.Rows[intDgvLastRow].Tag = "S";
                BumoGrid.Rows[intDgvLastRow].Height = BumonPlanFukaRowHeight;
                BumoGrid.Rows[intDgvLastRow].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
                intDgvLastRow++;

                BumoGrid.Rows.Add();                     // 部門コード、累計
                BumoGrid.SetGrid(0, intDgvLastRow, xVal.Bumo);
                bumoColumn = 0;
                BumoGrid.SetGrid(1, intDgvLastRow, MessageTranslator.TransMsg(2918));
                BumoGrid.Rows[intDgvLastRow].Tag = "P";
                BumoGrid.Rows[intDgvLastRow].Resizable = DataGridViewTriState.False;

                BumoGrid.SetGrid(nextBumoColumn, intDgvLastRow, xVal.NextBumo);
                // intDgvLastRow - 1 is the S row at this point, so the S and P rows get different
                // background colours.
                BumoGrid.Rows[intDgvLastRow - 1].DefaultCellStyle.BackColor = rowShadeColor;
                BumoGrid.Rows[intDgvLastRow].DefaultCellStyle.BackColor = rowAltColor;
                BumoGrid.Rows[intDgvLastRow].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;

                for (intc = 0; intc < BumoGrid.ColumnCount; intc++)
                {
                    if (intc >= 4)
                    {
                        // Columns from 4 onward are periods numbered from 1, so column 4 is period
                        // 1. The S row gets 0 and the P row gets the period capacity.
                        int KikanColumn = intc - 4 + 1;

                        BumoGrid.SetGrid(intc, intDgvLastRow - 1, 0d);

                        cDays = AppStartup.Ui.GetCDays(xVal.CaleN, KikanColumn);
                        // A day count of 9000 or more is reduced by 9000, so a returned 9003 is
                        // used as 3.
                        if (cDays >= 9000) cDays -= 9000;

                        // Without the power calendar, capacity is Power times the days, so Power 8
                        // over 5 days gives 40. With it, the power-calendar value for the period
                        // replaces Power.
                        if (AppStartup.Network.UsePowerCalendar == false)
                        {
                            // 作表日カレンダーを使用した場合
                            BumoGrid.SetGrid(intc, intDgvLastRow, xVal.Power * cDays);
                        }
                        else
                        {
                            // 能力日カレンダーを使用した場合
                            BumoGrid.SetGrid(intc, intDgvLastRow, AppStartup.Ui.GetPowerDays(xVal.CalePowerN, KikanColumn)
                                    * cDays);
                        }
                    }
                    else
                    {   // 前々、前部門コード、名称
                        BumoGrid[intc, intDgvLastRow].Style.Alignment = DataGridViewContentAlignment.BottomLeft;
                    }
                }
                // Runs once per entry and names every period column "Data". The result is the same
                // after any number of passes.
                for (intc = 0; intc < BumoGrid.ColumnCount; intc++)
                {
                    if (intc >= 4)
                    {
                        BumoGrid.Columns[intc].Name = "Data";
                    }
                }
            }
            // Switching AllowUserToAddRows off removes the placeholder row, leaving exactly three
            // rows per displayed entry.
            BumoGrid.AllowUserToAddRows = false;
        }

        /// <summary>
        /// Same three-row layout as FillBasicGrid, built from RowsListV. Here period columns start
        /// at 3, there is no next-department cell, and KOUT rows are not dropped.
        /// </summary>
        private void FillSummaryGrid()          // 表示の更新
        {
            if (AlneNix.PlanItem.Plans.RowsListV.Count == 0) return;

            VendorGrid.AllowUserToAddRows = true;
            SlipTable ia = new SlipTable();

            int intDgvLastRow, intc;
            int intBumonPlanFukaSize = AppStartup.Network.PBumoFukaFontSize;
            decimal cDays = 0;
            VendorGrid.Rows.Clear();

            int BumonPlanFukaRowHeight = AppStartup.Network.PBumoFukaRowHeight;
            foreach (var x in PlanItem.Plans.RowsListV)
            {
                var xVal = x.Value;
                if (xVal.Power <= 0 || ShouldShowRow(false, xVal.DesName, xVal.Level) == false) continue;
                intDgvLastRow = VendorGrid.RowCount - 1;

                VendorGrid.Rows.Add();             // 日付行
                VendorGrid.Rows[intDgvLastRow].Tag = xVal.Bumo + ",";
                intDgvLastRow++;

                VendorGrid.Rows.Add();             // 部門名称、計算
                VendorGrid.Rows[intDgvLastRow].Tag = xVal.Bumo + ",";

                VendorGrid.SetGrid(0, intDgvLastRow, xVal.BName);
                VendorGrid[0, intDgvLastRow].Style.Font = new System.Drawing.Font("MS UI Gothic", Convert.ToSingle(intBumonPlanFukaSize), System.Drawing.FontStyle.Bold);
                VendorGrid.SetGrid(1, intDgvLastRow, MessageTranslator.TransMsg(2917));
                VendorGrid.Rows[intDgvLastRow].Tag = "S";
                VendorGrid.Rows[intDgvLastRow].Height = BumonPlanFukaRowHeight;
                VendorGrid.Rows[intDgvLastRow].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
                intDgvLastRow++;

                VendorGrid.Rows.Add();                     // 部門コード、累計
                VendorGrid.SetGrid(0, intDgvLastRow, xVal.Bumo);
                gridRowIndexSummary = 0;
                VendorGrid.SetGrid(1, intDgvLastRow, MessageTranslator.TransMsg(2918));
                VendorGrid.Rows[intDgvLastRow].Tag = "P";
                VendorGrid.Rows[intDgvLastRow].Resizable = DataGridViewTriState.False;

                VendorGrid.Rows[intDgvLastRow - 1].DefaultCellStyle.BackColor = rowShadeColor;
                VendorGrid.Rows[intDgvLastRow].DefaultCellStyle.BackColor = rowAltColor;
                VendorGrid.Rows[intDgvLastRow].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;

                for (intc = 0; intc < VendorGrid.ColumnCount; intc++)
                {
                    if (intc >= 3)
                    {
                        // Column 3 is period 1 here, because this grid has one fewer leading
                        // column than BumoGrid.
                        int KikanColumn = intc - 3 + 1;
                        VendorGrid.SetGrid(intc, intDgvLastRow - 1, 0d);

                        cDays = AppStartup.Ui.GetCDays(xVal.CaleN, KikanColumn);
                        if (cDays >= 9000) cDays -= 9000;

                        if (AppStartup.Network.UsePowerCalendar == false)
                        {   // 作表日カレンダーを使用した場合
                            VendorGrid.SetGrid(intc, intDgvLastRow, xVal.Power * cDays);
                        }
                        else
                        {
                            // 能力日カレンダーを使用した場合
                            VendorGrid.SetGrid(intc, intDgvLastRow, AppStartup.Ui.GetPowerDays(xVal.CalePowerN, KikanColumn) * cDays);
                        }
                    }
                    else
                    {      // 前々、前部門コード、名称
                        VendorGrid[intc, intDgvLastRow].Style.Alignment = DataGridViewContentAlignment.BottomLeft;
                    }
                }
                for (intc = 0; intc < VendorGrid.ColumnCount; intc++)
                {
                    if (intc >= 3)
                    {
                        VendorGrid.Columns[intc].Name = "Data";
                    }
                }
            }
            VendorGrid.AllowUserToAddRows = false;
            // In develop mode, two rows are appended after the placeholder is gone. In the first,
            // each period cell holds its period number, so column 3 shows 1. In the second, each
            // period cell holds its column index, so column 3 shows 3.
            if (AppGlobals.DevelopMode)
            {
                VendorGrid.Rows.Add();
                VendorGrid.Rows.Add();
                intc = VendorGrid.Rows.Count - 2;
                for (int ci = 0; ci < VendorGrid.ColumnCount; ci++)
                {
                    if (ci >= 3)
                    {
                        VendorGrid[ci, intc].Value = ci - 3 + 1;
                        VendorGrid[ci, intc + 1].Value = ci;
                    }
                }
            }
        }

        /// <summary>
        /// Paints a load cell: the background, a border and a reference line drawn Height /
        /// cellHeightUnit above the bottom. When both load and capacity are positive, it also draws
        /// a bar from the bottom with a label. e.Handled is always set, so default painting never
        /// runs for these cells.
        /// </summary>
        private void DrawCostBar(double planValue, double capacity, DataGridViewCellPaintingEventArgs e)
        {
            System.Drawing.Rectangle cellArea = new Rectangle(e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Width - 1, e.CellBounds.Height - 1);
            int lineOffset;

            lineOffset = AppStartup.Ui.ConvI(e.CellBounds.Height / cellHeightUnit);
            using (Brush backBrush = new SolidBrush(e.CellStyle.BackColor))
            using (Pen borderPen = new Pen(SystemColors.ControlDark, 1))
            using (Pen linePen = new Pen(AppGlobals.BGray5, 1))
            {
                e.Graphics.DrawRectangle(borderPen, cellArea);
                e.Graphics.FillRectangle(backBrush, cellArea);
                e.Graphics.DrawLine(linePen, cellArea.Left, cellArea.Bottom - lineOffset, cellArea.Right, cellArea.Bottom - lineOffset);
            }

            if (capacity > 0 && planValue > 0)
            {
                Color barColor;
                int barOffset;
                double ratio;
                int topMargin = 0;

                // This first ratio, taken against capacity times barScaleUnit, only picks the
                // colour: pink above 1, gray otherwise.
                ratio = planValue / (capacity * barScaleUnit);
                if (ratio > 1)
                {
                    ratio = 1;
                    topMargin = 2;
                    barColor = System.Drawing.Color.Pink;
                }
                else
                {
                    barColor = AppGlobals.BGray1;
                }

                // The ratio is recomputed against capacity times cellHeightUnit, and this one sets
                // the bar height.
                ratio = planValue / (capacity * cellHeightUnit);
                object labelValue = e.Value;

                decimal volume;
                // A non-zero numeric value is labelled with its share of capacity, with PeriodLoad
                // decimals. For example, 30 against capacity 40 shows 30 followed by 0.75
                // formatted as a percent.
                if (TextExtensions.isNotNull(labelValue) && decimal.TryParse(AppStartup.Ui.ConvS(labelValue), out volume) && volume != 0)
                {
                    labelValue = volume.ToString() + " (" + (volume / AppStartup.Ui.ConvD(capacity)).ToString("P" + AppStartup.Ui.ConvS(AppStartup.Network.PeriodLoad)) + ")";
                }

                // Above full height the bar is capped, drawn red with a 2-pixel top margin, and
                // column 0 of the row turns red. Column 0 of an S row holds the department name,
                // which keys bumoLinks.
                if (ratio > 1)
                {
                    ratio = 1;
                    topMargin = 2;
                    barColor = System.Drawing.Color.Red;
                    this.CurrentGrid[0, e.RowIndex].Style.BackColor = System.Drawing.Color.Red;
                    String overloadText = AppStartup.Ui.ShowDateFormatSuraMDS(AppStartup.Ui.SetDateFormat(this.CurrentGrid.Columns[e.ColumnIndex].HeaderText))
                                    + "   " + labelValue.ToString();
                    // Each date-and-label text is added once per key, both to bumoLinks and to the
                    // column-0 tooltip. The first overload seen for a key resets that tooltip
                    // before adding.
                    if (bumoLinks.ContainsKey(this.CurrentGrid[0, e.RowIndex].Value.ToString()))
                    {
                        if (!bumoLinks[this.CurrentGrid[0, e.RowIndex].Value.ToString()].Contains(overloadText))
                        {
                            bumoLinks[this.CurrentGrid[0, e.RowIndex].Value.ToString()].Add(overloadText);
                            this.CurrentGrid[0, e.RowIndex].ToolTipText = this.CurrentGrid[0, e.RowIndex].ToolTipText + overloadText + "\r\n";
                        }
                        else
                        {
                            if (!this.CurrentGrid[0, e.RowIndex].ToolTipText.Contains(overloadText))
                                this.CurrentGrid[0, e.RowIndex].ToolTipText = this.CurrentGrid[0, e.RowIndex].ToolTipText + overloadText + "\r\n";
                        }
                    }
                    else
                    {
                        this.CurrentGrid[0, e.RowIndex].ToolTipText = "";
                        bumoLinks.Add(this.CurrentGrid[0, e.RowIndex].Value.ToString(), new List<String> { overloadText });
                        this.CurrentGrid[0, e.RowIndex].ToolTipText = this.CurrentGrid[0, e.RowIndex].ToolTipText + overloadText + "\r\n";
                    }
                }

                // barOffset is zero or negative. With height 40 and ratio 0.5 it is -20, so the
                // bar starts 20 pixels down and is 19 pixels tall.
                barOffset = AppStartup.Ui.ConvI(e.CellBounds.Height * ratio) - e.CellBounds.Height;               // 分割部門情報表示用の矩形(Rectangleクラスを使用)を作成

                System.Drawing.Rectangle barArea = new Rectangle(e.CellBounds.Left + 2, e.CellBounds.Top - barOffset + topMargin,
                                             e.CellBounds.Width - 5, e.CellBounds.Height + barOffset - 1 - topMargin);
                using (Brush barBrush = new SolidBrush(barColor))
                {
                    e.Graphics.FillRectangle(barBrush, barArea);

                    StringFormat labelFormat = new StringFormat();
                    labelFormat.Alignment = StringAlignment.Center;
                    labelFormat.LineAlignment = StringAlignment.Far;

                    e.Graphics.DrawString(labelValue.ToString(), e.CellStyle.Font, Brushes.Black, cellArea, labelFormat);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Skips the header row. Rows tagged neither S nor P lose their bottom border. From column
        /// 4, S cells with a value get a load bar against the P value one row below. Other cells
        /// whose Tag is a PlanItem are painted by PaintPlanCell with the BGray8 pen.
        /// </summary>
        private void OnBasicCellPainting(object sender, DataGridViewCellPaintingEventArgs e)        // 部門毎の展開中の計画文の描画
        {
            if (e.RowIndex >= 0)
            {
                int intCol = e.ColumnIndex;
                int intRow = e.RowIndex;

                AlneNix.PlanItem plan;
                if (intCol > 0 && intRow > 0)
                {
                    // The cell Tag is cast directly here, unlike OnSummaryCellPainting, which
                    // checks the type first.
                    plan = (AlneNix.PlanItem)BumoGrid[intCol, intRow].Tag;
                }
                else
                {
                    plan = null;
                }

                if ((string)BumoGrid.Rows[intRow].Tag != "S" && (string)BumoGrid.Rows[intRow].Tag != "P")
                {
                    e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
                }

                if (e.Value != null && intCol >= 4)
                {
                    if ((string)BumoGrid.Rows[intRow].Tag == "S")
                    {
                        this.DrawCostBar(BumoGrid.GetGridDbl(intCol, intRow), BumoGrid.GetGridDbl(intCol, intRow + 1), e);
                    }
                    else
                    {
                        if (plan != null)
                        {
                            this.PaintPlanCell(BumoGrid, plan, BumoGrid[intCol, intRow], AppGlobals.BGray8, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns without setting e.Handled, so default painting applies, when the plan colour
        /// equals the grid default or the cell shows excludedColorA or conflictBackColor. Otherwise
        /// it fills the top part by progress, draws a status frame, the right edge line, any
        /// selection highlight and the text. It sets cellRect, lowerRect, upperRect and
        /// highlightRect, and changes openPen's colour, all of which are shared form fields.
        /// </summary>
        private void PaintPlanCell(EnhancedGrid grid, PlanItem plan, DataGridViewCell cell, Color penColor, DataGridViewCellPaintingEventArgs e)       // 展開中の計画文の描画
        {
            if (plan.BkColor == this.BumoGrid.DefaultCellStyle.BackColor) return;
            if (TextExtensions.In(e.CellStyle.BackColor, new Color[] { this.excludedColorA, this.conflictBackColor })) return;

            this.cellRect = new System.Drawing.Rectangle(e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Width, e.CellBounds.Height);

            int doneHeight = 0;
            // The done share TJitu / KVol sets the height of the top band. For a cell 30 pixels
            // high with TJitu 2 and KVol 6, the top 10 pixels use upperFillBrush and the rest uses
            // the cell colour.
            if (plan.TJitu > 0 && plan.KVol > 0)
                doneHeight = System.Convert.ToInt32(e.CellBounds.Height * plan.TJitu / plan.KVol);

            this.lowerRect = new System.Drawing.Rectangle(e.CellBounds.Left, e.CellBounds.Top + doneHeight,
                                    e.CellBounds.Width, e.CellBounds.Height - doneHeight);
            this.upperRect = new System.Drawing.Rectangle(e.CellBounds.Left, e.CellBounds.Top,
                                        e.CellBounds.Width, doneHeight);

            // 色設定
            this.lowerFillBrush = new SolidBrush(e.CellStyle.BackColor);

            // This condition matches the cases below where framePen gets a value, so highlightRect
            // is always freshly set whenever a frame is drawn.
            if (plan.DoSeiban != 0 || grid == BumoGrid && TextExtensions.isNotNull(plan.POrder) || grid != BumoGrid && (plan.KbanNo > 0 || plan.LinkSlip != 0))
            {
                this.highlightRect = new System.Drawing.Rectangle(e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Width - 2, e.CellBounds.Height - 1);
            }

            e.Graphics.FillRectangle(this.lowerFillBrush, this.lowerRect);
            e.Graphics.FillRectangle(this.upperFillBrush, this.upperRect);

            this.openPen.Color = penColor;

            Pen framePen = null;
            // Seiban plans use the seiban pens. Otherwise a LinkSlip uses the link-slip pens. A
            // plain POrder in BumoGrid, or a KbanNo in the summary grid, uses openPen in penColor.
            // Each case picks its open or done pen by whether DDate is empty.
            if (plan.DoSeiban != 0)
            {
                if (TextExtensions.isNull(plan.DDate)) framePen = this.seibanOpenPen;
                else framePen = this.seibanDonePen;
            }
            else if (grid == BumoGrid)
            {
                if (TextExtensions.isNotNull(plan.POrder))
                {
                    if (plan.LinkSlip != 0)
                    {
                        if (TextExtensions.isNull(plan.DDate)) framePen = this.linkSlipOpenPen;
                        else framePen = this.linkSlipDonePen;
                    }
                    else
                    {
                        if (TextExtensions.isNull(plan.DDate)) framePen = this.openPen;
                        else framePen = this.donePen;
                    }
                }
            }
            else
            {
                if (plan.KbanNo > 0)
                {
                    if (plan.LinkSlip != 0)
                    {
                        if (TextExtensions.isNull(plan.DDate)) framePen = this.linkSlipOpenPen;
                        else framePen = this.linkSlipDonePen;
                    }
                    else
                    {
                        if (TextExtensions.isNull(plan.DDate)) framePen = this.openPen;
                        else framePen = this.donePen;
                    }
                }
                else
                {
                    if (plan.LinkSlip != 0)
                    {
                        if (TextExtensions.isNull(plan.DDate)) framePen = this.linkSlipOpenPen;
                        else framePen = this.linkSlipDonePen;
                    }
                }
            }

            if (framePen != null)
            {
                e.Graphics.DrawRectangle(framePen, this.highlightRect);
            }

            e.Graphics.DrawLine(this.baseLinePen, this.cellRect.Right - 1, this.cellRect.Top,
                            this.cellRect.Right - 1, this.cellRect.Bottom);

            Brush textBrush;
            if (TextExtensions.isNull(plan.DDate))
                textBrush = Brushes.Black;
            else
                textBrush = Brushes.Gray;

            // When the current cell carries this same plan, it is filled with the highlight
            // colour. If progress was drawn, only the lower part is filled. Text uses the
            // highlight colour only when TJitu is 0.
            if (TextExtensions.isNotNull(grid.CurrentCell) &&
                grid.CurrentCell.Tag is PlanItem && TextExtensions.isNotNull(grid.CurrentCell.Tag) && plan == (PlanItem)grid.CurrentCell.Tag)
            {
                if (plan.TJitu == 0) textBrush = SystemBrushes.HighlightText;
                Rectangle selectionRect = this.cellRect;
                if (doneHeight != 0) selectionRect = this.lowerRect;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, selectionRect);
            }

            Font textFont = e.CellStyle.Font;
            if (TextExtensions.isNotNull(grid.CurrentCell)
                    && grid.CurrentCell == cell)
            {
                // The bold font is created once, from the first cell font seen, and reused on
                // later calls.
                if (this.boldFont == null)
                {
                    this.boldFont = new Font(textFont, FontStyle.Bold);
                }
                textFont = this.boldFont;
            }

            e.Graphics.DrawString(e.Value.ToString(), textFont, textBrush, e.CellBounds.X, e.CellBounds.Y + 6, StringFormat.GenericDefault);

            e.Handled = true;

            // A new lowerFillBrush is made on each painting call, so it is disposed here.
            // upperFillBrush and the pens remain form fields.
            this.lowerFillBrush.Dispose();
        }

        /// <summary>
        /// Same flow as OnBasicCellPainting, but period columns start at 3 and a cell is painted as
        /// a plan only when its Tag is a PlanItem. The frame pen is BGray4 for plans with a KbanNo
        /// and BGray8 otherwise.
        /// </summary>
        private void OnSummaryCellPainting(object sender, DataGridViewCellPaintingEventArgs e)   // 工程チャートの作成
        {
            if (e.RowIndex >= 0)
            {
                int intCol = e.ColumnIndex;
                int intRow = e.RowIndex;

                PlanItem plan;
                if (intCol > 0 && intRow > 0 && VendorGrid[intCol, intRow].Tag is PlanItem)
                {
                    plan = (PlanItem)VendorGrid[intCol, intRow].Tag;
                }
                else
                {
                    plan = null;
                }

                if ((string)VendorGrid.Rows[intRow].Tag != "S" && (string)VendorGrid.Rows[intRow].Tag != "P")
                {
                    e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
                }

                if (e.Value != null && intCol >= 3)
                {      // 3は部門列の右の列から始まる
                    if ((string)VendorGrid.Rows[intRow].Tag == "S")
                    {
                        this.DrawCostBar(VendorGrid.GetGridDbl(intCol, intRow), VendorGrid.GetGridDbl(intCol, intRow + 1), e);
                    }
                    else
                    {
                        if (plan != null)
                        {
                            Color penColor;
                            if (plan.KbanNo > 0)
                            {
                                penColor = AppGlobals.BGray4;
                            }
                            else
                            {
                                penColor = AppGlobals.BGray8;
                            }
                            this.PaintPlanCell(VendorGrid, plan, VendorGrid[intCol, intRow], penColor, e);
                        }
                    }
                }
            }
        }
    }
}
