/*
 * Handles the form's batch and manual allocation actions, its tab switching, its mode menu and the
 * grid used to rename a seiban across tables. The three batch handlers share one pattern: click
 * BtnTouroku00, rebuild the shared LogicMainData from MainDh with ClickInvoker.DbFilterForLogic,
 * ask for confirmation, then walk the records with Next(). Each record that qualifies gets its own
 * transaction and lock before hikiateEngine is called. Manual allocation from the tree is split
 * across two calls: HikiateSelectedNode stores pendingNode and opens a search form, and
 * ManuHikiateForTreeNode or ManuHikiateForTreeNodeS_Seiban later uses that node and clears it.
 * Errors go to SqlHelper.RBTransErr, and the doing flag is reset in finally blocks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class AllocationTreeForm : DataEntryForm
    {
        /// <summary>
        /// Picks one of three branches. If no grid rows are selected, it processes every filtered
        /// record after a general confirmation. If the filter yields exactly one record, it checks
        /// that record and asks a confirmation that names its Seiban. Otherwise it asks a
        /// confirmation that shows the record count. Every branch that completes then runs
        /// MfctYoJitu once in its own transaction.
        /// </summary>
        private void ReserveSelectedSeiban(object sender, EventArgs e)
        {
            try
            {
                // This return is inside the try, so the finally block still runs DoingReset, as it
                // does for every early return below.
                if (UiMessages.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtSeiban)) return;
                // The button click happens before any check, so it takes effect even when the
                // handler stops at the empty-data message or at a declined dialog.
                ClickInvoker.Click(BtnTouroku00);
                if (MainData.RecordCount <= 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(698));
                    return;
                }

                // The selection count is read from the grid before filtering and is used only to
                // choose the branch. The second branch tests the filtered RecordCount instead, so
                // 3 selected rows that filter down to 1 record still take the single-record path.
                int selectedCount = MainDh.Grid.SelectedRows.Count;
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(3814));

                LogicMainData.Clear();
                // The filtered set replaces the field, so the loops below and any other method
                // reading LogicMainData afterwards see this set and its current position.
                LogicMainData = ClickInvoker.DbFilterForLogic(MainDh, 9, true, "NDATE", false);
                if (selectedCount == 0)
                {
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33510))) return;
                    // The counter is sized to the whole filtered set, and Count is called for
                    // skipped records too, so the progress can reach the total.
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(33518), LogicMainData.RecordCount);
                    // The body runs for the current record before Next is called, and the loop
                    // ends when Next returns false.
                    do
                    {
                        AppStartup.Counter.Count();
                        // A record qualifies if HLevel is 1, or if HLevel is 3 and LnkPTbl has at
                        // least one row for its Seiban/BEda. Because of short-circuit evaluation,
                        // the count query runs only for HLevel 3. A record with HLevel 2 is
                        // skipped without a transaction.
                        if (LogicMainData.HLevel == 1 || (LogicMainData.HLevel == 3 && SqlHelper.GetInt(" select count(*) from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakeSeibEStr(LogicMainData.Seiban, LogicMainData.BEda)) > 0))
                        {
                            // Each record is committed separately. If SetYoJitu throws, EndTrans
                            // is skipped and the catch block rolls back only the open transaction.
                            // The records after it are not processed, and those handled earlier
                            // have already had their EndTrans.
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(3814));
                            SqlHelper.LockWithSeibAll(LogicMainData.Seiban, LogicMainData.BEda);
                            hikiateEngine.SetYoJitu(LogicMainData);
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(3814));
                        }
                    }
                    while (LogicMainData.Next());
                    AppStartup.Counter.Stop();
                }
                else if (LogicMainData.RecordCount == 1)
                {
                    // This is the same qualifying test, negated. A single record that fails it
                    // gets a message and a return before any transaction, so MfctYoJitu does not
                    // run either.
                    if (LogicMainData.HLevel != 1 && !(LogicMainData.HLevel == 3 && SqlHelper.GetInt(" select count(*) from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakeSeibEStr(LogicMainData.Seiban, LogicMainData.BEda)) > 0))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(34925) + "\r\n" + MessageTranslator.TransMsg(1872));
                        return;
                    }
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(34511) + "\r\n" + MessageTranslator.TransMsg(34924) + LogicMainData.Seiban)) return;
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(3814));
                    SqlHelper.LockWithSeibAll(LogicMainData.Seiban, LogicMainData.BEda);
                    hikiateEngine.SetYoJitu(LogicMainData);
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(3814));
                }
                else
                {
                    // In the multi-record path the confirmation shows the filtered record count.
                    // Declining returns before the counter starts.
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33511) + "\r\n" + MessageTranslator.TransMsg(31009) + LogicMainData.RecordCount)) return;
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(33518), LogicMainData.RecordCount);
                    do
                    {
                        AppStartup.Counter.Count();
                        if (LogicMainData.HLevel == 1 || (LogicMainData.HLevel == 3 && SqlHelper.GetInt(" select count(*) from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakeSeibEStr(LogicMainData.Seiban, LogicMainData.BEda)) > 0))
                        {
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(3814));
                            SqlHelper.LockWithSeibAll(LogicMainData.Seiban, LogicMainData.BEda);
                            hikiateEngine.SetYoJitu(LogicMainData);
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(3814));
                        }
                    }
                    while (LogicMainData.Next());
                    AppStartup.Counter.Stop();

                }
                // This step runs once, after whichever branch ran, and is reached only if no
                // dialog was declined. It uses the begin/end overloads with a false flag, unlike
                // the per-record transactions.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(3814), false);
                hikiateEngine.MfctYoJitu();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(3814), false);
                // The display is refreshed once, after all database work is done.
                Redisplay(0);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(33513));


            }
            catch (Exception ex)
            {
                // The rollback is keyed by the same message text used to begin the transactions,
                // so it matches the open per-record transaction or the closing MfctYoJitu one.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(3814), ex);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(33514));
            }
            finally
            {
                // The dtSeiban doing state is reset on every exit, whether the handler succeeded,
                // returned early or failed.
                UiMessages.DoingReset(AppGlobals.DoingType.dtSeiban, false);
            }
        }
        /// <summary>
        /// Runs HikiateAll for each filtered record whose HLevel is 1 or 3. Each record gets its
        /// own transaction, locked by the record's Code through LockWithPrtsAll rather than by
        /// Seiban. The filter is sorted by "NDATE,SEIBAN", while ReserveSelectedSeiban uses
        /// "NDATE".
        /// </summary>
        private void HikiateSelectedSlips(object sender, EventArgs e)
        {
            try
            {
                if (UiMessages.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtSeiban)) return;
                ClickInvoker.Click(BtnTouroku00);
                if (MainData.RecordCount <= 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(698));
                    return;
                }

                AppStartup.Log.Write(0, MessageTranslator.TransMsg(14820));

                LogicMainData.Clear();
                LogicMainData = ClickInvoker.DbFilterForLogic(MainDh, 1, true, "NDATE,SEIBAN", false);


                // Only a single-record set is rejected outright. With several records, those with
                // another HLevel are skipped silently inside the loop.
                if (LogicMainData.RecordCount == 1 && TextExtensions.NotIn(LogicMainData.HLevel, new int[] { 1, 3 }))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34925) + "\r\n" + MessageTranslator.TransMsg(1872));
                    return;
                }
                // When the call comes from actionPanel.BtnDo, valueMap is kept and no confirmation
                // is shown. Any other sender clears valueMap and must pass a dialog.
                if (!ReferenceEquals(sender, actionPanel.BtnDo))
                {
                    valueMap.Clear();
                    if (LogicMainData.RecordCount == 1)
                    {
                        // If the single-record confirmation is declined, ActivateWithMode is
                        // called before returning. A declined multi-record confirmation just
                        // returns.
                        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(38057) + "\r\n" + MessageTranslator.TransMsg(38056) + "\r\n" + MessageTranslator.TransMsg(38058)))
                        {
                            ActivateWithMode(MessageTranslator.TransMsg(14820));
                            return;
                        }
                    } else
                    {
                        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(32768) + "\r\n" + MessageTranslator.TransMsg(31009) + LogicMainData.RecordCount)) return;
                    }
                               
                }
                    
                do
                {
                    if (TextExtensions.In(LogicMainData.HLevel, new int[] { 1, 3 }))
                    {
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(14820));
                        // The lock is taken before the input-date check and HikiateAll, so both
                        // run against locked data within the same transaction.
                        SqlHelper.LockWithPrtsAll(LogicMainData.Code, true);

                        // If this check throws, control goes to the catch block, which rolls back
                        // this record's transaction and stops the loop.
                        CheckInputDateNotStale(LogicMainData.Seiban, LogicMainData.BEda, LogicMainData.InputDate);
                        // The same valueMap instance is passed for every record, so whatever
                        // HikiateAll leaves in it carries over to the next record in this run.
                        hikiateEngine.HikiateAll(LogicMainData, valueMap, true, false, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai, false);
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(14820));
                    }
                }
                while (LogicMainData.Next());

                Redisplay(0);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(34514));

            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(14820), ex);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(34515));
            }
            finally
            {
                UiMessages.DoingReset(AppGlobals.DoingType.dtSeiban, false);
                // The counter is stopped here on every exit path, even though this handler never
                // starts it.
                AppStartup.Counter.Stop();
            }
        }
        /// <summary>
        /// Releases allocations with ReleaseAllForSeiban for each filtered record whose HLevel is
        /// 1. Each record gets its own transaction, locked by Seiban/BEda. The option chosen in the
        /// input dialog is passed as an index.
        /// </summary>
        private void ReleaseSelectedHikiate(object sender, EventArgs e)
        {
            try
            {
                if (UiMessages.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtSeiban)) return;
                ClickInvoker.Click(BtnTouroku00);
                // This guard checks RecordCount_Old, not RecordCount as the other two batch
                // handlers do.
                if (MainData.RecordCount_Old <= 0)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(698));
                    return;
                }
                
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(34516));
        

                LogicMainData.Clear();
                LogicMainData = ClickInvoker.DbFilterForLogic(MainDh, 1, true, "NDATE,SEIBAN", false);


                // A single-record set must have HLevel 1. Level 3, which HikiateSelectedSlips
                // accepts, is refused here.
                if (LogicMainData.RecordCount == 1 && TextExtensions.NotIn(LogicMainData.HLevel, new int[] { 1 }))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34925) + "\r\n" + MessageTranslator.TransMsg(1872));
                    return;
                }
                TResultRc[] answers;
                string optionLabel = MessageTranslator.TransMsg(35745);

                // The dialog has a label row showing the record count and a radio-button row with
                // default "0". The out array answers is filled by the dialog, and only
                // answers[1].SelectedIndex is read below. Any result other than Yes returns before
                // the counter starts.
                if (UiMessages.InputQuery(MessageTranslator.TransMsg(34517), "", new DialogButton[] { DialogButton.Yes, DialogButton.No }, MessageTranslator.TransMsg(33422), MessageTranslator.TransMsg(31009) + LogicMainData.RecordCount, "", TIQType.Lbl, "", MessageTranslator.TransMsg(35746) + optionLabel, "0", TIQType.RBtn, out answers, null) != DialogButton.Yes) return;
         
                AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(34516), LogicMainData.RecordCount, "", true, false);
                do
                {
                    // Count is called only for qualifying records, so with mixed levels the
                    // counter can stop below the total given to StartAbs.
                    if (LogicMainData.HLevel == 1)
                    {
                        AppStartup.Counter.Count();
                        SqlHelper.BeginTrans(MessageTranslator.TransMsg(34516), false);
                        SqlHelper.LockWithSeibAll(LogicMainData.Seiban, LogicMainData.BEda);
                        CheckInputDateNotStale(LogicMainData.Seiban, LogicMainData.BEda, LogicMainData.InputDate);
                        // The radio selection index from the dialog is passed as the release
                        // option for every record in this run.
                        hikiateEngine.ReleaseAllForSeiban(LogicMainData, answers[1].SelectedIndex, false);
                        SqlHelper.EndTrans(MessageTranslator.TransMsg(34516));
                    }
                }
                while (LogicMainData.Next());

                Redisplay(0);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(34520));

            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(34516), ex);
                AppStartup.Log.Write(0, MessageTranslator.TransMsg(34521));
                AppStartup.Counter.StopAbs();
            }
            finally
            {
                UiMessages.DoingReset(AppGlobals.DoingType.dtSeiban, false);
                // The doing flag and the absolute counter are cleared on every exit path.
                AppStartup.Counter.StopAbs();

            } 

        }
        /// <summary>
        /// The main tab enables generalBar and leaves. Every other tab disables it first. For
        /// TabSub with records present and subLoaded false, ReloadAfterToggle runs. Then, when
        /// DownBtnAll is set, SubDh.GetAllData also runs if subLoaded is still false. Because
        /// subLoaded is then set to true, returning to TabSub does not fetch again.
        /// </summary>
        public override void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.On_TabCntMain_SelectedIndexChanged(sender, e);
            if (TabCntMain.SelectedTab == TabMain)
            {
                generalBar.Enabled = true;
                return;
            }
            generalBar.Enabled = false;
            if (TabCntMain.SelectedTab == TabSub)
            {
                // The header-list error avoidance is turned on exactly when MainData has no
                // record.
                SubDh.HeaderListErrAvoid = !MainData.ExistRecord;
            }

            // When DownBtnAll is set and there is no main record, TabSub shows a message and loads
            // nothing.
            if (TabCntMain.SelectedTab == TabSub && !MainData.ExistRecord && SystemSettings.DownBtnAll)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(42246));
                return;
            }

            if (TabCntMain.SelectedTab == TabSub && MainData.ExistRecord && !subLoaded)
            {
                ReloadAfterToggle(sender, e);
            }
            if (SystemSettings.DownBtnAll)
            {
                if (TabCntMain.SelectedTab == TabSub)
                {
                    #region データ取得、ORDER
                    if (!subLoaded)
                    {
                        SubDh.GetAllData();
                    }
                    subLoaded = true;
                    #endregion
                    return;
                }
                // The link tabs load only while their database holds no record, so revisiting a
                // filled tab keeps its current data.
                if (TabCntMain.SelectedTab == linkPTabPage && !LinkPDataHandler.Database.ExistRecord)
                {
                    LinkPDataHandler.GetAllData();
                    return;
                }
                if (TabCntMain.SelectedTab == linkSTabPage && !ChildDataHandler.Database.ExistRecord)
                {
                    ChildDataHandler.GetAllData();
                }
            }

        }
        private void OnModeMenuItemClick(object sender, EventArgs e)
        {
            SetMakeSeibanMode((ToolStripMenuItem)sender);
        }
        /// <summary>
        /// Checks the chosen item, maps it to a TMakeSeibanMode value and sets grid multi-select.
        /// Any item that is not one of the five named items falls through to DontCare.
        /// </summary>
        private void SetMakeSeibanMode(ToolStripMenuItem item)
        {

            CheckOnlyMenuItem(item, modeMenu);

            if (item == autoSeibanItem)
            {
                MakeSeibanMode = TMakeSeibanMode.SeibanAuto;
            } else if (item == autoAutoSeibanItem)
            {
                MakeSeibanMode = TMakeSeibanMode.SeibanAutoAut;
            } else if (item == noHikiMakeItem)
            {
                MakeSeibanMode = TMakeSeibanMode.NoHikiMakeSeiban;
            } else if (item == hikiateAutoItem)
            {
                MakeSeibanMode = TMakeSeibanMode.HikiateAuto;
            } else if (item == chkHikiateOnly)
            {
                MakeSeibanMode = TMakeSeibanMode.ManualHikiate;
            } else
            {
                MakeSeibanMode = TMakeSeibanMode.DontCare;
            }
            // Checked is read after CheckOnlyMenuItem has updated the menu's items, so
            // multi-select reflects the state that the selection just set.
            orderDh.Grid.MultiSelect = !chkHikiateOnly.Checked;
        }
        /// <summary>
        /// Sets Checked to true on the selected item and to false on every other item in the
        /// drop-down. Only for modeMenu does the button text copy the selected item's text, which
        /// ToggleSiboriPanel later uses to find the item again.
        /// </summary>
        private void CheckOnlyMenuItem(ToolStripMenuItem selected, MacroDropDownButton menu)
        {
            foreach (ToolStripMenuItem item in menu.DropDownItems)
            {
                if (item == null) continue;

                item.Checked = item == selected;

                if (item == selected && menu == modeMenu)
                {
                    modeMenu.Text = selected.Text;
                }

            }
        }
        private void LoadSiboriData(object sender, EventArgs e)
        {
            orderDh.GetSiboriData(true);
        }
        /// <summary>
        /// When the panel becomes visible, it finds the menu item whose text matches modeMenu.Text
        /// and reapplies its mode, then reloads orderDh.
        /// </summary>
        private void ToggleSiboriPanel(object sender, EventArgs e)
        {
            siboriPanel.Switch();

            if (siboriPanel.Visible)
            {
                ToolStripMenuItem selected = TextExtensions.SelectedBtn(modeMenu, modeMenu.Text);
                if (selected != null)
                {
                    SetMakeSeibanMode(selected);
                }
                orderDh.GetAllData();
                // Multi-select is set again here because SetMakeSeibanMode is skipped when no item
                // matches the menu text.
                orderDh.Grid.MultiSelect = !chkHikiateOnly.Checked;
            }

        }
        /// <summary>
        /// EndEdit commits the cell so Value holds the typed text. An edit in any of the three
        /// columns rechecks both EDA columns of the row. A non-integer such as "1a" shows a message
        /// and is reset to 0, while a null value is left as it is.
        /// </summary>
        private void ValidateChangeSeibCell(object sender, DataGridViewCellEventArgs e)
        {
            GridChgSeib.EndEdit();
            if (TextExtensions.In(GridChgSeib.CurrentCell.OwningColumn.Name, new string[] { "NEWSEIBAN", "NEWEDA", "OLDEDA" }))
            {
                int rowIndex = GridChgSeib.CurrentRow.Index;
                int parsed;
                if (TextExtensions.isNotNull(GridChgSeib["NEWEDA", rowIndex].Value) && !int.TryParse(GridChgSeib["NEWEDA", rowIndex].Value.ToString(), out parsed))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42678));
                    GridChgSeib["NEWEDA", rowIndex].Value = 0;
                }
                if (TextExtensions.isNotNull(GridChgSeib["OLDEDA", rowIndex].Value) && !int.TryParse(GridChgSeib["OLDEDA", rowIndex].Value.ToString(), out parsed))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42678));
                    GridChgSeib["OLDEDA", rowIndex].Value = 0;
                }
            }
        }
        /// <summary>
        /// Copies MainData's Seiban and BEda into the OLD columns of the change grid, but only when
        /// the main grid has a current row. If the change grid's current row is its last one, a row
        /// is first added below it. The values still go into the current row, for example row 2 of
        /// 3 rows, or into row 0 when there is no current row.
        /// </summary>
        private void AddChangeSeibRow(object sender, EventArgs e)
        {
            if (TextExtensions.isNotNull(MainDh.Grid.CurrentRow) && MainDh.Grid.CurrentRow.Index >= 0)
            {
                int rowIndex = 0;
                if (TextExtensions.isNotNull(GridChgSeib.CurrentRow))
                {
                    rowIndex = GridChgSeib.CurrentRow.Index;
                    if (GridChgSeib.CurrentRow.Index == GridChgSeib.Rows.Count - 1)
                    {
                        GridChgSeib.Rows.Add();
                    }
                }
                else
                {
                    GridChgSeib.Rows.Add();
                }

                GridChgSeib["OLDSEIBAN", rowIndex].Value = MainData.Seiban;
                GridChgSeib["OLDEDA", rowIndex].Value = MainData.BEda;

            }
        }
        /// <summary>
        /// Applies every row of the change grid in a single transaction. A first pass defaults
        /// empty NEWEDA to 0, collects NEW pairs that already exist in SeibTbl, and ORs one Exists
        /// clause per OLD seiban into the lock condition. After confirmation and the lock, a second
        /// pass updates every eligible table.
        /// </summary>
        private void ApplyChangeSeiban(object sender, EventArgs e)
        {
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(42674), false);
                string existing = "";
                string lockCondition = "";
                for (int row = 0; row < GridChgSeib.Rows.Count; row++)
                {
                    if (TextExtensions.isNull(GridChgSeib["NEWEDA", row].Value))
                    {
                        GridChgSeib["NEWEDA", row].Value = 0;
                    }
                    if (SqlHelper.ExistsSQL(" select SEIBAN from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(UiMessages.ConvS(GridChgSeib["NEWSEIBAN", row].Value, false), UiMessages.ConvI(GridChgSeib["NEWEDA", row].Value))))
                    {
                        existing += MessageTranslator.TransMsg(42679) + UiMessages.ConvS(GridChgSeib["NEWSEIBAN", row].Value, false) + MessageTranslator.TransMsg(42680) + UiMessages.ConvS(GridChgSeib["NEWEDA", row].Value, false) + "\r\n";
                    }
                    if (TextExtensions.isNotNull(GridChgSeib["OLDSEIBAN", row].Value))
                    {
                        string oldSeiban = GridChgSeib["OLDSEIBAN", row].Value.ToString();
                        int oldEda = UiMessages.ConvI(GridChgSeib["OLDEDA", row].Value);
                        string existsCondition = " Exists(Select * From " + AppStartup.SlipTbl + " s Where " + SqlHelper.MakeSeibEStr(oldSeiban, oldEda) + " and s.CODE=" + AppStartup.HeadTbl + ".CODE)";
                        lockCondition = SqlHelper.BetweenOr(lockCondition, existsCondition);
                    }
                }
         
                // A non-empty list of existing new seibans requires the user's consent. Declining
                // shows a message and ends the transaction before any update, while accepting
                // continues with the duplicates.
                if (TextExtensions.isNotNull(existing) && !UiMessages.MsgDlg(MessageTranslator.TransMsg(42681) + "\r\n\r\n" + MessageTranslator.TransMsg(42682) + "\r\n\r\n" + existing)
                    )
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(42331));
                    SqlHelper.EndTrans(MessageTranslator.TransMsg(42674));
                    return;

                }

                UiMessages.MsgS(MessageTranslator.TransMsg(42675));
                // The lock covers head rows linked to any of the old seibans and is taken before
                // the first update.
                SqlHelper.LockWithSQLStr(lockCondition, true);

                for (int row = 0; row < GridChgSeib.Rows.Count; row++)
                {
                    foreach (TxTable table in AppStartup.Teigi.Tables)
                    {
                        // A table is eligible if it is created, is a Table or TempTable, is not
                        // one of the listed log kinds and is not TrceTbl, and has a SEIBAN column.
                        // Grid rows without NEWSEIBAN are skipped here, though the first pass
                        // still checked them and added them to the lock condition.
                        if (table.IsCreated && TextExtensions.In(table.TableType, new object[] {
                                        TTableType.Table,
                                        TTableType.TempTable}) && TextExtensions.NotIn(table.TableKind, new object[] {
                                        TTableKind.HaisLog,
                                        TTableKind.TransactionLog,
                                        TTableKind.MasterLog,
                                        TTableKind.KanriLog,
                                        TTableKind.SrvcLog,
                                        TTableKind.ShuukeiLog}) && table.SchemaTable != AppStartup.TrceTbl
                            && table.GetFieldNameList.Contains("SEIBAN")
                            && TextExtensions.isNotNull(GridChgSeib["NEWSEIBAN", row].Value))
                        {
                            // Tables without BEDA match on SEIBAN alone. So renaming A/1 to B/0
                            // sets SEIBAN to B on every A row there, whatever its branch, while
                            // tables with BEDA change only the A/1 rows to B/0.
                            if (!table.GetFieldNameList.Contains("BEDA"))
                            {
                                SqlHelper.ExeSQL(" update " + table.SchemaTable + " set SEIBAN = " + SqlHelper.MojiIns(GridChgSeib["NEWSEIBAN", row].Value.ToString()) +
                            " " + SqlHelper.SetInputDate(false) + " where SEIBAN = " + SqlHelper.MojiIns(GridChgSeib["OLDSEIBAN", row].Value.ToString()));
                            } else
                            {
                                SqlHelper.ExeSQL(" update " + table.SchemaTable + " set SEIBAN = " + SqlHelper.MojiIns(GridChgSeib["NEWSEIBAN", row].Value.ToString()) +
                            " ,BEDA = " + UiMessages.ConvI(GridChgSeib["NEWEDA", row].Value).ToString() +
                            " " + SqlHelper.SetInputDate(false) + " where " + SqlHelper.MakeSeibEStr(GridChgSeib["OLDSEIBAN", row].Value.ToString(), UiMessages.ConvI(GridChgSeib["OLDEDA", row].Value)));
                            }
                         
                        }                

                    }
                }

                SqlHelper.EndTrans(MessageTranslator.TransMsg(42674));
                UiMessages.MsgS(MessageTranslator.TransMsg(688));
                Redisplay(0);
                // The panel is switched only after a successful commit. On error, the catch block
                // rolls back and the panel stays as it was.
                dPnlChangeSeib.Switch();

            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(42674), ex);
            }

        }
        /// <summary>
        /// Clears the grid and rebuilds four columns whose Names are the keys that the other
        /// change-grid handlers index by. Renaming them would break those lookups.
        /// </summary>
        private void InitChangeSeibGrid(object sender, EventArgs e)
        {

            GridChgSeib.AllowUserToAddRows = true;
            GridChgSeib.Rows.Clear();
            GridChgSeib.ColumnCount = 4;
            GridChgSeib.Columns[0].HeaderText = MessageTranslator.TransMsg(42676);
            GridChgSeib.Columns[0].DataPropertyName = "OLDSEIBAN";
            GridChgSeib.Columns[0].Name = "OLDSEIBAN";
            GridChgSeib.Columns[1].HeaderText = MessageTranslator.TransMsg(13086);
            GridChgSeib.Columns[1].DataPropertyName = "OLDEDA";
            GridChgSeib.Columns[1].Name = "OLDEDA";
            GridChgSeib.Columns[2].HeaderText = MessageTranslator.TransMsg(33484);
            GridChgSeib.Columns[2].DataPropertyName = "NEWSEIBAN";
            GridChgSeib.Columns[2].Name = "NEWSEIBAN";
            GridChgSeib.Columns[3].HeaderText = MessageTranslator.TransMsg(13088);
            GridChgSeib.Columns[3].DataPropertyName = "NEWEDA";
            GridChgSeib.Columns[3].Name = "NEWEDA";
            GridChgSeib.Columns[0].Width = 120;
            GridChgSeib.Columns[1].Width = 50;
            GridChgSeib.Columns[2].Width = 120;
            GridChgSeib.Columns[3].Width = 50;
            dPnlChangeSeib.Switch(true);
        }
        /// <summary>
        /// Checks the selected tree node, remembers it in pendingNode and opens a search form
        /// filtered to the node's Code and to rows with remaining quantity. A node with DoSeiban 4
        /// opens SeibanSearchForm, and any other allowed node opens SlipTreeForm. When
        /// HikiateAfterNDate is off, results are limited to NDATE on or before the parent's PDate.
        /// A root node uses an empty TreeRecord as its parent.
        /// </summary>
        private void HikiateSelectedNode(object sender, EventArgs e)
        {
            if (allocationTree.SelectedNode == null)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(698));
                return;
            }
            TreeRecord node = (TreeRecord)allocationTree.SelectedNode.Tag;
            TreeRecord parent = new TreeRecord();
            if (allocationTree.SelectedNode.Parent != null)
            {
                parent = (TreeRecord)allocationTree.SelectedNode.Parent.Tag;
            }

            // A node with DoSeiban 0 or with a Seiban already set is refused before pendingNode is
            // changed.
            if (node.DoSeiban == 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(45705));
                return;
            }
            if (TextExtensions.isNotNull(node.Seiban))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(45706) + "\r\n" + MessageTranslator.TransMsg(45707));
                return;
            }

            // The node is stored before the form opens, so the callback works on this node even if
            // the selection changes while the form is open.
            pendingNode = allocationTree.SelectedNode;
            if (node.DoSeiban == 4)
            {
                ClickInvoker.FormShow(SeibanSearchForm.FormType, null, "", AppStartup.FileLib.fcSSeib);
                string seibanDateFilter = "";
                if (!SystemSettings.HikiateAfterNDate)
                {
                    seibanDateFilter = " and f.NDATE<=" + SqlHelper.MojiIns(parent.PDate);
                }
                SeibanSearchForm.Current.andWhere = " f.CODE=" + SqlHelper.MojiIns(node.Code) +
                    " and f.KVOL-f.HVOL>0 and f.DOSEIBAN=4 " + seibanDateFilter;
                // Multi-select is disabled and the form is owned by this form and kept on top, so
                // one picked row comes back to this form.
                SeibanSearchForm.Current.BarMultiSelect.Enabled = false;
                SeibanSearchForm.Current.BringToFront();
                SeibanSearchForm.Current.OwnerFrm = this;
                SeibanSearchForm.Current.TopMost = true;
                return;
            }
            ClickInvoker.FormShow(SlipTreeForm.SlipTreeFormType, null, "", AppStartup.FileLib.fcSSlip);
            string slipDateFilter = "";
            if (!SystemSettings.HikiateAfterNDate)
            {
                slipDateFilter = " and NDATE<=" + SqlHelper.MojiIns(parent.PDate);
            }
            SlipTreeForm.Frm.andWhere = " s.CODE=" + SqlHelper.MojiIns(node.Code) +
                                " and s.KBAN=0 and s.KVOL0-s.HVOL>0 and s.DOSEIBAN in(1,2,4) " + slipDateFilter;
            SlipTreeForm.Frm.BarMultiSelect.Enabled = false;
            SlipTreeForm.Frm.BringToFront();
            SlipTreeForm.Frm.OwnerFrm = this;
            SlipTreeForm.Frm.TopMost = true;
            
        }
        /// <summary>
        /// Called back by the slip search form. It works on the item remembered when the search
        /// was opened, so a later change of selection does not redirect it.
        /// </summary>
        public void ManuHikiateForTreeNode(SlipTable hikiateSlip)
        {
            // pendingNode is cleared before the confirmation, so a declined dialog also consumes
            // it. A later callback with no new HikiateSelectedNode call falls back to the current
            // selection.
            var targetNode = pendingNode ?? allocationTree.SelectedNode;
            pendingNode = null;

            TreeRecord node = (TreeRecord)targetNode.Tag;
            TreeRecord parent = new TreeRecord();
            if (targetNode.Parent != null)
            {
                parent = (TreeRecord)targetNode.Parent.Tag;
            }

            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(45708) + "\r\n" + SqlHelper.MakeCodePOrderEKMsg(hikiateSlip.Code, hikiateSlip.POrder, hikiateSlip.ProcessBranch, hikiateSlip.BatchNumber)))
            {
                return;
            }

            // The engine is created on demand in case this callback arrives before one exists.
            if (hikiateEngine == null)
            {
                hikiateEngine = new AllocationManager(SystemSettings);
            }
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(45709));
                // The lock is taken by the chosen slip's Code before the reads and the
                // HikiateOneSlip call.
                SqlHelper.LockWithPrtsAll(hikiateSlip.Code, true);

                AppStartup.Log.Write(-1, MessageTranslator.TransMsg(45907), "", MessageTranslator.TransMsg(2312) + parent.Seiban + " " + MessageTranslator.TransMsg(43033) + parent.BEda + MessageTranslator.TransMsg(6) + hikiateSlip.POrder + " " + MessageTranslator.TransMsg(56) + hikiateSlip.ProcessBranch);
                HikiTable hiki = new HikiTable();
                // Both lookups must succeed: a HikiTbl row for the parent's POrder/PEda and the
                // node's Code with IPORDER null, then the parent's slip with branch 0. If either
                // lookup finds nothing, the transaction ends without calling the engine.
                if (hiki.GetSQL(" select * from " + AppStartup.HikiTbl + " where PORDER=" + SqlHelper.MojiIns(parent.POrder) + " and PEDA=" + parent.PEda + " and CODE=" + SqlHelper.MojiIns(node.Code) + " and " + SqlHelper.IsNull("IPORDER")))
                {
                    SlipTable slip = new SlipTable();

                    if (slip.GetSQL(" select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(parent.POrder, parent.PEda, 0)))
                    {
                        hikiateEngine.HikiateOneSlip(hiki, slip, hikiateSlip);
                        // Redisplay and LoadSearchResults run before EndTrans, inside the open
                        // transaction.
                        Redisplay(0);
                        LoadSearchResults(null, null);
                    }
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(45709));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(45709), ex);
            }


        }
        /// <summary>
        /// Works like ManuHikiateForTreeNode but takes a chosen SeibanTable and calls
        /// HikiateS_Seiban. It locks by parent.Code, where the slip variant locks by the picked
        /// slip's Code.
        /// </summary>
        public void ManuHikiateForTreeNodeS_Seiban(SeibanTable hikiateSeib)
        {
            // As in the slip variant, the remembered node takes precedence and is cleared whether
            // or not the user confirms.
            var targetNode = pendingNode ?? allocationTree.SelectedNode;
            pendingNode = null;

            TreeRecord node = (TreeRecord)targetNode.Tag;
            TreeRecord parent = new TreeRecord();
            if (targetNode.Parent != null)
            {
                parent = (TreeRecord)targetNode.Parent.Tag;
            }

            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(46067) + "\r\n" + MessageTranslator.TransMsg(2312) + hikiateSeib.Seiban + "  " + MessageTranslator.TransMsg(43033) + hikiateSeib.BEda + "  " + MessageTranslator.TransMsg(1612) + hikiateSeib.Code))
            {
                return;
            }

            if (hikiateEngine == null)
            {
                hikiateEngine = new AllocationManager(SystemSettings);
            }
            try
            {
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(45709));
                SqlHelper.LockWithPrtsAll(parent.Code, true);

                AppStartup.Log.Write(-1, MessageTranslator.TransMsg(45907), "", MessageTranslator.TransMsg(2312) + parent.Seiban + " " + MessageTranslator.TransMsg(43033) + parent.BEda + MessageTranslator.TransMsg(46068) + hikiateSeib.Seiban + " " + MessageTranslator.TransMsg(46069) + hikiateSeib.BEda);
                HikiTable hiki = new HikiTable();
                if (hiki.GetSQL(" select * from " + AppStartup.HikiTbl + " where PORDER=" + SqlHelper.MojiIns(parent.POrder) + " and PEDA=" + parent.PEda + " and CODE=" + SqlHelper.MojiIns(node.Code) + " and " + SqlHelper.IsNull("IPORDER")))
                {
                    SlipTable slip = new SlipTable();

                    if (slip.GetSQL(" select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(parent.POrder, parent.PEda, 0)))
                    {
                        hikiateEngine.HikiateS_Seiban(hiki, slip, hikiateSeib);
                        Redisplay(0);
                        LoadSearchResults(null, null);
                    }
                }
                SqlHelper.EndTrans(MessageTranslator.TransMsg(45709));
            }
            catch (Exception ex)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(45709), ex);
            }

        }
        /// <summary>
        /// Reads INPUTDATE from ReceTbl for sOrder/sEda and calls Err.Exit with the built message
        /// when the row is missing or the given date is earlier. For example, 20 against a stored
        /// 25 exits, while an equal value passes.
        /// </summary>
        private void CheckReceiptInputDate(string sOrder, int sEda, Decimal inputDate)
        {
            ReceiptTableAccess receipt = new ReceiptTableAccess();
            string message = MessageTranslator.TransMsg(55298) + "\r\n" + MessageTranslator.TransMsg(3315) + "=" + sOrder + ", " + MessageTranslator.TransMsg(11233) + "=" + sEda;
            if (receipt.GetSQL(" select INPUTDATE from " + AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(sOrder, sEda)))
            {
                if (inputDate.CompareTo(receipt.InputDate) < 0)
                {
                    AppStartup.Err.Exit(message);
                    return;
                }
            }
            else
            {
                AppStartup.Err.Exit(message);
            }
        }
    }
}
