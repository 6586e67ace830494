/*
 * Finds plan items that meet one or more field/operator/value conditions and moves the grid
 * selection to the first match. PlanSearch takes a single condition from the toolbar controls or
 * one condition from each filter strip on searchForm. It turns each condition into a LINQ
 * predicate with MakeWhereForLinQ and runs the predicates over PlanItem.PL.CNList, joined by AND
 * or by OR. The sorted hits are left in DispSearchlist, and NowSearchDisp holds the index of the
 * selected hit. When no condition can be used or nothing matches, it deselects the current cell,
 * shows a message and clears DispSearchlist.
 */
namespace Inventory {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using AlneNix;
    using Microsoft.CSharp;
    using ClosedXML.Excel;
    using System.Drawing.Drawing2D;

    public partial class ContainerComponent : BindingFormC {

        /// <summary>
        ///プランと受出荷で使う可能性があったのでNEW
        /// </summary>
        /// <param name="SimpleSearch">trueのとき簡易検索</param>
        public void PlanSearch(bool SimpleSearch) {
            // Nothing is searched when there is no active grid or that grid has no rows, and
            // DispSearchlist stays as it was.
            if (TextExtensions.isNull(activeGrid) || (activeGrid == MainGrid && MainGrid.Rows.Count <= 0) || (activeGrid == SubGrid && SubGrid.Rows.Count <= 0)) { return; }
            try {
                // Each predicate is keyed by where it came from: 0 for the simple search,
                // otherwise the control's index on searchForm. The SortedList therefore keeps the
                // filter strips in order, and keys never repeat.
                SortedList<int, Expression<Func<KeyValuePair<string, PlanItem>, bool>>> cU = new SortedList<int, Expression<Func<KeyValuePair<string, PlanItem>, bool>>>();
                string ez = "";     //フィールド
                string fa = "";     //値
                string fb = "";     //比較
                bool fc = false;     //not
                if (SimpleSearch) {
                    ez = ComboField.Text;                    //フィールド
                    fa = AppStartup.Ui.ConvS(EditVal.Text);            //値
                    // An empty value is refused unless the field is the one named by message
                    // 13375, which may be searched without a value. This error path clears earlier
                    // hits before returning.
                    if (ez != AlneNix.MessageTranslator.TransMsg(13375) && TextExtensions.isNull(fa)) { Err.Exit("\r\n" + AlneNix.MessageTranslator.TransMsg(44652) + "\r\n\r\n" + "    " + AlneNix.MessageTranslator.TransMsg(4822) + " = " + ez + ", " + AlneNix.MessageTranslator.TransMsg(5064) + " = " + AlneNix.MessageTranslator.TransMsg(16096)); DispSearchlist.Clear(); return; }
                    fb = operatorCombo.Text;                            //比較
                    fc = BtnNot.Checked;                     //not
                    // A condition is built only when a field is chosen and the operator is not
                    // AppGlobals.cNasiStr.
                    if (TextExtensions.isNotNull(ez) && fb != AlneNix.AppGlobals.cNasiStr) {
                        cU.Add(0, MakeWhereForLinQ(ez, fa, fb, fc));
                    }
                } else {
                    for (int i = 0; i < searchForm.Controls.Count; i++) {
                        // Each FilterToolStrip except the one named "Header" carries one
                        // condition, and its items are found by fragments of their names.
                        if (searchForm.Controls[i] is FilterToolStrip && searchForm.Controls[i].Name != "Header") {
                            filterToolStrip = (FilterToolStrip)searchForm.Controls[i];
                            // The four parts are reset for each strip so that a value from an
                            // earlier strip never carries over into this one.
                            ez = "";     //フィールド
                            fa = "";     //値
                            fb = "";     //比較
                            fc = false;     //not
                            for (int j = 0; j < filterToolStrip.Items.Count; j++) {
                                if (filterToolStrip.Items[j].Name.Contains("ComboField")) {
                                    ez = filterToolStrip.Items[j].Text;                  //フィールド
                                } else if (filterToolStrip.Items[j].Name.Contains("EditVal")) {
                                    fa = filterToolStrip.Items[j].Text;                  //値
                                } else if (filterToolStrip.Items[j].Name.Contains("ComboOpe")) {
                                    fb = filterToolStrip.Items[j].Text;                  //比較
                                } else if (filterToolStrip.Items[j].Name.Contains("BtnNot")) {
                                    fc = ((MacroButton)filterToolStrip.Items[j]).Checked;        //Not
                                }
                            }
                            if (TextExtensions.isNotNull(ez) && fb != AlneNix.AppGlobals.cNasiStr) {
                                // This is the same rule as in the simple search, but a strip with
                                // an empty value is silently left out instead of raising an error.
                                if (TextExtensions.isNotNull(fa) || ez == AlneNix.MessageTranslator.TransMsg(13375)) {
                                    cU.Add(i, MakeWhereForLinQ(ez, fa, fb, fc));
                                }
                            }
                        }
                    }
                }
                // No usable condition counts as no match: the selection is cleared, message 44630
                // is shown and the old hits are dropped.
                if (cU.Count <= 0) {
                    if (TextExtensions.isNotNull(CurrentGrid) && TextExtensions.isNotNull(CurrentGrid.CurrentCell)) { CurrentGrid.CurrentCell.Selected = false; }
                    AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(44630)); DispSearchlist.Clear(); return;
                }
                IEnumerable<KeyValuePair<string, PlanItem>> GFo = null;
                // The simple search has only one predicate, so it always takes this branch.
                // Otherwise BtnAnd_Jyoku chooses AND, which chains one Where per predicate, over
                // the OR branch below.
                if (SimpleSearch || searchForm.BtnAnd_Jyoku.Checked) {
                    GFo = PlanItem.PL.CNList;
                    foreach (var v in cU.Values) {
                        GFo = GFo.AsQueryable().Where(v);
                    }
                    if (activeGrid == MainGrid) {
                        // Main grid hits are ordered by Vendor and sub grid hits by Bumo, each
                        // then by NDate and key. This order becomes the index order of
                        // DispSearchlist.
                        GFo = GFo.OrderBy(c => c.Value.Vendor).ThenBy(c => c.Value.NDate).ThenBy(c => c.Key);
                    } else {
                        GFo = GFo.OrderBy(c => c.Value.Bumo).ThenBy(c => c.Value.NDate).ThenBy(c => c.Key);
                    }
                } else {
                    Expression<Func<KeyValuePair<string, PlanItem>, bool>>[] Sn = new Expression<Func<KeyValuePair<string, PlanItem>, bool>>[10];
                    int A = 0;
                    // The predicates are copied into Sn in key order and merged by
                    // PredicateExtensions.OrElse into one predicate, so an item that meets any
                    // strip's condition is returned.
                    foreach (var v in cU.Values) { Sn[A] = v; A++; }
                    Expression<Func<KeyValuePair<string, PlanItem>, bool>> Xk = PredicateExtensions.OrElse(Sn);
                    if (activeGrid == MainGrid) {
                        GFo = PlanItem.PL.CNList.AsQueryable().Where(Xk).OrderBy(q => q.Value.Vendor).ThenBy(q => q.Value.NDate).ThenBy(q => q.Key);
                    } else {
                        GFo = PlanItem.PL.CNList.AsQueryable().Where(Xk).OrderBy(q => q.Value.Bumo).ThenBy(q => q.Value.NDate).ThenBy(q => q.Key);
                    }
                }
                // An empty result gets the same no-hit handling as having no conditions.
                if (GFo == null || GFo.Count() <= 0) {
                    if (TextExtensions.isNotNull(CurrentGrid) && TextExtensions.isNotNull(CurrentGrid.CurrentCell)) { CurrentGrid.CurrentCell.Selected = false; }
                    AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(44630)); DispSearchlist.Clear(); return;
                }
                // When there is no current cell, the first row whose first-column cell is visible
                // becomes current, so v2 below has a Tag to read. If no row is visible, the search
                // stops without a message.
                if (TextExtensions.isNull(CurrentGrid.CurrentCell)) {
                    if (CurrentGrid.RowCount <= 0) { return; }
                    int cI = -1;
                    while (cI < CurrentGrid.RowCount - 1) {
                        cI++;
                        if (CurrentGrid[0, cI].Visible) { break; }
                    }
                    if (!CurrentGrid[0, cI].Visible) { return; }
                    CurrentGrid.CurrentCell = CurrentGrid[0, cI];
                }
                // v2 is the item at the current position, and it is passed to InvalidateChain
                // together with the hit.
                PlanItem v2 = (PlanItem)CurrentGrid.CurrentCell.Tag;
                int Jk = GFo.Count();
                if (Jk > 0) {
                    // DispSearchlist is rebuilt with keys 0 to Jk-1, following the sorted order of
                    // the query.
                    DispSearchlist.Clear();
                    for (int i = 0; i < Jk; i++) {
                        DispSearchlist.Add(i, GFo.ElementAt(i).Value);
                    }
                    bool SearchSeted = false;
                    for (int i = 0; i < DispSearchlist.Count; i++) {
                        PlanItem v1 = DispSearchlist.Values[i];
                        // Hits with a negative RowY are skipped. The first hit with a visible cell
                        // in the current grid is selected, using vCell on the main grid and bCell
                        // on the sub grid. NowSearchDisp is set before the cell check, so after
                        // the break it holds the index of the selected hit.
                        if (v1.RowY >= 0) {
                            // Zj keeps the first displayed row from before the selection, so the
                            // code can tell afterwards whether selecting scrolled the view up.
                            int Zj = activeGrid.FirstDisplayedScrollingRowIndex;
                            NowSearchDisp = i;
                            if (CurrentGrid == MainGrid) {
                                if (TextExtensions.isNull(v1.vCell) || v1.vCell.RowIndex < 0 || !CurrentGrid[v1.vCell.ColumnIndex, v1.vCell.RowIndex].Visible) { continue; }
                                CurrentGrid[v1.vCell.ColumnIndex, v1.vCell.RowIndex].Selected = true;
                                InvalidateChain(v2, v1, CurrentGrid);
                            } else {
                                if (TextExtensions.isNull(v1.bCell) || v1.bCell.RowIndex < 0 || !CurrentGrid[v1.bCell.ColumnIndex, v1.bCell.RowIndex].Visible) { continue; }
                                CurrentGrid[v1.bCell.ColumnIndex, v1.bCell.RowIndex].Selected = true;
                                InvalidateChain(v2, v1, CurrentGrid);
                            }
                            int NI = activeGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
                            // If the view moved up and the current row is the top shown row or the
                            // one just above NI, the view is shifted up by half the shown span.
                            // For example, a first row of 100 and NI of 120 give 100 - 10 = 90,
                            // which is passed with 0 to Ui.Large. The loop then moves forward to
                            // the nearest visible row.
                            if (Zj > activeGrid.FirstDisplayedScrollingRowIndex) { //上にスクロールした
                                                                           //チラツキ防止
                                if (activeGrid.FirstDisplayedScrollingRowIndex == activeGrid.CurrentRow.Index || NI == activeGrid.CurrentRow.Index + 1) { //下へのスクロールなら別途
                                    int j = AppStartup.Ui.Large(0, activeGrid.FirstDisplayedScrollingRowIndex - (NI - activeGrid.FirstDisplayedScrollingRowIndex) / 2);
                                    for (; !activeGrid.Rows[j].Visible && activeGrid.RowCount - 1 > j; j++) ;
                                    if (activeGrid.Rows[j].Visible) { activeGrid.FirstDisplayedScrollingRowIndex = j; }
                                }
                            } else if (NI == activeGrid.CurrentRow.Index || NI == activeGrid.CurrentRow.Index + 1) {    //下にスクロールした
                                int j = activeGrid.FirstDisplayedScrollingRowIndex + (NI - activeGrid.FirstDisplayedScrollingRowIndex) / 2;
                                for (; !activeGrid.Rows[j].Visible && 0 < j; j--) ;
                                if (activeGrid.Rows[j].Visible) { activeGrid.FirstDisplayedScrollingRowIndex = j; }
                            }
                            SearchSeted = true;
                            break;
                        }
                    }
                    // If every hit lacked a visible cell in the current grid, this is reported the
                    // same way as no match.
                    if (!SearchSeted) {
                        if (TextExtensions.isNotNull(CurrentGrid) && TextExtensions.isNotNull(CurrentGrid.CurrentCell)) { CurrentGrid.CurrentCell.Selected = false; }
                        AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(44630)); DispSearchlist.Clear();
                    }
                }
            } catch (Exception ex) {
                // Any exception during the search is shown with message 44633 rather than passed
                // to the caller.
                Err.Show(AlneNix.MessageTranslator.TransMsg(44633), ex);
            }
        }
    }
}
