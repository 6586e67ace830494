/*
 * Routes keyboard and mouse input on the shared data-entry form to button clicks, grid edits and
 * layout changes. TX00_KeyDown does most of the work. A single if/else-if chain picks at most one
 * shortcut, found through isShortCutKey on the active data holder (ActiveDh) or a form button. A
 * series of independent Ctrl-key checks follows, and each of them can fire. Grid copy and paste go
 * through the clipboard, and paste runs inside a SqlHelper transaction that is committed or rolled
 * back depending on whether any cell was written. Other handlers cover resizing, drag-and-drop
 * into code columns, tooltips, temporary write permission and the mutually exclusive check-button
 * group, which ends in MentBtnsChecked and then Redisplay(0).
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Text;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;
using AlneNix;
using BRABERIO.Properties;
using System.Data.OracleClient;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Data.Common;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Linq;
using ClosedXML.Excel;

namespace OrderEntry
{
    /// <summary>
    /// 共通画面⇒フォームを作る時にほとんど毎回、同じようなループを作る変わりに継承させる。
    /// 書けないメソッドは、virtualにしてあります。virtualにすると、継承先の同じ名前に独自処理を書く事ができる。
    /// </summary>
    public partial class DataEntryForm : DockContent
    {
        #region TxEvent

        /// <summary>
        /// Leaves early on KeyCancel, on Keys.None, when the grid claims the key, and in the copy,
        /// paste and print branches. Otherwise every later Ctrl check is still tested after the
        /// shortcut chain.
        /// </summary>
        public virtual void TX00_KeyDown(object sender, KeyEventArgs e)
        {
		    // The activity time is stamped before the cancel check, so a swallowed key still
		    // counts as activity.
		    AppGlobals.LastOpeTime = System.DateTime.Now;

            // While KeyCancel is set, the key is marked handled and nothing else in the handler
            // runs.
            if (KeyCancel)
            {
                e.Handled = true;
                return;
            }
            if (e.KeyCode == Keys.None)
            {
                return;
            }

            // Becomes true for arrow and page keys and false for any other key. TX00_KeyUp clears
            // it when one of those keys is released.
            UpDownKeyPressed = (TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up, Keys.PageDown, Keys.PageUp));

            // When KeyEffectOnGrid reports true for the current grid cell, the key is left to the
            // grid and no shortcut is tried.
            if (UiMessages.KeyEffectOnGrid(ActiveDh.Grid.CurrentCell, e.KeyCode, false))
            {
                return;
            }

            // Insert behaves in two ways. On forms missing from AppGlobals.InptFrm it works
            // through the navigator. On input forms it presses either register or add, depending
            // on the state of the input holder.
            if (TextExtensions.In(e.KeyCode, Keys.Insert))
            {
                if (!AppGlobals.InptFrm.Contains(Name))		// 入力画面でないなら
                {
                    if (isShortCutKey(ActiveDh.Navigator, ActiveDh.nvAdd, e)) 	// ShortCutKey チェック
                    {
                        // OK is pressed before Add, so the pending row is posted before a new one
                        // is started.
                        ClickInvoker.ClickV(ActiveDh.nvPut, ref e);					// [OK] ボタンを押す
                        ClickInvoker.ClickV(ActiveDh.nvAdd, ref e);					// [追加] ボタンを押す
                    }
                }
                else
                {
                    // The first Insert on an input form fixes InptDh to the holder that is active
                    // at that moment, and the field keeps that value afterwards.
                    if (InptDh == null) { InptDh = ActiveDh; }
                    // A row that is added or modified is registered first. Only an unchanged row
                    // lets Insert start a new record.
                    if (TextExtensions.In(InptDh.State, DataRowState.Added, DataRowState.Modified))
                    {
                        if (BtnTouroku00.Visible && BtnTouroku00.Enabled)
                        {
                            ClickInvoker.ClickV(BtnTouroku00, ref e);
                        }
                    }
                    else
                    {
                        if (BtnAdd00.Visible && BtnAdd00.Enabled)
                        {
                            ClickInvoker.ClickV(BtnAdd00, ref e);
                        }
                    }
                }
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeyAll)
                && isShortCutKey(BarTitle, ActiveDh.BtnAll, e))
            {
                // Each of the shortcuts below fires only when isShortCutKey accepts the bar and
                // button pair, so a hidden or disabled bar button blocks its key.
                ClickInvoker.ClickV(ActiveDh.BtnAll, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeySaiHyouji)
                && BtnRedisplay.Visible && BtnRedisplay.Enabled)
            {
                ClickInvoker.ClickV(BtnRedisplay, ref e);		// [再表示] ボタンを押す
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeyKansei)
                && isShortCutKey(ActiveDh.BarDesName, ActiveDh.BtnDesKansei, e))
            {
                ClickInvoker.ClickV(ActiveDh.BtnDesKansei, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeyKout)
                && isShortCutKey(ActiveDh.BarDesName, ActiveDh.BtnDesKout, e))
            {
                ClickInvoker.ClickV(ActiveDh.BtnDesKout, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeyShousai)
                && isShortCutKey(ActiveDh.BarDesName, ActiveDh.BtnDesShousai, e))
            {
                ClickInvoker.ClickV(ActiveDh.BtnDesShousai, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeyHatu)
                && isShortCutKey(ActiveDh.BarDesName, ActiveDh.BtnDesHatu, e))
            {
                ClickInvoker.ClickV(ActiveDh.BtnDesHatu, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeyGai)
                && isShortCutKey(ActiveDh.BarDesName, ActiveDh.BtnDesGai, e))
            {
                ClickInvoker.ClickV(ActiveDh.BtnDesGai, ref e);
            }
            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeyShikyu)
                && isShortCutKey(ActiveDh.BarDesName, ActiveDh.BtnDesShikyu, e))
            {
                ClickInvoker.ClickV(ActiveDh.BtnDesShikyu, ref e);
            }

            else if (TextExtensions.In(e.KeyCode, SystemSettings.KeyPost)
                && isShortCutKey(ActiveDh.Navigator, ActiveDh.nvPut, e))
            {
                // On input forms KeyPost ends the chain without posting, because the branch has
                // already matched.
                if (!AppGlobals.InptFrm.Contains(Name))
                {
                    ClickInvoker.ClickV(ActiveDh.nvPut, ref e);		// [OK] ボタンを押す
                }
            }
            else if ((e.KeyCode == SystemSettings.KeyCopy)
                && isShortCutKey(ActiveDh.Navigator, ActiveDh.nvCopy, e))
            {
                ClickInvoker.ClickV(ActiveDh.nvCopy, ref e);		// [コピー] ボタンを押す
            }
            else if ((e.KeyCode == SystemSettings.KeyCancel)
                  && isShortCutKey(ActiveDh.Navigator, ActiveDh.nvCancel, e))
            {
                ClickInvoker.ClickV(ActiveDh.nvCancel, ref e);		// [取消] ボタンを押す
            }
            else if (e.Control && e.KeyCode == Keys.Delete
                && AppGlobals.InptFrm.Contains(Name)
                && SelectedDMode == TDMode.Del)
            {
                // Ctrl+Delete registers only on input forms that are in delete mode.
                ClickInvoker.ClickV(BtnTouroku00, ref e);		// [登録] ボタンを押す
            }
            else if (e.KeyCode == SystemSettings.KeyMenu)
            {
                // Both arguments are null because ShowMainForm ignores them.
                ShowMainForm(null, null);
            }

            // Ctrl+Shift+C copies the selected grid cells. The copy is tab-separated, with one
            // line per record.
            if (ActiveDh.Grid.Focused && e.Control && e.Shift && e.KeyCode == Keys.C && ActiveDh.Grid.GetCellCount(DataGridViewElementStates.Selected) >= 1)
            {
                string ClmnStr = "";
                try
                {
                    // ------------------------------------------------------
                    //  入力データ の コピー Ctrl+Shift+C
                    // ------------------------------------------------------
                    if (!SystemSettings.CopyDisplayValue)
                    {
                        // The keys are the row index and column index, each padded to 4 digits.
                        // String order therefore follows rows first and then columns. For example,
                        // row 3 column 12 gives "00030012", which sorts before row 10 column 2,
                        // "00100002".
                        SortedList<string, DataGridViewCell> CellSort = new SortedList<string, DataGridViewCell>();
                        // 1.現在の 選択セル
                        StringBuilder sb = new StringBuilder();

                        int RecNo;
                        int BeforeRecNo;
                        string WrkStr;
                        string FldName;

                        // 行と列 のコレクション
                        foreach (DataGridViewCell dgvCell in ActiveDh.Grid.SelectedCells)
                        {
                            // 該当カラムを表示しているか
                            if (dgvCell.Visible)
                            {
                                // Only visible cells are collected. Cells in hidden columns are
                                // never copied.
                                CellSort.Add(dgvCell.RowIndex.ToString().PadLeft(4, '0')
                                    + dgvCell.ColumnIndex.ToString().PadLeft(4, '0'), dgvCell);
                            }
                        }

                        // The clipboard is cleared before the text is built, so it stays empty
                        // when nothing qualifies to be copied.
                        Clipboard.Clear();
                        // Starting at -1 stops the first cell from emitting a line break.
                        BeforeRecNo = -1;
                        WrkStr = "";
                        foreach (KeyValuePair<string, DataGridViewCell> kv in CellSort)
                        {
                            // 該当フィールドを取得
                            ClmnStr = ActiveDh.Grid.Columns[kv.Value.ColumnIndex].DataPropertyName;

                            // 該当行のレコード番号を取得
                            RecNo = ActiveDh.Grid.GetDtRowIndex(kv.Value.RowIndex);

                            // A change of data-table record ends the current line. Lines therefore
                            // follow records rather than grid rows.
                            if (RecNo != BeforeRecNo && BeforeRecNo >= 0)
                            {
                                // 改行
                                if (WrkStr.StartsWith("\t"))
                                {
                                    // 前文字の削除
                                    WrkStr = TextExtensions.RemoveStart(WrkStr, 1);
                                }
                                // The finished line has its leading tab removed before it is
                                // appended.
                                sb.AppendLine(WrkStr);
                                WrkStr = "";
                            }
                            BeforeRecNo = RecNo;

                            // 該当フィールド取得
                            FldName = "NoField";
                            // グリッドのReadOnlyプロパティを意識しないように、
                            // グリッドから取得するのではなくActiveDh.Database.dtから
                            if (ActiveData.FieldExist(ClmnStr))
                            {
                                // Bound fields are read from the DataTable row instead of the
                                // grid, so the grid's ReadOnly and display formatting play no
                                // part.
                                FldName = ActiveDh.Database.Table.Rows[RecNo][ClmnStr].ToString();
                            }
                            else if (ActiveDh.Grid.Columns.Contains(ClmnStr) && ActiveDh.Grid[kv.Value.ColumnIndex, kv.Value.RowIndex].Value != null)
                            {
                                // Columns that are not table fields fall back to the grid cell
                                // value, and only when that value is non-null.
                                FldName = ActiveDh.Grid[kv.Value.ColumnIndex, kv.Value.RowIndex].Value.ToString();
                            }
                            // 列間について保存
                            if (FldName != "NoField")
                            {
                                // Every value is prefixed with a tab and the leading tab is
                                // stripped later. For example, values "A" and "B" build "\tA\tB",
                                // which becomes "A\tB".
                                WrkStr = WrkStr + "\t" + FldName;
                            }
                        }
                        if (WrkStr.StartsWith("\t"))
                        {
                            // 前文字の削除
                            WrkStr = TextExtensions.RemoveStart(WrkStr, 1);
                        }
                        sb.AppendLine(WrkStr);

                        // The clipboard is filled only when the last line holds text. With the
                        // earlier Clear, an empty result leaves nothing on the clipboard.
                        if (TextExtensions.isNotNull(WrkStr))
                        {
                            Clipboard.SetDataObject(sb.ToString());
                        }
                    }

                    else
                    {
                        // これだと、日付は、表示用の書式になる。しかし、コピーはできる。
                        Clipboard.SetDataObject(ActiveDh.Grid.SelectedCells);
                    }
                }
                catch (Exception ex)
                {
                    // The column that was being read when the error happened is appended to the
                    // message.
                    AppStartup.Err.Show(MessageTranslator.TransMsg(39852) + "\r\n" + MessageTranslator.TransMsg(39885) + ClmnStr, ex);
                }
                finally
                {
                    // The key is marked handled whether the copy succeeds or fails.
                    e.Handled = true;
                }
            }
            // Ctrl+Shift+V pastes clipboard text into the grid, starting at the current cell. It
            // needs a focused grid that is not read-only.
            if (ActiveDh.Grid.Focused
                && e.Control && e.Shift && e.KeyCode == Keys.V
                && ActiveDh.Grid.CurrentCell != null && !ActiveDh.ReadOnlyGrid)
            {
                // An empty clipboard ends the handler before any transaction starts.
                string Ss = Clipboard.GetText();
                if (string.IsNullOrEmpty(Ss))
                {
                    return;
                }

                // Dgx holds the row and Dgy holds the column. The grid indexer below takes the
                // column first.
                int Dgx = ActiveDh.Grid.CurrentCell.RowIndex;
                int Dgy = ActiveDh.Grid.CurrentCell.ColumnIndex;

                // CRLF is converted first, so that a lone CR after it still becomes a single LF
                // and not two.
                Ss = Ss.Replace("\r\n", "\n");
                Ss = Ss.Replace('\r', '\n');
                // Trailing newlines are trimmed so the split yields no empty last row. For
                // example, "a\tb\r\nc\td\r\n" gives ["a\tb", "c\td"].
                Ss = Ss.TrimEnd(new char[] { '\n' });
                string[] DgCells = Ss.Split('\n');

                // These are the primary-key field names of the active table. Pasting into any of
                // them aborts the whole paste.
                List<string> pIndex = AppStartup.Teigi.GetTable(ActiveData.tName).PrimaryIndex.FieldStrs;

                object vl;
                int intVl;
                decimal decVl;
                string sFldName;

                
                // Records whether any cell received a value. It decides at the end between showing
                // the open transaction and rolling it back.
                bool isEdit = false;

                try
                {

                    // The transaction opens before the first write, so any abort path below can
                    // roll back every pasted row.
                    SqlHelper.BeginTrans(MessageTranslator.TransMsg(39853), true);

                    foreach (string Cells in DgCells)
                    {
                        // Points ActiveData at the record behind grid row Dgx before that row's
                        // cells are written and DataKoushin runs.
                        ActiveData.CurrentIndex = ActiveDh.Grid.GetDtRowIndex(Dgx);

                        string[] Get_Cell = Cells.Split('\t');
                        for (int X = 0; X < Get_Cell.Length; X++)
                        {
                            // 列数を超えた分は貼り付けない
                            if (Dgy + X >= ActiveDh.Grid.ColumnCount)
                            {
                                // Values that run past the last grid column are dropped for that
                                // row.
                                break;
                            }

                            vl = null;

                            // The target field comes from the column's DataPropertyName, offset
                            // from the starting column by X.
                            sFldName = ActiveDh.Grid.Columns[Dgy + X].DataPropertyName;

                            // 読み取り専用に対して貼り付け処理を行わない
                            if (ActiveDh.IsReadOnlyColumn(sFldName)==false)
                            {

                                //Where句指定チェック
                                if (pIndex.Contains(sFldName))
                                {
                                    // A key column in the paste range rolls back everything pasted
                                    // so far, redisplays the grid and stops.
                                    UiMessages.MsgS(MessageTranslator.TransMsg(39854));

                                    SqlHelper.RBTrans(MessageTranslator.TransMsg(39853));

                                    this.Redisplay(0);
                                    return;
                                }


                                // A value that fails its type check skips only that cell. X still
                                // advances, so the values after it stay in their columns.
                                if (TextExtensions.In(ActiveData.GetFieldType(sFldName), AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftAutoInc))
                                {
                                    if (int.TryParse(Get_Cell[X], out intVl))
                                    {
                                        vl = intVl;
                                    }
                                    else { continue; }
                                }
                                else if (TextExtensions.In(ActiveData.GetFieldType(sFldName), AppGlobals.TFieldType.ftBool))
                                {
                                    if (TextExtensions.In(Get_Cell[X], "0", "1"))
                                    {
                                        // Boolean fields accept only the strings "0" and "1", and
                                        // the value is stored as a string.
                                        vl = Get_Cell[X];
                                    }
                                    else { continue; }
                                }
                                else if (TextExtensions.In(ActiveData.GetFieldType(sFldName), AppGlobals.TFieldType.ftDecimal))
                                {
                                    if (decimal.TryParse(Get_Cell[X], out decVl))
                                    {
                                        vl = decVl;
                                    }
                                    else { continue; }
                                }
                                else if (TextExtensions.In(ActiveData.GetFieldType(sFldName)
                                    , AppGlobals.TFieldType.ftString, AppGlobals.TFieldType.ftMemo, AppGlobals.TFieldType.ftDate, AppGlobals.TFieldType.ftDate99))
                                {
                                    // String, memo and date fields are taken through Substr from
                                    // position 0 with the field's defined length. Field types not
                                    // listed here leave vl null, so those cells are skipped.
                                    var len = AppStartup.Teigi.GetTable(ActiveData.tName).GetField(sFldName).Length;
                                    vl = TextExtensions.Substr(Get_Cell[X], 0, len);
                                }

                                if (vl != null)
                                {
                                    // Each written cell is also selected, which leaves the pasted
                                    // area highlighted.
                                    ActiveDh.Grid[Dgy + X, Dgx].Value = vl;
                                    ActiveDh.Grid[Dgy + X, Dgx].Selected = true;
                                    isEdit = true;
                                }
                            }
                        }
                        // DataKoushin runs once per pasted row, after all of that row's cells are
                        // set.
                        ActiveDh.DataKoushin();

                        Dgx++;
                        // No rows are added. Clipboard lines beyond the last grid row are ignored.
                        if (Dgx >= ActiveDh.Grid.RowCount) { break; }
                    }


                    // When something was written, the transaction stays open and is shown through
                    // DPnlTrans.
                    if (isEdit)
                    {
                        // 処理が成功したら
                        DPnlTrans.ShowTrans(SqlHelper._ActTransName);
                    }
                    else
                    {
                        // When nothing was written, the empty transaction is rolled back and a
                        // message explains why.
                        SqlHelper.RBTrans(MessageTranslator.TransMsg(39853));

                        UiMessages.MsgS(MessageTranslator.TransMsg(39855));
                    }
                }
                catch (Exception ex)
                {
                    // On any exception the transaction is rolled back with the error and the grid
                    // is redisplayed, so it matches the data.
                    SqlHelper.RBTransErr(MessageTranslator.TransMsg(39853),ex);
                    Redisplay(0);

                }
                finally
                {
                    e.Handled = true;
                }

                e.Handled = true;
            }

            // ctrl + F で 絞り込み ダイアログへ
            if (e.Control && e.KeyCode == Keys.F && !e.Shift)
            {
                // Ctrl+F without Shift turns on the search strip if it is off. Either way, focus
                // ends in the filter edit box.
                if (ActiveDh.SearchStrip.BtnV.Checked)
                {
                    ActiveDh.EditVal.Focus();
                }
                else if (TextExtensions.isNotNull(ActiveDh))
                {
                    // チェックが無い場合チェックを入れてフォーカス
                    ClickInvoker.ClickV(ActiveDh.SearchStrip.BtnV, ref e);
                }
                // フォーカスは絞り込みに
                ActiveDh.EditVal.Focus();
            }
            // ctrl + shift + F で 絞り込み解除
            if (e.Control && e.Shift && e.KeyCode == Keys.F && TextExtensions.isNotNull(ActiveDh))
            {
                // Ctrl+Shift+F presses BtnSibori. The Ctrl+F branch above excludes Shift, so the
                // two never both fire.
                ClickInvoker.ClickV(ActiveDh.BtnSibori, ref e);
            }


            // ctrl + r で 指定文字換え
            if (e.Control && e.KeyCode == Keys.R
                && MenuMain.Items.Contains(MenuDataKanri)
                && MenuDataKanri.DropDownItems.Contains(MenuHenkan)
                && MenuHenkan.Enabled)
            {
                // Ctrl+R fires only when the replace item is present in the data menu and enabled.
                // Its Enabled state follows write permission, which On_MenuTempCanWrite_Click
                // sets.
                ClickInvoker.ClickV(MenuHenkan, ref e);
            }

            // ctrl + w で 複数選択ON/OFF
            if (e.Control && (e.KeyCode == Keys.W && BarMultiSelect.BtnV.Visible))
            {
                // Ctrl+W works only while the multi-select button is visible.
                ClickInvoker.Click(BarMultiSelect.BtnV, true);
            }

            // ctrl + B で ページ選択ON/OFF
            if (e.Control && (e.KeyCode == Keys.B))
            {
                // Ctrl+B presses BtnBoxSelect00 on both branches.
                if (BarMultiSelect.BtnV.Checked)
                {
                    BtnBoxSelect00.PerformClick();
                }
                else if (TextExtensions.isNotNull(BarMultiSelect.BtnV))
                {
                    BtnBoxSelect00.PerformClick();
                }
            }

            // ctrl + T で 正展開
            if (e.Control && e.KeyCode == Keys.T
                && TextExtensions.NotIn(this, MrpForm.Instance))
            {
                // Ctrl+T is ignored on the MrpForm instance.
                ClickInvoker.Click(BtnSeitenkai00, true);
            }

            // ctrl + g で グリッドにフォーカス
            if (e.Control && e.KeyCode == Keys.G && !ActiveDh.Grid.Focused)
            {
                // Ctrl+G moves focus to the grid only when it does not already have it.
                ActiveDh.Grid.Focus();
            }
            // ctrl + p で 印刷
            if (e.Control && e.KeyCode == Keys.P)
            {
                // Printing checks MainDh rather than ActiveDh, so an empty main table blocks
                // printing even while a sub grid is active.
                if (!MainDh.Database.ExistRecord)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(39992));
                    return;
                }
                // The box panel is switched to the print page before the print settings are loaded
                // into it.
                boxPanel.Switch(boxButton4);
                LoadPrintSettings();
            }
            // ctrl + e で エラーログ参照
            if (e.Control && e.KeyCode == Keys.E)
            {
                // Ctrl+E opens the log view form, with MainForm2 as the owner argument.
                SharedState.Vocabulary.FormShow(LogViewForm.ViewType, null, "", AppStartup.FileLib.fcXLogVw, MainForm2.Instance);
            }
            // ctrl + M で 下部表示の占めるサイズを上下させる。
            if (e.Control && e.KeyCode == Keys.M && this.BtnUD.Visible)
            {
                // BtnUD.Tag keeps an earlier SplitterDistance as an int. dd starts at that saved
                // value, or at 0 when nothing is saved.
                decimal dd;
                dd = 0;

                if (BtnUD.Tag is int)
                {
                    dd = ((int)BtnUD.Tag);
                }

                // 現在は、大側なので、小さくする。
                if (BtnUD.Text == "↑")
                {
                    // The arrow text records the current direction, and the next Ctrl+M reads it
                    // to decide whether to shrink or enlarge.
                    BtnUD.Text = "↓";
                    BtnUD.Image = Resources.Sita;

                    // On BaseForm2 with the main holder active, a saved value of Height-10 is
                    // replaced by 30% of the height. For example, Height 500 with Tag 490 gives
                    // 150. Any other saved value is restored as is.
                    if (this is BaseForm2 && ActiveDh.Equals(MainDh))
                    {
                        if (dd == (ActivePnl.Height - 10))
                        {
                            dd = ActivePnl.Height * (decimal)0.30;
                        }
                    }
                    else
                    {
                        // On other forms the current distance is saved to Tag and the splitter is
                        // moved to 0.
                        BtnUD.Tag = ActivePnl.SplitterDistance;
                        dd = 0;
                    }
                }

                // 逆なら大にする。
                else
                {
                    BtnUD.Text = "↑";
                    BtnUD.Image = Resources.Ue;

                    if (this is BaseForm2 && ActiveDh.Equals(MainDh))
                    {
                        // On BaseForm2 with the main holder active, the current distance is saved
                        // and the splitter goes to Height-10. For example, 500 gives 490.
                        BtnUD.Tag = ActivePnl.SplitterDistance;
                        dd = ActivePnl.Height - 10;
                    }
                    else if (dd == 0)
                    {
                        // With no saved distance, forms with fewer than 20 text boxes get 20% of
                        // the height and the rest get 30%. For example, Height 600 with 12 boxes
                        // gives 120.
                        if (ActiveDh.tBxCount < 20)
                        {
                            dd = ActivePnl.Height * (decimal)0.20;
                        }
                        else
                        {
                            dd = ActivePnl.Height * (decimal)0.30;
                        }
                    }
                }
                // The decimal result is converted to an int with ConvI before it is assigned.
                ActivePnl.SplitterDistance = UiMessages.ConvI(dd);
            }

            // ctrl + N で ナビパネル表示切替
            if (e.Control && e.KeyCode == Keys.N)
            {
                // Ctrl+N toggles the navigation panel. When the panel ends up visible, focus goes
                // to its first visible EditDbControl in Controls order.
                BarNaviPnl.BtnV.PerformClick();
                if (PnlNaviMeisai.Visible)
                {
                    // 見えている編集コントロールにフォーカス
                    foreach (System.Windows.Forms.Control ctl in PnlNaviMeisai.Controls)
                    {
                        if (ctl is EditDbControl && ctl.Visible)
                        {
                            ctl.Focus();
                            break;
                        }
                    }
                }
            }

            // ヘルプ
            if (e.KeyCode == SystemSettings.KeyHelp)
            {
                // Any exception while building or opening the help file is swallowed.
                try
                {
                    string helpFile;
                    string HelpFP;
                    // A backslash is inserted only when the folder is non-empty and does not
                    // already end with one. For example, "Help" becomes "Help\".
                    string wkS = "\\";
                    HelpFP = SystemSettings.HelpReadFolder;
                    if (TextExtensions.isNull(HelpFP) || HelpFP.EndsWith("\\"))
                    {
                        wkS = "";
                    }
                    HelpFP = HelpFP + wkS;
                    if ("Japanese" == AppStartup.Network.MyLanguage)
                    {
                        helpFile = HelpFP + MessageTranslator.TransMsg(43989);
                    }
                    else if ("English" == AppStartup.Network.MyLanguage
                        || "Vietnam" == AppStartup.Network.MyLanguage)
                    {
                        helpFile = HelpFP + MessageTranslator.TransMsg(43990);
                    }
                    else if ("Chinese" == AppStartup.Network.MyLanguage
                        || "ChiTrad" == AppStartup.Network.MyLanguage)
                    {
                        helpFile = HelpFP + MessageTranslator.TransMsg(43991);
                    }
                    else
                    {
                        // Languages not listed above fall back to the same file name as Japanese.
                        helpFile = HelpFP + MessageTranslator.TransMsg(43989);
                    }
                    if (!System.IO.File.Exists(helpFile))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(35530));
                    }
                    else
                    {
                        // The help file is started through the shell, which opens it with its
                        // associated program.
                        Process.Start(helpFile);
                    }
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// キーを離した時に上下キー押下状態を更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TX00_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing an arrow or page key clears UpDownKeyPressed; any other key leaves it as
            // KeyDown set it.
            UpDownKeyPressed = UpDownKeyPressed && (!TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up, Keys.PageDown, Keys.PageUp));
        }

        /// <summary>
        /// 子ペインをフォーム最前面にする。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormResize(object sender, EventArgs e)
        {
            //フォームサイズ変更時に子ペインが隠れないよう最前面まで持ってくる
            foreach (Control ctl in Controls)
            {
                // Every visible TransactionPanel is raised so that resizing cannot hide it. This
                // runs even in design mode, because that check comes afterwards.
                if (ctl is TransactionPanel && ctl.Visible)
                {
                    ctl.BringToFront();
                }
            }

            // Outside design mode, window-state tracking needs ClickInvoker. Without it the
            // handler stops here.
            if (DesignMode || ClickInvoker == null) { return; }

            // Both ifs apply. The state is recorded only when SkipFormSizeChanged is false.
            if(ClickInvoker.SkipFormSizeChanged == false)
            if (Disposing == false
                && WindowState != FormWindowState.Minimized)
            {
                // Minimized states are never stored, so LastWindowState always holds a normal or
                // maximized state.
                ClickInvoker.LastWindowState = WindowState;
            }
        }
        #endregion

        #region すべての画面  イベントメソッド

        /// <summary>
        /// 条件パネルの表示切替
        /// </summary>
        private void ToggleJyokuPanel(object sender, EventArgs e)
        {
            // The panel is toggled first, and the header is forced visible only when the panel
            // ends up shown.
            DockPanelCondition.Switch();

            if (DockPanelCondition.Visible)
            {
                DockPanelCondition.Header.Visible = true;

                if (this == MrpForm.Instance)
                {
                    // On MrpForm, every showing of the condition panel resets the calendar number
                    // to SystemSettings.OffdayCaleNo.
                    MrpForm.Instance.EdtCaleNum._StrVal = UiMessages.ConvS(SystemSettings.OffdayCaleNo);
                }
            }
        }


        /// <summary>
        /// Empty by default. Forms that apply condition settings override it.
        /// </summary>
        public virtual void BtnJyokuTekiyou_Click(object sender, EventArgs e)
        {

        }

        private void ShowMainForm(object sender, EventArgs e)
        {
            // The main form is shown only when it is auto-hidden, and it is brought to the front
            // in every case.
            if (MainForm6.Instance.DockState == DockState.DockBottomAutoHide ||
               MainForm6.Instance.DockState == DockState.DockTopAutoHide ||
               MainForm6.Instance.DockState == DockState.DockLeftAutoHide ||
               MainForm6.Instance.DockState == DockState.DockRightAutoHide)
            {
                MainForm6.Instance.Show();
            }
            MainForm6.Instance.BringToFront();
        }

        public virtual void On_MenuRecordCount_Click(object sender, EventArgs e)
        {
            // The message shows the active holder's table name and its record count.
            UiMessages.MsgS(MessageTranslator.TransMsg(28272) + "\r\n" + ActiveDh.Database.tName
                + " = " + ActiveDh.Database.RecordCount.ToString()
                + MessageTranslator.TransMsg(385));
        }

        /// <summary>
        /// 一時的に書込み権限を与えるメニューが押された時の処理
        /// </summary>
        public virtual void On_MenuTempCanWrite_Click(object sender, EventArgs e)
        {
            // 読み取り専用だったら
            if (ActiveDh.CurrentReadOnly == true)
            {
                // The menu check is set from the state before the toggle. It is checked when the
                // holder was read-only and is about to become writable.
                MenuTempCanWrite.Checked = true;
            }
            else
            {
                MenuTempCanWrite.Checked = false;
            }

            // 全ての Data に 反映 カレント ⇔ サブ
            foreach (DataHouseControl d in DhList)
            {
                // Edits are ended before the read-only flag is flipped, so pending values are not
                // lost in the switch.
                d.EndEditAll();
                // Each holder flips its own flag, so holders that started in different states end
                // in opposite states.
                d.CurrentReadOnly = !d.CurrentReadOnly;
                d.SetReadOnlyAndColor(ThisFunc);
                // Add and Delete are enabled only when both the grid and the holder are writable.
                d.nvAdd.Enabled = !d.ReadOnlyGrid && !d.CurrentReadOnly; ;
                d.nvDel.Enabled = !d.ReadOnlyGrid && !d.CurrentReadOnly; ;
                // The value is reassigned on every pass, so the last holder in DhList decides it.
                MenuHenkan.Enabled = AppStartup.Sessions.MyKengenRW(Fields.fcHenkan)
                    && !d.ReadOnlyGrid && !d.CurrentReadOnly;       // 書込み禁止時も出来てしまう物を抑止したい

                // 共通画面のサブのグリッドは、メインのプロパティの値にあわせたい
                if (d == SubDh 
                    && TextExtensions.In(this, InputForm.Current, ReceiptEntryForm.Instance, ASingForm.Instance, PickForm.Instance))
                {
                    // On these forms SubDh takes MainDh's read-only value as it stands at that
                    // point in the loop, and only its color is refreshed.
                    d.CurrentReadOnly = MainDh.CurrentReadOnly;
                    d.SetColor();
                }
            }
        }

        public virtual void On_MenuLog_Click(object sender, EventArgs e)
        {
            // Opening the log view is delegated entirely to ClickInvoker.
            ClickInvoker.ShowLogVw();
        }

        #endregion

        #region GridDragEnter～GridDragDrop (All Forms)
        private void HandleDragEnter(object sender, DragEventArgs e)
        {
            // Every drag over the grid is offered as a copy, whatever the source.
            e.Effect = DragDropEffects.Copy;
        }

        private void HandleDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // These two forms never accept drops. Of the rest, only the forms listed below
                // accept them.
                if (TextExtensions.In(this, SectionForm.Instance, CustomerMasterForm.Instance)) { return; }
                if (TextExtensions.NotIn(this
                    , BunkLovForm.Instance, PartsStructureForm.Current
                , InputForm.Current, ItemMasterForm2.Instance, KoutForm.Instance
                , AllocationPanel.Current, ReceOrderForm.Frm, ReceiptEntryForm.Instance, BaikForm.Instance))
                {
                    return;
                }

                string drgdCells;
                string s2;

                // The drop position arrives in screen coordinates and is converted to grid
                // coordinates before the hit test.
                Point pt = ActiveDh.Grid.PointToClient(new Point(e.X, e.Y));
                DataGridView.HitTestInfo info = ActiveDh.Grid.HitTest(pt.X, pt.Y);

                string Sl;
                // Only Unicode text is taken from the dropped data.
                Sl = (string)e.Data.GetData(DataFormats.UnicodeText);

                //キーフィールドへのドラッグドロップは除外
                if (YuukouField(ActiveDh.Grid.Rows[info.RowIndex].Cells[info.ColumnIndex].OwningColumn.Name)
                    && ActiveDh.Grid.Rows[info.RowIndex].Cells[info.ColumnIndex].ReadOnly == false)  //貼付けできない時は除外
                {
                    // When key fields may not be changed, the target column is compared with each
                    // primary-index field. A match shows a message and nothing is written.
                    if (SystemSettings.CanModifyKeyField == false)
                    {
                        drgdCells = ActiveDh.Grid.Rows[info.RowIndex].Cells[info.ColumnIndex].OwningColumn.Name;
                        s2 = AppStartup.Teigi.GetTable(ActiveDh.Database.tName).PrimaryIndex.FieldsStr;
                        while (TextExtensions.isNotNull(s2))
                        {
                            // s2 is consumed one piece at a time through CutStr until it is empty.
                            if (UiMessages.CutStr(ref s2) == drgdCells)
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(25385));
                                return;
                            }
                        }
                    }
                    // The text is written into the cell, and that cell becomes current so the
                    // change is visible.
                    ActiveDh.Grid.Rows[info.RowIndex].Cells[info.ColumnIndex].Value = Sl;
                    //貼付ける時アクティブに
                    ActiveDh.Grid.CurrentCell = ActiveDh.Grid.Rows[info.RowIndex].Cells[info.ColumnIndex];
                }
            }
            catch (Exception ex)
            {

                // Errors from the drop, including a hit test that lands outside a cell, are
                // reported through the shared error display.
                AppStartup.Err.Show(MessageTranslator.TransMsg(28273), ex);
            }
        }

        /// <summary>
        /// Lists the column names that accept dropped text. The comparison is exact and
        /// case-sensitive.
        /// </summary>
        protected bool YuukouField(string FldName)
        {
            return FldName == "CODE" || FldName == "KCODE" ||
                FldName == "BUMO" || FldName == "VENDOR" || FldName == "JCODE" || FldName == "NEWCODE" ||
                FldName == "HOKAN" || FldName == "NOUBA" || FldName == "CUST" || FldName == "CCODE" || FldName == "BANK";
        }

        #endregion


        #region ツールチップ

        /// <summary>
        /// ツールチップを表示 (指定メッセージで表示)
        /// </summary>
        /// <param name="me">セットするコントロール</param>
        /// <param name="msg">表示メッセージ</param>
        public void SetHint(Control me, string msg)
        {
            // The tooltip is attached through the form's shared Hint00 component.
            Hint00.SetToolTip(me, msg);
        }
        /// <summary>
        /// ツールチップを表示 (指定メッセージで表示)
        /// </summary>
        /// <param name="me">セットボタン</param>
        /// <param name="msg">表示メッセージ</param>
        public void SetHint(ToolStripItem me, string msg)
        {
            // Tool strip items carry their own ToolTipText, so Hint00 is not used.
            me.ToolTipText = msg;
        }
        /// <summary>
        /// 子コントロールにも同じツールチップを設定
        /// </summary>
        /// <param name="me">親コントロール</param>
        /// <param name="msg">全部同じメッセージ</param>
        public void SetHintAll(Control me, string msg)
        {
            // The same text is applied recursively to the control and to every descendant.
            Hint00.SetToolTip(me, msg);
            foreach (Control o in me.Controls)
            {
                SetHintAll(o, msg);
            }
        }

        /// <summary>
        /// アクティブなDhのDataTableを返す
        /// </summary>
        /// <returns></returns>
        public DataTable GetActiveTable()
        {
            // Returns the active holder's table itself, so changes made by the caller affect the
            // shown data.
            return ActiveDh.Database.Table;
        }
        #endregion

        #region 連動チェックボタンメソッド
        /// <summary>
        /// 製番検索と子品目表示機能ボタンが押されたら
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void On_BtnKousei_Click(object sender, EventArgs e)
        {
            // Btn stays null when the sender is not a MacroButton. MentBtnsChecked is then called
            // with false for its third argument.
            MacroButton Btn = null;
            bool Ck = false;
            if (sender is MacroButton)
            {
                Btn = (MacroButton)sender;

                // 押されたのが、グループ のいずれかのボタン
                if (Btn.Checked == true)
                {
                    // && binds before ||. The order buttons require text in CmbSeiban00 and the
                    // structure buttons require text in EditTree00. Checking one without its input
                    // unchecks it and returns without redisplaying.
                    if (TextExtensions.In(Btn, BtnSeiban00, BtnSOrder00, BtnPOrder00)
                        && TextExtensions.isNull(CmbSeiban00.Text) || (Btn.Checked == true
                        && TextExtensions.In(Btn, BtnKousei00, BtnKos00, ReverseButton, BtnOyas00)
                        && TextExtensions.isNull(EditTree00.Text)))
                    {
                        Btn.Checked = false;
                        return;
                    }
                }


                // The pressed button's state is saved, because the group reset below also clears
                // that button.
                Ck = Btn.Checked;
                // グループ内の他のボタンはオフ
                if (TextExtensions.In(Btn, BtnSeiban00, BtnSOrder00, BtnPOrder00, BtnKousei00, BtnKos00, ReverseButton, BtnOyas00))
                {
                    BtnSOrder00.Checked = false;
                    BtnSeiban00.Checked = false;
                    BtnPOrder00.Checked = false;
                    BtnKousei00.Checked = false;
                    BtnKos00.Checked = false;
                    ReverseButton.Checked = false;
                    BtnOyas00.Checked = false;

                    // After every group button is cleared, only the pressed button gets its state
                    // back, so at most one in the group stays checked.
                    Btn.Checked = Ck;
                }
            }
            // MentBtnsChecked receives the pressed button and its final state before the grid is
            // redisplayed.
            MentBtnsChecked(Btn, Ck, Btn != null);

            if (sender == BtnSeiban00 && Btn.Checked && BtnSOrder00.Checked)
            {
                BtnSOrder00.Checked = false;
            }
            else if (sender == BtnSOrder00 && Btn.Checked && BtnSeiban00.Checked)
            {
                BtnSeiban00.Checked = false;
            }
            // The grid is redisplayed after every group change so the shown rows follow the new
            // selection.
            Redisplay(0);
        }



        /// <summary>
        /// 製番・オーダーのボタンのチェックを全部オフに
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearOrderChecks(object sender, EventArgs e)
        {
            // Only the three order buttons are cleared. The structure buttons keep their state.
            BtnSeiban00.Checked = false;
            BtnSOrder00.Checked = false;
            BtnPOrder00.Checked = false;
        }

        /// <summary>
        /// Enter / 絞込み条件は ctrl+Deleteで一括削除
        /// </summary>
        private void HandleSeibanKeyDown(object sender, KeyEventArgs e)
        {
            // Enter re-runs whichever order button is checked. If several are checked, the seiban
            // button wins, then sales order, then purchase order.
            if (e.KeyCode == Keys.Return)
            {
                if (BtnSeiban00.Checked)
                {
                    ClickInvoker.Click(BtnSeiban00, true);
                }
                else if (BtnSOrder00.Checked)
                {
                    ClickInvoker.Click(BtnSOrder00, true);
                }
                else if (BtnPOrder00.Checked)
                {
                    ClickInvoker.Click(BtnPOrder00, true);
                }
                return;
            }
            else if (e.Control && e.KeyCode == Keys.Delete)
            {
                // 削除してもよいか
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33558)))
                {
                    // Declining the confirmation leaves the combo's history and text untouched.
                    return;
                }
                // Both the item history and the typed text are cleared.
                CmbSeiban00.Items.Clear();
                CmbSeiban00.Text = "";
            }
        }


        /// <summary>
        /// 製番 ツリー表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void On_BtnTreeSeib_Click(object sender, EventArgs e)
        {
            // 製番かオーダーが入力されているか

            if (TextExtensions.isNull(CmbSeiban00.Text) || !ClickInvoker.IsChecked(BarSeibanHyouji))
            {
                //製番入力無しでもツリー画面を出す画面
                if (TextExtensions.NotIn(this, AllocationTreeForm.Instance))
                {
                    // Every form except AllocationTreeForm needs seiban text and a checked
                    // BarSeibanHyouji before the tree opens.
                    UiMessages.MsgS(MessageTranslator.TransMsg(33559));
                    return;
                }
            }

            // 機能表示へ
            ClickInvoker.FormShow(SlipTreeForm.SlipTreeFormType, null, "", AppStartup.FileLib.fcSSlip, null);
            // SlipTreeForm.Frm is configured after FormShow has made it available. It gets the
            // seiban, this form as owner, no linked edit and a disabled apply button.
            SlipTreeForm.Frm.BringToFront();
            SlipTreeForm.Frm.LinkedEdt = null;
            SlipTreeForm.Frm.BtnTekiyou01.Enabled = false;
            SlipTreeForm.Frm.CmbSeiban00.Text = CmbSeiban00.Text;

            SlipTreeForm.Frm.OwnerFrm = this;

            // The tree opens in the same mode as this form's checked order button, with seiban as
            // the default.
            if (BtnSOrder00.Checked)
            {
                ClickInvoker.Click(SlipTreeForm.Frm.BtnSOrder00, true);
            }
            else if (BtnPOrder00.Checked)
            {
                ClickInvoker.Click(SlipTreeForm.Frm.BtnPOrder00, true);
            }
            else
            {
                ClickInvoker.Click(SlipTreeForm.Frm.BtnSeiban00, true);
            }
        }
        /// <summary>
        /// 詳細データ系チェックボタンのクリックイベント。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void On_BtnDesName_Click(object sender, EventArgs e)
        {
            // Pressing the main detail button alone does nothing unless another detail button on
            // the bar is already checked.
            bool CkBtnDesName = false;

            //  「詳細データ」ボタン押されたら
            if (sender == ActiveDh.BarDesName.BtnV)
            {
                // 他が押されているか
                foreach (ToolStripItem btn in ActiveDh.BarDesName.Items)
                {
                    if (btn is MacroButton
                        && btn != ActiveDh.BarDesName.BtnV
                        && ((MacroButton)btn).Checked)
                    {
                        CkBtnDesName = true;
                        break;
                    }
                }
                // 他が押されていないなら抜ける。
                if (!CkBtnDesName)
                {
                    return;
                }
            }

            // The sender is cast to MacroButton, so this handler expects to be wired only to
            // MacroButton clicks.
            MentBtnsChecked(sender, ((MacroButton)sender).Checked, true);
            // The grid is redisplayed after the detail buttons have been updated.
            Redisplay(0); 
        }
        #endregion
    }
}
