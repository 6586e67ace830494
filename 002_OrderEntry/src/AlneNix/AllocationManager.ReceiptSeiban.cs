/*
 * Keeps seiban rows, and the link rows that tie them to a receipt, in step with the receipt's
 * allocated quantity (HVolume). MentSeibanFromRece handles an edited receipt by comparing the old
 * record with the new one: a zero quantity goes to DeleteFromRece, a quantity below the old
 * allocation goes to KaijyoFromRece, and a changed larger quantity goes to MakeSeibanFromRece.
 * _KaijyoFromRece walks the link rows of a sales order and branch and takes the released amount
 * off each link and its seiban row until none is left, holding back amounts already backed by
 * actual results, and then lowers the receipt's HVolume. MakeSeibanFromRece covers a shortfall
 * between KeyVolume and HVolume in one of three ways: it allocates to existing seiban rows, grows
 * a seiban already linked to the receipt, or inserts a new link and seiban row, plus a project row
 * in ProjAuto mode. Seiban and link rows are posted as they change, and the receipt is posted only
 * when DoPost is set.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace AlneNix
{
    public partial class AllocationManager
    {
        /// <summary>
        /// Releases OrgVol - NewVol of allocated quantity from the link rows of sales order
        /// dSOrder/dSEda. Each link and its seiban row are reduced in HLEVEL order until nothing is
        /// left to release; then ReceData.HVolume is lowered and posted if DoPost is set. ls and bd
        /// serve as cursors and are left on the last row processed. Level 1 and 3 seiban rows need
        /// confirmation or stop the run unless DMode is Kaijyo or ProjKaijyo. If the link query
        /// finds no rows, ReceData is not changed.
        /// </summary>
        public void _KaijyoFromRece(SalesLinkLedger ls, SeibanTable bd, decimal OrgVol, decimal NewVol, string dSOrder, int dSEda, DataRowEditor ReceData, bool DoPost, TDMode DMode)
        {
            // r is the quantity still to release, and the loop below consumes it; NZAN keeps the
            // total that is finally subtracted from ReceData.HVolume.
            decimal r = OrgVol - NewVol;
            decimal NVol = 0;
            decimal NZAN = r;

            // SSSHVol maps Seiban+BEda to the part of that link already covered by actual results;
            // the release loop never cuts a link below this amount.
            SortedList<string, decimal> SSSHVol = new SortedList<string, decimal>();
            // NSeibF collects a condition matching the seiban reached through LnkATbl, and NSeibFL
            // holds the same pairs as Seiban+BEda keys.
            string NSeibF = "";
            List<string> NSeibFL = new List<string>();
            DataRowEditor LnkSEData = new DataRowEditor();

            // For receipt rows, actual results booked against this order and slip in RActTbl
            // (AKUBU S or V) limit how much can be released.
            if (ReceData is ReceiptTableAccess)
            {
                decimal ActVol = Database.GetDcm("select SUM(JITU0) from " + AppStartup.RActTbl + " where " + Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber, "") +
                    @" and AKUBU in(" + Database.MojiIns("S") + ", " + Database.MojiIns("V") + @" ) ");
                // Spreads the actual quantities over the order's links in seiban NDATE order, so
                // the earliest seiban rows are covered first.
                if (ActVol > 0)
                {
                    decimal SeibVol = 0;
                    decimal PShittVol = 0;
                    decimal lr = 0;
                    DataRowEditor SeibD = new DataRowEditor();
                    SortedList<string, decimal> PlnShittR = new SortedList<string, decimal>();

                    if (SeibD.GetSQL(" select  ls.* from " + AppStartup.LnkSTbl + " ls," + AppStartup.SeibTbl + " se" +
                        " where " + Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber, "ls") + " and se.SEIBAN = ls.SEIBAN and se.BEDA = ls.BEDA " +
                        @" order by se.NDATE "))
                        do
                        {
                            SeibVol = SeibD.HVolume;
                            DataRowEditor SeibSplD = new DataRowEditor();
                            // Each link is matched with the process rows in LnkPTbl that share its
                            // Seiban and BEda.
                            if (SeibSplD.GetSQL(" select  lp.* from " + AppStartup.LnkPTbl + " lp where  " + Database.MakeSeibEStr(SeibD.Seiban, SeibD.BEda, " lp ")))
                                do
                                {
                                    PShittVol = SeibSplD.HVolume;
                                    // PlnShittR caches, per POrder+ProcessBranch, the actual
                                    // quantity in LnkATbl for this sales order and process order;
                                    // it is queried once and then drawn down as links claim it.
                                    if (!(PlnShittR.ContainsKey(SeibSplD.POrder + SeibSplD.ProcessBranch)))
                                        PlnShittR.Add(SeibSplD.POrder + SeibSplD.ProcessBranch, Database.GetDcm(" select SUM(JITU0) from " + AppStartup.LnkATbl + " where " + Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber, "") + " and " +
                                            Database.MakeIPOrderEStr(SeibSplD.POrder, SeibSplD.ProcessBranch, "")));

                                    // The first process row of a link claims min(link HVolume,
                                    // process HVolume, remaining actual); later rows claim from
                                    // what is left of the link and add to the same entry. Example:
                                    // a link of 10 with two process rows of 6, each with 8 actual,
                                    // claims 6 and then min(4, 6, 8) = 4, for 10 in total.
                                    if (!(SSSHVol.ContainsKey(SeibD.Seiban + SeibD.BEda)))
                                    {
                                        lr = Util.Small(Util.Small(SeibVol, PShittVol), PlnShittR[SeibSplD.POrder + SeibSplD.ProcessBranch]);
                                        SSSHVol.Add(SeibD.Seiban + SeibD.BEda, lr);
                                    }
                                    else
                                    {
                                        lr = Util.Small(Util.Small(SeibVol - SSSHVol[SeibD.Seiban + SeibD.BEda], PShittVol), PlnShittR[SeibSplD.POrder + SeibSplD.ProcessBranch]);
                                        
                                        SSSHVol[SeibD.Seiban + SeibD.BEda] = SSSHVol[SeibD.Seiban + SeibD.BEda] + lr;
                                    }
                                    // Drawing down the process order's remaining actual stops
                                    // another link that shares it from claiming the same quantity.
                                    PlnShittR[SeibSplD.POrder + SeibSplD.ProcessBranch] = PlnShittR[SeibSplD.POrder + SeibSplD.ProcessBranch] - lr;

                                } while (SeibSplD.Next());
                            PShittVol = 0;
                        } while (SeibD.Next());

                }
                // The release is capped by the allocation not yet consumed by actuals, floored at
                // zero, whatever ActVol turned out to be. Example: OrgVol 10, NewVol 4, HVolume
                // 10, ActVol 7 gives r = min(6, 3) = 3.
                r = Util.Small(OrgVol - NewVol, Util.Large(ReceData.HVolume - ActVol, 0));
                // NZAN takes the capped value, so the receipt is reduced only by what can really
                // be released.
                NZAN = r;
            }
            else
            {
                // For other row types, finds the seiban reached from this order through LnkATbl,
                // LnkPTbl and LnkSTbl; these links keep up to NewVol and are sorted after the
                // other links.
                if (LnkSEData.GetSQL(" select r.SORDER,r.IPORDER,r.IEDA,r.SEDA,ls.SEIBAN,ls.BEDA from " + AppStartup.LnkATbl + " r, " + AppStartup.LnkSTbl + " ls," + AppStartup.LnkPTbl + " lp where " +
                    Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber, "r") + " and lp.PORDER=r.IPORDER and lp.PEDA=r.IEDA and lp.SEIBAN = ls.SEIBAN and lp.BEDA = ls.BEDA and ls.SORDER = r.SORDER and ls.SEDA = r.SEDA "))
                {
                    do
                    {
                        // Each pair becomes one bracketed Seiban/BEda test, added to the earlier
                        // ones through Database.PlusOr.
                        NSeibF = Database.PlusOr(NSeibF) + Database.SetKakko(
                            @" ls.SEIBAN = " + Database.MojiIns(LnkSEData.Seiban) + " and ls.BEDA = " + LnkSEData.BEda);
                        if (!(NSeibFL.Contains(LnkSEData.Seiban + LnkSEData.BEda)))
                            NSeibFL.Add(LnkSEData.Seiban + LnkSEData.BEda);
                    } while (LnkSEData.Next());

                    NSeibF = Database.SetKakko(NSeibF);
                    // NVol is the quantity that the matched links keep during the loop below.
                    NVol = NewVol;
                    // Becomes an extra ORDER BY term: matched links get 2 and others 1, so within
                    // one HLEVEL the unmatched links are released first.
                    NSeibF = @",(case when " + NSeibF + " then 2 else 1 end) ";
                }
            }

            // Msged ensures that the level 1 confirmation is asked at most once per call.
            bool Msged = false;
            // When there was no LnkATbl match, NSeibF is empty and the rows sort by HLEVEL only.
            if (ls.GetSQL("select ls.* from " + AppStartup.LnkSTbl + @" ls left join " + AppStartup.SeibTbl + @" sb on ls.SEIBAN=sb.SEIBAN and ls.BEDA=sb.BEDA where " +
                Database.MakeSOrderEStr(dSOrder, dSEda, "ls") + "  order by sb.HLEVEL " + NSeibF + " "))
            {
                // The message parts differ in Kesikomi mode; OgMsg2 names the sales order and
                // branch and ends every message.
                string JikkouItem = MessageTranslator.TransMsg(39781);
                if (DMode == TDMode.Kesikomi) JikkouItem = MessageTranslator.TransMsg(39782);
                string OgMsg1 = "";
                if (DMode == TDMode.Kesikomi) OgMsg1 = MessageTranslator.TransMsg(39783);
                string OgMsg2 = "\r\n\r\n" + MessageTranslator.TransMsg(21689) + dSOrder + MessageTranslator.TransMsg(2) + dSEda;
                do
                {
                    // A link whose seiban row is not found is skipped entirely, including its
                    // reduction.
                    if (bd.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(ls.Seiban, ls.BEda, "")))
                    {
                        // The Kaijyo and ProjKaijyo modes bypass the level checks below.
                        if (DMode.NotIn(TDMode.Kaijyo, TDMode.ProjKaijyo))
                        {
                            // Level 3 seiban: in TextReadWrite mode the run stops through
                            // Err.Exit; otherwise the user must confirm each such row or the
                            // process is cancelled.
                            if (bd.HLevel == 3)
                            {
                                if (AppGlobals.TextReadWrite)
                                    AppStartup.Err.Exit(OgMsg1 + MessageTranslator.TransMsg(39784) + OgMsg2);
                                else
                                    if (!Util.MsgDlg(JikkouItem + MessageTranslator.TransMsg(39785) + "\r\n" + MessageTranslator.TransMsg(39786) +
                                        "\r\n\r\n" + MessageTranslator.TransMsg(39831) + "\r\n" + MessageTranslator.TransMsg(39832) + OgMsg2))
                                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39787));
                            }
                            else if (bd.HLevel == 1)
                            {
                                // SkipMsg is set only when DoRendouRStatus is on and this link
                                // alone holds the whole seiban quantity being released.
                                bool SkipMsg = false;
                                if (ConfigSettings.DoRendouRStatus)
                                    if ((DMode == TDMode.Kesikomi && bd.KeyVolume == OrgVol && NewVol == 0) || (DMode == TDMode.Del && bd.InternalNote == 1))
                                    {
                                        SalesLinkLedger SClCount = new SalesLinkLedger();
                                        // The seiban must have exactly one link, and its HVOL must
                                        // equal both OrgVol and the current link's HVolume.
                                        if (SClCount.GetSQL("select count(*) as COUNT,SUM(HVOL) as HVOL from " + AppStartup.LnkSTbl + " where " +
                                            Database.MakeSeibEStr(bd.Seiban, bd.BEda, "")) && SClCount.GetInt("COUNT") == 1 && SClCount.HVolume == OrgVol && SClCount.HVolume == ls.HVolume)
                                        {
                                            // In Del mode the message is skipped. In Kesikomi mode
                                            // with NewVol not positive, the method returns at once
                                            // and leaves ReceData.HVolume unchanged.
                                            if (DMode != TDMode.Kesikomi)
                                                SkipMsg = true;
                                            else if (NewVol > 0)
                                            {
                                                string ErrMsg = "";
                                                TSeibRc SAll = bd.All;
                                                TSeibRc SKVol = SAll;
                                                SKVol.KVol = NewVol;
                                                MentSeibAllSeib(bd, SAll, SKVol, ref ErrMsg);
                                                MentSeibSeik(SAll, SKVol);
                                                bd.KeyVolume = NewVol;
                                                SkipMsg = true;
                                            }
                                            else
                                                return;
                                        }
                                    }
                                // Interactive runs ask once. Batch runs (TextReadWrite) stop
                                // unless ModiReceSeiban allows the change, and in that case the
                                // change is noted in SysNote and logged.
                                if (!SkipMsg)
                                {
                                    if (!AppGlobals.TextReadWrite)
                                    {
                                        string oPMsg = MessageTranslator.TransMsg(39790);
                                        // The detail line depends on DMode, InternalNote and
                                        // DoRendouRStatus; when both tests match, the later one
                                        // wins.
                                        if (DMode.In(TDMode.Kesikomi, TDMode.Del) && bd.InternalNote == 1)
                                            oPMsg = Util.MakeSetteiMsg("", AppStartup.Pipeline.DoRendouRStatus, false) + "\r\n" + MessageTranslator.TransMsg(40225);
                                        if (ConfigSettings.DoRendouRStatus && DMode.In(TDMode.Kesikomi) && bd.InternalNote == 1)
                                            oPMsg = MessageTranslator.TransMsg(43609);
                                        if (!Msged && !Util.MsgDlg(JikkouItem + MessageTranslator.TransMsg(39789) + "\r\n" + oPMsg +
                                                "\r\n\r\n" + MessageTranslator.TransMsg(39831) + "\r\n" + MessageTranslator.TransMsg(39832) + OgMsg2))
                                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(39787));
                                        Msged = true;
                                    }
                                    else if (!ConfigSettings.ModiReceSeiban)
                                        AppStartup.Err.Exit(OgMsg1 + MessageTranslator.TransMsg(40141) + OgMsg2);
                                    else
                                    {
                                        bd.SysNote +=
                                            "\r\n" + MessageTranslator.TransMsg(40142) + dSOrder + "/" + dSEda;
                                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(40143) +
                                            "\r\n" + MessageTranslator.TransMsg(36433) + "\r\n\r\n" + MessageTranslator.TransMsg(2312) + bd.Seiban + MessageTranslator.TransMsg(36434) + bd.BEda, true);
                                    }
                                }
                            }

                        }

                        // jtv is the floor this link may not go below: the actual-covered amount
                        // from SSSHVol or, for links matched through LnkATbl, their share of NVol.
                        decimal jtv = 0;
                        if (SSSHVol.ContainsKey(ls.Seiban + ls.BEda))
                            jtv = SSSHVol[ls.Seiban + ls.BEda];
                        if (ReceData is RActTable && NVol > 0)
                        {
                            if (NSeibFL.Contains(ls.Seiban + ls.BEda))
                            {
                                // Matched links keep NVol in processing order. Example: NVol 5
                                // over links of 3 and 4 keeps 3 and then 2.
                                jtv = Util.Small(NVol, ls.HVolume);
                                NVol = NVol - jtv;
                            }
                        }

                        decimal lhv = 0;
                        // Partial release, because the link holds more than is still to release.
                        if (ls.HVolume > r)
                        {
                            // lhv is the amount taken: at most r, and at most what lies above jtv.
                            // Example: link 8, r 5, jtv 2 gives lhv 5, leaving the link at 3 and r
                            // at 0.
                            lhv = Util.Large(Util.Small(ls.HVolume - jtv, r), 0);
                            bd.HVolume = Util.Large(jtv, bd.HVolume - lhv);
                            // Levels 0 and 6 also lower KeyVolume, and MentSeibSeik receives the
                            // record before and after the change.
                            if (bd.HLevel.In(0, 6))
                            {
                                TSeibRc SAll = bd.All;
                                bd.KeyVolume = Util.Large(jtv, bd.KeyVolume - lhv);
                                MentSeibSeik(SAll, bd.All);
                            }
                            ls.HVolume = Util.Large(jtv, ls.HVolume - lhv);
                            r = Util.Large(0, r - lhv);
                        }
                        else
                        {
                            // The whole part of the link above jtv is taken. Example: link 4, r 6,
                            // jtv 1 gives lhv 3, leaving the link at 1 and r at 3.
                            lhv = Util.Large(ls.HVolume - jtv, 0);
                            r = r - lhv;
                            bd.HVolume = bd.HVolume - lhv;
                            ls.HVolume = Util.Large(0, jtv);
                            // Only Del mode zeroes KeyVolume, and only once the seiban has nothing
                            // allocated.
                            if (bd.HVolume == 0 && bd.HLevel.In(0, 6) && (DMode == TDMode.Del))
                            {
                                TSeibRc SAll = bd.All;
                                bd.KeyVolume = 0;
                                MentSeibSeik(SAll, bd.All);
                            }
                        }

                        // A seiban whose link is now empty loses its order fields if it still
                        // points at dSOrder.
                        if (ls.HVolume == 0 && bd.SOrder == dSOrder)
                        {
                            bd.SOrder = "";
                            bd.SlipNumber = 0;
                            bd.Cust = "";
                            bd.Nouba = "";
                            bd.HDate = "";
                        }
                        // Empty level 0/6 seiban rows are deleted in Del mode and posted
                        // otherwise; empty links are deleted only when ReceData is a receipt row.
                        if (bd.HVolume == 0 && bd.HLevel.In(0, 6) && (DMode == TDMode.Del))
                            bd.Delete(true, false, true);
                        else
                            bd.Post(true, false, true);
                        if (ls.HVolume == 0 && ReceData is ReceiptTableAccess)
                            ls.Delete(true, false, true);
                        else
                            ls.Update(false, "", false, true);
                    }
                } while (ls.Next() && r > 0);

                // Uses bd as the loop left it, that is, the seiban of the last link processed.
                if (ConfigSettings.DoRendouRStatus && bd.InternalNote == 1)
                    if (DMode == TDMode.Del || (DMode == TDMode.Kesikomi && bd.KeyVolume == OrgVol && NewVol == 0))
                    {
                        DeleteSeib(bd, TSeibShoriMode.NokosuJitu, true);
                        bd.Delete(true, false, true);
                    }

                // The receipt drops by NZAN even when the loop ended with r still above zero.
                ReceData.HVolume = ReceData.HVolume - NZAN;
                if (DoPost)
                    ReceData.Update(true, "", false, true);
            }
        }

        /// <summary>
        /// Covers the gap between ReceData.KeyVolume and HVolume. It first allocates to existing
        /// seiban rows through HikiateFromRece and then, under InputSameSeibanSOrder, to seiban
        /// rows numbered by the sales order. Any remainder grows a level 0 or 6 seiban already
        /// linked to the receipt, or else a new link row and seiban row are created for it. A
        /// HikiateVol other than -1 sizes the new seiban directly and makes the sales order its
        /// number.
        /// </summary>
        public void MakeSeibanFromRece(ReceManager RLib, SalesLinkLedger LnkSData, SeibanTable bd, ReceiptTableAccess ReceData,
            ref TItemMemoryRc ItemRc, TMakeSeibanMode MakeSeibanMode, bool DoPost, decimal HikiateVol = -1)
        {
            // Nothing is done when the receipt is already fully allocated or the mode is DontCare.
            if (ReceData.HVolume >= ReceData.KeyVolume || MakeSeibanMode.In(TMakeSeibanMode.DontCare))
                return;
            // Receipts with a nonzero RStatus are handled only when MakeNaijiSeibanAut is on.
            if (ReceData.RStatus != 0 && !ConfigSettings.MakeNaijiSeibanAut)
                return;

            RLib.SetItem(ReceData.Code, ReceData.Hokan, ref ItemRc);
            // AutoChoose is resolved by the item's ProjOnly: 0 or 2 selects SeibanAuto, and any
            // other value selects ProjAuto.
            if (MakeSeibanMode == TMakeSeibanMode.AutoChoose)
            {
                if (ItemRc.ProjOnly.In(0, 2))
                    MakeSeibanMode = TMakeSeibanMode.SeibanAuto;
                else
                    MakeSeibanMode = TMakeSeibanMode.ProjAuto;
            }
            // Allocation to existing seiban comes first. After it, modes other than SeibanAuto and
            // SeibanAutoAut stop here unless the dialog result was Jikkou.
            if (MakeSeibanMode.In(TMakeSeibanMode.SeibanAuto, TMakeSeibanMode.SeibanAutoAut,
                TMakeSeibanMode.SeibanKakunin, TMakeSeibanMode.HikiateAuto, TMakeSeibanMode.ProjHikiate))
            {
                DialogButton IqResu;
                HikiateFromRece(LnkSData, bd, ReceData, out IqResu, MakeSeibanMode, DoPost);
                if (MakeSeibanMode.NotIn(TMakeSeibanMode.SeibanAuto, TMakeSeibanMode.SeibanAutoAut, TMakeSeibanMode.ProjAuto) && IqResu != DialogButton.Jikkou)
                    return;
            }
            // The allocation above may already have covered the whole receipt.
            if (ReceData.HVolume == ReceData.KeyVolume)
                return;
            LinkSRow LnkSRc = new LinkSRow();
            LnkSRc.SOrder = ReceData.SOrder;
            // NHVol is the shortfall still to cover; pREDAH is the branch a new link takes when
            // the receipt has no link yet.
            decimal NHVol = ReceData.KeyVolume - ReceData.HVolume;
            int pREDAH = ReceData.SlipNumber;
            // Under InputSameSeibanSOrder the sales order number is also the seiban number, so
            // seiban rows under that number are tried before a new one is made.
            if (ConfigSettings.InputSameSeibanSOrder && MakeSeibanMode.In(TMakeSeibanMode.NoHikiMakeSeiban, TMakeSeibanMode.NoHikiMakeSeibanAut, TMakeSeibanMode.ExceptMakeSeiban, TMakeSeibanMode.ProjAuto))
            {
                DialogButton vbiResult = DialogButton.Yes;


                SeibanTable Seib222 = new SeibanTable();
                decimal gNHVol = NHVol;

                bool inMsgd = false;
                string InMsgs = "";
                string InMsgs2 = "";



                // Seiban rows under the order number with another item code, or none, are logged.
                // Only the first row's BEda is compared, and if it equals the slip number, the new
                // branch takes GetMaxBEda1's value.
                if (Seib222.GetSQL(@" select SEIBAN,BEDA,CODE from " + AppStartup.SeibTbl +
                    " where SEIBAN=" + Database.MojiIns(ReceData.SOrder) +
                    " and " + Database.NotEqOrNull("CODE", Database.MojiIns(ReceData.Code))
                    ))
                {
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(43723) +
                        Seib222.RecordCount + MessageTranslator.TransMsg(385) +
                    "\r\n    " + MessageTranslator.TransMsg(9110) + @" : " +
                    MessageTranslator.TransMsg(3315) + "=" + ReceData.SOrder + ", " +
                    MessageTranslator.TransMsg(2278) + "=" + ReceData.SlipNumber + @", " +
                    MessageTranslator.TransMsg(1739) + "=" + ReceData.Code +
                    "\r\n    " +
                    MessageTranslator.TransMsg(9747) + @" : " + MessageTranslator.TransMsg(2277) + "=" + Seib222.Seiban +
                    ", " + MessageTranslator.TransMsg(2278) + "=" + Seib222.BEda +
                    ", " + MessageTranslator.TransMsg(1739) + "=" + Seib222.Code +
                        InMsgs2 +
                    "\r\n\r\n" +
                    MessageTranslator.TransMsg(43824), true);
                    if (ReceData.SlipNumber == Seib222.BEda)
                        pREDAH = Database.GetMaxBEda1(ReceData.SOrder);
                }



                // Unless HikiateAfterNDateRece is set, only seiban rows due no later than the
                // receipt's NDate are used.
                string AndWhere = "";
                if (!ConfigSettings.HikiateAfterNDateRece)
                    AndWhere = @" and  NDATE<=" + Database.MojiIns(ReceData.NDate);





                // Looks for a seiban numbered exactly by this order and slip, with the same code
                // and room left between KVOL and HVOL.
                if (
                    Database.ExistsSQL(@" select SEIBAN from " + AppStartup.SeibTbl +
                    " where " + Database.MakeSeibEStr(ReceData.SOrder, ReceData.SlipNumber, "") +
                    " and KVOL > HVOL and CODE=" + Database.MojiIns(ReceData.Code)
                    + AndWhere
                    )
                    )
                {

                    vbiResult = DialogButton.Yes;
                    // Batch runs take Yes without asking, and Abort cancels the process.
                    if (!AppGlobals.TextReadWrite)
                        vbiResult = Util.MsgDlg3(
                            MessageTranslator.TransMsg(43724) +
                            "\r\n    " + MessageTranslator.TransMsg(2277) + "=" + ReceData.SOrder + ", " +
                                MessageTranslator.TransMsg(2278) + "=" + ReceData.SlipNumber + ", " +
                                MessageTranslator.TransMsg(1739) + "=" + ReceData.Code +
                            "\r\n\r\n" + MessageTranslator.TransMsg(43725) +
                            "\r\n\r\n" + MessageTranslator.TransMsg(43726), null);
                    if (vbiResult == DialogButton.Abort)
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(22929));

                    if (AppGlobals.TextReadWrite || vbiResult == DialogButton.Yes)
                    {
                        // This HikiateFromRece overload returns the quantity still uncovered,
                        // which replaces NHVol.
                        NHVol = HikiateFromRece(ReceData, ReceData.SOrder,
                             ReceData.SlipNumber, true, -1
                            );
                        InMsgs = MessageTranslator.TransMsg(43727) + "\r\n";
                    }
                    else
                    {
                        // Declining sets inMsgd, which skips the next offer, and moves the new
                        // seiban to branch GetMaxBEda1.
                        inMsgd = true;
                        pREDAH = Database.GetMaxBEda1(ReceData.SOrder);
                    }





                }

                // Next, other branches under the same number with room and the same code are
                // offered.
                if (!inMsgd && NHVol > 0)
                {

                    if (Seib222.GetSQL(@" select SEIBAN,BEDA from " + AppStartup.SeibTbl +
                    " where SEIBAN = " + Database.MojiIns(ReceData.SOrder) +
                    " and (KVOL-HVOL)>0" +
                    " and CODE=" + Database.MojiIns(ReceData.Code) + AndWhere))
                    {
                        vbiResult = DialogButton.Yes;
                        // The extra line is shown only when more than one branch qualifies.
                        if (Seib222.RecordCount > 1)
                            InMsgs2 = "    " + MessageTranslator.TransMsg(43722);
                        else
                            InMsgs2 = "";

                        if (!AppGlobals.TextReadWrite)
                            vbiResult = Util.MsgDlg3(
                                InMsgs +
                                    MessageTranslator.TransMsg(43728) +
                                    Seib222.RecordCount + MessageTranslator.TransMsg(385) + "\r\n    " +
                                    MessageTranslator.TransMsg(9110) + @" : " +
                                    MessageTranslator.TransMsg(3315) + "=" + ReceData.SOrder + ", " +
                                    MessageTranslator.TransMsg(2278) + "=" + ReceData.SlipNumber + @" " +
                                    MessageTranslator.TransMsg(1739) + "=" + ReceData.Code +
                                    "\r\n    " +
                                    MessageTranslator.TransMsg(9747) + @" : " + MessageTranslator.TransMsg(2277) + "=" + Seib222.Seiban +
                                    ", " + MessageTranslator.TransMsg(2278) + "=" + Seib222.BEda +
                                    " " + MessageTranslator.TransMsg(1739) + "=" + ReceData.Code +
                                "\r\n\r\n" + MessageTranslator.TransMsg(43729), null);
                        if (vbiResult == DialogButton.Abort)
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(22929));

                        if (AppGlobals.TextReadWrite || vbiResult == DialogButton.Yes)
                        {
                            // Fills the branches in query order and stops as soon as nothing is
                            // left.
                            do
                            {
                                NHVol = HikiateFromRece(ReceData, ReceData.SOrder,
                                 Seib222.BEda, true, -1);

                                if (NHVol <= 0)
                                    break;
                            } while (Seib222.Next());
                        }
                        else
                        {
                            inMsgd = true;
                            InMsgs = "";
                            pREDAH = Database.GetMaxBEda1(ReceData.SOrder);
                        }
                    }
                }
                // When allocation covered part but not all of the shortfall, the user is told that
                // the remainder goes to a new branch, and Abort cancels.
                if (NHVol > 0)
                    if (gNHVol > NHVol)
                    {
                        vbiResult = DialogButton.Yes;


                        if (!AppGlobals.TextReadWrite)
                            vbiResult = Util.MsgDlgManual(InMsgs +
                                MessageTranslator.TransMsg(43730) +
                                 "\r\n    " + MessageTranslator.TransMsg(2277) + "=" + ReceData.SOrder + ", " +
                                MessageTranslator.TransMsg(2278) + "=" + Database.GetMaxBEda1(ReceData.SOrder) + ", " +
                                MessageTranslator.TransMsg(1739) + "=" + ReceData.Code +
                                ", " + MessageTranslator.TransMsg(43731) + "=" + NHVol,
                            new DialogButton[] { DialogButton.Yes, DialogButton.Abort },
                            null);
                        if (vbiResult == DialogButton.Abort)
                            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(22929));

                        if (AppGlobals.TextReadWrite || vbiResult == DialogButton.Yes)
                        {
                            if (!inMsgd)
                                pREDAH = Database.GetMaxBEda1(ReceData.SOrder);
                        }
                    }


            }
            // The allocation covered everything, so no seiban is needed.
            if (NHVol <= 0)
                return;

            SalesLinkLedger SeibSp2 = new SalesLinkLedger();
            // Among the links of this order and slip, a level 0 or 6 seiban absorbs the whole
            // shortfall unless the mode is NoHikiMakeSeiban or NoHikiMakeSeibanAut; a level 3
            // seiban ends the method without creating anything.
            if (SeibSp2.GetSQL("select * from " + AppStartup.LnkSTbl + " where " + Database.MakeSOrderEStr(ReceData.SOrder, ReceData.SlipNumber, "")))
            {
                do
                {
                    SeibanTable SeibC2 = new SeibanTable();
                    if (SeibC2.GetSQL(" select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(SeibSp2.Seiban, SeibSp2.BEda, "")))
                    {
                        do
                        {
                            if (!(MakeSeibanMode.In(TMakeSeibanMode.NoHikiMakeSeiban, TMakeSeibanMode.NoHikiMakeSeibanAut)) && SeibC2.HLevel.In(0, 6))
                            {
                                TSeibRc SeibRc = SeibC2.All;
                                // Example: KeyVolume 10 and HVolume 6 add 4 to the seiban's
                                // KeyVolume and HVolume and to the link, and the receipt becomes
                                // fully allocated.
                                decimal GHikiateVol = ReceData.KeyVolume - ReceData.HVolume;
                                SeibC2.KeyVolume = SeibC2.KeyVolume + GHikiateVol;
                                SeibC2.HVolume = SeibC2.HVolume + GHikiateVol;
                                
                                SeibSp2.HVolume = SeibSp2.HVolume + GHikiateVol;
                                ReceData.HVolume = ReceData.KeyVolume;
                                if (DoPost)
                                    ReceData.Update(false, "", false, true);
                                SeibC2.Post(true, false, true);
                                SeibSp2.Post(true, false, true);
                                // MentSeibSeik receives the seiban record before and after the
                                // increase.
                                MentSeibSeik(SeibRc, SeibC2.All);
                                return;
                            }
                            else if (SeibC2.HLevel == 3)
                                return;
                        } while (SeibC2.Next());
                    }

                } while (SeibSp2.Next());


                // Links exist but none absorbed the gap. ExceptMakeSeiban keeps the slip number as
                // the branch. Other modes use the slip number only under InputSameSeibanSOrder
                // when no seiban has that order and slip, and take GetMaxBEda1 otherwise.
                if (
                    MakeSeibanMode != TMakeSeibanMode.ExceptMakeSeiban)
                    if ((ConfigSettings.InputSameSeibanSOrder) && Database.GetInt("select count(SEIBAN) from " + AppStartup.SeibTbl +
                        " where " + Database.MakeSeibEStr(ReceData.SOrder, ReceData.SlipNumber, "")
                        ) <= 0)
                    {
                        LnkSRc.BEda = ReceData.SlipNumber;
                    }
                    else
                        LnkSRc.BEda = Database.GetMaxBEda1(ReceData.SOrder);
                else
                    LnkSRc.BEda = ReceData.SlipNumber;
                LnkSRc.SEda = ReceData.SlipNumber;
            }
            else
            {
                // No link exists yet, so the branch chosen above (pREDAH) is used.
                LnkSRc.SEda = ReceData.SlipNumber;
                LnkSRc.BEda = pREDAH;
            }
            // Otherwise a fresh seiban number comes from Util.GetSetLastOrder, starting at branch
            // 0.
            if (ConfigSettings.InputSameSeibanSOrder || HikiateVol != -1)
                LnkSRc.Seiban = ReceData.SOrder;
            else
            {
                LnkSRc.Seiban = Util.GetSetLastOrder(18, true);
                LnkSRc.BEda = 0;
            }
            // A HikiateVol of -1 means no fixed quantity, so the shortfall NHVol is used.
            if (HikiateVol == -1)
                LnkSRc.HVol = NHVol;
            else
                LnkSRc.HVol += HikiateVol;
            // Steps BEda up until no link uses the pair. Example: starting at 2 with branches 2
            // and 3 taken ends at 4.
            while (Database.GetInt("select count(*) from " + AppStartup.LnkSTbl + " where " + Database.MakeSeibEStr(LnkSRc.Seiban, LnkSRc.BEda, "")) > 0)
                LnkSRc.BEda++;
            LnkSData.Insert(LnkSRc);

            // bd is reset, filled from the receipt except ZAN, and then keyed and sized to match
            // the new link.
            bd.GetNoData();

            Database.CopyDt2Dt(ReceData, bd, new List<string>() { "ZAN" }, false);
            bd.Seiban = LnkSRc.Seiban;
            bd.BEda = LnkSRc.BEda;
            bd.Tax = 0;
            if (HikiateVol == -1)
                bd.KeyVolume = NHVol;
            else
                bd.KeyVolume = HikiateVol;
            // The new seiban is fully allocated from the start.
            bd.HVolume = bd.KeyVolume;
            bd.NDate = ReceData.NDate;
            bd.Opt = ReceData.Opt;
            bd.Bumo = ItemRc.Bumo;
            // ProjAuto gives level 3 and the Aut modes give level 6; other modes leave HLevel as
            // GetNoData and the copy set it.
            if (MakeSeibanMode.In(TMakeSeibanMode.ProjAuto))
                bd.HLevel = 3;
            else
                if (MakeSeibanMode.In(TMakeSeibanMode.SeibanAutoAut, TMakeSeibanMode.NoHikiMakeSeibanAut))
                    bd.HLevel = 6;
            // The receipt's RStatus is carried into InternalNote, which the release path checks
            // together with DoRendouRStatus.
            bd.InternalNote = ReceData.RStatus;
            bd.Post(true, false, true);
            MentSeibSeikNewRecord(bd.All);
            // The receipt is marked as covered, either in full or by HikiateVol.
            if (HikiateVol == -1)
                ReceData.HVolume = ReceData.KeyVolume;
            else
                ReceData.HVolume += HikiateVol;
            if (DoPost)
                ReceData.Update(false, "", false, true);
            // ProjAuto also inserts a project row copied from the new seiban.
            if (MakeSeibanMode == TMakeSeibanMode.ProjAuto)
            {
                ProjectTable KPSq = new ProjectTable();
                Database.CopyDt2Dt(bd, KPSq, null, false);
                KPSq.KeyVolume = bd.KeyVolume;

                // The dates use the Bumo's calendar: PDate comes from NDate and the lead time from
                // Util.CalcKouki, and YDate from PDate, NDate, the vendor's pattern and DRate.
                int CaleNo = Database.GetCaleNo(KPSq.Bumo);
                decimal KHaki = Util.CalcKouki(ItemRc.ExpiryPeriod, 0, 0, KPSq.KeyVolume);
                KPSq.Vendor = ItemRc.Vendor;
                KPSq.PDate = Util.OiageDate(KPSq.NDate, KHaki, CaleNo);

                KPSq.YDate = Util.CalcYDate(KPSq.PDate, KPSq.NDate, Database.GetDenpPattern(KPSq.Vendor), ItemRc.DRate, CaleNo);

                KPSq.Seiban = bd.Seiban;
                KPSq.BEda = bd.BEda;
                KPSq.Hokan = ItemRc.Hokan;
                KPSq.JobBranch = 1;
                KPSq.NextEda = 0;
                KPSq.Bumo = ItemRc.Bumo;
                KPSq.ProvisionalFlag = 1;
                KPSq.Tax = 0;
                // ItemKubu is 1 when ProjOnly is 1 or 3, and 0 otherwise.
                if (ItemRc.ProjOnly.In(1, 3))
                    KPSq.ItemKubu = 1;
                else
                    KPSq.ItemKubu = 0;
                KPSq.Insert(KPSq.All);
            }
        }

        /// <summary>
        /// Applies an edit of an existing receipt to its seiban rows by comparing the old record
        /// OrgRc with ReceData. Example: an old HVol of 10 and a new KeyVolume of 6 release through
        /// KaijyoFromRece, while an old KVol of 10 and a new KeyVolume of 12 make seiban for the
        /// increase.
        /// </summary>
        public void MentSeibanFromRece(TReceRc OrgRc, ReceiptTableAccess ReceData, ref TItemMemoryRc ItemRc, 
            bool NewRecord, TMakeSeibanMode MakeSeibanMode, bool DoPost, TDMode DMode)
        {
            // New receipts are skipped here.
            if (NewRecord) return;

            SalesLinkLedger ls = new SalesLinkLedger();
            SeibanTable bd = new SeibanTable();

            // Uses the same AutoChoose rule as MakeSeibanFromRece.
            if (MakeSeibanMode == TMakeSeibanMode.AutoChoose)
            {
                if (ItemRc.ProjOnly.In(0, 2))
                    MakeSeibanMode = TMakeSeibanMode.SeibanAuto;
                else
                    MakeSeibanMode = TMakeSeibanMode.ProjAuto;
            }
            // A zero quantity removes the whole allocation, using the old HVol.
            if (ReceData.KeyVolume == 0)
            {
                DeleteFromRece(ls, bd, OrgRc.HVol, ReceData.KeyVolume, ReceData, DoPost, DMode);
            }
            else if (OrgRc.HVol > ReceData.KeyVolume)
            {
                KaijyoFromRece(ls, bd, OrgRc.HVol, ReceData.KeyVolume, ReceData, DoPost, DMode);
                // A changed RStatus is passed on through SetSeibanNaijiFromRece.
                if (ReceData.RStatus != OrgRc.RStatus)
                    SetSeibanNaijiFromRece(ReceData);
            }
            else
            {
                // A fresh ReceManager is passed; MakeSeibanFromRece returns early when HVolume
                // already reaches KeyVolume.
                if (ReceData.KeyVolume != OrgRc.KVol)
                {
                    ReceManager oofp = new ReceManager(ConfigSettings);
                    MakeSeibanFromRece(oofp, ls, bd, ReceData, ref ItemRc, MakeSeibanMode, DoPost);
                }
                if (ReceData.RStatus != OrgRc.RStatus)
                    SetSeibanNaijiFromRece(ReceData);
            }
        }
    }

}
