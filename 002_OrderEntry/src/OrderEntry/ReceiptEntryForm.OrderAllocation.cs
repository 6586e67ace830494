/*
 * Registers a receipt detail (SubRActData) against the stock rows listed in ListHandler.Database,
 * allocating its quantity row by row inside one database transaction. For each listed row it sums
 * the open quantity in the PAct and SAct tables. It then either allocates through seiban rows
 * already linked to that row's POrder and branch, or creates or extends a seiban built from the
 * receipt and allocates from that. AllocateToOrders writes each row's allocated quantity back into
 * SubRActData and registers it per row through Touroku. AllocateWithLinks instead collects
 * ActLinkRecord rows, registers once with their summed quantity, then maintains allocations from
 * the stored links. Both share the lazily created allocator, itemResolver and Records fields, roll
 * back on any exception, and reset the detail area in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry

{
public partial class ReceiptEntryForm: DataEntryForm { 

        #region メソッド

        /// <summary>
        /// Runs only after the user confirms message 40317, then makes one pass over
        /// ListHandler.Database from its first row, so the caller must have filled that list and
        /// SubRActData beforehand. Every registration happens inside the transaction opened below,
        /// so an exception on any row rolls back the rows already registered.
        /// </summary>
        private void AllocateToOrders()
        {
            // Declining returns before the try block, so neither the database nor the detail area
            // is touched and the finally reset does not run.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(40317)))//既受登録
            {
                return;
            }

            // The total quantity to place across all listed rows is read from
            // SubRActData.OriginalUnitPrice. Every later bound uses requestedQty minus
            // allocatedTotal, so allocation stops growing once this amount is placed.
            decimal requestedQty = SubRActData.OriginalUnitPrice;
            ReceiptTableAccess receipt = new ReceiptTableAccess();
            // ractCopy receives a copy of the detail row; its column set drives the per-column
            // CheckRece loop further down.
            RActTable ractCopy = new RActTable();
            receipt.GetNoData();
            SqlHelper.CopyDt2Dt(SubRActData, ractCopy,
                null,
                false,
                null,
                true, true);
            // The receipt header is filled from the same detail row, with the mapping pairing
            // detail column JITU0 to receipt column KVOL. receipt.KeyVolume therefore starts as
            // the detail's quantity, and the final KeyVolume versus HVolume check depends on this.
            SqlHelper.CopyDt2Dt(SubRActData, receipt,
                null,
                false,
                new Dictionary<string, string>() { { "JITU0", "KVOL" } },
                true, true);
            receipt.DoSeiban = Records.ItemRc.DoSeiban;
            // The three collaborators are created on first use and kept in fields, so later calls
            // on this form reuse the same allocator, resolver and record holder.
            if (allocator == null)
            { allocator = new AllocationManager(SystemSettings); }
            if (itemResolver == null)
            { itemResolver = new ReceManager(SystemSettings); }
            if (Records == null)
            { Records = new StockMovementProcessor(SystemSettings, itemResolver); }

            try
            {

                // Opens the transaction that EndTrans commits at the end of the try and RBTrans
                // rolls back in the catch; all three calls pass message 40318.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(40318), true);//お願い受注登録中
                SortedList<string, decimal> allocatedByKey = new SortedList<string, decimal>();//Keyのポジションにいくつ引当てかできたか
                decimal allocQty;
                decimal allocatedTotal = 0;
                allocQty = decimal.Zero;
                ListHandler.Database.First();
                decimal availableQty;
                allocatedTotal = 0;
                // The receipt header's NDate, CDate and HDate all take the detail's FDate.
                receipt.NDate = SubRActData.FDate;
                receipt.CDate = SubRActData.FDate;
                receipt.HDate = SubRActData.FDate;

                ListHandler.Database.First();
                string key = "";
                int ThisZanCnt = 0;
                // One iteration per row of ListHandler.Database. Because this is a do-while, the
                // body runs for the first row before Next is ever called.
                do
                {
                    // ZAN is text whose number may be followed by a parenthesised suffix.
                    // ThisZanCnt is the length of the part before the first "(", or the whole
                    // length when there is none. For "12(3)" it is 2 and the prefix read is "12";
                    // for "12" it is also 2. Every later ConvD(Substr(ZAN, 0, ThisZanCnt)) reads
                    // this prefix.
                    ThisZanCnt = ListHandler.Database.GetStr("ZAN").IndexOf("(");
                    if (ThisZanCnt == -1)
                    {
                        ThisZanCnt = ListHandler.Database.GetStr("ZAN").Length;
                    }
                    availableQty = decimal.Zero;
                    // availableQty totals the open quantity, JITU0 minus TUVOL and KARIUVOL, over
                    // PAct rows with the same CODE, HOKAN, POrder and branch. It counts only rows
                    // where that difference is positive and where DORIREKIKO is non-zero or
                    // DOSEIBAN is 1, 2 or 4.
                    availableQty = SqlHelper.GetDcm(" select SUM(( JITU0)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.PActTbl +
                                      " where ( JITU0)>( TUVOL +  KARIUVOL) and " +
                                      "  CODE=" + SqlHelper.QuoteValue(ListHandler.Database.Code) +
                                      " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) )" +
                                      " and   HOKAN=" + SqlHelper.QuoteValue(ListHandler.Database.Hokan) +
                                      " and " + SqlHelper.MakePOrderEStr(ListHandler.Database.POrder, ListHandler.Database.ProcessBranch, ""));
                    // Adds the same open quantity from SAct rows with KBAN 0 and an AKUBU in the
                    // listed set, so availableQty covers both tables. The total is reduced as
                    // quantity is allocated from seiban rows below.
                    availableQty += SqlHelper.GetDcm(" select SUM(( JITU0)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.SActTbl +
                                        " where ( JITU0)>( TUVOL+ KARIUVOL) and  KBAN=0 " +
                                        " and ( AKUBU=N'I'" +
                                        " or  AKUBU=N'J'" +
                                        " or  AKUBU=N'K'" +
                                        " or  AKUBU=N'L'" +
                                        " or  AKUBU=N'T'" +
                                        " or  AKUBU=N'Z'" +
                                        " or  AKUBU=N'Q')" +
                                        " and   CODE=" + SqlHelper.QuoteValue(ListHandler.Database.Code) +
                                        " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) )" +
                                        " and   HOKAN=" + SqlHelper.QuoteValue(ListHandler.Database.Hokan) +
                                        " and " + SqlHelper.MakePOrderEStr(ListHandler.Database.POrder, ListHandler.Database.ProcessBranch, ""));
                    string pOrder = ListHandler.Database.POrder;
                    DataRowEditor seibanRows;
                    int pEda = ListHandler.Database.ProcessBranch;
                    // The key joins POrder, ProcessBranch and fromPS with no separator: "P1", 2
                    // and "S" give "P12S". Listed rows that share a key also share one running
                    // total in allocatedByKey.
                    key = pOrder + "" + pEda + "" + ListHandler.Database.fromPS;

                    if (!allocatedByKey.ContainsKey(key))
                    {
                        allocatedByKey.Add(key, 0);
                    }

                    seibanRows = new DataRowEditor();
                    bool seibanDone = false;
                    // Rows with a seiban try the linked-seiban path first. Rows without one, or
                    // whose query returns nothing, fall through to the seiban-creation path
                    // because seibanDone stays false.
                    if (TextExtensions.isNotNull(ListHandler.Database.Seiban))
                    {
                        // Joins the link table to the seiban table on SEIBAN and BEDA for the
                        // row's POrder and branch, plus extraCondition. SZAN is the seiban's KVOL
                        // minus HVOL, the quantity that seiban still has open.
                        if (seibanRows.GetSQL(" select se.KVOL-se.HVOL as SZAN," +
                                                "se.SEIBAN," +
                                                "se.BEDA," +
                                                "lp.HVOL," +
                                                "se.KVOL" +
                                                " from " + AppStartup.LnkPTbl + " lp" +
                                                " inner join " + AppStartup.SeibTbl + " se" +
                                                " on se.SEIBAN = lp.SEIBAN" +
                                                " and se.BEDA = lp.BEDA" +
                                                " where " + SqlHelper.MakePOrderEStr(ListHandler.Database.POrder, ListHandler.Database.ProcessBranch, "lp") +
                                                SqlHelper.AndPlus(extraCondition)))
                        {

                            // Each linked seiban row is offered a share. The share is passed
                            // through UiMessages.Small against the row's HVolume, the unplaced
                            // part of requestedQty, the seiban's SZAN and availableQty.
                            do
                            {
                                allocQty = UiMessages.Small(
                                    seibanRows.HVolume,
                                    UiMessages.Small(
                                        requestedQty - allocatedTotal,
                                        UiMessages.Small(seibanRows.GetDcm("SZAN"), availableQty)));
                                // The share is then also combined with the listed row's ZAN
                                // prefix.
                                allocQty = UiMessages.Small(UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)), allocQty);

                                // Zero or negative shares are skipped. A placed share updates
                                // three totals together: the key's total, the overall total, and
                                // the available quantity left for the next seiban row.
                                if (allocQty > decimal.Zero)
                                {
                                    allocator.HikiateFromRece(receipt, seibanRows.Seiban, seibanRows.BEda, false, allocQty, false);
                                    allocatedByKey[key] += allocQty;
                                    allocatedTotal += allocQty;
                                    availableQty -= allocQty;
                                }
                            } while (seibanRows.Next());
                            seibanDone = true;

                        }
                    }
                    // Reached when the row has no seiban or no linked seiban rows. A new
                    // allocation is attempted only while open stock remains and the request is not
                    // yet fully placed.
                    if (!seibanDone)
                    {
                        if ((availableQty > decimal.Zero) && (requestedQty - allocatedTotal > 0))
                        {//受注を作る

                            SalesLinkLedger salesLedger = new SalesLinkLedger();
                            PurchaseLinkLedger purchaseLedger = new PurchaseLinkLedger();
                            SeibanTable seib = new SeibanTable();
                            // qty is drawn from the remaining request, the row's ZAN prefix and
                            // receipt.KeyVolume.
                            decimal qty = UiMessages.Small(
                                        requestedQty - allocatedTotal,
                                        UiMessages.Small(UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)), receipt.KeyVolume));
                            // If a seiban keyed by the receipt's SOrder and SlipNumber already
                            // exists, its KeyVolume is raised by qty and only the growth is
                            // allocated. Otherwise a new seiban is built from the receipt.
                            if (seib.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(receipt.SOrder, receipt.SlipNumber, "")))
                            {
                                // Worked case: HVolume 4, KeyVolume 6 and qty 3 give KeyVolume 9,
                                // saved by Update. HVolume is then set to 9 in memory,
                                // HikiateFromRece gets 9 - 4 = 5, and qty becomes 5. The raised
                                // HVolume is written by the later seib.Update.
                                Decimal prevHVolume = seib.HVolume;
                                seib.KeyVolume = seib.KeyVolume + qty;
                                seib.Update(false);
                                seib.HVolume = seib.KeyVolume;
                                allocator.HikiateFromRece(receipt, receipt.SOrder, receipt.SlipNumber, true, seib.HVolume - prevHVolume, true);
                                qty = seib.HVolume - prevHVolume;
                            }
                            else
                            {
                                // Builds the seiban from the receipt for qty. Its KeyVolume is
                                // then combined again with availableQty and the ZAN prefix, and
                                // qty takes that value, so the later totals and link row use it.
                                allocator.MakeSeibanFromRece(itemResolver, salesLedger, seib, receipt, ref Records.ItemRc, TMakeSeibanMode.ExceptMakeSeiban, false,
                                    qty);
                                seib.KeyVolume = UiMessages.Small(UiMessages.Small(qty,
                                        availableQty),
                                        UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)));
                                qty = seib.KeyVolume;
                            }
                            // HLevel 1 is set before HikiateAll and saved by the Update that
                            // follows it.
                            seib.HLevel = 1;

                            TTaishouRc trc = new TTaishouRc();
                            trc.Code = ListHandler.Database.Code;
                            trc.POrder = ListHandler.Database.POrder;
                            trc.PEda = ListHandler.Database.ProcessBranch;

                            // HikiateAll is given a map keyed by item code that holds one target
                            // with this listed row's code, POrder and branch.
                            MultiValueMap TargetSTtbl = new MultiValueMap();
                            TargetSTtbl.Add(trc.Code, trc);

                            // The key's total grows by qty before the link row and HikiateAll, so
                            // the detail values written below include this quantity.
                            allocatedByKey[key] += qty;

                            // A link row with POrder "Mihikiate" and PEda 0 carries qty for the
                            // new or extended seiban and is inserted before HikiateAll runs.
                            LinkPRecord lnk = new LinkPRecord();
                            lnk.Seiban = seib.Seiban;
                            lnk.BEda = seib.BEda;
                            lnk.HVol = qty;
                            lnk.POrder = "Mihikiate";
                            lnk.PEda = 0;

                            purchaseLedger.GetNoData();
                            purchaseLedger.Insert(lnk);
                            //引当

                            allocator.HikiateAll(seib, TargetSTtbl, true, true, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai);
                            // qty counts toward allocatedTotal only after HikiateAll; the seiban
                            // with its HLevel and HVolume is then saved.
                            allocatedTotal += qty;
                            seib.Update(false);
                            // After HikiateAll, if a link row with POrder "Mihikiate" and PEda 0
                            // still exists for this seiban and branch, CancelProc is called with
                            // message 40319.
                            if (SqlHelper.ExistsSQL(" select SEIBAN from " + AppStartup.LnkPTbl + " where " +
                                             SqlHelper.MakeSeibEStr(lnk.Seiban, lnk.BEda, "") + " and " +
                                             SqlHelper.MakePOrderEStr("Mihikiate", 0, "")))
                            {
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40319));//登録する受注データと関連する引当て登録データがありません
                            }
                        }
                    }



                    // Rows that received nothing are skipped: no detail values change and nothing
                    // is registered for them.
                    if (allocatedByKey.ContainsKey(key) && allocatedByKey[key] > decimal.Zero)//引当て可能なものがある
                    {

                        // The detail row is repointed at this listed row. Its POrder, branch,
                        // portion and fromPS go into IPORDER, IEDA, IBUN and FROMPS, and BUN takes
                        // the value GetMaxBunRAct1 returns for the detail's SOrder and SlipNumber.
                        SubRActData.SetVal("IPORDER", ListHandler.Database.POrder);
                        SubRActData.SetVal("IEDA", ListHandler.Database.ProcessBranch);
                        SubRActData.SetVal("IBUN", ListHandler.Database.Portion);
                        SubRActData.SetVal("FROMPS", ListHandler.Database.fromPS);
                        SubRActData.SetVal("BUN", SqlHelper.GetMaxBunRAct1(SubRActData.SOrder, SubRActData.SlipNumber));
                        // When the key's total reaches the row's ZAN prefix, the detail quantity
                        // is capped at that prefix and the excess stays on the key for a later row
                        // with the same key: total 15 and ZAN 12 give JITU 12 and leave 3.
                        if (allocatedByKey[key] >= UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)))//在庫超えてる奴ら
                        {
                            SubRActData.SetVal("JITU", UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)));
                            SubRActData.SetVal("JITU0", UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)));
                            allocatedByKey[key] = allocatedByKey[key] - UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt));
                        }
                        else
                        {
                            // Otherwise the whole key total becomes the detail quantity and the
                            // key is reset: total 5 and ZAN 12 give JITU 5 and leave 0.
                            SubRActData.SetVal("JITU", allocatedByKey[key]);
                            SubRActData.SetVal("JITU0", allocatedByKey[key]);
                            allocatedByKey[key] = decimal.Zero;
                        }
                        // The receipt header's ActualQuantity grows by
                        // SubRActData.OriginalUnitPrice for each registered row.
                        receipt.ActualQuantity += SubRActData.OriginalUnitPrice;
                        SubRActData.Hokan = ListHandler.Database.Hokan;
                        SubRActData.LotName = ListHandler.Database.LotName;
                        // Reloads the item, section, customer and currency records for the
                        // detail's code, HOKAN, customer and FDate. HOKAN has just changed, and
                        // the checks below read these records.
                        itemResolver.SetRcs(SubRActData.Code, SubRActData.Hokan, SubRActData.Cust, SubRActData.FDate, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.CurrRc);

                        Boolean CheckD = false;
                        int errIndex = 0;
                        string errField = "";
                        // CheckRece runs once per column of the detail copy and stops at the first
                        // column that fails. A failed check cancels the whole transaction below.
                        foreach (DataColumn column in ractCopy.Table.Columns)
                        {
                            CheckD = itemResolver.CheckRece(false,
                                SubRActData,
                                SelectedDMode,
                                column.ColumnName,
                                ref errIndex,
                                ref errField,
                                ref Records.ItemRc,
                                ref Records.SectRc,
                                ref Records.CustRc,
                                ref Records.NoubaRc,
                                ref Records.CurrRc,
                                true);
                            if (!CheckD) { break; }
                        }
                        if (CheckD)
                        {
                            // The row-level CheckRAct runs only if every column passed, and it
                            // checks against the form's main receipt data and tax rate.
                            CheckD = itemResolver.CheckRAct(SubRActData, (ReceiptTableAccess)MainData, thisTaxRate, Records.ItemRc, Records.CustRc, "");
                        }
                        // On failure CancelProc receives errField, the value CheckRece reported by
                        // reference. A CheckRAct failure passes whatever errField the column loop
                        // left.
                        if (!CheckD)
                        {
                            AppStartup.Err.CancelProc(errField);
                        }

                        // The account type is read from the toolbar first. If that yields err and
                        // the detail has its own AccountClass, that class is used instead.
                        ReceiptEntryForm.TAkubu ARet = GetAKTYpe(GetAkubuFromBar());
                        TDMode Dm = SelectedDMode;
                        if (TextExtensions.isNotNull(SubRActData.AccountClass) && ARet == ReceiptEntryForm.TAkubu.err)
                        {
                            ARet = GetAKTYpe(SubRActData.AccountClass);
                        }
                        // Touroku registers the detail row in the selected mode, once for each
                        // listed row that received an allocation.
                        Touroku(ARet, Dm, false);

                    }//if一致したものがない場合は受注も置かない

                } while (ListHandler.Database.Next());
                // After the loop, the receipt header is inserted once as a new record with SLevel
                // 2 and CaseVolume equal to KeyVolume.
                receipt.SLevel = 2;
                receipt.CaseVolume = receipt.KeyVolume;
                receipt.Insert(receipt.All, TDMode.New, true, false, false);
                // If the header's KeyVolume still exceeds its HVolume after all rows, CancelProc
                // is called with message 40319 before the commit is reached.
                if (receipt.KeyVolume - receipt.HVolume > decimal.Zero)
                {
                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40319));//登録する受注データと関連する引当て登録データがありません
                }

                SqlHelper.EndTrans(MessageTranslator.TransMsg(40318));

            }
            catch (Exception ex)
            {
                ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(40318));
                AppStartup.Err.Show(MessageTranslator.TransMsg(40318), ex);
            }

            finally
            {
                // Runs after either commit or rollback, resetting the add button and clearing the
                // sub detail area for the next entry.
                SetAddBtn();
                SubDh.GetNoRecord();
                SubDh.MeisaiClear();
            }

        }
        /// <summary>
        /// Performs the same allocation walk as AllocateToOrders, but turns each allocated listed
        /// row into an ActLinkRecord in mntC instead of rewriting the detail row. The detail is
        /// registered once after the loop with the sum of the link quantities, and its allocations
        /// are then maintained from the stored links.
        /// </summary>
        private void AllocateWithLinks()
        {

            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(40317)))//既受登録
            {
                return;
            }

            decimal requestedQty = SubRActData.OriginalUnitPrice;
            // iResJitu sums the Jitu0 of every link row created; before registration it becomes
            // the detail's UnitPrice and OriginalUnitPrice.
            decimal iResJitu;
            iResJitu = decimal.Zero;
            ReceiptTableAccess receipt = new ReceiptTableAccess();
            RActTable ractCopy = new RActTable();
            // mntC first collects the inserted link rows. In new mode it is later reloaded from
            // the database with this detail's links before MentHikiateFromLnkA.
            LnkATable mntC = new LnkATable();
            receipt.GetNoData();
            SqlHelper.CopyDt2Dt(SubRActData, ractCopy,
                null,
                false,
                null,
                true, true);
            SqlHelper.CopyDt2Dt(SubRActData, receipt,
                null,
                false,
                new Dictionary<string, string>() { { "JITU0", "KVOL" } },
                true, true);
            receipt.DoSeiban = Records.ItemRc.DoSeiban;
            if (allocator == null)
            { allocator = new AllocationManager(SystemSettings); }
            if (itemResolver == null)
            { itemResolver = new ReceManager(SystemSettings); }
            if (Records == null)
            { Records = new StockMovementProcessor(SystemSettings, itemResolver); }

            try
            {

                SqlHelper.BeginTrans(MessageTranslator.TransMsg(40318), true);//お願い受注登録中
                SortedList<string, decimal> allocatedByKey = new SortedList<string, decimal>();//Keyのポジションにいくつ引当てかできたか
                decimal allocQty;
                decimal allocatedTotal = 0;
                allocQty = decimal.Zero;
                ListHandler.Database.First();
                decimal availableQty;
                allocatedTotal = 0;
                receipt.NDate = SubRActData.FDate;
                receipt.CDate = SubRActData.FDate;
                receipt.HDate = SubRActData.FDate;

                ListHandler.Database.First();
                string key = "";
                int ThisZanCnt = 0;
                // The per-row steps up to the allocatedByKey check match AllocateToOrders: the ZAN
                // prefix, open quantity from PAct and SAct, then linked-seiban allocation or
                // seiban creation.
                do
                {
                    ThisZanCnt = ListHandler.Database.GetStr("ZAN").IndexOf("(");
                    if (ThisZanCnt == -1)
                    {
                        ThisZanCnt = ListHandler.Database.GetStr("ZAN").Length;
                    }
                    availableQty = decimal.Zero;
                    availableQty = SqlHelper.GetDcm(" select SUM(( JITU0)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.PActTbl +
                                    " where ( JITU0)>( TUVOL +  KARIUVOL) and " +
                                    "  CODE=" + SqlHelper.QuoteValue(ListHandler.Database.Code) +
                                    " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) )" +
                                    " and   HOKAN=" + SqlHelper.QuoteValue(ListHandler.Database.Hokan) +
                                    " and " + SqlHelper.MakePOrderEStr(ListHandler.Database.POrder, ListHandler.Database.ProcessBranch, ""));
                    availableQty += SqlHelper.GetDcm(" select SUM(( JITU0)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.SActTbl +
                                        " where ( JITU0)>( TUVOL+ KARIUVOL) and  KBAN=0 " +
                                        " and ( AKUBU=N'I'" +
                                        " or  AKUBU=N'J'" +
                                        " or  AKUBU=N'K'" +
                                        " or  AKUBU=N'L'" +
                                        " or  AKUBU=N'T'" +
                                        " or  AKUBU=N'Z'" +
                                        " or  AKUBU=N'Q')" +
                                        " and   CODE=" + SqlHelper.QuoteValue(ListHandler.Database.Code) +
                                        " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) )" +
                                        " and   HOKAN=" + SqlHelper.QuoteValue(ListHandler.Database.Hokan) +
                                        " and " + SqlHelper.MakePOrderEStr(ListHandler.Database.POrder, ListHandler.Database.ProcessBranch, ""));
                    string pOrder = ListHandler.Database.POrder;
                    DataRowEditor seibanRows;
                    int pEda = ListHandler.Database.ProcessBranch;
                    key = pOrder + "" + pEda + "" + ListHandler.Database.fromPS;

                    if (!allocatedByKey.ContainsKey(key))
                    {
                        allocatedByKey.Add(key, 0);
                    }

                    seibanRows = new DataRowEditor();
                    bool seibanDone = false;
                    if (TextExtensions.isNotNull(ListHandler.Database.Seiban))
                    {
                        if (seibanRows.GetSQL(" select se.KVOL-se.HVOL as SZAN," +
                                                "se.SEIBAN," +
                                                "se.BEDA," +
                                                "lp.HVOL," +
                                                "se.KVOL" +
                                                " from " + AppStartup.LnkPTbl + " lp" +
                                                " inner join " + AppStartup.SeibTbl + " se" +
                                                " on se.SEIBAN = lp.SEIBAN" +
                                                " and se.BEDA = lp.BEDA" +
                                                " where " + SqlHelper.MakePOrderEStr(ListHandler.Database.POrder, ListHandler.Database.ProcessBranch, "lp") +
                                                SqlHelper.AndPlus(extraCondition)))
                        {

                            do
                            {
                                allocQty = UiMessages.Small(
                                    seibanRows.HVolume,
                                    UiMessages.Small(
                                        requestedQty - allocatedTotal,
                                        UiMessages.Small(seibanRows.GetDcm("SZAN"), availableQty)));
                                allocQty = UiMessages.Small(UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)), allocQty);

                                if (allocQty > decimal.Zero)
                                {
                                    allocator.HikiateFromRece(receipt, seibanRows.Seiban, seibanRows.BEda, false, allocQty, false);
                                    allocatedByKey[key] += allocQty;
                                    allocatedTotal += allocQty;
                                    availableQty -= allocQty;
                                }
                            } while (seibanRows.Next());
                            seibanDone = true;

                        }
                    }
                    if (!seibanDone)
                    {
                        // The same creation path as in AllocateToOrders, including the "Mihikiate"
                        // link row and the check after HikiateAll.
                        if ((availableQty > decimal.Zero) && (requestedQty - allocatedTotal > 0))
                        {//受注を作る

                            SalesLinkLedger salesLedger = new SalesLinkLedger();
                            PurchaseLinkLedger purchaseLedger = new PurchaseLinkLedger();
                            SeibanTable seib = new SeibanTable();
                            decimal qty = UiMessages.Small(
                                        requestedQty - allocatedTotal,
                                        UiMessages.Small(UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)), receipt.KeyVolume));
                            if (seib.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(receipt.SOrder, receipt.SlipNumber, "")))
                            {
                                Decimal prevHVolume = seib.HVolume;
                                seib.KeyVolume = seib.KeyVolume + qty;
                                seib.Update(false);
                                seib.HVolume = seib.KeyVolume;
                                allocator.HikiateFromRece(receipt, receipt.SOrder, receipt.SlipNumber, true, seib.HVolume - prevHVolume, true);
                                qty = seib.HVolume - prevHVolume;
                            }
                            else
                            {
                                allocator.MakeSeibanFromRece(itemResolver, salesLedger, seib, receipt, ref Records.ItemRc, TMakeSeibanMode.ExceptMakeSeiban, false,
                                    qty);
                                seib.KeyVolume = UiMessages.Small(UiMessages.Small(qty,
                                        availableQty),
                                        UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)));
                                qty = seib.KeyVolume;
                            }
                            seib.HLevel = 1;

                            TTaishouRc trc = new TTaishouRc();
                            trc.Code = ListHandler.Database.Code;
                            trc.POrder = ListHandler.Database.POrder;
                            trc.PEda = ListHandler.Database.ProcessBranch;

                            MultiValueMap TargetSTtbl = new MultiValueMap();
                            TargetSTtbl.Add(trc.Code, trc);

                            allocatedByKey[key] += qty;

                            LinkPRecord lnk = new LinkPRecord();
                            lnk.Seiban = seib.Seiban;
                            lnk.BEda = seib.BEda;
                            lnk.HVol = qty;
                            lnk.POrder = "Mihikiate";
                            lnk.PEda = 0;

                            purchaseLedger.GetNoData();
                            purchaseLedger.Insert(lnk);
                            //引当

                            allocator.HikiateAll(seib, TargetSTtbl, true, true, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai);
                            allocatedTotal += qty;
                            seib.Update(false);
                            if (SqlHelper.ExistsSQL(" select SEIBAN from " + AppStartup.LnkPTbl + " where " +
                                             SqlHelper.MakeSeibEStr(lnk.Seiban, lnk.BEda, "") + " and " +
                                             SqlHelper.MakePOrderEStr("Mihikiate", 0, "")))
                            {
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40319));//登録する受注データと関連する引当て登録データがありません
                            }
                        }
                    }



                    if (allocatedByKey.ContainsKey(key) && allocatedByKey[key] > decimal.Zero)//引当て可能なものがある
                    {

                        // For an allocated row, a link record ties the listed row (IPOrder, IEda,
                        // IBun, FromPS) to the detail's SOrder and SlipNumber.
                        ActLinkRecord lnkA;
                        lnkA = new ActLinkRecord();
                        lnkA.IPOrder = ListHandler.Database.POrder;
                        lnkA.IEda = ListHandler.Database.ProcessBranch;
                        lnkA.IBun = ListHandler.Database.Portion;
                        lnkA.FromPS = ListHandler.Database.fromPS;
                        lnkA.SOrder = SubRActData.SOrder;
                        lnkA.SEda = SubRActData.SlipNumber;
                        // Bun comes from GetMaxBunRAct1 for the detail, and RAID from GetMaxID on
                        // the link table.
                        lnkA.Bun = SqlHelper.GetMaxBunRAct1(SubRActData.SOrder, SubRActData.SlipNumber);
                        lnkA.RAID = CommonLib.GetMaxID(AppStartup.LnkATbl);
                        // Uses the same split as AllocateToOrders: the link quantity is capped at
                        // the ZAN prefix with the excess kept on the key, or else the whole key
                        // total is used and the key reset to zero.
                        if (allocatedByKey[key] >= UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt)))//在庫超えてる奴ら
                        {
                            lnkA.Jitu = UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt));
                            lnkA.Jitu0 = UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt));
                            allocatedByKey[key] = allocatedByKey[key] - UiMessages.ConvD(TextExtensions.Substr(ListHandler.Database.GetStr("ZAN"), 0, ThisZanCnt));
                        }
                        else
                        {
                            lnkA.Jitu = allocatedByKey[key];
                            lnkA.Jitu0 = allocatedByKey[key];
                            allocatedByKey[key] = decimal.Zero;
                        }
                        // Here ActualQuantity grows by the link's Jitu0, not by the detail's
                        // OriginalUnitPrice.
                        receipt.ActualQuantity += lnkA.Jitu0;
                        lnkA.Hokan = ListHandler.Database.Hokan;
                        lnkA.LotName = ListHandler.Database.LotName;

                        itemResolver.SetRcs(SubRActData.Code, SubRActData.Hokan, SubRActData.Cust, SubRActData.FDate, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.CurrRc);

                        Boolean CheckD = false;
                        int errIndex = 0;
                        string errField = "";
                        // The per-column and row checks work as in AllocateToOrders. They validate
                        // SubRActData as it stands, because the link values are not written into
                        // it.
                        foreach (DataColumn column in ractCopy.Table.Columns)
                        {
                            CheckD = itemResolver.CheckRece(false,
                                SubRActData,
                                SelectedDMode,
                                column.ColumnName,
                                ref errIndex,
                                ref errField,
                                ref Records.ItemRc,
                                ref Records.SectRc,
                                ref Records.CustRc,
                                ref Records.NoubaRc,
                                ref Records.CurrRc,
                                true);
                            if (!CheckD) { break; }
                        }
                        if (CheckD)
                        {
                            CheckD = itemResolver.CheckRAct(SubRActData, (ReceiptTableAccess)MainData, thisTaxRate, Records.ItemRc, Records.CustRc, "");
                        }
                        if (!CheckD)
                        {
                            AppStartup.Err.CancelProc(errField);
                        }

                        // Adds to the total, stores the link, and then hands both the detail and
                        // the link to UpdateActualQuantity after the insert.
                        iResJitu += lnkA.Jitu0;
                        mntC.Insert(lnkA);
                        UpdateActualQuantity(SubRActData, lnkA);

                    }//if一致したものがない場合は受注も置かない

                } while (ListHandler.Database.Next());
                // The account type is chosen once after the loop: toolbar first, then the detail's
                // AccountClass when the toolbar gives err.
                ReceiptEntryForm.TAkubu ARet = GetAKTYpe(GetAkubuFromBar());
                TDMode Dm = SelectedDMode;
                if (TextExtensions.isNotNull(SubRActData.AccountClass) && ARet == ReceiptEntryForm.TAkubu.err)
                {
                    ARet = GetAKTYpe(SubRActData.AccountClass);
                }
                // UnitPrice and OriginalUnitPrice are both overwritten with the summed link
                // quantity before Touroku, so the registered detail carries the total put into
                // links. If no row received anything, that total is zero.
                SubRActData.UnitPrice = iResJitu;
                SubRActData.OriginalUnitPrice = iResJitu;
                Touroku(ARet, Dm, false);
                // Only in new mode are the stored links reread by SOrder, SlipNumber and Portion
                // and passed to MentHikiateFromLnkA.
                if (Dm == TDMode.New)//新規のとき
                {
                    mntC.GetSQL("select * from " + AppStartup.LnkATbl +
                                " where " + SqlHelper.MakeSOrderEBStr(SubRActData.SOrder, SubRActData.SlipNumber, SubRActData.Portion, ""));
                    MentHikiateFromLnkA(SubRActData, mntC, Dm, false);
                }



                // The header insert and the KeyVolume versus HVolume check work as in
                // AllocateToOrders, but here they follow the single registration.
                receipt.SLevel = 2;
                receipt.CaseVolume = receipt.KeyVolume;
                receipt.Insert(receipt.All, TDMode.New, true, false, false);
                if (receipt.KeyVolume - receipt.HVolume > decimal.Zero)
                {
                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40319));//登録する受注データと関連する引当て登録データがありません
                }
                // When the sub detail handler has a user filter, Tourokucheck can veto the whole
                // registration through TOK. A veto rolls back and returns, and the finally block
                // still resets the screen.
                if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr))
                {
                    Boolean TOK = true;
                    ClickInvoker.Tourokucheck(SubDh, SelectedDMode, SubRActData, ref TOK);
                    if (!TOK)
                    {
                        ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(40318));
                        return;
                    }
                }

                // Commits only after the header insert and the optional Tourokucheck have both
                // passed.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(40318));

            }
            catch (Exception ex)
            {
                ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(40318));
                AppStartup.Err.Show(MessageTranslator.TransMsg(40318), ex);
            }

            finally
            {
                // Also runs after the early return on a Tourokucheck veto, so the add button and
                // detail area are reset on every path past the confirmation.
                SetAddBtn();
                SubDh.GetNoRecord();
                SubDh.MeisaiClear();
            }
        }
        #endregion
    }
}
