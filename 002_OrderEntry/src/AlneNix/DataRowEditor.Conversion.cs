/*
 * Turns raw DataRow cell values into decimals and display text, and builds one SQL condition of
 * the form " and column=value" for a column of a given row or the current row. Each converter
 * first folds DBNull, null and the empty-string object to 0 or empty text. BuildCondition then
 * reads the original or current row version and takes the field type from AppStartup.LedgerDb to
 * choose the quoting. It returns an empty string when nothing should be added, so callers can join
 * several results by plain concatenation.
 */
using System;
using System.Data;
using System.Windows.Forms;
using static AlneNix.TextExtensions;
using System.Data.OracleClient;

namespace AlneNix {
    public partial class DataRowEditor {
        decimal ParseDecimalTyped(object oo, AppGlobals.TFieldType otFT) {
            // DBNull, null and the empty-string object all short-circuit to 0, so converter.ConvD
            // only ever receives a value that holds something.
            if (oo == DBNull.Value || oo == null || oo == (object)"") {
                return 0;
            }
            return converter.ConvD(oo);
        }

        /// <summary>
        /// 値をデシマルに変換する
        /// </summary>
        /// <param name="oo">変換対象の値</param>
        decimal ParseDecimal(object oo) {
            // The same guard as ParseDecimalTyped, so both give 0 for a missing value.
            if (oo == DBNull.Value || oo == null || oo == (object)"") {
                return 0;
            }

            return converter.ConvD(oo);
        }

        /// <summary>
        /// データテーブルが再作成された場合に発生する
        /// </summary>
        public delegate void ReCreatedDataTableEvent(Object sender);

        /// <summary>
        /// ユーザー指定データを保持する構造体
        /// </summary>
        public struct Userfld {
            /// <summary>
            /// フィールド名
            /// </summary>
            public string FieldName2;

            /// <summary>
            /// 値
            /// </summary>
            public object Value2;

            /// <summary>
            /// SQL文
            /// </summary>
            public string UserSql2;
        }
        
        string ToDisplayString(object oo) {
            // A missing value becomes empty text, whatever the column type.
            if (oo == DBNull.Value || oo == null || oo == (object)"") {
                return "";
            }
            else {
                return oo.ToString();
            }
        }

        /// <summary>
        /// A missing value depends on the type: string fields give "" and every other type gives
        /// "0". For example, DBNull in an ftDecimal column returns "0".
        /// </summary>
        public string ToDisplayString(object oo, AppGlobals.TFieldType otFT) {
            if (oo == DBNull.Value || oo == null || oo == (object)"") {
                if (otFT == AppGlobals.TFieldType.ftString) {
                    return "";
                }
                else {
                    return "0";
                }
            }
            else {
                return oo.ToString();
            }
        }

        string ToDisplayText(object oo) {
            if (oo == DBNull.Value || oo == null || oo == (object)"") {
                return "";
            }
            else {
                return oo.ToString();
            }
        }

        /// <summary>
        /// The result is either empty or begins with " and ". For example, numeric column QTY
        /// holding 5 gives " and QTY=5", and with prefix "T." it gives " and T.QTY=5". String
        /// columns are passed through LedgerDb.MojiIns instead of being inserted as raw text.
        /// </summary>
        string BuildCondition(string columnName, DataRow row, bool ignoreOriginal = false, bool suppressNull = false, string prefix = "") {
            string otS;
            object oo;
            var o = "";
            // The TEXTVAL column contributes nothing when tName is ContTbl, MngeTbl or empty.
            if (columnName == "TEXTVAL" && TextExtensions.In(tName, AppStartup.ContTbl, AppStartup.MngeTbl, "")) {
                return "";
            }

            AppGlobals.TFieldType otFT = AppStartup.LedgerDb.GetFieldType(Table.Columns[columnName]);

            // With HaveOrgRow set and not overridden, the Original version is read, so the
            // condition matches the row as loaded rather than as edited. An Added row has no
            // Original version, so the row at CurrentIndex is used for it instead.
            if (HaveOrgRow && !ignoreOriginal) {
                if (row != null && row.RowState != DataRowState.Added) {
                    oo = row[columnName, DataRowVersion.Original];
                }
                else {
                    oo = Table.Rows[CurrentIndex][columnName, DataRowVersion.Original];
                }
            }
            else {
                if (row != null) {
                    oo = row[columnName];
                }
                else {
                    oo = Table.Rows[CurrentIndex][columnName];
                }
            }

            o = ToDisplayString(oo, otFT);

            // DBNull becomes "column IS NULL", unless suppressNull drops the condition altogether.
            if (oo == DBNull.Value) {
                if (suppressNull) {
                    otS = "";
                }
                else {
                    otS = columnName + " IS NULL";
                }
            }
            else if (oo == null || TextExtensions.isNull(o)) {
                if (suppressNull) {
                    otS = "";
                }
                else {
                    // Null or empty text is passed to LedgerDb.IsNull to form the condition.
                    otS = AppStartup.LedgerDb.IsNull(columnName, false);
                }
            }
            else if (TextExtensions.isNotNull(prefix)) {
                if (otFT == AppGlobals.TFieldType.ftString) {
                    otS = prefix + columnName + "=" + AppStartup.LedgerDb.MojiIns(o);
                }
                else
                    otS = prefix + columnName + "=" + o;
            }
            else if (otFT == AppGlobals.TFieldType.ftString) {
                otS = columnName + "=" + AppStartup.LedgerDb.MojiIns(o);
            }
            else {
                otS = columnName + "=" + o;
            }

            // " and " is prepended only to a non-empty condition, so an empty result adds nothing.
            if (otS != "") {
                otS = " and " + otS;
            }

            return otS;
        }
    }
}
