/*
 * Routes every notification, confirmation and input prompt of AppUtilities through one path. The
 * public Msg*, Job*, MsgCheck* and InputQuery/InputMemo helpers choose a button array and a
 * default button, optionally write the text to AppStartup.Log, and call ShowMsgBox. ShowMsgBox
 * passes a single label-type request to the InputQuery overload that takes a TIQType. Logging is
 * decided per call: an explicit WriteLog wins, otherwise the MsgSLog setting of AppStartup.Network
 * applies once PP is loaded. MsgBox, MsgDlgBox and MsgDblBox skip that path and call MessageBox
 * directly, the footer helpers write to a StatusStrip instead of opening a window, and the last
 * region builds message suffixes from ConfigItem and FuncItem chains.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// メッセージ表示（確認・通知・フッター）の共通処理。
    /// 窓は InputQueryForm（ラベル1行）で出すので、自動実行（AutoTask）中は InputQuery と同じく
    /// マクロ指定のボタンか既定のボタンで閉じる。
    /// </summary>
    public partial class AppUtilities
    {
        /// <summary>
        /// Carriage-return plus line-feed pair, the same separator that CrLfCount counts and that
        /// MsgIkkatu flattens.
        /// </summary>
        public readonly string crlf = "\r\n";

        #region 共通
        /// <summary>
        /// メッセージ窓を出し、押されたボタンを返す
        /// </summary>
        private DialogButton ShowMsgBox(string Msg, DialogButton[] Btns, Icon NewIcon, DialogButton defBtn = DialogButton.Yes, string Header = null)
        {
            // Result exists only to satisfy the out parameter; callers of ShowMsgBox get nothing
            // but the pressed button.
            TResultRc Result;
            // A null Header becomes the system name, but an empty string is passed through, which
            // is why ErrMsg and InputQuery turn empty titles into null first. The false in the
            // WriteLog position keeps the window from logging on its own, so logging is left to
            // MsgToLog in each caller.
            return InputQuery(Header ?? AppGlobals.MySystemName, "", Btns, "", Msg, "", TIQType.Lbl, out Result, NewIcon, false, defBtn);
        }

        /// <summary>
        /// メッセージをログに残す（WriteLog が null なら設定 MsgSLog に従う。設定がまだ読めていなければ残さない）
        /// </summary>
        private void MsgToLog(string Msg, bool? WriteLog)
        {
            // Three-way switch: true always logs, false never logs, and null logs only when PP is
            // already set and MsgSLog is on. The && short-circuits, so MsgSLog is not read while
            // PP is null.
            if (WriteLog ?? (AppStartup.Network.PP != null && AppStartup.Network.MsgSLog))
            {
                // Level 1 with a trailing true, the same arguments every Log.Write call in this
                // file uses.
                AppStartup.Log.Write(1, Msg, true);
            }
        }

        /// <summary>
        /// Maps the Icon to a MessageBoxIcon by Equals against the SystemIcons properties: Error or
        /// Hand give Error, Exclamation or Warning give Warning, Question gives Question. Only null
        /// gives None, and any icon equal to none of these falls through to Information.
        /// </summary>
        private static MessageBoxIcon ToBoxIcon(Icon NewIcon)
        {
            if (NewIcon == null) return MessageBoxIcon.None;
            if (NewIcon.Equals(SystemIcons.Error) || NewIcon.Equals(SystemIcons.Hand)) return MessageBoxIcon.Error;
            if (NewIcon.Equals(SystemIcons.Exclamation) || NewIcon.Equals(SystemIcons.Warning)) return MessageBoxIcon.Warning;
            if (NewIcon.Equals(SystemIcons.Question)) return MessageBoxIcon.Question;
            return MessageBoxIcon.Information;
        }
        #endregion

        #region 通知
        /// <summary>
        /// 通知メッセージ（OKのみ）
        /// </summary>
        public void MsgS(string Msg, Icon NewIcon = null, bool? WriteLog = null)
        {
            // The log entry is written before the modal window opens, so it exists even while the
            // user is still reading the message.
            MsgToLog(Msg, WriteLog);
            // Only OK is offered, so the returned button carries no information and is dropped.
            ShowMsgBox(Msg, new DialogButton[] { DialogButton.OK }, NewIcon, DialogButton.OK);
        }

        /// <summary>
        /// 見出し付きの通知メッセージ
        /// </summary>
        public void MsgS(string Msg, string Caption, Icon NewIcon, bool? WriteLog = null)
        {
            // Caption travels as ShowMsgBox's Header, so null shows the system name and an empty
            // string is shown as an empty title.
            MsgToLog(Msg, WriteLog);
            ShowMsgBox(Msg, new DialogButton[] { DialogButton.OK }, NewIcon, DialogButton.OK, Caption);
        }

        /// <summary>
        /// 見出し付きの通知メッセージ（アイコンなし）
        /// </summary>
        public void MsgS(string Msg, string Caption)
        {
            // Resolves to the four-parameter overload with no icon, and WriteLog stays null, so
            // the MsgSLog setting decides logging.
            MsgS(Msg, Caption, null);
        }

        /// <summary>
        /// DoShow が真なら通知、偽ならログにだけ残す
        /// </summary>
        public void MsgSW(bool DoShow, string Msg, Icon NewIcon = null)
        {
            // When DoShow is true, logging follows the setting inside MsgS. When it is false, the
            // text is always logged, whatever MsgSLog says.
            if (DoShow)
            {
                MsgS(Msg, NewIcon);
            }
            else
            {
                AppStartup.Log.Write(1, Msg, true);
            }
        }

        /// <summary>
        /// 通知してログにも残す
        /// </summary>
        public void MsgLog(string Msg)
        {
            // The null matches the Icon parameter and true the bool?, so this is the
            // three-parameter MsgS with logging forced on.
            MsgS(Msg, null, true);
        }

        /// <summary>
        /// ログに残さない通知
        /// </summary>
        public void MsgNoLog(string Msg, string Caption, Icon NewIcon)
        {
            // Passing false suppresses the log entry even when MsgSLog is on.
            MsgS(Msg, Caption, NewIcon, false);
        }

        /// <summary>
        /// 見出し付きの通知
        /// </summary>
        public void MsgT(string Msg, string Caption, Icon NewIcon, bool? WriteLog)
        {
            // A null caption is replaced here rather than in ShowMsgBox; an empty caption still
            // shows empty.
            MsgS(Msg, Caption ?? AppGlobals.MySystemName, NewIcon, WriteLog);
        }

        /// <summary>
        /// トランザクション終了後の通知
        /// </summary>
        public void MsgAfterTrans(string Msg)
        {
            // No transaction state is checked; this is a plain MsgS with no icon and
            // setting-driven logging.
            MsgS(Msg);
        }

        /// <summary>
        /// Windows標準のメッセージボックス（OKのみ）
        /// </summary>
        public void MsgBox(string Msg, Icon NewIcon = null)
        {
            // null lets the MsgSLog setting decide, as for MsgS.
            MsgToLog(Msg, null);
            // Calls MessageBox.Show directly rather than going through InputQuery, so whatever
            // that path does for automatic runs does not apply here.
            MessageBox.Show(Msg, AppGlobals.MySystemName, MessageBoxButtons.OK, ToBoxIcon(NewIcon));
        }

        /// <summary>
        /// 終了メッセージ。ChgStr が無ければ AppGlobals.EndMsg を出す
        /// </summary>
        public void MsgEnd(string ChgStr = null, Icon NewIcon = null, bool? WriteLog = null)
        {
            // Only null selects EndMsg; an empty ChgStr shows an empty message.
            MsgS(ChgStr ?? AppGlobals.EndMsg, NewIcon, WriteLog);
        }

        /// <summary>
        /// エラー内容の表示
        /// </summary>
        public void ErrMsg(string Msg, string Title, Icon NewIcon, bool WriteLog)
        {
            // WriteLog is a plain bool here, so the MsgSLog setting never applies: false never
            // logs and true always does.
            MsgToLog(Msg, WriteLog);
            // A Title that TextExtensions.isNull accepts becomes null, so ShowMsgBox shows the
            // system name instead of a blank title.
            ShowMsgBox(Msg, new DialogButton[] { DialogButton.OK }, NewIcon, DialogButton.OK, TextExtensions.isNull(Title) ? null : Title);
        }

        /// <summary>
        /// 閉じ残しのエラー表示を閉じる。ErrMsg はモーダルで出すので閉じ残しは無い
        /// </summary>
        public void CloseErrMsg()
        {
        }

        /// <summary>
        /// 改行の数
        /// </summary>
        public int CrLfCount(string Msg)
        {
            // Input that isNull accepts counts as zero lines.
            if (TextExtensions.isNull(Msg)) return 0;
            int n = 0;
            // Ordinal search for the two-character pair only, so a lone "\n" or "\r" is not
            // counted. Example: for "a\r\nb\r\n" the first hit is at 1, the search from 3 hits 4,
            // and the search from 6 finds nothing, giving 2.
            int p = Msg.IndexOf("\r\n", StringComparison.Ordinal);
            while (p >= 0)
            {
                n++;
                // Restarting at p + 2 steps past the pair just found, so "\r\n\r\n" counts as 2
                // and no pair is counted twice.
                p = Msg.IndexOf("\r\n", p + 2, StringComparison.Ordinal);
            }
            return n;
        }
        #endregion

        #region フッター
        /// <summary>
        /// フッター（ステータスバー）の左にメッセージを出す
        /// </summary>
        public void MsgF(StatusStrip Footer, string Msg)
        {
            // A missing footer is silently ignored, so callers may pass null when a form has no
            // status bar.
            if (Footer == null) return;
            // ProgressStatusStrip has its own fLabel1 for the message; any other StatusStrip uses
            // its first item.
            if (Footer is ProgressStatusStrip)
            {
                ((ProgressStatusStrip)Footer).fLabel1.Text = Msg;
            }
            else if (Footer.Items.Count > 0)
            {
                // A StatusStrip with no items gets no text, but it is still updated below.
                Footer.Items[0].Text = Msg;
            }
            // Update repaints at once, so the text appears even while the UI thread is busy with
            // long synchronous work.
            Footer.Update();
        }

        /// <summary>
        /// フッターのメッセージを消す
        /// </summary>
        public void MsgFClear(StatusStrip Footer)
        {
            // Clearing is just writing an empty string through the same path, including the
            // repaint.
            MsgF(Footer, "");
        }

        /// <summary>
        /// 一括処理中はフッターとログへ、それ以外は通知メッセージで出す
        /// </summary>
        public void MsgIkkatu(StatusStrip Footer, bool IkkatuMode, string Msg, Icon NewIcon = null)
        {
            // Batch mode keeps modal windows from stopping the run: the message goes to the footer
            // and the log instead.
            if (IkkatuMode)
            {
                // The footer is one line, so each line break becomes a space. Example:
                // "Line1\r\nLine2" shows as "Line1 Line2", while the log keeps the original text.
                MsgF(Footer, Msg.Replace("\r\n", " "));
                // Written whatever MsgSLog says.
                AppStartup.Log.Write(1, Msg, true);
            }
            else
            {
                MsgS(Msg, NewIcon);
            }
        }
        #endregion

        #region 確認
        /// <summary>
        /// はい／いいえの確認。はいで真
        /// </summary>
        public bool MsgDlg(string Msg, Icon Ret = null)
        {
            // Confirmations never call MsgToLog, so they leave no log entry. The default button is
            // Yes, from ShowMsgBox's default.
            return ShowMsgBox(Msg, new DialogButton[] { DialogButton.Yes, DialogButton.No }, Ret) == DialogButton.Yes;
        }

        /// <summary>
        /// 件数付きの確認
        /// </summary>
        public bool MsgDlg(string Msg, string KensuStr, Icon NewIcon = null)
        {
            // Adds a line break, the text of MessageTranslator.TransMsg(31009), then KensuStr.
            // Example: Msg "Delete?" with KensuStr "12" becomes "Delete?", a new line, that text,
            // and "12".
            return MsgDlg(Msg + "\r\n" + MessageTranslator.TransMsg(31009) + KensuStr, NewIcon);
        }

        /// <summary>
        /// 見出し付きの確認。DefBtn が Button2 なら「いいえ」が既定
        /// </summary>
        public bool MsgDlg(string Title, Icon NewIcon, int MsgType, string Msg, MessageBoxDefaultButton DefBtn)
        {
            // The title goes into the body above a blank line rather than into the window header,
            // which stays the system name.
            string s = TextExtensions.isNull(Title) ? Msg : Title + "\r\n\r\n" + Msg;
            // Only Button2 makes No the default; Button1, Button3 or any other value give Yes.
            return ShowMsgBox(s, new DialogButton[] { DialogButton.Yes, DialogButton.No }, NewIcon,
                DefBtn == MessageBoxDefaultButton.Button2 ? DialogButton.No : DialogButton.Yes) == DialogButton.Yes;
        }

        /// <summary>
        /// 「いいえ」が既定の確認
        /// </summary>
        public bool MsgDlgNo(string Msg, Icon NewIcon = null)
        {
            // Same Yes/No window as MsgDlg, but No is the default.
            return ShowMsgBox(Msg, new DialogButton[] { DialogButton.Yes, DialogButton.No }, NewIcon, DialogButton.No) == DialogButton.Yes;
        }

        /// <summary>
        /// DoShow が真なら確認、偽ならログに残して真を返す
        /// </summary>
        public bool MsgDlgSW(bool DoShow, string Msg, Icon NewIcon = null)
        {
            // Shown confirmations follow MsgDlg and are not logged.
            if (DoShow)
            {
                return MsgDlg(Msg, NewIcon);
            }
            // When not shown, the text is logged and true is returned, so the caller proceeds as
            // if the user had answered Yes.
            AppStartup.Log.Write(1, Msg, true);
            return true;
        }

        /// <summary>
        /// MsgDlgSW の「いいえ」既定版
        /// </summary>
        public bool MsgDlgSwYesNo(bool DoShow, string Msg, Icon NewIcon = null)
        {
            // Same switch as MsgDlgSW, but the shown window defaults to No.
            if (DoShow)
            {
                return MsgDlgNo(Msg, NewIcon);
            }
            // As in MsgDlgSW, the hidden case logs and counts as Yes.
            AppStartup.Log.Write(1, Msg, true);
            return true;
        }

        /// <summary>
        /// ログに残さない確認。StopTimer を表示中止めておく
        /// </summary>
        public bool MsgDlgNL(string Msg, System.Timers.Timer StopTimer = null)
        {
            // Remembers whether the timer was actually running, so a timer that was already
            // stopped is not started afterwards.
            bool enabled = StopTimer != null && StopTimer.Enabled;
            // Disabling a System.Timers.Timer stops its Elapsed events while the user is deciding.
            if (enabled) StopTimer.Enabled = false;
            try
            {
                // MsgDlg never logs, which is what gives this method its no-log behaviour.
                return MsgDlg(Msg);
            }
            finally
            {
                // Runs in finally, so the timer is restarted even if showing the window throws.
                if (enabled) StopTimer.Enabled = true;
            }
        }

        /// <summary>
        /// 二重確認。二度とも「はい」で真
        /// </summary>
        public bool MsgDbl(string Msg, Icon NewIcon = null)
        {
            // && short-circuits, so the second window appears only after a Yes. The second one
            // defaults to No, so confirming needs a deliberate Yes twice.
            return MsgDlg(Msg, NewIcon) && MsgDlgNo(Msg, NewIcon);
        }

        /// <summary>
        /// Windows標準のメッセージボックスでの確認
        /// </summary>
        public bool MsgDlgBox(string Msg)
        {
            // Standard box with a Question icon and the first button, Yes, as default.
            return MessageBox.Show(Msg, AppGlobals.MySystemName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Windows標準のメッセージボックスでの二重確認
        /// </summary>
        public bool MsgDblBox(string Msg)
        {
            // The second box appears only after a Yes, with a Warning icon and Button2, No, as its
            // default.
            return MsgDlgBox(Msg)
                && MessageBox.Show(Msg, AppGlobals.MySystemName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>
        /// はい／いいえ／中止
        /// </summary>
        public DialogButton MsgDlg3(string Msg, Icon NewIcon = null, bool WriteLog = false)
        {
            // true forces a log entry, but false becomes null rather than false, so the MsgSLog
            // setting can still log it.
            MsgToLog(Msg, WriteLog ? (bool?)true : null);
            // Default is Yes; Abort is returned as is, so callers must handle three outcomes.
            return ShowMsgBox(Msg, new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Abort }, NewIcon);
        }

        /// <summary>
        /// はい／いいえ／無視
        /// </summary>
        public DialogButton MsgDlg3Musi(string Msg)
        {
            // No icon, no logging, default Yes.
            return ShowMsgBox(Msg, new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Ignore }, null);
        }

        /// <summary>
        /// はい／いいえ／無視／中止
        /// </summary>
        public DialogButton MsgDlg4(string Msg)
        {
            // Four outcomes, default Yes, no icon and no logging.
            return ShowMsgBox(Msg, new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Ignore, DialogButton.Abort }, null);
        }

        /// <summary>
        /// 指定のボタンで確認し、押されたボタンを返す
        /// </summary>
        public DialogButton MsgBtns(string Msg, DialogButton[] Btns, Icon NewIcon = null)
        {
            // The first button is the default. A null array throws NullReferenceException and an
            // empty one IndexOutOfRangeException before any window opens.
            return ShowMsgBox(Msg, Btns, NewIcon, Btns[0]);
        }

        /// <summary>
        /// 指定のボタンで確認し、押されたボタンを返す
        /// </summary>
        public DialogButton MsgDlgManual(string Msg, DialogButton[] Btns, Icon NewIcon = null)
        {
            // Same behaviour as MsgBtns, including the exceptions on a null or empty array.
            return ShowMsgBox(Msg, Btns, NewIcon, Btns[0]);
        }

        /// <summary>
        /// 指定のボタン（無指定は はい／いいえ）で確認し、押されたボタンを返す
        /// </summary>
        public DialogButton MsgDlgManual2(string Msg, DialogButton[] Btns = null, Icon Ret = null)
        {
            // Only null is replaced with Yes/No; an empty array still throws at Btns[0].
            if (Btns == null) Btns = new DialogButton[] { DialogButton.Yes, DialogButton.No };
            return ShowMsgBox(Msg, Btns, Ret, Btns[0]);
        }

        /// <summary>
        /// 処理を中止するかの確認。「はい」で真（中止）
        /// </summary>
        public bool JobCancel(string Msg, Icon NewIcon)
        {
            // Yes, the default, means cancel, so pressing the default button stops the job.
            return MsgDlg(Msg, NewIcon);
        }

        /// <summary>
        /// 処理をやり直すかの確認。「はい」で真
        /// </summary>
        public bool JobRetry(string Msg, Icon NewIcon)
        {
            // Yes, the default, means retry.
            return MsgDlg(Msg, NewIcon);
        }

        /// <summary>
        /// 画面・項目ごとの通知。分類(PGMID,CTG)付きでログにも残す
        /// </summary>
        public void MsgCheck(string PGMID, string CTG, string Msg, Icon NewIcon = null, bool WriteLog = false)
        {
            // Uses the Log.Write overload that records PGMID and CTG with the text. WriteLog true
            // forces the entry, otherwise MsgSLog decides.
            if (WriteLog || AppStartup.Network.MsgSLog)
            {
                AppStartup.Log.Write(1, PGMID, CTG, Msg, true);
            }
            // Same OK-only window as MsgS, with the system name as header.
            ShowMsgBox(Msg, new DialogButton[] { DialogButton.OK }, NewIcon, DialogButton.OK);
        }

        /// <summary>
        /// 画面・項目ごとの確認。分類(PGMID,CTG)付きでログにも残す。「はい」で真
        /// </summary>
        public bool MsgCheck3(string PGMID, string CTG, string Msg, Icon NewIcon = null, bool WriteLog = false)
        {
            // Same classified logging rule as MsgCheck, applied before the question is shown.
            if (WriteLog || AppStartup.Network.MsgSLog)
            {
                AppStartup.Log.Write(1, PGMID, CTG, Msg, true);
            }
            // Default Yes; any other button, including one from an automatic close, gives false.
            return ShowMsgBox(Msg, new DialogButton[] { DialogButton.Yes, DialogButton.No }, NewIcon) == DialogButton.Yes;
        }

        /// <summary>
        /// DoShow が真なら MsgCheck、偽ならログにだけ残す
        /// </summary>
        public void MsgCheckLog(bool DoShow, string PGMID, string CTG, string Msg)
        {
            // The shown branch uses MsgCheck's default icon and WriteLog, so logging there follows
            // MsgSLog.
            if (DoShow)
            {
                MsgCheck(PGMID, CTG, Msg);
            }
            else
            {
                // In the hidden branch the classified entry is always written.
                AppStartup.Log.Write(1, PGMID, CTG, Msg, true);
            }
        }

        /// <summary>
        /// DoShow が真なら MsgCheck3、偽ならログに残して真を返す
        /// </summary>
        public bool MsgCheck3Log(bool DoShow, string PGMID, string CTG, string Msg)
        {
            // The shown branch returns the user's answer.
            if (DoShow)
            {
                return MsgCheck3(PGMID, CTG, Msg);
            }
            // In the hidden branch the entry is logged and true is returned, as if the user had
            // confirmed.
            AppStartup.Log.Write(1, PGMID, CTG, Msg, true);
            return true;
        }
        #endregion

        #region 入力
        /// <summary>
        /// 文字列を1つ入力させる。実行で真
        /// </summary>
        public bool InputQuery(string Caption, string Msg, ref string Value, Icon NewIcon = null, bool WriteLog = true)
        {
            // Result receives the entered text, read below only after OK.
            TResultRc Result;
            // TIQType.Txt asks for a one-line text box pre-filled with Value, and WriteLog is
            // passed on to the form.
            DialogButton btn = InputQuery(Caption, "", new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, "", Msg, Value, TIQType.Txt, out Result, NewIcon, WriteLog);
            // Cancel or any other button returns false and leaves Value as it was.
            if (btn == DialogButton.OK)
            {
                Value = Result.ResultStr;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 項目の配列で入力させる
        /// </summary>
        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, InputQueryRequest[] Items, out TResultRc[] Result, Icon _Icon = null)
        {
            // Yes is passed as the default button whatever Btns contains.
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, Items, _Icon, DialogButton.Yes);
            // The form is shown via ShowInputQuery, which also receives the button list.
            DialogButton btn = ShowInputQuery(dsp, Btns);
            // ResultAry is read whatever button was pressed, so callers must check the returned
            // button before trusting the values.
            Result = dsp.ResultAry;
            return btn;
        }

        /// <summary>
        /// 7項目で入力させる
        /// </summary>
        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _Title4, string _Msg4, object _Def4, TIQType _IQType4, string _Title5, string _Msg5, object _Def5, TIQType _IQType5, string _Title6, string _Msg6, object _Def6, TIQType _IQType6, string _Title7, string _Msg7, object _Def7, TIQType _IQType7, out TResultRc[] Result, Icon _Icon = null)
        {
            // Each InputQueryRequest gets an empty property name; otherwise the seven
            // title/message/default/type groups are passed in order.
            return InputQuery(Header, HeaderTitle, Btns, new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, ""), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, ""), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, ""), new InputQueryRequest(_Title4, _Msg4, _Def4, _IQType4, ""), new InputQueryRequest(_Title5, _Msg5, _Def5, _IQType5, ""), new InputQueryRequest(_Title6, _Msg6, _Def6, _IQType6, ""), new InputQueryRequest(_Title7, _Msg7, _Def7, _IQType7, "") }, out Result, _Icon);
        }

        /// <summary>
        /// 7項目（設定名付き）で入力させる
        /// </summary>
        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _PropertyName1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _PropertyName2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _PropertyName3, string _Title4, string _Msg4, object _Def4, TIQType _IQType4, string _PropertyName4, string _Title5, string _Msg5, object _Def5, TIQType _IQType5, string _PropertyName5, string _Title6, string _Msg6, object _Def6, TIQType _IQType6, string _PropertyName6, string _Title7, string _Msg7, object _Def7, TIQType _IQType7, string _PropertyName7, out TResultRc[] Result, Icon _Icon = null)
        {
            // Same as the previous overload, but each item carries its own property name.
            return InputQuery(Header, HeaderTitle, Btns, new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, _PropertyName1), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, _PropertyName2), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, _PropertyName3), new InputQueryRequest(_Title4, _Msg4, _Def4, _IQType4, _PropertyName4), new InputQueryRequest(_Title5, _Msg5, _Def5, _IQType5, _PropertyName5), new InputQueryRequest(_Title6, _Msg6, _Def6, _IQType6, _PropertyName6), new InputQueryRequest(_Title7, _Msg7, _Def7, _IQType7, _PropertyName7) }, out Result, _Icon);
        }

        /// <summary>
        /// ボタンを選ばせるメッセージ窓
        /// </summary>
        public DialogButton InputQuery(string Header, string Msg, DialogButton[] Btns, Icon NewIcon = null)
        {
            // An empty Header becomes null, so the system name is shown. The first button is the
            // default, and a null or empty Btns throws.
            return ShowMsgBox(Msg, Btns, NewIcon, Btns[0], TextExtensions.isNull(Header) ? null : Header);
        }

        /// <summary>
        /// 複数行の文字列を入力させる。実行で真
        /// </summary>
        public bool InputMemo(string Caption, string Msg, ref string Value, Icon NewIcon, bool WriteLog)
        {
            // Same flow as the one-line InputQuery, but TIQType.Memo asks for multi-line text.
            TResultRc Result;
            DialogButton btn = InputQuery(Caption, "", new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, "", Msg, Value, TIQType.Memo, out Result, NewIcon, WriteLog);
            if (btn == DialogButton.OK)
            {
                // Value changes only on OK.
                Value = Result.ResultStr;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 自動実行で、次に開く入力窓への指定を置く
        /// </summary>
        public void SetNextDlg(string NextDlg)
        {
            // Overwrites any earlier pending instruction; only one is held at a time.
            AppGlobals.AutoTask.InqStrs = NextDlg;
        }

        /// <summary>
        /// 自動実行の残り(Nokori)から「名前=コード」を1つ切り出す
        /// </summary>
        public void Kiridasi_AutoTask(out string UserName, out string UserCode, ref string Nokori)
        {
            // Nokori is passed by ref to both CutStr calls, so the "," cut works on what the "="
            // cut left. The name is upper-cased and the code keeps its case.
            UserName = CutStr("=", ref Nokori).ToUpper();
            UserCode = CutStr(",", ref Nokori);
        }
        #endregion

        #region 設定の説明
        /// <summary>
        /// 設定値の表示用文字列
        /// </summary>
        private string SetteiValStr(ConfigItem Set)
        {
            // Value wins and DefVal is the fallback; if both are null the result is an empty
            // string.
            object v = Set.Value ?? Set.DefVal;
            if (v == null) return "";
            // Precedence: a dictionary entry first, then ON/OFF for bools, then a list index, and
            // ConvS for everything else.
            if (Set.ddDict != null && Set.ddDict.ContainsKey(v)) return Set.ddDict[v];
            if (v is bool) return (bool)v ? "ON" : "OFF";
            // The range check keeps an out-of-range int from throwing. Example: with ddList
            // ["A","B","C"], 2 gives "C", while 5 falls through to ConvS(5).
            if (Set.ddList != null && v is int && (int)v >= 0 && (int)v < Set.ddList.Count) return Set.ddList[(int)v];
            return ConvS(v);
        }

        /// <summary>
        /// メッセージに「[設定名]＝値」を付ける。NewLine で改行してから付ける
        /// </summary>
        public string MakeSetteiMsg(string Msg, ConfigItem Set, bool ShowVal = true, bool NewLine = false)
        {
            // A null Set yields the title "[]" with no value, because the core method needs a
            // non-null Set to show one.
            return MakeSetteiMsg(Msg, Set == null ? "" : Set.Title, ShowVal, NewLine, Set);
        }

        /// <summary>
        /// メッセージに「[設定名]」を付ける
        /// </summary>
        public string MakeSetteiMsg(string Msg, string Title, bool NewLine = false)
        {
            // Passing no ConfigItem means no " = value" part, only the bracketed title.
            return MakeSetteiMsg(Msg, Title, false, NewLine, null);
        }

        /// <summary>
        /// Core builder shared by both public overloads.
        /// </summary>
        private string MakeSetteiMsg(string Msg, string Title, bool ShowVal, bool NewLine, ConfigItem Set)
        {
            string s = "[" + Title + "]";
            if (ShowVal && Set != null)
            {
                // Example: title "Copies" with value 2 gives "[Copies] = 2".
                s += " = " + SetteiValStr(Set);
            }
            // NewLine picks a line break or an empty string as the first argument to
            // BetweenAddStr, which joins Msg and the bracket text.
            return BetweenAddStr(NewLine ? "\r\n" : "", Msg, s);
        }

        /// <summary>
        /// 「[機能名] - [設定名]＝値」を付ける
        /// </summary>
        public string MakeSetteiMsg_withParent(string Msg, ConfigItem Set, bool ShowVal = true)
        {
            // Example: Msg "Check", parent function "Print", setting "Copies" with value 2: Msg
            // becomes "Check[Print] - " before the "[Copies] = 2" part is added.
            string p = Set != null && Set.ParentFnc != null ? "[" + Set.ParentFnc.Text + "] - " : "";
            return MakeSetteiMsg(Msg + p, Set, ShowVal);
        }

        /// <summary>
        /// 最上位からの機能の道筋を付けて「[機能] - ... [設定名]＝値」を付ける
        /// </summary>
        public string MakeSetteiMsg_withRoot(string Msg, ConfigItem Set, string AddStr = "", bool ShowVal = false)
        {
            // Unlike withParent, the value is hidden by default, and AddStr is appended after the
            // whole result.
            return MakeSetteiMsg(Msg + FuncPathStr(Set == null ? null : Set.ParentFnc), Set, ShowVal) + AddStr;
        }

        /// <summary>
        /// 最上位からの機能の道筋「[機能] - ...」を付ける
        /// </summary>
        public string MakeSetteiMsg_withRoot(string Msg, FuncItem Func, string AddStr = "", bool ShowVal = false)
        {
            // ShowVal is ignored, because no setting is involved.
            return Msg + FuncPathStr(Func) + AddStr;
        }

        /// <summary>
        /// 最上位（fcRoot）を除いた機能の道筋 " [A] - [B] -"
        /// </summary>
        private string FuncPathStr(FuncItem Func)
        {
            // Each step prepends the current function, so the path reads from top to bottom.
            // Example: fcRoot > Sales > Order, starting at Order, gives " [Sales] - [Order] -".
            string s = "";
            // The stop is by reference identity with fcRoot, not by text, and a chain that never
            // reaches it ends at the first null parent.
            while (Func != null && !ReferenceEquals(Func, AppStartup.FileLib.fcRoot))
            {
                s = " [" + Func.Text + "] -" + s;
                Func = Func.ParentFunc;
            }
            return s;
        }

        /// <summary>
        /// 入力範囲の説明 "(min～max)"
        /// </summary>
        public string NyuuryokuHaniStr(int InpMin, int InpMax)
        {
            // Uses a full-width tilde between the bounds. Example: 1 and 12 give "(1～12)".
            return "(" + InpMin.ToString() + "～" + InpMax.ToString() + ")";
        }

        /// <summary>
        /// Uses the setting's InpMin and InpMax; a null Set throws NullReferenceException.
        /// </summary>
        public string NyuuryokuHaniStr(ConfigItem Set)
        {
            return NyuuryokuHaniStr(Set.InpMin, Set.InpMax);
        }
        #endregion
    }
}
