/*
 * Static extension helpers for the WinForms order-entry code: null-and-empty tests, comma-, tab-
 * and line-based splitting and joining of lists, clamped substring and case-insensitive search,
 * replace and trim helpers, array set operations, and many In/NotIn membership tests. Most methods
 * stand alone and keep no state. The search, replace and trim methods build on the shared Pos and
 * Substr helpers, and the split loops use isNull/isNotNull as their stop test. Splitting calls a
 * CutStr routine over and over on a ref string until it is empty, so those loops rely on that
 * routine shortening the string on each call. A few members read application-wide objects from
 * AppStartup and AppGlobals each time they run, such as the ledger database for table names and
 * the current input date.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNix
{
    public static partial class TextExtensions
    {
        /// <summary>各優位オブジェクトのFindForm()が全て使用できるようにする拡張メソッド。StripItemからの検索可</summary>
        public static Form FindForm(this object obj)
        {
            // A Form is returned as itself; it is tested first because a Form is also a Control.
            if (obj is Form) { return (Form)obj; }
            if (obj is Control) { return ((Control)obj).FindForm(); }
            // ToolStripItem is not a Control, so the form is reached through the strip that hosts
            // the item; when the item has no Owner, the search climbs to its parent menu item and
            // recurses.
            if (obj is ToolStripItem) {
                ToolStripItem tsi = (ToolStripItem)obj;
                if (tsi.Owner != null) { return tsi.Owner.FindForm(); }
                if (tsi.OwnerItem != null) { return FindForm(tsi.OwnerItem); }
            }
            // Null for anything else, including null, and for a strip item with neither Owner nor
            // OwnerItem.
            return null;
        }
        /// <summary>FireBrid用の桁荒れ防止のキー文字列置き換え。キー項目は、str.DropMPSW()などが適用されている事。キー項目でなければ、string.Format("'{0}'", ***)でよい訳だが</summary>
        public static string DropMPSW(this string str) {
            // Each of the four arithmetic signs becomes a marker word, e.g. "A-B/C" becomes
            // "A_HIKU_B_WARU_C". The markers hold none of the four signs, so the order of the
            // Replace calls does not change the result.
            return str.Replace("-", "_HIKU_").Replace("+", "_TASU_").Replace("/", "_WARU_").Replace("*", "_KAKERU_");
        }
        /// <summary>TabCheck⇒ConfigItem TableのTitleだけを監視</summary>
        public static bool ContainsTitle(this List<ConfigItem> lst, ConfigItem obj) {
            // Only Title is compared, so two different items with the same Title count as a match;
            // an empty list returns false.
            foreach (ConfigItem uft in lst) {
                if (uft.Title == obj.Title) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>Nullまたはヌル文字列(DBNullでもok。vbやDelphiには普通の文字列ではないがヌル文字列はあります)</summary>
        public static bool isNull(this object str)
        {
            // For a string, the empty string also counts as null; a whitespace-only string does
            // not.
            if (str is string)
            {
                return (str is DBNull || str == null || str.ToString() == "");
            }
            // A non-string object counts as null only when it is null or DBNull.Value, so 0 or
            // false are values.
            return (str is DBNull || str == null);
        }
        /// <summary>
        /// Exact negation of isNull for every input: strings need at least one character, other
        /// objects must be neither null nor DBNull.
        /// </summary>
        public static bool isNotNull(this object str)
        {
            if (str is string)
            {
                return (!(str is DBNull) && (str != null) && (str.ToString() != ""));
            }
            return (!(str is DBNull) && (str != null));
        }
        /// <summary>
        /// Besides null and empty, the two AppGlobals values cDefBumo and cProjBumo also count as
        /// empty here; isNotNullBumo below is the exact negation.
        /// </summary>
        public static bool isNullBumo(this string str)
        {
            return ((str == null) || ((str == "") || ((str == AppGlobals.cDefBumo) || ((str == AppGlobals.cProjBumo)))));
        }
        public static bool isNotNullBumo(this string str)
        {
            return ((str != null) && ((str != "") && ((str != AppGlobals.cDefBumo) && ((str != AppGlobals.cProjBumo)))));
        }
        public static bool isDefaultAllBumo(this string str, bool ToUpper = false)
        {
            // The configured value is read from AppStartup.Network on each call. With ToUpper only
            // that configured value is upper-cased; str is compared as given and case-sensitively,
            // so a match then needs str itself to be upper case.
            string str_ = AppStartup.Network.DefaultAllBumo;
            if (ToUpper)
            {
                str_ = str_.ToUpper();
            }
            // A null or empty str is never taken as the default value.
            return ((str != null) && ((str != "") && (str == str_)));
        }

        public static bool isNotDefaultAllBumo(this string str)
        {
            // Calls with ToUpper false, so a null or empty str gives true here.
            return !str.isDefaultAllBumo();
        }

        public static bool isNullNone(this string str)
        {
            // NONE is matched exactly, so "none" or "None" count as a value.
            return ((str == null) || ((str == "") || (str == "NONE")));
        }
        public static bool isNotNullNone(this string str)
        {
            return ((str != null) && ((str != "") && (str != "NONE")));
        }
        public static bool isJpn(this string str)
        {
            // True when the text has a katakana character or a CJK unified ideograph anywhere, or
            // a hiragana run with a word boundary on both sides (see the regex fields at the end
            // of the class).
            return (((hiraganaRegex.IsMatch(str) || katakanaRegex.IsMatch(str)) || kanjiRegex.IsMatch(str)));
        }
        public static bool isJpnAri(this string str)
        {
            // Only strings made wholly of the asciiOnlyRegex set fail this test, so any other
            // character makes it true; an empty string does not satisfy the + in that pattern and
            // therefore also gives true.
            return (!(asciiOnlyRegex.IsMatch(str)));
        }
        public static bool isJpnAri_New(this string str, out bool TpicsOnly)
        {
            // Ret is never changed, so falling through every test returns false.
            bool Ret = false;
            // TpicsOnly is set before any early return, so it is false whenever one of the script
            // tests matches first.
            TpicsOnly = false;
            // Checks run in order: katakana, hiragana, CJK ideographs, a pattern supplied by
            // MessageTranslator, and last the TPICS text; the first hit returns.
            if (Regex.IsMatch(str, @"[\p{IsKatakana}]"))
            {
                return true;
            }
            if (Regex.IsMatch(str, @"[\p{IsHiragana}]"))
            {
                return true;
            }
            // Besides the unified, compatibility and extension A blocks, ideographs outside the
            // Basic Multilingual Plane are stored as a high and low surrogate pair in a .NET
            // string, which the block names cannot reach, so those pairs are matched by explicit
            // ranges.
            if (Regex.IsMatch(str, @"[\p{IsCJKUnifiedIdeographs}\p{IsCJKCompatibilityIdeographs}\p{IsCJKUnifiedIdeographsExtensionA}]|[\uD840-\uD869][\uDC00-\uDFFF]|\uD869[\uDC00-\uDEDF]"))
            {
                return true;
            }
            // The pattern text comes from MessageTranslator.TransMsg(35556) at run time, so what
            // this test matches depends on that message table.
            if (Regex.IsMatch(str, MessageTranslator.TransMsg(35556)))
            {
                return true;
            }
            // Reached only when no script test matched, so TpicsOnly marks text whose only hit is
            // the TPICS word.
            if (str.isTpicsAri())
            {
                TpicsOnly = true;
                return true;
            }
            return Ret;
        }
        public static bool isTpicsAri(this string str)
        {
            // Case-insensitive substring test; the parentheses only form a group, so "tpics"
            // inside a longer word also matches.
            return Regex.IsMatch(str, @"(TPICS)", RegexOptions.IgnoreCase);
        }
        /// <summary>カンマ切取り連結。</summary>
        public static void CommaText(this ArrayList al, string str)
        {
            // Each CutStr_static call returns one item from the front of str and shortens str
            // through the ref parameter; the loop ends once str is empty. Items are appended to
            // al, which is not cleared first.
            while (str.isNotNull()) {
                al.Add( StringUtility.CutStr_static(ref str) );
            }
        }
        /// <summary>カンマ切取り連結。</summary>
        public static string CommaText(this ArrayList al)
        {
            // Each item is written with a leading comma and the first comma is stripped at the
            // end, e.g. [a, b] builds ",a,b" and returns "a,b"; an empty list gives "". Items are
            // not quoted or escaped.
            string clmns = "";
            foreach (Object obj in al) {
                clmns += ("," + obj.ToString());
            }
            if (0 < clmns.Length) {
                clmns = clmns.Remove(0, ",".Length);
            }
            return clmns;
        }
        /// <summary>カンマ切取り連結。</summary>
        public static string CommaText(this List<string> lst)
        {
            // Same join as the ArrayList overload: ["x"] gives "x", an empty list gives "".
            string clmns = "";
            foreach (Object obj in lst) {
                clmns += ("," + obj.ToString());
            }
            if (0 < clmns.Length) {
                clmns = clmns.Remove(0, ",".Length);
            }
            return clmns;
        }
        /// <summary>Ref Output＝lst</summary>
        public static List<string> CommaTextToList(this string CommaText)
        {
            // Only the parameter copy is passed by ref to CutStr, so the caller's string stays
            // unchanged.
            List<string> lst = new List<string>();
            while (CommaText.isNotNull()) {
                // util is AppStartup.Ui, read anew on this call; the loop stops only once CutStr
                // has consumed the whole string.
                string s = util.CutStr(ref CommaText);
                lst.Add(s);
            }
            return lst;
        }
        public static List<string> TabuTextToList(this string TabuText)
        {
            List<string> lst = new List<string>();
            while (TabuText.isNotNull()) {
                // Same loop as CommaTextToList but cutting at tabs, so one tab-separated line
                // becomes one list entry per field.
                string s = util.CutStr("\t", ref TabuText, false);
                lst.Add(s);
            }
            return lst;
        }
        /// <summary>カンマ切取り連結。</summary>
        public static string CommaText(this Object[] aoj)
        {
            // Same comma join for arrays; elements must be non-null, since ToString is called on
            // each.
            string clmns = "";
            foreach (Object obj in aoj) {
                clmns += ("," + obj.ToString());
            }
            if (0 < clmns.Length) {
                clmns = clmns.Remove(0, ",".Length);
            }
            return clmns;
        }
        /// <summary>カンマ切取り連結。</summary>
        public static string CommaText(this ComboBox CBox)
        {
            string clmns = "";
            // String items are emitted as they are. Any other item is cast to DataRowView, so a
            // data-bound combo must expose rows with at least two columns; those are written as
            // "col0:col1", e.g. a row (10, Apple) gives "10:Apple".
            foreach (Object obj in CBox.Items) {
                if (obj is string) {
                    clmns += ("," + obj.ToString());
                }
                else {
                    string dummy = (((DataRowView)obj).Row[0].ToString() + ":" + ((DataRowView)obj).Row[1].ToString());
                    clmns += ("," + dummy);
                }
            }
            if (0 < clmns.Length) {
                clmns = clmns.Remove(0, ",".Length);
            }
            return clmns;
        }
        /// <summary>List.Add( CutStr() ) を正常に動作させる。 AL.MakeListFrom( str )でも、「CommaText( )」のように動作させられる</summary>
        public static void MakeListFrom(this ArrayList al, string str)
        {
            // The delimiter is chosen in this order: CRLF by default, bare LF when there is no
            // CRLF, otherwise a comma. A comma is considered only when the text has no
            // line breaks at all.
            string Delimi = "\r\n";
            if ((!str.Contains(Delimi) && str.Contains("\n")))
            {
                Delimi = "\n";
            }
            else if (!str.Contains(Delimi) && str.Contains(","))
            {
                Delimi = ",";
            }
            // Items are added to al after any it already held.
            while (str.isNotNull()) {
                al.Add(StringUtility.CutStr_static(Delimi, ref str, false));
            }
        }

        public static void MakeListFromtabu(this List<string> lst, string str, bool DropQ = false)
        {
            // Delimiter choice mirrors MakeListFrom with tab in place of comma: CRLF, else bare
            // LF, else tab only when the text has no line break. So a single tab-separated line
            // splits into fields, while text with lines splits into whole lines.
            string Delimi = "\r\n";
            if ((!str.Contains(Delimi) && str.Contains("\n")))
            {
                Delimi = "\n";
            }
            else if (!str.Contains(Delimi) && str.Contains("\t"))
            {
                Delimi = "\t";
            }
            while (str.isNotNull()) {
                string dummy = StringUtility.CutStr_static(Delimi, ref str, false);
                // With DropQ one leading and one trailing double quote are removed from each item,
                // e.g. "\"abc\"" becomes "abc"; a lone quote becomes an empty item.
                if (DropQ)
                {
                    if (dummy.StartsWith("\""))
                    {
                        dummy = dummy.RemoveStart();
                    }
                    if (dummy.EndsWith("\""))
                    {
                        dummy = dummy.RemoveLast();
                    }
                }
                lst.Add(dummy);
            }
        }
        /// <summary>List.Add( CutStr() ) を正常に動作させる。 AL.MakeListFrom( str )でも、「CommaText( )」のように動作させられる</summary>
        public static void MakeListFrom(this List<string> lst, string str, bool DropQ = false)
        {
            // Same delimiter rule as the ArrayList overload; text with both CRLF and commas splits
            // on CRLF only, so the commas stay inside the items.
            string Delimi = "\r\n";
            if ((!str.Contains(Delimi) && str.Contains("\n")))
            {
                Delimi = "\n";
            }
            else if (!str.Contains(Delimi) && str.Contains(","))
            {
                Delimi = ",";
            }
            while (str.isNotNull()) {
                string dummy = StringUtility.CutStr_static(Delimi, ref str, false);
                // Each end is checked on its own, so "\"abc" loses only its leading quote.
                if (DropQ)
                {
                    if (dummy.StartsWith("\""))
                    {
                        dummy = dummy.RemoveStart();
                    }
                    if (dummy.EndsWith("\""))
                    {
                        dummy = dummy.RemoveLast();
                    }
                }
                lst.Add(dummy);
            }
        }
        /// <summary>改行連結。リストの1つ目=先頭から改行⇒文字列化 ※好みの問題だが、これと次のをText( )orTextRN( )と名付けるのが一貫してる。が、従来から改行連結はText( )だった。</summary>
        public static string Text(this ArrayList al)
        {
            // Lines are joined with CRLF: [a, b] gives "a\r\nb", with no trailing break; an empty
            // list gives "".
            string clmns = "";
            foreach (Object obj in al) {
                clmns += ("\r\n" + obj.ToString());
            }
            if (0 < clmns.Length) {
                clmns = clmns.Remove(0, "\r\n".Length);
            }
            return clmns;
        }
        /// <summary>改行連結。リストの1つ目=先頭から改行⇒文字列化 ※好みの問題だが、これと次のをText( )orTextRN( )と名付けるのが一貫してる。が、従来から改行連結はText( )だった。</summary>
        public static string Text(this List<string> lst)
        {
            // A single item comes back without any line break.
            string clmns = "";
            foreach (Object obj in lst) {
                clmns += ("\r\n" + obj.ToString());
            }
            if (0 < clmns.Length) {
                clmns = clmns.Remove(0, "\r\n".Length);
            }
            return clmns;
        }

        /// <summary>改行連結。</summary>
        public static string Text(this object[] aoj)
        {
            // Array version of the CRLF join; elements must be non-null.
            string clmns = "";
            foreach (Object obj in aoj) {
                clmns += ("\r\n" + obj.ToString());
            }
            if (0 < clmns.Length) {
                clmns = clmns.Remove(0, "\r\n".Length);
            }
            return clmns;
        }
        /// <summary>Uses: StringUtility.CutStr_static(Delim, ref str, false)</summary>
        public static void TextDelim(this ArrayList al, string Delim, string str)
        {
            while (str.isNotNull()) al.Add(StringUtility.CutStr_static(Delim, ref str, false));
        }
        /// <summary>Uses: StringUtility.CutStr_static(Delim, ref str, false)</summary>
        public static void TextDelim(this List<string> lst, string Delim, string str)
        {
            while (str.isNotNull()) lst.Add(StringUtility.CutStr_static(Delim, ref str, false));
        }
        /// <summary>指定文字列連結。</summary>
        public static string TextDelim(this ArrayList al, string Delim)
        {
            // General join: ["a", "b"] with "; " gives "a; b". Only Delim.Length characters are
            // stripped from the front, so an empty Delim leaves the text as built.
            string clmns = "";
            foreach (Object obj in al) clmns += (Delim + obj.ToString());
            if (0 < clmns.Length) clmns = clmns.Remove(0, Delim.Length);

            return clmns;
        }
        /// <summary>指定文字列連結。</summary>
        public static string TextDelim(this List<string> lst, string Delim)
        {
            // List version of the same join; an empty list gives "".
            string clmns = "";
            foreach (Object obj in lst) clmns += (Delim + obj.ToString());
            if (0 < clmns.Length) clmns = clmns.Remove(0, Delim.Length);

            return clmns;
        }
        /// <summary>指定文字列連結。</summary>
        public static string TextDelim(this Object[] aoj, string Delim)
        {
            string clmns = "";
            foreach (Object obj in aoj) clmns += (Delim + obj.ToString());
            if (0 < clmns.Length) clmns = clmns.Remove(0, Delim.Length);
            return clmns;
        }
        /// <summary>リストの先頭に文字列付加、リストの末尾に文字列付加</summary>
        public static void AddStr(this ArrayList al, string AddBeforeStr, string AddAfterStr)
        {
            // Each slot is overwritten with the wrapped text, e.g. "x" with "(" and ")" becomes
            // "(x)"; elements become strings even if they were not.
            for (int k = 0; k < al.Count; k++) {
                al[k] = (AddBeforeStr + al[k].ToString() + AddAfterStr);
            }//Arraylistは改めて代入しないと元のリストが書き換わらないので,
        }
        /// <summary>指定文字列で始まっているなら指定文字列を切り取って返す。</summary>
        public static string RemoveStart(this string str, string trgt)
        {
            // Null or empty input gives "", never null.
            if (str.isNull()) return "";
            // Only one copy of trgt is removed: "aab".RemoveStart("a") gives "ab".
            if (str.StartsWith(trgt)) return str.Remove(0, trgt.Length);
            else return str;
        }
        /// <summary>指定文字列で終わっているなら指定文字列を切り取って返す。</summary>
        public static string RemoveLast(this string str, string trgt)
        {
            if (str.isNull()) return "";
            // Cuts through Substr, so "file.txt".RemoveLast(".txt") gives "file"; a string without
            // that ending is returned unchanged.
            if (str.EndsWith(trgt)) return str.Substr(0, str.Length - trgt.Length);
            else return str;
        }
        /// <summary>指定文字列部を切り取る</summary>
        public static string RemoveLast(this string str, int l=1)
        {
            if (str.isNull()) return "";
            // Removes the last l characters, e.g. "abc".RemoveLast() gives "ab"; l must not exceed
            // the length, or String.Remove throws.
            return str.Remove(str.Length - l, l);
        }
        /// <summary>指定文字列部を切り取る</summary>
        public static string RemoveStart(this string str, int l=1)
        {
            if (str.isNull()) return "";
            // Removes the first l characters; l must not exceed the length, or String.Remove
            // throws.
            return str.Remove(0, l);
        }
        /// <summary>vb(6?).maybe.Mid( )ルーチン(1ベースではなく)</summary>
        public static string Substr(this string str, int startIndex, int len)
        {
            // Out-of-range arguments never throw: null or empty text, a non-positive len, a
            // negative start or a start at or past the end all give "".
            if (str.isNull()) return "";
            
            if (len <= 0 || startIndex < 0) return "";
            int cutLen = len;  //引数の文字列から切り取る長さ
            if (str.Length <= startIndex) return "";
            //substringの第２引数＋第１引数＞＝文字列⇒substringiが失敗するので(例外エラーを避けるため)
            if (str.Length < len + startIndex) { //substringの引数を文字数に合わせる。文字列の残りが第２引数に足りないときは、バランスを取る
                // Example: "abcde".Substr(3, 10) has only 2 characters left, so cutLen becomes 2
                // and the result is "de".
                cutLen = str.Length - startIndex; //引数の文字列から切り取る長さ
            }
            return str.Substring(startIndex, cutLen);
        }
        /// <summary>'指定文字列開始位置から最後迄</summary>
        public static string Substr(this string str, int startIndex)
        {
            // len is computed from startIndex, so a start at or past the end gives a non-positive
            // len, and a negative start stays negative; both make the three-argument Substr return
            // "".
            return str.Substr(startIndex, str.Length - startIndex);
        }
        /// <summary>文字列の指定Target文字列の位置から先頭迄の長さを切り出して返す。 str => '文字列 target => '文 '戻り=> 文</summary>
        public static string Substr(this string str, string target, int startIndex = 0)
        {
            if (str.isNull()) return "";
            // The result runs from startIndex through the end of the first target, e.g.
            // "abc:def".Substr(":") gives "abc:"; when target is absent the whole text is
            // returned.
            int len = str.IndexOf(target);
            if (len < 0) return str;
            return str.Substring(startIndex, len + target.Length);
        }
        public static string SubstringPos(this string str, int startIndex, int endIndex)
        {
            // endIndex is inclusive, e.g. "abcdef".SubstringPos(1, 3) gives "bcd".
            if (str == "") {
                return "";
            }
            if (startIndex < 0) { startIndex = 0; }//存在しないIndexならば補正
            if (endIndex < 0) { endIndex = 0; }//
            if (str.Length - 1 < startIndex) {
                return "";
            }
            // An end past the text is pulled back to the last character, so "abc".SubstringPos(1,
            // 9) gives "bc".
            if (str.Length - 1 < endIndex) {
                endIndex = str.Length - 1;
            }

            int len = endIndex - startIndex;
            // An end before the start gives an empty result; otherwise len++ turns the inclusive
            // end into a character count.
            if (len < 0) {
                len = 0;
            }
            else {
                len++;
            }
            return str.Substring(startIndex, len);
        }

        /// <summary>後ろに文字列をつなげたものを返す。</summary> 
        public static string AddStr(this string str, string add=null)
        {
            string dst = str;
            // Appends only to a non-empty str and only a non-null add, so "".AddStr("x") stays ""
            // and a null str stays null.
            if ((dst != null && dst != "") && (add != null)) { dst += add; }
            return dst;
        }
        /// <summary>指定文字以降の文字列を戻す。 ※1文字目から含む</summary>
        public static string After(this string str, string serchStr = null, bool IgnoreCase = true)
        {
            string ret = "";
            string s = str;
            // The position is found in a lower-cased copy but the text is cut from the original,
            // so casing is kept: "Name=Value".After("name=") finds p = 0 and returns "Value". Not
            // found gives "".
            if (IgnoreCase) { s = s.ToLower(); serchStr = serchStr.ToLower(); }
            int p = Pos(s, serchStr);
            if (0 <= p)
            {
                ret = Substr(str, p + serchStr.Length);
            }
            return ret;
        }
        /// <summary>指定文字以前を戻す。最終文字除く</summary>
        public static string Before(this string str, string serchStr=null, bool IgnoreCase = true)
        {
            string ret = "";
            string s = str;
            if (IgnoreCase) { s = s.ToLower(); serchStr = serchStr.ToLower(); }
            // Everything before the first match, with the same case rule as After:
            // "abc:def".Before(":") finds p = 3 and returns SubstringPos(0, 2), which is "abc".
            int p = Pos(s, serchStr);
            if (0 <= p)
            {
                ret = str.SubstringPos(0, p - 1);
            }
            return ret;
        }
        /// <summary>前述の iipos_ＭＴＳ thisに Between という文字を入れて =>　iipos_ｂｅｔｗｅｅｎＭＴＳ</summary>
        public static string BetweenStr(this string str, string between=null, string next=null)
        {
            // Forwards with an empty first, so the result is str, followed by between and next
            // when next is non-empty.
            return BetweenStr(str, "", between, next);
        }
        /// <summary>前をQ付け! 前述の iipos_ＭＴＳ first に "'" Q を入れて between に 'Between' を next は iipos_ＭＴＳ　=>　 _'iipos_between_ＭＴＳ'</summary>
        public static string BetweenStr(this string str, string first=null, string between=null, string next=null)
        {
            string dst = str;
            dst += first;//メソッドをつなげて使ってもいいように,dstを使う。
            // An empty start drops between, so "".BetweenStr("", "_", "B") gives "B" while
            // "A".BetweenStr("", "_", "B") gives "A_B".
            if(dst == null||dst == "")
            {
                between = "" ;//先頭に文字がないときは、間に文字を入れると先頭に間空いてしまう
            }
            // With a null or empty next nothing is appended, not even between.
            if (next != null && next != "")
            {
                dst += (between + next);                
            }
            return dst;
        }
        /// <summary>指定文字列を先頭から取除く。</summary>
        public static string DelHeadStr(this string str, string delstr, bool IgnorCase = true)
        {
            string dst = str;
            // Comparison uses lower-cased copies when IgnorCase is set, but the cut is made on
            // dst, which keeps the original case: "SELECT x".DelHeadStr("select ") gives "x".
            if (delstr.Length <= str.Length)//delstrのが長かったらバグる。だから最初にチェック
            {
                if (IgnorCase)
                {
                    delstr = delstr.ToLower();
                    str = str.ToLower();
                }
                if (Substr(str, 0, delstr.Length) == delstr)
                {
                    dst = dst.Substr(delstr.Length);
                }
            }
            return dst;
        }
        ///<summary>指定文字列を最後から取除く。</summary>
        public static string DelLastStr(this string str, string delstr, bool IgnorCase = true)
        {
            string dst = str;
            // Mirror of DelHeadStr for the end: "Data.CSV".DelLastStr(".csv") gives "Data"; a
            // delstr longer than str leaves str unchanged.
            if (delstr.Length <= str.Length)//delstrのが長かったらバグる。だから最初にチェック
            {
                if (IgnorCase)
                {
                    delstr = delstr.ToLower();
                    str = str.ToLower();
                }
                if (Substr(str, str.Length - delstr.Length, delstr.Length) == delstr)
                {
                    dst = dst.Substr(0, str.Length - delstr.Length);
                }
            }
            return dst;
        }
        /// <summary>指定文字列で始まっているか？</summary>
        public static bool EQHeadStr(this string str, string chkstr)
        {
            bool ret = false;
            // Case-sensitive, unlike DelHeadStr; a check string longer than str gives false, and
            // an empty one gives true.
            if (chkstr.Length <= str.Length) //存在しない位置にSubstrすると落ちるので
            {
                return Substr(str, 0, chkstr.Length) == chkstr;
            }
            return ret;
        }
        ///<summary>文字列の右から指定文字列がマッチしているか？</summary>
        public static bool EQLastStr(this string str, string chkstr)
        {
            bool ret = false;
            // Case-sensitive test of the ending; an empty chkstr makes Substr return "", so the
            // result is true.
            if (chkstr.Length <= str.Length)//存在しない位置にSubstrすると落ちるので
            {
                return Substr(str, str.Length - chkstr.Length, chkstr.Length) == chkstr;
            }
            return ret;
        }
        /// <summary>既存配列への追加</summary>
        public static int[] Concat(this int[] tary, params int[] ary)
        {
            // Union keeps first-seen order and drops duplicates, also those already inside tary:
            // [3, 1, 3].Concat(1, 2) gives [3, 1, 2].
            return ((IEnumerable<int>)tary).Union(ary).ToArray();
        }
        public static char[] Concat(this char[] tary, params char[] ary)
        {
            return ((IEnumerable<char>)tary).Union(ary).ToArray();
        }
        public static string[] Concat(this string[] tary, params string[] ary)
        {
            // Same Union behaviour for strings, using the default ordinal, case-sensitive string
            // equality.
            return ((IEnumerable<string>)tary).Union(ary).ToArray();
        }
        /// <summary>ary以外の値がtaryの対象となる</summary>
        public static string[] Remove(this string[] tary, params string[] ary)
        {
            // Keeps order and drops every occurrence of each listed value: ["a", "b",
            // "a"].Remove("a") gives ["b"].
            return tary.Where(s => !ary.Contains(s)).ToArray();
        }
        /// <summary>ary以外の値がtaryの対象となる</summary>
        public static int[] Remove(this int[] tary, params int[] ary)
        {
            return tary.Where(n => !ary.Contains(n)).ToArray();
        }
        public static AppGlobals.DoingType[] Remove(this AppGlobals.DoingType[] tary, params AppGlobals.DoingType[] ary)
        {
            return tary.Where(dt => !ary.Contains(dt)).ToArray();
        }
        /// <summary>配列の値のみ有、順番は無視。すべて同じなら1</summary>
        public static bool EQ(this int[] tAry, params int[] ary)
        {
            // Arrays of different length are never equal, and repeated values count: [1, 1, 2] and
            // [1, 2, 2] have equal length but differ after sorting.
            if (tAry.Length != ary.Length)
            {
                return false;
            }
            // Array.Sort works in place, so both the caller's array and the params array come back
            // sorted.
            Array.Sort(tAry);
            Array.Sort(ary);
            for (int i = 0; i <= tAry.Length - 1; i++)
            {
                if (tAry[i] != ary[i])
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>配列の値のみ有、順番は無視。すべて同じなら1</summary>
        public static bool EQ(this string[] tAry, params string[] ary)
        {
            if (tAry.Length != ary.Length)
            {
                return false;
            }
            // Both arrays are sorted in place with the culture-aware string order, then compared
            // position by position with ordinal equality.
            Array.Sort(tAry);
            Array.Sort(ary);
            for (int i = 0; i <= tAry.Length - 1; i++)
            {
                if (tAry[i] != ary[i])
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this TFieldType t, params TFieldType[] ary)
        {
            // Plain membership through Enumerable.Contains: an empty list gives false for In and
            // true for NotIn. Most overloads below use this same test.
            return ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this TFieldType t, params TFieldType[] ary)
        {
            return !ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this DialogButton t, params DialogButton[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this DialogButton t, params DialogButton[] ary)
        {
            return !ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this System.Windows.Forms.DialogResult t, params System.Windows.Forms.DialogResult[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this System.Windows.Forms.DialogResult t, params System.Windows.Forms.DialogResult[] ary)
        {
            return !ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this ConfigItem fc, params ConfigItem[] ary)
        {
            // Membership uses ConfigItem's Equals, not the Title match of ContainsTitle.
            return ary.Contains(fc);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this ConfigItem fc, params ConfigItem[] ary)
        {
            return !ary.Contains(fc);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this FuncItem fc, params FuncItem[] ary)
        {
            return (ary.Contains(fc));
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this FuncItem fc, params FuncItem[] ary)
        {
            return !ary.Contains(fc);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this List<FuncItem> fl, params FuncItem[] ary)
        {
            // True when any item of fl is among ary, so this tests overlap of two sets rather than
            // membership of one value; an empty fl gives false.
            foreach (var item in fl)//List<文章>のうち１文章でも該当する単語⇒問題あり。
            {
                if (ary.Contains(item))
                {
                    return true;
                }
            }
            return false;

        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this List<FuncItem> fl, params FuncItem[] ary)
        {
            // True only when no element of fl appears in ary.
            return !In(fl, ary);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this Keys t, params Keys[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this Keys t, params Keys[] ary)
        {
            return !ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this DataRowState t, params DataRowState[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this DataRowState t, params DataRowState[] ary)
        {
            return !ary.Contains(t);

        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this AppGlobals.DoingType t, params AppGlobals.DoingType[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this AppGlobals.DoingType t, params AppGlobals.DoingType[] ary)
        {
            return !ary.Contains(t);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool In(this Object fc, params Object[] ary)
        {
            // Contains calls Equals, so boxed values compare by value and type: (object)1 matches
            // (object)1, but an int 1 does not match a long 1.
            return ary.Contains(fc);
        }
        /// <summary>引数は指定数。未記載は認めない</summary>
        public static bool NotIn(this Object fc, params Object[] ary)
        {
            return !ary.Contains(fc);
        }
        /// <summary>めっちゃシンプル.ContainsTT(ary)で条件。</summary>
        public static bool In(this int[] tAry, params int[] ary)
        {
            // Overlap test like the FuncItem list version: [1, 2].In(2, 3) is true, [1].In(2) is
            // false, and an empty tAry gives false.
            foreach (int item in tAry)
            {
                if (ary.Contains(item))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>めっちゃシンプル.ContainsTT(ary)で条件。</summary>
        public static bool NotIn(this int[] tAry, params int[] ary)
        {
            return !In(tAry, ary);

        }
        /// <summary>めっちゃシンプル.ContainsTT(ary)で条件。</summary>
        public static bool In(this string[] tAry, params string[] ary)
        {
            foreach (string item in tAry)
            {
                if (ary.Contains(item))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>めっちゃシンプル.ContainsTT(ary)で条件。</summary>
        public static bool NotIn(this string[] tAry, params string[] ary)
        {
            return !In(tAry, ary);

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this int t, params int[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this int t, params int[] ary)
        {
            return !ary.Contains(t);

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this int t, List<int> ary)
        {
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this int t, List<int> ary)
        {
            return !ary.Contains(t); ;

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this string t, params string[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this string t, params string[] ary)
        {
            return !ary.Contains(t);

        }
        /// <summary>記述はテーブル名のみ、OWNERが付いていてもOK</summary>
        public static bool InTblNameOnly(this string t, params string[] ary)
        {
            // Each entry and t pass through the same GetTableNameOnly call of the ledger
            // database's SQL library before comparing, so both sides are reduced the same way; the
            // comparison after that is case-sensitive.
            return ary.Select(name => AppStartup.LedgerDb.SQL.Lib.GetTableNameOnly(name)).Contains(AppStartup.LedgerDb.SQL.Lib.GetTableNameOnly(t));
        }
        /// <summary>記述はテーブル名のみ、OWNERが付いていてもOK</summary>
        public static bool NotInTblNameOnly(this string t, params string[] ary)
        {
            return !ary.Select(name => AppStartup.LedgerDb.SQL.Lib.GetTableNameOnly(name)).Contains(AppStartup.LedgerDb.SQL.Lib.GetTableNameOnly(t));
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this string t, List<string> ary)
        {
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this string t, List<string> ary)
        {
            return !ary.Contains(t); ;

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this char t, params char[] ary)
        {
            return (Array.IndexOf(ary,t) >= 0);
        }

        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this char t, params char[] ary)
        {
            return !ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this char t, params string[] ary)
        {
            // Compares t with the first character of each string only, so 'a'.In("abc") is true;
            // each string must be non-empty, since item[0] on "" throws.
            foreach (string item in ary)
            {
                if (t == item[0])
                {
                    return true;
                }
            }
            return false;
        }
        public static bool NotIn(this char t, params string[] ary)
        {
            // Negation of the string-list In above.
            return !t.In(ary);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this AppUtilities.DateLenCtrl t, params AppUtilities.DateLenCtrl[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this AppUtilities.DateLenCtrl t, params AppUtilities.DateLenCtrl[] ary)
        {
            return !ary.Contains(t);

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this AppGlobals.TDateCheckMode t, params AppGlobals.TDateCheckMode[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this AppGlobals.TDateCheckMode t, params AppGlobals.TDateCheckMode[] ary)
        {
            return !ary.Contains(t);

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this Type t, params Type[] ary)
        {
            // Type equality is exact, so a derived type does not match its base type.
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this Type t, params Type[] ary)
        {
            return !ary.Contains(t);

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this Form t, params Form[] ary)
        {
            // Forms compare by reference, so only the same instance matches.
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this Form t, params Form[] ary)
        {
            return !ary.Contains(t);

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this TFieldTp t, params TFieldTp[] ary)
        {
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this TFieldTp t, params TFieldTp[] ary)
        {
            return !ary.Contains(t);

        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。未記載は認めない</summary>
        public static bool In(this Color t, params Color[] ary)
        {
            // Color equality also compares whether the colour is named, so Color.Red does not
            // match Color.FromArgb(255, 0, 0).
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。未記載は認めない</summary>
        public static bool NotIn(this Color t, params Color[] ary)
        {
            return !ary.Contains(t);

        }
        ///<summary>Stringの配列各要素のOWNER.TABLE的なのからOWNER部をDropする</summary>
        public static string[] DropSchemaName(this string[] tary)
        {
            // Starts empty and grows through this class's Concat, which is a Union, so names that
            // come out equal after DropOwnerName appear only once.
            string[] oary = new string[] { };
            foreach (string str in tary)
            {
                oary = oary.Concat(util.DropOwnerName(str));
            }
            return oary;
        }
        /// <summary>"aaaAA"を"aaaBB"にしても、"aaaBBbbb"になるので、Removeじゃバグる。これは"aaaBB"にしてくれる。</summary>
        public static string ReplaceUpLw(this string str, string oldValue, string newValue)
        {
            // strT is the working copy that gets changed; strD is its lower-cased twin, used only
            // to find oldValue without regard to case, and rebuilt after each change so positions
            // stay aligned.
            string strT = str.Clone().ToString();
            string strD = strT.ToLower();
            string oldL = oldValue.ToLower();
            int i = 0;
            while (i != -1)
            {
                i = strD.IndexOf(oldL, i);
                if (i == -1)
                {
                    break;
                }
                // The text actually found, with its real casing, is taken so that exactly that
                // text at i is replaced, and no other instance.
                string old = strT.Substr(i, oldValue.Length);
                strT = strT.Remove(i, old.Length).Insert(i, newValue);
                strD = strT.ToLower();
                // Skipping past the inserted text stops newValue from being matched again, so
                // replacing "a" with "aa" ends. Example: "xABy".ReplaceUpLw("ab", "Q") finds i =
                // 1, gives "xQy", resumes at 2 and stops.
                i += newValue.Length;
            }
            return strT;
        }
        ///<summary>指定位置の文字列を指定文字列に置換</summary>
        public static string Replace(this string str, int pos, string newstr, int Length = 0)
        {
            // Length 0 means as many characters as newstr has, so "abcdef".Replace(2, "XY") gives
            // "abXYef", while Replace(2, "XY", 1) gives "abXYdef".
            if (Length==0)
            {
                Length = newstr.Length;            }
            // pos + Length must lie within the string, or String.Remove throws.
            str = str.Remove(pos, Length);
            str = str.Insert(pos, newstr);
            return str;
        }
        ///<summary>指定位置の文字列を指定文字列に置換</summary>
        public static string Replace(this string str, int pos, char newchar)
        {
            // Overwrites exactly one character, e.g. "abc".Replace(1, 'X') gives "aXc".
            str = str.Remove(pos, 1);                           //指定位置の文字列を消して
            string newstr = Convert.ToString(newchar);          //		    
            str = str.Insert(pos, newstr);                      //該当箇所に変換文字を挿入
            return str;
        }
        /// <summary>指定した文字列を置き換える (一度置き換えたら処理抜け) </summary>
        public static string ReplaceOnce(this string str, string oldValue, string newValue, bool isIgnoreUpperLower = true)
        {
            if (str == "") { return str; }
            string str2 = str;
            int p = 0;

            // Only the search uses the lower-cased copies; the cut and insert are done on str2, so
            // the rest keeps its case: "Hello World".ReplaceOnce("WORLD", "There") gives "Hello
            // There".
            if (isIgnoreUpperLower) { str = str.ToLower(); oldValue = oldValue.ToLower(); }
            // Pos returns -1 for an empty oldValue, so that case leaves the text unchanged.
            p = Pos(str, oldValue);
            if (0 <= p)
            {
                str2 = str2.Remove(p, oldValue.Length);
                str2 = str2.Insert(p, newValue);
            }
            return str2;
        }
        /// <summary>ReplaceOnce with the case rule given as RegexOptions (IgnoreCase or not).</summary>
        public static string ReplaceOnce(this string str, string oldValue, string newValue, RegexOptions options)
        {
            // Only the IgnoreCase flag of options is read; other flags have no effect and no regex
            // is run.
            return ReplaceOnce(str, oldValue, newValue, (options & RegexOptions.IgnoreCase) != 0);
        }
        /// <summary>指定した文字列を指定したデリミター間に挿入する</summary>
        public static string AddDelimi(this string str, string delimi, string addstr, bool CheckNull)
        {
            string ss = str;
            // An empty str gives addstr, or stays "" when CheckNull is set; a non-empty str is
            // combined with addstr through util.BetweenAddStr using delimi.
            if (str == "")
            {
                if (!CheckNull)
                {
                    ss = addstr;
                }
            }
            else
            {
                ss = util.BetweenAddStr(delimi, str, addstr);
            }
            return ss;
        }
        /// <summary>指定した文字列を空行挿入して末尾に加える。</summary>
        public static string AddLine(this string str, string addstr)
        {
            string ret = str;
            // Joins with a blank line between: "a".AddLine("b") gives "a\r\n\r\nb". An empty
            // addstr leaves str as it was; an empty str gives addstr alone.
            if (str.isNotNull() && addstr.isNotNull())
            {
                ret = str + "\r\n\r\n" + addstr;
            }
            else if (addstr.isNotNull())
            {
                ret = addstr;//str=="" && addstr!=null の処理
            }
            return ret;
        }
        /// <summary>指定文字列を先頭行に挿入する(CheckNull ⇒ 空文字なら挿入しない) </summary>
        public static string InsertFirstLine(this string str, string insertstr, bool CheckNull)
        {
            string ss = str;
            // Same pattern as AddDelimi, with CRLF as the separator and insertstr placed before
            // str.
            if (str == "")
            {
                if (!CheckNull)
                {
                    ss = insertstr;
                }
            }
            else
            {
                ss = util.BetweenAddStr("\r\n", insertstr, str);
            }
            return ss;
        }
        /// <summary>指定文字列を先頭行に挿入する</summary>
        public static string InsertFirstLine(this string str, string insertstr)
        {
            // CheckNull is false, so an empty str becomes insertstr.
            return InsertFirstLine(str, insertstr, false);
        }
        /// <summary>先頭に改行を挿入する。空文字なら空文字を返す</summary>
        public static string InsertFirstLine(this string str)
        {
            string ret = "";
            // Null and empty give "", not a lone line break.
            if (str.isNotNull()) {
                ret = "\r\n" + str;
            }
            return ret;
        }
        /// <summary>大文字小文字を無視した文字検索</summary>
        public static int Pos(this string str, string searchStr, bool UpLw = false)
        {
            // Case is ignored only when UpLw is true; with the default false the search is
            // case-sensitive. Either input empty gives -1, whereas IndexOf alone would find "" at
            // 0.
            if (UpLw) { str = str.ToLower(); searchStr = searchStr.ToLower(); }
            if (searchStr.isNotNull() && str.isNotNull()) {
                return str.IndexOf(searchStr);
            }
            else {
                return -1;
            }
        }
        /// <summary>大文字小文字を無視した文字検索</summary>
        public static int Pos(this string str, string searchStr, System.StringComparison comparisonType)
        {
            // Lets the caller choose the comparison, e.g. StringComparison.OrdinalIgnoreCase;
            // empty inputs again give -1.
            if (searchStr.isNotNull() && str.isNotNull()) {
                return str.IndexOf(searchStr, comparisonType);
            }
            else { return -1; }
        }
        public static DataRow Clone(this DataRow row)
        {
            // Stays null when the row has no Table.
            DataRow newrow = null;

            if (row.Table != null)
            {
                // NewRow builds a detached row with the table's schema and defaults; it is not
                // added to the table here, so the caller must add it.
                newrow = row.Table.NewRow();

                //一部の列以外を上書きしたくないときに上書きしたくない列以外で上書きする。
                //例えば、Key項目は入れるとUKに引っかかるので上書きしない。
                foreach (DataColumn dc in row.Table.Columns)
                {
                    // Auto-increment and primary-key columns keep the values NewRow gave them, so
                    // the copy does not carry the source row's key.
                    if (!dc.AutoIncrement && !row.Table.PrimaryKey.Contains(dc))
                        newrow[dc.ColumnName] = row[dc.ColumnName];
                }
            }
            return newrow;
        }

        public static ToolStripMenuItem SelectedBtn(this ToolStripDropDownButton ddb, string txt)
        {
            // Matches the exact, case-sensitive Text of a direct drop-down item and returns the
            // first; null when none matches.
            foreach (ToolStripMenuItem i in ddb.DropDownItems)
            {
                if (i.Text == txt)
                {
                    return i;
                }
            }
            return null;
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定。型を指定する版</summary>
        public static bool In<T>(this T t, params T[] ary)
        {
            // Generic form using the type's default equality comparer; where a typed overload
            // above fits better, the compiler picks that one instead.
            return ary.Contains(t);
        }
        /// <summary>文章(引数1)に対して単語(引数N)複数判定の逆。型を指定する版</summary>
        public static bool NotIn<T>(this T t, params T[] ary)
        {
            return !ary.Contains(t);
        }
        /// <summary>
        /// "yyyy/MM/dd" の日付を読む。空白の後ろ（シフト文字）は見ない。読めなければ偽
        /// </summary>
        public static bool DateTimeParse(string str, out DateTime result, IFormatProvider provider)
        {
            // Null becomes "", surrounding blanks are trimmed, and everything from the first space
            // on is dropped, so only the leading date part is parsed.
            string s = (str ?? "").Trim();
            int p = s.IndexOf(' ');
            if (p >= 0) s = s.Substring(0, p);
            // The M and d specifiers accept one- or two-digit month and day, and the / is the
            // provider's date separator, so the input must use that culture's separator; a null
            // provider falls back to the invariant culture. On failure result is
            // DateTime.MinValue.
            return DateTime.TryParseExact(s, "yyyy/M/d", provider ?? System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);
        }
        /// <summary>配列に文字列を加える。NoDup なら既にあれば加えない</summary>
        public static void Add(ref string[] ary, string str, bool NoDup)
        {
            // A null array is replaced by an empty one before the append, and the new array is
            // handed back through ref.
            if (ary == null) ary = new string[0];
            if (NoDup && ary.Contains(str)) return;
            ary = ary.Concat(new string[] { str }).ToArray();
        }
        /// <summary>Length 文字を超えるときは AddStr を含めて Length 文字に切る</summary>
        public static string CutStr(this string str, int Length, string AddStr)
        {
            if (str == null) return "";
            // Text already within Length is returned unchanged, with no suffix.
            if (str.Length <= Length) return str;
            // Keeps Length minus the suffix length in characters and appends AddStr, so
            // "abcdefgh".CutStr(5, "...") gives "ab..."; when AddStr is as long as Length or
            // longer, only AddStr is returned.
            int l = Length - (AddStr ?? "").Length;
            return (l > 0 ? str.Substring(0, l) : "") + AddStr;
        }
        /// <summary>入力日時(INPUTDATE)の形の現在日時</summary>
        public static decimal Now
        {
            // Each access makes a new call to the ledger database.
            get { return AppStartup.LedgerDb.TodayInputDate(); }
        }
        /// <summary>空白（半角・全角）</summary>
        public static string[] SPList = new string[] { " ", "　" };
        /// <summary>
        /// AppStartup.Ui, read on each use (a runtime may run this class's initialiser while
        /// AppStartup's own is still under way).
        /// </summary>
        private static AppUtilities util { get { return AppStartup.Ui; } }
        //日本語検索
        private static Regex hiraganaRegex = new Regex(@"\b\p{IsHiragana}+\b");
        /// <summary>
        /// Matches any single katakana character anywhere in the text.
        /// </summary>
        private static Regex katakanaRegex = new Regex(@"\p{IsKatakana}");
        /// <summary>
        /// Only the basic CJK unified block, unlike isJpnAri_New, which also checks the
        /// compatibility and extension blocks.
        /// </summary>
        private static Regex kanjiRegex = new Regex(@"\p{IsCJKUnifiedIdeographs}");
        /// <summary>
        /// Anchored at both ends: the whole text must consist of ASCII digits and letters, the
        /// listed punctuation, a half-width or full-width space, and the three listed symbol marks.
        /// </summary>
        private static Regex asciiOnlyRegex = new Regex(@"^[0-9A-Za-z/%=:;,&?!'<>(){}_ ●■◆　\-\*\[\]\.\+\$\@\^\|\#\\]+$");
    }
}
