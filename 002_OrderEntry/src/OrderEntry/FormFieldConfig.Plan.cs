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
                // name CUSTNAME, and lists its part rows (AllocationTreeForm.Checks.cs:15-29, 286-289); a
                // new part row takes the header's SEIBAN and NDATE (AllocationTreeForm.Panels.cs:944-951).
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
            // calendar of its department come with it, and the item's BUNR and the department's
            // name BUMONAME, which the copy (#376) takes (DataHouseControl.RowEdits.cs:413-420).
            if (FrmName == "PSeik" && gNum == 0)
            {
                Fields(def, "CODE,NAME,BUMO,NEXTBUMO,SKUBU,HOKAN,SKAKU,SDKAKU,RECOVER,FIXLEVEL,TOUGETU,RAIGETU", "XSEIK", "XHEAD", "XITEM");
                def[5] = "select s.*, h.NAME, h.DOSEIBAN, h.DOFUKUSUU, i.FIXLEVEL, i.LEAD, i.MINZAIK, i.MAXZAIK, i.BUNR, c.CALEN, c.BNAME as BUMONAME, 0 as TOUGETU, 0 as RAIGETU";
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
                // The signal board's slips carry their start signal, SIGNAL, which CalcCanStart
                // writes into the grid column of that name (FormManager.Helpers.cs:150) and On_CalcFields
                // colours by it (ASingForm.cs:645-662); its quantity fill leaves it out of the
                // slip's update (MainData.Update(..., "SIGNAL"), ASingForm.cs:1222, 1239).
                if (FrmName == "ASing" && gNum == 0) def[5] += ", '' as SIGNAL";
                // Its print reads the sections of the slip's department and store as c1 and c4
                // (MakePickListData, ASingForm.cs:390).
                if (FrmName == "ASing" && gNum == 0) def[6] += " left join XSECT c1 on c1.BUMO=s.BUMO left join XSECT c4 on c4.BUMO=s.HOKAN";
            }
            // Arrangement (AllocationPanel): the slips, the header and the product, material and
            // information tabs, each read as SlipTable. The three tabs (2-4) borrow the slips' query
            // (their AlterDh), so they get none of their own.
            else if (FrmName == "PInpt" && gNum <= 4)
            {
                if (gNum <= 1) TableQuery(def, "XSLIP", "s", "PORDER");
                // Its own field list, so that its date fields are dates (SetTpFromList).
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XSLIP").GetFieldNameList), "XSLIP");
            }
            // Substitutes (ReplacementForm): the issue instructions k of the slips (XHIKI, a
            // HikiTable: the substitute reads each one's KEDA and KVOL, :875-877 and :917-919, checks
            // it by HID, :803, and puts it back as THikiRc; its filters name k.KVOL, k.TJITU,
            // k.PICKVOL, k.IPORDER), every field an edit field with its own type. Its navigator (1)
            // gives the boxes it finds by name (CODE, NDATE, PDATE, PORDER, PEDA, OYACODE, KEDA,
            // :132-229, filtering k by them) and the names it fills (NAME, OYANAME, :660-680).
            else if (FrmName == "PChng" && gNum <= 1)
            {
                TableQuery(def, "XHIKI", "k", "HID");
                if (gNum == 0) Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XHIKI").GetFieldNameList), "XHIKI");
                else
                {
                    def[5] += ", h.NAME, o.NAME as OYANAME";
                    def[6] += " left join XHEAD h on h.CODE=k.CODE left join XHEAD o on o.CODE=k.OYACODE";
                    Fields(def, "CODE,NAME,NDATE,PDATE,PORDER,PEDA,OYACODE,OYANAME,KEDA", "XHIKI", "XHEAD");
                }
            }
            // Issue results (ActInputForm): 0 the issue instructions (HikiTable, XHIKI k), which its
            // new-mode filter reads with their section se (KVOL, TJITU, PSUMI, se.GKU:
            // ActInputForm.cs:240-259); 1 the entry and 2 its result list, ActTable (XHACT a), which
            // the result filter, the slip's link and the daily report name a (:287, :1057, and
            // DataEntryForm.BulkReplace.cs:561-565), with the instruction's SEIBAN and BEDA that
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
                TablePanel(def, "XPACT", "p", "PORDER", null);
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
            // (LoadForm.cs:85, :67), writes YOURYOU and JYUURYOU into each row's grid cells
            // (:146-147), and the load's move reads the item's NAME and the CUSTNAME
            // (DeliveryForm.cs:1270). The delivery runs' print fills it with its own select (d.*,
            // OD, i.NAME: DeliveryForm.cs:814-824), and Mono's grid keeps the column positions of
            // the first query: YOURYOU and JYUURYOU are the grid's own columns, not selected.
            else if (FrmName == "HLoad" && gNum == 0)
            {
                TableQuery(def, "XLOAD", "d", "VORDER");
                def[5] += ", i.NAME, c.CNAME as CUSTNAME";
                def[6] += " left join XHEAD i on i.CODE=d.CODE left join XCUST c on c.CUST=d.CUST";
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable("XLOAD").GetFieldNameList) + ",NAME,CUSTNAME,YOURYOU,JYUURYOU", "XLOAD", "XHEAD");
            }
            // Item templates (ItemMasterForm, MTmpl) and structures (BomDetailForm, MTogo), one
            // code over two tables: the templates (XTMPL) and the structures (XTOGO), read as the
            // tree master QMMst reads XMMST, the list as t1 and its sub panel (1,
            // ItemMasterForm.cs:81, BomDetailForm.cs:190) as t2, which GetSubData and
            // RefreshSubData filter on t2.CID (:231, BomDetailForm.Events.cs:394), in the order of
            // the rows' paths SAIKILVL (:1094-1106), as the structure search (STogo) lists them:
            // a child under its parent. The list's boxes are the table's fields: the add focuses
            // CODE (:1120, BomDetailForm.EditButtons.cs:217), whose check fills the row from the item's
            // masters, and a numbered slot's KOUTWCODEn refills that slot (:997-1040,
            // BomDetailForm.Validation.cs:342). The sub panel's process columns KOUTKBAN .. KOUTTAXKUBU,
            // which the code copies into the numbered slots (:273-296, BomDetailForm.EditButtons.cs:34-95),
            // are the first slot's columns under the names the field definitions give them for
            // XTMPL and XTOGO (FieldDefinitionForm.FieldLoad.cs:444-449).
            else if ((FrmName == "MTmpl" || FrmName == "MTogo") && gNum <= 1)
            {
                string a = gNum == 0 ? "t1" : "t2", table = FrmName == "MTmpl" ? "XTMPL" : "XTOGO";
                if (gNum == 0) TablePanel(def, table, a, "CID", a + ".SAIKILVL");
                else TableQuery(def, table, a, "CID", a + ".SAIKILVL");
                if (gNum == 1)
                    foreach (string k in "KBAN,WCODE,WNAME,VENDOR,LEAD,KOUKI,TANIKOUKI,FURYOU,DTIME,STIME,TID,VCODE,TDATE,EDATE,TVOL,SPRICE,PRICE,TAXRATE,TAXKUBU".Split(','))
                        def[5] += ", t2.KOUT" + k + "1 as KOUT" + k;
            }
            // Picking results (PickActForm): the picking lines, the result entered and its list
            // (PActBusiness), the navigator's header. The result's boxes are the table's fields, of
            // which SetTEditDBValidatedEvent finds MOTO and HOKAN (PickActForm.cs:1505-1521); the
            // navigator's boxes are the ones it finds by name (:165-280).
            else if (FrmName == "APick" && gNum <= 3)
            {
                if (gNum == 1) TablePanel(def, "XPACT", "p", "HID", null);
                else TableQuery(def, gNum == 2 ? "XPACT" : "XPICK", "p", "HID");
                if (gNum == 3) PickNavigator(def, "p");
            }
            // Projects (ProjectEditForm): the project lines p (ProjectTable) of the main panel (0)
            // and of the navigator's first-process row (5), with the item's NAME from h as the code's
            // own queries join it (ProjectEditForm.SeibanAllocation.cs:73; .StockAdvance.cs:440-445 filters the panel by
            // h.DOSEIBAN; MainData.Name .Validation.cs:512, .TreeCompare.cs:60, .Display.cs:41/152, ProjNaviData.Name
            // .Display.cs:460). Panel 0 also carries the item's DKAKU (DisplayRounding .Display.cs:404-406,
            // .UpdateChecks.cs:72), LEAD and PICKKU and the vendor's name (VendorName .UpdateChecks.cs:37/55) and details,
            // the boxes ApplyRequiredColors finds (.Display.cs:40-141); its where is the [RBAN] that
            // PrepareSQL fills (.EditButtons.cs:163-165). Every line field is a box: the code finds SEIBAN,
            // PSTATUS, CODE, NAME and HOKAN (.TreeCompare.cs:74-127, Partial.cs:144-155, .UpdateChecks.cs:97,
            // .EditButtons.cs:72-74); PSTATUS follows the line's keys, not before them: the panel's first box
            // takes the focus when the close disposes the grid (DataEntryForm.Lifecycle.cs:867; .NET's and
            // Mono's containers both select their first tab stop then), and the status box's Enter
            // reads the stored status of the current line (.Validation.cs:135, Partial.cs:569-570), which a
            // screen with nothing listed has not. The tabs 2-4 borrow panel 0's query (their
            // AlterDh) and list and edit the same fields. The templates (1, SubDh) are route rows t
            // (XTEIK: PCODE and JEDA .EditButtons.cs:240-246, t.NEXTEDA .EditButtons.cs:178, TEKIYOU opened
            // Partial.cs:368). The navigator opens SEIBAN and JEDA (Partial.cs:46-61); the seiban list (6) is a SeibanTable whose
            // new row needs SEIBAN, CODE, NAME, BUMO, KVOL and NDATE (.Display.cs:499, Partial.cs:89-134),
            // with the department's BUMONAME (.UpdateChecks.cs:55). The tabs (0-4) are titled as the designers
            // title them (DataEntryForm.Layout.cs:1239/1254, ProjectEditForm.Designer.cs:506/526/546), which
            // SetAllDh overwrites with the panel's title (DataEntryForm.GridData.cs:513): untitled, the
            // tabs were a few pixels high, and a box's check recalculated every panel whose title
            // is a tab's (DataEntryForm.TabsValidation.cs:441-444), the untitled seiban list too (RowRBanAt).
            else if (FrmName == "Proje" && gNum <= 6)
            {
                string table = gNum == 1 ? "XTEIK" : gNum == 6 ? "XSEIB" : "XPROJ";
                if (gNum == 0 || gNum == 5) TableQuery(def, table, "p", "SEIBAN", "p.SEIBAN, p.BEDA, p.JEDA");
                if (gNum == 1) TableQuery(def, table, "t", "PCODE", "t.PCODE, t.JEDA");
                if (gNum <= 4) def[1] = MessageTranslator.TransMsg(new[] { 28328, 28329, 33331, 30143, 30141 }[gNum]);
                if (gNum == 6) TableQuery(def, table, "s", "SEIBAN");
                string fields = string.Join(",", AppStartup.Teigi.GetTable(table).GetFieldNameList);
                if (gNum == 0)
                {
                    def[5] = "select p.*, h.NAME, i.DKAKU, i.LEAD, i.PICKKU, v.BNAME as VENDORNAME, v.DESNAME, v.BUSHO, v.HITO, v.TEL, v.ZIP, v.ADR1, v.ADR2, v.MAIL, v.WEB";
                    def[6] = " from XPROJ p left join XHEAD h on h.CODE=p.CODE left join XITEM i on i.CODE=p.CODE and i.BUMO=p.BUMO left join XSECT v on v.BUMO=p.VENDOR";
                    def[8] = " where [RBAN]";
                }
                if (gNum == 0 || gNum >= 2 && gNum <= 4)
                    fields = fields.Replace("PSTATUS,", "").Replace(",RBAN,", ",RBAN,PSTATUS,").Replace(",CODE,", ",CODE,NAME,").Replace(",VENDOR,", ",VENDOR,VENDORNAME,") + ",DKAKU,LEAD,PICKKU,DESNAME,BUSHO,HITO,TEL,ZIP,ADR1,ADR2,MAIL,WEB";
                if (gNum == 5)
                {
                    def[5] = "select p.*, h.NAME";
                    def[6] = " from XPROJ p left join XHEAD h on h.CODE=p.CODE";
                    fields = "SEIBAN,BEDA,JEDA,CODE,NAME";
                }
                if (gNum == 6)
                {
                    def[5] = "select s.*, h.NAME, b.BNAME as BUMONAME";
                    def[6] = " from XSEIB s left join XHEAD h on h.CODE=s.CODE left join XSECT b on b.BUMO=s.BUMO";
                    fields = "SEIBAN,BEDA,CODE,NAME,BUMO,KVOL,PDATE,NDATE";
                }
                Fields(def, fields, table, "XHEAD", "XITEM", "XSECT");
            }
            // Lot allocations (AllocationForm, ARire): the issue results (XHACT, whose HID, AKUBU,
            // JITU0 and FDATE MentHikiZaikFromARire reads, AllocationForm.cs:290-410) and the
            // allocations (XHIKI, which EachCheckUpdateRecord and the make button read as HikiTable,
            // :443, :604), both as h (MakeFilter :161-176, the make button's lock :585). The
            // screen finds the IPORDER edit of either panel and the KVOL edit of the allocations
            // by name (:101, :740-745). A row's selection offers the lots of its code in the LOTNAME
            // box of either panel (:239-277), which shows the lot of the result s the row is
            // allocated from (IPORDER, IEDA, IBUN, FROMPS).
            else if (FrmName == "ARire" && gNum <= 1)
            {
                string table = gNum == 0 ? "XHACT" : "XHIKI";
                TableQuery(def, table, "h", gNum == 0 ? "AID" : "HID", gNum == 0 ? "h.FDATE, h.AID" : "h.PDATE, h.HID");
                def[5] += ", s.LOTNAME";
                def[6] += " left join VSIKA s on s.PORDER=h.IPORDER and s.PEDA=h.IEDA and s.BUN=h.IBUN and s.FROMPS=h.FROMPS";
                Fields(def, string.Join(",", AppStartup.Teigi.GetTable(table).GetFieldNameList) + ",LOTNAME", table, "XSACT");
            }
            // Team results (UDbub, ATAct): the day's teams t (XTACT, filtered on t.YMD, UDbub.cs:189;
            // its STARTTIME and LASTTIME edits checked by name, :435) and the results s of the day
            // (XSACT, read as ActTable2, :1062; filtered on s.FDATE, :201) with the section c2 whose
            // GKU the show button filters (:248); the results' WMAN, ADTIME, ATIME, VMTIME and
            // SETTACT edits are opened by name (:94-108).
            else if (FrmName == "ATAct" && gNum == 0)
            {
                TablePanel(def, "XTACT", "t", "YMD", "t.YMD, t.VENDOR, t.WMAN");
            }
            else if (FrmName == "ATAct" && gNum == 1)
            {
                TablePanel(def, "XSACT", "s", "PORDER", "s.FDATE, s.WMAN, s.PORDER, s.PEDA, s.KBAN, s.BUN");
                def[6] += " left join XSECT c2 on c2.BUMO=s.VENDOR";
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
            // head h that their designation filters read; picking's print (MakePickData) reads the
            // store picked to as s2, and its split file (SplitByCapacity) the item's pack capacity
            // PCAPA, of its main department as the order view (VRECE) gives it. Picking results
            // read the store too: without a section the design bar is hidden (DataEntryForm.TabsValidation.cs:225).
            if ((FrmName == "PPick" || FrmName == "APick") && gNum == 0)
            {
                def[5] = "select p.*, h.NAME, 0 as PICKLOTS";
                def[6] = " from XPICK p left join XHEAD h on h.CODE=p.CODE left join XSECT s2 on s2.BUMO=p.HOKAN";
                if (FrmName == "PPick")
                {
                    def[5] += ", i.PCAPA";
                    def[6] += " left join XITEM i on i.CODE=p.CODE and i.BUMO=h.MAINBUMO";
                }
            }
        }
    }
}
