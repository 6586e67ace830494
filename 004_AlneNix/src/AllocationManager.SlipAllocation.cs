/*
 * Selects candidate hiki rows for a project row and moves quantity between hiki rows, slips and
 * seiban records, by building SQL text and running it through table wrapper objects that hold a
 * current row. GetProjPOrderWhenNullOrFukusuuOfHiki fills the caller's DataRowEditor, choosing a
 * query by NextEda and DoSeiban and ordering preferred rows first. HikiateOneSlip and
 * HikiateS_Seiban charge a hiki row's KeyVolume against a slip or against a seiban's purchase
 * links, and split what does not fit into a new row with no target. SetSeibanHikiZumiOnly copies a
 * seiban along chains of IPORDER links onto slips that have none. Each wrapper writes its changes
 * back through Post or Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix
{
    public partial class AllocationManager
    {
        #region Member

        /// <summary>
        /// Static, like the three lists below, so the value is shared by every AllocationManager;
        /// no code in this file reads or writes these members.
        /// </summary>
        public static string cNull = "null";
        public static List<string> ClearedSlip = new List<string>();
        public static List<string> SeibHKuList = new List<string>();
        public static List<string> SeibZensuuHikiateSActAriList = new List<string>();
        #endregion

        /// <summary>
        /// Returns true unless a query it depends on reports failure; the rows it finds are left in
        /// Data, which is cleared first, so on failure Data holds whatever the failed query left.
        /// </summary>
        public bool GetProjPOrderWhenNullOrFukusuuOfHiki(
           ProjectTable pd,
           ref DataRowEditor Data)
        {
            bool Result = true;
            ProjectTable cfg = new ProjectTable();
            ProjectTable projPOrderCfg = new ProjectTable();
            SlipTable projPOrderSlip = new SlipTable();
            TSlipRc pOrderSlip = default(TSlipRc);
            String whereStr = "";

            String orderByStr = "";
            String joinXKuStr = "";
            String whereHeadStr = "";


            Data.Clear();

            // The lambda captures joinXKuStr, whereHeadStr and orderByStr as variables rather than
            // copies, so when it runs in the DoSeiban 1 branch below it sees the values assigned
            // just before the call.
            Func<DataRowEditor, bool> getAllData = data =>
           {
               bool localResult = true;
               String getAllDataStr = "";
               String orderStr = "";

               // Loads the project row for the seiban, branch and next branch again; cfg is the
               // same object the outer else branch already filled with CODE.
               if (cfg.GetSQL("select CODE,PORDER,PEDA from " + AppGlobals.ProjTbl + " where " +
                              Database.MakeProjStr(pd.Seiban, pd.BEda, pd.NextEda, 0, "")))
               {
                   // Continues only when the project has a POrder that is not
                   // AppGlobals.cFukuSuuPOrder; otherwise the lambda returns false and Data stays
                   // empty.
                   if (cfg.POrder.isNotNull() && cfg.POrder != AppGlobals.cFukuSuuPOrder)
                   {
                       if (projPOrderSlip.GetSQL("select * from " + AppGlobals.SlipTbl + " where " +
                                                 Database.MakePOrderEKStr(cfg.POrder, cfg.ProcessBranch)) == false)
                       {
                           localResult = false;
                           return localResult;
                       }

                       // The slip row supplies POrder, PEda and WCode, which narrow the hiki query
                       // together with the project's Code and DoSeiban.
                       pOrderSlip = projPOrderSlip.All;

                       getAllDataStr = "select * from " + AppGlobals.HikiTbl + " where " +
                                       Database.MakePOrderECodeStr(pOrderSlip.POrder, pOrderSlip.PEda, pd.Code) +
                                       " and WCODE=" + Database.MojiIns(pOrderSlip.WCode) +
                                       " and DOSEIBAN=" + pd.DoSeiban;

                       // For these PStatus values the comparison uses the old KVOL from
                       // pd.GetOldDcm instead of the current KeyVolume; either way, rows whose
                       // KVOL matches sort first.
                       if (pd.PStatus.In(new int[] { 10, 102, 7, 72, 8, 82 }))
                       {
                           orderStr = " order by (case when KVOL=" + Database.KakkoF(pd.GetOldDcm("KVOL")) + " then 0 else 1 END)";
                       }
                       else
                       {
                           orderStr = " order by (case when KVOL=" + Database.KakkoF(pd.KeyVolume) + " then 0 else 1 END)";
                       }

                       // For DoSeiban 1 the slip query is joined by union with whereHeadStr,
                       // prefixed by the saiki WITH text and ordered by orderByStr; orderStr is
                       // not used then.
                       if (pd.DoSeiban.In(new int[] { 1 }))
                       {
                           getAllDataStr = joinXKuStr + " select h.* from (" + whereHeadStr + " union " + getAllDataStr + ") h " + orderByStr;
                       }
                       else
                       {
                           getAllDataStr += orderStr;
                       }

                       if (data.GetSQL(getAllDataStr) == false)
                       {
                           localResult = false;
                       }
                   }
                   else
                   {
                       localResult = false;
                   }
               }
               return localResult;
           };

            // NextEda 0 reads the link table directly; a DoSeiban of 0 takes the slip-based query;
            // every other case builds the saiki query.
            if (pd.NextEda == 0)
            {
                //あらかじめ手配を持っている検査出庫指示

                if (pd.POrder.isNotNull())
                {
                    // When pd has a POrder, the link row with the same PORDER and PEDA gets sort
                    // key 0 and so comes first.
                    orderByStr = " order by (case when (PORDER=" + Database.MojiIns(pd.POrder) +
                                 " and PEDA=" + pd.ProcessBranch + ") then 0 else 1 end)";
                }

                // Columns are renamed to match hiki rows: HID is a constant 0 and HVOL is returned
                // as KVOL.
                if (Data.GetSQL("select 0 as HID,PORDER,PEDA,HVOL as KVOL from " +
                                AppGlobals.LnkPTbl + " where SEIBAN=" + Database.MojiIns(pd.Seiban) +
                                " and BEDA=" + pd.BEda + orderByStr) == false)
                {
                    Result = false;
                }
            }
            else if (pd.DoSeiban.In(new int[] { 0 }))
            {
                Result = getAllData(Data);
            }
            else
            {
                //あらかじめ手配を持っている出庫指示
                if (cfg.GetSQL("select CODE from " + AppGlobals.ProjTbl + " where " +
                               Database.MakeProjStr(pd.Seiban, pd.BEda, pd.NextEda, 0, "")) == false)
                {
                    // Without the project's CODE the filters on h.OYACODE and s.CODE below cannot
                    // be built, so the method stops here.
                    Result = false;
                    return Result;
                }

                // Every ordering below puts rows of the same seiban and branch first; the second
                // key depends on pd: its own POrder, then a null IPORDER, then a matching KVOL.
                if (pd.POrder.isNotNull())
                {
                    orderByStr = " order by (case when (h.SEIBAN=" + Database.MojiIns(pd.Seiban) +
                                 " and h.BEDA=" + pd.BEda.ToString() +
                                 ") then 0 else 1 end)" +
                                 ",(case when (h.IPORDER=" + Database.MojiIns(pd.POrder) + " and h.IEDA=" + pd.ProcessBranch +
                                 ") then 0 else 1 end)";
                }
                else if (pd.DoSeiban.In(new int[] { 1 }))
                {
                    orderByStr = " order by (case when (h.SEIBAN=" + Database.MojiIns(pd.Seiban) + " and h.BEDA=" + pd.BEda + ")" +
                                 " then 0 else 1 end)" +
                                 ",(case when " + Database.IsNull("h.IPORDER") + " then 0 else 1 end)" +
                                 ",(case when h.KVOL=" + Database.KakkoF(pd.KeyVolume) + " then 0 else 1 end)";
                }
                else
                {
                    orderByStr = " order by (case when (h.SEIBAN=" + Database.MojiIns(pd.Seiban) + " and h.BEDA=" + pd.BEda + ")" +
                                 " then 0 else 1 end)" +
                                 ",(case when h.KVOL=" + Database.KakkoF(pd.KeyVolume) + " then 0 else 1 end)";
                }

                // Finds other active project rows for the same Code with positive KVOL whose
                // PORDER or PEDA differ from pd's, so their hiki rows can be ranked lower.
                if (projPOrderCfg.GetSQL("select PORDER,PEDA from " + AppGlobals.ProjTbl + " where SEIBAN=" +
                                         Database.MojiIns(pd.Seiban) + " and BEDA=" + pd.BEda +
                                         " and RBAN=0 and CODE=" + Database.MojiIns(pd.Code) +
                                         " and PSTATUS in (1,12,10,102,11,112,55,552,6,62,7,72,77,772,-7,-72,8,82,88,882,-8,-82,9,92)" +
                                         " and KVOL>0 and (" + AppGlobals.LL.NotEqOrNull("PORDER", Database.MojiIns(pd.POrder)) +
                                         " or " + AppGlobals.LL.NotEqOrNull("PEDA", pd.ProcessBranch.ToString()) + ")" +
                                         " and " + Database.IsNotNull("PORDER")))
                {
                    do
                    {
                        // Adds one (IPORDER, IEDA) condition per returned project row, combined
                        // through Database.PlusOr.
                        whereStr = Database.PlusOr(whereStr) + "(h.IPORDER=" + Database.MojiIns(projPOrderCfg.POrder) + " and h.IEDA=" +
                                   projPOrderCfg.ProcessBranch + ")";
                    } while (projPOrderCfg.Next());

                    if (whereStr.isNotNull())
                    {
                        if (pd.POrder.isNotNull())
                        {
                            // With pd's own POrder present, the second key becomes 0 for pd's
                            // POrder, 2 for the other project orders and 1 for the rest, so rows
                            // tied to other orders sort after unrelated ones.
                            orderByStr = " order by (case when (h.SEIBAN=" + Database.MojiIns(pd.Seiban) +
                                         " and h.BEDA=" + pd.BEda.ToString() + ")" +
                                         " then 0 else 1 end)" +
                                         ",(case when (h.IPORDER=" + Database.MojiIns(pd.POrder) + " and h.IEDA=" + pd.ProcessBranch +
                                         ") then 0 else (case when (" + whereStr + ") then 2 else 1 end) end)";
                        }
                        else
                        {
                            // Without pd's POrder a further key is appended: rows of the other
                            // project orders get 3 and others 2, so they go last among otherwise
                            // equal rows.
                            orderByStr = orderByStr + ",(case when (" + whereStr + ") then 3 else 2 end)";
                        }
                    }
                }

                joinXKuStr = Database.MakeWithKuSeib(pd.Seiban, pd.BEda.ToString(), true);

                // Joins hiki rows to their slips and to the saiki rows from joinXKuStr on
                // IPORDER/IEDA, keeping only rows for pd's Code whose parent code matches the
                // project's CODE.
                whereHeadStr =
                    " select h.* from " + AppGlobals.HikiTbl + " h," + AppGlobals.SlipTbl + " s,saiki " +
                    " where h.IPORDER=saiki.koip and h.IEDA=saiki.koed and s.PORDER=h.PORDER and s.PEDA=h.PEDA " +
                    " and h.CODE=" + Database.MojiIns(pd.Code) + " and h.OYACODE = " + Database.MojiIns(cfg.Code) +
                    " and s.CODE=" + Database.MojiIns(cfg.Code) + "";

                //製品一括の場合全製番取得
                if (pd.DoSeiban.In(new int[] { 1 }))
                {
                    // DoSeiban 1 also needs the slip-based rows, so the lambda unions them with
                    // whereHeadStr instead of running whereHeadStr alone.
                    Result = getAllData(Data);
                }
                else if (Data.GetSQL(joinXKuStr + whereHeadStr + orderByStr) == false)
                {
                    Result = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// Charges hd's KeyVolume to hikiateSlip, splitting any excess into a new unassigned hiki
        /// row, then passes every touched row to JoinHikiAll.
        /// </summary>
        public void HikiateOneSlip(
          HikiTable hd,
          SlipTable oyaSlipRc,
          SlipTable hikiateSlip)
        {
            //引当先の未引当がない場合は飛ばす

            if (hikiateSlip.KeyVolumeOriginal - hikiateSlip.HVolume == 0)
            {
                // A slip whose KeyVolumeOriginal equals HVolume has nothing left, so hd is left
                // unchanged and nothing is posted.
                return;
            }

            // hd is pointed at the target slip and takes the parent slip's seiban and branch
            // before either branch below runs.
            hd.iPOrder = hikiateSlip.POrder;
            hd.iEda = hikiateSlip.ProcessBranch;

            hd.Seiban = oyaSlipRc.Seiban;
            hd.BEda = oyaSlipRc.BEda;

            List<THikiRc> printHikiList = new List<THikiRc>();

            // DoSeiban 4 spends the quantity on the seiban records behind the slip's purchase
            // links instead of on the slip's HVolume.
            if (hd.DoSeiban == 4)
            {
                //手配にある分は引当済みにする
                PurchaseLinkLedger tehaiDetail = new PurchaseLinkLedger();
                SeibanTable tehaiSeiban = new SeibanTable();

                // overKVol holds what is still to be placed; each linked seiban takes Util.Small
                // of its free volume and overKVol, and the loop stops when overKVol reaches 0 or
                // the links run out.
                decimal overKVol = hd.KeyVolume;

                if (tehaiDetail.GetSQL("select * from " + AppGlobals.LnkPTbl + " where " + Database.MakePOrderEStr(hikiateSlip.POrder, hikiateSlip.ProcessBranch)) !=
                    false)
                {
                    do
                    {
                        if (tehaiSeiban.GetSQL("select * from " + AppGlobals.SeibTbl + " where SEIBAN=" + Database.MojiIns(tehaiDetail.Seiban) + " and BEDA=" + tehaiDetail.BEda) != false)
                        {
                            decimal tehaiNoHikiate = tehaiSeiban.KeyVolume - tehaiSeiban.HVolume;

                            tehaiSeiban.HVolume = tehaiSeiban.HVolume + Util.Small(tehaiNoHikiate, overKVol);
                            overKVol = overKVol - Util.Small(tehaiNoHikiate, overKVol);

                            tehaiSeiban.Post();
                        }
                    } while (tehaiDetail.Next() && overKVol > 0);

                    //残りは引き当てない

                    if (overKVol > 0)
                    {
                        // The unplaced part leaves hd: its KeyVolume and KeyVolumeOriginal drop by
                        // overKVol, and a new row carrying overKVol is inserted.
                        hd.KeyVolume = hd.KeyVolume - overKVol;
                        hd.KeyVolumeOriginal = hd.KeyVolume;

                        THikiRc newHikiRow = hd.All;

                        newHikiRow.KVol = overKVol;
                        newHikiRow.KVol0 = newHikiRow.KVol;
                        // The split-off row has its IP and seiban cleared and a fresh HID from
                        // IdCounter, so it stays open for a later allocation.
                        newHikiRow.ClearIP();
                        newHikiRow.ClearSeib();
                        newHikiRow.HID = IdCounter.GetMaxID(AppGlobals.HikiTbl);

                        hd.Insert(newHikiRow, TDMode.New);

                        printHikiList.Add(newHikiRow);
                    }

                    // hd is posted only when the link query returned rows; without links nothing
                    // is written in this branch.
                    hd.Post();
                }
            }
            else
            {
                //引当元の製番を引当先と継承（トレース用のみ）
                if (hikiateSlip.Seiban.isNull())
                {
                    // The parent slip's seiban is copied onto the target slip only when the slip
                    // has none.
                    hikiateSlip.Seiban = oyaSlipRc.Seiban;
                    hikiateSlip.BEda = oyaSlipRc.BEda;
                }

                // Example: KeyVolumeOriginal 10 and HVolume 6 give noHikiate 4; a KeyVolume of 3
                // fits and raises HVolume to 9.
                decimal noHikiate = hikiateSlip.KeyVolumeOriginal - hikiateSlip.HVolume;

                if (hd.KeyVolume <= noHikiate)
                {
                    hikiateSlip.HVolume = hikiateSlip.HVolume + hd.KeyVolume;
                }
                else
                {
                    // Example: with noHikiate 4 and KeyVolume 7, hd is cut to 4, the slip's
                    // HVolume becomes 10 and a new row with KVol 3 is inserted; newHikiRow is
                    // copied before hd changes, but its KVol is set from beforeKVol.
                    THikiRc newHikiRow = hd.All;

                    decimal beforeKVol = hd.KeyVolume;
                    hd.KeyVolume = noHikiate;
                    hd.KeyVolumeOriginal = hd.KeyVolume;
                    hikiateSlip.HVolume = hikiateSlip.HVolume + noHikiate;

                    newHikiRow.ClearIP();
                    newHikiRow.ClearSeib();
                    newHikiRow.KVol = beforeKVol - hd.KeyVolume;
                    newHikiRow.KVol0 = newHikiRow.KVol;
                    newHikiRow.HID = IdCounter.GetMaxID(AppGlobals.HikiTbl);

                    hd.Insert(newHikiRow, TDMode.New);

                    printHikiList.Add(newHikiRow);
                }

                // Slip and hiki changes are written before the follow-up query so it reads the
                // slip's current state.
                hikiateSlip.Update(false, "");
                hd.Post();

                //製番引当が終わっているのは問題なので行ける限り引当する（特に２製番以上にまたがったときヤバい）

                HikiTable RAIiData = new HikiTable();

                // Hiki rows that take from this slip with DoSeiban 1 or 2 and a non-null IPORDER
                // get the slip's seiban, and SetSeibanHikiZumiOnly carries it further along each
                // chain.
                if (RAIiData.GetSQL("select * from " + AppGlobals.HikiTbl + " where " + Database.MakePOrderEStr(hikiateSlip.POrder, hikiateSlip.ProcessBranch) +
                                    " and " + Database.IsNotNull("IPORDER") + " and DOSEIBAN in(1,2)") != false)
                {
                    do
                    {
                        RAIiData.Seiban = hikiateSlip.Seiban;
                        RAIiData.BEda = hikiateSlip.BEda;
                        SetSeibanHikiZumiOnly(RAIiData);
                    } while (RAIiData.Next());

                    RAIiData.Post();
                }
            }

            // hd goes last, after any split-off rows, so JoinHikiAll receives the split rows
            // first.
            printHikiList.Add(hd.All);

            foreach (var item in printHikiList)
            {
                JoinHikiAll(item);
            }
        }

        /// <summary>
        /// Follows hd's IPORDER/IEDA to its source slip and, when that slip has no seiban, gives it
        /// hd's seiban and recurses into the hiki rows that take from that slip.
        /// </summary>
        public void SetSeibanHikiZumiOnly(HikiTable hd)
        {
            // Rows without IPORDER or with DoSeiban 0 have no source slip to mark, so the
            // recursion ends there.
            if (hd.iPOrder.isNull() || hd.DoSeiban == 0)
            {
                return;
            }

            SlipTable hikiateSlip = new SlipTable();

            if (hikiateSlip.GetSQL("select * from " + AppGlobals.SlipTbl + " where " + Database.MakePOrderEKStr(hd.iPOrder, hd.iEda)) !=
                false)
            {
                // Slips that already hold a seiban are left untouched, and their hiki rows are not
                // visited.
                if (hikiateSlip.Seiban.isNull())
                {
                    hikiateSlip.Seiban = hd.Seiban;
                    hikiateSlip.BEda = hd.BEda;

                    HikiTable lData = new HikiTable();

                    // Only hiki rows of the slip that still have a null SEIBAN and a non-null
                    // IPORDER are updated and followed.
                    if (lData.GetSQL("select * from " + AppGlobals.HikiTbl + " where " + Database.MakePOrderEStr(hikiateSlip.POrder, hikiateSlip.ProcessBranch) + " and " +
                                     Database.IsNull("SEIBAN") + " and " + Database.IsNotNull("IPORDER")) != false)
                    {
                        do
                        {
                            lData.Seiban = hikiateSlip.Seiban;
                            lData.BEda = hikiateSlip.BEda;

                            SetSeibanHikiZumiOnly(lData);
                        } while (lData.Next());

                        lData.Post();
                    }

                    // The slip is posted after its hiki rows, so its new seiban is written once
                    // all its descendants are handled.
                    hikiateSlip.Post();
                }
            }
        }

        /// <summary>
        /// Spreads hd's KeyVolume over the purchase links of hikiateSSeib, one hiki row per link,
        /// and adds the total placed to the seiban's HVolume.
        /// </summary>
        public void HikiateS_Seiban(
          HikiTable hd,
          SlipTable oyaSlipData,
          SeibanTable hikiateSSeib)
        {
            // A seiban whose KeyVolume is not above its HVolume has no room, so hd is neither
            // changed nor posted.
            if (hikiateSSeib.KeyVolume - hikiateSSeib.HVolume <= 0)
            {
                return;
            }

            // restKVol is what still needs a target and hikiKVol the total placed; the loop ends
            // when restKVol reaches 0 or the links run out.
            decimal restKVol = hd.KeyVolume;
            decimal hikiKVol = 0;

            PurchaseLinkLedger tehaiCfg = new PurchaseLinkLedger();
            SlipTable currentSlip = new SlipTable();

            if (tehaiCfg.GetSQL("select * from " + AppGlobals.LnkPTbl + " where SEIBAN=" + Database.MojiIns(hikiateSSeib.Seiban) + " and BEDA=" + hikiateSSeib.BEda) != false)
            {
                do
                {
                    if (currentSlip.GetSQL("select * from " + AppGlobals.SlipTbl + " where PORDER=" + Database.MojiIns(tehaiCfg.POrder)
                                           + " and PEDA=" + tehaiCfg.ProcessBranch + " and KBAN=0") != false)
                    {
                        // Quantity already taken from this slip is the KVOL sum of hiki rows
                        // pointing at it; only the link's HVolume minus that sum may still be
                        // used.
                        decimal tehaiHikiZumiKVol =
                            Database.GetDcm("select sum(KVOL) from " + AppGlobals.HikiTbl + " where IPORDER=" +
                                      Database.MojiIns(currentSlip.POrder) + " and IEDA=" + currentSlip.ProcessBranch);
                        decimal hikiNKVol = tehaiCfg.HVolume - tehaiHikiZumiKVol;

                        //なぜか手配しているより多く引き当てて、登録件数が多くなって出庫指示されヤバい

                        if (hikiNKVol > 0)
                        {
                            hd.iPOrder = currentSlip.POrder;
                            hd.iEda = currentSlip.ProcessBranch;

                            //計上データは未引当のみ残される
                            hd.Seiban = oyaSlipData.Seiban;
                            hd.BEda = oyaSlipData.BEda;

                            // Example: KeyVolume 10 and 6 free cut hd to 6, leaving restKVol 4 and
                            // hikiKVol 6; the next link with 5 free takes all 4, making restKVol 0
                            // and hikiKVol 10.
                            if (hd.KeyVolume > hikiNKVol)
                            {
                                hd.KeyVolume = hikiNKVol;
                                hd.KeyVolumeOriginal = hd.KeyVolume;
                            }

                            restKVol -= hd.KeyVolume;
                            hikiKVol += hd.KeyVolume;

                            if (restKVol > 0)
                            {
                                // The placed row's values are copied into a newly added row; the
                                // fields set next give the current row the remainder with cleared
                                // IP and seiban and a new HID, so the next link works on it.
                                THikiRc hikiRc = hd.All;

                                hd.AddRow();
                                hd.Put(hikiRc);

                                hd.KeyVolume = restKVol;
                                hd.KeyVolumeOriginal = hd.KeyVolume;
                                hd.ClearIP();
                                hd.ClearSeib();
                                hd.HID = IdCounter.GetMaxID(AppGlobals.HikiTbl);
                            }
                        }
                    }
                } while (tehaiCfg.Next() && restKVol > 0);
            }

            // Runs even when no link matched; then hikiKVol is 0 and HVolume stays as it was,
            // though Update and Post still run.
            hikiateSSeib.HVolume = hikiateSSeib.HVolume + hikiKVol;
            hikiateSSeib.Update(false, "");

            hd.Post();
        }

        #region TSlipRc

        public enum TKaijyoMode
        {
            All,
            S,
            Full2,
            None2,
            Both,
        }

        #endregion

        #region TMentRc
        public struct TMentRc
        {
            public String Seiban;
            public int BEda;
            public int JEda;
        }

        #endregion

        public enum TSeibShoriMode
        {
            NokosuJitu,
            CancelJitu,
            Kakunin,
        }

        #region MentSeibInLoop
        /// <summary>
        /// Holds two flags; the constructor sets both from its arguments.
        /// </summary>
        public struct MentSeibInLoop
        {
            //製番あるのでtrue,nullならfalse
            public bool InLoop;
            //１部でもメント確認した場合、メント確認済みにする
            public bool DoMentKoItem;

            public MentSeibInLoop(bool Loop, bool DoMentKo)
            {
                this.InLoop = Loop;
                this.DoMentKoItem = DoMentKo;
            }
        }
        #endregion
    }
}
