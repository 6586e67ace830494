/*
 * Spreads production quantities across the Bumo values listed in the division table, pulls
 * quantities forward over non-working days, and levels them into lot-sized patterns over week
 * ranges, all by reading and rewriting records in memoryStore.SeikMemory. BunkPlan and BunkHiki
 * share one scheme: clear the shared arrays DiviArray, DiviArray1, DiviPV, DiviBumo and
 * TaishouArray, give each distinct Bumo a slot, sum its BRitu per period, drop slots whose Taishou
 * exceeds the period's PV, normalise the rest to fractions, then hand off to a state object.
 * Because those arrays belong to the planner, the two methods must not run interleaved. Sakitori,
 * CalcAllStockSeries and FlatPar each walk query rows or memory records and write changed records
 * back with PutSeikMemory.
 */
using System;
using System.Collections.Generic;

using AlneNix;

using static AlneNix.AppStartup;
using static AlneNix.AppGlobals;
using static AlneNix.TextExtensions;
using static AlneNix.MessageTranslator;


namespace OrderEntry
{
    public partial class MrpPlanner
    {
        #region 流動配分の心臓部

        /// <summary>
        /// Returns true only when the division query finds rows for the source code; every earlier
        /// exit returns false. On the early exits before the query, _SeikRc is left as passed in;
        /// otherwise it receives state.Source after state.Execute has run.
        /// </summary>
        public bool BunkPlan(TItemMemoryRc MainItemRc, bool UkemiFMRP, ref TSeikRc _SeikRc)
        {
            // Execute and RebalanceDivisions are methods of this same state object, so they see
            // the Item, Source, Index, Allocation and DivisionCount values filled in below.
            BunkPlanState state = new BunkPlanState();
            state.Owner = this;
            state.Item = MainItemRc;
            // These exits come before any table object is created, so nothing needs freeing on
            // this path.
            if (EasyMRP || !OptMultiLocation) return false;
            if (TextExtensions.In(state.Item.DoMultiple, BunkSet) && !UkemiFMRP) return false;

            DiviEntity DiviQ;
            SeikTable SeikQ = null;
            state.Source2 = null;
            state.DivisionCount = 0;
            state.Source = _SeikRc;
            state.Demand = new TSeikRc(0);
            state.Index = 0;
            state.Allocation = null;
            state.Callback = state.RebalanceDivisions;

            int tKaishiKaku, tShuryoKaku;
            bool hi;
            string bikaishi, bimax;
            TDiviRc divirc;
            Action HikiSaki = state.Execute;
            string aw;
            TSeikRc SeikRc = new TSeikRc(0);
            TSeikRc BumoSeik;
            TItemMemoryRc itc = default(TItemMemoryRc);
            int li, lj, lk;
            bool UeUret = false;

            //流動計画時のみ実施
            if (!TextExtensions.In(state.Item.DoMultiple, BunkSeikSet) || !UkemiFMRP) return UeUret;

            // Replanning starts one period past the period SelectKaku returns for the item's
            // FixedPeriod: if it returns 5, Index is 6 and periods 6..Maxb are distributed.
            state.Index = state.Source.SelectKaku(state.Item.FixedPeriod) + 1;

            DiviQ = new DiviEntity();
            SeikQ = new SeikTable();
            state.Source2 = new SeikTable();

            // These two dates limit the division query to rows whose SDATE..EDATE span overlaps
            // periods Index..Maxb.
            bikaishi = AppStartup.Ui.GetDate(state.Index);
            bimax = AppStartup.Ui.GetDate(Maxb);

            // DiviArray is [period, slot]: column 0 later holds the per-period sum of included
            // ratios and columns 1..MaxDivi hold one Bumo slot each. DiviArray1 holds one Taishou
            // threshold per period and starts at 0 here.
            for (li = 1; li <= Maxb; li++)
            {
                for (lk = 0; lk <= MaxDivi; lk++) DiviArray[li, lk] = 0;
                DiviArray1[li] = 0;
            }

            for (li = 1; li <= Maxb; li++)
            {
                for (lk = 1; lk <= MaxDivi; lk++) DiviPV[li, lk] = 0;
            }
            for (li = 1; li <= MaxDivi; li++)
            {
                DiviBumo[li] = "";
            }
            for (li = 0; li <= MaxDivi; li++)
            {
                TaishouArray[li] = 0;
            }

            // Rows come in descending CJYUN order, and that order decides which slot each new Bumo
            // gets. A true result is read as the first row by the do/while below before Next is
            // called.
            if (DiviQ.GetSQL("select * from " + DiviTbl +
                            " where CODE=" + database.MojiIns(state.Source.Code) +
                            " and (EDATE>=" + database.MojiIns(bikaishi) + " and SDATE<=" + database.MojiIns(bimax) + ")" +
                            " Order by CJYUN desc"))
            {
                // Reaching this point is what makes the method return true, whatever happens to
                // the rows afterwards.
                UeUret = true;
                aw = "";
                // RecordCount sizes Allocation by query rows; DivisionCount is reassigned further
                // down to the number of Bumo slots.
                state.DivisionCount = DiviQ.RecordCount;

                // Allocation has one column per query row (lk), not per Bumo slot, and holds each
                // row's BMax over its period span; periods outside a row's span stay 0.
                state.Allocation = new decimal[Maxb + 1, state.DivisionCount + 1];
                for (int li0 = 1; li0 <= Maxb; li0++)
                    for (int lk0 = 1; lk0 <= state.DivisionCount; lk0++)
                        state.Allocation[li0, lk0] = 0.0M;

                //登録件数だけループさせる
                lk = 1;
                bool overflow = false;

                do
                {
                    divirc = DiviQ.All;

                    //部署セット
                    lj = 1;
                    // Scans DiviBumo from slot 1 and stops at the slot already holding this Bumo
                    // or at the first empty one. With slots "A","B","" a row for "B" lands in slot
                    // 2 and a row for "C" takes slot 3.
                    while ((DiviBumo[lj] != divirc.Bumo) && TextExtensions.isNotNull(DiviBumo[lj]))
                    {
                        lj++;
                        // When every slot up to MaxDivi holds another Bumo, the overflow is
                        // journalled and row reading stops; rows already placed still go through
                        // the threshold and ratio steps.
                        if (lj > MaxDivi)
                        {
                            WriteJrnl(true, 80, TransMsg(46038) + MaxDivi + TransMsg(46039) + "\r\n" + TransMsg(40470) + " = ｢" + Pipeline.MaxDiviCount.Title + "｣", new string[] { TransMsg(1612), state.Source.Code }, 1);
                            overflow = true;
                            break;
                        }
                    }
                    if (overflow) break;

                    // For this exact SDate value the row starts at Index; any other date is
                    // resolved through the calendar.
                    if (divirc.SDate == "000000011")
                    {
                        tKaishiKaku = state.Index;
                    }
                    else
                    {
                        tKaishiKaku = AppStartup.Ui.CaleFindStartNr(divirc.SDate, -1, out hi);
                    }

                    // Takes the larger value so a row can never start before Index: a row starting
                    // at period 3 with Index 6 starts at 6.
                    tKaishiKaku = AppStartup.Ui.Large(tKaishiKaku, state.Index);

                    //最大生産量
                    LedgerDb.GetItemRc(divirc.Code, divirc.Bumo, ref itc, "", true);

                    // The end period defaults to Maxb and stays there for this exact EDate value.
                    tShuryoKaku = Maxb;
                    if (divirc.EDate != "999999991")
                    {
                        //終了日が変更の可能性あり
                        tShuryoKaku = AppStartup.Ui.CaleFindNr(divirc.EDate, -1, out hi);
                    }

                    //終了日の内切日が入っている場合は、内切日が優先する。
                    if (TextExtensions.isNotNull(itc.Uchikiri))
                    {
                        // Uchikiri can only pull the end period earlier, never push it later.
                        tShuryoKaku = Ui.Small(tShuryoKaku, AppStartup.Ui.CaleFindNr(itc.Uchikiri, -1, out hi));
                    }

                    // Ratios add up per slot, so two rows for Bumo A with BRitu 30 and 20 that
                    // both cover period 8 give DiviArray[8, slotA] = 50.
                    for (int i2 = tKaishiKaku; i2 <= tShuryoKaku; i2++)
                    {
                        DiviArray[i2, lj] = DiviArray[i2, lj] + divirc.BRitu;

                        //対象数の最小値を算出
                        if (divirc.Taishou > 0)
                        {
                            if (DiviArray1[i2] < 0)
                                DiviArray1[i2] = divirc.Taishou;
                            else
                                DiviArray1[i2] = AppStartup.Ui.Small(DiviArray1[i2], divirc.Taishou);
                        }
                        else
                            DiviArray1[i2] = 0;
                    }

                    // When several rows share a Bumo, the slot keeps the Taishou of the last row
                    // read.
                    TaishouArray[lj] = divirc.Taishou;

                    for (int i2 = tKaishiKaku; i2 <= tShuryoKaku; i2++)
                    {
                        state.Allocation[i2, lk] = divirc.BMax;
                    }
                    lk++;
                    DiviBumo[lj] = divirc.Bumo;
                    // Each division Bumo adds an exclusion term to aw, which is appended to the
                    // SEIK query below.
                    aw = aw + "and(" + LedgerDb.NotEqOrNull("BUMO", database.MojiIns(divirc.Bumo)) + ")";
                }
                while (DiviQ.Next());

                // The source's own Bumo is excluded as well, so the query returns only SKUBU=0
                // records of the code whose Bumo is neither the source's nor a division Bumo.
                aw = aw + "and(" + LedgerDb.NotEqOrNull("BUMO", database.MojiIns(state.Source.Bumo)) + ")";

                if (SeikQ.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE=" + database.MojiIns(state.Source.Code) + " and SKUBU=0 " + aw))
                {
                    do
                    {
                        BumoSeik = SeikQ.All;

                        // Works on a copy in SeikRc and stores that copy back to memory; the row
                        // object from SeikQ is not written.
                        BumoSeik.CopySeikTo(ref SeikRc);

                        //将来PVをゼロクリア
                        for (int i2 = state.Index; i2 <= Maxb; i2++)
                            SeikRc.PV[i2] = 0;

                        memoryStore.SeikMemory.PutSeikMemory(SeikRc);
                    }
                    while (SeikQ.Next());
                }

                //部署数countの計算
                for (lj = 0; (lj < MaxDivi) && TextExtensions.isNotNull(DiviBumo[lj + 1]); lj++) ;

                // From here on DiviArray loops run over Bumo slots, while Allocation keeps its
                // width of one column per query row.
                state.DivisionCount = lj;
                // A period joins the distribution only if the source PV reaches its threshold;
                // then each slot with Taishou <= PV adds its ratio to column 0, and any other slot
                // is zeroed. With PV 100, slots at Taishou 50 and 150 and ratios 60 and 40, column
                // 0 becomes 60 and slot 2 becomes 0.
                for (int li0 = state.Index; li0 <= Maxb; li0++)
                {
                    //残PV >= 対象数 の場合、
                    if (state.Source.PV[li0] >= DiviArray1[li0])
                    {
                        //そして残PV >= 対象数
                        for (lj = 1; lj <= state.DivisionCount; lj++)
                        {
                            if (state.Source.PV[li0] >= TaishouArray[lj])
                            {
                                DiviArray[li0, 0] = DiviArray[li0, 0] + DiviArray[li0, lj];
                            }
                            else
                            {
                                DiviArray[li0, lj] = 0;
                            }
                        }
                    }
                    else
                    {
                        // Slot ratios are left as they are here; the next loop clears them because
                        // column 0 is now 0.
                        DiviArray[li0, 0] = 0;
                    }
                }

                // Dividing by column 0 turns the included ratios into fractions that sum to 1; in
                // the example above slot 1 becomes 60/60 = 1.0.
                for (int li0 = state.Index; li0 <= Maxb; li0++)
                {
                    //予測がゼロ以外だったら配分予測比率を代入する
                    if (DiviArray[li0, 0] != 0)
                    {
                        for (lj = 1; lj <= state.DivisionCount; lj++)
                        {
                            DiviArray[li0, lj] = DiviArray[li0, lj] / DiviArray[li0, 0];
                        }
                    }
                    else
                    {
                        //予測がゼロだったら配分予測配分をゼロにする
                        for (int lj0 = 1; lj0 <= state.DivisionCount; lj0++)
                        {
                            DiviArray[li0, lj0] = 0;
                        }
                    }
                }

                // Runs state.Execute only when division rows were found, after the ratios,
                // Allocation and DivisionCount have all been set.
                HikiSaki();
            }

            // These run on both branches of the query check, since all three tables exist once the
            // BunkSeikSet check has passed.
            DiviQ.Free();
            SeikQ.Free();
            state.Source2.Free();
            state.Allocation = null;

            // Whatever state.Source holds after Execute goes back to the caller through the ref
            // parameter.
            _SeikRc = state.Source;

            return UeUret;

        }
        /// <summary>
        /// 半製品の指定親　全品目　在庫引き落とし
        /// </summary>
        public void BunkHiki(TItemMemoryRc MainItemRc)
        {
            // ApplyRows is the final step, and RebalanceRow is bound on the same state, so both
            // work on Source, StartIndex and ItemCount2 as set below.
            BunkHikiState state = new BunkHikiState();
            state.Owner = this;
            state.ItemMemory = MainItemRc;
            // This exit and the BunkHikiSet exit both occur before BK and BK1 are created, so the
            // Free calls at the end run only on the paths that follow.
            if (EasyMRP || !OptMultiLocation) return;

            DiviEntity BK = null;
            SeikTable BK1 = null;
            ItemTable BK2 = null;
            state.ItemCount2 = 0;
            int int1, int2;
            bool bool1;
            string s, s1, s2;
            TDiviRc divirc;
            state.Source = new TSeikRc(0);
            TSeikRc DiviSeikRc = new TSeikRc(0);
            state.Target = new TSeikRc(0);
            state.StartIndex = 0;
            state.OnAllocated = state.RebalanceRow;
            Action HikiSaki = state.ApplyRows;
            int tKaishiKaku;

            if (!TextExtensions.In(state.ItemMemory.DoMultiple, BunkHikiSet)) return;

            // StartIndex defaults to today and can be moved later by the HikiTbl lookup below.
            state.StartIndex = TodayPoint;
            BK = new DiviEntity();
            BK1 = new SeikTable();
            TItemMemoryRc itc = default(TItemMemoryRc);
            state.Source.Clear(0);

            BK2 = new ItemTable();
            // Builds one combined record across every Bumo of the item code: the first memory
            // record found (mode 6, NotNextBumo) is copied whole, and each later one only adds its
            // PV for periods 1..Maxb. PV[10] of 30 and 20 in two Bumo gives Source.PV[10] = 50.
            if (BK2.GetSQL("select CODE,BUMO from " + AppStartup.ItemTbl + " where CODE=" + database.MojiIns(state.ItemMemory.Code)))
            {
                do
                {
                    if (memoryStore.SeikMemory.GetSeikMemoryInLoop0(BK2.Code, BK2.Bumo, NotNextBumo, 6, out DiviSeikRc))
                    {
                        if (TextExtensions.isNull(state.Source.Code))
                        {
                            DiviSeikRc.CopySeikTo(ref state.Source);
                        }
                        else
                        {
                            for (int ix = 1; ix <= Maxb; ix++)
                                state.Source.PV[ix] = state.Source.PV[ix] + DiviSeikRc.PV[ix];
                        }
                    }
                }
                while (BK2.Next());
            }
            BK2.Free();

            // If no memory record was found, Source.Code is still empty and the method only frees
            // its tables.
            if (!TextExtensions.isNull(state.Source.Code))
            {
                // Finds the latest NDATE among open HikiTbl rows for this code, MainBumo and the
                // combined record's NextBumo. Distribution then starts the period after it, but
                // not before today: NDATE at period 12 with TodayPoint 9 gives 13, while NDATE at
                // period 5 gives 9.
                s2 = database.GetStr("select max(NDATE) from " + AppStartup.HikiTbl +
                                " where CODE=" + database.MojiIns(state.ItemMemory.Code) +
                                " and BUMO=" + database.MojiIns(state.ItemMemory.MainBumo) +
                                " and NEXTBUMO=" + database.MojiIns(state.Source.NextBumo) +
                                " and KVOL>TJITU and HAND=0");
                if (TextExtensions.isNotNull(s2))
                {
                    state.StartIndex = AppStartup.Ui.CaleFindNr(s2, -1, out bool1) + 1;
                    state.StartIndex = AppStartup.Ui.Large(TodayPoint, state.StartIndex);
                }
                else
                {
                    state.StartIndex = TodayPoint;
                }

                // The division query is bounded from TodayPoint, not from StartIndex, so ratios
                // are summed for periods that come before StartIndex too.
                s = AppStartup.Ui.GetDate(TodayPoint);
                s1 = AppStartup.Ui.GetDate(Maxb);

                for (int ix = 1; ix <= Maxb; ix++)
                {
                    for (int lk = 0; lk <= MaxDivi; lk++)
                        DiviArray[ix, lk] = 0;
                    // Unlike BunkPlan, thresholds start at -1, so the first positive Taishou in a
                    // period replaces it at 393 rather than being compared with 0.
                    DiviArray1[ix] = -1;
                }

                for (int ix = 1; ix <= Maxb; ix++)
                {
                    for (int lk = 1; lk <= MaxDivi; lk++)
                        DiviPV[ix, lk] = 0;
                }

                for (int ix = 1; ix <= MaxDivi; ix++)
                {
                    DiviBumo[ix] = "";
                }

                for (int ix = 0; ix <= MaxDivi; ix++)
                {
                    TaishouArray[ix] = 0;
                }

                if (BK.GetSQL("select * from " + DiviTbl +
                                " where CODE=" + database.MojiIns(state.Source.Code) +
                                " and (EDATE>=" + database.MojiIns(s) + " and SDATE<=" + database.MojiIns(s1) + ")" +
                                " Order by CJYUN desc"))
                {
                    do
                    {
                        divirc = BK.All;

                        //部署セット
                        for (int1 = 1; (DiviBumo[int1] != divirc.Bumo) && TextExtensions.isNotNull(DiviBumo[int1]) && int1 < MaxDivi; int1++) ;

                        if (int1 > MaxDivi)
                        {
                            WriteJrnl(true, 79,
                                         TransMsg(13456) + MaxDivi + TransMsg(13457),
                                        new string[] { TransMsg(1612), state.Source.Code }, 1);
                            break;
                        }
                        if (divirc.SDate == "000000011")
                            tKaishiKaku = TodayPoint;
                        else
                            tKaishiKaku = AppStartup.Ui.CaleFindStartNr(divirc.SDate, -1, out bool1);

                        // Rows cannot start before today, whatever their SDate.
                        tKaishiKaku = AppStartup.Ui.Large(tKaishiKaku, TodayPoint);

                        LedgerDb.GetItemRc(divirc.Code, divirc.Bumo, ref itc, "", true);

                        int2 = Maxb;
                        if (divirc.EDate != "999999991")
                            int2 = AppStartup.Ui.CaleFindNr(divirc.EDate, -1, out bool1);

                        //終了日の内切日が入っている場合は、内切日が優先する。
                        if (TextExtensions.isNotNull(itc.Uchikiri))
                            int2 = Ui.Small(int2, AppStartup.Ui.CaleFindNr(itc.Uchikiri, -1, out bool1));

                        for (int i2 = tKaishiKaku; i2 <= int2; i2++)
                        {
                            DiviArray[i2, int1] = DiviArray[i2, int1] + divirc.BRitu;

                            //対象数の最小値を算出
                            if (divirc.Taishou > 0)
                            {
                                if (DiviArray1[i2] < 0)
                                    DiviArray1[i2] = divirc.Taishou;
                                else
                                    DiviArray1[i2] = AppStartup.Ui.Small(DiviArray1[i2], divirc.Taishou);
                            }
                            else
                                DiviArray1[i2] = 0;
                        }

                        // Besides the Taishou, the slot's BMax is kept in DiviMaxVol (the last row
                        // for a Bumo wins); this method builds no Allocation table.
                        TaishouArray[int1] = divirc.Taishou;
                        DiviMaxVol[int1] = divirc.BMax;
                        DiviBumo[int1] = divirc.Bumo;
                    }
                    while (BK.Next());

                    // Counts the contiguous filled slots, as in BunkPlan.
                    for (int1 = 0; int1 < MaxDivi && TextExtensions.isNotNull(DiviBumo[int1 + 1]); int1++) ;

                    state.ItemCount2 = int1;

                    // Threshold checks begin at StartIndex, so periods from TodayPoint up to
                    // StartIndex-1 keep their raw BRitu sums, which are never normalised.
                    for (int li0 = state.StartIndex; li0 <= Maxb; li0++)
                    {
                        if (state.Source.PV[li0] >= DiviArray1[li0])
                        {
                            //そして残PV >= 対象数
                            for (int1 = 1; int1 <= state.ItemCount2; int1++)
                                if (state.Source.PV[li0] >= TaishouArray[int1])
                                    DiviArray[li0, 0] = DiviArray[li0, 0] + DiviArray[li0, int1];
                                else
                                    DiviArray[li0, int1] = 0;
                        }
                        else
                            DiviArray[li0, 0] = 0;
                    }

                    // Included ratios become fractions summing to 1. When nothing qualifies, for
                    // example PV 10 against thresholds of 50, every slot is cleared and then
                    // column 0 and slot 1 are set to 1, so the whole quantity is given to the
                    // first slot.
                    for (int li0 = state.StartIndex; li0 <= Maxb; li0++)
                    {
                        //予測がゼロ以外だったら配分予測比率を代入する
                        if (DiviArray[li0, 0] != 0)
                        {
                            for (int1 = 1; int1 <= state.ItemCount2; int1++)
                                DiviArray[li0, int1] = DiviArray[li0, int1] / DiviArray[li0, 0];
                        }
                        else
                        {
                            //予測がゼロだったら配分予測配分をゼロにする
                            for (int li = 1; li <= state.ItemCount2; li++)
                                DiviArray[li0, li] = 0;

                            //100%引き明示
                            DiviArray[li0, 0] = 1;
                            DiviArray[li0, 1] = 1;
                        }
                    }

                    // Runs state.ApplyRows only after ItemCount2, StartIndex and the normalised
                    // ratios are set.
                    HikiSaki();
                }
            }

            BK.Free();
            BK1.Free();
        }

        /// <summary>
        /// When ttNoFlatFixed is set, returns a SQL condition that keeps rows with FIXLEVEL 0 or
        /// above the given level; otherwise it returns an empty string, so callers can always
        /// append the result. BM "i." with level 2 gives " and (i.FIXLEVEL=0 or i.FIXLEVEL&gt;2)".
        /// </summary>
        public static string AndUkemiStr(string BM, int FMRPFixLevel)
        {
            if (ttNoFlatFixed)
                return (" and (" + BM + "FIXLEVEL=0 or " + BM + "FIXLEVEL>" + FMRPFixLevel.ToString() + ")");
            else
                return "";
        }


        /// <summary>
        /// 先取りを行う
        /// </summary>
        /// <param name="oyak"></param>
        private TSeikRc Sakitori(int oyak)
        {

            // Seik is the value returned: the last record read in the loop, or an empty record
            // when EasyMRP is set or the query finds nothing.
            TSeikRc Seik = new TSeikRc(0);
            TSeikRc SeikBefore = new TSeikRc(0);
            TSeikRc SeikBefore2 = new TSeikRc(0);
            if (EasyMRP) return Seik;
            string s1, s2;
            ItemTable AH = new ItemTable();
            TItemMemoryRc ItemRc = default(TItemMemoryRc);

            int sakitori_s;
            int kaku_max = Maxb;
            bool bool1;
            decimal dcm1, dcm2;
            dcm2 = 0;
            bool bool2 = false;

            // Items under the header OYAK value that have MATOMEH and CALEM above 0 and NOKANRI
            // other than 9; the integer oyak is concatenated into the text.
            if (AH.GetSQL("select i.CODE,i.BUMO,i.NEXTBUMO,h.NAME,h.DOFUKUSUU,i.MATOMEH,i.CALEM,i.LOTH,i.LOTS,i.LOTS2,i.KOTEIM,i.PKET,h.OYAK from "
              + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i where h.OYAK=" + oyak + " and i.CODE=h.CODE and i.MATOMEH>0 and i.CALEM>0 and i.NOKANRI<>9"))
            {
                // Cleared once per call, before AllOyaWrite is called for each period that reaches
                // the journal step.
                AllOyaWrittenCode = "";
                do
                {
                    // Items whose CaleM is above Options.CaleCnt are journalled and skipped.
                    if (AH.CaleM > Options.CaleCnt)
                        WriteJrnl(true, 41, TransMsg(39869),
                                          new string[] { TransMsg(1612), AH.Code, TransMsg(39870), AH.CaleM.ToString() }, 1);
                    else if (memoryStore.SeikMemory.GetSeikMemory0(AH.Code, AH.Bumo, AH.NextBumo, 0, out Seik))
                    {
                        // The mode 2 record is written through WriteSusumi at the end only if this
                        // lookup succeeded. The mode 10 record supplies the amounts that stay in
                        // the later periods.
                        bool2 = memoryStore.SeikMemory.GetSeikMemory0(AH.Code, AH.Bumo, AH.NextBumo, 2, out SeikBefore2);

                        memoryStore.SeikMemory.GetSeikMemory0(AH.Code, AH.Bumo, AH.NextBumo, 10, out SeikBefore);

                        bool1 = false;
                        // With MatomeH 2 the pull starts today; otherwise it starts the period
                        // after SDKaku, but not before today.
                        if (TextExtensions.In(AH.MatomeH, 2))
                        {
                            sakitori_s = TodayPoint;
                        }
                        else
                        {
                            sakitori_s = AppStartup.Ui.Large(Seik.SDKaku + 1, TodayPoint);
                        }

                        // Stops one short of kaku_max because each period looks ahead at the
                        // periods after it.
                        for (int li = sakitori_s; li < kaku_max; li++)
                        {
                            bool bool3 = false;
                            decimal decimalbf = Seik.PV[li];

                            // Only a period whose CaleM calendar value is above 0 can receive
                            // quantities. It takes them from the following periods whose value is
                            // 0 and stops at the next period whose value is not 0. PV[li] 10,
                            // next-period PV 30 and SeikBefore 5 give PV[li] 35, with 5 left in
                            // the later period.
                            if (AppStartup.Ui.GetCDays(AH.CaleM, li) > 0)
                            {
                                //先取り可能日をチェック
                                for (int li1 = li + 1; li1 <= kaku_max; li1++)
                                {

                                    //カレンダー数値がゼロでないなら終了
                                    if (AppStartup.Ui.GetCDays(AH.CaleM, li1) > 0) break;

                                    // The cache key joins Code, Bumo, NextBumo and the date of the
                                    // period being emptied.
                                    if (this.DecimalCache.ContainsKey(Seik.Code + Seik.Bumo + Seik.NextBumo + AppStartup.Ui.GetDate(li1)))
                                    {
                                        dcm2 = this.DecimalCache[Seik.Code + Seik.Bumo + Seik.NextBumo + AppStartup.Ui.GetDate(li1)];
                                    }

                                    //ゼロ以下なら不要
                                    if (Seik.PV[li1] > 0)
                                    {
                                        //今日+先取り可日の入荷量を自品目の将来PVに加重し、引当済み分を減算する
                                        Seik.PV[li] = Seik.PV[li] + Seik.PV[li1] - SeikBefore.PV[li1];
                                        Seik.PV[li1] = SeikBefore.PV[li1];
                                        bool1 = true;

                                        // The mode 2 record gets the same move, leaving dcm2 from
                                        // DecimalCache on the non-working day.
                                        SeikBefore2.PV[li] = SeikBefore2.PV[li] + SeikBefore2.PV[li1] - dcm2;
                                        SeikBefore2.PV[li1] = dcm2;

                                        //先取り試合根拠があるのか？
                                        if ((TextExtensions.In(AH.FixedMaterialCost, 1, 3) && li <= Seik.SKaku) ||
                                                (TextExtensions.In(AH.MatomeH, 2) && li <= Seik.SDKaku))
                                        {
                                            //根拠あり
                                            bool3 = true;
                                        }
                                    }
                                }

                            }

                            if (Seik.PV[li] > 0)
                            {
                                dcm1 = Seik.PV[li];
                                dcm1 = database.LotMatome(dcm1, AH.LotH, AH.LotS, AH.LotS2, (li <= Seik.SelectKaku(AH.FixedMaterialCost)), true);
                            }

                            //根拠があった場合には、メッセージを表示する。
                            if (bool3)
                            {
                                AllOyaWrite(AH.Code, AppStartup.Ui.GetDate(li), AH.ParentFlag);

                                // Before and after amounts are formatted with the item's
                                // PieceDigits; the message id depends on whether li is within
                                // SDKaku.
                                s1 = AppStartup.Ui.FloatToStrP(decimalbf, AH.PieceDigits);
                                s2 = AppStartup.Ui.FloatToStrP(Seik.PV[li], AH.PieceDigits);
                                string s;
                                if (li <= Seik.SDKaku)
                                {
                                    s = TransMsg(47269);
                                }
                                else
                                {
                                    s = TransMsg(47270);
                                }

                                WriteJrnl(true, 101, s,
                                              new string[] {
                                      TransMsg(1612), AH.Code, TransMsg(20141), AH.Name, TransMsg(5433), Seik.Bumo,
                                      TransMsg(47271), HenkouBi(li), TransMsg(47272),
                                        s1, TransMsg(20145), s2 + "  ", s1 + " -> " + s2 + " ", TransMsg(8363), this.CachedText }, 1);
                            }
                        }
                        //結果を登録
                        if (bool1)
                        {
                            // Written back only if at least one amount moved, whereas the mode 2
                            // record below is written whenever it exists.
                            memoryStore.SeikMemory.PutSeikMemory(Seik);
                        }

                        if (!TextExtensions.In(AH.DoMultiplicity, MultiHikiSet))
                        {
                            database.GetItemRc(Seik.Code, "", ref ItemRc, "", true);
                        }

                        if (bool2) WriteSusumi(SeikBefore2);
                    }
                }
                while (AH.Next());
            }
            return Seik;
        }

        private void CalcAllStockSeries(SortedList<string, List<TSeikRc>> seikLists, SortedList<string, decimal> recoverVols)
        {
            // Visits every SKUBU=0 memory record whose Code+Bumo+NextBumo key appears in seikLists
            // and passes CalcStockSeries entries 0, 1 and 3 of that list, a per-code total and
            // recoverVols for the same key. Each such key must be in recoverVols, and each list
            // needs at least four entries.
            AllocState state = new AllocState();
            state.Owner = this;
            TSeikRc RepToraSeik = new TSeikRc(0);
            TItemMemoryRc ItemRc = default(TItemMemoryRc);
            state.TotalsByCode = new Dictionary<string, TSeikRc>();

            // Iterates over a new list copied from AllRcList rather than over AllRcList itself.
            foreach (var syouhin in new List<object>((IEnumerable<object>)memoryStore.SeikMemory.AllRcList))
            {

                if (!TextExtensions.isNull(syouhin))
                {
                    TSeikRc syouhinSeik = (TSeikRc)syouhin;

                    if (syouhinSeik.SKubu == 0)
                    {
                        string key = syouhinSeik.Code + syouhinSeik.Bumo + syouhinSeik.NextBumo;
                        //代表・下位のレコードがあるか
                        if (seikLists.ContainsKey(key))
                        {
                            database.GetItemRc(syouhinSeik.Code, syouhinSeik.Bumo, ref ItemRc, "", true);

                            // For these DoMultiple values, per-code totals are built once, on the
                            // first such record, and only the MainBumo record of the code goes on
                            // to the calculation.
                            if (TextExtensions.In(ItemRc.DoMultiple, NotMultiHikiSet) && ItemRc.DoMultiple != 0)
                            {
                                if (state.TotalsByCode.Count == 0)
                                    state.AggregateByCode();
                                if (ItemRc.MainBumo != ItemRc.Bumo) continue;
                            }

                            if (state.TotalsByCode.ContainsKey(syouhinSeik.Code))
                            {
                                RepToraSeik = state.TotalsByCode[syouhinSeik.Code];
                            }
                            else
                            {
                                // Codes without an aggregated total are passed a cleared record
                                // instead.
                                RepToraSeik.Clear(0);

                            }

                            decimal fuekesi_wariai;
                            // The factor is 1 minus the Furyou percentage: Furyou 5 gives 0.95,
                            // and 0 gives exactly 1.
                            if (ItemRc.Furyou == 0.0M)
                            {
                                fuekesi_wariai = 1.0M;
                            }
                            else
                            {
                                fuekesi_wariai = (1.0M - ItemRc.Furyou / 100.0M);
                            }
                            CalcStockSeries(
                                syouhinSeik,
                                seikLists[key][0],
                                seikLists[key][1],
                                RepToraSeik,
                                seikLists[key][3],
                                fuekesi_wariai,
                            recoverVols[key]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For WeekCount week ranges from ttWeekSaki, and for each section with DOFLAT above 0, it
        /// turns each item's range total into a lot count, lets CheckFlatSums lay those counts out
        /// on the Grid, and rewrites PV across the range: boundary days get LotS times the grid
        /// value and every other day gets 0.
        /// </summary>
        public void FlatPar(int dOyak, int FMRPFixLevel)
        {
            CalendarPlanner state = new CalendarPlanner();
            state.Owner = this;
            if (EasyMRP || !OptHeijyun) return;

            state.RangeStart = 0;
            state.RangeEnd = 0;
            state.ItemTotal = 0;
            SectionTable KEIKEN = null;
            SeikTable KEIKENITEM = null;

            // The range bounds are passed by value, so FindWeekRange must set state.RangeStart and
            // RangeEnd itself; the code reads them from state right after the call.
            Func<int, int, int, bool> SouKaisu_Check = state.FindWeekRange;
            state.DayCount = 0;
            state.SpanDays = 0;
            state.Direction = 1;
            state.Grid = null;
            state.PatternMatrix = null;
            state.ItemCounts = null;
            state.Boundaries = null;
            state.ItemNames = null;
            state.ItemCodes = null;
            state.ItemLabels = null;
            state.ItemAmounts = null;
            string s1, s2, s3;
            int i3;
            decimal dcmtotal;
            TSeikRc Seik1 = new TSeikRc(0);
            Action<int> Calen_Set = state.BuildSchedule;
            Action<int> PlanSeikArray_GenteiUpdate = state.BuildPatternMatrix;
            Action FlatSum_Check = state.CheckFlatSums;
            try
            {
                KEIKEN = new SectionTable();
                KEIKENITEM = new SeikTable();
                AppStartup.Counter.CMsg("Calculating Flatness/Par");

                // i3 counts week offsets from ttWeekSaki; a range FindWeekRange cannot resolve is
                // journalled and ends the whole method.
                for (i3 = 0; ; i3++)
                {
                    if (!SouKaisu_Check(ttWeekSaki + i3, state.RangeStart, state.RangeEnd))
                    {
                        WriteJrnl(true, 45, TransMsg(24960), new string[] {
                            AppStartup.Ui.MakeSetteiMsg(TransMsg(29959), FileLib.envFMRP_Par.Text, false) + TransMsg(29960),
                            TransMsg(24962) , ttWeekSaki.ToString() , TransMsg(24963) , WeekCount.ToString() , TransMsg(25146) , ttStartYoubi.ToString()}
                            , -1);
                        return;
                    }

                    // s2 becomes the sum of the PV columns for RangeStart..RangeEnd, such as PV7,
                    // PV8 and PV9. It is used as the RECOVER value divided by LOTS and as the sort
                    // key.
                    s2 = "";
                    state.ItemTotal = 0;
                    for (int i4 = state.RangeStart; i4 <= state.RangeEnd; i4++)
                    {
                        s2 = s2 + "+s.PV" + i4.ToString();
                    }
                    s2 = TextExtensions.Substr(s2, 1, s2.Length);
                    // s1 and s3 are spliced into the item query and are empty on every pass here.
                    s1 = "";
                    s3 = "";

                    if (KEIKEN.GetSQL("select BUMO,DOFLAT,CALEN from " + AppStartup.SectTbl + " where DOFLAT>0"))
                    {
                        bool retry;
                        do
                        {
                            retry = false;
                            do
                            {
                                // BuildSchedule runs first for the section's calendar, because the
                                // DayCount passed to BuildPatternMatrix is read from state after
                                // it.
                                Calen_Set(KEIKEN.CaleN);
                                PlanSeikArray_GenteiUpdate(state.DayCount);
                                state.ItemTotal = 0;

                                // Items in the section's Bumo for the given OYAK, with a non-zero
                                // LOTS, FLATJYUN below NoFlatJyun, DOSEIBAN 0 or 1 and the
                                // fix-level filter, come in ascending order of range total per
                                // lot.
                                if (KEIKENITEM.GetSQL("select s.CODE,s.BUMO,s.NEXTBUMO,i.LOTS" + s1 + ",cast((" +
                                    s2 + ")/i.LOTS " + database.DecimalTypeSuffix(Options.PeriodVol) + " as RECOVER from " + AppStartup.SeikTbl + " s," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h" +
                                    "\r\n where s.BUMO=" + database.MojiIns(KEIKEN.Bumo) + " and s.CODE=i.CODE and s.BUMO=i.BUMO and s.SKUBU=0 and " + LedgerDb.NotEqOrNull("i.LOTS", "0") + "  and i.FLATJYUN<" + Options.NoFlatJyun +
                                    "\r\n and h.CODE=s.CODE and h.OYAK=" + dOyak + AndUkemiStr("i.", FMRPFixLevel) + " and h.DOSEIBAN in(0,1) " + s3 +
                                    "\r\n order by (" + s2 + ")/i.LOTS"))
                                {
                                    state.ItemTotal = 0;
                                    do
                                    {
                                        state.ItemTotal++;
                                        // Reaching the item limit asks the user. Declining
                                        // returns, and the finally block still frees everything.
                                        // Accepting raises the limit by 10% (100 becomes 110),
                                        // stores it in Options, and sets retry so the current
                                        // section is read again with the new limit.
                                        if (state.ItemTotal >= ttMaxitemSuu)
                                        {
                                            if (!AppStartup.Ui.MsgDlg(TransMsg(24964) + "\r\n" + TransMsg(24965) + "\r\n" +
                                                TransMsg(24966) + "\r\n" + AppStartup.Ui.MakeSetteiMsg_withRoot(TransMsg(36604), FileLib.envFMRP_Par, "", true)))
                                            {
                                                return;
                                            }

                                            ttMaxitemSuu = AppStartup.Ui.ConvI(Math.Round(ttMaxitemSuu * 1.1));
                                            Options.Par_MaxItemSuu = (ttMaxitemSuu);
                                            retry = true;
                                            break;
                                        }

                                        if (memoryStore.SeikMemory.GetSeikMemoryInLoop0(KEIKENITEM.Code, KEIKENITEM.Bumo, KEIKENITEM.NextBumo, 0, out Seik1))
                                        {
                                            dcmtotal = 0;
                                            for (int i4 = state.RangeStart; i4 <= state.RangeEnd; i4++)
                                            {
                                                dcmtotal += Seik1.PV[i4];
                                            }

                                            // Items with no quantity in the range give their count
                                            // back, so the filled entries stay contiguous from 1
                                            // to ItemTotal.
                                            if (dcmtotal == 0)
                                            {
                                                state.ItemTotal--;
                                            }
                                            else
                                            {
                                                state.ItemNames[state.ItemTotal] = Seik1.Code;
                                                state.ItemCodes[state.ItemTotal] = Seik1.Bumo;
                                                state.ItemLabels[state.ItemTotal] = Seik1.NextBumo;
                                                state.ItemAmounts[state.ItemTotal] = KEIKENITEM.LotS;
                                                // Lot count = range total / LotS, rounded with
                                                // Math.Round's default to-even rule: 250 with LotS
                                                // 100 gives 2.5, which becomes 2.
                                                state.ItemCounts[state.ItemTotal] = AppStartup.Ui.ConvI(Math.Round(dcmtotal / state.ItemAmounts[state.ItemTotal]));
                                            }
                                        }
                                        else
                                        {
                                            AppStartup.Ui.MsgS("cannot Find on TMemoryLib.SeikMemory");

                                        }
                                    }
                                    while (KEIKENITEM.Next());
                                }
                                // A retry leaves the section loop, and the outer while then
                                // re-enters it on the same KEIKEN row.
                                if (retry) break;

                                // CheckFlatSums runs before the rewrite, which reads Grid and
                                // Boundaries from state.
                                if (state.ItemTotal > 0)
                                {
                                    FlatSum_Check();

                                    for (int j = 1; j <= state.ItemTotal; j++)
                                    {
                                        memoryStore.SeikMemory.GetSeikMemoryInLoop0(state.ItemNames[j], state.ItemCodes[j], state.ItemLabels[j], 0, out Seik1);

                                        // Each day in the range is either a boundary day, which
                                        // gets LotS times the grid value (LotS 50 and grid 3 give
                                        // 150), or is set to 0; the range therefore ends up
                                        // holding whole multiples of LotS.
                                        for (int day = state.RangeStart; day <= state.RangeEnd; day++)
                                        {
                                            bool found = false;
                                            for (int i4 = 1; i4 <= state.SpanDays; i4++)
                                            {
                                                if (state.Boundaries[i4] == day)
                                                {
                                                    Seik1.PV[state.Boundaries[i4]] = state.ItemAmounts[j] * (decimal)state.Grid[i4, j];
                                                    found = true;
                                                    break;
                                                }
                                            }
                                            if (!found) Seik1.PV[day] = 0;
                                        }
                                        memoryStore.SeikMemory.PutSeikMemory(Seik1);
                                    }
                                }
                            }
                            while (KEIKEN.Next());
                        }
                        while (retry);
                    }

                    // The loop ends after WeekCount ranges, and always runs at least once.
                    if (i3 >= WeekCount - 1) break;
                }
            }
            finally
            {
                // These also run after the early returns inside the try, which come from the limit
                // dialog or from a week range that could not be found.
                KEIKEN.Free();
                KEIKENITEM.Free();
                state.PatternMatrix = null;
                state.Grid = null;
                state.ItemCounts = null;
                state.Boundaries = null;
                state.ItemNames = null;
                state.ItemCodes = null;
                state.ItemLabels = null;
                state.ItemAmounts = null;
            }
        }
        #endregion


    }
}
