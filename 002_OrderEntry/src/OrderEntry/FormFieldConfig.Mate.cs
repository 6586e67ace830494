using System;
using System.Linq;

namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the materials and purchasing screens (menu family C),
        /// laid out as each screen's code reads them. Captions are the column names.
        /// </summary>
        static partial void MateDefaults(string FrmName, int gNum, string[] def)
        {
            // Slips and results are read with their item head (h: DOFUKUSUU, NAME) and their
            // vendor's section (c2: DESNAME, GKU), as the receipt screens' filters name them.
            const string slipFrom = " from XSLIP s left join XHEAD h on h.CODE=s.CODE left join XSECT c2 on c2.BUMO=s.VENDOR";
            const string sactFrom = " from XSACT s left join XHEAD h on h.CODE=s.CODE left join XSECT c2 on c2.BUMO=s.VENDOR";

            // Receipt results (InputMainForm) and its outside-work twin (InputForm2): 0 the plan
            // slips, 1 the result being entered, 2 the allocations it draws, 3 the stored results,
            // 4 the process source, 5 the navigator's search fields.
            if (FrmName == "AInptM" || FrmName == "AInptK")
            {
                switch (gNum)
                {
                    case 0:
                        def[5] = "select s.*, h.NAME";
                        def[6] = slipFrom;
                        def[7] = "XSLIP s PORDER";
                        def[9] = " order by s.NDATE, s.PORDER, s.PEDA, s.KBAN";
                        break;
                    case 1:
                        Fields(def, "PORDER,PEDA,KBAN,BUN,CODE,AKUBU,FDATE,JITU,JITU0,FURYOUVOL,HOKAN,VENDOR,APRICE,KOUNYUUGAKU,TAX,LOTNAME,GDATE,WMAN,NOTE");
                        def[5] = "select s.*";
                        def[6] = " from XSACT s";
                        def[7] = "XSACT s PORDER";
                        break;
                    case 2:
                        def[5] = "select h.*";
                        def[6] = " from XHACT h";
                        def[7] = "XHACT h AID";
                        break;
                    case 3:
                        def[5] = "select s.*, h.NAME";
                        def[6] = sactFrom;
                        def[7] = "XSACT s PORDER";
                        def[9] = " order by s.FDATE desc, s.PORDER, s.PEDA, s.KBAN, s.BUN";
                        break;
                    case 4:
                        Fields(def, "PORDER,PEDA,KBAN,BUN,CODE,WCODE,AKUBU,FDATE,JITU");
                        def[5] = "select s.*";
                        def[6] = " from XSACT s";
                        def[7] = "XSACT s PORDER";
                        break;
                    case 5:
                        Fields(def, "PORDER,PEDA,KBAN,CODE,NAME,VENDOR,VENDORNAME,NDATE,SEIBAN,BEDA");
                        def[5] = "select s.PORDER, s.PEDA, s.KBAN, s.CODE, h.NAME, s.VENDOR, c2.BNAME as VENDORNAME, s.NDATE, s.SEIBAN, s.BEDA";
                        def[6] = slipFrom;
                        def[7] = "XSLIP s PORDER";
                        break;
                }
            }
        }

        /// <summary>The field list (key 3) and, as captions (key 4), the same column names.</summary>
        static void Fields(string[] def, string fields)
        {
            def[3] = fields;
            def[4] = fields;
        }
    }
}
