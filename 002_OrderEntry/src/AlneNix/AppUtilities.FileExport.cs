/*
 * Exports a DataTable or DataGridView to a file, either through an OleDb connection into a named
 * table or by writing delimited text or XML directly. It also writes a print-control CSV, saves a
 * DataTable as an Excel sheet with print layout, and supplies small lookups for slip modes, slip
 * codes and order-kind parameters. The OleDb export resolves the path and table name, prepares the
 * table according to existMode, then fills an adapter and pushes new rows with Update. Both
 * exports share the AppStartup.Counter progress display and read AppStartup.Network and Settings
 * values. Ten OrdKindTo wrappers all read from the one table in OrdKindParams.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AlneNix
{
    public partial class AppUtilities
    {

        /// <summary>
        /// normalC (OleDb-Csv) のFormDataをFileへ
        /// </summary>
        private bool ExportToOleDb(object data, TFileType fileType, string folder, string fileName, string tableName,
            bool header, TCsvFormat csvFormat, string delimiter, string encodingName, TFileExistMode existMode, List<string> columns = null)
        {
            // Returns true only when the final Update completes. It returns false for unsupported
            // data, zero columns, both names empty, existMode Stop on an existing table, or any
            // caught exception.
            var result = false;

            // fileType is passed by ref, so this call may replace it before the extension and
            // connection string are derived from it.
            StringUtility.CheckChengeFileType(ref fileType);

            System.Data.DataTable dt = null;
            System.Windows.Forms.DataGridView dg = null;
            // scap stays empty unless this call starts the shared progress counter, with the row
            // count plus one as its total. The per-row Count calls and the finally block test
            // scap, so a counter an outer caller already shows is neither advanced nor stopped
            // here.
            string scap = "";
            if (data is System.Data.DataTable)
            {
                dt = (System.Data.DataTable)data;
                if (dt.Columns.Count == 0) return result;
                if (!AppStartup.Counter.Visible)
                {
                    scap = MessageTranslator.TransMsg(26236);//filesave "ファイル作成中";
                    AppStartup.Counter.Start(scap, dt.Rows.Count + 1);
                }
            }
            else if (data is System.Windows.Forms.DataGridView)
            {
                dg = (System.Windows.Forms.DataGridView)data;
                if (dg.Columns.Count == 0) return result;
                if (!AppStartup.Counter.Visible)
                {
                    scap = MessageTranslator.TransMsg(26236);//filesave "ファイル作成中";
                    AppStartup.Counter.Start(scap, dg.Rows.Count + 1);
                }
            }
            else
            {
                // Only DataTable and DataGridView inputs are exported; anything else returns false
                // before a connection is created.
                return result;
            }


            //--- TableNameの設定
            if (TextExtensions.isNull(fileName) && TextExtensions.isNull(tableName))
            {
                // With both names empty there is nothing to build the path or table name from, so
                // the call reports through Err.Exit and returns false.
                AppStartup.Err.Exit(MessageTranslator.TransMsg(31686));//"ファイル名もテーブル名もない？(WDataFormFle)"
                return result;
            }

            //FileName
            if (folder == "") folder = System.Windows.Forms.Application.StartupPath;
            // An empty folder was replaced by the startup folder, and the extension test runs on
            // the combined path. So "list" in folder "out" becomes "out\list" plus the extension
            // FileTypeToExt gives for fileType, while a name that already has an extension keeps
            // it.
            var filePath = System.IO.Path.Combine(folder, fileName);
            if (TextExtensions.isNull(System.IO.Path.GetExtension(filePath)))
            {
                var extension = FileTypeToExt(fileType);
                filePath = System.IO.Path.ChangeExtension(filePath, extension);
            }

            // Only the bare name is kept from here on. "report.csv" therefore yields table name
            // "report" when tableName is empty, and an empty fileName takes tableName instead.
            fileName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            //TableName
            if (TextExtensions.isNull(fileName)) fileName = tableName;
            if (TextExtensions.isNull(tableName)) tableName = fileName;

            //テーブル名の不正文字排除
            tableName = tableName.Replace(" ", "_");
            // Spaces, ampersands and hyphens all become underscores before the length cut, so
            // "Order List-A&B" turns into "Order_List_A_B".
            tableName = tableName.Replace("&", "_");
            tableName = tableName.Replace("-", "_");
            //テーブル名 最大31文字(ACCESSl数値チェックもあり)
            if (tableName.Length > 31)
            {
                // Names longer than 31 characters keep only their first 31, so a 40-character name
                // loses its last 9.
                tableName = TextExtensions.Substr(tableName, 0, 31);
            }

            System.Data.OleDb.OleDbConnection connection;
            connection = new System.Data.OleDb.OleDbConnection();
            // The connection string is built from the same fileType, path, header, format,
            // delimiter and encoding, so these settings also govern how the adapter reads and
            // writes the table.
            connection.ConnectionString = getConnectionString(fileType, filePath, header, csvFormat, delimiter, encodingName);

            //--------
            try
            {
                // This first pass prepares the table before this method opens the connection. Add
                // keeps an existing table and appends to it, and Stop leaves it untouched and
                // returns false. DeleteFile removes the whole file and DeleteTable drops only the
                // table, and each then re-creates it. A missing table is created whatever
                // existMode holds.
                if (ExistOleDBTable(fileType, connection, tableName, filePath))
                {
                    switch (existMode)
                    {
                        case TFileExistMode.Add:
                            break;

                        case TFileExistMode.Stop:
                            // Returning inside try still runs finally, so the connection is closed
                            // and an owned counter is stopped.
                            return result;

                        case TFileExistMode.DeleteFile:
                            System.IO.File.Delete(filePath);
                            //再作成し，テーブルをつくる
                            CreateOleDBTable(true, data, fileType, connection, tableName, filePath);
                            break;

                        case TFileExistMode.DeleteTable:
                            //drop table
                            DropOleDBTable(fileType, connection, tableName, filePath);
                            //再作成し，テーブルをつくる
                            CreateOleDBTable(true, data, fileType, connection, tableName, filePath);
                            break;
                    }
                }
                else
                {
                    //TABLEがなかった場合
                    CreateOleDBTable(true, data, fileType, connection, tableName, filePath);
                }

                // ---
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    // The helpers above share this connection object, so its state is checked
                    // rather than assumed.
                    connection.Open();
                }
                // This second pass runs on the open connection. For an existing table, a further
                // CreateOleDBTable call with false happens only under DeleteFile or DeleteTable. A
                // table still missing gets the call with false and the columns list, and under Add
                // an existing table gets no further call.
                if (ExistOleDBTable(fileType, connection, tableName, filePath))
                {
                    switch (existMode)
                    {
                        case TFileExistMode.DeleteFile:
                        case TFileExistMode.DeleteTable:
                            CreateOleDBTable(false, data, fileType, connection, tableName, filePath);
                            break;
                    }
                }
                else
                {
                    CreateOleDBTable(false, data, fileType, connection, tableName, filePath, columns);
                }


                // Fill gives okAct the target table's columns, and new rows are built against it,
                // so their column names must match the file's fields.
                var okAct = new System.Data.DataTable();

                System.Data.OleDb.OleDbDataAdapter JbAda = new System.Data.OleDb.OleDbDataAdapter();


                // PrepareCommand_OleDb sets up the adapter's commands from the same data, table
                // name and columns; both Fill and Update below depend on it.
                PrepareCommand_OleDb(data, ref JbAda, connection, fileType, tableName, filePath, columns);

                // Rows loaded by Fill are in the Unchanged state, so the Update at the end sends
                // only the rows added below, not those already in the file.
                JbAda.Fill(okAct);
                //　項目数ＯＫ
                JbAda.SelectCommand.ExecuteReader().Close();


                if ((data is System.Data.DataTable))
                {

                    // Every source column is copied by name, so okAct must hold a column with each
                    // of dt's names. A missing one makes the DataRow indexer throw, which the
                    // general catch reports and turns into false.
                    foreach (System.Data.DataRow Fdr in dt.Rows)
                    {
                        var okdr = okAct.NewRow();
                        //>>dt内容をFile(Act)field名に変換
                        foreach (System.Data.DataColumn cs in dt.Columns)
                        {
                            okdr[cs.ColumnName] = Fdr[cs.ColumnName];
                        }

                        okAct.Rows.Add(okdr);

                        if (TextExtensions.isNotNull(scap))
                        {
                            AppStartup.Counter.Count();
                        }
                    }
                }
                else if ((data is System.Windows.Forms.DataGridView))
                {
                    //Add filed名の書き込み
                    if (AppStartup.Network.WriteFieldCaption)
                    {
                        // pv receives the number parsed from the tail of a PV or TM column name.
                        int pv = 0;
                        // The optional caption row is added as an ordinary data row ahead of the
                        // grid rows, holding each column's heading instead of a value. It is
                        // written only when the WriteFieldCaption setting is on.
                        var okdr = okAct.NewRow();
                        for (var i = 0; i <= dg.Columns.Count - 1; i++)
                        {
                            var cs = dg.Columns[i];
                            // Grid columns whose DataPropertyName has no matching column in okAct
                            // are skipped here and in the data loop, while the value itself is
                            // stored under getFieldName(cs).
                            if ((okAct.Columns.Contains(cs.DataPropertyName)))
                            {
                                if (tableName.Contains(MessageTranslator.TransMsg(772)))
                                {//日付タイトル編集
                                    // This applies when the table name contains the text
                                    // MessageTranslator.TransMsg returns for 772. A column named
                                    // "PV" or "TM" followed by an integer then gets a date
                                    // heading: "PV12" gives pv 12, and the heading becomes
                                    // GetDate(12) shown through ShowDateFormat. Other columns fall
                                    // back to the header text.
                                    if (TextExtensions.In(TextExtensions.Substr(cs.DataPropertyName, 0, 2), "PV", "TM")
                                        && int.TryParse(TextExtensions.Substr(cs.DataPropertyName, 2), out pv)
                                        )
                                    {
                                        okdr[getFieldName(cs)] = AppStartup.Ui.ShowDateFormat(AppStartup.Ui.GetDate(pv));
                                    }
                                    else
                                    {
                                        // Multi-line headers are flattened, so "Qty\r\nBox"
                                        // becomes "Qty/Box".
                                        okdr[getFieldName(cs)] = cs.HeaderText.Replace("\r\n", "/");
                                    }
                                }
                                else
                                {
                                    okdr[getFieldName(cs)] = cs.HeaderText.Replace("\r\n", "/");
                                }
                            }
                        }
                        okAct.Rows.Add(okdr);
                    }
                    //>>DATA書き込み
                    foreach (System.Windows.Forms.DataGridViewRow gdr in (dg.Rows))
                    {
                        // Each grid row becomes one new row, with cells read by position i,
                        // matching the column taken from dg.Columns[i].
                        var okdr = okAct.NewRow();
                        //>>dt内容をFile(Act)field名に変換
                        for (var i = 0; i <= dg.Columns.Count - 1; i++)
                        {
                            var cs = dg.Columns[i];
                            if ((okAct.Columns.Contains(cs.DataPropertyName)))
                            {
                                okdr[getFieldName(cs)] = gdr.Cells[i].Value;
                            }
                        }
                        okAct.Rows.Add(okdr);

                        if (TextExtensions.isNotNull(scap))
                        {
                            AppStartup.Counter.Count();
                        }
                    }
                }

                // Update runs the adapter's insert handling for every added row, the caption row
                // included, and true is set only after it completes.
                JbAda.Update(okAct);
                result = true;
                return result;
                // --------
            }
            catch (System.Data.OleDb.OleDbException Oex)
            {
                // OleDb errors are shown with the provider message appended to a translated text,
                // and other exceptions go to Err.Show; both make the export return false.
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31687) + "\r\n" + Oex.Message);
                return false;
            }
            catch (System.Exception Ex)
            {
                AppStartup.Err.Show("", Ex);
                return false;
            }
            finally
            {
                // This runs on every path through the try, including Stop and failures; Close may
                // be called on an already closed connection without error.
                connection.Close();
                if (TextExtensions.isNotNull(scap))
                {
                    AppStartup.Counter.Stop();
                }
            }
        }


        /// <summary>
        /// DirectCSVの場合
        /// </summary>
        private bool ExportToFile(object data, TFileType fileType, string folder, string fileName, string tableName, bool header, TCsvFormat csvFormat, string delimiter, string encodingName, bool option)
        {
            // Writes data straight to a file without OleDb: delimited text for olejet_csv and
            // olejet_txt, or XML with or without a schema for the direct_xml types. Other file
            // types write nothing and still return true. Unsupported data, zero columns or both
            // names empty return false.
            bool result = false;

            System.Data.DataTable dt = null;
            System.Windows.Forms.DataGridView dg = null;
            if (data is System.Data.DataTable)
            {
                dt = (System.Data.DataTable)data;
                if (dt.Columns.Count == 0) return result;
            }
            else if (data is System.Windows.Forms.DataGridView)
            {
                dg = (System.Windows.Forms.DataGridView)data;
                if (dg.Columns.Count == 0) return result;
            }
            else
            {
                return result;
            }

            if (TextExtensions.isNull(fileName) && TextExtensions.isNull(tableName))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(31686));//ファイル名もテーブル名もない？(WDataFormFle)"
                return result;
            }


            //--- TableNameの設定
            if (TextExtensions.isNull(fileName)) fileName = tableName;
            // Either name stands in for the other, so only one of them needs a value to build the
            // path.
            if (TextExtensions.isNull(tableName)) tableName = fileName;

            //FileName
            var filePath = System.IO.Path.Combine(folder, fileName);

            // The extension is tested on fileName alone. Unlike the OleDb export, an empty folder
            // is not replaced, so Path.Combine returns just the file name, which resolves against
            // the current directory.
            if (TextExtensions.isNull(System.IO.Path.GetExtension(fileName)))
            {
                var extension = FileTypeToExt(fileType);
                filePath = System.IO.Path.ChangeExtension(filePath, extension);
            }

            switch (fileType)
            {
                case TFileType.olejet_csv:
                case TFileType.olejet_txt:
                    // An empty encoding name falls back to "UTF-8" before GetEncodingFromName
                    // resolves it.
                    if (TextExtensions.isNull(encodingName))
                    {
                        encodingName = "UTF-8";
                    }
                    // TabDelimited forces a tab, Delimited keeps the caller's delimiter, and every
                    // other format uses a comma.
                    switch (csvFormat)
                    {
                        case TCsvFormat.TabDelimited:
                            delimiter = "\t";
                            break;
                        case TCsvFormat.Delimited:
                            //なにもしない
                            break;
                        default:
                            delimiter = ",";
                            break;
                    }
                    // The writer opens with append false, so an existing file is replaced, and the
                    // using block closes it even when writing throws.
                    using (var sw = new System.IO.StreamWriter(filePath, false, GetEncodingFromName(encodingName)))
                    {
                        // A header line comes first, then one line per row. BetweenAddStr builds
                        // each line from the delimiter, the line so far and the next value.
                        string line = "";
                        if (data is System.Data.DataTable)
                        {
                            // For a DataTable, the header uses ColumnName and each value goes
                            // through ConvS.
                            foreach (System.Data.DataColumn cs in dt.Columns)
                            {
                                line = BetweenAddStr(delimiter, line, cs.ColumnName);
                            }
                            sw.WriteLine(line);

                            foreach (System.Data.DataRow Fdr in dt.Rows)
                            {
                                line = "";
                                foreach (System.Data.DataColumn cs in dt.Columns)
                                {
                                    //  datarowは文字列
                                    line = BetweenAddStr(delimiter, line, ConvS(Fdr[cs.ColumnName]));
                                }
                                sw.WriteLine(line);
                            }
                        }
                        else if (data is System.Windows.Forms.DataGridView)
                        {
                            // For a grid, the header uses each column's Name rather than its
                            // HeaderText.
                            foreach (System.Windows.Forms.DataGridViewColumn cs in dg.Columns)
                            {
                                line = BetweenAddStr(delimiter, line, cs.Name);
                            }
                            sw.WriteLine(line);

                            foreach (System.Windows.Forms.DataGridViewRow gdr in (dg.Rows))
                            {
                                line = "";
                                foreach (System.Windows.Forms.DataGridViewColumn dgCol in (dg.Columns))
                                {
                                    //  cell typeはいろいろ
                                    line = BetweenAddStr(delimiter, line, ConvS(gdr.Cells[dgCol.Name]));
                                }
                                sw.WriteLine(line);
                            }
                        }
                    }
                    break;

                case TFileType.direct_xml:
                    // Both XML cases read from dt, so they need a DataTable as input. WriteSchema
                    // puts the table schema into the file, and IgnoreSchema writes the data alone.
                    dt.WriteXml(filePath, System.Data.XmlWriteMode.WriteSchema);
                    break;

                case TFileType.direct_xmlNoSchma:
                    dt.WriteXml(filePath, System.Data.XmlWriteMode.IgnoreSchema);
                    break;
            }


            result = true;
            return result;
        }



        public void WritePrintCtrlCSV(string FileNamePath, int PrintType, System.Text.Encoding EncodeType, int PrinNaiyou = 0, bool DoPrintHyoushi = false, bool PdfPrint = false)
        {
            // Writes a name-and-value control file for printing in UTF-16 (Encoding.Unicode),
            // replacing any existing file. A PARAMNAME,VAL header comes first, then fixed
            // parameter names paired with values from the network settings and the arguments.
            // Values are appended as they are, without quoting.
            string line = "";

            // AutoPrint is "True" only when ExcelPrintAuto equals 3; any other setting writes
            // "False".
            string SetAutoPrint = "True";
            string printMode = "";
            if (AppStartup.Network.ExcelPrintAuto != 3)
            {
                SetAutoPrint = "False";
            }
            // PrintType 0 leaves the mode empty. Otherwise PrinNaiyou 1 gives "PLIST" and 2 gives
            // "PPICK", each followed by the type, so PrintType 2 with PrinNaiyou 1 writes
            // "PLIST2"; any other PrinNaiyou writes an empty mode.
            if (PrintType != 0)
            {
                if (PrinNaiyou == 1)
                {
                    printMode = "PLIST" + PrintType.ToString();
                }
                else if (PrinNaiyou == 2)
                {
                    printMode = "PPICK" + PrintType.ToString();
                }
                else
                {
                    printMode = "";
                }
            }

            // The writer is created outside the try, so a failure to open the file reaches the
            // caller; once it is open, the finally block closes it.
            var swsp = new System.IO.StreamWriter(FileNamePath, false, System.Text.Encoding.Unicode);
            try
            {

                line = "PARAMNAME,VAL";
                swsp.WriteLine(line);
                line = "CSVFileEncode," + AppStartup.Network.PrintCSVFileEncode;
                swsp.WriteLine(line);
                line = "AutoPrint," + SetAutoPrint;
                swsp.WriteLine(line);
                // bool.ToString writes "True" or "False", the same spelling used for AutoPrint.
                line = "PdfPrint," + PdfPrint.ToString();
                swsp.WriteLine(line);
                line = "PdfOutputFolder," + AppStartup.Network.MailFolder;
                swsp.WriteLine(line);
                line = "ReadCtrlVal," + AppStartup.Network.ReadPrintCtrlVal.ToString();
                swsp.WriteLine(line);
                line = "FileDirectory," + AppStartup.Network.ExcelPrintDirectory;
                swsp.WriteLine(line);
                line = "DenpFileName," + AppStartup.Network.ExcelPrintFileNameDenp;
                swsp.WriteLine(line);
                line = "HikiFileName," + AppStartup.Network.ExcelPrintFileNameHiki;
                swsp.WriteLine(line);
                line = "DenpGenpFileName," + AppStartup.Network.ExcelPrintFileNameGenpS;
                swsp.WriteLine(line);
                line = "JituSFileName," + AppStartup.Network.ExcelPrintFileNameJituS;
                swsp.WriteLine(line);
                line = "HActFileName," + AppStartup.Network.ExcelPrintFileNameHAct;
                swsp.WriteLine(line);
                line = "JituRFileName," + AppStartup.Network.ExcelPrintFileNameJituR;
                swsp.WriteLine(line);
                line = "LnkAFileName," + AppStartup.Network.ExcelPrintFileNameLnkA;
                swsp.WriteLine(line);
                line = "IraiFileName," + AppStartup.Network.ExcelPrintFileNameIrai;
                swsp.WriteLine(line);
                line = "MituFileName," + AppStartup.Network.ExcelPrintFileNameMitu;
                swsp.WriteLine(line);
                line = "ReceFileName," + AppStartup.Network.ExcelPrintFileNameRece;
                swsp.WriteLine(line);
                line = "ReceGenpFileName," + AppStartup.Network.ExcelPrintFileNameGenpJ;
                swsp.WriteLine(line);
                line = "SkyuFileName," + AppStartup.Network.ExcelPrintFileNameSkyu;
                swsp.WriteLine(line);
                line = "RactFileName," + AppStartup.Network.ExcelPrintFileNameRact;
                swsp.WriteLine(line);
                line = "PListFileName," + AppStartup.Network.ExcelPrintFileNamePList;
                swsp.WriteLine(line);
                line = "PPickFileName," + AppStartup.Network.ExcelPrintFileNamePick;
                swsp.WriteLine(line);
                line = "PickGenpFileName," + AppStartup.Network.ExcelPrintFileNameGenpP;
                swsp.WriteLine(line);
                line = "HaisFileName," + AppStartup.Network.ExcelPrintFileNameHais;
                swsp.WriteLine(line);
                line = "LoadFileName," + AppStartup.Network.ExcelPrintFileNameLoad;
                swsp.WriteLine(line);
                line = "RouteFileName," + AppStartup.Network.ExcelPrintFileNameRoute;
                swsp.WriteLine(line);
                line = "SrvcFileName," + AppStartup.Network.ExcelPrintFileNameSrvc;
                swsp.WriteLine(line);
                line = "PPrintMode," + printMode;
                swsp.WriteLine(line);
                line = "PrintHyoushi," + DoPrintHyoushi.ToString();
                swsp.WriteLine(line);
                line = "MyLanguage," + AppStartup.Network.MyLanguage;
                swsp.WriteLine(line);
                line = "CompanyName," + AppStartup.Network.CompanyName;
                swsp.WriteLine(line);
                line = "Busyo1," + AppStartup.Network.Busho1;
                swsp.WriteLine(line);
                line = "Busyo2," + AppStartup.Network.Busho2;
                swsp.WriteLine(line);
                line = "ZipCode," + AppStartup.Network.ZipCode;
                swsp.WriteLine(line);
                line = "Address1," + AppStartup.Network.Address1;
                swsp.WriteLine(line);
                line = "Address2," + AppStartup.Network.Address2;
                swsp.WriteLine(line);
                line = "TelNumber," + AppStartup.Network.TelNumber;
                swsp.WriteLine(line);
                line = "FaxNumber," + AppStartup.Network.FaxNumber;
                swsp.WriteLine(line);
                line = "MailAddress," + AppStartup.Network.MailAddress;
                swsp.WriteLine(line);
                line = "ChangeCRLF," + AppStartup.Network.ChangeCRLF;
                swsp.WriteLine(line);
                line = "ImageFolder," + AppStartup.Network.ImageFolder;
                swsp.WriteLine(line);
                line = "SkyuJigyousyaNumber," + AppStartup.Network.SkyuJigyousyaNumber;
                swsp.WriteLine(line);
            }
            catch (System.Exception Ex)
            {
                // A write error is handed to Err.InCatch, and lines written before it remain in
                // the file once the finally block closes it.
                AppStartup.Err.InCatch(Ex, false, false);
            }
            finally
            {
                swsp.Close();
            }

        }
        /// <summary>
        /// Excel
        /// </summary>
        public void SaveByCXML(System.Data.DataTable dt, string FilePath,
            string SheetName, bool EndMsg = true)
        {
            // Excelを用意
            var xlBook = new ClosedXML.Excel.XLWorkbook();
            // Builds a new workbook holding dt as one sheet through ClosedXML's table insert,
            // applies print layout from the settings, and saves it to FilePath.
            var xlSheet = xlBook.Worksheets.Add(dt, SheetName);

            // スタイルの設定
            string sAaa, sBbb, sCcc;
            // ExcelPrintMargin must hold four comma-separated numbers; the parts CutStr returns in
            // turn are used as left, top, right and bottom. double.Parse throws on an empty or
            // non-numeric part, before anything is saved.
            string sMargin = AppStartup.Network.ExcelPrintMargin;
            sAaa = AppStartup.Ui.CutStr(",", ref sMargin);
            sBbb = AppStartup.Ui.CutStr(",", ref sMargin);
            sCcc = AppStartup.Ui.CutStr(",", ref sMargin);
            var sDdd = AppStartup.Ui.CutStr(",", ref sMargin);
            double dAaa, dBbb, dCcc, dDdd;
            dAaa = double.Parse(sAaa);
            dBbb = double.Parse(sBbb);
            dCcc = double.Parse(sCcc);
            dDdd = double.Parse(sDdd);

            // Every cell on the sheet is top-aligned with text wrapping turned on.
            xlSheet.Style.Alignment.Vertical = ClosedXML.Excel.XLAlignmentVerticalValues.Top;  //垂直方向上寄せ
            xlSheet.Style.Alignment.WrapText = true;

            //------------------------
            //--- ページ印刷情報
            if (Settings.ExcelPrintDirection == 1)
            {
                // Direction 1 selects landscape; any other value keeps the default orientation.
                xlSheet.PageSetup.PageOrientation = ClosedXML.Excel.XLPageOrientation.Landscape;
            }
            // Scaling 1 fits the sheet onto one page, 2 onto one page wide and 3 onto one page
            // tall, where a 0 leaves that direction unrestricted; any other value leaves scaling
            // unset.
            if (Settings.ExcelPrintScaling == 1)
            {
                //--- 1ページに収める
                xlSheet.PageSetup.FitToPages(1, 1);
            }
            else if (Settings.ExcelPrintScaling == 2)
            {
                //--- 幅を調整
                xlSheet.PageSetup.FitToPages(1, 0);
            }
            else if (Settings.ExcelPrintScaling == 3)
            {
                //--- 高を調整
                xlSheet.PageSetup.FitToPages(0, 1);
            }

            //--- ページの余白の設定(単位変換)
            xlSheet.PageSetup.Margins.Left = dAaa / 2.54;
            // Each margin is divided by 2.54 to turn centimetres into the inches ClosedXML uses,
            // so a setting of 2.54 gives a one-inch margin; the left margin above is converted the
            // same way.
            xlSheet.PageSetup.Margins.Top = dBbb / 2.54;
            xlSheet.PageSetup.Margins.Right = dCcc / 2.54;
            xlSheet.PageSetup.Margins.Bottom = dDdd / 2.54;


            //--- 用紙サイズを選択
            xlSheet.PageSetup.PaperSize = Settings.ExcelPrintPeperSize;

            //--- Excel保存
            xlBook.SaveAs(FilePath);
            // A failed SaveAs throws before this point, so the completion message appears only
            // after the file is written and only when EndMsg is true.
            if (EndMsg)
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(45697));//[excelprint] "Excelファイルを作成しました"
            }
        }

        /// <summary>
        /// Log設定
        /// </summary>
        public int SetKeiriLog(int k)
        {
            // Only 1 maps to 2; 0 and every other value map to 9.
            switch (k)
            {
                case 0:
                    return 9;
                case 1:
                    return 2;
                default:
                    return 9;
            }
        }

        /// <summary>
        /// Main設定
        /// </summary>
        public int SetKeiriMoto(int k)
        {
            // Only 0 maps to 0; 1 and every other value map to 2.
            switch (k)
            {
                case 0:
                    return 0;
                case 1:
                    return 2;
                default:
                    return 2;
            }
        }

        public void SetTempCommandTimeout(out int OrgCommandTimeout)
        {
            // Saves the current global command timeout into the out parameter, then sets the
            // global from Large(300, current). Callers must keep the saved value and pass it to
            // ResetTempCommandTimeout afterwards, since the change is global and lasts until then.
            OrgCommandTimeout = AppGlobals.CommandTimeout;
            AppGlobals.CommandTimeout = Large(300, AppGlobals.CommandTimeout);
        }
        public void ResetTempCommandTimeout(int OrgCommandTimeout)
        {
            // Restores exactly the value SetTempCommandTimeout saved, overriding any change made
            // in between.
            AppGlobals.CommandTimeout = OrgCommandTimeout;
        }

        public TDMode GetDMode(string dKubu, TDMode defmode = TDMode.NorM)
        {
            // Compares the upper-cased texts with TextExtensions.Pos against the New, Modi, Del
            // and Aka settings, in that order. The first check that does not give -1 decides, so
            // order matters when settings overlap, and defmode is returned when none match. A null
            // dKubu throws at ToUpper.
            if (TextExtensions.Pos(dKubu.ToUpper(), Settings.DKubuNew.ToUpper()) != -1)
            {
                return TDMode.New;
            }
            else if (TextExtensions.Pos(dKubu.ToUpper(), Settings.DKubuModi.ToUpper()) != -1)
            {
                return TDMode.Modi;
            }
            else if (TextExtensions.Pos(dKubu.ToUpper(), Settings.DKubuDel.ToUpper()) != -1)
            {
                return TDMode.Del;
            }
            else if (TextExtensions.Pos(dKubu.ToUpper(), Settings.DKubuAka.ToUpper()) != -1)
            {
                return TDMode.MinusJitu;
            }
            else
            {
                return defmode;
            }
        }

        public TDMode GetDMode(bool isNew)
        {
            // true maps to New and false to Modi; no other mode can come from this overload.
            if (isNew)
            {
                return TDMode.New;
            }
            else
            {
                return TDMode.Modi;
            }
        }



        /// <summary>
        /// 入力中の伝票データ種別へ
        /// </summary>
        public string GetDKubu(string Tbl)
        {
            string result = "";
            // Exact, case-sensitive comparisons against the configured table names pick a
            // two-letter code, and a name matching none returns "".
            if (Tbl == AppStartup.SlipTbl) result = "SL";
            else if (Tbl == AppStartup.SActTbl) result = "SA";
            else if (Tbl == AppStartup.PickTbl) result = "PK";
            else if (Tbl == AppStartup.PActTbl) result = "PA";
            else if (Tbl == AppStartup.HikiTbl) result = "HI";
            else if (Tbl == AppStartup.HActTbl) result = "HA";
            else if (Tbl == AppStartup.ReceTbl) result = "RE";
            else if (Tbl == AppStartup.RActTbl) result = "RA";
            else if (Tbl == AppStartup.SeibTbl) result = "SE";
            return result;
        }
        public string GetDKubu(TDMode dmode)
        {
            string result = "";
            // Turns a mode back into its configured code, the reverse of the string GetDMode; NorM
            // and any other mode return "".
            if (dmode == TDMode.New) result = Settings.DKubuNew;
            else if (dmode == TDMode.Modi) result = Settings.DKubuModi;
            else if (dmode == TDMode.Del) result = Settings.DKubuDel;
            else if (dmode == TDMode.MinusJitu) result = Settings.DKubuAka;
            return result;
        }


        public bool IsEqDesName(string DesName, string DesName0)
        {
            // True when DesName begins with DesName0, taking the prefix with Substr at DesName0's
            // length. For example, "OrderSlip01" checked against "OrderSlip" compares the first 9
            // characters and matches.
            return TextExtensions.Substr(DesName, 0, DesName0.Length) == DesName0;
        }


        /// <summary>
        /// 伝票名から伝票番号先頭ヘッダーを判別
        /// </summary>
        public string GetHeadOrderFromDesName(string DesName)
        {
            var result = "";

            // Each check is a case-insensitive substring test on DesName; a match returns the
            // given head, and no match returns "".
            Func<string, string, string> match = (key, head) =>
            {
                return DesName.ToLower().IndexOf(key.ToLower()) >= 0 ? head : "";
            };
            //------------------
            result = match("SLIP", AppStartup.Network.HeadOrderSlip);
            // Keys are tried in the order SLIP, WORK, GAIC, CONS, and the first non-empty head
            // wins, so a name containing both "Slip" and "Work" gets the Slip head. A matching key
            // whose configured head is empty lets later keys be tried, and no match at all returns
            // "".
            if (TextExtensions.isNull(result)) result = match("WORK", AppStartup.Network.HeadOrderWork);
            if (TextExtensions.isNull(result)) result = match("GAIC", AppStartup.Network.HeadOrderGaic);
            if (TextExtensions.isNull(result)) result = match("CONS", AppStartup.Network.HeadOrderCons);

            // 順序に注意
            return result;
        }



        /// <summary>
        ///     OrderKindに依存する 固定値テーブルの部分を一括管理
        ///     　order判別定数としてＯＫ
        /// </summary>
        public string OrdKindParams(int OrdKind, int Param)
        {
            // Each order kind owns one ten-entry row, and Param picks the entry. The slots are: 0
            // order name, 1 main table, 2 order field, 3 second table, 4 second order field, 5 Eda
            // field, 6 Bun field, 7 default head, 8 digit count, 9 default number.
            string result = "";
            // pick only indexes the array, so a Param outside 0 to 9 throws
            // IndexOutOfRangeException.
            Func<int, string[], string> pick = delegate (int index, string[] values)
            {
                return values[index];
            };

            // For example, OrdKind 10 with Param 5 returns "SEDA", and OrdKind 17 with Param 3
            // returns the PAct table name.
            switch (OrdKind)
            {
                case 1:
                    result = pick(Param, new string[]{
                    "OrderWork", AppStartup.SlipTbl , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "WW"   , "6", "0"
                    }); break;
                case 3:
                    result = pick(Param, new string[]{
                    "OrderSlip", AppStartup.SlipTbl , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "XX"   , "6", "0"
                    }); break;
                case 5:
                    result = pick(Param, new string[]{
                    "OrderGaic", AppStartup.SlipTbl , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "GG"   , "6", "0"
                    }); break;
                case 7:
                    result = pick(Param, new string[]{
                    "OrderCons", AppStartup.SlipTbl , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "CC"   , "6", "0"
                    }); break;
                case 20:
                    result = pick(Param, new string[]{
                    "OrderKanp", AppStartup.SlipTbl , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "EE"   , "6", "0"
                    }); break;
                case 9:
                    result = pick(Param, new string[]{
                    "OrderTuika", AppStartup.SlipTbl , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "DD"   , "6", "0"
                    }); break;
                case 22:
                    result = pick(Param, new string[]{
                    "OrderHaiso", AppStartup.HaisTbl , "VORDER", "", "" , "NotSetingYet", "NotSetingYet" , "VV" , "6", "0"
                    }); break;
                case 26:
                    result = pick(Param, new string[]{
                    "OrderDelv", AppStartup.DelvTbl , "SORDER", "", "" , "NotSetingYet", "NotSetingYet" , "AA"  , "6", "0"
                    }); break;
                case 10:
                    result = pick(Param, new string[]{
                    "OrderRece", AppStartup.ReceTbl , "SORDER", "", "" , "SEDA", "", "RR"   , "6", "0"
                    }); break;
                case 24:
                    // Kinds 24 and 25 are filled only when the Srvc option is on; otherwise result
                    // stays "" for every Param.
                    if (AppStartup.Opt.Srvc)
                    {
                        result = pick(Param, new string[]{
                        "OrderSrvc", AppStartup.ReceTbl , "SORDER", "", "" , "SEDA", "",  "YY" , "6", "0"
                        });
                    }
                    break;
                case 25:
                    if (AppStartup.Opt.Srvc)
                    {
                        result = pick(Param, new string[]{
                        "OrderNewSrvc", AppStartup.SrvcTbl , "SORDER", "", "" , "SEDA", "",  "ZZ", "6", "0"
                });
                    }
                    break;
                case 11:
                    result = pick(Param, new string[]{
                    "OrderSonotaJ", AppStartup.RActTbl , "SORDER", "", "" , "SEDA", "BUN", "TT"   , "6", "0"
                    }); break;
                case 12:
                    result = pick(Param, new string[]{
                    "OrderSonota", AppStartup.SActTbl , "PORDER", "", "" , "PEDA", "BUN"  , "NN"  , "6", "0"
                    }); break;
                case 14:
                    result = pick(Param, new string[]{
                    "OrderSonotaH", AppStartup.HActTbl  , "PORDER", "", "" , "NotSetingYet", "NotSetingYet", "HH"   , "6", "0"
                    }); break;
                case 15:
                    result = pick(Param, new string[]{
                    "OrderIdou", AppStartup.PActTbl  , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "II"   , "6", "0"
                    }); break;
                case 16:
                    result = pick(Param, new string[]{
                    "OrderNyuk", AppStartup.NyukTbl , "NNUM", "", "" , "NEDA",  "", "NN" , "6", "0"
                    }); break;
                case 17:
                    result = pick(Param, new string[]{
                    "OrderPick", AppStartup.PickTbl  , "PORDER", AppStartup.PActTbl, "PORDER" , "NotSetingYet", "NotSetingYet", "PP", "6", "0"
                    }); break;
                case 18:
                    result = pick(Param, new string[]{
                    "OrderSeiban", AppStartup.SeibTbl , "SEIBAN", AppStartup.ProjTbl  , "SEIBAN" , "NotSetingYet", "NotSetingYet", "SEI", "6", "0"
                    }); break;
                case 30:
                    result = pick(Param, new string[]{
                    "OrderSeibanAuto", AppStartup.SeibTbl  , "SEIBAN", AppStartup.ProjTbl  , "SEIBAN" , "NotSetingYet", "NotSetingYet", "AUT", "6", "0"
            });break;
                case 19:
                    result = pick(Param, new string[]{
                    "OrderHsFc", AppStartup.HsFcTbl , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "FF"  , "6", "0"
                    }); break;
                case 21:
                    result = pick(Param, new string[]{
                    "OrderZaikAct", AppStartup.SlipTbl  , "PORDER", "", "" , "NotSetingYet", "NotSetingYet" , "BB" , "6", "0"
                    }); break;
                case 27:
                    result = pick(Param, new string[]{
                    "OrderPay", AppStartup.PaySTbl  , "PAYORDER", "", "" , "PAYEDA", "NotSetingYet" , "PY"  , "6", "0"
                    }); break;
                case 28:
                    result = pick(Param, new string[]{
                    "OrderSky", AppStartup.SkyuTbl , "SKYORDER", "", "" , "SKYEDA", "NotSetingYet" , "SK"  , "6", "0"
                    }); break;
                case 29:
                    result = pick(Param, new string[]{
                    "OrderSPick", AppStartup.PickTbl  , "PORDER", AppStartup.PActTbl, "PORDER" , "NotSetingYet", "NotSetingYet", "PI", "6", "0"
                    }); break;
                default:
                    // An unknown order kind is reported through Err.Exit together with the kind
                    // number, and result is still "" at that point.
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(19846) + "\r\n" + MessageTranslator.TransMsg(20589) + "\r\nOrderKind=" + OrdKind.ToString());
                    break;
            }

            // Entries still marked "NotSetingYet" are reported as errors for that kind and Param;
            // for example, OrdKind 1 with Param 5 reaches this branch.
            if (result == "NotSetingYet")
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(20590) + "\r\n" + MessageTranslator.TransMsg(20589) + "\r\nOrderKind=" + OrdKind.ToString());
            }

            return result;
        }

        public string OrdKindToOrderName(int OrdKind)
        {
            return OrdKindParams(OrdKind, 0);
        }
        public string OrdKindToTblName(int OrdKind)
        {
            return OrdKindParams(OrdKind, 1);
        }
        public string OrdKindToOrderField(int OrdKind)
        {
            return OrdKindParams(OrdKind, 2);
        }
        public string OrdKindToSecondTblName(int OrdKind)
        {
            // Only kinds 17, 18, 29 and 30 name a second table; every other listed kind returns
            // "".
            return OrdKindParams(OrdKind, 3);
        }
        public string OrdKindToSecondOrderField(int OrdKind)
        {
            return OrdKindParams(OrdKind, 4);
        }
        public string OrdKindToEdaField(int OrdKind)
        {
            // Kinds marked "NotSetingYet" in this slot, such as 1 or 3, are reported by
            // OrdKindParams instead of returning a field name.
            return OrdKindParams(OrdKind, 5);
        }
        public string OrdKindToBunField(int OrdKind)
        {
            // Only kinds 11 and 12 return "BUN". Kinds 10, 16, 24 and 25 return "", and the rest
            // are reported as not set.
            return OrdKindParams(OrdKind, 6);
        }
        public string OrdKindToDefHead(int OrdKind)
        {
            return OrdKindParams(OrdKind, 7);
        }
        /// <summary>
        /// Every listed kind stores "6" in this slot, so ConvI receives "6" for each of them.
        /// </summary>
        public int OrdKindToDefKeta(int OrdKind)
        {
            return ConvI(OrdKindParams(OrdKind, 8));
        }
        public decimal OrdKindToDefNum(int OrdKind)
        {
            // Every listed kind stores "0" here, and ConvD converts that text to a decimal.
            return ConvD(OrdKindParams(OrdKind, 9));
        }
    }
}
