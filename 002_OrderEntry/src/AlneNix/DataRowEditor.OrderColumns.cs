/*
 * Gives typed read and write access to one column per property on the editor's current row,
 * through the shared Table, CurrentIndex, AddMode, NewAddRow and AutoCommit members. Every getter
 * reads Table.Rows[CurrentIndex] and returns 0 or an empty string when the index is past the last
 * row or the cell is DBNull. Otherwise it converts the cell with System.Convert. Every setter
 * writes NewAddRow while AddMode is true; otherwise it writes the row at CurrentIndex and, when
 * AutoCommit is set, calls Post(true, false, true) straight away. Each accessor catches every
 * exception and reports it to errorHandler.InCatch with tName and a property label.
 */
namespace AlneNix
{
    public partial class DataRowEditor
    {
        /// <summary>新規で挿入された行のPICKVOLまたはアクティブ行のPICKVOLを取得/設定します。</summary>
        public decimal PickVol
        {
            // Reads the active row only. Even while AddMode is true it never looks at NewAddRow,
            // so a value just assigned through the setter in add mode is not what this returns.
            get
            {
                try
                {
                    // The || short-circuits, so the DBNull test runs only when CurrentIndex is
                    // below Rows.Count. With 3 rows and CurrentIndex 3, the result is 0 and no row
                    // is touched. A negative CurrentIndex passes this check and fails on the row
                    // lookup, which lands in the catch below. A stored 0 and an empty cell both
                    // read as 0, so callers cannot tell them apart here.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PICKVOL"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["PICKVOL"]);
                }
                catch (System.Exception e)
                {
                    // The report text is three translated messages around tName, followed by the
                    // literal label "PickVol", which is what names this property in the report. A
                    // cell that Convert.ToDecimal cannot turn into a number, such as non-numeric
                    // text, also ends up here.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "PickVol", e, false, false);
                    // The failure is swallowed after reporting, and the caller gets the same 0
                    // that an empty cell yields.
                    return 0;
                }
            }

            // Unlike the getter, the setter has no range check of its own. Outside add mode, an
            // out-of-range CurrentIndex throws from the row lookup, the catch reports it, and the
            // value is dropped.
            set
            {
                try
                {
                    // In add mode the value goes only into the pending NewAddRow and nothing is
                    // posted from here. NewAddRow must already exist before any setter runs in
                    // this mode, or the assignment throws and is reported.
                    if (AddMode)
                        NewAddRow["PICKVOL"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["PICKVOL"] = value;
                        // The cell is changed first and Post runs after it, so with AutoCommit on,
                        // each property assignment triggers its own Post: setting five properties
                        // one after another means five Post calls. With AutoCommit off, the change
                        // stays in the DataTable until something else posts it.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    // This catch covers both the cell assignment and Post. If Post is the step
                    // that threw, the cell already holds the new value even though the caller sees
                    // nothing beyond what InCatch does.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "PickVol", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCCODEまたはアクティブ行のCCODEを取得/設定します。</summary>
        public string CCode
        {
            get
            {
                try
                {
                    // For text columns the fallback is an empty string, so a DBNull cell and a
                    // stored empty string read the same. Convert.ToString turns whatever type the
                    // column holds into text; for example, a numeric 120 becomes "120".
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CCODE"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["CCODE"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CCode", which matches the property name.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CCode", e, false, false);
                    // Returns the same empty string as the DBNull case, so the caller cannot tell
                    // a failed read from an empty cell.
                    return "";
                }
            }

            set
            {
                try
                {
                    // Same routing as the other setters: the pending row while AddMode holds, the
                    // active row otherwise.
                    if (AddMode)
                        NewAddRow["CCODE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CCODE"] = value;
                        // Posting happens only on this non-add path; with AutoCommit on, this
                        // single assignment triggers a Post.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CCode", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のRSTATUSまたはアクティブ行のRSTATUSを取得/設定します。</summary>
        public int RStatus
        {
            get
            {
                try
                {
                    // Convert.ToInt32 rounds a fractional cell to the nearest integer, with ties
                    // going to the even neighbour: 2.5 reads as 2 and 3.5 reads as 4. A value
                    // outside the Int32 range throws OverflowException, which the catch turns into
                    // 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RSTATUS"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["RSTATUS"]);
                }
                catch (System.Exception e)
                {
                    // Overflow, unconvertible text and a negative CurrentIndex all arrive here and
                    // are reported under "RStatus".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "RStatus", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    // The int is boxed into the cell as given; any conversion to the column's own
                    // type is done by the DataRow, and a failed conversion is caught below.
                    if (AddMode)
                        NewAddRow["RSTATUS"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["RSTATUS"] = value;
                        // With AutoCommit on, changing this value on an existing row posts
                        // immediately after the cell is set.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "RStatus", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のSLEVELまたはアクティブ行のSLEVELを取得/設定します。</summary>
        public int SLevel
        {
            get
            {
                try
                {
                    // Reading with CurrentIndex equal to Rows.Count, for example right after the
                    // last row is removed, gives 0 instead of an error.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SLEVEL"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["SLEVEL"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "SLevel"; the getter then returns 0.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "SLevel", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    // The pending row receives the value without a Post, so an add-mode edit is
                    // kept only as long as NewAddRow is.
                    if (AddMode)
                        NewAddRow["SLEVEL"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["SLEVEL"] = value;
                        // Posted only when AutoCommit is true; otherwise the edited row waits in
                        // Table.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "SLevel", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCDATEまたはアクティブ行のCDATEを取得/設定します。</summary>
        public string CDate
        {
            get
            {
                try
                {
                    // The date comes back as text from Convert.ToString. If the column held a
                    // DateTime, that text would follow the current culture's format, so callers
                    // comparing strings depend on it.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CDATE"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["CDATE"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CDate".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CDate", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    // The string is stored as passed; no parsing or format check happens here.
                    if (AddMode)
                        NewAddRow["CDATE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CDATE"] = value;
                        // Each assignment to this property with AutoCommit on causes one Post.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CDate", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のNDATEまたはアクティブ行のNDATEを取得/設定します。</summary>
        public string NDate
        {
            get
            {
                try
                {
                    // Same bounds and DBNull handling as the other text columns; either case
                    // yields an empty string.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NDATE"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["NDATE"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "NDate"; the getter then returns an empty string.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "NDate", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NDATE"] = value;
                    else
                    {
                        // Writes the active row directly; if CurrentIndex is out of range, the
                        // exception is caught and reported below.
                        Table.Rows[CurrentIndex]["NDATE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "NDate", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のHDATEまたはアクティブ行のHDATEを取得/設定します。</summary>
        public string HDate
        {
            get
            {
                try
                {
                    // An index past the end or a DBNull cell both return an empty string.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HDATE"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["HDATE"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "HDate".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "HDate", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["HDATE"] = value;
                    else
                    {
                        // With AutoCommit on, this write is followed immediately by Post on the
                        // same call.
                        Table.Rows[CurrentIndex]["HDATE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "HDate", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のHTIMEまたはアクティブ行のHTIMEを取得/設定します。</summary>
        public string HTime
        {
            get
            {
                try
                {
                    // The column name here is "HTime" in mixed case, while the other properties
                    // use upper case. DataRow's string lookup falls back to a case-insensitive
                    // match when there is no exact one, so this reaches a column named HTIME.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HTime"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["HTime"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "HTime".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "HTime", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    // The setter uses the same mixed-case name as the getter, so reads and writes
                    // resolve to the same column.
                    if (AddMode)
                        NewAddRow["HTime"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HTime"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "HTime", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のWVOLまたはアクティブ行のWVOLを取得/設定します。</summary>
        public decimal WeightVolume
        {
            get
            {
                try
                {
                    // Decimal columns read 0 for an empty cell or an index past the end; an
                    // integer cell such as 1500 converts to 1500m.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WVOL"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["WVOL"]);
                }
                catch (System.Exception e)
                {
                    // The label here is "WVol", not the property name, so reports for this
                    // property appear under that text.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "WVol", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    // Add mode stores the decimal in NewAddRow with no Post.
                    if (AddMode)
                        NewAddRow["WVOL"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["WVOL"] = value;
                        // Posting follows the write only outside add mode and only when AutoCommit
                        // is set.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "WVol", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のKVOLまたはアクティブ行のKVOLを取得/設定します。</summary>
        public decimal KeyVolume
        {
            get
            {
                try
                {
                    // Same read rules as the other decimal columns: 0 for out of range or DBNull,
                    // otherwise Convert.ToDecimal.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KVOL"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["KVOL"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "KVol" rather than the property name.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "KVol", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["KVOL"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["KVOL"] = value;
                        // With AutoCommit on, this assignment posts right away.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "KVol", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のKVOL0またはアクティブ行のKVOL0を取得/設定します。</summary>
        public decimal KeyVolumeOriginal
        {
            get
            {
                try
                {
                    // Reads the KVOL0 column, which is separate from the KVOL column read by
                    // KeyVolume; the two values are never synchronised in this code.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KVOL0"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["KVOL0"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "KVol0".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "KVol0", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["KVOL0"] = value;
                    else
                    {
                        // Writing here leaves the KVOL cell untouched; only KVOL0 changes.
                        Table.Rows[CurrentIndex]["KVOL0"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "KVol0", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCVOLまたはアクティブ行のCVOLを取得/設定します。</summary>
        public decimal CaseVolume
        {
            get
            {
                try
                {
                    // Non-numeric content in the cell makes Convert.ToDecimal throw, which the
                    // catch reports before returning 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CVOL"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["CVOL"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CVol" rather than the property name.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CVol", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CVOL"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CVOL"] = value;
                        // Each assignment with AutoCommit on causes one Post call.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CVol", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のURIAGEGAKUまたはアクティブ行のURIAGEGAKUを取得/設定します。</summary>
        public decimal UriageGaku
        {
            get
            {
                try
                {
                    // Returns 0 both for an empty cell and for a failed read, so a zero here does
                    // not prove a stored zero.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["URIAGEGAKU"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["URIAGEGAKU"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "UriageGaku".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "UriageGaku", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["URIAGEGAKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["URIAGEGAKU"] = value;
                        // Outside add mode the amount is written to the active row, then posted
                        // when AutoCommit is set.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "UriageGaku", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のNOUBAまたはアクティブ行のNOUBAを取得/設定します。</summary>
        public string Nouba
        {
            get
            {
                try
                {
                    // Text column: an empty string stands for out of range, DBNull, or a stored
                    // empty value alike.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NOUBA"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["NOUBA"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "Nouba".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "Nouba", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NOUBA"] = value;
                    else
                    {
                        // The active row is modified in place; add mode bypasses this branch
                        // entirely.
                        Table.Rows[CurrentIndex]["NOUBA"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "Nouba", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のJDATEまたはアクティブ行のJDATEを取得/設定します。</summary>
        public string JDate
        {
            get
            {
                try
                {
                    // The date is returned as stored text, converted with Convert.ToString when
                    // the cell is not already a string.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["JDATE"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["JDATE"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "JDate".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "JDate", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["JDATE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["JDATE"] = value;
                        // With AutoCommit on, posting follows immediately.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "JDate", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のEIGYOUまたはアクティブ行のEIGYOUを取得/設定します。</summary>
        public string SalesOffice
        {
            get
            {
                try
                {
                    // Reads the EIGYOU column, with the usual empty-string fallback.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["EIGYOU"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["EIGYOU"]);
                }
                catch (System.Exception e)
                {
                    // The label here is "Eigyou", which differs from the property name.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "Eigyou", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["EIGYOU"] = value;
                    else
                    {
                        // Writes the EIGYOU cell of the active row.
                        Table.Rows[CurrentIndex]["EIGYOU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "Eigyou", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のDISCOUNTまたはアクティブ行のDISCOUNTを取得/設定します。</summary>
        public decimal Discount
        {
            get
            {
                try
                {
                    // A decimal cell is returned as stored; an empty cell gives 0, which is
                    // indistinguishable from no discount.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DISCOUNT"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["DISCOUNT"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "Discount".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "Discount", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["DISCOUNT"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["DISCOUNT"] = value;
                        // One Post per assignment when AutoCommit is on.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "Discount", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のERESULTまたはアクティブ行のERESULTを取得/設定します。</summary>
        public string EResult
        {
            get
            {
                try
                {
                    // Text column with the usual empty-string fallback.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ERESULT"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["ERESULT"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "EResult".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "EResult", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["ERESULT"] = value;
                    else
                    {
                        // The active row's ERESULT cell changes before any Post runs.
                        Table.Rows[CurrentIndex]["ERESULT"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "EResult", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のZIDまたはアクティブ行のZIDを取得/設定します。</summary>
        public int ZoneId
        {
            get
            {
                try
                {
                    // Integer column read through Convert.ToInt32; an empty cell gives 0, so a
                    // real id of 0 cannot be told apart from a missing one.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ZID"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["ZID"]);
                }
                catch (System.Exception e)
                {
                    // The label here is "ZID", not the property name.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "ZID", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["ZID"] = value;
                    else
                    {
                        // Writes the ZID cell of the active row.
                        Table.Rows[CurrentIndex]["ZID"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "ZID", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のREIDまたはアクティブ行のREIDを取得/設定します。</summary>
        public int REID
        {
            get
            {
                try
                {
                    // Out of range or DBNull gives 0; other cells go through Convert.ToInt32, with
                    // the same rounding and overflow behaviour as RStatus.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["REID"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["REID"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "REID".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "REID", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["REID"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["REID"] = value;
                        // With AutoCommit on, posting follows this write.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "REID", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のRAIDまたはアクティブ行のRAIDを取得/設定します。</summary>
        public int RAID
        {
            get
            {
                try
                {
                    // Same integer read rules as REID.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RAID"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["RAID"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "RAID".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "RAID", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["RAID"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["RAID"] = value;
                        // One Post per assignment when AutoCommit is on.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "RAID", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のSIDまたはアクティブ行のSIDを取得/設定します。</summary>
        public int StoreId
        {
            get
            {
                try
                {
                    // Reads the SID column; an empty cell gives 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SID"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["SID"]);
                }
                catch (System.Exception e)
                {
                    // The label here is "SID", not the property name.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "SID", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["SID"] = value;
                    else
                    {
                        // Writes the SID cell of the active row.
                        Table.Rows[CurrentIndex]["SID"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "SID", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCRATESまたはアクティブ行のCRATESを取得/設定します。</summary>
        public decimal CRateS
        {
            get
            {
                try
                {
                    // Decimal read with 0 as the fallback for out of range or DBNull.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CRATES"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["CRATES"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CRateS".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CRateS", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CRATES"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CRATES"] = value;
                        // With AutoCommit on, this write is posted right away.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CRateS", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCRATEFまたはアクティブ行のCRATEFを取得/設定します。</summary>
        public decimal CRateF
        {
            get
            {
                try
                {
                    // Reads the CRATEF column; CRateS and CRateF are independent cells.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CRATEF"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToDecimal(Table.Rows[CurrentIndex]["CRATEF"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CRateF".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CRateF", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CRATEF"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CRATEF"] = value;
                        // One Post per assignment when AutoCommit is on.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CRateF", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCOPEまたはアクティブ行のCOPEを取得/設定します。</summary>
        public string OperatorCode
        {
            get
            {
                try
                {
                    // Reads the COPE column, with the usual empty-string fallback.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["COPE"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["COPE"]);
                }
                catch (System.Exception e)
                {
                    // The label here is "COpe", which differs from the property name.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "COpe", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["COPE"] = value;
                    else
                    {
                        // Writes the COPE cell of the active row.
                        Table.Rows[CurrentIndex]["COPE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "COpe", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCPOINTTまたはアクティブ行のCPOINTTを取得/設定します。</summary>
        public int CPointT
        {
            get
            {
                try
                {
                    // Integer read; a fractional cell is rounded by Convert.ToInt32, so 7.5 reads
                    // as 8.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CPOINTT"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["CPOINTT"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CPointT".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CPointT", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CPOINTT"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CPOINTT"] = value;
                        // With AutoCommit on, posting follows this write.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CPointT", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCPOINTGまたはアクティブ行のCPOINTGを取得/設定します。</summary>
        public int CPointG
        {
            get
            {
                try
                {
                    // Same integer read rules as CPointT, applied to the CPOINTG column.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CPOINTG"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["CPOINTG"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CPointG".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CPointG", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CPOINTG"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CPOINTG"] = value;
                        // One Post per assignment when AutoCommit is on.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CPointG", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のNEWCODEまたはアクティブ行のNEWCODEを取得/設定します。</summary>
        public string NewCode
        {
            get
            {
                try
                {
                    // Text column with the usual empty-string fallback.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NEWCODE"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["NEWCODE"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "NewCode".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "NewCode", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NEWCODE"] = value;
                    else
                    {
                        // Writes the NEWCODE cell of the active row.
                        Table.Rows[CurrentIndex]["NEWCODE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "NewCode", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のFIXEDまたはアクティブ行のFIXEDを取得/設定します。</summary>
        public int Fixed
        {
            get
            {
                try
                {
                    // Read as an int; an empty cell gives 0, the same as a stored 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FIXED"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["FIXED"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "Fixed".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "Fixed", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["FIXED"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["FIXED"] = value;
                        // With AutoCommit on, this write is posted right away.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "Fixed", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCALENAMEまたはアクティブ行のCALENAMEを取得/設定します。</summary>
        public string CaleName
        {
            get
            {
                try
                {
                    // Text column with the usual empty-string fallback.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CALENAME"] is System.DBNull)
                        return "";
                    else
                        return System.Convert.ToString(Table.Rows[CurrentIndex]["CALENAME"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CaleName".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CaleName", e, false, false);
                    return "";
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CALENAME"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CALENAME"] = value;
                        // One Post per assignment when AutoCommit is on.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CaleName", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCALENOまたはアクティブ行のCALENOを取得/設定します。</summary>
        public int CaleNo
        {
            get
            {
                try
                {
                    // Integer read with 0 for out of range or DBNull.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CALENO"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["CALENO"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CaleNo".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CaleNo", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CALENO"] = value;
                    else
                    {
                        // Writes the CALENO cell of the active row.
                        Table.Rows[CurrentIndex]["CALENO"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CaleNo", e, false, false);
                }
            }
        }

        /// <summary>新規で挿入された行のCALESまたはアクティブ行のCALESを取得/設定します。</summary>
        public int CaleS
        {
            get
            {
                try
                {
                    // Integer read; a value beyond the Int32 range throws, and the catch turns it
                    // into 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CALES"] is System.DBNull)
                        return 0;
                    else
                        return System.Convert.ToInt32(Table.Rows[CurrentIndex]["CALES"]);
                }
                catch (System.Exception e)
                {
                    // Reported under the label "CaleS".
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CaleS", e, false, false);
                    return 0;
                }
            }

            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CALES"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CALES"] = value;
                        // With AutoCommit on, posting follows this write.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (System.Exception e)
                {
                    // Exceptions from the write or from Post are reported here, and the setter
                    // returns without rethrowing them.
                    errorHandler.InCatch(AlneNix.MessageTranslator.TransMsg(34619) + AlneNix.MessageTranslator.TransMsg(34620) + tName + AlneNix.MessageTranslator.TransMsg(34621) + "CaleS", e, false, false);
                }
            }
        }
    }
}
