/*
 * Exposes columns of the row at CurrentIndex in Table as typed properties of DataRowEditor, one
 * property per column. Each getter reads the current row and turns an index past the end, a DBNull
 * cell or any exception into an empty string, zero or decimal.Zero. Each setter writes to
 * NewAddRow when AddMode is set; otherwise it writes to the current row and posts it through Post
 * when AutoCommit is set. Every accessor relies on CurrentIndex, Table, NewAddRow, AddMode and
 * AutoCommit being held elsewhere in the class. No exception leaves any accessor: each failure
 * goes to errorHandler.InCatch with a message naming tName and a property label.
 */
using System;

namespace AlneNix
{
    public partial class DataRowEditor
    {
        /// <summary>
        /// Text column MNAME. This getter and setter set the shape that every later property
        /// repeats. Only the column name, the result type and the label passed to the error handler
        /// change, so a change to this shape normally has to be made in all of them.
        /// </summary>
        public string MName
        {
            get
            {
                try
                {
					// Only the upper bound is checked. With 3 rows and CurrentIndex 3, the getter
					// returns an empty string without touching the rows. A negative index reaches
					// the indexer below, which throws, and the catch then also returns an empty
					// string.
					if(CurrentIndex>=Table.Rows.Count)                   return "";
					// A database null becomes an empty string, so callers never receive DBNull. As
					// a result, an empty cell, a null cell, a missing row and a failed read all
					// look the same to the caller.
					if(Table.Rows[CurrentIndex]["MNAME"]is System.DBNull)return "";
					// ToString gives the text of whatever the cell holds, so a column of a
					// non-text type still yields a string here instead of failing.
					return Table.Rows[CurrentIndex]["MNAME"].ToString();
                }
                catch (Exception e)
                {
                    // The message joins three translated fragments, the table name in tName and
                    // the property label. The label is the literal text at the end, not something
                    // derived from the column name, so it has to be kept in step by hand.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"MName", e, false, false);
					// Returning the empty value after reporting means the getter never throws, so
					// code that reads this property during display keeps running even when the row
					// or the column is absent.
					return "";
                }
            }
            // The setter chooses its target from AddMode alone. It does not check CurrentIndex
            // against the row count the way the getter does.
            set
            {
                try
                {
                    // During an add, the value goes onto NewAddRow and nothing is posted. The
                    // getter above still reads Table.Rows[CurrentIndex], so it does not return a
                    // value written in add mode.
                    if (AddMode)
                    {
                        NewAddRow["MNAME"] = value;
                    }
                    else
                    {
                        // In edit mode the cell of the current row changes first. The DataRow
                        // converts the value to the column's type and throws when it cannot, which
                        // lands in the catch before any post.
                        Table.Rows[CurrentIndex]["MNAME"] = value;
                        // With AutoCommit, each property assignment posts on its own, so setting
                        // three properties one after another calls Post three times. If Post
                        // throws, the cell keeps its new value, because the assignment above has
                        // already happened.
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    // Setter failures are reported, never rethrown. The caller cannot tell that
                    // the write or the post failed, except through whatever InCatch itself does.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"MName", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column GNAME, read and written like MName, with GName as the error label.
        /// </summary>
        public string GName
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return "";
					// The DBNull check runs before ToString, so a null cell yields an empty string
					// rather than the text of DBNull.
					if(Table.Rows[CurrentIndex]["GNAME"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["GNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"GName", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    // The same AddMode split as MName applies: the pending new row receives the
                    // value, and Table is left untouched until that row is added elsewhere.
                    if (AddMode)
                    {
                        NewAddRow["GNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["GNAME"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"GName", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column NNAME, with the same bounds, null and AddMode handling as the other text
        /// columns.
        /// </summary>
        public string NName
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return "";
					if(Table.Rows[CurrentIndex]["NNAME"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["NNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"NName", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NNAME"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"NName", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text property over column ANUM. The cell is returned as text even if the column holds
        /// numbers, so a stored 12 comes back as "12".
        /// </summary>
        public string ANum
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return "";
					if(Table.Rows[CurrentIndex]["ANUM"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["ANUM"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"ANum", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // A string written to a numeric column is converted by the row, so "12" is
                        // accepted, while text that cannot be converted throws and is reported
                        // under ANum.
                        NewAddRow["ANUM"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["ANUM"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"ANum", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column MAINBUMO, error label MainBumo. It is stored and posted independently of the
        /// Bumo property further down.
        /// </summary>
        public string MainBumo
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return "";
					if(Table.Rows[CurrentIndex]["MAINBUMO"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["MAINBUMO"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"MainBumo", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["MAINBUMO"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["MAINBUMO"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"MainBumo", e, false, false);
                }
            }
        }
        /// <summary>
        /// First integer property. It reads column DOFUKUSUU but reports errors under the label
        /// DoFukusuu, so log entries carry that label rather than the property name.
        /// </summary>
        public int DoMultiplicity
        {
            get
            {
                try
                {
					// Integer getters use 0 as their empty value for a missing row, a DBNull cell
					// and any failure. A stored 0 therefore cannot be told apart from those cases.
					if(CurrentIndex>=Table.Rows.Count)                   return 0;
					if(Table.Rows[CurrentIndex]["DOFUKUSUU"]is System.DBNull)return 0;
					// Convert.ToInt32 rounds fractional values half to even, so a stored 2.5 reads
					// as 2 and 3.5 reads as 4. A value outside the int range, or text that does
					// not parse, throws, and the catch returns 0.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["DOFUKUSUU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoFukusuu", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        // Because the property type is int, only whole numbers can be written
                        // through this setter, even if the column itself holds fractions.
                        NewAddRow["DOFUKUSUU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DOFUKUSUU"] = value;
                        // The post happens only outside add mode, so a row being added is never
                        // posted by a property set, whatever AutoCommit says.
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoFukusuu", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column DOSEIBAN, with the same rule of zero for a missing row, null or failure.
        /// </summary>
        public int DoSeiban
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return 0;
					if(Table.Rows[CurrentIndex]["DOSEIBAN"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["DOSEIBAN"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoSeiban", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DOSEIBAN"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DOSEIBAN"] = value;
                        // Post receives the same three arguments from every setter, so posting
                        // behaves the same whichever column was changed.
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoSeiban", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column LINKSLIP, error label LinkSlip.
        /// </summary>
        public int LinkSlip
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return 0;
					if(Table.Rows[CurrentIndex]["LINKSLIP"]is System.DBNull)return 0;
					// A text cell such as "7" also converts to 7 here, because Convert.ToInt32
					// parses strings.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["LINKSLIP"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"LinkSlip", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["LINKSLIP"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["LINKSLIP"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"LinkSlip", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column SPICKKU, error label SPickKu.
        /// </summary>
        public int SPickKu
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return 0;
					if(Table.Rows[CurrentIndex]["SPICKKU"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["SPICKKU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"SPickKu", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SPICKKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SPICKKU"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"SPickKu", e, false, false);
                }
            }
        }
        /// <summary>
        /// Reads and writes column SEIBHKU and reports errors under the label SeibHku, not under
        /// the property name.
        /// </summary>
        public int ProductionClass
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return 0;
					if(Table.Rows[CurrentIndex]["SEIBHKU"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["SEIBHKU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"SeibHku", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SEIBHKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SEIBHKU"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"SeibHku", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column DORIREKIOYA. It sits beside DoRirekiKo, but each reads only its own
        /// column, and setting one never changes the other.
        /// </summary>
        public int DoRirekiOya
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                    return 0;
					if(Table.Rows[CurrentIndex]["DORIREKIOYA"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["DORIREKIOYA"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoRirekiOya", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DORIREKIOYA"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DORIREKIOYA"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoRirekiOya", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column DORIREKIKO, handled exactly like DoRirekiOya above.
        /// </summary>
        public int DoRirekiKo
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                    return 0;
					if(Table.Rows[CurrentIndex]["DORIREKIKO"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["DORIREKIKO"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoRirekiKo", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DORIREKIKO"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DORIREKIKO"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoRirekiKo", e, false, false);
                }
            }
        }
        /// <summary>
        /// The property is backed by column DOLOT and reports under the label DoLot, so searches by
        /// property name will not find its log entries.
        /// </summary>
        public int LotCount
        {
            get
            {
                try
                {
					// A missing row reads as 0, just as an empty DOLOT cell does.
					if(CurrentIndex>=Table.Rows.Count)                 return 0;
					if(Table.Rows[CurrentIndex]["DOLOT"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["DOLOT"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoLot", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DOLOT"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DOLOT"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"DoLot", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column PROJONLY, error label ProjOnly.
        /// </summary>
        public int ProjOnly
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                    return 0;
					if(Table.Rows[CurrentIndex]["PROJONLY"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["PROJONLY"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"ProjOnly", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["PROJONLY"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["PROJONLY"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"ProjOnly", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column TANI1, error label Tani1.
        /// </summary>
        public string Tani1
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                  return "";
					if(Table.Rows[CurrentIndex]["TANI1"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["TANI1"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Tani1", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["TANI1"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["TANI1"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Tani1", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer view of column OYAK, reported under the label Oyak. Any stored value is returned
        /// as is, and nothing here limits it to 0 or 1.
        /// </summary>
        public int ParentFlag 
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)              return 0;
					if(Table.Rows[CurrentIndex]["OYAK"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["OYAK"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Oyak", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["OYAK"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["OYAK"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Oyak", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column NOTE. An absent note and an empty note both read as an empty string.
        /// </summary>
        public string Note
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)              return "";
					if(Table.Rows[CurrentIndex]["NOTE"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["NOTE"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Note", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NOTE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NOTE"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Note", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column SYSNOTE. Its error label is the upper-case text SYSNOTE, unlike the
        /// mixed-case labels of the other properties.
        /// </summary>
        public string SysNote
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                      return "";
					if(Table.Rows[CurrentIndex]["SYSNOTE"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["SYSNOTE"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"SYSNOTE", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["SYSNOTE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["SYSNOTE"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"SYSNOTE", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal property over column INPUTDATE. The getter returns decimal.Zero for a missing
        /// row, a DBNull cell or a failure, and passes any stored number through unchanged.
        /// </summary>
        public decimal InputDate
        {
            get
            {
                try
                {
					// For decimal properties the empty value is decimal.Zero, so a genuine zero
					// and an absent value read the same.
					if(CurrentIndex>=Table.Rows.Count)                        return decimal.Zero;
					if(Table.Rows[CurrentIndex]["INPUTDATE"]is System.DBNull) return decimal.Zero;
					// Convert.ToDecimal parses text cells with the current culture, so the same
					// text can read differently under cultures with a comma decimal separator.
					// Text that does not parse throws, and the catch returns zero.
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["INPUTDATE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"InputDate", e, false, false);
					return decimal.Zero;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["INPUTDATE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["INPUTDATE"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"InputDate", e, false, false);
                }
            }
        }

        /// <summary>
        /// Text column INPUTUSER. Nothing here fills it in, so it holds only what a caller sets.
        /// </summary>
        public string InputUser
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                      return "";
					if(Table.Rows[CurrentIndex]["INPUTUSER"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["INPUTUSER"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"InputUser", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["INPUTUSER"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["INPUTUSER"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"InputUser", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column BUNR, error label Bunr.
        /// </summary>
        public string Bunr
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return "";
					if(Table.Rows[CurrentIndex]["BUNR"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["BUNR"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Bunr", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BUNR"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["BUNR"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Bunr", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column BUMO. It is kept apart from MAINBUMO: writing one leaves the other as it
        /// was.
        /// </summary>
        public string Bumo
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return "";
					if(Table.Rows[CurrentIndex]["BUMO"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["BUMO"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Bumo", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BUMO"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["BUMO"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Bumo", e, false, false);
                }
            }
        }
        /// <summary>
        /// Text column VENDOR, error label Vendor.
        /// </summary>
        public string Vendor
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                    return "";
					if(Table.Rows[CurrentIndex]["VENDOR"]is System.DBNull)return "";
					return Table.Rows[CurrentIndex]["VENDOR"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Vendor", e, false, false);
					return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["VENDOR"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["VENDOR"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Vendor", e, false, false);
                }
            }
        }

        /// <summary>
        /// Integer column FIXLEVEL, error label FixLevel. The value is returned as stored, and no
        /// range is enforced when it is read or written.
        /// </summary>
        public int FixLevel
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                     return 0;
					if(Table.Rows[CurrentIndex]["FIXLEVEL"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["FIXLEVEL"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"FixLevel", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["FIXLEVEL"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["FIXLEVEL"] = value;
                        if (AutoCommit)
                            Post(true, false,true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"FixLevel", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column DKAKU, reported under the label dKaku. The accessor only stores and
        /// returns the number; nothing here applies it to other values.
        /// </summary>
        public decimal DisplayRounding
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                    return decimal.Zero;
					if(Table.Rows[CurrentIndex]["DKAKU"]is System.DBNull) return decimal.Zero;
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["DKAKU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"dKaku", e, false, false);
					return decimal.Zero;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["DKAKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["DKAKU"] = value;
                        // The post is the last step of the try, so a conversion failure on the
                        // cell above skips it, while a post failure leaves the cell already
                        // changed.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"dKaku", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column KAKU, error label Kaku. It is independent of DisplayRounding, so changing
        /// one does not touch the other.
        /// </summary>
        public decimal Rounding
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return decimal.Zero;
					if(Table.Rows[CurrentIndex]["KAKU"]is System.DBNull) return decimal.Zero;
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["KAKU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Kaku", e, false, false);
					return decimal.Zero;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KAKU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KAKU"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Kaku", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column KOTEIM, error label KoteiM. Reading rounds instead of truncating: a
        /// stored 99.5 reads as 100 and 98.5 reads as 98, because Convert.ToInt32 rounds half to
        /// even.
        /// </summary>
        public int FixedMaterialCost
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                     return 0;
					if(Table.Rows[CurrentIndex]["KOTEIM"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["KOTEIM"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"KoteiM", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KOTEIM"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KOTEIM"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"KoteiM", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column STZAIK, error label StZaik. Fractions are kept, so a stored 1.25 reads
        /// back as 1.25.
        /// </summary>
        public decimal StockQuantity
        {
            get
            {
                try
                {
					// A missing row reads as zero, so a quantity of zero and a row that does not
					// exist look alike to callers.
					if(CurrentIndex>=Table.Rows.Count)                   return decimal.Zero;
					if(Table.Rows[CurrentIndex]["STZAIK"]is System.DBNull) return decimal.Zero;
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["STZAIK"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"StZaik", e, false, false);
					return decimal.Zero;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["STZAIK"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["STZAIK"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"StZaik", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column LEAD, error label Lead.
        /// </summary>
        public decimal Lead
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return decimal.Zero;
					if(Table.Rows[CurrentIndex]["LEAD"]is System.DBNull) return decimal.Zero;
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["LEAD"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Lead", e, false, false);
					return decimal.Zero;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["LEAD"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["LEAD"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Lead", e, false, false);
                }
            }
        }
        /// <summary>
        /// Decimal column KOUKI, error label Kouki.
        /// </summary>
        public decimal PeriodCode
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                     return decimal.Zero;
					if(Table.Rows[CurrentIndex]["KOUKI"]is System.DBNull) return decimal.Zero;
					return Convert.ToDecimal(Table.Rows[CurrentIndex]["KOUKI"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Kouki", e, false, false);
					return decimal.Zero;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KOUKI"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["KOUKI"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Kouki", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column HOJYUU, error label Hojyuu. Because the setter takes an int, a fractional
        /// amount cannot be written through this property.
        /// </summary>
        public int SupplementQuantity
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                   return 0;
					if(Table.Rows[CurrentIndex]["HOJYUU"]is System.DBNull)return 0;
					// If the column stores fractions, the value is rounded half to even on
					// reading, so 0.5 reads as 0.
					return Convert.ToInt32(Table.Rows[CurrentIndex]["HOJYUU"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Hojyuu", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["HOJYUU"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["HOJYUU"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Hojyuu", e, false, false);
                }
            }
        }
        /// <summary>
        /// Integer column KURIAGE, error label Kuriage, with the same zero-on-empty reading and
        /// AddMode writing as the other integer properties.
        /// </summary>
        public int Kuriage
        {
            get
            {
                try
                {
					if(CurrentIndex>=Table.Rows.Count)                    return 0;
					if(Table.Rows[CurrentIndex]["KURIAGE"]is System.DBNull)return 0;
					return Convert.ToInt32(Table.Rows[CurrentIndex]["KURIAGE"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Kuriage", e, false, false);
					return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["KURIAGE"] = value;
                    }
                    else
                    {
                        // When AddMode is off, the write goes straight to the current row, and the
                        // getter reads it back at once, even before any post.
                        Table.Rows[CurrentIndex]["KURIAGE"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)+"Kuriage", e, false, false);
                }
            }
        }
    }
}
