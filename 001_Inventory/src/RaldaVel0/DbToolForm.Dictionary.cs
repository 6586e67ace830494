/*
 * Maintains the translation dictionary table and the database schema from this tool form.
 * Translations are imported from a translation table into the dictionary. On SQL Server,
 * CopyLanguageColumns first tries a bulk copy through a temporary linked server. Otherwise the
 * import walks the rows and inserts each enabled language through SaveDictText. Edited entries are
 * written back to the translation database, and the dictionary is copied between the data and
 * management connections. The remaining handlers create, drop and reset tables, switch the
 * collation, and add user fields to chosen tables along with their companion and log tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Linq;
using AlneNix;
using Inventory;
using System.Data.SqlClient;
namespace RaldaVel0
{
    public partial class DbToolForm : Form
    {
        /// <summary>
        /// With rebuild false, the selected languages are reloaded from scratch. With rebuild true,
        /// only the change markers are cleared before reinserting. Both paths end in the same
        /// per-row loop over the loaded translation rows.
        /// </summary>
        private void ImportTranslations(Boolean rebuild)
        {
            // Every failure in the steps below is reported through Err.Show under the same caption
            // that Err.Begin opened.
            try
            {
                //エラーメッセージ初期化
                AppGlobals.Err.Begin(MessageTranslator.TransMsg(35303));
                Database.SetNoLockCheck(); //ロックヒント付加しない

                //SQLで設定されない言語の設定
                string languageColumns = "";
                // Confirmation text that collects one line per selected language and is shown in
                // the dialogs below.
                string confirmText = "\r\n\r\n" + MessageTranslator.TransMsg(35304);
                bool useEnglish = false;
                bool useChinese = false;
                bool useTraditional = false;
                bool useVietnamese = false;
                bool clearChanges = false;
                // Japanese is always deleted and reloaded. Each checked language adds an " or
                // LNG=" term, so ticking English and Chinese yields three terms: JPN, ENG and CHN.
                string deleteCondition = "LNG=" + Database.MojiIns("JPN");

                // The four menu checks choose the languages. The translation-table column name and
                // the dictionary code differ for Chinese (CHI→CHN) and Traditional (TRAD→CTR).
                if (DictMenuItemImport.Checked)
                {
                    languageColumns += ",ENG";
                    deleteCondition += " or LNG=" + Database.MojiIns("ENG");
                    useEnglish = true;
                    confirmText += "\r\n" + MessageTranslator.TransMsg(35305);
                }

                if (DictMenuItemExport.Checked)
                {
                    languageColumns += ",CHI";
                    deleteCondition += " or LNG=" + Database.MojiIns("CHN");
                    useChinese = true;
                    confirmText += "\r\n" + MessageTranslator.TransMsg(35306);
                }

                if (DictMenuItemCopy.Checked)
                {
                    languageColumns += ",TRAD";
                    deleteCondition += " or LNG=" + Database.MojiIns("CTR");
                    useTraditional = true;
                    confirmText += "\r\n" + MessageTranslator.TransMsg(35307);
                }

                if (DictMenuItemPaste.Checked)
                {
                    languageColumns += ",VTN";
                    deleteCondition += " or LNG=" + Database.MojiIns("VTN");
                    useVietnamese = true;
                    confirmText += "\r\n" + MessageTranslator.TransMsg(35308);
                }

                // FieldMenuItem adds only a confirmation line. It selects no column and no delete
                // term.
                if (FieldMenuItem.Checked)
                {
                    confirmText += "\r\n" + MessageTranslator.TransMsg(35560);
                }

                // Nothing to do when no extra language is ticked and FieldMenuItem is off as well.
                if (TextExtensions.isNull(languageColumns) && !FieldMenuItem.Checked)
                {

                    Dialogs.MsgS(MessageTranslator.TransMsg(35309) + "\r\n\r\n" + MessageTranslator.TransMsg(35310));
                    return;
                }

                // The import needs the translation database name from MdbConnection, so an empty
                // one stops here.
                if (TextExtensions.isNull(MdbConnection.Database))
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(35311));
                    return;
                }

                // On SQL Server, a normal import first tries the set-based copy. If that succeeds,
                // the row-by-row loop is skipped entirely.
                if (!rebuild && Database.DBType == TDBType.MSSQLType)
                {
                    Boolean copied;
                    CopyLanguageColumns("JPN" + languageColumns, out copied);

                    if (copied)
                    {
                        AppGlobals.Err.End(MessageTranslator.TransMsg(35303));
                        Dialogs.MsgEnd();
                        return;
                    }
                    else
                    {
                        // After a failed bulk copy, the user chooses whether to fall back to the
                        // row loop. Declining goes through CancelProc.
                        if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(35766)))
                            AppGlobals.Err.CancelProc(MessageTranslator.TransMsg(29786));

                    }
                }


                //翻訳マスタ取得
                if (!DataAccess.ExistRecord)
                    DataAccess.GetData("select ID,JPN" + languageColumns + " from " + TransConfig.TransTbl);


                // Rebuild keeps the existing rows and only blanks every non-empty CHNG value.
                // clearChanges then tells SaveDictText to treat the records accordingly.
                if (rebuild)
                {
                    if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(37538) + "\r\n" + MessageTranslator.TransMsg(35313) + confirmText))
                        return;

                    Database.ExeSQLNoInputDate("update " + AppGlobals.DictTbl + " set CHNG='' where CHNG<>'' and not(CHNG is null)");
                    clearChanges = true;
                }
                else
                {
                    // When the dictionary already has rows, confirming deletes only the languages
                    // in deleteCondition. Rows of unselected languages stay.
                    if (Database.GetInt("select count(DID) from " + AppGlobals.DictTbl) > 0)
                    {
                        if (Dialogs.MsgDlg(MessageTranslator.TransMsg(35314) + "\r\n" + MessageTranslator.TransMsg(35315) +
                                    "\r\n" + MessageTranslator.TransMsg(35316) + "\r\n" + MessageTranslator.TransMsg(35313) + confirmText))
                            Database.ExeSQL("delete from " + AppGlobals.DictTbl + " where " + deleteCondition);
                        else
                            AppGlobals.Err.CancelProc(MessageTranslator.TransMsg(29786));
                    }
                    else
                    {
                        if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(35317) + "\r\n" + MessageTranslator.TransMsg(35313) + confirmText))
                            return;
                    }
                }

                // One DictionaryDataAccess instance receives every insert of this run.
                DictionaryDataAccess dictTable = new DictionaryDataAccess();

                DataAccess.First();
                AppGlobals.Counter.Start(MessageTranslator.TransMsg(35318), DataAccess.RecordCount);
                AppGlobals.Counter.CMsg(MessageTranslator.TransMsg(35319) + "\r\n" + MessageTranslator.TransMsg(35320));

                // Stores today as a four-digit month-day string in changeUser, a field of the form
                // that this loop leaves unread.
                this.changeUser = DateTime.Today.ToString("MMdd");

                // The do/while runs the body once before Next is checked, so it relies on
                // DataAccess holding at least one row after First.
                do
                {
                    dictRecord.DID = DataAccess.GetInt("ID");

                    // SaveDictText builds the record for one language and text. A null TxtVal
                    // means nothing is inserted for that language.
                    dictRecord = SaveDictText("JPN", DataAccess.GetStr("JPN"), clearChanges);
                    if (dictRecord.TxtVal != null)
                    {
                        // Texts over 2000 characters are cut to their first 1990 characters. A
                        // 2500-character text is stored as 1990 characters, and one of exactly
                        // 2000 is kept whole.
                        if (dictRecord.TxtVal.Length > 2000)
                            dictRecord.TxtVal = TextExtensions.Substr(dictRecord.TxtVal, 0, 1990);
                        dictTable.Insert(dictRecord);
                    }

                    // The four optional language blocks repeat the Japanese step, each reading its
                    // own translation column under its dictionary code.
                    if (useEnglish)
                    {
                        dictRecord = SaveDictText("ENG", DataAccess.GetStr("ENG"), clearChanges);
                        if (dictRecord.TxtVal != null)
                        {
                            if (dictRecord.TxtVal.Length > 2000)
                                dictRecord.TxtVal = TextExtensions.Substr(dictRecord.TxtVal, 0, 1990);
                            dictTable.Insert(dictRecord);
                        }
                    }

                    if (useChinese)
                    {
                        dictRecord = SaveDictText("CHN", DataAccess.GetStr("CHI"), clearChanges);
                        if (dictRecord.TxtVal != null)
                        {
                            if (dictRecord.TxtVal.Length > 2000)
                                dictRecord.TxtVal = TextExtensions.Substr(dictRecord.TxtVal, 0, 1990);
                            dictTable.Insert(dictRecord);
                        }
                    }
                    if (useTraditional)
                    {
                        dictRecord = SaveDictText("CTR", DataAccess.GetStr("TRAD"), clearChanges);
                        if (dictRecord.TxtVal != null)
                        {
                            if (dictRecord.TxtVal.Length > 2000)
                                dictRecord.TxtVal = TextExtensions.Substr(dictRecord.TxtVal, 0, 1990);
                            dictTable.Insert(dictRecord);
                        }
                    }
                    if (useVietnamese)
                    {
                        dictRecord = SaveDictText("VTN", DataAccess.GetStr("VTN"), clearChanges);
                        if (dictRecord.TxtVal != null)
                        {
                            if (dictRecord.TxtVal.Length > 2000)
                                dictRecord.TxtVal = TextExtensions.Substr(dictRecord.TxtVal, 0, 1990);
                            dictTable.Insert(dictRecord);
                        }
                    }


                    // Advances the progress counter once per translation row. Count_CancelExit is
                    // also the point where the user can stop the loop.
                    AppGlobals.Counter.Count_CancelExit();

                } while (DataAccess.Next());

                AppGlobals.Err.End(MessageTranslator.TransMsg(35303));
                Dialogs.MsgEnd();

            }
            catch (Exception ex)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(35303), ex);
            }
        }

        /// <summary>
        /// Bulk-loads the listed language columns from the table XTRAN in the translation database
        /// into the dictionary. It runs through a linked server that exists only for the duration
        /// of the call. succeeded is set true only when every column is copied; any exception
        /// leaves it false and is swallowed.
        /// </summary>
        private void CopyLanguageColumns(string languages, out bool succeeded)
        {
            string dsn = "";
            // Linked server name. It is used for the create and drop and as the prefix of the
            // four-part source name.
            string serverName = "Trans40_scipt";
            string mdbname = MdbConnection.Database;

            succeeded = false;
            // An empty list, or a database type other than SQL Server, returns with succeeded
            // still false.
            if (TextExtensions.isNull(languages) || Database.DBType != TDBType.MSSQLType)
                return;

            try
            {
                // Progress is started with five steps: one for creating the server and one per
                // language copied.
                AppGlobals.Counter.Start(MessageTranslator.TransMsg(35318), 5);
                // The Jet OLE DB provider is used to open the translation file.
                dsn = "Microsoft.Jet.OLEDB.4.0";

                // The default file name, compared case-insensitively, is turned into a full path
                // under the current directory so that the linked server can locate it.
                if (mdbname.ToLower() == "trans40.mdb")
                    mdbname = Environment.CurrentDirectory + "\\" + mdbname;

                CreateServer();
                AppGlobals.Counter.Count();

                //SQL文生成・実行

                while (TextExtensions.isNotNull(languages))
                {
                    // CutStr takes the next column name off the comma-separated list, and the loop
                    // ends once the list is empty.
                    string column = Dialogs.CutStr(ref languages);

                    string languageCode = "";

                    // Maps the column name to its dictionary code. An unlisted name leaves the
                    // code empty.
                    switch (column)
                    {
                        case "JPN": languageCode = "JPN"; break;
                        case "ENG": languageCode = "ENG"; break;
                        case "CHI": languageCode = "CHN"; break;
                        case "TRAD": languageCode = "CTR"; break;
                        case "VTN": languageCode = "VTN"; break;
                    }

                    //最初のデータを削除する
                    Database.ExeSQLNoCheck("Delete from " + AppGlobals.DictTbl + " where LNG=" + Database.MojiIns(languageCode));

                    //取得したデータを登録する
                    Database.ExeSQLNoCheck("Insert into " + AppGlobals.DictTbl + "(LNG,DID,TXTVAL,CHNG,INPUTDATE,INPUTUSER)" +
                                     "Select " + Database.MojiIns(languageCode) +
                                     ",ID,(case when cast(" + column + " as varchar)=" + Database.MojiIns(MessageTranslator.SampleTranslation) + " then '' when " + column + " is null then '' else " + column +
                                     " end),''," + Database.TodayInputDate() +
                                     "," + Database.MojiIns(AppGlobals.MyUserID) + " from " + serverName +
                                     "...XTRAN");

                    AppGlobals.Counter.Count();
                }

                succeeded = true;
                return;

            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // Runs on success and on failure, so the linked server is removed, error state is
                // cleared and the counter stops whatever happened.
                DropServer();
                AppGlobals.Err.Clear();
                AppGlobals.Counter.Stop();
            }

            // The linked source is registered and removed by ExportWorker, with this method's
            // server name, provider and file; a drop comes before each create.
            void DropServer()
            {
                new ExportWorker { mainForm = this, serverName = serverName }.DropServer();
            }
            void CreateServer()
            {
                new ExportWorker { mainForm = this, serverName = serverName, beforeCreate = DropServer, providerName = dsn, dataSource = mdbname }.CreateServer();
            }
        }

        /// <summary>
        /// Import keeps change markers and may use the SQL Server bulk copy.
        /// </summary>
        private void OnImportClick(object sender, EventArgs e)
        {
            ImportTranslations(false);
        }

        /// <summary>
        /// Rebuild skips the bulk copy and clears change markers before reinserting.
        /// </summary>
        private void OnRebuildClick(object sender, EventArgs e)
        {
            ImportTranslations(true);
        }

        /// <summary>
        /// Loads the whole dictionary table into the detail grid. The data access object is created
        /// on first use and reused on later loads.
        /// </summary>
        private void OnLoadDictClick(object sender, EventArgs e)
        {
            try
            {
                AppGlobals.Err.Begin(MessageTranslator.TransMsg(35321));
                if (this.ConnectionSettings == null)
                    this.ConnectionSettings = new DictionaryDataAccess();

                // The grid is bound only when the query succeeds. Otherwise the previous binding
                // stays.
                // Mono's grid shows no columns or rows for a data source its BindingSource gets later, and adds a row
                // when the table under it is refilled: under Mono it is unbound for the load and bound again after it.
                if (Type.GetType("Mono.Runtime") != null) this.DictDetailGrid.DataSource = null;
                if (this.ConnectionSettings.GetSQL("select * from " + AppGlobals.DictTbl))
                {
                    this.DictBindingSource.DataSource = ConnectionSettings.Table;
                    // Narrows the row header once data is bound.
                    this.DictDetailGrid.RowHeadersWidth = 21;
                }
                if (Type.GetType("Mono.Runtime") != null) this.DictDetailGrid.DataSource = this.DictBindingSource;

                AppGlobals.Err.End(MessageTranslator.TransMsg(35321));
            }
            catch (Exception ex)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(35321), ex);
            }
        }

        /// <summary>
        /// Writes edited dictionary entries back to the translation database. Entries to write are
        /// rows whose four-character LNG ends in "U". The first three characters give the language
        /// whose row is updated.
        /// </summary>
        private void OnWriteBackClick(object sender, EventArgs e)
        {
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(35322)))
                return;

            DictionaryDataAccess dictTable = new DictionaryDataAccess();

            // The like pattern "___U" matches exactly three characters followed by U, for example
            // ENGU.
            if (dictTable.GetSQL("select * from " + AppGlobals.DictTbl + " where LNG like '___U'"))
            {
                AppGlobals.Counter.Start(MessageTranslator.TransMsg(35323), dictTable.RecordCount);
                // The dictionary updates and deletes below run inside this transaction, which is
                // closed by EndTrans after the loop.
                Database.BeginTrans(MessageTranslator.TransMsg(7098));

                //TRANSコネクション生成
                MdbDatabase.SetNoLockCheck();

                // Opens the translation database as an MDB, using the path typed in
                // DatabasePathBox.
                DbConnectionSettings connectionInfo = new DbConnectionSettings();
                connectionInfo.DBType = TDBType.MDBType;
                connectionInfo.Database = DatabasePathBox.Text;

                if (!MdbDatabase.SetOpenConnection(connectionInfo))
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(35300));
                    return;
                }

                do
                {
                    string column = "";
                    // For LNG "CHNU", the code is CHN and the target column is CHI. The ENG, VTN
                    // and CTR codes map to their own columns in the same way.
                    string languageCode = TextExtensions.Substr(dictTable.Lng, 0, 3);
                    if (languageCode == "ENG")
                        column = "ENG";
                    else if (languageCode == "VTN")
                        column = "VTN";
                    else if (languageCode == "CHN")
                        column = "CHI";
                    else if (languageCode == "CTR")
                        column = "TRAD";

                    string text = dictTable.TxtVal;

                    AppGlobals.Counter.Count();

                    // The same text goes to three places in order: the translation table row with
                    // ID DetailId, the base-language dictionary row, and then the deletion of the
                    // marked row.
                    MdbDatabase.ExeSQLNoInputDate("update " + TransConfig.TransTbl + " set " + column + "=" + MdbDatabase.MojiIns(text) + " where ID=" + dictTable.DetailId);
                    Database.ExeSQL("update " + AppGlobals.DictTbl + " set TXTVAL=" + Database.MojiIns(text) + Database.SetInputDate(false) + " where LNG=" + Database.MojiIns(languageCode)
                                + " and DID=" + dictTable.DetailId);
                    Database.ExeSQL("delete from " + AppGlobals.DictTbl + " where LNG=" + Database.MojiIns(dictTable.Lng) + " and DID=" + dictTable.DetailId);



                } while (dictTable.Next());

                Database.EndTrans(MessageTranslator.TransMsg(7098));

                Dialogs.MsgEnd();
            }
            else
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(26203));
            }
        }

        /// <summary>
        /// Recreates the control, management and dictionary tables on the management database and
        /// adds the admin user. The finally block switches both connections back to the data
        /// database.
        /// </summary>
        private void OnCreateTablesClick(object sender, EventArgs e)
        {

            try
            {
                // Both Database and CjmConnection must point at the management connection before
                // the tables are touched.
                if (!Database.SetOpenConnection(Dialogs.CfgDBConnToTDBInfo(ConfigFile.MngeConn)))
                {
                    Dialogs.MsgBox(MessageTranslator.TransMsg(35324));
                    return;
                }

                if (!CjmConnection.SetOpenConnection(Dialogs.CfgDBConnToTDBInfo(ConfigFile.MngeConn)))
                {
                    Dialogs.MsgBox(MessageTranslator.TransMsg(35324));
                    return;
                }

                if (!Dialogs.MsgDlgBox(MessageTranslator.TransMsg(32301)))
                    return;


                List<string> tableNames = new List<string>();

                tableNames.Add("XCONT");
                tableNames.Add("XMNGE");
                tableNames.Add("XDICT");

                foreach (string tableName in tableNames)
                {
                    // An existing table is dropped first, so each of the three is created empty.
                    if (AppGlobals.Teigi.GetTable(tableName).IsCreated)
                        AppGlobals.Teigi.GetTable(tableName).Drop();

                    AppGlobals.Teigi.GetTable(tableName).Create();
                }

                AddAdminUser();

                Dialogs.MsgEnd();
            }
            catch (Exception ex)
            {
                Dialogs.MsgBox(MessageTranslator.TransMsg(35325) + "\r\n" + ex.Message);
            }
            finally
            {
                // The connection check is reached even after an early return or an error. If
                // Database cannot reconnect, CjmConnection is not attempted.
                if (!Database.SetOpenConnection(Dialogs.CfgDBConnToTDBInfo(ConfigFile.DataConn)))
                    Dialogs.MsgBox(MessageTranslator.TransMsg(35326));

                else if (!CjmConnection.SetOpenConnection(Dialogs.CfgDBConnToTDBInfo(ConfigFile.DataConn)))
                    Dialogs.MsgBox(MessageTranslator.TransMsg(35326));
            }
        }

        /// <summary>
        /// Replaces the management database's XDICT with a copy of the data database's XDICT, then
        /// reports the number of rows inserted.
        /// </summary>
        private void OnCopyDictClick(object sender, EventArgs e)
        {
            try
            {
                // Counted before the switch, so recordCount reflects the data database's
                // dictionary.
                Decimal recordCount = Database.GetInt("select count(*) from " + AppGlobals.DictTbl);

                if (!Database.SetOpenConnection(Dialogs.CfgDBConnToTDBInfo(ConfigFile.MngeConn)))
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(35324));
                    return;
                }

                if (!Dialogs.MsgDlgBox(MessageTranslator.TransMsg(35327) + "\r\n" + MessageTranslator.TransMsg(35328) + recordCount))
                    return;

                string targetTable;
                // A localhost server gives a three-part name (database.schema.XDICT). Any other
                // server is prefixed with DaiKakko of the server name, making a four-part name.
                if (ConfigFile.MngeConn.Server.ToLower() == "localhost")
                    targetTable = ConfigFile.MngeConn.Database + "." + ConfigFile.MngeConn.Schema + ".XDICT";
                else
                    targetTable = Dialogs.DaiKakko(ConfigFile.MngeConn.Server) + "." + ConfigFile.MngeConn.Database + "." + ConfigFile.MngeConn.Schema + ".XDICT";

                string sourceTable;
                if (ConfigFile.DataConn.Server.ToLower() == "localhost")
                    sourceTable = ConfigFile.DataConn.Database + "." + ConfigFile.DataConn.Schema + ".XDICT";
                else
                    sourceTable = Dialogs.DaiKakko(ConfigFile.DataConn.Server) + "." + ConfigFile.DataConn.Database + "." + ConfigFile.DataConn.Schema + ".XDICT";

                Database.SetNoLockCheck();

                // The target is emptied first, so the copy replaces the target's rows instead of
                // merging with them.
                Database.ExeSQLNoInputDate("delete from " + targetTable);
                Decimal copiedCount = Database.ExeSQLNoInputDate("insert into " + targetTable + "(LNG,DID,TXTVAL,CHNG,INPUTDATE,INPUTUSER) "
                                                    + "select LNG,DID,TXTVAL,CHNG,INPUTDATE,INPUTUSER from " + sourceTable);

                Dialogs.MsgBox(MessageTranslator.TransMsg(35329) + "\r\n" + MessageTranslator.TransMsg(35328) + copiedCount);
            }
            catch (Exception ex)
            {
                Dialogs.MsgBox(MessageTranslator.TransMsg(35330) + "\r\n" + ex.Message);
            }
            finally
            {
                // Always returns Database to the data connection.
                if (!Database.SetOpenConnection(Dialogs.CfgDBConnToTDBInfo(ConfigFile.DataConn)))
                    Dialogs.MsgBox(MessageTranslator.TransMsg(35326));
            }
        }

        /// <summary>
        /// Ctrl+Alt+C fills the connection boxes with preset values, which differ for the two
        /// Oracle connection types. Ctrl+Alt+D toggles the visibility of four controls.
        /// </summary>
        private void OnShortcutKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Alt && e.KeyCode == Keys.C)
            {
                // Each box receives focus before its value is set, and Validate runs at the end
                // after focus has moved on.
                ServerNameBox.Focus();
                if (TextExtensions.In((TDBConnType)this.ConnTypeCombo.SelectedValue, TDBConnType.OracleType, TDBConnType.OracleODPType))
                    ServerNameBox._StrVal = "orcl";
                else
                    ServerNameBox._StrVal = "localhost";

                this.ServerPasswordBox.Focus();
                if (TextExtensions.In((TDBConnType)this.ConnTypeCombo.SelectedValue, TDBConnType.OracleType, TDBConnType.OracleODPType))
                    ServerPasswordBox._StrVal = "YN1";
                else
                    ServerPasswordBox._StrVal = "dbo";

                DatabaseNameBox.Focus();
                if (TextExtensions.In((TDBConnType)this.ConnTypeCombo.SelectedValue, TDBConnType.OracleType, TDBConnType.OracleODPType))
                    DatabaseNameBox._StrVal = "YN1";
                else
                    DatabaseNameBox._StrVal = "sa";

                this.EdtPassword.Focus();
                EdtPassword._StrVal = "<password>";

                ServerUserBox.Focus();

                base.Validate();
            }

            if (e.Control && e.Alt && e.KeyCode == Keys.D)
            {
                FieldToolButton4.Visible = !FieldToolButton4.Visible;
                ReCreateSwapButton.Visible = !ReCreateSwapButton.Visible;
                SnapshotCombo.Visible = !SnapshotCombo.Visible;
                SnapshotApplyButton.Visible = !SnapshotApplyButton.Visible;
            }
        }

        /// <summary>
        /// After two confirmations, drops every checked item that exists and then ends the process.
        /// </summary>
        private void OnDropTablesClick(object sender, EventArgs e)
        {
            if (Dialogs.MsgDbl(MessageTranslator.TransMsg(35561) + "\r\n" + MessageTranslator.TransMsg(43697) + "\r\n"
                        + MessageTranslator.TransMsg(35563) + "\r\n" + MessageTranslator.TransMsg(35564) + "\r\n" + MessageTranslator.TransMsg(35565)))
            {
                if (Dialogs.MsgDlg(MessageTranslator.TransMsg(35566)))
                {
                    this.Validate();

                    //Drop数
                    int dropCount = this.FieldItemList.Where(m => m.Check).Count() * 2;
                    // The progress form is created here if no other code has created it yet.
                    if (AppGlobals.Counter == null)
                        AppGlobals.Counter = new ProgressCounterForm();
                    AppGlobals.Counter.Start(MessageTranslator.TransMsg(5075), dropCount);

                    //Viewを先に消す
                    foreach (TableCheckItem item in this.FieldItemList)
                    {
                        if (item.Check && item.IsExist
                                       && AppGlobals.Teigi.GetTable(item.Name).TableType == TTableType.View
                            )
                        {
                            AppGlobals.Counter.Count();
                            AppGlobals.Counter.CMsg(item.Name);
                            AppGlobals.LL.ExeSQL("drop view " + item.Name);
                        }
                    }

                    // Tables are dropped in a second pass, after every checked view has been
                    // handled.
                    foreach (TableCheckItem item in this.FieldItemList)
                    {
                        if (item.Check && item.IsExist
                                        && AppGlobals.Teigi.GetTable(item.Name).TableType == TTableType.Table
                            )
                        {
                            AppGlobals.Counter.Count();
                            AppGlobals.Counter.CMsg(item.Name);
                            AppGlobals.LL.ExeSQL("drop table " + item.Name);
                        }
                    }

                    AppGlobals.Counter.Stop();

                    Dialogs.MsgBox(MessageTranslator.TransMsg(688) + "\r\n" + MessageTranslator.TransMsg(35567));

                    // The process exits right after the message, with no further cleanup in this
                    // method.
                    Environment.Exit(0);
                }
            }
        }

        private void OnDictCellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Drops every created table after a single confirmation, then switches the data database's
        /// collation from case-insensitive to case-sensitive. flag stays true when no created table
        /// was found.
        /// </summary>
        private void OnResetClick(object sender, EventArgs e)
        {

            bool flag = true;

            try
            {

                foreach (TxTable table in AppGlobals.Teigi.Tables)
                {
                    if (table.IsCreated)
                    {
                        // The confirmation is shown only for the first created table. Declining
                        // returns before anything is dropped.
                        if (flag && !Dialogs.MsgDlgBox(MessageTranslator.TransMsg(38585) + "\r\n" +
                                                 MessageTranslator.TransMsg(46809)))
                        {
                            return;
                        }

                        flag = false;

                        table.Drop();
                    }
                }
            }
            catch (Exception ex)
            {
                Dialogs.MsgBox(MessageTranslator.TransMsg(38587) + "\r\n" + ex.Message);
                return;
            }

            try
            {

                Database.CloseConnection();
                CjmConnection.CloseConnection();

                AppGlobals.RLX.CloseConnection();
                AppGlobals.GL.CloseConnection();

                string collation = Database.GetStr("Select DATABASEPROPERTYEX(" + Database.MojiIns(ConfigFile.DataConn.Database) + ",'collation')");

                // Only the first "_CI_" becomes "_CS_" in effect, so "Japanese_CI_AS" turns into "
                // collate Japanese_CS_AS".
                collation = " collate " + collation.Replace("_CI_", "_CS_");


                Database.ExeSQL("ALTER DATABASE " + ConfigFile.DataConn.Database + collation);


                CheckCaseInsensitiveCollation();

                string message = "";
                // With no tables dropped, an extra line is added to the message and the create tab
                // is selected.
                if (flag)
                {
                    message = "\r\n" + MessageTranslator.TransMsg(38588);
                    TabContDB.SelectedTab = CreateTab;
                }

                Dialogs.MsgS(AppGlobals.EndMsg + message);
            }
            catch (Exception ex)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(38589), ex);
            }
        }

        /// <summary>
        /// Adds one user field to the checked tables and to their related tables. Every input and
        /// duplicate check runs before any table is altered.
        /// </summary>
        private void OnAddFieldClick(object sender, EventArgs e)
        {
            // Starts with the current timeout so that the reset in finally restores the right
            // value even after an early return.
            int commandTimeout = AppGlobals.CommandTimeout;
            try
            {
                if (TextExtensions.isNull(FieldAddNameBox._StrVal) || TextExtensions.isNull(FieldAddSizeBox._StrVal))
                {
                    this.Dialogs.MsgS(MessageTranslator.TransMsg(38958));
                    return;
                }

                int firstChar = 0;
                // A name starting with a digit is refused, for example "1ABC". The check parses
                // only the first character.
                if (int.TryParse(TextExtensions.Substr(this.FieldAddNameBox._StrVal, 0, 1), out firstChar))
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(38959));
                    return;
                }

                int length = 0;
                // The size must parse as an integer other than zero. Negative values pass this
                // check.
                if (!int.TryParse(FieldAddSizeBox._StrVal, out length) || length == 0)
                {
                    this.Dialogs.MsgS(MessageTranslator.TransMsg(42487));
                    return;
                }

                if (FieldAddCheckList.CheckedItems.Count == 0)
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(38960));
                    return;
                }

                if (!Dialogs.MsgDlgBox(MessageTranslator.TransMsg(38961) + "\r\n" + MessageTranslator.TransMsg(38962) + "\r\n" + MessageTranslator.TransMsg(38963)))
                    return;

                // Raises the command timeout for the alter statements and writes the previous
                // value into commandTimeout for the finally block.
                this.Dialogs.SetTempCommandTimeout(out commandTimeout);

                List<TxTable> targetTables = new List<TxTable>();

                FieldDef field = new FieldDef();
                field.Name = FieldAddNameBox._StrVal.ToUpper();


                // Checked items are matched to ConnectionHistory tables by caption. A field that
                // already exists on any match cancels the whole operation before any change.
                foreach (var checkedItem in FieldAddCheckList.CheckedItems)
                {
                    foreach (TxTable table in this.ConnectionHistory)
                    {
                        if (table.TableCaption == checkedItem.ToString())
                        {
                            if (AppGlobals.Teigi.GetTable(table.TableName).GetFieldNameList.Contains(this.Dialogs.RemoveDoubleQuotation(field.Name)))
                            {
                                this.Dialogs.MsgS(MessageTranslator.TransMsg(32377) + "\r\n" +
                                            MessageTranslator.TransMsg(32378));
                                return;
                            }

                            targetTables.Add(table);

                            // Adding to the table AppGlobals.ZaikTbl also adds to
                            // AppGlobals.ZOldTbl, unless ZOldTbl already has the field. The same
                            // rule pairs AppGlobals.TogoTbl with AppGlobals.TOrgTbl.
                            if (table.SchemaTable == AppGlobals.ZaikTbl
                                && !AppGlobals.Teigi.GetTable(AppGlobals.ZOldTbl).GetFieldNameList.Contains(this.Dialogs.RemoveDoubleQuotation(field.Name)))

                            {
                                targetTables.Add(AppGlobals.Teigi.GetTable(AppGlobals.ZOldTbl));
                            }

                            if (table.SchemaTable == AppGlobals.TogoTbl
                                && !AppGlobals.Teigi.GetTable(AppGlobals.TOrgTbl).GetFieldNameList.Contains(this.Dialogs.RemoveDoubleQuotation(field.Name)))

                            {
                                targetTables.Add(AppGlobals.Teigi.GetTable(AppGlobals.TOrgTbl));
                            }

                            // Log tables registered for the table in AppGlobals.LogTblDict are
                            // included only when they are created.
                            if (AppGlobals.LogTblDict.ContainsKey(table.SchemaTable))
                            {
                                foreach (string logTableName in AppGlobals.LogTblDict[table.SchemaTable])
                                {
                                    this.currentTable = AppGlobals.Teigi.GetTable(logTableName);
                                    if (this.currentTable.IsCreated)
                                    {
                                        targetTables.Add(this.currentTable);
                                    }
                                }
                            }
                        }
                    }
                }

                // Item 0 makes a string field with an empty default. Otherwise the field is a
                // not-null decimal with a default of 0.
                if (FieldAddTypeRadio._ItemIndex == 0)
                {
                    field.Type = TFieldType.String;
                    field.DefaultVal = "''";
                }
                else
                {
                    field.Type = TFieldType.Decimal;
                    field.DefaultVal = 0;
                    field.NotNull = TNotNull.NullNG;

                    int decimalPoint = 0;
                    // Decimal places come from SnapshotServerBox. An empty box means 0, and any
                    // value outside 0 to 28 is refused.
                    if (TextExtensions.isNull(SnapshotServerBox._StrVal))
                    {
                        decimalPoint = 0;
                    }
                    else
                    {
                        if (!int.TryParse(SnapshotServerBox._StrVal, out decimalPoint))
                        {
                            this.Dialogs.MsgS(MessageTranslator.TransMsg(38964));
                            return;
                        }

                        if (decimalPoint < 0 || decimalPoint >= 29)
                        {
                            this.Dialogs.MsgS(MessageTranslator.TransMsg(43036));
                            return;
                        }
                    }

                    field.DecimalPoint = decimalPoint;
                }
                // The length is read from the size box, which OnFieldTypeChanged fixes at 29 for
                // decimals.
                field.Length = this.Dialogs.ConvI(FieldAddSizeBox._StrVal);

                foreach (TxTable table in targetTables)
                {
                    // Tables are altered in place and then marked for a user-field recheck. Views
                    // are dropped and recreated instead.
                    if (table.TableType != TTableType.View)
                    {
                        field.AlterTableOnly_ByAdd(table, field);

                        AppGlobals.Teigi.GetTable(table.TableName).CheckedUserFields = false;
                    }
                    else
                    {
                        table.Drop();
                        table.Create();
                    }
                }

                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception
                ex)
            {
                AppGlobals.Err.Show(MessageTranslator.TransMsg(38965), ex);
            }
            finally
            {
                // Runs after every exit path, including the validation returns above.
                this.Dialogs.ResetTempCommandTimeout(commandTimeout);
            }
        }

        /// <summary>
        /// Clears the add-field inputs and unticks every table. It does nothing while
        /// AppGlobals.LL.OOPdce is null.
        /// </summary>
        private void OnClearSelectionClick(object sender, EventArgs e)
        {
            if (AppGlobals.LL.OOPdce == null)
                return;

            this.FieldAddNameBox._StrVal = "";

            if (this.FieldAddTypeRadio._ItemIndex == 0)
            {
                this.FieldAddSizeBox._StrVal = "";
            }

            // In decimal mode the decimal places return to 0, and the size box keeps its fixed
            // value.
            if (this.FieldAddTypeRadio._ItemIndex == 1)
            {
                this.SnapshotServerBox._StrVal = "0";
            }

            for (int i = 0; i < FieldAddCheckList.Items.Count; ++i)
            {
                FieldAddCheckList.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// String mode frees the size box and blanks decimal places. Decimal mode fixes the size at
        /// 29 and defaults decimal places to 0.
        /// </summary>
        private void OnFieldTypeChanged(object sender, EventArgs e)
        {
            if (this.FieldAddTypeRadio._ItemIndex == 0)
            {
                this.FieldAddSizeBox.Enabled = true;
                this.FieldAddSizeBox._StrVal = "";
                this.SnapshotServerBox._StrVal = "";
                this.SnapshotServerBox.Enabled = false;
            }

            if (this.FieldAddTypeRadio._ItemIndex == 1)
            {
                FieldAddSizeBox._StrVal = "29";
                FieldAddSizeBox.Enabled = false;
                SnapshotServerBox.Enabled = true;
                SnapshotServerBox._StrVal = "0";
            }
        }

        /// <summary>
        /// Unticks every key item and empties the field list. It does nothing while
        /// AppGlobals.LL.OOPdce is null.
        /// </summary>
        private void OnClearTargetClick(object sender, EventArgs e)
        {
            if (AppGlobals.LL.OOPdce == null)
                return;

            for (int i = 0; i < this.FieldDelKeyList.Items.Count; ++i)
            {
                FieldDelKeyList.SetItemChecked(i, false);
            }

            this.FieldDelFieldList.Items.Clear();
        }
    }
}
