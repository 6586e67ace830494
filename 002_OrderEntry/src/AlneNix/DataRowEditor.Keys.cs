/*
 * Each string property reads or writes one column of the row at CurrentIndex in Table. Reads
 * return "" for a missing row or a database null. Writes go to the detached NewAddRow while
 * AddMode is on; otherwise they go to the current row and are followed by Post when AutoCommit is
 * set. Failures in either direction are passed to errorHandler.InCatch with a message built from
 * tName and the property name, not thrown. GetSQLParams is the one loader here: it replaces Table
 * from a parameterized query, resets CurrentIndex to 0 and rebuilds NewAddRow, and every Find
 * method ends in it.
 */
using System;
using System.Data;

namespace AlneNix
{
    // Column properties and the column check that callers use on every table row editor.
    // WName comes from the second copy of this class (004 RecordEditor); the others follow the
    // same pattern as the string column properties of the other parts.
    public partial class DataRowEditor
    {
        /// <summary>
        /// Reads CODE from the current row and writes it either to the pending add row or to the
        /// current row; the string properties below repeat this shape with their own column name.
        /// </summary>
        public string Code
        {
            get
            {
                try
                {
                    // Guards an empty or exhausted table: with 0 rows and CurrentIndex 0 the test
                    // 0 >= 0 holds, so "" comes back without indexing Rows. A negative index
                    // passes this test, throws on Rows, and ends in the catch, which also returns
                    // "".
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    // A database null is reported as "", so callers get one value for both a
                    // missing row and an empty cell.
                    if (Table.Rows[CurrentIndex]["CODE"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["CODE"].ToString();
                }
                catch (Exception e)
                {
                    // The message is put together from translated fragments, the table name and
                    // the property name, so the log names the column that failed; the getter then
                    // yields "" instead of throwing.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Code", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    // In add mode the value lands in NewAddRow, a row made by Table.NewRow that is
                    // not part of Table.Rows. Reading Code straight afterwards therefore still
                    // returns the current row's CODE, not the value just set, and nothing is
                    // posted.
                    if (AddMode)
                    {
                        NewAddRow["CODE"] = value;
                    }
                    else
                    {
                        // Unlike the getter, the write indexes Rows directly: an index past the
                        // last row throws, the catch reports it and the value is dropped.
                        Table.Rows[CurrentIndex]["CODE"] = value;
                        // With AutoCommit every single column write posts at once, so setting
                        // three columns one after another makes three Post calls; without it the
                        // change stays only in Table.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // Write failures are only reported: the caller gets neither an exception nor a
                    // return value saying the value was lost.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Code", e, false, false);
                }
            }
        }

        /// <summary>
        /// Same read and write rules as Code, applied to the NAME column.
        /// </summary>
        public string Name
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["NAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["NAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Name", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Name", e, false, false);
                }
            }
        }

        /// <summary>
        /// Same pattern as Code, over the BNAME column.
        /// </summary>
        public string BName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["BNAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["BNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["BNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BName", e, false, false);
                }
            }
        }

        /// <summary>
        /// Same pattern as Code, over the CNAME column.
        /// </summary>
        public string CName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["CNAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["CNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["CNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["CNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CName", e, false, false);
                }
            }
        }

        /// <summary>
        /// Same pattern as Code, over the WNAME column.
        /// </summary>
        public string WName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["WNAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["WNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["WNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["WNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WName", e, false, false);
                }
            }
        }

        /// <summary>
        /// Same pattern as Code, over the VNAME column.
        /// </summary>
        public string VName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["VNAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["VNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["VNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["VNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VName", e, false, false);
                }
            }
        }

        /// <summary>
        /// Same pattern as Code, over the PLANTID column; the getter returns the cell through
        /// ToString, so the caller always gets a string.
        /// </summary>
        public string PlantID
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["PLANTID"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["PLANTID"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PlantID", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["PLANTID"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["PLANTID"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PlantID", e, false, false);
                }
            }
        }

        /// <summary>
        /// GetSQL with Values passed as parameters: {0}, {1}... in SQLStr stand for Values in order
        /// (see SqlBuilder.MakeParamCommand).
        /// </summary>
        public Boolean GetSQLParams(string SQLStr, params object[] Values)
        {
            // An absent query returns false before anything is touched, so the previously loaded
            // Table, CurrentIndex and NewAddRow stay as they were.
            if (TextExtensions.isNull(SQLStr)) { return false; }
            // The row pointer is reset before the load so that, once Table is replaced, every
            // property getter reads the first row of the new result.
            CurrentIndex = 0;
            // Table is passed by ref so the call can hand back a new instance, and DataAdapter and
            // commandBuilder are replaced by the ones for this query. Values fill the numbered
            // placeholders in order, so the first value goes to {0} and the second to {1}.
            DbControl.GetDataTableParams(out DataAdapter, out commandBuilder, false, ref Table, SQLStr, Values);
            // NewAddRow is recreated from the new table so its columns match the schema just
            // loaded; anything set on the previous add row is discarded here.
            NewAddRow = Table.NewRow();
            // Listeners hear about the new table only after NewAddRow is rebuilt, so a handler
            // that reads the add row already sees the new schema.
            OnReCreatedDataTableEvent();
            Ment_Eof();
            // Example: a query matching no rows leaves an empty Table with CurrentIndex 0, returns
            // false, and every property getter then returns "".
            return Table.Rows.Count != 0;
        }

        /// <summary>
        /// True when the loaded table has a column of that name.
        /// </summary>
        public bool FieldExist(string fld)
        {
            // Checks the loaded schema only, so it answers even when the last query returned no
            // rows.
            return Table.Columns.Contains(fld);
        }

        /// <summary>
        /// " where ..." over the primary key columns of tName, one condition per column as built by
        /// BuildCondition; "" when no condition results.
        /// </summary>
        public string MakeWhereByPrimaryKey(bool ignoreOriginal = false, DataRow row = null, string prefix = "", bool suppressNull = false)
        {
            // Conditions are appended one per key field, in the order the table definition lists
            // them.
            string where_str = "";
            // The key fields come from the AppStartup.Teigi definition for tName, not from the
            // loaded DataTable's own key.
            foreach (string fld in AppStartup.Teigi.GetTable(tName).PrimaryIndex.FieldStrs)
            {
                where_str += BuildCondition(fld, row, ignoreOriginal, suppressNull, prefix);
            }
            // Only a leading " and " becomes " where ": its five characters are removed and "
            // where " is put in front. For example " and PORDER=1 and PEDA=0" becomes " where
            // PORDER=1 and PEDA=0". Text that does not start with " and ", including "", is
            // returned unchanged.
            if (where_str.StartsWith(" and "))
            {
                where_str = " where " + where_str.Remove(0, 5);
            }
            return where_str;
        }

        /// <summary>
        /// True when the source order key (IPORDER, IEDA, IBUN) of the current row was changed.
        /// </summary>
        public bool IPOrderChanged()
        {
            // The checks short-circuit, so IEDA and IBUN are not examined once IPORDER reports a
            // change.
            return Changed("IPORDER") || Changed("IEDA") || Changed("IBUN");
        }

        // Conditions and messages built from the key columns of the current row.
        public string MakePOrderPStr(string betu = "")
        {
            return DbControl.MakePOrderEStr(POrder, ProcessBranch, betu);
        }
        public string MakePOrderPKStr(string betu = "")
        {
            return DbControl.MakePOrderEKStr(POrder, ProcessBranch, BatchNumber, betu);
        }
        public string MakePOrderPKBStr(string betu = "")
        {
            return DbControl.MakePOrderEKBStr(POrder, ProcessBranch, BatchNumber, Portion, betu);
        }
        public string MakeSOrderSStr(string betu = "")
        {
            return DbControl.MakeSOrderEStr(SOrder, SlipNumber, betu);
        }
        public string MakeSOrderSBStr(string betu = "")
        {
            return DbControl.MakeSOrderEBStr(SOrder, SlipNumber, Portion, betu);
        }
        public string MakeCodePOrderPKMsg()
        {
            // Passes Code together with the order key of the current row to DbControl; like the
            // builders above, it reads only properties of the current row.
            return DbControl.MakeCodePOrderEKMsg(Code, POrder, ProcessBranch, BatchNumber);
        }

        // Lookups by key. The forms without "A" return at once when the current row already has the
        // key; the "A" forms always read.
        public bool FindPOrderEdaKBan(string dPOrder, int dPEda, int dKBan)
        {
            // A missing order number fails at once, without a query and without changing the
            // loaded table.
            if (TextExtensions.isNull(dPOrder))
            {
                return false;
            }
            // When the current row already holds all three key values, the method returns true
            // without reloading. Table, CurrentIndex and NewAddRow keep their state, so
            // CurrentIndex may point at a row other than 0.
            if (POrder == dPOrder && ProcessBranch == dPEda && BatchNumber == dKBan)
            {
                return true;
            }
            // Otherwise the A form runs the query, which resets CurrentIndex to 0 and rebuilds
            // NewAddRow.
            return FindPOrderEdaKBanA(dPOrder, dPEda, dKBan);
        }
        public bool FindPOrderEdaKBanA(string dPOrder, int dPEda, int dKBan)
        {
            if (TextExtensions.isNull(dPOrder))
            {
                return false;
            }
            // The three values fill {0}, {1} and {2} in that order, so they must follow the column
            // order in the text; tName is placed into the text directly.
            return GetSQLParams("select * from " + tName + " Where PORDER={0} and PEDA={1} and KBAN={2}", dPOrder, dPEda, dKBan);
        }
        public bool FindPOrderEdaKBanBun(string dPOrder, int dPEda, int dKBan, int dBun)
        {
            if (TextExtensions.isNull(dPOrder))
            {
                return false;
            }
            // Adds Portion to the match test, so a current row with the same order, branch and
            // batch but another portion still triggers a query.
            if (POrder == dPOrder && ProcessBranch == dPEda && BatchNumber == dKBan && Portion == dBun)
            {
                return true;
            }
            return FindPOrderPEdaKBanBunA(dPOrder, dPEda, dKBan, dBun);
        }
        public bool FindPOrderPEdaKBanBunA(string dPOrder, int dPEda, int dKBan, int dBun)
        {
            if (TextExtensions.isNull(dPOrder))
            {
                return false;
            }
            return GetSQLParams("select * from " + tName + " Where PORDER={0} and PEDA={1} and KBAN={2} and BUN={3}", dPOrder, dPEda, dKBan, dBun);
        }
        public bool FindCOrderA(string dPOrder, int dPEda, int dBun, string dCode)
        {
            if (TextExtensions.isNull(dPOrder))
            {
                return false;
            }
            // The parameters arrive with dBun before dCode, but the text has CODE as {2} and BUN
            // as {3}, so they are passed as dCode then dBun to line up with the placeholders.
            return GetSQLParams("select * from " + tName + " Where PORDER={0} and PEDA={1} and CODE={2} and BUN={3}", dPOrder, dPEda, dCode, dBun);
        }
        public bool FindSOrderEdaA(string dSOrder, int dSEda)
        {
            if (TextExtensions.isNull(dSOrder))
            {
                return false;
            }
            // Looks up by SORDER and SEDA together and reloads on every call.
            return GetSQLParams("select * from " + tName + " Where SORDER={0} and SEDA={1}", dSOrder, dSEda);
        }
        public bool FindJika(string dCode, string dVendor, string dWCode)
        {
            if (TextExtensions.isNull(dCode))
            {
                return false;
            }
            // Matches the current row's Code, Vendor and WCode like FindPOrderEdaKBan; the string
            // comparison is exact, so a value differing only in case or padding still causes a
            // query.
            if (Code == dCode && Vendor == dVendor && WCode == dWCode)
            {
                return true;
            }
            return GetSQLParams("select * from " + tName + " Where CODE={0} and VENDOR={1} and WCODE={2}", dCode, dVendor, dWCode);
        }
        public bool FindSeik(string dCode, string dBumo, string dNextBumo, int dSKubu)
        {
            if (TextExtensions.isNull(dCode))
            {
                return false;
            }
            // Unlike FindJika, this lookup queries on every call; dSKubu fills the fourth
            // placeholder.
            return GetSQLParams("select * from " + tName + " Where CODE={0} and BUMO={1} and NEXTBUMO={2} and SKUBU={3}", dCode, dBumo, dNextBumo, dSKubu);
        }
    }
}
