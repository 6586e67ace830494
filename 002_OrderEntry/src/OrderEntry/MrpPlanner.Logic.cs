/*
 * Runs planning passes over the in-memory plan records (TSeikRc) held in memoryStore.SeikMemory,
 * reading each record, changing its PV buckets or Recover amounts, and writing it back with
 * PutSeikMemory. FlatProc reads each section with DOFLAT>0 and its time-series rows, and when the
 * flat curve rises above the section's rate it passes matching kind-0 records to a FlatAllocation
 * through delegates. The MinusKigenZaik methods take stock receipts oldest first and use each
 * quantity to reduce recover amounts and PV buckets of other records, then book any leftover as a
 * negative amount in a kind-7 record. SetSeisan brings the plans of all members of a set group up
 * to a common ratio. MakeHikikei walks kind-0 records until one passes its item filters and
 * returns the HikiPlanner state.
 */
using System;
using AlneNix;

namespace OrderEntry {
	public partial class MrpPlanner {
		#region Calc
		/// <summary>
		/// All working state lives on the FlatAllocation object, and its methods are called back
		/// through delegates from the record loops below.
		/// </summary>
		public void FlatProc(int dOyak, int FMRPFixLevel) {
			FlatAllocation flat = new FlatAllocation();
			flat.Owner = this;
			flat.MinIndex = dOyak;
			// When EasyMRP is set or OptHeijyun is off, this returns with only Owner and MinIndex
			// set on flat.
			if (EasyMRP || !OptHeijyun) return;
			flat.ItemSpec = new DataRowEditor();

			SeikMemory2 Memory = new SeikMemory2();
			flat.Cursor = 0;
			flat.FirstIndex = 0;
			flat.LoadSeries = new TTimeRc();
			flat.LoadSeries.Clear();

			flat.RateSeries = new TTimeRc();
			flat.RateSeries.Clear();

			flat.FlatCurve = new TTimeRc();
			flat.FlatCurve.Clear();

			int rowCount;
			bool doFlat;
			TSeikRc MemoryRc = new TSeikRc(0);
			flat.AllocatedSeries = new TTimeRc();
			flat.AllocatedSeries.Clear();

			flat.Allocation = 0;
			flat.Accumulated = 0;
			flat.Available = 0;
			flat.Increment = 0;
			flat.CurrentSeik = 0;
			flat.Cushion = 0;
			flat.Pending = 0;
			flat.TargetRate = 0;
			flat.LotAmount = 0;

			flat.Phase = 0;
			flat.AllocKind = 0;
			flat.LotCount = 0;

			flat.ShowHeader = true;
			flat.Flagged = true;

			TimeBusiness timeTable = new TimeBusiness();
			SectionTable sections = new SectionTable();

			// Evaluator is stored on flat, while FlatMinus and SetFlatArray are local shorthands
			// used for each matching plan record inside the loops.
			flat.Evaluator = flat.ApplyFlatPoint;
			Action<TItemMemoryRc, TSeikRc> FlatMinus = flat.AllocateFlat;
			Action<TSeikRc> SetFlatArray = flat.AccumulatePV;

			// When ttDoFlatPar is set, FlatPar receives the same arguments and none of the code
			// below runs.
			if (ttDoFlatPar){
				FlatPar(dOyak,FMRPFixLevel);
				return;
			}

			try {
				flat.ShowHeader = true;
				sections = new SectionTable();
				// Memory points at the shared SeikMemory, so filtering moves the store's own
				// cursor. This is why each filter below sits between SaveCurrent2 and
				// RestorCurrent2.
				Memory = memoryStore.SeikMemory;
				AlneNix.AppStartup.Counter.CMsg("Calculating Flatness");

				timeTable = new TimeBusiness();
				string sql;
				TItemMemoryRc ItemRc = new TItemMemoryRc();

				// The section's CALEN becomes AllocKind, and later its DOFLAT becomes TargetRate.
				if(sections.GetSQL("select BUMO,DOFLAT,CALEN from " + AlneNix.AppStartup.SectTbl + " where DOFLAT>0", false, null)) {
					do {
						flat.AllocKind = sections.CaleN;
						TimeBusiness timeRows = new TimeBusiness();
						// Rows are ordered by TKUBU, so the cursor should meet kinds 0, 1 and 2,
						// then 4, in that order. A break on the wrong kind leaves this section's
						// row loop and moves on to the next section.
						if(timeRows.GetSQL("Select * From " + AlneNix.AppStartup.TimeTbl + " where BUMO=" + database.MojiIns(sections.Bumo) + " and (TKUBU=0 or TKUBU=1 or TKUBU=2 or TKUBU=4) Order By TKUBU", false, null)) {
							do {
								flat.LoadSeries = timeRows.All;
								if (flat.LoadSeries.TKubu != 0) break;

								timeRows.Next();
								flat.RateSeries = timeRows.All;
								if (flat.RateSeries.TKubu != 1) break;

								timeRows.Next();
								flat.FlatCurve = timeRows.All;
								// A row that is not kind 2 only writes a journal entry, and
								// processing carries on with that row as the flat curve.
								if (flat.FlatCurve.TKubu != 2) WriteJrnl(true, 76, AlneNix.MessageTranslator.TransMsg(2533), new string[]{AlneNix.MessageTranslator.TransMsg(5433), flat.FlatCurve.Bumo}, 1);
								flat.TargetRate = (decimal)sections.DoFlat;

								// doFlat starts true only when both FlatMaedume and
								// ttFlatMaedumeAll are set. Otherwise it turns true at the first
								// point from TodayPoint to FlatLastPoint where the curve is above
								// the target. For example, with a target of 80 and curve values 70
								// then 85, it turns true at the second point.
								doFlat = Options.FlatMaedume && ttFlatMaedumeAll;
								for(int ni = TodayPoint; ni <= FlatLastPoint;ni++){
									if (flat.FlatCurve.TM[ni] > flat.TargetRate) {
										doFlat = true;
										break;
									}
								}
								if (doFlat) {
									// The next row is used only if it is kind 4; a missing row or
									// any other kind leaves AllocatedSeries empty.
									if(timeRows.Next()) {
										flat.AllocatedSeries = timeRows.All;
										if (flat.AllocatedSeries.TKubu != 4) flat.AllocatedSeries.Clear();
									} else {
										flat.AllocatedSeries.Clear();
									}
									rowCount = 0;
									// This first query takes items with FLATJYUN at or above
									// NoFlatJyun. Their kind-0 records for the curve's Bumo are
									// only added up through AccumulatePV and are not allocated.
									sql=("select i.CODE,k.DTIME,k.STIME,i.LOTS,i.LOTH,i.LEAD2,i.KOTEIM,i.FLATJYUN,n.DOSEIBAN" +
										                              " From "+ AlneNix.AppStartup.ItemTbl +" i,"+AlneNix.AppStartup.HeadTbl+" n,"+AlneNix.AppStartup.JikaTbl+" k"+
										                              " Where n.OYAK=" + dOyak + " and k.CODE=i.CODE" +
										                              " and i.BUMO=" + database.MojiIns(sections.Bumo) +
										                              " and i.CODE=n.CODE and k.WCODE=" + database.MojiIns("NONE") +
										                              " and k.VENDOR=" + database.MojiIns(flat.FlatCurve.Bumo) +
										                              " and n.DOSEIBAN in(0,1) " +
										                              " and i.FLATJYUN>=" + Options.NoFlatJyun);
									// rowCount keeps counting across both queries, so the progress
									// text shows one running total per curve.
									if(flat.ItemSpec.GetSQL(sql, false, null)) {
										do {
											++rowCount;
											AlneNix.AppStartup.Counter.CMsg2(rowCount + "/" + flat.FlatCurve.Bumo, false);
											Memory.SaveCurrent2();
											if (Memory.FilterSeikMemory2(flat.ItemSpec.Code)) {
												do {
													MemoryRc = Memory.All2;
													if (MemoryRc.SKubu == 0 && MemoryRc.Bumo == flat.FlatCurve.Bumo) SetFlatArray(MemoryRc);
												} while (Memory.NextSeikMemory2());
											}
											Memory.RestorCurrent2();
										} while (flat.ItemSpec.Next());
									}
									// This second query takes items below the threshold, applies
									// AndUkemiStr for FMRPFixLevel and sorts by absolute FLATJYUN.
									// These are the items whose records go through AllocateFlat.
									sql = ("select i.CODE,k.DTIME,k.STIME,i.LOTS,i.LOTS2,i.LOTH,i.LEAD2,i.FLATJYUN,i.KOTEIM,n.DOSEIBAN\r\n" +
									                      " From " + AlneNix.AppStartup.ItemTbl + " i," + AlneNix.AppStartup.HeadTbl + " n," + AlneNix.AppStartup.JikaTbl + " k\r\n" +
									                      " Where n.OYAK=" + dOyak + " and k.CODE=i.CODE" +
									                      " and i.BUMO=" + database.MojiIns(sections.Bumo) +
									                      " and i.CODE=n.CODE and k.WCODE=" + database.MojiIns("NONE") +
									                      " and k.VENDOR=" + database.MojiIns(flat.FlatCurve.Bumo) +
									                      " and n.DOSEIBAN in(0,1) " +
									                      " and i.FLATJYUN<" + Options.NoFlatJyun + AndUkemiStr("i.",FMRPFixLevel) +
									" Order By abs(i.FLATJYUN)");
									if(flat.ItemSpec.GetSQL(sql, false, null)) {
										do {
											flat.Pending = 0;
											++rowCount;
											AlneNix.AppStartup.Counter.CMsg2(rowCount + "/" + flat.FlatCurve.Bumo, false);
											do {
												// LotCount is the last decimal digit of LotH, so a
												// LotH of 23 gives 3.
												flat.LotCount = flat.ItemSpec.LotH % 10 ;
												ItemRc.FixedPeriod = flat.ItemSpec.FixedMaterialCost;
												// Items with non-negative FLATJYUN follow
												// FlatMaedume, and items with negative FLATJYUN use
												// its opposite.
												if (flat.ItemSpec.FlatJyun >=0) {
													flat.Flagged = Options.FlatMaedume;
												} else {
													flat.Flagged = !Options.FlatMaedume;
												}

												Memory.SaveCurrent2();
												if (Memory.FilterSeikMemory2(flat.ItemSpec.Code)) {
													do {
														MemoryRc = Memory.All2;
														if (MemoryRc.SKubu == 0 && MemoryRc.Bumo == flat.FlatCurve.Bumo) FlatMinus(ItemRc, MemoryRc);
													} while (Memory.NextSeikMemory2());
												}
												Memory.RestorCurrent2();

											} while (flat.ItemSpec.Next());

											// After each pass, the load series is assigned into
											// the first row read and the flat curve into the third
											// row. The two Next calls step over the kind-1 row.
											if(timeTable.GetSQL("select * from " + AlneNix.AppStartup.TimeTbl + " where BUMO=" + database.MojiIns(flat.LoadSeries.Bumo) + " and (TKUBU=0 or TKUBU=1 or TKUBU=2) order by TKUBU",false, null)) {
												timeTable.All = flat.LoadSeries.All;
												timeTable.Next();
												timeTable.Next();
												timeTable.All = flat.FlatCurve.All;
											}
											// With ttDoFlatByLotSize, the item cursor goes back to
											// the first row, so the pass repeats for as long as
											// allocation leaves Pending non-zero. Otherwise
											// Pending is set to zero and the loop stops after one
											// pass.
											if(ttDoFlatByLotSize) {
												flat.ItemSpec.First();
											}else{
												flat.Pending = 0;
											}
										} while(flat.Pending != 0);
									}
								}
							} while(timeRows.Next());
						}
					} while (sections.Next());
				}
			} finally {
				// The finally block frees only timeTable. The early returns above happen before
				// the try, so they never reach it.
				timeTable.Free();
			}

		}

		/// <summary>
		/// Runs only when EasyMRP is off and OptRireki is on. The incoming HikiRc and NeedRc are
		/// replaced by the kind-6 and kind-3 lookups below. Changes to them are never written back
		/// here; only the kind-7 record is stored.
		/// </summary>
		public void MinusKigenZaik9(AlneNix.TItemMemoryRc ItemRc, string dNextBumo6 , string dHokan6, AlneNix.TSeikRc HikiRc, AlneNix.TSeikRc NeedRc, ref AlneNix.TSeikRc SonoRc) {
			if (EasyMRP || !OptRireki) return;
			SeikTable seikTable = new SeikTable();
			ActTable2 acts = new ActTable2();

			if (AlneNix.TextExtensions.isNotNull(dHokan6)) ItemRc.Hokan = dHokan6;
			int lastPoint;
			bool found;
			decimal Today;
			string bumoFilter;
			string NextBumo;

			// NextBumo is chosen in this order: NotNextBumo when DoMultiple is in NotNextBumoSet,
			// then dNextBumo6, then the item's own NextBumo, and NotNextBumo if none of these is
			// set.
			if (AlneNix.TextExtensions.In(ItemRc.DoMultiple, AlneNix.AppGlobals.NotNextBumoSet)) {
				NextBumo = AlneNix.AppGlobals.NotNextBumo;
			} else if (AlneNix.TextExtensions.isNotNull(dNextBumo6)) {
				NextBumo = dNextBumo6;
			} else if (AlneNix.TextExtensions.isNotNull(ItemRc.NextBumo)) {
				NextBumo = ItemRc.NextBumo;
			} else {
				NextBumo = AlneNix.AppGlobals.NotNextBumo;
			}
			memoryStore.SeikMemory.GetSeikMemoryInLoop0(ItemRc.Code, ItemRc.Bumo, NextBumo, 6, out HikiRc);
			memoryStore.SeikMemory.GetSeikMemoryInLoop0(ItemRc.Code, ItemRc.Bumo, NextBumo, 3, out NeedRc);
			// The BUMO and HOKAN filter is added only when DoMultiple is in MultiHikiSet.
			// Otherwise receipts from every section count.
			if (AlneNix.TextExtensions.In(ItemRc.DoMultiple, AlneNix.AppGlobals.MultiHikiSet)) {
				bumoFilter = " and a.BUMO=" + database.MojiIns(ItemRc.Bumo) + "and a.HOKAN=" + database.MojiIns(ItemRc.Hokan);
			} else {
				bumoFilter = "";
			}
			// The query takes receipts that still have quantity left (JITU0-TUVOL-HAIKI>0), whose
			// AKUBU is in ZaikInKubuSet and whose GDATE is set. They are sorted by GDATE so the
			// oldest are used first.
			if (acts.GetSQL("select a.PORDER,a.PEDA,a.BUN,a.JITU0-a.TUVOL as JITU,a.GDATE\r\n" +
			                   "from " + AlneNix.AppStartup.SActTbl + " a\r\n" +
			                   "where a.CODE=" + database.MojiIns(ItemRc.Code) + "\r\n" +
			                   "and (a.JITU0-a.TUVOL-a.HAIKI>0) and a.AKUBU in(" + AlneNix.AppGlobals.ZaikInKubuSet + ") and " + database.IsNotNull("a.GDATE", false) + "\r\n" +
			                   bumoFilter + "\r\n" +
			                   "order by GDATE", false, null)) {
				do {
					lastPoint = Calendar.CaleFindNr(acts.GDate, -1, out found);
					// The quantity to spread out is the row's UnitPrice value.
					Today = acts.UnitPrice;
					bool consumed = false;
					// Example: a quantity of 10, Recover 4, PV[TodayPoint] 3 and PV[next] 5.
					// Recover goes to 0 leaving 6, the first bucket goes to 0 leaving 3, and the
					// next bucket drops to 2. The receipt is then fully used and the loop moves to
					// the next one. If Recover alone covers the quantity, NeedRc is skipped for
					// that receipt.
					if (HikiRc.Code == ItemRc.Code) {
						if (Today > HikiRc.Recover) {
							Today = Today - HikiRc.Recover;
							HikiRc.Recover = 0;
						} else {
							HikiRc.Recover = HikiRc.Recover - Today;
							Today = 0;
							continue;
						}
						for (int i=TodayPoint; i<=lastPoint;i++) {
							if (HikiRc.PV[i] > 0) {
								if (Today > HikiRc.PV[i]) {
									Today = Today - HikiRc.PV[i];
									HikiRc.PV[i] = 0;
								} else {
									HikiRc.PV[i] = HikiRc.PV[i] - Today;
									Today = 0;
									consumed = true;
									break;
								}
							}
						}
						if (consumed) continue;
					}
					// NeedRc is used only for quantity HikiRc did not take, and in the same order:
					// Recover first, then buckets up to lastPoint.
					if (NeedRc.Code == ItemRc.Code) {
						if (Today > NeedRc.Recover) {
							Today = Today - NeedRc.Recover;
							NeedRc.Recover = 0;
						} else {
							NeedRc.Recover = NeedRc.Recover - Today;
							Today = 0;
							continue;
						}
						for (int i=TodayPoint; i<=lastPoint;i++) {
							if (NeedRc.PV[i] > 0) {
								if (Today > NeedRc.PV[i]) {
									Today = Today - NeedRc.PV[i];
									NeedRc.PV[i] = 0;
								} else {
									NeedRc.PV[i] = NeedRc.PV[i] - Today;
									Today = 0;
									consumed = true;
									break;
								}
							}
						}
						if (consumed) continue;
					}
					if (Today > 0) {
						// GDATE is compared as a string with Today19S, and receipts dated earlier
						// are booked at TodayPoint.
						if (string.Compare(acts.GDate,AlneNix.AppGlobals.Today19S) < 0) lastPoint = TodayPoint;
						// The leftover is subtracted at lastPoint, either in the existing kind-7
						// record or in SonoRc after its key fields and SKubu 7 are filled in.
						// Either way the record is written back.
						if (memoryStore.SeikMemory.GetSeikMemoryInLoop0(ItemRc.Code, ItemRc.Bumo, NextBumo, 7, out SonoRc)) {
							SonoRc.PV[lastPoint] = SonoRc.PV[lastPoint] - Today;
							memoryStore.SeikMemory.PutSeikMemory(SonoRc);
						} else {
							SonoRc.Code = ItemRc.Code;
							SonoRc.Bumo = ItemRc.Bumo;
							SonoRc.NextBumo = NextBumo;
							SonoRc.PV[lastPoint] = SonoRc.PV[lastPoint] - Today;
							SonoRc.SKubu = 7;
							memoryStore.SeikMemory.PutSeikMemory(SonoRc);
						}
					}
				} while (acts.Next());
			}
			seikTable.Free();
			acts.Free();
		}

		/// <summary>
		/// Has no option gate. All three records are passed by ref, so what is used up stays
		/// changed for the caller. KigenRc collects every receipt's leftover and is stored once,
		/// and only if the query returned rows.
		/// </summary>
		public void MinusKigenZaik(AlneNix.TItemMemoryRc ItemRc, string dNextBumo6, string dHokan6, ref AlneNix.TSeikRc KigenHikiRc, ref AlneNix.TSeikRc KigenNeedRc, ref AlneNix.TSeikRc KigenRc) {
			ActTable2 acts = new ActTable2();

			if (AlneNix.TextExtensions.isNotNull(dHokan6)) ItemRc.Hokan = dHokan6;
			int lastPoint;
			bool found;
			decimal Today;
			string bumoFilter;
			string NextBumo;

			if (AlneNix.TextExtensions.In(ItemRc.DoMultiple, AlneNix.AppGlobals.NotNextBumoSet)) {
				NextBumo = AlneNix.AppGlobals.NotNextBumo;
			} else if (AlneNix.TextExtensions.isNotNull(dNextBumo6)) {
				NextBumo = dNextBumo6;
			} else if (AlneNix.TextExtensions.isNotNull(ItemRc.NextBumo)) {
				NextBumo = ItemRc.NextBumo;
			} else {
				NextBumo = AlneNix.AppGlobals.NotNextBumo;
			}
			if (AlneNix.TextExtensions.In(ItemRc.DoMultiple, AlneNix.AppGlobals.MultiHikiSet)) {
				bumoFilter = " and a.BUMO=" + database.MojiIns(ItemRc.Bumo) + "and a.HOKAN=" + database.MojiIns(ItemRc.Hokan);
			} else {
				bumoFilter = "";
			}
			if (acts.GetSQL("select a.PORDER,a.PEDA,a.BUN,a.JITU0-a.TUVOL as JITU,a.GDATE\r\n" +
			                   "from " + AlneNix.AppStartup.SActTbl + " a\r\n" +
			                   "where a.CODE=" + database.MojiIns(ItemRc.Code) + "\r\n" +
			                   "and (a.JITU0-a.TUVOL-a.HAIKI>0) and a.AKUBU in(" + AlneNix.AppGlobals.ZaikInKubuSet + ") and " + database.IsNotNull("a.GDATE", false) + "\r\n" +
			                   bumoFilter + "\r\n" +
			                   "order by GDATE", false, null)) {
				do {
					lastPoint = Calendar.CaleFindNr(acts.GDate,-1,out found);
					Today = acts.UnitPrice;
					// A receipt whose point is before TodayPoint skips recovery and is subtracted
					// whole at TodayPoint. Later receipts go through ApplyRecoverAmounts first.
					if (lastPoint < TodayPoint) {
						lastPoint = TodayPoint;
					} else {
						Today = ApplyRecoverAmounts(Today, TodayPoint, lastPoint, ref KigenHikiRc, ref KigenNeedRc);
					}
					if (Today > 0) KigenRc.PV[lastPoint] = KigenRc.PV[lastPoint] - Today;
				} while (acts.Next());
				// If KigenRc has no code yet, it gets the item's key fields and kind 7 before it
				// is stored.
				if (AlneNix.TextExtensions.isNull(KigenRc.Code)) {
					KigenRc.Code = ItemRc.Code;
					KigenRc.Bumo = ItemRc.Bumo;
					KigenRc.NextBumo = NextBumo;
					KigenRc.SKubu = 7;
				}
				memoryStore.SeikMemory.PutSeikMemory(KigenRc);
			}
			acts.Free();
		}

		/// <summary>
		/// Uses the quantity up in this order: Hiki Recover, then Need Recover, then for each point
		/// Hiki PV[i] followed by Need PV[i]. It returns what is left, or zero once a step covers
		/// it, and zero when either bound is past Maxb. Example: 10 against recovers 2 and 3, then
		/// Hiki 1 and Need 6 at the first point, gives 8, 5, 4, and Need is left at 2, so it
		/// returns 0.
		/// </summary>
		private decimal ApplyRecoverAmounts(decimal Today, int First, int Last, ref AlneNix.TSeikRc KigenHikiRc, ref AlneNix.TSeikRc KigenNeedRc) {
			if (First > AlneNix.AppGlobals.Maxb || Last > AlneNix.AppGlobals.Maxb) return decimal.Zero;
			if (Today > KigenHikiRc.Recover) {
				Today = Today - KigenHikiRc.Recover;
				KigenHikiRc.Recover = 0;
			} else {
				KigenHikiRc.Recover = KigenHikiRc.Recover - Today;
				return decimal.Zero;
			}
			if (Today > KigenNeedRc.Recover) {
				Today = Today - KigenNeedRc.Recover;
				KigenNeedRc.Recover = 0;
			} else {
				KigenNeedRc.Recover = KigenNeedRc.Recover - Today;
				return decimal.Zero;
			}
			for (int i=First; i<=Last; i++) {
				if (KigenHikiRc.PV[i] > 0) {
					if (Today > KigenHikiRc.PV[i]) {
						Today = Today - KigenHikiRc.PV[i];
						KigenHikiRc.PV[i] = 0;
					} else {
						KigenHikiRc.PV[i] = KigenHikiRc.PV[i] - Today;
						return decimal.Zero;
					}
				}
				if (KigenNeedRc.PV[i] > 0) {
					if (Today > KigenNeedRc.PV[i]) {
						Today = Today - KigenNeedRc.PV[i];
						KigenNeedRc.PV[i] = 0;
					} else {
						KigenNeedRc.PV[i] = KigenNeedRc.PV[i] - Today;
						return decimal.Zero;
					}
				}
			}
			return Today;
		}
		#endregion

		#region SetSeisan
		/// <summary>
		/// A dOyak of 255 or more selects every OYAK at or above 255, and a negative value is
		/// treated as 0. Each set group is handled on its own.
		/// </summary>
		public void SetSeisan(int dOyak) {
			if (EasyMRP || !OptSetSeisan) return;
			SeikTable seikTable = new SeikTable();

			int LimitPoint;
			int lastIdx = 0;
			int idx, endPoint, k, j, ni;
			decimal decMaxRecLOT, decSetPlan, decShortage;
			string joinClause, columns, extraWhere, NoSeiban, code, bumo, nextBumo;
			Func<decimal, decimal, decimal, decimal> roundUp = RoundUpToLotMultiple;

			ItemTable groups = new ItemTable();
			columns = "s.CODE,s.BUMO,s.NEXTBUMO,i.CODE,i.BUMO,i.NEXTBUMO";
			// The left outer join keeps members that have no kind-0 plan row. Code, bumo and
			// nextBumo then fall back to the item columns through GetStr.
			joinClause = " left outer join " + AlneNix.AppStartup.SeikTbl + " s on s.CODE=i.CODE and s.BUMO=i.BUMO and SKUBU=0";
			extraWhere = "";
			if (dOyak >= 255) {
				NoSeiban = " h.OYAK>=255 ";
			} else {
				if (dOyak < 0) dOyak = 0;
				NoSeiban = " h.OYAK=" + dOyak;
			}
			if (groups.GetSQL("select distinct(i.SETGRP) from " + AlneNix.AppStartup.ItemTbl + " i," + AlneNix.AppStartup.HeadTbl + " h where " + NoSeiban + " and i.CODE=h.CODE and "+ database.IsNotNull("i.SETGRP",false) +" order by SETGRP", false, null)) {
				do {
					if(seikTable.GetSQL("select " + columns + ",i.SETGRPRATIO,i.LOTS,i.LOTKIKAN,c.CALEN from " + AlneNix.AppStartup.SectTbl + " c," + AlneNix.AppStartup.HeadTbl + " h," + AlneNix.AppStartup.ItemTbl + " i" + joinClause + " where " + NoSeiban + " and c.BUMO=i.BUMO and i.CODE=h.CODE and i.SETGRP=" + database.MojiIns(groups.SetGrp) + extraWhere, false, null)) {
						// Every slot is cleared, not just the ones this group will use.
						for (k = 0; k < nnSetSeisanMaxCount; k++) SetGrpSeikRc[k].Clear(0);
						int[] memberCale = new int[nnSetSeisanMaxCount];
						idx = -1;
						bool missing = false;
						do {
							++idx;
							// If a group has more than nnSetSeisanMaxCount members, a journal
							// entry is written and only the first nnSetSeisanMaxCount members are
							// used.
							if (idx >= nnSetSeisanMaxCount) {
								WriteJrnl(true, 48, AlneNix.MessageTranslator.TransMsg(23239), new string[]{AlneNix.MessageTranslator.TransMsg(23240), groups.SetGrp, AlneNix.MessageTranslator.TransMsg(16940), nnSetSeisanMaxCount.ToString()}, 1);
								break;
							}
							code = AlneNix.TextExtensions.isNull(seikTable.Code) ? seikTable.GetStr(3) : seikTable.Code;
							bumo = AlneNix.TextExtensions.isNullBumo(seikTable.Bumo) ? seikTable.GetStr(4) : seikTable.Bumo;
							nextBumo = AlneNix.TextExtensions.isNullBumo(seikTable.NextBumo) ? seikTable.GetStr(5) : seikTable.NextBumo;
							if(AlneNix.TextExtensions.isNullBumo(nextBumo)) nextBumo = AlneNix.AppGlobals.NotNextBumo;

							// If any member has no kind-0 record in memory, the whole group is
							// skipped. In a do-while, continue jumps to groups.Next().
							if(!memoryStore.SeikMemory.GetSeikMemoryInLoop0(code, bumo, nextBumo, 0, out SetGrpSeikRc[idx])) {
								missing = true;
								break;
							}

							OrgSetGrpSeikRc[idx] = SetGrpSeikRc[idx];
							SetGrpRatioAry[idx] = seikTable.SetGrpRatio;
							// A ratio or lot size of zero becomes 1. This keeps the division by
							// the ratio below, and the lot rounding, from using zero.
							if(SetGrpRatioAry[idx]==0) SetGrpRatioAry[idx] = 1;
							SetGrpLotSAry[idx] = seikTable.LotS;
							if(SetGrpLotSAry[idx]==0) SetGrpLotSAry[idx] = 1;
							// With nnDoSetKikanMatome, each member's look-ahead window is its
							// LOTKIKAN minus one, but never less than 0.
							if(nnDoSetKikanMatome) SetGrpLotKikan[idx] = Calendar.Large(0, seikTable.LotKikan - 1);
							memberCale[idx] = seikTable.CaleN;
							lastIdx = idx;
						} while (seikTable.Next());
						if (missing) continue;
						// Points are checked from TodayPoint up to nnSetSeisanKikan points ahead,
						// capped at Maxb.
						LimitPoint = Calendar.Small(AlneNix.AppGlobals.Maxb, TodayPoint + nnSetSeisanKikan);
						for(ni=TodayPoint; ni<= LimitPoint;ni++){
							bool hasPlan = false;
							for(k=0;k<=lastIdx;k++) {
								if (SetGrpSeikRc[k].PV[ni] > 0) {
									hasPlan = true;
									break;
								}
							}
							if (!hasPlan) continue;

							// decMaxRecLOT is the largest running plan total in each member's
							// window, divided by that member's ratio. Example: member A with ratio
							// 2 and total 6 gives 3, member B with ratio 1 and total 4 gives 4, so
							// the value is 4.
							decMaxRecLOT = 0;
							for(k=0;k<=lastIdx;k++) {
								if (nnDoSetKikanMatome) {
									endPoint = Calendar.CaleOiageNr(ni,-SetGrpLotKikan[k],memberCale[k],true);
								} else {
									endPoint = ni;
								}
								decSetPlan = 0;
								for(j=ni;j<=endPoint;j++) {
									if (SetGrpSeikRc[k].PV[j] > 0) {
										decSetPlan += SetGrpSeikRc[k].PV[j];
										if (decMaxRecLOT < decSetPlan/SetGrpRatioAry[k]) decMaxRecLOT = decSetPlan/SetGrpRatioAry[k];
									}
								}
							}
							if (decMaxRecLOT == 0) continue;
							for(k=0;k<=lastIdx;k++) {
								// Each member's target at this point is the max times its ratio,
								// rounded by RoundUpToLotMultiple. When PV[ni] is below the
								// target, the gap is taken from later buckets in order starting at
								// ni+1, and PV[ni] is set to the target.
								decSetPlan = roundUp(decMaxRecLOT * SetGrpRatioAry[k], SetGrpLotSAry[k], SetGrpRatioAry[k]);
								if(SetGrpSeikRc[k].PV[ni]< decSetPlan) {
									decShortage=decSetPlan-SetGrpSeikRc[k].PV[ni];
									for(j=ni+1;j<=AlneNix.AppGlobals.Maxb;j++) {
										if(SetGrpSeikRc[k].PV[j]>=decShortage) {
											SetGrpSeikRc[k].PV[j]-=decShortage;
											decShortage=0;
											break;
										} else {
											decShortage-=SetGrpSeikRc[k].PV[j];
											SetGrpSeikRc[k].PV[j]=0;
										}
									}
									SetGrpSeikRc[k].PV[ni] = decSetPlan;
								}
							}
						}
						// Every member record is written back, including ones that did not change.
						for(k=0;k<=lastIdx;k++) memoryStore.SeikMemory.PutSeikMemory(SetGrpSeikRc[k]);
					}
				} while (groups.Next());
			}
			groups.Free();
			seikTable.Free();
		}
		#endregion
		#region MakeHikikei
		/// <summary>
		/// Example: "n" gives " n.DOSEIBAN in(0,1) ".
		/// </summary>
		public static string WhereStrNoSeiban(string Betu) {
			return " " + Betu + ".DOSEIBAN in(0,1) ";
		}

		/// <summary>
		/// When DoCalcStock is on, bej is added to each bucket from bei up to Maxb-1 of an existing
		/// kind-9 record. If no such record exists, nothing happens.
		/// </summary>
		private void AddCalcStock(string bef, string beg, string beh, int bei, decimal bej) {
			if (Options.DoCalcStock) {
				TSeikRc am = new TSeikRc(0);
				if (memoryStore.SeikMemory.GetSeikMemoryInLoop0(bef, beg, beh, 9, out am)) {
					for (int an=bei; an<AlneNix.AppGlobals.Maxb; an++) {
						am.PV[an] = am.PV[an] + bej;
					}
					memoryStore.SeikMemory.PutSeikMemory(am);
				}
			}
		}

		/// <summary>
		/// Returns 0 for a negative dOyak9. Otherwise it walks kind-0 records until one passes
		/// every filter, then returns hiki.HikiState.
		/// </summary>
		public int MakeHikikei(int dOyak9, string CodeStr) {
			HikiPlanner hiki = new HikiPlanner();
			hiki.Owner = this;
			hiki.ParentItem = new TItemMemoryRc();
			hiki.KoItem = new TItemMemoryRc();
			hiki.HikiItem = new TItemMemoryRc();
			hiki.Source = new TSeikRc(0);
			hiki.CurrentSeik = new TSeikRc(0);
			hiki.HikiSeik = new TSeikRc(0);
			hiki.KoSeik = new TSeikRc(0);
			hiki.CodeFilter = CodeStr;

			int result;

			Func<TItemMemoryRc,bool> seibanCheck = ItemFilters.Instance.MatchesSeiban;
			hiki.ItemCheck = ItemFilters.Instance.IsKubuTwo;
			Func<int,bool> prtsCheck = hiki.ProcessPrts;

			result = 0;
			hiki.HikiState = 0;

			if (dOyak9 < 0) return result;

			// With no code filter and plan records already in memory, the walk starts at the first
			// memory record instead of running a query.
			if (AlneNix.TextExtensions.isNull(CodeStr) && AlneNix.AppGlobals.GottenMemorySeik) {
				memoryStore.SeikMemory.FirstSeikMemory0(out hiki.Source);
			} else {
				string prtsJoin = "";
				string oyakFilter = " and n.OYAK=" + dOyak9;
				if (AlneNix.TextExtensions.isNotNull(CodeStr)) {
					prtsJoin = "," + AlneNix.AppStartup.PrtsTbl + " p";
					oyakFilter = "";
					// From here on CodeStr holds an SQL fragment that joins through the parts
					// table on KCODE, replacing the OYAK filter. It stays non-null, so the checks
					// below still see a code filter.
					CodeStr = " and p.KCODE=" + database.MojiIns(CodeStr) + " and s.CODE=p.CODE";
				}
				if (BufferOne.GetSQL("Select s.*,n.DOFUKUSUU from " + AlneNix.AppStartup.SeikTbl + " s," + AlneNix.AppStartup.HeadTbl + " n" + prtsJoin + " Where n.CODE=s.CODE " + oyakFilter + " and " + WhereStrNoSeiban("n") + " and s.SKUBU=0 " + CodeStr, false, null)) {
					hiki.Source = BufferOne.All;
				} else {
					hiki.Source.Clear(0);
				}
			}

			do {
				if (AlneNix.TextExtensions.isNotNull(hiki.Source.Code) && hiki.Source.SKubu == 0) {
					// If the item lookup fails, a journal entry is written, SpcCheck runs on the
					// code and the section, and the walk goes on.
					if(!database.GetItemRc(hiki.Source.Code, hiki.Source.Bumo, ref hiki.ParentItem, "", true)) {
						WriteJrnl(true, 70, AlneNix.MessageTranslator.TransMsg(43494) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43495) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43496), new string[]{AlneNix.MessageTranslator.TransMsg(1612), hiki.Source.Code, AlneNix.MessageTranslator.TransMsg(5433), hiki.Source.Bumo}, 1);
						Calendar.SpcCheck(hiki.Source.Code);
						Calendar.SpcCheck(hiki.Source.Bumo);
					} else if ((AlneNix.TextExtensions.isNotNull(CodeStr) || hiki.ParentItem.ParentFlag == dOyak9) && (AlneNix.TextExtensions.isNull(Options.PlantID) || Options.PlantID == hiki.ParentItem.PlantID || hiki.ParentItem.PlantID == "ALL") && (seibanCheck(hiki.ParentItem) && !prtsCheck(hiki.ParentItem.DoMultiple))) {
						break;
					}
				}
			} while (BufferOne.NextDataMemory0(AlneNix.TextExtensions.isNotNull(CodeStr), out hiki.Source));

			result = hiki.HikiState;
			return result;
		}
		#endregion
	}
}
