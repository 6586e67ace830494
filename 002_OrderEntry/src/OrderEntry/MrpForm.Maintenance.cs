/*
 * Maintenance handlers for the planning form: a CSV export of the plan rows, grid edit and
 * double-click handling, show and close hooks, and menu actions that rebuild, check or delete rows
 * of the SeikTbl table. The export takes the SKUBU=0 rows loaded in the main grid and writes one
 * CSV row for each record and each period in a start-to-end range. That range is resolved from two
 * date fields and clamped to periods 1..Maxb. Most database actions follow one sequence: confirm,
 * BeginTrans, LockWithSQLStr on the affected codes, ExeSQL, then EndTrans, with RBTransErr on any
 * exception. A finally block then calls Redisplay(0) and MouseD, so the grid refreshes and the
 * cursor is restored whether the work committed or rolled back.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using AlneNix;

namespace OrderEntry
{
    public partial class MrpForm : DataEntryForm
    {
        #region 計画CSV出力

        /// <summary>
        /// Turns each plan record's PV1..PVn columns into separate CSV rows, one per period in the
        /// chosen range. Each row carries the record's key columns, the period date, the quantity
        /// and two flags showing whether that period is already confirmed.
        /// </summary>
        void ExportSeikPlanCsv(object sender, EventArgs e)
        {
            // Runs only from the main tab, because the data it exports comes from MainDh.
            if (TabCntMain.SelectedTab != TabMain)
            {
                AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(47124));
                return;
            }

            //存在チェック
            if (MainDh.Database.Table.Select("SKUBU=0").Length == 0)
            {//０ってこと。ひとつも。
                // No SKUBU=0 row is loaded, so there is nothing to export.
                AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(31179));
                return;
            }

            // When checked, periods with a zero quantity are still written; otherwise they are
            // skipped in the row loop below.
            var VolSignage = chkWriteZero.Checked;
            // Collects notices about dates that had to be moved into range; they are shown once,
            // before the export is confirmed.
            var Bikou = "";

            int SinAll1;
            int SinAll2;
            int findResult;

            string dir, ext, fileName;

            // Maps the start date to a period index. A findResult of -1 clamps the start to period
            // 1 and a result of 1 clamps it to Maxb; any other result keeps the returned index.
            SinAll1 = AppStartup.Ui.CaleFindNewNr(seikByDayStartDate._StrVal, -1, out findResult);
            if (findResult == -1)
            {
                //０．新規。
                var dateText = AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDateFromPV("PV1"));
                Bikou = AlneNix.MessageTranslator.TransMsg(47125) + "\r\n" + AlneNix.MessageTranslator.TransMsg(22987) + dateText;
                // Writes the clamped date back into the field, so the screen shows the range
                // actually exported.
                seikByDayStartDate.SetStrVal(dateText);
                SinAll1 = 1;
            }
            else if (findResult == 1)
            {
                //１．末尾一括
                var dateText = AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDateFromPV("PV" + AlneNix.AppGlobals.Maxb.ToString()));
                Bikou = AppStartup.Ui.BetweenAddStr("\r\n\r\n", Bikou, AlneNix.MessageTranslator.TransMsg(47126) + "\r\n" +
                    AlneNix.MessageTranslator.TransMsg(33779) + dateText);
                seikByDayStartDate.SetStrVal(dateText);
                SinAll1 = AlneNix.AppGlobals.Maxb;
            }

            // Resolves the end date the same way: a result of 1 clamps to Maxb and -1 clamps to
            // period 1.
            SinAll2 = AppStartup.Ui.CaleFindNewNr(endDateField._StrVal, -1, out findResult);
            if (findResult == 1)
            {
                //１．末尾一括
                var dateText = AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDateFromPV("PV" + AlneNix.AppGlobals.Maxb.ToString()));
                Bikou = AppStartup.Ui.BetweenAddStr("\r\n\r\n", Bikou, AlneNix.MessageTranslator.TransMsg(47127) + "\r\n" + 
                    AlneNix.MessageTranslator.TransMsg(33779) + dateText);
                endDateField.SetStrVal(dateText);
                SinAll2 = AlneNix.AppGlobals.Maxb;
            }
            else if (findResult == -1)
            {
                //０．新規。
                var dateText = AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDateFromPV("PV1"));
                Bikou = AlneNix.MessageTranslator.TransMsg(47128) + "\r\n" + AlneNix.MessageTranslator.TransMsg(22987) + dateText;
                endDateField.SetStrVal(dateText);
                SinAll2 = 1;
            }

            // Rejects an inverted range. For example, a start clamped to Maxb=30 with an end
            // resolved to period 12 gives 30 > 12, and the export stops.
            if (SinAll1 > SinAll2)
            {
                AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(47129));
                return;
            }

            if (Bikou.isNotNull())
            {
                AppStartup.Ui.MsgS(Bikou);
            }

            // Last chance to cancel before any dialog or file work starts.
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(47130))) { return; }
			
			// The default file name is TxSeikPlan.csv in the configured output directory.
			fileName = "TxSeikPlan"; ext = ".csv"; dir = SystemSettings.OutputFileDirectory;
            // A missing directory only produces a warning; the flow goes on, and the folder dialog
            // below starts from that path.
            if (!Directory.Exists(dir)) { AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(33560) + "\r\n\"" + dir + "\""); }

            // In automatic-task mode no dialogs are shown: the configured directory is used and an
            // existing file is not asked about before writing.
            if (!AlneNix.AppGlobals.AutoTask.On)
            {
                //保存先フォルダの選択ダイアログを準備
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = AlneNix.MessageTranslator.TransMsg(29699) + "\r\n" + AlneNix.MessageTranslator.TransMsg(29688) + dir;

                // Falls back to DesktopDirectory as the browse root when the Desktop special
                // folder resolves to nothing.
                if (Environment.GetFolderPath(Environment.SpecialFolder.Desktop).isNull())
                {
                    fbd.RootFolder = Environment.SpecialFolder.DesktopDirectory;
                }
                else
                {
                    fbd.RootFolder = Environment.SpecialFolder.Desktop;
                }
                fbd.SelectedPath = dir;

                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    dir = fbd.SelectedPath;
                }
                else
                {
                    // Cancelling the folder dialog ends the export before anything is written.
                    return;
                }
            }
            var dirPath = dir;
            // Makes sure the path ends with a backslash so the concatenation below forms a valid
            // path, e.g. "C:\Out" gives "C:\Out\TxSeikPlan.csv".
            if (!dirPath.EndsWith("\\")) { dirPath = dirPath + "\\"; }

            // With UseDefaultExt set, the configured extension replaces .csv, and a leading dot is
            // added when missing, e.g. "txt" becomes ".txt".
            if (SystemSettings.UseDefaultExt)
            {//拡張子がある
                ext = SystemSettings.TextFileExt;
                if (!ext.StartsWith(".")) { ext = "." + ext; }
            }

            fileName = dirPath + fileName + ext;
            try
            {
                // t12 is an empty output table. The "where 1=2" query returns no rows, but it
                // gives the column layout, with DATE, VOL, DENPSUMI and KOTEISUMI added as literal
                // columns.
                var t12 = new DataRowEditor();
                t12.tName = AlneNix.AppStartup.SeikTbl;

                // Oracle treats DATE as a reserved word, so the column alias is quoted there.
                if (SqlHelper.DBType == TDBType.OracleType)
                {//ダミー
                    t12.GetSQL("Select CODE,BUMO,SKUBU,NEXTBUMO,'' as \"DATE\",0.0 as VOL,0 as DENPSUMI,0 as KOTEISUMI,HOKAN from " + AlneNix.AppStartup.SeikTbl + " where 1=2");
                }
                else
                {
                    t12.GetSQL("Select CODE,BUMO,SKUBU,NEXTBUMO,'' as DATE,0.0 as VOL,0 as DENPSUMI,0 as KOTEISUMI,HOKAN from " + AlneNix.AppStartup.SeikTbl + " where 1=2");
                }

                // Iterates a copy of the grid's table, so the export reflects the data as loaded
                // on screen and not a fresh database read.
                var t13 = new SeikTable();
                t13.Table = MainDh.Database.Table.Copy();

                t13.First();
                // The progress total is the number of SKUBU=0 rows; Count is called once for each
                // row that is expanded.
                AppStartup.Counter.Start(AlneNix.MessageTranslator.TransMsg(47131), t13.Table.Select("SKUBU=0").Length, "", true);
                // The do/while form handles the first row after First() before calling Next(); the
                // existence check above guarantees the table is not empty.
                do
                {
                    // Only rows whose SegmentCode2 is 0 are expanded into period rows.
                    if (t13.SegmentCode2 == 0)
                    {
                        // The range is inclusive: SinAll1=3 and SinAll2=5 produce up to three rows
                        // per record, taken from PV3, PV4 and PV5.
                        for (int i = SinAll1; i <= SinAll2; i++)
                        {
                            var pv1 = t13.GetPV(i);

                            if (VolSignage || pv1 != 0)
                            {
                                var drPt = t12.Table.NewRow();
                                // Copies every template column that also exists in the source,
                                // except the four computed columns set below.
                                foreach (DataColumn c1 in drPt.Table.Columns)
                                {
                                    var s3 = c1.ColumnName;
                                    if (s3.NotIn(new string[] { "DATE", "VOL", "DENPSUMI", "KOTEISUMI" }) && t13.FieldExist(s3))
                                    {
                                        drPt[s3] = t13.GetVal(s3);
                                    }
                                }
                                drPt["DATE"] = AppStartup.Ui.GetDate(i);
                                drPt["VOL"] = pv1;

                                int doneFlag;
                                // Period i counts as confirmed when it falls at or before the
                                // record's confirmed period. For example, with
                                // SalesDetailConfirm=4, periods 1–4 are flagged as done and period
                                // 5 onward is not.
                                var denpDone = i <= t13.SalesDetailConfirm;
                                doneFlag = AppStartup.Ui.ConvI(denpDone);
                                drPt["DENPSUMI"] = doneFlag;

                                // KOTEISUMI uses the same comparison, against SalesConfirm.
                                var fixedDone = i <= t13.SalesConfirm;
                                doneFlag = AppStartup.Ui.ConvI(fixedDone);
                                drPt["KOTEISUMI"] = doneFlag;

                                t12.Table.Rows.Add(drPt);
                            }
                        }
                        AppStartup.Counter.Count();
                    }
                }
                while (t13.Next());
                AppStartup.Counter.Stop();

                // If every period was zero and zeros are not being written, no file is produced
                // and a message is shown instead.
                if (t12.Table.Rows.Count > 0)
                {
                    if (!AlneNix.AppGlobals.AutoTask.On)
                    {
                        string t14 = "";
                        // The prompt wording depends on whether the target already exists.
                        // Declining ends the export; accepting deletes the old file before the
                        // write.
                        if (File.Exists(fileName))
                        {
                            t14 = AlneNix.MessageTranslator.TransMsg(31180) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31181);
                        }
                        else
                        {
                            t14 = AlneNix.MessageTranslator.TransMsg(31182);
                        }

                        if (!AppStartup.Ui.MsgDlg(t14 + "\r\n" + fileName)) { return; }
                        File.Delete(fileName);
                    }

                    SortedList<String, String> wfli = null;
                    // Builds an optional map of header names from HeaderBetumeiWrite. Each token
                    // taken off the setting is split at ':' into a key and a value; the first
                    // occurrence of a key wins and later duplicates are ignored.
                    if (SystemSettings.WriteHeaderBetumei)
                    {
                        wfli = new SortedList<String, String>();
                        var u1 = SystemSettings.HeaderBetumeiWrite;
                        while (u1.isNotNull())
                        {
                            String n1, m1;

                            m1 = AppStartup.Ui.CutStr(ref u1);
                            n1 = AppStartup.Ui.CutStr(":", ref m1);
                            if (!wfli.ContainsKey(n1)) { wfli.Add(n1, m1); }
                        }
                    }

                    // Writes t12 with the header map, using the encoding named by the network CSV
                    // setting.
                    SharedState.Vocabulary.WriteCSV(this, t12, fileName, wfli, false, false, AppStartup.Ui.GetEncodingFromName(AlneNix.AppStartup.Network.PrintCSVFileEncode), false, false, false, null, false, true);
                    AppStartup.Ui.MsgEnd((string)null);

                    // If the user browsed to a different folder, offers to save it as the new
                    // default output directory.
                    if (dir != SystemSettings.OutputFileDirectory)
                    {
                        if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(33561))) { return; }
                        SystemSettings.OutputFileDirectory = dir;
                    }
                }
                else
                {
                    AppStartup.Ui.MsgEnd(AlneNix.MessageTranslator.TransMsg(47132));
                }

                // Reached after both a written file and the no-rows message, but not after an
                // early return or a caught exception.
                outputSwitch.Switch(false);
            }
            catch (AlneNix.DbOperationException Er)
            {
                // Only DbOperationException is handled here; the error state is cleared after it
                // is shown.
                AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(47133), Er);
                AppStartup.Err.Clear();
            }
        }

        #endregion

        #region セル書式の同期
        /// <summary>
        /// Forces cell formatting whenever the section detail panel is visible.
        /// </summary>
        void SyncCellFormatting(object sender, EventArgs e)
        {
            MainDh.ForceCellFormatingFlg = bumoDetailPanel.Visible;
        }
        #endregion

        #region セルダブルクリックイベント
        /// <summary>
        /// Opens the side editor or the detail tabs for the current row, depending on which panel
        /// is visible. If both panels are visible, both open; focus then returns to the grid.
        /// </summary>
        void OpenDetailForCell(object sender, DataGridViewCellEventArgs e)
        {
            if (codeDetailPanel.Visible)
            {
                ShowSideEdit(MainData.Code, MainData.Name, MainData.Bumo);
                MainDh.Grid.Focus();
            }
            if (bumoDetailPanel.Visible)
            {
                ShowDetailTabs(MainData.Code, MainData.Name, MainData.Bumo, MainData.NextBumo);
                MainDh.Grid.Focus();
            }
        }

        #endregion

        #region セルの変更終了イベント
        /// <summary>
        /// Runs after a grid cell edit: commits the edit, checks it, and offers to save when KVOL
        /// or NDATE changed.
        /// </summary>
        void CommitGridCellEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Does nothing when there is no edit header or no current row.
            if (editHeader == null || !editHeader.Database.CurrentExist()) { return; }

            // Points the database at the edited row before EndEditAll, so the commit and the
            // checks below apply to that row.
            editHeader.Database.CurrentIndex = e.RowIndex;
            editHeader.EndEditAll();

            // An unmodified row needs no checking or saving.
            if (editHeader.Database.DbState != DataRowState.Modified)
            {
                return;
            }

            //エラーチェック
            if (editHeader.Database.Err_Have)
            {
                // Shows the stored error text, clears it, and reloads with GetData, which discards
                // the bad edit.
                AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(30017) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45777) + editHeader.Database.Err_Naiyou);
                editHeader.Database.Err_Clear();
                editHeader.GetData();
                return;
            }

            // A failed validation returns without GetData, so the user's edit stays in place.
            if (!editHeader.Validate())
            {
                return;
            }

            // Compares original and current values: KVOL as numbers and NDATE as text. For
            // example, changing KVOL from 10 to 12 triggers the save prompt, while a change to any
            // other column does not.
            if (AppStartup.Ui.ConvD(editHeader.Database.GetOrgVal("KVOL", e.RowIndex)) != editHeader.Database.GetDcm("KVOL", e.RowIndex) ||
                editHeader.Database.GetOrgVal("NDATE", e.RowIndex).ToString() != editHeader.Database.GetStr("NDATE", e.RowIndex))
            {
                if (AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(41990)))
                {
                    // Sets the current row again so SaveSeibanEdit acts on the edited row.
                    editHeader.Database.CurrentIndex = e.RowIndex;
                    SaveSeibanEdit(null, null);
                }
            }
            // Reloads the header, whether or not the user chose to save.
            editHeader.GetData();
        }
        #endregion

        /// <summary>
        /// Sets up hints, today's display and column-width tracking once the calendar is open. It
        /// disables BtnMrp in free mode, when the FMRP option is off, or when the user lacks
        /// read/write rights; if more than one check fails, the tooltip shows the last one.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            if (CaleOpened)
            {
                SetHint(BtnParent, AlneNix.MessageTranslator.TransMsg(43720));
                SystemSettings.SetHint(BtnParent, SystemSettings.KeyOya);

                DispToday(false);

                MainDh.Grid.ColumnWidthChanged += OnColumnWidthChanged;
                if (Opt.Heijyun)
                {
                    // The sub grid's width changes are tracked only when the Heijyun option is on.
                    SubDh.Grid.ColumnWidthChanged += OnColumnWidthChanged;
                }


                if (AlneNix.AppGlobals.SystemMode == TSystemMode.Free)
                {
                    BtnMrp.Enabled = false;
                    BtnMrp.ToolTipText = AlneNix.MessageTranslator.TransMsg(32869);
                }
                else
                {
                    if (!AlneNix.AppStartup.Opt.FMRP)
                    {
                        BtnMrp.Enabled = false;
                        BtnMrp.ToolTipText = AlneNix.MessageTranslator.TransMsg(34523);
                    }
                    if (!AppStartup.Sessions.MyKengenRW(AlneNix.AppStartup.FileLib.fcFMRP))
                    {
                        BtnMrp.Enabled = false;
                        BtnMrp.ToolTipText = AlneNix.MessageTranslator.TransMsg(34508);
                    }
                }
            }
        }

        /// <summary>
        /// Registers the two bar names in upper case before the base class builds its list;
        /// clearing first keeps repeated calls from adding duplicates.
        /// </summary>
        protected override void MakeObjFuncList()
        {
            EachFrmGeneralBarList.Clear();
            EachFrmGeneralBarList.Add(BarSKubu.Name.ToUpper());
            EachFrmGeneralBarList.Add(BarMeisai.Name.ToUpper());

            base.MakeObjFuncList();
        }

        #region 受注 受注付替え処理
        /// <summary>
        /// Asks for confirmation, then rebuilds the receipt load; only on success is the receipt
        /// check line turned on and the grid redrawn.
        /// </summary>
        void CheckSkubu3Receipts(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(11955))) { return; }

            var t1 = new AccountingFormatter(SystemSettings);
            if (t1.RebuildReceiptLoad(true))
            {
                SystemSettings.ShowReceChkLine = true;
                Redisplay(0);
            }
        }
        #endregion

        #region Clear Rece

        /// <summary>
        /// Deletes every SKUBU=12 row inside a transaction, after locking the codes that have such
        /// rows.
        /// </summary>
        void DeleteSkubu12Records(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(32870))) { return; }

            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(43753), true);
                SqlHelper.LockWithSQLStr("CODE in(Select CODE From " + AlneNix.AppStartup.SeikTbl + " Where SKUBU=12)", true);
                AppStartup.Ui.MouseH();
                SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.SeikTbl + " where SKUBU=12");
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(43753));
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(43753), er);
            }
            finally
            {
                // Runs even after a rollback, so the grid and the cursor are always reset.
                Redisplay(0);
                AppStartup.Ui.MouseD();
                AppStartup.Ui.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(2218));
            }
        }

        /// <summary>
        /// Runs the receipt rewrite with an empty code argument, then reloads the whole main grid
        /// with GetAllData rather than Redisplay.
        /// </summary>
        void RebuildSeikFromReceipts(object sender, EventArgs e)
        {
            var t1 = new AccountingFormatter(SystemSettings);
            t1.ReWriteSeikByRece("");
            MainDh.GetAllData();
        }

        /// <summary>
        /// Asks for a code, starting from the current row's code; cancelling the prompt does
        /// nothing.
        /// </summary>
        void RebuildSeikFromReceiptCode(object sender, EventArgs e)
        {
            var t1 = MainData.Code;
            if (AppStartup.Ui.InputQuery(AlneNix.MessageTranslator.TransMsg(32871), AlneNix.MessageTranslator.TransMsg(19704), ref t1, null, true))
            {
                var t2 = new AccountingFormatter(SystemSettings);
                t2.ReWriteSeikByRece(t1);
                Redisplay(0);
            }
        }
        #endregion

        #region FormClosed

        /// <summary>
        /// Cancels closing while closingBlocked is set or the license client reports NowFMRP.
        /// Otherwise it releases the FMRP option using the last check time, if there is one, hides
        /// the slip form if it was created, and then lets the base class close.
        /// </summary>
        public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.closingBlocked || AlneNix.LicenseManager.ClientManager.isNotNull() && AlneNix.LicenseManager.ClientManager.NowFMRP)
            {
                e.Cancel = true;
                return;
            }

            if (AlneNix.LicenseManager.ClientManager.isNotNull() && AlneNix.LicenseManager.ClientManager.ClLastCheckDT.HasValue)
            {
                AlneNix.LicenseManager.ClientManager.FreeOption(AlneNix.OptCd.FMRP, AlneNix.LicenseManager.ClientManager.ClLastCheckDT.Value);
            }
            if (SharedState.Vocabulary.Created(MakeSlipForm.Instance))
            {
                MakeSlipForm.Instance.Visible = false;
            }

            base.TX00_FormClosing(sender, e);
        }

        #endregion

        #region AllMemoryRead

        /// <summary>
        /// Reloads all in-memory data under the error wrapper; an exception is shown rather than
        /// rethrown.
        /// </summary>
        void ReadAllMemory(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(30880))) { return; }
            try
            {
                Err.Begin(AlneNix.MessageTranslator.TransMsg(30881));
                AppStartup.MonitorLib.AllMemoryRead(true, false);
                Err.End(AlneNix.MessageTranslator.TransMsg(30881));
            }
            catch (Exception Er)
            {
                Err.Show(AlneNix.MessageTranslator.TransMsg(30881), Er);
            }
        }

        #endregion

        #region DelMemoryAll

        /// <summary>
        /// Maps the menu item that was clicked to both the confirmation text and the cache it
        /// clears. A sender not in the list leaves mes1 empty; confirming then clears nothing but
        /// still shows the end message.
        /// </summary>
        public void DelMemoryAll(Object sender)
        {
            var mes1 = "";
            if (sender == allMemoryItem) { mes1 = AlneNix.MessageTranslator.TransMsg(10521); }
            if (sender == menuItem44) { mes1 = AlneNix.MessageTranslator.TransMsg(10522); }
            if (sender == itemMemoryItem) { mes1 = AlneNix.MessageTranslator.TransMsg(755); }
            if (sender == menuItem47) { mes1 = AlneNix.MessageTranslator.TransMsg(1321); }
            if (sender == menuItem46) { mes1 = AlneNix.MessageTranslator.TransMsg(756); }
            if (sender == chngMemoryItem) { mes1 = AlneNix.MessageTranslator.TransMsg(9310); }

            if (AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(15029) + mes1 + AlneNix.MessageTranslator.TransMsg(10525)))
            {
                if (sender == allMemoryItem) { AppStartup.MonitorLib.AllMemoryClose(); }
                if (sender == menuItem44) { AppStartup.MonitorLib.SeikMemoryClearMemory(); }
                if (sender == itemMemoryItem) { AppStartup.MonitorLib.ItemMemory.ClearMemory(); }
                if (sender == menuItem47) { AppStartup.MonitorLib.SectMemory.ClearMemory(); }
                if (sender == menuItem46) { AppStartup.MonitorLib.PrtsMemory.ClearMemory(); }
                if (sender == chngMemoryItem) { AppStartup.MonitorLib.ChngMemory.ClearMemory(); }
                AppStartup.Ui.MsgEnd(AppGlobals.EndMsg);
            }
        }

        /// <summary>
        /// Passes the clicked menu item through so DelMemoryAll can tell which cache to clear.
        /// </summary>
        void DeleteMemoryFromSender(object sender, EventArgs e)
        {
            DelMemoryAll(sender);
        }

        #endregion

        #region DCreateSIT
        /// <summary>
        /// Writes a log of all in-memory data.
        /// </summary>
        void WriteMemoryLog(object sender, EventArgs e)
        {
            AppStartup.MonitorLib.WriteAllMemoryLog();
        }
        #endregion

        #region Rireki

        /// <summary>
        /// Rebuilds the SKUBU=8 rows from actuals: one row per CODE/BUMO pair, with PV1..PVMaxb
        /// holding the summed JITU for each period date.
        /// </summary>
        void RebuildActualQuantities(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(15027))) { return; }

            // Offers to turn on the actuals line so the rebuilt rows are visible afterwards.
            if (!SystemSettings.ShowJituLine && AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(2215) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2216)))
            {
                SystemSettings.ShowJituLine = true;
            }
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(4973), true);
                SqlHelper.LockWithSQLStr("Exists(Select * From " + AlneNix.AppStartup.SeikTbl + " s Where s.CODE=" + AlneNix.AppStartup.HeadTbl + ".CODE and s.SKUBU=8)", true);
                AppStartup.Ui.MouseH();
                // The progress total is Maxb, matching one Count for each period in the loop.
                AppStartup.Counter.Start("Doing...", AlneNix.AppGlobals.Maxb, "", true);
                SqlHelper.ExeSQL("delete From " + AlneNix.AppStartup.SeikTbl + " where SKUBU=8");
                // Inserts one SKUBU=8 row for each distinct CODE/BUMO pair found in both SActTbl
                // and ItemTbl, leaving out pairs that already hold a SKUBU=8 row.
                SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AlneNix.AppStartup.SeikTbl + " (CODE,SKUBU,BUMO" + SqlHelper.DateUserStr(false) + ") Select Distinct a.CODE,8,a.BUMO" + SqlHelper.DateUserVal(false) + " from " + AlneNix.AppStartup.SActTbl + " a," + AlneNix.AppStartup.ItemTbl + " i Where not Exists(Select s.CODE from " + AlneNix.AppStartup.SeikTbl + " s Where s.CODE=a.CODE and s.BUMO=a.BUMO and (a.FDATE>=" + SqlHelper.MojiIns(AppStartup.Ui.GetDate(1)) + " and a.FDATE<=" + SqlHelper.MojiIns(AppStartup.Ui.GetDate(AlneNix.AppGlobals.Maxb)) + ") and s.SKUBU=8) and a.CODE=i.CODE and a.BUMO=i.BUMO", true);

                for (int i = 1; i <= AlneNix.AppGlobals.Maxb; i++)
                {
                    AppStartup.Counter.Count();
                    AppStartup.Counter.CMsg2(AppStartup.Ui.GetDate(i));
                    // Cancelling stops the period loop, but control still reaches EndTrans, so
                    // only the periods handled so far are filled.
                    if (AppStartup.Counter.Canceled)
                    {
                        break;
                    }

                    // Zeroes the period first, so a pair with no actuals on that date ends at 0.
                    SqlHelper.ExeSQL("update " + AlneNix.AppStartup.SeikTbl + " set PV" + i.ToString() + "=0" + SqlHelper.SetInputDate(false) + " where SKUBU=8");
                    // Sets PVi from the JITU sum for that date with KBAN=0 and the kubu filters,
                    // treating a null sum as 0 via NullFunc0. For example, two rows of 5 and 7 on
                    // period 3's date give PV3=12.
                    SqlHelper.ExeSQL("update " + AlneNix.AppStartup.SeikTbl + " set PV" + i.ToString() + "=" + SqlHelper.NullFunc0("(Select v from (Select CODE,BUMO,Sum(JITU) as v From " + AlneNix.AppStartup.SActTbl + " where FDATE=" + SqlHelper.MojiIns(AppStartup.Ui.GetDate(i)) + " and KBAN=0    and ((" + SqlHelper.MakeKubu("I,J,K,L,N", "") + ")or(" + SqlHelper.MakeKubu("A", "") + " and " + SqlHelper.MakeKubuHojyo("I,J,K,L,N", "") + ")) Group By CODE,BUMO) KVTbl Where " + AlneNix.AppStartup.SeikTbl + ".CODE=KVTbl.CODE and " + AlneNix.AppStartup.SeikTbl + ".BUMO=KVTbl.BUMO)") + SqlHelper.SetInputDate(false) + " Where SKUBU=8");
                }

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(4973));
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(4973), er);
            }
            finally
            {
                Redisplay(0);
                AppStartup.Counter.Stop();
                AppStartup.Ui.MouseD();
            }
        }
        #endregion

        #region Clear 集計
        /// <summary>
        /// Deletes all SKUBU=8 rows inside a locked transaction, using the same steps as the
        /// SKUBU=12 clear.
        /// </summary>
        void DeleteSkubu8Records(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(2217))) { return; }

            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(30947), true);
                SqlHelper.LockWithSQLStr("Exists(Select * From " + AlneNix.AppStartup.SeikTbl + " s Where s.CODE=" + AlneNix.AppStartup.HeadTbl + ".CODE and s.SKUBU=8)", true);
                AppStartup.Ui.MouseH();
                SqlHelper.ExeSQL("delete From " + AlneNix.AppStartup.SeikTbl + " where SKUBU=8");
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(30947));
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(30947), er);
            }
            finally
            {
                Redisplay(0);
                AppStartup.Ui.MouseD();
                AppStartup.Ui.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(2218));
            }

        }
        #endregion

        #region スリップ表示

        /// <summary>
        /// Asks for confirmation and runs the type-0 billing check. On success it turns on the slip
        /// check line, checks the All button and redraws.
        /// </summary>
        void CheckSkubu0Slips(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(30882))) { return; }

            var t1 = new AccountingFormatter(SystemSettings);
            if (t1.CheckBillingType0(true))
            {
                SystemSettings.ShowSlipChkLine = true;
                MentBtnsChecked(ActiveDh.BtnAll, true, false, null);
                Redisplay(0);
            }
        }
        #endregion

        #region Clear Slip

        /// <summary>
        /// Deletes all SKUBU=11 rows inside a locked transaction.
        /// </summary>
        void DeleteSkubu11Records(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(30883))) { return; }
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(43754), true);
                SqlHelper.LockWithSQLStr("Exists(Select * From " + AlneNix.AppStartup.SeikTbl + " s Where s.CODE=" + AlneNix.AppStartup.HeadTbl + ".CODE and s.SKUBU=11)", true);
                AppStartup.Ui.MouseH();
                SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.SeikTbl + " where SKUBU=11");
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(43754));
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(43754), er);
            }
            finally
            {
                Redisplay(0);
                AppStartup.Ui.MouseD();
                AppStartup.Ui.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(2218));
            }
        }
        #endregion

        #region Clear JuChu
        /// <summary>
        /// Asks for confirmation and runs the type-1 billing check; only on success is the slip
        /// check line turned on and the grid redrawn.
        /// </summary>
        void CheckSkubu1Slips(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(30884))) { return; }
            var t1 = new AccountingFormatter(SystemSettings);
            if (t1.CheckBillingType1(true))
            {
                SystemSettings.ShowSlipChkLine = true;
                Redisplay(0);
            }

        }

        /// <summary>
        /// Performs the same SKUBU=11 deletion, with the same lock and messages, as
        /// DeleteSkubu11Records.
        /// </summary>
        void ClearSkubu11Records(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(30883))) { return; }
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(43754), true);
                SqlHelper.LockWithSQLStr("Exists(Select * From " + AlneNix.AppStartup.SeikTbl + " s Where s.CODE=" + AlneNix.AppStartup.HeadTbl + ".CODE and s.SKUBU=11)", true);
                AppStartup.Ui.MouseH();
                SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.SeikTbl + " where SKUBU=11");
                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(43754));
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(43754), er);
            }
            finally
            {
                Redisplay(0);
                AppStartup.Ui.MouseD();
                AppStartup.Ui.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(2218));
            }
        }


        /// <summary>
        /// isTabSynced is passed by reference, so the rewrite can update it; the whole grid is then
        /// reloaded.
        /// </summary>
        void RebuildSeikFromSlips(object sender, EventArgs e)
        {
            var t1 = new AccountingFormatter(SystemSettings);
            t1.ReWriteSeikBySlip(ref isTabSynced);
            MainDh.GetAllData();
        }

        /// <summary>
        /// Rewrites from slips for one code entered by the user, starting from the current row's
        /// code.
        /// </summary>
        void RebuildSeikFromSlipCode(object sender, EventArgs e)
        {
            var t1 = MainData.Code; 
            if (AppStartup.Ui.InputQuery(AlneNix.MessageTranslator.TransMsg(30885), AlneNix.MessageTranslator.TransMsg(19704), ref t1, null, true))
            {
                var t2 = new AccountingFormatter(SystemSettings);
                t2.ReWriteSeikBySlipCode(t1, ref isTabSynced, true);
                Redisplay(0);
            }
        }
        #endregion

        #region 出荷指図 追加加工親日付更新イベント
        /// <summary>
        /// For each SKUBU=0 record, computes new SKAKU and SDKAKU period numbers counted from
        /// today's period and only ever moves them forward.
        /// </summary>
        void RecalcSeikDenpNumbers(object sender, EventArgs e)
        {
            if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(32872) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30887))) { return; }

            var t1 = new ItemTable();
            bool found;
            // t2 is the period index for today; the found flag is not checked.
            var t2 = AppStartup.Ui.CaleFindStartNr(AlneNix.AppGlobals.Today19S, -1, out found);
            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(32878), true);
                SqlHelper.LockWithSQLStr("Exists(Select * From " + AlneNix.AppStartup.SeikTbl + " s Where s.CODE=" + AlneNix.AppStartup.HeadTbl + ".CODE and s.SKUBU=0)", true);
                // Loads each plan record together with its item's rounding values and its
                // section's calendar.
                t1.GetSQL("Select i.CODE,KAKU,DKAKU,s.BUMO,CALEN,p.SKAKU,p.SDKAKU from " + AlneNix.AppStartup.ItemTbl + " i," + AlneNix.AppStartup.SectTbl + " s," + AlneNix.AppStartup.SeikTbl + " p where i.CODE=p.CODE and i.BUMO=p.BUMO and s.BUMO=p.BUMO and SKUBU=0");

                string s1 = "";
                string s2 = "";
                // When the grid is filtered, the same filter is applied to the update. The leading
                // "where" is removed and each "s." alias is renamed to the SeikTbl name, because
                // the update statement does not define that alias. For example, "s.BUMO='A'"
                // becomes " SeikTbl.BUMO='A'".
                if (!ActiveDh.BtnAll.Checked)
                {
                    s1 = MainDh.MakeWhereStrKouseiHyouji(MainDh.WhereActStr, out s2, true).Trim();
                    s1 = AlneNix.TextExtensions.DelHeadStr(s1, "where", true).Trim();
                    // The leading space lets the " s." replacement catch an alias at the very
                    // start of the fragment.
                    if (s1.StartsWith("s.")) { s1 = " " + s1; }
                    s1 = s1.Replace(" s." , " " + AlneNix.AppStartup.SeikTbl + ".");
                    s1 = s1.Replace("," + "s.", "," + AlneNix.AppStartup.SeikTbl + ".");
                    s1 = s1.Replace("=" + "s.", "=" + AlneNix.AppStartup.SeikTbl + ".");
                    s1 = s1.Replace("(" + "s.", "(" + AlneNix.AppStartup.SeikTbl + ".");

                }

                do
                {
                    string ss1 = "";
                    // Rounding=3 gives an offset of -2 here; the result becomes SKAKU only when it
                    // is ahead of the current SalesConfirm.
                    var cv1 = AppStartup.Ui.CaleOiageDenpNr(t2, -(t1.Rounding - 1), t1.CaleN);
                    if (t1.SalesConfirm < cv1)
                    {
                        ss1 = " SKAKU=" + cv1.ToString();
                    }
                    // Does the same for SDKAKU, using DisplayRounding and SalesDetailConfirm. If
                    // only SDKAKU qualifies, ss1 holds just that assignment, without a leading
                    // comma.
                    var cu1 = AppStartup.Ui.CaleOiageDenpNr(t2, -(t1.DisplayRounding - 1), t1.CaleN);
                    if (t1.SalesDetailConfirm < cu1)
                    {
                        if (AlneNix.TextExtensions.isNotNull(ss1))
                        {
                            ss1 = ss1 + ",";
                        }
                        ss1 = ss1 + " SDKAKU=" + cu1.ToString();
                    }

                    // A record needing neither change gets no update statement.
                    if (AlneNix.TextExtensions.isNotNull(ss1))
                    {
                        var tablePrefix = AlneNix.AppStartup.SeikTbl + ".";

                        // s2, returned along with the filter, is placed before the update; the
                        // exists clause limits it to this record's CODE/BUMO at SKUBU=0, plus the
                        // grid filter.
                        SqlHelper.ExeSQL(s2 + " update " + AlneNix.AppStartup.SeikTbl + " set " + ss1 + SqlHelper.SetInputDate(false) + " where exists(select * from " + AlneNix.AppStartup.ItemTbl + " i where " + tablePrefix + "CODE=i.CODE and " + tablePrefix + "BUMO=i.BUMO and " + tablePrefix + "CODE=" + SqlHelper.MojiIns(t1.Code) + " and " + tablePrefix + "BUMO=" + SqlHelper.MojiIns(t1.Bumo) + " and SKUBU=0 " + SqlHelper.AndPlus(s1) + ")");
                    }
                }
                while (t1.Next());

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(32878));
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(32878), er);
            }
            finally
            {
                // Frees the item table even after a rollback; the redisplay follows outside the
                // try.
                t1.Free();
            }

            Redisplay(0);
        }
        #endregion

        #region 

        /// <summary>
        /// Mode 0, 1 or 2 chooses the confirmation text. A true result from the worker redraws the
        /// grid and shows the end message; false reports that there was nothing to clear.
        /// </summary>
        public void ClearSeikNotMainBumo(int ClearSeikMode)
        {
            string s1 = "";
            switch (ClearSeikMode)
            {
                case 0:
                    s1 = AlneNix.MessageTranslator.TransMsg(44208) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32873);
                    break;
                case 1:
                    s1 = AlneNix.MessageTranslator.TransMsg(44209) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32873);
                    break;
                case 2:
                    s1 = AlneNix.MessageTranslator.TransMsg(44210) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32873);
                    break;
            }

            if (!AppStartup.Ui.MsgDlg(s1)) { return; }

            if (_ClearSeikNotMainBumo(ClearSeikMode))
            {
                Redisplay(0);
                AppStartup.Ui.MsgEnd(AppGlobals.EndMsg);
                return;
            }

            AppStartup.Ui.MsgS(AppGlobals.NoTarget);
        }
        #endregion

    }

}
