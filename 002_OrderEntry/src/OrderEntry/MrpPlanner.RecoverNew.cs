/*
 * Computes the planning table's RECOVER figures for one MrpPlanner by building SQL text at run
 * time against the slip, order, item, head, allocation and planning tables whose names come from
 * AppStartup. Grouped reads of slips and orders dated today or later come first and feed the
 * upsert delegate or the in-memory planning store. Bulk INSERT and UPDATE statements for
 * past-dated rows come after them and keep a reset-then-refill order. One SeikUpsert instance per
 * call carries the plant filter between phases in its two clause strings. The class-level
 * database, memoryStore and __Continue members are shared with the rest of the class.
 */
using System;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;

using Oracle.ManagedDataAccess.Client;
using System.Net.Sockets;

using NonMailNet;


using AlneNix;


namespace OrderEntry
{
    public partial class MrpPlanner 
    {
        /// <summary>
        /// Rebuilds the RECOVER column of the planning table in one transaction. First it streams
        /// future open slips and orders, grouped per key, through the upsert or the in-memory
        /// store. Then it resets RECOVER and refills it from slips, orders and allocations dated
        /// before today. Returns true only when every step runs and EndTrans is reached. It returns
        /// false on cancel or on any exception, and an exception is rolled back through RBTransErr.
        /// </summary>
        public bool CalcRecoverNew(string CodeInStr, bool ddOkureoMinai = true)
        {
            // A new SeikUpsert is made on every call, so its JoinClause and SuffixClause start
            // from nothing here. Owner is set to this planner before the instance's Upsert method
            // is bound to the delegate.
            SeikUpsert seikUpsert;
            seikUpsert = new SeikUpsert();
            seikUpsert.Owner = this;

            // Holds the aggregate over KVOL-TJITU that every RECOVER-setting subquery selects. It
            // stays empty until the switch on the SQL type fills it.
            string TmpSelectFields;
            // Works like the plain field but over KVOL-TJITUM. Only the two additive order updates
            // use it.
            string TmpSelectFieldsM;

            // Stays false on every path except the one that reaches the final EndTrans inside the
            // try.
            bool ret;
            // Bucket index returned by CaleFindNr, used directly as the index into the PV array of
            // the current record.
            int iNy;
            bool IsKyu;

            ret = false;

            // Both clause strings and the select fields start empty, so later concatenation adds
            // nothing when no plant branch or SQL type branch sets them.
            TmpSelectFields = "";
            TmpSelectFieldsM = "";
            seikUpsert.JoinClause = "";
            seikUpsert.SuffixClause = "";

            // Holds the allocation date condition. It is set just before the allocation statements
            // and placed right after WHERE, so unlike the other fragments it has no leading " and
            // ".
            string Sep;

            //システム日付未満の分を計算(+)

            string SubQWhereStr;
            // Code filter for the slip alias s. It stays empty when CodeInStr is empty, so
            // appending it to a slip query then changes nothing.
            string SepR;

            // Code filter for the allocation alias h, used only by the allocation insert and the
            // allocation RECOVER update.
            string SepH;


            // Code filter for the order alias r. It is appended to the grouped order queries, the
            // kind-3 inserts and the order RECOVER updates.
            SubQWhereStr = "";
            SepR = "";
            SepH = "";
            // CodeInStr is a bare condition fragment. It is prefixed here once per table alias (s,
            // r, h) and once with no alias for the updates on the planning table. From here on,
            // CodeInStr itself starts with " and ", so later code appends it directly.
            if (TextExtensions.isNotNull(CodeInStr))
            {
                // Example: a CodeInStr of CODE='A' yields " and s.CODE='A'", " and r.CODE='A'", "
                // and h.CODE='A'" and " and CODE='A'". Only the start of the fragment receives the
                // alias, so a fragment that names further columns leaves those columns
                // unqualified.
                SepR = " and s." + CodeInStr;
                SubQWhereStr = " and r." + CodeInStr;
                SepH = " and h." + CodeInStr;
                // This reassignment must stay after the three aliased copies, which are built from
                // the bare fragment. If it moved earlier, they would read " and s. and CODE='A'".
                CodeInStr = " and " + CodeInStr;
            }
            
            // Every grouped block below ends through this delegate. The second argument selects
            // the kind of record: 2 for slip rows and 4 for order rows.
            System.Action<TSeikRc, int> xCalcPVSum = seikUpsert.Upsert;


            // JoinClause and SuffixClause are reused as scratch strings. Each phase below
            // reassigns them before building its own SQL. Plant "ALL" rows always match any plant
            // filter.
            if (TextExtensions.isNotNull(Options.PlantID))
            {
                // The leading comma lets JoinClause be appended straight after the slip table in a
                // FROM list. SuffixClause then ties each slip row to its head row and applies the
                // plant test.
                seikUpsert.JoinClause = " ," + AppStartup.HeadTbl + " n";
                seikUpsert.SuffixClause = " and s.CODE=n.CODE and (PLANTID=" + database.QuoteValue(Options.PlantID) +
                    " or PLANTID=" + database.QuoteValue("ALL") + ")";
            }
            else
            {
                // Without a plant, the slip queries read the slip table alone.
                seikUpsert.JoinClause = "";
                seikUpsert.SuffixClause = "";
            }           

            // Lets the Windows Forms message loop run once before the transaction opens, so the
            // form can repaint and handle pending input.
            Application.DoEvents();


            // BeginTrans is inside the try, so a failure to open the transaction is also routed to
            // RBTransErr and yields false.
            try
            {                
                // Every early return below calls EndTrans with the same message. A cancel
                // therefore ends the transaction the same way a normal finish does, and only an
                // exception goes through RBTransErr.
                database.BeginTrans(MessageTranslator.TransMsg(2579), false);

                //遅れ待機POデータ対象データ取得
                DataRowEditor SlipRec;
                // One reader serves both slip passes. Each GetSQL call replaces its rows, and the
                // reader is freed only after the second pass.
                SlipRec = new DataRowEditor();
                TSeikRc SeikPVRc;
                // The accumulating record for the current key. It is reused across keys through
                // Clear(0) rather than allocated per key. A new one is made only at the start of
                // each later pass.
                SeikPVRc = new TSeikRc(0);
                // Open slips dated today or later. Linked slips (LINKSLIP=1) contribute KVOL, and
                // all others contribute TJITU. The ORDER BY has to match the grouping key tested
                // in the loop. Rows with the same CODE/BUMO/NEXTBUMO must be adjacent, or one key
                // gets flushed twice as partial totals.
                if (SlipRec.GetSQL(
                    " select s.CODE,s.NDATE,sum(case when s.LINKSLIP=1 then s.KVOL else s.TJITU end) as TJITU," +
                    "s.BUMO,s.HOKAN,s.NEXTBUMO" +
                    " from " + AppStartup.SlipTbl + " s" + seikUpsert.JoinClause +
                    " Where s.NDATE>=" + database.QuoteValue(AppGlobals.Today19S) + 
                    " and (" + AppStartup.LedgerDb.NotEqOrNull("s.TJITU", "0") + " or s.LINKSLIP=1)" +
                    " and HAND=0 and s.KBAN=0 " +
                    seikUpsert.SuffixClause + SepR +
                    " group by s.CODE,s.NDATE,s.BUMO,s.HOKAN,s.NEXTBUMO" +
                    " Order by s.CODE,s.BUMO,s.NEXTBUMO"))
                {
                // Each row is one CODE, NDATE, BUMO, HOKAN, NEXTBUMO group, so one planning key
                // can span many rows that differ in date or HOKAN. The body adds each row into
                // whichever record is current.
                do
                {
                    // Control break: a new key flushes the finished totals. The first row has an
                    // empty Code, so nothing is flushed for it.
                    if (SeikPVRc.Code != SlipRec.Code ||
                        SeikPVRc.Bumo != SlipRec.Bumo || 
                        SeikPVRc.NextBumo != SlipRec.NextBumo)
                    {
                        if (TextExtensions.isNotNull(SeikPVRc.Code))
                        {
                            xCalcPVSum(SeikPVRc, 2);
                        }

                        // Cancel is checked only at key boundaries. A partly built key is
                        // therefore dropped, never written.
                        if (AppStartup.Counter.Canceled || !__Continue)
                        {
                            database.EndTrans(MessageTranslator.TransMsg(2579));
                            // Both cancel sources end up here. Whether the counter was canceled or
                            // __Continue was already false, the flag is left false for the rest of
                            // the class.
                            __Continue = false;

                            ret = false;
                            return ret;
                        }

                        // Clear(0) runs before the key copies and before the HOKAN decision.
                        // Whatever it resets, the key values written next are what the record
                        // keeps.
                        SeikPVRc.Clear(0);

                        // These three fields are exactly the ones the break test compares, so
                        // later rows of the same key skip the break and go straight to the
                        // addition.
                        SeikPVRc.Code = SlipRec.Code;
                        SeikPVRc.Bumo = SlipRec.Bumo;
                        SeikPVRc.NextBumo = SlipRec.NextBumo;


                        // Only items whose multiplicity falls in MultiHikiSet keep HOKAN as part
                        // of the record. For other items HOKAN stays as Clear left it.
                        if (TextExtensions.In(database.GetDoFukusuu(SeikPVRc.Code), AppGlobals.MultiHikiSet))
                        {           //多重引当て日程品目の場合
                            // HOKAN is in the GROUP BY but not in the break test. Rows of one key
                            // that differ only in HOKAN therefore add into the same record, which
                            // keeps the HOKAN of the key's first row.
                            SeikPVRc.Hokan = SlipRec.Hokan;
                        }
                    }                                        

                    // Maps the delivery date to a calendar bucket. Several dates that land in the
                    // same bucket add up in one PV slot.
                    iNy = Calendar.CaleFindNr(SlipRec.NDate, -1, out IsKyu);
                    // Example: rows of one key with quantities 5 and 3 whose dates map to the same
                    // bucket leave that slot at 8, and a row in another bucket fills its own slot.
                    // Each quantity is cast to decimal before the addition.
                    SeikPVRc.PV[iNy] = SeikPVRc.PV[iNy] + (decimal)SlipRec.ActualQuantity;
                } while (SlipRec.Next()); 
                
                // Flushes the last key. This runs only when the query returned rows, so an empty
                // result writes nothing.
                xCalcPVSum((TSeikRc)SeikPVRc, 2);
                }


                //遅れ(受領済み未達)対象データ
                //POデータ
                if (SlipRec.GetSQL(
                    " select s.CODE,s.NDATE,sum(case when s.LINKSLIP=1 then s.KVOL else s.TJITU end) as TJITU," +
                    "s.BUMO,s.HOKAN,s.NEXTBUMO" +
                    " from " + AppStartup.SlipTbl + " s" + seikUpsert.JoinClause +
                    " Where s.NDATE>=" + database.QuoteValue(AppGlobals.Today19S) + 
                    " and (s.KVOL=s.TJITU or s.LINKSLIP=1)" +
                    " and HAND=0 and s.KBAN=0 " +
                    seikUpsert.SuffixClause + SepR +
                    " group by s.CODE,s.NDATE,s.BUMO,s.HOKAN,s.NEXTBUMO" +
                    " Order by s.CODE,s.BUMO,s.NEXTBUMO"))
                {
                // A fresh record is needed here. The previous one still holds the last key of the
                // first pass, and keeping it would skip the first flush check.
                SeikPVRc = new TSeikRc(0);
                // Second slip pass with the same grouping and ordering, limited to slips whose
                // KVOL equals TJITU or that are linked. Its records go to the in-memory planning
                // store instead of through the delegate, and the same break and HOKAN rules apply.
                do
                {
                    if (SeikPVRc.Code != SlipRec.Code ||
                        SeikPVRc.Bumo != SlipRec.Bumo ||
                        SeikPVRc.NextBumo != SlipRec.NextBumo)
                    {
                        if (TextExtensions.isNotNull(SeikPVRc.Code))
                        {
                            // A key is stored only once all its rows have been added. This again
                            // relies on the ORDER BY keeping each key's rows together.
                            memoryStore.SeikMemory.PutSeikMemory(SeikPVRc);
                        }


                        // The cancel check comes after the store call, so a finished key is stored
                        // before the method stops.
                        if (AppStartup.Counter.Canceled || !__Continue)
                        {
                            database.EndTrans(MessageTranslator.TransMsg(2579));
                            __Continue = false;

                            ret = false;
                            return ret;
                        }

                        SeikPVRc.Clear(0);

                        SeikPVRc.Code = SlipRec.Code;
                        SeikPVRc.Bumo = SlipRec.Bumo;
                        SeikPVRc.NextBumo = SlipRec.NextBumo;


                        // Same multiplicity lookup as in the first pass, made once per key rather
                        // than once per row.
                        if (TextExtensions.In(database.GetDoFukusuu(SeikPVRc.Code), AppGlobals.MultiHikiSet))
                        {           //多重引当て日程品目の場合
                            SeikPVRc.Hokan = SlipRec.Hokan;
                        }
                    }

                    // Uses NDATE and the same second argument as the first pass, so both passes
                    // bucket dates the same way.
                    iNy = Calendar.CaleFindNr(SlipRec.NDate, -1, out IsKyu);
                    SeikPVRc.PV[iNy] = SeikPVRc.PV[iNy] + (decimal)SlipRec.ActualQuantity;
                } while (SlipRec.Next());
                // Stores the last key. Because it sits inside the if, it is skipped when the
                // second query returns no rows.
                memoryStore.SeikMemory.PutSeikMemory(SeikPVRc);
                }

                // Reached whether or not either slip query returned rows.
                SlipRec.Free();


                // Runs only when the memory copy was loaded. It compares the current store with
                // the original to drop entries already progressed.
                if (AppGlobals.GottenMemorySeik)
                {
                    // SeikMemory is both the object called and the first argument, and
                    // OrgSeikMemory is the second argument. The call comes after both slip passes,
                    // so it sees every record the second pass stored.
                    memoryStore.SeikMemory.DeleteSeikSusumi(memoryStore.SeikMemory, memoryStore.OrgSeikMemory);
                }

                DataRowEditor ReceRec;

                // Lets the form process pending messages between the slip phase and the order
                // phase.
                Application.DoEvents();

                //受注分遅れ計算               
                if (AppStartup.Opt.Jyuchuu)
                {
                    // Both order queries use SuffixClause, but only the first one puts JoinClause
                    // into its FROM list.
                    if (TextExtensions.isNotNull(Options.PlantID))
                    {
                        // Order queries join the order table through JoinClause. When no plant is
                        // set, the clause still carries the order table alias r.
                        seikUpsert.JoinClause = "," + AppStartup.ReceTbl + " r," + AppStartup.HeadTbl + " n";
                        // Ties the order row to its head row and applies the same plant test as
                        // the slip queries, with PLANTID qualified by n.
                        seikUpsert.SuffixClause = " and r.CODE=n.CODE and (n.PLANTID=" + database.QuoteValue(Options.PlantID) +
                            " or n.PLANTID=" + database.QuoteValue("ALL") + ")";
                    }
                    else
                    {
                        // Without this clause, the first order query would have no r in its FROM
                        // list, because that list begins with the item table alone.
                        seikUpsert.JoinClause = "," + AppStartup.ReceTbl + " r";
                        seikUpsert.SuffixClause = "";
                    }

                    // One reader serves both order queries and is freed after the second one.
                    ReceRec = new DataRowEditor();
                    // A fresh record, so the break test cannot match a key left over from the
                    // second slip pass.
                    SeikPVRc = new TSeikRc(0);
                   

                    //受注データ対象データ取得
                    //複数行のみ
                    if (ReceRec.GetSQL(
                        " select r.CODE,r.HDATE,sum(r.TJITU) as TJITU,sum(r.TJITUM) as TJITUM" +
                        ",r.HOKAN,r.DOFUKUSUU,i.BUMO" +
                        " from " + AppStartup.ItemTbl + " i" + seikUpsert.JoinClause +
                        " Where r.HDATE>=" + database.QuoteValue(AppGlobals.Today19S) + 
                        " and (" + AppStartup.LedgerDb.NotEqOrNull("TJITU", "0") + " or " + AppStartup.LedgerDb.NotEqOrNull("TJITUM", "0") + ")" +
                        " and (SLEVEL=0 or SLEVEL=3)" +
                        " and HCTENKANRI=0" +
                        " and r.CODE=i.CODE and i.HOKAN=r.HOKAN" +
                        " and r.DOFUKUSUU in (4,5)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                        " group by r.CODE,r.HDATE,r.HOKAN,r.DOFUKUSUU,i.BUMO" +
                        " Order by r.CODE,i.BUMO,r.HOKAN"))
                    {
                    // Multi-row orders (DOFUKUSUU 4 or 5) dated today or later, joined to items on
                    // CODE and HOKAN. The break test compares CODE, BUMO and HOKAN, the same three
                    // columns the ORDER BY sorts on, so each key arrives as one run of rows.
                    do
                    {
                        if (SeikPVRc.Code != ReceRec.Code ||
                            SeikPVRc.Bumo != ReceRec.Bumo ||
                            SeikPVRc.Hokan != ReceRec.Hokan)
                        {
                            if (TextExtensions.isNotNull(SeikPVRc.Code))
                            {                                
                                xCalcPVSum(SeikPVRc, 4);
                            }


                            if (AppStartup.Counter.Canceled || !__Continue)
                            {
                                database.EndTrans(MessageTranslator.TransMsg(2579));
                                __Continue = false;

                                ret = false;
                                return ret;
                            }

                            // Resets the record before the new key is copied in, as in the slip
                            // loops.
                            SeikPVRc.Clear(0);

                            SeikPVRc.Code = ReceRec.Code;
                            SeikPVRc.Bumo = ReceRec.Bumo;
                            // HOKAN is copied from the row here because, unlike in the slip
                            // passes, it is part of the break key for multi-row orders.
                            SeikPVRc.Hokan = ReceRec.Hokan;

                            // BUMO and NEXTBUMO are recomputed from HOKAN and overwrite the BUMO
                            // just copied from the row. The grouping compares the row's BUMO, but
                            // the flushed record carries the derived one.
                            database.GetBumoNextBumoFromHokan(SeikPVRc.Code,
                                        SeikPVRc.Hokan,
                                        ReceRec.DoMultiplicity, out SeikPVRc.Bumo, out SeikPVRc.NextBumo);
                        }

                        // Orders are bucketed by HDATE rather than by NDATE.
                        iNy = Calendar.CaleFindNr(ReceRec.HDate, -1, out IsKyu);
                        // Each row adds one quantity, never both. When the M value is nonzero it
                        // replaces the plain one. Example: a row with 10 and 4 adds 4 to its slot,
                        // and a row with 10 and 0 adds 10.
                        if (ReceRec.ActualQuantityM == 0)
                        {
                            SeikPVRc.PV[iNy] = SeikPVRc.PV[iNy] + (decimal)ReceRec.ActualQuantity;
                        }
                        else
                        {
                            SeikPVRc.PV[iNy] = SeikPVRc.PV[iNy] + (decimal)ReceRec.ActualQuantityM;
                        }
 
                    } while (ReceRec.Next());

                    // Flushes the last multi-row key. This is skipped when the query returned no
                    // rows.
                    xCalcPVSum(SeikPVRc, 4);
                    }

                    //単一行＋主品
                    if (ReceRec.GetSQL(
                        " select r.CODE,r.HDATE,sum(r.TJITU) as TJITU,sum(r.TJITUM) as TJITUM" +
                        ",n.MAINBUMO" +
                        " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n" +
                        " Where HDATE>=" + database.QuoteValue(AppGlobals.Today19S) + 
                        " and (" + AppStartup.LedgerDb.NotEqOrNull("TJITU", "0") + " or " + AppStartup.LedgerDb.NotEqOrNull("TJITUM", "0") + ")" +
                        " and (SLEVEL=0 or SLEVEL=3)" +
                        " and HCTENKANRI=0" +
                        " and r.CODE=i.CODE" +
                        " and n.CODE=r.CODE and i.BUMO=n.MAINBUMO" + 
                        " and r.DOFUKUSUU in (0,1,2,3)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                        " group by r.CODE,r.HDATE,n.MAINBUMO" +
                        " Order by r.CODE,n.MAINBUMO"))
                    {
                    // Single-row orders (DOFUKUSUU 0 to 3), matched to the item row whose BUMO is
                    // the head's MAINBUMO. This query names r, i and n in its own FROM list and
                    // does not use JoinClause. SuffixClause still applies, and with a plant set it
                    // refers to n, which this list provides.
                    SeikPVRc = new TSeikRc(0);
                    do
                    {
                        // Only CODE is tested. The query groups per CODE and MAINBUMO, and
                        // MAINBUMO comes from the head row for that CODE.
                        if (SeikPVRc.Code != ReceRec.Code)
                        {
                            if (TextExtensions.isNotNull(SeikPVRc.Code))
                            {
                                xCalcPVSum(SeikPVRc, 4);
                            }


                            // Same cancel rule as the other grouped loops: checked only when a new
                            // CODE starts.
                            if (AppStartup.Counter.Canceled || !__Continue)
                            {
                                database.EndTrans(MessageTranslator.TransMsg(2579));
                                __Continue = false;

                                ret = false;
                                return ret;
                            }

                            // Resets the record before the new CODE and its derived BUMO and
                            // NEXTBUMO are written.
                            SeikPVRc.Clear(0);

                            SeikPVRc.Code = ReceRec.Code;
                            // The key is built from MAINBUMO and the NotNextBumo constant. The
                            // single-row kind-3 insert later writes the same pair, so both write
                            // identical key values.
                            SeikPVRc.Bumo = ReceRec.MainBumo;
                            SeikPVRc.NextBumo = AppGlobals.NotNextBumo;
                        }

                        iNy = Calendar.CaleFindNr(ReceRec.HDate, -1, out IsKyu);
                        // Same choice between the M value and the plain value as in the multi-row
                        // loop.
                        if (ReceRec.ActualQuantityM == 0)
                        {
                            SeikPVRc.PV[iNy] = SeikPVRc.PV[iNy] + (decimal)ReceRec.ActualQuantity;
                        }
                        else
                        {
                            SeikPVRc.PV[iNy] = SeikPVRc.PV[iNy] + (decimal)ReceRec.ActualQuantityM;
                        }

                    } while (ReceRec.Next());

                    // Flushes the last CODE. This is skipped when no single-row order qualified.
                    xCalcPVSum(SeikPVRc, 4);
                    }


                    // Freed inside the Jyuchuu branch. When the option is off, this reader is
                    // never created.
                    ReceRec.Free();
                }

                // Lets the form process messages before the bulk statements start.
                Application.DoEvents();

                // The sum of open quantities is wrapped so that a subquery with no rows yields 0
                // instead of NULL. DECODE is the Oracle form and COALESCE is the other form. Any
                // SQL type not listed leaves both strings empty, and the updates below would then
                // be malformed.
                switch (database.SQLType)
                {
                    case TSQLType.SQLType1:
                        // Example: two matching rows with KVOL-TJITU of 7 and 3 make the subquery
                        // return 10.
                        TmpSelectFields = "COALESCE(sum(KVOL-TJITU),0)";
                        TmpSelectFieldsM = "COALESCE(sum(KVOL-TJITUM),0)";
                        break;

                    case TSQLType.SQLType0:                        
                        // Gives the same value as the COALESCE form: the sum when it is not null,
                        // and 0 otherwise.
                        TmpSelectFields = "DECODE(sum(KVOL-TJITU),null,0,sum(KVOL-TJITU))";
                        TmpSelectFieldsM = "DECODE(sum(KVOL-TJITUM),null,0,sum(KVOL-TJITUM))";
                        break;
                }

                // Progress text on the shared counter and a level-1 log entry mark the start of
                // the delay statements.
                AppStartup.Counter.CMsg("Calculate Delay");
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(2550), true);

                Application.DoEvents();

                //最新日程と照合分遅れをクリア（日付、数量）
                if (TextExtensions.isNotNull(Options.PlantID))
                {
                    // For the plain update the plant filter must be a correlated IN on the
                    // planning table itself. That is why it goes into JoinClause with no join
                    // alias.
                    seikUpsert.JoinClause = " and CODE in" +
                            "(Select CODE from " + AppStartup.HeadTbl + " where " +
                            "CODE=" + AppStartup.SeikTbl + ".CODE and " +
                            "(PLANTID=" + database.QuoteValue(Options.PlantID) +
                            " or PLANTID=" + database.QuoteValue("ALL") + "))";
                    // SuffixClause is emptied because the reset update names no other table, so a
                    // clause referring to an alias would not resolve there.
                    seikUpsert.SuffixClause = "";
                }
                else
                {
                    // With no plant, the reset is limited only by CodeInStr.
                    seikUpsert.JoinClause = "";
                    seikUpsert.SuffixClause = "";
                }

                // Clears RECOVER for the three kinds (0 slips, 3 orders, 6 allocations) before
                // they are refilled. Rows that no longer qualify therefore end at 0 rather than
                // keeping an old value.
                database.ExeSQL("update " + AppStartup.SeikTbl + " Set RECOVER=0 " +
                    database.SetInputDate(false) +
                    " where " +
                    "(SKUBU=0 or SKUBU=3 or SKUBU=6)" +
                    seikUpsert.JoinClause + CodeInStr);

                //最新日程登録
                AppStartup.Counter.CMsg("Get Slip");
                // Lets the form process messages before the slip insert.
                Application.DoEvents();
                // When a plant is set, this appends to the SuffixClause left empty above. Only the
                // plant condition remains, applied to the head table n in the insert.
                if (TextExtensions.isNotNull(Options.PlantID))
                {
                    seikUpsert.SuffixClause = seikUpsert.SuffixClause + " and (PLANTID=" + database.QuoteValue(Options.PlantID) +
                            " or PLANTID=" + database.QuoteValue("ALL") + ")";
                }
                else
                {
                    // Both clauses are already empty from the reset step and are cleared again
                    // here.
                    seikUpsert.JoinClause = "";
                    seikUpsert.SuffixClause = "";
                }

                // Creates missing kind-0 rows for keys with overdue open slips. The NOT EXISTS
                // keeps a key from being inserted twice.
                database.ExeSQL_for_InsertWithUserSql(

                "Insert into " + AppStartup.SeikTbl + 
                " (CODE,SKUBU,BUMO,NEXTBUMO" + database.DateUserStr(false) + ") " +
                "Select Distinct i.CODE,0,s.BUMO,s.NEXTBUMO" + database.DateUserVal(false) +
                " from " + AppStartup.SlipTbl + " s," + AppStartup.HeadTbl + " n," +
                AppStartup.ItemTbl + " i Where s.NDATE<" + database.QuoteValue(AppGlobals.Today19S) +                
                " and " + WhereStrNoSeiban("n") + 
                " and s.KBAN=0 and s.HAND=0 " +
                " and " + AppStartup.LedgerDb.NotEqOrNull("s.TJITU", "s.KVOL") +
                " and i.CODE=s.CODE and n.CODE=s.CODE and i.BUMO=s.BUMO and i.NOKANRI in(0,2) " +
                seikUpsert.SuffixClause +
                " and (not Exists(Select CODE,SKUBU,BUMO,NEXTBUMO from " + AppStartup.SeikTbl + 
                " Where s.CODE=" + AppStartup.SeikTbl + ".CODE" +
                " and s.BUMO=" + AppStartup.SeikTbl + ".BUMO" +
                " and " + AppStartup.SeikTbl + ".SKUBU=0 and " +
                AppStartup.SeikTbl + ".NEXTBUMO=s.NEXTBUMO)) " + 
                SepR, 
                true);


                // The RECOVER update joins the head table itself, so the alias n is restored here.
                if (TextExtensions.isNotNull(Options.PlantID))
                {
                    seikUpsert.JoinClause = "," + AppStartup.HeadTbl + " n";
                    // Without a plant, both clauses stay empty from the earlier branch, so the
                    // update's subqueries read the slip table alone.
                    seikUpsert.SuffixClause = " and n.CODE=s.CODE and (n.PLANTID=" + database.QuoteValue(Options.PlantID) +
                        " or n.PLANTID=" + database.QuoteValue("ALL") + ")";
                }

                // With this flag set, the overdue slip amounts are only logged, not written.
                // Kind-0 rows then stay at 0 from the reset.
                if (ddOkureoMinai)
                {
                    // The slip update is skipped entirely, but the kind-0 insert before it has
                    // already run.
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(21402), true);
                }
                else
                {
                    // The EXISTS repeats the subquery filter. Rows without overdue slips keep 0
                    // instead of being set through a NULL result.
                    database.ExeSQL("update " + AppStartup.SeikTbl + " Set RECOVER=" +
                            "(select " +
                            TmpSelectFields + " from " + AppStartup.SlipTbl + " s" + seikUpsert.JoinClause +
                            " where s.NDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                            " and s.KBAN=0" +
                            " and s.HAND=0" +
                            " and s.TJITU<s.KVOL" +
                            " and s.CODE=" + AppStartup.SeikTbl + ".CODE" +
                            " and s.BUMO=" + AppStartup.SeikTbl + ".BUMO" +
                            " and s.NEXTBUMO=" + AppStartup.SeikTbl + ".NEXTBUMO" + seikUpsert.SuffixClause + SepR + ")" +
                            database.SetInputDate(false) +
                            " Where SKUBU=0 " +
                            " and exists(select s.CODE from " + AppStartup.SlipTbl + " s" + seikUpsert.JoinClause +
                            " where s.NDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                            " and s.KBAN=0" +
                            " and s.HAND=0" +
                            " and s.TJITU<s.KVOL" +
                            " and s.CODE=" + AppStartup.SeikTbl + ".CODE" +
                            " and s.BUMO=" + AppStartup.SeikTbl + ".BUMO" +
                            " and s.NEXTBUMO=" + AppStartup.SeikTbl + ".NEXTBUMO" + seikUpsert.SuffixClause + SepR + ")");
                }


                // A cancel is seen here only after the reset, the slip insert and the slip update
                // have all run. None of those statements is interrupted.
                if (AppStartup.Counter.Canceled || !__Continue)
                {
                    database.EndTrans(MessageTranslator.TransMsg(2579));
                    __Continue = false;

                    ret = false;
                    return ret;
                }

                // When the option is off, the kind-3 rows keep the 0 written by the reset, and
                // this method's kind-3 inserts are skipped.
                if (AppStartup.Opt.Jyuchuu)
                {
                    //受注毎の納入日を求め納期と照合する

                    AppStartup.Counter.CMsg("Get Rece");
                    Application.DoEvents();

                    // When a plant is set, JoinClause still holds the head-table join from the
                    // slip step. The order statements below name the head table themselves and use
                    // only SuffixClause.
                    if (TextExtensions.isNotNull(Options.PlantID))
                    {
                        // SuffixClause is rebuilt without any alias. The order inserts do not use
                        // it, while the four order updates each list n in their FROM clauses.
                        seikUpsert.SuffixClause = " and (PLANTID=" + database.QuoteValue(Options.PlantID) +
                            " or PLANTID=" + database.QuoteValue("ALL") + ")";
                    }
                    else
                    {
                        // Without a plant, both clauses are cleared, so the order updates are
                        // limited only by SubQWhereStr.
                        seikUpsert.JoinClause = "";
                        seikUpsert.SuffixClause = "";
                    }

                    // Reused for three insert statements. Each statement is executed before the
                    // next one is assigned.
                    string TmpInsHikiReserv;

                    //複数行 子行の納入場所
                    TmpInsHikiReserv =
                        "Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" +
                        database.DateUserStr(false) + ") " +
                        " select a.CODE,3,a.BUMO,a.NEXTBUMO,a.HOKAN" + database.DateUserVal(false) +
                        " from " +
                        "(select distinct i.CODE,i.BUMO,i.NEXTBUMO,i.HOKAN" +
                        " from "+ AppStartup.ItemTbl + " i," + AppStartup.ReceTbl + " r " +
                        " where NOKANRI in(0,2)" +                        
                        " and " +
                        WhereStrNoSeiban("r") +
                        " and r.DOFUKUSUU=3" +
                        " and r.CODE=i.CODE" +
                        " and i.HOKAN=r.HOKAN" +
                        " and " + database.IsNotNull("i.NEXTBUMO", false) +
                        SubQWhereStr +
                        ") a " +
                        " left join " + AppStartup.SeikTbl + " s on " +
                        "(s.CODE=a.CODE)and(s.SKUBU=3)and(s.HOKAN=a.HOKAN)and(s.NEXTBUMO=a.NEXTBUMO)" +
                        " where " + database.IsNull("s.CODE", false);

                    // Kind-3 rows keyed by HOKAN for items with DOFUKUSUU 3 orders and a non-null
                    // NEXTBUMO. The left join with the IS NULL test on s.CODE keeps only item
                    // combinations that have no kind-3 row with the same CODE, HOKAN and NEXTBUMO.
                    database.ExeSQL_for_InsertWithUserSql(TmpInsHikiReserv, true);

                    //複数行 行別リードタイム
                    TmpInsHikiReserv =
                        "Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" +
                        database.DateUserStr(false) + ") " +
                        " select distinct i.CODE,3,i.BUMO,i.NEXTBUMO,r.HOKAN" + database.DateUserVal(false) +
                        " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n," + 
                        AppStartup.ReceTbl + " r" +
                        " where NOKANRI in(0,2)" +
                        " and " +
                        WhereStrNoSeiban("n") +
                        " and r.DOFUKUSUU in (4,5)" +
                        " and r.CODE=i.CODE" +
                        " and i.HOKAN=r.HOKAN" +
                        " and " + database.IsNotNull("i.NEXTBUMO", false) + 
                        SubQWhereStr +
                        " and not Exists(select CODE from " + AppStartup.SeikTbl +
                        " where (CODE=i.CODE)and(SKUBU=3)and(BUMO=i.BUMO)and(NEXTBUMO=i.NEXTBUMO))";

                    // Kind-3 rows for DOFUKUSUU 4 or 5, with HOKAN taken from the order. The NOT
                    // EXISTS guard compares CODE, BUMO and NEXTBUMO but not HOKAN, so no new row
                    // is added once any kind-3 row with that BUMO and NEXTBUMO exists.
                    database.ExeSQL_for_InsertWithUserSql(TmpInsHikiReserv, true);


                    //単一行＋主品 主品の納入場所
                    TmpInsHikiReserv =

                    "Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO" +
                    database.DateUserStr(false) + ") " +
                    " select distinct i.CODE,3,n.MAINBUMO,"+ database.QuoteValue(AppGlobals.NotNextBumo) +
                    database.DateUserVal(false) +
                    " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n," +
                    AppStartup.ReceTbl + " r" +
                    " where NOKANRI in(0,2)" +
                    " and " +
                    WhereStrNoSeiban("n") +
                    " and r.DOFUKUSUU in (0,1,2)" +
                    " and r.CODE=i.CODE" +
                    " and i.CODE=n.CODE " +
                    " and i.BUMO=n.MAINBUMO " +
                    SubQWhereStr +
                    " and not Exists(select CODE from " + AppStartup.SeikTbl + " where CODE=i.CODE and " +
                    "SKUBU=3 and NEXTBUMO=" + database.QuoteValue(AppGlobals.NotNextBumo) +
                    " and BUMO=n.MAINBUMO)";

                    // Kind-3 rows for single-row orders, keyed by MAINBUMO and the quoted
                    // NotNextBumo constant. The four updates after it first set RECOVER from
                    // past-dated orders with TJITUM=0 (multi-row by HOKAN, then single-row by
                    // MAINBUMO). They then add KVOL-TJITUM for orders with nonzero TJITUM. Each
                    // add must run after its matching set, or the set would overwrite it.
                    database.ExeSQL_for_InsertWithUserSql(TmpInsHikiReserv, true);

                    //複数行＋単一行(子行＋主品運転のみ)--------------
                    //受注は複数行で支給済み数&納入済み数が計画数に達していない場合
                    //受注は単一行で納入済数が計画数に達していない場合


                    //複数行----------------
                    database.ExeSQL("update " + AppStartup.SeikTbl + " Set RECOVER=          " +
                        "(select " +
                        TmpSelectFields + //発注数
                        " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n" +
                        " where r.HDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                        " and r.TJITU<r.KVOL " +
                        " and r.TJITUM=0 " +
                        " and (r.SLEVEL=0 or r.SLEVEL=3)" +
                        " and i.HCTENKANRI=0" +
                        " and r.CODE=" + AppStartup.SeikTbl + ".CODE" +
                        " and r.CODE=n.CODE " +

                        " and " + AppStartup.SeikTbl + ".HOKAN=r.HOKAN " +
                        " and i.CODE=r.CODE" +
                        " and i.HOKAN=r.HOKAN" +
                        " and r.DOFUKUSUU in (3,4,5)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                         ")" +
                         database.SetInputDate(false) +
                        " Where SKUBU=3 " +
                        " and exists(select r.CODE from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," +
                        AppStartup.HeadTbl + " n" +
                        " Where r.HDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                        " and r.TJITU<r.KVOL " +
                        " and r.TJITUM=0 " +
                        " and (r.SLEVEL=0 or r.SLEVEL=3)" +
                        " and i.HCTENKANRI=0" +
                        " and r.CODE=" + AppStartup.SeikTbl + ".CODE" +
                        " and r.CODE=n.CODE " +

                        " and " + AppStartup.SeikTbl + ".HOKAN=r.HOKAN " +
                        " and i.CODE=r.CODE" +
                        " and i.HOKAN=r.HOKAN" +
                        " and r.DOFUKUSUU in (3,4,5)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                        ")");

                    //単一行----------------
                    database.ExeSQL("update " + AppStartup.SeikTbl + " Set RECOVER=          " +
                        "(select " +
                        TmpSelectFields + //発注数
                        " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n" +
                        " where r.HDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                        " and r.TJITU<r.KVOL " +
                        " and r.TJITUM=0 " +
                        " and (r.SLEVEL=0 or r.SLEVEL=3)" +
                        " and i.HCTENKANRI=0" +
                        " and r.CODE=" + AppStartup.SeikTbl + ".CODE" +
                        " and r.CODE=n.CODE " +

                        " and " + AppStartup.SeikTbl + ".BUMO=n.MAINBUMO" +
                        " and i.CODE=r.CODE" +
                        " and i.BUMO=n.MAINBUMO" +
                        " and r.DOFUKUSUU in (0,1,2)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                            ")" +
                        database.SetInputDate(false) +
                        " Where SKUBU=3 " +
                        " and exists(select r.CODE from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," +
                        AppStartup.HeadTbl + " n" +
                        " Where r.HDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                        " and r.TJITU<r.KVOL " +
                        " and r.TJITUM=0 " +
                        " and (r.SLEVEL=0 or r.SLEVEL=3)" +
                        " and i.HCTENKANRI=0" +
                        " and r.CODE=" + AppStartup.SeikTbl + ".CODE" +
                        " and r.CODE=n.CODE " +

                        " and " + AppStartup.SeikTbl + ".BUMO=n.MAINBUMO" +
                        " and i.CODE=r.CODE" +
                        " and i.BUMO=n.MAINBUMO" +
                        " and r.DOFUKUSUU in (0,1,2)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                            ")");

                    //複数行＋単一行
                    database.ExeSQL("update " + AppStartup.SeikTbl + " Set RECOVER=RECOVER+(select " +
                        TmpSelectFieldsM + //発注数
                        " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n" +
                        " where r.HDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                        " and r.TJITUM<r.KVOL and " +
                        AppStartup.LedgerDb.NotEqOrNull("r.TJITUM", "0") +
                        " and (r.SLEVEL=0 or r.SLEVEL=3)" +
                        " and i.HCTENKANRI=0" +
                        " and r.CODE=" + AppStartup.SeikTbl + ".CODE " +
                        " and r.CODE=n.CODE " +

                        " and " + AppStartup.SeikTbl + ".HOKAN=r.HOKAN " +
                        " and i.CODE=r.CODE" +
                        " and i.HOKAN=r.HOKAN" +
                        " and r.DOFUKUSUU in (3,4,5)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                        ")" + 
                        database.SetInputDate(false) +
                        " Where SKUBU=3 " +
                        " and exists(select r.CODE from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," +
                        AppStartup.HeadTbl + " n" +
                        " Where r.HDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                        " and r.TJITUM<r.KVOL and " +
                        AppStartup.LedgerDb.NotEqOrNull("r.TJITUM", "0") +
                        " and (r.SLEVEL=0 or r.SLEVEL=3)" +
                        " and i.HCTENKANRI=0" +
                        " and r.CODE=" + AppStartup.SeikTbl + ".CODE " +
                        " and r.CODE=n.CODE " +

                        " and " + AppStartup.SeikTbl + ".HOKAN=r.HOKAN " +
                        " and i.CODE=r.CODE" +
                        " and i.HOKAN=r.HOKAN" +
                        " and r.DOFUKUSUU in (3,4,5)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                        ")");

                    //単一行
                    database.ExeSQL("update " + AppStartup.SeikTbl + " Set RECOVER=RECOVER+(select " +
                        TmpSelectFieldsM + //発注数
                        " from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " n" +
                        " where r.HDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                        " and r.TJITUM<r.KVOL and " +
                        AppStartup.LedgerDb.NotEqOrNull("r.TJITUM", "0") +
                        " and (r.SLEVEL=0 or r.SLEVEL=3)" +
                        " and i.HCTENKANRI=0" +
                        " and r.CODE=" + AppStartup.SeikTbl + ".CODE " +
                        " and r.CODE=n.CODE " +

                        " and " + AppStartup.SeikTbl + ".BUMO=n.MAINBUMO" +
                        " and i.CODE=r.CODE" +
                        " and i.BUMO=n.MAINBUMO" +
                        " and r.DOFUKUSUU in (0,1,2)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                        ")" +
                        database.SetInputDate(false) +
                        " Where SKUBU=3 " +
                        " and exists(select r.CODE from " + AppStartup.ReceTbl + " r," + AppStartup.ItemTbl + " i," +
                        AppStartup.HeadTbl + " n" +
                        " Where r.HDATE<" + database.QuoteValue(AppGlobals.Today19S) +
                        " and r.TJITUM<r.KVOL and " +
                        AppStartup.LedgerDb.NotEqOrNull("r.TJITUM", "0") +
                        " and (r.SLEVEL=0 or r.SLEVEL=3)" +
                        " and i.HCTENKANRI=0" +
                        " and r.CODE=" + AppStartup.SeikTbl + ".CODE " +
                        " and r.CODE=n.CODE " +

                        " and " + AppStartup.SeikTbl + ".BUMO=n.MAINBUMO" +
                        " and i.CODE=r.CODE" +
                        " and i.BUMO=n.MAINBUMO" +
                        " and r.DOFUKUSUU in (0,1,2)" +
                        seikUpsert.SuffixClause + SubQWhereStr +
                        ")");
                }


                // Lets the form process messages between the order phase and the allocation phase.
                Application.DoEvents();

                // Cancel checked again after the order phase, before the allocation phase.
                if (AppStartup.Counter.Canceled || !__Continue)
                {
                    database.EndTrans(MessageTranslator.TransMsg(2579));
                    __Continue = false;

                    ret = false;
                    return ret;
                }

                // JoinClause is not reset when a plant is set, but none of the allocation
                // statements reads it.
                AppStartup.Counter.CMsg("Get Hiki");
                if (TextExtensions.isNotNull(Options.PlantID))
                {
                    // Used only by the allocation RECOVER update, whose FROM list includes the
                    // head table n.
                    seikUpsert.SuffixClause = " and (PLANTID=" + database.QuoteValue(Options.PlantID) +
                        " or PLANTID=" + database.QuoteValue("ALL") + ")";
                }
                else
                {
                    seikUpsert.JoinClause = "";
                    seikUpsert.SuffixClause = "";
                }

                // With the flag set, only allocations created before today but due today or later
                // count. Otherwise every allocation created before today counts.
                if (ddOkureoMinai)
                {
                    // Example: with today T, an allocation with PDATE before T and NDATE on or
                    // after T counts. One with PDATE before T but NDATE also before T does not.
                    // The same Sep feeds the allocation insert and both parts of the allocation
                    // update, so they pick the same allocations.
                    Sep = " h.PDATE<" + database.QuoteValue(AppGlobals.Today19S) + 
                        " and h.NDATE>=" + database.QuoteValue(AppGlobals.Today19S);
                }
                else
                {
                    // Here every allocation with PDATE before today counts, whatever its NDATE.
                    // The HOKAN updates run only when the allocation insert reports more than zero
                    // rows. They touch every planning row of codes whose head DOFUKUSUU is 4, 5 or
                    // 3, not only the new kind-6 rows.
                    Sep = " h.PDATE<" + database.QuoteValue(AppGlobals.Today19S);
                }

                //SeikTbl　対象データが無い場合の新規登録
                if (database.ExeSQL_for_InsertWithUserSql(
                    "Insert into " + AppStartup.SeikTbl +
                    " (CODE,SKUBU,BUMO,NEXTBUMO" + database.DateUserStr(false) + ") Select Distinct h.CODE,6,h.BUMO,h.NEXTBUMO" + database.DateUserVal(false) +
                    " from " + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i," + 
                    AppStartup.HeadTbl + " n" +
                    " Where " + 
                    Sep +
                    " and h.HAND=0 and " +
                    AppStartup.LedgerDb.NotEqOrNull("h.TJITU", "h.KVOL") +
                    " and i.CODE=h.CODE and i.BUMO=h.BUMO and " +
                    AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") +
                    " and i.HCTENKANRI=0" +
                    " and n.CODE=h.CODE" +
                    " and(not Exists" +
                    "(Select CODE,SKUBU,BUMO,NEXTBUMO from " + AppStartup.SeikTbl +
                    " Where h.CODE=" + AppStartup.SeikTbl +
                    ".CODE and h.BUMO=" + AppStartup.SeikTbl +
                    ".BUMO and h.NEXTBUMO=" + AppStartup.SeikTbl + ".NEXTBUMO and " + AppStartup.SeikTbl + ".SKUBU=6 ))" +
                    SepH
                    , true) > 0)
                {
                    //出荷引当作成日付と納品便毎のHOKAN取得
                    database.ExeSQL("update " + AppStartup.SeikTbl + " set HOKAN=" +
                                "(Select i.HOKAN from " + AppStartup.ItemTbl + " i " +
                                " where " +
                                AppStartup.SeikTbl + ".CODE=i.CODE and " +
                                AppStartup.SeikTbl + ".BUMO=i.BUMO and " +
                                AppStartup.SeikTbl + ".NEXTBUMO=i.NEXTBUMO)" +
                                database.SetInputDate(false) +
                                " where CODE in (Select CODE from " + AppStartup.HeadTbl +
                                " where DOFUKUSUU in (4,5))" + CodeInStr);
                    // Where no matching item row supplied HOKAN, NEXTBUMO is used as the fallback.
                    database.ExeSQL("update " + AppStartup.SeikTbl + " set HOKAN=NEXTBUMO" +
                                database.SetInputDate(false) +
                                " where " + database.IsNull("HOKAN", false) +
                                " and CODE in (Select CODE from " + AppStartup.HeadTbl +
                                " where DOFUKUSUU in (4,5))" + CodeInStr);


                    //ＢＳ会議用HOKAN取得
                    database.ExeSQL("update " + AppStartup.SeikTbl + " set HOKAN=" +
                                "(Select i.HOKAN from " + AppStartup.ItemTbl + " i " +
                                " where " +
                                AppStartup.SeikTbl + ".CODE=i.CODE and " +
                                AppStartup.SeikTbl + ".BUMO=i.BUMO)" +
                                database.SetInputDate(false) +
                                " where CODE in (Select CODE from " + AppStartup.HeadTbl +
                                " where DOFUKUSUU=3)" + CodeInStr);
                }

                //日付が移動しない引当の引落し
                database.ExeSQL("update " + AppStartup.SeikTbl + " Set RECOVER=" +
                    "(select " +
                        TmpSelectFields + //発注数
                    " from " + AppStartup.HikiTbl + " h," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i" +
                    " where " +
                    Sep +
                    " and HAND=0 and abs(TJITU)<abs(KVOL)" +
                    " and h.CODE=" + AppStartup.SeikTbl + ".CODE" +
                    " and h.BUMO=" + AppStartup.SeikTbl + ".BUMO" +
                    " and h.NEXTBUMO=" + AppStartup.SeikTbl + ".NEXTBUMO" +
                    " and i.CODE=h.CODE and i.BUMO=h.BUMO and " +
                    AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") +
                    " and i.NOKANRI in(0,2) and HCTENKANRI=0" +
                    " and n.CODE=h.CODE" + seikUpsert.SuffixClause + SepH + ")" +
                    database.SetInputDate(false) +
                    " Where SKUBU=6 " +
                    " and exists(select h.CODE from " + AppStartup.HikiTbl + " h," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i" +
                    " Where " +
                    Sep +
                    " and HAND=0 and abs(TJITU)<abs(KVOL)" +
                    " and h.CODE=" + AppStartup.SeikTbl + ".CODE" +
                    " and h.BUMO=" + AppStartup.SeikTbl + ".BUMO" +
                    " and h.NEXTBUMO=" + AppStartup.SeikTbl + ".NEXTBUMO" +
                    " and i.CODE=h.CODE and i.BUMO=h.BUMO and " +
                    AppStartup.LedgerDb.NotEqOrNull("h.HIKIKU", "9") +
                    " and i.NOKANRI in(0,2) and HCTENKANRI=0" +
                    " and n.CODE=h.CODE" + seikUpsert.SuffixClause + SepH + ")");

                // Reached only when no step threw and no cancel occurred. This is the only path
                // that returns true.
                database.EndTrans(MessageTranslator.TransMsg(2579));

                // Set only after EndTrans returns. An exception from EndTrans itself still lands
                // in the catch and leaves false.
                ret = true;
            }
            catch (Exception E)
            {
                // Catches exceptions from any phase, the grouped loops included. Cancels return
                // earlier and never reach this path.
                database.RBTransErr(MessageTranslator.TransMsg(2579), E);
                ret = false;
            }

            // Shared exit for the finished path and the exception path. Cancels return from inside
            // the try.
            return ret;
        }
    }
}
