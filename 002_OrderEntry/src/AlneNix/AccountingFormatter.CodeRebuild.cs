/*
 * Rebuilds per-item requirement rows in the Seik table from slip rows, writes SKUBU 15 rows from
 * Seib records, checks slips against their allocation rows, and folds requirement records into
 * running totals. ReWriteSeikBySlipCode and WriteSeibRecord each run inside one transaction. Each
 * locks head rows, deletes or zeroes the rows it rebuilds, then walks an ordered query and writes
 * one record per key through SeikTable objects. Bucket indexes come from Calendar lookups of each
 * slip date, so the calendar and AppGlobals.Maxb must be set before either runs. HikiCheck only
 * reads and logs, and returns the answer to any dialog it shows; the small void methods have empty
 * bodies.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlneNix
{
    public partial class AccountingFormatter
    {
        //--------------------------------------
        public bool ReWriteSeikBySlipCode(String dCode, ref bool DoMsgNNB, bool DoDelete = true)
        {
            // Result flag. It is set from the progress counter's cancel state once the work
            // finishes, and a false value makes the finally block pool an error.
            bool rtn = true;
            DataRowEditor QUe;
            SeikTable TBe;
            SeikTable HBn;
            TItemMemoryRc Item;
            Item = default(TItemMemoryRc);
            int I, sw, M, sw2;
            string r = "";
            string LastCAlefindStr = "", Autter;
            String SDCodes, SDBumos;
            String LastCode, LastBumo, LastNBumo;
            String sItemTblNBM = "";
            bool YoTbe = false, YoHBn = false;
            bool prevUsePrevDay = false;
            AppStartup.Log.Write(0, MessageTranslator.TransMsg(29824), true);
            // Refuses to run while any row in the DenpTbl table carries this code. The message is
            // shown and false is returned before the transaction starts, so the finally block,
            // including the UsePrevDay restore, is not reached.
            if (0 < Database.GetInt("Select Count (DID) from " + AppStartup.DenpTbl + " where CODE=" + Database.QuoteValue(dCode)))
            {
                Calendar.MsgS(MessageTranslator.TransMsg(29832) + "\r\n" + MessageTranslator.TransMsg(29833) + "\r\n" + MessageTranslator.TransMsg(29834));
                return false;
            }
            QUe = new DataRowEditor();
            try
            {
                // Everything up to EndTrans runs in one transaction; any exception goes to
                // RBTransErr in the catch below.
                Database.BeginTrans(MessageTranslator.TransMsg(35096), true);
                // With a code, only that code is locked. With no code, the lock covers every head
                // row that has a Seik row.
                if (TextExtensions.isNotNull(dCode))
                { Database.LockWithCode(dCode, true); }
                else
                //品番行ロック
                { Database.LockWithSQLStr("Exists(Select * From " + AppStartup.SeikTbl + " s Where s.CODE=" + AppStartup.HeadTbl + ".CODE)", true); }
                // When WriteSeikProjOnly is false, the inserts and the main query gain the filter
                // hd.PROJONLY in(0,2) through AndPlus; when it is true, no PROJONLY filter is
                // added.
                if (settings.WriteSeikProjOnly == false)
                {
                    sItemTblNBM = "hd.PROJONLY in(0,2)";
                }
                else
                { sItemTblNBM = ""; }
                // UsePrevDay is forced on for the run so that calendar hits with status 2 are
                // accepted in the loop below; the saved value is put back in the finally block.
                prevUsePrevDay = settings.UsePrevDay;
                settings.UsePrevDay = true;
                // SDBumos filters on the item alias i and SDCodes on the slip alias s. Each ends
                // in 'and' so it can sit in front of further conditions, and both are empty for a
                // full rebuild.
                if (TextExtensions.isNull(dCode))
                {
                    SDBumos = "";
                    SDCodes = "";
                }
                else
                {
                    SDBumos = " i.CODE=" + Database.QuoteValue(dCode) + " and ";
                    SDCodes = " s.CODE=" + Database.QuoteValue(dCode) + " and ";
                }
                Calendar.MouseH();
                // Full rebuild with no code: removes rows for items whose NOKANRI is 1 or 9, and
                // the SKUBU 1 rows of heads whose DOSEIBAN is 2 or 4.
                if (TextExtensions.isNull(dCode))
                {
                    //廃止・未登録品番の所要データをクリア
                    Database.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE in (Select CODE from " + AppStartup.ItemTbl + " where NOKANRI in (1,9))");
                    //客先支給所要を削除
                    Database.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE=(select CODE from " + AppStartup.HeadTbl + " hd where hd.CODE=" + AppStartup.SeikTbl + ".CODE and hd.DOSEIBAN in(2,4) ) and SKUBU=1");
                }
                else if (DoDelete)
                {
                    // Only SKUBU 0, 1, 2, 8 and 9 are deleted for this code, so rows of other
                    // kinds, such as SKUBU 15, stay; the inserts below recreate the deleted ones.
                    Database.ExeSQL("delete from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(dCode) + " and SKUBU in(0,1,2,8,9)");
                }
                //本オーダ行をNBM無しで書く
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO" + Database.DateUserStr(false) + ") " +
"" +
"Select Distinct sl.CODE,0,sl.BUMO,cast(" + Database.QuoteValue(AppGlobals.NotNextBumo) + "as varchar(" + settings.BumoLen.ToString() + "))" + Database.DateUserVal(false) + " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd " +
"Where " + SDBumos + " " +
"not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.SKUBU=0 and s.NEXTBUMO=" + Database.QuoteValue(AppGlobals.NotNextBumo) + ") and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (0,1,2,3)" + Database.AndPlus(sItemTblNBM), true);
                // Together with the insert before it, this creates the SKUBU 0 and SKUBU 1 rows
                // keyed by code, BUMO and NotNextBumo for every usable slip of a head with
                // DOFUKUSUU 0 to 3. The not-exists guard skips keys already present, so running
                // the rebuild again adds no duplicates.
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO" + Database.DateUserStr(false) + ") " +
"" +
"Select Distinct sl.CODE,1,sl.BUMO,cast(" + Database.QuoteValue(AppGlobals.NotNextBumo) + "as varchar(" + settings.BumoLen.ToString() + "))" + Database.DateUserVal(false) + " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd " +
"Where " + SDBumos + " " +
"not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.SKUBU=1 and s.NEXTBUMO=" + Database.QuoteValue(AppGlobals.NotNextBumo) + ") and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (0,1,2,3) " + Database.AndPlus(sItemTblNBM), true);
                // For DOFUKUSUU 4 and 5 the key also carries the slip's NEXTBUMO. This insert
                // takes HOKAN from the item row whose NEXTBUMO matches the slip. The next insert
                // covers the remaining keys and uses the slip's NEXTBUMO as HOKAN. Because both
                // share the not-exists guard, this insert wins for any key both could write.
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + Database.DateUserStr(false) + ") " +
"" +
"Select Distinct sl.CODE,0,sl.BUMO,sl.NEXTBUMO,i.HOKAN" + Database.DateUserVal(false) + " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd " +
"Where " + SDBumos + " " +
"not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.NEXTBUMO=sl.NEXTBUMO and s.SKUBU=0) and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and sl.NEXTBUMO=i.NEXTBUMO and NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (4,5)" + Database.AndPlus(sItemTblNBM), true);
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + Database.DateUserStr(false) + ") " +
"" +
"Select Distinct sl.CODE,0,sl.BUMO,sl.NEXTBUMO,sl.NEXTBUMO" + Database.DateUserVal(false) + " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd " +
"Where " + SDBumos + " " +
"not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.NEXTBUMO=sl.NEXTBUMO and s.SKUBU=0) and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (4,5)" + Database.AndPlus(sItemTblNBM), true);
                // Same pair of inserts for the SKUBU 1 rows, again preferring the item's HOKAN
                // over the slip's NEXTBUMO.
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + Database.DateUserStr(false) + ") " +
"" +
"Select Distinct sl.CODE,1,sl.BUMO,sl.NEXTBUMO,i.HOKAN" + Database.DateUserVal(false) + " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd " +
"Where " + SDBumos + " " +
"not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.NEXTBUMO=sl.NEXTBUMO and s.SKUBU=1) and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and sl.NEXTBUMO=i.NEXTBUMO and NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (4,5)" + Database.AndPlus(sItemTblNBM), true);
                Database.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SeikTbl + " (CODE,SKUBU,BUMO,NEXTBUMO,HOKAN" + Database.DateUserStr(false) + ") " +
"" +
"Select Distinct sl.CODE,1,sl.BUMO,sl.NEXTBUMO,sl.NEXTBUMO" + Database.DateUserVal(false) + " from " + AppStartup.SlipTbl + " sl," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd " +
"Where " + SDBumos + " " +
"not Exists(Select s.CODE from " + AppStartup.SeikTbl + " s Where s.CODE=sl.CODE and s.BUMO=sl.BUMO and s.NEXTBUMO=sl.NEXTBUMO and s.SKUBU=1) and KBAN=0 and HAND=0 and sl.CODE=i.CODE and sl.BUMO=i.BUMO and NOKANRI in(0,2) and sl.CODE=hd.CODE and sl.DOFUKUSUU in (4,5)" + Database.AndPlus(sItemTblNBM), true);
                // Lists slips dated on or after the first bucket date that have no item row for
                // their code and BUMO. Each one is pooled as an error and processing continues.
                r = "Select distinct s.CODE,s.BUMO from " + AppStartup.SlipTbl + " s left join " + AppStartup.ItemTbl + " i on s.CODE=i.CODE and s.BUMO=i.BUMO where (" + SDCodes + " " + Database.IsNull("i.CODE", false) + ") and NDATE>=" + Database.QuoteValue(Calendar.GetDate(1));
                //----以下、表内から出来るものに関してのエラー報告----
                if (QUe.GetSQL(r, false))
                {
                    do
                    {
                        AppStartup.Err.Pool(MessageTranslator.TransMsg(29835), MessageTranslator.TransMsg(395) + QUe.Code + MessageTranslator.TransMsg(145) + QUe.Bumo);
                    } while (QUe.Next());
                }

                // SDCodes is rebuilt without an alias or a trailing 'and' because the update below
                // adds it through PlusAnd.
                if (TextExtensions.isNull(dCode))
                {
                    SDCodes = "";
                }
                else
                {
                    SDCodes = " CODE=" + Database.QuoteValue(dCode);
                }

                // Slips of DOFUKUSUU 0 to 3 with a null NEXTBUMO get NotNextBumo, and obc holds
                // the number of rows changed.
                int obc = Database.ExeSQL("update " + AppStartup.SlipTbl + " set NEXTBUMO=" +
                                    Database.QuoteValue(AppGlobals.NotNextBumo) + Database.SetInputDate(false) +
                                    " where " + Database.PlusAnd(SDCodes) + Database.IsNull("NEXTBUMO", false) +
                                    " and DOFUKUSUU in (0,1,2,3)");
                if (obc > 0)
                {
                    // The ref flag becomes the negation of the dialog's answer and is handed back
                    // to the caller. Once it is false, later calls sharing the flag skip this
                    // dialog.
                    if (DoMsgNNB)
                    {
                        DoMsgNNB = !Calendar.MsgDlg(MessageTranslator.TransMsg(29826) + AppGlobals.NotNextBumo +
                                  MessageTranslator.TransMsg(23191) + "\r\n" + MessageTranslator.TransMsg(11950) + obc + "\r\n\r\n" + MessageTranslator.TransMsg(36363));
                    }
                    
                }
                TBe = new SeikTable();
                HBn = new SeikTable();
                if (TextExtensions.isNull(dCode))
                {
                    for (I = 1; I <= AppGlobals.Maxb; I++)
                    {
                        Database.ExeSQL("update " + AppStartup.SeikTbl + " set PV" + I + "=0 " + Database.SetInputDate(false) +
                                  "where (SDKAKU>=" + I + " and SKUBU=0) or SKUBU=1");
                    }
                }
                LastCAlefindStr = ""; Autter = "";
                // LastCAlefindStr caps the slip dates read by the main query. Day buckets stop at
                // the last bucket's date, inclusive. Week and ten- or fifteen-day buckets stop
                // before the next bucket's date when that index, plus the SaCaleP offset, still
                // fits inside WideCaleBucket.
                if (Calendar.GetCaleBucket(AppGlobals.Maxb) == Calendar.ConvD(AppUtilities.TBucketType.Day))
                {
                    LastCAlefindStr = " and NDATE<=" + Database.QuoteValue(Calendar.GetDate(AppGlobals.Maxb));
                }
                else if (TextExtensions.In((Calendar.GetCaleBucket(AppGlobals.Maxb)), Calendar.ConvD(AppUtilities.TBucketType.Week),
                        Calendar.ConvD(AppUtilities.TBucketType.Season10), Calendar.ConvD(AppUtilities.TBucketType.Season15))
                        && AppGlobals.Maxb + 1 + AppGlobals.SaCaleP < AppUtilities.WideCaleBucket.Length)
                {
                    Autter = Calendar.GetDate(AppGlobals.Maxb + 1);
                    LastCAlefindStr = " and NDATE<" + Database.QuoteValue(Autter);
                }
                else
                {
                    // Fallback for other bucket types, or when no next bucket fits: the first six
                    // characters of the last bucket's date with a fixed suffix, compared with <=.
                    LastCAlefindStr = " and NDATE<=" + Database.QuoteValue(TextExtensions.Substr(Calendar.GetDate(AppGlobals.Maxb), 0, 6) + "31O");
                }

                //基準日の月の伝票から使って所要を計算する
                if (QUe.GetSQL("Select s.CODE,s.BUMO,s.NEXTBUMO,sum(s.KVOL) as VOL,NDATE,s.DOSEIBAN " +
"from " + AppStartup.SlipTbl + " s," + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " hd  " +
"where " + SDBumos + "NDATE>=" + Database.QuoteValue(Calendar.GetDate(1)) + LastCAlefindStr + " " +
"and ((s.DOSEIBAN in(0,1) ) or ( s.DOSEIBAN in(2,4)  and hd.DOSEIBAN in(2,4)  ))  " +
"and KBAN=0 and HAND=0 and s.CODE=i.CODE and s.BUMO=i.BUMO and NOKANRI in(0,2) " +
"and s.CODE=hd.CODE" + Database.AndPlus(sItemTblNBM) + " " +
"Group by s.CODE,s.BUMO,s.NEXTBUMO,NDATE,s.DOSEIBAN Order by s.CODE,s.BUMO,s.NEXTBUMO,NDATE", false))
                {
                    // When the counter is already visible, this loop leaves it alone: it neither
                    // starts, advances nor stops it, and it does not break on its cancel flag.
                    bool counterVisible = AppStartup.Counter.Visible;
                    if (!counterVisible)
                    {
                        AppStartup.Counter.Start(MessageTranslator.TransMsg(29836), QUe.RecordCount, "", true);
                    }
                    LastCode = ""; LastBumo = ""; LastNBumo = "";
                    do
                    {
                        if (!counterVisible)
                        {
                            AppStartup.Counter.Count(); AppStartup.Counter.CMsg2(QUe.Code, false); 
                            if (AppStartup.Counter.Canceled)
                            {
                                break;
                            }
                        }
                        // Item settings (DRate, the expiry periods, TaniKouki) are read for each
                        // row and feed ComputeSDKakuPoint.
                        Database.GetItemRc(QUe.Code, QUe.Bumo, ref Item, "", true);
                        I = Calendar.CaleFindNew(QUe.NDate, -1, out sw2);//基準日前
                        if (sw2 == 0 || sw2 == 2 && settings.UsePrevDay)
                        {
                            // On a new key the pending rows of the previous key are posted first,
                            // then the SKUBU 0 and SKUBU 1 rows of the new key are loaded. YoTbe
                            // and YoHBn record whether each was found, and they gate every write
                            // until the next key change.
                            if ((LastCode != QUe.Code || LastBumo != QUe.Bumo || LastNBumo != QUe.NextBumo) )
                            {
                                if (TextExtensions.In(TBe.DbState, DataRowState.Modified, DataRowState.Added))
                                { TBe.Post(true, false, true); }
                                if (TextExtensions.In(HBn.DbState, DataRowState.Modified, DataRowState.Added))
                                { HBn.Post(true, false, true); }
                                YoTbe = false; YoHBn = false;
                                //伝票テーブルがあるのに所要レコードが無い事は、もう無い筈。
                                if (TBe.GetSQLw("Select * from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(QUe.Code) +
                                              " and BUMO=" + Database.QuoteValue(QUe.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(QUe.NextBumo) + " and SKUBU=0"))
                                { YoTbe = true; }
                                else
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(29827), MessageTranslator.TransMsg(29828) + "\r\n" + MessageTranslator.TransMsg(29829) + "\r\n" +
                                                MessageTranslator.TransMsg(23075) + MessageTranslator.TransMsg(1612) + QUe.Code + "/" + MessageTranslator.TransMsg(5433) + QUe.Bumo + "/" + MessageTranslator.TransMsg(14517) + QUe.NextBumo);
                                }
                                // A missing SKUBU 1 row is reported only for DOSEIBAN values
                                // outside bjs_SeibanSet, since only those keys write to HBn.
                                if (HBn.GetSQLw("Select * from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(QUe.Code) +
                                              " and BUMO=" + Database.QuoteValue(QUe.Bumo) + " and NEXTBUMO=" + Database.QuoteValue(QUe.NextBumo) + " and SKUBU=1"))
                                { YoHBn = true; }
                                else if (!TextExtensions.In(QUe.DoSeiban, AppGlobals.bjs_SeibanSet))
                                {
                                    AppStartup.Err.Pool(MessageTranslator.TransMsg(29830), MessageTranslator.TransMsg(29828) + "\r\n" + MessageTranslator.TransMsg(29829) + "\r\n" +
                                                MessageTranslator.TransMsg(23075) + MessageTranslator.TransMsg(1612) + QUe.Code + "/" + MessageTranslator.TransMsg(5433) + QUe.Bumo + "/" + MessageTranslator.TransMsg(14517) + QUe.NextBumo);
                                }
                            }
                            if (YoTbe)
                            {
                                // M is the confirmation point computed from today's point, the
                                // row's values and the item's settings. It only matters when
                                // SalesDetailConfirm is pulled forward below.
                                M = Database.ComputeSDKakuPoint(AppGlobals.TodayPoint, TBe.All, Item.DRate,
                                                 Item.ExpiryPeriod, Item.ExpiryPeriod2, Item.TaniKouki, sw2);
                                // SalesDetailConfirm moves only when it lies before bucket I, and
                                // then it becomes the smaller of M and I. The exception is a
                                // seiban key with no slip on this date whose PSUMI is null or not
                                // 'B', which leaves it unchanged. Example: SalesDetailConfirm 2
                                // and I 5 give 4 when M is 4, and 5 when M is 7.
                                if (TBe.SalesDetailConfirm < I)
                                {
                                    if (TextExtensions.In(QUe.DoSeiban, AppGlobals.bjs_SeibanSet)
                                       && Database.GetInt("Select Count( * ) from " + AppStartup.SlipTbl + " where (" + Database.IsNull("PSUMI", false) +
                                                  " or " + AppStartup.LedgerDb.NotEqOrNull("PSUMI", Database.QuoteValue("B")) + ") and KBAN=0 and HAND=0" +
                                                  " and CODE=" + Database.QuoteValue(QUe.Code) + " and BUMO=" + Database.QuoteValue(QUe.Bumo) +
                                                  " and NEXTBUMO=" + Database.QuoteValue(QUe.NextBumo) + " and NDATE=" + Database.QuoteValue(QUe.NDate)) == 0)
                                    //全部生産が出来ていないまたは計画の伝票しか無い場合
                                    {
                                        sw = I;
                                    }
                                    else
                                    {
                                        if (M < I)
                                        { TBe.SalesDetailConfirm = M; }
                                        else
                                        { TBe.SalesDetailConfirm = I; }
                                        sw = I;
                                    }
                                }
                                else
                                {
                                    sw = TBe.SalesDetailConfirm;
                                }
                                if (TextExtensions.In(QUe.DoSeiban, AppGlobals.bjs_SeibanSet))
                                {
                                    for (int pv = sw + 1; pv < I; pv++)
                                    { TBe.SetPV(pv, 0); }
                                }
                                else
                                {
                                    for (int pv = TBe.SalesConfirm + 1; pv < I; pv++)
                                    {
                                        if (DoDelete)
                                        {
                                            TBe.SetPV(pv, 0);
                                        }
                                    }
                                }
                                if (TBe.SalesConfirm < I)
                                {
                                    if (TextExtensions.In(QUe.DoSeiban, AppGlobals.bjs_SeibanSet))
                                    { TBe.SalesConfirm = AppGlobals.Maxb; }
                                    else
                                    { TBe.SalesConfirm = I; }
                                }
                                if (Calendar.GetDate(I) == QUe.NDate)
                                {
                                    TBe.SetPV(I, QUe.Volume2);
                                }
                                else
                                {
                                    TBe.SetPV(I, QUe.Volume2 + TBe.GetPV(I, false));
                                }
                                // The SKUBU 1 row receives the same write, but only for keys
                                // outside bjs_SeibanSet.
                                if (YoHBn && !TextExtensions.In(QUe.DoSeiban, AppGlobals.bjs_SeibanSet))
                                { //直接支給所要
                                    if (Calendar.GetDate(I) == QUe.NDate)
                                    {
                                        HBn.SetPV(I, QUe.Volume2);
                                    }
                                    else
                                    {
                                        HBn.SetPV(I, QUe.Volume2 + HBn.GetPV(I, false));
                                    }
                                }
                            }
                            LastCode = QUe.Code;
                            LastBumo = QUe.Bumo;
                            LastNBumo = QUe.NextBumo;
                        }
                    } while (QUe.Next());
                    if (!counterVisible)
                    {
                        AppStartup.Counter.Max(); AppStartup.Counter.Stop();
                    }
                    // The last key's rows are still pending when the loop ends, so they are posted
                    // here.
                    if (TextExtensions.In(TBe.DbState, DataRowState.Modified, DataRowState.Added))
                    {
                        TBe.Post(true, false, true);
                    }
                    if (TextExtensions.In(HBn.DbState, DataRowState.Modified, DataRowState.Added))
                    {
                        HBn.Post(true, false, true);
                    }
                }
                // Cancelling the counter makes the method return false, but EndTrans still commits
                // the rows posted so far.
                rtn = (!AppStartup.Counter.Canceled);
                Database.EndTrans(MessageTranslator.TransMsg(35096));
            }
            catch (Exception ex)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(35096), ex);
            }
            finally
            {
                // Runs on every path after the transaction starts. It restores UsePrevDay, records
                // a change time under the key XSEIK, pools an error when the result is false, and
                // frees the query.
                settings.UsePrevDay = prevUsePrevDay;
                ChangeLog.WriteKeyChangedTime("XSEIK");    //所要
                if (!rtn)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(29837), "");
                }
                QUe.Free();
                Calendar.MouseD();
            }
            return rtn;
        }
        //------------------------------------------------------------------
        public void WriteSeibRecord(String Code, String startDate, String endDate)
        {
            // A null or empty Code means all codes; otherwise sCode and jouken restrict the work
            // to that code.
            String sCode = "";
            if (TextExtensions.isNotNull(Code))
            {
                sCode = " and CODE=" + Database.QuoteValue(Code);
            }
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(45790), true);
                // Locks every head with Seib records in the date range, and PROJONLY 0 or 2,
                // before any write.
                Database.LockWithAllHead("where CODE in(select CODE from " + AppStartup.SeibTbl + " where NDATE>=" + Database.QuoteValue(startDate) +
                                   " and NDATE<=" + Database.QuoteValue(endDate) + sCode + ") and PROJONLY in(0,2)",
                                   true, "", false);

                AppStartup.Counter.Start(MessageTranslator.TransMsg(45829), 0, "", true);
                // All PV buckets of the SKUBU 15 rows are zeroed first, with no date filter. Codes
                // with no Seib rows in the range therefore end with zero in every bucket.
                Database.ExeSQLNoInputDate("update " + AppStartup.SeikTbl + " set " + Database.MakePVStr(1, AppGlobals.Maxb, "", ",", "=0") + " where SKUBU=15" + sCode);
                AppStartup.Counter.Count(); AppStartup.Counter.Stop();
                var SBe = new SeibanTable();
                String kizCode = "";
                String kizBumo = "";
                TSeikRc SSRc;
                SSRc = default(TSeikRc);
                // SehinList collects one SKUBU 15 record per code and BUMO, built from the ordered
                // Seib rows before anything is written.
                List<TSeikRc> SehinList = new List<TSeikRc>();
                Boolean CalefindSw;
                String jouken = "";
                if (TextExtensions.isNotNull(Code))
                {
                    jouken = " and s.CODE=" + Database.QuoteValue(Code);
                }
                SeikTable SQw;
                if (SBe.GetSQL("select s.* from " + AppStartup.SeibTbl +
                               " s left join " + AppStartup.HeadTbl + " h" +
                               " on s.CODE=h.CODE" +
                               " where s.NDATE>=" + Database.QuoteValue(startDate) + " and s.NDATE<=" + Database.QuoteValue(endDate) + jouken + " and h.PROJONLY in(0,2)" +
                               " order by s.CODE,s.BUMO,s.NDATE", false))
                {
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(45830), SBe.RecordCount, "", true);
                    do
                    {
                        // A change of code or BUMO closes the current record. The first row has no
                        // previous record, which the null check on kizCode skips.
                        if (kizCode != SBe.Code || kizBumo != SBe.Bumo)
                        {
                            if (TextExtensions.isNotNull(kizCode))
                            {
                                SehinList.Add(SSRc);
                            }
                            kizCode = SBe.Code;
                            kizBumo = SBe.Bumo;
                            // Each new record starts from TSeikRc(0) with NotNextBumo and SKUBU
                            // 15.
                            SSRc = new TSeikRc(0);
                            SSRc.Code = SBe.Code;
                            SSRc.Bumo = SBe.Bumo;
                            SSRc.NextBumo = AppGlobals.NotNextBumo;
                            SSRc.SKubu = 15;
                        }
                        // Dates whose bucket index is not positive add nothing. Several dates in
                        // one bucket sum their KeyVolume.
                        int I = Calendar.CaleFindNr(SBe.NDate, -1, out CalefindSw);
                        if (I > 0)
                        { SSRc.PV[I] += SBe.KeyVolume; }
                        AppStartup.Counter.Count();
                    } while (SBe.Next());
                    // The record for the last key is not added inside the loop, so it is appended
                    // here. The comparison with the list's last entry keeps a key from being added
                    // twice.
                    if (TextExtensions.isNotNull(SSRc.Code))
                    {
                        if (SehinList.Count == 0 || SehinList[SehinList.Count - 1].Code != SSRc.Code ||
                            SehinList[SehinList.Count - 1].Bumo != SSRc.Bumo)
                        {
                            SehinList.Add(SSRc);
                        }
                    }
                    AppStartup.Counter.Stop();
                }
                AppStartup.Counter.Start(MessageTranslator.TransMsg(45831), SehinList.Count, "", true);
                SQw = new SeikTable();
                foreach (TSeikRc SeOsd in SehinList)
                {
                    // An existing SKUBU 15 row is overwritten with Put and posted; a missing one
                    // is inserted.
                    if (SQw.GetSQL("select * from " + AppStartup.SeikTbl + " where CODE=" + Database.QuoteValue(SeOsd.Code) +
                                   " and BUMO=" + Database.QuoteValue(SeOsd.Bumo) + " and SKUBU=15", false))
                    {
                        SQw.Put(SeOsd, 0);
                        SQw.Post(true, false, true);
                    }
                    else
                    {
                        SQw.Insert(SeOsd);
                    }
                    AppStartup.Counter.Count();
                }
                AppStartup.Counter.Stop();
                Database.EndTrans(MessageTranslator.TransMsg(45790));
            }
            catch (DbOperationException ex)
            {
                ((SqlBuilder)Database).RBTrans(MessageTranslator.TransMsg(45790));
                // After the rollback the error is shown; only DbOperationException is handled
                // here.
                AppStartup.Err.Show(MessageTranslator.TransMsg(45832), ex, 0);
            }
        }
        /// <summary>
        /// Appends the day to yearMonth, but uses the month's last day instead when the day
        /// compares at or above that value as a string. Example: with MaxDay 30, day '31' becomes
        /// '30' and day '15' stays '15'.
        /// </summary>
        private string AppendClampedDay(string yearMonth, string day)
        {
            string result;
            if (string.Compare(day, Calendar.MaxDay(yearMonth).ToString()) >= 0)
            {
                result = yearMonth + Calendar.MaxDay(yearMonth).ToString();
            }
            else
            {
                result = yearMonth + day;
            }
            return result;
        }//------------------------------
        /// <summary>
        /// These bodies do nothing; MRenkeiAll always returns true, so its callers see success
        /// without any work.
        /// </summary>
        public void MotoToJibun(int tNum, int sw) { return; }
        public bool MRenkeiAll(string Mototbl, int tNum, int sw) { return true; }
        public void RenkeiDelete(string MotoTbl, int tNum) { return; }
        public void MasterRenkei(int sw) { }
        //------------------------------------
        //本オーダ行と引当の照合
        public bool HikiCheck(bool NoMsg)
        {
            // rtn stays true unless a dialog is shown, in which case it takes the dialog's answer.
            bool rtn = true;
            int count = 0;
            AppStartup.Log.Write(1, MessageTranslator.TransMsg(23550), true);
            var slips = new SlipTable();
            var chng = new ChngTable();
            // First check: slips of heads with DOSEIBAN 0 or 1 that match a PrtsTbl row valid on
            // the slip date, with BUMO equal to the slip's or 'ALL', when HikiTbl holds no row
            // with the same PORDER, PEDA, parent code and child code. A null SDATE or EDATE leaves
            // that side open. The child's item row is matched on NEXTBUMO for DOFUKUSUU 4 and 5,
            // and on the head's MAINBUMO for 0 to 3.
            string r = "select s.PORDER,s.PEDA,s.CODE,p.KCODE,s.BUMO,s.VENDOR,s.NDATE,s.KVOL,s.TJITU \r\n" +
                "from " + AppStartup.SlipTbl + " s," + AppStartup.PrtsTbl + " p," + AppStartup.HeadTbl + " a," + AppStartup.ItemTbl + " i\r\n" +
                "where not exists(select s.PORDER,s.PEDA from " + AppStartup.HikiTbl + " h\r\n" +
                "where s.PORDER=h.PORDER and s.PEDA=h.PEDA  and s.CODE=h.OYACODE and h.CODE=p.KCODE and p.NOKANRI in(0,2))\r\n" +
                "and (s.BUMO=p.BUMO or p.BUMO=" + Database.QuoteValue("ALL") + ") and s.CODE=p.CODE and \r\n" +
                "(p.SDATE<=s.NDATE or " + Database.IsNull("p.SDATE", false) + ") and (s.NDATE<=p.EDATE or " + Database.IsNull("p.EDATE", false) + ") and i.CODE=p.KCODE \r\n" +
                "and (a.DOFUKUSUU in (4,5) and i.NEXTBUMO=s.BUMO or a.DOFUKUSUU in (0,1,2,3) and i.BUMO=a.MAINBUMO)\r\n" +
                " and i.NOKANRI in(0,2) and p.NOKANRI in(0,2) and a.CODE=s.CODE and a.DOSEIBAN in(0,1) ";
            if (slips.GetSQL(r, false))
            {
                count = 0;
                do
                {
                    // A hit is counted only when the child has no ChngTbl row or its CDATE lies
                    // after the slip date; children changed on or before that date are passed
                    // over.
                    if (!chng.GetSQL("select CDATE from " + AppStartup.ChngTbl + " where CODE=" + Database.QuoteValue(slips.KCode), false) ||
                        chng.CDate.CompareTo(slips.NDate) > 0)
                    {
                        count++;
                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(29838) + MessageTranslator.TransMsg(12860) + slips.POrder + MessageTranslator.TransMsg(2) + slips.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + slips.Code + MessageTranslator.TransMsg(248) + slips.KCode + MessageTranslator.TransMsg(145) + slips.Bumo + MessageTranslator.TransMsg(247) + slips.Vendor + MessageTranslator.TransMsg(291) + Calendar.ShowDateFormat(slips.NDate) + MessageTranslator.TransMsg(15) + Database.ParenthesizeNumber(slips.KeyVolume) + MessageTranslator.TransMsg(11333) + Database.ParenthesizeNumber(slips.ActualQuantity), true);
                    }
                } while (slips.Next());
                if (count > 0)
                {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(3826) + count.ToString() + MessageTranslator.TransMsg(385), true);
                }
                // The first dialog appears only when NoMsg is false and at least one hit was
                // counted.
                if (count > 0 && !NoMsg)
                {
                    rtn = Calendar.MsgDlg(MessageTranslator.TransMsg(29839) + "\r\n" + MessageTranslator.TransMsg(23518) + "\r\n" + MessageTranslator.TransMsg(23519));
                }
            }
            //ブツチェック
            r = "select s.PORDER,s.PEDA,s.CODE,p.KCODE,s.BUMO,s.VENDOR,s.NDATE,s.KVOL,h.KVOL as HVOL,p.SIYOU,p.SIYOUW,p.SIYOUF \r\n" +
                "from " + AppStartup.SlipTbl + " s," + AppStartup.PrtsTbl + " p," + AppStartup.HikiTbl + " h," + AppStartup.ItemTbl + " i\r\n" +
                "where s.PORDER=h.PORDER and s.PEDA=h.PEDA  and s.CODE=h.OYACODE and h.CODE=p.KCODE and p.NOKANRI in(0,2)\r\n" +
                "and i.CODE=p.KCODE and i.BUMO=h.BUMO and i.NOKANRI in(0,2)\r\n" +
                "and (" + AppStartup.LedgerDb.NotEqOrNull("SIYOUW", "0") +
                " and i.HIKILOTS>0 and abs(h.KVOL-((" + Database.SQL.Func.Ceil(Database.SQL.Func.Ceil("s.KVOL*p.SIYOU/SIYOUW") + "/i.HIKILOTS") +
                    "*i.HIKILOTS)+p.SIYOUF))>" + Calendar.F45GosaStr(settings.PeriodVol) + " or SIYOUW=0 and i.HIKILOTS<=0 and " +
                    "abs(h.KVOL-(s.KVOL*p.SIYOU+p.SIYOUF))>" + Calendar.F45GosaStr(settings.PeriodVol) + ")\r\n" +
                "and s.CODE=p.CODE and (p.SDATE<=s.NDATE or " + Database.IsNull("p.SDATE", false) + ")\r\n" +
                "and (s.NDATE<=p.EDATE or " + Database.IsNull("p.EDATE", false) + ")";
            // Second check: allocation rows whose KVOL differs from the expected amount by more
            // than the F45GosaStr tolerance. When NotEqOrNull accepts SIYOUW against 0 and
            // HIKILOTS is positive, expected = ceil(ceil(KVOL*SIYOU/SIYOUW)/HIKILOTS)*HIKILOTS +
            // SIYOUF. When SIYOUW is 0 and HIKILOTS is not positive, expected = KVOL*SIYOU +
            // SIYOUF. Example: KVOL 10, SIYOU 3, SIYOUW 4, HIKILOTS 5 and SIYOUF 1 give 8, then 2
            // lots, so 11.
            if (slips.GetSQL(r, false))
            {
                // This dialog is shown only when the first check counted nothing, so one call asks
                // the user at most once.
                if (!NoMsg && count == 0)
                {
                    rtn = Calendar.MsgDlg(MessageTranslator.TransMsg(23624) + "\r\n" + MessageTranslator.TransMsg(23518) + "\r\n" + MessageTranslator.TransMsg(23519));
                }
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(23625), true);
                count = 0;
                (AppGlobals.OutPutJournal) = true;
                do
                {
                    count++;
                    AppStartup.Log.Write(1, "  " + MessageTranslator.TransMsg(12860) + slips.POrder + MessageTranslator.TransMsg(2) + slips.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + slips.Code + MessageTranslator.TransMsg(248) + slips.KCode + MessageTranslator.TransMsg(145) + slips.Bumo + MessageTranslator.TransMsg(247) + slips.Vendor + MessageTranslator.TransMsg(291) + Calendar.ShowDateFormat(slips.NDate) + MessageTranslator.TransMsg(29840) + Database.ParenthesizeNumber(slips.KeyVolume) + MessageTranslator.TransMsg(23626) + Database.ParenthesizeNumber(slips.HVolume) + MessageTranslator.TransMsg(23524) + Database.ParenthesizeNumber(slips.UsageAmount) + MessageTranslator.TransMsg(23525) + Database.ParenthesizeNumber(slips.UsageAmountW) + MessageTranslator.TransMsg(21738) + Database.ParenthesizeNumber(slips.UsageAmountF), true);
                    // The same details also go through Log.Write with 45 and the slip code, after
                    // OutPutJournal has been set above.
                    AppStartup.Log.Write(45, MessageTranslator.TransMsg(24490), slips.Code, MessageTranslator.TransMsg(12860) + slips.POrder + MessageTranslator.TransMsg(2) + slips.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + slips.Code + MessageTranslator.TransMsg(248) + slips.KCode + MessageTranslator.TransMsg(145) + slips.Bumo + MessageTranslator.TransMsg(247) + slips.Vendor + MessageTranslator.TransMsg(291) + Calendar.ShowDateFormat(slips.NDate) + MessageTranslator.TransMsg(29840) + Database.ParenthesizeNumber(slips.KeyVolume) + MessageTranslator.TransMsg(23626) + Database.ParenthesizeNumber(slips.HVolume) + MessageTranslator.TransMsg(23524) + Database.ParenthesizeNumber(slips.UsageAmount) + MessageTranslator.TransMsg(23525) + Database.ParenthesizeNumber(slips.UsageAmountW) + MessageTranslator.TransMsg(21738) + Database.ParenthesizeNumber(slips.UsageAmountF), true);
                } while (slips.Next());
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(3826) + count.ToString() + MessageTranslator.TransMsg(385), true);
            }
            slips.Free(); chng.Free();
            AppStartup.Log.End(MessageTranslator.TransMsg(23551), false);
            return rtn;
        }
        //------------------------------------
        //ダミーセット
        //------------------------------------
        public void WriteClientName(String Str) { return; }
        //------------------------------------
        //システム処理
        //------------------------------------
        public static string cActSysMisettei = MessageTranslator.TransMsg(32499);
        /// <summary>
        /// Both system hooks have empty bodies.
        /// </summary>
        public void SystemShokika() { return; }
        public void SystemShuuryou() { return; }

        private sealed partial class SeikMerger
        {
            /// <summary>
            /// StartIndex is the first bucket Accumulate touches. Hokan and NextBumo are stamped
            /// onto the total whenever a SKUBU 0 record is added.
            /// </summary>
            public int StartIndex;
            public string Hokan;
            public string NextBumo;
            public AccountingFormatter Owner;

            /// <summary>
            /// Adds rec's buckets StartIndex to Maxb into total for SKubu 0, 4 and 7, and subtracts
            /// them for 2, 3 and 6. The updated total is copied into a fresh record that is
            /// returned. Any other SKubu leaves total alone and returns an empty TSeikRc(0).
            /// Example: StartIndex 3, total PV3 10 and a SKubu 2 record with PV3 4 leave 6, and PV1
            /// and PV2 are not touched.
            /// </summary>
            internal TSeikRc Accumulate(TSeikRc total, TSeikRc rec)
            {
                TSeikRc result = new TSeikRc(0);
                switch (rec.SKubu)
                {
                    case 0:
                    case 4:
                    case 7:
                        for (int i = StartIndex; i <= AppGlobals.Maxb; i++)
                        {
                            total.PV[i] = total.PV[i] + rec.PV[i];
                        }
                        total.Recover = total.Recover + rec.Recover;
                        if (rec.SKubu == 0)
                        {
                            total.Hokan = Hokan;
                            total.NextBumo = NextBumo;
                        }
                        total.CopySeikTo(ref result);
                        break;
                    case 2:
                    case 3:
                    case 6:
                        for (int i = StartIndex; i <= AppGlobals.Maxb; i++)
                        {
                            total.PV[i] = total.PV[i] - rec.PV[i];
                        }
                        // Recover is added even for the subtracting kinds.
                        total.Recover = total.Recover + rec.Recover;
                        total.CopySeikTo(ref result);
                        break;
                }
                return result;
            }
        }
    }
}
