/*
 * Records journal entries in a database table and writes fallback lines to a text log file.
 * SetLibrary supplies the database, message and table-definition objects, and the methods below
 * use them. OpenProc sets ProcName and a fresh ProcessNum, which the Write overloads and End stamp
 * into each inserted row, and CloseProc or RBProc then clear ProcName. GetMaxLogProcessNum moves
 * ProcessNum forward or backward through stored process numbers. In automatic runs, StartAutoLog
 * inserts a row and finds its JID, and AddAutoLog later appends text to that same row.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace AlneNix {
    public class JournalLogger {
        /// <summary>
        /// A value of -1 means no process number has been assigned yet, so Write and StartAutoLog
        /// fetch one lazily, and GetMaxLogProcessNum first moves to the newest number before
        /// stepping.
        /// </summary>
        public int ProcessNum = -1;
        public int _ErrLogCount = -1;

        public int ErrLogCount {
            get { return _ErrLogCount; }
            set {
                _ErrLogCount = value;
            }
        }

        public string ProcName = "";
        public string LogPath = "";
        public SqlBuilder Db;
        public AppUtilities Messages;
        public DataContext Teigi;

        /// <summary>
        /// JID of the row that StartAutoLog located; AddAutoLog updates only this row, and the
        /// value stays -1 until StartAutoLog succeeds in automatic mode.
        /// </summary>
        private int autoLogJid = -1;
        /// <summary>
        /// OpenProc, CloseProc and RBProc return early for these names, so they never change
        /// ProcessNum or ProcName and write no transaction rows; the array is built once per
        /// instance and includes one translated message.
        /// </summary>
        private string[] excludedProcNames = new[] {"Set_IsolationLevel", "GetSetLastID_fromCont", "GetNextOrder", AppGlobals.cDhUpdateTransName,
        AppGlobals.cDhAddTransName, AppGlobals.cDhDelTransName, MessageTranslator.TransMsg(31154), AppGlobals.cCaleTenkai, "CellParsing", "LockContLastID" };
        /// <summary>
        /// A null value makes UserID fall back to AppGlobals.MyUserID; assigning null restores that
        /// fallback.
        /// </summary>
        private string userIdOverride;

        public JournalLogger()
        {
            // Sets the default path first, so Text has a target even if SetLogPath is never called
            // with an argument.
            SetLogPath();
            // Scans every instance field, public and non-public, and clears
            // AppGlobals.Nandokuka_Lib only when a field with that exact name exists; otherwise
            // the flag is left as it was.
            FieldInfo[] _finfo = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var _fld in _finfo)
            {
                if (_fld.Name == "DumFldForNandokuka") //Public PropertyならNameで取得できる、属性はGetFields
                {
                    AppGlobals.Nandokuka_Lib = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Must run before Write, the auto-log methods, GetMaxLogProcessNum, OpenProc, CloseProc or
        /// LogMessageNumber, because they dereference Db, Teigi or Messages.
        /// </summary>
        public void SetLibrary(AppUtilities ul, SqlBuilder dbl, DataContext teigi)
        {
            Db = dbl;
            Messages = ul;
            Teigi = teigi;
            return;
        }
        /// <summary>
        /// Only the folder must exist, not the file itself. For example, if the folder in
        /// "C:\missing\x.log" does not exist, path becomes null and the default is used: the
        /// executable's base name plus the extension "Log" in the current directory, such as
        /// "&lt;cwd&gt;\App.Log" for App.exe.
        /// </summary>
        public void SetLogPath(string path = "") { //ログファイルパスをセット
            if (TextExtensions.isNotNull(path)) { //パラメータ未指定では以下はスキップ
               if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path))) { //有効なフォルダパスか？
                    LogPath = path;
                } else path = null; //不正
            }
            if (TextExtensions.isNull(path)) { //パス未指定の場合
                string baseFileName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                string logFileName = Path.Combine(Environment.CurrentDirectory, baseFileName);
                LogPath = Path.ChangeExtension(logFileName, "Log");
            }
        }
        public void DebLog(string msg)
        {
            if (AppStartup.Network.DevelopMode)
                Text(msg);
        }
        /// <summary>
        /// Opens the file in append mode with UTF-8 on every call and closes it again. An empty msg
        /// still opens or creates the file but writes no line. The stamp format ends in a space
        /// before the added " ", so two spaces separate the time from the message.
        /// </summary>
        public void Text(string msg) {
           if (AppGlobals.LogFileName == "") AppGlobals.LogFileName = LogPath;
            using (StreamWriter f = new StreamWriter(this.LogPath, true, Encoding.UTF8)) {
                DateTime dt = DateTime.Now;
                if (msg != "")
                    f.WriteLine(dt.ToString("yy/MM/dd HH:mm ") + " " + msg);
                f.Close();
            }
        }
        public string UserID
        {
            get
            {
                if (userIdOverride == null) return AppGlobals.MyUserID;
                else return userIdOverride;
            }
            set
            {
                userIdOverride = value;
            }
        }
        /// <summary>
        /// Returns silently when logging is off, when the journal table is not created, when the
        /// connection is closed, or when LogLevel exceeds the configured level. Written can only
        /// set AppGlobals.LogWritten to true, never clear it.
        /// </summary>
        public void Write(int LogLevel, string dBunrJ, string dNote, string dBikou, bool Written = true) { //ログ記録
            if ((AppGlobals.WriteLog == false))
                return;
            if (Teigi.Journal.IsCreated == false) //テーブルが作られていなければ何もしない
                return;
            if (Db.IsOpened == false) //接続変更中は何もしない
                return;

            string run = "";
            try {

                if (LogLevel > AppStartup.Network.LogLevel)
                    return;

                // Level 0 rows never raise the LogWritten flag.
                if (LogLevel == 0) Written = false;

                // If GetMaxID throws, run keeps a message and the error list is cleared. The
                // insert still runs with the negative ProcessNum, and run is shown only if a later
                // exception reaches the catch.
                if (ProcessNum < 0) {
                    try {
                        ProcessNum = AppStartup.ClientDb.GetMaxID(AppStartup.JrnlTbl); //新処理番号
                    }
                    catch {
                        run = MessageTranslator.TransMsg(42332) + "GetMaxID";
                        AppStartup.Err.ErrList.Clear(); //Exeエラーは出さない
                        AppStartup.Err.InCatch();
                    }
                }

                // Oracle values are cut by LedgerDb.MentByteSize to the column length; other
                // databases cut by character count. For example, a 130-character note with a
                // 100-length Note column keeps its first 100 characters.
                if (AppStartup.LedgerDb.Info.DBType == TDBType.OracleType) {
                    dBunrJ = AppStartup.LedgerDb.MentByteSize(dBunrJ, (int)Teigi.Journal.BunrJ.Length);
                    dNote = AppStartup.LedgerDb.MentByteSize(dNote, (int)Teigi.Journal.Note.Length);
                    dBikou = AppStartup.LedgerDb.MentByteSize(dBikou, (int)Teigi.Journal.Bikou.Length);
                } else {
                    if (dBunrJ.Length > Teigi.Journal.BunrJ.Length)
                        dBunrJ = TextExtensions.Substr(dBunrJ, 0, Teigi.Journal.BunrJ.Length);
                    if (dNote.Length > Teigi.Journal.Note.Length)
                        dNote = TextExtensions.Substr(dNote, 0, Teigi.Journal.Note.Length);
                    if (dBikou.Length > Teigi.Journal.Bikou.Length)
                        dBikou = TextExtensions.Substr(dBikou, 0, Teigi.Journal.Bikou.Length);
                }

                // DateUserStr(false) and DateUserVal(false) add matching column names and values,
                // so the two calls must stay paired.
                Db.ExeSQLNoCheck("Insert into " + Teigi.Journal.SchemaTable //INSERT
                    + " (KUBU,PROCNUM,BUNRJ,NOTE,BIKOU" + Db.DateUserStr(false) + ") values "
                    + "(" + Db.QuoteValue("LOG") + "," + ProcessNum + "," + Db.QuoteValue(dBunrJ) + ","
                    + Db.QuoteValue(dNote) + "," + Db.QuoteValue(dBikou) + Db.DateUserVal(false) + ")");
                if ((Written))
                    AppGlobals.LogWritten = Written; //ログ記録フラグ
            }
            catch (Exception ex) {
                // Exceptions are not rethrown. The message, with the log path and the last
                // executed SQL appended, goes to the text file and is then shown in an error box.
                if (TextExtensions.isNull(run))
                    run = AppStartup.Err.GetErrMsgS(ex); //エラー内容収集    
                string msg = MessageTranslator.TransMsg(31636) + "\r\n" + run + "\r\n" + MessageTranslator.TransMsg(31637) + "\r\n" + MessageTranslator.TransMsg(31638) + this.LogPath
                    + "\r\n\r\n" + MessageTranslator.TransMsg(42333);
                Text(msg + AppGlobals.ExecutedSQL);
                Messages.MsgBox(msg, System.Drawing.SystemIcons.Error);
            }
        }
        /// <summary>
        /// Uses the current ProcName as the classification value; after CloseProc or RBProc this is
        /// "".
        /// </summary>
        public void Write(int LogLevel, string dNote, string dBikou, bool Written = true) { //ログ記録
            Write(LogLevel, ProcName, dNote, dBikou, Written);
        }
        public void Write(int LogLevel, string dNote, bool Written = true) { //ログ記録
            Write(LogLevel, ProcName, dNote, "", Written);
        }
        /// <summary>
        /// Does nothing unless automatic mode is on; any failure inside the try ends the program
        /// through Err.Exit rather than returning.
        /// </summary>
        public void StartAutoLog(string dNote) { //自動実行ログ記録
            if (AppGlobals.AutoTask.On) {
                int i = 0;
                if (ProcessNum < 0)
                    ProcessNum = AppStartup.ClientDb.GetMaxID(AppStartup.JrnlTbl); //新処理番号
                try {
                    if (ProcessNum < 0)
                        ProcessNum = AppStartup.ClientDb.GetMaxID(AppStartup.JrnlTbl); //新処理番号
                    //行の挿入
                    Db.ExeSQLNoCheck("Insert into " + Teigi.Journal.SchemaTable
                        + " (KUBU,PROCNUM,BUNRJ,NOTE,BIKOU" + AppStartup.LedgerDb.DateUserStr(false) + ") values "
                        + "(" + Db.QuoteValue("LOG") + "," + ProcessNum + ","
                        + Db.QuoteValue(MessageTranslator.TransMsg(9242)) + "," + Db.QuoteValue(dNote) + "," + Db.QuoteValue("") + AppStartup.LedgerDb.DateUserVal(false) + ")");

                    //挿入した行を取得
                    autoLogJid = Db.GetInt("select max(JID) from " + Teigi.Journal.SchemaTable);
                    // Other rows may be inserted after this one, so the search walks down from the
                    // max JID, matching on NOTE. It checks at most 11 JIDs, max down to max-10.
                    // For example, if this row is 500 and another process inserted 501, then 501
                    // fails the NOTE check and 500 matches.
                    bool found = false;
                    for (;;) {
                        if (Db.GetInt("select count(JID) from " + Teigi.Journal.SchemaTable + " where JID=" + autoLogJid.ToString()
                            + " and NOTE=" + Db.QuoteValue(dNote)) != 0) {
                            found = true;
                            break;
                        }

                        i += 1;
                        if (i > 10)
                            break;
                        autoLogJid -= 1; //次IDの可能性のある前IDへ行く
                    }
                    if (!found)
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(31639)); //適切な行が見つからない場合は強制終了
                } catch (Exception ex) {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(31640)); //予期していないエラーで記録できない場合は強制終了
                }
            }
        }
        /// <summary>
        /// Concatenates " /" plus dBikou onto the existing BIKOU, so the default adds " /Done".
        /// SetInputDate(false) adds to the same SET clause, and the target JID comes from
        /// StartAutoLog.
        /// </summary>
        public void AddAutoLog(string dBikou = "Done") { //自動実行ログをBikouへ追加
            if (!AppGlobals.AutoTask.On)
                return;
            Db.ExeSQLNoCheck("update " + Teigi.Journal.SchemaTable //update
                + " set BIKOU=BIKOU+" + Db.QuoteValue(" /" + dBikou) + Db.SetInputDate(false)
                + " where JID=" + autoLogJid.ToString());
        }
        /// <summary>
        /// Writes at level 1 with Written defaulting to false, so a closing entry does not raise
        /// LogWritten by itself.
        /// </summary>
        public void End(string dNote, bool Written = false) { //最終ログ記録
            Write(1, ProcName, dNote, "", Written);
        }

        //指定した順番（dir）で最大の処理番号を取得
        public int GetMaxLogProcessNum(int dir = 9, string _iu = "IU") {
            if (Teigi.Journal.IsCreated == false)
                return -1;
            // A null or empty _iu means no user filter, "IU" means the current user, and any other
            // value is used as the user name.
            string _iu_sql;
            if (TextExtensions.isNull(_iu))
                _iu_sql = ""; //ユーザ条件なし
            else if (_iu == "IU")
                _iu_sql = " and INPUTUSER=" + Db.QuoteValue(AppGlobals.MyUserID); //自分
            else
                _iu_sql = " and INPUTUSER=" + Db.QuoteValue(_iu); //指定

            int? i;
            i = null;
            // Rows with KUBU "JRNL" are left out by NotEqOrNull, so LogMessageNumber rows never
            // affect these results.
            if (ProcessNum == -1 && dir != 9) //最後の整理番号が不定で、指定が「最大」以外の場合
            {
                i = Db.GetIntEx("select max(PROCNUM) from " + Teigi.Journal.SchemaTable + " where " //仮想行を最初に
                    + AppStartup.LedgerDb.NotEqOrNull("KUBU", Db.QuoteValue("JRNL")) + _iu_sql);
                if (i.HasValue)
                    ProcessNum = i.Value;
            }
            // For example, with stored numbers 3, 5 and 8 and ProcessNum 5, dir 1 gives 8 and dir
            // -1 gives 3. From 8, dir 1 finds nothing and ProcessNum stays 8. Any other dir value
            // runs no stepping query here.
            if (dir == 9) //最大
                i = Db.GetIntEx("select max(PROCNUM) from " + Teigi.Journal.SchemaTable + " where "
                    + AppStartup.LedgerDb.NotEqOrNull("KUBU", Db.QuoteValue("JRNL")) + _iu_sql);
            else if (dir == 1) //仮想行より新しい
                i = Db.GetIntEx("select min(PROCNUM) from " + Teigi.Journal.SchemaTable + " where "
                    + AppStartup.LedgerDb.NotEqOrNull("KUBU", Db.QuoteValue("JRNL")) + _iu_sql + " and PROCNUM>" + ProcessNum);
            else if (dir == -1) //仮想行より古い
                i = Db.GetIntEx("select max(PROCNUM) from " + Teigi.Journal.SchemaTable + " where "
                    + AppStartup.LedgerDb.NotEqOrNull("KUBU", Db.QuoteValue("JRNL")) + _iu_sql + " and PROCNUM<" + ProcessNum);
            if (i.HasValue)
                ProcessNum = i.Value; //取得した場合だけ更新
            return ProcessNum;
        }
        /// <summary>
        /// Names containing "GetSetLastID_fromCont" are skipped as well. While Err.IsRenzoku is
        /// true, the current ProcessNum and ErrLogCount carry over. The start row is written only
        /// when WriteTranLog and FromTrans are both true.
        /// </summary>
        public void OpenProc(string PName, bool FromTrans = false) //処理開始宣言
        {
            if (TextExtensions.In(PName, excludedProcNames) || PName.Contains("GetSetLastID_fromCont")) return;
            if (AppStartup.Err.IsRenzoku == false) { //MessageTranslatorなど足場になるクラスで連続してOpenProcしているときは処理番号とエラー数をクリアしない
                ProcessNum = AppStartup.ClientDb.GetMaxID(AppStartup.JrnlTbl); //新処理番号
                ErrLogCount = 0; //エラーログの数をクリア
            }
            ProcName = PName;
            if (AppGlobals.WriteTranLog && FromTrans) Write(1, MessageTranslator.TransMsg(38329), PName, MessageTranslator.TransMsg(41329), false);
            Messages.CloseErrMsg(); //閉じ残しのトレースを閉じる
        }
        public void CloseProc(string PName, bool ShowEndMsg, bool FromTrans = false) //処理終了宣言
        {
            // The end message runs before the exclusion check, so it is shown even for excluded
            // names.
            if (ShowEndMsg) {
                ProgressCounterForm.CloseAllCounters(false);
                Messages.MsgS(AppGlobals.EndMsg); //終了メッセージ表示
            }
            // The !NotIn test is true exactly when PName is in the list.
            if (!TextExtensions.NotIn(PName, excludedProcNames) || PName.Contains("GetSetLastID_fromCont")) {
                return;
            }
            if (AppGlobals.WriteTranLog && FromTrans)
                Write(1, MessageTranslator.TransMsg(38329), PName, MessageTranslator.TransMsg(41330), false);
            ProcName = "";
        }
        public void CloseProc(string PName) //処理終了宣言
        {
            CloseProc(PName, false);
        }
        /// <summary>
        /// Unlike CloseProc, this row is not gated on WriteTranLog or FromTrans; only Write's own
        /// guards apply.
        /// </summary>
        public void RBProc(string PName) //処理終了宣言
        {
            if (!TextExtensions.NotIn(PName, excludedProcNames) || PName.Contains("GetSetLastID_fromCont")) return;
            Write(1, MessageTranslator.TransMsg(38329), PName, MessageTranslator.TransMsg(41331), false);
            ProcName = "";
        }

        /// <summary>
        /// Leaves ProcessNum and ProcName untouched.
        /// </summary>
        public void Clear() //ログ保存開始点をリセットする
        {
            ErrLogCount = 0; //エラーログの数をクリア
        }

        //指定した分類コードの記録
        public void LogMessageNumber(int dNumb, string dNote, string dCode, string dBikou) {
            // The first list that contains dNumb sets the category, so a number listed twice takes
            // the earlier one. Unlisted numbers leave BunrJ empty.
            string dBunrJ = "";
          if (TextExtensions.In(dNumb, new int[] { 1, 85, 86, 89, 90, 101 })) dBunrJ = MessageTranslator.TransMsg(36124); //アドオン
            else if (TextExtensions.In(dNumb, new int[] { 45, 51,76,77,78,98 })) dBunrJ = MessageTranslator.TransMsg(24556); //読込／登録
            else if (TextExtensions.In(dNumb, new int[] { 0, 53, 59, 60 })) dBunrJ = MessageTranslator.TransMsg(24557); //終了／管理
            else if (TextExtensions.In(dNumb, new int[] { 40 })) dBunrJ = MessageTranslator.TransMsg(41389); //ファイル監視
            else if (TextExtensions.In(dNumb, new int[] { 5, 41, 48, 49, 50, 58, 61, 62, 65, 67, 69, 70, 71, 72, 73, 74, 79, 80, 88, 91, 93, 94, 99 })) dBunrJ = MessageTranslator.TransMsg(24558); //操作
            else if (TextExtensions.In(dNumb, new int[] { 56, 57, 63, 64, 66, 68, 75, 92, 97 })) dBunrJ = MessageTranslator.TransMsg(24559); //処理
            else if (TextExtensions.In(dNumb, new int[] { 2,4,42,43,44,46,47,52,54,55,81,82,83,84,87,91,95,96,97,100 })) dBunrJ = MessageTranslator.TransMsg(24560); //抽出
            // Truncation here counts characters for every database type, including Oracle.
            if (dBunrJ.Length > Teigi.Journal.BunrJ.Length)
                dBunrJ = TextExtensions.Substr(dBunrJ, 0, Teigi.Journal.BunrJ.Length);
            if (dNote.Length > Teigi.Journal.Note.Length)
                dNote = TextExtensions.Substr(dNote, 0, Teigi.Journal.Note.Length);
            if (dBikou.Length > Teigi.Journal.Bikou.Length)
                dBikou = TextExtensions.Substr(dBikou, 0, Teigi.Journal.Bikou.Length);

            // PROCNUM comes from AppGlobals.fMRPCount rather than ProcessNum. Unlike Write, this
            // insert has no WriteLog, table-created or connection guard, and it has no catch.
            Db.ExeSQLNoCheck(@"Insert into " + Teigi.Journal.SchemaTable //仮想行挿入
                + " (KUBU,PROCNUM,MSGNUM,BUNRJ,NOTE,CODE,BIKOU" + AppStartup.LedgerDb.DateUserStr(false) + ")\r\n values \r\n("
                + Db.QuoteValue("JRNL") + "," 
                + AppGlobals.fMRPCount + "," + dNumb + "," + Db.QuoteValue(dBunrJ) + "," + Db.QuoteValue(dNote) + "," + Db.QuoteValue(dCode)
                + "," + Db.QuoteValue(dBikou) + AppStartup.LedgerDb.DateUserVal(false) + ")");
        }
    }
}
