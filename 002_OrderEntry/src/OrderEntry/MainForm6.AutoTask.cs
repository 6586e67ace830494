/*
 * Runs automation scripts and handles several main-window menu actions. A timer polls for a
 * configured script file, renames it while it runs, and passes its lines to StartAuotTaskShori.
 * That method reads each line that starts with a slash as a command: clicking menu buttons and
 * driving the form that opens, sending shortcut keys, stopping the timer, setting the business
 * date, running ETeik procedures, or writing configuration values. AppGlobals.AutoTask holds the
 * unconsumed rest of the current line (Nokori) and its INQ answers (InqStrs) while the helpers cut
 * tokens from it. The rest of the file arranges and tiles open forms, opens help, saves the notice
 * board, clears pending mail, releases DOING records and closes forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net.Mail;
using System.Linq;
using AlneNix;
using BRABERIO.CostForms;
namespace OrderEntry
{
    public partial class MainForm6 : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region "タスクの開始"
        /// <summary>
        /// Runs every script line in order. Lines that do not start with "/" are skipped, and so is
        /// any line for which CheckShuuchuuReading returns true. The work sits in one try block:
        /// the catch applies the ErrDousaInAutoTask policy to any unhandled exception, and the
        /// finally always clears ReadingMacro.
        /// </summary>
        public void StartAuotTaskShori(object sender, EventArgs e, string[] lines)
        {
            try
            {
                AppStartup.Err.Clear();
                AppGlobals.AutoTask.Start();

                // Rebuilds the calendar before any command runs. This happens when the stored
                // calendar cannot be read back ("!!ReadOK!" is the success marker), when
                // Cale2SeikRead is false, or when TextReadWrite is set.
                if (messageService.GetDateNonErr(AppGlobals.WideCaleP0) != "!!ReadOK!" ||      //AppGlobals.TextReadWrite=trueならば、必ず、AppGlobals.WideCaleを作替する。
                    !AppGlobals.Cale2SeikRead ||
                    (AppGlobals.TextReadWrite))
                {
                    new SeikCalendarSync().SeikNewCale(true);
                }

                // One validator, built from Config, checks every value that ST lines write.
                InputValidator fu = new InputValidator(Config);
                string onestr, s2, s3, nowfunc;
                Form nowForm = null;

                // Loops by index because the STOP command blanks the later entries of this same
                // array. Blank entries fail the "/" test and are skipped.
                for (int i = 0; i <= lines.Length - 1; i++)
                {
                    // Clears the per-line state so that the PSEIK/QCOST routing flags and macro
                    // mode from the previous line cannot carry over.
                    AppGlobals.ReadingMacro = false;
                    IsDirty = false;
                    IsInitialized = false;

                    //Tx40起動後１回目以降でもサーバに接続できなくなったらエラーで終了する。
                    if (AppStartup.Network.ErrHappened > 0)
                    {
                        // ErrDousaInAutoTask chooses how a lost server connection is handled.
                        // Value 1 leaves the timer running and only resets the error count. Values
                        // 0 and 2 stop the timer and end the task before acting.
                        if (this.Config.ErrDousaInAutoTask != 1)
                        {
                            this.TimerAuto.Enabled = false;
                            AppGlobals.AutoTask.End();
                        }

                        SharedState.ErrF.Return(null);
                        // Value 0 shows the message and abandons all remaining lines. This path
                        // skips the closing AutoTask.End at the end of the method, but End was
                        // already called above.
                        if (this.Config.ErrDousaInAutoTask == 0)
                        {
                            messageService.MsgS(MessageTranslator.TransMsg(29005) + "\r\n" + MessageTranslator.TransMsg(29006));
                            return;
                        }
                        else if (this.Config.ErrDousaInAutoTask == 2)
                        {
                            // No return follows SystemClose, so the line is still processed if
                            // that call returns.
                            SharedState.Vocabulary.SystemClose();
                        }
                        else
                        {
                            // Every value other than 0 and 2 clears the error count and lets the
                            // line run.
                            AppStartup.Network.ErrHappened = 0;
                        }
                    }

                    onestr = lines[i];

                    // Commands begin with "/". ExchangeSigns is applied before parsing, and the ST
                    // branch undoes it with ReExchangeSigns on each value.
                    if (onestr.StartsWith("/") && !SharedState.Vocabulary.CheckShuuchuuReading(MessageTranslator.TransMsg(39214) + onestr))
                    {
                        onestr = messageService.ExchangeSigns(onestr);
                        // In the TranIntfSenyou mode only commands listed in CanTaskList may run
                        // (compared in upper case). Any other command shows a message that lists
                        // the three allowed /TK= commands, is logged, and is skipped.
                        if (AppGlobals.TranIntfSenyou)
                        {
                            if (!CanTaskList.Contains(onestr.ToUpper()))
                            {
                                string errMsg = MessageTranslator.TransMsg(38534) + "\r\n" + onestr + "\r\n" + MessageTranslator.TransMsg(38535);
                                string errHelp = "\r\n/TK=";
                                errMsg = errMsg + errHelp + ETeikForm.cStopTx + errHelp + ETeikForm.cBeginAAct + errHelp + ETeikForm.cEndAAct;
                                messageService.MsgBox(errMsg, null);
                                autoLog.Write(0, errMsg, true);
                                continue;
                            }
                        }
                        FocusedControl = null;
                        // Nokori is the command without its leading slash. The helpers below cut
                        // tokens from it by reference, so it shrinks as the line is consumed.
                        AppGlobals.AutoTask.Nokori = messageService.RemoveStart(onestr, 1);
                        AppGlobals.AutoTask.InqStrs = "";
                        // Moves every INQ item out of Nokori into the comma-joined InqStrs. Each
                        // pass takes the text from INQ up to the next comma, or to the end, and
                        // removes it together with the one character before it, which is its
                        // separator. The loop ends when no INQ is left.
                        int wPos = TextExtensions.Pos(AppGlobals.AutoTask.Nokori.ToUpper(), "INQ", false);
                        while (wPos >= 0)
                        {
                            int olon = AppGlobals.AutoTask.Nokori.IndexOf(",", wPos);
                            if (olon < 0)
                            {
                                olon = AppGlobals.AutoTask.Nokori.Length;
                            }
                            AppGlobals.AutoTask.InqStrs = AppGlobals.AutoTask.InqStrs + "," + TextExtensions.Substr(AppGlobals.AutoTask.Nokori, wPos, olon - wPos);
                            AppGlobals.AutoTask.Nokori = AppGlobals.AutoTask.Nokori.Remove(wPos - 1, olon - wPos + 1);
                            wPos = TextExtensions.Pos(AppGlobals.AutoTask.Nokori, "INQ", false);
                        }
                        // Each item was appended with a leading comma, so the first comma is
                        // dropped. For example, two items give "INQ…,INQ…" rather than
                        // ",INQ…,INQ…".
                        if (AppGlobals.AutoTask.InqStrs.StartsWith(","))
                        {
                            AppGlobals.AutoTask.InqStrs = TextExtensions.RemoveStart(AppGlobals.AutoTask.InqStrs, 1);
                        }
                        // Splits the head of Nokori into the command name (UserName) and its
                        // argument (UserCode). The rest stays in Nokori for the branches below.
                        messageService.Kiridasi_AutoTask(out UserName, out UserCode, ref AppGlobals.AutoTask.Nokori);

                        if (UserName == "GM" || UserName == "BTN" || UserName == "MYBTN")
                        {
                            autoLog.StartAutoLog(lines[i]);
                            // Clicking the exit button's caption runs the close handler and then
                            // shuts the system down.
                            if (UserCode.ToUpper() == ExitButton._Text.ToUpper())
                            {
                                BtnClose1_Click(sender, e);
                                formManager.SystemClose();
                            }

                            #region "ボタンクリック or メニューボタン"
                            // Matches UserCode against menu captions, ignoring case. A trailing
                            // "+" makes it a prefix match. For example, "ORD+" compares only the
                            // first three characters of each caption with "ORD". The loop does not
                            // stop at the first match.
                            for (int k = 0; k <= this.Commands.AllFuncList.Count - 1; k++)
                            {
                                FuncItem fu_msg = ((FuncItem)this.Commands.AllFuncList[k]);
                                if (UserCode.EndsWith("+"))
                                {
                                    s3 = TextExtensions.RemoveLast(UserCode, "+");
                                    s2 = TextExtensions.Substr(fu_msg.Text, 0, s3.Length).ToUpper();
                                }
                                else
                                {
                                    s3 = UserCode;
                                    s2 = fu_msg.Text.ToUpper();
                                }

                                // Only menu items are eligible.
                                if ((fu_msg.IsMenuItem) && (s2.ToUpper() == s3.ToUpper()))
                                {
                                    TKengen ken = AppStartup.Sessions.MyKengen(fu_msg);
                                    // Anything below ReadWrite2 is refused, with one exception:
                                    // the fcPBumo item is still allowed unless its permission is
                                    // None. A refusal exits through Err.Exit under policy 0.
                                    // Otherwise it is logged and the remaining menu items are not
                                    // searched.
                                    if (ken != TKengen.ReadWrite2)
                                    {
                                        if (Commands.fcPBumo.Text.ToUpper() != s3.ToUpper() || ken == TKengen.None)
                                        {
                                            string mErrMsgc = MessageTranslator.TransMsg(29007) + s3;
                                            if (this.Config.ErrDousaInAutoTask == 0)
                                            {
                                                AppStartup.Err.Exit(mErrMsgc);
                                            }
                                            autoLog.AddAutoLog(mErrMsgc);
                                            break;
                                        }
                                    }
                                    // OwnerForm is cleared before the click, so that afterwards a
                                    // non-null value shows that the click opened or set a form.
                                    OwnerForm = null;
                                    autoLog.AddAutoLog(MessageTranslator.TransMsg(29008) + fu_msg.Text);

                                    #region "自動タスク ボタン"

                                    btn_Click(fu_msg, null);
                                    // DoEvents lets pending window messages run so the form opened
                                    // by the click can set OwnerForm before it is tested.
                                    Application.DoEvents();
                                    // The rest of the line is sent to the opened form only when
                                    // there is one and Nokori still has text.
                                    if (OwnerForm != null && TextExtensions.isNotNull(AppGlobals.AutoTask.Nokori))
                                    {
                                        #region "開いたフォームに対応する自動タスクの続きを入力"

                                        // Cuts from a copy so that peeking at the first remaining
                                        // command leaves Nokori intact for either path below.
                                        string linestr = AppGlobals.AutoTask.Nokori;
                                        onestr = messageService.CutStr(ref linestr);

                                        string x, x2, x3, x4;
                                        this.ParseCommand(onestr, out x, out x2, out x3, out x4);

                                        // If the first token names a known control command, the
                                        // remaining tokens are fed straight to controls on the
                                        // opened form in macro mode. Otherwise the line is handed
                                        // to RunTask.
                                        if (this.IsKnownCommand(x3))
                                        {
                                            #region "対策 #AutoSheet"
                                            AppGlobals.ReadingMacro = true;
                                            nowForm = OwnerForm;
                                            // Consumes Nokori one token at a time. nowForm keeps
                                            // its value between tokens, so commands keep going to
                                            // the same form until a rule below switches it.
                                            do
                                            {
                                                onestr = messageService.CutStr(ref AppGlobals.AutoTask.Nokori);
                                                if (TextExtensions.isNotNull(onestr))
                                                {
                                                    ParseCommand(onestr, out x, out x2, out x3, out x4);

                                                    // PSEIK and QCOST open a second form part-way
                                                    // through a script. IsDirty means "send the next
                                                    // command to the second form". IsInitialized means
                                                    // "after this command, go back to OwnerForm".
                                                    if (OwnerForm.Name.ToUpper() == "PSEIK")
                                                    {
                                                        #region  //PSEIKだった時
                                                        // After the make-detail button is pressed on PSEIK,
                                                        // the INQ text decides what follows. The token cut
                                                        // after "BTN:" is compared with SET, and on a match
                                                        // the next command goes to MakeSlipForm.
                                                        if (x == "PNLHEADER.PSEIK_BARFMRP" && x2 == "BTNMAKEMEISAI" && x3 == "TBTN")
                                                        {
                                                            IsDirty = false;
                                                            IsInitialized = false;
                                                            nowForm = OwnerForm;
                                                            // nowfunc is a cut-down copy, so InqStrs stays whole
                                                            // for later tokens.
                                                            nowfunc = AppGlobals.AutoTask.InqStrs.ToUpper();
                                                            messageService.CutStr("BTN:", ref nowfunc, false);
                                                            if (messageService.CutStr(ref nowfunc) == "SET")
                                                            {
                                                                IsDirty = true;
                                                                IsInitialized = false;
                                                            }
                                                        }
                                                        else if (IsDirty && TextExtensions.isNotNull(MakeSlipForm.Instance))
                                                        {
                                                            // Redirects once, then clears IsDirty. Later
                                                            // commands keep going to the slip form because
                                                            // nowForm is not reset here.
                                                            IsDirty = false;
                                                            IsInitialized = false;
                                                            nowForm = MakeSlipForm.Instance;
                                                        }
                                                        else if (x == "DPNLSIBORI.HEADER" && x3 == "TBTN" && (x2 == "BTNDO" || x2 == "BTNTITLE"))
                                                        {
                                                            // The do/title button on the slip form's header
                                                            // still goes to the slip form. Setting IsInitialized
                                                            // sends the following command back to PSEIK.
                                                            IsDirty = false;
                                                            IsInitialized = true;
                                                        }
                                                        else if (IsInitialized == true)
                                                        {
                                                            IsDirty = false;
                                                            IsInitialized = false;
                                                            nowForm = OwnerForm;
                                                        }
                                                        #endregion
                                                    }
                                                    else if (OwnerForm.Name.ToUpper() == "QCOST")
                                                    {
                                                        #region  //QCOSTだった時
                                                        // QCOST follows the same pattern as PSEIK, but the
                                                        // INQ answer that switches to CostSiboriForm is NO
                                                        // rather than SET.
                                                        if (x == "PNLHEADER.QCOST_BARITEM" && x2 == "BTNSEIHIN" && x3 == "TBTN")
                                                        {
                                                            IsDirty = false;
                                                            IsInitialized = false;
                                                            nowForm = OwnerForm;
                                                            nowfunc = AppGlobals.AutoTask.InqStrs.ToUpper();
                                                            messageService.CutStr("BTN:", ref nowfunc, false);
                                                            if (messageService.CutStr(ref nowfunc) == "NO")
                                                            {
                                                                IsDirty = true;
                                                                IsInitialized = false;
                                                            }
                                                        }
                                                        else if (IsDirty && TextExtensions.isNotNull(CostSiboriForm.CurrentForm))
                                                        {
                                                            IsDirty = false;
                                                            IsInitialized = false;
                                                            nowForm = CostSiboriForm.CurrentForm;
                                                        }
                                                        else if (x == "DBLPANELSIBORIREN.HEADER" && x2 == "BTNTITLE" && x3 == "TBTN")
                                                        {
                                                            IsDirty = false;
                                                            IsInitialized = true;
                                                        }
                                                        else if (IsInitialized == true)
                                                        {
                                                            IsDirty = false;
                                                            IsInitialized = false;
                                                            nowForm = OwnerForm;
                                                        }
                                                        #endregion
                                                    }

                                                    // Every token, whichever form was chosen, is applied
                                                    // through FindInControl to the controls of nowForm.
                                                    FindInControl(nowForm, nowForm, false, x, x2, x3, x4);
                                                }
                                            } while (TextExtensions.isNotNull(AppGlobals.AutoTask.Nokori));
                                            #endregion
                                        }
                                        else
                                        {
                                            // The line is not a control macro. The remainder is
                                            // split again into a name and code, and RunTask
                                            // handles the opened form. It is given i + 1 as the
                                            // human-readable line number.
                                            AppGlobals.ReadingMacro = false;
                                            messageService.Kiridasi_AutoTask(out UserName, out UserCode, ref AppGlobals.AutoTask.Nokori);
                                            RunTask(OwnerForm, i + 1, null);
                                        }
                                        #endregion
                                    }
                                    #endregion
                                }
                            }
                            #endregion
                        }
                        else if (UserName == "SHORTCUTKEY")
                        {
                            autoLog.StartAutoLog(lines[i]);
                            autoLog.AddAutoLog(MessageTranslator.TransMsg(42415));
                            // Sends the key named in UserCode to this main form.
                            ExecuteCommand(this, this, UserName, UserCode);
                        }
                        else if (UserName == "STOP")
                        {
                            autoLog.StartAutoLog(lines[i]);
                            autoLog.AddAutoLog(MessageTranslator.TransMsg(29009));
                            // STOP disables the timer, resets the busy colour and discards the
                            // rest of the current line. Blanking the later lines makes the outer
                            // loop pass over them, so nothing after STOP runs.
                            this.TimerAuto.Enabled = false;
                            lblVer.BackColor = SystemColors.ButtonHighlight;
                            AppGlobals.AutoTask.Nokori = "";
                            for (int j = i + 1; j <= lines.Length - 1; j++)
                            {
                                lines[j] = "";
                            }
                        }
                        else if (UserName == "DT")
                        {
                            autoLog.StartAutoLog(lines[i]);
                            autoLog.AddAutoLog(MessageTranslator.TransMsg(29010) + UserCode);
                            // UserCode is passed unchanged as the date to use as today.
                            AppStartup.LedgerDb.TodaySet(UserCode);
                        }

                        #region "仕様変更に対する対策"
                        else if (UserName == "PUM")      //メニュー　メインメニュー
                        {
                            autoLog.StartAutoLog(lines[i]);
                            OwnerForm = this;
                            // Runs the rest of the line against the main menu form, with this
                            // window as owner.
                            RunTask(this, i + 1, TxMenuFrm);
                        }

                        else if (UserName == "TK")
                        {
                            autoLog.StartAutoLog(lines[i]);
                            try
                            {
                                // TextReadWrite is raised only while the ETeik command runs. The
                                // finally lowers it even when the command throws.
                                AppGlobals.TextReadWrite = true;

                                string FuncName = UserCode;
                                // FuncName is the part of UserCode before the first colon.
                                FuncName = messageService.CutStr(":", ref UserCode, false);
                                // The parameter is taken from the original line, not from
                                // UserCode, so commas after the first colon stay in it. It is
                                // trimmed and its double quotes are removed.
                                string param = lines[i];
                                messageService.CutStr(":", ref param, false);
                                param = param.Trim();
                                param = messageService.RemoveDoubleQuotation(param);

                                // The ETeik form is created hidden on first use, so later TK lines
                                // reuse the same instance.
                                if (ETeikForm.Current == null)
                                    formManager.FormCreate(ETeikForm.FormType, null, Commands.fcETeik, false);

                                // Four procedures receive their parameter through SetProcParameter
                                // before DoCommand. Every other FuncName gets it only through
                                // DoCommand.
                                if (FuncName == ETeikForm.cSeibanTenkai)
                                {
                                    ETeikForm.Current.SetProcParameter(FuncName, param);
                                }
                                else if (FuncName == ETeikForm.cSeibanHikiate)
                                {
                                    ETeikForm.Current.SetProcParameter(FuncName, param);
                                }
                                else if (FuncName == ETeikForm.cMakeSlip)
                                {
                                    ETeikForm.Current.SetProcParameter(FuncName, param);
                                }
                                else if (FuncName == ETeikForm.FmrpCommand)
                                {
                                    ETeikForm.Current.SetProcParameter(FuncName, param);
                                }

                                ETeikForm.Current.DoCommand(sender, e, FuncName, param, false);
                            }
                            finally
                            {
                                AppGlobals.TextReadWrite = false;
                            }
                        }
                        else if (UserName == "ST")   //設定
                        {
                            autoLog.StartAutoLog(lines[i]);
                            // The outer loop takes one ";" group at a time: first UserCode, then
                            // each further group cut from Nokori. The inner loop takes each ";"
                            // entry in the group.
                            do
                            {
                                string parameter;
                                string paramList = UserCode;
                                do
                                {
                                    // Each entry has the form name:value[:user]. The pieces are
                                    // cut at colons in that order, and whatever is left is the
                                    // user name.
                                    parameter = messageService.CutStr(";", ref paramList, false);
                                    UserCode = messageService.CutStr(":", ref parameter, false);
                                    string val = messageService.CutStr(":", ref parameter, false);
                                    string tanname = parameter;
                                    // Undoes ExchangeSigns so that values can contain the
                                    // characters the parser uses as separators.
                                    UserCode = messageService.ReExchangeSigns(UserCode);
                                    val = messageService.ReExchangeSigns(val);
                                    tanname = messageService.ReExchangeSigns(tanname);
                                    // A missing value stops the run through Err.Exit. The message
                                    // quotes the 1-based script line and the command text.
                                    if (TextExtensions.isNull(val))
                                    {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(29011) + "\r\n" + MessageTranslator.TransMsg(29012)
                                            + "\r\n" + (i + 1).ToString() + MessageTranslator.TransMsg(387) + UserName + "=" + UserCode + "," + AppGlobals.AutoTask.Nokori);
                                    }
                                    string[] p = null;

                                    bool IsSiji = false;
                                    bool IsChenge = false;
                                    bool IsKiridasi = false;
                                    // Every configuration item in every group is checked. An entry
                                    // with a trailing "+" can therefore set several items whose
                                    // titles share the prefix.
                                    foreach (FuncGroup set in funcHaveStore.SetList)
                                    {
                                        foreach (ConfigItem O in set.Items)
                                        {
                                            if (UserCode.EndsWith("+"))
                                            {
                                                s3 = TextExtensions.RemoveLast(UserCode, "+");
                                                s2 = TextExtensions.Substr(O.Title, 0, s3.Length).ToUpper();
                                            }
                                            else
                                            {
                                                s3 = UserCode;
                                                s2 = O.Title.ToUpper();
                                            }
                                            if (s2 == s3.ToUpper())
                                            {
                                                // A value the validator rejects stops the run
                                                // through Err.Exit and leaves the method, so entries
                                                // after it are not written.
                                                if (!fu.Validate(O, val, out IsSiji, out IsChenge, out IsKiridasi, ref p))
                                                {
                                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(29013) + "\r\n" + onestr + "\r\n" + TextExtensions.Text(p));
                                                    return;
                                                }

                                                // If no user is given, private items are written for
                                                // the current user and all other items are written
                                                // for "ALL".
                                                if (TextExtensions.isNull(tanname))
                                                {
                                                    if (O.Attribute == AppGlobals.AttribType.prv)
                                                    {
                                                        tanname = AppGlobals.MyUserID;
                                                    }
                                                    else
                                                    {
                                                        tanname = "ALL";
                                                    }
                                                }

                                                AppStartup.Log.AddAutoLog(MessageTranslator.TransMsg(29014) + O.Title + "=" + val);
                                                // The type of the item's default value selects the
                                                // conversion. A bool is true only for "ON" (any
                                                // case) or "1", and anything else writes false.
                                                if (O.DefVal is bool)
                                                {
                                                    if (val.ToUpper() == "ON".ToUpper() || val == "1")
                                                    {
                                                        O.SetVal(tanname, true);
                                                    }
                                                    else
                                                    {
                                                        O.SetVal(tanname, false);
                                                    }
                                                }
                                                else if (O.DefVal is int)
                                                {
                                                    O.SetVal(tanname, messageService.ConvI(val));
                                                }
                                                else if (O.DefVal is decimal)
                                                {
                                                    O.SetVal(tanname, messageService.ConvD(val));
                                                }
                                                else if (O.DefVal is double)
                                                {
                                                    O.SetVal(tanname, messageService.ConvDbl(val));
                                                }
                                                else
                                                {
                                                    // Two single quotes are the way to write an empty
                                                    // string, because an empty value is rejected above.
                                                    if (val == "''")
                                                    {
                                                        val = "";
                                                    }
                                                    O.SetVal(tanname, val);
                                                }
                                            }
                                        }
                                    }
                                } while (TextExtensions.isNotNull(paramList));

                                // Ends when the line has no more groups. Otherwise the next ";"
                                // group becomes UserCode and is processed the same way.
                                if (TextExtensions.isNull(AppGlobals.AutoTask.Nokori))
                                {
                                    break;
                                }
                                UserCode = messageService.CutStr(";", ref AppGlobals.AutoTask.Nokori, false);
                            } while (true);
                        }
                        else if (UserName == "ER")
                        {
                            AppStartup.Err.DebErrWaruZero();
                        }
                        #endregion
                    }
                }

                // Reached only when every line has been handled. It ends the task and resets ErrF,
                // as the network-error path does.
                AppGlobals.AutoTask.End();
                SharedState.ErrF.Return(null);
                return;
            }
            catch (Exception Ex)
            {
                // Policies 2 and 1 log the error and shut down without calling AutoTask.End.
                // Policy 1 also records the setting text in the log message.
                if (this.Config.ErrDousaInAutoTask == 2)
                {
                    autoLog.StartAutoLog(MessageTranslator.TransMsg(38122) + "\r\n" + MessageTranslator.TransMsg(38123) + "\r\n" + AppStartup.Err.GetErrMsg(Ex, ""));
                    SharedState.Vocabulary.SystemClose();
                    return;
                }
                else if (this.Config.ErrDousaInAutoTask == 1)
                {
                    autoLog.StartAutoLog(MessageTranslator.TransMsg(38122) + "\r\n" + messageService.MakeSetteiMsg("", AppStartup.Pipeline.ErrDousaInAutoTask, false, true) + MessageTranslator.TransMsg(37373) + "\r\n" +
                                                                                            MessageTranslator.TransMsg(38124) + "\r\n" + MessageTranslator.TransMsg(1872) + "\r\n" + AppStartup.Err.GetErrMsg(Ex, ""));
                    SharedState.Vocabulary.SystemClose();
                    return;
                }
                // Other values end the task and show the error to the user, leaving the
                // application running.
                AppGlobals.AutoTask.End();
                AppStartup.Err.Show(MessageTranslator.TransMsg(29015), Ex, 0);
                return;
            }
            finally
            {
                // Always leaves macro mode, so later manual input is not read as script.
                AppGlobals.ReadingMacro = false;
            }
        }
        #endregion

        #region "定期的に行う処理"
        /// <summary>
        /// 定期的に行う処理
        /// </summary>
        public void TimerAuto_Tick(object sender, EventArgs e)
        {
            // Acts only when a script file name is configured and the file exists. Otherwise the
            // tick does nothing.
            if (TextExtensions.isNotNull(this.Config.AutoExecFileName) && File.Exists(this.Config.AutoExecFileName))
            {
                // DoEvents inside the script run lets this timer tick again. The flag stops a
                // second run from starting while one is in progress.
                if (autoTaskRunning)
                {
                    return;
                }
                autoTaskRunning = true;

                // Red shows a running script. Update repaints the label at once because the script
                // runs on this thread.
                lblVer.BackColor = Color.Red;
                lblVer.Update();
                try
                {
                    string s2, s3;
                    Encoding enc = messageService.GetEncodingFromName(this.Config.AutoExecChar);
                    // Reads the whole file with the configured encoding before renaming it.
                    string[] lines = File.ReadAllLines(this.Config.AutoExecFileName, enc);
                    // Renaming the file to .Doing first keeps the next tick from finding and
                    // running it again. A leftover .Doing file is deleted first so that the move
                    // succeeds.
                    s2 = Path.ChangeExtension(Config.AutoExecFileName, ".Doing");
                    File.Delete(s2);
                    File.Move(Config.AutoExecFileName, s2);
                    StartAuotTaskShori(sender, e, lines);
                    // When done, the script is renamed to .OLD. It goes back to its original name
                    // if extension changing is off or NoOld was set.
                    if (Config.ChangeScriptFileExt && !AppGlobals.NoOld)
                    {
                        s3 = Path.ChangeExtension(this.Config.AutoExecFileName, ".OLD");
                    }
                    else
                    {
                        s3 = this.Config.AutoExecFileName;
                    }
                    File.Delete(s3);
                    File.Move(s2, s3);
                    // The label is the running colour again only if the script left the timer on.
                    // The STOP command turns it off.
                    if (TimerAuto.Enabled)
                    {
                        lblVer.BackColor = ColorAutoTask;
                    }
                    else
                    {
                        lblVer.BackColor = SystemColors.ButtonHighlight;
                    }
                    autoTaskRunning = false;

                    // NoOld applies to one run only, so it is cleared after a successful run.
                    AppGlobals.NoOld = false;
                }
                catch (Exception Ex)
                {
                    // Failures are logged and the flag is released. The label stays red and the
                    // file may remain as .Doing.
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(29015) + "\r\nErrMessage=" + Ex.Message + "\r\n Trace=" + Ex.StackTrace, true);
                    autoTaskRunning = false;
                }
            }
        }
        #endregion

        #region "やり直し"
        /// <summary>
        /// After confirmation, releases the DOING% records held by the current user and drops the
        /// user from the DoingTextRead list. It reports how many records were changed.
        /// </summary>
        private void ReleaseDoingEntries(object sender, EventArgs e)
        {
            if (!messageService.MsgDlg(MessageTranslator.TransMsg(29016) + "\r\n" + MessageTranslator.TransMsg(29017) + "\r\n" + MessageTranslator.TransMsg(29018)))
            {
                return;
            }
            // Clears the value columns of general-section DOING% rows whose STRVAL is this user's
            // ID, and counts the rows changed.
            int WaruCnt = AppStartup.ClientDb.ExeSQL("update " + AppStartup.ContTbl + " set STRVAL='',TEXTVAL='',INTVAL=0" + database.SetInputDate(false) +
                            " where USERID=" + database.MojiIns("ALL") + " and SECTION=" + database.MojiIns("GENERAL") + " and ENTRY like " + database.MojiIns("DOING%") +
                            " and CKEY=" + database.MojiIns("NONE") + " and STRVAL=" + database.MojiIns(AppGlobals.MyUserID));

            TContRc rc = new TContRc();
            // DoingTextRead keeps a comma-separated list of user IDs in StrVal.
            rc = AppStartup.ClientDb.GetRc("ALL", "GENERAL", "DoingTextRead", "NONE", "", 0, 0, "", AppGlobals.AttribType.pub);
            if (TextExtensions.isNotNull(rc.StrVal))
            {
                List<string> wTaskList = new List<string>();
                wTaskList = TextExtensions.CommaTextToList(rc.StrVal);

                // The user is removed only when other IDs remain. A list holding only this user is
                // left as it is. Removing the user adds one to the reported count.
                if (wTaskList.Contains(AppGlobals.MyUserID) && wTaskList.Count > 1)
                {
                    wTaskList.Remove(AppGlobals.MyUserID);
                    rc.StrVal = TextExtensions.CommaText(wTaskList);
                    AppStartup.ClientDb.WriteCnt("ALL", "GENERAL", "DoingTextRead", "NONE", rc.StrVal, rc.IntVal, 0, rc.TextVal, AppGlobals.AttribType.pub);
                    WaruCnt++;
                }
            }
            messageService.MsgS(WaruCnt.ToString() + MessageTranslator.TransMsg(29019));
        }
        #endregion

        #region "レイアウト"
        /// <summary>
        /// GroupMenu maximizes, PreviewMenu minimizes, and PrintMenu and ThemeMenu cascade the
        /// working forms. In dock style the forms are the floating windows. In standard style they
        /// are the open data-entry and dock forms. Any other view style does nothing.
        /// </summary>
        private void ArrangeWindowsAsStyled(object sender, EventArgs e)    //フォームの重ね方式
        {
            if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
            {
                // The floating windows are copied to a list first, and the list is then changed
                // through.
                List<Form> wList = new List<Form>();
                foreach (Form B in MainForm2.Instance.dockPanel1.FloatWindows)
                {
                    wList.Add(B);
                }

                if (sender == GroupMenu)
                {
                    foreach (Form I in wList)
                    {
                        I.WindowState = FormWindowState.Maximized;
                        I.WindowState = FormWindowState.Maximized;
                    }
                }
                else if (sender == PreviewMenu)
                {
                    foreach (Form K in wList)
                    {
                        K.WindowState = FormWindowState.Minimized;
                        K.WindowState = FormWindowState.Minimized;
                    }
                }
                else if (TextExtensions.In(sender, PrintMenu, ThemeMenu))
                {
                    // The cascade moves each form 30 pixels right and down from the one before.
                    // The first form goes to (30,30) and the third to (90,90).
                    int x, x2, y, y2;
                    x = 30;
                    y = 30;
                    x2 = 0;
                    y2 = 0;
                    foreach (Form N in wList)
                    {
                        // PrintMenu first restores each form's saved position and size. ThemeMenu
                        // cascades them at their current size.
                        if (sender == PrintMenu)
                            formManager.SetPositionAndSize(N, "", null, null);
                        x2 = x2 + x;
                        y2 = y2 + y;
                        N.Left = x2;
                        N.Top = y2;
                        N.BringToFront();
                    }
                }
            }
            else if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.StandardStyle)
            {
                // Any sender other than GroupMenu and PreviewMenu restores the forms to normal.
                FormWindowState rw = FormWindowState.Normal;
                if (sender == GroupMenu)
                {
                    rw = FormWindowState.Maximized;
                }
                else if (sender == PreviewMenu)
                {
                    rw = FormWindowState.Minimized;
                }
                else
                {
                    rw = FormWindowState.Normal;
                }
                foreach (Form R in Application.OpenForms)
                {
                    if (R is DataEntryForm || R is BaseDockForm2)
                    {
                        R.WindowState = rw;
                    }
                }
                // Minimized is stored as Normal, so forms opened later are not created minimized.
                if (rw == FormWindowState.Minimized)
                    rw = FormWindowState.Normal;
                formManager.LastWindowState = rw;

                if (TextExtensions.In(sender, PrintMenu, ThemeMenu))
                {
                    int x, x2, y, y2;
                    x = 30;
                    y = 30;
                    x2 = 0;
                    y2 = 0;
                    foreach (Form R in Application.OpenForms)
                    {
                        if (R is DataEntryForm || R is BaseDockForm2)
                        {
                            if (sender == PrintMenu)
                                formManager.SetPositionAndSize(R, "", null, null);
                            x2 = x2 + x;
                            y2 = y2 + y;
                            R.Left = x2;
                            R.Top = y2;
                            R.BringToFront();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Tiles the working forms. ZoomMenu and LanguageMenu place them side by side, and
        /// LayoutMenu and StatusMenu stack them. Only LanguageMenu changes widths and only
        /// StatusMenu changes heights; the other two only reposition.
        /// </summary>
        private void TileWindows(object sender, EventArgs e)   //表示形式
        {
            int itemcnt = 0, formW = 0, formH = 0, screenH, screenW;
            if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
            {
                List<Form> wList = new List<Form>();
                foreach (Form B in MainForm2.Instance.dockPanel1.FloatWindows)
                {
                    wList.Add(B);
                }

                // Every floating window is restored and counted, including search forms, which are
                // not positioned below.
                foreach (Form H in wList)
                {
                    H.WindowState = FormWindowState.Normal;
                    itemcnt++;
                }
                // Returning here when there are no forms also keeps the divisions below from
                // dividing by zero.
                if (itemcnt == 0)
                {
                    return;
                }
                formManager.LastWindowState = FormWindowState.Normal;
                formManager.GetCliantSize(out screenW, out screenH);
                int x, y;
                x = 0;
                y = 0;
                // The column width is the client width divided by the form count. For example,
                // 1200 pixels and 3 forms give 400-pixel columns at x = 0, 400 and 800.
                if (TextExtensions.In(sender, ZoomMenu, LanguageMenu))
                {
                    formW = screenW / itemcnt;
                    formH = screenH;
                    foreach (Form N in wList)
                    {
                        if (!(N is SearchForm))
                        {
                            N.Left = x;
                            if (sender == LanguageMenu)
                            {
                                N.Width = formW;
                            }
                            N.Top = 0;
                            N.Height = screenH;
                            x = x + formW;
                        }
                        N.BringToFront();
                    }
                }
                else if (TextExtensions.In(sender, LayoutMenu, StatusMenu))
                {
                    // When Config.ViewStyle is not 0, stacked forms start 100 pixels from the left
                    // edge.
                    int ii;
                    if (Config.ViewStyle == 0)
                        ii = 0;
                    else
                        ii = 100;
                    formW = screenW - ii;
                    // Each row is the client height divided by the count, using integer division.
                    // For example, 900 and 3 give rows at y = 0, 300 and 600.
                    formH = screenH / itemcnt;
                    foreach (Form N in wList)
                    {
                        if (!(N is SearchForm))
                        {
                            N.Left = ii;
                            N.Width = screenW;
                            N.Top = y;
                            if (sender == StatusMenu)
                            {
                                N.Height = formH;
                            }
                            y = y + formH;
                            N.BringToFront();
                        }
                    }
                }
            }
            else
            {

                // Standard style applies the same layout to open DataEntryForm and BaseDockForm2
                // instances.
                foreach (Form L in Application.OpenForms)
                {
                    if (L is DataEntryForm || L is BaseDockForm2)
                    {
                        L.WindowState = FormWindowState.Normal;
                        itemcnt++;
                    }
                }
                if (itemcnt == 0)
                {
                    return;
                }
                formManager.LastWindowState = FormWindowState.Normal;
                formManager.GetCliantSize(out screenW, out screenH);
                int x, y;
                x = 0;
                y = 0;
                // In this loop BringToFront is called on every open form, not only the tiled ones.
                if (TextExtensions.In(sender, ZoomMenu, LanguageMenu))
                {
                    formW = screenW / itemcnt;
                    formH = screenH;
                    foreach (Form L in Application.OpenForms)
                    {
                        if (L is DataEntryForm || L is BaseDockForm2)
                        {
                            L.Left = x;
                            if (sender == LanguageMenu)
                            {
                                L.Width = formW;
                            }
                            L.Top = 0;
                            L.Height = screenH;
                            x = x + formW;
                        }
                        L.BringToFront();
                    }
                }
                else if (TextExtensions.In(sender, LayoutMenu, StatusMenu))
                {
                    int ii;
                    if (Config.ViewStyle == 0)
                        ii = 0;
                    else
                        ii = 100;
                    formW = screenW - ii;
                    formH = screenH / itemcnt;
                    foreach (Form L in Application.OpenForms)
                    {
                        if (L is DataEntryForm || L is BaseDockForm2)
                        {
                            L.Left = ii;
                            L.Width = screenW;
                            L.Top = y;
                            if (sender == StatusMenu)
                            {
                                L.Height = formH;
                            }
                            y = y + formH;
                            L.BringToFront();
                        }
                    }
                }
            }
        }
        #endregion

        #region "ヘルプ"
        /// <summary> 
        /// ヘルプ
        /// </summary>
        public void MenuHelp_Click(object sender, EventArgs e)
        {
            // Every exception is swallowed, so a failure to open help shows nothing.
            try
            {
                string HelpFile;
                string Sp = @"\";
                string HelpReadFolder;
                HelpReadFolder = Config.HelpReadFolder;
                // Adds a backslash only when the folder is set and does not already end with one.
                // An empty folder leaves just the file name.
                if (TextExtensions.isNull(HelpReadFolder) || HelpReadFolder.EndsWith(@"\"))
                    Sp = "";
                HelpReadFolder = HelpReadFolder + Sp;

                // The file name comes from a translated message chosen by language. Vietnamese
                // uses the English file, and unknown languages use the Japanese one.
                if ("Japanese" == AppStartup.Network.MyLanguage)
                {
                    HelpFile = HelpReadFolder + MessageTranslator.TransMsg(43989);
                }
                else if ("English" == AppStartup.Network.MyLanguage || "Vietnam" == AppStartup.Network.MyLanguage)
                {
                    HelpFile = HelpReadFolder + MessageTranslator.TransMsg(43990);
                }
                else if ("Chinese" == AppStartup.Network.MyLanguage || "ChiTrad" == AppStartup.Network.MyLanguage)
                {
                    HelpFile = HelpReadFolder + MessageTranslator.TransMsg(43991);
                }
                else
                {
                    HelpFile = HelpReadFolder + MessageTranslator.TransMsg(43989);
                }

                if (!File.Exists(HelpFile))
                {
                    messageService.MsgS(MessageTranslator.TransMsg(35530));
                }
                else
                {
                    // Process.Start opens the file with the program associated with its type.
                    System.Diagnostics.Process.Start(HelpFile);
                }
            }
            catch (Exception)
            {
            }

        }

        #endregion

        #region 掲示板
        /// <summary>
        /// Shows the board editor only if it is hidden and already has text.
        /// </summary>
        private void ShowEditBoardOnEnter(object sender, EventArgs e)
        {
            if (!EditBoard.Visible && !TextExtensions.isNull(EditBoard.Text))
            {
                EditBoard.Visible = true;
            }
        }

        private void ShowEditBoard(object sender, EventArgs e)
        {
            EditBoard.Visible = true;
        }

        /// <summary>
        /// Saves the board text as a public "Board" record, keyed by this form's name.
        /// </summary>
        private void SaveEditBoard(object sender, EventArgs e)
        {
            //ワーニング付きの掲示板にはタグが付く。ここで外しておかないと、Writeで２重になってしまう
            if (TextExtensions.isNotNull(EditBoard.Tag))
                EditBoard.Text = EditBoard.Text.Replace(EditBoard.Tag.ToString(), "");
            boardStore.WriteCnt("ALL", this.Name, "Board", "NONE", "", 0, 0, EditBoard.Text, AppGlobals.AttribType.pub);
            // Puts the warning tag back in front so the screen looks as it did before saving.
            if (TextExtensions.isNotNull(EditBoard.Tag))      //外したタグを付け直す
                EditBoard.Text = EditBoard.Tag.ToString() + EditBoard.Text;
        }
        private void HideEditBoard(object sender, EventArgs e)
        {
            EditBoard.Visible = false;
        }
        #endregion

        #region メールの受信クリア
        /// <summary>
        /// 未受信メールをクリア
        /// </summary>
        public void ClearMailServer(bool ShowMsg)
        {
            // Clears pending received mail: the local folder always, and the mail server too
            // unless communication is by folder.
            string note = "";
            // When sending by mail server with a sender address configured, the confirmation is
            // shown even if ShowMsg is false, with an extra note.
            bool isSuppressMsg = !Config.CommunicationByFolder && (TextExtensions.isNotNull(Config.MsgSendFromAdr_Host) || TextExtensions.isNotNull(Config.MsgSendFromAdr_Trml));
            if (isSuppressMsg)
            {
                note = "\r\n\r\n" + MessageTranslator.TransMsg(41892) + "\r\n" + MessageTranslator.TransMsg(41335);
            }
            // Declining the confirmation leaves everything unchanged.
            if ((ShowMsg || isSuppressMsg) && !messageService.MsgDlg(MessageTranslator.TransMsg(41893) + "\r\n" + MessageTranslator.TransMsg(41179) + note + "\r\n\r\n" + MessageTranslator.TransMsg(41180)))
            {
                return;
            }

            try
            {
                // MouseHG here is paired with MouseDef in the finally, so the cursor is restored
                // on every exit.
                formManager.MouseHG(this);
                try
                {
                    // A failure here stops before the server is touched. The error is shown only
                    // when ShowMsg is set.
                    OrderDataExchange.ClearMailFolder(ShowMsg);
                }
                catch(Exception Ex)
                {
                    if (ShowMsg)
                    {
                        messageService.MsgS(MessageTranslator.TransMsg(41181) + "\r\nErrMessage = " + Ex.Message);
                    }
                    return;
                }
                if (!Config.CommunicationByFolder)
                {
                    //メールサーバからの受信クリア
                    try
                    {
                        // The server is cleared first and the folder cleared again afterwards. The
                        // received label is then hidden.
                        OrderDataExchange.ClearMailServer();
                        OrderDataExchange.ClearMailFolder(ShowMsg);
                        lblReceived.Visible = false;
                        messageService.MsgEnd();
                    }
                    catch(Exception Ex)
                    {
                        if (ShowMsg)
                        {
                            messageService.MsgS(MessageTranslator.TransMsg(41185)+"\r\nErrMessage = " + Ex.Message);
                        }
                        return;
                    }
                }
            }
            finally
            {
                formManager.MouseDef(this);
            }
        }

        /// <summary>
        /// 未受信メールをクリア
        /// </summary>
        private void ClearMailIfEnabled(object sender, EventArgs e)
        {
            // The menu command does nothing unless AppStartup.Opt.SCM is set. It always asks for
            // confirmation.
            if (!AppStartup.Opt.SCM)
            {
                return;
            }
            ClearMailServer(true);
        }
        #endregion

        #region "終了"
        /// <summary>
        /// 全フォームを閉じて終了
        /// </summary>
        private void ConfirmCloseAllForms(object sender, EventArgs e)
        {
            // All forms are closed only after the user confirms.
            if (messageService.MsgDlg(MessageTranslator.TransMsg(41393)))
            {
                SharedState.Vocabulary.CloseAllForm(this, true);
            }
        }
        #endregion

        #region "便利メニュー"
        /// <summary>
        /// 画面にフォーカスを当てる
        /// </summary>
        private void FocusMainTabs(object sender, EventArgs e)
        {
            this.tabC.Focus();
        }

        /// <summary>
        /// ユーザQAを表示
        /// </summary>
        private void OpenUserQA(object sender, EventArgs e)
        {
            // Opening the user Q&A is delegated entirely to formManager.
            formManager.ShowUserQA();
        }
        #endregion
    }
}
