/*
 * Exposes the columns of the current row of Table as typed properties, so callers read and write
 * one field at a time by name. Each getter checks CurrentIndex against Table.Rows.Count, turns
 * DBNull into 0 or an empty string, and converts the rest with Convert or ToString. Each setter
 * writes into NewAddRow while AddMode is on, and otherwise into Table.Rows[CurrentIndex], calling
 * Post(true, false, true) right after when AutoCommit is set. Exceptions inside a property body
 * are caught and passed to errorHandler.InCatch with a message built from translated text, tName
 * and the property's label, and a failing getter then returns its empty value. Callers therefore
 * position CurrentIndex and set AddMode before touching these properties.
 */
using System;

namespace AlneNix
{
	public partial class DataRowEditor {

        /// <summary>
        /// Reads and writes the HZAN column as a decimal. The getter and setter below follow the
        /// shape that the other properties in this file repeat with their own column, empty value
        /// and conversion, so a change to the pattern here usually has to be copied to all of them.
        /// </summary>
        public decimal HzanBalance {
            get {
                try {
                    // Only an index below the row count is read. With an empty table (Count 0,
                    // CurrentIndex 0), or with an index past the last row, the getter returns 0
                    // without touching any row. An index below zero passes this test and makes the
                    // row indexer throw, which ends in the catch block.
                    if (CurrentIndex < Table.Rows.Count) {
                        // A DBNull cell yields 0, so a caller cannot tell an empty HZAN from a
                        // stored zero.
                        if (Table.Rows[CurrentIndex]["HZAN"] is DBNull) return 0;
                        // Convert.ToDecimal accepts numeric cells and numeric strings. A stored
                        // int 1200 gives 1200m, and the string "12.5" gives 12.5m under a culture
                        // whose decimal separator is a dot. A non-numeric string throws
                        // FormatException and falls into the catch.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["HZAN"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    // Reports the failure instead of rethrowing it. The message joins three
                    // translated fragments, with tName between the second and third, then the
                    // label HZan, and passes the exception with both flags false.
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "HZan", e, false, false); 
                    // After the report the getter returns the same 0 it uses for DBNull, so an
                    // error and an empty cell look alike to the caller.
                    return 0;
                }
            }
            // Stores value into HZAN. The assignment throws if the column's type cannot take a
            // decimal, and the catch below handles that.
            set {
                try {
                    // In add mode the value goes only into NewAddRow and nothing is posted. The
                    // getter reads Table.Rows[CurrentIndex], not NewAddRow.
                    if (AddMode) {
                        NewAddRow["HZAN"] = value;
                    }
                    else {
                        // Unlike the getter, this branch does not compare CurrentIndex with
                        // Rows.Count. With an index at or past the count the indexer throws, the
                        // catch reports it, and value is not stored anywhere.
                        Table.Rows[CurrentIndex]["HZAN"] = value;
                        // With AutoCommit on, every single assignment posts at once, so setting
                        // five properties in a row makes five Post calls. With AutoCommit off, the
                        // change stays in the DataRow until something else posts it.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    // Setter failures get the same message as the getter's and are swallowed, so
                    // the caller sees no exception. If the assignment itself failed, the cell
                    // keeps its old value. If Post failed, the new value is already in the row.
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "HZan", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// Decimal view of the MIORIKOMI column, built like HzanBalance: 0 for a missing row, for
        /// DBNull and after an error.
        /// </summary>
        public decimal MiOrikomi {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["MIORIKOMI"] is DBNull) return 0;
                        // A stored double 0.1 goes through Convert.ToDecimal(double), which keeps
                        // at most 15 significant digits, and comes back as 0.1m.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["MIORIKOMI"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    // The report is labelled MiOrikomi, which matches the property name rather
                    // than the upper-case column name.
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "MiOrikomi", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        // While adding, only NewAddRow changes and no Post is made, whatever
                        // AutoCommit says.
                        NewAddRow["MIORIKOMI"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["MIORIKOMI"] = value;
                        // Posting happens after the cell is written, so a Post failure leaves the
                        // new MIORIKOMI value in the row.
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "MiOrikomi", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// Decimal view of the HIKI column, following the HzanBalance pattern.
        /// </summary>
        public decimal Hiki {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["HIKI"] is DBNull) return 0;
                        // A cell holding the string "-300" converts to -300m. A value outside
                        // decimal's range, such as a double 1e30, makes Convert.ToDecimal throw
                        // OverflowException; the catch reports it and the getter returns 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["HIKI"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Hiki", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["HIKI"] = value;
                    }
                    else {
                        // Writing through the row indexer raises the DataTable's own change events
                        // before any Post.
                        Table.Rows[CurrentIndex]["HIKI"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Hiki", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of NNUM. The string properties use the same pattern as the decimal ones but
        /// return "" both for a missing row and for DBNull.
        /// </summary>
        public string NNum {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        // DBNull and an out-of-range index both give "", so an empty result does
                        // not show that the row exists.
                        if (Table.Rows[CurrentIndex]["NNUM"] is DBNull) return "";
                        // ToString renders whatever type the column holds. An int cell of 42 reads
                        // back as "42", and a DateTime cell would use the current culture's
                        // format.
                        return Table.Rows[CurrentIndex]["NNUM"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "NNum", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        // The string is assigned as given. If NNUM is a non-string column, the
                        // DataRow has to convert it, and a string it cannot convert makes the
                        // assignment throw into the catch.
                        NewAddRow["NNUM"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["NNUM"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "NNum", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// Exposes the NKUBU column under the name NoteClass. The error label is NKubu, so reports
        /// name the column, not this property.
        /// </summary>
        public string NoteClass {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        // Same DBNull to "" rule as the other string properties.
                        if (Table.Rows[CurrentIndex]["NKUBU"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["NKUBU"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "NKubu", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        // The add-mode write goes to the NKUBU column of NewAddRow, the same
                        // column the getter reads.
                        NewAddRow["NKUBU"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["NKUBU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "NKubu", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the BANK column in the common pattern.
        /// </summary>
        public string Bank {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["BANK"] is DBNull) return "";
                        // A numeric bank value stored in a numeric column comes back in its
                        // ToString form, so leading zeros survive only if the column holds text.
                        return Table.Rows[CurrentIndex]["BANK"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Bank", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["BANK"] = value;
                    }
                    else {
                        // The edit targets the row at CurrentIndex, so CurrentIndex must still
                        // point at the row the caller means when this runs.
                        Table.Rows[CurrentIndex]["BANK"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Bank", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the BILL column in the common pattern.
        /// </summary>
        public string Bill {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["BILL"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["BILL"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Bill", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["BILL"] = value;
                    }
                    else {
                        // Without AutoCommit, this change and the other edits to the same row are
                        // posted together later.
                        Table.Rows[CurrentIndex]["BILL"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Bill", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// Decimal view of the AMOUNT column. The setter does no rounding or range check of its
        /// own, so what survives depends on the column's type.
        /// </summary>
        public decimal Amount {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["AMOUNT"] is DBNull) return 0;
                        // A decimal cell of 10.555m reads back unchanged, since no rounding
                        // happens here.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["AMOUNT"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Amount", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["AMOUNT"] = value;
                    }
                    else {
                        // The boxed decimal is handed to the DataRow as is; for example 0m is
                        // stored as zero, not as DBNull.
                        Table.Rows[CurrentIndex]["AMOUNT"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Amount", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// Decimal view of the CHARGE column, following the HzanBalance pattern.
        /// </summary>
        public decimal Charge {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["CHARGE"] is DBNull) return 0;
                        // Returns 0 for DBNull, so a total that adds Amount and Charge treats
                        // empty cells as zero.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["CHARGE"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Charge", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["CHARGE"] = value;
                    }
                    else {
                        // An out-of-range CurrentIndex fails here, is reported with the Charge
                        // label, and leaves every row unchanged.
                        Table.Rows[CurrentIndex]["CHARGE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Charge", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the QID column in the common pattern.
        /// </summary>
        public string QID {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["QID"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["QID"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "QID", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        // In add mode the QID of the pending row is set, and no other row is
                        // touched.
                        NewAddRow["QID"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["QID"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "QID", e, false, false); ;
                }
            }
        }
        /// <summary>
        /// Exposes the SYS column as SystemCode; reports use the label Sys.
        /// </summary>
        public string SystemCode {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        // A missing row and a DBNull SYS cell both read as "".
                        if (Table.Rows[CurrentIndex]["SYS"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["SYS"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Sys", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["SYS"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["SYS"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Sys", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the FUNC column in the common pattern.
        /// </summary>
        public string Func {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["FUNC"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["FUNC"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Func", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FUNC"] = value;
                    }
                    else {
                        // The write and the optional Post are separate steps, so a failing Post
                        // leaves the FUNC change in the row.
                        Table.Rows[CurrentIndex]["FUNC"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Func", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the TAIOU column in the common pattern.
        /// </summary>
        public string Taiou {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["TAIOU"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["TAIOU"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Taiou", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["TAIOU"] = value;
                    }
                    else {
                        // Affects only the current row, which a later change of CurrentIndex moves
                        // away from.
                        Table.Rows[CurrentIndex]["TAIOU"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Taiou", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// Flag is read as a string with no parsing, so a Boolean cell of true reads back as
        /// "True".
        /// </summary>
        public string Flag {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["FLAG"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["FLAG"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Flag", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FLAG"] = value;
                    }
                    else {
                        // The string goes in unchanged; if FLAG is not a text column, the DataRow
                        // converts it or throws into the catch.
                        Table.Rows[CurrentIndex]["FLAG"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Flag", e, false, false); ;
                }
            }
        }



        /// <summary>
        /// String view of the USERID column in the common pattern.
        /// </summary>
        public string UserID {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["USERID"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["USERID"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "UserID", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["USERID"] = value;
                    }
                    else {
                        // In edit mode the current row's USERID changes in memory, and a Post
                        // follows only when AutoCommit is on.
                        Table.Rows[CurrentIndex]["USERID"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "UserID", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// Integer view of the GROUPLEVEL column, with 0 for a missing row, for DBNull and after an
        /// error.
        /// </summary>
        public int GroupLevel {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["GROUPLEVEL"] is DBNull) return 0;
                        // Convert.ToInt32 rounds a fractional value to the nearest integer, with
                        // ties going to the even one: 2.5 gives 2, 3.5 gives 4 and 2.6 gives 3. A
                        // value past int's range throws OverflowException, and the getter reports
                        // it and returns 0.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["GROUPLEVEL"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "GroupLevel", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["GROUPLEVEL"] = value;
                    }
                    else {
                        // The boxed int is stored as given; a decimal or string column receives it
                        // through the DataRow's own conversion.
                        Table.Rows[CurrentIndex]["GROUPLEVEL"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "GroupLevel", e, false, false); ;
                }
            }
        }


        /// <summary>
        /// String view of the SECTION column in the common pattern.
        /// </summary>
        public string Section {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["SECTION"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["SECTION"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Section", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["SECTION"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["SECTION"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Section", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the ENTRY column in the common pattern.
        /// </summary>
        public string Entry {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["ENTRY"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["ENTRY"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Entry", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["ENTRY"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["ENTRY"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Entry", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the CKEY column in the common pattern.
        /// </summary>
        public string CKey {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["CKEY"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["CKEY"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "CKey", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["CKEY"] = value;
                    }
                    else {
                        // Changing a key-like column in edit mode only alters the in-memory row
                        // until a Post runs.
                        Table.Rows[CurrentIndex]["CKEY"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "CKey", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the STRVAL column in the common pattern.
        /// </summary>
        public string StrVal {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["STRVAL"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["STRVAL"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "StrVal", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["STRVAL"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["STRVAL"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "StrVal", e, false, false); ;
                }
            }
        }
        /// <summary>
        /// Reads and writes FLOATVAL as decimal, not as float or double. A double cell is converted
        /// with Convert.ToDecimal, and a float cell takes the same route.
        /// </summary>
        public decimal FloatVal {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["FLOATVAL"] is DBNull) return 0;
                        // A cell holding 1.5 returns 1.5m. A NaN or infinite double throws
                        // OverflowException, is reported, and gives 0.
                        return Convert.ToDecimal(Table.Rows[CurrentIndex]["FLOATVAL"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "FloatVal", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FLOATVAL"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["FLOATVAL"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "FloatVal", e, false, false); ;
                }
            }
        }
        /// <summary>
        /// Integer view of the INTVAL column.
        /// </summary>
        public int IntVal {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["INTVAL"] is DBNull) return 0;
                        // An Int64 cell of 3000000000 is past int's range, so Convert.ToInt32
                        // throws, the catch reports IntVal, and the getter returns 0.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["INTVAL"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "IntVal", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["INTVAL"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["INTVAL"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "IntVal", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the TEXTVAL column. Its setter differs from the others by choosing
        /// between value and DBNull.
        /// </summary>
        public string TextVal {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["TEXTVAL"] is DBNull) return "";
                        // A cell set to DBNull by the setter's Oracle branch reads back here as
                        // "".
                        return Table.Rows[CurrentIndex]["TEXTVAL"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "TextVal", e, false, false);
                    return "";
                }
            }
            // Decides what to store before routing it through the usual add-mode and AutoCommit
            // logic.
            set {
                try {
                    //Ora対策
                    if (TextExtensions.isNull(value) && LL_DBLib.DBType == TDBType.OracleType) {
                        // Reached only when TextExtensions.isNull accepts value and
                        // LL_DBLib.DBType is OracleType. In that case the cell gets DBNull.Value
                        // in place of value, and add mode still changes only NewAddRow.
                        if (AddMode) {
                            NewAddRow["TEXTVAL"] = DBNull.Value;
                        }
                        else {
                            Table.Rows[CurrentIndex]["TEXTVAL"] = DBNull.Value;
                            // Posts the nulled cell exactly as the plain branch would post a
                            // value.
                            if (AutoCommit) Post(true, false, true);
                        }
                    }
                    else {

                        // For other database types, or for values isNull does not accept, value is
                        // stored as given, through the same AddMode and AutoCommit routing.
                        if (AddMode) {
                            NewAddRow["TEXTVAL"] = value;
                        }
                        else {
                            Table.Rows[CurrentIndex]["TEXTVAL"] = value;
                            if (AutoCommit) Post(true, false, true);
                        }
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "TextVal", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the FORMNAME column in the common pattern.
        /// </summary>
        public string FormName {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["FORMNAME"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["FORMNAME"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "FormName", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FORMNAME"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["FORMNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "FormName", e, false, false); ;
                }
            }
        }
        /// <summary>
        /// String view of the FORMTITLE column in the common pattern.
        /// </summary>
        public string FormTitle {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["FORMTITLE"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["FORMTITLE"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "FormTitle", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FORMTITLE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["FORMTITLE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "FormTitle", e, false, false); ;
                }
            }
        }
        /// <summary>
        /// Integer view of the FORMTYPE column. A fractional or out-of-range cell behaves as
        /// described for GroupLevel.
        /// </summary>
        public int FormType {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["FORMTYPE"] is DBNull) return 0;
                        // A string cell "3" converts to 3; a non-numeric string throws
                        // FormatException, and the getter reports it and returns 0.
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["FORMTYPE"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "FormType", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FORMTYPE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["FORMTYPE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "FormType", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the CONTAINER column in the common pattern.
        /// </summary>
        public string Container {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["CONTAINER"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["CONTAINER"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "Container", e, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["CONTAINER"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["CONTAINER"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "Container", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// Integer view of the TABNUM column, with 0 for a missing row, for DBNull and after an
        /// error.
        /// </summary>
        public int TabNum {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        // The DBNull check names the column TabNum and the read names it TABNUM.
                        // DataColumnCollection name lookup ignores case when only one column
                        // matches, so both reach the same column in that case.
                        if (Table.Rows[CurrentIndex]["TabNum"] is DBNull) return 0;
                        return Convert.ToInt32(Table.Rows[CurrentIndex]["TABNUM"]);
                    }
                    return 0;
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "TabNum", e, false, false); 
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["TABNUM"] = value;
                    }
                    else {
                        // The setter always uses the upper-case name, both for NewAddRow and for
                        // the current row.
                        Table.Rows[CurrentIndex]["TABNUM"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "TABNUM", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the TABTITLE column in the common pattern.
        /// </summary>
        public string TabTitle {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["TABTITLE"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["TABTITLE"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "TabTitle", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["TABTITLE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["TABTITLE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "TabTitle", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the MAINTABLE column in the common pattern.
        /// </summary>
        public string MainTable {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["MAINTABLE"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["MAINTABLE"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "MainTable", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["MAINTABLE"] = value;
                    }
                    else {
                        // The new text is stored in the row as given; nothing here checks it
                        // against the table's own name in tName.
                        Table.Rows[CurrentIndex]["MAINTABLE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "MainTable", e, false, false);
                }
            }
        }

        /// <summary>
        /// String view of the SELECTSTR column in the common pattern.
        /// </summary>
        public string SelectStr {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["SELECTSTR"] is DBNull) return "";
                        // Returns the stored text unchanged, so any spacing or case in the cell
                        // reaches the caller as is.
                        return Table.Rows[CurrentIndex]["SELECTSTR"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "SelectStr", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["SELECTSTR"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["SELECTSTR"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "SelectStr", e, false, false); ;
                }
            }
        }

        /// <summary>
        /// String view of the FROMSTR column, the last of the column properties, in the same
        /// pattern.
        /// </summary>
        public string FromStr {
            get {
                try {
                    if (CurrentIndex < Table.Rows.Count) {
                        if (Table.Rows[CurrentIndex]["FROMSTR"] is DBNull) return "";
                        return Table.Rows[CurrentIndex]["FROMSTR"].ToString();
                    }
                    return "";
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) +
                        MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +//のget/setで
                        "FromStr", e, false, false); 
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FROMSTR"] = value;
                    }
                    else {
                        // As with every edit-mode setter here, the write needs a valid
                        // CurrentIndex. Otherwise it is reported with the FromStr label and
                        // nothing changes.
                        Table.Rows[CurrentIndex]["FROMSTR"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e) {
                    errorHandler.InCatch(
                        MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) +
                        "FromStr", e, false, false); ;
                }
            }
        }
    }
}
