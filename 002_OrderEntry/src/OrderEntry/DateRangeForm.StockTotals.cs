/*
 * Runs stock-total maintenance as SQL UPDATE statements against the tables named in AppStartup,
 * and builds SQL subquery strings that convert prices by a rate. ResetStockTotals and
 * ClearOutgoingTotals each wrap their updates in one transaction, show the busy cursor, and roll
 * back if any statement fails. RecalcStockIn and RecalcStockOut build their SET clauses from
 * DisplaySettings.SonotaHanei and target either the current table or the previous-month rows. The
 * nested builder classes read form state through an Owner or Host reference that must be assigned
 * before use. ActionHolder recomputes SPRICE for selected TankTbl rows inside its own transaction.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Linq;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 月初測定モジュール
    /// </summary>
    public partial class DateRangeForm : BaseDockForm
    {
        public static Type SelfType = typeof(DateRangeForm);
        /// <summary>
        /// Evaluated once, when the type is initialised, from message 25378.
        /// </summary>
        static string Caption = MessageTranslator.TransMsg(25378);
        /// <summary>
        /// 倉庫データ、他の在庫杭へデータコピー実施
        /// </summary>
        private bool ResetStockTotals()
        {
            bool retcode = true;
            // Paired with MouseD in the finally block, so the cursor is restored on commit and on
            // rollback alike.
            Dialogs.MouseH();
            Database.BeginTrans(MessageTranslator.TransMsg(35063), false);
            try
            {
                //1.在庫数量計算開始--->在庫総数入=在庫
                retcode = 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.ZaikTbl + " Set SOUSUUIN=ZAIK");
                //1.金額計算開始
                retcode &= 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.ZaikTbl + " Set SOUKINGAKU=ZAIK*ASUMPRICE,SOUTUMIKINGAKU=ZAIK*ATUMIPRICE");
                //2.行に関する在庫をゼロ化する
                retcode &= 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.TankTbl + " Set SOUKINGAKU=0,SOUSUUIN=0");
                //3.時間の在庫をゼロに戻す
                retcode &= 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.JikaTbl + " Set DTSUM=0,DANSUU=0,SOUTIME=0,SOUSUUIN=0");
                // The results are combined with the non-short-circuit &=, so all four updates
                // still run after one fails. A negative result from any of them makes retcode
                // false, and throwing here sends that case into the catch block for rollback. A
                // result of 0 counts as success.
                if (!retcode) throw new InvalidOperationException(MessageTranslator.TransMsg(35063));
                // Commit happens only if every statement succeeded. A thrown exception skips this line
                // and rolls back instead, returning false.
                Database.EndTrans(MessageTranslator.TransMsg(35063));
            }
            catch (Exception err1)
            {
                // After a rollback the method returns false.
                retcode = false;
                // Receives both the failure thrown above and any exception raised by the SQL calls
                // themselves.
                Database.RBTrans(MessageTranslator.TransMsg(35063), err1);
            }
            finally
            {
                Dialogs.MouseD();
            }
            return retcode;
        }
        /// <summary>
        /// 倉庫データ、他の出庫総数
        /// </summary>
        private bool ClearOutgoingTotals()
        {
            bool retcode = true;
            Dialogs.MouseH();
            Database.BeginTrans(MessageTranslator.TransMsg(35064), false);
            try
            {
                retcode = 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.ZaikTbl + " Set SOUSUUOUT=0,SOUOUTKINGAKU=0");
                // BaikTbl is reset only when the Jyuchuu option is on; otherwise only ZaikTbl is
                // touched.
                if (AppStartup.Opt.Jyuchuu == true)
                {
                    retcode &= 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.BaikTbl + " Set SOUSUUOUT=0,SOUOUTKINGAKU=0");
                }
                if (!retcode) throw new InvalidOperationException(MessageTranslator.TransMsg(35064));
                Database.EndTrans(MessageTranslator.TransMsg(35064));
            }
            catch (Exception err1)
            {
                retcode = false;
                Database.RBTrans(MessageTranslator.TransMsg(35064), err1);
            }
            finally
            {
                Dialogs.MouseD();
            }
            return retcode;
        }

        /// <summary>
        /// 倉庫データ、他の在庫総数・在庫金額計算
        /// </summary>
        /// <param name="ia2">True:前月,False:当月</param>
        private bool RecalcStockIn(bool ia2)
        {
            string sNOW = "";
            string sZAIKTABLE = AppStartup.ZaikTbl;
            string sWHERE = "";
            // With ia2 false, sNOW stays empty and sWHERE is empty, so every row of ZaikTbl is
            // updated. With ia2 true, only ZOldTbl rows whose Y4MMDD equals the quoted GetZengetu
            // value are updated.
            if (ia2)
            {
                sNOW = Database.GetZengetu("", false);
                sZAIKTABLE = AppStartup.ZOldTbl;
                sWHERE = " where Y4MMDD=" + Database.MojiIns(sNOW);
            }
            //1.在庫数量計算開始--->在庫総数入=(-1Mの末の在庫+当月中の入)
            bool retcode;
            // MakeZengetuStr receives the chosen table and sNOW. Its result is wrapped in
            // parentheses below, so it can be a full expression or subquery.
            string sZAIK = Database.MakeZengetuStr("ZAIK", sZAIKTABLE, sNOW);
            string sATUMI = Database.MakeZengetuStr("ATUMIPRICE", sZAIKTABLE, sNOW);
            string sASUMI = Database.MakeZengetuStr("ASUMPRICE", sZAIKTABLE, sNOW);
            string strSQL = "";
            // When set, TMIN and TMOIN both count. Example: if the ZAIK expression gives 10, TMIN
            // 3, TMOIN 2, the ASUMI expression 4 and ASUMPRICE 5, then SOUSUUIN = 15 and
            // SOUKINGAKU = 10*4 + 3*5 + 2*5 = 65.
            if (DisplaySettings.SonotaHanei)  //新規加工こみ
            {
                strSQL = "SOUSUUIN=(" + sZAIK + ")+TMIN+TMOIN," +
                    "SOUKINGAKU=((" + sZAIK + ")*(" + sASUMI + "))+(TMIN*ASUMPRICE)+(TMOIN*ASUMPRICE)," +
                    "SOUTUMIKINGAKU=((" + sZAIK + ")*(" + sATUMI + "))+(TMIN*ATUMIPRICE)+(TMOIN*ATUMIPRICE)";
            }
            else
            {
                strSQL = "SOUSUUIN=(" + sZAIK + ")+TMIN      " +
                   ",SOUKINGAKU=((" + sZAIK + ")*(" + sASUMI + "))+(TMIN*ASUMPRICE)                  " +
                   ",SOUTUMIKINGAKU=((" + sZAIK + ")*(" + sATUMI + "))+(TMIN*ATUMIPRICE)";
            }
            retcode = 0 <= Database.ExeSQLNoInputDate("Update " + sZAIKTABLE + " Set " + strSQL + sWHERE);
            // On failure it returns before the JikaTbl and TankTbl resets. Otherwise those two
            // updates are joined with the single &, so both run and either negative result yields
            // false.
            if (retcode == false) return retcode;
            //2.行に関する在庫をゼロ化する
            retcode = 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.JikaTbl + " Set DTSUM=0,DANSUU=0,SOUTIME=0,SOUSUUIN=0")
                      & 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.TankTbl + " Set SOUKINGAKU=0,SOUSUUIN=0");
            return retcode;
        }
        /// <summary>
        /// 倉庫データ、在庫総数出荷
        /// </summary>
        /// <param name="ia2">True:前月,False:当月</param>
        private bool RecalcStockOut(bool ia2)
        {
            bool retcode;
            string sNOW = "";
            string sZAIKTABLE = AppStartup.ZaikTbl;
            string sWHERE = "";
            if (ia2)
            {
                sNOW = Database.GetZengetu("", false);
                sZAIKTABLE = AppStartup.ZOldTbl;
                sWHERE = " where Y4MMDD=" + Database.MojiIns(sNOW);
            }
            string strSQL;
            // All five out quantities are priced at ATUMIPRICE. Example: TMOUT 4, TMHIKI 1, TMOOUT
            // 0, TMOHIKI 0, TMKIGENOUT 2 and ATUMIPRICE 3 give SOUSUUOUT 7 and SOUOUTKINGAKU 21.
            if (DisplaySettings.SonotaHanei)  //新規加工こみ
            {
                strSQL = "SOUSUUOUT=TMOUT+TMHIKI+TMOOUT+TMOHIKI+TMKIGENOUT," +
                   "SOUOUTKINGAKU=(TMOUT*ATUMIPRICE)+(TMHIKI*ATUMIPRICE)+(TMOOUT*ATUMIPRICE)+(TMOHIKI*ATUMIPRICE)+(TMKIGENOUT*ATUMIPRICE)";
            }
            else
            {
                strSQL = "SOUSUUOUT=TMOUT+TMHIKI" +
                   ",SOUOUTKINGAKU=(TMOUT*ATUMIPRICE)+(TMHIKI*ATUMIPRICE)";
            }
            retcode = 0 <= Database.ExeSQLNoInputDate("Update " + sZAIKTABLE + " Set " + strSQL + sWHERE);
            if (retcode == false) return retcode;
            // Runs only after the stock update succeeded, and its result replaces retcode.
            if (AppStartup.Opt.Jyuchuu == true)
            {
                retcode = 0 <= Database.ExeSQLNoInputDate("Update " + AppStartup.BaikTbl + " Set SOUSUUOUT=0,SOUOUTKINGAKU=0");
            }
            return retcode;
        }

        /// <summary>
        /// 資源表の実績単価（換算率反映）を取得するSQL
        /// </summary>
        private sealed class ActualPriceQuery
        {
            /// <summary>
            /// When true, the raw SActTbl name is returned. When false, a parenthesised derived
            /// table with a CRATE-adjusted APRICE is returned instead.
            /// </summary>
            public bool UseSourceTable;

            internal string BuildSourceSql()
            {
                string strHantei = AppStartup.SActTbl;
                if (UseSourceTable == false)
                {
                    // A negative CRATE divides by its absolute value, zero leaves APRICE
                    // unchanged, and a positive CRATE multiplies. Example: APRICE 100 gives 25 for
                    // CRATE -4 and 200 for CRATE 2.
                    strHantei = "(SELECT PORDER,PEDA,KBAN,BUN,CODE,HOKAN,JITU0,AKUBU,VENDOR,FDATE,(Case When xs.CRATE<0 Then xs.APRICE/abs(xs.CRATE)\r\n" +
                    "                                                      When xs.CRATE=0 Then xs.APRICE\r\n" +
                    "                                                      When xs.CRATE>0 Then xs.APRICE*abs(xs.CRATE) End) As APRICE \r\n" +
                    "   From " + AppStartup.SActTbl + " xs) ";
                }
                return strHantei;
            }
        }

        /// <summary>
        /// 通貨レートを反映した単価を取得するSQL
        /// </summary>
        private sealed class PriceQueryBuilder
        {
            public DateRangeForm Owner;
            /// <summary>
            /// Appended inside the max(TDATE) subquery right after the CURRE match, so it must be
            /// empty or a valid continuation of that WHERE clause.
            /// </summary>
            public string PeriodFilter;

            internal string BuildPriceSql()
            {
                // The innermost level joins TankTbl to SectTbl on VENDOR=BUMO and uses
                // DefaultCurre when CURRE is null. The next level joins CurrTbl at the latest
                // TDATE for that currency and turns a null CRATES into 1. PRICE2 is PRICE when
                // COPE is null, PRICE*CRATES for "*" and PRICE/CRATES for "/"; any other COPE
                // gives null, since the CASE has no ELSE. Example: PRICE 50, CRATES 2 and COPE "/"
                // give 25.
                return "(Select tt2.*,(CASE WHEN " + Owner.Database.IsNull("tt2.COPE", false) + " THEN tt2.PRICE\r\n                    WHEN tt2.COPE=" + Owner.Database.MojiIns("*") + " THEN tt2.PRICE*tt2.CRATES\r\n                    WHEN tt2.COPE=" + Owner.Database.MojiIns("/") + " THEN tt2.PRICE/tt2.CRATES END) AS PRICE2\r\n" +
                       "   From (Select tt1.*,(CASE WHEN " + Owner.Database.IsNull0("xc.CRATES") + " THEN 1\r\n                           ELSE xc.CRATES END) AS CRATES\r\n" +
                       "                                                        ,xc.COPE\r\n" +
                       "          From (Select t1.*,xs.CURRE \r\n" +
                       "                  From " + AppStartup.TankTbl + " t1\r\n" +
                       "                LEFT OUTER JOIN (Select BUMO,(CASE WHEN " + Owner.Database.IsNull("CURRE", false) + " THEN " + Owner.Database.MojiIns_Cast(Owner.DisplaySettings.DefaultCurre) + "\r\n" +
                       "                                                   ELSE CURRE END) AS CURRE\r\n" +
                       "                                  From  " + AppStartup.SectTbl + ") xs\r\n" +
                       "                 ON t1.VENDOR=xs.BUMO) tt1\r\n" +
                       "        LEFT OUTER JOIN " + AppStartup.CurrTbl + " xc\r\n" +
                       "          ON tt1.CURRE=xc.CURRE and xc.TDATE=(select max(xc2.TDATE) from " + AppStartup.CurrTbl + " xc2 where xc2.CURRE=xc.CURRE " + PeriodFilter + ")) tt2)";
            }
        }

        /// <summary>
        /// 賃率実績表の単価（換算率反映）を取得するSQL
        /// </summary>
        [Serializable]
        private sealed class ActualRateQuery
        {
            public static Func<string, string> QuoteFunc;
            public static Func<string> TextProvider;
            public static readonly ActualRateQuery Instance = new ActualRateQuery();

            internal string Quote(string ave)
            {
                // Adds double quotes only, with no escaping: abc becomes "abc".
                return "\"" + ave + "\"";
            }

            internal string BuildRateSql()
            {
                // Divides by CRATE itself rather than its absolute value, so APRICE 100 with CRATE
                // -4 gives -25.
                return "(SELECT CODE,JITU0,AKUBU,FDATE,(Case When xr.CRATE<0 Then xr.APRICE/xr.CRATE\r\n" +
                       "                                               When xr.CRATE=0 Then xr.APRICE\r\n" +
                       "                                               When xr.CRATE>0 Then xr.APRICE*xr.CRATE End) As APRICE \r\n" +
                       "   From " + AppStartup.RActTbl + " xr) ";
            }
        }

        /// <summary>
        /// 特定品目の時価単価を更新
        /// </summary>
        private sealed class ActionHolder
        {
            public DateRangeForm Host;
            /// <summary>
            /// Set by STumiPriceSaisyuukei only when b is true; otherwise the previous values are
            /// kept.
            /// </summary>
            public bool HasErrors;
            public bool HasWarnings;

            internal void RefreshSellingPrice(bool b)
            {
                try
                {
                    Host.Database.BeginTrans(MessageTranslator.TransMsg(4786), false);
                    string strWhere, strSQL, sSql, strComa;
                    string strEX = ""; string strWhere0 = "";
                    Host.LayoutManager.GetSQLStr(TankForm.Instance, out strSQL, out sSql, out strComa);
                    // When the layout supplies a filter, the update is narrowed to the TankTbl
                    // TIDs it selects. strWhere0 from MakeWhereStrKouseiHyouji is then put in
                    // front of both UPDATE statements.
                    if (TextExtensions.isNotNull(strComa) == true)
                    {
                        strComa = TankForm.Instance.ActiveDh.MakeWhereStrKouseiHyouji(strComa, out strWhere0, true);
                        strEX = " and " + AppStartup.TankTbl + ".TID in (select t.TID " + sSql + " " + strComa + ")";
                    }
                    // Limits rows to codes found in both ItemTbl and HeadTbl with DOFUKUSUU=5,
                    // plus the optional TID filter.
                    strWhere = " where Exists(select i.CODE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where " + AppStartup.TankTbl + ".CODE=i.CODE and h.CODE=i.CODE and (DOFUKUSUU=5)" + strEX + ")";
                    Host.Database.ExeSQLNoInputDate(strWhere0 + "Update " + AppStartup.TankTbl + " Set SPRICE=0" + strWhere); // 時価更新単価を保持する一時列
                    // The recalculation runs between the zeroing and the averaging. Errors open
                    // the log view but do not stop the transaction from committing.
                    if (b == true)
                    {
                        AccountingFormatter Sqb = new AccountingFormatter(AppStartup.Network);
                        Sqb.STumiPriceSaisyuukei(false, false, null, out HasErrors, out HasWarnings);
                        if (HasErrors == true)
                        {
                            Host.LayoutManager.ShowErrLogVw(false);
                        }
                    }
                    // Sets SPRICE to the average STUMIPRICE of the ItemTbl rows with the same
                    // CODE. The results of both updates are not checked.
                    Host.Database.ExeSQLNoInputDate(strWhere0 + "update " + AppStartup.TankTbl + " Set SPRICE=(select AVG(STUMIPRICE) from " + AppStartup.ItemTbl + " i where i.CODE=" + AppStartup.TankTbl + ".CODE)" + strWhere);
                    Host.Database.EndTrans(MessageTranslator.TransMsg(4786));
                    // Reached only after a commit; a rollback skips the end message.
                    Host.Dialogs.MsgEnd(AppGlobals.EndMsg);
                }
                catch (Exception err1)
                {
                    // Any exception in the block, including one from BeginTrans, ends up here.
                    Host.Database.RBTransErr(MessageTranslator.TransMsg(4786), err1);
                }
            }
        }
    }
}
