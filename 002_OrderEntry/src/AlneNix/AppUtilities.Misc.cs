/*
 * Shared helper routines for the application object: rounding amounts with a customer's or
 * supplier's currency, parsing colours, editor fonts and text encodings, hashing strings into
 * short codes, deleting files and writing event-log entries. It also counts licence seats and
 * reads the required-field definitions for a form. The remaining helpers build SQL fragments and
 * comparison strings, and generate record-struct source from table definitions. Database work goes
 * through the connected Db or the licence store, and every reader returns an empty or default
 * result when that store is not connected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// 通貨・色・文字コード・ファイル・画面項目定義などの共通処理
    /// </summary>
    public partial class AppUtilities
    {
        /// <summary>
        /// サービス設定ツールが開いた管理DB: 起動処理(AppStartup)が済んで置いた Db。未接続は null
        /// </summary>
        public InventoryCalculator LL { get { return AppStartup.IsLoaded ? Db : null; } set { Db = value; } }

        #region 通貨
        /// <summary>
        /// 仕入先の通貨の小数桁と仕入先の端数処理で金額を丸める。通貨が無ければ Gf45_Sect
        /// </summary>
        public decimal CurrVendorGF45(decimal g, string Vendor, string TDate)
        {
            TSectRc sect = default(TSectRc);
            TCurrRc curr = default(TCurrRc);
            // Both lookups must succeed. Because of && the currency record for TDate is read only
            // when the supplier exists, and a failure of either lookup falls back to the
            // supplier-only rounding below.
            if (Db.GetSectRc(Vendor, ref sect, false, true) && Db.GetCurrRc(sect.Curre, TDate, ref curr))
            {
                return RoundGakuWithPeriod(g, curr.CPointG, Vendor, AppStartup.SectTbl);
            }
            return Gf45_Sect(g, Vendor);
        }

        /// <summary>
        /// 得意先の通貨の小数桁と得意先の端数処理で金額を丸める。通貨が無ければ Gf45_Cust
        /// </summary>
        public decimal CurrCustGF45(decimal g, string Cust, string TDate)
        {
            TCustRc cust = default(TCustRc);
            TCurrRc curr = default(TCurrRc);
            // Same pattern as the supplier version: the customer's currency gives the decimal
            // places, and the customer table drives the rounding rule.
            if (Db.GetCustRc(Cust, ref cust, false, true) && Db.GetCurrRc(cust.Curre, TDate, ref curr))
            {
                return RoundGakuWithPeriod(g, curr.CPointG, Cust, AppStartup.CustTbl);
            }
            return Gf45_Cust(g, Cust);
        }
        #endregion

        #region 色・フォント・文字コード
        /// <summary>
        /// "R,G,B"、"A,R,G,B"、"#RRGGBB"、色名、ARGB整数から色を得る。読めなければ null
        /// </summary>
        public Color? GetColorFromStr(string str)
        {
            if (TextExtensions.isNull(str) || TextExtensions.isNull(str.Trim())) return null;
            string s = str.Trim();
            try
            {
                // Comma forms are tried first. Any other part count falls through, and a string
                // with commas but not three or four parts fails the later parses and ends in the
                // catch.
                string[] parts = s.Split(',');
                if (parts.Length == 3)
                {
                    // Components outside 0–255, or text that is not a number, make FromArgb or
                    // int.Parse throw, and the catch turns that into null.
                    return Color.FromArgb(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()), int.Parse(parts[2].Trim()));
                }
                if (parts.Length == 4)
                {
                    return Color.FromArgb(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()), int.Parse(parts[2].Trim()), int.Parse(parts[3].Trim()));
                }
                int argb;
                // A bare integer is read as packed ARGB, so "255" gives alpha 0 and blue 255, a
                // transparent colour, not opaque blue.
                if (int.TryParse(s, out argb))
                {
                    return Color.FromArgb(argb);
                }
                // Hex codes and colour names go through ColorTranslator, and names it does not
                // know throw into the catch.
                Color c = ColorTranslator.FromHtml(s);
                if (c.IsEmpty) return null;
                return c;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// エディタのフォント選択メニューの項目名から、フォント名と大きさを得る
        /// </summary>
        public void GetEditorFont(string ItemName, out string Name, out double Size)
        {
            Name = Settings.FontNameData;
            Size = Settings.FontSizeData;
            // Only the system-font item replaces the size. MS1 and MSP1 keep the data font size,
            // and unknown item names keep both data settings.
            switch (ItemName)
            {
                case "MS1":
                    Name = "ＭＳ ゴシック";
                    break;
                case "MSP1":
                    Name = "ＭＳ Ｐゴシック";
                    break;
                case "SystemFont":
                    Name = Settings.FontNameSys;
                    Size = Settings.FontSizeSys;
                    break;
            }
            // Empty settings fall back to the system default font, so the caller always gets a
            // usable name and a positive size.
            if (TextExtensions.isNull(Name)) Name = SystemFonts.DefaultFont.Name;
            if (Size <= 0) Size = SystemFonts.DefaultFont.Size;
        }

        /// <summary>
        /// 名前・表示名・コードページ番号から文字コードを得る（大文字小文字は無視）。見つからなければ既定の文字コード
        /// </summary>
        public Encoding GetEncodingFromName(string EncodingName)
        {
            Encoding result = null;
            string name = (EncodingName ?? "").Trim();
            foreach (EncodingInfo info in Encoding.GetEncodings())
            {
                // Names and display names are compared case-insensitively, while the code page
                // must match exactly as a number string, for example "932". The loop does not stop
                // at a match, so the last matching entry wins.
                if (name.ToUpper() == info.Name.ToUpper() || name.ToUpper() == info.DisplayName.ToUpper() || name == info.CodePage.ToString())
                {
                    result = info.GetEncoding();
                }
            }
            return result ?? Encoding.Default;
        }
        #endregion

        #region 暗号・符号
        /// <summary>
        /// 承認キー等に使う、文字列から作る Length 桁の符号（同じ文字列からは同じ符号）
        /// </summary>
        public string EncodeStr(string str, int Length)
        {
            // Null input hashes as an empty string, so the same text always yields the same code.
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
                // The 16-byte hash becomes 32 uppercase hex characters, so a Length above 32 still
                // returns 32 characters. With Length 8 only the first 8 characters are returned,
                // and a negative Length makes Substring throw.
                string hex = BitConverter.ToString(hash).Replace("-", "");
                return hex.Substring(0, Math.Min(Length, hex.Length));
            }
        }

        // 以下の3つは保守キー（期限）入力の照合に使う。この版は鍵の照合をせず、常に通さない
        // （GetDecryptPswd・DecryptKigenNum は "" を返すので、入力された鍵は受け付けられない）。

        /// <summary>
        /// 照合用の要求コード。この版は文字列をそのまま返す
        /// </summary>
        public string GetEncryptPswd(string str)
        {
            return str;
        }

        /// <summary>
        /// 鍵の復号。この版は照合をしないので常に "" を返す
        /// </summary>
        public string GetDecryptPswd(string str)
        {
            return "";
        }

        /// <summary>
        /// 期限の数字の復号。この版は照合をしないので常に "" を返す
        /// </summary>
        public string DecryptKigenNum(string str)
        {
            return "";
        }
        #endregion

        #region ファイル
        /// <summary>
        /// Folder の SearchPattern に合うファイルを消し、消した数を返す
        /// </summary>
        public static int DeleteFilesStatic(string Folder, string SearchPattern)
        {
            int count = 0;
            // A missing or empty folder counts as nothing deleted and is not an error.
            if (TextExtensions.isNull(Folder) || !Directory.Exists(Folder)) return 0;
            // Only the top folder is searched, not subfolders. If one deletion throws, the
            // exception leaves the method and the partial count is lost.
            foreach (string f in Directory.GetFiles(Folder, SearchPattern))
            {
                File.Delete(f);
                count++;
            }
            return count;
        }

        /// <summary>
        /// Windowsのイベントログに書く
        /// </summary>
        public void WriteEventLog_New(string Msg, EventLogEntryType EntryType, string MachineName, string Source)
        {
            string src = TextExtensions.isNull(Source) ? AppGlobals.MySystemName : Source;
            // "." is the local machine. A Source that is empty falls back to the system name.
            using (EventLog log = new EventLog("Application", TextExtensions.isNull(MachineName) ? "." : MachineName, src))
            {
                log.WriteEntry(Msg, EntryType);
            }
        }
        #endregion

        #region 利用者・ライセンス
        /// <summary>
        /// 接続中のクライアント数（ライセンスの利用数）。Clients に接続中の利用者IDを改行区切りで入れる。
        /// ShowMsg なら知らせる
        /// </summary>
        public int GetUsingClientCount(out string Clients, bool ShowMsg = false, bool WithCount = false)
        {
            Clients = "";
            // Without a client manager no licence is in use, so 0 is returned with an empty list.
            if (LicenseManager.ClientManager == null) return 0;
            // The count comes from the client manager, and the listed IDs are read separately from
            // the in-use seat rows.
            int count = LicenseManager.ClientManager.GetUsingClientCount();
            DataTable dt = ClientSeats(true);
            foreach (DataRow r in dt.Rows)
            {
                // Each ID gets a leading line break, so the list can be appended straight after
                // the message text.
                Clients += "\r\n" + LicenseManager.ToDecrypt(ConvS(r["TEXTVAL"]));
            }
            if (ShowMsg)
            {
                MsgS(MessageTranslator.TransMsg(43938) + count.ToString() + MessageTranslator.TransMsg(36688) + Clients);
            }
            return count;
        }

        /// <summary>
        /// クライアントの席の数（管理テーブルの CLIENT の行数）
        /// </summary>
        public int GetClientCount()
        {
            return ClientSeats(false).Rows.Count;
        }

        /// <summary>
        /// 利用者IDが割り当てられているクライアントの席の数
        /// </summary>
        public int GetClientUserIDCount()
        {
            // Counts all seat rows, used or not, whose decrypted-free TEXTVAL holds a value.
            return ClientSeats(false).Rows.Cast<DataRow>().Count(r => TextExtensions.isNotNull(ConvS(r["TEXTVAL"])));
        }

        /// <summary>
        /// 管理テーブルのクライアントの席の行（InUse なら使用中の行だけ）
        /// </summary>
        private DataTable ClientSeats(bool InUse)
        {
            DataTable dt = new DataTable();
            SqlBuilder db = LicenseManager.ClientManager == null ? null : LicenseManager.ClientManager.LicenseDb;
            // With no licence store or no open connection the table stays empty, so the seat
            // counts above become 0.
            if (db == null || db.OOPdce == null || !db.HasConnected) return dt;
            DbDataAdapter adp;
            DbCommandBuilder bld;
            // The store opens and closes its connection around the fill, as for every other read.
            db.GetDataTableParams(out adp, out bld, false, ref dt, "select TEXTVAL from " + AppStartup.MngeTbl + " where USERID={0} and SECTION={1}"
                + (InUse ? " and STRVAL is not null" : ""), "ALL", LicenseManager.ToEncrypt(LicenseManager.cSe_Client));
            return dt;
        }

        /// <summary>
        /// 配列の中の str の位置（無ければ -1）
        /// </summary>
        public int FindIndStrArray(string[] Ary, string str)
        {
            // Array.IndexOf compares with Equals, so the match is case-sensitive and the first hit
            // is returned.
            return Ary == null ? -1 : Array.IndexOf(Ary, str);
        }

        /// <summary>
        /// 自分以外の利用者が接続していれば真。ShowMsg なら AddMsg を付けて知らせる（WriteLog ならログにも）
        /// </summary>
        public bool ExistAnotherUser(bool ShowMsg = false, string AddMsg = "", bool WriteLog = true)
        {
            string clients;
            // The count includes this client, so 0 or 1 means nobody else. With 2 connected
            // clients the method returns true.
            if (GetUsingClientCount(out clients) <= 1) return false;
            if (ShowMsg)
            {
                string msg = BetweenAddStr("\r\n", AddMsg, MessageTranslator.TransMsg(38532) + "\r\n" + MessageTranslator.TransMsg(38533) + clients);
                // When WriteLog is off, null rather than false is passed to MsgS.
                MsgS(msg, null, WriteLog ? (bool?)true : null);
            }
            return true;
        }

        /// <summary>
        /// オプションの一覧（コード順）
        /// </summary>
        public List<OptCd> GetSortedOptList()
        {
            // Enum values are sorted by their numeric code, not by name.
            return Enum.GetValues(typeof(OptCd)).Cast<OptCd>().OrderBy(o => (int)o).ToList();
        }

        /// <summary>
        /// 実績入力をしてよいか。他の利用者が処理中なら偽（NoMsg でなければ知らせる）
        /// </summary>
        public bool CanJituInput(bool NoMsg = false)
        {
            // Input is allowed only when no cancelling transaction work is running.
            return !DoingCancel(AppGlobals.DoingAllForTran, AppGlobals.DoingType.dtTrans, NoMsg);
        }
        #endregion

        #region 画面項目定義（XEFLD）
        /// <summary>
        /// 画面項目定義で必須(REQUIRED=1)の項目を List に加え、必須でない(REQUIRED=0)項目を除く。
        /// 全員(ALL)の定義のあとに自分の定義をあてる
        /// </summary>
        public void GetFieldRequiredOfEfld(ref List<string> List, string Form, int DataNum = 1)
        {
            // The list is always non-null afterwards, even when the database is not connected and
            // nothing is read.
            if (List == null) List = new List<string>();
            if (Db == null || Db.OOPdce == null || !Db.HasConnected) return;
            DataTable dt = null;
            DbDataAdapter adp;
            DbCommandBuilder bld;
            // The store opens and closes its connection around the fill, as for every other read.
            Db.GetDataTableParams(out adp, out bld, false, ref dt, "select USERID,FIELD,REQUIRED from " + AppStartup.EfldTbl
                + " where FORM={0} and DATANUM={1} and LANG={2} and (USERID={3} or USERID={4})",
                Form.ToUpper(), DataNum, MessageTranslator.ReadLanguage.ToUpper(), "ALL", AppGlobals.MyUserID ?? "");
            // ALL rows are sorted first and the user's own rows after, so the user's setting wins.
            // If ALL marks a field 1 and the user marks it 0, the field is added and then removed.
            foreach (DataRow r in dt.Rows.Cast<DataRow>().OrderBy(r => ConvS(r["USERID"]) == "ALL" ? 0 : 1))
            {
                string fld = ConvS(r["FIELD"]);
                int req = ConvI(r["REQUIRED"]);
                // REQUIRED values other than 0 or 1 leave the list as it is, and a field already
                // present is not added twice.
                if (req == 1 && !List.Contains(fld)) List.Add(fld);
                else if (req == 0) List.Remove(fld);
            }
        }
        #endregion

        #region 文字列の組み立て
        /// <summary>
        /// 文字列をつなぐ
        /// </summary>
        public string MakeString(string[] Strs)
        {
            // Null elements are joined as empty text. A null array throws.
            return string.Concat(Strs);
        }

        /// <summary>
        /// 在庫の単位の select 項目。換算(KANZANZ)があれば品目の TANI2、無ければ品名の TANI1
        /// </summary>
        public string MakeTaniSelectStr_Zaik(string HeadBetu, string ItemBetu, string KanzanBetu)
        {
            return "(case when " + AddPeriod(KanzanBetu) + "KANZANZ<>0 then " + AddPeriod(ItemBetu) + "TANI2 else " + AddPeriod(HeadBetu) + "TANI1 end) as ZAIKTANI";
        }

        /// <summary>
        /// 引当元のプルダウン文字列 "注文/枝番/分割/元" を分ける。注文・枝番・分割がそろえば真
        /// </summary>
        public bool GetIPOrderEdaBun_fromPulDownStr(string PullDownStr, out string IPOrder, out int IEda, out int IBun, out string SizeStr)
        {
            // For "A001/2/3/L" the parts are the order A001, branch 2, split 3 and the remaining
            // text L.
            string s = PullDownStr ?? "";
            IPOrder = CutStr("/", ref s);
            string eda = CutStr("/", ref s);
            string bun = CutStr("/", ref s);
            SizeStr = s.Trim();
            IEda = ConvI(eda);
            IBun = ConvI(bun);
            // IEda and IBun are always set through ConvI, but the result is true only when both
            // parts are integers and the order is non-empty.
            return TextExtensions.isNotNull(IPOrder) && IsInt(eda) && IsInt(bun);
        }

        /// <summary>
        /// OPRO印刷のテンプレート名（機能名_タブ番号）
        /// </summary>
        public string makeOproTemplate(string FuncName, int TabIndex)
        {
            // For example, "Order" and 2 give "Order_2".
            return FuncName + "_" + TabIndex.ToString();
        }

        /// <summary>
        /// 日付・時刻の比較用文字列（null は null）
        /// </summary>
        public string MyDate(object Val)
        {
            if (Val == null || Val is DBNull) return null;
            // Milliseconds are kept so values that differ only below one second still compare as
            // different. The "/" and ":" separators follow the current culture.
            if (Val is DateTime) return ((DateTime)Val).ToString("yyyy/MM/dd HH:mm:ss.fff");
            return Val.ToString();
        }

        /// <summary>
        /// 比較用の文字列。null と "" は同じ "" にする
        /// </summary>
        public string XmJL_UserWhereNullOld(object Val)
        {
            // DBNull and null both become "", so a database null and an empty string compare as
            // equal.
            if (Val == null || Val is DBNull) return "";
            return Val.ToString();
        }

        /// <summary>
        /// テーブル定義から、各テーブルのレコード構造体のソースを作りファイルに書く（開発用）。
        /// FileName が空なら実行フォルダの TAllRc.cs
        /// </summary>
        public void CreateTAllRcSorce(DataContext Teigi, string FileName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TxTable t in Teigi.Tables)
            {
                sb.AppendLine("public struct T" + t.TableName + "Rc");
                sb.AppendLine("{");
                foreach (FieldDef f in t.Fields)
                {
                    sb.AppendLine("    public " + FieldTypeToCs(f.Type) + " " + f.Name + ";");
                }
                sb.AppendLine("}");
            }
            // Any existing file is overwritten. Encoding.UTF8 writes a byte-order mark at the
            // start.
            File.WriteAllText(TextExtensions.isNull(FileName) ? Path.Combine(Application.StartupPath, "TAllRc.cs") : FileName, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Only Int and Decimal map to numeric types. Every other field type, including types added
        /// later, is emitted as string.
        /// </summary>
        private static string FieldTypeToCs(TFieldType t)
        {
            switch (t)
            {
                case TFieldType.Int: return "int";
                case TFieldType.Decimal: return "decimal";
                default: return "string";
            }
        }
        #endregion
    }
}
