/*
 * Static settings for the translation tool, plus the routine that scans C# source for Japanese
 * string literals. SetLibFromCfg loads the config file into lines and reads each setting through
 * GetVal, so it must run before any GetVal call. WriteCfg writes the same key=value format.
 * MakeList strips comments from each source line and cuts out each double-quoted literal. It then
 * either returns delimited records for literals that contain Japanese, or rewrites them into
 * dct.TransMsg(id) calls using ids from TransTable.Find. SetGrid and SetGridReadOnly build grid
 * columns from the Fields, Width and Language settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix
{
    public class TransConfig
    {
        /// <summary>
        /// Raw lines of the config file, filled by SetLibFromCfg; it stays null until then, and
        /// GetVal iterates it. MakeList declares its own local lines and does not touch this one.
        /// </summary>
        public static string[] lines;
        /// <summary>
        /// Placeholder that temporarily stands in for an escaped quote inside a literal, so the
        /// search for the closing quote passes over it. MakeList turns it back into a quote
        /// afterwards.
        /// </summary>
        const string mfp = "ForHonyakuDcCheck";

        public static string QuoteText(string msg)
        {
            return "'" + msg + "'";
        }

        /// <summary>
        /// Builds a condition in which a null column also counts as different. For example, Field
        /// "ALIVE" with value "'x'" gives (ALIVE&lt;&gt;'x' or ALIVE is null). The value is
        /// inserted verbatim, so the caller must quote it, for example with QuoteText.
        /// </summary>
        public static string NotEqOrNull(string Field, string value)
        {
            string Cond = Field + "<>" + value;
            return "(" + Cond + " or " + Field + " is null)";
        }

        /// <summary>
        /// Maps the configured language to the name of its context column. An empty or unknown
        /// language gives "".
        /// </summary>
        public static string GetMyCont()
        {
            switch (MyLang)
            {
                case "ENG":
                    return "CONTE";
                case "CHI":
                    return "CONTC";
                case "TRAD":
                    return "CONTT";
                case "VTN":
                    return "CONTV";
                default:
                    return "";
            }
        }



        /// <summary>
        /// Upper-cases the key and compares it with the upper-cased text before "=" on each config
        /// line, so the lookup ignores case. This is why GetVal("mdb") finds the "MDB=" line that
        /// WriteCfg writes. The loop does not stop at a match, so a later duplicate key wins. A
        /// missing key gives "".
        /// </summary>
        public static string GetVal(string Key)
        {
            string Ret=""; 
            Key = Key.ToUpper();

            string S;
            foreach(string ln in lines)
            {
                S=ln;
                if (AppStartup.Ui.CutStr("=", ref S, false).ToUpper() == Key) Ret = S;
            }
            return Ret;
        }

        /// <summary>
        /// Drops the text up to each opening quote and appends the text up to the matching closing
        /// quote, with a leading space. RemoveStart then removes the first space. For example, a =
        /// "x" + "y" gives "x y", and text with no quotes gives "".
        /// </summary>
        static string JoinQuoted(string jgl)
        {
            string Rt = "";
            int iPos;

            while (true)
            {
                iPos = TextExtensions.Pos(jgl, "\"", false);
                if (iPos < 0) break;
                AppStartup.Ui.CutStr("\"", ref jgl, false);
                Rt += " " + AppStartup.Ui.CutStr("\"", ref jgl, false);
            }
            return TextExtensions.RemoveStart(Rt, 1);
        }

        /// <summary>
        /// Classifies a literal by what comes before its first occurrence in the joined statement.
        /// A "(" found earlier gives the first label, which is checked first and therefore wins.
        /// Otherwise a "Text" found earlier gives the second label. Otherwise the result is "".
        /// </summary>
        static string GetMsgKind(string jgm, string jgn)
        {
            int M;
            int iPos = TextExtensions.Pos(jgn, jgm, false);
            M = TextExtensions.Pos(jgn, "(", false);
            if (M >= 0 && M < iPos)
            {
                return "メッセージ";
            }
            else
            {
                M = TextExtensions.Pos(jgn, "Text", false);
                if (M >= 0 && M < iPos)
                {
                    return "キャプション";
                }
            }
            return "";
        }

        /// <summary>
        /// jgo is the position of the next quote in jgp, the text after an opening quote. A
        /// position of 0 means an empty literal, so there is nothing to mark.
        /// </summary>
        static void PutRepCQChar(int jgo, ref string jgp)
        {
            if (jgo == 0) return;
            string S = jgp;
            if (AppStartup.Ui.CutStrNT("\"", ref S, false) == "\\\\") return;

            // Each quote after an odd run of backslashes is escaped and swapped for the marker so
            // the next closing-quote search skips it; the marker is turned back into a quote after
            // the literal is cut out. After an even run (escaped backslashes) the quote closes it.
            while ((jgo - TextExtensions.Substr(jgp, 0, jgo).TrimEnd('\\').Length) % 2 == 1)
            {
                jgp = TextExtensions.Replace(jgp, jgo, mfp, EndDC.Length);
                jgo = TextExtensions.Pos(jgp, "\"", false);
            }
        }

        /// <summary>
        /// Reads fn as UTF-8 and walks its lines, taking every literal outside comments. In MdbMode
        /// it returns one record per Japanese literal. Otherwise it returns the file's lines with
        /// each literal found in td replaced. Literals it cannot match are appended to ErrList, and
        /// literals with unbalanced curly quotes are appended to DcNgMsgStr.
        /// </summary>
        public static List<string>
        MakeList(TransTable td, ref List<string> ErrList, string fn, bool MdbMode, ref string DcNgMsgStr)
        {
            bool ChkA;
            int DcPos;
            bool CmtMd = false, DcNg = false;
            // These are the source lines, and the rewrite mode edits them in place. This local
            // shadows the static config lines.
            string[] lines = System.IO.File.ReadAllLines(fn, System.Text.Encoding.UTF8);

            List<string> Rtl = new List<string>();
            List<string> TransedJpnLst = new List<string>();
            string Line, Jpn,NewVal;
            string xx0 = "all";
            string PreNextFlg = "";
            string F;
            int pLn;

            for (int i = 0; i < lines.Length; i++)
            {
                // The list is cleared for each line, so that within one line each distinct text is
                // rewritten only once. The first Replace already covers every occurrence of it on
                // that line.
                TransedJpnLst.Clear();
                Line = lines[i];
                // xx0 starts as the trimmed current line and grows into the whole continued
                // statement in MdbMode.
                xx0 = Line.Trim();
                pLn = 0;
                if (CmtMd)
                {
                    if (TextExtensions.Pos(Line, "*/", false) < 0) continue;
                    else
                    {
                        F = AppStartup.Ui.CutStrNT("*/", ref Line, false);
                        CmtMd = false;
                    }
                }
                // Only the text before "//" is scanned for literals.
                F = AppStartup.Ui.CutStrNT("//", ref Line, false);
                while (TextExtensions.Pos(F, "/*", false) >= 0)
                {
                    Line = F;
                    F = AppStartup.Ui.CutStrNT("/*", ref Line, false);
                    CmtMd = true;
                    if (TextExtensions.Pos(Line, "*/", false) >= 0)
                    {
                        AppStartup.Ui.CutStrNT("*/", ref Line, false);
                        F = F + " " + Line;
                        CmtMd = false;
                    }
                }
                // Each pass consumes one literal from F: it cuts up to the opening quote, marks
                // escaped quotes, and then cuts up to the closing quote. The loop stops when no
                // quote is left.
                while (true)
                {
                    if (TextExtensions.Pos(F, "\"", false) < 0)
                    {
                        break;
                    }
                    Line = AppStartup.Ui.CutStrNT("\"", ref F, false);
                    PutRepCQChar(TextExtensions.Pos(F, "\"", false), ref F);

                    Line = AppStartup.Ui.CutStrNT("\"", ref F, false);
                    DcNg = false;
                    // Comparing lengths after removing each mark compares their counts, because
                    // both marks are one character long. For example, “{0}” and “{1}” has two of
                    // each and passes, while “{0} alone is flagged.
                    if (Line.Contains(StartDC) || Line.Contains(EndDC))
                    {
                        // 「Operator “{0}” is not valid for operands of type “{1}”.」
                        //    のように「が付いているが対応する」が用意されていないケースは除く
                        if (
                                (Line.Contains(StartDC) != Line.Contains(EndDC))
                            ||
                                (Line.Replace(StartDC, "").Length != Line.Replace(EndDC, "").Length)
                            )
                        {
                            DcNg = true;
                        }
                    }

                    // Escaped quotes are restored both in the literal and in the rest of the line
                    // that is still to be scanned.
                    Line = Line.Replace(mfp, "\"");
                    F = F.Replace(mfp, "\"");
                    if (DcNg)
                        DcNgMsgStr += "\r\n" + Line + "  " + fn + "  " + (i + 1).ToString();
                    if (TextExtensions.isNotNull(Line))
                    {
                        if (TextExtensions.isJpnAri_New(Line, out ChkA))
                        {
                            // Single quotes become full-width apostrophes so the text can go into
                            // a quoted Table.Select filter. TransTable.GetAll converts them back
                            // when it reads JPN.
                            Jpn = Line.Replace("'", FullWidthApostrophe);

                            if (MdbMode)
                            {
                                // 行継ぎ対応版
                                for (;
                                       (i + pLn < lines.Length - 1) 
                                    && 
                                       (xx0.EndsWith("+") || lines[i + pLn + 1].Trim().StartsWith("+"));
                                      pLn++,
                                      xx0 = (xx0 + lines[i + pLn].Trim())
                                    )
                                {
                                }

                                if (ChkA)
                                {
                                    PreNextFlg = "DordavoOnly";
                                }
                                else
                                {
                                    PreNextFlg = "";
                                }
                                // Record layout, separated by Delimiter: the Japanese text, the
                                // joined literals of the statement, the 1-based line number, the
                                // kind from GetMsgKind, and the flag. The flag is set only when
                                // isJpnAri_New reported ChkA.
                                Rtl.Add(Jpn + Delimiter + JoinQuoted(xx0) + Delimiter + (i + 1).ToString() + Delimiter + GetMsgKind(Line,xx0)+Delimiter +PreNextFlg);
                            }
                            else
                            {
                                Jpn = StringUtility.ChngZengoMojiToNew(Jpn, " ", "_");

                                // Find returns the ID only when exactly one row matches. It
                                // returns -1 when none match, or minus the count when several do,
                                // and both cases go to the error branch.
                                DcPos = td.Find(Jpn, "", "", "");
                                if (DcPos >= 0)
                                {
                                    if (!TransedJpnLst.Contains(Jpn))
                                    {
                                        TransedJpnLst.Add(Jpn);
                                        NewVal = lines[i].Replace("\"" + Line + "\"", DctTransMsg + DcPos.ToString() + ")/*" + Line + "*/");
                                        if (lines[i] != NewVal)
                                        {
                                            lines[i] = NewVal;
                                        }
                                        else
                                        {
                                            // Reached when the quoted text could not be found
                                            // verbatim in the source line. Entries here and below
                                            // give the 0-based index i.
                                            ErrList.Add(fn + "：" + i.ToString() + "： 【▲】" + Line + "【▲】" + "\r\n          【▼】" + Line + "【▼】" + "\r\n" + lines[i]);
                                        }
                                    }
                                }
                                else
                                {
                                    ErrList.Add(fn + "：" + i.ToString() + "： 【●】" + Line + "【◆】" + lines[i]);
                                }
                            }
                        }
                    }
                }
            }
            if (MdbMode)
            {
                return Rtl;
            }
            else
            {
                return lines.ToList();
            }
        }

        public static void MsgS(string msg)
        {
            MessageBox.Show(msg);
        }
        /// <summary>
        /// Only the column whose DataPropertyName equals the configured language stays editable.
        /// </summary>
        public static void SetGridReadOnly(DataGridView Grid)
        {
            foreach (DataGridViewColumn v in Grid.Columns)
            {
                if (v.DataPropertyName != MyLang)
                    v.ReadOnly = true;
            }
        }

        /// <summary>
        /// Takes the field names and widths in step, one column per item. With the defaults, ID
        /// gets width 40 and JPN gets 250. An item with no width keeps the default width, and an
        /// empty field name adds no column. Nothing is done when Fields is empty.
        /// </summary>
        public static void SetGrid(DataGridView Grid)
        {
            if (TextExtensions.isNull(GridFields)) return;
            string Rt;
            string Width = GridColWidth;
            string Fld;
            DataGridViewTextBoxColumn TC;
            string F = GridFields;
            while (TextExtensions.isNotNull(F))
            {
                TC = new DataGridViewTextBoxColumn();
                Fld = AppStartup.Ui.CutStr(ref F);

                TC.DataPropertyName = Fld;
                TC.HeaderText = Fld;
                TC.Name = Fld;

                Rt = AppStartup.Ui.CutStr(ref Width);
                if (TextExtensions.isNotNull(Rt)) TC.Width = AppStartup.Ui.ConvI(Rt);
                if (TextExtensions.isNotNull(Fld)) Grid.Columns.Add(TC);
            }
            Grid.RowHeadersWidth = 21;

            // Needs at least two columns and one row, because the indexer throws otherwise.
            Grid.CurrentCell = Grid[1, 0];
            Grid.AllowUserToOrderColumns = true;
            SetGridReadOnly(Grid);

        }

        /// <summary>
        /// Overwrites the config file in the system default encoding, which is the same encoding
        /// SetLibFromCfg reads with. ReadPath, WritePath and ForUs are written only when ForUs is
        /// set. Without them, reading falls back to the default paths and ForUs becomes false.
        /// </summary>
        public static void WriteCfg(string mdb, string RSrc, string WSrc, string Lng, string Fld, string Wdth, bool ForUs)
        {
            System.IO.StreamWriter Sw = new System.IO.StreamWriter(CfgFileName, false, System.Text.Encoding.Default);

            Sw.WriteLine("MDB=" + mdb);
            Sw.WriteLine("Language=" + Lng);
            Sw.WriteLine("Fields=" + Fld);
            Sw.WriteLine("Width=" + Wdth);
            if(ForUs)
            {
                Sw.WriteLine("ReadPath=" + RSrc);
                Sw.WriteLine("WritePath=" + WSrc);
                Sw.WriteLine("ForUs=true");
            }

            Sw.Close();

        }
        public static void SetLibFromCfg()
        {
            lines = System.IO.File.ReadAllLines(CfgFileName, System.Text.Encoding.Default);
            ReadPath = GetVal("ReadPath");
            WritePath = GetVal("WritePath");
            if (TextExtensions.isNull(ReadPath)) ReadPath = @"C:\!TxCs40";
            if (TextExtensions.isNull(WritePath)) WritePath = @"C:\!外国語版TxCs40";
            // Any non-empty ForUs value counts as true.
            ForUs =TextExtensions.isNotNull(GetVal("ForUs"));
            MyLang = GetVal("Language");
            GridColWidth = GetVal("Width");
            GridFields = GetVal("Fields");
            MdbPath = GetVal("mdb");
        }
        public static string CfgFileName = "Trans40.Cfg";
        public static string MyLang = "";


        public static string MdbPath = @"c:\Trans40\Trans40_Org.mdb";
        public static string ReadPath = "";
        public static string WritePath = "";
        public static string DictFile = @"\AlneNix41\Dict.cs";

        public static string GridColWidth = "40,250,50,200";
        public static string GridFields = "ID,JPN,ALIVE,JALL";
        public static string TransTbl = "XTRAN";
        public static string DctTransMsg = "dct.TransMsg(";
        public static string SetTrnMsgPrefix = "SetTrnMsg(";
        /// <summary>
        /// Field separator for the records returned by MakeList in MdbMode.
        /// </summary>
        public static string Delimiter = "()<>()";

        public static string StartDC = "“"; // “
        public static string EndDC = "”"; // ”
        public static string FullWidthApostrophe = "’"; //  ’


        public static bool ForUs = false;


        public static string UntranslatedMark = "未翻訳";
        public static List<string> FolderList = new List<string>()
        {
            ""
            , "Tx41"
            , @"Tx41\Components"
            , @"Tx41\Config"
            , @"Tx41\DashBoard"
            , @"Tx41\E00"
            , @"Tx41\MainLogic"
            , @"Tx41\UI"
            , @"Tx41\UL"
            , @"Tx41\X00"
            , @"Tx41\Properties"
            , @"Tx41\Resources"
            , @"Tx41\X00_Log"
            , @"Tx41\X00_Search"
            , "AlneNix41"
            , @"AlneNix41\Components"
            , @"AlneNix41\Config"
            , @"AlneNix41\Def"
            , @"AlneNix41\MainLogic"
            , @"AlneNix41\UI"
            , @"AlneNix41\UL"
            , @"AlneNix41\TT"
            , "RaldaVel1"
            , "TxService41"
            , "TxServiceTool41"
            , "TransTool"
            , @"TransTool\bin\Debug"
        };
        public static List<string> HonyakuJyogaiList = new List<string>()
        {
            "selectlang"
            ,"testfrm"
            , "translib"
        };
        public static List<string> HonyakuJyogaiFolder = new List<string>()
        {
            "TransTool"
            , @"TransTool\bin\Debug"
            , @"Tx41\Properties"
            ,  @"Tx41\Resources"
        };
    }
}
