/*
 * Exposes the columns of one DataRow in Table, the row at CurrentIndex, as typed properties, each
 * bound to a fixed column name such as FAX, ZAIK or TMOHIKI. Each getter checks that CurrentIndex
 * is below Table.Rows.Count and that the cell is not DBNull, then returns the cell as a string, an
 * int or a decimal; otherwise it returns "" or 0. Each setter writes to NewAddRow while AddMode is
 * set; otherwise it writes to the current table row and then calls Post(true, false, true) if
 * AutoCommit is on. Any exception in either accessor goes to errorHandler.InCatch with a message
 * built from three TransMsg texts, tName and a per-property label, and is not rethrown.
 */
using System;

namespace AlneNix
{
    public partial class DataRowEditor
    {
        #region プロパティ

        /// <summary>
        /// String view of the FAX column. A missing row, a DBNull cell, an empty string and a
        /// failed read all come back as "", so a caller cannot tell these cases apart through this
        /// property.
        /// </summary>
        public string FaxNumber
        {
            get
            {
                try
                {
                    // The row-count test runs first and || short-circuits. With 3 rows and
                    // CurrentIndex 3 the getter returns "" without evaluating Table.Rows[3], which
                    // would throw. A negative CurrentIndex passes this test, so the
                    // DataRowCollection indexer rejects it and control reaches the catch below.
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["FAX"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        // ToString is applied to whatever type the column holds, so a numeric or
                        // date cell is returned in its default text form rather than failing.
                        return Table.Rows[CurrentIndex]["FAX"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    // The message joins three translated texts, the tName field and the label
                    // "Fax", and InCatch is called with both flags false. The getter then returns
                    // "", so the caller gets an empty value and no exception.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Fax", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    // The getter never reads NewAddRow. While AddMode is set, a value written here
                    // goes only to NewAddRow, and FaxNumber keeps reporting
                    // Table.Rows[CurrentIndex]. Post is not called on this branch.
                    if (AddMode)
                    {
                        NewAddRow["FAX"] = value;
                    }
                    else
                    {
                        // Outside add mode there is no bounds check. If CurrentIndex is past the
                        // last row, this assignment throws, the catch logs it, and nothing is
                        // written or posted.
                        Table.Rows[CurrentIndex]["FAX"] = value;
                        if (AutoCommit)
                        {
                            // Post runs only after the cell has been changed in memory. If Post
                            // throws, the catch reports it, but the new FAX value stays in the
                            // row.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Fax", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Integer view of the SIME column. DBNull and a missing row both read as 0, the same value
        /// a stored 0 gives.
        /// </summary>
        public int Sime
        {
            get
            {
                try
                {
                    // The same guard as in every getter here: CurrentIndex must be below
                    // Rows.Count before the cell is indexed, and a DBNull cell short-circuits to
                    // the default.
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["SIME"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // Convert.ToInt32 rounds a fractional numeric cell to the nearest even
                        // integer, so a stored 2.5 reads as 2 and 3.5 as 4. Non-numeric text
                        // throws FormatException and a value beyond the Int32 range throws
                        // OverflowException; both end in the catch, which returns 0.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["SIME"]);
                    }
                }
                catch (Exception ex)
                {
                    // Apart from the label "Sime", the message text is the same as in every other
                    // handler in this class.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Sime", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The int is boxed into the cell. Any conversion to the column's own
                        // DataType is done by the DataRow; if that fails, it throws and the catch
                        // leaves the cell unchanged.
                        NewAddRow["SIME"] = value;
                    }
                    else
                    {
                        // This write goes straight into the current table row and is not held back
                        // for validation. Other code sees the value as soon as this line finishes,
                        // even if Post later fails.
                        Table.Rows[CurrentIndex]["SIME"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Sime", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the KAMOKU column. It uses the same read and write pattern as FaxNumber,
        /// so "" stands for a missing row, DBNull or a failed read.
        /// </summary>
        public string Kamoku
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["KAMOKU"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        // The value is returned as stored, with no trimming, so surrounding spaces
                        // in the cell reach the caller.
                        return Table.Rows[CurrentIndex]["KAMOKU"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    // The label "Kamoku" is the only part of the logged text that tells which
                    // property failed.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kamoku", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // Setting "" stores an empty string, not DBNull. Both read back as ""
                        // through the getter, but the underlying cell differs.
                        NewAddRow["KAMOKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KAMOKU"] = value;
                        if (AutoCommit)
                        {
                            // Post is called with the same three arguments by every setter in this
                            // class, so an AutoCommit write here posts the same way as one to any
                            // other column.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kamoku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the CURRE column.
        /// </summary>
        public string Curre
        {
            get
            {
                try
                {
                    // This guard also covers an empty table. With Rows.Count 0 and CurrentIndex 0
                    // the first test is true, so "" is returned and the Rows indexer is never
                    // touched.
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["CURRE"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        return Table.Rows[CurrentIndex]["CURRE"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    // A failure reading CURRE is logged with the label "Curre" and then reported
                    // as "", so a caller cannot separate a failed read from an empty value.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Curre", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The add-mode branch does not check AutoCommit. Values set while adding
                        // are never posted from here, whatever AutoCommit says.
                        NewAddRow["CURRE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["CURRE"] = value;
                        if (AutoCommit)
                        {
                            // With AutoCommit off, the change stays in the DataRow and Post is not
                            // called from this setter.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Curre", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the ZIP column.
        /// </summary>
        public string Zip
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["ZIP"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        // No formatting is applied. The cell text is returned exactly as stored,
                        // including any separator characters it holds.
                        return Table.Rows[CurrentIndex]["ZIP"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zip", ex, false, false);
                    // The read failure is logged under the label "Zip" and the property falls back
                    // to "".
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The string is passed to the cell at whatever length it has. If the
                        // DataColumn has a MaxLength that the value exceeds, the DataRow throws,
                        // the catch logs the error, and the previous value is kept.
                        NewAddRow["ZIP"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["ZIP"] = value;
                        if (AutoCommit)
                        {
                            // Post is only reached if the cell assignment just above succeeded. An
                            // exception there skips the Post call entirely.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zip", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Bound to column ADR1. The log label below is "Adr1", not the property name, so a log
        /// entry names the column-style label rather than AddressLine1.
        /// </summary>
        public string AddressLine1
        {
            get
            {
                try
                {
                    // When CurrentIndex is in range but the cell holds DBNull, the second test
                    // returns "" before any ToString call.
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["ADR1"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        return Table.Rows[CurrentIndex]["ADR1"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Adr1", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // While AddMode is set, NewAddRow must already be assigned. If it is null,
                        // this line throws, the catch logs it, and the value is lost.
                        NewAddRow["ADR1"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["ADR1"] = value;
                        if (AutoCommit)
                        {
                            // Because Post runs inside the same try block, a Post failure is
                            // logged with the "Adr1" label, even though the cell write itself
                            // succeeded.
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Adr1", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Bound to column ADR2, logged under the label "Adr2". It follows the same read and write
        /// rules as AddressLine1.
        /// </summary>
        public string AddressLine2
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["ADR2"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        // AddressLine1 and AddressLine2 are read independently. Nothing here joins
                        // them or checks one against the other.
                        return Table.Rows[CurrentIndex]["ADR2"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Adr2", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ADR2"] = value;
                    }
                    else
                    {
                        // There is no comparison with the stored value, so assigning the same text
                        // again still rewrites the cell and, with AutoCommit, still calls Post.
                        Table.Rows[CurrentIndex]["ADR2"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Adr2", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the MAIL column.
        /// </summary>
        public string Mail
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["MAIL"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        // The text is returned as stored, and its format is not checked on read.
                        return Table.Rows[CurrentIndex]["MAIL"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Mail", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The text is not validated on write either. Any string the column accepts
                        // is stored as given.
                        NewAddRow["MAIL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["MAIL"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A write failure is reported under the label "Mail". The setter returns
                    // normally, so the caller is not told that the value was not stored.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Mail", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the CUST column.
        /// </summary>
        public string Cust
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["CUST"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        // The getter returns the current cell text only. Nothing here looks up
                        // related rows for the value.
                        return Table.Rows[CurrentIndex]["CUST"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Cust", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["CUST"] = value;
                    }
                    else
                    {
                        // Changing CUST here touches only this column. Other columns of the row
                        // are left as they are.
                        Table.Rows[CurrentIndex]["CUST"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Cust", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the DESNAMESKYU column. Its log label, "DesNameSkyu", matches the
        /// property name.
        /// </summary>
        public string DesNameSkyu
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["DESNAMESKYU"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        return Table.Rows[CurrentIndex]["DESNAMESKYU"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    // If the DataTable has no DESNAMESKYU column, the indexer throws
                    // ArgumentException. That failure lands here, so the property reads "" instead
                    // of stopping the caller.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DesNameSkyu", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DESNAMESKYU"] = value;
                    }
                    else
                    {
                        // A missing DESNAMESKYU column throws on write as well. The catch below
                        // swallows it, and Post is not reached.
                        Table.Rows[CurrentIndex]["DESNAMESKYU"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DesNameSkyu", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the YLEAD column. DBNull, a missing row and a failed read all give 0.
        /// </summary>
        public decimal YLead
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["YLEAD"] is DBNull
                        )
                    {
                        // The int literal 0 is widened to decimal 0, so callers get the value 0m.
                        return 0;
                    }
                    else
                    {
                        // Convert.ToDecimal accepts any IConvertible cell. A decimal column is
                        // returned exactly. A double is converted to at most 15 significant
                        // digits. A numeric string is parsed with the current culture.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["YLEAD"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YLead", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // The decimal is boxed into the cell as is. Any scale or precision limit
                        // belongs to the DataColumn or the database, not to this setter.
                        NewAddRow["YLEAD"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["YLEAD"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YLead", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Integer view of the DELNAIJIKIKAN column.
        /// </summary>
        public int DelNaijiKikan
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["DELNAIJIKIKAN"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // A decimal cell holding 7.5 reads as 8 and one holding 6.5 reads as 6,
                        // because Convert.ToInt32 rounds halves to even. Negative values pass
                        // through unchanged.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["DELNAIJIKIKAN"]);
                    }
                }
                catch (Exception ex)
                {
                    // A conversion failure is logged with the label "DelNaijiKikan", and the
                    // property returns 0 as if the cell were empty.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DelNaijiKikan", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DELNAIJIKIKAN"] = value;
                    }
                    else
                    {
                        // Any int is accepted, including 0 and negative numbers. No range is
                        // enforced before the cell is written.
                        Table.Rows[CurrentIndex]["DELNAIJIKIKAN"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DelNaijiKikan", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the OVERTAKE column.
        /// </summary>
        public decimal OverTake
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["OVERTAKE"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // Only DBNull is mapped to 0 before the conversion. Any other cell value
                        // goes straight to Convert.ToDecimal, and a cell it cannot convert is
                        // caught and reported as 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["OVERTAKE"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OverTake", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["OVERTAKE"] = value;
                    }
                    else
                    {
                        // The new value replaces the cell with no reference to its old contents.
                        // Nothing is added or accumulated.
                        Table.Rows[CurrentIndex]["OVERTAKE"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OverTake", ex, false, false);
                }
            }
        }
        /// <summary>
        /// String view of the BUNRC column.
        /// </summary>
        public string BunrC
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["BUNRC"] is DBNull
                        )
                    {
                        return "";
                    }
                    else
                    {
                        // Codes are returned as text, so a stored "01" keeps its leading zero. A
                        // numeric column would lose that zero through ToString.
                        return Table.Rows[CurrentIndex]["BUNRC"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BunrC", ex, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BUNRC"] = value;
                    }
                    else
                    {
                        // A code column is written like any other. The setter does not check the
                        // value against any list of valid codes.
                        Table.Rows[CurrentIndex]["BUNRC"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BunrC", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Integer view of the BKUBU column. The property name and the log label "BKubu" both
        /// differ from the column name, so all three names are needed when tracing it.
        /// </summary>
        public int SegmentCode
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["BKUBU"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // A BKUBU cell stored as text such as "3" still converts. Text such as "A"
                        // throws FormatException, and the catch turns that into 0.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["BKUBU"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BKubu", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // In add mode the value lands in BKUBU of NewAddRow. The getter keeps
                        // reading the table row, so SegmentCode does not reflect this write until
                        // NewAddRow is part of Table at CurrentIndex.
                        NewAddRow["BKUBU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["BKUBU"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BKubu", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the TAISHOU column.
        /// </summary>
        public decimal Taishou
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["TAISHOU"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // Cells of types such as int or short are widened exactly by
                        // Convert.ToDecimal. For example, a stored 12 returns 12m.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TAISHOU"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Taishou", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TAISHOU"] = value;
                    }
                    else
                    {
                        // This is the same direct cell write as the other setters. Setting 0
                        // stores a real 0, not DBNull, although both read back as 0.
                        Table.Rows[CurrentIndex]["TAISHOU"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Taishou", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Integer view of the CJYUN column, logged under the label "CJyun".
        /// </summary>
        public int SequenceNumber
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["CJYUN"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // An Int64 cell above Int32.MaxValue, for example 3000000000, throws
                        // OverflowException here. The catch then reports 0 instead of the stored
                        // number.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["CJYUN"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CJyun", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // Assigning a number here does not renumber other rows. Only this one cell
                        // changes.
                        NewAddRow["CJYUN"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["CJYUN"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CJyun", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the BMAX column.
        /// </summary>
        public decimal BMax
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["BMAX"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // The value is returned as stored. This property does not compare it with
                        // any other column, such as BRITU.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["BMAX"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BMax", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BMAX"] = value;
                    }
                    else
                    {
                        // The setter does not cap the value or check it against any limit.
                        // Whatever decimal is given is written.
                        Table.Rows[CurrentIndex]["BMAX"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BMax", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the BRITU column.
        /// </summary>
        public decimal BRitu
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["BRITU"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // The stored decimal keeps its scale. For example, a cell holding 0.050
                        // returns 0.050m, and callers that format it will see the trailing zero.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["BRITU"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BRitu", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BRITU"] = value;
                    }
                    else
                    {
                        // The value is written unscaled and unrounded. Any rounding happens only
                        // where the column or the database imposes it.
                        Table.Rows[CurrentIndex]["BRITU"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BRitu", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Integer view of the JYOGAI column, logged under the label "Jyogai".
        /// </summary>
        public int ExclusionFlag
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["JYOGAI"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // Any stored integer is returned as is. Nothing here limits the value to 0
                        // or 1, so callers that test it should not assume a two-valued range.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["JYOGAI"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Jyogai", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // Any int is stored in NewAddRow as given. As with the other add-mode
                        // branches, AutoCommit has no effect here.
                        NewAddRow["JYOGAI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["JYOGAI"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Jyogai", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the ZAIK column, logged under the label "Zaik".
        /// </summary>
        public decimal StockQuantity2
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["ZAIK"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // A negative stored quantity is returned unchanged. Only DBNull, a missing
                        // row or a conversion failure yields 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["ZAIK"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zaik", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ZAIK"] = value;
                    }
                    else
                    {
                        // No relation between ZAIK, ZAIKK and ZAIKM is computed or checked here.
                        // Each column is stored exactly as it is set.
                        Table.Rows[CurrentIndex]["ZAIK"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Zaik", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the ZAIKK column, logged under the label "ZaikK".
        /// </summary>
        public decimal StockStartQuantity
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["ZAIKK"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // The read is independent of the other stock columns. A DBNull here gives
                        // 0 even if ZAIK or ZAIKM hold values.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["ZAIKK"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZaikK", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ZAIKK"] = value;
                    }
                    else
                    {
                        // Writing ZAIKK does not update ZAIK or ZAIKM. Each of these properties
                        // changes only its own cell.
                        Table.Rows[CurrentIndex]["ZAIKK"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZaikK", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the ZAIKM column, logged under the label "ZaikM".
        /// </summary>
        public decimal StockEndQuantity
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["ZAIKM"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // For example, a double cell holding 10.25 is converted to 10.25m.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["ZAIKM"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZaikM", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["ZAIKM"] = value;
                    }
                    else
                    {
                        // With AutoCommit on, setting several stock columns one after another
                        // calls Post once per property, not once for the whole group.
                        Table.Rows[CurrentIndex]["ZAIKM"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZaikM", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the MINASIZAIK column.
        /// </summary>
        public decimal MinasiZaik
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["MINASIZAIK"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // The cell is converted as stored. Nothing here derives this value from
                        // the other stock columns.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["MINASIZAIK"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MinasiZaik", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["MINASIZAIK"] = value;
                    }
                    else
                    {
                        // The value is written as given. No other cell is recalculated from it.
                        Table.Rows[CurrentIndex]["MINASIZAIK"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MinasiZaik", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the SIKAZAIK column.
        /// </summary>
        public decimal SikaZaik
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["SIKAZAIK"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // A cell holding text such as "abc" throws FormatException. The catch logs
                        // it under "SikaZaik" and returns 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["SIKAZAIK"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SikaZaik", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SIKAZAIK"] = value;
                    }
                    else
                    {
                        // A failed write leaves the old SIKAZAIK value in place, because the
                        // exception stops the assignment before Post is reached.
                        Table.Rows[CurrentIndex]["SIKAZAIK"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SikaZaik", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the TMIN column, logged under the label "TMIn".
        /// </summary>
        public decimal TimeIn
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["TMIN"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // The value is returned as a plain decimal. No time-of-day conversion or
                        // rounding is done here.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TMIN"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMIn", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TMIN"] = value;
                    }
                    else
                    {
                        // TMIN is written independently of TMOUT. The setter does not check their
                        // order.
                        Table.Rows[CurrentIndex]["TMIN"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMIn", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the TMOUT column.
        /// </summary>
        public decimal TMOut
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["TMOUT"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // A DBNull TMOUT reads as 0, the same as a stored 0, so an empty cell and
                        // a recorded 0 are indistinguishable here.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TMOUT"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMOut", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TMOUT"] = value;
                    }
                    else
                    {
                        // Post runs only when AutoCommit is set. Otherwise the new TMOUT waits in
                        // the row without being posted from here.
                        Table.Rows[CurrentIndex]["TMOUT"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMOut", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the TMOIN column, logged under the label "TMOIn".
        /// </summary>
        public decimal TimeOfficeIn
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["TMOIN"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // Only this cell is read. This property shares no state with TimeIn beyond
                        // the common row and index.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TMOIN"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMOIn", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TMOIN"] = value;
                    }
                    else
                    {
                        // Writing TMOIN changes only this cell. It does not also set TMIN.
                        Table.Rows[CurrentIndex]["TMOIN"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMOIn", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the TMOOUT column.
        /// </summary>
        public decimal TMOOut
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["TMOOUT"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // The read follows the same guard-then-convert sequence as the other
                        // decimal properties. An index at or beyond Rows.Count gives 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TMOOUT"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMOOut", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TMOOUT"] = value;
                    }
                    else
                    {
                        // The setter does not compare TMOOUT with TMOIN. Any decimal is stored.
                        Table.Rows[CurrentIndex]["TMOOUT"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMOOut", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the TMHIKI column, logged under the label "TMHiki".
        /// </summary>
        public decimal TimeDeduction
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["TMHIKI"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // A stored negative value is returned as is. No sign is applied here.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TMHIKI"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMHiki", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TMHIKI"] = value;
                    }
                    else
                    {
                        // The value is stored without being subtracted from or applied to any
                        // other column.
                        Table.Rows[CurrentIndex]["TMHIKI"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMHiki", ex, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal view of the TMOHIKI column, the last accessor in this group. Its read and write
        /// rules match TimeDeduction.
        /// </summary>
        public decimal TMOHiki
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count
                        || Table.Rows[CurrentIndex]["TMOHIKI"] is DBNull
                        )
                    {
                        return 0;
                    }
                    else
                    {
                        // A DBNull cell or a row index past the end reads as 0, and a conversion
                        // failure is logged under "TMOHiki" before 0 is returned.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["TMOHIKI"]);
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMOHiki", ex, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TMOHIKI"] = value;
                    }
                    else
                    {
                        // As in every non-add setter, the cell is written first and Post follows
                        // only under AutoCommit. A Post failure therefore leaves this cell already
                        // changed.
                        Table.Rows[CurrentIndex]["TMOHIKI"] = value;
                        if (AutoCommit)
                        {
                            Post(true, false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TMOHiki", ex, false, false);
                }
            }
        }
        #endregion
    }
}
