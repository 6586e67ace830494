/*
 * Holds one search-condition entry for a combo box: field, value, condition and a NOT flag. The
 * constructor builds a display string joined by fixed spaces and a tab-separated value string.
 * FormatItemDisp rebuilds the display with each part padded to a given half-width width. Len
 * measures width: characters matched by IsHalf count 1 and all others count 2.
 */
using AlneNix;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace OrderEntry
{
    /// <summary>
    /// [DataHouseControl]検索条件部のContainsとNotContainsのコンボボックスの部品クラス
    /// </summary>
    public class SearchCondition
    {
        /// <summary>
        /// アイテム NOTは イメージ画像が使えないので 表示はほぼ半角3文字になるように空白でサイズ調整するのでアイテム文字は固定長でなくなる
        /// </summary>
        private string _ItemDisp;

        /// <summary>
        /// アイテム
        /// </summary>
        public string ItemDisp
        {
            get { return _ItemDisp; }
            set
            {
                _ItemDisp = value;
            }
        }

        /// <summary>
        /// 値
        /// </summary>
        private string _ItemValue;

        /// <summary>
        /// 値
        /// </summary>
        public string ItemValue
        {
            get { return _ItemValue; }
            set
            {
                _ItemValue = value;
            }
        }
        public string fld;
        public string val;
        public string jouken;
        public bool isNot;
        private int bln;

        /// <summary>
        /// (半角で)フィールドの長さ
        /// </summary>
        public int fldByteLen
        {
            get
            {
                return Len(fld);
            }
        }

        /// <summary>
        /// (半角で)値の長さ
        /// </summary>
        public int valByteLen
        {
            get
            {
                return Len(val);
            }
        }

        /// <summary>
        /// (半角で)条件の長さ
        /// </summary>
        public int joukenByteLen
        {
            get
            {
                return Len(jouken);
            }
        }
        private const string NotStr = "×   ";

        /// <summary>
        /// 検索条件部コンボボックスを生成
        /// </summary>
        public SearchCondition(string _fld, string _val, string _jouken, bool _isNot)
        {
            fld = _fld;
            val = _val;
            jouken = _jouken;
            isNot = _isNot;
            bln = Convert.ToInt32(_isNot);
            var n = "  ";
            if (_isNot)
            {
                n = NotStr;
            }
            ItemDisp = _fld + "    " + _val + "    " + _jouken + "  " + n;
            // With field A, value 10, condition = and isNot false, ItemValue is A\t10\t=\t0. The
            // last field is 1 when isNot is true.
            ItemValue = _fld + "\t" + _val + "\t" + _jouken + "\t" + bln.ToString();
        }

        /// <summary>
        /// 半角の長さが分かる場合は調整を行う
        /// </summary>
        public string FormatItemDisp(int fldByteLen, int valByteLen, int joukenByteLen)
        {
            var n = "  ";
            if (isNot)
            {
                n = NotStr;
            }
            // Passing the largest widths among several items lines up their parts. A part already
            // wider than its width is left as it is and pushes the later parts right.
            ItemDisp = PadLeft(fld, fldByteLen) + "  " + PadLeft(val, valByteLen) + "  " + PadLeft(jouken, joukenByteLen) + "  " + n;
            return ItemDisp;
        }
        
        /// <summary>
        /// 半角の長さを取得
        /// </summary>
        private int Len(string text)
        {
            var len = 0;
            // CRLF pairs are removed before counting, so line breaks add no width. For example,
            // "ab" plus one full-width character gives 1 + 1 + 2 = 4. A null text throws here.
            var ss = text.Replace("\r\n", "");
            for (var i = 0; i < ss.Length; i++)
            {
                if (IsHalf(ss[i].ToString()))
                {
                    len += 1;
                }
                else
                {
                    len += 2;
                }
            }
            return len;
        }

        /// <summary>
        /// 指定の半角の長さ(最大Fill)になるように空白を加える。
        /// </summary>
        private string PadLeft(string text, int width)
        {
            var len = Len(text);
            // For text of width 3 and a target width of 6, spc is 3 and three spaces are appended
            // after the text, so the padding goes on the right.
            var spc = width - len;
            if (spc > 0)
            {
                return text + new string(' ', spc);
            }
            //指定の長さを超えたらそのまま返す
            return text;
        }

        /// <summary>
        /// 半角か否かを判定
        /// </summary>
        private bool IsHalf(string text)
        {
            // Matches characters in the ASCII range from space to tilde or in the half-width
            // katakana range. Len passes one character at a time, so each character is judged on
            // its own.
            return new Regex("^[ -~ｦ-ﾟ]+$").IsMatch(text);
        }
    }
}
