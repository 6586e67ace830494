/*
 * Window and UI helpers for FormManager. They show a panel inside its host form, open the log and
 * Q&A views, tint menu controls, test which forms are open or visible, and close forms in bulk.
 * They also build SQL from a DataEntryForm's active query, and apply the system font name and
 * sizes recursively through control trees, tool strips and context menus. CheckShuuchuuReading
 * gates tasks while a reading run is active, and MentFormClosing handles pending data and saves
 * the selected tab and window position at close. CaleCheck verifies calendar rows and opens the
 * calendar form when they fall short, with most state read from and written to AppGlobals,
 * AppStartup and the MainForm singletons.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
    public partial class FormManager {
        /// <summary>
        /// Shows the form that hosts pnl, sized to the panel, and returns that form. The order
        /// matters: ClientSize is taken from pnl.Width and pnl.Height before Dock = Fill, which
        /// would otherwise make the panel take the form's size. If anything throws, for example
        /// when pnl has no parent form and Frm is null, the error is shown rather than rethrown and
        /// null is returned. With Modal true the call blocks until the dialog closes, and the form
        /// is still returned afterwards.
        /// </summary>
        public Form EnvPnlShow(Control pnl, Form MDIParentForm, IWin32Window OyaFrm, bool Modal = false) {
            Form retForm = null;
            try {
                Form Frm = pnl.FindForm();
                Frm.WindowState = FormWindowState.Normal;
                pnl.Visible = true;
                pnl.BringToFront();
                Frm.ClientSize = new System.Drawing.Size(pnl.Width, pnl.Height);
                pnl.Location = new System.Drawing.Point(0, 0);
                pnl.Dock = DockStyle.Fill;
                // A TransactionPanel's own close button is hidden when it is shown this way.
                if (pnl is TransactionPanel) {
                    ((TransactionPanel)pnl).BtnClose.Visible = false;
                }
                Frm.BringToFront();
                if (Modal) Frm.ShowDialog(OyaFrm);
                else Frm.Show();
                retForm = Frm;
            } catch (Exception ex) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30375), ex);
            }
            return retForm;
        }
        public void ShowErrLogVw(bool DoOpen = false) {
            // Opens the log view only when a log or error entry has been written, or when DoOpen
            // forces it. Both flags are cleared first, so the next call opens the view only after
            // new writes.
            if ((AppGlobals.LogWritten || AppGlobals.ErrWritten) | DoOpen) {
                AppGlobals.LogWritten = false;
                AppGlobals.ErrWritten = false;
                FormShow(LogViewForm.ViewType, null, "", AppStartup.FileLib.fcXLogVw, MainForm2.Instance);
            }
        }
        /// <summary>
        /// Opens the log view with no extra filter and leaves the written flags as they are.
        /// </summary>
        public void ShowLogVw() {
            FormShow(LogViewForm.ViewType, null, "", AppStartup.FileLib.fcXLogVw, MainForm2.Instance);
        }
        public void ShowLogVw_ShiboriErr() {
            // Runs only when IsRenzoku is false and at least one error was logged. ErrLogCount is
            // reset at the end so the same errors do not trigger the view again.
            if (!AppStartup.Err.IsRenzoku && AppStartup.Log.ErrLogCount > 0) {
                // A visible log view that already has a query is refreshed in place instead of
                // opening another view with a new filter.
                if (TextExtensions.isNotNull(LogViewForm.Frm) && LogViewForm.Frm.Visible && TextExtensions.isNotNull(LogViewForm.Frm.MainDh.LinkSQL)) {
                    LogViewForm.Frm.Redisplay(0);
                } else {
                    // The filter keeps rows whose KUBU is ERR, whose PROCNUM is at least this
                    // process's number, and whose INPUTUSER is the current user, with the text
                    // values passed through MojiIns.
                    FormShow(LogViewForm.ViewType, null, " KUBU=" + AppStartup.LedgerDb.MojiIns("ERR".ToUpper()) + " and PROCNUM>=" + AppStartup.Log.ProcessNum + " and INPUTUSER=" + AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID), AppStartup.FileLib.fcXLogVw, MainForm2.Instance);
                }
                AppStartup.Log.ErrLogCount = 0;
            }
        }
        public void ShowUserQA() {
            FormShow(NoteEditorForm.FormType, null, "", AppStartup.FileLib.fcXQaVw, MainForm2.Instance);
        }
        /// <summary>
        /// Marks a menu control as opened through its text colour; null and TreeView are ignored.
        /// The checks run in order, so a FlatButton gets the child-opened colour before the general
        /// Control branch is tried. A MacroButton reaches its own branch only if it is not a
        /// Control.
        /// </summary>
        public void SetMenuControlOpendColor(object cnt) {
            if (cnt == null || cnt is TreeView) return;

            if (cnt is FlatButton) {
                ((FlatButton)cnt).ForeColor = AppGlobals.ChildOpendFontColor;
            } else if (cnt is Control) {
                ((Control)cnt).ForeColor = AppGlobals.MyBtnOpendColor;
                ((Control)cnt).Refresh();
            } else if (cnt is MacroButton) {
                ((MacroButton)cnt).ForeColor = System.Drawing.Color.Green;
            }
        }
        /// <summary>
        /// Restores closed colours only for FlatButton, Button, MenuButton and MacroButton. Any
        /// other Control keeps whatever colour it has.
        /// </summary>
        public void SetMenuControlClosedColor(object cnt) {
            if (cnt == null || cnt is TreeView) return;

            if (cnt is FlatButton) {
                ((FlatButton)cnt).ForeColor = AppGlobals.ChildFontColor;
            } else if (cnt is Button || cnt is MenuButton) {
                ((Control)cnt).ForeColor = AppGlobals.MenuBtnFontColor;
            } else if (cnt is MacroButton) {
                ((MacroButton)cnt).ForeColor = SystemColors.ControlText;
            }
        }
        /// <summary>
        /// True for a non-null control that has not been disposed; visibility is not checked.
        /// </summary>
        public bool Created(Control cnt) {
            return cnt != null && !cnt.IsDisposed;
        }
        public bool Appeared(Control cnt) {
            bool ret = false;
            // With ViewStyle 1 a control counts as appeared when it exists, is not disposed and is
            // Visible. Otherwise only a DataEntryForm or BaseDockForm2 found in
            // Application.OpenForms counts, and every other control type yields false.
            if (AppStartup.Network.ViewStyle == 1) {
                ret = cnt != null && !cnt.IsDisposed && cnt.Visible;
            } else if (cnt != null && !cnt.IsDisposed) {
                foreach (Form form in Application.OpenForms) {
                    if (form is DataEntryForm || form is BaseDockForm2) {
                        if (cnt is DataEntryForm || cnt is BaseDockForm2) {
                            if (form == cnt) {
                                ret = true;
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        public string GetSQLStr(DataEntryForm Frm, out string SelectStr, out string FromStr, out string WhereStr) {
            // Copies the active data handler's select, from and where parts into the out
            // parameters and returns the where part with a leading space. This happens when the
            // form has appeared or TeikeiReadMode is on; otherwise every output is empty.
            if (Appeared(Frm) || AppGlobals.TeikeiReadMode) {
                SelectStr = Frm.ActiveDh.SelectActStr;
                FromStr = Frm.ActiveDh.FromActStr;
                WhereStr = Frm.ActiveDh.WhereActStr;
                // When RecordCount_Old is 0 the where part is dropped, so the query covers all
                // rows.
                if (Frm.ActiveDh.Database.RecordCount_Old == 0) WhereStr = "";
                // A where part containing 1=2 is dropped, and one lacking the WHERE keyword gets
                // it prefixed. For example, CODE=1 becomes " where CODE=1" and the method returns
                // "  where CODE=1".
                if (WhereStr.Contains("1=2")) {
                    WhereStr = "";
                } else if (TextExtensions.isNotNull(WhereStr) && !WhereStr.ToUpper().Contains("WHERE")) {
                    WhereStr = " where " + WhereStr;
                }
                // An empty where part means no filter, so the user is asked to confirm; a no
                // answer leads to AppStartup.Err.Exit with the message.
                if (TextExtensions.isNull(WhereStr) && !appHelper.MsgDlg(MessageTranslator.TransMsg(30376), null)) AppStartup.Err.Exit(MessageTranslator.TransMsg(1872));
				
                return " " + WhereStr;
            } else {
                SelectStr = "";
                FromStr = "";
                WhereStr = "";
                return "";
            }
        }
        /// <summary>
        /// Returns a DataRowEditor loaded from VHtpTbl rows (alias vht) joined to the form's
        /// current source on PORDER, PEDA and WCODE. The rows are narrowed by the form's where part
        /// and by SelectedDataWhereStr, and ordered by CODE and HOKAN. The WHERE refers to alias s,
        /// so the FROM text from GetFromStr must supply that alias. tName is set to VHtpTbl.
        /// </summary>
        public DataRowEditor MakeVHtmpData(DataEntryForm Frm, string SelectedDataWhereStr) {
            string SelectStr;
            string FromStr;
            string WhereStr;
            // Only the out values are used; the returned string is not.
            GetSQLStr(Frm, out SelectStr, out FromStr, out WhereStr);
            FromStr = sqlHelper.SQL.GetFromStr(FromStr, false);
            WhereStr = sqlHelper.SQL.GetWhereStr(WhereStr);
            // Bare PORDER= and PEDA= in the selection filter are qualified with vht so they point
            // at the VHtpTbl columns and not the joined source. For example, PORDER=5 becomes
            // vht.PORDER=5.
            SelectedDataWhereStr = SelectedDataWhereStr.Replace("PORDER=", "vht.PORDER=");
            SelectedDataWhereStr = SelectedDataWhereStr.Replace("PEDA=", "vht.PEDA=");
            string subWhereSelectStr = "";
            string subWhereSelectStr2 = "";
            // With PrintSagyKout set, a second branch is unioned in. It takes VDnpTbl rows with
            // DESNAME KOUTEI and nonzero KBAN that match the form's rows by PORDER and PEDA. It
            // then adds the VHtpTbl rows that match those rows by PORDER, PEDA and WCODE.
            if (AppStartup.Network.PrintSagyKout) {
                subWhereSelectStr = "select k.* from " + AppStartup.VDnpTbl + " k," +
                    "(" + SelectStr + " from " + FromStr + " where " + WhereStr + ") vd" +
                    " where k.PORDER=vd.PORDER" +
                    " and k.PEDA=vd.PEDA" +
                    " and k.DESNAME='KOUTEI' and k.KBAN<>0 ";
                // The branch starts with a line break and union, so it can be appended straight
                // after the main select inside the outer parentheses.
                subWhereSelectStr2 = "\r\nunion\r\n" + "select vht.* " +
                    "from " + AppStartup.VHtpTbl + " vht " +
                    ", (" + subWhereSelectStr + ") ss " +
                    sqlHelper.BetweenAnd("where vht.PORDER=ss.PORDER" +
                    " and vht.PEDA=ss.PEDA" +
                    " and vht.WCODE=ss.WCODE ", SelectedDataWhereStr);
            }
            var MMb = new DataRowEditor();
            var SelectSQL = "select vht.*";
            var FromSQL = "from " + AppStartup.VHtpTbl + " vht , " + FromStr;
            var WhereSQL = "where vht.PORDER=s.PORDER and vht.PEDA=s.PEDA and vht.WCODE=s.WCODE" + sqlHelper.SQL.AndPlus(WhereStr);
            WhereSQL = sqlHelper.BetweenAnd(WhereSQL, SelectedDataWhereStr);
            var OrderBySQL = " order by v.CODE,v.HOKAN";
            // The main select and the optional union are wrapped as derived table v, so one ORDER
            // BY applies to both branches.
            var sql = "select * from (" + appHelper.BetweenAddStr(" \r\n ", SelectSQL, FromSQL, WhereSQL) + subWhereSelectStr2 + ") v " + OrderBySQL;
            MMb.GetSQL(sql);
            MMb.tName = AppStartup.VHtpTbl;
            return MMb;
        }
        /// <summary>
        /// Gives one grid column a font with the grid's default family and style at size fs; the
        /// grid's own default font is unchanged.
        /// </summary>
        public void SetFontSize(System.Windows.Forms.DataGridViewColumn cnt, float fs, DataGridView g) {
            cnt.DefaultCellStyle.Font = new Font(
                g.DefaultCellStyle.Font.FontFamily,
                fs,
                g.DefaultCellStyle.Font.Style);
        }
        /// <summary>
        /// Applies the system font name first, keeping size, style and unit, then sizes the
        /// control. fs2 is used for grids and tree views and fs for everything else, and a size of
        /// 1 or less means leave as is. EditDbControl gets only the font name. Grids also scale the
        /// row template height by FontSizeRatioData: a height of 22 with a ratio of 1.2 gives 26.4,
        /// which Convert.ToInt32 rounds to 26.
        /// </summary>
        public void SetFontSize(Control cnt, float fs, float fs2) {
            if (TextExtensions.isNotNull(AppGlobals.FontNameSys)) {
                cnt.Font = new Font(AppGlobals.FontNameSys, cnt.Font.Size, cnt.Font.Style, cnt.Font.Unit);
            }
            if (cnt is EditDbControl) return;
            if (fs2 > 1f) {
                if (cnt is EnhancedGrid || cnt is SettingsGridView || cnt is DataGridView) {
                    cnt.Font = new Font(cnt.Font.FontFamily, fs2, cnt.Font.Style);
                    ((DataGridView)cnt).RowTemplate.Height = System.Convert.ToInt32(((DataGridView)cnt).RowTemplate.Height * AppGlobals.FontSizeRatioData);
                    // Returning here skips the fs step below, so the grid keeps size fs2.
                    return;
                } else if (cnt is TreeView) {
                    cnt.Font = new Font(cnt.Font.FontFamily, fs2, cnt.Font.Style);
                    return;
                }
            }
            // When fs2 is 1 or less, grids and tree views fall through to this line and take fs
            // like any other control.
            if (fs > 1f) cnt.Font = new Font(cnt.Font.FontFamily, fs, cnt.Font.Style);
        }
        public void SetFontSizeTS(ToolStripItem cnt, float fs) {
            if (TextExtensions.isNotNull(AppGlobals.FontNameSys)) {
                cnt.Font = new Font(AppGlobals.FontNameSys, cnt.Font.Size, cnt.Font.Style, cnt.Font.Unit);
            }
            // The threshold is checked before scaling. Teal items are then made 10% larger, so fs
            // 10 gives 11.
            if (fs <= 1f) return;
            if (cnt.ForeColor == System.Drawing.Color.Teal) {
                fs *= 1.1f;
            }
            cnt.Font = new Font(cnt.Font.FontFamily, fs, cnt.Font.Style);
        }
        /// <summary>
        /// Recurses through every drop-down level so nested items get the same name and size. Each
        /// drop-down item is cast to MacroMenuItem, so these menus are expected to hold only that
        /// type.
        /// </summary>
        public void SetFontSizeM(MacroMenuItem cnt, float fs) {
            if (TextExtensions.isNotNull(AppGlobals.FontNameSys)) {
                cnt.Font = new Font(AppGlobals.FontNameSys, cnt.Font.Size, cnt.Font.Style, cnt.Font.Unit);
            }
            if (fs > 1f) cnt.Font = new Font(cnt.Font.FontFamily, fs, cnt.Font.Style);
            foreach (MacroMenuItem itm in cnt.DropDownItems) {
                SetFontSizeM(itm, fs);
            }
        }
        /// <summary>
        /// Sizes the context menu itself, then hands each item to SetFontSizeM for its subtree.
        /// </summary>
        public void SetFontSizeCM(ContextMenuStrip cm, float fs) {
            if (TextExtensions.isNotNull(AppGlobals.FontNameSys)) {
                cm.Font = new Font(AppGlobals.FontNameSys, cm.Font.Size, cm.Font.Style, cm.Font.Unit);
            }
            if (fs > 1f) cm.Font = new Font(cm.Font.FontFamily, fs, cm.Font.Style);
            foreach (MacroMenuItem itm in cm.Items) {
                SetFontSizeM(itm, fs);
            }
        }

        /// <summary>
        /// Walks a control tree depth first: the control, its ToolStrip items, its context menu,
        /// then each child control. ToolStrip items and context menus take only fs, never fs2.
        /// Children of a SplitPanelControl are not visited, so its panes keep their fonts unless
        /// they are sized separately.
        /// </summary>
        public void SetFontSizeAll(Control cnt, float fs, float fs2) {
            SetFontSize(cnt, fs, fs2);

            if (cnt is ToolStrip) {
                foreach (ToolStripItem itm in ((ToolStrip)cnt).Items) {
                    SetFontSizeTS(itm, fs);
                }
            }
            if (cnt.ContextMenuStrip != null) {
                SetFontSizeCM(cnt.ContextMenuStrip, fs);
            }
            if (!(cnt is SplitPanelControl))
                foreach (Control ctrl in cnt.Controls) {
                    SetFontSizeAll(ctrl, fs, fs2);
                }
        }


        /// <summary>
        /// Decides how a task named by SyoriStr interacts with an active reading run. Returns false
        /// when no run is active, when the text matches one of the pass-through messages, or when
        /// the user agrees to end the reading. Returns true otherwise.
        /// </summary>
        public bool CheckShuuchuuReading(string SyoriStr) {
            string Msg = MessageTranslator.TransMsg(39221);
            bool Force = false;
            // && binds tighter than ||, so the timer is tested only when TranReadForm.MainForm
            // exists; ShuuchuuReading alone is enough to enter.
            if (AppGlobals.ShuuchuuReading || TextExtensions.isNotNull(TranReadForm.MainForm) && TranReadForm.MainForm.TimerTeik.Enabled) {
                // The matches use Pos on translated message text, so they depend on the current
                // language's wording appearing inside SyoriStr.
                if (TextExtensions.Pos(SyoriStr, MessageTranslator.TransMsg(39222)) >= 0) return false;
                if (TextExtensions.Pos(SyoriStr, MessageTranslator.TransMsg(44118)) >= 0) return false;
                if (TextExtensions.Pos(SyoriStr, MessageTranslator.TransMsg(39282)) >= 0) return false;
                if (TextExtensions.Pos(SyoriStr, ETeikForm.cEndAAct) >= 0 || TextExtensions.Pos(SyoriStr, MessageTranslator.TransMsg(30525)) >= 0) return false;
                if (TextExtensions.Pos(SyoriStr, ETeikForm.cStopTx) >= 0 || TextExtensions.Pos(SyoriStr, MessageTranslator.TransMsg(39212)) >= 0) {
                    // A yes answer clears ShuuchuuReading, stops the reader through its stop
                    // handler and returns false. A no answer leaves the reading running and sets
                    // Force.
                    if (appHelper.MsgDlgSwYesNo(!AppGlobals.AutoTask.On, Msg + "\r\n" + MessageTranslator.TransMsg(39223))) {
                        AppGlobals.ShuuchuuReading = false;
                        if (TextExtensions.isNotNull(TranReadForm.MainForm)) {
                            TranReadForm.MainForm.BtnStop_Click(null, null);
                        }
                        return false;
                    }
                    Force = true;
                } else if (TextExtensions.Pos(SyoriStr, MessageTranslator.TransMsg(39220)) >= 0) {
                    if (appHelper.MsgDlgSwYesNo(!AppGlobals.AutoTask.On, Msg + "\r\n" + MessageTranslator.TransMsg(39224))) {
                        AppGlobals.ShuuchuuReading = false;
                        if (TextExtensions.isNotNull(TranReadForm.MainForm)) {
                            TranReadForm.MainForm.BtnStop_Click(null, null);
                        }
                        return false;
                    }
                    Force = true;
                } else if (TextExtensions.Pos(SyoriStr, MessageTranslator.TransMsg(39215)) >= 0) {
                    // This branch asks through MsgDlg rather than MsgDlgSwYesNo, so the AutoTask
                    // switch is not passed.
                    if (appHelper.MsgDlg(Msg + "\r\n" + MessageTranslator.TransMsg(39225))) {
                        AppGlobals.ShuuchuuReading = false;
                        if (TextExtensions.isNotNull(TranReadForm.MainForm)) {
                            TranReadForm.MainForm.BtnStop_Click(null, null);
                        }
                        return false;
                    }
                    Force = true;
                } else {//該当しない実行中メッセージ
                    // The notice includes SyoriStr in brackets, and Force is set without asking.
                    appHelper.MsgS(Msg + "\r\n" + MessageTranslator.TransMsg(39226) + "\r\n" + MessageTranslator.TransMsg(28257) + "[" + SyoriStr + "]", System.Drawing.SystemIcons.Asterisk);
                    Force = true;
                }
            }
            return Force;
        }
        /// <summary>
        /// While reading, buttons in the normal font colour are tinted with the reading colour;
        /// afterwards those in the reading colour are reset. Only buttons two levels under each tab
        /// are reached.
        /// </summary>
        public void ChangeMenuBtnColor(bool Doing) {
            // Doing swaps the roles: fColor is the colour looked for and bColor the colour
            // written, so entering and leaving reading are inverse passes.
            Color bColor;
            Color fColor;
            if (Doing) {
                bColor = AppGlobals.ShuuchuuReadingBtnColor;
                fColor = AppGlobals.ChildFontColor;
            } else {
                bColor = AppGlobals.ChildFontColor;
                fColor = AppGlobals.ShuuchuuReadingBtnColor;
            }
            Action<Control> ccf = (a_ctrl) => {
                foreach (Control c in a_ctrl.Controls) {
                    foreach (Control c1 in c.Controls) {
                        if (c1 is Button) {
                            // Only an exact colour match changes, so buttons in any other colour
                            // keep it.
                            if (c1.ForeColor == fColor) c1.ForeColor = bColor;
                        }
                    }
                }
            };
            // tabTrVw is not passed, so its buttons are not recoloured.
            ccf.Invoke(MainForm6.Instance.tabMain);
            ccf.Invoke(MainForm6.Instance.tabMy);
            ccf.Invoke(MainForm6.Instance.tabEnv);
        }
        /// <summary>
        /// True when any open ProgressCounterForm is visible; a hidden counter does not count.
        /// </summary>
        public bool CheckCounterVisible() {
            for (int i1 = 0; i1 < Application.OpenForms.Count; i1++) {
                Form f = Application.OpenForms[i1];
                if (f is ProgressCounterForm && f.Visible) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when any open DataEntryForm has its DPnlTrans or BatchPanel visible.
        /// </summary>
        public bool CheckPnlTransPnlIkkatuVisible() {
            for (int i1 = 0; i1 < Application.OpenForms.Count; i1++) {
                Form f = Application.OpenForms[i1];
                if (f is DataEntryForm) {
                    if (((DataEntryForm)f).DPnlTrans.Visible || ((DataEntryForm)f).BatchPanel.Visible) {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Counts open forms minus frm, the two main forms and the three counters. For example, 7
        /// open forms that include both main forms, one counter and frm give 7 − 4 = 3. With frm
        /// null, only the fixed forms are excluded.
        /// </summary>
        public int OpenFromCount(Form frm = null) {
            int c = Application.OpenForms.Count;
            for (int i = 0; i < Application.OpenForms.Count; i++) {
                Form f = Application.OpenForms[i];
                if (f == frm ||
                  f == MainForm6.Instance ||
                  f == MainForm2.Instance ||
                  f == AppStartup.Counter ||
                  f == AppStartup.CounterForMemoryLib ||
                  f == AppStartup.CounterForETranRead) c--;
            }
            return c;
        }
        /// <summary>
        /// Stops both counters, then closes forms from the last index down, because closing removes
        /// forms from OpenForms and a forward loop would skip entries. It keeps frm, both main
        /// forms and every ProgressCounterForm, and closes ETeikForm.Current only when CloseETeik
        /// is true. Any exception returns false and leaves the remaining forms open.
        /// </summary>
        public bool CloseAllForm(Form frm, bool CloseETeik = true) {
            bool ret = true;
            try {
                AppStartup.Counter.Stop();
                AppStartup.CounterForETranRead.Stop();
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--) {
                    Form f = Application.OpenForms[i];
                    if (AppStartup.Network.ViewStyle == 1) {
                        f.Focus();
                    }
                    if (f == ETeikForm.Current) {
                        if (CloseETeik) f.Close();
                    } else if (f != frm && f != MainForm6.Instance && f != MainForm2.Instance && !(f is ProgressCounterForm))
                        f.Close();
                }
            } catch (Exception ee) {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Like CloseAllForm, but InputQueryForm instances are also kept, and one notice is shown
        /// before the first close when ShowMsg is set. A form can cancel its own closing, so a
        /// second pass looks for any form that should be gone. If one remains, its title is
        /// reported when ResultMsg is set and the method returns false.
        /// </summary>
        public bool CloseAllFormEx(Form frm, bool CloseETeik = true, bool ShowMsg = true, bool ResultMsg = true) {
            bool ret = true;
            bool ynShowMsg = true;
            try {
                AppStartup.Counter.Stop();
                AppStartup.CounterForETranRead.Stop();
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--) {
                    Form f = Application.OpenForms[i];
                    if ((f == ETeikForm.Current && CloseETeik) || (f != ETeikForm.Current && f != frm && f != MainForm6.Instance && f != MainForm2.Instance && !(f is ProgressCounterForm) && !(f is InputQueryForm))) {
                        if (ynShowMsg && ShowMsg) {
                            ynShowMsg = false;
                            appHelper.MsgS(MessageTranslator.TransMsg(35117));
                        }
                        if (AppStartup.Network.ViewStyle == 1) {
                            f.Focus();
                        }
                        // While a macro is being written, ETeikForm.Current is not closed even
                        // when CloseETeik is set.
                        if (!AppGlobals.WriteingMacro || f != ETeikForm.Current) f.Close();
                    }
                }
                // The check is skipped while writing a macro, because ETeikForm.Current stays open
                // then and would otherwise be reported.
                if (!AppGlobals.WriteingMacro) {
                    for (int i = Application.OpenForms.Count - 1; i >= 0; i--) {
                        Form f = Application.OpenForms[i];
                        if ((f == ETeikForm.Current && CloseETeik) || (f != ETeikForm.Current && f != frm && f != MainForm6.Instance && f != MainForm2.Instance && !(f is ProgressCounterForm) && !(f is InputQueryForm))) {
                            if (ResultMsg) {
                                appHelper.MsgS(MessageTranslator.TransMsg(34420) + f.Text + "\r\n" + MessageTranslator.TransMsg(34421));
                            }
                            return false;
                        }
                    }
                }
            } catch (Exception ee) {
                ret = false;
            }
            return ret;
        }
        public void SystemClose() {
            // Closes MainForm2 when the dock view style is active and that form exists; otherwise
            // it closes MainForm6.
            if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle && TextExtensions.isNotNull(MainForm2.Instance)) {
                MainForm2.Instance.Close();
            } else {
                MainForm6.Instance.Close();
            }
        }
        /// <summary>
        /// Closing-time checks followed by saving the selected tab and window position. Returns
        /// false with e.Cancel set only when the user chooses to go back to the parts screen; every
        /// other path returns true.
        /// </summary>
        public bool MentFormClosing(object sender, FormClosingEventArgs e) {
            // The No path returns before FormClosingChk is cleared, so these checks run again on
            // the next close attempt. After a completed pass they are skipped.
            if (FormClosingChk) {
                if (PartsStructureForm.Current != null && PartsStructureForm.Current.Visible) {
                    // Focusing and validating commits any pending edit in the parts form before
                    // the pending data is checked.
                    PartsStructureForm.Current.Focus();
                    PartsStructureForm.Current.Validate();
                }
                if (AllocationLine.ExistsMentData()) {
                    // During a forced shutdown no one is asked, and the condition is only logged.
                    if (AppGlobals.NowForceShutDown) {
                        AppStartup.Log.Write(1, AppGlobals.cPrtsChangedMsg + "\r\n\r\n" + MessageTranslator.TransMsg(45947) + "\r\n" + MessageTranslator.TransMsg(45948), true);
                    } else {
                        var r = appHelper.MsgDlg3Musi(AppGlobals.cPrtsChangedMsg + "\r\n\r\n" + MessageTranslator.TransMsg(28961) + "\r\n" + MessageTranslator.TransMsg(28257) + AppStartup.FileLib.fcMPrts.Text + MessageTranslator.TransMsg(28962) + "\r\n" + MessageTranslator.TransMsg(28963) + "\r\n" + MessageTranslator.TransMsg(19261) + "\r\n\r\n" +
                            appHelper.MakeSetteiMsg(MessageTranslator.TransMsg(38531), AppStartup.Network.PP.CanRemakeHikiOnSeiban24, true, true) +
                            appHelper.MakeSetteiMsg("", AppStartup.Network.PP.DoRemakeHikiKoSeiban1, true, true) + "\r\n\r\n" +
                            MessageTranslator.TransMsg(45949) + "\r\n" + MessageTranslator.TransMsg(45948));
                        // Yes reallocates from MentHikiList through SlipProcessor and continues
                        // closing. No cancels the close and opens the parts screen. Any other
                        // answer continues closing without reallocating.
                        if (r == DialogButton.Yes) {
                            var abj = new AlneNix.SlipProcessor(AppStartup.Network);
                            abj.MentHikiByPrtsCls(AllocationLine.MentHikiList);
                        } else if (r == DialogButton.No) {
                            e.Cancel = true;
                            MainForm6.Instance.btn_Click(AppStartup.FileLib.fcMPrts, null);
                            return false;
                        }
                    }
                }
                // If ContTbl has an abort-message row for the current user, the user is asked and
                // a yes runs MenuStopOtherStop_Click.
                if (AppStartup.ClientDb.ExistsSQL("select * from " + AppStartup.ContTbl + clipHelper.MakeSetWhere("ALL", AppStartup.Pipeline.AbortMsg.ParentFnc.Name, AppStartup.Pipeline.AbortMsg.Name, "TNet", AppGlobals.AttribType.sys, true) + " and INPUTUSER=" + clipHelper.MojiIns(AppGlobals.MyUserID))) {
									 if (appHelper.MsgDlg(MessageTranslator.TransMsg(39452))) {
										 MainForm6.Instance.MenuStopOtherStop_Click(sender, e);
									 }
								 }
            }
            FormClosingChk = false;
            // Tab and position are saved only for closes not caused by Application.Exit. The tab
            // is stored as 0 for tabMain, 1 for tabMy, 2 for tabTrVw and 3 for tabEnv, and any
            // other tab saves 0.
            if (e.CloseReason != CloseReason.ApplicationExitCall) {
                int tid = 0;
                if (MainForm6.Instance.tabC.SelectedTab == MainForm6.Instance.tabMain) {
                    tid = 0;
                } else if (MainForm6.Instance.tabC.SelectedTab == MainForm6.Instance.tabMy) {
                    tid = 1;
                } else if (MainForm6.Instance.tabC.SelectedTab == MainForm6.Instance.tabTrVw) {
                    tid = 2;
                } else if (MainForm6.Instance.tabC.SelectedTab == MainForm6.Instance.tabEnv) {
                    tid = 3;
                }
                clipHelper.SetInt(AppGlobals.MyUserID, MainForm6.Instance.cThisName, "OpenTabNum", "NONE", tid, AppGlobals.AttribType.prv);
                // Position is saved only in the Normal state, so a maximised or minimised window
                // leaves the last saved bounds in place.
                if (MainForm6.Instance.WindowState == FormWindowState.Normal) {
                    string wp = GetPositionString(MainForm6.Instance);
                    clipHelper.SetTxt(AppGlobals.MyUserID, MainForm6.Instance.cThisName, "FormPos", "Local", wp, AppGlobals.AttribType.prv);
                }
            }
            return true;
        }
        /// <summary>
        /// Refills the combo with the HOKAN values of ZaikTbl rows for Code. The list is cleared
        /// first and stays empty when no row matches. R.Free runs in finally, so it also runs when
        /// the query or Add throws.
        /// </summary>
        public void SetHokanInCombo(EditDbControl Combo, string Code) {
            var R = new StockEntity();
            try {
                Combo.EditDbCmb0.Items.Clear();
                if (R.GetSQL("select HOKAN from " + AppStartup.ZaikTbl + " where CODE=" + sqlHelper.MojiIns(Code))) {
                    do {
                        Combo.EditDbCmb0.Items.Add(R.Hokan);
                    } while (R.Next());
                }
            } finally {
                R.Free();
            }
        }
        /// <summary>
        /// Verifies calendar data in three steps and returns false at the first failure, usually
        /// after opening the calendar form. First, the current month must have a row with CALENO 0
        /// and CALES 0. Second, each month in the configured past-to-future range needs at least
        /// CalePowerCnt CALETYPE 3 rows. Third, the Seik calendar must be built or up to date.
        /// </summary>
        public bool CaleCheck(bool doMsg = true) {
            bool ret = true;
            string y6 = TextExtensions.Substr(AppGlobals.Today19S, 0, 6);
            if (sqlHelper.GetInt("select count(*) from " + AppStartup.CaleTbl + " where (CALENAME=" + sqlHelper.MojiIns(y6) + ")and(CALENO=0)and(CALES=0)") == 0) {
                appHelper.MsgS(MessageTranslator.TransMsg(44119) + y6);
                FormShow(CaleMakeForm.SelfType, null, "", AppStartup.FileLib.fcMCale, MainForm2.Instance);
                // With ViewStyle 0 the calendar form is made visible explicitly after FormShow.
                if (AppStartup.Network.ViewStyle == 0 && TextExtensions.isNotNull(CaleMakeForm.Instance)) CaleMakeForm.Instance.Visible = true;
                return false;
            }
            int maxCaleCnt = AppStartup.Network.CalePowerCnt;
            string AlertStr = "";
            string st = TextExtensions.Substr(appHelper.CalcYYMMDD(AppGlobals.Today19S, -AppStartup.Network.CalendarRangePastDays, ""), 0, 6);
            string en = TextExtensions.Substr(appHelper.CalcYYMMDD(AppGlobals.Today19S, AppStartup.Network.CalendarRangeFutureDays, ""), 0, 6);
            var El = new CalendarTable();
            // Lists months in range whose CALETYPE 3 count is below CalePowerCnt. With a limit of
            // 5, a month with 3 such rows is listed because 5 > 3. A month with no CALETYPE 3 rows
            // yields no subquery row and is not listed.
            if (El.GetSQL("select CALENAME from " + AppStartup.CaleTbl + " where CALENAME>=" + sqlHelper.MojiIns(st) + " and CALENAME<=" + sqlHelper.MojiIns(en) + " and " + (maxCaleCnt) +
                    ">(select count(c.CALENAME) from " + AppStartup.CaleTbl + " c where c.CALENAME=" + AppStartup.CaleTbl + ".CALENAME and c.CALETYPE=3 group by c.CALENAME) group by CALENAME")) {
                do {
                    AlertStr = appHelper.AddStrAfter(AlertStr, ", ", true) + El.CaleName;
                } while (El.Next());
                appHelper.MsgS(MessageTranslator.TransMsg(44120) + "\r\n\r\n    " + MessageTranslator.TransMsg(44121) + " = " + AlertStr);
                FormShow(CaleMakeForm.SelfType, null, "", AppStartup.FileLib.fcMCale, MainForm2.Instance);
                if (AppStartup.Network.ViewStyle == 0 && TextExtensions.isNotNull(CaleMakeForm.Instance)) CaleMakeForm.Instance.Visible = true;
                return false;
            }

            var sk = new SeikCalendarSync();
            // Without a " Cale" row with SKUBU -1 in SeikTbl, a full SeikKosin run is done, and a
            // failure stops here. Otherwise SeikNewCale runs again when the wide calendar read is
            // not !!ReadOK!, Cale2SeikRead is false, TextReadWrite is on, or the memory calendar
            // read time is older than the stored change time h1.
            if (sqlHelper.GetInt("select count(*) from " + AppStartup.SeikTbl + " where CODE =" + sqlHelper.MojiIns(" Cale") + " and SKUBU=-1") == 0) {
                if (!sk.SeikKosin("", true)) {
                    appHelper.MsgS(MessageTranslator.TransMsg(30378));
                    return false;
                }
            } else {
                decimal h1 = AppStartup.ClientDb.GetDcm("GENERAL", "MCALEHENKOUDATETIME", "NONE", 0, AppGlobals.AttribType.pub);
                if (appHelper.GetDateNonErr(AppGlobals.WideCaleP0) != "!!ReadOK!" || !AppGlobals.Cale2SeikRead || AppGlobals.TextReadWrite || AppGlobals.MyMemoryCalendarReadTime < h1) {
                    ret = sk.SeikNewCale(true);
                }
            }
            // A false ret here comes from SeikNewCale. NeedMCaleOpen is cleared so the calendar
            // form opens only once, and that path returns without the doMsg notice.
            if (!ret) {
                if (AppGlobals.NeedMCaleOpen) {
                    AppGlobals.NeedMCaleOpen = false;
                    appHelper.MsgS(MessageTranslator.TransMsg(33381));
                    FormShow(CaleMakeForm.SelfType, null, "", AppStartup.FileLib.fcMCale, MainForm2.Instance);
                    if (AppStartup.Network.ViewStyle == 0 && TextExtensions.isNotNull(CaleMakeForm.Instance)) CaleMakeForm.Instance.Visible = true;
                    return false;
                }
                if (doMsg) {
                    appHelper.MsgS(MessageTranslator.TransMsg(33382));
                }
                return false;
            }
            return ret;
        }
        public string GetIniActMark(DataEntryForm Frm) {
            return "";
        }
        public string FNumFSubHNumToFrmName(DataEntryForm Frm) {
            return "";
        }
        /// <summary>
        /// True when Control or Alt is held; Shift alone does not count.
        /// </summary>
        public bool CtrlAlt(KeyEventArgs e) {
            return (e.Control || e.Alt);
        }
    }
}
