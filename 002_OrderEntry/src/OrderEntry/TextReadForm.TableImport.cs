/*
 * Imports the checked text files of TextReadForm into their database tables and handles the form's
 * read, folder and grid events. OnReadClick validates the selection and asks for confirmation,
 * using CheckTxtRead for the write button. It then calls ReadTextAll, which maps each checked file
 * to a table, opens a transaction named after the file, runs ImportFile and then
 * ImportTableRecords. ImportTableRecords first posts rows in bulk; if that throws, the transaction
 * is rolled back and reopened and the rows are retried one by one, with error counts pooled in
 * dbErrors and later copied into AppStartup.Err. Many AppGlobals flags are set during the run and
 * reset in the finally blocks of ReadTextAll and OnReadClick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    //テキスト読込

    public partial class TextReadForm : BaseDockForm2
    {
        /// <summary>
        /// Posts the rows loaded for one table. Ui holds the new rows (insertData at the call
        /// site), Uj is the owning entry form and Uk names the open transaction. Ul receives
        /// hasErrors after the check step, and Um is set true once the sync step is reached.
        /// ContTbl takes a separate path that ends the transaction itself and calls
        /// FormEnvironment.Saikidou; other tables leave the transaction to the caller. Every return
        /// path yields true.
        /// </summary>
        private bool ImportTableRecords(DataRowEditor Ui, DataEntryForm Uj, string Uk, out bool Ul, ref bool Um)
        {
            // Ul stays false when the check step fails or is never reached.
            Ul = false;
            string tbl = Ui.tName;
            int kensu, inskensu, updconkensu, updcnvkensu;

            // ContTbl is handled entirely inside this block and never reaches the generic path
            // below; ReadTextAll also returns right after this call for ContTbl.
            if (tbl.In(AppStartup.ContTbl))  //連絡テーブルには例外処理
            {
                // An empty file for this table is refused through CancelProc before any truncation
                // happens.
                if (Ui.RecordCount <= 0) AppStartup.Err.CancelProc(MessageTranslator.TransMsg(34792) + "\r\n" + MessageTranslator.TransMsg(22929));

                // With truncation, rows are posted directly with no sync or check step.
                if (truncateCheck.Checked)
                {
                    // ContTbl is truncated through SettingStore rather than Database.
                    SettingStore.TruncateTable(tbl, true);
                    try
                    {
                        Ui.Post(true, false, true);
                        // The transaction is committed here because ReadTextAll returns
                        // immediately after this call for ContTbl and never reaches its own
                        // EndTableTrans.
                        this.EndTableTrans(tbl, Uk);
                        AppStartup.Counter.Stop();
                        Dialogs.MsgS(MessageTranslator.TransMsg(15008) + "\r\n" + MessageTranslator.TransMsg(34794), null, null);
                        // The read flag is cleared before Saikidou is called with the current user
                        // id.
                        AppGlobals.ShuuchuuReading = false;
                        FormEnvironment.Saikidou("/Saikidou=" + AppGlobals.MyUserID + ",");
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // On a failed post the error is shown and the transaction is rolled back,
                        // but true is still returned.
                        Err.Show(MessageTranslator.TransMsg(34793), ex, 0);
                        this.RollbackTableTrans(tbl, Uk);
                        return true;
                    }
                }
                else
                {
                    // kensu and updcnvkensu become -1 only when the bulk insert or bulk update
                    // throws. inskensu and updconkensu hold the results of the row-by-row retries;
                    // a negative result is negated and appended to the pooled message.
                    kensu = 0;
                    inskensu = 0;
                    updconkensu = 0;
                    updcnvkensu = 0;
                    // Synchronizes Uj with the table, then sets Um. Setting Um makes ReadTextAll
                    // end its error loop with an empty message instead of the completion text.
                    this.SyncTable(Uj, tbl, false);
                    Um = true;
                    // Rows are inserted and updated only when the check-and-write step returns
                    // true; otherwise execution goes straight to merging errors and closing the
                    // transaction.
                    if (NewData_LogicNasiCheck_LogicAriWrite(Uj, tbl, Uk))
                    {
                        Ul = hasErrors;
                        AssignMissingIds(tbl);
                        AppStartup.Counter.EMsg(MessageTranslator.TransMsg(29678) + "\r\n" + MessageTranslator.TransMsg(29679));
                        AppStartup.Counter.CMsg2("Data Insert....", true);
                        try
                        {
                            // Bulk insert of the whole Ui set; this is skipped when Ui has no
                            // records.
                            if (Ui.ExistRecord)
                                Ui.Post(true, false, true);
                        }
                        catch (Exception ex)
                        {
                            // On failure, the partial work is rolled back with the error recorded
                            // and a fresh transaction is opened under the same name, so the retry
                            // below runs inside a transaction.
                            this.RollbackTableTransWithError(tbl, Uk, ex);
                            this.BeginTableTrans(tbl, Uk);
                            kensu = -1;
                        }
                        if (kensu < 0)
                        {
                            // Retries row by row, passing 3 and the "EResult" column name. The
                            // retry's database writes are then rolled back and the transaction
                            // reopened; only the pooled error remains, added when the result is
                            // negative.
                            inskensu = Ui.InsertAll(3, "EResult", "");
                            this.RollbackTableTrans(tbl, Uk);
                            this.BeginTableTrans(tbl, Uk);
                            if (inskensu < 0) { dbErrors.Pool(MessageTranslator.TransMsg(29680) + "\r\n" + MessageTranslator.TransMsg(2136) + (-inskensu).ToString()); }
                        }
                        AppStartup.Counter.CMsg2("Data Updating....", true);

                        updcnvkensu = 0;
                        try
                        {
                            // errorData carries the rows to update. It is posted in bulk the same
                            // way, with the same rollback-and-retry scheme through UpdateAll.
                            if (errorData.ExistRecord)
                                errorData.Post(true, false, true);
                        }
                        catch (Exception ex)
                        {
                            this.RollbackTableTransWithError(tbl, Uk, ex);
                            this.BeginTableTrans(tbl, Uk);
                            updcnvkensu = -1;
                        }
                        if (updcnvkensu < 0)
                        {
                            updconkensu = errorData.UpdateAll(3, "EResult");
                            this.RollbackTableTrans(tbl, Uk);
                            this.BeginTableTrans(tbl, Uk);
                            if (updconkensu < 0) { dbErrors.Pool(MessageTranslator.TransMsg(29681) + "\r\n" + MessageTranslator.TransMsg(2136) + (-updconkensu).ToString()); }
                        }
                        // Exit rule: a bulk step threw, yet neither retry returned a negative
                        // value. Example: kensu=-1, inskensu=0, updconkensu=0 calls Err.Exit.
                        // kensu=-1, inskensu=-2 only pools an error and does not exit.
                        if ((kensu < 0 || updcnvkensu < 0) && (inskensu >= 0 && updconkensu >= 0)) { AppStartup.Err.Exit(MessageTranslator.TransMsg(29682)); }
                        Database.DesNameHenkan(tbl);

                        AppStartup.Counter.ClearEMsg();
                    }
                    // WriteChangedTime is set before the pooled errors are merged into
                    // AppStartup.Err; each merged error adds one to ErrCount.
                    AppGlobals.WriteChangedTime = true;
                    foreach (DbOperationException err in dbErrors.ErrList)
                    {
                        AppStartup.Err.ErrList.Add(err);
                        AppStartup.Err.ErrCount += 1;
                    }
                    SharedState.ErrF.Return(null);
                    // ContTbl commits its own transaction here, after the errors have been
                    // collected.
                    this.EndTableTrans(tbl, Uk);
                    AppStartup.Counter.Stop();

                    Dialogs.MsgS(MessageTranslator.TransMsg(15008) + "\r\n" + MessageTranslator.TransMsg(34794), null, null);
                    AppGlobals.ShuuchuuReading = false;
                    FormEnvironment.Saikidou("/Saikidou=" + AppGlobals.MyUserID + ",");
                    return true;
                }
            }

            // Generic path: optional truncation through Database, then the SQL builder used for
            // writes is chosen by table (Records for MngeTbl, Database for most tables).
            if (truncateCheck.Checked)
                Database.TruncateTable(tbl, true);
            if (tbl == AppStartup.MngeTbl)
                this.SetDbControl((SqlBuilder)Records);
            else if (tbl == AppStartup.ContTbl)
                this.SetDbControl((SqlBuilder)SettingStore);
            else
                this.SetDbControl((SqlBuilder)Database);

            // When MonitorLib exists, the cached data for the imported table is cleared and its
            // key changed time rewritten. WriteChangedTime is held true during these writes and
            // reset to false afterwards.
            if (AppStartup.MonitorLib != null)
            {
                AppGlobals.WriteChangedTime = true;
                // Seik memory is cleared for any of these five tables, in addition to the
                // per-table cache cleared below.
                if (tbl == AppStartup.SeikTbl || tbl == AppStartup.ItemTbl || tbl == AppStartup.HeadTbl || tbl == AppStartup.SectTbl || tbl == AppStartup.PrtsTbl)
                    AppStartup.MonitorLib.SeikMemoryClearMemory();
                if (tbl == AppStartup.ItemTbl || tbl == AppStartup.HeadTbl)
                {
                    AppStartup.MonitorLib.ItemMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XITEM", null);
                    // An item import empties DKakuKakuList here; the update step below applies and
                    // clears whatever entries it holds when the update is posted.
                    if (tbl == AppStartup.ItemTbl)
                        MessageService.FieldWriter.DKakuKakuList.Clear();
                }
                else if (tbl == AppStartup.SectTbl)
                {
                    AppStartup.MonitorLib.SectMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XSECT", null);
                }
                else if (tbl == AppStartup.PrtsTbl)
                {
                    AppStartup.MonitorLib.PrtsMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XPRTS", null);
                }
                else if (tbl == AppStartup.ChngTbl)
                {
                    AppStartup.MonitorLib.ChngMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XCHNG", null);
                }
                else if (tbl == AppStartup.SeikTbl)
                {
                    AppStartup.MonitorLib.SeikMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XSEIK", null);
                }
                else if (tbl == AppStartup.CustTbl)
                {
                    AppStartup.MonitorLib.CustMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XCUST", null);
                }
                else if (tbl == AppStartup.CurrTbl)
                {
                    AppStartup.MonitorLib.CurrMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XCURR", null);
                }
                else if (tbl == AppStartup.WorkTbl)
                {
                    AppStartup.MonitorLib.WorkMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XWORK", null);
                }
                else if (tbl == AppStartup.PackTbl)
                {
                    AppStartup.MonitorLib.PackMemory.ClearMemory();
                    SettingStore.WriteKeyChangedTime("XPACK", null);
                }
                AppGlobals.WriteChangedTime = false;
            }

            // Same sync and check sequence as the ContTbl path, preceded by a progress message.
            AppStartup.Counter.CMsg2("Data Checking....", true);
            this.SyncTable(Uj, tbl, false);
            Um = true;
            if (NewData_LogicNasiCheck_LogicAriWrite(Uj, tbl, Uk))
            {
                Ul = hasErrors;
                AssignMissingIds(tbl);
                // Precedence: !isTranMode || (!tbl.In(...) && !UsePreferredPayableForm). Outside
                // transaction mode, rows are always written here. In transaction mode, the listed
                // transaction tables and the preferred payable form skip this block. Example:
                // isTranMode true with tbl == SlipTbl gives false, so nothing is posted here.
                if (!isTranMode || !tbl.In(AppStartup.SActTbl, AppStartup.PActTbl, AppStartup.RActTbl, AppStartup.HActTbl, AppStartup.SlipTbl, AppStartup.ReceTbl, AppStartup.SeibTbl, AppStartup.ProjTbl) && !UsePreferredPayableForm)
                {
                    AppStartup.Counter.EMsg(MessageTranslator.TransMsg(29678) + "\r\n" + MessageTranslator.TransMsg(29679));
                    AppStartup.Counter.CMsg2("Data Insert....", true);
                    kensu = 0;
                    updcnvkensu = 0;
                    inskensu = 0;
                    updconkensu = 0;
                    try
                    {
                        // The alternate stock form never bulk-inserts; its rows go only through
                        // the update step.
                        if (Ui.ExistRecord && !UseAlternateStockForm)
                            Ui.Post(true, false, true);
                    }
                    catch (Exception ex)
                    {
                        this.RollbackTableTransWithError(tbl, Uk, ex);
                        this.BeginTableTrans(tbl, Uk);
                        kensu = -1;
                    }
                    if (kensu < 0)
                    {
                        inskensu = Ui.InsertAll(3, "EResult", "");
                        this.RollbackTableTrans(tbl, Uk);
                        this.BeginTableTrans(tbl, Uk);
                        if (inskensu < 0) { dbErrors.Pool(MessageTranslator.TransMsg(29680) + "\r\n" + MessageTranslator.TransMsg(2136) + (-inskensu).ToString()); }
                    }
                    AppStartup.Counter.CMsg2("Data Updating....", true);

                    updcnvkensu = 0;
                    try
                    {
                        if (errorData.ExistRecord)
                        {
                            // Precedence: !UseAlternateStockForm || (UseAlternateStockForm &&
                            // !DoUpdateCheck && (TanaStartDate set || CanInputZaikTana)). So for
                            // the alternate stock form, the update is posted only when
                            // DoUpdateCheck is off and either a stock date or input permission is
                            // present.
                            if (!UseAlternateStockForm || UseAlternateStockForm && !AppConfig.DoUpdateCheck && (TextExtensions.isNotNull(AppStartup.Network.TanaStartDate) || AppStartup.Network.CanInputZaikTana))
                            {
                                errorData.Post(true, false, true);
                                // After an item update, each DKakuKakuList entry writes
                                // RoundedValue to DKAKU and RoundingStep to KAKU for the item
                                // whose CODE equals the key, and stamps the input date. The list
                                // is then cleared so its entries are not applied again.
                                if (tbl == AppStartup.ItemTbl && MessageService.FieldWriter.DKakuKakuList.Count > 0)
                                {
                                    foreach (KeyValuePair<string, RoundingPair> pair in MessageService.FieldWriter.DKakuKakuList)
                                    {
                                        Database.ExeSQL("update " + AppStartup.ItemTbl + " set DKAKU=" + AppStartup.LedgerDb.ParenthesizeNumber(pair.Value.RoundedValue) + ",KAKU=" + AppStartup.LedgerDb.ParenthesizeNumber(pair.Value.RoundingStep) + AppStartup.LedgerDb.SetInputDate(false) + " where CODE=" + AppStartup.LedgerDb.QuoteValue(pair.Key));
                                    }
                                    MessageService.FieldWriter.DKakuKakuList.Clear();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        this.RollbackTableTransWithError(tbl, Uk, ex);
                        this.BeginTableTrans(tbl, Uk);
                        updcnvkensu = -1;
                    }
                    if (updcnvkensu < 0)
                    {
                        updconkensu = errorData.UpdateAll(3, "EResult");
                        this.RollbackTableTrans(tbl, Uk);
                        this.BeginTableTrans(tbl, Uk);
                        if (updconkensu < 0) { dbErrors.Pool(MessageTranslator.TransMsg(29681) + "\r\n" + MessageTranslator.TransMsg(2136) + (-updconkensu).ToString()); }
                    }
                    // Same exit rule as in the ContTbl path.
                    if ((kensu < 0 || updcnvkensu < 0) && (inskensu >= 0 && updconkensu >= 0)) { AppStartup.Err.Exit(MessageTranslator.TransMsg(29682)); }
                    Database.DesNameHenkan(tbl);

                    AppStartup.Counter.ClearEMsg();
                }
            }
            // Errors are merged for every non-ContTbl table, whether or not the write block ran;
            // the transaction stays open for ReadTextAll to end.
            AppGlobals.WriteChangedTime = true;
            foreach (DbOperationException err in dbErrors.ErrList)
            {
                AppStartup.Err.ErrList.Add(err);
                AppStartup.Err.ErrCount += 1;
            }
            SharedState.ErrF.Return(null);
            return true;
        }

        /// <summary>
        /// Reads every checked file into its table in two passes: the first handles only XCURR, the
        /// second every other checked file. Returns true early when DoingCancel returns true.
        /// Returns false on a mixed XCONT selection, a failed calendar check, an exception,
        /// ShuuchuuReading being cleared mid-run, or a grid-only load. tbl and FName return the
        /// last table and file touched, which OnReadClick uses to load the result grid.
        /// </summary>
        public bool ReadTextAll(bool FromETeik, bool _Uwagaki, out string tbl, out string FName, out bool _KBanMsg, bool SeikUwagaki, bool GridHyouji = false)
        {
            FName = "";
            tbl = "";
            _KBanMsg = false;
            if (Dialogs.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtTextRead, false, isTranMode)) return true;
            //
            AppGlobals.NeedMCaleOpen = false;
            // XCONT may not be read together with any other table; that combination is refused
            // before anything is opened.
            bool SomeTable = false,TranTable = false;
            foreach (FileItem File in tableTxtList)
            {
                if(File.Checked)
                {
                    if(File.Name == "XCONT") TranTable = true;
                    else SomeTable = true;
                }
            }
            if(SomeTable & TranTable)
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(34795), null, null);
                return false;
            }
            //
            string PlName = "";
            // VZF ensures the calendar check at the start of the transaction tables runs at most
            // once per call.
            bool VZF = true;
            try
            {
                FormEnvironment.ChangeMenuBtnColor(true);
                // BeginLoop pairs with the EndLoop after the passes. dbErrors is emptied so that
                // only this run's pooled errors get merged.
                AppStartup.Err.BeginLoop();
                dbErrors.ErrList.Clear();  //InsertプールErrを初期化する
                this.ReadHeaderNotes(ref henkanTable);

                // Lookup data is loaded only if still empty; it is reloaded below after each of
                // these tables is imported.
                if (itemData.RecordCount == 0) { SetItemData(); }
                if (headData.RecordCount == 0) { SetHeadData(); }
                if (sectData.RecordCount == 0) { SetSectData(); }
                if (custData.RecordCount == 0) { SetCustData(); }

                // The progress total is the number of checked tables; Counter.Count is called once
                // per file actually processed.
                AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(26198), CountCheckedTables(), "", true, false);
                resultGrid.Rows.Clear();  //明細初期化

                bool isChkAutoTask1 = false;
                Boolean PRIOCALE = false;
                Dialogs.DoingSet(AppGlobals.DoingType.dtTextRead, isTranMode);
                AppGlobals.ShuuchuuReading = true;
                AppGlobals.TextReadWrite = true;
                AppGlobals.IsLogicNasiTextRead = !isTranMode;
                // Two passes over the same list. PRIOCALE is false on the first pass and true on
                // the second, because it is set at the end of each pass.
                for(int ocnt = 0; ocnt < 2;ocnt ++)
                {
                    foreach (FileItem File in tableTxtList)
                    {
                        // If ShuuchuuReading has been cleared during the run, the form is closed
                        // and false is returned.
                        if (!AppGlobals.ShuuchuuReading)
                        {
                            this.Close();
                            return false;
                        }
                        // On the second pass, the first transaction-kind entry (other than the
                        // three special file names) triggers FormEnvironment.CaleCheck once. The
                        // test comes before the Checked test, so an unchecked entry can trigger
                        // it. A failed check returns false.
                        if (PRIOCALE && VZF && File.Name != ExcludedTableOne && File.Name != AlternatePayableKey && File.Name != "XSEIK"
                            && AppStartup.Teigi.GetTable(File.Name).TableKind.In(TTableKind.Transaction, TTableKind.HaisTran, TTableKind.SrvcTran))
                        {
                            VZF = false;
                            if (!FormEnvironment.CaleCheck(true)) return false;
                        }
                        if (File.Checked)
                        {
                            // XCURR is processed only on the first pass and every other file only
                            // on the second. Example: with XCURR and XITEM checked, pass one reads
                            // XCURR and pass two reads XITEM.
                            if ((File.Name == "XCURR" & !PRIOCALE) || (File.Name != "XCURR" & PRIOCALE))  //先にXCURR(通貨マスタ)を更新
                            {
                                FName = this.BuildFullPath(File.FileName);
                                PlName = FName + MessageTranslator.TransMsg(26199);
                                AppStartup.Counter.Count();
                                // The three form flags are reset for each file and set by the
                                // mapping below; ImportTableRecords and the catch block read them.
                                UseAlternateStockForm = false;
                                UsePreferredPayableForm = false;
                                UseEditPayableForm = false;
                                // Special file names map onto another table's schema:
                                // ExcludedTableOne onto XZAIK, AlternatePayableKey and
                                // PactTableName onto XPACT, each with its own flag.
                                if (File.Name == ExcludedTableOne)
                                {
                                    tbl = AppStartup.Teigi.GetTable("XZAIK").SchemaTable;
                                    UseAlternateStockForm = true;
                                }
                                else if (File.Name == AlternatePayableKey)
                                {
                                    tbl = AppStartup.Teigi.GetTable("XPACT").SchemaTable;
                                    UsePreferredPayableForm = true;
                                }
                                else if (File.Name == PactTableName)
                                {
                                    tbl = AppStartup.Teigi.GetTable("XPACT").SchemaTable;
                                    UseEditPayableForm = true;
                                }
                                else tbl = AppStartup.Teigi.GetTable(File.Name).SchemaTable;

                                AppStartup.Counter.Start(AppStartup.Teigi.GetTable(tbl).TableCaption, 0, "", true);
                                AppStartup.Counter.CMsg(File.FileName);

                                // forceWrite marks the Seik table in transaction mode. It disables
                                // the one-record shortcut below and suppresses the grid hint in
                                // the error message.
                                forceWrite = isTranMode && tbl == AppStartup.SeikTbl;
                                // The transaction name is the file path plus a suffix; every
                                // commit and rollback for this file must use the same PlName.
                                this.BeginTableTrans(tbl, PlName);
                                if (isTranMode)
                                {
                                    // In transaction mode, files whose caption matches these
                                    // messages are refused through Err.Exit when the matching
                                    // option is off.
                                    if (!AppStartup.Opt.Jyuchuu && File.Caption.In(MessageTranslator.TransMsg(11848), MessageTranslator.TransMsg(9110)))
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(36715));
                                    if (!AppStartup.Opt.Haraidasi && File.Caption.In(MessageTranslator.TransMsg(14182)))
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(36716));
                                }

                                // The owning entry form receives the current data holder and a new
                                // DepartmentChangeService built over its holder list before any
                                // import checks run.
                                DataEntryForm FrmOwn = OwnerForm(tbl, currentDataHolder);
                                FrmOwn.DhList.Add(currentDataHolder);
                                FrmOwn.MasterChecker = new DepartmentChangeService(FrmOwn.DhList);

                                // isLocked is true for overwrite or alternate stock imports,
                                // except for MngeTbl, and is always true for SeikTbl when
                                // SeikUwagaki is set.
                                isLocked = (_Uwagaki || UseAlternateStockForm) && tbl.NotIn(AppStartup.MngeTbl);
                                if (tbl == AppStartup.SeikTbl & SeikUwagaki) isLocked = true;

                                if (tbl == AppStartup.ReceTbl)
                                    AppGlobals.ReadingRece = true;

                                // Precedence: (isTranMode && Slip or Rece) || SeikTbl. The run
                                // exits if SeikTbl has no " Cale" row for NotNextBumo and
                                // Cale2SeikWithHolidayChk for today also fails.
                                if (isTranMode && tbl.In(AppStartup.SlipTbl, AppStartup.ReceTbl) || tbl.In(AppStartup.SeikTbl))
                                {
                                    SeikCalendarSync cale = new SeikCalendarSync();
                                    if (TextExtensions.isNull(Database.GetStr("select CODE from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(" Cale") + " and BUMO=" + Database.QuoteValue(" Cale") + " and SKUBU=-1 and NEXTBUMO=" + Database.QuoteValue(AppGlobals.NotNextBumo)))
                                        && !cale.Cale2SeikWithHolidayChk(AppGlobals.Today19S, false, true))
                                    {
                                        SharedState.ErrF.Return(null);
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(29677));
                                    }
                                }

                                // insertData and errorData are both filled from GetAllData for the
                                // table. ImportTableRecords posts insertData as Ui and uses
                                // errorData in its update step.
                                insertData = Dialogs.GetAllData(tbl);
                                errorData = Dialogs.GetAllData(tbl);

                                AppStartup.Counter.CMsg2("Reading....", true);
                                // ImportFile always runs first. Precedence: ImportFile ||
                                // ((isTranMode && !forceWrite && SetTransactionOneRecord) &
                                // isChkAutoTask1 && !GridHyouji). Rows are therefore also posted
                                // when ImportFile returns false but one-record mode has set
                                // isChkAutoTask1, unless only the grid is wanted.
                                if (this.ImportFile(tbl, FName, ref isChkAutoTask1)
                                    || (isTranMode && !forceWrite && AppConfig.SetTransactionOneRecord) & isChkAutoTask1 && !GridHyouji)
                                {
                                    // Grid display stops after the first file that loads: the
                                    // transaction is ended and false returned, so OnReadClick
                                    // shows the result grid.
                                    if (GridHyouji)
                                    {
                                        this.EndTableTrans(tbl, PlName);
                                        return false;
                                    }
                                    this.ImportTableRecords(insertData, FrmOwn, PlName, out hasErrors, ref isChkAutoTask1);
                                    // For ContTbl, ImportTableRecords has already committed and
                                    // called Saikidou, so the run ends here.
                                    if (tbl.In(AppStartup.ContTbl)) return true;
                                }
                                // Done is set even when ImportFile returned false and nothing was
                                // posted.
                                File.Done = true;
                                if (DoUpdateCheckBox.Checked && tbl == AppStartup.PrtsTbl)
                                {
                                    AccountingFormatter kiso = new AccountingFormatter(AppConfig);
                                    kiso.OyakSetAll();
                                }
                                // The file's transaction is committed after the PrtsTbl follow-up,
                                // so OyakSetAll runs inside it.
                                this.EndTableTrans(tbl, PlName);

                                // Lookup data is refreshed after its table is replaced, so later
                                // files in this run see the new rows.
                                if (tbl == AppStartup.ItemTbl) SetItemData();
                                if (tbl == AppStartup.HeadTbl) SetHeadData();
                                if (tbl == AppStartup.SectTbl) SetSectData();
                                if (tbl == AppStartup.CustTbl) SetCustData();
                                //最終伝票№登録
                                if (tbl == AppStartup.SlipTbl) SettingStore.ResetLastPOrderSlip(isTranMode);
                                // Stored last numbers are recomputed from the data just read:
                                // GetMaxOrderNum with 17 and 29 for picks, and 27 for payments.
                                if (tbl == AppStartup.PickTbl) { AppConfig.LastNumOrderPick = Dialogs.GetMaxOrderNum(17); AppConfig.LastNumOrderSPick = Dialogs.GetMaxOrderNum(29); }
                                if (tbl == AppStartup.PaySTbl) AppConfig.LastNumOrderPay = Dialogs.GetMaxOrderNum(27);
                                // Tables listed in IDTbls get SetLastID_ToCont, except the three
                                // excluded tables.
                                if (Database.IDTbls.ContainsKey(tbl) && tbl.NotIn(AppStartup.AActTbl, AppStartup.ATrnTbl, AppStartup.GnkLTbl))
                                    SettingStore.SetLastID_ToCont(tbl, false);
                                AppStartup.Counter.Stop();
                            }
                            // In transaction mode, a read file can be renamed. An empty configured
                            // extension becomes null, which makes Path.ChangeExtension strip the
                            // extension. An existing target is deleted first so File.Move does not
                            // fail, and File.Exists skips a path that is no longer there.
                            if (isTranMode && AppConfig.DoChangeExtension)
                            {
                                string exn = AppConfig.ChangeExtensionName; if (TextExtensions.isNull(exn))
                                    exn = null;
                                if (System.IO.File.Exists(FName))
                                {
                                    string savn = System.IO.Path.ChangeExtension(FName, exn);
                                    if (System.IO.File.Exists(savn))
                                        System.IO.File.Delete(savn);
                                    System.IO.File.Move(FName, savn);
                                }
                            }
                        }
                        //
                        if (AppGlobals.ReadingRece)
                            AppGlobals.ReadingRece = false;
                    }
                    PRIOCALE = true;
                }

                //
                SharedState.ErrF.Return(null);
                AppGlobals.TextReadWrite = false;
                AppGlobals.ShuuchuuReading = false;
                AppGlobals.IsLogicNasiTextRead = false;
                AppStartup.Counter.Stop();
                // isChkAutoTask1 is set by ImportFile, or by ImportTableRecords once it reaches
                // its sync step. When true, the loop ends with no message; otherwise it ends with
                // the completion message.
                if(isChkAutoTask1)
                {
                    AppStartup.Counter.Stop();
                    AppStartup.Err.EndLoop("");
                }
                else AppStartup.Err.EndLoop(MessageTranslator.TransMsg(26203));
                return true;
            }
            catch (Exception ex)
            {
                // When NeedMCaleOpen was set during the run, the open transaction is rolled back
                // on the builder and true is returned without any error message.
                if (AppGlobals.NeedMCaleOpen)
                {
                    ((SqlBuilder)Database).RBTrans(PlName);
                    return true;
                }
                // The message uses the table caption, or a fixed caption for the alternate stock
                // and preferred payable forms, since tbl then holds the shared schema table.
                string tblName = AppStartup.Teigi.GetTable(tbl).TableCaption;
                if (UseAlternateStockForm) tblName = MessageTranslator.TransMsg(29667);
                else if (UsePreferredPayableForm) tblName = MessageTranslator.TransMsg(29668);
                string errmsg = tblName + MessageTranslator.TransMsg(26204);
                // Hints are added only for interactive reads. One is added when gridData has rows,
                // unless forceWrite is set or an alternate stock import lacks a stock date and
                // input permission. A different hint is added when gridData is empty.
                if (!FromETeik && !this.SkipErrMsg)
                {
                    if (gridData.RecordCount > 0)
                    {
                        if (!forceWrite && (!UseAlternateStockForm || TextExtensions.isNotNull(AppStartup.Network.TanaStartDate) || AppStartup.Network.CanInputZaikTana))
                            errmsg += "\r\n" + MessageTranslator.TransMsg(26205);
                    }
                    else
                        errmsg += "\r\n" + MessageTranslator.TransMsg(34796);
                }
                // Automatic tasks roll back and log the message, to ErrForDB when it is set.
                // Interactive runs show it through ShowTableTransError, which receives PlName.
                if (AppGlobals.AutoTask.On)
                {
                    this.RollbackTableTrans(tbl, PlName);
                    if (TextExtensions.isNotNull(ErrorHandler.ErrForDB))
                        ErrorHandler.ErrForDB.WriteToLog(errmsg, true);
                    else
                        AppStartup.Err.WriteToLog(errmsg, true);
                }
                else
                {
                    this.ShowTableTransError(tbl, errmsg, ex, PlName);
                }
                return false;
            }
            finally
            {
                // Runs on every exit, including the early returns inside the loop, and clears the
                // state set for the run; WriteChangedTime is left true.
                AppStartup.Err.Clear();
                AppGlobals.TextReadWrite = false;
                AppGlobals.ShuuchuuReading = false;
                Dialogs.DoingReset(AppGlobals.DoingType.dtTextRead, isTranMode);
                AppGlobals.WriteChangedTime = true;
                AppGlobals.IsLogicNasiTextRead = false;
                AppGlobals.ReadingRece = false;
                AppGlobals.Cale2SeikRead = false;
                AppStartup.Counter.StopAbs();
                FormEnvironment.ChangeMenuBtnColor(false);
            }
        }

        /// <summary>
        /// Decides whether a read may start. When IsETxtRead is set and another user is present,
        /// the read is refused with a message if truncation is checked or any checked table falls
        /// outside the master, admin and summary kinds and the three listed tables. For either read
        /// kind, the other forms must then close through CloseAllFormEx. If execution reaches the
        /// last line, other is true.
        /// </summary>
        public bool CheckTxtRead(Form Frm, Boolean IsETxtRead, Boolean IsETranTxtRead, Boolean FromETeik = false)
        {
            Boolean other = true;
            if (IsETxtRead && Dialogs.ExistAnotherUser(false, "", false))
            {
                if (truncateCheck.Checked)
                {
                    other = false;
                }
                else
                {
                    string tblName = "";
                    foreach (FileItem File in tableTxtList)
                    {
                        if (File.Checked)
                        {
                            // Special file names map as in ReadTextAll, so the check looks at
                            // XZAIK or XPACT for them.
                            if (File.Name == ExcludedTableOne){ tblName = AppStartup.Teigi.GetTable("XZAIK").SchemaTable; }
                            else if (File.Name == AlternatePayableKey){  tblName = AppStartup.Teigi.GetTable("XPACT").SchemaTable; }
                            else tblName = AppStartup.Teigi.GetTable(File.Name).SchemaTable;
                            if (AppStartup.Teigi.GetTable(tblName).TableKind.NotIn(TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri, TTableKind.Shuukei)
                                && tblName.NotIn(AppStartup.AActTbl, AppStartup.ATrnTbl, AppStartup.UserTbl))
                                other = false;
                        }
                    }
                }
                if (!other)
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(34337) + "\r\n" + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(34338) + "\r\n" + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(34797) + "\r\n" + MessageTranslator.TransMsg(34340) + "\r\n" + MessageTranslator.TransMsg(29429) + "\r\n" + MessageTranslator.TransMsg(22944), null, null);
                    return false;
                }
            }
            if ((IsETxtRead || IsETranTxtRead) && !FormEnvironment.CloseAllFormEx(Frm, !FromETeik, true, true))
                return false;
            return other;
        }

        /// <summary>
        /// Handles both DoButton and ShowGridButton, telling them apart by sender. The action
        /// buttons are disabled for the run and re-enabled in finally, even after an early return.
        /// </summary>
        private void OnReadClick(object ss, EventArgs st)
        {
            try
            {
                DoButton.Enabled = false;
                ShowGridButton.Enabled = false;
                KaijyoButton.Enabled = false;
                FromGridButton.Enabled = false;
                DelGridButton.Enabled = false;
                WriteCsvButton.Enabled = false;
                // A folder typed but not yet confirmed is applied by simulating Enter, which
                // rebuilds the file list before the checked files are counted.
                if (AppConfig.ReadFolder != EdtFolder._StrVal)
                    EdtFolder_KeyDown(ss, new KeyEventArgs(Keys.Return));
                GridTxt.EndEdit();
                ErrorEdit.DataBindings.Clear();  //DataBindings残るエラー対策
                ErrorEdit.Text = "";
                ReadFileEdit.Text = "";
                ReadFileEdit.Visible = false;

                AppGlobals.TextReadNoNote = !isTranMode;
                int tnenn = CountCheckedTables();
                // Grid display works on one table at a time. With more than one table, or with
                // none checked, a message is shown and nothing runs.
                if (ss == ShowGridButton && tnenn > 1)
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(35910), null, null);
                    return;
                }
                if (tnenn == 0) { Dialogs.MsgS(MessageTranslator.TransMsg(32438), null, null); return; }

                // DeleteAllPlan must succeed before anything else happens; its argument tells
                // whether the write button was pressed.
                if (!PlanItem.DeleteAllPlan(ss == DoButton)) return;

                String daki = "";
                if (ss == DoButton)
                {
                    // Passes whether this form is the main Instance or the TxtReadForm instance as
                    // the read kind.
                    if (!CheckTxtRead(this, (this == Instance), ((object)this == TxtReadForm.Instance), false)) return;
                    // The confirmation text depends on whether a result grid is already loaded;
                    // when the update checkbox is off, an extra line is prefixed or appended.
                    if (resultGrid.RowCount == 0)
                    {
                        if (!DoUpdateCheckBox.Checked) daki = MessageTranslator.TransMsg(29683) + "\r\n";
                        if (!Dialogs.MsgDlg(daki + tnenn.ToString() + MessageTranslator.TransMsg(26197), null))
                            return;
                    }
                    else
                    {
                        if (!DoUpdateCheckBox.Checked) daki = "\r\n" + MessageTranslator.TransMsg(29684);
                        if (!Dialogs.MsgDbl(MessageTranslator.TransMsg(29685) + daki, null))
                            return;
                    }
                }
                else if (PlanEditorForm.Current != null)
                {
                    ((Form)PlanEditorForm.Current).Close();
                }
                // Transaction mode without the one-record setting asks for one more confirmation.
                if (isTranMode && !AppConfig.SetTransactionOneRecord && !Dialogs.MsgDlg(MessageTranslator.TransMsg(38890) + "\r\n\r\n" + MessageTranslator.TransMsg(38891) + "\r\n" + MessageTranslator.TransMsg(38892), null))
                    return;

                AppGlobals.ShuuchuuReading = true;
                resultGrid.DataSource = null;

                bool kbanMsg;
                // ShuuchuuReading is set before the call; ReadTextAll closes the form if the flag
                // becomes false mid-run.
                bool done = ReadTextAll(false, uwagakiCheck.Checked, out currentTable, out fileName, out kbanMsg, SeikUwagakiCheckBox.Checked, ss == ShowGridButton);
                if (DesNameConvertCheckBox.Checked)
                    Database.DesNameHenkan("");
                // A false result (an error or a grid-only load) makes the grid buttons visible and
                // loads rows for the last table and file.
                if (!done)
                {
                    this.SetButtonsVisible(true);
                    LoadResultGrid(currentTable, fileName, false);
                }
                else if (kbanMsg)
                {
                    AppStartup.Err.EndLoop(MessageTranslator.TransMsg(688) + "\r\n" + MessageTranslator.TransMsg(44771) + "\r\n" + MessageTranslator.TransMsg(34341) + "\r\n" + MessageTranslator.TransMsg(33210) + "\r\n" + MessageTranslator.TransMsg(29686));
                }
                else if (!AppConfig.DevelopMode) AppStartup.Err.EndLoop(MessageTranslator.TransMsg(26202));
                GridTxt.Refresh();
            }
            finally
            {
                DoButton.Enabled = true;
                ShowGridButton.Enabled = true;
                KaijyoButton.Enabled = true;
                FromGridButton.Enabled = true;
                DelGridButton.Enabled = true;
                WriteCsvButton.Enabled = true;

                AppGlobals.ShuuchuuReading = false;
                AppGlobals.TextReadNoNote = false;
            }
        }

        private void OnCloseClick(object su, EventArgs sv) => Close();

        /// <summary>
        /// Recomputes the grid widths on resize, passing 2 and 0 to SetGridWidth unchanged.
        /// </summary>
        private void OnGridResize(object sw, EventArgs sx)
            => FormEnvironment.SetGridWidth(GridTxt, 2, 0);

        /// <summary>
        /// 読込対象ファイルチェックをすべて解除
        /// </summary>
        public void BtnKaijyo_Click(object sender, EventArgs e)
        {
            tableTxtList.ForEach(File => File.Checked = false);
            GridTxt.Refresh();

            // Also clears the four category checkboxes.
            MasterCheckBox.Checked = false;
            KanriCheckBox.Checked = false;
            TransCheckBox.Checked = false;
            ShuukeiCheckBox.Checked = false;
        }

        /// <summary>
        /// フォルダ選択
        /// </summary>
        private void OnSelectFolder(object sy, EventArgs sz)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.Description = MessageTranslator.TransMsg(29687) + "\r\n" + MessageTranslator.TransMsg(29688) + EdtFolder._StrVal;
            //ルートフォルダ
            folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;
            //デフォルトパス
            folderDlg.SelectedPath = EdtFolder._StrVal;

            //ダイアログ表示
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                EdtFolder._StrVal = folderDlg.SelectedPath;
                EdtFolder.Focus();

                // Rebuilds the file list and stores the new folder through EdtFolder_KeyDown, then
                // unchecks every entry.
                EdtFolder_KeyDown(sy, null);

                //すべて解除  
                BtnKaijyo_Click(sy, sz);

                // With UseSameFolder set and the write form shown, the same folder is pushed to
                // the write form. It is passed through its button sender, so its list rebuilds
                // even with a null key event.
                if (AppConfig.UseSameFolder && FormEnvironment.Appeared(TextWriteForm.MainForm))
                {
                    TextWriteForm.MainForm.EdtFolder._StrVal = EdtFolder._StrVal;
                    TextWriteForm.MainForm.EdtFolder_KeyDown(TextWriteForm.MainForm.EdtFolder.TEditBtnBtn0, null);
                    TextWriteForm.MainForm.BtnKaijyo_Click(sy, sz);
                }
            }
        }

        /// <summary>
        /// 読込フォルダが編集された時
        /// </summary>
        public void EdtFolder_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts on the embedded button or on Enter. The list is rebuilt from the configured
            // file list for the current mode.
            if (sender == EdtFolder.TEditBtnBtn0 || e.KeyCode == Keys.Return)
            {
                tableTxtList.Clear();
                string astrFileList = isTranMode ? AppConfig.ReadTransTextFiles : AppConfig.ReadTextFiles;

                CreateTableList(tableTxtList, astrFileList);

                GridTxt.Refresh();

                // TxtReadForm keeps its own folder setting unless UseSameFolderTran is on;
                // otherwise ReadFolder is used. Each setting is written only when its value
                // changes.
                if (this is TxtReadForm && !AppConfig.UseSameFolderTran)
                {
                    if (AppConfig.TranTextReadFolder != EdtFolder._StrVal)
                        AppConfig.TranTextReadFolder = EdtFolder._StrVal;
                }
                else if (AppConfig.ReadFolder != EdtFolder._StrVal)
                    AppConfig.ReadFolder = EdtFolder._StrVal;
            }
        }

        /// <summary>
        /// Shows or hides the grid action controls; OnReadClick shows them after a grid load.
        /// </summary>
        private void SetButtonsVisible(bool ta)
        {
            FromGridButton.Visible = ta;
            WriteCsvButton.Visible = ta;
            DelGridButton.Visible = ta;
            ReadFileEdit.Visible = ta;
        }

        #region IDEcol

        /// <summary>
        /// In transaction mode, an edited cell is reprocessed only when its value changes. The
        /// value is read from gridData before EndEdit commits the edit, then compared with the
        /// committed value through ConvS.
        /// </summary>
        private void OnGridCellValidating(object tb, DataGridViewCellValidatingEventArgs tc)
        {
            if (!isTranMode) return;

            int apgs = tc.RowIndex;  //カレントレコード
            // gridData must point at the edited row before GetVal reads from it.
            gridData.CurrentIndex = apgs;
            string thnPrp = ((DataGridView)tb).Columns[tc.ColumnIndex].DataPropertyName;
            object tvar = gridData.GetVal(thnPrp);
            resultGrid.EndEdit();  //編集終了 
            if (Dialogs.ConvS(tvar,false) == Dialogs.ConvS(gridData.GetVal(thnPrp),false))
            {
                return;  //編集セルの値が変化していないときは何もしない
            }

            this.ProcessRow(apgs);
        }

        /// <summary>
        /// Runs ProcessRow on every row of gridData's table, in order.
        /// </summary>
        private void RefreshAllRows()
        {
            for (int tfrCnt = 0; tfrCnt < gridData.Table.Rows.Count; tfrCnt++)
            {
                this.ProcessRow(tfrCnt);
            }
        }

        #endregion
    }
}
