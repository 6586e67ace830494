/*
 * Builds a recursive parts-hierarchy query for a BOM detail form and manages the extra level
 * columns in its grid. BuildHierarchyQuery returns a chain of common table expressions. It expands
 * the selected code downward through parent and child edges into rows that carry a sortable path,
 * a depth, a drawn tree prefix and per-level numbers, with one dialect for MSSQL and another for
 * every other database type. InsertLVLColumn and RemoveLVLColumn add or drop the LVL01.. columns
 * at the left edge of the active grid, detaching its data source while they do so. The level
 * toggle button and the closing handler call them before Redisplay(0), and closing also stores
 * both splitter positions under the user id and form name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class BomDetailForm : DataEntryForm
    {
        #region " Sql"
        /// <summary>
        /// Returns the text of a WITH clause only, with no closing SELECT, so the string must be
        /// followed by a query over these CTEs before it can run. bsk supplies the start code, its
        /// SAIKILVL and its end item. kuJoinSql and kuFilterSql are spliced in as raw conditions,
        /// and AppGlobals.Today19S is inserted without quoting, so each must already be valid SQL
        /// text for the target dialect.
        /// </summary>
        private string BuildHierarchyQuery(DataRowEditor bsk)
        {
            // Both branches define head, prts, saiki, saikilvl, item, tank_base, tank, kout,
            // jika_item and jika_kout. Only the MSSQL branch adds kout_base, and only the other
            // branch adds dumsaiki, so a final query can rely only on the names the two branches
            // share.
            string cc = "";
            // The MSSQL branch numbers siblings with row_number and builds text with LEN,
            // replicate and nvarchar casts. The other branch does the same steps with LENGTH,
            // lpad, correlated counts, to_nchar and the SqlHelper cast helpers.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // head holds the starting row or rows of the expansion for bsk.Code.
                cc = "with head as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select CODE,MAINBUMO,SAIKILVL,ENDITEM" + System.Environment.NewLine;
                cc += " from " + AppStartup.TogoTbl + " t " + System.Environment.NewLine;
                cc += "where  CODE = " + SqlHelper.MojiIns(bsk.Code) + System.Environment.NewLine;
                // A TogoTbl row for the code is kept only when no other TogoTbl row has a SAIKILVL
                // that starts with this row's SAIKILVL. This means a path is dropped whenever a
                // longer path extends it; for example, a row with SAIKILVL 'A1234' is skipped if
                // 'A12345678' also exists.
                cc += " and not exists(select SAIKILVL from " + AppStartup.TogoTbl + " where SAIKILVL<>t.SAIKILVL and SAIKILVL LIKE t.SAIKILVL" + SqlHelper.SQL.Joint() + SqlHelper.MojiIns_Cast("%") + ")" + System.Environment.NewLine;
                // This fallback applies only when TogoTbl has no row at all for the code. The
                // HeadTbl row is then used with SAIKILVL and end item taken from bsk, so head
                // never mixes Togo rows and the HeadTbl row for one code.
                cc += " union all select CODE,MAINBUMO," + SqlHelper.MojiIns(bsk.GetStr("SAIKILVL")) + " as SAIKILVL," + SqlHelper.MojiIns(bsk.EndItem) + " as ENDITEM" + System.Environment.NewLine;
                cc += " from " + AppStartup.HeadTbl + System.Environment.NewLine;
                cc += "where  CODE = " + SqlHelper.MojiIns(bsk.Code) + " and not exists(select CODE from " + AppStartup.TogoTbl + " where CODE = " + SqlHelper.MojiIns(bsk.Code) + "))" + System.Environment.NewLine;

                // prts is a single edge list in which KCODE is the child and CODE is the parent.
                cc += ",prts as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                // TogoTbl rows with a non-empty OYACODE are turned into edges by swapping their
                // columns: the row's own CODE becomes the child and OYACODE becomes the parent.
                // These edges are tagged fromTP 'T'.
                cc += "(SELECT CODE as KCODE,OYACODE as CODE,BUMO,KEDA,REV,CHGGRP,OPT,SIYOU,SIYOUW,SIYOUF,PRTSFURYOU as FURYOU,SDATE,EDATE,PRTSNOKANRI as NOKANRI," + SqlHelper.MojiIns("T") + " as fromTP FROM " + AppStartup.TogoTbl + " where OYACODE<> " + SqlHelper.MojiIns("") + ")" + System.Environment.NewLine;
                cc += "UNION " + System.Environment.NewLine;
                // PrtsTbl edges are tagged 'P'. UNION rather than UNION ALL also collapses rows
                // that are identical across the two sources.
                cc += "(SELECT KCODE, CODE, BUMO, KEDA, REV, CHGGRP, OPT, SIYOU, SIYOUW, SIYOUF, FURYOU, SDATE, EDATE, NOKANRI, " + SqlHelper.MojiIns("P") + " as fromTP FROM " + AppStartup.PrtsTbl + " p" + System.Environment.NewLine;
                // A PrtsTbl edge is kept only when kuJoinSql holds and TogoTbl has no edge for the
                // same child and parent pair, so a Togo edge wins over a PrtsTbl edge with the
                // same pair.
                cc += "WHERE " + kuJoinSql + "    and NOT EXISTS(SELECT CODE FROM " + AppStartup.TogoTbl + " tg WHERE tg.CODE = p.KCODE and tg.OYACODE = p.CODE)" + System.Environment.NewLine;
                cc += "    and NOT EXISTS(SELECT CODE FROM " + AppStartup.PrtsTbl + " p1 WHERE p.KCODE = p1.KCODE and p.CODE = p1.CODE and p.BUMO <> " + SqlHelper.MojiIns("ALL") + "))" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                // saiki is the recursive expansion from head down through prts. Each row carries
                // lvl (a sortable path), kai (depth), the head code as ENDITEM, the head's end
                // item as ENDITEM2, oya and kocode (the parent and the current code), the tree
                // prefix, bumo and the edge's detail columns.
                cc += ",saiki as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select" + System.Environment.NewLine;
                // The first member joins head and prts, but 'and 1 = 2' makes it return nothing.
                // It only fixes the column types, such as nvarchar(512) for lvl and tree, which
                // the concatenating recursive member relies on.
                cc += "cast(" + SqlHelper.MojiIns("") + " as nvarchar(512)) as lvl" + System.Environment.NewLine;
                cc += ",1 as kai" + System.Environment.NewLine;
                cc += ",h.CODE as ENDITEM" + System.Environment.NewLine;
                cc += ",h.ENDITEM as ENDITEM2" + System.Environment.NewLine;
                cc += ",h.CODE as oya" + System.Environment.NewLine;
                cc += ",h.CODE as kocode" + System.Environment.NewLine;
                cc += ",cast(" + SqlHelper.MojiIns("") + " as nvarchar(512)) as tree" + System.Environment.NewLine;
                cc += ",h.MAINBUMO as bumo" + System.Environment.NewLine;
                cc += ",p.KEDA,p.OPT,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,p.SDATE,p.EDATE,p.NOKANRI,REV,CHGGRP" + System.Environment.NewLine;
                cc += ",cast(" + SqlHelper.MojiIns("") + " as nvarchar(8)) as FLAG" + System.Environment.NewLine;
                cc += "from head h, prts p" + System.Environment.NewLine;
                cc += "where h.CODE = p.KCODE" + System.Environment.NewLine;
                cc += "and 1 = 2" + System.Environment.NewLine;
                cc += "union all" + System.Environment.NewLine;
                cc += "select" + System.Environment.NewLine;
                cc += "cast(h.SAIKILVL as nvarchar(512)) as lvl" + System.Environment.NewLine;
                // Depth comes from the SAIKILVL length. A 5-character value gives ((5-5)/4)+1 = 1,
                // 9 characters give 2 and 13 give 3, so each further 4 characters add one level.
                cc += ",(((LEN(h.SAIKILVL)-5)/4)+1) as kai" + System.Environment.NewLine;
                cc += ",CODE as ENDITEM" + System.Environment.NewLine;
                cc += ",ENDITEM as ENDITEM2" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns("") + " as oya" + System.Environment.NewLine;
                cc += ",h.CODE as kocode" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns("━") + " as tree" + System.Environment.NewLine;
                cc += ",h.MAINBUMO as bumo" + System.Environment.NewLine;
                // The head row is not an edge, so its detail columns are filled with zero or empty
                // literals that line up with the other members' columns.
                cc += ",0 as KEDA" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns("") + " as OPT" + System.Environment.NewLine;
                cc += ",0 as SIYOU" + System.Environment.NewLine;
                cc += ",0 as SIYOUW" + System.Environment.NewLine;
                cc += ",0 as SIYOUF" + System.Environment.NewLine;
                cc += ",0 as FURYOU" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns("") + " as SDATE" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns("") + " as EDATE" + System.Environment.NewLine;
                cc += ",0 as NOKANRI" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns("") + " as REV" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns("") + " as CHGGRP" + System.Environment.NewLine;
                cc += ",cast(" + SqlHelper.MojiIns("") + " as nvarchar(8)) as FLAG" + System.Environment.NewLine;
                cc += "from head h" + System.Environment.NewLine;
                cc += "union all" + System.Environment.NewLine;
                cc += "select" + System.Environment.NewLine;
                // A child's path is the parent's lvl, then ':', then a row_number padded to three
                // digits with replicate. For example, parent lvl 'X' and row number 7 give
                // 'X:007', so sorting lvl as text keeps children under their parent.
                cc += "cast(saiki.lvl + " + SqlHelper.MojiIns(":") + " + cast(replicate(" + SqlHelper.MojiIns("0") + ", 3 - Len(cast((row_number() over(order by p.CODE, p.KCODE)) as nvarchar(512)))) + cast(row_number() over(order by p.CODE, p.KCODE) as nvarchar(512)) as nvarchar(512)) as nvarchar(512)) as lvl" + System.Environment.NewLine;
                // Depth grows by one per recursion step; ENDITEM and ENDITEM2 are copied unchanged
                // from the head row down every branch.
                cc += ",saiki.kai + 1 as kai" + System.Environment.NewLine;
                cc += ",saiki.ENDITEM" + System.Environment.NewLine;
                cc += ",saiki.ENDITEM2 as ENDITEM2" + System.Environment.NewLine;
                cc += ",p.CODE as oya" + System.Environment.NewLine;
                cc += ",p.KCODE as kocode" + System.Environment.NewLine;
                // The tree prefix is three spaces for each parent depth, so a parent at kai 2
                // gives six spaces. After them comes '┗ ' for the row numbered 1 when ordered by
                // KCODE descending, and '┣ ' for every other row.
                cc += ",cast(replicate(" + SqlHelper.MojiIns("   ") + ", saiki.kai) + (case row_number() over(order by p.CODE, p.KCODE desc) when 1 then " + SqlHelper.MojiIns("┗ ") + " else " + SqlHelper.MojiIns("┣ ") + " end) as nvarchar(512)) as tree" + System.Environment.NewLine;
                cc += ",p.BUMO,p.KEDA,p.OPT,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,p.SDATE,p.EDATE,p.NOKANRI,p.REV,p.CHGGRP" + System.Environment.NewLine;
                // FLAG stays 'C' once any ancestor has it. Otherwise it becomes 'C' when PrtsTbl
                // holds another row for the same child KCODE under a different parent CODE whose
                // SDATE <= today <= EDATE. Because the first case copies the parent's flag, 'C'
                // spreads to every descendant.
                cc += ",cast((case when saiki.FLAG = " + SqlHelper.MojiIns("C") + " then saiki.FLAG when  exists(Select p1.CODE From " + AppStartup.PrtsTbl + " p1 Where p1.KCODE = p.KCODE and p1.CODE != p.CODE and p1.SDATE <= " + AppGlobals.Today19S + " and p1.EDATE >= " + AppGlobals.Today19S + ")  then " + SqlHelper.MojiIns("C") + " else " + SqlHelper.MojiIns("") + " end) as nvarchar(8)) as FLAG" + System.Environment.NewLine;
                cc += "from saiki, prts p" + System.Environment.NewLine;
                // The text after -- is a SQL line comment inside the string. The NewLine appended
                // here ends that comment, so the join condition on the next line still applies;
                // without the NewLine that condition would be commented out as well.
                cc += " where saiki.kocode = p.CODE--and(saiki.bumo = p.BUMO or p.BUMO = " + SqlHelper.MojiIns("ALL") + ")" + System.Environment.NewLine;
                // An edge is followed when its BUMO equals the bumo carried from the parent row,
                // when its BUMO is 'ALL', or when it came from TogoTbl. The child row then carries
                // the edge's BUMO further down.
                cc += "and(saiki.bumo = p.BUMO or p.BUMO = " + SqlHelper.MojiIns("ALL") + " or p.fromTP = " + SqlHelper.MojiIns("T") + ")" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                // saikilvl adds the columns lvl1 to lvl10. Only the column matching a row's kai
                // gets a number and the other nine hold the empty literal, so rows deeper than kai
                // 10 get no number at all.
                cc += ",saikilvl as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select *" + System.Environment.NewLine;
                // Level 1 numbers count every kai 1 row in lvl order, without partitioning by end
                // item.
                cc += ",(case kai when 1 then cast(row_number() over(partition by saiki.kai order by saiki.lvl) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl1" + System.Environment.NewLine;
                // Numbers for level n continue after the highest LVL0n already stored in TogoTbl
                // for the same end item. With an existing maximum of 4 and three new kai 2 rows,
                // lvl order gives them 5, 6 and 7. coalesce turns a missing maximum into 0, so the
                // first numbering starts at 1.
                cc += ",(case kai when 2 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL02 when null then 0 else LVL02 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl2" + System.Environment.NewLine;
                cc += ",(case kai when 3 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL03 when null then 0 else LVL03 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl3" + System.Environment.NewLine;
                cc += ",(case kai when 4 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL04 when null then 0 else LVL04 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl4" + System.Environment.NewLine;
                cc += ",(case kai when 5 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL05 when null then 0 else LVL05 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl5" + System.Environment.NewLine;
                cc += ",(case kai when 6 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL06 when null then 0 else LVL06 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl6" + System.Environment.NewLine;
                cc += ",(case kai when 7 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL07 when null then 0 else LVL07 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl7" + System.Environment.NewLine;
                cc += ",(case kai when 8 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL08 when null then 0 else LVL08 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl8" + System.Environment.NewLine;
                cc += ",(case kai when 9 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL09 when null then 0 else LVL09 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl9" + System.Environment.NewLine;
                cc += ",(case kai when 10 then cast(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL10 when null then 0 else LVL10 end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl10" + System.Environment.NewLine;
                cc += "from saiki" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                // item holds every ItemTbl row plus main, the count of HeadTbl rows with the same
                // CODE whose MAINBUMO equals the item's BUMO. main is 0 when the item's BUMO is
                // not that head's MAINBUMO.
                cc += ",item as" + System.Environment.NewLine;
                cc += "(select(select count(*)" + System.Environment.NewLine;
                cc += "from " + AppStartup.HeadTbl + " h where i.CODE = h.CODE and i.BUMO = h.MAINBUMO) as main" + System.Environment.NewLine;
                cc += ",i.*" + System.Environment.NewLine;
                cc += "from " + AppStartup.ItemTbl + " i" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",tank_base as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select *" + System.Environment.NewLine;
                cc += "from " + AppStartup.TankTbl + System.Environment.NewLine;
                // 'and' is appended directly after kuFilterSql, so kuFilterSql must end in
                // whitespace or the words run together. Only rows with TEMA = 0 pass.
                cc += "where " + kuFilterSql + "and TEMA = 0" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",tank as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select *" + System.Environment.NewLine;
                cc += "from tank_base t" + System.Environment.NewLine;
                // tank keeps one row per CODE and VENDOR: the one with the smallest TVOL, then the
                // lowest PRICE, then the highest TID. The leading CODE and VENDOR sort keys are
                // constant inside the subquery and do not affect which row is picked.
                cc += "where t.TID = (select top 1 t2.TID from tank_base t2 where t.CODE = t2.CODE and t.VENDOR = t2.VENDOR order by CODE asc, VENDOR asc, TVOL asc, PRICE asc, TID desc)" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;
                cc += ",kout_base as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                // kout_base numbers KoutTbl rows within each JCODE by KBAN and adds WorkTbl fields
                // by WCODE. The left join keeps KoutTbl rows with no matching WCODE and leaves
                // those fields null.
                cc += "select row_number() over(partition by JCODE order by JCODE, KBAN) as koutnum" + System.Environment.NewLine;
                cc += ",k.* ,w.WNAME,w.VENDOR,w.LEAD,w.KOUKI,w.TANIKOUKI,w.FURYOU" + System.Environment.NewLine;
                cc += "from " + AppStartup.KoutTbl + " k" + System.Environment.NewLine;
                cc += "left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;
                cc += ",kout as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select * " + System.Environment.NewLine;
                cc += "from kout_base k " + System.Environment.NewLine;
                // kout keeps a kout_base row only when its koutnum equals the one a top 1 subquery
                // returns for the same JCODE and KBAN.
                cc += "where k.koutnum=(select top 1 k2.koutnum from kout_base k2 where k.JCODE=k2.JCODE and k.KBAN=k2.KBAN)" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",jika_item as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select *" + System.Environment.NewLine;
                cc += "from " + AppStartup.JikaTbl + System.Environment.NewLine;
                // jika_item holds the JikaTbl rows whose WCODE is the literal 'NONE'.
                cc += "  where WCODE = " + SqlHelper.MojiIns("NONE") + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;
                cc += ",jika_kout as" + Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select j.*" + System.Environment.NewLine;
                cc += "from " + AppStartup.JikaTbl + " j " + System.Environment.NewLine;
                // j2 is JikaTbl again with DUMCODE added: the empty literal on 'NONE' rows and
                // CODE on all other rows. Each row joins to itself on the four keys, so the
                // DUMCODE filter keeps rows whose WCODE is not 'NONE'.
                cc += "left join (select CODE,VENDOR,WCODE,KBAN,(case when WCODE="
                        + AppStartup.LedgerDb.MojiIns("NONE") + " then " + AppStartup.LedgerDb.MojiIns("")
                        + " else CODE end) as DUMCODE from " + AppStartup.JikaTbl + ") j2 "
                        + "on j.CODE=j2.CODE and j.VENDOR=j2.VENDOR and j.WCODE=j2.WCODE and j.KBAN=j2.KBAN" + Environment.NewLine;
                // No NewLine is appended here; the closing parenthesis added next ends the
                // jika_kout CTE.
                cc += "where j.CODE=j2.CODE and j.VENDOR=j2.VENDOR and j.WCODE=j2.WCODE and j.KBAN=j2.KBAN and j2.DUMCODE=j.CODE ";

                cc += ")" + System.Environment.NewLine;
            }
            else
            {
                // This branch covers every database type other than MSSQL. head is built as in the
                // MSSQL branch, except that the SAIKILVL and end item literals from bsk go through
                // MojiIns_Cast instead of MojiIns.
                cc = "with head as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select CODE,MAINBUMO,SAIKILVL,ENDITEM" + System.Environment.NewLine;
                cc += " from " + AppStartup.TogoTbl + " t " + System.Environment.NewLine;
                cc += "where  CODE = " + SqlHelper.MojiIns(bsk.Code) + System.Environment.NewLine;
                cc += " and not exists(select SAIKILVL from " + AppStartup.TogoTbl + " where SAIKILVL<>t.SAIKILVL and SAIKILVL LIKE t.SAIKILVL" + SqlHelper.SQL.Joint() + SqlHelper.MojiIns_Cast("%") + ")" + System.Environment.NewLine;
                cc += " union all select CODE,MAINBUMO," + SqlHelper.MojiIns_Cast(bsk.GetStr("SAIKILVL")) + " as SAIKILVL," + SqlHelper.MojiIns_Cast(bsk.EndItem) + " as ENDITEM" + System.Environment.NewLine;
                cc += " from " + AppStartup.HeadTbl + System.Environment.NewLine;
                cc += "where  CODE = " + SqlHelper.MojiIns(bsk.Code) + " and not exists(select CODE from " + AppStartup.TogoTbl + " where CODE = " + SqlHelper.MojiIns(bsk.Code) + "))" + System.Environment.NewLine;

                cc += ",prts as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                // Here a Togo row becomes an edge when SqlHelper.IsNotNull holds for OYACODE,
                // instead of when OYACODE is compared with the empty literal.
                cc += "(SELECT CODE as KCODE,OYACODE as CODE,BUMO,KEDA,REV,CHGGRP,OPT,SIYOU,SIYOUW,SIYOUF,PRTSFURYOU as FURYOU,SDATE,EDATE,PRTSNOKANRI as NOKANRI," + SqlHelper.MojiIns("T") + " as fromTP FROM " + AppStartup.TogoTbl + " where " + SqlHelper.IsNotNull("OYACODE", false) + ")" + System.Environment.NewLine;
                cc += "UNION " + System.Environment.NewLine;
                cc += "(SELECT KCODE, CODE, BUMO, KEDA, REV, CHGGRP, OPT, SIYOU, SIYOUW, SIYOUF, FURYOU, SDATE, EDATE, NOKANRI, " + SqlHelper.MojiIns("P") + " as fromTP FROM " + AppStartup.PrtsTbl + " p" + System.Environment.NewLine;
                cc += "WHERE " + kuJoinSql + "    and NOT EXISTS(SELECT CODE FROM " + AppStartup.TogoTbl + " tg WHERE tg.CODE = p.KCODE and tg.OYACODE = p.CODE)" + System.Environment.NewLine;
                cc += "    and NOT EXISTS(SELECT CODE FROM " + AppStartup.PrtsTbl + " p1 WHERE p.KCODE = p1.KCODE and p.CODE = p1.CODE and p.BUMO <> " + SqlHelper.MojiIns("ALL") + "))" + System.Environment.NewLine;

                cc += ")" + System.Environment.NewLine;
                // dumsaiki holds the starting rows of the recursion with an explicit column list:
                // a typed select that returns nothing (1 = 2), then one row per head row. The
                // recursive saiki below reads its anchor only from this CTE.
                cc += ",dumsaiki (lvl,kai,ENDITEM,ENDITEM2,oya,kocode,tree,bumo,KEDA,OPT,SIYOU,SIYOUW,SIYOUF,FURYOU,SDATE,EDATE,NOKANRI,REV,CHGGRP,FLAG) as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select" + System.Environment.NewLine;
                cc += "" + SqlHelper.MojiIns_Cast("") + " as lvl" + System.Environment.NewLine;
                cc += ",1 as kai" + System.Environment.NewLine;
                cc += ",h.CODE as ENDITEM" + System.Environment.NewLine;
                cc += ",h.ENDITEM as ENDITEM2" + System.Environment.NewLine;
                cc += ",h.CODE as oya" + System.Environment.NewLine;
                cc += ",h.CODE as kocode" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as tree" + System.Environment.NewLine;
                cc += ",h.MAINBUMO as bumo" + System.Environment.NewLine;
                cc += ",p.KEDA,p.OPT,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,p.SDATE,p.EDATE,p.NOKANRI,REV,CHGGRP" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as FLAG" + System.Environment.NewLine;
                cc += "from head h, prts p" + System.Environment.NewLine;
                cc += "where h.CODE = p.KCODE" + System.Environment.NewLine;
                cc += "and 1 = 2" + System.Environment.NewLine;
                cc += "union all" + System.Environment.NewLine;
                cc += "select" + System.Environment.NewLine;
                cc += "" + SqlHelper.SQL.Cast ("h.SAIKILVL",false) + " as lvl" + System.Environment.NewLine;
                // Same depth formula as the MSSQL branch, written with LENGTH: 9 characters give
                // ((9-5)/4)+1 = 2.
                cc += ",(((LENGTH(h.SAIKILVL)-5)/4)+1) as kai" + System.Environment.NewLine;
                cc += ",CODE as ENDITEM" + System.Environment.NewLine;
                cc += ",ENDITEM as ENDITEM2" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as oya" + System.Environment.NewLine;
                cc += ",h.CODE as kocode" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("━") + " as tree" + System.Environment.NewLine;
                cc += ",h.MAINBUMO as bumo" + System.Environment.NewLine;
                cc += ",0 as KEDA" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as OPT" + System.Environment.NewLine;
                cc += ",0 as SIYOU" + System.Environment.NewLine;
                cc += ",0 as SIYOUW" + System.Environment.NewLine;
                cc += ",0 as SIYOUF" + System.Environment.NewLine;
                cc += ",0 as FURYOU" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as SDATE" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as EDATE" + System.Environment.NewLine;
                cc += ",0 as NOKANRI" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as REV" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as CHGGRP" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as FLAG" + System.Environment.NewLine;
                cc += "from head h" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",saiki (lvl,kai,ENDITEM,ENDITEM2,oya,kocode,tree,bumo,KEDA,OPT,SIYOU,SIYOUW,SIYOUF,FURYOU,SDATE,EDATE,NOKANRI,REV,CHGGRP,FLAG) as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select" + System.Environment.NewLine;
                cc += "lvl" + System.Environment.NewLine;
                cc += ",kai" + System.Environment.NewLine;
                cc += ",ENDITEM" + System.Environment.NewLine;
                cc += ",ENDITEM2" + System.Environment.NewLine;
                // The anchor keeps lvl, kai, ENDITEM, ENDITEM2, kocode and bumo from dumsaiki. It
                // sets oya, tree and the detail columns to the same constants the head rows
                // already carried.
                cc += "," + SqlHelper.MojiIns_Cast("") + " as oya" + System.Environment.NewLine;
                cc += ",kocode" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("━") + " as tree" + System.Environment.NewLine;
                cc += ",bumo" + System.Environment.NewLine;
                cc += ",0 as KEDA" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as OPT" + System.Environment.NewLine;
                cc += ",0 as SIYOU" + System.Environment.NewLine;
                cc += ",0 as SIYOUW" + System.Environment.NewLine;
                cc += ",0 as SIYOUF" + System.Environment.NewLine;
                cc += ",0 as FURYOU" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as SDATE" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as EDATE" + System.Environment.NewLine;
                cc += ",0 as NOKANRI" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as REV" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as CHGGRP" + System.Environment.NewLine;
                cc += "," + SqlHelper.MojiIns_Cast("") + " as FLAG" + System.Environment.NewLine;
                cc += "from dumsaiki h" + System.Environment.NewLine;
                cc += "union all" + System.Environment.NewLine;
                cc += "select" + System.Environment.NewLine;
                // The path is built without row_number. The ordinal is 1 plus the number of prts
                // rows under the same parent CODE that sort before this one by KCODE, then BUMO,
                // then KEDA, padded to three digits with lpad. Siblings 'A', 'B' and 'C' under one
                // CODE get ':001', ':002' and ':003', counted over all prts rows of that parent
                // whatever their BUMO.
                cc += ""+ SqlHelper.SQL.Cast ("(saiki.lvl " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns(":") + " " + SqlHelper.SQL.Joint() + " " + SqlHelper.SQL.Cast ("(lpad((select count(*)+1 from prts p2 where p.CODE=p2.CODE and (p.KCODE>p2.KCODE or (p.KCODE=p2.KCODE and p.BUMO>p2.BUMO) or (p.KCODE=p2.KCODE and p.BUMO=p2.BUMO and p.KEDA>p2.KEDA))), 3, " + SqlHelper.MojiIns("0") + ")))",false),false) + " as lvl" + System.Environment.NewLine;
                cc += ",saiki.kai + 1 as kai" + System.Environment.NewLine;
                cc += ",saiki.ENDITEM" + System.Environment.NewLine;
                cc += ",saiki.ENDITEM2 as ENDITEM2" + System.Environment.NewLine;
                cc += ",p.CODE as oya" + System.Environment.NewLine;
                cc += ",p.KCODE as kocode" + System.Environment.NewLine;
                // The tree prefix is lpad of a three-space string to kai * 2 characters, so it is
                // two spaces per parent depth: kai 1 gives 2 and kai 2 gives 4. Then comes '┗ '
                // when no prts row under the same parent sorts after this one, and '┣ ' otherwise.
                cc += "," + SqlHelper.SQL.Cast("(lpad(" + SqlHelper.MojiIns("   ") + ", saiki.kai * 2) " + SqlHelper.SQL.Joint() + " (case (select count(*)+1 from prts p3 where p.CODE=p3.CODE and ((p.KCODE<p3.KCODE) or (p.KCODE=p3.KCODE and p.BUMO<p3.BUMO) or (p.KCODE=p3.KCODE and p.BUMO=p3.BUMO and p.KEDA<p3.KEDA))) when 1 then " + SqlHelper.MojiIns("┗ ") + " else " + SqlHelper.MojiIns("┣ ") + " end)) ", false) + " as tree" + System.Environment.NewLine;
                cc += ",p.BUMO,p.KEDA,p.OPT,p.SIYOU,p.SIYOUW,p.SIYOUF,p.FURYOU,p.SDATE,p.EDATE,p.NOKANRI,p.REV,p.CHGGRP" + System.Environment.NewLine;
                // FLAG follows the same rule as in the MSSQL branch. The other-parent check,
                // however, searches the prts CTE instead of PrtsTbl, so Togo edges count and
                // PrtsTbl rows removed by the prts filters do not.
                cc += ","+ SqlHelper.SQL.Cast ("(case when saiki.FLAG = " + SqlHelper.MojiIns("C") + " then saiki.FLAG when  exists(Select p1.CODE From prts p1 Where p1.KCODE = p.KCODE and p1.CODE != p.CODE and p1.SDATE <= " + AppGlobals.Today19S + " and p1.EDATE >= " + AppGlobals.Today19S + ")  then " + SqlHelper.MojiIns("C") + " else " + SqlHelper.MojiIns("") + " end) ",false) +" as FLAG" + System.Environment.NewLine;
                cc += "from saiki, prts p" + System.Environment.NewLine;
                cc += " where saiki.kocode = p.CODE" + System.Environment.NewLine;
                cc += "and(saiki.bumo = p.BUMO or p.BUMO = " + SqlHelper.MojiIns("ALL") + " or p.fromTP = " + SqlHelper.MojiIns("T") + ")" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",saikilvl as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select saiki.*" + System.Environment.NewLine;
                cc += ",(case kai when 1 then to_nchar(row_number() over(partition by saiki.kai order by saiki.lvl)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl1" + System.Environment.NewLine;
                // Numbering works as in the MSSQL branch. to_number reads the stored LVL0n text
                // and to_nchar turns the sum back into text.
                cc += ",(case kai when 2 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL02 when null then 0 else to_number(LVL02) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl2" + System.Environment.NewLine;
                cc += ",(case kai when 3 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL03 when null then 0 else to_number(LVL03) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl3" + System.Environment.NewLine;
                cc += ",(case kai when 4 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL04 when null then 0 else to_number(LVL04) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl4" + System.Environment.NewLine;
                cc += ",(case kai when 5 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL05 when null then 0 else to_number(LVL05) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl5" + System.Environment.NewLine;
                cc += ",(case kai when 6 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL06 when null then 0 else to_number(LVL06) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl6" + System.Environment.NewLine;
                cc += ",(case kai when 7 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL07 when null then 0 else to_number(LVL07) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl7" + System.Environment.NewLine;
                cc += ",(case kai when 8 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL08 when null then 0 else to_number(LVL08) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl8" + System.Environment.NewLine;
                cc += ",(case kai when 9 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL09 when null then 0 else to_number(LVL09) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl9" + System.Environment.NewLine;
                cc += ",(case kai when 10 then to_nchar(row_number() over(partition by saiki.ENDITEM2, saiki.kai order by saiki.lvl) + (select coalesce(MAX(case LVL10 when null then 0 else to_number(LVL10) end), 0) from " + AppStartup.TogoTbl + " where ENDITEM = saiki.ENDITEM2)) else " + SqlHelper.MojiIns_Cast("") + " end) as lvl10" + System.Environment.NewLine;
                cc += "from saiki" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",item as" + System.Environment.NewLine;
                cc += "(select(select count(*)" + System.Environment.NewLine;
                cc += "from " + AppStartup.HeadTbl + " h where i.CODE = h.CODE and i.BUMO = h.MAINBUMO) as main" + System.Environment.NewLine;
                cc += ",i.*" + System.Environment.NewLine;
                cc += "from " + AppStartup.ItemTbl + " i" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",tank_base as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                // Every filtered row is ranked once over CODE, VENDOR, TVOL, PRICE and TID
                // descending. rnk is unique across the whole set.
                cc += "select ROW_NUMBER() over(order by CODE asc, VENDOR asc, TVOL asc, PRICE asc, TID desc) as rnk" + System.Environment.NewLine;
                cc += "," + AppStartup.TankTbl + ".*" + System.Environment.NewLine;
                cc += "from " + AppStartup.TankTbl + System.Environment.NewLine;
                cc += "where " + kuFilterSql + "and TEMA = 0" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",tank as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select t.*" + System.Environment.NewLine;
                cc += "from tank_base t" + System.Environment.NewLine;
                // Keeping the lowest rnk per CODE and VENDOR picks the same row as the MSSQL top 1
                // rule, and exactly one row per pair because rnk is unique.
                cc += "where t.rnk = (select MIN(t2.rnk) from tank_base t2 where t.CODE = t2.CODE and t.VENDOR = t2.VENDOR)" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;
                cc += ",kout as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                // kout here is the numbered select itself, with no reduction by JCODE and KBAN, so
                // every KoutTbl row and its WorkTbl fields come through.
                cc += "select row_number() over(partition by JCODE order by JCODE, KBAN) as koutnum" + System.Environment.NewLine;
                cc += ",k.* ,w.WNAME,w.VENDOR,w.LEAD,w.KOUKI,w.TANIKOUKI,w.FURYOU" + System.Environment.NewLine;
                cc += "from " + AppStartup.KoutTbl + " k" + System.Environment.NewLine;
                cc += "left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE" + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",jika_item as" + System.Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select " + AppStartup.JikaTbl + ".*" + System.Environment.NewLine;
                cc += "from " + AppStartup.JikaTbl + System.Environment.NewLine;
                cc += "  where WCODE = " + SqlHelper.MojiIns("NONE") + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;

                cc += ",jika_kout as" + Environment.NewLine;
                cc += "(" + System.Environment.NewLine;
                cc += "select " + AppStartup.JikaTbl + ".*" + System.Environment.NewLine;
                cc += "from " + AppStartup.JikaTbl + System.Environment.NewLine;
                // jika_kout holds the JikaTbl rows whose WCODE is not 'NONE', so jika_item and
                // jika_kout split the table on that one value.
                cc += "where WCODE <> " + SqlHelper.MojiIns("NONE") + System.Environment.NewLine;
                cc += ")" + System.Environment.NewLine;
            }
            // cc is always assigned by one of the two branches, so the returned text starts with
            // 'with head as' in either dialect.
            return cc;
        }
        #endregion
#region 階層列
        /// <summary>
        /// 階層列を追加する
        /// </summary>
        public void InsertLVLColumn()
        {
            if (ActiveDh.Grid.Columns.Count <= 0)
            {
                return; //テーブルスキーマが読み込まれていないため、列を追加できない
            }
            // LVL01 serves as the marker for the whole set of level columns, so a second call does
            // nothing. If KaisouSuu is 0, no columns are added and the marker never appears.
            if (ActiveDh.Grid.Columns.Contains("LVL01"))
            {
                return; //すでに階層列は追加済みである
            }

            // NoWritePos and SkipValidateFlg stay on for the whole rebuild. SkipValidateFlg is
            // restored from v at the end, while NoWritePos is always set back to false rather than
            // to its earlier value.
            ActiveDh.NoWritePos = true;
            object d = ActiveDh.Grid.DataSource;
            bool v = ActiveDh.SkipValidateFlg;
            ActiveDh.SkipValidateFlg = true;
            // Frozen columns have to form one block from the left edge, so the FixCol columns are
            // unfrozen before new columns are inserted in front of them.
            for (int i = 0; i < ActiveDh.FixCol; i++)
            {
                ActiveDh.Grid.Columns[i].Frozen = false;
            }
            // The data source is detached while the column set changes, and the saved reference d
            // is bound again at the end.
            ActiveDh.Grid.DataSource = null;

            string ss = "";
            // Counting down while always inserting at index 0 leaves the columns in ascending
            // order. With KaisouSuu 3, LVL03 goes in first, then LVL02 and LVL01 in front of it,
            // giving LVL01, LVL02, LVL03 from the left.
            for (int i = AppGlobals.KaisouSuu; i > 0; i--)
            {
                // The suffix is always two digits: i = 3 gives LVL03 and i = 12 gives LVL12.
                if(i<10){
                    ss = "0" + i.ToString();
                } else {
                    ss = i.ToString();
                }
                DataGridViewColumn newColumn = new DataGridViewColumn();
                // DataPropertyName binds the column to the LVLnn field of the data source once d
                // is reattached.
                newColumn.DataPropertyName = "LVL" + ss;
                newColumn.Name = "LVL" + ss;
                // The header is translated message 33279 followed by the level number, such as the
                // message text plus '2' for LVL02.
                newColumn.HeaderText = MessageTranslator.TransMsg(33279) + i.ToString();
                DataGridViewCell dgvcLine = new DataGridViewTextBoxCell();
                DataGridViewCellStyle dgvcsNo = new DataGridViewCellStyle();
                newColumn.CellTemplate = dgvcLine;
                newColumn.DefaultCellStyle = dgvcsNo;
                ActiveDh.Grid.Columns.Insert(0, newColumn);
                newColumn.Width = 20;
            }

            // The level columns and the FixCol columns after them are now the first FixCol +
            // KaisouSuu columns. All of them are frozen and given the fixed read-only back color,
            // so the grid must hold at least that many columns.
            for (int i = 0; i < ActiveDh.FixCol + AppGlobals.KaisouSuu; i++)
            {
                ActiveDh.Grid.Columns[i].Frozen = true;
                ActiveDh.Grid.Columns[i].DefaultCellStyle.BackColor = AppGlobals.FixReadOnlyColor;
            }

            ActiveDh.Grid.DataSource = d;
            ActiveDh.SkipValidateFlg = v;
            ActiveDh.NoWritePos = false;
        }
        /// <summary>
        /// 階層列を削除する
        /// </summary>
        public void RemoveLVLColumn()
        {
            if (ActiveDh.Grid.Columns.Count <= 0)
            {
                return; //テーブルスキーマが読み込まれていないため、列を削除できない
            }
            // Without the LVL01 marker the set counts as already removed, even if other LVLnn
            // columns are still present.
            if (!ActiveDh.Grid.Columns.Contains("LVL01"))
            {
                return; //すでに階層列は削除済みであるため、これ以上削除しない
            }

            ActiveDh.NoWritePos = true;
            object d = ActiveDh.Grid.DataSource;
            bool v = ActiveDh.SkipValidateFlg;
            ActiveDh.SkipValidateFlg = true;
            // This unfreezes the same leading block that InsertLVLColumn froze: the level columns
            // plus the FixCol columns after them.
            for (int i = 0; i < ActiveDh.FixCol + AppGlobals.KaisouSuu; i++)
            {
                ActiveDh.Grid.Columns[i].Frozen = false;
            }
            ActiveDh.Grid.DataSource = null;

            string ss = "";
            for (int i = AppGlobals.KaisouSuu; i > 0; i--)
            {
                if (i < 10)
                {
                    ss = "0" + i.ToString();
                }
                else
                {
                    ss = i.ToString();
                }
                // Each name is checked with Contains before Remove, so a partial set of level
                // columns is removed without an error.
                if (ActiveDh.Grid.Columns.Contains("LVL" + ss))
                {
                    ActiveDh.Grid.Columns.Remove("LVL" + ss);
                }
            }

            // With the level columns gone, the original FixCol columns are back at the left and
            // are frozen again. The back color InsertLVLColumn gave them is not reset.
            for (int i = 0; i < ActiveDh.FixCol; i++)
            {
                ActiveDh.Grid.Columns[i].Frozen = true;
            }

            ActiveDh.Grid.DataSource = d;
            ActiveDh.SkipValidateFlg = v;
            ActiveDh.NoWritePos = false;
        }
#endregion

        public override void TX00_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The level columns are removed first, so Redisplay and the base closing work with the
            // grid's plain column layout.
            RemoveLVLColumn();

            base.Redisplay(0); // 修正中のデータがあっても、終了時には、フィルタを通常どおりに戻して閉じる。

            // The FromTogo flag is cleared on every close of this form.
            AppGlobals.FromTogo = false;
            //分割比率を保存
            int i = SPnlSyousai.SplitterDistance;
            // Both splitter positions are written to ClientDb under the user id and this form's
            // Name, with the keys SplitterDistance1 and SplitterDistance2 and the prv attribute
            // type.
            AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, this.Name, "SplitterDistance1", "NONE", "", i, 0, "", AppGlobals.AttribType.prv);
            int j = PnlBaseMain.SplitterDistance;
            AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, this.Name, "SplitterDistance2", "NONE", "", j, 0, "", AppGlobals.AttribType.prv);
            // Base closing runs last, after the grid has been reset and the splitter settings have
            // been written.
            base.TX00_FormClosing(sender, e);
        }

        /// <summary>
        /// 階層列表示切替
        /// </summary>
        public void BtnKaisou_Click(object sender, System.EventArgs e) {

            //実行中は、実行ボタンを押させない
            Mada = true;

            //ボタンON
            if (BtnKaisou.Checked == true)
            {
                // The button's Checked state decides the layout. Both methods return early when
                // the columns are already in that state, so repeated clicks do not stack columns.
                InsertLVLColumn();
            }
            else
            {
                RemoveLVLColumn();
            }
            // Redisplay(0) runs after the column change so the reloaded data fills the current set
            // of columns.
            Redisplay(0);

            Mada = false;
        }

        /// <summary>
        /// 選択中の部品の品目情報を表示する
        /// </summary>
        private void OpenItemDetail(object sender, EventArgs e)
        {
            try
            {
                // An empty Code means no part row is selected; a translated message is shown and
                // no form is opened.
                if (MainDh.Grid.Code == "")
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30277));
                    return;
                }
                // The filter passes the [Betumei] prefix and a CODE condition with the selected
                // code quoted through MojiIns.
                string h = "[Betumei]CODE=" + SqlHelper.MojiIns(MainDh.Grid.Code);
                // Opens the item master form for that code with the fcMItem field set and
                // MainForm2.Instance as the parent form.
                ClickInvoker.FormShow(ItemMasterForm2.formType, null, h, Fields.fcMItem, MainForm2.Instance);
            }
            catch (Exception ex)
            {
                // Any exception from building the filter or opening the form is shown with message
                // 30278 and is not rethrown.
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex);
            }
        }
    }
}
