/*
 * String helpers that return a fallback instead of throwing on awkward input: a clamped substring,
 * a position search with optional case folding, null-or-empty tests and a case-insensitive
 * replace. Substr_dct and Pos_dct build on isNull_dct and isNotNull_dct, and ReplaceUpLw_dct uses
 * Substr_dct to cut each match out of the original-case text.
 */
using System;
using System.Windows.Forms;

namespace AlneNix
{
    public static class StringExtensions
    {
        /// <summary>
        /// 取り出す文字の文字の位置の配列インデックスから指定した文字数だけ、str文字列から文字列を取り出します
        /// </summary>
        /// <param name="str"></param>
        /// <param name="startIndex"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string Substr_dct(this string str, int startIndex, int len)
        {
            // Null or empty input yields an empty string rather than an exception.
            if (str.isNull_dct()) { return ""; }

            if (len <= 0 || startIndex < 0) { return ""; }
            int ll = len;
            if (str.Length <= startIndex) { return ""; }
            // An over-long length is clamped to the end of the string: "ABCDE".Substr_dct(3, 5)
            // sets ll to 2 and returns "DE", while a start of 5 or more has already returned ""
            // one line earlier.
            if (str.Length < len + startIndex) { ll = str.Length - startIndex; }
            return str.Substring(startIndex, ll);
        }
        /// <summary>
        /// 取り出す文字の文字の位置の配列インデックスから末尾まで、str文字列から文字列を取り出します
        /// </summary>
        /// <param name="str"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        public static string Substr_dct(this string str, int startIndex)
        {
            return str.Substr_dct(startIndex, str.Length - startIndex);
        }
        /// <summary>
        /// 文字列の検索を行い、strの文字列中でsearchStrが始まる位置を調べます
        /// </summary>
        /// <param name="str"></param>
        /// <param name="searchStr"></param>
        /// <param name="UpLw"></param>
        /// <returns>見つからない場合＝－１、見つかった時点を0から相対で返します。</returns>
        public static int Pos_dct(this string str, string searchStr, bool UpLw = false)
        {
            // UpLw true lowercases both sides, making the search case-insensitive.
            if (UpLw) { str = str.ToLower(); searchStr = searchStr.ToLower(); }

            // An empty or null search string gives -1, where IndexOf would report 0 for an empty
            // one.
            if (searchStr.isNotNull_dct())
            {
                return str.IndexOf(searchStr);
            }
            else
            { return -1; }
        }
        /// <summary>
        /// A null reference is not a string, so it falls to the second branch and still counts as
        /// null; only strings also treat "" as null.
        /// </summary>
        public static bool isNull_dct(this object str)
        {
            if (str is string)
            { return (str == null || str.ToString() == ""); }
            else
            { return (str == null); }
        }
        public static bool isNotNull_dct(this object str)
        {
            if (str is string)
            { return (str != null && str.ToString() != ""); }
            else
            { return (str != null); }
        }
        /// <summary>
        /// 大文字小文字を無視して置換する。
        /// </summary>
        /// <param name="str"></param>
        /// <param name="oldValue">置き換えられる文字列</param>
        /// <param name="newValue">置き換える文字列</param>
        /// <returns></returns>
        public static string ReplaceUpLw_dct(this string str, string oldValue, string newValue)
        {//戻り値は置換済み
            //複製
            string work = str.Clone().ToString();
            //元文字列は大文字小文字無視で比較
            string ltrWork = work.ToLower();
            //検索文字列は大文字小文字無視で比較
            string ltrOldVal = oldValue.ToLower();//これには置換後新しい文字を代入しない
            int iCnt = 0;//元文字列ワーク用準備
            while (true)
            {
                // Matches are found in the lowercased copy but replaced in work, so text outside
                // the matches keeps its case.
                iCnt = ltrWork.IndexOf(ltrOldVal, iCnt);//開始位置

                if (iCnt == -1) { break; }
                //取り出した文字列を置き換えます
                string decision = Substr_dct(work, iCnt, oldValue.Length);//文字列切り出し
                //元文字列を置き換え処理
                work = work.Remove(iCnt, decision.Length).Insert(iCnt, newValue);
                //次の回（置き換え後）の元文字列は再度大文字小文字なしに変換
                ltrWork = work.ToLower();
                //置き換えた文字列の後ろから検索を続ける
                iCnt += newValue.Length;
            }
            return work;
        }
    }
}
