using System;
using System.Linq;

namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the materials and purchasing screens (menu family C),
        /// laid out as each screen's code reads them.
        /// </summary>
        static partial void MateDefaults(string FrmName, int gNum, string[] def)
        {
            // Slips and results are read with their item head (h: DOFUKUSUU, NAME) and their
            // vendor's section (c2: DESNAME, GKU), as the receipt screens' filters name them.
            const string slipFrom = " from XSLIP s left join XHEAD h on h.CODE=s.CODE left join XSECT c2 on c2.BUMO=s.VENDOR";
            const string sactFrom = " from XSACT s left join XHEAD h on h.CODE=s.CODE left join XSECT c2 on c2.BUMO=s.VENDOR";

            // Receipt results (InputMainForm) and its outside-work twin (InputForm2): 0 the plan
            // slips, 1 the result being entered, 2 the allocations it draws, 3 the stored results,
            // 4 the process source, 5 the navigator's search fields (the slips' colours read KVOL,
            // TJITU and PDATE).
            if (FrmName == "AInptM" || FrmName == "AInptK")
            {
                switch (gNum)
                {
                    case 0:
                        def[5] = "select s.*, h.NAME";
                        def[6] = slipFrom;
                        def[7] = "XSLIP s,PORDER";
                        def[9] = " order by s.NDATE, s.PORDER, s.PEDA, s.KBAN";
                        break;
                    case 1:
                        Fields(def, "PORDER,PEDA,KBAN,BUN,CODE,AKUBU,FDATE,JITU,JITU0,FURYOUVOL,HOKAN,VENDOR,APRICE,KOUNYUUGAKU,TAX,LOTNAME,GDATE,WMAN,NOTE", "XSACT");
                        // The lot and expiry fields are marked by the item's DOLOT and KIGENKUBU.
                        def[5] = "select s.*, h.DOLOT, i.KIGENKUBU";
                        def[6] = " from XSACT s left join XHEAD h on h.CODE=s.CODE left join XITEM i on i.CODE=s.CODE and i.BUMO=s.BUMO";
                        def[7] = "XSACT s,PORDER";
                        break;
                    case 2:
                        TableQuery(def, "XHACT", "h", "AID");
                        break;
                    case 3:
                        def[5] = "select s.*, h.NAME";
                        def[6] = sactFrom;
                        def[7] = "XSACT s,PORDER";
                        def[9] = " order by s.FDATE desc, s.PORDER, s.PEDA, s.KBAN, s.BUN";
                        break;
                    case 4:
                        Fields(def, "PORDER,PEDA,KBAN,BUN,CODE,WCODE,AKUBU,FDATE,JITU", "XSACT");
                        TableQuery(def, "XSACT", "s", "PORDER");
                        break;
                    case 5:
                        Fields(def, "PORDER,PEDA,KBAN,CODE,NAME,VENDOR,VENDORNAME,NDATE,SEIBAN,BEDA", "XSLIP", "XHEAD");
                        def[5] = "select s.*, h.NAME, c2.BNAME as VENDORNAME";
                        def[6] = slipFrom;
                        def[7] = "XSLIP s,PORDER";
                        break;
                }
            }

            // Materials used on a work order (PurchaseEntryForm): 0 the allocations it draws, 1
            // the order's header, looked up by s.PORDER and PEDA.
            if (FrmName == "PInptH")
            {
                switch (gNum)
                {
                    case 0:
                        Fields(def, "PORDER,PEDA,CODE,OYACODE,BUMO,HOKAN,KVOL,PDATE,NDATE,WCODE,OPT,NOTE", "XHIKI");
                        TableQuery(def, "XHIKI", "k", "HID", "k.PORDER, k.PEDA, k.HID");
                        break;
                    case 1:
                        Fields(def, "PORDER,PEDA,KBAN,CODE,WCODE,OPT,KVOL,PDATE,NDATE,HVOL,DDATE,PSUMI", "XSLIP");
                        TableQuery(def, "XSLIP", "s", "PORDER");
                        break;
                }
            }

            // Order approval (PurchaseApprovalForm): the slips with their item head (h), vendor
            // (v: GKU, RATE) and item (i: STUMIPRICE), and the order amount its limits compare.
            // Panels 3 and 4 show the same query (AlterDh).
            if (FrmName == "PApprove" && gNum == 0)
            {
                def[5] = "select s.*, h.NAME, s.KVOL*s.PRICE as HACHUUGAKU";
                def[6] = " from XSLIP s left join XHEAD h on h.CODE=s.CODE left join XSECT v on v.BUMO=s.VENDOR left join XITEM i on i.CODE=s.CODE and i.BUMO=s.BUMO";
                def[7] = "XSLIP s,PORDER";
                def[9] = " order by s.NDATE, s.PORDER, s.PEDA, s.KBAN";
            }

            // Payment plan (PaymentForm): 0 the purchases not yet in a payment (VKAIK with the
            // vendor's section s, whose PAYEECODE the plan sums by), 1 the payment schedules.
            if (FrmName == "PPay")
            {
                switch (gNum)
                {
                    case 0:
                        def[5] = "select k.*, s.BNAME as VENDORNAME";
                        def[6] = " from VKAIK k left join XSECT s on k.VENDOR=s.BUMO";
                        def[7] = "VKAIK k,PORDER";
                        def[8] = " where (k.PAYORDER is null or k.PAYORDER='')";
                        def[9] = " order by k.PAYEECODE, k.FDATE, k.PORDER";
                        break;
                    case 1:
                        Fields(def, "PMONTH,PAYORDER,PAYEDA,PAYEECODE,PNAME,PAYH,SIMEDATE,YOTEIDATE,YOTEIGAKU,TAX,DISCOUNT,CHOUSEIGAKU,PAYSUMIGAKU,HIKIATEGAKU,CURRE,BANK,NOTE", "XPAYS", "XPAYM");
                        def[5] = "select p.*, m.PNAME";
                        def[6] = " from XPAYS p left join XPAYM m on m.PAYEECODE=p.PAYEECODE";
                        def[7] = "XPAYS p,PAYORDER";
                        def[9] = " order by p.PMONTH desc, p.PAYORDER, p.PAYEDA";
                        break;
                }
            }

            // Payables (AccountsPayableForm): 0 the payment schedules, 1 the payment being entered
            // with its schedule's amounts (shown in new mode), bank and payee, 2 the payments made.
            if (FrmName == "APay")
            {
                switch (gNum)
                {
                    case 0:
                        def[5] = "select s.*, m.PNAME";
                        def[6] = " from XPAYS s left join XPAYM m on m.PAYEECODE=s.PAYEECODE";
                        def[7] = "XPAYS s,PAYORDER";
                        def[9] = " order by s.YOTEIDATE, s.PAYORDER, s.PAYEDA";
                        break;
                    case 1:
                        Fields(def, "PAYORDER,PAYEDA,BUN,PMONTH,PAYEECODE,PNAME,PAYH,SIMEDATE,PDATE,YOTEIGAKU,TAX,DISCOUNT,CHOUSEIGAKU,PAYSUMIGAKU,HIKIATEGAKU,PAYGAKU,CURRE,BILL,BANK,CHARGE,KEIRI,NOTE", "XPAYA", "XPAYS", "XPAYM");
                        def[5] = "select a.*, s.DISCOUNT, s.CHOUSEIGAKU, s.PAYSUMIGAKU, s.HIKIATEGAKU, b.ANUM, b.GNAME, b.NNAME, b.GKUBU, p2.PNAME";
                        def[6] = " from XPAYA a left join XPAYS s on a.PAYORDER=s.PAYORDER and a.PAYEDA=s.PAYEDA left join XBANK b on a.BANK=b.BANK left join XPAYM p2 on p2.PAYEECODE=s.PAYEECODE";
                        def[7] = "XPAYA a,PAYORDER";
                        break;
                    case 2:
                        TableQuery(def, "XPAYA", "a", "PAYORDER", "a.PDATE desc, a.PAYORDER, a.PAYEDA, a.BUN");
                        break;
                }
            }

            // Material documents print (MainForm as PrinSagyForm): the document view, whose
            // [YDATE] and [SELECT] PrepareSQL fills. Panels 2 to 4 show the same query (AlterDh).
            if (FrmName == "PrinMate" && gNum == 0)
            {
                TableQuery(def, "VDENP", "s", "PORDER");
                def[8] = " where [YDATE] [SELECT]";
                def[9] = " order by s.NDATE, s.PORDER, s.PEDA, s.KBAN";
            }

            // Results print (ActualPrintForm): 0, 2 and 3 the results with item head (h) and
            // vendor section (c2); 1 the allocations drawn, with the result (s), the parent item's
            // head (oh) and the result's vendor section. The pallet tab (2) splits each result by
            // its item's pallet capacity PCAPA (i, of its department) for a vendor with a pallet
            // design DESNAMEGENP (ActualPrintForm.cs:860, :886).
            if (FrmName == "PrinMateJitu")
            {
                switch (gNum)
                {
                    case 0:
                    case 2:
                    case 3:
                        def[5] = "select s.*, h.NAME";
                        def[6] = sactFrom;
                        def[7] = "XSACT s,PORDER";
                        def[9] = " order by s.FDATE, s.PORDER, s.PEDA, s.KBAN, s.BUN";
                        if (gNum == 2)
                        {
                            def[5] += ", i.PCAPA, c2.DESNAMEGENP";
                            def[6] += " left join XITEM i on i.CODE=s.CODE and i.BUMO=s.BUMO";
                        }
                        break;
                    case 1:
                        def[5] = "select a.*";
                        def[6] = " from XHACT a left join XSACT s on s.PORDER=a.PORDER and s.PEDA=a.PEDA and s.BUN=a.BUN left join XHEAD oh on oh.CODE=a.OYACODE left join XSECT c2 on c2.BUMO=s.VENDOR";
                        def[7] = "XHACT a,AID";
                        def[9] = " order by a.FDATE, a.PORDER, a.PEDA, a.BUN";
                        break;
                }
            }

            // Requests (IraiQueryForm): the requests, in the list, its second tab and the mail
            // sheet, with the item head h that the update panel's seiban-kind filter names
            // (IraiQueryForm.MakeFilter).
            if (FrmName == "QIrai" && gNum <= 2)
            {
                TableQuery(def, "XIRAI", "r", "PORDER", "r.PORDER, r.PEDA, r.IBAN");
                def[6] += " left join XHEAD h on h.CODE=r.CODE";
            }

            // SCM host messages (HostWindow).
            if (FrmName == "WHost" && gNum == 0)
            {
                TableQuery(def, "XHOST", "h", "PORDER", "h.RDATETIME desc, h.PORDER, h.PEDA, h.KBAN");
            }
        }
    }
}
