/*
 * Handles dropping a dragged plan onto the department grid (BumoGrid) or the vendor grid
 * (VendorGrid). Each drop handler turns the column distance into a signed day count and moves the
 * plan to a new row if needed. It then checks the chain top and, inside one database transaction,
 * calls ApplyPlanChange, EraseItem, ApplyPlanMove and RefreshItem in that order. ApplyPlanMove
 * moves one plan and, when a mode button is checked and cascadeEnabled is set, recurses into
 * following (AtoPlanList) and preceding (MaePlanList) plans, using processedPlans to visit each
 * plan once. Form fields such as cancelRequested, processedPlans, setGroupCodes and the prompt
 * flags carry state through one drop; an exception with cancelRequested set calls
 * PlanItem.CancelAllPlan and redraws the grids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ClosedXML.Excel;
using DataTable = System.Data.DataTable;
using XLColor = ClosedXML.Excel.XLColor;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using ClosedXML.Excel.Drawings;

using AlneNix;

namespace OrderEntry
{
	public partial class PlanEditorForm : BaseDockForm2
		{
			/// <summary>
			/// Returns the signed day count of a drop: positive when find_to lies right of from.
			/// One end is the plan's PVPos; the other is the target column turned into a position
			/// by subtracting the caller's column offset startPos (4 for BumoGrid, 3 for
			/// VendorGrid) and adding one. The ends are ordered before Distance so it always gets
			/// start before end. Example: from 10 to 13 with startPos 4 gives sa 3, nStart = PVPos,
			/// nEnd = 10. When find_to equals from, the else branch is used and the result is not
			/// negated.
			/// </summary>
			private int CountShiftDays(PlanItem pln, int startPos, int from, int find_to)
				{
					int sa = 0;
					sa = find_to - from;
					int nStart;
					int nEnd;
					if(sa > 0)
						{
							nStart = pln.PVPos;
							nEnd = find_to - startPos + 1;
						}
					else
						{
							nEnd = pln.PVPos;
							nStart = find_to - startPos + 1;
						}

					int dd = AppStartup.Ui.Distance(nStart, nEnd, pln.CaleN);
					// The extra day is added before the sign is restored, so on a backward move it
					// also grows the magnitude.
					if(AppStartup.Ui.GetCDays(pln.CaleN, nStart) == 0)
						{
							//稼働日開始日の計画が稼動無し日にある時
							//先頭の日付は含んでいないので
							//この場合のみ日数を増やさないと予定日がずれる
							dd += 1;
						}

					if(sa < 0)
						{
							return -dd;
						}
					return dd;
				}

		/// <summary>
		/// Returns the non-negative distance between startPos and change.PVPos, always measured on
		/// pln's calendar. The extra day for a non-working start checks the calendar of whichever
		/// end is lower: pln's calendar at startPos, or change's calendar at change.PVPos.
		/// </summary>
		private int CountDaysBetweenPlans(int startPos, PlanItem pln, PlanItem change)
			{
				int nStart;
				int nEnd;
				int sa;
				if(startPos < change.PVPos)
					{
						nStart = startPos;
						nEnd = change.PVPos;
					}
				else
					{
						nEnd = startPos;
						nStart = change.PVPos;
					}
				sa = AppStartup.Ui.Distance(nStart, nEnd, pln.CaleN);

				if((startPos < change.PVPos && AppStartup.Ui.GetCDays(pln.CaleN, startPos) == 0) ||
					(startPos >= change.PVPos && AppStartup.Ui.GetCDays(change.CaleN, change.PVPos) == 0))
					{
						//稼働日開始日の計画が稼動無し日にある時
						sa += 1;
					}
				return sa;
			}
		/// <summary>
		/// Counts the days between the original dates (NDateOrg) of two plans, so the result does
		/// not depend on where either plan now sits; it is never negative. calen replaces the
		/// calendar only for Distance, and -1 means trgt's calendar. The extra-day check still uses
		/// the calendar of the lower end's own plan. ApplyPlanMove uses this to keep the original
		/// gap in synchronized mode.
		/// </summary>
		private int CountSeparationDays(PlanItem trgt, PlanItem last, int calen = -1)
				{
					//該当日(当日)も数える
					int nStart;
					int nEnd;
					int sa;
					// Both calls write into the shared hasPlanDate field; after the second call it
					// reflects only last's date, and this method never reads it.
					int k1 = AppStartup.Ui.CaleFind(trgt.NDateOrg, 0, out hasPlanDate);
					int k2 = AppStartup.Ui.CaleFind(last.NDateOrg, 0, out hasPlanDate);
					if(k1 < k2)
						{
							nStart = k1;
							nEnd = k2;
						}
					else
						{
							nEnd = k1;
							nStart = k2;
						}
					if(calen == -1)
						{
							sa = AppStartup.Ui.Distance(nStart, nEnd, trgt.CaleN);
						}
					else
						{
							sa = AppStartup.Ui.Distance(nStart, nEnd, calen);
						}

					if((k1 < k2 && AppStartup.Ui.GetCDays(trgt.CaleN, k1) == 0) || (k1 >= k2 && AppStartup.Ui.GetCDays(last.CaleN, k2) == 0))
						{
							//稼働日開始日の計画が稼動無し日にある時
							sa += 1;
						}

					return sa;
				}

		/// <summary>
		/// Moves one plan and may cascade to linked plans. fwdBwdOK false marks the dragged plan:
		/// its row comes from the grid's Cell and SetXY places it. True marks a cascaded plan,
		/// whose PVPos alone is recomputed. diff is the signed day shift, passed negated to
		/// CaleOiage. pos gives the cascade direction: 0 for the dragged plan, 1 when reached as a
		/// follower, -1 as a preceder. onaidori is the plan whose move triggered this one.
		/// </summary>
		private void ApplyPlanMove(EnhancedGrid dgv, PlanItem pln, bool fwdBwdOK, int diff, int pos, int startCol, PlanItem onaidori = null)
				{
					//—---------------------------------------------
					//計画動かし
					//—---------------------------------------------
					if(diff == 0 & fwdBwdOK)
						{
							// Only cascaded plans are skipped on a zero shift. The dragged plan
							// always goes on, so a pure row change is still applied.
							return;
						}

					//見たリストの中にあれば、すでにさばいたので動かさない
					if(processedPlans.Contains(pln))
						{
							return;
						}
					// The plan is marked before any recursion, so a cycle or a second route back
					// to it returns at once.
					processedPlans.Add(pln);

					if(BtnGyakutenn.Checked || BtnDouki.Checked || BtnChousei.Checked)
						{
							if(cascadeEnabled &&
								CheckLinkedSlip(pln, false))
								{
									// A true CheckLinkedSlip stops the move, and the plan stays in
									// processedPlans for the rest of this drop.
									return;
								}
						}

					string Bumo = "";
					int r;
					int rDy = 0;
					int nPVPos = pln.PVPos;
					int fwdBwd;
					// Past-date limit for backward moves. A setting of 1 uses PDate, any other
					// positive value uses NDate. The limit is shifted like the plan and measured
					// against pastLimitIndex; a negative remainder is taken off the shift.
					// Example: diff -5 and a remainder of -2 give diff -3. If the shift reaches
					// zero or more, nothing moves.
					if(AppStartup.Network.CanNotPastPDate1_NDate2 > 0 && diff < 0)
						{
							int limit;
							if(AppStartup.Network.CanNotPastPDate1_NDate2 == 1)
								{
									limit = AppStartup.Ui.CaleFind(pln.PDate, 0, out hasPlanDate);
								}
							else
								{
									limit = AppStartup.Ui.CaleFind(pln.NDate, 0, out hasPlanDate);
								}
							limit = AppStartup.Ui.CaleOiage(limit, -diff, pln.CaleN);
							limit -= pastLimitIndex;
							if(limit < 0)
								{
									diff -= limit;
								}
							if(diff >= 0)
								{
									return;
								}
						}
					// Dragged plan: the grid's Cell already points at the drop row, because the
					// drop handler sets it before this call.
					if(false == fwdBwdOK)
						{
							//動かす主計画
							DataGridViewCell cell;
							if(dgv == BumoGrid)
								{
									cell = BumoGrid.Cell;
								}
							else
								{
									cell = VendorGrid.Cell;
								}
							r = cell.RowIndex;

							if(dgv == BumoGrid)
								{
									if(r != -1)
										{
											// The row Tag holds the department and vendor
											// together. CutStr returns the department and leaves
											// the rest in vnd through ref. Bumo is cleared when
											// nothing changed, so the time-table reload below is
											// skipped.
											string vnd = dgv.Rows[r].Tag.ToString();
											Bumo = AppStartup.Ui.CutStr(ref vnd);

											if(pln.Bumo == Bumo && pln.NextBumo == vnd)
												{
													Bumo = "";
												}
											else
												{
													pln.Bumo = Bumo;
													pln.NextBumo = vnd;
													// A new department also replaces the vendor with the
													// one the item table lists for this code and
													// department.
													pln.Vendor = Database.GetStr("select VENDOR from " + AppStartup.ItemTbl + " where CODE=" + Database.MojiIns(pln.Code) + " and BUMO=" + Database.MojiIns(pln.Bumo));
													GetVendorRowIndex(pln);
												}
										}
									IsReady = true;
								}
							else
								{
									if(r != -1)
										{
											string Vendor = VendorGrid.Rows[r].Tag.ToString();
											Bumo = AppStartup.Ui.CutStr(ref Vendor);
											pln.Vendor = Bumo;
										}
									IsLoaded = true;
								}
							// pendingRefresh is set true by OnVendorGridDragDrop only when the
							// plan changes row. DTime and STime are reloaded for the new vendor.
							// Plans with KbanNo 0 also reload Lead when on BumoGrid, and the other
							// plans add WCODE to the key.
							if(pendingRefresh && TextExtensions.isNotNull(Bumo))
								{
									ProcessTimeTable nb = new ProcessTimeTable();
									ItemTable nw = new ItemTable();
									if(pln.KbanNo == 0)
										{
											if(nb.GetSQL("select DTIME,STIME from " + AppStartup.JikaTbl + " where CODE=" + Database.MojiIns(pln.Code) + " and VENDOR=" + Database.MojiIns(Bumo), false, null))
												{
													pln.DTime = nb.DTime;
													pln.STime = nb.STime;
												}
											if(dgv == BumoGrid)
												{
													if(nw.GetSQL("select LEAD from " + AppStartup.ItemTbl + " where CODE=" + Database.MojiIns(pln.Code) + " and BUMO=" + Database.MojiIns(Bumo), false, null))
														{
															pln.Lead = nw.Lead;
														}
												}
										}
									else
										{
											if(nb.GetSQL("select DTIME,STIME from " + AppStartup.JikaTbl + " where CODE=" + Database.MojiIns(pln.Code) + " and VENDOR=" + Database.MojiIns(Bumo) + " and WCODE=" + Database.MojiIns(pln.WCode), false, null))
												{
													pln.DTime = nb.DTime;
													pln.STime = nb.STime;
												}
										}

								}

							// The new position is the old PVPos shifted on the plan's own
							// calendar. SetXY also takes the row, which is -1 when the grid has no
							// current row.
							fwdBwd = AppStartup.Ui.CaleOiage(pln.PVPos, -diff, pln.CaleN);
							pln.SetXY(fwdBwd, r);
						}
					else
						{
							// Default for a cascaded plan is the same shift; with a trigger plan
							// and reverse mode off, one of the branches below replaces it.
							fwdBwd = AppStartup.Ui.CaleOiage(pln.PVPos, -diff, pln.CaleN);
							if(TextExtensions.isNotNull(onaidori) && !BtnGyakutenn.Checked)
								{
									// Synchronized mode keeps the original NDateOrg gap to the
									// trigger and re-applies it from the trigger's new PVPos. A
									// preceder (pos < 0) adds the gap on its own calendar. It then
									// either rises to pastLimitIndex and forward to a working day
									// (up to Maxb), or steps back to a working day but not below
									// 1.
									if(BtnDouki.Checked)
										{
											if(pos < 0)
												{
													//戻り
													rDy = CountSeparationDays(onaidori, pln, pln.CaleN);
													fwdBwd = AppStartup.Ui.CaleOiage(onaidori.PVPos, rDy, pln.CaleN);
													if(AppStartup.Network.CanNotPastPDate1_NDate2 > 0 && fwdBwd < pastLimitIndex)
														{
															fwdBwd = pastLimitIndex;
															while(AppStartup.Ui.GetCDays(pln.CaleN, fwdBwd) == 0 && fwdBwd < AppGlobals.Maxb)
																{
																	fwdBwd++;
																}
														}
													else
														{
															while(AppStartup.Ui.GetCDays(pln.CaleN, fwdBwd) == 0 && fwdBwd > 1)
																{
																	fwdBwd--;
																}
														}
													//おかしくなったら
													if(fwdBwd < 0)
														{
															cancelRequested = true;
															AppStartup.Err.CancelProc(BuildItemMessage(OutOfRangeMsg, pln));
														}
												}
											else if(pos > 0)
												{
													//動き
													rDy = CountSeparationDays(onaidori, pln, -1);
													// A follower subtracts the gap on the trigger's
													// calendar, then steps forward to a working day on
													// its own calendar.
													fwdBwd = AppStartup.Ui.CaleOiage(onaidori.PVPos, -rDy, onaidori.CaleN);
													while(AppStartup.Ui.GetCDays(pln.CaleN, fwdBwd) == 0 && fwdBwd < AppGlobals.Maxb)
														{
															fwdBwd++;
														}
												}
										}
									else
										{
											// Adjust mode (BtnChousei, since reverse mode is
											// excluded above). rDy2 is the same shift worked out
											// on the trigger's calendar when the calendars differ,
											// so both candidates can be compared.
											int rDy2;
											if(pln.CaleN != onaidori.CaleN)
												{
													rDy2 = AppStartup.Ui.CaleOiage(pln.PVPos, -diff, onaidori.CaleN);
												}
											else
												{
													rDy2 = fwdBwd;
												}
											if(pos < 0)
												{
													//戻り
													//トリガの予定(fwdBwd)とドラッグ相手(rDy2)のうち後になる日(大きい日付)
													fwdBwd = AppStartup.Ui.Large(fwdBwd, rDy2);

													// With a positive shift and the trigger's original
													// date not after this plan's, the plan is placed
													// from the trigger: its PVPos, plus its VMKouki when
													// positive, plus this plan's Lead. Otherwise the
													// original separation is kept.
													if(diff > 0)
														{
															if(onaidori.NDateOrg.CompareTo(pln.NDateOrg) <= 0)
																{
																	fwdBwd = onaidori.PVPos;
																	if(onaidori.VMKouki > 0)
																		{
																			fwdBwd = AppStartup.Ui.CaleOiage(fwdBwd, onaidori.VMKouki, onaidori.CaleN);
																		}
																	fwdBwd = AppStartup.Ui.CaleOiage(fwdBwd, pln.Lead, pln.CaleN);
																}
															else
																{
																	rDy = CountSeparationDays(onaidori, pln, pln.CaleN);
																	fwdBwd = AppStartup.Ui.CaleOiage(onaidori.PVPos, rDy, pln.CaleN);
																}
														}
													while(AppStartup.Ui.GetCDays(pln.CaleN, fwdBwd) == 0 && fwdBwd > 1)
														{
															fwdBwd--;
														}
													// A preceder that ends at or beyond the trigger's
													// PVPos is re-placed from the trigger, as in the
													// branch above.
													if(onaidori.PVPos <= fwdBwd)
														{
															fwdBwd = onaidori.PVPos;
															if(onaidori.VMKouki > 0)
																{
																	fwdBwd = AppStartup.Ui.CaleOiage(fwdBwd, onaidori.VMKouki, onaidori.CaleN);
																}
															fwdBwd = AppStartup.Ui.CaleOiage(fwdBwd, pln.Lead, pln.CaleN);
														}

													// The past-date floor is applied last, after the
													// working-day and trigger checks.
													if(AppStartup.Network.CanNotPastPDate1_NDate2 > 0)
														{
															if(fwdBwd < pastLimitIndex)
																{
																	fwdBwd = pastLimitIndex;
																	while(AppStartup.Ui.GetCDays(pln.CaleN, fwdBwd) == 0 && fwdBwd < AppGlobals.Maxb)
																		{
																			fwdBwd++;
																		}
																}
														}

													//おかしくなったら
													if(fwdBwd < 0)
														{
															cancelRequested = true;
															AppStartup.Err.CancelProc(BuildItemMessage(OutOfRangeMsg, pln));
														}
												}
											else if(pos > 0)
												{
													//動き
													fwdBwd = AppStartup.Ui.Small(fwdBwd, rDy2);
													if(diff < 0)
														{
															if(onaidori.NDateOrg.CompareTo(pln.NDateOrg) >= 0)
																{
																	fwdBwd = onaidori.PVPos;
																	if(onaidori.Lead > 0)
																		{
																			fwdBwd = AppStartup.Ui.CaleOiage(fwdBwd, -onaidori.Lead, onaidori.CaleN);
																		}
																	fwdBwd = AppStartup.Ui.CaleOiage(fwdBwd, -pln.VMKouki, pln.CaleN, true, true, false);
																}
															else
																{
																	rDy = CountSeparationDays(onaidori, pln, -1);
																	fwdBwd = AppStartup.Ui.CaleOiage(onaidori.PVPos, -rDy, onaidori.CaleN);
																}
														}
													while(AppStartup.Ui.GetCDays(pln.CaleN, fwdBwd) == 0 && fwdBwd < AppGlobals.Maxb)
														{
															fwdBwd++;
														}
													// A follower that ends at or before the trigger's
													// PVPos is re-placed from the trigger in the same
													// way.
													if(onaidori.PVPos >= fwdBwd)
														{
															fwdBwd = onaidori.PVPos;
															if(onaidori.Lead > 0)
																{
																	fwdBwd = AppStartup.Ui.CaleOiage(fwdBwd, -onaidori.Lead, onaidori.CaleN);
																}
															fwdBwd = AppStartup.Ui.CaleOiage(fwdBwd, -pln.VMKouki, pln.CaleN, true, true, false);
														}

												}
										}
								}
							// A cascaded plan only gets a new PVPos; its row stays as it was.
							pln.PVPos = fwdBwd;
						}
					pln.Changed = true;
					PlanChanged = true;
					// st1, the date of the new position, is handed to CalcShiftCore for every
					// neighbor.
					string st1 = AppStartup.Ui.GetDate(pln.PVPos);

					if(BtnGyakutenn.Checked || BtnDouki.Checked || BtnChousei.Checked)
						{
							if(false == cascadeEnabled)
								{
									// With cascading off, only this plan moves.
									return;
								}
							// Reverse mode. A positive shift walks followers: jo is the new
							// position minus Lead. Each follower gets its own copy of diff,
							// adjusted by CalcShiftCore, and moves only if jo lies after its PDate
							// position. pos 0 is passed, so the recursive call keeps the plain
							// shift.
							if(BtnGyakutenn.Checked)
								{
									if(diff > 0)
										{
											int jo = AppStartup.Ui.CaleOiage(fwdBwd, -pln.Lead, pln.CaleN);
											foreach(PlanItem oBMqu in pln.AtoPlanList)
												{
													int div = diff;
													CalcShiftCore(pln, nPVPos, st1, oBMqu, false, ref div);
													if(div != 0)
														{
															int off = AppStartup.Ui.CaleFind(oBMqu.PDate, 0, out hasPlanDate);
															if(jo > off)
																{
																	ApplyPlanMove(dgv, oBMqu, true, div, 0, startCol, pln);
																}
														}
												}
										}

									if(diff < 0)
										{
											// A negative shift walks preceders only when this
											// plan's PDate is found on the calendar. A preceder
											// moves when jo plus its Lead is still before its
											// PVPos.
											int jo = AppStartup.Ui.CaleFind(pln.PDate, 0, out hasPlanDate);
											if(hasPlanDate)
												{
													foreach(PlanItem oBMqu in pln.MaePlanList)
														{
															int div = diff;
															CalcShiftCore(pln, nPVPos, st1, oBMqu, true, ref div);
															if(div != 0)
																{
																	if(AppStartup.Ui.CaleOiage(jo, oBMqu.Lead, oBMqu.CaleN) < oBMqu.PVPos)
																		{
																			ApplyPlanMove(dgv, oBMqu, true, div, 0, startCol, pln);
																		}
																}
														}
												}
										}

								}
							else
								{
									// The dragged plan (pos 0) walks both directions. A plan
									// reached as a follower walks only followers, and a preceder
									// only preceders, so the cascade never turns back.
									if(pos >= 0)
										{
											foreach(PlanItem oBMqu in pln.AtoPlanList)
												{
													// A follower is skipped on a negative shift when
													// NotIn(…, 0) holds for both DoSeiban values and
													// their Seiban differ.
													if(!(diff < 0 && TextExtensions.NotIn(pln.DoSeiban, 0) && TextExtensions.NotIn(oBMqu.DoSeiban, 0) && pln.Seiban != oBMqu.Seiban))
														{
															int div = diff;
															CalcShiftCore(pln, nPVPos, st1, oBMqu, false, ref div);
															if(div != 0)
																{
																	// A follower with a DDate moves only on a positive
																	// shift.
																	if(TextExtensions.isNull(oBMqu.DDate) || diff > 0)
																		{
																			ApplyPlanMove(dgv, oBMqu, true, div, 1, startCol, pln);
																		}
																}
														}
												}
										}
									if(pos <= 0)
										{
											foreach(PlanItem oBMqu in pln.MaePlanList)
												{
													if(!(diff > 0 && TextExtensions.NotIn(pln.DoSeiban, 0) && TextExtensions.NotIn(oBMqu.DoSeiban, 0) && pln.Seiban != oBMqu.Seiban))
														{
															int div = diff;
															CalcShiftCore(pln, nPVPos, st1, oBMqu, true, ref div);
															if(div != 0)
																{
																	// A preceder moves when it has no DDate, the shift
																	// is negative, or IdouPlanTopOnBtnDouki is set; both
																	// drop handlers reset that flag to false first.
																	if(TextExtensions.isNull(oBMqu.DDate) || diff < 0 || IdouPlanTopOnBtnDouki)
																		{
																			ApplyPlanMove(dgv, oBMqu, true, div, -1, startCol, pln);
																		}
																}
															else
																{
																	// In synchronized mode a preceder with no shift is
																	// still marked changed when its vendor or department
																	// differs from the original, so that change is kept.
																	if(BtnDouki.Checked)
																		{
																			if(!(oBMqu.Vendor == oBMqu.VendorOrg && oBMqu.Bumo == oBMqu.BumoOrg))
																				{
																					oBMqu.Changed = true;
																					PlanChanged = true;
																				}
																		}
																}
														}
												}
										}
								}
						}
				}

		/// <summary>
		/// Any grid other than BumoGrid is treated as the vendor grid, here and in GetCell.
		/// </summary>
		private bool HasCell(EnhancedGrid dgv, PlanItem pln)
			{
				if(dgv == BumoGrid)
					{
						return pln.bCell != null;
					}
				else
					{
						return pln.vCell != null;
					}
			}
		private DataGridViewCell GetCell(EnhancedGrid dgv, PlanItem pln)
			{
				if(dgv == BumoGrid)
					{
						return pln.bCell;
					}
				else
					{
						return pln.vCell;
					}
			}

		/// <summary>
		/// Returns the other plans in target's set group that have a different code and the same
		/// original date. The list is empty when SetGrp fails isNotNull. The group is added to
		/// setGroupCodes even then, once per value; the drop handlers clear that set before and
		/// after the move.
		/// </summary>
		private List<PlanItem> CollectSetGroupPlans(PlanItem target)
			{
				List<PlanItem> plns = new List<PlanItem>();

				if(TextExtensions.isNotNull(target.SetGrp))
					{
						foreach(KeyValuePair<string, PlanItem> kvp in PlanItem.Plans.CNList)
							{
								if(kvp.Value.SetGrp == target.SetGrp &&
									kvp.Value != target &&
									kvp.Value.Code != target.Code &&
									kvp.Value.NDateOrg == target.NDateOrg)
									{
										plns.Add(kvp.Value);
									}
							}
					}

				if(!setGroupCodes.Contains(target.SetGrp))
					{
						setGroupCodes.Add(target.SetGrp);
					}
				return plns;
			}

		/// <summary>
		/// Builds a warning from the neighbor's DoSeiban kind and the sign of sa; msg stays empty
		/// for kinds not listed. When dousa equals pendingSeiban it cancels without asking. Once
		/// YesToAll has cleared promptOnReverse, later calls return silently. Cancel sets sa to 0
		/// through ref, resets the prompt flag and calls CancelProc.
		/// </summary>
		public void CheckHowGyakutennSeiban(PlanItem pln, PlanItem tonari, ref int sa, int dousa)
				{
					string msg = "";
					string msg3 = MessageTranslator.TransMsg(35799);
					string msg2 = MessageTranslator.TransMsg(35801) + "\r\n" + MessageTranslator.TransMsg(1612) + FormatToolTip(pln, false) + "\r\n" + MessageTranslator.TransMsg(35802) + "\r\n" + MessageTranslator.TransMsg(1612) + FormatToolTip(tonari, false);
					if(TextExtensions.In(tonari.DoSeiban, AppGlobals.fb_SeibanSet))
						{
							if(sa < 0)
								{
									msg = MessageTranslator.TransMsg(35803);
								}
							else
								{
									msg = MessageTranslator.TransMsg(35804);
								}
						}
					else if(tonari.DoSeiban == 4)
						{
							if(sa < 0)
								{
									msg = MessageTranslator.TransMsg(35805);
								}
							else
								{
									msg = MessageTranslator.TransMsg(35804);
								}
						}
					else if(tonari.DoSeiban == 0)
						{
							if(sa < 0)
								{
									msg = MessageTranslator.TransMsg(35806);
								}
							else
								{
									msg = MessageTranslator.TransMsg(35807);
								}
						}

					if(dousa == pendingSeiban)
						{
							AppStartup.Err.CancelProc(msg + MessageTranslator.TransMsg(35809) + "\r\n" + MessageTranslator.TransMsg(29786) + "\r\n\r\n" + msg2);
							return;
						}

					if(!promptOnReverse)
						{
							return;
						}
					switch(AppStartup.Ui.MsgBtns(MessageTranslator.TransMsg(35810) + "\r\n" + msg + msg3 + "\r\n\r\n" + msg2 + "\r\n\r\n" + MessageTranslator.TransMsg(37852) + "\r\n" + MessageTranslator.TransMsg(360) + "\r\n\r\n" + MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(3770) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(22864) + "\r\n" + MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(33116) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37853) + "\r\n" + MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(31651) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37854) + "\r\n\r\n" + MessageTranslator.TransMsg(35813) + "\r\n[" + AppStartup.FileLib.fcDateChange.ParentFunc.Text + "]-[" + AppStartup.Pipeline.HowPSumiBSeiban.ParentFnc.Text + "]", new DialogButton[] { DialogButton.Cancel, DialogButton.YesToAll, DialogButton.Yes }, null))
						{
							case DialogButton.Yes:
								promptOnReverse = true;
								return;

							case DialogButton.YesToAll:
								promptOnReverse = false;
								return;

							default:
								//キャンセル
								promptOnReverse = true;
								sa = 0;
								AppStartup.Err.CancelProc(msg + msg3 + MessageTranslator.TransMsg(35816));
								break;
						}
				}

		/// <summary>
		/// Returns false only when the user picks Cancel. It asks only while warnPaidSeiban is set,
		/// the plan has a DDate, and the setting matching the plan's DoSeiban kind includes 2.
		/// YesToAll clears warnPaidSeiban so later calls return true without asking. On false, the
		/// drop handlers roll back and stop.
		/// </summary>
		public bool CheckHowPSumiSeiban(PlanItem pln)
			{
				bool rstate = true;
				if(warnPaidSeiban)
					{
						if(TextExtensions.isNotNull(pln.DDate))
							{
								if((pln.DoSeiban == 2 && TextExtensions.In(AppStartup.Network.HowPSumiBSeiban, 2)) ||
									(pln.DoSeiban == 1 && TextExtensions.In(AppStartup.Network.HowPSumiFSeiban, 2)) ||
									(pln.DoSeiban == 4 && TextExtensions.In(AppStartup.Network.HowPSumiSSeiban, 2)) ||
									(pln.DoSeiban == 0 && TextExtensions.In(AppStartup.Network.HowPSumiFMRP, 2)))
									{
										switch(AppStartup.Ui.MsgBtns(MessageTranslator.TransMsg(36002) + "\r\n" + MessageTranslator.TransMsg(1739) + "=" + pln.Code + "  " + MessageTranslator.TransMsg(1740) + "=" + pln.Name + "  " + MessageTranslator.TransMsg(1916) + "=" + pln.Bumo + "  " + MessageTranslator.TransMsg(13968) + "=" + pln.Vendor + "  " + MessageTranslator.TransMsg(3227) + "=" + pln.KVol.ToString() + "  " + MessageTranslator.TransMsg(3226) + "=" + pln.POrder + "  " + MessageTranslator.TransMsg(2278) + "=" + pln.PBranch.ToString() + "\r\n" + MessageTranslator.TransMsg(36003) + "\r\n\r\n" + MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(3770) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37855) + "\r\n" + MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(33116) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37853) + "\r\n" + MessageTranslator.TransMsg(28257) + "[" + MessageTranslator.TransMsg(31651) + "] " + MessageTranslator.TransMsg(2174) + " " + MessageTranslator.TransMsg(37854) + "\r\n\r\n" + MessageTranslator.TransMsg(36368) + "\r\n[" + AppStartup.FileLib.fcDateChange.ParentFunc.Text + "]-[" + AppStartup.Pipeline.HowPSumiBSeiban.ParentFnc.Text + "]", new DialogButton[] { DialogButton.Cancel, DialogButton.YesToAll, DialogButton.Yes }, null))
											{
												case DialogButton.Yes:
													warnPaidSeiban = true;
													rstate = true;
													break;

												case DialogButton.YesToAll:
													warnPaidSeiban = false;
													rstate = true;
													break;

												default:
													warnPaidSeiban = true;
													rstate = false;
													break;
											}
									}
							}
					}
				return rstate;
			}

		//同じ注文・枝番・子部品コードの前工程計画へ部課を再帰で反映する
		private void PropagateBumo(string POrDer, int PEdA, string jJCode, string trgtBumo, PlanItem pln)
			{
				// Depth-first: each matching preceder gets the department and is marked changed,
				// and its own preceders are searched. A non-matching plan ends that branch, and an
				// empty JCode matches nothing.
				foreach(PlanItem oBMqu in pln.MaePlanList)
					{
						if(POrDer == oBMqu.POrder && PEdA == oBMqu.PBranch && TextExtensions.isNotNull(jJCode) && jJCode == oBMqu.JCode)
							{
								oBMqu.Bumo = trgtBumo;
								oBMqu.Changed = true;
								PlanChanged = true;
								PropagateBumo(POrDer, PEdA, jJCode, trgtBumo, oBMqu);
							}
					}
			}

		/// <summary>
		/// Drop onto the department grid. Rows tagged "S" or "P" are refused with a message.
		/// Otherwise TMove data, a target cell and a source plan are required, and a drop back on
		/// the plan's own cell does nothing.
		/// </summary>
		private void OnDateGridDragDrop(object sender, DragEventArgs e)
			{
				bumoLinks.Clear();

				if(BumoGrid.Cell != null && BumoGrid.Cell.RowIndex != -1 && TextExtensions.In(BumoGrid.Rows[BumoGrid.Cell.RowIndex].Tag.ToString(), "S", "P"))
					{
						AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36209));
						HideOverlay();
						return;
					}

				HideOverlay();

				if(e.Data.GetDataPresent(typeof(TMove)) && BumoGrid.Cell != null && Moto.pln != null)
					{
						//自分に戻ってきたら何もしない
						if(BumoGrid.Cell != Moto.pln.bCell)
							{
								try
									{
										cancelRequested = false;

										// A plan without a vendor-grid cell gets the summary and
										// vendor grids rebuilt first.
										if(Moto.pln.vCell == null)
											{
												FillSummaryGrid();
												RebuildVendorGrid();
											}

										// Every early return after this point rolls back under the
										// same label, and success ends the transaction under it.
										Database.BeginTrans(MessageTranslator.TransMsg(46781), false);

										// 動かした分だけ返す
										int diff = CountShiftDays(Moto.pln, 4, Moto.pln.bCell.ColumnIndex, BumoGrid.Cell.ColumnIndex);
										// The raw column change, kept so the destination cell can
										// be found again after the plan is erased and redrawn.
										ColumnOffset = BumoGrid.Cell.ColumnIndex - Moto.pln.bCell.ColumnIndex;
										PlanItem pln = Moto.pln;

										if(!CheckHowPSumiSeiban(pln))
											{
												HideOverlay();
												Database.RBTrans(MessageTranslator.TransMsg(46781));
												return;
											}

										int work2;
										string WorkBumo;
										string vnd;
										// Row change: clear the old cell, read department and
										// vendor from the target row, push the department to
										// matching preceders, and reinsert the row. The work2 set
										// here is replaced before it is read.
										if(BumoGrid.Cell.RowIndex != pln.bCell.RowIndex)
											{
												ClearCell(BumoGrid, pln, true);
												vnd = BumoGrid.Rows[BumoGrid.Cell.RowIndex].Tag.ToString();
												WorkBumo = AppStartup.Ui.CutStr(ref vnd);
												work2 = FindBumoRow(WorkBumo, vnd) - 2;
												pln.Bumo = WorkBumo;
												if(TextExtensions.isNotNull(pln.JCode))
													{
														//子部品ごとに部課を変える
														PropagateBumo(pln.POrder, pln.PBranch, pln.JCode, pln.Bumo, pln);
													}
												InsertPlanRow(BumoGrid, pln, true, true, -1);
											}

										IdouPlanTopOnBtnDouki = false;
										if(BtnDouki.Checked || BtnChousei.Checked || BtnGyakutenn.Checked)
											{
												PlanItem Trgt = Moto.pln.FindSeibTop();
												//調整対象が日程計画対象外なら処理しない
												if(TextExtensions.isNotNull(Trgt.bCell))
													{
														// The chain top's column becomes a 1-based position
														// (column - 4 + 1), is shifted by diff, and the
														// difference is the column change. Example: column
														// 10 gives position 7; if the shift yields 9,
														// rDytiry is 2 and column 12 must lie within the
														// grid.
														int rDytiry = AppStartup.Ui.CaleOiage(Trgt.bCell.ColumnIndex - 4 + 1, -diff, Trgt.CaleN) - (Trgt.bCell.ColumnIndex - 4 + 1);

														if(0 > Trgt.bCell.ColumnIndex + rDytiry || Trgt.bCell.ColumnIndex + rDytiry >= BumoGrid.ColumnCount)
															{
																AppStartup.Ui.MsgS(BuildItemMessage(OutOfRangeMsg, Trgt));
																HideOverlay();
																Database.RBTrans(MessageTranslator.TransMsg(46781));
																return;
															}

														if(!Trgt.bCell.Visible)
															{
																AppStartup.Ui.MsgS(BuildItemMessage(HiddenCellMsg, Trgt));
																HideOverlay();
																Database.RBTrans(MessageTranslator.TransMsg(46781));
																return;
															}

														// A top that passes the filter but has no row cannot
														// be adjusted, so the drop is refused.
														if(Trgt.bCell.Visible && PassesDesFilter(Trgt) && Trgt.bCell.RowIndex == -1)
															{
																AppStartup.Ui.MsgS(BuildItemMessage(MessageTranslator.TransMsg(47151), Trgt));
																HideOverlay();
																Database.RBTrans(MessageTranslator.TransMsg(46781));
																return;
															}
													}
											}

										// Order matters: ApplyPlanChange runs, the plan's current
										// row is read before EraseItem, and the Cell is placed at
										// the shifted column, because ApplyPlanMove reads the row
										// from that Cell. processedPlans is cleared again so the
										// move starts with an empty visited set.
										setGroupCodes.Clear();
										processedPlans.Clear();
										ApplyPlanChange(BumoGrid, Moto.pln, diff, 0);
										vnd = BumoGrid.Rows[pln.bCell.RowIndex].Tag.ToString();
										WorkBumo = AppStartup.Ui.CutStr(ref vnd);
										EraseItem(BumoGrid, pln, 0); //移動対象
										work2 = FindBumoRow(WorkBumo, vnd) - 2;
										BumoGrid.Cell = BumoGrid[pln.bCell.ColumnIndex + ColumnOffset, work2];

										processedPlans.Clear();
										ApplyPlanMove(BumoGrid, pln, false, diff, 0, pln.bCell.ColumnIndex);
										setGroupCodes.Clear();
										RefreshItem(BumoGrid, pln, 0, diff); //他の計画

										// The plan's redrawn cell becomes the selection once the
										// other plans are refreshed.
										BumoGrid.Cell = BumoGrid[pln.bCell.ColumnIndex, pln.bCell.RowIndex];
										BumoGrid.CurrentCell = BumoGrid.Cell;

										Database.EndTrans(MessageTranslator.TransMsg(46781));
									}
								catch(Exception ex)
									{
										Database.RBTransShowErrOldStyle(MessageTranslator.TransMsg(46782), ex, MessageTranslator.TransMsg(46781));

										// Only a cancel flagged during the move restores all plans
										// and redraws; other errors only roll back the
										// transaction.
										if(cancelRequested)
											{
												PlanItem.CancelAllPlan();
												PlanChanged = false;
												RefreshGrids(false, false);
												BumoGrid.Cell = null;
											}
									}
							}
					}
			}


		/// <summary>
		/// Vendor-grid twin of OnDateGridDragDrop, using column offset 3. It sets pendingRefresh
		/// only on a row change, so ApplyPlanMove then reloads the times. It has no department
		/// propagation and no grid rebuild.
		/// </summary>
		private void OnVendorGridDragDrop(object sender, DragEventArgs e)
			{
				bumoLinks.Clear();

				if(VendorGrid.Cell != null && VendorGrid.Cell.RowIndex != -1 && TextExtensions.In(VendorGrid.Rows[VendorGrid.Cell.RowIndex].Tag.ToString(), "S", "P"))
					{
						AppStartup.Ui.MsgS(MessageTranslator.TransMsg(36209));
						HideOverlay();
						return;
					}

				HideOverlay();

				if(e.Data.GetDataPresent(typeof(TMove)) && VendorGrid.Cell != null && Moto.pln != null)
					{
						//自分に戻ってきたら何もしない
						if(VendorGrid.Cell != Moto.pln.vCell)
							{
								try
									{
										cancelRequested = false;

										Database.BeginTrans(MessageTranslator.TransMsg(46783), false);

										//動かした分だけ返す
										int diff = CountShiftDays(Moto.pln, 3, Moto.pln.vCell.ColumnIndex, VendorGrid.Cell.ColumnIndex);
										ColumnOffset = VendorGrid.Cell.ColumnIndex - Moto.pln.vCell.ColumnIndex;
										PlanItem pln = Moto.pln;

										if(!CheckHowPSumiSeiban(pln))
											{
												HideOverlay();
												Database.RBTrans(MessageTranslator.TransMsg(46783));
												return;
											}

										// Reset on every drop, so a same-row move never reloads
										// the time table.
										pendingRefresh = false;
										int work2 = 0;
										string WorkVendor;
										string Vendor;
										if(VendorGrid.Cell.RowIndex != pln.vCell.RowIndex)
											{
												ClearCell(VendorGrid, pln, true);
												WorkVendor = VendorGrid.Rows[VendorGrid.Cell.RowIndex].Tag.ToString();
												Vendor = AppStartup.Ui.CutStr(ref WorkVendor);
												// This work2 is replaced before it is read.
												work2 = FindVendorRow(Vendor) - 2;
												pendingRefresh = true;
												pln.Vendor = Vendor;
												InsertPlanRow(VendorGrid, pln, true, true, -1);
											}

										IdouPlanTopOnBtnDouki = false;
										if(BtnDouki.Checked || BtnChousei.Checked || BtnGyakutenn.Checked)
											{
												PlanItem Trgt = Moto.pln.FindSeibTop();
												//調整対象が日程計画対象外なら処理しない
												if(TextExtensions.isNotNull(Trgt.vCell))
													{
														// Same range check as the department grid, with
														// offset 3: column 9 becomes position 7.
														int rDytiry = AppStartup.Ui.CaleOiage(Trgt.vCell.ColumnIndex - 3 + 1, -diff, Trgt.CaleN) - (Trgt.vCell.ColumnIndex - 3 + 1);

														if(0 > Trgt.vCell.ColumnIndex + rDytiry || Trgt.vCell.ColumnIndex + rDytiry >= VendorGrid.ColumnCount)
															{
																AppStartup.Ui.MsgS(BuildItemMessage(OutOfRangeMsg, Trgt));
																HideOverlay();
																Database.RBTrans(MessageTranslator.TransMsg(46783));
																return;
															}

														if(!Trgt.vCell.Visible)
															{
																AppStartup.Ui.MsgS(BuildItemMessage(HiddenCellMsg, Trgt));
																HideOverlay();
																Database.RBTrans(MessageTranslator.TransMsg(46783));
																return;
															}

														if(Trgt.vCell.Visible && PassesDesFilter(Trgt) && Trgt.vCell.RowIndex == -1)
															{
																AppStartup.Ui.MsgS(BuildItemMessage(MessageTranslator.TransMsg(47151), Trgt));
																HideOverlay();
																Database.RBTrans(MessageTranslator.TransMsg(46783));
																return;
															}
													}
											}

										// Same order as the department grid: change, read the
										// vendor, erase, point the Cell at the shifted column,
										// then move and refresh.
										setGroupCodes.Clear();
										processedPlans.Clear();
										ApplyPlanChange(VendorGrid, pln, diff, 0);
										string TrgtVendor = VendorGrid.Rows[pln.vCell.RowIndex].Tag.ToString();
										Vendor = AppStartup.Ui.CutStr(ref TrgtVendor);
										EraseItem(VendorGrid, pln, 0); //移動対象
										work2 = FindVendorRow(Vendor) - 2;
										VendorGrid.Cell = VendorGrid[pln.vCell.ColumnIndex + ColumnOffset, work2];

										processedPlans.Clear();
										ApplyPlanMove(VendorGrid, pln, false, diff, 0, pln.vCell.ColumnIndex);
										setGroupCodes.Clear();
										RefreshItem(VendorGrid, pln, 0, diff); //他の計画

										VendorGrid.Cell = VendorGrid[pln.vCell.ColumnIndex, pln.vCell.RowIndex];
										VendorGrid.CurrentCell = VendorGrid.Cell;

										Database.EndTrans(MessageTranslator.TransMsg(46783));
									}

								catch(Exception ex)
									{
										Database.RBTransShowErrOldStyle(MessageTranslator.TransMsg(46784), ex, MessageTranslator.TransMsg(46783));

										// As in the department-grid handler, a flagged cancel
										// restores every plan and clears the selection.
										if(cancelRequested)
											{
												PlanItem.CancelAllPlan();
												PlanChanged = false;
												RefreshGrids(false, false);
												VendorGrid.Cell = null;
											}
									}
							}
					}
			}


	}
}
