/*
 * Applies stock movements to a stock table, one movement per method. Each Apply method of
 * StockChange works on shared fields: Request, Transfer, Shipment or Detail supply the movement,
 * and Category, Quantity, EffectiveQty, Amount, TotalAmount and AveragePrice hold intermediate
 * results between steps. Most methods load the stock row for a CODE and HOKAN into Stock, change
 * ZAIK, the TM counters and the prices, then Post. ApplyTransfer instead issues direct UPDATE
 * statements. Related tables receive HPRICE or APRICE from the stock row's ATUMIPRICE. TankSearch
 * builds and runs the SQL that looks up a tank ID. OyaCollector gathers the distinct parent part
 * codes of a code through the owner's parent-record iteration. TLockTimeOutResult lists the
 * outcomes of a table lock.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;


namespace AlneNix
{
    /// <summary>
    /// 「データ処理」共通処理
    /// </summary>
    public partial class StockLedger : DbControl
    {

        private sealed partial class StockChange
        {
            /// <summary>
            /// 入庫を在庫に反映します。
            /// </summary>
            internal void ApplyReceipt()
            {
                // The category derived from AKubu and AKubu2 decides every branch below.
                Category = DbControl.UL.GetAKubu(Request.AKubu, Request.AKubu2);
                Quantity = Request.Jitu0;
                // For category "G" the effective quantity is zero, so the average-price divisor
                // becomes just ZAIK. Quantity keeps Jitu0 for the branch where there is no stock
                // on hand.
                if (Category == "G")
                {
                    EffectiveQty = 0m;
                }
                else
                {
                    EffectiveQty = Quantity;
                }

                string stockSql = "select " + SelectPrefix + "CODE,HOKAN,ZAIK,ASUMPRICE,ATUMIPRICE,TMIN,TMOUT,TMOIN,TMOOUT,TMHIKI,TMOHIKI,INPUTDATE,INPUTUSER from " + StockTableName
                    + " where CODE=" + Owner.MojiIns(Request.Code)
                    + " and HOKAN=" + Owner.MojiIns(Request.Hokan)
                    + Owner.AndPlus(ExtraCondition);
                // Without a matching stock row the receipt changes nothing and returns at once.
                if (!Stock.GetSQL(stockSql, false))
                {
                    return;
                }

                bool matched = MatchPredicate(Request.POrder, Request.PEda, Request.KBan, Request.AKubu);
                // The non-short-circuit & still evaluates MatchPredicate. When KouteiType is 1 and
                // the request matches, Amount is the purchase amount alone. Otherwise the
                // processing amount from VMTime and Rate is added.
                if (Owner.NN.KouteiType == 1 & matched)
                {
                    Amount = DbControl.UL.CalcGaku(Request.KounyuuGaku, Request.CRate);
                }
                else
                {
                    Amount = DbControl.UL.CalcGaku(Request.KounyuuGaku, Request.CRate)
                        + DbControl.UL.CalcKakouGaku_New(Request.VMTime, 0m, Request.Rate, Request.CRate);
                }
                TotalAmount = Amount;

                // && binds tighter than ||, so this reads as (SonotaHanei and category "T") or
                // Level < 255.
                if (Owner.NN.SonotaHanei && Category == "T" || Level < 255)
                {
                    // Joins the HActTbl rows for the same POrder, PEda, Bun and WCode to their
                    // stock rows. Each detail row carries its current ATUMIPRICE.
                    string detailSql = "select z.ATUMIPRICE,h.CODE,h.HOKAN,JITU0,PORDER,PEDA,BUN,h.AKUBU,h.AKUBU2,h.FDATE,h.AID from " + AppGlobals.HActTbl + " h," + StockTableName + " z"
                        + " where PORDER=" + Owner.MojiIns(Request.POrder)
                        + " and PEDA=" + Request.PEda.ToString()
                        + " and BUN=" + Request.Bun.ToString()
                        + " and WCODE=" + Owner.MojiIns(Request.WCode)
                        + " and z.CODE=h.CODE and z.HOKAN=h.HOKAN"
                        + Owner.AndPlus(Owner.AddBetumei("z.", ExtraCondition));
                    if (Detail.GetSQL(detailSql, false))
                    {
                        do
                        {
                            // Each detail row adds ATumiPrice × Jitu0 to TotalAmount, for example
                            // 200 × 3 adds 600. This does not happen when the request matches and
                            // KoutHiki is 1, because the allocation total below is used instead.
                            if (!matched || Request.KoutHiki != 1)
                            {
                                TotalAmount += Detail.ATumiPrice * Detail.Jitu0;
                            }
                            DetailCategory = DbControl.UL.GetAKubu(Detail.AKubu, Detail.AKubu2);
                            // This means same category, or FDate between FromDate and ToDate.
                            // FDate is compared as a string, so dates must be in a format that
                            // sorts correctly as text.
                            if (Category == DetailCategory || string.Compare(Detail.FDate, FromDate) >= 0 && string.Compare(Detail.FDate, ToDate) <= 0)
                            {
                                HikiClause = "";
                                OutHikiClause = "";
                                // Exactly one of the two clauses is filled. Categories in
                                // SeikiHaneiSet add to TMHIKI and all others to TMOHIKI, while
                                // ZAIK is reduced in both cases.
                                if (TextExtensions.In(DetailCategory, AppGlobals.SeikiHaneiSet))
                                {
                                    HikiClause = ",TMHIKI=TMHIKI+" + Owner.KakkoF(Detail.Jitu0);
                                }
                                else
                                {
                                    OutHikiClause = ",TMOHIKI=TMOHIKI+" + Owner.KakkoF(Detail.Jitu0);
                                }
                                Owner.ExeSQL("update " + StockTableName + " set ZAIK=ZAIK-" + Owner.KakkoF(Detail.Jitu0) + HikiClause + OutHikiClause + Owner.SetInputDate(false)
                                    + " where CODE=" + Owner.MojiIns(Detail.Code)
                                    + " and HOKAN=" + Owner.MojiIns(Detail.Hokan)
                                    + Owner.AndPlus(ExtraCondition));
                                if (TextExtensions.In(DetailCategory, AppGlobals.SeikiHaneiSet)
                                    || Owner.NN.SonotaHanei && TextExtensions.In(DetailCategory, new string[] { "T", "Z", "G" }))
                                {
                                    // HPRICE is set from the ATUMIPRICE read by the detail query,
                                    // that is, the value from before this receipt recalculates
                                    // prices.
                                    Owner.ExeSQL("update " + AppGlobals.HActTbl + " set HPRICE=" + Owner.KakkoF(Detail.ATumiPrice) + Owner.SetInputDate(false)
                                        + " where AID=" + Detail.AID.ToString());
                                }
                            }
                        } while (Detail.Next());
                    }

                    if (matched && Request.KoutHiki == 1)
                    {
                        // Grouping by a.CODE yields one row per code, with the summed JITU0 ×
                        // ATUMIPRICE as HPRICE, the summed JITU, and the smallest KVOL.
                        string hikiSql = "Select Sum(JITU0*ATUMIPRICE) as HPRICE,Sum(JITU) as JITU,Min(h.KVOL) as KVOL from " + AppGlobals.HActTbl + " a," + StockTableName + " z ," + AppGlobals.HikiTbl + " h  \r\n"
                            + "where a.CODE=z.CODE and a.HOKAN=z.HOKAN and a.PORDER=" + Owner.MojiIns(Request.POrder)
                            + " and a.PEDA=" + Request.PEda.ToString() + "\r\n"
                            + " and h.HID =a.HID \r\n"
                            + Owner.AndPlus(Owner.AddBetumei("z.", ExtraCondition))
                            + "\r\ngroup by a.CODE";
                        if (Detail.GetSQL(hikiSql, false))
                        {
                            decimal hikiTotal = 0m;
                            do
                            {
                                // Each code's share is its HPRICE scaled by Request.Jitu over
                                // Detail.Jitu, then by Detail.KVol over Request.KVol. The shares
                                // are summed into TotalAmount.
                                decimal share = DbControl.UL.Waru0(Detail.HPrice * Request.Jitu, Detail.Jitu);
                                share = DbControl.UL.Waru0(share * Detail.KVol, Request.KVol);
                                hikiTotal += share;
                            } while (Detail.Next());
                            TotalAmount += hikiTotal;
                        }
                    }
                }

                // A request with KBan above zero stops here. The detail updates above are kept,
                // but the stock row is neither changed nor posted.
                if (Request.KBan > 0)
                {
                    return;
                }

                // Price recalculation runs for these cases: SeikiHaneiSet categories; "T", "Z" or
                // "G" when SonotaHanei is on; or a seiban or DoRirekiKo 1 request with category
                // "Q" when SonotaHaneiSeiban is on.
                if (TextExtensions.In(Category, AppGlobals.SeikiHaneiSet)
                    || (Owner.NN.SonotaHanei && TextExtensions.In(Category, new string[] { "T", "Z", "G" })
                        || (TextExtensions.In(Request.DoSeiban, AppGlobals.fbs_SeibanSet) || TextExtensions.In(Request.DoRirekiKo, new int[] { 1 }))
                            && (Owner.NN.SonotaHaneiSeiban && TextExtensions.In(Category, new string[] { "Q" }))))
                {
                    // With stock on hand the prices become weighted averages. For example, 10
                    // units at 100 plus a receipt amount of 800 for 5 units gives (1000 + 800) /
                    // 15 = 120 before OrgF45 rounding.
                    if (Stock.Zaik > 0m)
                    {
                        AveragePrice = DbControl.UL.Waru0(Stock.Zaik * Stock.ASumPrice + Amount, Stock.Zaik + EffectiveQty);
                        Stock.ASumPrice = DbControl.UL.OrgF45(AveragePrice, Owner.NN.PeriodHyoujiTanka, Owner.NN.G45);
                        TotalAmount = DbControl.UL.Waru0(Stock.Zaik * Stock.ATumiPrice + TotalAmount, Stock.Zaik + EffectiveQty);
                        Stock.ATumiPrice = DbControl.UL.OrgF45(TotalAmount, Owner.NN.PeriodHyoujiTanka, Owner.NN.G45);
                    }
                    else if (Stock.Zaik + Quantity > 0m)
                    {
                        AveragePrice = DbControl.UL.Waru0(Amount, EffectiveQty);
                        Stock.ASumPrice = DbControl.UL.OrgF45(AveragePrice, Owner.NN.PeriodHyoujiTanka, Owner.NN.G45);
                        Stock.ATumiPrice = DbControl.UL.Waru0(TotalAmount, Quantity);
                    }
                }

                // Categories "G" and "F" leave ZAIK and the in-counters unchanged. The row is
                // still posted, so any recalculated prices are saved.
                if (TextExtensions.NotIn(Category, new string[] { "G", "F" }))
                {
                    Stock.Zaik = Stock.Zaik + EffectiveQty;
                    if (TextExtensions.In(Category, AppGlobals.SeikiHaneiSet))
                    {
                        Stock.TMIn = Stock.TMIn + EffectiveQty;
                    }
                    else
                    {
                        Stock.TMOIn = Stock.TMOIn + EffectiveQty;
                    }
                }
                Stock.Post(true, false, true);
            }

            /// <summary>
            /// 出庫を在庫に反映します。
            /// </summary>
            internal void ApplyIssue()
            {
                Category = DbControl.UL.GetAKubu(Request.AKubu, Request.AKubu2);
                string stockSql = "select " + SelectPrefix + "CODE,HOKAN,ZAIK,ASUMPRICE,ATUMIPRICE,TMIN,TMOUT,TMOIN,TMOOUT,TMHIKI,TMOHIKI,INPUTDATE,INPUTUSER from " + StockTableName
                    + " where CODE=" + Owner.MojiIns(Request.Code)
                    + " and HOKAN=" + Owner.MojiIns(Request.Hokan)
                    + Owner.AndPlus(ExtraCondition);
                if (Stock.GetSQL(stockSql, false))
                {
                    // This runs before the decrement, so SActTbl rows with KBAN=0 receive the
                    // stock row's current ATUMIPRICE as APRICE.
                    if (Owner.NN.SonotaHanei && TextExtensions.In(Category, AppGlobals.ZaikOutKubuSetch))
                    {
                        Owner.ExeSQL("update " + AppGlobals.SActTbl + " set APRICE=" + Owner.KakkoF(Stock.ATumiPrice) + Owner.SetInputDate(false)
                            + " where PORDER=" + Owner.MojiIns(Request.POrder)
                            + " and PEDA=" + Request.PEda.ToString()
                            + " and BUN=" + Request.Bun.ToString()
                            + " and KBAN=0");
                    }
                    // Every issue lowers ZAIK and raises TMOOut by Jitu0, whatever its category,
                    // and no prices change. With no stock row found nothing happens.
                    Stock.Zaik = Stock.Zaik - Request.Jitu0;
                    Stock.TMOOut = Stock.TMOOut + Request.Jitu0;
                    Stock.Post(true, false, true);
                }
            }

            /// <summary>
            /// 保管場所間の移動を在庫に反映します。
            /// </summary>
            internal void ApplyTransfer()
            {
                // Destination prices are recalculated only when SokoHanei is on and the Kubu is
                // not "HC" or "ZC". In every other case PriceClause stays empty.
                if (Owner.NN.SokoHanei && TextExtensions.NotIn(Transfer.Kubu, new string[] { "HC", "ZC" }))
                {
                    Stock.GetSQL("Select ZAIK,ASUMPRICE,ATUMIPRICE,INPUTDATE,INPUTUSER from " + StockTableName
                        + " where CODE=" + Owner.MojiIns(Transfer.Code)
                        + " and HOKAN=" + Owner.MojiIns(Transfer.Hokan)
                        + Owner.AndPlus(ExtraCondition), false);
                    // If the destination would hold zero or less after the transfer, its prices
                    // are left alone.
                    if (Stock.Zaik + Transfer.Jitu0 <= 0m)
                    {
                        PriceClause = "";
                    }
                    else
                    {
                        // An empty or negative destination takes the incoming prices GetDcm(1) and
                        // GetDcm(2) as they are. Otherwise each price is a weighted average of the
                        // stock on hand and the incoming amount, with that amount passed through
                        // Gf45.
                        if (Stock.Zaik <= 0m)
                        {
                            AveragePrice = Transfer.GetDcm(1);
                            TotalAmount = Transfer.GetDcm(2);
                        }
                        else
                        {
                            AveragePrice = DbControl.UL.Waru0(Stock.Zaik * Stock.ASumPrice + DbControl.UL.Gf45(Transfer.Jitu0 * Transfer.GetDcm(1)), Stock.Zaik + Transfer.Jitu0);
                            TotalAmount = DbControl.UL.Waru0(Stock.Zaik * Stock.ATumiPrice + DbControl.UL.Gf45(Transfer.Jitu0 * Transfer.GetDcm(2)), Stock.Zaik + Transfer.Jitu0);
                        }
                        PriceClause = ",ASUMPRICE=" + Owner.KakkoF(AveragePrice) + ",ATUMIPRICE=" + Owner.KakkoF(TotalAmount);
                    }
                }
                else
                {
                    PriceClause = "";
                }

                // "HC" and "ZC" transfers skip the destination increment, but the source HOKAN
                // given by Moto is still reduced by the statement below.
                if (TextExtensions.NotIn(Transfer.Kubu, new string[] { "HC", "ZC" }))
                {
                    Owner.ExeSQL("update " + StockTableName + " set ZAIK=ZAIK+" + Owner.KakkoF(Transfer.Jitu0) + ",TMOIN=TMOIN+" + Owner.KakkoF(Transfer.Jitu0) + PriceClause + Owner.SetInputDate(false)
                        + " where CODE=" + Owner.MojiIns(Transfer.Code)
                        + " and HOKAN=" + Owner.MojiIns(Transfer.Hokan)
                        + Owner.AndPlus(ExtraCondition));
                }
                Owner.ExeSQL("update " + StockTableName + " set ZAIK=ZAIK-" + Owner.KakkoF(Transfer.Jitu0) + ",TMOOUT=TMOOUT+" + Owner.KakkoF(Transfer.Jitu0) + Owner.SetInputDate(false)
                    + " where CODE=" + Owner.MojiIns(Transfer.Code)
                    + " and HOKAN=" + Owner.MojiIns(Transfer.Moto)
                    + Owner.AndPlus(ExtraCondition));
                // The PActTbl row for the transfer receives HPRICE from GetDcm(2), and its KUBU is
                // rebuilt from "*" joined with the existing KUBU.
                Owner.ExeSQL("update " + AppGlobals.PActTbl + " set HPRICE=" + Owner.KakkoF(Transfer.GetDcm(2)) + ",KUBU=" + Owner.MojiIns("*") + Owner.SQL.Joint() + "KUBU" + Owner.SetInputDate(false)
                    + " where PORDER=" + Owner.MojiIns(Transfer.POrder)
                    + " and PEDA=" + Transfer.PEda.ToString()
                    + " and CODE=" + Owner.MojiIns(Transfer.Code)
                    + " and BUN=" + Transfer.Bun.ToString());
                // Remembers the code of the last processed transfer in the shared LastCode field.
                LastCode = Transfer.Code;
            }

            /// <summary>
            /// 引当を在庫に反映します。
            /// </summary>
            internal void ApplyHiki()
            {
                // Unlike the other methods, this one works on the current Detail row rather than
                // on Request.
                string stockSql = "select " + SelectPrefix + "CODE,HOKAN,ZAIK,ATUMIPRICE,TMOHIKI,TMHIKI,INPUTDATE,INPUTUSER from " + StockTableName
                    + " where CODE=" + Owner.MojiIns(Detail.Code)
                    + " and HOKAN=" + Owner.MojiIns(Detail.Hokan)
                    + Owner.AndPlus(ExtraCondition);
                if (Stock.GetSQL(stockSql, false))
                {
                    Stock.Zaik = Stock.Zaik - Detail.Jitu0;
                    Category = DbControl.UL.GetAKubu(Detail.AKubu, Detail.AKubu2);
                    // SeikiHaneiSet categories and "H" count toward TMHiki, and every other
                    // category toward TMOHiki. ZAIK falls in both cases.
                    if (TextExtensions.In(Category, TextExtensions.Concat(AppGlobals.SeikiHaneiSet, new string[] { "H" })))
                    {
                        Stock.TMHiki = Stock.TMHiki + Detail.Jitu0;
                    }
                    else
                    {
                        Stock.TMOHiki = Stock.TMOHiki + Detail.Jitu0;
                    }
                    // The allocation does not change prices, so HPRICE receives the stock row's
                    // existing ATumiPrice.
                    if (TextExtensions.In(Category, TextExtensions.Concat(AppGlobals.SeikiHaneiSet, new string[] { "H" })) || Owner.NN.SonotaHanei)
                    {
                        Owner.ExeSQL("update " + AppGlobals.HActTbl + " set HPRICE=" + Owner.KakkoF(Stock.ATumiPrice) + Owner.SetInputDate(false)
                            + " where AID=" + Detail.AID.ToString());
                    }
                    Stock.Post(true, false, true);
                }
            }

            /// <summary>
            /// 出荷を在庫に反映します。
            /// </summary>
            internal void ApplyShipment()
            {
                Category = DbControl.UL.GetAKubu(Shipment.AKubu, Shipment.AKubu2);
                Quantity = Shipment.Jitu0;
                string stockSql = "select " + SelectPrefix + "CODE,HOKAN,ZAIK,ATUMIPRICE,TMOUT,TMOOUT,TMIN,TMOIN,INPUTDATE,INPUTUSER from " + StockTableName
                    + " where CODE=" + Owner.MojiIns(Shipment.Code)
                    + " and HOKAN=" + Owner.MojiIns(Shipment.Hokan)
                    + Owner.AndPlus(ExtraCondition);
                if (Stock.GetSQL(stockSql, false))
                {
                    // Only categories in jZaikOutKubuSetch reduce ZAIK. jSeikiKubuSet decides
                    // whether TMOut or TMOOut grows.
                    if (TextExtensions.In(Category, AppGlobals.jZaikOutKubuSetch))
                    {
                        Stock.Zaik = Stock.Zaik - Quantity;
                        if (TextExtensions.In(Category, AppGlobals.jSeikiKubuSet))
                        {
                            Stock.TMOut = Stock.TMOut + Quantity;
                        }
                        else
                        {
                            Stock.TMOOut = Stock.TMOOut + Quantity;
                        }
                    }
                    // The row is posted for every category, and RActTbl's HPRICE is then set from
                    // ATumiPrice for the matching SORDER, SEDA and BUN.
                    Stock.Post(true, false, true);
                    Owner.ExeSQL("update " + AppGlobals.RActTbl + " set HPRICE=" + Owner.KakkoF(Stock.ATumiPrice) + Owner.SetInputDate(false)
                        + " where SORDER=" + Owner.MojiIns(Shipment.SOrder)
                        + " and SEDA=" + DbControl.UL.ConvS(Shipment.SEda, false)
                        + " and BUN=" + DbControl.UL.ConvS(Shipment.Bun, false));
                }
            }
        }

        /// <summary>
        /// The caller sets the fields before calling BuildTankSql and LoadTankId. Found holds the
        /// outcome of the last load.
        /// </summary>
        private sealed class TankSearch
        {
            public StockLedger Owner;
            public string BaseWhere;
            public string OrderClause;
            public string CommonFilter;
            public string FilterOne;
            public string FilterTwo;
            public string DefaultFilter;
            public bool Found;
            public TankRecordSet TankRecords;

            /// <summary>
            /// タンク検索の SQL文を作成します。
            /// </summary>
            internal string BuildTankSql(bool idOnly)
            {
                string sql;
                // The ID-only form applies BaseWhere and OrderClause only, without CommonFilter or
                // the other filters.
                if (idOnly)
                {
                    sql = "select t.TID from " + AppGlobals.TankTbl + " t " + Owner.PlusWhere(BaseWhere) + OrderClause;
                }
                else if (Owner.NN.SearchTankDateHouhou == 2)
                {
                    string first = "Select t.TID,t.VENDOR,t.VCODE,t.PRICE,t.TEMA,t.TDATE,t.TVOL from " + AppGlobals.TankTbl + " t," + AppGlobals.SectTbl + " s "
                        + Owner.PlusWhere(BaseWhere + Owner.AndPlus(CommonFilter) + Owner.AndPlus(FilterOne))
                        + " and t.VENDOR=s.BUMO and s.TANKSEARCHKU=0 ";
                    string second = "Select t.TID,t.VENDOR,t.VCODE,t.PRICE,t.TEMA,t.TDATE,t.TVOL from " + AppGlobals.TankTbl + " t," + AppGlobals.SectTbl + " s "
                        + Owner.PlusWhere(BaseWhere + Owner.AndPlus(CommonFilter) + Owner.AndPlus(FilterTwo))
                        + " and t.VENDOR=s.BUMO and s.TANKSEARCHKU=1";
                    sql = Owner.MakeUnionSQLStr("Union all", new string[] { first, second }, OrderClause);
                }
                else
                {
                    sql = "select t.TID from " + AppGlobals.TankTbl + " t "
                        + Owner.PlusWhere(BaseWhere + Owner.AndPlus(CommonFilter) + Owner.AndPlus(DefaultFilter))
                        + OrderClause;
                }
                return sql;
            }

            /// <summary>
            /// SQL文でタンクを読み込み、その ID を返します。
            /// </summary>
            internal int LoadTankId(string sql)
            {
                // TID is returned even when GetSQL fails, so the caller must check Found before
                // using the ID.
                Found = TankRecords.GetSQL(sql, false);
                return TankRecords.TID;
            }
        }

        private sealed class OyaCollector
        {
            public StockLedger Owner;
            public Func<string, bool> Filter;
            public List<string> Codes;

            /// <summary>
            /// 指定コードの親部品コードを収集します。
            /// </summary>
            internal bool CollectOyaCodes(string code)
            {
                bool found = false;
                TPrtsMemoryRc rc;
                // found becomes true when at least one parent record exists, even if Filter
                // rejects all of them. Codes receives each accepted parent code once, in
                // first-seen order.
                if (Owner.GetOyaPrtsRc(code, out rc))
                {
                    do
                    {
                        found = true;
                        if (!Filter(rc.Code) && !Codes.Contains(rc.Code))
                        {
                            Codes.Add(rc.Code);
                        }
                    } while (Owner.NextOyaPrtsRc(code, out rc));
                }
                return found;
            }
        }

        /// <summary>
        /// LockTableの結果を列挙したコードです。
        /// </summary>
        public enum TLockTimeOutResult
        {
            /// <summary>
            /// 成功
            /// </summary>
            Success = 0,
            /// <summary>
            /// エラー
            /// </summary>
            Err = 1,
            /// <summary>
            /// タイムアウト
            /// </summary>
            Timeout = 2
        }
    }
}
