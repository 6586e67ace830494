/*
 * Event handlers for a docked data-entry form. They copy the active record into a detail panel's
 * grid, toggle header wrapping and required-field coloring, and open help and image files. They
 * also build and run launcher buttons read from a settings table, stretch a toolbar text box,
 * check before printing whether stored rows changed since the last display, and detach tab pages
 * into floating grid forms. Most handlers work on shared form state such as ActiveData, ActiveDh,
 * MainDh and DhList. Tab dragging needs OnTabMouseDown to set the drag fields that OnTabMouseMove
 * adds to and OnTabMouseUp clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using System.Drawing.Printing;
using System.IO;
using System.Diagnostics;
using System.Data.OleDb;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Data.OracleClient;
using System.Drawing;
using PdfSharp.Pdf;
using static AlneNix.AppUtilities;
using System.Runtime.InteropServices;
using AlneNix;

namespace OrderEntry
{
    public partial class DataEntryForm : DockContent
    {
        /// <summary>
        /// Copies the current record of ActiveData into the first control on the detail navigation
        /// panel that is an EditDbControl with a dataHost, then redraws that host. Nothing happens
        /// when there is no record or no such control.
        /// </summary>
        public virtual void On_BtnSelectRecord_Click(object sender, EventArgs e)
        {
            if (!ActiveData.ExistRecord) return;

            EditDbControl notG = null;
            DataHouseControl dg = null;
            foreach (Control c in PnlNaviMeisai.Controls)
            { if (c is EditDbControl && ((EditDbControl)c).dataHost != null) { notG = (EditDbControl)c; dg = ((EditDbControl)c).dataHost; break; } }
            if (notG != null)
            {
                // The fourth argument tells CopyDt2Dt whether source and target have the same
                // table name; the other arguments are fixed values.
                SqlHelper.CopyDt2Dt(ActiveData, dg.Database, null,
                    ActiveData.tName == dg.Database.tName, null,
                    true, true);
                dg.MeisaiHyouji();
            }
        }

        public virtual void On_MenuColorRequiredField_Click(object sender, EventArgs e)
        {
            // The check is flipped before ColorField runs; Change then chooses between
            // SetRequiredColor(false) and turning required coloring off.
            MenuColorRequiredField.Checked = !MenuColorRequiredField.Checked;
            ColorField();
            if (Change) ActiveDh.SetRequiredColor(false);
            else ActiveDh.SetRequiredColorOff();
        }
        private void OnPrintClick(object sender, EventArgs e)
        {
            DoPrint(true);
        }
        private void OnWrapHeaderMenuClick(object sender, EventArgs e)
        {
            // The new check state is applied to every grid in DhList. Checked wraps header text
            // and auto-sizes header height; unchecked stops wrapping and lets the user resize the
            // headers. Grids added later are not touched here.
            subMenuItem8.Checked = !subMenuItem8.Checked;
            foreach (DataHouseControl Dh in DhList)
                if (subMenuItem8.Checked)
                {
                    Dh.Grid.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                    Dh.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                }
                else
                {
                    Dh.Grid.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
                    Dh.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                }
        }

        public virtual void On_LblUeBtn_Click(object sender, EventArgs e)
        {
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            // Any exception, including one from Process.Start, is swallowed, so a failed launch
            // shows nothing.
            try
            {
                string FilePath, s;
                string kugiri = "\\";
                s = SystemSettings.HelpReadFolder;
                // A separator is added only when the folder is non-empty and does not already end
                // with a backslash. A folder "X" becomes "X\" plus the file name, while "X\" is
                // used as is.
                if (TextExtensions.isNull(s) || s.EndsWith("\\")) kugiri = "";
                s = s + kugiri;
                // Japanese and any unlisted language share one translated file name, English and
                // Vietnam a second, and Chinese and ChiTrad a third.
                if ("Japanese".Equals(AppStartup.Network.MyLanguage))
                    FilePath = s + MessageTranslator.TransMsg(43989);
                else if ("English".Equals(AppStartup.Network.MyLanguage) || "Vietnam".Equals(AppStartup.Network.MyLanguage))
                    FilePath = s + MessageTranslator.TransMsg(43990);
                else if ("Chinese".Equals(AppStartup.Network.MyLanguage) || "ChiTrad".Equals(AppStartup.Network.MyLanguage))
                    FilePath = s + MessageTranslator.TransMsg(43991);
                else FilePath = s + MessageTranslator.TransMsg(43989);

                // A missing file only shows a message; an existing one is opened by the shell with
                // its associated program.
                if (!File.Exists(FilePath)) UiMessages.MsgS(MessageTranslator.TransMsg(35530));  //ファイルが存在しませんでした。
                else Process.Start(FilePath);
            }
            catch { } //ignored
        }

        /// <summary>
        /// Stretches the first ToolStripTextBox on a StatefulToolStrip to fill the width that the
        /// other items leave free. Other senders are ignored.
        /// </summary>
        public void BarTreeHeader_SizeChanged(object sender, EventArgs e)
        {
            if (sender is StatefulToolStrip)
            {
                StatefulToolStrip sbc = (StatefulToolStrip)sender;
                int sbiw, pad;
                bool XD割合Mode;

                Rectangle rt = sbc.DisplayRectangle;
                sbiw = rt.Width;
                XD割合Mode = false;
                // A visible overflow button takes space too, so its width and margin are
                // subtracted first.
                if (sbc.OverflowButton.Visible)
                    sbiw -= sbc.OverflowButton.Width + sbc.OverflowButton.Margin.Horizontal;
                // For the first text box only its margin is subtracted, because its width is the
                // value being computed. Every other item, including any later text box, costs its
                // width plus its margin.
                for (int i = 0; i < sbc.Items.Count; i++)
                {
                    if (!XD割合Mode && sbc.Items[i] is System.Windows.Forms.ToolStripTextBox)
                    {
                        XD割合Mode = true;
                        sbiw -= sbc.Items[i].Margin.Horizontal;
                    }
                    else sbiw -= sbc.Items[i].Width + sbc.Items[i].Margin.Horizontal;
                }
                // Example: a display width of 400, one button 100 wide with a margin of 6, and a
                // text box margin of 4 give 400-106-4-15 = 275. Results under 30 are raised to 30.
                sbiw -= 15; //最後の空白
                if (sbiw < 30) sbiw = 30;
                for (int i = 0; i < sbc.Items.Count; i++)
                    if (sbc.Items[i] is System.Windows.Forms.ToolStripTextBox)
                    {
                        sbc.Items[i].Size = new System.Drawing.Size(sbiw, sbc.Items[i].Height);
                        break;
                    }
                if (sbc.CanOverflow) { sbc.CanOverflow = false; sbc.CanOverflow = true; }
            }
        }
        public void BtnImage_Click(object sender, EventArgs e)
        {
            string[] fileArray = null;
            string file = "";
            // Without a CODE field there is no code to search by, so the button hides itself.
            if (!MainDh.Database.FieldExist("CODE"))
            {
                BtnImage.Visible = false; return;
            }
            try
            {
                //コードのﾚｺｰﾄﾞのﾌｫﾙﾀﾞを開いて、その中のﾌｧｲﾙ全て表示
                if (AppStartup.Network.ImageKensaku) fileArray = Directory.GetFiles(AppStartup.Network.ImageFolder, this.ActiveDh.Database.Code + ".*", SearchOption.AllDirectories);
                else fileArray = Directory.GetFiles(AppStartup.Network.ImageFolder, this.ActiveDh.Database.Code + ".*", SearchOption.TopDirectoryOnly);
                // Starts every file named after the active record's Code with any extension in
                // ImageFolder, searching subfolders only when ImageKensaku is set. No match does
                // nothing. The file variable holds the last path started so the error message can
                // show it, and it is still empty if the search itself throws.
                foreach (string s in fileArray)
                    Process.Start(file = s);
            }
            catch (Exception)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(38871)  //画像ファイルが見つかりません。画像ディレクトリ以下に、
                    + "\r\n" + MessageTranslator.TransMsg(37939)  //コードを名前とする画像ファイルが必要です。
                    + "\r\n" + file);
            }
        }
        private void LoadYobidasiButtons()
        {
            //オプションの設定で
            ContData BUBeScratch = new ContData();
            // Reads launcher rows from the settings table: section ENVYOBIDASI, entries starting
            // with YOBIDASIBUTTON, for user IDs ALL, the current group and the current user,
            // ordered by entry. Matching rows for each of these IDs all become buttons.
            if (BUBeScratch.GetSQL("select ENTRY,STRVAL,TEXTVAL from " + AppStartup.ContTbl
                + " where USERID in(" + SqlHelper.MojiIns("ALL") + "," + SqlHelper.MojiIns(AppGlobals.MyGroupID) + "," + SqlHelper.MojiIns(AppGlobals.MyUserID)
                + ") and SECTION=" + SqlHelper.MojiIns("ENVYOBIDASI") + " and ENTRY like " + SqlHelper.MojiIns("YOBIDASIBUTTON%")
                + " order by ENTRY"))
            {
                // The separator is added only when the image button is usable, that is, when CODE
                // exists.
                if (MainDh.Database.FieldExist("CODE"))
                {
                    ToolStripSeparator toolstripseparator = new ToolStripSeparator();
                    BarGazou.Items.Add(toolstripseparator);
                }
                // The do-while handles the current row before calling Next, so it expects GetSQL
                // to leave the first row current when it returns true.
                do
                {
                    AddYobidasiButton(BUBeScratch.Entry, BUBeScratch.StrVal, BUBeScratch.TextVal);
                } while (BUBeScratch.Next());
            }
        }
        /// <summary>
        /// 呼出ボタンの動的ボタン作成
        /// </summary>
        private void AddYobidasiButton(string Name, string Text, object Tag)
        {
            // Entry becomes the button Name, StrVal its caption, and TextVal its Tag, which holds
            // the command text parsed on click. Buttons are added hidden, and nothing in this file
            // makes them visible.
            MacroButton b = new MacroButton();
            b.Name = Name;
            b.Tag = Tag;
            b.Text = Text;
            b.Visible = false;
            BarGazou.Items.Add(b);
            b.Click += new System.EventHandler(BtnYobidasiButton_Click);
        }
        /// <summary>
        /// 外部プログラムを起動する。FileName が空ならば Arguments を起動する
        /// </summary>
        private void HelpStart(string FileName, string Arguments)
        {
            // With a file name, that program runs with Arguments as its arguments. Otherwise
            // Arguments itself is started, so a document or folder opens with its associated
            // program.
            if (TextExtensions.isNotNull(FileName))
            {
                Process.Start(FileName, Arguments);
                return;
            }
            Process.Start(Arguments);
        }
        /// <summary>
        /// 外部プログラムを呼出す
        /// </summary>
        public void BtnYobidasiButton_Click(object sender, EventArgs e)
        {
            string yobyTag = ((MacroButton)sender).Tag.ToString();
            string S = "";

            if (TextExtensions.isNotNull(yobyTag))
            {
                S = ((MacroButton)sender).Tag.ToString();
                // A tag that contains "/SCRIPT=" in any case is a script, not a command. Eight
                // characters, the length of that marker, are cut from the trimmed text. The rest
                // is stored as the global script path, read with the configured encoding, and its
                // lines go to the main form's auto-task runner.
                if (S.ToUpper().Contains("/SCRIPT="))
                {
                    S = S.Trim();
                    UiMessages.CutStr(8, ref S); //スクリプトファイルの名前はここ
                    AppGlobals.script = S;
                    Encoding enc = UiMessages.GetEncodingFromName(SystemSettings.AutoExecChar);
                    string[] R = File.ReadAllLines(AppGlobals.script, enc);
                    MainForm6.Instance.StartAuotTaskShori(sender, e, R);
                    return;
                }
            }
            Func<string, string> GetYobiJyoukenDummy = ExpandTemplate;
            Action<string, string> HelpStartAction = HelpStart;

            string Opt = "";
            if (TextExtensions.isNotNull(yobyTag))
            {
                // The command runs once for each selected row. Each row is made current before the
                // tag is rebuilt from the original text kept in st.
                List<int> rcList = ActiveDh.SelectedList(1);
                string st = yobyTag;
                // If expansion leaves the tag unchanged, it does not depend on row data. The loop
                // then returns after the first row, so the program starts once and not once per
                // selected row.
                bool isNoDataTask = (yobyTag == GetYobiJyoukenDummy(yobyTag));
                foreach (int rc in rcList)
                {
                    ActiveData.CurrentIndex = rc;

                    yobyTag = st;
                    Opt = ""; //起動オプション
                    yobyTag = GetYobiJyoukenDummy(yobyTag);
                    // Program and options are separated in this order of precedence: a "###"
                    // marker, a leading quote, a trailing quote, then the first space.
                    if (yobyTag.Contains("###"))
                    {
                        Opt = UiMessages.CutStr("###", ref yobyTag, false);
                        //起動プログラム 起動オプションの分離はここ
                    }
                    else if (yobyTag.StartsWith("\""))
                    {
                        // With a leading quote, the text is split at a quote followed by a space.
                        // If nothing remains, the whole tag was a quoted program: its quotes are
                        // removed and no options are kept.
                        Opt = UiMessages.CutStr("\" ", ref yobyTag, false);
                        if (TextExtensions.isNull(yobyTag))
                        {
                            yobyTag = Opt;
                            yobyTag = UiMessages.RemoveDoubleQuotation(yobyTag);
                            Opt = "";
                        }
                        else
                        {
                            UiMessages.CutStr("\"", ref Opt, false);
                            yobyTag = UiMessages.RemoveDoubleQuotation(yobyTag);
                        }
                        //起動プログラムの前後にダブルクオーテーションを追加した場合のみ 起動オプションの分離
                    }
                    else if (yobyTag.EndsWith("\""))
                    {
                        // With a trailing quote, the text is split at a space followed by a quote,
                        // and the closing quote is cut from the end.
                        Opt = UiMessages.CutStr(" \"", ref yobyTag, false);
                        yobyTag = UiMessages.CutStrEnd("\"", ref yobyTag);
                        //起動プログラム 起動オプションの分離はここ
                    }
                    else if (yobyTag.Contains(" "))
                    {
                        Opt = UiMessages.CutStr(" ", ref yobyTag, false);
                        //起動プログラム 起動オプションの分離はここ
                    }
                    try
                    {
                        // An existing directory is opened as is. Otherwise, if the parent folder
                        // exists, the file-name part is a search pattern, so a wildcard launches
                        // every match. With no match, or a missing folder, the raw text is passed
                        // on.
                        if (System.IO.Directory.Exists(yobyTag))
                        {
                            // When Opt is non-empty, HelpStart runs Opt as the program with the
                            // path as its argument; when Opt is empty, the path itself is started.
                            HelpStartAction(Opt, yobyTag);
                        } else
                        {
                            string folder = System.IO.Path.GetDirectoryName(yobyTag);
                            if (System.IO.Directory.Exists(folder))
                            {
                                string fileName = System.IO.Path.GetFileName(yobyTag);
                                string[] files = null;
                                files = System.IO.Directory.GetFiles(folder, fileName, SearchOption.TopDirectoryOnly);
                                if (files.Length == 0)
                                {
                                    HelpStartAction(Opt, yobyTag);
                                } else
                                {
                                    foreach (string path in files)
                                    {
                                        HelpStartAction(Opt, path);
                                    }
                                }
                            } else
                            {
                                HelpStartAction(Opt, yobyTag);
                            }
                        }
                        //フォルダーも開けるように
                    }
                    catch
                    {
                        // On failure a message with an example command line is shown. A
                        // row-independent task then stops; a row-dependent one continues with the
                        // next selected row.
                        UiMessages.MsgS(MessageTranslator.TransMsg(43192)
                        + "\r\n" + MessageTranslator.TransMsg(43193) + " \" \"" + MessageTranslator.TransMsg(43194)
                        + "\r\n" + MessageTranslator.TransMsg(43195) + "\"C:\\tool\\sa  kura\\sakura.exe\" C:\\chk\\Belronex\\TEST.txt");
                        if (isNoDataTask) return;
                    }
                    if (isNoDataTask) return;
                }
            }
        }


        public bool PnlNaviMeisaiIsVisible(int MiniHeigth = 10)
        {
            // A panel no taller than MiniHeigth, 10 pixels by default, counts as hidden even when
            // the toggle is checked.
            return BarNaviPnl.BtnV.Checked && PnlNaviMeisai.Height > MiniHeigth;
        }

        public void MouseHG()
        {
            // These three cursor methods pass this form to ClickInvoker's helpers of the same
            // names.
            ClickInvoker.MouseHG(this);
        }
        public void MouseHand()
        {
            ClickInvoker.MouseHand(this);
        }
        public void MouseDef()
        {
            ClickInvoker.MouseDef(this);
        }

        public bool PrintMaeChk(DataHouseControl Dh, string Betumei, bool isMail = false, bool ForJPrin = false)
        {
            // The check is skipped in TeikeiReadMode, or when LastHyoujiTime is 0 because data has
            // not yet been shown. It returns false after reloading the grid when stored rows no
            // longer match the displayed ones.
            if (!AppGlobals.TeikeiReadMode && Dh.LastHyoujiTime != 0)
            {
                MessageTranslator.TransMsg(1936);  //と印刷時刻
                if (isMail) MessageTranslator.TransMsg(36465);
                string sql = "";
                string Tf = ">";
                // The comparison is ">" (rows added after the last display), or "<=" for ForJPrin
                // (rows that existed at display time).
                if (ForJPrin) Tf = "<=";
                string DWFd = "INPUTDATE";
                string M = MessageTranslator.TransMsg(41215) //は既に印刷されています。再度
                    + "\r\n" + MessageTranslator.TransMsg(38203); //印刷する場合は、画面の最新表示を行ってください。
                // Betumei qualifies the column with a table alias. Example: alias "A" and time 123
                // give " A.INPUTDATE >123".
                if (Betumei != "") DWFd = Betumei + "." + DWFd;
                DWFd = " " + DWFd + " ";
                // Without a current filter the time test becomes the whole where clause; otherwise
                // BetweenAnd joins it to the existing filter.
                if (TextExtensions.isNull(Dh.WhereActStr))
                {
                    sql = " where" + DWFd + Tf + Dh.LastHyoujiTime;
                }
                else
                    sql = SqlHelper.BetweenAnd(Dh.WhereActStr + "\r\n", DWFd + Tf + Dh.LastHyoujiTime);
                if (ForJPrin)
                {
                    // For ForJPrin it fetches the rows inserted up to the last display time. A
                    // count that differs from the displayed count means rows were added or
                    // removed, and the grid is reloaded.
                    DataRowEditor BD = new DataRowEditor();
                    BD.GetSQL(Dh.SelectActStr
                        + "\r\n" + Dh.FromActStr
                        + "\r\n" + sql);
                    if (BD.RecordCount != Dh.Database.RecordCount)
                    {
                        UiMessages.MsgS(M);
                        Dh.GetData(); return false;
                    }
                }
                else
                {
                    string WithActStr = Dh.WithActStr;
                    // Otherwise two counts must pass: the total under the current filter must
                    // equal the displayed count, and no row may have an INPUTDATE after the last
                    // display.
                    if (SqlHelper.GetInt(WithActStr + " Select Count (*) "
                        + Dh.FromActStr + "\r\n" + Dh.WhereActStr) != Dh.Database.RecordCount
                        || SqlHelper.GetInt(WithActStr + " Select Count (*) "
                        + Dh.FromActStr + "\r\n" + sql) > 0)
                    {
                        UiMessages.MsgS(M);
                        Dh.GetData(); return false;
                    }
                }
            }
            // Only after the check passes, outside TeikeiReadMode and with WriteUserFieldAuto on,
            // are the grid's calculated fields recalculated.
            if (!AppGlobals.TeikeiReadMode && SystemSettings.WriteUserFieldAuto) //入力者の入力日付等
                Dh.CallCalcFields(true);
            return true;
        }


        public virtual void TimerStarted_Tick(object sender, EventArgs e)
        {
            // The timer turns itself off on its first tick, so the virtual handler runs once
            // unless re-enabled. Derived forms can override it.
            TimerStarted.Enabled = false;
        }

        private void OnTabMouseDown(object sender, MouseEventArgs e)
        {
            // Starts a possible tab drag: the flag enables OnTabMouseMove, and the start point and
            // distance reset.
            nowFloatFrmOperating = true;
            dragStartX = e.X;
            dragStartY = e.Y;
            dragDistance = 0;

        }
        private void OnTabMouseUp(object sender, MouseEventArgs e)
        {
            nowFloatFrmOperating = false;
            dragDistance = 0;
        }

        #region 基本揮発フォーム処理
        /// <summary>
        /// Hook for derived forms. FloatFormShow calls it after switching tabs and before bringing
        /// the new form to the front.
        /// </summary>
        public virtual void EachAfterFloatFormShow(FloatFormRecord FloatFrmRc)
        {
        }
        public void FloatFormShow(ref FloatFormRecord FloatFrmRc, TabControl TabCnt, string Title, MouseEventArgs e)
        {
            // A new FloatingGridForm is created on every call and linked both ways with this form
            // and the record. The record's grid is then moved onto its base panel.
            FloatFrmRc.OwnerForm = new FloatingGridForm(); //フォームは常に生成
            FloatFrmRc.OwnerForm.BaseForm = this;
            FloatFrmRc.OwnerForm.FormRc = FloatFrmRc;
            bool b = true;
            FloatFrmRc.OwnerForm.ControlBox = b;
            FloatFrmRc.OwnerForm.Text = "";
            FloatFrmRc.OwnerForm.BtnTitle.Text = Title;
            FloatFrmRc.OwnerForm.PnlShadow = PnlShadow00;
            EnhancedGrid Grd = FloatFrmRc.Grid;
            // Column widths are saved as a comma list before the grid changes parent and reapplied
            // afterwards, so the move keeps them. Widths 80 and 120 give ",80,120", then "80,120",
            // and CutInt takes 80 and then 120.
            string ws = "";
            for (int i = 0; i < Grd.Columns.Count; i++)
                ws = ws + "," + Grd.Columns[i].Width.ToString();
            ws = TextExtensions.RemoveStart(ws, 1);
            Grd.DoDataErrMsg = false;
            Grd.Parent = FloatFrmRc.OwnerForm.PnlBase;
            for (int i = 0; i < Grd.Columns.Count; i++)
            {
                int I = UiMessages.CutInt(ref ws);
                Grd.Columns[i].Width = I;
            }

            // The form is shown first, then sized to 80% of this form's width and 60% of its
            // height.
            FloatFrmRc.OwnerForm.Show();
            FloatFrmRc.OwnerForm.Width = (int)(Width * 0.8);
            FloatFrmRc.OwnerForm.Height = (int)(Height * 0.6);


            // After a drag the form appears just up-left of the pointer in screen coordinates.
            // After a double-click it gets the saved position for this form and the tab's original
            // name, if one was saved.
            if (e != null)
            {
                Point point = TabCnt.PointToScreen(new Point(e.X - 25, e.Y - 10));
                FloatFrmRc.OwnerForm.Location = point;
            }
            else
            {
                //前回の場所に表示
                string wk = AppStartup.ClientDb.GetTxt(Name, "FloatForm" + FloatFrmRc.OrgTab.Name, "", AppGlobals.AttribType.prv);
                if (TextExtensions.isNotNull(wk))
                    ClickInvoker.SetPositionAndSize(FloatFrmRc.OwnerForm, wk);
            }
            // The new form is tracked in OpenFormsList, the record's search panel is hidden, and
            // the tab control moves to NextTab.
            OpenFormsList.Add(FloatFrmRc.OwnerForm);
            if (FloatFrmRc.Database != null) FloatFrmRc.Database.SearchPanel.Visible = false; //Grid
            TabCnt.SelectedTab = FloatFrmRc.NextTab;
            EachAfterFloatFormShow(FloatFrmRc);
            FloatFrmRc.OwnerForm.BringToFront();
            FloatFrmRc.OwnerForm.Activate();
        }
        private void OnSelectAllClick(object sender, EventArgs e)
        {
            // Selects all cells in every grid in DhList.
            foreach (DataHouseControl Dh in DhList)
                Dh.Grid.SelectAll();
        }
        #endregion
        private void OnTermToggleClick(object sender, System.EventArgs e)
        {
            // Shows or hides all period controls together. When hidden, the date boxes get
            // "000000011" and "999999991", the same pair OnYuukDateLeave grays out, and the
            // toolbar is re-sorted to fit what is visible.
            bool b = termButton.Checked;
            BtnSetTodayForYuukTerm00.Visible = b;
            EditPrtsYuukDateS00.Visible = b;
            EditPrtsYuukDateE00.Visible = b;
            calendarButtonStart.Visible = b;
            calendarButtonEnd.Visible = b;
            periodLabel.Visible = b;
            if (!b)
            {
                EditPrtsYuukDateS00.Text = "000000011";
                EditPrtsYuukDateE00.Text = "999999991";
            }
            ClickInvoker.SortToolBar(this, PnlHeader);
        }
        public void EditTree00_TextChanged(object sender, EventArgs e)
        {
            // Placeholder text, meaning cnstCode, cnstBumo or cnstOpt, is drawn gray, and any
            // other text in the normal window color.
            if (TextExtensions.In(((ToolStripTextBox)sender).Text, AppGlobals.cnstCode, AppGlobals.cnstBumo, AppGlobals.cnstOpt))
            {
                ((ToolStripTextBox)sender).ForeColor = AppGlobals.Gray2;
            }
            else
            {
                ((ToolStripTextBox)sender).ForeColor = SystemColors.WindowText;
            }
        }
        private void OnSearchTextEnter(object sender, EventArgs e)
        {
            // Entering a box that shows a placeholder clears it, so typing starts empty.
            if (TextExtensions.In(((ToolStripTextBox)sender).Text, AppGlobals.cnstCode, AppGlobals.cnstBumo, AppGlobals.cnstOpt))
            {
                ((ToolStripTextBox)sender).Text = "";
            }
        }
        private void OnYuukDateLeave(object sender, System.EventArgs e)
        {
            // The text goes through SetYMD19S before comparison, so the two stored values are
            // recognized whatever display format they are in.
            if (TextExtensions.In(UiMessages.SetYMD19S(((ToolStripTextBox)sender).Text), "000000011", "999999991"))
            {
                ((ToolStripTextBox)sender).ForeColor = AppGlobals.Gray2;
            }
            else
            {
                ((ToolStripTextBox)sender).ForeColor = System.Drawing.SystemColors.WindowText;
            }
        }
        public void CaleBtnPrtsYuukDateS00_Click(object sender, EventArgs e)
        {
            // Both calendar buttons pass their own date box and a translated title to CaleSwitch.
            CaleSwitch((ToolStripTextBox)EditPrtsYuukDateS00,
                //出力期間（開始▼〆切日付）
                MessageTranslator.TransMsg(3178));
        }
        public void CaleBtnPrtsYuukDateE00_Click(object sender, EventArgs e)
        {
            CaleSwitch((ToolStripTextBox)EditPrtsYuukDateE00,
                //呼出期間（終了▼〆切日付）
                MessageTranslator.TransMsg(3179));
        }
        public void BtnSetTodayForYuukTerm00_Click(object sender, EventArgs e)
        {
            // Both ends get today's date with a four-digit year, a one-day range.
            EditPrtsYuukDateS00.Text = UiMessages.ShowDateFormatY4(AppGlobals.Today19S);
            EditPrtsYuukDateE00.Text = EditPrtsYuukDateS00.Text;
        }

        private void OnUserQaClick(object sender, EventArgs e)
        {
            ClickInvoker.ShowUserQA();
        }

        //ここからフォームをつかんできて、フォームをうごかす
        private void OnTabMouseMove(object sender, MouseEventArgs e)
        {
            // A drag counts only with the left button, after a mouse down on the tab, and when the
            // selected tab has a Tag.
            if (e.Button != System.Windows.Forms.MouseButtons.Left ||
                !nowFloatFrmOperating || (TabCntMain.SelectedTab.Tag == null)) return;

            // Distance is added on every move and measured from the fixed start point, so it grows
            // quickly. A pointer 5 pixels right and 5 down adds 10 per event, and two events reach
            // 20.
            dragDistance = dragDistance + Math.Abs(dragStartX - e.X) + Math.Abs(dragStartY - e.Y);
            if (dragDistance < 20) return;

            //フローティングフォームが非表示状態で、タブページのタグがフローティングフォーム処理構造体を持つ場合にフォームを表示する。
            if (TabCntMain.SelectedTab.Tag is FloatFormRecord)
            {
                FloatFormRecord FloatFrmRc = (FloatFormRecord)TabCntMain.SelectedTab.Tag;
                // A form is created only when no live one exists, so each tab can float only once
                // at a time.
                if (FloatFrmRc.OwnerForm == null || FloatFrmRc.OwnerForm.IsDisposed)
                {
                    FloatFormShow(ref FloatFrmRc, TabCntMain, TabCntMain.SelectedTab.Text, e);
                }
            }
        }
        protected void On_TabCntMain_DoubleClick(object sender, EventArgs e)
        {
            //フローティングフォームが非表示状態で、タブページのタグがフローティングフォーム処理構造体を持つ場合にフォームを表示する。
            if (TabCntMain.SelectedTab.Tag is FloatFormRecord)
            {
                FloatFormRecord FloatFrmRc = (FloatFormRecord)TabCntMain.SelectedTab.Tag;
                // A double-click passes no mouse event, so the form opens at its saved position.
                if (FloatFrmRc.OwnerForm == null || FloatFrmRc.OwnerForm.IsDisposed)
                {
                    FloatFormShow(ref FloatFrmRc, TabCntMain, TabCntMain.SelectedTab.Text, null);
                }
            }
        }
        private void HideShadowPanel(object sender, EventArgs e)
        {
            // Hides the shared shadow panel that FloatFormShow passes to each floating form.
            PnlShadow00.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, before the base class
            // disposes the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
