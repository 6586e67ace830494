using System;
using AlneNix;


namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the planning and production screens' panels (menu
        /// families B and D), by form name and panel number, filled into def as ProgramDefault does.
        /// </summary>
        static partial void PlanDefaults(string FrmName, int gNum, string[] def)
        {
            // Delivery dates (DeliveryForm2): the delivery instructions of customer orders
            // (DeliveryTable) and, below them, the dates worked out for each level of their bill of
            // materials (DeliveryDetailTable), by order number and branch.
            if (FrmName == "PDelv" && gNum <= 1)
            {
                TableQuery(def, gNum == 0 ? "XDELV" : "XDLVM", "d", "SORDER");
                def[9] = gNum == 0 ? " order by d.SORDER, d.IRAIEDA" : " order by d.SORDER, d.IRAIEDA, d.PROCDATE, d.PROCNUM, d.JEDA";
                // the instruction's detail edits, of which the screen finds SORDER and CODE by name
                if (gNum == 0) Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XDELV").GetFieldNameList), "XDELV");
            }
            // The production-number allocation tree (AllocationTreeForm): the part rows as f (its
            // filters), their links to slips (2) and customer orders (3), the order header under
            // the navigator (4, ManufactureOrderLedger), the free slips with the production number
            // they are linked to as SSEIBAN/SBEDA ([SSEIB] is the link join PrepareSQL puts in; se
            // is the linked part row the deeper levels compare), the chosen slips (6) and the
            // customer orders (7).
            else if (FrmName == "PSeib" && gNum == 0)
            {
                TableQuery(def, "XSEIB", "f", "SEIBAN");
                def[5] += ", 0 as JYUCHUGAKU"; // the order amount its grid writes into each row
                def[9] = " order by f.SEIBAN, f.BEDA";
            }
            else if (FrmName == "PSeib" && gNum >= 2 && gNum <= 7)
            {
                string[] tables = { "XLNKP", "XLNKS", "XMFCT", "XSLIP", "XSLIP", "XRECE" };
                TableQuery(def, tables[gNum - 2], "s", gNum == 7 ? "SORDER" : gNum >= 5 ? "PORDER" : "SEIBAN");
                if (gNum == 5)
                {
                    def[5] = "select s.*, h.NAME, lp.SEIBAN as SSEIBAN, lp.BEDA as SBEDA";
                    def[6] = " from XSLIP s inner join XHEAD h on s.CODE=h.CODE [SSEIB] left join XSEIB se on se.SEIBAN=lp.SEIBAN and se.BEDA=lp.BEDA";
                }
                // The order header's SEIBAN box opens the production-number search (SMfct,
                // EditDbControl.cs:1680-1685); the order picked fills the header, with its customer's
                // name CUSTNAME, and lists its part rows (AllocationTreeForm.4.cs:15-29, 286-289); a
                // new part row takes the header's SEIBAN and NDATE (AllocationTreeForm.3.cs:944-951).
                if (gNum == 4)
                {
                    def[5] = "select s.*, c.CNAME as CUSTNAME";
                    def[6] = " from XMFCT s left join XCUST c on c.CUST=s.CUST";
                    Fields(def, "SEIBAN,CUST,CUSTNAME,NDATE", "XMFCT");
                }
            }
            // MRP (MrpForm): the plan rows of each item, route and row kind. Each_Load puts the day
            // columns PV1..Maxb in after the fixed columns; the grid reads SKUBU, SKAKU, SDKAKU and
            // FIXLEVEL by name and writes the month sums into TOUGETU and RAIGETU; the filter buttons
            // name the item as i; the row's name, kind flags, lead time, stock bounds and the
            // calendar of its department come with it.
            if (FrmName == "PSeik" && gNum == 0)
            {
                Fields(def, "CODE,NAME,BUMO,NEXTBUMO,SKUBU,HOKAN,SKAKU,SDKAKU,RECOVER,FIXLEVEL,TOUGETU,RAIGETU", "XSEIK", "XHEAD", "XITEM");
                def[5] = "select s.*, h.NAME, h.DOSEIBAN, h.DOFUKUSUU, i.FIXLEVEL, i.LEAD, i.MINZAIK, i.MAXZAIK, c.CALEN, 0 as TOUGETU, 0 as RAIGETU";
                def[6] = " from XSEIK s inner join XHEAD h on s.CODE=h.CODE left join XITEM i on s.CODE=i.CODE and s.BUMO=i.BUMO left join XSECT c on s.BUMO=c.BUMO";
                def[7] = "XSEIK s,CODE";
                def[9] = " order by s.CODE, s.BUMO, s.NEXTBUMO, s.SKUBU";
            }
            // Its load rows by department (levelling option): the day columns TM1..Maxb follow.
            else if (FrmName == "PSeik" && gNum == 1)
            {
                Fields(def, "BUMO,TKUBU", "XTIME");
                def[5] = "select t.*";
                def[6] = " from XTIME t";
                def[7] = "XTIME t,BUMO";
                def[9] = " order by t.BUMO, t.TKUBU";
            }
            // The item beside the grid, and the detail tabs of a day cell: orders (slips), issue
            // instructions, customer orders, stock and production numbers. The form adds the where.
            else if (FrmName == "PSeik" && gNum == 2)
            {
                def[5] = "select i.*";
                def[6] = " from XITEM i";
                def[7] = "XITEM i,CODE";
            }
            else if (FrmName == "PSeik" && gNum == 3)
            {
                def[5] = "select s.*";
                def[6] = " from XSLIP s";
                def[7] = "XSLIP s,PORDER";
                def[9] = " order by s.NDATE, s.PORDER, s.PEDA";
            }
            else if (FrmName == "PSeik" && gNum == 4)
            {
                def[5] = "select k.*";
                def[6] = " from XHIKI k";
                def[7] = "XHIKI k,HID";
                def[9] = " order by k.PDATE, k.PORDER, k.PEDA";
            }
            else if (FrmName == "PSeik" && gNum == 5)
            {
                def[5] = "select r.*";
                def[6] = " from XRECE r";
                def[7] = "XRECE r,SORDER";
                def[9] = " order by r.HDATE, r.SORDER, r.SEDA";
            }
            else if (FrmName == "PSeik" && gNum == 6)
            {
                def[5] = "select z.*";
                def[6] = " from XZAIK z";
                def[7] = "XZAIK z,CODE";
                def[9] = " order by z.CODE, z.HOKAN";
            }
            else if (FrmName == "PSeik" && gNum == 7)
            {
                def[7] = "XSEIK s,CODE";
            }
            else if (FrmName == "PSeik" && gNum == 8)
            {
                def[5] = "select s.*";
                def[6] = " from XSEIB s";
                def[7] = "XSEIB s,SEIBAN";
                def[9] = " order by s.NDATE, s.SEIBAN, s.BEDA";
            }
            // Manufacturing orders (OrderEntryForm2): the order (ManufactureOrderLedger) and its
            // part rows by production number (SeibanTable).
            else if (FrmName == "PMfct" && gNum <= 1)
            {
                TableQuery(def, gNum == 0 ? "XMFCT" : "XSEIB", "m", "SEIBAN");
                if (gNum == 1) def[9] = " order by m.SEIBAN, m.BEDA";
                // The order's check writes the delivery place's name, NOUBANAME, once the customer
                // order picked (SORDER) or the delivery place changes it (AllocationManager_Seib.cs:626-646, 709-715).
                if (gNum == 0)
                {
                    def[5] = "select m.*, n.CNAME as NOUBANAME";
                    def[6] = " from XMFCT m left join XCUST n on n.CUST=m.NOUBA";
                }
                // Its own field list, so that its date fields are dates (SetTpFromList).
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable(gNum == 0 ? "XMFCT" : "XSEIB").GetFieldNameList), gNum == 0 ? "XMFCT" : "XSEIB");
            }
            // The Gantt chart (DispForm) hides the input columns of its slips.
            else if (FrmName == "PGntCrt" && gNum == 0)
            {
                TableQuery(def, "XSLIP", "s", "PORDER");
            }
            // Results entry (InputForm, AInpt) and the signal board over it (ASingForm) lay out
            // their panels as the receipt results screen that shares their code.
            else if (FrmName == "AInpt" || FrmName == "ASing")
            {
                MateDefaults("AInptM", gNum, def);
                // Its navigator's slips are coloured by what is left and when (On_CalcFields).
                if (gNum == 5) def[5] += ", s.KVOL, s.TJITU, s.PDATE";
                // Its result carries the worker's name (MName) into the next entry.
                if (gNum == 1) { def[5] += ", w.MNAME"; def[6] += " left join XWMAN w on w.WMAN=s.WMAN"; }
            }
            // Arrangement (AllocationPanel): the slips, the header and the product, material and
            // information tabs, each read as SlipTable. Substitutes (ReplacementForm) likewise. The
            // three tabs (2-4) borrow the slips' query (their AlterDh), so they get none of their own.
            else if ((FrmName == "PInpt" && gNum <= 4) || (FrmName == "PChng" && gNum <= 1))
            {
                if (FrmName != "PInpt" || gNum <= 1) TableQuery(def, "XSLIP", "s", "PORDER");
                // Its own field list, so that its date fields are dates (SetTpFromList).
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XSLIP").GetFieldNameList), "XSLIP");
            }
            // Issue results (ActInputForm): the entry and its result list are ActTable (XHACT).
            else if (FrmName == "AInptH" && (gNum == 1 || gNum == 2))
            {
                TableQuery(def, "XHACT", "h", "AID");
            }
            // Picking results (PickActForm): the picking lines, the result entered and its list
            // (PActBusiness), the navigator's header.
            else if (FrmName == "APick" && gNum <= 3)
            {
                TableQuery(def, gNum == 1 || gNum == 2 ? "XPACT" : "XPICK", "p", "HID");
            }
            // Projects (ProjectEditForm): each panel but the first-process one (1) is a ProjectTable,
            // the list of production numbers (6) a SeibanTable; the tabs 2-4 borrow the main panel's
            // query (their AlterDh), so they get none of their own.
            else if (FrmName == "Proje" && gNum <= 6 && (gNum == 0 || gNum >= 5))
            {
                TableQuery(def, gNum == 6 ? "XSEIB" : "XPROJ", "p", "SEIBAN");
            }
            // Picking (PickForm) enters picking lines p; inspection (MainForm4) lists the results
            // to inspect (with the FDATE that its daily filter reads) and, on its second tab,
            // enters inspection records (PendingOrderTable). Every field of the table is an edit
            // field; picking adds the item's name and the PICKLOTS that On_CalcFields fills.
            string[] entry = FrmName == "PPick" && gNum == 0 ? new[] { "XPICK", "p", "PORDER", ",NAME,PICKLOTS" }
                : FrmName == "AKens" && gNum <= 1 ? new[] { gNum == 0 ? "XSACT" : "XKENS", "k", gNum == 0 ? "PORDER" : "SLNO", "" } : null;
            if (entry != null)
            {
                TableQuery(def, entry[0], entry[1], entry[2]);
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable(entry[0]).GetFieldNameList) + entry[3], entry[0], "XHEAD");
            }
            // The picking lines of picking and of picking results carry PICKLOTS, and the item
            // head h that their designation filters read.
            if ((FrmName == "PPick" || FrmName == "APick") && gNum == 0)
            {
                def[5] = "select p.*, h.NAME, 0 as PICKLOTS";
                def[6] = " from XPICK p left join XHEAD h on h.CODE=p.CODE";
            }
        }
    }
}
