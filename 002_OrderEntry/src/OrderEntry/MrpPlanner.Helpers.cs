/*
 * Implements the helper steps of MrpPlanner's planning run. FlatAllocation walks calendar points
 * and moves quantity away from points whose FlatCurve value is above TargetRate, through a
 * callback, then recomputes load and curve. HikiPlanner walks a parent item's parts list and
 * writes one derived record per child. When the owner is busy, it first runs a KuriageMatcher that
 * shares its fields and reconciles changed parent quantities against open slips. The upsert
 * classes add a record's values onto a matching stored row or insert it, and ZaikEnsurer reads
 * stock and can create a missing stock row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace OrderEntry
{
    public partial class MrpPlanner
    {
        private sealed partial class FlatAllocation
        {
            internal void AllocateFlat(AlneNix.TItemMemoryRc item, AlneNix.TSeikRc seik)
            {
                // Scanning starts at whichever of TodayPoint and one past
                // SelectKaku(item.FixedPeriod) Calendar.Large picks, so points up to the
                // fixed-period point are left alone.
                FirstIndex = Owner.Calendar.Large(TodayPoint, seik.SelectKaku(item.FixedPeriod) + 1);
                LotAmount = ItemSpec.LotS;
                Cushion = Owner.Calendar.Waru0(ItemSpec.DTime, ItemSpec.STime);
                // FlatLastPoint is inclusive. Allocation, Accumulated and Pending are fields, so
                // they keep their values from one point to the next.
                for (int point = FirstIndex; point <= FlatLastPoint; point++)
                {
                    // Because && binds tighter than ||, a point is worked either when its curve is
                    // above TargetRate or, regardless of the curve, when Flagged and
                    // ttFlatMaedumeAll are both set.
                    if (FlatCurve.TM[point] > TargetRate || Flagged && ttFlatMaedumeAll)
                    {
                        // Available is read from the same key (code, bumo, next bumo, 0, point)
                        // that PutSeikNew writes back below, so each point's remainder replaces
                        // what was read.
                        Available = Owner.GetSeikNew(seik.Code, seik.Bumo, seik.NextBumo, 0, point);
                        // A point is skipped when Available times STime is not positive: zero
                        // availability, a negative value, or an STime of zero or less.
                        if (Available * ItemSpec.STime > 0m)
                        {
                            // With Flagged and ttFlatMaedumeAll the rate formulas are bypassed:
                            // either one lot or the whole availability is taken.
                            if (Flagged && ttFlatMaedumeAll)
                            {
                                if (ttDoFlatByLotSize)
                                {
                                    if (LotCount != 0 && LotAmount != 0m)
                                    {
                                        // All or nothing per lot, e.g. LotAmount 50 with Available
                                        // 120 gives 50, with Available 30 gives 0.
                                        if (LotAmount <= Available)
                                            Allocation = LotAmount;
                                        else
                                            Allocation = 0m;
                                    }
                                }
                                else
                                {
                                    Allocation = Available;
                                }
                            }
                            else
                            {
                                // When Flagged, or when the point already holds an allocation,
                                // only the excess over TargetRate is converted back into quantity.
                                // Example: curve 120, target 100, rate 500, STime 2 gives (20 ×
                                // 500) / 200 = 50. Otherwise the quantity above the target
                                // capacity is taken from Available. Example: target 100 × rate 500
                                // / 100 = 500, nothing allocated, STime 2, Available 400 gives 400
                                // − 250 = 150.
                                if (Flagged || AllocatedSeries.TM[point] != 0m)
                                    Allocation = Owner.Calendar.Waru0((FlatCurve.TM[point] - TargetRate) * RateSeries.TM[point], ItemSpec.STime * 100m);
                                else
                                    Allocation = Available - Owner.Calendar.Waru0(TargetRate * RateSeries.TM[point] / 100m - AllocatedSeries.TM[point], ItemSpec.STime);
                                // This condition repeats the else case above, so on an unallocated
                                // point it is recomputed with DTime subtracted from the capacity.
                                // With DTime 10 and STime 2, the 150 above becomes 155.
                                if (Allocation < Available && !Flagged && AllocatedSeries.TM[point] == 0m)
                                    Allocation = Available - Owner.Calendar.Waru0(TargetRate * RateSeries.TM[point] / 100m - AllocatedSeries.TM[point] - ItemSpec.DTime, ItemSpec.STime);
                                Allocation = Owner.Calendar.Small(Allocation, Available);
                                if (ttDoFlatByLotSize)
                                {
                                    if (LotCount != 0 && LotAmount != 0m)
                                    {
                                        if (LotAmount <= Available)
                                            Allocation = LotAmount;
                                        else
                                            Allocation = 0m;
                                    }
                                }
                                else if (LotCount != 0 && LotAmount != 0m)
                                {
                                    // Rounds to a multiple of the lot via OrgF45, drops one lot
                                    // when the result exceeds availability by more than the Gosa
                                    // tolerance, and caps at availability.
                                    Allocation = Owner.Calendar.OrgF45(Allocation / LotAmount, 0, 1) * LotAmount;
                                    // Example, assuming OrgF45 gives 3 for 130/50 = 2.6:
                                    // Allocation becomes 150. With Available 140 and Gosa 0, the
                                    // excess of 10 removes a lot, leaving 100.
                                    if (Allocation - Available > Owner.Options.Gosa)
                                        Allocation -= LotAmount;
                                    Allocation = Owner.Calendar.Small(Allocation, Available);
                                }
                                else
                                {
                                    Allocation = Owner.Calendar.Small(Allocation, Available);
                                }
                            }
                            // Accumulated is cleared before the Evaluator calls. Its value after
                            // them is treated as the quantity moved away from this point.
                            Accumulated = 0m;
                            if (Allocation != 0m)
                            {
                                // Flagged scans earlier points from FirstIndex upward; otherwise
                                // they are scanned from point − 1 downward, so nearer points are
                                // tried first. Cursor is reset before each call, and the first
                                // call returning true ends the scan.
                                if (Flagged)
                                {
                                    for (int prev = FirstIndex; prev < point; prev++)
                                    {
                                        Cursor = 0;
                                        if (Evaluator(seik, prev, -1, point))
                                            break;
                                    }
                                }
                                else
                                {
                                    for (int prev = point - 1; prev >= FirstIndex; prev--)
                                    {
                                        Cursor = 0;
                                        if (Evaluator(seik, prev, -1, point))
                                            break;
                                    }
                                }
                                // The forward passes to later points run only for items with
                                // DoSeiban 0.
                                if (ItemSpec.DoSeiban == 0)
                                {
                                    // This window runs only when something was allocated, MinIndex
                                    // is 0, Jyuchuu mode is off and FlatBackWard is positive. Its
                                    // end comes from CaleOiageNr with FlatBackWard negated, on
                                    // AllocKind's calendar.
                                    if (Allocation > 0m && MinIndex == 0 && !AlneNix.AppStartup.Opt.Jyuchuu && Owner.Options.FlatBackWard > 0)
                                    {
                                        decimal backWard = Owner.Options.FlatBackWard;
                                        int lastPoint = Owner.Calendar.CaleOiageNr(point, -backWard, AllocKind, true);
                                        for (int next = point + 1; next <= lastPoint; next++)
                                        {
                                            Cursor = 0;
                                            if (Evaluator(seik, next, 1, point))
                                                break;
                                        }
                                    }
                                    // FlatCurve at point is still the value from before this
                                    // point's update further down, so this pass depends on the old
                                    // curve. Phase is Lead2 passed through OrgF45 and rounded to a
                                    // whole number, e.g. 3 for the window point+1..point+3. A
                                    // Phase of zero or less gives an empty loop.
                                    if (Allocation > 0m && Owner.Options.DoFlatBackWard && FlatCurve.TM[point] > TargetRate)
                                    {
                                        Phase = Owner.Calendar.ConvI(Math.Round(Owner.Calendar.OrgF45(ItemSpec.Lead2, 0, 1), 0));
                                        for (int next = point + 1; next <= point + Phase; next++)
                                        {
                                            Cursor = 0;
                                            if (Evaluator(seik, next, 1, point))
                                                break;
                                        }
                                    }
                                }
                            }
                            // The moved quantity times STime is taken off the department load in
                            // FukaOrgValList. When all of Available was moved, DTime is removed as
                            // well.
                            Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point] = Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point] - Accumulated * ItemSpec.STime;
                            if (Accumulated == Available)
                                Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point] = Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point] - ItemSpec.DTime;
                            LoadSeries.TM[point] = Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point];
                            // The load is passed through Calendar.Large with zero before the curve
                            // is rebuilt from it.
                            LoadSeries.TM[point] = Owner.Calendar.Large(LoadSeries.TM[point], 0m);
                            // Curve equals load over rate, as a percentage: load 300 with rate 500
                            // gives 60.
                            FlatCurve.TM[point] = Owner.Calendar.Waru0(LoadSeries.TM[point], RateSeries.TM[point]) * 100m;
                            // rest is what stays at the point. LotMatome regroups it only when
                            // ttDoSaiLotMatome is set, LotH is 2 and LotS is nonzero. The boolean
                            // tells it whether the point lies before the FixedMaterialCost point.
                            decimal rest = Available - Accumulated;
                            if (ttDoSaiLotMatome && ItemSpec.LotH == 2 && ItemSpec.LotS != 0m)
                                rest = Owner.database.LotMatome(rest, 2, ItemSpec.LotS, ItemSpec.LotS2, point < seik.SelectKaku(ItemSpec.FixedMaterialCost), true);
                            Owner.PutSeikNew(seik.Code, seik.Bumo, seik.NextBumo, 0, point, rest);
                            // Unless Flagged, the remaining quantity in load units, plus DTime
                            // when everything was moved, is added to AllocatedSeries. Later points
                            // then see this point as allocated.
                            if (!Flagged)
                            {
                                AllocatedSeries.TM[point] = AllocatedSeries.TM[point] + (Available - Accumulated) * ItemSpec.STime;
                                if (Accumulated == Available)
                                    AllocatedSeries.TM[point] = AllocatedSeries.TM[point] + ItemSpec.DTime;
                            }
                            // Pending sums the moved quantity over every point worked in this
                            // call.
                            Pending += Accumulated;
                        }
                        // With ttDoDivideIntoLotSize, the scan stops at the first worked point
                        // after any quantity has moved, except in the Flagged plus
                        // ttFlatMaedumeAll mode.
                        if (Pending != 0m && ttDoDivideIntoLotSize && (!Flagged || !ttFlatMaedumeAll))
                            break;
                    }
                }
            }

            /// <summary>
            /// For each point from TodayPoint through FlatLastPoint with a nonzero value in seik,
            /// DTime plus value × STime is added to AllocatedSeries, e.g. value 40, STime 2, DTime
            /// 10 adds 90. Such points then take the excess-only formula in AllocateFlat and skip
            /// its DTime recomputation.
            /// </summary>
            internal void AccumulatePV(AlneNix.TSeikRc seik)
            {
                for (int point = TodayPoint; point <= FlatLastPoint; point++)
                {
                    if (seik.PV[point] != 0m)
                        AllocatedSeries.TM[point] = AllocatedSeries.TM[point] + ItemSpec.DTime + seik.PV[point] * ItemSpec.STime;
                }
            }
        }

        /// <summary>
        /// Derives requirement records (SKubu 6) for the children of Source from its parts list. It
        /// holds the parent, the stored copy, the child being built and its existing counterpart as
        /// fields, which KuriageMatcher also reads and overwrites.
        /// </summary>
        private sealed class HikiPlanner
        {
            public AlneNix.TSeikRc Source;
            public MrpPlanner Owner;
            public AlneNix.TItemMemoryRc ParentItem;
            public AlneNix.TSeikRc CurrentSeik;
            public AlneNix.TItemMemoryRc KoItem;
            public AlneNix.TSeikRc KoSeik;
            public AlneNix.TPrtsMemoryRc PrtsRecord;
            /// <summary>
            /// When set, only the part whose KCode equals it is processed.
            /// </summary>
            public string CodeFilter;
            /// <summary>
            /// Returning true for a child's DoSeiban skips that child.
            /// </summary>
            public Func<int, bool> ItemCheck;
            public AlneNix.TItemMemoryRc HikiItem;
            /// <summary>
            /// Set to 1, together with HikiItem and Owner.GyakutenRc, when a child's level is not
            /// below its parent's.
            /// </summary>
            public int HikiState;
            public AlneNix.TSeikRc HikiSeik;
            public AlneNix.TSeikRc MotoSeik;
            public AlneNix.TSeikRc HokanSeik;

            /// <summary>
            /// Returns false when the parent item is missing or a level inversion stops the walk.
            /// It returns true when there are no parts, when the walk ends, or when
            /// WriteHikiDataMemory returns nonzero, which also ends the walk early.
            /// </summary>
            internal bool ProcessPrts(int mode)
            {
                if (ttDispCode)
                    AlneNix.AppStartup.Counter.CMsg1(Source.Code, true);
                if (!Owner.database.GetItemRc(Source.Code, Source.Bumo, ref ParentItem, "", true))
                {
                    Owner.WriteJrnl(true, 74, AlneNix.MessageTranslator.TransMsg(29965), new string[] { AlneNix.MessageTranslator.TransMsg(1612), Source.Code, "Bumo=", Source.Bumo }, 1);
                    return false;
                }
                // CurrentSeik is reloaded for modes in BunkSeikSet, or when it holds a different
                // code, bumo or next bumo than Source. Otherwise the loaded copy is reused.
                if (AlneNix.TextExtensions.In(mode, AlneNix.AppGlobals.BunkSeikSet) || CurrentSeik.Code != Source.Code || CurrentSeik.Bumo != Source.Bumo || CurrentSeik.NextBumo != Source.NextBumo)
                {
                    CurrentSeik.Clear(0);
                    Owner.BufferFive.GetDataMemory(Source.Code, Source.Bumo, Source.NextBumo, 1, out CurrentSeik);
                }
                string prtsText;
                decimal prtsVol, prtsRate;
                // The matcher runs before the parts walk and may change Source values and stored
                // child records, so the child records built below start from those values.
                KuriageMatcher matcher = new KuriageMatcher();
                matcher.Planner = this;
                if (Owner.IsBusy)
                    matcher.MatchKuriage();
                if (!Owner.Sequencer.SearchPrtsLK(0, ParentItem.Code, Source.Bumo, "", out PrtsRecord, out prtsVol, out prtsRate, out prtsText, 0, 1, true))
                    return true;
                // Because this is a do-while, each continue jumps to NextPrtsLK, which moves to
                // the next part rather than restarting.
                do
                {
                    if (!AlneNix.TextExtensions.isNotNull(CodeFilter) || PrtsRecord.KCode == CodeFilter)
                    {
                        AlneNix.AppStartup.Counter.CMsg2(PrtsRecord.KCode, false);
                        if (!Owner.database.GetItemRc(PrtsRecord.KCode, "", ref KoItem, "", true))
                        {
                            Owner.WriteJrnl(true, 73, AlneNix.MessageTranslator.TransMsg(29966), new string[] { AlneNix.MessageTranslator.TransMsg(1612), PrtsRecord.KCode }, 1);
                            continue;
                        }
                        if (ItemCheck(KoItem.DoSeiban))
                            continue;
                        // A child must have a larger ParentFlag than its parent. Example: parent 3
                        // and child 3 stop the whole walk with false after recording both codes
                        // and levels.
                        if (KoItem.ParentFlag <= ParentItem.ParentFlag)
                        {
                            Owner.WriteJrnl(true, 72, AlneNix.MessageTranslator.TransMsg(2581), new string[] { AlneNix.MessageTranslator.TransMsg(10832), ParentItem.Code, AlneNix.MessageTranslator.TransMsg(20160), ParentItem.ParentFlag.ToString(), AlneNix.MessageTranslator.TransMsg(1357), KoItem.Code, AlneNix.MessageTranslator.TransMsg(20161), KoItem.ParentFlag.ToString() }, 1);
                            HikiItem.Code = KoItem.Code;
                            HikiItem.ParentFlag = KoItem.ParentFlag;
                            HikiState = 1;
                            Owner.GyakutenRc.OyaCode = ParentItem.Code;
                            Owner.GyakutenRc.OyaOyak = ParentItem.ParentFlag;
                            Owner.GyakutenRc.KoCode = KoItem.Code;
                            Owner.GyakutenRc.KoOyak = KoItem.ParentFlag;
                            return false;
                        }
                        // HikiSeik is cleared for each child so no values from the previous child
                        // carry over.
                        HikiSeik.Clear(0);
                        // For next-bumo children the record is keyed by the child code, a bumo and
                        // hokan from GetHikiBumoHokan, and the parent's bumo as next bumo.
                        if (AlneNix.TextExtensions.In(KoItem.DoMultiple, AlneNix.AppGlobals.NextBumoSet))
                        {
                            HikiSeik.Code = PrtsRecord.KCode;
                            HikiSeik.SKubu = 6;
                            Owner.database.GetHikiBumoHokan(PrtsRecord.KCode, KoItem.DoMultiple, Source.Bumo, out HikiSeik.Bumo, out HikiSeik.Hokan);
                            Owner.database.GetItemRc(PrtsRecord.KCode, HikiSeik.Bumo, ref HikiItem, AlneNix.MessageTranslator.TransMsg(756), true);
                            HikiSeik.NextBumo = Source.Bumo;
                            // Children with NoKanri 9 get no record in this branch.
                            if (HikiItem.NoKanri != 9)
                            {
                                // An existing stored record seeds HikiSeik, so
                                // OiageJibunKouki_MakeHiki works on top of its values.
                                if (Owner.BufferTwo.GetDataMemoryInLoop0(PrtsRecord.KCode, HikiSeik.Bumo, Source.Bumo, 6, out MotoSeik))
                                    MotoSeik.CopySeikTo(ref HikiSeik);
                                else
                                    MotoSeik.Clear(0);
                                if (!Owner.BufferFour.GetDataMemoryInLoop0(Source.Code, MotoSeik.Bumo, Source.NextBumo, 2, out HokanSeik))
                                    HokanSeik.Clear(0);
                                Owner.OiageJibunKouki_MakeHiki(ParentItem, PrtsRecord, Source, ref HikiSeik, HokanSeik, CurrentSeik, prtsVol, prtsRate, HikiItem.DoMultiple, HikiItem.HikiLotS);
                                // With HcTenKanri 1 the record is still written, but with every
                                // value from 0 through Maxb zeroed.
                                if (HikiItem.HcTenKanri == 1)
                                {
                                    for (int i = 0; i <= AlneNix.AppGlobals.Maxb; i++)
                                        HikiSeik.PV[i] = 0m;
                                }
                                if (Owner.WriteHikiDataMemory(HikiSeik, PrtsRecord.KCode, HikiSeik.Bumo, Source.Bumo, HikiItem.FixLevel) != 0)
                                    return true;
                            }
                        }
                        else
                        {
                            // Other children use their MainBumo and NotNextBumo as next bumo. Here
                            // HcTenKanri 1 skips the child entirely.
                            HikiSeik.Code = PrtsRecord.KCode;
                            HikiSeik.SKubu = 6;
                            HikiSeik.Bumo = KoItem.MainBumo;
                            Owner.database.GetItemRc(PrtsRecord.KCode, HikiSeik.Bumo, ref HikiItem, AlneNix.MessageTranslator.TransMsg(756), true);
                            if (HikiItem.HcTenKanri != 1)
                            {
                                // Hokan is filled only for DoMultiple values in MultiHikiSet, and
                                // only while it is still a null bumo after the clear above.
                                if (AlneNix.TextExtensions.In(KoItem.DoMultiple, AlneNix.AppGlobals.MultiHikiSet) && AlneNix.TextExtensions.isNullBumo(HikiSeik.Hokan))
                                    HikiSeik.Hokan = Owner.database.GetHikiHokan(HikiSeik.Code, HikiSeik.Bumo, HikiItem.Hokan, Source.Code, Source.Bumo, KoItem.DoMultiple, 0, "", -9);
                                // If no record exists, MotoSeik gets a copy of the new record with
                                // an empty Code instead of being cleared.
                                if (Owner.BufferTwo.GetDataMemoryInLoop0(PrtsRecord.KCode, HikiSeik.Bumo, AlneNix.AppGlobals.NotNextBumo, 6, out MotoSeik))
                                {
                                    MotoSeik.CopySeikTo(ref HikiSeik);
                                }
                                else
                                {
                                    HikiSeik.CopySeikTo(ref MotoSeik);
                                    MotoSeik.Code = "";
                                }
                                if (!Owner.BufferFour.GetDataMemoryInLoop0(Source.Code, Source.Bumo, Source.NextBumo, 2, out HokanSeik))
                                    HokanSeik.Clear(0);
                                Owner.OiageJibunKouki_MakeHiki(ParentItem, PrtsRecord, Source, ref HikiSeik, HokanSeik, CurrentSeik, prtsVol, prtsRate, HikiItem.DoMultiple, HikiItem.HikiLotS);
                                // A record whose bumo is still a null bumo is journaled but
                                // written anyway.
                                if (AlneNix.TextExtensions.isNullBumo(HikiSeik.Bumo))
                                    Owner.WriteJrnl(true, 71, AlneNix.MessageTranslator.TransMsg(44021), new string[] { AlneNix.MessageTranslator.TransMsg(1612), HikiSeik.Code }, 1);
                                if (Owner.WriteHikiDataMemory(HikiSeik, PrtsRecord.KCode, HikiSeik.Bumo, AlneNix.AppGlobals.NotNextBumo, HikiItem.FixLevel) != 0)
                                    return true;
                            }
                        }
                    }
                } while (Owner.Sequencer.NextPrtsLK(0, out PrtsRecord, out prtsVol, out prtsRate, out prtsText, 0, 1));
                return true;
            }
        }

        /// <summary>
        /// Compares Source against the stored CurrentSeik point by point and follows the
        /// differences into open slips and their linked child lines. It writes through Planner's
        /// KoItem and KoSeik fields.
        /// </summary>
        private sealed class KuriageMatcher
        {
            public bool FoundFlag;
            public HikiPlanner Planner;

            /// <summary>
            /// Points run from Source.SKaku down to TodayPoint. kuriList is local, so only child
            /// lines found at later points in this same call can be handed back at an earlier
            /// point.
            /// </summary>
            internal void MatchKuriage()
            {
                MrpPlanner owner = Planner.Owner;
                decimal diff;
                List<TKuriRc> kuriList = new List<TKuriRc>();
                for (int point = Planner.Source.SKaku; point >= TodayPoint; point--)
                {
                    if (Planner.Source.PV[point] == Planner.CurrentSeik.PV[point])
                        continue;
                    // diff = Source − stored. A negative diff means the parent quantity at this
                    // point went down.
                    diff = Planner.Source.PV[point] - Planner.CurrentSeik.PV[point];
                    if (diff < 0m)
                    {
                        AlneNix.SlipTable slip = new AlneNix.SlipTable();
                        // Slips are ordered by abs(KVOL + diff), so the slip whose KVOL is nearest
                        // −diff comes first. Example: diff −30 with KVOL 25, 40 and 30 gives 30,
                        // 25, 40.
                        string slipSql = string.Concat(new string[] { "select s.PORDER,s.PEDA,s.KVOL,s.TJITU from ", AlneNix.AppStartup.SlipTbl, " s where s.CODE=", owner.database.MojiIns(Planner.Source.Code), " and s.NDATE=", owner.database.MojiIns(owner.Calendar.GetDate(point)), " and s.BUMO=", owner.database.MojiIns(Planner.Source.Bumo), " and s.NEXTBUMO=", owner.database.MojiIns(Planner.Source.NextBumo), " and s.HAND=0 and s.KBAN=0 and s.LINKSLIP=0 and s.KVOL>s.TJITU  order by abs(s.KVOL+", diff.ToString(), ")" });
                        if (slip.GetSQL(slipSql, false, null))
                        {
                            do
                            {
                                // When a slip's open amount (KeyVolume − ActualQuantity) is less
                                // than the drop, the reduction is limited to it. Example: Source
                                // 70, stored 100, diff −30, open 20 sets Source to 70 + 30 − 20 =
                                // 80. AddCalcStock then gets +10, and diff becomes −20.
                                if (slip.KeyVolume - slip.ActualQuantity < -diff)
                                {
                                    owner.WriteJrnl(true, 40, AlneNix.MessageTranslator.TransMsg(41343), new string[] { AlneNix.MessageTranslator.TransMsg(1612), Planner.Source.Code, AlneNix.MessageTranslator.TransMsg(20141), Planner.ParentItem.Name, AlneNix.MessageTranslator.TransMsg(5433), Planner.Source.Bumo, AlneNix.MessageTranslator.TransMsg(24347), owner.HenkouBi(point), AlneNix.MessageTranslator.TransMsg(41341), owner.Calendar.FloatToStrP(Planner.Source.PV[point], Planner.ParentItem.PDigits), AlneNix.MessageTranslator.TransMsg(41342), owner.Calendar.FloatToStrP(slip.ActualQuantity, Planner.ParentItem.PDigits) }, 1);
                                    Planner.Source.PV[point] = Planner.Source.PV[point] - diff - (slip.KeyVolume - slip.ActualQuantity);
                                    owner.memoryStore.SeikMemory.PutSeikMemory(Planner.Source);
                                    owner.AddCalcStock(Planner.Source.Code, Planner.Source.Bumo, Planner.Source.NextBumo, point, -diff - (slip.KeyVolume - slip.ActualQuantity));
                                    diff = -(slip.KeyVolume - slip.ActualQuantity);
                                }
                                AlneNix.HikiTable hiki = new AlneNix.HikiTable();
                                // Child lines are linked to the slip by PORDER and PEDA.
                                string hikiSql = string.Concat(new string[] { "select h.KVOL,h.TJITU,h.CODE,h.BUMO,h.NEXTBUMO,h.NDATE from ", AlneNix.AppStartup.HikiTbl, " h where h.PORDER=", owner.database.MojiIns(slip.POrder), " and h.PEDA=", slip.ProcessBranch.ToString() });
                                if (hiki.GetSQL(hikiSql, false, null))
                                {
                                    do
                                    {
                                        owner.database.GetItemRc(hiki.Code, "", ref Planner.KoItem, "", true);
                                        TKuriRc kuri = new TKuriRc();
                                        kuri.OyaVol = slip.KeyVolume;
                                        kuri.OyaCode = Planner.Source.Code;
                                        kuri.Code = hiki.Code;
                                        kuri.Bumo = hiki.Bumo;
                                        kuri.NextBumo = hiki.NextBumo;
                                        // Siyou is the child line's open amount. Lead counts days
                                        // from this point's date to the child's date on the child
                                        // bumo's calendar, for use when the quantity is handed
                                        // back.
                                        kuri.Siyou = hiki.KeyVolume - hiki.ActualQuantity;
                                        kuri.Lead = owner.Calendar.IdouNissuu(owner.Calendar.GetDate(point), hiki.NDate, owner.database.GetCaleNo(hiki.Bumo));
                                        kuriList.Add(kuri);
                                        string nextBumo;
                                        if (AlneNix.TextExtensions.In(Planner.KoItem.DoMultiple, AlneNix.AppGlobals.NextBumoSet))
                                        {
                                            string hokan;
                                            owner.database.GetHikiBumoHokan(kuri.Code, Planner.KoItem.DoMultiple, Planner.Source.Bumo, out nextBumo, out hokan);
                                        }
                                        else
                                        {
                                            nextBumo = AlneNix.AppGlobals.NotNextBumo;
                                        }
                                        // The child's stored SKubu 6 record at the child line's
                                        // date is reduced by Siyou, but only when that date is
                                        // found on the calendar.
                                        if (owner.BufferTwo.GetDataMemoryInLoop0(kuri.Code, kuri.Bumo, nextBumo, 6, out Planner.KoSeik))
                                        {
                                            int found = owner.Calendar.CaleFindNr(hiki.NDate, 0, out FoundFlag);
                                            if (FoundFlag)
                                            {
                                                Planner.KoSeik.PV[found] = owner.Calendar.RoundVolume(Planner.KoSeik.PV[found] - kuri.Siyou);
                                                owner.memoryStore.SeikMemory.PutSeikMemory(Planner.KoSeik);
                                            }
                                        }
                                    } while (hiki.Next());
                                }
                                // Slips are consumed in the query order until none are left or
                                // diff is no longer negative.
                                if (!slip.Next())
                                    break;
                            } while (diff < 0m);
                        }
                    }
                    else if (diff > 0m && kuriList.Count > 0)
                    {
                        // A rise in the parent quantity is handed back to collected child lines,
                        // in order, at the point Lead days away via CaleOiageNr. Example: diff 50
                        // with Siyou 20 and 15 adds 20, then 15 plus the remaining 15 to the last
                        // entry.
                        decimal rest = diff;
                        for (int idx = 0; idx < kuriList.Count; idx++)
                        {
                            // Entries with OyaVol zero are skipped and do not reduce rest.
                            if (kuriList[idx].OyaVol == 0m)
                                continue;
                            owner.database.GetItemRc(kuriList[idx].Code, "", ref Planner.KoItem, "", true);
                            string nextBumo, hokan;
                            if (AlneNix.TextExtensions.In(Planner.KoItem.DoMultiple, AlneNix.AppGlobals.NextBumoSet))
                                owner.database.GetHikiBumoHokan(kuriList[idx].Code, Planner.KoItem.DoMultiple, Planner.Source.Bumo, out nextBumo, out hokan);
                            else
                                nextBumo = AlneNix.AppGlobals.NotNextBumo;
                            int target = owner.Calendar.CaleOiageNr(point, kuriList[idx].Lead, owner.database.GetCaleNo(kuriList[idx].Bumo), true);
                            rest -= kuriList[idx].Siyou;
                            if (owner.BufferTwo.GetDataMemoryInLoop0(kuriList[idx].Code, kuriList[idx].Bumo, nextBumo, 6, out Planner.KoSeik))
                            {
                                Planner.KoSeik.PV[target] = owner.Calendar.RoundVolume(Planner.KoSeik.PV[target] + kuriList[idx].Siyou);
                                if (kuriList.Count - 1 == idx && rest > 0m)
                                {
                                    Planner.KoSeik.PV[target] += rest;
                                    rest = 0m;
                                    owner.memoryStore.SeikMemory.PutSeikMemory(Planner.KoSeik);
                                }
                                owner.memoryStore.SeikMemory.PutSeikMemory(Planner.KoSeik);
                            }
                            // Siyou is zeroed through a copy because TKuriRc is a struct, so an
                            // entry adds nothing if it is reached again at a later point.
                            TKuriRc used = kuriList[idx];
                            used.Siyou = 0m;
                            kuriList[idx] = used;
                            if (rest <= 0m)
                                break;
                        }
                    }
                }
            }
        }

        [Serializable]
        private sealed class ItemFilters
        {
            public static Func<AlneNix.TItemMemoryRc, bool> ItemFilter;
            public static Func<int, bool> CountFilter;
            public static readonly ItemFilters Instance = new ItemFilters();

            /// <summary>
            /// True only for DoSeiban 0 or 1.
            /// </summary>
            internal bool MatchesSeiban(AlneNix.TItemMemoryRc item)
            {
                return AlneNix.TextExtensions.In(item.DoSeiban, new int[] { 0, 1 });
            }

            internal bool IsKubuTwo(int kubu)
            {
                return kubu == 2;
            }
        }

        /// <summary>
        /// Adds a record's values onto the first stored row matching its key and SKubu, or inserts
        /// the record with that SKubu when none matches. JoinClause follows the s alias and
        /// SuffixClause ends the where clause. Unlike SeikUpsert, the HOKAN filter here is
        /// qualified with s.
        /// </summary>
        private sealed class RecoveryContext
        {
            public MrpPlanner Owner;
            public string JoinClause;
            public string SuffixClause;

            internal void UpsertWithHokan(AlneNix.TSeikRc seik, int sKubu)
            {
                string nextBumoClause, hokanClause;
                AlneNix.TSeikRc before = new AlneNix.TSeikRc(0);
                // A record without a code is ignored.
                if (!AlneNix.TextExtensions.isNotNull(seik.Code))
                    return;
                // With a null next bumo or hokan, that column is left out of the filter, so rows
                // with any value match.
                if (AlneNix.TextExtensions.isNotNullBumo(seik.NextBumo))
                    nextBumoClause = string.Concat(" and NEXTBUMO=", Owner.database.MojiIns(seik.NextBumo));
                else
                    nextBumoClause = "";
                if (AlneNix.TextExtensions.isNotNullBumo(seik.Hokan))
                    hokanClause = string.Concat(" and s.HOKAN=", Owner.database.MojiIns(seik.Hokan));
                else
                    hokanClause = "";
                // A missing bumo is replaced by the item's main bumo before the query, and the
                // insert uses it too.
                if (AlneNix.TextExtensions.isNullBumo(seik.Bumo))
                    seik.Bumo = Owner.database.GetMainBumo(seik.Code);
                AlneNix.AppStartup.Counter.CMsg2(seik.Code, false);
                AlneNix.SeikTable table = new AlneNix.SeikTable();
                if (table.GetSQL(string.Concat(new string[] { "select * from ", AlneNix.AppStartup.SeikTbl, " s ", JoinClause, " where s.CODE=", Owner.database.MojiIns(seik.Code), " and s.BUMO=", Owner.database.MojiIns(seik.Bumo), nextBumoClause, hokanClause, " and s.SKUBU=", sKubu.ToString(), SuffixClause }), false, null))
                {
                    // The pre-change copy and the summed row both go to SeikPutInputDate. Values
                    // from 0 through Maxb are added element by element, not replaced.
                    AlneNix.TSeikRc current = table.All;
                    current.CopySeikTo(ref before);
                    for (int i = 0; i <= AlneNix.AppGlobals.Maxb; i++)
                        current.PV[i] = current.PV[i] + seik.PV[i];
                    Owner.SeikPutInputDate(before, current);
                    return;
                }
                seik.SKubu = sKubu;
                table.Insert(seik);
            }
        }

        /// <summary>
        /// Same add-or-insert as RecoveryContext, with an unqualified HOKAN filter.
        /// </summary>
        private sealed class SeikUpsert
        {
            public MrpPlanner Owner;
            public string JoinClause;
            public string SuffixClause;

            internal void Upsert(AlneNix.TSeikRc seik, int sKubu)
            {
                string nextBumoClause, hokanClause;
                AlneNix.TSeikRc before = new AlneNix.TSeikRc(0);
                if (!AlneNix.TextExtensions.isNotNull(seik.Code))
                    return;
                if (AlneNix.TextExtensions.isNotNullBumo(seik.NextBumo))
                    nextBumoClause = string.Concat(" and NEXTBUMO=", Owner.database.MojiIns(seik.NextBumo));
                else
                    nextBumoClause = "";
                if (AlneNix.TextExtensions.isNotNullBumo(seik.Hokan))
                    hokanClause = string.Concat(" and HOKAN=", Owner.database.MojiIns(seik.Hokan));
                else
                    hokanClause = "";
                if (AlneNix.TextExtensions.isNullBumo(seik.Bumo))
                    seik.Bumo = Owner.database.GetMainBumo(seik.Code);
                AlneNix.AppStartup.Counter.CMsg2(seik.Code, false);
                AlneNix.SeikTable table = new AlneNix.SeikTable();
                if (table.GetSQL(string.Concat(new string[] { "select * from ", AlneNix.AppStartup.SeikTbl, " s ", JoinClause, " where s.CODE=", Owner.database.MojiIns(seik.Code), " and s.BUMO=", Owner.database.MojiIns(seik.Bumo), nextBumoClause, hokanClause, " and s.SKUBU=", sKubu.ToString(), SuffixClause }), false, null))
                {
                    AlneNix.TSeikRc current = table.All;
                    current.CopySeikTo(ref before);
                    for (int i = 0; i <= AlneNix.AppGlobals.Maxb; i++)
                        current.PV[i] = current.PV[i] + seik.PV[i];
                    Owner.SeikPutInputDate(before, current);
                    return;
                }
                seik.SKubu = sKubu;
                table.Insert(seik);
            }
        }

        private sealed class ZaikEnsurer
        {
            public AlneNix.StockEntity ZaikReader;
            public MrpPlanner Owner;
            public AlneNix.TItemMemoryRc ItemRec;
            public string GenkaKey;
            public AlneNix.StockEntity ZaikWriter;

            /// <summary>
            /// Returns the rounded StockQuantity2 for code and hokan. For MinasiKubu 3 through 6
            /// the rounded MinasiZaik is added. In every path where no row is found, the result is
            /// 0.
            /// </summary>
            internal decimal EnsureZaik(string code, string hokan, int mode)
            {
                decimal stock = 0m;
                if (ZaikReader.LFindZaik(code, hokan))
                {
                    stock = Owner.Calendar.RoundVolume(ZaikReader.StockQuantity2);
                    if (3 <= ItemRec.MinasiKubu && ItemRec.MinasiKubu <= 6)
                        stock += Owner.Calendar.RoundVolume(ZaikReader.MinasiZaik);
                    // A nonzero ExclusionFlag only adds a journal entry; the stock is still
                    // returned.
                    if (ZaikReader.ExclusionFlag != 0)
                        Owner.WriteJrnl(true, 69, AlneNix.MessageTranslator.TransMsg(5446), new string[] { AlneNix.MessageTranslator.TransMsg(1612), code, AlneNix.MessageTranslator.TransMsg(396), hokan }, 1);
                }
                else if (mode == 1)
                {
                    // With mode 1 a missing row is inserted, unless hokan is empty or equals
                    // NotNextBumo. GENKA is looked up with GenkaKey, and date/user columns come
                    // from DateUserStr and DateUserVal.
                    if (AlneNix.TextExtensions.isNotNull(hokan) && hokan != AlneNix.AppGlobals.NotNextBumo)
                    {
                        string sql = string.Concat(new string[] { "Insert into ", AlneNix.AppStartup.ZaikTbl, "(CODE,HOKAN,GENKA", Owner.database.DateUserStr(false), ") Values(", Owner.database.MojiIns(code), ",", Owner.database.MojiIns(hokan), ",", Owner.database.MojiIns(Owner.database.GetGenkaFromCodeHokan(code, GenkaKey)), Owner.database.DateUserVal(false), ")" });
                        if (Owner.database.ExeSQL_for_InsertWithUserSql(sql, true) != 0)
                        {
                            // The writer's schema is loaded once, when its table has no columns
                            // yet. After a nonzero insert result, the new code and hokan row is
                            // merged into the reader's table.
                            if (ZaikWriter.Table.Columns.Count == 0)
                                ZaikWriter.GetNoData();
                            ZaikWriter.AddRow(true);
                            ZaikWriter.Code = code;
                            ZaikWriter.Hokan = hokan;
                            ZaikReader.Table.Merge(ZaikWriter.Table);
                            Owner.WriteJrnl(true, 68, string.Concat(AlneNix.MessageTranslator.TransMsg(13345), AlneNix.AppGlobals.MultiHikiMsg, AlneNix.MessageTranslator.TransMsg(13688)), new string[] { AlneNix.MessageTranslator.TransMsg(1612), code, AlneNix.MessageTranslator.TransMsg(396), hokan }, 1);
                        }
                        else
                        {
                            Owner.WriteJrnl(true, 67, string.Concat(AlneNix.MessageTranslator.TransMsg(13345), AlneNix.AppGlobals.MultiHikiMsg, AlneNix.MessageTranslator.TransMsg(13689)), new string[] { AlneNix.MessageTranslator.TransMsg(1612), code, AlneNix.MessageTranslator.TransMsg(396), hokan }, 1);
                        }
                    }
                    else
                    {
                        Owner.WriteJrnl(true, 66, string.Concat(new string[] { AlneNix.MessageTranslator.TransMsg(13690), AlneNix.AppGlobals.MultiHikiMsg, AlneNix.MessageTranslator.TransMsg(14613), AlneNix.AppGlobals.NotNextBumo, AlneNix.MessageTranslator.TransMsg(14614), AlneNix.MessageTranslator.TransMsg(12016) }), new string[] { AlneNix.MessageTranslator.TransMsg(1612), code }, 1);
                    }
                }
                else
                {
                    // Modes other than 1 only journal the missing row.
                    Owner.WriteJrnl(true, 65, AlneNix.MessageTranslator.TransMsg(29971), new string[] { AlneNix.MessageTranslator.TransMsg(1612), code, AlneNix.MessageTranslator.TransMsg(396), hokan }, 1);
                }
                return stock;
            }
        }

        public struct TBumoCnRc
        {
            public string Bumo;
            public int CaleN;
            public int DoFlat;
        }

        /// <summary>
        /// Parent and child codes and levels of the last level inversion, filled by ProcessPrts.
        /// </summary>
        public struct TGyakutenRc
        {
            public string OyaCode;
            public int OyaOyak;
            public string KoCode;
            public int KoOyak;
        }

        public struct TListsRc
        {
            public decimal Kuriage;
            public List<TKuriRc> ListK;
        }

        /// <summary>
        /// One slip-linked child line collected by KuriageMatcher.
        /// </summary>
        public struct TKuriRc
        {
            /// <summary>
            /// The parent slip's KeyVolume. Zero makes the hand-back loop skip the entry.
            /// </summary>
            public decimal OyaVol;
            public string OyaCode;
            public string Code;  // 下位品目
            public string Bumo;
            public string NextBumo;
            /// <summary>
            /// Open child amount, zeroed once handed back.
            /// </summary>
            public decimal Siyou;
            /// <summary>
            /// Day count from the parent point's date to the child date, from IdouNissuu.
            /// </summary>
            public decimal Lead;
        }

        private struct ChangeGroup
        {
            public int Seq;
            public int Kubu;
            public string Code2;
            public string Bumo2;
            public string NextBumo2;
            public string Hokan;
        }

        private struct KeyCount
        {
            public string Name;
            public int Level;
        }

        private struct CodePair
        {
            public string Key;
            public string Value;
        }
    }
}

namespace OrderEntry
{
    /// <summary>
    /// A tool strip text box that keeps its assigned size and turns Enter into a macro write.
    /// </summary>
    public class TToolStripTextBox : ToolStripTextBox
    {
        public DataHouseControl Host;
        // The size the code gives the box. Mono's ToolStripTextBox asks its text box for a preferred
        // width of 0, so a shown box would get no room; it keeps the given size, as on .NET.
        private System.Drawing.Size givenSize;
        public override System.Drawing.Size Size { get { return base.Size; } set { givenSize = value; base.Size = value; } }
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
        {
            // A zero width, which includes the default before any Size is set, falls back to the
            // base preferred size.
            return givenSize.Width > 0 ? givenSize : base.GetPreferredSize(constrainingSize);
        }
        // Mono's ToolStripControlHost disposes its text box from the finalizer too, whose layout then
        // reaches a window system that is gone; as on .NET, only Dispose does that.
        protected override void Dispose(bool disposing)
        {
            if (disposing) base.Dispose(disposing);
        }
        public TToolStripTextBox()
        {
            InitializeEvents();
        }
        private void InitializeEvents()
        {
            KeyPress += new KeyPressEventHandler(OnKeyPressed);
        }
        void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            // Carriage return (Enter) writes a macro entry for this item. Escape writes nothing.
            // Both are marked handled so the box does not process them further.
            if (e.KeyChar == '\x000D' || e.KeyChar == '\x001B')
            {
                if (e.KeyChar == '\x000D') SharedState.Vocabulary.WriteMacro((ToolStripItem)this, true);
                e.Handled = true;
            }
        }
    }
    /// <summary>
    /// Combo box counterpart of TToolStripTextBox with the same Enter and Escape handling, but
    /// without the size and dispose overrides.
    /// </summary>
    public class TToolStripComboBox : ToolStripComboBox
    {
        public TToolStripComboBox()
        {
            InitializeEvents();
        }
        private void InitializeEvents()
        {
            KeyPress += new KeyPressEventHandler(OnKeyPressed);
        }
        void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\x000D' || e.KeyChar == '\x001B')
            {
                if (e.KeyChar == '\x000D') SharedState.Vocabulary.WriteMacro((ToolStripItem)this, true);
                e.Handled = true;
            }
        }
    }
}
