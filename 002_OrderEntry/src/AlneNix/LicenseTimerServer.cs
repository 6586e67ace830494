/*
 * Runs the periodic license check on a System.Timers.Timer. On each tick, under a per-instance
 * lock, CheckServer decides from the stored HKeyExist marker and this process's role whether this
 * process owns the license records, and only then does TimerEventServer run. TimerEventServer
 * connects to the key by mail or Sentinel. Success sets the system mode to Normal; failure drops
 * it to Demo, Terminal or Free, or wipes the license rows when a Normal license is lost. It then
 * rewrites version, expiry, language, option and seat rows stamped with the database time kept in
 * NowTime, which the non-forced deletes also use as their cutoff. The finally block counts ticks
 * for periodic garbage collection and Oracle idle-session cleanup.
 */
using System;
using System.Collections.Generic;

namespace AlneNix {
    /// <summary>
    /// オプションとテーブルの関連に関わる処理を除いた実装(SFWSFmJmu)
    /// </summary>
    public class LicenseTimerServer : LicenseManager {
        /// <summary>
        /// サービスが起動してからのDateTime (サーバー側のみ)
        /// </summary>
        public static string StartTime {
            get { return AppGlobals._StartTime; }
            set {
                // Writes are dropped in any process other than the service, so only the service
                // can set the start time.
                if(AppGlobals.Iam == AppGlobals.cService) { AppGlobals._StartTime = value; }
            }
        }
        /// <summary>
        /// サービスがメールを送信したDateTime
        /// </summary>
        public static string SendTime {
            get { return AppGlobals._SendTime; }
            set {
                AppGlobals._SendTime = value;
                // Every assignment is also sent to the debug log together with the new value.
                DebLog(6131, MessageTranslator.TransMsg(39240) + value);
            }
        }

        #region Members
        /// <summary>
        /// サービスのタイマー
        /// </summary>
        public System.Timers.Timer TimerServer;
        /// <summary>
        /// メールの再試行回数
        /// </summary>
        public int RetryCount = 0;
        /// <summary>
        /// 解放間隔 (コールするとき)
        /// </summary>
        public int ReleaseTime = 0;
        /// <summary>
        /// Ticks since the last forced garbage collection; compared with ReleaseTime * 12 in
        /// TimerEventServer's finally block.
        /// </summary>
        private int cnt1;
        /// <summary>
        /// Ticks since the last Oracle session cleanup; reset only when that cleanup found sessions
        /// to kill.
        /// </summary>
        private int cnt2;
        /// <summary>
        /// Database time taken in TimerEventServer after the key check. It is null until the first
        /// tick reaches that point, and it is the cutoff date passed by every delete called with
        /// force false.
        /// </summary>
        private DateTime? NowTime;
        /// <summary>
        /// Option tokens split out by SortOption and rebuilt by SetOptionByKey. The list order
        /// becomes the order of the rewritten option text.
        /// </summary>
        private List<string> sRoles = new List<string>();
        /// <summary>
        /// Static, so it is shared by every instance. It is true before the first tick that reaches
        /// the end of TimerEventServer, and it is set again when the mode moves into Normal or
        /// falls back from it. It gates the seat rebuild and the mail-specific connect call.
        /// </summary>
        private static bool Find = true;
        /// <summary>
        /// Static count of TimerEventServer calls, incremented at the start of every call.
        /// </summary>
        private static int TimerCnt = 0;
        /// <summary>
        /// M50150 OracleのKillSessionするかどうか 既定true
        /// </summary>
        public bool OraKillSession = true;
        #endregion

        #region 開始・終了
        /// <summary>
        /// タイマーを開始する(初期間隔は ServerManager 参照 コールは無し)
        /// </summary>
        public void StartTimer() {
            // In license test mode, each start asks to attach a debugger before the timer is
            // armed.
            if(TestModeLicense)
                System.Diagnostics.Debugger.Launch();
            // Interval is in milliseconds, so a TimerInterval_sec of 30 gives 30000. TimerServer
            // must already be assigned, or this line throws.
            TimerServer.Interval = ServerManager.TimerInterval_sec * 1000;
            TimerServer.Enabled = true;
        }
        /// <summary>
        /// タイマーを停止する
        /// </summary>
        public void StopTimer() {
            // Disabling comes first so that no further ticks start while the stop is being logged.
            TimerServer.Enabled = false;
            string PM = MessageTranslator.TransMsg(39653) ;
            // Only the log text depends on the role; the timer is stopped either way.
            if(CurrentRole == ApplicationRole.Tx)
                PM = MessageTranslator.TransMsg(38238);
            LogWrite(0, PM);
        }

        //タイマー動作(メール送受信と関連)
        private static LicenseCore Lice = new LicenseCore();
        /// <summary>
        /// System.Timers.Timer can raise Elapsed on a pool thread while the previous tick is still
        /// running, so ticks of this instance are serialized on this object.
        /// </summary>
        private System.Object lockThis = new System.Object();
        /// <summary>
        /// メールチェック間隔イベント処理
        /// </summary>
        public void Elapsed_TimerServer(object sender, System.Timers.ElapsedEventArgs e) {
            lock(lockThis) {
                try {
                    // CheckServer also reloads AppGlobals.SystemMode from the stored record as a
                    // side effect.
                    TServerStatus ServerStat = CheckServer();
                    switch(ServerStat) {
                        case TServerStatus.AnotherServer:
                            // A service that finds another owner keeps its timer running and only
                            // skips the license work on this tick.
                            if(CurrentRole == ApplicationRole.Tx) {
                                //クライアントは停止する
                                StopTimer();
                            }
                            break;
                        case TServerStatus.ThisServer:
                            //問題なし
                            break;
                        // CheckServer as written returns only ThisServer or AnotherServer, so this
                        // branch is reached only for other status values.
                        default:
                            //内部エラーの可能性
                            string ErrMsg = MessageTranslator.TransMsg(39577);
                            MsgBoxForLicense(ErrMsg);
                            WriteErrMsg(ErrMsg, true);
                            break;
                    }
                    // License work runs only when this process owns the records.
                    if(ServerStat == TServerStatus.ThisServer) {
                        //ライセンス処理実施
                        TimerEventServer();
                    }
                } catch(Exception ex) {
                    // The exception is written to the event log and not rethrown, so the timer
                    // keeps firing on later ticks.
                    Utility.WriteEventLog_New(MessageTranslator.TransMsg(39473) + "\r\n" + MessageTranslator.TransMsg(40342) + "\r\n" + ex.Message + "\r\n" + ex.StackTrace, System.Diagnostics.EventLogEntryType.Error, ".", "");
                }
            }
        }
        #endregion

        #region Deleteなど(一貫性の維持)
        /// <summary>
        /// ライセンス関連の項目をすべて削除する
        /// DelHKeyExist=falseのときは TimerEventServer から呼ばれている
        /// </summary>
        public void DeleteAll(bool DelAngouKey, bool DelErrMsg = true, bool DelHKeyExist = true) {
            // Every delete below runs with force true, so the NowTime cutoff is never used here.
            bool Force = true;

            if(CurrentRole == ApplicationRole.Tx) {
                // The read also overwrites AppGlobals.SystemMode with the stored mode.
                GetHKeyExist(out AppGlobals.SystemMode, out _, out string SERVER_YOBI ) ;
                // A client process deletes nothing while the service is recorded as the owner.
                if (SERVER_YOBI==cService ) {
                    //サービスが存在していたら終了
                    return;
                }
            }

            // TimerEventServer passes false here, so on the Normal-to-Demo path the ownership
            // marker and version row are kept while seats, options, expiries and languages are
            // removed.
            if(DelHKeyExist) {
                DeleteHKeyExist(Force);
            }
            DeleteClient(Force);
            DeleteOptionAll(Force);
            if(DelHKeyExist) {
                DeleteVersion(Force);
            }
            DeleteLanguage(Force);
            DeleteUsingExpiry(Force);
            DeleteMainteExpiry(Force);
            if(DelErrMsg) {
                DeleteErrMsg(true);
            }

            // The Demo-overflow path in TimerEventServer passes true and removes the key as well;
            // the Normal-to-Demo path passes false and keeps it.
            if(DelAngouKey) {
                DeleteAngouKey();
                LogWrite(0, MessageTranslator.TransMsg(29759));//M29280
            }
        }
        /// <summary>
        /// Issues one delete per TLang value. Force true passes a null date; force false passes
        /// NowTime as the deletion reference date.
        /// </summary>
        private void DeleteLanguage(bool force = true) {
            foreach (TLang lang in Enum.GetValues(typeof(TLang))) {
                if(force) {
                    Delete(cSe_Lang, lang.ToString(), null, true, true);
                } else {
                    Delete(cSe_Lang, lang.ToString(), NowTime, true, true);
                }
            }
        }
        /// <summary>
        /// Delegates each OptCd value to DeleteOption, so FMRP and Seiban also lose their seat
        /// sections.
        /// </summary>
        private void DeleteOptionAll(bool force = true) {
            foreach (OptCd opt in Enum.GetValues(typeof(OptCd))) {
                DeleteOption(opt, force);
            }
        }
        private int Set_OptionVacantVals(OptCd optname, DateTime? ChkDt) {
            return FreeOldCheckIn_VacantVal(optname.ToString(), ChkDt);
        }
        private void Set_ClientVacantVals(int count) {
            MakeZaseki(count, cSe_Client);
        }
        /// <summary>
        /// With no NowTime yet there is no cutoff, so the delete is forced to remove every client
        /// row. ZeroKikan keeps its default value only on that forced path, where it is not passed.
        /// </summary>
        private void DeleteClient(bool force = true) {
            DateTime ZeroKikan;
            ZeroKikan = new DateTime();
            if (NowTime.HasValue) {
                ZeroKikan = NowTime.Value;
            } else {
                force = true;
            }

            if(force) {
                Delete(cSe_Client, null, null, true, true);
            } else {
                Delete(cSe_Client, EntryLicense, ZeroKikan, true, true);
            }
            // Logged whether or not any rows matched.
            LogWrite(2, "Client Record Delete");
        }
        /// <summary>
        /// Keyを使用している端末がクラッシュした場合に解放するのに使用する
        /// </summary>
        public int FreeOldCheckInUser(DateTime? CompareDT) {
            // Clears the client seats whose stored check-in time is no longer alive compared with
            // CompareDT, and returns how many were cleared. A null CompareDT returns 0 without
            // reading anything.
            return FreeOldCheckIn_VacantVal(cSe_Client, CompareDT);
        }
        /// <summary>
        /// The forced delete targets EntryLicense with no date. The non-forced delete passes a null
        /// entry with NowTime.
        /// </summary>
        private void DeleteHKeyExist(bool force = true) {
            if(force) {
                Delete(cSe_HkyExist, EntryLicense, null, true, true);
            } else {
                Delete(cSe_HkyExist, null, NowTime, true, true);
            }
        }
        /// <summary>
        /// KountenMailで利用可能な限界日
        /// </summary>
        public void SetRegKigen(DateTime? UseRegKigen, DateTime? CheckingDt = null) {
            // A null UseRegKigen is written as Nullable<DateTime>.ToString() of no value, which is
            // an empty string.
            Set_Val(cSe_EnvCheck, cE_RegKigen, UseRegKigen.ToString(), CheckingDt, UseRegKigen.ToString(), true, false);

            // Having no registration limit also removes any stored alert date.
            if (UseRegKigen.isNull()) {
                Delete(cSe_EnvCheck, cE_AlertDate, null, true, false);
            }
        }
        /// <summary>
        /// Single-language form used by Set_LanguageinKey to drop languages the key does not list.
        /// </summary>
        private void DeleteLanguage(TLang lang, bool force = true) {
            if(force) {
                Delete(cSe_Lang, lang.ToString(), null, true, true);
            } else {
                Delete(cSe_Lang, lang.ToString(), NowTime, true, true);
            }
        }
        /// <summary>
        /// 使用期限Keyの設定
        /// </summary>
        private void Set_UsingExpiryVal(DateTime? expiry, DateTime? writendt = null) {
            string val = "";
            // A null expiry is stored as the cVal_NoLimitDate marker rather than a date string.
            if(!expiry.HasValue) {
                val = cVal_NoLimitDate;
            } else {
                val = DateTimeToStr(expiry);
            }
            Set_Val(cSe_UsingExpiry, EntryLicense, null, writendt, val, true, true);
        }
        public void DeleteUsingExpiry(bool force = true) {
            if(force) {
                Delete(cSe_UsingExpiry, EntryLicense, null, true, true);
            } else {
                Delete(cSe_UsingExpiry, null, NowTime, true, true);
            }
        }
        /// <summary>
        /// 保守期限Keyの設定
        /// </summary>
        private void Set_MainteExpiryVal(DateTime? expiry, DateTime? writendt = null) {
            string val = "";
            // Same null-to-no-limit rule as the using expiry, under the maintenance section.
            if(!expiry.HasValue) {
                val = cVal_NoLimitDate;
            } else {
                val = DateTimeToStr(expiry);
            }
            Set_Val(cSe_MainteExpiry, EntryLicense, null, writendt, val, true, true);
        }
        private void DeleteMainteExpiry(bool force = true) {
            if(force) {
                Delete(cSe_MainteExpiry, EntryLicense, null, true, true);
            } else {
                Delete(cSe_MainteExpiry, null, NowTime, true, true);
            }
        }
        /// <summary>
        /// 言語Keyの設定
        /// </summary>
        private void Set_LanguageVal(TLang val, DateTime? writendt = null) {
            // The language name is both the entry and the stored value.
            Set_Val(cSe_Lang, val.ToString(), null, writendt, val.ToString(), true, true);
        }
        /// <summary>
        /// オプションKeyの削除
        /// </summary>
        public void DeleteOption(OptCd opt, bool force = true) {
            if(force) {
                // FMRP and Seiban each own a seat section named by their upper-cased code, so
                // removing the option row also clears those seats; OptCd.Seiban clears section
                // "SEIBAN".
                if(opt.In(OptCd.FMRP, OptCd.Seiban)) {
                    DeleteAllBySection(opt.ToString().ToUpper(), null);
                }
                Delete(cSe_Opt, opt.ToString().ToUpper(), null, true, true);
            } else {
                if(opt.In(OptCd.FMRP, OptCd.Seiban)) {
                    DeleteAllBySection(opt.ToString().ToUpper(), NowTime);
                }
                Delete(cSe_Opt, opt.ToString().ToUpper(), NowTime, true, true);
            }
        }


        private void Set_OptionVal(OptCd opt, Int32 val, DateTime? writendt = null) {
            // Stores the option count from the key as text under the upper-cased option name.
            Set_Val(cSe_Opt, opt.ToString().ToUpper(), null, writendt, val.ToString(), true, true);
        }
        /// <summary>
        /// Setting Versionアプリのバージョン(サーバー側は所定の更新以外行われない)
        /// </summary>
        private void Set_VersioninKey(int val, DateTime? ChkDt = null) {
            DateTime nowdt = FillDateTimeVal(LicenseDb, ChkDt);

            // Inserts when no ALL row exists for the version entry; otherwise the existing row is
            // updated in place.
            if(LicenseDb.GetInt("select count(*)" + FromWhere("ALL", SectionVersion, EntryLicense, null, null)) == 0) {
                DeleteVersion(true);
                Insert(SectionVersion, EntryLicense, DateTimeToStr(nowdt), val.ToString(), true, true);
                LogWrite(2, "Version Record was Inserted");
            } else {
                Update(SectionVersion, EntryLicense, DateTimeToStr(nowdt), val.ToString(), true, true);
                LogWrite(2, "Version Record was Updated");
            }
        }
        /// <summary>
        /// Version項目を削除
        /// </summary>
        public void DeleteVersion(bool force = true) {
            if(force) {
                Delete(SectionVersion, EntryLicense, null, true, true);
            } else {
                Delete(SectionVersion, null, NowTime, true, true);
            }
        }
        /// <summary>
        /// メールによるライセンス確認のポート番号などを読み込む
        /// </summary>
        public void GetMailPortNum() {
            // Reads the single HKey/Mail system record. A non-empty StrVal switches this process
            // to mail licensing, with IntVal as the send port, FloatVal converted to the receive
            // port, StrVal as NKey and TextVal as LID.
            TMngeRc MailRc;
            MailRc = new TMngeRc();
            MailRc.UserID = "ALL";
            MailRc.GroupLevel = cLeavNum;
            MailRc.Section = "HKey";
            MailRc.Entry = "Mail";
            MailRc = LicenseDb.GetRc(MailRc, AppGlobals.AttribType.sys);
            if(MailRc.StrVal.isNotNull()) {
                LicenseCore.MailLicenseMedia.SendPortNum = MailRc.IntVal;
                LicenseCore.MailLicenseMedia.RecePortNum = AppStartup.Ui.ConvI(MailRc.FloatVal);
                LicenseCore.MailLicenseMedia.NKey = MailRc.StrVal;
                LicenseCore.MailLicenseMedia.LID = MailRc.TextVal;
                UseRemoteLK = true;
            } else {
                // With no mail record, the ports become -1 and NKey is emptied, which makes
                // KeyConnect choose Sentinel.
                LicenseCore.MailLicenseMedia.SendPortNum = -1;
                LicenseCore.MailLicenseMedia.RecePortNum = -1;
                LicenseCore.MailLicenseMedia.NKey = "";
                LicenseCore.MailLicenseMedia.LID = "";
                UseRemoteLK = false;
            }
            if(LicenseCore.MailLicenseMedia.NKey.isNotNull()) {
                LogWrite(0, MessageTranslator.TransMsg(39490) + LicenseCore.MailLicenseMedia.LID + MessageTranslator.TransMsg(39578) + LicenseCore.MailLicenseMedia.NKey + " SMTP=" + LicenseCore.MailLicenseMedia.SendPortNum.ToString() + " IMAP=" + LicenseCore.MailLicenseMedia.RecePortNum.ToString());
            }
        }
        /// <summary>
        /// ライセンスKeyに接続する(メールまたはSentinel)
        /// </summary>
        public bool KeyConnect(int line, int RCount) {
            // No attempt is made when RCount is 0. RetryCount defaults to 0, so TimerEventServer
            // never connects until a caller raises it. A Tx process outside develop mode also
            // never connects.
            if(RCount == 0 || (CurrentRole == ApplicationRole.Tx && !AppStartup.Network.DevelopMode)) {
                return false;
            }
            bool Connect = false;
            LicenseCore.TConnectionType ConType;
            if(LicenseCore.MailLicenseMedia.NKey.isNotNull()) {
                ConType = LicenseCore.TConnectionType.Mail;
            } else {
                ConType = LicenseCore.TConnectionType.Sentinel;
            }
            // Tries up to RCount times; with RCount 3, at most three connects separated by 10 ms
            // sleeps.
            for (int i = 0; i < RCount && !Connect; i++) {
                // The mail-specific connect is used only after the first complete tick (Find
                // false); before that, mail keys also go through ConnectKey.
                if(!Find && ConType == LicenseCore.TConnectionType.Mail) {
                    Connect = Lice.ConnectKeyMail(line, ConType);
                } else {
                    Connect = Lice.ConnectKey(line, ConType);
                }
                if(Connect) {
                    break;
                }
                System.Threading.Thread.Sleep(10);
                // Pumps Windows Forms messages between retries so a hosting UI keeps responding.
                System.Windows.Forms.Application.DoEvents();
            }
            if(Connect) {
                if(ConType == LicenseCore.TConnectionType.Mail) {
                    LogWrite(2, MessageTranslator.TransMsg(39468));
                } else {
                    LogWrite(2, MessageTranslator.TransMsg(29760));
                }
            } else if(ConType == LicenseCore.TConnectionType.Mail) {
                LogWrite(0, MessageTranslator.TransMsg(39474));
            } else {
                LogWrite(0, MessageTranslator.TransMsg(32451));
            }
            return Connect;
        }
        public void Close() {
            // Lice is static, so this closes the connection for every instance.
            Lice.Close();
            LicenseDb.OpenConnection(false);
        }
        /// <summary>
        /// HKeyExistを書き込む
        /// </summary>
        private void Set_HKeyExistinKey(DateTime? CheckDT = null) {
            // The stored marker is the mode letter plus the user id: Free gives "F,", Normal gives
            // "N,", and any other mode, including Demo and Terminal, gives "D,". In Normal mode,
            // user id 5 is written as "N,5".
            string HSM = "D,"+ AppGlobals.MyUserID;
            if (AppGlobals.SystemMode == TSystemMode.Free) HSM = "F,"+ AppGlobals.MyUserID;
            if (AppGlobals.SystemMode == TSystemMode.Normal) HSM = "N,"+ AppGlobals.MyUserID;
            Set_Val(cSe_HkyExist, EntryLicense, null, CheckDT, HSM, true, true);
        }
        public OperationOutcome TimerEventServer(int line = 0) {
            try {
                TimerCnt++;
                string m;
                if(LicenseCore.MailLicenseMedia.NKey.isNull()) {
                    m = " RetryCount=" + RetryCount;
                } else {
                    m = " NKey=" + LicenseCore.MailLicenseMedia.NKey;
                }
                LogWrite(0, MessageTranslator.TransMsg(39654) + m);

                // Only a line equal to AppGlobals.MailMarkOfStart is passed to KeyConnect; any
                // other line is replaced by this fixed value.
                int lt = -6781000;
                if(line == AppGlobals.MailMarkOfStart) lt = line;

                bool Connect = KeyConnect(lt, RetryCount);
                if(Connect) {
                    // Only the transition into Normal re-arms Find, clears earlier error messages
                    // and logs the recovery; steady Normal ticks skip this.
                    if(AppGlobals.SystemMode != TSystemMode.Normal) {
                        Find = true;
                        DeleteErrMsg(true);//以前の記録を消す
                        if(!UseRemoteLK) {
                            LogWrite(0, MessageTranslator.TransMsg(38216) + MessageTranslator.TransMsg(39580));
                        } else {
                            LogWrite(0, MessageTranslator.TransMsg(39468) + MessageTranslator.TransMsg(39580));
                        }
                    }
                    AppGlobals.SystemMode = TSystemMode.Normal;
                } else {
                    // On the first tick, or right after a mode change, the fallback mode depends
                    // on the head table row count: 50 or fewer gives Demo, 51 or more gives
                    // Terminal when ActTrml is set, and otherwise Free.
                    if(Find) {
                        // GetHeadTblCount here uses the previous tick's NowTime, which is still
                        // null on the first tick.
                        if(GetHeadTblCount(NowTime) <= 50) {
                            AppGlobals.SystemMode = TSystemMode.Demo;
                        } else if (AppStartup.Network.ActTrml) {
                            AppGlobals.SystemMode = TSystemMode.Terminal;
                        } else {
                            AppGlobals.SystemMode = TSystemMode.Free;
                        }
                    } else {
                        // Losing a Normal license removes the licensed rows but keeps the key, the
                        // error messages, the ownership marker and the version. It rewrites the
                        // marker under Demo and returns NG before the write-back below.
                        if(AppGlobals.SystemMode == TSystemMode.Normal) {
                            //デモに戻す
                            DeleteAll(false, false, false);//M20240
                            string NL;
                            if(!UseRemoteLK) {
                                NL = MessageTranslator.TransMsg(39581) + "\r\n" + MessageTranslator.TransMsg(38219);
                            } else {
                                NL = MessageTranslator.TransMsg(39582) + "\r\n" + MessageTranslator.TransMsg(38219);
                            }
                            WriteErrMsg( NL , true);
                            AppGlobals.SystemMode = TSystemMode.Demo;
                            Set_HKeyExistinKey(NowTime);//ライセンスが切れた時、DKeyが確実に存在する様に M26890
                            Find = true;
                            return LicenseResult.Result(LResult.NG, NL);
                        } else if(AppGlobals.SystemMode == TSystemMode.Demo) {
                            // A Demo install that grows past 50 head rows becomes Terminal on an
                            // ActTrml client. Anywhere else it is wiped, including the key and the
                            // ownership marker, and its timer is stopped.
                            if(GetHeadTblCount(NowTime) > 50) {
                                if(CurrentRole == ApplicationRole.Tx && AppStartup.Network.ActTrml) {
                                    AppGlobals.SystemMode = TSystemMode.Terminal;
                                } else {
                                    DeleteAll(true, false, true);
                                    string NL;
                                    NL = MessageTranslator.TransMsg(39583) ;
                                    WriteErrMsg(NL , true);
                                    StopTimer();
                                    return LicenseResult.Result(LResult.NG, NL);
                                }
                            }
                        }
                    }
                }
                DebLog(7016, MessageTranslator.TransMsg(39531) + LicenseCore.MailLicenseMedia.NKey);//1:M32630
                // NowTime is refreshed only on paths that reach this point; the early NG returns
                // keep the previous value.
                NowTime = LicenseDb.GetDBNow();

                //固有情報を書き込みます。
                Set_HKeyExistinKey(NowTime);
                Set_KeyInfo(NowTime.Value);
                SetRegKigen(LicenseCore.RegistryKigen, null);

                // Every tick rewrites key info and options through Set_KeyInfo, but seats are
                // rebuilt only when Find is set.
                if(Find) {
                    SetClientByKey();
                    Set_SeisanShijiOption();
                }

                LogWrite(2, MessageTranslator.TransMsg(39476));

                // Stale check-ins are freed in the client section and in both production-order
                // seat sections; each log line is written only when something was freed.
                int Cnt1 = FreeOldCheckInUser(NowTime);
                if(0 < Cnt1) LogWrite(0, MessageTranslator.TransMsg(29767));//1:M32630
                int Cnt2 = FreeOldCheckInAllOption(NowTime);
                if(0 < Cnt2) LogWrite(0, MessageTranslator.TransMsg(29768));//1:M32630

                LogWrite(2, "Service Timer End");
                // Early returns skip this line, so they leave Find as they set it and the next
                // tick rebuilds.
                Find = false;
                return LicenseResult.Result(LResult.OK, "");
            } catch(Exception ex) {
                // The failure is recorded in both the event log and the application log with the
                // line value, and NG is returned; the finally block still runs.
                Utility.WriteEventLog_New(line.ToString() + MessageTranslator.TransMsg(39074) + "\r\n" + ex.Message + "\r\n" + ex.StackTrace, System.Diagnostics.EventLogEntryType.Error, ".", "");
                LogWrite(0, line.ToString() + MessageTranslator.TransMsg(37993) + "\r\n" + ex.Message + "\r\n" + ex.StackTrace);
                return LicenseResult.Result(LResult.NG, "");
            } finally {
                // The finally block runs on every return path, including the early NG returns and
                // the catch. With ReleaseTime 5, a collection runs every 60th tick, and the freed
                // amount is logged in units of 1000 bytes.
                if(ReleaseTime > 0) {
                    cnt1++;
                    if(cnt1 >= ReleaseTime * 12) {
                        long OldM = GC.GetTotalMemory(false);
                        GC.Collect();
                        long NowM = GC.GetTotalMemory(false);
                        LogWrite(0, MessageTranslator.TransMsg(39835) + ((OldM - NowM) / 1000).ToString() + "KByte");
                        cnt1 = 0;
                    }
                }
                // The static ServerManager.OraKillSession setting decides this, not the instance
                // field OraKillSession. The cleanup query runs on every 12th tick.
                if(ServerManager.OraKillSession && LicenseDb.DBType == TDBType.OracleType) {
                    cnt2++;
                    if(cnt2 >= 12) {
                        if(LicenseDb.Info.Schema.isNull()) {
                            OraUserName = AppGlobals.SQLUserName.ToUpper();
                        } else {
                            OraUserName = LicenseDb.Info.Schema.ToUpper();
                            // The schema name is upper-cased and passed through Utility.Strip with
                            // "." before the session query uses it.
                            OraUserName = Utility.Strip(".", OraUserName);
                        }
                        //Killするセッションをリストアップする
                        if(OraKillSessionData.GetSQL("SELECT SID || ',' || SERIAL# AS KCODE FROM V$SESSION WHERE USERNAME = " + LicenseDb.QuoteValue(OraUserName) + " AND STATUS ='INACTIVE'" + " AND LAST_CALL_ET>900 AND PROGRAM ='TxService41.exe'")) {
                            // Each row gives "SID,SERIAL#", the form ALTER SYSTEM KILL SESSION
                            // expects. The rows are inactive sessions of this user from
                            // TxService41.exe whose last call was over 900 seconds ago.
                            do {
                                LicenseDb.ExeSQL("ALTER SYSTEM KILL SESSION " + LicenseDb.QuoteValue(OraKillSessionData.KCode) + " IMMEDIATE ");
                            } while(OraKillSessionData.Next());
                            // The counter resets only when sessions were found, so after 12 ticks
                            // with nothing to kill the query runs on every tick.
                            cnt2 = 0;
                        }
                    }
                }
            }
        }

        public TServerStatus CheckServer() {
            if(CurrentRole == ApplicationRole.Tx)//ここは毎回
            {
                // A client regenerates its key on every call, before reading the marker.
                MakeAngouKey(out AngouKey, false);
            }
            GetHKeyExist(out AppGlobals.SystemMode, out _ , out string FA, NowTime) ;
            // Ownership is split by role: the service owns the records when the stored marker
            // equals cService, and a client owns them when it does not. A process with any other
            // role always gets AnotherServer.
            if((CurrentRole == ApplicationRole.Service && FA== cService )
                || (CurrentRole == ApplicationRole.Tx && FA!= cService ))
               {
                return TServerStatus.ThisServer;
            }
            return TServerStatus.AnotherServer;
        }

        /// <summary>
        /// ライセンスサーバーの存在を確認する
        /// </summary>
        public TServerStatus ExistServer() {
            // Reports NotTableExist before any read when the management table has not been
            // created.
            if(!LicenseDb.teigi.Mnge.IsCreated) {
                return TServerStatus.NotTableExist;
            }
            DateTime? DefDT = NowTime;

            // No stored check date means no other server has written one, so this process is
            // treated as the owner.
            DateTime? LicKia = GetActiveCheckDT();
            if(!LicKia.HasValue) {   //存在しなければOK
                return TServerStatus.ThisServer;
            }

            // A stored date equal to this instance's NowTime also counts as ownership.
            if(LicKia == DefDT) {
                return TServerStatus.ThisServer;
            }

            string s;
            DateTime? CheckDT = LicenseDb.GetDBNow();
            bool IsOK = GetTextVal_WithDTCheck(cSe_HkyExist, EntryLicense, out s, out CheckDT, CheckDT);
            Utility.CutStr(ref s);
            // When the dated read succeeds, only a service whose stored text is not cService gets
            // ThisServer. When it fails, a client that sees cService defers; otherwise the failure
            // is logged and ownership falls through to ThisServer.
            if(IsOK) {
                if(CurrentRole == ApplicationRole.Service && s != cService)
                    return TServerStatus.ThisServer;
                return TServerStatus.AnotherServer;
            } else {
                if(CurrentRole == ApplicationRole.Tx && s == cService) {
                    return TServerStatus.AnotherServer;
                } else {
                    LogWrite(0, MessageTranslator.TransMsg(39579));
                }
            }
            return TServerStatus.ThisServer;
        }
        /// <summary>
        /// Keyからバージョン・期限・言語・オプションを書き込む
        /// </summary>
        private void Set_KeyInfo(DateTime CheckDT) {
            // A version row is kept only when the key reports a positive version; otherwise it is
            // removed. All rows written here are stamped with CheckDT.
            int Ver = Lice.TxVersion;
            if(0 < Ver) {
                Set_VersioninKey(Ver, CheckDT);
            } else {
                DeleteVersion(true);
            }
            DateTime? Kigen = Lice.GetKigen();
            Set_UsingExpiryVal(Kigen, CheckDT);
            DateTime? Hosyu = Lice.GetHosyu();
            Set_MainteExpiryVal(Hosyu, CheckDT);
            Set_LanguageinKey(CheckDT);
            SetOptionByKey(CheckDT);
        }
        /// <summary>
        /// Keyのクライアント数に合わせて座席を生成する
        /// </summary>
        public void SetClientByKey() {
            // The forced delete empties the section so that MakeZaseki, which builds only into an
            // empty section, regenerates every seat.
            DeleteClient(true);
            if(AppGlobals.SystemMode != TSystemMode.Free) {
                int count;
                if(AppGlobals.SystemMode == TSystemMode.Normal) {
                    // A Normal license takes its seat count from the key; Demo and Terminal use
                    // the number of USERS rows for ALL.
                    count = Lice.ClientNum;
                    // A second forced delete runs if any rows GetAkisekiCount counts remain after
                    // the first one.
                    if(GetAkisekiCount() > 0) {
                        DeleteClient(true);
                    }
                } else {
                    count = LicenseDb.GetInt("select count(*) from " + AppStartup.MngeTbl + " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue("USERS"));
                }
                Set_ClientVacantVals(count);
                return;
            }
            // Free mode always gets exactly one seat.
            Set_ClientVacantVals(1);
        }
        /// <summary>
        /// 言語Keyを設定し、持っていない言語は削除する
        /// </summary>
        private void Set_LanguageinKey(DateTime ChkDt) {
            // Every language the key lists is written, and every other TLang value is removed. If
            // the key lists one language, all remaining language rows are deleted.
            List<TLang> Have = Lice.GetHasLangList();
            foreach (TLang lang in Have) {
                Set_LanguageVal(lang, ChkDt);
            }
            foreach (TLang lang in Enum.GetValues(typeof(TLang))) {
                if(!Have.Contains(lang))
                    DeleteLanguage(lang);//M26830
            }
        }
        /// <summary>
        /// オプション文字列を括弧ごとに区切って sRoles に追加する
        /// </summary>
        private void SortOption(ref string OptionStr) {
            if(OptionStr.isNull()) {
                return;
            }
            // Missing marks are moved to this large position so they never win the comparisons
            // below.
            const int NotFound = 999999999;
            int PosRound = OptionStr.Pos(")", false);
            int PosAngle = OptionStr.Pos(">", false);
            int PosSquare = OptionStr.Pos("]", false);
            if(PosRound < 0) PosRound = NotFound;
            if(PosAngle < 0) PosAngle = NotFound;
            if(PosSquare < 0) PosSquare = NotFound;
            string Item;
            // The strict comparisons let at most one branch run per call: the closing mark found
            // first ends the token. The recursive call handles the rest of the string, and
            // duplicate tokens are not added twice.
            if(PosRound < NotFound && PosRound < PosAngle && PosRound < PosSquare) {
                Item = Utility.CutStr(")", ref OptionStr, false);
                Item += ")";
                if(!sRoles.Contains(Item)) {
                    sRoles.Add(Item);
                }
                SortOption(ref OptionStr);
            }
            if(PosAngle < NotFound && PosAngle < PosRound && PosAngle < PosSquare) {
                Item = Utility.CutStr(">", ref OptionStr, false);
                Item += ">";
                if(!sRoles.Contains(Item)) {
                    sRoles.Add(Item);
                }
                SortOption(ref OptionStr);
            }
            if(PosSquare < NotFound && PosSquare < PosAngle && PosSquare < PosRound) {
                Item = Utility.CutStr("]", ref OptionStr, false);
                Item += "]";
                if(!sRoles.Contains(Item)) {
                    sRoles.Add(Item);
                }
                SortOption(ref OptionStr);
            }
        }

        /// <summary>
        /// オプションメニューは表記の順序にしています。
        /// </summary>
        public void SetOptionByKey(DateTime CheckingDT) {
            string stmp;
            // Selects the ROLES row whose STRVAL is KounyuuOpt. Its TEXTVAL holds the encrypted
            // option text.
            string sFindTable = " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue("ROLES") + " and STRVAL=" + LicenseDb.QuoteValue("KounyuuOpt");

            string OptionStr = "";
            TMngeRc StrTmpRc;
            StrTmpRc = new TMngeRc();

            bool Svr = false;
            bool NeedUpg = false;
            if(MngeData.GetSQL("Select * from " + AppStartup.MngeTbl + sFindTable)) {
                OptionStr = MngeData.TextVal;
                // ENTRY "9999" marks text already rewritten by this method; any other ENTRY forces
                // a rewrite.
                NeedUpg = MngeData.Entry != "9999";
                string sFindTable2 = " where USERID=" + LicenseDb.QuoteValue("ALL") + " and SECTION=" + LicenseDb.QuoteValue("ROLES") + " and STRVAL=" + LicenseDb.QuoteValue("SiyouOpt");
                // When the row has text, still needs the rewrite and no SiyouOpt row exists, a
                // copy of the row relabelled SiyouOpt is prepared and inserted after the update.
                Svr = OptionStr.isNotNull() && NeedUpg && !LicenseDb.ExistsSQL("Select * from " + AppStartup.MngeTbl + sFindTable2);
                if(Svr) {
                    StrTmpRc = MngeData.All;
                    StrTmpRc.StrVal = "SiyouOpt";
                }
            }
            OptionStr = Role.ToDecrypt(OptionStr);

            bool IsNoSeigen = false;
            // The list is cleared first so tokens from an earlier call do not leak into this
            // rewrite.
            sRoles.Clear();
            SortOption(ref OptionStr);

            string Nm;
            foreach (OptCd code in System.Enum.GetValues(typeof(OptCd))) {
                FuncItem fd = OptToFunc(code);
                if(fd != null) {
                    Nm = fd.Name.ToUpper();
                } else {
                    Nm = "";
                }
                int RC = Lice.GetOption(code);
                // A bought option whose name is missing in all three bracket forms is appended as
                // "(NAME)". Its option row is written with the key's count either way.
                if(RC > 0) {
                    if(Nm.isNotNull()) {
                        stmp = "[" + Nm + "]";
                        if(!sRoles.Contains(stmp)) {
                            stmp = "<" + Nm + ">";
                            if(!sRoles.Contains(stmp)) {
                                stmp = "(" + Nm + ")";
                                if(!sRoles.Contains(stmp)) {
                                    sRoles.Add(stmp);
                                    IsNoSeigen = true;
                                }
                            }
                        }
                    }
                    Set_OptionVal(code, RC, CheckingDT);
                } else {
                    if(Nm.isNotNull()) {
                        stmp = "(" + Nm + ")";
                        // An unbought option stored as "(NAME)" is moved to the end of the list as
                        // "[NAME]", and its option row is deleted. Stored "(A)" with a count of 0
                        // becomes "[A]".
                        if(sRoles.Contains(stmp)) {
                            sRoles.Remove(stmp);
                            stmp = "[" + Nm + "]";   //使用していないオプションは、鍵罫線記号にします。
                            sRoles.Add(stmp);
                            IsNoSeigen = true;
                        }
                    }
                    DeleteOption(code, true);
                }
            }
            // Rewrites only when a token changed or the upgrade is pending. New and demoted tokens
            // follow the stored order, and ENTRY 9999 keeps NeedUpg false on later ticks.
            if(IsNoSeigen | NeedUpg) {
                OptionStr = "";
                foreach (string ws in sRoles) {
                    OptionStr += ws;
                }
                OptionStr = Role.ToEncrypt(OptionStr);

                LicenseDb.ExeSQL("update " + AppStartup.MngeTbl + " set TEXTVAL=" + LicenseDb.QuoteValue(OptionStr) + ",ENTRY=" + LicenseDb.QuoteValue("9999") + LicenseDb.SetInputDate(false) + " " + sFindTable);
                if(Svr) {
                    MngeData.Insert(StrTmpRc);
                }
            }
        }
        /// <summary>
        /// 生産指示オプションの座席を生成する
        /// </summary>
        private void Set_SeisanShijiOption() {
            List<OptCd> opts = new List<OptCd>();
            opts.Add(OptCd.FMRP);
            opts.Add(OptCd.Seiban);
            // Seats are built only for production-order options with a positive count, in sections
            // named by the upper-cased code.
            foreach (OptCd opt in opts) {
                int RC = Lice.GetOption(opt);
                if(0 < RC) {
                    MakeZaseki(RC, opt.ToString().ToUpper());
                }
            }
        }
        public int FreeOldCheckInAllOption(DateTime? CompareDT) {
            // Total of stale check-ins freed across the FMRP and Seiban seat sections.
            return Set_OptionVacantVals(OptCd.FMRP, CompareDT) + Set_OptionVacantVals(OptCd.Seiban, CompareDT);
        }
        /// <summary>
        /// 座席を生成する
        /// </summary>
        protected void MakeZaseki(int count, string section) {
            // Builds only when the section has no ALL rows; existing seats are left alone, so a
            // change in count needs a prior delete.
            if(LicenseDb.GetInt("select count(*) " + FromWhere("ALL", section)) == 0) {
                DeleteAllBySection(section);

                // A count of 0 still creates one seat.
                if(count == 0) count = 1;
                // For the client section, USERS rows with FLOATVAL '1' take the first seats in
                // query order. With count 5 and two such users, seats 0 and 1 carry their ENTRY
                // values and seats 2 to 4 are empty.
                if(section == cSe_Client && MngeData.GetSQL("select ENTRY from " + AppStartup.MngeTbl + " where USERID=" + AppStartup.LedgerDb.QuoteValue("ALL") + " and SECTION='USERS' and FLOATVAL='1'")) {
                    bool Firstis = true;
                    for (int i = 0; i < count; i++) {
                        if(Firstis) {
                            do {
                                Insert(section, i.ToString(), "", MngeData.Entry);
                                i++;
                            } while(i < count && MngeData.Next());
                            // When there are at least as many such users as seats, the inner loop
                            // fills every seat. Without this break the outer Insert would add one
                            // seat past count.
                            if(i >= count)
                                break;//ここに来ることがあるため必要。
                            Firstis = false;
                        }
                        Insert(section, i.ToString(), "", "");
                    }
                } else {
                    for (int i = 0; i < count; i++) {
                        Insert(section, i.ToString(), "", "");
                    }
                }
                LogWrite(2, "Set_VacantVals " + section + " Record was Inserted");
            } else {
                LogWrite(2, "Set_VacantVals " + section + " Record was Updated");
            }
        }
        /// <summary>
        /// 指定した名前の項目をすべて削除する。
        /// </summary>
        /// <param name="section">
        /// 対象項目名
        /// </param>
        /// <param name="LastDT">
        /// 削除基準日時
        /// </param>
        protected void DeleteAllBySection(string section, DateTime? LastDT = null) {
            // A null LastDT is passed through unchanged to Delete as the reference date.
            Delete(section, null, LastDT, true, true);
            LogWrite(2, "DeleteAll_Val All " + section + " Record was Deleted");
        }
        /// <summary>
        /// 無記名の端末数を調べる
        /// </summary>
        protected int GetAkisekiCount() {
            // Counts the ALL client rows whose STRVAL meets the condition built by
            // LicenseDb.IsNull.
            return LicenseDb.GetInt("select count(*) " + FromWhere("ALL", cSe_Client) + " and " + LicenseDb.IsNull("STRVAL", false));
        }
        /// <summary>
        /// ライセンスサーバーの有効確認日時をチェック
        /// </summary>
        protected DateTime? GetActiveCheckDT() {
            string StrRet = LicenseDb.GetStr("select STRVAL " + FromWhere("ALL", cSe_HkyExist, EntryLicense));
            if(StrRet.isNotNull()) {
                // The HKeyExist STRVAL is stored encrypted and is decrypted before being parsed as
                // a date. An empty value returns null.
                StrRet = ToDecrypt(StrRet, true, true);
                return StrToDateTime(StrRet);
            }
            return null;
        }
        /// <summary>
        /// 古いクライアントの項目を削除
        /// </summary>
        /// <param name="section">
        /// 対象項目名
        /// </param>
        /// <param name="CompareDT">
        /// 比較日時
        /// </param>
        /// <returns>
        /// 影響のあったレコード数
        /// </returns>
        protected int FreeOldCheckIn_VacantVal(string section, DateTime? CompareDT) {
            // A null compare date frees nothing and skips the query.
            if(!CompareDT.HasValue) {
                return 0;
            }
            int RC = 0;
            // Walks every ALL row of the section; rows whose decrypted STRVAL is blank are free
            // seats and are skipped.
            if(MngeData.GetPubSQL("select USERID,SECTION,ENTRY,CKEY,STRVAL,TEXTVAL " + FromWhere("ALL", section))) {
                do {
                    string sval = ToDecrypt(MngeData.StrVal, true, true);
                    if(sval.Trim() != "") {
                        DateTime CDT = StrToDateTime(sval);
                        // A seat whose check-in time is not alive against CompareDT has its STRVAL
                        // and TEXTVAL blanked and posted, and it is counted in the result.
                        if(!IsAliveDate(CDT, CompareDT)) {
                            LogWrite(0, "FreeOldCheckIn_VacantVal section=" + ToDecrypt(MngeData.Section, true, true) + " Entry=" + ToDecrypt(MngeData.Entry, true, true) + " WritenDt=" + CDT.ToString() + " CDT=" + CompareDT.ToString());
                            MngeData.StrVal = "";
                            MngeData.TextVal = "";
                            MngeData.Post(true, false, true);
                            RC++;
                        }
                    }
                } while(MngeData.Next());
            }
            return RC;
        }
        #endregion
    }
}
