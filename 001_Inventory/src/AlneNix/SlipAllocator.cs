/*
 * Finds the stock-allocation rows that can serve a project line and books one instruction slip
 * against another slip or against a seiban record, splitting rows when quantities do not fit.
 * GetProjPOrderWhenNullOrFukusuuOfHiki fills a reader with candidate rows, choosing its query by
 * NextEda and DoSeiban and ranking the preferred rows first. HikiateOneSlip and HikiateS_Seiban
 * then move quantity into HVol on the target, post the changes and insert a new row with a fresh
 * HID for any part they cannot place. HikiateOneSlip also passes the seiban down through linked
 * detail rows via the recursive SetSeibanHikiZumiOnly and finally calls JoinHikiAll on every row
 * it touched.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.CSharp;
namespace AlneNix
{
    public partial class SlipAllocator
    {
        #region 各指示伝票を取り出す

        /// <summary>
        /// Returns false only when a required query fails. Data is cleared first, so a failed query
        /// leaves it empty rather than holding rows from an earlier call.
        /// </summary>
        public bool GetProjPOrderWhenNullOrFukusuuOfHiki(ProjectTable pd, ref QueryReader Data)
        {
            bool JF = true;
            ProjectTable ProjectSlip = new ProjectTable();
            ProjectTable MP = new ProjectTable();
            SlipRecord SlipData = new SlipRecord();
            TSlipRc SlipRc = default(TSlipRc);

            string SaikiStr = "";
            string OrderByClause = "";
            string SelectPrefix = "";
            string UnionPart = "";
            Data.Clear();
            // The delegate reads SelectPrefix, UnionPart and OrderByClause when it runs, not when
            // it is created. The DoSeiban 1 path therefore sees the values assigned further down,
            // while the DoSeiban 0 path sees the empty strings.
            System.Func<QueryReader, bool> NormalGet = delegate (QueryReader bAp)
                    {
                        bool JFret = true;
                        string SqlStr = "";
                        string SortStr = "";
                        // プロジェクト伝票を取り出す。
                        if (ProjectSlip.GetSQL("select CODE,PORDER,PEDA from " + AppGlobals.ProjTbl + " where " + Sql.MakeProjStr(pd.Seiban, pd.BEda, pd.NextEda)))
                        {
                            // Only a single real order is followed. An empty POrder or the
                            // cFukuSuuPOrder marker makes the delegate return false. If the
                            // project row itself is not found, JFret stays true and bAp is not
                            // queried.
                            if (TextExtensions.isNotNull(ProjectSlip.POrder) && ProjectSlip.POrder != AppGlobals.cFukuSuuPOrder)
                            {
                                // Reads the slip at branch 0 of the project's order so that its
                                // POrder, PEda and WCode can narrow the allocation rows.
                                if (!SlipData.GetSQL("select * from " + AppGlobals.SlipTbl + " where " + Sql.MakePOrderEKStr(ProjectSlip.POrder, ProjectSlip.PEda, 0)))
                                {
                                    JFret = false;
                                    return JFret;
                                }
                                SlipRc = SlipData.All;
                                SqlStr = "select * from " + AppGlobals.HikiTbl + " where " + Sql.MakePOrderECodeStr(SlipRc.POrder, SlipRc.PEda, pd.Code, "") + " and WCODE=" + Sql.MojiIns(SlipRc.WCode) + " and DOSEIBAN=" + pd.DoSeiban.ToString();
                                // For the statuses listed here, rows whose KVOL equals the old
                                // stored KVOL sort first. Otherwise rows matching the current KVol
                                // sort first, so an exact-quantity row comes out before the rest.
                                if (TextExtensions.In(pd.PStatus, new[] { 10, 102, 7, 72, 8, 82 }))
                                    SortStr = " order by (case when KVOL=" + Sql.KakkoF(pd.GetOldDcm("KVOL")) + " then 0 else 1 END)";
                                else
                                    SortStr = " order by (case when KVOL=" + Sql.KakkoF(pd.KVol) + " then 0 else 1 END)";
                                // For DoSeiban 1, the caller's union part is combined with this
                                // query under the WITH prefix and re-sorted by the caller's
                                // OrderByClause. The KVOL sort is dropped in that case.
                                if (TextExtensions.In(pd.DoSeiban, new[] { 1 }))
                                    SqlStr = SelectPrefix + " select h.* from (" + UnionPart + " union " + SqlStr + ") h " + OrderByClause;
                                else
                                    SqlStr = SqlStr + SortStr;
                                if (!bAp.GetSQL(SqlStr))
                                    JFret = false;
                            }
                            else
                                JFret = false;
                        }
                        return JFret;
                    };

            // NextEda 0 reads the link rows for the seiban and branch directly. They are returned
            // as HID 0 with HVOL exposed as KVOL, so callers read them like allocation rows.
            if (pd.NextEda == 0)
            {
                // ' ==================================================
                // ' 単品データ取り出し
                // ' 親子指示で、引き算がないなら単品データをそのまま返す。
                if (TextExtensions.isNotNull(pd.POrder))
                    OrderByClause = " order by (case when (PORDER=" + Sql.MojiIns(pd.POrder) + " and PEDA=" + pd.PEda.ToString() + ") then 0 else 1 end)";
                // When pd has an order, the link row for that exact POrder and PEda is ranked
                // first.
                if (!Data.GetSQL("select 0 as HID,PORDER,PEDA,HVOL as KVOL from " + AppGlobals.LnkPTbl + " where SEIBAN=" + Sql.MojiIns(pd.Seiban) + " and BEDA=" + pd.BEda.ToString() + OrderByClause))
                    JF = false;
            }
            else if (TextExtensions.In(pd.DoSeiban, new[] { 0 }))
            {
                // DoSeiban 0 uses only the project's own order; no union with other orders is
                // built.
                JF = NormalGet(Data);
            }
            else
            {
                // ' ==================================================
                // ' 単品データ取り出し

                // プロジェクト伝票を取り出す。

                if (!ProjectSlip.GetSQL("select CODE from " + AppGlobals.ProjTbl + " where " + Sql.MakeProjStr(pd.Seiban, pd.BEda, pd.NextEda)))
                {
                    // Without the project row there is no parent CODE for the union query, so the
                    // method stops here.
                    JF = false;
                    return JF;
                }

                // 直前の指示を取り出す。
                if (TextExtensions.isNotNull(pd.POrder))
                    OrderByClause = " order by (case when (h.SEIBAN=" + Sql.MojiIns(pd.Seiban) + " and h.BEDA=" + pd.BEda.ToString() + ") then 0 else 1 end),(case when (h.IPORDER=" + Sql.MojiIns(pd.POrder) + " and h.IEDA=" + pd.PEda.ToString() + ") then 0 else 1 end)";
                else if (TextExtensions.In(pd.DoSeiban, new[] { 1 }))
                    OrderByClause = " order by (case when (h.SEIBAN=" + Sql.MojiIns(pd.Seiban) + " and h.BEDA=" + pd.BEda.ToString() + ") then 0 else 1 end),(case when " + Sql.IsNull("h.IPORDER") + " then 0 else 1 end),(case when h.KVOL=" + Sql.KakkoF(pd.KVol) + " then 0 else 1 end)";
                else
                    OrderByClause = " order by (case when (h.SEIBAN=" + Sql.MojiIns(pd.Seiban) + " and h.BEDA=" + pd.BEda.ToString() + ") then 0 else 1 end),(case when h.KVOL=" + Sql.KakkoF(pd.KVol) + " then 0 else 1 end)";
                // Collects the other allocated orders on the same seiban, branch and code. These
                // are rows with RBAN 0, a listed status, positive KVOL, a non-null order and an
                // order or branch different from pd's own.
                if (MP.GetSQL("select PORDER,PEDA from " + AppGlobals.ProjTbl + " where SEIBAN=" + Sql.MojiIns(pd.Seiban) + " and BEDA=" + pd.BEda.ToString() + " and RBAN=0 and CODE=" + Sql.MojiIns(pd.Code) + " and PSTATUS in (1,12,10,102,11,112,55,552,6,62,7,72,77,772,-7,-72,8,82,88,882,-8,-82,9,92) and KVOL>0 and (" + AppGlobals.LL.NotEqOrNull("PORDER", Sql.MojiIns(pd.POrder)) + " or " + AppGlobals.LL.NotEqOrNull("PEDA", pd.PEda.ToString()) + ") and " + Sql.IsNotNull("PORDER")))
                {
                    // The do-while runs at least once because GetSQL succeeded. Each order becomes
                    // an (IPORDER, IEDA) test, and the tests are joined through Sql.PlusOr.
                    do
                        SaikiStr = Sql.PlusOr(SaikiStr) + "(h.IPORDER=" + Sql.MojiIns(MP.POrder) + " and h.IEDA=" + MP.PEda.ToString() + ")";
                    while (MP.Next());
                    if (TextExtensions.isNotNull(SaikiStr))
                    {
                        // With an order on pd, ranking becomes: pd's own order 0, other orders 1,
                        // and the orders collected above 2. So rows tied to sibling instructions
                        // come last.
                        if (TextExtensions.isNotNull(pd.POrder))
                            OrderByClause = " order by (case when (h.SEIBAN=" + Sql.MojiIns(pd.Seiban) + " and h.BEDA=" + pd.BEda.ToString() + ") then 0 else 1 end),(case when (h.IPORDER=" + Sql.MojiIns(pd.POrder) + " and h.IEDA=" + pd.PEda.ToString() + ") then 0 else (case when (" + SaikiStr + ") then 2 else 1 end) end)";
                        else
                            OrderByClause = OrderByClause + ",(case when (" + SaikiStr + ") then 3 else 2 end)";
                    }
                }

                // 直前の指示以外で、同じ品番の部材を取り出す。
                SelectPrefix = Sql.MakeWithKuSeib(pd.Seiban, pd.BEda.ToString(), true);
                // Picks rows of the same part code whose parent code and slip code both match the
                // project's CODE. It joins through the saiki set, which the query relies on
                // SelectPrefix to define.
                UnionPart = " select h.* from " + AppGlobals.HikiTbl + " h," + AppGlobals.SlipTbl + " s,saiki  where h.IPORDER=saiki.koip and h.IEDA=saiki.koed and s.PORDER=h.PORDER and s.PEDA=h.PEDA and h.CODE=" + Sql.MojiIns(pd.Code) + " and h.OYACODE = " + Sql.MojiIns(ProjectSlip.Code) + " and s.CODE=" + Sql.MojiIns(ProjectSlip.Code);

                // DoSeiban 1 runs the normal query unioned with the rows above. Any other non-zero
                // DoSeiban uses only the union part.
                if (TextExtensions.In(pd.DoSeiban, new[] { 1 }))
                    JF = NormalGet(Data);
                else
                {
                    if (!Data.GetSQL(SelectPrefix + UnionPart + OrderByClause))
                        JF = false;
                }
            }
            return JF;
        }
        #endregion
        #region 引当て作業
        /// <summary>
        /// 一つの指示を引き当てる
        /// </summary>
        /// <param name="hd"></param>
        /// <param name="oyaSlipRc"></param>
        /// <param name="hikiateSlip"></param>
        public void HikiateOneSlip(HikiTable hd, SlipRecord oyaSlipRc, SlipRecord hikiateSlip)
        {
            // A target slip with nothing left unallocated is skipped without touching hd.
            if (hikiateSlip.KVol0 - hikiateSlip.HVol == 0M)
                return;
            hd.iPOrder = hikiateSlip.POrder;
            hd.iEda = hikiateSlip.PEda;
            hd.Seiban = oyaSlipRc.Seiban;
            hd.BEda = oyaSlipRc.BEda;
            List<THikiRc> KuRowList = new List<THikiRc>();
            // DoSeiban 4 spreads the quantity over the seiban records linked to the target slip
            // instead of over the slip itself.
            if (hd.DoSeiban == 4)
            {
                //リンク指示伝票ファイルから親工事別情報ファイルを取り出す
                LinkTable LP = new LinkTable();
                SeibanRecord hikiOya = new SeibanRecord();
                decimal hikiateokori = hd.KVol;
                if (LP.GetSQL("select * from " + AppGlobals.LnkPTbl + " where " + Sql.MakePOrderEStr(hikiateSlip.POrder, hikiateSlip.PEda)))
                {
                    do
                    {
                        if (hikiOya.GetSQL("select * from " + AppGlobals.SeibTbl + " where SEIBAN=" + Sql.MojiIns(LP.Seiban) + " and BEDA=" + LP.BEda.ToString()))
                        {
                            decimal KotaeKoteiMiHiki = hikiOya.KVol - hikiOya.HVol;
                            // The amount Volume.Small returns is added to the record's HVol and
                            // removed from the remainder. Both therefore change by the same
                            // figure.
                            hikiOya.HVol += Volume.Small(KotaeKoteiMiHiki, hikiateokori);
                            hikiateokori -= Volume.Small(KotaeKoteiMiHiki, hikiateokori);
                            hikiOya.Post();
                        }
                    }
                    while (LP.Next() && hikiateokori > 0M);
                    // Any quantity the linked seibans could not take is cut off hd. It is inserted
                    // as a new row with no target order or seiban and a new HID, so it can be
                    // allocated later.
                    if (hikiateokori > 0M)
                    {
                        hd.KVol = hd.KVol - hikiateokori;
                        hd.KVol0 = hd.KVol;
                        THikiRc KuRow = hd.All;
                        KuRow.KVol = hikiateokori;
                        KuRow.KVol0 = KuRow.KVol;
                        KuRow.ClearIP();
                        KuRow.ClearSeib();
                        KuRow.HID = IdGenerator.GetMaxID(AppGlobals.HikiTbl);
                        hd.Insert(KuRow);
                        KuRowList.Add(KuRow);
                    }
                    // hd is posted only when link rows were found.
                    hd.Post();
                }
            }
            else
            {
                //未引き当ての工事別情報が未設定だったら、引当先の工事別情報を代入する。
                if (TextExtensions.isNull(hikiateSlip.Seiban))
                {
                    // The target slip inherits the parent's seiban only when it has none, so an
                    // existing seiban is never overwritten.
                    hikiateSlip.Seiban = oyaSlipRc.Seiban;
                    hikiateSlip.BEda = oyaSlipRc.BEda;
                }
                decimal hikiokori = hikiateSlip.KVol0 - hikiateSlip.HVol;
                //全部引当する抽出データの件数が、引当余りより小さい or等しいときはそのまま引当する。
                if (hd.KVol <= hikiokori)
                {
                    hikiateSlip.HVol = hikiateSlip.HVol + hd.KVol;
                }
                else
                {
                    //全部引当する抽出データの件数が、引当余りより大きいときは分割して分割された方は登録する。
                    THikiRc hikiRc = hd.All;
                    decimal zenkoskuu = hd.KVol;
                    hd.KVol = hikiokori;
                    hd.KVol0 = hd.KVol;
                    hikiateSlip.HVol = hikiateSlip.HVol + hikiokori;
                    hikiRc.ClearIP();
                    hikiRc.ClearSeib();
                    hikiRc.KVol = zenkoskuu - hd.KVol;
                    hikiRc.KVol0 = hikiRc.KVol;
                    hikiRc.HID = IdGenerator.GetMaxID(AppGlobals.HikiTbl);
                    hd.Insert(hikiRc);
                    KuRowList.Add(hikiRc);
                }
                // The slip is updated before the detail rows are read. They take
                // hikiateSlip.Seiban, which may have just been inherited.
                hikiateSlip.Update();
                hd.Post();
                //指示を引当たので、詳細指示にも工事別情報を代入する。
                {
                    HikiTable ShosaiHD = new HikiTable();
                    // Detail rows with DoSeiban 1 or 2 that already point to an order get the
                    // seiban. Each one is pushed further down its own chain before the whole set
                    // is posted once.
                    if (ShosaiHD.GetSQL("select * from " + AppGlobals.HikiTbl + " where " + Sql.MakePOrderEStr(hikiateSlip.POrder, hikiateSlip.PEda) + " and " + Sql.IsNotNull("IPORDER") + " and DOSEIBAN in(1,2)"))
                    {
                        do
                        {
                            ShosaiHD.Seiban = hikiateSlip.Seiban;
                            ShosaiHD.BEda = hikiateSlip.BEda;
                            SetSeibanHikiZumiOnly(ShosaiHD);
                        }
                        while (ShosaiHD.Next());
                        ShosaiHD.Post();
                    }
                }
            }

            // The row hd now holds is joined last, after any split-off rows.
            KuRowList.Add(hd.All);
            foreach (THikiRc KuRow in KuRowList)
            {
                JoinHikiAll(KuRow);
            }
        }
        /// <summary>工事別情報未設定の指示に、引当時に工事別情報を代入する </summary>
        public void SetSeibanHikiZumiOnly(HikiTable hd)
        {
            // Rows without a target order, or with DoSeiban 0, are left alone; this also ends the
            // recursion.
            if (TextExtensions.isNull(hd.iPOrder) || hd.DoSeiban == 0)
                return;
            SlipRecord SlipRc = new SlipRecord();
            // Only a target slip that still has no seiban is changed. Slips that already carry one
            // stop the descent.
            if (SlipRc.GetSQL("select * from " + AppGlobals.SlipTbl + " where " + Sql.MakePOrderEKStr(hd.iPOrder, hd.iEda, 0)) && TextExtensions.isNull(SlipRc.Seiban))
            {
                SlipRc.Seiban = hd.Seiban;
                SlipRc.BEda = hd.BEda;
                HikiTable KuData = new HikiTable();
                // Finds allocation rows under that slip that have a target order but no seiban.
                // Each gets the seiban and is followed down recursively. This method does not post
                // hd itself; the caller posts it after its loop.
                if (KuData.GetSQL("select * from " + AppGlobals.HikiTbl + " where " + Sql.MakePOrderEStr(SlipRc.POrder, SlipRc.PEda) + " and " + Sql.IsNull("SEIBAN") + " and " + Sql.IsNotNull("IPORDER")))
                {
                    do
                    {
                        KuData.Seiban = SlipRc.Seiban;
                        KuData.BEda = SlipRc.BEda;
                        SetSeibanHikiZumiOnly(KuData);
                    }
                    while (KuData.Next());
                    KuData.Post();
                }
                SlipRc.Post();
            }
        }
        /// <summary>
        /// 一つの指示を一つのＳ工事別情報から引当する
        /// </summary>
        /// <param name="hd"></param>
        /// <param name="oyaSlipData"></param>
        /// <param name="hikiateSSeib"></param>
        public void HikiateS_Seiban(HikiTable hd, SlipRecord oyaSlipData, SeibanRecord hikiateSSeib)
        {
            // A seiban with no open quantity (KVol not above HVol) takes nothing, and hd is left
            // unposted.
            if (hikiateSSeib.KVol - hikiateSSeib.HVol <= 0)
                return;
            decimal hikiateokori = hd.KVol;

            decimal zenkoHikiZumi_Seiban;
            zenkoHikiZumi_Seiban = 0;
            LinkTable LinkRc = new LinkTable();
            SlipRecord KobanRc = new SlipRecord();
            //リンク指示伝票ファイルから工程別情報ファイルを取り出す
            if (LinkRc.GetSQL("select * from " + AppGlobals.LnkPTbl + " where SEIBAN=" + Sql.MojiIns(hikiateSSeib.Seiban) + " and BEDA=" + hikiateSSeib.BEda.ToString()))
            {
                do
                {
                    //工程別情報ファイルから工程番号情報ファイルを取り出す。
                    if (KobanRc.GetSQL("select * from " + AppGlobals.SlipTbl + " where PORDER=" + Sql.MojiIns(LinkRc.POrder) + " and PEDA=" + LinkRc.PEda.ToString() + " and KBAN=0"))
                    {
                        //引当済み件数に引当済み欠品件数を加算する。
                        decimal 引当済み欠品件数 = Sql.GetDcm("select sum(KVOL) from " + AppGlobals.HikiTbl + " where IPORDER=" + Sql.MojiIns(KobanRc.POrder) + " and IEDA=" + KobanRc.PEda.ToString());
                        decimal 工程別情報引当て残り記号 = LinkRc.HVol - 引当済み欠品件数;
                        if (工程別情報引当て残り記号 > 0M)
                        {
                            hd.iPOrder = KobanRc.POrder;
                            hd.iEda = KobanRc.PEda;
                            hd.Seiban = oyaSlipData.Seiban;
                            hd.BEda = oyaSlipData.BEda;
                            // hd is cut to the free capacity. The cut amount stays in hikiateokori
                            // for the next link row.
                            if (hd.KVol > 工程別情報引当て残り記号)
                            {
                                hd.KVol = 工程別情報引当て残り記号;
                                hd.KVol0 = hd.KVol;
                            }
                            hikiateokori -= hd.KVol;
                            zenkoHikiZumi_Seiban = zenkoHikiZumi_Seiban + hd.KVol;
                            // Example: hd.KVol 10 and 6 free on the first link leave 6 here and a
                            // remainder of 4. That remainder then goes to the next link. If that
                            // link has 5 free, the remainder becomes 0, the loop ends and the
                            // seiban's HVol rises by 10.
                            if (hikiateokori > 0M)
                            {
                                THikiRc KuRow = hd.All;
                                // AddRow and Put copy the allocated values. hd is then reset to
                                // the unallocated remainder with no target order, no seiban and a
                                // new HID, ready for the next link row.
                                hd.AddRow();
                                hd.Put(KuRow);
                                hd.KVol = hikiateokori;
                                hd.KVol0 = hd.KVol;
                                hd.ClearIP();
                                hd.ClearSeib(true);
                                hd.HID = IdGenerator.GetMaxID(AppGlobals.HikiTbl);
                            }
                        }
                    }
                }
                while (LinkRc.Next() && hikiateokori > 0M);
            }
            // The seiban's HVol grows by the sum placed across all links, not by hd's original
            // KVol.
            hikiateSSeib.HVol = hikiateSSeib.HVol + zenkoHikiZumi_Seiban;
            hikiateSSeib.Update();
            hd.Post();
        }
        #endregion

        /// <summary>
        /// These fields are static, so every SlipAllocator shares the same instances for the life
        /// of the process.
        /// </summary>
        public static string cNull = "null";
        public static List<string> ClearedSlip = new List<string>();
        public static List<string> SeibHKuList = new List<string>();
        public static List<string> SeibZensuuHikiateSActAriList = new List<string>();

        /// <summary>
        /// Pairs the InLoop and DoMentKoItem flags; the constructor sets both.
        /// </summary>
        public struct MentSeibInLoop
        {
            public bool InLoop;
            public bool DoMentKoItem;
            public MentSeibInLoop(bool Loop, bool DoMentKo)
            {
                InLoop = Loop;
                DoMentKoItem = DoMentKo;
            }
        }

        /// <summary>
        /// Integer values 0 to 3 are fixed explicitly, so stored or compared numbers keep their
        /// meaning if members are reordered.
        /// </summary>
        public enum TKaijyoMode : int
        {
            All = 0,
            Successful = 1,
            Failed = 2,
            NoRelease = 3,
        }

        /// <summary>
        /// Holds a seiban together with two integer branch numbers.
        /// </summary>
        public struct TMentRc
        {
            public string Seiban;
            public int BranchEda;
            public int JobEda;
        }

        /// <summary>
        /// Integer values 0 to 2 are fixed explicitly, as with TKaijyoMode.
        /// </summary>
        public enum TSeibShoriMode : int
        {
            KeepRemainder = 0,
            CancelJitu = 1,
            Kakunin = 2,
        }
    }
}
