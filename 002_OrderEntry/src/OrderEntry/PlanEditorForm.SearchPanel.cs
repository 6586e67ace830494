/*
 * Filters and navigates plan search results in the editor's two grids. BuildSearchResults runs the
 * predicate list over PlanItem.Plans.CNList, either chaining each predicate as its own Where or
 * merging them through OrElse. It orders the matches by Vendor or Bumo depending on which grid is
 * active, then hides every grid group whose key is absent from the matches. FindPrevious and
 * FindNext step through DispSearchlist from the shared index NowSearchDisp, select the next usable
 * cell and scroll the grid around it. The remaining handlers start PlanSearch from the Enter key,
 * the search button or a change, open and reset the condition panel, and keep BtnSibori in step
 * with the panel's visibility.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Management;
using System.Diagnostics;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 検索
    /// </summary>
    public partial class PlanEditorForm : BaseDockForm2
    {

        #region 検索処理系メソッド
        /// <summary>仕入先か得意先だけ、選択検索する</summary>
        /// <param name="LogicList"></param>
        void BuildSearchResults(SortedList<int, Expression<Func<KeyValuePair<string, PlanItem>, bool>>> LogicList = null)
        {
            // Holds the matches keyed by their position in the ordered query, so key 0 is the
            // first row of the chosen sort order.
            SortedList<int, PlanItem> tmpList = new SortedList<int, PlanItem>();

            // ToiraU gets each distinct Vendor and TotyakU each distinct Bumo among the matches.
            // The int key is only the position where the value first appeared; later code looks up
            // values only.
            SortedList<int, string> ToiraU = new SortedList<int, string>();
            SortedList<int, string> TotyakU = new SortedList<int, string>();

            IEnumerable<KeyValuePair<string, PlanItem>> WQ = null;
            // With this flag set, each predicate wraps the query in another Where, so a plan must
            // pass all of them. Otherwise the predicates are merged through OrElse and applied in
            // a single Where.
            if (AppStartup.Network.CBMySelectAndChecked)
            {
                WQ = PlanItem.Plans.CNList;
                // AsQueryable over an in-memory sequence compiles and runs the expression trees as
                // ordinary LINQ to Objects.
                foreach (Expression<Func<KeyValuePair<string, PlanItem>, bool>> eqx in LogicList.Values)
                {
                    WQ = WQ.AsQueryable().Where(eqx);
                }
                // The sort key follows the grid being filtered, Vendor for VendorGrid and Bumo
                // otherwise. NDate and then Key order the plans within each group.
                if (activeGrid == this.VendorGrid)
                {
                    WQ = from q in WQ
                         orderby q.Value.Vendor, q.Value.NDate, q.Key
                         select q;
                }
                else
                {
                    WQ = from q in WQ
                         orderby q.Value.Bumo, q.Value.NDate, q.Key
                         select q;
                }
            }
            else
            {
                // The predicates are copied into a fixed array of 20 slots in the key order of
                // LogicList before being merged.
                Expression<Func<KeyValuePair<string, PlanItem>, bool>>[] eq = new Expression<Func<KeyValuePair<string, PlanItem>, bool>>[20];
                int cx = 0;
                foreach (Expression<Func<KeyValuePair<string, PlanItem>, bool>> eqx in LogicList.Values)
                {
                    eq[cx] = eqx; cx += 1;
                }

                Expression<Func<KeyValuePair<string, PlanItem>, bool>> OR =
                     (eq.OrElse());
                if (activeGrid == this.VendorGrid)
                {
                    WQ = from q in PlanItem.Plans.CNList.AsQueryable().Where(OR)
                         orderby q.Value.Vendor, q.Value.NDate, q.Key
                         select q;
                }
                else
                {
                    WQ = from q in PlanItem.Plans.CNList.AsQueryable().Where(OR)
                         orderby q.Value.Bumo, q.Value.NDate, q.Key
                         select q;
                }
            }
            // When nothing matches, message 44632 is shown and the method returns before touching
            // the grid, so no rows get hidden.
            if (WQ == null || WQ.Count() <= 0)
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44632));
                return;
            }

            //フィンなビューの定義付け 
            int WQc = WQ.Count();
            if (WQc > 0)
            {
                tmpList.Clear();
                for (int i = 0; i < WQc; i++)
                {
                    // ElementAt(i) walks the ordered query to position i, which fills tmpList in
                    // sort order.
                    tmpList.Add(i, WQ.ElementAt(i).Value);
                }
                PlanItem tmpOj;
                //仕入先・得意先の配列を作る
                // ﾄｲﾞｰﾗ  ﾄﾁｭｳ  を出す
                for (int i = 0; i < tmpList.Count; i++)
                {
                    tmpOj = tmpList.Values[i];
                    if (!ToiraU.ContainsValue(tmpOj.Vendor))
                        ToiraU.Add(i, tmpOj.Vendor);
                    if (!TotyakU.ContainsValue(tmpOj.Bumo))
                        TotyakU.Add(i, tmpOj.Bumo);
                }
                int BackRowY = 0;
                // Starts at row 1, which keeps i - 1 a valid index below. Only rows whose Tag text
                // passes TextExtensions.In with "P" are examined as group rows.
                for (int i = 1; i < activeGrid.RowCount; i++)
                {
                    if (activeGrid.Rows[i].Tag != null && TextExtensions.In(activeGrid.Rows[i].Tag.ConvS(), "P"))
                    {
                        if (activeGrid == this.VendorGrid)
                        {

                            // A vendor row stays visible only if its vendor-column value equals a
                            // Vendor in the results. For example, if the results hold vendors A
                            // and C, every group keyed B is hidden.
                            if (!ToiraU.ContainsValue(activeGrid[gridRowIndexSummary, i].Value.ConvS()))
                            {
                                // A missing key hides this P row and the row above it. The upward
                                // walk then hides every row until the previous P-tagged row or the
                                // top. Example: P rows at 5 and 9 with row 9's key absent hides
                                // rows 9 and 8, then 7 and 6, and stops at 5.
                                activeGrid.Rows[i].Visible = false;
                                activeGrid.Rows[i - 1].Visible = false;
                                BackRowY = i - 2;
                                while (BackRowY >= 0 && (activeGrid.Rows[BackRowY].Tag == null || TextExtensions.NotIn(activeGrid.Rows[BackRowY].Tag.ConvS(), "P")))
                                {
                                    activeGrid.Rows[BackRowY].Visible = false;
                                    BackRowY -= 1;
                                }
                            }
                        }
                        else
                        {
                            // Same group hiding for the other grid, matching the value in
                            // bumoColumn against the Bumo values of the matches.
                            if (!TotyakU.ContainsValue(activeGrid[bumoColumn, i].Value.ConvS()))
                            {
                                activeGrid.Rows[i].Visible = false;
                                activeGrid.Rows[i - 1].Visible = false;
                                BackRowY = i - 2;
                                while (BackRowY >= 0 && (activeGrid.Rows[BackRowY].Tag == null || TextExtensions.NotIn(activeGrid.Rows[BackRowY].Tag.ConvS(), "P")))
                                {
                                    activeGrid.Rows[BackRowY].Visible = false;
                                    BackRowY -= 1;
                                }
                            }
                        }
                    }
                }
            }
        }






        /// <summary>キー入力したとき、検索フィールドで選択するメソッド</summary>
        private void OnComboKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in either the combo or the edit box runs the same path as pressing the search
            // button.
            if (e.KeyCode == Keys.Return)
                OnSearchRequested(sender, e);
        }
        private void OnEditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                OnSearchRequested(sender, e);
        }



        /// <summary>検索ボタンが押されたら、一部データだけ表示の処理を行う</summary>
        private void OnSearchRequested(object sender, EventArgs e)
        {
            if (DPnlCale.Visible)
                DPnlCale.Switch(-1);

            // A blank search field shows message 44572 and stops before PlanSearch runs.
            if (TextExtensions.isNull(ComboField.Text))
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44572));
                return;
            }

            PlanSearch(true);
            return;
        }



        /// <summary>前の検索エリアを描画する</summary>
        void FindPrevious(object sender, EventArgs e)
        {
            if (DPnlCale.Visible)
                DPnlCale.Switch(-1);

            // NowSearchDisp is a position in DispSearchlist, so moving back needs at least one
            // entry before it.
            if (DispSearchlist.Count > 0 && NowSearchDisp > 0)
            {
                PlanItem tmpval;
                // The plan of the cell selected before the move is passed to InvalidateKoukiCells
                // together with the new match.
                PlanItem Val1 = (PlanItem)CurrentGrid.CurrentCell.Tag;
                bool blnLoop = false;

                // Keeps the starting position so it can be put back if no earlier entry can be
                // selected.
                int BackNowSearchDisp = NowSearchDisp;

                // Scans backward from the entry before the current one. It skips entries that are
                // null, have no cell for the current grid, or have a negative RowY.
                for (int i = NowSearchDisp - 1; i >= 0; i--)
                {
                    tmpval = DispSearchlist.Values[i];

                    if (!tmpval.isNull())
                    {
                        if (CurrentGrid != VendorGrid || !tmpval.vCell.isNull())
                        {
                            if (CurrentGrid != this.BumoGrid || !tmpval.bCell.isNull())
                            {
                                if (tmpval.RowY >= 0)
                                {
                                    // The position is set before the visibility check. If the cell
                                    // turns out hidden, continue moves on, and a later accepted
                                    // entry or the restore at the end replaces this value.
                                    NowSearchDisp = i;

                                    if (CurrentGrid == VendorGrid)
                                    {
                                        if (tmpval.vCell.isNull() || tmpval.vCell.RowIndex < 0 || !CurrentGrid[tmpval.vCell.ColumnIndex, tmpval.vCell.RowIndex].Visible)
                                            continue;

                                        CurrentGrid[tmpval.vCell.ColumnIndex, tmpval.vCell.RowIndex].Selected = true;
                                        InvalidateKoukiCells(Val1, tmpval, CurrentGrid);

                                    }
                                    else
                                    {
                                        if (tmpval.bCell.isNull() || tmpval.bCell.RowIndex < 0 || !CurrentGrid[tmpval.bCell.ColumnIndex, tmpval.bCell.RowIndex].Visible)
                                            continue;
                                        CurrentGrid[tmpval.bCell.ColumnIndex, tmpval.bCell.RowIndex].Selected = true;

                                        InvalidateKoukiCells(Val1, tmpval, CurrentGrid);
                                    }

                                    // 下見えてるか
                                    int sitahyo = activeGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                                    // ★現在の見てる画面の中間地点
                                    //  これが、真ん中にくるように上限値を設定するよ。
                                    //  表示されてる上限値から、下限値-上限値 の半分が、新しい上限値になる。
                                    if (sitahyo == activeGrid.CurrentRow.Index ||
                                        sitahyo == activeGrid.CurrentRow.Index + 1)
                                    {
                                        //上見えてるか
                                        int midRo = activeGrid.FirstDisplayedScrollingRowIndex +
                                            (sitahyo - activeGrid.FirstDisplayedScrollingRowIndex) / 2;
                                        while (!activeGrid.Rows[midRo].Visible && 0 < midRo) midRo--;

                                        if (activeGrid.Rows[midRo].Visible) activeGrid.FirstDisplayedScrollingRowIndex = midRo;
                                    }
                                    else if (activeGrid.FirstDisplayedScrollingRowIndex == activeGrid.CurrentRow.Index ||
                                        sitahyo == activeGrid.CurrentRow.Index + 1)
                                    {

                                        // If the current row is at the top edge, the view moves up
                                        // by half its height, stepping down past hidden rows.
                                        // Example: top 20 and bottom 40 give 20 - (40 - 20) / 2 =
                                        // 10 as the value passed to Large.
                                        int midRo =
                                          AppStartup.Ui.Large(0, activeGrid.FirstDisplayedScrollingRowIndex -
                                            (sitahyo - activeGrid.FirstDisplayedScrollingRowIndex) / 2);
                                        while (!activeGrid.Rows[midRo].Visible && activeGrid.RowCount - 1 > midRo) midRo++;

                                        if (activeGrid.Rows[midRo].Visible) activeGrid.FirstDisplayedScrollingRowIndex = midRo;
                                    }

                                    blnLoop = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                // No usable entry was found, so the original position returns and the selection
                // stays as it was.
                if (!blnLoop)
                    NowSearchDisp = BackNowSearchDisp;

            }
        }




        /// <summary>次の検索エリアを描画する</summary>
        void FindNext(object sender, EventArgs e)
        {
            if (DPnlCale.Visible)
                DPnlCale.Switch(-1);

            // Requires a position inside the list. When NowSearchDisp is already the last index,
            // the loop below does not run and the position is restored.
            if (DispSearchlist.Count > 0 && DispSearchlist.Count > NowSearchDisp)
            {
                PlanItem tmpval;
                PlanItem Val1 = (PlanItem)CurrentGrid.CurrentCell.Tag;
                bool blnLoop = false;

                int BackNowSearchDisp = NowSearchDisp;

                // Mirrors FindPrevious but scans forward, with the same skipping rules and the
                // same scroll centring.
                for (int i = NowSearchDisp + 1; i < DispSearchlist.Count; i++)
                {
                    tmpval = DispSearchlist.Values[i];

                    if (!tmpval.isNull())
                    {
                        if (CurrentGrid != VendorGrid || !tmpval.vCell.isNull())
                        {
                            if (CurrentGrid != this.BumoGrid || !tmpval.bCell.isNull())
                            {
                                if (tmpval.RowY >= 0)
                                {
                                    // As in FindPrevious, a hidden cell leaves this value only
                                    // until a later match or the restore overwrites it.
                                    NowSearchDisp = i;

                                    if (CurrentGrid == VendorGrid)
                                    {
                                        if (tmpval.vCell.isNull() || tmpval.vCell.RowIndex < 0 || !CurrentGrid[tmpval.vCell.ColumnIndex, tmpval.vCell.RowIndex].Visible)
                                            continue;

                                        CurrentGrid[tmpval.vCell.ColumnIndex, tmpval.vCell.RowIndex].Selected = true;
                                        InvalidateKoukiCells(Val1, tmpval, CurrentGrid);

                                    }
                                    else
                                    {
                                        if (tmpval.bCell.isNull() || tmpval.bCell.RowIndex < 0 || !CurrentGrid[tmpval.bCell.ColumnIndex, tmpval.bCell.RowIndex].Visible)
                                            continue;
                                        CurrentGrid[tmpval.bCell.ColumnIndex, tmpval.bCell.RowIndex].Selected = true;

                                        InvalidateKoukiCells(Val1, tmpval, CurrentGrid);
                                    }

                                    // 下見えてるか
                                    int sitahyo = activeGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                                    // ★現在の見てる画面の中間地点
                                    //  これが、真ん中にくるように上限値を設定するよ。
                                    //  表示されてる上限値から、下限値-上限値 の半分が、新しい上限値になる。
                                    if (sitahyo == activeGrid.CurrentRow.Index ||
                                        sitahyo == activeGrid.CurrentRow.Index + 1)
                                    {
                                        //上見えてるか
                                        int midRo = activeGrid.FirstDisplayedScrollingRowIndex +
                                            (sitahyo - activeGrid.FirstDisplayedScrollingRowIndex) / 2;
                                        while (!activeGrid.Rows[midRo].Visible && 0 < midRo) midRo--;

                                        if (activeGrid.Rows[midRo].Visible) activeGrid.FirstDisplayedScrollingRowIndex = midRo;
                                    }
                                    else if (activeGrid.FirstDisplayedScrollingRowIndex == activeGrid.CurrentRow.Index ||
                                        sitahyo == activeGrid.CurrentRow.Index + 1)
                                    {

                                        int midRo =
                                          AppStartup.Ui.Large(0, activeGrid.FirstDisplayedScrollingRowIndex -
                                            (sitahyo - activeGrid.FirstDisplayedScrollingRowIndex) / 2);
                                        while (!activeGrid.Rows[midRo].Visible && activeGrid.RowCount - 1 > midRo) midRo++;

                                        if (activeGrid.Rows[midRo].Visible) activeGrid.FirstDisplayedScrollingRowIndex = midRo;
                                    }

                                    blnLoop = true;
                                    break;
                                }

                            }
                        }
                    }

                }
                // Restores the starting position when every later entry was skipped.
                if (!blnLoop)
                    NowSearchDisp = BackNowSearchDisp;
            }
        }




        /// <summary><strong>メソッド:</strong>検索ボタンが押されたら、右に下がってくるやつを表示</summary>
        private void ToggleSearchPanel(object sender, EventArgs e)
        {
            if (DPnlCale.Visible)
                DPnlCale.Switch(-1);


            // The panel is placed under DropAnchor only when it is about to open, so closing it
            // leaves its position unchanged.
            if (!SearchPanel.Visible)
            {
                SearchPanel.Left = DropAnchor.Left;
                SearchPanel.Top = DropAnchor.Bottom;
            }

            // After Switch, BtnSibori is set to match the panel's new visibility.
            SearchPanel.Switch();
            if (SearchPanel.Visible)
            {
                BtnSibori.Checked = true;
            }
            else
            {
                BtnSibori.Checked = false;
            }

        }




        /// <summary>リセットボタンが押されたときの処理</summary>
        void ResetSearchFields(object sender, EventArgs e)
        {
            if (DPnlCale.Visible)
                DPnlCale.Switch(-1);


            // Resetting puts the panel back into AND mode.
            SearchPanel.BtnAnd_Jyoku.Checked = true;
            SearchPanel.BtnOr_Jyoku.Checked = false;

            // Every StatefulToolStrip other than "Header" is treated as a condition row. Items
            // whose name contains ComboField keep their value, EditVal items are blanked, ComboOpe
            // items get AppGlobals.cNasiStr and BtnNot buttons are unchecked. The conditionBar
            // field is reassigned to each row in turn and ends pointing at the last row processed.
            for (int i = 0; i < SearchPanel.Controls.Count; i++)
            {
                if (SearchPanel.Controls[i] is StatefulToolStrip && SearchPanel.Controls[i].Name != "Header")
                {
                    conditionBar = (StatefulToolStrip)SearchPanel.Controls[i];
                    for (int j = 0; j < conditionBar.Items.Count; j++)
                    {
                        if (!conditionBar.Items[j].Name.Contains("ComboField"))
                        {
                            if (conditionBar.Items[j].Name.Contains("EditVal"))
                            {
                                conditionBar.Items[j].Text = "";
                            }
                            else if (conditionBar.Items[j].Name.Contains("ComboOpe"))
                            {
                                conditionBar.Items[j].Text = AppGlobals.cNasiStr;
                            }
                            else if (conditionBar.Items[j].Name.Contains("BtnNot"))
                            {
                                ((MacroButton)conditionBar.Items[j]).Checked = false;
                            }
                        }
                    }
                }
            }

        }



        /// <summary>
        /// Applies the same BtnSibori rule as ToggleSearchPanel for visibility changes that happen
        /// elsewhere.
        /// </summary>
        private void SyncToggleState(object sender, EventArgs e)
        {
            if (SearchPanel.Visible)
                BtnSibori.Checked = true;
            else
                BtnSibori.Checked = false;
        }

        /// <summary>
        /// Reruns the search on a change, passing false where the search button passes true.
        /// </summary>
        private void SearchOnChange(object sender, EventArgs e)
        {
            PlanSearch(false);
        }
        #endregion




    }
}
