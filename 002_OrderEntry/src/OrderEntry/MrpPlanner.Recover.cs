/*
 * Recalculates delay quantities (the RECOVER column of SeikTbl) inside one database transaction.
 * CalcRecover first reads open slips dated today or later and, when the Jyuchuu option is on,
 * receipts. It groups adjacent rows by key and sums their quantities into calendar buckets of
 * TSeikRc records, which go either to the context's upsert delegate or to the in-memory SEIK
 * store. It then resets RECOVER, inserts any missing SEIK rows for past-due slips, receipts and
 * HikiTbl rows, and sets RECOVER from SQL sums of KVOL minus the actual quantity. The
 * RecoveryContext's JoinClause and SuffixClause are rewritten before each SQL group to add the
 * optional PLANTID filter.
 */
using System;
using System.Linq;
using System.Globalization; 
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 遅れ再計算
    /// </summary>
    public partial class MrpPlanner
    {
        /// <summary>
        /// 遅れ再計算
        /// </summary>
        /// <param name="ddOkureoMinai">遅れを無視する</param>
        /// <returns></returns>
        public bool CalcRecover(bool ddOkureoMinai)
        {
            // The context holds the SQL fragments that every query stage below shares. It also
            // supplies UpsertWithHokan, so Owner must point back to this planner before the
            // delegate is used.
            RecoveryContext context = new RecoveryContext();
            context.Owner = this;
            int num;
            string text = "";
            string text2 = "";
            context.JoinClause = "";
            context.SuffixClause = "";
            string text5;
            string text6 = "";
            // DecimalCache is filled only for keys it does not yet hold (see the second slip
            // query). Clearing it here stops entries from an earlier run from shadowing this run's
            // LSJITU sums.
            this.DecimalCache.Clear();
            // Every slip group and receipt group is flushed through this delegate. The second
            // argument is 2 for slip groups and 4 for receipt groups; the second slip query writes
            // to memoryStore directly instead.
            Action<TSeikRc, int> upsert = context.UpsertWithHokan;
            bool flag = false;
            // With a plant selected, the slip queries join the head table as n and keep only codes
            // whose PLANTID is the given plant or the literal "ALL". Without a plant, both
            // fragments are empty and the queries run unfiltered.
            if (TextExtensions.isNotNull(this.Options.PlantID))
            {
                context.JoinClause = " ," + AppStartup.HeadTbl + " n";
                context.SuffixClause = " and s.CODE=n.CODE and (PLANTID=" + this.database.MojiIns(this.Options.PlantID) + " or PLANTID=" + this.database.MojiIns("ALL") + ")";
            }
            else
            {
                context.JoinClause = "";
                context.SuffixClause = "";
            }
            // Application.DoEvents processes pending window messages. This keeps the UI responsive
            // between the long database stages; the same call recurs before each later stage.
            System.Windows.Forms.Application.DoEvents();
            bool result;
            try
            {
                // All reads and writes below share this transaction. Every exit path ends it:
                // EndTrans on success and on cancellation, RBTransErr in the catch block.
                this.database.BeginTrans(MessageTranslator.TransMsg(2579), false);
                bool flag2;
                DataRowEditor rows = new DataRowEditor();
                // Reads open slips dated today or later whose TJITU is not 0 (checked through
                // NotEqOrNull), with DOSEIBAN 0 or 1, HAND=0 and KBAN=0. The ORDER BY on CODE,
                // BUMO, NEXTBUMO keeps rows with the same key adjacent, and the control-break loop
                // below depends on that order. Changing it would split one key into several
                // flushed groups.
                if(rows.GetSQL(string.Concat(new string []
                {
                    "select s.CODE,s.NDATE,s.TJITU,s.BUMO,s.HOKAN,s.NEXTBUMO from ",
                    AppStartup.SlipTbl,
                    " s",
                    context.JoinClause,
                    " Where s.NDATE>=",
                    this.database.MojiIns(AppGlobals.Today19S),
                    " and ",
                    AppStartup.LedgerDb.NotEqOrNull("s.TJITU", "0"),
                    " and s.DOSEIBAN in(0,1)  and HAND=0 and s.KBAN=0 ",
                    context.SuffixClause,
                    " Order by s.CODE,s.BUMO,s.NEXTBUMO"
                }), false, null))
                {
                    // The accumulator starts blank, so the first row enters the key-change branch
                    // and flushes this empty record before real data is loaded.
                    TSeikRc ttsk = new TSeikRc(0);
                    do
                    {
                        // A change in any of the three key fields closes the current group. The
                        // finished record is passed to upsert with 2 before the accumulator is
                        // reset for the new key.
                        if(ttsk.Code != rows.Code || ttsk.Bumo != rows.Bumo || ttsk.NextBumo != rows.NextBumo)
                        {
                            upsert(ttsk, 2);
                            // Cancellation is checked only at group boundaries. It ends the
                            // transaction instead of rolling back, clears the shared __Continue
                            // flag, and returns flag, which is still false here.
                            if(AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
                            {
                                this.database.EndTrans(MessageTranslator.TransMsg(2579));
                                MrpPlanner.__Continue = false;
                                result = flag;
                                return result;
                            }
                            ttsk.Clear(0);
                            ttsk.Code = rows.Code;
                            ttsk.Bumo = rows.Bumo;
                            ttsk.NextBumo = rows.NextBumo;
                            // HOKAN is kept only for codes whose GetDoFukusuu value is in
                            // MultiHikiSet. For other codes the record keeps the HOKAN left by
                            // Clear(0), so those groups are not split by storage location.
                            if(TextExtensions.In(this.database.GetDoFukusuu(ttsk.Code), AppGlobals.MultiHikiSet))
                            {
                                ttsk.Hokan = rows.Hokan;
                            }
                        }
                        // The calendar maps the slip date to a bucket index, and the quantity is
                        // added into PV at that index. For example, two rows with the same key
                        // whose dates both map to bucket 3, with quantities 5 and 7, leave PV[3] =
                        // 12.
                        num = this.Calendar.CaleFindNr(rows.NDate, -1, out flag2);
                        ttsk.PV[num] = ttsk.PV[num] + rows.ActualQuantity;
                    }while(rows.Next());
                    // The last group never meets a key change inside the loop, so it is flushed
                    // here.
                    upsert(ttsk, 2);
                }
                // Sums slips per CODE, NDATE, BUMO, HOKAN and NEXTBUMO. The TJITU column takes
                // KVOL for LINKSLIP=1 rows and TJITU otherwise, while LSJITU is always the plain
                // TJITU sum. Only rows where KVOL equals TJITU, or LINKSLIP=1, qualify.
                if(rows.GetSQL(string.Concat(new string []
                {
                    "select s.CODE,s.NDATE,sum(case when s.LINKSLIP=1 then s.KVOL else s.TJITU end) as TJITU,sum(s.TJITU) as LSJITU ,s.BUMO,s.HOKAN,s.NEXTBUMO from ",
                    AppStartup.SlipTbl,
                    " s",
                    context.JoinClause,
                    " Where s.NDATE>=",
                    this.database.MojiIns(AppGlobals.Today19S),
                    " and s. DOSEIBAN in(0,1)  and (s.KVOL=s.TJITU or s.LINKSLIP=1) and HAND=0 and s.KBAN=0 ",
                    context.SuffixClause,
                    " group by s.CODE,s.NDATE,s.BUMO,s.HOKAN,s.NEXTBUMO Order by s.CODE,s.BUMO,s.NEXTBUMO"
                }), false, null))
                {
                    // These groups go to memoryStore.SeikMemory rather than through upsert, and
                    // each one is tagged with SKubu 10 when its key starts.
                    TSeikRc ttsk2_ = new TSeikRc(0);
                    do
                    {
                        if(ttsk2_.Code != rows.Code || ttsk2_.Bumo != rows.Bumo || ttsk2_.NextBumo != rows.NextBumo)
                        {
                            // Skips storing the blank starting record, which has no Code, on the
                            // first key change.
                            if(TextExtensions.isNotNull(ttsk2_.Code))
                            {
                                this.memoryStore.SeikMemory.PutSeikMemory(ttsk2_);
                            }
                            if(AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
                            {
                                this.database.EndTrans(MessageTranslator.TransMsg(2579));
                                MrpPlanner.__Continue = false;
                                result = flag;
                                return result;
                            }
                            ttsk2_.Clear(0);
                            ttsk2_.Code = rows.Code;
                            ttsk2_.Bumo = rows.Bumo;
                            ttsk2_.NextBumo = rows.NextBumo;
                            ttsk2_.SKubu = 10;
                            if(TextExtensions.In(this.database.GetDoFukusuu(ttsk2_.Code), AppGlobals.MultiHikiSet))
                            {
                                ttsk2_.Hokan = rows.Hokan;
                            }
                        }
                        // The key concatenates Code, Bumo, NextBumo and NDate but not HOKAN, which
                        // the query also groups by. When several HOKAN rows share one key, only
                        // the first row's LSJITU is kept.
                        if(!this.DecimalCache.ContainsKey(rows.Code + rows.Bumo + rows.NextBumo + rows.NDate))
                        {
                            this.DecimalCache.Add(rows.Code + rows.Bumo + rows.NextBumo + rows.NDate, rows.GetDcm("LSJITU"));
                        }
                        num = this.Calendar.CaleFindNr(rows.NDate, -1, out flag2);
                        ttsk2_.PV[num] = ttsk2_.PV[num] + rows.ActualQuantity;
                    }while(rows.Next());
                    // Stores the final group that the loop left open.
                    this.memoryStore.SeikMemory.PutSeikMemory(ttsk2_);
                }
                // Both slip queries reused the same DataRowEditor, so it is released only after
                // the second one.
                rows.Free();
                if(AppGlobals.GottenMemorySeik)
                {
                    // Runs only when AppGlobals.GottenMemorySeik is set, and passes both the
                    // current and the Org SEIK memory stores to DeleteSeikSusumi.
                    this.memoryStore.SeikMemory.DeleteSeikSusumi(this.memoryStore.SeikMemory, this.memoryStore.OrgSeikMemory);
                }
                System.Windows.Forms.Application.DoEvents();
                // The receipt stage runs only when the Jyuchuu option is enabled.
                if(AppStartup.Opt.Jyuchuu)
                {
                    if(TextExtensions.isNotNull(this.Options.PlantID))
                    {
                        // The first receipt query names only ItemTbl in its FROM clause, so
                        // JoinClause must add ReceTbl as r in both branches. With a plant
                        // selected, it also adds the head table as n, and the PLANTID columns are
                        // qualified as n.PLANTID.
                        context.JoinClause = "," + AppStartup.ReceTbl + " r," + AppStartup.HeadTbl + " n";
                        context.SuffixClause = " and r.CODE=n.CODE and (n.PLANTID=" + this.database.MojiIns(this.Options.PlantID) + " or n.PLANTID=" + this.database.MojiIns("ALL") + ")";
                    }
                    else
                    {
                        context.JoinClause = "," + AppStartup.ReceTbl + " r";
                        context.SuffixClause = "";
                    }
                    // A single accumulator serves both receipt queries below.
                    TSeikRc ttsk3;
                    DataRowEditor rows2 = new DataRowEditor();
                    ttsk3 = new TSeikRc(0);
                    // Reads receipts dated today or later with TJITU or TJITUM not 0, SLEVEL 0 or
                    // 3, HCTENKANRI=0 and DOFUKUSUU 4 or 5. Item and receipt are matched on CODE
                    // and HOKAN, and the rows are ordered by CODE, item BUMO and HOKAN for the
                    // control break.
                    if(rows2.GetSQL(string.Concat(new string []
                    {
                        "select r.CODE,HDATE,TJITU,TJITUM,r.HOKAN,r.DOFUKUSUU,i.BUMO from ",
                        AppStartup.ItemTbl,
                        " i",
                        context.JoinClause,
                        " Where r.HDATE>=",
                        this.database.MojiIns(AppGlobals.Today19S),
                        " and (",
                        AppStartup.LedgerDb.NotEqOrNull("TJITU", "0"),
                        " or ",
                        AppStartup.LedgerDb.NotEqOrNull("TJITUM", "0"),
                        ") and (SLEVEL=0 or SLEVEL=3) and HCTENKANRI=0 and r.CODE=i.CODE and i.HOKAN=r.HOKAN and r.DOFUKUSUU in (4,5)",
                        context.SuffixClause,
                        " Order by r.CODE,i.BUMO,r.HOKAN"
                    }), false, null))
                    {
                        do
                        {
                            if(ttsk3.Code != rows2.Code || ttsk3.Bumo != rows2.Bumo || ttsk3.Hokan != rows2.Hokan)
                            {
                                upsert(ttsk3, 4);
                                if(AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
                                {
                                    this.database.EndTrans(MessageTranslator.TransMsg(2579));
                                    MrpPlanner.__Continue = false;
                                    result = flag;
                                    return result;
                                }
                                ttsk3.Clear(0);
                                ttsk3.Code = rows2.Code;
                                ttsk3.Bumo = rows2.Bumo;
                                ttsk3.Hokan = rows2.Hokan;
                                // Bumo and NextBumo are replaced by the out values that
                                // GetBumoNextBumoFromHokan derives from the code, HOKAN and
                                // DoMultiplicity. This overwrites the Bumo copied just above.
                                this.database.GetBumoNextBumoFromHokan(ttsk3.Code, ttsk3.Hokan, rows2.DoMultiplicity, out ttsk3.Bumo, out ttsk3.NextBumo);
                            }
                            num = this.Calendar.CaleFindNr(rows2.HDate, -1, out flag2);
                            // TJITUM takes precedence whenever it is nonzero. For example,
                            // ActualQuantityM 0 with ActualQuantity 8 adds 8, while
                            // ActualQuantityM 3 adds 3 whatever ActualQuantity holds.
                            if(rows2.ActualQuantityM == 0m)
                            {
                                ttsk3.PV[num] = ttsk3.PV[num] + rows2.ActualQuantity;
                            }
                            else
                            {
                                ttsk3.PV[num] = ttsk3.PV[num] + rows2.ActualQuantityM;
                            }
                        }while(rows2.Next());
                        // Flushes the last receipt group of the DOFUKUSUU 4/5 query.
                        upsert(ttsk3, 4);
                    }
                    // Handles DOFUKUSUU 0 to 3, where the item row must be the head's MAINBUMO.
                    // Groups break on CODE alone, and each group uses MAINBUMO as Bumo and the
                    // NotNextBumo constant as NextBumo.
                    if(rows2.GetSQL(string.Concat(new string []
                    {
                        "select r.CODE,HDATE,TJITU,TJITUM,n.MAINBUMO from ",
                        AppStartup.ReceTbl,
                        " r,",
                        AppStartup.ItemTbl,
                        " i,",
                        AppStartup.HeadTbl,
                        " n Where HDATE>=",
                        this.database.MojiIns(AppGlobals.Today19S),
                        " and (",
                        AppStartup.LedgerDb.NotEqOrNull("TJITU", "0"),
                        " or ",
                        AppStartup.LedgerDb.NotEqOrNull("TJITUM", "0"),
                        ") and (SLEVEL=0 or SLEVEL=3) and HCTENKANRI=0 and r.CODE=i.CODE and n.CODE=r.CODE and i.BUMO=n.MAINBUMO and r.DOFUKUSUU in (0,1,2,3)",
                        context.SuffixClause,
                        " Order by r.CODE,n.MAINBUMO"
                    }), false, null))
                    {
                        do
                        {
                            if(ttsk3.Code != rows2.Code)
                            {
                                upsert(ttsk3, 4);
                                if(AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
                                {
                                    this.database.EndTrans(MessageTranslator.TransMsg(2579));
                                    MrpPlanner.__Continue = false;
                                    result = flag;
                                    return result;
                                }
                                ttsk3.Clear(0);
                                ttsk3.Code = rows2.Code;
                                ttsk3.Bumo = rows2.MainBumo;
                                ttsk3.NextBumo = AppGlobals.NotNextBumo;
                            }
                            num = this.Calendar.CaleFindNr(rows2.HDate, -1, out flag2);
                            // Uses the same rule as above: TJITUM when it is nonzero, TJITU
                            // otherwise.
                            if(rows2.ActualQuantityM == 0m)
                            {
                                ttsk3.PV[num] = ttsk3.PV[num] + rows2.ActualQuantity;
                            }
                            else
                            {
                                ttsk3.PV[num] = ttsk3.PV[num] + rows2.ActualQuantityM;
                            }
                        }while(rows2.Next());
                        upsert(ttsk3, 4);
                    }
                    // Releases the receipt reader after both receipt queries have run.
                    rows2.Free();
                }
                System.Windows.Forms.Application.DoEvents();
                TSQLType sqlType;
                // Chooses the null-safe sum for the database dialect. SQLType1 uses COALESCE and
                // SQLType0 uses DECODE, and both give 0 instead of null when no rows match. For
                // any other SQLType, text and text2 stay empty.
                if((sqlType = this.database.SQLType) != TSQLType.SQLType1)
                {
                    if(sqlType == TSQLType.SQLType0)
                    {
                        text = "DECODE(sum(KVOL-TJITU),null,0,sum(KVOL-TJITU))";
                        text2 = "DECODE(sum(KVOL-TJITUM),null,0,sum(KVOL-TJITUM))";
                    }
                }
                else
                {
                    text = "COALESCE(sum(KVOL-TJITU),0)";
                    text2 = "COALESCE(sum(KVOL-TJITUM),0)";
                }
                AppStartup.Counter.CMsg("Calculate Delay");
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(2550), true);
                System.Windows.Forms.Application.DoEvents();
                // Here JoinClause becomes a correlated CODE IN filter on SeikTbl, not a table
                // join, because it is appended directly to the WHERE clause of the reset below.
                if(TextExtensions.isNotNull(this.Options.PlantID))
                {
                    context.JoinClause = " and CODE in(Select CODE from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.SeikTbl + ".CODE and (PLANTID=" + this.database.MojiIns(this.Options.PlantID) + " or PLANTID=" + this.database.MojiIns("ALL") + "))";
                    context.SuffixClause = "";
                }
                else
                {
                    context.JoinClause = "";
                    context.SuffixClause = "";
                }
                // Resets RECOVER to 0 for SKUBU 0, 3 and 6 rows (within the plant when one is
                // set). The later updates only touch rows that match their EXISTS clauses, so
                // without this reset, rows with no remaining delay would keep values from an
                // earlier run.
                this.database.ExeSQL("update " + AppStartup.SeikTbl + " Set RECOVER=0 " + this.database.SetInputDate(false) + "where (SKUBU=0 or SKUBU=3 or SKUBU=6)" + context.JoinClause);
                AppStartup.Counter.CMsg("Get Slip");
                System.Windows.Forms.Application.DoEvents();
                // SuffixClause was emptied above, so with a plant selected it becomes just the
                // unqualified PLANTID filter. The head table n in the insert below supplies that
                // column.
                if(TextExtensions.isNotNull(this.Options.PlantID))
                {
                    context.SuffixClause = context.SuffixClause + " and (PLANTID=" + this.database.MojiIns(this.Options.PlantID) + " or PLANTID=" + this.database.MojiIns("ALL") + ")";
                }
                else
                {
                    context.JoinClause = "";
                    context.SuffixClause = "";
                }
                // Adds one SKUBU 0 row per distinct CODE, BUMO and NEXTBUMO that has past-due
                // slips (NDATE before today) where TJITU differs from KVOL, the item NOKANRI is 0
                // or 2, and the WhereStrNoSeiban condition on n holds. The NOT EXISTS clause skips
                // keys that already have a SKUBU 0 row, so repeated runs do not duplicate them.
                this.database.ExeSQL_for_InsertWithUserSql(string.Concat(new string []
                {
                    "Insert into ",
                    AppStartup.SeikTbl,
                    " (CODE,SKUBU,BUMO,NEXTBUMO",
                    this.database.DateUserStr(false),
                    ") Select Distinct i.CODE,0,s.BUMO,s.NEXTBUMO",
                    this.database.DateUserVal(false),
                    " from ",
                    AppStartup.SlipTbl,
                    " s,",
                    AppStartup.HeadTbl,
                    " n,",
                    AppStartup.ItemTbl,
                    " i Where s.NDATE<",
                    this.database.MojiIns(AppGlobals.Today19S),
                    " and ",
                    WhereStrNoSeiban("n"),
                    " and s.KBAN=0 and s.HAND=0 and ",
                    AppStartup.LedgerDb.NotEqOrNull("s.TJITU", "s.KVOL"),
                    " and i.CODE=s.CODE and n.CODE=s.CODE and i.BUMO=s.BUMO and i.NOKANRI in(0,2) ",
                    context.SuffixClause,
                    " and(not Exists(Select CODE,SKUBU,BUMO,NEXTBUMO from ",
                    AppStartup.SeikTbl,
                    " Where s.CODE=",
                    AppStartup.SeikTbl,
                    ".CODE and s.BUMO=",
                    AppStartup.SeikTbl,
                    ".BUMO and ",
                    AppStartup.SeikTbl,
                    ".SKUBU=0 and ",
                    AppStartup.SeikTbl,
                    ".NEXTBUMO=s.NEXTBUMO ))"
                }), true);
                // The update below aliases SlipTbl as s, so the plant filter is rebuilt to join n
                // on s.CODE. Without a plant, both fragments are still empty from the branch
                // above.
                if(TextExtensions.isNotNull(this.Options.PlantID))
                {
                    context.JoinClause = "," + AppStartup.HeadTbl + " n";
                    context.SuffixClause = " and n.CODE=s.CODE and (n.PLANTID=" + this.database.MojiIns(this.Options.PlantID) + " or n.PLANTID=" + this.database.MojiIns("ALL") + ")";
                }
                // When delays are to be ignored, the slip-based RECOVER update is skipped and a
                // log line is written instead. SKUBU 0 rows then keep the 0 from the reset.
                if(ddOkureoMinai)
                {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(21402), true);
                }
                else
                {
                    // Sets RECOVER on SKUBU 0 rows to the sum of KVOL−TJITU over past-due slips
                    // with TJITU<KVOL and the same CODE, BUMO and NEXTBUMO. For example, slips
                    // (KVOL 10, TJITU 4) and (KVOL 5, TJITU 5) give 6, because only the first
                    // qualifies. The EXISTS clause limits the update to rows that have at least
                    // one such slip.
                    this.database.ExeSQL(string.Concat(new string []
                    {
                        "update ",
                        AppStartup.SeikTbl,
                        " Set RECOVER=(select ",
                        text,
                        " from ",
                        AppStartup.SlipTbl,
                        " s",
                        context.JoinClause,
                        " where s.NDATE<",
                        this.database.MojiIns(AppGlobals.Today19S),
                        " and s.KBAN=0 and s.HAND=0 and s.DOSEIBAN in(0,1)  and s.TJITU<s.KVOL and s.CODE=",
                        AppStartup.SeikTbl,
                        ".CODE and s.BUMO=",
                        AppStartup.SeikTbl,
                        ".BUMO and s.NEXTBUMO=",
                        AppStartup.SeikTbl,
                        ".NEXTBUMO ",
                        context.SuffixClause,
                        ")",
                        this.database.SetInputDate(false),
                        " Where SKUBU=0  and exists(select s.CODE from " + AppStartup.SlipTbl + " s", context.JoinClause + " Where s.NDATE<",
                        this.database.MojiIns(AppGlobals.Today19S),
                        " and s.KBAN=0 and s.HAND=0 and s.TJITU<s.KVOL and s.CODE=",
                        AppStartup.SeikTbl,
                        ".CODE and s.BUMO=",
                        AppStartup.SeikTbl,
                        ".BUMO and s.NEXTBUMO=",
                        AppStartup.SeikTbl,
                        ".NEXTBUMO ",
                        context.SuffixClause,
                        ")"
                    }));
                }
                // This is the second cancellation point. It ends the transaction and returns false
                // without running the receipt and HikiTbl stages.
                if(AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
                {
                    this.database.EndTrans(MessageTranslator.TransMsg(2579));
                    MrpPlanner.__Continue = false;
                    result = flag;
                }
                else
                {
                    if(AppStartup.Opt.Jyuchuu)
                    {
                        AppStartup.Counter.CMsg("Get Rece");
                        System.Windows.Forms.Application.DoEvents();
                        // These receipt statements name their tables themselves, so only
                        // SuffixClause is used. Its PLANTID column is unqualified and resolves
                        // through the head table n where one is joined.
                        if(TextExtensions.isNotNull(this.Options.PlantID))
                        {
                            context.SuffixClause = " and (PLANTID=" + this.database.MojiIns(this.Options.PlantID) + " or PLANTID=" + this.database.MojiIns("ALL") + ")";
                        }
                        else
                        {
                            context.JoinClause = "";
                            context.SuffixClause = "";
                        }
                        // Inserts SKUBU 3 rows for DOFUKUSUU 3 receipts, one per distinct item
                        // CODE, BUMO, NEXTBUMO and HOKAN with a non-null NEXTBUMO. The LEFT JOIN
                        // with the null check on s.CODE keeps only keys with no SKUBU 3 row yet
                        // for that CODE, HOKAN and NEXTBUMO.
                        text5 = string.Concat(new string []
                        {
                            "Insert into ",
                            AppStartup.SeikTbl,
                            " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN",
                            this.database.DateUserStr(false),
                            ") select a.CODE,3,a.BUMO,a.NEXTBUMO,a.HOKAN",
                            this.database.DateUserVal(false),
                            " from (select distinct i.CODE,i.BUMO,i.NEXTBUMO,i.HOKAN from ",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.ReceTbl,
                            " r "
                        });
                        text5 = text5 + " where NOKANRI in(0,2) and " + WhereStrNoSeiban("r") + " and r.DOFUKUSUU=3 and r.CODE=i.CODE and i.HOKAN=r.HOKAN and " + this.database.IsNotNull("i.NEXTBUMO", false) + ") a \r\n left join  " + AppStartup.SeikTbl + " s on (s.CODE=a.CODE)and(s.SKUBU=3)and(s.HOKAN=a.HOKAN)and(s.NEXTBUMO=a.NEXTBUMO) where " + this.database.IsNull("s.CODE", false);
                        this.database.ExeSQL_for_InsertWithUserSql(text5, true);
                        // Inserts SKUBU 3 rows for DOFUKUSUU 4 and 5 receipts, taking HOKAN from
                        // the receipt. The existence test here matches on CODE, BUMO and NEXTBUMO
                        // instead of HOKAN.
                        this.database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + this.database.DateUserStr(false) + ") select distinct i.CODE,3,i.BUMO,i.NEXTBUMO,r.HOKAN" + this.database.DateUserVal(false) + " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n," + AppStartup.ReceTbl + "\r\n r where NOKANRI in(0,2) and " + WhereStrNoSeiban("n") + " and r.DOFUKUSUU in (4,5) and r.CODE=i.CODE and i.HOKAN=r.HOKAN and " + this.database.IsNotNull("i.NEXTBUMO", false) + "\r\n and not Exists(select CODE from " + AppStartup.SeikTbl + " where (CODE=i.CODE)and(SKUBU=3)and(BUMO=i.BUMO)and(NEXTBUMO=i.NEXTBUMO))", true);
                        // For DOFUKUSUU 0 to 2, the SKUBU 3 row uses the head's MAINBUMO as BUMO
                        // and the NotNextBumo constant as NEXTBUMO, matching the keys built by the
                        // second receipt query above.
                        this.database.ExeSQL_for_InsertWithUserSql(string.Concat(new string []
                        {
                            "Insert into ",
                            AppStartup.SeikTbl,
                            " (CODE,SKUBU,BUMO,NEXTBUMO",
                            this.database.DateUserStr(false),
                            ") select distinct i.CODE,3,n.MAINBUMO,",
                            this.database.MojiIns(AppGlobals.NotNextBumo),
                            this.database.DateUserVal(false),
                            " from ",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n,",
                            AppStartup.ReceTbl,
                            "\r\n r where NOKANRI in(0,2) and ",
                            WhereStrNoSeiban("n"),
                            " and r.DOFUKUSUU in (0,1,2) and r.CODE=i.CODE and i.CODE=n.CODE  and i.BUMO=n.MAINBUMO           \r\n and not Exists(select CODE from ",
                            AppStartup.SeikTbl,
                            " where (CODE=i.CODE)and(SKUBU=3)and(NEXTBUMO=",
                            this.database.MojiIns(AppGlobals.NotNextBumo),
                            ") and (BUMO=n.MAINBUMO))"
                        }), true);
                        // Sets RECOVER on SKUBU 3 rows from past-due receipts that have no TJITUM
                        // (TJITUM=0) and TJITU<KVOL, matched on HOKAN for DOFUKUSUU 3, 4 and 5.
                        // These plain assignments must run before the two RECOVER+ updates below,
                        // which add to the value set here.
                        this.database.ExeSQL(string.Concat(new string []
                        {
                            "update ",
                            AppStartup.SeikTbl,
                            " Set RECOVER=          (select ",
                            text,
                            " from ",
                            AppStartup.ReceTbl,
                            " r,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n where r.HDATE<",
                            this.database.MojiIns(AppGlobals.Today19S),
                            " and r.TJITU<r.KVOL  and r.TJITUM=0  and (r.SLEVEL=0 or r.SLEVEL=3) and i.HCTENKANRI=0 and r.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and r.CODE=n.CODE and ",
                            AppStartup.SeikTbl,
                            ".HOKAN=r.HOKAN   and i.CODE=r.CODE and i.HOKAN=r.HOKAN  and r.DOFUKUSUU in (3,4,5)",
                            context.SuffixClause,
                            ")",
                            this.database.SetInputDate(false),
                            " Where SKUBU=3  and exists(select r.CODE from ",
                            AppStartup.ReceTbl,
                            " r,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n Where r.HDATE<",
                            this.database.MojiIns(AppGlobals.Today19S),
                            " and r.TJITU<r.KVOL  and r.TJITUM=0  and (r.SLEVEL=0 or r.SLEVEL=3) and i.HCTENKANRI=0 and r.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and r.CODE=n.CODE and ",
                            AppStartup.SeikTbl,
                            ".HOKAN=r.HOKAN   and i.CODE=r.CODE and i.HOKAN=r.HOKAN    and r.DOFUKUSUU in (3,4,5)",
                            context.SuffixClause,
                            ")"
                        }));
                        // Same as the previous update, but for DOFUKUSUU 0 to 2, where the SEIK
                        // row is matched on the head's MAINBUMO instead of HOKAN.
                        this.database.ExeSQL(string.Concat(new string []
                        {
                            "update ",
                            AppStartup.SeikTbl,
                            " Set RECOVER=          (select ",
                            text,
                            " from ",
                            AppStartup.ReceTbl,
                            " r,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n where r.HDATE<",
                            this.database.MojiIns(AppGlobals.Today19S),
                            " and r.TJITU<r.KVOL  and r.TJITUM=0  and (r.SLEVEL=0 or r.SLEVEL=3) and i.HCTENKANRI=0 and r.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and r.CODE=n.CODE and ",
                            AppStartup.SeikTbl,
                            ".BUMO=n.MAINBUMO and i.CODE=r.CODE and i.BUMO=n.MAINBUMO  and r.DOFUKUSUU in (0,1,2)",
                            context.SuffixClause,
                            ")",
                            this.database.SetInputDate(false),
                            " Where SKUBU=3  and exists(select r.CODE from ",
                            AppStartup.ReceTbl,
                            " r,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n Where r.HDATE<",
                            this.database.MojiIns(AppGlobals.Today19S),
                            " and r.TJITU<r.KVOL  and r.TJITUM=0  and (r.SLEVEL=0 or r.SLEVEL=3) and i.HCTENKANRI=0 and r.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and r.CODE=n.CODE and ",
                            AppStartup.SeikTbl,
                            ".BUMO=n.MAINBUMO and i.CODE=r.CODE and i.BUMO=n.MAINBUMO  and r.DOFUKUSUU in (0,1,2)",
                            context.SuffixClause,
                            ")"
                        }));
                        // Adds the TJITUM-based outstanding sum (KVOL−TJITUM for receipts whose
                        // TJITUM is nonzero and below KVOL) to the value set above. This handles
                        // receipts that the TJITUM=0 updates excluded, matched on HOKAN.
                        this.database.ExeSQL(string.Concat(new string []
                        {
                            "update ",
                            AppStartup.SeikTbl,
                            " Set RECOVER=RECOVER+(select ",
                            text2,
                            " from ",
                            AppStartup.ReceTbl,
                            " r,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n where r.HDATE<",
                            this.database.MojiIns(AppGlobals.Today19S),
                            " and r.TJITUM<r.KVOL and ",
                            AppStartup.LedgerDb.NotEqOrNull("r.TJITUM", "0"),
                            "  and (r.SLEVEL=0 or r.SLEVEL=3) and i.HCTENKANRI=0 and r.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and r.CODE=n.CODE and ",
                            AppStartup.SeikTbl,
                            ".HOKAN=r.HOKAN   and i.CODE=r.CODE and i.HOKAN=r.HOKAN    and r.DOFUKUSUU in (3,4,5)",
                            context.SuffixClause,
                            ")",
                            this.database.SetInputDate(false),
                            " Where SKUBU=3  and exists(select r.CODE from ",
                            AppStartup.ReceTbl,
                            " r,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n Where r.HDATE<",
                            this.database.MojiIns(AppGlobals.Today19S),
                            " and r.TJITUM<r.KVOL and ",
                            AppStartup.LedgerDb.NotEqOrNull("r.TJITUM", "0"),
                            "  and (r.SLEVEL=0 or r.SLEVEL=3) and i.HCTENKANRI=0 and r.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and r.CODE=n.CODE and ",
                            AppStartup.SeikTbl,
                            ".HOKAN=r.HOKAN   and i.CODE=r.CODE and i.HOKAN=r.HOKAN    and r.DOFUKUSUU in (3,4,5)",
                            context.SuffixClause,
                            ")"
                        }));
                        // Adds the TJITUM-based outstanding sum for DOFUKUSUU 0 to 2 receipts,
                        // matched on MAINBUMO, mirroring the update above.
                        this.database.ExeSQL(string.Concat(new string []
                        {
                            "update ",
                            AppStartup.SeikTbl,
                            " Set RECOVER=RECOVER+(select ",
                            text2,
                            " from ",
                            AppStartup.ReceTbl,
                            " r,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n where r.HDATE<",
                            this.database.MojiIns(AppGlobals.Today19S),
                            " and r.TJITUM<r.KVOL and ",
                            AppStartup.LedgerDb.NotEqOrNull("r.TJITUM", "0"),
                            "  and (r.SLEVEL=0 or r.SLEVEL=3) and i.HCTENKANRI=0 and r.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and r.CODE=n.CODE and ",
                            AppStartup.SeikTbl,
                            ".BUMO=n.MAINBUMO and i.CODE=r.CODE and i.BUMO=n.MAINBUMO  and r.DOFUKUSUU in (0,1,2)",
                            context.SuffixClause,
                            ")",
                            this.database.SetInputDate(false),
                            " Where SKUBU=3  and exists(select r.CODE from ",
                            AppStartup.ReceTbl,
                            " r,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n Where r.HDATE<",
                            this.database.MojiIns(AppGlobals.Today19S),
                            " and r.TJITUM<r.KVOL and ",
                            AppStartup.LedgerDb.NotEqOrNull("r.TJITUM", "0"),
                            "  and (r.SLEVEL=0 or r.SLEVEL=3) and i.HCTENKANRI=0 and r.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and r.CODE=n.CODE and ",
                            AppStartup.SeikTbl,
                            ".BUMO=n.MAINBUMO and i.CODE=r.CODE and i.BUMO=n.MAINBUMO  and r.DOFUKUSUU in (0,1,2)",
                            context.SuffixClause,
                            ")"
                        }));
                    }
                    System.Windows.Forms.Application.DoEvents();
                    // This is the third cancellation point, reached before the HikiTbl stage.
                    if(AppStartup.Counter.Canceled || !MrpPlanner.__Continue)
                    {
                        this.database.EndTrans(MessageTranslator.TransMsg(2579));
                        MrpPlanner.__Continue = false;
                        result = flag;
                    }
                    else
                    {
                        AppStartup.Counter.CMsg("Get Hiki");
                        if(TextExtensions.isNotNull(this.Options.PlantID))
                        {
                            context.SuffixClause = " and (PLANTID=" + this.database.MojiIns(this.Options.PlantID) + " or PLANTID=" + this.database.MojiIns("ALL") + ")";
                        }
                        else
                        {
                            context.JoinClause = "";
                            context.SuffixClause = "";
                        }
                        // text6 is the date filter for HikiTbl rows. When delays are ignored, it
                        // keeps only rows with PDATE before today but NDATE today or later;
                        // otherwise every row with PDATE before today qualifies.
                        if(ddOkureoMinai)
                        {
                            text6 = " h.PDATE<" + this.database.MojiIns(AppGlobals.Today19S) + " and h.NDATE>=" + this.database.MojiIns(AppGlobals.Today19S);
                        }
                        else
                        {
                            text6 = " h.PDATE<" + this.database.MojiIns(AppGlobals.Today19S);
                        }
                        // Adds one SKUBU 6 row per distinct HikiTbl CODE, BUMO and NEXTBUMO where
                        // HAND=0, TJITU differs from KVOL and HIKIKU is not 9, skipping keys that
                        // already have a SKUBU 6 row. The HOKAN backfill below runs only when this
                        // insert reports more than 0 rows.
                        if(this.database.ExeSQL_for_InsertWithUserSql(string.Concat(new string []
                        {
                            "Insert into ",
                            AppStartup.SeikTbl,
                            " (CODE,SKUBU,BUMO,NEXTBUMO",
                            this.database.DateUserStr(false),
                            ") Select Distinct h.CODE,6,h.BUMO,h.NEXTBUMO",
                            this.database.DateUserVal(false),
                            " from ",
                            AppStartup.HikiTbl,
                            " h,",
                            AppStartup.ItemTbl,
                            " i,",
                            AppStartup.HeadTbl,
                            " n Where ",
                            text6,
                            " and h.HAND=0 and ",
                            AppStartup.LedgerDb.NotEqOrNull("h.TJITU", "h.KVOL"),
                            " and i.CODE=h.CODE and i.BUMO=h.BUMO and ",
                            AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9"),
                            "  and i.HCTENKANRI=0 and n.CODE=h.CODE and(not Exists(Select CODE,SKUBU,BUMO,NEXTBUMO from ",
                            AppStartup.SeikTbl,
                            " Where h.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and h.BUMO=",
                            AppStartup.SeikTbl,
                            ".BUMO and h.NEXTBUMO=",
                            AppStartup.SeikTbl,
                            ".NEXTBUMO and ",
                            AppStartup.SeikTbl,
                            ".SKUBU=6 ))"
                        }), true) > 0)
                        {
                            // For codes whose head DOFUKUSUU is 4 or 5, copies HOKAN from the item
                            // matching CODE, BUMO and NEXTBUMO. This has no SKUBU filter, so it
                            // rewrites HOKAN on every SEIK row of those codes.
                            this.database.ExeSQL(string.Concat(new string []
                            {
                                "update ",
                                AppStartup.SeikTbl,
                                " set HOKAN=(Select i.HOKAN from ",
                                AppStartup.ItemTbl,
                                " i where ",
                                AppStartup.SeikTbl,
                                ".CODE=i.CODE and ",
                                AppStartup.SeikTbl,
                                ".BUMO=i.BUMO and ",
                                AppStartup.SeikTbl,
                                ".NEXTBUMO=i.NEXTBUMO)",
                                this.database.SetInputDate(false),
                                " where CODE in (Select CODE from ",
                                AppStartup.HeadTbl,
                                " where DOFUKUSUU in (4,5))"
                            }));
                            // Must follow the previous update. Any row it left with a null HOKAN,
                            // because no item matched, falls back to its NEXTBUMO.
                            this.database.ExeSQL("update " + AppStartup.SeikTbl + " set HOKAN=NEXTBUMO" + this.database.SetInputDate(false) + " where " + this.database.IsNull("HOKAN", false) + " and CODE in (Select CODE from " + AppStartup.HeadTbl + " where DOFUKUSUU in (4,5))");
                            // For DOFUKUSUU 3 codes, the item is matched on CODE and BUMO only,
                            // again across all SEIK rows of those codes.
                            this.database.ExeSQL(string.Concat(new string []
                            {
                                "update ",
                                AppStartup.SeikTbl,
                                " set HOKAN=(Select i.HOKAN from ",
                                AppStartup.ItemTbl,
                                " i where ",
                                AppStartup.SeikTbl,
                                ".CODE=i.CODE and ",
                                AppStartup.SeikTbl,
                                ".BUMO=i.BUMO)",
                                this.database.SetInputDate(false),
                                " where CODE in (Select CODE from ",
                                AppStartup.HeadTbl,
                                " where DOFUKUSUU=3)"
                            }));
                        }
                        // Sets RECOVER on SKUBU 6 rows to the null-safe sum of KVOL−TJITU over
                        // HikiTbl rows selected by text6. abs(TJITU)<abs(KVOL) is the test for an
                        // unfinished row, so rows with negative quantities are measured by size.
                        this.database.ExeSQL(string.Concat(new string []
                        {
                            "update ",
                            AppStartup.SeikTbl,
                            " Set RECOVER=(select ",
                            text,
                            " from ",
                            AppStartup.HikiTbl,
                            " h,",
                            AppStartup.HeadTbl,
                            " n,",
                            AppStartup.ItemTbl,
                            " i where ",
                            text6,
                            " and h.DOSEIBAN in(0,1)  and HAND=0 and abs(TJITU)<abs(KVOL) and h.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and h.BUMO=",
                            AppStartup.SeikTbl,
                            ".BUMO and h.NEXTBUMO=",
                            AppStartup.SeikTbl,
                            ".NEXTBUMO and i.CODE=h.CODE and i.BUMO=h.BUMO and ",
                            AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9"),
                            "  and i.NOKANRI in(0,2) and HCTENKANRI=0 and n.CODE=h.CODE",
                            context.SuffixClause,
                            ")",
                            this.database.SetInputDate(false),
                            " Where SKUBU=6  and exists(select h.CODE from ",
                            AppStartup.HikiTbl,
                            " h,",
                            AppStartup.HeadTbl,
                            " n,",
                            AppStartup.ItemTbl,
                            " i Where ",
                            text6,
                            " and HAND=0 and abs(TJITU)<abs(KVOL) and h.CODE=",
                            AppStartup.SeikTbl,
                            ".CODE and h.BUMO=",
                            AppStartup.SeikTbl,
                            ".BUMO and h.NEXTBUMO=",
                            AppStartup.SeikTbl,
                            ".NEXTBUMO and i.CODE=h.CODE and i.BUMO=h.BUMO and ",
                            AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9"),
                            "  and i.NOKANRI in(0,2) and HCTENKANRI=0 and n.CODE=h.CODE",
                            context.SuffixClause,
                            ")"
                        }));
                        // The transaction is committed through EndTrans, and only this path
                        // returns true.
                        this.database.EndTrans(MessageTranslator.TransMsg(2579));
                        result = true;
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception rolls back the whole transaction, including the earlier inserts
                // and RECOVER updates, and the method returns false.
                this.database.RBTransErr(MessageTranslator.TransMsg(2579), ex);
                result = false;
            }
            return result;
        }
    }
}
