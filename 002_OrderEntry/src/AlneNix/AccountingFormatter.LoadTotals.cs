/*
 * Rebuilds and sums load data for the production tables, and keeps some closing-date and numbering
 * globals current. RebuildReceiptLoad runs inside one transaction. It deletes every SKUBU=12 row,
 * walks grouped receipt volumes in CODE/HOKAN/HDATE order, and adds them per calendar bucket into
 * a shared RebuildState row; whenever a finished group differs from its stored SKUBU=3 row, it
 * calls that state's insert routine. SumLoadFixed and SumLoad pick SKUBU=0 rows for sections with
 * DOFLAT set, from the memory cache or from SQL, pass each to a per-call state object, and flush
 * that state once at the end; ClearLoad4 removes the TKUBU=4 time rows that SumLoadFixed can
 * insert. SimebiSet derives the current, next and previous closing dates from a day number, while
 * LastNumOrder0Clear, HikiTochuuAri and NumPrts reset numbering counters, report open action rows
 * and trim a number string.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
    public partial class AccountingFormatter
    {
        /// <summary>
        /// Returns true only when the rebuild commits and at least one row was inserted. result is
        /// forced to false before the try, so an exception (rolled back in the catch) also yields
        /// false. When MsgMode is false, the final message gets an extra note line.
        /// </summary>
        public bool RebuildReceiptLoad(bool MsgMode)
        {
            // state carries the current group key (Code, Bumo, NextBumo), the accumulated bucket
            // volumes in Row and the InsertedCount read at the end. insertRows is bound to this
            // same object, so these fields must be set before each call.
            RebuildState state = new RebuildState();
            state.Engine = this;
            bool result = true;
            state.Repository = new SeikTable();
            ReceiptTableAccess receipts;
            SeikTable seik = new SeikTable();
            ItemTable items;
            // current holds the stored SKUBU=3 row that a group is compared against, or a zeroed
            // row with default keys when none exists.
            TSeikRc current = new TSeikRc(0);
            state.Row = new TSeikRc(0);
            state.InsertedCount = 0;
            state.Code = "";
            state.Bumo = "";
            state.NextBumo = "";
            bool found, unchanged;
            int index, point, checkPoint;
            string hokan, bumo, nextBumo, condition, note;
            Action insertRows = null;
            insertRows = state.InsertIfAbsentTwelve;
            result = false;
            receipts = new ReceiptTableAccess();
            state.Repository = new SeikTable();
            items = new ItemTable();
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(43765), true);
                // Locks the codes that have SKUBU=12 rows, then deletes all those rows before
                // anything is rebuilt.
                Database.LockWithSQLStr("CODE in(Select CODE From " + AppStartup.SeikTbl + " Where SKUBU=12)", true);
                AppStartup.Counter.Start(MessageTranslator.TransMsg(18724), 0, "", true);
                Database.ExeSQL("delete From " + AppStartup.SeikTbl + " where SKUBU=12");
                string dateCondition = "";
                string nextDate = "";
                // The upper date bound depends on the bucket type of the last bucket Maxb. A Day
                // bucket ends on its own date, so HDATE<= that date is used.
                if (Calendar.GetCaleBucket(AppGlobals.Maxb) == Calendar.ConvD(AppUtilities.TBucketType.Day))
                {
                    dateCondition = "HDATE<=" + Database.MojiIns(Calendar.GetDate(AppGlobals.Maxb));
                }
                else if (TextExtensions.In((object)Calendar.GetCaleBucket(AppGlobals.Maxb), new object[] {
                            Calendar.ConvD(AppUtilities.TBucketType.Week),
                            Calendar.ConvD(AppUtilities.TBucketType.Season10),
                            Calendar.ConvD(AppUtilities.TBucketType.Season15)})
                        && AppGlobals.Maxb + 1 + AppGlobals.SaCaleP < AppUtilities.WideCaleBucket.Length)
                {
                    // For Week, Season10 and Season15 buckets the bound is exclusive at the start
                    // date of the next bucket. That date is read only when the bucket after Maxb,
                    // offset by SaCaleP, still lies inside WideCaleBucket.
                    nextDate = Calendar.GetDate(AppGlobals.Maxb + 1);
                    dateCondition = "HDATE<" + Database.MojiIns(nextDate);
                }
                else
                {
                    // Any other bucket type, or a week-type bucket with no next bucket, is bounded
                    // by the first six characters of Maxb's date with a fixed suffix appended.
                    dateCondition = "HDATE<=" + Database.MojiIns(TextExtensions.Substr(Calendar.GetDate(AppGlobals.Maxb), 0, 6) + "31O");
                }
                string pvSum = "";
                // Builds the sum of the PV columns over the horizon. With TodayPoint=3 and Maxb=5
                // the loop yields "+PV3+PV4+PV5", and the Substr from 1 drops the leading plus,
                // giving "PV3+PV4+PV5".
                for (index = AppGlobals.TodayPoint; index <= AppGlobals.Maxb; index++)
                {
                    pvSum = pvSum + "+PV" + index.ToString();
                }
                pvSum = TextExtensions.Substr(pvSum, 1);
                // Selects stored SKUBU=3 rows whose horizon total is positive but which have no
                // receipts in the date window, in either the plain (DOFUKUSUU 0 to 2) or
                // HOKAN-keyed (3 to 5) grouping. The receipt loop below yields no rows for these
                // codes, so each one gets insertRows here with its own keys and the state.Row
                // created above.
                if (seik.GetSQL("Select se.* from " + AppStartup.SeikTbl + " se where SKUBU=3 and " + pvSum
                    + ">0 and not EXISTS(" + Database.MakeUnionSQLStr("Union", new String[] {"Select re.CODE,"
                        + Database.MojiIns_Cast("") + " as HOKAN,re.HDATE,SUM(re.KVOL) as KVOL,re.DOFUKUSUU From "
                        + AppStartup.ReceTbl + " re Where se.CODE = re.CODE and re.HDATE>=" + Database.MojiIns(AppGlobals.Today19S)
                        + " and re." + dateCondition + " and re.SLEVEL in (0,3) and re.DOFUKUSUU in (0,1,2) Group by re.CODE,re.HDATE,re.DOFUKUSUU "
                        ,"Select re2.CODE,re2.HOKAN,re2.HDATE,SUM(re2.KVOL) as KVOL,re2.DOFUKUSUU From "
                        + AppStartup.ReceTbl + " re2 Where se.CODE = re2.CODE and re2.HDATE>=" + Database.MojiIns(AppGlobals.Today19S)
                        + " and re2." + dateCondition + " and re2.SLEVEL in (0,3) and re2.DOFUKUSUU in (3,4,5) and "
                        + Database.IsNotNull("re2.HOKAN", false) + " Group by re2.CODE,re2.HOKAN,re2.HDATE,re2.DOFUKUSUU"}, ")"), false, null))
                {
                    do
                    {
                        state.Code = seik.Code;
                        state.Bumo = seik.Bumo;
                        hokan = seik.Hokan;
                        state.NextBumo = seik.NextBumo;
                        insertRows();
                    }
                    while (seik.Next());
                }
                // Clears the carried key so that the first receipt starts a new group.
                state.Code = "";
                hokan = "";
                state.Bumo = "";
                state.NextBumo = "";
                // Receipt volumes are summed per code and date: DOFUKUSUU 0 to 2 rows with an
                // empty HOKAN, and DOFUKUSUU 3 to 5 rows per non-null HOKAN. Ordering by CODE,
                // HOKAN, HDATE keeps each group contiguous, which the control break below relies
                // on.
                if (receipts.GetSQL(Database.MakeUnionSQLStr("Union", new String[] {"Select CODE,"
                    + Database.MojiIns_Cast("") + " as HOKAN,HDATE,SUM(KVOL) as KVOL,DOFUKUSUU From "
                    + AppStartup.ReceTbl + " Where HDATE>=" + Database.MojiIns(AppGlobals.Today19S) + " and " + dateCondition
                    + " and SLEVEL in (0,3) and DOFUKUSUU in (0,1,2) Group by CODE,HDATE,DOFUKUSUU "
                    ,"Select CODE,HOKAN,HDATE,SUM(KVOL) as KVOL,DOFUKUSUU From " + AppStartup.ReceTbl
                    + " Where HDATE>=" + Database.MojiIns(AppGlobals.Today19S) + " and " + dateCondition + " and SLEVEL in (0,3) and DOFUKUSUU in (3,4,5)"
                    + " and " + Database.IsNotNull("HOKAN", false) + " Group by CODE,HOKAN,HDATE,DOFUKUSUU"}, "Order by CODE,HOKAN,HDATE"), false, null))
                {
                    AppStartup.Counter.Start("Doing...", receipts.RecordCount, "", true);
                    // unchanged stays true while the accumulated row matches current at every
                    // point checked; false means the finished group must be written.
                    unchanged = true;
                    do
                    {
                        AppStartup.Counter.Count();
                        AppStartup.Counter.CMsg1(receipts.Code + " " + receipts.HDate, false);
                        // A new group starts when the code changes, or when HOKAN changes for a
                        // multiplicity in MultiHikiSet. At this point state.Code, state.Bumo and
                        // state.NextBumo still describe the group that just ended, because they
                        // only advance at the bottom of the loop, so insertRows here writes that
                        // previous group.
                        if ((state.Code != receipts.Code)
                            || ((hokan != receipts.Hokan)
                                && TextExtensions.In(receipts.DoMultiplicity, AppGlobals.MultiHikiSet)))
                        {
                            if (!unchanged)
                            {
                                insertRows();
                                unchanged = true;
                            }
                            bumo = "";
                            Database.GetBumoNextBumoFromHokan(receipts.Code, receipts.Hokan, receipts.DoMultiplicity, out bumo, out nextBumo);
                            // The item is reloaded only for the first group, or when the code or
                            // the derived bumo differs from the cached item. Before the reload,
                            // every horizon point of the finished row is compared with current,
                            // which catches points where the stored row had volume but no receipt
                            // added to the row.
                            if (TextExtensions.isNull(state.Code)
                                || items.Code != receipts.Code
                                || items.Bumo != bumo)
                            {
                                for (checkPoint = AppGlobals.TodayPoint; checkPoint <= AppGlobals.Maxb; checkPoint++)
                                {
                                    if (state.Row.PV[checkPoint] != current.PV[checkPoint])
                                    {
                                        unchanged = false;
                                    }
                                }
                                items.FindCodeBumoF("CODE,BUMO,HCTENKANRI,NEXTBUMO", receipts.Code, bumo, true);
                            }
                            // A nonzero HcTenKanri skips the item: no stored row is read, and
                            // below its receipt volumes are not accumulated.
                            if (items.HcTenKanri == 0)
                            {
                                // HOKAN-keyed multiplicities find the stored SKUBU=3 row by HOKAN;
                                // other multiplicities find it by bumo with NEXTBUMO equal to
                                // NotNextBumo.
                                if (TextExtensions.In(receipts.DoMultiplicity, AppGlobals.MultiHikiSet))
                                {
                                    condition = " and HOKAN=" + Database.MojiIns(receipts.Hokan);
                                }
                                else
                                {
                                    condition = " and BUMO=" + Database.MojiIns(bumo) + " and NEXTBUMO=" + Database.MojiIns(AppGlobals.NotNextBumo);
                                }
                                if (state.Repository.GetSQLw("Select * from " + AppStartup.SeikTbl + " where CODE=" + Database.MojiIns(receipts.Code) + condition + " and SKUBU=3"))
                                {
                                    current = state.Repository.All;
                                }
                                else
                                {
                                    // With no stored row, current becomes a zeroed row with Bumo
                                    // set to NotNextBumo. Its NextBumo is the item's next bumo,
                                    // falling back to the receipt's HOKAN, for HOKAN-keyed
                                    // multiplicities, and NotNextBumo otherwise.
                                    current.Clear(0);
                                    current.Bumo = AppGlobals.NotNextBumo;
                                    if (TextExtensions.In(receipts.DoMultiplicity, AppGlobals.MultiHikiSet))
                                    {
                                        if (TextExtensions.isNotNullBumo(items.NextBumo))
                                        {
                                            current.NextBumo = items.NextBumo;
                                        }
                                        else
                                        {
                                            current.NextBumo = receipts.Hokan;
                                        }
                                    }
                                    else
                                    {
                                        current.NextBumo = AppGlobals.NotNextBumo;
                                    }
                                }
                                // Writes the previous group if the horizon comparison above
                                // flagged a difference, before Row is cleared for the new group.
                                if (!unchanged)
                                {
                                    insertRows();
                                    unchanged = true;
                                }
                                state.Row.Clear(0);
                            }
                        }
                        if (items.HcTenKanri == 0)
                        {
                            // CaleFind maps the receipt date to its bucket index, and the volume
                            // is added and compared there at once. For example, receipts of 5 and
                            // 3 in bucket 4 against a stored PV[4]=8 end equal, but the flag set
                            // after the first receipt stays false.
                            point = Calendar.CaleFind(receipts.HDate, -1, out found);
                            state.Row.PV[point] += receipts.KeyVolume;
                            if (state.Row.PV[point] != current.PV[point])
                            {
                                unchanged = false;
                            }
                        }
                        // Advances the key to this receipt. Bumo and NextBumo come from current,
                        // so a group without a stored row carries the defaults set above.
                        state.Code = receipts.Code;
                        hokan = receipts.Hokan;
                        state.Bumo = current.Bumo;
                        state.NextBumo = current.NextBumo;
                    }
                    while (receipts.Next());
                    // The last group gets the same full-horizon check, and its insert if it
                    // differs, because no later control break would write it.
                    for (checkPoint = AppGlobals.TodayPoint; checkPoint <= AppGlobals.Maxb; checkPoint++)
                    {
                        if (state.Row.PV[checkPoint] != current.PV[checkPoint])
                        {
                            unchanged = false;
                        }
                    }
                    if (!unchanged)
                    {
                        insertRows();
                    }
                    AppStartup.Log.Write(-1, "ReceLoop End", true);
                }
                // Commits before any message box is shown.
                Database.EndTrans(MessageTranslator.TransMsg(43765));
                // Only a nonzero insert count reports the count and sets result to true; otherwise
                // a plain message is shown and false is returned.
                if (state.InsertedCount != 0)
                {
                    if (!MsgMode)
                    {
                        note = "\r\n" + MessageTranslator.TransMsg(14547);
                    }
                    else
                    {
                        note = "";
                    }
                    Calendar.MsgSW(MsgMode, MessageTranslator.TransMsg(11951) + note + "\r\n" + MessageTranslator.TransMsg(11950) + state.InsertedCount.ToString(), null);
                    result = true;
                }
                else
                {
                    Calendar.MsgS(MessageTranslator.TransMsg(1309), (System.Drawing.Icon)null, null);
                }
            }
            catch (Exception e)
            {
                // Rolls back the transaction with the exception's details; result stays false.
                Database.RBTransErr(MessageTranslator.TransMsg(43765), e);
            }
            finally
            {
                // Tables are freed and the progress counter is stopped on both the success and the
                // failure path.
                receipts.Free();
                state.Repository.Free();
                items.Free();
                AppStartup.Counter.Stop();
            }
            return result;
        }

        /// <summary>
        /// Sets Shime to this period's closing date, NextShime to the one after it and Zenkaishime
        /// to the one before it, from a closing day given as text.
        /// </summary>
        public void SimebiSet(string Day)
        {
            Func<string, string, string> SetShimeDate;

            SetShimeDate = AppendClampedDay;

            string YYMM;
            string YYMM1;
            string YYMM2;
            string Shime;
            // A one-character day is normalised: "0" becomes "31" and "5" becomes "05", so YYMM +
            // Day always ends in two day digits.
            if (Day.Length == 1)
            {
                if (Day == "0")
                {
                    Day = "31";
                }
                else
                {
                    Day = "0" + Day;
                }
            }
            // YYMM is the first six characters of Today19S; YYMM1 and YYMM2 are one and two months
            // earlier.
            YYMM = TextExtensions.Substr(AppGlobals.Today19S, 0, 6);
            Shime = Calendar.SetYMD19S(YYMM + Day);
            YYMM1 = Calendar.CalcYYMM(YYMM, -1);
            YYMM2 = Calendar.CalcYYMM(YYMM1, -1);
            // If this month's closing date is already before today, it is the current one. The
            // next closing date adds this month's length in days and the previous one subtracts
            // last month's. For example, with Shime on the 10th of a 31-day month, NextShime lands
            // on the 10th of the following month.
            if (string.Compare(Shime, AppGlobals.Today19S) < 0)
            {
                AppGlobals.Shime = Shime;
                AppGlobals.NextShime = Calendar.CalcYYMMDD(AppGlobals.Shime, Calendar.MaxDay(YYMM), "");
                AppGlobals.Zenkaishime = Calendar.CalcYYMMDD(AppGlobals.Shime, -Calendar.MaxDay(YYMM1), "");
            }
            else
            {
                // Otherwise this month's closing date has not passed yet. The current closing date
                // falls last month, the next one this month and the previous one two months back,
                // each built through AppendClampedDay from the month and the day.
                AppGlobals.Shime = Calendar.SetYMD19S(SetShimeDate(YYMM1, Day));
                AppGlobals.NextShime = Calendar.SetYMD19S(SetShimeDate(YYMM, Day));
                AppGlobals.Zenkaishime = Calendar.SetYMD19S(SetShimeDate(YYMM2, Day));
            }
        }

        public void PrepareAggregateLoad(int CalcMode, int tPoint, int CalcMaxB, bool Ku1, bool Ku2,
            bool Ku3, bool Bunrui, string Bumos)
        {

        }

        public void LoadShuukei(int CalcMode, int tPoint, int CalcMaxB, bool Ku1, bool Ku2,
        bool Ku3, bool Bunrui, string Bumos)
        {

        }

        public bool CalcLoad1(TSeikRc OldSeikRc, TSeikRc NewSeikRc, int tPoint, int CalcMaxB, int MaxKoutCount)
        {
            return true;
        }

        public void SumLoadOnlyKaku(int dFixlevel, int dOyak, int tPoint, int dCalcMaxB, int UseMemory)
        {

        }

        /// <summary>
        /// Passes SKUBU=0 rows of DOFLAT sections to state.ApplyVendorTimes when FixLevel is
        /// nonzero and at most dFixlevel, or when DoSeiban is outside f0_SeibanSet (DOSEIBAN 2 or 4
        /// on the SQL path). It then calls state.CalculateTimes once if state.Bumo passes
        /// isNotNullBumo. tPoint and dCalcMaxB bound the buckets, and UseMemory=1 reads from the
        /// memory cache when it has been loaded.
        /// </summary>
        public void SumLoadFixed(int dFixlevel, int tPoint, int dCalcMaxB, int UseMemory)
        {
            FixedLoadState state = new FixedLoadState();
            state.Engine = this;
            state.FromIndex = tPoint;
            state.ToIndex = dCalcMaxB;
            state.MemoryMode = UseMemory;
            SeikTable Seik = null;
            ItemTable Head = null;
            state.BaseTime = default(TTimeRc);
            state.FlatTime = default(TTimeRc);
            state.RateTime = default(TTimeRc);
            TSeikRc s = new TSeikRc(0);
            TItemMemoryRc r = default(TItemMemoryRc);
            state.Bumo = "";
            state.Seik = new TSeikRc(0);
            state.Sect = default(TSectRc);
            int i;
            TSectRc Sect = default(TSectRc);

            state.FlushAction = state.CalculateTimes;
            Action<TSeikRc, string> AddToFukaList = state.ApplyVendorTimes;

            Seik = new SeikTable();
            Head = new ItemTable();
            state.TimeRows = new TimeBusiness();
            state.FlatRows = new TimeBusiness();
            state.JikaRows = new ProcessTimeTable();
            state.SectStore = new SectionTable();
            state.SeikRows = new SeikTable();

            // With DoFlat on and FlatMaedume off, each section with DOFLAT>0 that has no TKUBU=4
            // row in the time table gets one; ClearLoad4 deletes these rows.
            if (settings.DoFlat && !settings.FlatMaedume)
            {
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.TimeTbl + " (BUMO,TKUBU" + Database.DateUserStr(true) + ") select BUMO,4"
                    + Database.DateUserVal(true) + " from " + AppStartup.SectTbl + " where DOFLAT>0 and(not exists(select BUMO from "
                    + AppStartup.TimeTbl + " where BUMO=" + AppStartup.SectTbl + ".BUMO and TKUBU=4))", true);
            }
            // The memory path is used only when UseMemory is 1 and seik rows are cached; each
            // cached row with SKubu 0 is checked one at a time.
            if (state.MemoryMode == 1 && AppGlobals.GottenMemorySeik)
            {
                for (i = 0; i < memoryCache.SeikMemory.Index0.Count; i++)
                {
                    memoryCache.SeikMemory.CatchSeikMemory(i, out s);
                    if (s.SKubu == 0)
                    {
                        // Each bumo gets one decimal array of ToIndex+1 entries, so bucket indexes
                        // 0 to dCalcMaxB are valid; an existing array is kept.
                        if (!FukaOrgValList.ContainsKey(s.Bumo))
                        {
                            FukaOrgValList.Add(s.Bumo, new decimal[state.ToIndex + 1]);
                        }
                        // Section data comes from memory when cached, otherwise from SQL; a
                        // section that is not found counts as DOFLAT=0, and its rows are skipped.
                        if (state.MemoryMode == 1 && AppGlobals.GottenMemorySect)
                        {
                            memoryCache.SectMemory.GetSectMemory(s.Bumo, out Sect);
                        }
                        else if (state.SectStore.GetSQL("select BUMO,DOFLAT from " + AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(s.Bumo), false, null))
                        {
                            Sect.DoFlat = state.SectStore.DoFlat;
                        }
                        else
                        {
                            Sect.DoFlat = 0;
                        }
                        if (Sect.DoFlat != 0)
                        {
                            if (state.MemoryMode == 1 && AppGlobals.GottenMemoryItem)
                            {
                                memoryCache.ItemMemory.GetItemMemory(s.Code, s.Bumo, out r);
                            }
                            else
                            {
                                // A row is skipped by continue when the item and head records are
                                // not found.
                                if (!Head.GetSQL("select i.FIXLEVEL,h.DOSEIBAN from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + Database.MojiIns(s.Code)
                                    + " and i.BUMO=" + Database.MojiIns(s.Bumo) + " and h.CODE=i.CODE", false, null))
                                {
                                    continue;
                                }
                                r.FixLevel = Head.FixLevel;
                                r.DoSeiban = Head.DoSeiban;
                            }
                            // Because && binds tighter than ||, this reads as (FixLevel nonzero
                            // and at most dFixlevel) or DoSeiban not in f0_SeibanSet. With
                            // dFixlevel=2, FixLevel 1 passes, while FixLevel 0 or 3 passes only
                            // through the DoSeiban test.
                            if (r.FixLevel != 0 && r.FixLevel <= dFixlevel || !TextExtensions.In(r.DoSeiban, AppGlobals.f0_SeibanSet))
                            {
                                AddToFukaList(s, s.Bumo);
                            }
                        }
                    }
                }
                // The final flush runs once after the loop, and only if state.Bumo passes
                // isNotNullBumo at that point.
                if (TextExtensions.isNotNullBumo(state.Bumo))
                {
                    state.FlushAction();
                }
            }
            else if (Seik.GetSQL("select s.* from " + AppStartup.SeikTbl + " s," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n," + AppStartup.SectTbl + " c"
                + " where s.BUMO=c.BUMO and c.DOFLAT>0 and s.SKUBU=0 and s.CODE=n.CODE and s.CODE=i.CODE and s.BUMO=i.BUMO and ("
                + AppStartup.LedgerDb.NotEqOrNull("i.FIXLEVEL", "0") + " and i.FIXLEVEL<=" + dFixlevel.ToString() + " or n.DOSEIBAN in(2,4) ) Order by s.BUMO", false, null))
            {
                // On the SQL path the join is ordered by BUMO, so each bumo's rows arrive as one
                // contiguous run. Only the first row's bumo gets an array here.
                if (!FukaOrgValList.ContainsKey(Seik.Bumo))
                {
                    FukaOrgValList.Add(Seik.Bumo, new decimal[state.ToIndex + 1]);
                }
                state.Bumo = "";
                do
                {
                    AddToFukaList(Seik.All, Seik.Bumo);
                }
                while (Seik.Next());
                if (TextExtensions.isNotNullBumo(state.Bumo))
                {
                    state.FlushAction();
                }
            }
            Seik.Free();
            Head.Free();
            state.TimeRows.Free();
            state.FlatRows.Free();
            state.JikaRows.Free();
            state.SectStore.Free();
            state.SeikRows.Free();
        }

        /// <summary>
        /// Works like SumLoadFixed with a different selection. It takes rows with FixLevel 0 or
        /// above dFixlevel whose DoSeiban is in f0_SeibanSet (DOSEIBAN 0 or 1 in SQL), optionally
        /// limited to items whose parent flag equals dOyak. It inserts no TKUBU=4 rows.
        /// </summary>
        public void SumLoad(int dFixlevel, int dOyak, int tPoint, int dCalcMaxB, int UseMemory)
        {
            FlatTimeCalculatorWithGroups state = new FlatTimeCalculatorWithGroups();
            state.Engine = this;
            // A dOyak of 999 disables the parent-flag filter; any other value must equal the
            // item's OYAK flag.
            state.SkipCode = dOyak;
            state.FromIndex = tPoint;
            state.ToIndex = dCalcMaxB;
            state.MemoryMode = UseMemory;
            SeikTable Seik = null;
            ItemTable Head = null;
            state.BaseTime = default(TTimeRc);
            state.FlatTime = default(TTimeRc);
            state.RateTime = default(TTimeRc);
            TSeikRc s = new TSeikRc(0);
            state.Bumo = "";
            state.Seik = new TSeikRc(0);
            state.Sect = default(TSectRc);
            TItemMemoryRc r = default(TItemMemoryRc);
            string oyakCondition;
            int i;
            TSectRc Sect = default(TSectRc);
            state.ProcessedBumos = new List<string>();

            state.FlushAction = state.CalculateTimes;
            Action<TSeikRc, string> AddToFukaList = state.ApplyVendorTimes;

            Seik = new SeikTable();
            Head = new ItemTable();
            state.TimeRows = new TimeBusiness();
            state.FlatRows = new TimeBusiness();
            state.JikaRows = new ProcessTimeTable();
            state.SectStore = new SectionTable();
            state.SeikRows = new SeikTable();

            if (state.MemoryMode == 1 && AppGlobals.GottenMemorySeik)
            {
                for (i = 0; i < memoryCache.SeikMemory.Index0.Count; i++)
                {
                    memoryCache.SeikMemory.CatchSeikMemory(i, out s);
                    if (s.SKubu == 0)
                    {
                        if (!FukaOrgValList.ContainsKey(s.Bumo))
                        {
                            FukaOrgValList.Add(s.Bumo, new decimal[state.ToIndex + 1]);
                        }
                        if (state.MemoryMode == 1 && AppGlobals.GottenMemorySect)
                        {
                            memoryCache.SectMemory.GetSectMemory(s.Bumo, out Sect);
                        }
                        else if (state.SectStore.GetSQL("select BUMO,DOFLAT from " + AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(s.Bumo), false, null))
                        {
                            Sect.DoFlat = state.SectStore.DoFlat;
                        }
                        else
                        {
                            Sect.DoFlat = 0;
                        }
                        if (Sect.DoFlat != 0)
                        {
                            if (state.MemoryMode == 1 && AppGlobals.GottenMemoryItem)
                            {
                                memoryCache.ItemMemory.GetItemMemory(s.Code, s.Bumo, out r);
                            }
                            else
                            {
                                // A row is skipped by continue when the head and item records are
                                // not found.
                                if (!Head.GetSQL("select h.OYAK,h.DOSEIBAN,i.FIXLEVEL from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i where h.CODE=" + Database.MojiIns(s.Code)
                                    + " and i.CODE=" + Database.MojiIns(s.Code) + " and BUMO=" + Database.MojiIns(s.Bumo), false, null))
                                {
                                    continue;
                                }
                                r.ParentFlag = Head.ParentFlag;
                                r.DoSeiban = Head.DoSeiban;
                                r.FixLevel = Head.FixLevel;
                            }
                            // A row passes when the parent flag matches (or dOyak is 999),
                            // FixLevel is 0 or above dFixlevel, and DoSeiban is in f0_SeibanSet.
                            // For example, with dFixlevel=2, FixLevel 3 passes and FixLevel 2 does
                            // not.
                            if (state.SkipCode == 999 || r.ParentFlag == state.SkipCode)
                            {
                                if (r.FixLevel == 0 || r.FixLevel > dFixlevel)
                                {
                                    if (TextExtensions.In(r.DoSeiban, AppGlobals.f0_SeibanSet))
                                    {
                                        AddToFukaList(s, s.Bumo);
                                    }
                                }
                            }
                        }
                    }
                }
                if (TextExtensions.isNotNullBumo(state.Bumo))
                {
                    state.FlushAction();
                }
            }
            else
            {
                // For 999 the OYAK filter is left out of the SQL, which matches the memory path.
                if (state.SkipCode == 999)
                {
                    oyakCondition = "";
                }
                else
                {
                    oyakCondition = " and n.OYAK=" + state.SkipCode.ToString();
                }
                // Ordered by BUMO, so the rows of one bumo arrive together before the single final
                // flush; only the first row's bumo gets an array here.
                if (Seik.GetSQL("select s.* from " + AppStartup.SeikTbl + " s," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n," + AppStartup.SectTbl + " c"
                    + " where s.BUMO=c.BUMO and c.DOFLAT>0 and s.SKUBU=0 and s.CODE=n.CODE and s.CODE=i.CODE and s.BUMO=i.BUMO"
                    + " and (i.FIXLEVEL=0 or i.FIXLEVEL>" + dFixlevel.ToString() + ") and n.DOSEIBAN in(0,1) " + oyakCondition + " Order by s.BUMO", false, null))
                {
                    if (!FukaOrgValList.ContainsKey(Seik.Bumo))
                    {
                        FukaOrgValList.Add(Seik.Bumo, new decimal[state.ToIndex + 1]);
                    }
                    state.Bumo = "";
                    do
                    {
                        AddToFukaList(Seik.All, Seik.Bumo);
                    }
                    while (Seik.Next());
                    if (TextExtensions.isNotNullBumo(state.Bumo))
                    {
                        state.FlushAction();
                    }
                }
            }
            Seik.Free();
            Head.Free();
            state.TimeRows.Free();
            state.FlatRows.Free();
            state.JikaRows.Free();
            state.SectStore.Free();
            state.SeikRows.Free();
        }

        /// <summary>
        /// Deletes every TKUBU=4 time row, such as those SumLoadFixed inserts for DOFLAT sections.
        /// In DevelopMode it returns without deleting.
        /// </summary>
        public void ClearLoad4()
        {
            if ((settings.DevelopMode))
            {
                return;
            }
            Database.ExeSQL("delete from " + AppStartup.TimeTbl + " where TKUBU=4");
        }

        /// <summary>
        /// Returns false at once for sw=0. If any HActTbl row has a null IDATE, sw=1 shows a
        /// message and returns true, other sw values return false, and every such row is pooled as
        /// an error entry. With no such rows, false is returned.
        /// </summary>
        public bool HikiTochuuAri( int sw)
        {
            bool j = false;
            if ((sw == 0))
            {
                return j;
            }
            ActTable s = new ActTable();
            string k;
            if ((s.GetSQL("Select * From " + AppStartup.HActTbl + " Where " + Database.IsNull("IDATE", false), false, null)))
            {
                k = (MessageTranslator.TransMsg(32494) + ("\r\n" + MessageTranslator.TransMsg(32495)));
                switch (sw)
                {
                    case 0:
                        if (Calendar.MsgDlg((MessageTranslator.TransMsg(14648)
                                            + ("\r\n" + (k + ("\r\n\r\n" + MessageTranslator.TransMsg(17294))))), ((System.Drawing.Icon)(null))))
                        {
                            j = true;
                        }
                        break;
                    case 1:
                        Calendar.MsgS(MessageTranslator.TransMsg(14649) + ("\r\n" + k), ((System.Drawing.Icon)(null)), null);
                        j = true;
                        break;
                }
                // The do-while reads the first row without a test because GetSQL returned true.
                // Each entry joins the row's order, process branch, portion and code.
                do
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(14634), MessageTranslator.TransMsg(352) + s.POrder + MessageTranslator.TransMsg(2) + s.ProcessBranch.ToString()
                        + MessageTranslator.TransMsg(3) + s.Portion.ToString() + MessageTranslator.TransMsg(10) + s.Code);
                }
                while ((s.Next()));
            }
            s.Free();
            return j;
        }

        public void AddContAll()
        {

        }

        public bool SetContAll( bool Sw)
        {
            return true;
        }

        /// <summary>
        /// Resets every last-number counter to zero in both settings and AppGlobals, keeping each
        /// pair equal.
        /// </summary>
        public void LastNumOrder0Clear()
        {
            settings.LastNumOrderWork = 0;
            AppGlobals.LastNumOrderWork = 0;
            settings.LastNumOrderSlip = 0;
            AppGlobals.LastNumOrderSlip = 0;
            settings.LastNumOrderGaic = 0;
            AppGlobals.LastNumOrderGaic = 0;
            settings.LastNumOrderCons = 0;
            AppGlobals.LastNumOrderCons = 0;
            settings.LastNumOrderTuika = 0;
            AppGlobals.LastNumOrderTuika = 0;
            settings.LastNumOrderSonota = 0;
            AppGlobals.LastNumOrderSonota = 0;
            settings.LastNumOrderIdou = 0;
            AppGlobals.LastNumOrderIdou = 0;
            settings.LastNumOrderRece = 0;
            AppGlobals.LastNumOrderRece = 0;
            settings.LastNumOrderSrvc = 0;
            AppGlobals.LastNumOrderSrvc = 0;
            settings.LastNumOrderNewSrvc = 0;
            AppGlobals.LastNumOrderNewSrvc = 0;
            settings.LastNumOrderSonotaJ = 0;
            AppGlobals.LastNumOrderSonotaJ = 0;
            settings.LastNumOrderSonotaH = 0;
            AppGlobals.LastNumOrderSonotaH = 0;
            settings.LastNumOrderNyuk = 0;
            AppGlobals.LastNumOrderNyuk = 0;
            settings.LastNumOrderPick = 0;
            AppGlobals.LastNumOrderPick = 0;
            settings.LastNumOrderSeiban = 0;
            AppGlobals.LastNumOrderSeiban = 0;
            settings.LastNumOrderSeibanAuto = 0;
            AppGlobals.LastNumOrderSeibanAuto = 0;
            settings.LastNumOrderHsFc = 0;
            AppGlobals.LastNumOrderHsFc = 0;
            settings.LastNumOrderHaiso = 0;
            AppGlobals.LastNumOrderHaiso = 0;
            settings.LastNumOrderDelv = 0;
            AppGlobals.LastNumOrderDelv = 0;
            settings.LastNumOrderPay = 0;
            AppGlobals.LastNumOrderPay = 0;
            settings.LastNumOrderSky = 0;
            AppGlobals.LastNumOrderSky = 0;
            settings.LastNumOrderZaikAct = 0;
            AppGlobals.LastNumOrderZaikAct = 0;
            settings.LastNumOrderSPick = 0;
            AppGlobals.LastNumOrderSPick = 0;
        }

        public void SetPrinDefKubun()
        {

        }

        public void DelAllTblwithoutCale( bool NoMsg,
                                    bool DeleteCale,
                                    bool DeleteSeik) 
        {
			
        }

        /// <summary>
        /// Returns Substr(str, i, 999), where i is the position of the first digit 1 to 9, which
        /// drops leading zeros and anything before them. For example, "00120" gives "120" and
        /// "AB07" gives "7". With no such digit, i stays 0, so "000" is returned as "000".
        /// </summary>
        public String NumPrts( String str)
        {
            int i = 0;

            for (int c=0;c < str.Length; c++) {
                if (TextExtensions.In(str[c], new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9' }))
                {
                    i = c;
                    break;
                }
            }
            return TextExtensions.Substr(str, i, 999);
        }
    }
}
