/*
 * Runs the client side of a seat-based license held in the management table: signing a user in,
 * holding one client row (and optional feature rows) while the session lasts, refreshing them on a
 * timer, and releasing them at sign-out. LogIn checks the password and account, resets shared
 * settings, then calls CheckIn, which runs the same TimerEventClient pass the timer runs later; on
 * success the timer starts and repeats that pass. Each row this session owns carries an encrypted
 * timestamp equal to ClLastCheckDT, and every update and release matches on that stamp. If the
 * stamp no longer matches, another sign-in has taken the row. Elapsed_TimerClient and CheckOut
 * share syncRoot so a tick cannot overlap a release, and LogOut stops the timer before checking
 * out.
 */
namespace AlneNix
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Win32;

    public class LicenseClient : LicenseManager
    {
        public LicenseClient()
        {
        }

        #region Session

        /// <summary>
        /// Backing value for UserID; every lookup goes through the getter, so queries always see
        /// the upper-cased form of whatever was assigned.
        /// </summary>
        private string userId = "ADMIN";
        /// <summary>
        /// ClientPCの識別
        /// </summary>
        public string UserID { get { return userId.ToUpper(); } set { userId = value; } }

        /// <summary>
        /// クライアントタイマー
        /// </summary>
        public System.Timers.Timer TimerClient;

        /// <summary>
        /// Declared here but not read anywhere in this class.
        /// </summary>
        public const int cAllowableMin_Server = 3600;

        /// <summary>
        /// Guards the timer tick and CheckOut so a refresh and a release of the same rows never
        /// interleave. C# locks are re-entrant, so the LogOut→CheckOut call made inside a tick
        /// takes this lock again on the same thread without blocking.
        /// </summary>
        private object syncRoot = new object();

        /// <summary>
        /// Timestamp written into this session's rows at the last successful check; null means not
        /// checked in (or already checked out). Update_VacantVal and Free_VacantVal find the
        /// session's rows by this value, so it must change only together with those rows.
        /// </summary>
        public DateTime? ClLastCheckDT; // Client前回時間

        /// <summary>
        /// 現在、FMRPライセンスが使われている？
        /// </summary>
        public bool NowFMRP;
        /// <summary>
        /// 現在、連番･枝番展開ライセンスが使われている？
        /// </summary>
        public bool NowSeiban;

        /// <summary>
        /// trueのときメッセージを表示しない
        /// </summary>
        public bool NoMsg;

        /// <summary>
        /// Reads the stored (encrypted) password text for the current upper-cased user from the
        /// USERS settings; CheckInForm treats a null result as "user not found".
        /// </summary>
        public string GetUserPassword()
        {
            return LicenseDb.GetTxtPP("USERS", UserID, "", "", AppGlobals.AttribType.pub);
        }

        /// <summary>
        /// Collects every sign-in problem into the error pool instead of stopping at the first, so
        /// the user sees all reasons at once; returns false if any check failed. The checks cover
        /// an unknown user, a wrong password, a disabled account (INTVAL 1 on the user's USERS
        /// entry) and a missing role name.
        /// </summary>
        private bool CheckInForm(string p = null)
        {
            // Always true, so the password comparison is always case-insensitive: "abc" typed
            // against a stored "ABC" passes.
            bool upperCase = true;
            bool flg = true;
            string pp = GetUserPassword();

            // A null stored password means the user has no USERS entry; the pooled message is
            // reported at once, while later checks still run.
            if (pp == null)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(29719));
                flg = false; ;
                AppStartup.Err.Return();
            }
            // The password is compared unless an empty password was given while Windows user IDs
            // are in use; inside, it is skipped again when the stored password is empty and blank
            // passwords are permitted.
            if (p != "" || !AppStartup.Network.UseWinUserID)
            {
                if (pp != "" || !AppStartup.Network.PermitBlankPassword)
                {
                    pp = StringUtility.DecryptString(pp, "PASSWORD_KEY_PLACEHOLDER"); // 平文に変える
                    if (upperCase)
                    {
                        pp = pp.ToUpper();
                        p = p.ToUpper();
                    }
                    if (p != pp)
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(29720));
                        flg = false; ;
                    }
                }
            }
            // An INTVAL of 1 on the ALL/USERS row for this user marks the account as refused for
            // sign-in.
            if (1 == LicenseDb.GetInt("select INTVAL from " + AppStartup.MngeTbl + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue("USERS") + " and ENTRY=" + LicenseDb.QuoteValue(UserID) + " and CKEY=" + LicenseDb.QuoteValue("NONE")))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(29721) + "\r\n" + MessageTranslator.TransMsg(29722) + "\r\n" + MessageTranslator.TransMsg(29728) + UserID);
                flg = false; ;
            }
            // A user without a MYROLENAME entry in ROLES cannot sign in, because no role is
            // assigned.
            if (TextExtensions.isNull(LicenseDb.GetStr("select TEXTVAL from " + AppStartup.MngeTbl + " where USERID=" + LicenseDb.QuoteValue(UserID) + " and SECTION=" + LicenseDb.QuoteValue("ROLES") + " and ENTRY=" + LicenseDb.QuoteValue("MYROLENAME") + " and CKEY=" + LicenseDb.QuoteValue("NONE"))))
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(29723) + "\r\n" + MessageTranslator.TransMsg(29722) + "\r\n" + MessageTranslator.TransMsg(29728) + UserID);
                flg = false; ;
            }

            // Reports everything pooled above in one go before the combined result is returned.
            AppStartup.Err.Return();
            return flg;
        }

        /// <summary>
        /// クライアントログイン時の処理
        /// </summary>
        /// <returns></returns>
        public OperationOutcome LogIn(string _UserId, string pswd = null, string _Lang = "")
        {
            // Without the management table no license rows exist, so sign-in ends with NoTable
            // before any state is changed.
            if (!Teigi.Mnge.IsCreated)
                return LicenseResult.Result(LResult.NoTable, "");

            UserID = _UserId;
            // The password form check runs only when a password was passed and ClientManager asks
            // for it; a null password skips it entirely.
            if (pswd != null && ClientManager.NeedCheckInForm())
            {
                if (!CheckInForm(pswd))
                    return LicenseResult.Result(LResult.NG, "");
            }

            AppGlobals.MyUserID = ClientManager.UserID.ToUpper();
            AppGlobals.MyPassWord = pswd;
            // Shared settings are reset before CheckIn, so the license pass and everything after
            // it start from defaults for the new user.
            AppStartup.Pipeline.ResetSetAll();
            AppStartup.Network.ResetSetAll();
            AppStartup.Network.SetTSetVal_to_def();

            // CheckIn runs TimerEventClient in check-in mode, which allows the duplicate-sign-in
            // prompt; timer ticks later run it with checkinmode false.
            OperationOutcome r = CheckIn(_Lang);

            // The refresh timer starts only after a successful check-in, so a failed sign-in never
            // leaves a timer running against rows it does not own.
            if (r.result == LResult.OK)
                StartTimer(this.TimerInterval_sec);

            LogWrite(0, MessageTranslator.TransMsg(32446) + AppGlobals.MyUserID + "/" + AppGlobals.MyUserName + "  " + r.result.ToString());

            return r;
        }

        /// <summary>
        /// クライアント・ログアウト時の処理
        /// </summary>
        /// <returns></returns>
        public bool LogOut()
        {
            // Returns false when no management table exists, since there are no rows to release.
            if (!Teigi.Mnge.IsCreated)
                return false;

            try
            {
                // CheckOut clears ClLastCheckDT, so a second LogOut returns true at once without
                // touching the database.
                if (!ClLastCheckDT.HasValue) // ログアウト済
                    return true;

                // The timer is stopped first so no tick can refresh rows while CheckOut is
                // releasing them.
                this.StopTimer();

                CheckOut();

                LogWrite(0, MessageTranslator.TransMsg(32447) + AppGlobals.MyUserID + "/" + AppGlobals.MyUserName);
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(36412), "UserID:" + AppGlobals.MyUserID, true);

                return true;
            }
            catch (Exception e)
            {
                // Any failure while releasing is shown to the user and reported as false rather
                // than thrown to the caller.
                AppStartup.Err.Show(MessageTranslator.TransMsg(29724), e, 0);
                return false;
            }
        }

        /// <summary>
        /// TimerClient has no initializer here, so it must be assigned before StartTimer or
        /// StopTimer is called. The interval is given in seconds and converted to milliseconds: 60
        /// becomes 60000.
        /// </summary>
        public void StartTimer(int Interval_sec)
        {
            TimerClient.Interval = Interval_sec * 1000;
            // Blocks the calling thread for one second before the timer is enabled.
            System.Threading.Thread.Sleep(1000);
            TimerClient.Enabled = true;
        }

        public void StopTimer()
        {
            TimerClient.Enabled = false;
        }

        /// <summary>
        /// 設定された間隔の経過を通知するイベントの処理
        /// </summary>
        /// <param name="sender">イベントが発生させたオブジェクト</param>
        /// <param name="e">イベント引数オブジェクト</param>
        public void Elapsed_TimerClient(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Once an exit has been requested, later ticks do nothing, so termination is not
            // triggered twice.
            if (TextExtensions.isNotNull(AppGlobals.ApplicationExitFromLicense))
                return;

            lock (syncRoot)
            {

                string msg = "";
                OperationOutcome result = TimerEventClient(false, MessageTranslator.ReadLanguage);

                switch (result.result)
                {
                    // Lose comes from a missing or invalid hardware key; the session is logged out
                    // and the application is ended.
                    case LResult.Lose:
                        msg = MessageTranslator.TransMsg(39572) + "\r\n" + MessageTranslator.TransMsg(14364);
                        LogWrite(0, msg);
                        LogOut();
                        TerminateAplication(msg);
                        break;

                    // For NG, a non-blank message is logged with a suffix appended; a blank one is
                    // passed on unchanged and not logged.
                    case LResult.NG:
                        ClientManager.TimerClient.Enabled = false;
                        if (TextExtensions.isNotNull(result.Msg.Trim()))
                        {
                            msg = result.Msg + "\r\n" + MessageTranslator.TransMsg(14364);
                            LogWrite(0, msg);
                        }
                        else
                        {
                            msg = result.Msg;
                        }
                        LogOut();
                        TerminateAplication(msg);
                        break;

                    // Full means no vacant client row was found; a default explanation is built
                    // when the pass gave no message.
                    case LResult.Full:
                        ClientManager.TimerClient.Enabled = false;
                        if (TextExtensions.isNotNull(result.Msg))
                            msg = result.Msg + "\r\n" + MessageTranslator.TransMsg(14364);
                        else
                            msg = MessageTranslator.TransMsg(29726) + "\r\n"
                                + MessageTranslator.TransMsg(39621) + "\r\n"
                                + MessageTranslator.TransMsg(14364);
                        LogWrite(0, msg);
                        LogOut();
                        TerminateAplication(msg);
                        break;

                    case LResult.OK:
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the signed-in user, or a fixed text when the management table does not exist.
        /// </summary>
        public string UserStr
        {
            get
            {
                string str = "";
                if (Teigi.Mnge.IsCreated)
                {
                    str = MessageTranslator.TransMsg(29728) + UserID;
                }
                else
                {
                    str = MessageTranslator.TransMsg(29729);
                }
                return str;
            }
        }

        /// <summary>
        /// Returns a label for the Demo and Free modes; Normal mode gives an empty string.
        /// </summary>
        public string SystemStr
        {
            get
            {
                string str;
                if (AppGlobals.SystemMode == TSystemMode.Demo)
                    str = MessageTranslator.TransMsg(29730); //DEMO版
                else if (AppGlobals.SystemMode == TSystemMode.Free)
                    str = MessageTranslator.TransMsg(32448); //FREE版
                else
                    str = ""; //正規版
                return str;
            }
        }

        #endregion

        #region Option Action

        /// <summary>
        /// Claims a vacant client row for this user, stamped with checkingDT.
        /// </summary>
        private bool CheckInOp(DateTime? checkingDT = null)
        {
            return CheckIn_VacantVal(cSe_Client, checkingDT);
        }

        private bool UpdateOp(string section, DateTime lastDT, DateTime? checkingDT = null)
        {
            return Update_VacantVal(lastDT, section, checkingDT);
        }

        /// <summary>
        /// オプションの更新、未チェックインならチェックイン
        /// </summary>
        /// <param name="opt"></param>
        /// <returns></returns>
        private bool CheckUpdateOptionServer(string opt, DateTime? checkingDT)
        {
            // When AppGlobals.TranIntfSenyou is set, no seat is taken or checked and the client
            // pass always succeeds.
            if (AppGlobals.TranIntfSenyou)
                return true;

            if (!ClLastCheckDT.HasValue)
                return CheckInOp(checkingDT);

            // The update matches the row stamped with ClLastCheckDT; if another sign-in has
            // re-stamped it, no row matches and the result is false.
            bool ret = this.UpdateOp(opt, ClLastCheckDT.Value, checkingDT);
            if (!ret)
            {
                // If a client row still exists for this user but the stamp did not match, another
                // session holds it, so IsDblLogIn is set and false is returned. If no row exists,
                // a fresh check-in is tried.
                if (LicenseDb.GetInt("select count(*) " + FromWhere("ALL", cSe_Client, null, UserID, null)) > 0)
                    AppGlobals.IsDblLogIn = true; // 二重サインイン
                else
                    ret = CheckInOp(checkingDT);
            }

            return ret;
        }

        /// <summary>
        /// Releases only the client row stamped with compareDT, so a row already re-stamped by
        /// another session of the same user is left alone.
        /// </summary>
        private void FreeUserExceptNow(DateTime compareDT)
        {
            Free_VacantVal(cSe_Client, compareDT);
        }

        /// <summary>
        /// Each option has its own row pool, with the section named after the upper-cased enum
        /// name, so FMRP and Seiban seats are counted separately from client seats.
        /// </summary>
        public bool CheckInUpdateOption(OptCd opt, DateTime? CheckingDT)
        {
            return CheckIn_VacantVal(opt.ToString().ToUpper(), CheckingDT);
        }

        /// <summary>
        /// FMRPオプションをチェックインのロックを試みます
        /// </summary>
        /// <returns></returns>
        public bool CheckFMRP()
        {
            if (AppGlobals.SystemMode == TSystemMode.Free)
            {
                Utility.MsgS(MessageTranslator.TransMsg(32509));
                return false;
            }
            if (!AppStartup.Opt.FMRP)
            {
                Utility.MsgS(MessageTranslator.TransMsg(34348) + "\r\n" + MessageTranslator.TransMsg(34349));
                return false;
            }

            if (!AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcFMRP))
            {
                Utility.MsgS(MessageTranslator.TransMsg(34350) + "\r\n" + MessageTranslator.TransMsg(34349));
                return false;
            }

            if (!this.CheckInUpdateOption(OptCd.FMRP, ClLastCheckDT))
            {
                Utility.MsgS(MessageTranslator.TransMsg(29975) + "\r\n" + MessageTranslator.TransMsg(29976));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same sequence as CheckFMRP for the Seiban option, but without the Free-mode refusal.
        /// </summary>
        public bool CheckSeibanTenkai()
        {
            if (!AppStartup.Opt.Seiban)
            {
                Utility.MsgS(MessageTranslator.TransMsg(34351) + "\r\n" + MessageTranslator.TransMsg(34349));
                return false;
            }
            if (!AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcSeibanTenkai))
            {
                Utility.MsgS(MessageTranslator.TransMsg(34352) + "\r\n" + MessageTranslator.TransMsg(34349)); 
                return false;
            }
            if (!this.CheckInUpdateOption(OptCd.Seiban, ClLastCheckDT))
            {
                Utility.MsgS(MessageTranslator.TransMsg(34353) + "\r\n" + MessageTranslator.TransMsg(34354));
                return false;
            }
            return true;
        }

        /// <summary>
        /// オプションのロック解除
        /// </summary>
        /// <param name="opt"></param>
        /// <param name="CompareDT"></param>
        public void FreeOption(OptCd opt, DateTime CompareDT)
        {
            Free_VacantVal(opt.ToString(), CompareDT);
        }
        #endregion

        #region 内部関数

        /// <summary>
        /// Performs the first license pass at sign-in; a failure message is shown and logged unless
        /// NoMsg is set, and the result is returned either way.
        /// </summary>
        public OperationOutcome CheckIn(string _Lang = "")
        {
            if (!LicenseDb.teigi.Mnge.IsCreated)
                return LicenseResult.Result(LResult.NoTable, "");

            OperationOutcome result = TimerEventClient(true, _Lang);

            if (result.result != LResult.OK && TextExtensions.isNotNull(result.Msg))
                if(!NoMsg)
                   MsgLogWrite(result.Msg);

            return result;
        }

        /// <summary>
        /// Releases options before the client row, since both are found by ClLastCheckDT, which is
        /// cleared only afterwards. After this, UserID must be assigned again (as LogIn does)
        /// before it is read, because the getter upper-cases the stored value.
        /// </summary>
        public void CheckOut()
        {
            if (!LicenseDb.teigi.Mnge.IsCreated)
                return;

            lock (syncRoot) 
            {
                FreeAllOption();

                FreeUser();

                ClLastCheckDT = null;
                UserID = null;
            }
        }

        /// <summary>
        /// Returns the latest of the database time, the client time, and the client time moved by
        /// AppGlobals.DefDate days and DefTime. For example, a database at 10:00 and a client at
        /// 09:58 with a +1 day offset gives the offset client time, so turning back one clock
        /// cannot make an expiry look later.
        /// </summary>
        public DateTime GetChkDate()
        {
            DateTime sv = LicenseDb.GetDBNow();
            DateTime cl = GetCliantDtNow();
            DateTime lcl = cl.AddDays(AppGlobals.DefDate).Add(AppGlobals.DefTime);
            return LicenseManager.Utility.GetMaxDate(sv, cl, lcl);
        }

        /// <summary>
        /// True means the usage period is over. A missing or failed read counts as expired, and the
        /// no-limit value is never expired. Otherwise, an expiry on day 10 is over from day 11 by
        /// GetChkDate, while day 10 itself still passes because only dates are compared.
        /// </summary>
        public bool IsOverUsingExpiry(DateTime? CompareDT = null)
        {
            bool ret = true;
            string val;
            DateTime? dt;

            DateTime chkdt = GetChkDate();

            if (GetTextVal_WithDTCheck(cSe_UsingExpiry,
                                       EntryLicense,
                                       out val,
                                       out dt,
                                       CompareDT))
            {
                if (cVal_NoLimitDate == val)
                    return false;

                ret = (LicenseManager.StrToDateTime(val).Date < chkdt.Date);
            }
            return ret;
        }

        /// <summary>
        /// TxがClient PCのClock Up対策
        /// </summary>
        /// <param name="Kigen"></param>
        /// <param name="CompareDT"></param>
        /// <returns></returns>
        public bool IsOverMaintExpiry(out DateTime Kigen, DateTime? CompareDT = null)
        {
            Kigen = DateTime.Today;
            bool ret = true;
            DateTime chkdt = this.GetChkDate();

            string val;
            DateTime? dt;

            if (GetTextVal_WithDTCheck(cSe_MainteExpiry,
                                       EntryLicense,
                                       out val,
                                       out dt,
                                       CompareDT))
            {
                if (cVal_NoLimitDate == val)
                    return false;

                Kigen = LicenseManager.StrToDateTime(val);
                // The maintenance expiry is compared with the fixed date also used by
                // RlsDataAfter6Mnth; an expiry on or after that date gives false.
                ret = (Kigen.Date < LicenseManager.StrToDateTime("2024-04-15").Date);
            }
            // When still true, the result is recomputed as whether RlsDataAfter6Mnth lies after
            // the database date, the client date or the offset client date; any one of the three
            // is enough.
            if (ret)
            {
                DateTime sv = LicenseDb.GetDBNow();
                DateTime cl = DateTime.Now;
                DateTime lcl = cl.AddDays(AppGlobals.DefDate).Add(AppGlobals.DefTime);
                ret = (RlsDataAfter6Mnth().Date > sv.Date) ||
                      (RlsDataAfter6Mnth().Date > cl.Date) ||
                      (RlsDataAfter6Mnth().Date > lcl.Date);
            }
            return ret;
        }

        /// <summary>
        /// Six months after the fixed date parsed here, recomputed on every call.
        /// </summary>
        public DateTime RlsDataAfter6Mnth()
        {
            return DateTime.Parse("2024-04-15").AddMonths(6);
        }

        /// <summary>
        /// Client PC の時刻を、秒単位で取得する
        /// </summary>
        /// <returns></returns>
        public DateTime GetCliantDtNow()
        {
            DateTime dtNow = System.DateTime.Now;
            DateTime dtA = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, dtNow.Second);
            return dtA;
        }

        /// <summary>
        /// クライアント端末
        /// </summary>
        /// <param name="checkinmode"></param>
        /// <returns></returns>
        public OperationOutcome TimerEventClient(bool checkinmode = false, string _Lang = "")
        {
            LogWrite(1, MessageTranslator.TransMsg(29732));

            // A non-empty GetErrMsg(true) ends the pass with NG before any key or row is touched.
            string msg = GetErrMsg(true);

            if (TextExtensions.isNotNull(msg))
                return LicenseResult.Result(LResult.NG, msg);

            msg = GetErrMsg(false);
            if (TextExtensions.isNotNull(msg))
            {
                // A GetErrMsg(false) message is shown in a dialog tied to TimerClient; when
                // MsgDlgNL returns false, the message is deleted so it is not shown again.
                if (!AppStartup.Ui.MsgDlgNL(msg + "\r\n\r\n" + MessageTranslator.TransMsg(39573) + "\r\n" + MessageTranslator.TransMsg(39574), TimerClient))
                    DeleteErrMsg(false);
            }

            // Database time is used as the stamp for every row written in this pass, so all
            // clients stamp with one clock.
            DateTime dtchk = LicenseDb.GetDBNow();

            string hkeyuserid; DateTime? kigen;
            // A missing hardware key or a version read of -1 gives Lose; the message variant
            // depends on AppGlobals.IamTx and UseRemoteLK.
            if (!GetHKeyExist(out AppGlobals.SystemMode, out kigen, out hkeyuserid, dtchk) || GetVersion() < 0)
            {
                if (AppGlobals.IamTx)
                    MsgLogWrite(MessageTranslator.TransMsg(29734) + "\r\n" + MessageTranslator.TransMsg(42478) + "\r\n" + MessageTranslator.TransMsg(42479) + "\r\n" + MessageTranslator.TransMsg(42480) + "\r\n" + MessageTranslator.TransMsg(42481) + "\r\n" + MessageTranslator.TransMsg(42482) + "\r\n"
                            + "Mod e= " + AppGlobals.SystemMode + "\r\n"
                            + "Client  Time =\t" + DateTimeToStr(dtchk) + "\r\n"
                            + "Service Time =\t" + DateTimeToStr(kigen)
                            );
                else if (!UseRemoteLK)
                    MsgLogWrite(MessageTranslator.TransMsg(29734) + "\r\n" + MessageTranslator.TransMsg(42483) + "\r\n"
                            + " Mod e= " + AppGlobals.SystemMode + "\r\n"
                            + " Client  Time =\t" + DateTimeToStr(dtchk) + "\r\n"
                            + " Service Time =\t" + DateTimeToStr(kigen)
                            );
                else
                    MsgLogWrite(MessageTranslator.TransMsg(39470) + "\r\n" + MessageTranslator.TransMsg(42484) + "\r\n" + MessageTranslator.TransMsg(42485) + "\r\n" + MessageTranslator.TransMsg(42486) + "\r\n"
                            + " Mode=" + AppGlobals.SystemMode + "\r\n"
                            + " Client  Time =\t" + DateTimeToStr(dtchk) + "\r\n"
                            + " Service Time =\t" + DateTimeToStr(kigen)
                            );

                // When this user is the one recorded with the hardware key,
                // ServerManager.DeleteAll(true) is called before returning Lose.
                if (hkeyuserid == AppGlobals.MyUserID)
                    ServerManager.DeleteAll(true);

                return LicenseResult.Result(LResult.Lose, "");
            }

            // Outside Normal mode the data connection must match the management connection on
            // database, server, user and schema. Each comparison applies only when the management
            // value is non-empty, because && binds tighter than ||.
            if (AppGlobals.SystemMode != TSystemMode.Normal)
            {
                if (AppStartup.Config.DataConn._Database != AppStartup.Config.MngeConn.Database && TextExtensions.isNotNull(AppStartup.Config.MngeConn.Database) ||
                    AppStartup.Config.DataConn._Server != AppStartup.Config.MngeConn.Server && TextExtensions.isNotNull(AppStartup.Config.MngeConn.Server) ||
                    AppStartup.Config.DataConn._User != AppStartup.Config.MngeConn.User && TextExtensions.isNotNull(AppStartup.Config.MngeConn.User) ||
                    AppStartup.Config.DataConn._Schema != AppStartup.Config.MngeConn.Schema && TextExtensions.isNotNull(AppStartup.Config.MngeConn.Schema))
                {
                    msg = MessageTranslator.TransMsg(29738) + "\r\n"
                        + MessageTranslator.TransMsg(32449) + "\r\n"
                        + MessageTranslator.TransMsg(29740);
                    // The mismatch message is written with the true flag before NG is returned.
                    this.WriteErrMsg(msg, true);
                    return LicenseResult.Result(LResult.NG, msg);
                }
            }
            //
            // 日付の確認
            //
            AppGlobals.RegistryKigen = GetRegistryKigen();
            if (TextExtensions.isNotNull(AppGlobals.RegistryKigen))
            {
                // A missing alert date counts as DateTime.MinValue, so the first pass always
                // alerts. The stored date is then overwritten on every pass that gets here, so the
                // message appears only when 24 hours or more separate two such passes; for
                // example, 09:00 followed by 08:59 the next day stays silent.
                DateTime dtchk3 = GetAlertDateForPcEnvChange() ?? DateTime.MinValue;
                if (dtchk3.AddHours(24) <= dtchk)
                    MsgBoxForLicense(
                                        MessageTranslator.TransMsg(35532) + "\r\n" +
                                        MessageTranslator.TransMsg(33989) + "\r\n" +
                                        MessageTranslator.TransMsg(33990) + "\r\n" +
                                        MessageTranslator.TransMsg(33991) + "\r\n" +
                                        MessageTranslator.TransMsg(33972) + AppGlobals.RegistryKigen.Value.Date.ToString()
                                        );

                SetAlertDateForPcEnvChange(dtchk);
            }

            // The running build's version must equal the stored license version exactly; a
            // mismatch is recorded and gives NG.
            if (AppGlobals.VersionNumber != GetVersion())
            {
                WriteErrMsg(MessageTranslator.TransMsg(39575) + GetVersion(), true);
                return LicenseResult.Result(LResult.NG, MessageTranslator.TransMsg(39576));
            }

            // Counts the client rows recorded for this user; the count decides whether a conflict
            // is handled by a prompt (at sign-in) or refused (on timer ticks).
            int chk = IsMaltiCheckIn();
            if (chk > 0)
            {
                if (checkinmode)
                {
                    bool checkinNow = true;
                    // No conflict is reported when this user has exactly one client row and its
                    // STRVAL is empty, because that is the user's own idle reserved row.
                    if (LicenseDb.GetInt("select count(*) from " + AppStartup.MngeTbl + " where USERID=" + AppStartup.LedgerDb.QuoteValue("ALL") + " and ENTRY=" + AppStartup.LedgerDb.QuoteValue(UserID) + " and SECTION='USERS' and FLOATVAL='1'") >= 0)
                        if (LicenseDb.GetInt("select count(*) from " + AppStartup.MngeTbl + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue(ToEncrypt(cSe_Client.ToUpper())) + " and " + LicenseDb.SQL.IsNull("STRVAL", false) + " and " + LicenseDb.SQL.Cast("TEXTVAL", true) + "=" + LicenseDb.QuoteValue(ToEncrypt(UserID.ToUpper()))) == 1)
                            checkinNow = false;

                    if (checkinNow)
                    {
                        // With NoMsg set, the conflict cannot be asked about, so sign-in is
                        // refused quietly with only a log entry.
                        if (NoMsg)
                        {
                            LogWrite(0, MessageTranslator.TransMsg(29749) + UserID);
                            return LicenseResult.Result(LResult.NG, "");
                        }

                        // When the dialog returns true, sign-in is abandoned with NG; otherwise
                        // the user's existing client rows are cleared so this session can take a
                        // seat.
                        if (Utility.MsgDlgNL(MessageTranslator.TransMsg(29743) + "\r\n"
                            + MessageTranslator.TransMsg(29744) + "\r\n"
                            + MessageTranslator.TransMsg(29745) + UserID + "\r\n" + MessageTranslator.TransMsg(29736) + "\r\n"
                            + MessageTranslator.TransMsg(29746) + "\r\n"
                            + MessageTranslator.TransMsg(29747) + "\r\n"
                            + MessageTranslator.TransMsg(29748), null))
                        {
                            LogWrite(1, MessageTranslator.TransMsg(29749) + UserID);
                            return LicenseResult.Result(LResult.NG, MessageTranslator.TransMsg(29749) + UserID);
                        }

                        // For users with FLOATVAL 1 in USERS, only STRVAL is cleared and TEXTVAL
                        // keeps the row reserved for them; for other users both columns are
                        // cleared and the row returns to the shared pool.
                        if (LicenseDb.GetInt("select count(*) from " + AppStartup.MngeTbl + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION='USERS' and ENTRY=" + LicenseDb.QuoteValue(UserID) + " and FLOATVAL='1'") > 0)
                        {
                            LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set STRVAL=''" + LicenseDb.SetInputDate(false) + Where("ALL", cSe_Client, null, UserID));
                        }
                        else
                        {
                            LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set STRVAL='',TEXTVAL=''" + LicenseDb.SetInputDate(false) + Where("ALL", cSe_Client, null, UserID));
                        }

                        // If this user is recorded with the hardware key, the server side is
                        // reset, run once immediately and restarted.
                        if (hkeyuserid == AppGlobals.MyUserID)
                        {
                            LogWrite(0, MessageTranslator.TransMsg(39644));
                            ServerManager.DeleteAll(false);
                            ServerManager.TimerEventServer(0);
                            ServerManager.StartTimer();
                        }
                    }
                }
                else // チェックイン以外
                {
                    // On timer ticks, more than one client row for this user means a parallel
                    // sign-in, so IsDblLogIn is set and NG is returned.
                    if (chk > 1)
                    {
                        AppGlobals.IsDblLogIn = true;
                        LogWrite(0, MessageTranslator.TransMsg(39181) + "\r\n" +
                                  MessageTranslator.TransMsg(29745) + UserID
                                  );
                        return LicenseResult.Result(LResult.NG, MessageTranslator.TransMsg(39181) + "\r\n" +
                                                               MessageTranslator.TransMsg(29745) + UserID);

                    }
                }
            }

            if (CheckUpdateOptionServer(cSe_Client, dtchk))
            {
                // Option rows held by this session are moved to the same dtchk, keeping every
                // owned row on one stamp to match ClLastCheckDT after this pass.
                if ((NowFMRP ||
                     NowSeiban ) && ClLastCheckDT != null)
                {
                    if (NowFMRP)
                        UpdateOp(OptCd.FMRP.ToString().ToUpper(), ClLastCheckDT.Value, dtchk);
                    if (NowSeiban)
                        UpdateOp(OptCd.Seiban.ToString().ToUpper(), ClLastCheckDT.Value, dtchk);
                }

                if (IsOverUsingExpiry(dtchk)) // 使用期間をチェックしている
                {
                    WriteErrMsg(MessageTranslator.TransMsg(39472));
                    return LicenseResult.Result(LResult.NG, MessageTranslator.TransMsg(39472));
                }

                DateTime baseDT;
                if (IsOverMaintExpiry(out baseDT, dtchk) == true) // 保守期間をチェックしている
                {
                    // The date shown starts six months before today but is never earlier than the
                    // maintenance expiry. If that expiry was two months ago, the expiry itself is
                    // shown; if it was a year ago, the date six months back is shown.
                    DateTime toiawaseDT = System.DateTime.Today;
                    DateTime taikaDT = toiawaseDT.AddMonths(-6);
                    if (taikaDT < baseDT)
                        taikaDT = baseDT;

                    string msg1 = MessageTranslator.TransMsg(39664) + "\r\n"
                                + MessageTranslator.TransMsg(39665)
                                + MessageTranslator.TransMsg(39666) + "\r\n\r\n"
                                + MessageTranslator.TransMsg(39667) + AppGlobals.cReleaseDate + "\r\n"
                                + MessageTranslator.TransMsg(39647) + taikaDT.ToShortDateString() + "\r\n\r\n"
                                + MessageTranslator.TransMsg(39668) + "\r\n"
                                + MessageTranslator.TransMsg(39649) + "\r\n"
                                + MessageTranslator.TransMsg(39650) + "\r\n\r\n"
                                + MessageTranslator.TransMsg(39651) + "\r\n"
                                + MessageTranslator.TransMsg(39652);

                    // With AppGlobals.IamTx the notice is shown in a message box; otherwise it is
                    // written with the true flag. Both paths end with NG.
                    if (AppGlobals.IamTx)
                        MsgBoxForLicense(msg1);
                    else
                        WriteErrMsg(msg1, true);

                    return LicenseResult.Result(LResult.NG, msg1);
                }
            }
            else
            {
                // No previous stamp and no vacant row means every seat is taken, so Full is
                // returned; Free mode adds its own message.
                if (ClLastCheckDT == null)
                {
                    string msg01 = "";
                    if (AppGlobals.SystemMode == TSystemMode.Free)
                    {
                        msg01 = MessageTranslator.TransMsg(32450);
                    }
                    return LicenseResult.Result(LResult.Full, msg01);
                }

                // IsDblLogIn may have been set by CheckUpdateOptionServer during this pass.
                // Outside check-in mode it gives the duplicate sign-in NG; otherwise a general NG
                // is returned.
                if (AppGlobals.IsDblLogIn && !checkinmode)
                {
                    LogWrite(0, MessageTranslator.TransMsg(39181) + "\r\n" +
                                MessageTranslator.TransMsg(29745) + UserID);
                    return LicenseResult.Result(LResult.NG, MessageTranslator.TransMsg(39181) + "\r\n" +
                                                           MessageTranslator.TransMsg(29745) + UserID);

                }
                return LicenseResult.Result(LResult.NG, MessageTranslator.TransMsg(29726) + "\r\n" + MessageTranslator.TransMsg(29727));
            }

            #region lang

            string lagstr = null;
            TLang le;
            // Maps the language names used by callers to TLang; any other value, including an
            // empty string, means Japanese.
            switch (_Lang)
            {
                case "English": le = TLang.English; break;
                case "Chinese": le = TLang.SimpleChinese; break;
                case "Vietnam": le = TLang.Vietnamese; break;
                case "ChiTrad": le = TLang.TradChinese; break;
                default: le = TLang.Japanese; break;
            }
            // Japanese is always accepted; any other language must have licensed text, or the user
            // is warned, ReadLanguage is set to "notread" and the UI falls back to Japanese.
            if (le == TLang.Japanese ||
                this.GetLang(le, out lagstr))
            {
                if (_Lang != MessageTranslator.ReadLanguage)
                    MessageTranslator.SetLang(_Lang);
            }
            else
            {
                Utility.MsgS(MessageTranslator.TransMsg(35092) + "\r\n" + _Lang + "\r\n" + MessageTranslator.TransMsg(39069));
                MessageTranslator.ReadLanguage = "notread";
                MessageTranslator.SetLang("Japanese");
            }

            #endregion

            DateTime? siyoukigen;
            // When the usage expiry falls within the notice window, the expiry date is published
            // for display.
            if (this.IsSiyouKigenTuutiKikan(dtchk, out siyoukigen))
                AppGlobals.HkeySiyouKigen = siyoukigen;

            // The new stamp becomes the session's reference only on success, so the next
            // Update_VacantVal looks for rows carrying dtchk.
            ClLastCheckDT = dtchk;
            return LicenseResult.Result(LResult.OK, "");
        }

        /// <summary>
        /// True when CompareDt lies within the configured number of days before the usage expiry
        /// (default 61; zero or less turns the notice off). With 61 days, an expiry 70 days ahead
        /// gives false; one 61 days ahead or closer gives true and siyoukigen receives the expiry
        /// date.
        /// </summary>
        private bool IsSiyouKigenTuutiKikan(DateTime CompareDt, out DateTime? siyoukigen)
        {
            siyoukigen = null;
            const string cSe_HoshuTuuchi = "HoshuTuuchi"; // 使用期限 61日前からアナウンス

            int ht = LicenseDb.GetInt("HKey", cSe_HoshuTuuchi, 61, AppGlobals.AttribType.sys);

            if (ht <= 0) // 0以下なら検査しない
                return false;

            bool upd = false;
            string val;
            DateTime? dt;
            if (GetTextVal_WithDTCheck(cSe_UsingExpiry,
                EntryLicense,
                out val,
                out dt))
            {
                if (cVal_NoLimitDate == val)
                    return false;

                DateTime d = LicenseManager.StrToDateTime(val);
                upd = (d.AddDays(-ht) <= CompareDt);
                if (upd)
                    siyoukigen = d;
            }

            return upd;
        }

        /// <summary>
        /// Same notice rule as the instance method, for callers that have only a SettingStore. It
        /// reads and decrypts the expiry text directly, without the time check that
        /// GetTextVal_WithDTCheck applies.
        /// </summary>
        public static bool IsSiyouKigenTuutiKikan_Static(SettingStore RL, DateTime CompareDt, out DateTime? siyoukigen)
        {
            siyoukigen = null;
            const string cSe_HoshuTuuchi = "HoshuTuuchi"; // 使用期限 61日前からアナウンス

            int ht = RL.GetInt("HKey", cSe_HoshuTuuchi, 61, AppGlobals.AttribType.sys);

            if (ht <= 0) // 0以下なら検査しない
                return false;

            bool ret = false;
            string val = RL.GetStr("select TEXTVAL from " + AppStartup.MngeTbl +
                                   Where_Static(RL, "ALL", cSe_UsingExpiry, EntryLicense, null));
            if (TextExtensions.isNotNull(val))
            {
                val = LicenseManager.ToDecrypt(val);
                if (cVal_NoLimitDate == val)
                    return false;

                DateTime d = LicenseManager.StrToDateTime(val);
                ret = (d.AddDays(-ht) <= CompareDt);
                if (ret) 
                    siyoukigen = d;
            }

            return ret;
        }

        /// <summary>
        /// 全てのオプションを解放。
        /// </summary>
        public void FreeAllOption()
        {
            // Without a stamp there is nothing to match, so nothing is released.
            if (ClLastCheckDT.HasValue)
            {
                this.FreeOption(OptCd.FMRP, ClLastCheckDT.Value);
                this.FreeOption(OptCd.Seiban, ClLastCheckDT.Value);
            }
        }

        /// <summary>
        /// ユーザーのクライアントライセンスを解放
        /// </summary>
        public void FreeUser()
        {
            // Releases this user's client row only while a stamp exists; CheckOut relies on
            // running this before clearing ClLastCheckDT.
            if (ClLastCheckDT.HasValue)
                FreeUserExceptNow(ClLastCheckDT.Value);
        }

        /// <summary>
        /// 空いているライセンス行をチェックイン
        /// </summary>
        /// <param name="section"></param>
        /// <param name="CheckingDT"></param>
        /// <returns></returns>
        protected bool CheckIn_VacantVal(string section, DateTime? CheckingDT = null)
        {
            // When CheckingDT is null, FillDateTimeVal supplies the value to stamp.
            string v = ToEncrypt(DateTimeToStr(FillDateTimeVal(LicenseDb, CheckingDT)));
            string uid = ToEncrypt(this.UserID);
            int ret = 0;
            if (section == cSe_Client)
            {
                // Users with FLOATVAL 1 in USERS reuse only their own reserved row, the one whose
                // TEXTVAL is their ID and whose STRVAL is empty.
                if (LicenseDb.GetInt("select count(*) from " + AppStartup.MngeTbl
                      + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION='USERS' and ENTRY=" + LicenseDb.QuoteValue(UserID) + " and FLOATVAL='1'") > 0)
                {
                    ret = LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set STRVAL=" + LicenseDb.QuoteValue(v) + LicenseDb.SetInputDate(false)
                                    + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue(ToEncrypt(section.ToUpper()))
                                    + " and " + LicenseDb.SQL.Cast("TEXTVAL", true) + "=" + LicenseDb.QuoteValue(ToEncrypt(UserID.ToUpper()))
                                    + " and " + LicenseDb.SQL.IsNull("STRVAL", false));
                }
                else
                {
                    // Other users take the lowest ENTRY whose STRVAL and TEXTVAL are both empty,
                    // and write their ID into TEXTVAL to own it.
                    ret = LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set STRVAL=" + LicenseDb.QuoteValue(v) + ",TEXTVAL=" + LicenseDb.QuoteValue(uid) + LicenseDb.SetInputDate(false)
                                    + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue(ToEncrypt(section.ToUpper()))
                                    + " and ENTRY=(select min(ENTRY) from " + AppStartup.MngeTbl
                                    + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue(ToEncrypt(section.ToUpper()))
                                    + " and " + LicenseDb.SQL.IsNull("STRVAL", false) + " and " + LicenseDb.IsNull(LicenseDb.SQL.Cast("TEXTVAL", true), false) + ")");
                }
            }
            else
            {
                // Option rows are taken from the lowest ENTRY with an empty STRVAL, with no check
                // of TEXTVAL.
                ret = LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set STRVAL=" + LicenseDb.QuoteValue(v) + ",TEXTVAL=" + LicenseDb.QuoteValue(uid) + LicenseDb.SetInputDate(false)
                                + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue(ToEncrypt(section.ToUpper()))
                                + " and ENTRY=(select min(ENTRY) from " + AppStartup.MngeTbl
                                + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue(ToEncrypt(section.ToUpper()))
                                + " and " + LicenseDb.SQL.IsNull("STRVAL", false) + ")");
            }

            return (ret == 1);
        }

        /// <summary>
        /// 指定した日時のチェックインを開放
        /// </summary>
        /// <param name="section"></param>
        /// <param name="CompareDT"></param>
        protected void Free_VacantVal(string section, DateTime CompareDT)
        {
            String m = section;
            section = ToEncrypt(section.ToUpper());
            string v = ToEncrypt(DateTimeToStr(CompareDT));
            string uid = ToEncrypt(UserID);
            int r = 0;
            String cmpTxt = " and STRVAL=" + LicenseDb.QuoteValue(v);

            // Reserved users keep TEXTVAL on their client row so it stays theirs after release;
            // every other case empties both columns.
            if (m == cSe_Client && LicenseDb.GetInt("select count(*) from " + AppStartup.MngeTbl
                     + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION='USERS' and ENTRY=" + LicenseDb.QuoteValue(UserID) + " and FLOATVAL='1'") > 0)
            {
                r = LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set STRVAL=" + LicenseDb.QuoteValue("") + LicenseDb.SetInputDate(false)
                              + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue(section)
                              + " and " + LicenseDb.SQL.Cast("TEXTVAL", true) + "=" + LicenseDb.QuoteValue(uid) + cmpTxt);
            }
            else
            {                
                r = LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set STRVAL=" + LicenseDb.QuoteValue("") + ",TEXTVAL=" + LicenseDb.QuoteValue("") + LicenseDb.SetInputDate(false)
                              + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue(section)
                              + " and " + LicenseDb.SQL.Cast("TEXTVAL", true) + "=" + LicenseDb.QuoteValue(uid) + cmpTxt);
            }
            // Only a release of exactly one row is logged; zero matches are silent.
            if (r == 1)
                LogWrite(2, "Free_VacantVal " + section + "Record was Free");
        }

        /// <summary>
        /// Number of client rows currently stamped, that is, seats in use across all users.
        /// </summary>
        public int GetUsingClientCount()
        {
            return LicenseDb.GetInt("select count(*) from " + AppStartup.MngeTbl
                                + " where USERID=" + LicenseDb.QuoteValue("ALL")
                                + " and SECTION=" + LicenseDb.QuoteValue(ToEncrypt(cSe_Client))
                                + " and " + LicenseDb.SQL.IsNotNull("STRVAL", false));

        }

        /// <summary>
        /// 前回のチェック時刻を今回の時刻に更新
        /// </summary>
        /// <param name="LastDT"></param>
        /// <param name="section"></param>
        /// <param name="CheckingDT"></param>
        /// <returns></returns>
        protected bool Update_VacantVal(DateTime LastDT, string section,
                                      DateTime? CheckingDT = null)
        {
            DateTime CheckingDT2 = FillDateTimeVal(LicenseDb, CheckingDT);
            
            string v2 = ToEncrypt(DateTimeToStr(CheckingDT2));
            section = ToEncrypt(section);
            string v3 = ToEncrypt(DateTimeToStr(LastDT));
            string uid = ToEncrypt(this.UserID);

            string mywhere = " where USERID=" + LicenseDb.QuoteValue("ALL")
                           + " and SECTION=" + LicenseDb.QuoteValue(section)
                           + " and STRVAL=" + LicenseDb.QuoteValue(v3)
                           + " and " + LicenseDb.SQL.Cast("TEXTVAL", true) + "=" + LicenseDb.QuoteValue(uid); ;
            if (LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set STRVAL=" + LicenseDb.QuoteValue(v2) + LicenseDb.SetInputDate(false)
                          + mywhere) == 1)
            {
                LogWrite(2, "Update_VacantVal " + section + " Record was Updated");
                return true;
            }
            // When the stamp did not match, the stamp actually stored for this user is read back
            // only so the log shows both values.
            mywhere= " where USERID=" + LicenseDb.QuoteValue("ALL")
                   + " and SECTION=" + LicenseDb.QuoteValue(section)
                   + " and " + LicenseDb.SQL.Cast("TEXTVAL", true) + "=" + LicenseDb.QuoteValue(uid);
            string v1 = LicenseDb.GetStr("select STRVAL from " + AppStartup.MngeTbl + mywhere);
            v1 = ToDecrypt(v1);
            if (TextExtensions.isNotNull(v1))
            {
                CheckingDT2 = StrToDateTime(v1);
                v1 = CheckingDT2.ToString();
            }

            LogWrite(0, "Update_VacantVal " + ToDecrypt(section)
                        + " /Written=" + v1
                        + " /Now="  + CheckingDT);
            return false;
        }

        /// <summary>
        /// Counts client rows that FromWhere selects for ALL, the client section and this user. The
        /// result is compared with 0 at sign-in and with 1 on timer ticks.
        /// </summary>
        public int IsMaltiCheckIn()
        {
            return LicenseDb.GetInt("select count(*) " + FromWhere("ALL", cSe_Client, null, UserID));
        }

        /// <summary>
        /// Returns the stored license version as an integer, or -1 when it cannot be read, which
        /// TimerEventClient treats like a missing hardware key.
        /// </summary>
        protected int GetVersion(DateTime? CompareDT = null)
        {
            string val;
            DateTime? dt;
            if (GetTextVal_WithDTCheck(SectionVersion,
                                       EntryLicense,
                                       out val,
                                       out dt, CompareDT))
            {
                return LicenseManager.Utility.ConvI(val);
            }
            return -1;
        }

        /// <summary>
        /// True when non-empty text is stored for the language's entry; lagstr receives that text,
        /// or stays empty when the read finds nothing.
        /// </summary>
        protected bool GetLang(TLang lang, out string lagstr, DateTime? CompareDT = null)
        {
            lagstr = "";
            DateTime? dt;
            GetTextVal_WithDTCheck(cSe_Lang,
                                   lang.ToString(),
                                   out lagstr,
                                   out dt, CompareDT);
            return lagstr != "";
        }
        #endregion


    }
}
