/*
 * Starts the client and runs it until its main window closes. The build stamp is checked first,
 * then a splash is shown and the command-line switches are parsed into local flags and AppGlobals.
 * AppStartup and Bootstrapper are then constructed, and the user logs in, either through a retry
 * loop around LogInForm.Current or through an automatic ADMIN login when no check-in form is
 * needed. Language, timeouts, permissions, one-time database migrations, the float or dock window
 * layout and the purge of old log tables follow in that order. Every failure calls ExitApplication
 * and returns, and bStart decides whether Application.Run is reached on MainForm6.Instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    static class Launcher
    {
        /// <summary>
        /// Level passed as the first argument to every Log.Write call in this class.
        /// </summary>
        private const int LogLevelNormal = 1;

        /// <summary>
        /// Build stamp compared with AppGlobals.cReleaseDate at the very start of Main; the value
        /// "$$$" turns that comparison off.
        /// </summary>
        public static string BuildDate = "2024/04/15";

        [STAThread]
        static void Main(string[] args)
        {
            bool bStart = true;
            try
            {
                // A mismatch between BuildDate and the release stamp shows both values and returns
                // before any form, database or license object exists, which is why ExitApplication
                // is not called on this path.
                if (((BuildDate != "$$$") && (BuildDate != AppGlobals.cReleaseDate)))
                {
                    AppStartup.Ui.MsgBox(MessageTranslator.TransMsg(43995) + "\r\n"
                        + MessageTranslator.TransMsg(43996) + " = " + BuildDate + "\r\n"
                        + MessageTranslator.TransMsg(39672) + " = " + AppGlobals.cReleaseDate);
                    return;
                }

                //フォームを作成する前に、ビジュアルスタイルを有効にする
                Application.EnableVisualStyles();
                //フォームの作成された最初のコントロールに合わせてデフォルトのテキストの描画を行うかどうかを示す。
                Application.SetCompatibleTextRenderingDefault(false);
                // The property is read only for what its getter does and the value is discarded;
                // it runs before Iam is set and before the startup messages are assembled.
                _ = MessageTranslator.ReadLanguage;//他言語対応


                AppGlobals.Iam = "Tx";
                // Built once here because both login branches show it, or log it under /NOMSG,
                // when LogIn returns LResult.Full.
                string Str0 = MessageTranslator.TransMsg(39589) + "\r\n"
                        + MessageTranslator.TransMsg(39590) + "\r\n"
                        + MessageTranslator.TransMsg(14364);


                ////////////////////////////////////////////////////////////////////////
                // 起動スプラッシュ表示
                ////////////////////////////////////////////////////////////////////////
                SplashForm splash = new SplashForm();
                // No message loop runs until Application.Run at the very end, so the splash must
                // be shown explicitly here.
                splash.Show();
                // Update paints the splash immediately; without it the window could stay blank
                // through the long, blocking startup that follows.
                splash.Update();


                ////////////////////////////////////////////////////////////////////////
                // 起動時引数関係
                ////////////////////////////////////////////////////////////////////////

                for (int i = 0; i < args.Length; i++)
                {
                    // params付けるとき、prefix抜けがあるので補充
                    if (!args[i].StartsWith("/"))
                    {
                        // Arguments that do not start with a slash are rewritten in place, so
                        // everything parsed below sees the rewritten text.
                        string str = args[i];
                        // The part before the first "=" comes back as the prefix and str keeps the
                        // rest, the same split used for /SCRIPT= and /CTRLALTR= below.
                        string prefix = StringUtility.CutStr_static("=", ref str, false);
                        // Lower-casing the key means a bare argument written in any case reaches
                        // the exact, case-sensitive match on "database" that decides whether to
                        // exit after AppStartup is built.
                        prefix = prefix.ToLower();
                        // The "=" is put back only when a value followed it, so a bare key stays
                        // bare and can still match that exact comparison.
                        if (TextExtensions.isNotNull(str)) prefix += "=";

                        args[i] = prefix + str;
                    }
                }

                // Switch results kept as locals; the user ID and password feed the login loop, and
                // FlagNomsg is copied to the client manager after licensing starts.
                bool FlagNomsg = false;
                string ArgRegularUserID = "";
                string ArgRegularPasswd = "";
                string str2 = "";
                int ix;

                ix = 0;
                // Every argument is tested against every switch with a case-insensitive Contains,
                // so a later argument overwrites values set by an earlier one; "/IDPW=" does not
                // contain "/ID=", so the two switches never both match the same argument.
                while (ix < args.Length)
                {
                    if (args[ix].ToUpper().Contains("/IDPW="))
                    {
                        str2 = args[ix];
                        // The piece before the comma is upper-cased and stripped of the switch, so
                        // "/idpw=user1,Pw" gives the ID "USER1"; the piece after the comma becomes
                        // the password, with its case kept.
                        ArgRegularUserID = StringUtility.CutStr_static(",", ref str2, false).ToUpper().Replace("/IDPW=", "");
                        ArgRegularPasswd = StringUtility.CutStr_static(",", ref str2, false);
                    }
                    if (args[ix].ToUpper().Contains("/ID="))
                    {
                        str2 = args[ix];
                        // Sets only the upper-cased user ID, leaving any password already taken
                        // from an /IDPW= argument in place.
                        ArgRegularUserID = StringUtility.CutStr_static(",", ref str2, false).ToUpper().Replace("/ID=", "");
                    }

                    if (args[ix].ToUpper().Contains("/NOMSG")) // NomsgModeチェック
                    {
                        // Later copied to LicenseManager.ClientManager.NoMsg, and makes a Full
                        // login result go to the log instead of a message box.
                        FlagNomsg = true;
                    }

                    if (args[ix].ToUpper().Contains("/SCRIPT=")) //  自動化スクリプト=系 
                    {
                        str2 = args[ix];
                        // Everything after the first "=" is kept with its original case.
                        StringUtility.CutStr_static("=", ref str2, false);  // [=]の前の[/SCRIPT]をカット
                        AppGlobals.script = str2;
                    }

                    if (args[ix].ToUpper().Contains("/CTRLALTR="))
                    {
                        str2 = args[ix];
                        StringUtility.CutStr_static("=", ref str2, false);  // [=]の前の[/CTRLALTR]をカット
                        AppGlobals.InitReadFolder = str2;
                    }
                    ix++;
                }

                // ix is left pointing at the last argument; the restart and shutdown branch of the
                // login loop reads args[ix] again to take the user and password that follow the
                // switch.
                ix = args.Length - 1;
                // Only the last argument is checked for /SHUTDOWN and /SAIKIDOU, so these switches
                // take effect only in that position.
                bool FlagShutdown = (args.Length != 0 && (args[ix].ToUpper().Contains("/SHUTDOWN")));
                bool FlagSaikidou = (args.Length != 0 && (args[ix].ToUpper().Contains("/SAIKIDOU")));
                if (FlagSaikidou || FlagShutdown)
                {
                    // Clearing the command-line credentials sends the login loop into the branch
                    // that reads the user from the /SHUTDOWN or /SAIKIDOU argument itself.
                    ArgRegularUserID = "";
                    ArgRegularPasswd = "";
                }

                // The licensing layer receives the arguments after the slash-less ones have been
                // rewritten above.
                LicenseManager.SetArgs(args);

                // The instance is discarded; only what its construction leaves in AppStartup's
                // static members, read just below, is used afterwards.
                new AppStartup(0, "");

                // Also constructed only for its side effects; the reference is never kept.
                new Bootstrapper();

                // Startup stops when the client database is not open, when the Cont table exists
                // without its UserID column, when a bare "database" argument was given, or when
                // AppStartup did not finish loading.
                if ((!AppStartup.ClientDb.IsOpened) || (AppStartup.Teigi.Cont.IsCreated && !AppStartup.Teigi.Cont.UserID.IsCreated) || ((args).Contains("database")) || (!AppStartup.IsLoaded))
                {
                    ExitApplication();
                    return;
                }
                AppStartup.Ui.SetIsolationLvl();
                // Records this start as the last client ID in the Cont data, using the journal
                // table.
                AppStartup.ClientDb.SetLastID_ToCont(AppStartup.JrnlTbl, true); // Tx最終起動ID
                // The version label used in both the start log and the login log depends on
                // whether NotNandokukaStr is set.
                string sVersionInfo = MessageTranslator.TransMsg(42216);
                if (TextExtensions.isNotNull(AppGlobals.NotNandokukaStr))
                {
                    sVersionInfo = MessageTranslator.TransMsg(42217);
                }

                AppStartup.Log.Write(LogLevelNormal, MessageTranslator.TransMsg(28925), Application.StartupPath + "\\" + AppGlobals.TxExeName +
                    "\r\n" + sVersionInfo + ":" + AppGlobals.cReleaseDate +
                    "  " + MessageTranslator.TransMsg(36281) + "2024/03/11", true);    // Tx起動


                // 「ユーザーの領域」「ユーザーの設定」作成確認
                if (!AppStartup.Network.IsReady)
                {
                    ExitApplication();
                    return;
                }

                // When the license manager reports that this machine is the server, the main
                // dashboard gets a server label through MainForm6.ServerStr.
                if (LicenseManager.MakeInstance(ApplicationRole.Tx, "") == TServerStatus.ThisServer)
                {
                    MainForm6.ServerStr = MessageTranslator.TransMsg(28926);
                }

                // Must follow MakeInstance, because ClientManager is read here and by the LogIn
                // calls below.
                LicenseManager.ClientManager.NoMsg = FlagNomsg;

                // First pass with OKFlg false builds the function list and the permission manager
                // without group settings, so they exist during login; JiDou(true) rebuilds them
                // once the user is known.
                JiDou(false);

                // The Windows account name is tried only when the network settings allow it and
                // the start is not a restart or shutdown.
                bool bWinUserID = (AppStartup.Network.UseWinUserID && (!FlagShutdown) && (!FlagSaikidou));

                // A login dialog is needed when the client manager asks for one or when a restart
                // or shutdown switch is present; otherwise the else branch logs in as ADMIN
                // without any dialog.
                if (LicenseManager.ClientManager.NeedCheckInForm() || (FlagShutdown || FlagSaikidou))
                {
                    // Creates the login form; every later use goes through LogInForm.Current, so
                    // this must come before the language list and the loop.
                    SharedState.Vocabulary.FormCreate(LogInForm.SelfType, null, null, false);


                    // ローカル対応
                    if (MessageTranslator.GlobalVer) SetLanguageStrList();


                    // nimono holds the text shown in the login form's information box, starting
                    // with any error the client manager reports.
                    string nimono = LicenseManager.ClientManager.GetErrMsg(true);

                    // Login is blocked, with red text and a disabled OK button, when no CLIENT row
                    // with a null STRVAL exists or when the client manager reported an error; the
                    // section key is compared in its encrypted form.
                    if (
                        (AppStartup.ReportDb.GetInt("select count(*) from " + AppStartup.MngeTbl +
                        " where USERID=" + AppStartup.ReportDb.MojiIns("ALL") +
                                " and SECTION=" + AppStartup.ReportDb.MojiIns(LicenseManager.ToEncrypt("CLIENT".ToUpper(), true, true)) +
                                " and " + AppStartup.ReportDb.SQL.IsNull("STRVAL", false)) == 0)
                        || (TextExtensions.isNotNull(nimono))
                        )
                    {
                        // A default blocking message is used only when the client manager gave
                        // none.
                        if (TextExtensions.isNull(nimono))
                        {
                            nimono = MessageTranslator.TransMsg(39589) + "\r\n"
                                + MessageTranslator.TransMsg(39590);
                        }
                        LogInForm.Current.EdtInfo.ForeColor = System.Drawing.Color.Red;
                        LogInForm.Current.BtnOk.Enabled = false;
                    }
                    else
                    {
                        // The normal path replaces nimono with the ready message and leaves OK
                        // enabled.
                        nimono = MessageTranslator.TransMsg(28928);
                        LogInForm.Current.EdtInfo.ForeColor = System.Drawing.SystemColors.ControlText;
                        LogInForm.Current.BtnOk.Enabled = true;
                    }

                    // パスワード入力 ループ
                    for (int iRetry = 0; iRetry <= (AppStartup.Network.MaxLoginRetryCount + 1); iRetry++)
                    {
                        if (iRetry == (AppStartup.Network.MaxLoginRetryCount + 1) || (AppStartup.Network.MaxLoginRetryCount < 0))
                        {
                            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36233));
                            ExitApplication();
                            return;
                        }


                        string sWinUser = AppUtilities.GetWinUser();

                        // Length of the INPUTUSER column; a Windows name longer than this cannot
                        // be used as the user ID.
                        int n = AppStartup.Ui.GetColumnLength(AppStartup.MngeTbl, "INPUTUSER", true);
                        StringUtility.CutStr_static(@"\", ref sWinUser, false);
                        // Both half-width and full-width spaces are removed from the Windows name
                        // before it is compared or used.
                        if (sWinUser.Contains(" "))
                        {
                            sWinUser = sWinUser.Replace(" ", "");
                        }
                        if (sWinUser.Contains("　"))
                        {
                            sWinUser = sWinUser.Replace("　", "");
                        }
                        // The Windows-account path runs only while bWinUserID is still true, which
                        // holds on the first pass only, and only when the name fits the column.
                        if (bWinUserID && sWinUser.Length <= n)
                        {
                            // Command-line credentials take priority over the Windows name.
                            if (TextExtensions.isNotNull(ArgRegularUserID))
                            {
                                if (TextExtensions.isNotNull(ArgRegularPasswd))
                                {
                                    // With both an ID and a password given, no dialog is shown and
                                    // the values go straight to LogIn below.
                                    AppGlobals.MyUserID = ArgRegularUserID;
                                    LogInForm.Current.PassWord = ArgRegularPasswd;
                                    LogInForm.Current.UserID = AppGlobals.MyUserID;
                                    LogInForm.Current.CmbLang._StrVal = MessageTranslator.ReadLanguage;

                                }
                                else
                                {
                                    // With only an ID given, the dialog opens with the ID filled
                                    // in so the user can type the password.
                                    AppGlobals.MyUserID = ArgRegularUserID;
                                    LogInForm.Current.UserID = AppGlobals.MyUserID;
                                    LogInForm.Current.CmbLang._StrVal = MessageTranslator.ReadLanguage;

                                    LogInForm.Current.EdtUserID.Text = AppGlobals.MyUserID;
                                    LogInForm.Current.ShowDialog();
                                    // Btn is false when the dialog was cancelled, which ends the
                                    // program.
                                    if (!LogInForm.Current.Btn)
                                    {
                                        ExitApplication();
                                        return;
                                    }
                                    // A blank password is rejected when the user changed the ID
                                    // away from the Windows name; continue skips the try/finally
                                    // below, so bWinUserID stays true for the next pass.
                                    if (TextExtensions.isNull(LogInForm.Current.PassWord) && LogInForm.Current.EdtUserID.Text != sWinUser)
                                    {
                                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(28936));
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                // Logs in as the Windows account with an empty password and
                                // without showing the dialog.
                                AppGlobals.MyUserID = sWinUser;
                                LogInForm.Current.UserID = AppGlobals.MyUserID;
                                LogInForm.Current.PassWord = "";
                                LogInForm.Current.CmbLang._StrVal = MessageTranslator.ReadLanguage;
                            }
                        }
                        else
                        {
                            if (bWinUserID && sWinUser.Length > n)
                            {
                                // Warns that the Windows name is too long for the user column; the
                                // code then falls through to the normal dialog.
                                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(40725) + "\r\n" + MessageTranslator.TransMsg(40726));
                            }

                            // No command-line credentials: the dialog is shown, filled from the
                            // restart or shutdown argument when one is present.
                            if (TextExtensions.isNull(ArgRegularUserID + ArgRegularPasswd))
                            {
                                if (FlagShutdown || FlagSaikidou)
                                {
                                    // args[ix] is the last argument, found earlier; the switch
                                    // name before "=" is cut off, leaving "user,password" for a
                                    // restart or just the user for a shutdown.
                                    string addarg = args[ix];
                                    StringUtility.CutStr_static("=", ref addarg, false);
                                    if (FlagSaikidou)
                                    {
                                        // For a restart the text before the comma becomes the user
                                        // ID and the rest becomes the password.
                                        LogInForm.Current.EdtUserID.Text = StringUtility.CutStr_static(",", ref addarg, false);
                                        LogInForm.Current.EdtPassWord.Text = addarg;
                                        if (TextExtensions.isNull(LogInForm.Current.EdtPassWord.Text))
                                        {
                                            // 再起動時、アカウント対象のパスワードを取得して使用する
                                            LicenseManager.ClientManager.UserID = LogInForm.Current.EdtUserID.Text;
                                            string wordkiji = LicenseManager.ClientManager.GetUserPassword();
                                            wordkiji = StringUtility.DecryptString(wordkiji, "PASSWORD_KEY_PLACEHOLDER");
                                            LogInForm.Current.EdtPassWord.Text = wordkiji;
                                        }

                                    }
                                    else
                                    {
                                        // A shutdown argument supplies only the user ID.
                                        LogInForm.Current.EdtUserID.Text = addarg;

                                    }
                                    if (FlagShutdown)
                                    {
                                        // The shutdown notice starts with the current local time.
                                        LogInForm.Current.EdtInfo.Text = DateTime.Now.ToString()
                                        + MessageTranslator.TransMsg(28930) + "\r\n"
                                        + MessageTranslator.TransMsg(28931) + "\r\n"
                                        + MessageTranslator.TransMsg(28932);

                                    }
                                    else
                                    {
                                        LogInForm.Current.EdtInfo.Text = MessageTranslator.TransMsg(28933);
                                    }

                                    // When Windows IDs are in use or no check-in form is needed,
                                    // the label and text are switched to the other explanation and
                                    // the form's UserID is taken from AppGlobals.MyUserID.
                                    if (AppStartup.Network.UseWinUserID || !LicenseManager.ClientManager.NeedCheckInForm())
                                    {
                                        LogInForm.Current.LblSetumei.Text = MessageTranslator.TransMsg(28934);
                                        LogInForm.Current.EdtInfo.Text = LogInForm.Current.EdtInfo.Text + "\r\n"
                                        + MessageTranslator.TransMsg(28935);
                                        LogInForm.Current.UserID = AppGlobals.MyUserID;
                                    }

                                }
                                else
                                {
                                    // On a normal start, or on a retry, the information box shows
                                    // the current nimono, which may be the previous attempt's
                                    // failure message.
                                    LogInForm.Current.EdtInfo.Text = nimono;
                                }
                                LogInForm.Current.CmbLang._StrVal = MessageTranslator.ReadLanguage;
                                LogInForm.Current.ShowDialog();

                            }
                            else
                            {
                                // Command-line ID path: half-width and full-width spaces are
                                // stripped the same way as for the Windows name.
                                AppGlobals.MyUserID = ArgRegularUserID;

                                if (AppGlobals.MyUserID.Contains(" "))
                                {
                                    AppGlobals.MyUserID = AppGlobals.MyUserID.Replace(" ", "");
                                }
                                if (AppGlobals.MyUserID.Contains("　"))
                                {
                                    AppGlobals.MyUserID = AppGlobals.MyUserID.Replace("　", "");
                                }
                                LogInForm.Current.UserID = AppGlobals.MyUserID;
                                LogInForm.Current.PassWord = ArgRegularPasswd;
                                LogInForm.Current.CmbLang._StrVal = MessageTranslator.ReadLanguage;

                                // The dialog is shown only when no password came with the ID;
                                // otherwise the login proceeds without it.
                                if (TextExtensions.isNull(ArgRegularPasswd))
                                {
                                    LogInForm.Current.EdtUserID.Text = AppGlobals.MyUserID;
                                    LogInForm.Current.ShowDialog();
                                }
                            }
                        }

                        // Ends the program when no source produced credentials: the dialog was
                        // cancelled, the Windows path was not used and nothing came from the
                        // command line.
                        if (!(LogInForm.Current.Btn || bWinUserID || TextExtensions.isNotNull(ArgRegularUserID + ArgRegularPasswd)))
                        {
                            ExitApplication();
                            return;
                        }
                        // When the client manager needs no check-in form and neither the Windows
                        // name nor a restart or shutdown switch is in play, settings are reset and
                        // the loop ends without calling LogIn.
                        if (!LicenseManager.ClientManager.NeedCheckInForm()
                            && !bWinUserID
                            && !(FlagShutdown || FlagSaikidou))
                        {
                            AppStartup.Pipeline.ResetSetAll();
                            AppStartup.Network.ResetSetAll();
                            break;
                        }


                        else
                        {
                            try
                            {
                                // Checks before LogIn, in order: a non-empty ID, a USERS entry for
                                // it, a password unless blanks are permitted, and, for restricted
                                // users, a matching CLIENT row.
                                if (TextExtensions.isNull(LogInForm.Current.UserID))
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(29492));
                                }
                                if ((TextExtensions.isNotNull(LogInForm.Current.UserID))
                                    && (!AppStartup.ReportDb.ExistsSQL("select * from " + AppStartup.MngeTbl +
                                    " where USERID=" + AppStartup.ReportDb.MojiIns("ALL") +
                                        " and SECTION=" + AppStartup.ReportDb.MojiIns("USERS") +
                                        " and ENTRY=" + AppStartup.ReportDb.MojiIns(LogInForm.Current.UserID.ToUpper()) +
                                        " and CKEY=" + AppStartup.ReportDb.MojiIns("NONE"))))
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(41176));
                                }
                                if ((!bWinUserID)
                                    && (!AppStartup.Network.PermitBlankPassword)
                                    && (LicenseManager.ClientManager.NeedCheckInForm())
                                    && (TextExtensions.isNull(LogInForm.Current.PassWord)))
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(28936));
                                }
                                // Users whose USERS row has FLOATVAL '1' must also have a CLIENT
                                // row whose TEXTVAL equals their encrypted, upper-cased ID; a
                                // count of zero stops the login.
                                if (AppStartup.ReportDb.ExistsSQL("select * from " + AppStartup.MngeTbl +
                                        " where USERID=" + AppStartup.ReportDb.MojiIns("ALL") +
                                        " and SECTION=" + AppStartup.ReportDb.MojiIns("USERS") +
                                        " and ENTRY=" + AppStartup.ReportDb.MojiIns(LogInForm.Current.UserID.ToUpper()) +
                                        " and CKEY=" + AppStartup.ReportDb.MojiIns("NONE") +
                                        " and FLOATVAL='1'")
                                    && AppStartup.ReportDb.GetInt("select count(*) from " + AppStartup.MngeTbl +
                                        " where USERID=" + AppStartup.ReportDb.MojiIns("ALL") +
                                        " and SECTION=" + AppStartup.ReportDb.MojiIns(LicenseManager.ToEncrypt("CLIENT", true, true)) +
                                        " and " + AppStartup.ReportDb.SQL.Cast("TEXTVAL", true) + "=" + AppStartup.ReportDb.MojiIns(LicenseManager.ToEncrypt(LogInForm.Current.UserID.ToUpper(), true, true))) == 0
                                    )
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(44709));
                                }

                                OperationOutcome Result;
                                // The language chosen in the dialog is passed along and, on
                                // success, becomes the network language.
                                Result = LicenseManager.ClientManager.LogIn(LogInForm.Current.UserID, LogInForm.Current.PassWord, LogInForm.Current.CmbLang._StrVal);


                                // With NoMsg set, an NG result ends the program silently instead
                                // of offering another attempt.
                                if (LicenseManager.ClientManager.NoMsg && (Result.result == LResult.NG))
                                {
                                    ExitApplication();
                                    return;
                                }
                                // A Full result ends the program; under /NOMSG the message goes
                                // only to the log.
                                if (Result.result == LResult.Full)
                                {
                                    if (FlagNomsg)
                                    {
                                        AppStartup.Log.Write(LogLevelNormal, Str0, true);
                                        ExitApplication();
                                        return;
                                    }
                                    AppStartup.Ui.MsgS(Str0);
                                    ExitApplication();
                                    return;
                                }
                                if (Result.result == LResult.OK)
                                {
                                    // The user ID is taken back from the client manager and
                                    // upper-cased, so later lookups such as the user name use that
                                    // form.
                                    AppGlobals.MyUserID = LicenseManager.ClientManager.UserID.ToUpper();
                                    AppStartup.Network.MyLanguage = LogInForm.Current.CmbLang._StrVal;

                                    // Binding on the language combo is turned back on here, after
                                    // SetLanguageStrList turned it off while the list was filled.
                                    LogInForm.Current.CmbLang._UseSSBinding = true;
                                    LogInForm.Current.CmbLang.Do_UseBinding();

                                    AppStartup.Log.Write(LogLevelNormal, MessageTranslator.TransMsg(28937),
                                        "UserID:" + AppGlobals.MyUserID + "   \r\n( " + sVersionInfo + ":" + AppGlobals.cReleaseDate +
                                    "  " + MessageTranslator.TransMsg(36281) + "2024/03/11 ) \r\n" + Application.StartupPath + "\\" + AppGlobals.TxExeName,
                                        true);
                                    break;
                                }
                                else
                                {
                                    // Any other result keeps its message as the information text
                                    // for the next pass.
                                    nimono = Result.Msg;
                                }
                            }
                            catch (Exception ex)
                            {
                                AppStartup.Err.Show(MessageTranslator.TransMsg(28938), ex);
                                // After a failure, command-line credentials are cleared so the
                                // next pass asks through the dialog instead of repeating the same
                                // login.
                                if (TextExtensions.isNotNull(ArgRegularUserID + ArgRegularPasswd))
                                {
                                    ArgRegularUserID = "";
                                    ArgRegularPasswd = "";
                                }
                            }
                            finally
                            {
                                // Runs after every attempt that reaches the try, so only the first
                                // pass can use the Windows name.
                                bWinUserID = false;
                            }
                            continue;
                        }
                    }
                }
                else
                {
                    //管理者権限を与える
                    try
                    {
                        // Without a login form the client logs in as ADMIN with a null password
                        // and the configured language.
                        OperationOutcome Result = LicenseManager.ClientManager.LogIn("ADMIN", null, MessageTranslator.ReadLanguage);

                        if (LicenseManager.ClientManager.NoMsg && (Result.result == LResult.NG))
                        {
                            ExitApplication();
                            return;
                        }
                        if (Result.result == LResult.Full)
                        {
                            AppStartup.Ui.MsgS(Str0);
                            ExitApplication();
                            return;
                        }
                        if (Result.result == LResult.OK)
                        {
                            AppGlobals.MyUserID = LicenseManager.ClientManager.UserID.ToUpper();
                            AppStartup.Log.Write(LogLevelNormal, MessageTranslator.TransMsg(28937),
                                "UserID:" + AppGlobals.MyUserID + "   \r\n( " + sVersionInfo + ":" + AppGlobals.cReleaseDate +
                                    "  " + MessageTranslator.TransMsg(36281) + "2024/03/11 ) \r\n" + Application.StartupPath + "\\" + AppGlobals.TxExeName,
                                    true);
                            AppStartup.Network.MyLanguage = MessageTranslator.ReadLanguage;
                        }
                        else
                        {
                            // Any result other than OK, Full or a silent NG ends the program after
                            // showing the error message.
                            AppStartup.Ui.MsgBox(MessageTranslator.TransMsg(28938));
                            ExitApplication();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        AppStartup.Err.Show(MessageTranslator.TransMsg(28939), ex);
                        ExitApplication();
                        return;
                    }
                }

                // グローバル対応で起動DBが異なる場合の対処
                if (MessageTranslator.GlobalVer && MessageTranslator.ReadLanguage != AppStartup.Network.MyLanguage)
                {
                    // When the global build's configured language differs from the one used to log
                    // in, the user is asked whether to store the login language; the configuration
                    // is saved either way.
                    if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(36184) + "\r\n" +
                            MessageTranslator.TransMsg(36185) + ServiceConfig.MyLanguage + MessageTranslator.TransMsg(36186) + ServiceConfig.GetConfigPath() + " )"))
                    {
                        ServiceConfig.MyLanguage = AppStartup.Network.MyLanguage;
                    }
                    AppStartup.Config.Save();
                    // NotIn is true for any language other than JAPANESE or empty; then the
                    // setting list is cleared and the function catalog and pipeline are rebuilt
                    // for that language.
                    if (TextExtensions.NotIn(AppStartup.Network.MyLanguage.ToUpper(), "JAPANESE", ""))
                    {
                        AppStartup.SetList.Clear();
                        AppStartup.FileLib = new FunctionCatalog();
                        AppStartup.Pipeline = new ConfigManager();
                    }
                }

                // The automatic path can leave MyUserID empty; ADMIN is used then.
                if (TextExtensions.isNull(AppGlobals.MyUserID))
                {
                    AppGlobals.MyUserID = "ADMIN";
                }

                // The display name comes from the USERS entry and falls back to the ID when
                // missing.
                AppGlobals.MyUserName = AppStartup.ReportDb.GetStr("USERS", AppGlobals.MyUserID, "", AppGlobals.AttribType.pub);
                if (TextExtensions.isNull(AppGlobals.MyUserName))
                {
                    AppGlobals.MyUserName = AppGlobals.MyUserID;
                }

                // CommandTimeout、ConnectionTimeoutを反映
                AppGlobals.CommandTimeout = AppStartup.Network.CommandTimeout;
                // The configuration is saved only when the data connection's timeout differs, and
                // the management connection is updated at the same time.
                AppGlobals.ConnectionTimeout = AppStartup.Network.ConnectionTimeout;
                if (AppStartup.Config.DataConn.ConnectionTimeout != AppGlobals.ConnectionTimeout)
                {
                    AppStartup.Config.DataConn.ConnectionTimeout = AppGlobals.ConnectionTimeout;
                    AppStartup.Config.MngeConn.ConnectionTimeout = AppGlobals.ConnectionTimeout;
                    AppStartup.Config.Save();
                }

                // One-time role fix, run before JiDou(true) rebuilds the permission manager from
                // the updated role rows.
                CreateSkipColumn0();

                // Second pass with OKFlg true, now using the logged-in group, so the permission
                // check for the abort message below sees the user's rights.
                JiDou(true);

                // Must be created before the MultiPlant check below reads it.
                AppStartup.Opt = new OptionFlags();
                // A stored abort text stops startup for every user without read-write rights on
                // fcNoShutDown; its STRVAL is shown together with the text.
                string abortMsg0txt = AppStartup.ClientDb.GetTxt(AppStartup.Pipeline.AbortMsg.ParentFnc.Name, AppStartup.Pipeline.AbortMsg.Name, "TNet", "", AppGlobals.AttribType.sys);
                if (TextExtensions.isNotNull(abortMsg0txt) && !AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcNoShutDown))
                {
                    string abortStrVal = AppStartup.ClientDb.GetStr(AppStartup.Pipeline.AbortMsg.ParentFnc.Name, AppStartup.Pipeline.AbortMsg.Name, "TNet", "", AppGlobals.AttribType.sys);
                    AppStartup.Ui.MsgS(abortStrVal + MessageTranslator.TransMsg(40928) + "\r\n\r\n" + abortMsg0txt);
                    ExitApplication();
                    return;
                }

                // Loads the ID-to-name table before any main form is created.
                LoadAllUserNames();

                //プラントマスタ対応-----------------------------
                if (AppStartup.Opt.MultiPlant)
                {
                    // The plant is looked up in two steps: the user's GROUPS row gives a group ID,
                    // and that group's GROUPS row gives the plant in STRVAL; MyPlantID is left
                    // unchanged when none is found.
                    var groupId = AppStartup.ReportDb.GetStr("select TEXTVAL from " + AppStartup.MngeTbl + " where USERID=" + AppStartup.ReportDb.MojiIns(AppGlobals.MyUserID) + " and SECTION='GROUPS' ");

                    var plantId = AppStartup.ReportDb.GetStr("select STRVAL from " + AppStartup.MngeTbl + " where ENTRY=" + AppStartup.ReportDb.MojiIns(groupId) + " and SECTION='GROUPS' ");

                    if (TextExtensions.isNotNull(plantId))
                    {
                        AppGlobals.MyPlantID = plantId;
                    }
                }
                //---------------------------------------------

                splash.Close();

                // The getter is run only for its effect; the switch below reads
                // AppGlobals.ViewStyle, not this value.
                _ = AppStartup.Network.ViewStyle;

                // ダッシュボード開始

                switch (AppGlobals.ViewStyle)
                {
                    // Float style: MainForm6 stands alone and is the form passed to
                    // Application.Run.
                    case AppGlobals.TViewStyle.FloatStyle:
                        MainForm6.Instance = new MainForm6();
                        MainForm6.Instance.tabMain.AutoScroll = true;
                        MainForm6.Instance.tabMy.AutoScroll = true;
                        MainForm6.Instance.tabTrVw.AutoScroll = true;
                        MainForm6.Instance.tabEnv.AutoScroll = true;
                        break;

                    case AppGlobals.TViewStyle.DockStyle:
                        // Dock style: MainForm2 is the container and MainForm6 is docked inside
                        // it; Application.Run still runs on MainForm6.Instance.
                        MainForm2.Instance = new MainForm2();

                        // ダッシュボード開始
                        MainForm6.Instance = new MainForm6();
                        // MainForm2's Shown reads MainForm6's menu; Mono raises Shown inside Show.
                        MainForm2.Instance.Show();
                        MainForm6.Instance.tabMain.AutoScroll = true;
                        MainForm6.Instance.tabMy.AutoScroll = true;
                        MainForm6.Instance.tabTrVw.AutoScroll = true;
                        MainForm6.Instance.tabEnv.AutoScroll = true;

                        // The dashboard header is hidden when docked, and the date moves into the
                        // pane title set further down.
                        MainForm6.Instance.lblTitle.Visible = false;
                        MainForm6.Instance.lblVer.Visible = false;
                        MainForm6.Instance.EdtDate.Visible = false;
                        MainForm6.Instance.pnlHeader.Visible = false;

                        // The current date is set here because TodaySet and the pane title below
                        // both depend on it.
                        if (AppStartup.Network.SetMachineDate)
                        { AppStartup.ClientDb.SetDbTime(true); }
                        else
                        { AppStartup.ClientDb.SetDefTime(); }
                        AppStartup.LedgerDb.TodaySet("");

                        // The default position text uses the menu button width plus 20 as its
                        // third field; with a button length of 200 it reads "1,1,220,909".
                        string strX = "1,1," + (AppGlobals.cMenuBtnLength + 20).ToString() + ",909";
                        string keyStrX = AppStartup.ClientDb.GetTxtPP(MainForm6.Instance.Name, "FormPos", "Local", strX, AppGlobals.AttribType.prv);
                        // The first two numbers are skipped and the third is the width, plus 2, so
                        // the default above gives wk = 222.
                        AppStartup.Ui.CutInt(ref keyStrX);
                        AppStartup.Ui.CutInt(ref keyStrX);
                        int wk = AppStartup.Ui.CutInt(ref keyStrX);
                        wk = wk + 2;

                        // 保存時の表示位置を復元

                        ContData B00 = new ContData();
                        string txt = "";
                        // The saved dock side is read from the user's FORMPOSMDI row; an unknown
                        // or missing value leaves DockLeft.
                        if (B00.GetSQL("select * from " + AppStartup.ContTbl + " where USERID = " + AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID) + " and ENTRY = " + AppStartup.LedgerDb.MojiIns("FORMPOSMDI") + " and SECTION = " + AppStartup.LedgerDb.MojiIns("TXMENU") + " and CKEY = " + AppStartup.LedgerDb.MojiIns("Local")))
                        {
                            txt = B00.TextVal;
                        }
                        WeifenLuo.WinFormsUI.Docking.DockState dockstate = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
                        if (txt == "")
                        {
                            dockstate = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
                        }
                        if (txt == "DockRight")
                        {
                            dockstate = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
                        }
                        if (txt == "DockTop")
                        {
                            dockstate = WeifenLuo.WinFormsUI.Docking.DockState.DockTop;
                        }
                        if (txt == "DockBottom")
                        {
                            dockstate = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
                        }
                        if (txt == "Document")
                        {
                            dockstate = WeifenLuo.WinFormsUI.Docking.DockState.Document;
                        }
                        MainForm6.Instance.Show(MainForm2.Instance.dockPanel1, dockstate);

                        MainForm6.Instance.Width = wk;
                        MainForm6.Instance.Anchor = AnchorStyles.None;
                        MainForm6.Instance.Size = new System.Drawing.Size(wk, 900);
                        MainForm6.Instance.Text = "  " + AppStartup.Ui.ShowDateFormatSura(AppGlobals.Today19S);
                        // The left dock portion is two pixels wider than the pane itself.
                        MainForm2.Instance.dockPanel1.DockLeftPortion = wk + 2;

                        // bStart also requires the dock container to exist, so the message loop is
                        // skipped when it was not created.
                        bStart = bStart && MainForm2.Instance.Created;

                        // A blank document pane is shown, hidden, closed and disposed at once, so
                        // none is left in the panel afterwards.
                        DockContent dc0 = new DockContent();
                        dc0.BackColor = System.Drawing.SystemColors.AppWorkspace;
                        dc0.Show(MainForm2.Instance.dockPanel1, DockState.Document);
                        dc0.Visible = false;
                        dc0.Close();
                        dc0.Dispose();
                        // The auto-hide strip spans the whole panel, shown only where its Region lies;
                        // Mono doesn't cut a child window to its Region, so the strip goes behind the panes.
                        MainForm2.Instance.dockPanel1.Controls.OfType<AutoHideStripBase>().First().SendToBack();

                        // Floating windows in the dock panel are created through
                        // DockFloatWindowFactory.
                        MainForm2.Instance.dockPanel1.Theme.Extender.FloatWindowFactory = new DockFloatWindowFactory();
                        break;
                }

                // Applies the version-gated data changes to the Cont table before the trigger list
                // is built.
                Update_ContToMnge();
                AppStartup.LedgerDb.MakeTriggerList();

                AppStartup.LedgerDb.HenkouHokanNissuu();

                // LTblのDel判定
                String LTblDelDate;
                String _LTblDelDateDM;

                // Today's date as yyyyMMdd is compared with the last purge date stored in the Cont
                // table under LTblDel.
                LTblDelDate = AppStartup.Ui.FormatDateTime("yyyyMMdd", DateTime.Today);
                ContData cont = new ContData();
                _LTblDelDateDM = "";
                if (cont.GetSQL("Select * from " + AppStartup.ContTbl + " where USERID = " + AppStartup.ClientDb.MojiIns("ALL") + " and SECTION= " + AppStartup.ClientDb.MojiIns("LTblDel") + " and ENTRY = " + AppStartup.ClientDb.MojiIns("DelDate") + " and CKEY= " + AppStartup.ClientDb.MojiIns("NONE")))
                {
                    _LTblDelDateDM = cont.TextVal;
                }
                // Purges run only in auto-delete mode, when this month's yyyyMM sorts after the
                // stored month as text, and when no purge was recorded for today.
                if ((AppStartup.Network.AutoLogDeleteMode) && (TextExtensions.Substr(LTblDelDate, 0, 6).CompareTo(AppStartup.Network.LTblDelDate) > 0)
                    && (LTblDelDate != _LTblDelDateDM))
                {
                    // Today is recorded before deleting, so a later start on the same day skips
                    // the purge even if this one fails partway.
                    AppStartup.ClientDb.WriteCnt("ALL", "LTblDel", "DelDate", "", "",
                        (int)0, (decimal)0, LTblDelDate, AppGlobals.AttribType.prv);

                    // Counts only the created log tables, as the total for the progress counter.
                    int ix2 = 0;
                    foreach (TxTable oTable in AppStartup.Teigi.Tables)
                    {
                        if (TextExtensions.In((object)oTable.TableKind,
                                TTableKind.MasterLog,
                                TTableKind.TransactionLog,
                                TTableKind.KanriLog,
                                TTableKind.ShuukeiLog) && (oTable.IsCreated))
                        {
                            ix2 = ix2 + 1;
                        }
                    }
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(44565), ix2, "", true);

                    foreach (TxTable oTable in AppStartup.Teigi.Tables)
                    {
                        if (TextExtensions.In((object)oTable.TableKind,
                                TTableKind.MasterLog,
                                TTableKind.TransactionLog,
                                TTableKind.KanriLog,
                                TTableKind.ShuukeiLog))
                        {
                            AppStartup.Counter.CMsg(oTable.SchemaTable);    // 進捗バー表示
                            if (oTable.IsCreated)
                            {
                                // Deletes rows whose ORGDATE is on or before today minus that
                                // table's retention days, compared as the first eight characters
                                // (yyyyMMdd).
                                AppStartup.LedgerDb.ExeSQL("delete " + oTable.SchemaTable + " where ORGDATE <= " +
                                                         TextExtensions.Substr(AppStartup.Ui.CalcYYMMDD(LTblDelDate, -AppStartup.LedgerDb.SetteiHokanNissuu(oTable.SchemaTable), ""), 0, 8));
                            }
                            AppStartup.Counter.Count();
                        }
                    }
                    // Stores the month, so the next purge happens only after the month changes.
                    AppStartup.Network.LTblDelDate = TextExtensions.Substr(LTblDelDate, 0, 6);
                    AppStartup.Counter.Stop();
                }
            }
            catch (Exception ex)
            {
                // Any exception during startup is shown, clears bStart so the message loop is
                // skipped, and shuts the application down.
                AppStartup.Err.Show(AppGlobals.MySystemName + MessageTranslator.TransMsg(28940), ex);
                bStart = false;

                ExitApplication();

            }

            // メッセージループ
            try
            {
                if (bStart)
                {
                    // The last operation time is set just before the loop starts.
                    AppGlobals.LastOpeTime = DateTime.Now;    // 操作時間をスタートアップ
                    AppStartup.Ui.SetDate(AppGlobals.WideCaleP0, "!!NotRead");

                    // Handlers are attached only now, so exceptions during startup go to the catch
                    // above instead of these handlers.
                    Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
                    Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);

                    // Blocks until the dashboard form closes.
                    Application.Run(MainForm6.Instance);
                }
            }
            catch(Exception ex)
            {
                AppStartup.Err.Show(AppGlobals.MySystemName + MessageTranslator.TransMsg(28941), ex);
            }
        }
        /// <summary>
        /// Exceptions raised on the UI thread; in develop mode the message gets an extra prefix.
        /// </summary>
        public static void OnThreadException(object ts, ThreadExceptionEventArgs te)
        {
            string trimon = "";
            if (AppGlobals.DevelopMode)
            {
                trimon = MessageTranslator.TransMsg(42933);
            }
            ShowException(te.Exception, trimon);
        }
        /// <summary>
        /// Exceptions that escape every thread; an exception object that is not an Exception shows
        /// nothing.
        /// </summary>
        public static void OnUnhandledException(object ts,UnhandledExceptionEventArgs ue)
        {
            string trimon = "";
            if (AppGlobals.DevelopMode)
            {
                trimon = MessageTranslator.TransMsg(42933);
            }
            Exception ex = ue.ExceptionObject as Exception;
            if (ex != null)
            {
                ShowException(ex, "");
            }
        }

        /// <summary>
        /// Builds one message box from the prefix, the exception message and its stack trace.
        /// </summary>
        public static void ShowException(Exception ex, string sTrimon)
        {
            MessageBox.Show(sTrimon + MessageTranslator.TransMsg(42934) + "\r\n" +
                        MessageTranslator.TransMsg(42935) + ex.Message + "\n\n" +
                        MessageTranslator.TransMsg(42936) + ex.StackTrace);
        }

        /// <summary>
        /// 安定版がリリースされたときに実行される関数。
        /// バージョンを確認して、問題があるようならDB操作。
        /// </summary>
        private static void Update_ContToMnge()
        {
            // log collects one line per applied change; when anything was logged, the reached
            // version is written back at the end.
            string log = "";
            string ansimonLog = "";
            string ansimonCont = "";
            string strVerMain = "";
            try
            {
                //ソフトウェアのバージョン取得
                strVerMain = AppStartup.ClientDb.GetStr(" select STRVAL from " + AppStartup.ContTbl +
                                                            " where USERID = " + AppStartup.ClientDb.MojiIns("ALL") +
                                                            " and SECTION= " + AppStartup.ClientDb.MojiIns("VER") + " and ENTRY = " + AppStartup.ClientDb.MojiIns("VER") +
                                                            " and CKEY= " + AppStartup.ClientDb.MojiIns("NONE"));
                if (TextExtensions.isNull(strVerMain))
                {
                    // A missing version is treated as the lowest value, so every step runs.
                    strVerMain = "0000/00/00";
                }
                // Each step runs only for data older than its cutoff and then advances strVerMain
                // to that cutoff.
                if (strVerMain.CompareTo("2019/09/24") == -1)
                {
                    try
                    {
                        AppStartup.ClientDb.ExeSQL(" update " + AppStartup.ContTbl +
                                                    " set SECTION = " + AppStartup.ClientDb.MojiIns("ENVTEXTTRAN_SET") +
                                                    " where USERID = " + AppStartup.ClientDb.MojiIns("ALL") +
                                                    " and SECTION= " + AppStartup.ClientDb.MojiIns("ENVTEIKTRANREAD") +
                                                    " and ENTRY= " + AppStartup.ClientDb.MojiIns("AACTNULLVAL") +
                                                    " and CKEY= " + AppStartup.ClientDb.MojiIns("TNET"));
                        log = AppStartup.Ui.AddStrAfter(log, "\r\n", false) + MessageTranslator.TransMsg(46583);
                        strVerMain = "2019/09/24";
                    }
                    catch (Exception ex)
                    {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(46584));
                        // A failed step shows a message and rethrows to the outer catch, which
                        // skips the remaining steps.
                        throw;
                    }
                }




                // 履歴コマンド名称２件を変更
                if (strVerMain.CompareTo("2020/02/17") == -1)
                {
                    try
                    {
                        // When the entry already exists under both sections, the old ENVRIREKI row
                        // is deleted; otherwise it is moved to ENVDB_VIEWGENKA and the move is
                        // logged.
                        if (AppStartup.ClientDb.ExistsSQL("select * from " + AppStartup.ContTbl
						+ " where SECTION=" + AppStartup.ClientDb.MojiIns("ENVRIREKI")
						+ " and ENTRY=" + AppStartup.ClientDb.MojiIns("SIKAJITUKUBU"))
						&& AppStartup.ClientDb.ExistsSQL("select * from " + AppStartup.ContTbl
						+ " where SECTION=" + AppStartup.ClientDb.MojiIns("ENVDB_VIEWGENKA")
						+ " and ENTRY=" + AppStartup.ClientDb.MojiIns("SIKAJITUKUBU")))
                        {
                            AppStartup.LedgerDb.ExeSQL("delete from " + AppStartup.ContTbl
                                + " where SECTION=" + AppStartup.ClientDb.MojiIns("ENVRIREKI")
                                + " and ENTRY=" + AppStartup.ClientDb.MojiIns("SIKAJITUKUBU"));
                        }
                        else
                        {
                            AppStartup.ClientDb.ExeSQL(" update " + AppStartup.ContTbl
                                + " set SECTION = " + AppStartup.ClientDb.MojiIns("ENVDB_VIEWGENKA")
                                + " where USERID = " + AppStartup.ClientDb.MojiIns("ALL")
                                + " and SECTION= " + AppStartup.ClientDb.MojiIns("ENVRIREKI")
                                + " and ENTRY= " + AppStartup.ClientDb.MojiIns("SIKAJITUKUBU")
                                + " and CKEY= " + AppStartup.ClientDb.MojiIns("TNET"));
                            log = AppStartup.Ui.AddStrAfter(log, "\r\n", false) + MessageTranslator.TransMsg(46804);
                        }
                        strVerMain = "2020/02/17";
                    }
                    catch (Exception ex)
                    {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(46805));
                        throw;
                    }
                    try
                    {
						// Same rule as the step above, applied to the second history entry.
						if (AppStartup.ClientDb.ExistsSQL("select * from " + AppStartup.ContTbl
						+ " where SECTION=" + AppStartup.ClientDb.MojiIns("ENVRIREKI")
						+ " and ENTRY=" + AppStartup.ClientDb.MojiIns("SIKAJITUKUBUHOJYO")) 
						&& AppStartup.ClientDb.ExistsSQL("select * from " + AppStartup.ContTbl
						+ " where SECTION=" + AppStartup.ClientDb.MojiIns("ENVDB_VIEWGENKA")
						+ " and ENTRY=" + AppStartup.ClientDb.MojiIns("SIKAJITUKUBUHOJYO")))
						{
							AppStartup.LedgerDb.ExeSQL("delete from " + AppStartup.ContTbl 
								+ " where SECTION=" + AppStartup.ClientDb.MojiIns("ENVRIREKI")
								+ " and ENTRY=" + AppStartup.ClientDb.MojiIns("SIKAJITUKUBUHOJYO"));
						}else{
							AppStartup.ClientDb.ExeSQL(" update " + AppStartup.ContTbl
								+ " set SECTION = " + AppStartup.ClientDb.MojiIns("ENVDB_VIEWGENKA")
								+ " where USERID = " + AppStartup.ClientDb.MojiIns("ALL")
								+ " and SECTION= " + AppStartup.ClientDb.MojiIns("ENVRIREKI")
								+ " and ENTRY= " + AppStartup.ClientDb.MojiIns("SIKAJITUKUBUHOJYO") 
								+ " and CKEY= " + AppStartup.ClientDb.MojiIns("TNET"));
                            log = AppStartup.Ui.AddStrAfter(log, "\r\n", false) + MessageTranslator.TransMsg(46806);
                        }
                        strVerMain = "2020/02/17";
                    }
                    catch (Exception ex)
                    {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(46807));
                        throw;
                    }
                }


            }
            catch (Exception ex)
            {
                //エラーが出た場合、retry対応はしない
            }

            // The version row is written only when something was logged, so a run that only
            // deleted rows leaves the stored version as it was.
            if ((TextExtensions.isNotNull(log) || TextExtensions.isNotNull(ansimonLog) || TextExtensions.isNotNull(ansimonCont)))
            {
                if (TextExtensions.isNotNull(log))
                {
                    AppStartup.Log.Write(LogLevelNormal, MessageTranslator.TransMsg(46585) + "\r\n"
                        + MessageTranslator.TransMsg(46586) + "\r\n\r\n" + log, true);
                }
                if (TextExtensions.isNotNull(ansimonLog))
                {
                    AppStartup.Log.Write(LogLevelNormal, MessageTranslator.TransMsg(46587) + "\r\n\r\n" + ansimonLog, true);
                }
                if (TextExtensions.isNotNull(ansimonCont))
                {
                    AppStartup.Log.Write(LogLevelNormal, MessageTranslator.TransMsg(46647) + "\r\n"
                        + MessageTranslator.TransMsg(46589) + "\r\n\r\n" + ansimonLog, true);
                }

                AppStartup.ClientDb.WriteCnt("ALL", "VER", "VER", "NONE", strVerMain,
                    (int)0, (decimal)0, "", AppGlobals.AttribType.pub);
            }
        }

        /// <summary>
        /// 全ロールの権限にENVFORMが反映されていなかったので、DBを探索し補正
        /// </summary>
        private static void CreateSkipColumn0()
        {
            // Checks the UPDATEKENGEN marker and, when it is missing or below the threshold, adds
            // ENVFORM to every level-0 role that lacks it.
            MngeData2 C00 = new MngeData2(AppStartup.ReportDb);
            // 前回の適用確認処理適用日
            int hoho;
            if (C00.GetSQL(" select * from " + AppStartup.MngeTbl + " where USERID = " + AppStartup.ReportDb.MojiIns("ALL") + " and SECTION= " + AppStartup.ReportDb.MojiIns("UPDATEKENGEN") + " and ENTRY= " + AppStartup.ReportDb.MojiIns("UPDATEKENGEN") + " and CKEY= " + AppStartup.ReportDb.MojiIns("NONE")))
            {
                hoho = C00.IntVal;
            }
            else
            { hoho = 0; }
            if (hoho < 20170321)
            {
                if (C00.GetSQL(" select * from " + AppStartup.MngeTbl + " where  SECTION= " +
                                                    AppStartup.ReportDb.MojiIns("ROLES") + " and GROUPLEVEL=0 and " + AppStartup.ReportDb.IsNotNull("STRVAL")))
                {
                    try
                    {
                        do
                        {
                            // Role rights are stored encrypted in TEXTVAL and are decrypted for
                            // the check and re-encrypted before the update.
                            string keyStrX = Role.ToDecrypt(C00.TextVal);

                            // すでに書かれてたらスキップ
                            if (!(keyStrX.Contains("ENVFORM") || C00.StrVal.ToUpper() == "KOUNYUUOPT"))
                            {
                                keyStrX = keyStrX + "(ENVFORM)";
                                keyStrX = Role.ToEncrypt(keyStrX);
                                AppStartup.ReportDb.ExeSQL(" update " + AppStartup.MngeTbl + " set TEXTVAL = " + AppStartup.ReportDb.MojiIns(keyStrX) +
                                    " where USERID = " + AppStartup.ReportDb.MojiIns(C00.UserID) +
                                    " and SECTION= " + AppStartup.ReportDb.MojiIns(C00.Section) +
                                    " and ENTRY= " + AppStartup.ReportDb.MojiIns(C00.Entry) +
                                    " and CKEY= " + AppStartup.ReportDb.MojiIns(C00.CKey));
                            }
                        } while (C00.Next());

                        // The log entry and the marker are written only after every role row was
                        // processed; an exception skips both, so the fix is tried again on the
                        // next start.
                        AppStartup.Log.Write(LogLevelNormal, MessageTranslator.TransMsg(43592) + "「" + AppStartup.FileLib.envForm.Text + "」 R → W ", true);

                        TMngeRc rec = new TMngeRc();
                        rec.UserID = "ALL";
                        rec.Section = "UPDATEKENGEN";
                        rec.Entry = "UPDATEKENGEN";
                        rec.CKey = "NONE";
                        rec.StrVal = "20170321";
                        rec.IntVal = 20170321;
                        rec.FloatVal = 0;
                        rec.TextVal = "";

                        // Writing the marker with the threshold value stops the fix from running
                        // again.
                        AppStartup.ReportDb.WriteMngRc(rec, AppGlobals.AttribType.pub);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// 言語選択リストに言語を設定する
        /// （GlobalVerの時しか呼ばれない処理）
        /// </summary>
        private static void SetLanguageStrList()
        {
            // Fills the language combo and turns its binding off while the list is in use; it is
            // turned back on after a successful login.
            LogInForm.Current.CmbLang.ComboCbx0.Items.AddRange(AppGlobals.LangStrList);
            LogInForm.Current.CmbLang._UseSSBinding = false;
        }


        public static void ResetDoingState()
        {
            AppStartup.Ui.DoingReset(AppGlobals.DoingType.dtBumonGant);
        }

        public static void ExitApplication()
        {
            // When CheckShuuchuuReading returns true, the method returns without logging out or
            // exiting.
            if (SharedState.Vocabulary.CheckShuuchuuReading(MessageTranslator.TransMsg(39212)))
            {
                return;
            }
            try
            {
                // Logs out, and when the license server timer is running stops it and deletes the
                // server entries, before the exit is logged.
                LicenseManager.ClientManager.LogOut();

                if (LicenseManager.ServerManager.TimerServer.Enabled)
                {
                    LicenseManager.ServerManager.StopTimer();
                    LicenseManager.ServerManager.DeleteAll(true, false, true);
                }
                AppStartup.Log.Write(LogLevelNormal, MessageTranslator.TransMsg(28944), Application.StartupPath + "\\" + AppGlobals.TxExeName, true);

                ResetDoingState();

                // Errors raised during shutdown are swallowed by the catch below.
                AppStartup.Ui.ApplicationExit(true);

            }
            catch (Exception ex)
            {
            }
            catch
            {
                Environment.Exit(1);
            }

        }

        /// <summary>
        /// グループ情報と機能権限を設定します。
        /// </summary>
        /// <param name="OKFlg">ログイン済みの設定を使用する場合True。</param>
        private static void JiDou(bool OKFlg)
        {
            // The logged-in mode needs a ready network and both Cont and Mnge tables; otherwise
            // both objects are built in the reduced mode.
            if ((AppStartup.Network.IsReady && AppStartup.Teigi.Cont.IsCreated && AppStartup.Teigi.Mnge.IsCreated) & OKFlg)
            {
                // The group comes from the network settings, with the group level fixed at 1.
                AppGlobals.MyGroupID = AppStartup.Network.MyGroupID;
                AppGlobals.MyGroupLevel = 1;

                AppStartup.Pipeline.SetGroupName();

                AppStartup.FileLib.MakeFunctionList(AppStartup.ReportDb, true);

                AppStartup.Sessions = new FuncPermissionManager(AppStartup.ReportDb, true);
            }
            else
            {
                AppStartup.FileLib.MakeFunctionList(AppStartup.ReportDb, false);
                AppStartup.Sessions = new FuncPermissionManager(AppStartup.ReportDb, false);
            }
        }

        /// <summary>
        /// 全ユーザーのIDと名称の一覧を読み込みます。
        /// </summary>
        private static void LoadAllUserNames()
        {
            // A fresh dictionary replaces any earlier one on every call.
            AppGlobals.AllUserNameList = new Dictionary<string, string>();
            MngeData2 users = new MngeData2(AppStartup.ReportDb);
            if (users.GetSQL("select ENTRY,STRVAL from " + AppStartup.MngeTbl + " where SECTION=" + AppStartup.LedgerDb.MojiIns("USERS")))
            {
                do
                {
                    string userId = users.Entry;
                    string userName = users.StrVal;
                    // When an ENTRY appears more than once, the first name read is kept.
                    if (!AppGlobals.AllUserNameList.ContainsKey(userId))
                    {
                        AppGlobals.AllUserNameList.Add(userId, userName);
                    }
                } while (users.Next());
            }
        }

    }

}
