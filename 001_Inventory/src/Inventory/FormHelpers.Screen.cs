/*
 * Gathers helpers used across the library's forms: placing controls with margins, clicking tool
 * items and buttons or sending keys from code, switching cursors, and reading or writing control
 * settings by walking container trees. The AppGlobals.SkipWriteingMacro flag ties several of these
 * together. Click and AllReadControlEnv raise it around their work, and the macro hooks return
 * early while it is set or while AppGlobals.WriteingMacro is off. CloseAllFormEx closes every
 * other open form. MaxB_Changed takes a new Maxb through confirmation, reloads the definitions and
 * rebuilds the plan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// Screen helpers shared by the forms of this library: layout, clicks, cursors, saved control
    /// settings, the macro hooks and the Maxb change.
    /// </summary>
    public partial class FormHelpers
    {
        /// <summary>
        /// Both are taken from AppGlobals.UL and AppGlobals.LL once, when this instance is created,
        /// so later reassignments of those globals are not seen here.
        /// </summary>
        AppUtilities appHelper = AppGlobals.UL;
        InventoryCalculator sqlHelper = AppGlobals.LL;

        private sealed partial class ColumnMapBuilder
        {
            /// <summary>The data fields of the visible columns, each once, in the order met.</summary>
            public List<string> VisibleColumnNames = new List<string>();
        }

        #region 帳票の元の名前
        /// <summary>
        /// 主系列の帳票の一覧
        /// </summary>
        public static List<string> X00KeishouMotoList = new List<string>()
        {
            "TX00"
            , "TX01"
            , "TX02"
            , "FX00"
            , "QList"
            , "QKaik"
            , "QGnkS"
            , "PSeib"
            , "AInpt"
            , "PrinSagy"
            , "XContVw"
            , "ETranRead"
            , "PrinMateJitu"};
        public static List<string> M00KeishouMotoList = new List<string>()
        {
            "TM00"
            , "ETxtRead" //読取見本
            , "ETxtWrite"  //書込見本
        };
        public static List<string> E00KeishouMotoList = new List<string>()
        {
            "TE00"  //過去実績
        };
        #endregion

        #region 配置
        /// <summary>コントロールを親コントロールいっぱいに配置する。</summary>
        public void SetFill(Control cnt, Control parent, int _top, int _BottomHeight, int _Left, int _Right, int Mawari)
        {
            // A disposed parent is left alone, and cnt is neither moved nor resized.
            if (parent.IsDisposed) { return; }
            // The control is added again, so it ends up last in the parent before BringToFront.
            if (parent.Contains(cnt))
            {
                parent.Controls.Remove(cnt);
            }
            parent.Controls.Add(cnt);
            // With no top, bottom or margin, Fill is used and the left and right margins are
            // ignored.
            if (_top == 0 && _BottomHeight == 0 && Mawari == 0)
            {
                cnt.Dock = DockStyle.Fill;
            }
            else
            {
                // Undocked first, as the Anchor below implies, so the bounds set here are kept.
                cnt.Dock = DockStyle.None;
                // Example: for a parent client of 800x600 with top 30, bottom 20, left 10, right
                // 10 and Mawari 5, cnt sits at (15,35) with a size of 770x540, leaving 15 pixels
                // on the right.
                cnt.Location = new System.Drawing.Point(_Left + Mawari, _top + Mawari);
                int _width = parent.ClientSize.Width - _Right - _Left - Mawari * 2;
                cnt.Size = new System.Drawing.Size(_width, parent.ClientSize.Height - _top - _BottomHeight - Mawari * 2);
                // The anchor on all four sides keeps these margins when the parent is resized
                // later.
                cnt.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }
            cnt.BringToFront();
        }

        /// <summary>コントロールを親コントロールいっぱいに配置する。</summary>
        public void SetFill(Control cnt, Control parent, int _top, int _BottomHeight)
        {
            // All side margins are 0, so cnt fills the parent when top and bottom are both 0, and
            // otherwise it sits between them at full width.
            this.SetFill(cnt, parent, _top, _BottomHeight, 0, 0, 0);
        }

        public void SetWidth(Control cnt)
        {
            // The right margin is made equal to the left one.
            cnt.Width = cnt.Parent.ClientSize.Width - (cnt.Left * 2);
        }
        #endregion

        #region リンク無し時 Click イベント実行
        /// <summary>
        /// Clicks the item as the user would, without recording the click as a macro step.
        /// </summary>
        /// <param name="sw">false: an item without owner, or a menu item, is not clicked</param>
        public void Click(ToolStripItem ts, bool sw = true)
        {
            // With sw false the call is skipped for an item on no strip and for menu items, while
            // sw true clicks them regardless.
            if (sw == false && (ts.Owner == null || ts is MacroMenuItem)) return;

            bool back = ts.Available;
            // PerformClick of a ToolStripItem does nothing while the item is not Available, so a
            // hidden item is made available for the click and hidden again after it.
            if (!back) ts.Available = true;
            AppGlobals.SkipWriteingMacro = true;
            // A MacroButton always starts the click unchecked.
            if (ts is MacroButton) (ts as MacroButton).Checked = false;

            ts.PerformClick();

            AppGlobals.SkipWriteingMacro = false;
            if (!back) ts.Available = false;
        }

        public void Click(Button ts, bool sw = true)
        {
            // Button.PerformClick needs a visible button, so a hidden button is shown for the
            // click; with sw false a hidden button is not clicked at all.
            if (sw == false && ts.Visible == false) return;

            bool back = ts.Visible;
            if (!back) ts.Visible = true;
            ts.PerformClick();
            if (!back) ts.Visible = false;
        }

        /// <summary>
        /// Raises the protected OnKeyDown of obj with the keys named in keystr, such as
        /// "control;s".
        /// </summary>
        public void CallKeyDown(System.Type type, object obj, string keystr)
        {
            // GetMethod with NonPublic and Instance also finds the protected OnKeyDown inherited
            // from Control, so type can be the control's own class.
            MethodInfo methodInfo = type.GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // Lowercasing first matters because ToTitleCase leaves an all-capital word as it is.
            // Example: "CONTROL;S" becomes "control;s", which then splits into "Control" and "S".
            keystr = keystr.ToLower();
            System.Globalization.TextInfo textInfo = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
            string keystr1;
            Keys keys = Keys.None;
            while (TextExtensions.isNotNull(keystr))
            {
                keystr1 = textInfo.ToTitleCase(appHelper.CutStr(";", ref keystr));
                // Each name is parsed by the Keys converter and ORed in, so "Control" and "S" give
                // Keys.Control | Keys.S in a single KeyEventArgs.
                keys |= (Keys)System.ComponentModel.TypeDescriptor.GetConverter(typeof(Keys)).ConvertFromString(keystr1);
            }
            methodInfo.Invoke(obj, new object[] { new KeyEventArgs(keys) });
            // DoEvents lets the messages raised by the handler run before the call returns.
            Application.DoEvents();
        }
        #endregion

        #region カーソルを変う
        public void MouseHG(Control cnt)
        {
            cnt.Cursor = Cursors.WaitCursor;
        }
        public void MouseDef(Control cnt)
        {
            cnt.Cursor = Cursors.Default;
        }
        #endregion

        #region コントロールの設定の読み書き
        /// <summary>
        /// Controls that keep their own settings are not walked into.
        /// </summary>
        public bool isContener(Control c)
        {
            if ((c is LabeledEditControl) || (c is SettingCheckBox) || (c is RadioButtonGroup) || (c is FilterToolStrip))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 指定したコンテナーの、コントロールの設定を読み込む。
        /// </summary>
        public void AllReadControlEnv(Control cnt)
        {
            // Nothing is read until AppGlobals.NN is ready.
            if (!AppGlobals.NN.IsReady)
            {
                return;
            }
            try
            {
                // Restoring values is no user action, so nothing is recorded as a macro step.
                AppGlobals.SkipWriteingMacro = true;
                // Each child that keeps settings restores them with ReadPos, and any other child
                // with children is walked the same way.
                foreach (Control w in cnt.Controls)
                {
                    if (w is LabeledEditControl)
                    {
                        ((LabeledEditControl)w).ReadPos();
                    }
                    else if (w is SettingCheckBox)
                    {
                        ((SettingCheckBox)w).ReadPos();
                    }
                    else if (w is RadioButtonGroup)
                    {
                        ((RadioButtonGroup)w).ReadPos();
                    }
                    if (isContener(w) && w.HasChildren)
                    {
                        AllReadControlEnv(w);
                    }
                }
            }
            catch (Exception ex)
            {
                // The first error ends the walk and is shown, and the finally clears the macro
                // flag on both paths.
                AppGlobals.Err.Show("●", ex);
            }
            finally
            {
                AppGlobals.SkipWriteingMacro = false;
            }
        }

        /// <summary>
        /// 指定したコンテナーの、コントロールの設定を書き込む。Only a container whose
        /// visibility equals b is written.
        /// </summary>
        public void AllWriteControlEnv(Control cnt, bool b)
        {
            // Example: with b true, only visible controls are written and a hidden branch is
            // skipped as a whole; with b false, only hidden ones are written.
            if (cnt.Visible == b)
            {
                foreach (Control w in cnt.Controls)
                {
                    if (w.Visible == b)
                    {
                        if (w is SettingCheckBox)
                        {
                            ((SettingCheckBox)w).WritePos();
                        }
                        else if (w is RadioButtonGroup)
                        {
                            ((RadioButtonGroup)w).WritePos();
                        }
                        else if (w is DockablePanel)
                        {
                            ((DockablePanel)w).WritePos();
                        }
                        // A DockablePanel is written and still walked into, because isContener
                        // does not exclude it.
                        if (isContener(w) && w.HasChildren)
                        {
                            AllWriteControlEnv(w, b);
                        }
                    }
                }
            }
        }
        #endregion

        #region フォーム
        /// <summary>
        /// Closes every open form except frm, the progress counter and the input query. A form
        /// that refuses to close is named to the user and false is returned.
        /// </summary>
        public bool CloseAllFormEx(object frm, bool CloseETeik = true, bool ShowMsg = true, bool ResultMsg = true)
        {
            bool ret = true;
            bool ynShowMsg = true;
            try
            {
                // The counter is stopped first so that it keeps running while the other forms
                // close.
                if (AppGlobals.Counter != null) AppGlobals.Counter.Stop();
                // Counting down keeps the indexes valid while closed forms drop out of
                // Application.OpenForms.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form f = Application.OpenForms[i];
                    if (f != frm && !(f is ProgressCounterForm) && !(f is InputQueryForm))
                    {
                        // The notice is shown once, before the first form closes, and only when
                        // ShowMsg is true.
                        if (ynShowMsg && ShowMsg)
                        {
                            ynShowMsg = false;
                            appHelper.MsgS(MessageTranslator.TransMsg(35117));
                        }
                        f.Close();
                    }
                }
                // A form still open after the first pass refused to close, for instance by
                // cancelling FormClosing; the first such form is named and false is returned.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form f = Application.OpenForms[i];
                    if (f != frm && !(f is ProgressCounterForm) && !(f is InputQueryForm))
                    {
                        if (ResultMsg)
                        {
                            appHelper.MsgS(MessageTranslator.TransMsg(34420) + f.Text + "\r\n" + MessageTranslator.TransMsg(34421));
                        }
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while closing gives false without a message.
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// The error log viewer is a screen of the client; here the errors counted since the last
        /// call are only cleared, so the next call reacts to new errors alone.
        /// </summary>
        public void ShowLogVw_ShiboriErr()
        {
            // While Err.IsRenzoku is true, the count is kept.
            if (!AppGlobals.Err.IsRenzoku && AppGlobals.Log.ErrLogCount > 0)
            {
                AppGlobals.Log.ErrLogCount = 0;
            }
        }
        #endregion

        #region マクロ記録
        // Macro steps are written into the script editor of the client's routine-job screen. This
        // library has no such editor, so the hooks below record nothing.
        public void WriteMacro(Control cnt, bool Append = true)
        {
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;
        }

        public void WriteMacro(ToolStripItem item, bool Append = true)
        {
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;
        }

        public void WriteMacroGrid(ExtendedDataGrid g, bool click, bool Append = true)
        {
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;
        }

        public void WriteMacroTreeView(MacroTreeView TrVw, string nd, string move, bool Append = true)
        {
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;
        }

        public void WriteMacroSelectRows(TemplatePage frm, object btn)
        {
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;
        }
        #endregion

        #region Maxb変更
        /// <summary>
        /// Maxb変更
        /// </summary>
        /// <param name="NewVal">新しいマックスブ</param>
        /// <param name="FromDBTool">DBToolからの呼出しか</param>
        /// <returns>-1=Cancel,0=変更不要,1=処理終了</returns>
        public int MaxB_Changed(object NewVal, bool FromDBTool = true)
        {
            // Only an increase is processed; an equal or smaller value returns 0.
            int max = AppGlobals.Maxb;   //現マックスブー
            // NN.Maxb takes the new value at once, while AppGlobals.Maxb and CalendarRange follow
            // only after a confirmed increase.
            int iMax = appHelper.ConvI(NewVal); //新マックスブー
            AppGlobals.NN.Maxb = iMax;

            bool MaxbOnlyProc = false;  //マックスブーのみ変更か

            // The keys PV and TM select the records that SetRecordToGeneric reads back into the
            // plan and time definitions during a restore.
            SortedList<string, TxTable> ParamTblS = new SortedList<string, TxTable>();
            ParamTblS.Add("PV", AppGlobals.Teigi.Seik);
            ParamTblS.Add("TM", AppGlobals.Teigi.Time);

            // Resets the cursor and asks with the end message whether to clear memory; on yes,
            // every memory is closed. In both cases the PV and TM records are read into their
            // tables again, and false is always returned.
            System.Func<bool> RestoreIsWrong = () => //エラー時のリストア処理
            {
                appHelper.MouseD();

                if (appHelper.MsgDlg(AppGlobals.EndMsg, null, 0, MessageTranslator.TransMsg(33390) + Char.ToString((char)13) + MessageTranslator.TransMsg(33391) + Char.ToString((char)13) + MessageTranslator.TransMsg(8325) + Convert.ToString((char)13) + Char.ToString((char)13) + MessageTranslator.TransMsg(33392),
                    MessageBoxDefaultButton.Button2))
                {
                    try  //メモリを消去
                    {
                        appHelper.MouseH();
                        AppGlobals.ML.AllMemoryClose();
                    }
                    catch (Exception ex)
                    {
                        AppGlobals.Err.Show(MessageTranslator.TransMsg(32727) + Char.ToString((char)13) + MessageTranslator.TransMsg(32896), ex);
                    }
                }

                // The SortedList keeps its keys in order, so PV is read before TM.
                TxTable[] param = new TxTable[ParamTblS.Count()];//パラメータを読出し
                for (int i = 0; i < ParamTblS.Count(); i++)
                {
                    param[i] = ParamTblS.Values[i];
                    sqlHelper.SetRecordToGeneric<TxTable>(ParamTblS.Keys[i], param[i]);//ﾚｺｰﾄﾞ読み込み
                }

                return false;
            };

            // Runs the restore and then ends with the end message.
            Action restoreClose = () => //エラー時の終了処理
            {
                RestoreIsWrong.Invoke();
                appHelper.MsgEnd(AppGlobals.EndMsg, null, default);
            };

            try
            {
                appHelper.MouseH();

                // Clearing Inited makes Init read the plan and time definitions again.
                AppGlobals.Teigi.GetTable(AppGlobals.SeikTbl).Inited = false;//初期化を強制
                AppGlobals.Teigi.GetTable(AppGlobals.SeikTbl).Init();
                AppGlobals.Teigi.GetTable(AppGlobals.TimeTbl).Inited = false;//初期化を強制
                AppGlobals.Teigi.GetTable(AppGlobals.TimeTbl).Init();

                // The other-user check runs only when the value changes, and a true result cancels
                // with -1.
                if (max != iMax && appHelper.ExistAnotherUser(true, "[" + AppGlobals.PP.Maxb.Title + "] " + MessageTranslator.TransMsg(12506), FromDBTool))
                {
                    return -1;
                }

                // Example: with a current value of 10, a new value of 12 goes on here, while 10 or
                // 8 returns 0 below.
                if (max < iMax)
                {
                    if (!appHelper.MsgDlg(MessageTranslator.TransMsg(33385) + "\r\n\r\n" + MessageTranslator.TransMsg(23122), null))  //メッセージ表示
                    {
                        return -1;
                    }

                    // The restore question is asked and the PV and TM records are reloaded before
                    // the calendar check.
                    if (RestoreIsWrong.Invoke())//エラー時のリストア処理
                    {
                        return 0;
                    }

                    //*********************** マックスブーのみ変更するかのチェック
                    if (AppGlobals.Teigi.Seik.IsCreated && TextExtensions.isNotNull(AppGlobals.LL.GetStr("select CODE from " + AppGlobals.SeikTbl + " where CODE=" + AppGlobals.LL.QuoteValue(" Cale") + " and SKUBU=-1 and BUMO="
                                     + AppGlobals.LL.QuoteValue(" Cale") + " and NEXTBUMO=" + AppGlobals.LL.QuoteValue(AppGlobals.NotNextBumo)))) //Ver<1260 カレンダー品番が設定されている場合はアラート
                    {
                        // Reached when the plan table exists and holds the row with CODE and BUMO
                        // " Cale", SKUBU -1 and NEXTBUMO AppGlobals.NotNextBumo; the user must
                        // confirm again, or -1 is returned.
                        if (!appHelper.MsgDlg(MessageTranslator.TransMsg(25460) + "\r\n" + MessageTranslator.TransMsg(23162) + "\r\n   " + MessageTranslator.TransMsg(25461) + "\r\n   " + MessageTranslator.TransMsg(33383) + "\r\n" + MessageTranslator.TransMsg(25463)
                                + "\r\n\r\n" + MessageTranslator.TransMsg(23122), null))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        // Without that row only Maxb changes, and the rebuild below is skipped.
                        MaxbOnlyProc = true;
                    }

                    AppGlobals.Log.Write(1, MessageTranslator.TransMsg(33386));
                    // RestoreIsWrong and MsgEnd run before the new Maxb is copied into the
                    // globals.
                    restoreClose.Invoke();
                    // The globals take the new value before the rebuild, which works with it.
                    AppGlobals.Maxb = AppGlobals.NN.Maxb;
                    AppGlobals.CalendarRange = AppGlobals.NN.CalendarRange;
                    if (MaxbOnlyProc)
                    {
                        // Returns 1 with only Maxb and CalendarRange changed.
                        appHelper.MsgEnd(AppGlobals.EndMsg, null);
                        return 1;
                    }
                }
                else
                {
                    return 0;
                }

                //****************** マックスブー変更時は常に実行
                AccountingFormatter DXR = new AccountingFormatter(AppGlobals.NN); SeikCalendarSync IBF = new SeikCalendarSync();

                // The rebuild starts at PV1 of the SKUBU=-1 plan row.
                decimal PV1 = AppGlobals.LL.GetDcm("select PV1 from " + AppGlobals.SeikTbl + " where SKUBU=-1");
                // The date text that CutYMD8 takes from PV1 gets "1" appended before it is passed
                // to SeikKosin.
                string PV1_YMD_1 = appHelper.CutYMD8(appHelper.ConvS(PV1)) + "1";

                //*********** 最適化に係る変数の初期化
                if (TextExtensions.isNull(AppGlobals.Today19S))
                {
                    // Today19S and AppStartup.Opt are filled only when unset, so existing values
                    // are kept.
                    AppGlobals.LL.TodaySet();
                }
                if (AppStartup.Opt == null)
                {
                    AppStartup.Opt = new OptionFlags();
                }

                AppGlobals.Log.Write(1, MessageTranslator.TransMsg(33387));  //「計画とタイム始終値を再計算」をログに書く

                // A failed rebuild returns -1 before memory is cleared or any order records are
                // rewritten.
                if (!IBF.SeikKosin(PV1_YMD_1, false))  //計画立て直し
                {
                    return -1;
                }
                AppGlobals.ML.AllMemoryClose();  //メモリをクリアに

                if (AppGlobals.Opt.Jyuchuu)
                {
                    AppGlobals.Log.Write(0, MessageTranslator.TransMsg(2211));  //「受注レコードのSEIDATE再作成」をログに書く

                    // With NoUseRece, the start date comes from CaleFindStart going back from
                    // Today19S; otherwise ReWriteSeikByRece runs with an empty argument.
                    if (AppGlobals.NN.NoUseRece)
                    {
                        int Date;
                        Date = appHelper.CaleFindStart(AppGlobals.Today19S, -1, out bool found);
                        DXR.WriteReceOther(Date);
                    }
                    else
                    {
                        DXR.ReWriteSeikByRece("");
                    }
                }

                appHelper.MsgEnd(AppGlobals.EndMsg, null);  //終了メッセージ事終了
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception from the reload, the checks or the rebuild is shown and gives -1.
                AppGlobals.Err.Show(MessageTranslator.TransMsg(33388) + "\r\n" + MessageTranslator.TransMsg(33389), ex);
                return -1;
            }
            finally
            {
                // MouseD runs on every return path, including the early -1 and 0 returns.
                appHelper.MouseD();
            }
        }
        #endregion
    }
}
