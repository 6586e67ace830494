/*
 * Supports order-number handling and OleDb file export. The order-number methods never name tables
 * or columns themselves; they ask the OrdKindTo mapping methods for them and build a query from
 * the answer, so a kind with no mapping gives a neutral result instead of a query. New numbers
 * come from comparing the stored maximum with the recorded last number. New branch numbers come
 * from the stored branch maximum. A cancellation can step the recorded number back. The export
 * helpers turn a TFileType into the extension, the Jet or ACE connection string and the column
 * types used when the target table is created.
 */
using System;
using System.Data.Common;
using System.IO;

namespace AlneNix
{
    /// <summary>
    /// 伝票番号（最大番号・枝番・取消）とファイル出力（OleDb）の下請け処理
    /// </summary>
    public partial class AppUtilities
    {
        /// <summary>
        /// Static, so one value is shared by every AppUtilities instance.
        /// </summary>
        public static string GottenOrderSeibanAuto;

        #region 伝票番号
        /// <summary>
        /// その種類の伝票テーブルにある最大の番号と、採番の記録(LastNum)の大きい方
        /// </summary>
        private int GetMaxKind(int OrdKind, string HeadOrder, int OrderLength, int LastNum)
        {
            // HeadOrder and OrderLength go to GetLastOrderNum unchanged, and the larger value
            // wins, so a recorded number survives deleted rows. For example, a table maximum of
            // 120 with LastNum 125 gives 125, and a table maximum of 130 with LastNum 125 gives
            // 130.
            return Large(GetLastOrderNum(OrdKindToTblName(OrdKind), OrdKindToOrderField(OrdKind), HeadOrder, OrderLength), LastNum);
        }

        /// <summary>
        /// TargetOrder の枝番の最大値＋1（AddWhere は追加の条件、空なら無し）
        /// </summary>
        private int GetMaxEda(int OrdKind, string TargetOrder, string AddWhere)
        {
            string tbl = OrdKindToTblName(OrdKind);
            string eda = OrdKindToEdaField(OrdKind);
            // A kind without a table or a branch column returns 0, not 1, so callers can see that
            // branch numbering does not apply.
            if (TextExtensions.isNull(tbl) || TextExtensions.isNull(eda)) return 0;
            // The target order is bound as parameter {0}, while AddWhere is appended as raw SQL
            // text joined with and.
            string sql = "select max(" + eda + ") from " + tbl + " where " + OrdKindToOrderField(OrdKind) + "={0}"
                + (TextExtensions.isNull(AddWhere) ? "" : " and " + AddWhere);
            // Adding 1 turns the highest existing branch into the next one: existing branches 1 to
            // 3 give 4.
            return Db.GetIntParams(sql, TargetOrder) + 1;
        }

        /// <summary>
        /// 取り消した伝票番号が最後に採った番号なら、採番を1つ戻す
        /// </summary>
        private bool SetCancelLast(int OrdKind, string CancelOrder, bool GetDBContValMode)
        {
            int num;
            // If the cancelled order cannot be turned into its numeric part, nothing is stepped
            // back and false is returned.
            if (!OrderToOrderNum(OrdKind, CancelOrder, out num)) return false;
            return SetCancelLastOrderNum(OrdKind, num, GetDBContValMode);
        }

        /// <summary>
        /// その伝票番号（と枝番・分割・工程番号）が既にあるか。あれば GotOrder にその番号を入れる
        /// </summary>
        public bool IsDuplicatedOrder(int OrdKind, string CheckOrder, int CheckEda, int CheckBun, out string GotOrder, int CheckKBan = -999)
        {
            // Cleared first so that every false return leaves GotOrder empty.
            GotOrder = "";
            string tbl = OrdKindToTblName(OrdKind);
            string fld = OrdKindToOrderField(OrdKind);
            // Without a table, an order column or an order to check there is nothing to compare,
            // so the order counts as not duplicated.
            if (TextExtensions.isNull(tbl) || TextExtensions.isNull(fld) || TextExtensions.isNull(CheckOrder)) return false;
            string eda = OrdKindToEdaField(OrdKind);
            string bun = OrdKindToBunField(OrdKind);
            // All four values are always passed, but the SQL only uses the placeholders whose
            // columns exist. A kind without a branch column ignores CheckEda, and the default
            // CheckKBan of -999 leaves out the KBAN condition.
            string sql = "select count(*) from " + tbl + " where " + fld + "={0}"
                + (TextExtensions.isNull(eda) ? "" : " and " + eda + "={1}")
                + (TextExtensions.isNull(bun) ? "" : " and " + bun + "={2}")
                + (CheckKBan == -999 ? "" : " and KBAN={3}");
            // Any matching row makes the order a duplicate, and GotOrder then returns CheckOrder
            // unchanged.
            if (Db.GetIntParams(sql, CheckOrder, CheckEda, CheckBun, CheckKBan) > 0)
            {
                GotOrder = CheckOrder;
                return true;
            }
            return false;
        }

        #endregion

        #region 文字列の位置
        /// <summary>
        /// StartPos からの SearchStr の位置（無ければ -1）。StartPos が負なら先頭から（SQLExceptSubQueryPos は -1 から探す）
        /// </summary>
        private int PosFromStartPos(string SearchStr, string Str, int StartPos)
        {
            // A start at or past the end returns -1 before IndexOf is reached. A negative start is
            // clamped to 0 on the next line, so -1 searches from the first character.
            if (TextExtensions.isNull(Str) || TextExtensions.isNull(SearchStr) || StartPos >= Str.Length) return -1;
            // The ordinal comparison matches characters exactly, with no culture or case folding.
            return Str.IndexOf(SearchStr, Math.Max(0, StartPos), StringComparison.Ordinal);
        }

        /// <summary>
        /// 先頭の Length 文字を切り出す。str は残りになる
        /// </summary>
        public string CutStr(int Length, ref string str)
        {
            // A null str stays null, and the result is empty.
            if (str == null) return "";
            // When Length covers the whole string, all of it is returned and str becomes empty,
            // which ends a caller's cutting loop.
            if (str.Length <= Length)
            {
                string all = str;
                str = "";
                return all;
            }
            // For example, Length 2 on "abcd" returns "ab" and leaves "cd" in str.
            string result = str.Substring(0, Length);
            str = str.Substring(Length);
            return result;
        }

        /// <summary>
        /// マクロのボタン名を DialogButton にする。読めなければ Unknown
        /// </summary>
        private DialogButton ParseDialogButton(string BtnName)
        {
            DialogButton btn;
            // Null becomes empty, which fails to parse and gives Unknown. Matching ignores case
            // and surrounding blanks, and Enum.TryParse also accepts numeric text.
            if (Enum.TryParse((BtnName ?? "").Trim(), true, out btn)) return btn;
            return DialogButton.Unknown;
        }
        #endregion

        #region ファイル出力（OleDb）
        /// <summary>
        /// ファイル種別の拡張子
        /// </summary>
        private string FileTypeToExt(TFileType fileType)
        {
            // Each OleDb or direct variant shares the extension of its plain type. Every type not
            // listed, including the CSV variants, falls back to csv.
            switch (fileType)
            {
                case TFileType.txt: case TFileType.direct_txt: case TFileType.olejet_txt: case TFileType.oleace_txt: return "txt";
                case TFileType.xls: case TFileType.olejet_xls: case TFileType.oleace_xls: return "xls";
                case TFileType.xlsx: case TFileType.oleace_xlsx: return "xlsx";
                case TFileType.mdb: case TFileType.olejet_mdb: return "mdb";
                case TFileType.accdb: case TFileType.oleace_accdb: return "accdb";
                case TFileType.html: return "html";
                case TFileType.xml: case TFileType.xmlNoSchma: case TFileType.direct_xml: case TFileType.direct_xmlNoSchma: return "xml";
                default: return "csv";
            }
        }

        /// <summary>
        /// ファイル種別に応じた OleDb の接続文字列（Jet/ACE）
        /// </summary>
        private string getConnectionString(TFileType fileType, string filePath, bool header, TCsvFormat csvFormat, string delimiter, string encodingName)
        {
            // HDR tells the provider whether the first row holds column names.
            string hdr = "HDR=" + (header ? "YES" : "NO");
            string jet = "Provider=Microsoft.Jet.OLEDB.4.0;";
            string ace = "Provider=Microsoft.ACE.OLEDB.12.0;";
            switch (fileType)
            {
                case TFileType.olejet_csv:
                case TFileType.olejet_txt:
                case TFileType.oleace_csv:
                case TFileType.oleace_txt:
                    // For delimited text the delimiter is written inside Delimited(...), and any
                    // other format uses its enum member name as the FMT value. For example,
                    // Delimited with ";" gives FMT=Delimited(;).
                    string fmt = csvFormat == TCsvFormat.Delimited ? "Delimited(" + delimiter + ")" : csvFormat.ToString();
                    string cs = TextExtensions.isNull(encodingName) ? "" : ";CharacterSet=" + encodingName;
                    // For text files the Data Source is the folder, not the file, because the
                    // OleDb text driver treats a directory as the database and each file in it as
                    // a table.
                    return (fileType == TFileType.olejet_csv || fileType == TFileType.olejet_txt ? jet : ace)
                        + "Data Source=" + Path.GetDirectoryName(filePath) + ";Extended Properties=\"text;" + hdr + ";FMT=" + fmt + cs + "\"";
                // Excel 8.0 is the .xls format, and it is available through both Jet and ACE.
                case TFileType.olejet_xls:
                    return jet + "Data Source=" + filePath + ";Extended Properties=\"Excel 8.0;" + hdr + "\"";
                case TFileType.oleace_xls:
                    return ace + "Data Source=" + filePath + ";Extended Properties=\"Excel 8.0;" + hdr + "\"";
                // The "Excel 12.0 Xml" property is for .xlsx files and is only offered through the
                // ACE provider.
                case TFileType.oleace_xlsx:
                    return ace + "Data Source=" + filePath + ";Extended Properties=\"Excel 12.0 Xml;" + hdr + "\"";
                case TFileType.olejet_mdb:
                    return jet + "Data Source=" + filePath;
                // Every type not listed above, such as accdb, gets the ACE provider with the plain
                // file path.
                default:
                    return ace + "Data Source=" + filePath;
            }
        }

        /// <summary>
        /// CREATE TABLE 用の列の型
        /// </summary>
        private string getSqlType(TFileType fileType, Type dataType)
        {
            // Every integer size maps to INTEGER, and decimal and both floating types map to
            // DOUBLE.
            if (dataType == typeof(int) || dataType == typeof(short) || dataType == typeof(long) || dataType == typeof(byte)) return "INTEGER";
            if (dataType == typeof(decimal) || dataType == typeof(double) || dataType == typeof(float)) return "DOUBLE";
            if (dataType == typeof(DateTime)) return "DATETIME";
            if (dataType == typeof(bool)) return "BIT";
            // Strings and every type not listed above, including nullable types, become
            // VARCHAR(255).
            return "VARCHAR(255)";
        }
        #endregion
    }
}
