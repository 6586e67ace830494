/*
 * Propagates a change from an old slip record (OrgRc) to its new values (NewRc) through each
 * allocation row drawn on the slip's order number and branch, and on into the child slips those
 * allocations draw from. MentSeibSons first derives lot sizes, the delivered total, the volume
 * ratio WariVol and the business-day shift Nissuu. It then walks the allocation rows, tracks each
 * row's volume delta in a HikiAdjustState, and calls itself for each linked child slip. Released
 * allocations gather in DelHiki for JoinHikiAll, and an unabsorbed remainder goes to
 * SeibanTenkaiSons. The slip table sd, when given, is rewritten, closed or restored last, while
 * class-level lists and the isProcessing flag carry state across the nested calls.
 */
using System;
using System.Collections.Generic;

namespace AlneNix {
    public partial class AllocationManager {
        /// <summary>
        /// 旧Slipの変更を新Slipに合わせて、引当と被引当側のSlipへ伝播する
        /// </summary>
        /// <param name="sd">旧SlipのSlipTable</param>
        /// <param name="OrgRc">旧Slip</param>
        /// <param name="NewRc">新Slip</param>
        /// <param name="dSeiban"></param>
        /// <param name="dBEda"></param>
        /// <param name="DelMode">削除モード</param>
        /// <param name="ShoriMode">制番明細の日付を変更するときの処理モード</param>
        /// <param name="KaijyoMode">制番解除モード</param>
        /// <param name="loop">再帰呼び出し中かどうか</param>
        /// <param name="IQ">MsgBox等を表示するときに入力条件を優先させる場合は、0以外の値にすること</param>
        /// <param name="ErrMsg"></param>
        /// <param name="FromProj"></param>
        /// <param name="ChangedSeib"></param>
        /// <param name="Nissuu">旧Slipと新SlipのNDateの差営業日</param>
        public bool MentSeibSons(SlipTable sd, TSlipRc OrgRc, TSlipRc NewRc, string dSeiban, int dBEda, bool DelMode, TSeibShoriMode ShoriMode, TKaijyoMode KaijyoMode, MentSeibInLoop loop, ref DialogButton IQ, ref string ErrMsg, bool FromProj = false, string ChangedSeib = "", decimal? Nissuu = null, decimal OverTjituRatio = -1, bool DoApprove = false, bool IsPinpt = false, TSlipRc ProjBunkatuSlipRc = default(TSlipRc), TSlipRc ProjBunkatuOyaOrgSlipRc = default(TSlipRc), TSlipRc ProjBunkatuOyaNewSlipRc = default(TSlipRc), TPrtsMemoryRc ProjBunkatuPrtsRc = default(TPrtsMemoryRc)) {

            // state carries the running figures for the allocation loop. HikiVol is the delta
            // chosen for the current row, HikiVolAdjusted is that delta after clamping to the
            // row's actual quantity, and RemainVol is the part still to spread over later rows of
            // the same group. Changed decides whether sd must be written back at the end.
            HikiAdjustState state = new HikiAdjustState();
            state.HikiVol = 0;
            state.HikiVolAdjusted = 0;
            state.RemainVol = 0;
            state.Changed = false;
            // slipChanged is narrower than state.Changed: it turns true only when the parent's own
            // dates are moved or its KVol really differs, and it alone decides whether the
            // MentSeik pair further down rebooks the volume.
            bool slipChanged = false;
            // A seiban change by itself already marks the slip as changed, so sd is rewritten even
            // when volumes and dates are equal.
            state.SetChanged(OrgRc.Seiban != NewRc.Seiban);
            bool bRet = false;
            // DelHiki gathers allocation records that were released or emptied during this call.
            // AllocateHikiate and SplitHiki receive it by ref. JoinHikiAll runs on each entry only
            // after the whole allocation loop has finished.
            List<THikiRc> DelHiki = new List<THikiRc>();
            HikiTable qHiki = new HikiTable();
            THikiRc DelHikiRc = new THikiRc();
            TSlipRc BackSlip = new TSlipRc();
            TSlipRc SlipSave;
            TSlipRc NewRcSave;
            TSectRc OrgSectRc = new TSectRc();
            TItemMemoryRc OrgItemRc = new TItemMemoryRc();
            SlipTable qSlip = new SlipTable();
            // WariVol is overwritten before any use. The lot defaults of 1 and 0 stay in force
            // when neither sd nor the item master supplies values.
            decimal WariVol = -1;
            decimal OldLotS = 1;
            decimal OldLotS2 = 0;
            decimal ItemFuryou = 0;
            decimal JituTotal = 0;
            int OrgRcLotH = 1;
            ProjectTable ProjRc = new ProjectTable();
            int? JEdaTemp = null;
            SlipTable ProjSlipTable = new SlipTable();
            HikiTable ProjHikiTable = new HikiTable();
            TPrtsMemoryRc ProjPrtsRc = new TPrtsMemoryRc();
            TSlipRc ProjSlipRc = new TSlipRc();
            TSlipRc ProjOyaOrgRc = new TSlipRc();
            TSlipRc ProjOyaNewRc = new TSlipRc();
            // LastChildRc keeps the last child slip seen in the loop, so the final allocation
            // update can tell whether that child is the slip chosen for a project split.
            TSlipRc LastChildRc = new TSlipRc();
            int PrtsMoreMentCount = 0;
            bool projHandled = false;
            string MentKey = "";
            decimal projKVolTotal = 0;
            decimal projDiff = 0;
            decimal jogaiVol = 0;
            decimal moveVol = 0;
            bool projSeibChanged = false;
            bool skipProj = false;
            bool NokoruKaikonNashiPart = false;

            // Only a call with InLoop unset empties SeibZensuuHikiateSActAriList. The nested calls
            // below always set InLoop, so entries added anywhere in the subtree accumulate for the
            // caller to read.
            if (!loop.InLoop) {
                SeibZensuuHikiateSActAriList.Clear();
            }

            // Lot sizes and the defect rate are needed only when volumes are kept, not on delete
            // or release. Without sd they come from the item master through LedgerDb.GetItemRc. In
            // nested calls sd is the child slip, whose query joined LOTS, LOTS2, LOTH and FURYOU
            // from the item table.
            if (!DelMode && !IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban)) {
                if (sd == null) {
                    TItemMemoryRc itemRc = new TItemMemoryRc();
                    if (AppStartup.LedgerDb.GetItemRc(NewRc.Code, NewRc.Bumo, ref itemRc, "", true)) {
                        OldLotS = itemRc.LotSize;
                        OldLotS2 = itemRc.LotSize2;
                        OrgRcLotH = itemRc.LotCount;
                        ItemFuryou = itemRc.Furyou;
                    }
                }
                else {
                    OldLotS = sd.LotS;
                    OldLotS2 = sd.LotS2;
                    OrgRcLotH = sd.LotH;
                    ItemFuryou = sd.Furyou;
                }
            }

            // The delivered total is fetched only when the slip can shrink: on delete, on release,
            // or with a lower KVol or HVol. Otherwise it stays 0, which keeps the later checks
            // that compare KVol or an allocation against JituTotal from firing.
            if (DelMode || IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban) || NewRc.KVol < OrgRc.KVol || NewRc.HVol < OrgRc.HVol) {
                JituTotal = GetDeliveredTotal(NewRc);
            }
            else {
                JituTotal = 0;
            }

            // WariVol is later compared with 1. Below 1 counts as a reduction and above 1 as an
            // increase; exactly 1 means only dates or links move. It is recomputed as a plain
            // ratio when the quantity branch runs.
            WariVol = Util.Waru1(NewRc.KVol, OrgRc.KVol);

            // 前回納期と今回納期の差
            if (TextExtensions.isNotNull(OrgRc.POrder) && OrgRc.NDate != NewRc.NDate && OrgRc.PSumi != "Q") {
                // The date block needs an existing order number, a real NDate change and a slip
                // not in the Q state. The shift is counted in business days on the calendar of the
                // new Bumo. A caller that already knows the shift passes Nissuu, which is how
                // nested calls reuse the parent's shift.
                int caleNo = Database.GetCaleNo(NewRc.Bumo);
                if (!Nissuu.HasValue) {
                    Nissuu = Util.IdouNissuuHoliday(OrgRc.NDate, NewRc.NDate, caleNo, false);
                }

                // For DoSeiban 4 slips with a negative shift, the linked P table is searched for
                // an allocation of this seiban and code whose PDate falls before the new NDate.
                // Finding one stops the run through CancelProc, with the allocation's code, order,
                // branch, date and seiban in the message.
                if (TextExtensions.In(NewRc.DoSeiban, new int[] {4}) && Nissuu < 0) {
                    HikiTable oldHiki = new HikiTable();
                    if (oldHiki.GetSQL("select h.CODE,h.SEIBAN,h.BEDA,h.PORDER,h.PEDA,h.PDATE from " + AppStartup.HikiTbl + " h," + AppStartup.LnkPTbl + " p where " + Database.MakeSeibEStr(NewRc.Seiban, NewRc.BEda, "p") + " and CODE=" + Database.MojiIns(NewRc.Code) + " and h.IPORDER=p.PORDER and h.IEDA=p.PEDA") && oldHiki.PDate.CompareTo(NewRc.NDate) < 0) {
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39766) + "\r\n" + MessageTranslator.TransMsg(35851) + "\r\n\r\n" + MessageTranslator.TransMsg(35852) + "\r\n" + MessageTranslator.TransMsg(1612) + oldHiki.Code + "\r\n" + MessageTranslator.TransMsg(6) + oldHiki.POrder + MessageTranslator.TransMsg(2) + oldHiki.ProcessBranch.ToString() + MessageTranslator.TransMsg(35853) + oldHiki.PDate + MessageTranslator.TransMsg(12910) + oldHiki.Seiban + MessageTranslator.TransMsg(2) + oldHiki.BEda.ToString());
                    }
                }

                // Only slips that belong to the target seiban dSeiban/dBEda get their own PDate
                // and YDate moved. PDate keeps its distance from NDate through Util.IdouDate on
                // the Bumo calendar. YDate is recomputed from the vendor pattern, item rate and
                // calendar only when OrgRc.PSumi lies outside cPSumiSet.
                if (MatchesSlip(dSeiban, dBEda, NewRc)) {
                    if (TextExtensions.In(NewRc.DoSeiban, AppGlobals.bs_SeibanSet) && NewRc.PSumi != "Q") {
                        Database.GetItemRc(NewRc.Code, NewRc.Bumo, ref OrgItemRc, "", true);

                        // Own dates move at the top level. Inside nested calls they move only when
                        // DoMentKoItem asks for child items to be maintained.
                        if (!loop.InLoop || loop.DoMentKoItem) {
                            NewRc.PDate = Util.IdouDate(OrgRc.NDate, NewRc.NDate, OrgRc.PDate, NewRc.Bumo, 1);
                            if (TextExtensions.NotIn(OrgRc.PSumi, AppGlobals.cPSumiSet)) {
                                NewRc.YDate = Util.CalcYDate(NewRc.PDate, NewRc.NDate, Database.GetDenpPattern(NewRc.Vendor), OrgItemRc.DRate, Database.GetCaleNo(NewRc.Bumo));
                            }
                            state.SetChanged(true);
                            slipChanged = true;
                        }
                    }
                }
                else if (ConfigSettings.DevelopMode) {
                    // In develop mode, a slip outside the target seiban only raises a diagnostic
                    // box; nothing is changed for it.
                    Util.MsgS("ns", (System.Drawing.Icon)null, null);
                }
            }
            else if (!Nissuu.HasValue) {
                // Setting 0 when no shift was computed guarantees that Nissuu.Value, read once per
                // allocation row, has a value.
                Nissuu = 0;
            }

            // C# groups this condition as (sd given and KVol changed) or (HVol changed), so an
            // HVol difference enters the block even without sd.
            if (sd != null && OrgRc.KVol != NewRc.KVol || OrgRc.HVol != NewRc.HVol) {
                // Volume recalculation is limited to seiban-managed slip types that are not in the
                // Q state and not being released. Any other type takes WariVol 1, so its
                // allocations only follow dates and links.
                if (TextExtensions.In(NewRc.DoSeiban, AppGlobals.bs_SeibanSet) && NewRc.PSumi != "Q" && !IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban)) {
                    // At the top level this applies when the parent's allocated volume drops, or
                    // rises past KVol0. KVol is raised to at least the allocated volume grossed up
                    // for defects, then lot-rounded with the item's lot values. KVol0 moves by the
                    // defect-free part of the KVol change.
                    if (!loop.InLoop && sd != null && !DelMode && !IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban) && MatchesSlip(dSeiban, dBEda, OrgRc)) {
                        if (OrgRc.HVol > NewRc.HVol || NewRc.HVol > NewRc.KVol0) {
                            decimal temVol = Util.Large(NewRc.KVol, Util.FuryouKomiVol(NewRc.HVol, ItemFuryou));
                            temVol = Database.LotMatome(temVol, OrgRcLotH, OldLotS, OldLotS2, false, true);
                            NewRc.KVol = temVol;
                            NewRc.KVol0 = OrgRc.KVol0 + Util.FuryouNasiVol(NewRc.KVol - OrgRc.KVol, ItemFuryou);
                        }
                    }

                    // KVol may not fall below what was already delivered. When even KVol0 is below
                    // the delivered total, ConfirmLotProcessing runs, unless text read-write is on
                    // together with DelSeibTrn. OverTjituRatio then takes Util.Waru1 of the
                    // delivered total and the old KVol0 to scale the allocations, and KVol is
                    // lifted to the total: with 30 delivered and a new KVol of 20, KVol becomes
                    // 30.
                    if (NewRc.KVol < JituTotal) {
                        if (JituTotal > 0 && NewRc.KVol0 < JituTotal) {
                            if (!AppGlobals.TextReadWrite || !ConfigSettings.DelSeibTrn) {
                                ConfirmLotProcessing(NewRc, ShoriMode);
                            }
                            OverTjituRatio = Util.Waru1(JituTotal, OrgRc.KVol0);
                            NewRc.KVol = JituTotal;
                        }

                        // On delete the seiban is cleared, even though the delivered volume keeps
                        // the slip alive.
                        if (DelMode) {
                            NewRc.ClearSeib();
                        }
                    }

                    if (IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban)) {
                        NewRc.ClearSeib();
                    }

                    // KVol0 is re-derived here from the final KVol, replacing any value set above:
                    // it moves by the defect-free share of the change from OrgRc.KVol.
                    NewRc.KVol0 = OrgRc.KVol0 + Util.FuryouNasiVol(NewRc.KVol - OrgRc.KVol, ItemFuryou);

                    if (OrgRc.KVol != 0) {
                        // This is a plain ratio taken after all adjustments: KVol 100 to 150 gives
                        // 1.5, and 100 to 80 gives 0.8. A zero OrgRc.KVol keeps the earlier
                        // Util.Waru1 result and avoids a decimal division by zero.
                        WariVol = NewRc.KVol / OrgRc.KVol;
                    }

                    slipChanged = slipChanged || NewRc.KVol != OrgRc.KVol;
                }
                else {
                    WariVol = 1;
                }
                // Any volume difference marks the slip for rewriting, including the types that
                // skipped recalculation.
                state.SetChanged(true);
            }

            // A project split call always rewrites sd, so the split handling at the end gets a
            // chance to run.
            if (FromProj && sd != null && TextExtensions.isNotNull(ProjBunkatuSlipRc.Seiban)) {
                state.SetChanged(true);
            }

            if (sd != null && state.Changed) {
                // With any approval setting on, AutoApprove receives the vendor section's Gku and
                // the item's DoMultiple. It may change NewRc and DoApprove through ref before they
                // are copied into sd.
                if (ConfigSettings.DSyounin || ConfigSettings.DSyouninSikyu || ConfigSettings.DSyouninSyanai) {
                    Database.GetSectRc(NewRc.Vendor, ref OrgSectRc, true, true);
                    Database.GetItemRc(NewRc.Code, NewRc.Bumo, ref OrgItemRc, "", true);
                    SlipService.AutoApprove(OrgSectRc.Gku, OrgItemRc.DoMultiple, OrgRc, ref NewRc, ref DoApprove, true);
                }
            }

            // The two MentSeik calls must stay paired. The first books minus the old KVol under
            // the old Bumo, next Bumo, storage and date; the second books plus the new KVol under
            // the new ones, both for OrgRc.Code. They run only for a real slip change whose
            // head-table PROJONLY value is accepted by FuncWriteSeikProjOnly.
            if (sd != null && slipChanged && SlipService.FuncWriteSeikProjOnly(Database.GetInt("select PROJONLY from " + AppStartup.HeadTbl + " where CODE=" + Database.MojiIns(OrgRc.Code)))) {
                SlipService.MentSeik(OrgRc.Code, OrgRc.Bumo, OrgRc.NextBumo, OrgRc.Hokan, 0, -OrgRc.KVol, OrgRc.NDate, OrgRc.DoFukusuu, OrgRc.DoSeiban, true, false, false, false);
                SlipService.MentSeik(OrgRc.Code, NewRc.Bumo, NewRc.NextBumo, NewRc.Hokan, 0, NewRc.KVol, NewRc.NDate, NewRc.DoFukusuu, NewRc.DoSeiban, true, false, false, false);
            }

            // lastKVol holds the current row's KVol before any change. lastKey and hatiMVol cache
            // the previous allocation group's key and total, so rows sharing a key reuse them.
            decimal lastKVol = 0;
            string WithVendor = "";
            string OrderBiHikiteStr;
            string lastKey = "";
            decimal hatiMVol = 0;
            decimal HikiPlusMent = 0;
            state.SetRemainVol(0);
            string PinpoMentKey = "";

            // WithVendor stays empty for an unchanged or growing slip, so ordering falls straight
            // to the seiban rank. On shrink, delete or release it adds the unbacked-first key and
            // a latest-NDATE-first key.
            if (WariVol < 1 || DelMode || IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban)) {
                // 被引当のない引当と納期の遅い方を先に処理する
                WithVendor = "case when " + Database.IsNull("h.IPORDER", false) + " then '11' else '22' end,s.NDATE desc,";
            }

            // The allocation query below reads every allocation on OrgRc's order and branch,
            // left-joined to its child slip with KBAN 0. It sorts by CODE, the optional WithVendor
            // keys, this seiban rank and HID. If it returns no row, the loop is skipped and only
            // the write-back of sd follows.
            if (WariVol >= 1 && !DelMode && !IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban)) {
                // With '11'/'22', a child of the same seiban comes first, rows with no child slip
                // ('55') next, and other seibans last. With '88'/'99', rows without a child come
                // before both, so on shrink, delete or release the unbacked allocations are
                // consumed first.
                OrderBiHikiteStr = "case when s.SEIBAN=h.SEIBAN then '11' else '22' end";
            }
            else {
                OrderBiHikiteStr = "case when s.SEIBAN=h.SEIBAN then '88' else '99' end";
            }

            // 被引当Slipは発注Noと枝番をキーにしていることに注意
            if (qHiki.GetSQL("select h.*,s.PORDER as PO,s.PEDA as PE,s.SEIBAN as SS,s.BEDA as SB from " + AppStartup.HikiTbl + " h left join " + AppStartup.SlipTbl + " s on s.PORDER=h.IPORDER and s.PEDA=h.IEDA and s.KBAN=0  where " + Database.MakePOrderEStr(OrgRc.POrder, OrgRc.PEda, "h") + " order by h.CODE," + WithVendor + "case when " + Database.IsNull("s.SEIBAN", false) + " then '55' else " + OrderBiHikiteStr + " end,HID")) {

                bool temRetsuHikiDel = false;
                // temRetsuHikiDel is true only for a project delete to zero where some allocation
                // already has TJITU. Every row then takes the seiban-clearing branch instead of
                // the volume logic.
                if (FromProj && DelMode && NewRc.KVol == 0 && Database.GetInt("select count(*) from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(OrgRc.POrder, OrgRc.PEda, "") + " and TJITU>0") > 0) {
                    temRetsuHikiDel = Database.GetInt("select count(*) from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(OrgRc.POrder, OrgRc.PEda, "") + " and TJITU>0") > 0;
                }

                do {
                    // Inside this do/while, a continue jumps to qHiki.Next(), so a skipped row
                    // still advances the cursor.
                    AppStartup.Counter.Count();

                    // HikiRcSave is the row before any change. CountHenkouHikiForProjTorikomi
                    // compares it with the edited row to count project import changes.
                    THikiRc HikiRcSave = qHiki.All;

                    lastKVol = qHiki.KeyVolume;
                    if (FromProj && DelMode && NewRc.KVol == 0 && temRetsuHikiDel) {
                        // Here the allocation and its child slip only lose their seiban; no volume
                        // is moved and no nested call is made.
                        qHiki.ClearSeib(false);
                        qHiki.Update(false, "", true, true);
                        if (TextExtensions.isNotNull(qHiki.iPOrder) && TextExtensions.In(qHiki.DoSeiban, AppGlobals.fbs_SeibanSet)) {
                            // When an allocation references a child slip, that slip is loaded by
                            // IPORDER/IEDA and joined to its item; if it is missing, the run ends
                            // through Err.Exit. Otherwise only the item row for the code is read,
                            // with the slip side of the left join limited by null tests, so qSlip
                            // still carries the item lot columns.
                            if (!qSlip.GetSQL("select s.*,i.LOTS,i.LOTS2,i.LOTH,i.DKAKU,i.FURYOU,i.HIKILOTS from " + AppStartup.SlipTbl + " s, " + AppStartup.ItemTbl + " i where " + Database.MakePOrderEStr(qHiki.iPOrder, qHiki.iEda, "") + " and s.CODE=i.CODE and s.BUMO=i.BUMO"))
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(36272) + "\r\n" + MessageTranslator.TransMsg(36273) + "\r\n" + Database.MakePOrderECodeStr(qHiki.iPOrder, qHiki.iEda, qHiki.Code, ""));
                        }
                        else {
                            qSlip.GetSQL("select s.*,i.LOTS,i.LOTS2,i.LOTH,i.DKAKU,i.FURYOU,i.HIKILOTS from " + AppStartup.ItemTbl + " i left join " + AppStartup.SlipTbl + " s  on " + Database.IsNull("s.PORDER", false) + " and " + Database.IsNull("s.CODE", false) + " where i.CODE=" + Database.MojiIns(qHiki.Code));
                        }
                        SlipSave = qSlip.All;
                        qSlip.ClearSeib();
                        CountHenkouSlipForProjTorikomi(SlipSave, qSlip.All, false);
                        qSlip.Update(false, "", false, true);
                    }
                    else {
                        // During project import, allocations whose project line has a PSTATUS in
                        // the listed set are left untouched. For DoSeiban in fs0_SeibanSet, the
                        // line is the next-level row under the JEDA of this order's project row.
                        // Otherwise it is found through the allocation's IPORDER/IEDA.
                        if (FromProj) {
                            int? ProjPSTATUS = null;
                            string ProSql = "";
                            if (TextExtensions.In(qHiki.DoSeiban, AppGlobals.fs0_SeibanSet)) {
                                JEdaTemp = Database.GetIntEx("select JEDA from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(qHiki.POrder, qHiki.ProcessBranch, OrgRc.Seiban, OrgRc.BEda, "") + " and RBAN=0");
                                if (!TextExtensions.isNull(JEdaTemp)) {
                                    ProSql = "select PSTATUS from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(OrgRc.Seiban, OrgRc.BEda, Util.ConvI(JEdaTemp), 0, "") + " and CODE=" + Database.MojiIns(qHiki.Code) + " and " + Database.IsNull("PORDER", false);
                                    ProjPSTATUS = Database.GetIntEx(ProSql);
                                }
                            }
                            else {
                                ProSql = "select PSTATUS from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(qHiki.iPOrder, qHiki.iEda, OrgRc.Seiban, OrgRc.BEda, "") + " and RBAN=0 and CODE=" + Database.MojiIns(qHiki.Code);
                                ProjPSTATUS = Database.GetIntEx(ProSql);
                            }

                            if (ProjPSTATUS.HasValue && TextExtensions.In(ProjPSTATUS, new object[] {7, 72, 9, 92, 55, 552, -7, -72, -8, -82, 8, 82, 10, 102})) {
                                continue;
                            }
                        }

                        // These are per-row copies of the modes. Later steps may switch delete or
                        // release on or off for one child before its nested call, and the next row
                        // starts again from the caller's values.
                        bool curDelMode = DelMode;
                        TKaijyoMode curKaijyoMode = KaijyoMode;
                        decimal curOverRatio = OverTjituRatio;
                        bool hikiChanged = false;
                        bool IgnoreHikiAffected = false;
                        bool kaijyoByDate = false;
                        // startHid is checked later to make sure qHiki still points at the same
                        // record before that record is cleared and queued for deletion.
                        int startHid = qHiki.HID;

                        if (TextExtensions.isNotNull(qHiki.iPOrder) && TextExtensions.In(qHiki.DoSeiban, AppGlobals.fbs_SeibanSet)) {
                            if (!qSlip.GetSQL("select s.*,i.LOTS,i.LOTS2,i.LOTH,i.DKAKU,i.FURYOU,i.HIKILOTS from " + AppStartup.SlipTbl + " s, " + AppStartup.ItemTbl + " i where " + Database.MakePOrderEStr(qHiki.iPOrder, qHiki.iEda, "") + " and s.CODE=i.CODE and s.BUMO=i.BUMO"))
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(36272) + "\r\n" + MessageTranslator.TransMsg(36273) + "\r\n" + Database.MakePOrderECodeStr(qHiki.iPOrder, qHiki.iEda, qHiki.Code, ""));

                            // For production class 1, a child that already has actual quantity is
                            // only reported into SeibZensuuHikiateSActAriList and then skipped.
                            // This applies when the parent keeps a non-zero KVol and HVol.
                            if (qHiki.ProductionClass == 1 && qSlip.ActualQuantity > 0 && NewRc.HVol != 0 && NewRc.KVol != 0) {
                                SeibZensuuHikiateSActAriList.Add(Database.MakeCodePOrderEMsg(qSlip.Code, qSlip.POrder, qSlip.ProcessBranch) + "  " + MessageTranslator.TransMsg(12363) + qSlip.KeyVolume.ToString() + "  " + MessageTranslator.TransMsg(46979) + qSlip.HVolume.ToString() + MessageTranslator.TransMsg(11270) + qSlip.ActualQuantity.ToString());
                                continue;
                            }
                        }
                        else {
                            qSlip.GetSQL("select s.*,i.LOTS,i.LOTS2,i.LOTH,i.DKAKU,i.FURYOU,i.HIKILOTS from " + AppStartup.ItemTbl + " i left join " + AppStartup.SlipTbl + " s  on " + Database.IsNull("s.PORDER", false) + " and " + Database.IsNull("s.CODE", false) + " where i.CODE=" + Database.MojiIns(qHiki.Code));
                        }

                        // IsManualPlusMent marks manual clearing. It covers release modes All,
                        // Full2 or S aimed at this allocation's type, and ShoriMode CancelJitu or
                        // NokosuJitu.
                        bool IsManualPlusMent = (TextExtensions.In(curKaijyoMode, new object[] { TKaijyoMode.All, TKaijyoMode.Full2, TKaijyoMode.S }) && IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban)) || TextExtensions.In(ShoriMode, new object[] { TSeibShoriMode.CancelJitu, TSeibShoriMode.NokosuJitu });

                        SlipSave = qSlip.All;

                        // shiftDays starts as the parent's shift. It may be replaced for a child
                        // whose date is clamped, or set to 0 when the link is released, before it
                        // is passed down as the child's Nissuu.
                        decimal shiftDays = Nissuu.Value;

                        // A positive curOverRatio scales the allocation: 40 with a ratio of 1.5
                        // counts as 60. The default of -1 leaves it unscaled.
                        decimal hikiKVol = qHiki.KeyVolume;
                        if (curOverRatio > 0) {
                            hikiKVol = qHiki.KeyVolume * curOverRatio;
                        }

                        decimal DeliveredVol;
                        // Delivered volume on the child matters only when an IPORDER link exists
                        // and the parent can shrink. ResolveDeliveredVolume may also set
                        // IgnoreHikiAffected and ask the user through IQ.
                        if (TextExtensions.isNotNull(qHiki.iPOrder) && (DelMode || IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban) || NewRc.KVol < OrgRc.KVol || NewRc.HVol < OrgRc.HVol)) {
                            DeliveredVol = ResolveDeliveredVolume(qHiki, qSlip, IsManualPlusMent && TextExtensions.In(qSlip.DoSeiban, AppGlobals.fb_SeibanSet), KaijyoMode, ref IQ, out IgnoreHikiAffected);
                        }
                        else {
                            DeliveredVol = 0;
                        }

                        decimal pickedVol = 0;
                        // This handles manual clearing of a picked allocation that has no actuals.
                        // An existing pick actual row sets IgnoreHikiAffected and keeps its volume
                        // in pickedVol. A plain pick row asks the user only while IQ is unset and
                        // something was picked; IQ is ref, so the answer holds for later rows and
                        // nested calls. Abort cancels the run, and any answer but Jikkou leaves
                        // the allocation's effects alone.
                        if (IsManualPlusMent && TextExtensions.isNotNull(qHiki.Code) && NewRc.TJituM == 0 && NewRc.TJitu == 0 && qHiki.ActualQuantity == 0 && TextExtensions.In(qHiki.PickKu, AppGlobals.PickKoSet)) {
                            DataRowEditor actRow = new DataRowEditor();
                            if (actRow.GetSQL("select a.JITU0 as JITU0 from " + AppStartup.PActTbl + " a where a.HID = " + qHiki.HID.ToString())) {
                                IgnoreHikiAffected = true;
                                // The value is read through actRow.OriginalUnitPrice from the
                                // column aliased JITU0.
                                pickedVol = actRow.OriginalUnitPrice;
                            }
                            else if (actRow.GetSQL("select a.KVOL as KVOL from " + AppStartup.PickTbl + " a where  a.HID = " + qHiki.HID.ToString() + " ")) {
                                if (IQ == 0 && qHiki.PickVol > 0) {
                                    IQ = Util.MsgDlgManual(MessageTranslator.TransMsg(42704), new DialogButton[] { DialogButton.Jikkou, DialogButton.Yes, DialogButton.Abort }, null);
                                }

                                if (IQ == DialogButton.Abort) {
                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42331));
                                }
                                if (IQ != DialogButton.Jikkou) {
                                    IgnoreHikiAffected = true;
                                }
                            }
                        }

                        // Volume work is needed when the ratio is not 1 or the row is being
                        // deleted or released. With a ratio of exactly 1, RemainVol is 0 and only
                        // dates and links follow.
                        if (WariVol != 1 || IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban) || curDelMode) {
                            // When the parent has no allocated volume left, a first-level row that
                            // is not being deleted or released and has no IDate is unlinked. The
                            // child's HVolume drops by the allocation but not below its actual
                            // quantity: child 50, allocation 20 and actual 5 give 30. A child left
                            // at 0 loses its seiban.
                            if (NewRc.HVol == 0 && NewRc.KBan == 0 && !IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban) && !curDelMode && TextExtensions.isNull(qHiki.IDate)) {
                                qHiki.ClearSeib(qHiki.ActualQuantity == 0);
                                qSlip.HVolume = Util.Large(qSlip.HVolume - qHiki.KeyVolume, qHiki.ActualQuantity);
                                if (FromProj && !DelMode) {
                                    CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);
                                }
                                qHiki.Update(false, "", false, true);
                                if (qSlip.HVolume == 0) {
                                    qSlip.ClearSeib();
                                }
                                if (FromProj) {
                                    CountHenkouSlipForProjTorikomi(SlipSave, qSlip.All, false);
                                }
                                qSlip.Update(false, "", false, true);
                            }

                            // Rows are grouped by code and WCode, plus the KEDA branch when
                            // MakeHikiByEachPrtsData is set. The group total is reloaded only when
                            // the key differs from the previous row's key.
                            PinpoMentKey = qHiki.Code + "----###----" + qHiki.WCode;
                            if (ConfigSettings.MakeHikiByEachPrtsData) {
                                PinpoMentKey = PinpoMentKey + "----###----" + Util.Kakko(Util.ConvS(qHiki.KBranchNumber, false));
                            }

                            if (lastKey != PinpoMentKey) {
                                HikiTable sumHiki = new HikiTable();

                                string qStr = "";
                                if (ConfigSettings.MakeHikiByEachPrtsData) {
                                    qStr = " and h.KEDA=" + qHiki.KBranchNumber.ToString();
                                }

                                // hatiMVol is the summed KVOL of all allocations in the group, not
                                // just of this row.
                                if (sumHiki.GetSQL("select sum(h.KVOL) as KVOL from " + AppStartup.HikiTbl + " h where " + Database.MakePOrderECodeStr(qHiki.POrder, qHiki.ProcessBranch, qHiki.Code, "h") + " and h.WCODE=" + Database.MojiIns(qHiki.WCode) + qStr)) {
                                    hatiMVol = sumHiki.KeyVolume;
                                }
                                else {
                                    hatiMVol = 0;
                                }

                                // A deleted or released group puts its first row into DelHiki for
                                // JoinHikiAll.
                                if (IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban) || curDelMode) {
                                    THikiRc Hkiadd = qHiki.All;
                                    DelHiki.Add(Hkiadd);
                                }

                                if (curDelMode || IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban)) {
                                    // On delete or release, the group's undelivered part becomes a
                                    // negative RemainVol: the KVOL sum minus the HAct JITU sum,
                                    // floored at 0. For example, 100 allocated with 30 delivered
                                    // gives -70. This is skipped for a pure delete of a
                                    // seiban-managed slip whose KVol did not change.
                                    if (sumHiki.GetSQL("select sum(h.KVOL) as KVOL from " + AppStartup.HikiTbl + " h  where " + Database.MakePOrderECodeStr(qHiki.POrder, qHiki.ProcessBranch, qHiki.Code, "h") + " and h.WCODE=" + Database.MojiIns(qHiki.WCode) + " ")) {
                                        HikiPlusMent = sumHiki.KeyVolume - Database.GetDcm("select sum(a.JITU) from " + AppStartup.HActTbl + " a  where " + Database.MakePOrderECodeStr(qHiki.POrder, qHiki.ProcessBranch, qHiki.Code, "a") + " and a.WCODE=" + Database.MojiIns(qHiki.WCode) + " ");

                                        if (HikiPlusMent < 0) {
                                            HikiPlusMent = 0;
                                        }
                                    }
                                    else {
                                        hatiMVol = 0;
                                        HikiPlusMent = 0;
                                    }

                                    if (!DelMode || OrgRc.KVol != NewRc.KVol || !TextExtensions.In(OrgRc.DoSeiban, AppGlobals.bs_SeibanSet)) {
                                        state.SetRemainVol(-HikiPlusMent);
                                    }
                                }
                                else {
                                    // Otherwise the group scales with the ratio: 40 allocated with
                                    // WariVol 1.5 gives a RemainVol of +20, and WariVol 0.8 gives
                                    // -8.
                                    state.SetRemainVol(hatiMVol * (WariVol - 1));

                                    // For production class 1 or project import, the need is
                                    // recomputed from the parts table instead. The first PRTS row
                                    // of NewRc.Code for this child code that is valid at the
                                    // allocation's PDate gives the usage. That usage is
                                    // lot-rounded with the child's item values and freed of
                                    // defects. Needing 60 with 40 allocated sets RemainVol to +20.
                                    if (TextExtensions.In(qHiki.ProductionClass, new int[] {1}) || FromProj) {
                                        decimal GetKVolA = 0;

                                        decimal XFuryou = qSlip.Furyou;
                                        decimal ZHLotS = qSlip.HikiLotS;
                                        decimal XLotS = qSlip.LotS;
                                        decimal XLotS2 = qSlip.LotS2;
                                        int XLotH = qSlip.LotH;
                                        PrtsTable prtsTable = new PrtsTable();
                                        if (prtsTable.GetSQL("select SDATE,EDATE,SIYOU,SIYOUW,SIYOUF from " + AppStartup.PrtsTbl + " where CODE=" + Database.MojiIns(NewRc.Code) + " and KCODE=" + Database.MojiIns(qHiki.Code))) {
                                            do {
                                                TPrtsMemoryRc prtsRc = new TPrtsMemoryRc();

                                                prtsRc.SDate = prtsTable.SDate;
                                                prtsRc.EDate = prtsTable.EDate;
                                                prtsRc.Usage = prtsTable.UsageAmount;
                                                prtsRc.UsageWeight = prtsTable.UsageAmountW;
                                                prtsRc.UsageFixed = prtsTable.UsageAmountF;

                                                if (Database.OyakYuukMemory(qHiki.PDate, prtsRc)) {
                                                    GetKVolA = Database.SiyouVolMemory(NewRc.KVol, prtsRc, XFuryou, ZHLotS);
                                                    GetKVolA = Database.LotMatome(GetKVolA, XLotH, XLotS, XLotS2, false, true);
                                                    GetKVolA = Util.FuryouNasiVol(GetKVolA, XFuryou);
                                                    state.SetRemainVol(GetKVolA - hatiMVol);
                                                    break;
                                                }
                                            } while (prtsTable.Next());
                                        }

                                        // If no parts row is valid for a class 1 child,
                                        // NokoruKaikonNashiPart is set. Once set, it stays set for
                                        // the remaining rows of this call, and each of them adds
                                        // its child slip to SeibHKuList before the nested call.
                                        if (GetKVolA == 0 && TextExtensions.In(qHiki.ProductionClass, new int[] {1})) {
                                            NokoruKaikonNashiPart = true;
                                        }
                                    }
                                }

                                lastKey = PinpoMentKey;
                            }
                            else if (projSeibChanged) {
                                ChangedSeib = "";
                            }
                            else if (!(IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban) || curDelMode || state.RemainVol != 0 || shiftDays != 0)) {
                                continue;
                            }
                        }
                        else {
                            state.SetRemainVol(0);
                        }

                        // BackSlip is set only when a Q child cannot absorb a positive remainder.
                        // It is cleared per row, so only the last such child feeds the generation
                        // after the loop.
                        BackSlip.Clear();

                        // A positive remainder goes to this row. A child in the Q state can only
                        // take its free actual quantity: actual 50, HVolume 40 and RemainVol 25
                        // give a HikiVol of 10, keep 15 for later rows, and remember the child in
                        // BackSlip.
                        if (state.RemainVol > 0 || qHiki.DoSeiban == 0 && qHiki.KeyVolume < 0 && !IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban) && !curDelMode) {
                            if (qSlip.PSumi == "Q") {
                                decimal temRsv = qSlip.ActualQuantity - qSlip.HVolume;
                                if (state.RemainVol > temRsv) {
                                    BackSlip = qSlip.All;
                                    state.SetHikiVol(temRsv);
                                    state.SetRemainVol(state.RemainVol - temRsv);
                                }
                                else {
                                    state.SetHikiVol(state.RemainVol);
                                    state.SetRemainVol(0);
                                }
                            }
                            else {
                                state.SetHikiVol(state.RemainVol);
                                state.SetRemainVol(0);
                            }
                        }
                        else if (state.RemainVol < 0) {
                            // A shortfall smaller than the allocation is taken whole. Otherwise
                            // the allocation drops to its picked volume and the rest goes to the
                            // next row: a RemainVol of -30 on an allocation of 20 with nothing
                            // picked gives a HikiVol of -20 and a RemainVol of -10.
                            if (qHiki.KeyVolume > Math.Abs(state.RemainVol)) {
                                state.SetHikiVol(state.RemainVol);
                                state.SetRemainVol(0);
                            }
                            else {
                                state.SetHikiVol(-qHiki.KeyVolume + pickedVol);
                                state.SetRemainVol(state.RemainVol - state.HikiVol);
                            }
                        }
                        else {
                            state.SetHikiVol(0);
                        }

                        // The delta is applied to the allocation unless it is being released, or
                        // unless a type 0 or 1 allocation hangs on a type 1 parent whose KVol is
                        // unchanged.
                        if (!IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban) && (!TextExtensions.In(qHiki.DoSeiban, new int[] {0, 1}) || !TextExtensions.In(NewRc.DoSeiban, new int[] {1}) || NewRc.KVol != OrgRc.KVol)) {
                            // For growth, an allocation that is a history child (DoRirekiKo 1 with
                            // IPORDER, IBUN and fromPS) may only change on delete or release,
                            // through AddKariuVolume. Any other case ends the run with Err.Exit.
                            // KVol0 is recomputed before KVol because CalcNewKVol0_forHiki needs
                            // the old KeyVolume.
                            if (state.HikiVol >= 0) {
                                state.SetHikiVolAdjusted(state.HikiVol);
                                if (qHiki.DoRirekiKo == 1 && TextExtensions.isNotNull(qHiki.iPOrder) && qHiki.iBun > 0 && TextExtensions.isNotNull(qHiki.fromPS) && state.HikiVol != 0) {
                                    if (DelMode || IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban)) {
                                        AddKariuVolume(state.HikiVol, qHiki.Code, qHiki.iPOrder, qHiki.iEda, qHiki.iBun, qHiki.fromPS);
                                    }
                                    else {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(47313) + "\r\n" + Database.MakeCodePOrderEiPOrderiEdaiBunFromPSMsg(qHiki.Code, qHiki.POrder, qHiki.ProcessBranch, qHiki.iPOrder, qHiki.iEda, qHiki.iBun, qHiki.fromPS));
                                    }
                                }
                                qHiki.KeyVolumeOriginal = Database.CalcNewKVol0_forHiki(qHiki.KeyVolume, qHiki.KeyVolumeOriginal, qHiki.KeyVolume + state.HikiVol);
                                qHiki.KeyVolume = qHiki.KeyVolume + state.HikiVol;
                            }
                            else {
                                // A shrink that exceeds the gap between this allocation and the
                                // delivered total by more than the Gosa tolerance calls
                                // ConfirmLotProcessing on the child. This happens when text
                                // read-write is off or DelSeibTrn is on.
                                if (!AppGlobals.TextReadWrite || ConfigSettings.DelSeibTrn) {
                                    if (JituTotal > 0 && Math.Abs(qHiki.KeyVolume - JituTotal) + ConfigSettings.Gosa < Math.Abs(state.HikiVol) && TextExtensions.isNotNull(qHiki.iPOrder)) {
                                        ConfirmLotProcessing(qSlip.All, ShoriMode);
                                    }
                                }

                                // マイナスの引当は出庫数を越えて増えないようにする
                                if (qHiki.DoSeiban == 0 && qHiki.KeyVolume < 0) {
                                    state.SetHikiVolAdjusted(Util.Small(qHiki.KeyVolume + state.HikiVol, qHiki.ActualQuantity) - qHiki.KeyVolume);
                                }
                                else {
                                    // Ordinary allocations cannot go below their actual quantity:
                                    // KeyVolume 20, actual 8 and HikiVol -15 give 8, so the
                                    // applied change is -12.
                                    state.SetHikiVolAdjusted(Util.Large(qHiki.KeyVolume + state.HikiVol, qHiki.ActualQuantity) - qHiki.KeyVolume);
                                }

                                if (qHiki.DoRirekiKo == 1 && TextExtensions.isNotNull(qHiki.iPOrder) && qHiki.iBun > 0 && TextExtensions.isNotNull(qHiki.fromPS)) {
                                    if (DelMode || IsKaijyoTarget(KaijyoMode, NewRc.DoSeiban)) {
                                        AddKariuVolume(state.HikiVolAdjusted, qHiki.Code, qHiki.iPOrder, qHiki.iEda, qHiki.iBun, qHiki.fromPS);
                                    }
                                    else {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(47313) + "\r\n" + Database.MakeCodePOrderEiPOrderiEdaiBunFromPSMsg(qHiki.Code, qHiki.POrder, qHiki.ProcessBranch, qHiki.iPOrder, qHiki.iEda, qHiki.iBun, qHiki.fromPS));
                                    }
                                }
                                qHiki.KeyVolumeOriginal = Database.CalcNewKVol0_forHiki(qHiki.KeyVolume, qHiki.KeyVolumeOriginal, qHiki.KeyVolume + state.HikiVolAdjusted);
                                qHiki.KeyVolume = qHiki.KeyVolume + state.HikiVolAdjusted;
                                // What passes on to the child is capped by the child's undelivered
                                // volume: a change of -15 on a child with KeyVolume 30 and 20
                                // delivered becomes -10.
                                state.SetHikiVol(-Util.Small(Math.Abs(state.HikiVol), qSlip.KeyVolume - DeliveredVol));
                            }
                            hikiChanged = true;
                        }
                        else if (TextExtensions.In(qHiki.DoSeiban, new int[] {0}) && TextExtensions.In(NewRc.DoSeiban, new int[] {1})) {
                            // 制番解除で納入側に付いてきた場合は引当の数量調整をしない
                            if (qHiki.Seiban == OrgRc.Seiban && qHiki.BEda == OrgRc.BEda && OrgRc.Seiban != NewRc.Seiban && TextExtensions.isNull(NewRc.Seiban)) {
                                // ClearSeib(true) drops the seiban from the allocation, and
                                // hikiChanged makes sure the row is still written after the nested
                                // call.
                                qHiki.ClearSeib(true);
                                hikiChanged = true;
                            }
                        }
                        else {
                            // Release targets and unchanged type 1 parents pass the delta on
                            // unchanged as the adjusted value.
                            state.SetHikiVolAdjusted(state.HikiVol);
                        }

                        // Dates follow the parent at the top level, or in nested calls when
                        // DoMentKoItem is set. NDate is copied, and PDate moves by the
                        // calendar-day gap between the old and new parent PDate. A message naming
                        // the HID and the old PDate is handed to Util.CalcYYMMDD.
                        if (!loop.InLoop || loop.DoMentKoItem) {
                            if (!IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban)) {
                                qHiki.NDate = NewRc.NDate;
                                qHiki.PDate = Util.CalcYYMMDD(qHiki.PDate, Util.NissuuSa(OrgRc.PDate, NewRc.PDate), MessageTranslator.TransMsg(9682) + " : HID=" + qHiki.HID.ToString() + ", " + MessageTranslator.TransMsg(16861) + "=" + qHiki.PDate + "\r\n" + MessageTranslator.TransMsg(12398));
                                hikiChanged = true;
                            }
                        }

                        // DoSeiban 4 allocations book against the seiban table through the linked
                        // P table instead of a child slip, and they never reach the nested call.
                        if (TextExtensions.In(qHiki.DoSeiban, new int[] {4})) {
                            SeibanTable seibTable = new SeibanTable();
                            if (IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban) || curDelMode && state.HikiVol <= 0) {
                                // On release, or on a delete with no growth, the undelivered part
                                // (the row's KVol before the change minus its summed JITU0) comes
                                // off the linked seiban rows, latest NDATE first. HVOL rows of 10
                                // and 25 with 30 to remove become 0 and 5. A remainder beyond Gosa
                                // ends the run. Otherwise the allocation is unlinked, written and
                                // queued in DelHiki, refreshing any entry with the same HID.
                                if (seibTable.GetSQL("select b.SEIBAN,b.BEDA,b.KVOL,b.HVOL from " + AppStartup.SeibTbl + " b," + AppStartup.LnkPTbl + " p where " + Database.MakePOrderEStr(qHiki.iPOrder, qHiki.iEda, "p.") + " and b.SEIBAN=p.SEIBAN and b.BEDA=p.BEDA and exists(select s.PORDER from " + AppStartup.SlipTbl + " s where " + Database.MakePOrderEKStr(qHiki.iPOrder, qHiki.iEda, 0, "s.") + ") order by b.NDATE desc,b.SEIBAN desc,b.BEDA desc")) {
                                    decimal restVol = lastKVol - Database.GetDcm(" select sum(a.JITU0) from " + AppStartup.HActTbl + " a where a.HID =" + qHiki.HID.ToString() + " group by a.HID ");
                                    do {
                                        if (seibTable.HVolume >= restVol) {
                                            seibTable.HVolume = seibTable.HVolume - restVol;
                                            seibTable.Update(false, "", false, true);
                                            restVol = 0;
                                        }
                                        else {
                                            restVol -= seibTable.HVolume;
                                            seibTable.HVolume = 0;
                                            seibTable.Update(false, "", false, true);
                                        }
                                    } while (seibTable.Next());

                                    if (Math.Abs(restVol) > ConfigSettings.Gosa) {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(39767));
                                    }
                                    ClearIPOrder(ref qHiki, true, IgnoreHikiAffected);
                                    if (FromProj && !DelMode) {
                                        CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);
                                    }
                                    qHiki.Update(false, "", false, true);
                                    if (DelHiki.Count > 0) {
                                        for (int idx = 0; idx < DelHiki.Count; idx++) {
                                            if (DelHiki[idx].HID == qHiki.HID) {
                                                DelHiki[idx] = qHiki.All;
                                            }
                                        }
                                        continue;
                                    }
                                    DelHiki.Add(qHiki.All);
                                    continue;
                                }
                            }
                            else if (state.HikiVol > 0) {
                                // On growth, each seiban row of the child slip may rise up to the
                                // linked P total, leaving out rows whose PORDER is the literal
                                // shown. With HVOL 10, a cap of 15 and HikiVol 8, HVOL becomes 15,
                                // 3 is left, and the allocation drops by 3. Whatever still exceeds
                                // Gosa is allocated anew to NewRc's seiban through
                                // AllocateHikiate, and a positive result ends the run.
                                if (seibTable.GetSQL("select b.SEIBAN,b.BEDA,b.KVOL,b.HVOL,s.NDATE from " + AppStartup.SeibTbl + " b," + AppStartup.SlipTbl + " s where " + Database.MakePOrderEKStr(qHiki.iPOrder, qHiki.iEda, 0, "s.") + " and b.SEIBAN=s.SEIBAN and b.BEDA=s.BEDA")) {
                                    do {
                                        decimal lnkHVol = Database.GetDcm("Select Sum(HVOL) from " + AppStartup.LnkPTbl + " where SEIBAN=" + Database.MojiIns(seibTable.Seiban) + " and BEDA=" + seibTable.BEda.ToString() + " and PORDER<>" + Database.MojiIns("Mihikiate"));
                                        if (lnkHVol >= seibTable.HVolume + state.HikiVol) {
                                            seibTable.HVolume = seibTable.HVolume + state.HikiVol;
                                            seibTable.Update(false, "", false, true);
                                            state.SetHikiVol(0);
                                            break;
                                        }
                                        state.SetHikiVol(state.HikiVol - (lnkHVol - seibTable.HVolume));
                                        qHiki.KeyVolume = qHiki.KeyVolume - state.HikiVol;
                                        seibTable.HVolume = lnkHVol;
                                        seibTable.Update(false, "", false, true);
                                    } while (seibTable.Next());

                                    if (FromProj && !DelMode) {
                                        CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);
                                    }
                                    qHiki.Update(false, "", false, true);
                                    if (state.HikiVol > ConfigSettings.Gosa) {
                                        THikiRc hikiRc = qHiki.All;
                                        if (AllocateHikiate(qHiki.Code, qHiki.PDate, state.HikiVol, NewRc.Seiban, NewRc.BEda, qHiki, hikiRc, ref DelHiki, null, FromProj, default(TSlipRc), default(TPrtsMemoryRc)) > 0) {
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(34995) + "\r\n" + MessageTranslator.TransMsg(22864));
                                        }
                                    }
                                }
                            }
                            else if (state.HikiVol < 0) {
                                // On shrink, the seiban rows give back volume latest first: a
                                // HikiVol of -12 over HVOL rows of 5 and 20 leaves 0 and 13. A row
                                // emptied exactly by the last part unlinks the allocation. An
                                // allocation at 0 is deleted, otherwise it is written, and a
                                // leftover beyond Gosa ends the run.
                                if (seibTable.GetSQL("select b.SEIBAN,b.BEDA,b.KVOL,b.HVOL,s.NDATE from " + AppStartup.SeibTbl + " b," + AppStartup.LnkPTbl + " p," + AppStartup.SlipTbl + " s where " + Database.MakePOrderEKStr(qHiki.iPOrder, qHiki.iEda, 0, "s.") + " and b.SEIBAN=p.SEIBAN and b.BEDA=p.BEDA and p.PORDER=s.PORDER and p.PEDA=s.PEDA order by b.NDATE desc,b.SEIBAN desc,b.BEDA desc")) {
                                    do {
                                        if (seibTable.HVolume >= Math.Abs(state.HikiVol)) {
                                            seibTable.HVolume = seibTable.HVolume + state.HikiVol;
                                            state.SetHikiVol(0);
                                            if (seibTable.HVolume == 0) {
                                                ClearIPOrder(ref qHiki, true, IgnoreHikiAffected);
                                            }
                                        }
                                        else {
                                            state.SetHikiVol(state.HikiVol + seibTable.HVolume);
                                            seibTable.HVolume = 0;
                                        }
                                        seibTable.Update(false, "", false, true);
                                    } while (seibTable.Next());

                                    if (qHiki.KeyVolume == 0) {
                                        qHiki.Delete(true, false, true);
                                        if (FromProj) {
                                            AppGlobals.ProjTorikomiHikiDelCount++;
                                        }
                                    }
                                    else {
                                        if (FromProj && !DelMode) {
                                            CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);
                                        }
                                        qHiki.Update(false, "", false, true);
                                    }
                                    if (Math.Abs(state.HikiVol) > ConfigSettings.Gosa) {
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(34996) + "\r\n" + MessageTranslator.TransMsg(39768) + "\r\n" + MessageTranslator.TransMsg(22864));
                                    }
                                }
                            }

                            // A delay is refused through CancelProc when the seiban's NDate
                            // already falls after the allocation's PDate. The seiban row read
                            // above is reused if one was found.
                            if (shiftDays > 0) {
                                if (seibTable.ExistRecord || seibTable.GetSQL("select b.SEIBAN,b.BEDA,b.KVOL,b.HVOL,b.NDATE from " + AppStartup.SeibTbl + " b," + AppStartup.SlipTbl + " s where " + Database.MakePOrderEKStr(qHiki.iPOrder, qHiki.iEda, 0, "s.") + " and b.SEIBAN=s.SEIBAN and b.BEDA=s.BEDA")) {
                                    if (seibTable.NDate.CompareTo(qHiki.PDate) > 0) {
                                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39769) + "\r\n" + MessageTranslator.TransMsg(35975));
                                    }
                                }
                                if (FromProj && !DelMode) {
                                    CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);
                                }
                                if (qHiki.ExistRecord) {
                                    qHiki.Update(false, "", false, true);
                                }
                            }
                        }
                        else {
                            // Only allocations linked to a child slip of an fb_SeibanSet type
                            // continue here. ChildOrgRc holds the child as read, and ChildNewRc
                            // collects its new values for the nested call.
                            if (TextExtensions.isNotNull(qHiki.iPOrder) && TextExtensions.In(qHiki.DoSeiban, AppGlobals.fb_SeibanSet)) {
                                bool childDone = false;
                                TSlipRc ChildOrgRc = qSlip.All;
                                TSlipRc ChildNewRc = ChildOrgRc;
                                LastChildRc = ChildNewRc;
                                if (ChildNewRc.TJitu + ChildNewRc.TJituM > 0 || DeliveredVol > 0) {
                                    // Cancelling actuals on a child that has deliveries calls
                                    // ConfirmLotProcessing first, unless the child is in the Q
                                    // state.
                                    if (TextExtensions.In(ShoriMode, new object[] { TSeibShoriMode.CancelJitu }) && ChildNewRc.PSumi != "Q") {
                                        ConfirmLotProcessing(ChildNewRc, ShoriMode);
                                    }
                                }

                                // A type 2 child of the target seiban moves by the same
                                // business-day shift. If that lands after the parent's new NDate,
                                // its NDate is instead backed off from the parent's PDate by the
                                // item's two lead times. shiftDays is then recomputed so
                                // grandchildren follow the clamped date.
                                if (shiftDays != 0) {
                                    if (TextExtensions.In(ChildNewRc.DoSeiban, new int[] {2}) && ChildNewRc.PSumi != "Q" && MatchesSlip(dSeiban, dBEda, ChildNewRc)) {
                                        int tCal = Database.GetCaleNo(qSlip.Bumo);
                                        TItemMemoryRc WkItemMemory3 = new TItemMemoryRc();
                                        Database.GetItemRc(ChildNewRc.Code, ChildNewRc.Bumo, ref WkItemMemory3, "", true);

                                        if (loop.DoMentKoItem) {
                                            string KankeiNDate = Util.IdouDate(ChildOrgRc.NDate, tCal, shiftDays, 0);
                                            if (KankeiNDate.CompareTo(NewRc.NDate) > 0) {
                                                KankeiNDate = Util.OiageDate(NewRc.PDate, WkItemMemory3.Lead + WkItemMemory3.Lead2, tCal);
                                                shiftDays = Util.IdouNissuuHoliday(ChildNewRc.NDate, KankeiNDate, tCal, true);
                                            }
                                            ChildNewRc.NDate = KankeiNDate;
                                        }

                                        // With a negative shift, the child may not arrive after
                                        // the earliest PDate of another seiban's slip that draws
                                        // on it and is not yet fully actualised, unless
                                        // HikiateAfterNDate is set. Such a case shows the details
                                        // and cancels.
                                        if (shiftDays < 0) {
                                            SlipTable prevSlip = new SlipTable();
                                            if (prevSlip.GetSQL("select s.* from " + AppStartup.SlipTbl + " s," + AppStartup.HikiTbl + " h where " + Database.MakeIPOrderEStr(ChildNewRc.POrder, ChildNewRc.PEda, "h") + " and ( s.SEIBAN<>" + Database.MojiIns(dSeiban) + " or s.BEDA<>" + dBEda.ToString() + ") and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0 and s.PDATE=(select min(s.PDATE) from " + AppStartup.SlipTbl + " s," + AppStartup.HikiTbl + " h where " + Database.MakeIPOrderEStr(ChildNewRc.POrder, ChildNewRc.PEda, "h") + " and ( s.SEIBAN<>" + Database.MojiIns(dSeiban) + " or s.BEDA<>" + dBEda.ToString() + ") and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0)")) {
                                                string prevPDate = prevSlip.PDate;
                                                if (ChildNewRc.NDate.CompareTo(prevPDate) > 0 && prevSlip.ActualQuantity < prevSlip.KeyVolume && !ConfigSettings.HikiateAfterNDate) {
                                                    Util.MsgS(MessageTranslator.TransMsg(36992) + "\r\n" + MessageTranslator.TransMsg(39770) + "\r\n" + MessageTranslator.TransMsg(36994) + "\r\n\r\n" + MessageTranslator.TransMsg(39771) + Database.MakeCodePOrderEMsg(ChildNewRc.Code, ChildNewRc.POrder, ChildNewRc.PEda) + MessageTranslator.TransMsg(291) + ChildNewRc.NDate + MessageTranslator.TransMsg(34609) + dSeiban + MessageTranslator.TransMsg(2) + dBEda.ToString() + "\r\n" + MessageTranslator.TransMsg(36996) + Database.MakeCodePOrderEMsg(prevSlip.Code, prevSlip.POrder, prevSlip.ProcessBranch) + MessageTranslator.TransMsg(21558) + prevSlip.PDate + MessageTranslator.TransMsg(34609) + prevSlip.Seiban + MessageTranslator.TransMsg(2) + prevSlip.BEda.ToString(), (System.Drawing.Icon)null, null);
                                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39772));
                                                }
                                            }
                                        }
                                    }
                                    else if (ChildOrgRc.NDate.CompareTo(qHiki.PDate) > 0 && ChildOrgRc.TJitu < ChildOrgRc.KVol && !ConfigSettings.HikiateAfterNDate) {
                                        // A child that arrives after the allocation's PDate and is
                                        // not fully delivered is released from it, unless
                                        // HikiateAfterNDate is set. While isProcessing holds, the
                                        // user chooses Yes, No or Ignore; in batch reading,
                                        // CanTranSeibanKaijo answers instead. No cancels the run,
                                        // and Ignore clears isProcessing so later rows do not ask
                                        // again.
                                        if (isProcessing) {
                                            string AttentionMsg;
                                            if (ChildNewRc.DoSeiban == 1) {
                                                AttentionMsg = MessageTranslator.TransMsg(39773);
                                            }
                                            else {
                                                AttentionMsg = MessageTranslator.TransMsg(39774);
                                            }

                                            DialogButton IQPX;
                                            if (!AppGlobals.ShuuchuuReading) {
                                                IQPX = Util.MsgBtns(AttentionMsg + "\r\n" + MessageTranslator.TransMsg(35701) + "\r\n\r\n" + MessageTranslator.TransMsg(35702) + "\r\n" + MessageTranslator.TransMsg(35703) + "\r\n" + MessageTranslator.TransMsg(35704), new DialogButton[] { DialogButton.Yes, DialogButton.No, DialogButton.Ignore }, null);
                                            }
                                            else if (ConfigSettings.CanTranSeibanKaijo) {
                                                IQPX = DialogButton.Yes;
                                            }
                                            else {
                                                IQPX = DialogButton.No;
                                            }

                                            if (IQPX == DialogButton.No) {
                                                if (ChildNewRc.DoSeiban == 1) {
                                                    AttentionMsg = MessageTranslator.TransMsg(39775);
                                                }
                                                else {
                                                    AttentionMsg = MessageTranslator.TransMsg(39776);
                                                }
                                                AppStartup.Err.CancelProc(AttentionMsg);
                                            }
                                            else if (IQPX == DialogButton.Ignore) {
                                                isProcessing = false;
                                            }
                                        }

                                        // 被引当の納期が引当より遅いので引当を解除する
                                        if (ChildNewRc.HVol > hikiKVol) {
                                            // The delta becomes the full scaled allocation only
                                            // when the child holds more than this allocation. The
                                            // child's HVolume drops by the allocation either way.
                                            state.SetHikiVol(-hikiKVol);
                                            state.SetHikiVolAdjusted(-hikiKVol);
                                        }
                                        ClearIPOrder(ref qHiki, true, IgnoreHikiAffected);
                                        ChildNewRc.HVol = ChildNewRc.HVol - hikiKVol;
                                        state.SetChanged(true);
                                        qSlip.HVolume = ChildNewRc.HVol;
                                        if (FromProj) {
                                            CountHenkouSlipForProjTorikomi(SlipSave, qSlip.All, false);
                                        }
                                        qSlip.Update(false, "", false, true);
                                        // After the release the child keeps its dates, and the
                                        // nested call runs in release mode Full2. kaijyoByDate
                                        // keeps that mode from being switched off later in this
                                        // row.
                                        shiftDays = 0;
                                        childDone = true;
                                        hikiChanged = true;
                                        curKaijyoMode = TKaijyoMode.Full2;
                                        kaijyoByDate = true;
                                    }
                                    // The child's unit values are reset from the tank table after
                                    // any date change.
                                    SlipService.AutoReSetSlipFromTankTbl(ref ChildNewRc);
                                }

                                projHandled = false;
                                // This covers project import on a seiban child of the allocation's
                                // own seiban. A child with no project row of its own is matched to
                                // the parent's next-level project line. MentKey names that line,
                                // and MentRcSyorizumiList holds the difference still to place, so
                                // a key already settled to 0 skips the row.
                                if (FromProj && TextExtensions.In(ChildNewRc.DoSeiban, AppGlobals.bs_SeibanSet) && ChildNewRc.Seiban == qHiki.Seiban && ChildNewRc.BEda == qHiki.BEda && !IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban)) {
                                    if (TextExtensions.isNull(Database.GetIntEx("select PSTATUS from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(ChildNewRc.POrder, ChildNewRc.PEda, OrgRc.Seiban, OrgRc.BEda, "") + " and RBAN=0"))) {
                                        projSeibChanged = true;
                                        JEdaTemp = Database.GetIntEx("select JEDA from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(NewRc.POrder, NewRc.PEda, OrgRc.Seiban, OrgRc.BEda, "") + " and RBAN=0");
                                        if (TextExtensions.isNotNull(JEdaTemp)) {
                                            if (ProjRc.GetSQL("select * from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(OrgRc.Seiban, OrgRc.BEda, Util.ConvI(JEdaTemp), 0, "") + " and CODE=" + Database.MojiIns(ChildNewRc.Code) + " and " + Database.IsNull("PORDER", false))) {
                                                MentKey = ProjRc.Seiban + "," + ProjRc.BEda.ToString() + "," + ProjRc.NextEda.ToString() + "," + ProjRc.Code;
                                                if (MentRcSyorizumiList.ContainsKey(MentKey) && MentRcSyorizumiList[MentKey] == 0) {
                                                    continue;
                                                }

                                                // When no other job branch shares the line, a
                                                // positive delta fills the child's free volume
                                                // (KVol0 minus HVol), and any excess is carried in
                                                // ProjSlipRc for the nested call: free 10 and a
                                                // delta of 25 leave 15. A negative delta takes at
                                                // most the child's HVol: HVol 10 and a delta of -15
                                                // leave -5.
                                                if (Database.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(ProjRc.Seiban, ProjRc.BEda, ProjRc.NextEda, 0, "") + " and RBAN=0 and CODE=" + Database.MojiIns(ProjRc.Code) + " and " + Database.NotEqOrNull("JEDA", ProjRc.JobBranch.ToString())) == 0) {
                                                    if (state.HikiVol > 0) {
                                                        if (ChildNewRc.KVol0 - ChildNewRc.HVol >= state.HikiVol) {
                                                            ChildNewRc.HVol = ChildNewRc.HVol + state.HikiVol;
                                                        }
                                                        else {
                                                            ProjPrtsRc.Code = NewRc.Code;
                                                            ProjPrtsRc.KCode = ChildNewRc.Code;
                                                            ProjPrtsRc.Usage = Util.Waru1(ProjRc.KeyVolume, OrgRc.KVol);
                                                            state.HikiVol = state.HikiVol - (ChildNewRc.KVol0 - ChildNewRc.HVol);
                                                            ChildNewRc.HVol = ChildNewRc.HVol + (ChildNewRc.KVol0 - ChildNewRc.HVol);
                                                            ProjSlipRc = ChildNewRc;
                                                            ProjSlipRc.KVol = state.HikiVol;
                                                            ProjOyaOrgRc = OrgRc;
                                                            ProjOyaNewRc = NewRc;
                                                        }
                                                    }
                                                    else {
                                                        moveVol = Util.Small(ChildNewRc.HVol, Math.Abs(state.HikiVol));
                                                        if (-moveVol > state.HikiVol) {
                                                            state.HikiVol = state.HikiVol + moveVol;
                                                        }
                                                        else {
                                                            state.HikiVol = 0;
                                                        }
                                                        ChildNewRc.HVol = ChildNewRc.HVol - moveVol;
                                                    }
                                                    projHandled = true;
                                                }
                                                else {
                                                    // The first visit of a shared line computes the
                                                    // line's change from the parent's KVol ratio: a
                                                    // total of 40 with KVol going from 100 to 150 gives
                                                    // +20. The division needs a non-zero OrgRc.KVol.
                                                    // Growth fills the child's free volume, or skips the
                                                    // row when there is none. A shrink is taken only
                                                    // beyond the other branches' total: -30 with 10
                                                    // elsewhere removes 20 and stores -10.
                                                    jogaiVol = 0;
                                                    skipProj = false;
                                                    if (!MentRcSyorizumiList.ContainsKey(MentKey)) {
                                                        projKVolTotal = Database.GetDcm("select sum(KVOL) from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(ProjRc.Seiban, ProjRc.BEda, ProjRc.NextEda, 0, "") + " and RBAN=0 and CODE=" + Database.MojiIns(ProjRc.Code));
                                                        projDiff = projKVolTotal * (NewRc.KVol / OrgRc.KVol) - projKVolTotal;
                                                        if (projDiff > 0) {
                                                            if (ChildNewRc.KVol0 - ChildNewRc.HVol > 0) {
                                                                moveVol = Util.Small(ChildNewRc.KVol0 - ChildNewRc.HVol, projDiff);
                                                                if (projDiff > moveVol) {
                                                                    projDiff -= moveVol;
                                                                }
                                                                else {
                                                                    projDiff = 0;
                                                                }
                                                                jogaiVol = moveVol;
                                                                ChildNewRc.HVol = ChildNewRc.HVol + moveVol;
                                                            }
                                                            else {
                                                                skipProj = true;
                                                            }
                                                        }
                                                        else {
                                                            projKVolTotal = Database.GetDcm("select sum(KVOL) from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(ProjRc.Seiban, ProjRc.BEda, ProjRc.NextEda, 0, "") + " and RBAN=0 and CODE=" + Database.MojiIns(ProjRc.Code) + " and " + Database.NotEqOrNull("JEDA", ProjRc.JobBranch.ToString()));
                                                            if (projKVolTotal > Math.Abs(projDiff)) {
                                                                skipProj = true;
                                                            }
                                                            else {
                                                                projDiff = Math.Abs(projDiff) - projKVolTotal;
                                                                jogaiVol = projDiff;
                                                                ChildNewRc.HVol = ChildNewRc.HVol - projDiff;
                                                                projDiff = -projKVolTotal;
                                                            }
                                                        }

                                                        if (!MentRcSyorizumiList.ContainsKey(MentKey)) {
                                                            MentRcSyorizumiList.Add(MentKey, projDiff);
                                                        }
                                                        else {
                                                            MentRcSyorizumiList[MentKey] = projDiff;
                                                        }

                                                        // The difference is stored before a skip, so later
                                                        // rows of the same line reuse it.
                                                        if (skipProj) {
                                                            continue;
                                                        }
                                                        SetMentRcJogaiList(ref ProjRc, 0, jogaiVol, true);
                                                        projHandled = true;
                                                    }
                                                    else {
                                                        // Later visits consume the stored difference. Growth
                                                        // first fills free volume, then enlarges the child's
                                                        // KVol and HVol by the rest. A shrink takes at most
                                                        // the child's HVol, and the part moved is booked
                                                        // through SetMentRcJogaiList.
                                                        projDiff = MentRcSyorizumiList[MentKey];
                                                        if (projDiff > 0) {
                                                            if (ChildNewRc.KVol0 - ChildNewRc.HVol > 0) {
                                                                moveVol = Util.Small(ChildNewRc.KVol0 - ChildNewRc.HVol, projDiff);
                                                                if (projDiff > moveVol) {
                                                                    projDiff -= moveVol;
                                                                }
                                                                else {
                                                                    projDiff = 0;
                                                                }
                                                                jogaiVol = moveVol;
                                                                ChildNewRc.HVol = ChildNewRc.HVol + moveVol;
                                                            }
                                                            if (projDiff > 0) {
                                                                jogaiVol += projDiff;
                                                                ChildNewRc.KVol = ChildNewRc.KVol + projDiff;
                                                                ChildNewRc.HVol = ChildNewRc.HVol + projDiff;
                                                                projDiff = 0;
                                                            }
                                                        }
                                                        else {
                                                            moveVol = Util.Small(ChildNewRc.HVol, Math.Abs(projDiff));
                                                            if (-moveVol > projDiff) {
                                                                projDiff += moveVol;
                                                            }
                                                            else {
                                                                projDiff = 0;
                                                            }
                                                            jogaiVol = -moveVol;
                                                            ChildNewRc.HVol = ChildNewRc.HVol - moveVol;
                                                        }

                                                        if (!MentRcSyorizumiList.ContainsKey(MentKey)) {
                                                            MentRcSyorizumiList.Add(MentKey, projDiff);
                                                        }
                                                        else {
                                                            MentRcSyorizumiList[MentKey] = projDiff;
                                                        }
                                                        SetMentRcJogaiList(ref ProjRc, 0, jogaiVol, true);
                                                        projHandled = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else {
                                        // A child with its own project row uses the same
                                        // difference logic when other branches without an order
                                        // share its line. The differences are that a shrink also
                                        // lowers KVol, and the moved part goes into the other
                                        // SetMentRcJogaiList parameter.
                                        if (ProjRc.GetSQL("select * from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(ChildNewRc.POrder, ChildNewRc.PEda, OrgRc.Seiban, OrgRc.BEda, "") + " and RBAN=0")) {
                                            MentKey = ProjRc.Seiban + "," + ProjRc.BEda.ToString() + "," + ProjRc.NextEda.ToString() + "," + ProjRc.Code;
                                            if (MentRcSyorizumiList.ContainsKey(MentKey) && MentRcSyorizumiList[MentKey] == 0) {
                                                continue;
                                            }

                                            if (0 < Database.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(ProjRc.Seiban, ProjRc.BEda, ProjRc.NextEda, 0, "") + " and CODE=" + Database.MojiIns(ProjRc.Code) + " and " + Database.NotEqOrNull("JEDA", ProjRc.JobBranch.ToString()) + " and " + Database.IsNull("PORDER", false))) {
                                                projSeibChanged = true;
                                                jogaiVol = 0;
                                                if (!MentRcSyorizumiList.ContainsKey(MentKey)) {
                                                    projKVolTotal = Database.GetDcm("select sum(KVOL) from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(ProjRc.Seiban, ProjRc.BEda, ProjRc.NextEda, 0, "") + " and RBAN=0 and CODE=" + Database.MojiIns(ProjRc.Code));
                                                    projDiff = projKVolTotal * (NewRc.KVol / OrgRc.KVol) - projKVolTotal;
                                                }
                                                else {
                                                    projDiff = MentRcSyorizumiList[MentKey];
                                                }

                                                if (projDiff > 0) {
                                                    if (ChildNewRc.KVol0 - ChildNewRc.HVol > 0) {
                                                        moveVol = Util.Small(ChildNewRc.KVol0 - ChildNewRc.HVol, projDiff);
                                                        if (projDiff > moveVol) {
                                                            projDiff -= moveVol;
                                                        }
                                                        else {
                                                            projDiff = 0;
                                                        }
                                                        jogaiVol = moveVol;
                                                        ChildNewRc.HVol = ChildNewRc.HVol + moveVol;
                                                    }
                                                    if (projDiff > 0) {
                                                        ChildNewRc.KVol = ChildNewRc.KVol + projDiff;
                                                        ChildNewRc.HVol = ChildNewRc.HVol + projDiff;
                                                        jogaiVol += projDiff;
                                                        projDiff = 0;
                                                    }
                                                }
                                                else {
                                                    moveVol = Util.Small(ChildNewRc.HVol, Math.Abs(projDiff));
                                                    if (-moveVol > projDiff) {
                                                        projDiff += moveVol;
                                                    }
                                                    else {
                                                        projDiff = 0;
                                                    }
                                                    jogaiVol = -moveVol;
                                                    ChildNewRc.KVol = ChildNewRc.KVol - moveVol;
                                                    ChildNewRc.HVol = ChildNewRc.HVol - moveVol;
                                                }

                                                if (!MentRcSyorizumiList.ContainsKey(MentKey)) {
                                                    MentRcSyorizumiList.Add(MentKey, projDiff);
                                                }
                                                else {
                                                    MentRcSyorizumiList[MentKey] = projDiff;
                                                }
                                                SetMentRcJogaiList(ref ProjRc, jogaiVol, 0, true);
                                                projHandled = true;
                                            }
                                        }
                                    }
                                }

                                // Outside the project cases, the delta reaches a child of the same
                                // seiban that is seiban-managed and not in the Q state.
                                if (!projHandled) {
                                    if (state.HikiVol != 0 && TextExtensions.In(ChildNewRc.DoSeiban, AppGlobals.bs_SeibanSet) && ChildNewRc.PSumi != "Q" && ChildNewRc.Seiban == qHiki.Seiban && ChildNewRc.BEda == qHiki.BEda && !IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban)) {
                                        // Shrinks, and growth beyond the child's free volume, give
                                        // the child a new KVol. On delete it is the smaller of
                                        // HVol plus the adjusted delta and KVol plus the delta
                                        // capped by the allocation's undelivered part. Otherwise
                                        // it is the larger of two HVol-based values. It never
                                        // falls below the child's actuals or its delivered volume.
                                        if (state.HikiVol < 0 || state.HikiVol > 0 && ChildOrgRc.HVol + state.HikiVolAdjusted > ChildOrgRc.KVol0) {
                                            if (!IsKaijyoTarget(curKaijyoMode, ChildNewRc.DoSeiban)) {
                                                if (state.HikiVolAdjusted < 0) {
                                                    if (!FromProj || TextExtensions.isNotNull(Database.GetIntEx("select PSTATUS from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(ChildNewRc.POrder, ChildNewRc.PEda, OrgRc.Seiban, OrgRc.BEda, "") + " and RBAN=0"))) {
                                                        if (curDelMode) {
                                                            ChildNewRc.KVol = Util.Small(ChildOrgRc.HVol + state.HikiVolAdjusted, ChildOrgRc.KVol + Util.Small(state.HikiVol, -(qHiki.KeyVolume - qHiki.ActualQuantity)));
                                                        }
                                                        else {
                                                            ChildNewRc.KVol = Util.Large(ChildOrgRc.HVol + state.HikiVolAdjusted, ChildOrgRc.HVol + Util.Small(state.HikiVol, -(qHiki.KeyVolume - qHiki.ActualQuantity)));
                                                        }
                                                    }
                                                    ChildNewRc.KVol = Util.Large(ChildNewRc.KVol, Util.Large(ChildNewRc.TJitu, ChildNewRc.TJituM));
                                                    ChildNewRc.KVol = Util.Large(ChildNewRc.KVol, DeliveredVol);
                                                }
                                                else {
                                                    // Growth adds the delta, capped by the allocation's
                                                    // volume not yet actualised.
                                                    ChildNewRc.KVol = ChildOrgRc.KVol + Util.Small(state.HikiVol, qHiki.KeyVolume - qHiki.ActualQuantity);
                                                }
                                                ChildNewRc.KVol = Util.RoundVolume(ChildNewRc.KVol);
                                            }

                                            // Before lot rounding, growth takes out the child's
                                            // free volume, and the result never drops below HVol
                                            // plus the adjusted delta. Child KVol 100, KVol0 100,
                                            // HVol 90 and growth of 25 become 125, then 115, which
                                            // exactly covers 90 plus 25.
                                            if (!curDelMode || ChildNewRc.KVol != 0) {
                                                if (!IsKaijyoTarget(curKaijyoMode, ChildNewRc.DoSeiban)) {
                                                    decimal newKVol;
                                                    if (state.HikiVolAdjusted < 0) {
                                                        newKVol = ChildNewRc.KVol;
                                                    }
                                                    else {
                                                        newKVol = ChildNewRc.KVol - (ChildOrgRc.KVol0 - ChildOrgRc.HVol);
                                                    }
                                                    if (ChildOrgRc.KVol0 + ChildNewRc.KVol - ChildOrgRc.KVol < ChildOrgRc.HVol + state.HikiVolAdjusted) {
                                                        newKVol = ChildOrgRc.HVol + state.HikiVolAdjusted;
                                                    }
                                                    newKVol = Database.LotMatome(newKVol, qSlip.LotH, qSlip.LotS, qSlip.LotS2, false, true);
                                                    ChildNewRc.KVol = newKVol;
                                                    ChildNewRc.KVol0 = ChildOrgRc.KVol0 + Util.FuryouNasiVol(ChildNewRc.KVol - ChildOrgRc.KVol, qSlip.Furyou);
                                                }
                                            }
                                            SlipService.AutoReSetSlipFromTankTbl(ref ChildNewRc);
                                        }
                                        else {
                                            // Growth that fits is handed to ApplySlipChange, and
                                            // HikiVol is zeroed so the steps below do not apply it
                                            // again.
                                            ApplySlipChange(dSeiban, dBEda, ref ChildNewRc, ChildOrgRc, qHiki, ref ChangedSeib, ref childDone, curDelMode, IsKaijyoTarget(curKaijyoMode, ChildNewRc.DoSeiban), state.HikiVol, state.HikiVolAdjusted);
                                            state.SetHikiVol(0);
                                        }
                                    }

                                    // When KVol0 can carry HVol plus the delta within Gosa,
                                    // ApplySlipChange updates the child. If volume remains
                                    // allocated and nothing is left over, the nested call stops
                                    // deleting.
                                    if (ChildNewRc.KVol0 >= ChildOrgRc.HVol + state.HikiVol - ConfigSettings.Gosa) {
                                        ApplySlipChange(dSeiban, dBEda, ref ChildNewRc, ChildOrgRc, qHiki, ref ChangedSeib, ref childDone, curDelMode, IsKaijyoTarget(curKaijyoMode, ChildNewRc.DoSeiban), state.HikiVol, state.HikiVolAdjusted);
                                        if (ChildOrgRc.HVol + state.HikiVol > ConfigSettings.Gosa && state.RemainVol == 0) {
                                            curDelMode = false;
                                        }
                                    }
                                    else if (TextExtensions.In(qSlip.DoSeiban, new int[] {2}) && qSlip.PSumi != "Q") {
                                        // For a type 2 child on another seiban, growth is refused
                                        // with a message unless ChangeOtherSeiban is set.
                                        if (!ConfigSettings.ChangeOtherSeiban) {
                                            if (qSlip.Seiban != qHiki.Seiban || qSlip.BEda != qHiki.BEda) {
                                                if (state.HikiVol > 0) {
                                                    Util.MsgS(BuildConflictMessage(qSlip.Code, qSlip.POrder, qSlip.ProcessBranch, qSlip.Seiban, qSlip.BEda, qHiki.Seiban, qHiki.BEda), (System.Drawing.Icon)null, null);
                                                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(33674));
                                                }
                                            }
                                        }
                                        ApplySlipChange(dSeiban, dBEda, ref ChildNewRc, ChildOrgRc, qHiki, ref ChangedSeib, ref childDone, curDelMode, IsKaijyoTarget(curKaijyoMode, ChildNewRc.DoSeiban), state.HikiVol, state.HikiVolAdjusted);
                                    }
                                    else if (qSlip.DoSeiban == 1 && qSlip.PSumi != "Q") {
                                        // 被引当に入りきらない分は引当を分割する
                                        decimal splitVol = ChildOrgRc.HVol + state.HikiVol - ChildNewRc.KVol;
                                        if (splitVol > 0) {
                                            splitVol = Util.Small(splitVol, qHiki.KeyVolume - qHiki.ActualQuantity);
                                        }
                                        SplitHiki(qHiki, ref DelHiki, splitVol);
                                        if (FromProj) {
                                            AppGlobals.ProjTorikomiHikiAddCount++;
                                        }
                                        if (qHiki.ExistRecord) {
                                            qHiki.KeyVolumeOriginal = Database.CalcNewKVol0_forHiki(qHiki.KeyVolume, qHiki.KeyVolumeOriginal, qHiki.KeyVolume - splitVol);
                                            qHiki.KeyVolume = qHiki.KeyVolume - splitVol;
                                        }
                                        hikiChanged = true;
                                        state.SetHikiVol(Util.Large(0, state.HikiVol - splitVol));
                                        state.SetHikiVolAdjusted(Util.Large(0, state.HikiVolAdjusted - splitVol));
                                        ApplySlipChange(dSeiban, dBEda, ref ChildNewRc, ChildOrgRc, qHiki, ref ChangedSeib, ref childDone, curDelMode, IsKaijyoTarget(curKaijyoMode, ChildNewRc.DoSeiban), state.HikiVol, state.HikiVolAdjusted);
                                    }
                                    else if (qSlip.PSumi == "Q") {
                                        // A Q child passes its delta back as the remainder, for
                                        // later rows or for the generation after the loop.
                                        state.SetRemainVol(state.HikiVol);
                                    }
                                }

                                // When the allocation's seiban differs from the child's, a delete
                                // that still moved volume with nothing left over is turned off. On
                                // delete or release the link is cleared, and both modes are
                                // switched off unless the release came from the date check or a
                                // remainder is left.
                                if (qHiki.Seiban != qSlip.Seiban || qHiki.BEda != qSlip.BEda) {
                                    if (TextExtensions.isNotNull(qSlip.Seiban)) {
                                        if (state.HikiVol != 0 && state.RemainVol == 0 && curDelMode) {
                                            curDelMode = false;
                                        }
                                        if (curDelMode || IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban)) {
                                            ClearIPOrder(ref qHiki, curDelMode || IsKaijyoTarget(curKaijyoMode, ChildNewRc.DoSeiban), IgnoreHikiAffected);
                                            if (!kaijyoByDate && state.RemainVol == 0) {
                                                curDelMode = false;
                                                curKaijyoMode = TKaijyoMode.None2;
                                            }
                                        }
                                        hikiChanged = true;
                                    }
                                }

                                // An allocation removed in full (HikiVol -40 against a scaled
                                // allocation of 40) is unlinked and queued in DelHiki, provided
                                // qHiki still holds the row it started with.
                                if (-state.HikiVol == hikiKVol && qHiki.ExistRecord && qHiki.HID == startHid) {
                                    ClearIPOrder(ref qHiki, curDelMode || IsKaijyoTarget(curKaijyoMode, ChildNewRc.DoSeiban), IgnoreHikiAffected);
                                    DelHiki.Add(qHiki.All);
                                    hikiChanged = true;
                                }

                                // A child with no allocated volume loses its seiban, and
                                // ChangedSeib is set to the cNull marker that the checks below
                                // test for.
                                if (ChildNewRc.HVol <= 0) {
                                    ChildNewRc.ClearSeib();
                                    ChangedSeib = cNull;
                                }
                                else if (TextExtensions.isNotNull(ChangedSeib) || ChangedSeib == cNull) {
                                    // On a seiban change, the allocation takes NewRc's seiban if
                                    // it belonged to the child's or the target seiban. The child
                                    // follows only when it is the sole allocation of its old
                                    // seiban. An allocation left on a child without a seiban is
                                    // cleared.
                                    hikiChanged = true;
                                    if (TextExtensions.isNotNull(NewRc.Seiban) && TextExtensions.isNotNull(qHiki.iPOrder)) {
                                        if (qHiki.Seiban == ChildNewRc.Seiban && qHiki.BEda == ChildNewRc.BEda || qHiki.Seiban == dSeiban && qHiki.BEda == dBEda) {
                                            qHiki.Seiban = NewRc.Seiban;
                                            qHiki.BEda = NewRc.BEda;
                                        }
                                        if (NewRc.HVol > 0 && Database.GetInt("select Count (*) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(ChildNewRc.POrder, ChildNewRc.PEda, "") + " and " + Database.IsNotNull("SEIBAN", false) + " and (SEIBAN=" + Database.MojiIns(ChildOrgRc.Seiban) + " and BEDA=" + ChildOrgRc.BEda.ToString() + ")") == 1) {
                                            ChildNewRc.Seiban = NewRc.Seiban;
                                            ChildNewRc.BEda = NewRc.BEda;
                                        }
                                    }
                                    if (TextExtensions.isNull(ChildNewRc.Seiban) && qHiki.ExistRecord) {
                                        qHiki.ClearSeib(!IgnoreHikiAffected);
                                    }
                                }

                                // On delete or release, a child that still holds more than this
                                // allocation and shares OrgRc's seiban is kept. It stays on its
                                // seiban when more allocations use it, or moves to another
                                // allocation's seiban (earliest NDATE). Otherwise, with at most
                                // one allocation, it is written with a translated seiban text and
                                // branch -9999.
                                if (DelMode || IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban)) {
                                    if (ChildNewRc.HVol != 0 && qSlip.HVolume > hikiKVol && ChildOrgRc.Seiban == OrgRc.Seiban) {
                                        HikiTable otherHiki = new HikiTable();
                                        if (Database.GetInt("select Count (*) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(ChildNewRc.POrder, ChildNewRc.PEda, "") + " and " + Database.IsNotNull("SEIBAN", false) + " and (SEIBAN=" + Database.MojiIns(ChildOrgRc.Seiban) + " and BEDA=" + ChildOrgRc.BEda.ToString() + ")") > 1) {
                                            ChildNewRc.Seiban = ChildOrgRc.Seiban;
                                            ChildNewRc.BEda = ChildOrgRc.BEda;
                                            ChangedSeib = ChildNewRc.Seiban;
                                            curDelMode = false;
                                            curKaijyoMode = TKaijyoMode.None2;
                                        }
                                        else if (otherHiki.GetSQL("select SEIBAN,BEDA from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(ChildNewRc.POrder, ChildNewRc.PEda, "") + " and " + Database.IsNotNull("SEIBAN", false) + " and (" + AppStartup.LedgerDb.NotEqOrNull("SEIBAN", Database.MojiIns(ChildOrgRc.Seiban)) + " or BEDA<>" + ChildOrgRc.BEda.ToString() + ") order by NDATE")) {
                                            ChildNewRc.Seiban = otherHiki.Seiban;
                                            ChildNewRc.BEda = otherHiki.BEda;
                                            ChangedSeib = ChildNewRc.Seiban;
                                            curDelMode = false;
                                            curKaijyoMode = TKaijyoMode.None2;
                                        }
                                        else if (Database.GetInt("select count(*) from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(qSlip.POrder, qSlip.ProcessBranch, "") + " and " + Database.MakeSeibEStr(qSlip.Seiban, qSlip.BEda, "")) <= 1) {
                                            qSlip.Seiban = MessageTranslator.TransMsg(39777);
                                            qSlip.BEda = -9999;
                                            if (FromProj) {
                                                CountHenkouSlipForProjTorikomi(SlipSave, qSlip.All, false);
                                            }
                                            qSlip.Update(false, "", false, true);
                                        }
                                    }
                                }

                                // A child of the target seiban cannot drop below its delivered
                                // volume: KVol 20, KVol0 15 and 25 delivered give 30. On delete, a
                                // positive over-ratio restores HVol and the allocation to the
                                // scaled volume. A new ratio from the delivered volume and the
                                // child's KeyVolume is then passed down, and both records lose
                                // their seiban.
                                if (ChildNewRc.KVol <= DeliveredVol && MatchesSlip(dSeiban, dBEda, ChildNewRc)) {
                                    if (DeliveredVol > 0 && ChildNewRc.KVol0 < DeliveredVol) {
                                        if (!AppGlobals.TextReadWrite || !ConfigSettings.DelSeibTrn) {
                                            ConfirmLotProcessing(ChildNewRc, ShoriMode);
                                        }
                                        ChildNewRc.KVol = ChildNewRc.KVol + DeliveredVol - ChildNewRc.KVol0;
                                    }
                                    if (curDelMode) {
                                        if (curOverRatio > 0) {
                                            ChildNewRc.HVol = hikiKVol;
                                            if (qHiki.ExistRecord) {
                                                qHiki.KeyVolume = hikiKVol;
                                            }
                                        }
                                        curOverRatio = Util.Waru1(DeliveredVol, qSlip.KeyVolume);
                                        if (qHiki.ExistRecord) {
                                            qHiki.ClearSeib(false);
                                        }
                                        ChildNewRc.ClearSeib();
                                    }
                                    hikiChanged = true;
                                }

                                // For a child of the target seiban marked with cNull, the
                                // allocation's seiban is cleared and written. The child loses its
                                // own seiban only when this is the highest HID among allocations
                                // sharing order, code and IPORDER/IEDA/IBUN. Children of other
                                // seibans get an empty ChangedSeib, and delete or release is
                                // switched off for them.
                                if (MatchesSlip(dSeiban, dBEda, ChildOrgRc)) {
                                    if (ChangedSeib == cNull) {
                                        if (qHiki.ExistRecord) {
                                            qHiki.ClearSeib(false);
                                        }
                                        if (FromProj && !DelMode) {
                                            CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);
                                        }
                                        if (qHiki.ExistRecord) {
                                            qHiki.Update(false, "", ChildNewRc.KVol != 0, true);
                                        }
                                        if (qHiki.HID == Database.GetInt(" select max(HID) from " + AppStartup.HikiTbl + " where " + Database.MakePOrderECodeStr(qHiki.POrder, qHiki.ProcessBranch, qHiki.Code, "") + " and " + Database.MakeIPOrderEBStr(qHiki.iPOrder, qHiki.iEda, qHiki.iBun, "") + " group by PORDER,PEDA,CODE,IPORDER,IEDA,IBUN ")) {
                                            ChildNewRc.ClearSeib();
                                        }
                                        hikiChanged = true;
                                    }
                                }
                                else {
                                    ChangedSeib = "";
                                    if (curDelMode || IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban)) {
                                        curDelMode = false;
                                        curKaijyoMode = TKaijyoMode.None2;
                                    }
                                }

                                // A child at zero KVol is always passed down in delete mode.
                                if (ChildNewRc.KVol == 0) {
                                    curDelMode = true;
                                }

                                // This handles manual clearing with no actuals. A picked
                                // allocation confirmed with Jikkou is unlinked and its pick rows
                                // are deleted; when no delta applies and NewRc keeps KVol, the
                                // child's HVol is also reduced by the picked volume. An unpicked
                                // allocation clears the child's seiban and takes its KVol off the
                                // child's HVol, floored at 0.
                                if (IsManualPlusMent && NewRc.TJituM == 0 && NewRc.TJitu == 0 && qHiki.ActualQuantity == 0 && TextExtensions.isNotNull(qHiki.Code)) {
                                    if (TextExtensions.In(qHiki.PickKu, AppGlobals.PickKoSet)) {
                                        if (IQ == DialogButton.Jikkou && !IgnoreHikiAffected) {
                                            ClearIPOrder(ref qHiki, curDelMode || IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban), true);
                                            if (state.HikiVol == 0 && NewRc.KVol > 0) {
                                                ChildNewRc.HVol = Util.Large(ChildNewRc.HVol - qHiki.PickVol, 0);
                                            }
                                            SlipService.DeletePick(" and " + Database.MakePOrderEStr(qHiki.POrder, qHiki.ProcessBranch, "") + " and CODE = " + Database.MojiIns(qHiki.Code) + " and HID = " + qHiki.HID.ToString() + " ", true, null);
                                            if (FromProj && !DelMode) {
                                                CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);
                                            }
                                            qHiki.Update(false, "", false, true);
                                        }
                                    }
                                    else if (!IgnoreHikiAffected && !childDone) {
                                        ChildNewRc.ClearSeib();
                                        ChildNewRc.HVol = Util.Large(ChildNewRc.HVol - qHiki.KeyVolume, 0);
                                        ClearIPOrder(ref qHiki, curDelMode || IsKaijyoTarget(curKaijyoMode, qHiki.DoSeiban), true);
                                        if (FromProj && !DelMode) {
                                            CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);
                                        }
                                        qHiki.Update(false, "", false, true);
                                    }
                                }

                                // Loop2 sets InLoop for the nested call and keeps DoMentKoItem, so
                                // the child skips the top-level-only steps. qSlip goes down as sd,
                                // so the child's own write-back happens inside the nested call and
                                // qSlip reflects it afterwards. bRet becomes true if any call in
                                // the subtree wrote its slip.
                                MentSeibInLoop Loop2 = new MentSeibInLoop(true, loop.DoMentKoItem);
                                if (NokoruKaikonNashiPart) {
                                    SeibHKuList.Add(Database.MakeCodePOrderEMsg(ChildNewRc.Code, ChildNewRc.POrder, ChildNewRc.PEda) + "  " + MessageTranslator.TransMsg(12363) + Util.RoundVolume(ChildNewRc.KVol).ToString() + "  " + MessageTranslator.TransMsg(46979) + Util.RoundVolume(ChildNewRc.HVol).ToString());
                                }

                                // 被引当側のSlipへ再帰的に伝播する
                                bRet |= MentSeibSons(qSlip, ChildOrgRc, ChildNewRc, dSeiban, dBEda, curDelMode, ShoriMode, curKaijyoMode, Loop2, ref IQ, ref ErrMsg, FromProj, ChangedSeib, shiftDays, curOverRatio, DoApprove, IsPinpt, ProjSlipRc, ProjOyaOrgRc, ProjOyaNewRc, ProjPrtsRc);
                            }

                            if (qHiki.ExistRecord) {
                                // An allocation at zero, or zero when rounded to PeriodVol
                                // decimals, has its picks checked. It is then deleted, unless
                                // SeibTenkaiMakeHikiZero keeps zero rows.
                                if (qHiki.KeyVolume == 0 || Math.Round(qHiki.KeyVolume, ConfigSettings.PeriodVol) == 0) {
                                    DelHikiRc = qHiki.All;
                                    SlipService.CheckDelPickByDelHiki(DelHikiRc, null, false);
                                    if (!ConfigSettings.SeibTenkaiMakeHikiZero) {
                                        qHiki.Delete(true, false, true);
                                        if (FromProj) {
                                            AppGlobals.ProjTorikomiHikiDelCount++;
                                        }
                                    }
                                }
                                else {
                                    // 被引当側が解除となった場合は引当も解除する
                                    if (qSlip.HVolume == 0) {
                                        // A child left with no HVolume after the nested call
                                        // unlinks the allocation, except for a type 0 allocation
                                        // when KaijyoMode is None2.
                                        if (qHiki.DoSeiban != 0 || KaijyoMode != TKaijyoMode.None2) {
                                            qHiki.ClearSeib(!IgnoreHikiAffected);
                                            hikiChanged = true;
                                        }
                                    }
                                    if (hikiChanged) {
                                        if (FromProj && !DelMode) {
                                            CountHenkouHikiForProjTorikomi(HikiRcSave, qHiki.All);

                                            // In project import, the allocation is capped at the
                                            // HVol of the split slip when the last child was that
                                            // slip.
                                            if (TextExtensions.isNotNull(ProjSlipRc.POrder) && TextExtensions.isNotNull(LastChildRc.POrder) && LastChildRc.POrder == ProjSlipRc.POrder && LastChildRc.PEda == ProjSlipRc.PEda && qHiki.KeyVolume > ProjSlipRc.HVol) {
                                                qHiki.KeyVolume = ProjSlipRc.HVol;
                                            }
                                        }
                                        qHiki.Update(false, "", false, true);
                                    }
                                }
                            }
                        }
                    }
                } while (qHiki.Next());

                // 残りは引当剤を生成する
                if (state.RemainVol > 0 && TextExtensions.isNotNull(BackSlip.POrder)) {
                    // The leftover is generated from a copy of NewRc whose KVol, KVol0 and HVol
                    // all equal the remainder, with a one-to-one parts record from the parent code
                    // to the Q child's code. BackSlip's order number and branch are cleared before
                    // SeibanTenkaiSons runs, and PSumi N is passed on as the action.
                    TSlipRc NewRc2 = NewRc;
                    NewRc2.KVol = state.RemainVol;
                    NewRc2.KVol0 = state.RemainVol;
                    NewRc2.HVol = state.RemainVol;

                    SlipTable kk = new SlipTable();
                    HikiTable aa = new HikiTable();
                    TPrtsMemoryRc kk2 = new TPrtsMemoryRc();
                    kk2.Code = NewRc2.Code;
                    kk2.KCode = BackSlip.Code;
                    kk2.Usage = 1;

                    string RenzokueAction = "";
                    if (NewRc2.PSumi == "N") {
                        RenzokueAction = "N";
                    }

                    BackSlip.POrder = "";
                    BackSlip.PEda = 0;

                    int IRef = 0;
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(39617), 0, "", true);
                    SeibanTenkaiSons(0, kk, aa, null, NewRc2.Seiban, NewRc2.BEda, NewRc2, kk2, RenzokueAction, ref IRef, BackSlip, ref ErrMsg, null, false, TSeibanTenkaiMode.NormalSeibanTenkai, FromProj, false, -1, true);
                    AppStartup.Counter.Stop();
                }

                // Queued allocations are joined only after every row and every nested call is
                // done.
                if (DelHiki.Count > 0) {
                    foreach (THikiRc delRc in DelHiki) {
                        JoinHikiAll(delRc);
                    }
                }
            }

            // sd is written back when a seiban change is pending or the state has changed.
            // NewRcSave keeps sd as it was read, for project counting.
            if (sd != null && (TextExtensions.isNotNull(ChangedSeib) || state.Changed)) {

                NewRcSave = sd.All;

                bRet = true;
                // MentPSumi may adjust NewRc through ref, so it runs before the fields are copied
                // into sd.
                SlipService.MentPSumi(OrgRc, ref NewRc);

                sd.Seiban = NewRc.Seiban;
                sd.BEda = NewRc.BEda;
                sd.NDate = NewRc.NDate;
                sd.PDate = NewRc.PDate;
                sd.YDate = NewRc.YDate;
                sd.KeyVolume = NewRc.KVol;
                sd.KeyVolumeOriginal = NewRc.KVol0;
                sd.HVolume = NewRc.HVol;
                sd.STime = NewRc.STime;
                sd.PSumi = NewRc.PSumi;
                sd.DDate = NewRc.DDate;
                sd.SysNote = NewRc.SysNote;
                sd.Tax = NewRc.Tax;
                sd.Price = NewRc.Price;
                sd.WCode = NewRc.WCode;
                sd.VCode = NewRc.VCode;
                sd.TradeId = NewRc.TID;
                sd.DTime = NewRc.DTime;
                sd.CRate = NewRc.CRate;
                sd.SysNote = NewRc.SysNote;
                // WVol is copied only for vendors that IsNoPrintVendor accepts.
                if (Database.IsNoPrintVendor(NewRc.Vendor, NewRc.Bumo, NewRc.DoFukusuu)) {
                    sd.WeightVolume = NewRc.WVol;
                }

                // MentKout runs for a kept slip with a JCode and may change NewRc, so the approval
                // fields are copied after it.
                if (!DelMode && TextExtensions.isNotNull(NewRc.JCode)) {
                    Database.GetItemRc(NewRc.Code, NewRc.Bumo, ref OrgItemRc, "", true);
                    SlipService.MentKout(ref NewRc, OrgRc, null, OrgItemRc, TMentHost.Yes, "", IsPinpt, false, false);
                }

                sd.ApproveKey = NewRc.ApproveKey;
                sd.ApproveDate = NewRc.ApproveDate;
                sd.Approver = NewRc.Approver;

                if (TextExtensions.isNotNull(ChangedSeib)) {
                    sd.Seiban = NewRc.Seiban;
                    sd.BEda = NewRc.BEda;
                }

                // A slip reduced to zero is closed through CloseShori on OrgRc. The exception is a
                // project delete with actuals on the slip, or on allocations drawn on it.
                if (sd.KeyVolume == 0) {
                    bool restored = false;
                    if (FromProj && DelMode) {
                        // 実績がある場合はSlipを元に戻して制番だけ外す
                        if (Database.GetInt("select count(*) from " + AppStartup.HActTbl + " where " + Database.MakePOrderEStr(OrgRc.POrder, OrgRc.PEda, "")) > 0 || Database.GetInt("select count(*) from " + AppStartup.HActTbl + " ha left join " + AppStartup.HikiTbl + " hi on hi.PORDER=ha.PORDER and hi.PEDA=ha.PEDA where " + Database.MakeIPOrderEStr(OrgRc.POrder, OrgRc.PEda, "hi")) > 0) {
                            sd.NDate = OrgRc.NDate;
                            sd.PDate = OrgRc.PDate;
                            sd.YDate = OrgRc.YDate;
                            sd.KeyVolume = OrgRc.KVol;
                            sd.KeyVolumeOriginal = OrgRc.KVol0;
                            sd.STime = OrgRc.STime;
                            sd.PSumi = OrgRc.PSumi;
                            sd.DDate = OrgRc.DDate;
                            sd.Tax = OrgRc.Tax;
                            sd.Price = OrgRc.Price;
                            sd.WCode = OrgRc.WCode;
                            sd.VCode = OrgRc.VCode;
                            sd.TradeId = OrgRc.TID;
                            sd.DTime = OrgRc.DTime;
                            sd.CRate = OrgRc.CRate;
                            sd.SysNote = OrgRc.SysNote;
                            sd.WeightVolume = OrgRc.WVol;
                            sd.ApproveKey = OrgRc.ApproveKey;
                            sd.ApproveDate = OrgRc.ApproveDate;
                            sd.Approver = OrgRc.Approver;

                            sd.HVolume = 0;
                            sd.ClearSeib();
                            CountHenkouSlipForProjTorikomi(NewRcSave, sd.All, false);
                            sd.Update(false, "", false, true);
                            restored = true;
                        }
                    }

                    if (!restored) {
                        SlipService.CloseShori(OrgRc, true, false, true, FromProj, default(TSlipRc), false, false, false, true, false);
                    }
                }
                else {
                    // A slip without allocated volume loses its seiban. For BatchNumber 0 with a
                    // JCode, the rows of the same order with KBAN above 0 lose theirs in one SQL
                    // update.
                    if (sd.HVolume == 0) {
                        sd.ClearSeib();
                        if (sd.BatchNumber == 0 && TextExtensions.isNotNull(sd.JCode)) {
                            Database.ExeSQL("update " + AppStartup.SlipTbl + " set SEIBAN='',BEDA=0" + Database.SetInputDate(false) + " where " + Database.MakePOrderEStr(sd.POrder, sd.ProcessBranch, "") + " and KBAN>0");
                        }
                    }

                    if (FromProj) {
                        // Type 4 slips are counted against OrgRc, and others against sd as it was
                        // read.
                        if (sd.DoSeiban == 4) {
                            CountHenkouSlipForProjTorikomi(OrgRc, sd.All, false);
                        }
                        else {
                            CountHenkouSlipForProjTorikomi(NewRcSave, sd.All, false);
                        }
                    }
                    // The column list names the item columns that the slip queries join in: LOTS,
                    // LOTS2, LOTH, DKAKU and FURYOU.
                    sd.Update(false, "LOTS,LOTS2,LOTH,DKAKU,FURYOU", false, true);

                    // プロジェクトでの制番分割の場合の処理
                    if (FromProj && TextExtensions.isNotNull(ProjBunkatuSlipRc.Seiban) && NewRc.POrder == ProjBunkatuSlipRc.POrder && NewRc.PEda == ProjBunkatuSlipRc.PEda && TextExtensions.isNull(Database.GetIntEx("select PSTATUS from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(ProjBunkatuSlipRc.POrder, ProjBunkatuSlipRc.PEda, ProjBunkatuSlipRc.Seiban, ProjBunkatuSlipRc.BEda, "") + " and RBAN=0"))) {
                        // For the slip chosen by a project split that has no project row yet,
                        // MentProjZanHikiate places the remaining allocation on the next-level
                        // line under the parent's JEDA. It is scaled by the parent's KVol ratio,
                        // and that division needs a non-zero old KVol.
                        JEdaTemp = Database.GetIntEx("select JEDA from " + AppStartup.ProjTbl + " where " + Database.MakePOrderSeibanStr(ProjBunkatuOyaNewSlipRc.POrder, ProjBunkatuOyaNewSlipRc.PEda, ProjBunkatuOyaNewSlipRc.Seiban, ProjBunkatuOyaNewSlipRc.BEda, "") + " and RBAN=0");
                        if (TextExtensions.isNotNull(JEdaTemp)) {
                            if (ProjRc.GetSQL("select * from " + AppStartup.ProjTbl + " where " + Database.MakeProjNextStr(ProjBunkatuSlipRc.Seiban, ProjBunkatuSlipRc.BEda, Util.ConvI(JEdaTemp), 0, "") + " and CODE=" + Database.MojiIns(ProjBunkatuSlipRc.Code) + " and " + Database.IsNull("PORDER", false))) {
                                MentProjZanHikiate(ref ProjRc, ProjBunkatuSlipRc, ProjBunkatuOyaNewSlipRc.KVol, 1, ProjSlipTable, ProjHikiTable, ProjBunkatuOyaNewSlipRc, ProjBunkatuPrtsRc, ProjBunkatuOyaNewSlipRc.PSumi, ref PrtsMoreMentCount, ref ErrMsg, null, true, true, ProjBunkatuOyaNewSlipRc.KVol / ProjBunkatuOyaOrgSlipRc.KVol);
                            }
                        }
                    }
                }
            }
            // bRet is true when this call wrote sd or any nested call returned true.
            return bRet;
        }
    }
}
