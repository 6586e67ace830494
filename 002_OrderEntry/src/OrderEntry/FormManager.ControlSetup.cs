/*
 * Helpers that forms call on their controls. They lay out the tool strips inside a header panel,
 * walk a control tree so each custom control restores or saves its stored state, keep drop-down
 * history, fill value/display lists, build grid columns and apply permissions down a control tree.
 * The list fillers share one text format: entries separated by ";", each split at ":" into a value
 * and a display text. These become rows of a DataTable with columns "VV" and "DD", bound as
 * ValueMember and DisplayMember. The read and write walks recurse into children but stop at the
 * composite controls that isContener lists. SortToolBar and SetWidth keep their own size changes
 * from re-entering them, through the panel Tag or Dh.StartEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {

    public partial class FormManager {

        /// <summary>
        /// フォームのPnlHeaderをソートします
        ///  鑑、サブ工事、設計工番画面、光配線系統確認画面
        ///  コンテナサイズ拡張有りの場合はリサイズが必要
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="pnl"></param>
        public void SortToolBar(Form frm, Panel pnl) {
            // Nothing is laid out for a null panel or while the form is minimized.
            if (pnl == null) return;
            if (frm.WindowState == FormWindowState.Minimized) return;
            // The earlier Tag is kept for the finally block to restore. While the layout runs the
            // Tag holds "sorting", so a nested call made during it returns at once instead of
            // laying out again.
            object ze = pnl.Tag;
            if ((pnl.Tag as string) == "sorting") return;
            try {
                pnl.Tag = "sorting";
                // This return still passes through finally, so a hidden panel gets its Tag back
                // too.
                if (!pnl.Visible) return;

                int gap = 1;
                // Visible strips are keyed by TabIndex + 1 so they are laid out in tab order. On a
                // clash the strip's TabIndex is raised until its key is free, so strips with equal
                // indexes are all kept. Example: two strips with TabIndex 0 get keys 1 and 2, and
                // the second now has TabIndex 1.
                SortedList<int, Control> srtCntl = new SortedList<int, Control>();
                foreach (Control vIT in pnl.Controls) {
                    if (vIT.Visible && vIT is ToolStrip) {
                        // A strip stays visible only if at least one item is visible or sits on
                        // the overflow. A strip whose items are all hidden is hidden here and left
                        // out of the layout.
                        bool vvv = false;
                        foreach (ToolStripItem vn in ((ToolStrip)vIT).Items) {
                            if (vn.Visible || vn.IsOnOverflow)
                                vvv = true;
                            if (vvv == true) break;
                        }
                        vIT.Visible = vvv;
                        if (vIT.Visible) {
                            while (srtCntl.ContainsKey(vIT.TabIndex + 1))
                                vIT.TabIndex = vIT.TabIndex + 1;
                            srtCntl.Add(vIT.TabIndex + 1, vIT);
                        }
                    }
                }
                // Strips are placed left to right from x = 1 with 1-pixel spacing. A strip that
                // would cross the right edge starts a new row just below y_Down, the lowest bottom
                // reached so far.
                int startX = 1;
                int startY = 1;
                int nextY = startY + gap;
                int x = startX;
                int pnlWidth = pnl.Width;
                int pnlHeight = pnl.Height;
                int yMax = 0;
                int y_Down = 0;
                foreach (Control vIT in srtCntl.Values) {
                    // Mono fits an auto-sized strip to its items only when AutoSize is switched on,
                    // not when items are shown or hidden, so it is switched off first.
                    ((ToolStrip)vIT).AutoSize = false;
                    ((ToolStrip)vIT).AutoSize = true;
                    // A wrap happens only when the strip is not already first in its row, so an
                    // over-wide strip stays at startX instead of moving down. Example: pnlWidth
                    // 300, x 250, Width 100 gives x = 1 and nextY = y_Down + 1.
                    if (x + vIT.Width > pnlWidth) {//右にはみ出すとき
                        if (x > startX) {
                            x = startX;
                            nextY = y_Down + startY;
                        }
                    }
                    vIT.Top = nextY;
                    // y_Down is updated from this strip's Bottom through appHelper.Large. It gives
                    // the top of the next row and the final panel height.
                    y_Down = appHelper.Large(y_Down, vIT.Bottom);
                    yMax = y_Down;

                    vIT.Left = x;

                    // A strip wider than the panel loses AutoSize and is cut to pnlWidth - 1 so it
                    // fits.
                    if (vIT.Width > pnlWidth) {//幅がパネルより大きいとき
                        ((ToolStrip)vIT).AutoSize = false;
                        vIT.Width = pnlWidth - 1;
                    }
                    // startY (1) is reused here as the horizontal spacing to the next strip.
                    x = x + vIT.Width + startY;
                    // While strips are placed, the panel is grown whenever one reaches below its
                    // bottom.
                    if (vIT.Top + vIT.Height > pnlHeight) {
                        pnl.Height = vIT.Top + vIT.Height + startY;
                    }
                }
                // The final height is the lowest bottom plus 1. For three known form/panel pairs a
                // matching panel gets the same height. Any other pairing, except on a
                // FloatingGridForm, goes to AppStartup.Err.Exit with the given message.
                if (yMax > 0) {
                    pnl.Height = yMax + startX;
                    if (frm is DataEntryForm && pnl == ((DataEntryForm)frm).PnlHeader) {
                        ((DataEntryForm)frm).PnlTop.Height = yMax + startX;
                    } else if (frm is PlanEditorForm && pnl == ((PlanEditorForm)frm).PnlHeader) {
                        ((PlanEditorForm)frm).PnlHeader.Height = yMax + startX;
                    } else if (frm is PartsStructureForm && pnl == ((PartsStructureForm)frm).PnlPrtsTreeHeader) {
                        ((PartsStructureForm)frm).PnlPrtsTreeHeader.Height = yMax + startX;
                    } else if (!(frm is FloatingGridForm)) {
                        AppStartup.Err.Exit("ULF.SortToolBar() wo PnlHeader igai de siyou suru baai ha tyuui site kudasai");
                    }
                }
                return;
            } catch (Exception ex) {
                // Errors go to AppStartup.Err.InCatch. The finally block then puts the original
                // Tag back in every case.
                AppStartup.Err.InCatch(ex);
            } finally {
                pnl.Tag = ze;
            }
        }
        /// <summary>
        /// コントナコントローラの場合はTRUEを戻す
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool isContener(Control c) {
            // Returns false for the listed composite controls, which the read and write walks then
            // do not enter. Every other control gives true, so callers also check HasChildren.
            if ((c is StatefulToolStrip) || (c is EditDbControl) || (c is TextBoxWithLabel) || (c is RadioButtonGroup) || (c is BindingCheckBox) || (c is ConditionRow)) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 指定したコンテナーの、コントロールの設定を読み込む。
        /// </summary>
        /// <param name="cnt"></param>
        public void AllReadControlEnv(Control cnt) {
            // Stored states are not restored while AppStartup.Network.IsReady is false.
            if (!AppStartup.Network.IsReady) {
                return;
            }

            var prevSkipWriteingMacro = AppGlobals.SkipWriteingMacro;
            try {
                // SkipWriteingMacro is held true while restoring, and the finally block always
                // puts back its earlier value, even if a ReadPos throws.
                AppGlobals.SkipWriteingMacro = true;
                // Only the listed types restore themselves through ReadPos, and any other
                // container is entered when isContener allows. A nested call saves the flag as
                // true, so the flag stays true until the outermost call's finally block.
                foreach (Control w in cnt.Controls) {
                    if (w is TextBoxWithLabel) {
                        ((TextBoxWithLabel)w).ReadPos();
                    } else if (w is BindingCheckBox) {
                        ((BindingCheckBox)w).ReadPos();
                    } else if (w is RadioButtonGroup) {
                        ((RadioButtonGroup)w).ReadPos();
                    } else if (w is ConditionRow) {
                        ((ConditionRow)w).ReadPos();
                    } else if (w is StatefulToolStrip) {
                        ((StatefulToolStrip)w).ReadPos();
                    }
                    if (isContener(w) && w.HasChildren) {
                        AllReadControlEnv(w);
                    }
                }
                return;
            } catch (Exception ex) {
                // An error ends the walk at this level and is shown through AppStartup.Err.Show.
                // Each nested call catches its own errors, so a failing subtree does not stop its
                // parent's remaining children.
                AppStartup.Err.Show("●", ex);
            } finally {
                AppGlobals.SkipWriteingMacro = prevSkipWriteingMacro;
            }
            return;
        }
        /// <summary>
        /// 指定したコンテナーの、コントロールの設定を書き込む。
        /// </summary>
        /// <param name="cnt"></param>
        /// <param name="b"></param>
        public void AllWriteControlEnv(Control cnt, bool b) {
            // The container is walked only when its Visible equals b, so with b true a hidden
            // container is skipped whole. A child is handled when its Visible matches b.
            // BindingNavigator and SingleButtonToolBar children are handled either way.
            if (cnt.Visible == b) {
                foreach (Control w in cnt.Controls) {
                    if (w.Visible == b || w is BindingNavigator || w is SingleButtonToolBar) {//コントローラ配下の色変え対策
                        if (w is BindingCheckBox) {
                            ((BindingCheckBox)w).WritePos();
                        } else if (w is RadioButtonGroup) {
                            ((RadioButtonGroup)w).WritePos();
                        } else if (w is ConditionRow) {
                            ((ConditionRow)w).WritePos(-1);
                        } else if (w is BindingNavigator) {
                            // A BindingNavigator has no WritePos of its own and is saved through
                            // this static helper.
                            StatefulToolStrip.BindingNavigatorWritePos((BindingNavigator)w);
                        } else if (w is StatefulToolStrip) {
                            ((StatefulToolStrip)w).WritePos(-1);
                        } else if (w is TransactionPanel) {
                            ((TransactionPanel)w).WritePos();
                        }
                        // TransactionPanel is not in isContener's list, so after saving its own
                        // state its children are walked as well.
                        if (isContener(w) && w.HasChildren) {
                            AllWriteControlEnv(w, b);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saves only controls that are visible.
        /// </summary>
        public void AllWriteControlEnv(Control cnt) {
            AllWriteControlEnv(cnt, true);
        }
        /// <summary>
        /// 指定したコンテナーの、コントロールの設定を書き込む。
        /// </summary>
        /// <param name="pnl"></param>
        public void WriteEditDbPos(Control pnl) {
            // Only direct children are visited. EditDbControl is neither saved by
            // AllWriteControlEnv nor entered by either walk, so its state is saved only here.
            foreach (Control w in pnl.Controls) {
                if (w is EditDbControl) {
                    ((EditDbControl)w).WritePos();
                }
            }
        }
        /// <summary>
        /// Saves only the direct children of a visible container and does not recurse or check each
        /// child's visibility. Unlike AllWriteControlEnv it also saves TextBoxWithLabel.
        /// </summary>
        public void WriteXcont(Control cnt) {
            if (cnt.Visible) {
                foreach (Control w in cnt.Controls) {
                    if (w is TextBoxWithLabel) {
                        ((TextBoxWithLabel)w).WritePos();
                    } else if (w is BindingCheckBox) {
                        ((BindingCheckBox)w).WritePos();
                    } else if (w is RadioButtonGroup) {
                        ((RadioButtonGroup)w).WritePos();
                    } else if (w is ConditionRow) {
                        ((ConditionRow)w).WritePos(-1);
                    } else if (w is StatefulToolStrip) {
                        ((StatefulToolStrip)w).WritePos(-1);
                    }
                }
            }
        }
        /// <summary>
        /// プルダウン履歴
        /// </summary>
        /// <param name="Combo"></param>
        /// <param name="AddMode">True:登録or置換 False:削除</param>
        public string MentPickList(ToolStripComboBox Combo, bool AddMode, int max = 0) {
            // An empty combo text changes nothing and returns "".
            if (TextExtensions.isNull(Combo.Text)) {
                return "";
            }

            // HZ removes a text from the items if present, so each text is listed once.
            Action<string> HZ = a => {
                if (Combo.Items.Contains(a)) {
                    Combo.Items.Remove(a);
                }
            };

            string newVal = Combo.Text;
            string oldVal = "";
            // The history length comes from AppStartup.Network.PullDownCount unless max is
            // positive.
            int pull = AppStartup.Network.PullDownCount;
            if (max > 0) {
                pull = max;
            }

            // Add mode drops any old copy, writes the text over item 0 and inserts a new blank at
            // index 0. Items from index pull upward are then trimmed. Example: items "", "A", "B"
            // with text "B" and pull 2 become "", "B", "A"; then index 2 is cut, leaving "", "B".
            if (AddMode == true) {  //Add件
                HZ(newVal);
                if (Combo.Items.Count > 0) {
                    Combo.Items[0] = newVal;

                } else {
                    Combo.Items.Add(newVal);
                }
                Combo.Items.Insert(0, "");
                for (int v = Combo.Items.Count - 1; v >= pull && v >= 0; v--) {
                    Combo.Items.RemoveAt(v);
                }
            } else {
                // Delete mode asks for confirmation, with message 2854 followed by the text.
                // Cancelling returns "" and leaves the list as it is.
                if (!appHelper.MsgDlg(MessageTranslator.TransMsg(2854) + newVal, null)) {
                    return "";
                }

                HZ(newVal);
                oldVal = newVal;
                newVal = "";

            }
            // Add mode keeps the text in the box and returns "". A confirmed delete clears the box
            // and returns the removed text.
            Combo.Text = newVal;

            return oldVal;
        }
        /// <summary>
        /// Looks at the first MacroButton whose Tag converts to 0 and that is checked with
        /// non-empty text. Its text gives chk = 1, or 0 for message 3771, or 2 for message 3774.
        /// With no such button chk stays 0. Cases 0 and 2 set the same caption: 11089 for the
        /// button named "BBtnTourokuWRec", 27 for others. Case 1 sets 3988. All cases colour the
        /// caption maroon.
        /// </summary>
        public void BtnCaptionSet(StatefulToolStrip Tbar, MacroButton Btn) {
            int chk = 0;
            foreach (ToolStripItem v in Tbar.Items) {
                if (v is MacroButton && appHelper.ConvI(((MacroButton)v).Tag) == 0 && ((MacroButton)v).Checked && TextExtensions.isNotNull(((MacroButton)v).Text)) {
                    chk = 1;
                    if (((MacroButton)v).Text == MessageTranslator.TransMsg(3771)) {
                        chk = 0;
                    }
                    if (((MacroButton)v).Text == MessageTranslator.TransMsg(3774)) {
                        chk = 2;
                    }
                    break;
                }
            }
            switch (chk) {
                case 0:
                    if (Btn.Name == "BBtnTourokuWRec") {
                        Btn.Text = MessageTranslator.TransMsg(11089);
                    } else {
                        Btn.Text = MessageTranslator.TransMsg(27);
                    }
                    Btn.ForeColor = Color.Maroon;
                    break;
                case 1:
                    Btn.Text = MessageTranslator.TransMsg(3988);
                    Btn.ForeColor = Color.Maroon;
                    break;
                case 2:
                    if (Btn.Name == "BBtnTourokuWRec") {
                        Btn.Text = MessageTranslator.TransMsg(11089);
                    } else {
                        Btn.Text = MessageTranslator.TransMsg(27);
                    }
                    Btn.ForeColor = Color.Maroon;
                    break;
            }
        }
        /// <summary>
        /// プルダウンブレークポントの値
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="dType"></param>
        /// <param name="str"></param>
        public void SetPullDownList(ComboBox cb, Type dType, string str) {
            // An empty list string changes nothing. DropDownWidth only grows: each text is
            // measured through a temporary Label, and the width becomes the widest text plus 5
            // when that is wider.
            if (TextExtensions.isNull(str)) {
                return;
            }
            int ww = cb.DropDownWidth;
            int mm = 0;
            Label l = new Label();
            // If ":" appears anywhere, each ";" entry is cut from str and split at ":" into a
            // value and a display text, which are bound through a DataTable. Example: "1:A;2:B"
            // with an int type gives rows (1, "A") and (2, "B").
            if (str.Contains(":")) {
                DataTable rdt = new DataTable();
                rdt.Columns.Add("VV", dType);
                rdt.Columns.Add("DD", typeof(string));
                while (TextExtensions.isNotNull(str)) {
                    string vv = AppStartup.Ui.CutStr(";", ref str, false);
                    string wp = AppStartup.Ui.CutStr(":", ref vv, false);
                    DataRow dr = rdt.NewRow();
                    // For an int value type the value text is converted with AppStartup.Ui.ConvI.
                    // Any other type stores the text as it is.
                    if (dType == typeof(int)) {
                        dr["VV"] = AppStartup.Ui.ConvI(wp);
                        dr["DD"] = vv;
                    } else {
                        dr["VV"] = wp;
                        dr["DD"] = vv;
                    }
                    rdt.Rows.Add(dr);
                    l.Text = vv;
                    mm = appHelper.TextWidth(l);
                    if ((mm + 5) > ww) {
                        ww = mm + 5;
                    }
                }
                // AcceptChanges marks the new rows unchanged before the table is bound.
                rdt.AcceptChanges();
                cb.DataSource = rdt;
                cb.ValueMember = "VV";
                cb.DisplayMember = "DD";
            } else {
                string st = "";
                while (TextExtensions.isNotNull(str)) {
                    st = AppStartup.Ui.CutStr(";", ref str, false);
                    l.Text = st;
                    mm = appHelper.TextWidth(l);
                    if ((mm + 5) > ww) {
                        ww = mm + 5;
                    }
                    cb.Items.Add(st);
                }
            }
            cb.DropDownWidth = ww;
        }
        /// <summary>
        /// Resets each ConditionRow that is a direct child of the panel: the value text is cleared,
        /// the field text only when ClrField is true, and both flags are set false. Other and
        /// nested controls are untouched.
        /// </summary>
        public void ClearSiboriPnl(Panel pnl, bool ClrField) {
            Action<ConditionRow> LK = (a) => {
                a._ValText = "";
                if (ClrField) {
                    a._FieldText = "";
                }
                a.isChangeFlg = false;
                a.refindDrop = false;
            };
            for (int vv = 0; vv < pnl.Controls.Count; vv++) {
                if (pnl.Controls[vv] is ConditionRow) {
                    LK(((ConditionRow)pnl.Controls[vv]));
                }
            }
        }
        /// <summary>
        /// True as soon as any MacroButton on the strip is checked. Other item types are ignored.
        /// </summary>
        public bool IsChecked(ToolStrip strp) {
            foreach (ToolStripItem v in strp.Items) {
                if (v is MacroButton && ((MacroButton)v).Checked) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Unchecks every MacroButton on the strip. Returns false in all cases.
        /// </summary>
        public bool OffAllBtns(ToolStrip strp) {
            foreach (ToolStripItem v in strp.Items) {
                if (v is MacroButton) {
                    ((MacroButton)v).Checked = false;
                }
            }
            return false;
        }
        /// <summary>
        /// Sizes column cn to fill the width the other columns leave. sa is the width held back,
        /// and 0 means the row-header width when headers show. Example: client width 500, other
        /// columns 300 and headers 40 give 500 - 300 - 40 - 2 = 158. A negative result leaves the
        /// width unchanged.
        /// </summary>
        public void SetGridWidth(DataGridView Grid, int cn, int sa = 0) {
            if (Grid.ColumnCount == 0) {
                return;
            }
            if (sa == 0) {
                if (Grid.RowHeadersVisible == true) {
                    sa = Grid.RowHeadersWidth;
                }
            }
            int ww = 0;
            for (int w = 0; w < Grid.ColumnCount; w++) {
                if (w != cn) {
                    ww += Grid.Columns[w].Width;
                }
            }
            int hw = Grid.ClientSize.Width - ww - sa - 2;
            if (hw >= 0) {
                Grid.Columns[cn].Width = hw;
            }
        }
        /// <summary>
        /// Moves every item from moto to saki, after removing moto from its parent. Items go first
        /// into a temporary strip in reverse order and then to saki in reverse again, so saki gets
        /// them in their original order after a three-space spacer label. An item belongs to only
        /// one ToolStrip, so adding it elsewhere takes it from the old one. Each loop therefore
        /// runs from the end.
        /// </summary>
        public void MoveBtnTo(ToolStrip moto, ToolStrip saki, bool BtnVChecked, bool Migi = false) {
            ToolStrip work = new ToolStrip();
            MacroButton BtnV = null;
            List<ToolStripItem> BtnVList = null;
            moto.Parent.Controls.Remove(moto);
            for (int w = moto.Items.Count - 1; w >= 0; w--) {
                // An item named "BtnVnv" becomes BtnV, and its Tag gets a new list. Every other
                // moved item is then recorded there, with Available set to BtnVChecked. If several
                // items have that name, the first in order is kept, because the loop runs
                // backwards.
                if (moto.Items[w].Name == "BtnVnv") {  //通常のオプションボタンもおくコントロールを考慮して・・
                    BtnV = (MacroButton)moto.Items[w];
                    BtnVList = new List<ToolStripItem>();
                    BtnV.Tag = BtnVList;
                }
                work.Items.Add(moto.Items[w]);
            }
            ToolStripLabel jouya = new ToolStripLabel();
            jouya.Text = "   ";
            saki.Items.Add(jouya);
            for (int w = work.Items.Count - 1; w >= 0; w--) {
                if (BtnV != null && BtnV != work.Items[w]) {
                    work.Items[w].Available = BtnVChecked;
                    BtnVList.Add(work.Items[w]);
                }
                // With Migi true every moved item is right-aligned on saki.
                if (Migi == true) work.Items[w].Alignment = ToolStripItemAlignment.Right;
                saki.Items.Add(work.Items[w]);
            }
        }
        /// <summary>
        /// Handles a width change on a column. Only columns in the range FixCols to FixCols +
        /// AppGlobals.Maxb - 1 are handled. The finally block sets Dh.StartEvent back to true even
        /// after the early range return, and Err.End is not reached then.
        /// </summary>
        public void SetWidth(DataHouseControl Dh, int FixCols, ref int WdyWidth, ref int HdyWidth, DataGridViewColumnEventArgs e, ref bool DoSetWidth) {
            try {
                AppStartup.Err.Begin(MessageTranslator.TransMsg(30363));

                if (e.Column.Index < FixCols || e.Column.Index >= FixCols + AppGlobals.Maxb) {
                    return;
                }

                DataGridView Grid = e.Column.DataGridView;
                Color k0 = e.Column.HeaderCell.Style.BackColor;
                string jt;
                // The prompt depends on the owner form and on whether the column's header back
                // colour is red.
                if (Dh.OwnerFrm == CaleMakeForm.Instance) {                     //確認画面である
                    jt = MessageTranslator.TransMsg(30364);
                } else {
                    if (k0 == Color.Red) {                           //場所・住所調整
                        jt = MessageTranslator.TransMsg(30365);
                    } else {                                          //工事名
                        jt = MessageTranslator.TransMsg(30366);
                    }
                }

                Dh.StartEvent = false;
                // Once the user agrees, DoSetWidth stays true for the caller, so later calls with
                // the same flag do not ask again. Every column in the range with the same header
                // colour gets the new width. The width is also stored in HdyWidth for red headers
                // and WdyWidth for others.
                if (DoSetWidth || appHelper.MsgDlg(jt, null)) {
                    DoSetWidth = true;
                    if (k0 == Color.Red) {                           //場所・住所列
                        HdyWidth = e.Column.Width;
                    } else {
                        WdyWidth = e.Column.Width;
                    }
                    foreach (DataGridViewColumn clm in Grid.Columns) {//配列の順で受ける
                        if (clm.HeaderCell.Style.BackColor == k0 && clm.Index >= FixCols && clm.Index < FixCols + AppGlobals.Maxb) {
                            clm.Width = e.Column.Width;
                        }
                    }
                }
                AppStartup.Err.End(MessageTranslator.TransMsg(30363));
            } catch (Exception ex) {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30363), ex);
            } finally {
                Dh.StartEvent = true;
            }
        }
        /// <summary>
        /// Adds an unsortable text column bound to and named after PropertyName, with the header
        /// centred and cells left-aligned. A read-only column gets AppGlobals.ReadOnlyColor as its
        /// back colour. The column is returned for further setup.
        /// </summary>
        public DataGridViewTextBoxColumn AddTextBox(DataGridView Grid, string HdStr, string PropertyName, int wd, string hint = "", bool ReadOnlyFlg = false) {
            DataGridViewTextBoxColumn clm = new DataGridViewTextBoxColumn();
            clm.HeaderText = HdStr;
            clm.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clm.Width = wd;
            clm.SortMode = DataGridViewColumnSortMode.NotSortable;
            clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            clm.DataPropertyName = PropertyName;
            clm.Name = PropertyName;
            clm.ToolTipText = hint;
            clm.Resizable = DataGridViewTriState.True;
            if (ReadOnlyFlg == true) {
                clm.ReadOnly = true;
                clm.DefaultCellStyle.BackColor = AppGlobals.ReadOnlyColor;
            }
            Grid.Columns.Add(clm);
            return clm;
        }
        /// <summary>
        /// Check-box columns default to 20 pixels wide and cannot be resized.
        /// </summary>
        public DataGridViewCheckBoxColumn AddCheckBox(DataGridView Grid, string HdStr, string PropertyName, int wd = 20, string hint = "") {
            DataGridViewCheckBoxColumn clm = new DataGridViewCheckBoxColumn();
            clm.HeaderText = HdStr;
            clm.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clm.Width = wd;
            clm.SortMode = DataGridViewColumnSortMode.NotSortable;
            clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            clm.DataPropertyName = PropertyName;
            clm.Name = PropertyName;
            clm.ToolTipText = hint;
            clm.Resizable = DataGridViewTriState.False;
            Grid.Columns.Add(clm);
            return clm;
        }
        /// <summary>
        /// Same setup as AddTextBox, for a flat combo column, which the caller still has to fill
        /// with a list.
        /// </summary>
        public DataGridViewComboBoxColumn AddCombBox(DataGridView Grid, string HdStr, string PropertyName, int wd, string hint = "", bool ReadOnlyFlg = false) {
            DataGridViewComboBoxColumn clm = new DataGridViewComboBoxColumn();
            clm.HeaderText = HdStr;
            clm.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clm.FlatStyle = FlatStyle.Flat;
            clm.Width = wd;
            clm.SortMode = DataGridViewColumnSortMode.NotSortable;
            clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            clm.DataPropertyName = PropertyName;
            clm.FlatStyle = FlatStyle.Flat;
            clm.Name = PropertyName;
            clm.ToolTipText = hint;
            clm.Resizable = DataGridViewTriState.True;
            if (ReadOnlyFlg == true) {
                clm.ReadOnly = true;
                clm.DefaultCellStyle.BackColor = AppGlobals.ReadOnlyColor;
            }
            Grid.Columns.Add(clm);
            return clm;
        }
        /// <summary>
        /// Replaces column FldName with a combo column filled from DDListStr with int values. It
        /// copies the binding, header, tooltip, width, frozen state, read-only state and back
        /// colour. The new column is inserted at the old index before the old one is removed. It is
        /// named only afterwards, so Columns[FldName] still finds the old column until then.
        /// </summary>
        public void ChngGridColumnToCombo(EnhancedGrid Grid, string FldName, string DDListStr) {
            DataGridViewComboBoxColumn clm = new DataGridViewComboBoxColumn();
            AddDDList(ref clm, DDListStr, null, false);
            clm.DataPropertyName = FldName;
            clm.HeaderText = Grid.Columns[FldName].HeaderText;
            clm.ToolTipText = Grid.Columns[FldName].ToolTipText;
            clm.Width = Grid.Columns[FldName].Width;
            clm.Frozen = Grid.Columns[FldName].Frozen;
            clm.ReadOnly = Grid.Columns[FldName].ReadOnly;
            clm.DefaultCellStyle.BackColor = Grid.Columns[FldName].DefaultCellStyle.BackColor;
            clm.FlatStyle = FlatStyle.Flat;
            Grid.Columns.Insert(Grid.Columns[FldName].Index, clm);
            Grid.Columns.Remove(FldName);
            clm.Name = FldName;
        }
        /// <summary>
        /// DataGridようのコンボを追加
        /// </summary>
        /// <param name="clm"></param>
        /// <param name="nokori"></param>
        /// <param name="tp"></param>
        /// <param name="kubetu"></param>
        public void AddDDList(ref DataGridViewComboBoxColumn clm, string nokori, Type tp = null, bool kubetu = false) {
            // Same entry format and width rule as SetPullDownList, but always builds a DataTable
            // and replaces the column's DataSource. The value type defaults to int, and kubetu
            // sets the table's case sensitivity.
            if (TextExtensions.isNull(nokori)) {
                return;
            }
            Label l = new Label();
            int mm = 0;
            int ww = clm.DropDownWidth;
            DataTable dt = new DataTable();
            dt.CaseSensitive = kubetu;
            if (tp == null) {
                tp = typeof(int);
            }
            dt.Columns.Add("VV", tp);
            dt.Columns.Add("DD", typeof(string));
            while (TextExtensions.isNotNull(nokori)) {
                string st = appHelper.CutStr(";", ref nokori, false);
                string wp = appHelper.CutStr(":", ref st, false);
                // A list text missing from XDICT comes as its placeholder "#id": no value to list.
                if (tp == typeof(int) && !appHelper.IsInt(wp)) continue;
                DataRow dr = dt.NewRow();
                if (tp == typeof(int)) {
                    dr["VV"] = appHelper.ConvI(wp);
                    dr["DD"] = st;
                } else {
                    dr["VV"] = wp;
                    dr["DD"] = st;
                }
                dt.Rows.Add(dr);
                l.Text = st;
                mm = appHelper.TextWidth(l);
                if ((mm + 5) > ww) {
                    ww = mm + 5;
                }
            }
            dt.AcceptChanges();
            clm.DataSource = dt;
            clm.ValueMember = "VV";
            clm.DisplayMember = "DD";
            clm.DropDownWidth = ww;
        }
        /// <summary>
        /// 表から0はVを1はD移すの発展形、民用資材にマッチ
        /// </summary>
        /// <param name="clm"></param>
        /// <param name="Motodtbl"></param>
        /// <param name="tp"></param>
        public void AddDDListFromDt(ref DataGridViewComboBoxColumn clm, DataTable Motodtbl, Type tp) {
            // The first column of Motodtbl becomes the value and the second the display. If the
            // combo already holds a table with VV and DD, the new rows are merged into it. With no
            // primary key, Merge appends them.
            Label l = new Label();
            int mm = 0;
            int ww = clm.DropDownWidth;
            DataTable zdt = null;
            if (clm.DataSource != null && clm.DataSource is DataTable && ((DataTable)clm.DataSource).Columns.Contains("VV") && ((DataTable)clm.DataSource).Columns.Contains("DD")) {
                zdt = (DataTable)clm.DataSource;
            }
            DataTable dt = new DataTable();
            // If the first column already has type tp, a copy is renamed, and any further columns
            // are kept. Otherwise a two-column table is built, and each value is converted to tp
            // as it is assigned to the row.
            if (Motodtbl.Columns[0].DataType == tp) {
                dt = Motodtbl.Copy();
                dt.Columns[0].ColumnName = "VV";
                dt.Columns[1].ColumnName = "DD";
            } else {
                dt.Columns.Add("VV", tp);
                dt.Columns.Add("DD", Motodtbl.Columns[1].DataType);
                foreach (DataRow wust in Motodtbl.Rows) {
                    DataRow wu = dt.NewRow();
                    wu[0] = wust[0];
                    wu[1] = wust[1];
                    dt.Rows.Add(wu);
                }
            }
            // The width is measured from every display text in the source table.
            foreach (DataRow wb in Motodtbl.Rows) {
                l.Text = wb[1].ToString();
                mm = appHelper.TextWidth(l);
                if ((mm + 5) > ww) {
                    ww = mm + 5;
                }
            }
            if (zdt != null) {
                zdt.Merge(dt);
                dt = zdt;
            }
            clm.DataSource = dt;
            clm.ValueMember = "VV";
            clm.DisplayMember = "DD";
            clm.DropDownWidth = ww;
        }
        /// <summary>
        /// SQLStr is rewritten in place by sqlHelper.X_TblHenkan, so the caller gets the rewritten
        /// text back. The query's table is cleared afterwards, which is possible because
        /// AddDDListFromDt binds a copied or newly built table.
        /// </summary>
        public void AddDDListFromSQL(ref DataGridViewComboBoxColumn clm, ref string SQLStr, Type tp) {
            if (TextExtensions.isNull(SQLStr)) {
                return;
            }
            DataRowEditor tbl = new DataRowEditor();
            SQLStr = sqlHelper.X_TblHenkan(SQLStr, false, true);
            tbl.GetSQL(SQLStr);
            AddDDListFromDt(ref clm, tbl.Table, tp);
            tbl.Table.Clear();
        }
        /// <summary>
        /// dataGridviewから落とし込む
        /// </summary>
        /// <param name="clm"></param>
        /// <param name="clmGrid"></param>
        public void AddDDListFromGridCBox(ref TComboBox clm, DataGridViewComboBoxColumn clmGrid) {
            // The grid column's DataSource object itself is bound, not a copy, so both controls
            // show the same rows. It must have VV and DD columns.
            clm.DataSource = clmGrid.DataSource;
            clm.ValueMember = "VV";
            clm.DisplayMember = "DD";
            clm.DropDownWidth = clmGrid.DropDownWidth;
        }
        /// <summary>
        /// "D=H:X;1:あ;2:い;3:う;4:え;5:お;:値なし"
        ///                    //"c=C:あ;1:い;2:う;3:え;4:お"
        /// </summary>
        /// <param name="Cmb"></param>
        /// <param name="nokori"></param>
        public void AddDDList(ref TComboBox Cmb, string nokori, Type tp = null) {
            // Builds the same VV/DD table as the grid-column overload but leaves the drop-down
            // width unchanged. The value type defaults to int.
            if (TextExtensions.isNull(nokori)) {
                return;
            }
            DataTable ut = new DataTable();
            if (tp == null) {
                tp = typeof(int);
            }
            ut.Columns.Add("VV", tp);
            ut.Columns.Add("DD", typeof(string));
            while (TextExtensions.isNotNull(nokori)) {
                string st = appHelper.CutStr(";", ref nokori, false);
                string wp = appHelper.CutStr(":", ref st, false);
                DataRow dr = ut.NewRow();
                if (tp == typeof(int)) {
                    dr["VV"] = appHelper.ConvI(wp);
                    dr["DD"] = st;
                } else {
                    dr["VV"] = wp;
                    dr["DD"] = st;
                }
                ut.Rows.Add(dr);
            }
            ut.AcceptChanges();
            Cmb.DataSource = ut;
            Cmb.ValueMember = "VV";
            Cmb.DisplayMember = "DD";
        }
        /// <summary>
        /// SQLから作る、IPORDERのDD解説を作る
        /// その時のブレークポイントの区切り文字は「;」
        /// </summary>
        /// <param name="clm"></param>
        public void MentDDListForIPOrder(DataGridViewComboBoxColumn clm, Type tp = null) {
            // Each distinct IPORDER value from rows matched by the IDATE condition is used as both
            // value and display. A blank entry is added at the end and the leading ";" is removed.
            // Example: values A and B give "A:A;B:B;:". The do-while body runs once before the
            // first Next.
            string v = "";
            ActTable cp = new ActTable();
            cp.GetSQL("Select distinct IPORDER from " + AppStartup.HActTbl + " where " + sqlHelper.IsNull("IDATE", false));
            do {
                v = v + ";" + cp.iPOrder + ":" + cp.iPOrder;
            } while (cp.Next());
            v += ";:";
            cp.Table.Clear();
            if (TextExtensions.isNull(v)) {
                v = ":;";
            } else {
                v = TextExtensions.RemoveStart(v, ";");
            }
            AddDDList(ref clm, v, tp, false);
        }
        /// <summary>
        /// 全てのコントロールーの属性を確認してSetしていきます。
        /// </summary>
        /// <param name="cnt"></param>
        public void ZokuseiSet(Control cnt) {
            // Applies SetKengen down the whole control tree, entering every child with no
            // isContener check. A DataEntryForm gets one call per DataHouseControl grid. A
            // ToolStrip also has its items set, last to first, and so gets a second call at the
            // line after the if-chain. Context menus and DataHouseControl grids get calls of their
            // own too.
            if (cnt is DataEntryForm) {
                foreach (DataHouseControl vv in ((DataEntryForm)cnt).DhList) {
                    AppStartup.Sessions.SetKengen(cnt, vv.Grid);
                }
            } else if (cnt is ToolStrip) {
                AppStartup.Sessions.SetKengen(cnt);
                for (int wq = ((ToolStrip)cnt).Items.Count - 1; wq >= 0; wq--) {
                    SetToolItemPermissions(((ToolStrip)cnt).Items[wq]);
                }
            }
            AppStartup.Sessions.SetKengen(cnt);
            foreach (Control vIT in cnt.Controls) {
                ZokuseiSet(vIT);
            }
            if (cnt.ContextMenuStrip != null) {
                SetContextMenuPermissions(cnt.ContextMenuStrip);
            }
            if (cnt is DataHouseControl) {
                OrderGrid vv = ((DataHouseControl)cnt).Grid;
                AppStartup.Sessions.SetKengen(cnt, vv);
            }
        }

        /// <summary>
        /// Sets one item, then recurses into the drop-down items of a MacroMenuItem.
        /// </summary>
        private void SetToolItemPermissions(ToolStripItem item) {
            AppStartup.Sessions.SetKengen(item);
            if (item is MacroMenuItem) {
                MacroMenuItem menuItem = (MacroMenuItem)item;
                for (int wq = menuItem.DropDownItems.Count - 1; wq >= 0; wq--) {
                    SetToolItemPermissions(menuItem.DropDownItems[wq]);
                }
            }
        }

        /// <summary>
        /// The menu itself is set before its items.
        /// </summary>
        private void SetContextMenuPermissions(ContextMenuStrip menu) {
            AppStartup.Sessions.SetKengen(menu);
            for (int wq = menu.Items.Count - 1; wq >= 0; wq--) {
                // Every context menu item is set, and menu items recurse into their drop-down items.
                SetToolItemPermissions(menu.Items[wq]);
            }
        }

        /// <summary>
        /// Only visible TransactionPanels placed directly on the form are switched, each with -1.
        /// </summary>
        public void CloseAllPnl(Form frm) {
            foreach (Control vIT in frm.Controls) {
                if (vIT is TransactionPanel && vIT.Visible) {
                    ((TransactionPanel)vIT).Switch(-1);
                }
            }
        }
        /// <summary>
        /// Expands the subtree of the selected node, or the whole tree when nothing is selected.
        /// </summary>
        public void OpenTreeView(TreeView TrVw) {
            if (TrVw.SelectedNode == null)
                TrVw.ExpandAll();
            else
                TrVw.SelectedNode.ExpandAll();
        }
        /// <summary>
        /// Collapses everything, then expands only the node now at the top, so its direct children
        /// show. An empty tree is left alone.
        /// </summary>
        public void CloseTreeView(TreeView TrVw) {
            if (TrVw.TopNode != null) {
                TrVw.CollapseAll();
                TrVw.TopNode.Expand();
            }
        }
        /// <summary>
        /// Reads a ";"-separated setting for key fstr in a fixed field order: r, label, half, font
        /// size, ro, back colour, fore colour, ime. r is never below 1. Example: "3;Name;;9;1;;;2"
        /// gives r 3, lbl "Name", FSizeStr "9", ro "1", ime 2 and empty strings elsewhere. A
        /// missing key returns false with r 1, ime 0 and empty strings.
        /// </summary>
        public bool GetZokusei(SortedList<string, string> ZSList, string fstr, out string BClrStr, out string FClrStr, out int r, out string lbl, out string half, out string FSizeStr, out string ro, out int ime) {
            bool ValV = false;
            string BClr = "";
            string restStr = "";
            if (ZSList.ContainsKey(fstr)) {
                string V = ZSList[fstr];
                restStr = V;
                BClr = appHelper.CutStr(";", ref restStr, false);
                if (TextExtensions.isNotNull(BClr)) {
                    r = appHelper.ConvI(BClr);
                    if (r < 1) {
                        r = 1;
                    }
                } else {
                    r = 1;
                }
                lbl = appHelper.CutStr(";", ref restStr, false);
                half = appHelper.CutStr(";", ref restStr, false);
                FSizeStr = appHelper.CutStr(";", ref restStr, false);
                ro = appHelper.CutStr(";", ref restStr, false);
                BClrStr = appHelper.CutStr(";", ref restStr, false);
                FClrStr = appHelper.CutStr(";", ref restStr, false);
                ime = appHelper.ConvI(appHelper.CutStr(";", ref restStr, false));
                ValV = true;
            } else {
                r = 1; lbl = ""; half = ""; FSizeStr = ""; BClrStr = ""; FClrStr = ""; ro = ""; ime = 0;
            }
            return ValV;
        }
    }
}
