/*
 * Reconciles the rows loaded into mainData for one table against that table's current database
 * rows, and wraps the table's work in a transaction on the matching store. ProcessTable may first
 * set a primary key on mainData; if that throws, it walks every row to find and handle rows with
 * duplicate keys. It then loads the target table into dbData, keys it the same way, and for each
 * imported row finds the existing row by key filter. Depending on the row's DKUBU value it deletes
 * the row, merges fields into it or records an error. Afterwards only modified dbData rows are
 * kept, and for some table kinds each one goes through the page's update check. The transaction
 * helpers route each call to ManageDb, ContractDb or DefaultDb by table name and switch
 * AppGlobals.DoLock around the transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using ClosedXML.Excel;
using System.Linq;
using System.Drawing.Text;
using Font = System.Drawing.Font;
using FontFamily = System.Drawing.FontFamily;
using Size = System.Drawing.Size;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using System.ServiceProcess;
using System.Linq.Expressions;
using WeifenLuo.WinFormsUI.Docking;
using HtmlAgilityPack;

namespace Inventory
{
    public partial class InventoryUpdater : BindingFormC
    {
        /// <summary>
        /// These three fields take the shared stores from AppStartup when the form is built:
        /// ManageDb serves the management table, ContractDb serves the contract table and ID
        /// numbering, and DefaultDb serves every other table and builds SQL fragments.
        /// </summary>
        public SettingStore ManageDb = AppStartup.ReportDb;
        public ContStore ContractDb = AppStartup.ClientDb;
        public InventoryCalculator DefaultDb = AppStartup.LedgerDb;
        #region SetData

        /// <summary>
        /// Builds a DataTable.Select filter fragment from the current mainData row. A non-empty
        /// value gives an equality test with single quotes doubled, so CODE holding O'Neil yields
        /// CODE = 'O''Neil'. An empty value falls back to the column default, and then to a null
        /// test built by DefaultDb.
        /// </summary>
        private string BuildColumnCondition(string column)
        {
            if (TextExtensions.isNull(mainData.Get(column)))
            {
                // An empty TDATE or EDATE adds no condition at all, so those dates do not narrow
                // the match.
                if (TextExtensions.In(column, new string[] { "TDATE", "EDATE" }))
                {
                    return "";
                }
                else
                {
                    if (TextExtensions.isNull(mainData.dt.Columns[column].DefaultValue))
                    {
                        // A column with no value and no default is matched through the null-test
                        // expression from DefaultDb.IsNull.
                        return DefaultDb.IsNull(column, true);
                    }
                    else
                    {
                        // Quotes are doubled because Select filter literals are delimited by
                        // single quotes.
                        return column + " = '" + mainData.dt.Columns[column].DefaultValue.ToString().Replace("'", "''") + "'";
                    }
                }
            }
            else
            {
                return column + " = '" + mainData.Get(column).Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// Reports rows of mainData that share the current row's CODE and HOKAN. The filter passed
        /// to Select is the CODE and HOKAN condition built at the end of the method. The method
        /// returns true in every case; the outcome is carried by EResult and the pooled error.
        /// </summary>
        private bool CheckDuplicateKeys(List<string> keyFields, string message)
        {
            string row = "";
            foreach (string str in keyFields)
            {
                row = DefaultDb.PlusAnd(row) + BuildColumnCondition(str);
            }
            row = BuildColumnCondition("CODE") + " and " + BuildColumnCondition("HOKAN");
            // The current row always matches its own filter, so more than one result means another
            // row has the same pair.
            DataRow[] rows = mainData.dt.Select(row);
            if (rows.Length > 1)
            {
                for (int i = 1; i < rows.Length; i++)
                {
                    mainData.EResult = message;
                }
                AppGlobals.Err.Pool(message);
            }
            return true;
        }

        /// <summary>
        /// Applies one imported table to the database rows: duplicate-key handling, the page's
        /// table check, then a per-row delete, merge or error against dbData. It returns false when
        /// any row records an error in errorLog or EResult. Err.Exit calls end the run for
        /// whole-table failures such as duplicate keys.
        /// </summary>
        private bool ProcessTable(TemplatePage page, string tableName, bool removeDuplicates)
        {
            // In single-record mode the listed transaction tables, or any table when
            // skipValidation is set, return success at once and skip every later step.
            if (isSingleRecord)
            {
                if (TextExtensions.In(tableName, new string[] { AppGlobals.SActTbl, AppGlobals.PActTbl, AppGlobals.RActTbl, AppGlobals.HActTbl, AppGlobals.SlipTbl, AppGlobals.ReceTbl, AppGlobals.SeibTbl, AppGlobals.ProjTbl }) ||
                    skipValidation)
                {
                    return true;
                }
            }
            // flag_i and flag_u decide whether a matched existing row takes the imported values.
            // flag_s, flag_e and flag_t decide whether empty SDATE, EDATE and TDATE are filled
            // before keys are built.
            bool flag_i = allowDelete;
            bool flag_u = false;
            bool flag_s = mainData.FieldExist("SDATE") && TextExtensions.NotIn(tableName, new string[] { AppGlobals.EPBMTbl, AppGlobals.SeibTbl, AppGlobals.ChngTbl });
            bool flag_e = mainData.FieldExist("EDATE") && (tableName != AppGlobals.EPBMTbl);
            bool flag_t = mainData.FieldExist("TDATE");

            // In multi-record mode, flag_i is cleared for tables that are neither of the listed
            // kinds nor one of the three named tables. flag_u uses the same lists, so for such
            // tables matched rows are dropped from dbData instead of merged.
            if (!isSingleRecord)
            {
                if (TextExtensions.NotIn(AppGlobals.Teigi.GetTable(tableName).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri, TTableKind.Shuukei) &&
                    TextExtensions.NotIn(tableName, new string[] { AppGlobals.SeikTbl, AppGlobals.ContTbl, AppGlobals.UserTbl }))
                {
                    flag_i = false;
                }
            }
            if (tableName == AppGlobals.MngeTbl)
            {
                // LOG and LOGINFO sections of the management table are removed from the import
                // before any key check, so they never reach the database.
                DataRow[] logRows = mainData.dt.Select(" SECTION='LOG' or SECTION='LOGINFO'");
                for (int i = logRows.Length - 1; i >= 0; i--) { logRows[i].Delete(); }
            }

            bool bc = true;
            // The key fields come from the table definition's primary index and drive every key
            // filter below.
            List<string> keyFields = AppGlobals.Teigi.GetTable(tableName).PrimaryIndex.FieldStrs;
            DataColumn[] keyColumns = new DataColumn[keyFields.Count];
            // The duplicate check runs for tables without an ID column, and also for BaikTbl and
            // TankTbl even though they have one.
            if (!DefaultDb.IDTbls.ContainsKey(tableName) || TextExtensions.In(tableName, new string[] { AppGlobals.BaikTbl, AppGlobals.TankTbl }))
            {
                for (int i = 0; i < keyFields.Count; i++)
                {
                    keyColumns[i] = mainData.dt.Columns[keyFields[i]];
                }
                try
                {
                    // Setting PrimaryKey throws when existing rows break uniqueness on these
                    // columns. The catch block is therefore the path that locates and handles the
                    // duplicate rows.
                    mainData.dt.PrimaryKey = keyColumns;

                    if (currentTableName == AppGlobals.ItemTbl)
                    {
                        // The item table is keyed on CODE and HOKAN instead, and a repeated pair
                        // makes this assignment throw as well.
                        keyColumns = new DataColumn[2];
                        keyColumns[0] = mainData.dt.Columns["CODE"];
                        keyColumns[1] = mainData.dt.Columns["HOKAN"];
                        mainData.dt.PrimaryKey = keyColumns;
                    }


                }
                catch
                {
                    // Walks every imported row, builds a filter from that row's key values and
                    // selects all rows that share them.
                    mainData.First();
                    DataRow[] y;
                    List<string> reported = new List<string>();
                    do
                    {
                        string row = "", defaultCond = "";
                        {
                            // Empty date fields get fixed values here so the key filter sees them.
                            // The merge loop applies the same defaults again.
                            if (flag_s && TextExtensions.isNull(mainData.SDate)) { mainData.SDate = "000000011"; }
                            if (flag_e && TextExtensions.isNull(mainData.EDate)) { mainData.EDate = "999999991"; }
                            if (flag_t && TextExtensions.isNull(mainData.TDate)) { mainData.TDate = "000000011"; }
                            // BaikTbl and TankTbl rows whose first key field still equals the
                            // column default are matched on business columns instead. TankTbl adds
                            // VENDOR, WCODE and TEMA, and BaikTbl adds CCODE and CUST.
                            if (TextExtensions.In(tableName, new string[] { AppGlobals.BaikTbl, AppGlobals.TankTbl }) &&
                               mainData.dt.Columns[keyFields[0]].DefaultValue.ToString() == mainData.Get(keyFields[0]).ToString())
                            {
                                defaultCond = BuildColumnCondition("CODE") + DefaultDb.AndPlus(BuildColumnCondition("TDATE")) + DefaultDb.AndPlus(BuildColumnCondition("EDATE")) + DefaultDb.AndPlus(BuildColumnCondition("TVOL"));
                                if (TextExtensions.In(tableName, new string[] { AppGlobals.TankTbl }))
                                { defaultCond += DefaultDb.AndPlus(BuildColumnCondition("VENDOR")) + DefaultDb.AndPlus(BuildColumnCondition("WCODE")) + DefaultDb.AndPlus(BuildColumnCondition("TEMA")); }
                                else
                                { defaultCond += DefaultDb.AndPlus(BuildColumnCondition("CCODE")) + DefaultDb.AndPlus(BuildColumnCondition("CUST")); }
                            }
                            else
                            {
                                // Otherwise each key field adds an equality test. For the four
                                // listed tables an inequality against the column default follows
                                // each equality, so rows that still hold the default key never
                                // count as duplicates.
                                for (int i = 0; i < keyFields.Count; i++)
                                {
                                    row = DefaultDb.PlusAnd(row) + keyFields[i] + "='" + mainData.Get(keyFields[i]).Replace("'", "''") + "'";
                                    if (TextExtensions.In(tableName, new string[] { AppGlobals.BaikTbl, AppGlobals.TankTbl, AppGlobals.TogoTbl, AppGlobals.TOrgTbl }))
                                    { row = DefaultDb.PlusAnd(row) + keyFields[i] + "<>'" + mainData.dt.Columns[keyFields[i]].DefaultValue.ToString().Replace("'", "''") + "'"; }
                                }
                            }
                            // Only one of defaultCond and row is non-empty after the branch above,
                            // so joining them picks that branch's filter.
                            row = defaultCond + row;
                            y = mainData.dt.Select(row);

                            // Receipt-table rows with an empty SOrder skip duplicate handling
                            // entirely.
                            if (!TextExtensions.In(tableName, new string[] { AppGlobals.ReceTbl }) || !TextExtensions.isNull(mainData.SOrder))          // 受注伝票は除外する.
                            {
                                if (y.Length > 1)
                                {
                                    // There are three outcomes. removeDuplicates keeps the first
                                    // match and deletes the rest. Batch mode logs each distinct
                                    // filter once and deletes every match, including the first.
                                    // Otherwise the row is flagged and the check after the loop
                                    // ends the run.
                                    if (removeDuplicates)
                                    {
                                        for (int i = 1; i < y.Length; i++)
                                        {
                                            y[i].Delete();
                                        }
                                    }
                                    else if (isBatchMode)
                                    {
                                        if (!reported.Contains(row))
                                        {
                                            AppGlobals.Err.Log(MessageTranslator.TransMsg(38888) + row.Replace("''", "'"));
                                            reported.Add(row);
                                            for (int i = 0; i < y.Length; i++)
                                            {
                                                y[i].Delete();
                                            }
                                            // In batch mode without per-record transactions, the
                                            // duplicate marks the whole transaction as failed.
                                            if (!AppGlobals.NN.SetTransactionOneRecordTana)
                                            { hasTransactionFailure = true; }
                                        }
                                    }
                                    else
                                    {
                                        mainData.EResult = MessageTranslator.TransMsg(38888);
                                    }
                                }
                            }
                            // For the item table, DoMultiple comes from the cached item record, or
                            // from the head table when no record is found. Only values in
                            // MultiHikiSet trigger the CODE and HOKAN check.
                            if (currentTableName == AppGlobals.ItemTbl)
                            {
                                TItemMemoryRc ri = new TItemMemoryRc();
                                int doFukusuu = 0;
                                if (!DefaultDb.GetItemRc(mainData.Code, "", ref ri))
                                {
                                    doFukusuu = DefaultDb.GetInt("select DOFUKUSUU from " + AppGlobals.HeadTbl + " where CODE=" + DefaultDb.MojiIns(mainData.Code));
                                }
                                else
                                {
                                    doFukusuu = ri.DoMultiple;
                                }
                                if (TextExtensions.In(doFukusuu, AlneNix.AppGlobals.MultiHikiSet))
                                {
                                    CheckDuplicateKeys(new List<string>() { "CODE", "HOKAN" },
                                          MessageTranslator.TransMsg(33230) + "\r\n" + MessageTranslator.TransMsg(13396));
                                }
                            }
                        }
                    }
                    while (mainData.Next());
                    y = mainData.dt.Select("EResult =" + DefaultDb.MojiInsS(MessageTranslator.TransMsg(38888)));
                    if (y.Length > 0)
                    {
                        string extraMessage = "";
                        if (tableName == AppGlobals.EPBMTbl)
                        {
                            foreach (DataRow row2 in y)
                            {
                                string zd = row2["ZUBAN"].ToString();
                                string zr = row2["ZREV"].ToString();
                                string kz = row2["KZUBAN"].ToString();
                                int rowLine = mainData.dt.Rows.IndexOf(row2) + 2;
                                string rowMsg = string.Format(MessageTranslator.TransMsg(47152), rowLine);
                                AppGlobals.Err.Log(MessageTranslator.TransMsg(38888) + " \r\n" + rowMsg + " ZUBAN=" + zd + " ZREV=" + zr + " KZUBAN=" + kz);
                            }
                            extraMessage = "\r\n" + MessageTranslator.TransMsg(47153);
                        }
                        AppGlobals.Err.Exit(MessageTranslator.TransMsg(39673) + extraMessage);
                    }
                    // Errors pooled during the scan, such as those from CheckDuplicateKeys, also
                    // end the run.
                    if (AppGlobals.Err.ErrList.Count > 0)
                    {
                        AppGlobals.Err.Exit(MessageTranslator.TransMsg(39674));
                    }
                }
            }
            string checkMessage;
            // The page may reject the whole table before any comparison with the database.
            if (!page.On_CheckDataTable(mainData, out checkMessage))
            {
                AppGlobals.Err.Exit(checkMessage);
            }

            // The query puts Line, EResult and a blank DKUBU in front of the table's columns.
            // AActTbl leaves out the DKUBU constant.
            string dkubuColumn = ",'' as DKUBU";
            if (tableName == AppGlobals.AActTbl) dkubuColumn = "";
            string fromClause = ",a.* from " + tableName + " a";

            // For ZLotTbl the table's field list without ERESULT is selected instead of a.*.
            if (tableName == AppGlobals.ZLotTbl)
            { fromClause = "," + AppGlobals.Teigi.GetTable(tableName).GetFieldStrWithOut("a", "ERESULT") + " from " + tableName + " a"; }

            // dbData is queried only while it is empty; rows already present are reused. If the
            // query fails, only delete-only mode does anything further.
            if (dbData.RecordCount > 0 || dbData.GetSQL(
                "select 0 as Line,'' as EResult" + dkubuColumn + fromClause
                , false))
            {
                dbData.tName = tableName;
                keyColumns = new DataColumn[keyFields.Count];
                for (int i = 0; i < keyFields.Count; i++)
                {
                    keyColumns[i] = dbData.dt.Columns[keyFields[i]];
                }
                // dbData gets the same key columns so each imported row's filter selects its
                // existing counterpart.
                dbData.dt.PrimaryKey = keyColumns;
                // recordEditor works on dbData, so the page's delete and update hooks see dbData's
                // current row.
                recordEditor.Db = dbData;

                string keyCond = "";
                mainData.First();
                do
                {
                    // Advances the shared progress counter once per imported row.
                    AppGlobals.Counter.Count();

                    keyCond = "";
                    string defaultCond = "";
                    {
                        if (flag_s && TextExtensions.isNull(mainData.SDate)) { mainData.SDate = "000000011"; }
                        if (flag_e && TextExtensions.isNull(mainData.EDate)) { mainData.EDate = "999999991"; }
                        if (flag_t && TextExtensions.isNull(mainData.TDate)) { mainData.TDate = "000000011"; }
                        if (TextExtensions.In(tableName, new string[] { AppGlobals.BaikTbl, AppGlobals.TankTbl }) &&
                           mainData.dt.Columns[keyFields[0]].DefaultValue.ToString() == mainData.Get(keyFields[0]).ToString())
                        {
                            defaultCond = defaultCond + BuildColumnCondition("CODE") + DefaultDb.AndPlus(BuildColumnCondition("TDATE")) + DefaultDb.AndPlus(BuildColumnCondition("EDATE")) + DefaultDb.AndPlus(BuildColumnCondition("TVOL"));
                            if (TextExtensions.In(tableName, new string[] { AppGlobals.TankTbl }))
                            { defaultCond += DefaultDb.AndPlus(BuildColumnCondition("VENDOR")) + DefaultDb.AndPlus(BuildColumnCondition("WCODE")) + DefaultDb.AndPlus(BuildColumnCondition("TEMA")); }
                            else
                            { defaultCond += DefaultDb.AndPlus(BuildColumnCondition("CCODE")) + DefaultDb.AndPlus(BuildColumnCondition("CUST")); }
                        }
                        else
                        {
                            for (int i = 0; i < keyFields.Count; i++)
                            {
                                keyCond = DefaultDb.PlusAnd(keyCond) + keyFields[i] + "='" + mainData.Get(keyFields[i]).Replace("'", "''") + "'";
                                if (TextExtensions.In(tableName, new string[] { AppGlobals.BaikTbl, AppGlobals.TankTbl, AppGlobals.TogoTbl, AppGlobals.TOrgTbl }))
                                { keyCond = DefaultDb.PlusAnd(keyCond) + keyFields[i] + "<>'" + mainData.dt.Columns[keyFields[i]].DefaultValue.ToString().Replace("'", "''") + "'"; }
                            }
                        }
                        keyCond = defaultCond + keyCond;

                        // Batch imports and the entry form require a start date or the
                        // CanInputZaikTana setting. If Err.Exit returns, continue moves on through
                        // the Next() call in the loop condition.
                        if (isBatchMode || page == (TemplatePage)EntryForm.Frm)  //棚登録
                        {
                            if (TextExtensions.isNull(AppGlobals.NN.TanaStartDate) && !AppGlobals.NN.CanInputZaikTana)
                            {
                                AppGlobals.Err.Exit(MessageTranslator.TransMsg(38920));
                                bc = false;
                                continue;
                            }
                        }
                        // keyText is the filter with doubled quotes undone, used only in messages.
                        string keyText = keyCond.Replace("''", "'");
                        DataRow[] y = dbData.dt.Select(keyCond);
                        if (y.Length > 0)
                        {
                            // A row carrying the delete marker has three paths. For master-like
                            // kinds under update checking, or in single-record mode, the editor is
                            // moved to the matching row so the page hook can cancel the delete.
                            // The project table only logs the request. Any other table is deleted
                            // by SQL.
                            if (mainData.DKubu.ToUpper() == AppStartup.Network.DKubuDel.ToUpper())
                            {
                                if (AppStartup.Network.DoUpdateCheck && TextExtensions.In(AppGlobals.Teigi.GetTable(tableName).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri) || isSingleRecord)
                                {
                                    recordEditor.Db.First();
                                    bool cancel = false;
                                    do
                                    {
                                        // Reference comparison finds the editor position whose row
                                        // is the matched DataRow.
                                        if (recordEditor.Db.dt.Rows[recordEditor.Db.Crnt] == y[0])
                                        {
                                            page.On_CheckDeleteRecord(recordEditor, ref cancel);
                                            if (!cancel)
                                            {
                                                recordEditor.DeleteRecord();
                                            }
                                            AppGlobals.Err.LoopCount--;
                                            if (cancel)
                                            {
                                                mainData.EResult = MessageTranslator.TransMsg(29675) + " → " + keyText;
                                                if (isSingleRecord)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    errorLog.Pool(MessageTranslator.TransMsg(29676) + " → " + keyText);
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                mainData.Delete(false, false, true);
                                                break;
                                            }
                                        }
                                    } while (recordEditor.Db.Next());
                                }
                                else if (tableName == AppGlobals.ProjTbl)
                                {
                                    AppGlobals.Log.Write(1, MessageTranslator.TransMsg(41596) + keyText, true);
                                }
                                else if (1 == DefaultDb.ExeSQL("delete from " + tableName + " where " + keyCond))
                                {
                                    y[0].Delete();
                                    mainData.Delete(false, false, true);
                                }
                                else
                                {
                                    mainData.EResult = MessageTranslator.TransMsg(29675) + " → " + keyText;
                                    y[0].Delete();
                                    errorLog.Pool(MessageTranslator.TransMsg(29676) + " → " + keyText);
                                    bc = false;
                                }
                            }
                            else
                            {
                                // An update is allowed when the row carries the modify marker and
                                // the table is single-record, one of the listed kinds, or one of
                                // the three named tables.
                                flag_u = mainData.DKubu.ToUpper() == AppStartup.Network.DKubuModi.ToUpper() &&
                                                (isSingleRecord || TextExtensions.In(AppGlobals.Teigi.GetTable(tableName).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri, TTableKind.Shuukei) ||
                                                  TextExtensions.In(tableName, new string[] { AppGlobals.SeikTbl, AppGlobals.ContTbl, AppGlobals.UserTbl }));
                                if (flag_i || flag_u)
                                {
                                    string row = "";
                                    // Writing DKUBU marks the existing row as Modified, so it
                                    // survives the GetChanges filter after the loop even when no
                                    // other field differs.
                                    y[0]["DKUBU"] = "M";
                                    if (isBatchMode)
                                    {
                                        // Batch mode copies only ZAIKTANA, and only for new rows
                                        // or when the field is listed in updatableFields. Columns
                                        // start at index 3, past the three leading columns that
                                        // the dbData query adds.
                                        for (int i = 3; i < mainData.dt.Columns.Count; i++)
                                        {
                                            row = mainData.dt.Columns[i].ColumnName;
                                            if (TextExtensions.In(row, new string[] { "ZAIKTANA" }))
                                            {
                                                if (mainData.DKubu == AppStartup.Network.DKubuNew || updatableFields.ContainsKey(row))
                                                {
                                                    if (y[0][row].ToString() != mainData.Get(i))
                                                    { y[0][row] = mainData.Get(i); }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 3; i < mainData.dt.Columns.Count; i++)
                                        {
                                            row = mainData.dt.Columns[i].ColumnName;
                                            // Because && binds tighter than ||, trimming applies
                                            // to CODE under forceKeyCheck, or to checked text
                                            // fields and CURRE in the EPBM and ZuCd tables.
                                            // Trailing spaces are removed one at a time, so "AB  "
                                            // becomes "AB".
                                            if ((forceKeyCheck && row == "CODE") ||
                                                TextExtensions.In(tableName, new string[] { AppGlobals.EPBMTbl, AppGlobals.ZuCdTbl }) &&
                                                (TextExtensions.In(row, AlneNix.AppGlobals.MojiChkFldList) || row == "CURRE"))
                                            {
                                                if (mainData.Get(i).EndsWith(" "))
                                                {
                                                    do
                                                    {
                                                        mainData.dt.Rows[mainData.Crnt][i] = mainData.dt.Rows[mainData.Crnt][i].ToString().Remove(
                                                           mainData.dt.Rows[mainData.Crnt][i].ToString().Length - 1);
                                                    } while (mainData.dt.Rows[mainData.Crnt][i].ToString().EndsWith(" "));
                                                }
                                            }

                                            // Columns outside skipColumns are copied for new rows,
                                            // for updatable fields, or for any field under
                                            // forceKeyCheck. Only values that differ as strings
                                            // are assigned.
                                            if (!skipColumns.Contains(row))
                                            {
                                                if (mainData.DKubu == AppStartup.Network.DKubuNew || updatableFields.ContainsKey(row) || forceKeyCheck)
                                                {
                                                    if (y[0][row].ToString() != mainData.Get(i))
                                                    { y[0][row] = mainData.Get(i); }
                                                }
                                            }
                                        }
                                    }
                                    // The import line number is carried over so later update-check
                                    // errors can be traced back to their source row.
                                    y[0]["Line"] = mainData.GetInt("Line");
                                }
                                else
                                {
                                    // A matched row that may not be updated is removed from dbData
                                    // so it is not written. For a transaction table outside
                                    // single-record mode, a modify request is logged.
                                    dbData.dt.Rows.Remove(y[0]);
                                    if (mainData.DKubu.ToUpper() == AppStartup.Network.DKubuModi.ToUpper() && !isSingleRecord && TextExtensions.In(AppGlobals.Teigi.GetTable(tableName).TableKind, TTableKind.Transaction))
                                    {
                                        AppGlobals.Log.Write(1, MessageTranslator.TransMsg(41597) + keyText, true);
                                    }
                                }
                                mainData.Delete(false, false, true);
                            }
                        }
                        else
                        {
                            // No existing row matched. Outside batch mode, a delete fails unless
                            // this is the ZuCd table on the item info page while it is reading
                            // info text. A modify fails as well.
                            if (mainData.DKubu.ToUpper() == AppStartup.Network.DKubuDel.ToUpper() && !isBatchMode)
                            {
                                if (!(page == (TemplatePage)ItemInfoForm.Frm && TextExtensions.In(tableName, new string[] { AppGlobals.ZuCdTbl }) && ItemInfoForm.Frm.InfoTextReading))
                                {
                                    mainData.EResult = MessageTranslator.TransMsg(32434) + " → " + keyText;
                                    errorLog.Pool(MessageTranslator.TransMsg(29676) + MessageTranslator.TransMsg(32435) + " → " + keyText);
                                    bc = false;
                                    continue;
                                }
                            }
                            if (mainData.DKubu.ToUpper() == AppStartup.Network.DKubuModi.ToUpper() && !isBatchMode)
                            {
                                mainData.EResult = MessageTranslator.TransMsg(32436) + " → " + keyText;
                                errorLog.Pool(MessageTranslator.TransMsg(32437) + MessageTranslator.TransMsg(32435) + " → " + keyText);
                                bc = false;
                                continue;
                            }
                            else if (isBatchMode)
                            {
                                AppGlobals.Err.Log(MessageTranslator.TransMsg(32437) + MessageTranslator.TransMsg(32435) + " → " + keyText);
                                // In batch mode the miss is only logged. Without per-record
                                // transactions, and while rows remain, the row's DKUBU is switched
                                // to the modify marker.
                                if (!AppGlobals.NN.SetTransactionOneRecordTana && mainData.RecordCount != 0)
                                {
                                    mainData.DKubu = AppStartup.Network.DKubuModi;
                                }
                            }
                        }
                    }
                }
                while (mainData.Next());

                // Only Modified rows are kept. When nothing changed, GetChanges returns null and
                // dbData is left empty after Clear.
                DataTable zz = dbData.dt.GetChanges(DataRowState.Modified);
                dbData.dt.Clear();
                if (zz != null)
                    dbData.dt = zz.Copy();

                if (dbData.RecordCount > 0)         //onCheckで編集出来る.
                {
                    // Each modified row is passed to the page's update check. An exception marks
                    // this row and lets the loop go on to the next one.
                    if (AppStartup.Network.DoUpdateCheck && ((TextExtensions.In(AppGlobals.Teigi.GetTable(tableName).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri) || isSingleRecord)))
                    {
                        AlneNix.AppGlobals.TKoushinMode mode = AlneNix.AppGlobals.TKoushinMode.Normal;
                        recordEditor.Db.First();
                        do
                        {
                            try
                            {
                                // The global error list is cleared before each row, so after a
                                // failure only that row's errors are merged in.
                                AlneNix.AppGlobals.Err.ErrList.Clear();
                                if (recordEditor.Db.dt.Rows[recordEditor.Db.Crnt].RowState == DataRowState.Modified)
                                    page.On_CheckUpdateRecord(recordEditor, false, ref mode);
                            }
                            catch (Exception e)
                            {
                                bc = false;
                                string str;
                                if (e is AlneNix.DbOperationException)
                                {
                                    str = (e as AlneNix.DbOperationException).TMessage;
                                }
                                else
                                {
                                    str = AppGlobals.Err.GetErrMsg(e);
                                }
                                // A leading line break is removed so the joined message does not
                                // begin with a blank line.
                                if (str.StartsWith("\r\n")) { str = str.Remove(0, "\r\n".Length); }
                                // Finds the dbData row that is the editor's current row, attaches
                                // the messages to it and stops at the first match.
                                for (int i = 0; i < dbData.dt.Rows.Count; i++)
                                {
                                    if (recordEditor.Db.dt.Rows[recordEditor.Db.Crnt] == dbData.dt.Rows[i])
                                    {
                                        dbData.EResult = AppStartup.Ui.AddStrAfter(dbData.EResult, "  \r\n", false) + str;

                                        if (e is AlneNix.DbOperationException)
                                        {
                                            errorLog.ErrList.Add(e as AlneNix.DbOperationException);
                                        }
                                        else
                                        {
                                            errorLog.ErrList.Add(errorLog.ConvertToTException(e));
                                        }

                                        // Each entry in the global error list is treated as a
                                        // DbOperationException. Entries not yet in errorLog are
                                        // added and their text is appended to the same row's
                                        // EResult.
                                        foreach (AlneNix.DbOperationException err1 in AlneNix.AppGlobals.Err.ErrList)
                                        {
                                            // 一行分のメッセージをまとめる
                                            if (!errorLog.ErrList.Contains(err1))
                                            {
                                                errorLog.ErrList.Add(err1);
                                                str = err1.TMessage;
                                                if (str.StartsWith("\r\n")) { str = str.Remove(0, "\r\n".Length); }
                                                dbData.EResult = AppStartup.Ui.AddStrAfter(dbData.EResult, "  \r\n", false) + str;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        } while (recordEditor.Db.Next());
                    }
                }
            }
            else if (isDeleteOnlyMode)
            {
                // If the table could not be loaded in delete-only mode, every row marked D is
                // recorded as failed.
                foreach (DataRow dataRow in mainData.dt.Select("DKUBU='D'"))
                {
                    dataRow["EResult"] = MessageTranslator.TransMsg(29675);
                    errorLog.Pool(MessageTranslator.TransMsg(29676));
                    bc = false;
                }
            }
            return bc;
        }

        /// <summary>
        /// IDテーブルなら番号を確定させる
        /// </summary>
        private void AssignMissingIds(string tableName)
        {
            // Rows of an ID table with a zero ID get the next number from ContractDb, one call per
            // such row. Rows with IDs 0, 5 and 0 trigger two calls; 5 is kept.
            if (!DefaultDb.IDTbls.ContainsKey(tableName)) { return; }
            string id = DefaultDb.IDTbls[tableName];
            mainData.First();
            do
            {
                AppGlobals.Counter.Count();
                if (mainData.GetInt(id) == 0)
                {
                    int nID = (int)ContractDb.GetSetLastID_fromCont(tableName);
                    mainData.SetInt(id, nID);
                }
            } while (mainData.Next());
        }

        private void SetDbControls(SqlBuilder control)
        {
            // mainData and dbData share the same SQL builder.
            mainData.SetDBCtrl(control);
            dbData.SetDBCtrl(control);
        }

        /// <summary>
        /// 品名のリストを作成する
        /// </summary>
        public void SetItemData()
        {
            // The item list is keyed on CODE and BUMO so rows can be found by that pair. The head,
            // section and customer lists below follow the same pattern with a single key column.
            itemTable.GetSQL(itemSql);
            DataColumn[] kp = new DataColumn[2];
            kp[0] = itemTable.dt.Columns["CODE"];
            kp[1] = itemTable.dt.Columns["BUMO"];
            itemTable.dt.PrimaryKey = kp;
        }

        /// <summary>
        /// 品目表のリストを作成する
        /// </summary>
        public void SetHeadData()
        {
            headTable.GetSQL(headSql);
            DataColumn[] kp = new DataColumn[1];
            kp[0] = headTable.dt.Columns["CODE"];
            headTable.dt.PrimaryKey = kp;
        }

        /// <summary>
        /// 部門のリストを作成する
        /// </summary>
        public void SetSectData()
        {
            sectTable.GetSQL(sectSql);
            DataColumn[] kp = new DataColumn[1];
            kp[0] = sectTable.dt.Columns["BUMO"];
            sectTable.dt.PrimaryKey = kp;
        }

        /// <summary>
        /// 得意先・仕入先マスタのリストを作成する
        /// </summary>
        public void SetCustData()
        {
            custTable.GetSQL(custSql);
            DataColumn[] kp = new DataColumn[1];
            kp[0] = custTable.dt.Columns["CUST"];
            custTable.dt.PrimaryKey = kp;
        }

        /// <summary>
        /// Counts the checked entries of tableTxtList; zero when none is checked.
        /// </summary>
        private int CountCheckedTables()
        {
            int crnt = 0;
            foreach (TableCheckItem item in tableTxtList)
            {
                if (item.Checked) crnt++;
            }
            return crnt;
        }

        #endregion

        #region DB & CLG-

        /// <summary>
        /// A transaction is opened unless single-record mode runs with per-record transactions and
        /// forceKeyCheck is off. End and rollback test the same condition so they pair with this
        /// call. DoLock is off while the transaction is open.
        /// </summary>
        private void BeginTableTransaction(string tableName, string transName)
        {
            if (!isSingleRecord || !AppStartup.Network.SetTransactionOneRecord || forceKeyCheck)
            {
                if (tableName == AppGlobals.MngeTbl)
                {
                    ManageDb.BeginTrans(transName);
                }
                else if (tableName == AppGlobals.ContTbl)
                {
                    ContractDb.BeginTrans(transName);
                }
                else
                {
                    DefaultDb.BeginTrans(transName);
                }
                AlneNix.AppGlobals.DoLock = false;
            }
        }

        private void EndTableTransaction(string tableName, string transName)
        {
            if (!isSingleRecord || !AppStartup.Network.SetTransactionOneRecord || forceKeyCheck)
            {
                if (tableName == AppGlobals.MngeTbl)
                {
                    ManageDb.EndTrans(transName);
                }
                else if (tableName == AppGlobals.ContTbl)
                {
                    ContractDb.EndTrans(transName);
                }
                else
                {
                    DefaultDb.EndTrans(transName);
                }
                // DoLock is turned back on when the transaction ends or rolls back.
                AlneNix.AppGlobals.DoLock = true;
            }
        }

        private void RollbackTableTransaction(string tableName, string transName)
        {
            if (!isSingleRecord || !AppStartup.Network.SetTransactionOneRecord || forceKeyCheck)
            {
                if (tableName == AppGlobals.MngeTbl)
                {
                    ManageDb.RBTrans(transName);
                }
                else if (tableName == AppGlobals.ContTbl)
                {
                    ContractDb.RBTrans(transName);
                }
                else
                {
                    DefaultDb.RBTrans(transName);
                }
                AlneNix.AppGlobals.DoLock = true;
            }
        }

        /// <summary>
        /// Unlike the other helpers, this one has no mode condition and always routes the error
        /// rollback to the table's store.
        /// </summary>
        private void HandleTransactionError(string tableName, string transName, Exception error)
        {
            if (tableName == AppGlobals.MngeTbl)
            {
                ManageDb.RBTransErr(transName, error);
            }
            else if (tableName == AppGlobals.ContTbl)
            {
                ContractDb.RBTransErr(transName, error);
            }
            else
            {
                DefaultDb.RBTransErr(transName, error);
            }
        }

        /// <summary>
        /// The rollback and message go to the store that is in a transaction. For the management or
        /// contract table whose own store is not in one, DefaultDb is used if it is. Otherwise the
        /// error is only shown, through ErrForDB when set or else through Err.
        /// </summary>
        private void ShowTransactionError(string tableName, string transName, Exception error, string detail)
        {
            if (tableName == AppGlobals.MngeTbl && ManageDb.InTrans())
            {
                ManageDb.RBTransShowErrOldStyle(transName, error, detail);
            }
            else if (tableName == AppGlobals.ContTbl && ContractDb.InTrans())
            {
                ContractDb.RBTransShowErrOldStyle(transName, error, detail);
            }
            else if (DefaultDb.InTrans())
            {
                DefaultDb.RBTransShowErrOldStyle(transName, error, detail);
            }
            else if (TextExtensions.isNotNull(AlneNix.ErrorHandler.ErrForDB))
            {
                AlneNix.ErrorHandler.ErrForDB.Show(transName, error);
            }
            else
            {
                AppGlobals.Err.Show(transName, error);
            }
        }
        #endregion
    }
} //End of Namespace
