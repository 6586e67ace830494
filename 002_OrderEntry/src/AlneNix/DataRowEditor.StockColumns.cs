/*
 * Gives the DataRowEditor typed properties over one DataTable row, and each property is bound to
 * one fixed column. Every getter reads Table.Rows[CurrentIndex]. It turns a position past the last
 * row, a DBNull cell or any conversion failure into 0, or into an empty string for text
 * properties. Every setter writes into NewAddRow while AddMode is true and otherwise into the row
 * at CurrentIndex; in that second case it calls Post at once when AutoCommit is true. No accessor
 * lets an exception escape: each catch builds a message from translated text, tName and a
 * per-property label and passes it to errorHandler.InCatch.
 */
using System;
using System.Data;
using System.Data.Common;

namespace AlneNix
{
    /// <summary>
    /// DataTable DataRowEditor
    /// </summary>
    public partial class DataRowEditor
    {
        /// <summary>
        /// TMKigenOut 
        /// </summary>
        public decimal TMKigenOut
        {
            // Reads TMKIGENOUT from the row at CurrentIndex in Table, never from NewAddRow. While
            // AddMode is true, the getter therefore reports the current table row, not the value
            // most recently assigned through the setter.
            get
            {
                // Any failure inside the read ends in the catch below, and the caller gets 0
                // instead of an exception. Examples are a negative CurrentIndex rejected by the
                // row collection, or a cell value that Convert cannot turn into a decimal.
                try
                {
                    // The row-count test comes first, and || short-circuits, so the column indexer
                    // is never touched when CurrentIndex is past the last row. For example, with 3
                    // rows, index 3 returns 0 without throwing. The DBNull test is needed because
                    // Convert.ToDecimal rejects DBNull.Value with an InvalidCastException.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TMKIGENOUT"] is DBNull)
                    {
                        // 0 is the answer both for a missing row and for a null cell, so a caller
                        // cannot tell either case apart from a stored zero.
                        return 0;
                    }
                    else
                    {
                        // Convert.ToDecimal accepts any numeric column type, so an Int32 cell
                        // holding 7 comes back as 7m. A string cell is parsed with the current
                        // culture's separators, and a non-numeric string throws FormatException,
                        // which the catch turns into 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TMKIGENOUT"]);
                    }
                }
                catch (Exception ex)
                {
                    // The message joins three translated fragments fetched by message id, the
                    // table name held in tName and the label "TMKigenOut". The two false arguments
                    // go to InCatch unchanged, and the getter then falls back to 0.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMKigenOut", ex, false, false); return 0;
                }
            }
            // The setter writes to one of two places: to NewAddRow while a row is being added,
            // otherwise to the row at CurrentIndex in Table.
            set
            {
                // An exception from the assignment or from Post is caught below and only logged,
                // so from the caller's side a rejected value simply does not take effect.
                try
                {
                    // In add mode the value only lands in NewAddRow, and nothing is posted here,
                    // whatever AutoCommit holds.
                    if (AddMode)
                    {
                        NewAddRow["TMKIGENOUT"] = value;
                    }
                    else
                    {
                        // This write relies on CurrentIndex naming an existing row; if it does
                        // not, the row collection throws and the catch logs it. The DataRow
                        // indexer also converts the decimal to the column's type, or throws if it
                        // cannot.
                        Table.Rows[CurrentIndex]["TMKIGENOUT"] = value;
                        // The cell is assigned before Post runs, so the post sees the new value.
                        // With AutoCommit on, each single property set triggers its own Post, so
                        // setting five columns in a row posts five times.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    // Setter failures use the same message shape and label as getter failures, so
                    // a log entry alone does not show whether reading or writing failed.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMKigenOut", ex, false, false);
                }
            }
        }

        /// <summary>
        /// ChakushuZaik 搬出後指標[集計用]
        /// </summary>
        public decimal ChakushuZaik
        {
            // Follows the TMKigenOut read pattern over CHAKUSHUZAIK: an index past the end or a
            // DBNull cell returns 0, and so does any exception.
            get
            {
                try
                {
                    // With an empty table and CurrentIndex 0, the count test is already true, so
                    // this returns 0 without indexing any row.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CHAKUSHUZAIK"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // A double cell is converted with at most 15 significant digits, so a
                        // stored 0.1 comes back as 0.1m rather than as the double's full binary
                        // expansion.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["CHAKUSHUZAIK"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ChakushuZaik", ex, false, false); return 0;
                }
            }
            // Because the value is a non-nullable decimal, writing 0 stores a real zero, and this
            // property offers no way to set CHAKUSHUZAIK back to DBNull.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["CHAKUSHUZAIK"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["CHAKUSHUZAIK"] = value;
                        // AutoCommit is read at the moment of each set, so switching it on or off
                        // between assignments changes which of them post immediately.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ChakushuZaik", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Zenzan 時価残[集計用]
        /// </summary>
        public decimal Zenzan
        {
            // Reads ZENZAN from the current table row, with 0 for no row, a null cell or a failed
            // conversion.
            get
            {
                try
                {
                    // The bound check only compares against Rows.Count. A negative CurrentIndex
                    // passes it, reaches the row collection and is then handled by the catch,
                    // which also yields 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ZENZAN"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // A decimal cell passes through Convert.ToDecimal unchanged, scale
                        // included, so 12.50m stays 12.50m.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["ZENZAN"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zenzan", ex, false, false); return 0;
                }
            }
            // Writes ZENZAN in the new row or the current row depending on AddMode; no range or
            // sign check is applied to the value here.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ZENZAN"] = value;
                    }
                    else
                    {
                        // If ZENZAN is a read-only column, the DataRow indexer throws here, the
                        // value is not stored, and the catch logs it under the label "Zenzan".
                        Table.Rows[CurrentIndex]["ZENZAN"] = value;
                        // Post is not called when the write above throws, because control jumps
                        // straight to the catch.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zenzan", ex, false, false);
                }
            }
        }

        /// <summary>
        /// TanaZen 棚卸原価残[集計用]
        /// </summary>
        public decimal TanaZen
        {
            // Reads TANAZEN with the shared fallback of 0 for a missing row, a DBNull cell or any
            // exception.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TANAZEN"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // A double cell beyond the decimal range, roughly 7.9e28, makes
                        // Convert.ToDecimal throw OverflowException, and the catch then returns 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TANAZEN"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TanaZen", ex, false, false); return 0;
                }
            }
            // Stores TANAZEN into NewAddRow or into the current row, posting only in the second
            // case and only with AutoCommit.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TANAZEN"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TANAZEN"] = value;
                        // Auto-posting happens only on the edit path; a value placed in NewAddRow
                        // waits until the surrounding editor code commits the new row.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    // The label "TanaZen" matches the property name, so the log entry for this
                    // column can be found under the property's own name.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TanaZen", ex, false, false);
                }
            }
        }

        /// <summary>
        /// ZaikTana 棚卸残[集計用]
        /// </summary>
        public decimal ZaikTana
        {
            // Reads ZAIKTANA from Table.Rows[CurrentIndex]; the getter does not consult AddMode at
            // all.
            get
            {
                try
                {
                    // The DBNull check is needed only on the read side; the setter never produces
                    // DBNull because it always receives a decimal.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ZAIKTANA"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // An Int64 cell such as 5000000000 converts exactly to 5000000000m,
                        // because decimal covers the whole Int64 range.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["ZAIKTANA"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZaikTana", ex, false, false); return 0;
                }
            }
            // Writes ZAIKTANA. Setting the same value twice still performs the assignment and,
            // with AutoCommit, a second Post.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ZAIKTANA"] = value;
                    }
                    else
                    {
                        // The DataRow indexer on the current row marks it as modified, so a later
                        // Post or table update sees the change.
                        Table.Rows[CurrentIndex]["ZAIKTANA"] = value;
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZaikTana", ex, false, false);
                }
            }
        }

        /// <summary>
        /// SousuuIn 総数増[集計用]
        /// </summary>
        public decimal SousuuIn
        {
            // Reads SOUSUUIN, returning 0 when CurrentIndex is at or beyond Rows.Count or when the
            // cell is DBNull.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SOUSUUIN"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // A Boolean cell would also convert, true to 1m and false to 0m, because
                        // Convert.ToDecimal accepts booleans.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["SOUSUUIN"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SousuuIn", ex, false, false); return 0;
                }
            }
            // Writes SOUSUUIN through the same AddMode split used by every setter in this class.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SOUSUUIN"] = value;
                    }
                    else
                    {
                        // A negative decimal is stored as given; any limit on SOUSUUIN would have
                        // to come from the column or from Post.
                        Table.Rows[CurrentIndex]["SOUSUUIN"] = value;
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SousuuIn", ex, false, false);
                }
            }
        }

        /// <summary>
        /// SousuuOut 総数減[集計用]
        /// </summary>
        public decimal SousuuOut
        {
            // Reads SOUSUUOUT with the usual 0 fallback on a missing row, a null cell or an error.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SOUSUUOUT"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Conversion of a string cell follows the current culture, so the same
                        // text can yield different numbers on machines with different regional
                        // settings.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["SOUSUUOUT"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SousuuOut", ex, false, false); return 0;
                }
            }
            // Writes SOUSUUOUT. In add mode the write goes to NewAddRow even when CurrentIndex
            // points at a valid row.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SOUSUUOUT"] = value;
                    }
                    else
                    {
                        // The current-row write is the only path on which this setter may call
                        // Post.
                        Table.Rows[CurrentIndex]["SOUSUUOUT"] = value;
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SousuuOut", ex, false, false);
                }
            }
        }

        /// <summary>
        /// ASumPrice 増総原価[集計用]
        /// </summary>
        public decimal ASumPrice
        {
            // Reads ASUMPRICE from the current table row, or returns 0 when no row exists at
            // CurrentIndex.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ASUMPRICE"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // A decimal stored with trailing zeros keeps them, so 100.00m is returned
                        // as 100.00m; formatting for display is left to the caller.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["ASUMPRICE"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ASumPrice", ex, false, false); return 0;
                }
            }
            // Writes ASUMPRICE into NewAddRow or the current row, with no rounding applied to the
            // value first.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ASUMPRICE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["ASUMPRICE"] = value;
                        // Each auto-post here passes the same three flags as every other setter,
                        // so ASUMPRICE gets no special commit treatment.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ASumPrice", ex, false, false);
                }
            }
        }

        /// <summary>
        /// ATumiPrice 増累原価[集計用]
        /// </summary>
        public decimal ATumiPrice
        {
            // Reads ATUMIPRICE, mapping a missing row, a DBNull cell or a conversion failure to 0.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ATUMIPRICE"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Because a failure and a stored zero both come back as 0, only the
                        // InCatch log tells them apart.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["ATUMIPRICE"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ATumiPrice", ex, false, false); return 0;
                }
            }
            // Writes ATUMIPRICE following the AddMode split, then posts when AutoCommit is true on
            // the edit path.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ATUMIPRICE"] = value;
                    }
                    else
                    {
                        // The assignment can still fail if the column's DataType cannot accept a
                        // decimal; such a failure is logged below under "ATumiPrice".
                        Table.Rows[CurrentIndex]["ATUMIPRICE"] = value;
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ATumiPrice", ex, false, false);
                }
            }
        }

        /// <summary>
        /// TeikaSAct　御仕切時評価[集計用]
        /// </summary>
        public decimal TeikaSAct
        {
            // Reads TEIKASACT from Table.Rows[CurrentIndex] with the standard 0 fallbacks.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEIKASACT"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // The value is returned as a decimal with no scaling, so what the column
                        // stores is exactly what callers receive.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TEIKASACT"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaSAct", ex, false, false); return 0;
                }
            }
            // Writes TEIKASACT to NewAddRow when adding; otherwise it writes to the current row
            // and may post.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEIKASACT"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEIKASACT"] = value;
                        // A failure inside Post is caught by this same block and reported under
                        // the label "TeikaSAct," even though the column write itself succeeded.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaSAct", ex, false, false);
                }
            }
        }

        /// <summary>
        /// TeikaTank 帳簿時評価[集計用]
        /// </summary>
        public decimal TeikaTank
        {
            // Reads TEIKATANK, returning 0 when CurrentIndex is outside the table or the cell is
            // null.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEIKATANK"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Each read looks up the column by name in Table.Rows[CurrentIndex] again;
                        // nothing is cached between calls.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TEIKATANK"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaTank", ex, false, false); return 0;
                }
            }
            // Writes TEIKATANK through the same two-target logic; the getter will not show a value
            // written to NewAddRow.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEIKATANK"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEIKATANK"] = value;
                        // With AutoCommit off, the change stays only in the DataTable until
                        // something else calls Post.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaTank", ex, false, false);
                }
            }
        }

        /// <summary>
        /// ListPriceSpot 時価評価[集計用]
        /// </summary>
        public decimal ListPriceSpot
        {
            // The property name and the column differ: ListPriceSpot reads and writes TEIKAJIKA,
            // so code or queries that work on the table directly must use that column name.
            get
            {
                try
                {
                    // An index past the end or a DBNull in TEIKAJIKA returns 0, exactly as for the
                    // other decimal columns.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEIKAJIKA"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TEIKAJIKA"]);
                    }
                }
                catch (Exception ex)
                {
                    // Errors here are logged under the label "TeikaJika", not under the property
                    // name, so log searches for this property must use that label.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaJika", ex, false, false); return 0;
                }
            }
            // Writes the value into TEIKAJIKA, in NewAddRow during add mode or in the current row
            // otherwise.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEIKAJIKA"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEIKAJIKA"] = value;
                        // The auto-post after a TEIKAJIKA write follows the same rule as every
                        // other edit-path setter.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaJika", ex, false, false);
                }
            }
        }

        /// <summary>
        /// TeikaBaik 売却時評価[集計用]
        /// </summary>
        public decimal TeikaBaik
        {
            // Reads TEIKABAIK from the current row, with 0 for a missing row, a null cell or any
            // exception.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEIKABAIK"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // A numeric string cell such as "250" is parsed into 250m; an empty string
                        // throws FormatException and ends as 0 through the catch.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TEIKABAIK"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaBaik", ex, false, false); return 0;
                }
            }
            // Writes TEIKABAIK; the decimal is stored as given, and any conversion to the column's
            // own type is done by the DataRow indexer.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEIKABAIK"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEIKABAIK"] = value;
                        // The post, if enabled, covers the whole current row, not only TEIKABAIK,
                        // because Post receives no column name.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaBaik", ex, false, false);
                }
            }
        }

        /// <summary>
        /// TeikaRAct 立替払分　評価[集計用]
        /// </summary>
        public decimal TeikaRAct
        {
            // Reads TEIKARACT with the shared fallback of 0.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEIKARACT"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Only a convertible non-null cell reaches this line; every other case has
                        // already returned 0 or will be caught.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TEIKARACT"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaRAct", ex, false, false); return 0;
                }
            }
            // Writes TEIKARACT into the row chosen by AddMode.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEIKARACT"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEIKARACT"] = value;
                        // Post runs synchronously inside the setter, so a slow post delays the
                        // return of this assignment.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaRAct", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Teika　参考時評価
        /// </summary>
        public decimal Teika
        {
            // Reads TEIKA from Table.Rows[CurrentIndex], falling back to 0 for a missing row or a
            // DBNull cell.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEIKA"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // The converted value goes back to the caller as is; no default or
                        // substitute value is applied when TEIKA holds 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TEIKA"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Teika", ex, false, false); return 0;
                }
            }
            // Writes TEIKA. Which row receives it depends on AddMode at the moment of the call,
            // not at the moment the row was loaded.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEIKA"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEIKA"] = value;
                        // In edit mode with AutoCommit, the change to TEIKA is posted before the
                        // setter returns.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Teika", ex, false, false);
                }
            }
        }

        /// <summary>
        /// TeikaFrom どの時価から作成したか[集計用]
        /// </summary>
        public string TeikaFrom
        {
            // Text property over TEIKAFROM. It returns an empty string rather than 0 in the
            // fallback cases, and it never returns null.
            get
            {
                try
                {
                    // A missing row and a DBNull cell both yield "", which cannot be told apart
                    // from a stored empty string.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEIKAFROM"] is DBNull)
                    {
                        return "";
                    }
                    else
                    {
                        // ToString renders whatever type the cell holds, so a numeric cell holding
                        // 3 comes back as "3".
                        return Table.Rows[CurrentIndex]["TEIKAFROM"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    // An exception during the read also returns "", after logging under the label
                    // "TeikaFrom".
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaFrom", ex, false, false); return "";
                }
            }
            // Stores the string as given, with no trimming or length check here. A column
            // MaxLength limit shows up as an exception from the DataRow indexer and is logged
            // below.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEIKAFROM"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEIKAFROM"] = value;
                        // As with the decimal setters, the edit-path write is posted immediately
                        // only when AutoCommit is true.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaFrom", ex, false, false);
                }
            }
        }

        /// <summary>
        /// TeikaTumi 国際時評価[集計用]
        /// </summary>
        public decimal TeikaTumi
        {
            // Reads TEIKATUMI with the usual decimal fallbacks of 0.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEIKATUMI"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Rounding is not applied, so a cell holding 1.005m is returned with all
                        // three decimal places.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TEIKATUMI"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaTumi", ex, false, false); return 0;
                }
            }
            // Writes TEIKATUMI into NewAddRow or the current row according to AddMode.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TEIKATUMI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TEIKATUMI"] = value;
                        // Each TEIKATUMI assignment with AutoCommit on leads to one Post call.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TeikaTumi", ex, false, false);
                }
            }
        }

        /// <summary>
        /// SouKingaku 総入金額[集計用]
        /// </summary>
        public decimal SouKingaku
        {
            // Reads SOUKINGAKU, returning 0 for an index at or past Rows.Count, a DBNull cell or
            // any error.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SOUKINGAKU"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // For a cell holding an Int16 or a Byte, the widening conversion to
                        // decimal is exact.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["SOUKINGAKU"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SouKingaku", ex, false, false); return 0;
                }
            }
            // Writes SOUKINGAKU; the stored value is not checked against any other column in this
            // property.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SOUKINGAKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SOUKINGAKU"] = value;
                        // Because the post follows each property set, a caller updating several
                        // totals together posts once per column.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SouKingaku", ex, false, false);
                }
            }
        }

        /// <summary>
        /// SouTumiKingaku 総運送費[集計用]
        /// </summary>
        public decimal SouTumiKingaku
        {
            // Reads SOUTUMIKINGAKU from the current table row with 0 as the fallback.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SOUTUMIKINGAKU"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Converts the cell to decimal; a cell of a non-convertible type throws
                        // InvalidCastException, and the catch returns 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["SOUTUMIKINGAKU"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SouTumiKingaku", ex, false, false); return 0;
                }
            }
            // Writes SOUTUMIKINGAKU to NewAddRow in add mode and to the current row otherwise.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SOUTUMIKINGAKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SOUTUMIKINGAKU"] = value;
                        // Auto-commit only applies to the current-row path shown just above.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SouTumiKingaku", ex, false, false);
                }
            }
        }

        /// <summary>
        /// SouOutKinGaku 総出金額[集計用]
        /// </summary>
        public decimal SouOutKinGaku
        {
            // Reads SOUOUTKINGAKU; note that the column name keeps the property's spelling, only
            // in upper case.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SOUOUTKINGAKU"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // A negative stored amount is returned with its sign, for example -300
                        // becomes -300m.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["SOUOUTKINGAKU"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SouOutKinGaku", ex, false, false); return 0;
                }
            }
            // Writes SOUOUTKINGAKU into the row selected by AddMode.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SOUOUTKINGAKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SOUOUTKINGAKU"] = value;
                        // If AutoCommit is true, Post runs right after the SOUOUTKINGAKU
                        // assignment.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SouOutKinGaku", ex, false, false);
                }
            }
        }

        /// <summary>
        /// HVolume ヘルプ用容積
        /// </summary>
        public decimal HVolume
        {
            // HVolume reads and writes the column HVOL, so the property and column names differ.
            get
            {
                try
                {
                    // An index past the end or a DBNull in HVOL returns 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HVOL"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["HVOL"]);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged under the label "HVol", matching neither the property
                    // name nor the upper-case column name.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HVol", ex, false, false); return 0;
                }
            }
            // Writes the decimal into HVOL, in NewAddRow during add mode or in the current row
            // otherwise.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HVOL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["HVOL"] = value;
                        // Edit-path writes to HVOL are posted immediately only when AutoCommit is
                        // set.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HVol", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Saigo 最後に更新した日
        /// </summary>
        public string Saigo
        {
            // Text property over SAIGO, with "" as the fallback for no row, a null cell or an
            // error.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SAIGO"] is DBNull)
                    {
                        return "";
                    }
                    else
                    {
                        // If SAIGO holds a DateTime, ToString formats it with the current culture,
                        // so the text differs between regional settings.
                        return Table.Rows[CurrentIndex]["SAIGO"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Saigo", ex, false, false); return "";
                }
            }
            // Stores the given string into SAIGO; no format is imposed on the text here.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SAIGO"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SAIGO"] = value;
                        // The SAIGO write is posted together with the rest of the current row when
                        // AutoCommit is true.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Saigo", ex, false, false);
                }
            }
        }

        /// <summary>
        /// Genka 現地通貨コード
        /// </summary>
        public string Genka
        {
            // Text property over GENKA, returning "" for a missing row or a DBNull cell.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["GENKA"] is DBNull)
                    {
                        return "";
                    }
                    else
                    {
                        // The cell's value is returned through ToString without trimming, so any
                        // padding stored in the column reaches the caller.
                        return Table.Rows[CurrentIndex]["GENKA"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Genka", ex, false, false); return "";
                }
            }
            // Writes GENKA as given; an empty string is stored as an empty string, not as DBNull.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["GENKA"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["GENKA"] = value;
                        // Auto-post after a GENKA change follows the shared rule for edit-mode
                        // setters.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Genka", ex, false, false);
                }
            }
        }

        /// <summary>
        /// DateText 輸入日
        /// </summary>
        public string DateText
        {
            // DateText reads and writes the column Y4MMDD as plain text; no parsing into a date
            // happens here.
            get
            {
                try
                {
                    // An index past the end or a DBNull in Y4MMDD returns "".
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["Y4MMDD"] is DBNull)
                    {
                        return "";
                    }
                    else
                    {
                        // Whatever the cell holds is returned through ToString, with no format or
                        // validity check.
                        return Table.Rows[CurrentIndex]["Y4MMDD"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    // The log label here is "Y4MMDD", the column name, not the property name
                    // DateText.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Y4MMDD", ex, false, false); return "";
                }
            }
            // Stores the string into Y4MMDD without checking its shape, so any text the column
            // accepts is kept.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["Y4MMDD"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["Y4MMDD"] = value;
                        // With AutoCommit on, the Y4MMDD change is posted before the setter
                        // returns.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Y4MMDD", ex, false, false);
                }
            }
        }

        /// <summary>
        /// BatchNumber 件数
        /// </summary>
        public int BatchNumber
        {
            // BatchNumber is an int property over the column KBAN, unlike the decimal properties
            // around it.
            get
            {
                try
                {
                    // An index past the end or a DBNull in KBAN returns 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["KBAN"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Convert.ToInt32 rounds a fractional cell to the nearest even integer, so
                        // 2.5 gives 2 and 3.5 gives 4. A value above Int32.MaxValue, such as
                        // 3000000000, throws OverflowException and ends as 0 through the catch.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["KBAN"]);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged under the label "KBan".
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KBan", ex, false, false); return 0;
                }
            }
            // Writes the int into KBAN; if the column has a different numeric type, the DataRow
            // indexer converts it or throws.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KBAN"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KBAN"] = value;
                        // Edit-path writes to KBAN are posted at once when AutoCommit is true.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KBan", ex, false, false);
                }
            }
        }

        /// <summary>
        /// DTime 書類枝番
        /// </summary>
        public decimal DTime
        {
            // Reads DTIME as a decimal, returning 0 for a missing row, a null cell or a failure.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DTIME"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Despite the name, DTIME is converted to a number, so a DateTime cell
                        // throws InvalidCastException and the catch returns 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["DTIME"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DTime", ex, false, false); return 0;
                }
            }
            // Writes DTIME into NewAddRow or the current row according to AddMode.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DTIME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DTIME"] = value;
                        // The DTIME write triggers Post immediately only on the edit path with
                        // AutoCommit on.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DTime", ex, false, false);
                }
            }
        }

        /// <summary>
        /// STime 仕掛枝番
        /// </summary>
        public decimal STime
        {
            // Reads STIME as a decimal with the usual 0 fallbacks.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["STIME"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // A cell holding 2 as an Int32 is returned as 2m.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["STIME"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "STime", ex, false, false); return 0;
                }
            }
            // Writes STIME into the row chosen by AddMode.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["STIME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["STIME"] = value;
                        // With AutoCommit, each STIME change posts the current row on its own.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "STime", ex, false, false);
                }
            }
        }

        /// <summary>
        /// DTSum 荷為総件数
        /// </summary>
        public decimal DTSum
        {
            // Reads DTSUM, returning 0 for a missing row, a DBNull cell or a conversion error.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DTSUM"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // The total is returned as stored; nothing here recomputes it from other
                        // columns.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["DTSUM"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DTSum", ex, false, false); return 0;
                }
            }
            // Writes DTSUM; the value is not checked against DTIME or STIME in this setter.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DTSUM"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DTSUM"] = value;
                        // The DTSUM write follows the shared rule for auto-posting on the edit
                        // path.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DTSum", ex, false, false);
                }
            }
        }

        /// <summary>
        /// StepCount 金額按分ﾓｰﾄﾞ
        /// </summary>
        public decimal StepCount
        {
            // StepCount reads and writes the column DANSUU, so the property and column names
            // differ.
            get
            {
                try
                {
                    // An index past the end or a DBNull in DANSUU returns 0.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DANSUU"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["DANSUU"]);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged under the label "DanSuu," not under StepCount.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DanSuu", ex, false, false); return 0;
                }
            }
            // Writes the decimal into DANSUU, with no check that it is a whole number.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DANSUU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DANSUU"] = value;
                        // With AutoCommit on, each DANSUU change is posted before the setter
                        // returns.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DanSuu", ex, false, false);
                }
            }
        }

        /// <summary>
        /// ADTime 相手枝番
        /// </summary>
        public decimal ADTime
        {
            // Reads ADTIME as a decimal, falling back to 0 for a missing row, a null cell or an
            // error.
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ADTIME"] is DBNull)
                    {
                        return 0;
                    }
                    else
                    {
                        // Only a non-null cell at a valid index reaches this conversion; a
                        // non-numeric string still throws and is turned into 0 by the catch.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["ADTIME"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ADTime", ex, false, false); return 0;
                }
            }
            // Writes ADTIME into NewAddRow during add mode, otherwise into the row at
            // CurrentIndex.
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ADTIME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["ADTIME"] = value;
                        // As with every setter in this class, the edit-path write posts at once
                        // only when AutoCommit is true.
                        if (AutoCommit) { Post(true, false, true); }
                    }
                }
                catch (Exception ex)
                {
                    // Setter failures for ADTIME are logged under the label "ADTime," and the new
                    // value is not kept.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ADTime", ex, false, false);
                }
            }
        }
    }
}
