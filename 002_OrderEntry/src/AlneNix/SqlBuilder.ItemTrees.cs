/*
 * Builds SQL text for recursive "with" clauses that walk item structures and order link chains,
 * plus an IN condition on AKUBU/AKUBU2. Each builder writes one form for MSSQL and another for
 * Oracle, chosen by AppStartup.LedgerDb.DBType, and returns only the "with ..." prefix for the
 * caller to follow with its own select. The tree builders give each row a lvl key made of
 * zero-padded row numbers joined by ':', plus a tree column drawn from the HorizontalBar,
 * BranchMark and LastBranchMark marks. The formatOptions field is created on first use by
 * whichever method needs it and then reused by later calls.
 */
using System;

namespace AlneNix
{
    public partial class SqlBuilder
    {
        /// <summary>区分条件文字列を作成する<br />
        /// 但し，使用する区分項目およびAはQuoteValue済みであること
        /// </summary>
        /// <param name="kubun">区分リストが一つの文字列</param>
        /// <param name="betumei">区分項目が別名の場合区分項目名の前に置く区分項目から見て別名かどうかの区別文字</param>
        /// <returns>区分条件文字列</returns>
        public string MakeAKubuJyokenStr(string kubun, string betumei)
        {
            // Stays empty when kubun yields no first value, so the caller gets "" and no condition
            // at all.
            string sRes ="";
            // A non-empty alias gets a dot so it can prefix the column names; for example "k"
            // gives "k.AKUBU", and with no alias the columns stay unqualified.
            if (TextExtensions.isNotNull(betumei))
            {
                betumei+="." ;
            }

            //A区分指定にAKUBU2条件を含める場合は，文字列をけずる
            int iwp = TextExtensions.Pos(kubun, "A", false);
            // A found "A" is cut out of the list together with one neighbouring separator. The A
            // case is handled instead by the AKUBU='A' and AKUBU2 branch of the final condition.
            if (iwp >= 0)
            {
                if ( iwp == 0)
                {
                    // At the start, the "A" and the character after it go; "A,B,C" becomes "B,C".
                    // Math.Min keeps a kubun of just "A" from overrunning, and it becomes "".
                    kubun = kubun.Remove(iwp, Math.Min(2, kubun.Length));
                }
                else
                {
                    // Elsewhere, the character before the "A" is removed with it. For "B,A,C", iwp
                    // is 2 and Remove(1,2) leaves "B,C".
                    kubun = kubun.Remove(iwp-1, 2);
                }
            }
            
            string wKubunStr;
            wKubunStr = "";

            // The trailing comma is dropped before the values are split off.
            kubun = Util.DelLastComma(kubun) ;

            string t;
            // CutStr takes the leading value out of kubun and shortens kubun by reference, which
            // is what lets the loop below end.
            t = Util.CutStr(ref kubun);
            if (TextExtensions.isNotNull(t))
            {
                wKubunStr = QuoteValue(t);
                // Each remaining value is quoted and appended until kubun is empty; "B,C" becomes
                // QuoteValue("B") + "," + QuoteValue("C").
                while (TextExtensions.isNotNull(kubun))
                {
                    t = Util.CutStr(ref kubun);
                    wKubunStr = wKubunStr + "," + QuoteValue(t);
                }

                wKubunStr = Util.KakkoChk(wKubunStr);

                // Worked case: kubun "A,B" with alias "k" yields (k.AKUBU in X or (k.AKUBU='A'
                // and(k.AKUBU2 in X))), where X is the quoted list holding only B. A row therefore
                // matches by AKUBU directly, or by AKUBU2 when AKUBU is A.
                sRes = "(" + betumei + "AKUBU in " + wKubunStr + " or (" + betumei + "AKUBU=" + QuoteValue("A") + " and(" + betumei + "AKUBU2 in " + wKubunStr + ")))";
            }
            return sRes;
        }

        /// <summary>"━"に当たるSqlを返します</summary>
        private string HorizontalBar { get { return QuoteValue("━"); } }
        /// <summary>"┣ "に当たるSqlを返します</summary>
        private string BranchMark { get { return QuoteValue("┣ "); } }
        /// <summary>"┗ "に当たるSqlを返します</summary>
        private string LastBranchMark { get { return QuoteValue("┗ "); } }


        /// <summary>
        /// 引数の品のツリーを構築する
        /// </summary>
        /// <param name="dCode">最上位の品目cd</param>
        /// <param name="SeibanOnly">製番展開のみの場合True</param>
        /// <param name="Opt">OPTの指定</param>
        /// <param name="dBumo">製番品目の部門の指定</param>
        /// <param name="dYuukDateS"></param>
        /// <param name="dYuukDateE"></param>
        /// <param name="ShowPrtsTreeAliveOnly">有効期間を含んでいる構成情報だけ表示する</param>
        /// <returns>ツリー一覧を求める疑似テーブル作成のwith文Sql</returns>
        public string MakeWithKuTreeCode(string dCode, bool SeibanOnly = false, string Opt = "",
                                        string dBumo = "", string dYuukDateS = "", string dYuukDateE = "", bool ShowPrtsTreeAliveOnly = false)
        {
            string sRes = "";    //戻り値用
            string sSeiban = ""; //製番追加のときに使用
            string sOpt = "";  //OPT使用のときに追加するSQL文用
            // Adds the head table h to FROM only when SeibanOnly is set; sOpt below supplies the
            // matching join.
            string sFromPrtsSeiban = "";

            // These joins bring head (hk), item (ik) and section (s) rows alongside each parts
            // row. Sort fields that use those aliases can then appear in ORDER BY. Both strings
            // are cleared later when the default order p.CODE,p.KCODE is used.
            string sJoinSeiban = "," + AppStartup.HeadTbl + " hk," + AppStartup.ItemTbl + " ik, " + AppStartup.SectTbl + " s";            
            string sWhereSeiban = " hk.CODE=p.KCODE "
                                + " and ik.CODE = hk.CODE and ik.BUMO = hk.MAINBUMO and s.BUMO = ik.VENDOR";

            string sWhereOnly = "";
            string sWhereAlive = "";
            // The department equal to AppGlobals.cnstBumo counts as no department, so no
            // department filter is built.
            if (dBumo == AppGlobals.cnstBumo)
            {
                dBumo = "";
            }
            // After normalising, "000000011" and "999999991" act as the unbounded start and end
            // values; they are compared exactly like empty dates.
            dYuukDateS = Util.SetYMD19S(dYuukDateS);
            dYuukDateE = Util.SetYMD19S(dYuukDateE);
            // When only currently valid rows are wanted and no bound was given, both bounds
            // collapse to today. The validity filter below then keeps rows whose range contains
            // today. This is skipped for SeibanOnly.
            if (ShowPrtsTreeAliveOnly && !SeibanOnly)
            {
                if (TextExtensions.isNull(dYuukDateS) || dYuukDateS == "000000011")
                {
                    if (TextExtensions.isNull(dYuukDateE) || dYuukDateE == "999999991")
                    {
                        dYuukDateS = AppGlobals.Today19S;
                        dYuukDateE = AppGlobals.Today19S;
                    }
                }
            }
            // Only parents whose head row has DOSEIBAN other than 0 are expanded.
            if (SeibanOnly)
            {
                sFromPrtsSeiban = "," + AppStartup.HeadTbl + " h";
                sOpt +=  " and p.CODE=h.CODE and h.DOSEIBAN<>0";
            }
            // OPT filter: rows whose OPT is null always pass. An Opt equal to AppGlobals.cnstOpt,
            // or an empty Opt, adds no filter.
            if (TextExtensions.isNotNull(Opt) && Opt != AppGlobals.cnstOpt)
            {
                if (Options.GetOptByChar)
                {
                    // Created lazily and kept in the field, so MakeWithKuCode and later calls
                    // reuse the same instance.
                    if(formatOptions==null)
                    {
                        formatOptions = new PartsSearcher(true);
                    }
                    // No connector is inserted between the IsNull term and MakeOptStr's text, so
                    // that text has to bring its own.
                    sOpt = sOpt + " and(" + IsNull("p.OPT") + formatOptions.MakeOptStr(Opt, "p") + ")";
                }
                else
                {
                    // Without per-character options, OPT must equal Opt exactly or be null.
                    sOpt = sOpt + " and(" + IsNull("p.OPT") + " or p.OPT=" + QuoteValue(Opt) + ")";
                }
            }
            //製番品目が指定されていたならばそれを使う
            string HeadPartsBumonDate = "";
            // HeadPartsBumonDate limits only the top item's own parts rows to dBumo or
            // Options.DefaultAllBumo, and leaves every other CODE unrestricted. It feeds the
            // sibling counts through sWhereOnly. sSeiban applies the same department rule in the
            // recursion, but only when the parent is the anchor row (kai=1).
            if (TextExtensions.isNotNull(dBumo))
            {
                HeadPartsBumonDate = " (CODE=" + QuoteValue(dCode) + " and BUMO in(" + QuoteValue(dBumo) + "," + QuoteValue(Options.DefaultAllBumo) + ")) "
                                        + "or (CODE<>" + QuoteValue(dCode) + ")";
                sSeiban = " and (((p.BUMO in(" + QuoteValue(dBumo) + "," + QuoteValue(Options.DefaultAllBumo) + ")) and (saiki.kai=1))"
                        + "or(saiki.kai>1))";
            }

            // Sort fields are kept only when their prefix before "." is an alias present in the
            // query. For example, "p.KCODE,x.NAME,ik.NAME" keeps "p.KCODE,ik.NAME", and RemoveLast
            // drops the trailing comma.
            string ordby_strs = "";
            if (TextExtensions.isNotNull(Options.SortFieldOfTreeView))
            {
                foreach (string str in TextExtensions.CommaTextToList( Options.SortFieldOfTreeView))
                {
                    // CutStr changes its ref argument, so it works on the copy s and leaves str
                    // whole for appending.
                    string s = str;
                    if (TextExtensions.In(Util.CutStr(".", ref s, false), new string[] { "hk", "ik", "s", "p" }))
                    {
                        ordby_strs += str + ",";
                    }
                }
                ordby_strs = TextExtensions.RemoveLast(ordby_strs);
            }

            // The validity filter is built only when at least one bound is explicit; a missing
            // bound is filled with the unbounded value.
            if ((TextExtensions.isNotNull(dYuukDateS) && (dYuukDateS != "000000011")) ||
               (TextExtensions.isNotNull(dYuukDateE) && (dYuukDateE != "999999991")))
            {
                if (TextExtensions.isNull(dYuukDateS))
                {
                    dYuukDateS = "000000011";
                }

                if (TextExtensions.isNull(dYuukDateE))
                {
                    dYuukDateE = "999999991";
                }
                // A parts row passes in one of three cases. First, both SDATE and EDATE are null.
                // Second, it has a normal range (either end null, or SDATE <= EDATE) that overlaps
                // [dYuukDateS, dYuukDateE], with a null EDATE counting as open-ended. Third, it
                // has a reversed range (SDATE > EDATE) where dYuukDateE >= SDATE or dYuukDateS <=
                // EDATE. With both bounds set to today, a normal row passes when SDATE <= today
                // and EDATE is today or later or null.
                sWhereAlive = "(\r\n"
                    + "  (" + IsNull("p.SDATE") + " and" + IsNull("p.EDATE") + ")\r\n"    //一つ目の条件　SDATEもEDATEもNull 
                    + "  or\r\n"
                    + "  (\r\n"                                                    //二つ目の条件　通常
                    + "    (" + IsNull("p.SDATE") + " or" + IsNull("p.EDATE") + " or(p.SDATE <= p.EDATE))\r\n"
                    + "    and(" + QuoteValue(dYuukDateE) + " >= p.SDATE)\r\n"
                    + "    and((" + QuoteValue(dYuukDateS) + " <= p.EDATE) or" + IsNull("p.EDATE") + ")\r\n"
                    + "  )\r\n"
                    + "  or\r\n"
                    + "  (\r\n"                                                    //三つ目の条件　SDATE,EDATEが逆転
                    + "    (" + IsNotNull("p.SDATE") + " and" + IsNotNull("p.EDATE") + " and(p.SDATE > p.EDATE)) \r\n"
                    + "     and((" + QuoteValue(dYuukDateE) + " >= p.SDATE) or(" + QuoteValue(dYuukDateS) + " <= p.EDATE))\r\n"
                    + "  ) \r\n"
                    + ")\r\n";

            }

            // sWhereOnly exists only when a department or validity part exists. It filters the
            // sibling-counting subqueries (prtsCount, RowNumTbl, RowNumMax), so the counts use the
            // same department and validity rules as the tree rows.
            if (TextExtensions.isNotNull(HeadPartsBumonDate) || TextExtensions.isNotNull(sWhereAlive))
            {
                sWhereOnly = Util.BetweenAddStr(" and ", HeadPartsBumonDate, sWhereAlive);
                sWhereOnly = SQL.PlusWhere(sWhereOnly);
            }

            // MSSQL form: "base" numbers the head rows for dCode, and "saiki" anchors on them.
            // Each recursive step joins parts rows p whose CODE equals the previous row's kocode,
            // with kai rising by one per level.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                string SeibanCount = "";
                string path_str;
                // Default case with no sort, department or validity: the row numbered 1 in
                // descending KCODE order gets LastBranchMark and all others get BranchMark. The
                // tree text is three spaces per parent level followed by the mark.
                if (TextExtensions.isNull(ordby_strs) && TextExtensions.isNull(dBumo) && TextExtensions.isNull(sWhereAlive))
                {
                    ordby_strs = "p.CODE,p.KCODE";
                    path_str = "cast(replicate('   ',saiki.kai)+(case row_number() over(order by p.CODE ,p.KCODE desc) when 1 then "
                                           + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree,\r\n";
                }
                else
                {
                    // Otherwise prtsCount counts parts rows per CODE, and the row whose row_number
                    // in ordby_strs order equals that count is drawn as the last branch. This
                    // branch uses N'┗ ' and N'┣ ' literals instead of the mark properties.
                    if (TextExtensions.isNull(ordby_strs))
                    {
                        ordby_strs = "p.CODE,p.KCODE";
                    }
                    SeibanCount = "prtsCount as (Select CODE,Count(*) as PCOUNT from " + AppStartup.PrtsTbl + " p " + sWhereOnly + " group by CODE),\r\n";
                    path_str = "cast(replicate('   ',saiki.kai)+(case when row_number() over(order by " + ordby_strs + ")"
                                           + " =(select PCOUNT from prtsCount where CODE=p.CODE) then N'┗ ' else N'┣ ' end) as nvarchar(512)) as tree,\r\n";
                }

                // With the default order, nothing needs the hk, ik or s columns, so those joins
                // and conditions are dropped. This also applies when the default order came from
                // the option setting itself.
                if(ordby_strs == "p.CODE,p.KCODE")
                { 
                    sJoinSeiban = "";
                    sWhereSeiban = "";
                }

                // lvl keys: an anchor gets its row number left-padded with '0' to
                // RowNumLenOyaForWithku digits. Each child appends ':' and its row number padded
                // to RowNumLenKoForWithku digits; with both lengths 3, the second child of the
                // first top item gets "001:002". The anchor's columns are cast to the same types
                // as the recursive member's, which MSSQL requires for a recursive union all.
                sRes = "with " + SeibanCount + "base as \r\n(select cast((row_number() over(order by CODE)) as decimal(28,0)) as ROW,CODE from " + AppStartup.HeadTbl
                    + " where CODE in (" + QuoteValue(dCode) + ")),\r\nsaiki as \r\n(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku.ToString() + "-Len(cast(base.ROW as nvarchar(512))))"
                    + "+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl,\r\ncast ('---' as nvarchar(512)) as oyalvl,\r\n1 as kai,\r\n0 as nokanri_prts,\r\ncast(1 "
                    + DecimalTypeSuffix(Options.PeriodSiyou) + "as SIYOU,\r\ncast(1 " + DecimalTypeSuffix(Options.PeriodSiyou) + "as SIYOUW,\r\ncast(1 "
                    + DecimalTypeSuffix(Options.PeriodSiyou) + "as SIYOUF,\r\ncast ('---' as nvarchar(512)) as SDATE,\r\ncast ('---' as nvarchar(512)) as EDATE,\r\n"
                    + "CODE as enditem,\r\ncast('' as nvarchar(512)) as oya  ,\r\nCODE as kocode,\r\ncast(" + HorizontalBar + " as nvarchar(512)) as tree,"
                    + "\r\ncast(" + AppStartup.LedgerDb.QuoteValue(dBumo) + " as nvarchar(512)) as BUMO,\r\n0 as KEDA\r\n"
                    + "from base\r\nunion all\r\nselect cast(saiki.lvl +':'+"
                    + "cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku.ToString() + "-Len(cast( (row_number() over(order by " + ordby_strs + ")) as nvarchar(512)))) \r\n"
                    + "+ cast(row_number() over(order by " + ordby_strs + ") as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl,\r\n"
                    + "saiki.lvl as oyalvl,\r\nsaiki.kai +1 as kai,\r\np.NOKANRI as nokanri_prts,\r\np.SIYOU,\r\np.SIYOUW,\r\np.SIYOUF,\r\n"
                    + "cast (p.SDATE as nvarchar(512)) as SDATE,\r\ncast (p.EDATE as nvarchar(512)) as EDATE,\r\nsaiki.enditem,\r\ncast(p.CODE as nvarchar(512)) "
                    + "as oya,\r\np.KCODE as kocode,\r\n" + path_str
                    + "cast(p.BUMO as nvarchar(512)) as BUMO,\r\n"
                    + "p.KEDA\r\n"
                    + "from saiki," + AppStartup.PrtsTbl + " p" + sFromPrtsSeiban + sJoinSeiban + "\r\nwhere saiki.kocode" + "=p.CODE" + sOpt + SQL.AndPlus(sWhereSeiban)
                    + sSeiban + SQL.AndPlus(sWhereAlive) + ")\r\n\r\n";
            }
            else if (AppStartup.LedgerDb.DBType == TDBType.OracleType)
            {
                // Oracle form: the same recursive saiki with an explicit column list. The anchor
                // rows come straight from the head table for dCode.
                string withdec_count_str = "";
                string withdec_rank_str = "";
                string select_str_1 = "";
                string select_str_2 = "";
                // Default case: a child's number is 1 plus the count of same-CODE siblings ordered
                // before it by KCODE, then BUMO, then KEDA, formatted 'FM000'. The branch mark
                // comes from counting siblings after it, where a result of 1 means none follow and
                // the row gets LastBranchMark. With children B, C and D, C gets "002", and since
                // one sibling follows, it gets BranchMark.
                if (TextExtensions.isNull(ordby_strs) && TextExtensions.isNull(dBumo) && TextExtensions.isNull(sWhereAlive))
                {                    
                    select_str_1 = "select saiki.lvl||':'||(to_char((select count(*) + 1 from " + AppStartup.PrtsTbl + " p3 "
                        + "where p.CODE=p3.CODE and ((p.KCODE>p3.KCODE) or (p.KCODE=p3.KCODE and p.BUMO>p3.BUMO) or (p.KCODE=p3.KCODE and p.BUMO=p3.BUMO and p.KEDA>p3.KEDA))),'FM000')) as LVL\r\n";

                    // lpad pads the mark on the left with full-width spaces to (kai+1)*2
                    // characters, so deeper rows are indented further.
                    select_str_2 = ",cast(lpad((case \r\n"
                        + "(select count(*) + 1 from " + AppStartup.PrtsTbl + " p3 where p.CODE=p3.CODE and ((p.KCODE<p3.KCODE) or (p.KCODE=p3.KCODE and p.BUMO<p3.BUMO) or (p.KCODE=p3.KCODE and p.BUMO=p3.BUMO and p.KEDA<p3.KEDA))) \r\n"
                    + "when 1 then "
                        + LastBranchMark + " else " + BranchMark + " end),(saiki.kai+1)*2,'　') as nvarchar2(512)) as TREE\r\n";
                }
                else
                {
                    // With an empty ordby_strs here (a department or validity filter is set), the
                    // order falls back to p.CODE,p.KCODE and the hk, ik and s joins are dropped. A
                    // non-empty sort keeps them.
                    if (TextExtensions.isNull(ordby_strs))
                    {
                        ordby_strs = "p.CODE,p.KCODE";
                        sJoinSeiban = "";
                        sWhereSeiban = "";
                    }

                    // Child number and last-branch test come from the RowNumTbl and RowNumMax
                    // helper tables, matched on CODE, KCODE, BUMO and KEDA. The row whose RN
                    // equals the CODE's MaxRN gets LastBranchMark.
                    select_str_1 = "select saiki.lvl||':'||(  to_char((select RN from RowNumTbl p3 "
                                + "where p.CODE = p3.CODE and p.KCODE = p3.KCODE and p.BUMO = p3.BUMO and p.KEDA = p3.KEDA), 'FM000')) as LVL\r\n";
                    select_str_2 = ",cast(lpad((case when\r\n"
                                + "                                       (select RN from RowNumTbl p3 where p.CODE = p3.CODE and p.KCODE = p3.KCODE and p.BUMO = p3.BUMO and p.KEDA = p3.KEDA)\r\n"
                                + "                                        =\r\n"
                                + "                                       (select MaxRN from RowNumMax p3 where p.CODE = p3.CODE)\r\n"
                                + "                                       then  " + LastBranchMark + " else " + BranchMark + " end) ,(saiki.kai + 1) * 2,'　') as nvarchar2(512)) as TREE\r\n";

                    // RowNumTbl gathers the distinct parts rows reachable from dCode through
                    // connect by and filtered by sWhereOnly. It numbers them per CODE in
                    // ordby_strs order, joining hk, ik and s when the sort needs them.
                    withdec_count_str = " RowNumTbl as \r\n(Select row_number() over(partition by p.CODE order by  " + ordby_strs + ") RN, p.CODE, p.KCODE, p.KEDA, p.BUMO\r\n"
                        + "           from(select distinct * from " + AppStartup.PrtsTbl + " p " + sWhereOnly + " start with CODE = " + QuoteValue(dCode) + " connect by prior KCODE = CODE) p\r\n"
                        + sJoinSeiban 
                        + "\r\n" + SQL.PlusWhere(sWhereSeiban) + "\r\n),\r\n";
                    // RowNumMax counts the filtered parts rows per CODE over the whole parts
                    // table.
                    withdec_rank_str = "RowNumMax as (Select CODE,Count(*) as MaxRN from " + AppStartup.PrtsTbl + " p " + sWhereOnly + " group by CODE) ,\r\n";
                }

                // The Oracle anchor numbers the head rows with rownum as 'FM000'. Unlike the MSSQL
                // anchor, it starts SIYOUF at 0 and SDATE/EDATE as empty strings, and it carries
                // an extra OYACODE column.
                sRes = " with \r\n"
                    + withdec_count_str
                    + withdec_rank_str                
                    + "saiki(LVL,OYALVL,KAI,NOKANRI_PRTS,SIYOU,SIYOUW,SIYOUF,SDATE,EDATE,ENDITEM,OYA,KOCODE,OYACODE,TREE,BUMO,KEDA) as(\r\n"
                    + " select \r\n"
                    + "  cast(to_char(rownum,'FM000') as nvarchar2(512)) as LVL\r\n"
                    + "   ,cast('---' as nvarchar2(512)) as OYALVL \r\n"
                    + "   ,cast(1 as numeric(18,0)) as KAI \r\n"
                    + "   ,cast(0 as numeric(18,0)) as NOKANRI_PRTS \r\n"
                    + "   ,cast(1 " + DecimalTypeSuffix(Options.PeriodSiyou) + " as SIYOU\r\n"
                    + "   ,cast(1 " + DecimalTypeSuffix(Options.PeriodSiyou) + " as SIYOUW\r\n"
                    + "   ,cast(0 " + DecimalTypeSuffix(Options.PeriodSiyou) + " as SIYOUF\r\n"
                    + "   ,cast('' as nvarchar2(512)) as SDATE \r\n"
                    + "   ,cast('' as nvarchar2(512)) as EDATE \r\n"
                    + ",CODE as ENDITEM \r\n"
                    + " ,cast('' as nvarchar2(512)) as OYA \r\n"
                    + " ,CODE as KOCODE \r\n"
                    + " ,CODE as OYACODE \r\n"
                    + " ,cast(" + HorizontalBar + " as nvarchar2(512)) as TREE \r\n"
                    + " ,cast(" + AppStartup.LedgerDb.QuoteValue(dBumo) + " as nvarchar2(512)) as BUMO \r\n"
                    + " ,0 as KEDA \r\n"
                    + " from " + AppStartup.HeadTbl + "\r\n"
                    + " where CODE in (" + QuoteValue(dCode) + ")\r\n"
                    + "union all \r\n"
                    + select_str_1
                    + ",saiki.lvl as OYALVL\r\n"
                    +",saiki.kai+1 as KAI\r\n"
                    +",p.NOKANRI as NOKANRI_PRTS\r\n"
                    +",p.SIYOU\r\n"
                    +",p.SIYOUW\r\n"
                    +",p.SIYOUF\r\n"
                    +",cast(p.SDATE as nvarchar2(512)) as SDATE \r\n"
                    +",cast(p.EDATE as nvarchar2(512)) as EDATE \r\n"
                    +",saiki.ENDITEM\r\n"
                    +",cast(p.CODE as nvarchar2(512)) as OYA\r\n"
                    +",p.KCODE as KOCODE\r\n"
                    + ",p.CODE as OYACODE\r\n"
                    + select_str_2
                    +",cast(p.BUMO as nvarchar2(512)) as BUMO\r\n"
                    +",p.KEDA\r\n"
                    + " from saiki , " + AppStartup.PrtsTbl + " p " + sFromPrtsSeiban + "\r\n"
                    + " where saiki.KOCODE=p.CODE" + sOpt + sSeiban + SQL.AndPlus(sWhereAlive)
                    + ")";
            }
            // Returns "" for any database type other than MSSQL or Oracle.
            return sRes;
        }

        /// <summary>構成品目を求める疑似テーブル作成のwith文Sql</summary>
        /// <param name="dCode">Kcodeを求めるコード</param>
        /// <param name="OnlySeiban">製番工程に関するもの（製番品）のみの平展開</param>
        /// <param name="dOpt">オプション指定文字列</param>
        /// <returns>with文Sql</returns>
        public string MakeWithKuCode(string dCode, bool OnlySeiban = true, string dOpt = "")
        {
            string sRes = "";
            string s_sb;
            string s_s1 = "";
            string s_s2 = "";
            string s_w2 = "";
            string sDOPT = "";
            // The check is on the child's head row (p.KCODE=h.CODE), so only children whose
            // DOSEIBAN is 1, 2 or 4 are kept.
            if (OnlySeiban)
            {
                s_sb = " and h.DOSEIBAN in(1,2,4) ";
            }
            else
            { s_sb = ""; }

            // MSSQL: the anchor is a FROM-less row holding dCode as kocode, with lvl 1 and
            // DOSEIBAN 2. Each step follows parts rows with NOKANRI=0 whose CODE is the previous
            // kocode, so lvl here is the depth.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // The opt column is added to both the anchor and the recursive member, but only
                // when dOpt is given, so their column counts always match.
                if (TextExtensions.isNotNull(dOpt))
                {
                    s_s1 = ",cast(" + QuoteValue(dOpt) + " as nvarchar(512)) as opt";
                    s_s2 = ",cast(p.OPT as nvarchar(512)) as opt";

                    if (Options.GetOptByChar)
                    {
                        if (formatOptions == null)
                        {
                            formatOptions = new PartsSearcher(true);
                        }
                        s_w2 = " and (" + IsNull("p.OPT") + formatOptions.MakeOptStr(dOpt, "p") + ")";
                    }
                    else
                    {
                        s_w2 = " and (p.OPT=" + QuoteValue(dOpt) + " or " + IsNull("p.OPT") + ")";
                    }
                }
                // The result is a flat list of every reachable code, each paired with its direct
                // parent in oyacode.
                sRes = "with saiki as (Select cast('' as nvarchar(512)) as oyacode,cast(" + QuoteValue(dCode) + " as nvarchar(512))"
                       + " as kocode" + s_s1 + ",1 as lvl,2 as DOSEIBAN\r\n"
                       + " union all \r\n"
                       + "Select cast(p.CODE as nvarchar(512)) as oyacode,"
                       + "cast(p.KCODE as nvarchar(512)) as kocode" + s_s2 + ",saiki.lvl+1 as lvl,h.DOSEIBAN from " + AppStartup.PrtsTbl + " p," + AppStartup.HeadTbl + " h, saiki \r\n"
                       + "where p.CODE=saiki.kocode " + s_w2 + " and p.NOKANRI=0 and p.KCODE=h.CODE " + s_sb + ") \r\n\r\n";
            }
            else
            {
                // All non-MSSQL types take the Oracle connect by form. s_s2 filters the starting
                // rows and s_w2 filters each further level. Without per-character options, the
                // starting rows need OPT equal to dOpt exactly, while deeper rows may also have a
                // null OPT.
                if (TextExtensions.isNotNull(dOpt))
                {
                    s_s1 = ",p.OPT as opt";
                    if (Options.GetOptByChar)
                    {
                        if (formatOptions == null)
                        {
                            formatOptions = new PartsSearcher(true);
                        }
                        s_s2 = " and (" + IsNull("p.OPT") + formatOptions.MakeOptStr(dOpt, "p") + ")";
                        s_w2 = " and (" + IsNull("p.OPT") + formatOptions.MakeOptStr(dOpt, "p") + ")";
                    }
                    else
                    {
                        s_s2 = " and p.OPT=" + QuoteValue(dOpt);
                        s_w2 = " and (p.OPT=" + QuoteValue(dOpt) + " or " + IsNull("p.OPT") + ")";
                    }
                    // The extra row for dCode gets a matching opt value, so both sides of the
                    // union have the same columns.
                    sDOPT = "," + MojiIns_Cast(dOpt);
                }
                // rownum here is the output row order, not the depth. The union adds a level-0 row
                // for dCode itself with an empty parent and DOSEIBAN 2, mirroring the MSSQL
                // anchor, and it also removes duplicate rows.
                sRes = "with saiki as(\r\nselect rownum as lvl,p.CODE as oyacode,p.KCODE as kocode" + s_s1 + ",h.DOSEIBAN from " + AppStartup.PrtsTbl + " p," + AppStartup.HeadTbl + " h where p.KCODE=h.CODE " + s_sb + "\r\n"
                       + "start with p.CODE=" + QuoteValue(dCode) + s_s2 + "\r\n"
                       + "connect by prior p.KCODE=p.CODE" + s_w2 + "\r\n"
                       + "union \r\n"
                       + "select 0 as levl," + MojiIns_Cast("") + "," + MojiIns_Cast(dCode) + sDOPT + ",2 as DOSEIBAN from dual)\r\n\r\n";
            }
            return sRes;
        }

        /// <summary>KCODEを含んだPORDERを上位を求めるwith文を返す</summary>
        /// <param name="dKCode">親を求めるコード</param>
        /// <returns></returns>
        public string MakeWithKuKCode(string dKCode)
        {
            string sRes = "";
            // Walks upward: the anchor puts dKCode in oyacode with lvl '1'. Each step finds parts
            // rows with NOKANRI=0 whose KCODE is the current oyacode, so oyacode climbs to the
            // parents. lvl grows like "1:001" with RowNumLenKoForWithku set to 3.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                sRes = "with saiki as (Select cast(" + QuoteValue(dKCode) + " as nvarchar(512)) as oyacode,cast('' as nvarchar(512)) as kocode"
                       + ", cast (1 as nvarchar(512)) as lvl\r\n"
                       + " union all \r\n"
                       + "Select cast(p.CODE as nvarchar(512)) as oyacode,"
                       + "cast(p.KCODE as nvarchar(512)) as kocode, "
                       + "cast(saiki.lvl +':'+"
                       + "cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku.ToString() + "-Len(cast( (row_number() over(order by "
                       + " p.CODE,p.KCODE)) as nvarchar(512)))) \r\n"
                       + " + cast(row_number() over(order by  p.CODE,p.KCODE) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl"
                       + " from " + AppStartup.PrtsTbl + " p, saiki where p.KCODE=saiki.oyacode and p.NOKANRI=0) \r\n\r\n";
            }
            else if (AppStartup.LedgerDb.DBType == TDBType.OracleType)
            {
                // Oracle walks up with start with KCODE=dKCode and connect by prior CODE=KCODE. It
                // adds a level-0 row with an empty kocode and dKCode as oyacode, and the result is
                // sorted by oyacode.
                sRes = "with saiki as(\r\nselect rownum as lvl,KCODE as kocode,CODE as oyacode from " + AppStartup.PrtsTbl
                            + "\r\n p start with KCODE=" + QuoteValue(dKCode) + "\r\nconnect by prior CODE=KCODE\r\nunion \r\n"
                            + "select 0 as lvl," + MojiIns_Cast("") + "," + MojiIns_Cast(dKCode) + " from dual\r\n"
                            + "order by oyacode\r\n"
                            + ")\r\n\r\n";
            }
            // Returns "" when the database type is neither MSSQL nor Oracle.
            return sRes;
        }

        /// <summary>枝番をSqlの値として返す</summary>
        private string EdaValue(string eda)
        {
            long value;
            // Branch numbers that parse as long are written unquoted in normalised form, so "007"
            // becomes 7 and " -3" becomes -3. Anything else, such as "A1", is quoted.
            if (long.TryParse(eda, out value))
            {
                return value.ToString();
            }
            return QuoteValue(eda);
        }

        /// <summary>製番系統の情報を返すwith文を作成する</summary>
        /// <param name="dSeib">求めたい製番</param>
        /// <param name="dEda">求めたい枝番</param>
        /// <param name="SameSeib">全て同一製番かどうか(True:同一製番)</param>
        /// <returns>製番系統の情報を返すwith文</returns>
        public string MakeWithKuSeib(string dSeib, string dEda, bool SameSeib = false)
        {
            // With no order number there is nothing to trace, so no with clause is returned.
            if (TextExtensions.isNull(dSeib))
            {
                return "";
            }
            dEda = dEda.Trim();
            string s_wb = "";
            string s_o = "";
            string s_w = "";
            string s_u = "";
            string s_euda = "";

            // A blank branch number after trimming leaves BEDA unfiltered.
            if (TextExtensions.isNotNull(dEda))
            {
                s_wb = " and BEDA=" + EdaValue(dEda) ;
                s_euda = " and h.BEDA=" + EdaValue(dEda) ;
            }

            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // SameSeib carries SEIBAN and BEDA from the starting link rows down the chain.
                // Each step must then keep the same SEIBAN and BEDA on the HikiTbl row.
                if (SameSeib)
                {
                    s_o = "SEIBAN,BEDA,";
                    s_w = "saiki.SEIBAN,saiki.BEDA,";
                    s_u = " and h.SEIBAN=saiki.SEIBAN and h.BEDA=saiki.BEDA";
                }
                // Start rows come from LnkPTbl for the order number, with oyapo and koip both set
                // to PORDER. Each step follows HikiTbl rows whose PORDER/PEDA equal the previous
                // koip/koed and moves on to their IPORDER/IEDA at lvl+1.
                return "with saiki as (Select " + s_o + "PORDER as oyapo,PEDA as oyaed,PORDER as koip,PEDA koed,1 as lvl from " + AppStartup.LnkPTbl
                      + "\r\nwhere SEIBAN=" + QuoteValue(dSeib) + s_wb + "\r\nunion all (Select " + s_w + "h.PORDER,h.PEDA,h.IPORDER,h.IEDA,saiki.lvl+1 as lvl from " + AppStartup.HikiTbl
                      + " h, saiki where h.PORDER=saiki.koip and h.PEDA=saiki.koed" + s_u + "))\r\n\r\n";
            }

            // In the Oracle form, SameSeib limits the HikiTbl rows to the requested SEIBAN and,
            // when given, BEDA.
            if (SameSeib)
            {
                s_o = "h.SEIBAN,h.BEDA,";
                s_u = " where h.SEIBAN=" + QuoteValue(dSeib) + s_euda;
            }

            // The chain starts at HikiTbl rows whose PORDER and PEDA appear in the link rows for
            // the order number. connect by follows IPORDER/IEDA to the next PORDER/PEDA, and lvl
            // is rownum, not depth.
            return "with saiki as ( select " + s_o + "h.PORDER as oyapo,h.PEDA as oyaed,h.IPORDER as koip,h.IEDA as koed,rownum as lvl from " + AppStartup.HikiTbl
                    + " h" + s_u
                    + "\r\nstart with PORDER in(select PORDER from " + AppStartup.LnkPTbl + " where SEIBAN=" + QuoteValue(dSeib) + s_wb + ") "
                    + "\r\nand PEDA in(select PEDA from " + AppStartup.LnkPTbl + " where SEIBAN=" + QuoteValue(dSeib) + s_wb + ") "
                    + "\r\nconnect by prior IPORDER=PORDER and prior IEDA=PEDA)\r\n\r\n";
        }


        /// <summary>
        /// 製番系統の情報を返すwith文を作成する
        /// </summary>
        /// <param name="dSeib">求めたい製番</param>
        /// <param name="dEda">求めたい枝番</param>
        /// <param name="WStr">製番系統帳票で、使用する部品表の要素</param>
        /// <param name="ViewSelectMode">専用で使用するのは、製番系統帳票で、製番台帳印刷の時で設計製番票で副製番を表示して印刷する時のみに使用している</param>
        /// <returns>製番系統の情報を返すwith文</returns>
        public string MakeWithKuTreeSeib(string dSeib, string dEda, string WStr = "", bool ViewSelectMode = false)
        {
            // With no order number, no WStr and no ViewSelectMode, nothing selects the starting
            // link rows, so "" is returned.
            if (TextExtensions.isNull(dSeib) && TextExtensions.isNull(WStr) && !ViewSelectMode)
            {
                return "";
            }
            string s_chh = "";
            string s_wb = "";

            string s_lwhere = "";

            // A caller-supplied WStr replaces the order-number condition completely, and dEda is
            // then ignored.
            if (TextExtensions.isNotNull(WStr))
            {
                s_lwhere = WStr;
            }
            else
            {
                dEda = dEda.Trim();
                if (TextExtensions.isNotNull(dEda))
                {
                    s_wb = " and p.BEDA=" + EdaValue(dEda);
                }
                // Default start: link rows for the order number, optionally narrowed to branch
                // dEda.
                s_lwhere = " p.SEIBAN=" + QuoteValue(dSeib) + s_wb + "\r\n";
            }

            /// 製番帳票専用
            if (ViewSelectMode)
            {
                // ViewSelectMode overrides both of the above and starts from every link row whose
                // SeibTbl entry has a null FDATE.
                s_chh = "," + AppStartup.SeibTbl + " b ";
                s_lwhere = " p.SEIBAN=b.SEIBAN and p.BEDA=b.BEDA and " + IsNull("b.FDATE") + "\r\n";
            }

            string sHead0 = "";
            string sHead1 = "";
            string sTail = "";
            // kokeda is added to both union halves only when an order number or WStr was given;
            // sTail names it in Oracle's column list.
            if (TextExtensions.isNotNull(dSeib) || TextExtensions.isNotNull(WStr))
            {
                sHead0 = " ,0 as kokeda\r\n";
                sHead1 = " ,h.KEDA as kokeda\r\n";
                sTail = ",kokeda";
            }

            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                // MSSQL: base numbers the starting link rows by SEIBAN. The anchor pads that
                // number for lvl and sets kai 1, kb 0 and usingvol HVOL. Each step joins HikiTbl h
                // on koip/koed and SlipTbl s on the same order, where s.KBAN must equal the
                // parent's kb, so the anchor's 0 picks KBAN 0 slips first.
                return "with base as \r\n(select  cast((row_number() over(order by p.SEIBAN)) as decimal(28,0)) as ROW,p.PORDER,p.PEDA,p.SEIBAN,p.BEDA,p.HVOL\r\n"
                    + " from " + AppStartup.LnkPTbl + " p" + s_chh + " where " + s_lwhere + "),\r\nsaiki as \r\n"
                    + "(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku.ToString() + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl\r\n"
                    + "  ,1 as kai, cast('' as nvarchar(512)) as oyapo, 0 as oyaed, PORDER as koip, PEDA as koed\r\n"
                    + " ,0 as kb\r\n"
                    + "  ,cast(" + HorizontalBar + " as nvarchar(512)) as tree, base.SEIBAN  as usingseib, base.BEDA  as usingbeda,base.HVOL as usingvol\r\n"
                    + sHead0
                    + " from base\r\n union all\r\n"
                    + " select cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku.ToString() + "-Len(cast( (row_number() over(order by h.IPORDER,h.IEDA)) as nvarchar(512)))) \r\n"
                    + "        + cast(row_number() over(order by h.IPORDER,h.IEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl\r\n"
                    + "    ,saiki.kai +1 as kai, cast(h.PORDER as nvarchar(512)) as oyapo, h.PEDA as oyaed, h.IPORDER as koip, h.IEDA as koed\r\n"
                    + "    ,s.KBAN as kb \r\n"
                    + "    ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by h.IPORDER,h.IEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree\r\n"
                    + "    ,saiki.usingseib\r\n"
                    + "    ,saiki.usingbeda\r\n"
                    + "    ,cast(saiki.usingvol*h.KVOL/s.KVOL " + DecimalTypeSuffix(AppStartup.Network.PeriodVol) + "as usingvol\r\n"
                    + sHead1
                    + " from saiki," + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s\r\n where "
                    + "saiki.koip=h.PORDER and saiki.koed=h.PEDA and h.PORDER=s.PORDER and h.PEDA=s.PEDA and saiki.kb=s.KBAN)\r\n\r\n";
            }

            // usingvol scales down the chain as parent usingvol * h.KVOL / s.KVOL, so 10 * 4 / 2
            // gives 20. The Oracle form marks every child with LastBranchMark, padded left to
            // (kai+1)*3 characters.
            return "with base(ROWNO,PORDER,PEDA,usingseib,usingbeda,usingvol) as \r\n(select ROW_NUMBER() over(order by p.SEIBAN,p.BEDA) as ROWNO,p.PORDER,p.PEDA,p.SEIBAN,p.BEDA,p.HVOL\r\n"
                     + " from " + AppStartup.LnkPTbl + " p " + s_chh + "\r\n where  " + s_lwhere + " )"
                     + "\r\n,saiki(lvl,kai,oyapo,oyaed,koip,koed,kokb,tree,usingseib,usingbeda,usingvol" + sTail + ") as (select \r\n cast((lpad(cast(base.ROWNO as varchar2(10))," 
                     + (AppGlobals.RowNumLenOyaForWithku+1).ToString() + "-Length(cast(base.ROWNO as varchar2(10))),'0')) as varchar2(10)) as lvl\r\n ,cast(1 as numeric(10,0)) as kai\r\n ,cast('' as varchar2(10)) as oyapo,0 as oyaed"
                     + "\r\n ,PORDER as koip, PEDA as koed\r\n"
                     + " ,0 as kokb\r\n"
                     + " ,cast(" + HorizontalBar + " as varchar2(10))as tree\r\n"
                     + " ,  usingseib \r\n ,  usingbeda \r\n ,  usingvol \r\n"
                     + sHead0
                     + "from base\r\n"
                     + "union all\r\n"
                     + "select \r\n s.lvl ||':'|| lpad(rownum," + (AppGlobals.RowNumLenKoForWithku+1).ToString() 
                     + "-length(cast(rownum as varchar2(10))),'0') as lvl\r\n ,cast((s.kai +1) as numeric(10,0)) as kai\r\n"
                     + " ,cast(h.PORDER as varchar2(" + Options.OrderLen.ToString() + ") )as oyaod,h.PEDA as oyaed\r\n"
                     + " ,h.IPORDER as koip, h.IEDA as koed\r\n"
                     + " ,sl.KBAN as kokb\r\n"
                     + " ,lpad(" + LastBranchMark + ", (s.kai+1)*3,' ') as tree\r\n"
                     + " ,s.usingseib\r\n"
                     + " ,s.usingbeda\r\n"
                     + " ,cast(s.usingvol*h.KVOL/sl.KVOL " + DecimalTypeSuffix(AppStartup.Network.PeriodVol)  +"as usingvol\r\n"
                     + sHead1
                     + "from saiki s\r\n"
                     + "inner join " + AppStartup.HikiTbl + " h on s.koip=h.PORDER and s.koed=h.PEDA\r\n"
                     + "inner join " + AppStartup.SlipTbl + " sl on h.PORDER=sl.PORDER and h.PEDA=sl.PEDA and s.kokb=sl.KBAN\r\n"
                     + ")\r\n\r\n";
        }


        /// <summary>製番系統の情報を返すwith文を作成する</summary>
        /// <param name="SameSeib">全て同一製番かどうか(True:同一製番)</param>
        /// <returns>製番系統の情報を返すwith文</returns>
        public string MakeWithKuTreeSeibAll(bool SameSeib = false)
        {
            // MSSQL: starts from the link rows of every order number whose SeibTbl row has HLEVEL
            // 1 or 3 and a null FDATE. It then follows HikiTbl from PORDER/PEDA to IPORDER/IEDA
            // and carries the starting order number in usingseib.
            if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
            {
                return "with base as \r\n(select  cast((row_number() over(order by SEIBAN)) as decimal(28,0)) as ROW,p.PORDER,p.PEDA,p.SEIBAN\r\n"
                    + " from " + AppStartup.LnkPTbl + " p where SEIBAN in (select s.SEIBAN from "
                    +  AppStartup.SeibTbl + " s where s.HLEVEL in(1,3) and " + IsNull("s.FDATE") + ")),\r\nsaiki as \r\n"
                    + "(select cast(replicate('0'," + AppGlobals.RowNumLenOyaForWithku.ToString() + "-Len(cast(base.ROW as nvarchar(512))))+cast(base.ROW as nvarchar(512)) as nvarchar(512)) as lvl\r\n"
                    + "  ,1 as kai, cast('' as nvarchar(512)) as oyapo, 0 as oyaed, PORDER as koip, PEDA as koed\r\n"
                    + "  ,cast(" + HorizontalBar + " as nvarchar(512)) as tree, base.SEIBAN  as usingseib\r\n"
                    + " from base\r\n union all\r\n"
                    + " select cast(saiki.lvl +':'+cast(replicate('0'," + AppGlobals.RowNumLenKoForWithku.ToString() + "-Len(cast( (row_number() over(order by h.IPORDER,h.IEDA)) as nvarchar(512)))) \r\n"
                    + "        + cast(row_number() over(order by h.IPORDER,h.IEDA) as nvarchar(512)) as nvarchar(512))as nvarchar(512)) as lvl\r\n"
                    + "    ,saiki.kai +1 as kai, cast(h.PORDER as nvarchar(512)) as oyapo, h.PEDA as oyaed, h.IPORDER as koip, h.IEDA as koed\r\n"
                    + "    ,cast(replicate('   ',saiki.kai)+(case row_number() over(order by h.IPORDER,h.IEDA desc) when 1 then " + LastBranchMark + " else " + BranchMark + " end) as nvarchar(512)) as tree\r\n"
                    + "    ,saiki.usingseib\r\n"
                    + " from saiki," + AppStartup.HikiTbl + " h\r\n where "
                    + "saiki.koip=h.PORDER and saiki.koed=h.PEDA)\r\n\r\n";
            }

            // Oracle: starts from the link rows joined to SeibTbl on SEIBAN and BEDA. Each child's
            // usingseib is taken from its own HikiTbl row's SEIBAN, and every child gets
            // LastBranchMark, indented to (kai+1)*3 characters.
            return "with base(ROWNO,PORDER,PEDA,usingseib) as \r\n(select ROW_NUMBER() over(order by s.SEIBAN,s.BEDA) as ROWNO,p.PORDER,p.PEDA,s.SEIBAN\r\n"
                     + " from " + AppStartup.SeibTbl + " s," + AppStartup.LnkPTbl + " p \r\n where s.SEIBAN=p.SEIBAN and s.BEDA=p.BEDA)"
                     + "\r\n,saiki(lvl,kai,oyapo,oyaed,koip,koed,tree,usingseib) as (select \r\n cast((lpad(cast(base.ROWNO as varchar2(10))," 
                     + (AppGlobals.RowNumLenOyaForWithku + 1).ToString() + "-Length(cast(base.ROWNO as varchar2(10))),'0')) as varchar2(10)) as lvl\r\n ,cast(1 as numeric(10,0)) as kai\r\n ,cast('' as varchar2(10)) as oyapo,0 as oyaed"
                     + "\r\n ,PORDER as koip, PEDA as koed\r\n"
                     + " ,cast(" + HorizontalBar + " as varchar2(10))as tree\r\n"
                     + " ,usingseib \r\n"
                     + "from base\r\n"
                     + "union all\r\n"
                     + "select \r\n s.lvl ||':'|| lpad(rownum," + (AppGlobals.RowNumLenKoForWithku + 1).ToString() 
                     + "-length(cast(rownum as varchar2(10))),'0') as lvl\r\n ,cast((s.kai +1) as numeric(10,0)) as kai\r\n"
                     + " ,cast(h.PORDER as varchar2(" + Options.OrderLen.ToString() + ") )as oyaod,h.PEDA as oyaed\r\n"
                     + " ,h.IPORDER as koip, h.IEDA as koed\r\n"
                     + " ,lpad(" + LastBranchMark + ", (s.kai+1)*3,' ') as tree\r\n"
                     + " ,h.SEIBAN\r\n"
                     + "from saiki s\r\n"
                     + "inner join " + AppStartup.HikiTbl + " h on s.koip=h.PORDER and s.koed=h.PEDA\r\n"
                     + ")\r\n\r\n";
        }


    }
}
