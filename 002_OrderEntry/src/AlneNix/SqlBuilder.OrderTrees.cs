/*
 * Builds the leading WITH clause of recursive queries that walk a parts tree downward from a
 * starting point: a SEIBAN/BEDA, an SORDER/SEDA or a PORDER/PEDA. The walk follows HikiTbl links
 * from parent (PORDER,PEDA) to child (IPORDER,IEDA). Each method returns an empty string when its
 * start key is null. Otherwise it returns one of two SQL texts, chosen by
 * AppStartup.LedgerDb.DBType: an MSSQL recursive CTE, or a form built with rownum, varchar2,
 * CONNECT BY or dual. The final CTE is named saiki, exposes oyapo/oyaed as parent and koip/koed as
 * child, and ends with blank lines so a caller can append its SELECT.
 */
using System;
using System.Globalization;

namespace AlneNix
{
  public partial class SqlBuilder
  {
    /// <summary>
    /// Returns a CTE whose rows carry a quantity vol. The root takes HVOL from LnkPTbl, and each
    /// lower level multiplies the parent vol by h.KVOL/s.KVOL, using the slip with KBAN=0. Example:
    /// root HVOL 10, link KVOL 3 and slip KVOL 2 give a child vol of 15, and a grandchild ratio of
    /// 4/1 then gives 60. With SameSeib, SEIBAN and BEDA are carried along and each child link must
    /// match them. dEda.Trim() throws if dEda is null.
    /// </summary>
    public string MakeWithKuSiyou(string dSeib, string dEda, bool SameSeib = false)
    {
      if (TextExtensions.isNull(dSeib))
        return "";
      // Trimming before the emptiness test means a branch made only of whitespace adds no BEDA
      // filter.
      dEda = dEda.Trim();
      string str1 = "";
      string str2 = "";
      string str3 = "";
      string str4 = "";
      // str2 and str3 add SEIBAN,BEDA to the anchor and recursive select lists, and str4 adds the
      // matching join condition; the three must be set together or the two union arms differ in
      // column count.
      if (SameSeib)
      {
        str2 = "p.SEIBAN,p.BEDA,";
        str3 = "a.SEIBAN,a.BEDA,";
        str4 = " and h.SEIBAN=a.SEIBAN and h.BEDA=a.BEDA";
      }
      if (TextExtensions.isNotNull(dEda))
        str1 = " and p.BEDA=" + ToSqlNumber(dEda);
      // In the MSSQL form, root rows get HID -999, an empty CODE and lvl 1, and lvl rises by one
      // per level. Both vol casts use the DecimalTypeSuffix sized by Options.PeriodVol, so the
      // union arms share one type.
      if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
        return "with saiki as (Select " + str2 + "p.PORDER as oyapo,p.PEDA as oyaed,p.PORDER as koip,p.PEDA koed,1 as lvl,cast(p.HVOL" + AppStartup.LedgerDb.DecimalTypeSuffix(Options.PeriodVol) + " as vol,cast('' as nvarchar(" + Options.CodeLen.ToString() + ")) as CODE,-999 as HID,0 as DOFUKUSUU from " + AppStartup.LnkPTbl + " p\r\nwhere p.SEIBAN=" + QuoteValue(dSeib) + str1 + "\r\nunion all (Select " + str3 + "h.PORDER,h.PEDA,h.IPORDER,h.IEDA,a.lvl+1 as lvl,cast(a.vol*h.KVOL/s.KVOL" + AppStartup.LedgerDb.DecimalTypeSuffix(Options.PeriodVol) + " as vol,h.CODE as CODE ,h.HID as HID,hd.DOFUKUSUU as DOFUKUSUU from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s," + AppStartup.HeadTbl + " hd, saiki a where h.PORDER=a.koip and h.PEDA=a.koed and h.PORDER=s.PORDER and h.PEDA=s.PEDA and s.KBAN=0 and h.CODE=hd.CODE " + str4 + "))\r\n\r\n";
      string str5 = "";
      // This form declares explicit CTE column lists, so str5 names the extra columns there. str4
      // is rewritten as a WHERE clause because the recursive arm below uses JOIN syntax rather
      // than a comma list.
      if (SameSeib)
      {
        str5 = "SEIBAN,BEDA,";
        str4 = " where h.SEIBAN=a.SEIBAN and h.BEDA=a.BEDA";
      }
      // base holds the root rows and saiki recurses from it, with kai as the level counter.
      // SlipTbl and HeadTbl are left-joined here, so a child with no KBAN=0 slip still appears,
      // but its vol comes out null. The MSSQL comma join above drops such children instead.
      return "with base(" + str5 + "PORDER,PEDA,HVOL) as \r\n(select " + str2 + "p.PORDER,p.PEDA,p.HVOL\r\n from " + AppStartup.LnkPTbl + " p \r\n where p.SEIBAN=" + QuoteValue(dSeib) + str1 + ")\r\n ,saiki(" + str5 + "kai,oyapo,oyaed,koip,koed,vol,CODE,HID,DOFUKUSUU) as (select " + str5 + "\r\n  cast(1 as numeric(10,0)) as kai\r\n ,cast(PORDER as varchar2(" + Options.OrderLen.ToString() + ")) as oyaop, PEDA as oyaed\r\n ,PORDER as koip, PEDA as koed\r\n ,HVOL\r\n ,cast('' as nvarchar2(" + Options.CodeLen.ToString() + ")) as CODE, -999 as HID,0 as DOFUKUSUU \r\nfrom base\r\nunion all\r\nselect \r\n" + str3 + "  cast((a.kai +1) as numeric(10,0)) as kai\r\n ,cast(h.PORDER as varchar2(" + Options.OrderLen.ToString() + ") )as oyaod,h.PEDA as oyaed\r\n ,h.IPORDER as koip, h.IEDA as koed\r\n ,cast(a.vol*h.KVOL/s.KVOL as number(" + Options.NumKeta.ToString() + "," + Options.PeriodVol.ToString() + ")) as vol\r\n ,h.CODE as CODE, h.HID as HID,hd.DOFUKUSUU as DOFUKUSUU\r\nfrom saiki a\r\ninner join " + AppStartup.HikiTbl + " h on a.koip=h.PORDER and a.koed=h.PEDA\r\nleft join " + AppStartup.SlipTbl + " s on s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=0\r\nleft join " + AppStartup.HeadTbl + " hd on h.CODE=hd.CODE \r\n" + str4 + ")\r\n\r\n";
    }

    /// <summary>
    /// Builds a display tree in which each row has a path key lvl and a text prefix tree made from
    /// HorizontalBar, BranchMark and LastBranchMark. Planned children come from HikiTbl and are
    /// scaled by h.KVOL/s.KVOL. Actual children come from HActTbl rows with HID=0, are scaled by
    /// h.JITU0/s.KVOL and carry HID = -AID. Each level's slip must carry the same KBAN as its
    /// parent's row (kb, kokb).
    /// </summary>
    public string MakeWithKuTreeSiyou(string dSeib, string dEda)
    {
      if (TextExtensions.isNull(dSeib))
        return "";
      dEda = dEda.Trim();
      string str = "";
      if (TextExtensions.isNotNull(dEda))
        str = " and p.BEDA=" + ToSqlNumber(dEda);
      // In the MSSQL form, lvl is a zero-padded path: roots are padded to RowNumLenOyaForWithku
      // digits, and each child appends ':' plus a number padded to RowNumLenKoForWithku digits, so
      // text order is depth-first. Example with widths 3 and 2: root 1 is "001" and its second
      // child is "001:02". The row numbered 1 under ORDER BY IPORDER, IEDA desc gets
      // LastBranchMark and the others get BranchMark, after three spaces per parent level.
      if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
        return "with base as \r\n(select  cast((row_number() over(order by SEIBAN)) as decimal(28,0)) as ROW,p.PORDER,p.PEDA,p.HVOL as vol\r\n,cast('' as nvarchar(" + Options.CodeLen.ToString() + ")) as CODE ,-999 as HID\r\n from " + AppStartup.LnkPTbl + " p where p.SEIBAN=" + QuoteValue(dSeib) + str + "),\r\nsaiki as \r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku.ToString() + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl\r\n  ,1 as kai, cast('' as nvarchar(512)) as oyapo, 0 as oyaed, PORDER as koip, PEDA as koed\r\n ,0 as kb\r\n  ,cast(" + HorizontalBar + " as nvarchar(512)) as tree,vol\r\n,cast('' as nvarchar(" + Options.CodeLen.ToString() + ")) as CODE,-999 as HID \r\n ,0 as kokeda\r\n from base\r\n union all\r\n select cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku.ToString() + "-Len(cast( (row_number() over(order by h.IPORDER,h.IEDA)) as nvarchar(512)))) \r\n        + cast(row_number() over(order by  h.IPORDER,h.IEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl\r\n    ,saiki.kai +1 as kai, cast(h.PORDER as nvarchar(512)) as oyapo, h.PEDA as oyaed, h.IPORDER as koip, h.IEDA as koed\r\n    ,s.KBAN as kb\r\n    ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by h.IPORDER,h.IEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree\r\n    ,cast(saiki.vol*h.KVOL/s.KVOL as decimal(" + Options.NumKeta.ToString() + "," + Options.PeriodVol.ToString() + ")) as vol\r\n,h.CODE as CODE , h.HID as HID\r\n ,h.KEDA as kokeda\r\n from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s, saiki\r\n where h.PORDER=saiki.koip and h.PEDA=saiki.koed and h.PORDER=s.PORDER and h.PEDA=s.PEDA and s.KBAN=saiki.kb\r\n union all\r\n select cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku.ToString() + "-Len(cast( (row_number() over(order by h.IPORDER,h.IEDA)) as nvarchar(512)))) \r\n        + cast(row_number() over(order by  h.IPORDER,h.IEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl\r\n    ,saiki.kai +1 as kai, cast(h.PORDER as nvarchar(512)) as oyapo, h.PEDA as oyaed, h.IPORDER as koip, h.IEDA as koed\r\n    ,s.KBAN as kb\r\n    ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by h.IPORDER,h.IEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree\r\n    ,cast(saiki.vol*h.JITU0/s.KVOL as decimal(" + Options.NumKeta.ToString() + "," + Options.PeriodVol.ToString() + ")) as vol\r\n,h.CODE as CODE , -AID as HID\r\n ,h.KEDA as kokeda\r\n from " + AppStartup.HActTbl + " h," + AppStartup.SlipTbl + " s, saiki\r\n where h.PORDER=saiki.koip and h.PEDA=saiki.koed and h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.HID=0 and s.KBAN=saiki.kb)\r\n\r\n";
      // Here dumsaiki expands planned HikiTbl links recursively. saiki then adds, one level below
      // each dumsaiki row, the HActTbl links with HID=0; those actual rows are not expanded
      // further. lvl is plain rownum rather than a path, and tree is always LastBranchMark
      // left-padded to (kai+1)*3 characters.
      return "with base(PORDER,PEDA,HVOL,HID) as \r\n(select p.PORDER,p.PEDA,p.HVOL,-999 as HID\r\n from " + AppStartup.LnkPTbl + " p \r\n where p.SEIBAN=" + QuoteValue(dSeib) + str + ")\r\n ,dumsaiki(lvl,kai,tree,oyapo,oyaed,koip,koed,kokb,vol,CODE,HID,kokeda) as (select \r\n rownum as lvl\r\n ,cast(1 as numeric(10,0)) as kai\r\n ,to_nchar(" + HorizontalBar + ") as tree\r\n ,cast(PORDER as varchar2(" + Options.OrderLen.ToString() + ")) as oyaop, PEDA as oyaed\r\n ,PORDER as koip, PEDA as koed\r\n ,0 as kokb\r\n ,HVOL\r\n,cast('' as nvarchar2(" + Options.CodeLen.ToString() + ")) as CODE,-999 as HID\r\n ,0 as kokeda\r\nfrom base\r\nunion all\r\nselect \r\n rownum as lvl\r\n ,cast((a.kai +1) as numeric(10,0)) as kai\r\n ,to_nchar(lpad(" + LastBranchMark + ",(kai+1)*3,' ')) as tree\r\n ,cast(h.PORDER as varchar2(" + Options.OrderLen.ToString() + ") )as oyaod,h.PEDA as oyaed\r\n ,h.IPORDER as koip, h.IEDA as koed\r\n ,s.KBAN as kokb\r\n ,cast(a.vol*h.KVOL/s.KVOL as number(" + Options.NumKeta.ToString() + "," + Options.PeriodVol.ToString() + ")) as vol\r\n,h.CODE as CODE ,h.HID as HID\r\n ,h.KEDA as kokeda\r\nfrom dumsaiki a\r\ninner join " + AppStartup.HikiTbl + " h on a.koip=h.PORDER and a.koed=h.PEDA\r\nleft join " + AppStartup.SlipTbl + " s on s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=a.kokb)\r\n ,saiki(lvl,kai,tree,oyapo,oyaed,koip,koed,kokb,vol,CODE,HID,kokeda) as (select \r\n lvl,kai,tree,oyapo,oyaed,koip,koed,kokb,vol,CODE,HID,kokeda\r\nfrom dumsaiki\r\nunion all\r\nselect \r\n rownum as lvl\r\n ,cast((a.kai +1) as numeric(10,0)) as kai\r\n ,to_nchar(lpad(" + LastBranchMark + ",(kai+1)*3,' ')) as tree\r\n ,cast(h.PORDER as varchar2(" + Options.OrderLen.ToString() + ") )as oyaod,h.PEDA as oyaed\r\n ,h.IPORDER as koip, h.IEDA as koed\r\n ,s.KBAN as kokb\r\n ,cast(a.vol*h.JITU0/s.KVOL as number(" + Options.NumKeta.ToString() + "," + Options.PeriodVol.ToString() + ")) as vol\r\n,h.CODE as CODE ,-AID as HID\r\n ,h.KEDA as kokeda\r\nfrom dumsaiki a\r\ninner join " + AppStartup.HActTbl + " h on a.koip=h.PORDER and a.koed=h.PEDA and h.HID=0\r\nleft join " + AppStartup.SlipTbl + " s on s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=a.kokb and h.HID=0\r\n)\r\n\r\n";
    }

    /// <summary>
    /// Roots the walk at the order reached through LnkSTbl: rows with the given SORDER (and SEDA,
    /// when dEda is given) are joined to LnkPTbl on SEIBAN/BEDA to find PORDER/PEDA. The MSSQL form
    /// returns only parent/child keys and a level. The other form also returns kai, a tree prefix
    /// and the SEIBAN of each link.
    /// </summary>
    public string MakeWithKuSOrder(string dSOrder, string dEda)
    {
      if (TextExtensions.isNull(dSOrder))
        return "";
      string str = "";
      if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
      {
        // The MSSQL text names tables in full rather than through aliases, so the SEDA filter is
        // qualified with LnkSTbl, not with the alias s used in the other form.
        if (TextExtensions.isNotNull(dEda))
          str = " and " + AppStartup.LnkSTbl + ".SEDA=" + ToSqlNumber(dEda);
        return "with saiki as (Select " + AppStartup.LnkPTbl + ".PORDER as oyapo," + AppStartup.LnkPTbl + ".PEDA as oyaed," + AppStartup.LnkPTbl + ".PORDER as koip," + AppStartup.LnkPTbl + ".PEDA koed,1 as lvl from " + AppStartup.LnkPTbl + "," + AppStartup.LnkSTbl + "\r\nwhere " + AppStartup.LnkSTbl + ".SORDER=" + QuoteValue(dSOrder) + str + " and " + AppStartup.LnkPTbl + ".SEIBAN=" + AppStartup.LnkSTbl + ".SEIBAN and " + AppStartup.LnkPTbl + ".BEDA=" + AppStartup.LnkSTbl + ".BEDA\r\nunion all (Select h.PORDER,h.PEDA,h.IPORDER,h.IEDA,saiki.lvl+1 as lvl from " + AppStartup.HikiTbl + " h, saiki where h.PORDER=saiki.koip and h.PEDA=saiki.koed))\r\n\r\n";
      }
      if (TextExtensions.isNotNull(dEda))
        str = " and s.SEDA=" + ToSqlNumber(dEda);
      // CONNECT BY walks HikiTbl from the root's own links, and the UNION adds the root itself
      // with lvl 0, kai 1 and an empty parent. The START WITH subqueries are scalar, so the sales
      // order must map to at most one PORDER/PEDA. UNION also removes duplicate rows.
      return "with saiki as ( select rownum as lvl,level+1 as kai,h.PORDER as oyapo,h.PEDA as oyaed,h.IPORDER as koip,h.IEDA as koed,lpad(" + LastBranchMark + ",(level+1)*3,' ') as tree,h.SEIBAN as usingseib from " + AppStartup.HikiTbl + " h\r\nstart with h.PORDER=(select p.PORDER from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA and s.SORDER=" + QuoteValue(dSOrder) + str + ") \r\nand h.PEDA=(select p.PEDA from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA and s.SORDER=" + QuoteValue(dSOrder) + str + ") \r\nconnect by prior IPORDER=h.PORDER and prior IEDA=h.PEDA\r\nunion\r\nselect 0 as lvl,1 as kai," + MojiIns_Cast("") + ",0,p.PORDER,p.PEDA," + HorizontalBar + " as tree,p.SEIBAN from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA and s.SORDER=" + QuoteValue(dSOrder) + str + ")\r\n\r\n";
    }

    /// <summary>
    /// Works like MakeWithKuSOrder but always filters on SEDA, which defaults to 0 when dEda is
    /// empty. The MSSQL form builds the path-keyed tree described for MakeWithKuTreeSiyou, without
    /// quantities or slip matching.
    /// </summary>
    public string MakeWithKuTreeSOrder(string dSOrder, string dEda)
    {
      if (TextExtensions.isNull(dSOrder))
        return "";
      if (TextExtensions.isNull(dEda))
        dEda = "0";
      // Runs after the default is applied, so an empty dEda is inlined as the number 0.
      dEda = ToSqlNumber(dEda);
      if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
        return "with base as \r\n(select  cast((row_number() over(order by s.SEIBAN)) as decimal(28,0)) as ROW,PORDER,PEDA\r\n from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where s.SORDER=" + QuoteValue(dSOrder) + " and s.SEDA=" + dEda + " and p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA),\r\nsaiki as \r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku.ToString() + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl\r\n  ,1 as kai, cast('' as nvarchar(512)) as oyapo, 0 as oyaed, PORDER as koip, PEDA as koed\r\n  ,cast(" + HorizontalBar + " as nvarchar(512)) as tree\r\n from base\r\n union all\r\n select cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku.ToString() + "-Len(cast( (row_number() over(order by h.IPORDER,h.IEDA)) as nvarchar(512)))) \r\n        + cast(row_number() over(order by h.IPORDER,h.IEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl\r\n    ,saiki.kai +1 as kai, cast(h.PORDER as nvarchar(512)) as oyapo, h.PEDA as oyaed, h.IPORDER as koip, h.IEDA as koed\r\n    ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by h.IPORDER,h.IEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree\r\n from saiki," + AppStartup.HikiTbl + " h\r\n where saiki.koip=h.PORDER and saiki.koed=h.PEDA)\r\n\r\n";
      // Matches MakeWithKuSOrder's text except that the SEDA filter is always present.
      return "with saiki as ( select rownum as lvl,level+1 as kai,h.PORDER as oyapo,h.PEDA as oyaed,h.IPORDER as koip,h.IEDA as koed,lpad(" + LastBranchMark + ",(level+1)*3,' ') as tree,h.SEIBAN as usingseib from " + AppStartup.HikiTbl + " h\r\nstart with h.PORDER=(select p.PORDER from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA and s.SORDER=" + QuoteValue(dSOrder) + " and s.SEDA=" + dEda + ") \r\nand h.PEDA=(select p.PEDA from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA and s.SORDER=" + QuoteValue(dSOrder) + " and s.SEDA=" + dEda + ") \r\nconnect by prior IPORDER=h.PORDER and prior IEDA=h.PEDA\r\nunion\r\nselect 0 as lvl,1 as kai," + MojiIns_Cast("") + ",0,p.PORDER,p.PEDA," + HorizontalBar + " as tree,p.SEIBAN from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA and s.SORDER=" + QuoteValue(dSOrder) + " and s.SEDA=" + dEda + ")\r\n\r\n";
    }

    /// <summary>
    /// Takes the production order directly, so no link table lookup is needed, and the int dEda is
    /// inlined with ToString. The MSSQL anchor is a SELECT of literals with no FROM. Keys are cast
    /// to nvarchar(512) so the anchor and the recursive arm share one column type.
    /// </summary>
    public string MakeWithKuPOrder(string dPOrder, int dEda)
    {
      if (TextExtensions.isNull(dPOrder))
        return "";
      if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
        return "with saiki as (Select cast(" + QuoteValue(dPOrder) + " as nvarchar(512)) as oyapo," + dEda.ToString() + " as oyaed,cast(" + QuoteValue(dPOrder) + " as nvarchar(512)) as koip," + dEda.ToString() + " as koed,1 as lvl\r\nunion all (Select cast(h.PORDER as nvarchar(512)),h.PEDA,cast(h.IPORDER as nvarchar(512)),h.IEDA,saiki.lvl+1 as lvl from " + AppStartup.HikiTbl + " h, saiki where h.PORDER=saiki.koip and h.PEDA=saiki.koed))\r\n\r\n";
      // The root row is selected from dual, with an empty SEIBAN from MojiIns_Cast("").
      return "with saiki as ( select rownum as lvl,level+1 as kai,h.PORDER as oyapo,h.PEDA as oyaed,h.IPORDER as koip,h.IEDA as koed,lpad(" + LastBranchMark + ",(level+1)*3,' ') as tree,h.SEIBAN as usingseib from " + AppStartup.HikiTbl + " h\r\nstart with h.PORDER=" + QuoteValue(dPOrder) + " and PEDA=" + dEda.ToString() + "\r\nconnect by prior IPORDER=h.PORDER and prior IEDA=h.PEDA\r\nunion\r\nselect 0 as lvl,1 as kai," + MojiIns_Cast("") + ",0," + MojiIns_Cast(dPOrder) + "," + dEda.ToString() + "," + HorizontalBar + " as tree," + MojiIns_Cast("") + " from dual)\r\n\r\n";
    }

    /// <summary>
    /// The MSSQL form roots the walk at the SlipTbl row with the given PORDER, PEDA and KBAN
    /// (default 0). At each level it keeps only children whose slip KBAN equals the parent's kokb.
    /// If no slip matches, base is empty and the CTE yields no rows.
    /// </summary>
    public string MakeWithKuTreePOrder(string dPOrder, int dEda, int dKBAN = 0)
    {
      if (TextExtensions.isNull(dPOrder))
        return "";
      if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
        return "with base as \r\n(select  cast((row_number() over(order by SEIBAN)) as decimal(28,0)) as ROW,PORDER,PEDA,KBAN\r\n from " + AppStartup.SlipTbl + " where PORDER=" + QuoteValue(dPOrder) + " and PEDA=" + dEda.ToString() + " and KBAN=" + dKBAN.ToString() + "),\r\nsaiki as \r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku.ToString() + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl\r\n  ,1 as kai, cast('' as nvarchar(512)) as oyapo, 0 as oyaed, PORDER as koip, PEDA as koed,KBAN as kokb \r\n  ,cast(" + HorizontalBar + " as nvarchar(512)) as tree\r\n from base\r\n union all\r\n select cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku.ToString() + "-Len(cast( (row_number() over(order by h.IPORDER,h.IEDA)) as nvarchar(512)))) \r\n        + cast(row_number() over(order by h.IPORDER,h.IEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl\r\n    ,saiki.kai +1 as kai, cast(h.PORDER as nvarchar(512)) as oyapo, h.PEDA as oyaed, h.IPORDER as koip, h.IEDA as koed,s.KBAN as kokb\r\n    ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by h.IPORDER,h.IEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree\r\n from saiki," + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s\r\n where saiki.koip=h.PORDER and saiki.koed=h.PEDA and s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.KBAN=saiki.kokb)\r\n\r\n";
      // In this form dKBAN is not used, and the text equals MakeWithKuPOrder's.
      return "with saiki as ( select rownum as lvl,level+1 as kai,h.PORDER as oyapo,h.PEDA as oyaed,h.IPORDER as koip,h.IEDA as koed,lpad(" + LastBranchMark + ",(level+1)*3,' ') as tree,h.SEIBAN as usingseib from " + AppStartup.HikiTbl + " h\r\nstart with h.PORDER=" + QuoteValue(dPOrder) + " and PEDA=" + dEda.ToString() + "\r\nconnect by prior IPORDER=h.PORDER and prior IEDA=h.PEDA\r\nunion\r\nselect 0 as lvl,1 as kai," + MojiIns_Cast("") + ",0," + MojiIns_Cast(dPOrder) + "," + dEda.ToString() + "," + HorizontalBar + " as tree," + MojiIns_Cast("") + " from dual)\r\n\r\n";
    }

    /// <summary>
    /// Inlines a branch value as a bare integer when it parses as a long under the invariant
    /// culture; NumberStyles.Integer allows surrounding whitespace and a sign, so " 12" gives 12
    /// and "+5" gives 5. Any other text goes through QuoteValue.
    /// </summary>
    private string ToSqlNumber(string value)
    {
      long number;
      if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
        return number.ToString(CultureInfo.InvariantCulture);
      return QuoteValue(value);
    }
  }
}
