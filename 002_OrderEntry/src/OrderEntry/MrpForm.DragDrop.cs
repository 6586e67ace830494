/*
 * Maintenance commands and grid drag-and-drop for the MRP form's seik table. Menu handlers clear
 * or delete seik rows with SQL, each inside its own transaction that locks the affected codes
 * first and rolls back through RBTransErr on any exception. The mouse handlers share the Moto
 * (drag source) and Saki (drop target) move records with the drag-over and drop handlers:
 * MouseDown records the press point, MouseMove starts the drag once the pointer leaves the drag
 * box, DragOver sets the allowed effect, and DragDrop writes the change. The drop branches on the
 * source's SKUBU: 0 moves slip quantities, 13 moves a PV value within its own row, and 15 moves a
 * seiban's date through MoveSeibanQuantity.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class MrpForm : DataEntryForm
    {
        /// <summary>
        /// Zeroes unconfirmed PV quantities on SKUBU=0 rows whose BUMO differs from the head's
        /// MAINBUMO, tested with NotEqOrNull. ClearSeikNotMainBumo mode 0 keeps heads with
        /// DOFUKUSUU=0, 1 keeps DOFUKUSUU=1, 2 keeps both, and any other value adds no DOFUKUSUU
        /// filter. Returns true when the select finds rows and false when it finds none.
        /// </summary>
        public bool _ClearSeikNotMainBumo(int ClearSeikMode)
        {
            bool result;
            SeikTable seiks;
            string setClause;
            string condition = "";

            // Stays false if the select finds nothing or if an exception is thrown before the loop
            // finishes.
            result = false;

            switch (ClearSeikMode) {
                case 0:
                    condition = " and h.DOFUKUSUU=0"; break;
                case 1:
                    condition = " and h.DOFUKUSUU=1"; break;
                case 2:
                    condition = " and (h.DOFUKUSUU=0 or h.DOFUKUSUU=1)"; break;
            }

            seiks = new SeikTable();
            try {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(43755), true);
                // Locks the same codes the following select reads, so the rows cannot change
                // between reading and updating.
                SqlHelper.LockWithSQLStr("CODE in(Select s.CODE from " + AppStartup.SeikTbl + " s," + AppStartup.HeadTbl + " h where s.CODE=h.CODE and "
                    + AppStartup.LedgerDb.NotEqOrNull("s.BUMO", "h.MAINBUMO") + " and s.SKUBU=0" + condition + ")", true);
                if (seiks.GetSQL("Select s.* from " + AppStartup.SeikTbl + " s," + AppStartup.HeadTbl + " h where s.CODE=h.CODE and "
                               + AppStartup.LedgerDb.NotEqOrNull("s.BUMO", "h.MAINBUMO") + " and s.SKUBU=0" + condition)) {
                    // Progress counter sized to the row count; it shows each code as the loop
                    // reaches it.
                    AppStartup.Counter.Start("Doing...", seiks.RecordCount, "", true);
                    do {
                        AppStartup.Counter.CMsg1(seiks.Code, false);

                        // Builds a comma-separated SET list of PV columns to zero. Only PV
                        // positions after SalesConfirm that are non-zero go in. Example:
                        // SalesConfirm 2, Maxb 5, PV3=4, PV4=0, PV5=1 gives "PV3=0,PV5=0".
                        setClause = "";
                        for (int pv = 1; pv <= AppGlobals.Maxb; pv++) {
                            if (seiks.SalesConfirm < pv && seiks.GetPV(pv, false) != 0) {
                                setClause = UiMessages.BetweenAddStr(",", setClause, "PV" + pv.ToString() + "=0");
                            }
                        }

                        // Rows whose PV values are all confirmed or already zero are not updated,
                        // so their input date is left unchanged.
                        if (TextExtensions.isNotNull(setClause)) {
                            // The WHERE clause uses CODE, BUMO, NEXTBUMO and SKUBU=0, so only the
                            // row just read is updated.
                            SqlHelper.ExeSQL("update " + AppStartup.SeikTbl + " set " + setClause + SqlHelper.SetInputDate(false) + " where CODE=" + SqlHelper.MojiIns(seiks.Code) + " and BUMO=" + SqlHelper.MojiIns(seiks.Bumo) + " and NEXTBUMO=" + SqlHelper.MojiIns(seiks.NextBumo) + " and SKUBU=0");
                        }
                    } while (!(!seiks.Next()));

                    AppStartup.Counter.Stop();
                    result = true;
                }
                else {
                    result = false;
                }
                // Commits only when the loop and every update finished without throwing.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(43755));
            }
            catch (System.Exception ex) {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(43755), ex);
            }
            finally {
                // Frees the table whether the transaction committed or rolled back.
                if (seiks != null)
                    seiks.Free();
            }

            return result;
        }



        /// <summary>
        /// Runs the clear for heads with DOFUKUSUU=0.
        /// </summary>
        private void OnClearMode0Click(object sender, System.EventArgs e)
        {
            ClearSeikNotMainBumo(0);
        }


        /// <summary>
        /// Runs the clear for heads with DOFUKUSUU=1.
        /// </summary>
        private void OnClearMode1Click(object sender, System.EventArgs e)
        {
            ClearSeikNotMainBumo(1);
        }


        /// <summary>
        /// Runs the clear for heads with DOFUKUSUU of 0 or 1.
        /// </summary>
        private void OnClearMode2Click(object sender, System.EventArgs e)
        {
            ClearSeikNotMainBumo(2);
        }


        /// <summary>
        /// After the user confirms, deletes seik data for items judged orphaned by two deletes in
        /// one transaction, then redisplays with mode 0.
        /// </summary>
        private void OnDeleteOrphanSeikClick(object sender, System.EventArgs e)
        {
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(10762) + "\r\n" + MessageTranslator.TransMsg(10763), null)) {
                try {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(43756), true);
                    // Locks every seik code that has a matching item row with the same CODE and
                    // BUMO.
                    SqlHelper.LockWithSQLStr("CODE in(Select distinct CODE From " + AppStartup.SeikTbl + " s Where Exists(Select * From " + AppStartup.ItemTbl + " i Where s.CODE=i.CODE and s.BUMO=i.BUMO))", true);

                    // Builds an SQL sum over all PV columns. With Maxb 3 the loop gives
                    // "+PV1+PV2+PV3", and Substr from index 1 drops the leading plus, leaving
                    // "PV1+PV2+PV3".
                    string pvSum = "";
                    for (int pv = 1; pv <= AppGlobals.Maxb; pv++) {
                        pvSum += "+PV" + pv.ToString();
                    }

                    pvSum = TextExtensions.Substr(pvSum, 1, 99999);
                    // First delete removes all seik rows of any code that has a SKUBU=1 row whose
                    // PV columns sum to zero, for items whose NOKANRI passes NotEqOrNull against
                    // 0.
                    SqlHelper.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE in(select i.CODE from " + AppStartup.SeikTbl + " s," + AppStartup.ItemTbl + " i where " + AppStartup.LedgerDb.NotEqOrNull("i.NOKANRI", "0") + "  and s.CODE=i.CODE and SKUBU=1 and " + pvSum + "=0)");
                    // Second delete removes seik rows for codes in the item table that pass the
                    // same NOKANRI test but have no SKUBU=1 seik row joined to an item.
                    SqlHelper.ExeSQL("delete from " + AppStartup.SeikTbl + " where " + SqlHelper.NotInOrNull("CODE", "(select i.CODE from " + AppStartup.SeikTbl + " s," + AppStartup.ItemTbl + " i where s.CODE=i.CODE and SKUBU=1)") + " and CODE in(select CODE from " + AppStartup.ItemTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "0") + ")");
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(43756));
                    // Runs only after a successful commit; a rollback skips the redisplay.
                    Redisplay(0);
                }
                catch (System.Exception ex) {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(43756), ex);
                }
            }
        }


        /// <summary>
        /// For each CODE/BUMO pair whose head has DOFUKUSUU 4 or 5, asks whether to delete the
        /// pair's seik rows when it has no SKUBU=6 row. Yes deletes, Abort ends the walk, and any
        /// other answer moves to the next pair.
        /// </summary>
        private void OnDeleteDuplicateSeikClick(object sender, System.EventArgs e)
        {
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(20989) + "\r\n" + MessageTranslator.TransMsg(10527) + "\r\n" + MessageTranslator.TransMsg(10528), null)) {
                SeikTable seiks = new SeikTable();
                string code;
                string bumo;
                string condition = "";

                // Group by gives one record per CODE/BUMO pair, so each pair is asked about once.
                if (seiks.GetSQL("select s.CODE,s.BUMO from " + AppStartup.SeikTbl + " s," + AppStartup.HeadTbl + " h where h.CODE=s.CODE and DOFUKUSUU in (4,5)" + condition + " Group by s.CODE,s.BUMO")) {
                    do {
                        code = seiks.Code;
                        bumo = seiks.Bumo;
                        // Pairs that already have a SKUBU=6 row are skipped without asking.
                        if (SqlHelper.GetInt("select Count(CODE) from " + AppStartup.SeikTbl + " where CODE=" + SqlHelper.MojiIns(code) + " and BUMO=" + SqlHelper.MojiIns(bumo) + " and SKUBU=6") == 0) {
                            DialogButton answer = UiMessages.MsgDlg3(MessageTranslator.TransMsg(1612) + SqlHelper.MojiInsS(code) + MessageTranslator.TransMsg(145) + SqlHelper.MojiInsS(bumo) + MessageTranslator.TransMsg(10529) + "\r\n" + MessageTranslator.TransMsg(10530), null, false);
                            if (answer == DialogButton.Abort) {
                                break;
                            }
                            if (answer == DialogButton.Yes) {
                                try {
                                    // Each deletion uses its own transaction locked on that code,
                                    // so a failure rolls back only that pair and the loop
                                    // continues.
                                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(43757), true);
                                    SqlHelper.LockWithCode(code, true);
                                    // Deletes every seik row of the pair, whatever its SKUBU or
                                    // NEXTBUMO.
                                    SqlHelper.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE=" + SqlHelper.MojiIns(code) + " and BUMO=" + SqlHelper.MojiIns(bumo) + "");
                                    SqlHelper.EndTrans(MessageTranslator.TransMsg(43757));
                                }
                                catch (System.Exception ex) {
                                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(43757), ex);
                                }
                            }
                        }
                    } while (seiks.Next());
                }
            }
            // Redisplays even when the user declines the first prompt.
            Redisplay(0);
        }


        /// <summary>
        /// After confirmation, deletes every SKUBU=6 seik row in one transaction. The redisplay
        /// runs after a commit and after a rollback.
        /// </summary>
        private void OnDeleteSkubu6Click(object sender, System.EventArgs e)
        {
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(2219), null)) {
                try {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(30965), true);
                    SqlHelper.LockWithSQLStr("CODE in(Select CODE From " + AppStartup.SeikTbl + " Where SKUBU=6)", true);
                    SqlHelper.ExeSQL("delete From " + AppStartup.SeikTbl + " where SKUBU=6");
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(30965));
                }
                catch (System.Exception ex) {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(30965), ex);
                }
                Redisplay(0);
            }
        }


        /// <summary>
        /// After confirmation, deletes SKUBU=1 seik rows whose head has DOSEIBAN 2 or 4, then
        /// redisplays with mode 1 on success.
        /// </summary>
        private void OnDeleteSeibanRowsClick(object sender, System.EventArgs e)
        {
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(11963), null)) {
                try {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(30966), true);
                    SqlHelper.LockWithSQLStr("CODE in(Select s.CODE From " + AppStartup.SeikTbl + " s left join " + AppStartup.HeadTbl + " h on s.CODE=h.CODE Where SKUBU=1 and h.DOSEIBAN in(2,4) )", true);
                    // The correlated subquery matches each seik row to its own head's CODE, so
                    // only rows whose head has DOSEIBAN 2 or 4 qualify.
                    SqlHelper.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE=(select CODE from " + AppStartup.HeadTbl + " h where h.CODE=" + AppStartup.SeikTbl + ".CODE and h.DOSEIBAN in(2,4) ) and SKUBU=1");
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(30966));
                    Redisplay(1);
                }
                catch (System.Exception ex) {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(30966), ex);
                }
            }
        }


        /// <summary>
        /// Decides whether the editor opened for the current main-grid cell is read-only, from the
        /// row's SKUBU segment and system settings. Other grids and newly added rows are left as
        /// they are.
        /// </summary>
        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            int segment;
            int level;
            string text;

            if ((sender != MainDh.Grid) || MainDh.Database.DbState == System.Data.DataRowState.Added) {
                return;
            }
            // Edits to the SKUBU column itself are not restricted here.
            if (MainDh.Grid.Columns[MainDh.Grid.CurrentCell.ColumnIndex].DataPropertyName is "SKUBU") {
                return;
            }

            segment = UiMessages.ConvI(((EnhancedGrid)sender).CurrentRow.Cells["SKUBU"].Value);
            // Fixed columns up to GetSeikFixGridCol are always locked, and so are segments 1, 2,
            // 4, 6, 8 and 9. Segments 3 and 5 lock only under NotWriteNouki, and segment 15 only
            // under NotWriteSeib. && binds tighter than ||, so each setting applies only to its
            // own segments.
            if (MainDh.Grid.CurrentCell.ColumnIndex <= GetSeikFixGridCol() || TextExtensions.In(segment, new int[] {1, 2, 4, 6, 8, 9}) || TextExtensions.In(segment, new int[] {3, 5}) && SystemSettings.NotWriteNouki || segment == 15 && SystemSettings.NotWriteSeib) {
                if (e.Control is TextBoxBase) {
                    ((TextBoxBase)e.Control).ReadOnly = true;
                }
            }
            else if (segment == 0) {
                // Segment 0 rows can be blocked by three checks in turn, and the last two also
                // show a message and stop.
                if (e.Control is TextBoxBase) {
                    text = ((EnhancedGrid)sender).CurrentRow.Cells["CODE"].Value.ToString();
                    if (SystemSettings.NotWriteKobuhin) {
                        level = MainData.GetInt("FIXLEVEL", MainDh.Grid.CurrentRow.Index);
                        // With NotWriteKobuhin set, a row is editable only when its FIXLEVEL is
                        // from 1 up to the configured FixLevel. A level of 0 or above the limit
                        // locks it.
                        if (level > SystemSettings.FixLevel || level == 0) {
                            ((TextBoxBase)e.Control).ReadOnly = true;
                        }
                    }
                    if (TextExtensions.In(MainData.GetInt("DOSEIBAN", MainDh.Grid.CurrentRow.Index), AppGlobals.bs_SeibanSet)) {
                        ((TextBoxBase)e.Control).ReadOnly = true;
                        UiMessages.MsgS(MessageTranslator.TransMsg(33521), null, null);
                        return;
                    }
                    // Pending plan changes lock the cell so unsaved plan edits are not mixed with
                    // grid edits.
                    if (PlanItem.Plans.Changed) {
                        ((TextBoxBase)e.Control).ReadOnly = true;
                        UiMessages.MsgS(MessageTranslator.TransMsg(38133), null, null);
                        return;
                    }
                }
            }
            else if (segment == 13) {
                // For segment 13, only PV columns are checked; other columns keep their editor as
                // it is.
                text = MainDh.Grid.Columns[MainDh.Grid.CurrentCell.ColumnIndex].DataPropertyName;
                if (text.StartsWith("PV")) {
                    // The seiban message shows here, but the check below still runs.
                    if (TextExtensions.In(MainData.GetInt("DOSEIBAN", MainDh.Grid.CurrentRow.Index), AppGlobals.bs_SeibanSet)) {
                        ((TextBoxBase)e.Control).ReadOnly = true;
                        UiMessages.MsgS(MessageTranslator.TransMsg(33521), null, null);
                    }
                    int pvPos;
                    // The number after "PV" is the period position. Positions up to the confirmed
                    // position from the seik record and KoteiM are locked. Example: with kaku 5,
                    // PV4 is read-only and PV6 stays editable.
                    if (int.TryParse(text.Replace("PV", ""), out pvPos)) {
                        TSeikRc seikRc;
                        seikRc = default(TSeikRc);
                        SqlHelper.GetSeikRc(MainData.Code, MainData.Bumo, MainData.NextBumo, 0, ref seikRc, true, true);
                        level = seikRc.SelectKaku(SqlHelper.GetKoteiM(MainData.Code, MainData.Bumo));
                        if (pvPos <= level && e.Control is TextBoxBase) {
                            ((TextBoxBase)e.Control).ReadOnly = true;
                        }
                    }
                }
            }
            else if (segment == 15) {
                // Segment 15 rows lock when DOSEIBAN is 0 or 1, with a different message for each
                // value.
                if (MainData.GetInt("DOSEIBAN", MainDh.Grid.CurrentRow.Index) == 0) {
                    ((TextBoxBase)e.Control).ReadOnly = true;
                    UiMessages.MsgS(MessageTranslator.TransMsg(45859), null, null);
                }
                else if (MainData.GetInt("DOSEIBAN", MainDh.Grid.CurrentRow.Index) == 1) {
                    ((TextBoxBase)e.Control).ReadOnly = true;
                    UiMessages.MsgS(MessageTranslator.TransMsg(45860), null, null);
                }
            }
        }


        /// <summary>
        /// Records the press point for a possible drag when a left or right press lands on a cell
        /// and dragging is not blocked.
        /// </summary>
        private void OnGridMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button is MouseButtons.Left || e.Button is MouseButtons.Right) {
                if (!dragBlocked) {
                    grid.Cell = grid.GetCellFromMose(e.X, e.Y);
                    if (grid.Cell != null) {
                        Moto.X = e.X;
                        Moto.Y = e.Y;
                    }
                }
            }
            // Clears Moto.Cell on every press, so a drag source is set only in OnGridMouseMove.
            Moto.Cell = null;
        }


        /// <summary>
        /// Starts a drag once a held left or right button moves outside the system drag box around
        /// the press point, and only from an eligible PV cell.
        /// </summary>
        private void OnGridMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Drawing.Rectangle dragBox;

            if (e.Button is MouseButtons.Left || e.Button is MouseButtons.Right) {
                if (Moto.Cell == null && !dragBlocked) {
                    // The box is centred on the press point. With a 4×4 drag size it covers X-2 to
                    // X+2 and Y-2 to Y+2, so small jitters start no drag.
                    dragBox = new System.Drawing.Rectangle(Moto.X - SystemInformation.DragSize.Width / 2, Moto.Y - SystemInformation.DragSize.Height / 2, SystemInformation.DragSize.Width, SystemInformation.DragSize.Height);
                    if (!dragBox.Contains(e.X, e.Y)) {
                        grid.Cell = grid.GetCellFromMose(Moto.X, Moto.Y);
                        if (grid.Cell != null) {
                            int segment = grid.GetGridInt("SKUBU", grid.Cell.RowIndex);
                            // Only segments 0, 13 and 15 can be dragged.
                            if (TextExtensions.In(segment, new int[] {0, 13, 15})) {
                                if (SystemSettings.NotWriteKobuhin && segment is 0) {
                                    int fixLevel = MainDh.Database.GetInt("FIXLEVEL");
                                    // Segment 0 under NotWriteKobuhin needs a FIXLEVEL from 1 up
                                    // to a non-zero configured FixLevel, matching the edit lock in
                                    // OnEditingControlShowing.
                                    if (fixLevel == 0 || SystemSettings.FixLevel == 0 || fixLevel > SystemSettings.FixLevel) {
                                        return;
                                    }
                                }
                                string prefix = TextExtensions.Substr(grid.Columns[grid.Cell.ColumnIndex].DataPropertyName, 0, 2);
                                Moto.Cell = grid.Cell;
                                // A right-button drag moves the SKaku boundary of the row rather
                                // than a quantity.
                                Moto.isMigi = e.Button is MouseButtons.Right;
                                if (prefix is "PV") {
                                    // A left drag needs a non-zero value. A right drag may also
                                    // start from a zero cell when its position is at or before
                                    // SKaku.
                                    if (UiMessages.ConvD(grid.Cell.Value) != 0 || Moto.isMigi && Moto.PvPos <= Moto.SKaku) {
                                        grid.DoDragDrop(Moto, DragDropEffects.All);
                                        return;
                                    }
                                }
                                // No drag started, so the source is cleared again.
                                Moto.Cell = null;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sets the drag effect as the pointer moves. The target must be a PV cell of the same code
        /// and segment as the source, in segment 0, 13 or 15.
        /// </summary>
        private void OnGridDragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            System.Drawing.Point point;

            if (Moto.Cell != null && !dragBlocked) {
                point = new System.Drawing.Point();
                point.X = e.X;
                point.Y = e.Y;
                // DragEventArgs gives screen coordinates, so they are converted to grid client
                // coordinates before the hit test.
                point = grid.PointToClient(point);
                Saki.Cell = grid.GetCellFromMose(point.X, point.Y);
                if (Saki.Cell != null) {
                    if (TextExtensions.Substr(grid.Columns[Saki.Cell.ColumnIndex].DataPropertyName, 0, 2) == "PV" && Saki.Code == Moto.Code && TextExtensions.In(Saki.SKubu, new int[] {0, 13, 15}) && Moto.SKubu == Saki.SKubu) {
                        if (Moto.isMigi) {
                            // A right drag stays on the source row and must start at or before
                            // SKaku.
                            if (Moto.PvPos <= Moto.SKaku && Moto.Cell.RowIndex == Saki.Cell.RowIndex) {
                                // Moving the boundary later is always allowed; moving it earlier
                                // needs CanShiftKaku. SKaku is updated live and the row's
                                // calculated fields are recomputed so the grid shows the new
                                // boundary during the drag.
                                if (Moto.SKaku < Saki.PvPos || CanShiftKaku(MainDh.Grid, Moto.Code, Moto.Bumo, Moto.NextBumo, Saki.PvPos, Moto.SKaku)) {
                                    e.Effect = DragDropEffects.Move;
                                    Moto.SKaku = Saki.PvPos;
                                    On_CalcFields(grid, Moto.Cell.RowIndex, Moto.Cell.RowIndex + 1, grid.OwnerDh.Database);
                                }
                                else {
                                    e.Effect = DragDropEffects.None;
                                }
                            }
                            else {
                                e.Effect = DragDropEffects.None;
                            }
                        }
                        else {
                            e.Effect = DragDropEffects.Move;
                            // For segment 13 targets, positions up to the confirmed position read
                            // from the seik record are refused. Example: kaku 3 refuses PV1 to
                            // PV3.
                            if (Saki.SKubu == 13) {
                                TSeikRc seikRc;
                                seikRc = default(TSeikRc);
                                if (SqlHelper.GetSeikRc(Saki.Code, Saki.Bumo, Saki.NextBumo, 0, ref seikRc, true, true)) {
                                    int kaku = seikRc.SelectKaku(SqlHelper.GetKoteiM(Saki.Code, Saki.Bumo));
                                    if (Saki.PvPos <= kaku) {
                                        e.Effect = DragDropEffects.None;
                                    }
                                }
                            }
                        }
                    }
                    else {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else {
                    e.Effect = DragDropEffects.None;
                }
            }
            else {
                e.Effect = DragDropEffects.None;
            }
        }


        /// <summary>
        /// Applies the drop inside one transaction, choosing the write by the source segment.
        /// Checks that return before BeginTrans leave no transaction open.
        /// </summary>
        private void OnGridDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TMove)) && !dragBlocked) {
                try {
                    if (ReadOnlyState) {
                        UiMessages.MsgS(MessageTranslator.TransMsg(38133), null, null);
                        return;
                    }

                    if (TextExtensions.isNull(Saki) || TextExtensions.isNull(Saki.Cell)) {
                        return;
                    }
                    // Repeats the code and segment checks from drag-over, because the drop can
                    // arrive without them having been applied.
                    if (TextExtensions.Substr(grid.Columns[Saki.Cell.ColumnIndex].DataPropertyName, 0, 2) == "PV" && Moto.Cell != null) {
                        if (Saki.Code != Moto.Code || TextExtensions.NotIn(Saki.SKubu, new int[] {0, 13, 15})) {
                            return;
                        }
                    }

                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(30891), true);
                    // Source and target must differ. Column and row are kept so the target cell
                    // can be made current again after the grid is refreshed.
                    if (Moto.Cell != null && Saki.Cell != null && !Moto.Cell.Equals(Saki.Cell) && Moto.SKubu is 0) {
                        int col = Saki.Cell.ColumnIndex;
                        int row = Saki.Cell.RowIndex;
                        if (!Moto.isMigi) {
                            // The slip processor is created once and then reused by later drops.
                            if (mainState is null) {
                                mainState = new AlneNix.SlipProcessor(SystemSettings);
                            }
                            SlipTable slips = new SlipTable();
                            SeikTable seiks = new SeikTable();
                            TransferSlipQuantity(slips, seiks, ref Moto, ref Saki);
                            // With SetSeisan on, every other item in the same set group is moved
                            // the same way. A set partner shares the head's OYAK and a non-null
                            // SETGRP but differs in CODE, BUMO or NEXTBUMO.
                            if (AppStartup.Opt.SetSeisan) {
                                ItemTable items = new ItemTable();
                                if (items.GetSQL("Select i2.CODE,i2.BUMO,i2.NEXTBUMO from " + AppStartup.ItemTbl + " i1," + AppStartup.HeadTbl + " h1," + AppStartup.ItemTbl + " i2," + AppStartup.HeadTbl + " h2 \r\n where i1.CODE=" + SqlHelper.MojiIns(Moto.Code) + " and i1.CODE=h1.CODE and (" + AppStartup.LedgerDb.NotEqOrNull("i1.CODE", "i2.CODE") + " or " + AppStartup.LedgerDb.NotEqOrNull("i1.BUMO", "i2.BUMO") + " or " + AppStartup.LedgerDb.NotEqOrNull("i1.NEXTBUMO", "i2.NEXTBUMO") + ") and i2.CODE=h2.CODE and h1.OYAK=h2.OYAK and i1.SETGRP=i2.SETGRP and " + SqlHelper.IsNotNull("i1.SETGRP", false))) {
                                    TMove setMoto = default(TMove);
                                    TMove setSaki = default(TMove);
                                    do {
                                        string nextBumo = items.NextBumo;
                                        // An empty NEXTBUMO is replaced by NotNextBumo so the grid
                                        // lookup and SQL match how those rows are stored.
                                        if (TextExtensions.isNull(nextBumo)) {
                                            nextBumo = AppGlobals.NotNextBumo;
                                        }
                                        // A partner shown in the grid is moved through its grid
                                        // row, using the same source and target columns as the
                                        // dragged cell.
                                        if (MainDh.Grid.Locate(items.Code, 0, items.Bumo, nextBumo)) {
                                            setMoto.Cell = MainDh.Grid[Moto.Cell.ColumnIndex, MainDh.Grid.CurrentRow.Index];
                                            setSaki.Cell = MainDh.Grid[Saki.Cell.ColumnIndex, MainDh.Grid.CurrentRow.Index];
                                            TransferSlipQuantity(slips, seiks, ref setMoto, ref setSaki);
                                        }
                                        else {
                                            // A partner not in the grid has its KBAN=0 slips on
                                            // the source date moved to the target's BUMO, NEXTBUMO
                                            // and date through MentSlip. The untouched copy is
                                            // passed as the original record.
                                            if (slips.GetSQL("select * from " + AppStartup.SlipTbl + " where CODE=" + SqlHelper.MojiIns(items.Code) + " and NDATE=" + SqlHelper.MojiIns(UiMessages.GetDate(Moto.PvPos)) + " and BUMO=" + SqlHelper.MojiIns(items.Bumo) + " and NEXTBUMO=" + SqlHelper.MojiIns(nextBumo) + " and KBAN=0")) {
                                                do {
                                                    sliderRight = slips.All;
                                                    sliderLeft = slips.All;
                                                    sliderLeft.Bumo = Saki.Bumo;
                                                    sliderLeft.NextBumo = Saki.NextBumo;
                                                    sliderLeft.NDate = UiMessages.GetDate(Saki.PvPos);
                                                    mainState.MentSlip(null, null, sliderRight, ref sliderLeft, ref itemMemory, TMentHost.Yes, true, false, false, false, true, false, false, false, true, true, null, false, false);
                                                    slips.Put(sliderLeft);
                                                    slips.Post(true, false, true);
                                                } while (slips.Next());
                                            }
                                            else {
                                                // A partner without such slips has its SKUBU=0 seik
                                                // value moved directly. Column index minus
                                                // GetSeikFixGridCol gives the PV position, and the
                                                // source is zeroed after the target is set.
                                                if (seiks.GetSQLw("select CODE,BUMO,NEXTBUMO,SKUBU,PV" + Moto.PvPos.ToString() + ",PV" + Saki.PvPos.ToString() + " from " + AppStartup.SeikTbl + " where CODE=" + SqlHelper.MojiIns(items.Code) + " and BUMO=" + SqlHelper.MojiIns(items.Bumo) + " and NEXTBUMO=" + SqlHelper.MojiIns(nextBumo) + " and SKUBU=0")) {
                                                    SqlHelper.LockWithCode(items.Code, true);
                                                    seiks.SetPV(Saki.Cell.ColumnIndex - GetSeikFixGridCol(), seiks.GetPV(Moto.Cell.ColumnIndex - GetSeikFixGridCol(), false));
                                                    seiks.SetPV(Moto.Cell.ColumnIndex - GetSeikFixGridCol(), 0);
                                                    seiks.Post(true, false, true);
                                                }
                                                else {
                                                    // No slips and no seik row for the partner only
                                                    // shows a message; the transaction still continues.
                                                    UiMessages.MsgS(MessageTranslator.TransMsg(38606), null, null);
                                                }
                                            }
                                        }
                                    } while (items.Next());
                                }
                            }
                        }
                        else {
                            // A right-drop commits the SKaku move under the same rule as
                            // drag-over: later always, earlier only if CanShiftKaku allows it.
                            if (Moto.PvPos <= Moto.SKaku && Moto.Cell.RowIndex == Saki.Cell.RowIndex) {
                                if (Moto.SKaku < Saki.PvPos || CanShiftKaku(MainDh.Grid, Moto.Code, Moto.Bumo, Moto.NextBumo, Saki.PvPos, Moto.SKaku)) {
                                    Moto.SKaku = Saki.PvPos;
                                }
                            }
                        }
                        // Accepting changes and clearing both cells before recalculating keeps a
                        // later drag from reusing this drop's source.
                        MainData.AcceptChanges();
                        Moto.Cell = null;
                        Saki.Cell = null;
                        MainDh.CallCalcFields(false);
                        grid.CurrentCell = grid[col, row];
                    }
                    else if (Moto.Cell != null && Saki.Cell != null && !Moto.Cell.Equals(Saki.Cell) && Moto.SKubu is 13) {
                        SeikTable seiks = new SeikTable();
                        // Segment 13 adds the source PV to the target PV in the same row and
                        // zeroes the source. Example: PV3=5 and PV5=2 become PV3=0 and PV5=7.
                        if (seiks.GetSQLw("select CODE,BUMO,NEXTBUMO,SKUBU,PV" + Moto.PvPos.ToString() + ",PV" + Saki.PvPos.ToString() + ",INPUTDATE,INPUTUSER from " + AppStartup.SeikTbl + " where CODE=" + SqlHelper.MojiIns(Moto.Code) + " and BUMO=" + SqlHelper.MojiIns(Moto.Bumo) + " and NEXTBUMO=" + SqlHelper.MojiIns(Moto.NextBumo) + " and SKUBU=13")) {
                            SqlHelper.LockWithCode(MainData.Code, true);
                            seiks.SetPV(Saki.PvPos, seiks.GetPV(Saki.PvPos, false) + seiks.GetPV(Moto.PvPos, false));
                            seiks.SetPV(Moto.PvPos, 0);
                            seiks.Post(true, false, true);
                            MainDh.GetSiboriData(true);
                        }
                    }
                    else if (Moto.Cell != null && Saki.Cell != null && !Moto.Cell.Equals(Saki.Cell) && Moto.SKubu == 15) {
                        SeibanTable seibans = new SeibanTable();
                        // Segment 15 looks up the seiban rows for the source code, BUMO and date,
                        // and moves the date through MoveSeibanQuantity.
                        if (seibans.GetSQL("select * from " + AppStartup.SeibTbl + " where CODE=" + SqlHelper.MojiIns(Moto.Code) + " and BUMO=" + SqlHelper.MojiIns(Moto.Bumo) + " and NDATE=" + SqlHelper.MojiIns(Moto.NDate))) {
                            MoveSeibanQuantity(seibans, ref Moto, ref Saki);
                            MainDh.GetData();
                        }
                    }
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(30891));
                }
                catch (System.Exception ex) {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(30891), ex);
                }
            }
        }


        /// <summary>
        /// Moves a single seiban record to the target's date and shifts its key volume between the
        /// two grid columns. More than one matching record is passed to Err.Exit with an error
        /// message.
        /// </summary>
        private void MoveSeibanQuantity(SeibanTable seibans, ref TMove from, ref TMove to)
        {
            if (seibans.RecordCount > 1) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(45778) + "\r\n" + MessageTranslator.TransMsg(45779));
            }

            // The two copies give MentSeibAllSeib the record before and after the date change.
            TSeibRc oldRc = seibans.All;
            TSeibRc newRc = seibans.All;
            newRc.NDate = to.NDate;

            // The allocation manager is created once and reused.
            if (eventCache is null) {
                eventCache = new AllocationManager(SystemSettings);
            }
            // The key volume and new date are passed to SeibanKVolNDateChk before the seiban lock
            // is taken.
            SeibanKVolNDateChk(seibans, seibans.KeyVolume, to.NDate);
            try {
                SqlHelper.LockWithSeibAll(seibans.Seiban, seibans.BEda, true);
                // isLoading stays set during the writes and grid updates, and the finally block
                // clears it even when one throws.
                isLoading = true;
                // HLevel 0 or 6 only changes the date on the record. Other levels go through
                // MentSeibAllSeib before the new record is written.
                if (TextExtensions.In(seibans.HLevel, new int[] {0, 6})) {
                    seibans.NDate = to.NDate;
                    seibans.Post(true, false, true);
                }
                else {
                    string message = "";
                    eventCache.MentSeibAllSeib(seibans, oldRc, newRc, ref message, false);
                    seibans.Put(newRc);
                    seibans.Post(true, false, true);
                }
                // Example: KeyVolume 10 with source 30 and target 5 leaves source 20 and target
                // 15, then the source row is refreshed.
                MainDh.Grid.SetGrid(from.Cell.ColumnIndex, MainDh.Grid.GetGridDcm(from.Cell.ColumnIndex) - seibans.KeyVolume);
                MainDh.Grid.SetGrid(to.Cell.ColumnIndex, MainDh.Grid.GetGridDcm(to.Cell.ColumnIndex) + seibans.KeyVolume);
                MainDh.DataKoushin(from.Cell.RowIndex);
            }
            finally {
                isLoading = false;
            }
        }
    }
}
