/*
 * Imports rows of text, shown in a grid, into database tables, and holds the related handlers for
 * the form's buttons, keys and menus. ProcessRow fills one grid row: it builds an empty record
 * shaped like the current table, runs the preparation for that table type, then writes the result
 * back into the grid row by position. RunImport and RunImportDirect wrap a whole import in a named
 * table transaction and set AppGlobals read flags that are reset in their finally blocks.
 * ReadTextFile lets other forms load a file into insertData and errorData and post both inside one
 * database transaction. Shared form state includes currentTable, gridData, insertData, errorData,
 * currentDataHolder and isLocked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Data;

using AlneNix;

namespace OrderEntry
{
    #region Form "ETxtRead"

    /// <summary>
    /// テキスト読込フォーム。
    /// </summary>
    public partial class TextReadForm : BaseDockForm2
    {
        /// <summary>1行分の入力内容を補完する</summary>
        private void ProcessRow(int rowIndex) {
            // Outside tran mode the row is left exactly as read.
            if (!isTranMode) { return; }

            #region 変数宣言
            // The caller's flag is saved so that the finally block can restore it, whatever path
            // this method takes.
            bool prevTextReadWrite = AppGlobals.TextReadWrite;
            #endregion

            AppGlobals.TextReadWrite = true;

            try {
                // Discards errors pooled by earlier rows, so each row's preparation starts with an
                // empty pool.
                AppStartup.Err.Clear();

                int tableTxtIndex = rowIndex;
                // Moves gridData's cursor to the row, so later reads such as gridData.POrder and
                // gridData.Code return that row's values.
                gridData.CurrentIndex = tableTxtIndex;

                // "where 1=2" returns no rows, so the query only supplies a column layout: Line,
                // EResult and DKUBU, followed by every column of the table. The final ItemArray
                // copy into the grid row works by position, so this layout has to line up with
                // gridData's columns.
                string sql = "select 0 as Line,'' as EResult,'' as DKUBU,a.* from " + currentTable + " a where 1=2";
                if (currentTable == AppStartup.RActTbl) {
                    // Request rows carry five more leading columns before DKUBU. The layout is
                    // chosen here so that it matches the request table's grid layout.
                    sql = "select 0 as Line,'' as EResult ,'' as IPORDER,0 as IEDA,0 as IBUN,'' as FROMPS ,'' as DKUBU,a.* from " + currentTable + " a where 1=2";
                }
                List<string> IntFields = new List<string>();
                SortedList<int, string> targetList = new SortedList<int, string>();
                // targetList is filled from gridData. The empty sorted list and IntFields are
                // passed in but not read again in this method.
                this.MakeTargetList(gridData, ref targetList, new SortedList<string, string>(), pendingKey, IntFields);

                // The division class gives the mode, with NorM as the fallback. A blank division
                // class always means a new record.
                TDMode mode = Dialogs.GetDMode(gridData.DivisionClass, TDMode.NorM);
                if (TextExtensions.isNull(gridData.DivisionClass)) {
                    mode = TDMode.New;
                }

                ActTable2 actTable;
                DataRow dataRow;
                ActivityTable activityTable;

                if (currentTable == AppStartup.SActTbl) {           // 売上実績

                    if (TextExtensions.isNotNull(gridData.POrder)) {
                        // Only AppConfig is given; the other four dependencies are null.
                        ActivityValidator validator = new ActivityValidator(AppConfig, null, null, null, null);

                        activityTable = new ActivityTable();
                        // The grid values are copied into activityTable, which then serves as the
                        // source for the pre-processing below.
                        Database.CopyDt2Dt(gridData, activityTable, null, false, null, true, true);

                        actTable = new ActTable2();
                        // Only the schema is loaded. The new row is built but not added until
                        // pre-processing has filled it.
                        actTable.GetSQL(sql, false, null);
                        dataRow = actTable.Table.NewRow();
                        validator.ReadToDataTable_MaeShori(
                            "",
                            sql,
                            null,
                            ref dataRow,
                            activityTable);
                        // If pre-processing ends with an order number different from the grid's,
                        // the row is left untouched. The finally block still restores the flag.
                        if (dataRow["PORDER"].ToString() != gridData.POrder) { return; }
                        // 日付
                        Database.SetTodayInputDate(dataRow, TextExtensions.In(currentTable, AppGlobals.LocalTblSet));
                        // Adding the row and making index 0 current lets the CopyMatchingFields
                        // and AtoShori calls work on that row.
                        actTable.Table.Rows.Add(dataRow);
                        actTable.CurrentIndex = 0;

                        // Non-blank values read from the text overwrite what pre-processing filled
                        // in. Fields still at their default keep the prepared values.
                        CopyMatchingFields(gridData, actTable);

                        // Account classes in SeikiKubuSet take the standard post-processing. Every
                        // other class takes the AExpt variant.
                        if (TextExtensions.In(gridData.AccountClass, AppGlobals.SeikiKubuSet)) {
                            validator.ReadToDataTable_AtoShori(mode, targetList, ref actTable, null);
                        }
                        else {
                            validator.ReadToDataTable_AtoShori_AExpt(mode, targetList, ref actTable, null);
                        }

                        // The prepared row replaces the whole grid row by position, which is why
                        // the SQL layout above has to match.
                        gridData.Table.Rows[tableTxtIndex].ItemArray = actTable.Table.Rows[actTable.CurrentIndex].ItemArray;
                    }

                }
                else if (currentTable == AppStartup.HActTbl) {    // 発送実績

                    // Shipping rows are only completed when both the order and the code are
                    // present.
                    if (TextExtensions.isNotNull(gridData.POrder) && TextExtensions.isNotNull(gridData.Code)) {

                        // columnMap is built once and reused for later rows. Its allowed list
                        // comes from two rights: both ReadWrite2 gives {"H","C"}, one of them
                        // gives that one letter, and neither leaves the list null.
                        if (columnMap == null) {
                            string[] allowedROld = null;
                            TKengen rightH = AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcAInptH_H);
                            TKengen rightC = AppStartup.Sessions.MyKengen(AppStartup.FileLib.fcAInptH_C);
                            if (rightH == TKengen.ReadWrite2 && rightC == TKengen.ReadWrite2) {
                                allowedROld = new[] { "H", "C" };
                            }
                            else if (rightH == TKengen.ReadWrite2) {
                                allowedROld = new[] { "H" };
                            }
                            else if (rightC == TKengen.ReadWrite2) {
                                allowedROld = new[] { "C" };
                            }
                            columnMap = new WithdrawalForm(AppConfig, null, null, allowedROld);
                        }

                        ActTable shipAct;

                        shipAct = new ActTable();
                        shipAct.GetSQL(sql, false);
                        // In this branch the whole grid row is copied after AddRow, not just the
                        // non-blank fields.
                        shipAct.AddRow();
                        Database.CopyDt2Dt(gridData, shipAct, null, false, null, true, true);
                        // 日付
                        Database.SetTodayInputDate(shipAct, TextExtensions.In(currentTable, AppGlobals.LocalTblSet));

                        gridData.Table.Rows[tableTxtIndex].ItemArray = shipAct.Table.Rows[shipAct.CurrentIndex].ItemArray;
                    }

                }
                else if (currentTable == AppStartup.PActTbl) {    // パケット実績
                    if (TextExtensions.isNotNull(gridData.POrder) && TextExtensions.isNotNull(gridData.Code)) {
                        PickBusiness pick;
                        Boolean found;

                        pick = new PickBusiness();
                        // The pick record is looked up first by HID, order, branch and code. If
                        // that finds nothing, a second lookup at 130 drops HID. If both fail, the
                        // row is unchanged.
                        found = pick.GetSQL("select * from " + AppStartup.PickTbl + " where " + Database.MakeHIDPOrderECodeStr(gridData.HID, gridData.POrder, gridData.ProcessBranch, gridData.Code));
                        if (!found) {
                            found = pick.GetSQL("select * from " + AppStartup.PickTbl + " where " + Database.MakePOrderECodeStr(gridData.POrder, gridData.ProcessBranch, gridData.Code));
                        }
                        if (found) {
                            // The form is created first so that PickActForm.Instance exists for
                            // the call at 140.
                            FormEnvironment.FormCreate(PickActForm.FormType, null, FieldList.fcAPick);

                            PActBusiness pAct;
                            pAct = new PActBusiness();
                            pAct.GetSQL(sql, false, null);
                            pAct.AddRow();

                            // pAct is seeded from the pick record. Then the date is set, and
                            // non-blank grid values are laid over the result.
                            PickActForm.Instance.SetOrgPActData(pick, pAct);
                            // 日付
                            Database.SetTodayInputDate(pAct, TextExtensions.In(currentTable, AppGlobals.LocalTblSet));
                            CopyMatchingFields(gridData, pAct);

                            gridData.Table.Rows[tableTxtIndex].ItemArray = pAct.Table.Rows[pAct.CurrentIndex].ItemArray;
                        }
                    }
                }

                else if (currentTable == AppStartup.RActTbl) {    // 売上依頼
                    if (TextExtensions.isNotNull(gridData.SOrder)) {
                        // columnFilter is created on first use and kept for the following rows.
                        if (columnFilter == null) {
                            columnFilter = new ReceManager(AppConfig);
                        }

                        TItemMemoryRc itemMemory;
                        TSectRc sect;
                        TCustRc cust1, cust2;
                        TCurrRc curr;
                        string extraStr;
                        RActTable rAct;

                        // These holders are filled through ref by TranMaeShoriRAct and then passed
                        // to CheckRAct.
                        itemMemory = new TItemMemoryRc();
                        sect = new TSectRc();
                        cust1 = new TCustRc();
                        cust2 = new TCustRc();
                        curr = new TCurrRc();
                        extraStr = "";

                        rAct = new RActTable();
                        rAct.GetSQL(sql, false);
                        rAct.AddRow();
                        Database.CopyDt2Dt(gridData, rAct, null, false, null, true, true);

                        // The text-read flag is off while the request is prepared and checked. The
                        // finally block puts back the caller's value.
                        AppGlobals.TextReadWrite = false;

                        bool keepAmounts = false;
                        decimal pUriageGaku = 0M;
                        decimal pDiscount = 0M;
                        // If either amount equals the float default value, both amounts are saved
                        // and written back after processing. Example: UriageGaku equals the
                        // default and Discount is 500; both are restored even if CheckRAct changed
                        // them.
                        if (rAct.UriageGaku == AppConfig.AActFloatDefVal || rAct.Discount == AppConfig.AActFloatDefVal) {
                            keepAmounts = true;
                            pUriageGaku = rAct.UriageGaku;
                            pDiscount = rAct.Discount;
                        }
                        // The customer and delivery place read from the text are kept. At 205 they
                        // are put back only in New or Modi mode, and only when they are not blank.
                        string pcust = rAct.Cust;
                        string pnouba = rAct.Nouba;

                        // The pre-processing result decides whether the receipt check at 195 runs
                        // at all.
                        bool prepared = columnFilter.TranMaeShoriRAct(rAct, mode, ref itemMemory, ref sect, ref cust1, ref cust2, ref curr, ref extraStr);


                        ReceiptTableAccess rece = new ReceiptTableAccess();
                        // The check runs only when preparation succeeded and a receipt matching
                        // the order and slip number exists.
                        if (prepared) {
                            // 受注データが実在するとき
                            if (rece.GetSQL("select * from " + AppStartup.ReceTbl + " where " + Database.MakeSOrderEStr(rAct.SOrder, rAct.SlipNumber))) {
                                columnFilter.CheckRAct(rAct, rece, decimal.Zero, itemMemory, cust1, "");
                            }
                        }
                        // 日付
                        Database.SetTodayInputDate(rAct, TextExtensions.In(currentTable, AppGlobals.LocalTblSet));

                        if (keepAmounts) {
                            rAct.UriageGaku = pUriageGaku;
                            rAct.Discount = pDiscount;
                        }
                        if (TextExtensions.In(mode, TDMode.New, TDMode.Modi)) {
                            if (TextExtensions.isNotNull(pcust)) { rAct.Cust = pcust; }
                            if (TextExtensions.isNotNull(pnouba)) { rAct.Nouba = pnouba; }
                        }

                        gridData.Table.Rows[tableTxtIndex].ItemArray = rAct.Table.Rows[rAct.CurrentIndex].ItemArray;
                    }
                }
            }
            catch (Exception) {
                AppStartup.Err.Clear();
                return;
            }
            finally {
                // Runs on every exit, including the early return at 70.
                AppGlobals.TextReadWrite = prevTextReadWrite;
            }
        }

        #region ブランクの値以外を転記
        /// <summary>
        /// Walks the source columns by Caption. A value is copied only if the field exists on both
        /// editors and the value differs from both the float default value and the column's
        /// DefaultValue. Example: a default of "" skips an empty cell, while "ABC" is copied.
        /// </summary>
        private void CopyMatchingFields(DataRowEditor source, DataRowEditor target) {
            foreach (DataColumn column in source.Table.Columns) {
                string fieldName = column.Caption;
                var value = source.GetVal(fieldName);

                if (source.FieldExist(fieldName) && target.FieldExist(fieldName)
                    && !(value.Equals(AppConfig.AActFloatDefVal)) && !(value.Equals(column.DefaultValue))
                    ) {
                    target.SetVal(fieldName, source.GetVal(fieldName), null);
                }
            }
        }
        #endregion


        /// <summary>すべて読むボタン</summary>
        private void OnRunClick(object sender, EventArgs e) {
            // The button click runs the grid-based import.
            RunImport();
        }

        /// <summary>全行入力読込</summary>
        private void RunImport() {

            #region 変数宣言
            // The same translated name is passed to every Begin, End and Rollback call, so each
            // call refers to the same transaction.
            string transName = MessageTranslator.TransMsg(26210);
            #endregion

            try {
                // Every early return below calls EndLoop to match this BeginLoop.
                AppStartup.Err.BeginLoop();
                ErrorEdit.DataBindings.Clear();
                ErrorEdit.Text = "";

                if (currentTable == "") {        // テーブル不明？
                    Dialogs.MsgS(MessageTranslator.TransMsg(26207));
                    AppStartup.Err.EndLoop();
                    return;
                }

                // The run needs both data records and visible grid rows.
                if (gridData.RecordCount <= 0 || resultGrid.Rows.Count == 0) {              // 選択した行数ゼロ？
                    Dialogs.MsgS(MessageTranslator.TransMsg(26208));
                    AppStartup.Err.EndLoop();
                    return;
                }

                if (Dialogs.MsgDlg(MessageTranslator.TransMsg(26209))) {
                    // The progress counter's total is the number of records.
                    AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(29689), gridData.RecordCount);

                    #region 取込日未入力時、未来日のテキストは、更新（または自動無視）する/しない
                    // Locking is on if the overwrite box is checked, if the stock-take form is in
                    // use, or if SeikTbl is being read with its own overwrite box checked.
                    isLocked = uwagakiCheck.Checked || UseAlternateStockForm || (currentTable == AppStartup.SeikTbl && SeikUwagakiCheckBox.Checked);
                    #endregion

                    // Clears errors from earlier runs, so the list only reflects this import.
                    dbErrors.ErrList.Clear();

                    // The transaction is opened before the optional truncate, so the truncate runs
                    // after it starts.
                    BeginTableTrans(currentTable, transName);

                    //Truncate
                    if (truncateCheck.Checked) {
                        Database.TruncateTable(currentTable);
                    }

                    //DLookup「編集：テキスト形式」解除
                    AppGlobals.TextReadWrite = true;
                    // These flags change lookup behaviour while reading from the grid. All four
                    // are cleared in the finally block.
                    AppGlobals.TextReadFromGrid = true;
                    AppGlobals.IsLogicNasiTextRead = !isTranMode;      // 取込日が未入力のとき、非表示項目のロジックナシにする
                    if (currentTable == AppStartup.ReceTbl) {     // 受注台帳？
                        AppGlobals.ReadingRece = true;
                    }

                    //追加結果
                    Int32 insertResult = 0;
                    //更新結果
                    int updateResult = 0;

                    // A fresh holder is made for each run and added to the owner form's list. The
                    // MasterChecker is then rebuilt over that list.
                    currentDataHolder = new DataHouseControl(null, false, null, null, null, false, -1, null, null);

                    DataEntryForm ownerForm = OwnerForm(currentTable, currentDataHolder);
                    ownerForm.DhList.Add(currentDataHolder);
                    ownerForm.MasterChecker = new DepartmentChangeService(ownerForm.DhList);

                    // The query only loads the layout. The table is then replaced at 305 by a copy
                    // of the grid table, so edits to insertData don't change the grid.
                    insertData.GetSQL("select * from " + currentTable + " where 1=2");
                    // Validate commits any pending edit in the focused control before the grid
                    // table is copied.
                    this.Validate();
                    insertData.Table = gridData.Table.Copy();
                    // Clears EResult on every copied row and then rewinds, so the import starts at
                    // the first row with no result text left over.
                    insertData.First();
                    do {
                        insertData.EResult = "";
                    } while (insertData.Next());
                    insertData.First();

                    bool stopFlag = false;
                    // ImportTableRecords works through the rows and reports through hasErrors and
                    // stopFlag.
                    ImportTableRecords(insertData, ownerForm, transName, out hasErrors, ref stopFlag);

                    if (DesNameConvertCheckBox.Checked) Database.DesNameHenkan("");

                    if (insertResult >= 0 && updateResult >= 0) {
                        // For PrtsTbl with the update box checked, OyakSetAll runs before the
                        // commit.
                        if (DoUpdateCheckBox.Checked && currentTable == AppStartup.PrtsTbl) {
                            AccountingFormatter formatter = new AccountingFormatter(AppConfig);
                            formatter.OyakSetAll();
                        }
                        //テキスト読込終了
                        EndTableTrans(currentTable, transName);

                        // After the commit the grid is emptied.
                        resultGrid.DataSource = null;
                        resultGrid.Rows.Clear();

                    }
                    else {
                        RollbackTableTrans(currentTable, transName);
                        LoadResultGrid(currentTable, fileName, false);
                    }

                }
                else {               // ユーザが取止セレクト取込
                    resultGrid.DataSource = null;
                    resultGrid.Rows.Clear();
                }
                SharedState.ErrF.Return(null);
                AppStartup.Err.EndLoop();
                return;

            }
            catch (Exception ex) {
                // Any exception rolls back the transaction and reloads the grid from the file.
                RollbackTableTransWithError(currentTable, transName, ex);
                LoadResultGrid(currentTable, fileName, false);
                return;
            }
            finally {
                // The flags and the counter are reset whether the run committed, rolled back or
                // was cancelled.
                AppGlobals.IsLogicNasiTextRead = false;
                AppGlobals.TextReadWrite = false;
                AppGlobals.TextReadFromGrid = false;
                AppGlobals.ReadingRece = false;
                AppStartup.Counter.StopAbs();
            }
        }

        /// <summary>一括書込みで読み込み実行</summary>
        private void RunImportDirect() {

            #region 変数宣言
            // The same translated transaction name is shared by all Begin, End and Rollback calls
            // in this method.
            string transName = MessageTranslator.TransMsg(26210);
            #endregion

            try {
                AppStartup.Err.BeginLoop();
                ErrorEdit.DataBindings.Clear();
                ErrorEdit.Text = "";

                if (currentTable == "") {        // テーブル不明？
                    Dialogs.MsgS(MessageTranslator.TransMsg(26207));
                    AppStartup.Err.EndLoop();
                    return;
                }

                // Unlike RunImport, this method does not check the visible grid rows.
                if (gridData.RecordCount <= 0) {              // 選択した行数ゼロ？
                    Dialogs.MsgS(MessageTranslator.TransMsg(26208));
                    AppStartup.Err.EndLoop();
                    return;
                }

                if (Dialogs.MsgDlg(MessageTranslator.TransMsg(26209))) {

                    AppStartup.Counter.Start(MessageTranslator.TransMsg(29689), gridData.RecordCount);

                    #region 取込日未入力時、未来日のテキストは、更新（または自動無視）する/しない
                    isLocked = uwagakiCheck.Checked || UseAlternateStockForm || (currentTable == AppStartup.SeikTbl && SeikUwagakiCheckBox.Checked);
                    #endregion

                    dbErrors.ErrList.Clear();

                    BeginTableTrans(currentTable, transName);

                    //Truncate
                    if (truncateCheck.Checked) {
                        Database.TruncateTable(currentTable);
                    }

                    //DLookup「編集：テキスト形式」解除
                    AppGlobals.TextReadWrite = true;

                    //追加結果
                    Int32 insertResult = 0;
                    //更新結果
                    int updateResult = 0;

                    currentDataHolder = new DataHouseControl(null, false, null, null, null, false, -1, null, null);

                    DataEntryForm ownerForm = OwnerForm(currentTable, currentDataHolder);
                    ownerForm.DhList.Add(currentDataHolder);
                    ownerForm.MasterChecker = new DepartmentChangeService(ownerForm.DhList);

                    insertData.GetSQL("select * from " + currentTable + " where 1=2");
                    // insertData takes a copy of the grid table, so writes through it don't touch
                    // the grid.
                    insertData.Table = gridData.Table.Copy();

                    AppStartup.Counter.CMsg2("Data Checking....");
                    // The sync and the check run before any write. The insert and update steps
                    // below only run if the check returns true.
                    SyncTable(ownerForm, currentTable, false);
                    if (NewData_LogicNasiCheck_LogicAriWrite(ownerForm, currentTable, transName)) {

                        AppStartup.Counter.EMsg(MessageTranslator.TransMsg(29678) + "\r\n" + MessageTranslator.TransMsg(29679));
                        AppStartup.Counter.CMsg2("Data Insert....");

                        // INSERT
                        try {
                            // All inserts are posted in one call, except for the stock-take form.
                            if (insertData.ExistRecord && !UseAlternateStockForm) {
                                insertData.Post(true, false, true);
                            }
                        }
                        catch (Exception insertEx) {
                            // On failure the transaction is rolled back and reopened, and the
                            // result is set to -1 to start the fallback at 434.
                            RollbackTableTransWithError(currentTable, transName, insertEx);
                            BeginTableTrans(currentTable, transName);
                            insertResult = -1;
                        }
                        if (insertResult < 0) {
                            // The fallback marks problems in EResult and returns a negative count
                            // on failure. Whatever it wrote in the transaction is rolled back at
                            // 436. The pooled message shows the count as a positive number, so -4
                            // appears as 4.
                            insertResult = insertData.InsertAll(3, "EResult");
                            RollbackTableTrans(currentTable, transName);
                            BeginTableTrans(currentTable, transName);
                            if (insertResult < 0) {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(29690) + "\r\n" + MessageTranslator.TransMsg(2136) + (-insertResult));
                            }
                        }
                        //UPDATE
                        AppStartup.Counter.CMsg2("Data Updating....");
                        updateResult = 0;
                        try {
                            if (errorData.ExistRecord) {
                                // Updates post unless the stock-take form is in use. For that form
                                // they post only when DoUpdateCheck is off and either
                                // TanaStartDate is set or stock entry is allowed.
                                if (!UseAlternateStockForm || (UseAlternateStockForm && !AppConfig.DoUpdateCheck && (TextExtensions.isNotNull(AppStartup.Network.TanaStartDate) || AppStartup.Network.CanInputZaikTana))) {
                                    errorData.Post(true, false, true);
                                }
                            }
                        }
                        catch (Exception updateEx) {
                            // Same recovery as for inserts: roll back, reopen the transaction, and
                            // mark -1 for the UpdateAll fallback.
                            RollbackTableTransWithError(currentTable, transName, updateEx);
                            BeginTableTrans(currentTable, transName);
                            updateResult = -1;
                        }
                        if (updateResult < 0) {
                            updateResult = errorData.UpdateAll(3, "EResult");
                            RollbackTableTrans(currentTable, transName);
                            BeginTableTrans(currentTable, transName);
                            if (updateResult < 0) {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(29691) + "\r\n" + MessageTranslator.TransMsg(2136) + (-updateResult));
                            }
                        }
                    }

                    if (DesNameConvertCheckBox.Checked) Database.DesNameHenkan("");

                    // The commit needs both results to be non-negative. Otherwise the transaction
                    // is rolled back and the grid is reloaded from the file.
                    if (insertResult >= 0 && updateResult >= 0) {
                        //テキスト読込終了
                        EndTableTrans(currentTable, transName);

                        resultGrid.DataSource = null;
                        resultGrid.Rows.Clear();

                    }
                    else {
                        RollbackTableTrans(currentTable, transName);
                        LoadResultGrid(currentTable, fileName, false);
                    }

                }
                else {               // ユーザが取止セレクト取込
                    resultGrid.DataSource = null;
                    resultGrid.Rows.Clear();
                }
                SharedState.ErrF.Return(null);
                AppStartup.Err.EndLoop();
                return;

            }
            catch (Exception ex) {
                RollbackTableTransWithError(currentTable, transName, ex);
                LoadResultGrid(currentTable, fileName, false);
                return;
            }
            finally {

                //DLookup「編集：テキスト形式」解除
                AppGlobals.TextReadWrite = false;
                // Uses Stop, which pairs with Counter.Start at 384, not StopAbs.
                AppStartup.Counter.Stop();
            }
        }

        /// <summary>編集画面キー処理</summary>
        public void ETxtRead_KeyDown(Object sender, KeyEventArgs e) {

            #region エンターキー検討
            // Enter in the folder box runs its own key handler, with null arguments, instead of
            // the main button.
            if ((sender == EdtFolder) && (e.KeyCode == Keys.Return)) {
                EdtFolder_KeyDown(null, null);
                return;
            }
            #endregion

            // The main-button keys click DoButton.
            if (TextExtensions.In(e.KeyCode, AppConfig.KeyMainBtn)) {
                FormEnvironment.ClickV(DoButton, ref e);
            }

            #region ctrl + alt + r の同時キー入力で、テーブルを Truncate する
            else if ((this == Instance) && e.Alt && e.Control && e.KeyCode == Keys.R && AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcSecretCommand)) {

                #region 再初期化か、全体初期化かを選ぶ
                // Develop mode asks once. Otherwise a double confirmation shows three messages.
                if (AppConfig.DevelopMode) {
                    if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(34342))) { return; }
                }
                else {
                    if (!Dialogs.MsgDbl(MessageTranslator.TransMsg(42395) + "\r\n" + MessageTranslator.TransMsg(34344) + "\r\n" + MessageTranslator.TransMsg(34345))) { return; }
                }
                #endregion

                try {
                    #region 他ユーザのチェック・他画面の終了チェック
                    // Outside develop mode, the reset stops if another user is connected or if the
                    // other forms can't all be closed.
                    if (!AppConfig.DevelopMode) {
                        if (Dialogs.ExistAnotherUser(true)) { return; }
                        if (!FormEnvironment.CloseAllFormEx(this, true, true, true)) { return; }
                    }
                    #endregion


                    #region 初期化
                    // A progress counter is only shown when more than one table is checked.
                    int count = CountCheckedTables();
                    if (count > 1) {
                        AppStartup.Counter.Start(MessageTranslator.TransMsg(26212), count);
                    }

                    // Ends any grid edit, so the checkbox states read in the loop are committed.
                    GridTxt.EndEdit();

                    #region 必要なデータ行の編集中を防ぐ
                    Database.SetNoLockCheck();
                    #endregion

                    foreach (FileItem item in tableTxtList) {
                        // For each listed table not excluded: Cale and Tmpl are truncated only
                        // when checked, and the setting tables are truncated through SettingStore
                        // only when checked. Every other table is truncated even when unchecked,
                        // except Mnge, Dict and User.
                        if (!TextExtensions.In(item.Name, ExcludedTableOne, AlternatePayableKey)) {
                            string schemaTable = AppStartup.Teigi.GetTable(item.Name).SchemaTable;

                            if (count > 1) {
                                AppStartup.Counter.Count();
                                AppStartup.Counter.CMsg(schemaTable);
                            }

                            if (TextExtensions.In(schemaTable, AppStartup.CaleTbl, AppStartup.TmplTbl)) {
                                if (item.Checked) { Database.TruncateTable(schemaTable); }
                            }
                            else if (TextExtensions.In(schemaTable, AppStartup.ContTbl, AppStartup.EfldTbl, AppStartup.UfldTbl, AppStartup.EFrmTbl, AppStartup.ETabTbl)) {
                                if (item.Checked) { SettingStore.TruncateTable(schemaTable); }
                            }
                            else if (TextExtensions.NotIn(schemaTable, AppStartup.MngeTbl, AppStartup.DictTbl, AppStartup.UserTbl)) {
                                Database.TruncateTable(schemaTable);
                            }
                        }
                    }

                    // These five work tables are truncated every time, whatever is checked.
                    Database.TruncateTable(AppStartup.DenpTbl);
                    Database.TruncateTable(AppStartup.HTmpTbl);
                    Database.TruncateTable(AppStartup.TogoTbl);
                    Database.TruncateTable(AppStartup.TOrgTbl);
                    Database.TruncateTable(AppStartup.LTogTbl);

                    SharedState.ErrF.Return(null);
                    AppStartup.MonitorLib.AllMemoryClose();
                    #endregion
                }
                catch (Exception ex) {
                    // Errors are shown, not rethrown, so the list refresh from 591 onward still
                    // runs. A return inside the try skips that refresh.
                    AppStartup.Err.Show(MessageTranslator.TransMsg(26213), ex);
                }
                finally {
                    AppStartup.Counter.Stop();
                    // The finally block clears the lock marker set for this reset.
                    Database.UnderLockWith = "";
                }

                SetTableChecks(tableTxtList, "", true, true, true, true);

                // In develop or check mode, tables that exist and whose kind is MikanMst or
                // MikanTran are checked again after the reset.
                if (AppConfig.DevelopMode || AppConfig.CheckMode) {
                    #region テキストチェクにチェック
                    foreach (FileItem checkItem in tableTxtList) {
                        if (!TextExtensions.In(checkItem.Name, ExcludedTableOne, AlternatePayableKey)) {
                            if (TextExtensions.In(AppStartup.Teigi.GetTable(checkItem.Name).TableKind, TTableKind.MikanMst, TTableKind.MikanTran)
                            && checkItem.IsExist) {
                                checkItem.Checked = true;
                            }
                        }

                    }
                    #endregion
                }

                // The list is read again so it reflects the truncated tables.
                this.OnReadClick(sender, e);

                SettingStore.ResetAllPOrderLastID();

            }
            #endregion

            else if ((this == Instance) && e.Alt && e.Control && e.KeyCode == Keys.C && AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcSecretCommand) && Dialogs.MsgDbl(MessageTranslator.TransMsg(42396))) {

                // The double confirmation sits last in the condition, so it only appears after the
                // key combination and the rights check have passed.
                try {
                    #region 他ユーザのチェック・他画面の終了チェック
                    if (Dialogs.ExistAnotherUser(true)) { return; }
                    if (!FormEnvironment.CloseAllFormEx(this, true, true, true)) { return; }
                    #endregion


                    #region 初期化
                    int count = CountCheckedTables();
                    if (count > 1) {
                        AppStartup.Counter.Start(MessageTranslator.TransMsg(26212), count);
                    }
                    GridTxt.EndEdit();
                    foreach (TxTable table in AppStartup.Teigi.Tables) {
                        if (table.TableType == TTableType.Table) {
                            if (count > 1) {
                                AppStartup.Counter.Count();
                                AppStartup.Counter.CMsg(table.SchemaTable);
                            }

                            // Every created table of type Table is truncated, except the eight
                            // management and setting tables listed.
                            if (TextExtensions.NotIn(table.SchemaTable,
                                    AppStartup.MngeTbl, AppStartup.ContTbl, AppStartup.CaleTbl, AppStartup.DictTbl, AppStartup.UserTbl, AppStartup.EfldTbl, AppStartup.EFrmTbl, AppStartup.ETabTbl) && table.IsCreated) {
                                Database.TruncateTable(table.SchemaTable);
                            }
                        }
                    }

                    SharedState.ErrF.Return(null);
                    AppStartup.MonitorLib.AllMemoryClose();

                    SettingStore.ResetAllPOrderLastID();

                    // After the full clear, the form calls DoingAllClear and clicks the title
                    // button.
                    Dialogs.DoingAllClear(false);
                    FormEnvironment.Click(BtnTitle);
                    #endregion
                }
                catch (Exception ex) {
                    AppStartup.Err.Show(MessageTranslator.TransMsg(26213), ex);
                }
                finally {
                    AppStartup.Counter.Stop();
                }
            }
        }

        /// <summary>「CSV出力」ボタン</summary>
        private void OnExportCsvClick(object sender, EventArgs e) {

            #region Check>
            // An export needs a table to be selected.
            if (currentTable == "") {
                Dialogs.MsgS(MessageTranslator.TransMsg(26207));
                return;
            }
            #endregion

            // The confirmation shows the target path. That same path is then overwritten with the
            // grid data.
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(26215) + "\r\n" + ReadFileEdit.Text)) return;

            // Commits a pending cell edit so it is included in the CSV.
            resultGrid.EndEdit();

            #region CSV読込・書込のときの文字コード指定
            // The output encoding comes from the network print setting, not from the encoding
            // chosen in the read menu.
            Encoding encoding = Dialogs.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);
            #endregion

            gridData.WriteCSV(ReadFileEdit.Text, false, false, encoding);

            Dialogs.MsgEnd(MessageTranslator.TransMsg(26202));
        }

        /// <summary>グリッドのセルクリック</summary>
        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e) {
            // Commits the clicked checkbox first, so the value read below is the new one.
            GridTxt.CommitEdit(DataGridViewDataErrorContexts.Commit);
            int firstCheckColumn = 0;
            int secondCheckColumn = 3;
            int rowIndex = e.RowIndex;
            // Header clicks have a row index of -1 and are ignored.
            if (rowIndex < 0) { return; }

            // Shows a message when neither check column 0 nor column 3 is ticked in the row,
            // unless column 4 was the one clicked.
            if (!(bool)GridTxt[firstCheckColumn, rowIndex].Value && !(bool)GridTxt[secondCheckColumn, rowIndex].Value && e.ColumnIndex != 4) {
                Dialogs.MsgS(MessageTranslator.TransMsg(29692));
            }
        }

        /// <summary>行削除</summary>
        private void DeleteSelectedRows(object sender, EventArgs e) {
            // Needs at least one selected row and a confirmation.
            if (resultGrid.SelectedRows.Count == 0) { Dialogs.MsgS(MessageTranslator.TransMsg(29693)); return; }
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(29337))) return;
            #region 選択行の削除
            // Loops backwards so that deleting a row doesn't shift the indices still to be
            // visited.
            for (int i = resultGrid.Rows.Count - 1; i >= 0; i--) {
                if (resultGrid.Rows[i].Selected) {
                    ((DataRowView)resultGrid.Rows[i].DataBoundItem).Delete(); // as .NET's Rows.Remove of a bound row does; Mono's removes only the grid's row
                }
            }
            resultGrid.Refresh();

            // Renumbers Line from 1 in the order of the bound table's rows.
            Int32 lineNo = 0;
            // 行削除後、行数を欄に反映させる
            for (int i = 0; i < ((DataTable)resultGrid.DataSource).Rows.Count; i++) {
                lineNo += 1;
                ((DataTable)resultGrid.DataSource).Rows[i]["Line"] = lineNo;
            }
            #endregion
        }
        /// <summary>「行削除」ボタン（[F4]キー）</summary>
        private void OnDeleteButtonClick(object sender, EventArgs e) {
            // The F4 button reuses the delete routine.
            DeleteSelectedRows(null, null);
        }

        /// <summary>テキスト更新処理</summary>
        public void ReadTextFile(DataEntryForm Frm, string tbl, string fname, bool uwagaki = false, bool autoDelDouble = false, string henkanstr = "", bool tana = false) {

            #region 変数宣言
            // readFlag is passed by reference to ImportFile at 758.
            bool readFlag = false;
            #endregion

            try {
                // One database transaction covers reading, checking and posting. It is committed
                // at 823 or rolled back in the catch block.
                Database.BeginTrans(MessageTranslator.TransMsg(33978));

                AppStartup.Counter.Start(MessageTranslator.TransMsg(34077) + fname, 0);

                // When the form hasn't been loaded yet, both load handlers are run here so the
                // import can work without the form being opened.
                if (MessageService == null) {
                    TM00_Load(null, null);
                    ETxtRead_Load(null, null);
                }

                // When called from the current BOM detail form, reading goes through TogoTbl and
                // writing goes to the original table name kept in _tName.
                isFiltering = Frm == BomDetailForm.CurrentForm;
                string _tName = tbl;
                if (isFiltering) tbl = AppStartup.TogoTbl;

                insertData = Dialogs.GetAllData(tbl);
                // insertData and errorData are loaded separately for the same table, and errorData
                // becomes the holder's database.
                errorData = Dialogs.GetAllData(tbl);
                currentDataHolder.Database = errorData;

                // The overwrite choice sets both the checkbox and isLocked.
                uwagakiCheck.Checked = uwagaki;
                isLocked = uwagaki;
                // Header notes are read first, then pairs parsed from henkanstr are added to
                // henkanTable.
                ReadHeaderNotes(ref henkanTable);
                ParseHeaderPairs(ref henkanTable, henkanstr);

                readFlag = true;

                // Change-time writing is off during the import and switched back on in finally.
                AppGlobals.WriteChangedTime = false;
                UseAlternateStockForm = Frm == StockTakeForm.Frm;
                isPgForm = Frm == InfoForm.Instance;

                if (ImportFile(tbl, fname, ref readFlag)) {

                    SyncTable(Frm, tbl, autoDelDouble);

                    if (NewData_LogicNasiCheck_LogicAriWrite(Frm, tbl, "ReadTextFile")) {

                        AppStartup.Counter.EMsg(MessageTranslator.TransMsg(29678) + "\r\n" + MessageTranslator.TransMsg(29679));
                        AppStartup.Counter.CMsg2("Data Insert....");

                        if (insertData.ExistRecord) {
                            // The stock-take form skips inserts here when
                            // SetTransactionOneRecordTana is set.
                            if (!UseAlternateStockForm || (UseAlternateStockForm && !AppStartup.Network.SetTransactionOneRecordTana)) {

                                #region レコードロック
                                if (UseAlternateStockForm) {
                                    // Collects each row's code into an array the size of the row
                                    // count, indexed by CurrentIndex, then rewinds and locks those
                                    // codes before posting.
                                    insertData.First();
                                    string[] strAry = new string[insertData.Table.Rows.Count];
                                    do {
                                        strAry[insertData.CurrentIndex] = insertData.Code;
                                    } while (insertData.Next());
                                    insertData.First();
                                    Database.LockWithCodes(strAry);
                                }
                                #endregion

                                // Filtering inserts into the original table by name. Otherwise
                                // rows are posted normally.
                                if (isFiltering) { insertData.InsertAll(0, "", _tName); } else { insertData.Post(true, false, true); }

                            }
                        }

                        if (errorData.ExistRecord) {
                            #region レコードロック
                            // The same code locking is done for the rows to be updated.
                            if (UseAlternateStockForm) {
                                errorData.First();
                                string[] strAry = new string[errorData.Table.Rows.Count];
                                do {
                                    strAry[errorData.CurrentIndex] = errorData.Code;
                                } while (errorData.Next());
                                errorData.First();
                                Database.LockWithCodes(strAry);
                            }
                            #endregion

                            // The table name is redirected only for filtering, so the update posts
                            // to the original table.
                            if (isFiltering) errorData.tName = _tName;
                            errorData.Post(true, false, true);

                            #region 棚卸し読込用
                            if (tana) {
                                StockTakeForm.ShowEndMsgForRead = true;
                            }
                            #endregion

                        }

                    }

                }

                #region エラー出力用

                // For stock-take reads that logged errors, the error list is returned to the error
                // form.
                if (tana && AppStartup.Log.ErrLogCount > 0) {

                    SharedState.ErrF.Return(dbErrors);
                }
                #endregion

                Database.EndTrans(MessageTranslator.TransMsg(33978));
            }
            catch (Exception ex) {
                Database.RBTransErr(MessageTranslator.TransMsg(33978), ex);
            }
            finally {
                AppStartup.Counter.Stop();
                AppGlobals.WriteChangedTime = true;
            }
        }

        /// <summary>フィールド見出し値を転送しない「チェックボックス」</summary>
        private void OnSkipCaptionChanged(object sender, EventArgs e) {
            // Mirrors the checkbox into AppConfig.SkipFieldCaption.
            AppConfig.SkipFieldCaption = SkipCaptionCheckBox.Checked;
        }

        /// <summary> テキストファイル読込のエンコードで文字化けが起きた場合、自分でエンコードを指定できる</summary>

        #region Shift-JIS
        public void Shift_JIS_Click(Object sender, EventArgs e) {
            // Stores the encoding name used for reading text, then unchecks every menu item and
            // checks this one, so the menu acts like a radio group.
            AppConfig.ReadTextEncoding = "Shift_JIS";

            for (int i = 0; i < encodingMenu.DropDownItems.Count; i++) {
                ((ToolStripMenuItem)encodingMenu.DropDownItems[i]).Checked = false;
            }
            itemShiftJis.Checked = true;
        }
        #endregion

        #region UTF-8
        public void UTF8_Click(Object sender, EventArgs e) {
            // Same pattern as Shift_JIS_Click, for UTF-8.
            AppConfig.ReadTextEncoding = "UTF-8";

            for (int i = 0; i < encodingMenu.DropDownItems.Count; i++) {
                ((ToolStripMenuItem)encodingMenu.DropDownItems[i]).Checked = false;
            }
            itemUtf8.Checked = true;
        }
        #endregion

        #region Unicode
        public void Unicode_Click(Object sender, EventArgs e) {
            // Same pattern, for the encoding named Unicode.
            AppConfig.ReadTextEncoding = "Unicode";

            for (int i = 0; i < encodingMenu.DropDownItems.Count; i++) {
                ((ToolStripMenuItem)encodingMenu.DropDownItems[i]).Checked = false;
            }
            itemUnicode.Checked = true;
        }
        #endregion

        #region GB2312
        public void GB2312_Click(Object sender, EventArgs e) {
            // Same pattern, for GB2312.
            AppConfig.ReadTextEncoding = "GB2312";

            for (int i = 0; i < encodingMenu.DropDownItems.Count; i++) {
                ((ToolStripMenuItem)encodingMenu.DropDownItems[i]).Checked = false;
            }
            gb2312Item.Checked = true;
        }
        #endregion

        #region Big5
        public void Big5_Click(Object sender, EventArgs e) {
            // Same pattern, for Big5.
            AppConfig.ReadTextEncoding = "Big5";

            for (int i = 0; i < encodingMenu.DropDownItems.Count; i++) {
                ((ToolStripMenuItem)encodingMenu.DropDownItems[i]).Checked = false;
            }
            big5Item.Checked = true;
        }
        #endregion

        #region 移動元フォルダを参照する
        private void OnUseSameFolderClick(object sender, EventArgs e) {
            // Existing bindings are cleared before rebinding, because WinForms rejects a second
            // binding on the same property.
            EdtFolder.DataBindings.Clear();
            EdtFolder._PropertyName = "ReadFolder";
            EdtFolder.Do_UseBinding();

            // The radio choice is also stored in AppConfig.UseSameFolderTran.
            AppConfig.UseSameFolderTran = ModeRadio1.Checked;
        }
        #endregion

        #region 転送先フォルダを参照する
        private void OnTranFolderClick(object sender, EventArgs e) {
            // Rebinds the folder box to the transfer folder setting. UseSameFolderTran is not
            // changed here.
            EdtFolder.DataBindings.Clear();
            EdtFolder._PropertyName = "TranTextReadFolder";
            EdtFolder.Do_UseBinding();
        }
        #endregion

        /// <summary>使用元オブジェクトの後始末をする。</summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true。それ以外の場合は false。</param>
        protected override void Dispose(bool disposing) {
            // The designer components are disposed only when managed resources are released. The
            // base form is disposed in either case.
            if (disposing) {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }



    }

    #endregion
}
