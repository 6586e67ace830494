/*
 * Exposes fields of one DataRow as typed properties of DataRowEditor, one property per column.
 * Every property reads and writes through the state it shares with the rest of the class:
 * CurrentIndex, Table, NewAddRow, AddMode and AutoCommit. Every getter reads
 * Table.Rows[CurrentIndex] and turns a missing row, DBNull or a failed conversion into 0 or an
 * empty string. Every setter writes to NewAddRow while AddMode is on; otherwise it edits the row
 * at CurrentIndex and calls Post when AutoCommit is set. Callers therefore set CurrentIndex and
 * choose the mode before touching a property, and no accessor lets an exception escape; each one
 * reports it through errorHandler.InCatch.
 */
using System;
using System.Data.OracleClient;

namespace AlneNix
{
    public partial class DataRowEditor
    {
        //作業人数(30分単位)
        public decimal WdayNum30
        {
            // Reads WDAYNUM30 as a decimal from Table.Rows[CurrentIndex]. The getter never looks
            // at AddMode or NewAddRow. While a new row is being filled in, reading this property
            // still shows the field of the existing row at CurrentIndex, not the value just set.
            get
            {
                try
                {
                    // The bound test runs first and || short-circuits. With 5 rows, a CurrentIndex
                    // of 5 or more never touches the column and returns 0, and so does any index
                    // on an empty table. A negative index passes this test, makes the row lookup
                    // throw, and ends in the catch, which also returns 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM30"] is DBNull)
                    {
                        // A DBNull field and a missing row both give 0, so through this property a
                        // stored zero cannot be told apart from a null.
                        return 0;
                    }
                    // Convert.ToDecimal takes whatever the field holds: a decimal passes through
                    // and an int 3 becomes 3m. A string is parsed with the current culture, so
                    // "1,5" gives 15 under a culture that uses commas to group digits and 1.5
                    // under one that uses the comma as decimal separator. Anything it cannot
                    // convert throws into the catch.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM30"]);
                }
                catch (Exception e)
                {
                    // The report text joins three translated messages, tName and a fixed label
                    // naming the column, and the label is the only part that tells which property
                    // failed. The exception goes to errorHandler.InCatch with two false flags and
                    // is not rethrown.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum30", e, false, false);
                    // A failure returns the same 0 as the null case, so the caller gets no signal
                    // beyond the report made just above.
                    return 0;
                }
            }
            // The setter writes to one of two rows depending on AddMode, and only the branch that
            // edits Table can call Post.
            set
            {
                try
                {
                    // AddMode is tested on every assignment, so if the mode changes between two
                    // sets, the two values go to different rows.
                    if (AddMode)
                    {
                        // The DataRow indexer converts the value to the column's type. It throws
                        // ArgumentException if WDAYNUM30 is missing or the value cannot be stored,
                        // and the catch reports it, leaving the field as it was. This branch never
                        // calls Post, and if NewAddRow is null the assignment throws
                        // NullReferenceException, which is reported the same way.
                        NewAddRow["WDAYNUM30"] = value;
                    }
                    else
                    {
                        // Unlike the getter, the setter has no bound test here. A CurrentIndex
                        // outside the rows throws before anything is written, and the value is
                        // dropped after the report.
                        Table.Rows[CurrentIndex]["WDAYNUM30"] = value;
                        // Post is called only after the field has changed in the DataTable. If
                        // Post throws, the catch reports it, but the new value stays in the
                        // in-memory row.
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    // Read and write failures produce identical text, so the report alone does not
                    // show whether a get or a set failed.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum30", e, false, false);
                }

            }
        }

        /// <summary>
        /// Follows the WdayNum30 pattern on column WDAYNUM31, and the two columns are independent.
        /// A stored 1.25 reads back as 1.25m with no rounding, and null reads back as 0.
        /// </summary>
        public decimal WdayNum31
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM31"] is DBNull)
                    {
                        return 0;
                    }
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM31"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum31", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["WDAYNUM31"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["WDAYNUM31"] = value;
                        // Each setter posts on its own when AutoCommit is on. Setting WdayNum30
                        // and then WdayNum31 therefore calls Post twice, once after each change.
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum31", e, false, false);
                }

            }
        }

        //部課（小）
        public int SegmentCode2
        {
            // Reads SKUBU as an int, returning 0 for a null field or a missing row.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SKUBU"] is DBNull)
                    {
                        return 0;
                    }
                    // Convert.ToInt32 rounds to the nearest integer instead of truncating, and
                    // ties go to the even neighbour: a stored 2.5 gives 2, 3.5 gives 4 and 2.6
                    // gives 3. A value outside Int32 range, such as 3000000000, throws
                    // OverflowException and the getter returns 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["SKUBU"]);
                }
                catch (Exception e)
                {
                    // The label here is SKubu, spelled after the column rather than the property
                    // name SegmentCode2. Reports for this property carry that label, not the
                    // property name.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SKubu", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SKUBU"] = value;
                    }
                    else
                    {
                        // The int is handed to the DataRow as it is. If SKUBU is a decimal column
                        // the row stores 7 as 7m, and reading it back through Convert.ToInt32
                        // gives 7 again.
                        Table.Rows[CurrentIndex]["SKUBU"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SKubu", e, false, false);
                }

            }
        }

        /// <summary>
        /// Maps SDKAKU to an int with the same read and write rules as SegmentCode2; its reports
        /// carry the label SDKaku.
        /// </summary>
        public int SalesDetailConfirm
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SDKAKU"] is DBNull)
                    {
                        return 0;
                    }
                    // A field holding text that is not a whole number, for example "Y", makes
                    // Convert.ToInt32 throw FormatException. The property reports it and yields 0,
                    // the same value it gives for null.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["SDKAKU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SDKaku", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SDKAKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SDKAKU"] = value;
                        // With AutoCommit on, each property assignment posts by itself. Changing
                        // SalesDetailConfirm and then SalesConfirm on one row calls Post twice.
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SDKaku", e, false, false);
                }

            }
        }

        /// <summary>
        /// Maps SKAKU to an int; its reports use the label SKaku.
        /// </summary>
        public int SalesConfirm
        {
            get
            {
                try
                {
                    // Table.Rows.Count is read on every call. If rows are removed after
                    // CurrentIndex was set, the index can fall past the end, and the getter then
                    // returns 0 rather than a field from another row.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SKAKU"] is DBNull)
                    {
                        return 0;
                    }
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["SKAKU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SKaku", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // In add mode this assignment leaves Table untouched. Reading SalesConfirm
                        // right afterwards still returns the SKAKU of the row at CurrentIndex.
                        NewAddRow["SKAKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SKAKU"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SKaku", e, false, false);
                }

            }
        }

        /// <summary>
        /// Reads RECOVER as a decimal and writes a decimal back; null or a missing row reads as 0.
        /// </summary>
        public decimal Recover
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RECOVER"] is DBNull)
                    {
                        return 0;
                    }
                    // If the field holds a double, Convert.ToDecimal rounds it to 15 significant
                    // digits, so the double 0.1 becomes exactly 0.1m.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["RECOVER"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Recover", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["RECOVER"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["RECOVER"] = value;
                        // The Post call sits inside the try, as in every setter here. An exception
                        // it raises is therefore reported with the label Recover, even though the
                        // failure came from posting and not from the field write.
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Recover", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns the SIGNAL field as text, using "" for both a null field and a missing row.
        /// </summary>
        public string Signal
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SIGNAL"] is DBNull)
                    {
                        return "";
                    }
                    // ToString is used instead of a cast, so a non-string field still gives text:
                    // a numeric 12 returns "12".
                    return Table.Rows[CurrentIndex]["SIGNAL"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Signal", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SIGNAL"] = value;
                    }
                    else
                    {
                        // An empty string is stored as an empty string, not as DBNull. After
                        // setting "" the field is no longer null, even though the getter shows the
                        // same "" it shows for null.
                        Table.Rows[CurrentIndex]["SIGNAL"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Signal", e, false, false);
                }

            }
        }

        /// <summary>
        /// Reads KARIVOL as a decimal; 0 stands for null, a missing row and a failed conversion
        /// alike.
        /// </summary>
        public decimal KariVol
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KARIVOL"] is DBNull)
                    {
                        return 0;
                    }
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["KARIVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KariVol", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KARIVOL"] = value;
                    }
                    else
                    {
                        // Any decimal is accepted with no range check, so a negative value such as
                        // -2.5m is written to the row as it is.
                        Table.Rows[CurrentIndex]["KARIVOL"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KariVol", e, false, false);
                }

            }
        }

        /// <summary>
        /// Maps TJITU to a decimal; its reports carry the label TJitu.
        /// </summary>
        public decimal ActualQuantity
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TJITU"] is DBNull)
                    {
                        return 0;
                    }
                    // Integer fields convert without loss, so a stored 40 reads as 40m; only a
                    // value that cannot become a decimal reaches the catch.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TJITU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TJitu", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TJITU"] = value;
                    }
                    else
                    {
                        // Only TJITU changes. TJITUM, read by ActualQuantityM, is a separate
                        // column and is not updated with it.
                        Table.Rows[CurrentIndex]["TJITU"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TJitu", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns the PSUMI field as text, or "" when the field is null or the row is missing.
        /// </summary>
        public string PSumi
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PSUMI"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["PSUMI"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PSumi", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["PSUMI"] = value;
                    }
                    else
                    {
                        // Assigning a value equal to the current one still writes the field, and
                        // still calls Post when AutoCommit is on. No comparison with the old value
                        // is made.
                        Table.Rows[CurrentIndex]["PSUMI"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PSumi", e, false, false);
                }

            }
        }

        /// <summary>
        /// Maps TJITUM to a decimal under the label TJituM, with the same rules as ActualQuantity.
        /// </summary>
        public decimal ActualQuantityM
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TJITUM"] is DBNull)
                    {
                        return 0;
                    }
                    // The DBNull test before this line matters because Convert.ToDecimal throws
                    // InvalidCastException on DBNull. The test turns that case into a plain 0
                    // without a report.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TJITUM"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TJituM", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TJITUM"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TJITUM"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TJituM", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns the KMOTO field as text, with "" for null or a missing row.
        /// </summary>
        public string KMoto
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KMOTO"] is DBNull)
                    {
                        return "";
                    }
                    // Whitespace is not trimmed, so a padded value such as "A  " comes back with
                    // its trailing spaces.
                    return Table.Rows[CurrentIndex]["KMOTO"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KMoto", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KMOTO"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KMOTO"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KMoto", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns the DENGON field as text; reading it never raises an exception to the caller.
        /// </summary>
        public string Dengon
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DENGON"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["DENGON"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Dengon", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DENGON"] = value;
                    }
                    else
                    {
                        // Text is stored unchanged. If the DataColumn has a MaxLength and the
                        // string is longer, the row throws ArgumentException; the catch reports it
                        // and the old text stays in place.
                        Table.Rows[CurrentIndex]["DENGON"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Dengon", e, false, false);
                }

            }
        }

        /// <summary>
        /// Reads KEIRI as an int, with 0 for null, a missing row or a failed conversion.
        /// </summary>
        public int Keiri
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KEIRI"] is DBNull)
                    {
                        return 0;
                    }
                    // Convert.ToInt32 accepts any IConvertible, so a boolean field converts too:
                    // true gives 1 and false gives 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["KEIRI"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Keiri", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KEIRI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KEIRI"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Keiri", e, false, false);
                }

            }
        }

        /// <summary>
        /// Maps TUVOL to a decimal; its reports carry the label TUVol.
        /// </summary>
        public decimal TotalVolume
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TUVOL"] is DBNull)
                    {
                        return 0;
                    }
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TUVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TUVol", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TUVOL"] = value;
                    }
                    else
                    {
                        // Outside a pending BeginEdit, changing a field of an unchanged row
                        // through the DataRow indexer sets its RowState to Modified, before Post
                        // is reached.
                        Table.Rows[CurrentIndex]["TUVOL"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TUVol", e, false, false);
                }

            }
        }

        /// <summary>
        /// Reads KARIUVOL as a decimal under the label KariUVol. It is a separate column from
        /// KARIVOL, which KariVol reads.
        /// </summary>
        public decimal KariUVol
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KARIUVOL"] is DBNull)
                    {
                        return 0;
                    }
                    // A decimal keeps its scale through Convert.ToDecimal, so a field holding
                    // 12.500m comes back printing as 12.500, not 12.5.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["KARIUVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KariUVol", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KARIUVOL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KARIUVOL"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KariUVol", e, false, false);
                }

            }
        }

        /// <summary>
        /// Maps DID to an int, reported under the label DID.
        /// </summary>
        public int DetailId
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DID"] is DBNull)
                    {
                        return 0;
                    }
                    // An id stored as the decimal 1001m converts to 1001. A fractional 1001.5
                    // becomes 1002 and 1002.5 also becomes 1002, because ties round to the even
                    // integer.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["DID"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DID", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DID"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DID"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DID", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns the LNG field as text, or "" for null or a missing row.
        /// </summary>
        public string Lng
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LNG"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["LNG"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Lng", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // In add mode the value goes only into NewAddRow, and Table is not edited
                        // or posted from here.
                        NewAddRow["LNG"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["LNG"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Lng", e, false, false);
                }

            }
        }
        
        /// <summary>
        /// Returns the TXTVAL field as text, or "" for null or a missing row.
        /// </summary>
        public string TxtVal
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TXTVAL"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["TXTVAL"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TxtVal", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TXTVAL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TXTVAL"] = value;
                        // This Post call runs only after a successful edit of the Table row. If
                        // the write on the previous line throws, control jumps to the catch and
                        // Post is skipped.
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TxtVal", e, false, false);
                }

            }
        }
        
        /// <summary>
        /// Maps CHNG to text; its reports use the label Chng rather than the property name
        /// ChangeCode.
        /// </summary>
        public string ChangeCode
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CHNG"] is DBNull)
                    {
                        return "";
                    }
                    // The text is returned exactly as ToString gives it, with no case change or
                    // trimming.
                    return Table.Rows[CurrentIndex]["CHNG"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Chng", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["CHNG"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["CHNG"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Chng", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns BUMONAME as text. Setting it changes only this field of the Table row or of
        /// NewAddRow.
        /// </summary>
        public string BumoName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BUMONAME"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["BUMONAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BumoName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BUMONAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["BUMONAME"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BumoName", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns VENDORNAME as text, or "" for null or a missing row.
        /// </summary>
        public string VendorName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["VENDORNAME"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["VENDORNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VendorName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["VENDORNAME"] = value;
                    }
                    else
                    {
                        // The name is written as given; the setter does not look it up or compare
                        // it with anything before storing it.
                        Table.Rows[CurrentIndex]["VENDORNAME"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VendorName", e, false, false);
                }

            }
        }
        
        /// <summary>
        /// Returns TANI as text, or "" for null or a missing row.
        /// </summary>
        public string Tani
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TANI"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["TANI"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tani", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TANI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TANI"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tani", e, false, false);
                }

            }
        }

        /// <summary>
        /// Reads REISSUE as an int, with 0 for null, a missing row or a failed conversion.
        /// </summary>
        public int ReIssue
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["REISSUE"] is DBNull)
                    {
                        return 0;
                    }
                    // Text fields are parsed as integers: "3" gives 3, and " 3 " with spaces also
                    // parses. "3.0" throws FormatException and the getter yields 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["REISSUE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ReIssue", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["REISSUE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["REISSUE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ReIssue", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns GSUMI as text, or "" for null or a missing row.
        /// </summary>
        public string GSumi
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["GSUMI"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["GSUMI"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GSumi", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["GSUMI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["GSUMI"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GSumi", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns FROMPS as text; its report label fromPS matches the property name.
        /// </summary>
        public string fromPS
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FROMPS"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["FROMPS"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "fromPS", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["FROMPS"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["FROMPS"] = value;
                        // The Table branch is the only place this setter calls Post, and the
                        // arguments are the same in every property of this file.
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "fromPS", e, false, false);
                }

            }
        }

        /// <summary>
        /// Returns FROMHR as text under the label fromHR.
        /// </summary>
        public string fromHR
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["FROMHR"] is DBNull)
                    {
                        return "";
                    }
                    return Table.Rows[CurrentIndex]["FROMHR"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "fromHR", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["FROMHR"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["FROMHR"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "fromHR", e, false, false);
                }

            }
        }

        /// <summary>
        /// Maps AID to an int under the label AID.
        /// </summary>
        public int AccountId
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["AID"] is DBNull)
                    {
                        return 0;
                    }
                    // An id above Int32.MaxValue, for example 2147483648, throws OverflowException
                    // and reads as 0, the same as a null AID.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["AID"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AID", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["AID"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["AID"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AID", e, false, false);
                }

            }
        }

        /// <summary>
        /// Reads MANUHIKI as an int under the label manuHiki.
        /// </summary>
        public int manuHiki
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MANUHIKI"] is DBNull)
                    {
                        return 0;
                    }
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["MANUHIKI"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "manuHiki", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["MANUHIKI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["MANUHIKI"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "manuHiki", e, false, false);
                }

            }
        }

        /// <summary>
        /// Reads NEED as a decimal, with 0 for null, a missing row or a failed conversion.
        /// </summary>
        public decimal Need
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NEED"] is DBNull)
                    {
                        return 0;
                    }
                    // For a float field, Convert.ToDecimal keeps only 7 significant digits, so the
                    // float 1.2345678f becomes 1.234568m.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEED"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Need", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NEED"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NEED"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Need", e, false, false);
                }

            }
        }

        /// <summary>
        /// Reads PACTVOL as a decimal under the label PActVol.
        /// </summary>
        public decimal PActVol
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PACTVOL"] is DBNull)
                    {
                        return 0;
                    }
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["PACTVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PActVol", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["PACTVOL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["PACTVOL"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PActVol", e, false, false);
                }

            }
        }

        /// <summary>
        /// Exposes PICKDATE as a string; no date parsing or formatting is done in this property.
        /// </summary>
        public string PickDate
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PICKDATE"] is DBNull)
                    {
                        return "";
                    }
                    // If the field holds a DateTime, ToString formats it with the current culture
                    // and includes the time of day, so the text depends on machine settings. A
                    // string field comes back unchanged.
                    return Table.Rows[CurrentIndex]["PICKDATE"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PickDate", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["PICKDATE"] = value;
                    }
                    else
                    {
                        // When PICKDATE is a DateTime column, the DataRow converts the assigned
                        // string. Text it cannot read throws ArgumentException, which the catch
                        // reports, leaving the old value in place.
                        Table.Rows[CurrentIndex]["PICKDATE"] = value;
                        if (AutoCommit) Post(true,false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PickDate", e, false, false);
                }

            }
        }
    }
}
