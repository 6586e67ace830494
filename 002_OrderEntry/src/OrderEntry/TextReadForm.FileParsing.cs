/*
 * Reads a comma- or tab-separated text file into insertData and copies the result to gridData.
 * ImportFile maps file columns to fields from the header line, renamed through henkanTable, then
 * turns each data record into a DataRow. A first cell pass checks, converts and assigns raw cells,
 * a second pass reapplies them through typed converters, and table-specific steps then add
 * defaults or branch numbers. In forceWrite mode existing rows are loaded first, and each record
 * updates the row with the same primary key. Row errors go into the EResult column and the pooled
 * error list and clear the returned flag instead of stopping the import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.ServiceProcess;

using AlneNix;

namespace OrderEntry
{
    public partial class TextReadForm : BaseDockForm2
    {
        /// <summary>
        /// In transaction mode the system produces these fields of slips and receipts, so both
        /// passes of ImportFile ignore their values from the file.
        /// </summary>
        private bool IsSystemField(string tableName, string fld) {
            // Outside transaction mode this is false for every field. Inside it, only the slip and
            // receipt tables are affected, and only for the listed field names.
            return isTranMode && TextExtensions.In(tableName, new[] { AlneNix.AppStartup.SlipTbl, AlneNix.AppStartup.ReceTbl }) &&
                TextExtensions.In(fld, new[] { "HVOL", "TJITU", "TJITUM", "PSUMI", "SEIBAN", "BEDA", "APPROVEKEY", "APPROVER", "APPROVEDATE" });
        }

        /// <summary>
        /// Returns false when the file is missing, has no header or no data line, fails the
        /// calendar check, or lacks a forceWrite key column, or when a record error clears flag;
        /// otherwise it returns true. skipOne keeps the caller's value until a cell sets it, and a
        /// record becomes a row only when skipOne is true after its cell loop. Early returns inside
        /// the try skip the final copy into gridData; the missing-file path still makes that copy.
        /// </summary>
        private bool ImportFile(string tableName, string filePath, ref bool skipOne) {
            // SkipErrMsg becomes true only on the calendar-check failure below, where Err.Exit has
            // already been called with cNoMsg.
            SkipErrMsg = false;
            bool flag = true;
            // The parsed values in these outputs are never read; only whether each TryParse
            // succeeds matters.
            int x2; double a2; decimal v2;
            // indexKeyMap is the zero-based file column position to field name map that
            // MakeTargetList receives by ref. mfldList holds the header's field names in file
            // order after renaming. deleteMarked is set later when a DKUBU cell equals the delete
            // code.
            indexKeyMap = new SortedList<int, string>();
            List<string> mfldList = new List<string>();
            List<string> num_FldList = new List<string>();
            keyIndexMap.Clear();
            deleteMarked = false;

// With ReadTSV set, every split below uses a tab; otherwise separator keeps the value it already
// had on the form.
bool ReadTSV = AlneNix.AppStartup.Network.ReadTSV;
            AlneNix.ItemTable itemTbl = new ItemTable();
            if (ReadTSV) {
                separator = "\t";
            }

            if (File.Exists(filePath)) {
                errorData.Table.Clear();
                // The streaming reader and the whole-file reads further down all use the encoding
                // named by ReadTextEncoding, so every pass sees the same text.
                Encoding org_enc = AlneNix.AppStartup.Ui.GetEncodingFromName(AppConfig.ReadTextEncoding);
                StreamReader data = new StreamReader(filePath, org_enc);
                try {
                    // The owning entry form gets the current data holder added to its list, and
                    // its MasterChecker is rebuilt over that list before any row is read.
                    DataEntryForm frm = OwnerForm(tableName, currentDataHolder);
                    frm.DhList.Add(currentDataHolder);
                    frm.MasterChecker = new DepartmentChangeService(frm.DhList);
                    bool firstLine = true;
                    bool firstLineCol = true;
                    bool skip = false;
                    // For the settings table, a second reader first scans the file for rows that
                    // redefine the four substitution entries named by Pipeline's ChangeComma,
                    // ChangeCRLF, ChangeColon and ChangeSemicolon. This means AppConfig's
                    // substitution strings change before the main pass begins.
                    if (tableName == AlneNix.AppStartup.ContTbl) {
                        StreamReader roomPart = new StreamReader(filePath, org_enc);
                        SortedList<int, string> mapping = new SortedList<int, string>();
                        try {
                            // The caption line is skipped here only for the main Instance form
                            // with the checkbox ticked; the next line read is treated as the field
                            // header.
                            if (this == Instance && SkipCaptionCheckBox.Checked) {
                                roomPart.ReadLine();
                            }
                            string roomfld = roomPart.ReadLine();
                            // An empty file, or one holding only a caption, stops the import; the
                            // inner finally still closes roomPart and the outer one closes data.
                            if (AlneNix.TextExtensions.isNull(roomfld)) {
                                AlneNix.AppStartup.Log.Write(1, AlneNix.AppStartup.Teigi.GetTable(tableName).TableCaption, AlneNix.MessageTranslator.TransMsg(26188), "", true);
                                return false;
                            }
                            // The rest of the file is uppercased once, so a single Contains test
                            // per entry name decides whether any substitution entry appears at
                            // all. If none does, the line-by-line scan below is skipped entirely.
                            string upperText = roomPart.ReadToEnd().ToUpper();
                            string comma = AlneNix.AppStartup.Pipeline.ChangeComma.Entry.ToUpper();
                            string cr = AlneNix.AppStartup.Pipeline.ChangeCRLF.Entry.ToUpper();
                            string colon = AlneNix.AppStartup.Pipeline.ChangeColon.Entry.ToUpper();
                            string semicolon = AlneNix.AppStartup.Pipeline.ChangeSemicolon.Entry.ToUpper();
                            if (upperText.Contains(comma) || upperText.Contains(cr) || upperText.Contains(colon) || upperText.Contains(semicolon)) {
                                if (ReadTSV) {
                                    TextExtensions.MakeListFromtabu(mfldList, roomfld, true);
                                } else {
                                    TextExtensions.MakeListFrom(mfldList, roomfld, true);
                                }
                                if (henkanTable.Count > 0) {
                                    for (int j = 0; j < mfldList.Count; j++) {
                                        if (henkanTable.ContainsKey(mfldList[j])) {
                                            mfldList[j] = henkanTable[mfldList[j]];
                                        }
                                    }
                                }
                                string[] lt = System.IO.File.ReadAllLines(filePath, org_enc);
                                string ss = roomfld;
                                string key = "";
                                int index = 0;
                                // mapping records which header positions hold ENTRY, SECTION or
                                // TEXTVAL after renaming and uppercasing; the scan ignores all
                                // other columns. Example: a header CODE,ENTRY,SECTION,TEXTVAL
                                // gives positions 1, 2 and 3 mapped to ENTRY, SECTION and TEXTVAL.
                                while (TextExtensions.isNotNull(ss)) {
                                    key = Dialogs.RemoveQuotation(Dialogs.CutStr(separator, ref ss));
                                    if (henkanTable.ContainsKey(key)) {
                                        key = henkanTable[key];
                                    }
                                    key = key.ToUpper();
                                    if (AlneNix.TextExtensions.In(key, new[] { "ENTRY", "SECTION", "TEXTVAL" })) {
                                        mapping.Add(index, key);
                                    }
                                    index++;
                                }
                                // lt repeats every physical line, so the caption and header lines
                                // are skipped with the firstLine/skip pair. With a caption, the
                                // first line sets skip and the second line is consumed by it;
                                // without a caption, firstLine alone consumes the header.
                                foreach (string lt1 in lt) {
                                    if ((this == Instance && SkipCaptionCheckBox.Checked) && firstLine) {
                                        firstLine = false;
                                        skip = true;
                                        continue;
                                    }
                                    if (firstLine || skip) {
                                        firstLine = false;
                                        skip = false;
                                        continue;
                                    }
                                    roomfld = Dialogs.ExchangeSigns(lt1);
                                    string wa2 = roomfld.ToUpper();
                                    // Lines that contain none of the entry names, compared in
                                    // upper case, are passed over without splitting.
                                    if ((wa2.Contains(comma) || wa2.Contains(cr) || wa2.Contains(colon)) ||
                                            wa2.Contains(semicolon)) {
                                        string entry = "";
                                        string textVal = "";
                                        int foundCount = 0;
                                        int i = 0;
                                        // Cells are walked left to right. An ENTRY cell that is
                                        // not one of the four entry names, or a SECTION cell other
                                        // than ENVTEXTFILE_DOUSA, ends the line early. The walk
                                        // stops once three mapped cells have been accepted.
                                        // Example: an ENTRY equal to the comma entry name, a
                                        // SECTION of ENVTEXTFILE_DOUSA and a TEXTVAL of '|' bring
                                        // foundCount to 3.
                                        while (TextExtensions.isNotNull(roomfld)) {
                                            string cell = Dialogs.CutStrNT(separator, ref roomfld);
                                            cell = Dialogs.ReExchangeSigns(cell);
                                            if (mapping.ContainsKey(i)) {
                                                string type = mapping[i];
                                                if (type.ToUpper() == "ENTRY") {
                                                    cell = cell.ToUpper();
                                                    if (TextExtensions.NotIn(cell, new[] { comma, cr, colon, semicolon })) {
                                                        break;
                                                    }
                                                    entry = cell;
                                                    foundCount++;
                                                    if (foundCount == 3) {
                                                        break;
                                                    }
                                                } else if (type.ToUpper() == "SECTION") {
                                                    cell = cell.ToUpper();
                                                    if (cell != "ENVTEXTFILE_DOUSA") {
                                                        break;
                                                    }
                                                    foundCount++;
                                                    if (foundCount == 3) {
                                                        break;
                                                    }
                                                } else if (type.ToUpper() == "TEXTVAL") {
                                                    textVal = cell;
                                                    foundCount++;
                                                    if (foundCount == 3) {
                                                        break;
                                                    }
                                                }
                                            }
                                            i++;
                                        }
                                        // Only a line with all three cells accepted changes
                                        // AppConfig, and textVal keeps its original case. Comma:
                                        // an empty current setting with textVal ',' gives {#};
                                        // otherwise the setting is ExchangeComma(textVal). Line
                                        // break: an empty textVal leaves the setting unchanged.
                                        // Colon and semicolon: an empty textVal gives {$} or {%};
                                        // otherwise each ':' or ';' in textVal is replaced by the
                                        // current setting.
                                        if (TextExtensions.isNotNull(entry) && foundCount == 3) {
                                            if (entry == comma) {
                                                if (TextExtensions.isNull(AppConfig.ChangeComma) && textVal == ",") {
                                                    AppConfig.ChangeComma = "{#}";
                                                } else {
                                                    AppConfig.ChangeComma = Dialogs.ExchangeComma(textVal);
                                                }
                                            } else if (entry == cr) {
                                                if (!TextExtensions.isNull(textVal)) {
                                                    AppConfig.ChangeCRLF = Dialogs.ExchangeCRLF(textVal);
                                                }
                                            } else if (entry == colon) {
                                                if (TextExtensions.isNull(textVal)) {
                                                    AppConfig.ChangeColon = "{$}";
                                                } else {
                                                    AppConfig.ChangeColon = textVal.Replace(":", AppConfig.ChangeColon);
                                                }
                                            } else if (entry == semicolon) {
                                                if (TextExtensions.isNull(textVal)) {
                                                    AppConfig.ChangeSemicolon = "{%}";
                                                } else {
                                                    AppConfig.ChangeSemicolon = textVal.Replace(";", AppConfig.ChangeSemicolon);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        } finally {
                            roomPart.Close();
                        }
                        // The pre-scan used up firstLine and skip, so they are reset for the main
                        // loop's own caption and header handling.
                        firstLine = true;
                        skip = false;
                    }
                    // The caption line is skipped in two separate cases, because && binds tighter
                    // than ||. The first is either reader form instance with the checkbox ticked
                    // and not in isPgForm mode. The second is a stock-take owner with
                    // SkipFieldCaption on. The same test appears again in the main loop and must
                    // stay identical, since both decide which physical line is the header.
                    if (TextExtensions.In(this, new Form[] { Instance, TxtReadForm.Instance }) && SkipCaptionCheckBox.Checked && !isPgForm
                            || frm is StockTakeForm && AlneNix.AppStartup.Network.SkipFieldCaption) {
                        data.ReadLine();
                    }
                    string room = data.ReadLine();
                    // A missing header line is reported the same way as an empty file, and the
                    // import ends before gridData is touched.
                    if (TextExtensions.isNull(room)) {
                        AlneNix.AppStartup.Log.Write(1, AlneNix.AppStartup.Teigi.GetTable(tableName).TableCaption, AlneNix.MessageTranslator.TransMsg(26188), "", true);
                        return false;
                    } if (tableName == AlneNix.AppStartup.UserTbl && room.Contains("CONT")) {
                        room = room.Replace("CONT", "NOTE");
                    }
                    if (ReadTSV) {
                        TextExtensions.MakeListFromtabu(mfldList, room, true);
                    } else {
                        TextExtensions.MakeListFrom(mfldList, room, true);
                    }
                    // Seik and receipt imports need the calendar. A failed CaleCheck ends the
                    // import with SkipErrMsg set. A passing check lets MakeCaleHenkanList update
                    // henkanTable before the renames below are applied.
                    if (TextExtensions.In(tableName, new[] { AlneNix.AppStartup.SeikTbl, AlneNix.AppStartup.ReceTbl })) {
                        if (!FormEnvironment.CaleCheck(true)) {
                            SkipErrMsg = true;
                            AlneNix.AppStartup.Err.Exit(AppGlobals.cNoMsg);
                            return false;
                        }
                        MakeCaleHenkanList(ref henkanTable);
                    }
                    // Header names are renamed in place through henkanTable, so mfldList,
                    // excludedFields and the forceWrite key checks all work with target field
                    // names.
                    if (henkanTable.Count > 0) {
                        for (int i = 0; i < mfldList.Count; i++) {
                            if (henkanTable.ContainsKey(mfldList[i])) {
                                mfldList[i] = henkanTable[mfldList[i]];
                            }
                        }
                    }
                    // The probe query puts the Line counter, the EResult message column and,
                    // except for AActTbl, an empty DKUBU column ahead of the table's own fields.
                    // The where 1=2 clause returns the schema with no rows. Transaction-mode slip,
                    // RAct and receipt imports add further working columns to the same query.
                    string q1 = ",'' as DKUBU";
                    if (tableName == AlneNix.AppStartup.AActTbl) {
                        q1 = "";
                    }
                    string q = "select 0 as Line,'' as EResult" + q1 + ",a.*" +
                        " from " + tableName + " a" +
                        " where 1=2";
                    if (isTranMode && tableName == AlneNix.AppStartup.SlipTbl) {
                        q = "select 0 as Line,'' as EResult ,'' as IPORDER,0 as IEDA,0 as IBUN,'' as OYAORDER,0 as OYAEDA " + q1 + ",a.*" +
                            " from " + tableName + " a" +
                            " where 1=2";
                    }
                    if (isTranMode && tableName == AlneNix.AppStartup.RActTbl) {
                        q = "select 0 as Line,'' as EResult ,'' as IPORDER,0 as IEDA,0 as IBUN,'' as FROMPS,'' as LOTNAME " + q1 +
                                ",a.*" +
    " from " + tableName + " a" +
    " where 1=2";
                    }
                    if (isTranMode && tableName == AlneNix.AppStartup.ReceTbl) {
                        q = "select 0 as Line,'' as EResult ,'' as IPORDER,0 as IEDA " + q1 + ",a.*" +
                            " from " + tableName + " a" +
                            " where 1=2";
                    }
                    AlneNix.AppStartup.Transactions.InitializeKanzan(insertData, false);
                    insertData.GetSQL(q, true);
                    // Transaction-mode project imports need NAME and TANI as plain columns and
                    // HIMOKU as an int column even when the table lacks them, so that values such
                    // as the item name can be set on them later.
                    if (TextExtensions.In(tableName, new[] { AlneNix.AppStartup.ProjTbl }) && isTranMode) {
                        if (!insertData.FieldExist("NAME")) {
                            insertData.Table.Columns.Add("NAME");
                        }
                        if (!insertData.FieldExist("TANI")) {
                            insertData.Table.Columns.Add("TANI");
                        }
                        if (!insertData.FieldExist("HIMOKU")) {
                            DataColumn fldHimoku = new DataColumn();
                            fldHimoku.DataType = typeof(int);
                            fldHimoku.ColumnName = "HIMOKU";
                            insertData.Table.Columns.Add(fldHimoku);
                        }
                    }
                    // In forceWrite mode insertData is reloaded with every existing row whose
                    // SKUBU is at least 0, sorted by the key columns. Each file record can then
                    // update a preloaded row found by its primary key. Only rows marked Added
                    // survive at the end.
                    if (forceWrite) {
                        insertData.GetSQL("select 0 as Line,'' as EResult,'' as DKUBU,a.*" +
                " from " + tableName + " a" +
                " where SKUBU>=0", true);
                        insertData.Table.DefaultView.Sort = "CODE,SKUBU,BUMO,NEXTBUMO";
                    }
                    // gridData gets only the plain table schema here; its rows are replaced by a
                    // copy of insertData when the import finishes.
                    gridData.GetSQL("select * from " + tableName + " where 1=2", false);
                    excludedFields.Clear();
                    // Any target column that the header does not name goes into excludedFields,
                    // except the three working columns Line, EResult and DKUBU. In forceWrite mode
                    // nothing is excluded.
                    foreach (DataColumn col in insertData.Table.Columns) {
                        if (TextExtensions.isNotNull(room) && !mfldList.Contains(col.Caption) && TextExtensions.NotIn(col.Caption, new[] { "Line", "EResult", "DKUBU" }) && !forceWrite) {
                            excludedFields.Add(col.Caption);
                        }
                    }
                    gridData.tName = tableName;
                    if (insertData.FieldExist("DKUBU1")) {
                        insertData.Table.Columns.Remove("DKUBU1");
                    }
                    // MakeTargetList receives the final insertData columns, the renames and the
                    // header line. It fills indexKeyMap and num_FldList, which transaction mode
                    // uses below for decimal defaults.
                    MakeTargetList(insertData, ref indexKeyMap, henkanTable, room, num_FldList);

                    // Reaching end of stream right after the header means there is no data line,
                    // and this is reported the same way as an empty file.
                    if (data.EndOfStream) {
                        AlneNix.AppStartup.Log.Write(1, AlneNix.AppStartup.Teigi.GetTable(tableName).TableCaption, AlneNix.MessageTranslator.TransMsg(26188), "", true);
                        return false;
                    }
                    // The whole file is read again and split only on CRLF, so the pieces include
                    // the caption and header lines, which the loop skips with firstLine and skip.
                    // The progress maximum is the number of pieces, including those lines.
                    string wallData = System.IO.File.ReadAllText(filePath, org_enc);
                    string[] splt = new[] { "\r\n" };
                    string[] readLines = wallData.Split(splt, StringSplitOptions.None);
                    AlneNix.AppStartup.Counter.ResetMax2(readLines.Length);
                    // line numbers accepted rows for the Line column. l1 is the 1-based physical
                    // line used in forceWrite messages. importCnt and TextReadRowNum count
                    // processed records, including records that are later dropped.
                    int line = 0;
                    int l1 = 0;
                    int importCnt = 0;
                    AppGlobals.TextReadRowNum = 0;
                    string roomCont = "";
                    string roomCont1 = "";
                    // org_hl is a copy of the column map taken once. Each record starts from it
                    // because, in transaction mode, an empty numeric cell removes its column from
                    // indexKeyMap for that record only.
                    SortedList<int, string> org_hl = new SortedList<int, string>(this.indexKeyMap);
                    List<string> TDHdrLine = new List<string>();
                    // These caches hold the last branch number handed out per order for receipts
                    // and per seiban for Seib rows. Several new rows for one key then get
                    // consecutive numbers without another database query.
                    Dictionary<string, int> receEdaMap = new Dictionary<string, int>();
                    Dictionary<string, int> seibEdaMap = new Dictionary<string, int>();
                    foreach (string roomp in readLines) {
                        AlneNix.AppStartup.Counter.Count();
                        l1++;
                        // Blank lines are skipped unless the loop is still waiting for the caption
                        // or the header.
                        if (!TextExtensions.isNull(roomp) || firstLine || skip) {
                            this.indexKeyMap = new SortedList<int, string>(org_hl);
                            bool sedaEmpty = true;
                            bool bedaEmpty = true;
                            if ((TextExtensions.In(this, new Form[] { Instance, TxtReadForm.Instance }) && SkipCaptionCheckBox.Checked && !isPgForm
                                    || frm is StockTakeForm && AlneNix.AppStartup.Network.SkipFieldCaption) && firstLine) {
                                firstLine = false;
                                skip = true;
                                continue;
                            }
                            // The header line is kept in pendingKey, and forceWrite reads it again
                            // for every record to learn each cell's column name.
                            if (firstLine | skip) {
                                pendingKey = roomp;
                                firstLine = false;
                                skip = false;
                                // forceWrite needs CODE, BUMO, SKUBU, DATE and VOL in the header.
                                // If any is missing, insertData is reset to the empty schema,
                                // which drops the preloaded rows. The import then stops with a
                                // message listing the missing names, for example CODE,VOL.
                                if (forceWrite) {
                                    string xg_cols = "";
                                    if (!mfldList.Contains("CODE")) {
                                        xg_cols = Dialogs.BetweenAddStr(",", xg_cols, "CODE");
                                    }
                                    if (!mfldList.Contains("BUMO")) {
                                        xg_cols = Dialogs.BetweenAddStr(",", xg_cols, "BUMO");
                                    }
                                    if (!mfldList.Contains("SKUBU")) {
                                        xg_cols = Dialogs.BetweenAddStr(",", xg_cols, "SKUBU");
                                    }
                                    if (!mfldList.Contains("DATE")) {
                                        xg_cols = Dialogs.BetweenAddStr(",", xg_cols, "DATE");
                                    }
                                    if (!mfldList.Contains("VOL")) {
                                        xg_cols = Dialogs.BetweenAddStr(",", xg_cols, "VOL");
                                    }
                                    if (TextExtensions.isNotNull(xg_cols)) {
                                        insertData.GetSQL(q, true);
                                        string msg = AlneNix.MessageTranslator.TransMsg(38882) + AlneNix.MessageTranslator.TransMsg(7847) + "=" + xg_cols;
                                        AlneNix.AppStartup.Err.Exit(msg);
                                        return false;
                                    }
                                }
                                continue;
                            }
                            // TDHdrLine holds this record's cells by file position, so
                            // TDHdrLine[mfldList.IndexOf(name)] reads the cell for a header field.
                            // It is split from the current physical line, before any continuation
                            // join below.
                            if (forceWrite) {
                                string lineText = roomp;
                                lineText = Dialogs.ExchangeSigns(lineText);
                                if (AlneNix.AppStartup.Network.ReadTSV) {
                                    TDHdrLine = TextExtensions.TabuTextToList(lineText);
                                } else {
                                    TDHdrLine = TextExtensions.CommaTextToList(lineText);
                                }
                            }
                            // A record whose separator count shows fewer cells than mapped columns
                            // is held in roomCont1 and joined with CRLF to the next line. Example:
                            // with 5 mapped columns, a line with 2 commas (3 cells) is held. If
                            // the next line adds 2 more commas, the joined text has 4 commas,
                            // which means 5 cells, and it is processed.
                            roomCont = roomp;
                            if (TextExtensions.isNotNull(roomCont1)) {
                                roomCont = roomCont1 + "\r\n" + roomCont;
                                roomCont1 = "";
                            }
                            if (ReadTSV) {
                                if ((Dialogs.GetTabuCount(roomCont) + 1) >= indexKeyMap.Count) {
                                    //続行して下のthenのブロックに行く
                                } else {
                                    roomCont1 = roomCont;
                                    continue;
                                }
                            }
                            else {
                                if ((Dialogs.GetCommaCount(roomCont) + 1) >= indexKeyMap.Count) {
                                    //続行して下のthenのブロックに行く
                                } else {
                                    roomCont1 = roomCont;
                                    continue;
                                }
                            }

                            int chlmn = 0;
                            // Every record starts with a fresh row. For the delivery table,
                            // ENTRYUSER starts as the current user, and a file cell may replace it
                            // later.
                            DataRow addRow = insertData.Table.NewRow();
                            if (tableName == AlneNix.AppStartup.DelvTbl) {
                                addRow["ENTRYUSER"] = AlneNix.AppGlobals.MyUserID;
                            }
                            bool edtCheck = false;
                            // Each primary-key field must have a value in this record. A
                            // next-department key may be empty when the code's GetDoFukusuu value
                            // is in NotNextBumoSet; if its column is present it is then filled as
                            // NNB. The values build a filter such as CODE='A1' and BUMO='10', with
                            // quotes doubled. A matching preloaded row replaces addRow, and
                            // edtCheck marks it as an update.
                            if (forceWrite) {
                                List<string> keys = AlneNix.AppStartup.Teigi.GetTable(tableName).PrimaryIndex.FieldStrs;
                                string useLastLine = "";
                                string xg_cols = "";
                                for (int i = 0; i < keys.Count; i++) {
                                    if (mfldList.Contains(keys[i])) {
                                        int mfldIndex = mfldList.IndexOf(keys[i]);
                                        if (keys[i] == AlneNix.AppGlobals.NextBumoFld && TextExtensions.isNull(TDHdrLine[mfldIndex]) && TextExtensions.In(Database.GetDoFukusuu(TDHdrLine[mfldList.IndexOf("CODE")]), AlneNix.AppGlobals.NotNextBumoSet)) {
                                            TDHdrLine[mfldIndex] = "NNB";
                                        }
                                        if (TextExtensions.isNotNull(TDHdrLine[mfldIndex])) {
                                            useLastLine = useLastLine + " and " + keys[i] + "='" + TDHdrLine[mfldIndex].Replace("'", "''") + "'";
                                        } else {
                                            if (keys[i] == AlneNix.AppGlobals.NextBumoFld && TextExtensions.In(Database.GetDoFukusuu(TDHdrLine[mfldList.IndexOf("CODE")]), AlneNix.AppGlobals.NotNextBumoSet)) {
                                                //'孫工番専用は次部門不要
                                            } else {
                                                xg_cols = Dialogs.BetweenAddStr(",", xg_cols, keys[i]);
                                            }
                                        }
                                    } else {
                                        if (keys[i] == AlneNix.AppGlobals.NextBumoFld && TextExtensions.In(Database.GetDoFukusuu(TDHdrLine[mfldList.IndexOf("CODE")]), AlneNix.AppGlobals.NotNextBumoSet)) {
                                            //'孫工番専用は次部門不要
                                        } else {
                                            xg_cols = Dialogs.BetweenAddStr(",", xg_cols, keys[i]);
                                        }
                                    }
                                }
                                // Missing keys put a message in EResult and clear flag. The record
                                // is still processed and, with no match, is added as a new row.
                                if (TextExtensions.isNotNull(xg_cols)) {
                                    string msg = AlneNix.MessageTranslator.TransMsg(38883) + l1.ToString() + AlneNix.MessageTranslator.TransMsg(29672) + ": " + AlneNix.MessageTranslator.TransMsg(38884) + " " + AlneNix.MessageTranslator.TransMsg(7847) + "=" + xg_cols;
                                    addRow["EResult"] = Dialogs.BetweenAddStr("\r\n", addRow["EResult"].ToString(), msg);
                                    AlneNix.AppStartup.Err.Pool(msg);
                                    flag = false;
                                } else {
                                    // Remove(0, 5) strips the leading " and ", so the filter
                                    // starts directly with the first key comparison.
                                    useLastLine = useLastLine.Remove(0, 5);
                                    DataRow[] lastLines = insertData.Table.Select(useLastLine);
                                    if (lastLines.Length != 0) {
                                        addRow = lastLines[0];
                                        edtCheck = true;
                                    }
                                }
                            }
                            StockTransferProcessor sLocalTbl = null;
                            WithdrawalForm hActTblForXG_GK = null;
                            // In transaction mode every decimal field listed in num_FldList starts
                            // at AActFloatDefVal, so a cell left empty keeps that default.
                            if (isTranMode) {
                                foreach (string fldN in num_FldList) {
                                    if (insertData.FieldExist(fldN) && insertData.FieldExist(fldN) && TextExtensions.In(insertData.GetFieldType(fldN), new[] { AppGlobals.TFieldType.ftDecimal })) {
                                        addRow[fldN] = AppConfig.AActFloatDefVal;
                                    }
                                }
                                // Some tables need a helper before the cells are read. SActTbl
                                // runs its pre-processing on the raw record now. The payable and
                                // HAct helpers are only created here and are used after both cell
                                // passes.
                                if (tableName == AlneNix.AppStartup.SActTbl) {
                                    ActivityValidator prevGK_SActTbl = new ActivityValidator(AppConfig, null, null, null, null);
                                    prevGK_SActTbl.ReadToDataTable_MaeShori(roomCont, q, this.indexKeyMap, ref addRow);
                                } else if (UsePreferredPayableForm) {
                                    sLocalTbl = new StockTransferProcessor(AppConfig, null);
                                } else if (tableName == AlneNix.AppStartup.HActTbl) {
                                    // The HAct helper is given the input types this user may
                                    // write: H, C, both, or null when neither permission is
                                    // ReadWrite2.
                                    string[] kengenTypes = null;
                                    AlneNix.TKengen kengenH = AlneNix.AppStartup.Sessions.MyKengen(AlneNix.AppStartup.FileLib.fcAInptH_H);
                                    AlneNix.TKengen kengenC = AlneNix.AppStartup.Sessions.MyKengen(AlneNix.AppStartup.FileLib.fcAInptH_C);
                                    if (kengenH == AlneNix.TKengen.ReadWrite2 && kengenC == AlneNix.TKengen.ReadWrite2) {
                                        kengenTypes = new[] { "H", "C" };
                                    } else if (kengenH == AlneNix.TKengen.ReadWrite2) {
                                        kengenTypes = new[] { "H" };
                                    } else if (kengenC == AlneNix.TKengen.ReadWrite2) {
                                        kengenTypes = new[] { "C" };
                                    }
                                    hActTblForXG_GK = new WithdrawalForm(AppConfig, null, null, kengenTypes);
                                }
                            }
                            // restLine feeds the first cell pass and rowText, an identical copy,
                            // feeds the second. Both start from ExchangeSigns output, and each
                            // cell is restored with ReExchangeSigns after splitting.
                            string restLine = Dialogs.ExchangeSigns(roomCont);
                            string rowText = restLine;
                            string headerRest = pendingKey;
                            string colName = "";
                            string dateFld = "";
                            bool dateNull = false;
                            int dateNr = 0;
                            string volText = "";
                            string codeText = "";
                            string nextBumoText = "";
                            bool b1_sumi = false;
                            bool k_sumi = false;
                            // Before any cell is assigned, forceWrite scans the record once,
                            // pairing each cell with its header name. This finds the target date
                            // column, quantity, both done flags, code and next department. The
                            // VOL, DENPSUMI and KOTEISUMI cells in the main pass depend on these
                            // values whatever the column order.
                            if (forceWrite) {
                                headerRest = Dialogs.ExchangeSigns(headerRest);
                                string restCols = restLine;
                                string cellText = "";
                                string vs = "";
                                while (TextExtensions.isNotNull(restCols)) {
                                    cellText = Dialogs.CutStrNT(separator, ref restCols);
                                    colName = Dialogs.CutStrNT(separator, ref headerRest);
                                    if (this.henkanTable.ContainsKey(colName)) {
                                        colName = this.henkanTable[colName];
                                    }
                                    switch (colName) {
                                        // A DATE cell is looked up in henkanTable to get the name
                                        // of the column that will receive the quantity. dateNr is
                                        // the number in that name from its third character on; a
                                        // mapped name such as AB12 gives 12. An unknown non-empty
                                        // DATE is an error, and an empty one sets dateNull.
                                        case "DATE":
                                            if (henkanTable.ContainsKey(cellText)) {
                                                dateFld = henkanTable[cellText];
                                                dateNr = Dialogs.ConvI(TextExtensions.Substr(dateFld, 2));
                                            } else {
                                                if (TextExtensions.isNotNull(cellText)) {
                                                    vs = AlneNix.MessageTranslator.TransMsg(38883) + l1.ToString() + AlneNix.MessageTranslator.TransMsg(29672) + ": " + AlneNix.MessageTranslator.TransMsg(40553) + " DATE=" + cellText;
                                                    AlneNix.AppStartup.Err.Pool(vs);
                                                    addRow["EResult"] = Dialogs.BetweenAddStr("\r\n", addRow["EResult"].ToString(), vs);
                                                    flag = false;
                                                } else {
                                                    dateNull = true;
                                                }
                                            }
                                            break;
                                        case "VOL":
                                            volText = cellText;
                                            break;
                                        case "DENPSUMI":
                                            // DENPSUMI and KOTEISUMI count as set only when the
                                            // trimmed cell is exactly 1.
                                            b1_sumi = cellText.Trim() == "1";
                                            break;
                                        case "KOTEISUMI":
                                            k_sumi = cellText.Trim() == "1";
                                            break;
                                        case "CODE":
                                            codeText = cellText;
                                            break;
                                        case "NEXTBUMO":
                                            nextBumoText = cellText;
                                            break;
                                    }
                                }
                                // An empty DATE or VOL is reported together with the missing
                                // names. Also reported: a code whose GetDoSeiban value is not in
                                // f0_SeibanSet, and a NotNextBumo next department for a code whose
                                // GetDoFukusuu value is in NextBumoSet. Each of these clears flag
                                // but leaves the record in the import.
                                if (dateNull || TextExtensions.isNull(volText)) {
                                    string xg_cols = "";
                                    if (TextExtensions.isNull(dateFld)) {
                                        xg_cols = Dialogs.BetweenAddStr(",", xg_cols, "DATE");
                                    }
                                    if (TextExtensions.isNull(volText)) {
                                        xg_cols = Dialogs.BetweenAddStr(",", xg_cols, "VOL");
                                    }
                                    string msg = AlneNix.MessageTranslator.TransMsg(38883) + l1.ToString() + AlneNix.MessageTranslator.TransMsg(29672) + ": " + AlneNix.MessageTranslator.TransMsg(38885) + " " + AlneNix.MessageTranslator.TransMsg(7847) + xg_cols;
                                    addRow["EResult"] = Dialogs.BetweenAddStr("\r\n", addRow["EResult"].ToString(), msg);
                                    AlneNix.AppStartup.Err.Pool(msg);
                                    flag = false;
                                }
                                if (TextExtensions.isNotNull(codeText) && TextExtensions.NotIn(Database.GetDoSeiban(codeText), AlneNix.AppGlobals.f0_SeibanSet)) {
                                    string msg = AlneNix.MessageTranslator.TransMsg(38883) + l1.ToString() + AlneNix.MessageTranslator.TransMsg(29672) + ": " + AlneNix.MessageTranslator.TransMsg(38886);
                                    addRow["EResult"] = Dialogs.BetweenAddStr("\r\n", addRow["EResult"].ToString(), msg);
                                    AlneNix.AppStartup.Err.Pool(msg);
                                    flag = false;
                                } if (TextExtensions.isNotNull(nextBumoText) && nextBumoText == AlneNix.AppGlobals.NotNextBumo && TextExtensions.In(Database.GetDoFukusuu(codeText), AlneNix.AppGlobals.NextBumoSet)) {
                                    string msg = AlneNix.MessageTranslator.TransMsg(38883) + l1.ToString() + AlneNix.MessageTranslator.TransMsg(29672) + ": " + AlneNix.MessageTranslator.TransMsg(42262);
                                    addRow["EResult"] = Dialogs.BetweenAddStr("\r\n", addRow["EResult"].ToString(), msg);
                                    AlneNix.AppStartup.Err.Pool(msg);
                                    flag = false;
                                }
                                // headerRest is rewound to the full header so the main pass can
                                // pair cells with names again from the first column.
                                headerRest = pendingKey;
                                headerRest = Dialogs.ExchangeSigns(headerRest);
                            }
                            // These counters include this record even if it is dropped later, so
                            // messages that use them refer to processed records, not accepted
                            // rows.
                            importCnt++;
                            AppGlobals.TextReadRowNum++;
                            // chlmn is the zero-based position of the current cell. A cell is
                            // handled when indexKeyMap maps that position, or, in forceWrite mode,
                            // when its column is VOL, DENPSUMI or KOTEISUMI and a target date
                            // column was found.
                            while (TextExtensions.isNotNull(restLine)) {
                                room = Dialogs.CutStrNT(separator, ref restLine);
                                room = Dialogs.ReExchangeSigns(room);
                                if (forceWrite) {
                                    colName = Dialogs.CutStrNT(separator, ref headerRest);
                                    if (this.henkanTable.ContainsKey(colName)) {
                                        colName = this.henkanTable[colName];
                                    }
                                }
                                if (indexKeyMap.ContainsKey(chlmn) || forceWrite && TextExtensions.In(colName, new[] { "VOL", "DENPSUMI", "KOTEISUMI" }) && TextExtensions.isNotNull(dateFld)) {
                                    string fld;
                                    // VOL writes to the date column found in the pre-scan. A
                                    // leading + or - adds to or subtracts from the row's stored
                                    // value: with 10 stored, +5 gives 15 and -3 gives 7. A plain 8
                                    // replaces the stored value with 8.
                                    if (forceWrite && colName == "VOL") {
                                        fld = dateFld;
                                        room = volText;
                                        string sign = TextExtensions.Substr(room, 0, 1);
                                        if (TextExtensions.In(sign, new[] { "+", "-" })) {
                                            room = TextExtensions.Substr(room, 1);
                                            if (sign == "+") {
                                                room = Dialogs.ConvS((Dialogs.ConvD(addRow[fld]) + Dialogs.ConvD(room)));
                                            } else {
                                                room = Dialogs.ConvS((Dialogs.ConvD(addRow[fld]) - Dialogs.ConvD(room)));
                                            }
                                        }
                                    } else if (forceWrite && colName == "DENPSUMI") {
                                        fld = "SDKAKU";
                                        room = Dialogs.ConvS(addRow[fld]);
                                        if (b1_sumi && Dialogs.ConvI(room) < dateNr) {
                                            room = dateNr.ToString();
                                        }
                                    } else if (forceWrite && colName == "KOTEISUMI") {
                                        fld = "SKAKU";
                                        room = Dialogs.ConvS(addRow[fld]);
                                        if (k_sumi && Dialogs.ConvI(room) < dateNr) {
                                            room = dateNr.ToString();
                                        }
                                    } else {
                                        fld = this.indexKeyMap[chlmn];
                                    }
                                    // System fields, and TUVOL and KARIUVOL in transaction PAct
                                    // imports, have their file value discarded before the checks
                                    // below.
                                    if (IsSystemField(tableName, fld)) {
                                        room = null;
                                    }
                                    if (isTranMode && TextExtensions.In(tableName, new[] { AlneNix.AppStartup.PActTbl }) &&
                                   TextExtensions.In(fld, new[] { "TUVOL", "KARIUVOL" })) {
                                        room = null;
                                    }
                                    // SEDA and BEDA presence is recorded so that branch numbers
                                    // are generated later only for records that did not supply
                                    // one.
                                    if (isTranMode && tableName == AlneNix.AppStartup.ReceTbl && fld == "SEDA" && TextExtensions.isNotNull(room)) {
                                        sedaEmpty = false;
                                    }
                                    if (isTranMode && tableName == AlneNix.AppStartup.SeibTbl && fld == "BEDA" && TextExtensions.isNotNull(room)) {
                                        bedaEmpty = false;
                                    }
                                    // A cell is processed when it has a value or its field is a
                                    // string field. This means an empty string cell is still
                                    // assigned, while an empty numeric cell goes to the else
                                    // branch at the end.
                                    if (TextExtensions.isNotNull(room) || insertData.GetFieldType(fld) == AlneNix.AppGlobals.TFieldType.ftString) {
                                        if (fld != "INPUTDATE") {
                                            if (fld == "NEXTBUMO" && TextExtensions.isNull(room)) {
                                                room = AlneNix.AppGlobals.NotNextBumo;
                                            }
                                            // An empty DKUBU becomes DKubuNew, except for AActTbl.
                                            // A given DKUBU is uppercased and sets deleteMarked
                                            // when it equals DKubuDel. Outside AActTbl and ATrnTbl
                                            // it must also match the new, modify, delete or aka
                                            // code.
                                            if (fld == "DKUBU") {
                                                if (TextExtensions.isNull(room)) {
                                                    if (tableName != AlneNix.AppStartup.AActTbl) {
                                                        room = AppConfig.DKubuNew;
                                                    }
                                                } else {
                                                    room = room.ToUpper();
                                                    if (room == AppConfig.DKubuDel.ToUpper()) {
                                                        deleteMarked = true;
                                                    }
                                                    if (TextExtensions.NotIn(tableName, new[] { AlneNix.AppStartup.AActTbl, AlneNix.AppStartup.ATrnTbl }) &&
                                                        (room != AppConfig.DKubuNew.ToUpper()) &&
                                                        (room != AppConfig.DKubuModi.ToUpper()) &&
                                                        (room != AppConfig.DKubuDel.ToUpper()) &&
                                                        (room != AppConfig.DKubuAka.ToUpper())) {
                                                        // An invalid code is reported with errLine, the Line
                                                        // number the next accepted row would get; in the
                                                        // alternate stock form it is reported with importCnt
                                                        // instead. There, under SetTransactionOneRecordTana,
                                                        // the record is abandoned by clearing skipOne and
                                                        // leaving the cell loop, and flag is not cleared.
                                                        int errLine = line + 1;
                                                        if (UseAlternateStockForm) {
                                                            AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(43020) + "\r\n" + string.Format(AlneNix.MessageTranslator.TransMsg(43021), importCnt) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43022) + room);
                                                            if (AlneNix.AppStartup.Network.SetTransactionOneRecordTana) {
                                                                skipOne = false;
                                                                break;
                                                            }
                                                            flag = false;
                                                        } else {
                                                            AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(43020) + "\r\n" + string.Format(AlneNix.MessageTranslator.TransMsg(43021), errLine) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43022) + room);
                                                            flag = false;
                                                        }
                                                    }
                                                }
                                            }
                                            // For SeikTbl, SKUBU is passed through
                                            // GQFSeikKubuSetText. SKAKU or SDKAKU text of six or
                                            // more characters becomes a calendar number through
                                            // SetYMD19S and CaleFindNewNr. When that call reports
                                            // -1 in its out value, the stored value becomes 0.
                                            if (tableName == AlneNix.AppStartup.SeikTbl) {
                                                if (fld == "SKUBU") {
                                                    room = Dialogs.ConvS(AlneNix.AppStartup.Transactions.GQFSeikKubuSetText(fld, room));
                                                }
                                                if (fld == "SKAKU" || fld == "SDKAKU") {
                                                    if (TextExtensions.isNotNull(room) && room.Length >= 6) {
                                                        int o;
                                                        int o1;
                                                        o = Dialogs.CaleFindNewNr(Dialogs.SetYMD19S(room), -1, out o1);
                                                        if (o1 == -1) {
                                                            room = "0";
                                                        } else {
                                                            room = Dialogs.ConvS(o);
                                                        }
                                                    }
                                                }
                                            }
                                            // A Seik CODE starting with " Cale" (with a leading
                                            // space) drops the record. A message is logged only
                                            // for the first such record, and clearing skipOne
                                            // before the break keeps the row out.
                                            if (tableName == AlneNix.AppStartup.SeikTbl &&
                                            fld.ToUpper() == "CODE" &&
                                            TextExtensions.Substr(room, 0, 5) == " Cale"
                                                ) {
                                                if (firstLineCol) {
                                                    AlneNix.AppStartup.Log.Write(1, AlneNix.AppStartup.Teigi.GetTable(tableName).TableCaption, AlneNix.MessageTranslator.TransMsg(32429) + AlneNix.MessageTranslator.TransMsg(32430), "", true);
                                                }
                                                firstLineCol = false;
                                                skipOne = false;
                                                break;
                                            }
                                            // Date fields are format-checked on a copy, room2,
                                            // only in two cases: in transaction mode with
                                            // SetTransactionOneRecord off, or outside it with the
                                            // update checkbox ticked. A failure adds an EResult
                                            // message carrying TextReadRowNum and clears flag. The
                                            // cell value itself is left as read.
                                            if (isTranMode && !AppConfig.SetTransactionOneRecord || !isTranMode && this.DoUpdateCheckBox.Checked) {
                                                if (TextExtensions.In(AlneNix.AppStartup.Teigi.GetTable(tableName).GetField(fld).Tp, new[] { TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpDateTime })) {
                                                    string room2 = room;
                                                    if (!Dialogs.SetDateFormatOrg(ref room2, 0, AlneNix.AppGlobals.TDateCheckMode.DateCheck, false, true, AppConfig.DispDateShift, AppConfig.AddShiftPoint)) {
                                                        addRow["EResult"] = Dialogs.BetweenAddStr("\r\n", addRow["EResult"].ToString(), AlneNix.MessageTranslator.TransMsg(38883) + " " + AppGlobals.TextReadRowNum + AlneNix.MessageTranslator.TransMsg(29672) + ": " + AlneNix.MessageTranslator.TransMsg(31735) + " " + AlneNix.MessageTranslator.TransMsg(46518) + "=" + fld + ", " + AlneNix.MessageTranslator.TransMsg(32433) + "=" + room + AlneNix.AppGlobals.ShiftErrStr);
                                                        AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(38883) + " " + AppGlobals.TextReadRowNum + AlneNix.MessageTranslator.TransMsg(29672) + ": " + AlneNix.MessageTranslator.TransMsg(31735) + " " + AlneNix.MessageTranslator.TransMsg(46518) + "=" + fld + ", " + AlneNix.MessageTranslator.TransMsg(32433) + "=" + room + AppGlobals.ShiftErrStr, "");
                                                        flag = false;
                                                    }
                                                }
                                            }
                                            // Numeric fields must parse: integers through
                                            // int.TryParse, doubles and decimals through their
                                            // TryParse with ShisuuHenkan as a fallback.
                                            // ShisuuHenkan can rewrite room and clear the error.
                                            // For decimal currency-rate fields outside filtering,
                                            // room first goes through NumOnly when
                                            // insertData.XCurre is 1.
                                            string convErr = "";
                                            if (insertData.GetFieldType(fld) == AppGlobals.TFieldType.ftInteger) {
                                                if (!int.TryParse(Dialogs.ConvS(room), out x2)) {
                                                    convErr = AlneNix.MessageTranslator.TransMsg(29095);
                                                }
                                            } else if (insertData.GetFieldType(fld) == AppGlobals.TFieldType.ftDouble) {
                                                if (!double.TryParse(Dialogs.ConvS(room), out a2)) {
                                                    convErr = AlneNix.MessageTranslator.TransMsg(29096) + "(double)";
                                                    if (Dialogs.ShisuuHenkan(AppGlobals.TFieldType.ftDouble, ref room)) {
                                                        convErr = "";
                                                    }
                                                }
                                            } else if (insertData.GetFieldType(fld) == AlneNix.AppGlobals.TFieldType.ftDecimal) {
                                                if (!isFiltering) {
                                                    AlneNix.TFieldTp tp = AlneNix.AppStartup.Teigi.GetTable(tableName).GetField(fld).Tp;
                                                    if (TextExtensions.In(tp, AppGlobals.RateCurrKaiTpSet) || TextExtensions.In(tp, AppGlobals.RateCurrUriTpSet)) {
                                                        if (insertData.XCurre == 1) {
                                                            room = Dialogs.NumOnly(room);
                                                        }
                                                    }
                                                }
                                                if (!decimal.TryParse(Dialogs.ConvS(room), out v2)) {
                                                    convErr = AlneNix.MessageTranslator.TransMsg(29096) + "(dcimal)";
                                                    if (Dialogs.ShisuuHenkan(AppGlobals.TFieldType.ftDecimal, ref room)) {
                                                        convErr = "";
                                                    }
                                                }
                                            }
                                            // In the alternate stock form a conversion error drops
                                            // the record by clearing skipOne and leaving the cell
                                            // loop; it also clears flag unless
                                            // SetTransactionOneRecordTana is on. Elsewhere the
                                            // field is left unassigned, the message goes to
                                            // EResult and the pool, and the record is kept.
                                            if (TextExtensions.isNotNull(convErr)) {
                                                if (UseAlternateStockForm) {
                                                    AlneNix.AppStartup.Err.Log(AlneNix.MessageTranslator.TransMsg(32431) + " " + AlneNix.MessageTranslator.TransMsg(7847) + "=" + fld + " : " + convErr + "\r\n" + AlneNix.MessageTranslator.TransMsg(32432) + " " + AlneNix.MessageTranslator.TransMsg(32433) + "=" + room + " \r\n" + string.Format(AlneNix.MessageTranslator.TransMsg(43021), importCnt), "");
                                                    if (!AlneNix.AppStartup.Network.SetTransactionOneRecordTana) {
                                                        flag = false;
                                                    }
                                                    skipOne = false;
                                                    break;
                                                } else {
                                                    addRow["EResult"] = Dialogs.BetweenAddStr("\r\n", addRow["EResult"].ToString(), AlneNix.MessageTranslator.TransMsg(32431) + " " + AlneNix.MessageTranslator.TransMsg(7847) + "=" + fld + " : " + convErr + "\r\n" + AlneNix.MessageTranslator.TransMsg(32432) + " " + AlneNix.MessageTranslator.TransMsg(32433) + "=" + room);
                                                    AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(32431) + " " + AlneNix.MessageTranslator.TransMsg(7847) + "=" + fld + " : " + convErr + "\r\n" + AlneNix.MessageTranslator.TransMsg(32432) + " " + AlneNix.MessageTranslator.TransMsg(32433) + "=" + room, "");
                                                    flag = false;
                                                }
                                            } else if (TextExtensions.In(tableName, new[] { AlneNix.AppStartup.DelvTbl, AlneNix.AppStartup.DlvMTbl }) && fld == "ENTRYUSER" && TextExtensions.isNull(room)) {
                                                addRow[fld] = AlneNix.AppGlobals.MyUserID;
                                            } else {
                                                // With CodeStrLChgMode on, fields in MojiChkFldList
                                                // and CURRE are stored in upper case.
                                                if (AlneNix.AppStartup.Network.CodeStrLChgMode) {
                                                    if (TextExtensions.In(fld, AppGlobals.MojiChkFldList) || fld == "CURRE") {
                                                        room = room.ToString().ToUpper();
                                                    }
                                                }
                                                // In transaction mode without forceWrite, an EResult
                                                // column in the file is not copied, so messages
                                                // written by this import are not replaced by file
                                                // content.
                                                if (!isTranMode || forceWrite || fld.ToUpper() != "ERESULT") {
                                                    addRow[fld] = room;
                                                }
                                            }
                                            // Any cell reaching this point marks the record for
                                            // adding, unless a later rejecting break clears
                                            // skipOne again.
                                            skipOne = true;
                                        } else {
                                            //'                            only insert weather input date is *** or current date,
                                            //'                            because the startup timing is different,
                                            //'                            e.g. rset12->tr41 & add data in tr41tmp folder & tr41 start up
                                        }
                                    } else {
                                        // In transaction mode an empty numeric or auto-increment
                                        // cell removes its position from indexKeyMap for this
                                        // record. The second pass and the table helpers then do
                                        // not see that field, and the default set earlier stays.
                                        if (isTranMode && TextExtensions.isNull(room) && TextExtensions.In(insertData.GetFieldType(fld), new[] { AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDecimal, AppGlobals.TFieldType.ftAutoInc })) {
                                            indexKeyMap.Remove(chlmn);
                                        }
                                    }
                                }
                                // SetTodayInputDate runs after every cell, mapped or not, with a
                                // flag telling whether the table is in LocalTblSet.
                                Database.SetTodayInputDate(addRow, TextExtensions.In(tableName, AlneNix.AppGlobals.LocalTblSet));
                                chlmn++;
                            }
                            // The record becomes a row only when skipOne is set. Line gets the
                            // next sequence number only while it is still 0, so a preloaded row
                            // matched again in forceWrite keeps the number from its first update.
                            if (skipOne) {
                                if (Dialogs.ConvI(addRow["Line"]) == 0) {
                                    line++;
                                    addRow["Line"] = line;
                                }
                                // A project row whose DOSEIBAN was not in the file, or still holds
                                // AActFloatDefVal, gets its seiban from GetDoSeiban. This happens
                                // only when CODE came from the file and exists in the head table.
                                if (tableName == AlneNix.AppStartup.ProjTbl) {
                                    if (excludedFields.Contains("DOSEIBAN") || (decimal)Dialogs.ConvI(addRow["DOSEIBAN"]) == AppConfig.AActFloatDefVal) {
                                        if (!excludedFields.Contains("CODE") && Database.GetInt("select count(*) from " + AlneNix.AppStartup.HeadTbl + " where CODE=" + Database.MojiIns(Dialogs.ConvS(addRow["CODE"]))) > 0) {
                                            addRow["DOSEIBAN"] = Database.GetDoSeiban(Dialogs.ConvS(addRow["CODE"]));
                                        }
                                    }
                                }

                                TDMode dMode;
                                // An updated preloaded row is marked Added through AcceptChanges
                                // followed by SetAdded, so GetChanges(Added) at the end keeps it
                                // along with new rows. Only new rows are added to the table.
                                if (edtCheck) {
                                    addRow.AcceptChanges();
                                    addRow.SetAdded();
                                } else {
                                    // New settings rows get TEXTVAL converted to its stored form
                                    // with the same rules as the pre-scan. Here the rules are
                                    // keyed by the fixed ENTRY names CHANGECRLF, CHANGECOMMA,
                                    // CHANGECOLON and CHANGESEMICOLON.
                                    if (tableName == AlneNix.AppStartup.ContTbl && !excludedFields.Contains("ENTRY") && !excludedFields.Contains("TEXTVAL")) {
                                        string entryName = Dialogs.ConvS(addRow["ENTRY"]).ToUpper();
                                        if (entryName == "CHANGECRLF") {
                                            if (!TextExtensions.isNull(Dialogs.ConvS(addRow["TEXTVAL"]))) {
                                                addRow["TEXTVAL"] = Dialogs.ExchangeCRLF(Dialogs.ConvS(addRow["TEXTVAL"]));
                                            }
                                        } else if (entryName == "CHANGECOMMA") {
                                            if (Dialogs.ConvS(addRow["TEXTVAL"]) == "," && TextExtensions.isNull(AppConfig.ChangeComma)) {
                                                addRow["TEXTVAL"] = "{#}";
                                            } else {
                                                addRow["TEXTVAL"] = Dialogs.ExchangeComma(Dialogs.ConvS(addRow["TEXTVAL"]));
                                            }
                                        } else if (entryName == "CHANGECOLON") {
                                            if (TextExtensions.isNull(Dialogs.ConvS(addRow["TEXTVAL"]))) {
                                                addRow["TEXTVAL"] = "{$}";
                                            } else {
                                                addRow["TEXTVAL"] = Dialogs.ConvS(addRow["TEXTVAL"]).Replace(":", AppConfig.ChangeColon);
                                            }
                                        } else if (entryName == "CHANGESEMICOLON") {
                                            if (TextExtensions.isNull(Dialogs.ConvS(addRow["TEXTVAL"]))) {
                                                addRow["TEXTVAL"] = "{%}";
                                            } else {
                                                addRow["TEXTVAL"] = Dialogs.ConvS(addRow["TEXTVAL"]).Replace(";", AppConfig.ChangeSemicolon);
                                            }
                                        }
                                    }
                                    insertData.Table.Rows.Add(addRow);
                                }
                                // The second pass reads the current value at CurrentIndex and
                                // writes with SetVal, so CurrentIndex must point at this row. A
                                // matched preloaded row can sit anywhere in the table, which is
                                // why forceWrite uses IndexOf.
                                insertData.CurrentIndex = insertData.Table.Rows.Count - 1;
                                if (forceWrite) {
                                    insertData.CurrentIndex = insertData.Table.Rows.IndexOf(addRow);
                                }
                                chlmn = 0;
                                // The second pass runs the cells through the column map again, now
                                // also removing double quotes, and sets each value through the
                                // table's typed converters. INPUTDATE, DKUBU, SKAKU, SDKAKU and
                                // system fields keep their values from the first pass.
                                while (TextExtensions.isNotNull(rowText)) {
                                    room = Dialogs.CutStrNT(separator, ref rowText);
                                    room = Dialogs.RemoveDoubleQuotation(room);
                                    room = Dialogs.ReExchangeSigns(room);
                                    if (indexKeyMap.ContainsKey(chlmn)) {
                                        string fld;
                                        fld = indexKeyMap[chlmn];

                                        if (fld == "NEXTBUMO" && TextExtensions.isNull(room)) {
                                            room = AlneNix.AppGlobals.NotNextBumo;
                                        }
                                        if (TextExtensions.isNotNull(room) || insertData.GetFieldType(fld) == AlneNix.AppGlobals.TFieldType.ftString) {
                                            if (TextExtensions.NotIn(fld, new[] { "INPUTDATE", "DKUBU", "SKAKU", "SDKAKU" }) && !IsSystemField(tableName, fld)) {
                                                FieldDef eFld = AlneNix.AppStartup.Teigi.GetTable(tableName).GetField(fld);
                                                TFieldTp tp = eFld.Tp;
                                                // TextNoKanzan is copied from AppConfig into the
                                                // global on every cell. With it on, only date-typed
                                                // fields and Seik SKUBU still go through
                                                // EachSetText. Outside the Seik SKUBU case, the
                                                // calendar table never does.
                                                AppGlobals.TextNoKanzan = AppConfig.TextNoKanzan;

                                                if (tableName != AlneNix.AppStartup.CaleTbl &&
                                                    (!AlneNix.AppGlobals.TextNoKanzan || TextExtensions.In(tp, new[] { TFieldTp.tpDate, TFieldTp.tpSDate, TFieldTp.tpEDate })) ||
                                                    (tableName == AlneNix.AppStartup.SeikTbl && fld.ToUpper() == "SKUBU")) {
                                                    object setVal = AlneNix.AppStartup.Transactions.EachSetText(insertData, tp, fld, room.ToString());
                                                    // User-defined fields whose names end in DATE keep
                                                    // their raw text when AddShiftToUserDateFld is on.
                                                    // The exception is an eight-digit numeric text,
                                                    // which SetYMD19S converts.
                                                    if (eFld.isUserField && TextExtensions.Substr(fld, fld.Length - 4, 4) == "DATE" && AppConfig.AddShiftToUserDateFld) {
                                                        setVal = room;
                                                        if (Dialogs.ConvS(setVal).Length == 8 && int.TryParse(Dialogs.ConvS(setVal), out x2)) {
                                                            setVal = Dialogs.SetYMD19S(Dialogs.ConvS(setVal));
                                                        }
                                                    }
                                                    if (setVal != insertData.GetVal(fld, insertData.CurrentIndex)) {
                                                        insertData.SetVal(fld, setVal);
                                                    }
                                                } else if (TextExtensions.In(tp, new[] { TFieldTp.tpDate, TFieldTp.tpDate19,
                                                    TFieldTp.tpSDate, TFieldTp.tpEDate, TFieldTp.tpNoChkDate})
                                                ||
(tp == TFieldTp.tpNon && TextExtensions.Substr(fld, fld.Length - 4, 4) == "DATE" && TextExtensions.NotIn(fld, new string[] {
    "APPROVEDATE","P_DATE","N_DATE","D_DATE","O_DATE","Y_DATE"})
    //固定日付は tpNoChkDate扱い
    && tableName != AlneNix.AppStartup.UserTbl //IUSERの日付フィールドは自由設定
)
                                                 ) {
                                                    // This branch covers fields not converted above that
                                                    // are date-typed, or untyped fields ending in DATE
                                                    // that are outside the fixed list and outside the
                                                    // user table. They are reformatted with
                                                    // SetDateFormat only when the cell is numeric. User
                                                    // fields are reformatted only when
                                                    // AddShiftToUserDateFld is on.
                                                    if (int.TryParse(Dialogs.ConvS(room), out x2)) {
                                                        if (!eFld.isUserField || AppConfig.AddShiftToUserDateFld) {
                                                            insertData.SetVal(fld, Dialogs.SetDateFormat(room));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    chlmn++;
                                }
                                // dMode comes from DivisionClass and defaults to NorM. In
                                // transaction mode an empty DivisionClass means a new record, and
                                // the mode decides how each table helper post-processes the row.
                                dMode = Dialogs.GetDMode(insertData.DivisionClass, AlneNix.TDMode.NorM);
                                if (isTranMode) {
                                    if (TextExtensions.isNull(insertData.DivisionClass)) {
                                        dMode = AlneNix.TDMode.New;
                                    }
                                    if (tableName == AlneNix.AppStartup.SActTbl) {
                                    } else if (UsePreferredPayableForm) {
                                        // Each helper receives insertData cast to its own table
                                        // type, together with the per-record column map, so it
                                        // sees which fields this record supplied.
                                        PActBusiness temp1 = (PActBusiness)(object)insertData;
                                        sLocalTbl.ReadToDataTable_AtoShori_ASoko(dMode, this.indexKeyMap, ref temp1, null);
                                    } else if (tableName == AlneNix.AppStartup.HActTbl) {
                                        ActTable temp1 = (ActTable)(object)insertData;
                                        hActTblForXG_GK.ReadToDataTable_AtoShori_HAct(dMode, this.indexKeyMap, ref temp1, null);
                                    } else if (AlneNix.AppStartup.Opt.Jyuchuu && tableName == AlneNix.AppStartup.ReceTbl) {
                                        ReceManager receManager = new ReceManager(AppConfig);
                                        // A new receipt with an order number but no SEDA gets a
                                        // branch number. The first for an order comes from
                                        // GetMaxEdaPlusOne(10, order), and later ones in this file
                                        // count up from the cache. Example: if the first call
                                        // returns 4, the next two rows of that order get 5 and 6.
                                        if (dMode == TDMode.New && TextExtensions.isNotNull(insertData.SOrder) && sedaEmpty && insertData.SlipNumber == 0) {
                                            if (receEdaMap.ContainsKey(insertData.SOrder)) {
                                                insertData.SlipNumber = receEdaMap[insertData.SOrder] + 1;
                                                receEdaMap.Remove(insertData.SOrder);
                                                receEdaMap.Add(insertData.SOrder, insertData.SlipNumber);
                                            } else {
                                                insertData.SlipNumber = Dialogs.GetMaxEdaPlusOne(10, insertData.SOrder);
                                                receEdaMap.Add(insertData.SOrder, insertData.SlipNumber);
                                            }
                                        }
                                        ReceiptTableAccess temp1 = (ReceiptTableAccess)(object)insertData;
                                        receManager.ReadToDataTable_AtoShori(this.indexKeyMap, ref temp1, null, dMode);
                                    } else if (tableName == AlneNix.AppStartup.SeibTbl) {
                                        // A new Seib row with a seiban but no BEDA is numbered the
                                        // same way. GetMaxBEda1 supplies the first number for each
                                        // seiban, and the cache counts up from there.
                                        if (dMode == TDMode.New && TextExtensions.isNotNull(insertData.Seiban) && bedaEmpty && insertData.BEda == 0) {
                                            if (seibEdaMap.ContainsKey(insertData.Seiban)) {
                                                insertData.BEda = seibEdaMap[insertData.Seiban] + 1;
                                                seibEdaMap.Remove(insertData.Seiban);
                                                seibEdaMap.Add(insertData.Seiban, insertData.BEda);
                                            } else {
                                                insertData.BEda = Database.GetMaxBEda1(insertData.Seiban);
                                                seibEdaMap.Add(insertData.Seiban, insertData.BEda);
                                            }
                                        }
                                    } else if (AlneNix.AppStartup.Opt.Jyuchuu && tableName == AlneNix.AppStartup.RActTbl) {
                                        ReceManager ractManager = new ReceManager(AppConfig);
                                        ractManager.ReadToDataTable_AtoShoriRAct(dMode, this.indexKeyMap, insertData);
                                    } else if (AlneNix.AppStartup.Opt.Proj && tableName == AlneNix.AppStartup.ProjTbl) {
                                        // A new project row takes defaults from the item master
                                        // joined with the head table for its CODE. The department
                                        // used is the file's BUMO when given, otherwise the head's
                                        // MAINBUMO. Each field the file lacks is copied from the
                                        // item and removed from excludedFields.
                                        string bumoExpr = "h.MAINBUMO";
                                        if (indexKeyMap.ContainsValue("BUMO") && TextExtensions.isNotNullBumo(insertData.Bumo)) {
                                            bumoExpr = Database.MojiIns(insertData.Bumo);
                                        }
                                        if (dMode == TDMode.New) {
                                            if (itemTbl.GetSQL("select i.VENDOR,i.HOKAN,i.JCODE,i.BUMO,i.DKAKU,h.NAME,i.HIMOKU,i.BUNR,i.LEAD,i.KOUKI,i.TANIKOUKI" + ",h.PROJONLY" +
                                                    " from " + AlneNix.AppStartup.ItemTbl + " i," + AlneNix.AppStartup.HeadTbl + " h" +
                                                    " where h.CODE=" + Database.MojiIns(insertData.Code) + " and i.CODE=h.CODE and i.BUMO=" + bumoExpr)) {
                                                if (!indexKeyMap.ContainsValue("VENDOR")) {
                                                    insertData.Vendor = itemTbl.Vendor;
                                                    excludedFields.Remove("VENDOR");
                                                }
                                                if (!indexKeyMap.ContainsValue("HOKAN")) {
                                                    insertData.Hokan = itemTbl.Hokan;
                                                    excludedFields.Remove("HOKAN");
                                                }
                                                if (!indexKeyMap.ContainsValue("JCODE")) {
                                                    insertData.JCode = itemTbl.JCode;
                                                    excludedFields.Remove("JCODE");
                                                }
                                                if (!indexKeyMap.ContainsValue("BUMO") || TextExtensions.isNullBumo(insertData.Bumo)) {
                                                    insertData.Bumo = itemTbl.Bumo;
                                                    excludedFields.Remove("BUMO");
                                                }
                                                if (!indexKeyMap.ContainsValue("NAME")) {
                                                    insertData.Name = itemTbl.Name;
                                                    excludedFields.Remove("NAME");
                                                }
                                                if (!indexKeyMap.ContainsValue("BUNRM")) {
                                                    insertData.BunrM = itemTbl.Bunr;
                                                    excludedFields.Remove("BUNRM");
                                                }
                                                // ITEMKUBU is derived unless the file gave 2 or 5: a
                                                // ProjOnly of 1 or 3 gives 1, and anything else
                                                // gives 0.
                                                if (!indexKeyMap.ContainsValue("ITEMKUBU") || TextExtensions.NotIn(insertData.ItemKubu, new[] { 2, 5 })) {
                                                    if (TextExtensions.In(itemTbl.ProjOnly, new[] { 1, 3 })) {
                                                        insertData.ItemKubu = 1;
                                                    } else {
                                                        insertData.ItemKubu = 0;
                                                    }
                                                    if (!indexKeyMap.ContainsValue("ITEMKUBU")) {
                                                        excludedFields.Remove("ITEMKUBU");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // With UseSameCode on, the main department comes from GetMainBumo
                                // for the zuban. An empty result leaves the file value, and a
                                // MainBumo that is still empty falls back to DefProjBumo.
                                if (tableName == AlneNix.AppStartup.ZuCdTbl && AlneNix.AppStartup.Opt.Proj) {
                                    string bumoExpr = "";
                                    if (AppConfig.UseSameCode) {
                                        bumoExpr = Database.GetMainBumo(insertData.Zuban);
                                    }
                                    if (TextExtensions.isNotNullBumo(bumoExpr)) {
                                        insertData.MainBumo = bumoExpr;
                                    }
                                    if (TextExtensions.isNullBumo(insertData.MainBumo)) {
                                        insertData.MainBumo = AppConfig.DefProjBumo;
                                    }
                                }
                                // A non-transaction receipt update needs JDate. A row without it
                                // is reported and clears flag, but it stays in the import.
                                if (AlneNix.AppStartup.Opt.Jyuchuu && tableName == AlneNix.AppStartup.ReceTbl && DoUpdateCheckBox.Checked && TextExtensions.isNull(insertData.JDate) && !isTranMode) {
                                    AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(43650), "");
                                    flag = false;
                                }
                            }
                            // For TogoTbl, the current record's EndItem and ContractId are set to
                            // fixed values for every processed record, whether or not it was
                            // added.
                            if (tableName == AlneNix.AppStartup.TogoTbl) {
                                insertData.EndItem = "dum";
                                insertData.ContractId = 0;
                            }
                        }
                    }
                    // forceWrite keeps only rows marked Added, which are updated or new rows, or
                    // an empty copy of the schema when there are none. The table is then rebuilt
                    // ordered by Line, so rows follow the order of their first update in the file.
                    if (forceWrite) {
                        insertData.Table = insertData.Table.GetChanges(DataRowState.Added) ?? insertData.Table.Clone();
                        DataRowEditor mr = new DataRowEditor();
                        mr.Table = insertData.Table.Copy();
                        DataRow[] drs = mr.Table.Select("", "Line ASC");
                        insertData.Table.Clear();
                        foreach (DataRow dr in drs) {
                            insertData.Table.ImportRow(dr);
                        }
                    }

                    // The log entry records the file path and the final RecordCount.
                    AlneNix.AppStartup.Log.Write(1, BtnTitle.Text,
                        AlneNix.MessageTranslator.TransMsg(36627) + filePath + "\r\n" + AlneNix.MessageTranslator.TransMsg(36628) + insertData.RecordCount, true);
                } finally {
                    data.Close();
                }
            } else flag = false;
            // Reached after a completed import or when the file is missing. Early returns skip
            // this copy and leave gridData as it was at that point.
            gridData.Table = insertData.Table.Copy();
            return flag;
        }
    }
}
