using System;
using System.Linq;
using AlneNix;


namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the sales and shipping screens' panels (menu families
        /// E and F), by GetEach key as ProgramDefault fills them. Where a screen's code reads its
        /// detail edits by name, the panel gets its field list, with the table definitions' own
        /// captions (SalesCaptions).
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
                def[4] = SalesCaptions(def[3], "XRECE", "VRECE");
                def[5] = "select cast(r.KVOL*r.PRICE as decimal(18,2)) as JYUCHUGAKU, h.NAME, r.*";
                def[6] = " from XRECE r left join XHEAD h on h.CODE=r.CODE";
                def[7] = "XRECE r SORDER";
                def[9] = " order by r.SORDER, r.SEDA";
            }
            else if (FrmName == "JRece" && gNum == 1)
            {
                def[5] = "select c.*";
                def[6] = " from XCUST c";
                def[7] = "XCUST c CUST";
                def[9] = " order by c.CUST";
            }
            else if (FrmName == "JRece" && gNum == 3)
            {
                def[5] = "select f.*";
                def[6] = " from XSEIB f";
                def[7] = "XSEIB f SEIBAN";
                def[9] = " order by f.NDATE, f.SEIBAN, f.BEDA";
            }
            // Shipment entry, receipt of payment and picking results: the main panel lists what is
            // worked on (orders, bills, picking plans), the sub panel holds the results that the
            // screens' code reads as their own table classes (RActTable, ReceiptAccess, PActBusiness).
            else if ((FrmName == "JInpt" || FrmName == "JNyuk" || FrmName == "JPAct") && gNum <= 1)
            {
                string[] table = (FrmName == "JInpt" ? "XRECE r SORDER,XRACT a SORDER" : FrmName == "JNyuk" ? "XSKYU r SKYORDER,XNYUK a NNUM" : "XPICK r PORDER,XPACT a PORDER").Split(',')[gNum].Split(' ');
                def[5] = "select " + table[1] + ".*";
                def[6] = " from " + table[0] + " " + table[1];
                def[7] = string.Join(" ", table);
            }
            // The title panels of shipment entry and picking results: one blank row (an order, a
            // picked part) that the title fields bind to.
            else if (FrmName == "JInpt" && gNum == 4 || FrmName == "JPAct" && gNum == 3)
            {
                string table = FrmName == "JInpt" ? "XRECE" : "XPICK";
                def[5] = "select t.*";
                def[6] = " from " + table + " t";
                def[7] = table + " t " + (FrmName == "JInpt" ? "SORDER" : "PORDER");
            }
        }

        /// <summary>
        /// The captions of a field list, each the caption that the first of the tables defining the
        /// field gives it.
        /// </summary>
        static string SalesCaptions(string fields, params string[] tables)
        {
            return string.Join(",", fields.Split(',').Select(f => tables.Select(t => AppStartup.Teigi.GetTable(t))
                .Where(t => t.GetFieldNameList.Contains(f)).Select(t => t.GetField(f).Caption).DefaultIfEmpty(f).First()));
        }
    }
}
