/*
 * Exposes each named column of the row the editor is positioned on as a typed property. Reads come
 * from Table.Rows[CurrentIndex], and writes go there or to NewAddRow depending on AddMode. Every
 * getter first checks that CurrentIndex is below the row count and turns DBNull into an empty
 * string or zero. Otherwise it converts the stored value with ToString, Convert.ToDecimal or
 * Convert.ToInt32. Every setter writes into NewAddRow while AddMode is on, and otherwise into the
 * current row, followed by Post when AutoCommit is on. Any exception goes to errorHandler.InCatch
 * with a message built from three translated texts, tName and a label, and a getter then returns
 * its default.
 */
using System;
using System.Linq;

namespace AlneNix {
    public partial class DataRowEditor {

        /// <summary>
        /// APPROVER
        /// </summary>
        public string Approver {
            // Returns an empty string in three cases a caller cannot tell apart: CurrentIndex at
            // or past the last row, a DBNull in APPROVER, or an exception. With three rows,
            // CurrentIndex 3 returns empty without indexing Table.Rows at all.
            get {
                // A negative CurrentIndex passes the bound check below, so the Rows indexer throws
                // and the catch turns that into a logged error and an empty string.
                try {
                    // The bound check comes first because indexing Table.Rows with an index equal
                    // to Count would throw; here that case returns quietly instead of being
                    // logged.
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    // DBNull.Value.ToString() would also give an empty string, so for text the
                    // result matches either way; the check simply returns before any conversion.
                    if (Table.Rows[CurrentIndex]["APPROVER"] is System.DBNull) return "";

                    // For a string column ToString hands back the stored text. For any other
                    // column type it uses that type's formatting, which for dates and numbers
                    // follows the current culture.
                    return (Table.Rows[CurrentIndex]["APPROVER"].ToString());
                }
                catch (Exception ex) {
                    // The logged message is three translated texts, with tName between the second
                    // and third and the property label last; InCatch also receives the exception
                    // itself.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Approver", ex, false, false);
                    // Returning empty after logging means reading this property never throws to
                    // the caller.
                    return "";
                }
            }
            // Writes to one of two places: the pending NewAddRow while AddMode is on, or the row
            // at CurrentIndex otherwise. Only the second path calls Post.
            set {
                try {
                    // In AddMode the setter neither checks CurrentIndex nor calls Post, even when
                    // AutoCommit is on.
                    if (AddMode) NewAddRow["APPROVER"] = value;
                    else {
                        // No bound check guards this write. If CurrentIndex is outside the rows,
                        // the indexer throws, the catch logs it, and nothing is stored or posted.
                        Table.Rows[CurrentIndex]["APPROVER"] = value;
                        // Post runs after the assignment, so the row already holds the new value
                        // when it is posted.
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    // A failed write only logs; the caller gets no other sign that the value was
                    // not stored.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Approver", ex, false, false);
                }
            }
        }
        /// <summary>
        /// APPROVEDATE
        /// </summary>
        public string ApproveDate {
            // The property is a string whatever type APPROVEDATE has. If the column holds dates,
            // the text follows the current culture, so the same row can read differently under
            // different regional settings.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["APPROVEDATE"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["APPROVEDATE"].ToString());
                }
                catch (Exception ex) {
                    // The label passed here is the column name in capitals, not the property name,
                    // so log messages for this property show APPROVEDATE.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "APPROVEDATE", ex, false, false);
                    return "";
                }
            }
            // Text is stored as given. If the column's type cannot hold it, the assignment throws
            // into the catch below, Post is skipped, and the old value stays.
            set {
                try {
                    if (AddMode) NewAddRow["APPROVEDATE"] = value;
                    else {
                        Table.Rows[CurrentIndex]["APPROVEDATE"] = value;
                        // AutoCommit is read on every set, so clearing it before a batch of
                        // assignments means none of them post until it is set again.
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "APPROVEDATE", ex, false, false);
                }
            }
        }
        /// <summary>
        /// DDATE
        /// </summary>
        public string DDate {
            // Because a stored empty string and a DBNull both read back as empty, this getter
            // cannot tell whether DDATE is null.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["DDATE"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["DDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DDate", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    // If NewAddRow is null while AddMode is on, this indexer call throws and the
                    // catch logs it, so nothing is stored.
                    if (AddMode) {
                        NewAddRow["DDATE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["DDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "DDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// YDATE
        /// </summary>
        public string YDate {
            // If Table itself is null, the bound check throws; the catch logs it and returns an
            // empty string, so even then the getter does not throw.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["YDATE"] is System.DBNull) return "";
                    
                    return (Table.Rows[CurrentIndex]["YDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YDate", ex, false, false);
                    return "";
                }
            }
            // The setter does not compare the new value with the current one. Assigning the value
            // already present still writes the row and, with AutoCommit on, still calls Post.
            set {
                try {
                    if (AddMode) {
                        NewAddRow["YDATE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["YDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "YDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// FSTDDATE
        /// </summary>
        public string FstDDate {
            // When the table has no rows, Count is 0, so every non-negative CurrentIndex fails the
            // bound check and returns empty without logging.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["FSTDDATE"] is System.DBNull) return "";
                    
                    return (Table.Rows[CurrentIndex]["FSTDDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FstDDate", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FSTDDATE"] = value;
                    }
                    else {
                        // The write and Post share one try block. If the assignment fails, Post is
                        // skipped; if Post throws, the assignment has already changed the row and
                        // the catch only logs.
                        Table.Rows[CurrentIndex]["FSTDDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FstDDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// IDATE
        /// </summary>
        public string IDate {
            // Reads IDATE from Table.Rows[CurrentIndex] only and never looks at NewAddRow. In
            // AddMode it therefore does not return a value just set, unless NewAddRow is that same
            // row object.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["IDATE"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["IDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IDate", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        // This path writes only the pending row and leaves
                        // Table.Rows[CurrentIndex] unchanged.
                        NewAddRow["IDATE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["IDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "IDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// BDATE
        /// </summary>
        public string BDate {
            // Each call indexes Table.Rows[CurrentIndex] up to three times (bound, DBNull, value),
            // with no cached copy, so the result reflects the row at the moment of the call.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["BDATE"] is System.DBNull) return "";
                    
                    return (Table.Rows[CurrentIndex]["BDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BDate", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["BDATE"] = value;
                    }
                    else {
                        // For a string column, assigning an empty string stores empty text rather
                        // than DBNull, yet the getter reads both back as empty.
                        Table.Rows[CurrentIndex]["BDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// BTIME
        /// </summary>
        public string BTime {
            // Like the date columns, BTIME is exposed as plain text; no time parsing or formatting
            // is applied beyond ToString.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["BTIME"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["BTIME"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BTime", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["BTIME"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["BTIME"] = value;
                        // Each setter posts on its own. With AutoCommit on, setting BDate and then
                        // BTime posts twice, and the first Post sees BDATE changed but BTIME not
                        // yet.
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BTime", ex, false, false);
                }
            }
        }
        /// <summary>
        /// FDATE
        /// </summary>
        public string FDate {
            // Empty for a missing row, a null FDATE or a logged failure; otherwise the stored
            // value as text.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["FDATE"] is System.DBNull) return "";
                    
                    return (Table.Rows[CurrentIndex]["FDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FDate", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FDATE"] = value;
                    }
                    else {
                        // Writing outside AddMode changes Table directly, so other readers of
                        // Table see FDATE change even when AutoCommit is off and no Post follows.
                        Table.Rows[CurrentIndex]["FDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// FTIME
        /// </summary>
        public string FTime {
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["FTIME"] is System.DBNull) return "";

                    // For a string column ToString returns the stored string itself, so leading or
                    // trailing spaces in FTIME are kept.
                    return (Table.Rows[CurrentIndex]["FTIME"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FTime", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["FTIME"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["FTIME"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "FTime", ex, false, false);
                }
            }
        }
        /// <summary>
        /// HAIKI
        /// </summary>
        public decimal Haiki {
            // Returns decimal zero for a missing row, a DBNull or any failure, so a stored 0 and a
            // null HAIKI read the same.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return decimal.Zero;
                    if (Table.Rows[CurrentIndex]["HAIKI"] is System.DBNull) return decimal.Zero;

                    // Convert.ToDecimal accepts any numeric column type: an int 5 gives 5 and a
                    // double 0.1 gives 0.1. A string value is parsed with the current culture, and
                    // text such as abc throws FormatException, which the catch logs before
                    // returning zero.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HAIKI"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Haiki", ex, false, false);
                    return decimal.Zero;
                }
            }
            set {
                try {
                    if (AddMode) {
                        // The value is boxed as decimal; if HAIKI has another type, the assignment
                        // relies on ADO.NET's conversion, and a failure there throws into the
                        // catch.
                        NewAddRow["HAIKI"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["HAIKI"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Haiki", ex, false, false);
                }
            }
        }
        /// <summary>
        /// VMTIME
        /// </summary>
        public decimal VMTime {
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return decimal.Zero;
                    if (Table.Rows[CurrentIndex]["VMTIME"] is System.DBNull) return decimal.Zero;

                    // Convert.ToDecimal on a double rounds to 15 significant digits, so
                    // 1.23456789012345678 comes back as 1.23456789012346. A double beyond the
                    // decimal range, such as 1e30, throws OverflowException and the getter returns
                    // zero.
                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["VMTIME"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VMTime", ex, false, false);
                    return decimal.Zero;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["VMTIME"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["VMTIME"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VMTime", ex, false, false);
                }
            }
        }
        /// <summary>
        /// LOTNAME
        /// </summary>
        public string LotName {
            // Text of LOTNAME, or empty for a missing row, a DBNull or a logged failure.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["LOTNAME"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["LOTNAME"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LotName", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["LOTNAME"] = value;
                    }
                    else {
                        // The target row is whatever CurrentIndex points at when the setter runs,
                        // so moving CurrentIndex between reading and writing LotName writes to a
                        // different row.
                        Table.Rows[CurrentIndex]["LOTNAME"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "LotName", ex, false, false);
                }
            }
        }
        /// <summary>
        /// SFDATE
        /// </summary>
        public string SFDate {
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["SFDATE"] is System.DBNull) return "";
                    
                    // The getter does not parse or reformat SFDATE, so a caller that needs a date
                    // must parse the returned text itself.
                    return (Table.Rows[CurrentIndex]["SFDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SFDate", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["SFDATE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["SFDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "SFDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// HPRICE
        /// </summary>
        public decimal HPrice {
            // If HPRICE holds a decimal, its scale survives the conversion: 12.50 comes back as
            // 12.50 rather than 12.5, which shows when the result is formatted with ToString.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return decimal.Zero;
                    if (Table.Rows[CurrentIndex]["HPRICE"] is System.DBNull) return decimal.Zero;

                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["HPRICE"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HPrice", ex, false, false);
                    return decimal.Zero;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["HPRICE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["HPRICE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HPrice", ex, false, false);
                }
            }
        }
        /// <summary>
        /// KOUNYUUGAKU
        /// </summary>
        public decimal KounyuuGaku {
            // No range check is applied, so a negative stored value comes back unchanged; only a
            // missing row, a DBNull or a failure yield zero.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return decimal.Zero;
                    if (Table.Rows[CurrentIndex]["KOUNYUUGAKU"] is System.DBNull) return decimal.Zero;

                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["KOUNYUUGAKU"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KounyuuGaku", ex, false, false);
                    return decimal.Zero;
                }
            }
            set {
                try {
                    if (AddMode) {
                        // Negative and zero amounts are stored as given; the setter validates
                        // nothing before writing.
                        NewAddRow["KOUNYUUGAKU"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["KOUNYUUGAKU"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KounyuuGaku", ex, false, false);
                }
            }
        }
        /// <summary>
        /// TAX
        /// </summary>
        public decimal Tax {
            // Tax is read on its own; nothing here derives it from KounyuuGaku or HPrice, so each
            // of these columns has to be set separately.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return decimal.Zero;
                    if (Table.Rows[CurrentIndex]["TAX"] is System.DBNull) return decimal.Zero;

                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["TAX"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tax", ex, false, false);
                    return decimal.Zero;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["TAX"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["TAX"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Tax", ex, false, false);
                }
            }
        }
        /// <summary>
        /// CRATE
        /// </summary>
        public decimal CRate {
            // CRATE is returned exactly as converted, with no scaling, so a stored 0.08 reads as
            // 0.08.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return decimal.Zero;
                    if (Table.Rows[CurrentIndex]["CRATE"] is System.DBNull) return decimal.Zero;

                    return Convert.ToDecimal(Table.Rows[CurrentIndex]["CRATE"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CRate", ex, false, false);
                    return decimal.Zero;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["CRATE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["CRATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CRate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// OYACODE
        /// </summary>
        public string OyaCode {
            // Text of OYACODE; empty covers a missing row, a DBNull and a logged failure alike.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["OYACODE"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["OYACODE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaCode", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["OYACODE"] = value;
                    }
                    else {
                        // Outside AddMode this both changes the current row and, with AutoCommit
                        // on, posts it, all within one try block.
                        Table.Rows[CurrentIndex]["OYACODE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaCode", ex, false, false);
                }
            }
        }
        /// <summary>
        /// OYA
        /// </summary>
        public string Oya {
            // Text of OYA, read with the same bound and DBNull checks as the other string columns.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["OYA"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["OYA"].ToString());
                }
                catch (Exception ex) {
                    // As with ApproveDate, the label here is the column name in capitals, so
                    // failures are logged as OYA.
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OYA", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["OYA"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["OYA"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OYA", ex, false, false);
                }
            }
        }
        /// <summary>
        /// OYAORDER
        /// </summary>
        public string OyaOrder {
            // Text of OYAORDER; it stays text even if it holds digits, so no numeric conversion or
            // padding is applied.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["OYAORDER"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["OYAORDER"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaOrder", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["OYAORDER"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["OYAORDER"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaOrder", ex, false, false);
                }
            }
        }
        /// <summary>
        /// OYAEDA
        /// </summary>
        public int OyaEda {
            // Returns int 0 for a missing row, a DBNull or any failure, so a stored 0 and a null
            // OYAEDA read the same.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return 0;
                    if (Table.Rows[CurrentIndex]["OYAEDA"] is System.DBNull) return 0;

                    // Convert.ToInt32 on a decimal or double rounds to the nearest integer, with
                    // halves going to the even neighbour: 2.5 gives 2 and 3.5 gives 4. A value
                    // above Int32.MaxValue, such as 3000000000, throws OverflowException and the
                    // getter logs it and returns 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["OYAEDA"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaEda", ex, false, false);
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["OYAEDA"] = value;
                    }
                    else {
                        // The int is written to the current row as a boxed Int32; any conversion
                        // to the column's own type is left to ADO.NET.
                        Table.Rows[CurrentIndex]["OYAEDA"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "OyaEda", ex, false, false);
                }
            }
        }
        /// <summary>
        /// IPORDER
        /// </summary>
        public string iPOrder {
            // Text of IPORDER, returned without trimming or parsing.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["IPORDER"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["IPORDER"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "iPOrder", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["IPORDER"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["IPORDER"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "iPOrder", ex, false, false);
                }
            }
        }
        /// <summary>
        /// IEDA
        /// </summary>
        public int iEda {
            // Same int read as OyaEda, applied to IEDA, including the rounding and overflow cases.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return 0;
                    if (Table.Rows[CurrentIndex]["IEDA"] is System.DBNull) return 0;

                    return Convert.ToInt32(Table.Rows[CurrentIndex]["IEDA"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "iEda", ex, false, false);
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["IEDA"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["IEDA"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "iEda", ex, false, false);
                }
            }
        }
        /// <summary>
        /// IBUN
        /// </summary>
        public int iBun {
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return 0;
                    if (Table.Rows[CurrentIndex]["IBUN"] is System.DBNull) return 0;

                    // A string column value such as 12 is parsed as an integer, but text with a
                    // decimal point such as 1.5 makes Convert.ToInt32 throw FormatException, and
                    // the catch returns 0.
                    return Convert.ToInt32(Table.Rows[CurrentIndex]["IBUN"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "iBun", ex, false, false);
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["IBUN"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["IBUN"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "iBun", ex, false, false);
                }
            }
        }
        /// <summary>
        /// KUBU
        /// </summary>
        public string Kubu {
            // Text of KUBU; an unset value and an empty string both read back as empty.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["KUBU"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["KUBU"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kubu", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["KUBU"] = value;
                    }
                    else {
                        // No check limits which values KUBU may take; any string is written as
                        // given.
                        Table.Rows[CurrentIndex]["KUBU"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Kubu", ex, false, false);
                }
            }
        }
        /// <summary>
        /// GDATE
        /// </summary>
        public string GDate {
            // Text of GDATE as stored, with culture-dependent formatting if the column is a date
            // type.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["GDATE"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["GDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GDate", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["GDATE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["GDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// GDDATE
        /// </summary>
        public string GDDate {
            // GDDATE is a column separate from GDATE and DDATE; this getter reads only GDATE's
            // neighbour column GDDATE and never combines values.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["GDDATE"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["GDDATE"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GDDate", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["GDDATE"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["GDDATE"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "GDDate", ex, false, false);
                }
            }
        }
        /// <summary>
        /// HID
        /// </summary>
        public int HID {
            // Returns 0 for a missing row, a DBNull or a failed conversion, so 0 cannot serve as a
            // marker that HID is set.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return 0;
                    if (Table.Rows[CurrentIndex]["HID"] is System.DBNull) return 0;

                    return Convert.ToInt32(Table.Rows[CurrentIndex]["HID"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HID", ex, false, false);
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        // In AddMode the value goes only into NewAddRow, so reading HID afterwards
                        // still reports the row at CurrentIndex.
                        NewAddRow["HID"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["HID"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "HID", ex, false, false);
                }
            }
        }
        /// <summary>
        /// KID
        /// </summary>
        public int KID {
            // Same int read as HID, applied to KID; both return 0 as their fallback.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return 0;
                    if (Table.Rows[CurrentIndex]["KID"] is System.DBNull) return 0;

                    return Convert.ToInt32(Table.Rows[CurrentIndex]["KID"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KID", ex, false, false);
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["KID"] = value;
                    }
                    else {
                        // With AutoCommit on, setting HID and KID one after the other posts twice,
                        // and the first Post sees only HID changed.
                        Table.Rows[CurrentIndex]["KID"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "KID", ex, false, false);
                }
            }
        }
        /// <summary>
        /// SEIBAN
        /// </summary>
        public string Seiban {
            // Text of SEIBAN, or empty for a missing row, a DBNull or a logged failure.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["SEIBAN"] is System.DBNull) return "";

                    return (Table.Rows[CurrentIndex]["SEIBAN"].ToString());
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Seiban", ex, false, false);
                    return "";
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["SEIBAN"] = value;
                    }
                    else {
                        Table.Rows[CurrentIndex]["SEIBAN"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Seiban", ex, false, false);
                }
            }
        }
        /// <summary>
        /// BEDA
        /// </summary>
        public int BEda {
            // Same int read as OyaEda and iEda, applied to BEDA: halves round to even, and
            // out-of-range values log and give 0.
            get {
                try {
                    if (CurrentIndex >= Table.Rows.Count) return 0;
                    if (Table.Rows[CurrentIndex]["BEDA"] is System.DBNull) return 0;

                    return Convert.ToInt32(Table.Rows[CurrentIndex]["BEDA"]);
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BEda", ex, false, false);
                    return 0;
                }
            }
            set {
                try {
                    if (AddMode) {
                        NewAddRow["BEDA"] = value;
                    }
                    else {
                        // As with every setter here, an out-of-range CurrentIndex makes this
                        // assignment throw, so nothing is stored and Post does not run.
                        Table.Rows[CurrentIndex]["BEDA"] = value;
                        if (AutoCommit) this.Post(true, false, true);
                    }
                }
                catch (Exception ex) {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BEda", ex, false, false);
                }
            }
        }
    }
}
