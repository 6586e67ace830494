/*
 * Recomputes per-section workload figures in the section table from the slip table. Each method
 * runs set-based UPDATE statements, and the load figure also gets a row-by-row pass. SumLevel
 * works inside one transaction. It fixes a calendar index range, optionally saves NORMA to
 * BFNORMA, zeroes NORMA and TOUJITU, sums outstanding work into TOUJITU, then divides each
 * section's outstanding slip time by its working days. SumLateProgress fills COUNTORDER,
 * COUNTOKURE and COUNTSUSUMI with correlated COUNT subqueries keyed on VENDOR = BUMO. Both methods
 * return false after reporting an exception, and true otherwise.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;

using AlneNix;

namespace OrderEntry
{
    public class SectionSummary : SharedServices
    {

        /// <summary>
        /// 部門別負荷(NORMA)計算
        ///   残作業時間を稼働日数で割って更新する
        /// </summary>
        public bool SumLevel(DialogButton tb, string rsMsg, string WhereStr)
        {

            bool Result = true;

            try
            {

                // Everything up to EndTrans shares this transaction, so the resets below are
                // undone by RBTrans if a later step throws.
                Logger.BeginTrans(MessageTranslator.TransMsg(14105));

                /* １．計算期間を決める */
                bool chk = false;
                // The range start comes from today's calendar index. chk reports whether the date
                // was found, and a miss adds message 14108 with the date to the error pool.
                int KstM = AppStartup.Ui.CaleFind(AppGlobals.Today19S, -1, out chk);
                if (!chk)
                {
                    Err.Pool(MessageTranslator.TransMsg(14108) + AppGlobals.Today19S);
                }

                // KstM is then moved by CaleOiage before it serves as the first index of the
                // range.
                KstM = AppStartup.Ui.CaleOiage(KstM, -1, 1, true, false, false);

                // rsMsg is the end date of the range, formatted and looked up the same way as
                // today. Its index becomes EndM, which the day loop below includes.
                string KstS = AppStartup.Ui.SetDateFormat(rsMsg);
                int EndM = AppStartup.Ui.CaleFind(KstS, -1, out chk);

                if (!chk)
                {
                    Err.Pool(MessageTranslator.TransMsg(14109) + KstS);
                }

                // Pooled lookup messages from both dates are handed on here, ahead of every
                // UPDATE.
                SharedState.ErrF.Return();

                // Conditions written against the alias v. are rewritten to the section table name,
                // because the statements below use that table unaliased. POWER>0 is then ANDed on
                // and the whole is prefixed as a WHERE clause, so only sections with POWER above
                // zero are touched.
                WhereStr = WhereStr.Replace("v.", AppStartup.SectTbl + ".");
                WhereStr = Logger.PlusAnd(WhereStr) + " POWER>0 ";
                WhereStr = Logger.PlusWhere(WhereStr);

                // BFNORMA must be copied before the next statement zeroes NORMA, or the previous
                // value would be lost. Other buttons skip the copy and keep the old BFNORMA.
                if (tb == DialogButton.OK)
                {
                    Logger.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set BFNORMA=NORMA" + WhereStr);
                }
                // Resetting first means a section with no outstanding work keeps NORMA 0, because
                // the loop below writes NORMA only when Jitu is positive.
                Logger.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set NORMA=0,TOUJITU=0" + WhereStr);

                // TOUJITU was just zeroed, so this sets it to the section's remaining work on
                // slips with NDATE on or before today. For example, KVOL 10, TJITU 4, STIME 5 and
                // DTIME 30 add 6*5+30 = 60.
                Logger.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set TOUJITU=TOUJITU+" +
                    Logger.NullFunc0("(select sum((KVOL-TJITU)*STIME+DTIME) from " + AppStartup.SlipTbl + " k" +
                            " where k.VENDOR=" + AppStartup.SectTbl + ".BUMO and NDATE<=" + Logger.QuoteValue(AppGlobals.Today19S) + " and KVOL-TJITU>0)") +
                    WhereStr);


                SectionTable IQBDB = new SectionTable();
                // Each section row matching the same WHERE clause is revisited with its BUMO and
                // calendar CaleN so that NORMA is computed per section.
                if (IQBDB.GetSQL("select * from " + AppStartup.SectTbl + WhereStr))
                {
                    TSectRc rcd = new TSectRc();

                    do
                    {
                        int j = 0;
                        rcd = IQBDB.All;
                        decimal Jitu = 0;
                        decimal Day = 0;

                        rcd.Bumo = IQBDB.Bumo;
                        rcd.CaleN = IQBDB.CaleN;

                        // Day adds the working days of the section's own calendar for every index
                        // from KstM through EndM. If EndM is below KstM the loop does not run and
                        // Day stays 0.
                        for (j = KstM; j <= EndM; j++)
                        {
                            Day += AppStartup.Ui.GetCDays(rcd.CaleN, j);
                        }

                        SlipTable SlpMk = new SlipTable();
                        // Unlike TOUJITU, this sum is limited to NDATE inside the computed range.
                        // KVOL is aliased to KVOL-TJITU, so KeyVolume below already holds the
                        // remaining quantity.
                        if (SlpMk.GetSQL("Select PORDER,PEDA,KBAN,CODE,(KVOL-TJITU)as KVOL,STIME,DTIME" +
                            " from " + AppStartup.SlipTbl +
                            " where VENDOR=" + Logger.QuoteValue(rcd.Bumo) +
                            " and NDATE>=" + Logger.QuoteValue(AppStartup.Ui.GetDate(KstM)) +
                            " and NDATE<=" + Logger.QuoteValue(AppStartup.Ui.GetDate(EndM)) +
                            " and KVOL-TJITU>0" +
                            " order by NDATE,CODE"
                            ))
                        {
                            do
                            {
                                // Each open slip adds its DTime plus STime times the remaining
                                // quantity. With DTime 20, STime 2 and 15 left, it adds 50.
                                Jitu += SlpMk.DTime + (SlpMk.STime * SlpMk.KeyVolume);
                            }
                            while (SlpMk.Next());
                        }


                        if (Jitu > 0)
                        {
                            // Example: Jitu 400 over Day 20 gives NORMA 20, rounded by RoundVolume.
                            rcd.Norma = AppStartup.Ui.RoundVolume(AppStartup.Ui.Waru(Jitu, Day));
                            // Put loads rcd into the cursor's current row, and Post then writes
                            // it, so these two calls must stay in this order.
                            IQBDB.Put(rcd);
                            IQBDB.Post(true, false, true);
                        }

                    }
                    while (IQBDB.Next());
                }


                Logger.EndTrans(MessageTranslator.TransMsg(14105));
            }
            catch (Exception e)
            {
                // The transaction opened at the start is rolled back before the error is shown,
                // and the caller receives false.
                Logger.RBTrans(MessageTranslator.TransMsg(14105));

                AppStartup.Err.Show("", e);

                return Result = false;
            }


            return Result;
        }

        /// <summary>
        /// 作業遅れ数計算更新
        /// </summary>
        public bool SumLateProgress(bool Todayok, string NEStartCountText, string WhereStr)
        {

            bool Result = true;

            string StrD = "";//計算第１対象日
            string StrR = "";//計算第２対象日

            try
            {

                // With Todayok false, StrR limits every count below to NDATE before today, so
                // slips due today are left out.
                if (!Todayok)
                {
                    //当日完了を含まない
                    StrR = " and NDATE<" + Logger.QuoteValue(AppGlobals.Today19S);
                }

                // A non-empty NEStartCountText sets the earliest NDATE counted. When it is empty,
                // StrD stays blank and the counts have no lower date bound.
                if (TextExtensions.isNotNull(NEStartCountText))
                {
                    //計算対象年月以降
                    StrD = " and NDATE>=" + Logger.QuoteValue(AppStartup.Ui.SetDateFormat(NEStartCountText));
                }

                //受注残
                Logger.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set COUNTORDER=" +
                    Logger.NullFunc0("(select COUNT(PORDER) from " + AppStartup.SlipTbl +
                        " where VENDOR=" + AppStartup.SectTbl + ".BUMO " + StrD + StrR +
                        " and " + AppStartup.SlipTbl + ".EMA=0 group By VENDOR)") +
                    WhereStr
                    );

                // WhereStr is appended verbatim here and in the other updates, not via PlusWhere
                // as in SumLevel. COUNTOKURE counts EMA=0 slips that are either finished (TJITU
                // equals KVOL) with NDATE before the latest FDATE for the same PORDER, PEDA and
                // KBAN, or unfinished with NDATE before today. The left join keeps slips with no
                // activity rows, whose null FDATE can only satisfy the unfinished test.
                Logger.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set COUNTOKURE=" +
                    Logger.NullFunc0("(select COUNT(sl.PORDER) from " + AppStartup.SlipTbl + " sl" +
                    " left outer join (select a1.PORDER as PORDER, a1.PEDA as PEDA, a1.KBAN as KBAN, max(FDATE) as FDATE" +
                    " from " + AppStartup.SActTbl + " a1" +
                    " group by a1.PORDER, a1.PEDA, a1.KBAN) a" +
                    " on (sl.PORDER = a.PORDER and sl.PEDA = a.PEDA and sl.KBAN = a.KBAN)" +
                    " where sl.VENDOR = " + AppStartup.SectTbl + ".BUMO and EMA = 0 " + StrD +
                    " and ((sl.TJITU=sl.KVOL and sl.NDATE < a.FDATE) or (sl.TJITU < sl.KVOL and sl.NDATE<" + Logger.QuoteValue(AppGlobals.Today19S) + ")) " + StrR +
                    " group By sl.VENDOR)") +
                    WhereStr
                    );


                // StrR is empty exactly when Todayok is true. Both branches count slips whose
                // NDATE is later than the earliest FDATE for the same PORDER, PEDA and KBAN, and
                // the inner join drops slips with no activity. The second branch also appends the
                // before-today limit.
                if (TextExtensions.isNull(StrR))
                {
                    Logger.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set COUNTSUSUMI=" +
                        Logger.NullFunc0("(select COUNT(sl.PORDER) from " + AppStartup.SlipTbl + " sl" +
                            " join (select a1.PORDER as PORDER, a1.PEDA as PEDA, a1.KBAN as KBAN, min(a1.FDATE) as FDATE" +
                                " from " + AppStartup.SActTbl + " a1" +
                                " group by a1.PORDER, a1.PEDA, a1.KBAN ) a" +
                            " on (sl.PORDER = a.PORDER and sl.PEDA = a.PEDA and sl.KBAN = a.KBAN)" +
                            " where sl.VENDOR=" + AppStartup.SectTbl + ".BUMO " + StrD + " and sl.NDATE>a.FDATE" +
                            " group By sl.VENDOR)") +
                        WhereStr
                        );
                }
                else
                {
                    Logger.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set COUNTSUSUMI=" +
                        Logger.NullFunc0("(select COUNT(sl.PORDER) from " + AppStartup.SlipTbl + " sl" +
                            " join (select a1.PORDER as PORDER, a1.PEDA as PEDA, a1.KBAN as KBAN, min(a1.FDATE) as FDATE" +
                            " from " + AppStartup.SActTbl + " a1" +
                            " group by a1.PORDER, a1.PEDA, a1.KBAN) a" +
                            " on (sl.PORDER = a.PORDER and sl.PEDA = a.PEDA and sl.KBAN = a.KBAN)" +
                            " where sl.VENDOR=" + AppStartup.SectTbl + ".BUMO " + StrD + " and sl.NDATE>a.FDATE" +
                            StrR +
                            " group By sl.VENDOR)") +
                        WhereStr
                        );
                }

            }
            catch (Exception e)
            {
                // The error is reported with message 30675 and the method returns false. No
                // rollback is issued, so updates already executed stay applied.
                AppStartup.Err.InCatch(MessageTranslator.TransMsg(30675), e, false, false);
                return Result = false;
            }

            return Result;
        }



    }
}
