/*
 * Reconciles the rows held in insertData with the rows already stored in the target table. For
 * each row it decides whether to delete the stored row, merge the row into it as an update, leave
 * it in insertData as an insert, or mark it with an error in EResult. SyncTable does this in
 * stages. It first finds duplicate keys inside insertData, then loads the stored rows into
 * errorData, and makes currentDataHolder work on them. It then matches each import row by a key
 * filter and finally runs the form's update checks on the stored rows that changed. The begin,
 * commit and rollback wrappers send each call to Records, SettingStore or Database depending on
 * the table, and they share one mode test so they either all act or all do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class TextReadForm : BaseDockForm2
    {
        /// <summary>
        /// Builds a DataTable.Select condition that compares fName with its value on the current
        /// insertData row, doubling single quotes so a value with an apostrophe stays inside the
        /// literal. An empty value falls back to the column's DefaultValue, or to the
        /// Database.IsNull test when the column has no default. An empty TDATE or EDATE yields an
        /// empty string.
        /// </summary>
        private string BuildFieldCondition(string fName)
        {
            if (TextExtensions.isNull(insertData.Get(fName)))
            {
                if (TextExtensions.In(fName, new string[] { "TDATE", "EDATE" })) return "";
                // A column whose DefaultValue is 0 and whose current value is empty gives "fName =
                // '0'", so an empty import value matches stored rows holding the default.
                if (TextExtensions.isNull(insertData.Table.Columns[fName].DefaultValue))
                {
                    return Database.IsNull(fName, true);
                }
                else
                {
                    return fName + " = '" + insertData.Table.Columns[fName].DefaultValue.ToString().Replace("'", "''") + "'";
                }
            }
            else
            {
                // A value A'B becomes "fName = 'A''B'", which Select reads back as A'B.
                return fName + " = '" + insertData.Get(fName).Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// Reports rows of insertData that share the current row's CODE and HOKAN values. The
        /// EResult text is written to insertData.EResult and pooled in AppStartup.Err. The method
        /// always returns true, so callers learn of a duplicate only through EResult and the error
        /// pool.
        /// </summary>
        private bool CheckDuplicates(List<string> _Lup, string EResult)
        {
            DataRow[] lupFnd;
            string sql = "";
            foreach (string s in _Lup)
            {
                sql = Database.PlusAnd(sql) + BuildFieldCondition(s);
            }
            // The filter handed to Select is this CODE and HOKAN condition, built from the current
            // row.
            sql = BuildFieldCondition("CODE") + " and " + BuildFieldCondition("HOKAN");
            lupFnd = insertData.Table.Select(sql);
            // The current row always matches its own filter, so only a count above one means
            // another row repeats its values.
            if (lupFnd.Length > 1)
            {
                for (int i = 1; i < lupFnd.Length; i++)
                {
                    //重複エラー
                    insertData.EResult = EResult;
                }
                AppStartup.Err.Pool(EResult);
            }
            return true;
        }

        /// <summary>
        /// Returns false when any row failed to delete, modify or pass the form's update check;
        /// otherwise it returns true. It exits through Err.Exit when duplicate keys, a failed table
        /// check or a missing stock-taking setting make the import unusable. With _factEntryFlg
        /// set, duplicate keys inside insertData are reduced to their first row instead of being
        /// reported.
        /// </summary>
        private bool SyncTable(DataEntryForm akter, string _tableOnlyName, bool _factEntryFlg)
        {
            // In transaction mode the listed tables are not reconciled at all and count as
            // success, and neither is any table while UsePreferredPayableForm is set.
            if (isTranMode && (TextExtensions.In(_tableOnlyName, new string[] { AppStartup.SActTbl,AppStartup.PActTbl, AppStartup.RActTbl,AppStartup.HActTbl,
                                                       AppStartup.SlipTbl, AppStartup.ReceTbl, AppStartup.SeibTbl, AppStartup.ProjTbl }) ||
                                       UsePreferredPayableForm)) return true;

            // UpRecordFlg decides whether a matched stored row may be overwritten. It starts from
            // isLocked and is cleared below for tables outside the master-like kinds when not in
            // transaction mode.
            bool UpRecordFlg = isLocked;
            bool DelRecordFlg = false;
            // These flags say which of SDATE, EDATE and TDATE receive fill values when empty.
            // SDATE is skipped for three tables and EDATE for one.
            bool useSDATE = insertData.FieldExist("SDATE")
                            && TextExtensions.NotIn(_tableOnlyName, new string[] { AppStartup.EPBMTbl, AppStartup.SeibTbl, AppStartup.ChngTbl });
            bool useEDATE = insertData.FieldExist("EDATE") && _tableOnlyName != AppStartup.EPBMTbl;
            bool useTDATE = insertData.FieldExist("TDATE");

            if (!isTranMode)
            {
                if (TextExtensions.NotIn(AppStartup.Teigi.GetTable(_tableOnlyName).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri, TTableKind.Shuukei)
                  && TextExtensions.NotIn(_tableOnlyName, new string[] { AppStartup.SeikTbl, AppStartup.ContTbl, AppStartup.UserTbl }))
                {
                    UpRecordFlg = false;
                }
            }

            if (_tableOnlyName == AppStartup.MngeTbl)
            {
                // Rows whose SECTION is LOG or LOGINFO are deleted from insertData before any key
                // matching, so they take no part in it.
                DataRow[] drs = insertData.Table.Select(" SECTION='LOG' or SECTION='LOGINFO'");
                for (int i = drs.Length - 1; 0 <= i; i--)
                {
                    drs[i].Delete();
                }
            }

            bool checkFlg = true;

            List<string> kList;
            // kList holds the field names of the table's primary index. It drives both the
            // uniqueness test on insertData and the key filter used to find stored rows.
            kList = AppStartup.Teigi.GetTable(_tableOnlyName).PrimaryIndex.FieldStrs;

            DataColumn[] colArray;
            // The in-file duplicate check runs for tables without an entry in Database.IDTbls, and
            // always for the Baik and Tank tables.
            if (!Database.IDTbls.ContainsKey(_tableOnlyName) || TextExtensions.In(_tableOnlyName, new string[] { AppStartup.BaikTbl, AppStartup.TankTbl }))
            {
                colArray = new DataColumn[kList.Count];
                for (int i = 0; i < kList.Count; i++)
                {
                    colArray[i] = insertData.Table.Columns[kList[i]];
                }
                try
                {
                    // Setting PrimaryKey makes the DataTable enforce a unique, non-null key over
                    // the rows it already holds. It throws when two import rows share a key or a
                    // key column is null, and the catch block then finds and handles those rows
                    // one by one.
                    insertData.Table.PrimaryKey = colArray;
                    // For the item table the key is then narrowed to CODE and HOKAN; if that key
                    // is not unique, control also reaches the catch block.
                    if (currentTable == AppStartup.ItemTbl)
                    {
                        colArray = new DataColumn[2];
                        colArray[0] = insertData.Table.Columns["CODE"];
                        colArray[1] = insertData.Table.Columns["HOKAN"];
                        insertData.Table.PrimaryKey = colArray;
                    }
                }
                catch
                {
                    // Walks every insertData row, builds the same key filter as the main pass
                    // below, and collects all rows that share it. fdKey remembers filters already
                    // handled, so in the alternate stock form each duplicated key is logged and
                    // removed only once.
                    insertData.First();
                    DataRow[] drs;
                    string sql, part_sql;
                    List<string> fdKey = new List<string>();
                    do
                    {
                        sql = "";
                        part_sql = "";
                        // Empty dates receive fixed fill values before the filter is built, so the
                        // date conditions compare actual values rather than falling back to
                        // defaults.
                        if (useSDATE && TextExtensions.isNull(insertData.SDate))
                        {
                            insertData.SDate = "000000011";
                        }
                        if (useEDATE && TextExtensions.isNull(insertData.EDate))
                        {
                            insertData.EDate = "999999991";
                        }
                        if (useTDATE && TextExtensions.isNull(insertData.TDate))
                        {
                            insertData.TDate = "000000011";
                        }
                        // For Baik and Tank rows whose first key field still holds its column
                        // default, matching ignores the primary index. It uses CODE, TDATE, EDATE
                        // and TVOL, plus VENDOR, WCODE and TEMA for Tank, or CCODE and CUST
                        // otherwise.
                        if (TextExtensions.In(_tableOnlyName, new string[] { AppStartup.BaikTbl, AppStartup.TankTbl })
                                                      && insertData.Table.Columns[kList[0]].DefaultValue.ToString()
                                                      == insertData.Get(kList[0]).ToString())
                        {
                            part_sql = part_sql + BuildFieldCondition("CODE")
                                      + Database.AndPlus(BuildFieldCondition("TDATE")) + Database.AndPlus(BuildFieldCondition("EDATE")) + Database.AndPlus(BuildFieldCondition("TVOL"));
                            if (TextExtensions.In(_tableOnlyName, new string[] { AppStartup.TankTbl }))
                            {
                                part_sql = part_sql
                                          + Database.AndPlus(BuildFieldCondition("VENDOR"))
                                          + Database.AndPlus(BuildFieldCondition("WCODE"))
                                          + Database.AndPlus(BuildFieldCondition("TEMA"));
                            }
                            else
                            {
                                part_sql = part_sql + Database.AndPlus(BuildFieldCondition("CCODE")) + Database.AndPlus(BuildFieldCondition("CUST"));
                            }
                        }
                        else
                        {
                            // Otherwise the filter requires each key field to equal the row's
                            // value. For the Baik, Tank, Togo and TOrg tables each field is also
                            // required to differ from its column default, so a row whose key
                            // equals the default matches nothing.
                            for (int ii = 0; ii < kList.Count; ii++)
                            {
                                sql = Database.PlusAnd(sql) + kList[ii] + "='" + insertData.Get(kList[ii]).Replace("'", "''") + "'";
                                if (TextExtensions.In(_tableOnlyName, new string[] { AppStartup.BaikTbl, AppStartup.TankTbl, AppStartup.TogoTbl, AppStartup.TOrgTbl }))
                                {
                                    sql = Database.PlusAnd(sql) + kList[ii] + "<>'" +
                                          insertData.Table.Columns[kList[ii]].DefaultValue.ToString().Replace("'", "''") + "'";
                                }
                            }
                        }
                        // Only one of part_sql and sql is non-empty at this point, so joining them
                        // yields whichever filter was built.
                        sql = part_sql + sql;
                        drs = insertData.Table.Select(sql);

                        // Rece rows with an empty SOrder are not checked for duplicates.
                        if (!TextExtensions.In(_tableOnlyName, new string[] { AppStartup.ReceTbl }) || !TextExtensions.isNull(insertData.SOrder))
                        {
                            // A single match is the row itself. With _factEntryFlg the first
                            // occurrence is kept and later ones are deleted. With
                            // UseAlternateStockForm every row of the group is logged once and
                            // deleted. Otherwise the current row gets the duplicate-key message,
                            // which is searched for after the loop.
                            if (drs.Length <= 1) {/* none */}
                            else if (_factEntryFlg)
                            {
                                for (int i = 1; i < drs.Length; i++)
                                {
                                    drs[i].Delete();
                                }
                            }
                            else if (UseAlternateStockForm)
                            {
                                if (!fdKey.Contains(sql))
                                {
                                    AppStartup.Err.Log(MessageTranslator.TransMsg(38888) + sql.Replace("''", "'"));
                                    fdKey.Add(sql);
                                    for (int i = 0; i < drs.Length; i++)
                                    {
                                        drs[i].Delete();
                                    }
                                    // When stock entry is not limited to one record per
                                    // transaction, isChecking is raised after a duplicate group is
                                    // dropped.
                                    if (!AppStartup.Network.SetTransactionOneRecordTana)
                                    {
                                        isChecking = true;
                                    }
                                }
                            }
                            else
                            {
                                //重複エラー
                                insertData.EResult = MessageTranslator.TransMsg(38888);
                            }
                        }
                        // For the item table, a multiplier decides whether CODE and HOKAN must
                        // also be unique. It comes from the item record, or from DOFUKUSUU in the
                        // header table when GetItemRc returns false.
                        if (currentTable == AppStartup.ItemTbl)
                        {
                            TItemMemoryRc itemRc;
                            itemRc = new TItemMemoryRc();
                            int hikikae = 0;
                            if (!Database.GetItemRc(insertData.Code, "", ref itemRc, "", true))
                            {
                                hikikae = Database.GetInt("select DOFUKUSUU from "
                                                       + AppStartup.HeadTbl
                                                       + " where CODE=" + Database.QuoteValue(insertData.Code));
                            }
                            else
                            {
                                hikikae = itemRc.DoMultiple;
                            }
                            if (TextExtensions.In(hikikae, AppGlobals.MultiHikiSet))
                            {
                                CheckDuplicates(new List<string> { "CODE", "HOKAN" },
                                                   MessageTranslator.TransMsg(33230) + "\r\n" + MessageTranslator.TransMsg(13396));
                            }
                        }
                    }
                    while (insertData.Next());
                    // After the scan, any row still carrying the duplicate-key message ends the
                    // run through Err.Exit. For the EPBM table each such row is first logged with
                    // its ZUBAN, ZREV, KZUBAN and a row number, and an extra hint is appended to
                    // the exit message.
                    drs = insertData.Table.Select("EResult =" + Database.QuoteStringValueStatic(MessageTranslator.TransMsg(38888)));
                    if (drs.Length != 0)
                    {
                        string addMessage = "";
                        if (_tableOnlyName == AppStartup.EPBMTbl)
                        {
                            foreach (DataRow dr in drs)
                            {
                                string zuban = dr["ZUBAN"].ToString();
                                string zrev = dr["ZREV"].ToString();
                                string kz = dr["KZUBAN"].ToString();
                                // The reported number is the row index plus 2, so the row at index
                                // 0 is reported as 2.
                                int line = insertData.Table.Rows.IndexOf(dr) + 2;
                                string s = string.Format(MessageTranslator.TransMsg(47152), line);

                                AppStartup.Err.Log(MessageTranslator.TransMsg(38888) + " \r\n" + s
                                           + " ZUBAN=" + zuban + " ZREV=" + zrev + " KZUBAN=" + kz);

                            }
                            addMessage = "\r\n" + MessageTranslator.TransMsg(47153);
                        }

                        AppStartup.Err.Exit(MessageTranslator.TransMsg(39673) + addMessage);
                    }
                    // Errors pooled during the scan, for example by CheckDuplicates, also end the
                    // run.
                    if (AppStartup.Err.ErrList.Count > 0)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(39674));
                    }
                }
            }

            string tstr;
            // The form's check on the whole insertData table runs before any stored row is
            // touched, and its message ends the run on failure.
            if (!akter.On_CheckDataTable(insertData, out tstr)) AppStartup.Err.Exit(tstr);

            // The select for stored rows puts Line, EResult and DKUBU in front of the table's own
            // columns, except that the AAct table gets no DKUBU. This lets errorData rows carry a
            // line number, an error text and a division mark.
            tstr = ",'' as DKUBU";
            if (_tableOnlyName == AppStartup.AActTbl) { tstr = ""; }

            string tstr2;
            tstr2 = ",a.*" + " from " + _tableOnlyName + " a";
            if (_tableOnlyName == AppStartup.ZLotTbl)
            {
                // For the ZLot table the field list is built without ERESULT instead of using a.*.
                tstr2 = "," + AppStartup.Teigi.GetTable(_tableOnlyName).GetFieldStrWithOut("a", "ERESULT") + " from " + _tableOnlyName + " a";
            }

            // Stored rows are loaded only when errorData is empty; rows it already holds are
            // reused. If it is empty and loading fails, the deleteMarked branch at the end runs
            // instead.
            if (errorData.RecordCount > 0
                || errorData.GetSQL("select 0 as Line,'' as EResult" + tstr + tstr2, false))
            {
                errorData.tName = _tableOnlyName;

                colArray = new DataColumn[kList.Count];
                for (int i = 0; i < kList.Count; i++)
                {
                    colArray[i] = errorData.Table.Columns[kList[i]];
                }
                errorData.Table.PrimaryKey = colArray; // 新Primary

                // From here on currentDataHolder works on errorData, so the delete and update
                // checks below act on the stored rows.
                currentDataHolder.Database = errorData;


                string sql; sql = "";
                string part_sql;

                // This is the main pass. For each insertData row the key filter is rebuilt exactly
                // as in the duplicate scan and looked up in errorData.
                insertData.First();
                do
                {
                    AlneNix.AppStartup.Counter.Count();
                    sql = "";
                    part_sql = "";
                    if (useSDATE && TextExtensions.isNull(insertData.SDate))
                    {
                        insertData.SDate = "000000011";
                    }
                    if (useEDATE && TextExtensions.isNull(insertData.EDate))
                    {
                        insertData.EDate = "999999991";
                    }
                    if (useTDATE && TextExtensions.isNull(insertData.TDate))
                    {
                        insertData.TDate = "000000011";
                    }
                    if (TextExtensions.In(_tableOnlyName, new string[] { AppStartup.BaikTbl, AppStartup.TankTbl })
                                                  && insertData.Table.Columns[kList[0]].DefaultValue.ToString()
                                                  == insertData.Get(kList[0]).ToString())
                    {
                        part_sql = part_sql + BuildFieldCondition("CODE")
                                  + Database.AndPlus(BuildFieldCondition("TDATE")) + Database.AndPlus(BuildFieldCondition("EDATE")) + Database.AndPlus(BuildFieldCondition("TVOL"));
                        if (TextExtensions.In(_tableOnlyName, new string[] { AppStartup.TankTbl }))
                        {
                            part_sql = part_sql
                                      + Database.AndPlus(BuildFieldCondition("VENDOR"))
                                      + Database.AndPlus(BuildFieldCondition("WCODE"))
                                      + Database.AndPlus(BuildFieldCondition("TEMA"));
                        }
                        else
                        {
                            part_sql = part_sql + Database.AndPlus(BuildFieldCondition("CCODE")) + Database.AndPlus(BuildFieldCondition("CUST"));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < kList.Count; i++)
                        {
                            sql = Database.PlusAnd(sql) + kList[i] + "='" +
                                  insertData.Get(kList[i]).Replace("'", "''") + "'";
                            if (TextExtensions.In(_tableOnlyName, new string[] { AppStartup.BaikTbl, AppStartup.TankTbl, AppStartup.TogoTbl, AppStartup.TOrgTbl }))
                            {
                                sql = Database.PlusAnd(sql) + kList[i] + "<>'" +
                                      insertData.Table.Columns[kList[i]].DefaultValue.ToString().Replace("'", "''") + "'";
                            }
                        }
                    }
                    sql = part_sql + sql;

                    // Stock-taking imports need either a stock-taking start date or permission to
                    // enter stock directly. Otherwise the run ends. The continue jumps to the
                    // while test, so Next() still advances.
                    if (UseAlternateStockForm || akter == StockTakeForm.Frm)
                    {
                        if (TextExtensions.isNull(AppStartup.Network.TanaStartDate) && !AppStartup.Network.CanInputZaikTana)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(38920));
                            checkFlg = false;
                            continue;
                        }
                    }

                    string s;
                    // s is the filter with doubled quotes restored, and it is used only in
                    // messages and logs.
                    s = sql.Replace("''", "'");

                    DataRow[] drs;
                    drs = errorData.Table.Select(sql);
                    // 同じキーを持つデータが存在なら、上書き または タグ付け
                    if (drs.Length != 0)
                    {
                        // This branch handles delete requests, where DivisionClass equals DKubuDel
                        // ignoring case.
                        if (insertData.DivisionClass.ToUpper() == AppConfig.DKubuDel.ToUpper())
                        {
                            // Because && binds tighter than ||, transaction mode on its own is
                            // enough to take the checked delete path, whatever DoUpdateCheck says.
                            if (AppConfig.DoUpdateCheck && TextExtensions.In(AppStartup.Teigi.GetTable(_tableOnlyName).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri) || isTranMode)
                            {
                                currentDataHolder.Database.First();
                                bool err = false;
                                do
                                {
                                    // Finds the stored row that matched and leaves the holder's
                                    // cursor on it, so On_CheckDeleteRecord and DeleteRecord act
                                    // on that row. LoopCount is decremented once per matched
                                    // delete whether or not the check failed.
                                    if (currentDataHolder.Database.Table.Rows[currentDataHolder.Database.CurrentIndex] == drs[0])
                                    {
                                        akter.On_CheckDeleteRecord(currentDataHolder, ref err);
                                        if (!err) currentDataHolder.DeleteRecord();
                                        AppStartup.Err.LoopCount--;
                                        if (err)
                                        {
                                            insertData.EResult = MessageTranslator.TransMsg(29675) + " → " + s;
                                            checkFlg = false;
                                            // In transaction mode a refused delete is written only
                                            // to EResult and is not pooled in dbErrors.
                                            if (isTranMode) break;
                                            dbErrors.Pool(MessageTranslator.TransMsg(29676) + " → " + s);
                                            break;
                                        }
                                        else insertData.Delete(false);
                                        break;
                                    }
                                }
                                while (currentDataHolder.Database.Next());
                            }
                            else if (_tableOnlyName == AppStartup.ProjTbl)
                            { //ログを取る
                                // For the project table a delete request is only logged, and
                                // neither the stored row nor the import row is removed.
                                AppStartup.Log.Write(1, MessageTranslator.TransMsg(41596) + s);
                            }
                            else if (1 == Database.ExeSQL("delete from " + _tableOnlyName + " where " + sql))
                            {
                                // The delete counts as done only when exactly one database row is
                                // affected; the stored and import rows are then both dropped.
                                drs[0].Delete();
                                insertData.Delete(false);
                            }
                            else
                            {
                                // Any other affected count marks the import row, pools an error
                                // and fails the sync. The stored row is still removed from
                                // errorData, so it is not updated afterwards.
                                insertData.EResult = MessageTranslator.TransMsg(29675) + " → " + s;
                                drs[0].Delete();
                                dbErrors.Pool(MessageTranslator.TransMsg(29676) + " → " + s);
                                checkFlg = false;
                            }
                        }
                        else
                        {
                            // DelRecordFlg lets modify requests (DKubuModi) overwrite a stored
                            // row, even when UpRecordFlg is off. This applies in transaction mode,
                            // for the master-like kinds including Shuukei, and for the Seik, Cont
                            // and User tables.
                            DelRecordFlg = insertData.DivisionClass.ToUpper() == AppConfig.DKubuModi.ToUpper()
                                && (isTranMode || TextExtensions.In(AppStartup.Teigi.GetTable(_tableOnlyName).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri, TTableKind.Shuukei)
                                              || TextExtensions.In(_tableOnlyName, new string[] { AppStartup.SeikTbl, AppStartup.ContTbl, AppStartup.UserTbl }));

                            if (UpRecordFlg || DelRecordFlg)
                            {
                                // Marks the stored row as modified. Copying starts at column index
                                // 3, so the first three insertData columns are never copied onto
                                // it.
                                drs[0]["DKUBU"] = "M";

                                if (UseAlternateStockForm)
                                {
                                    string sCol;
                                    for (int i = 3; i < insertData.Table.Columns.Count; i++)
                                    {
                                        sCol = insertData.Table.Columns[i].ColumnName;
                                        if (TextExtensions.In(sCol, new string[] { "ZAIKTANA" }))
                                        {
                                            // In the alternate stock form only ZAIKTANA is copied,
                                            // and only for new rows (DKubuNew) or when keyIndexMap
                                            // lists it, and only when its text differs from the
                                            // stored value.
                                            if (insertData.DivisionClass == AppConfig.DKubuNew || keyIndexMap.ContainsKey(sCol))
                                            {
                                                if (drs[0][sCol].ToString() != insertData.Get(i))
                                                {
                                                    drs[0][sCol] = insertData.Get(i);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    string sCol;
                                    for (int i = 3; i < insertData.Table.Columns.Count; i++)
                                    {
                                        sCol = insertData.Table.Columns[i].ColumnName;
                                        // Trailing half-width spaces are stripped from the
                                        // insertData value in place before comparison. This
                                        // applies to CODE when forceWrite is set, and for the EPBM
                                        // and ZuCd tables to the columns in MojiChkFldList plus
                                        // CURRE. A value made only of spaces becomes empty.
                                        if ((forceWrite == true && sCol == "CODE") ||
                                            (TextExtensions.In(_tableOnlyName, AppStartup.EPBMTbl, AppStartup.ZuCdTbl)
                                                           && (TextExtensions.In(sCol, AppGlobals.MojiChkFldList) || sCol == "CURRE")))
                                        {
                                            if (insertData.Get(i).EndsWith(" "))
                                            {
                                                do
                                                {
                                                    insertData.Table.Rows[insertData.CurrentIndex][i] = insertData.Table.Rows[insertData.CurrentIndex][i].ToString().Remove(insertData.Table.Rows[insertData.CurrentIndex][i].ToString().Length - 1);
                                                } while (insertData.Table.Rows[insertData.CurrentIndex][i].ToString().EndsWith(" "));//半角空白トリム
                                            }
                                        }
                                        if (!excludedFields.Contains(sCol))
                                        {
                                            // Outside the stock form, a column not in
                                            // excludedFields is copied for new rows, for columns
                                            // in keyIndexMap, or for every column when forceWrite
                                            // is set, and only when its text differs.
                                            if (insertData.DivisionClass == AppConfig.DKubuNew || keyIndexMap.ContainsKey(sCol)
                                                || forceWrite == true
                                                )
                                            {
                                                if (drs[0][sCol].ToString() != insertData.Get(i))
                                                {
                                                    drs[0][sCol] = insertData.Get(i);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Line copies the import row's line number onto the stored row it
                                // updated.
                                drs[0]["Line"] = insertData.GetInt("Line");
                            }
                            else
                            {
                                // When overwriting is not allowed, the stored row is taken out of
                                // errorData, so it is neither updated nor checked. A modify
                                // request for a transaction table outside transaction mode is
                                // logged.
                                errorData.Table.Rows.Remove(drs[0]);
                                if ((insertData.DivisionClass.ToUpper() == AppConfig.DKubuModi.ToUpper()) && !isTranMode
                                    && (TextExtensions.In(AppStartup.Teigi.GetTable(_tableOnlyName).TableKind, TTableKind.Transaction)
                                        )
                                    )
                                {  //ログを取る
                                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(41597) + s);
                                }
                            }
                            // Each matched import row is removed from insertData; only rows
                            // without a stored match stay in it as inserts; the stored row stays.
                            insertData.Delete(false);
                        }
                    }
                    else
                    {
                        // No stored row matches. A delete request then fails, except when InfoForm
                        // is reading the ZuCd table. The continue moves on to the next row and
                        // leaves this one in insertData.
                        if (insertData.DivisionClass.ToUpper() == AppConfig.DKubuDel.ToUpper() && !UseAlternateStockForm
                             && (!(akter == InfoForm.Instance && TextExtensions.In(_tableOnlyName, new string[] { AppStartup.ZuCdTbl }) && InfoForm.Instance.InfoTextReading))
                            )
                        {
                            insertData.EResult = MessageTranslator.TransMsg(32434) + " → " + s;
                            dbErrors.Pool(MessageTranslator.TransMsg(29676) + MessageTranslator.TransMsg(32435) + " → " + s);
                            checkFlg = false;
                            continue;
                        }
                        // A modify request with no stored row also fails but stays in insertData.
                        // In the alternate stock form it is only logged, and it is turned into a
                        // modify request when stock entry is not one record per transaction and
                        // insertData still holds rows.
                        if (insertData.DivisionClass.ToUpper() == AppConfig.DKubuModi.ToUpper() && !UseAlternateStockForm)
                        {
                            insertData.EResult = MessageTranslator.TransMsg(32436) + " → " + s;
                            dbErrors.Pool(MessageTranslator.TransMsg(32437) + MessageTranslator.TransMsg(32435) + " → " + s);
                            checkFlg = false;
                        }
                        else if (UseAlternateStockForm)
                        {
                            AppStartup.Err.Log(MessageTranslator.TransMsg(32437) + MessageTranslator.TransMsg(32435) + " → " + s);

                            if (!AppStartup.Network.SetTransactionOneRecordTana && insertData.RecordCount != 0)
                            {
                                insertData.DivisionClass = AppConfig.DKubuModi;
                            }
                        }
                    }
                }
                while (insertData.Next());

                DataTable dt;
                // Only stored rows in the Modified state are kept, and every row in any other
                // state is dropped. When GetChanges returns null, errorData stays empty after
                // Clear.
                dt = errorData.Table.GetChanges(DataRowState.Modified);
                errorData.Table.Clear();
                if (dt != null)
                    errorData.Table = dt.Copy();

                // When DoUpdateCheck applies to a master-like kind, or in transaction mode, each
                // modified stored row goes through the form's update check. ErrList is cleared
                // before each row, so the errors collected for a row belong to that row alone.
                if (errorData.RecordCount > 0 && AppConfig.DoUpdateCheck
                    && (TextExtensions.In(AppStartup.Teigi.GetTable(_tableOnlyName).TableKind, TTableKind.Master, TTableKind.HaisMst, TTableKind.SrvcMst, TTableKind.Kanri) || isTranMode)
                  )
                {
                    AppGlobals.TKoushinMode rerunMode = AppGlobals.TKoushinMode.Normal;
                    currentDataHolder.Database.First();
                    do
                    {
                        try
                        {
                            AppStartup.Err.ErrList.Clear();
                            if (currentDataHolder.Database.Table.Rows[currentDataHolder.Database.CurrentIndex].RowState == DataRowState.Modified)
                            {
                                akter.On_CheckUpdateRecord(currentDataHolder, false, ref rerunMode);
                            }
                        }
                        catch (Exception exp)
                        {
                            // A failed check marks the sync failed and appends its message,
                            // without a leading line break, to EResult of the matching errorData
                            // row. The exception, and each entry of Err.ErrList not yet in
                            // dbErrors, are added to dbErrors once, and each added message is also
                            // appended to EResult.
                            checkFlg = false;

                            string errMsg = "";
                            if (exp is DbOperationException)
                            {
                                errMsg = ((DbOperationException)exp).TMessage;
                            }
                            else
                            {
                                errMsg = AppStartup.Err.GetErrMsg(exp);
                            }
                            if (errMsg.StartsWith("\r\n")) errMsg = errMsg.Remove(0, "\r\n".Length);
                            for (int i = 0; i < errorData.Table.Rows.Count; i++)
                            {
                                if (currentDataHolder.Database.Table.Rows[currentDataHolder.Database.CurrentIndex] == errorData.Table.Rows[i])
                                {
                                    errorData.EResult = Dialogs.AddStrAfter(errorData.EResult, "  \r\n") + errMsg;
                                    if (exp is DbOperationException)
                                    {
                                        dbErrors.ErrList.Add((DbOperationException)exp);
                                    }
                                    else
                                    {
                                        dbErrors.ErrList.Add(dbErrors.ConvertToTException(exp));
                                    }
                                    foreach (DbOperationException item in AppStartup.Err.ErrList)
                                    {
                                        if (!dbErrors.ErrList.Contains(item))
                                        {
                                            dbErrors.ErrList.Add(item);
                                            errMsg = item.TMessage;
                                            if (errMsg.StartsWith("\r\n")) errMsg = errMsg.Remove(0, "\r\n".Length);
                                            errorData.EResult = Dialogs.AddStrAfter(errorData.EResult, "  \r\n") + errMsg;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    while (currentDataHolder.Database.Next());
                }
            }
            else if (deleteMarked)
            {
                // When deleteMarked is set and no stored rows were loaded, every import row with
                // DKUBU='D' fails, because there is no stored row to delete.
                foreach (DataRow dr in insertData.Table.Select("DKUBU='D'"))
                {
                    dr["EResult"] = MessageTranslator.TransMsg(29675);
                    dbErrors.Pool(MessageTranslator.TransMsg(29676));
                    checkFlg = false;
                }
            }

            return checkFlg;
        }

        /// <summary>
        /// Applies only to tables listed in Database.IDTbls. Each row whose ID field reads 0 gets a
        /// value from SettingStore.GetSetLastID_fromCont, with one call per such row, while rows
        /// with a non-zero ID keep it.
        /// </summary>
        private void AssignMissingIds(string _tableOnlyName)
        {
            if (!Database.IDTbls.ContainsKey(_tableOnlyName)) return;
            string idField = Database.IDTbls[_tableOnlyName];

            insertData.First();
            do
            {
                AlneNix.AppStartup.Counter.Count();
                if (insertData.GetInt(idField) == 0)
                {
                    int _lastID = SettingStore.GetSetLastID_fromCont(_tableOnlyName);
                    insertData.SetInt(idField, _lastID);
                }
            } while (insertData.Next());
        }

        /// <summary>
        /// Points insertData and errorData at the same SqlBuilder, so both use the same database
        /// control.
        /// </summary>
        void SetDbControl(SqlBuilder _DBC)
        {
            insertData.SetDBCtrl(_DBC);
            errorData.SetDBCtrl(_DBC);
        }

        /// <summary>品目データを取得</summary>
        public void SetItemData()
        {
            // The two-column key identifies an item by CODE together with BUMO. If the loaded rows
            // repeat such a pair, setting the key throws.
            itemData.GetSQL(itemSql);
            DataColumn[] keyItem = new DataColumn[2];
            keyItem[0] = itemData.Table.Columns["CODE"];
            keyItem[1] = itemData.Table.Columns["BUMO"];
            itemData.Table.PrimaryKey = keyItem;
        }

        /// <summary>ヘッダデータを取得</summary>
        public void SetHeadData()
        {
            // Keying by CODE alone requires the loaded header rows to be unique on CODE, or
            // setting the key throws.
            headData.GetSQL(headSql);
            DataColumn[] keyHead = new DataColumn[1];
            keyHead[0] = headData.Table.Columns["CODE"];
            headData.Table.PrimaryKey = keyHead;
        }
        /// <summary>工程データを取得</summary>
        public void SetSectData()
        {
            sectData.GetSQL(sectSql);
            DataColumn[] keyHost = new DataColumn[1];
            keyHost[0] = sectData.Table.Columns["BUMO"];
            sectData.Table.PrimaryKey = keyHost;
        }

        /// <summary>得意先データを取得</summary>
        public void SetCustData()
        {
            custData.GetSQL(custSql);
            DataColumn[] keyCust = new DataColumn[1];
            keyCust[0] = custData.Table.Columns["CUST"];
            custData.Table.PrimaryKey = keyCust;
        }

        /// <summary>
        /// Counts the entries of tableTxtList whose Checked flag is set.
        /// </summary>
        private int CountCheckedTables()
        {
            int cnt = 0;
            foreach (FileItem exportCtrl in tableTxtList)
            {
                if (exportCtrl.Checked) cnt++;
            }
            return cnt;
        }

        /// <summary>
        /// Begins a transaction on the connection that owns the table: Records for the management
        /// table, SettingStore for the Cont table and Database for all others. In transaction mode
        /// with SetTransactionOneRecord on and forceWrite off it does nothing, and End and Rollback
        /// use the same test, so a skipped begin is matched by a skipped commit or rollback.
        /// </summary>
        private void BeginTableTrans(string _mst,string _rt)
        {
            if (!isTranMode || !AppConfig.SetTransactionOneRecord
                || forceWrite
                )
            {
                if (_mst == AppStartup.MngeTbl)
                {
                    Records.BeginTrans(_rt);
                }
                else if (_mst == AppStartup.ContTbl)
                {
                    SettingStore.BeginTrans(_rt);
                }
                else
                {
                    Database.BeginTrans(_rt);
                }
                // DoLock stays off while the transaction is open, and EndTableTrans or
                // RollbackTableTrans turns it back on.
                AlneNix.AppGlobals.DoLock = false;
            }
        }

        private void EndTableTrans(string _mst, string _rt)
        {
            if (!isTranMode || !AppConfig.SetTransactionOneRecord
                || forceWrite
                )
            {
                if (_mst == AppStartup.MngeTbl)
                {
                    Records.EndTrans(_rt);
                }
                else if (_mst == AppStartup.ContTbl)
                {
                    SettingStore.EndTrans(_rt);
                }
                else
                {
                    Database.EndTrans(_rt);
                }
                AlneNix.AppGlobals.DoLock = true;
            }
        }

        /// <summary>
        /// Rolls back through SqlBuilder.RBTrans, choosing the connection the same way as
        /// BeginTableTrans.
        /// </summary>
        private void RollbackTableTrans(string _mst, string _rt)
        {
            if (!isTranMode || !AppConfig.SetTransactionOneRecord
                || forceWrite
                )
            {
                if (_mst == AppStartup.MngeTbl)
                {
                    ((SqlBuilder)Records).RBTrans(_rt);
                }
                else if (_mst == AppStartup.ContTbl)
                {
                    ((SqlBuilder)SettingStore).RBTrans(_rt);
                }
                else
                {
                    ((SqlBuilder)Database).RBTrans(_rt);
                }
                AlneNix.AppGlobals.DoLock = true;
            }
        }

        /// <summary>
        /// Unlike the other wrappers, this rollback runs in every mode, passes the exception along
        /// and leaves DoLock unchanged.
        /// </summary>
        private void RollbackTableTransWithError(string _mst, string _rt, Exception _exp)
        {
            if (_mst == AppStartup.MngeTbl)
            {
                Records.RBTransErr(_rt, _exp);
            }
            else if (_mst == AppStartup.ContTbl)
            {
                SettingStore.RBTransErr(_rt, _exp);
            }
            else
            {
                Database.RBTransErr(_rt, _exp);
            }

        }
        /// <summary>
        /// Shows the error through the first connection found inside a transaction, checking
        /// Records for the management table, then SettingStore for the Cont table, then Database.
        /// With no open transaction it falls back to ErrorHandler.ErrForDB when that is set, and to
        /// AppStartup.Err otherwise.
        /// </summary>
        private void ShowTableTransError(string _mst, string _rt, Exception _exp, string _OEM)
        {
            if (_mst == AppStartup.MngeTbl && Records.InTrans())
            {
                Records.RBTransShowErrOldStyle(_rt, _exp, _OEM);
            }
            else if (_mst == AppStartup.ContTbl && SettingStore.InTrans())
            {
                SettingStore.RBTransShowErrOldStyle(_rt, _exp, _OEM);
            }
            else if (Database.InTrans())
            {
                Database.RBTransShowErrOldStyle(_rt, _exp, _OEM);
            }
            else if (TextExtensions.isNotNull(ErrorHandler.ErrForDB))
            {
                ErrorHandler.ErrForDB.Show(_rt, _exp);
            }
            else
            {
                AppStartup.Err.Show(_rt, _exp);
            }
        }
    }
}
