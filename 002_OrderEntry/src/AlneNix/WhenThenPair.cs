/*
 * Holds a "When … Then …" pair as two bare texts. The setters trim the input and strip a leading
 * When or Then keyword. WhenStr and ThenStr add the keyword back, and Str joins the two parts or
 * splits a full text at "Then". For example, WhenVal "a" and ThenVal "b" read back through Str as
 * "When a Then b".
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace AlneNix
{
    // 「When ～ Then ～」形式の記載パターン
    public class WhenThenPair
    {

        string Wh = "";
        string Th = "";

        public WhenThenPair(string whenVal, string thenVal)
        {
            WhenVal = whenVal;
            ThenVal = thenVal;
        }

        /// <summary>
        /// Splits the whole text through the Str setter.
        /// </summary>
        public WhenThenPair(string whenthenstr)
        {
            Str = whenthenstr;
        }

        public string WhenVal
        {
            get
            {
                return (Wh);
            }
            set
            {
                // Trimming first keeps leading spaces from hiding the keyword. Null input throws
                // at Trim.
                string s = value;
                s = s.Trim();
                s = AppStartup.Ui.DelHeadStr("When",s);
                Wh = s;
            }
        }

        public string WhenStr
        {
            get
            {
                string Ret = "";
                // An empty value gives "", without a dangling keyword.
                if(TextExtensions.isNotNull(WhenVal))
                {
                    Ret = AppStartup.Ui.AddStrBefore("When ", WhenVal);
                }
                return (Ret);
            }
            set
            {
                WhenVal = value;
            }
        }

        public string ThenVal
        {
            get
            {
                return (Th);
            }
            set
            {
                string s = value;
                s = s.Trim();
                s = AppStartup.Ui.DelHeadStr("Then", s);
                Th = s;
            }
        }
        public string ThenStr
        {
            get
            {
                string Ret = "";
                if (TextExtensions.isNotNull(ThenVal))
                {
                    Ret = AppStartup.Ui.AddStrBefore("Then ", ThenVal);
                }
                return (Ret);
            }
            set
            {
                ThenVal = value;
            }
        }

        public string Str
        {
            get
            {
                string Ret = "";
                // Str stays "" unless both halves are non-empty, so a half-filled pair never
                // prints.
                if(TextExtensions.isNotNull(WhenVal) & TextExtensions.isNotNull(ThenVal))
                {
                    Ret = AppStartup.Ui.BetweenAddStr(" ", WhenStr, ThenStr);
                }
                return (Ret);
            }
            set
            {
                string k="";
                string v="";
                // The text before "Then" goes to WhenStr and the rest to ThenStr, and their
                // setters then strip the keywords.
                AppStartup.Ui.DivideStrAtKeyStr("Then", value, out k, out v,
                    new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko },
                    TDivideStrOpt.OpDivideBeforeKey);
                WhenStr = k;
                ThenStr = v;
            }
        }
    }
}
