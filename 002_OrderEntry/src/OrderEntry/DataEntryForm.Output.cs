/*
 * Exports the active grid's data to Excel, transposed CSV, plain CSV or XML files, and runs the
 * form's list-print, calendar and ten-key pop-up panels. OutPutFile is the single export path that
 * the four menu handlers call with a mode number, and MakeUserSqlList supplies it with the merged
 * user SQL definitions. The print panel is opened by ShowPrintPanel, which must make it visible
 * before LoadPrintSettings fills it, and OnPrintClicked saves those settings and then prints. The
 * calendar and ten-key panels record their target control in the panel's Tag when they open, and
 * the later button handlers read that Tag back. Panel closing, the drop-down-list switch and the
 * caption buttons complete the partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using AlneNix;
using NonMailNet;
using System.Net.NetworkInformation;
using System.Diagnostics;
using ClosedXML.Excel;

namespace OrderEntry {
    public partial class DataEntryForm : DockContent {

        /// <summary>
        /// Checks permission and that there is data, lets the user pick a folder, builds the file
        /// name, confirms any overwrite, writes the file in the chosen format, logs the result and
        /// offers to save the folder as the new default. grid, when given, is used for the empty
        /// check and for mode 1. tn replaces the data-house name in the title. AlterData, when
        /// given, is used for the empty check and replaces the table built for mode 2.
        /// </summary>
        protected void OutPutFile(int FileMode, EnhancedGrid grid = null, string tn = null, DataRowEditor AlterData = null) {
            /*
            ファイルモード
            定数0 = Excelファイル出力
            定数1 = 行列転換 CSVファイル出力
            定数2 = text（comma delimited）ファイル出力
            定数3 = XML形式出力
            */
            FuncItem func = FindOutputDataFunc(ThisFunc.ParentFunc);

            // With no output function found, a form named XTableVw goes on. A form named XMngeVw
            // goes on only if the user has read/write rights on the OutPutDataKanriLog field. Any
            // other form gets a message and stops.
            if (func == null && !TextExtensions.In(Name, "XTableVw")) {
                if (!TextExtensions.In(Name, "XMngeVw") || !PermissionChecker.MyKengenRW(Fields.OutPutDataKanriLog)) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(31177));
                    return;
                }
            }

            if (!PermissionChecker.MyKengenRW(func)) {
                UiMessages.MsgS(MessageTranslator.TransMsg(31178));
                return;
            }

            // The empty check picks one source in this order: a passed grid with zero rows, then a
            // passed AlterData with no record, then the form's ActiveData.
            if (grid != null) {
                if (grid.Rows.Count == 0) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(31179));
                    return;
                }
            }
            else {
                if (TextExtensions.isNotNull(AlterData)) {
                    if (!AlterData.ExistRecord) {
                        UiMessages.MsgS(MessageTranslator.TransMsg(31179));
                        return;
                    }
                }
                else {
                    // The empty branch is intentional. A QListP form whose data house holds
                    // records skips the ActiveData check.
                    if (TextExtensions.In(Name, "QListP") && TextExtensions.isNotNull(ActiveDh.Database) && ActiveDh.Database.RecordCount != 0) {
                    }
                    else {
                        if (!ActiveData.ExistRecord) {
                            UiMessages.MsgS(MessageTranslator.TransMsg(31179));
                            return;
                        }
                    }
                }
            }

            string Dir = SystemSettings.OutputFileDirectory;

            // A missing default folder only raises a warning. Execution continues and the folder
            // dialog below still starts from that path.
            if (!Directory.Exists(Dir)) {
                UiMessages.MsgS(MessageTranslator.TransMsg(33560) + "\r\n\"" + Dir + "\"");
            }

            string Ext;
            string FileName;
            string Title;

            // In auto-task mode no dialog or overwrite prompt appears, and the file goes to the
            // configured folder.
            if (!AppGlobals.AutoTask.On) {
                FolderBrowserDialog fldr = new FolderBrowserDialog();
                fldr.Description = MessageTranslator.TransMsg(29699) + "\r\n" + MessageTranslator.TransMsg(29688) + Dir;

                // If the Desktop special folder resolves to an empty path, the browser is rooted
                // at the physical DesktopDirectory instead.
                if(TextExtensions.isNull(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))) {
                    fldr.RootFolder = Environment.SpecialFolder.DesktopDirectory;
                }
                else {
                    fldr.RootFolder = Environment.SpecialFolder.Desktop;
                }

                fldr.SelectedPath = Dir;
                if (fldr.ShowDialog() == DialogResult.OK) {
                    Dir = fldr.SelectedPath;
                    // The chosen folder is stored in the user's settings under
                    // TextFile/WriteFolder. Cancelling the dialog returns before any file or
                    // transaction work.
                    CommonLib.SetTxt(AppGlobals.MyUserID, "TextFile", "WriteFolder", Dir);
                }
                else {
                    return;
                }
            }

            try {
                // Mode 0 gives ".XLSX", or ".XLS" when OutputExcelFileType is 0. Modes 1 and 2
                // give ".CSV", mode 3 gives ".XML", and any other mode gives no extension.
                if (TextExtensions.In(FileMode, 0)) {
                    Ext = ".XLSX";
                    if (SystemSettings.OutputExcelFileType == 0) {
                        Ext = ".XLS";
                    }
                }
                else if (TextExtensions.In(FileMode, 1)) {
                    Ext = ".CSV";
                }
                else if (TextExtensions.In(FileMode, 2)) {
                    Ext = ".CSV";
                }
                else if (TextExtensions.In(FileMode, 3)) {
                    Ext = ".XML";
                }
                else {
                    Ext = "";
                }

                // For the two text modes the extension can come from TextFileExt, with a dot added
                // when it lacks one, so "txt" becomes ".txt".
                if (TextExtensions.In(FileMode, 1, 2)) {
                    if (SystemSettings.UseDefaultExt) {
                        Ext = SystemSettings.TextFileExt;
                        if (!Ext.StartsWith(".")) {
                            Ext = "." + Ext;
                        }
                    }
                }

                // The title is the button caption plus tn when tn is given. Otherwise modes 0 and
                // 1 add the data-house name, and modes 2 and 3 use the caption alone.
                if (TextExtensions.isNotNull(tn)) {
                    Title = BtnTitle00.Text + tn;
                }
                else
                if (TextExtensions.In(FileMode, 0, 1)) {
                    Title = BtnTitle00.Text + ActiveDh.Name;
                }
                else {
                    Title = BtnTitle00.Text;
                }

                // Parentheses are flattened so that "List(A)" becomes "List_A".
                Title = Title.Replace("(", "_");
                Title = Title.Replace(")", "");

                if (!Dir.EndsWith("\\")) {
                    Dir += "\\";
                }

                // Characters not allowed in a file name are replaced with "_" across the title and
                // extension together.
                FileName = Dir +  UiMessages.ReplaceNotAvailableCharsForFileName(Title + Ext, "_");

                if (!AppGlobals.AutoTask.On) {
                    string msg;
                    // The prompt text depends on whether the file already exists. Declining
                    // returns before anything is written, and accepting deletes any existing file
                    // first.
                    if (File.Exists(FileName)) {
                        msg = MessageTranslator.TransMsg(31180) + "\r\n" + MessageTranslator.TransMsg(31181);
                    }
                    else {
                        msg = MessageTranslator.TransMsg(31182);
                    }
                    if (!UiMessages.MsgDlg(msg + "\r\n" + FileName)) {
                        return;
                    }
                    File.Delete(FileName);
                }

                // This flag stays set for the whole export. The finally block clears it and closes
                // the TextWriteForm created below, even on failure.
                AppGlobals.TextReadWrite = true;

                // The conversion list is filled by a fresh TextWriteForm and handed to the CSV and
                // XML writers. Calendar entries are added only when the database table is SeikTbl.
                SortedList<string, string> FugoHenkan = new SortedList<string, string>();
                TextWriteForm.MainForm = new TextWriteForm();
                TextWriteForm.MainForm.MakeHeankanList(FugoHenkan);
                if (ActiveDh.Database.tName != null && ActiveDh.Database.tName == AppStartup.SeikTbl) {
                    TextWriteForm.MainForm.MakeCaleHenkanList(FugoHenkan);
                }
                // kanzan is the inverse of TextNoKanzan and is passed to the mode 2 and mode 3
                // writers.
                bool kanzan = !SystemSettings.TextNoKanzan;


                // The table is given the main table name so that the log entry written after the
                // export reports it.
                ActiveDh.Database.Table.TableName = ActiveDh.MainTblStr;

                // All writing happens between BeginTrans and EndTrans under the same label. The
                // catch block passes any exception to RBTransErr with that label instead.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(26237));

                // hc holds the written count that is reported in the log line.
                int hc = 0;

                // Calculated fields are refreshed before every grid-based export. XML mode skips
                // this step.
                if (TextExtensions.In(FileMode, 0, 1, 2)) {
                    ActiveDh.CallCalcFields();
                }

                if (FileMode == 0) {
                    /*
                     Excel形式
                    */
                    TFileType kind = TFileType.xlsx;
                    if (SystemSettings.OutputExcelFileType == 0) {
                        kind = TFileType.xls;
                    }

                    Title = UiMessages.ReplaceNotAvailableCharsForFileName(Title, "_");
                    // The .xls path gathers the DataPropertyName of every hidden column and lets
                    // SaveTo write the grid directly, deleting any existing file.
                    if (SystemSettings.OutputExcelFileType == 0) {        //.xls
						List<string> invisibleFieldNameList = new List<string>();
						for (int i = ActiveDh.Grid.Columns.Count-1; i >= 0; i--) {
							if (!ActiveDh.Grid.Columns[i].Visible) {
								invisibleFieldNameList.Add(ActiveDh.Grid.Columns[i].DataPropertyName);
							}
						}

                        UiMessages.SaveTo(ActiveDh.Grid, kind, Dir, Title + Ext, Title, AppUtilities.TFileExistMode.DeleteFile, invisibleFieldNameList);
                    }
                    else if(SystemSettings.OutputExcelFileType == 1) {       //.xlsx

                        var dt = new DataTable();
                        for (int i = 0; i < ActiveDh.Grid.Columns.Count; i++) {
                            string fieldName = ActiveDh.Grid.Columns[i].DataPropertyName;
                            dt.Columns.Add(fieldName);
                        }

						//項目名称行　ヘッダー行を出力
						if (AppStartup.Network.WriteFieldCaption) {
					        var dr0 = dt.NewRow();
                            //datagridviewの列名での投入　csv writeと異なる処理

                            int colDateIndex = 0;
                            for (int i = 0; i < ActiveDh.Grid.Columns.Count; i++) {
							    DataGridViewColumn col = ActiveDh.Grid.Columns[i];
                                if(dt.Columns.Contains(col.DataPropertyName)){
                                    // When the title contains translated text 772 and a column
                                    // name is "PV" or "TM" followed by an integer, the header
                                    // becomes that date instead. For example, "PV3" shows the
                                    // formatted GetDate(3).
                                    if(Title.Contains(MessageTranslator.TransMsg(772)) &&
                               TextExtensions.In(TextExtensions.Substr(col.DataPropertyName,0,2), "PV", "TM") &&
                               Int32.TryParse(TextExtensions.Substr(col.DataPropertyName,2), out colDateIndex)) {
                                        dr0[i] = AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDate(colDateIndex));
                                    }
                                    else {
                                        dr0[i] = col.HeaderText.Replace("\r\n", "/");
                                    }
                                }
                            }
							dt.Rows.Add(dr0);
						}

                        // Cells are copied by position, so column j of the table matches grid
                        // column j. This holds only because hidden columns are removed afterwards.
                        for (int i = 0; i < ActiveDh.Grid.Rows.Count; i++) {
                            var dr = dt.NewRow();
                            for (int j = 0; j < ActiveDh.Grid.Columns.Count; j++) {
                                dr[j] = ActiveDh.Grid.Rows[i].Cells[j].Value;
                            }
                            dt.Rows.Add(dr);
                        }
						// Hidden columns are dropped from last to first, so removing one does not
						// shift the indexes still to be visited.
						for (int i = ActiveDh.Grid.Columns.Count-1; i >= 0;i--) {
							if (!ActiveDh.Grid.Columns[i].Visible) {
								dt.Columns.RemoveAt(i);
							}
						}
                        
                        UiMessages.SaveByCXML(dt, FileName, Name + ActiveDh.Name, false);

                    }
                    // For Excel, the logged count is the row count of the database table rather
                    // than the number of rows written to the sheet.
                    hc = ActiveDh.Database.Table.Rows.Count;
                }
                else if (FileMode == 1) {
                    /*
                     行列転換 CSVファイル
                    */
                    if (grid != null) {
                        // Mode 1 writes the passed grid if there is one, otherwise the active
                        // grid, and takes the count that WriteCSV returns.
                        hc = grid.WriteCSV(FileName, FugoHenkan, null, false, true, UiMessages.GetEncodingFromName(SystemSettings.PrintCSVFileEncode), false, false, "", "", false, "", 0, SystemSettings.WriteHeaderTitle);
                    }
                    else {
                        hc = ActiveDh.Grid.WriteCSV(FileName, FugoHenkan, null, false, true, UiMessages.GetEncodingFromName(SystemSettings.PrintCSVFileEncode), false, false, "", "", false, "", 0, SystemSettings.WriteHeaderTitle);
                    }
                }
                else if (FileMode == 2) {
                    /*
                     普通のCSVファイル
                    */
                    SortedList<string, TUserSQL> UserSQLList = MakeUserSqlList(ActiveDh);

                    // Without AlterData, an editor is built for the main table. MngeTbl uses
                    // MngeData2 on ReportDb. Otherwise a type resolved by GetAllDataType is
                    // created through its parameterless constructor, and if none is found a plain
                    // editor on LedgerDb is used and isTxTable is cleared.
                    if (TextExtensions.isNull(AlterData)) {
                        DataRowEditor Data = null;
                        Type typ = null;
                        if (ActiveDh.MainTblStr == AppStartup.MngeTbl) {
                            Data = new MngeData2(AppStartup.ReportDb);
                            Data.tName = ActiveDh.MainTblStr;
                        }
                        else {
                            if (ActiveDh.MainTblStr != "") {
                                typ = UiMessages.GetAllDataType(ActiveDh.MainTblStr);
                            }
                            if (typ != null) {
                                Data = (DataRowEditor)Activator.CreateInstance(typ);
                                Data.tName = ActiveDh.MainTblStr;
                            }
                            else {
                                Data = new DataRowEditor(AppStartup.LedgerDb);
                                Data.tName = ActiveDh.MainTblStr;
                                ActiveDh.isTxTable = false;
                            }
                        }
                        // The editor gets a DataTable.Copy of the grid's table, so the writer
                        // works on separate rows.
                        Data.Table = ActiveDh.Database.Table.Copy();
                        hc = ClickInvoker.WriteCSV(this, Data, FileName, FugoHenkan, false, kanzan, 
                            UiMessages.GetEncodingFromName(SystemSettings.PrintCSVFileEncode), false, false, false, UserSQLList, AppStartup.Network.WriteHeaderTitle);
                    }
                    else {
                        hc = ClickInvoker.WriteCSV(this, AlterData, FileName, FugoHenkan, false, kanzan, 
                            UiMessages.GetEncodingFromName(SystemSettings.PrintCSVFileEncode), false, false, false, UserSQLList, AppStartup.Network.WriteHeaderTitle);
                    }
                }
                else if (FileMode == 3) {
                    /*
                     拡張マークアップ言語(XML)
                    */
                    Dictionary<string, string> HeaderCaption = new Dictionary<string, string>();

                    // Header1List collects visible column names in first-seen order from every
                    // data house on the owner form that shares the main table. When the owner is
                    // ItemMasterForm2, every data house is included. The XML writer emits these
                    // columns.
                    List<string> Header1List = new List<string>();
                    List<string> FieldOrderList = new List<string>();

                    // The editor starts empty. Only the ItemMasterForm2 instance replaces it with
                    // item-head data, which also fills FieldOrderList.
                    DataRowEditor ItemHeadData = new DataRowEditor();
                    if (this == ItemMasterForm2.Instance) {
                        ItemHeadData = ClickInvoker.MakeItemHeadData(ItemMasterForm2.Instance, ref FieldOrderList);
                    }

                    foreach (DataHouseControl ftdh in ActiveDh.OwnerFrm.DhList) {
                        if (ftdh.MainTblStr == ActiveDh.MainTblStr || ActiveDh.OwnerFrm == ItemMasterForm2.Instance) {
                            foreach (DataGridViewColumn col in ftdh.Grid.Columns) {
                                if (!HeaderCaption.ContainsKey(col.DataPropertyName)) {
                                    HeaderCaption.Add(col.DataPropertyName, col.HeaderText.Replace("\r\n", "/"));
                                }
                                if (col.Visible) {
                                    if (!Header1List.Contains(col.DataPropertyName)) {
                                        Header1List.Add(col.DataPropertyName);
                                    }
                                }
                            }
                        }
                    }
                    // When there is no item-head data, the editor is built exactly as in mode 2.
                    // This local ActiveData hides the form's ActiveData member inside this block.
                    if (ItemHeadData.RecordCount == 0) {
                        DataRowEditor ActiveData = null;
                        Type typ = null;
                        if (ActiveDh.MainTblStr == AppStartup.MngeTbl) {
                            ActiveData = new MngeData2(AppStartup.ReportDb);
                            ActiveData.tName = ActiveDh.MainTblStr;
                        }
                        else {
                            if (ActiveDh.MainTblStr != "") {
                                typ = UiMessages.GetAllDataType(ActiveDh.MainTblStr);
                            }
                            if (typ != null) {
                                ActiveData = (DataRowEditor)Activator.CreateInstance(typ);
                                ActiveData.tName = ActiveDh.MainTblStr;
                            }
                            else {
                                ActiveData = new DataRowEditor(AppStartup.LedgerDb);
                                ActiveData.tName = ActiveDh.MainTblStr;
                                ActiveDh.isTxTable = false;
                            }
                        }
                        ActiveData.Table = ActiveDh.Database.Table.Copy();
                        hc = ActiveData.WriteXML(FileName, FugoHenkan, Title, false, kanzan, Encoding.UTF8, Header1List);
                    }
                    else {
                        hc = ItemHeadData.WriteXML(FileName, FugoHenkan, Title, false, kanzan, Encoding.UTF8, Header1List);
                    }


                }

                // Success is judged only by whether the file exists. On success the log records
                // the table name, the count and the path.
                if (!File.Exists(FileName)) {
                    UiMessages.MsgBox(MessageTranslator.TransMsg(39229));
                }
                else {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(26236), MessageTranslator.TransMsg(22744) + ActiveDh.Database.Table.TableName + MessageTranslator.TransMsg(36629) + hc.ToString() + MessageTranslator.TransMsg(36630) + FileName, true);
                    UiMessages.MsgEnd(AppGlobals.EndMsg);
                }

                // EndTrans runs whether or not the file was found.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(26237));

                // If the user picked a folder other than the default, they are asked whether to
                // make it the default. Declining returns, and the finally block still runs.
                if (Dir != SystemSettings.OutputFileDirectory) {
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33561))) {
                        return;
                    }
                    SystemSettings.OutputFileDirectory = Dir;
                }

            }
            catch (Exception e) {
                // The exception ends the export without a further message from this method, after
                // the transaction handling.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(26237), e); return;
            }
            finally {
                AppGlobals.TextReadWrite = false;
                if (TextWriteForm.MainForm != null) {
                    TextWriteForm.MainForm.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds the omitted-field list from the text box by taking pieces with CutStr until the
        /// text is empty and keeping only the first copy of each. The list is written back as comma
        /// text and stored per data house under "PrintOmitField".
        /// </summary>
        void SavePrintSettings() {
            List<string> HeaderList = new List<string>();
            string cola;
            string tmpOmitWord = boxTextBox.Text;
            while (TextExtensions.isNotNull(tmpOmitWord)) {
                cola = UiMessages.CutStr(ref tmpOmitWord);
                if (!HeaderList.Contains(cola)) {
                    HeaderList.Add(cola);
                }
            }
            tmpOmitWord = TextExtensions.CommaText(HeaderList);
            boxTextBox.Text = tmpOmitWord;
            AppStartup.ClientDb.SetTxt(AppGlobals.MyUserID, Name, ActiveDh.Name + "PrintOmitField", boxTextBox.Text);

            //列幅反映
            if (boxPicker._ItemIndex == 1) {
                string valwidth = "";
                for (int i = 0; i < ActiveDh.Grid.ColumnCount; i++) {
                    valwidth = valwidth + "," + ActiveDh.Grid.Columns[i].Width.ToString();
                }
                valwidth = TextExtensions.RemoveStart(valwidth, 1);

                AppStartup.ClientDb.SetTxt(AppGlobals.MyUserID, Name, ActiveDh.Name + "PrintColumnWidth", valwidth);

            }

        }

        /// <summary>
        /// Only boxButton4 and boxButton2 print, and the bool passed to StartIchiranPrint is true
        /// for boxButton2. With picker index 0 the saved widths in pendingText are used. These are
        /// read before SavePrintSettings, which with index 1 overwrites them with the current
        /// widths. Every click hides the panel.
        /// </summary>
        void OnPrintClicked(object sender, EventArgs e) {
            if (TextExtensions.In(sender, boxButton4, boxButton2)) {
                AppGlobals.NowPrinting = true;
                string putdata = "";
                if (boxPicker.Enabled && boxPicker._ItemIndex == 0) {
                    putdata = pendingText;
                }
                SavePrintSettings();
                ActiveDh.CallCalcFields();

                TreePrinter PrintFrm = new TreePrinter(-1);
                // The printing and cell-formatting flags are set only for the duration of the
                // print call.
                ActiveDh.ForceCellFormatingFlg = true;
                PrintFrm.StartIchiranPrint(ActiveDh.Grid, sender == boxButton2, boxTextBox.Text, putdata, ActiveDh.TabTitleStr);
                ActiveDh.ForceCellFormatingFlg = false;
                AppGlobals.NowPrinting = false;
            }

            boxPanel.Visible = false;
        }

        /// <summary>
        /// Does nothing unless the panel is visible. The stored omit list, or translated text 39953
        /// by default, fills the text box. An empty width setting forces index 1 and disables the
        /// picker, so index 0 can only be chosen once widths have been saved.
        /// </summary>
        void LoadPrintSettings() {
            if (boxPanel.Visible) {
                boxTextBox.Text = AppStartup.ClientDb.GetTxt(Name, ActiveDh.Name + "PrintOmitField", MessageTranslator.TransMsg(39953));
                pendingText = AppStartup.ClientDb.GetTxt(Name, ActiveDh.Name + "PrintColumnWidth", "");//列幅

                if (TextExtensions.isNull(pendingText)) {
                    boxPicker._ItemIndex = 1;
                }
                boxPicker.Enabled = TextExtensions.isNotNull(pendingText);

                if (FrmCnt.UseTabCnt) {
                    boxPanel.Header.BtnTitle.Text = ActiveDh.TabTitleStr + MessageTranslator.TransMsg(39954);
                }
                else {
                    boxPanel.Header.BtnTitle.Text = MessageTranslator.TransMsg(39940);
                }
            }
        }

        /// <summary>
        /// The QListP exception matches the one in OutPutFile. The panel is switched on before
        /// LoadPrintSettings runs because that method checks Visible.
        /// </summary>
        void ShowPrintPanel(object sender, EventArgs e) {
            if (TextExtensions.In(Name, "QListP") && TextExtensions.isNotNull(ActiveDh.Database) && ActiveDh.Database.RecordCount != 0) {
            }
            else {
                if (!ActiveDh.Database.ExistRecord) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(39992));
                    return;
                }
            }
            boxPanel.Switch(boxButton4);
            LoadPrintSettings();
        }

        /// <summary>
        /// Appends the current column's header with a leading comma. Any duplicate this creates is
        /// removed the next time the settings are saved.
        /// </summary>
        void AppendCurrentColumn(object sender, EventArgs e) {
            if (ActiveDh.Grid.CurrentCell != null) {
                boxTextBox.Text = boxTextBox.Text + "," + ActiveDh.Grid.Columns[ActiveDh.Grid.CurrentCell.ColumnIndex].HeaderText;
            }
        }

        /// <summary>
        /// Merges the user SQL entries of every data house on the owner form that shares activeDh's
        /// main table, keeping the first entry for each key. Entries whose field type in activeDh
        /// is "3" get Tp set to tpDate. A null activeDh returns null.
        /// </summary>
        public SortedList<string, TUserSQL> MakeUserSqlList(DataHouseControl activeDh) {
            if (activeDh == null) return null;
            SortedList<string, TUserSQL> UserSQLList = new SortedList<string, TUserSQL>();
            foreach (DataHouseControl ftdh in activeDh.OwnerFrm.DhList) {
                if (activeDh.MainTblStr == ftdh.MainTblStr) {
                    foreach (KeyValuePair<string, TUserSQL> kvp in ftdh.UserSQLList) {
                        if (!UserSQLList.ContainsKey(kvp.Key)) {
                            TUserSQL us = kvp.Value;
                            if (activeDh.FieldtypeList.ContainsKey(kvp.Key)) {
                                if (activeDh.FieldtypeList[kvp.Key] == "3") {
                                    us.Tp = TFieldTp.tpDate;
                                }
                            }

                            UserSQLList.Add(kvp.Key, us);
                        }
                    }
                }
            }
            return UserSQLList;
        }

        /// <summary>
        /// The four menu handlers map to modes 0 to 3 of OutPutFile: Excel, transposed CSV, plain
        /// CSV and XML.
        /// </summary>
        void OnMenuTabExcelClick(object sender, EventArgs e) {
            OutPutFile(0);
        }

        public virtual void On_MenuTabCSV_Click(object sender, EventArgs e) {
            OutPutFile(1);
        }
        void OnMenuTabUserSqlClick(object sender, EventArgs e) {
            OutPutFile(2);
        }
        void OnMenuTabXmlClick(object sender, EventArgs e) {
            OutPutFile(3);
        }

        /// <summary>
        /// Toggles the calendar panel. When it becomes visible, the panel is sized with a 15-pixel
        /// margin: width is the calendar width plus 30, height is the calendar height plus 30 plus
        /// the header. The calendar is placed at left 15 and top header plus 10, since the integer
        /// 15*2/3 is 10.
        /// </summary>
        void ShowCalendarAt(Point location) {
            DPnlCale.Switch();
            if (DPnlCale.Visible) {
                int spcWidth = 15;
                DPnlCale.Width = Calendar.Width + spcWidth * 2;
                DPnlCale.Height = Calendar.Height + spcWidth * 2 + DPnlCale.Header.Height;
                Calendar.Left = spcWidth;
                Calendar.Top = DPnlCale.Header.Height + spcWidth * 2 / 3;
                _ = Size.Height;
                _ = ActiveDh.Grid.Size.Height;
                DPnlCale.Location = location;
            }
        }
        public void CaleSwitch(ToolStripTextBox edt, string Capt) {
            _ = Size.Height;
            _ = ActiveDh.Grid.Size.Height;
            // The tool-strip variant always opens at x 300, 20 pixels below the header panel.
            ShowCalendarAt(new Point(300, PnlHeader.Height + 20));
            if (DPnlCale.Visible) {
                SetCalendar(edt, Capt);
            }
        }

        public void CaleSwitch(EditDbControl edt) {
            // fh is the form height minus the grid height. For a 700-pixel form and a 400-pixel
            // grid, the panel opens at y 220, 60 pixels right of the edit control.
            int fh = Size.Height - ActiveDh.Grid.Size.Height;
            ShowCalendarAt(new Point(edt.Location.X + 60, fh - 80));
            if (DPnlCale.Visible) {
                SetCalendar(edt);
            }
        }


        #region DateTimePicker

        /// <summary>
        /// The target comes from the panel's Tag, and anything that is not an EditDbControl is cast
        /// to ToolStripTextBox. An edit control gets the formatted date, then validation, then
        /// macro recording. A tool-strip box gets the four-digit-year format. e is never read, so
        /// it may be null.
        /// </summary>
        public virtual void On_Calendar_DateSelected(object sender, DateRangeEventArgs e) {
            if (DPnlCale.Tag is EditDbControl) {
                EditDbControl edt = (EditDbControl)DPnlCale.Tag;
                string datestr = Calendar.SelectionStart.ToString("yyyyMMdd");
                datestr = UiMessages.SetYMD19S(datestr);
                edt.SetStrVal(UiMessages.ShowDateFormat(datestr));
                edt.CallValidating();
                ClickInvoker.WriteMacro(edt);

            }
            else {
                ToolStripTextBox edt = (ToolStripTextBox)DPnlCale.Tag;
                string datestr = Calendar.SelectionStart.ToString("yyyyMMdd");
                datestr = UiMessages.SetYMD19S(datestr);
                edt.Text = UiMessages.ShowDateFormatY4(datestr);
            }
        }

        /// <summary>
        /// Applies the current selection in the same way as a date click, then hides the panel.
        /// </summary>
        void OnCalendarOkClick(object sender, EventArgs e) {
            On_Calendar_DateSelected(sender, null);
            DPnlCale.Switch(false);
        }

        /// <summary>
        /// Resets the calendar to today by reading year, month and day from the first eight
        /// characters of Today19S. The panel stays open.
        /// </summary>
        public virtual void DPnlCale_BtnCancel_Click(object sender, EventArgs e) {
            DateTime at;
            at = new DateTime(UiMessages.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 0, 4)), UiMessages.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 4, 2)), UiMessages.ConvI(TextExtensions.Substr(AppGlobals.Today19S, 6, 2)));
            Calendar.SetDate(at);
        }


        /// <summary>
        /// Only acts while the panel is visible. It records the caption and target, then moves the
        /// calendar to the box's date unless the normalised value is one of the two listed strings.
        /// An impossible date makes the DateTime constructor throw, which is caught, so the
        /// calendar keeps its previous date.
        /// </summary>
        public void SetCalendar(ToolStripTextBox edt, string Capt) {
            if (DPnlCale.Visible) {
                DPnlCale._HeaderText = Capt;
                DPnlCale.Tag = edt;
                if (TextExtensions.isNotNull(edt.Text)) {
                    string tmpdate = UiMessages.SetDateFormat(edt.Text);
                    if (TextExtensions.NotIn(tmpdate, "000000011", "999999991")) {
                        try {
                            DateTime tmpDt = new DateTime(UiMessages.ConvI(TextExtensions.Substr(tmpdate, 0, 4)), UiMessages.ConvI(TextExtensions.Substr(tmpdate, 4, 2)), UiMessages.ConvI(TextExtensions.Substr(tmpdate, 6, 2)));
                            Calendar.SetDate(tmpDt);
                        }
                        catch (Exception) {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the tool-strip overload, taking the caption and value from the edit control.
        /// </summary>
        public void SetCalendar(EditDbControl edt) {
            if (DPnlCale.Visible) {
                DPnlCale._HeaderText = edt._Caption;
                DPnlCale.Tag = edt;
                if (TextExtensions.isNotNull(edt._StrVal)) {
                    string tmpdate = UiMessages.SetDateFormat(edt._StrVal);
                    if (TextExtensions.NotIn(tmpdate, "000000011", "999999991")) {
                        try {
                            DateTime tmpDt = new DateTime(UiMessages.ConvI(TextExtensions.Substr(tmpdate, 0, 4)), UiMessages.ConvI(TextExtensions.Substr(tmpdate, 4, 2)), UiMessages.ConvI(TextExtensions.Substr(tmpdate, 6, 2)));
                            Calendar.SetDate(tmpDt);
                        }
                        catch (Exception) {
                        }
                    }
                }
            }
        }
        #endregion  M0q01_DateCntrl_パネル DateTimePicker

        #region MOq02_Pnl10Key_パネル 10キー PNL 10KEY

        /// <summary>
        /// Toggles the ten-key panel. When it opens while keyInputBox is empty, the commit handler
        /// is attached to BtnDo. Set10Key then puts the caption in that box, so later openings with
        /// a non-empty caption do not attach the handler again.
        /// </summary>
        public void TenKeySwitch(EditDbControl edt) {
            DPnl10Key.Switch();
            if (DPnl10Key.Visible) {
                if (TextExtensions.isNull(keyInputBox.Text)) {
                    DPnl10Key.BtnDo.Click += new EventHandler(DPnl10Key_SetInptedNum);
                }
            }
            _ = Size.Height;
            _ = ActiveDh.Grid.Size.Height;
            Set10Key(edt);
            if (DPnl10Key.Visible) {
                DPnl10Key.BringToFront();
            }
        }

        /// <summary>
        /// Strips the first character when num contains "-" and adds "-" when ChangeMinus is true.
        /// For example, ("-12", false) gives "12" and ("12", true) gives "-12".
        /// </summary>
        public string FugouChange(string num, bool ChangeMinus) {
            string fugou = "";
            string KingakuStr = "";
            if (ChangeMinus) {
                fugou = "-";
            }
            else {
                fugou = "";
            }
            if (num.Contains("-")) {
                KingakuStr = TextExtensions.Substr(num, 1, num.Length);
            }
            else {
                KingakuStr = num;
            }
            return fugou + KingakuStr;
        }


        /// <summary>
        /// Edits the target control's value by button name. If the whole value is selected, it is
        /// cleared first so the key replaces it. Clear and backspace return early. A second "." or
        /// a "0" after a lone "0" is ignored. keypadButton6 flips the sign, swaps its own caption
        /// between "-" and "+", and appends nothing. Any other key appends its caption.
        /// </summary>
        void On10KeyButtonClick(object sender, EventArgs e) {
            string Name = "";
            string Capt = "";
            EditDbControl edt = (EditDbControl)DPnl10Key.Tag;
            Button btn = (Button)sender;
            Name = btn.Name;
            Capt = btn.Text;

            if (edt._StrVal == edt.EditDbEdt0.SelectedText) {
                edt._StrVal = "";
            }

            if (Name == clearKey.Name) {
                edt._StrVal = "";
                return;
            }
            if (Name == backspaceKey.Name) {
                edt._StrVal = TextExtensions.Substr(edt._StrVal, 0, edt._StrVal.Length - 1);
                return;
            }

            if ((Capt == "." && edt._StrVal.Contains(".")) || (Capt == "0" && edt._StrVal == "0")) {
                return;
            }
            if (Name == keypadButton6.Name) {
                if (Capt == "-") {
                    edt._StrVal = FugouChange(edt._StrVal, true);
                    keypadButton6.Text = "+";
                }
                else if (Capt == "+") {
                    edt._StrVal = FugouChange(edt._StrVal, false);
                    keypadButton6.Text = "-";
                }
                Capt = "";
            }

            edt._StrVal += Capt;
        }
        /// <summary>
        /// Commits the typed value. The field is set to a space and then to the new value, checked,
        /// and sent an Enter key press. The pad then stays open only if the newly focused sibling
        /// field can use it, and focus moves to that field.
        /// </summary>
        public void DPnl10Key_SetInptedNum(object sender, EventArgs e) {
            EditDbControl edt = (EditDbControl)DPnl10Key.Tag;
            string newVal = edt._StrVal;
            edt._StrVal = " ";
            edt.SetStrVal(newVal);
            edt.CheckVal();
            edt.On_KeyPress(this, new KeyPressEventArgs('\r'));
            EditDbControl tmpedt = FindFocusedEditField(edt);
            if (TextExtensions.isNotNull(tmpedt)) {
                bool t = CanUse10KeyFor(tmpedt);
                DPnl10Key.Switch(t);
                tmpedt.SetFocus();
            }
        }

        /// <summary>
        /// Hides every TransactionPanel placed directly on the form, except BatchPanel and panels
        /// whose last three name characters are "_sp".
        /// </summary>
        public void CloseDPnl() {
            foreach (Control c in Controls) {
                if (c is TransactionPanel) {
                    if (c != BatchPanel) {
                        if (TextExtensions.RemoveStart(c.Name, c.Name.Length - 3) != "_sp") {
                            ((TransactionPanel)c).Switch(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches only the siblings in edt's parent for one whose edit box or combo box has
        /// focus, and returns null if none does.
        /// </summary>
        EditDbControl FindFocusedEditField(EditDbControl edt) {
            foreach (Control c in edt.Parent.Controls) {
                if (c is EditDbControl) {
                    if (((EditDbControl)c).EditDbEdt0.Focused || ((EditDbControl)c).EditDbCmb0.Focused) {
                        return (EditDbControl)c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The pad applies only to a bound, writable field whose grid column is not a combo column
        /// and whose type is integer, decimal, double or float.
        /// </summary>
        bool CanUse10KeyFor(EditDbControl edt) {
            if (TextExtensions.isNotNull(edt._DataField) && !edt._ReadOnly && !(ActiveDh.Grid.Columns[edt._DataField] is DataGridViewComboBoxColumn) && TextExtensions.In(edt._FieldType, AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDecimal, AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftFloat)) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Only acts while the pad is visible. It shows the field caption, records the field as the
        /// pad's target and focuses it.
        /// </summary>
        public void Set10Key(EditDbControl edt) {
            if (DPnl10Key.Visible) {
                keyInputBox.Text = edt._Caption;
                DPnl10Key.Tag = edt;
                edt.SetFocus();
            }
        }

        #endregion  反

        #region MOq99_ その他Pnl

        /// <summary>
        /// After confirmation the menu check always flips and the form is redisplayed. The original
        /// setting is recorded in OrgUseDDList only while it is still 0, with 1 meaning on and 2
        /// meaning off. UseDropDownList and tmpUseDDList are updated only in that same first pass.
        /// </summary>
        void ToggleDropDownListSetting(object sender, EventArgs e) {
            if (UiMessages.MsgDlg(MessageTranslator.TransMsg(39106) + "\r\n" +
                 MessageTranslator.TransMsg(33563) + "\r\n" +
                 UiMessages.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(39107), AppStartup.Pipeline.UseDropDownList, true) +
                 MessageTranslator.TransMsg(36204) + "\r\n" +
                 MessageTranslator.TransMsg(39108))) {
                subMenuItem1.Checked = !subMenuItem1.Checked;
                if (AppGlobals.OrgUseDDList == 0) {
                    if (SystemSettings.UseDropDownList) {
                        AppGlobals.OrgUseDDList = 1;
                    }
                    else {
                        AppGlobals.OrgUseDDList = 2;
                    }

                    SystemSettings.UseDropDownList = subMenuItem1.Checked;
                    if (subMenuItem1.Checked) {
                        AppGlobals.tmpUseDDList = 1;
                    }
                    else {
                        AppGlobals.tmpUseDDList = 2;
                    }
                }

                ClickInvoker.FormSaihyouji(this);
            }
        }

        void OnCaptionButtonClick(object sender, EventArgs e) {
            if (sender == maximizeButton) {
                WindowState = FormWindowState.Maximized;
            }
            else if (sender == restoreButton) {
                WindowState = FormWindowState.Normal;
            }
            else if (sender == minimizeButton) {
                WindowState = FormWindowState.Minimized;
            }
            else if (sender == deleteSettingsButton) {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(46543))) {
                    // Deletes this user's stored panel entries for this form, matching the section
                    // on the upper-cased form name and CKEY NONE. The backslash escape makes "_"
                    // in "%\_SP" a literal underscore instead of the LIKE single-character
                    // wildcard.
                    CommonLib.ExeSQL("delete from " + AppStartup.ContTbl + " where USERID = " + SqlHelper.MojiIns(AppGlobals.MyUserID) + " and SECTION = " + SqlHelper.MojiIns(Name.ToUpper()) + " and (ENTRY like " + SqlHelper.MojiIns("PNL%") + " or ENTRY like " + SqlHelper.MojiIns("DPNL%") + " or ENTRY like " + SqlHelper.MojiIns("DPANEL%") + " or ENTRY like " + SqlHelper.MojiIns(@"%\_SP") + " escape " + SqlHelper.MojiIns(@"\") + " or ENTRY like " + SqlHelper.MojiIns("DBLPANEL%") + " or ENTRY like " + SqlHelper.MojiIns("PANEL%") + " ) and CKEY = " + SqlHelper.MojiIns("NONE"));
                }
            }
            // A minimized window is recorded as Normal, so LastWindowState never stores Minimized.
            if (WindowState == FormWindowState.Minimized) {
                ClickInvoker.LastWindowState = FormWindowState.Normal;
            }
            else {
                ClickInvoker.LastWindowState = WindowState;
            }
        }
        #endregion MOq99_ その他Pnl
    }
}
