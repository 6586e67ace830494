using System;

namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the service, cost, inquiry and dashboard screens
        /// (menu families G, H, J and the dashboards), by GetEach key as ProgramDefault fills
        /// them: 7 main table, alias and key field, 5/6 select and from over that alias, 9 order.
        /// Each query holds the columns and aliases that the screen's own code reads, filters on
        /// or rewrites: QGnkB and QGnkL replace their zero columns once a seiban is chosen, QGnkS
        /// groups by g.GENKA with v.BNAME, QList and JList total over s and r, DD_Master fills
        /// [_DAY]. Panels that borrow the main panel's query (QZaik/QZold 2 and 3, QList 1-8,
        /// QListH 1-5, JList 1-3) get none.
        /// </summary>
        static partial void InquiryDefaults(string FrmName, int gNum, string[] def)
        {
            string sect = " left join XSECT ";
            // Service (family G): service orders issued from shipments, and their reservations.
            if (FrmName == "VSrvc" && gNum == 0)
            {
                def[5] = "select s.*,c.CNAME as CUSTNAME,ct.CNAME as CNTCTNAME,ct.BUSHO,ct.HITO,ct.TEL,ct.MAIL,n.CNAME as NOUBANAME";
                def[6] = " from XSRVC s left join XCUST c on s.CUST=c.CUST left join XCUST ct on s.CNTCT=ct.CUST left join XCUST n on s.NOUBA=n.CUST";
                def[7] = "XSRVC s,SID";
                def[9] = " order by s.SORDER,s.SEDA,s.BUN,s.SID";
                Fields(def, string.Join(",", AlneNix.AppStartup.Teigi.GetTable("XSRVC").GetFieldNameList) + ",CUSTNAME,CNTCTNAME,BUSHO,HITO,TEL,MAIL,NOUBANAME", "XSRVC", "XCUST");
            }
            else if (FrmName == "VSrvc" && gNum == 1)
            {
                TableQuery(def, "XRACT", "r", "SORDER", "r.SORDER,r.SEDA,r.BUN");
                Fields(def, string.Join(",", AlneNix.AppStartup.Teigi.GetTable("XRACT").GetFieldNameList), "XRACT");
            }
            else if (FrmName == "VRsrv" && gNum == 0)
            {
                def[5] = "select r.*,h.NAME,s.CUST,s.NOUBA,ct.CNAME as CNTCTNAME,ct.MAIL";
                def[6] = " from XRSRV r left join XSRVC s on r.SID=s.SID left join XHEAD h on r.CODE=h.CODE left join XCUST ct on s.CNTCT=ct.CUST";
                def[7] = "XRSRV r,RID";
                def[9] = " order by r.SORDER,r.SEDA,r.BUN,r.RID";
                Fields(def, string.Join(",", AlneNix.AppStartup.Teigi.GetTable("XRSRV").GetFieldNameList) + ",NAME,CUST,NOUBA,CNTCTNAME,MAIL", "XRSRV", "XHEAD", "XSRVC", "XCUST");
            }
            // Cost (family H).
            else if (FrmName == "QCost" && gNum == 0)
            {
                def[5] = "select c.*,s.BNAME as BUMONAME,w.WNAME";
                def[6] = " from XCOST c" + sect + "s on c.BUMO=s.BUMO left join XWORK w on c.WCODE=w.WCODE";
                def[7] = "XCOST c,RCNO";
                def[9] = " order by c.RCNO,c.HIMOKU";
            }
            else if (FrmName == "QCost" && gNum == 1)
            {
                TableQuery(def, "XCST2", "x", "CODE", "x.CODE,x.CKUBU");
                // The cost categories' columns HIMOKU1.. are titled with the names of the settings' cost
                // list (HimokuStr) in its order: the product run fills the column whose title is a
                // category's name (CostForm.cs:646), and saving the list rebuilds this layout.
                Fields(def, string.Join(",", AlneNix.AppStartup.Teigi.GetTable("XCST2").GetFieldNameList), "XCST2");
                string[] fields = def[3].Split(','), captions = def[4].Split(',');
                var names = new System.Collections.Generic.List<string>(AlneNix.AppStartup.Network.HimokuList.Values);
                for (int i = 0; i < fields.Length; i++)
                {
                    int k;
                    if (fields[i].StartsWith("HIMOKU") && int.TryParse(fields[i].Substring(6), out k) && k <= names.Count) captions[i] = names[k - 1];
                }
                def[4] = string.Join(",", captions);
            }
            else if (FrmName == "QGnkS" && gNum == 0)
            {
                def[5] = "select g.*,v.BNAME as GENKANAME";
                def[6] = " from VGNKS g" + sect + "v on g.GENKA=v.BUMO";
                def[7] = "VGNKS g,PORDER";
                def[9] = " order by g.GENKA,g.PORDER,g.PEDA,g.KBAN,g.HIMOKU";
            }
            else if (FrmName == "QGnkI" && gNum == 0)
            {
                TableQuery(def, "VGNKI", "g", "PORDER", "g.CODE,g.PORDER,g.PEDA,g.KBAN,g.BUN");
            }
            else if (FrmName == "QGnkB" && gNum == 0)
            {
                def[5] = "select g.MK,g.PORDER,g.PEDA,g.KBAN,g.SEIBAN,g.BEDA,g.FURYOUVOL,g.CODE,g.NAME,g.VENDOR,g.VENDORNAME,g.HID,g.SLIPSGAKU,g.SACTAGAKU"
                    + ",g.PDATE,g.NDATE,g.REV,g.KVOL,g.HVOL,g.TJITU,g.JITU,g.JITU0,g.PRICE,g.VMSTIME,g.SKAKOUHI,g.STANK,g.RATE,g.CRATE,g.APRICE,g.VMTIME"
                    + ",g.AKAKOUHI,g.KOUNYUUGAKU,g.ATANK,g.SHPRICE,g.AHPRICE,g.HIMOKU,g.DOSEIBAN,g.JCODE,0 as MRITU,0 as GVOL,0 as AGAKU,0 as VOL,0 as SGAKU,0 as MGAKU";
                def[6] = " from VGNKB g left join XHEAD h on g.CODE=h.CODE";
                def[7] = "VGNKB g,PORDER";
                def[9] = " order by g.SEIBAN,g.BEDA,g.PORDER,g.PEDA,g.KBAN";
            }
            else if (FrmName == "QGnkL" && gNum == 0)
            {
                def[5] = "select g.PORDER,g.PEDA,g.KBAN,g.BUN,g.CODE,g.NAME,g.VENDOR,g.VENDORNAME,g.FDATE,g.AKUBU,g.AKUBU2,g.REV,g.JITU,g.JITU0,g.ADTIME,g.ATIME"
                    + ",g.VMTIME,g.KAKOUHI,g.ARATE,g.RATE,g.CRATE,g.KOUNYUUGAKU,g.STANK,g.ATANK,g.HIMOKU,g.DORIREKIKO,g.LOTNAME,g.NOTE,g.DTIME,g.STIME,g.WCODE"
                    + ",g.IPORDER,g.IEDA,g.IBUN,g.FROMPS,g.JCODE,MK,0 as AGAKU,JITU0 as VOL,0 as SGAKU";
                def[6] = " from VGNKL g";
                def[7] = "VGNKL g,PORDER";
                def[9] = " order by g.PORDER,g.PEDA,g.BUN,g.KBAN";
            }
            else if (FrmName == "QGnkL" && gNum == 1)
            {
                TableQuery(def, "XGNKL", "g", "LID", "g.OYAORDER,g.OYAEDA,g.LID");
            }
            // Inquiries and reports (family J).
            // The stock rows with the item's NAME and the cost department's GENKANAME, which the
            // copy (#376) takes (DataHouseControl.RowEdits.cs:454-459).
            else if (FrmName == "QZaik" && gNum == 0)
            {
                TableQuery(def, "XZAIK", "z", "CODE", "z.CODE,z.HOKAN");
                def[5] += ",h.NAME,g.BNAME as GENKANAME";
                def[6] += " left join XHEAD h on z.CODE=h.CODE" + sect + "g on z.GENKA=g.BUMO";
            }
            else if (FrmName == "QZaik" && gNum == 4)
            {
                TableQuery(def, "VSIKA", "s", "PORDER", "s.FDATE,s.PORDER,s.PEDA,s.BUN");
            }
            // Stock adjustment (InventoryAdjustmentForm, QZaikAct): each stock row z beside what
            // its results leave in that store (s.JITU0: JITU0 less TUVOL of the results and moves,
            // as the adjustment it makes is one, KBAN 0), their difference SA, which the make button
            // books (InventoryAdjustmentForm.cs:120-170, row.Sa, row.ATumiPrice) and its filters
            // compare (z.ZAIK-s.JITU0, :99-104), and which the grid colours (DataHouseControl.FormEvents.cs:294,
            // read as a decimal: cast, and before z.*);
            // its second panel lists the adjustment slips s (PSUMI Q, StockAllocator.StockTaking.cs:778),
            // filtered on s.HVOL (:110) and deleted by number (:247-253).
            else if (FrmName == "QZaikAct" && gNum == 0)
            {
                def[5] = "select cast(z.ZAIK-isnull(s.JITU0,0) as decimal(18,2)) as SA,cast(s.JITU0 as decimal(18,2)) as JITU0,z.*";
                def[6] = " from XZAIK z left join (select CODE,HOKAN,sum(JITU0-TUVOL) as JITU0 from (select CODE,HOKAN,JITU0,TUVOL from XSACT where KBAN=0"
                    + " union all select CODE,HOKAN,JITU0,TUVOL from XPACT) r group by CODE,HOKAN) s on s.CODE=z.CODE and s.HOKAN=z.HOKAN";
                def[7] = "XZAIK z,CODE";
                def[9] = " order by z.CODE,z.HOKAN";
            }
            else if (FrmName == "QZaikAct" && gNum == 1)
            {
                TableQuery(def, "XSLIP", "s", "PORDER", "s.PORDER,s.PEDA");
                def[8] = " where s.PSUMI='Q'";
            }
            else if (FrmName == "QZold" && gNum == 0)
            {
                TableQuery(def, "XZOLD", "z", "Y4MMDD", "z.Y4MMDD desc,z.CODE,z.HOKAN");
            }
            else if (FrmName == "QSika" && gNum == 0)
            {
                TableQuery(def, "VSIKA", "s", "PORDER", "s.CODE,s.HOKAN,s.FDATE");
            }
            else if (FrmName == "QList" && gNum == 0)
            {
                // Slips with their results; the results' columns carry an A in front.
                def[5] = "select s.*,h.NAME,v.BNAME as VENDORNAME,0 as DIFFTIME,0 as DIFFGAKU";
                def[6] = " from (select x.*,a.BUN as ABUN,a.VENDOR as AVENDOR,a.JITU as AJITU,a.JITU0 as AJITU0,a.VMTIME as AVMTIME,a.ADTIME as AADTIME"
                    + ",a.ATIME as AATIME,a.KOUNYUUGAKU as AKOUNYUUGAKU,a.APRICE as AAPRICE,a.FDATE as AFDATE"
                    + " from XSLIP x left join XSACT a on x.PORDER=a.PORDER and x.PEDA=a.PEDA and x.KBAN=a.KBAN) s"
                    + " left join XHEAD h on s.CODE=h.CODE" + sect + "v on s.VENDOR=v.BUMO" + sect + "sav on s.AVENDOR=sav.BUMO";
                def[7] = "XSLIP s,PORDER";
                def[9] = " order by s.PORDER,s.PEDA,s.KBAN,s.ABUN";
            }
            else if (FrmName == "QListH" && gNum == 0)
            {
                def[5] = "select k.*,h.NAME,ha.NAME as OYANAME,sb.BNAME as BUMONAME";
                def[6] = " from XHIKI k left join XHEAD h on k.CODE=h.CODE left join XHEAD ha on k.OYACODE=ha.CODE"
                    + sect + "sb on k.BUMO=sb.BUMO" + sect + "sba on k.NEXTBUMO=sba.BUMO" + sect + "sev on k.HOKAN=sev.BUMO";
                def[7] = "XHIKI k,HID";
                def[9] = " order by k.PORDER,k.PEDA,k.KBAN,k.HID";
            }
            else if (FrmName == "QListP" && gNum == 0)
            {
                def[5] = "select p.*,h.NAME,m.BNAME as MOTONAME,k.BNAME as HOKANNAME";
                def[6] = " from XPACT p left join XHEAD h on p.CODE=h.CODE" + sect + "m on p.MOTO=m.BUMO" + sect + "k on p.HOKAN=k.BUMO";
                def[7] = "XPACT p,PORDER";
                def[9] = " order by p.PORDER,p.PEDA,p.BUN";
            }
            else if (FrmName == "QListSH" && gNum == 0)
            {
                def[5] = "select s.*";
                def[6] = " from VSLHI s left join XHEAD h on s.CODE=h.CODE left join XHEAD ha on s.KCODE=ha.CODE"
                    + " left join XSACT a on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.KBAN=a.KBAN and s.BUN=a.BUN"
                    + sect + "v on s.VENDOR=v.BUMO" + sect + "sav on a.VENDOR=sav.BUMO";
                def[7] = "VSLHI s,PORDER";
                def[9] = " order by s.PORDER,s.PEDA,s.KBAN,s.BUN";
            }
            else if (FrmName == "QUkeb" && gNum == 0)
            {
                // ZAIK, ZAIKK, ZAIKS and ZAIKM are the running balances that the screen computes.
                def[5] = "select u.*,0.0 as ZAIK,0.0 as ZAIKK,0.0 as ZAIKS,0.0 as ZAIKM,'' as NOTE";
                def[6] = " from VUKEB u";
                def[7] = "VUKEB u,CODE";
                def[9] = " order by u.CODE,u.HOKAN,u.kubu,u.FDATE,u.FTIME";
            }
            else if (FrmName == "QMMst" && (gNum == 0 || gNum == 1))
            {
                string a = gNum == 0 ? "t1" : "t2";
                TableQuery(def, "XMMST", a, "CID", a + ".TREE");
            }
            else if (FrmName == "JList" && gNum == 0)
            {
                // Orders with their shipments; the shipments' customer is ACUST.
                def[5] = "select r.*";
                def[6] = " from (select x.*,a.BUN,a.CUST as ACUST,a.JITU,a.FDATE,a.URIAGEGAKU from XRECE x"
                    + " left join XRACT a on x.SORDER=a.SORDER and x.SEDA=a.SEDA) r";
                def[7] = "XRECE r,SORDER";
                def[9] = " order by r.SORDER,r.SEDA,r.BUN";
            }
            else if (FrmName == "QKaik" && gNum == 0)
            {
                def[5] = "select k.*";
                def[6] = " from VKAIK k" + sect + "s on k.VENDOR=s.BUMO" + sect + "s2 on k.BUMO=s2.BUMO" + sect + "s3 on k.HOKAN=s3.BUMO";
                def[7] = "VKAIK k,PORDER";
                def[9] = " order by k.VENDOR,k.FDATE,k.PORDER,k.PEDA,k.BUN";
            }
            else if (FrmName == "JUrik" && gNum == 0)
            {
                def[5] = "select k.*";
                def[6] = " from VURIK k left join XCUST c on k.NOUBA=c.CUST left join XCUST c2 on k.CUST=c2.CUST" + sect + "s on k.HOKAN=s.BUMO";
                def[7] = "VURIK k,SORDER";
                def[9] = " order by k.CUST,k.FDATE,k.SORDER,k.SEDA,k.BUN";
            }
            else if (FrmName == "QRire" && gNum == 0)
            {
                TableQuery(def, "XTRCE", "t", "RID", "t.PORDER,t.PEDA,t.BUN,t.RID");
            }
            // Order links (JituPlanForm): each order line with the parent order it is allocated
            // to (the view VATOK as a), whose two toggles filter on a.TJITU and a.KVOL.
            else if (FrmName == "QAtok" && gNum == 0)
            {
                TableQuery(def, "VATOK", "a", "PORDER", "a.PORDER,a.PEDA,a.OYAORDER,a.OYAEDA");
            }
            // Dashboards: each screen rewrites select, where, group and order by over its view's alias.
            else if (gNum == 0 && FrmName.StartsWith("DD_"))
            {
                string view = null, a = null, key = null;
                switch (FrmName)
                {
                    case "DD_ShincP": view = "VSNCP"; a = "s"; key = "CODE"; break;
                    case "DD_ShincJ": view = "VSNCJ"; a = "s"; key = "CODE"; break;
                    case "DD_Nouritu": view = "VNORI"; a = "n"; key = "VENDOR"; break;
                    case "DD_CostDown": view = "VCDWN"; a = "c"; key = "VENDOR"; break;
                    case "DD_JyuchuuTehai": view = "VTEHI"; a = "j"; key = "Y4MM"; break;
                    case "DD_Budomari": view = "VBDMR"; a = "b"; key = "CODE"; break;
                    case "DD_ZaikSuii": view = "XZAIK"; a = "z"; key = "CODE"; break;
                    case "DD_SeisanDaka": view = "VSSDK"; a = "s"; key = "BNAME"; break;
                    case "DD_Master": view = "VMBSK"; a = "m"; key = "CODE"; break;
                    case "DD_Teit": view = "XZAIK"; a = "z"; key = "CODE"; break;
                }
                if (view == null) return;
                TableQuery(def, view, a, key);
                if (FrmName == "DD_Master")
                {
                    // The screen puts its days-of-stock columns in place of [_DAY].
                    def[5] = "select m.*[_DAY]";
                    def[9] = " order by m.CODE";
                }
                else if (FrmName == "DD_Teit")
                {
                    // Stock value by item, largest first, for the bar chart's NAME and ZAIKGAKU.
                    def[5] = "select z.*,h.NAME,z.ZAIK*z.ATUMIPRICE as ZAIKGAKU";
                    def[6] = " from XZAIK z left join XHEAD h on z.CODE=h.CODE left join XITEM i on z.CODE=i.CODE and z.GENKA=i.BUMO" + sect + "v2 on i.VENDOR=v2.BUMO";
                    def[9] = " order by ZAIKGAKU desc";
                }
            }
        }
    }
}
