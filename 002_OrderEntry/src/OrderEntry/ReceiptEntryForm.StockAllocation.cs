/*
 * Allocates one receipt row's quantity against open stock and purchase movements of the same item
 * inside a single transaction, and keeps the Checked state of the form's two mode buttons in step
 * with the base class's button handling. AllocateStock builds a receipt record from the row and
 * queries candidate movements oldest first. For each movement it allocates either through linked
 * SEIBAN rows or through a seiban found or made from the receipt, then writes a link record for
 * the quantity received and saves the receipt at the end. The allocator, itemResolver and Records
 * fields are created on first use and shared with the rest of the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlneNix;

namespace OrderEntry
{
    public partial class ReceiptEntryForm : DataEntryForm
    {
        /// <summary>
        /// Walks the candidate movements in FDATE order and spreads the requested quantity over
        /// them until it runs out. Every database change happens inside one transaction, and any
        /// exception rolls the whole run back, so a failure part way through leaves no partial
        /// links or allocations.
        /// </summary>
        private void AllocateStock(RActTable actRow)
        {
            // The quantity to allocate is read from OriginalUnitPrice. Near the end of the method
            // that field is overwritten with linkedTotal, so after a run it holds the amount that
            // was actually linked, not the amount that was asked for.
            decimal requested = actRow.OriginalUnitPrice;
            // Running sum of Jitu0 over every link record this run inserts. It is written back to
            // actRow when the loop ends.
            decimal linkedTotal = default;
            ReceiptTableAccess receipt = new ReceiptTableAccess();
            // actCopy is used only for its column list, which drives the per-column validation
            // further down.
            RActTable actCopy = new RActTable();
            LnkATable links = new LnkATable();
            // The receipt starts empty and is then filled from actRow. The column map pairs JITU0
            // with KVOL, so the row's JITU0 value ends up in the receipt's KVOL, which is its
            // KeyVolume.
            receipt.GetNoData();
            SqlHelper.CopyDt2Dt(actRow, actCopy, null, false, null, true, true);
            SqlHelper.CopyDt2Dt(actRow, receipt, null, false, new Dictionary<string, string>() { { "JITU0", "KVOL" } }, true, true);

            if (allocator == null)
            {
                allocator = new AllocationManager(SystemSettings);
            }

            if (itemResolver == null)
            {
                itemResolver = new ReceManager(SystemSettings);
            }

            // Records is built from itemResolver, so the itemResolver check above must run first.
            // Otherwise Records would receive a null resolver on the first call.
            if (Records == null)
            {
                Records = new StockMovementProcessor(SystemSettings, itemResolver);
            }
            receipt.DoSeiban = Records.ItemRc.DoSeiban;

            try
            {
                // Opens the transaction that EndTrans commits at the end of the try block, or that
                // RBTrans in the catch undoes.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(40318), true);

                // Allocated quantity still waiting to be written as a link, keyed by orderKey. A
                // key's total can carry over from one movement row to a later row with the same
                // key.
                var allocatedByOrder = new SortedList<string, decimal>();
                decimal allocQty = 0M;
                decimal shortage;
                receipt.NDate = actRow.FDate;
                receipt.CDate = actRow.FDate;
                receipt.HDate = actRow.FDate;
                // orderKey, zanLength and allocatedSum persist across loop passes. allocatedSum
                // counts everything allocated so far against requested.
                string orderKey = "";
                int zanLength = 0;
                decimal allocatedSum = 0M;
                DataRowEditor source;
                source = new DataRowEditor();

                // Four UNION branches, all filtered to actRow.Code. Two take 'S' rows from SActTbl
                // and two take 'P' rows from XPACT, and each pair has a SEIBAN-linked branch and
                // an unlinked one. For linked rows, ZAN is the remainder JITU0-(TUVOL+KARIUVOL),
                // capped first by se.KVOL-se.HVOL and then by lp.HVOL. Example: remainder 10,
                // KVOL-HVOL 6, lp.HVOL 4 gives ZAN 4, while a remainder of 3 gives 3. Unlinked
                // rows are capped by SumZan minus LpHVol. Only rows with ZAN above zero are
                // returned.
                string sql = "select lp.SEIBAN,lp.BEDA,'S' as FROMPS,s.PORDER,s.PEDA,s.BUN,s.CODE,s.VCODE,s.VENDOR,s.BUMO," + SqlHelper.MojiIns_Cast("") + " as KUBU,0 as HID,\r\n"
                    + SqlHelper.SQL.Cast(SqlHelper.SQL.Case("", new WhenThenPair("(s.JITU0)-(s.TUVOL+s.KARIUVOL)>= (se.KVOL-se.HVOL)", SqlHelper.SQL.Case("", new WhenThenPair("(se.KVOL-se.HVOL)>=lp.HVOL", "lp.HVOL"), "(se.KVOL-se.HVOL)")), "(s.JITU0)-(s.TUVOL+s.KARIUVOL)"), false)
                    + " as ZAN \r\n ,s.JITU0,s.TUVOL,s.KARIUVOL,s.HAIKI,s.FURYOUVOL,s.MINASIZAIK,s.AKUBU,s.AKUBU2,s.IDATE,s.FDATE,s.GDATE,s.LOTNAME,s.HOKAN,s.NOTE,h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME\r\nfrom "
                    + AppStartup.SActTbl + " s left join " + AppStartup.LnkPTbl + " lp on lp.PORDER = s.PORDER and lp.PEDA = s.PEDA left join XSEIB se on lp.SEIBAN = se.SEIBAN and lp.BEDA = se.BEDA left join XHEAD h on s.CODE=h.CODE left join XSECT c2 on s.VENDOR=c2.BUMO left join XSECT c3 on s.HOKAN=c3.BUMO left join XSLIP s2 on s.PORDER=s2.PORDER and s.PEDA=s2.PEDA and s2.KBAN=0\r\nwhere "
                    + SqlHelper.IsNotNull("se.SEIBAN", false) + " and "
                    + SqlHelper.SQL.Case("", new WhenThenPair("(s.JITU0)-(s.TUVOL+s.KARIUVOL)>= (se.KVOL-se.HVOL)", SqlHelper.SQL.Case("", new WhenThenPair("(se.KVOL-se.HVOL)>=lp.HVOL", "lp.HVOL"), "(se.KVOL-se.HVOL)")), "(s.JITU0)-(s.TUVOL+s.KARIUVOL)")
                    + " >0 and s.KBAN=0 "
                    + SqlHelper.AndPlus(SqlHelper.MakeKubu(AppStartup.Network.SikaJituKubu, "s"))
                    + SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(AppStartup.Network.SikaJituKubuHojyo, "s"))
                    + SqlHelper.AndPlus("s.CODE=" + SqlHelper.QuoteValue(actRow.Code)
                        + "\r\nunion \r\nselect NULL as SEIBAN,NULL as BEDA,'S' as FROMPS,s.PORDER,s.PEDA,s.BUN,s.CODE,s.VCODE,s.VENDOR,s.BUMO,NULL as KUBU,0 as HID, \r\n"
                        + SqlHelper.SQL.Cast(SqlHelper.SQL.Case("", new WhenThenPair(SqlHelper.IsNull("lp.PORDER", false), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))"), SqlHelper.SQL.Case("", new WhenThenPair("((s.JITU0)-(s.TUVOL+s.KARIUVOL))>=tes.SumZan - tes2.LpHVol", "tes.SumZan - tes2.LpHVol"), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))")), false)
                        + " as ZAN\r\n,s.JITU0,s.TUVOL,s.KARIUVOL,s.HAIKI,s.FURYOUVOL,s.MINASIZAIK ,s.AKUBU,s.AKUBU2,s.IDATE,s.FDATE,s.GDATE,s.LOTNAME,s.HOKAN,s.NOTE,h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME \r\n from "
                        + AppStartup.SActTbl + " s left join " + AppStartup.LnkPTbl + " lp on lp.PORDER = s.PORDER  and lp.PEDA = s.PEDA left join  XHEAD h on s.CODE=h.CODE left join  XSECT c2 on s.VENDOR=c2.BUMO \r\n left join XSECT c3 on s.HOKAN=c3.BUMO left join XSLIP s2 on s.PORDER=s2.PORDER and s.PEDA=s2.PEDA and s2.KBAN=0 left join( select  SUM(sa2.JITU0) as SumZan, sa2.PORDER,sa2.PEDA from "
                        + AppStartup.SActTbl + " sa2 \r\n where  (sa2.JITU0-sa2.HAIKI)-(sa2.TUVOL+sa2.KARIUVOL)>0 and sa2.KBAN=0   and (sa2.AKUBU=N'I' or sa2.AKUBU=N'J' or sa2.AKUBU=N'K' or sa2.AKUBU=N'L' or sa2.AKUBU=N'T' or sa2.AKUBU=N'Z' or sa2.AKUBU=N'Q')\r\n group by sa2.PORDER,sa2.PEDA) \r\n tes on tes.PORDER = s.PORDER and tes.PEDA = s.PEDA left join (select SUM(HVOL) as LpHVol,lp2.PORDER,lp2.PEDA from "
                        + AppStartup.LnkPTbl + " lp2 group by lp2.PORDER,lp2.PEDA) tes2 on lp.PORDER = tes2.PORDER and lp.PEDA = tes2.PEDA ,(select N'' as SEIBAN,0 as BEDA "
                        + SqlHelper.SQL.FromDummyTbl() + " ) se \r\n Where  "
                        + SqlHelper.SQL.Case("", new WhenThenPair("((s.JITU0)-(s.TUVOL+s.KARIUVOL)) >= tes.SumZan - tes2.LpHVol", "tes.SumZan - tes2.LpHVol"), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))")
                        + ">0 and s.KBAN=0 and (s.AKUBU=N'I' or s.AKUBU=N'J' or s.AKUBU=N'K' or s.AKUBU=N'L' or s.AKUBU=N'T' or s.AKUBU=N'Z' or s.AKUBU=N'Q') "
                        + SqlHelper.AndPlus("s.CODE=" + SqlHelper.QuoteValue(actRow.Code))
                        + "\r\n union \r\n select lp.SEIBAN,lp.BEDA, 'P' as FROMPS,s.PORDER,s.PEDA,s.BUN,s.CODE," + SqlHelper.MojiIns_Cast("") + " as VCODE," + SqlHelper.MojiIns_Cast("") + " as VENDOR," + SqlHelper.MojiIns_Cast("") + " as BUMO,s.KUBU,s.HID,\r\n"
                        + SqlHelper.SQL.Cast(SqlHelper.SQL.Case("", new WhenThenPair("(s.JITU0)-(s.TUVOL+s.KARIUVOL)>= (se.KVOL-se.HVOL)", SqlHelper.SQL.Case("", new WhenThenPair("(se.KVOL-se.HVOL)>=lp.HVOL", "lp.HVOL"), "(se.KVOL-se.HVOL)")), "(s.JITU0)-(s.TUVOL+s.KARIUVOL)"), false)
                        + " as ZAN \r\n,s.JITU0,s.TUVOL,s.KARIUVOL,s.HAIKI,0 as FURYOUVOL,0 as MINASIZAIK," + SqlHelper.MojiIns_Cast("") + " as AKUBU," + SqlHelper.MojiIns_Cast("") + " as AKUBU2," + SqlHelper.MojiIns_Cast("") + " as IDATE,s.FDATE,s.GDATE,s.LOTNAME,s.HOKAN,s.NOTE,h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME\r\nfrom XPACT s left join "
                        + AppStartup.LnkPTbl + " lp on lp.PORDER = s.PORDER and lp.PEDA = s.PEDA left join XSEIB se on lp.SEIBAN = se.SEIBAN and lp.BEDA = se.BEDA left join XHEAD h on s.CODE=h.CODE left join XSECT c2 on "
                        + SqlHelper.MojiIns_Cast("") + "=c2.BUMO left join XSECT c3 on s.HOKAN=c3.BUMO left join XPICK s2 on s.HID=s2.HID and s.PORDER=s2.PORDER and s.PEDA=s2.PEDA and s.CODE=s2.CODE\r\n where  "
                        + SqlHelper.IsNotNull("se.SEIBAN", false) + " and "
                        + SqlHelper.SQL.Case("", new WhenThenPair("(s.JITU0)-(s.TUVOL+s.KARIUVOL)>= (se.KVOL-se.HVOL)", SqlHelper.SQL.Case("", new WhenThenPair("(se.KVOL-se.HVOL)>=lp.HVOL", "lp.HVOL"), "(se.KVOL-se.HVOL)")), "(s.JITU0)-(s.TUVOL+s.KARIUVOL)")
                        + " >0 and (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4)) "
                        + SqlHelper.AndPlus("s.CODE=" + SqlHelper.QuoteValue(actRow.Code))
                        + "\r\n union \r\n select NULL as SEIBAN,NULL as BEDA,'P' as FROMPS,s.PORDER,s.PEDA,s.BUN,s.CODE," + SqlHelper.MojiIns_Cast("") + " as VCODE," + SqlHelper.MojiIns_Cast("") + " as VENDOR," + SqlHelper.MojiIns_Cast("") + " as BUMO,NULL as KUBU,0 as HID, \r\n"
                        + SqlHelper.SQL.Cast(SqlHelper.SQL.Case("", new WhenThenPair(SqlHelper.IsNull("lp.PORDER", false), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))"), SqlHelper.SQL.Case("", new WhenThenPair("((s.JITU0)-(s.TUVOL+s.KARIUVOL))>=tes.SumZan - tes2.LpHVol", "tes.SumZan - tes2.LpHVol"), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))")), false)
                        + " as ZAN\r\n,s.JITU0,s.TUVOL,s.KARIUVOL,s.HAIKI,0 as FURYOUVOL,0 as MINASIZAIK," + SqlHelper.MojiIns_Cast("") + " as AKUBU," + SqlHelper.MojiIns_Cast("") + " as AKUBU2," + SqlHelper.MojiIns_Cast("") + " as IDATE,s.FDATE,s.GDATE,s.LOTNAME,s.HOKAN,s.NOTE,h.NAME,c2.BNAME as VENDORNAME,c3.BNAME as HOKANNAME\r\nfrom XPACT s left join "
                        + AppStartup.LnkPTbl + " lp on lp.PORDER = s.PORDER and lp.PEDA = s.PEDA left join XHEAD h on s.CODE=h.CODE left join XSECT c2 on "
                        + SqlHelper.MojiIns_Cast("") + "=c2.BUMO left join XSECT c3 on s.HOKAN=c3.BUMO left join XPICK s2 on s.HID=s2.HID and s.PORDER=s2.PORDER and s.PEDA=s2.PEDA and s.CODE=s2.CODE\r\n left join( select  SUM(sa2.JITU0) as SumZan, sa2.PORDER,sa2.PEDA\r\n from XPACT sa2 \r\n where  (sa2.JITU0)-(sa2.TUVOL+sa2.KARIUVOL)>0 and  (sa2.DORIREKIKO<>0 or sa2.DOSEIBAN in(1,2,4)) \r\n group by sa2.PORDER,sa2.PEDA) \r\n tes on tes.PORDER = s.PORDER and tes.PEDA = s.PEDA left join (select SUM(HVOL) as LpHVol,lp2.PORDER,lp2.PEDA from "
                        + AppStartup.LnkPTbl + " lp2 group by lp2.PORDER,lp2.PEDA) tes2 on lp.PORDER = tes2.PORDER and lp.PEDA = tes2.PEDA ,(select N'' as SEIBAN,0 as BEDA "
                        + SqlHelper.SQL.FromDummyTbl() + " ) se \r\n Where "
                        + SqlHelper.SQL.Case("", new WhenThenPair("((s.JITU0)-(s.TUVOL+s.KARIUVOL)) >= tes.SumZan - tes2.LpHVol", "tes.SumZan - tes2.LpHVol"), "((s.JITU0)-(s.TUVOL+s.KARIUVOL))")
                        + ">0 and (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4)) "
                        + SqlHelper.AndPlus("s.CODE=" + SqlHelper.QuoteValue(actRow.Code))
                        + " order by FDATE,PORDER,PEDA,BUN ");
                // If no movement qualifies, the run is cancelled with a message and nothing is
                // allocated.
                if (source.GetSQL(sql, false, null))
                {
                    do
                    {
                        // ZAN is read as text, and only the part before its first "(" is used; if
                        // there is no "(" the whole string is used. For example "12.5(x)" is read
                        // as 12.5. Every later ConvD of ZAN relies on this length.
                        zanLength = (source.GetStr("ZAN").IndexOf("(")); if (zanLength == -1) { zanLength = (source.GetStr("ZAN").Length); }
                        // shortage is the sum of open remainders (JITU0 over TUVOL+KARIUVOL) in
                        // PActTbl and SActTbl for this movement's code, HOKAN and order/branch. It
                        // acts as a cap that shrinks with each allocation.
                        shortage = SqlHelper.GetDcm(" select SUM(( JITU0)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.PActTbl
                            + " where ( JITU0)>( TUVOL +  KARIUVOL) and   CODE=" + SqlHelper.QuoteValue(source.Code)
                            + " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) ) and   HOKAN=" + SqlHelper.QuoteValue(source.Hokan)
                            + " and " + SqlHelper.MakePOrderEStr(source.POrder, source.ProcessBranch, ""));
                        shortage = shortage + SqlHelper.GetDcm(" select SUM(( JITU0)-( TUVOL+ KARIUVOL)) as ZAN from " + AppStartup.SActTbl
                            + " where ( JITU0)>( TUVOL+ KARIUVOL) and  KBAN=0  and ( AKUBU=N'I' or  AKUBU=N'J' or  AKUBU=N'K' or  AKUBU=N'L' or  AKUBU=N'T' or  AKUBU=N'Z' or  AKUBU=N'Q') and   CODE=" + SqlHelper.QuoteValue(source.Code)
                            + " and  ( DORIREKIKO<>0 or  DOSEIBAN in(1,2,4) ) and   HOKAN=" + SqlHelper.QuoteValue(source.Hokan)
                            + " and " + SqlHelper.MakePOrderEStr(source.POrder, source.ProcessBranch, ""));

                        // Order, branch and FROMPS are joined into one key. "A100", 2 and "S" give
                        // "A1002S", so an S row and a P row with the same order keep separate
                        // totals.
                        orderKey = source.POrder + source.ProcessBranch.ToString() + source.fromPS;
                        if (!allocatedByOrder.ContainsKey(orderKey))
                        {
                            allocatedByOrder.Add(orderKey, decimal.Zero);
                        }

                        DataRowEditor seibanRows;
                        seibanRows = new DataRowEditor();
                        bool allocatedFromSeiban = false;
                        if (TextExtensions.isNotNull(source.Seiban))
                        {
                            // Loads the link rows of this movement's order together with their
                            // SEIBAN remaining (KVOL-HVOL as SZAN). extraCondition is appended as
                            // an extra AND filter.
                            if (seibanRows.GetSQL(" select se.KVOL-se.HVOL as SZAN,se.SEIBAN,se.BEDA,lp.HVOL,se.KVOL from " + AppStartup.LnkPTbl + " lp inner join " + AppStartup.SeibTbl + " se on se.SEIBAN = lp.SEIBAN and se.BEDA = lp.BEDA where " + SqlHelper.MakePOrderEStr(source.POrder, source.ProcessBranch, "lp") + SqlHelper.AndPlus(extraCondition), false, null))
                            {
                                do
                                {
                                    // Small is applied pairwise to HVolume, the request still
                                    // open, SZAN and shortage, and the result is then bounded by
                                    // ZAN. If Small yields the lesser value, then HVolume 5, open
                                    // request 8, SZAN 6, shortage 10 and ZAN 4 give an allocation
                                    // of 4.
                                    allocQty = UiMessages.Small(seibanRows.HVolume, UiMessages.Small(requested - allocatedSum, UiMessages.Small(seibanRows.GetDcm("SZAN"), shortage)));
                                    allocQty = UiMessages.Small(UiMessages.ConvD(TextExtensions.Substr(source.GetStr("ZAN"), 0, zanLength)), allocQty);
                                    if (allocQty > decimal.Zero)
                                    {
                                        allocator.HikiateFromRece((DataRowEditor)receipt, seibanRows.Seiban, seibanRows.BEda, false, allocQty, false);

                                        allocatedByOrder[orderKey] += allocQty; //外部発注単位の引当数の総計

                                        allocatedSum += allocQty; //親品目の引当数の総計

                                        // All three counters move together, so the next link row,
                                        // and the next movement, see reduced limits.
                                        shortage -= allocQty;   //不足数の更新
                                    }
                                }
                                while (seibanRows.Next());
                                // The flag is set whenever link rows exist, even if every allocQty
                                // was zero. That alone keeps the receipt-seiban path below from
                                // running for this movement.
                                allocatedFromSeiban = true;
                            }
                        }

                        // This path runs only when no linked rows existed, some remainder is still
                        // open and part of the request is unmet.
                        if (!allocatedFromSeiban && shortage > decimal.Zero && requested - allocatedSum > decimal.Zero)
                        {
                            TTaishouRc target;
                            MultiValueMap targets;
                            LinkPRecord pendingLink;
                            PurchaseLinkLedger purchaseLinks = new PurchaseLinkLedger();
                            SeibanTable seiban;
                            SalesLinkLedger salesLinks = new SalesLinkLedger();
                            // The starting amount is bounded by the open request, this movement's
                            // ZAN and the receipt's KeyVolume.
                            decimal newQty = UiMessages.Small(requested - allocatedSum, UiMessages.Small(UiMessages.ConvD(TextExtensions.Substr(source.GetStr("ZAN"), 0, zanLength)), receipt.KeyVolume));
                            seiban = new SeibanTable();
                            // If the receipt already has a seiban, its KeyVolume grows by newQty
                            // and HVolume is raised to match. newQty then becomes the HVolume
                            // increase. Example: KeyVolume 3, HVolume 3, newQty 2 gives KeyVolume
                            // 5 and an allocation of 2. If HVolume had been 1, the increase would
                            // be 4.
                            if (seiban.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(receipt.SOrder, receipt.SlipNumber, ""), false, null))
                            {
                                decimal previousHVolume = seiban.HVolume;
                                seiban.KeyVolume = seiban.KeyVolume + newQty;
                                seiban.Update(false, "", false, true);
                                seiban.HVolume = seiban.KeyVolume;
                                allocator.HikiateFromRece((DataRowEditor)receipt, receipt.SOrder, receipt.SlipNumber, true, seiban.HVolume - previousHVolume, true);
                                newQty = seiban.HVolume - previousHVolume;
                            }
                            else
                            {
                                // With no existing seiban, one is made from the receipt. Its
                                // KeyVolume is then bounded by newQty, shortage and ZAN, and that
                                // bound becomes newQty.
                                allocator.MakeSeibanFromRece(itemResolver, salesLinks, seiban, receipt, ref Records.ItemRc, TMakeSeibanMode.ExceptMakeSeiban, false, newQty);

                                seiban.KeyVolume = UiMessages.Small(UiMessages.Small(newQty, shortage), UiMessages.ConvD(TextExtensions.Substr(source.GetStr("ZAN"), 0, zanLength)));
                                newQty = seiban.KeyVolume;

                            }
                            seiban.HLevel = 1;

                            target = new TTaishouRc();
                            target.Code = source.Code;
                            target.POrder = source.POrder;
                            target.PEda = source.ProcessBranch;
                            targets = new MultiValueMap();
                            targets.Add(target.Code, target);
                            // The same quantity is added to the order total and, a few steps
                            // below, to allocatedSum, so the link written afterwards covers it.
                            allocatedByOrder[orderKey] += newQty;
                            // Inserts a link row for the seiban under the fixed order value
                            // "Mihikiate" with branch 0, carrying newQty, before HikiateAll runs
                            // against the one target built above.
                            pendingLink = new LinkPRecord();
                            pendingLink.Seiban = seiban.Seiban;
                            pendingLink.BEda = seiban.BEda;
                            pendingLink.HVol = newQty;
                            pendingLink.POrder = "Mihikiate";
                            pendingLink.PEda = 0;
                            purchaseLinks.GetNoData();

                            purchaseLinks.Insert(pendingLink);
                            allocator.HikiateAll(seiban, targets, true, true, null, false, TSeibanTenkaiMode.NoHikiateSeibanTenkai, false);
                            allocatedSum += newQty;

                            seiban.Update(false, "", false, true);

                            // A "Mihikiate" row that still exists for this seiban after HikiateAll
                            // and the seiban update is treated as a failure, and the run is
                            // cancelled.
                            if (SqlHelper.ExistsSQL(" select SEIBAN from " + AppStartup.LnkPTbl + " where " + SqlHelper.MakeSeibEStr(pendingLink.Seiban, pendingLink.BEda, "") + " and " + SqlHelper.MakePOrderEStr("Mihikiate", 0, "")))
                            {
                                AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40319));
                            }
                        }

                        // A link record is written only when this movement's key has a positive
                        // total waiting.
                        if (allocatedByOrder.ContainsKey(orderKey) && allocatedByOrder[orderKey] > decimal.Zero)
                        {
                            ActLinkRecord link = new ActLinkRecord();
                            link.IPOrder = source.POrder;
                            link.IEda = source.ProcessBranch;
                            link.IBun = source.Portion;
                            link.FromPS = source.fromPS;
                            link.SOrder = actRow.SOrder;
                            link.SEda = actRow.SlipNumber;
                            // Bun and RAID are taken from the current maximum values in the
                            // database. This depends on earlier inserts in the same transaction
                            // being visible here.
                            link.Bun = SqlHelper.GetMaxBunRAct1(actRow.SOrder, actRow.SlipNumber);
                            link.RAID = CommonLib.GetMaxID(AppStartup.LnkATbl);
                            // The link takes at most this movement's ZAN, and any excess stays
                            // under the key for a later row. Example: total 7 and ZAN 4 give a
                            // link of 4 with 3 left over. Total 2 and ZAN 4 give a link of 2 with
                            // 0 left.
                            if (allocatedByOrder[orderKey] >= UiMessages.ConvD(TextExtensions.Substr(source.GetStr("ZAN"), 0, zanLength)))
                            {
                                link.Jitu = UiMessages.ConvD(TextExtensions.Substr(source.GetStr("ZAN"), 0, zanLength));
                                link.Jitu0 = UiMessages.ConvD(TextExtensions.Substr(source.GetStr("ZAN"), 0, zanLength));
                                allocatedByOrder[orderKey] = (allocatedByOrder[orderKey] - (UiMessages.ConvD(TextExtensions.Substr(source.GetStr("ZAN"), 0, zanLength))));
                            }
                            else
                            {
                                link.Jitu = allocatedByOrder[orderKey];
                                link.Jitu0 = allocatedByOrder[orderKey];
                                allocatedByOrder[orderKey] = decimal.Zero;
                            }

                            // The receipt's ActualQuantity grows by each link, so when it is
                            // inserted at the end it reflects all linked quantity.
                            receipt.ActualQuantity += link.Jitu0;
                            link.Hokan = source.Hokan;
                            link.LotName = source.LotName;
                            // Loads the item, section, customer and currency records for actRow
                            // into Records. The validation below reads them through ref
                            // parameters.
                            itemResolver.SetRcs(actRow.Code, actRow.Hokan, actRow.Cust, actRow.FDate, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.CurrRc);

                            bool isValid = false;
                            int errorIndex = 0;
                            string errorText = "";
                            // The column checks stop at the first column that fails, and a failed
                            // check cancels the whole transaction below.
                            foreach (DataColumn column in actCopy.Table.Columns)
                            {
                                string columnName = column.ColumnName;
                                isValid = itemResolver.CheckRece(false, actRow, SelectedDMode, columnName, ref errorIndex, ref errorText, ref Records.ItemRc, ref Records.SectRc, ref Records.CustRc, ref Records.NoubaRc, ref Records.CurrRc, true, default(TReceRc), false, true, default(TRActRc), null);
                                if (!isValid) { break; }
                            }
                            if (isValid)
                            {
                                // CheckRAct runs only if every column check passed. It validates
                                // the row against MainData and thisTaxRate.
                                isValid = itemResolver.CheckRAct(actRow, (ReceiptTableAccess)(object)MainData, thisTaxRate, Records.ItemRc, Records.CustRc, "");
                            }
                            if (!isValid)
                            {
                                AppStartup.Err.CancelProc(errorText);
                            }

                            // The total and the insert happen only after validation, so a
                            // cancelled check adds nothing to linkedTotal.
                            linkedTotal = linkedTotal + link.Jitu0;
                            links.Insert(link);
                            UpdateActualQuantity(actRow, link);
                        }
                    }
                    while (source.Next());

                }
                else
                {
                    // Reached when the candidate query returns no rows.
                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(46270));
                }

                TAkubu akubu;
                TDMode dmode;
                // The account type comes from the bar first. The row's own AccountClass is used
                // only when the bar yields the err type and the row has a value.
                akubu = GetAKTYpe(GetAkubuFromBar());
                dmode = SelectedDMode;
                if (TextExtensions.isNotNull(actRow.AccountClass) && akubu == TAkubu.err) { akubu = GetAKTYpe(actRow.AccountClass); }
                // Both price fields are set to the linked total, replacing the requested amount
                // read at the start.
                actRow.UnitPrice = linkedTotal;
                actRow.OriginalUnitPrice = linkedTotal;

                // Any KeyVolume still above HVolume after all movements cancels the run. The
                // message includes the HVolume that was reached.
                if (receipt.KeyVolume - receipt.HVolume > decimal.Zero)
                {
                    AppStartup.Err.CancelProc(MessageTranslator.TransMsg(40319) + "\r\n" + MessageTranslator.TransMsg(46271) + receipt.HVolume);
                }
                // Touroku saves using the account type and data mode worked out above.
                Touroku(akubu, dmode, false);

                // In New mode the link table is reloaded from the database for this row's order,
                // branch and portion, and MentHikiateFromLnkA then works on those stored links.
                if (dmode == TDMode.New)
                {
                    links.GetSQL("select * from " + AppStartup.LnkATbl + " where " + SqlHelper.MakeSOrderEBStr(actRow.SOrder, actRow.SlipNumber, actRow.Portion, ""), false, null);
                    MentHikiateFromLnkA(actRow, links, dmode, false);
                }

                // The receipt is inserted as new with SLevel 2 and CaseVolume equal to KeyVolume.
                receipt.SLevel = 2;
                receipt.CaseVolume = receipt.KeyVolume;
                receipt.Insert(receipt.All, TDMode.New, true, false, false);

                // The commit is reached only if no step above threw.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(40318));
            }
            catch (Exception ex)
            {
                ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(40318), (Exception)null);
                // The transaction is rolled back before the error is shown, so what the user sees
                // reflects a database with none of this run's changes.
                AppStartup.Err.Show(MessageTranslator.TransMsg(40318), ex, 0);
            }
        }

        /// <summary>
        /// Allocation through links runs before the view switches back, so it uses the current
        /// view's data.
        /// </summary>
        private void OnBackClicked(object sender, EventArgs e)
        {
            AllocateWithLinks();
            viewSwitcher.Switch(-1);
        }

        /// <summary>
        /// Non-button senders pass a null button with checked and clicked both false. The display
        /// is refreshed afterwards in either case.
        /// </summary>
        private void OnButtonChecked(object sender, EventArgs e)
        {
            MacroButton button = null;
            bool isChecked = false;
            bool clicked = false;
            if (sender is MacroButton)
            {
                button = (MacroButton)sender;
                isChecked = button.Checked;
                clicked = true;
            }

            MentBtnsChecked(button, isChecked, clicked, null);
            Redisplay(0);
        }

        /// <summary>
        /// When the call comes from a click on a MacroButton, that button's Checked state is
        /// flipped while the two mode buttons are recorded, then flipped back. If the clicked
        /// button is one of the two mode buttons, the saved value is the opposite of its current
        /// state.
        /// </summary>
        public override void SetOrgBtnsChecked(DataHouseControl dataHouse, object btn, bool OnClick)
        {
            base.SetOrgBtnsChecked(dataHouse, btn, OnClick);
            if (OnClick && ((btn is MacroButton)))
            {
                ((MacroButton)btn).Checked = !(((MacroButton)btn).Checked);
            }
            OrgTBtnShukkaChecked = ShukkaModeButton.Checked;

            OrgTBtnKariAriChecked = SubModeButton.Checked;
            if (OnClick && ((btn is MacroButton)))
            {
                ((MacroButton)btn).Checked = !(((MacroButton)btn).Checked);
            }
        }

        /// <summary>
        /// Restores the two mode buttons to the values that SetOrgBtnsChecked recorded.
        /// </summary>
        public override void ReSetBtnsChecked()
        {
            base.ReSetBtnsChecked();
            ShukkaModeButton.Checked = OrgTBtnShukkaChecked;
            SubModeButton.Checked = OrgTBtnKariAriChecked;
        }

        /// <summary>
        /// The base handling and the checks below use MyDh, or ActiveDh when MyDh is null.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl house;
            if (TextExtensions.isNull(MyDh))
            {
                house = ActiveDh;
            }
            else
            {
                house = MyDh;
            }

            base.MentBtnsChecked(obj, SelectChecked, OnClick, house);
            MacroButton button = null;
            if (obj is MacroButton)
            {
                button = (MacroButton)obj;
            }

            bool isLinkSql = false;
            // Any string argument that contains "LinkSQL" counts the same as pressing BtnAll or
            // BtnDo.
            if ((obj is string) && UiMessages.ConvS(obj, false).Contains("LinkSQL"))
            {
                isLinkSql = true;
            }

            // Pressing BtnAll or BtnDo, or passing a LinkSQL string, clears both mode buttons
            // after the base class has done its handling.
            if (((object)button == (object)house.BtnAll || (object)button == (object)house.BtnDo) | isLinkSql)
            {
                ShukkaModeButton.Checked = false;
                SubModeButton.Checked = false;
            }
        }
    }
}
