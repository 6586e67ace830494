/*
 * Exposes columns of the row at CurrentIndex in Table as typed properties. Each getter reads one
 * named column and turns a DBNull cell, or an index at or past the last row, into 0 or an empty
 * string. Each setter writes the value into NewAddRow while AddMode is on. Otherwise it writes
 * into the current row and calls Post(true, false, true) straight after when AutoCommit is set.
 * All accessors share CurrentIndex, Table, AddMode, NewAddRow, AutoCommit and tName with the rest
 * of the partial class, so these must be prepared before any property is used. Exceptions are
 * handed to errorHandler.InCatch and not rethrown.
 */
using System;
using System.Windows.Forms;
using System.Globalization; //DateTimeFormatInfo Class
using System.Data.OleDb;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;

namespace AlneNix
{
    //部品マスタ
    public partial class DataRowEditor
    {
        //統計部門
        public int TypeCode
        {
            // Reads TKUBU as an int. The guard relies on || short-circuiting: once CurrentIndex
            // equals or passes Rows.Count, the column is never touched, so an empty table yields 0
            // instead of throwing. A negative CurrentIndex gets past this guard; the indexer then
            // throws and the catch below returns 0.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TKUBU"] is DBNull)
                    {
                        return 0;
                    }
                    // Convert.ToInt32 accepts any convertible cell. A decimal 2.5 becomes 2 and
                    // 3.5 becomes 4, because it rounds half to even. A string "12" becomes 12, and
                    // text such as "A1" throws FormatException, which ends in the catch.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["TKUBU"]);
                }
                catch (Exception ex)
                {
                    // The message joins three translated fragments around tName and the fixed
                    // label "TKubu". The label is display text only and plays no part in the
                    // column lookup. Returning 0 here means a caller cannot tell a failed read
                    // from a stored 0.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TKubu", ex, false, false);
                    return 0;
                }
            }
            // Writes TKUBU. In add mode the value goes only to NewAddRow and nothing is posted.
            // Table.Rows is left as it was, so the getter above keeps returning the current row's
            // old value.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TKUBU"] = value;
                    }
                    else
                    {
                        // No range check comes before this write. With CurrentIndex at or past
                        // Rows.Count the indexer throws, the catch reports it, and the value is
                        // dropped without any row changing.
                        Table.Rows[CurrentIndex]["TKUBU"] = value;
                        if (AutoCommit)
                        {
                            // Post runs once per assignment. Setting three properties one after
                            // another under AutoCommit therefore makes three Post calls, each
                            // after a single column has changed.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure from either the write or Post ends here and is swallowed, so the
                    // assignment returns normally to the caller. If Post is what threw, the row
                    // already holds the new value.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TKubu", ex, false, false);
                }
            }
        }

        //ハイレベル
        public int HLevel
        {
            // Same read pattern on HLEVEL: 0 for a missing row, a DBNull cell or any conversion
            // failure.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HLEVEL"] is DBNull)
                    {
                        return 0;
                    }
                    // A value outside the Int32 range, such as a decimal 3000000000, makes
                    // Convert.ToInt32 throw OverflowException, which the catch turns into 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["HLEVEL"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HLevel", ex, false, false);
                    return 0;
                }
            }
            // AddMode is checked again on every assignment. If it changes between two assignments,
            // the first value goes to one row and the second to another.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HLEVEL"] = value;
                    }
                    else
                    {
                        // Writing a boxed int into the column lets the DataRow apply its own type
                        // conversion. A conversion it rejects throws into the catch, and no Post
                        // happens.
                        Table.Rows[CurrentIndex]["HLEVEL"] = value;
                        if (AutoCommit)
                        {
                            // Only the non-add branch can post. In add mode AutoCommit has no
                            // effect on these setters.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HLevel", ex, false, false);
                }
            }
        }

        //ソート順
        public string SOrder
        {
            // Text read of SORDER. DBNull and an out-of-range index both give "" rather than null,
            // so callers can compare or trim the result without a null check.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SORDER"] is DBNull)
                    {
                        return "";
                    }
                    // ToString renders whatever the cell holds; a numeric cell 5 comes back as
                    // "5". No padding or trimming is applied, so sort keys compare exactly as
                    // stored.
                    return Table.Rows[CurrentIndex]["SORDER"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SOrder", ex, false, false);
                    return "";
                }
            }
            // The string is stored as given, with no length or format check before it reaches the
            // row. A limit on the column itself surfaces as an exception in the catch.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SORDER"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SORDER"] = value;
                        if (AutoCommit)
                        {
                            // Post is reached only after the assignment above has succeeded. A
                            // write that throws skips the posting entirely.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SOrder", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Maps the column SEDA to an int. The property name and the column name differ, so search
        /// for "SEDA" when tracing where this value is read or written elsewhere.
        /// </summary>
        public int SlipNumber
        {
            get
            {
                try
                {
                    // If Table has no column named SEDA, the column indexer throws
                    // ArgumentException. The catch then reports it and returns 0, the same result
                    // as an empty cell.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SEDA"] is DBNull)
                    {
                        return 0;
                    }
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["SEDA"]);
                }
                catch (Exception ex)
                {
                    // The label "SEda" differs in case from the column name; it is used only in
                    // the message text.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SEda", ex, false, false);
                    return 0;
                }
            }
            // The setter stores the int into whichever row AddMode selects. The getter reads only
            // Table.Rows, never NewAddRow.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SEDA"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SEDA"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SEda", ex, false, false);
                }
            }
        }

        //内示
        public int InternalNote
        {
            // Reads NAIJI as an int with the same fallbacks: 0 when the row index is too large,
            // the cell is DBNull, or conversion throws.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NAIJI"] is DBNull)
                    {
                        return 0;
                    }
                    // A bool cell would convert to 1 or 0 and a string cell is parsed with the
                    // current culture. Either way only the converted int is returned.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["NAIJI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Naiji", ex, false, false);
                    return 0;
                }
            }
            // If NewAddRow is null while AddMode is on, the assignment throws
            // NullReferenceException and only the catch reacts.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NAIJI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NAIJI"] = value;
                        if (AutoCommit)
                        {
                            // Posting follows the write directly, so whatever Post does sees NAIJI
                            // already changed in the current row.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Naiji", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads the column IBAN and converts it to an int. Text containing letters, or a number
        /// above Int32.MaxValue (2147483647), cannot convert; the getter then reports the error and
        /// returns 0.
        /// </summary>
        public int BankAccount
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["IBAN"] is DBNull)
                    {
                        return 0;
                    }
                    // A decimal or double cell is rounded to the nearest int rather than
                    // truncated, so 41.6 reads back as 42.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["IBAN"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IBan", ex, false, false);
                    return 0;
                }
            }
            // Only an int can be assigned here. Any wider or textual content in IBAN can be read
            // only through its fallback, not written back.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["IBAN"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["IBAN"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IBan", ex, false, false);
                }
            }
        }

        //担当者
        public string Tantou
        {
            // Reads TANTOU as text. Missing rows and DBNull cells give "", which also looks the
            // same as a stored empty string.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TANTOU"] is DBNull)
                    {
                        return "";
                    }
                    // ToString uses the cell's own type. A numeric code stored in this column
                    // comes back without leading zeros, because the number itself holds none.
                    return Table.Rows[CurrentIndex]["TANTOU"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tantou", ex, false, false);
                    return "";
                }
            }
            // Writes TANTOU into NewAddRow or the current row. An empty string is written as an
            // empty string; nothing here maps it to DBNull.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TANTOU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TANTOU"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tantou", ex, false, false);
                }
            }
        }

        //全展開フラグ
        public int Zentei
        {
            // Reads ZENTEI as an int. A conversion error, an empty cell and an index past the end
            // all give 0, so 0 does not prove the column holds 0.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ZENTEI"] is DBNull)
                    {
                        return 0;
                    }
                    // Because Convert.ToInt32 rounds, a fractional cell such as 0.5 reads as 0 and
                    // 1.5 reads as 2.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["ZENTEI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zentei", ex, false, false);
                    return 0;
                }
            }
            // Any int may be assigned. No check limits the value to a range here, so callers must
            // keep it valid themselves.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ZENTEI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["ZENTEI"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zentei", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads AKVOL as a decimal. DBNull and an out-of-range row give 0.
        /// </summary>
        public decimal AccumulatedVolume
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["AKVOL"] is DBNull)
                    {
                        return 0;
                    }
                    // Convert.ToDecimal keeps exact values from decimal or integer cells. A double
                    // cell is rounded to at most 15 significant digits, and a double beyond about
                    // 7.9e28 throws OverflowException, which returns 0.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["AKVOL"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AKVol", ex, false, false);
                    return 0;
                }
            }
            // The decimal is stored as given, with no rounding or scale change in this setter.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["AKVOL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["AKVOL"] = value;
                        if (AutoCommit)
                        {
                            // As with the other setters, posting happens per property. A caller
                            // that changes AKVOL together with another volume column posts twice
                            // under AutoCommit.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "AKVol", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads ANDATE as text rather than as a date. DBNull gives "", so callers must treat "" as
        /// having no date.
        /// </summary>
        public string ANDate
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ANDATE"] is DBNull)
                    {
                        return "";
                    }
                    // If the column holds a DateTime, ToString formats it with the current
                    // culture, so the same value can read differently on machines with different
                    // regional settings.
                    return Table.Rows[CurrentIndex]["ANDATE"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ANDate", ex, false, false);
                    return "";
                }
            }
            // The setter writes a string. When the column's type is not string, the DataRow must
            // convert the text, and a failed conversion throws into the catch below; the row then
            // stays unchanged.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ANDATE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["ANDATE"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ANDate", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads ADATE as text, with the same "" fallback for DBNull and for an index past the last
        /// row.
        /// </summary>
        public string ADate
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ADATE"] is DBNull)
                    {
                        return "";
                    }
                    // As with ANDATE, a DateTime cell is rendered in the current culture's format.
                    // Parsing this string back therefore needs the same culture.
                    return Table.Rows[CurrentIndex]["ADATE"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ADate", ex, false, false);
                    return "";
                }
            }
            // Text assigned here reaches the row without any date validation in this property.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ADATE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["ADATE"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ADate", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads RBAN as an int; 0 is returned for every failure case as well as for an empty cell.
        /// </summary>
        public int ReceiptNumber
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RBAN"] is DBNull)
                    {
                        return 0;
                    }
                    // A string cell such as " 7 " parses to 7, since leading and trailing white
                    // space is allowed, while "7a" throws and gives 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["RBAN"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RBan", ex, false, false);
                    return 0;
                }
            }
            // Writes RBAN into NewAddRow or the current row depending on AddMode at the moment of
            // the assignment.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["RBAN"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["RBAN"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RBan", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Reads the column named "JEda" as an int. The DataColumnCollection lookup ignores case
        /// unless two columns differ only in case, so this finds a column spelled JEDA.
        /// </summary>
        public int JobBranch
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["JEda"] is DBNull)
                    {
                        return 0;
                    }
                    // The same mixed-case name is used for the read and for both writes below, so
                    // all three resolve to the same column.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["JEda"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "JEda", ex, false, false);
                    return 0;
                }
            }
            // Writes "JEda". Under AutoCommit in edit mode the write is followed by Post(true,
            // false, true), as in every setter here.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["JEda"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["JEda"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "JEda", ex, false, false);
                }
            }
        }

        //次工程番枝番
        public int NextEda
        {
            // Reads NEXTEDA as an int, giving 0 for DBNull, a missing row or a failed conversion.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NEXTEDA"] is DBNull)
                    {
                        return 0;
                    }
                    // Large or fractional values follow Convert.ToInt32: 2147483648 throws and
                    // returns 0, and 2.5 becomes 2.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["NEXTEDA"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NextEda", ex, false, false);
                    return 0;
                }
            }
            // The setter does not compare the new value with the old one. Assigning the same
            // number still writes and, under AutoCommit, still posts.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NEXTEDA"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NEXTEDA"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NextEda", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads KAHI as an int. Code that treats it as a flag must allow any int, since nothing
        /// here limits the stored value.
        /// </summary>
        public int ProvisionalFlag
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KAHI"] is DBNull)
                    {
                        return 0;
                    }
                    // A DBNull cell was already turned into 0 by the guard, so only real values
                    // reach this conversion.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["KAHI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kahi", ex, false, false);
                    return 0;
                }
            }
            // Writes KAHI. Any exception, including one from Post, is reported with the label
            // "Kahi" and then swallowed.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KAHI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KAHI"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kahi", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Reads BUNRB as text. Like every string property in this class, it returns "" rather than
        /// null for a missing value.
        /// </summary>
        public string BunrB
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BUNRB"] is DBNull)
                    {
                        return "";
                    }
                    // The cell's ToString is returned as is; a stored "  " comes back with its
                    // spaces.
                    return Table.Rows[CurrentIndex]["BUNRB"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BunrB", ex, false, false);
                    return "";
                }
            }
            // The assignment goes straight to the chosen row. NewAddRow collects values only while
            // AddMode is true.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BUNRB"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["BUNRB"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BunrB", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads BUNRM as text with the usual "" fallback.
        /// </summary>
        public string BunrM
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BUNRM"] is DBNull)
                    {
                        return "";
                    }
                    // BUNRB and BUNRM are separate columns with separate properties. Setting one
                    // never changes the other.
                    return Table.Rows[CurrentIndex]["BUNRM"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BunrM", ex, false, false);
                    return "";
                }
            }
            // Writes BUNRM. The order of Post calls follows the order in which callers assign
            // properties, not any fixed column order.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BUNRM"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["BUNRM"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BunrM", ex, false, false);
                }
            }
        }


        //作業時間
        public decimal MTime
        {
            // Reads MTIME as a decimal, with 0 when the cell is DBNull or the row index is too
            // large.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MTIME"] is DBNull)
                    {
                        return 0;
                    }
                    // A string cell is parsed with the current culture, so the decimal separator
                    // it expects depends on regional settings; text that fails to parse gives 0.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["MTIME"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MTime", ex, false, false);
                    return 0;
                }
            }
            // The decimal is written as given. No check against negative values is made here.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["MTIME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["MTIME"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MTime", ex, false, false);
                }
            }
        }

        //加工賃
        public decimal MPrice
        {
            // Reads MPRICE as a decimal. A failed read and a stored 0 both return 0.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MPRICE"] is DBNull)
                    {
                        return 0;
                    }
                    // The result keeps the cell's full decimal precision; no rounding to currency
                    // units happens here.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["MPRICE"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MPrice", ex, false, false);
                    return 0;
                }
            }
            // Writes MPRICE. No other column is recalculated here.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["MPRICE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["MPRICE"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MPrice", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Maps PEDA to an int. The getter follows the same guard, conversion and fallback as the
        /// other int properties.
        /// </summary>
        public int ProcessBranch
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PEDA"] is DBNull)
                    {
                        return 0;
                    }
                    // An integer cell of type long larger than Int32.MaxValue throws
                    // OverflowException and yields 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["PEDA"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PEda", ex, false, false);
                    return 0;
                }
            }
            // The value is stored unchanged, and posting depends only on AutoCommit while AddMode
            // is false.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["PEDA"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["PEDA"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PEda", ex, false, false);
                }
            }
        }

        //摘要
        public string Description
        {
            // Reads TEKIYOU as free text; DBNull maps to "".
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEKIYOU"] is DBNull)
                    {
                        return "";
                    }
                    // The full cell text is returned. Nothing here limits its length.
                    return Table.Rows[CurrentIndex]["TEKIYOU"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tekiyou", ex, false, false);
                    return "";
                }
            }
            // Writes TEKIYOU. Text longer than the column's MaxLength, if one is set on the
            // DataColumn, throws and is reported instead of stored.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEKIYOU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEKIYOU"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tekiyou", ex, false, false);
                }
            }
        }

        //取引先コード
        public string PCode
        {
            // Reads PCODE as text, keeping leading zeros only if the column stores it as a string.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["PCODE"] is DBNull)
                    {
                        return "";
                    }
                    // The returned code is not trimmed or upper-cased, so comparisons against it
                    // must match the stored form exactly.
                    return Table.Rows[CurrentIndex]["PCODE"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PCode", ex, false, false);
                    return "";
                }
            }
            // Writes PCODE into NewAddRow or the current row. No lookup is made to confirm that
            // the code exists.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["PCODE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["PCODE"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "PCode", ex, false, false);
                }
            }
        }

        //入力日付
        public string RDate
        {
            // Reads RDATE as text. A DateTime cell would be rendered in the current culture's
            // format, as with ANDATE and ADATE.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RDATE"] is DBNull)
                    {
                        return "";
                    }
                    // An empty result means DBNull, an index past the last row, or an error
                    // already reported in the catch.
                    return Table.Rows[CurrentIndex]["RDATE"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RDate", ex, false, false);
                    return "";
                }
            }
            // A string written here is converted by the DataRow if the column type demands it;
            // unparseable text ends in the catch.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["RDATE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["RDATE"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "RDate", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads SVOL as a decimal with 0 as the fallback for every failure.
        /// </summary>
        public decimal ShippedVolume
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SVOL"] is DBNull)
                    {
                        return 0;
                    }
                    // An integer cell converts exactly, so 12 reads as 12 with no scale added.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["SVOL"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SVol", ex, false, false);
                    return 0;
                }
            }
            // Writes SVOL. SVOL is set independently of the other volume columns, so any relation
            // between them must be kept by the caller.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SVOL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SVOL"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SVol", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads the column HVOL0; the property name leaves out the trailing 0, while the column
        /// name and the error label keep it.
        /// </summary>
        public decimal HeldVolume
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HVOL0"] is DBNull)
                    {
                        return 0;
                    }
                    // As with the other decimal getters, a double cell is rounded to 15
                    // significant digits by Convert.ToDecimal.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HVOL0"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HVol0", ex, false, false);
                    return 0;
                }
            }
            // Writes HVOL0. Only this column is set; NHVOL and NHVOL0 are not touched.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HVOL0"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["HVOL0"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HVol0", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads NHVOL, a different column from NHVOL0, which is read by NetHeldVolumeBase below.
        /// </summary>
        public decimal NetHeldVolume
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NHVOL"] is DBNull)
                    {
                        return 0;
                    }
                    // DBNull never reaches this line because the guard above has already returned
                    // 0.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NHVOL"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NHVol", ex, false, false);
                    return 0;
                }
            }
            // Writes NHVOL into the row selected by AddMode and posts under AutoCommit outside add
            // mode.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NHVOL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NHVOL"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NHVol", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads NHVOL0 as a decimal; the error label "NHVol0" is what separates it from NHVOL in
        /// reported messages.
        /// </summary>
        public decimal NetHeldVolumeBase
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NHVOL0"] is DBNull)
                    {
                        return 0;
                    }
                    // Conversion failures, such as a non-numeric string, are caught and give 0.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NHVOL0"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NHVol0", ex, false, false);
                    return 0;
                }
            }
            // Writing NHVOL0 leaves NHVOL unchanged, so the two hold whatever values callers
            // assign to each.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NHVOL0"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NHVOL0"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NHVol0", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads VOL as a decimal. The property name Volume2 does not appear in the column name.
        /// </summary>
        public decimal Volume2
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["VOL"] is DBNull)
                    {
                        return 0;
                    }
                    // The value is returned as stored, with no scaling.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["VOL"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Vol", ex, false, false);
                    return 0;
                }
            }
            // Writes VOL. As everywhere in this class, a rejected write is reported and then
            // dropped.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["VOL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["VOL"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Vol", ex, false, false);
                }
            }
        }

        //加工費
        public decimal ProcessingCost
        {
            // Reads KAKOUHI as a decimal. 0 covers both a real zero cost and any failed read.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KAKOUHI"] is DBNull)
                    {
                        return 0;
                    }
                    // Decimal cells keep their exact value. A string cell like "1000" becomes
                    // 1000.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["KAKOUHI"]);
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kakouhi", ex, false, false);
                    return 0;
                }
            }
            // Writes KAKOUHI without recalculating it from MTime or MPrice; the three columns are
            // set only by their own setters.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KAKOUHI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KAKOUHI"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kakouhi", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads SLNO as text, so alphanumeric values and leading zeros survive if the column
        /// stores text.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SLNO"] is DBNull)
                    {
                        return "";
                    }
                    // A numeric SLNO cell would come back as its number's ToString, e.g. 42 as
                    // "42".
                    return Table.Rows[CurrentIndex]["SLNO"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SlNo", ex, false, false);
                    return "";
                }
            }
            // Writes SLNO. No uniqueness check is made here; duplicates reach the row unchanged.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SLNO"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SLNO"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SlNo", ex, false, false);
                }
            }
        }

        //由来
        public string Origin
        {
            // Reads YURAI as text, returning "" for DBNull and for an index past the last row.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["YURAI"] is DBNull)
                    {
                        return "";
                    }
                    // The error label below is written in upper case like the column name, unlike
                    // most labels in this file; the message text differs only in that.
                    return Table.Rows[CurrentIndex]["YURAI"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YURAI", ex, false, false);
                    return "";
                }
            }
            // Writes YURAI into NewAddRow or the current row.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["YURAI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["YURAI"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YURAI", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Reads KSUMI as text with the usual "" fallback.
        /// </summary>
        public string KSumi
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KSUMI"] is DBNull)
                    {
                        return "";
                    }
                    // The cell's text is returned unchanged; any interpretation of its contents is
                    // left to callers.
                    return Table.Rows[CurrentIndex]["KSUMI"].ToString();
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KSUMI", ex, false, false);
                    return "";
                }
            }
            // Writes KSUMI. A string such as "1" is stored as text unless the column's type makes
            // the DataRow convert it.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KSUMI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KSUMI"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KSUMI", ex, false, false);
                }
            }
        }


    }
}
