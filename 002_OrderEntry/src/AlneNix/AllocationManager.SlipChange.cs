/*
 * Keeps allocation, purchase-link, seiban and slip quantities consistent when an order line's
 * quantity or allocated quantity changes. MentSeibAllPOrder works in three stages. First it moves
 * allocation rows between the line and free stock. Then it spreads the change in order quantity
 * over the line's purchase-link rows, drawing on or returning quantity to the seiban's
 * lastPurchaseOrder row. Last, it passes the line to MentSeibSons in check mode, and each HVOL
 * change goes either into the caller's ForMent row or straight to SlipTbl by SQL. ChangeSeib
 * renames a seiban across tables, KaijoReceFromSeib rebuilds one seiban's remaining totals from
 * its link rows upward, and the private helpers read actual results and confirm lot handling.
 */
using System;

namespace AlneNix
{
    public partial class AllocationManager
    {
        #region セグメント プロセス

        /// <summary>
        /// 製番引当チェンジして、引当、発注の移動まで行います
        /// </summary>
        /// <param name="OrgRc">オリジナル行</param>
        /// <param name="NewRc">新行</param>
        /// <param name="ForMent">ハンディ用</param>
        /// <param name="FromProj">プロジェクトか</param>
        /// <param name="MakeMihiki">分割指示で残比用の引当を作るのか</param>
        /// <param name="IsPInpt">棚卸の掛け戻しか</param>
        /// <param name="IsBunkatu">伝票分割か</param>
        /// <param name="DoKoMent">子を更新するのか(バーコード授受では引当チッェクならしないので、親変更でキャンセルになる)</param>
        public bool MentSeibAllPOrder(TSlipRc OrgRc, TSlipRc NewRc, SlipTable ForMent, ref string ErrMsg, bool FromProj = false, bool MakeMihiki = true
            , bool IsPInpt = false, bool IsBunkatu = false, bool DoKoMent = true, bool FromClose = false)
        {
            // A change to both order quantity and allocated quantity in one call is reported
            // through Err.Exit; the allocation pass below is written for one of the two changing.
            if (OrgRc.KVol != NewRc.KVol && OrgRc.HVol != NewRc.HVol)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(36223));  //受注数と引当数の同時変更はサポートしていません
            }
            // Split tracking starts empty on each call: isSplitting marks a slip split that
            // releases an allocation's whole volume, and BunkatuHIDList gathers the HIDs of the
            // rows created for it.
            isSplitting = false; BunkatuHIDList.Clear();
            HikiTable HikiDs = new HikiTable();
            PurchaseLinkLedger LnkDs = new PurchaseLinkLedger();
            TSlipRc AftRc;
            THikiRc HikiRc;
            // SlipCnt and HikiCnt are used only to update the project-import modified-slip counter
            // in the link pass.
            int SlipCnt = 0, HikiCnt = 0;
            TItemMemoryRc ItmRc;
            int HikiSeibHku;
            // The allocation pass runs only when a quantity changed; with both equal, LoLnkP below
            // is also zero and the method goes straight to MentSeibSons.
            if (OrgRc.KVol != NewRc.KVol || OrgRc.HVol != NewRc.HVol)
            {
                ItmRc = new TItemMemoryRc();
                decimal LoHiki;
                string HikiWhere, HikiOrder;
                HikiSeibHku = 0;
                // LoHiki is the allocation to take (positive) or release (negative). On a
                // reduction, the line's unallocated part (KVol0 minus HVol) absorbs the cut first,
                // and the result is capped at zero. With KVol 10, KVol0 10 and HVol 6, a new KVol
                // of 8 gives -2+4=2, capped to 0, so nothing is released; a new KVol of 3 gives
                // -7+4=-3, which releases 3.
                LoHiki = NewRc.KVol - OrgRc.KVol;
                if (LoHiki < 0)
                {
                    LoHiki = NewRc.KVol - OrgRc.KVol + (OrgRc.KVol0 - OrgRc.HVol);
                    if (LoHiki > 0) LoHiki = 0;
                }
                // The product's seiban restriction is read only when not releasing; a value of 1
                // keeps the query below on the line's own allocations instead of free stock.
                if (LoHiki >= 0) HikiSeibHku = Database.GetSeibHku(OrgRc.Code, OrgRc.Bumo);         //増分時に引当の製番禁止を取っておく
                // Reductions, a restricted product or a project import work on rows already tied
                // to this line through IPORDER. Otherwise rows come from free allocations that
                // have no IPORDER, do have a seiban, have DOSEIBAN 1, 2 or 4, and have a PDATE on
                // or after the line's new due date.
                if (LoHiki < 0 || NewRc.KVol < OrgRc.KVol || HikiSeibHku.In(new[] { 1 }) || FromProj)    //減らすまたは受注品番の製番禁止
                {
                    HikiWhere = Database.MakeIPOrderEStr(OrgRc.POrder, OrgRc.PEda);
                }
                else
                {
                    HikiWhere = Database.IsNull("h.IPORDER") + " and h.PDATE>=" + Database.QuoteValue(NewRc.NDate)
                        + " and " + Database.IsNotNull("h.SEIBAN") + " and h.DOSEIBAN in(1,2,4) ";
                }
                // When taking allocation, rows of the line's own seiban come first; for releases
                // the order is reversed just below, so other seibans are released before the
                // line's own.
                HikiOrder = " order by case when h.SEIBAN=" + Database.QuoteValue(OrgRc.Seiban) + " then 1 else 2 end ";
                if (LoHiki < 0)
                {
                    HikiOrder = " order by case when h.SEIBAN=" + Database.QuoteValue(OrgRc.Seiban) + " then 2 else 1 end ";
                }
                // Rows are walked with a do-while: the first row is always visited, and later rows
                // only while LoHiki is nonzero, so a branch that leaves LoHiki at zero touches a
                // single row.
                if (HikiDs.GetSQL("select h.* from " + AppStartup.HikiTbl + " h where " + HikiWhere + HikiOrder))
                {
                    do
                    {
                        // A row whose key volume equals its actual quantity has nothing to move;
                        // continue jumps to the loop condition, so it is skipped and LoHiki is
                        // unchanged.
                        if (HikiDs.KeyVolume == HikiDs.ActualQuantity) continue;
                        isSplitting = false;
                        Database.GetItemRc(HikiDs.Code, HikiDs.Bumo, ref ItmRc);
                        // HikiRc keeps the row as it was read, before any change, so the
                        // project-import counters can compare old and new values.
                        HikiRc = HikiDs.All;
                        if (OrgRc.KVol != NewRc.KVol)
                        {
                            // Production-class 1 rows and project imports are resized to the new
                            // quantity outright instead of split, except during a slip split.
                            // LoHiki is not reduced here, so while it is nonzero every remaining
                            // row of the line is resized the same way.
                            if ((HikiDs.ProductionClass.In(new[] { 1 }) || FromProj) && !IsBunkatu)
                            {
                                if (FromClose)
                                {
                                    TItemMemoryRc items = new TItemMemoryRc();
                                    Database.GetItemRc(OrgRc.Code, OrgRc.Bumo, ref items);
                                    // On close, the key volume becomes OrgRc.KVol0 minus the
                                    // FuryouNasiVol of the still-unfilled part (KVol minus TJitu),
                                    // using the ordered item's Furyou setting.
                                    decimal tkvol = OrgRc.KVol - OrgRc.TJitu;
                                    decimal tkvol0 = Util.FuryouNasiVol(tkvol, items.Furyou);
                                    HikiDs.KeyVolume = OrgRc.KVol0 - tkvol0;
                                }
                                else
                                {
                                    HikiDs.KeyVolume = NewRc.KVol0;
                                }
                                // A zero or negative result deletes the allocation row instead of
                                // storing it.
                                if (HikiDs.KeyVolume <= 0)
                                {
                                    HikiDs.Delete();
                                    // Project imports count each deleted allocation in
                                    // AppGlobals.ProjTorikomiHikiDelCount.
                                    if (FromProj) AppGlobals.ProjTorikomiHikiDelCount++;
                                }
                                else
                                {
                                    // When a close leaves no order quantity, the remaining
                                    // allocation is detached from its seiban and order line but
                                    // keeps its volume.
                                    if (FromClose && NewRc.KVol <= 0)
                                    {
                                        HikiDs.Seiban = ""; HikiDs.BEda = 0;
                                        HikiDs.iPOrder = ""; HikiDs.iEda = 0; HikiDs.iBun = 0; HikiDs.PSumi = "";
                                    }
                                    if (FromProj) CountHenkouHikiForProjTorikomi(HikiRc, HikiDs.All);
                                    // KeyVolumeOriginal is recomputed with FuryouNasiVol from the
                                    // item's Furyou value before every allocation Post in this
                                    // method, so it stays in step with KeyVolume.
                                    HikiDs.KeyVolumeOriginal = Util.FuryouNasiVol(HikiDs.KeyVolume, ItmRc.Furyou);
                                    HikiDs.Post();
                                }
                                if (FromProj)
                                {
                                    // For project imports, the change is counted against an
                                    // after-record whose HVol is the new KVol0.
                                    AftRc = NewRc;
                                    AftRc.HVol = NewRc.KVol0;
                                    CountHenkouSlipForProjTorikomi(OrgRc, NewRc);
                                }
                                // The line's allocated quantity follows the new KVol0. It is
                                // written into the caller's ForMent row when one is given,
                                // otherwise into SlipTbl by SQL; each HVOL change below uses the
                                // same either-or pattern.
                                if (ForMent.isNotNull())
                                {
                                    ForMent.HVolume = NewRc.KVol0;
                                }
                                else
                                {
                                    Database.ExeSQL("update " + AppStartup.SlipTbl + " set HVOL=" + NewRc.KVol0.ToString() + Database.SetInputDate()
                                        + " where " + Database.MakePOrderEKStr(NewRc.POrder, NewRc.PEda));
                                }
                            }
                            else
                            {
                                // Every other row moves at most what it holds: LoBun is the
                                // smaller of the remaining difference and the row's key volume. A
                                // row of 4 against a LoHiki of -6 moves 4 and leaves -2 for the
                                // next row.
                                decimal LoBun = Util.Small(Math.Abs(LoHiki), HikiDs.KeyVolume);
                                if (LoBun > 0)
                                {
                                    // A release splits the moved part off as a copy whose seiban
                                    // is cleared by ClearSeib, then shrinks the original row; with
                                    // MakeMihiki false the copy is not inserted.
                                    if (LoHiki < 0)
                                    {
                                        THikiRc MyHiki = HikiDs.All;
                                        // During a slip split, a row whose whole KVol is being
                                        // released sets isSplitting, so the new row's HID is added
                                        // to BunkatuHIDList once.
                                        if (IsBunkatu && MyHiki.KVol == LoBun) isSplitting = true;
                                        // LoBun is converted with FuryouNasiVol before use, so
                                        // LoHiki, the new row and the original row all move by the
                                        // converted amount.
                                        LoBun = Util.FuryouNasiVol(LoBun, ItmRc.Furyou);
                                        MyHiki.ClearSeib(); MyHiki.KVol = LoBun; MyHiki.TJitu = 0;
                                        LoHiki = LoHiki + LoBun;
                                        MyHiki.KVol0 = Util.FuryouNasiVol(MyHiki.KVol, ItmRc.Furyou);
                                        // JoinHiki gets the new row by reference before the KVol
                                        // check, so the insert uses whatever KVol it leaves.
                                        JoinHiki(ref MyHiki);
                                        if (MyHiki.KVol > 0 & MakeMihiki)
                                        {
                                            // A fresh HID comes from IdCounter.GetMaxID on the
                                            // allocation table before each insert.
                                            MyHiki.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
                                            HikiDs.Insert(MyHiki);
                                            if (isSplitting && !BunkatuHIDList.Contains(Util.ConvS(MyHiki.HID))) BunkatuHIDList.Add(Util.ConvS(MyHiki.HID));
                                        }
                                        // The original row keeps the rest: it is posted if
                                        // anything remains, otherwise deleted.
                                        HikiDs.KeyVolume = HikiDs.KeyVolume - LoBun;
                                        if (HikiDs.KeyVolume > 0)
                                        {
                                            if (FromProj) CountHenkouHikiForProjTorikomi(HikiRc, HikiDs.All);
                                            HikiDs.KeyVolumeOriginal = Util.FuryouNasiVol(HikiDs.KeyVolume, ItmRc.Furyou);
                                            HikiDs.Post();
                                        }
                                        else
                                        {
                                            HikiDs.Delete();
                                            if (FromProj) AppGlobals.ProjTorikomiHikiDelCount++;
                                        }
                                        if (FromProj)
                                        {
                                            // For project imports, the after-record's HVol is
                                            // NewRc.HVol reduced by the released amount.
                                            AftRc = NewRc;
                                            AftRc.HVol = AftRc.HVol - LoBun;
                                            CountHenkouSlipForProjTorikomi(OrgRc, AftRc);
                                        }
                                        if (ForMent.isNotNull())
                                        {
                                            ForMent.HVolume = ForMent.HVolume - LoBun;
                                        }
                                        else
                                        {
                                            // The line's HVOL drops by the released amount, in
                                            // ForMent or in SlipTbl.
                                            Database.ExeSQL("update " + AppStartup.SlipTbl + " set HVOL=HVOL-" + Database.ParenthesizeNumber(LoBun) + Database.SetInputDate()
                                                    + " where " + Database.MakePOrderEKStr(NewRc.POrder, NewRc.PEda));
                                        }
                                    }
                                    else
                                    {
                                        // Taking allocation moves LoBun from the free row into a
                                        // copy bound to the new order line (iPOrder, iEda, iBun
                                        // 0), with the other columns copied from the source. For
                                        // example, LoHiki 3 against free rows of 2 and 5 moves 2
                                        // (the source is deleted), then 1 (the source keeps 4),
                                        // and HVOL rises by 3 in total.
                                        LoHiki = LoHiki - LoBun;
                                        if (HikiDs.KeyVolume >= LoBun)
                                        {
                                            THikiRc MyHiki = HikiDs.All;
                                            MyHiki.KVol = LoBun;
                                            MyHiki.KVol0 = Util.FuryouNasiVol(MyHiki.KVol, ItmRc.Furyou);
                                            MyHiki.iPOrder = NewRc.POrder; MyHiki.iEda = NewRc.PEda; MyHiki.iBun = 0;
                                            JoinHiki(ref MyHiki);
                                            if (MyHiki.KVol > 0)
                                            {
                                                MyHiki.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
                                                HikiDs.Insert(MyHiki);
                                            }
                                        }
                                        HikiDs.KeyVolume = HikiDs.KeyVolume - LoBun;
                                        // A source reduced to exactly zero is deleted; any other
                                        // remainder is posted.
                                        if (HikiDs.KeyVolume == 0)
                                        {
                                            HikiDs.Delete();
                                            if (FromProj) AppGlobals.ProjTorikomiHikiDelCount++;
                                        }
                                        else
                                        {
                                            if (FromProj) CountHenkouHikiForProjTorikomi(HikiRc, HikiDs.All);
                                            HikiDs.KeyVolumeOriginal = Util.FuryouNasiVol(HikiDs.KeyVolume, ItmRc.Furyou);
                                            HikiDs.Post();
                                        }
                                        if (FromProj)
                                        {
                                            AftRc = NewRc;
                                            // For project imports, the after-record's HVol is
                                            // NewRc.HVol raised by the moved amount.
                                            AftRc.HVol = AftRc.HVol + LoBun;
                                            CountHenkouSlipForProjTorikomi(OrgRc, AftRc);
                                        }
                                        if (ForMent.isNotNull())
                                        {
                                            ForMent.HVolume = ForMent.HVolume + LoBun;
                                        }
                                        else
                                        {
                                            Database.ExeSQL("update " + AppStartup.SlipTbl + " set HVOL=HVOL+" + Database.ParenthesizeNumber(LoBun) + Database.SetInputDate()
                                                    + " where " + Database.MakePOrderEKStr(NewRc.POrder, NewRc.PEda));
                                        }
                                    }
                                }
                            }
                        }
                        else if (OrgRc.HVol != NewRc.HVol)
                        {
                            // When only HVol changed, LoHiki is zero, so only the first matching
                            // row is adjusted: DOSEIBAN 2 lines, or project imports in
                            // fb_SeibanSet, add the HVol difference to it.
                            if (NewRc.DoSeiban.In(new[] { 2 }) || (FromProj && NewRc.DoSeiban.In(AppGlobals.fb_SeibanSet)))
                            {
                                if (FromProj || NewRc.PSumi != "Q")  //Q品番は元の製番引き当てじゃなく、倉庫在庫から取れた分
                                {
                                    HikiDs.KeyVolume = HikiDs.KeyVolume + (NewRc.HVol - OrgRc.HVol);
                                    if (FromProj) CountHenkouHikiForProjTorikomi(HikiRc, HikiDs.All);
                                    HikiDs.KeyVolumeOriginal = Util.FuryouNasiVol(HikiDs.KeyVolume, ItmRc.Furyou);
                                    HikiDs.Post();
                                }
                            }
                        }
                    } while (LoHiki != 0 && HikiDs.Next());
                }
            }

            // WriteYobi is the quantity moved on a link row. It is applied afterwards to the
            // line's HVOL and, for bs_SeibanSet lines, to the seiban's KVOL; Hosei carries the
            // part of a reduction that a row could not absorb.
            decimal WriteYobi;
            decimal Hosei;
            decimal LoLnkP;
            WriteYobi = 0;
            Hosei = 0;

            // The link pass uses only the change in order quantity; an HVol-only change leaves
            // LoLnkP at zero and skips it.
            LoLnkP = NewRc.KVol - OrgRc.KVol;

            if (LoLnkP != 0)
            {
                // 引残を取って来る
                var NewJtu = Database.GetDcm("select sum(HVOL) from " + AppStartup.LnkPTbl + " where " + Database.MakePOrderEStr(OrgRc.POrder, OrgRc.PEda));
                // NewMae is the line's remaining link quantity plus what is allocated to it, read
                // from the database after the allocation pass. Example: link HVOL 5 and
                // allocations 3 give NewMae 8. Cutting KVol from 10 to 6 then sets LoLnkP to
                // 6-8=-2, while cutting to 9 leaves it at 0.
                var NewPhk = Database.GetDcm("select sum(KVOL) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(OrgRc.POrder, OrgRc.PEda));
                decimal NewMae = NewJtu + NewPhk;
                if (LoLnkP < 0)
                {
                    // 受注の数を減らすとき
                    if (NewRc.KVol > NewMae)
                    {
                        // 新しく設定する受注数が、現在の引残に引当げ済み数を足した値より大きいなら減算しない
                        LoLnkP = 0;
                    }
                    else
                    {
                        // 新しく設定する受注数が、現在の引残に引当げ済み数を足した値より少ないなら減算することで
                        // 受注数の更新分と引当受注引残数の更新分を同時に行う
                        LoLnkP = -NewMae + NewRc.KVol;
                    }

                }
                else
                {
                    // 受注の数を増やすとき
                    if (OrgRc.KVol > NewMae)
                    {
                        // When increasing, if the old quantity already exceeded links plus
                        // allocations, none of the increase is pushed to the links.
                        LoLnkP = 0;
                    }
                }
            }

            if (LoLnkP != 0)
            {
                PurchaseLinkLedger LnkPDs = LnkDs;
                // The line's link rows are joined to their seiban rows to get the seiban's KVOL,
                // HVOL (as SEIBHVOL) and HLEVEL. Rows are sorted by latest seiban due date first,
                // so reductions are taken from the latest seibans first.
                if (LnkPDs.GetSQL("select p.*,s.KVOL,s.HVOL as SEIBHVOL,s.HLEVEL from " + AppStartup.LnkPTbl + " p," + AppStartup.SeibTbl + " s"
                    + " where s.SEIBAN=p.SEIBAN and s.BEDA=p.BEDA and " + Database.MakePOrderEStr(OrgRc.POrder, OrgRc.PEda, "p.") + " order by s.NDATE desc"))
                {
                    // Each pass handles the current link row and then advances; the loop ends when
                    // rows run out or LoLnkP reaches zero, so one reduction can span several rows.
                    while (true)
                    {
                        // _isMsgYesNo_ records that the user agreed to empty a seiban during a
                        // project import, which later triggers KaijoReceFromSeib; deleteLink marks
                        // a DOSEIBAN 1 link to drop after its quantity is handed on.
                        bool _isMsgYesNo_ = false;
                        bool deleteLink = false;
                        if (LoLnkP < 0)
                        {
                            // 受注の数を減らすのに引当引残を減算する場合
                            decimal DestKVol = LnkDs.KeyVolume;
                            decimal MyHVol = LnkDs.GetDcm("SEIBHVOL");

                            // A reduction that would leave the seiban's key volume below its
                            // remaining SEIBHVOL is stopped with Err.Exit. The exception is a
                            // project import that brings it exactly to zero: that asks for
                            // confirmation and cancels through CancelProc if the user declines.
                            if (DestKVol + LoLnkP < MyHVol && MyHVol > 0)
                            {
                                // リンク先の製番引残が、減算後の数を上回り、且つ製番引残が0以上なら制御する
                                if (FromProj && (DestKVol + LoLnkP) == 0)
                                {
                                    if (!Util.MsgDlgSW(AppGlobals.TextReadWrite ? false : true
                                        , MessageTranslator.TransMsg(46440) + "\r\n" + MessageTranslator.TransMsg(46441) + "\r\n" + Database.MakeSeibEMsg(LnkDs.Seiban, LnkDs.BEda)))
                                    {
                                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(29786));  //処理を取りやめます
                                    }
                                    _isMsgYesNo_ = true;
                                }
                                else
                                {
                                    AppStartup.Err.Exit(MessageTranslator.TransMsg(39156) + "\r\n" + MessageTranslator.TransMsg(39157) + "\r\n" + Database.MakeSeibEMsg(LnkDs.Seiban, LnkDs.BEda));
                                }
                            }

                            //減算でデータが負になっちゃうため、頭打ちにする
                            if (LnkDs.HVolume <= Math.Abs(LoLnkP))
                            {
                                // When the row holds no more than the cut, the whole row is used:
                                // WriteYobi takes -HVolume and Hosei carries the rest to the next
                                // row. For example, LoLnkP -5 against HVolume 3 gives WriteYobi -3
                                // and leaves LoLnkP at -2. bs_SeibanSet lines set the row to zero,
                                // and DOSEIBAN 1 lines mark it for deletion.
                                WriteYobi = -LnkDs.HVolume;
                                Hosei = LoLnkP + LnkDs.HVolume;
                                if (OrgRc.DoSeiban.In(AppGlobals.bs_SeibanSet)) LnkDs.HVolume = 0;
                                else if (OrgRc.DoSeiban.In(new[] { 1 })) deleteLink = true;
                                LoLnkP = Hosei;
                            }
                            else
                            {
                                // Otherwise this row absorbs the whole cut and LoLnkP is finished.
                                WriteYobi = LoLnkP;
                                LnkDs.HVolume = LnkDs.HVolume + LoLnkP;
                                LoLnkP = 0;
                            }
                        }
                        else
                        {
                            // An increase on a bs_SeibanSet line that is not Q adds the whole
                            // difference to this link row.
                            if (OrgRc.DoSeiban.In(AppGlobals.bs_SeibanSet) && OrgRc.PSumi != "Q")
                            {
                                WriteYobi = LoLnkP;
                                LnkDs.HVolume = LnkDs.HVolume + LoLnkP;
                                LoLnkP = 0;
                            }
                            else
                            {
                                // Otherwise the increase is taken from the same seiban's link rows
                                // whose PORDER is lastPurchaseOrder. A row holding more than is
                                // needed gives up LoLnkP and is posted; a row holding the same or
                                // less is emptied into this link and deleted. For example, LoLnkP
                                // 5 with rows of 3 and 4 takes 3 (deleted), then 2 (the second row
                                // drops to 2).
                                PurchaseLinkLedger LnkDs2 = new PurchaseLinkLedger();
                                if (LnkDs2.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda) + " and PORDER=" + Database.QuoteValue(lastPurchaseOrder)))
                                {
                                    do
                                    {
                                        if (LnkDs2.HVolume > LoLnkP)
                                        {
                                            WriteYobi = LoLnkP;
                                            Hosei = LoLnkP;
                                            LnkDs.HVolume = LnkDs.HVolume + LoLnkP;
                                            LnkDs2.HVolume = LnkDs2.HVolume - LoLnkP;
                                            LoLnkP = 0;
                                            LnkDs2.Post();
                                        }
                                        else
                                        {
                                            WriteYobi = LnkDs2.HVolume;
                                            LoLnkP = LoLnkP - LnkDs2.HVolume;
                                            LnkDs.HVolume = LnkDs.HVolume + LnkDs2.HVolume;
                                            LnkDs2.Delete();
                                        }
                                    } while (LoLnkP > 0 && LnkDs2.Next());
                                }
                            }
                        }
                        // Whether the seiban has a lastPurchaseOrder row decides what happens to a
                        // link row that has dropped to zero.
                        var LnkPExist = Database.ExistsSQL("select * from " + AppStartup.LnkPTbl
                            + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda) + " and PORDER=" + Database.QuoteValue(lastPurchaseOrder));
                        if (LnkDs.HVolume == 0)
                        {
                            if (LnkPExist)
                            {
                                // If that row exists, the emptied link is deleted and the
                                // lastPurchaseOrder row's HVOL is reduced by WriteYobi; for a
                                // reduction WriteYobi is negative, so the released quantity is
                                // added there.
                                Database.ExeSQL("delete from " + AppStartup.LnkPTbl
                                    + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda) + " and " + Database.MakePOrderEStr(LnkDs.POrder, LnkDs.ProcessBranch));
                                Database.ExeSQL("update " + AppStartup.LnkPTbl + " set HVOL=HVOL-" + Database.ParenthesizeNumber(WriteYobi) + Database.SetInputDate()
                                    + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda) + " and PORDER=" + Database.QuoteValue(lastPurchaseOrder));
                            }
                            else if (AppStartup.Opt.Proj && FromClose && NewRc.KVol == 0 && LnkDs.GetInt("HLEVEL") == 3
                                && Database.GetSeibHku(OrgRc.Code, OrgRc.Bumo) == 0)  //プロジェクトかつ完了削除時で、受注品番は製番禁止じゃないとき
                            {
                                // On a project close that empties the line, with HLEVEL 3 and a
                                // product without seiban restriction, the emptied link is deleted
                                // outright.
                                Database.ExeSQL("delete from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda) + " and " + Database.MakePOrderEStr(LnkDs.POrder, LnkDs.ProcessBranch));
                            }
                            else
                            {
                                // Otherwise the emptied row is kept but repointed to
                                // lastPurchaseOrder with branch 0.
                                LnkDs.POrder = lastPurchaseOrder; LnkDs.ProcessBranch = 0;
                            }
                        }
                        // The current link row's edited values are saved here, after the
                        // zero-quantity handling above.
                        LnkDs.Update(false);
                        if (FromProj & _isMsgYesNo_)
                        {
                            // After a confirmed project-import zeroing, the seiban's link, receipt
                            // and seiban totals are recomputed.
                            KaijoReceFromSeib(LnkDs.Seiban, LnkDs.BEda);
                        }
                        if (WriteYobi != 0)
                        {
                            // For bs_SeibanSet lines that are not Q, the moved quantity also
                            // changes the seiban's KVOL. MentSeibSeik first gets before and after
                            // copies of the seiban row, the SQL update then applies the change,
                            // and the row is read again so WriteATrn logs it in modify mode.
                            if (OrgRc.DoSeiban.In(AppGlobals.bs_SeibanSet) && OrgRc.PSumi != "Q")
                            {
                                var SDs = new SeibanTable();
                                if (SDs.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda)))
                                {
                                    var SOrgRc = SDs.All;

                                    var SAftRc = SDs.All;

                                    SAftRc.KVol += WriteYobi;
                                    MentSeibSeik(SOrgRc, SAftRc);
                                }
                                Database.ExeSQL("update " + AppStartup.SeibTbl + " set KVOL=KVOL+" + Database.ParenthesizeNumber(WriteYobi) + Database.SetInputDate()
                                    + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda));
                                var SDs2 = new SeibanTable();
                                SDs2.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda));
                                SDs2.WriteATrn(AppStartup.SeibTbl, TDMode.Modi, null);
                            }
                            else if (WriteYobi < 0 && LnkDs.POrder != lastPurchaseOrder && LnkDs.HVolume > 0)
                            {
                                // 予約引当の時
                                PurchaseLinkLedger LnkDs2 = new PurchaseLinkLedger();
                                // A release from a link that is not lastPurchaseOrder and still
                                // holds quantity returns the released amount (-WriteYobi) to the
                                // seiban's lastPurchaseOrder row. If no such row exists, one is
                                // inserted with branch 0.
                                if (LnkDs2.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda)
                                    + " and PORDER=" + Database.QuoteValue(lastPurchaseOrder)))
                                {
                                    // レコードが存在する時
                                    LnkDs2.HVolume = LnkDs2.HVolume - WriteYobi;
                                    LnkDs2.Post();
                                }
                                else
                                {
                                    // レコードが存在しない時
                                    var MyLink = LnkDs.All;
                                    MyLink.POrder = lastPurchaseOrder; MyLink.PEda = 0;
                                    MyLink.HVol = -WriteYobi;
                                    LnkDs.Insert(MyLink);
                                }
                                // A DOSEIBAN 1 link marked earlier is removed only after its
                                // quantity has been handed on.
                                if (deleteLink) Database.ExeSQL("delete from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(LnkDs.Seiban, LnkDs.BEda)
                                        + " and " + Database.MakePOrderEStr(LnkDs.POrder, LnkDs.ProcessBranch));
                            }
                            if (FromProj)
                            {
                                AftRc = NewRc;
                                AftRc.HVol = AftRc.HVol + WriteYobi;
                                // For project imports, SlipCnt becomes -1 when
                                // CountHenkouSlipForProjTorikomi returns false, which offsets the
                                // modified-slip counter below.
                                if (!CountHenkouSlipForProjTorikomi(OrgRc, AftRc)) SlipCnt = -1; else SlipCnt = 0;
                            }
                            if (ForMent.isNotNull())
                            {
                                ForMent.HVolume = ForMent.HVolume + WriteYobi;
                            }
                            else
                            {
                                // HikiCnt takes the number of SlipTbl rows the update touched;
                                // with ForMent it keeps its previous value.
                                HikiCnt = Database.ExeSQL("update " + AppStartup.SlipTbl + " set HVOL=HVOL+" + Database.ParenthesizeNumber(WriteYobi) + Database.SetInputDate()
                                    + " where " + Database.MakePOrderEStr(OrgRc.POrder, OrgRc.PEda));
                            }
                            if (FromProj && HikiCnt > 0) AppGlobals.ProjTorikomiSlipModCount = AppGlobals.ProjTorikomiSlipModCount + HikiCnt + SlipCnt;
                        }
                        // Next() is evaluated first, so the cursor advances even when LoLnkP is
                        // already zero, and the loop then ends.
                        if (!(LnkDs.Next() && Math.Abs(LoLnkP) > 0)) break;
                    }
                }
            }

            // Before the final stage, the lists that MentSeibSons fills are cleared so they gather
            // only this call's results.
            isProcessing = true;
            ClearedSlip.Clear();
            SeibHKuList.Clear();
            bool result = false;
            DialogButton button = DialogButton.OK;
            var loopState = new MentSeibInLoop(false, DoKoMent);
            TKaijyoMode kaijyoMode = TKaijyoMode.None2;
            // kaijyoMode is Full2 only when a DOSEIBAN 1 line is cut to zero, otherwise None2.
            if (OrgRc.DoSeiban == 1 && NewRc.KVol == 0) kaijyoMode = TKaijyoMode.Full2;
            if (!IsBunkatu)
            {
                // MentSeibSons runs in Kakunin mode with DoKoMent carried in loopState; the flag
                // passed before the mode is true exactly when the new KVol is zero, and ErrMsg is
                // filled through the shared reference.
                result = MentSeibSons(null, OrgRc, NewRc, OrgRc.Seiban, OrgRc.BEda, NewRc.KVol == 0, TSeibShoriMode.Kakunin, kaijyoMode
                    , loopState, ref button, ref ErrMsg, FromProj, "", null, -1, false, IsPInpt);
            }
            else
            {
                // Slip splits skip MentSeibSons and report success.
                result = true;
            }
            // Collected seiban warnings are shown once after all the work, as a single message
            // listing every entry.
            if (SeibHKuList.Count > 0 && !AppGlobals.TextReadWrite)  //ハンディ授受やダウンロード時は無視する
            {
                Util.MsgS(hikiateWarningPrefix + "\r\n" + SeibHKuList.Text());
            }
            // Entries in SeibZensuuHikiateSActAriList are shown in a second message, whatever the
            // TextReadWrite setting.
            if (SeibZensuuHikiateSActAriList.Count > 0)
            {
                Util.MsgS(fullAllocatedMessage + "\r\n" + SeibZensuuHikiateSActAriList.Text());
            }
            return result;
        }

        /// <summary>
        /// 製番を変更して、製番を持つデータの整合を取ります。
        /// DoTbl は 0 全テーブル,1 リンクサマリを回避,2 リンクP・Sを回避
        /// </summary>
        public void ChangeSeib(string OldSeib, int OldBEda, string NewSeib, int NewBEda, int DoTbl)
        {
            // DoTbl 0 renames the seiban in every table; 1 skips SeibTbl; 2 skips SeibTbl, LnkPTbl
            // and LnkSTbl. SlipTbl and HikiTbl are always updated, and HostTbl only with the SCM
            // option; each update matches rows by the old seiban and branch.
            if (DoTbl == 0) Database.ExeSQL("update " + AppStartup.SeibTbl + " set SEIBAN=" + Database.QuoteValue(NewSeib) + ",BEDA=" + NewBEda.ToString() + Database.SetInputDate()
                    + " where " + Database.MakeSeibEStr(OldSeib, OldBEda));
            if (DoTbl != 2) Database.ExeSQL("update " + AppStartup.LnkPTbl + " set SEIBAN=" + Database.QuoteValue(NewSeib) + ",BEDA=" + NewBEda.ToString() + Database.SetInputDate()
                    + " where " + Database.MakeSeibEStr(OldSeib, OldBEda));
            if (DoTbl != 2) Database.ExeSQL("update " + AppStartup.LnkSTbl + " set SEIBAN=" + Database.QuoteValue(NewSeib) + ",BEDA=" + NewBEda.ToString() + Database.SetInputDate()
                    + " where " + Database.MakeSeibEStr(OldSeib, OldBEda));
            Database.ExeSQL("update " + AppStartup.SlipTbl + " set SEIBAN=" + Database.QuoteValue(NewSeib) + ",BEDA=" + NewBEda.ToString() + Database.SetInputDate()
                    + " where " + Database.MakeSeibEStr(OldSeib, OldBEda));
            Database.ExeSQL("update " + AppStartup.HikiTbl + " set SEIBAN=" + Database.QuoteValue(NewSeib) + ",BEDA=" + NewBEda.ToString() + Database.SetInputDate()
                    + " where " + Database.MakeSeibEStr(OldSeib, OldBEda));
            if (AppStartup.Opt.SCM) Database.ExeSQL("update " + AppStartup.HostTbl + " set SEIBAN=" + Database.QuoteValue(NewSeib) + ",BEDA=" + NewBEda.ToString() + Database.SetInputDate()
                    + " where " + Database.MakeSeibEStr(OldSeib, OldBEda));
        }

        /// <summary>
        /// 製番の引残を集計し直し、リンク・受注・製番へ反映します
        /// </summary>
        public void KaijoReceFromSeib(string dSeiban, int dBEda, bool DoSeibUpdate = false)
        {
            // Totals are rebuilt from the bottom up for one seiban, each step reading the one
            // before, so the update order matters. With DoSeibUpdate, link quantities come from
            // slips and seiban KVOL from the links; then LnkS is rebuilt from LnkP, receipts from
            // LnkS, and seiban HVOL from LnkS, and empty LnkS rows are deleted.
            string YoStr = "";

            if (DoSeibUpdate)
            {
                // 引受残数を計算
                YoStr = "(select (case when MAX(TJITUM)>MAX(TJITU) then MAX(TJITUM) else MAX(TJITU) end) from " + AppStartup.SlipTbl
                        + " where SEIBAN=" + AppStartup.LnkPTbl + ".SEIBAN and BEDA=" + AppStartup.LnkPTbl + ".BEDA"
                        + " and PORDER=" + AppStartup.LnkPTbl + ".PORDER and PEDA=" + AppStartup.LnkPTbl + ".PEDA)";
                // Each link's HVOL becomes the larger of MAX(TJITUM) and MAX(TJITU) over slip rows
                // with the same seiban, branch, order and order branch, or 0 when there are none.
                Database.ExeSQL("update " + AppStartup.LnkPTbl + " set HVOL=" + Database.SQL.Case("", new WhenThenPair(YoStr + " is not null", YoStr), "0")
                    + Database.SetInputDate() + " where " + Database.MakeSeibEStr(dSeiban, dBEda));

                // 引受残数がゼロの場合はリンクを消す
                Database.ExeSQL("update " + AppStartup.LnkPTbl + " set PORDER=" + Database.QuoteValue("Mihikiate") + ",PEDA=0" + Database.SetInputDate()
                    + " where " + Database.MakeSeibEStr(dSeiban, dBEda) + " and HVOL=0");

                // 製番の数量を更新
                YoStr = "(select sum(HVOL) from " + AppStartup.LnkPTbl + " where SEIBAN=" + AppStartup.SeibTbl + ".SEIBAN and BEDA=" + AppStartup.SeibTbl + ".BEDA)";
                // Seiban KVOL becomes the sum of its link HVOL. Links just moved to the
                // 'Mihikiate' order have HVOL 0 and add nothing.
                Database.ExeSQL("update " + AppStartup.SeibTbl + " set KVOL=" + Database.SQL.Case("", new WhenThenPair(YoStr + " is not null", YoStr), "0")
                    + Database.SetInputDate() + " where " + Database.MakeSeibEStr(dSeiban, dBEda));
            }

            // 依受残数合計をリンクＳに設置
            YoStr = "(select sum(HVOL) from " + AppStartup.LnkPTbl + " where SEIBAN=" + AppStartup.LnkSTbl + ".SEIBAN and BEDA=" + AppStartup.LnkSTbl + ".BEDA)";
            // Each Case maps a null sum (no matching rows) to 0 instead of leaving null.
            Database.ExeSQL("update " + AppStartup.LnkSTbl + " set HVOL=" + Database.SQL.Case("", new WhenThenPair(YoStr + " is not null", YoStr), "0")
                + Database.SetInputDate() + " where " + Database.MakeSeibEStr(dSeiban, dBEda));

            // 受注依受残数合計を受注に設置
            YoStr = "(select sum(HVOL) from " + AppStartup.LnkSTbl + " where SORDER=" + AppStartup.ReceTbl + ".SORDER and SEDA=" + AppStartup.ReceTbl + ".SEDA)";
            // Only receipts that have a LnkS row for this seiban are updated, but each gets the
            // total over all its LnkS rows, including those of other seibans.
            Database.ExeSQL("update " + AppStartup.ReceTbl + " set HVOL=" + Database.SQL.Case("", new WhenThenPair(YoStr + " is not null", YoStr), "0")
                + Database.SetInputDate() + " where exists(select SORDER from " + AppStartup.LnkSTbl
                + " where " + Database.MakeSeibEStr(dSeiban, dBEda) + " and SORDER=" + AppStartup.ReceTbl + ".SORDER and SEDA=" + AppStartup.ReceTbl + ".SEDA)");

            // 製番依受残数更新
            YoStr = "(select sum(HVOL) from " + AppStartup.LnkSTbl + " where SEIBAN=" + AppStartup.SeibTbl + ".SEIBAN and BEDA=" + AppStartup.SeibTbl + ".BEDA)";
            Database.ExeSQL("update " + AppStartup.SeibTbl + " set HVOL=" + Database.SQL.Case("", new WhenThenPair(YoStr + " is not null", YoStr), "0")
                + Database.SetInputDate() + " where " + Database.MakeSeibEStr(dSeiban, dBEda));

            // 依受残がゼロのリンクＳを削除
            Database.ExeSQL("delete from " + AppStartup.LnkSTbl + " where " + Database.MakeSeibEStr(dSeiban, dBEda) + " and HVOL=0");
        }

        /// <summary>
        /// Returns the delivered quantity for an allocation: the largest per-KBAN/AKUBU sum of
        /// JITU0 in SActTbl for the allocation's order line, counting AKUBU in SeikiKubu or 'Q' but
        /// never 'M'. For linked lines in a matching kaijyo mode it may instead return the slip's
        /// key volume. hasActual reports whether HActTbl has a positive JITU for the allocation's
        /// HID.
        /// </summary>
        decimal ResolveDeliveredVolume(HikiTable hiki, SlipTable slip, bool isLinked, TKaijyoMode mode, ref DialogButton button, out bool hasActual)
        {
            decimal delivered;

            decimal actual;

            delivered = 0;
            //生産手配の完成実績を取る
            DataRowEditor actRows = new DataRowEditor();
            hasActual = false;
            // The outer max picks one group rather than adding them: groups summing to 4 and 6
            // give 6, not 10.
            if (actRows.GetSQL("select max(a.JITU0) as JITU0 " +
                "from (" +
                     "select sum(a.JITU0) as JITU0 " +
                     "from " + AppStartup.SActTbl + " a " +
                     "where " + Database.MakePOrderEStr(hiki.iPOrder, hiki.iEda, "a") +
                     " and a.AKUBU <> 'M' and a.AKUBU in(" + AppGlobals.SeikiKubu + "," + SqlBuilder.MojiIns_static("Q") + ") " +
                     "group by a.PORDER,a.PEDA,a.KBAN,a.AKUBU" +
                     ") a"))
            {
                delivered = actRows.OriginalUnitPrice;
            }
            if (delivered <= 0)
            {
                if (actRows.GetSQL("select max(a.JITU0) as JITU0 " +
                    "from (" +
                         "select sum(a.JITU0) as JITU0 " +
                         "from " + AppStartup.SActTbl + " a " +
                         "where " + Database.MakePOrderEStr(hiki.iPOrder, hiki.iEda, "a") +
                         " and a.AKUBU <> 'M' and a.AKUBU in(" + AppGlobals.SeikiKubu + "," + SqlBuilder.MojiIns_static("Q") + ") " +
                         "group by a.PORDER,a.PEDA,a.KBAN,a.AKUBU" +
                         ") a"))
                {
                    delivered = actRows.OriginalUnitPrice;
                }
            }
            if (isLinked)
            {
                // Linked lines look up the pick table for the order line, joined to the
                // allocations to get DOSEIBAN.
                if (actRows.GetSQL("select a.*,h.DOSEIBAN " +
                    "from " + AppStartup.PickTbl + " a left join " +
                    AppStartup.HikiTbl + " h on h.HID = a.HID  " +
                    "where " + Database.MakePOrderEStr(hiki.iPOrder, hiki.iEda, "a") + " "
                    ))
                {
                    // In a matching mode, an existing PActTbl result makes the whole slip quantity
                    // count as delivered. Otherwise the user is asked, but only while button is
                    // still default; since it is passed by reference, the first answer is reused
                    // by later calls.
                    if (IsKaijyoTarget(mode, actRows.DoSeiban) || mode == TKaijyoMode.None2)
                    {
                        if (Database.ExistsSQL("select JITU0 from " + AppStartup.PActTbl + " a where " + Database.MakePOrderEStr(hiki.iPOrder, hiki.iEda, "") + " "))
                        {
                            delivered = slip.KeyVolume;
                        }
                        else if (button == default(DialogButton))
                        {
                            button = Util.MsgDlgManual(MessageTranslator.TransMsg(42704), new DialogButton[] { DialogButton.Jikkou, DialogButton.Yes, DialogButton.Abort });
                        }
                        // Abort cancels through CancelProc; any answer other than Jikkou counts
                        // the whole slip quantity as delivered.
                        if (button == DialogButton.Abort)
                        {
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42331));
                        }
                        if (button != DialogButton.Jikkou)
                        {
                            delivered = slip.KeyVolume;
                        }
                    }
                }
            }

            // hasActual is read from HActTbl by the allocation's HID and does not depend on the
            // delivered value returned.
            actual = Database.GetDcm("select  JITU from " + AppStartup.HActTbl + " where HID =" + hiki.HID);
            hasActual = actual > 0;
            return delivered;
        }

        /// <summary>
        /// Uses the same per-KBAN/AKUBU maximum as ResolveDeliveredVolume, but on JITU for the
        /// slip's own order line and without excluding AKUBU 'M'. The result stays 0 unless the
        /// query returns a row.
        /// </summary>
        decimal GetDeliveredTotal(TSlipRc slip)
        {
            decimal delivered;
            delivered = 0;
            DataRowEditor actRows = new DataRowEditor();
            if (actRows.GetSQL("select max(a.JITU) as JITU " +
                "from (" +
                     "select sum(a.JITU) as JITU " +
                     "from " + AppStartup.SActTbl + " a " +
                     "where " + Database.MakePOrderEStr(slip.POrder, slip.PEda, "a") +
                     " and a.AKUBU in(" + AppGlobals.SeikiKubu + "," + SqlBuilder.MojiIns_static("Q") + ") " +
                     "group by a.PORDER,a.PEDA,a.KBAN,a.AKUBU" +
                     ") a"))
            {
                delivered = actRows.UnitPrice;
            }

            return delivered;
        }

        /// <summary>
        /// Kakunin mode returns at once. CancelJitu reports through Err.Exit, and any other mode
        /// asks the user to confirm and calls Err.Exit when declined. Both messages carry a detail
        /// line with the slip's code, order, branch, TJitu and KVol.
        /// </summary>
        void ConfirmLotProcessing(TSlipRc slip, TSeibShoriMode mode)
        {
            if (TSeibShoriMode.Kakunin == mode)
            {
                return;
            }
            else
            {
                string message;
                string detail = "\r\n" + MessageTranslator.TransMsg(1612) + slip.Code + MessageTranslator.TransMsg(6) + slip.POrder + MessageTranslator.TransMsg(2) + slip.PEda + MessageTranslator.TransMsg(11333) + slip.TJitu + MessageTranslator.TransMsg(33662) + slip.KVol;
                if (TSeibShoriMode.CancelJitu == mode)
                {
                    message = MessageTranslator.TransMsg(43093) + "\r\n" + MessageTranslator.TransMsg(36225) + "\r\n" + MessageTranslator.TransMsg(1872);
                    AppStartup.Err.Exit(message + "\r\n" + detail);
                }

                message = MessageTranslator.TransMsg(43093) + "\r\n" + MessageTranslator.TransMsg(36652);
                bool confirmed = Util.MsgDlg(message + "\r\n" + detail + "\r\n\r\n" + MessageTranslator.TransMsg(43094) + "\r\n" + MessageTranslator.TransMsg(33665) + "\r\n\r\n" + MessageTranslator.TransMsg(30816));
                if (false == confirmed)
                {
                    MessageTranslator.TransMsg(33666);
                }
                else
                {
                    MessageTranslator.TransMsg(33667);
                }

                if (false == confirmed)
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(43095));
                }
            }
        }

        /// <summary>
        /// Returns 0 while the allocation's summed JITU0 in HActTbl is within ConfigSettings.Gosa.
        /// Otherwise it returns the larger of that actual and the total allocated to the slip's
        /// order line, code and WCODE, counting other rows plus this row's key volume. Example:
        /// actual 7, other rows 3 and this row 5 give an allocated total of 8, so 8 is returned.
        /// </summary>
        decimal GetExcessVolume(TSlipRc slip, HikiTable hiki)
        {
            decimal actual = Database.GetDcm("select sum(JITU0) from " + AppStartup.HActTbl + " where HID=" + hiki.HID);
            if (actual > ConfigSettings.Gosa)
            {
                decimal allocated = Database.GetDcm("select sum(h.KVOL) from " + AppStartup.HikiTbl + " h where " + Database.MakeIPOrderECodeStr(slip.POrder, slip.PEda, slip.Code, "h")
                    + " and h.WCODE=" + Database.QuoteValue(slip.WCode) + " and h.HID<>" + hiki.HID);
                allocated += hiki.KeyVolume;
                return Util.Large(allocated, actual);
            }
            return 0;
        }

        #endregion
    }
}
