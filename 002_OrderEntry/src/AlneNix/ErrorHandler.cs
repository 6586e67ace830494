/*
 * Collects errors as DbOperationException entries in ErrList, writes them to the journal table and
 * shows them to the user. The Exit, ExitEmg, CancelProc and InCatch overloads record an error and
 * then throw it, which stops the current process, while Pool records an error and lets work go on.
 * Begin and End bracket a process, and End calls Return, which rethrows the last recorded error.
 * Show, GetErrMsg and GetErrMsgS format the list into text, and most of these paths end with the
 * list emptied. ErrCount and LoopCount use -1 to mean that no BeginLoop/EndLoop loop is active.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data.Common;
using System.ServiceProcess;
using System.DirectoryServices;
using AlneNix;

namespace AlneNix
{
    public class ErrorHandler
    {

        /// <summary>
        /// When null, Begin and End skip OpenProc/CloseProc, and WriteToLog writes no journal rows.
        /// </summary>
        JournalLogger LogFile;
        /// <summary>
        /// Set by the Exit overloads and reset by InCatch; Show reads it to swap in CancelTitle and
        /// to return true.
        /// </summary>
        public bool isCancel;
        // エラー時のバックアップ用リスト
        public List<DbOperationException> ErrList = new List<DbOperationException>();
        /// <summary>
        /// Shared across instances and set to the handler that last raised or caught an error, or
        /// called Return, so other code can reach the list that holds that error.
        /// </summary>
        public static ErrorHandler ErrForDB;
        /// <summary>
        /// -1 means no loop is active and BeginLoop sets it to 0; Show reports a count above 0 and
        /// then resets it to -1.
        /// </summary>
        public int ErrCount = -1;
        public int LoopCount = -1;
        public bool IsRenzoku;
        /// <summary>
        /// Static, so every call to the parameterless constructor replaces the one instance that
        /// all handlers share.
        /// </summary>
        public static DbOperationException CancelException = new DbOperationException();
        /// <summary>
        /// The translated title is resolved once, when the handler is constructed.
        /// </summary>
        public string CancelTitle = MessageTranslator.TransMsg(31611);

        /// <summary>
        /// Taken from AppStartup.Ui when the instance is created, not looked up on each call.
        /// </summary>
        AppUtilities U = AppStartup.Ui;

        public ErrorHandler()
        {
            CancelException = new DbOperationException();
        }

        public ErrorHandler(JournalLogger log)
        {
            SetLog(log);
        }

        public void SetLog(JournalLogger log)
        {
            LogFile = log;
        }

        #region ログ出力

        /// <summary>
        /// Inserts one journal row with KUBU 'ERR', or returns silently when the journal table is
        /// not defined or the log database is not open. The four strings must be non-null, because
        /// Length is read from three of them and all four are quoted.
        /// </summary>
        public void Log(string dBunrJ, string dNote, string dCode, string dBikou)
        {
            if (!AppStartup.Teigi.Journal.IsCreated)
            {
                return;
            }

            if (!AppStartup.Log.Db.IsOpened)
            {
                return;
            }

            // Every row of one process shares a single PROCNUM: the first call reads
            // max(PROCNUM)+1 (an existing max of 41 gives 42), and Show and EndLoop reset it to -1
            // so the next process gets a fresh number. If the query fails, 0 is used.
            if (AppStartup.Log.ProcessNum < 0)
            {
                try
                {
                    AppStartup.Log.ProcessNum = AppStartup.Log.Db.GetInt("select max(PROCNUM) from "
                         + AppStartup.Teigi.Journal.SchemaTable) + 1;
                }
                catch (Exception)
                {
                    AppStartup.Log.ProcessNum = 0;
                }
            }

            // Counted before the insert, so a failed insert still counts.
            AppStartup.Log.ErrLogCount++;

            // BUNRJ is cut to 100 characters and NOTE and BIKOU to 2000. dCode is inserted at full
            // length.
            if (dBunrJ.Length > 100)
            {
                dBunrJ = TextExtensions.Substr(dBunrJ, 0, 100);
            }

            if (dNote.Length > 2000)
            {
                dNote = TextExtensions.Substr(dNote, 0, 2000);
            }
            if (dBikou.Length > 2000)
            {
                dBikou = TextExtensions.Substr(dBikou, 0, 2000);
            }

            try
            {
                // Each value is quoted through MojiIns. DateUserStr adds column names and
                // DateUserVal adds the matching values, so the two must be used together.
                AppStartup.Log.Db.ExeSQLNoCheck("Insert into " + AppStartup.Teigi.Journal.SchemaTable + " (KUBU,PROCNUM,BUNRJ,NOTE,CODE,BIKOU" + AppStartup.LedgerDb.DateUserStr() + ") " +
                     "values (" + AppStartup.Log.Db.MojiIns("ERR") + ","
                     + AppStartup.Log.ProcessNum.ToString() + ","
                     + AppStartup.Log.Db.MojiIns(dBunrJ) + ","
                     + AppStartup.Log.Db.MojiIns(dNote) + ","
                     + AppStartup.Log.Db.MojiIns(dCode) + ","
                     + AppStartup.Log.Db.MojiIns(dBikou)
                     + AppStartup.LedgerDb.DateUserVal() + ")");
            }

            catch (Exception ex)
            {
                // An insert failure is only shown, not rethrown. The text comes from
                // AppStartup.Err.GetErrMsgS, which adds ex to that handler's list and then clears
                // it.
                AppStartup.Ui.MsgBox(MessageTranslator.TransMsg(31635) + "\r\n" + AppStartup.Err.GetErrMsgS(ex), SystemIcons.Error);
            }

            // Set even when the insert failed and the message box was shown.
            AppGlobals.ErrWritten = true;

        }
        public void Log(string dBunrJ, string dNote, string dBikou)
        {
            Log(dBunrJ, dNote, "", dBikou);
        }
        /// <summary>
        /// The category (BUNRJ) defaults to the name of the current log process.
        /// </summary>
        public void Log(string dNote, string dBikou)
        {
            Log(AppStartup.Log.ProcName, dNote, "", dBikou);
        }
        public void Log(string dNote)
        {
            Log(AppStartup.Log.ProcName, dNote, "", "");
        }

        #endregion

        #region エラー情報の作成

        /// <summary>
        /// Wraps any exception as a DbOperationException. One that already is a
        /// DbOperationException comes back unchanged, and msg is ignored for it. Otherwise TMessage
        /// becomes msg plus a line break plus ex.Message (msg "Save" and message "Timeout" give
        /// "Save\r\nTimeout"), the entry is marked as an emergency, and ex.Data is copied as
        /// key/value pairs. Returns null for null input.
        /// </summary>
        public DbOperationException ConvertToTException(Exception ex, bool fromDB, string msg = "")
        {


            if (ex == null) return null;

            if (ex is DbOperationException)
            {
                return (DbOperationException)ex;
            }
            else
            {
                var Txe = new DbOperationException();

                // Errors that come from the database keep no stack trace, so only the key/values
                // and the message describe them.
                if (!fromDB)
                {
                    Txe.Trace = ex.StackTrace;
                }
                Txe.Source = ex.Source;

                if (TextExtensions.isNotNull(msg))
                {
                    Txe.TMessage = msg + "\r\n";
                }

                Txe.TMessage += ex.Message;

                Txe.EmergencyErr = true;

                // Every Data value is turned into text with ToString, so each value must be
                // non-null.
                foreach (var key in ex.Data.Keys)
                {
                    var keyStr = key.ToString();
                    Txe.AddKeyVal(keyStr, ex.Data[key].ToString());
                }

                // The DbException is kept in DbErr, where AddErrList uses it to recognise
                // lock-timeout and IsSaikiLoopErr errors.
                if (ex is DbException)
                {
                    var ex2 = (DbException)ex;
                    Txe.DbErr = ex2;
                    Txe.AddKeyVal("Database Err Data", ex2.Data.Values.ToString());
                    Txe.AddKeyVal("Database Err Code", ex2.ErrorCode.ToString());
                }
                return Txe;
            }


        }

        /// <summary>
        /// The database variant: the stack trace is dropped and no prefix message is added.
        /// </summary>
        public DbOperationException ConvertDbErrToTException(Exception ex)
        {
            return ConvertToTException(ex, true, "");
        }

        public DbOperationException ConvertToTException(Exception ex, string msg = "")
        {
            return ConvertToTException(ex, false, msg);
        }

        #endregion

        #region エラー発生関数

        /// <summary>
        /// Dividing an int by a zero int throws DivideByZeroException, so this method always throws
        /// and never reaches the assignment or the return.
        /// </summary>
        public void DebErrWaruZero()
        {
            var x = 2;
            var y = 0;
            double z = x / y;
            return;
        }

        /// <summary>
        /// Calling IndexOf on a null string throws NullReferenceException on every call.
        /// </summary>
        public void DebErrNullStr()
        {
            ((Action<string>)(kcd => kcd.IndexOf("abc")))(null);
        }

        public void DebErrSQL()
        {
            AppStartup.LedgerDb.ExeSQL("update " + AppStartup.ItemTbl + " set abc='xyz' " + AppStartup.LedgerDb.SetInputDate());
        }

        /// <summary>
        /// When MsgSLog is on, the text also goes to the application log at level 1 before it is
        /// shown in the InputQuery dialog.
        /// </summary>
        public void MsgAbs(string msg)
        {
            if (AppStartup.Network.MsgSLog)
            {
                AppStartup.Log.Write(1, msg, true);
            }
            U.InputQuery(AppGlobals.MySystemName, msg, new DialogButton[1], null);
        }

        /// <summary>
        /// Records a ready-made error under the given message type and throws it, so control never
        /// returns to the caller.
        /// </summary>
        public void Exit(DbOperationException Txe, int _MsgType)
        {
            isCancel = false;
            Txe.MsgType = _MsgType;
            ErrList.Add(Txe);
            ErrForDB = this;

            //全ての処理を中断する

            throw Txe;
        }

        /// <summary>
        /// The core Exit: it marks ErrHappened when the Cont definition exists, builds an entry,
        /// appends it to ErrList and throws it. A non-empty Key adds one key/value pair, and an
        /// empty Key adds none.
        /// </summary>
        public void Exit(string msg, string Key, string Value, int _MsgType, bool IsEmergency, bool _isCancel)
        {
            if (AppStartup.Teigi.Cont.IsCreated)
            {
                AppStartup.Network.ErrHappened = 1;
            }
            // エラーリストを作っておく
            if (_MsgType == 1)
            {
                // Type 1 is the type used for pooled errors. Passing it here shows a notice that
                // includes msg, and the entry is still built with type 1.
                U.MsgS("Err.Exit no MsgType 1 ha tukaimasenn tukawareteirunoha kono Message desu " + msg);
            }

            DbOperationException Txe = new DbOperationException();
            Txe.TMessage = msg;
            Txe.MsgType = _MsgType;
            Txe.EmergencyErr = IsEmergency;
            isCancel = _isCancel;

            if (Key != "")
            {
                Txe.AddKeyVal(Key, Value);
            }

            ErrList.Add(Txe);
            ErrForDB = this;

            //全ての処理を中断する
            throw Txe;
        }

        //Exit( msg, key, val )と同じ。コードをわかりやすくするために別名で定義した。

        public void ExitDb(string msg, string Key, string Value)
        {
            Exit(msg, Key, Value, 0, false, false);
        }

        /// <summary>
        /// Raises a non-emergency error with the chosen message type and no key/value pair.
        /// </summary>
        public void Exit(string msg, int _MsgType)
        {
            Exit(msg, "", "", _MsgType, false, false);

        }

        // エラーをエラーリストに入れて処理終了する
        public void Exit(string msg)
        {
            Exit(msg, "", "", 0, false, false);
        }

        /// <summary>
        /// Msg and Note are joined by a line break into one TMessage.
        /// </summary>
        public void Exit(string msg, string Note)
        {
            Exit(msg + "\r\n" + Note, "", "", 0, false, false);
        }

        /// <summary>
        /// Marks the entry as an emergency. GetErrMsg then adds its header line, and Show shows the
        /// full text in the error dialog.
        /// </summary>
        public void ExitEmg(string msg)
        {
            // 緊急エラーをリストに入れて処理終了する
            Exit(msg, "", "", 0, true, false);
        }

        /// <summary>
        /// Raises with isCancel set, so Show titles the result with CancelTitle and returns true.
        /// </summary>
        public void CancelProc(string msg)
        {
            Exit(msg, "", "", 0, false, true);
        }

        // エラーをリスト内につんでおいて処理自体は最後まで続ける

        public void Pool(string msg)
        {
            // Either global switch turns pooling into an immediate throw: Network.ErrExitOnPool
            // goes through Exit, and AppGlobals.ErrExitOnPool goes through ExitEmg.
            if (AppStartup.Network.ErrExitOnPool)
            {
                Exit(msg);
            }

            AppStartup.Network.ErrHappened = 1;
            if (AppGlobals.ErrExitOnPool)
            {
                ExitEmg(msg);
                return;
            }

            // A pooled entry has MsgType 1, so GetErrMsg prints only its indented text, with no
            // key/values and no trace.
            DbOperationException Txe = new DbOperationException();
            Txe.TMessage = msg;
            Txe.MsgType = 1;
            ErrList.Add(Txe);

            // The prompt fires when the list count equals MaxErr exactly, and entries added by
            // Exit or InCatch count too. No returns and pooling goes on. Yes rolls back the ledger
            // transaction through RBTrans and then cancels. Any other answer cancels without a
            // rollback, because a confirmed Abort only turns R into No, which still reaches
            // CancelProc.
            if (ErrList.Count == AppStartup.Network.MaxErr)
            {
                var R = U.MsgDlg3(MessageTranslator.TransMsg(31612) + "\r\n" +
                                  MessageTranslator.TransMsg(31613) + "\r\n" +
                                  MessageTranslator.TransMsg(31614) + "\r\n" +
                                  MessageTranslator.TransMsg(31615) + "\r\n" +
                                  MessageTranslator.TransMsg(19261));
                if (R == DialogButton.No)
                {
                    return;
                }
                else if (R == DialogButton.Abort && U.MsgDlg(MessageTranslator.TransMsg(31616) + "\r\n" + MessageTranslator.TransMsg(31617)))
                {
                    R = DialogButton.No;
                }
                if (R == DialogButton.Yes)
                {
                    AppStartup.LedgerDb.RBTrans("KyouseiRB", MessageTranslator.TransMsg(34296) + "\r\n" + msg);
                }
                CancelProc(MessageTranslator.TransMsg(31618));
            }
        }

        //文章(ひとつにする)
        public void Pool(string dBunr, string dNote, string dBikou)
        {
            // Joins the three parts with a line break only where the text so far does not already
            // end in one, and skips empty parts. ("A", "B", "") gives "A\r\nB", and ("A\r\n", "B",
            // "C") gives "A\r\nB\r\nC".
            var SetStr = dBunr;
            var delim = "";
            if (SetStr.EndsWith("\r\n"))
            {
                delim = "";
            }
            else
            {
                delim = "\r\n";
            }
            if (TextExtensions.isNotNull(dNote))
            {
                SetStr += delim + dNote;
            }

            if (SetStr.EndsWith("\r\n"))
            {
                delim = "";
            }
            else
            {
                delim = "\r\n";
            }
            if (TextExtensions.isNotNull(dBikou))
            {
                SetStr += delim + dBikou;
            }

            Pool(SetStr);
        }
        public void Pool(string dBunr, string dNote)
        {
            Pool(dBunr, dNote, "");
        }

        #endregion

        #region エラー情報を作る

        /// <summary>
        /// Resets ErrHappened only once startup has loaded, empties the list and puts both loop
        /// counters back to -1.
        /// </summary>
        public void Clear()
        {
            if (AppStartup.IsLoaded)
            {
                AppStartup.Network.ErrHappened = 0;
            }

            ErrList.Clear();
            ErrCount = -1;
            LoopCount = -1;
        }

        /// <summary>
        /// Throws the most recently added entry when any are pending. The earlier entries stay in
        /// ErrList, so Show can still report them all.
        /// </summary>
        public void Return()
        {
            // 終了直前に呼び出されること

            ErrForDB = this;

            if (ErrList != null && ErrList.Count > 0)
            {
                throw ErrList[ErrList.Count - 1];
            }
        }

        /// <summary>
        /// Both counters must be -1, meaning no loop is open. Otherwise an emergency error is
        /// raised.
        /// </summary>
        public void BeginLoop()
        {
            if (ErrCount != -1 || LoopCount != -1)
            {
                ExitEmg("tt.Err.BeginLoop de ErrCount or LoopCount ga -1 de arimasenndesita");
                this.Clear();
                return;
            }

            ErrCount = 0;
            LoopCount = 0;

        }
        /// <summary>
        /// With no counted errors, the counters and list are reset, the optional message is shown
        /// and the process number is freed. Otherwise Show reports the loop result with no
        /// exception and message type 0.
        /// </summary>
        public void EndLoop(string msg = "")
        {
            if (ErrCount <= 0)
            {
                ErrCount = -1;
                LoopCount = -1;
                if (msg.isNotNull())
                {
                    U.MsgS(msg);
                }

                this.Clear();
                AppStartup.Log.ProcessNum = -1;

                return;
            }



            Show(MessageTranslator.TransMsg(31619)
                  + "\r\n" + MessageTranslator.TransMsg(31620),
                  null, 0);
        }

        #endregion

        #region プロセスの開始

        /// <summary>
        /// Leftover errors or an open loop at the start of a process produce a notice that lists
        /// the leftover messages, and then everything is cleared before the log process opens.
        /// </summary>
        public void Begin(string PName)
        {
            // リストにすでにエラーが入っていたら消しておく
            if (ErrList.Count > 0 || LoopCount >= 0)
            {
                var MsgStr = "";
                foreach (var Txe in ErrList)
                {
                    MsgStr += "\r\n" + Txe.TMessage;
                }
                U.MsgS("tt.Err.Begin de ErrList ga nokottemasita"
                    + "\r\nBegining Operation=" + PName
                    + "\r\nErrMsg=" + MsgStr);
                this.Clear();
            }

            if (LogFile != null) LogFile.OpenProc(PName, false);

        }

        /// <summary>
        /// Return throws when errors are pending, so CloseProc runs only when the list is empty.
        /// </summary>
        public void End(string PName)
        {
            Return();
            if (LogFile != null) LogFile.CloseProc(PName);

        }
        #endregion

        #region Catch内で
        /// <summary>
        /// Merges ex into the list through AddErrList and throws the merged entry. Ex must be
        /// non-null: for null, AddErrList returns null, and throwing null raises
        /// NullReferenceException.
        /// </summary>
        public void InCatch(string msg, string Key, string Value, Exception ex, bool isDoujiJikkouErr = false, bool isKoushinKyougouErr = false)
        {
            isCancel = false;
            ErrForDB = this;
            throw AddErrList(msg, Key, Value, ex, isDoujiJikkouErr, isKoushinKyougouErr);
        }

        public void InCatch(string msg, Exception ex, bool isDoujiJikkouErr = false, bool isKoushinKyougouErr = false)
        {
            isCancel = false;
            InCatch(msg, "", "", ex, isDoujiJikkouErr, isKoushinKyougouErr);
        }

        public void InCatch(Exception ex, bool isDoujiJikkouErr = false, bool isKoushinKyougouErr = false)
        {
            isCancel = false;
            InCatch("", "", "", ex, isDoujiJikkouErr, isKoushinKyougouErr);
        }
        /// <summary>
        /// Same body as the Exception overload. The compiler picks this one when the argument is
        /// typed as DbOperationException.
        /// </summary>
        public void InCatch(string msg, string Key, string Value, DbOperationException ex, bool isDoujiJikkouErr = false, bool isKoushinKyougouErr = false)
        {
            isCancel = false;
            ErrForDB = this;
            throw AddErrList(msg, Key, Value, ex, isDoujiJikkouErr, isKoushinKyougouErr);
        }

        public void InCatch(string msg, DbOperationException ex, bool isDoujiJikkouErr = false, bool isKoushinKyougouErr = false)
        {
            isCancel = false;
            InCatch(msg, "", "", ex, isDoujiJikkouErr, isKoushinKyougouErr);
        }

        public void InCatch(DbOperationException ex, bool isDoujiJikkouErr = false, bool isKoushinKyougouErr = false)
        {
            isCancel = false;
            InCatch("", "", "", ex, isDoujiJikkouErr, isKoushinKyougouErr);

        }

        /// <summary>
        /// In a catch that has no exception to merge: the cancel state is reset as in the other
        /// overloads, and nothing is thrown, so the caller goes on.
        /// </summary>
        public void InCatch()
        {
            isCancel = false;
            ErrForDB = this;
        }

        /// <summary>
        /// A DbOperationException is reused in place. The cNoMsg marker empties TMessage. An empty
        /// TMessage takes msg or, failing that, ex.Message. Otherwise msg is prepended, so "Saving"
        /// on "Key dup" gives "Saving\r\nKey dup". Other exceptions are converted through
        /// ConvertToTException. Each entry is added to the list once, and the two flags are
        /// overwritten on every call.
        /// </summary>
        public DbOperationException AddErrList(string msg, string Key, string Value, Exception ex, bool isDoujiJikkouErr = false, bool isKoushinKyougouErr = false)
        {
            DbOperationException Txe = null;

            if (ex != null)
            {

                if (ex is DbOperationException)
                {
                    Txe = (DbOperationException)ex;

                    if (Txe.TMessage == AppGlobals.cNoMsg)
                    {
                        Txe.TMessage = "";
                    }
                    else
                    {
                        if (TextExtensions.isNull(Txe.TMessage))
                        {
                            if (msg.isNotNull())
                            {
                                Txe.TMessage = msg;
                            }
                            else
                            {
                                Txe.TMessage = ex.Message;
                            }
                        }
                        else
                        {
                            if (msg.isNotNull() && Txe.TMessage.isNotNull())
                            {
                                Txe.TMessage = msg + "\r\n" + Txe.TMessage;
                            }
                        }

                    }
                    if (Key != "")
                    {
                        Txe.AddKeyVal(Key, Value);
                    }


                }
                else
                {
                    Txe = ConvertToTException(ex, msg);
                }

                Txe.isDoujiJikkouErr = isDoujiJikkouErr;
                Txe.isKoushinKyougouErr = isKoushinKyougouErr;

                if (!ErrList.Contains(Txe))
                {
                    ErrList.Add(Txe);
                }

                // Lock-timeout and IsSaikiLoopErr database errors get no trace merge.
                if (Txe.DbErr != null && (AppStartup.LedgerDb.IsLockTimeoutErr(AppStartup.LedgerDb.DBConnType, Txe.DbErr) ||
                        AppStartup.LedgerDb.IsSaikiLoopErr(AppStartup.LedgerDb.DBConnType, Txe.DbErr)))
                {

                }
                else
                {
                    if (ErrList.Contains(Txe))
                    {
                        // For emergency entries, the stack trace of the latest throw is appended
                        // to Trace, behind a dashed separator, unless Trace already contains it. A
                        // rethrow through several catch levels therefore collects each distinct
                        // trace once.
                        if (!Txe.StackTrace.isNull() && Txe.EmergencyErr)
                        {
                            var idx = ErrList.IndexOf(Txe);
                            var tmp = ErrList[idx].Trace;
                            if (tmp.isNull())
                            {
                                ErrList[idx].Trace = Txe.StackTrace;
                            }
                            else if (TextExtensions.Pos(tmp, Txe.StackTrace) < 0)
                            {
                                ErrList[idx].Trace += "\r\n    -----------------------\r\n" + Txe.StackTrace;
                            }

                        }

                    }
                    else
                    {
                        ErrList.Add(Txe);
                    }
                }

            }

            return Txe;
        }

        public DbOperationException AddErrList(Exception ex)
        {
            return AddErrList("", "", "", ex);
        }



        #endregion

        #region エラー処理

        /// <summary>
        /// Runs only when IamTx is set. Each entry becomes one journal row: the title as category,
        /// the message plus key/values as the note, and the formatted trace as the remark. Rows are
        /// written only when LogFile is set. Any failure shows a notice and clears the whole
        /// handler.
        /// </summary>
        public void WriteToLog(string ErrTitle, bool Del = true)
        {
            try
            {

                if (!AppGlobals.IamTx)
                {
                    return; //エラーはLogに出さない
                }

                // A progress counter is shown only for more than 100 entries and is advanced once
                // per entry.
                if (ErrList.Count > 100)
                {

                    AppStartup.Counter.Start(MessageTranslator.TransMsg(31621), ErrList.Count, MessageTranslator.TransMsg(44410), true);
                }

                foreach (var E in ErrList)
                {
                    if (ErrList.Count > 100)
                    {
                        AppStartup.Counter.Count();
                    }
                    var Trace = FormatTrace(E.Trace);
                    if (Trace.isNotNull()) Trace = MessageTranslator.TransMsg(31623) + "\r\n" + Trace;
                    var KeyValStr = KeyValListToStr(E.KeyValList);
                    if (KeyValStr.isNotNull()) KeyValStr = "\r\n" + KeyValStr;
                    if (LogFile != null)
                        Log(ErrTitle, E.TMessage + KeyValStr, Trace);

                }

                if (Del)
                {
                    ErrList.Clear();
                }

                if (ErrList.Count > 100)
                {
                    AppStartup.Counter.Stop();
                }
            }
            catch (Exception)
            {
                U.MsgS(MessageTranslator.TransMsg(31624) + "\r\n" +
                           MessageTranslator.TransMsg(17642) + "\r\n" + ErrTitle,
                           SystemIcons.Error, false);

                this.Clear();
                return;
            }

        }

        /// <summary>
        /// The _MsgType values of Show: 0 stops on the error, 1 shows only the message (as for
        /// pooled errors), 2 asks Yes/No.
        /// </summary>
        public static class ErrLevel
        {
            public const int ERRSTOP = 0;
            public const int ERRONLYMSG = 1;
            public const int ERRQUERY = 2;
        }

        /// <summary>
        /// Closes any progress counters, adds ex to the list, logs the list while keeping it, and
        /// prepends the loop summary. It then builds the text with GetErrMsg, which empties
        /// ErrList, and shows it. Returns true for a cancel or for a Yes answer to a type 2 query,
        /// and false otherwise.
        /// </summary>
        public bool Show(string ErrTitle, Exception ex, int _MsgType = 0)
        {
            Boolean Result = false;

            ProgressCounterForm.CloseAllCounters(true);

            if (isCancel)
            {
                ErrTitle = CancelTitle;
                Result = true;
            }

            if (ex != null)
            {
                AddErrList(ex);
            }

            WriteToLog(ErrTitle, false);

            string msg = "";
            if (ErrCount > 0)
            {
                msg = MessageTranslator.TransMsg(31625)
                    + "\r\n" + MessageTranslator.TransMsg(2136) + ErrCount.ToString()
                    + "\r\n" + MessageTranslator.TransMsg(44411);
                // When the loop counted errors but none are listed, the summary is shown on its
                // own and no further text is built.
                if (ErrList.Count == 0)
                {
                    MsgAbs(msg);
                    msg = "";
                }
                else
                {
                    msg += "\r\n\r\n";
                }
            }

            ErrCount = -1;
            LoopCount = -1;

            // Captured before GetErrMsg empties ErrList, because the branch below needs the count
            // of entries that were shown.
            int errListCount = ErrList.Count;
            msg += GetErrMsg(ErrTitle);

            if (msg.isNotNull())
            {
                // One DbOperationException, or a cancel: type 2 asks Yes/No (an emergency entry
                // shows the full text), any other non-emergency entry shows only its TMessage, and
                // an emergency entry goes to the error dialog. Any other case uses the simple
                // message for text with fewer than 10 line breaks and the error dialog for longer
                // text.
                if (ex is DbOperationException && (errListCount == 1 || isCancel))
                {
                    var oex = (DbOperationException)ex;
                    if (oex.MsgType == 2 || _MsgType == 2)
                    {
                        string msg2 = oex.TMessage;
                        if (oex.EmergencyErr)
                        {
                            msg2 = msg;
                        }
                        Result = U.MsgDlg(msg2 + "\r\n\r\n" + MessageTranslator.TransMsg(36933));
                    }
                    else if (!oex.EmergencyErr)
                    {
                        MsgAbs(oex.TMessage);
                    }
                    else
                    {
                        U.ErrMsg(msg, ErrTitle, SystemIcons.Error, false);
                    }
                }
                else
                {
                    if (U.CrLfCount(msg) < 10)
                    {
                        MsgAbs(msg);
                    }
                    else
                    {
                        U.ErrMsg(msg, ErrTitle, SystemIcons.Error, false);
                    }
                }
            }

            ErrList.Clear();

            // Resetting the process number makes the next Log call start a new PROCNUM.
            AppStartup.Log.ProcessNum = -1;
            AppStartup.Log.ErrLogCount = -1;
            return Result;
        }

        /// <summary>
        /// The first non-empty piece that U.CutStr splits off at a space, with a space put in
        /// front, becomes the separator. The trace is then split on that separator, pieces that
        /// contain "System." are dropped, and each kept piece is indented four spaces and ends with
        /// a line break.
        /// </summary>
        public string IndentTrace(string str)
        {
            var x = str;
            var tryPos = "";
            while (x.isNotNull())
            {
                tryPos = U.CutStr(" ", ref x);
                if (tryPos.isNotNull())
                {
                    tryPos = " " + tryPos;
                    break;
                }
            }


            var Str1 = "";
            while (str.isNotNull())
            {
                var Str2 = U.CutStr(tryPos, ref str);
                if (Str2.isNotNull() && Str2.IndexOf("System.") < 0)
                {
                    Str1 = Str1 + "    " + Str2 + "" + "\r\n";
                }
            }
            return Str1;
        }

        /// <summary>
        /// Same splitting and filtering as IndentTrace but without the indent. WriteToLog uses it
        /// for the journal.
        /// </summary>
        public string FormatTrace(string str)
        {
            var x = str;
            var tryPos = "";
            while (x.isNotNull())
            {
                tryPos = U.CutStr(" ", ref x);
                if (tryPos.isNotNull())
                {
                    tryPos = " " + tryPos;
                    break;
                }
            }


            var Str1 = "";
            while (str.isNotNull())
            {
                var Str2 = U.CutStr(tryPos, ref str);
                if (Str2.isNotNull() && Str2.IndexOf("System.") < 0)
                {
                    Str1 = Str1 + Str2 + "" + "\r\n";
                }
            }
            return Str1;
        }

        /// <summary>
        /// エラー内容を保存し、整形し、返す。メッセージの表示などは行わない。
        /// 使い道は、スタックの状況を整形して後からログ出力したいときや、
        /// エラーメッセージを画面に出さず、取得して別画面に表示するときなど。
        /// tt.Err.GetErrMsg(ex)と同じ
        /// </summary>
        /// <param name="ErrTitle">エラータイトル</param>
        /// <param name="ex">データベースエラー</param>
        /// <returns>エラー内容</returns>
        public string GetErrList(string ErrTitle, ref Exception ex)
        {
            // Ex is replaced by the merged DbOperationException, or set to null when it was null.
            // The returned text is built by GetErrMsg, which empties the list.
            ex = AddErrList(ex);

            string msg = GetErrMsg(ErrTitle);

            return msg;
        }

        public string GetErrMsg(string ErrTitle = "")
        {
            string msg = "";
            string ErrMsgMid = "";
            if (ErrList.Count > 0 && ErrTitle.isNotNull())
            {
                msg = "【" + ErrTitle + "】";
            }

            foreach (DbOperationException E in ErrList)
            {
                ErrMsgMid = E.TMessage;

                ErrMsgMid = ErrMsgMid.Replace("\r\n", "\r\n  ");


                if (E.MsgType == 1)
                {
                    msg = msg + "\r\n  " + ErrMsgMid + "\r\n";
                    continue;
                }
                else
                {
                    if (ErrList.Count > 1 || E.EmergencyErr)
                    {

                        msg = msg + "\r\n" + MessageTranslator.TransMsg(31630) + "\r\n  " + ErrMsgMid;
                    }
                    else
                    {


                        msg = msg + "\r\n  " + ErrMsgMid;


                    }

                    msg = msg + KeyValListToStr(E.KeyValList);
                    if (IndentTrace(E.Trace).isNotNull())
                    {
                        msg = msg + "\r\n" + "  " + MessageTranslator.TransMsg(31631) + "\r\n" + IndentTrace(E.Trace);
                    }
                }

            }

            ErrList.Clear();



            return msg;
        }

        public string GetErrMsg(Exception ex, string ErrTitle = "")
        {
            ex = AddErrList(ex);
            return this.GetErrMsg(ErrTitle);
        }

        /// <summary>
        /// A compact form with no title or header lines. Traces come from each entry, or in
        /// DevelopMode from ex's own stack trace when the entry has none. With ErrClear false, the
        /// entries stay listed.
        /// </summary>
        public string GetErrMsgS(Exception ex, bool ErrClear = true)
        {
            ex = AddErrList(ex);
            string msg = "";
            foreach (DbOperationException E in ErrList)
            {
                if (msg.isNotNull())
                {
                    msg = msg + "\r\n" + E.TMessage;
                }
                else
                {
                    msg = E.TMessage;
                }
                msg = msg + KeyValListToStr(E.KeyValList);

                if (IndentTrace(E.Trace).isNotNull())
                {
                    msg = msg + "\r\n" + "  " + MessageTranslator.TransMsg(31631) + "\r\n" + IndentTrace(E.Trace);
                }
                else if (AppStartup.Network.DevelopMode && ex.StackTrace.isNotNull())
                {
                    msg = msg + "\r\n" + "  " + MessageTranslator.TransMsg(31631) + "\r\n" + IndentTrace(ex.StackTrace);
                }
            }

            if (ErrClear)
            {
                ErrList.Clear();
            }

            return msg;
        }



        /// <summary>
        /// Gives the same two database pairs that ConvertToTException adds, and an empty list for
        /// any exception that is not a DbException.
        /// </summary>
        public List<TKeyVal> DBExceptionToKeyValList(Exception ex)
        {
            List<TKeyVal> lst = new List<TKeyVal>();
            if (ex is DbException)
            {
                var ex2 = (DbException)ex;
                lst.Add(new TKeyVal("Database Err Data", ex2.Data.Values.ToString()));
                lst.Add(new TKeyVal("Database Err Code", ex2.ErrorCode.ToString()));
            }
            return lst;
        }

        /// <summary>
        /// Returns "" for a null list. Each pair with a non-null key becomes a "  Key = Val" line,
        /// and pairs with a null key are skipped.
        /// </summary>
        public string KeyValListToStr(List<TKeyVal> lst)
        {
            if (lst == null) return "";
            string msg = "";
            foreach (var x in lst)
            {
                if (!x.Key.isNull())
                {
                    msg = msg.AddLine("  " + x.Key + " = " + x.Val);
                }
            }
            return msg;
        }
        #endregion
    }

}
