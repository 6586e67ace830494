/*
 * Builds SQL column lists for the table named by AppStartup.TogoTbl and rewrites that table's
 * display hierarchy. MakeFldStr gets the table's column list from the definitions in
 * AppStartup.Teigi, minus a set of excluded columns, and returns it either aliased or as
 * name=alias.name assignments. ReSetLVL walks the OYACODE parent links recursively in one
 * statement per database type and writes a tree drawing and per-level sequence numbers into TREE
 * and LVL01 to LVL10. BuildKouteiColumns assembles select expressions, joins and output names for
 * each process number from 1 to AppGlobals.KouteiSuu.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using AlneNix;


namespace OrderEntry
{
	public partial class BomDetailForm : DataEntryForm
	{
        #region フィールド文字列作成処理

        /// <summary>TWTOGOS用のフィールド文字列作成処理</summary>
        /// <param name="betumei">別名</param>
        /// <param name="isEq">「=」を含める場合はTrue（デフォルトFalse）</param>
        /// <returns>作成したフィールド文字列</returns>
        /// <remarks>TWTOGOS用のフィールド文字列作成処理</remarks>
        public string MakeFldStr(string betumei = "", bool isEq = false, bool WithoutPrts = true)
        {
            string ss = "";
            // Columns named in this list are left out of the column list built from the TogoTbl
            // definition.
            string prtsWithoutItem = "";
            if (WithoutPrts)
            {
                // With WithoutPrts, every PrtsTbl column except CODE and BUMO is excluded,
                // followed by the fixed hierarchy and bookkeeping columns.
                prtsWithoutItem = AppStartup.Teigi.GetTable(AppStartup.PrtsTbl).GetFieldStrWithOut("", "CODE,BUMO", true, true, true) + "FLAG,TSTATUS,TREE,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10,OYACODE,ENDITEM,SAIKILVL,CID";
            }
            else
            {
                // Without WithoutPrts, only the hierarchy columns plus INPUTUSER and INPUTDATE are
                // excluded, so columns shared with PrtsTbl stay in the result.
                prtsWithoutItem = "FLAG,TSTATUS,TREE,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10,OYACODE,ENDITEM,SAIKILVL,CID,INPUTUSER,INPUTDATE";
            }
            // The default mode returns the column list itself, with betumei passed to
            // GetFieldStrWithOut as its first argument.
            if (!isEq)
            {
                return AppStartup.Teigi.GetTable(AppStartup.TogoTbl).GetFieldStrWithOut(betumei, prtsWithoutItem, false);
            }
            // Assignment mode fetches the same list with an empty first argument, because betumei
            // is added by hand on the right-hand side of each pair below.
            ss = AppStartup.Teigi.GetTable(AppStartup.TogoTbl).GetFieldStrWithOut("", prtsWithoutItem, false);
            string aa = "";
            string bb;
            // The loop runs until ss is empty, so it depends on CutStr removing the returned item
            // from ss through the ref parameter. Each pass adds one assignment.
            while (TextExtensions.isNotNull(ss))
            {
                bb = AppStartup.Ui.CutStr(ref ss);
                // If CutStr yields A and then B and betumei is t, aa grows to A=t.A,B=t.B, with
                // the same column name on both sides of each pair.
                aa = aa + bb + "=" + betumei + "." + bb + ",";
            }
            // Drops the comma left by the last pass. If ss was empty from the start, the loop
            // never runs and aa is still empty when it reaches RemoveLast.
            aa = TextExtensions.RemoveLast(aa, ",");
            return aa;
        }

        /// <summary>TWTOGOS用の階層データ更新処理</summary>
        /// <remarks>TWTOGOS用の階層データ更新処理</remarks>
        public void ReSetLVL()
        {
            // Each branch rebuilds TREE and LVL01 to LVL10 for the whole TogoTbl in one statement,
            // and any DB type other than MSSQLType takes the Oracle-syntax branch. In both,
            // saikilvl fills LVLn only on rows at depth n: LVL01 numbers roots across the table,
            // LVL02 to LVL10 restart per ENDITEM, and rows deeper than ten levels get a tree but
            // no level number. Only rows whose BUMO equals MAINBUMO receive these values; other
            // matched rows get empty ones.
            switch (AppStartup.LedgerDb.DBType)
            {
                // Roots are rows whose OYACODE equals the empty literal. head numbers them by
                // SAIKILVL, and prts lists every other row as child KCODE under parent CODE. The
                // closing update pairs computed rows with table rows on kocode = CODE and oya =
                // OYACODE, then writes the values to table rows with the same SAIKILVL.
                case TDBType.MSSQLType:
                    #region SQL Server

                    // saiki is recursive. Its first member has 1 = 2 and returns no rows. The
                    // second seeds one row per root, with lvl set to the head number zero-padded
                    // to five digits and tree set to '━'. The third adds children whose SAIKILVL
                    // starts with the parent's and is exactly four characters longer, so SAIKILVL
                    // must grow by four characters per level. Each child appends ':' and a
                    // three-digit row number to lvl. Its tree is kai copies of three spaces plus
                    // '┗ ' for the row ranked first by descending SAIKILVL, or '┣ ' otherwise.
                    SqlHelper.ExeSQL(
                        "with head as\r\n" +
                        "(\r\n" +
                        "select cast((row_number() over(order by SAIKILVL)) as decimal(28,0)) as ROW\r\n" +
                        ",CODE,MAINBUMO ,SAIKILVL\r\n" +
                        " from " + AppStartup.TogoTbl + "\r\n" +
                        " where OYACODE = " + SqlHelper.MojiIns("") + "\r\n" +
                        ")\r\n" +
                        ",prts as\r\n" +
                        "(\r\n" +
                        "(SELECT distinct CODE as KCODE,OYACODE as CODE,BUMO,SAIKILVL from " + AppStartup.TogoTbl +
                        " where OYACODE<> " + SqlHelper.MojiIns("") + ")\r\n)\r\n" +
                        ",saiki as\r\n" +
                        "(\r\n" +
                        "select\r\n" +
                        "cast(" + SqlHelper.MojiIns("") +
                        " as nvarchar(512)) as lvl\r\n" +
                        ",1 as kai\r\n" +
                        ",h.CODE as ENDITEM\r\n" +
                        ",h.CODE as oya\r\n" +
                        ",h.CODE as kocode\r\n" +
                        ",cast(" + SqlHelper.MojiIns("") +
                        " as nvarchar(512)) as tree\r\n" +
                        ",h.MAINBUMO as bumo\r\n" +
                        ",h.SAIKILVL\r\n" +
                        "from head h, prts p\r\n" +
                        "where h.CODE = p.KCODE  and p.SAIKILVL like h.SAIKILVL + '%' and LEN(p.SAIKILVL) = LEN(h.SAIKILVL) + 4\r\n" +
                        "and 1 = 2\r\n" +
                        "union all\r\n" +
                        "select\r\n" +
                        "cast(replicate(" + SqlHelper.MojiIns("0") + ", 5 - Len(cast(h.ROW as nvarchar(512)))) + cast(h.ROW as nvarchar(512)) as nvarchar(512)) as lvl\r\n" +
                        ", 1 as kai\r\n" +
                        ", CODE as ENDITEM\r\n" +
                        ", " + SqlHelper.MojiIns("") + " as oya\r\n" +
                        ", h.CODE as kocode\r\n" +
                        ", " + SqlHelper.MojiIns("━") + " as tree\r\n" +
                        ", h.MAINBUMO as bumo\r\n" +
                        ", h.SAIKILVL\r\n" +
                        "from head h\r\n" +
                        "union all\r\n" +
                        "select\r\n" +
                        "cast(saiki.lvl + " + SqlHelper.MojiIns(":") + " + cast(replicate(" + SqlHelper.MojiIns("0") + ", 3 - Len(cast((row_number() over(order by saiki.SAIKILVL)) as nvarchar(512)))) + cast(row_number() over(order by saiki.SAIKILVL) as nvarchar(512)) as nvarchar(512)) as nvarchar(512)) as lvl\r\n" +
                        ",saiki.kai + 1 as kai\r\n" +
                        ",saiki.ENDITEM\r\n" +
                        ",p.CODE as oya\r\n" +
                        ",p.KCODE as kocode\r\n" +
                        ",cast(replicate(" + SqlHelper.MojiIns("   ") + ", saiki.kai) + (case row_number() over(order by p.SAIKILVL desc) when 1 then " + SqlHelper.MojiIns("┗ ") + " else " + SqlHelper.MojiIns("┣ ") + " end) as nvarchar(512)) as tree\r\n" +
                        ",p.BUMO\r\n" +
                        ",p.SAIKILVL\r\n" +
                        "from saiki,prts p\r\n" +
                        "where saiki.kocode = p.CODE and p.SAIKILVL like saiki.SAIKILVL + '%' and LEN(p.SAIKILVL) = LEN(saiki.SAIKILVL) + 4\r\n" +
                        ")\r\n" +
                        ",saikilvl as\r\n" +
                        "(\r\n" +
                        "select *\r\n" +
                        ",(case kai when 1 then cast(row_number() over(partition by saiki.kai order by saiki.SAIKILVL) + 0 as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl1\r\n" +
                        ",(case kai when 2 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl2\r\n" +
                        ",(case kai when 3 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl3\r\n" +
                        ",(case kai when 4 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl4\r\n" +
                        ",(case kai when 5 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl5\r\n" +
                        ",(case kai when 6 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl6\r\n" +
                        ",(case kai when 7 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl7\r\n" +
                        ",(case kai when 8 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl8\r\n" +
                        ",(case kai when 9 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl9\r\n" +
                        ",(case kai when 10 then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.SAIKILVL) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl10\r\n" +
                        "from saiki\r\n" +
                        ")\r\n" +
                        "update " + AppStartup.TogoTbl + "\r\n" +
                        "set TREE = tmp.TREE, LVL01 = tmp.LVL01, LVL02 = tmp.LVL02\r\n" +
                        ", LVL03 = tmp.LVL03, LVL04 = tmp.LVL04, LVL05 = tmp.LVL05, LVL06 = tmp.LVL06\r\n" +
                        ", LVL07 = tmp.LVL07, LVL08 = tmp.LVL08, LVL09 = tmp.LVL09, LVL10 = tmp.LVL10\r\n" +
                        "from " + AppStartup.TogoTbl + " t\r\n" +
                        "inner join\r\n" +
                        "(select distinct\r\n" +
                        "(case when t1.BUMO = t1.MAINBUMO then saikilvl.tree else " + SqlHelper.MojiIns("") + " end) as TREE\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl1 else  " + SqlHelper.MojiIns("") + " end) as LVL01\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl2 else  " + SqlHelper.MojiIns("") + " end) as LVL02\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl3 else  " + SqlHelper.MojiIns("") + " end) as LVL03\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl4 else  " + SqlHelper.MojiIns("") + " end) as LVL04\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl5 else  " + SqlHelper.MojiIns("") + " end) as LVL05\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl6 else  " + SqlHelper.MojiIns("") + " end) as LVL06\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl7 else  " + SqlHelper.MojiIns("") + " end) as LVL07\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl8 else  " + SqlHelper.MojiIns("") + " end) as LVL08\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl9 else  " + SqlHelper.MojiIns("") + " end) as LVL09\r\n" +
                        ",(case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl10 else  " + SqlHelper.MojiIns("") + " end) as LVL10\r\n" +
                        ",saikilvl.SAIKILVL\r\n" +
                        " from\r\n" +
                        AppStartup.TogoTbl + " t1\r\n" +
                        " , saikilvl\r\n" +
                        " where(saikilvl.kocode = t1.CODE and saikilvl.oya = t1.OYACODE)\r\n" +
                        " ) tmp\r\n" +
                        " on t.SAIKILVL = tmp.SAIKILVL\r\n");
                    #endregion
                    break;

                // The Oracle branch is a correlated update: each row t takes the subquery row
                // whose SAIKILVL equals t.SAIKILVL, after computed rows are paired with table rows
                // on kocode = CODE and on SAIKILVL. A row with no match gets NULL in all eleven
                // columns. Child order counts siblings under the same parent that sort before it
                // by KCODE, then BUMO, then KEDA, so the first child gets 001. A child with no
                // later siblings is the last one and is drawn with '┗ '.
                default:
                    #region Oracle

                    // Oracle treats an empty string as NULL, so roots are found with OYACODE is
                    // null. dumsaiki holds the non-recursive rows: a 1 = 2 branch that returns
                    // nothing, and one row per root whose lvl is its own SAIKILVL and whose kai is
                    // ((LENGTH(SAIKILVL) - 5) / 4) + 1, which gives 1 for a five-character key and
                    // 3 for a thirteen-character key. Indents come from lpad('   ', kai * 2),
                    // which gives two spaces at kai 1 and four at kai 2. Here saikilvl orders by
                    // lvl rather than by SAIKILVL.
                    SqlHelper.ExeSQLNoInputDate(
                        "update " + AppStartup.TogoTbl + " t set \r\n" +
                        "(TREE, LVL01, LVL02, LVL03, LVL04, LVL05, LVL06, LVL07, LVL08, LVL09, LVL10) =\r\n" +
                        "(select TREE, LVL01, LVL02, LVL03, LVL04, LVL05, LVL06, LVL07, LVL08, LVL09, LVL10 from\r\n" +
                        "(\r\n" +
                        "with head as\r\n" +
                        "(\r\n" +
                        "select(row_number() over(order by SAIKILVL)) as RNUM\r\n" +
                        ", CODE, MAINBUMO, SAIKILVL, CID\r\n" +
                        " from " + AppStartup.TogoTbl + "\r\n" +
                        " where OYACODE is null\r\n" + ")\r\n" +
                        ", prts as\r\n" +
                        "(\r\n" +
                        "(SELECT distinct CODE as KCODE,OYACODE as CODE,BUMO,SAIKILVL,KEDA,CID from " + AppStartup.TogoTbl +
                        " where OYACODE is not null)\r\n)\r\n" +
                        ", dumsaiki(lvl, kai, ENDITEM, oya, kocode, tree, bumo, SAIKILVL, CID) as\r\n" +
                        "(\r\n" +
                        "select\r\n" +
                        "cast('' as nvarchar2(512)) as lvl\r\n" +
                        ", 1 as kai\r\n" +
                        ", to_nchar(h.CODE) as ENDITEM\r\n" +
                        ", to_nchar(h.CODE) as oya\r\n" +
                        ", to_nchar(h.CODE) as kocode\r\n" +
                        ", cast(to_nchar('') as nvarchar2(512)) as tree\r\n" +
                        ", h.MAINBUMO as bumo\r\n" +
                        ", h.SAIKILVL\r\n" +
                        ", h.CID\r\n" +
                        "from head h, prts p\r\n" +
                        "where h.CODE = p.KCODE  and p.SAIKILVL like h.SAIKILVL " + SqlHelper.SQL.Joint() + " '%' and length(p.SAIKILVL) = length(h.SAIKILVL) + 4\r\n" +
                        "and 1 = 2\r\n" +
                        "union all\r\n" +
                        "select\r\n" +
                        "to_nchar(h.SAIKILVL) as lvl\r\n" +
                        ", (((LENGTH(h.SAIKILVL) - 5) / 4) + 1) as kai\r\n" +
                        ", to_nchar(CODE) as ENDITEM\r\n" +
                        ", " + SqlHelper.MojiIns_Cast("") + " as oya\r\n" +
                        ", to_nchar(h.CODE) as kocode\r\n" +
                        ", to_nchar('━') as tree\r\n" +
                        ", h.MAINBUMO as bumo\r\n" +
                        ", h.SAIKILVL\r\n" +
                        ", h.CID\r\n" +
                        "from head h\r\n" +
                        ")\r\n" +
                        ", saiki(lvl, kai, ENDITEM, oya, kocode, tree, bumo, SAIKILVL, CID) as\r\n" +
                        "(\r\n" +
                        "select\r\n" +
                        "h.lvl, h.kai, h.ENDITEM, h.oya, h.kocode, h.tree, h.bumo, h.SAIKILVL,h.CID\r\n" +
                        "from dumsaiki h\r\n" +
                        "union all\r\n" +
                        "select\r\n" +
                        "to_nchar(saiki.lvl " + SqlHelper.SQL.Joint() + " ':' " + SqlHelper.SQL.Joint() + " to_nchar(lpad((select count(*) + 1 from prts p2 where p.CODE = p2.CODE and(p.KCODE > p2.KCODE or(p.KCODE = p2.KCODE and p.BUMO > p2.BUMO) or(p.KCODE = p2.KCODE and p.BUMO = p2.BUMO and p.KEDA > p2.KEDA))), 3, '0'))) as lvl\r\n" +
                        ", saiki.kai + 1 as kai\r\n" +
                        ", saiki.ENDITEM\r\n" +
                        ", p.CODE as oya\r\n" +
                        ", p.KCODE as kocode\r\n" +
                        ", to_nchar((lpad('   ', saiki.kai * 2) " + SqlHelper.SQL.Joint() + " (case (select count(*) + 1 from prts p3 where p.CODE = p3.CODE and((p.KCODE < p3.KCODE) or(p.KCODE = p3.KCODE and p.BUMO < p3.BUMO) or(p.KCODE = p3.KCODE and p.BUMO = p3.BUMO and p.KEDA < p3.KEDA))) when 1 then '┗ ' else '┣ ' end)) ) as tree\r\n" +
                        ", p.BUMO\r\n" +
                        ", p.SAIKILVL\r\n" +
                        ", p.CID\r\n" +
                        "from saiki,prts p\r\n" +
                        "where saiki.kocode = p.CODE and p.SAIKILVL like saiki.SAIKILVL " + SqlHelper.SQL.Joint() + " '%' and length(p.SAIKILVL) = length(saiki.SAIKILVL) + 4\r\n" +
                        ")\r\n" +
                        ", saikilvl as\r\n" +
                        "(select saiki.*\r\n" +
                        ", (case kai when 1 then to_nchar(row_number() over(partition by saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl1\r\n" +
                        ", (case kai when 2 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl2\r\n" +
                        ", (case kai when 3 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl3\r\n" +
                        ", (case kai when 4 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl4\r\n" +
                        ", (case kai when 5 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl5\r\n" +
                        ", (case kai when 6 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl6\r\n" +
                        ", (case kai when 7 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl7\r\n" +
                        ", (case kai when 8 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl8\r\n" +
                        ", (case kai when 9 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl9\r\n" +
                        ", (case kai when 10 then to_nchar(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl10\r\n" +
                        "from saiki\r\n" +
                        ")\r\n" +
                        "select distinct\r\n" +
                        "(case when t1.BUMO = t1.MAINBUMO then saikilvl.tree else " + SqlHelper.MojiIns_Cast("") + " end) as TREE\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl1 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL01\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl2 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL02\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl3 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL03\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl4 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL04\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl5 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL05\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl6 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL06\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl7 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL07\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl8 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL08\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl9 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL09\r\n" +
                        ", (case when t1.BUMO = t1.MAINBUMO then saikilvl.lvl10 else  " + SqlHelper.MojiIns_Cast("") + " end) as LVL10\r\n" +
                        ", saikilvl.SAIKILVL\r\n" +
                        "from\r\n" +
                        AppStartup.TogoTbl + " t1\r\n" +
                        ", saikilvl\r\n" +
                        " where(saikilvl.kocode = t1.CODE and saikilvl.SAIKILVL = t1.SAIKILVL)\r\n" +
                        ") \r\n" +
                        " where SAIKILVL=t.SAIKILVL)\r\n");
                    #endregion
                    break;
            }
        }

        /// <summary>工程情報用のフィールド文字列作成処理</summary>
        /// <returns>作成したフィールド文字列</returns>
        /// <remarks>工程情報用のフィールド文字列作成処理</remarks>
        private string BuildKouteiColumns()
        {
            // ss collects output column names, aa the matching select expressions and ff the join
            // clauses, and all three grow by one block per process number.
            string ss = "";
            string aa = "";
            string ff = "";    //結合文字列
            string tf = "";
            string kf = "";
            string jf = "";
            // A lambda is used because 工程番号文字列付加 takes ref parameters, which cannot bind to a Func
            // directly. The lambda passes its own by-value copies, so nothing done through ref
            // reaches ii.
            Func<int, string, string, string> FnMkFld = (kouteinum, betumei, hyoumei) => 工程番号文字列付加(ref kouteinum, ref betumei, hyoumei);
            // BuildCaseColumnAlt already has the Func shape, so it binds as a method group, and
            // the two builders can be swapped column by column in the list below.
            Func<int, string, string, string> FnMkFlg = new Func<int, string, string, string>(BuildCaseColumnAlt);
            // Process numbers run from 1 to AppGlobals.KouteiSuu inclusive. With a value of 0 or
            // less the loop does not run and all three strings stay empty.
            for (int ii = 1; ii <= AppGlobals.KouteiSuu; ii++)
            {
                // Each process number gets its own aliases, such as k2., tk2. and jk2. for process
                // 2, so the same three tables can be joined once per process.
                kf = "k" + ii + ".";
                tf = "tk" + ii + ".";
                jf = "jk" + ii + ".";

                // Each process gets nineteen expressions: eight from kout (k), nine from tank (tk)
                // and two from jika_kout (jk), in the same order as the names added to ss below.
                aa = aa + FnMkFlg(ii, "KBAN", kf) + FnMkFld(ii, "WCODE", kf) + FnMkFld(ii, "WNAME", kf) +
                     FnMkFld(ii, "VENDOR", kf) + FnMkFlg(ii, "LEAD", kf) + FnMkFlg(ii, "KOUKI", kf) +
                     FnMkFlg(ii, "TANIKOUKI", kf) + FnMkFlg(ii, "FURYOU", kf) + FnMkFlg(ii, "TID", tf) +
                     FnMkFld(ii, "VCODE", tf) + FnMkFld(ii, "TDATE", tf) + FnMkFld(ii, "EDATE", tf) +
                     FnMkFlg(ii, "TVOL", tf) + FnMkFlg(ii, "SPRICE", tf) + FnMkFlg(ii, "PRICE", tf) +
                     FnMkFlg(ii, "TAXRATE", tf) + FnMkFlg(ii, "TAXKUBU", tf) + FnMkFlg(ii, "DTIME", jf) +
                     FnMkFlg(ii, "STIME", jf);
                // kout is matched on the JCODE of alias i and a koutnum equal to the process
                // number. jika_kout and tank are then matched on i.CODE plus that kout row's
                // VENDOR and WCODE, so each kout join must come before them. Left joins keep rows
                // of i that have no match in any of these tables.
                ff = ff + "left join kout k" + ii + " on i.JCODE = k" + ii + ".JCODE and k" + ii +
                     ".koutnum = " + ii + "\r\n" + "left join jika_kout jk" + ii + " on i.CODE = jk" + ii +
                     ".CODE and k" + ii + ".VENDOR = jk" + ii + ".VENDOR and k" + ii + ".WCODE = jk" + ii +
                     ".WCODE\r\n" + "left join tank tk" + ii + " on i.CODE = tk" + ii + ".CODE and k" + ii +
                     ".VENDOR = tk" + ii + ".VENDOR and k" + ii + ".WCODE = tk" + ii + ".WCODE\r\n";
                // Names take the form KOUT, then the column, then the process number, each
                // preceded by a comma, so for ii = 1 the block starts with ,KOUTKBAN1 and ends
                // with ,KOUTSTIME1.
                ss = ss + ",KOUTKBAN" + ii + "\r\n,KOUTWCODE" + ii + "\r\n,KOUTWNAME" + ii + "\r\n,KOUTVENDOR" +
                     ii + "\r\n,KOUTLEAD" + ii + "\r\n,KOUTKOUKI" + ii + "\r\n,KOUTTANIKOUKI" + ii + "\r\n,KOUTFURYOU" +
                     ii + "\r\n,KOUTTID" + ii + "\r\n,KOUTVCODE" + ii + "\r\n,KOUTTDATE" + ii + "\r\n,KOUTEDATE" + ii +
                     "\r\n,KOUTTVOL" + ii + "\r\n,KOUTSPRICE" + ii + "\r\n,KOUTPRICE" + ii + "\r\n,KOUTTAXRATE" + ii + "\r\n,KOUTTAXKUBU" + ii +
                     "\r\n,KOUTDTIME" + ii + "\r\n,KOUTSTIME" + ii + "\r\n";
            }

            return "";
        }
        #endregion
    }
}
