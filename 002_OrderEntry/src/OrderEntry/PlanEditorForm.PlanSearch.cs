/*
 * Filters PlanItem.Plans.CNList either by one condition from the simple search controls or by
 * every condition bar in SearchPanel, sorts the hits, and selects the first selectable hit in the
 * current grid. MakeWhereForLinQ turns each condition into an expression. In And mode the
 * expressions are chained with Where, and in Or mode they are merged with
 * PredicateExtensions.OrElse. The sorted hits go into DispSearchlist, and the position of the
 * selected hit goes into NowSearchDisp, both shared form fields. When no condition is usable or
 * nothing matches, the cell selection is cleared, message 44630 is shown and DispSearchlist is
 * emptied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Collections;

using AlneNix;

namespace OrderEntry {
	public partial class PlanEditorForm : BaseDockForm2 {
		// 検索および、非表示にしている列の検索
		public void PlanSearch(bool SimpleSearch) {
			// Stops before anything else if there is no active grid or if the active Vendor or
			// Bumo grid has no rows.
			if (TextExtensions.isNull(activeGrid) || (activeGrid == VendorGrid && VendorGrid.Rows.Count <= 0)
				|| (activeGrid == BumoGrid && BumoGrid.Rows.Count <= 0)) { return; }

			try { //検索フィールドと文字列がない場合は終了
				// The conditions are keyed by their position, so And chaining follows panel order.
				// Simple search uses key 0, and panel mode uses the control index, so keys never
				// collide.
				SortedList<int, Expression<Func<KeyValuePair<string, PlanItem>, bool>>> wwhere
					= new SortedList<int, Expression<Func<KeyValuePair<string, PlanItem>, bool>>>();

				string wost_field = "";
				string wost_text = "";
				string wost_ope = "";
				bool wot_NotWd = false;

				if (SimpleSearch) {
					wost_field = ComboField.Text;
					wost_text = AppStartup.Ui.ConvS(EditVal.Text);
					// Only the field equal to TransMsg(13375) may have empty text. For any other
					// field, empty text reports an error and clears the previous hit list.
					if (wost_field != MessageTranslator.TransMsg(13375) && TextExtensions.isNull(wost_text)) {
						Err.Exit("\r\n" + MessageTranslator.TransMsg(44652) + "\r\n\r\n    "
							+ MessageTranslator.TransMsg(4822) + " = " + wost_field + ", "
							+ MessageTranslator.TransMsg(5064) + " = " + MessageTranslator.TransMsg(16096));
						DispSearchlist.Clear();
						return;
					}
					wost_ope = operatorBox.Text;
					wot_NotWd = BtnNot.Checked;
					// A condition whose operator is AppGlobals.cNasiStr is left out.
					if (TextExtensions.isNotNull(wost_field) && wost_ope != AppGlobals.cNasiStr) {
						wwhere.Add(0, MakeWhereForLinQ(wost_field, wost_text, wost_ope, wot_NotWd));
					}
				}
				else {
					for (int wi = 0; wi < SearchPanel.Controls.Count; wi++) {
						// Each StatefulToolStrip other than the one named "Header" is one
						// condition bar. Its field, value, operator and negation are reset so that
						// values from the previous bar do not carry over.
						if (SearchPanel.Controls[wi] is StatefulToolStrip && SearchPanel.Controls[wi].Name != "Header") {
							conditionBar = (StatefulToolStrip)SearchPanel.Controls[wi];
							wost_field = "";
							wost_text = "";
							wost_ope = "";
							wot_NotWd = false;
							for (int wj = 0; wj < conditionBar.Items.Count; wj++) {
								// Items are matched by a substring of their name, so a bar's item
								// names only need to contain these keys.
								if (conditionBar.Items[wj].Name.Contains("ComboField")) {
									wost_field = conditionBar.Items[wj].Text;

								}
								else if (conditionBar.Items[wj].Name.Contains("EditVal")) {
									wost_text = conditionBar.Items[wj].Text;
								}
								else if (conditionBar.Items[wj].Name.Contains("ComboOpe")) {
									wost_ope = conditionBar.Items[wj].Text;
								}
								else if (conditionBar.Items[wj].Name.Contains("BtnNot")) {
									wot_NotWd = ((MacroButton)conditionBar.Items[wj]).Checked;
								}
							}
							// This is the same validity rule as simple mode, except that an
							// incomplete bar is skipped silently instead of reporting an error.
							if (TextExtensions.isNotNull(wost_field)
								&& wost_ope != AppGlobals.cNasiStr
								&& (TextExtensions.isNotNull(wost_text) || wost_field == MessageTranslator.TransMsg(13375))) {
								wwhere.Add(wi, MakeWhereForLinQ(wost_field, wost_text, wost_ope, wot_NotWd));

							}
						}
					}
				}
				if (wwhere.Count <= 0) {
					if (TextExtensions.isNotNull(CurrentGrid) && TextExtensions.isNotNull(CurrentGrid.CurrentCell)) {
						CurrentGrid.CurrentCell.Selected = false;
					}
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44630));
					DispSearchlist.Clear();
					return;
				}

				IEnumerable<KeyValuePair<string, PlanItem>> tEnumerable = null;

				//And検索なら条件を順に重ねて抽出
				if (SimpleSearch || SearchPanel.BtnAnd_Jyoku.Checked) {
					// Simple search always takes this And path. Each Where narrows the result of
					// the previous one.
					IEnumerable<KeyValuePair<string, PlanItem>> wli = PlanItem.Plans.CNList;

					foreach (Expression<Func<KeyValuePair<string, PlanItem>, bool>> wx in wwhere.Values) {
						wli = System.Linq.Queryable.Where(wli.AsQueryable(), wx);
					}
					if (activeGrid == VendorGrid) {
						// Hits are sorted by the key column of the active grid (Vendor or Bumo),
						// then by NDate, then by key, so DispSearchlist has a stable order.
						wli = wli.OrderBy(wx => wx.Value.Vendor)
							.ThenBy(wx => wx.Value.NDate).ThenBy(wx => wx.Key);
					}
					else {
						wli = wli.OrderBy(wx => wx.Value.Bumo)
							.ThenBy(wx => wx.Value.NDate).ThenBy(wx => wx.Key);
					}
					tEnumerable = wli;
				}
				//Or検索は条件をOrElseでまとめて検索
				else {
					Expression<Func<KeyValuePair<string, PlanItem>, bool>>[] wwws
						= new Expression<Func<KeyValuePair<string, PlanItem>, bool>>[10];
					int wint = 0;
					foreach (Expression<Func<KeyValuePair<string, PlanItem>, bool>> wx in wwhere.Values) {
						wwws[wint] = wx;
						wint++;
					}

					// OrElse combines the collected conditions, so a plan matches if any one of
					// them holds.
					var wpred = PredicateExtensions.OrElse(wwws);
					if (activeGrid == VendorGrid) {
						tEnumerable = PlanItem.Plans.CNList.AsQueryable().Where(wpred)
							.OrderBy(wx => wx.Value.Vendor).ThenBy(wx => wx.Value.NDate).ThenBy(wx => wx.Key);
					}
					else {
						tEnumerable = PlanItem.Plans.CNList.AsQueryable().Where(wpred)
							.OrderBy(wx => wx.Value.Bumo).ThenBy(wx => wx.Value.NDate).ThenBy(wx => wx.Key);
					}
				}

				// Count runs the deferred query. An empty result follows the same not-found path
				// as having no conditions.
				if (tEnumerable == null || tEnumerable.Count<KeyValuePair<string, PlanItem>>() <= 0) {
					if (TextExtensions.isNotNull(CurrentGrid) && TextExtensions.isNotNull(CurrentGrid.CurrentCell)) {
						CurrentGrid.CurrentCell.Selected = false;
					}
					AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44630));
					DispSearchlist.Clear();
					return;
				}

				//検索される時は、0行目を選択していることが前提とする
				//もし、全行が非表示だったら、エラーが起こるので、最初に戻る
				if (TextExtensions.isNull(CurrentGrid.CurrentCell)) {
					// With no current cell, the first row whose column 0 is visible becomes
					// current. For example, if rows 0 and 1 are hidden and row 2 is visible, the
					// loop stops at wi = 2. If every row is hidden, the loop ends on the last row
					// and the check after it returns.
					if (CurrentGrid.RowCount <= 0) {
						return;
					}
					int wi = -1;
					while (wi < CurrentGrid.RowCount - 1) {
						wi++;
						if (CurrentGrid[0, wi].Visible) {
							break;
						}
					}
					if (!CurrentGrid[0, wi].Visible) { return; }
					CurrentGrid.CurrentCell = CurrentGrid[0, wi];
				}
				// The previously current plan is passed to InvalidateKoukiCells together with each
				// new hit.
				PlanItem wCurrent = (PlanItem)CurrentGrid.CurrentCell.Tag;

				// 該当する件数をDispSearchlistに入れる
				int wnum = tEnumerable.Count();
				if (wnum > 0) {
					DispSearchlist.Clear();

					for (int wj = 0; wj < wnum; wj++) {
						// DispSearchlist keys run 0..wnum-1 in the sorted order above.
						DispSearchlist.Add(wj, tEnumerable.ElementAt(wj).Value);
					}

					bool wfind = false;
					// Only the first hit with RowY >= 0 and a visible cell in the current grid is
					// selected. The grid uses vCell for VendorGrid and bCell otherwise.
					for (int wi = 0; wi < DispSearchlist.Count; wi++) {
						PlanItem wHit = DispSearchlist.Values[wi];
						if (wHit.RowY >= 0) {
							// The top row is saved before selecting, to tell whether the selection
							// scrolled the grid upward.
							int ws1 = activeGrid.FirstDisplayedScrollingRowIndex;

							//表示順変更でRow番号変わるため、選択セルが特定できず。
							NowSearchDisp = wi;

							if (CurrentGrid == VendorGrid) {
								if (TextExtensions.isNull(wHit.vCell) || wHit.vCell.RowIndex < 0 || !CurrentGrid[wHit.vCell.ColumnIndex, wHit.vCell.RowIndex].Visible) { continue; }
								CurrentGrid[wHit.vCell.ColumnIndex, wHit.vCell.RowIndex].Selected = true;
								InvalidateKoukiCells(wCurrent, wHit, CurrentGrid);
							}
							else {
								if (TextExtensions.isNull(wHit.bCell) || wHit.bCell.RowIndex < 0 || !CurrentGrid[wHit.bCell.ColumnIndex, wHit.bCell.RowIndex].Visible) { continue; }
								CurrentGrid[wHit.bCell.ColumnIndex, wHit.bCell.RowIndex].Selected = true;
								InvalidateKoukiCells(wCurrent, wHit, CurrentGrid);
							}

							// 選択した行が、現在の上から２行か下から３行になかったらその行がトップ２行あたりになるように
							// 表示を調整する
							int ws2 = activeGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
							// After an upward scroll, if the current row sits at the top or next
							// to the bottom, the top moves up by half the visible span. For
							// example, first 40 and last 60 give 40 - 10 = 30, passed to Large
							// with 0. Hidden rows are then skipped forward.
							if (ws1 > activeGrid.FirstDisplayedScrollingRowIndex) {
								//向かってきた方向と同じなら「prev」
								if (activeGrid.FirstDisplayedScrollingRowIndex == activeGrid.CurrentRow.Index || ws2 == activeGrid.CurrentRow.Index + 1) {
									//「≒」だった方向を――――「prev」
									int wfirst = AppStartup.Ui.Large(0, activeGrid.FirstDisplayedScrollingRowIndex - (ws2 - activeGrid.FirstDisplayedScrollingRowIndex) / 2);
									//非表示（もしくは存在しない）なら進んでいく
									for (; !activeGrid.Rows[wfirst].Visible && activeGrid.RowCount - 1 > wfirst
										; wfirst++) { ; }
									if (activeGrid.Rows[wfirst].Visible) {
										activeGrid.FirstDisplayedScrollingRowIndex = wfirst;
									}
								}
							}
							//向かってきた逆方向（「next」←「prev」）で終わった場合
							else if (ws2 == activeGrid.CurrentRow.Index || ws2 == activeGrid.CurrentRow.Index + 1) {
								//逆「≒」―――「next」
								//現在（最新）の位置から表示位置を特定し遡っていく
								int wfirst = activeGrid.FirstDisplayedScrollingRowIndex + (ws2 - activeGrid.FirstDisplayedScrollingRowIndex) / 2;
								//非表示（もしくは存在しない）なら戻す
								for (; !activeGrid.Rows[wfirst].Visible && 0 < wfirst; wfirst--) { ; }
								//表示位置で一番上へ
								if (activeGrid.Rows[wfirst].Visible) {
									// In the downward case the top becomes first + (last - first)
									// / 2. For example, first 40 and last 60 give 50, after
									// stepping back over hidden rows.
									activeGrid.FirstDisplayedScrollingRowIndex = wfirst;
								}
							}

							// Stops after the first selectable hit. Later hits stay in
							// DispSearchlist.
							wfind = true;
							break;
						}
					}
					// Hits exist, but none has a visible cell, so this is reported as not found.
					if (!wfind) {
						if (TextExtensions.isNotNull(CurrentGrid) && TextExtensions.isNotNull(CurrentGrid.CurrentCell)) {
							CurrentGrid.CurrentCell.Selected = false;
						}
						AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44630));
						DispSearchlist.Clear();
					}
				}
			}
			catch (Exception Wex) {
				// Any exception is shown with message 44633 and is not rethrown.
				Err.Show(MessageTranslator.TransMsg(44633), Wex);
			}
		}
	}
}
