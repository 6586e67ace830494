/*
 * Splits one record's planned quantities across divisions and spreads item counts over calendar
 * days. BunkPlanState.Execute and BunkHikiState.ApplyRows both fill the shared Owner.DiviPV grid
 * (point × division) from the source's PV values and division shares. Each then writes one record
 * per division to the memory store and subtracts that division's share from the source. The source
 * is written back with its remainder only when no division is the source's own division; Execute
 * also needs a nonzero remainder. CalendarPlanner relies on call order: FindWeekRange sets the
 * range, BuildSchedule sizes the arrays, BuildPatternMatrix fills the spacing patterns, and
 * CheckFlatSums fills Grid using OverflowDistributor and SpreadRemainder.
 * FlatAllocation.ApplyFlatPoint moves quantity into a point whose load percentage is below a
 * target.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class MrpPlanner
    {
        private sealed partial class BunkPlanState
        {
            /// <summary>
            /// Two passes over points Index..Maxb. The first fills Owner.DiviPV from the DiviArray
            /// shares, rounded by LotMatomeMemory, and pushes anything over a division's Allocation
            /// cap onward. The second writes one Demand record per division and subtracts that
            /// division's share from Source.PV.
            /// </summary>
            internal void Execute()
            {
                // The logger holds this state as Job, so LogChanges can reach Demand, Item, Index
                // and Source2. LogChanges clears Header and Prefix after the first difference it
                // prints.
                var logger = new ChangeLogger();
                logger.Job = this;
                logger.Header = "";
                logger.JournalCode = "";
                logger.Prefix = "";
                bool keepParent;
                bool allZero = true;
                decimal overflow;
                decimal limit;
                var logChanges = new Action<AlneNix.TSeikRc>(logger.LogChanges);
                // Demand is reused for every division. It is cleared and given Source's key fields
                // with SKubu 0; only Bumo and PV change per division below.
                Demand.Clear(0);
                Demand.Code = Source.Code;
                Demand.SKubu = 0;
                Demand.NextBumo = Source.NextBumo;
                Demand.Hokan = Source.Hokan;
                Demand.SKaku = Source.SKaku;
                Demand.SDKaku = Source.SDKaku;
                // Header is set once for the whole run, so the heading appears only before the
                // first logged change of any division.
                logger.Header = AppGlobals.JrnlIndentSpc + MessageTranslator.TransMsg(38153) + "\r\n";
                logger.JournalCode = MessageTranslator.TransMsg(38153);
                // 最終端数処理 端数をまとめて分配
                var loopTo = AppGlobals.Maxb;
                for (int point = Index; point <= loopTo; point++)
                {
                    // A nonzero DiviArray[point, 0] marks a point with a percentage split.
                    // Otherwise the whole quantity goes to division 1, and the other divisions
                    // keep whatever DiviPV already held for this point.
                    if (Owner.DiviArray[point, 0] != 0M)
                    {
                        var loopTo1 = DivisionCount;
                        for (int div = 1; div <= loopTo1; div++)
                            Owner.DiviPV[point, div] = Owner.database.LotMatomeMemory(Owner.DiviArray[point, div] * Source.PV[point], Item, true);
                    }
                    else
                    {
                        Owner.DiviPV[point, 1] = Source.PV[point];
                    }

                    // Both start at 0.1 only as placeholders; overflow is always reassigned before
                    // it is read.
                    overflow = 0.1M;
                    limit = 0.1M;
                    // The loop overwrites limit on each pass, so it ends holding the last
                    // division's cap, Allocation[point, DivisionCount]. A zero there sends the
                    // point to the main-division branch below.
                    var loopTo2 = DivisionCount;
                    for (int div = 1; div <= loopTo2; div++)
                        limit = Allocation[point, div];
                    if (limit != 0)
                    {
                        var loopTo3 = DivisionCount;
                        // Walks every division except the last. The last division only receives
                        // overflow and is never clamped here.
                        for (int div = 1; div < loopTo3; div++)
                        {
                            // ***************
                            // 上限数超えの場合に、上へ続いた部門に割り振り
                            // ***************
                            if (Allocation[point, div] > 0M && Owner.DiviPV[point, div] > Allocation[point, div])
                            {
                                // Example: DiviPV 120 with cap 100 keeps 100 here and passes an
                                // overflow of 20 upward. A cap of 0 means no cap, so such a
                                // division is never clamped.
                                overflow = Owner.DiviPV[point, div] - Allocation[point, div];
                                Owner.DiviPV[point, div] = Allocation[point, div];
                                // If the next division has a cap, it takes the whole excess even
                                // when that pushes it past its own cap. The next pass of this loop
                                // then clamps it and moves the excess further up, unless it is the
                                // last division.
                                if (Allocation[point, div + 1] != 0M)
                                {
                                    Owner.DiviPV[point, div + 1] = Owner.DiviPV[point, div + 1] + overflow;
                                }
                                // ***************
                                // 指定0かつ上限が、上がっている場合に、上が最大の部門から割り当て
                                // 上限決めていない場合は、上の部門に均等に
                                // ***************
                                else
                                {
                                    // The excess goes to the first higher capped division below
                                    // the last. If none exists, reaching DivisionCount - 1 sends
                                    // it to the last division. After the first transfer overflow
                                    // is 0, so later passes add nothing.
                                    var loopTo4 = DivisionCount;
                                    for (int upper = div + 1; upper < loopTo4; upper++)
                                    {
                                        if (Allocation[point, upper] != 0M)
                                        {
                                            Owner.DiviPV[point, upper] = Owner.DiviPV[point, upper] + overflow;
                                            overflow = 0.0M;
                                        }
                                        else if (upper == DivisionCount - 1)
                                        {
                                            Owner.DiviPV[point, DivisionCount] = Owner.DiviPV[point, DivisionCount] + overflow;
                                            overflow = 0.0M;
                                        }
                                    }

                                    // Overflow is still nonzero only when the loop above did not
                                    // run, that is when div is DivisionCount - 1. It then goes to
                                    // the lowest-numbered capped division, which can be div
                                    // itself.
                                    if (overflow != 0M)
                                    {
                                        var loopTo5 = DivisionCount;
                                        for (int other = 1; other < loopTo5; other++)
                                        {
                                            if (Allocation[point, other] != 0M)
                                            {
                                                Owner.DiviPV[point, other] = Owner.DiviPV[point, other] + overflow;
                                                overflow = 0.0M;
                                            }
                                        }

                                        if (overflow != 0M)
                                        {
                                            Owner.DiviPV[point, DivisionCount] = Owner.DiviPV[point, DivisionCount] + overflow;
                                            overflow = 0.0M;
                                        }
                                    }
                                }
                            }

                            // Callback runs once for every capped division below the last, so a
                            // single point can trigger it several times, each after that
                            // division's overflow step.
                            if (Allocation[point, div] != 0M)
                                Callback(point);
                        }
                    }
                    else
                    {
                        // When the last division is uncapped, the row is reset and the full source
                        // quantity goes to the division whose DiviBumo equals GetMainBumo for the
                        // source code.
                        for (int div = 1; div <= DivisionCount; div++)
                            Owner.DiviPV[point, div] = 0M;
                        var loopTo6 = DivisionCount;
                        for (int div = 1; div <= loopTo6; div++)
                        {
                            if (DiviBumo[div] == Owner.database.GetMainBumo(Source.Code))
                            {
                                Owner.DiviPV[point, div] = Source.PV[point];
                            }
                        }
                    }
                }

                // keepParent turns false if any division is Source's own division; in that case
                // the remainder is not stored as a separate record.
                keepParent = true;
                var loopTo7 = DivisionCount;
                for (int div = 1; div <= loopTo7; div++)
                {
                    // ***************
                    // 部門配分
                    // ***************
                    Demand.Bumo = DiviBumo[div];
                    if (Demand.Bumo == Source.Bumo)
                        keepParent = false;
                    // Prefix names the code and division, so LogChanges can print it before this
                    // division's first difference.
                    logger.Prefix = AppGlobals.JrnlIndentSpc + MessageTranslator.TransMsg(395) + Demand.Code + MessageTranslator.TransMsg(14429) + Demand.Bumo + "\r\n";
                    var loopTo8 = AppGlobals.Maxb;
                    for (int point = Index; point <= loopTo8; point++)
                        Demand.PV[point] = Owner.DiviPV[point, div];
                    // The stored record with the same code, division, next division and SKubu
                    // supplies the values before Index. Points this run does not touch are
                    // therefore written back unchanged instead of left at the cleared 0.
                    Owner.memoryStore.SeikMemory.GetSeikMemory0(Demand.Code, Demand.Bumo, Demand.NextBumo, Demand.SKubu, out TSeikRc existing);
                    for (int point = 1, loopTo9 = Index - 1; point <= loopTo9; point++)
                        Demand.PV[point] = existing.PV[point];
                    Owner.memoryStore.SeikMemory.PutSeikMemory(Demand);
                    // Logging runs after the put and compares Demand against rows read through
                    // Source2.
                    if (ttWriteLogByEachBumo)
                        logChanges(Demand);
                    // allZero is reset for each division, so after the loop it reflects what is
                    // left once every division has been subtracted.
                    allZero = true;
                    var loopTo10 = AppGlobals.Maxb;
                    for (int point = Index; point <= loopTo10; point++)
                    {
                        // Example: Source.PV 100 split 60/40 leaves 40 after division 1 and 0
                        // after division 2.
                        Source.PV[point] = Source.PV[point] - Owner.DiviPV[point, div];
                        if (Source.PV[point] != 0M)
                            allZero = false;
                    }
                }

                // The source goes back with its remainder only when something is left and no
                // division shares its Bumo.
                if ((!allZero) & keepParent)
                {
                    Owner.memoryStore.SeikMemory.PutSeikMemory(Source);
                }
            }
        }

        /// <summary>
        /// Carries the journal text pieces for one Execute run. Header and Prefix are emptied after
        /// the first difference, so each prints once.
        /// </summary>
        private sealed class ChangeLogger
        {
            public string Header;
            public string Prefix;
            public string JournalCode;
            public MrpPlanner.BunkPlanState Job;

            /// <summary>
            /// Reads rows through Job.Source2 for Job.Demand's code, division and next division
            /// with SKUBU 1; the passed record supplies only the new values. For each point from
            /// Job.Index to the limit returned by SelectKaku(FixedPeriod), a changed value goes to
            /// the editor as old =&gt; new and to the journal. Nothing is written when the query
            /// returns false.
            /// </summary>
            internal void LogChanges(AlneNix.TSeikRc seik)
            {
                if (Job.Source2.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE=" + Job.Owner.database.MojiIns(Job.Demand.Code) + " and BUMO=" + Job.Owner.database.MojiIns(Job.Demand.Bumo) + " and SKUBU=" + "1" + " and NEXTBUMO=" + Job.Owner.database.MojiIns(Job.Demand.NextBumo)))
                {
                    var loopTo = seik.SelectKaku(Job.Item.FixedPeriod);
                    for (int point = Job.Index; point <= loopTo; point++)
                    {
                        if (Job.Source2.GetPV(point, false) != seik.PV[point])
                        {
                            Job.Owner.WriteToEditor(Header + Prefix + AppGlobals.JrnlIndentSpc + MessageTranslator.TransMsg(15474) + Job.Owner.HenkouBi(point) + AppGlobals.JrnlIndentSpc + Job.Owner.Calendar.FloatToStrP(Job.Source2.GetPV(point, false), Job.Item.PDigits) + " => " + Job.Owner.Calendar.FloatToStrP(seik.PV[point], Job.Item.PDigits));
                            Job.Owner.WriteJrnl(false, 81, JournalCode, new[] { MessageTranslator.TransMsg(1612), Job.Demand.Code, MessageTranslator.TransMsg(5433), Job.Demand.Bumo, MessageTranslator.TransMsg(20154) + Job.Owner.HenkouBi(point), MessageTranslator.TransMsg(20144), Job.Owner.Calendar.FloatToStrP(Job.Source2.GetPV(point, false), Job.Item.PDigits), MessageTranslator.TransMsg(20145), Job.Owner.Calendar.FloatToStrP(seik.PV[point], Job.Item.PDigits) }, 1);
                            Header = "";
                            Prefix = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inputs for splitting Source into SKubu 6 division records. ItemCount2 is the number of
        /// divisions read in DiviPV, DiviBumo and DiviMaxVol. OnAllocated is called after a point's
        /// percentage shares are computed.
        /// </summary>
        private sealed class BunkHikiState
        {
            public int ItemCount2;
            public AlneNix.TSeikRc Source;
            public AlneNix.TSeikRc Target;
            public int StartIndex;
            public Action<int> OnAllocated;
            public MrpPlanner Owner;
            public AlneNix.TItemMemoryRc ItemMemory;

            /// <summary>
            /// Makes the DiviPV row for one point sum to Source.PV[point]. An excess is taken from
            /// the lowest-numbered nonzero divisions first. A shortfall goes to divisions below
            /// their DiviMaxVol cap, where -1 means no cap, and whatever the caps cannot hold goes
            /// to the highest division.
            /// </summary>
            internal void RebalanceRow(int point)
            {
                decimal total;
                total = 0M;
                var loopTo = ItemCount2;
                for (int div = 1; div <= loopTo; div++)
                    total = total + Owner.DiviPV[point, div];
                decimal amount;
                // Example: shares 60 and 50 against a source of 100 give a total of 110. Division
                // 1 loses the smaller of 60 and the excess 10, which leaves 50/50, and the method
                // returns.
                if (total > Source.PV[point])
                {
                    var loopTo1 = ItemCount2;
                    for (int div = 1; div <= loopTo1; div++)
                    {
                        if (Owner.DiviPV[point, div] != 0M)
                        {
                            amount = Owner.Calendar.Small(Owner.DiviPV[point, div], total - Source.PV[point]);
                            total = total - amount;
                            Owner.DiviPV[point, div] = Owner.DiviPV[point, div] - amount;
                            if (total == Source.PV[point])
                            {
                                return;
                            }
                        }
                    }

                    return;
                }

                var loopTo2 = ItemCount2;
                for (int div = 1; div <= loopTo2; div++)
                {
                    // A division is topped up when it is below its cap or uncapped. amount is the
                    // whole shortfall, cut back to the room left under the cap. Example: cap 30,
                    // entry 20 and shortfall 15 give an amount of 10.
                    if (Owner.DiviPV[point, div] < DiviMaxVol[div] || DiviMaxVol[div] == -1)
                    {
                        amount = Source.PV[point] - total;
                        if (DiviMaxVol[div] != -1 && Owner.DiviPV[point, div] + amount > DiviMaxVol[div])
                        {
                            amount = DiviMaxVol[div] - Owner.DiviPV[point, div];
                        }

                        total = total + amount;
                        Owner.DiviPV[point, div] = Owner.DiviPV[point, div] + amount;
                        if (total == Source.PV[point])
                        {
                            break;
                        }
                    }
                }

                // Reached when every capped division is full but the row is still short. The loop
                // starts at the highest division and gives it the whole shortfall, so total then
                // matches and the loop stops on its first pass whenever Gosa is positive. That
                // division can end up above its cap.
                if (total < Source.PV[point])
                {
                    // ***************
                    // 上限の合計が取引予定の部門割り当て数量の合計より少ない場合
                    // 下の部門から順に入れられる量を足していって
                    // 足し切りの部門が出たら抜ける
                    // 足し切りが出ず、部門が下まで見られたら、一番上に残りを合算して抜ける
                    // ***************

                    var loopTo3 = 1;

                    for (int div = ItemCount2; div >= loopTo3; div--)
                    {
                        amount = Source.PV[point] - total;
                        total = total + amount;
                        Owner.DiviPV[point, div] = Owner.DiviPV[point, div] + amount;
                        if (Math.Abs(total - Source.PV[point]) < Owner.Options.Gosa)
                        {
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Builds one SKubu 6 Target record per division from Source's PV, starting at
            /// StartIndex. A point with a share definition and at least DiviArray1[point] gets
            /// rounded percentage shares capped by DiviMaxVol, then OnAllocated is called. Smaller
            /// quantities, and points without a share definition, go wholly to the division
            /// matching Source.Bumo.
            /// </summary>
            internal void ApplyRows()
            {
                // ***************
                // 一旦部門数×ベンダー分のデータを作った上で
                // 固定の指定部門の所だけ抜き出して、パーセントを掛ける。
                // 固定部門の合計を求める
                // 一旦0クリアしておく
                // ***************
                Target.Clear(0);
                Target.Code = Source.Code;
                Target.SKubu = 6;
                Target.NextBumo = Source.NextBumo;
                Target.Hokan = Source.Hokan;
                Target.Recover = Source.Recover;
                bool keepParent;
                var loopTo = AppGlobals.Maxb;
                for (int point = StartIndex; point <= loopTo; point++)
                {
                    // Only points with a split definition and a positive quantity are split here.
                    // Divisions whose share is 0 are not written, so they keep the values DiviPV
                    // already held for that point.
                    if (Owner.DiviArray[point, 0] != 0M && Source.PV[point] > 0M)
                    {
                        // DiviArray1[point] works as a minimum quantity for splitting; below it
                        // the quantity stays undivided.
                        if (Source.PV[point] >= Owner.DiviArray1[point])
                        {
                            var loopTo1 = ItemCount2;
                            for (int div = 1; div <= loopTo1; div++)
                            {
                                if (Owner.DiviArray[point, div] != 0M)
                                {
                                    // RoundVolume rounds the percentage share before the cap is applied.
                                    Owner.DiviPV[point, div] = Owner.Calendar.RoundVolume(Owner.DiviArray[point, div] * Source.PV[point]);
                                    // A cap of 0 or less leaves the rounded share uncapped.
                                    if (DiviMaxVol[div] > 0M)
                                        // ***************
                                        // 上限金額が0より大きい場合は最小の方を採用して上限を超えない
                                        // ***************
                                        Owner.DiviPV[point, div] = Owner.Calendar.Small(Owner.DiviPV[point, div], DiviMaxVol[div]);
                                }
                            }

                            OnAllocated(point);
                        }
                        else
                        {
                            var loopTo2 = ItemCount2;
                            for (int div = 1; div <= loopTo2; div++)
                            {
                                if (DiviBumo[div] == Source.Bumo)
                                {
                                    Owner.DiviPV[point, div] = Source.PV[point];
                                }
                            }
                        }
                    }
                }
                // ***************
                // 指定のない部門の数値を主部門入力数量に
                // ***************
                var loopTo3 = ItemCount2;
                for (int div = 1; div <= loopTo3; div++)
                {
                    var loopTo4 = AppGlobals.Maxb;
                    for (int point = StartIndex; point <= loopTo4; point++)
                    {
                        // Points without a split definition and with any nonzero quantity,
                        // negative ones included, go to the source's own division.
                        if (DiviBumo[div] == Source.Bumo && Owner.DiviArray[point, 0] == 0M && Source.PV[point] != 0M)
                        {
                            Owner.DiviPV[point, div] = Source.PV[point];
                        }
                    }
                }

                keepParent = true;
                var loopTo5 = ItemCount2;
                // ***************
                // 部門配分
                // ***************
                for (int div = 1; div <= loopTo5; div++)
                {
                    Target.Bumo = DiviBumo[div];
                    if (Target.Bumo == Source.Bumo)
                        keepParent = false;
                    // Hokan is looked up per division from the item code and replaces the value
                    // copied from Source.
                    Target.Hokan = Owner.database.GetHokan(ItemMemory.Code, Target.Bumo);
                    // An existing SKubu 6 record, looked up under AppGlobals.NotNextBumo rather
                    // than Target.NextBumo, is copied into Target so its values before StartIndex
                    // survive. Otherwise Recover and PV are zeroed first, so nothing carries over
                    // from the previous division.
                    if (Owner.memoryStore.SeikMemory.GetSeikMemoryInLoop0(
                        Target.Code,
                        Target.Bumo,
                        AppGlobals.NotNextBumo,
                        6,
                        out AlneNix.TSeikRc existing))
                    {
                        existing.CopySeikTo(ref Target);
                    }
                    else
                    {
                        Target.Recover = 0M;
                        for (int point = 0; point < AppGlobals.Maxb; point++)
                            Target.PV[point] = 0M;
                    }

                    var loopTo6 = AppGlobals.Maxb;
                    for (int point = StartIndex; point <= loopTo6; point++)
                        Target.PV[point] = Owner.DiviPV[point, div];
                    Owner.memoryStore.SeikMemory.PutSeikMemory(Target);
                    var loopTo7 = AppGlobals.Maxb;
                    // ***************
                    // 部門配分後の残りを求める
                    // ***************
                    for (int point = StartIndex; point <= loopTo7; point++)
                        Source.PV[point] = Source.PV[point] - Owner.DiviPV[point, div];
                }

                // Unlike Execute, the remainder is written back even when it is all zero, as long
                // as no division matched Source.Bumo.
                if (keepParent)
                {
                    // ***************
                    // 最後に親伝票は残っている数量を打つ
                    // ***************
                    Owner.memoryStore.SeikMemory.PutSeikMemory(Source);
                }
            }
        }

        /// <summary>
        /// Collects SKubu 0 records into TotalsByCode, keyed by item code.
        /// </summary>
        private sealed class AllocState
        {
            public MrpPlanner Owner;
            public Dictionary<string, AlneNix.TSeikRc> TotalsByCode;

            /// <summary>
            /// Uses every item memory entry whose DoMultiple is nonzero and outside MultiHikiSet,
            /// except the main division of an item in NotMultiHikiSet. The first record for a code
            /// becomes its running total. Later records add their PV from TodayPoint to Maxb, so
            /// points before TodayPoint hold only the first record's values.
            /// </summary>
            internal void AggregateByCode()
            {
                foreach (AlneNix.TItemMemoryRc item in Owner.memoryStore.ItemMemory.AllRcList)
                {
                    if (item.DoMultiple != 0 && !AlneNix.TextExtensions.In(item.DoMultiple, AlneNix.AppGlobals.MultiHikiSet))
                    {
                        // ***************
                        // main部門は除く
                        // ***************
                        if (!(AlneNix.TextExtensions.In(item.DoMultiple, AlneNix.AppGlobals.NotMultiHikiSet) && item.MainBumo == item.Bumo))
                        {
                            if (AlneNix.AppStartup.MonitorLib.SeikMemory.GetSeikMemory0(
                                item.Code,
                                item.Bumo,
                                item.NextBumo,
                                0,
                                out AlneNix.TSeikRc seik))
                            {
                                if (!TotalsByCode.ContainsKey(item.Code))
                                {
                                    TotalsByCode.Add(item.Code, seik);
                                }
                                else
                                {
                                    // ***************
                                    // 指定0に加える。
                                    // ***************
                                    var loopTo = AlneNix.AppGlobals.Maxb;
                                    for (int point = AlneNix.AppGlobals.TodayPoint; point <= loopTo; point++)
                                        TotalsByCode[item.Code].PV[point] = TotalsByCode[item.Code].PV[point] + seik.PV[point];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plans a per-day, per-item grid over one week range. Grid[day, item] holds units, Grid
        /// column 0 holds the running day totals across items, and PatternMatrix row 0 holds the
        /// rotating start offsets used by SpreadRemainder.
        /// </summary>
        private sealed class CalendarPlanner
        {
            public MrpPlanner Owner;
            public bool IsFound;
            public int RangeStart, RangeEnd, SpanDays, Threshold;
            public int[] Boundaries;
            public int DayCount;
            public int[,] PatternMatrix;
            public int[] ItemCounts;
            public string[] ItemNames;
            public string[] ItemCodes, ItemLabels;
            public decimal[] ItemAmounts;
            public int[,] Grid;
            public int Direction, ItemTotal;

            // ***************
            // 週開始日から10週分の開始日と最終日を求める
            // ***************
            internal bool FindWeekRange(int weekCount, int startPoint, int endPoint)
            {
                // Finds today in the calendar, then scans forward for the start weekday
                // ttStartYoubi. The range runs from its weekCount-th occurrence after today to the
                // day before the next occurrence. Example: weekCount 10 gives the tenth week
                // ahead, seven points long when every day is in the calendar. Results go to
                // RangeStart and RangeEnd; the arguments are only starting values.
                bool found;
                int todayPoint;
                todayPoint = Owner.Calendar.CaleFindNr(AppGlobals.Today19S, 2, out IsFound);
                startPoint = 0;
                int weeks;
                weeks = 0;
                found = IsFound;
                // If today is not in the calendar, RangeStart becomes 0 and RangeEnd keeps the
                // caller's endPoint.
                if (!found)
                {
                    RangeStart = startPoint;
                    RangeEnd = endPoint;
                    return found;
                }

                // ***************
                // 通常10週分を求めるが、10週前に開始日が無ければ、最大６日分繰り下げる。
                // ***************
                int shift;
                int weekday;
                shift = 0;
                weekday = ttStartYoubi;
                // Each pass tries one weekday. If the scan reaches Maxb before the weekCount+1-th
                // occurrence, the next weekday (modulo 7) is tried, up to seven weekdays in all.
                while (true)
                {
                    weeks = 0;
                    startPoint = 0;
                    var loopTo = AppGlobals.Maxb;
                    for (int point = todayPoint + 1; point <= loopTo; point++)
                    {
                        if (Owner.Calendar.GetWeek(point) == weekday)
                        {
                            weeks = weeks + 1;
                        }

                        // startPoint is taken at the first point where the count reaches
                        // weekCount, which is that occurrence itself, or today+1 when weekCount is
                        // 0.
                        if (weeks == weekCount && startPoint == 0)
                        {
                            startPoint = point;
                        }

                        if (weeks == weekCount + 1)
                        {
                            endPoint = point - 1;
                            RangeStart = startPoint;
                            RangeEnd = endPoint;
                            // A range that collapses to a single point or less is stretched to the
                            // end of the horizon.
                            if (RangeStart >= RangeEnd)
                            {
                                RangeEnd = AppGlobals.Maxb;
                            }
                            return found;
                        }
                    }


                    if (shift >= 6)
                    {
                        break;
                    }

                    shift++;
                    weekday = ttStartYoubi + shift;
                    weekday %= 7;
                }

                // All seven weekdays failed. RangeStart keeps any partial start from the last pass
                // and RangeEnd the caller's endPoint.
                found = false;
                RangeStart = startPoint;
                RangeEnd = endPoint;
                return found;
            }

            /// <summary>
            /// Counts the working days in RangeStart..RangeEnd, meaning days with a nonzero
            /// GetCDays value for calendarIndex. The work arrays are sized from that count and
            /// ttMaxitemSuu. Boundaries[1..DayCount] receives the working days' points packed to
            /// the front, and the later slots stay 0.
            /// </summary>
            internal void BuildSchedule(int calendarIndex)
            {
                int day, skipped;
                // ***************
                // まず終了日から全部数量のある日に前寄せする
                // 入れ物を作る
                // 数量が何日かを加算しておく
                // ***************
                SpanDays = RangeEnd - RangeStart + 1;
                // Only a default; CheckFlatSums recomputes Threshold.
                Threshold = 3;
                Boundaries = new int[SpanDays + 1];
                for (int index = 0, loopTo = SpanDays; index <= loopTo; index++)
                    Boundaries[index] = 0;
                skipped = 0;
                var loopTo1 = SpanDays;
                for (int index = 1; index <= loopTo1; index++)
                {
                    day = index + RangeStart - 1;
                    // skipped keeps growing across iterations, so each index maps to the next
                    // working day after those already used. Example: a seven-day range whose 6th
                    // and 7th days have CDays 0 gives skipped 2, DayCount 5, and Boundaries[1..5]
                    // set to the five working points.
                    for (; Owner.Calendar.GetCDays(calendarIndex, day + skipped) == 0M && day + skipped <= RangeEnd; skipped++)
                    {
                    }

                    if (day + skipped <= RangeEnd && Owner.Calendar.GetCDays(calendarIndex, day + skipped) != 0M)
                    {
                        Boundaries[index] = day + skipped;
                    }
                }

                // skipped equals the number of zero days in the range, so DayCount is the number
                // of working days. Index 0 of PatternMatrix and Grid is reserved for offsets and
                // day totals.
                DayCount = SpanDays - skipped;
                PatternMatrix = new int[DayCount + 1, DayCount + 1];
                ItemCounts = new int[ttMaxitemSuu + 1];
                ItemNames = new string[ttMaxitemSuu + 1];
                ItemCodes = new string[ttMaxitemSuu + 1];
                ItemLabels = new string[ttMaxitemSuu + 1];
                ItemAmounts = new decimal[ttMaxitemSuu + 1];
                Grid = new int[DayCount + 1, ttMaxitemSuu + 1];
                Direction = 1;
            }

            /// <summary>
            /// For each count from 1 to size, column count marks which of positions 1..size get one
            /// unit when count units are spread evenly over size days. Row 0 is cleared and left
            /// for SpreadRemainder's offsets. size must not exceed the DayCount that BuildSchedule
            /// used for the array bounds.
            /// </summary>
            internal void BuildPatternMatrix(int size)
            {
                decimal step, acc;
                int sum, diff;
                var loopTo = size;
                for (int col = 0; col <= loopTo; col++)
                {
                    var loopTo1 = size;
                    for (int row = 0; row <= loopTo1; row++)
                        PatternMatrix[row, col] = 0;
                }

                var loopTo2 = size;
                // ***************
                // 週一律周以外は数アリの日を均等に配置する
                // 0から均等間隔で数アリ日へ割り当て
                // ***************
                for (int count = 1; count <= loopTo2; count++)
                {
                    // step is count/size and is added once per position. Each time the accumulator
                    // reaches 1, a mark is set and only the fraction is kept. Columns after the
                    // first start at 0.5. Example: size 5 and count 2 (step 0.4) mark positions 4
                    // and 2; count 1 marks only position 1.
                    step = count;
                    step /= size;
                    acc = 0.0M;
                    if (count != 1)
                    {
                        acc = 0.5M;
                    }

                    var loopTo3 = 1;
                    for (int pos = size; pos >= loopTo3; pos--)
                    {
                        acc += step;
                        if (acc >= 1M)
                        {
                            PatternMatrix[pos, count] = 1;
                            acc = Owner.Calendar.Frac(acc);
                        }
                    }

                    sum = 0;
                    var loopTo4 = size;
                    for (int pos = 1; pos <= loopTo4; pos++)
                        sum += PatternMatrix[pos, count];
                    // Decimal rounding in step can leave one mark too few or too many. Missing
                    // marks are added from position 1 upward, which can raise an entry to 2. Extra
                    // marks are removed from the lowest marked positions.
                    if (sum < count)
                    {
                        diff = count - sum;
                        var loopTo5 = diff;
                        for (int pos = 1; pos <= loopTo5; pos++)
                            PatternMatrix[pos, count] = PatternMatrix[pos, count] + 1;
                    }

                    else if (sum > count)
                    {
                        diff = sum - count;
                        var loopTo6 = size;
                        for (int pos = 1; pos <= loopTo6; pos++)
                        {
                            if (PatternMatrix[pos, count] != 0)
                            {
                                PatternMatrix[pos, count] = PatternMatrix[pos, count] - 1;
                                diff = diff - 1;
                                if (diff == 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Spreads each item's ItemCounts value over DayCount working days while keeping the
            /// day totals in column 0 level. Items are taken in order 1..ItemTotal. Each first
            /// fills days whose total is below the cumulative average through AssignOverflow, and
            /// whatever is left is placed by SpreadRemainder. An item whose grid sum differs from
            /// its count is reported through MsgS.
            /// </summary>
            internal void CheckFlatSums()
            {
                var distributor = new OverflowDistributor();
                distributor.Planner = this;
                int cumulative;
                int average;
                int sum;
                int overCount;
                var assignOverflow = new Action<int, int, int>(distributor.AssignOverflow);
                var spread = new Action<int, int>(SpreadRemainder);

                // ***************
                // 商品別の計算
                // ***************
                var loopTo = ItemTotal;
                for (int item = 0; item <= loopTo; item++)
                {
                    var loopTo1 = DayCount;
                    for (int day = 1; day <= loopTo1; day++)
                        Grid[day, item] = 0;
                }

                overCount = 0;
                var loopTo2 = ItemTotal;
                for (int item = 1; item <= loopTo2; item++)
                {
                    if (ItemCounts[item] > DayCount)
                    {
                        overCount = overCount + 1;
                    }
                }

                // overCount becomes the share, in rounded tenths, of items whose count exceeds
                // DayCount. Example: 2 of 10 items gives 2, so Threshold is 2; 3 of 10 gives 3 and
                // Threshold 3.
                overCount = Owner.Calendar.ConvI(Math.Round(overCount * 10.0D / ItemTotal, 0));
                if (overCount < 3)
                {
                    Threshold = 2;
                }

                else
                {
                    Threshold = 3;
                }

                cumulative = 0;
                var loopTo3 = ItemTotal;
                // ***************
                // １造作は特別待遇
                // ***************
                for (int item = 1; item <= loopTo3; item++)
                {
                    distributor.Leftover = ItemCounts[item];
                    cumulative += distributor.Leftover;
                    average = cumulative / DayCount;
                    // Average-based filling applies to items with at least Threshold units, to all
                    // items once the cumulative count reaches DayCount, and to the later half of
                    // the items. Example: DayCount 5 and cumulative 12 give an average of 2, so
                    // only days whose total is below 2 receive units.
                    if (distributor.Leftover >= Threshold || cumulative >= DayCount || item > ItemTotal / 2)
                    {
                        assignOverflow(item, average, distributor.Leftover);
                    }

                    // ***************
                    // 週平坦
                    // ***************
                    if (distributor.Leftover > 0)
                    {
                        // Leftover still holds ItemCounts[item] when AssignOverflow was not
                        // called.
                        spread(item, distributor.Leftover);
                    }

                    ///合計を集計しておく
                    var loopTo4 = DayCount;
                    for (int day = 1; day <= loopTo4; day++)
                        Grid[day, 0] = Grid[day, 0] + Grid[day, item];
                }

                var loopTo5 = ItemTotal;
                for (int item = 1; item <= loopTo5; item++)
                {
                    sum = 0;
                    var loopTo6 = DayCount;
                    for (int day = 1; day <= loopTo6; day++)
                        sum = sum + Grid[day, item];
                    // A mismatch does not stop processing; it only shows a message naming the
                    // item.
                    if (ItemCounts[item] != sum)
                    {
                        Owner.Calendar.MsgS(MessageTranslator.TransMsg(24959) + ItemNames[item] + MessageTranslator.TransMsg(145) + ItemCodes[item] + " y=" + item.ToString() + " Ary=" + Owner.Calendar.ConvS(ItemCounts[item]) + " Sum=" + Owner.Calendar.ConvS(sum));
                    }
                }
            }

            /// <summary>
            /// Adds count units of one item to Grid. An equal base goes to every day first. The
            /// remainder count % DayCount goes to the days marked in PatternMatrix column
            /// remainder, shifted by a rotating offset so that later items with the same remainder
            /// land on other days.
            /// </summary>
            internal void SpreadRemainder(int item, int count)
            {
                int target;
                int remainder;
                int average = count / DayCount;
                int offset, minValue, maxValue, round;
                // Example: count 13 over 5 days adds 2 to each day and leaves 3 to place.
                if (count >= DayCount)
                {
                    var loopTo = DayCount;
                    // ***************
                    // 数量が０でなければまず平均数の按分をかけておく
                    // ***************
                    for (int day = 1; day <= loopTo; day++)
                        Grid[day, item] = Grid[day, item] + average;
                    count = count - average * DayCount;
                }

                round = 0;
                // ***************
                // 残りは間隔の詰めて、置くに起き位置の初期値を入れる
                // これが上位の戻る初期値になる。
                // ***************
                remainder = count % DayCount;
                // When count divides evenly, or is 0, nothing more is placed and the stored offset
                // is not advanced.
                if (remainder == 0)
                {
                    // ***************
                    // 残りを割った残りがない場合は、終わる。
                    // ***************
                    return;
                }

                do
                {
                    // The start offset for this remainder comes from PatternMatrix row 0 and grows
                    // by one per round, wrapping at DayCount.
                    offset = (PatternMatrix[0, remainder] + round) % DayCount;
                    if (remainder == 1)
                    {
                        // For a single leftover unit, the stored offset resets to 0 once it passes
                        // the middle. For DayCount 5, offsets 3 and 4 reset; for DayCount 4,
                        // offsets 2 and 3. Single units always shift backwards.
                        if (AlneNix.TextExtensions.In(DayCount, new[] { 1, 2, 3, 5, 7 }) && offset > DayCount / 2 || AlneNix.TextExtensions.In(DayCount, new[] { 4, 6 }) && offset >= DayCount / 2)
                        {
                            PatternMatrix[0, remainder] = 0;
                            offset = 0;
                        }

                        Direction = -1;
                    }

                    else if (round == 0)
                    {
                        // For larger remainders the direction flips at the start of each call, so
                        // consecutive items alternate between forward and backward shifts.
                        Direction = -1 * Direction;
                    }

                    // ***************
                    // 次の間隔から下に移動するか、上に移動するか
                    // ***************
                    minValue = count;
                    // minValue starts at count, so it never exceeds the units still to place;
                    // equal min and max mean the item's days are level.
                    maxValue = 0;
                    var loopTo1 = DayCount;
                    for (int day = 1; day <= loopTo1; day++)
                    {
                        if (minValue > Grid[day, item])
                        {
                            minValue = Grid[day, item];
                        }

                        if (maxValue < Grid[day, item])
                        {
                            maxValue = Grid[day, item];
                        }
                    }

                    var loopTo2 = DayCount;
                    for (int day = 1; day <= loopTo2; day++)
                    {
                        // target is day shifted by offset in the current direction and wrapped
                        // once into 1..DayCount. When the pattern marks target, the unit is added
                        // to day, not to target.
                        target = day + Direction * offset;
                        if (target <= 0 || target > DayCount)
                        {
                            target -= Direction * DayCount;
                        }

                        if (target <= 0 || target > DayCount)
                        {
                            Owner.Calendar.MsgS("FlatPar Err (xi<=0)or(xi>hDays)");
                        }

                        // Before the final round, a unit goes only to days below the item's
                        // current maximum, unless all days are level. In round DayCount any marked
                        // day may take one. Pattern entries of 2 never match.
                        if (PatternMatrix[target, remainder] == 1)
                        {
                            // ***************
                            // 濃淡を調整する判定を入れる
                            // ***************
                            if (round == DayCount || minValue == maxValue || Grid[day, item] < maxValue)
                            {
                                Grid[day, item] = Grid[day, item] + 1;
                                count -= 1;
                                if (count <= 0)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (count <= 0)
                    {
                        break;
                    }

                    round++;
                }

                while (round <= DayCount);
                // Units still unplaced after DayCount + 1 rounds are only reported.
                if (count > 0)
                    Owner.Calendar.MsgS("rCount");

                // A backward shift advances the stored offset, so the next item with this
                // remainder starts one day further along.
                if (Direction < 0)
                {
                    PatternMatrix[0, remainder] = PatternMatrix[0, remainder] + 1;
                }
            }
        }

        /// <summary>
        /// Writes one item's units into days whose running total is below a limit and leaves the
        /// unplaced count in Leftover.
        /// </summary>
        private sealed class OverflowDistributor
        {
            public int Share;
            public int Leftover;
            public CalendarPlanner Planner;

            /// <summary>
            /// For each day with Grid[day, 0] below limit, sets the item's cell to the smaller of
            /// the gap and the units left. Example: limit 2, day totals 1, 2, 0 and count 3 give 1,
            /// 0, 2. The cell is assigned, not added to, so the item's column must already be
            /// cleared.
            /// </summary>
            internal void AssignOverflow(int item, int limit, int count)
            {
                var loopTo = Planner.DayCount;
                for (int day = 1; day <= loopTo; day++)
                {
                    if (limit > Planner.Grid[day, 0])
                    {
                        Share = Planner.Owner.Calendar.Small(limit - Planner.Grid[day, 0], count);
                        Planner.Grid[day, item] = Share;
                        count = count - Share;
                        if (count <= 0)
                        {
                            break;
                        }
                    }
                }

                // Leftover is the count not placed; Share holds only the last day's amount.
                Leftover = count;
            }
        }

        private sealed partial class FlatAllocation
        {
            public int Cursor;
            public AlneNix.TTimeRc RateSeries;
            public int FirstIndex;
            public AlneNix.TTimeRc FlatCurve;
            public decimal TargetRate;
            public decimal Increment;
            public AlneNix.DataRowEditor ItemSpec;
            public decimal CurrentSeik;
            public MrpPlanner Owner;
            public decimal Cushion;
            public decimal Allocation;
            public int LotCount;
            public decimal LotAmount;
            public AlneNix.TTimeRc LoadSeries;
            public bool ShowHeader;
            public decimal Accumulated;
            public bool Flagged;
            public decimal Available;
            public AlneNix.TTimeRc AllocatedSeries;
            public Func<TSeikRc, int, int, int, bool> Evaluator;
            public int MinIndex, AllocKind, Phase;
            public decimal Pending;

            /// <summary>
            /// Tries to move part of Allocation into point + Cursor when that point's load
            /// percentage FlatCurve is under TargetRate and its RateSeries value is positive. It
            /// raises the stored SKubu 0 quantity there, adds the matching time to the division's
            /// load list, and refreshes LoadSeries and FlatCurve. It returns true only once
            /// Allocation is used up.
            /// </summary>
            internal bool ApplyFlatPoint(AlneNix.TSeikRc seik, int point, int step, int sourcePoint)
            {
                bool done;
                done = false;

                // ***************
                // 順方向か、逆方向か
                // ***************
                if (step > 0)
                {
                    // Forward calls skip points whose rate is 0, staying between FirstIndex and
                    // FlatLastPoint. Cursor is a field, so the skip carries over to later calls;
                    // any other step resets Cursor and uses point itself.
                    while (RateSeries.TM[point + Cursor] == 0M && point + Cursor > FirstIndex && point + Cursor < FlatLastPoint)
                    {
                        Cursor += step;
                    }
                }
                else
                {
                    Cursor = 0;
                }

                if (FlatCurve.TM[point + Cursor] < TargetRate && RateSeries.TM[point + Cursor] > 0M)
                {
                    // Increment is the quantity whose STime per unit lifts the load to TargetRate
                    // percent of the rate. Example: target 80, current 50, rate 480 and STime 2
                    // give 30 × 480 / 200 = 72. Adding 72 × 2 to a load of 240 gives 384, which is
                    // 80% of 480.
                    Increment = (TargetRate - FlatCurve.TM[point + Cursor]) * RateSeries.TM[point + Cursor] / (ItemSpec.STime * 100M);
                    CurrentSeik = Owner.GetSeikNew(seik.Code, seik.Bumo, seik.NextBumo, 0, point + Cursor);
                    // A point with no current quantity has Cushion taken off the increment; such a
                    // point also gets DTime added to its load below.
                    if (CurrentSeik == 0M)
                        Increment -= Cushion;
                    Increment = Owner.Calendar.Small(Increment, Allocation);
                    if (LotCount != 0 && LotAmount != 0M)
                    {
                        // With lot settings, the new total CurrentSeik + Increment is rounded by
                        // LotMatome and the increment is recomputed. It is then capped at
                        // Allocation again, so lot rounding never moves more than remains.
                        Increment = Owner.database.LotMatome(CurrentSeik + Increment, LotCount, LotAmount, ItemSpec.LotS2, point + Cursor < seik.SelectKaku(ItemSpec.FixedMaterialCost), false) - CurrentSeik;
                        Increment = Owner.Calendar.Small(Increment, Allocation);
                    }

                    // A zero or negative increment ends the call before anything is written.
                    Increment = Owner.Calendar.RoundVolume(Increment);
                    if (Increment <= 0M)
                    {
                        done = false;
                        return done;
                    }

                    AppStartup.Log.Write(2, "Flat " + LoadSeries.Bumo + " Code=" + seik.Code, Owner.Calendar.ShowDateFormat(Owner.Calendar.GetDate(point + Cursor)) + " %=" + Owner.Calendar.ConvS(Owner.Calendar.OrgF45(FlatCurve.TM[point + Cursor], 1, 0)) + " Time=" + Owner.Calendar.ConvS(Owner.Calendar.Tf45(LoadSeries.TM[point + Cursor])) + " <<==  " + Owner.Calendar.ShowDateFormat(Owner.Calendar.GetDate(sourcePoint)) + " dpVol=" + Owner.Calendar.ConvS(Increment), true);
                    Owner.PutSeikNew(seik.Code, seik.Bumo, seik.NextBumo, 0, point + Cursor, Increment + CurrentSeik);
                    Allocation -= Increment;

                    // ***************
                    // 均し点を入れる。(=>日付の部分)
                    // ***************

                    decimal newLoad;
                    newLoad = Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point + Cursor] + (Increment * ItemSpec.STime);
                    // The header block is written when ShowHeader is set and the added time leaves
                    // the Tf45 value of the load unchanged. ShowHeader is then cleared, so the
                    // block appears at most once until it is set again.
                    if (ShowHeader && Owner.Calendar.Tf45(newLoad) == Owner.Calendar.Tf45(Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point + Cursor]))
                    {
                        Owner.WriteToEditor("●+=================================================================================================================================+");
                        Owner.WriteToEditor(MessageTranslator.TransMsg(29962) + Owner.Calendar.MakeSetteiMsg(MessageTranslator.TransMsg(29963), AppStartup.Pipeline.PeriodLoad, true, true));
                        Owner.WriteToEditor("●+=================================================================================================================================+");
                        Owner.WriteToEditor(MessageTranslator.TransMsg(1612) + seik.Code + MessageTranslator.TransMsg(145) + seik.Bumo);
                        Owner.WriteJrnl(false, 77, MessageTranslator.TransMsg(29964) + Owner.Calendar.MakeSetteiMsg(MessageTranslator.TransMsg(29963), AppStartup.Pipeline.PeriodLoad, true, true), new[] { MessageTranslator.TransMsg(1612), seik.Code, MessageTranslator.TransMsg(5433), seik.Bumo }, 1);
                        ShowHeader = false;
                    }

                    Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point + Cursor] = newLoad;

                    // ***************
                    // 移動読み込みの時は、仮想の時間も入れる
                    // ***************
                    if (CurrentSeik == 0M)
                        Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point + Cursor] += ItemSpec.DTime;
                    LoadSeries.TM[point + Cursor] = Owner.PvMemory.FukaOrgValList[LoadSeries.Bumo][point + Cursor];
                    // FlatCurve is recomputed as load over rate times 100 through Waru0, so the
                    // next call compares against the updated percentage.
                    FlatCurve.TM[point + Cursor] = Owner.Calendar.Waru0(LoadSeries.TM[point + Cursor], RateSeries.TM[point + Cursor]) * 100M;
                    Accumulated += Increment;
                    // Accumulated keeps the total moved across calls. The call reports completion
                    // only when Allocation reaches 0 or below.
                    if (Allocation <= 0M)
                    {
                        done = true;
                    }
                    else
                    {
                        done = false;
                    }
                }
                return done;
            }
        }
    }
}
