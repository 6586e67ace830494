using System;
using System.Linq;
using AlneNix;


namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the master screens' panels (menu family I) and of the
        /// search windows that look those masters up, as ProgramDefault gives them: the main
        /// table "TABLE alias,KEYFIELD" (key 7), the query over it under that alias (5, 6) and
        /// its order (9); for a panel with edit fields, the fields with the table's own captions
        /// (3, 4), from which the grid and the edit fields are laid out. Panels that borrow
        /// another panel's query (an AlterDh) get none.
        /// The item master and the item search read the item (XITEM i) with its header
        /// (XHEAD h), whose filters name both (the cost run's product filter the head's OYAK,
        /// CostSiboriForm); the item search's vendor filter names its
        /// department (XSECT v). The parts structure shows each row's parent name (OYANAME). A navigation panel (the code to show and the one to copy from)
        /// lists its own fields over the screen's table.
        /// </summary>
        static partial void MasterDefaults(string FrmName, int gNum, string[] def)
        {
            switch (FrmName + gNum)
            {
                case "MSect0": TablePanel(def, "XSECT", "s", "BUMO", "s.BUMO"); break;
                case "MWMan0": TablePanel(def, "XWMAN", "w", "WMAN", "w.WMAN, w.VENDOR"); break;
                case "MItem0":
                    TablePanel(def, "XHEAD", "h", "CODE", "h.CODE");
                    def[6] = " from XHEAD h left join XITEM i on i.CODE=h.CODE and i.BUMO=h.MAINBUMO";
                    break;
                case "MItem1":
                    TablePanel(def, "XITEM", "i", "CODE", "i.CODE, i.BUMO");
                    def[5] += ", h.OYAK, h.NAME"; // NAME: the copy takes it (CopyRow)
                    def[6] = " from XITEM i left join XHEAD h on h.CODE=i.CODE";
                    Fields(def, def[3] + ",OYAK", "XITEM", "XHEAD");
                    break;
                case "MPrts0":
                    TablePanel(def, "XPRTS", "p", "CODE", "p.CODE, p.BUMO, p.KEDA, p.KCODE");
                    def[5] = "select p.*, h.NAME as OYANAME, i.BUNR"; // BUNR: the copy takes it (CopyRow)
                    def[6] = " from XPRTS p left join XHEAD h on h.CODE=p.CODE left join XITEM i on i.CODE=p.CODE and i.BUMO=p.BUMO";
                    Fields(def, "CODE,OYANAME," + string.Join(",", AppStartup.Teigi.GetTable("XPRTS").GetFieldNameList.Skip(1)), "XPRTS");
                    break;
                case "MPrts2": NaviPanel(def, "XPRTS", "p", "CODE", "MOTOCODE"); break;
                case "MWork0": TablePanel(def, "XWORK", "w", "WCODE", "w.WCODE"); break;
                case "MKout0": TablePanel(def, "XKOUT", "k", "JCODE", "k.JCODE, k.KBAN"); break;
                case "MKout1": NaviPanel(def, "XKOUT", "k", "NEWJCODE", "MOTOJCODE"); break;
                case "MTeik0":
                    // Regular-order routes (TeikiTreeForm): a new row's vendor name and its kind
                    // (VendorName, DesName: On_BtnAdd_Click), the names its item look-up brings
                    // (EachValidatingChk: VENDORNAME, BUMONAME, HOKANNAME, the vendor's DESNAME), and
                    // the kind filters' v.DESNAME (DesNameFilter), from the sections of the vendor,
                    // department and storage.
                    TablePanel(def, "XTEIK", "t", "PCODE", "t.PCODE, t.JEDA");
                    def[5] += ", v.BNAME as VENDORNAME, v.DESNAME, b.BNAME as BUMONAME, k.BNAME as HOKANNAME";
                    def[6] += " left join XSECT v on v.BUMO=t.VENDOR left join XSECT b on b.BUMO=t.BUMO left join XSECT k on k.BUMO=t.HOKAN";
                    Fields(def, def[3] + ",VENDORNAME,BUMONAME,HOKANNAME", "XTEIK"); // the three names shown in the grid and the panel
                    break;
                case "MTeik3": TablePanel(def, "XTEIK", "t", "PCODE", "t.PCODE, t.JEDA"); break;
                // The unit prices and standard times: a row's copy (the navigator's, DataHouseControl.CopyRow)
                // takes the item's NAME and BUNR with it, from its head and its main department's item.
                case "MTank0":
                    TablePanel(def, "XTANK", "t", "CODE", "t.CODE, t.VENDOR, t.WCODE, t.TDATE");
                    def[5] += ", h.NAME, i.BUNR";
                    def[6] += " left join XHEAD h on h.CODE=t.CODE left join XITEM i on i.CODE=t.CODE and i.BUMO=h.MAINBUMO";
                    break;
                case "MJika0":
                    TablePanel(def, "XJIKA", "j", "CODE", "j.CODE, j.VENDOR, j.WCODE, j.KBAN");
                    def[5] += ", h.NAME, i.BUNR";
                    def[6] += " left join XHEAD h on h.CODE=j.CODE left join XITEM i on i.CODE=j.CODE and i.BUMO=h.MAINBUMO";
                    break;
                case "MBunk0": TablePanel(def, "XBUNK", "b", "CODE", "b.CODE, b.BKUBU, b.SDATE"); break;
                case "MBunk1": NaviPanel(def, "XBUNK", "b", "CODE", "MOTOCODE"); break;
                case "MDivi0": TablePanel(def, "XDIVI", "d", "CODE", "d.CODE, d.SDATE, d.BUMO"); break;
                case "MDivi1": NaviPanel(def, "XDIVI", "d", "CODE", "MOTOCODE"); break;
                case "MChng0": TablePanel(def, "XCHNG", "c", "CODE", "c.CODE, c.BUMO, c.NEXTBUMO"); break;
                case "MCust0": TablePanel(def, "XCUST", "c", "CUST", "c.CUST"); break;
                case "MBaik0": TablePanel(def, "XBAIK", "b", "CODE", "b.CODE, b.CCODE, b.CUST, b.TDATE"); break;
                case "MCurr0": TablePanel(def, "XCURR", "c", "CURRE", "c.CURRE, c.TDATE"); break;
                case "MBank0": TablePanel(def, "XBANK", "b", "BANK", "b.BANK"); break;
                case "MPack0": TablePanel(def, "XPACK", "p", "CODE", "p.CODE, p.CUST"); break;
                case "MVhcl0": TablePanel(def, "XVHCL", "v", "VEHICLE", "v.VEHICLE"); break;
                case "MArea0": TablePanel(def, "XAREA", "a", "AREA", "a.AREA"); break;
                case "MSPrt0": TablePanel(def, "XSPRT", "s", "CODE", "s.CODE, s.OYA"); break;
                case "MPay0": TablePanel(def, "XPAYM", "m", "PAYEECODE", "m.PAYEECODE"); break;
                // Item information (InfoForm, MInfo): the drawing structure rows e (XEPBM, read as
                // EpbmTable by EachCheckUpdateRecord, InfoForm.cs:169-182; its filters and grid read
                // e.KZUBAN, SIYOU, SDATE .., :292-377) and the drawing numbers (XZUCD, whose new row
                // gets ZUBAN and MAINBUMO, :103-107).
                case "MInfo0": TablePanel(def, "XEPBM", "e", "ZUBAN", "e.ZUBAN, e.KZUBAN, e.ZREV"); break;
                case "MInfo1": TablePanel(def, "XZUCD", "z", "ZUBAN", "z.ZUBAN"); break;

                case "SSect0": TableQuery(def, "XSECT", "v", "BUMO", "v.BUMO"); break;
                case "SWMan0": TableQuery(def, "XWMAN", "w", "WMAN", "w.WMAN, w.VENDOR"); break;
                case "SItem0":
                    TableQuery(def, "XITEM", "i", "CODE", "i.CODE, i.BUMO");
                    def[5] = "select i.*, h.NAME, h.MAINBUMO, h.DOFUKUSUU, h.DOSEIBAN, h.SEIBHKU, h.DORIREKIOYA, h.DORIREKIKO, h.DOLOT, h.PROJONLY, h.TANI1, h.OYAK, v.BNAME as VENDORNAME";
                    def[6] = " from XITEM i left join XHEAD h on h.CODE=i.CODE left join XSECT v on v.BUMO=i.VENDOR";
                    break;
                case "SWork0": TableQuery(def, "XWORK", "w", "WCODE", "w.WCODE"); break;
                case "SKout0": TableQuery(def, "XKOUT", "k", "JCODE", "k.JCODE, k.KBAN"); break;
                case "STeik0": TableQuery(def, "XTEIK", "t", "PCODE", "t.PCODE, t.JEDA"); break;
                case "STank0": TableQuery(def, "XTANK", "t", "CODE", "t.CODE, t.VENDOR, t.WCODE, t.TDATE"); break;
                case "SCust0": TableQuery(def, "XCUST", "c", "CUST", "c.CUST"); break;
                case "SBaik0": TableQuery(def, "XBAIK", "b", "CODE", "b.CODE, b.CCODE, b.CUST, b.TDATE"); break;
                case "SCurr0": TableQuery(def, "XCURR", "c", "CURRE", "c.CURRE, c.TDATE"); break;
                case "SBank0": TableQuery(def, "XBANK", "b", "BANK", "b.BANK"); break;
                case "SVhcl0": TableQuery(def, "XVHCL", "v", "VEHICLE", "v.VEHICLE"); break;
                case "SPayM0": TableQuery(def, "XPAYM", "m", "PAYEECODE", "m.PAYEECODE"); break;
                case "SProj0": TableQuery(def, "XPROJ", "p", "SEIBAN", "p.SEIBAN, p.BEDA, p.JEDA"); break; // the project row ProjectForm.cs:46-97 reads
                case "SInfo0": // the information rows (InfoForm's table): SearchForm hands back CODE and, to the projects screen, OYANAME (SearchForm.cs:319-325, 597-598), named as InfoForm names it (InfoForm.cs:599-603)
                    TableQuery(def, "XEPBM", "e", "CODE", "e.CODE, e.KCODE");
                    def[5] = "select e.*, coalesce((select min(z.NAME) from XZUCD z where z.CODE=e.CODE), h.NAME) as OYANAME";
                    def[6] = " from XEPBM e left join XHEAD h on h.CODE=e.CODE";
                    break;
                // The seibans (SeibanSearchForm): filtered on f (AllocationTreeForm.ManualAllocation.cs:655),
                // handing back SEIBAN and, to the projects screen, BEDA, CODE and NAME (SearchForm.cs:584-594).
                case "SSeib0":
                    TableQuery(def, "XSEIB", "f", "SEIBAN", "f.SEIBAN, f.BEDA");
                    def[5] = "select f.*, h.NAME";
                    def[6] = " from XSEIB f left join XHEAD h on h.CODE=f.CODE";
                    break;
                // The stock places (InventoryForm): filtered on z.CODE (EditDbControl.cs:1383-1484), handing back HOKAN.
                case "SZaik0": TableQuery(def, "XZAIK", "z", "CODE", "z.CODE, z.HOKAN"); break;
                // The slips (SlipTreeForm): filtered on s, h.DOFUKUSUU and the vendor's section v
                // (EditDbControl.cs:1560-1573, InputForm.ModeSelection.cs), handing back PORDER (SectionForm2.cs:571-636).
                case "SSlip0":
                    TableQuery(def, "XSLIP", "s", "PORDER", "s.PORDER, s.PEDA, s.KBAN");
                    def[6] = " from XSLIP s left join XHEAD h on h.CODE=s.CODE left join XSECT v on v.BUMO=s.VENDOR";
                    break;
                // The customer orders (ReceiptAllocationForm): filtered on r (EditDbControl.cs:1546, ReceiptAllocationForm.cs:70-78), handing back SORDER.
                case "SRece0": TableQuery(def, "XRECE", "r", "SORDER", "r.SORDER, r.SEDA"); break;
                // The results to carry over (CarryOverForm): filtered on s (EditDbControl.cs:1581-1680);
                // SearchForm.cs:476-560 reads the result, its source FROMPS and its rest ZAN (CarryOverForm.cs:123).
                case "SSAct0":
                    TableQuery(def, "XSACT", "s", "PORDER", "s.PORDER, s.PEDA, s.KBAN, s.BUN");
                    def[5] = "select s.*, 'S' as FROMPS, (s.JITU0-s.HAIKI)-(s.TUVOL+s.KARIUVOL) as ZAN";
                    break;
                // The structures (TogoSearchForm): filtered on OYACODE (EditDbControl.cs:1363), handing back CODE (TogoSearchForm.cs:273).
                case "STogo0": TableQuery(def, "XTOGO", "t", "CID", "t.SAIKILVL"); break;
                // The production numbers (BatchForm): handing back SEIBAN (SearchForm.cs:448).
                case "SMfct0": TableQuery(def, "XMFCT", "m", "SEIBAN", "m.SEIBAN"); break;
                // The in-house times (ApplyOrderForm): filtered on h.DOSEIBAN (AllocationTreeForm.cs:531);
                // its apply reads the item's BUMO, lead times and DKAKU, DOFUKUSUU, DOSEIBAN and DESNAME (ApplyOrderForm.cs:127-155).
                case "SJika0":
                    TableQuery(def, "XJIKA", "j", "CODE", "j.CODE, j.VENDOR, j.WCODE, j.KBAN");
                    def[5] = "select j.*, i.BUMO, i.LEAD, i.LEAD2, i.KOUKI, i.TANIKOUKI, i.DKAKU, h.DOFUKUSUU, h.DOSEIBAN, v.DESNAME";
                    def[6] = " from XJIKA j left join XHEAD h on h.CODE=j.CODE left join XITEM i on i.CODE=j.CODE and i.BUMO=h.MAINBUMO left join XSECT v on v.BUMO=j.VENDOR";
                    break;
                // The results to allocate (AllocationForm4): its where's [SERCHDATAS] takes the
                // order's item (AllocationForm4.cs:67-94), its order by stands outside the derived table it wraps (:76-97);
                // the apply reads ZAN, FROMPS and SEIBAN, in FDATE and SEIBAN order (AllocationForm4.cs:158-201).
                case "SJExcept0":
                    TableQuery(def, "XSACT", "s", "PORDER", "FDATE, SEIBAN");
                    def[5] = "select s.*, 'S' as FROMPS, (s.JITU0-s.HAIKI)-(s.TUVOL+s.KARIUVOL) as ZAN, lp.SEIBAN";
                    def[6] = " from XSACT s left join XLNKP lp on lp.PORDER=s.PORDER and lp.PEDA=s.PEDA";
                    def[8] = " where (s.JITU0-s.HAIKI)-(s.TUVOL+s.KARIUVOL)>0 [SERCHDATAS]";
                    break;
            }
        }

        /// <summary>A master's panel: its table's query, and every field of the table to edit.</summary>
        static void TablePanel(string[] def, string tbl, string alias, string key, string order)
        {
            TableQuery(def, tbl, alias, key, order);
            Fields(def, string.Join(",", AppStartup.Teigi.GetTable(tbl).GetFieldNameList), tbl);
        }

        /// <summary>A navigation panel: the given fields over the table, and no query.</summary>
        static void NaviPanel(string[] def, string tbl, string alias, params string[] fields)
        {
            def[7] = tbl + " " + alias + "," + fields[0];
            Fields(def, string.Join(",", fields), tbl);
        }
    }
}
