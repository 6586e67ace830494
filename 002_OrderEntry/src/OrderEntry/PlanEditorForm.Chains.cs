/*
 * Shows and erases chain lines between linked plan items on the two plan grids, BumoGrid and
 * VendorGrid, and applies the amount, date and split actions entered in the action panel. A click
 * on a cell tagged with a PlanItem draws lines to that item's predecessors (red) and successors
 * (blue) and keeps it in pendingPlan. The next click elsewhere invalidates that item's cells, or
 * refreshes the whole grid, which removes the lines. ApplyAmountChange checks the entry against
 * the plan and its slip row, then branches on actionMode inside database transactions;
 * ApplyPlanVolume and the UpdateChildVolumes methods redraw changed plan rows. OnWriteClick saves
 * all changes, then reloads and redraws everything.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;
using System.Linq;

namespace OrderEntry {
    public partial class PlanEditorForm : BaseDockForm2 {
        /// <summary>
        /// Reads activeGrid before reassigning it to the sender at the end, so the checks below use
        /// the grid that was active before this click. A click on a tagged data cell draws that
        /// plan's chains; any other click erases the previous plan's chains.
        /// </summary>
        private void OnGridMouseDown3(object sender, MouseEventArgs e) {
            if (DPnlCale.Visible) { DPnlCale.Switch(-1); }

            // Only a data row (RowIndex 0 or more) whose current cell has both a value and a Tag
            // counts as a plan click; a header click or an empty cell takes the erase branch.
            if (activeGrid.Cell != null && activeGrid.Cell.Value != null && activeGrid.Cell.Tag != null && activeGrid.Cell.RowIndex >= 0) {
                if (activeGrid.Cell.Tag is PlanItem clickedPlan) {
                    DrawChain(clickedPlan, activeGrid);
                    // Kept so the next click outside a plan cell knows which cells to invalidate
                    // to erase this chain.
                    pendingPlan = clickedPlan;
                }
            } else {
                // Without auto refresh the whole grid is repainted. With it, only the cells of
                // pendingPlan's day span are invalidated, and only when time spreading is on and
                // the plan spans at least one day.
                if (!autoRefreshButton.Checked) { //No General
                    activeGrid.Refresh();
                } else if (allowTimeSpread && AlneNix.TextExtensions.isNotNull(pendingPlan) && pendingPlan.VMKouki > 0) { //再表示
                    DataGridViewCell cell = GetCell(activeGrid, pendingPlan);
                    int column = -1;
                    if (activeGrid == BumoGrid) {
                        column = pendingPlan.ColB;
                    } else {
                        column = pendingPlan.ColV;
                    }

                    // Skips the repaint when the plan's column lies past the grid's last column or
                    // its cell has no valid row.
                    if (column < activeGrid.ColumnCount && cell.RowIndex >= 0) {
                        int days = pendingPlan.VMKouki;
                        int counted = 1;
                        int offset = 1;
                        int startColumn = column;
                        // Steps back one column and one PVPos position together, counting only
                        // positions where GetCDays is nonzero. Example: VMKouki 2 with GetCDays
                        // zero at PVPos-2: offset 1 counts, offset 2 is skipped, offset 3 counts,
                        // so columns column-1 and column-3 are invalidated.
                        while (counted <= days) {
                            if (Dialogs.GetCDays(pendingPlan.CaleN, pendingPlan.PVPos - offset) != 0) {
                                // Columns left of the first date column are not invalidated, but
                                // their days are still counted, so the loop still ends.
                                if ((activeGrid == VendorGrid && startColumn - offset >= VendorStartColumn) || (activeGrid == BumoGrid && startColumn - offset >= BumoStartColumn)) {
                                    DataGridViewCell dayCell = activeGrid[startColumn - offset, cell.RowIndex];
                                    activeGrid.InvalidateCell(dayCell);
                                }
                                counted += 1;
                            }
                            offset += 1;
                        }
                    }
                }
                // Cleared whether or not any cells were invalidated, so an erase happens only once
                // per drawn chain.
                pendingPlan = null;
            }
            if (sender == BumoGrid) { activeGrid = BumoGrid; } else { activeGrid = VendorGrid; }
            // Resets the grid's Cell so a later click is not taken as a click on this cell.
            activeGrid.Cell = null;

            HideOverlay();
        }
        /// <summary>
        /// Any grid refresh hides the overlay as well.
        /// </summary>
        private void OnGridRefresh(object sender, EventArgs e) {
            HideOverlay();
        }

        /// <summary>
        /// Returns how many positions back from PVPos-1 it takes to pass VMKouki positions with
        /// nonzero GetCDays, and 0 when VMKouki is 0 or less. Example: VMKouki 2 with GetCDays zero
        /// only at PVPos-2 gives offsets 0 (counted), 1 (skipped), 2 (counted), so it returns 3.
        /// This is the same span that the erase loops invalidate.
        /// </summary>
        private int CountVisibleDays(PlanItem plan) {
            int offset = 0;
            if (plan.VMKouki > 0) {
                int counted = 0;
                while (counted < plan.VMKouki) {
                    if (Dialogs.GetCDays(plan.CaleN, plan.PVPos - offset - 1) != 0) {
                        counted = counted + 1;
                    }
                    offset += 1;
                }
            }
            return offset;
        }

        /// <summary>
        /// DrawChainの本体。
        /// 書き込みのコマンドのＸが0以下になる場合は線を引かない。
        /// </summary>
        /// <param name="mae">previous plan</param>
        /// <param name="ato">next plan</param>
        public void DrawChainHontai(EnhancedGrid dg, PlanItem mae, PlanItem ato, int futosa, bool forward) {
            // Both plans' PVPos must lie in 1..Maxb; outside that range nothing is drawn and the
            // recursion stops on this branch.
            if (mae.PVPos < 1 || AlneNix.AppGlobals.Maxb < mae.PVPos || ato.PVPos < 1 || AlneNix.AppGlobals.Maxb < ato.PVPos) { return; }

            DataGridViewCell bc_1;
            DataGridViewCell bc_2;
            // The Bumo grid uses each plan's bCell and the other grid uses vCell; a plan with no
            // cell on this grid ends this branch.
            if (dg == Current.BumoGrid) {
                bc_1 = mae.bCell;
                bc_2 = ato.bCell;
            } else {
                bc_1 = mae.vCell;
                bc_2 = ato.vCell;
            }

            if (bc_1 == null || bc_2 == null) {
                return;
            }

            // Draws straight onto the control surface, so the lines last only until those cells
            // repaint. This is why invalidating or refreshing cells erases a chain.
            Graphics graphics = dg.CreateGraphics();
            Rectangle startRect = dg.GetCellDisplayRectangle(bc_1.ColumnIndex, bc_1.RowIndex, true);

            // The line ends where ato's day span begins: its cell column minus
            // CountVisibleDays(ato). If that falls left of the first date column, it is clamped to
            // that column.
            int targetColumn = bc_2.ColumnIndex - CountVisibleDays(ato);

            if ((dg == Current.BumoGrid && targetColumn < BumoStartColumn) || (dg == Current.VendorGrid && targetColumn < VendorStartColumn)) {
                targetColumn = (dg == Current.BumoGrid) ? BumoStartColumn : VendorStartColumn;
            }

            // The display rectangle of ato's own cell is read as well; it is the end point of the
            // horizontal tail drawn below.
            Rectangle targetRect = dg.GetCellDisplayRectangle(targetColumn, bc_2.RowIndex, true);
            Rectangle endRect = dg.GetCellDisplayRectangle(bc_2.ColumnIndex, bc_2.RowIndex, true);

            // A cell that is not displayed gives an empty rectangle with Left 0, so a link is
            // drawn only when both ends are scrolled into view.
            if (startRect.Left > 0 && targetRect.Left > 0) {
                int x1, y1, x2;
                // When the target is to the right, the line runs from the start cell's right edge
                // to the target's left edge; otherwise it runs from centre to centre.
                if (startRect.Left < targetRect.Left) {
                    x1 = startRect.Right - 4;
                    x2 = targetRect.Left + 2;
                } else {
                    x1 = startRect.Left + (startRect.Width / 2);
                    x2 = targetRect.Left + (targetRect.Width / 2);
                }

                int y2;
                // When the rows differ, the line leaves the start cell's top or bottom edge and
                // enters the target's facing edge, 3 pixels inside; within the same row it runs at
                // mid height.
                if (startRect.Top > targetRect.Top) { //下から上
                    y1 = startRect.Top + 3;
                    y2 = targetRect.Bottom - 3;
                } else if (startRect.Top < targetRect.Top) { //上から下
                    y1 = startRect.Bottom - 3;
                    y2 = targetRect.Top + 3;
                } else { //同じ行
                    y1 = startRect.Top + (startRect.Height / 2);
                    y2 = targetRect.Top + (targetRect.Height / 2);
                }

                Color lineColor;

                // Red marks links walked toward predecessors (forward) and blue marks links walked
                // toward successors.
                if (forward) {
                    lineColor = Color.Red;
                } else {
                    lineColor = Color.Blue;
                }

                using (Pen pen = new Pen(lineColor, (float)futosa)) {
                    graphics.DrawLine(pen, x1, y1, x2, y2);
                    // When ato spans days, a horizontal tail runs along the target row from the
                    // span start to ato's own cell. It is skipped when x2 already sits on that
                    // point or ato's cell is not displayed.
                    if (x2 != endRect.Left + 2 && endRect.Left != 0) {
                        graphics.DrawLine(pen, x2, y2, endRect.Left + 2, y2);
                    }
                }
            }

            // Released before recursing, so each level holds no Graphics while deeper levels draw.
            graphics.Dispose();

            // Forward recursion climbs through mae's predecessors; backward recursion descends
            // through ato's successors. Each call repeats this until a plan's list is empty.
            if (forward) {
                foreach (PlanItem previous in mae.MaePlanList) {
                    DrawChainHontai(dg, previous, mae, futosa, forward);
                }
            } else {
                foreach (PlanItem next in ato.AtoPlanList) {
                    DrawChainHontai(dg, ato, next, futosa, forward);
                }
            }

        }

        /// <summary>
        /// 矢印を引く。
        /// </summary>
        public void DrawChain(PlanItem pln, EnhancedGrid dg, int LineWidth = 0) {
            // A width of 0 means the configured Gantt line width.
            if (LineWidth == 0) { LineWidth = AppConfig.LineWidthOfGnt; }

            // The erase step comes first: the previous chain's cells are repainted the same way as
            // in the mouse-down handler before the new chain is drawn.
            if (!autoRefreshButton.Checked) { //No General
                dg.Refresh();
            } else { //GENERAL
                DataGridViewCell cell;

                if (allowTimeSpread && AlneNix.TextExtensions.isNotNull(pendingPlan) && pendingPlan.VMKouki > 0) { //再表示
                    cell = GetCell(dg, pendingPlan);
                    dg.InvalidateCell(cell);

                    int column = -1;
                    if (dg == BumoGrid) {
                        column = pendingPlan.ColB;
                    } else {
                        column = pendingPlan.ColV;
                    }

                    // Returning here also skips the drawing loops at the end, so no chain is drawn
                    // for pln on this call.
                    if (column >= dg.ColumnCount || cell.RowIndex < 0) { return; }

                    int days = pendingPlan.VMKouki;
                    int counted = 1;
                    int offset = 1;
                    int startColumn = column;
                    while (counted <= days) {
                        if (Dialogs.GetCDays(pendingPlan.CaleN, pendingPlan.PVPos - offset) != 0) {
                            if ((dg == VendorGrid && startColumn - offset >= VendorStartColumn) || (dg == BumoGrid && startColumn - offset >= BumoStartColumn)) {
                                DataGridViewCell dayCell = dg[startColumn - offset, cell.RowIndex];
                                dg.InvalidateCell(dayCell);
                            }
                            counted += 1;
                        }
                        offset += 1;
                    }
                }

                // The clicked plan's own cell and its day span are invalidated next, so earlier
                // lines on them are cleared.
                cell = GetCell(dg, pln);
                dg.InvalidateCell(cell);

                //再表示                
                if (allowTimeSpread && pln.VMKouki > 0) {
                    int column = -1;
                    if (dg == BumoGrid) {
                        column = pln.ColB;
                    } else {
                        column = pln.ColV;
                    }

                    if (column >= dg.ColumnCount || cell.RowIndex < 0) { return; }

                    int days = pln.VMKouki;
                    int counted = 1;
                    int offset = 1;
                    int startColumn = column;
                    while (counted <= days) {
                        if (Dialogs.GetCDays(pln.CaleN, pln.PVPos - offset) != 0) {
                            if ((dg == VendorGrid && startColumn - offset >= VendorStartColumn) || (dg == BumoGrid && startColumn - offset >= BumoStartColumn)) {
                                DataGridViewCell dayCell = dg[startColumn - offset, cell.RowIndex];
                                dg.InvalidateCell(dayCell);
                            }
                            counted += 1;
                        }
                        offset += 1;
                    }
                }
            }

            // Each direct link is drawn from both ends: predecessors recurse forward in red and
            // successors recurse backward in blue.
            foreach (PlanItem previous in pln.MaePlanList) {
                DrawChainHontai(dg, previous, pln, LineWidth, true);
            }

            foreach (PlanItem next in pln.AtoPlanList) {
                DrawChainHontai(dg, pln, next, LineWidth, false);
            }

        }

        /// <summary>
        /// 全ての矢印を引く
        /// </summary>
        public void DrawChainAll(EnhancedGrid dg) {
            // Walks every loaded plan but draws only its predecessor links. Every link is some
            // plan's predecessor link, and each call also recurses further back, so shared
            // ancestors are drawn more than once.
            foreach (KeyValuePair<string, PlanItem> entry in PlanItem.Plans.CNList) {
                PlanItem plan = entry.Value;

                foreach (PlanItem previous in plan.MaePlanList) {
                    DrawChainHontai(dg, previous, plan, AppConfig.LineWidthOfGnt, true);
                }
            }
        }

        /// <summary>
        /// Saves all plan edits after a check and a confirmation dialog. ErrF.BeginF and EndF
        /// bracket the whole save, and the finally block restores the cursor and stops the counter
        /// on every path.
        /// </summary>
        private void OnWriteClick(object sender, EventArgs e) {
            if (DPnlCale.Visible) { DPnlCale.Switch(-1); }

            if (!CheckExistPBumoData()) { return; }

            if (Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(30720))) {
                try {
                    SharedState.ErrF.BeginF();

                    // Only a successful UpdateAll clears the in-memory plans and reloads and
                    // redraws both grids; PlanChanged and the button colour are reset either way
                    // unless an exception is thrown.
                    if (UpdateAll()) {
                        AlneNix.AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(47014));
                        FormEnvironment.MouseHG(this);
                        PlanItem.DeleteAllPlan(false);
                        LoadAllRows(); //Read
                        RefreshGrids(false, false);
                    }
                    PlanChanged = false;
                    BtnWrite.ForeColor = SystemColors.ControlText;
                } catch (Exception ex) {
                    AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30721), ex);
                } finally {
                    FormEnvironment.MouseDef(this);
                    AlneNix.AppStartup.Counter.Stop();
                    SharedState.ErrF.EndF();
                }
            }
        }

        /// <summary>
        /// 分割確定
        /// </summary>
        private void ApplyAmountChange(object sender, EventArgs e) {
            // Does nothing when the amount box is empty. Otherwise it runs the checks in order,
            // and any failure shows a message and returns with the panel still open. It then
            // branches on actionMode: -1, 1, 2 or 3.
            try {
                if (!AlneNix.TextExtensions.isNull(amountBox.Text)) {
                    decimal amount = Dialogs.ConvD(amountBox.Text);
                    PlanItem plan = (PlanItem)actionPanel.Tag;

                    // A split (mode 2) is refused when KVol does not exceed TJitu.
                    if (actionMode == 2 && plan.KVol <= plan.TJitu) {
                        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(47033));
                        return;
                    }
                    // A split of a plan with a JCode and KbanNo 0 is also refused when rows with
                    // KBAN above 0 for the same POrder and PBranch already have a positive JITU
                    // total.
                    if (actionMode == 2 &&
                    AlneNix.TextExtensions.isNotNull(plan.JCode) && plan.KbanNo == 0 &&
                    Database.GetDcm("select sum(JITU) from " + AlneNix.AppStartup.SActTbl + " where " + Database.MakePOrderEStr(plan.POrder, plan.PBranch) + " and KBAN>0") > 0) {
                        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(54735) + "\r\n" +
                        "    " + AlneNix.MessageTranslator.TransMsg(3226) + "=" + plan.POrder + ", " + AlneNix.MessageTranslator.TransMsg(12881) + "=" + plan.PBranch.ToString() + ", " +
                        AlneNix.MessageTranslator.TransMsg(31799) + "=" + plan.KbanNo.ToString() + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + plan.Code);
                        return;
                    }

                    // Every mode requires a positive parsed amount.
                    if (amount <= 0) {
                        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(30722));
                        return;
                    }

                    // A split cannot take more than the plan's current KVol.
                    if (actionMode == 2 && plan.KVol < amount) {
                        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(47015));
                        return;
                    }

                    // For a plan with a KbanNo in modes -1, 1 and 2, a dialog is shown, and a true
                    // result from MsgDlg abandons the change.
                    if (plan.KbanNo > 0 && AlneNix.TextExtensions.In(actionMode, new int[] { -1, 1, 2 })) { //注文指図注意
                        if (Dialogs.MsgDlg(AlneNix.MessageTranslator.TransMsg(39456) + "\r\n" +
                            AlneNix.MessageTranslator.TransMsg(39457) + "\r\n" +
                            AlneNix.MessageTranslator.TransMsg(39458))) { return; }
                    }

                    // Re-reads the plan's slip row. If its KeyVolume no longer equals KVolOrg,
                    // which ApplyPlanVolume sets, the change is refused.
                    SlipTable currentSlip = new SlipTable();
                    if (currentSlip.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(plan.POrder, plan.PBranch, plan.KbanNo), false, null)) {
                        if (currentSlip.KeyVolume != plan.KVolOrg) {
                            Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(47054) + "\r\n" +
                            AlneNix.MessageTranslator.TransMsg(3226) + "=" + plan.POrder + "  " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + plan.PBranch.ToString() + "  " +
                            AlneNix.MessageTranslator.TransMsg(31799) + "=" + plan.KbanNo.ToString() + "  " + AlneNix.MessageTranslator.TransMsg(47055) + "=" + plan.KVolOrg.ToString() + "  " +
                            AlneNix.MessageTranslator.TransMsg(47056) + "=" + currentSlip.KeyVolume.ToString() + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(47032));
                            return;
                        }
                        // For DoSeiban values in fbs_SeibanSet, the slip's HVolume must equal
                        // SeihinHVol when hvol is 0, or hvol when hvol is positive.
                        if (AlneNix.TextExtensions.In(plan.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet)) {
                            if (plan.hvol == 0 && currentSlip.HVolume != plan.SeihinHVol) {
                                Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(47057) + "\r\n" +
                                AlneNix.MessageTranslator.TransMsg(3226) + "=" + plan.POrder + "  " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + plan.PBranch.ToString() + "  " +
                                AlneNix.MessageTranslator.TransMsg(31799) + "=" + plan.KbanNo.ToString() + "  " + AlneNix.MessageTranslator.TransMsg(47058) + "=" + plan.SeihinHVol.ToString() + "  " +
                                AlneNix.MessageTranslator.TransMsg(47059) + "=" + currentSlip.HVolume.ToString() + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(47032));
                                return;
                            }
                            if (plan.hvol > 0 && currentSlip.HVolume != plan.hvol) {
                                Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(47057) + "\r\n" +
                                AlneNix.MessageTranslator.TransMsg(3226) + "=" + plan.POrder + "  " + AlneNix.MessageTranslator.TransMsg(2278) + "=" + plan.PBranch.ToString() + "  " +
                                AlneNix.MessageTranslator.TransMsg(31799) + "=" + plan.KbanNo.ToString() + "  " + AlneNix.MessageTranslator.TransMsg(47058) + "=" + plan.hvol.ToString() + "  " +
                                AlneNix.MessageTranslator.TransMsg(47059) + "=" + currentSlip.HVolume.ToString() + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(47032));
                                return;
                            }
                        }
                    }

                    // Fresh table and processor objects are handed to plan.Update for this action
                    // only. pendingSlip is cleared so ApplyPlanVolume can refill it for this
                    // action only.
                    SlipTable slip = new SlipTable();
                    ProjectTable project = new ProjectTable();
                    HikiTable hiki = new HikiTable();
                    AlneNix.SlipProcessor processor = new AlneNix.SlipProcessor(AlneNix.AppStartup.Network);
                    AllocationManager allocator = new AllocationManager(AlneNix.AppStartup.Network);
                    pendingSlip.Clear();

                    bool changed = false;
                    // Mode -1 writes the plan and then changes its volume. ApplyPlanVolume opens
                    // and closes its own transaction inside this one.
                    if (actionMode == -1) {
                        try {
                            Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(46513), true);

                            plan.Update(slip, project, hiki, processor, allocator, ref changed);
                            ApplyPlanVolume(plan, amount, false); //yPW計画変更                        
                            Database.EndTrans(AlneNix.MessageTranslator.TransMsg(46513));
                        } catch (Exception ex) {
                            Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(46513), ex);
                        }
                    } else if (actionMode == 1) { //開始日変更
                        //yPWは開始日を変更出来ない
                        if (AlneNix.TextExtensions.In(plan.Who, AlneNix.WhoType.PV)) {
                            Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(36210));
                            return;
                        }

                        try {
                            Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(46514), true);

                            plan.Update(slip, project, hiki, processor, allocator, ref changed);
                            CreateLinkedSlip(plan, amount, 0, true, false); //稼動日変更
                            Database.EndTrans(AlneNix.MessageTranslator.TransMsg(46514));
                        } catch (Exception ex) {
                            Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(46514), ex);
                        }
                    } else if (actionMode == 2) { //通常分割
                        // Saved so the row can be restored and redrawn with its old volumes if the
                        // split fails.
                        decimal savedKVol = plan.KVol;
                        decimal savedHVol = plan.hvol;
                        try {
                            Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(46515), true);

                            // What remains after the recorded amount and the split must not be
                            // negative. Example: KVol 100, Large of TJitu and TJituM 30, amount 80
                            // gives -10, so the split is refused, the message shows 70, and the
                            // transaction is rolled back.
                            if (plan.KVol - Dialogs.Large(plan.TJitu, plan.TJituM) - amount < 0) {
                                Dialogs.MsgS(string.Format(AlneNix.MessageTranslator.TransMsg(47034) + "\r\n" +
                                AlneNix.MessageTranslator.TransMsg(47035) + Dialogs.Large(plan.TJitu, plan.TJituM).ToString(), (object)(plan.KVol - Dialogs.Large(plan.TJitu, plan.TJituM))));
                                ((AlneNix.SqlBuilder)Database).RBTrans(AlneNix.MessageTranslator.TransMsg(46515));
                                return;
                            }

                            Database.LockWithPOrderAll(plan.POrder, plan.PBranch, true); //おそらく数量が大きいと中断時間が長すぎると思われるので、WithApproveをやめ行外の行のみのロックとした。

                            plan.Update(slip, project, hiki, processor, allocator, ref changed);
                            // The original plan keeps KVol minus amount, and only if that succeeds
                            // is a linked slip created for the split-off amount.
                            if (ApplyPlanVolume(plan, plan.KVol - amount, true)) {
                                CreateLinkedSlip(plan, amount, plan.hvol - Dialogs.Small(plan.hvol, plan.KVol), true, true);
                            }
                            Database.EndTrans(AlneNix.MessageTranslator.TransMsg(46515));
                        } catch (Exception ex) {
                            // On failure the row is cleared and reinserted with the saved KVol and
                            // hvol, so the grid matches the rolled-back data.
                            Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(46515), ex);
                            ClearCell(CurrentGrid, plan, true);
                            plan.KVol = savedKVol;
                            plan.hvol = savedHVol;
                            InsertPlanRow(CurrentGrid, plan, true, true, -1);
                        }
                    } else if (actionMode == 3) { //部材入力日変更
                        // Mode 3 reads the box as a date; SKAKU is updated only when IsDate
                        // accepts the text.
                        if (Dialogs.IsDate(amountBox.Text, false, true)) {
                            amountBox.Text = Dialogs.SetDateFormat(amountBox.Text); //Format from YYMD to YYYYMD
                            bool found;
                            Database.ExeSQLNoCheck("update " + AlneNix.AppStartup.SeikTbl + " set SKAKU = " + Dialogs.CaleFind(amountBox.Text, plan.CaleN, out found).ToString() + " where SKUBU=0 and CODE=" + Database.QuoteValue(plan.Code) + " and BUMO = " + Database.QuoteValue(plan.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(plan.NextBumo));
                        }
                    } else {
                        // Any other mode shows a message and returns, leaving the panel open.
                        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(30724) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30725));
                        return;
                    }
                    // Reached after any handled mode, including one whose transaction failed and
                    // was rolled back.
                    actionPanel.Switch();
                }
            } catch (Exception ex) {
                // Any exception from the checks or branches is reported here, and the panel stays
                // open.
                AlneNix.AppStartup.Err.InCatch(ex, false, false);
            }
        }

        private void OnAmountKeyDown(object sender, KeyEventArgs e) {
            // Pressing Enter in the amount box applies the change, as the apply button does.
            if (e.KeyCode == Keys.Return) { ApplyAmountChange(sender, e); }
        }

        /// <summary>
        /// 同じ指図・手配コードの前工程チップの数量を、伝票の数量に合わせる。
        /// </summary>
        private void UpdateChildVolumes(PlanItem parentPlan, string jCode) {
            // Only predecessors with the same POrder, PBranch and JCode and a KbanNo above 0 are
            // checked. When the slip row's KVOL differs from the child's KVol, the row is redrawn
            // with the new value and the same check recurses into that child's predecessors. A
            // missing slip row leaves the child unchanged.
            decimal? volume = null;

            foreach (PlanItem childPlan in parentPlan.MaePlanList) {
                if (parentPlan.POrder == childPlan.POrder && parentPlan.PBranch == childPlan.PBranch && jCode == childPlan.JCode && childPlan.KbanNo > 0) {
                    volume = Database.GetDcmEx("select KVOL from " + AlneNix.AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(childPlan.POrder, childPlan.PBranch, childPlan.KbanNo) + " and JCODE=" + Database.QuoteValue(jCode));

                    if (volume.HasValue) {
                        if (volume.Value != childPlan.KVol) {
                            ClearCell(CurrentGrid, childPlan, true);
                            childPlan.KVol = (decimal)volume.Value;
                            InsertPlanRow(CurrentGrid, childPlan, true, true, -1);

                            UpdateChildVolumes(childPlan, jCode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 引数は製品のチップ
        /// 上の階層のkvolを変更した場合に、下の階層のKvolを変更する処理。
        /// </summary>
        private void UpdateChildVolumesNoCode(PlanItem parentPlan) {
            decimal? volume = null;

            foreach (PlanItem childPlan in parentPlan.MaePlanList) {
                // The lookup key is built from parentPlan with KbanNo 0, so every child in this
                // loop is compared with the same slip value. Recursion happens only for children
                // whose KVol changed.
                volume = Database.GetDcmEx("select KVOL from " + AlneNix.AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(parentPlan.POrder, parentPlan.PBranch, 0));

                if (volume.HasValue) {
                    if (volume.Value != childPlan.KVol) {
                        ClearCell(CurrentGrid, childPlan, true);
                        childPlan.KVol = (decimal)volume.Value;
                        InsertPlanRow(CurrentGrid, childPlan, true, true, -1);
                        UpdateChildVolumesNoCode(childPlan);
                    }
                }
            }
        }

        /// <summary>
        /// 再引当処理を含む数量変更処理
        /// </summary>
        private bool ApplyPlanVolume(PlanItem plan, decimal volume, bool isSplit = false) {
            // The new volume may not fall below the Large of TJitu and TJituM.
            if (volume < Dialogs.Large(plan.TJitu, plan.TJituM)) {
                Dialogs.MsgS(Dialogs.Large(plan.TJitu, plan.TJituM).ToString() + AlneNix.MessageTranslator.TransMsg(30726));
                return false;
            }
            // With && binding tighter than ||, a plain change is refused when the volume is
            // unchanged, and a split is refused when the remaining volume is 0 or less.
            if (!isSplit && volume == plan.KVol || isSplit && volume <= 0) { //同数変更は除外。0以下は除外。
                Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(30727));
                return false;
            }

            // A split of a plan whose DoSeiban is in bs_SeibanSet is refused if any predecessor's
            // code has SEIBHKU 1 in the head table.
            if (isSplit && AlneNix.TextExtensions.In(plan.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet)) { //選択予定チップ
                foreach (PlanItem childPlan in plan.MaePlanList) {
                    if (Database.GetInt("select SEIBHKU from " + AlneNix.AppStartup.HeadTbl + " where CODE=" + Database.QuoteValue(childPlan.Code)) == 1) {
                        Dialogs.MsgS(AlneNix.MessageTranslator.TransMsg(36038) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36039));
                        return false;
                    }
                }
            }

            try {
                Database.BeginTrans(AlneNix.MessageTranslator.TransMsg(35887), true);

                if (!isSplit) {
                    Database.LockWithPOrderAll(plan.POrder, plan.PBranch, true); //50801は上で行ロックしているので、他の工程のロックのみとする。
                }

                SlipTable slip = new SlipTable();
                TSlipRc oldRecord, newRecord;
                // The old record reflects the slip as stored; the new record becomes the target
                // state once KVol is replaced.
                plan.GetSlipRc(slip, out oldRecord, out newRecord); //ここは、親と兄弟を取る取らないは関係ないので、第４引数は指定しない。

                newRecord.KVol = volume; //kvol調整済み

                slip.KeyVolume = newRecord.KVol;

                // Created on first use and reused on later calls.
                if (ProjOnlyWriter == null) {
                    ProjOnlyWriter = new AlneNix.SlipProcessor(AppConfig);
                }

                //前工程計算
                ProjOnlyWriter.MaeCheckForMentSlip(slip, null, oldRecord, ref newRecord, ref itemMemory, false, false);

                //取り消し(掃除機)
                if (!isSplit && AlneNix.TextExtensions.isNotNull(slip.BDate)) {
                    // Only a plain volume change of a slip with a BDate runs this step; splits
                    // skip it.
                    Database.MentChakushuZaik(slip, oldRecord, false);
                }

                //手配単位数量変更の場合
                if (isSplit && plan.KbanNo == 0 && AlneNix.TextExtensions.isNotNull(plan.JCode)) {
                    // For a split of a plan with a JCode and KbanNo 0, pendingSlip is filled with
                    // that order's rows that have KBAN above 0, highest KBAN first.
                    pendingSlip.GetSQLw("select * from " + AlneNix.AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(plan.POrder, plan.PBranch) + " and KBAN>0 order by KBAN desc");
                }

                // Clearing the old cells before changing the volumes and reinserting the row lets
                // the grid redraw the plan at its new size. The same pattern is used wherever a
                // plan row changes.
                ClearCell(CurrentGrid, plan, true);
                plan.hvol = newRecord.HVol;
                plan.KVol = volume;
                plan.KVolOrg = volume;
                InsertPlanRow(CurrentGrid, plan, true, true, -1);

                //前工程分
                ProjOnlyWriter.MentSlip(slip, null, oldRecord, ref newRecord, ref itemMemory, AlneNix.TMentHost.Yes, true, false, false, false, true, false, true, false, true, true, null, false, false);
                // Saves the slip after MentSlip has processed the predecessor records.
                slip.Update(false, "", false, true);

                // Brings predecessors that share the JCode into line with their stored slip
                // volumes.
                if (plan.KbanNo == 0 && AlneNix.TextExtensions.isNotNull(plan.JCode)) {
                    UpdateChildVolumes(plan, plan.JCode); //DD分担納入で指図数量が数量より大きくなる不具合の修正
                }

                //生産数量が変わるので、生産組立の本固定受注には、単体代理品がぶら下がっている可能性があり、それを再引当する必要がある。
                //どこにあっても再引当されるが、拠点間引き取りをやっていると分かり易いが、単体品は反映されず、再引当しないと結果が違って見える。
                if (AlneNix.TextExtensions.In(plan.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet) && AlneNix.TextExtensions.isNotNull(plan.Seiban)) {
                    TSlipRc nextOldRecord;
                    TSlipRc nextNewRecord;
                    // Needs at least one successor in AtoPlanList; with none, the exception below
                    // rolls back the whole change.
                    plan.AtoPlanList[0].GetSlipRc(slip, out nextOldRecord, out nextNewRecord);
                    if (seibanSlipper == null) {
                        seibanSlipper = new AllocationManager(AppConfig);
                    }

                    String message = "";

                    seibanSlipper.MentSeibAllPOrder(oldRecord, newRecord, null, ref message, false, true, false, isSplit, true, false);
                }

                Database.EndTrans(AlneNix.MessageTranslator.TransMsg(35887));
            } catch (Exception ex) {
                // Rolls back and returns false, so a split caller skips creating the linked slip.
                Database.RBTransErr(AlneNix.MessageTranslator.TransMsg(35887), ex);
                return false;
            }

            // Returns true only after the transaction has been committed.
            return true;
        }
    }
}
