using System;
using System.Collections.Generic;
using System.Linq;
using AlneNix;


namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the maintenance, data-exchange, operation-log and
        /// user-admin screens' panels (keys as in ProgramDefault).
        /// Stock take (EnvTana): the items' stock rows, whose MakeFilter reads the item header as h;
        /// the lot rows beside the lot stock they were taken from (s, as StartTanaorosiLot joins it).
        /// User admin (EnvUser): its main panel holds the user groups (XMNGE rows of ALL/GROUPS, as
        /// EachCheckUpdateRecord writes them); Each_Load inserts the plant column at position 2.
        /// Management viewer (XMngeVw): the management table's rows, whose log sections its Each_Load picks.
        /// Control-table viewer (XContVw): the control table's rows, which its buttons narrow by SECTION and ENTRY.
        /// </summary>
        static partial void MaintenanceDefaults(string FrmName, int gNum, string[] def)
        {
            // Copy to the secondary DB (QFuku): the items of the main (0) and the secondary (1)
            // database, whose selected CODE its search puts in the search table (2, read as s).
            if (FrmName == "QFuku" && gNum <= 1)
            {
                TableQuery(def, "XHEAD", "h", "CODE", "h.CODE");
            }
            if (FrmName == "QFuku" && gNum == 2)
            {
                TableQuery(def, "XSRCH", "s", "CODE");
            }
            if (FrmName == "EnvTana" && gNum == 0)
            {
                def[5] = "select z.*,h.NAME";
                def[6] = " from XZAIK z left join XHEAD h on z.CODE=h.CODE";
                def[7] = "XZAIK z,CODE";
                def[9] = " order by z.CODE,z.HOKAN";
            }
            if (FrmName == "EnvTana" && gNum == 1)
            {
                def[5] = "select z.*,h.NAME,s.LOTNAME,s.ZAN,s.JITU0,s.FDATE";
                def[6] = " from XZLOT z left join VSIKA s on z.PORDER=s.PORDER and z.PEDA=s.PEDA and z.BUN=s.BUN and z.FROMPS=s.FROMPS and z.CODE=s.CODE"
                    + " left join XHEAD h on z.CODE=h.CODE";
                def[7] = "XZLOT z,CODE";
                def[9] = " order by z.CODE,z.HOKAN,z.PORDER,z.PEDA,z.BUN";
            }
            if (FrmName == "EnvUser" && gNum == 0)
            {
                Fields(def, "ENTRY,TEXTVAL", "XMNGE");
                TableQuery(def, "XMNGE", "m", "ENTRY", "m.ENTRY");
                def[8] = " where m.USERID='ALL' and m.SECTION='GROUPS'";
            }
            // Transfer read (ETranRead) and write (ETranWrite): every tab lists the incoming (XAACT)
            // or outgoing (XATRN) transfer rows as a, whose DKUBU and ASTATUS the tabs' filters read;
            // the other tabs borrow the first one's query (their AlterDh), so only it has one.
            if ((FrmName == "ETranRead" || FrmName == "ETranWrite") && gNum == 0)
            {
                string table = FrmName == "ETranRead" ? AppStartup.AActTbl : AppStartup.ATrnTbl;
                TableQuery(def, table, "a", "PORDER", "a.ZID");
            }
            // History vs stock (EnvRirekiZaikoDiff): each stock row beside what its history leaves in
            // that store, the results' lots (S: JITU0 less TUVOL) and the moves into it (P: JITU0 less
            // TUVOL); ZAIK_SPSUMCALCDIFF, what the make button adds to ZAIK, is their sum less ZAIK.
            // The row's cost department GENKA and its name GENKANAME are what the copy (#376) takes
            // beside CODE and NAME (DataHouseControl.RowEdits.cs:454-459).
            if (FrmName == "EnvRirekiZaikoDiff" && gNum == 0)
            {
                string s = "isnull(s.S_SUM_JITU0,0)-isnull(s.S_SUM_TUVOL,0)", p = "isnull(p.P_SAKI_SUM_JITU,0)-isnull(p.P_SUM_TUVOL,0)";
                Func<string, string, string> dcm = (value, name) => ",cast(" + value + " as decimal(18,2)) as " + name;
                def[5] = "select z.CODE,z.HOKAN,h.NAME,z.GENKA,g.BNAME as GENKANAME,z.ZAIK" + dcm("isnull(s.S_SUM_JITU0,0)", "S_SUM_JITU0") + dcm("isnull(s.S_SUM_TUVOL,0)", "S_SUM_TUVOL") + dcm(s, "S_SUM_CALC")
                    + dcm("isnull(p.P_SAKI_SUM_JITU,0)", "P_SAKI_SUM_JITU") + dcm("isnull(p.P_SUM_TUVOL,0)", "P_SUM_TUVOL") + dcm(p, "P_SUM_CALC")
                    + dcm(s + "+" + p, "SP_SUM_CALC") + dcm(s + "+" + p + "-z.ZAIK", "ZAIK_SPSUMCALCDIFF");
                def[6] = " from XZAIK z left join XHEAD h on z.CODE=h.CODE left join XSECT g on z.GENKA=g.BUMO"
                    + " left join (select CODE,HOKAN,sum(JITU0) as S_SUM_JITU0,sum(TUVOL) as S_SUM_TUVOL from XSACT group by CODE,HOKAN) s on s.CODE=z.CODE and s.HOKAN=z.HOKAN"
                    + " left join (select CODE,HOKAN,sum(JITU0) as P_SAKI_SUM_JITU,sum(TUVOL) as P_SUM_TUVOL from XPACT group by CODE,HOKAN) p on p.CODE=z.CODE and p.HOKAN=z.HOKAN";
                def[7] = "XZAIK z,CODE";
                def[9] = " order by z.CODE,z.HOKAN";
            }
            if (FrmName == "XMngeVw" && gNum == 0)
            {
                TableQuery(def, "XMNGE", "m", "ENTRY");
            }
            // Log viewer (XLogVw): the journal's rows, whose KUBU, PROCNUM, INPUTUSER and INPUTDATE
            // its MakeFilter reads.
            if (FrmName == "XLogVw" && gNum == 0)
            {
                TableQuery(def, "XJRNL", "j", "JID", "j.JID");
            }
            if (FrmName == "XContVw" && gNum == 0)
            {
                TableQuery(def, "XCONT", "c", "ENTRY");
            }
            // Operation-log screens (fcMentLog, QLSct, QLItm, ..): each lists the history table of its
            // name (XLSCT, XLITM, ..) that a save writes while its DoLogWrite setting is 1.
            if (FrmName.Length == 5 && FrmName.StartsWith("QL") && char.IsUpper(FrmName[2]) && gNum == 0)
            {
                string table = "XL" + FrmName.Substring(2).ToUpper();
                TableQuery(def, table, "l", "LID", "l.LID");
            }
        }
    }
}
