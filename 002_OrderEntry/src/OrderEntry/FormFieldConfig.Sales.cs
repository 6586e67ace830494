using System;
using AlneNix;


namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the sales and shipping screens' panels (menu families
        /// E and F), by GetEach key as ProgramDefault fills them. Where a screen's code reads its
        /// detail edits by name, the panel gets its field list, with the table definitions' own
        /// captions (Fields).
        /// </summary>
        static partial void SalesDefaults(string FrmName, int gNum, string[] def)
        {
            // Customer orders: the order lines (the code reads the SORDER, NAME, HOKAN and SLEVEL
            // edits; ReceManager.CheckRece reads the item's NAME and the order amount JYUCHUGAKU
            // as VRECE gives them), the customer header (SubDh, filtered by " CUST="), and the
            // seiban candidates (ShowSeibanCandidates and PrepareSQL filter on f.).
            if (FrmName == "JRece" && gNum == 0)
            {
                def[3] = "SORDER,SEDA,CODE,NAME,CUST,NOUBA,CCODE,RSTATUS,SLEVEL,JDATE,CDATE,HDATE,NDATE,KVOL,CVOL,PRICE,JYUCHUGAKU,TAX,HOKAN,EIGYOU,DOSEIBAN,LINKSLIP,HVOL,TJITU,NOTE";
                Fields(def, def[3], "XRECE", "VRECE");
                def[5] = "select cast(r.KVOL*r.PRICE as decimal(18,2)) as JYUCHUGAKU, h.NAME, r.*";
                def[6] = " from XRECE r left join XHEAD h on h.CODE=r.CODE";
                def[7] = "XRECE r,SORDER";
                def[9] = " order by r.SORDER, r.SEDA";
            }
            else if (FrmName == "JRece" && gNum == 1)
            {
                TableQuery(def, "XCUST", "c", "CUST", "c.CUST");
            }
            else if (FrmName == "JRece" && gNum == 3)
            {
                TableQuery(def, "XSEIB", "f", "SEIBAN", "f.NDATE, f.SEIBAN, f.BEDA");
            }
            // Shipment entry, receipt of payment and picking results: the main panel lists what is
            // worked on (orders, bills, picking plans), the sub panel holds the results that the
            // screens' code reads as their own table classes (RActTable, ReceiptAccess, PActBusiness);
            // receipt of payment lists its payments for modify, delete and negative entry (n.), and
            // picking results its results (p., ActEntryForm.cs:157, :434); its picks are read as p.
            // with their item h. and store, as its navigator, filters and design bar name them.
            else if (FrmName == "JInpt" && gNum <= 1 || (FrmName == "JNyuk" || FrmName == "JPAct") && gNum <= 2)
            {
                string[] table = (FrmName == "JInpt" ? "XRECE r SORDER,XRACT a SORDER" : FrmName == "JNyuk" ? "XSKYU r SKYORDER,XNYUK n NNUM,XNYUK n NNUM" : "XPICK p PORDER,XPACT p PORDER,XPACT p PORDER").Split(',')[gNum].Split(' ');
                def[5] = "select " + table[1] + ".*" + (FrmName == "JInpt" && gNum == 1 ? ", a.URIAGEGAKU+a.TAX as TURIAGE" : "");
                def[6] = " from " + table[0] + " " + table[1] + (FrmName == "JPAct" && gNum == 0 ? " left join XHEAD h on h.CODE=p.CODE left join XSECT s2 on s2.BUMO=p.HOKAN" : "");
                def[7] = table[0] + " " + table[1] + "," + table[2];
                if (FrmName == "JInpt" && gNum == 1)
                {
                    // the shipment's detail edits, which the screen reads and locks by name
                    def[3] = "SORDER,SEDA,BUN,CODE,HOKAN,CUST,NOUBA,CCODE,AKUBU,AKUBU2,JITU,JITU0,APRICE,DISCOUNT,URIAGEGAKU,TAX,TURIAGE,CRATE,NYUKINJYOGAI,HPRICE,IDATE,FDATE,FTIME,KEIRI,DORIREKIKO,DDATE,NOTE";
                    Fields(def, def[3], "XRACT");
                }
                else if (FrmName == "JNyuk" && gNum == 1)
                {
                    // the payment's detail edits (number, kind, bank and bill fields the screen finds by name)
                    def[3] = "NNUM,NEDA,SKYORDER,SKYEDA,CUST,SMONTH,PDATE,NKUBU,AMOUNT,CHARGE,BANK,BILL,BDATE,HITO,KEIRI,NOTE";
                    Fields(def, def[3], "XNYUK");
                }
                else if (FrmName == "JPAct" && gNum == 1)
                {
                    // the picking result's boxes, of which the screen finds MOTO and HOKAN by name
                    Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XPACT").GetFieldNameList), "XPACT");
                }
            }
            // The title panels of shipment entry and picking results: one blank row (an order, a
            // picked part) that the title fields bind to; picking results' is its navigator, whose
            // boxes it finds by name (ActEntryForm.cs:175-290).
            else if (FrmName == "JInpt" && gNum == 4 || FrmName == "JPAct" && gNum == 3)
            {
                string table = FrmName == "JInpt" ? "XRECE" : "XPICK";
                TableQuery(def, table, "t", FrmName == "JInpt" ? "SORDER" : "PORDER");
                if (FrmName == "JPAct") PickNavigator(def, "t");
            }
            // Shipment entry's allocation list (ListHandler): the open remainder ZAN of purchase (S)
            // and production (P) results of the item, with their lots, as AllocateToOrders and
            // CalcHikiateKanou read it (s. results, se. lots; PrepareSQL fills [SERCHDATAS/P]).
            else if (FrmName == "JInpt" && gNum == 3)
            {
                const string lots = " left join XLNKP lp on lp.PORDER=s.PORDER and lp.PEDA=s.PEDA left join XSEIB se on se.SEIBAN=lp.SEIBAN and se.BEDA=lp.BEDA";
                const string open = " where s.JITU0>s.TUVOL+s.KARIUVOL and (s.DORIREKIKO<>0 or s.DOSEIBAN in (1,2,4))";
                def[5] = "select '{0}' as FROMPS, s.PORDER, s.PEDA, s.BUN, s.CODE, s.HOKAN, s.LOTNAME, se.SEIBAN, se.BEDA, s.JITU0-(s.TUVOL+s.KARIUVOL) as ZAN";
                def[20] = " union " + string.Format(def[5], "P") + " from XPACT s" + lots + open + " [SERCHDATAP]";
                def[5] = string.Format(def[5], "S");
                def[6] = " from XSACT s" + lots;
                def[7] = "XSACT s,PORDER";
                def[8] = open + " and s.KBAN=0 and s.AKUBU in ('I','J','K','L','T','Z','Q') [SERCHDATAS]";
                def[9] = " order by FROMPS, PORDER, PEDA, BUN";
            }
            // Shipment entry's links of a shipment to what it was allocated from (LnkATable), and
            // the shipment results that modify, delete and negative entry pick from (r. results,
            // h. items, as MakeFilter's negative entry filter reads them).
            else if (FrmName == "JInpt" && gNum == 5)
            {
                TableQuery(def, "XLNKA", "a", "SORDER", "a.SORDER, a.SEDA, a.BUN, a.REID");
            }
            else if (FrmName == "JInpt" && gNum == 6)
            {
                def[5] = "select h.NAME, r.*, r.URIAGEGAKU+r.TAX as TURIAGE";
                def[6] = " from XRACT r left join XHEAD h on h.CODE=r.CODE";
                def[7] = "XRACT r,SORDER";
                def[9] = " order by r.SORDER, r.SEDA, r.BUN";
            }
            // Billing: the deliveries not yet billed (k., with the customer c. whose closing day
            // the bill takes), and the bills (s.) with their customer's tax rules (c.) that the
            // [INVOICETAX] columns read.
            else if (FrmName == "JSkyu" && gNum == 0)
            {
                def[5] = "select k.*, c.CNAME";
                def[6] = " from VURIK k left join XCUST c on c.CUST=k.CUST";
                def[7] = "VURIK k,SORDER";
                def[8] = " (k.SKYORDER is null or k.SKYORDER='')";
                def[9] = " order by k.CUST, k.FDATE, k.SORDER, k.SEDA, k.BUN";
            }
            else if (FrmName == "JSkyu" && gNum == 1)
            {
                def[5] = "select s.*, c.CNAME, [INVOICETAX]";
                def[6] = " from XSKYU s left join XCUST c on c.CUST=s.CUST";
                def[7] = "XSKYU s,SKYORDER";
                def[9] = " order by s.SMONTH, s.CUST, s.SKYORDER, s.SKYEDA";
            }
            // Delivery-note print: the orders whose notes are printed, as the order view gives them
            // with their open quantity, pack capacity and customer names (PrepareSQL filters r.,
            // the note's pack lines read KVOLZAN, PCAPA and DESNAMEGENP).
            else if (FrmName == "JPrin" && gNum == 0)
            {
                TableQuery(def, "VRECE", "r", "SORDER", "r.HDATE, r.SORDER, r.SEDA, r.REID");
            }
            // Receipt results print (ReceiptActPrintForm, PrinRAct): the shipment results r of its
            // list (0), item tags (2), red slips (3) and delivery notes (4), which its filters read
            // as r.FDATE, r.AKUBU, r.GDDATE and r.DDATE (ReceiptActPrintForm.cs:212-375) and
            // On_CalcFields greys by the SORDER, SEDA and BUN of the row above (:151-170); the item
            // tags split by the item's PCAPA and print where the delivery place has a tag design
            // DESNAMEGENP (:824-852). The links (1, LnkATable) are read as l (:808-810) and
            // filtered as their results r.
            else if (FrmName == "PrinRAct" && gNum <= 4)
            {
                TableQuery(def, gNum == 1 ? "XLNKA" : "XRACT", gNum == 1 ? "l" : "r", "SORDER", gNum == 1 ? "l.SORDER, l.SEDA, l.BUN, l.RAID" : "r.SORDER, r.SEDA, r.BUN");
                if (gNum == 1) def[6] += " left join XRACT r on r.SORDER=l.SORDER and r.SEDA=l.SEDA and r.BUN=l.BUN";
                if (gNum == 2)
                {
                    def[5] += ", i.PCAPA, c2.DESNAMEGENP";
                    def[6] += " left join XHEAD h on h.CODE=r.CODE left join XITEM i on i.CODE=r.CODE and i.BUMO=h.MAINBUMO left join XCUST c2 on c2.CUST=r.NOUBA";
                }
            }
            // Shipment confirmation: the orders by shipping state, which the screen's buttons filter
            // by their delivery date and shipped quantities.
            else if (FrmName == "JOkur" && gNum == 0)
            {
                TableQuery(def, "XRECE", "r", "SORDER", "r.HDATE, r.SORDER, r.SEDA");
            }
            // Estimates (EstimateForm): the estimate view (VMITU, QuoteLedger) that the screen's code
            // reads: the project lines with their item NAME and the subtotal rows on branch 9999,
            // filtered by SEIBAN and BEDA; its MTIME and MPRICE edits are opened for editing and
            // written back to the project lines (EachCheckUpdateRecord). The view's columns, with the
            // project table's captions (NAME and TANI the view's).
            else if (FrmName == "JMitu" && gNum == 0)
            {
                TableQuery(def, "VMITU", "m", "SEIBAN", "m.SEIBAN, m.BEDA, m.NEXTEDA, m.JEDA");
                Fields(def, "SEIBAN,BEDA,JEDA,NEXTEDA,NAME,KVOL,TANI,MTIME,MPRICE,MGAKU,VENDOR", "XPROJ", "VMITU");
            }
            // Daily allocations (AllocationForm2; picking's second panel, JPickForm) of the customer
            // orders (RHikTable): the screens find the IPORDER and MOTO edits by name and filter
            // on the allocation (h. or l.) and its order's item and delivery date (r.); picking's
            // first panel lists its picking lines p (MakeFilter). A lot linked on AllocationForm2
            // reads the item's DORIREKIKO and DOSEIBAN (StockAllocator.Helpers.cs:43,
            // FormManager.AllocationCheck.cs:173) and the order's quantity as RECEVOL (AllocationForm2.cs:398-405).
            else if ((FrmName == "JRire" && gNum == 0) || (FrmName == "JPick" && gNum == 1))
            {
                string a = FrmName == "JRire" ? "h" : "l";
                TableQuery(def, "XRHIK", a, "REID", a + ".SORDER, " + a + ".SEDA, " + a + ".REID");
                def[5] += ", r.CODE, r.HDATE";
                def[6] += " left join XRECE r on r.SORDER=" + a + ".SORDER and r.SEDA=" + a + ".SEDA";
                if (FrmName == "JRire")
                {
                    def[5] += ", r.KVOL as RECEVOL, i.DORIREKIKO, i.DOSEIBAN";
                    def[6] += " left join XHEAD i on i.CODE=r.CODE";
                }
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XRHIK").GetFieldNameList), "XRHIK");
            }
            else if (FrmName == "JPick" && gNum == 0)
            {
                TableQuery(def, "XPICK", "p", "PORDER", "p.PORDER, p.PEDA");
                // The pick list's print (MakePickData) reads the store picked to as s2, and its split
                // file (DesDivideTblMk) the item's pack capacity PCAPA, of its main department as the
                // order view (VRECE) gives it.
                def[5] += ", i.PCAPA";
                def[6] += " left join XHEAD h on h.CODE=p.CODE left join XITEM i on i.CODE=p.CODE and i.BUMO=h.MAINBUMO left join XSECT s2 on s2.BUMO=p.HOKAN";
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XPICK").GetFieldNameList), "XPICK");
            }
            // Shipment-allocation links (LinkForm, LoadForm.cs:228-292): the links of shipments to
            // what they were allocated from (XLNKA); On_CalcFields greys each shipment's follow-on
            // rows by comparing SORDER, SEDA and BUN with the row above (:263-275), so they come in
            // that order, and dims the link columns JITU .. INPUTUSER that it finds by name (:281-291).
            else if (FrmName == "JLnkA" && gNum == 0)
            {
                TablePanel(def, "XLNKA", "a", "SORDER", "a.SORDER, a.SEDA, a.BUN, a.REID");
            }
        }
    }
}
