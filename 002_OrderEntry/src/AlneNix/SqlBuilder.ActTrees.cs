/*
 * Builds SQL text for recursive WITH queries over the ledger tables, using SQL Server or Oracle
 * syntax according to AppStartup.LedgerDb.DBType. Two methods follow chains of PAct rows, each
 * linked to the next by IPORDER, IEDA, IBUN and FROMPS, until the chain reaches an SAct row. The
 * first returns a WITH prefix plus fragments that the caller splices into its own PAct and SAct
 * queries so that rows sort by the date and time of the SAct row reached. The second returns a
 * complete query for the SAct rows reached from one PAct row. The third returns a WITH prefix that
 * expands parts lists from top-level head items into an indented tree, adds helper CTEs, and
 * leaves the final select to the caller.
 */
using System.Linq;

namespace AlneNix
{
    public partial class SqlBuilder
    {
        /// <summary>
        /// Returns the saiki WITH prefix and sets five out fragments that the caller joins into its
        /// own statements. Each saiki row records the key of the PAct row its chain started from
        /// (firstporder, firstpeda, firstbun). When the chain lands on an SAct row, that row also
        /// carries the SAct FDATE and FTIME. A non-empty CodeStr limits the starting PAct rows to
        /// that CODE.
        /// </summary>
        public string MakeWithKuRirePActHikiateOrderBySActFDate
        (out string SaikiTableStr, out string SActAddSelectStr, out string PActAddSelectStr, out string PActAddJyokenStr, out string OrderByStr, string CodeStr = "")
        {
            var retStr = "";
            // OrderByStr gets its plain date and time ordering before the option check, so callers
            // get a usable ORDER BY even when the feature is off and every other fragment is
            // empty.
            SaikiTableStr = ""; SActAddSelectStr = ""; PActAddSelectStr = ""; PActAddJyokenStr = ""; OrderByStr = " Order by GDATE asc,FDATE asc,FTIME asc";

            // With the option off, every fragment except OrderByStr is empty and the prefix is "",
            // so callers can concatenate all of them unchanged.
            if (!Options.DoPActHikaiteOrderBySActFDate) return retStr;

            // An empty or null CodeStr leaves this empty, and the anchor then starts a chain from
            // every PAct row.
            var PActCODEJKENStr = "";
            if (TextExtensions.isNotNull(CodeStr)) PActCODEJKENStr = " where pa.CODE=" + QuoteValue(CodeStr) + "\r\n";
            // Ends in a comma, so it must go in front of the other tables in the caller's FROM
            // list, giving saiki the alias s.
            SaikiTableStr = "saiki s,";
            // Intended for a query that aliases the SAct table as a. It exposes that table's FDATE
            // and FTIME under the same names that saiki uses, so both result sets can share
            // OrderByStr.
            SActAddSelectStr = ",a.FDATE as sact_fdate,a.FTIME as sact_ftime\r\n";
            // Intended for the PAct query. It pulls the date and time of the SAct row at the end
            // of each chain out of saiki through the alias s.
            PActAddSelectStr = ",s.sact_fdate,s.sact_ftime \r\n";
            // GDATE still sorts first. The SAct date and time then replace the row's own FDATE and
            // FTIME as the tie-breakers.
            OrderByStr = " Order by GDATE asc, sact_fdate asc, sact_ftime asc";
            // Starts with "and", so it must follow an existing WHERE in the caller's query. It
            // keeps only saiki rows that reached an SAct row (oyafromps S) and whose chain began
            // at the outer PAct row a. This gives each PAct row the date of the SAct row it leads
            // to.
            PActAddJyokenStr = "and s.oyafromps = " + AppStartup.LedgerDb.QuoteValue("S") + " and a.PORDER = s.firstporder and a.PEDA=s.firstpeda and a.BUN=s.firstbun"; 

            // Only SQL Server and Oracle are handled. For any other DBType the prefix stays ""
            // while the out fragments keep the values set above.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // The anchor starts one row per PAct row, with the ko columns pointing at that row
                // itself. The recursive step matches p rows, which combine PAct rows with SAct
                // rows where KBAN is 0, on the ko key and kind. Example: PAct P1 points to P2 with
                // FROMPS P, and P2 points to S9 with FROMPS S. The steps yield P1, then P2, then
                // S9, which sets oyafromps to S and sact_fdate to S9's FDATE. S9's ko columns are
                // '---' with kind '---'. No p row has that OYAFROMPS, so recursion stops. Columns
                // are cast to nvarchar(512) because SQL Server requires the anchor and recursive
                // column types to match.
                retStr = "with saiki as (" +
              "Select cast('' as nvarchar(512)) as oyaorder\r\n" +
              ",0 as oyaeda\r\n" +
              ",0 as oyabun\r\n" +
              ", cast('---' as nvarchar(512)) as oyafromps\r\n" +
              ",cast(pa.PORDER as nvarchar(512)) as koorder\r\n" +
              ",pa.PEDA as koeda\r\n" +
              ",pa.BUN as kobun\r\n" +
              ",cast('P' as nvarchar(512)) as kofromps\r\n" +
              ", cast('---' as nvarchar(512)) as sact_fdate\r\n" +
              ",cast('---' as nvarchar(512)) as sact_ftime\r\n" +
              ",cast(pa.PORDER as nvarchar(512)) as firstporder\r\n" +
              ",pa.PEDA as firstpeda \r\n" +
              ",pa.BUN as firstbun \r\n" +
              "from " + AppStartup.PActTbl + " pa\r\n"+ PActCODEJKENStr +
              "union all\r\n" +
              "Select cast(p.PORDER as nvarchar(512)) as oyaorder\r\n" +
              ",p.PEDA as oyaeda\r\n" +
              ",p.BUN as oyabun\r\n" +
              ",cast(p.OYAFROMPS as nvarchar(512)) as oyafromps\r\n" +
              ",cast(p.IPORDER as nvarchar(512)) as koorder\r\n" +
              ",p.IEDA as koeda\r\n" +
              ",p.IBUN as kobun\r\n" +
              ",cast(p.FROMPS as nvarchar(512)) as kofromps\r\n" +
              ",cast(p.FDATE as nvarchar(512)) as sact_fdate\r\n" +
              ",cast(p.FTIME as nvarchar(512)) as sact_ftime\r\n" +
              ",saiki.firstporder\r\n" +
              ",saiki.firstpeda\r\n" +
              ",saiki.firstbun\r\n" +
              "from(Select '<PACT>' as TNAME,'P' as OYAFROMPS, PORDER,PEDA,BUN, CODE, FDATE, FTIME, IPORDER, IEDA, IBUN, FROMPS as FROMPS from " + AppStartup.PActTbl+"\r\n" +
              "union all\r\n" +
              "Select '<SACT>' as TNAME,'S' as OYAFROMPS, PORDER,PEDA,BUN, CODE, FDATE, FTIME, '---' as IPORDER, 0 as IEDA, 0 as IBUN, '---' as FROMPS from " + AppStartup.SActTbl + " where KBAN=0) p\r\n" +
              ",saiki\r\n" +
              "where p.PORDER = saiki.koorder and p.PEDA=saiki.koeda and p.BUN=saiki.kobun and p.OYAFROMPS=saiki.kofromps)\r\n\r\n";
            }
            else if (AppStartup.LedgerDb.DBType == TDBType.OracleType)
            {
                // Oracle requires a column list for a recursive WITH, so saiki names its thirteen
                // columns up front. The string columns are cast to nvarchar2(512) so the anchor
                // and recursive members agree. Unlike the SQL Server text, PORDER and IPORDER are
                // not cast. The chain logic and the '---' stop condition are the same as in the
                // SQL Server branch.
                retStr = "with saiki (oyaorder,oyaeda,oyabun,oyafromps,koorder,koeda,kobun,kofromps,sact_fdate,sact_ftime,firstporder,firstpeda,firstbun) \r\nas ( \r\n" +
                  "Select cast('' as nvarchar2(512)) as oyaorder\r\n" +
                  ",0 as oyaeda \r\n" +
                  ",0 as oyabun \r\n" +
                  ",cast('---' as nvarchar2(512)) as oyafromps \r\n" +
                  ",pa.PORDER as koorder \r\n" +
                  ",pa.PEDA as koeda \r\n" +
                  ",pa.BUN as kobun \r\n" +
                  ",cast('P' as nvarchar2(512)) as kofromps \r\n" +
                  ",cast('---' as nvarchar2(512)) as sact_fdate \r\n" +
                  ",cast('---' as nvarchar2(512)) as sact_ftime \r\n" +
                  ",pa.PORDER as firstporder \r\n" +
                  ",pa.PEDA as firstpeda \r\n" +
                  ",pa.BUN as firstbun \r\n" +
                  "from " + AppStartup.PActTbl+" pa \r\n"+ PActCODEJKENStr+
                  "union all \r\n" +
                  "Select p.PORDER as oyaorder\r\n" +
                  ",p.PEDA as oyaeda \r\n" +
                  ",p.BUN as oyabun \r\n" +
                  ",cast(p.OYAFROMPS as nvarchar2(512)) as oyafromps \r\n" +
                  ",p.IPORDER as koorder \r\n" +
                  ",p.IEDA as koeda \r\n" +
                  ",p.IBUN as kobun \r\n" +
                  ",cast(p.FROMPS as nvarchar2(512)) as kofromps \r\n" +
                  ",p.FDATE as sact_fdate \r\n" +
                  ",p.FTIME as sact_ftime \r\n" +
                  ",saiki.firstporder \r\n" +
                  ",saiki.firstpeda\r\n" +
                  ",saiki.firstbun\r\n" +
                  "from(Select cast('P' as nvarchar2(512)) as OYAFROMPS, PORDER, PEDA, BUN, CODE, FDATE, FTIME, IPORDER, IEDA, IBUN, FROMPS from " + AppStartup.PActTbl+"\r\n" +

                  "union all \r\n" +

                  "Select cast('S' as nvarchar2(512)) as OYAFROMPS, PORDER, PEDA, BUN, CODE, FDATE, FTIME, cast('---' as nvarchar2(512)) as IPORDER, 0 as IEDA, 0 as IBUN, cast('---' as nvarchar2(512)) as FROMPS from " + AppStartup.SActTbl + " where KBAN=0\r\n" +
                  ") p \r\n" +
                  ", saiki \r\n" +
                  "where p.PORDER = saiki.koorder and p.PEDA=saiki.koeda and p.BUN=saiki.kobun and p.OYAFROMPS=saiki.kofromps " +
                  ") \r\n\r\n";
            }
            // Returns "" for unhandled database types.
            return retStr;
        }

        /// <summary>
        /// Returns a complete statement, not just a prefix. It lists the SAct rows reached by
        /// following the chain from the single PAct row whose PORDER, PEDA, CODE and BUN match
        /// dData. POrder and Code are quoted. ProcessBranch and Portion are concatenated as
        /// written, so their text must be valid SQL numbers.
        /// </summary>
        public string MakeWithKuSActFromPActOfIPOrder(DataRowEditor dData)
        {
            // Stays "" when DBType is neither SQL Server nor Oracle.
            var retStr = "";

            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // The recursion matches the same way as in
                // MakeWithKuRirePActHikiateOrderBySActFDate. However, the SAct side of p has no
                // KBAN filter here, so a chain can reach SAct rows with any KBAN. The final select
                // joins saiki back to the SAct table on the oya key with oyafromps S and keeps
                // only rows with KBAN 0, returning all of their columns.
                retStr = "with saiki as (" +
                  "Select cast('' as nvarchar(512)) as oyaorder\r\n" +
                  ",0 as oyaeda\r\n" +
                  ",0 as oyabun\r\n" +
                  ", cast('---' as nvarchar(512)) as oyafromps\r\n" +
                  ",cast(pa.PORDER as nvarchar(512)) as koorder\r\n" +
                  ",pa.PEDA as koeda\r\n" +
                  ",pa.BUN as kobun\r\n" +
                  ",cast('P' as nvarchar(512)) as kofromps\r\n" +
                  ", cast('---' as nvarchar(512)) as sact_fdate\r\n" +
                  ",cast('---' as nvarchar(512)) as sact_ftime\r\n" +
                  ",cast(pa.PORDER as nvarchar(512)) as firstporder\r\n" +
                  ",pa.PEDA as firstpeda \r\n" +
                  ",pa.BUN as firstbun \r\n" +
                  "from " + AppStartup.PActTbl + " pa\r\n" +
                  " where pa.PORDER=" + AppStartup.LedgerDb.QuoteValue(dData.POrder) + " and pa.PEDA=" + dData.ProcessBranch + " and pa.CODE=" + AppStartup.LedgerDb.QuoteValue(dData.Code) + " and pa.BUN=" + dData.Portion + "\r\n" +
                  "union all\r\n" +
                  "Select cast(p.PORDER as nvarchar(512)) as oyaorder\r\n" +
                  ",p.PEDA as oyaeda\r\n" +
                  ",p.BUN as oyabun\r\n" +
                  ",cast(p.OYAFROMPS as nvarchar(512)) as oyafromps\r\n" +
                  ",cast(p.IPORDER as nvarchar(512)) as koorder\r\n" +
                  ",p.IEDA as koeda\r\n" +
                  ",p.IBUN as kobun\r\n" +
                  ",cast(p.FROMPS as nvarchar(512)) as kofromps\r\n" +
                  ",cast(p.FDATE as nvarchar(512)) as sact_fdate\r\n" +
                  ",cast(p.FTIME as nvarchar(512)) as sact_ftime\r\n" +
                  ",saiki.firstporder\r\n" +
                  ",saiki.firstpeda\r\n" +
                  ",saiki.firstbun\r\n" +
                  "from(Select '<PACT>' as TNAME,'P' as OYAFROMPS, PORDER,PEDA,BUN, CODE, FDATE, FTIME, IPORDER, IEDA, IBUN, FROMPS as FROMPS from " + AppStartup.PActTbl + "\r\n" +
                  "union all\r\n" +
                  "Select '<SACT>' as TNAME,'S' as OYAFROMPS, PORDER,PEDA,BUN, CODE, FDATE, FTIME, '---' as IPORDER, 0 as IEDA, 0 as IBUN, '---' as FROMPS from " + AppStartup.SActTbl + ") p\r\n" +
                  ",saiki\r\n" +
                  "where p.PORDER = saiki.koorder and p.PEDA=saiki.koeda and p.BUN=saiki.kobun and p.OYAFROMPS=saiki.kofromps)\r\n\r\n" +
                  " select s.* from "+AppStartup.SActTbl+" s, saiki where s.PORDER=saiki.oyaorder and s.PEDA=saiki.oyaeda and s.KBAN=0 and s.BUN=saiki.oyabun and saiki.oyafromps='S'";
            }
            else if (AppStartup.LedgerDb.DBType == TDBType.OracleType)
            {
                // Oracle form of the same statement. It uses a column list, nvarchar2 casts and
                // the same final select, which keeps SAct rows with KBAN 0 reached from the dData
                // PAct row.
                retStr = "with saiki (oyaorder,oyaeda,oyabun,oyafromps,koorder,koeda,kobun,kofromps,sact_fdate,sact_ftime,firstporder,firstpeda,firstbun) \r\nas ( \r\n" +
                  "Select cast('' as nvarchar2(512)) as oyaorder\r\n" +
                  ",0 as oyaeda \r\n" +
                  ",0 as oyabun \r\n" +
                  ",cast('---' as nvarchar2(512)) as oyafromps \r\n" +
                  ",pa.PORDER as koorder \r\n" +
                  ",pa.PEDA as koeda \r\n" +
                  ",pa.BUN as kobun \r\n" +
                  ",cast('P' as nvarchar2(512)) as kofromps \r\n" +
                  ",cast('---' as nvarchar2(512)) as sact_fdate \r\n" +
                  ",cast('---' as nvarchar2(512)) as sact_ftime \r\n" +
                  ",pa.PORDER as firstporder \r\n" +
                  ",pa.PEDA as firstpeda \r\n" +
                  ",pa.BUN as firstbun \r\n" +
                  "from " + AppStartup.PActTbl + " pa \r\n" +
                  " where pa.PORDER=" + AppStartup.LedgerDb.QuoteValue(dData.POrder) + " and pa.PEDA=" + dData.ProcessBranch + " and pa.CODE=" + AppStartup.LedgerDb.QuoteValue(dData.Code) + " and pa.BUN=" + dData.Portion + "\r\n" +
                  "union all \r\n" +
                  "Select p.PORDER as oyaorder\r\n" +
                  ",p.PEDA as oyaeda \r\n" +
                  ",p.BUN as oyabun \r\n" +
                  ",cast(p.OYAFROMPS as nvarchar2(512)) as oyafromps \r\n" +
                  ",p.IPORDER as koorder \r\n" +
                  ",p.IEDA as koeda \r\n" +
                  ",p.IBUN as kobun \r\n" +
                  ",cast(p.FROMPS as nvarchar2(512)) as kofromps \r\n" +
                  ",p.FDATE as sact_fdate \r\n" +
                  ",p.FTIME as sact_ftime \r\n" +
                  ",saiki.firstporder \r\n" +
                  ",saiki.firstpeda\r\n" +
                  ",saiki.firstbun\r\n" +
                  "from(Select cast('P' as nvarchar2(512)) as OYAFROMPS, PORDER, PEDA, BUN, CODE, FDATE, FTIME, IPORDER, IEDA, IBUN, FROMPS from " + AppStartup.PActTbl + "\r\n" +

                  "union all \r\n" +

                  "Select cast('S' as nvarchar2(512)) as OYAFROMPS, PORDER, PEDA, BUN, CODE, FDATE, FTIME, cast('---' as nvarchar2(512)) as IPORDER, 0 as IEDA, 0 as IBUN, cast('---' as nvarchar2(512)) as FROMPS from " + AppStartup.SActTbl + "\r\n" +
                  ") p \r\n" +
                  ", saiki \r\n" +
                  "where p.PORDER = saiki.koorder and p.PEDA=saiki.koeda and p.BUN=saiki.kobun and p.OYAFROMPS=saiki.kofromps " +
                  ") \r\n\r\n"+
                  " select s.* from " + AppStartup.SActTbl + " s, saiki where s.PORDER=saiki.oyaorder and s.PEDA=saiki.oyaeda and s.KBAN=0 and s.BUN=saiki.oyabun and saiki.oyafromps='S'";
            }
            // Either a full query or "" for unhandled database types.
            return retStr;
        }

        /// <summary>
        /// Returns only a WITH prefix of named CTEs: head, prts, saiki, saikilvl, item, tank_base,
        /// tank, kout, jika_item and jika_kout. The caller must append the final select that reads
        /// them. SDateJyokenStr and TDateJyokenStr are pasted raw after "where". TDateJyokenStr is
        /// followed directly by "and TEMA = 0", so it must end with a space. SqlLVLStrW is pasted
        /// between "select *" and "from saiki", so it must be valid text there; empty works.
        /// tmpMaxNum offsets the top-level lvl numbers.
        /// </summary>
        public string MakeWithKuForTogo
        (string CodeStr, int tmpMaxNum, string SDateJyokenStr, string TDateJyokenStr, string SqlLVLStrW)
        {
            // Either the SQL Server text or the text for any other database type is assigned, so
            // this method never returns "".
            var retStr = "";

            // head keeps top-level items: HeadTbl rows with OYAK 0 or whose CODE never appears as
            // a KCODE in PrtsTbl, narrowed by BetweenAnd on CodeStr, and numbered in CODE order.
            // In saiki, the first member's "1 = 2" makes it return no rows. The second member adds
            // one level-1 row per head item, with lvl set to ROW + tmpMaxNum padded with zeros to
            // RowNumLenOyaForWithku. Example: with a width of 5, ROW 3 and tmpMaxNum 10 give
            // 00013.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // Each recursive step joins children from prts whose CODE is the parent's kocode
                // and whose BUMO matches the parent's or equals Options.DefaultAllBumo. lvl
                // appends ':' and a zero-padded row number, so 00013 becomes 00013:001, and
                // sorting lvl keeps the tree order. tree indents three spaces per kai and draws ┗
                // for the row that sorts last by CODE, then KCODE descending. FLAG becomes C if
                // the parent has C or if another CODE uses the same KCODE with SDATE to EDATE
                // spanning Today19S. tank keeps the top-ranked TID per CODE and VENDOR. kout keeps
                // rows matching a top-1 koutnum per JCODE and KBAN. jika_kout keeps rows whose
                // DUMCODE equals CODE, meaning WCODE is not NONE unless CODE is blank.
                retStr = "with head as \r\n" +
                "(\r\n" +
                " select cast((row_number() over(order by CODE)) as decimal(28,0)) as ROW \r\n" +
                ",CODE,MAINBUMO\r\n" +
                " from " + AppStartup.HeadTbl + " h1 \r\n" +
                 AppStartup.LedgerDb.BetweenAnd("where (OYAK = 0 or not exists(select KCODE from " + AppStartup.PrtsTbl + " where h1.CODE=KCODE))", CodeStr) + "\r\n" +
                ")\r\n" +

                ",prts as\r\n" +
                "(\r\n" +
                "select *\r\n" +
                "from " + AppStartup.PrtsTbl + "\r\n" +
                "where " + SDateJyokenStr + ")\r\n" +

                ",saiki as\r\n" +
                "(\r\n" +
                "select\r\n" +
                "cast(" + AppStartup.LedgerDb.QuoteValue("") + " as nvarchar(512)) as lvl\r\n" +
                ",1 as kai\r\n" +
                ",h.CODE as ENDITEM\r\n" +
                ",h.CODE as oya\r\n" +
                ",h.CODE as kocode\r\n" +
                ",cast(" + AppStartup.LedgerDb.QuoteValue("") + " as nvarchar(512)) as tree\r\n" +
                ",h.MAINBUMO as bumo\r\n" +
                ",p.KEDA,p.OPT,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,p.SDATE,p.EDATE,p.NOKANRI,p.REV,p.CHGGRP\r\n" +
                ",cast(" + AppStartup.LedgerDb.QuoteValue("") + " as nvarchar(8)) as FLAG\r\n" +
                "from head h, prts p\r\n" +
                "where h.CODE = p.KCODE\r\n" +
                "and 1 = 2\r\n" +
                "union all\r\n" +

                "select\r\n" +
                "cast(replicate(" + AppStartup.LedgerDb.QuoteValue("0") + ", " + AppGlobals.RowNumLenOyaForWithku.ToString() + " - Len(cast(h.ROW +" + tmpMaxNum + " as nvarchar(512)))) + cast(h.ROW +" + tmpMaxNum +
                " as nvarchar(512)) as nvarchar(512)) as lvl\r\n" +

                ",1 as kai\r\n" +
                ",CODE as ENDITEM\r\n" +
                "," + AppStartup.LedgerDb.QuoteValue("") + " as oya\r\n" +
                ",h.CODE as kocode\r\n" +
                "," + AppStartup.LedgerDb.QuoteValue("━") + " as tree\r\n" +
                ",h.MAINBUMO as bumo\r\n" +
                ",0 as KEDA\r\n" +
                "," + AppStartup.LedgerDb.QuoteValue("") + " as OPT\r\n" +
                ",0 as SIYOU\r\n" +
                ",0 as SIYOUW\r\n" +
                ",0 as SIYOUF\r\n" +
                ",0 as FURYOU\r\n" +
                "," + AppStartup.LedgerDb.QuoteValue("") + " as SDATE\r\n" +
                "," + AppStartup.LedgerDb.QuoteValue("") + " as EDATE\r\n" +
                ",0 as NOKANRI\r\n" +
                "," + AppStartup.LedgerDb.QuoteValue("") + " as REV\r\n" +
                "," + AppStartup.LedgerDb.QuoteValue("") + " as CHGGRP\r\n" +
                ",cast(" + AppStartup.LedgerDb.QuoteValue("") + " as nvarchar(8)) as FLAG\r\n" +
                "from head h\r\n" +

                "union all\r\n" +

                "select\r\n" +
                "  cast(saiki.lvl + " + AppStartup.LedgerDb.QuoteValue(":") + " + cast(replicate(" + AppStartup.LedgerDb.QuoteValue("0") + ", " + AppGlobals.RowNumLenKoForWithku.ToString() + " - Len(cast((row_number() over(order by p.CODE, p.KCODE)) as nvarchar(512)))) +" +
                " cast(row_number() over(order by p.CODE, p.KCODE) as nvarchar(512)) as nvarchar(512)) as nvarchar(512)) as lvl\r\n" +
                "  ,saiki.kai + 1 as kai\r\n" +
                ",saiki.ENDITEM\r\n" +
                ",p.CODE as oya\r\n" +
                ",p.KCODE as kocode\r\n" +

                ",cast(replicate(" + AppStartup.LedgerDb.QuoteValue("   ") + ", saiki.kai) +" +
                " (case row_number() over(order by p.CODE, p.KCODE desc) when 1 then " + AppStartup.LedgerDb.QuoteValue("┗ ") + " else " + AppStartup.LedgerDb.QuoteValue("┣ ") + " end) as nvarchar(512)) as tree\r\n" +

                ",p.BUMO,p.KEDA,p.OPT,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,p.SDATE,p.EDATE,p.NOKANRI,p.REV,p.CHGGRP\r\n" +

                ",cast((case when saiki.FLAG = " + AppStartup.LedgerDb.QuoteValue("C") + " then saiki.FLAG " +
                "when  exists(Select p1.CODE From " + AppStartup.PrtsTbl + " p1 Where p1.KCODE=p.KCODE and p1.CODE!=p.CODE and " +
                "p1.SDATE<= " + AppGlobals.Today19S + " and p1.EDATE>= " + AppGlobals.Today19S + ") " +
                " then " + AppStartup.LedgerDb.QuoteValue("C") + " else " + AppStartup.LedgerDb.QuoteValue("") + " end) as nvarchar(8)) as FLAG\r\n" +

                "from saiki,prts p\r\n" +
                "where saiki.kocode = p.CODE and(saiki.bumo = p.BUMO or p.BUMO = " + AppStartup.LedgerDb.QuoteValue(Options.DefaultAllBumo) + ")\r\n" +
                ")\r\n" +

                ",saikilvl as\r\n" +
                "(\r\n" +
                "select *\r\n" +
                 SqlLVLStrW + "from saiki\r\n" +
                ")\r\n" +

                ",item as\r\n" +
                "(select(select count(*)\r\n" +
                "from " + AppStartup.HeadTbl + " h where i.CODE = h.CODE and i.BUMO = h.MAINBUMO) as main\r\n" +
                ",i.*\r\n" +
                "from " + AppStartup.ItemTbl + " i\r\n" +
                ")\r\n" +

                ",tank_base as\r\n" +
                "(\r\n" +
                "select ROW_NUMBER() over(order by CODE asc, VENDOR asc, TVOL asc, PRICE asc, TID desc) as rnk\r\n" +
                ",*\r\n" +
                "from " + AppStartup.TankTbl + "\r\n" +
                "where " + TDateJyokenStr + "and TEMA = 0\r\n" +
                ")\r\n" +

                ",tank as\r\n" +
                "(\r\n" +
                "select *\r\n" +
                "from tank_base t\r\n" +
                "where t.TID = (select top 1 t2.TID from tank_base t2 where t.CODE = t2.CODE and t.VENDOR = t2.VENDOR order by CODE asc, VENDOR asc, TVOL asc, PRICE asc, TID desc)\r\n" +
                ")\r\n" +
                ",kout_base as\r\n" +
                "(\r\n" +
                "select row_number() over(partition by JCODE order by JCODE, KBAN) as koutnum\r\n" +
                ",k.* ,w.WNAME,w.VENDOR,w.LEAD,w.KOUKI,w.TANIKOUKI,w.FURYOU\r\n" +
                "from " + AppStartup.KoutTbl + " k\r\n" +
                "left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE\r\n" +
                ")\r\n" +
                ",kout as\r\n" +
                "(\r\n" +
                "select * \r\n" +
                "from kout_base k \r\n" +
                "where k.koutnum=(select top 1 k2.koutnum from kout_base k2 where k.JCODE=k2.JCODE and k.KBAN=k2.KBAN) \r\n" +

                ")\r\n" +
                ",jika_item as\r\n" +
                "(\r\n" +
                "select *\r\n" +
                "from " + AppStartup.JikaTbl + "\r\n" +
                 "  where WCODE = " + AppStartup.LedgerDb.QuoteValue("NONE") + "\r\n" +
                ")\r\n" +
                ",jika_kout as\r\n" +
                "(\r\n" +
                "select j.*\r\n" +
                "from " + AppStartup.JikaTbl + " j \r\n" +
                "left join (select CODE,VENDOR,WCODE,KBAN,(case when WCODE=" + AppStartup.LedgerDb.QuoteValue("NONE") + " then " + AppStartup.LedgerDb.QuoteValue("") + " else CODE end) as DUMCODE from " + AppStartup.JikaTbl + ") j2 on j.CODE=j2.CODE and j.VENDOR=j2.VENDOR and j.WCODE=j2.WCODE and j.KBAN=j2.KBAN\r\n" +
                "where j.CODE=j2.CODE and j.VENDOR=j2.VENDOR and j.WCODE=j2.WCODE and j.KBAN=j2.KBAN and j2.DUMCODE=j.CODE )\r\n";

            }
            else
            {
                // Used for every database type other than SQL Server. head numbers rows as RNUM,
                // and dumsaiki builds the level-1 rows, padding RNUM + tmpMaxNum to a fixed 5
                // digits with lpad. Child numbers come from a correlated count instead of
                // row_number. Example: under parent A with children B and C, C counts one PrtsTbl
                // row that sorts before it by KCODE, BUMO and KEDA, so its number is 1 + 1, giving
                // 002. ┗ goes to the child with no later sibling. The indent is lpad('   ',
                // kai*2), which gives 2*kai characters. tank uses MIN(rnk), kout skips the top-1
                // filter, and jika_kout tests WCODE <> NONE.
                retStr = "with head as \r\n" +
                "(\r\n" +
                " select cast((row_number() over(order by CODE)) as decimal(28,0)) as RNUM \r\n" +
                ",CODE,MAINBUMO\r\n" +
                " from " + AppStartup.HeadTbl + " h1 \r\n" +
                 AppStartup.LedgerDb.BetweenAnd("where (OYAK = 0 or not exists(select KCODE from " + AppStartup.PrtsTbl + " where h1.CODE=KCODE))", CodeStr) + "\r\n" +
                ")\r\n" +

                ",prts as\r\n" +
                "(\r\n" +
                "select *\r\n" +
                "from " + AppStartup.PrtsTbl + "\r\n" +
                "where " + SDateJyokenStr + ")\r\n" +

                ",dumsaiki (lvl,kai,ENDITEM,oya,kocode,tree,bumo,KEDA,OPT,SIYOU,SIYOUW,FURYOU,SIYOUF,SDATE,EDATE,NOKANRI,REV,CHGGRP,FLAG) as \r\n" +
                "(\r\n" +
                "select\r\n" +
                AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as lvl\r\n" +
                ",1 as kai\r\n" +
                ",h.CODE as ENDITEM\r\n" +
                ",h.CODE as oya\r\n" +
                ",h.CODE as kocode\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as tree\r\n" +
                ",h.MAINBUMO as bumo\r\n" +
                ",p.KEDA,p.OPT,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,p.SDATE,p.EDATE,p.NOKANRI,p.REV,p.CHGGRP\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as FLAG\r\n" +
                "from head h, prts p\r\n" +
                "where h.CODE = p.KCODE\r\n" +
                "and 1 = 2\r\n" +
                "union all\r\n" +
                "select\r\n" +
                AppStartup.LedgerDb.SQL.Cast("lpad(" + AppStartup.LedgerDb.SQL.Cast("h.RNUM +" + tmpMaxNum, false) + ", 5,'0')", false) + " as lvl\r\n" +
                ",1 as kai\r\n" +
                ",CODE as ENDITEM\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as oya\r\n" +
                ",h.CODE as kocode\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue("━"), false) + " as tree\r\n" +
                ",h.MAINBUMO as bumo\r\n" +
                ",0 as KEDA\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as OPT\r\n" +
                ",0 as SIYOU\r\n" +
                ",0 as SIYOUW\r\n" +
                ",0 as SIYOUF\r\n" +
                ",0 as FURYOU," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as SDATE\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as EDATE\r\n" +
                ",0 as NOKANRI\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as REV\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as CHGGRP\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as FLAG\r\n" +
                "from head h\r\n" +
                ")\r\n" +

                ",saiki (lvl,kai,ENDITEM,oya,kocode,tree,bumo,KEDA,OPT,SIYOU,SIYOUW,SIYOUF,FURYOU,SDATE,EDATE,NOKANRI,REV,CHGGRP,FLAG) as\r\n" +
                "(\r\n" +
                "select\r\n" +
                "lvl\r\n" +
                ",1 as kai\r\n" +
                ",ENDITEM\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as oya\r\n" +
                ",kocode\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue("━"), false) + " as tree\r\n" +
                ",bumo\r\n" +
                ",0 as KEDA\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as OPT\r\n" +
                ",0 as SIYOU\r\n" +
                ",0 as SIYOUW\r\n" +
                ",0 as SIYOUF\r\n" +
                ",0 as FURYOU\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as SDATE\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as EDATE\r\n" +
                ",0 as NOKANRI\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as REV\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as CHGGRP\r\n" +
                "," + AppStartup.LedgerDb.SQL.Cast(AppStartup.LedgerDb.QuoteValue(""), false) + " as FLAG\r\n" +
                "from dumsaiki h\r\n" +

                "union all\r\n" +
                "select\r\n" +
                AppStartup.LedgerDb.SQL.Cast("(saiki.lvl " + AppStartup.LedgerDb.SQL.Joint() + " " + AppStartup.LedgerDb.QuoteValue(":") + " " + AppStartup.LedgerDb.SQL.Joint() +
                               " " + AppStartup.LedgerDb.SQL.Cast("(lpad((select count(*)+1 from " + AppStartup.PrtsTbl + " p2 where p.CODE=p2.CODE and (p.KCODE>p2.KCODE or " +
                               "(p.KCODE=p2.KCODE and p.BUMO>p2.BUMO) or (p.KCODE=p2.KCODE and p.BUMO=p2.BUMO and p.KEDA>p2.KEDA))), 3, " + AppStartup.LedgerDb.QuoteValue("0") + ")))", false),
                               false) + " as lvl\r\n" +
                "  ,saiki.kai + 1 as kai\r\n" +
                ",saiki.ENDITEM\r\n" +
                ",p.CODE as oya\r\n" +
                ",p.KCODE as kocode\r\n," +

                AppStartup.LedgerDb.SQL.Cast("(lpad(" + AppStartup.LedgerDb.QuoteValue("   ") + ", saiki.kai * 2) " + AppStartup.LedgerDb.SQL.Joint() + " " +
                               "(case (select count(*)+1 from " + AppStartup.PrtsTbl + " p3 where p.CODE=p3.CODE and ((p.KCODE<p3.KCODE) or " +
                               "(p.KCODE=p3.KCODE and p.BUMO<p3.BUMO) or (p.KCODE=p3.KCODE and p.BUMO=p3.BUMO and p.KEDA<p3.KEDA))) when 1 then " + AppStartup.LedgerDb.QuoteValue("┗ ") + " else " + AppStartup.LedgerDb.QuoteValue("┣ ") + " end)) ", false) + " as tree\r\n" +

                ",p.BUMO,p.KEDA,p.OPT,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,p.SDATE,p.EDATE,p.NOKANRI,p.REV,p.CHGGRP\r\n," +

                AppStartup.LedgerDb.SQL.Cast("(case when saiki.FLAG = " + AppStartup.LedgerDb.QuoteValue("C") + " then saiki.FLAG " +
                "when  exists(Select p1.CODE From " + AppStartup.PrtsTbl + " p1 Where p1.KCODE=p.KCODE and p1.CODE!=p.CODE and " +
                "p1.SDATE<= " + AppGlobals.Today19S + " and p1.EDATE>= " + AppGlobals.Today19S + ") " +
                " then " + AppStartup.LedgerDb.QuoteValue("C") + " else " + AppStartup.LedgerDb.QuoteValue("") + " end)", false) + " as FLAG\r\n" +

                "from saiki,prts p\r\n" +
                "where saiki.kocode = p.CODE and(saiki.bumo = p.BUMO or p.BUMO = " + AppStartup.LedgerDb.QuoteValue(Options.DefaultAllBumo) + ")\r\n" +
                ")\r\n" +

                ",saikilvl as\r\n" +
                "(\r\n" +
                "select saiki.*\r\n" +
                 SqlLVLStrW + "from saiki\r\n" +
                ")\r\n" +

                ",item as\r\n" +
                "(select(select count(*)\r\n" +
                "from " + AppStartup.HeadTbl + " h where i.CODE = h.CODE and i.BUMO = h.MAINBUMO) as main\r\n" +
                ",i.*\r\n" +
                "from " + AppStartup.ItemTbl + " i\r\n" +
                ")\r\n" +

                ",tank_base as\r\n" +
                "(\r\n" +
                "select ROW_NUMBER() over(order by CODE asc, VENDOR asc, TVOL asc, PRICE asc, TID desc) as rnk\r\n" +
                "," + AppStartup.TankTbl + ".*\r\n" +
                "from " + AppStartup.TankTbl + "\r\n" +
                "where " + TDateJyokenStr + "and TEMA = 0\r\n" +
                ")\r\n" +

                ",tank as\r\n" +
                "(\r\n" +
                "select t.*\r\n" +
                "from tank_base t\r\n" +
                "where t.rnk = (select MIN(t2.rnk) from tank_base t2 where t.CODE = t2.CODE and t.VENDOR = t2.VENDOR)\r\n" +
                ")\r\n" +

                ",kout as\r\n" +
                "(\r\n" +
                "select row_number() over(partition by JCODE order by JCODE, KBAN) as koutnum\r\n" +
                ",k.* ,w.WNAME,w.VENDOR,w.LEAD,w.KOUKI,w.TANIKOUKI,w.FURYOU\r\n" +
                "from " + AppStartup.KoutTbl + " k\r\n" +
                "left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE\r\n" +
                ")\r\n" +

                ",jika_item as\r\n" +
                "(\r\n" +
                "select " + AppStartup.JikaTbl + ".*\r\n" +
                "from " + AppStartup.JikaTbl + "\r\n" +
                "  where WCODE = " + AppStartup.LedgerDb.QuoteValue("NONE") + "\r\n" +
                ")\r\n" +

                ",jika_kout as\r\n" +
                "(\r\n" +
                "select " + AppStartup.JikaTbl + ".*\r\n" +
                "from " + AppStartup.JikaTbl + "\r\n" +
                "where WCODE <> " + AppStartup.LedgerDb.QuoteValue("NONE") + "\r\n" +
                ")\r\n";
            }
            // Returns the WITH prefix with no trailing main select; the caller's statement must
            // follow it directly.
            return retStr;
        }
    }
}
