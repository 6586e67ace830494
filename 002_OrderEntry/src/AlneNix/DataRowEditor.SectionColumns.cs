/*
 * Exposes columns of the editor's current data row as typed properties, each bound to one named
 * column of Table. Every getter reads the row at CurrentIndex and answers an empty string or zero
 * when that index is past the last row, when the cell holds DBNull, or when reading throws. Every
 * setter writes into NewAddRow while AddMode is on. Otherwise it writes the cell of the row at
 * CurrentIndex and, if AutoCommit is set, calls Post(true, false, true) right after the write.
 * Exceptions go to errorHandler.InCatch with a message built from translated fragments, tName and
 * a column label, and are never rethrown.
 */
using System;

namespace AlneNix
{
    /// <summary>
    /// BU情報のテーブルのデータがBUBeMテーブルから変更した場合は(クラス名)BUを(クラス名)BUBに変更して下さい
    /// </summary>
    public partial class DataRowEditor
    {
        /// <summary>
        /// String view of the OLDSDATE column. The getter turns whatever type the column holds into
        /// text. The setter hands a string to the row, so the column must accept that text or the
        /// assignment throws and is logged.
        /// </summary>
        public string OldSDate
        {
            // Reads only from Table, never from NewAddRow. A value set while AddMode is on is
            // therefore not what this getter returns.
            get
            {
                try
                {
                    // The count test short-circuits before the indexer. With three rows and
                    // CurrentIndex 3, the getter answers an empty string without touching Rows. A
                    // negative index passes this test and reaches the indexer, which throws into
                    // the catch below and also ends in an empty string.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OLDSDATE"] is System.DBNull)
                        return "";
                    // ToString gives the text form of any column type. A DateTime cell, for
                    // example, comes back formatted under the current culture rather than as a
                    // date value.
                    return (string)(Table.Rows[CurrentIndex]["OLDSDATE"].ToString());
                }
                catch (Exception e)
                {
                    // The message joins three translated fragments around tName and a literal
                    // label. Here the label equals the property name, so a logged failure can be
                    // traced back to this property.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSDate", e, false, false);
                    // This is the same empty string as the DBNull and out-of-range cases, so a
                    // caller cannot tell a failed read from an empty cell.
                    return "";
                }
            }
            // The target row depends on AddMode at the moment of each call. Two assignments made
            // on either side of an AddMode change land in different rows.
            set 
            {
                try
                {
                    // In add mode the value goes only to NewAddRow and no Post follows, whatever
                    // AutoCommit is set to.
                    if (AddMode)
                        NewAddRow["OLDSDATE"] = value;
                    else
                    {
                        // This branch has no range check, unlike the getter. With CurrentIndex
                        // equal to Rows.Count the indexer throws, the catch logs it, and nothing
                        // is written.
                        Table.Rows[CurrentIndex]["OLDSDATE"] = value;
                        // Post runs after the cell has already changed. If Post throws, the
                        // in-memory row keeps the new value and the exception is only logged. Each
                        // assignment triggers its own Post, so setting five columns in a row calls
                        // Post five times.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // The exception is swallowed, so the setter returns normally whether the write
                    // or the Post failed. Reading the property back is the only way, from here, to
                    // see whether the value took.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldSDate", e, false, false);
                }
            }
        }
        /// <summary>
        /// Same pattern over OLDEDATE. It is independent of OLDSDATE, and nothing here compares the
        /// two, so an end value earlier than the start value is stored as given.
        /// </summary>
        public string OldEDate
        {
            get
            {
                try
                {
                    // With no rows at all, Rows.Count is 0, so any CurrentIndex of 0 or more
                    // returns an empty string here.
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["OLDEDATE"] is System.DBNull)
                        return "";
                    return (string)(Table.Rows[CurrentIndex]["OLDEDATE"].ToString());
                }
                catch (Exception e)
                {
                    // The label OldEDate identifies this column in the log; the translated
                    // fragments around it are shared by every property in this file.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldEDate", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    // While a new row is being built, this value reaches only NewAddRow and leaves
                    // the row at CurrentIndex unchanged.
                    if (AddMode)
                        NewAddRow["OLDEDATE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["OLDEDATE"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OldEDate", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column ZNAME. An empty result can mean an empty cell, a DBNull cell, an index past
        /// the last row, or a failed read; these are not told apart.
        /// </summary>
        public string ZName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ZNAME"] is System.DBNull)
                        return "";
                    // A present value is returned as its text even when it is an empty string, so
                    // "" can also come from real data.
                    return (string)(Table.Rows[CurrentIndex]["ZNAME"].ToString());
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZName", e, false, false);
                    return "";
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["ZNAME"] = value;
                    else
                    {
                        // Assigning the value a cell already holds still goes through the indexer
                        // and, with AutoCommit on, still calls Post.
                        Table.Rows[CurrentIndex]["ZNAME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ZName", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column DESNAME. A setter call with AddMode on leaves the committed row at
        /// CurrentIndex untouched.
        /// </summary>
        public string DesName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DESNAME"] is System.DBNull)
                        return "";
                    // The getter never returns null: DBNull and out-of-range both give "", and a
                    // present cell gives its ToString text.
                    return (string)(Table.Rows[CurrentIndex]["DESNAME"].ToString());
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DesName", e, false, false);
                    return "";
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["DESNAME"] = value;
                    else
                    {
                        // The string is assigned to the cell as is. No trimming or length check
                        // happens here, so any limit on the column is enforced only when the row
                        // accepts or stores it.
                        Table.Rows[CurrentIndex]["DESNAME"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DesName", e, false, false);
                }
            }
        }
        /// <summary>
        /// Separate column DESNAMEGENP, not derived from DesName. The two are read and written
        /// independently, so changing one leaves the other as it was.
        /// </summary>
        public string DesNameGenp
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DESNAMEGENP"] is System.DBNull)
                        return "";

                    return (string)(Table.Rows[CurrentIndex]["DESNAMEGENP"].ToString());
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DesNameGenp", e, false, false);
                    return "";
                }
            }
            set 
            {
                try
                {
                    // As with the other setters, nothing is posted on this path even if AutoCommit
                    // is on.
                    if (AddMode)
                        NewAddRow["DESNAMEGENP"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["DESNAMEGENP"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DesNameGenp", e, false, false);
                }
            }
        }
        /// <summary>
        /// Property and column names differ here: this reads and writes column GKU and logs
        /// failures under the label Gku rather than GakuCode.
        /// </summary>
        public int GakuCode
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["GKU"] is System.DBNull)
                        return 0;
                    // Convert.ToInt32 accepts numeric and numeric-text cells. A decimal cell of
                    // 2.5 rounds to 2 and 3.5 to 4 under round-half-to-even. A value beyond the
                    // int range throws OverflowException, which the catch turns into 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["GKU"]);
                }
                catch (Exception e)
                {
                    // Because 0 is also the answer for a missing row or DBNull, a stored 0 and a
                    // failed conversion look the same to callers.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Gku", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["GKU"] = value;
                    else
                    {
                        // The int is boxed and given to the row. If the column's type cannot take
                        // it, the assignment throws and the cell keeps its old value.
                        Table.Rows[CurrentIndex]["GKU"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Gku", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column CALEN. The getter returns 0 both for an empty cell and for a row index
        /// past the end, so 0 cannot work as a stored marker distinct from no data.
        /// </summary>
        public int CaleN
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CALEN"] is System.DBNull)
                        return 0;
                    // A text cell such as "12" parses to 12. Text such as "abc" raises
                    // FormatException and yields 0 through the catch.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["CALEN"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CaleN", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CALEN"] = value;
                    else
                    {
                        // An assignment here marks the row at CurrentIndex as modified in Table
                        // even when AutoCommit is off. The change stays pending in memory until
                        // something posts it.
                        Table.Rows[CurrentIndex]["CALEN"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CaleN", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column CALEM, read and written separately from CaleN. Setting both with
        /// AutoCommit on posts twice, once after each assignment.
        /// </summary>
        public int CaleM
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["CALEM"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["CALEM"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CaleM", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["CALEM"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["CALEM"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CaleM", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column MATOMEH. In add mode the value is kept only in NewAddRow, so reading
        /// MatomeH right after setting it returns the value of the row at CurrentIndex instead.
        /// </summary>
        public int MatomeH
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MATOMEH"] is System.DBNull)
                        return 0;
                    // A boolean cell would also convert here, giving 1 for true and 0 for false,
                    // because Convert.ToInt32 accepts bool.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["MATOMEH"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MatomeH", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["MATOMEH"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["MATOMEH"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MatomeH", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column SORTORDER, stored as given with no range or uniqueness check. Negative
        /// values, or the same value on several rows, are accepted by this property.
        /// </summary>
        public int SortOrder
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["SORTORDER"] is System.DBNull)
                        return 0;
                    // The count check uses Table.Rows.Count at the moment of the call, so rows
                    // removed from Table since CurrentIndex was set make this return 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["SORTORDER"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SortOrder", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["SORTORDER"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["SORTORDER"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SortOrder", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column BUNRS, exposed as a string even if the column itself holds another type.
        /// </summary>
        public string BunrS
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BUNRS"] is System.DBNull)
                        return "";

                    // For a numeric column, the returned text follows the current culture's number
                    // format, so a decimal cell may show a comma as the decimal separator under
                    // some cultures.
                    return (string)(Table.Rows[CurrentIndex]["BUNRS"].ToString());
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BunrS", e, false, false);
                    return "";
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["BUNRS"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["BUNRS"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BunrS", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column BUSHO. Reads go to the row at CurrentIndex even while AddMode is on.
        /// </summary>
        public string Busho
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BUSHO"] is System.DBNull)
                        return "";
                    return (string)(Table.Rows[CurrentIndex]["BUSHO"].ToString());
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Busho", e, false, false);
                    return "";
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["BUSHO"] = value;
                    else
                    {
                        // If the row at CurrentIndex has been deleted in Table, setting its cell
                        // throws, and the catch logs it without writing.
                        Table.Rows[CurrentIndex]["BUSHO"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Busho", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column POWER. Convert.ToDecimal accepts integer, floating and numeric-text
        /// cells. A double cell of 0.1 comes back as 0.1m. A NaN or infinite double throws
        /// OverflowException, and the catch answers 0.
        /// </summary>
        public Decimal Power
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["POWER"] is System.DBNull)
                        return 0;
                    // An integer cell of 7 reads as 7m with no fractional digits; the scale of the
                    // result follows the stored value.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["POWER"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Power", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["POWER"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["POWER"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Power", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column RATE. No bounds are applied, so negative or very large rates are stored
        /// as passed.
        /// </summary>
        public Decimal Rate
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["RATE"] is System.DBNull)
                        return 0;
                    // A text cell such as "1.5" is parsed with the current culture, so the same
                    // text can read differently, or fail and give 0, on a machine with another
                    // decimal separator.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["RATE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Rate", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["RATE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["RATE"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Rate", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column ARATE, read and written separately from RATE. Nothing here derives one
        /// from the other.
        /// </summary>
        public Decimal ARate
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["ARATE"] is System.DBNull)
                        return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["ARATE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ARate", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["ARATE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["ARATE"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "ARate", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column YRATE, also stored on its own. Setting Rate, ARate and YRate in turn with
        /// AutoCommit on leads to three Post calls.
        /// </summary>
        public Decimal YRate
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["YRATE"] is System.DBNull)
                        return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["YRATE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YRate", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["YRATE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["YRATE"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YRate", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column DOFLAT. Values pass through unchecked, so any int can be stored and read
        /// back.
        /// </summary>
        public int DoFlat
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DOFLAT"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["DOFLAT"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DoFlat", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["DOFLAT"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["DOFLAT"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DoFlat", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column BFNORMA, held apart from NORMA. This property neither reads nor updates
        /// Norma.
        /// </summary>
        public Decimal BfNorma
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["BFNORMA"] is System.DBNull)
                        return 0;
                    // DBNull reads as 0 here, so an unset BFNORMA and an explicit 0 look the same
                    // to callers.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["BFNORMA"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BfNorma", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["BFNORMA"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["BFNORMA"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BfNorma", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column TOUJITU, with the same DBNull-to-zero rule as the other decimal
        /// properties.
        /// </summary>
        public Decimal Toujitu
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TOUJITU"] is System.DBNull)
                        return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TOUJITU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Toujitu", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["TOUJITU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["TOUJITU"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Toujitu", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column NORMA. Its value is not linked to BfNorma or Toujitu by this code; each
        /// is its own cell.
        /// </summary>
        public Decimal Norma
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NORMA"] is System.DBNull)
                        return 0;
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["NORMA"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Norma", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NORMA"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["NORMA"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Norma", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column COUNTORDER. It is stored on its own and not tied to CountOkure or
        /// CountSusumi by this code.
        /// </summary>
        public int CountOrder
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["COUNTORDER"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["COUNTORDER"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CountOrder", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["COUNTORDER"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["COUNTORDER"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CountOrder", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column COUNTOKURE, stored as given, negative values included.
        /// </summary>
        public int CountOkure
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["COUNTOKURE"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["COUNTOKURE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CountOkure", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["COUNTOKURE"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["COUNTOKURE"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CountOkure", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column COUNTSUSUMI. If the column's type is wider than int, a cell above
        /// int.MaxValue cannot be read and yields 0 after logging.
        /// </summary>
        public int CountSusumi
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["COUNTSUSUMI"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["COUNTSUSUMI"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CountSusumi", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["COUNTSUSUMI"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["COUNTSUSUMI"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CountSusumi", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column WEB, exposed as a plain int rather than a bool, so any integer value
        /// passes through both ways.
        /// </summary>
        public int Web
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WEB"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["WEB"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Web", e, false, false);
                    return 0;
                }
            }
            set 
            {
                try
                {
                    if (AddMode)
                        NewAddRow["WEB"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["WEB"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Web", e, false, false);
                }
            }
        }

        /// <summary>
        /// Integer column NOANSTERM, read as int with no unit conversion, so whatever unit the
        /// column uses reaches the caller unchanged.
        /// </summary>
        public int NoAnsTerm
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["NOANSTERM"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["NOANSTERM"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NoAnsTerm", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["NOANSTERM"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["NOANSTERM"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "NoAnsTerm", e, false, false);
                }
            }
        }

        /// <summary>
        /// Integer column MAILTERM, with the same unchecked int round trip as NoAnsTerm.
        /// </summary>
        public int MailTerm
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["MAILTERM"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["MAILTERM"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MailTerm", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["MAILTERM"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["MAILTERM"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "MailTerm", e, false, false);
                }
            }
        }

        /// <summary>
        /// Text column DENPPATTERN. The text is neither validated nor trimmed on either side, so
        /// surrounding spaces in the cell come back as they are.
        /// </summary>
        public string DenpPattern
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DENPPATTERN"] is System.DBNull)
                        return "";
                    return (string)(Table.Rows[CurrentIndex]["DENPPATTERN"].ToString());
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DenpPattern", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["DENPPATTERN"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["DENPPATTERN"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DenpPattern", e, false, false);
                }
            }
        }

        /// <summary>
        /// Integer column TANKSEARCHKU. Out-of-range rows, DBNull and failed conversions all read
        /// as 0.
        /// </summary>
        public int TankSearchKu
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TANKSEARCHKU"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["TANKSEARCHKU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TankSearchKu", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["TANKSEARCHKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["TANKSEARCHKU"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "TankSearchKu", e, false, false);
                }
            }
        }
        /// <summary>
        /// Another renamed mapping: property FractionAmount uses column HASUUGAKU and logs under
        /// the label HasuuGaku.
        /// </summary>
        public int FractionAmount
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HASUUGAKU"] is System.DBNull)
                        return 0;
                    // This is exposed as int even if the column holds fractions. A cell of 10.5
                    // reads as 10 and 11.5 as 12, because Convert.ToInt32 rounds half to even.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["HASUUGAKU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HasuuGaku", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["HASUUGAKU"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HASUUGAKU"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HasuuGaku", e, false, false);
                }
            }
        }
        /// <summary>
        /// Property FractionTax maps to column HASUUTAX with log label HasuuTax. It uses the same
        /// int conversion and rounding as FractionAmount.
        /// </summary>
        public int FractionTax
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HASUUTAX"] is System.DBNull)
                        return 0;
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["HASUUTAX"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HasuuTax", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["HASUUTAX"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HASUUTAX"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HasuuTax", e, false, false);
                }
            }
        }

        /// <summary>
        /// Text column HITO, with the same empty-string answer for missing rows, DBNull and failed
        /// reads.
        /// </summary>
        public string Hito
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HITO"] is System.DBNull)
                        return "";
                    return (string)(Table.Rows[CurrentIndex]["HITO"].ToString());
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Hito", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["HITO"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HITO"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Hito", e, false, false);
                }
            }
        }
        /// <summary>
        /// Property Phone maps to column TEL and logs under the label Tel. The value is kept as
        /// text, so leading zeros and separators survive a round trip.
        /// </summary>
        public string Phone
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["TEL"] is System.DBNull)
                        return "";
                    return (string)(Table.Rows[CurrentIndex]["TEL"].ToString());
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tel", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                        NewAddRow["TEL"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["TEL"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tel", e, false, false);
                }
            }
        }
    }
}
