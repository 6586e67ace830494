/*
 * Builds the text of WITH clauses for tree queries over the ledger tables. There is a SQL Server
 * form when AppStartup.LedgerDb.DBType is MSSQLType and an Oracle-syntax form for any other type.
 * Each method takes a start key and returns only the WITH part, ending in two line breaks, so a
 * SELECT on the CTE named saiki has to follow it. The SQL Server forms use recursive CTEs, and the
 * Oracle forms use recursive WITH with column lists or CONNECT BY. Table names come from
 * AppStartup, padding widths from AppGlobals and decimal sizes from Options, and ToNumericLiteral
 * screens numeric text before it is pasted in.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Linq;
using System.Net.Mail;
using System.Globalization;
using Oracle.ManagedDataAccess.Client;

namespace AlneNix
{
    #region SQL作成支援クラス
    /// <summary>
    /// SQL作成支援クラス
    /// </summary>
    public partial class SqlBuilder
    {
        #region 共通ＳＱＬ生成メソッド
        /// <summary>
        /// Withku ツリ構造SQL生成関数　F〇〇〇〇元基準で構造データを取得します
        /// </summary>
        /// <param name="dPOrder">製番</param>
        /// <param name="dEda">枝番</param>
        /// <param name="dBun">分番</param>
        /// <returns>生成されたSQL文</returns>
        public string MakeWithKuTreeRire(string dPOrder,int dEda,int? dBun=null)
        {
            // Walks down from one SActTbl row. HActTbl links whose FROMPS is 'S' lead to another
            // SActTbl row with KBAN 0, and links whose FROMPS is 'P' lead to a PActTbl row that
            // keeps its parent's WCODE and quantity. Each row carries lvl (a sortable path), kai
            // (depth from 1), the parent key oyapo/oyaed, the child key koip/koed/kobn/kowc, a
            // tree prefix, FROMPS, vol and CODE. A dPOrder for which TextExtensions.isNull holds
            // gives an empty string and no CTE.
            if (TextExtensions.isNull(dPOrder))
            {
                return "";
            }
            string subQ="";
            // With dBun given, only start rows of that BUN qualify; with dBun null, any BUN of the
            // order and branch can supply the start row. dBun and dEda are ints, so they are
            // pasted in without quoting.
            if (dBun != null)
            {
                subQ = " and BUN="+dBun;
            }
            // The root's tree prefix is HorizontalBar. A child gets three spaces per parent depth,
            // then LastBranchMark for the row that row_number ranks 1 by IPORDER ascending and
            // IEDA descending, and BranchMark for the others. The text after '--' in the 'P'
            // branch is an SQL line comment ended by the following \r\n, so only oyapo and oyaed
            // are selected there.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // top(1) with order by KBAN keeps only the smallest-KBAN row, so ROW is always 1.
                // lvl pads the row number with zeros to RowNumLenOyaForWithku digits, and each
                // child appends ':' and its own number padded to RowNumLenKoForWithku digits. With
                // widths 3 and 2, the root is '001' and its second child '001:02', so sorting lvl
                // as text lists each row after its parent. The padding holds only while a number
                // has no more digits than its width.
                return
                    "with base as " +
                    "\r\n(select top(1) cast((row_number() over(order by KBAN)) as decimal(28,0)) as ROW,PORDER,PEDA,WCODE,BUN,JITU0 as vol,CODE" +
                    "\r\nfrom "+AppStartup.SActTbl+" where PORDER=" + QuoteValue(dPOrder) + " and PEDA=" +
                    dEda +subQ+" order by KBAN),"+
                    "\r\nsaiki as " +
                    "\r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl,1 as kai" +
                    "\r\n  ,cast('' as nvarchar(512)) as oyapo, 0 as oyaed"+
                    "\r\n  ,cast(PORDER as nvarchar(512)) as koip, PEDA as koed, BUN as kobn, cast(WCODE as nvarchar(512))as kowc" +
                    "\r\n  ,cast(" + HorizontalBar + " as nvarchar(512)) as tree" +
                    "\r\n  ,cast('' as nvarchar(512)) as FROMPS,vol,CODE" +
                    "\r\nfrom base" +
                    "\r\nunion all" +
                    "\r\nselect cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku + "-Len(cast( (row_number() over(order by h.IPORDER,h.IEDA)) as nvarchar(512)))) " +
                    "\r\n      +cast(row_number() over(order by h.IPORDER,h.IEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl,saiki.kai +1 as kai" +
                    "\r\n  ,cast(h.PORDER as nvarchar(512)) as oyapo,h.PEDA as oyaed" +
                    "\r\n  ,cast(h.IPORDER as nvarchar(512))as koip, h.IEDA as koed, h.IBUN as kobn, cast(h.WCODE as nvarchar(512)) as kowc" +
                    "\r\n  ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by h.IPORDER,h.IEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree" +
                    "\r\n  ,cast(h.FROMPS as nvarchar(512)) as FROMPS,cast(h.JITU0 as decimal(" + Options.NumKeta + "," + Options.PeriodVol + ")) as vol,h.CODE"+
                    "\r\nfrom saiki," + AppStartup.HActTbl + " h,"+AppStartup.SActTbl+" a" +
                    "\r\nwhere saiki.koip=h.PORDER and saiki.koed=h.PEDA and saiki.kobn=h.BUN" +
                    "\r\n      and h.IPORDER=a.PORDER and h.IEDA=a.PEDA and h.IBUN=a.BUN and a.KBAN=0 and h.FROMPS='S'" +
                    "\r\nunion all" +
                    "\r\nselect cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku + "-Len(cast( (row_number() over(order by p.IPORDER,p.IEDA)) as nvarchar(512)))) " +
                    "\r\n      +cast(row_number() over(order by p.IPORDER,p.IEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl,saiki.kai +1 as kai" +
                    "\r\n  ,cast(p.PORDER as nvarchar(512)) as oyapo, p.PEDA as oyaed--, 0 as oyabn--, cast('' as nvarchar(512))as oyawc " +
                    "\r\n  ,cast(p.IPORDER as nvarchar(512)) as koip, p.IEDA as koed, p.IBUN as kobn, cast(saiki.kowc as nvarchar(512)) as kowc" +
                    "\r\n  ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by p.IPORDER,p.IEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree" +
                    "\r\n  ,cast(p.FROMPS as nvarchar(512)) as FROMPS,cast(saiki.vol as decimal(" + Options.NumKeta + "," + Options.PeriodVol + ")) as vol,p.CODE" +
                    "\r\nfrom saiki," + AppStartup.PActTbl + " p," + AppStartup.HActTbl + " h" +
                    "\r\nwhere saiki.koip=h.PORDER and saiki.koed=h.PEDA and saiki.kobn=h.BUN" +
                    "\r\n and h.IPORDER=p.PORDER and h.IEDA=p.PEDA and h.IBUN=p.BUN and h.FROMPS='P')" +
                    "\r\n\r\n";
            }
            else
            {
            // Oracle needs a column list on a recursive WITH; the list's names override the select
            // aliases, so OYAEDA surfaces as OYAED. ROWNO=1 replaces top(1), rownum replaces
            // row_number, and lpad/length with the width plus one replace replicate/Len. dumsaiki
            // recurses over 'S' links only. saiki then adds one 'P' step from every dumsaiki row,
            // and those 'P' rows are not expanded further. Quoting here goes through
            // AppStartup.LedgerDb.QuoteValue.
            return
                "with base(ROWNO,PORDER,PEDA,WCODE,BUN,VOL,CODE) as(" +
                "\r\nselect row_number() over(order by KBAN) as ROWNO,PORDER,PEDA,WCODE,BUN,JITU0 as VOL,CODE" +
                "\r\nfrom "+AppStartup.SActTbl+" where PORDER=" + AppStartup.LedgerDb.QuoteValue(dPOrder) + " and PEDA=" + dEda +subQ+"),"+
                "\r\ndumsaiki(LVL,KAI,OYAPO,OYAED,KOIP,KOED,KOBN,KOWC,TREE,FROMPS,VOL,CODE) as(" +
                "\r\nselect to_nchar(lpad('0'," + (AppGlobals.RowNumLenOyaForWithku+1) + "-length(to_nchar(base.ROWNO)))||to_nchar(base.ROWNO)) as LVL," +
                "\r\n1 as KAI,to_nchar('') as OYAPO,0 as OYAEDA,to_nchar(PORDER) as KOIP,PEDA as KOED,BUN as KOBN,to_nchar(WCODE) as KOWC,to_nchar(" + HorizontalBar + ") as TREE,to_nchar('') as FROMPS,VOL,CODE from base" +
                "\r\nwhere ROWNO=1"+
                "\r\nunion all"+
                "\r\nselect to_nchar(dumsaiki.LVL || ':' || to_nchar(lpad('0'," + (AppGlobals.RowNumLenKoForWithku+1) + "-length(to_nchar(rownum))) || to_nchar(rownum))) as LVL," +
                "\r\ndumsaiki.KAI+1 as KAI,TO_NCHAR(h.PORDER) as OYAPO,h.PEDA as OYAED,to_nchar(h.IPORDER) as KOIP,h.IEDA as KOED,h.IBUN as KOBN,to_nchar(h.WCODE) as KOWC,to_nchar(lpad('   ',dumsaiki.KAI) || (case rownum when 1 then " + LastBranchMark + " else " + BranchMark + " end)) AS TREE," +
                "\r\nto_nchar(h.FROMPS) as FROMPS,cast(h.JITU0 as number(" + Options.NumKeta + "," + Options.PeriodVol + ")) as VOL,h.CODE" +
                "\r\nfrom dumsaiki," + AppStartup.HActTbl + " h," + AppStartup.SActTbl + " a" +
                "\r\nwhere dumsaiki.KOIP=h.PORDER and dumsaiki.KOED=h.PEDA and dumsaiki.KOBN=h.BUN and h.IPORDER=a.PORDER and h.IEDA=a.PEDA and h.IBUN=a.BUN and a.KBAN=0 and h.FROMPS='S')," +
                "\r\nsaiki(LVL,KAI,OYAPO,OYAED,KOIP,KOED,KOBN,KOWC,TREE,FROMPS,VOL,CODE) as(" +
                "\r\nselect LVL,KAI,OYAPO,OYAED,KOIP,KOED,KOBN,KOWC,TREE,FROMPS,VOL,CODE from dumsaiki" +
                "\r\nunion all" +
                "\r\nselect to_nchar(dumsaiki.LVL || ':' ||  to_nchar(lpad('0'," + (AppGlobals.RowNumLenKoForWithku + 1) + "-length(to_nchar(rownum)))) || to_nchar(rownum)) as LVL," +
                "\r\ndumsaiki.KAI+1 as KAI,to_nchar(p.PORDER) as OYAPO,p.PEDA as OYAED,to_nchar(p.IPORDER) KOIP,p.IEDA as KOED,p.IBUN as KOBN,to_nchar(dumsaiki.KOWC) as KOWC,to_nchar(lpad('   ',dumsaiki.kai) || (case rownum when 1 then " + LastBranchMark + " else " + BranchMark + " end)) as TREE," +
                "\r\nto_nchar(p.FROMPS) as FROMPS,cast(dumsaiki.VOL as number(" + Options.NumKeta + "," + Options.PeriodVol + ")) as VOL,p.CODE" +
                "\r\nfrom dumsaiki," + AppStartup.PActTbl + " p," + AppStartup.HActTbl + " h" +
                "\r\nwhere dumsaiki.KOIP=h.PORDER and dumsaiki.KOED=h.PEDA and dumsaiki.KOBN=h.BUN and h.IPORDER=p.PORDER and h.IEDA=p.PEDA and h.IBUN=p.BUN and h.FROMPS='P')"+
                "\r\n\r\n";
            }
        }
        /// <summary>
        /// Withku ツリ構造SQL生成関数
        /// </summary>
        /// <param name="dPOrder">製番</param>
        /// <param name="dEda">枝番</param>
        /// <param name="dBun">分番</param>
        /// <param name="dCode">品目コード</param>
        /// <returns>生成されたSQL文</returns>
        public string MakeWithKuTreeTrce(string dPOrder,string dEda,int? dBun=null,string dCode="",int dRID=0)
        {
            // Walks TrceTbl downward from the rows whose PORDER, PEDA, BUN and OYACODE equal the
            // inputs. base keeps one row per matching trace row, stamped with the input key, that
            // row's RID and an RNUM in RID order. At kai 1 a row expands only through the trace
            // row with its own RID. Deeper rows expand only through rows with a different RID that
            // also pass the MakeNotKubu condition for t. RNUM is copied down, so every row can be
            // traced to its root trace row.
            if (TextExtensions.isNull(dPOrder))
            {
                return "";
            }
            string bI_subQ1 = "";
            // dEda is text, so it goes through ToNumericLiteral before being pasted in.
            // Non-numeric text becomes NULL, and PEDA = NULL matches no row under standard null
            // comparison, which leaves base empty.
            if (dEda != null)
            {
                dEda = ToNumericLiteral(dEda);
                bI_subQ1 = ", " + dEda + " as PEDA";
            }
            else
            {
                bI_subQ1 = ",0 as PEDA";
                // dEda is rewritten to "0" as well because the WHERE clause of base pastes dEda
                // directly, not bI_subQ1.
                dEda = "0";
            }
            string bI_subQ2 = "";
            if (dBun != null)
            {
                bI_subQ2 = ", " + dBun + " as BUN";
            }
            else
            {
                bI_subQ2 = ",1 as BUN";
                // Setting dBun keeps the later BUN filter from being pasted with an empty value,
                // since a null int? concatenates as an empty string.
                dBun = 1;
            }
            // The tree prefix is HorizontalBar for the root and, indented, for rows one level
            // below it (where saiki.kai is 1). So only rows from kai 3 onward get LastBranchMark
            // or BranchMark, the former going to the row ranked 1 by PORDER, PEDA ascending and
            // BUN descending.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // ROW is the constant 1, so every root row has the same lvl and the roots differ
                // only by RID and RNUM; a child appends ':' and its number in PORDER, PEDA, BUN
                // order. Example: if three trace rows match the inputs with RIDs 5, 7 and 9, base
                // yields three kai-1 rows with RNUM 1, 2 and 3. Each of them expands only into the
                // TrceTbl row with its own RID, and AKUBU is empty at the roots.
                return
                    "with base as " +
                    "\r\n(select 1 as ROW,cast(" + QuoteValue(dPOrder) + " as nvarchar(512)) as PORDER"+ bI_subQ1+bI_subQ2 +
                    ",cast(" + QuoteValue(dCode) + " as nvarchar(512)) as CODE,RID,cast(" + QuoteValue("") + " as nvarchar(512)) as AKUBU,ROW_NUMBER()OVER(ORDER BY RID) as RNUM from " + AppStartup.TrceTbl +
                    " where PORDER = " + QuoteValue(dPOrder) +
                    " and PEDA = " + dEda +
                    " and BUN =" + dBun +
                    " and OYACODE=" + QuoteValue(dCode) +
                    "\r\n)," +
                    "\r\nsaiki as " +
                    "\r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl," +
                    "\r\n1 as kai," +
                    "\r\ncast('' as nvarchar(512)) as oyaorder,0 as oyaeda,0 as oyabun,cast(CODE as nvarchar(512)) as kocode," +
                    "\r\ncast(PORDER as nvarchar(512)) as koorder,PEDA as koeda,BUN as kobun," +
                    "\r\ncast(" + HorizontalBar + " as nvarchar(512)) as tree" +
                    "\r\n,RID,AKUBU"+
                    "\r\n,cast(base.RNUM as int) as RNUM" +
                    "\r\nfrom base" +
                    "\r\nunion all" +
                    "\r\nselect cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku + "-Len(cast( (row_number() over(order by t.PORDER,t.PEDA,t.BUN)) as nvarchar(512)))) " +
                    "\r\n+ cast(row_number() over(order by t.PORDER,t.PEDA,t.BUN) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl," +
                    "\r\nsaiki.kai +1 as kai," +
                    "\r\ncast(t.PORDER as nvarchar(512)) as oyaorder,t.PEDA as oyaeda,t.BUN as oyabun,cast(CODE as nvarchar(512)) as kocode," +
                    "\r\ncast(IPORDER as nvarchar(512)) as koorder,IEDA as koeda,IBUN as kobun," +
                    "\r\ncast(replicate('   ',saiki.kai)+(case when saiki.kai=1 then " + HorizontalBar +
                    "\r\nwhen row_number() over(order by t.PORDER, t.PEDA, t.BUN desc) = 1 then " + LastBranchMark +
                    "\r\nelse " + BranchMark + " end) as nvarchar(512)) as tree" +
                    "\r\n,t.RID,cast(t.AKUBU as nvarchar(512)) as AKUBU"+
                    "\r\n,saiki.RNUM as RNUM" +
                    "\r\nfrom saiki," + AppStartup.TrceTbl + " t" +
                    "\r\nwhere saiki.koorder=t.PORDER and saiki.koeda=t.PEDA and saiki.kobun=t.BUN and saiki.kocode=t.OYACODE and ((saiki.kai=1 and saiki.RID=t.RID) or (saiki.kai<>1 and saiki.RID<>t.RID)) and ((saiki.kai=1)or(saiki.kai<>1 and " + MakeNotKubu("S,V,X,S,V,X", "t") + ")))" +
                    "\r\n\r\n";
            }
            else
            {
                // ROWNO comes from row_number over PORDER, so each root gets its own number, and
                // AKUBU is read from the trace row. Columns take their names from the saiki list
                // by position, so the anchor's first koorder alias lands in kocode. The check
                // rownum = '1' picks the row for LastBranchMark.
                return 
                    "with base (ROWNO,PORDER,PEDA,BUN,CODE,RID,AKUBU,RNUM) as " +
                    "\r\n(select row_number() over(order by PORDER) as ROWNO,to_nchar("+ QuoteValue(dPOrder) +" ) as PORDER"+ bI_subQ1+bI_subQ2 +
                    ",to_nchar(" + QuoteValue(dCode) + " ) as CODE,RID,AKUBU,ROW_NUMBER()OVER(ORDER BY RID) as RNUM" +
                    "\r\n from " + AppStartup.TrceTbl + 
                    " where PORDER = " + QuoteValue(dPOrder) +
                    " and PEDA = " + dEda +
                    " and BUN =" + dBun +
                    " and OYACODE=" + QuoteValue(dCode) +
                    "),"+
                    "\r\nsaiki(lvl,kai,oyaorder,oyaeda,oyabun,kocode,koorder,koeda,kobun,tree,RID,AKUBU,RNUM) as " +
                    "\r\n(select to_nchar(lpad('0',"+ (AppGlobals.RowNumLenOyaForWithku + 1)+ "-Length(to_nchar(base.ROWNO )))+to_nchar(base.ROWNO ) ) as lvl," +
                    "\r\n1 as kai," +
                    "\r\nto_nchar('' ) as oyaorder,0 as oyaeda,0 as oyabun,to_nchar(CODE) as koorder," +
                    "\r\nto_nchar(PORDER ) as koorder,PEDA as koeda,BUN as kobun," +
                    "\r\nto_nchar(" + HorizontalBar + " ) as tree" +
                    "\r\n,RID,AKUBU" +
                    "\r\n,cast(base.RNUM as numeric(18, 0)) as RNUM"+
                    "\r\nfrom base" +
                    "\r\nunion all" +
                    "\r\nselect to_nchar(saiki.lvl || ':' ||  to_nchar(lpad('0'," + (AppGlobals.RowNumLenKoForWithku + 1) + "-length(to_nchar(rownum)))) || to_nchar(rownum)) as lvl, " +
                    "\r\nsaiki.kai +1 as kai," +
                    "\r\nto_nchar(t.PORDER ) as oyaorder,t.PEDA as oyaeda,t.BUN as oyabun,to_nchar(t.CODE) as kocode," +
                    "\r\nto_nchar(IPORDER ) as koorder,IEDA as koeda,IBUN as kobun," +
                    "\r\nto_nchar(lpad('   ',saiki.kai)||(case when saiki.kai=1 then " + HorizontalBar +
                    "\r\nwhen to_nchar(rownum)=to_nchar('1') then " + LastBranchMark +
                    "\r\n else " + BranchMark + " end) ) as tree" +
                    "\r\n,t.RID,t.AKUBU" +
                    "\r\n,saiki.RNUM as RNUM" +
                    "\r\nfrom saiki," + AppStartup.TrceTbl + " t" +
                    "\r\nwhere saiki.koorder=t.PORDER and saiki.koeda=t.PEDA and saiki.kobun=t.BUN and saiki.kocode=t.OYACODE and ((saiki.kai=1 and saiki.RID=t.RID) or (saiki.kai<>1 and saiki.RID<>t.RID)) and ((saiki.kai=1)or(saiki.kai<>1 and " + MakeNotKubu("S,V,X,S,V,X", "t") + ")))" +
                    "\r\n\r\n";
            }
        }
        /// <summary>
        /// Withku ツリ構造SQL生成関数(逆)
        /// </summary>
        /// <param name="dPOrder">製番</param>
        /// <param name="dEda">枝番</param>
        /// <param name="dBun">分番</param>
        /// <param name="dCode">品目コード</param>
        /// <returns>生成されたSQL文</returns>
        public string MakeWithKuTreeTrceGyaku(string dPOrder, string dEda, int? dBun = null,string dCode="",int dRID=0)
        {
            // Walks TrceTbl upward. The root's child side is empty and its parent side holds the
            // input key and dCode, with RID from dRID and AKUBU empty. Each step finds trace rows
            // whose IPORDER, IEDA, IBUN and CODE equal the current parent side, then moves to
            // their PORDER, PEDA, BUN and OYACODE. A found row is skipped when it has the current
            // RID, or when the MakeKubu condition holds both for the current row and for it.
            if (TextExtensions.isNull(dPOrder))
            {
                return "";
            }
            string bI_subQ1 = "";
            // Here dEda and dBun only feed base columns, not a filter, so the parameters
            // themselves are not rewritten. A non-numeric dEda still becomes NULL, and a NULL
            // oyaeda matches no IEDA, leaving only the root row.
            if (dEda != null)
            {
                bI_subQ1 = ", " + ToNumericLiteral(dEda) + " as IEDA";
            }
            else
            {
                bI_subQ1 = ",0 as IEDA";
            }
            string bI_subQ2 = "";
            if (dBun != null)
            {
                bI_subQ2 = ", " + dBun + " as IBUN";
            }
            else
            {
                // A missing dBun starts the walk from IBUN 1.
                bI_subQ2 = ",1 as IBUN";
            }
            
            // Children are numbered in IPORDER, IEDA, IBUN order. LastBranchMark goes to the row
            // that row_number ranks 1 by IPORDER, IEDA ascending and IBUN descending, and
            // BranchMark to the rest.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // SQL Server accepts a SELECT without FROM, so base is a single row of constants,
                // with dRID pasted in through Util.ConvS.
                return
                    "with base as " +
                    "\r\n(select 1 as ROW,cast(" + QuoteValue(dPOrder) + " as nvarchar(512)) as IPORDER" + bI_subQ1 + bI_subQ2 +
                    ",cast(" + QuoteValue(dCode) + " as nvarchar(512)) as CODE," + Util.ConvS(dRID) + "  as RID,cast(" + QuoteValue("") + " as nvarchar(512)) as AKUBU" +
                    "),"+
                    "\r\nsaiki as " +
                    "\r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl," +
                    "\r\n1 as kai," +
                    "\r\ncast('' as nvarchar(512)) as koorder,0 as koeda,0 as kobun,cast(CODE as nvarchar(512)) as oyacode," +
                    "\r\ncast(IPORDER as nvarchar(512)) as oyaorder,IEDA as oyaeda,IBUN as oyabun," +
                    "\r\ncast(" + HorizontalBar + " as nvarchar(512)) as tree" +
                    "\r\n,RID,AKUBU" +
                    "\r\nfrom base" +
                    "\r\nunion all" +
                    "\r\nselect cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku + "-Len(cast( (row_number() over(order by t.IPORDER,t.IEDA,t.IBUN)) as nvarchar(512)))) " +
                    "\r\n+ cast(row_number() over(order by t.IPORDER,t.IEDA,t.IBUN) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl," +
                    "\r\nsaiki.kai +1 as kai," +
                    "\r\ncast(t.IPORDER as nvarchar(512)) as koorder,t.IEDA as koeda,t.IBUN as kobun,cast(t.OYACODE as nvarchar(512)) as oyacode," +
                    "\r\ncast(t.PORDER as nvarchar(512)) as oyaorder,t.PEDA as oyaeda,t.BUN as oyabun," +
                    "\r\ncast(replicate('   ',saiki.kai)+(case row_number() over(order by t.IPORDER,t.IEDA,t.IBUN desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree" +
                    "\r\n,t.RID,cast(t.AKUBU as nvarchar(512)) as AKUBU" +
                    "\r\nfrom saiki," + AppStartup.TrceTbl + " t" +
                    "\r\nwhere saiki.oyaorder=t.IPORDER and saiki.oyaeda=t.IEDA and saiki.oyabun=t.IBUN and saiki.oyacode=t.CODE and saiki.RID<>t.RID and(not(" + MakeKubu("S,V,X,S,V,X", "saiki") + " and " + MakeKubu("S,V,X,S,V,X", "t") + ")))" +
                    "\r\n\r\n";
            }
            else
            {
                // The Oracle base selects its constants from TrceTbl limited by rownum=1, so if
                // TrceTbl has no rows, base and the whole walk are empty.
                return
                    "with base (ROWNO,IPORDER,IEDA,IBUN,CODE,RID,AKUBU) as " +
                    "\r\n(select 1 as ROWNO,to_nchar(" + QuoteValue(dPOrder) + ") as IPORDER" + bI_subQ1 + bI_subQ2 +
                    ",to_nchar(" + QuoteValue(dCode) + ") as CODE," + Util.ConvS(dRID) + " as RID,to_nchar(" + QuoteValue("") + ") as AKUBU from " + AppStartup.TrceTbl + " where rownum=1)," +
                    "\r\nsaiki(lvl,kai,koorder,koeda,kobun,oyacode,oyaorder,oyaeda,oyabun,tree,RID,AKUBU) as " +
                    "\r\n(select to_nchar(lpad('0'," + (AppGlobals.RowNumLenKoForWithku + 1) + "-Length(to_nchar(base.ROWNO)))+to_nchar(base.ROWNO)) as lvl," +
                    "\r\n1 as kai," +
                    "\r\nto_nchar('') as koorder,0 as koeda,0 as kobun," +
                    "\r\nto_nchar(CODE) as oyacode,to_nchar(IPORDER) as oyaorder,IEDA as oyaeda,IBUN as oyabun," +
                    "\r\nto_nchar(" + HorizontalBar + ") as tree" +
                    "\r\n,RID,AKUBU" +
                    "\r\nfrom base" +
                    "\r\nunion all" +
                    "\r\nselect to_nchar(saiki.lvl || ':' ||  to_nchar(lpad('0'," + (AppGlobals.RowNumLenKoForWithku+1) + "-length(to_nchar(rownum)))) || to_nchar(rownum)) as lvl, " +
                    "\r\nsaiki.kai +1 as kai," +
                    "\r\nto_nchar(t.IPORDER) as koorder,t.IEDA as koeda,t.IBUN as kobun," +
                    "\r\nto_nchar(t.OYACODE) as oyacode,to_nchar(t.PORDER) as oyaorder,t.PEDA as oyaeda,t.BUN as oyabun," +
                    "\r\nto_nchar(lpad('   ',saiki.kai)||(case to_nchar(rownum) when to_nchar('1') then " + LastBranchMark + " else " + BranchMark + " end)) as tree" +
                    "\r\n,t.RID,t.AKUBU" +
                    "\r\nfrom saiki," + AppStartup.TrceTbl + " t" +
                    "\r\nwhere saiki.oyaorder=t.IPORDER and saiki.oyaeda=t.IEDA and saiki.oyabun=t.IBUN and saiki.oyacode=t.CODE and saiki.RID<>t.RID and(not(" + MakeKubu("S,V,X,S,V,X", "saiki") + " and " + MakeKubu("S,V,X,S,V,X", "t") + ")))" +
                    "\r\n\r\n";
            }
        }
        /// <summary>
        /// Withku ツリ構造SQL生成関数(ProjectBOM)
        /// </summary>
        /// <param name="dSeiban">製番</param>
        /// <param name="dBEda">枝番</param>
        /// <param name="dJEda">順枝番</param>
        /// <returns>生成されたSQL文</returns>
        public string MakeWithKuProje(string dSeiban,int dBEda=0,int dJEda=1)
        {
            // Lists the ProjTbl chain of one SEIBAN and BEDA. It starts at the row with JEDA
            // dJEda, and each further row has a NEXTEDA equal to the JEDA of a row already found,
            // the same SEIBAN and BEDA, and RBAN 0. Both forms give sb, be, koj and cd, and the
            // Oracle form adds lvl, kai and tree.
            if (TextExtensions.isNull(dSeiban))
            {
                return "";
            }
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // The SQL Server anchor takes the start row without checking RBAN; only rows added
                // by recursion must have RBAN 0.
                return
                    "with base as " +
                    "\r\n(select SEIBAN as sb,BEDA as be,JEDA as je,CODE as cd" +
                    "\r\nfrom "+AppStartup.ProjTbl+" where SEIBAN=" + QuoteValue(dSeiban) + " and BEDA=" + dBEda + " and JEDA=" + dJEda + ")," +
                    "\r\nsaiki as " +
                    "\r\n(select sb,be,je as koj,cd" +
                    "\r\n from base"+
                    "\r\n union all"+
                    "\r\n select p.SEIBAN, p.BEDA, p.JEDA as koj, CODE as cd" +
                    "\r\n from saiki,"+AppStartup.ProjTbl+" p"+
                    "\r\n where p.SEIBAN=saiki.sb and p.BEDA=saiki.be and p.NEXTEDA=saiki.koj and p.RBAN=0)" +
                    "\r\n\r\n";
            }
            // CONNECT BY follows the same NEXTEDA-to-JEDA link and also requires a child's RBAN to
            // equal its parent's. Oracle applies WHERE after building the hierarchy, keeping only
            // RBAN 0 rows of the SEIBAN and BEDA. lvl is rownum, a running count rather than a
            // path. tree is HorizontalBar at level 1 and otherwise LastBranchMark left-padded with
            // spaces to level*3 characters, for example 6 at level 2.
            return
                "with saiki as (\r\nselect rownum as lvl,level as kai,"+
                "\r\np.SEIBAN as sb,p.BEDA as be,"+
                "\r\np.JEDA as koj,p.CODE as cd,"+
                "\r\ncase level when 1 then " + HorizontalBar + " else lpad(" + LastBranchMark+",(level)*3,' ') end as tree "+
                "\r\nfrom "+AppStartup.ProjTbl+" p" +
                "\r\nwhere p.SEIBAN=" + QuoteValue(dSeiban) + " and p.BEDA=" + dBEda + " and p.RBAN=0" +
                "\r\nstart with p.SEIBAN=" + QuoteValue(dSeiban) + " and p.BEDA=" + dBEda + " and p.JEDA=" + dJEda +
                "\r\nconnect by prior SEIBAN=p.SEIBAN and prior BEDA=p.BEDA and prior JEDA=p.NEXTEDA and prior RBAN=p.RBAN)" +
                "\r\n\r\n";
        }
        /// <summary>
        /// Withku ツリ構造SQL生成関数(ProjectBOM)
        /// </summary>
        /// <param name="dSeiban">製番</param>
        /// <param name="dBEda">枝番</param>
        /// <param name="dJEda">順枝番</param>
        /// <returns>生成されたSQL文</returns>
        public string MakeWithKuTreeProje(string dSeiban,string dBEda, int dJEda = 1)
        {
            // dBEda is optional: when TextExtensions.isNull holds for it, every BEDA of the SEIBAN
            // with a JEDA dJEda row becomes a root. Each root's descendants keep its BEDA through
            // the p.BEDA=saiki.be join.
            string bI_subQ = "";
            if (TextExtensions.isNull(dSeiban))
            {
                return "";
            }
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // The filter is built separately for each form because the Oracle one needs the p.
                // prefix. Text that is not a number becomes BEDA=NULL, which matches nothing.
                if (!TextExtensions.isNull(dBEda))
                {
                    bI_subQ = " and BEDA=" + ToNumericLiteral(dBEda);
                }
                // Unlike MakeWithKuProje, the anchor here requires RBAN 0, and each row gets lvl
                // and a tree prefix. Children are numbered in JEDA order, and LastBranchMark goes
                // to the row ranked 1 by JEDA descending, i.e. the highest JEDA in that numbering.
                return
                    "with base as " +
                    "\r\n(select "+
                    " cast((row_number() over(order by SEIBAN)) as decimal(28,0)) as ROW,SEIBAN as sb,BEDA as be,JEDA as je" +
                    "\r\nfrom "+AppStartup.ProjTbl+" where SEIBAN=" + QuoteValue(dSeiban) + bI_subQ + " and JEDA=" + dJEda + " and RBAN = 0)," +
                    "\r\nsaiki as " +
                    "\r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl" +
                    "\r\n  ,1 as kai, sb,be,je as koj" +
                    "\r\n  ,cast(" + HorizontalBar + " as nvarchar(512)) as tree" +
                    "\r\n from base" +
                    "\r\n union all" +
                    "\r\n select cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku + "-Len(cast( (row_number() over(order by p.JEDA)) as nvarchar(512)))) " +
                    "\r\n        + cast(row_number() over(order by  p.JEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl" +
                    "\r\n    ,saiki.kai +1 as kai, p.SEIBAN, p.BEDA, p.JEDA as koj" +
                    "\r\n    ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by p.JEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree" +
                    "\r\n from saiki,"+AppStartup.ProjTbl+" p" +
                    "\r\n where p.SEIBAN=saiki.sb and p.BEDA=saiki.be and p.NEXTEDA=saiki.koj and p.RBAN=0" +
                    ")" +
                    "\r\n\r\n";
            }
            if (!TextExtensions.isNull(dBEda))
            {
                // The same filter goes into both WHERE and START WITH, so with dBEda given, only
                // that branch is started from and kept.
                bI_subQ = " and p.BEDA=" + ToNumericLiteral(dBEda);
            }
            // The column names match the SQL Server form (lvl, kai, sb, be, koj, tree), but lvl
            // here is a number from rownum rather than a padded text path.
            return
                "with saiki as (\r\nselect rownum as lvl,level as kai,"+
                "\r\np.SEIBAN as sb,p.BEDA as be,"+
                "\r\np.JEDA as koj,"+
                "\r\ncase level when 1 then " + HorizontalBar + " else lpad(" + LastBranchMark + ",(level)*3,' ') end as tree " +
                "\r\nfrom " + AppStartup.ProjTbl + " p" +
                "\r\nwhere p.SEIBAN=" + QuoteValue(dSeiban) + bI_subQ + " and p.RBAN=0" +
                "\r\nstart with p.SEIBAN=" + QuoteValue(dSeiban) + bI_subQ + " and p.JEDA=" + dJEda +
                "\r\nconnect by prior SEIBAN=p.SEIBAN and prior BEDA=p.BEDA and prior JEDA=p.NEXTEDA and prior RBAN=p.RBAN)" +
                "\r\n\r\n";
        }
        /// <summary>
        /// WithKu構文
        /// </summary>
        /// <param name="dPCode">製番</param>
        /// <param name="dJEda">順枝番</param>
        /// <returns>生成されたSQL文</returns>
        public string MakeWithKuTeik(string dPCode, int dJEda = 1)
        {
            // Lists the TeikTbl chain for one PCODE from the row with JEDA dJEda. It follows rows
            // whose NEXTEDA equals a found row's JEDA under the same PCODE, with no RBAN or other
            // filter.
            if (TextExtensions.isNull(dPCode))
            {
                return "";
            }
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // The SQL Server form returns the columns pc, cd and koj.
                return
                    "with base as " +
                    "\r\n(select "+
                    "PCODE as pc,CODE as cd,JEDA as je" +
                    "\r\nfrom "+AppStartup.TeikTbl+" where PCODE=" + QuoteValue(dPCode) + " and JEDA=" + dJEda + ")," +
                    "\r\nsaiki as " +
                    "\r\n(select pc,cd,je as koj" +
                    "\r\n from base"+
                    "\r\n union all"+
                    "\r\n select t.PCODE,t.CODE,t.JEDA as koj" +
                    "\r\n from saiki,"+AppStartup.TeikTbl+" t"+
                    "\r\n where t.PCODE=saiki.pc and t.NEXTEDA=saiki.koj" +
                    ")" +
                    "\r\n\r\n";
            }
            // The Oracle form names the JEDA column je instead of koj, so a query that follows can
            // rely only on pc and cd in both forms.
            return
                "with saiki as("+
                "\r\nselect PCODE as pc,CODE as cd,JEDA as je"+
                "\r\nfrom "+AppStartup.TeikTbl+
                "\r\nstart with PCODE=" + QuoteValue(dPCode) + " and JEDA=" + dJEda + 
                "\r\nconnect by prior JEDA = NEXTEDA and prior PCODE=PCODE" +
                "\r\n)" +
                "\r\n\r\n";
        }
        /// <summary>
        /// Withku ツリ構造SQL生成関数
        /// </summary>
        /// <param name="dPCode">製番</param>
        /// <param name="dJEda">順枝番</param>
        /// <returns>生成されたSQL文</returns>
        public string MakeWithKuTreeTeik(string dPCode, int dJEda = 1)
        {
            // Same chain as MakeWithKuTeik, with a sortable path and a tree prefix added.
            if (TextExtensions.isNull(dPCode))
            {
                return "";
            }
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // The SQL Server form returns lvl, kai, pc, koj and tree but no CODE. Children are
                // numbered in JEDA order, and the row ranked 1 by JEDA descending gets
                // LastBranchMark.
                return
                    "with base as " +
                    "\r\n(select "+
                    " cast((row_number() over(order by PCODE)) as decimal(28,0)) as ROW,PCODE as pc,JEDA as je" +
                    "\r\nfrom "+AppStartup.TeikTbl+" where PCODE=" + QuoteValue(dPCode) + " and JEDA=" + dJEda + ")," +
                    "\r\nsaiki as " +
                    "\r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl" +
                    "\r\n  ,1 as kai, pc,je as koj" +
                    "\r\n  ,cast(" + HorizontalBar + " as nvarchar(512)) as tree" +
                    "\r\n from base" +
                    "\r\n union all" +
                    "\r\n select cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku + "-Len(cast( (row_number() over(order by t.JEDA)) as nvarchar(512)))) " +
                    "\r\n        + cast(row_number() over(order by t.JEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl" +
                    "\r\n    ,saiki.kai +1 as kai, t.PCODE, t.JEDA as koj" +
                    "\r\n    ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by t.JEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree" +
                    "\r\n from saiki,"+AppStartup.TeikTbl+" t" +
                    "\r\n where t.PCODE=saiki.pc and t.NEXTEDA=saiki.koj" +
                    ")" +
                    "\r\n\r\n";
            }
            // The Oracle form also returns cd. lvl is rownum, and tree is HorizontalBar at level 1
            // and otherwise LastBranchMark padded to level*3 characters.
            return
                "with saiki as(" +
                "\r\nselect rownum as lvl,level as kai,"+
                "\r\nPCODE as pc,CODE as cd,JEDA as koj,"+
                "\r\ncase level when 1 then " + HorizontalBar + " else lpad(" + LastBranchMark + ",(level)*3,' ') end as tree " +
                "\r\nfrom "+AppStartup.TeikTbl+
                "\r\nstart with PCODE=" + QuoteValue(dPCode) + " and JEDA=" + dJEda +
                "\r\nconnect by prior JEDA = NEXTEDA and prior PCODE=PCODE" +
                "\r\n)" +
                "\r\n\r\n";
        }
       /// <summary>
       /// EPBMに格納してある品目情報を取得する
       /// </summary>
       /// <param name="dCode">品目番号</param>
       /// <returns>生成されたSQL文</returns>
        public string MakeWithKuInfo(string dCode)
       {
           // Collects every item reachable from dCode through EPBMTbl rows, where CODE is the
           // parent and KCODE the child. The SQL Server anchor is a row with an empty oyacode,
           // kocode dCode and lvl 1. Each step adds the KCODE rows of the current kocode with lvl
           // one higher, so lvl is the depth. No empty check is made on dCode here.
           if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
           {
               // SQL Server stops a recursive CTE with an error once it passes 100 levels unless
               // the final statement sets another MAXRECURSION.
               return
                   "with saiki as (Select cast('' as nvarchar(512)) as oyacode,cast(" + QuoteValue(dCode) + " as nvarchar(512)) as kocode,1 as lvl" +
                   "\r\n union all (Select cast(p.CODE as nvarchar(512)) as oyacode,cast(p.KCODE as nvarchar(512)) as kocode,saiki.lvl+1 as lvl from "+AppStartup.EPBMTbl+" p, saiki where p.CODE=saiki.kocode)) " +
                   "\r\n\r\n";
           }
           // The Oracle form starts from dCode. It adds dCode as a
           // separate level-0 row from dual, and UNION removes duplicate rows.
           return
               "with saiki as(\r\nselect rownum as lvl,CODE as oyacode,KCODE as kocode from "+AppStartup.EPBMTbl+"\r\nstart with CODE=" + QuoteValue(dCode) + "\r\nconnect by prior KCODE=CODE\r\nunion \r\nselect 0 as levl," + MojiIns_Cast("") + "," + MojiIns_Cast(dCode) + " from dual)" +
               "\r\n\r\n";
       }
        /// <summary>
        /// 数値として解釈できる文字列のみをSQLに埋め込める形で返す
        /// </summary>
        /// <param name="value">数値文字列</param>
        /// <returns>数値リテラル、解釈できない場合はNULL</returns>
        private static string ToNumericLiteral(string value)
        {
            decimal parsed;
            // Accepts optional surrounding whitespace, a leading sign and a decimal point in the
            // invariant culture, but no thousands separators or exponent. ' 12 ' gives '12' and
            // '-3.5' gives '-3.5', while '1,000', '1e3', '' and null all give 'NULL'.
            if (value != null && decimal.TryParse(value,
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out parsed))
            {
                // The trimmed input text is returned rather than the parsed value, so '007' or
                // '1.50' reaches the SQL as written, and the database reads it as the same number.
                return value.Trim();
            }
            // The NULL keyword keeps the pasted SQL well-formed, and an equality test against it
            // matches no rows.
            return "NULL";
        }
        #endregion
    }
#endregion
}
