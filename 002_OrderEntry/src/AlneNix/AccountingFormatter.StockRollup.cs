/*
 * Recomputes the ATUMIPRICE unit value in the ZaikTbl or ZOldTbl table for one month, and builds
 * SQL strings that roll SeikTbl PV columns together. ATumiPriceSaisyuukei picks the table and date
 * range from CalcTougetuMode and settings. It then fills missing rows and zero prices and seeds
 * ATUMIPRICE from the prior period. Next it walks the HeadTbl OYAK levels from the highest one
 * below 255 down to 0, adding the cost of consumed components read back from ATUMIPRICE values
 * already written. Its updates run inside one Database transaction, which EndTrans closes or which
 * is handed to RBTransErr when an exception occurs. RecvSQL, ZaikSQL and BuildPvZeroSql only
 * return SQL text and execute nothing themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using AlneNix;

namespace AlneNix
{
    public partial class AccountingFormatter
    {
        #region  売上金額計算処理
        //***********************************************************************/
        //*　売上金額計算処理 
        //***********************************************************************/

        public void ATumiPriceSaisyuukei(string dKoumoku1, string dKoumoku2, bool NeedMsg, bool NeedEndMsg, ProgressStatusStrip Footer, out bool LogOpen, out bool SyuukeiOK,
                                         bool CalcTougetuMode = true, bool DoCalcProjOyak = false)
        {
            // SeikKey holds the per-level result set read in the level loop; it is created ahead
            // of the try so the finally block can free it.
            DataRowEditor SeikKey = new DataRowEditor();
            LogOpen = false;
            SyuukeiOK = false;

            //===ZaikTblでもつ月の履歴期間を求める
            string ZaikTbl;
            string StartZaikD;
            string EndZaikD;
            int kaisuu_c;
            int kaisuu;
            decimal m;
            string oldKisho = "";
            string SONOTA, KDSP1, KDSP2, KDEP1;
            string hActJitu, hJoin, selS, grpS, hokanW, haHokanW, grpH;
            PrtsTable tu;

            ZaikTbl = "";
            StartZaikD = "";
            EndZaikD = "";
            string oldW = "";
            string oldW1 = "";
            string zHokanW = "";
            // Current-month mode targets ZaikTbl with the current-month range; otherwise ZOldTbl
            // is targeted, whose rows are keyed by Y4MMDD, and oldW1 holds the previous-month
            // Y4MMDD condition.
            if (CalcTougetuMode)
            {
                ZaikTbl = AppStartup.ZaikTbl;
                StartZaikD = settings.TogetuStartDate;
                EndZaikD = settings.TogetuEndDate;
            }
            else
            {
                ZaikTbl = AppStartup.ZOldTbl;
                StartZaikD = settings.ZengetuStartDate;
                EndZaikD = settings.ZengetuEndDate;
                oldKisho = settings.ZengetuStartDate;
                // oldW1 is passed through AndPlus, PlusWhere or AddBetumei in most later
                // statements so they touch only the chosen month; it stays an empty string in
                // current-month mode.
                oldW1 = "Y4MMDD=" + Database.QuoteValue(Database.GetZengetu("")) + " ";
                Database.GetZengetu("");
            }

            // ZENKITOUKI is true only in previous-month mode with JituTankaH 3 when ToukiStartDate
            // compares greater than ZengetuEndDate; it then moves the start date to ZenkiStartDate
            // instead of ToukiStartDate.
            bool ZENKITOUKI = (!CalcTougetuMode) && settings.JituTankaH == 3 && settings.ToukiStartDate.CompareTo(settings.ZengetuEndDate) > 0;
            bool oldMode = false;
            // With JituTankaH 3 the range starts at a period start date rather than the month
            // start, so sales are accumulated from that date up to EndZaikD; oldKisho keeps that
            // date for the later GetZengetu(oldKisho, oldMode) lookups of the prior-period row.
            if (settings.JituTankaH == 3)
            {
                if (ZENKITOUKI)
                {
                    StartZaikD = settings.ZenkiStartDate;
                }
                else
                {
                    StartZaikD = settings.ToukiStartDate;
                }
                oldKisho = StartZaikD;
                // oldMode is true when ZOldTbl already holds at least one row for the Y4MMDD that
                // GetKisho returns for the start date; it is only passed on to GetZengetu.
                oldMode = 0 < Database.GetInt("Select Count(*) from " + AppStartup.ZOldTbl + " where Y4MMDD=" + Database.QuoteValue(Database.GetKisho(oldKisho)));
            }

            Calendar.MouseH();
            //===処理中であることを表示する
            if (NeedMsg)
            {
                AppStartup.Counter.Start(MessageTranslator.TransMsg(10209), 0);
                // Counts HeadTbl codes not marked OYAK 255 that have no PrtsTbl rows; when that is
                // zero, a second count looks for codes marked 255 that do have PrtsTbl rows. A
                // non-zero result from either makes OyakSetAll run before pricing, since the level
                // loop below selects codes by their OYAK value.
                kaisuu = Database.GetInt("Select Count(CODE) from " + AppStartup.HeadTbl + " h where " + Database.NotEqOrNull("OYAK", "255") + " and not Exists(Select p.CODE from " + AppStartup.PrtsTbl + " p where h.CODE=p.CODE)");
                if (kaisuu == 0)
                {
                    //----すべてOYAK=255になっている場合は救済
                    kaisuu = Database.GetInt("Select Count(CODE) from " + AppStartup.HeadTbl + " h where OYAK=" + 255 + " and Exists(Select p.CODE from " + AppStartup.PrtsTbl + " p where h.CODE=p.CODE)");
                }
                if (kaisuu != 0)
                {
                    OyakSetAll();
                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(2376));
                }
                // A cancel at this point returns before the transaction below is opened and before
                // any price is touched.
                if (AppStartup.Counter.Canceled)
                {
                    return;
                }
                if (DoCalcProjOyak)
                {
                    Database.CalcProjItemOyakLevel();
                }
            }
            AppStartup.Log.Write(1, dKoumoku2 + MessageTranslator.TransMsg(23981));
            try
            {
            // Every change from here to EndTrans belongs to one transaction; an exception anywhere
            // inside the try reaches the catch, which clears SyuukeiOK and passes the exception to
            // RBTransErr.
            Database.BeginTrans(MessageTranslator.TransMsg(35094));
                if (settings.SetATumiPriceCheck)
                {
                    tu = new PrtsTable();
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(10208), 0);
                    if (CalcTougetuMode)
                    {
                        //---当月データの場合、在庫表に存在しない商品を登録する。
                        kaisuu = Database.GetInt("Select Count(CODE) from " + AppStartup.ItemTbl + " i where not exists(select CODE from " + ZaikTbl + " z where z.CODE=i.CODE) and "+AppStartup.LedgerDb.NotEqOrNull("NOKANRI","9"));
                        if (kaisuu != 0)
                        {
                            // Inserts one row per ItemTbl CODE and HOKAN that has no matching row
                            // yet, skipping NOKANRI 9. Codes with HeadTbl DOFUKUSUU 0, 1 or 2 take
                            // HeadTbl MAINBUMO as GENKA, while 3, 4 or 5 take the ItemTbl BUMO,
                            // which is why two inserts are run; kaisuu collects both row counts
                            // for the log line.
                            kaisuu = Database.ExeSQL_for_InsertWithUserSql("Insert Into " + ZaikTbl + "(CODE,HOKAN,GENKA" + Database.DateUserStr() + ") Select i.CODE,i.HOKAN,h.MAINBUMO" + Database.DateUserVal() +
                                                         " from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i left join " + ZaikTbl + " z on i.CODE=z.CODE and i.HOKAN=z.HOKAN where " + Database.IsNull("z.CODE") +
                                                         "and i.CODE=h.CODE and h.DOFUKUSUU in(0,1,2) and "+ AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9") + " Group by i.CODE,i.HOKAN,h.MAINBUMO", true);
                            kaisuu += Database.ExeSQL_for_InsertWithUserSql("Insert Into " + ZaikTbl + "(CODE,HOKAN,GENKA" + Database.DateUserStr() + ") Select i.CODE,i.HOKAN,i.BUMO" + Database.DateUserVal() +
                                                          " from " + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i left join " + ZaikTbl + " z on i.CODE=z.CODE and i.HOKAN=z.HOKAN where " + Database.IsNull("z.CODE") +
                                                          "and i.CODE=h.CODE and h.DOFUKUSUU in(3,4,5) and "+ AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9") + " Group by i.CODE,i.HOKAN,i.BUMO", true);
                            AppStartup.Log.Write(1, dKoumoku2 + MessageTranslator.TransMsg(23982) + kaisuu);
                        }
                    }
                    else
                    {
                        // In previous-month mode the month must already have rows in ZOldTbl; when
                        // the count is 0, Err.Exit is called with a message.
                        if (Database.GetInt("Select Count ( * ) from " + ZaikTbl + Database.PlusWhere(oldW1)) == 0)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(36726));
                        }
                        if (ZENKITOUKI)
                        {
                            if (settings.ZenkiStartDate == "000000011")
                            {
                                AppStartup.Err.Pool(MessageTranslator.TransMsg(45965));
                            }
                            AppStartup.Err.Return();
                        }
                    }
                    // Counts rows at ASUMPRICE 0 whose CODE exists in ItemTbl; when any exist and
                    // either no message was requested or SetDefaultASumPrice is on, the two
                    // updates below fill them.
                    kaisuu = Database.GetInt("Select Count(CODE) from " + ZaikTbl + " where ASUMPRICE=0 and Exists(Select CODE from " + AppStartup.ItemTbl +
                                                      " where CODE=" + ZaikTbl + ".CODE)" + Database.AndPlus(oldW1));
                    if (kaisuu != 0)
                    {
                        if (!NeedMsg || (NeedMsg && settings.SetDefaultASumPrice))
                        {
                            // Sets ASUMPRICE to the average SSUMPRICE of the ItemTbl rows with the
                            // same CODE and HOKAN, only on rows still at 0.
                            Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ASUMPRICE=(Select avg(SSUMPRICE) from " + AppStartup.ItemTbl + " where CODE=" + ZaikTbl + ".CODE and HOKAN=" + ZaikTbl + ".HOKAN group by CODE,HOKAN)" +
                                                 "where Exists(Select CODE,HOKAN from " + AppStartup.ItemTbl + " where CODE=" + ZaikTbl + ".CODE and HOKAN=" + ZaikTbl + ".HOKAN) and ASUMPRICE=0"+
                                                 Database.AndPlus(oldW1));
                            // Runs after the per-HOKAN average, so rows it left at 0 fall back to
                            // the SSUMPRICE of the ItemTbl row whose BUMO equals the HeadTbl
                            // MAINBUMO; e.g. a row with no ItemTbl row for its HOKAN but a
                            // main-BUMO row priced 120 ends at 120.
                            Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ASUMPRICE=(Select i.SSUMPRICE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + ZaikTbl + ".CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO)" +
                                                 "where Exists(Select i.CODE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + ZaikTbl + ".CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO) and ASUMPRICE=0"+
                                                 Database.AndPlus(oldW1));
                            AppStartup.Log.Write(1, dKoumoku1 + MessageTranslator.TransMsg(23985) + kaisuu); //月次商品登録数量は
                        }
                    }

                    //---管理外商品を仮登録する
                    string insY4 = "";
                    string insY4Val = "";
                    // In previous-month mode the placeholder rows carry the previous-month Y4MMDD,
                    // so the oldW1 filters of later statements, including the delete that removes
                    // them, reach them.
                    if (!CalcTougetuMode)
                    {
                        insY4 = "Y4MMDD,";
                        insY4Val = Database.QuoteValue(Database.GetZengetu("")) + ",";
                    }
                    // Adds a placeholder row for each ItemTbl CODE and HOKAN with NOKANRI 9 that
                    // has no row yet, with -99999 in TMIN, TMOUT, TMOIN, TMOOUT and TMHIKI; the
                    // delete after the level loop removes rows carrying that value in all five
                    // columns, so these rows exist only while prices are computed.
                    Database.ExeSQL_for_InsertWithUserSql("Insert into " + ZaikTbl + "(" + insY4 + "CODE,HOKAN,TMIN,TMOUT,TMOIN,TMOOUT,TMHIKI" + Database.DateUserStr() + ") Select distinct " + insY4Val +
                                                 "CODE, HOKAN,-99999,-99999,-99999,-99999,-99999" + Database.DateUserVal() + " from " + AppStartup.ItemTbl +
                                                 " Where not Exists(Select CODE,HOKAN from " + ZaikTbl + " Where CODE=" + AppStartup.ItemTbl + ".CODE and HOKAN=" + AppStartup.ItemTbl + ".HOKAN) and NOKANRI=9", true);
                    // A cancel here calls Count_CancelExit and returns from inside the try, so the
                    // finally block still stops the counter, frees SeikKey and resets the cursor.
                    if (AppStartup.Counter.Canceled)
                    {
                        AppStartup.Counter.Count_CancelExit();
                        return;
                    }

                    //---商品に存在しない部品をチェック
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(10213), 0);
                    // Every PrtsTbl KCODE without an ItemTbl row is pooled as an error line; after
                    // the loop Err.Exit is called, LogOpen is set to true and the method returns
                    // before any ATUMIPRICE update.
                    if (tu.GetSQL("select distinct KCODE from " + AppStartup.PrtsTbl + " p where not exists (select i.CODE from " + AppStartup.ItemTbl + " i where i.CODE=p.KCODE)"))
                    {
                        do
                        {
                            AppStartup.Err.Pool(MessageTranslator.TransMsg(29812) + tu.KCode);
                        } while (tu.Next());
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(29806));
                        LogOpen = true;
                        return;
                    }
                    // When no such KCODE exists, LogOpen reports AppGlobals.LogWritten instead.
                    if (!LogOpen)
                    {
                        LogOpen = AppGlobals.LogWritten;
                    }
                    if (Footer != null)
                    {
                        Calendar.MsgF(Footer, MessageTranslator.TransMsg(2388));
                    }
                    tu.Free();
                }
                AppStartup.Counter.Count_CancelExit();
                AppStartup.Counter.Start(MessageTranslator.TransMsg(10215), 0);
                // Same two-step fill as for ASUMPRICE, now for ATUMIPRICE rows still at 0: the
                // average STUMIPRICE per CODE and HOKAN first, then the main-BUMO row's
                // STUMIPRICE. This runs whether or not SetATumiPriceCheck is on.
                Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ATUMIPRICE=(Select avg(STUMIPRICE) from " + AppStartup.ItemTbl + " where CODE=" + ZaikTbl + ".CODE and HOKAN=" + ZaikTbl + ".HOKAN group by CODE,HOKAN)"
                                        +"where Exists(Select CODE,HOKAN from " + AppStartup.ItemTbl + " where CODE=" + ZaikTbl + ".CODE and HOKAN=" + ZaikTbl + ".HOKAN) and ATUMIPRICE=0" + Database.AndPlus(oldW1));
                Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ATUMIPRICE=(Select i.STUMIPRICE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + ZaikTbl + ".CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO)"
                                        + "where Exists(Select i.CODE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=" + ZaikTbl + ".CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO) and ATUMIPRICE=0" + Database.AndPlus(oldW1));

                // SONOTA is the comma list of AKUBU values that later queries accept on SActTbl
                // rows; SonotaHanei appends 'T' and 'Z' to the list from
                // AppGlobals.SeikiHaneiKubu.
                SONOTA = AppGlobals.SeikiHaneiKubu;
                if (settings.SonotaHanei)
                {
                    SONOTA = SONOTA + "," + Database.QuoteValue("T") + "," + Database.QuoteValue("Z");
                }
                // With SonotaHaneiSeiban, rows with AKUBU 'Q' also qualify when DOSEIBAN is 1, 2
                // or 4 or DORIREKIKO is 1; KDSP1 is written for alias s and KDSP2 for alias hs.
                if (settings.SonotaHaneiSeiban)
                {
                    KDSP1 = " or (s.AKUBU=" + Database.QuoteValue("Q") + " and (s.DOSEIBAN in(1,2,4)  or s.DORIREKIKO=1 ))";
                    KDSP2 = " or (hs.AKUBU=" + Database.QuoteValue("Q") + " and (hs.DOSEIBAN in(1,2,4)  or hs.DORIREKIKO=1 ))";
                }
                else
                {
                    KDSP1 = "";
                    KDSP2 = "";
                }
                // oldW and zHokanW match the HOKAN of the row being updated; both are emptied for
                // JituTankaH 2 or 3 with SetSameItemSamePriceOnReCalc, so quantities and amounts
                // are pooled over every HOKAN of a CODE and its rows get one price.
                oldW = " and s.HOKAN=" + ZaikTbl + ".HOKAN";
                zHokanW = " and z.HOKAN=" + ZaikTbl + ".HOKAN";
                if (TextExtensions.In(settings.JituTankaH, new int[] { 2, 3 }) && settings.SetSameItemSamePriceOnReCalc)
                {
                    oldW = "";
                    zHokanW = "";
                }
                //==========更新を行う。
                //---Z（前期在庫表）から金額を計算する。
                if (TextExtensions.In(settings.JituTankaH, new int[] { 2, 3 }))
                {
                    //---更新SQL作成
                    string zMonthW = " and z.Y4MMDD=" + Database.QuoteValue(Database.GetZengetu(oldKisho, oldMode)) + " ";

                    // The prior-period value comes from the ZOldTbl rows whose Y4MMDD is
                    // GetZengetu(oldKisho, oldMode). In same-price mode the seed is the
                    // quantity-weighted ATUMIPRICE over all HOKAN, with the CASE giving 0 when
                    // Sum(ZAIK) is 0; quantities 2 and 3 at 100 and 150 give (200+450)/5 = 130.
                    if (settings.SetSameItemSamePriceOnReCalc)
                    {
                        Database.ExeSQL("Update " + ZaikTbl + " set ATUMIPRICE=(Select " + Database.SQL.Case("Sum(z.ZAIK)", new List<string>() { "When 0 Then 0" }, "else Sum(z.ATUMIPRICE*z.ZAIK)/Sum(z.ZAIK) end") +
                              "\r\nfrom " + AppStartup.ZOldTbl + " z where z.CODE=" + ZaikTbl + ".CODE" + Database.AndPlus(zMonthW) +
                              ")\r\n" + Database.SetInputDate() + " where exists(Select CODE from " + AppStartup.ZOldTbl + " z where z.CODE=" + ZaikTbl + ".CODE" + Database.AndPlus(zMonthW) +
                              ")\r\n" + Database.AndPlus(oldW1));
                    }
                    else
                    {
                        // Otherwise each row copies ATUMIPRICE from the ZOldTbl row with the same
                        // CODE and HOKAN; the EXISTS clause leaves rows without such a row at
                        // their current value.
                        Database.ExeSQL("Update " + ZaikTbl + " set ATUMIPRICE=(Select z.ATUMIPRICE\r\nfrom " + AppStartup.ZOldTbl + " z where z.CODE=" + ZaikTbl + ".CODE" + zHokanW + Database.AndPlus(zMonthW) +
                              ")\r\n" + Database.SetInputDate() + " where exists(Select CODE from " + AppStartup.ZOldTbl + " z where z.CODE=" + ZaikTbl + ".CODE" + zHokanW + Database.AndPlus(zMonthW) +
                              ")\r\n" + Database.AndPlus(oldW1));
                    }

                    // curWhere ties SActTbl rows to the updated CODE, and to its HOKAN unless oldW
                    // was emptied, with FDATE between StartZaikD and EndZaikD inclusive.
                    string curWhere = " s.CODE=" + ZaikTbl + ".CODE" + oldW + "\r\n" +
                            " and s.FDATE>= " + Database.QuoteValue(StartZaikD) + " and s.FDATE<=" + Database.QuoteValue(EndZaikD);
                    string wKubu2 = "";
                    if (settings.SonotaHanei)
                    {
                        wKubu2 = "," + Database.QuoteValue("G");
                    }
                    // selSActKubu decides which rows trigger the update and includes 'G' when
                    // SonotaHanei is on; selSActKubu0 is the same filter with that entry removed
                    // by string replace and is used for the quantity sum, so 'G' rows make a CODE
                    // eligible without adding to the divisor.
                    string selSActKubu = " and (s.AKUBU in(" + SONOTA + wKubu2 + ")" + KDSP1 + ")";
                    string selSActKubu0 = selSActKubu;
                    if (TextExtensions.isNotNull(wKubu2))
                    {
                        selSActKubu0 = selSActKubu.Replace(wKubu2, "");
                    }
                    // By default the row's own SOUKINGAKU is used; in same-price mode it becomes
                    // the sum over all rows of the CODE, in line with the HOKAN-free sums taken
                    // from ZOldTbl.
                    string sel_KinSS = "SOUKINGAKU";
                    if (settings.SetSameItemSamePriceOnReCalc)
                    {
                        string selZ = "";
                        if (!CalcTougetuMode)
                        {
                            selZ = " and z2." + oldW1;
                        }
                        sel_KinSS = "(Select Sum(SOUKINGAKU) from " + ZaikTbl + " z2 where z2.CODE=" + ZaikTbl + ".CODE" + selZ + ")";
                    }
                    // w5 is the divisor: qualifying SActTbl JITU0 within the range plus the
                    // prior-period ZAIK, each sum passed through NullFunc0.
                    string w5 = "(" + Database.NullFunc0("(Select Sum(JITU0) from " + AppStartup.SActTbl + " s where " + curWhere + selSActKubu0 + ")") + "+"
                                    + Database.NullFunc0("(Select Sum(z.ZAIK) from " + AppStartup.ZOldTbl + " z where z.CODE=" + ZaikTbl + ".CODE" + zHokanW + Database.AndPlus(zMonthW) + ")") + ")";
                    // New ATUMIPRICE = (amount - prior ASUMPRICE*ZAIK + prior ATUMIPRICE*ZAIK) /
                    // w5, applied only where a qualifying SActTbl row exists and w5 is above 0.
                    // SOUKINGAKU 1000, prior values 300 and 400, JITU0 8 and ZAIK 2 give
                    // (1000-300+400)/10 = 110; codes reached by the level loop are recomputed
                    // there with their component cost.
                    Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ATUMIPRICE=(((" + sel_KinSS
                                         + "-" + Database.NullFunc0("(Select Sum(z.ASUMPRICE*z.ZAIK) from " + AppStartup.ZOldTbl + " z where z.CODE=" + ZaikTbl + ".CODE" + zHokanW + Database.AndPlus(zMonthW) + ")") + ")"
                                         + "+" + Database.NullFunc0("(Select Sum(z.ATUMIPRICE*z.ZAIK) from " + AppStartup.ZOldTbl + " z where z.CODE=" + ZaikTbl + ".CODE" + zHokanW + Database.AndPlus(zMonthW) + ")") + ")/"
                                         + w5 + ") \r\nwhere exists(Select CODE from " + AppStartup.SActTbl + " s where " + curWhere + selSActKubu + "\r\n)\r\n" + Database.AndPlus(oldW1) + " and 0<" + w5);
                }
                else
                {
                    // For JituTankaH other than 2 or 3, each row copies ATUMIPRICE from the
                    // ZOldTbl row of the prior month with the same CODE and HOKAN; in
                    // previous-month mode that month is taken relative to oldKisho.
                    string wZengetu = Database.GetZengetu("", false);
                    if (!CalcTougetuMode)
                    {
                        wZengetu = Database.GetZengetu(oldKisho, false);
                    }
                    Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ATUMIPRICE=(select z.ATUMIPRICE from " + AppStartup.ZOldTbl + " z where Y4MMDD=" + Database.QuoteValue(wZengetu) + " and z.CODE=" + ZaikTbl + ".CODE and z.HOKAN=" + ZaikTbl + ".HOKAN) where Exists(select * from " + AppStartup.ZOldTbl + " z where Y4MMDD=" + Database.QuoteValue(wZengetu) + " and z.CODE=" + ZaikTbl + ".CODE and z.HOKAN=" + ZaikTbl + ".HOKAN)" + Database.AndPlus(oldW1));
                }
                //不稼働
                Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ATUMIPRICE=ASUMPRICE where CODE in (Select CODE from " + AppStartup.HeadTbl + " where OYAK="+255+")" + Database.AndPlus(oldW1));
                // After the prior-period copy, codes marked OYAK 255 have just been set to
                // ASUMPRICE. For JituTankaH other than 2 or 3, every row with qualifying SActTbl
                // activity in the range is also reset to ASUMPRICE, and rows the level loop
                // reaches are overwritten again there.
                if (TextExtensions.NotIn(settings.JituTankaH, new int[] { 2, 3 }))
                {
                    Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ATUMIPRICE=ASUMPRICE \r\nwhere exists(Select CODE from " + AppStartup.SActTbl + " s where s.CODE=" + ZaikTbl + ".CODE and s.HOKAN=" + ZaikTbl + ".HOKAN\r\n" +
                                " and s.FDATE>= " + Database.QuoteValue(StartZaikD) + " and s.FDATE<=" + Database.QuoteValue(EndZaikD) + " and (s.AKUBU in(" + SONOTA + ")" + KDSP1 + ")\r\n" +
                                ")\r\n" + Database.AndPlus(oldW1));
                }

                //ループする多層前から
                kaisuu_c = Database.GetInt("Select Max(OYAK) from " + AppStartup.HeadTbl + " where OYAK<" + 255);
                // hActJitu zeroes JITU0 for HActTbl rows whose WCODE is not 'NONE', and without
                // CalcATumiKubuHDetail also for AKUBU 'H' rows; those rows are the ones priced per
                // slip inside the loop. hJoin adds the BUN, WCODE and AKUBU rules that pair an
                // HActTbl row with an SActTbl row besides PORDER and PEDA.
                if (settings.CalcATumiKubuHDetail)
                {
                    hActJitu = "(case when WCODE<>" + Database.QuoteValue("NONE") + " then 0 else JITU0 end)";
                    hJoin = " and ((hh.BUN=hs.BUN and hh.WCODE=" + Database.QuoteValue("NONE") + ") or (hh.WCODE<>" + Database.QuoteValue("NONE") + "))";
                }
                else
                {
                    hActJitu = "(case when AKUBU=" + Database.QuoteValue("H") + " or WCODE<>" + Database.QuoteValue("NONE") + " then 0 else JITU0 end)";
                    hJoin = " and ((hh.BUN=hs.BUN and hh.WCODE=" + Database.QuoteValue("NONE") + " and (hh.AKUBU=hs.AKUBU or hh.AKUBU=" + Database.QuoteValue("C") + ")) or (hh.AKUBU=" + Database.QuoteValue("H") + ") or (hh.WCODE<>" + Database.QuoteValue("NONE") + "))";
                }
                // KDEP1 is a UNION ALL over HActTbl: rows with AKUBU other than 'A' carry hActJitu
                // as JITU0, while 'A' rows keep their JITU0 and have BUN reduced by
                // settings.AkaDefBun before hJoin compares BUN.
                KDEP1 = "(" + Database.MakeUnionSQLStr("union all", new string[] { "Select CODE,HOKAN," + hActJitu + " as JITU0,PORDER,PEDA,BUN,AKUBU,WCODE from " + AppStartup.HActTbl + " where " + AppStartup.LedgerDb.NotEqOrNull("AKUBU", Database.QuoteValue("A")),
                                                                              "Select CODE,HOKAN,JITU0,PORDER,PEDA,BUN-" + Database.ParenthesizeNumber(settings.AkaDefBun) + ",AKUBU,WCODE from " + AppStartup.HActTbl + " where AKUBU=" + Database.QuoteValue("A") }, "") + ")";
                selS = ",s.HOKAN,z.ASUMPRICE";
                grpS = ",s.HOKAN,z.ASUMPRICE";
                hokanW = "";
                haHokanW = " and s.HOKAN=ha.HOKAN";
                grpH = ",hs.HOKAN";
                // By default each level query groups per CODE and HOKAN. JituTankaH 2 or 3 with
                // same-price drops HOKAN everywhere and averages ASUMPRICE. JituTankaH 1 with
                // same-price drops HOKAN only from the component-cost subquery, so each HOKAN row
                // shares one pooled component cost.
                if (TextExtensions.In(settings.JituTankaH, new int[] { 2, 3 }) && settings.SetSameItemSamePriceOnReCalc)
                {
                    selS = ",Avg(z.ASUMPRICE) as ASUMPRICE";
                    grpS = "";
                    grpH = "";
                    haHokanW = "";
                }
                if (settings.JituTankaH == 1 && settings.SetSameItemSamePriceOnReCalc)
                {
                    grpH = "";
                    haHokanW = "";
                }
                // kaisuu starts at the highest OYAK below 255 and counts down to 0, so component
                // values read through hz.ATUMIPRICE include prices written at higher levels
                // earlier in the loop.
                kaisuu = kaisuu_c;

                for (; kaisuu >= 0; kaisuu--)
                {
                    string ss;
                    // For the current level, ss returns one row per qualifying CODE (and HOKAN
                    // unless pooled) with KBAN 0 in the range, also accepting 'A' rows whose
                    // AKUBU2 is in SONOTA. It yields the summed JITU0, HPRICE as component
                    // ATUMIPRICE times consumed JITU0 from KDEP1, and HPRICE_sum as HPRICE per
                    // unit; the HAVING clause drops groups whose JITU0 sum is 0 or NULL, so
                    // HPRICE_sum is not divided by zero.
                    ss = "Select s.CODE" + selS
                            + ",hd.DOFUKUSUU,cast(ha.HPRICE/sum(s.JITU0)" + Database.DecimalTypeSuffix(settings.PeriodTanka) + " as HPRICE_sum "
                            + ",sum(s.JITU0) as JITU0"
                            + ",ha.HPRICE as HPRICE "
                            + " from " + AppStartup.SActTbl + " s," + ZaikTbl + " z," + AppStartup.HeadTbl + " hd"
                            + ",(Select hs.CODE" + grpH + ",sum(hz.ATUMIPRICE*hh.JITU0) as HPRICE"
                            + " from " + KDEP1 + " hh,"+AppStartup.SActTbl+" hs,"+ZaikTbl+" hz "
                            + " where hh.PORDER=hs.PORDER and hh.PEDA=hs.PEDA and hs.KBAN=0" + hJoin
                            + " and hs.FDATE>= " + Database.QuoteValue(StartZaikD) + " and hs.FDATE<=" + Database.QuoteValue(EndZaikD) + " and (hs.AKUBU in(" + SONOTA + ")" + KDSP2
                            + ")" + Database.AndPlus(Database.AddBetumei("hz.",oldW1))+" and hh.CODE=hz.CODE and hh.HOKAN=hz.HOKAN"
                            + " Group by hs.CODE" + grpH + ") ha "
                            + " where s.CODE=ha.CODE" + haHokanW
                            + " and s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.CODE=hd.CODE and hd.OYAK=" + kaisuu + Database.AndPlus(Database.AddBetumei("z.",oldW1))
                            + " and s.FDATE>= " + Database.QuoteValue(StartZaikD) + " and s.FDATE<=" + Database.QuoteValue(EndZaikD) + " and s.KBAN=0"
                            + " and (s.AKUBU in(" + SONOTA + ")or(s.AKUBU=" + Database.QuoteValue("A") + " and s.AKUBU2 in(" + SONOTA + "))" + KDSP1 + ")"
                            + " Group by s.CODE" + grpS + ",hd.DOFUKUSUU,ha.HPRICE"
                            + " having " + Database.NotEqOrNull("sum(s.JITU0)", "0");
                    if (SeikKey.GetSQL(ss))
                    {
                        //==========CODE、数量、金額を取得する。
                        AppStartup.Counter.Start(MessageTranslator.TransMsg(10215), SeikKey.RecordCount);
                        AppStartup.Counter.CMsg3("Level" + kaisuu);
                        do
                        {
                            AppStartup.Counter.Count_CancelExit();
                            AppStartup.Counter.CMsg1(SeikKey.Code);

                            //---売上分数量Hと金額を求める.
                            decimal HPrice = SeikKey.HPrice;
                            string selMain;
                            // selMain picks the HActTbl rows that hActJitu left out of HPRICE:
                            // AKUBU 'H' or WCODE not 'NONE', or only the latter with
                            // CalcATumiKubuHDetail.
                            if (!settings.CalcATumiKubuHDetail) { selMain = "and (ha.AKUBU=" + Database.QuoteValue("H") + " or ha.WCODE<>" + Database.QuoteValue("NONE") + ")"; }
                            else {selMain = "and ha.WCODE<>" + Database.QuoteValue("NONE"); }
                            // HActHikiSQL sums those rows' quantities and ATUMIPRICE value per
                            // PORDER, PEDA, HID, KVOL and CODE, joined to HikiTbl by HID and to
                            // the target table by CODE and HOKAN.
                            string HActHikiSQL = "Select Sum(ha.JITU0) as JITU0,sum(ha.JITU) as JITU,Sum(z.ATUMIPRICE*ha.JITU0) as HPRICE,ha.PORDER,ha.PEDA,hi.HID,hi.KVOL,ha.CODE "
                                                 + "\r\nfrom " + AppStartup.HActTbl + " ha," + AppStartup.HikiTbl + " hi," + ZaikTbl + " z "
                                                 + "\r\nwhere ha.HID=hi.HID and ha.CODE=z.CODE and ha.HOKAN=z.HOKAN  " + selMain
                                                 + "\r\n" + Database.AndPlus(Database.AddBetumei("z.",oldW1))
                                                 + "\r\n group by ha.PORDER,ha.PEDA,hi.HID,hi.KVOL,ha.CODE";

                            // hokanW is set twice per record because the slip query below uses
                            // alias sa while the later statements use bare column names; it stays
                            // empty in the pooled modes, so those statements cover every HOKAN of
                            // the CODE.
                            if (!(TextExtensions.In(settings.JituTankaH, new int[] { 2, 3 }) && settings.SetSameItemSamePriceOnReCalc))
                            {
                                if (settings.JituTankaH == 1 && settings.SetSameItemSamePriceOnReCalc)
                                { hokanW = ""; }
                                else { hokanW = " and sa.HOKAN=" + Database.QuoteValue(SeikKey.Hokan); }
                            }

                            ActTable2 p = new ActTable2();
                            // Reads each sales slip group of the current CODE in the range with
                            // KBAN 0 and a KVOL that is neither 0 nor NULL, joined by PORDER and
                            // PEDA to the grouped HActTbl figures.
                            if (p.GetSQL("Select sa.PORDER,sa.CODE,sa.HOKAN,sum(sa.JITU) as JITU,sum(sa.JITU0)as JITU0,sl.KVOL as KVOL,hh.JITU0 as JITU0_h,hh.JITU as JITU_h,hh.HPRICE,hh.KVOL as KVOL_h"
                                + ",cast(hh.HPRICE*(sum(sa.JITU)/sl.KVOL)" + Database.DecimalTypeSuffix(settings.PeriodGaku) + " as HPRICE_togetu"
                                + " from " + AppStartup.SActTbl + " sa," + AppStartup.SlipTbl + " sl "
                                + ",(" + HActHikiSQL + ") hh "
                                + "\r\nwhere sa.PORDER=sl.PORDER and sa.PEDA=sl.PEDA and sa.KBAN=sl.KBAN and hh.PORDER=sa.PORDER and hh.PEDA=sa.PEDA "
                                + "\r\n and sa.KBAN=0\r\n and sa.FDATE>= " + Database.QuoteValue(StartZaikD) + " and sa.FDATE<=" + Database.QuoteValue(EndZaikD)
                                + "\r\n and sa.CODE=" + Database.QuoteValue(SeikKey.Code) + hokanW 
                                + "\r\ngroup by sa.PORDER,sa.CODE,sa.HOKAN,sl.KVOL,hh.JITU0,hh.JITU,hh.HPRICE,hh.KVOL"
                                + "\r\n having " + Database.NotEqOrNull("sl.KVOL", "0")
                                ))
                            {
                                do
                                {
                                    decimal HKVol = p.GetDcm("KVOL_h");
                                    decimal HJitu = p.GetDcm("JITU_h");
                                    // A JITU_h of 0 is replaced by 1 so the division below does
                                    // not fail; the quantity then counts as one.
                                    if (HJitu==0) { HJitu = 1;}
                                    // Each slip adds its share of the HActTbl cost, passed through
                                    // Calendar.CF45 with settings.PeriodTanka; p.HPrice 600,
                                    // p.UnitPrice 5, p.KeyVolume 10, KVOL_h 4 and JITU_h 2 give
                                    // 600*5/10*4/2 = 600 added to HPrice.
                                    HPrice += Calendar.CF45(p.HPrice * p.UnitPrice / p.KeyVolume * HKVol / HJitu, settings.PeriodTanka);
                                } while (p.Next());
                            }

                            if (!(TextExtensions.In(settings.JituTankaH, new int[] { 2, 3 }) && settings.SetSameItemSamePriceOnReCalc))
                            {
                                if (settings.JituTankaH == 1 && settings.SetSameItemSamePriceOnReCalc)
                                { hokanW = ""; }
                                else { hokanW = " and HOKAN=" + Database.QuoteValue(SeikKey.Hokan); }
                            }

                            decimal QZaikZ;
                            decimal QASumPrice;
                            decimal QATumiPrice;
                            decimal QKinZ;
                            QZaikZ = 0;
                            QASumPrice = 0;
                            QATumiPrice = 0;
                            decimal QKin = 0;
                            // For JituTankaH 2 or 3, the prior-period ZOldTbl quantity and value
                            // totals of this CODE are read, and the Q values stay 0 when Sum(ZAIK)
                            // is 0. QKin is then the current SOUKINGAKU total less the prior
                            // ASUMPRICE value.
                            if (TextExtensions.In(settings.JituTankaH, new int[] { 2, 3 }))
                            {
                                string wZaik = "Y4MMDD=" + Database.QuoteValue(Database.GetZengetu(oldKisho, oldMode));
                                ZoldTable pp = new ZoldTable();
                                if (pp.GetSQL("Select Sum(ZAIK) as ZAIK,Sum(ZAIK*ASUMPRICE) as ASUMPRICE,Sum(ZAIK*ATUMIPRICE) as ATUMIPRICE from " + AppStartup.ZOldTbl + " where CODE=" + Database.QuoteValue(SeikKey.Code) + hokanW + " and " + wZaik +" having Sum(ZAIK)<>0"))
                                {
                                    QZaikZ = pp.StockQuantity2;
                                    QASumPrice = pp.ASumPrice;
                                    QATumiPrice = pp.ATumiPrice;
                                }
                                QKinZ = Database.GetDcm("Select Sum(SOUKINGAKU) from " + ZaikTbl + " where CODE=" + Database.QuoteValue(SeikKey.Code) + hokanW + Database.AndPlus(oldW1));
                                QKin = QKinZ - QASumPrice;
                            }

                            // Codes whose DoMultiplicity is in AppGlobals.SikyuuSet take the
                            // separate formula in the else branch.
                            if (!TextExtensions.In(SeikKey.DoMultiplicity, AppGlobals.SikyuuSet))
                            {
                                if (TextExtensions.In(settings.JituTankaH, new int[] { 2, 3 }))
                                {
                                    // Period average: (QKin + HPrice + QATumiPrice) over
                                    // (SeikKey.OriginalUnitPrice + QZaikZ) via Calendar.Waru0,
                                    // then CF45 with PeriodTanka; QKin 700, HPrice 600,
                                    // QATumiPrice 400, OriginalUnitPrice 15 and QZaikZ 2 give
                                    // 1700/17 = 100.
                                    m = Calendar.CF45((Calendar.Waru0(QKin + HPrice + QATumiPrice, SeikKey.OriginalUnitPrice + QZaikZ)), settings.PeriodTanka); 
                                } else
                                {
                                    // Other methods add the per-unit component cost to the row's
                                    // ASumPrice: HPrice 600 over OriginalUnitPrice 10 is 60, so an
                                    // ASumPrice of 40 yields 100.
                                    m = Calendar.CF45((Calendar.Waru0(HPrice, SeikKey.OriginalUnitPrice)), settings.PeriodTanka) + SeikKey.ASumPrice;
                                }
                            }
                            else
                            {
                                // For codes in SikyuuSet, DoSikyuuAtumi0 forces 0; otherwise
                                // ASumPrice is subtracted from the per-unit component cost, e.g.
                                // 60 - 40 = 20.
                                if (settings.DoSikyuuAtumi0)
                                {
                                    m = 0;
                                }
                                else
                                {
                                    m = Calendar.CF45((Calendar.Waru0(HPrice, SeikKey.OriginalUnitPrice)), settings.PeriodTanka) - SeikKey.ASumPrice;
                                }
                            }

                            // The result goes to every row of the CODE matched by hokanW and
                            // oldW1, which means all HOKAN in the pooled modes.
                            Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ATUMIPRICE=" + Database.ParenthesizeNumber(m)
                                                + "where CODE=" + Database.QuoteValue(SeikKey.Code) + hokanW + Database.AndPlus(oldW1));
                            //---移転元の情報も承継したいので更新する。 
                            if (settings.SokoHanei && settings.JituTankaH == 1 && !settings.SetSameItemSamePriceOnReCalc)
                            {
                                // Only for JituTankaH 1 with SokoHanei and no same-price: each
                                // PActTbl row of this CODE in the range whose MOTO is the current
                                // HOKAN names a target HOKAN. That HOKAN receives the same price
                                // unless SeikKey.Table already has a row for that CODE and HOKAN,
                                // which gets its own pass in this loop.
                                PActBusiness Target = new PActBusiness();
                                if (Target.GetSQL("select CODE,HOKAN from " + AppStartup.PActTbl + " where CODE=" + Database.QuoteValue(SeikKey.Code) + " and FDATE>=" + Database.QuoteValue(StartZaikD) + " and FDATE<=" + Database.QuoteValue(EndZaikD) + " and MOTO=" + Database.QuoteValue(SeikKey.Hokan)))
                                {
                                    do
                                    {
                                        if (!SeikKey.Table.AsEnumerable().Where(dr => dr["CODE"].Equals(SeikKey.Code) && dr["HOKAN"].Equals(Target.Hokan)).Any())
                                        {
                                            Database.ExeSQLNoInputDate("update " + ZaikTbl + " set ATUMIPRICE=" + Database.ParenthesizeNumber(m) + "where CODE=" + Database.QuoteValue(SeikKey.Code) + " and HOKAN=" + Database.QuoteValue(Target.Hokan) + Database.AndPlus(oldW1));
                                        }
                                    } while (Target.Next());
                                }
                            }
                        } while (SeikKey.Next());
                    }
                }

                // SyuukeiOK is set before the cleanup and commit; the catch clears it again if
                // those steps fail.
                SyuukeiOK = true;

                //---仮登録した行を除去
                Database.ExeSQLNoInputDate("delete from " + ZaikTbl + " where TMIN=-99999 and TMOUT=-99999 and TMOIN=-99999 and TMOOUT=-99999 and TMHIKI=-99999" + Database.AndPlus(oldW1));

                // After the placeholder rows are deleted, SOUTUMIKINGAKU is recomputed as
                // ATUMIPRICE times SOUSUUIN for every row in scope, so it reflects the final
                // prices of all levels.
                Database.ExeSQLNoInputDate("Update " + ZaikTbl + " set SOUTUMIKINGAKU=ATUMIPRICE*SOUSUUIN" + Database.PlusWhere(oldW1));

                AppStartup.Err.Return();

                Database.EndTrans(MessageTranslator.TransMsg(35094));

                //===集計が正常終了したことを表示する。
                if (NeedEndMsg)
                {
                    Calendar.MsgEnd(ChgStr: null, NewIcon: null);
                }
            }
            catch (Exception ex)
            {
                SyuukeiOK = false;
                Database.RBTransErr(MessageTranslator.TransMsg(35094), ex);
            }
            finally
            {
                // The finally block also runs for the returns inside the try: it stops the
                // counter, frees SeikKey, posts AppGlobals.EndMsg to Footer when one is given and
                // calls Calendar.MouseD after the MouseH call at the start.
                AppStartup.Counter.Stop();
                SeikKey.Free();

                if (Footer != null)
                {
                    Calendar.MsgF(Footer, AppGlobals.EndMsg);
                }
                Calendar.MouseD();
            }
        }
        #endregion

        #region  受払取得SQL
        //***********************************************************************/
        //*　受払取得 
        //***********************************************************************/
        public string RecvSQL(int n, string Kubu, string Sgn)
        {
            // Builds an UPDATE for SeikTbl rows with SKUBU 9: PVn becomes its own value combined
            // by Sgn with the summed RECOVER of the same CODE's rows whose SKUBU equals Kubu, and
            // the EXISTS clause leaves rows without such a CODE alone. Kubu and Sgn are pasted in
            // as SQL text, so Kubu must already be a literal and Sgn an operator; n 3, Sgn "-",
            // PV3 10 and RECOVER total 4 give 6.
            return "update " + AppStartup.SeikTbl + " Set PV" + n + "=(Select " + AppStartup.SeikTbl + ".PV" + n + Sgn + "Sum(s.RECOVER) From "
                     + AppStartup.SeikTbl + " s where s.CODE=" + AppStartup.SeikTbl + ".CODE and s.SKUBU=" + Kubu
                     + " Group By s.CODE) Where " + AppStartup.SeikTbl + ".SKUBU=9 and Exists(Select CODE From " + AppStartup.SeikTbl + " ss Where ss.CODE="
                     + AppStartup.SeikTbl + ".CODE and ss.SKUBU=" + Kubu + ")";
        }
        #endregion

        #region  受払後在庫取得SQL
        //***********************************************************************/
        //*　受払取得 
        //***********************************************************************/
        public string ZaikSQL(int n, string Kubu, string Sgn)
        {
            // Same shape as RecvSQL but sums the PVn column of the Kubu rows instead of RECOVER;
            // Sgn "+" with PV2 at 5 and Kubu rows totalling 7 sets PV2 to 12.
            return "update " + AppStartup.SeikTbl + " Set PV" + n + "=(Select " + AppStartup.SeikTbl + ".PV" + n + Sgn + "Sum(s.PV"
                     + n + ") From " + AppStartup.SeikTbl + " s where s.CODE=" + AppStartup.SeikTbl + ".CODE and s.SKUBU="
                     + Kubu + " Group By s.CODE) Where " + AppStartup.SeikTbl + ".SKUBU=9 and Exists(Select CODE From " + AppStartup.SeikTbl + " ss Where ss.CODE="
                     + AppStartup.SeikTbl + ".CODE and ss.SKUBU=" + Kubu + ")";
        }
        #endregion

        #region SQL作成
        /// <summary>
        /// Returns the SET list that zeroes PV1 up to PV{AppGlobals.Maxb}, e.g. "PV1=0, PV2=0,
        /// PV3=0" for Maxb 3; when Maxb is below 2 the loop does not run and only "PV1=0" is
        /// returned.
        /// </summary>
        public string BuildPvZeroSql()
        {
            string functionReturnValue = "PV1=0";

            for (int i = 2; i <= AppGlobals.Maxb; i++)
                functionReturnValue = functionReturnValue + ", PV" + i + "=0";
            return functionReturnValue;
        }
        #endregion


    }
}
