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
            // Issue results (ActInputForm): 0 the issue instructions (HikiTable, XHIKI k), which its
            // new-mode filter reads with their section se (KVOL, TJITU, PSUMI, se.GKU:
            // ActInputForm.cs:240-259); 1 the entry and 2 its result list, ActTable (XHACT a), which
            // the result filter, the slip's link and the daily report name a (:287, :1057, and
            // DataEntryForm.9.cs:561-565), with the instruction's SEIBAN and BEDA that
            // GQFMeiSubNewRecord writes into the entry (:871-872), joined as GridSubMeisaiSet joins
            // them (:1164). The entry's boxes are the table's fields, of which
            // SetTEditDBValidatedEvent and Each_Load find PORDER, PEDA, CODE, JITU and HOKAN.
            else if (FrmName == "AInptH" && gNum == 0)
            {
                TableQuery(def, "XHIKI", "k", "HID");
                def[6] += " left join XSECT se on se.BUMO=k.BUMO";
            }
            else if (FrmName == "AInptH" && (gNum == 1 || gNum == 2))
            {
                TableQuery(def, "XHACT", "a", "AID");
                def[5] += ", hi.SEIBAN, hi.BEDA";
                def[6] += " left join XHIKI hi on a.HID=hi.HID";
                if (gNum == 1) Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XHACT").GetFieldNameList), "XHACT");
            }
            // Stock moves (OrderEntryForm): the move entered and its list are PActBusiness (XPACT),
            // which GQFNewRecord (OrderEntryForm.cs:446-451), MECodeExit and the store fill by
            // name and hand to MentPAct_ASoko (:898); the store's repeat check names it p (:896).
            // Its boxes are the table's fields, of which Each_Load and SetTEditDBValidatedEvent
            // find PORDER, CODE, MOTO, HOKAN and IPORDER by name (:81, :165-195).
            else if (FrmName == "ASoko" && gNum == 0)
            {
                TableQuery(def, "XPACT", "p", "PORDER");
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XPACT").GetFieldNameList), "XPACT");
            }
            // The schedule list (ScheduleListForm, AOkur): its filters and its mail read the slips
            // as s (NDATE, KVOL, TJITU, TJITUM, s.DOFUKUSUU, s.VENDOR: ScheduleListForm.cs:210-213,
            // :240-275, :537-540) and its cancel reads them as SlipTable (:658-664); the mail's
            // sheet (2) takes its columns from the same slips (:163, :420-428).
            else if (FrmName == "AOkur" && (gNum == 0 || gNum == 2))
            {
                TableQuery(def, "XSLIP", "s", "PORDER");
            }
            // Work documents print (PrinSagyForm, the class of the material documents print): its
            // documents as the material one's; the issue instructions' tab (1, PrinSagyForm.cs:121)
            // is read as the issue view s, whose PSUMI, DESNAME and YDATE its PrepareSQL puts in
            // ([YDATE], [SELECT]: :339-396) and which it names among its tables (:386, :405).
            else if (FrmName == "PrinSagy" && gNum <= 1)
            {
                if (gNum == 0) MateDefaults("PrinMate", gNum, def);
                if (gNum == 1) TableQuery(def, "VHTMP", "s", "HID");
                def[8] = " where [YDATE] [SELECT]";
            }
            // Work results print (PrinSagyJituForm) is the results print's code (ActualPrintForm)
            // under its own name, so it lays out its panels as the material results print.
            else if (FrmName == "PrinSagyJitu")
            {
                MateDefaults("PrinMateJitu", gNum, def);
            }
            // Production number summary (SeibanSummaryForm, QSeib): the production numbers, whose
            // SEIBAN, BEDA and CUST its On_CalcFields reads to write the order amount JYUCHUGAKU
            // into each row (SeibanSummaryForm.cs:183-187).
            else if (FrmName == "QSeib" && gNum == 0)
            {
                TableQuery(def, "XSEIB", "s", "SEIBAN");
                def[5] += ", 0 as JYUCHUGAKU";
            }
            // Delivery runs (DeliveryForm, Haiso): the runs h (DispatchDataAccess, XHAIS), which its
            // filters read as h.DDATE, h.CAPACITY, h.PAYLOAD, h.HDATE, h.FDATE (DeliveryForm.cs:124-150)
            // and whose VORDER box Each_Load finds by name (:80); On_CalcFields writes CLoadage,
            // WLoadage, CPCNT and WPCNT into each row (:224-230), and the load's move reads the
            // run's vehicle and area names VNAME and AName (:1271).
            else if (FrmName == "Haiso" && gNum == 0)
            {
                TableQuery(def, "XHAIS", "h", "VORDER");
                def[5] += ", v.VNAME, ar.ANAME, 0 as CLoadage, 0 as WLoadage, 0 as CPCNT, 0 as WPCNT";
                def[6] += " left join XVHCL v on v.VEHICLE=h.VEHICLE left join XAREA ar on ar.AREA=h.AREA";
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XHAIS").GetFieldNameList) + ",VNAME,ANAME,CLoadage,WLoadage,CPCNT,WPCNT", "XHAIS", "XVHCL", "XAREA");
            }
            // Loads (LoadForm, HLoad): the loads d (LoadTable, XLOAD), filtered on d.VORDER by the
            // delivery screen (DeliveryForm.cs:466-469, :829); its code reads their VORDER and NOUBA
            // (LoadForm.cs:85, :67), writes YOURYOU and JYUURYOU into each row (:146-147), and the
            // load's move reads the item's NAME and the CUSTNAME (DeliveryForm.cs:1270).
            else if (FrmName == "HLoad" && gNum == 0)
            {
                TableQuery(def, "XLOAD", "d", "VORDER");
                def[5] += ", i.NAME, c.CNAME as CUSTNAME, 0 as YOURYOU, 0 as JYUURYOU";
                def[6] += " left join XHEAD i on i.CODE=d.CODE left join XCUST c on c.CUST=d.CUST";
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XLOAD").GetFieldNameList) + ",NAME,CUSTNAME,YOURYOU,JYUURYOU", "XLOAD", "XHEAD");
            }
            // Item templates (ItemMasterForm, MTmpl): the templates (XTMPL), read as the tree
            // master QMMst reads XMMST, the list as t1 and its sub panel (1, ItemMasterForm.cs:81)
            // as t2, which GetSubData filters on t2.CID (:231); the sub panel's process columns
            // KOUTKBAN .. KOUTTAXKUBU, which the code copies into the template's numbered slots
            // (:273-296), are the first slot's columns under the names the field definitions give
            // them for XTMPL (FieldDefinitionForm.3.cs:444-449).
            else if (FrmName == "MTmpl" && gNum <= 1)
            {
                string a = gNum == 0 ? "t1" : "t2";
                TableQuery(def, "XTMPL", a, "CID", a + ".TREE");
                if (gNum == 1)
                    foreach (string k in "KBAN,WCODE,WNAME,VENDOR,LEAD,KOUKI,TANIKOUKI,FURYOU,DTIME,STIME,TID,VCODE,TDATE,EDATE,TVOL,SPRICE,PRICE,TAXRATE,TAXKUBU".Split(','))
                        def[5] += ", t2.KOUT" + k + "1 as KOUT" + k;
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
