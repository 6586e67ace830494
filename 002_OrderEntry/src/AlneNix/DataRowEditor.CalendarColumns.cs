/*
 * Maps the DAYN column and the columns WDAYNUM1 through WDAYNUM29 of Table onto thirty typed
 * properties of the editor. Each getter reads the row at CurrentIndex and turns a row past the end
 * or a DBNull cell into 0. Each setter writes into NewAddRow while AddMode is on. Otherwise it
 * writes into the current row, then calls Post at once if AutoCommit is set. The properties share
 * CurrentIndex, Table, AddMode, NewAddRow, AutoCommit, tName and errorHandler with the rest of
 * DataRowEditor. Every accessor catches any exception, reports it through errorHandler.InCatch and
 * carries on without rethrowing.
 */
using System;
using System.Data.OleDb;

namespace AlneNix
{
    public partial class DataRowEditor
    {
        /// <summary>
        /// DayN is the one int property in this group; every WDAYNUM property is decimal, so DAYN
        /// alone goes through Convert.ToInt32.
        /// </summary>
        public int DayN {
            // The Rows.Count test comes first, so the row indexer is skipped when CurrentIndex is
            // at or past the end: with an empty table and CurrentIndex 0, 0 >= 0 is true and 0
            // comes back with no error reported. A negative CurrentIndex passes that test, so the
            // indexer throws, and the catch reports it and returns 0. Convert.ToInt32 rounds a
            // fractional stored value to the nearest integer, with halves going to even, so 2.5
            // reads as 2 and 3.5 as 4. A value beyond the int range throws OverflowException and
            // ends as 0.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["DAYN"] is DBNull ? 0 : Convert.ToInt32(Table.Rows[CurrentIndex]["DAYN"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621)  + "DayN", ex, false, false); return 0; } }
            // AddMode is tested before CurrentIndex is touched, so in add mode only NewAddRow
            // changes, and Post is not called even when AutoCommit is true. Otherwise the current
            // row is changed in place, and Post(true, false, true) follows each single assignment
            // when AutoCommit is set. There is no bounds test here: a CurrentIndex outside the
            // rows throws, the catch reports it, and the value is dropped without telling the
            // caller.
            set { try { if (AddMode) NewAddRow["DAYN"] = value; else { Table.Rows[CurrentIndex]["DAYN"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DayN", ex, false, false); } } }
        /// <summary>
        /// Reads and writes WDAYNUM1 the way DayN handles DAYN, but as decimal. The message handed
        /// to errorHandler.InCatch ends with the text "WdayNum1", so a copied property needs both
        /// its column key and this name changed.
        /// </summary>
        public decimal WdayNum1 {
            // A DBNull cell, a stored zero, a row past the end and a caught exception all return
            // 0, so this value alone cannot tell an empty WDAYNUM1 from a real zero or a failure.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM1"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM1"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum1", ex, false, false); return 0; } }
            // The value is a non-nullable decimal, so this setter can store 0 but never DBNull;
            // once written, 0 reads back exactly as an empty cell would.
            set { try { if (AddMode) NewAddRow["WDAYNUM1"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM1"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum1", ex, false, false); } } }
        /// <summary>
        /// Holds no state of its own; the value lives only in the WDAYNUM2 cell of the current row
        /// or of NewAddRow.
        /// </summary>
        public decimal WdayNum2 {
            // A stored decimal 12.50 comes back unchanged as 12.50, and a stored double 0.1 is
            // turned by Convert.ToDecimal into 0.1.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM2"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM2"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum2", ex, false, false); return 0; } }
            // With AutoCommit on, setting WdayNum1, WdayNum2 and WdayNum3 one after another calls
            // Post three times, once for each assignment.
            set { try { if (AddMode) NewAddRow["WDAYNUM2"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM2"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum2", ex, false, false); } } }
        public decimal WdayNum3 {
            // If WDAYNUM3 holds a string, Convert.ToDecimal parses it with the current culture, so
            // "3.5" parses or fails depending on the decimal separator. Text such as "abc" throws
            // FormatException, and the getter returns 0.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM3"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM3"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum3", ex, false, false); return 0; } }
            // The cell is assigned before Post runs, so if Post throws, the new value stays in the
            // row; the catch does not restore the old one.
            set { try { if (AddMode) NewAddRow["WDAYNUM3"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM3"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum3", ex, false, false); } } }
        public decimal WdayNum4 {
            // While AddMode is on, this getter still reads Table.Rows[CurrentIndex] rather than
            // NewAddRow, so a value just set for the new row is not what it returns.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM4"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM4"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum4", ex, false, false); return 0; } }
            // If NewAddRow is null while AddMode is true, the assignment throws
            // NullReferenceException, which is reported and swallowed.
            set { try { if (AddMode) NewAddRow["WDAYNUM4"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM4"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum4", ex, false, false); } } }
        public decimal WdayNum5 {
            // If Table has no WDAYNUM5 column, the DataRow indexer throws ArgumentException; the
            // getter reports it and returns 0.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM5"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM5"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum5", ex, false, false); return 0; } }
            // No range check is applied, so negative values or very large ones are written as
            // given; for example, -3 stays -3.
            set { try { if (AddMode) NewAddRow["WDAYNUM5"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM5"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum5", ex, false, false); } } }
        public decimal WdayNum6 {
            // The try covers the whole expression, so a null Table, which throws on Table.Rows, is
            // reported and returns 0 like any other failure.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM6"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM6"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum6", ex, false, false); return 0; } }
            // Outside add mode, a later read of WdayNum6 returns the value written here, since
            // both use Table.Rows[CurrentIndex]. Setting 4.75 reads back as 4.75 as long as Post
            // leaves the row and CurrentIndex in place.
            set { try { if (AddMode) NewAddRow["WDAYNUM6"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM6"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum6", ex, false, false); } } }
        public decimal WdayNum7 {
            // A stored double of 1e30 is beyond the decimal range, so Convert.ToDecimal throws
            // OverflowException and the getter returns 0.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM7"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM7"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum7", ex, false, false); return 0; } }
            // The error text joins three fragments from MessageTranslator.TransMsg, with tName
            // placed between the second and third and "WdayNum7" appended. The two false arguments
            // go to InCatch unchanged.
            set { try { if (AddMode) NewAddRow["WDAYNUM7"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM7"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum7", ex, false, false); } } }
        public decimal WdayNum8 {
            // A stored boolean converts through Convert.ToDecimal, true to 1 and false to 0, so a
            // bool cell is read as a number here.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM8"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM8"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum8", ex, false, false); return 0; } }
            // Any exception in the setter ends in the catch, so the caller gets no signal that
            // WDAYNUM8 was not written; the report through errorHandler.InCatch is the only
            // record.
            set { try { if (AddMode) NewAddRow["WDAYNUM8"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM8"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum8", ex, false, false); } } }
        public decimal WdayNum9 {
            // A stored int 5 is widened by Convert.ToDecimal to 5 without loss.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM9"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM9"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum9", ex, false, false); return 0; } }
            // As the property is decimal, a caller passing an int or a long gets an implicit
            // conversion before this setter runs, so a whole number such as 9 arrives as 9.
            set { try { if (AddMode) NewAddRow["WDAYNUM9"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM9"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum9", ex, false, false); } } }
        public decimal WdayNum10 {
            // A CurrentIndex equal to Rows.Count, for example 10 with ten rows indexed 0 to 9, is
            // treated as no row and returns 0 with nothing reported.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM10"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM10"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum10", ex, false, false); return 0; } }
            // If the value does not fit the column's type, the DataRow rejects it with an
            // exception, and the catch reports it.
            set { try { if (AddMode) NewAddRow["WDAYNUM10"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM10"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum10", ex, false, false); } } }
        public decimal WdayNum11 {
            // Every value read passes through Convert, so whatever type the provider uses for
            // WDAYNUM11, the caller always gets a decimal.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM11"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM11"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum11", ex, false, false); return 0; } }
            // Setting the same value twice still writes the cell and, with AutoCommit, posts
            // twice; there is no check for an unchanged value.
            set { try { if (AddMode) NewAddRow["WDAYNUM11"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM11"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum11", ex, false, false); } } }
        public decimal WdayNum12 {
            // A sum over these properties counts an empty or unreadable cell as 0: cells of 2,
            // DBNull and 3 add up to 5.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM12"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM12"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum12", ex, false, false); return 0; } }
            // AutoCommit is read at the moment of each set, so turning it on afterwards does not
            // post values that were already written.
            set { try { if (AddMode) NewAddRow["WDAYNUM12"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM12"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum12", ex, false, false); } } }
        public decimal WdayNum13 {
            // Unlike DayN, no rounding happens here: a stored 7.25 returns 7.25.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM13"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM13"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum13", ex, false, false); return 0; } }
            // The Post call receives fixed arguments that do not depend on which property was set,
            // so every setter in this group posts the same way.
            set { try { if (AddMode) NewAddRow["WDAYNUM13"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM13"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum13", ex, false, false); } } }
        public decimal WdayNum14 {
            // The Count test is made on each read, so rows added to or removed from Table between
            // reads change whether this returns 0.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM14"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM14"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum14", ex, false, false); return 0; } }
            // In add mode CurrentIndex can be anywhere, even past the last row, because the write
            // goes to NewAddRow and the index is not read.
            set { try { if (AddMode) NewAddRow["WDAYNUM14"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM14"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum14", ex, false, false); } } }
        public decimal WdayNum15 {
            // Only the DBNull value itself counts as empty. A cell holding an empty string goes to
            // Convert.ToDecimal and throws FormatException, so it ends as 0 with an error
            // reported.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM15"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM15"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum15", ex, false, false); return 0; } }
            // The report carries the name "WdayNum15", which ties a logged failure to this
            // property rather than to another WDAYNUM column.
            set { try { if (AddMode) NewAddRow["WDAYNUM15"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM15"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum15", ex, false, false); } } }
        public decimal WdayNum16 {
            // The getter reads only the row at CurrentIndex; other rows of Table are reached only
            // when CurrentIndex is changed elsewhere in DataRowEditor.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM16"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM16"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum16", ex, false, false); return 0; } }
            // Each setter has its own try, so a failed write here does not stop later ones:
            // setting WdayNum16 to WdayNum18 in turn attempts all three even if the first fails.
            set { try { if (AddMode) NewAddRow["WDAYNUM16"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM16"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum16", ex, false, false); } } }
        public decimal WdayNum17 {
            // A stored long such as 12345678901 converts to decimal exactly, since decimal covers
            // far more than the long range.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM17"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM17"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum17", ex, false, false); return 0; } }
            // When AddMode is off, writes go to the same row the getter reads, so no separate copy
            // needs updating after a set.
            set { try { if (AddMode) NewAddRow["WDAYNUM17"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM17"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum17", ex, false, false); } } }
        public decimal WdayNum18 {
            // The decimal returned is a value copy of the cell's number; changing it does not
            // touch the row, and only the setter does.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM18"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM18"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum18", ex, false, false); return 0; } }
            // AddMode and AutoCommit are read on every call, so switching either between two sets
            // changes where the second value goes, or whether it posts.
            set { try { if (AddMode) NewAddRow["WDAYNUM18"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM18"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum18", ex, false, false); } } }
        public decimal WdayNum19 {
            // The conditional picks 0 for two separate cases, no row and DBNull, before any
            // conversion, so neither case produces an error report.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM19"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM19"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum19", ex, false, false); return 0; } }
            // In add mode NewAddRow collects WDAYNUM19 along with the other columns set during
            // that mode, and this setter does not post it.
            set { try { if (AddMode) NewAddRow["WDAYNUM19"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM19"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum19", ex, false, false); } } }
        public decimal WdayNum20 {
            // If the cell holds a value of a type Convert cannot turn into decimal, such as a
            // DateTime, InvalidCastException is thrown and caught, and 0 is returned.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM20"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM20"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum20", ex, false, false); return 0; } }
            // After a failed write outside add mode with AutoCommit on, Post is skipped for that
            // call, because the exception leaves the try before Post is reached.
            set { try { if (AddMode) NewAddRow["WDAYNUM20"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM20"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum20", ex, false, false); } } }
        public decimal WdayNum21 {
            // Reading never changes the row or any editor state; only the setters write, and only
            // they can trigger Post.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM21"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM21"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum21", ex, false, false); return 0; } }
            // The decimal is assigned as given, and this setter does no rounding or scaling, so
            // 1.005 is passed on as 1.005.
            set { try { if (AddMode) NewAddRow["WDAYNUM21"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM21"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum21", ex, false, false); } } }
        public decimal WdayNum22 {
            // Reading WdayNum22 for every row needs CurrentIndex moved for each row; at the end
            // position the getter returns 0 instead of throwing.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM22"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM22"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum22", ex, false, false); return 0; } }
            set { try { if (AddMode) NewAddRow["WDAYNUM22"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM22"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum22", ex, false, false); } } }
        public decimal WdayNum23 {
            // A stored float 2.5f converts to 2.5 exactly.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM23"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM23"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum23", ex, false, false); return 0; } }
            set { try { if (AddMode) NewAddRow["WDAYNUM23"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM23"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum23", ex, false, false); } } }
        public decimal WdayNum24 {
            // When the row exists and the cell is not DBNull, the row is indexed a second time for
            // the conversion; both lookups hit the same cell, since nothing between them changes
            // CurrentIndex.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM24"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM24"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum24", ex, false, false); return 0; } }
            set { try { if (AddMode) NewAddRow["WDAYNUM24"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM24"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum24", ex, false, false); } } }
        public decimal WdayNum25 {
            // A stored decimal.MaxValue passes through unchanged, since no arithmetic is done on
            // it.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM25"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM25"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum25", ex, false, false); return 0; } }
            set { try { if (AddMode) NewAddRow["WDAYNUM25"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM25"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum25", ex, false, false); } } }
        public decimal WdayNum26 {
            // A negative stored value such as -0.5 is returned as -0.5; the getter applies no sign
            // or range rule.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM26"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM26"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum26", ex, false, false); return 0; } }
            set { try { if (AddMode) NewAddRow["WDAYNUM26"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM26"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum26", ex, false, false); } } }
        public decimal WdayNum27 {
            // If the row at CurrentIndex is marked deleted, reading its cell throws
            // DeletedRowInaccessibleException, which is caught, and 0 is returned.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM27"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM27"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum27", ex, false, false); return 0; } }
            // Writing to a deleted row throws as well, so the value is dropped after being
            // reported.
            set { try { if (AddMode) NewAddRow["WDAYNUM27"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM27"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum27", ex, false, false); } } }
        public decimal WdayNum28 {
            // A stored short or byte, for example 28, converts to 28 with no loss.
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM28"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM28"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum28", ex, false, false); return 0; } }
            set { try { if (AddMode) NewAddRow["WDAYNUM28"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM28"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum28", ex, false, false); } } }
        /// <summary>
        /// WdayNum29 is the highest-numbered property here; no property in this group maps a
        /// WDAYNUM column above 29.
        /// </summary>
        public decimal WdayNum29 {
            get { try { return CurrentIndex >= Table.Rows.Count || Table.Rows[CurrentIndex]["WDAYNUM29"] is DBNull ? 0 : Convert.ToDecimal(Table.Rows[CurrentIndex]["WDAYNUM29"]); }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum29", ex, false, false); return 0; } }
            // A failure here is reported once through errorHandler.InCatch and not rethrown, so
            // the calling code continues as if the set had succeeded.
            set { try { if (AddMode) NewAddRow["WDAYNUM29"] = value; else { Table.Rows[CurrentIndex]["WDAYNUM29"] = value; if (AutoCommit) Post(true, false, true); } }
                    catch (Exception ex) { errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WdayNum29", ex, false, false); } } }
    }
}
