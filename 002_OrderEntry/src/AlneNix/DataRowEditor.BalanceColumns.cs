/*
 * Exposes columns of the DataTable row at CurrentIndex as typed properties, one read/write
 * property per column. Each getter indexes Table.Rows[CurrentIndex] by an upper-case column name.
 * It returns 0, 0m or "" when CurrentIndex is past the last row or the cell is DBNull, and
 * otherwise converts the cell with Convert.ToDecimal, Convert.ToInt32 or ToString. Each setter
 * writes to NewAddRow while AddMode is true; otherwise it writes to Table.Rows[CurrentIndex] and,
 * if AutoCommit is true, calls Post(true, false, true) after the write. Exceptions in any accessor
 * go to errorHandler.InCatch with a message built from three translated texts, tName and a
 * per-property label, and are never rethrown; CurrentIndex, AddMode, NewAddRow and AutoCommit are
 * shared state whose values at the moment of access decide which row is read or changed.
 */
using System;
namespace AlneNix
{
    public partial class DataRowEditor
    {
        /// <summary>
        /// Decimal view of the HIMOKU43 column. The read and write pattern documented here is
        /// repeated by every property below, with only the column name, the conversion and the
        /// error label changing.
        /// </summary>
        public decimal Himoku43
        {
            // Reads only Table.Rows at CurrentIndex, never NewAddRow, so a value written to
            // NewAddRow is read back here only if that same row is Table.Rows[CurrentIndex].
            get
            {
                try
                {
                    // The range test runs first so that a CurrentIndex equal to Rows.Count, such
                    // as 5 on a five-row table, returns zero instead of indexing past the end; ||
                    // short-circuits, so the cell is not touched in that case. A negative index
                    // passes this test and reaches the indexer, whose exception lands in the catch
                    // below.
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HIMOKU43"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // Convert.ToDecimal accepts any IConvertible cell value: an int 7 becomes 7m,
                    // a string "12.5" is parsed with the current culture, and a non-numeric string
                    // throws and is handled by the catch.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["HIMOKU43"]);
                }
                catch (Exception ex)
                {
                    // The message joins three translated texts, tName and the literal label
                    // "Himoku43", so a failed read identifies both the table name and the
                    // property; the two false flags go to InCatch unchanged.
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku43", ex, false, false);
                    // Failure returns zero, the same value as an empty cell or an out-of-range
                    // index, so callers cannot tell a stored 0 from a failed read through this
                    // property.
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    // While AddMode is set the value goes only into NewAddRow and AutoCommit is
                    // not consulted, so no Post happens on this path.
                    if (this.AddMode)
                    {
                        this.NewAddRow["HIMOKU43"] = value;
                    }
                    else
                    {
                        // Unlike the getter, the setter has no Rows.Count test; an index past the
                        // last row makes this indexer throw, and the value is dropped after the
                        // catch logs it.
                        this.Table.Rows[this.CurrentIndex]["HIMOKU43"] = value;
                        if (this.AutoCommit)
                        {
                            // Post runs once per assignment, so setting five properties with
                            // AutoCommit on calls Post five times; it is called only after the
                            // cell has been written.
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Setter failures use the same message as getter failures, so the log text
                    // alone does not show whether a read or a write failed.
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku43", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for HIMOKU44, built the same way as Himoku43: range and DBNull guard,
        /// conversion, logged zero on failure.
        /// </summary>
        public decimal Himoku44
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HIMOKU44"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // A bool cell also converts: Convert.ToDecimal(true) returns 1m, so a column
                    // of an unexpected type can read as 0 or 1 instead of failing.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["HIMOKU44"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku44", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["HIMOKU44"] = value;
                    }
                    else
                    {
                        // Boxing the decimal into the cell lets DataRow convert it to the column's
                        // type; if that conversion is impossible the indexer throws, Post is
                        // skipped and the catch logs the failure.
                        this.Table.Rows[this.CurrentIndex]["HIMOKU44"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku44", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for HIMOKU45 using the shared current-row pattern.
        /// </summary>
        public decimal Himoku45
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HIMOKU45"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // A double cell is rounded to at most 15 significant digits by
                    // Convert.ToDecimal, so 1.23456789012345678 reads back as 1.23456789012346m.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["HIMOKU45"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku45", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["HIMOKU45"] = value;
                    }
                    else
                    {
                        // With AutoCommit off the write stays in the DataTable only; the row's
                        // RowState becomes Modified and nothing reaches Post from here.
                        this.Table.Rows[this.CurrentIndex]["HIMOKU45"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku45", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for HIMOKU46, same guard, conversion and error path as Himoku43.
        /// </summary>
        public decimal Himoku46
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HIMOKU46"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // A string cell is parsed with the current culture and thousands separators
                    // allowed, so "1,234.5" reads as 1234.5m under a culture using comma grouping
                    // and a dot decimal point.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["HIMOKU46"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku46", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["HIMOKU46"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["HIMOKU46"] = value;
                        if (this.AutoCommit)
                        {
                            // If Post throws, the catch below reports it under the Himoku46 label,
                            // but the cell already holds the new value because the assignment ran
                            // first.
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku46", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for HIMOKU47 following the shared pattern.
        /// </summary>
        public decimal Himoku47
        {
            get
            {
                try
                {
                    // The row is looked up again on every call, so two consecutive reads return
                    // values from different rows if CurrentIndex changes in between.
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HIMOKU47"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["HIMOKU47"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku47", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        // If NewAddRow is null while AddMode is set, this assignment throws a
                        // NullReferenceException, which the catch logs; the value is lost and no
                        // Post follows.
                        this.NewAddRow["HIMOKU47"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["HIMOKU47"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku47", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for HIMOKU48 following the shared pattern.
        /// </summary>
        public decimal Himoku48
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HIMOKU48"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // If Table has no column named HIMOKU48 the indexer throws ArgumentException,
                    // so a missing column shows up as a logged error and a zero result rather than
                    // an exception to the caller.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["HIMOKU48"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku48", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["HIMOKU48"] = value;
                    }
                    else
                    {
                        // The row is chosen by CurrentIndex at the moment of assignment, so moving
                        // CurrentIndex beforehand decides which record is changed.
                        this.Table.Rows[this.CurrentIndex]["HIMOKU48"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku48", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for HIMOKU49 following the shared pattern.
        /// </summary>
        public decimal Himoku49
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HIMOKU49"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // Convert.ToDecimal of an empty string throws FormatException, so a blank text
                    // cell returns 0m through the catch, with a logged error, rather than through
                    // the DBNull branch.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["HIMOKU49"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku49", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["HIMOKU49"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["HIMOKU49"] = value;
                        if (this.AutoCommit)
                        {
                            // Each AutoCommit write posts immediately, so setting Himoku49 and
                            // then Himoku50 produces two separate Post calls, one per property.
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku49", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for HIMOKU50 following the shared pattern.
        /// </summary>
        public decimal Himoku50
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["HIMOKU50"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["HIMOKU50"]);
                }
                catch (Exception ex)
                {
                    // Within one editor the label "Himoku50" is the only part of this message that
                    // differs from the other properties' messages, so it is what names the failing
                    // member in the log.
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku50", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["HIMOKU50"] = value;
                    }
                    else
                    {
                        // No range check precedes this write; with CurrentIndex equal to
                        // Rows.Count the indexer throws and the catch absorbs it, so the caller
                        // sees no exception.
                        this.Table.Rows[this.CurrentIndex]["HIMOKU50"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Himoku50", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for WTIME; the value is returned as a plain decimal, with no unit
        /// conversion applied here.
        /// </summary>
        public decimal WTime
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["WTIME"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // An integer cell of 90 reads as 90m and a fractional 1.5 stays 1.5m; decimal
                    // and integer cells are not rounded.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["WTIME"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WTime", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["WTIME"] = value;
                    }
                    else
                    {
                        // The value is written exactly as given, including negative numbers; this
                        // setter imposes no range on WTIME.
                        this.Table.Rows[this.CurrentIndex]["WTIME"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WTime", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for BPRICE following the shared pattern.
        /// </summary>
        public decimal BPrice
        {
            get
            {
                try
                {
                    // A DBNull price and a stored 0 both come back as 0m, so this property alone
                    // cannot show whether BPRICE was ever filled.
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["BPRICE"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["BPRICE"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BPrice", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["BPRICE"] = value;
                    }
                    else
                    {
                        // Setting BPrice to 0m stores a real zero, not DBNull, so after this write
                        // the getter's DBNull branch no longer applies to the cell.
                        this.Table.Rows[this.CurrentIndex]["BPRICE"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BPrice", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int accessor for MIHANEI; same pattern, but converted with Convert.ToInt32 and
        /// defaulting to 0.
        /// </summary>
        public int Mihanei
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["MIHANEI"] is DBNull)
                    {
                        return 0;
                    }
                    // Convert.ToInt32 rounds a decimal or double cell to the nearest integer, ties
                    // to even: 2.5 gives 2, 3.5 gives 4, 2.6 gives 3; a value beyond int range
                    // such as 3000000000 throws OverflowException and ends in the catch.
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["MIHANEI"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Mihanei", ex, false, false);
                    int result = 0;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        // The int is boxed as Int32; a MIHANEI column of another numeric type
                        // receives it through DataRow's conversion to the column type.
                        this.NewAddRow["MIHANEI"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["MIHANEI"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Mihanei", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int accessor whose column is WID and whose error label is "WID", not the property name
        /// WorkId.
        /// </summary>
        public int WorkId
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["WID"] is DBNull)
                    {
                        return 0;
                    }
                    // A string cell "12" converts to 12, but "12.0" or "" throws FormatException
                    // because Convert.ToInt32 parses strings as whole numbers only.
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["WID"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WID", ex, false, false);
                    int result = 0;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["WID"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["WID"] = value;
                        if (this.AutoCommit)
                        {
                            // Post is reached only after the WID cell has been assigned without
                            // error; a failed assignment skips it.
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WID", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int accessor for WSTATUS following the shared pattern; the number is passed through with
        /// no check against any set of allowed values.
        /// </summary>
        public int WStatus
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["WSTATUS"] is DBNull)
                    {
                        return 0;
                    }
                    // A bool cell converts through Convert.ToInt32 to 1 or 0, so true and false
                    // read as 1 and 0.
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["WSTATUS"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WStatus", ex, false, false);
                    int result = 0;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["WSTATUS"] = value;
                    }
                    else
                    {
                        // Any int, including negative ones, is stored as given.
                        this.Table.Rows[this.CurrentIndex]["WSTATUS"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WStatus", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String accessor for WRESULT; a missing row, a DBNull cell and a failure all yield the
        /// empty string.
        /// </summary>
        public string WResult
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["WRESULT"] is DBNull)
                    {
                        return "";
                    }
                    // ToString returns the cell's text form, so a numeric cell 42 reads as "42"
                    // and a DateTime cell is formatted with the current culture.
                    return this.Table.Rows[this.CurrentIndex]["WRESULT"].ToString();
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WResult", ex, false, false);
                    string result = "";
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        // Strings are stored as given with no trimming or length check here; an
                        // over-long value fails only if the column enforces MaxLength, which
                        // throws into the catch.
                        this.NewAddRow["WRESULT"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["WRESULT"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "WResult", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int accessor over NYUKINJYOGAI; its error label is "NyukinJyogai" rather than the
        /// property name.
        /// </summary>
        public int PaymentExclusion
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["NYUKINJYOGAI"] is DBNull)
                    {
                        return 0;
                    }
                    // A stored 0 and a DBNull cell both return 0 here.
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["NYUKINJYOGAI"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "NyukinJyogai", ex, false, false);
                    int result = 0;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["NYUKINJYOGAI"] = value;
                    }
                    else
                    {
                        // With AutoCommit set, Post runs even when the new value equals the old
                        // one, because no comparison precedes the assignment.
                        this.Table.Rows[this.CurrentIndex]["NYUKINJYOGAI"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "NyukinJyogai", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int accessor over PBUN, logged under the label "PBun"; both the column name and the
        /// label differ from the property name PartIndex.
        /// </summary>
        public int PartIndex
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["PBUN"] is DBNull)
                    {
                        return 0;
                    }
                    // A long cell above int.MaxValue, for example 2147483648, makes
                    // Convert.ToInt32 throw OverflowException, so the property returns 0 after
                    // logging.
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["PBUN"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "PBun", ex, false, false);
                    int result = 0;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["PBUN"] = value;
                    }
                    else
                    {
                        // The write goes to the live row, so any ColumnChanging or RowChanging
                        // handlers attached to Table run during this line, before Post.
                        this.Table.Rows[this.CurrentIndex]["PBUN"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "PBun", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String accessor for SMONTH; the text is returned as stored, with no parsing or
        /// validation.
        /// </summary>
        public string SMonth
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["SMONTH"] is DBNull)
                    {
                        return "";
                    }
                    // A numeric cell 7 reads as "7"; no padding or formatting is added here.
                    return this.Table.Rows[this.CurrentIndex]["SMONTH"].ToString();
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SMonth", ex, false, false);
                    string result = "";
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        // In AddMode the string goes into NewAddRow unchanged; an empty string is
                        // stored as "", not as DBNull.
                        this.NewAddRow["SMONTH"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["SMONTH"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "SMonth", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor over NYUKIN, logged under the label "NyuKin".
        /// </summary>
        public decimal PaymentAmount
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["NYUKIN"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // Negative amounts pass through unchanged: a cell of -500 reads as -500m.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["NYUKIN"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "NyuKin", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["NYUKIN"] = value;
                    }
                    else
                    {
                        // If Table holds no rows, Rows[CurrentIndex] throws for any index, so
                        // setting PaymentAmount outside AddMode on an empty table only logs an
                        // error.
                        this.Table.Rows[this.CurrentIndex]["NYUKIN"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "NyuKin", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for TOGETUZAN following the shared pattern; it is read and written on
        /// its own, with no link to Balance or the other amount properties.
        /// </summary>
        public decimal TogetuZan
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["TOGETUZAN"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // A decimal cell passes through with its scale kept, so 100.50m reads back as
                    // 100.50m, not 100.5m.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["TOGETUZAN"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TogetuZan", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["TOGETUZAN"] = value;
                    }
                    else
                    {
                        // No value is computed from other columns; whatever the caller supplies is
                        // stored.
                        this.Table.Rows[this.CurrentIndex]["TOGETUZAN"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TogetuZan", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int accessor for KENSUU following the shared pattern.
        /// </summary>
        public int Kensuu
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["KENSUU"] is DBNull)
                    {
                        return 0;
                    }
                    // A decimal cell 4.5 reads as 4, because Convert.ToInt32 rounds ties to the
                    // even neighbour.
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["KENSUU"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Kensuu", ex, false, false);
                    int result = 0;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["KENSUU"] = value;
                    }
                    else
                    {
                        // A DataRow or Post exception is absorbed by the catch, so a caller that
                        // updates Kensuu in a loop keeps going even after a write fails.
                        this.Table.Rows[this.CurrentIndex]["KENSUU"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Kensuu", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String accessor for CUSTNAME following the same pattern as WResult.
        /// </summary>
        public string CustName
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["CUSTNAME"] is DBNull)
                    {
                        return "";
                    }
                    // Leading and trailing spaces in the stored value are returned as they are,
                    // since ToString does no trimming.
                    return this.Table.Rows[this.CurrentIndex]["CUSTNAME"].ToString();
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "CustName", ex, false, false);
                    string result = "";
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["CUSTNAME"] = value;
                    }
                    else
                    {
                        // Assigning "" stores an empty string, which the getter returns as "" just
                        // as it does for DBNull, so the two states look alike when read back.
                        this.Table.Rows[this.CurrentIndex]["CUSTNAME"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "CustName", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for BUY following the shared pattern.
        /// </summary>
        public decimal Buy
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["BUY"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // A float cell is converted with at most 7 significant digits, so a
                    // single-precision 0.1f reads as 0.1m.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["BUY"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Buy", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["BUY"] = value;
                    }
                    else
                    {
                        // The value is stored before AutoCommit is checked, so even with
                        // AutoCommit off the DataTable already holds it.
                        this.Table.Rows[this.CurrentIndex]["BUY"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Buy", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor over BUYGAKU, logged under the label "BuyGaku".
        /// </summary>
        public decimal PurchaseAmount
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["BUYGAKU"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["BUYGAKU"]);
                }
                catch (Exception ex)
                {
                    // This catch handles conversion errors and missing columns alike; both end
                    // with the same message and a 0m result.
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BuyGaku", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["BUYGAKU"] = value;
                    }
                    else
                    {
                        // Nothing here checks PurchaseAmount against Buy, BuyTax or any other
                        // column; each property writes only its own cell.
                        this.Table.Rows[this.CurrentIndex]["BUYGAKU"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BuyGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for BUYTAX following the shared pattern.
        /// </summary>
        public decimal BuyTax
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["BUYTAX"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // The tax is read as stored; no rounding or rate is applied in this getter.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["BUYTAX"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BuyTax", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["BUYTAX"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["BUYTAX"] = value;
                        if (this.AutoCommit)
                        {
                            // Post receives the same three flags as every other setter here,
                            // whichever column changed.
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BuyTax", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for TIMEGAKU following the shared pattern.
        /// </summary>
        public decimal TimeGaku
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["TIMEGAKU"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // A numeric string cell with spaces, such as " 250 ", still parses to 250m
                    // because the number style Convert.ToDecimal uses allows leading and trailing
                    // white space.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["TIMEGAKU"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TimeGaku", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["TIMEGAKU"] = value;
                    }
                    else
                    {
                        // Writes target Table.Rows, not a DataView, so sorting or filtering a view
                        // does not change which row CurrentIndex names here.
                        this.Table.Rows[this.CurrentIndex]["TIMEGAKU"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "TimeGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for CONS following the shared pattern.
        /// </summary>
        public decimal Cons
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["CONS"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // A row in the Deleted state makes the indexer throw
                    // DeletedRowInaccessibleException, so reading Cons on a deleted current row
                    // logs an error and returns 0m.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["CONS"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Cons", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["CONS"] = value;
                    }
                    else
                    {
                        // Writing to a deleted row throws the same way and is logged; this setter
                        // does not undo the deletion.
                        this.Table.Rows[this.CurrentIndex]["CONS"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Cons", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for CONSGAKU following the shared pattern.
        /// </summary>
        public decimal ConsGaku
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["CONSGAKU"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // Converting an Int64 cell is exact, so 9000000000 reads as 9000000000m with
                    // no overflow.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["CONSGAKU"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ConsGaku", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["CONSGAKU"] = value;
                    }
                    else
                    {
                        // A column with ReadOnly set makes this assignment throw
                        // ReadOnlyException, which the catch logs, and the cell keeps its old
                        // value.
                        this.Table.Rows[this.CurrentIndex]["CONSGAKU"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ConsGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor for CONSTAX following the shared pattern.
        /// </summary>
        public decimal ConsTax
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["CONSTAX"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // The name indexer returns the row's default version, which is the proposed
                    // value during BeginEdit and the current value otherwise; the Original version
                    // is never read here.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["CONSTAX"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ConsTax", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["CONSTAX"] = value;
                    }
                    else
                    {
                        // If a ColumnChanging handler rejects the value by throwing, the cell
                        // keeps its old value, Post is skipped and the catch logs the error.
                        this.Table.Rows[this.CurrentIndex]["CONSTAX"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "ConsTax", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal accessor over ZAN, logged under the label "Zan"; it stores whatever is assigned
        /// and does not compute a balance from other columns.
        /// </summary>
        public decimal Balance
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["ZAN"] is DBNull)
                    {
                        return decimal.Zero;
                    }
                    // A negative balance such as -1200 comes back as -1200m; only DBNull, an
                    // out-of-range index and failures become 0m.
                    return Convert.ToDecimal(this.Table.Rows[this.CurrentIndex]["ZAN"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Zan", ex, false, false);
                    decimal result = decimal.Zero;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        // In AddMode only the ZAN cell of NewAddRow is set, and the current row's
                        // ZAN stays untouched.
                        this.NewAddRow["ZAN"] = value;
                    }
                    else
                    {
                        this.Table.Rows[this.CurrentIndex]["ZAN"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "Zan", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int accessor over BID, logged under the label "BID".
        /// </summary>
        public int BuyerId
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["BID"] is DBNull)
                    {
                        return 0;
                    }
                    // A Guid or other non-convertible cell makes Convert.ToInt32 throw
                    // InvalidCastException, so the result is 0, the same as for an empty cell.
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["BID"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BID", ex, false, false);
                    int result = 0;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["BID"] = value;
                    }
                    else
                    {
                        // With AutoCommit on, changing BID posts immediately, before any following
                        // assignment changes another column of the same row.
                        this.Table.Rows[this.CurrentIndex]["BID"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "BID", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Int accessor for the MID column, built like BuyerId; the property name and its error
        /// label are both "MID".
        /// </summary>
        public int MID
        {
            get
            {
                try
                {
                    if (this.CurrentIndex >= this.Table.Rows.Count || this.Table.Rows[this.CurrentIndex]["MID"] is DBNull)
                    {
                        return 0;
                    }
                    // A DBNull MID and a stored zero both return 0, so a zero result cannot tell
                    // an unset value from a stored one.
                    return Convert.ToInt32(this.Table.Rows[this.CurrentIndex]["MID"]);
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "MID", ex, false, false);
                    int result = 0;
                    return result;
                }
            }
            set
            {
                try
                {
                    if (this.AddMode)
                    {
                        this.NewAddRow["MID"] = value;
                    }
                    else
                    {
                        // As with every setter here, a failure never reaches the caller: it is
                        // reported only through errorHandler.
                        this.Table.Rows[this.CurrentIndex]["MID"] = value;
                        if (this.AutoCommit)
                        {
                            this.Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) + "MID", ex, false, false);
                }
            }
        }
    }
}
