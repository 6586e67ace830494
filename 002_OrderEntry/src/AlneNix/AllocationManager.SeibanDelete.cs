/*
 * Reverses the allocations held by a Seiban/BEda pair and by the orders linked to it. Each method
 * builds SQL text with Database helpers and walks the rows through GetSQL/Next loops. DeleteSeib
 * checks shipping through CheckShipped, then goes over the purchase links, adjusts each linked
 * slip and passes it to MentSeibSons, using the fields isProcessing, ClearedSlip and SeibHKuList.
 * DeleteFinishSeib goes over the same links but hands each one to ProcessPurchaseOrder, which
 * follows HikiTable rows down to child orders by recursion. The remaining methods change
 * sales-side quantities: they remove sales links, move a receipt's date onto its Seiban rows, or
 * move quantity into or out of Seiban allocations.
 */
using System;

namespace AlneNix
{

    public partial class AllocationManager
    {
        /// <summary>
        /// For each sales link of Seib/BEda, takes the link's HVolume off the receipt row found by
        /// the link's SOrder and SlipNumber, then deletes the link. Example: receipt HVOL 10 and
        /// link HVOL 4 leave the receipt at 6. If no receipt row matches, the link is still
        /// deleted.
        /// </summary>
        public void DeleteLnkSRece(string Seib, int BEda)
        {
            SalesLinkLedger Link = new SalesLinkLedger();
            ReceiptTableAccess Rece = new ReceiptTableAccess();

            string s = "select * from " + AppStartup.LnkSTbl + " where " + Database.MakeSeibEStr(Seib, BEda);
            if (Link.GetSQL(s))
            {
                for (; ; )
                {
                    // Only SORDER, SEDA and HVOL are read, which is enough to change HVolume and
                    // post it back.
                    if (Rece.GetSQL("select SORDER,SEDA,HVOL from " + AppStartup.ReceTbl + " where " + Database.MakeSOrderEStr(Link.SOrder, Link.SlipNumber)))
                    {
                        Rece.HVolume -= Link.HVolume;
                        Rece.Post();
                    }
                    Link.Delete();
                    if (Link.Next() == false) break;
                }
            }

        }

        /// <summary>
        /// Returns false only when the top query finds no slip for pOrder/pEda under condition.
        /// Results of the recursive calls are ignored. For each slip it walks the allocation rows
        /// of the slip's order, recurses into child orders, and undoes quantities according to each
        /// row's DoSeiban. After that it deletes or clears the slip itself.
        /// </summary>
        bool ProcessPurchaseOrder(string pOrder, int pEda, decimal volume, string condition, bool deleteSelf, string code, string bumo, string note)
        {
            bool _RetVal = true;

            SlipTable Slip = new SlipTable();
            HikiTable hiki = new HikiTable();


            if (Slip.GetSQL("select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(pOrder, pEda) + " and " + condition))
            {
                for (; ; )
                {
                    // Limits allocation rows to the slip's own Seiban/BEda or to rows whose SEIBAN
                    // is null (through Database.IsNull); rows with DOSEIBAN=0 are accepted
                    // regardless.
                    string e = "(" + Database.MakeSeibEStr(Slip.Seiban, Slip.BEda) + " or " + Database.IsNull("SEIBAN", false) + ")";
                    if (hiki.GetSQL("select HID,PORDER,PEDA,CODE,TJITU,KVOL,IPORDER,IEDA,IBUN,FROMPS,SEIBAN,BEDA,DOSEIBAN,DORIREKIKO from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(Slip.POrder, Slip.ProcessBranch) + " and (DOSEIBAN=0 or " + e + ")"))
                    {
                        for (; ; )
                        {
                            // e is rebuilt from the allocation row's own Seiban, so the child
                            // slips reached by the recursive call are filtered to that Seiban or
                            // to an unset one.
                            e = "(" + Database.MakeSeibEStr(hiki.Seiban, hiki.BEda) + " or " + Database.IsNull("SEIBAN", false) + ")";
                            // Every row except DoSeiban 4 is followed into its child order
                            // (iPOrder/iEda) with deleteSelf true, so the child's slips can be
                            // removed. DoSeiban 4 rows are handled by the Seiban table update
                            // below.
                            if (TextExtensions.NotIn(hiki.DoSeiban, 4))
                            {
                                ProcessPurchaseOrder(hiki.iPOrder, hiki.iEda, hiki.KeyVolume, e, true, code, bumo, note);
                            }
                            // For the fb set, the HAct rows of the slip's order are removed, and
                            // only the part of the child slip's HVOL not yet fulfilled is
                            // released. Example: KeyVolume 10 with ActualQuantity 3 gives num 7,
                            // so HVOL drops by 7 and the slip loses its Seiban. When num is zero
                            // or negative, nothing is released.
                            if (TextExtensions.In(hiki.DoSeiban, AppGlobals.fb_SeibanSet))
                            {
                                Database.ExeSQL("delete " + AppStartup.HActTbl + " where " + Database.MakePOrderEStr(Slip.POrder, Slip.ProcessBranch));
                                decimal num = hiki.KeyVolume - hiki.ActualQuantity;
                                if (num > 0)
                                {
                                    // The update only hits the child slip while it still carries
                                    // this allocation row's Seiban/BEda, so a slip that has
                                    // already been moved to another Seiban is left alone.
                                    Database.ExeSQL("update " + AppStartup.SlipTbl + " set HVOL=HVOL-" + num.ToString() + Database.SetInputDate(false) + ",SEIBAN='',BEDA=0 where " + Database.MakePOrderEKStr(hiki.iPOrder, hiki.iEda, 0) + " and " + Database.MakeSeibEStr(hiki.Seiban, hiki.BEda));
                                }
                            }
                            else if (TextExtensions.In(hiki.DoSeiban, 4))
                            {
                                // DoSeiban 4 rows release their full KeyVolume from the Seiban row
                                // that the child slip points to, rather than from the slip.
                                SlipTable s = new SlipTable();
                                if (s.GetSQL("select SEIBAN,BEDA from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(hiki.iPOrder, hiki.iEda, 0)))
                                {
                                    Database.ExeSQL("update " + AppStartup.SeibTbl + " set HVOL=HVOL-" + hiki.KeyVolume.ToString() + Database.SetInputDate(false) + " where " + Database.MakeSeibEStr(s.Seiban, s.BEda));
                                }
                            }
                            // A row in the f0 set with DoSeiban 1 is kept but detached from its
                            // Seiban. When DoRirekiKo is 0, its IP fields and fromPS are also
                            // cleared before posting.
                            if (TextExtensions.In(hiki.DoSeiban, AppGlobals.f0_SeibanSet) && TextExtensions.In(hiki.DoSeiban, 1))
                            {
                                hiki.Seiban = "";
                                hiki.BEda = 0;
                                if (TextExtensions.In(hiki.DoRirekiKo, 0))
                                {
                                    hiki.ClearIP();
                                    hiki.fromPS = "";
                                }
                                hiki.Post();
                            }
                            // When the parent slip has DoSeiban 2, the allocation row is deleted
                            // by HID. This happens after any Post above, so the delete is the last
                            // change made to that row.
                            if (TextExtensions.In(Slip.DoSeiban, 2))
                            {
                                Database.ExeSQL("delete " + AppStartup.HikiTbl + " where HID=" + hiki.HID.ToString());
                            }
                            if (hiki.Next() == false) break;
                        }
                    }
                    // For DoSeiban 2 slips, MentSeikVol is called with the negated KeyVolume to
                    // reverse the slip's quantity. The slip and its SAct rows are deleted when
                    // deleteSelf is set or the row's order/branch differs from pOrder/pEda.
                    if (TextExtensions.In(Slip.DoSeiban, 2))
                    {
                        SlipService.MentSeikVol(Slip.Code, Slip.Bumo, Slip.NextBumo, 0, -Slip.KeyVolume, Slip.NDate);
                        if (deleteSelf || Slip.POrder != pOrder || Slip.ProcessBranch != pEda)
                        {
                            Database.ExeSQL("delete " + AppStartup.SActTbl + " where " + Database.MakePOrderEStr(Slip.POrder, Slip.ProcessBranch));
                            Database.ExeSQL("delete " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(Slip.POrder, Slip.ProcessBranch));
                        }
                    }
                    else if (TextExtensions.In(Slip.DoSeiban, 1))
                    {
                        // DoSeiban 1 slips stay in place and only lose their Seiban.
                        Slip.ClearSeib();
                        Slip.Post();
                    }


                    if (Slip.Next() == false) break;
                }
            }
            else
            {
                _RetVal = false;
            }

            return _RetVal;
        }

        /// <summary>
        /// Sums JITU0 of LnkA rows that reach this Seiban through both a sales link (SORDER/SEDA)
        /// and a purchase link whose PORDER/PEDA equal the LnkA row's IPORDER/IEDA. Any positive
        /// total calls Err.Exit. DeleteSeib calls it before any link is touched.
        /// </summary>
        public void CheckShipped(string Seiban, int BEda)
        {
            if (0m < Database.GetDcm("Select sum(ra.JITU0) from " + AppStartup.LnkATbl + " ra," + AppStartup.LnkPTbl + " p, " + AppStartup.LnkSTbl + " s \r\nwhere ra.SORDER = s.SORDER and ra.SEDA=s.SEDA and " + Database.MakeSeibEStr(Seiban, BEda, "s") + " and s.SEIBAN = p.SEIBAN and p.PORDER = ra.IPORDER and p.PEDA = ra.IEDA"))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(43532));
            }
        }

        /// <summary>
        /// Refuses three cases before changing anything: deleting itself while HVolume is positive,
        /// keeping itself with DoSeiban 4 and a positive HVolume, and HLevel 3. It then walks every
        /// purchase link of the Seiban. Each link except the placeholder order gets its slip
        /// recomputed and passed to MentSeibSons, and every link is deleted afterwards. With
        /// DelSelf, the Seiban's KVol is finally reported to MentSeibSeik as zero.
        /// </summary>
        public void DeleteSeib(SeibanTable bd, TSeibShoriMode Mode, bool DelSelf)
        {
            if (DelSelf && bd.HVolume > 0m)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(37404) + "\r\n" + MessageTranslator.TransMsg(37405));
                return;
            }
            if (!DelSelf && bd.DoSeiban == 4 && bd.HVolume > 0m)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(46472) + "\r\n" + MessageTranslator.TransMsg(46473));
                return;
            }
            if (bd.HLevel == 3)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(36711) + "\r\n" + MessageTranslator.TransMsg(37406) + "\r\n" + MessageTranslator.TransMsg(37407));
                return;
            }
            PurchaseLinkLedger purchaseLink = new PurchaseLinkLedger();
            SlipTable pd = new SlipTable();
            string text = "";
            // mode stays None2 unless a slip's whole KVol is released (All) or the slip's own
            // Seiban is cleared with nothing left (Full2). It is declared outside the loop, so a
            // value set for one link carries over to later links.
            TKaijyoMode mode = TKaijyoMode.None2;

            AppStartup.Log.Write(-1, MessageTranslator.TransMsg(33508), "", MessageTranslator.TransMsg(2312) + bd.Seiban + " " + MessageTranslator.TransMsg(56) + bd.BEda.ToString(), false);


            CheckShipped(bd.Seiban, bd.BEda);
            //指示対象のリンクオーダー情報の抜出
            if (purchaseLink.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(bd.Seiban, bd.BEda)))
            {
                AppStartup.Counter.Start(MessageTranslator.TransMsg(43234) + "\r\n" + MessageTranslator.TransMsg(39138), purchaseLink.RecordCount, "", true);
                for (; ; )
                {
                    AppStartup.Counter.Count();
                    // Links under the unallocated placeholder order (lastPurchaseOrder) have no
                    // slip, so they are only deleted.
                    if (purchaseLink.POrder != lastPurchaseOrder)
                    {
                        // Each non-placeholder link must have its slip joined to the item row on
                        // CODE and BUMO; if not, Err.Exit is called with the Seiban and order in
                        // the message.
                        if (!pd.GetSQL("select s.*,i.LOTS,i.LOTS2,i.LOTH,i.DKAKU,i.FURYOU from " + AppStartup.SlipTbl + " s," + AppStartup.ItemTbl + " i where " + Database.MakePOrderEKStr(purchaseLink.POrder, purchaseLink.ProcessBranch, 0, "s") + " and i.CODE=s.CODE and i.BUMO=s.BUMO"))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(34119) + "\r\n" + MessageTranslator.TransMsg(2312) + purchaseLink.Seiban + MessageTranslator.TransMsg(2) + purchaseLink.BEda.ToString() + MessageTranslator.TransMsg(6) + purchaseLink.POrder + MessageTranslator.TransMsg(2) + purchaseLink.ProcessBranch.ToString() + " ");
                        }
                        isProcessing = true;
                        //●対象スリップ情報の抜出
                        TSlipRc pdall;
                        // pdall holds the slip values as read, and pdp starts from pdall with HVol
                        // reduced by this link's quantity. Example: slip HVol 10 and link HVolume
                        // 4 give pdp.HVol 6.
                        TSlipRc pdp;
                        pdall = pd.All;
                        pdp = pdall;
                        pdp.HVol = pdp.HVol - purchaseLink.HVolume;
                        // answer is reset for each link, so the pick dialog below can appear once
                        // per link. Its value is then passed by ref into MentSeibSons.
                        DialogButton answer = DialogButton.OK;
                        // When a bs-set slip has no allocation left, its KVol is cut to the
                        // quantity already delivered. ConfirmLotProcessing is called first when
                        // something was delivered and PSumi is not "Q".
                        if (TextExtensions.In(pdp.DoSeiban, AppGlobals.bs_SeibanSet) && pdp.HVol == 0m)
                        {
                            decimal num = GetDeliveredTotal(pdp);
                            if (num > 0m && pdp.PSumi != "Q")
                            {
                                ConfirmLotProcessing(pdp, Mode);
                            }
                            // For pick parents that have pick rows but no PAct rows, the user
                            // chooses among three buttons. Abort calls CancelProc. Any answer
                            // other than Jikkou keeps the full KVol instead of the delivered
                            // total.
                            if (TextExtensions.In(pdp.PickKu, AppGlobals.PickOyaSet))
                            {
                                DataRowEditor pick = new DataRowEditor();
                                if (pick.GetSQL("select KVOL from " + AppStartup.PickTbl + " a where " + Database.MakePOrderEStr(purchaseLink.POrder, purchaseLink.ProcessBranch) + " "))
                                {
                                    bool str = Database.ExistsSQL("select JITU0 from " + AppStartup.PActTbl + " a where " + Database.MakePOrderEStr(purchaseLink.POrder, purchaseLink.ProcessBranch) + " ");
                                    if (!str && answer == DialogButton.OK)
                                    {
                                        answer = Util.MsgDlgManual(MessageTranslator.TransMsg(42704), new DialogButton[]
                                        {
                                            DialogButton.Jikkou,
                                            DialogButton.Yes,
                                            DialogButton.Abort
                                        });
                                    }
                                    if (answer == DialogButton.Abort)
                                    {
                                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(42331));
                                    }
                                    if (answer != DialogButton.Jikkou)
                                    {
                                        num = pdp.KVol;
                                    }
                                }
                            }
                            // Example: KVol 10 with 10 delivered gives mode All. With 6 delivered,
                            // pdp.KVol becomes 6 and mode is left as it was.
                            if (pdall.KVol == num)
                            {
                                mode = TKaijyoMode.All;
                            }
                            pdp.KVol = num;
                            text = cNull;
                        }
                        else if (pdp.Seiban == purchaseLink.Seiban && pdp.BEda == purchaseLink.BEda)
                        {
                            if (pdp.HVol > 0m)
                            {
                                PurchaseLinkLedger otherLink = new PurchaseLinkLedger();
                                if (otherLink.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakePOrderEStr(pdp.POrder, pdp.PEda) + " and (" + AppStartup.LedgerDb.NotEqOrNull("PORDER", Database.MojiIns("Mihikiate")) + " and (" + AppStartup.LedgerDb.NotEqOrNull("SEIBAN", Database.MojiIns(pdp.Seiban)) + " or " + AppStartup.LedgerDb.NotEqOrNull("BEDA", pdp.BEda.ToString()) + "))"))
                                {
                                    text = otherLink.Seiban;
                                    pdp.Seiban = otherLink.Seiban;
                                    pdp.BEda = otherLink.BEda;
                                }
                                else
                                {
                                    HikiTable hiki = new HikiTable();
                                    if (hiki.GetSQL("select SEIBAN,BEDA from " + AppStartup.HikiTbl + " where " + Database.MakeIPOrderEStr(pdp.POrder, pdp.PEda) + " and " + Database.IsNotNull("SEIBAN", false) + " and (" + AppStartup.LedgerDb.NotEqOrNull("SEIBAN", Database.MojiIns(pdp.Seiban)) + " or " + AppStartup.LedgerDb.NotEqOrNull("BEDA", pdp.BEda.ToString()) + ") order by NDATE"))
                                    {
                                        text = hiki.Seiban;
                                        pdp.Seiban = hiki.Seiban;
                                        pdp.BEda = hiki.BEda;
                                    }
                                    else
                                    {
                                        text = MessageTranslator.TransMsg(39778);
                                        pdp.Seiban = text;
                                        pdp.BEda = 0;
                                    }
                                }
                            }
                            else
                            {
                                // A slip with nothing left allocated loses its Seiban entirely,
                                // and mode becomes Full2.
                                pdp.ClearSeib();
                                text = cNull;
                                mode = TKaijyoMode.Full2;
                            }
                        }
                        // Both lists are emptied before each MentSeibSons call, so entries from
                        // the previous link do not carry over.
                        ClearedSlip.Clear();
                        SeibHKuList.Clear();
                        string text2 = "";
                        MentSeibInLoop ment = new MentSeibInLoop(false, true);
                        // The flag pdall.KVol > pdp.KVol tells MentSeibSons whether the slip's
                        // KVol was reduced above. The original Seiban/BEda from pdall is passed
                        // separately from the reassigned one in pdp.
                        MentSeibSons(pd, pdall, pdp, pdall.Seiban, pdall.BEda, pdall.KVol > pdp.KVol, Mode, mode, ment, ref answer, ref text2, false, text, null, -1m, false, false);
                    }
                    // The link is deleted after its slip is processed, and placeholder links with
                    // no slip are deleted here as well.
                    purchaseLink.Delete();
                    if (purchaseLink.Next() == false) break;
                }
                AppStartup.Counter.Stop();
            }
            if (DelSelf)
            {
                // oldRc and newRc differ only in KVol being zero, so MentSeibSeik receives the
                // removal of the whole Seiban quantity.
                TSeibRc oldRc = bd.All;
                TSeibRc newRc = bd.All;
                newRc.KVol = default(decimal);
                MentSeibSeik(oldRc, newRc);
            }

        }

        // 完了依頼の引当解除
        public void DeleteFinishSeib(SeibanTable sd)
        {
            // Runs ProcessPurchaseOrder for each purchase link of the Seiban, with deleteSelf true
            // and the Seiban/BEda filter. When the Seiban has DoSeiban 4, the link's slip is also
            // reversed in MentSeikVol and deleted. Each link is removed afterwards.
            PurchaseLinkLedger purchaseLink = new PurchaseLinkLedger();
            // Translated label text with the Seiban and BEda, passed to ProcessPurchaseOrder as
            // its note.
            string text = MessageTranslator.TransMsg(2312) + sd.Seiban + MessageTranslator.TransMsg(2) + sd.BEda.ToString();
            bool flag = false;
            if (TextExtensions.In(sd.DoSeiban, 4))
            {
                flag = true;
            }
            string str = Database.MakeSeibEStr(sd.Seiban, sd.BEda);
            if (purchaseLink.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(sd.Seiban, sd.BEda)))
            {
                for (; ; )
                {
                    ProcessPurchaseOrder(purchaseLink.POrder, purchaseLink.ProcessBranch, purchaseLink.HVolume, str, true, defaultCode, defaultBumo, text);
                    if (flag)
                    {
                        SeibanTable slip = new SeibanTable();
                        // The slip columns are read through a SeibanTable reader; only Code, Bumo,
                        // NextBumo, KeyVolume and NDate are used from it.
                        if (slip.GetSQL("select CODE,BUMO,NEXTBUMO,HOKAN,KVOL,NDATE from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(purchaseLink.POrder, purchaseLink.ProcessBranch, 0)))
                        {
                            SlipService.MentSeikVol(slip.Code, slip.Bumo, slip.NextBumo, 0, -slip.KeyVolume, slip.NDate);
                            Database.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(purchaseLink.POrder, purchaseLink.ProcessBranch));
                        }
                    }
                    purchaseLink.Delete();
                    if (purchaseLink.Next() == false)
                    {
                        break;
                    }
                }
            }

        }
        public void DelHiki(string po, int pe)
        {
            // Deletes the allocations supplied by the child order and branch (IPORDER, IEDA).
            Database.ExeSQL("delete from " + AppStartup.HikiTbl + " where IPORDER=" + Database.MojiIns(po) + " and IEDA=" + pe.ToString());
        }

        public void MentTranRece()
        {
        }

        /// <summary>
        /// For each sales link of the original receipt's order, visits the Seiban rows of the
        /// linked Seiban/BEda. HLevel 1 rows whose date is later than the new receipt date either
        /// stop with Err.Exit or take the receipt's date. Other rows can take it after the loop
        /// when the receipt and the Seiban link only to each other.
        /// </summary>
        public void MentSeibanNDateFromRece(TReceRc OrgRc, ReceiptTableAccess receData)
        {
            SalesLinkLedger link = new SalesLinkLedger();
            SeibanTable seiban = new SeibanTable();
            string comment2GaiyoStr = "";

            if (link.GetSQL("select * from " + AppStartup.LnkSTbl + " where SORDER=" + Database.MojiIns(OrgRc.SOrder) + " and SEDA=" + OrgRc.SEda.ToString()))
            {
                for (; ; )
                {
                    if (seiban.GetSQL("select * from " + AppStartup.SeibTbl + " where SEIBAN=" + Database.MojiIns(link.Seiban) + " and BEDA=" + link.BEda.ToString()))
                    {
                        for (; ; )
                        {
                            if (TextExtensions.In(seiban.HLevel, 1))
                            {
                                // CompareTo > 0 means the Seiban is due later than the receipt's
                                // new date.
                                if (seiban.NDate.CompareTo(receData.NDate) > 0)
                                {
                                    if (!ConfigSettings.HikiateAfterNDateRece || (!AppGlobals.TextReadWrite && ConfigSettings.SetSeibNDate && Util.MsgDlg(MessageTranslator.TransMsg(42255) + "\r\n" + MessageTranslator.TransMsg(36430), null)))
                                    {
                                        if (AppGlobals.TextReadWrite && ConfigSettings.HikiateAfterNDateRece)
                                        {
                                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(42256), true);
                                            string text = seiban.Note;
                                            seiban.Note = text + "\r\n" + MessageTranslator.TransMsg(40139) + "\r\n" + MessageTranslator.TransMsg(40140) + OrgRc.SOrder + "/" + OrgRc.SEda.ToString();
                                            seiban.Post();
                                            return;
                                        }
                                        AppStartup.Err.Exit(MessageTranslator.TransMsg(42510));
                                    }
                                    {
                                        // oldRc is captured before NDate changes and newRc after,
                                        // and both go to MentSeibAllSeib. MentSeibSeik then gets
                                        // the record as it stands after Post.
                                        TSeibRc oldRc = seiban.All;
                                        if (ConfigSettings.SetSeibNDate)
                                        {
                                            seiban.NDate = receData.NDate;
                                        }
                                        TSeibRc newRc = seiban.All;
                                        seiban.Post();
                                        MentSeibAllSeib(seiban, oldRc, newRc, ref comment2GaiyoStr, false);
                                        MentSeibSeik(oldRc, seiban.All);

                                    }
                                }
                                else if (OrgRc.NDate != receData.NDate && seiban.NDate.CompareTo(receData.NDate) < 0)
                                {
                                    // A receipt date that moved while the Seiban date is still
                                    // earlier only produces a logged message; nothing is written.
                                    Util.MsgLog(MessageTranslator.TransMsg(36432) + "\r\n" + MessageTranslator.TransMsg(36433) + "\r\n\r\n" + MessageTranslator.TransMsg(2312) + seiban.Seiban + MessageTranslator.TransMsg(36434) + seiban.BEda.ToString());
                                }
                            }
                            if (seiban.Next() == false)
                            {
                                break;
                            }
                        }
                        // Evaluated after the inner loop, on the last Seiban row read. The date is
                        // overwritten only when the receipt has one sales link and that Seiban is
                        // referenced by exactly one sales link, so no other order's date is
                        // affected.
                        if (TextExtensions.In(seiban.HLevel, 0, 6) && ConfigSettings.ModSeibanNDate && link.Table.Rows.Count == 1)
                        {
                            if (Database.GetInt(" select count(SEIBAN) from " + AppStartup.LnkSTbl + " where SEIBAN= " + Database.MojiIns(seiban.Seiban) + " and BEDA= " + seiban.BEda.ToString()) == 1)
                            {
                                TSeibRc oldRc = seiban.All;
                                seiban.NDate = receData.NDate;
                                TSeibRc newRc = seiban.All;
                                seiban.Post();
                                MentSeibSeik(oldRc, newRc);
                            }
                        }
                    }
                    if (link.Next() == false)
                    {
                        break;
                    }
                }
            }

        }
        /// <summary>
        /// Spreads RActRc.Jitu0 over Seiban rows of the same Code that still have free quantity
        /// (KVOL&gt;HVOL), earliest NDATE first. Each Seiban row visited gets one sales link row.
        /// Returns true when all of it was placed. Example: 10 over free quantities 4 and 8 inserts
        /// links of 4 and 6, leaving tmp at 0. With only 4 free, tmp stays at 6 and the result is
        /// false.
        /// </summary>
        public bool HikiateFromExceptRAct(SalesLinkLedger LnkSData, PurchaseLinkLedger LnkPData, SeibanTable bd, TRActRc RActRc, out decimal tmp, out string POrder, out int PEda)
        {
            decimal minFree;
            decimal free = minFree = default(decimal);
            tmp = RActRc.Jitu0;
            POrder = "";
            PEda = 0;
            if (bd.GetSQL("select SEIBAN,BEDA,KVOL,HVOL,SORDER,SEDA from " + AppStartup.SeibTbl + " where CODE=" + Database.MojiIns(RActRc.Code) + " and KVOL>HVOL order by NDATE"))
            {
                LinkSRow linkRow = default(LinkSRow);
                linkRow.SOrder = RActRc.SOrder;
                linkRow.SEda = RActRc.SEda;
                do
                {
                    linkRow.Seiban = bd.Seiban;
                    linkRow.BEda = bd.BEda;
                    free = bd.KeyVolume - bd.HVolume;
                    // minFree is not changed in the loop, so POrder/PEda end up from the last
                    // visited row with positive free quantity that has a purchase link.
                    if (minFree < free)
                    {
                        if (LnkPData.GetSQL("select PORDER,PEDA from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(bd.Seiban, bd.BEda)))
                        {
                            POrder = LnkPData.POrder;
                            PEda = LnkPData.ProcessBranch;
                        }
                    }
                    if (tmp > free)
                    {
                        linkRow.HVol = free;
                        LnkSData.Insert(linkRow);
                        bd.HVolume = bd.KeyVolume;
                        tmp -= free;
                    }
                    else
                    {
                        linkRow.HVol = tmp;
                        LnkSData.Insert(linkRow);
                        bd.HVolume += tmp;
                        tmp = default(decimal);
                    }
                    // A Seiban without a sales order takes the receipt's SOrder/SEda; one that
                    // already has an order keeps it.
                    if (TextExtensions.isNull(bd.SOrder))
                    {
                        bd.SOrder = RActRc.SOrder;
                        bd.SlipNumber = RActRc.SEda;
                    }
                    bd.Post();
                }
                while (tmp > 0 && bd.Next());
            }
            return tmp == 0m;
        }

        /// <summary>
        /// Applies a quantity change sa to a receipt's allocations: a positive sa removes quantity,
        /// a negative one adds it. LnkA rows of the receipt line are walked newest RAID first. For
        /// each, it checks the child order's stock, adjusts the purchase link, Seiban, receipt,
        /// sales link, allocation row and slip tied to Seibans keyed by the receipt order, and then
        /// applies what remains of sa to other sales links. The receipt is deleted or updated at
        /// the end.
        /// </summary>
        public void MentHikiAteExceptRAct_New(TRActRc RActRc, ref decimal sa)
        {
            decimal amount = sa;
            SalesLinkLedger lnk = new SalesLinkLedger();
            SeibanTable sbd = new SeibanTable();
            ReceiptTableAccess rec = new ReceiptTableAccess();
            PurchaseLinkLedger pln = new PurchaseLinkLedger();
            LnkATable ln = new LnkATable();
            if (!rec.GetSQL(" select SORDER,SEDA,CVOL,KVOL,TJITU,HVOL from " + AppStartup.ReceTbl + " where " + Database.MakeSOrderEStr(RActRc.SOrder, RActRc.SEda)))
            {
                return;
            }
            if (ln.GetSQL("select * from " + AppStartup.LnkATbl + " where " + Database.MakeSOrderEBStr(RActRc.SOrder, RActRc.SEda, RActRc.Bun) + " order by RAID desc"))
            {
                do
                {
                    // Free stock of the child order is computed as PAct plus SAct remaining
                    // (JITU0-HAIKI less TUVOL+KARIUVOL), less the sales-link quantity found
                    // through its purchase links. If adding sa makes it negative, CancelProc is
                    // called.
                    if (Database.GetDcm(" select ( JITU0- HAIKI)-( TUVOL+ KARIUVOL) as ZAN from " + AppStartup.PActTbl + " where ( JITU0- HAIKI)>( TUVOL + KARIUVOL) and   CODE=" + Database.MojiIns(RActRc.Code) + " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) ) and   HOKAN=" + Database.MojiIns(RActRc.Hokan) + " and " + Database.MakePOrderEStr(ln.iPOrder, ln.iEda)) + Database.GetDcm(" select ( JITU0- HAIKI)-( TUVOL+ KARIUVOL) as ZAN from " + AppStartup.SActTbl + " where ( JITU0- HAIKI)>( TUVOL+ KARIUVOL) and  KBAN=0  and ( AKUBU=N'I' or  AKUBU=N'J' or  AKUBU=N'K' or  AKUBU=N'L' or  AKUBU=N'T' or  AKUBU=N'Z' or  AKUBU=N'Q') and   CODE=" + Database.MojiIns(RActRc.Code) + " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) ) and   HOKAN=" + Database.MojiIns(RActRc.Hokan) + " and " + Database.MakePOrderEStr(ln.iPOrder, ln.iEda)) - Database.GetDcm(" select SUM(ls.HVOL) from " + AppStartup.LnkSTbl + " ls, " + AppStartup.LnkPTbl + " lp where not exists( select lp2.PORDER from " + AppStartup.LnkPTbl + " lp2 where lp.PORDER = lp2.PORDER and lp.PEDA = lp2.PEDA and lp.SEIBAN = lp2.SEIBAN and lp.BEDA = lp2.BEDA and " + Database.MakePOrderEStr(ln.iPOrder, ln.iEda, "lp2") + " )  and  " + Database.MakePOrderEStr(ln.iPOrder, ln.iEda, "lp") + " and ls.SEIBAN = lp.SEIBAN and lp.BEDA = ls.BEDA") + sa < 0m)
                    {
                        AppStartup.Err.CancelProc(MessageTranslator.TransMsg(41011));
                    }
                    // Looks up the purchase link and Seiban whose Seiban/BEda equal the receipt's
                    // SOrder/SEda, meaning the Seiban is keyed by the receipt order itself.
                    if (pln.GetSQL(" select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(RActRc.SOrder, RActRc.SEda) + " and " + Database.MakePOrderEStr(ln.iPOrder, ln.iEda)))
                    {
                        if (sbd.GetSQL(" select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(RActRc.SOrder, RActRc.SEda) + "  "))
                        {
                            // amount is taken by Util.Small from sa and the link's HVolume. It is
                            // then removed from the Seiban's HVolume and from four receipt
                            // quantities. HLevel 3 Seibans keep their link quantity and KeyVolume.
                            amount = Util.Small(sa, pln.HVolume);
                            if (sbd.HLevel != 3)
                            {
                                pln.HVolume -= amount;
                                sbd.KeyVolume -= amount;
                            }
                            sbd.HVolume -= amount;
                            rec.KeyVolume -= amount;
                            rec.CaseVolume -= amount;
                            rec.HVolume -= amount;
                            rec.ActualQuantity -= amount;
                            if (lnk.GetSQL(" select * from " + AppStartup.LnkSTbl + " where " + Database.MakeSeibEStr(RActRc.SOrder, RActRc.SEda) + " and " + Database.MakeSOrderEStr(RActRc.SOrder, RActRc.SEda)))
                            {
                                lnk.HVolume -= amount;
                                if (lnk.HVolume > 0m)
                                {
                                    lnk.Update(false, "", false, true);
                                }
                                else
                                {
                                    lnk.Delete();
                                }
                            }
                            HikiTable hiki = new HikiTable();
                            // Once the purchase link is empty, the matching allocation row for
                            // this parent code loses its Seiban. The child slip is also detached
                            // below.
                            if (pln.HVolume == 0m)
                            {
                                if (hiki.GetSQL(" select * from " + AppStartup.HikiTbl + " where " + Database.MakePOrderEStr(ln.iPOrder, ln.iEda) + " and OYACODE= " + Database.MojiIns(RActRc.Code) + " and SEIBAN = " + Database.MojiIns(RActRc.SOrder) + " and BEDA = " + RActRc.SEda.ToString()))
                                {
                                    hiki.Seiban = "";
                                    hiki.BEda = 0;
                                    hiki.Update(false, "", false, true);
                                }
                            }
                            SlipTable slip = new SlipTable();
                            if (sbd.HLevel != 3)
                            {
                                if (slip.GetSQL(" select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(ln.iPOrder, ln.iEda, 0)))
                                {
                                    slip.HVolume -= amount;
                                    if (pln.HVolume == 0m)
                                    {
                                        slip.Seiban = "";
                                        slip.BEda = 0;
                                    }
                                    slip.Update(false, "", false, true);
                                }
                            }
                        }
                        // Whatever amount was applied is taken from sa before the sales-link pass
                        // below uses the rest.
                        sa -= amount;
                        // An emptied link is deleted only when the Seiban is not HLevel 3;
                        // otherwise it is written back.
                        if (pln.HVolume > 0m)
                        {
                            pln.Update(false, "", false, true);
                        }
                        else if (sbd.HLevel != 3)
                        {
                            pln.Delete();
                        }
                        if (sbd.ExistRecord)
                        {
                            if (sbd.KeyVolume > 0m)
                            {
                                sbd.Update(false, "", false, true);
                            }
                            else if (sbd.HLevel != 3)
                            {
                                sbd.Delete();
                            }
                        }
                    }
                    // Any sa still left is spread over the receipt's sales links whose Seiban is
                    // supplied by this child order. The loop stops as soon as sa reaches zero.
                    if (lnk.GetSQL("select s.* from " + AppStartup.LnkSTbl + " s, " + AppStartup.LnkPTbl + " p where " + Database.MakeSOrderEStr(RActRc.SOrder, RActRc.SEda, "s") + " and s.SEIBAN = p.SEIBAN and s.BEDA = p.BEDA  and " + Database.MakePOrderEStr(ln.iPOrder, ln.iEda, "p")))
                    {
                        do
                        {
                            if (sbd.GetSQL("select * from " + AppStartup.SeibTbl + " where " + Database.MakeSeibEStr(lnk.Seiban, lnk.BEda)))
                            {
                                // When sa is smaller in size than the allocation, the whole change
                                // is applied here, in either sign. Otherwise a positive sa uses up
                                // this allocation, and a negative one fills the free quantity up
                                // to KVOL, taking no more than sa needs.
                                if (sbd.HVolume > Math.Abs(sa))
                                {
                                    // Example: HVolume 5 and sa 2 leave HVolume 3 and sa 0. With
                                    // sa 8, the second branch empties the allocation and leaves sa
                                    // 3 for the next link.
                                    sbd.HVolume -= sa;
                                    lnk.HVolume -= sa;
                                    rec.CaseVolume -= sa;
                                    rec.KeyVolume -= sa;
                                    rec.HVolume -= sa;
                                    rec.ActualQuantity -= sa;
                                    sa = default(decimal);
                                }
                                else if (sa > 0m)
                                {
                                    lnk.HVolume -= sbd.HVolume;
                                    rec.CaseVolume -= sbd.HVolume;
                                    rec.KeyVolume -= sbd.HVolume;
                                    rec.HVolume -= sbd.HVolume;
                                    rec.ActualQuantity -= sbd.HVolume;
                                    sa -= sbd.HVolume;
                                    sbd.HVolume = 0m;
                                }
                                else
                                {
                                    decimal free = Util.Small(sbd.KeyVolume - sbd.HVolume, -sa);
                                    lnk.HVolume += free;
                                    rec.CaseVolume += free;
                                    rec.KeyVolume += free;
                                    rec.HVolume += free;
                                    rec.ActualQuantity += free;
                                    sa += free;
                                    sbd.HVolume += free;
                                }
                                sbd.Post();
                            }
                            if (lnk.HVolume <= 0m)
                            {
                                lnk.Delete();
                            }
                            else
                            {
                                lnk.Update(false, "", false, true);
                            }
                            // Only the Seiban keyed by the receipt order itself is deleted when
                            // emptied, and never at HLevel 3.
                            if (sbd.HVolume <= 0m && sbd.Seiban == RActRc.SOrder && sbd.BEda == RActRc.SEda && sbd.HLevel != 3)
                            {
                                sbd.Delete();
                            }
                        }
                        while (sa != 0m && lnk.Next());
                    }
                }
                while (ln.Next());
                // Runs after all LnkA rows. A receipt whose KeyVolume fell to zero or below is
                // deleted; otherwise all of its changed quantities are written in one update.
                if (rec.KeyVolume <= 0m)
                {
                    rec.Delete();
                    return;
                }
                rec.Update(false, "", false, true);
            }
        }
    }
}
