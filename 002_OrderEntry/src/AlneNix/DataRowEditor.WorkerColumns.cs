/*
 * Exposes columns of the row at CurrentIndex in the shared Table as typed properties, each built
 * from the same getter and setter shape. A getter returns 0 or an empty string when the row index
 * is at or past the end or the cell is DBNull. If anything throws, the getter reports it through
 * errorHandler.InCatch and returns that same default. A setter writes into NewAddRow while AddMode
 * is set; otherwise it writes into the current table row and then calls Post when AutoCommit is
 * set. Table, CurrentIndex, NewAddRow, AddMode, AutoCommit and tName all belong to the rest of the
 * partial class, so CurrentIndex must point at the intended row before any property here is read
 * or written.
 */
using System;
using System.Windows.Forms;
using System.Data.OracleClient;

namespace AlneNix
{
    public partial class DataRowEditor
    {
        /// <summary>
        /// Decimal view of the NEWSOUSUUIN column. The getter and setter below are the shape that
        /// every later property repeats, with only the column name, the default value and the
        /// conversion changed.
        /// </summary>
        public decimal NewSousuuIn
        {
            get
            {
                try
                {
                    // The bounds test runs first, so a CurrentIndex equal to Rows.Count returns 0
                    // without indexing, for example 3 on a three-row table. Only the upper bound
                    // is tested, so a negative index reaches the indexer, throws, and becomes 0
                    // through the catch below.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NEWSOUSUUIN"] is DBNull) return 0;
                    // Convert.ToDecimal accepts any IConvertible cell, so an integer 12 becomes
                    // 12m and a string "1.5" is parsed with the current culture. Text that does
                    // not parse throws FormatException and ends up in the catch.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWSOUSUUIN"]);
                }
                catch (Exception e)
                {
                    // The message joins three translated fragments around tName and the literal
                    // property name, so the log shows which table and which property failed. The
                    // property name is typed text and does not follow a rename of the property.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewSousuuIn", e, false, false);
                    // A failed read and a stored zero both come back as 0, so a caller that must
                    // tell them apart has to inspect the row itself.
                    return 0;
                }
            }
            // In AddMode the value goes only to NewAddRow and nothing is posted. The getter still
            // reads Table.Rows[CurrentIndex], so a value set here does not show through the
            // property until NewAddRow is placed in Table elsewhere.
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NEWSOUSUUIN"] = value;
                    else
                    {
                        // Outside AddMode there is no bounds check, so a CurrentIndex outside the
                        // table throws from the indexer and the value is dropped after logging.
                        Table.Rows[CurrentIndex]["NEWSOUSUUIN"] = value;
                        // With AutoCommit set, Post runs after this one column change, so
                        // assigning five properties in a row calls Post five times.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // Failures from both the assignment and Post land here, and the caller gets no
                    // exception. If the column rejects the value, the cell keeps its old value. If
                    // Post fails, the cell already holds the new value.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewSousuuIn", e, false, false);
                }
            }
        }
        /// <summary>
        /// Same pattern over OLDSOUSUUOUT. The getter yields 0 both for a DBNull cell and for a row
        /// index at or past the end.
        /// </summary>
        public decimal OldSousuuOut
        {
            get
            {
                try
                {
                    // Example: with Rows.Count 2, CurrentIndex 1 reads the cell, while
                    // CurrentIndex 2 stops here and returns 0 without touching the table or
                    // logging.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OLDSOUSUUOUT"] is DBNull) return 0;
                    // A double cell such as 0.1 goes through Convert.ToDecimal(double), which
                    // keeps at most 15 significant digits.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDSOUSUUOUT"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSousuuOut", e, false, false);
                    return 0;
                }
            }
            // Assigning 0 stores a numeric zero rather than DBNull. The getter reports both as 0,
            // but the stored row, and what Post receives, differ between the two.
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["OLDSOUSUUOUT"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OLDSOUSUUOUT"] = value;
                        // The AutoCommit test sits only in the non-AddMode branch, so a row being
                        // built in AddMode is never posted from a setter.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSousuuOut", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column NEWSOUSUUOUT. The Old and New properties in this file are separate
        /// columns with no code linking them, so setting one never changes the other.
        /// </summary>
        public decimal NewSousuuOut
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NEWSOUSUUOUT"] is DBNull) return 0;
                    // A cell holding boolean true converts to 1m through Convert.ToDecimal rather
                    // than failing.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWSOUSUUOUT"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewSousuuOut", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NEWSOUSUUOUT"] = value;
                    else
                    {
                        // The cell is written before Post is reached, so an exception raised
                        // inside Post still leaves the new decimal in the table row.
                        Table.Rows[CurrentIndex]["NEWSOUSUUOUT"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewSousuuOut", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column OLDATUMIPRICE, following the same read default and write path as the
        /// properties above.
        /// </summary>
        public decimal OldATumiPrice
        {
            get
            {
                try
                {
                    // Because DBNull is tested before conversion, an empty database value returns
                    // 0 with no FormatException and no log entry.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OLDATUMIPRICE"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDATUMIPRICE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldATumiPrice", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    // NewAddRow is also indexed by column name, so it must come from a table with
                    // an OLDATUMIPRICE column. Otherwise the assignment throws ArgumentException
                    // and is logged.
                    if (AddMode)
                        NewAddRow["OLDATUMIPRICE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OLDATUMIPRICE"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldATumiPrice", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column NEWATUMIPRICE, with no link in this file to OLDATUMIPRICE.
        /// </summary>
        public decimal NewATumiPrice
        {
            get
            {
                try
                {
                    // Example: a cell holding 1250 returns 1250m, and a DBNull cell returns 0m,
                    // the same result as a row index past the end.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NEWATUMIPRICE"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWATUMIPRICE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewATumiPrice", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NEWATUMIPRICE"] = value;
                    else
                    {
                        // The decimal is stored into the cell. If the column's DataType is not
                        // decimal, DataRow converts it on store and throws when it cannot, and the
                        // catch logs that.
                        Table.Rows[CurrentIndex]["NEWATUMIPRICE"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewATumiPrice", e, false, false);
                }
            }
        }

        /// <summary>
        /// Decimal column OLDHVOL.
        /// </summary>
        public decimal OldHVol
        {
            get
            {
                try
                {
                    // Only the row index is range-checked. A table without an OLDHVOL column
                    // throws ArgumentException from the indexer, and the getter returns 0 after a
                    // log entry.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OLDHVOL"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["OLDHVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldHVol", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["OLDHVOL"] = value;
                    else
                    {
                        // DataTable column-change events fire at this assignment, before Post is
                        // called, so handlers see the new value whether or not AutoCommit is set.
                        Table.Rows[CurrentIndex]["OLDHVOL"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldHVol", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column NEWHVOL.
        /// </summary>
        public decimal NewHVol
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NEWHVOL"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NEWHVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewHVol", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    // AddMode is tested first, so when AddMode and AutoCommit are both set, the
                    // value goes only to NewAddRow and Post is not called.
                    if (AddMode)
                        NewAddRow["NEWHVOL"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["NEWHVOL"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NewHVol", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column SIKAVOL.
        /// </summary>
        public decimal SikaVol
        {
            get
            {
                try
                {
                    // The short-circuit || keeps the DBNull test from indexing Rows when
                    // CurrentIndex is past the end. Swapping the operands would make that case
                    // throw and log instead of quietly returning 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SIKAVOL"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["SIKAVOL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SikaVol", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["SIKAVOL"] = value;
                    else
                    {
                        // Each setter writes exactly one column. Setting SikaVol leaves OLDHVOL,
                        // NEWHVOL and VOLUME as they are.
                        Table.Rows[CurrentIndex]["SIKAVOL"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SikaVol", e, false, false);
                }
            }
        }
        /// <summary>
        /// String view of WMAN. The getter returns "" instead of 0 for a DBNull cell or a row index
        /// past the end. The setter takes the same AddMode and AutoCommit path as the decimal
        /// properties.
        /// </summary>
        public string WMan
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WMAN"] is DBNull) return "";
                    // ToString is called on whatever object the cell holds, so a numeric cell
                    // yields its text in the current culture rather than failing.
                    return Table.Rows[CurrentIndex]["WMAN"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WMan", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    // Assigning "" stores an empty string, which is not DBNull. The getter returns
                    // "" for both, so the two states differ only in the stored row.
                    if (AddMode)
                        NewAddRow["WMAN"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["WMAN"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WMan", e, false, false);
                }
            }
        }

        #region その他
        /// <summary>
        /// Decimal column NUM. As with the others, a read past the end returns 0, so a 0 alone does
        /// not show whether a current row exists.
        /// </summary>
        public decimal Num
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NUM"] is DBNull) return 0;
                    // A cell of any integer type, such as Int32 7, comes back as 7m.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NUM"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Num", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NUM"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["NUM"] = value;
                        // Post is called once per assigned property here too, so filling a row
                        // through several setters with AutoCommit on posts it several times.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Num", e, false, false);
                }
            }
        }
        /// <summary>
        /// String view of YMD, returning "" for DBNull or for a row index past the end.
        /// </summary>
        public string YMD
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["YMD"] is DBNull) return "";
                    // The cell's text is returned with no parsing or validation. If the column
                    // holds a DateTime, ToString formats it with the current culture, so the text
                    // can vary between machines.
                    return Table.Rows[CurrentIndex]["YMD"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YMD", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["YMD"] = value;
                    else
                    {
                        // No format check happens here; any string is written unchanged and, with
                        // AutoCommit set, passed on to Post.
                        Table.Rows[CurrentIndex]["YMD"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YMD", e, false, false);
                }
            }
        }
        /// <summary>
        /// String view of STARTTIME.
        /// </summary>
        public string StartTime
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["STARTTIME"] is DBNull) return "";
                    // STARTTIME and LASTTIME are plain strings here. No code in this file compares
                    // them or derives WorkTime or any other column from them.
                    return Table.Rows[CurrentIndex]["STARTTIME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "StartTime", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["STARTTIME"] = value;
                    else
                    {
                        // Writing STARTTIME leaves LASTTIME and every time total untouched.
                        Table.Rows[CurrentIndex]["STARTTIME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "StartTime", e, false, false);
                }
            }
        }
        /// <summary>
        /// String view of LASTTIME, with the same empty-string default as STARTTIME.
        /// </summary>
        public string LastTime
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["LASTTIME"] is DBNull) return "";
                    return Table.Rows[CurrentIndex]["LASTTIME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LastTime", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["LASTTIME"] = value;
                    else
                    {
                        // The new text goes straight into the current row. Any ordering between
                        // start and last time is not enforced here.
                        Table.Rows[CurrentIndex]["LASTTIME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LastTime", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column RECESS.
        /// </summary>
        public decimal Recess
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RECESS"] is DBNull) return 0;
                    // Convert.ToDecimal keeps the cell's value without rounding when the cell is
                    // already decimal, so 0.75 reads as 0.75m.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["RECESS"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Recess", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["RECESS"] = value;
                    else
                    {
                        // Changing RECESS does not recompute WORKTIME or NOTIME; those columns
                        // change only through their own setters.
                        Table.Rows[CurrentIndex]["RECESS"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Recess", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column NOTIME.
        /// </summary>
        public decimal NoTime
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NOTIME"] is DBNull) return 0;
                    // Like every decimal getter here, an unconvertible cell is logged and read as
                    // 0. Sums built from these values count such a cell as zero.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NOTIME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NoTime", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NOTIME"] = value;
                    else
                    {
                        // The value is stored as given, with no sign or range check in this file.
                        Table.Rows[CurrentIndex]["NOTIME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NoTime", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column WORKTIME, stored rather than computed. It changes only when this setter
        /// or other code writes the column.
        /// </summary>
        public decimal WorkTime
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WORKTIME"] is DBNull) return 0;
                    // Example: a cell holding 8 returns 8m, and a row index past the end returns
                    // 0m with no log entry.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["WORKTIME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WorkTime", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["WORKTIME"] = value;
                    else
                    {
                        // With AddMode off and AutoCommit on, this write is posted right away,
                        // before any related time columns are set by later calls.
                        Table.Rows[CurrentIndex]["WORKTIME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WorkTime", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column SDTIME.
        /// </summary>
        public decimal SdTime
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SDTIME"] is DBNull) return 0;
                    // A string cell such as "2.5" parses under the current culture. In a culture
                    // whose decimal separator is a comma, that text fails and reads as 0 after
                    // logging.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["SDTIME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SdTime", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["SDTIME"] = value;
                    else
                    {
                        // The new value lands in Table before Post runs, so later reads through
                        // SdTime see it even if Post then fails.
                        Table.Rows[CurrentIndex]["SDTIME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SdTime", e, false, false);
                }
            }
        }
        /// <summary>
        /// The only int property in this file. It reads column SetTAct through Convert.ToInt32 and
        /// returns 0 by default.
        /// </summary>
        public int SetTAct
        {
            get
            {
                try
                {
                    // The column name is mixed case, unlike most here. DataTable name lookup
                    // ignores case when no two columns differ only by case, so a column named
                    // SETTACT still matches.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SetTAct"] is DBNull) return 0;
                    // Convert.ToInt32 rounds a fractional cell to the nearest integer, sending
                    // halves to the even neighbour, so 2.5 reads as 2 and 3.5 as 4. A value beyond
                    // the Int32 range throws OverflowException and reads as 0 after logging.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["SetTAct"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SetTAct", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["SetTAct"] = value;
                    else
                    {
                        // An int is assigned here. A column of another numeric DataType converts
                        // it on store, as with the decimal setters.
                        Table.Rows[CurrentIndex]["SetTAct"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SetTAct", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column SA.
        /// </summary>
        public decimal Sa
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SA"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["SA"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Sa", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["SA"] = value;
                    else
                    {
                        // Written directly into the current row, with Post following only when
                        // AutoCommit is set.
                        Table.Rows[CurrentIndex]["SA"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Sa", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column RATIO.
        /// </summary>
        public decimal Ratio
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RATIO"] is DBNull) return 0;
                    // The stored value is returned as it is. No code here computes it from other
                    // columns or clamps it to a range.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["RATIO"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Ratio", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["RATIO"] = value;
                    else
                    {
                        // Any decimal is accepted, including negative values or values above 1.
                        // Limits, if any, come from the column definition or from Post.
                        Table.Rows[CurrentIndex]["RATIO"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Ratio", e, false, false);
                }
            }
        }
        /// <summary>
        /// String view of HAN, with "" as the default for DBNull or a row index past the end.
        /// </summary>
        public string Han
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HAN"] is DBNull) return "";
                    // If the cell holds a non-string type, its default ToString text is returned.
                    return Table.Rows[CurrentIndex]["HAN"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Han", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["HAN"] = value;
                    else
                    {
                        // A null value assigned here is passed straight to the DataRow indexer,
                        // and any exception that raises is logged by the catch.
                        Table.Rows[CurrentIndex]["HAN"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Han", e, false, false);
                }
            }
        }
        /// <summary>
        /// String view of OCC.
        /// </summary>
        public string Occ
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OCC"] is DBNull) return "";
                    return Table.Rows[CurrentIndex]["OCC"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Occ", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["OCC"] = value;
                    else
                    {
                        // Same one-column write as the other string setters.
                        Table.Rows[CurrentIndex]["OCC"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Occ", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column TNOTIME, separate from NOTIME. Nothing in this file moves values between
        /// them, so any relation between the two is kept outside these properties.
        /// </summary>
        public decimal TNoTime
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TNOTIME"] is DBNull) return 0;
                    // Read failures are logged and produce 0, like NOTIME.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TNOTIME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TNoTime", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["TNOTIME"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["TNOTIME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TNoTime", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column TWORKTIME, which is independent of WORKTIME in this file.
        /// </summary>
        public decimal TWorkTime
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TWORKTIME"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TWORKTIME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TWorkTime", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["TWORKTIME"] = value;
                    else
                    {
                        // Assigning TWORKTIME leaves WORKTIME, TNOTIME and TSDTIME unchanged.
                        Table.Rows[CurrentIndex]["TWORKTIME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TWorkTime", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column TSDTIME.
        /// </summary>
        public decimal TSdTime
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TSDTIME"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TSDTIME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TSdTime", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["TSDTIME"] = value;
                    else
                    {
                        // With AutoCommit set, this write triggers its own Post call, separate
                        // from any posts made for the other T-prefixed columns.
                        Table.Rows[CurrentIndex]["TSDTIME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TSdTime", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column TSA.
        /// </summary>
        public decimal TSa
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TSA"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TSA"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TSa", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["TSA"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["TSA"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TSa", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column TRATIO. Like RATIO, it is stored and returned as is, with no computation
        /// here.
        /// </summary>
        public decimal TRatio
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TRATIO"] is DBNull) return 0;
                    // A DBNull cell reads as 0m, not as a missing value, which matters to any
                    // caller dividing by or comparing this ratio.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TRATIO"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TRatio", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["TRATIO"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["TRATIO"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TRatio", e, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the mixed-case column Tree. It is found by the same case-insensitive
        /// lookup as SetTAct.
        /// </summary>
        public string Tree
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Tree"] is DBNull) return "";
                    // The text is returned as stored, without trimming.
                    return Table.Rows[CurrentIndex]["Tree"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tree", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["Tree"] = value;
                    else
                    {
                        // The string is stored exactly as assigned, so leading or trailing spaces
                        // are kept.
                        Table.Rows[CurrentIndex]["Tree"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tree", e, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the mixed-case column Style.
        /// </summary>
        public string Style
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Style"] is DBNull) return "";
                    return Table.Rows[CurrentIndex]["Style"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Style", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["Style"] = value;
                    else
                    {
                        // Same direct write as the other string setters, followed by Post when
                        // AutoCommit is set.
                        Table.Rows[CurrentIndex]["Style"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Style", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column VOLUME. It is independent of the HVOL and SIKAVOL columns above.
        /// </summary>
        public decimal Volume
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["VOLUME"] is DBNull) return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["VOLUME"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Volume", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["VOLUME"] = value;
                    else
                    {
                        // No code here derives VOLUME from other columns or derives them from it.
                        Table.Rows[CurrentIndex]["VOLUME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Volume", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column Weight, looked up with mixed-case naming like Tree and Style.
        /// </summary>
        public decimal Weight
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Weight"] is DBNull) return 0;
                    // A Weight cell stored as a double passes through Convert.ToDecimal(double)
                    // and keeps at most 15 significant digits.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["Weight"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Weight", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["Weight"] = value;
                    else
                    {
                        // Weight is written to the current row only after the AddMode check fails.
                        Table.Rows[CurrentIndex]["Weight"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // As in every setter here, the catch swallows the exception after logging, so
                    // the caller cannot see that the write or Post failed.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Weight", e, false, false);
                }
            }
        }
        #endregion

    }
}
