/*
 * Drag-and-drop of plan cells on BumoGrid and VendorGrid, and the clearing, redrawing and
 * rescheduling that follow a move. A mouse press stores the dragged PlanItem in Moto.pln and
 * starts the drag. Each drag-over event scrolls the grid near its edges and accepts a drop only on
 * a "Data" column of a row the plan may go to. ApplyPlanChange walks AtoPlanList and MaePlanList
 * recursively, sizing each linked shift through CalcShiftAmount and CalcShiftCore, and handles a
 * plan at most once while processedPlans holds it. EraseItem and RefreshItem follow the same lists
 * to wipe and redraw cells, and the field activeGrid is shared by the mouse-down and drag-over
 * handlers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OrderEntry
{
public partial class PlanEditorForm
{
	/// <summary>
	/// Starts a drag of the plan under the original press point held in Moto. A left button sets
	/// cascadeEnabled, a right button clears it, and other buttons do nothing. Nothing starts while
	/// the form is read-only or while Moto.pln already holds a plan.
	/// </summary>
	private void OnGridMouseDown2(object sender, MouseEventArgs e)
	{
		// activeGrid is taken from the sender, so the steps below work on the grid the press came
		// from.
		if (sender == BumoGrid)
			activeGrid = BumoGrid;
		else
			activeGrid = VendorGrid;
		if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			if (!(ThisReadOnly || Moto.pln != null))
			{
				cascadeEnabled = e.Button == MouseButtons.Left;
				// The rectangle is centred on the press point stored in Moto and sized by the
				// system drag size, and the drag starts only once the pointer leaves it. With a 4
				// by 4 drag size and a press at (100, 50), it covers x 98–101 and y 48–51. A move
				// to (103, 50) then starts the drag, while a move to (101, 50) does not.
				Rectangle sizeMax = new Rectangle(Moto.X - SystemInformation.DragSize.Width / 2, Moto.Y - SystemInformation.DragSize.Height / 2, SystemInformation.DragSize.Width, SystemInformation.DragSize.Height);

				if (!sizeMax.Contains(e.X, e.Y))
				{
					// Only a point whose row coordinate from GetColRowPointFromMosePoint is above
					// 0 can start a drag.
					if (activeGrid.GetColRowPointFromMosePoint(e.X, e.Y).Y > 0)
					{
						// The cell is looked up at the press point rather than the current
						// pointer, so the plan dragged is the one first clicked.
						activeGrid.Cell = activeGrid.GetCellFromMose(Moto.X, Moto.Y);
						if (activeGrid.Cell != null)
							if (activeGrid.Cell.Tag != null) // 移動元
							{
								// With no unsaved changes, DoingCancel may refuse the operation,
								// and then the overlay is hidden and no drag begins. In every
								// other case DoingSet runs before the edit check.
								if (!PlanChanged)
									if (AlneNix.AppStartup.Ui.DoingCancel(AlneNix.AppGlobals.DoingAll, AlneNix.AppGlobals.DoingType.dtBumonGant, false, false))
									{
										HideOverlay();
										return;
									}
								AlneNix.AppStartup.Ui.DoingSet(AlneNix.AppGlobals.DoingType.dtBumonGant, false);
								if (CanEditSlip((AlneNix.PlanItem)activeGrid.Cell.Tag))
								{
									// Moto.pln marks a drag in progress, and both the mouse-down
									// and drag-over handlers test it.
									Moto.pln = (AlneNix.PlanItem)activeGrid.Cell.Tag;
									if (!ThisReadOnly)
										ShowEditorOver(e.X, e.Y, activeGrid.Cell);
									// DoDragDrop does not return until the drop or cancel has
									// finished, so the whole drag is handled inside this call.
									activeGrid.DoDragDrop(Moto, DragDropEffects.All);
								}
							}
					}
				}
			}
	}

	/// <summary>
	/// Decides on each drag-over event whether the hovered cell accepts the dragged plan, scrolls
	/// the grid near an edge, and shows or hides the overlay mark. It returns without setting any
	/// effect when CheckExistPBumoData fails.
	/// </summary>
	private void OnGridDragOver(object sender, DragEventArgs e)
	{
		if (DPnlCale.Visible)
			DPnlCale.Switch(-1);
		if (!CheckExistPBumoData())
			return;

		//  移動元に応じたドロップ先の指定変更
		var isVendor = false;
		var iBumon = false;
		if (Moto.pln != null)
		{
			DataGridViewCell CellTo;
			if (sender == BumoGrid)
			{
				// CellTo is the dragged plan's own cell on this grid. Scrolling is considered only
				// once the pointer leaves that cell's row or column.
				CellTo = Moto.pln.bCell;
				iBumon = true;
				activeGrid = BumoGrid;
			}
			else
			{
				CellTo = Moto.pln.vCell;
				isVendor = true;
				activeGrid = VendorGrid;
			}

			Point p = new Point();
			p.X = e.X;
			p.Y = e.Y;
			// DragEventArgs gives screen coordinates, so they are converted to grid client
			// coordinates before the cell lookup and before the overlay is positioned.
			p = activeGrid.PointToClient(p);
			activeGrid.Cell = activeGrid.GetCellFromMose(p.X, p.Y);
			if (AlneNix.TextExtensions.isNull(activeGrid.Cell))
			{
				e.Effect = DragDropEffects.None;
				activeGrid.Cell = null;
				HideOverlay();
				return;
			}

			var maxDisplayRow = activeGrid.Rows.GetLastRow(DataGridViewElementStates.Displayed);
			// DESC: 縦軸スクロール
			if (CellTo.RowIndex != activeGrid.Cell.RowIndex || activeGrid.Cell.RowIndex == activeGrid.FirstDisplayedScrollingRowIndex)
			{
				// Hovering on the last displayed row scrolls down to the first visible row after
				// the current top row. The empty loop skips hidden rows and stops at the last row,
				// and no scroll happens if that row is hidden too.
				if (activeGrid.Cell.RowIndex > maxDisplayRow - 1)
				{
					var a = 1;
					var t = activeGrid.FirstDisplayedScrollingRowIndex + a;
					for (; !(activeGrid.Rows[t].Visible || activeGrid.RowCount - 1 <= t); t++)
					{
					}
					if (activeGrid.Rows[t].Visible)
						activeGrid.FirstDisplayedScrollingRowIndex = t;
				}
				// Hovering on the top displayed row scrolls up to the nearest visible row above
				// it, stopping at row 0.
				if (activeGrid.Cell.RowIndex == activeGrid.FirstDisplayedScrollingRowIndex && activeGrid.FirstDisplayedScrollingRowIndex > 0)
				{
					var a = 1;
					var t = activeGrid.FirstDisplayedScrollingRowIndex - a;
					for (; !(activeGrid.Rows[t].Visible || 0 >= t); t--)
					{
					}
					if (activeGrid.Rows[t].Visible)
						activeGrid.FirstDisplayedScrollingRowIndex = t;
				}
			}

			var maxDisplayColumn = activeGrid.Columns.GetLastColumn(DataGridViewElementStates.Displayed, DataGridViewElementStates.None).DisplayIndex;
			// DESC: 横軸スクロール
			if (CellTo.ColumnIndex != activeGrid.Cell.ColumnIndex)
			{
				// A column index is compared with the display index of the last displayed column,
				// and reaching that column scrolls right by one.
				if (activeGrid.Cell.ColumnIndex > maxDisplayColumn - 1)
					activeGrid.FirstDisplayedScrollingColumnIndex += 1;

				// Hovering over columns 0–3 on BumoGrid (0–2 on VendorGrid) or over the first
				// scrolled column scrolls left by one. This happens only while the first scrolled
				// column is past 4, or past 3 on VendorGrid.
				if (iBumon)
					if (AlneNix.TextExtensions.In(activeGrid.Cell.ColumnIndex, 0, 1, 2, 3, activeGrid.FirstDisplayedScrollingColumnIndex) && activeGrid.FirstDisplayedScrollingColumnIndex > 4)
						activeGrid.FirstDisplayedScrollingColumnIndex -= 1;
				if (isVendor)
					if (AlneNix.TextExtensions.In(activeGrid.Cell.ColumnIndex, 0, 1, 2, activeGrid.FirstDisplayedScrollingColumnIndex) && activeGrid.FirstDisplayedScrollingColumnIndex > 3)
						activeGrid.FirstDisplayedScrollingColumnIndex -= 1;
			}

			// The row Tag read as a string identifies the target row. Rows tagged "P" or "S"
			// accept any plan; other rows accept the plan only if it lists them in RegiBumoNext or
			// RegiVendor.
			var setObj = AlneNix.AppStartup.Ui.ConvS(activeGrid.Rows[activeGrid.Cell.RowIndex].Tag);
			bool nEqualKotei;
			if (sender == BumoGrid)
			{
				AlneNix.AppStartup.Ui.MsgFClear(Footer);
				// A drop needs a row index of 0 or more and a column named "Data". When the drop
				// is refused, the footer shows message 36024, or 36025 on VendorGrid.
				nEqualKotei = activeGrid.Cell.RowIndex >= 0 && activeGrid.Columns[activeGrid.Cell.ColumnIndex].Name == "Data";
				if (nEqualKotei)
					if (Moto.pln.RegiBumoNext.Contains(setObj) || AlneNix.TextExtensions.In(setObj, "P", "S"))
					{
						nEqualKotei = true;
						AlneNix.AppStartup.Ui.MsgFClear(Footer);
					}
					else
					{
						nEqualKotei = false;
						AlneNix.AppStartup.Ui.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(36024));
					}
			}
			else
			{
				AlneNix.AppStartup.Ui.MsgFClear(Footer);
				nEqualKotei = VendorGrid.Cell.RowIndex >= 0 && VendorGrid.Columns[VendorGrid.Cell.ColumnIndex].Name == "Data";
				if (nEqualKotei)
					if (Moto.pln.RegiVendor.Contains(setObj) || AlneNix.TextExtensions.In(setObj, "P", "S"))
					{
						nEqualKotei = true;
						AlneNix.AppStartup.Ui.MsgFClear(Footer);
					}
					else
					{
						nEqualKotei = false;
						AlneNix.AppStartup.Ui.MsgF(Footer, AlneNix.MessageTranslator.TransMsg(36025));
					}
			}

			if (nEqualKotei) // 移動できる行ならOKmark表示
			{
				// Move is the only effect ever granted. Every refusal clears activeGrid.Cell and
				// hides the overlay.
				e.Effect = DragDropEffects.Move;
				PositionOverlay(p.X, p.Y);
			}
			else
			{
				e.Effect = DragDropEffects.None;
				activeGrid.Cell = null;
				HideOverlay();
			}
		}
		else
		{
			// With no plan in Moto.pln, no target is accepted.
			e.Effect = DragDropEffects.None;
			activeGrid.Cell = null;
			HideOverlay();
		}
	}

	/// <summary>
	/// Removes the row a plan has just left if that row no longer holds any plan, and restores the
	/// column width if the column holds none. It returns at once while the plan is still the Tag of
	/// its recorded cell, so it must run after the plan has been cleared.
	/// </summary>
	private void RemoveEmptyRow(EnhancedGrid d, AlneNix.PlanItem pln)
	{
		// 中身がおなじならすすまなくてよい
		if ((object)d == BumoGrid && (object)pln == (AlneNix.PlanItem)pln.bCell.Tag)
			return;
		if ((object)d == VendorGrid && (object)pln == (AlneNix.PlanItem)pln.vCell.Tag)
			return;
		int col_min, jbx, jby;
		if ((object)d == BumoGrid)
		{
			col_min = 4;
			jbx = pln.bCell.ColumnIndex;
			jby = pln.bCell.RowIndex;
		}
		else
		{
			col_min = 3;
			jbx = pln.vCell.ColumnIndex;
			jby = pln.vCell.RowIndex;
		}

		// If no row in column jbx carries a Tag, the column goes back to normalColumnWidth.
		// isSettingWidth is true only while that width is being set.
		var findD = true;
		for (var findY = 0; findY < d.RowCount; findY++)
			if (d[jbx, findY].Tag != null)
			{
				findD = false;
				break;
			}

		isSettingWidth = true;
		if (findD)
			d.Columns[jbx].Width = normalColumnWidth;

		isSettingWidth = false;
		var js = 0;
		// js counts rows upward from jby to the nearest "P" row and then drops by 2. Example: a
		// plan at row 7 with a "P" row at 4 gives cnt 3 and js 1, so row 6 is the candidate. If
		// column jbx of row 6 holds a value, js becomes 0 and row 7 is checked instead.
		for (var cnt = 0; cnt < d.RowCount; cnt++)
			if (jby - cnt < 0 || d.Rows[jby - cnt].Tag != null && d.Rows[jby - cnt].Tag.ToString() == "P")
			{
				js = cnt;
				break;
			}
		js -= 2;
		if (d[jbx, jby - js].Value != null && !(d[jbx, jby - js].Value.ToString() == ""))
			js = 0;
		findD = true;
		// The candidate row is removed only if no column from col_min onward carries a Tag. A jby
		// of -1 keeps the row.
		if (jby != -1)
		{
			for (var findX = col_min; findX < d.ColumnCount; findX++)
				if (d[findX, jby - js].Tag != null)
				{
					findD = false;
					break;
				}
		}
		else
			findD = false;

		if (findD)
			d.Rows.RemoveAt(jby - js);
	}

	/// <summary>セルの計画を消去する</summary>
	/// <param name="MaeListKeep">集計値も更新する</param>
	private void ClearCell(EnhancedGrid d, AlneNix.PlanItem pln, bool MaeListKeep)
	{
		// col_min is 4 on BumoGrid and 3 on VendorGrid. minRetuFrom is where cleared cells switch
		// from emptyCellColor to the grid default colour, and ret_prev is the column holding the
		// totals.
		var col_min = d == BumoGrid ? 4 : 3;
		var minRetuFrom = d == BumoGrid ? BumoFixedColumnEnd : VendorFixedColumnEnd;
		var ret_prev = d == BumoGrid ? BumoColumnBase : VendorColumnBase;

		var Cell = GetCell(d, pln);
		// Nothing is cleared unless the cell found by GetCell still holds this very plan as its
		// Tag.
		if (pln != null && Cell != null)
			if ((object)pln == (AlneNix.PlanItem)Cell.Tag)
			{
				// With time spread on, the plan also fills one earlier cell for each of its
				// VMKouki working days. A plan column before the start column or past the last
				// column, or a negative row, ends the method before the plan's own cell is
				// cleared.
				if (allowTimeSpread && pln.VMKouki > 0)
				{
					int col = -1;
					if (d == BumoGrid)
					{
						col = pln.ColB;
						if (col < BumoStartColumn)
							return;
					}
					else
					{
						col = pln.ColV;
						if (col < VendorStartColumn)
							return;
					}
					if (col >= d.ColumnCount || Cell.RowIndex < 0)
						return;
					var nad = pln.VMKouki;
					var ii = 1;
					var kouki = 1;
					var nColA = col;
					// kouki steps back one calendar position per pass, while ii counts only
					// working days (GetCDays not 0). Non-working columns are therefore skipped but
					// still counted in the offset. Example: VMKouki 2 with PVPos-1 a non-working
					// day clears col-2 and col-3 and leaves col-1.
					for (; ii <= nad;)
					{
						// DESC: Kadou<>0
						if (AlneNix.AppStartup.Ui.GetCDays(pln.CaleN, pln.PVPos - kouki) != 0)
						{
							// Cells before the start column are never cleared, but their working
							// days are still counted.
							if (d == VendorGrid && (nColA - kouki >= this.VendorStartColumn) || d == BumoGrid && (nColA - kouki >= this.BumoStartColumn))
							{
								var CellA = d[nColA - kouki, Cell.RowIndex];
								CellA.Tag = null;
								CellA.Value = null;
								CellA.ToolTipText = "";
								if (CellA.ColumnIndex < minRetuFrom)
									CellA.Style.BackColor = emptyCellColor;
								else
									CellA.Style.BackColor = d.DefaultCellStyle.BackColor;
							}
							ii++;
						}

						kouki++;
					}
				}

				Cell.Tag = null;
				Cell.Value = null;
				Cell.ToolTipText = "";
				if (Cell.ColumnIndex < minRetuFrom)
					Cell.Style.BackColor = emptyCellColor;
				else
					Cell.Style.BackColor = d.DefaultCellStyle.BackColor;
				// With MaeListKeep the totals drop by this plan. The first "P" row at or below the
				// cell is found, with y left at 0 if there is none, and AddSpreadValues is called
				// with -1. Within ShiftColumnLimit, the amount at ret_prev falls by VMTime /
				// TimeUnit and is written to row y - 1.
				if (MaeListKeep)
				{
					int y = 0;
					if (Cell.RowIndex != -1)
					{
						for (var cnt = Cell.RowIndex; cnt < d.RowCount; cnt++)
							if (AlneNix.AppStartup.Ui.ConvS(d.Rows[cnt].Tag) == "P")
							{
								y = cnt;
								break;
							}
						var x = Cell.ColumnIndex;
						this.AddSpreadValues(pln, -1, d, x, y);
						if (x - col_min + 1 < ShiftColumnLimit)
						{
							if (d == BumoGrid)
							{
								bumoAmounts[pln.Bumo][ret_prev] = bumoAmounts[pln.Bumo][ret_prev] - pln.VMTime / TimeUnit;
								d.SetGrid(ret_prev, y - 1, AlneNix.AppStartup.Ui.Tf45(bumoAmounts[pln.Bumo][ret_prev]));
							}
							else
							{
								vendorAmounts[pln.Vendor][ret_prev] = vendorAmounts[pln.Vendor][ret_prev] - pln.VMTime / TimeUnit;
								d.SetGrid(ret_prev, y - 1, AlneNix.AppStartup.Ui.Tf45(vendorAmounts[pln.Vendor][ret_prev]));
							}
						}
					}
				}
			}
	}

	/// <summary>同じ列の上にある計画を描き直す</summary>
	private void ShiftItemsUp(EnhancedGrid d, AlneNix.PlanItem cEra)
	{
		// This runs only once the plan has left its cell.
		if ((object)d == BumoGrid && (object)cEra == (AlneNix.PlanItem)cEra.bCell.Tag)
			return;
		if ((object)d == VendorGrid && (object)cEra == (AlneNix.PlanItem)cEra.vCell.Tag)
			return;

		// Walks up column jbx from the plan's old row to the nearest "P" row. Each plan found is
		// cleared without touching totals and redrawn through SetXY and FormatPlanCell, with SetXY
		// given jbx - col_min + 1 and y + 1.
		int col_min, jbx, jby;
		if ((object)d == BumoGrid)
		{
			col_min = 4;
			jbx = cEra.bCell.ColumnIndex;
			jby = cEra.bCell.RowIndex;
		}
		else
		{
			col_min = 3;
			jbx = cEra.vCell.ColumnIndex;
			jby = cEra.vCell.RowIndex;
		}

		for (var y = jby; y >= 0; y--)
		{
			if (AlneNix.AppStartup.Ui.ConvS(d.Rows[y].Tag) == "P")
				return;
			if (d[jbx, y].Tag != null && d[jbx, y].Tag is AlneNix.PlanItem)
			{
				var pln = (AlneNix.PlanItem)d[jbx, y].Tag;
				ClearCell(d, pln, false);
				pln.SetXY(jbx - col_min + 1, y + 1);
				this.FormatPlanCell(d, pln, false, false);
			}
		}

		// With time spread on, the same upward walk runs for each working-day column the plan
		// spread over, found as in ClearCell. Reaching a "P" row in any of these walks returns
		// from the whole method.
		if (allowTimeSpread && cEra.VMKouki > 0)
		{
			int col = -1;
			if (d == BumoGrid)
			{
				col = cEra.ColB;
				if (col < BumoStartColumn)
					return;
			}
			else
			{
				col = cEra.ColV;
				if (col < VendorStartColumn)
					return;
			}
			if (col >= d.ColumnCount || cEra.RowY < 0)
				return;
			var nad = cEra.VMKouki;
			var ii = 1;
			var kouki = 1;
			var nColA = col;
			for (; ii <= nad;)
			{
				// DESC: Kadou<>0
				if (AlneNix.AppStartup.Ui.GetCDays(cEra.CaleN, cEra.PVPos - kouki) != 0)
				{
					if (d == VendorGrid && (nColA - kouki >= this.VendorStartColumn) || d == BumoGrid && (nColA - kouki >= this.BumoStartColumn))
					{
						var CellA = d[nColA - kouki, cEra.RowY];
						jbx = CellA.ColumnIndex;
						jby = CellA.RowIndex;
						for (var y = jby; y >= 0; y--)
						{
							if (AlneNix.AppStartup.Ui.ConvS(d.Rows[y].Tag) == "P")
								return;
							if (d[jbx, y].Tag != null && d[jbx, y].Tag is AlneNix.PlanItem)
							{
								var pln = (AlneNix.PlanItem)d[jbx, y].Tag;
								ClearCell(d, pln, false);
								pln.SetXY(jbx - col_min + 1, y + 1);
								this.FormatPlanCell(d, pln, false, false);
							}
						}
					}
					ii++;
				}

				kouki++;
			}
		}
	}

	/// <summary>
	/// Appends a line of labelled fields (Code, Name, Bumo, Vendor and KVol) to cq, for CancelProc
	/// messages about a plan.
	/// </summary>
	private string BuildItemMessage(string cq, AlneNix.PlanItem pln)
	{
		return cq + "\r\n" + AlneNix.MessageTranslator.TransMsg(1739) + "=" + pln.Code + "  " + AlneNix.MessageTranslator.TransMsg(1740) + "=" + pln.Name + "  " + AlneNix.MessageTranslator.TransMsg(1916) + "=" + pln.Bumo + "  " + AlneNix.MessageTranslator.TransMsg(13968) + "=" + pln.Vendor + "  " + AlneNix.MessageTranslator.TransMsg(3227) + "=" + pln.KVol.ToString();
	}

	/// <summary>位置移動したセルから系列のセルをみつけ移動させる</summary>
	private void ApplyPlanChange(EnhancedGrid d, AlneNix.PlanItem pln, int cnt, int? nPBAvailable)
	{
		// Shifts the plans linked to pln after pln moved by cnt columns, recursing through
		// AtoPlanList and MaePlanList. Outside BtnGyakutenn mode, nPBAvailable 1 follows only
		// AtoPlanList, -1 only MaePlanList and 0 both. A null value stops after the set-group
		// step.
		int col_min;
		string nDateKijitsu;
		int nTanDeltaBoth, nDeltaA;
		// Plans sharing pln's SetGrp move with it when the group code is not in setGroupCodes and
		// they stand in the same column. A partner whose column plus ColumnOffset falls outside
		// the grid raises CancelProc first.
		if (setGroupEnabled && AlneNix.TextExtensions.isNotNull(pln.SetGrp) && !setGroupCodes.Contains(pln.SetGrp))
			foreach (var A in CollectSetGroupPlans(pln))
				// 同じ集計単位グループの計画も移動する
				if ((object)d == BumoGrid)
				{
					if (A.bCell.ColumnIndex == pln.bCell.ColumnIndex)
					{
						if (0 > A.bCell.ColumnIndex + ColumnOffset || A.bCell.ColumnIndex + ColumnOffset >= BumoGrid.ColumnCount)
							AlneNix.AppStartup.Err.CancelProc(BuildItemMessage(OutOfRangeMsg, A));
						ApplyPlanChange(d, A, cnt, 0);
					}
				}
				else
				{
					if (A.vCell.ColumnIndex == pln.vCell.ColumnIndex)
					{
						if (0 > A.vCell.ColumnIndex + ColumnOffset || A.vCell.ColumnIndex + ColumnOffset >= VendorGrid.ColumnCount)
							AlneNix.AppStartup.Err.CancelProc(BuildItemMessage(OutOfRangeMsg, A));
						ApplyPlanChange(d, A, cnt, 0);
					}
				}


		// A zero shift or a missing nPBAvailable does nothing beyond the set-group step.
		if (!nPBAvailable.HasValue || cnt == 0)
			return;
		if (processedPlans.Contains(pln))
			return;
		processedPlans.Add(pln);
		var x = GetCell(d, pln).ColumnIndex;
		if ((object)d == BumoGrid)
			col_min = 4;
		else
			col_min = 3;
		// nDateKijitsu is the date of the plan's current column, and nXDelta is its position after
		// moving cnt columns. Example on BumoGrid (col_min 4): x 10 and cnt 2 give nXDelta 10 + 2
		// - 4 + 1 = 9.
		nDateKijitsu = AlneNix.AppStartup.Ui.GetDate(x + ColumnOffset - col_min + 1);
		var nXDelta = x + cnt - col_min + 1;
		// Nothing propagates unless one of the three mode buttons is checked. A linked slip stops
		// here after the dialog shown by CheckLinkedSlip.
		if (BtnGyakutenn.Checked || BtnDouki.Checked || BtnChousei.Checked)
		{
			if (CheckLinkedSlip(pln, true))
				return;
			// In BtnGyakutenn mode, every shifted neighbour recurses with nPBAvailable 0.
			if (BtnGyakutenn.Checked)
			{
				//逆転
				if (cnt > 0)
				{
					// DESC: 逆転前工程前出
					int jiss = AlneNix.AppStartup.Ui.CaleOiage(nXDelta, -pln.Lead, pln.CaleN, true, false, false);
					// On a forward move, the point Lead working days before nXDelta on the plan's
					// calendar must lie within WideCaleP1..WideCalePEnd.
					if (jiss < AlneNix.AppGlobals.WideCaleP1 || AlneNix.AppGlobals.WideCalePEnd < jiss)
						AlneNix.AppStartup.Err.CancelProc(BuildItemMessage(OutOfRangeMsg, pln));
					CheckHikiateDate(pln, nDateKijitsu);

					foreach (var bN in pln.AtoPlanList)
						if (HasCell(d, bN))
						{
							// jiss2 is the position of the neighbour's PDate. Only neighbours on
							// this grid that start before jiss are pushed, by the amount
							// CalcShiftAmount returns.
							var jiss2 = AlneNix.AppStartup.Ui.CaleFind(bN.PDate, 0, out hasPlanDate);
							if (jiss > jiss2)
							{
								var jisSep = this.CalcShiftAmount(pln, pln.PVPos, nDateKijitsu, bN, false, cnt);
								if (jisSep != 0)
								{
									ApplyPlanChange(d, bN, jisSep, 0);
								}
							}
						}
				}

				if (cnt < 0)
				{
					// DESC: 逆転後工程後出
					int mky = AlneNix.AppStartup.Ui.CaleFind(pln.PDate, 0, out hasPlanDate);
					// On a backward move, each MaePlanList plan gets a shift from CalcShiftAmount,
					// and mky moved forward by that plan's Lead must stay in range. The plan
					// recurses only if it is on this grid and that point is before its PVPos.
					// Nothing happens if pln's PDate is not found.
					if (hasPlanDate)
						foreach (var cne in pln.MaePlanList)
						{
							nTanDeltaBoth = this.CalcShiftAmount(pln, pln.PVPos, nDateKijitsu, cne, true, cnt);
							if (nTanDeltaBoth != 0)
							{
								var jiss2 = AlneNix.AppStartup.Ui.CaleOiage(mky, cne.Lead, cne.CaleN, true, false, false);
								if (jiss2 < AlneNix.AppGlobals.WideCaleP1 || AlneNix.AppGlobals.WideCalePEnd < jiss2)
								{
									AlneNix.AppStartup.Err.CancelProc(BuildItemMessage(OutOfRangeMsg, cne));
								}
								if (HasCell(d, cne) && jiss2 < cne.PVPos)
								{
									ApplyPlanChange(d, cne, nTanDeltaBoth, 0);
								}
							}
						}
				}
			}
			else
			{
				//逆転以外
				if (nPBAvailable >= 0)
				{
					// In the other modes, a forward move checks the receipt date first.
					// AtoPlanList neighbours take their size from CalcShiftAmount on a forward
					// move and the same cnt on a backward one. They then recurse with 1, so they
					// continue only through AtoPlanList.
					if (cnt > 0)
					{
						// DESC: 通常逆転前工程前出
						CheckHikiateDate(pln, nDateKijitsu);
					}
					// DESC: 通常逆転前工程
					foreach (var bN in pln.AtoPlanList)
						if (HasCell(d, bN))
						{
							if (cnt > 0)
								nTanDeltaBoth = CalcShiftAmount(pln, pln.PVPos, nDateKijitsu, bN, false, cnt);
							else
								// DESC: 前工程への前倒し
								nTanDeltaBoth = cnt;
							if (nTanDeltaBoth != 0)
							{
								var iim = AlneNix.AppStartup.Ui.CaleOiage(bN.PVPos, -nTanDeltaBoth, bN.CaleN, true, false, false);
								if (iim < AlneNix.AppGlobals.WideCaleP1 || AlneNix.AppGlobals.WideCalePEnd < iim)
								{
									AlneNix.AppStartup.Err.CancelProc(BuildItemMessage(OutOfRangeMsg, bN));
								}
								ApplyPlanChange(d, bN, nTanDeltaBoth, 1);
							}
						}
				}
				// MaePlanList neighbours mirror this: CalcShiftAmount on a backward move, the same
				// cnt on a forward one, and recursion with -1.
				if (nPBAvailable <= 0)
				{
					// DESC: 通常逆転後工程
					foreach (var cne in pln.MaePlanList)
						if (HasCell(d, cne))
						{
							if (cnt < 0)
								nDeltaA = CalcShiftAmount(pln, pln.PVPos, nDateKijitsu, cne, true, cnt);
							else
								// DESC: 後工程への後倒し
								nDeltaA = cnt;
							if (nDeltaA != 0)
							{
								var iim = AlneNix.AppStartup.Ui.CaleOiage(cne.PVPos, -nDeltaA, cne.CaleN, true, false, false);
								if (iim < AlneNix.AppGlobals.WideCaleP1 || AlneNix.AppGlobals.WideCalePEnd < iim)
								{
									AlneNix.AppStartup.Err.CancelProc(BuildItemMessage(OutOfRangeMsg, cne));
								}
								ApplyPlanChange(d, cne, nDeltaA, -1);
							}
						}
				}
			}
		}
	}

	/// <summary>計画と前後の工程をグリッドから消去する</summary>
	private void EraseItem(EnhancedGrid d, AlneNix.PlanItem pln, int cnt)
	{
		// 移動元自身が更新対象か
		if (!HasCell(d, pln))
			return;

		// Order matters. ClearCell removes the plan and its totals first, because ShiftItemsUp and
		// RemoveEmptyRow both return at once while the plan is still its cell's Tag.
		ClearCell(d, pln, true);

		ShiftItemsUp(d, pln);

		RemoveEmptyRow(d, pln);

		// A cnt of 0 erases neighbours in both directions, and each neighbour recurses with 1 or
		// -1 so it continues one way only. A neighbour without a cell here only produces a status
		// message. That happens when its column is at or after VendorStartColumn, the POWER read
		// for its VendorOrg or BumoOrg is not 0, KbanNo is 0 on BumoGrid, and PassesDesFilter
		// accepts it.
		if (cnt >= 0)
			foreach (var cNa in pln.AtoPlanList)
				if (HasCell(d, cNa))
					EraseItem(d, cNa, 1);
				else if ((object)d == VendorGrid && cNa.ColV >= VendorStartColumn || (object)d == BumoGrid && cNa.ColB >= VendorStartColumn)
					if ((object)d != VendorGrid || !(0 == Database.GetDcm("select POWER from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(cNa.VendorOrg))))
						if ((object)d != BumoGrid || !(0 == Database.GetDcm("select POWER from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(cNa.BumoOrg))))
							if ((object)d != BumoGrid || cNa.KbanNo == 0)
								if (PassesDesFilter(cNa))
									AlneNix.AppStartup.Ui.MsgS("in MotoErase Muki>=0 not CellExist");
		// The same rules apply to MaePlanList, with recursion through -1.
		if (cnt <= 0)
			foreach (var maeB in pln.MaePlanList)
				if (HasCell(d, maeB))
					EraseItem(d, maeB, -1);
				else if ((object)d == VendorGrid && maeB.ColV >= VendorStartColumn || (object)d == BumoGrid && maeB.ColB >= VendorStartColumn)
					if ((object)d != VendorGrid || !(0 == Database.GetDcm("select POWER from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(maeB.VendorOrg))))
						if ((object)d != BumoGrid || !(0 == Database.GetDcm("select POWER from " + AlneNix.AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(maeB.BumoOrg))))
							if ((object)d != BumoGrid || maeB.KbanNo == 0)
								if (PassesDesFilter(maeB))
									AlneNix.AppStartup.Ui.MsgS("in MotoErase Muki<= 0 not CellExist");
	}

	/// <summary>計画を描き直し、前後の工程にも反映する</summary>
	private void RefreshItem(EnhancedGrid d, AlneNix.PlanItem pln, int cnt, int iMode)
	{
		// Before pln is redrawn, set-group partners in its column are erased. d.Cell is then set
		// to their column plus ColumnOffset, on the row two above the one FindBumoRow or
		// FindVendorRow gives. Each partner is moved by ApplyPlanMove to pln's column and
		// refreshed with cnt 0.
		if (setGroupEnabled)
			if (BtnDouki.Checked || BtnChousei.Checked || BtnGyakutenn.Checked)
				if (AlneNix.TextExtensions.isNotNull(pln.SetGrp) && !setGroupCodes.Contains(pln.SetGrp))
				{
					int row;
					foreach (var A in CollectSetGroupPlans(pln))
						// 同じ集計単位グループの計画も移動する
						if ((object)d == BumoGrid)
						{
							if (A.bCell.ColumnIndex == pln.bCell.ColumnIndex)
							{
								EraseItem(d, A, 0);
								row = this.FindBumoRow(A.Bumo, A.NextBumo) - 2;
								d.Cell = d[A.bCell.ColumnIndex + ColumnOffset, row];
								ApplyPlanMove(d, A, false, iMode, 0, pln.bCell.ColumnIndex, null);
								RefreshItem(d, A, 0, iMode);
							}
						}
						else if (A.vCell.ColumnIndex == pln.vCell.ColumnIndex)
						{
							EraseItem(d, A, 0);
							row = FindVendorRow(A.Vendor) - 2;
							d.Cell = d[A.vCell.ColumnIndex + ColumnOffset, row];
							ApplyPlanMove(d, A, false, iMode, 0, pln.vCell.ColumnIndex, null);
							RefreshItem(d, A, 0, iMode);
						}
				}

		// 移動元自身が更新対象か
		if (!HasCell(d, pln))
			return;

		// InsertPlanRow redraws the plan only if its row is found and PassesDesFilter accepts it.
		// Neighbours then refresh under the same direction rules as EraseItem.
		if ((object)d == BumoGrid && this.FindBumoRow(pln.Bumo, pln.NextBumo) > -1 && PassesDesFilter(pln))
			this.InsertPlanRow(d, pln, true, true, -1);
		else if ((object)d == VendorGrid && FindVendorRow(pln.Vendor) > -1 && PassesDesFilter(pln))
			InsertPlanRow(d, pln, true, true, -1);

		if (cnt >= 0)
			foreach (var cNa in pln.AtoPlanList)
				if (HasCell(d, cNa))
					RefreshItem(d, cNa, 1, iMode);

		if (cnt <= 0)
			foreach (var maeB in pln.MaePlanList)
				if (HasCell(d, maeB))
					RefreshItem(d, maeB, -1, iMode);
	}

	/// <summary>連携伝票の計画なら移動を止める</summary>
	private bool CheckLinkedSlip(AlneNix.PlanItem pln, bool isMB = false)
	{
		// Returns true for any plan with a nonzero LinkSlip. With isMB set, a dialog names the
		// plan first, and a true answer leads to CancelProc with message 39952.
		if (pln.LinkSlip != 0)
		{
			if (!isMB)
				return true;

			if (AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(39950) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1739) + "=" + pln.Code + "," + AlneNix.MessageTranslator.TransMsg(13968) + "=" + pln.Vendor + "," + AlneNix.MessageTranslator.TransMsg(1916) + "=" + pln.Bumo + "," + AlneNix.MessageTranslator.TransMsg(1176) + "=" + pln.KVol.ToString() + "\r\n" + AlneNix.MessageTranslator.TransMsg(36427) + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(39951)))
				AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(39952));
			return true;
		}

		return false;
	}

	/// <summary>移動後の作図日算出</summary>
	/// <param name="plan">移動する対象工程</param>
	/// <param name="planPos">planの位置</param>
	/// <param name="planDate">planの作図日</param>
	/// <param name="other">planの直前（直後）工程</param>
	/// <param name="isPrev">直前:TRUE 直後:FALSE</param>
	/// <returns>指定日から移動する日数</returns>
	private int CalcShiftAmount(AlneNix.PlanItem plan, int planPos, string planDate, AlneNix.PlanItem other, bool isPrev, int shift)
	{
		// A linked slip raises CancelProc before any calculation. CalcShiftCore may rewrite shift
		// by reference, and a zero result ends here. A method other than NoChangeValue lets
		// CheckHowGyakutennSeiban adjust the shift.
		if (plan.LinkSlip != 0)
			AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(35886));
		var iai = CalcShiftCore(plan, planPos, planDate, other, isPrev, ref shift);
		if (shift == 0)
			return 0;
		if (iai != NoChangeValue)
			CheckHowGyakutennSeiban(plan, other, ref shift, iai);
		return shift;
	}

	/// <summary>前後工程との間隔から移動日数と逆転方法を求める</summary>
	private int CalcShiftCore(AlneNix.PlanItem plan, int planPos, string planDate, AlneNix.PlanItem other, bool isPrev, ref int shift)
	{
		// Returns the reverse-handling method for other, or NoChangeValue, and rewrites shift to
		// the days other must move. When BtnDouki is checked, shift is left as given.
		if (BtnDouki.Checked)
			return NoChangeValue;
		var result = NoChangeValue;
		var fromDate = "";
		var toDate = "";
		var days = CountDaysBetweenPlans(planPos, plan, other);
		// On a backward move toward the previous process, shift becomes -(|shift| + other.Lead +
		// kouki - |days|). Example: shift -3, Lead 2, kouki 1 and days 4 give -2, while days 8
		// would give +2, which is clamped to 0. For a following process, shift is kept as is.
		if (shift < 0)
		{
			int kouki;
			// kouki is 0 when pln has no KbanNo but the previous process has one.
			if (plan.KbanNo == 0 && other.KbanNo > 0 && isPrev)
				kouki = 0;
			else
				kouki = plan.VMKouki;
			if (isPrev)
			{
				shift = -(int)(Math.Abs(shift) + other.Lead + kouki - Math.Abs(days));
				if (shift > 0)
				{
					shift = 0;
					return result;
				}
			}
			fromDate = AlneNix.AppStartup.Ui.GetOiageDate(other.NDate, -other.Lead, other.CaleN, other.DoSeiban, true, out hasPlanDate, false);
			toDate = AlneNix.AppStartup.Ui.GetOiageDate(planDate, kouki, plan.CaleN, plan.DoSeiban, true, out hasPlanDate, false);
		}
		else if (shift > 0)
		{
			var otherKouki = other.VMKouki;
			var planKouki = plan.VMKouki;
			// Both kouki values are dropped when exactly one of the two plans has a KbanNo, in the
			// direction being tested.
			if (other.KbanNo > 0 && plan.KbanNo == 0 && isPrev || plan.KbanNo > 0 && other.KbanNo == 0 && !isPrev)
			{
				otherKouki = 0;
				planKouki = 0;
			}
			// For the previous process, limit is other's NDate pulled back by its Lead. It uses
			// pln's calendar when the calendars differ and planPos is a non-working day for other.
			// pos is planPos, moved back one working day if needed, then forward by planKouki. A
			// positive gap reduces shift through Large with 0 and skips the method choice.
			if (isPrev)
			{
				var limit = AlneNix.AppStartup.Ui.CaleFind(other.NDate, 0, out hasPlanDate);
				var pos = planPos;
				if (plan.CaleN != other.CaleN && AlneNix.AppStartup.Ui.GetCDays(other.CaleN, pos) == 0)
					limit = AlneNix.AppStartup.Ui.CaleOiage(limit, -other.Lead, plan.CaleN, true, false, false);
				else
					limit = AlneNix.AppStartup.Ui.CaleOiage(limit, -other.Lead, other.CaleN, true, false, false);
				if (AlneNix.AppStartup.Ui.GetCDays(plan.CaleN, pos) == 0)
					pos = AlneNix.AppStartup.Ui.CaleOiage(pos, -1, plan.CaleN, true, false, false);
				pos = AlneNix.AppStartup.Ui.CaleOiage(pos, planKouki, plan.CaleN, true, false, false);
				var gap = limit - pos;
				if (gap > 0)
				{
					shift = AlneNix.AppStartup.Ui.Large(0, shift - gap);
					return NoChangeValue;
				}
			}
			else
			{
				// Example for the following process: shift 2, Lead 1, otherKouki 0 and days 5 give
				// -2, which is clamped to 0; days 1 gives 2.
				shift = (int)(Math.Abs(shift) + plan.Lead + otherKouki - Math.Abs(days));
				if (shift <= 0)
				{
					shift = 0;
					return result;
				}
			}
			fromDate = AlneNix.AppStartup.Ui.GetOiageDate(planDate, -plan.Lead, plan.CaleN, plan.DoSeiban, true, out hasPlanDate, false);
			toDate = AlneNix.AppStartup.Ui.GetOiageDate(other.NDate, otherKouki, other.CaleN, other.DoSeiban, true, out hasPlanDate, false);
		}
		// The dates are compared as strings. When fromDate is not after toDate, NoChangeValue is
		// returned and shift is kept.
		if (fromDate.CompareTo(toDate) <= 0)
			return NoChangeValue;
		// The method depends on other.DoSeiban and on its Seiban and BranchStart against pln's,
		// and is chosen only if other.DDate is set and not "99999999". DoSeiban 2 with the same
		// Seiban but a different BranchStart matches no branch and stays NoChangeValue.
		if (other.DoSeiban == 2 && other.Seiban == plan.Seiban && other.BranchStart == plan.BranchStart)
		{
			if (AlneNix.TextExtensions.isNotNull(other.DDate) && other.DDate != "99999999")
				result = AlneNix.AppStartup.Network.HowGyakutennBSeiban;
		}
		else if (other.DoSeiban == 4 || other.DoSeiban == 2 && other.Seiban != plan.Seiban)
		{
			if (AlneNix.TextExtensions.isNotNull(other.DDate) && other.DDate != "99999999")
				result = AlneNix.AppStartup.Network.HowGyakutennSSeiban;
		}
		else if (other.DoSeiban == 1)
		{
			if (AlneNix.TextExtensions.isNotNull(other.DDate) && other.DDate != "99999999")
				result = AlneNix.AppStartup.Network.HowGyakutennFSeiban;
		}
		else if (other.DoSeiban == 0 && AlneNix.TextExtensions.isNotNull(other.DDate) && other.DDate != "99999999")
			result = AlneNix.AppStartup.Network.HowGyakutennFMRP;
		return result;
	}

	/// <summary>引当先受注の最早日付より後ろへの移動を取り消す</summary>
	private void CheckHikiateDate(AlneNix.PlanItem pomPBD, string cC4)
	{
		// Only plans with a nonzero DoSeiban and an empty AtoPlanList are checked.
		if (pomPBD.DoSeiban == 0)
			return;
		if (pomPBD.AtoPlanList.Count > 0)
			return;
		// Reads the earliest HDATE joined through ReceTbl, LnkPTbl and LnkSTbl for the plan's
		// POrder and PBranch. If there is none, the move stands.
		var roe = "select min(HDATE) from " + AlneNix.AppStartup.ReceTbl + " r," + AlneNix.AppStartup.LnkPTbl + " p," + AlneNix.AppStartup.LnkSTbl + " s where " + Database.MakePOrderEStr(pomPBD.POrder, pomPBD.PBranch, "p") + " and p.SEIBAN=s.SEIBAN and p.PEDA=s.BEDA and s.SORDER=r.SORDER and s.SEDA=r.SEDA";
		var nStr = Database.GetStr(roe);
		if (AlneNix.TextExtensions.isNull(nStr))
			return;
		// This applies when the new date cC4 sorts after that HDATE. If HikiateAfterNDateRece is
		// on and the dialog returns false, the move is kept. Otherwise NDate of the plan and its
		// MaePlanList goes back to NDateOrg, RefreshGrids redraws, and CancelProc ends the
		// operation.
		if (cC4.CompareTo(nStr) > 0)
		{
			if (AlneNix.AppStartup.Network.HikiateAfterNDateRece)
				if (!AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(42167) + "\r\n" + AlneNix.MessageTranslator.TransMsg(36427)))
					return;

			pomPBD.NDate = pomPBD.NDateOrg;
			foreach (var cNa in pomPBD.MaePlanList)
				cNa.NDate = cNa.NDateOrg;
			RefreshGrids(true, false);
			AlneNix.AppStartup.Err.CancelProc(AlneNix.MessageTranslator.TransMsg(36428));
		}
	}
}
}
