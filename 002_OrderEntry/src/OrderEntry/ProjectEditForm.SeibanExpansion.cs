/*
 * Runs the SEIBAN expansion batches over the project table and the tools around them, then reports
 * counts and refreshes the grid. The three Run handlers share one shape. Each takes the option
 * check and sets the NowSeiban flag, then clears pendingItems, the projCalculator lists and the
 * six global ProjTorikomi counters, and works under the progress counter. In finally each releases
 * the option, clears the flag and calls ShowSummary only once the user has confirmed.
 * ProcessProjects snapshots the global counters before each SEIBAN/BEDA pair and restores them
 * when that pair fails, so rolled-back work drops out of the totals. A separate path builds parts
 * records by recursing depth first down a project's NEXTEDA chain in one transaction, counting
 * inserts in insertedCount.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        /// <summary>
        /// Full run for the SEIBAN and BEDA typed on the form: pending-count check, confirmation,
        /// validation, per-pair allocation, expansion of the pending items, then a grid refresh. An
        /// empty SEIBAN widens ProcessProjects to every matching pair.
        /// </summary>
        private void RunForSeiban(object sender, EventArgs e)
        {
            // Set true only after the user confirms, so an early return or cancel still runs
            // finally but shows no summary.
            bool ClockON = false;
            try
            {
                // Returning here still enters finally, which frees the option and clears
                // NowSeiban.
                if (!LicenseManager.ClientManager.CheckSeibanTenkai())
                {
                    return;
                }
                LicenseManager.ClientManager.NowSeiban = true;
                int pendingCount;
                // The out count is read again below to add lines to the "nothing changed" message
                // when such rows exist.
                if (!ConfirmPendingCount(out pendingCount, EditSeiban._StrVal, EditBEda._StrVal))
                {
                    return;
                }
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(42902), null))
                {
                    return;
                }
                // Everything from here on is per-run state. It is reset before any work so that
                // counts and lists from an earlier run cannot leak into this summary.
                ClockON = true;
                affectedCount = 0;
                rollbackOccurred = false;
                pendingItems.Clear();
                projCalculator.MentRcList.Clear();
                ResetCounts();
                projCalculator.MentRcJogaiList.Clear();
                projCalculator.MentRcListMaxHVol.Clear();
                projCalculator.MentRcSyorizumiList.Clear();
                // StartAbs and Start are both called on the shared counter with the same caption;
                // StopAbs in finally closes it.
                AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(42903), ProgressCounterForm.DefMax, "", true, false);
                AppStartup.Counter.Start(MessageTranslator.TransMsg(42903), ProgressCounterForm.DefMax, "", true);
                ValidateBeforePlan(EditSeiban._StrVal, EditBEda._StrVal);
                // The bool result is not read here. Failed pairs show up through rollbackOccurred
                // and through their removal from pendingItems.
                ProcessProjects(EditSeiban._StrVal, EditBEda._StrVal);
                // Items sharing Seiban and Eda build the same key, so only the first of them is
                // expanded. For example, two items for pair "A100"/2 give key "A1002" and one
                // MentProjBySlip call.
                List<string> processed = new List<string>();
                foreach (ProjectEditForm.PendingItem item in pendingItems)
                {
                    string key = item.Seiban + item.Eda.ToString();
                    if (!processed.Contains(key))
                    {
                        processed.Add(key);
                        projCalculator.MentProjBySlip(item.Seiban, item.Eda, 1, item.Ban, true, projCalculator.MentRcList, default(decimal), default(decimal), projCalculator.MentRcJogaiList, projCalculator.MentRcListMaxHVol);
                    }
                }
                // pendingCount > 0 means rows with PSTATUS 9 or 92 were in scope, and two extra
                // lines are appended to the message.
                if (affectedCount == 0)
                {
                    string text2 = "";
                    if (pendingCount > 0)
                    {
                        text2 = "\r\n" + MessageTranslator.TransMsg(34917) + "\r\n" + MessageTranslator.TransMsg(34918);
                    }
                    UiMessages.MsgS(MessageTranslator.TransMsg(34127) + text2, null, null);
                }
                CloseDPnl();
            }
            catch (Exception ex)
            {
                // Errors are shown and swallowed, so finally and the refresh below still run.
                AppStartup.Err.Show("", ex, 0);
            }
            finally
            {
                // The option is released whenever a check time is recorded, including after an
                // early return above.
                if (LicenseManager.ClientManager.ClLastCheckDT != null)
                {
                    LicenseManager.ClientManager.FreeOption(AlneNix.OptCd.Seiban, LicenseManager.ClientManager.ClLastCheckDT.Value);
                }
                LicenseManager.ClientManager.NowSeiban = false;
                AppStartup.Counter.StopAbs();
                if (ClockON)
                {
                    ShowSummary(EditSeiban._StrVal, EditBEda._StrVal);
                }
            }
            // The grid is refreshed when rows changed or when a pair was rolled back and its
            // statuses negated. If a SEIBAN is entered, the grid is filtered to it, and also to
            // BEDA when one is given. Otherwise the full list is redisplayed, or BtnAll is clicked
            // when it is not already checked.
            if (affectedCount != 0 || rollbackOccurred)
            {
                int? num = null;
                if (TextExtensions.isNotNull(EditBEda._StrVal))
                {
                    num = new int?(UiMessages.ConvI(EditBEda._StrVal));
                }
                if (TextExtensions.isNotNull(EditSeiban._StrVal))
                {
                    MainDh.GetSiboriDataByLinkSQL(SqlHelper.MakeSeibEStr(EditSeiban._StrVal, num, ""));
                    return;
                }
                if (MainDh.BtnAll.Checked)
                {
                    Redisplay(0);
                    return;
                }
                ClickInvoker.Click(this.MainDh.BtnAll, true);
            }
        }

        /// <summary>
        /// Recalculation over the form's SEIBAN/BEDA scope. It runs ProcessProjects without the
        /// pending-count confirmation or ValidateBeforePlan. It has no catch, so an exception
        /// leaves through finally to the caller, and the grid is redisplayed only on success.
        /// </summary>
        private void RunRecalcAll(object sender, EventArgs e)
        {
            bool ClockON = false;
            try
            {
                if (!LicenseManager.ClientManager.CheckSeibanTenkai())
                {
                    return;
                }
                LicenseManager.ClientManager.NowSeiban = true;
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(42904), null))
                {
                    return;
                }
                // Once confirmed, the summary is shown in finally even if processing throws.
                ClockON = true;
                affectedCount = 0;
                pendingItems.Clear();
                projCalculator.MentRcList.Clear();
                ResetCounts();
                projCalculator.MentRcJogaiList.Clear();
                projCalculator.MentRcListMaxHVol.Clear();
                projCalculator.MentRcSyorizumiList.Clear();
                AppStartup.Counter.StartAbs(this.recalcLabel.Text, ProgressCounterForm.DefMax, "", true, false);
                AppStartup.Counter.Start(this.recalcLabel.Text, ProgressCounterForm.DefMax, "", true);
                ProcessProjects(EditSeiban._StrVal, EditBEda._StrVal);
                // Same dedup as in RunForSeiban: one MentProjBySlip call for each distinct Seiban
                // + Eda key.
                List<string> processed = new List<string>();
                foreach (ProjectEditForm.PendingItem item in pendingItems)
                {
                    string key = item.Seiban + item.Eda.ToString();
                    if (!processed.Contains(key))
                    {
                        processed.Add(key);
                        projCalculator.MentProjBySlip(item.Seiban, item.Eda, 1, item.Ban, true, projCalculator.MentRcList, default(decimal), default(decimal), projCalculator.MentRcJogaiList, projCalculator.MentRcListMaxHVol);
                    }
                }
                CloseDPnl();
                if (affectedCount == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34127), null, null);
                }
                Redisplay(0);
            }
            finally
            {
                if (LicenseManager.ClientManager.ClLastCheckDT != null)
                {
                    LicenseManager.ClientManager.FreeOption(AlneNix.OptCd.Seiban, LicenseManager.ClientManager.ClLastCheckDT.Value);
                }
                LicenseManager.ClientManager.NowSeiban = false;
                AppStartup.Counter.StopAbs();
                if (ClockON)
                {
                    ShowSummary(EditSeiban._StrVal, EditBEda._StrVal);
                }
            }
        }

        /// <summary>
        /// Reset run: resets state and calls ValidateBeforePlan, then expands pendingItems without
        /// calling ProcessProjects, so no per-pair allocation transactions are opened here. As in
        /// RunRecalcAll, exceptions are not caught.
        /// </summary>
        private void RunResetAll(object sender, EventArgs e)
        {
            bool ClockON = false;
            try
            {
                if (!LicenseManager.ClientManager.CheckSeibanTenkai())
                {
                    return;
                }
                LicenseManager.ClientManager.NowSeiban = true;
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(42905), null))
                {
                    return;
                }
                ClockON = true;
                affectedCount = 0;
                pendingItems.Clear();
                projCalculator.MentRcList.Clear();
                ResetCounts();
                projCalculator.MentRcJogaiList.Clear();
                projCalculator.MentRcListMaxHVol.Clear();
                projCalculator.MentRcSyorizumiList.Clear();
                AppStartup.Counter.StartAbs(this.resetLabel.Text, ProgressCounterForm.DefMax, "", true, false);
                AppStartup.Counter.Start(this.resetLabel.Text, ProgressCounterForm.DefMax, "", true);
                ValidateBeforePlan(EditSeiban._StrVal, EditBEda._StrVal);
                // Expands each distinct Seiban + Eda key found in pendingItems after
                // ValidateBeforePlan.
                List<string> processed = new List<string>();
                foreach (ProjectEditForm.PendingItem item in pendingItems)
                {
                    string key = item.Seiban + item.Eda.ToString();
                    if (!processed.Contains(key))
                    {
                        processed.Add(key);
                        projCalculator.MentProjBySlip(item.Seiban, item.Eda, 1, item.Ban, true, projCalculator.MentRcList, default(decimal), default(decimal), projCalculator.MentRcJogaiList, projCalculator.MentRcListMaxHVol);
                    }
                }
                CloseDPnl();
                if (affectedCount == 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34127), null, null);
                }
                Redisplay(0);
            }
            finally
            {
                if (LicenseManager.ClientManager.ClLastCheckDT != null)
                {
                    LicenseManager.ClientManager.FreeOption(AlneNix.OptCd.Seiban, LicenseManager.ClientManager.ClLastCheckDT.Value);
                }
                LicenseManager.ClientManager.NowSeiban = false;
                AppStartup.Counter.StopAbs();
                if (ClockON)
                {
                    ShowSummary(EditSeiban._StrVal, EditBEda._StrVal);
                }
            }
        }

        private void OnUnusedEvent(object sender, EventArgs e)
        {
        }

        private void OnUnusedEventTwo(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Index 1 shows one message; any other index, including -1 for no selection, shows the
        /// other.
        /// </summary>
        private void OnModeChanged(object sender, EventArgs e)
        {
            if (this.modeComboBox.SelectedIndex == 1)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(33817), null, null);
                return;
            }
            UiMessages.MsgS(MessageTranslator.TransMsg(33818), null, null);
        }

        /// <summary>
        /// Expands a single SEIBAN entered by the user, defaulting to MainData.Seiban, against
        /// MainData.BEda. Cancel or an empty entry returns before any list is touched.
        /// </summary>
        private void OnSeibanQueryClick(object sender, EventArgs e)
        {
            string text = MainData.Seiban;
            if (!UiMessages.InputQuery(MessageTranslator.TransMsg(30885), MessageTranslator.TransMsg(18714), ref text, null, true))
            {
                return;
            }
            if (TextExtensions.isNull(text))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(18714), null, null);
                return;
            }
            try
            {
                // Err.Begin is paired with Err.End only on success. An exception goes to Err.Show,
                // and finally always stops the counter and shows the end message.
                Err.Begin(MessageTranslator.TransMsg(30885));
                AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(30885), ProgressCounterForm.DefMax, "", true, false);
                projCalculator.MentRcList.Clear();
                // A single root entry (JEDA 1) for the entered order number is placed in the list before
                // expansion. Unlike the batch runs, no exclusion or max-volume lists are passed.
                AllocationManager.TMentRc item = default(AllocationManager.TMentRc);
                item.Seiban = text;
                item.BEda = MainData.BEda;
                item.JEda = 1;
                projCalculator.MentRcList.Add(item);
                projCalculator.MentProjBySlip(text, MainData.BEda, 1, 999, true, projCalculator.MentRcList, default(decimal), default(decimal), null, null);
                Err.End(MessageTranslator.TransMsg(30885));
            }
            catch (Exception ex)
            {
                Err.Show(MessageTranslator.TransMsg(30885), ex, 0);
            }
            finally
            {
                AppStartup.Counter.StopAbs();
                UiMessages.MsgEnd(AppGlobals.EndMsg, null, null);
            }
        }

        /// <summary>
        /// Opens the allocation tree form filtered to the current SEIBAN and BEDA; nothing happens
        /// when MainData.Seiban is empty.
        /// </summary>
        private void OpenSeibanView(object sender, EventArgs e)
        {
            if (TextExtensions.isNotNull(MainData.Seiban))
            {
                ClickInvoker.FormShow(AllocationTreeForm.FormType, null, "", AppStartup.FileLib.fcPSeib, MainForm2.Instance);
                AllocationTreeForm.Instance.MainDh.GetSiboriData(SqlHelper.SetKakko(" f.SEIBAN=" + SqlHelper.MojiIns(MainData.Seiban) + " and f.BEDA=" + MainData.BEda.ToString()), "", true, null);
                // TabMain is selected before TabSub, so TabSub is the tab left selected.
                AllocationTreeForm.Instance.TabCntMain.SelectedTab = AllocationTreeForm.Instance.TabMain;
                AllocationTreeForm.Instance.TabCntMain.SelectedTab = AllocationTreeForm.Instance.TabSub;
            }
        }

        /// <summary>
        /// Allocates either the single pair given by seiban and beda, or every distinct pair from
        /// the project table whose PSTATUS is in statusFilter with RBAN=0. Every pair is restricted
        /// to that SEIBAN when only seiban is given. Each pair runs in its own transaction, so one
        /// failure does not undo earlier pairs. Returns false only when AllocateFromSeiban reports
        /// false.
        /// </summary>
        private bool ProcessProjects(string seiban, string beda)
        {
            bool result = true;
            // The loop branch covers an empty seiban (every SEIBAN) and seiban without beda (every
            // BEDA of that SEIBAN). Only seiban and beda together take the single-pair branch.
            if (TextExtensions.isNull(seiban) || (TextExtensions.isNotNull(seiban) && TextExtensions.isNull(beda)))
            {
                string text = "";
                if (TextExtensions.isNotNull(seiban) && TextExtensions.isNull(beda))
                {
                    text = " SEIBAN=" + SqlHelper.MojiIns(seiban) + " and ";
                }
                ProjectTable projects = new ProjectTable();
                // When the query succeeds, the do/while handles the current row and then each row
                // that Next moves to.
                if (projects.GetSQL("select distinct SEIBAN,BEDA from " + AppStartup.ProjTbl + " where " + text + "PSTATUS in(" + this.statusFilter + ") and RBAN=0", false, null))
                {
                    do
                    {
                        try
                        {
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(34916), true);
                            // Snapshot of the global counters before this pair, so the catch can
                            // put them back.
                            SaveOrRestoreCounts(false);
                            // Locked inside the transaction before allocation, passing the JEDA
                            // read for this pair.
                            SqlHelper.LockWithProjeAll(projects.Seiban, projects.BEda, SqlHelper.GetInt("select JEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(projects.Seiban, projects.BEda, "")), true);
                            // A false result is committed, not rolled back, and stops the loop, so
                            // later pairs are not processed.
                            if (!AllocateFromSeiban(projects.Seiban, projects.BEda.ToString(), 0))
                            {
                                result = false;
                                SqlHelper.EndTrans(MessageTranslator.TransMsg(34916));
                                break;
                            }
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(34916));
                        }
                        catch (Exception ex)
                        {
                            // The pair's work is rolled back first. A second, separate transaction
                            // then negates PSTATUS on its statuses 7, 72, 8 and 82 (for example 72
                            // becomes -72), so the negation persists even though the allocation
                            // did not.
                            SqlHelper.RBTransErr(MessageTranslator.TransMsg(34916), ex);
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(36754), false);
                            SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set PSTATUS=(-PSTATUS)" + SqlHelper.SetInputDate(false) + " where SEIBAN=" + SqlHelper.MojiIns(projects.Seiban) + " and BEDA=" + projects.BEda.ToString() + " and RBAN=0 and PSTATUS in(7,72,8,82)");
                            this.rollbackOccurred = true;
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(36754));
                            // The failed pair's pending items are dropped so the caller does not
                            // expand it, and the counters return to the snapshot taken before the
                            // pair.
                            RemovePending(projects.Seiban, projects.BEda);
                            SaveOrRestoreCounts(true);
                        }
                    }
                    while (projects.Next());
                }
            }
            else
            {
                try
                {
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(34916), true);
                    SaveOrRestoreCounts(false);
                    // The BEDA text is converted with ConvI both for the lock and for the JEDA
                    // lookup.
                    SqlHelper.LockWithProjeAll(seiban, UiMessages.ConvI(beda), SqlHelper.GetInt("select JEDA from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(seiban, new int?(UiMessages.ConvI(beda)), "")), true);
                    result = AllocateFromSeiban(seiban, beda, 0);
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(34916));
                }
                catch (Exception ex2)
                {
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(34916), ex2);
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(36754), false);
                    SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set PSTATUS=(-PSTATUS)" + SqlHelper.SetInputDate(false) + " where SEIBAN=" + SqlHelper.MojiIns(seiban) + " and BEDA=" + UiMessages.ConvI(beda).ToString() + " and RBAN=0 and PSTATUS in(7,72,8,82)");
                    this.rollbackOccurred = true;
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(36754));
                    // Same recovery as the loop branch, with beda converted from text.
                    RemovePending(seiban, UiMessages.ConvI(beda));
                    SaveOrRestoreCounts(true);
                }
            }
            return result;
        }

        /// <summary>
        /// Walks backwards so that removing an entry does not shift any entry still to be checked.
        /// </summary>
        private void RemovePending(string seiban, int eda)
        {
            for (int i = this.pendingItems.Count - 1; i >= 0; i--)
            {
                ProjectEditForm.PendingItem item = this.pendingItems[i];
                if (item.Seiban == seiban && item.Eda == eda)
                {
                    this.pendingItems.Remove(item);
                }
            }
            // Clears a cancel request left on the visible progress counter after a failed pair.
            if (AppStartup.Counter.Visible && AppStartup.Counter.Canceled)
            {
                AppStartup.Counter.Canceled = false;
            }
        }

        /// <summary>
        /// Counts in-scope rows with RBAN=0, PSTATUS 9 or 92 and the NotEqOrNull condition on
        /// ITEMKUBU against 5. Returns true without asking when the count is zero, otherwise
        /// returns the user's answer. BEDA narrows the filter only when SEIBAN is also given.
        /// </summary>
        private bool ConfirmPendingCount(out int count, string seiban, string beda)
        {
            string value = "";
            if (TextExtensions.isNotNull(seiban))
            {
                value = "SEIBAN=" + SqlHelper.MojiIns(seiban) + " and ";
                if (TextExtensions.isNotNull(beda))
                {
                    value = value + " BEDA=" + UiMessages.ConvI(beda).ToString() + " and ";
                }
            }
            // Each filter fragment ends in " and ", so it is placed directly in front of the fixed
            // conditions.
            count = SqlHelper.GetInt("select count(*) from " + AppStartup.ProjTbl + " where " + value + " RBAN=0 and PSTATUS in(9,92) and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5"));
            if (count == 0)
            {
                return true;
            }
            return UiMessages.MsgDlg(MessageTranslator.TransMsg(35741) + "\r\n" + MessageTranslator.TransMsg(360) + "\r\n" + MessageTranslator.TransMsg(34124) + count.ToString(), null);
        }

        /// <summary>
        /// false copies the six global counters into the form's fields; true writes those fields
        /// back. ProcessProjects calls false before each pair and true after a failure. For
        /// example, globals at 10 added slips before a pair that adds 3 and then throws go back to
        /// 10.
        /// </summary>
        private void SaveOrRestoreCounts(bool restore)
        {
            if (restore)
            {
                AppGlobals.ProjTorikomiSlipAddCount = slipAddCount;
                AppGlobals.ProjTorikomiSlipModCount = slipModCount;
                AppGlobals.ProjTorikomiSlipDelCount = slipDelCount;
                AppGlobals.ProjTorikomiHikiAddCount = hikiAddCount;
                AppGlobals.ProjTorikomiHikiModCount = hikiModCount;
                AppGlobals.ProjTorikomiHikiDelCount = hikiDelCount;
                return;
            }
            this.slipAddCount = AppGlobals.ProjTorikomiSlipAddCount;
            this.slipModCount = AppGlobals.ProjTorikomiSlipModCount;
            this.slipDelCount = AppGlobals.ProjTorikomiSlipDelCount;
            this.hikiAddCount = AppGlobals.ProjTorikomiHikiAddCount;
            this.hikiModCount = AppGlobals.ProjTorikomiHikiModCount;
            this.hikiDelCount = AppGlobals.ProjTorikomiHikiDelCount;
        }

        /// <summary>
        /// Called at the start of each run so that ShowSummary reports only this run's counts.
        /// </summary>
        private void ResetCounts()
        {
            AppGlobals.ProjTorikomiSlipAddCount = 0;
            AppGlobals.ProjTorikomiSlipModCount = 0;
            AppGlobals.ProjTorikomiSlipDelCount = 0;
            AppGlobals.ProjTorikomiHikiAddCount = 0;
            AppGlobals.ProjTorikomiHikiModCount = 0;
            AppGlobals.ProjTorikomiHikiDelCount = 0;
        }

        /// <summary>
        /// Shows the end message with the six global counters and two counts over the same
        /// SEIBAN/BEDA scope as ConfirmPendingCount. One count is rows with KAHI=0; the other is
        /// rows with PSTATUS 5, 52, 50, 502, 59, 592, 55 or 552. Both use RBAN=0 and the ITEMKUBU
        /// condition.
        /// </summary>
        private void ShowSummary(string seiban, string beda)
        {
            string value = "";
            if (TextExtensions.isNotNull(seiban))
            {
                value = "SEIBAN=" + SqlHelper.MojiIns(seiban) + " and ";
                if (TextExtensions.isNotNull(beda))
                {
                    value = value + " BEDA=" + UiMessages.ConvI(beda).ToString() + " and ";
                }
            }
            int unavailableCount = SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + value + " RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5") + " and KAHI=0");
            int statusCount = SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + value + " RBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5") + " and PSTATUS in (5,52,50,502,59,592,55,552)");
            string text = AppGlobals.EndMsg + "\r\n\r\n" + MessageTranslator.TransMsg(42947) + " = " + AppGlobals.ProjTorikomiSlipAddCount.ToString() + "\r\n" + MessageTranslator.TransMsg(42948) + " = " + AppGlobals.ProjTorikomiSlipModCount.ToString() + "\r\n" + MessageTranslator.TransMsg(42949) + " = " + AppGlobals.ProjTorikomiSlipDelCount.ToString() + "\r\n" + MessageTranslator.TransMsg(42950) + " = " + AppGlobals.ProjTorikomiHikiAddCount.ToString() + "\r\n" + MessageTranslator.TransMsg(42951) + " = " + AppGlobals.ProjTorikomiHikiModCount.ToString() + "\r\n" + MessageTranslator.TransMsg(42952) + " = " + AppGlobals.ProjTorikomiHikiDelCount.ToString() + "\r\n" + MessageTranslator.TransMsg(42983) + " = " + unavailableCount.ToString() + "\r\n" + MessageTranslator.TransMsg(43147) + " = " + statusCount.ToString();
            UiMessages.MsgS(text, null, null);
        }

        /// <summary>
        /// Adds one parts row linking parentCode to childCode unless a row with that CODE/KCODE
        /// pair already exists, and counts each successful insert in insertedCount. Zero volumes
        /// are only pooled as errors; processing continues and the row may still be built.
        /// </summary>
        private void EnsurePartsRecord(PrtsTable prtsTable, AlneNix.PartsRecord record, string parentCode, decimal parentVolume, string childCode, decimal childVolume)
        {
            if (parentVolume == decimal.Zero)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(18567) + parentCode + MessageTranslator.TransMsg(248) + childCode);
            }
            if (childVolume == decimal.Zero)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(21941) + parentCode + MessageTranslator.TransMsg(248) + childCode);
            }
            if (TextExtensions.isNull(SqlHelper.GetStr("select CODE from " + AppStartup.PrtsTbl + " where CODE=" + SqlHelper.MojiIns(parentCode) + " and KCODE=" + SqlHelper.MojiIns(childCode))))
            {
                record.Code = parentCode;
                record.KCode = childCode;
                // Siyou comes from UiMessages.Waru applied to the child and parent volumes.
                record.Siyou = UiMessages.Waru(childVolume, parentVolume);
                record.SiyouW = 1.0m;
                record.Bumo = "ALL";
                record.SiyouF = default(decimal);
                record.SDate = "000000011";
                record.EDate = "999999991";
                // The passed-in record is reused for every call; all fields listed above are
                // overwritten before each insert.
                if (prtsTable.Insert(record, AlneNix.TDMode.err, true, false))
                {
                    insertedCount++;
                }
            }
        }

        /// <summary>
        /// Depth-first walk of one project's chain. Each child is a row whose NEXTEDA equals the
        /// parent's JEDA, limited to PSTATUS 1, 12, 55, 552, 11 or 112 with RBAN=0. For every
        /// parent/child link a parts row is ensured, and with resetItemKubu an ITEMKUBU of 1 is set
        /// to 0. Each call creates its own ProjectTable, so a nested call does not disturb the
        /// caller's row iteration.
        /// </summary>
        private void ProcessProjectChain(string seiban, int beda, AlneNix.TProjRc parent, bool resetItemKubu)
        {
            ProjectTable projects = new ProjectTable();
            AlneNix.TProjRc child = default(AlneNix.TProjRc);
            HeadRecordTable headRecordTable = new HeadRecordTable();
            ItemTable itemTable = new ItemTable();
            PrtsTable prtsTable = new PrtsTable();
            AlneNix.PartsRecord partsRecord = default(AlneNix.PartsRecord);
            // An empty Code marks the starting call, which holds only a JEDA. The full row is
            // loaded here, and Err.Exit is reached when no row matches.
            if (TextExtensions.isNull(parent.Code))
            {
                if (projects.GetSQL("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(seiban, new int?(beda), "") + " and RBAN=0 and PSTATUS in (1,12,55,552,11,112) and JEDA=" + parent.JEda.ToString(), false, null))
                {
                    parent = projects.All;
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(34133) + "\r\n" + MessageTranslator.TransMsg(34134) + "\r\n" + MessageTranslator.TransMsg(2312) + seiban + MessageTranslator.TransMsg(21037) + beda.ToString() + MessageTranslator.TransMsg(34135) + parent.JEda.ToString());
                }
                // The root row's ITEMKUBU is reset here because the child loop below only resets
                // children.
                if (resetItemKubu && TextExtensions.In(parent.ItemKubu, new int[] { 1 }))
                {
                    SqlHelper.ExeSQL("update " + AppStartup.ProjTbl + " set ITEMKUBU=0 " + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(parent.Seiban, parent.BEda, parent.JEda, 0, ""));
                }
            }
            // ITEMKUBU 5 rows are excluded from children, so their subtrees are not walked. For
            // example, with root JEDA 1, children JEDA 2 and 3 (NEXTEDA=1) and JEDA 4 under 2, the
            // order is 2, then 4, then 3.
            if (projects.GetSQL("select * from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(seiban, new int?(beda), "") + " and RBAN=0 and PSTATUS in (1,12,55,552,11,112) and " + AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "5") + " and NEXTEDA=" + parent.JEda.ToString(), false, null))
            {
                do
                {
                    child = projects.All;
                    EnsurePartsRecord(prtsTable, partsRecord, parent.Code, parent.KVol, child.Code, child.KVol);
                    ProcessProjectChain(seiban, beda, child, resetItemKubu);
                    // The child's ITEMKUBU is reset after its whole subtree has been processed.
                    if (resetItemKubu && TextExtensions.In(projects.ItemKubu, new int[] { 1 }))
                    {
                        SqlHelper.ExeSQL(" update " + AppStartup.ProjTbl + " set ITEMKUBU=0 " + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeProjStr(projects.Seiban, projects.BEda, projects.JobBranch, 0, ""));
                    }
                }
                while (projects.Next());
            }
        }

        /// <summary>
        /// Asks for SEIBAN, JEDA, BEDA and the ITEMKUBU reset checkbox. It then builds parts rows
        /// from that chain in one transaction and reports how many were inserted.
        /// </summary>
        private void OnInputDialogClick(object sender, EventArgs e)
        {
            try
            {
                string value = MainData.Seiban;
                int beda;
                int jeda;
                AlneNix.TResultRc[] results;
                if (UiMessages.InputQuery(MessageTranslator.TransMsg(34136), "", new DialogButton[]
                {
                    DialogButton.Jikkou,
                    DialogButton.Cancel
                }, MessageTranslator.TransMsg(34137), MessageTranslator.TransMsg(2277), value, AlneNix.TIQType.Txt, "", MessageTranslator.TransMsg(34138), "1", AlneNix.TIQType.Txt, "", MessageTranslator.TransMsg(12880), "0", AlneNix.TIQType.Txt, "", MessageTranslator.TransMsg(18698), "1", AlneNix.TIQType.Cbx, "", "\r\n" + MessageTranslator.TransMsg(34139), "", AlneNix.TIQType.Lbl, out results, null) != DialogButton.Jikkou)
                {
                    return;
                }
                // The transaction opens before the inputs are checked, so the Err.Exit for an
                // empty SEIBAN is reached inside it, and the catch rolls it back.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(34136), true);
                value = results[0].ResultStr;
                // The results follow the dialog's field order: index 1 is the JEDA field
                // defaulting to "1", and index 2 is the BEDA field defaulting to "0".
                jeda = UiMessages.ConvI(results[1].ResultStr);
                beda = UiMessages.ConvI(results[2].ResultStr);
                bool @checked = results[3].Checked;
                if (TextExtensions.isNull(value))
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(32861));
                }
                // Only JEDA is set, leaving Code empty so that ProcessProjectChain loads the root
                // row itself.
                AlneNix.TProjRc tProjRc = default(AlneNix.TProjRc);
                tProjRc.JEda = jeda;
                this.insertedCount = 0;
                SqlHelper.LockWithProjeAll(value, beda, 1, true);
                ProcessProjectChain(value, beda, tProjRc, @checked);
                // The count is shown before EndTrans, so the commit happens after the user
                // dismisses the message.
                UiMessages.MsgS(AppGlobals.EndMsg + "\r\n" + MessageTranslator.TransMsg(34140) + insertedCount.ToString(), null, null);
                SqlHelper.EndTrans(MessageTranslator.TransMsg(34136));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(34136), ex);
            }
        }
    }
}
