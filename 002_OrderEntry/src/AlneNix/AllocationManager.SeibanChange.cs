/*
 * Allocates order slips to a seiban and keeps quantities consistent when a seiban record changes.
 * Tenkai links a new slip to a parent's seiban and runs the recursive expansion in
 * SeibanTenkaiSons. MentSeibSeik moves a seiban's quantity between the month columns of its
 * SKUBU=15 row in the SEIK table. MentSeibAllSeib spreads a change in seiban quantity or date
 * first over the purchase link rows, then over each linked slip, and passes each adjusted slip to
 * MentSeibSons. It shares instance state such as lastPurchaseOrder, isProcessing and the
 * ClearedSlip and SeibHKuList lists, and it brackets long work with AppStartup.Counter Start/Stop.
 */
using System;

namespace AlneNix
{
    public partial class AllocationManager
    {
        /// <summary>
        /// Expands NewSlipRc under OyaRc's seiban by handing both to SeibanTenkaiSons at level 0 in
        /// NormalSeibanTenkai mode. It returns true only when that call counts at least one
        /// converted slip in convSlipCount. NewSlipRc and ErrMsg are ref parameters, so the seiban
        /// fields set here and any message written during the expansion reach the caller.
        /// </summary>
        public bool Tenkai(TSlipRc OyaRc, ref TSlipRc NewSlipRc, ref String ErrMsg, bool IsPInpt = false, decimal OyaKouki = -1, string NoKanriOyaCode = "", bool IsDragDrop = false)
        {
            SlipTable SlipData;
            HikiTable HeadData;
            ProjectTable NishouData;

            SlipData = new SlipTable();
            HeadData = new HikiTable();
            NishouData = null;


            // The new slip takes the parent's seiban and branch so the expansion files it under
            // the same seiban.
            NewSlipRc.Seiban = OyaRc.Seiban;
            NewSlipRc.BEda = OyaRc.BEda;
            // On a normal expansion the slip's allocated volume is set equal to its key volume. A
            // drag-drop keeps the HVol it already carries.
            if (IsDragDrop == false)
                NewSlipRc.HVol = NewSlipRc.KVol;

            // The parts-memory record links parent code to child code at a usage of 1 per unit.
            // When NoKanriOyaCode is given, it replaces the parent code.
            TPrtsMemoryRc prtsMemRc;
            prtsMemRc = new TPrtsMemoryRc();
            prtsMemRc.Code = OyaRc.Code;
            prtsMemRc.KCode = NewSlipRc.Code;
            prtsMemRc.Usage = Convert.ToDecimal(1);
            if (TextExtensions.isNotNull(NoKanriOyaCode))
                prtsMemRc.Code = NoKanriOyaCode;
            //工番ドラッグの場合は注残数のみ変更する
            if (IsDragDrop)
                OyaRc.KVol = NewSlipRc.HVol;
            else
            OyaRc.KVol = NewSlipRc.KVol;
            int convSlipCount = 0;

            // The progress counter is started before the recursive expansion and stopped right
            // after it returns.
            AppStartup.Counter.Start(MessageTranslator.TransMsg(35906), ProgressCounterForm.DefMax, "", true);

            SeibanTenkaiSons(0, SlipData, HeadData, NishouData, OyaRc.Seiban, OyaRc.BEda, OyaRc, prtsMemRc, "", ref convSlipCount,
                NewSlipRc, ref ErrMsg, null, IsPInpt, TSeibanTenkaiMode.NormalSeibanTenkai, false, false, OyaKouki, true);

            AppStartup.Counter.Stop();

            // The success test counts converted slips, not errors. A run that leaves convSlipCount
            // at 0 returns false even when ErrMsg is still empty.
            return convSlipCount > 0;
        }

        /// <summary>
        /// Builds a multi-line dialog text. It joins translated headings, the slip's
        /// code/order/branch, the two conflicting seiban/branch pairs, and a settings hint for the
        /// ChangeOtherSeiban option.
        /// </summary>
        private string BuildConflictMessage(string code, string pOrder, int pEda, string seiban, int bEda, string otherSeiban, int otherBEda)
        {
            string message = MessageTranslator.TransMsg(39829) + "\r\n" + MessageTranslator.TransMsg(39830) + "\r\n" + MessageTranslator.TransMsg(33672) + "\r\n" + AppStartup.LedgerDb.MakeCodePOrderEMsg(code, pOrder, pEda) + "\r\n" + MessageTranslator.TransMsg(39974) + AppStartup.LedgerDb.MakeSeibEMsg(seiban, bEda) + MessageTranslator.TransMsg(39975) + AppStartup.LedgerDb.MakeSeibEMsg(otherSeiban, otherBEda) + "\r\n\r\n" + Util.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(33673), AppStartup.Pipeline.ChangeOtherSeiban, true);
            return message;
        }

        /// <summary>
        /// Copies the seiban's date, key volume, department, option and hand fields onto a slip
        /// record passed by ref. It is used when the slip's DoSeiban value is in bs_SeibanSet.
        /// </summary>
        private void CopySlipHeaderFields(TSeibRc seibRc, ref TSlipRc slipRc)
        {
            slipRc.NDate = seibRc.NDate;
            slipRc.KVol = seibRc.KVol;
            slipRc.Bumo = seibRc.Bumo;
            slipRc.Opt = seibRc.Opt;
            slipRc.Hand = seibRc.Hand;
        }

        /// <summary>
        /// Delegates with a freshly constructed TSeibRc as the original. Which branch of
        /// MentSeibSeik runs depends on how its isNull check sees that record's Seiban.
        /// </summary>
        public void MentSeibSeikNewRecord(TSeibRc NewSeibRc)
        {
            MentSeibSeik(new TSeibRc(), NewSeibRc);
        }

        /// <summary>
        /// Keeps the monthly PV columns of the item's SKUBU=15 row in step with a seiban's KVol and
        /// NDate. CaleFindNr maps a date to a month index i, and the column name is built as "PV" +
        /// i. For example, a date in month 4 with KVol 12 produces "PV4=PV4 + 12".
        /// </summary>
        public void MentSeibSeik(TSeibRc OrgSeibRc, TSeibRc NewSeibRc)
        {
            bool bIsNoFind;
            int iMonth;
            TSeikRc rSeik;

            // Nothing is recorded when GetProjOnly reports 1 or 3 for the code, or when the code
            // has no row in the head table.
            if (TextExtensions.In(Database.GetProjOnly(NewSeibRc.Code), new int[] { 1, 3 }) || !Database.ExistsSQL("select CODE from " + AppStartup.HeadTbl + " where CODE=" + Database.MojiIns(NewSeibRc.Code)))
                return;

            // With no original seiban the quantity is only added. There is nothing to subtract
            // from an earlier month.
            if (TextExtensions.isNull(OrgSeibRc.Seiban))
            {
                iMonth = Util.CaleFindNr(NewSeibRc.NDate, -1, out bIsNoFind);
                // A month index below 1, or bIsNoFind being false, leaves the table untouched.
                // This guard keeps the built column name from being PV0 or a negative index.
                if (iMonth < 1 || !bIsNoFind)
                    return;
                else if (Database.ExistsSQL("select * from " + AppStartup.SeikTbl + " where CODE=" + Database.MojiIns(NewSeibRc.Code) + " and BUMO=" + Database.MojiIns(NewSeibRc.Bumo) + " and SKUBU=15"))
                    Database.ExeSQL("update " + AppStartup.SeikTbl + " set PV" + iMonth + "=PV" + iMonth + " + " + Database.KakkoF(NewSeibRc.KVol) + Database.SetInputDate(false) + " where CODE=" + Database.MojiIns(NewSeibRc.Code) + " and BUMO=" + Database.MojiIns(NewSeibRc.Bumo) + " and SKUBU=15");
                else
                {
                    // When no SKUBU=15 row exists for the code and department, a new one is
                    // inserted. Only the target month holds the volume, and NextBumo is set to
                    // NotNextBumo.
                    SeikTable seikTable = new SeikTable();
                    rSeik = new TSeikRc(0);
                    rSeik.Code = NewSeibRc.Code;
                    rSeik.Bumo = NewSeibRc.Bumo;
                    rSeik.NextBumo = AppGlobals.NotNextBumo;
                    rSeik.SKubu = 15;
                    rSeik.PV[iMonth] = NewSeibRc.KVol;

                    seikTable.Insert(rSeik);
                }
            }

            else
            {
                // An edit reverses the old contribution and applies the new one. For example,
                // original month 3 with KVol 10 and new month 4 with KVol 12 gives PV3 -= 10 and
                // then PV4 += 12. The same month and changed volume nets out the same way across
                // the two statements.
                int iMonth1 = Util.CaleFindNr(OrgSeibRc.NDate, -1, out bIsNoFind);
                if (iMonth1 >= 1 & bIsNoFind)
                    Database.ExeSQL("update " + AppStartup.SeikTbl + " set PV" + iMonth1 + "=PV" + iMonth1 + " - " + Database.KakkoF(OrgSeibRc.KVol) + Database.SetInputDate(false) + " where CODE=" + Database.MojiIns(OrgSeibRc.Code) + " and BUMO=" + Database.MojiIns(OrgSeibRc.Bumo) + " and SKUBU=15");

                // Unlike the no-original path, no row is inserted here. An UPDATE that matches no
                // row changes nothing.
                int iMonth2 = Util.CaleFindNr(NewSeibRc.NDate, -1, out bIsNoFind);
                if (iMonth2 >= 1 & bIsNoFind)
                    Database.ExeSQL("update " + AppStartup.SeikTbl + " set PV" + iMonth2 + "=PV" + iMonth2 + " + " + Database.KakkoF(NewSeibRc.KVol) + Database.SetInputDate(false) + " where CODE=" + Database.MojiIns(NewSeibRc.Code) + " and BUMO=" + Database.MojiIns(NewSeibRc.Bumo) + " and SKUBU=15");
            }
        }

        /// <summary>
        /// Redistributes a change in seiban volume or date. RestVolume holds the signed difference
        /// (new minus original) still to be placed. Placement starts with the placeholder link row
        /// keyed by lastPurchaseOrder, continues through the slips joined to the seiban's link
        /// rows, and ends by offering to allocate whatever growth is left. ctx carries RestVolume,
        /// MoveVolume and the current slip pair across iterations.
        /// </summary>
        public void MentSeibAllSeib(DataRowEditor SeibData, TSeibRc OrgSeibRc, TSeibRc NewSeibRc, ref string ErrMsg, bool FromProj = false)
        {
            AllocationManager.SeibMentContext ctx = new AllocationManager.SeibMentContext();
            ctx.Owner = this;
            ctx.OrgSeibRc = OrgSeibRc;
            TKaijyoMode kaijyoMode = TKaijyoMode.None2;
            string subCode = "";

            // When both volume and date are unchanged, no link, slip or counter work happens at
            // all.
            if ((ctx.OrgSeibRc.KVol != NewSeibRc.KVol) || (ctx.OrgSeibRc.NDate != NewSeibRc.NDate))
            {
                // The volume difference drives everything below. For example, original 10 and new
                // 7 gives RestVolume -3; original 10 and new 12 gives +2.
                ctx.RestVolume = NewSeibRc.KVol - ctx.OrgSeibRc.KVol;
                ctx.MoveVolume = 0;
                ctx.Reserved = 0;
                ctx.SlipData = new SlipTable();
                PurchaseLinkLedger link = new PurchaseLinkLedger();
                PurchaseLinkLedger unallocatedLink = new PurchaseLinkLedger();

                string orderBy;

                if (ctx.RestVolume < 0)
                {
                    // Shrinking first draws from the placeholder link row. This happens only while
                    // the seiban's linked HVOL total still exceeds the new KVol.
                    if (link.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(NewSeibRc.Seiban, NewSeibRc.BEda) + " and PORDER=" + Database.MojiIns(lastPurchaseOrder)) && (Database.GetDcm("select sum(HVOL) from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(NewSeibRc.Seiban, NewSeibRc.BEda)) > NewSeibRc.KVol))
                    {
                        // Example: RestVolume -3 against a placeholder HVolume of 5 leaves 2 and
                        // clears RestVolume. A placeholder of 2 is deleted instead, and RestVolume
                        // becomes -1 for the slips.
                        if (link.HVolume > Math.Abs(ctx.RestVolume))
                        {
                            link.HVolume += ctx.RestVolume;
                            ctx.RestVolume = 0;
                            link.Post(true);
                        }

                        else
                        {
                            ctx.RestVolume += link.HVolume;
                            link.Delete(true);
                        }
                    }
                } 
                
                else if (ctx.RestVolume > 0)
                {
                    decimal totalHVol;

                    // Growth compares the linked total against the new KVol. RestVolume itself is
                    // left for the slip loop.
                    totalHVol = Database.GetDcm("select sum(HVOL) from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(NewSeibRc.Seiban, NewSeibRc.BEda));

                    // Only the shortfall is booked on the placeholder. For example, KVol 12 with a
                    // linked total of 9 adds 3, either to the existing placeholder row or to a
                    // newly inserted one.
                    if (totalHVol < NewSeibRc.KVol)
                    {
                        if (link.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(NewSeibRc.Seiban, NewSeibRc.BEda) + " and PORDER=" + Database.MojiIns(lastPurchaseOrder)))
                        {
                            link.HVolume += NewSeibRc.KVol - totalHVol;
                            link.Post(true);
                        }

                        else
                        {
                            LinkPRecord newLink;

                            newLink = new LinkPRecord();
                            newLink.Clear();
                            newLink.Seiban = NewSeibRc.Seiban;
                            newLink.BEda = NewSeibRc.BEda;
                            newLink.POrder = "Mihikiate";
                            newLink.HVol = NewSeibRc.KVol - totalHVol;
                            link.Insert(newLink);
                        }
                    }
                }

                // On growth, slips whose seiban matches the link's seiban come first, oldest date
                // first. On shrink, slips of other seibans come first, newest date first.
                if (ctx.RestVolume > 0)
                    orderBy = "order by case when s.SEIBAN=p.SEIBAN then '11' else '55' end,s.NDATE";
                else
                    orderBy = "order by case when s.SEIBAN=p.SEIBAN then '55' else '11' end,s.NDATE desc";

#pragma warning disable CA1307
                // Each row is a slip with KBAN=0 joined through its PORDER/PEDA to one of this
                // seiban's link rows, plus the item's lot and stock columns.
                if (ctx.SlipData.GetSQL("select s.*,i.LOTS,i.LOTS2,i.LOTH,i.DKAKU,i.FURYOU,p.SEIBAN,p.BEDA from " + AppStartup.SlipTbl + " s," + AppStartup.LnkPTbl + " p," + AppStartup.ItemTbl + " i \r\n" + "where " + Database.MakeSeibEStr(NewSeibRc.Seiban, NewSeibRc.BEda, "p.") + " and s.PORDER=p.PORDER and s.PEDA=p.PEDA and s.KBAN=0 and i.CODE=s.CODE and i.BUMO=s.BUMO \r\n" + orderBy))
                {
                    ctx.OrgSlip = new TSlipRc();
                    ctx.NewSlip = new TSlipRc();

                    AppStartup.Counter.Start(MessageTranslator.TransMsg(43234) + "\r\n" + MessageTranslator.TransMsg(39138), 1, "", true);
                    // remaining counts down once per row, so remaining <= 0 marks the last row.
                    // The shortage handler fires only there, after every earlier slip has had its
                    // chance to absorb the volume.
                    int remaining = ctx.SlipData.RecordCount;
                    System.Action onShortage = new System.Action(ctx.OnShortage);
                    while (true)
                    {
                        remaining += -1;
                        AppStartup.Counter.Count();

                        ctx.MoveVolume = 0;
                        // The current row is read as the original, and its copy is then adjusted
                        // into the new state.
                        ctx.OrgSlip = ctx.SlipData.All;
                        ctx.NewSlip = ctx.OrgSlip;

                        if (TextExtensions.In(ctx.SlipData.DoSeiban, AppGlobals.bs_SeibanSet))
                            CopySlipHeaderFields(NewSeibRc, ref ctx.NewSlip);

                        ctx.NewSlip.KVol = ctx.OrgSlip.KVol;

                        // With DoSeiban 1, moving the seiban date earlier than a slip's own date
                        // needs confirmation. Declining restores the original date and cancels the
                        // pending row edit before CancelProc is called.
                        if (TextExtensions.In(ctx.NewSlip.DoSeiban, new int[] { 1 }) && ctx.OrgSlip.NDate != NewSeibRc.NDate && ctx.OrgSlip.NDate.CompareTo(NewSeibRc.NDate) > 0)
                        {
                            if (!Util.MsgDlg(MessageTranslator.TransMsg(39763) + "\r\n" + MessageTranslator.TransMsg(35701) + "\r\n" + MessageTranslator.TransMsg(35721), null))
                            {
                                SeibData.NDate = ctx.OrgSeibRc.NDate;
                                SeibData.Table.Rows[SeibData.CurrentIndex].CancelEdit();
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(35705));
                            }

                            // When control reaches here, every allocation for the seiban is
                            // released, and the method returns without touching the remaining
                            // slips.
                            ReleaseAllForSeiban(SeibData, 0, false);
                            return;
                        }

                        // Volumes are redistributed only when the original seiban had a non-zero
                        // volume. Otherwise the slip goes to MentSeibSons with MoveVolume 0.
                        if (ctx.OrgSeibRc.KVol != 0)
                        {
                            //転積の編集です
                            if (TextExtensions.In(NewSeibRc.DoSeiban, new int[] { 1 }) || ctx.OrgSlip.PSumi == "Q")
                            {
                                // With DoSeiban 1 or PSumi "Q", growth fills each slip up to KVol0
                                // and carries any excess on. Example: KVol0 10, HVol 6, RestVolume
                                // 5 gives a capacity of 4, so MoveVolume is 4, HVol becomes 10,
                                // and 1 is left for the next slip.
                                if (ctx.RestVolume > 0)
                                {
                                    if (ctx.OrgSlip.KVol0 - ctx.OrgSlip.HVol > ctx.RestVolume)
                                    {
                                        ctx.NewSlip.HVol = ctx.OrgSlip.HVol + ctx.RestVolume;
                                        ctx.MoveVolume = ctx.RestVolume;
                                        ctx.RestVolume = 0;
                                    }

                                    else
                                    {
                                        ctx.MoveVolume = ctx.OrgSlip.KVol0 - ctx.OrgSlip.HVol;
                                        ctx.NewSlip.HVol = ctx.OrgSlip.KVol0;
                                        ctx.RestVolume -= ctx.MoveVolume;
                                    }
                                }

                                else if (ctx.RestVolume < 0)
                                {
                                    // Shrink takes allocation back from this slip. Example: HVol 2
                                    // and RestVolume -5 gives MoveVolume -2, HVol 0, and -3
                                    // carried on.
                                    if (ctx.OrgSlip.HVol > Math.Abs(ctx.RestVolume))
                                    {
                                        ctx.NewSlip.HVol = ctx.OrgSlip.HVol + ctx.RestVolume;
                                        ctx.MoveVolume = ctx.RestVolume;
                                        ctx.RestVolume = 0;
                                    }

                                    else
                                    {
                                        ctx.MoveVolume = -ctx.OrgSlip.HVol;
                                        ctx.RestVolume -= ctx.MoveVolume;
                                        ctx.NewSlip.HVol = 0;
                                    }
                                }
                            } 
                            
                            else if (ctx.RestVolume > 0m)
                            {
                                // For other slips, growth is placed only when one slip can take
                                // all of it; capacity equal to the rest counts. A partial fit is
                                // skipped, and only the last row calls the shortage handler.
                                if (ctx.OrgSlip.KVol0 - ctx.OrgSlip.HVol >= ctx.RestVolume)
                                {
                                    ctx.NewSlip.HVol = ctx.OrgSlip.HVol + ctx.RestVolume;
                                    ctx.MoveVolume = ctx.RestVolume;
                                    ctx.RestVolume = 0;
                                }

                                else if (remaining <= 0)
                                    onShortage();
                            } 
                            else if (ctx.RestVolume < 0m)
                            {
                                // The size check here uses the slip's KVol, not its HVol. A slip
                                // whose KVol is at most the remaining reduction is emptied
                                // completely.
                                if (ctx.OrgSlip.KVol > Math.Abs(ctx.RestVolume))
                                {
                                    // A reduction is taken from a slip only when the slip belongs
                                    // to a different seiban/branch than the original and
                                    // ChangeOtherSeiban is off. Every other case calls the
                                    // shortage handler.
                                    if (((ctx.OrgSeibRc.Seiban != ctx.SlipData.Seiban) || (ctx.OrgSeibRc.BEda != ctx.SlipData.BEda)) && !ConfigSettings.ChangeOtherSeiban)
                                    {
                                        ctx.MoveVolume = ctx.RestVolume;
                                        ctx.NewSlip.HVol = ctx.NewSlip.HVol + ctx.RestVolume;
                                        ctx.RestVolume = 0;
                                    }

                                    else
                                        onShortage();
                                }

                                else
                                {
                                    // The slip is emptied: its allocated volume goes back into
                                    // RestVolume, and both HVol and KVol become 0. This makes
                                    // MentSeibSons receive the zero-volume flag.
                                    ctx.MoveVolume = -ctx.OrgSlip.HVol;
                                    ctx.RestVolume -= ctx.MoveVolume;
                                    ctx.NewSlip.HVol = 0;
                                    ctx.NewSlip.KVol = 0;
                                }
                            }
                        }

                        // The link row for this slip's order and process branch absorbs
                        // MoveVolume. A total at or below 0 deletes the row instead.
                        if (link.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(NewSeibRc.Seiban, NewSeibRc.BEda) + " and " + Database.MakePOrderEStr(ctx.SlipData.POrder, ctx.SlipData.ProcessBranch, "")))
                        {
                            if (link.HVolume + ctx.MoveVolume <= 0)
                                link.Delete(true);
                            else
                            {
                                // Volume moved onto a real order is taken off the placeholder row.
                                // Example: placeholder 3 and MoveVolume 2 leaves 1. A result at or
                                // below 0 deletes the placeholder row.
                                if (ctx.MoveVolume > 0)
                                {
                                    if (unallocatedLink.GetSQL("select * from " + AppStartup.LnkPTbl + " where " + Database.MakeSeibEStr(NewSeibRc.Seiban, NewSeibRc.BEda) + " and PORDER=" + Database.MojiIns(lastPurchaseOrder)))
                                    {
                                        unallocatedLink.HVolume -= ctx.MoveVolume;

                                        if (unallocatedLink.HVolume > 0)
                                            unallocatedLink.Post(true);
                                        else
                                            unallocatedLink.Delete(true);
                                    }
                                }

                                link.HVolume += ctx.MoveVolume;

                                link.Post(true);
                            }
                        }

                        isProcessing = true;
                        var sonsKaijyoMode = kaijyoMode;
                        // kaijyoMode stays None2 in this method. Full release therefore depends on
                        // IsKaijyoTarget's answer for None2 or on the slip ending with no
                        // allocation, and applies only while the seiban keeps a positive volume.
                        if ((IsKaijyoTarget(kaijyoMode, NewSeibRc.DoSeiban) || ctx.NewSlip.HVol == 0m) && NewSeibRc.KVol > 0)
                        {
                            sonsKaijyoMode = TKaijyoMode.All;
                            ctx.NewSlip.ClearSeib();
                        }
                        else
                        {
                            ctx.SlipData.KeyVolume = ctx.NewSlip.KVol;
                            ctx.SlipData.HVolume = ctx.NewSlip.HVol;
                        }

                        
                        // A slip's volume may not fall below what has already been delivered
                        // against it. For example, KVol 4 with 6 delivered is raised back to 6
                        // after the chosen confirmation mode runs.
                        decimal deliveredTotal = GetDeliveredTotal(ctx.NewSlip);

                        if (ctx.NewSlip.KVol < deliveredTotal)
                        {
                            // In text read/write mode no dialog is used. The DelSeibTrn setting
                            // picks whether actual records are kept or cancelled.
                            if (AppGlobals.TextReadWrite)
                            {

                                TSeibShoriMode shoriMode = TSeibShoriMode.CancelJitu;

                                if (ConfigSettings.DelSeibTrn)
                                    shoriMode = TSeibShoriMode.NokosuJitu;
                                ConfirmLotProcessing(ctx.NewSlip, shoriMode);
                            }

                            else
                                ConfirmLotProcessing(ctx.NewSlip, TSeibShoriMode.Kakunin);

                            ctx.NewSlip.KVol = deliveredTotal;
                        }
#pragma warning restore CA1307

                        // Both lists are emptied before each MentSeibSons call, which fills them
                        // for the current slip.
                        ClearedSlip.Clear();
                        SeibHKuList.Clear();
#pragma warning disable CA1307
                        DialogButton button = DialogButton.OK;
                        AllocationManager.MentSeibInLoop loopState = new AllocationManager.MentSeibInLoop(false, true);

                        // Each adjusted slip is passed on in Kakunin mode under its original
                        // seiban/branch. The loop ends when SlipData has no next row.
                        MentSeibSons(ctx.SlipData, ctx.OrgSlip, ctx.NewSlip, ctx.OrgSlip.Seiban, ctx.OrgSlip.BEda, ctx.NewSlip.KVol == 0, AllocationManager.TSeibShoriMode.Kakunin, sonsKaijyoMode, loopState, ref button, ref ErrMsg, FromProj, subCode);
                        if (!ctx.SlipData.Next())
                            break;
                    }
                }


                // Collected warnings are shown after the loop. The SeibHKuList message is
                // suppressed in text read/write mode.
                if ((SeibHKuList.Count > 0) && !AppGlobals.TextReadWrite)
                Util.MsgS(hikiateWarningPrefix + "\r\n" + TextExtensions.Text(SeibHKuList));
                if (SeibZensuuHikiateSActAriList.Count>0)
                    Util.MsgS(fullAllocatedMessage + "\r\n" + TextExtensions.Text(SeibZensuuHikiateSActAriList));
                // Growth that no slip absorbed can still be allocated through HikiateAll in
                // NoHikiateSeibanTenkai mode, once the user confirms the dialog showing the
                // remaining volume.
                if ((ctx.RestVolume > 0) && !AppGlobals.TextReadWrite)
                    if (Util.MsgDlg(MessageTranslator.TransMsg(36118) + "\r\n" + MessageTranslator.TransMsg(39764) + "\r\n" + MessageTranslator.TransMsg(39765) + "\r\n" + MessageTranslator.TransMsg(36121) + ctx.RestVolume.ToString(), null))
                        HikiateAll(SeibData, null, false, false, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai, false);
                // This Stop closes the counter started before the slip loop. It is reached only
                // when the loop finishes without the early return after ReleaseAllForSeiban.
                AppStartup.Counter.Stop();
#pragma warning restore CA1307
            }
        }
    }
}
