/*
 * Exposes columns of the current row of Table as typed properties, each getter reading
 * Table.Rows[CurrentRow] and each setter writing either into NewAddRow or into that same row.
 * Reads turn a missing row (CurrentRow at or past Rows.Count) or a DBNull cell into zero or an
 * empty string, and turn any exception into the same default after logging it through errorLogger.
 * Writes go only to NewAddRow while AddMode is set; otherwise they change the current row and,
 * when AutoCommit is set, call Post(true, false, true) straight away. No accessor rethrows, so a
 * failure reaches the caller only as a default value or a dropped write, plus a log entry.
 */
using System;

namespace AlneNix
{
    public partial class RecordEditor
    {
        #region プロパティー

        /// <summary>
        /// 保險手数料 列の値を取得または設定します。
        /// </summary>
        public decimal Himoku39
        {
            // Reads from Table at CurrentRow in every mode and never from NewAddRow, so a value
            // assigned while AddMode is set is not returned here: after Himoku39 = 5 in add mode,
            // this getter still shows the current row's HIMOKU39 cell.
            get
            {
                try
                {
                    // Only the upper bound is checked. With 3 rows, CurrentRow 3 returns zero with
                    // no log entry, while CurrentRow -1 makes the row indexer throw, lands in the
                    // catch, is logged, and then also returns zero.
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    // DBNull is tested before converting because Convert.ToDecimal on DBNull.Value
                    // throws InvalidCastException; testing first keeps an empty cell from
                    // producing a log entry.
                    if (Table.Rows[CurrentRow]["HIMOKU39"] is System.DBNull)
                        return Decimal.Zero;
                    // Convert.ToDecimal accepts any IConvertible cell: a stored int 1200 becomes
                    // 1200m, a string "12.5" is parsed with the current culture, and a non-numeric
                    // string throws FormatException into the catch.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU39"]);

                }
                catch (Exception ex)
                {
                    // The log text joins three translated messages around tName and ends with the
                    // property label, so each entry names both the table and the accessor that
                    // failed; the two false flags pass through to InCatch unchanged.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku39", ex, false, false);
                    // Callers cannot tell this zero from a stored zero, a missing row or a DBNull
                    // cell; only the log shows that a failure happened.
                    return Decimal.Zero;
                }

            }
            // Unlike the getter, the setter does not compare CurrentRow with Rows.Count; an
            // out-of-range index throws, the catch swallows it, and apart from the log entry the
            // value is simply dropped.
            set
            {
                try
                {
                    // AddMode is read on every assignment. While it is set, the value goes only
                    // into the pending NewAddRow and no Post is made even when AutoCommit is on;
                    // this accessor never posts the pending row.
                    if (AddMode)
                    {
                        NewAddRow["HIMOKU39"] = value;
                    }
                    else
                    {
                        // The cell is changed before posting, so if Post throws, the new value
                        // stays in the row while the exception is logged and swallowed.
                        Table.Rows[CurrentRow]["HIMOKU39"] = value;
                        // With AutoCommit off, edits stay in Table until a Post happens elsewhere.
                        // With it on, every single assignment posts on its own, so setting five
                        // columns in a row posts five times.
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Both a failed DataRow assignment (such as a value that cannot be stored in
                    // the column's type) and a failed Post end here; the caller sees no error.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku39", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 人材紹介料
        /// </summary>
        public decimal Himoku40
        {
            // Follows the same read rule as Himoku39, but on column HIMOKU40: a row index at or
            // past the end, a DBNull cell or any conversion failure all give zero.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU40"] is System.DBNull)
                        return Decimal.Zero;
                    // A stored double 0.1 converts to 0.1m. A double NaN or infinity throws
                    // OverflowException, and the catch turns that into zero.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU40"]);

                }
                catch (Exception ex)
                {
                    // Logged with the label Himoku40, which matches the property name, so a search
                    // on either the property or the column name finds it.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku40", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    // Switching AddMode between two assignments sends the first value to NewAddRow
                    // and the second to the current row of Table.
                    if (AddMode)
                    {
                        NewAddRow["HIMOKU40"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["HIMOKU40"] = value;
                        if (AutoCommit)
                        {
                            // Post runs inside this try, so a failure while posting a HIMOKU40
                            // edit is logged under the Himoku40 label.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku40", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 業務委託手数料
        /// </summary>
        public decimal Himoku41
        {
            // Getter for HIMOKU41 with the same guard, DBNull test and decimal conversion as the
            // other decimal accessors in this file.
            get
            {
                try
                {
                    // Rows.Count is read on every access, so if rows are removed from Table after
                    // CurrentRow was set, this returns zero instead of throwing.
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU41"] is System.DBNull)
                        return Decimal.Zero;
                    // Convert.ToDecimal turns a bool cell into 1 or 0, while a DateTime cell
                    // throws InvalidCastException, which the catch turns into zero.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU41"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku41", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HIMOKU41"] = value;
                    }
                    else
                    {
                        // DataRow converts the decimal to HIMOKU41's column type on assignment. A
                        // value it cannot store throws into the catch before the cell changes, so
                        // the row keeps its previous value.
                        Table.Rows[CurrentRow]["HIMOKU41"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku41", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 試用委託手数料
        /// </summary>
        public decimal Himoku42
        {
            // Looks up Table.Rows[CurrentRow] twice on a successful read, once for the DBNull test
            // and once for the conversion; both use the same CurrentRow.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU42"] is System.DBNull)
                        return Decimal.Zero;
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU42"]);

                }
                catch (Exception ex)
                {
                    // Any exception ends here, including the ArgumentException the DataRow indexer
                    // throws when Table has no HIMOKU42 column, and it is reported as zero.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku42", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // NewAddRow has to exist while AddMode is set. If it is null, the indexer
                        // throws NullReferenceException, which is caught and logged, and the value
                        // is lost.
                        NewAddRow["HIMOKU42"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["HIMOKU42"] = value;
                        if (AutoCommit)
                        {
                            // Every setter in this file passes the same three arguments to Post,
                            // so auto-committed edits behave the same whichever column changed.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku42", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 教育研修費
        /// </summary>
        public decimal Himoku43
        {
            // Getter for HIMOKU43; apart from the column name and log label it matches Himoku39,
            // so any change to the shared read rule has to be repeated in each accessor here.
            get
            {
                try
                {
                    // With an empty table, CurrentRow 0 already meets this check, so reading an
                    // empty table returns zero without an exception or a log entry.
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU43"] is System.DBNull)
                        return Decimal.Zero;
                    // Values beyond decimal's range, such as a double 1e30, throw
                    // OverflowException here and read back as zero.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU43"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku43", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HIMOKU43"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["HIMOKU43"] = value;
                        if (AutoCommit)
                        {
                            // Because each property posts by itself, setting HIMOKU43 and then
                            // another column with AutoCommit on commits the row twice, the first
                            // time with only HIMOKU43 changed.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // The value has either been stored or dropped by the time this runs; nothing
                    // is rolled back here.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku43", ex, false, false);
                }
            }

        }

        /// <summary>
        /// その他売上
        /// </summary>
        public decimal Himoku44
        {
            // Getter for HIMOKU44; its summary text is shared with Himoku49 and Himoku50, so tell
            // these three apart by column name.
            get
            {
                try
                {
                    // CurrentRow equal to Rows.Count, the position just past the last row, is
                    // treated as having no row.
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU44"] is System.DBNull)
                        return Decimal.Zero;
                    // Returns whatever HIMOKU44 holds once converted; a negative amount such as
                    // -300 passes through unchanged, because no range is enforced here.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU44"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku44", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // Writes to NewAddRow skip the AutoCommit test entirely, so in add mode a
                        // HIMOKU44 change touches only the pending row.
                        NewAddRow["HIMOKU44"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["HIMOKU44"] = value;
                        if (AutoCommit)
                        {
                            // Post is reached only after the cell assignment succeeds; a rejected
                            // value never triggers a commit.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku44", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 定時教育
        /// </summary>
        public decimal Himoku45
        {
            // Getter for HIMOKU45. It returns zero both for a missing row and for a DBNull cell,
            // so a zero result alone does not show whether the row exists.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU45"] is System.DBNull)
                        return Decimal.Zero;
                    // Only reached after the row and DBNull checks pass, so an exception from here
                    // comes from the conversion itself.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU45"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku45", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HIMOKU45"] = value;
                    }
                    else
                    {
                        // Assigning through the DataRow indexer changes an Unchanged row to
                        // Modified in its RowState before Post is considered.
                        Table.Rows[CurrentRow]["HIMOKU45"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // The label Himoku45 matches the property name used by callers.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku45", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 相談所手数料
        /// </summary>
        public decimal Himoku46
        {
            // Getter for HIMOKU46, using decimal defaults in the same order as Himoku39: row bound
            // first, then DBNull, then conversion.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU46"] is System.DBNull)
                        return Decimal.Zero;
                    // An integer cell 15000 reads as 15000m; a text cell "15,000" is parsed
                    // according to the current culture's group separator, and text that does not
                    // parse is logged and read as zero.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU46"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku46", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // Assigning NewAddRow does not look at CurrentRow at all, so add mode
                        // works even when Table has no rows.
                        NewAddRow["HIMOKU46"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["HIMOKU46"] = value;
                        if (AutoCommit)
                        {
                            // Post can fail after the cell is already updated; in that case
                            // HIMOKU46 keeps the new value in Table, and only the log records the
                            // failure.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku46", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 健保負担金
        /// </summary>
        public decimal Himoku47
        {
            // Getter for HIMOKU47; reads never change the row, NewAddRow or any mode flag.
            get
            {
                try
                {
                    // Guards the row indexer against reading past the last row; a CurrentRow of 10
                    // in a 10-row table returns zero.
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU47"] is System.DBNull)
                        return Decimal.Zero;
                    // Converts the HIMOKU47 cell; a stored decimal 1234.50 comes back with its
                    // scale intact, as 1234.50m.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU47"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku47", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The value is only buffered in NewAddRow; reading Himoku47 straight
                        // afterwards still goes to Table.
                        NewAddRow["HIMOKU47"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["HIMOKU47"] = value;
                        if (AutoCommit)
                        {
                            // Commit happens per assignment; turn AutoCommit off before a batch of
                            // edits if a single post is wanted.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku47", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 処理委託手数料
        /// </summary>
        public decimal Himoku48
        {
            // Getter for HIMOKU48, with the same fallback to zero on a missing row, DBNull or any
            // error.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU48"] is System.DBNull)
                        return Decimal.Zero;
                    // Convert.ToDecimal of a long beyond decimal's range cannot happen, but a
                    // float cell converts after float rounding, so 0.1f reads as 0.1m only to
                    // about seven significant digits.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU48"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku48", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // No Post is made in add mode, even with AutoCommit on; the HIMOKU48 value
                        // stays in NewAddRow.
                        NewAddRow["HIMOKU48"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["HIMOKU48"] = value;
                        if (AutoCommit)
                        {
                            // Post runs only for edits to an existing row and only when AutoCommit
                            // is set at the time of this assignment.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku48", ex, false, false);
                }
            }

        }

        /// <summary>
        /// その他売上
        /// </summary>
        public decimal Himoku49
        {
            // Getter for HIMOKU49; it shares the summary text of Himoku44 and Himoku50, while its
            // column and log label are HIMOKU49.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU49"] is System.DBNull)
                        return Decimal.Zero;
                    // Conversion failure here is caught below and logged with the Himoku49 label,
                    // then read as zero.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU49"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku49", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HIMOKU49"] = value;
                    }
                    else
                    {
                        // A read-only or constraint-bound HIMOKU49 column makes this assignment
                        // throw; the catch logs it and the cell keeps its old value.
                        Table.Rows[CurrentRow]["HIMOKU49"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku49", ex, false, false);
                }
            }

        }

        /// <summary>
        /// その他売上
        /// </summary>
        public decimal Himoku50
        {
            // Getter for HIMOKU50; same three fallbacks to zero as the other decimal accessors.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["HIMOKU50"] is System.DBNull)
                        return Decimal.Zero;
                    // A DBNull cell never reaches this line; only real values are converted.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["HIMOKU50"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Himoku50", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HIMOKU50"] = value;
                    }
                    else
                    {
                        // Writes into the row at CurrentRow without checking the index first; a
                        // CurrentRow past the end throws and is caught below.
                        Table.Rows[CurrentRow]["HIMOKU50"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Himoku50", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 時給計画ヘッダ情報数値
        /// </summary>
        public decimal WTime
        {
            // Getter for WTIME; the only decimal accessor in this file whose summary describes
            // hours rather than an amount, but the code treats it just like the others.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["WTIME"] is System.DBNull)
                        return Decimal.Zero;
                    // A cell holding 7.5 reads as 7.5m; the value is returned as stored, with no
                    // rounding to whole hours.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["WTIME"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "WTime", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // In add mode WTIME is set on NewAddRow only, so Table and the current row
                        // stay untouched.
                        NewAddRow["WTIME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["WTIME"] = value;
                        if (AutoCommit)
                        {
                            // With AutoCommit on, changing WTIME posts immediately, together with
                            // whatever earlier uncommitted edits the row already holds.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "WTime", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 派遣単価データ明細情報数値
        /// </summary>
        public decimal BPrice
        {
            // Getter for BPRICE, the unit price on the current row; it falls back to zero in the
            // same cases as the other decimal accessors.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["BPRICE"] is System.DBNull)
                        return Decimal.Zero;
                    // A zero result can mean a real zero price, a missing row, a DBNull cell or a
                    // failed conversion; check the log to tell them apart.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["BPRICE"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "BPrice", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BPRICE"] = value;
                    }
                    else
                    {
                        // The decimal is stored through DataRow's own type conversion for the
                        // BPRICE column.
                        Table.Rows[CurrentRow]["BPRICE"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "BPrice", ex, false, false);
                }
            }

        }



        /// <summary>
        /// 未反映FLG
        /// </summary>
        public int Mihanei
        {
            // Integer accessor: it uses 0 instead of Decimal.Zero but the same guard order as the
            // decimal accessors.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return 0;
                    if (Table.Rows[CurrentRow]["MIHANEI"] is System.DBNull)
                        return 0;
                    // Convert.ToInt32 rounds to the nearest even number: a stored 2.5 reads as 2,
                    // 3.5 as 4, and a bool true as 1. A value above Int32.MaxValue throws
                    // OverflowException and reads as 0.
                    return Convert.ToInt32(Table.Rows[CurrentRow]["MIHANEI"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Mihanei", ex, false, false);
                    return 0;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // A flag set in add mode lands only in NewAddRow, so reading Mihanei still
                        // reports the current row's flag.
                        NewAddRow["MIHANEI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["MIHANEI"] = value;
                        if (AutoCommit)
                        {
                            // Post is triggered by a flag change just as by an amount change when
                            // AutoCommit is set.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Mihanei", ex, false, false);
                }
            }

        }

        /// <summary>
        /// ワーク情報ワークID
        /// </summary>
        public int WorkId
        {
            // Maps the WorkId property to column WID; both the getter and the setter use the
            // column name WID.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return 0;
                    // A DBNull WID reads as 0, the same as a stored 0, so 0 cannot serve as a
                    // distinct id here.
                    if (Table.Rows[CurrentRow]["WID"] is System.DBNull)
                        return 0;
                    // A WID cell holding a long beyond Int32's range throws OverflowException and
                    // is logged, then read as 0.
                    return Convert.ToInt32(Table.Rows[CurrentRow]["WID"]);

                }
                catch (Exception ex)
                {
                    // Unlike most accessors here, the log label is the column name WID rather than
                    // the property name WorkId.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "WID", ex, false, false);
                    return 0;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["WID"] = value;
                    }
                    else
                    {
                        // DataRow enforces any unique or primary-key constraint on WID at
                        // assignment; a duplicate throws, is caught and logged, and the old id
                        // stays.
                        Table.Rows[CurrentRow]["WID"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "WID", ex, false, false);
                }
            }

        }

        /// <summary>
        /// ワーク情報ステータス
        /// </summary>
        public int WStatus
        {
            // Getter for WSTATUS as an int, with 0 as the default for every failure.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return 0;
                    if (Table.Rows[CurrentRow]["WSTATUS"] is System.DBNull)
                        return 0;
                    // A status stored as text "2" converts to 2; text such as "done" throws
                    // FormatException and reads as 0.
                    return Convert.ToInt32(Table.Rows[CurrentRow]["WSTATUS"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "WStatus", ex, false, false);
                    return 0;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The status is only buffered in NewAddRow while AddMode is set.
                        NewAddRow["WSTATUS"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["WSTATUS"] = value;
                        if (AutoCommit)
                        {
                            // With AutoCommit on, a status change posts immediately, separately
                            // from any other column set on the same row.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "WStatus", ex, false, false);
                }
            }

        }

        /// <summary>
        /// ワーク情報結果
        /// </summary>
        public String WResult
        {
            // String accessor: it returns an empty string rather than zero for a missing row, a
            // DBNull cell or an exception.
            get
            {
                try
                {
                    // An empty stored value and the no-row case both come back as the same empty
                    // string.
                    if (CurrentRow >= Table.Rows.Count)
                        return "";
                    if (Table.Rows[CurrentRow]["WRESULT"] is System.DBNull)
                        return "";
                    // ToString returns the cell's text. For a non-string column it formats with
                    // the current culture, so a decimal 1.5 reads as "1,5" under a culture that
                    // uses a comma as its decimal separator.
                    return Table.Rows[CurrentRow]["WRESULT"].ToString();

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "WResult", ex, false, false);
                    return "";
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The string is stored as given in NewAddRow; nothing here trims or
                        // length-checks it, so column limits are left to the DataTable.
                        NewAddRow["WRESULT"] = value;
                    }
                    else
                    {
                        // A string longer than WRESULT's MaxLength, if one is set, makes DataRow
                        // throw; the catch logs it and the cell is unchanged.
                        Table.Rows[CurrentRow]["WRESULT"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "WResult", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 入金除外チェック
        /// </summary>
        public int PaymentExcess
        {
            // PaymentExcess maps to column NYUKINJYOGAI and returns it as an int, 0 when the row
            // is missing, the cell is DBNull or an error occurs.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return 0;
                    if (Table.Rows[CurrentRow]["NYUKINJYOGAI"] is System.DBNull)
                        return 0;
                    // A checkbox-style value stored as a bool converts to 1 or 0; a decimal 1.0
                    // converts to 1.
                    return Convert.ToInt32(Table.Rows[CurrentRow]["NYUKINJYOGAI"]);

                }
                catch (Exception ex)
                {
                    // The log label is "NyukinJyogai", not the property name, so search the log by
                    // that spelling when tracing PaymentExcess failures.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "NyukinJyogai", ex, false, false);
                    return 0;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The flag is written to NewAddRow under the column name NYUKINJYOGAI.
                        NewAddRow["NYUKINJYOGAI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["NYUKINJYOGAI"] = value;
                        if (AutoCommit)
                        {
                            // Commits the NYUKINJYOGAI change right away when AutoCommit is set.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "NyukinJyogai", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 計算区分
        /// </summary>
        public int PeriodPart
        {
            // PeriodPart maps to column PBUN and returns it as an int, 0 on any of the usual
            // fallbacks.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return 0;
                    if (Table.Rows[CurrentRow]["PBUN"] is System.DBNull)
                        return 0;
                    // A PBUN value of 1.5 reads as 2, because Convert.ToInt32 rounds half to even;
                    // 0.5 reads as 0.
                    return Convert.ToInt32(Table.Rows[CurrentRow]["PBUN"]);

                }
                catch (Exception ex)
                {
                    // Logged under "PBun", which matches neither the property name PeriodPart nor
                    // the column's upper-case spelling exactly.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "PBun", ex, false, false);
                    return 0;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // In add mode the value goes to NewAddRow's PBUN cell without posting.
                        NewAddRow["PBUN"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["PBUN"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "PBun", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 対象年月
        /// </summary>
        public String SMonth
        {
            // Returns SMONTH as text, an empty string when there is no row, the cell is DBNull or
            // an exception occurs.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return "";
                    if (Table.Rows[CurrentRow]["SMONTH"] is System.DBNull)
                        return "";
                    // The text is returned as stored, with no parsing or format check on the year
                    // and month.
                    return Table.Rows[CurrentRow]["SMONTH"].ToString();

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "SMonth", ex, false, false);
                    return "";
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // Any string is accepted in add mode, including one that is not a valid
                        // year and month; validation, if any, happens outside this accessor.
                        NewAddRow["SMONTH"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["SMONTH"] = value;
                        if (AutoCommit)
                        {
                            // A change to SMONTH is committed immediately when AutoCommit is set.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "SMonth", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 入金額
        /// </summary>
        public decimal PaymentAmount
        {
            // PaymentAmount maps to column NYUKIN as a decimal, with the same zero fallbacks as
            // the other amount accessors.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["NYUKIN"] is System.DBNull)
                        return Decimal.Zero;
                    // A NYUKIN cell of 50000 reads as 50000m; a negative stored amount is returned
                    // unchanged.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["NYUKIN"]);

                }
                catch (Exception ex)
                {
                    // The log label is "NyuKin", not PaymentAmount, which matters when matching
                    // log entries to this property.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "NyuKin", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NYUKIN"] = value;
                    }
                    else
                    {
                        // The assignment goes to NYUKIN on the current row; nothing here
                        // recomputes TOGETUZAN or any other column.
                        Table.Rows[CurrentRow]["NYUKIN"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "NyuKin", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 当月残高
        /// </summary>
        public decimal TogetuZan
        {
            // Reads TOGETUZAN as stored; this getter does not derive it from NYUKIN or any other
            // column.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["TOGETUZAN"] is System.DBNull)
                        return Decimal.Zero;
                    // Conversion follows Convert.ToDecimal, so a text balance "-1200" reads as
                    // -1200m.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["TOGETUZAN"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "TogetuZan", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // Setting the balance in add mode affects only NewAddRow.
                        NewAddRow["TOGETUZAN"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["TOGETUZAN"] = value;
                        if (AutoCommit)
                        {
                            // With AutoCommit on, a balance written here is posted on its own,
                            // independently of any NYUKIN change made on the same row.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "TogetuZan", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 件数
        /// </summary>
        public int Kensuu
        {
            // Returns KENSUU as an int, 0 when the row is missing, the cell is DBNull or the
            // conversion fails.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return 0;
                    if (Table.Rows[CurrentRow]["KENSUU"] is System.DBNull)
                        return 0;
                    // A count held as a decimal 3.0 reads as 3; a count above Int32.MaxValue
                    // throws OverflowException and reads as 0.
                    return Convert.ToInt32(Table.Rows[CurrentRow]["KENSUU"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Kensuu", ex, false, false);
                    return 0;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The count is buffered in NewAddRow while AddMode is set.
                        NewAddRow["KENSUU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["KENSUU"] = value;
                        if (AutoCommit)
                        {
                            // Posts the count change at once when AutoCommit is set.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Kensuu", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 顧客名
        /// </summary>
        public String CustName
        {
            // Returns CUSTNAME as text, an empty string for a missing row, a DBNull cell or any
            // exception.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return "";
                    if (Table.Rows[CurrentRow]["CUSTNAME"] is System.DBNull)
                        return "";
                    // A name stored with padding or trailing spaces is returned with them; nothing
                    // is trimmed here.
                    return Table.Rows[CurrentRow]["CUSTNAME"].ToString();

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "CustName", ex, false, false);
                    return "";
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The name is copied into NewAddRow as given while AddMode is set.
                        NewAddRow["CUSTNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["CUSTNAME"] = value;
                        if (AutoCommit)
                        {
                            // With AutoCommit on, renaming the customer on the current row posts
                            // immediately.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "CustName", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 請求数量
        /// </summary>
        public decimal Buy
        {
            // Returns BUY as a decimal quantity, with the usual zero fallbacks.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["BUY"] is System.DBNull)
                        return Decimal.Zero;
                    // A fractional quantity such as 1.25 is returned as 1.25m; no rounding is
                    // applied.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["BUY"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Buy", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BUY"] = value;
                    }
                    else
                    {
                        // Setting BUY does not update BUYGAKU or BUYTAX; each column has to be set
                        // through its own property.
                        Table.Rows[CurrentRow]["BUY"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Buy", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 請求金額
        /// </summary>
        public decimal PurchaseTotal
        {
            // PurchaseTotal maps to column BUYGAKU as a decimal, with the usual zero fallbacks.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["BUYGAKU"] is System.DBNull)
                        return Decimal.Zero;
                    // Returns the stored BUYGAKU value; it is not computed here from BUY or any
                    // price.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["BUYGAKU"]);

                }
                catch (Exception ex)
                {
                    // Logged under "BuyGaku", not PurchaseTotal, so search the log by the
                    // column-based label.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "BuyGaku", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BUYGAKU"] = value;
                    }
                    else
                    {
                        // With AutoCommit on, setting BUYGAKU and BUYTAX one after another posts
                        // twice, the first time with only the amount changed.
                        Table.Rows[CurrentRow]["BUYGAKU"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "BuyGaku", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 消費税
        /// </summary>
        public decimal BuyTax
        {
            // Returns BUYTAX as a decimal, with the usual zero fallbacks.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["BUYTAX"] is System.DBNull)
                        return Decimal.Zero;
                    // The tax is returned as stored and is not derived from BUYGAKU; a BUYGAKU of
                    // 10000 does not imply any BUYTAX value here.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["BUYTAX"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "BuyTax", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // In add mode the tax goes only to NewAddRow, like every other column.
                        NewAddRow["BUYTAX"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["BUYTAX"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "BuyTax", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 時間制請求金額
        /// </summary>
        public decimal TimeGaku
        {
            // Returns TIMEGAKU as a decimal, with the usual zero fallbacks.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["TIMEGAKU"] is System.DBNull)
                        return Decimal.Zero;
                    // Returns the stored amount unchanged; it is not computed from WTIME or BPRICE
                    // here.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["TIMEGAKU"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "TimeGaku", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TIMEGAKU"] = value;
                    }
                    else
                    {
                        // Writes TIMEGAKU on the current row; CONS and BUYGAKU are left as they
                        // are.
                        Table.Rows[CurrentRow]["TIMEGAKU"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "TimeGaku", ex, false, false);
                }
            }

        }

        /// <summary>
        /// 固定制請求金額
        /// </summary>
        public decimal Cons
        {
            // Returns CONS as a decimal, with zero for a missing row, a DBNull cell or any
            // exception.
            get
            {
                try
                {
                    if (CurrentRow >= Table.Rows.Count)
                        return Decimal.Zero;
                    if (Table.Rows[CurrentRow]["CONS"] is System.DBNull)
                        return Decimal.Zero;
                    // A stored fixed amount of 300000 reads as 300000m; text that does not parse
                    // is logged and read as zero.
                    return Convert.ToDecimal(Table.Rows[CurrentRow]["CONS"]);

                }
                catch (Exception ex)
                {
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                         "Cons", ex, false, false);
                    return Decimal.Zero;
                }

            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // In add mode CONS is set only on NewAddRow, and no Post is made.
                        NewAddRow["CONS"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentRow]["CONS"] = value;
                        if (AutoCommit)
                        {
                            // Posts the CONS change immediately when AutoCommit is set, with the
                            // same Post arguments as every other setter here.
                            Post(true, false, true);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // The last accessor in the region follows the same swallow-and-log rule; the
                    // caller never sees an exception from any property here.
                    errorLogger.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + this.tName + MessageTranslator.TransMsg(34621) +
                        "Cons", ex, false, false);
                }
            }

        }

        #endregion プロパティ
    }
}
