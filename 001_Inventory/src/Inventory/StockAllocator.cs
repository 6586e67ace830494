/*
 * Nested helpers of a page that group work order rows, search parts records and finalize
 * calculated records. DateGroup totals AKVol over added rows and stamps one CDate on them all.
 * LotSearch walks matches from the owner's mk search, keeps records valid for the demand's PDate
 * and hands each to AddWMFwQmWithHosyo with a running count. ResultFinalizer clears its slots,
 * then recalculates or zeroes and may store a Cancel record through SeikStore. Each helper reaches
 * owner services through Owner.
 */
using ClosedXML.Excel;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace Inventory {
	public partial class StockAllocator : TemplatePage
	{
		public static Type ClassType = typeof(StockAllocator);
		//
		private static int UMSLine = 20;
		private static int UMSRollNo = 21;

		private struct StockRow
		{
			public string Label;
			public int Count;
		}

		/// <summary>
		/// Rows must be assigned before Reset or Add is called, since neither creates the list.
		/// </summary>
		private class DateGroup
		{
			public List<WorkOrderItem> Rows;
			public string FirstDate;
			public string LastDate;
			public decimal TotalVolume;

			public void Reset()
			{
				Rows.Clear();
				FirstDate = "";
				LastDate = "";
				TotalVolume = 0;
			}

			/// <summary>
			/// FirstDate and LastDate take the latest row's ANDate and CDate, so after rows A then
			/// B both hold B's values, while TotalVolume sums every AKVol.
			/// </summary>
			public void Add(WorkOrderItem r)
			{
				Rows.Add(r);
				FirstDate = r.ANDate;
				LastDate = r.CDate;
				TotalVolume += r.AKVol;
			}

			public void ApplyCDate(string CDt)
			{
				// Matching FirstDate blanks every row's CDate instead of writing CDt.
				if (CDt == FirstDate) {
					foreach (WorkOrderItem x in Rows) {
						x.CDate = "";
					}
				} else {
					foreach (WorkOrderItem x in Rows) {
						x.CDate = CDt;
					}
				}
			}
		}

		private sealed class LotSearch
		{
			public TPrtsMemoryRc SourcePrts;
			public TItemMemoryRc Item;
			public StockAllocator Owner;
			public int PrtsKeyIndex;
			public string CurrentCode;
			public string Location;
			public TPrtsMemoryRc CurrentPrts;
			public WorkOrderItem Demand;

			/// <summary>
			/// Kensuu 3 with two accepted records returns 5 plus whatever AddWMFwQmWithHosyo adds
			/// by ref; with ParentFlag 255 and Search255NoFMRP off it returns Kensuu unchanged.
			/// </summary>
			internal int CountMatches(WorkOrderItem UHRc, int Kensuu)
			{
				decimal wV1 = 0;
				decimal wT1 = 0;
				if (Item.ParentFlag < 255 || AppGlobals.NN.Search255NoFMRP) {
					string tg_Kojun;
					if (Owner.mk.SearchPrtsLK(PrtsKeyIndex, SourcePrts.KCode, CurrentCode, Location, out CurrentPrts, out wV1, out wT1, out tg_Kojun, 1, 1, true)) {
						// The do-while handles the first hit from SearchPrtsLK before NextPrtsLK
						// advances.
						do {
							if (Owner.LL.OyakYuukMemory(Demand.PDate, CurrentPrts)) {
								Kensuu++;
								Owner.AddWMFwQmWithHosyo(PartsSearcher.MagoLevel + 1, UHRc, CurrentPrts, Location, wV1, wT1, ref Kensuu);
							}
						} while (Owner.mk.NextPrtsLK(PrtsKeyIndex, out CurrentPrts, out wV1, out wT1, out CurrentCode, 1, 1));
					}
				}
				return Kensuu;
			}
		}

		private enum AllocationMode { Unset, Partial, Full, Reserved };

		private enum SearchPhase {
			Idle,
			Queued,
			Running,
			Paused,
			Done,
		}

		private enum ReserveState {
			Open,
			Closed,
			Cancelled,
			Archived,
		}

		private sealed class ResultFinalizer
		{
			public List<int> SkippedIndexes;
			public TSeikRc Slot0;
			public TSeikRc Slot2;
			public TSeikRc Slot4;
			public TSeikRc Slot3;
			public TSeikRc Slot6;
			public TSeikRc Slot7;
			public TSeikRc Result;
			public TSeikRc Remainder;
			public StockAllocator Owner;
			public TSeikRc Allocated;

			internal void Flush()
			{
				if (!SkippedIndexes.Contains(0)) {
					Slot0.Clear(AppGlobals.MaxNoukiP);
				}
				if (!SkippedIndexes.Contains(2)) {
					Slot2.Clear(AppGlobals.MaxNoukiP);
				}
				if (!SkippedIndexes.Contains(4)) {
					Slot4.Clear(AppGlobals.MaxNoukiP);
				}
				if (!SkippedIndexes.Contains(3)) {
					Slot3.Clear(AppGlobals.MaxNoukiP);
				}
				if (!SkippedIndexes.Contains(6)) {
					Slot6.Clear(AppGlobals.MaxNoukiP);
				}
				if (!SkippedIndexes.Contains(7)) {
					Slot7.Clear(AppGlobals.MaxNoukiP);
				}
				Result.Clear(AppGlobals.MaxNoukiP);
				Remainder.Clear(AppGlobals.MaxNoukiP);
				// UseZaikInDelv 2, or 1 with a fix level other than 1, recalculates; any other
				// value zeroes Slot0 instead.
				if (TextExtensions.In(Owner.NN.UseZaikInDelv, new int[] { 2 }) || (TextExtensions.In(Owner.NN.UseZaikInDelv, new int[] { 1 }) && Owner.LL.GetFixLevel(Slot0.Code, Slot0.Bumo) != 1)) {
					int Fuku = Owner.LL.GetDoFukusuu(Slot0.Code);
					string MHBumo = Owner.LL.GetMainBumo(Slot0.Code);
					// If this test fails nothing is stored, though the slots are already cleared.
					if ((Fuku == 0) || TextExtensions.In(Fuku, AppGlobals.MultiHikiSet) || Slot0.Bumo == MHBumo) {
						if (TextExtensions.In(Fuku, new int[] { 1, 2 })) {
							Result = Owner.GetSeikRc(Slot0.Code);
						}
						Owner.StockCalculator.CalcZaikFromSeik0(true, Slot0, Result, Slot6, Remainder, Slot7, Slot3, Slot2, Slot4, out Allocated, AppGlobals.MaxNoukiP, false);
						Allocated.SKubu = MKubun.Cancel;
						Owner.SeikStore.PutSeikMemory(Allocated);

					}
				} else {
					// The bound is inclusive, so PV needs MaxNoukiP + 1 entries.
					for (int Nendo = 0; Nendo <= AppGlobals.MaxNoukiP; Nendo++) {
						Slot0.PV[Nendo] = 0;
					}
					Slot0.SKubu = MKubun.Cancel;
					Owner.SeikStore.PutSeikMemory(Slot0);
				}
				// The next Flush starts with every slot clearable.
				SkippedIndexes.Clear();
			}
		}

	}

}
