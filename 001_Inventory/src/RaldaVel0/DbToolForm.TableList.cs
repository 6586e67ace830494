/*
 * Lists the tables the form can create, and drops and recreates the checked ones. It also realigns
 * decimal columns with their definitions, edits the environment settings grid, runs ad-hoc SQL,
 * opens a translation .mdb and saves dictionary text. FieldItemList is the checked table list read
 * by ValidateSelectedTables, SelectMissingRequired and ExecuteTableChanges. ExecuteTableChanges
 * rebuilds base tables before views, then rebuilds the startup, licence, function-list and
 * permission objects. The two column-check routines save the grid through Touroku first and keep
 * isInitialized true while they run. ExecuteTableChanges reads isInitialized to skip its
 * confirmation and rebuild only views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;
using Inventory;

namespace RaldaVel0 {
    public partial class DbToolForm : Form {

        /// <summary>展開対象テーブルリストの設定</summary>
        /// <param name="tableList">BindingSourceをセットするリスト</param>
        /// <param name="checkTable">true.Table &nbsp; false.テーブルを除外</param>
        /// <param name="checkView">true.View &nbsp; false.ビューを除外</param>
        /// <param name="checkNotCreated">true. 作成されていないテーブルのみ. false. 除外しない</param>
        /// <param name="DoInit">テーブル定義を初期化するか</param>
        public void SetCreateTabelList(List<TableCheckItem> tableList, bool checkTable, bool checkView, bool checkNotCreated, bool DoInit) {
            // The collector holds the same list and the filter flags, so the CollectItems calls
            // below read these settings and work on the rows added here.
            TableItemCollector collector = new TableItemCollector();
            collector.allowTables = checkTable;
            collector.allowViews = checkView;
            collector.recreateMissing = checkNotCreated;
            collector.mainForm = this;
            collector.items = tableList;

            //DBから取得
            if (!AppState.IsReadyMnge) {
                return;
            }
            AppGlobals.Teigi.InitTables(DoInit);
            // Reset once here; each branch below then overwrites it for every System or
            // LicenseKanri table.
            collector.includeTable = false;
            foreach (var fld in AppGlobals.Teigi.Tables) {
                if (fld.TableKind == TTableKind.System || fld.TableKind == TTableKind.LicenseKanri) {
                    // With checkTable on, every System or LicenseKanri table other than the seven
                    // core tables is ticked. The core tables are ticked only by the kind checks
                    // below or by the not-created rule.
                    if (checkTable && !TextExtensions.In(fld.SchemaTable, AppGlobals.ContTbl, AppGlobals.MngeTbl, AppGlobals.DictTbl, AppGlobals.JrnlTbl, AppGlobals.UserTbl, AppGlobals.EfldTbl, AppGlobals.UfldTbl)) {
                        collector.includeTable = true;
                    } else if (IsTableKindChecked(TTableKind.LicenseKanri) && TextExtensions.In(fld.SchemaTable, AppGlobals.MngeTbl)) {
                        collector.includeTable = true;
                    } else if (IsTableKindChecked(TTableKind.System) && TextExtensions.In(fld.SchemaTable, AppGlobals.ContTbl, AppGlobals.DictTbl, AppGlobals.JrnlTbl, AppGlobals.UserTbl, AppGlobals.EfldTbl, AppGlobals.UfldTbl)) {
                        collector.includeTable = true;
                    } else {
                        // Any other table is ticked only when the caller asked for missing tables
                        // and this one does not exist yet.
                        collector.includeTable = checkNotCreated && !fld.IsCreated;
                    }

                    // The tick decided above, the created state and the CREATE script are stored
                    // in the row, so the grid shows them without querying the database again.
                    tableList.Add(new TableCheckItem(collector.includeTable, fld.TableCaption, fld.SchemaTable, fld.TableKind, fld.IsCreated, fld.SQLCreate()));
                }
            }

            //--------------
            //全て
            //--------------
            Action<TTableKind> collect = collector.CollectItems;
            // Kinds are handed to CollectItems in this fixed sequence, after the System and
            // LicenseKanri rows. The Mikan kinds are included only in DevelopMode or CheckMode.
            if (AppState.DevelopMode || AppState.CheckMode) {
                collect(TTableKind.MikanMst);
                collect(TTableKind.MikanTran);
                collect(TTableKind.MikanLog);
                collect(TTableKind.MikanView);
            }
            collect(TTableKind.Master);
            collect(TTableKind.MasterLog);
            collect(TTableKind.MasterView);
            collect(TTableKind.Kanri);
            collect(TTableKind.ViewKanri);
            collect(TTableKind.KanriLog);
            collect(TTableKind.KanriView);
            collect(TTableKind.Transaction);
            collect(TTableKind.ViewTransaction);
            collect(TTableKind.TransactionLog);
            collect(TTableKind.TransactionView);
            collect(TTableKind.Shuukei);
            collect(TTableKind.ViewShuukei);
            collect(TTableKind.ShuukeiLog);
            collect(TTableKind.ShuukeiView);
            collect(TTableKind.HaisMst);
            collect(TTableKind.HaisTran);
            collect(TTableKind.HaisLog);
            collect(TTableKind.HaisView);
            collect(TTableKind.DBoard);
            collect(TTableKind.SrvcMst);
            collect(TTableKind.SrvcTran);
            collect(TTableKind.SrvcLog);
            collect(TTableKind.SrvcView);
            collect(TTableKind.UnKind);

            //--------------

            // A BindingSource: Mono's grid takes a bare list for read-only (no tick box would tick).
            CreateGrid.DataSource = new BindingSource(tableList, null);
        }

        private void ReloadTableList(List<TableCheckItem> tableList, bool checkTable, bool checkView, bool checkNotCreated, bool doInit) {
            // SetCreateTabelList only appends rows, so the list is emptied first to keep a reload
            // from duplicating every table.
            tableList.Clear();
            SetCreateTabelList(tableList, checkTable, checkView, checkNotCreated, doInit);
        }

        /// <summary>
        /// Returns false and shows a message when the ContTbl row is both checked and already
        /// existing while any non-core table is also checked and existing. With no ContTbl row, or
        /// with an unchecked ContTbl row, it returns true.
        /// </summary>
        private bool ValidateSelectedTables() {
            for (int i = 0; i < FieldItemList.Count; i++) {
                if (TextExtensions.In(FieldItemList[i].Name, AppGlobals.ContTbl)) {
                    if (FieldItemList[i].Check && FieldItemList[i].IsExist) {
                        for (int j = 0; j < FieldItemList.Count; j++) {
                            if (!TextExtensions.In(FieldItemList[j].Name, AppGlobals.ContTbl, AppGlobals.MngeTbl, AppGlobals.DictTbl, AppGlobals.JrnlTbl, AppGlobals.UserTbl, AppGlobals.EfldTbl, AppGlobals.UfldTbl)) {
                                if (FieldItemList[j].Check && FieldItemList[j].IsExist) {
                                    Dialogs.MsgS(MessageTranslator.TransMsg(36414) + "\r\n" + MessageTranslator.TransMsg(36415), null);
                                    return false;
                                }
                            }
                        }
                    }
                    // Only the first row named ContTbl is examined; the loop stops there whatever
                    // the outcome.
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Ticks every core table row that is neither checked nor existing. It returns false when
        /// at least one had to be ticked. For example, an unticked, missing MngeTbl row is ticked
        /// and the result is false.
        /// </summary>
        private bool SelectMissingRequired() {
            bool doesExistMikanSystem = true;
            for (int i = 0; i < FieldItemList.Count; i++) {
                if (TextExtensions.In(FieldItemList[i].Name, AlneNix.AppGlobals.ContTbl, AlneNix.AppGlobals.MngeTbl, AlneNix.AppGlobals.DictTbl, AlneNix.AppGlobals.JrnlTbl, AlneNix.AppGlobals.UserTbl, AlneNix.AppGlobals.EfldTbl, AlneNix.AppGlobals.UfldTbl)) {
                    if (!FieldItemList[i].Check && !FieldItemList[i].IsExist) {
                        FieldItemList[i].Check = true;
                        doesExistMikanSystem = false;
                    }
                }
            }
            return doesExistMikanSystem;
        }

        /// <summary>
        /// Validate() first pushes any pending grid edit into FieldItemList, so the checks below
        /// see the user's latest ticks.
        /// </summary>
        private void OnRefreshTablesClick(object sender, EventArgs e) {
            //-------------
            Validate();
            //-------------
            bool doesExistMikanSystem = true;
            // On a failed selection the create options and the DBoard and System kinds are
            // cleared, and no table is touched.
            if (!ValidateSelectedTables()) {
                CreateAddButton.Checked = false;
                CreateDeleteButton.Checked = false;
                SetTableKindChecked(AlneNix.TTableKind.DBoard, false);
                SetTableKindChecked(AlneNix.TTableKind.System, false);
                ReCreateSwapButton.Checked = false;
                RefreshGrid();
                return;
            }
            // If ContTbl or MngeTbl is missing, the missing core tables are forced into the
            // selection. The error message is shown, but the rebuild still runs with the added
            // rows.
            if (!AppGlobals.Teigi.Cont.IsCreated || !AppGlobals.Teigi.Mnge.IsCreated) {
                if (!SelectMissingRequired()) doesExistMikanSystem = false;
            }
            if (!doesExistMikanSystem) {
                Dialogs.MsgBox(MessageTranslator.TransMsg(32209), SystemIcons.Error);
                CreateGrid.Refresh();
            }

            // Runs in repair mode, so existing tables in the selection are dropped and recreated
            // after confirmation instead of aborting.
            ExecuteTableChanges(true);

            // After the rebuild the settings option buttons are reset and the settings grid is
            // emptied, because its contents came from the old schema.
            RefreshGrid();
            KetaCalcButton.Checked = false;
            MojiKetaButton.Checked = false;
            DecimalPointButton.Checked = false;
            MngeRefreshButton.Checked = false;
            Grid.ClearRows();
        }

        private bool CheckTableData(GridEditor editor, FuncItem spec) {
            bool err = false;
            // Remove(0, 2) drops the first two characters of spec.Name and throws
            // ArgumentOutOfRangeException when the name is shorter than two.
            String key = spec.Name.Remove(0, 2);

            // The loop makes a single pass with idx 0. It returns true as soon as the loader
            // leaves a non-null TabTitleStr, otherwise false.
            for (int idx = 0; idx < 1; idx++) {
                Inventory.DataHouseLoader.EachDataHouse(key, editor, idx, false, 1, Database, false);
                if (TextExtensions.isNotNull(editor.TabTitleStr)) {
                    return true;
                }
            }
            return err;
        }

        /// <summary>
        /// Rebuilds every checked row of FieldItemList. With libsRepairMode false, any existing
        /// table in the list stops the run with a message; in repair mode the existing tables are
        /// dropped and recreated.
        /// </summary>
        private void ExecuteTableChanges(bool libsRepairMode) {
            // SettingsSortedList is emptied before the rebuild; RunAllTableCheck skips columns
            // whose Schema.Field value is found in it.
            SettingsSortedList.Clear();

            string repairMsg = "";
            string repairModeMsg = "";

            // targetCount is the total given to the progress counter. Each checked row is counted
            // once, in one of the two passes below.
            int targetCount = FieldItemList.Where(val => val.Check).Count();
            if (targetCount == 0) {
                Dialogs.MsgBox(DbTypeText, SystemIcons.Information);
                return;
            } else if (0 < FieldItemList.Where(val => val.IsExist).Count()) {
                if (libsRepairMode) {
                    repairMsg = "\r\n" + MessageTranslator.TransMsg(29152) + "\r\n" + MessageTranslator.TransMsg(29153);
                } else {
                    Dialogs.MsgBox(MessageTranslator.TransMsg(29154) + "\r\n" + MessageTranslator.TransMsg(29155), SystemIcons.Information);
                    return;
                }
            }

            // While isInitialized is true the confirmation is skipped. isInitialized is set only
            // during RunAllTableCheck and OnCheckDecimalClick.
            if (isInitialized || Dialogs.MsgDblBox(MessageTranslator.TransMsg(29156) + repairMsg)) {
                try {
                    if (isInitialized) {
                        repairModeMsg = MessageTranslator.TransMsg(43055);
                    } else {
                        repairModeMsg = MessageTranslator.TransMsg(3909);
                    }

                    // The progress form is shared through AppGlobals and created lazily on first
                    // use.
                    if (AppGlobals.Counter == null) {
                        AppGlobals.Counter = new ProgressCounterForm();
                    }
                    AppGlobals.Counter.Start(repairModeMsg, targetCount, "", true);
                    // First pass: base tables only, and only when isInitialized is false. When
                    // isInitialized is true, just the views are rebuilt.
                    if (!isInitialized) {
                        foreach (var fld in FieldItemList) {
                            if (fld.Check && TextExtensions.NotIn(AppGlobals.Teigi.GetTable(fld.Name).TableType, TTableType.View, TTableType.TempView)) {
                                AppGlobals.Counter.Count();
                                AppGlobals.Counter.CMsg(fld.Name);

                                if (fld.IsExist) {
                                    AppGlobals.Teigi.GetTable(fld.Name).Drop();
                                }
                                AppGlobals.Teigi.GetTable(fld.Name).Create();

                                // Recreating the management table leaves it empty, so the admin
                                // user is added immediately after its CREATE.
                                if (fld.Name == AppGlobals.MngeTbl) {
                                    AddAdminUser();
                                }
                            }
                        }
                    }

                    // Views are done in a second pass after all checked base tables exist, because
                    // a view's CREATE can reference those tables.
                    foreach (var fld in FieldItemList) {
                        if (fld.Check) {
                            if (TextExtensions.In(AppGlobals.Teigi.GetTable(fld.Name).TableType, TTableType.View, TTableType.TempView)) {
                                AppGlobals.Counter.Count();
                                AppGlobals.Counter.CMsg(fld.Name);
                                if (fld.IsExist) {
                                    AppGlobals.Teigi.GetTable(fld.Name).Drop();
                                }
                                AppGlobals.Teigi.GetTable(fld.Name).Create();
                            }
                        }
                    }

                    AppGlobals.Counter.Stop();
                    AlneNix.AppGlobals.SetList.Clear();
                    // Clears the settings list and builds a new startup object from the
                    // configuration path in the form. The objects below are then made against the
                    // rebuilt schema.
                    new AppStartup(0, ConfigPathBox.Text);

                    LicenseManager.MakeInstance(ApplicationRole.DBSetting, AlneNix.AppGlobals.HowConnect);
                    // The log counter row (LOGINFO/LOGKEY), which the other programs' licence
                    // manager writes at its start, is left on the rebuilt database too, so a
                    // running service's next log finds it.
                    LicenseManager.ClientManager.LogLevelMent(LicenseManager.LogLevel);
                    // The function list is built with MngeTbl's created state, and the permission
                    // manager is then recreated from the same licence database.
                    AlneNix.AppGlobals.FL.MakeFunctionList(LicenseManager.ClientManager.LicenseDb, AppGlobals.Teigi.Mnge.IsCreated);
                    AlneNix.AppGlobals.RR = new FuncPermissionManager(LicenseManager.ClientManager.LicenseDb, false);
                    // With the schema in place, every tab except the connection tab is enabled.
                    foreach (TabPage tabPage in TabContDB.TabPages) {
                        if (tabPage != TabPageDbConn) {
                            tabPage.Enabled = true;
                        }
                    }

                    Dialogs.MsgBox(String.Format(MessageTranslator.TransMsg(43114), repairModeMsg));
                } catch (Exception e) {
                    AppGlobals.Err.Show(String.Format(MessageTranslator.TransMsg(43115), repairModeMsg), e);
                } finally {
                    // Stop also runs here after a failure, so the progress form is closed on both
                    // paths.
                    AppGlobals.Counter.Stop();
                }
            }
        }

        /// <summary>
        /// Handles kind selection changes. Picking the UnKind menu item clears every other kind
        /// first; the Tag must hold a TTableKind or the cast throws.
        /// </summary>
        private void OnTabChanged(object sender, EventArgs e) {
            if (sender is MacroMenuItem) {
                if ((TTableKind)((MacroMenuItem)sender).Tag == TTableKind.UnKind) {
                    ClearCheckedExcept(TTableKind.UnKind);
                }
            }

            // isConfigured guards against re-entry. A call arriving while this handler is already
            // running returns after the UnKind step.
            if (isConfigured) {
                return;
            }
            isConfigured = true;
            RefreshGrid();
            if (IsTableKindChecked(AlneNix.TTableKind.System)) {
                if (!ValidateSelectedTables()) {
                    // If the System item itself caused the conflict, System stays and the other
                    // kinds and create options are cleared. If another change caused it, System is
                    // unchecked instead.
                    if ((sender as MacroMenuItem) != null && (TTableKind)((MacroMenuItem)sender).Tag == TTableKind.System) {
                        CreateAddButton.Checked = false;
                        CreateDeleteButton.Checked = false;
                        ClearCheckedExcept(TTableKind.System);
                    } else {
                        SetTableKindChecked(AlneNix.TTableKind.System, false);
                    }
                }
            }
            RefreshGrid();
            isConfigured = false;
        }

        private void OnSaveConfigClick(object sender, EventArgs e) {
            // The configuration file is written only when ManageConnCheck is unchecked, and to the
            // path currently typed in the form.
            if (!ManageConnCheck.Checked) {
                ConfigFile.ConfigFilePath = ConfigPathBox.Text;
                ConfigFile.Save();
            }
        }

        public void EdtPassword_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                ApplyDataConnection(sender, e);
            }
        }

        /// <summary>
        /// Puts the database's version query into the script box and runs it. The query result is
        /// shown in the output box, and PostgreSQL gets an extra message appended.
        /// </summary>
        private void OnVersionClick(object sender, EventArgs e) {
            try {
                Dialogs.MouseH();
                MngScriptBox.Text = Database.SQL.Database.Version();
                // DB types not listed here leave the output box unchanged.
                switch (Database.DBType) {
                    case TDBType.MSSQLType:
                        MngOutputBox.Text = Database.GetStr(MngScriptBox.Text);
                        break;
                    case TDBType.OracleType:
                        MngOutputBox.Text = Database.GetStr(MngScriptBox.Text);
                        break;
                    case TDBType.PostgreSQLType:
                        MngOutputBox.Text = Database.GetStr(MngScriptBox.Text) + MessageTranslator.TransMsg(15295);
                        break;
                    case TDBType.DB2Type:
                        MngOutputBox.Text = Database.GetStr(MngScriptBox.Text);
                        break;
                }
            } catch (Exception ex) {
                AlneNix.AppGlobals.Err.Show(MessageTranslator.TransMsg(32210), ex);
            } finally {
                // MouseD runs in finally, so the cursor state set by MouseH is undone even when
                // the query fails.
                Dialogs.MouseD();
            }
        }
        private void OnLoadResultClick(object sender, EventArgs e) {
            try {
                if (TextExtensions.isNotNull(MngScriptBox.Text)) {
                    MngOutputBox.Text = Database.GetStr(MngScriptBox.Text);
                }
            } catch (Exception ex) {
                AlneNix.AppGlobals.Err.Show(MessageTranslator.TransMsg(32211), ex);
            }
        }

        /// <summary>
        /// Clears the Tag of every grid row.
        /// </summary>
        private void ClearRowTags() {
            for (int rowIdx = 0; rowIdx < Grid.Rows.Count; rowIdx++) {
                Grid.Rows[rowIdx].Tag = null;
            }
        }

        /// <summary>
        /// HenkouMada is true only while the grid is cleared and rewritten, bracketing the reload
        /// of one function spec's settings.
        /// </summary>
        private void ShowSettingsGrid(FuncItem spec, AlneNix.AppGlobals.AttribType attrib) {
            Grid.HenkouMada = true;
            Grid.Update_Clear("ALL", false);
            Grid.WriteGridAll(spec, "ALL", attrib);
            Grid.HenkouMada = false;
        }

        /// <summary>
        /// The four option buttons act as one exclusive group: the sender's siblings are unchecked
        /// and the sender's settings spec is loaded. MojiKeta also appends the Hais spec to the
        /// grid, and MngeRefresh refreshes PP and uses the public attribute.
        /// </summary>
        private void OnKetaOptionChecked(object sender, EventArgs e) {
            if (sender == KetaCalcButton) {
                MojiKetaButton.Checked = false;
                DecimalPointButton.Checked = false;
                MngeRefreshButton.Checked = false;
                ShowSettingsGrid(AlneNix.AppGlobals.FL.envDB_KetaCale, AlneNix.AppGlobals.AttribType.sys);
            } else if (sender == MojiKetaButton) {
                KetaCalcButton.Checked = false;
                DecimalPointButton.Checked = false;
                MngeRefreshButton.Checked = false;
                ShowSettingsGrid(AlneNix.AppGlobals.FL.envDB_MojiKeta, AlneNix.AppGlobals.AttribType.sys);
                Grid.WriteGrid(AlneNix.AppGlobals.FL.envDB_Hais, "ALL", AlneNix.AppGlobals.AttribType.sys);
            } else if (sender == DecimalPointButton) {
                MojiKetaButton.Checked = false;
                KetaCalcButton.Checked = false;
                MngeRefreshButton.Checked = false;
                ShowSettingsGrid(AlneNix.AppGlobals.FL.envDB_DecimalPoint, AlneNix.AppGlobals.AttribType.sys);
            } else if (sender == MngeRefreshButton) {
                MojiKetaButton.Checked = false;
                KetaCalcButton.Checked = false;
                DecimalPointButton.Checked = false;
                AppGlobals.PP.SetFuncHave();
                ShowSettingsGrid(AlneNix.AppGlobals.FL.envDB_View, AlneNix.AppGlobals.AttribType.pub);
            }
            // CheckDecimalButton is enabled only for DecimalPoint and CheckAllButton only for
            // MojiKeta. CheckOtherButton is enabled when neither is; for example, KetaCalc enables
            // only CheckOtherButton.
            CheckDecimalButton.Enabled = sender == DecimalPointButton;
            CheckAllButton.Enabled = sender == MojiKetaButton;
            CheckOtherButton.Enabled = !CheckDecimalButton.Enabled && !CheckAllButton.Enabled;
        }


        /// <summary>
        /// After settings are reset and field defaults reinitialized, the Click of the first
        /// checked option button is raised again to reload its grid.
        /// </summary>
        private void ApplyEnvOptions() {
            AppGlobals.PP.ResetSetAll();
            Database.InitializeFldDefVal();
            if (KetaCalcButton.Checked) {
                KetaCalcButton.PerformClick();
            } else if (MojiKetaButton.Checked) {
                MojiKetaButton.PerformClick();
            } else if (DecimalPointButton.Checked) {
                DecimalPointButton.PerformClick();
            } else if (MngeRefreshButton.Checked) {
                MngeRefreshButton.PerformClick();
            }
        }

        /// <summary>
        /// Saves every grid row inside one transaction. Environment options are reapplied only
        /// after the commit and only when NN is ready.
        /// </summary>
        public void Touroku() {
            try {
                CjmConnection.BeginTrans(MessageTranslator.TransMsg(29302), true);

                // EndEdit commits the cell being edited so UpdateRows writes it too.
                Grid.EndEdit();
                Grid.UpdateRows("ALL");

                CjmConnection.EndTrans(MessageTranslator.TransMsg(29302));

                if (AppGlobals.NN.IsReady) {
                    ApplyEnvOptions();
                }
            } catch (Exception e) {
                // Any failure from the begin to the reapply step is handed to RBTransErr with the
                // same transaction name.
                CjmConnection.RBTransErr(MessageTranslator.TransMsg(29302), e);
            }
        }

        private void OnSaveClick(object sender, EventArgs e) {
            Touroku();
        }

        private void OnRunTableCheckClick(object sender, EventArgs e) {
            RunAllTableCheck(false);
        }

        private void OnRunTableCheckAllClick(object sender, EventArgs e) {
            RunAllTableCheck(true);
        }

        /// <summary>
        /// Compares each numeric column's scale in the database with its definition and alters
        /// columns that differ. Columns missing from the database are collected by table caption
        /// for a report. Grid settings are saved first.
        /// </summary>
        private void RunAllTableCheck(bool usePrecision = false) {//Replace of Table
            string fldCatCurr = "";
            string fldNameCurr = "";
            DataRowEditor dbGetList = new DataRowEditor();
            List<string> lststringLog = new List<string>();
            // The current timeout is kept in iRetry and restored in finally, whatever happens
            // during the long ALTER work.
            int iRetry = AlneNix.AppGlobals.CommandTimeout;
            isInitialized = true;
            // Handles one table. Only created base tables outside the Mikan kinds are examined,
            // and within them only Decimal, Double and Float fields whose Tp is not tpTeis, tpDate
            // or tpWATrn.
            Action<TxTable, bool> le = (TxTable tb, bool isConfig) => {
                fldCatCurr = tb.SchemaTable;
                AppGlobals.Counter.Count();
                AppGlobals.Counter.CMsg(fldCatCurr);
                if ((tb.TableType == TTableType.Table) && tb.IsCreated && (!TextExtensions.In(tb.TableKind, TTableKind.MikanLog, TTableKind.MikanMst, TTableKind.MikanTran, TTableKind.MikanView))) {
                    foreach (var fldDef in tb.Fields) {
                        if (fldDef.Type != TFieldType.Decimal && fldDef.Type != TFieldType.Double && fldDef.Type != TFieldType.Float) {
                            continue;
                        }
                        // Fields already recorded in SettingsSortedList as Schema.Field are
                        // skipped.
                        if (SettingsSortedList.Values.Contains(tb.SchemaTable + "." + fldDef.Name)) {
                            continue;
                        }
                        fldNameCurr = fldDef.Name.ToUpper();
                        //数量単価
                        if (!TextExtensions.In(fldDef.Tp, TFieldTp.tpTeis, TFieldTp.tpDate, TFieldTp.tpWATrn)) {
                            if (Dialogs.GetColumnScale(fldCatCurr, fldNameCurr) != fldDef.DecimalPoint) {
                                //金額
                                AppGlobals.Counter.CMsg2(fldNameCurr);
                                AppGlobals.Log.Write(1, MessageTranslator.TransMsg(14357) + fldCatCurr + "." + fldNameCurr, true);
                                // The where 1=2 query returns no rows but gives the column list,
                                // which tells whether the defined field exists in the table at
                                // all.
                                dbGetList.GetSQL("select * from " + fldCatCurr + " where 1=2");
                                if (!dbGetList.FieldExist(fldNameCurr)) {
                                    // A missing column is not altered; the table caption is
                                    // recorded once, however many of its fields are missing.
                                    if (!lststringLog.Contains(tb.TableCaption)) {
                                        lststringLog.Add(tb.TableCaption);
                                    }
                                } else {
                                    fldDef.AlterTableOnly_ByAlterColumn(tb, fldDef);
                                }
                            }
                        }
                    }
                }
            };

            try {
                if (Dialogs.MsgDblBox(MessageTranslator.TransMsg(3416) + "\r\n"
                                 + MessageTranslator.TransMsg(29333)
                                 + "\r\n" + MessageTranslator.TransMsg(3418) + "\r\n" + MessageTranslator.TransMsg(6769) + "\r\n" + MessageTranslator.TransMsg(6770) + "\r\n" + MessageTranslator.TransMsg(6771))) {
                    // Saving first writes pending grid edits, and InitTables(true) then reloads
                    // definitions that reflect them.
                    Touroku();
                    AlneNix.AppGlobals.CommandTimeout = Dialogs.Large(300, AlneNix.AppGlobals.CommandTimeout);
                    Dialogs.MouseH();
                    CheckAllButton.Enabled = false;
                    // The counter total is the number of defined tables. The three management
                    // tables checked below add further Count calls.
                    AppGlobals.Counter.Start("Checking All Tables...", AppGlobals.Teigi.Tables.Count, "", true);
                    AppGlobals.Teigi.InitTables(true);
                    foreach (var tb in AppGlobals.Teigi.Tables) {
                        le(tb, false);
                    }
                    // Mnge, Cont and Dict are checked as well only when ManageConnCheck is
                    // checked.
                    if (ManageConnCheck.Checked) {
                        List<TxTable> cl = new List<TxTable>();
                        cl.Add(AppGlobals.Teigi.Mnge as TxTable);
                        cl.Add(AppGlobals.Teigi.Cont as TxTable);
                        cl.Add(AppGlobals.Teigi.Dict as TxTable);
                        foreach (var tb in cl) {
                            le(tb, true);
                        }
                    }
                    AppGlobals.Counter.Stop();

                    if (lststringLog.Count > 0) {
                        string str = "";
                        foreach (string strTbl in lststringLog) {
                            str += MessageTranslator.TransMsg(28257) + strTbl + "\r\n";
                        }
                        Dialogs.MsgBox(MessageTranslator.TransMsg(41683) + "\r\n" + MessageTranslator.TransMsg(41684) + "\r\n" + str);
                    }
                    // If the user agrees, the create options are set to delete mode with the
                    // System, LicenseKanri and DBoard kinds and the licence option cleared. The
                    // save button is then clicked programmatically while isInitialized is still
                    // true.
                    if (Dialogs.MsgDlg(MessageTranslator.TransMsg(40720) + "\r\n" + MessageTranslator.TransMsg(39206) + "\r\n" + MessageTranslator.TransMsg(39207))) {
                        CreateDeleteButton.Checked = true;
                        CreateAddButton.Checked = false;
                        SetTableKindChecked(AlneNix.TTableKind.System, false);
                        SetTableKindChecked(AlneNix.TTableKind.LicenseKanri, false);
                        LicenseButton.Checked = false;
                        SetTableKindChecked(AlneNix.TTableKind.DBoard, false);
                        StaticLoader.MainLibrary.Click(CreateSaveButton, true);
                    }
                    
                    Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg + "\r\n\r\n" + DbDescriptionText);
                }
            } catch (Exception e) {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(40595), e);
            } finally {
                // Restores the timeout and button and clears isInitialized on success, failure or
                // refusal alike.
                AlneNix.AppGlobals.CommandTimeout = iRetry;
                CheckAllButton.Enabled = true;
                isInitialized = false;
                Dialogs.MouseD();
            }
        }

        /// <summary>
        /// Same scale check as RunAllTableCheck, done inline. It refuses PostgreSQL and DB2, does
        /// not consult SettingsSortedList, and stops when the progress form is cancelled.
        /// </summary>
        private void OnCheckDecimalClick(object sender, EventArgs e) {//Replace 2
            string fldCatCurr = "";
            string fldNameCurr = "";
            DataRowEditor dbGetList = new DataRowEditor();
            List<string> lststringLog = new List<string>();
            int iRetry = AlneNix.AppGlobals.CommandTimeout;
            isInitialized = true;
            try {
                // This return is inside try, so finally still resets the timeout from iRetry,
                // which holds the value captured at the start.
                if (Database.DBType == TDBType.PostgreSQLType || Database.DBType == TDBType.DB2Type) {
                    Dialogs.MsgBox(MessageTranslator.TransMsg(21428) + "\r\n" + MessageTranslator.TransMsg(21429) + "\r\n" + MessageTranslator.TransMsg(15300), SystemIcons.Error);
                    return;
                }

                if (Dialogs.MsgDblBox(MessageTranslator.TransMsg(3416) + "\r\n" + MessageTranslator.TransMsg(29333)
                                 + "\r\n" + MessageTranslator.TransMsg(3418) + "\r\n" + MessageTranslator.TransMsg(6769) + "\r\n" + MessageTranslator.TransMsg(6770) + "\r\n" + MessageTranslator.TransMsg(6771))) {
                    Touroku();
                    Dialogs.MouseH();
                    CheckDecimalButton.Enabled = false;
                    // SetTempCommandTimeout overwrites iRetry with the value that
                    // ResetTempCommandTimeout restores in finally.
                    Dialogs.SetTempCommandTimeout(out iRetry);
                    AppGlobals.Counter.Start("Checking All Tables...", AppGlobals.Teigi.Tables.Count, "", true);
                    AppGlobals.Teigi.InitTables(true);
                    foreach (var tb in AppGlobals.Teigi.Tables) {
                        fldCatCurr = tb.SchemaTable;
                        AppGlobals.Counter.Count();
                        AppGlobals.Counter.CMsg(fldCatCurr);
                        if ((tb.TableType == TTableType.Table) && tb.IsCreated && (!TextExtensions.In(tb.TableKind, TTableKind.MikanLog, TTableKind.MikanMst, TTableKind.MikanTran, TTableKind.MikanView))) {
                            foreach (var fldDef in tb.Fields) {
                                //数量単価
                                if (fldDef.Type != TFieldType.Decimal && fldDef.Type != TFieldType.Double && fldDef.Type != TFieldType.Float) {
                                    // Non-numeric fields clear the secondary progress message.
                                    AppGlobals.Counter.CMsg2("");
                                } else {
                                    fldNameCurr = fldDef.Name.ToUpper();
                                    if (!TextExtensions.In(fldDef.Tp, TFieldTp.tpTeis, TFieldTp.tpDate, TFieldTp.tpWATrn)) {
                                        //金額
                                        if (Dialogs.GetColumnScale(fldCatCurr, fldNameCurr) != fldDef.DecimalPoint) {
                                            AppGlobals.Counter.CMsg2(fldNameCurr);
                                            AppGlobals.Log.Write(1, MessageTranslator.TransMsg(14357) + fldCatCurr + "." + fldNameCurr, true);
                                            dbGetList.GetSQL("select * from " + fldCatCurr + " where 1=2");
                                            if (!dbGetList.FieldExist(fldNameCurr)) {
                                                if (!lststringLog.Contains(tb.TableCaption)) {
                                                    lststringLog.Add(tb.TableCaption);
                                                }
                                            } else {
                                                fldDef.AlterTableOnly_ByAlterColumn(tb, fldDef);
                                            }
                                        }
                                    }
                                }
                            }
                            // Cancellation is tested after each examined table. Returning goes
                            // through finally but skips the report and the delete-mode prompt.
                            if (AppGlobals.Counter.Canceled) {
                                return;
                            }
                        }
                    }
                    AppGlobals.Counter.Stop();

                    if (lststringLog.Count > 0) {
                        string str = "";
                        foreach (string strTbl in lststringLog) {
                            str += MessageTranslator.TransMsg(28257) + strTbl + "\r\n";
                        }
                        Dialogs.MsgBox(MessageTranslator.TransMsg(41683) + "\r\n" + MessageTranslator.TransMsg(41684) + "\r\n" + str);
                    }
                    if (Dialogs.MsgDlg(MessageTranslator.TransMsg(39205) + "\r\n" + MessageTranslator.TransMsg(39206) + "\r\n" + MessageTranslator.TransMsg(39207))) {
                        CreateDeleteButton.Checked = true;
                        CreateAddButton.Checked = false;
                        SetTableKindChecked(AlneNix.TTableKind.System, false);
                        SetTableKindChecked(AlneNix.TTableKind.LicenseKanri, false);
                        LicenseButton.Checked = false;
                        SetTableKindChecked(AlneNix.TTableKind.DBoard, false);
                        StaticLoader.MainLibrary.Click(CreateSaveButton, true);
                    }

                    Dialogs.MsgEnd(AlneNix.AppGlobals.EndMsg + "\r\n\r\n" + DbDescriptionText);
                }
            } catch (Exception ex) {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(29334), ex);
            } finally {
                Dialogs.ResetTempCommandTimeout(iRetry);
                CheckDecimalButton.Enabled = true;
                isInitialized = false;
                Dialogs.MouseD();
            }
        }

        /// <summary>
        /// Opens the translation .mdb named in the path box. Err.Begin and Err.End bracket the work
        /// under the same message.
        /// </summary>
        private void OnConnectDbFileClick(object sender, EventArgs e) {
            try {
                AppGlobals.Err.Begin(MessageTranslator.TransMsg(35296));

                if (TextExtensions.isNull(DatabasePathBox.Text)) {
                    Dialogs.MsgS(MessageTranslator.TransMsg(35297));
                    return;
                }
                if (!File.Exists(DatabasePathBox.Text)) {
                    Dialogs.MsgS(MessageTranslator.TransMsg(35298) + "\r\n" + MessageTranslator.TransMsg(35299) + DatabasePathBox.Text);
                    return;
                }
                MdbConnection.Database = DatabasePathBox.Text;
                // A failed open shows a message, and the code then goes on to query the
                // translation table.
                if (!MdbDatabase.SetOpenConnection(MdbConnection, "", false)) {
                    Dialogs.MsgS(MessageTranslator.TransMsg(35300));
                }
                DataAccess.GetData("select * from " + TransConfig.TransTbl);
                DatabaseGrid.RowHeadersWidth = 21;
                AppGlobals.Err.End(MessageTranslator.TransMsg(35296));
            } catch (Exception ex) {
                // After any exception the connection's database path is cleared, so the failed
                // file is not kept as the current one.
                MdbConnection.Database = ""; AppGlobals.Err.Show(MessageTranslator.TransMsg(35296), ex);
            }
        }

        /// <summary>
        /// Lets the user pick the .mdb, starting with a default file name in the root of drive C.
        /// </summary>
        private void OnBrowseDbFileClick(object sender, EventArgs e) {
            OpenFileDialog df = new OpenFileDialog();
            df.FileName = "Trans40.mdb";
            df.Title = MessageTranslator.TransMsg(35301);
            df.InitialDirectory = @"C:\";
            df.RestoreDirectory = true;
            // CheckFileExists and CheckPathExists make the dialog accept only an existing file.
            // RestoreDirectory puts the working directory back afterwards.
            df.CheckFileExists = true;
            df.CheckPathExists = true;
            if (df.ShowDialog() == DialogResult.OK) {
                DatabasePathBox.Text = df.FileName;
                DatabasePathBox.Focus();
            }
        }

        /// <summary>
        /// Fills the shared dictRecord for one language and returns that same instance, so each
        /// call overwrites what an earlier caller received. text must not be null, since Replace is
        /// called on it.
        /// </summary>
        private TDictRc SaveDictText(string lang, string text, bool updateDb) {
            // Transdb用のキャッシュリフレッシュの都合により、 "_"→" "としたものを求める
            dictRecord.Lng = lang;
            string csGet = text;

            // Line breaks are stored as the literal escape characters; for example, "a" CRLF "b"
            // becomes a, backslash, r, backslash, n, b.
            csGet = csGet.Replace("\r\n", "\\r\\n");

            csGet = StringUtility.ChngZengoMojiToNew(csGet, "_", " ");
            // For languages other than JPN, text equal to UntranslatedMark is stored as an empty
            // string.
            if (lang != "JPN") {
                if (csGet == TransConfig.UntranslatedMark) {
                    csGet = "";
                }
            }
            // The row is matched on language and dictRecord's DID. Without updateDb, or without a
            // matching row, only TxtVal is set.
            if (updateDb) {
                string sWhere = " where LNG=" + Database.MojiIns(lang) + " and DID=" + dictRecord.DID.ToString();
                if (Database.GetInt("select count(LNG) from " + AppGlobals.DictTbl + sWhere) > 0) {
                    // Text over 2000 characters is cut to its first 1990; for example, 2005
                    // characters become 1990.
                    if (csGet != null && csGet.Length > 2000) {
                        csGet = csGet.Substring(0, 1990);
                    }
                    Object oTmp = Database.GetStrEx("select TXTVAL from " + AppGlobals.DictTbl + sWhere);
                    // The UPDATE runs only when the stored value is null or differs. CHNG records
                    // changeUser.
                    if (oTmp == null || oTmp.ToString() != csGet) {
                        Database.ExeSQLNoInputDate("update " + AppGlobals.DictTbl + " set TXTVAL=" + Database.MojiIns(csGet) + ",CHNG=" + Database.MojiIns(changeUser) + sWhere);
                    }
                    // A null TxtVal tells the caller the existing row was handled here. A non-null
                    // TxtVal carries the converted text for a caller to store.
                    dictRecord.TxtVal = null;
                    return dictRecord;
                }
            }
            dictRecord.TxtVal = csGet;
            return dictRecord;
        }
    }
}
