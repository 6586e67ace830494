/*
 * Keeps seiban allocations, slips and allocation rows in step when an allocation quantity or a
 * receipt status changes, and rolls allocation amounts up into seiban and manufacture-order rows.
 * MentSeibHiki adjusts either the seiban rows linked to a shipment or the process slip, and it
 * calls PropagateSeiban to push a new seiban/BEda down chains of allocation rows.
 * SetSeibanNaijiFromRece copies a receipt's RStatus onto its open seiban rows and then uses
 * ResetPsumiToSlipHiki and FindPsumiFromSlip for the PSUMI flag. SetYoJitu builds one aggregate
 * query, stores the shared kbanCondition field, and runs it through SetYoJituKari and then
 * SetYoJituMy. CheckMfct refreshes order header fields after one field is edited.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
    public partial class AllocationManager
    {
        /// <summary>
        /// Replaces seiban iev/iew with iex/iey on every allocation row matched by iet/ieu and the
        /// old seiban, and on the slip of each such row. Each level recurses on the row's own
        /// iPOrder/iEda before that row is rewritten, so the deepest rows change first. The walk
        /// stops at a level where the query finds no rows.
        /// </summary>
        private void PropagateSeiban(string iet, int ieu, string iev, int iew, string iex, int iey)
        {
            HikiTable hd;
            hd = new HikiTable();

            HikiTable hi;
            hi = hd;
            // hi and hd are the same object, so the query loads its rows into hd, and hd.Next
            // walks them.
            if (hi.GetSQL("select IPORDER,IEDA,SEIBAN,BEDA,HID from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(iet, ieu, "") + "and " + Database.MakeSeibEStr(iev, iew, "")))
            {
                do
                {
                    // The recursion still filters on the old seiban iev/iew, so only descendants
                    // that carry the old value are followed.
                    PropagateSeiban(hd.iPOrder, hd.iEda, iev, iew, iex, iey);
                    SlipTable sl;
                    sl = new SlipTable();

                    SlipTable si;
                    si = sl;
                    // The slip keyed by this allocation's iPOrder/iEda gets the new seiban only if
                    // the query finds a row.
                    if (si.GetSQL("select PORDER,PEDA,KBAN,SEIBAN,BEDA from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(hd.iPOrder, hd.iEda, "")))
                    {
                        sl.Seiban = iex;
                        sl.BEda = iey;
                        sl.Update(false, "", false, true);
                    }

                    // The allocation row itself is rewritten last, after its descendants and its
                    // slip.
                    hd.Seiban = iex;
                    hd.BEda = iey;
                    hd.Update(false, "", false, true);
                }
                while (hd.Next())
                    ;
            }
        }


        /// <summary>
        /// 施工番号の引当を操作する
        /// シナリオA（新たに別の工程、製造部署から引当を作る）
        /// シナリオB　（他工程引当を共通で使う場合、原単位で分かれている場合）
        ///          直接引当登録画面　（分かれていない場合）
        /// </summary>
        /// <param name="hd"></param>
        /// <param name="OrgRc"></param>
        /// <param name="NewRc"></param>
        /// <param name="FusokuHikiAdded"> 不足引当を登録した（不足の解消）</param>
        public void MentSeibHiki(HikiTable hd, THikiRc OrgRc, THikiRc NewRc, out bool FusokuHikiAdded, bool DoHikiAdd = true)
        {
            // The context holds this manager and NewRc, and its action is used below to add the
            // shortage allocation.
            HikiContext xl; xl = new HikiContext();
            xl.mbb = this;
            xl.b = NewRc;

            FusokuHikiAdded = false;
            // Only iPOrder and KVol are compared, so a change to iEda alone with the same order
            // and quantity also returns here.
            if (xl.b.iPOrder == OrgRc.iPOrder && xl.b.KVol == OrgRc.KVol)
                return;// hd引当との連動なので、引当の変更がなければ処理しない

            //まずはどちらの引当を操作するか
            string PorderL;
            int PedaL;
            // When NewRc has no iPOrder, the allocation is being removed, so the original order
            // and branch are the ones to adjust.
            if (TextExtensions.isNull(xl.b.iPOrder))
            {
                PorderL = OrgRc.iPOrder;
                PedaL = OrgRc.iEda;
            }
            else
            {
                PorderL = xl.b.iPOrder;
                PedaL = xl.b.iEda;
            }

            // DoSeiban 4 sends the change to the seiban rows linked to the shipment, and every
            // other value goes to the process slip.
            if (TextExtensions.In(OrgRc.DoSeiban, new int[] { 4 })) //出荷引当での処理
            {
                SeibanTable se;
                se = new SeibanTable();

                decimal ncgv;
                // Positive means more quantity is used, negative means some is released. Example:
                // KVol going from 8 to 5 gives ncgv = -3.
                ncgv = xl.b.KVol - OrgRc.KVol; //変更量

                SeibanTable si;
                si = se;
                // Seiban rows are reached through the link table rows whose order and branch match
                // PorderL/PedaL.
                if (si.GetSQL(" select se.SEIBAN,se.BEDA,se.KVOL,se.HVOL from " + AppStartup.SeibTbl + " se inner join " + AppStartup.LnkPTbl + " lp on se.SEIBAN = lp.SEIBAN and se.BEDA = lp.BEDA where  " + Database.MakePOrderEStr(PorderL, PedaL, "lp")))
                {
                    do
                    {
                        // A release lowers HVolume on each row by up to the remaining amount and
                        // moves ncgv back toward zero. Example: ncgv -3 against a row holding 2
                        // takes 2 and leaves -1 for the next row.
                        if (ncgv < decimal.Zero)
                        {
                            // 実数＜０ 引当を外す  //不足があれば不足も減る
                            decimal a;
                            a = Util.Small(se.HVolume, Math.Abs(ncgv));
                            se.HVolume -= a;
                            ncgv += a;
                        }
                        else if (se.KeyVolume - se.HVolume > decimal.Zero)//余裕がある場合
                        {
                            decimal a;
                            // An increase fills only the free room KeyVolume - HVolume. Example:
                            // room 4 and ncgv 6 adds 4 here and leaves 2 for the next row.
                            a = Util.Small(se.KeyVolume - se.HVolume, ncgv);
                            se.HVolume += a;
                            ncgv -= a;
                        }

                        // Each visited row is updated, even when neither branch changed it.
                        se.Update(false, "", false, true);

                    }
                    // The walk stops as soon as the whole change has been placed, or when the rows
                    // run out.
                    while (!(ncgv == decimal.Zero) && se.Next())  //処理がなくなるまでupdateを飛ばす
                        ;
                }

                // A positive remainder means the linked seiban rows had too little free room for
                // the increase. A negative remainder raises no error.
                if (ncgv > decimal.Zero)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(40593)); //All seibans from Shipment are used up
                }
            }
            else //工程引当
            {
                SlipTable sl;
                sl = new SlipTable();

                SlipTable si;
                si = sl;
                // Only the slip row with KBAN 0 for this order and branch is read.
                if (si.GetSQL("select PORDER,PEDA,KBAN,HVOL,KVOL0,SEIBAN,BEDA,INPUTDATE,INPUTUSER from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(PorderL, PedaL, 0, "")))
                {
                    // The used quantity moves by the same delta. Example: HVolume 10 with KVol
                    // going from 3 to 5 gives 12.
                    sl.HVolume = sl.HVolume + xl.b.KVol - OrgRc.KVol;
                    // Usage may not go beyond the slip's original key volume.
                    if (sl.HVolume > sl.KeyVolumeOriginal)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(43548) + "\r\n" + MessageTranslator.TransMsg(36275));
                    }

                    //同時にスリップの施工番号もいじる
                    if (sl.HVolume == decimal.Zero)
                    {
                        // Reaching zero means the slip no longer backs any usage, so the seiban is
                        // cleared on the edited allocation first.
                        hd.ClearSeib(true);
                                        //ただし、slip根と孫のスリップが別物で施工番号の連動しなくなっている場合は、スリップの施工番号もクリアするが、引当はこっち
                                        //なので、実際に引当の数量が0になった時だけに処理を絞る

                        HikiTable th;
                        th = new HikiTable();

                        HikiTable hi;
                        hi = th;
                        // Every allocation row drawn from this slip's order and process branch is
                        // released in full and has its seiban cleared.
                        if (hi.GetSQL("select * from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(sl.POrder, sl.ProcessBranch, "")))
                        {
                            List<THikiRc> LS;
                            LS = new List<THikiRc>();

                            do
                            {
                                // The release gets the row's key, actual and pick quantities so it
                                // can undo the full amount.
                                KaijyoHikiateByPOrder(th.iPOrder, th.iEda, TKaijyoMode.All, th.KeyVolume, th.Seiban, th.BEda, th.ActualQuantity, th.PickVol);
                                // ClearSeib is passed true only when the row has no actual or
                                // picked quantity left.
                                th.ClearSeib(th.ActualQuantity == decimal.Zero && th.PickVol == decimal.Zero);
                                th.Update(false, "", false, true);

                                // Rows without an iPOrder are collected so they can be joined
                                // again once the scan ends.
                                if (TextExtensions.isNull(th.iPOrder))
                                    LS.Add(th.All);//孫バラの引当使用リスト化
                            }
                            while (th.Next())
                                ;

                            // JoinHikiAll runs only after every row has been released and updated.
                            if (LS.Count > 0)
                            {
                                foreach (THikiRc LS1 in LS)
                                        JoinHikiAll(LS1); //孫バラの引当を工程引当の先頭に寄せる
                            }
                        }

                        // The slip's own seiban is cleared last, after its allocations.
                        sl.ClearSeib();
                    }
                    else if (sl.HVolume > decimal.Zero && sl.Seiban == hd.Seiban && sl.BEda == hd.BEda) //0以上で施工番号が同じ場合
                    {
                        //引当が複数の指示書で使われている場合、指示書ごとの施工番号に紐づくスリップの施工番号も無理やり変更する
                        HikiTable th;
                        th = new HikiTable();

                        HikiTable hi;
                        hi = th;
                        // Finds allocation rows that use this slip through iPOrder but carry a
                        // different, non-null seiban. Ordering by NDATE makes the earliest such
                        // row the one loaded.
                        if (hi.GetSQL("select SEIBAN,BEDA from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(sl.POrder, sl.ProcessBranch, "") + " and " + Database.IsNotNull("SEIBAN", false) + " and (SEIBAN<>" + Database.MojiIns(sl.Seiban) + " or BEDA<>" + sl.BEda.ToString() + ") order by NDATE"))
                        {
                            // The slip's seiban is pushed down the chain under this slip before
                            // the slip takes that other row's seiban/BEda.
                            PropagateSeiban(sl.POrder, sl.ProcessBranch, sl.Seiban, sl.BEda, th.Seiban, th.BEda);
                            sl.Seiban = th.Seiban;
                            sl.BEda = th.BEda;
                        }
                    }
                    else if (sl.HVolume < decimal.Zero)
                    {
                        // Negative usage would mean consuming stock that was never allocated.
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(39791) + "\r\n" + MessageTranslator.TransMsg(36231)); //Any physical stock consumption cannot be made
                    }

                    // Each slip branch that does not exit ends here, so the slip is posted once
                    // with its new HVolume and seiban.
                    sl.Post(true, false, true);

                }
            }



            // A shortage allocation is offered only when an order-linked original with a seiban
            // type in fbs_SeibanSet and an iPOrder has its used quantity lowered. Example: KVol
            // going from 5 to 3 qualifies, while 3 to 5 does not.
            if (DoHikiAdd && TextExtensions.isNotNull(OrgRc.POrder) && TextExtensions.In(OrgRc.DoSeiban, AppGlobals.fbs_SeibanSet) && TextExtensions.isNotNull(OrgRc.iPOrder) && OrgRc.KVol > xl.b.KVol) //使用数量を減らした場合だけ不足引当
            {
                Action<THikiRc> ac;
                ac = xl.a;

                // On screen, setting 1 adds without asking and setting 0 asks first, with the
                // dialog shown only for 0. In text-read mode, setting 0 adds without asking. Any
                // other value skips the add.
                if (!AppGlobals.TextReadWrite && (ConfigSettings.SeibanHikiKVolDecreaseTypeOnFrm == 1 || ConfigSettings.SeibanHikiKVolDecreaseTypeOnFrm == 0 && Util.MsgDlg(MessageTranslator.TransMsg(43621) + "\r\n" + MessageTranslator.TransMsg(43622))) || AppGlobals.TextReadWrite && ConfigSettings.SeibanHikiKVolDecreaseTypeOnTextRead == 0)
                {
                    // The context's action receives the original record, and the out flag reports
                    // that a shortage allocation was added.
                    ac(OrgRc);
                    FusokuHikiAdded = true;
                }
            }
        }



        //受注属性が取消から通常に変更になった場合、または特注から通常に変更された場合
        public void SetSeibanNaijiFromRece(ReceiptTableAccess ReceData)
        {
            // Only receipt statuses 0 and 1 are synced, and any other status leaves the seiban
            // rows untouched.
            if (!TextExtensions.In(ReceData.RStatus, new int[] { 0, 1}))
                return;

            SalesLinkLedger ln;
            ln = new SalesLinkLedger();

            SeibanTable n3;
            n3 = new SeibanTable();
            bool fusokuFound;
            fusokuFound = false;

            SalesLinkLedger lnk;
            lnk = ln;
            // Walks every sales link row of this order and slip number. n3 is reused and reloaded
            // for each link.
            if (lnk.GetSQL("select * from " + AppStartup.LnkSTbl + " where " + Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber, "")))
            {
                do
                {
                    SeibanTable se;
                    se = n3;
                    // Only seiban rows with no FDATE are changed.
                    if (se.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(ln.Seiban, ln.BEda, "") + " and " + Database.IsNull("FDATE", false)))
                    {
                        // A count above 1 means another order shares this seiban, so the user must
                        // agree before the allocation is released.
                        if (Database.GetInt("select count(*) from " + AppStartup.LnkSTbl + " where " + Database.MakeSeibEStr(n3.Seiban, n3.BEda, "")) > 1) //対象施工が他の受注でも使われている場合
                        {
                            if (Util.MsgDlg(MessageTranslator.TransMsg(39792) + "\r\n" + MessageTranslator.TransMsg(39706) + "\r\n\r\n" + MessageTranslator.TransMsg(39707) + "\r\n" + MessageTranslator.TransMsg(39708) + "\r\n" + MessageTranslator.TransMsg(39709)) ) //Production Instruction with reserved quantity above No.processing Instruction Stock will be kept.
                            {
                                SalesLinkLedger h1;
                                h1 = new SalesLinkLedger();
                                // The receipt's HVolume is released against this seiban through a
                                // fresh, unloaded link ledger in modify mode.
                                KaijyoFromRece(h1, n3, ReceData.HVolume, 0, ReceData, true, TDMode.Modi);
                            }
                            else
                            {
                                // Declining cancels the whole process and leaves this seiban as it
                                // was.
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39710)); // Ordered as 施工指定 and Purchase Order as 適用 already exist, modification is dismissed.
                            }
                        }


                        // Status can be synced at level 0, at level 1 only when DoSeiban is 1, or
                        // at any level when DoRendouRStatus is set. Other rows are marked as a
                        // shortage.
                        if (n3.HLevel == 0 || n3.HLevel == 1 && TextExtensions.In(n3.DoSeiban, new int[] { 1 }) || ConfigSettings.DoRendouRStatus)
                        {
                            if (TextExtensions.In(n3.DoSeiban, AppGlobals.bs_SeibanSet))
                            {
                                // A seiban whose InternalNote already equals RStatus needs no
                                // confirmation.
                                if (n3.InternalNote != ReceData.RStatus)
                                {
                                    string MyStr;
                                    if (ReceData.RStatus == 0)
                                        MyStr = MessageTranslator.TransMsg(7740); //'特注
                                    else
                                        MyStr = MessageTranslator.TransMsg(35682); //'取消

                                    string bkStr;
                                    if (n3.InternalNote == 0)
                                        bkStr = MessageTranslator.TransMsg(35682); //'取消
                                    else
                                        bkStr = MessageTranslator.TransMsg(7740);//'特注

                                    // Declining the status-change dialog cancels the process.
                                    if (!Util.MsgDlg(MessageTranslator.TransMsg(39711) + "\r\n" + MessageTranslator.TransMsg(39793) + "\r\n\r\n" + MessageTranslator.TransMsg(39713) + "\r\n" + MessageTranslator.TransMsg(39709) + "\r\n\r\n" + MessageTranslator.TransMsg(39714) + Database.MakeCodeSOrderEMsg(ReceData.Code, ReceData.SOrder, ReceData.SlipNumber) + MessageTranslator.TransMsg(39715) + MyStr + "\r\n" + MessageTranslator.TransMsg(39716) + Database.MakeSeibEMsg(n3.Seiban, n3.BEda) + MessageTranslator.TransMsg(39717) + bkStr))
                                    {
                                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39718));  //'Modification is dismissed. 
                                    }
                                }
                                // Moving to status 1 while any slip of the seiban has PSUMI set
                                // needs confirmation.
                                if (ReceData.RStatus == 1 && FindPsumiFromSlip(n3.Seiban, n3.BEda))
                                {
                                    if (Util.MsgDlg(MessageTranslator.TransMsg(39794) + "\r\n" + MessageTranslator.TransMsg(39795) + "\r\n" + MessageTranslator.TransMsg(39796) + "\r\n" + MessageTranslator.TransMsg(39797) + "\r\n" + MessageTranslator.TransMsg(39798)))
                                    {
                                        // Confirming returns from the whole method, so later link
                                        // rows are not processed and the shortage message below is
                                        // not shown.
                                        return;
                                    }
                                    else
                                    {
                                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39799));
                                    }

                                }


                            }

                            // The receipt status is stored in InternalNote and posted before PSUMI
                            // is touched.
                            n3.InternalNote = ReceData.RStatus;
                            n3.Post(true, false, true);

                            // At levels 1 and 3 with DoSeiban other than 1, status 0 gives an
                            // empty new value to rows whose PSUMI is "N", and other statuses set
                            // "N" on rows whose PSUMI is null.
                            if (TextExtensions.In(n3.HLevel, new int[] { 1, 3 }) && TextExtensions.NotIn(n3.DoSeiban, new int[] { 1 }))
                            {
                                if (TextExtensions.In(n3.InternalNote, new int[] { 0 }))
                                {
                                    ResetPsumiToSlipHiki(n3.Seiban, n3.BEda.ToString(), "N", "");
                                }
                                else
                                {
                                    ResetPsumiToSlipHiki(n3.Seiban, n3.BEda.ToString(), "", "N");
                                }
                            }
                        }
                        else
                        {
                            // The row is skipped and the shortage message is shown once after
                            // every link has been visited.
                            fusokuFound = true;
                        }
                    }
                }
                while (ln.Next())
                    ;
            }

            // In text-read mode the shortage is fatal, and on screen it is only logged.
            if (fusokuFound)
            {
                if (AppGlobals.TextReadWrite)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(39619) + "\r\n" + MessageTranslator.TransMsg(39800) + "\r\n\r\n" + Util.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(39720) + "\r\n", AppStartup.Pipeline.DoRendouRStatus));
                }
                else
                    Util.MsgLog(MessageTranslator.TransMsg(39619) + "\r\n" + MessageTranslator.TransMsg(39800) + "\r\n\r\n" + Util.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(39720) + "\r\n", AppStartup.Pipeline.DoRendouRStatus)); //'Unable to change from 取消 to 通常 due to insufficient Instruction Stock.
            }
        }


        /// <summary>
        /// 施工番号に紐づくスリップと引当のPSUMIを書き換える
        /// </summary>
        /// <param name="seiban"></param>
        /// <param name="BEda"></param>
        /// <param name="oldPsumi"></param>
        /// <param name="newPSumi"></param>
        public void ResetPsumiToSlipHiki(string seiban, string BEda, string oldPsumi, string newPSumi = "")
        {
            // An empty seiban returns without running any update.
            if(TextExtensions.isNull(seiban))
                return;

            string fstr;
            // The new PSUMI value and the input-date columns from Database.SetInputDate are
            // written together.
            fstr = "PSUMI=" + Database.MojiIns_Cast(newPSumi) + Database.SetInputDate(false);

            string fban;
            // Only rows with the given old PSUMI and TJITU 0 change, and an empty oldPsumi matches
            // rows whose PSUMI is null.
            fban = "PSUMI=" + Database.MojiIns(oldPsumi) + " and TJITU=0";

            if (TextExtensions.isNull(oldPsumi))
                fban = Database.IsNull("PSUMI", false) + " and TJITU=0";

            // Allocation rows are matched through a slip with the same PORDER/PEDA that carries
            // the seiban. BEda is inserted as literal SQL text.
            Database.ExeSQL("update " + AppStartup.HikiTbl + " set " + fstr + " where exists(select * from " + AppStartup.SlipTbl + " s where " + AppStartup.HikiTbl + ".PORDER=s.PORDER and " + AppStartup.HikiTbl + ".PEDA=s.PEDA and s.SEIBAN=" + Database.MojiIns(seiban) + " and s.BEDA=" + BEda + ") and " + fban);
            // Slip rows are filtered on their own SEIBAN/BEDA with the same PSUMI and TJITU
            // condition.
            Database.ExeSQL("update " + AppStartup.SlipTbl + " set " + fstr + " where SEIBAN=" + Database.MojiIns(seiban) + " and BEDA=" + BEda + " and " + fban);
        }

        /// <summary>
        /// Unlike the other lookups in this class, the count runs through AppStartup.LedgerDb.
        /// </summary>
        public bool FindPsumiFromSlip(string seiban, int BEda)
        {

            // This is true when at least one slip has PSUMI.
            return AppStartup.LedgerDb.GetInt("select count(*) from " + AppStartup.SlipTbl + " where SEIBAN=" + Database.MojiIns(seiban) + " and BEDA=" + BEda.ToString() + " and " + Database.IsNotNull("PSUMI", false)) > 0;
        }

        #region 施工
        public void SetYoJitu(DataRowEditor sd, bool OnlyMySeiban = false)
        {
            //引当累計を登録する
            if (ConfigSettings.KouteiType == 1)
            {
                // kbanCondition is a field shared with the query text built below, and it is set
                // again on every call. KouteiType 1 keeps rows with no JCODE or with a nonzero or
                // null KBAN, and other types keep only KBAN 0 or null.
                kbanCondition = "(" + Database.IsNull("g.JCODE", false) + " or (g.KBAN<>0 or g.KBAN is NULL)) ";

            }
            else
            {
                kbanCondition = "(g.KBAN=0 or g.KBAN is NULL)";
            }

            string fsql;
            // Each cost row is scaled by saiki.vol, and its amount is negated when DOFUKUSUU is 5.
            // SGAKU is vol/KVOL of SLIPSGAKU plus SHPRICE*vol, or zero for that part when STANK or
            // vol is 0.
            fsql = "select min(PDATE) as SDATE,max(NDATE) as NDATE,sum(cast((";
            fsql += Database.SQL.Case("", new List<string>() { "when g.STANK=0 or saiki.vol=0 then 0" },
                "else (saiki.vol/g.KVOL*" + Database.SQL.Case("",
                                    new WhenThenPair("saiki.DOFUKUSUU =5", "-g.SLIPSGAKU"), "g.SLIPSGAKU") + "  ) end");
            fsql += "+g.SHPRICE*saiki.vol)" + Database.DecimalTypeSuffix(ConfigSettings.PeriodGaku) + ") as SGAKU,\r\n sum(cast(";
            // MGAKU uses the actual amount pro rata while vol < JITU. Otherwise it uses the
            // planned amount for the part above JITU plus the full actual amount. Example: vol 10,
            // JITU 4, KVOL 20, SLIPSGAKU 200, SACTAGAKU 100 and zero unit prices give 6/20*200 +
            // 100 = 160.
            fsql += Database.SQL.Case("case ", "when saiki.vol<g.JITU then (" +
                Database.SQL.Case("", new List<string>() { "when g.ATANK=0 or saiki.vol=0 then 0" }, "else (saiki.vol/g.JITU0*" +
                     Database.SQL.Case("", new WhenThenPair("saiki.DOFUKUSUU =5", "-g.SACTAGAKU"), "g.SACTAGAKU") + ") end")
                + "+g.AHPRICE*saiki.vol)",
                " else ((" + Database.SQL.Case("", new List<string>() { "when g.STANK=0 or (saiki.vol-g.JITU)=0 then 0" },
                "else ((saiki.vol-g.JITU)/g.KVOL*" + Database.SQL.Case("",
                                    new WhenThenPair("saiki.DOFUKUSUU =5", "-g.SLIPSGAKU"), "g.SLIPSGAKU") + " ) end")
                + ")+(g.SHPRICE*(saiki.vol-g.JITU))) + (" + Database.SQL.Case("", new List<string>() { "when g.ATANK=0 or g.JITU0=0 then 0" },
                "else (" + Database.SQL.Case("", new WhenThenPair("saiki.DOFUKUSUU =5", "-g.SACTAGAKU"), "g.SACTAGAKU") + ") end") +
                "+g.AHPRICE*g.JITU0) end");
            fsql += Database.DecimalTypeSuffix(ConfigSettings.PeriodGaku) + ") as MGAKU,\r\n " + "sum(cast(";
            // AGAKU is like MGAKU but counts FURYOUVOL with the actual quantity, scaling SACTAGAKU
            // by (vol+FURYOUVOL)/JITU0 or by (JITU0+FURYOUVOL)/JITU0.
            fsql += Database.SQL.Case("case ", "when saiki.vol<g.JITU then (" +
                Database.SQL.Case("", new List<string>() { "when g.ATANK=0 or (saiki.vol+g.FURYOUVOL)=0 then 0" }, "else ((saiki.vol+g.FURYOUVOL)/g.JITU0*" +
                     Database.SQL.Case("", new WhenThenPair("saiki.DOFUKUSUU =5", "-g.SACTAGAKU"), "g.SACTAGAKU") + ") end")
                + "+g.AHPRICE*(saiki.vol+g.FURYOUVOL))",
                " else (" + Database.SQL.Case("", new List<string>() { "when g.ATANK=0 or (g.JITU0+g.FURYOUVOL)=0 then 0" },
                "else ((g.JITU0+g.FURYOUVOL)/g.JITU0*" + Database.SQL.Case("",
                                     new WhenThenPair("saiki.DOFUKUSUU =5", "-g.SACTAGAKU"), "g.SACTAGAKU") + ") end") + "+g.AHPRICE*(g.JITU0+g.FURYOUVOL)) end")
                + Database.DecimalTypeSuffix(ConfigSettings.PeriodGaku) + ") as AGAKU\r\n" + "from " + AppStartup.GnkBTbl + " g,saiki \r\n"; //施工引当数量

            string fsql2;
            // saiki is not defined in this text, because the callers put Database.MakeWithKuSiyou
            // output in front of it. Cost rows join by child order when DOSEIBAN is not 0, or by
            // parent order, CODE and HID (or MK 'S') when DOSEIBAN is 0.
            fsql2 = "where " + Database.BetweenAnd(Util.Kakko("(g.PORDER=saiki.koip and g.PEDA=saiki.koed and g.DOSEIBAN<>0) or " +
                            "(g.DOSEIBAN=0 and g.PORDER=saiki.oyapo and g.PEDA=saiki.oyaed and " +
                            "g.CODE=saiki.CODE and (g.HID = saiki.HID or g.MK = N'S'))"), kbanCondition);

            string fsql3;
            // Adds a match on SEIBAN/BEDA, so only costs booked under the seiban itself are
            // summed.
            fsql3 = "where " + Database.BetweenAnd(Util.Kakko("((g.PORDER=saiki.koip and g.PEDA=saiki.koed and g.DOSEIBAN<>0) or " +
                            "(g.DOSEIBAN=0 and g.PORDER=saiki.oyapo and g.PEDA=saiki.oyaed and " +
                            "g.CODE=saiki.CODE and (g.HID = saiki.HID or g.MK = N'S'))) and g.SEIBAN=saiki.SEIBAN and g.BEDA=saiki.BEDA"), kbanCondition); //自社引当数量
            DataRowEditor wf = new DataRowEditor();

            // The wide total runs first and is skipped when only the seiban's own totals are
            // wanted.
            if (!OnlyMySeiban)//施工指定ではない設計変更依頼から呼ばれるとき
                SetYoJituKari(wf, sd, fsql + fsql2);

            // Own totals are always computed, after the wide ones.
            SetYoJituMy(wf, sd, fsql + fsql3);
        }

        public void SetYoJituKari(DataRowEditor ad, DataRowEditor sd, string SumStr)
        {
            //'最後の引当
            string fsql;
            // The false flag goes to MakeWithKuSiyou, and SetYoJituMy passes true.
            fsql = Database.MakeWithKuSiyou(sd.Seiban, sd.BEda.ToString(), false);
            fsql += SumStr;

            if (ad.GetSQL(fsql))
            {
                if (TextExtensions.isNotNull(ad.SDate)) sd.SDate = ad.SDate;
                if (TextExtensions.isNotNull(ad.NDate)) sd.RDate = ad.NDate;
                sd.SubtotalAmount = ad.SubtotalAmount;
                sd.MiscAmount = ad.MiscAmount;
                sd.AdjustedAmount = ad.AdjustedAmount;
                // Balance is MiscAmount minus AdjustedAmount. Example: 160 and 150 give 10.
                sd.Balance = sd.MiscAmount - sd.AdjustedAmount;

                decimal htax;
                htax = 0;
                // Tax is worked out on the subtotal as of the latest NDATE returned by the query.
                Database.GetTax("", 1, sd.SubtotalAmount, 1, 0, ConfigSettings.Tax, ad.NDate, out htax);
                sd.Tax = htax;
                sd.Update(false, "", false, true);
            }
        }

        //・設計変更登録（施工指定で呼ばれる）
        //⇒すべての設計変更依頼を除外
        public void SetYoJituMy(DataRowEditor ad, DataRowEditor sd, string SumStr)
        {
            //'最後の引当(施工指定では表示しない)
            string fsql;
            // The true flag to MakeWithKuSiyou is the only difference in how the query is
            // prefixed.
            fsql = Database.MakeWithKuSiyou(sd.Seiban, sd.BEda.ToString(), true);
            fsql += SumStr;

            // A fresh editor is used, so values loaded by SetYoJituKari through the same object
            // cannot carry over.
            ad = new DataRowEditor(); //新規

            if (ad.GetSQL(fsql))
            {
                if (TextExtensions.isNotNull(ad.SDate)) sd.PDate = ad.SDate; //最終引当日
                if (TextExtensions.isNotNull(ad.NDate)) sd.NDate = ad.NDate; //入荷予定日
                sd.MySubtotalAmount = ad.SubtotalAmount;
                sd.MyMiscAmount = ad.MiscAmount;
                sd.MyAdjustedAmount = ad.AdjustedAmount;
                sd.Update(false, "", false, true);
            }
        }
        #endregion

        #region TMfctCore関連
        /// <summary>
        /// 未出荷の出荷累計集計
        /// </summary>
        public void MfctYoJitu()
        {
            SeibanTable wd;
            wd = new SeibanTable();

            ManufactureOrderLedger md;
            md = new ManufactureOrderLedger();

            SeibanTable wi;
            wi = wd;
            // Totals are grouped per SEIBAN over open level-1 rows, so all BEDA branches of a
            // seiban add into one figure.
            if (wi.GetSQL("select SEIBAN,sum(SGAKU) as SGAKU,sum(MGAKU) as MGAKU,sum(AGAKU) as AGAKU from " + AppStartup.SeibTbl + " where " + Database.IsNull("FDATE", false) + " and HLEVEL=1 group by SEIBAN"))
            {
                do
                {
                    ManufactureOrderLedger mn;
                    mn = md;
                    // Only the first manufacture order found for the seiban is updated.
                    if (mn.GetSQL("select * from " + AppStartup.MfctTbl + " where SEIBAN=" + Database.MojiIns(wd.Seiban)))
                    {
                        md.SubtotalAmount = wd.SubtotalAmount;
                        md.MiscAmount = wd.MiscAmount;
                        md.AdjustedAmount = wd.AdjustedAmount;
                        // Here Balance is SubtotalAmount minus AdjustedAmount.
                        md.Balance = md.SubtotalAmount - md.AdjustedAmount;

                        decimal htax;
                        htax = 0;
                        string l9;
                        // The tax date is JDate when SearchByJDate is 1, CDate when it is 0 or 2,
                        // and today otherwise or when the field is missing.
                        if (ConfigSettings.SearchByJDate == 1 && md.FieldExist("JDATE"))
                        {
                            l9 = md.JDate;
                        }
                        else if (TextExtensions.In(ConfigSettings.SearchByJDate, new int[] { 0, 2 }) && md.FieldExist("CDATE"))
                        {
                            l9 = md.CDate;
                        }
                        else
                        {
                            l9 = AppGlobals.Today19S;
                        }

                        Database.GetTax("", 1, md.SubtotalAmount, 1, 0, ConfigSettings.Tax, l9, out htax);    //課税率はとりあえず1にしたけど。。。
                        md.Tax = htax;

                        // Each order is posted as soon as its totals and tax are set.
                        md.Post(true, false, true);
                    }
                }
                while (wd.Next())
                    ;
            }
        }
        #endregion

        #region ccPOrder関連
        /// <summary>
        /// Reacts to an edit of field FName and updates AllData together with the cached receipt,
        /// customer and currency records passed by ref. Each step compares against values captured
        /// on entry, so one change can trigger later steps. Example: a new customer recalculates
        /// HDate, which then recalculates NDate.
        /// </summary>
        public bool CheckMfct(DataRowEditor AllData, TDMode DMode, string FName, object SearchedRc, ReceManager RLib,
            ref string ErrStr, ref TReceRc dReceRc, ref TCustRc dCustRc, ref TCurrRc dCurrRc)
        {
            // RetBo is not changed later, so a normal return gives true.
            bool RetBo; RetBo = true;

            string customer;
            customer = AllData.Cust; //BefCust
            string nouba;
            nouba = AllData.Nouba;  //BefNouba
            string hdate;
            hdate = AllData.HDate;

            // A record picked in a search replaces the matching cached record.
            if (SearchedRc != null && SearchedRc is TReceRc)
            {
                dReceRc = (TReceRc)SearchedRc;
            }
            if (SearchedRc != null && SearchedRc is TCustRc)
            {
                dCustRc = (TCustRc)SearchedRc;
            }

            if (FName == "SORDER" && TextExtensions.isNotNull(AllData.SOrder))
            {
                // The receipt is read again only when the order number differs from the cached
                // one, and an unknown order stops with an error.
                if (AllData.SOrder != dReceRc.SOrder)
                {
                    ReceiptTableAccess ri;
                    ri = new ReceiptTableAccess();

                    if (ri.GetSQL("select * from " + AppStartup.ReceTbl + " where " + Database.MakeSOrderEStr(AllData.SOrder, 0, ""), false))
                    {
                        dReceRc = ri.All;
                    }
                    else
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(33111)); 
                    }
                }

                // The order's customer, delivery place, dates, rate and sales office overwrite the
                // header.
                AllData.Cust = dReceRc.Cust;
                AllData.Nouba = dReceRc.Nouba;
                AllData.CDate = dReceRc.CDate;
                AllData.HDate = dReceRc.HDate;
                AllData.JDate = dReceRc.JDate;
                AllData.NDate = dReceRc.NDate;
                AllData.CRate = dReceRc.CRate;
                AllData.SalesOffice = dReceRc.Eigyou;
            }

            // Also runs when the cached customer no longer matches the header, for example after
            // the order branch above.
            if (FName == "CUST" || dCustRc.Cust != AllData.Cust)
            {
                if (TextExtensions.isNotNull(AllData.Cust))
                {
                    if (TextExtensions.isNull(AllData.Nouba))
                    {
                        AllData.Nouba = AllData.Cust;
                    }

                    // The customer record is fetched only when it differs from the cache, and a
                    // failed fetch stops with an error.
                    if (AllData.Cust != dCustRc.Cust && Database.GetCustRc(AllData.Cust, ref dCustRc, true, true) == false)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(33112)); //Customer is not assigned to the order
                    }

                    if (TextExtensions.isNotNull(dCustRc.Curre))
                    {
                        // The rate is fetched again only when the customer's currency differs from
                        // the cached one.
                        if (dCurrRc.Curre != dCustRc.Curre && TextExtensions.isNotNull(dCustRc.Curre))
                        {
                            string l9;
                            l9 = AppGlobals.Today19S;
                            if (ConfigSettings.SearchByJDate == 1 && AllData.FieldExist("JDATE"))
                            {
                                l9 = AllData.JDate;
                            }
                            else if (TextExtensions.In(ConfigSettings.SearchByJDate, new int[] { 0, 2 }) && AllData.FieldExist("CDATE"))
                            {
                                l9 = AllData.CDate;
                            }
                            else
                            {
                                l9 = AppGlobals.Today19S;
                            }

                            CurrBusiness ri;
                            ri = new CurrBusiness();

                            // The subquery picks the latest TDATE not after l9, so the join
                            // returns the rate in force on that date. If rows exist before and
                            // after l9, the earlier one is used.
                            if (ri.GetSQL("select c.* from " + AppStartup.CurrTbl + " c,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl + " where CURRE=" + Database.MojiIns(dCustRc.Curre) + " and TDATE<=" + Database.MojiIns(l9) + " group by CURRE) c2 where c.CURRE=c2.CURRE and c.TDATE=c2.TDATE", false))
                            {
                                dCurrRc = ri.All;
                            }
                        }

                        // CRate is set from the cached currency record even when no new rate was
                        // fetched.
                        AllData.CRate = ReceManager.GetCrateFloatStatic(dCurrRc);
                    }
                }
            }

            // Compares against the delivery place from entry, so a default set from the customer
            // above also refreshes the name.
            if (FName == "NOUBA" || nouba != AllData.Nouba)
            {
                if (TextExtensions.isNotNull(AllData.Nouba))
                {
                    AllData.NoubaName = Database.GetCustName(AllData.Nouba); //納場名
                }
            }

            // HDate is recalculated from CDate using the customer's lead time and calendar when
            // CDATE is edited or the customer changed.
            if (FName == "CDATE" || customer != dCustRc.Cust)
            {
                if (TextExtensions.isNotNull(dCustRc.Cust))
                {
                    AllData.HDate = RLib.CalcHDate(AllData.CDate, AllData.HDate, dCustRc.YLead, dCustRc.CaleN, 0);
                }
            }

            // Runs after the HDate step, so a recalculated HDate also refreshes NDate.
            if (FName == "HDATE" || hdate != AllData.HDate)
            {
                AllData.NDate = RLib.CalcSeikDate("", 1, 0, AllData.HDate);
            }

            // The customer name is filled only when the field exists and is empty.
            if (AllData.FieldExist("CUSTNAME") && TextExtensions.isNull(AllData.CustName))
            {
                AllData.CustName = Database.GetCustName(AllData.Cust); //納入先名
            }

            // A change to CDATE or JDATE can move the rate date, so the rate in force is looked up
            // again when the customer has a currency.
            if (TextExtensions.In(FName, new string[] { "CDATE", "JDATE" }) && TextExtensions.isNotNull(dCustRc.Cust) && TextExtensions.isNotNull(dCustRc.Curre))
            {
                string l9;
                l9 = AppGlobals.Today19S;
                if (ConfigSettings.SearchByJDate == 1 && AllData.FieldExist("JDATE"))
                {
                    l9 = AllData.JDate;
                }
                else if (TextExtensions.In(ConfigSettings.SearchByJDate, new int[] { 0, 2 }) && AllData.FieldExist("CDATE"))
                {
                    l9 = AllData.CDate;
                }
                else
                {
                    l9 = AppGlobals.Today19S;
                }

                CurrBusiness ri;
                ri = new CurrBusiness();

                if (ri.GetSQL("select c.* from " + AppStartup.CurrTbl + " c,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl + " where CURRE=" + Database.MojiIns(dCustRc.Curre) + " and TDATE<=" + Database.MojiIns(l9) + " group by CURRE) c2 where c.CURRE=c2.CURRE and c.TDATE=c2.TDATE", false))
                {
                    dCurrRc = ri.All;
                }

                AllData.CRate = ReceManager.GetCrateFloatStatic(dCurrRc);  //適用換算レート
            }

            return RetBo;
        }

        #endregion
    }
}
