/*
 * Maps the decimal columns HIMOKU13 through HIMOKU42 of the current table row onto thirty decimal
 * properties, each built on the same read and write pattern. A read takes the row at CurrentIndex
 * and turns a cursor past the last row, a DBNull cell or any caught exception into 0. A write goes
 * to NewAddRow while AddMode is set. Otherwise it goes into Table.Rows[CurrentIndex], followed by
 * Post when AutoCommit is on. Table, CurrentIndex, AddMode, NewAddRow, AutoCommit, tName and
 * errorHandler all come from the rest of the partial class, so the cursor and mode must be set
 * before these properties are used. Exceptions raised inside the try blocks are handed to
 * errorHandler.InCatch and are not rethrown by the property.
 */
using System;

namespace AlneNix
{
    public partial class DataRowEditor
    {
        /// <summary>
        /// Himoku13プロパティ
        /// </summary>
        public decimal Himoku13
        {
            // Reads the HIMOKU13 cell of the row at CurrentIndex. The || short-circuits, so with 5
            // rows and CurrentIndex 5 the getter returns 0 without ever indexing Rows[5], and the
            // DBNull test only runs on a row that exists.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU13"] is System.DBNull) return 0;
                    
                    // Convert.ToDecimal accepts whatever type the column stores, so an Int32 of
                    // 1200 comes back as 1200m and a Double of 0.25 as 0.25m.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU13"]);
                }
                catch (Exception e)
                {
                    // A missing HIMOKU13 column or a value Convert.ToDecimal cannot handle lands
                    // here. The message joins three translated fragments, the table name in tName
                    // and the property name, and that name is the only part telling which column
                    // failed.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku13", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    // While AddMode is set, the value goes only into NewAddRow, with no
                    // CurrentIndex check and no Post; nothing in this setter posts the pending
                    // row.
                    if (AddMode) NewAddRow["HIMOKU13"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU13"] = value;
                        // Post runs only after the assignment above succeeded, so a failed write
                        // never triggers a post.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku13", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku14プロパティ
        /// </summary>
        public decimal Himoku14
        {
            // A result of 0 is returned alike for a stored zero, a DBNull cell, a CurrentIndex
            // past the last row and any caught exception, so callers cannot tell these cases apart
            // from the value alone.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU14"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU14"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku14", e, false, false);
                    // The getter must still yield a decimal after logging, and 0 lets callers keep
                    // adding columns together as if the cell were empty.
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU14"] = value;
                    else
                    {
                        // No range check guards this write. An out-of-range CurrentIndex makes
                        // Rows throw, the catch logs it and the value is not stored anywhere.
                        Table.Rows[CurrentIndex]["HIMOKU14"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // Uses the same message text as the getter, so the log entry tells a failed
                    // read from a failed write only through the exception passed with it.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku14", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku15プロパティ
        /// </summary>
        public decimal Himoku15
        {
            // The getter never looks at AddMode or NewAddRow, so while an add is pending it still
            // reports the row at CurrentIndex, not the value just given to the setter.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU15"] is System.DBNull) return 0;
                    
                    // A string cell is parsed with the current culture. Text that is not a number
                    // makes Convert.ToDecimal throw FormatException, and the catch below turns
                    // that into 0.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU15"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku15", e, false, false);
                    return 0;
                }
            }
            // Because value is a non-nullable decimal, this setter can only store numbers; it
            // cannot put DBNull back into HIMOKU15.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU15"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU15"] = value;
                        // With AutoCommit off, the new value stays in the DataRow until some other
                        // call posts it. With it on, Post is called with the fixed flags true,
                        // false, true after this single assignment.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku15", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku16プロパティ
        /// </summary>
        public decimal Himoku16
        {
            // With an empty table Rows.Count is 0, so any CurrentIndex of 0 or more returns 0 at
            // once.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU16"] is System.DBNull) return 0;
                    
                    // A Double too large for decimal, such as 1e30, exceeds decimal's range of
                    // about 7.9e28. Convert.ToDecimal then throws OverflowException, and the
                    // getter returns 0 after logging.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU16"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku16", e, false, false);
                    return 0;
                }
            }
            // Example: Himoku16 += 5 on a row whose cell is DBNull reads 0 through the getter and
            // writes 5, so a read-modify-write turns an empty cell into a number.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU16"] = value;
                    else
                    {
                        // The write happens before Post, so if Post throws, the catch logs it but
                        // this setter does not undo the value already placed in the row.
                        Table.Rows[CurrentIndex]["HIMOKU16"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku16", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku17プロパティ
        /// </summary>
        public decimal Himoku17
        {
            // The row is fetched by index on every read, so the value follows whichever row
            // CurrentIndex points at when the getter runs; moving the cursor changes what this
            // property returns.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU17"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU17"]);
                }
                catch (Exception e)
                {
                    // Exceptions from Rows, the column lookup and Convert.ToDecimal all reach this
                    // one handler. Nothing is rethrown, so callers see only the 0 returned next.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku17", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    // In AddMode the table row at CurrentIndex is left untouched, and the write
                    // can succeed even when the table has no rows.
                    if (AddMode) NewAddRow["HIMOKU17"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU17"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku17", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku18プロパティ
        /// </summary>
        public decimal Himoku18
        {
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU18"] is System.DBNull) return 0;
                    
                    // Reached only when the row exists and the cell is not DBNull, so the
                    // conversion sees an actual stored value.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU18"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku18", e, false, false);
                    return 0;
                }
            }
            // The setter picks one of two targets: NewAddRow when AddMode is true, otherwise
            // Table.Rows[CurrentIndex]. The other target is not touched in the same call.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU18"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU18"] = value;
                        // Post is skipped in AddMode even if AutoCommit is on, because this check
                        // sits inside the else branch.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // A decimal the HIMOKU18 column cannot accept makes the DataRow assignment
                    // throw; it is logged here and Post is not reached.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku18", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku19プロパティ
        /// </summary>
        public decimal Himoku19
        {
            // Example: with 3 rows and CurrentIndex 1, the second row is read. If its HIMOKU19 is
            // DBNull the result is 0, and if it holds 750 the result is 750m.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU19"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU19"]);
                }
                catch (Exception e)
                {
                    // The handler receives the translated prefix, tName and the literal
                    // "Himoku19". Changing that literal alters only the log text, not which column
                    // is read.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku19", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU19"] = value;
                    else
                    {
                        // The assigned decimal replaces whatever HIMOKU19 held in that row, DBNull
                        // included.
                        Table.Rows[CurrentIndex]["HIMOKU19"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku19", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku20プロパティ
        /// </summary>
        public decimal Himoku20
        {
            // Apart from the call to errorHandler.InCatch on failure, reading changes nothing: not
            // the row, the cursor or any mode flag.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU20"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU20"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku20", e, false, false);
                    // After a failure the caller gets 0 with no flag, so code that must tell an
                    // error from an empty cell has to inspect the row itself.
                    return 0;
                }
            }
            set
            {
                try
                {
                    // Nothing checks CurrentIndex in this branch, so values can be set on the
                    // pending row wherever the cursor stands.
                    if (AddMode) NewAddRow["HIMOKU20"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU20"] = value;
                        // Each assignment posts separately, so setting several Himoku columns with
                        // AutoCommit on calls Post once per property.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku20", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku21プロパティ
        /// </summary>
        public decimal Himoku21
        {
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU21"] is System.DBNull) return 0;
                    
                    // Example: a Decimal column holding 1234.50 is returned as 1234.50m;
                    // Convert.ToDecimal only changes values of other types.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU21"]);
                }
                catch (Exception e)
                {
                    // The two trailing false arguments are passed the same way by every handler in
                    // this part of the class, for reads and writes alike.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku21", e, false, false);
                    return 0;
                }
            }
            set
            {
                // Everything inside this try, Post included, reports through the same handler
                // below.
                try
                {
                    if (AddMode) NewAddRow["HIMOKU21"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU21"] = value;
                        // AutoCommit is read at each write, so switching it takes effect on the
                        // very next assignment.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku21", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku22プロパティ
        /// </summary>
        public decimal Himoku22
        {
            // CurrentIndex is compared with Rows.Count on every read, so a cursor left at index 4
            // after the table shrinks to 4 rows reads 0.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU22"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU22"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku22", e, false, false);
                    return 0;
                }
            }
            // Example: with AddMode false and AutoCommit true, setting 300 stores 300m in row
            // CurrentIndex and then calls Post(true, false, true) once.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU22"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU22"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // If Post itself throws, that exception is logged here too, after the new
                    // value is already in the row.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku22", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku23プロパティ
        /// </summary>
        public decimal Himoku23
        {
            // Both conditions must be false for the conversion to run: the cursor must point
            // inside the table and HIMOKU23 must hold a value.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU23"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU23"]);
                }
                catch (Exception e)
                {
                    // A row marked deleted cannot be read by column, so the access throws
                    // DeletedRowInaccessibleException and ends up here as 0.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku23", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    // Setting in AddMode does not make the getter return the new value, because
                    // the getter reads Table.Rows, not NewAddRow.
                    if (AddMode) NewAddRow["HIMOKU23"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU23"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // After this handler the setter returns normally, so the caller learns of a
                    // lost write only through what errorHandler does.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku23", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku24プロパティ
        /// </summary>
        public decimal Himoku24
        {
            // An empty cell is reported as decimal 0, since the property type has no null value.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU24"] is System.DBNull) return 0;
                    
                    // Example: a Single 2.5f converts to 2.5m, and an Int64 of 9000000000 converts
                    // exactly to 9000000000m.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU24"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku24", e, false, false);
                    // This is the same 0 as for an empty cell; the log written just before is the
                    // only record of the failure.
                    return 0;
                }
            }
            set
            {
                try
                {
                    // NewAddRow is indexed by column name, so it must have HIMOKU24. Otherwise the
                    // indexer throws and the value is logged and dropped.
                    if (AddMode) NewAddRow["HIMOKU24"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU24"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku24", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku25プロパティ
        /// </summary>
        public decimal Himoku25
        {
            // Example: with 10 rows and CurrentIndex 9 the last row is read; CurrentIndex 10 fails
            // the first test and returns 0.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU25"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU25"]);
                }
                catch (Exception e)
                {
                    // Exceptions raised by the DBNull test also arrive here, because that test is
                    // inside the try.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku25", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    // The pending row receives the value as a boxed decimal; this setter calls no
                    // Post for it.
                    if (AddMode) NewAddRow["HIMOKU25"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU25"] = value;
                        // Post is called only from the non-add path and only when AutoCommit is
                        // true. In every other case the change stays in the DataRow.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku25", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku26プロパティ
        /// </summary>
        public decimal Himoku26
        {
            // The read has three exits: 0 for an out-of-range cursor, 0 for a DBNull cell, or the
            // converted value.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU26"] is System.DBNull) return 0;
                    
                    // A Boolean cell converts too: true becomes 1m and false 0m.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU26"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku26", e, false, false);
                    return 0;
                }
            }
            // Writes are not compared with the old value. Assigning the same number again still
            // goes through the DataRow and, with AutoCommit, still calls Post.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU26"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU26"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku26", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku27プロパティ
        /// </summary>
        public decimal Himoku27
        {
            // Nothing is cached: each read goes back to Table.Rows, so the value reflects writes
            // made directly on the DataRow by other code.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU27"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU27"]);
                }
                catch (Exception e)
                {
                    // A DateTime cell cannot be converted to decimal. Convert.ToDecimal throws
                    // InvalidCastException, which this handler turns into a logged 0.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku27", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    // Example: with AddMode true and CurrentIndex 7 in a 3-row table, setting 40
                    // still succeeds, because only NewAddRow is written.
                    if (AddMode) NewAddRow["HIMOKU27"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU27"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku27", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku28プロパティ
        /// </summary>
        public decimal Himoku28
        {
            // The getter and setter share CurrentIndex, so a get followed by a set acts on one row
            // only if the cursor does not move between them.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU28"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU28"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku28", e, false, false);
                    // 0 also results when the cell holds text such as "abc", after the
                    // FormatException is logged.
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU28"] = value;
                    else
                    {
                        // Example: CurrentIndex 2 in a 5-row table writes the third row.
                        // CurrentIndex 5 throws IndexOutOfRangeException, which the catch logs.
                        Table.Rows[CurrentIndex]["HIMOKU28"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku28", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku29プロパティ
        /// </summary>
        public decimal Himoku29
        {
            // DBNull is tested before conversion because Convert.ToDecimal throws
            // InvalidCastException on DBNull. Without the test, every empty HIMOKU29 cell would be
            // logged as an error.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU29"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU29"]);
                }
                catch (Exception e)
                {
                    // tName is read at the moment of failure, so the message names whatever table
                    // the editor holds then.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku29", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU29"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU29"] = value;
                        // The arguments to Post are constants; nothing in the call depends on
                        // which column changed.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku29", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku30プロパティ
        /// </summary>
        public decimal Himoku30
        {
            // Example: a DBNull cell returns 0 from the early exit, while a cell holding 0 returns
            // 0m from the conversion, and both look the same to the caller.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU30"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU30"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku30", e, false, false);
                    return 0;
                }
            }
            // Each call writes exactly one column, HIMOKU30, and leaves the rest of the row as it
            // was.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU30"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU30"] = value;
                        // If the write above threw, control has already jumped to the catch, so
                        // Post never runs for a failed assignment.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku30", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku31プロパティ
        /// </summary>
        public decimal Himoku31
        {
            // The cell is looked up by the column name HIMOKU31, so a table whose schema lacks
            // that column makes every read log an error and return 0.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU31"] is System.DBNull) return 0;
                    
                    // Example: a stored Int16 of -15 converts to -15m; negative amounts pass
                    // through unchanged.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU31"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku31", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    // The AddMode test comes first, so when AddMode and AutoCommit are both true
                    // the value still goes only to NewAddRow.
                    if (AddMode) NewAddRow["HIMOKU31"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU31"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku31", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku32プロパティ
        /// </summary>
        public decimal Himoku32
        {
            // With the cursor just past the last row, the getter returns 0 from the range test
            // before any row lookup is made.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU32"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU32"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku32", e, false, false);
                    return 0;
                }
            }
            // Failures here come only from the row lookup, the DataRow assignment or Post, all of
            // which sit inside the try.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU32"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU32"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku32", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku33プロパティ
        /// </summary>
        public decimal Himoku33
        {
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU33"] is System.DBNull) return 0;
                    
                    // Example: an Int32 cell holding 2147483647 converts exactly to 2147483647m,
                    // since decimal can hold every Int32 value.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU33"]);
                }
                catch (Exception e)
                {
                    // This message differs from the other properties' handlers only in the name
                    // "Himoku33" at its end.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku33", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU33"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU33"] = value;
                        // Example: with AutoCommit true, setting 80 writes the cell and then calls
                        // Post(true, false, true); with AutoCommit false, only the cell changes.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku33", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku34プロパティ
        /// </summary>
        public decimal Himoku34
        {
            // Table must be set before use. If it is null, the Rows access throws
            // NullReferenceException, which is logged, and 0 is returned.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU34"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU34"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku34", e, false, false);
                    return 0;
                }
            }
            // The same holds for writes: a null Table or, in AddMode, a null NewAddRow throws
            // inside the try, and the value is dropped after logging.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU34"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU34"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku34", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku35プロパティ
        /// </summary>
        public decimal Himoku35
        {
            // The comparison uses >=, so a CurrentIndex equal to Rows.Count, one past the last
            // valid index, already counts as out of range.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU35"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU35"]);
                }
                catch (Exception e)
                {
                    // Catching Exception means errors of any type from Table, the row or the
                    // conversion are absorbed here instead of reaching the caller.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku35", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU35"] = value;
                    else
                    {
                        // On success the DataRow holds the new value; only the AutoCommit branch
                        // below passes it on through Post.
                        Table.Rows[CurrentIndex]["HIMOKU35"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku35", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku36プロパティ
        /// </summary>
        public decimal Himoku36
        {
            // Example: a UInt64 of 18446744073709551615 still fits in decimal and converts
            // exactly; floating-point values beyond decimal's range are the ones that overflow.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU36"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU36"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku36", e, false, false);
                    return 0;
                }
            }
            // In AddMode the write goes to NewAddRow even when CurrentIndex names a real row, and
            // that row's HIMOKU36 is left as it was.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU36"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU36"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku36", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku37プロパティ
        /// </summary>
        public decimal Himoku37
        {
            // Reads like the other columns: range test, DBNull test, then conversion of the
            // HIMOKU37 cell.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU37"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU37"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku37", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU37"] = value;
                    else
                    {
                        // A read-only HIMOKU37 column makes this assignment throw
                        // ReadOnlyException; it is logged and Post is skipped.
                        Table.Rows[CurrentIndex]["HIMOKU37"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku37", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku38プロパティ
        /// </summary>
        public decimal Himoku38
        {
            // The DataRow indexer gives DBNull for an empty cell rather than a null reference,
            // which is why the test is against System.DBNull.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU38"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU38"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku38", e, false, false);
                    return 0;
                }
            }
            // Example: with AddMode true, setting 12.34 stores 12.34m in NewAddRow["HIMOKU38"] and
            // returns without touching Table or calling Post.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU38"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU38"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku38", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku39プロパティ
        /// </summary>
        public decimal Himoku39
        {
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU39"] is System.DBNull) return 0;
                    
                    // The scale of a stored decimal is kept: 5.00m in the cell comes back as
                    // 5.00m, not 5m.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU39"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku39", e, false, false);
                    return 0;
                }
            }
            // After an error the catch logs and the call ends normally, with no value written and
            // no Post.
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU39"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU39"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku39", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku40プロパティ
        /// </summary>
        public decimal Himoku40
        {
            // Example: with an empty table and AddMode on, reading Himoku40 returns 0 even after a
            // value was set, since that value sits in NewAddRow.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU40"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU40"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku40", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU40"] = value;
                    else
                    {
                        Table.Rows[CurrentIndex]["HIMOKU40"] = value;
                        // The three arguments to Post are the same in every setter in this part of
                        // the class, so changing them changes how all of these columns commit.
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku40", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku41プロパティ
        /// </summary>
        public decimal Himoku41
        {
            // An exception while testing for DBNull, such as one from a deleted row, skips the
            // conversion and goes straight to the handler.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU41"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU41"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku41", e, false, false);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU41"] = value;
                    else
                    {
                        // Example: setting -2.5 writes -2.5m; the setter applies no sign or range
                        // checks of its own.
                        Table.Rows[CurrentIndex]["HIMOKU41"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku41", e, false, false);
                }
            }
        }
        /// <summary>
        /// Himoku42プロパティ
        /// </summary>
        public decimal Himoku42
        {
            // Like the other columns, HIMOKU42 is read through CurrentIndex and Table, which the
            // rest of the class must set before this getter runs.
            get
            {
                try
                {
                    //指定された列のデータを返す
                    if (CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["HIMOKU42"] is System.DBNull) return 0;
                    
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIMOKU42"]);
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku42", e, false, false);
                    // Returning 0 after logging matches the empty-cell result, so totals over
                    // HIMOKU13 to HIMOKU42 can still be summed.
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (AddMode) NewAddRow["HIMOKU42"] = value;
                    else
                    {
                        // Example: with 4 rows, CurrentIndex 3 writes the last row; with
                        // AutoCommit on, Post is then called once for this change.
                        Table.Rows[CurrentIndex]["HIMOKU42"] = value;
                        if (AutoCommit)
                            Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    // Like every setter here, this one logs and returns without rethrowing, so
                    // callers must check the data to know whether a write took effect.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Himoku42", e, false, false);
                }
            }
        }
    }
}
