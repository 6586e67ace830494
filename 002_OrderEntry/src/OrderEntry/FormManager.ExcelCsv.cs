/*
 * Gives FormManager helpers for menu icons, programmatic clicks, cursors and Excel/CSV output.
 * PrintList writes a grid to ForPrint.csv in the print directory, then opens the design workbook
 * through OpenExcel. OpenExcel checks the configured Excel path, then either starts the configured
 * launcher directly with a print-directory switch or hands off to StartExcelProcess, which runs
 * the process on a background task. WriteCSV streams the permitted columns of a DataRowEditor,
 * plus user-SQL columns, into a delimited file. While it runs it raises the AppGlobals flags
 * TextReadWrite, NowPrinting and TextNoKanzan, and it resets them in its finally block. For
 * ItemMasterForm2 its rows come from MakeItemHeadData, and BuildCsvValues renders one slip as
 * quoted values.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Dynamic;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class FormManager
    {
        #region 日報のメニューネーム

        /// <summary>
        /// Compares cf by reference against known catalog entries, and the first match wins.
        /// Entries that are not listed fall through to the flag rules in the else branch.
        /// </summary>
        public int GetImegeIndex(FuncItem cf)
        {
            FunctionCatalog FL = AppStartup.FileLib;

            int Result = 0;
            if (cf == FL.fcN_Teikei) Result = 3;
            else if (cf == FL.fcN_Plan) Result = 4;
            else if (cf == FL.fcN_Mate) Result = 5;
            else if (cf == FL.fcN_Act) Result = 6;
            else if (cf == FL.fcN_Sales) Result = 7;
            else if (cf == FL.fcN_Shukka) Result = 8;
            else if (cf == FL.fcN_Cost) Result = 9;
            else if (cf == FL.fcN_Master) Result = 10;
            else if (cf == FL.fcN_Search) Result = 22;
            else if (cf == FL.fcN_KanriD) Result = 11;
            else if (cf == FL.fcMentLog) Result = 23;
            else if (cf == FL.fcN_Ment) Result = 12;
            else if (cf == FL.fcS_User) Result = 13;
            else if (cf == FL.fcS_Sys) Result = 15;
            else if (cf == FL.fcDatabase) Result = 16;
            else if (cf == FL.fcDashBoard) Result = 24;
            else if (cf == FL.fcN_Srvc) Result = 25;
            else if (TextExtensions.In(cf, FL.fcN_Settei, FL.fcN_Cmpny, FL.fcEKngn, FL.fcEUser, FL.envEUser, FL.fcSecurity, FL.envHardkey, FL.fcSettei, FL.envFields, FL.fcConnection, FL.envDB)) Result = 19;
            else
            {
                // Option items get 20, settings items 19, menu items and leaves 1, and other items
                // 21. For example, an item with IsMenuItem false and non-menu children gets 21
                // here.
                if (cf.IsOptItem > 0) Result = 20;
                else if (cf.IsSetteiItem) Result = 19;
                else if (cf.IsMenuItem) Result = 1;
                else if (cf.ChildFuncs.Count == 0) Result = 1;
                else Result = 21;

                // Any child that is a menu item forces 21, overriding even the 20 or 19 chosen
                // above. For example, an option item with one menu child ends as 21.
                foreach (FuncItem cd in cf.ChildFuncs)
                {
                    if (cd.IsMenuItem)
                    {
                        Result = 21;
                        break;
                    }
                }
            }
            return Result;
        }
        #endregion

        #region リンク無し時 Click イベント実行
        /// <summary>
        /// リンク無し時
        /// Click イベント実行
        /// </summary>
        /// <param name="ts">ToolStripItem</param>
        /// <param name="sw">保険的支配の効くスイッチ ： true 効く / false きかない</param>
        public void Click(ToolStripItem ts, bool sw = true)
        {
            // 保険的支配 ： false の時：親が無い場合 / クラス指定の場合 はネゲート
            if (sw == false && (ts.Owner == null || ts is MacroMenuItem)) return;

            // ToolStripItem.PerformClick raises Click only when the item is Available and Enabled,
            // so a hidden item is shown for the click and hidden again afterwards.
            bool back = ts.Available;
            if (!back) ts.Available = true;
            // The flag stays raised only while PerformClick runs, so only handlers run from here
            // see it as true.
            AppGlobals.SkipWriteingMacro = true;
            // Checked is reset before the click, so every programmatic click starts from the
            // unchecked state.
            if (ts is MacroButton) (ts as MacroButton).Checked = false;

            ts.PerformClick();

            AppGlobals.SkipWriteingMacro = false;
            if (!back) ts.Available = false;
        }

        /// <summary>
        /// リンク無し時
        /// Click イベント実行
        /// </summary>
        /// <param name="ts">Button</param>
        /// <param name="sw">保険的支配の効くスイッチ ： true 効く / false きかない</param>
        public void Click(Button ts, bool sw = true)
        {
            // 保険的支配 ： false の時：親が無い場合 / クラス指定の場合 はネゲート
            if (sw == false && ts.Visible == false) return;

            // Button.PerformClick does nothing for a button that cannot be selected, and a hidden
            // button cannot be. It is therefore made visible just for the click. With sw false, a
            // hidden button has already returned above.
            bool back = ts.Visible;
            if (!back) ts.Visible = true;
            ts.PerformClick();
            if (!back) ts.Visible = false;
        }
        /// <summary>
        /// Clicks only the first enabled button in the list. A null or empty list, or a list with
        /// none enabled, clicks nothing.
        /// </summary>
        public void Click(List<MacroButton> lst, bool sw = true)
        {
            if (TextExtensions.isNotNull(lst))
            {
                for (int I = 0; I < lst.Count; I++)
                {
                    if (lst[I].Enabled)
                    {
                        // The cast selects the ToolStripItem overload, so the Available toggling
                        // and the Checked reset apply.
                        Click((ToolStripItem)lst[I], sw);
                        break;
                    }
                }
            }
        }

        #endregion

        #region リンク無し KeyDown時 Click イベント実行

        /// <summary>
        /// リンク無し KeyDown時
        /// Click イベント実行
        /// </summary>
        /// <param name="ts">ToolStripItem</param>
        /// <param name="e">KeyEventArgs</param>
        public void ClickV(ToolStripItem ts, ref KeyEventArgs e)
        {
            // Uses the default sw of true, then marks the key as handled so the control does not
            // process the keystroke further.
            Click(ts);
            e.Handled = true;
        }
        /// <summary>
        /// リンク無し KeyDown時
        /// Click イベント実行
        /// </summary>
        /// <param name="ts">Button</param>
        /// <param name="e">KeyEventArgs</param>
        public void ClickV(Button ts, ref KeyEventArgs e)
        {
            // Same as the ToolStripItem form, but for a WinForms Button.
            Click(ts);
            e.Handled = true;
        }
        #endregion

        #region カーソルを変う
        public void MouseHand(Control cnt)
        {
            cnt.Cursor = Cursors.Hand;
        }
        /// <summary>
        /// Sets the hourglass (wait) cursor. MouseDef restores the default.
        /// </summary>
        public void MouseHG(Control cnt)
        {
            cnt.Cursor = Cursors.WaitCursor;
        }
        public void MouseDef(Control cnt)
        {
            cnt.Cursor = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Builds the key/value control table whose column names come from the keyColumnName and
        /// valueColumnName fields. Adding columns to a table that already has them throws, so the
        /// table must be fresh.
        /// </summary>
        private void InitCtrlTable(System.Data.DataTable table)
        {
            table.TableName = "CTRL";
            DataColumn lcMod_Ole;
            DataColumn[] PrimaryKeys = new DataColumn[1];

            lcMod_Ole = new DataColumn();
            lcMod_Ole.DataType = typeof(string);
            lcMod_Ole.ColumnName = keyColumnName;
            lcMod_Ole.ReadOnly = false;
            lcMod_Ole.Unique = false;
            table.Columns.Add(lcMod_Ole);
            // The key column becomes the primary key, which DataTable makes unique even though
            // Unique is set false here. SetAutoPrintFlag depends on this for Rows.Find.
            PrimaryKeys[0] = lcMod_Ole;

            lcMod_Ole = new DataColumn();
            lcMod_Ole.DataType = typeof(string);
            lcMod_Ole.ColumnName = valueColumnName;
            lcMod_Ole.ReadOnly = false;
            lcMod_Ole.Unique = false;
            table.Columns.Add(lcMod_Ole);

            table.PrimaryKey = PrimaryKeys;
        }

        private void SetAutoPrintFlag(System.Data.DataTable table, bool autoPrint = true)
        {
            // Returns the row for the key, adding one when it is missing. A new row briefly holds
            // the value column's name as its value until insertRow overwrites it.
            Func<DataTable, string, DataRow> findRow = (tbl, key) =>
            {
                DataRow row = tbl.Rows.Find(key);
                if (row == null) row = tbl.Rows.Add(new string[] { key, this.valueColumnName });
                return row;
            };
            Func<DataTable, string, string, bool> insertRow = (tbl, key, val) => { findRow(tbl, key)[this.valueColumnName] = val; return true; };

            // Columns are created here, so the passed table must not already define them. With
            // autoPrint true, the table ends with one row: AUTOPRINT = "1".
            InitCtrlTable(table);
            string key = "AUTOPRINT";
            string value = "0";
            if (autoPrint) value = "1";
            insertRow(table, key, value);
        }

        public void OpenExcel(string DesignXlsFile, string DataFile = "", bool waitClose = false)
        {
            string ExcelPath = AppStartup.Network.ExcelPathForPrint;
            // Surrounding quotes are removed only when both ends are quoted. A path quoted on one
            // side only stays as it is and fails the suffix check below.
            if (ExcelPath.StartsWith("\"") && ExcelPath.EndsWith("\""))
            {
                ExcelPath = appHelper.RemoveDoubleQuotation(ExcelPath);
            }

            // The check is case-insensitive and matches any name ending in excel.exe, including
            // the launcher name tested further down.
            if (!ExcelPath.ToLower().EndsWith("excel.exe"))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(35118) + "\r\n" + MessageTranslator.TransMsg(35119) + ExcelPath);
                return;
            }
            else
            {
                // Only the exact text "Excel.exe" skips the existence check, leaving Process.Start
                // to resolve it. A bare "excel.exe" in lower case is checked as a relative file.
                if (ExcelPath != "Excel.exe" && new FileInfo(ExcelPath).Exists == false)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(35120) + "\r\n" + MessageTranslator.TransMsg(35119) + ExcelPath);
                    return;
                }
            }

            if (new FileInfo(DesignXlsFile).Exists == false)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(30379) + "\r\n" + MessageTranslator.TransMsg(34857) + DesignXlsFile);
                return;
            }

            // Only the design path is quoted, and only when it contains a space. DataFile is
            // appended unquoted. For example, C:\a b\x.xlsx with data.csv gives "C:\a b\x.xlsx"
            // data.csv.
            if (TextExtensions.Pos(DesignXlsFile, " ") != -1) DesignXlsFile = "\"" + DesignXlsFile + "\"";
            if (TextExtensions.isNotNull(DataFile)) DesignXlsFile = DesignXlsFile + " " + DataFile;

            // The /p switch with the print directory is passed only to the launcher branch. The
            // plain Excel branch gets the directory as its working directory instead.
            string pd = "/p \"" + AppStartup.Network.ExcelPrintDirectory + "\" ";    //  印刷ディレクトリを伝える

            // An exact, case-insensitive file-name match, so any other path ending in excel.exe
            // goes to StartExcelProcess.
            if (Path.GetFileName(ExcelPath).ToLower() == "txexcel.exe")
            {
                if (waitClose)
                {
                    // With waitClose, the calling thread blocks until the launched process exits.
                    Process prc = Process.Start(ExcelPath, pd + DesignXlsFile);
                    prc.WaitForExit();
                }
                else
                    Process.Start(ExcelPath, pd + DesignXlsFile);
            }
            else
            {
                // Default動作、ハードコードされていない純正EXCELパスの場合、対応関数に飛ばす
                StartExcelProcess(AppStartup.Network.ExcelPrintDirectory, DesignXlsFile, waitClose, ExcelPath);
            }
        }

        /// <summary>
        /// EXCELオープン関数を使用する場合
        /// </summary>
        private void StartExcelProcess(string workbookPath, string arguments, bool waitClose, string excelPath)
        {
            // The task itself waits for the process to exit, so without waitClose the caller
            // returns at once while the task keeps waiting in the background. Process.Start can
            // return null, in which case the task simply ends.
            var work = Task.Factory.StartNew(() =>
            {
                ProcessStartInfo psi = new ProcessStartInfo(excelPath, arguments);
                psi.WorkingDirectory = workbookPath;
                Process prc = Process.Start(psi);
                if (prc != null) prc.WaitForExit();
            });

            // With waitClose, the caller blocks on the task and so, in effect, on the Excel
            // process.
            if (waitClose)
                work.Wait();
        }

        /// <summary>
        /// 拡張EXCELオープンファイルのVALIDATE
        /// </summary>
        /// <param name="DesignXlsFile">EXCELオープンファイル</param>
        public bool ExcelFileChk(string DesignXlsFile)
        {
            // Runs the same path and file checks as OpenExcel, in the same order and with the same
            // messages, but shows them with MsgS and returns false instead of calling Err.Exit.
            // Changes to one belong in both.
            string ExcelPath = AppStartup.Network.ExcelPathForPrint;
            if (ExcelPath.StartsWith("\"") && ExcelPath.EndsWith("\""))
            {
                ExcelPath = appHelper.RemoveDoubleQuotation(ExcelPath);
            }

            if (!ExcelPath.ToLower().EndsWith("excel.exe"))
            {
                appHelper.MsgS(MessageTranslator.TransMsg(35118) + "\r\n" + MessageTranslator.TransMsg(35119) + ExcelPath);
                return false;
            }
            else
            {
                if (ExcelPath != "Excel.exe" && new FileInfo(ExcelPath).Exists == false)
                {
                    appHelper.MsgS(MessageTranslator.TransMsg(35120) + "\r\n" + MessageTranslator.TransMsg(35119) + ExcelPath);
                    return false;
                }
            }

            if (new FileInfo(DesignXlsFile).Exists == false)
            {
                appHelper.MsgS(MessageTranslator.TransMsg(30379) + "\r\n" + MessageTranslator.TransMsg(34857) + DesignXlsFile);
                return false;
            }

            return true;
        }


        public bool PrintList(EnhancedGrid grid, string PrintType, string SubTitle, string StartDate = "", int PrintNissuu = 0)
        {
            bool Result = true;
            try
            {
                AppStartup.Err.Begin(MessageTranslator.TransMsg(1936));
                string WorkStr;
                string a1 = "";
                string FileName;
                string CaptionFileName = "ForPrint.csv";

                WorkStr = AppStartup.Network.ExcelPrintDirectory;
                // Makes sure the directory ends with a backslash before the fixed file name is
                // added.
                if (!WorkStr.EndsWith("\\")) WorkStr = WorkStr + "\\";
                FileName = WorkStr + CaptionFileName;

                // Conversion is done unless the network setting TextNoKanzan turns it off.
                bool DoKanzan = !AppStartup.Network.TextNoKanzan;

                //　データを吐き出す
                if (grid.WriteCSV(FileName, null, null, false, DoKanzan, appHelper.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode),
                    false, false, PrintType, SubTitle, true, StartDate, PrintNissuu) <= 0)
                {
                    // A result of zero or less covers both an empty export and a failed one (-1).
                    // Either way, nothing is opened.
                    appHelper.MsgS(MessageTranslator.TransMsg(32640));
                    return false;
                }

                _ = grid.OwnerDh.OwnerFrm.ThisFunc.ParentFunc;

                string DbTName = grid.OwnerDh.Database.tName;
                _ = AppStartup.Teigi.GetTable(DbTName).TableKind;

                a1 = AppStartup.Network.ExcelDesignNameForm;
                // The design file name is joined with a backslash without checking whether the
                // design directory already ends with one.
                WorkStr = AppStartup.Network.ExcelPrintDesignDirectory + "\\" + a1;
                // Excel is opened only outside development mode and only when ExcelPrintAuto is
                // nonzero. Otherwise the CSV is written and the method still returns true.
                if (!(AppStartup.Network.DevelopMode == true) && AppStartup.Network.ExcelPrintAuto != 0)
                {
                    // 開発時にはデザインファイルが存在しない場合もある
                    OpenExcel(WorkStr);
                }

                AppStartup.Err.End(MessageTranslator.TransMsg(1936));
            }
            catch (Exception e)
            {
                // Any exception is reported under the same caption used by Begin/End, and the
                // method returns false.
                Result = false;
                AppStartup.Err.Show(MessageTranslator.TransMsg(1936), e);
            }
            return Result;
        }


        /// <summary>
        /// Returns the number of data rows written, -2 when Skip is set and the file exists, and -1
        /// on any exception. Up to two header lines come first (the caption line when
        /// WriteFieldCaption is on, then the field line), followed by one line per row that passes
        /// the filter. Headers are written even when Append adds to an existing file.
        /// </summary>
        public int WriteCSV(DataEntryForm frm, DataRowEditor writedata, string FileName, SortedList<string, string> HenkanList, bool Skip, bool DoKanzan, Encoding EncodeType,
            bool WriteDKubu = true, bool CheckNoSeiban = false, bool Append = false, SortedList<string, AlneNix.TUserSQL> UserSQLList = null, bool WriteHeaderTitle = false, bool WriteAllField = false)
        {
            int rcd = 0;
            string abt = "";

            StreamWriter writer = null;

            Dictionary<string, string> fldCaptionList = null;
            Dictionary<string, string> headerTitleList = null;
            Dictionary<string, string> fldNotCommentList = null;
            List<string> fldAddList = new();
            List<string> visibleColumns = new();

            string SpSeparatedStr;
            // The TSV setting changes the separator for both the header lines and the data lines.
            if (AppStartup.Network.WriteTSV) SpSeparatedStr = "\t";
            else SpSeparatedStr = ",";

            try
            {
                // CSVで写すフィールドの条件
                Func<SortedList<string, string>, string, string> RepHenkanList = (dic, key) => { if (dic != null && dic.ContainsKey(key)) return dic[key]; else return key; };
                Func<DataRowEditor, bool> okCheckNoSeiban = (BUB) =>
                {
                    return BUB.CheckCanPrintNoSeiban();
                };
                // Besides returning the caption map, this fills visibleColumns as a side effect.
                // When frm is null or no caption list is granted, visibleColumns stays empty, and
                // only WriteAllField lets table columns through.
                Func<DataEntryForm, Dictionary<string, string>> fldCaptionListFunc = frm =>
                {
                    Dictionary<string, string> Result = null;
                    if (frm != null)
                    {
                        DJIPmu Kgs = frm.GetItemKengen();
                        Kgs.MyKengen.TryGetValue(TFormItemKbn.fikFieldCaptionList, out string kngn);
                        if (kngn.Length > 0)
                        {
                            Result = sqlHelper.GetDataFromKengen(kngn);
                            visibleColumns.AddRange(sqlHelper.GetDataFromKengen(kngn, true, false).Keys);
                        }
                    }
                    return Result;
                };
                Func<Dictionary<string, string>, string, string> RepCaptionList = (dic, key) => { if (dic != null && dic.ContainsKey(key)) return dic[key]; else return key; };

                AppGlobals.TextReadWrite = true;        // TWのtsvを変更させない
                // NowPrinting is true only when the file name ends with one of the five configured
                // print file names.
                AppGlobals.NowPrinting = (FileName.EndsWith(AppStartup.Network.ExcelPrintFileNameDenp)
                                || FileName.EndsWith(AppStartup.Network.ExcelPrintFileNameHiki)
                                || FileName.EndsWith(AppStartup.Network.ExcelPrintFileNamePick)
                                || FileName.EndsWith(AppStartup.Network.ExcelPrintFileNamePList)
                                || FileName.EndsWith(AppStartup.Network.ExcelPrintFileNameRece));
                AppGlobals.TextNoKanzan = !DoKanzan;

                DataRowEditor BUB = writedata;
                List<string> hdFldList = new();
                // For the item master form, the source is replaced by the joined dataset.
                // hdFldList receives the head-table fields that the field-definition lookup below
                // needs.
                if (frm == ItemMasterForm2.Instance)
                {
                    BUB = MakeItemHeadData(ItemMasterForm2.Instance, ref hdFldList);
                }

                // The counter is started only when none is showing. A non-empty abt then marks
                // that this call owns it, so only this call counts and stops it.
                if (!AppStartup.Counter.Visible)
                {
                    abt = MessageTranslator.TransMsg(26236);
                    AppStartup.Counter.Start(abt, BUB.Table.Rows.Count + 1, "", true);
                }

                // Returning here still runs the finally block, which resets the flags and stops
                // the counter started just above.
                if (Skip && File.Exists(FileName)) return -2;

                AppStartup.Transactions.InitializeKanzan(BUB, false);

                writer = (new StreamWriter(FileName, Append, EncodeType));

                if (AppStartup.Network.WriteFieldCaption && AppStartup.Network.WriteHeaderTitle)
                {
                    // 見出しの項目名と見出しを出力するかの確認メッセージダイアログ表示
                    string Msgstr = "";
                    Msgstr = appHelper.MakeSetteiMsg(MessageTranslator.TransMsg(39591), AppStartup.Pipeline.WriteFieldCaption);
                    Msgstr = appHelper.MakeSetteiMsg(Msgstr, AppStartup.Pipeline.WriteHeaderTitle) + "\r\n\r\n\r\n";
                    Msgstr = appHelper.MakeSetteiMsg(Msgstr + MessageTranslator.TransMsg(39592) + "  " + MessageTranslator.TransMsg(39593) + "\r\n\r\n" + MessageTranslator.TransMsg(39594) + " = ", AppStartup.Pipeline.WriteHeaderTitle, false);

                    // If the dialog returns true, header titles are turned off both for this call
                    // and in the network setting for later calls.
                    if (appHelper.MsgDlg(Msgstr))
                    {
                        AppStartup.Network.WriteHeaderTitle = false;
                        WriteHeaderTitle = false;
                    }
                }

                // The caption list is read only after the dialog, so headerTitleList follows the
                // user's answer.
                fldCaptionList = fldCaptionListFunc(frm);
                if (WriteHeaderTitle) headerTitleList = fldCaptionList;
                if (AppStartup.Network.WriteFieldCaption) fldNotCommentList = fldCaptionList;

                string line;
                string wk1, wk3, wk4;
                wk1 = "";
                wk3 = "";
                wk4 = "";

                // Builds the field line (wk1) and the caption line (wk4), each starting with a
                // separator. A column is included when WriteAllField is set or its upper-cased
                // name is visible, and MyKengenRW grants it. The same test is repeated for data
                // rows, so header and data columns line up.
                for (int i = 0; i < BUB.Table.Columns.Count; i++)
                {
                    if (WriteAllField || visibleColumns.Contains(BUB.Table.Columns[i].ColumnName.ToUpper()))
                    {
                        if (AppStartup.Sessions.MyKengenRW(BUB.Table.Columns[i].ColumnName) == true)
                        {
                            string hkln = RepHenkanList(HenkanList, BUB.Table.Columns[i].ColumnName);
                            fldAddList.Add(hkln);
                            // A caption replaces the name only when HenkanList left the name
                            // unchanged. If CODE maps to ITEMNO, ITEMNO is written. If it is
                            // unmapped and has a caption, the caption is written.
                            if (headerTitleList != null && BUB.Table.Columns[i].ColumnName == hkln)
                            {
                                hkln = RepCaptionList(headerTitleList, BUB.Table.Columns[i].ColumnName);
                            }
                            wk1 = wk1 + SpSeparatedStr + appHelper.AddQuotation(hkln, AppStartup.Network.DoQuote);

                            string wkfc = RepHenkanList(HenkanList, BUB.Table.Columns[i].ColumnName);
                            if (AppStartup.Network.WriteFieldCaption)
                            {
                                if (fldNotCommentList != null && BUB.Table.Columns[i].ColumnName == wkfc)
                                {
                                    wkfc = RepCaptionList(fldNotCommentList, BUB.Table.Columns[i].ColumnName);
                                }
                                wk4 = wk4 + SpSeparatedStr + appHelper.AddQuotation(wkfc, AppStartup.Network.DoQuote);
                            }
                        }
                    }
                }

                // ユーザSQL感じのWrite
                if (UserSQLList != null)
                {
                    // User-SQL columns are added after the table columns, with no MyKengenRW
                    // check. Keys already present as mapped table-column names in fldAddList are
                    // skipped. The visibility check uses the key as given, without upper-casing.
                    foreach (KeyValuePair<string, AlneNix.TUserSQL> kp in UserSQLList)
                    {
                        if (visibleColumns.Contains(kp.Key))
                        {
                            if (!fldAddList.Contains(kp.Key))
                            {
                                string hkln = RepHenkanList(HenkanList, kp.Key);
                                if (headerTitleList != null && kp.Key == hkln)
                                {
                                    hkln = RepCaptionList(headerTitleList, kp.Key);
                                }

                                wk1 = wk1 + SpSeparatedStr + appHelper.AddQuotation(hkln, AppStartup.Network.DoQuote);

                                string wkfc = RepHenkanList(HenkanList, kp.Key);
                                if (AppStartup.Network.WriteFieldCaption)
                                {
                                    if (fldNotCommentList != null && kp.Key == wkfc)
                                    {
                                        wkfc = RepCaptionList(fldNotCommentList, kp.Key);
                                    }
                                    wk4 = wk4 + SpSeparatedStr + appHelper.AddQuotation(wkfc, AppStartup.Network.DoQuote);
                                }
                            }
                        }
                    }
                }

                //    DKUBUを付ける
                if (WriteDKubu)
                {
                    // Prepending DKUBU consumes the leading separator. Data rows keep their own
                    // leading separator, so their first field, under DKUBU, is empty.
                    wk1 = appHelper.AddQuotation("DKUBU", AppStartup.Network.DoQuote) + wk1;
                    if (AppStartup.Network.WriteFieldCaption) wk4 = appHelper.AddQuotation(MessageTranslator.TransMsg(10737), AppStartup.Network.DoQuote) + wk4;
                }
                else
                {
                    // Drops the leading separator: ",A,B" becomes "A,B". With no columns at all,
                    // wk1 is empty, Remove throws, and the call returns -1.
                    wk1 = wk1.Remove(0, 1);
                    if (AppStartup.Network.WriteFieldCaption) wk4 = wk4.Remove(0, 1);
                }

                //   フィールドタイトル記入
                if (AppStartup.Network.WriteFieldCaption)
                {
                    writer.WriteLine(wk4);
                }
                writer.WriteLine(wk1);  // Header

                // The do/while runs the body at least once, so the row-count check below keeps an
                // empty table from producing a data line.
                BUB.First();
                do
                {
                    // With CheckNoSeiban set, rows that fail CheckCanPrintNoSeiban are skipped and
                    // not counted.
                    if (BUB.Table.Rows.Count > 0 && (!CheckNoSeiban || okCheckNoSeiban(BUB)))
                    {
                        line = "";
                        for (int j = 0; j < BUB.Table.Columns.Count; j++)
                        {
                            if (WriteAllField || visibleColumns.Contains(BUB.Table.Columns[j].ColumnName.ToUpper()))
                            {
                                if (AppStartup.Sessions.MyKengenRW(BUB.Table.Columns[j].ColumnName) == true)
                                {
                                    wk3 = BUB.GetStr(j);
                                    // 製造の「SKAKU/SDKAKU」が数字のみの場合職日付に変換する
                                    if (BUB.Table.TableName == AppStartup.SeikTbl) if (BUB.Table.Columns[j].ColumnName == "SKAKU" || BUB.Table.Columns[j].ColumnName == "SDKAKU") if (appHelper.ConvI(wk3) != 0) wk3 = appHelper.CutYMD19(appHelper.GetDate(appHelper.ConvI(wk3)));

                                    // 前残金はその日付から取得するように
                                    if (BUB.Table.TableName == AppStartup.ZOldTbl && BUB.Table.Columns[j].ColumnName == "ZENZAN" && AppStartup.Network.TextNoKanzan)
                                        wk3 = AppStartup.LedgerDb.GetZenzan(BUB.Code, BUB.Hokan, BUB.DateText).ToString();

                                    string fldNm = BUB.Table.Columns[j].ColumnName;

                                    FieldDef tf;
                                    // Fields added by MakeItemHeadData are looked up in the head
                                    // table's definition. All others come from BUB.tName, which
                                    // MakeItemHeadData sets to the item table.
                                    if ((frm == ItemMasterForm2.Instance) && hdFldList.Contains(fldNm))
                                    {
                                        tf = AppStartup.Teigi.GetTable(AppStartup.HeadTbl).GetField(fldNm);
                                    }
                                    else
                                    {
                                        tf = AppStartup.Teigi.GetTable(BUB.tName).GetField(fldNm);
                                    }

                                    TFieldTp fldtp = tf.Tp;
                                    // When the table definition has no type for the field, a
                                    // user-SQL entry of the same name supplies it.
                                    if (fldtp == TFieldTp.tpNon && UserSQLList != null)
                                    {
                                        if (UserSQLList.ContainsKey(fldNm))
                                        {
                                            fldtp = UserSQLList[fldNm].Tp;
                                        }
                                    }

                                    // Date types are always converted. Other types are converted
                                    // only when DoKanzan is set.
                                    if (DoKanzan ||
                                        TextExtensions.In(fldtp, TFieldTp.tpDate, TFieldTp.tpSDate, TFieldTp.tpEDate))
                                    {
                                        AppStartup.Transactions.EachGetText(BUB, fldtp, fldNm, ref wk3);
                                    }

                                    // String and date values are quoted. When quoting is off,
                                    // commas inside them are exchanged first so they do not split
                                    // the field.
                                    if (TextExtensions.In(BUB.Table.Columns[j].DataType.ToString(), "System.String", "System.DateTime"))
                                    {
                                        if (!AppStartup.Network.DoQuote) wk3 = appHelper.ExchangeComma(wk3);
                                        wk3 = appHelper.AddQuotation(wk3, AppStartup.Network.DoQuote);
                                    }
                                    // 数値でカンマ書くのも小数点扱いされてしまずのを経営管理せんよう
                                    if (BUB.Table.Columns[j].DataType.ToString() == "System.Decimal" && wk3.Contains(",") && !wk3.StartsWith("\"") && !wk3.EndsWith("\"")) wk3 = "\"" + wk3 + "\"";
                                    line = line + SpSeparatedStr + wk3;
                                }
                            }
                        }

                        // Each visible user-SQL column not already written runs its own query for
                        // this row. Every [FIELD] placeholder is replaced by that field's value
                        // from the row, so the export makes one query per row per column. For
                        // example, [QTY] holding 5 becomes 5 in the SQL text.
                        if (UserSQLList != null)
                        {
                            foreach (KeyValuePair<string, TUserSQL> kp in UserSQLList)
                            {
                                if (visibleColumns.Contains(kp.Key))
                                {
                                    if (!fldAddList.Contains(kp.Key))
                                    {
                                        string sqlstr, retstr;

                                        TUserSQL UserSQL = kp.Value;

                                        sqlstr = UserSQL.SQLStr;

                                        foreach (TFld_Type IK in UserSQL.OkikaeList)
                                        {
                                            // Only string-typed placeholders go through MojiIns.
                                            // Other values are inserted as raw text.
                                            if (IK.fType == AppGlobals.TFieldType.ftString)
                                                retstr = sqlHelper.MojiIns(BUB.GetStr(IK.Fld));
                                            else
                                                retstr = BUB.GetStr(IK.Fld);
                                            sqlstr = sqlstr.Replace("[" + IK.Fld + "]", retstr);
                                        }
                                        retstr = sqlHelper.GetStr(sqlstr);
                                        // Only tpDate results are converted. Other user-SQL
                                        // results are written as the query returned them.
                                        if (UserSQL.Tp == TFieldTp.tpDate)
                                        {
                                            AppStartup.Transactions.EachGetText(BUB, UserSQL.Tp, kp.Key, ref retstr);
                                        }
                                        line = line + SpSeparatedStr + appHelper.AddQuotation(retstr, AppStartup.Network.DoQuote);
                                    }
                                }
                            }
                        }

                        // Without DKUBU, the leading separator is dropped, as in the header.
                        if (!WriteDKubu) line = line.Remove(0, 1);
                        line = appHelper.ExchangeCRLF(line);
                        writer.WriteLine(line);
                        // rcd counts only the lines actually written, which is the positive result
                        // callers compare against zero.
                        rcd++;
                        if (TextExtensions.isNotNull(abt)) AppStartup.Counter.Count();
                    }
                } while (BUB.Next());
            }
            catch (Exception e)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29126) + FileName + MessageTranslator.TransMsg(29127), e);
                rcd = -1;
            }
            finally
            {
                // TextNoKanzan is reset to the network setting, not to its value before the call.
                // NowPrinting and TextReadWrite are set back to false.
                AppGlobals.TextNoKanzan = AppStartup.Network.TextNoKanzan;
                AppGlobals.NowPrinting = false;
                AppGlobals.TextReadWrite = false;
                if (writer != null) writer.Close();
                if (TextExtensions.isNotNull(abt)) AppStartup.Counter.Stop();
            }
            return rcd;
        }

        /// <summary>
        /// Builds a dataset from the sub DataHouse's active query, left-joining the main
        /// DataHouse's query as addHd on CODE. Every main column except CODE and NAME is added, and
        /// TREE/LVL are also left out when BtnKousei00 is checked. New names are appended to
        /// hdFldList without duplicates, and WriteCSV uses that list.
        /// </summary>
        public DataRowEditor MakeItemHeadData(ItemMasterForm2 frm, ref List<string> hdFldList)
        {
            DataHouseControl mDh = frm.MainDh;
            DataHouseControl sDh = frm.SubDh;

            foreach (DataColumn dc in mDh.Database.Table.Columns)
            {
                if (TextExtensions.NotIn(dc.ColumnName, "CODE", "NAME"))
                {
                    if (!frm.BtnKousei00.Checked || !TextExtensions.In(dc.ColumnName.ToUpper(), "TREE", "LVL"))
                    {
                        if (!hdFldList.Contains(dc.ColumnName))
                        {
                            hdFldList.Add(dc.ColumnName);
                        }
                    }
                }
            }
            string addFldStr = "";

            foreach (string fld in hdFldList)
            {
                addFldStr = addFldStr + "," + sqlHelper.AddBetumei("addHd.", fld);
            }

            // The join links the sub query's alias (Betumei) to the CODE column of the wrapped
            // main query.
            string tblJoinStr = " left join " + appHelper.Kakko(mDh.SelectOrgStr + mDh.FromOrgStr) + " addHd on " + sDh.Betumei + "CODE=addHd.CODE ";


            string fromStr;
            // The join is placed just before the comma-joined saiki source, so it follows the
            // table whose alias it uses. When no saiki source is present, it is appended to the
            // end of the FROM text.
            if (sDh.FromActStr.Contains(",(Select distinct saiki.kocode,saiki.oya,Min(kai) as kai,Min(saiki.tree) as tree,Max(saiki.lvl) as lvl from saiki group by kocode,oya) saiki "))
            {
                fromStr = sDh.FromActStr.Replace(",(Select distinct saiki.kocode,saiki.oya,Min(kai) as kai,Min(saiki.tree) as tree,Max(saiki.lvl) as lvl from saiki group by kocode,oya) saiki ", tblJoinStr + ",(Select distinct saiki.kocode,saiki.oya,Min(kai) as kai,Min(saiki.tree) as tree,Max(saiki.lvl) as lvl from saiki group by kocode,oya) saiki ");
            }
            else if (sDh.FromActStr.Contains(",saiki"))
            {
                // Replace acts on every occurrence of ",saiki" in the FROM text.
                fromStr = sDh.FromActStr.Replace(",saiki", tblJoinStr + ",saiki");
            }
            else
            {
                fromStr = sDh.FromActStr + tblJoinStr;
            }

            // The clauses are joined in SQL order, with the added head fields at the end of the
            // select list. The Having parts come from the Org and Work strings, not the Act ones.
            string DataSetSql = sDh.SelectActStr + addFldStr + "\r\n"
                + fromStr + "\r\n"
                + sDh.WhereActStr + "\r\n"
                + sDh.UnionActStr + "\r\n"
                + sDh.GroupByActStr + "\r\n"
                + sDh.HavingOrgStr + "\r\n"
                + sDh.HavingWorkStr + "\r\n"
                + sDh.OrderByActStr;

            DataRowEditor BUB = new();
            BUB.GetSQL(DataSetSql);
            // tName is set to the item table so WriteCSV looks up non-head fields there.
            BUB.tName = AppStartup.ItemTbl;
            return BUB;
        }

        /// <summary>
        /// Takes one token from fields per pass until none remain and gives one double-quoted value
        /// per token. The fixed names read from the slip or item record, user-SQL names run a
        /// query, and any other name gives an empty value. For example, CODE, KVOL and an unknown
        /// XYZ give three quoted values, the last one empty.
        /// </summary>
        private string BuildCsvValues(string fields, SortedList<string, TUserSQL> userSqlList, SlipTable slip, TItemMemoryRc itemRecord)
        {
            string AAA = "";
            string wk = fields;
            string fldBuf = "";
            while (TextExtensions.isNotNull(wk))
            {
                fldBuf = appHelper.CutStr(ref wk);
                if (fldBuf == "CODE")
                    AAA = sqlHelper.PlusComma(AAA) + "\"" + slip.Code + "\"";
                else if (fldBuf == "NAME")
                    AAA = sqlHelper.PlusComma(AAA) + "\"" + itemRecord.Name + "\"";
                else if (fldBuf == "BUNR")
                    AAA = sqlHelper.PlusComma(AAA) + "\"" + itemRecord.Bunr + "\"";
                else if (fldBuf == "VCODE")
                    AAA = sqlHelper.PlusComma(AAA) + "\"" + slip.VCode + "\"";
                else if (fldBuf == "NDATE")
                    AAA = sqlHelper.PlusComma(AAA) + "\"" + appHelper.ShowDateFormat(slip.NDate) + "\"";
                else if (fldBuf == "KVOL")
                    AAA = sqlHelper.PlusComma(AAA) + "\"" + slip.KeyVolume.ToString() + "\"";
                else if (userSqlList.Keys.Contains(fldBuf))
                {
                    string sqlstr;
                    string fldstr = "";
                    string retstr = "";
                    // UserSQL
                    foreach (KeyValuePair<string, TUserSQL> kp in userSqlList)
                    {
                        if (fldBuf == kp.Key)
                        {
                            TUserSQL UserSQL = kp.Value;

                            sqlstr = UserSQL.SQLStr;

                            foreach (TFld_Type IK in UserSQL.OkikaeList)
                            {
                                // Placeholder values come from the slip's current row and always
                                // pass through MojiIns, whatever their type.
                                fldstr = slip.Table.Rows[slip.CurrentIndex][IK.Fld].ToString();
                                sqlstr = sqlstr.Replace("[" + IK.Fld + "]", sqlHelper.MojiIns(fldstr));
                            }
                            retstr = sqlHelper.GetStr(sqlstr);
                            AAA = sqlHelper.PlusComma(AAA) + "\"" + retstr + "\"";
                        }
                    }
                }
                else
                {
                    AAA = sqlHelper.PlusComma(AAA) + "\"\"";
                }
            }
            return AAA;
        }
    }
}
