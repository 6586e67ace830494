/*
 * Shared string and number helpers for building SQL text, reading comma-separated values and macro
 * settings, and rounding quantities and amounts. The cutting methods return the leading piece and
 * shorten the ref string to what remains, so a caller can loop until the string is empty.
 * Parenthesis and quote tracking works character by character so that separators inside brackets
 * or single-quoted literals are not taken as boundaries. KakkoChk and DelKakko rely on
 * EndOfKakkoPos, and the field-splitting helpers rely on SQLSearchPos and SQLCutAtKugiri. All
 * rounding goes through OrgF45, and the purpose-specific wrappers take their digit count and
 * rounding mode from Settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace AlneNix
{
    /// <summary>
    /// 文字列・数値の共通処理（切り出し、括弧、区切り、丸め）
    /// </summary>
    public partial class AppUtilities
    {
        #region 大小
        /// <summary>
        /// Overloads cover int, long, decimal and double so callers need no cast. When the values
        /// are equal, the second argument is returned.
        /// </summary>
        public int Small(int a, int b) { return a < b ? a : b; }
        public long Small(long a, long b) { return a < b ? a : b; }
        public decimal Small(decimal a, decimal b) { return a < b ? a : b; }
        public double Small(double a, double b) { return a < b ? a : b; }
        public int Large(int a, int b) { return a > b ? a : b; }
        public long Large(long a, long b) { return a > b ? a : b; }
        public decimal Large(decimal a, decimal b) { return a > b ? a : b; }
        public double Large(double a, double b) { return a > b ? a : b; }

        /// <summary>
        /// Low &lt;= v &lt;= High
        /// </summary>
        public bool isBetween(int v, int Low, int High) { return Low <= v && v <= High; }
        /// <summary>
        /// Both bounds are inclusive, as in the int overload, so isBetween(10m, 1m, 10m) is true.
        /// </summary>
        public bool isBetween(decimal v, decimal Low, decimal High) { return Low <= v && v <= High; }

        /// <summary>
        /// 位置を Min 以上、Max 未満（最後の文字）に収める
        /// </summary>
        public int PosTyousei(int Pos, int Min, int Max)
        {
            // Max is exclusive: with Min 0 and Max 5, a Pos of 7 becomes 4. The Max check runs
            // first, so when Max - 1 is below Min the Min check wins. For example, Min 0, Max 0
            // and Pos 3 gives 0.
            if (Pos >= Max) Pos = Max - 1;
            if (Pos < Min) Pos = Min;
            return Pos;
        }
        #endregion

        #region 切り出し
        /// <summary>
        /// カンマまでを切り出す（前後の空白は除く）。str は残りになる
        /// </summary>
        public string CutStr(ref string str)
        {
            // Trimming is on and the delimiter is a comma. The remainder handling belongs to
            // StringUtility.CutStr_static.
            return StringUtility.CutStr_static(true, ",", ref str);
        }

        /// <summary>
        /// Delim までを切り出す（前後の空白は除く）。str は残りになる。UpLw で大文字小文字を無視
        /// </summary>
        public string CutStr(string Delim, ref string str, bool UpLw = false)
        {
            return StringUtility.CutStr_static(true, Delim, ref str, UpLw);
        }

        /// <summary>
        /// 最大 Length 文字に切り詰める
        /// </summary>
        public string CutStr(string str, int Length)
        {
            // Null becomes empty. For example, CutStr("abcdef", 3) is "abc", and any Length at or
            // above the string length returns the whole string.
            if (str == null) return "";
            return str.Length > Length ? str.Substring(0, Length) : str;
        }

        /// <summary>
        /// Delim までを空白を除かずに切り出す。str は残りになる
        /// </summary>
        public string CutStrNT(string Delim, ref string str, bool UpLw = false)
        {
            // The false first argument is the only difference from CutStr(Delim, ...), so blanks
            // around the piece are kept.
            return StringUtility.CutStr_static(false, Delim, ref str, UpLw);
        }

        /// <summary>
        /// 最後の Delim より前を返し、str は最後の Delim より後になる。Delim が無ければ "" を返し str はそのまま
        /// </summary>
        public string CutStrEnd(string Delim, ref string str)
        {
            if (TextExtensions.isNull(str)) return "";
            // The search runs from the end, so only the last delimiter splits the string.
            int p = str.LastIndexOf(Delim, StringComparison.Ordinal);
            // Without the delimiter, str keeps its full text.
            if (p < 0) return "";
            string result = str.Substring(0, p);
            str = str.Substring(p + Delim.Length);
            return result;
        }

        /// <summary>
        /// 先頭の Open～Close の中身を返し、str からその部分を除く。先頭がその形でなければ ""
        /// </summary>
        public string CutStr2(string Open, ref string str, string Close)
        {
            if (TextExtensions.isNull(str)) return "";
            // Leading blanks are skipped before Open is checked, and on success the remainder is
            // taken from the trimmed copy, so those blanks are gone. On any failure str is left
            // untouched.
            string s = str.TrimStart();
            if (!s.StartsWith(Open, StringComparison.Ordinal)) return "";
            // Close is searched only after Open, so an identical Open and Close work as a pair.
            // For example, Open "(" and Close ")" on " (a,b) x" return "a,b" and leave " x".
            int p = s.IndexOf(Close, Open.Length, StringComparison.Ordinal);
            if (p < 0) return "";
            string result = s.Substring(Open.Length, p - Open.Length);
            str = s.Substring(p + Close.Length);
            return result;
        }

        /// <summary>
        /// Cuts up to the next comma with trimming and converts the piece with ConvI. The remainder
        /// stays in str.
        /// </summary>
        public int CutInt(ref string str)
        {
            return ConvI(CutStr(ref str));
        }

        public int CutInt(string Delim, ref string str)
        {
            return ConvI(CutStr(Delim, ref str));
        }

        /// <summary>
        /// カンマまでを切り出す。ダブルクォートの中のカンマでは切らない（クォートは残す）
        /// </summary>
        public string CutStrOmitDoubleQuotation(ref string str)
        {
            return CutStrOmitQuotation(ref str, '"');
        }

        /// <summary>
        /// カンマまでを切り出す。シングルクォートの中のカンマでは切らない（クォートは残す）
        /// </summary>
        public string CutStrOmitSingleQuotation(ref string str)
        {
            return CutStrOmitQuotation(ref str, '\'');
        }

        private string CutStrOmitQuotation(ref string str, char Quote)
        {
            if (TextExtensions.isNull(str)) return "";
            bool inQuote = false;
            for (int i = 0; i < str.Length; i++)
            {
                // Each quote flips the inside state, so a doubled quote flips twice and leaves the
                // state unchanged. For example, "x,y",z returns "x,y" with its quotes and leaves
                // z.
                if (str[i] == Quote) inQuote = !inQuote;
                else if (str[i] == ',' && !inQuote)
                {
                    string result = str.Substring(0, i);
                    str = str.Substring(i + 1);
                    return result;
                }
            }
            // With no comma outside quotes, the whole string is returned and str becomes empty,
            // which ends a caller's cutting loop.
            string all = str;
            str = "";
            return all;
        }

        /// <summary>
        /// Open と Close の間の文字列
        /// </summary>
        public string StrExtract(string str, string Open, string Close)
        {
            if (TextExtensions.isNull(str)) return "";
            int p1 = str.IndexOf(Open, StringComparison.Ordinal);
            if (p1 < 0) return "";
            p1 += Open.Length;
            // Only the first Open counts, and Close is searched after it. For example, "a[b]c[d]"
            // with [ and ] gives "b", and a missing Open or Close gives empty.
            int p2 = str.IndexOf(Close, p1, StringComparison.Ordinal);
            if (p2 < 0) return "";
            return str.Substring(p1, p2 - p1);
        }

        /// <summary>
        /// フォルダ部分を返し、FileName はファイル名だけになる
        /// </summary>
        public string GetFolderFName(ref string FileName)
        {
            // Splits at the last backslash: C:\dir\f.txt returns C:\dir and leaves f.txt. A name
            // with no backslash returns empty and keeps FileName unchanged.
            return CutStrEnd("\\", ref FileName);
        }
        #endregion

        #region 付け足し・取り除き
        /// <summary>
        /// 空でない文字列だけを Delim でつなぐ（空白だけのものも空とみなす: DataHouseControl の WhereOrgStr は " "）
        /// </summary>
        public string BetweenAddStr(string Delim, params string[] Strs)
        {
            string result = "";
            foreach (string s in Strs)
            {
                // Empty pieces are skipped entirely, so no doubled delimiter appears. Pieces are
                // not trimmed. For example, " and " with "a=1", "" and "b=2" gives "a=1 and b=2".
                if (TextExtensions.isNull(s) || s.Trim() == "") continue;
                result = TextExtensions.isNull(result) ? s : result + Delim + s;
            }
            return result;
        }

        /// <summary>
        /// 空でなければ後に AddStr を付ける。NoDup なら既に AddStr で終わっているときは付けない
        /// </summary>
        public string AddStrAfter(string str, string AddStr = "\r\n", bool NoDup = false)
        {
            if (TextExtensions.isNull(str)) return "";
            // With NoDup, text that already ends with AddStr is returned as is, so repeated calls
            // do not stack the suffix.
            if (NoDup && str.EndsWith(AddStr, StringComparison.Ordinal)) return str;
            return str + AddStr;
        }

        /// <summary>
        /// 空でなければ前に AddStr を付ける
        /// </summary>
        public string AddStrBefore(string AddStr, string str)
        {
            if (TextExtensions.isNull(str)) return "";
            return AddStr + str;
        }

        /// <summary>
        /// 空でなければ前に改行を付ける
        /// </summary>
        public string AddCrlfBefore(string str)
        {
            return AddStrBefore("\r\n", str);
        }

        /// <summary>
        /// 空でなければ Before と After で囲む。AddIfNull なら空でも囲む
        /// </summary>
        public string SurroundAddStr(string Before, string After, string str, bool AddIfNull)
        {
            // When AddIfNull is true, a null str is joined as empty, so the result is just Before
            // followed by After.
            if (TextExtensions.isNull(str) && !AddIfNull) return "";
            return Before + str + After;
        }

        /// <summary>
        /// 空でなければ後にピリオドを付ける（別名・スキーマ名の修飾用）
        /// </summary>
        public string AddPeriod(string str)
        {
            // An empty name stays empty, so an unqualified name gets no stray period. "t1" becomes
            // "t1.", and "t1." stays "t1.".
            return AddStrAfter(str, ".", true);
        }

        /// <summary>
        /// 末尾のピリオドを除く
        /// </summary>
        public string DropPeriod(string str)
        {
            if (TextExtensions.isNull(str)) return "";
            // TrimEnd removes every trailing period, so "a.." becomes "a".
            return str.TrimEnd('.');
        }

        /// <summary>
        /// 前後から Chars の文字を除く
        /// </summary>
        public string Strip(string Chars, string str)
        {
            if (TextExtensions.isNull(str)) return "";
            // Chars is a set of characters, not a sequence: Strip("()", "((x))") gives "x".
            return str.Trim(Chars.ToCharArray());
        }

        /// <summary>
        /// 先頭の DelStr を除く（大文字小文字は無視）
        /// </summary>
        public string DelHeadStr(string DelStr, string str)
        {
            return TextExtensions.DelHeadStr(str, DelStr);
        }

        /// <summary>
        /// 末尾の DelStr を除く（大文字小文字は無視）
        /// </summary>
        public string DelLastStr(string str, string DelStr)
        {
            return TextExtensions.DelLastStr(str, DelStr);
        }

        /// <summary>
        /// 先頭の l 文字を除く
        /// </summary>
        public string RemoveStart(string str, int l = 1)
        {
            return TextExtensions.RemoveStart(str, l);
        }

        /// <summary>
        /// 末尾の空白（半角・全角）を除く
        /// </summary>
        public void RemoveValueSpace(ref string str)
        {
            // Both the ASCII space and the full-width space are removed, and only at the end. A
            // null str stays null.
            if (str != null) str = str.TrimEnd(' ', '　');
        }

        /// <summary>
        /// 空でなければ " where " を前に付ける
        /// </summary>
        public string AddWhere(string str)
        {
            // Empty text gives empty, so no bare " where " is produced.
            return AddStrBefore(" where ", str);
        }

        /// <summary>
        /// DoQuote ならダブルクォートで囲む
        /// </summary>
        public string AddQuotation(string str, bool DoQuote)
        {
            return DoQuote ? AddDoubleQuotation(str) : str;
        }

        /// <summary>
        /// ダブルクォートで囲む（中のダブルクォートは二重にする）
        /// </summary>
        public string AddDoubleQuotation(string str)
        {
            // Null becomes an empty quoted value, two quote characters. A value a"b becomes
            // "a""b".
            return "\"" + (str ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// 囲みのダブルクォートを外す（二重のダブルクォートは1つに戻す）
        /// </summary>
        public string RemoveDoubleQuotation(string str)
        {
            if (TextExtensions.isNull(str)) return "";
            string s = str.Trim();
            // Only a value that starts and ends with a quote after trimming is unquoted. Any other
            // value comes back as the original, untrimmed string.
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
            {
                return s.Substring(1, s.Length - 2).Replace("\"\"", "\"");
            }
            return str;
        }

        /// <summary>
        /// 囲みのダブルクォートかシングルクォートを外す
        /// </summary>
        public string RemoveQuotation(string str)
        {
            if (TextExtensions.isNull(str)) return "";
            string s = str.Trim();
            // Single quotes are checked first, with doubled single quotes collapsed as in SQL
            // literals. Otherwise the double-quote rule applies.
            if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
            {
                return s.Substring(1, s.Length - 2).Replace("''", "'");
            }
            return RemoveDoubleQuotation(str);
        }

        /// <summary>
        /// ダブルクォートを全て除く
        /// </summary>
        public string DropDububleQuotes(string str)
        {
            return (str ?? "").Replace("\"", "");
        }

        /// <summary>
        /// CSVの1項目として書く（区切り・クォート・改行を含むときはクォートで囲む）。後ろに Sep を付ける
        /// </summary>
        public string CSVTyp(string str, string Sep)
        {
            string s = str ?? "";
            // An empty Sep skips the separator test, but quotes and line breaks still force
            // quoting. With Sep ",", the value 1,000 becomes "1,000", and abc becomes abc,.
            if ((TextExtensions.isNotNull(Sep) && s.Contains(Sep)) || s.Contains("\"") || s.Contains("\r") || s.Contains("\n"))
            {
                s = AddDoubleQuotation(s);
            }
            return s + Sep;
        }

        /// <summary>
        /// カンマを除く
        /// </summary>
        public string DelComma(string str)
        {
            return (str ?? "").Replace(",", "");
        }

        /// <summary>
        /// 末尾のカンマを除く
        /// </summary>
        public string DelLastComma(string str)
        {
            if (TextExtensions.isNull(str)) return "";
            // Trailing blanks are ignored when looking for the comma, and they are dropped along
            // with it: "a, b,  " gives "a, b". Without a final comma, the original untrimmed
            // string comes back.
            string s = str.TrimEnd();
            return s.EndsWith(",") ? s.Substring(0, s.Length - 1) : str;
        }

        /// <summary>
        /// 句点「。」を除く
        /// </summary>
        public string RemoveKuten(string str)
        {
            return (str ?? "").Replace("。", "");
        }

        /// <summary>
        /// 最初の1文字
        /// </summary>
        public string Character(string str)
        {
            return TextExtensions.Substr(str ?? "", 0, 1);
        }

        /// <summary>
        /// 最後の Length 文字
        /// </summary>
        public string LastStr(string str, int Length)
        {
            if (TextExtensions.isNull(str)) return "";
            // For example, the last 3 characters of "12345" are "345", and a Length at or above
            // the string length returns the whole string.
            return str.Length <= Length ? str : str.Substring(str.Length - Length);
        }

        /// <summary>
        /// 左を0で埋めて Length 桁にする
        /// </summary>
        public string LeftZero(string str, int Length)
        {
            // PadLeft never shortens: "7" with Length 4 gives "0007", and "12345" with Length 3
            // stays "12345".
            return (str ?? "").PadLeft(Length, '0');
        }

        /// <summary>
        /// 数値の文字（数字、小数点、先頭の符号）だけを残す。"2024-04-15" は "20240415"、"-12.50" はそのまま
        /// </summary>
        public string NumOnly(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str ?? "")
            {
                // A minus is kept only while nothing has been appended, so a minus after a digit
                // is dropped. Every dot is kept, so "1.2.3" stays "1.2.3".
                if (char.IsDigit(c) || c == '.' || (c == '-' && sb.Length == 0)) { sb.Append(c); }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 先頭の数値部分（数字と最初の小数点）だけを返す。"15.0.2000.5" は "15.0"
        /// </summary>
        public string ConvertToNumOnlyStr(string str)
        {
            StringBuilder sb = new StringBuilder();
            bool started = false, dot = false;
            foreach (char c in str ?? "")
            {
                // Characters before the first digit are skipped, including a dot, so ".5" gives
                // "5". After the first digit, the first character that is neither a digit nor the
                // first dot ends the scan.
                if (char.IsDigit(c)) { sb.Append(c); started = true; }
                else if (c == '.' && started && !dot) { sb.Append(c); dot = true; }
                else if (started) break;
            }
            // A dot with no digits after it is trimmed, so "v12." gives "12".
            return sb.ToString().TrimEnd('.');
        }

        /// <summary>
        /// 全角の数字を半角に（ToHankaku が偽なら半角を全角に）する
        /// </summary>
        public string ConvertNumStr(string str, bool ToHankaku)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str ?? "")
            {
                // The full-width digits run in the same order as 0 to 9, so adding the distance
                // between the two zeros maps each digit. All other characters pass through.
                if (ToHankaku && c >= '０' && c <= '９') sb.Append((char)(c - '０' + '0'));
                else if (!ToHankaku && c >= '0' && c <= '9') sb.Append((char)(c - '0' + '０'));
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 前後に空白がある（コード入力の誤り）ならログに残して真を返す
        /// </summary>
        public bool SpcCheck(string str)
        {
            // Anything Trim removes counts, not only spaces. The value is logged inside quotes so
            // the stray blanks are visible in the log.
            if (str != null && str != str.Trim())
            {
                AppStartup.Log.Write(1, "\"" + str + "\"", true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 末尾に \ を付ける
        /// </summary>
        public string YenCheck(string DirName)
        {
            if (TextExtensions.isNull(DirName)) return "";
            // Empty input stays empty rather than becoming a lone backslash.
            return DirName.EndsWith("\\") ? DirName : DirName + "\\";
        }

        /// <summary>
        /// ファイル名に使えない文字を NewChar に置き換える
        /// </summary>
        public string ReplaceNotAvailableCharsForFileName(string FileName, string NewChar)
        {
            string s = FileName ?? "";
            // The explicit list adds the path separators and wildcard characters to the system's
            // invalid characters. Each character found is replaced by NewChar, which may be empty
            // to delete it.
            foreach (char c in Path.GetInvalidFileNameChars().Concat(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }))
            {
                s = s.Replace(c.ToString(), NewChar);
            }
            return s;
        }

        /// <summary>
        /// 検索用の * と ? を SQLの % と _ に置き換える
        /// </summary>
        public void ChgMatchingChar(ref string val)
        {
            if (val == null) return;
            // Follows the mapping in the summary: "AB*" becomes "AB%", and "A?C" becomes "A_C". A
            // null value is left as is.
            val = val.Replace(Ast, Pcnt).Replace(Hatena, UndS);
        }

        /// <summary>
        /// Uses bool.ToString, so the text is "True" or "False".
        /// </summary>
        public string XBool(bool b) { return b.ToString(); }

        /// <summary>
        /// The string overload below compares case-sensitively with "ON", so "on" reads back as
        /// false.
        /// </summary>
        public string OnOff(bool b) { return b ? "ON" : "OFF"; }

        /// <summary>
        /// OnOff(bool) の逆："ON" を真とする（マクロに書いた値を読み戻す）
        /// </summary>
        public bool OnOff(string s) { return s == OnOff(true); }

        /// <summary>
        /// "1","TRUE","ON" などを真とする
        /// </summary>
        public bool s2b(string str)
        {
            // The result comes from ConvB.
            return ConvB(str);
        }

        /// <summary>
        /// 名前の変換。この版は名前を変えずにそのまま返す
        /// </summary>
        public static string MakeNewWord(string str, object Dummy = null)
        {
            return str;
        }

        /// <summary>
        /// 区切り文字の数
        /// </summary>
        public int GetCommaCount(string str) { return (str ?? "").Count(c => c == ','); }
        public int GetTabuCount(string str) { return (str ?? "").Count(c => c == '\t'); }

        /// <summary>
        /// カンマ区切りの項目数（空なら0）
        /// </summary>
        public int GetItemsCount(string str)
        {
            // Every comma counts, including commas inside quotes or brackets. "a,b" gives 2, and
            // empty or blank text gives 0.
            if (TextExtensions.isNull(str) || TextExtensions.isNull(str.Trim())) return 0;
            return GetCommaCount(str) + 1;
        }

        public int CountField(string str)
        {
            return GetItemsCount(str);
        }

        /// <summary>
        /// 数式の文字列を数値の文字列にする（空は "0"）
        /// </summary>
        public string GetVal(string str)
        {
            if (TextExtensions.isNull(str)) return "0";
            // DataTable.Compute evaluates the text with the DataColumn expression syntax, so
            // "1+2*3" gives 7. Text it cannot parse makes Compute throw.
            object v = new System.Data.DataTable().Compute(str, "");
            return ConvS(v);
        }

        /// <summary>
        /// "a,b" に別名を付けて "l.a,l.b" にする
        /// </summary>
        public string AddBetumeiToFldsStr(string Flds, string Betumei)
        {
            // Splitting trims each field and drops empty ones, so "a, b" with alias "l" gives
            // "l.a,l.b". An empty alias leaves the fields without a prefix.
            List<string> list = GetListSQLCutAtKugiri(Flds, ",");
            return string.Join(",", list.Select(f => AddPeriod(Betumei) + f));
        }
        #endregion

        #region 置き換え（区切り記号）
        /// <summary>
        /// 改行を設定の置き換え文字(ChangeCRLF)にする
        /// </summary>
        public string ExchangeCRLF(string str)
        {
            // Without a ChangeCRLF setting the text comes back unchanged. Only CRLF pairs are
            // replaced, so a lone line feed stays.
            if (str == null || TextExtensions.isNull(Settings.ChangeCRLF)) return str;
            return str.Replace("\r\n", Settings.ChangeCRLF);
        }

        /// <summary>
        /// カンマを設定の置き換え文字(ChangeComma)にする
        /// </summary>
        public string ExchangeComma(string str)
        {
            if (str == null || TextExtensions.isNull(Settings.ChangeComma)) return str;
            return str.Replace(",", Settings.ChangeComma);
        }

        /// <summary>
        /// The pairs are rebuilt from Settings on every call, so ExchangeSigns and ReExchangeSigns
        /// always use the current replacement texts.
        /// </summary>
        private KeyValuePair<string, string>[] SignPairs()
        {
            return new KeyValuePair<string, string>[]
            {
                new KeyValuePair<string, string>("\r\n", Settings.ChangeCRLF),
                new KeyValuePair<string, string>(",", Settings.ChangeComma),
                new KeyValuePair<string, string>(":", Settings.ChangeColon),
                new KeyValuePair<string, string>(";", Settings.ChangeSemicolon)
            };
        }

        /// <summary>
        /// 改行・カンマ・コロン・セミコロンを設定の置き換え文字にする。The callers split the line at
        /// its separators afterwards, so only the signs inside double-quoted values are replaced, and the quotes are dropped.
        /// </summary>
        public string ExchangeSigns(string str)
        {
            if (str == null) return str;
            // Signs with no replacement set are left out, so those characters stay as they are
            // even inside quotes.
            KeyValuePair<string, string>[] signs = SignPairs().Where(p => TextExtensions.isNotNull(p.Value)).ToArray();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '"')
                {
                    // The quotes only enclose a value (a doubled one inside stands for itself).
                    if (quoted && i + 1 < str.Length && str[i + 1] == '"') { sb.Append('"'); i++; }
                    else quoted = !quoted;
                    continue;
                }
                // Outside quotes no lookup is made, and the default pair has a null Key, which
                // sends the character straight to the output. Inside quotes, each key is compared
                // in place at position i.
                KeyValuePair<string, string> sign = quoted ? signs.FirstOrDefault(p => string.CompareOrdinal(str, i, p.Key, 0, p.Key.Length) == 0) : default(KeyValuePair<string, string>);
                if (sign.Key == null) { sb.Append(str[i]); continue; }
                sb.Append(sign.Value);
                // Skipping Key.Length - 1 more characters consumes a CRLF pair in one step. For
                // example, with ChangeComma set to a full-width comma, 1,"a,b",2 becomes 1,a、b,2.
                i += sign.Key.Length - 1;
            }
            return sb.ToString();
        }

        /// <summary>
        /// ExchangeSigns の逆。置き換え文字を元の記号に戻す
        /// </summary>
        public string ReExchangeSigns(string str)
        {
            if (str == null) return str;
            foreach (var p in SignPairs())
            {
                // Unset replacements are skipped, because String.Replace throws on an empty search
                // text.
                if (TextExtensions.isNotNull(p.Value)) str = str.Replace(p.Value, p.Key);
            }
            return str;
        }
        #endregion

        #region 括弧
        /// <summary>
        /// 括弧で囲む（空なら ""）
        /// </summary>
        public string Kakko(object obj)
        {
            string s = ConvS(obj);
            // The object is converted with ConvS, and empty text gives empty rather than "()".
            return TextExtensions.isNull(s) ? "" : "(" + s + ")";
        }

        /// <summary>
        /// 全体が括弧で囲まれていなければ囲む（空なら ""）
        /// </summary>
        public string KakkoChk(string str)
        {
            if (TextExtensions.isNull(str) || TextExtensions.isNull(str.Trim())) return "";
            string s = str.Trim();
            // The leading "(" must close exactly at the last character. "(a) and (b)" starts with
            // "(" but closes at 2, so it becomes "((a) and (b))". "(a and b)" is returned
            // unchanged and untrimmed.
            if (s.StartsWith("(") && EndOfKakkoPos(s, 0, true) == s.Length - 1) return str;
            return "(" + str + ")";
        }

        /// <summary>
        /// 全体を囲む括弧を外す
        /// </summary>
        public string DelKakko(string str)
        {
            if (TextExtensions.isNull(str)) return "";
            string s = str.Trim();
            // Loops to peel several layers, so "((x))" becomes "x", while "(a)+(b)" is kept. The
            // result is trimmed even when no bracket is removed.
            while (s.StartsWith("(") && EndOfKakkoPos(s, 0, true) == s.Length - 1)
            {
                s = s.Substring(1, s.Length - 2).Trim();
            }
            return s;
        }

        /// <summary>
        /// 大括弧で囲む（サーバー名の修飾用）
        /// </summary>
        public string DaiKakko(string str)
        {
            return "[" + str + "]";
        }

        /// <summary>
        /// EndP から前へ、対応の取れていない "(" の位置を返す。EndP が ")" ならそれに対応する "(" の位置。
        /// 無ければ -1。ExceptQuote ならシングルクォートの中は見ない
        /// </summary>
        public int StartOfKakkoPos(string str, int EndP, bool ExceptQuote)
        {
            if (TextExtensions.isNull(str) || EndP < 0) return -1;
            // An end past the string is clamped to the last character.
            if (EndP >= str.Length) EndP = str.Length - 1;
            bool fromClose = str[EndP] == ')';
            bool inQuote = false;
            int depth = 0;
            for (int i = EndP; i >= 0; i--)
            {
                char c = str[i];
                // The quote itself is skipped, and each quote flips the state, so an escaped ''
                // inside a literal flips twice and the scan stays in the literal.
                if (ExceptQuote && c == '\'') { inQuote = !inQuote; continue; }
                if (inQuote) continue;
                if (c == ')') depth++;
                else if (c == '(')
                {
                    if (depth == 0) return i;
                    depth--;
                    // Starting on ")" makes depth 1 at once, and the "(" that brings it back to 0
                    // is the match. Starting elsewhere, inner pairs cancel out, and the first "("
                    // met at depth 0 is the unclosed one. In "x in (a, b", starting at the end
                    // gives 5.
                    if (depth == 0 && fromClose) return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// StartP から後へ、対応の取れていない ")" の位置を返す。StartP が "(" ならそれに対応する ")" の位置。
        /// 無ければ -1。ExceptQuote ならシングルクォートの中は見ない
        /// </summary>
        public int EndOfKakkoPos(string str, int StartP, bool ExceptQuote)
        {
            // Unlike StartOfKakkoPos, a start past the end is not clamped and gives -1.
            if (TextExtensions.isNull(str) || StartP < 0 || StartP >= str.Length) return -1;
            bool fromOpen = str[StartP] == '(';
            bool inQuote = false;
            int depth = 0;
            for (int i = StartP; i < str.Length; i++)
            {
                char c = str[i];
                if (ExceptQuote && c == '\'') { inQuote = !inQuote; continue; }
                if (inQuote) continue;
                if (c == '(') depth++;
                else if (c == ')')
                {
                    if (depth == 0) return i;
                    depth--;
                    // For example, "(a(b)c)d" from 0 gives 6. "a(b)c) x" from 0 gives 5, the first
                    // ")" with no opener after the start.
                    if (depth == 0 && fromOpen) return i;
                }
            }
            return -1;
        }
        #endregion

        #region SQL文の文字列
        /// <summary>
        /// クォートの外の改行・タブ・連続空白を1つの空白にし、前後の空白を除く。
        /// DelHead が偽なら先頭の空白を、DelTail が偽なら末尾の空白を残す
        /// </summary>
        public string DelSQLSpc(string str, bool DelHead = true, bool DelTail = true)
        {
            if (str == null) return "";
            StringBuilder sb = new StringBuilder();
            bool inQuote = false;
            bool lastSpc = false;
            foreach (char c in str)
            {
                // Inside single-quoted literals, tabs, line breaks and runs of spaces are copied
                // exactly. For example, select  a and 'x  y' keeps both spaces in the literal but
                // only one after select.
                if (c == '\'') inQuote = !inQuote;
                char w = c;
                if (!inQuote && (c == '\t' || c == '\r' || c == '\n')) w = ' ';
                if (!inQuote && w == ' ')
                {
                    // The first blank of a run is written and the rest are skipped, and any other
                    // character resets the flag.
                    if (lastSpc) continue;
                    lastSpc = true;
                }
                else
                {
                    lastSpc = false;
                }
                sb.Append(w);
            }
            // Trimming runs after collapsing, so at most one leading or trailing blank survives
            // when DelHead or DelTail is false.
            string ret = DelHead ? sb.ToString().TrimStart() : sb.ToString();
            return DelTail ? ret.TrimEnd() : ret;
        }

        /// <summary>
        /// Pos にある Key の最後の文字の位置
        /// </summary>
        public int CalcStrEndPos(int Pos, string Key)
        {
            // For example, "and" found at 10 ends at 12.
            return Pos + Key.Length - 1;
        }

        /// <summary>
        /// Key で前後に分ける。Key の位置は SQLSearchPos で探す。
        /// OpDivideBeforeKey: 後ろに Key を含める、OpDivideAfterKey: 前に Key を含める、OpExceptKey: どちらにも含めない。
        /// Key が無ければ全体が Before（"tbl" を " " で分けると別名なしのテーブル名 tbl）、
        /// ただし "." を OpGetLastPos（後ろから探す）で探すときは全体が After（データベース名なしのテーブル名 tbl）
        /// </summary>
        public void DivideStrAtKeyStr(string Key, string Str, out string Before, out string After, TSQLSearchPosOptions[] Options, TDivideStrOpt DivideOpt)
        {
            // Before starts as the untrimmed whole string, and that is what callers get when the
            // key is absent.
            Before = Str ?? "";
            After = "";
            if (TextExtensions.isNull(Str)) return;
            int p = SQLSearchPos(Key, Str, 0, Options);
            // This runs before the not-found return, so a name without a dot comes back trimmed in
            // After with Before empty.
            if (p < 0 && Key == "." && Options != null && Array.IndexOf(Options, TSQLSearchPosOptions.OpGetLastPos) >= 0) { After = Before.Trim(); Before = ""; }
            if (p < 0) return;
            // For "a as b" with "as" at 2: OpExceptKey gives "a" and "b", OpDivideBeforeKey gives
            // "a" and "as b", and OpDivideAfterKey gives "a as" and "b".
            int cut = DivideOpt == TDivideStrOpt.OpDivideAfterKey ? p + Key.Length : p;
            Before = Str.Substring(0, cut).Trim();
            After = Str.Substring(DivideOpt == TDivideStrOpt.OpExceptKey ? p + Key.Length : cut).Trim();
        }

        /// <summary>
        /// "別名.項目" を別名と項目に分ける（別名が無ければ ""）
        /// </summary>
        public void DivideFieldTableBatuName(string TblFieldName, out string TableBetuName, out string FieldName)
        {
            string b, a;
            // Splitting at the last dot turns "db.t.col" into the alias "db.t" and the field
            // "col". A name with no dot already arrives with Before empty and After set.
            DivideStrAtKeyStr(".", TblFieldName, out b, out a,
                new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko, TSQLSearchPosOptions.OpGetLastPos }, TDivideStrOpt.OpExceptKey);
            // Reached when nothing follows the dot or the input is empty. For "t.", the whole
            // trimmed text becomes the field name.
            if (TextExtensions.isNull(a))
            {
                TableBetuName = "";
                FieldName = (TblFieldName ?? "").Trim();
            }
            else
            {
                TableBetuName = b;
                FieldName = a;
            }
        }

        /// <summary>
        /// "別名.項目 as 見出し" を分ける。TgtFieldName は見出しがあれば見出し、無ければ項目
        /// </summary>
        public void DivideFieldStr(string FieldStr, out string TblFieldName, out string FieldName, out string BetuFieldName, out string TgtFieldName, out string TableBetuName)
        {
            string b, a;
            // Uses the word and outside-brackets search options. "t.amt as total" gives
            // TblFieldName "t.amt", BetuFieldName "total", TableBetuName "t", FieldName "amt" and
            // TgtFieldName "total".
            DivideStrAtKeyStr("as", FieldStr, out b, out a,
                new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }, TDivideStrOpt.OpExceptKey);
            TblFieldName = b;
            BetuFieldName = a;
            DivideFieldTableBatuName(TblFieldName, out TableBetuName, out FieldName);
            TgtFieldName = TextExtensions.isNotNull(BetuFieldName) ? BetuFieldName : FieldName;
        }

        /// <summary>
        /// 括弧の外の Kugiri で切ったリスト（各要素は前後の空白を除き、空は入れない）
        /// </summary>
        public List<string> GetListSQLCutAtKugiri(string Str, string Kugiri)
        {
            List<string> list = new List<string>();
            string s = Str;
            while (TextExtensions.isNotNull(s))
            {
                // Each pass cuts one element off s. Elements that trim to empty are dropped, so
                // doubled separators leave no empty entries.
                string e = SQLCutAtKugiri(ref s, Kugiri).Trim();
                if (TextExtensions.isNotNull(e)) list.Add(e);
            }
            return list;
        }

        /// <summary>
        /// Kugiri で区切った要素を Ary の先頭から入れ、入れた数を返す。呼び出し側が用意した配列の大きさは変えない
        /// （余りは null、入りきらない要素は捨てる）。Ary が null のときは要素数の配列を作る
        /// </summary>
        public int SetElementOfArrayCutAtKugiri(string Str, string Kugiri, ref string[] Ary)
        {
            List<string> list = GetListSQLCutAtKugiri(Str, Kugiri);
            if (Ary == null)
            {
                Ary = list.ToArray();
                return Ary.Length;
            }
            // For a, b and c: an array of 2 gets a and b and returns 2, and an array of 4 gets a,
            // b, c and null and returns 3.
            int n = Math.Min(list.Count, Ary.Length);
            for (int i = 0; i < Ary.Length; i++)
            {
                Ary[i] = i < n ? list[i] : null;
            }
            return n;
        }

        /// <summary>
        /// StartInd から EndInd（負なら最後）までを Kugiri でつなぐ
        /// </summary>
        public string ListToKugiriStr(List<string> List, string Kugiri, int StartInd, int EndInd)
        {
            if (List == null) return "";
            // A negative or too large EndInd means the last element. Because BetweenAddStr skips
            // empties, a, "" and c join as "a,c".
            if (EndInd < 0 || EndInd >= List.Count) EndInd = List.Count - 1;
            string s = "";
            for (int i = Math.Max(0, StartInd); i <= EndInd; i++)
            {
                s = BetweenAddStr(Kugiri, s, List[i]);
            }
            return s;
        }

        public string ArrayStrToStr(string[] Ary, string Kugiri, int StartInd = 0, int EndInd = -1)
        {
            // A null array becomes a null list, which gives empty.
            return ListToKugiriStr(Ary == null ? null : Ary.ToList(), Kugiri, StartInd, EndInd);
        }

        public void CopyArray(ref string[] Dest, string[] Src)
        {
            // Clone gives a new array, so later element changes in Dest leave Src as it was. Null
            // stays null.
            Dest = Src == null ? null : (string[])Src.Clone();
        }

        /// <summary>
        /// 各要素の前に AddStr を付ける
        /// </summary>
        public void AddStrOnArray(ref string[] Ary, string AddStr)
        {
            // Ary must not be null. Empty elements stay empty because AddStrBefore only prefixes
            // text that is present.
            for (int i = 0; i < Ary.Length; i++)
            {
                Ary[i] = AddStrBefore(AddStr, Ary[i]);
            }
        }

        /// <summary>
        /// 各要素に ReplaseSearchStr をかける
        /// </summary>
        public void ReplaseStrArray(ref string[] Ary, string SearchStr, string ReplaseStr, bool ReplaseAll, TSQLSearchPosOptions[] Options)
        {
            for (int i = 0; i < Ary.Length; i++)
            {
                // Each element is passed by ref, so the replacement is written back into the array
                // slot.
                ReplaseSearchStr(ref Ary[i], SearchStr, ReplaseStr, ReplaseAll, Options);
            }
        }

        /// <summary>
        /// 空でない要素の最初と最後の添字。全て空なら 0 と -1
        /// </summary>
        public void GetStrArrayStartMaxInd(string[] Ary, out int StartInd, out int MaxInd)
        {
            // The defaults 0 and -1 make a loop from StartInd to MaxInd run zero times for null or
            // all-empty arrays. For example, "", a, "", b, "" gives 1 and 3.
            StartInd = 0;
            MaxInd = -1;
            if (Ary == null) return;
            for (int i = 0; i < Ary.Length; i++)
            {
                if (TextExtensions.isNotNull(Ary[i])) { StartInd = i; break; }
            }
            for (int i = Ary.Length - 1; i >= 0; i--)
            {
                if (TextExtensions.isNotNull(Ary[i])) { MaxInd = i; break; }
            }
        }

        /// <summary>
        /// 添字が全て同じなら真で、その値を Ind に入れる
        /// </summary>
        public bool CheckIndMaxMin(int[] Inds, ref int Ind, bool IsMin)
        {
            // Null or empty returns false with Ind untouched. On a mismatch, Ind already holds the
            // first element.
            if (Inds == null || Inds.Length == 0) return false;
            Ind = Inds[0];
            foreach (int i in Inds)
            {
                if (i != Ind) return false;
            }
            return true;
        }

        /// <summary>
        /// Str が Key と同じか。IgnoreCase で大文字小文字を、DoTrim で前後の空白を無視
        /// </summary>
        public bool IsSameAsSearchStr(string Str, string Key, bool IgnoreCase, bool DoTrim)
        {
            string s = Str ?? "", k = Key ?? "";
            if (DoTrim) { s = s.Trim(); k = k.Trim(); }
            // Null is compared as empty, and string.Compare uses the current culture when ignoring
            // case.
            return string.Compare(s, k, IgnoreCase) == 0;
        }

        /// <summary>
        /// Str が Keys のどれかを（HeadOnly なら先頭に）語として含むか。見つけた語を RetKey に入れる
        /// </summary>
        public bool IsSameAsSearchArray(string Str, IEnumerable<string> Keys, bool DefCase, bool WordSearch, bool HeadOnly, ref string RetKey)
        {
            if (TextExtensions.isNull(Str) || Keys == null) return false;
            string s = Str.Trim();
            List<TSQLSearchPosOptions> opts = new List<TSQLSearchPosOptions>();
            if (DefCase) opts.Add(TSQLSearchPosOptions.OpDefCaseSearch);
            if (WordSearch) opts.Add(TSQLSearchPosOptions.OpWordSearch);
            foreach (string key in Keys)
            {
                int p = SQLSearchPos(key, s, 0, opts.ToArray());
                // HeadOnly accepts only a hit at position 0 of the trimmed string. The first
                // matching key in enumeration order is written to RetKey, which is left as is when
                // nothing matches.
                if (HeadOnly ? p == 0 : p >= 0)
                {
                    RetKey = key;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 書式・丸め
        /// <summary>
        /// 小数点以下 Period 桁の書式（3桁区切り付き）
        /// </summary>
        public string MakeFormat(int Period)
        {
            // For example, 2 gives "#,##0.00", and 0 or less gives "#,##0".
            return "#,##0" + (Period > 0 ? "." + new string('0', Period) : "");
        }

        /// <summary>
        /// 小数点以下 Period 桁の書式（3桁区切り無し）
        /// </summary>
        public string MakeNonConmaFormat(int Period)
        {
            // For example, 2 gives "0.00".
            return "0" + (Period > 0 ? "." + new string('0', Period) : "");
        }

        /// <summary>
        /// Period 桁で四捨五入して書式を付けた文字列
        /// </summary>
        public string FloatToStrP(decimal v, int Period)
        {
            // The value is rounded half away from zero by OrgF45 before formatting, so 1234.565
            // with 2 shows 1,234.57.
            return FormatDcm(MakeFormat(Period), OrgF45(v, Period, 0));
        }

        /// <summary>
        /// Period 桁の丸めの誤差（最後の桁の半分）。2桁なら "0.005"
        /// </summary>
        public string F45GosaStr(int Period)
        {
            // Pow10(-2) is 0.01, and half of that is 0.005.
            return ConvS(0.5m * Pow10(-Period), false);
        }

        private static decimal Pow10(int n)
        {
            decimal r = 1m;
            // Repeated multiplication in decimal keeps powers of ten exact. A negative n gives the
            // reciprocal, so -3 gives 0.001.
            for (int i = 0; i < Math.Abs(n); i++) r *= 10m;
            return n < 0 ? 1m / r : r;
        }

        /// <summary>
        /// 小数点以下 Period 桁に丸める。Mode: -1 切り捨て（0に向けて）、1 切り上げ、それ以外 四捨五入
        /// </summary>
        public decimal OrgF45(decimal v, int Period, int Mode)
        {
            decimal f = Pow10(Period);
            // The value is scaled, rounded to a whole number and scaled back. 2.345 with Period 2
            // becomes 234.5 and rounds to 235, giving 2.35, while truncation gives 2.34. Ceiling
            // moves up, so -2.341 gives -2.34. Midpoints round away from zero, so -0.5 with Period
            // 0 gives -1. A negative Period rounds to tens: 1234 with -1 gives 1230.
            decimal w = v * f;
            if (Mode == -1) w = Math.Truncate(w);
            else if (Mode == 1) w = Math.Ceiling(w);
            else w = Math.Round(w, 0, MidpointRounding.AwayFromZero);
            return w / f;
        }

        public decimal f45(decimal v, int Period, int Mode = 0)
        {
            return OrgF45(v, Period, Mode);
        }

        /// <summary>
        /// 金額の丸め（表示金額の桁数、金額の端数処理）
        /// </summary>
        public decimal Gf45(decimal g)
        {
            // The mode comes from Settings.G45, so the configuration decides whether amounts are
            // truncated, raised or rounded.
            return f45(g, Settings.PeriodHyoujiGaku, Settings.G45);
        }

        /// <summary>
        /// 消費税の丸め（表示金額の桁数、消費税の端数処理）
        /// </summary>
        public decimal Taxf45(decimal g)
        {
            // Uses the same digit count as amounts but a separate mode from Settings.Tax45.
            return f45(g, Settings.PeriodHyoujiGaku, Settings.Tax45);
        }

        /// <summary>
        /// 時間の丸め（時間の桁数で四捨五入）
        /// </summary>
        public decimal Tf45(decimal t)
        {
            return f45(t, Settings.PeriodTime, 0);
        }

        /// <summary>
        /// 在庫数量の丸め（数量の桁数で四捨五入）
        /// </summary>
        public decimal Zf45(decimal v)
        {
            return f45(v, Settings.PeriodVol, 0);
        }

        /// <summary>
        /// 指定桁数での金額の丸め（金額の端数処理）
        /// </summary>
        public decimal CF45(decimal g, int Period)
        {
            // Only the digit count differs from Gf45. The mode still comes from Settings.G45.
            return f45(g, Period, Settings.G45);
        }

        /// <summary>
        /// The customer and vendor variants pass the partner code along with AppStartup.CustTbl or
        /// AppStartup.SectTbl to the shared helpers.
        /// </summary>
        public decimal Gf45_Cust(decimal g, string Cust) { return _Gf45_New(g, Cust, AppStartup.CustTbl); }
        public decimal Gf45_Sect(decimal g, string Vendor) { return _Gf45_New(g, Vendor, AppStartup.SectTbl); }
        public decimal Taxf45_Cust(decimal g, string Cust) { return _Taxf45_New(g, Cust, AppStartup.CustTbl); }
        public decimal Taxf45_Sect(decimal g, string Vendor) { return _Taxf45_New(g, Vendor, AppStartup.SectTbl); }
        public decimal CF45_Cust(decimal g, int Period, string Cust) { return RoundGakuWithPeriod(g, Period, Cust, AppStartup.CustTbl); }
        public decimal CF45_Sect(decimal g, int Period, string Vendor) { return RoundGakuWithPeriod(g, Period, Vendor, AppStartup.SectTbl); }

        /// <summary>
        /// 不良率(%)を見込んだ数量。Furyou が誤差以下か100%以上なら変えない
        /// </summary>
        public decimal FuryouKomiVol(decimal Vol, decimal Furyou)
        {
            // Applies only when the rate is above Settings.Gosa and the kept share 1 - rate/100 is
            // also above it, which keeps the divisor away from zero. Vol 100 at 20% gives 100 /
            // 0.8 = 125 before RoundVolume.
            if ((1.0m - (Furyou / 100.0m)) > Settings.Gosa && Furyou > Settings.Gosa)
            {
                Vol /= (1.0m - (Furyou / 100.0m));
            }
            return RoundVolume(Vol);
        }

        /// <summary>
        /// 不良率(%)を除いた数量（FuryouKomiVol の逆）
        /// </summary>
        public decimal FuryouNasiVol(decimal Vol, decimal Furyou)
        {
            if ((1.0m - (Furyou / 100.0m)) > Settings.Gosa && Furyou > Settings.Gosa)
            {
                // Uses the same guard as FuryouKomiVol, so rates at or above 100% leave the volume
                // unchanged. Vol 125 at 20% gives 100.
                Vol *= (1.0m - (Furyou / 100.0m));
            }
            return RoundVolume(Vol);
        }
        #endregion
    }
}
