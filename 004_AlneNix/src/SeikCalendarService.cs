/*
 * Builds the in-memory calendar and writes it back. The calendar is a wide array of nine-character
 * slot dates plus per-calendar CDays values, filled from CaleTbl or from the Seik calendar rows
 * (SKUBU -1 for dates, -(n+1) for calendar n). Cale2Seik counts working slots around today,
 * expands them through BuildState and stores each month via the StoreCaleToSeik callback;
 * Seik2MemoryCalendar expands only around the stored rows. _SeikKosin re-bases everything at a new
 * start date in one transaction and remaps each data row's PV values. Every build ends in
 * Cale2SeikForBucket, and SaCaleP ties point numbers to wide indexes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

#pragma warning disable 0219

namespace AlneNix
{
    public class SeikCalendarService
    {
        ////カレンダー拡張

        private InventoryCalculator ledger;
        private ContStore library;
        /// <summary>
        /// Holds the wide date array, the CDays per-calendar arrays, the bucket and power arrays
        /// and the date helpers; the nested build-state classes reach it through Owner.ui.
        /// </summary>
        private AppUtilities ui;
        /// <summary>
        /// Public settings object; Cale2SeikWithHolidayChk changes IncludeHoliday and CalendarRange
        /// on it for a check build and puts them back in a finally block.
        /// </summary>
        public AppSettings Options;

        #region 初期化等(コンストラクタ)
        /// <summary>
        /// The fields copy whatever AppGlobals.LL, CL, UL and NN hold at construction and are not
        /// refreshed later, so those globals must be set before a service is created.
        /// </summary>
        public SeikCalendarService()
        {
            ledger = AppGlobals.LL;
            library = AppGlobals.CL;
            ui = AppGlobals.UL;
            Options = AppGlobals.NN;
        }
        #endregion 初期化等(コンストラクタ)

        #region 仮カレンダー設定
        /// <summary>
        /// Reloads the in-memory calendar from the stored Seik calendar rows only, without reading
        /// CaleTbl. It returns true at once when SaCaleP is non-zero and point WideCaleP1 holds a
        /// date, meaning a calendar is already in memory. It returns false when the main row or the
        /// first calendar row is missing. _SeikKosin calls it to have the old layout in memory
        /// before rebuilding.
        /// </summary>
        public bool TempOldSeik2Cale()
        {
            bool res;
            SeikQuery Seik;

            res = false;
            Seik = new SeikQuery();

            if (AppGlobals.SaCaleP != 0 && TextExtensions.isNotNull(ui.GetDateNonErr(AppGlobals.WideCaleP1)))
            {
                return true;
            }

            //[仮カレンダー]作業実行日設定
            ui.NewWideCaleCDays();

            //[仮カレンダー]作業実行日読込み
            ui.SetCDays(0, AppGlobals.WideCaleP0, 0.0M);
            // The main calendar row is keyed by CODE and BUMO ' Cale', SKUBU -1 and NEXTBUMO
            // NotNextBumo; its PV1..PVMaxb hold each point's date as a decimal, turned back into a
            // date string by Decim2Cale.
            if (Seik.GetSQL("select * from " + AppGlobals.SeikTbl + " where CODE="
                   + ledger.MojiIns(" Cale") + " and SKUBU=-1 and BUMO=" + ledger.MojiIns(" Cale")
                   + " and NEXTBUMO=" + ledger.MojiIns(AppGlobals.NotNextBumo)))
            {
                {
                    TSeikRc withTmp1 = Seik.All;

                    // Stored column ix becomes date point ix; where that lands in the wide array
                    // depends on the SaCaleP offset in force at this moment.
                    for (int ix = 1; ix <= AppGlobals.Maxb; ix++)
                    {
                        ui.SetDate(ix, ui.Decim2Cale(withTmp1.PV[ix]));
                    }
                }

                // 作業実行日付の読み込み
                for (int ix = 1; ix <= Options.CaleCnt; ix += 1)
                {
                    // Calendar ix lives in the row whose CODE and BUMO are ' Cale' followed by ix
                    // and whose SKUBU is -(ix+1); for ix = 3 the query asks for SKUBU=-4.
                    if (Seik.GetSQL("select * from " + AppGlobals.SeikTbl + " where CODE =" + ledger.MojiIns(" Cale" + ix)
                                   + " and SKUBU=" + Convert.ToString(-(ix + 1)) + " and BUMO=" + ledger.MojiIns(" Cale" + ix)
                                   + " and NEXTBUMO=" + ledger.MojiIns(AppGlobals.NotNextBumo)))
                    {
                        {
                            TSeikRc withTmp2 = Seik.All;

                            // The calendar's WideCaleP0 slot is zeroed first, then the stored PV
                            // values fill points 1..Maxb.
                            ui.SetCDays(ix, AppGlobals.WideCaleP0, 0.0M);
                            for (int iy = 1; iy <= AppGlobals.Maxb; iy++)
                            {
                                ui.SetCDays(ix, iy, withTmp2.PV[iy]);
                            }
                        }
                        continue;
                    }
                    else if (ix == 1)
                    {
                        // A missing first calendar aborts with false, because later calendars
                        // without rows are filled from calendar 1 and there would be nothing to
                        // copy.
                        Seik.Free();
                        return res;
                    }
                    else
                    {
                        // A later calendar without a row takes calendar 1's values for points
                        // 0..Maxb, so every calendar up to CaleCnt ends up with data.
                        for (int iy = 0; iy <= AppGlobals.Maxb; iy++)
                        {
                            ui.SetCDays(ix, iy, ui.GetCDays(1, iy));
                        }
                    }
                }

                // Calendar 0 always ends as a copy of calendar 1 over points 0..Maxb.
                for (int iy = 0; iy <= AppGlobals.Maxb; iy++)
                {
                    ui.SetCDays(0, iy, ui.GetCDays(1, iy));
                }

                // Bucket types are recomputed from the loaded dates, and TodayPoint is looked up
                // only after the dates are in place because CaleFind searches them.
                Cale2SeikForBucket();
                AppGlobals.TodayPoint = ui.CaleFind(AppGlobals.Today19S, -1, out _);

                res = true;
            }

            Seik.Free();
            return res;
        }
        #endregion 仮カレンダー設定

        #region  作業定数の再作成
        /// <summary>
        /// Rebuilds the calendar from the stored start date, the PV1 of the SKUBU=-1 row. For a
        /// full rebuild it first requires update rights, no other user and the user's confirmation,
        /// then calls Cale2Seik, which rewrites the stored calendar rows. With MakeMemoryCaleOnly
        /// it skips those checks and calls Seik2MemoryCalendar, which only fills memory. It returns
        /// false on any refusal or when no SKUBU=-1 row exists.
        /// </summary>
        public bool SeikNewCale(bool MakeMemoryCaleOnly = false)
        {
            bool res;
            SeikQuery Seik;

            res = false;
            Seik = new SeikQuery();

            // The interactive checks apply only to a full rebuild; each refusal frees the query
            // before returning false.
            if (!MakeMemoryCaleOnly)
            {
                if (!AppGlobals.RR.MyKengenRW(AppGlobals.FL.ecUpdate))
                {
                    ui.MsgS(MessageTranslator.TransMsg(31601));
                    Seik.Free();
                    return res;
                }

                if (ui.ExistAnotherUser(true, "", false))
                {
                    Seik.Free();
                    return res;
                }

                if (!ui.MsgDlg(MessageTranslator.TransMsg(33735) + "\r\n\r\n"
                               + MessageTranslator.TransMsg(33736) + "\r\n"

                               + MessageTranslator.TransMsg(33737) + "\r\n\r\n"
                               + MessageTranslator.TransMsg(2189)))
                {
                    Seik.Free();
                    return res;
                }
            }

            //[子システム連動]他システム連動カレンダーの処理
            if (Seik.GetSQL("select * from " + AppGlobals.SeikTbl + " where SKUBU=-1"))
            {
                // With TranIntfSenyou set, an unchanged stored start date ends the call with true
                // and nothing rebuilt. A changed date forces the full Cale2Seik path even when
                // only a memory calendar was asked for.
                if (AppGlobals.TranIntfSenyou)
                {
                    // The stored decimal is brought to the nine-character form. A ten-character
                    // value keeps its CutYMD8 part and turns its last two digits into one chokuc
                    // character. Any other length except nine gets '1' appended to its CutYMD8
                    // part. The same normalization recurs throughout this file before dates are
                    // compared.
                    string wkPV1Date = ui.ConvS(Seik.GetPV(1), false);
                    if (wkPV1Date.Length == 10)
                        wkPV1Date = ui.CutYMD8(wkPV1Date) + ui.chokuc(ui.ConvI(TextExtensions.Substr(wkPV1Date, 8, 2)));
                    if (wkPV1Date.Length != 9)
                        wkPV1Date = ui.CutYMD8(wkPV1Date) + "1";

                    if (string.Compare(AppGlobals.SeikPV1Date, wkPV1Date) == 0)
                    {
                        res = true;
                        Seik.Free();
                        return res;
                    }

                    MakeMemoryCaleOnly = false;
                }

                // Both builders receive the raw stored string and normalize it themselves.
                if (MakeMemoryCaleOnly)
                {
                    res = Seik2MemoryCalendar(ui.ConvS(Seik.GetPV(1), false));
                }
                else
                {
                    res = Cale2Seik(ui.ConvS(Seik.GetPV(1), false));
                }
            }
            else
            {
                // Without a SKUBU=-1 row there is no stored start date to rebuild from, so the
                // message is shown and the result stays false.
                ui.MsgS(MessageTranslator.TransMsg(31600));
            }

            Seik.Free();
            return res;
        }
        #endregion  作業定数の再作成

        #region  作業定数の更新実行
        /// <summary>
        /// Interactive entry for re-basing the calendar at a new start date. It checks rights,
        /// exclusive use and blocking data, optionally lets the user edit the date, then runs
        /// _SeikKosin. On success every plan is deleted through PlanManager.DeleteAllPlan.
        /// </summary>
        public bool SeikKosin(string SDate = "", bool DoMsg = true)
        {
            // The default start date is today shifted by -CaleSentouYoyuu through CalcYYMMDD,
            // shown in display format so it can seed the prompt below.
            if (TextExtensions.isNull(SDate))
            {
                SDate = ui.ShowDateFormat(ui.CalcYYMMDD(AppGlobals.Today19S, -Options.CaleSentouYoyuu, ""));
            }

            #region  編集権限取得
            // Lacking update rights ends the call with message 36443 before any lock or prompt.
            if (!AppGlobals.RR.MyKengenRW(AppGlobals.FL.ecUpdate))
            {
                ui.MsgS(MessageTranslator.TransMsg(36443));
                return false;
            }

            //[共通機能]排他チェックの確認
            if (ui.ExistAnotherUser(true, "[" + MessageTranslator.TransMsg(29472) + "]"))
            {
                return false;
            }

            //「製番」の納入、入金(一部入金も含む)が記録されていたらNG
            if (0 < ledger.GetInt("Select count(s.CODE) from " + AppGlobals.SeikTbl + " s," + AppGlobals.HeadTbl +
               " h where SKUBU=1 and SDKAKU>0 and s.CODE=h.CODE and h.DOSEIBAN in(0,1) "))
            {
                // A single SKUBU=1 Seik row with SDKAKU above zero whose head row has DOSEIBAN 0
                // or 1 is enough to refuse the re-base.
                ui.MsgS(MessageTranslator.TransMsg(31602) + "\r\n"
                            + MessageTranslator.TransMsg(31603) + "\r\n" + MessageTranslator.TransMsg(31604));
                return false;
            }
            #endregion  編集権限取得

            string msg = "";
            // With DoMsg false the given date is used as is, with no prompt, no format check and
            // no future-date check.
            if (DoMsg)
            {
                msg = MessageTranslator.TransMsg(29430) + "\r\n"
                           + MessageTranslator.TransMsg(34283) + "\r\n\r\n";

                // The extra notice line is added only when PlanManager.PL.CNList has at least one
                // entry.
                if (PlanManager.PL.CNList.Count > 0)
                {
                    msg += MessageTranslator.TransMsg(33208) + "\r\n" + "\r\n";
                }

                // InputQuery edits SDate through ref; cancelling the prompt returns false.
                if (ui.InputQuery(
                   MessageTranslator.TransMsg(29472),
                   msg + MessageTranslator.TransMsg(29431),
                   ref SDate))
                {
                    // SetDateFormatChk may rewrite SDate by ref; an entry it rejects ends the
                    // call.
                    if (!ui.SetDateFormatChk(ref SDate))
                    {
                        return false;
                    }

                    // Both dates are compared as SetYMD19S strings, so a start date after today is
                    // rejected while today itself passes.
                    if (string.Compare(ui.SetYMD19S(SDate), ui.SetYMD19S(AppGlobals.Today19S)) > 0)
                    {
                        ui.MsgS(MessageTranslator.TransMsg(2419));
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Plans are deleted only after a successful re-base; a failed one leaves them as they
            // were.
            bool res = _SeikKosin(SDate);

            if (res)
            {
                PlanManager.DeleteAllPlan(false);
            }

            return res;
        }

        /// <summary>
        /// Re-bases the calendar at Sdate and carries every data row (SKUBU 0 or more) from the old
        /// point layout to the new one, inside one transaction with all head rows locked. It
        /// snapshots old dates and buckets, rebuilds through Cale2SeikWithHolidayChk, maps old wide
        /// indexes to new points and rewrites PV, SKaku and SDKaku of each row through SeikPut.
        /// SeikRewriter then rebuilds rows for slips dated in the affected range. Any exception
        /// rolls back and resets the in-memory calendar.
        /// </summary>
        public bool _SeikKosin(string Sdate)
        {
            bool res;
            SeikQuery SeikRr;
            TSeikRc oldSeik = new TSeikRc(0);
            TSeikRc newSeik;
            int sTermP;
            int oldSa;
            int ix;
            int iy;
            bool FindSakuB;
            string[] oldCale;
            decimal[] oldCaleW;
            // icvn maps an old wide index to the new point holding the same date, or 0 when that
            // date no longer exists; it is sized to the whole wide range so every old index fits.
            int[] icvn = new int[Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays + 1];
            bool tempCaleFailed = false;
            string newLastDate = "";
            string lastOldDate = "";

            try
            {
                res = false;

                //[カレンダー設定シート用]該選択可能な日付を見つけられなかった場合のみのフラグ
                ui.SetDate(AppGlobals.WideCaleP0, "!!NotRead");

                AppGlobals.Log.Write(1, MessageTranslator.TransMsg(31605)); // カレンダ問合せ開始

                SeikRr = new SeikQuery();

                // The rebuild and migration run only when DoingCancel returns false for the
                // calendar-update job; otherwise res stays false and only the slip rewrite and
                // closing steps below run.
                if (!ui.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtCaleKousin, false, false))
                {
                    // DoingSet marks the calendar update as running and DoingReset clears it after
                    // the commit near the end.
                    ui.DoingSet(AppGlobals.DoingType.dtCaleKousin);

                    // The transaction opened here ends with EndTrans at the end or is rolled back
                    // by RBTransErr in the catch; the head lock is taken before the old calendar
                    // is read.
                    ledger.BeginTrans(MessageTranslator.TransMsg(31606));
                    ledger.LockWithAllHead("");

                    //[仮カレンダー]
                    if (!TempOldSeik2Cale())
                    {
                        // Without a stored calendar there is no old layout to map from, so the
                        // flag later skips the data migration while still letting the rebuild
                        // count as a success.
                        tempCaleFailed = true;
                    }

                    //[カレンダー再作成(部分)]

                    //配列を確保
                    //・カレンダー更新前のカレンダー変数
                    oldCale = new string[Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays + 1];
                    // oldCale keeps the old date strings by wide index, starting at index 0,
                    // before the rebuild overwrites the arrays.
                    ui.CaleCopyTo(ref oldCale, 0);

                    //・カレンダー更新前のバケット
                    oldCaleW = new decimal[Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays + 1];
                    // oldCaleW keeps the old bucket type per wide index; a point whose bucket type
                    // changes loses its value instead of being copied.
                    ui.CaleBucketCopyTo(ref oldCaleW, 0);

                    //・作成開始時点
                    sTermP = ui.CaleFindStartNr(Sdate, -1, out FindSakuB);

                    // lastOldDate starts as the old last point date and becomes the lower bound of
                    // the slip rewrite range; the migration loop can only move it earlier.
                    lastOldDate = ui.GetDate(AppGlobals.Maxb);

                    // oldSa is the old SaCaleP, so old point p is found at oldCale[p + oldSa]; it
                    // must be saved before the rebuild resets SaCaleP.
                    oldSa = AppGlobals.SaCaleP;
                    // The progress counter covers the whole wide range; Counter.Stop in the
                    // finally ends it on every path.
                    AppGlobals.Counter.Start(MessageTranslator.TransMsg(31606), Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays + 1, "");

                    //[カレンダー再作成(部分)]現在カレンダーの再展開
                    if (!Cale2SeikWithHolidayChk(Sdate, true))
                    {
                        // On a failed rebuild the pooled error messages are shown and the
                        // transaction is rolled back; res stays false.
                        AppGlobals.Err.Return(); //エラーメッセージ表示
                        ((SqlBuilder)ledger).RBTrans(MessageTranslator.TransMsg(31606));
                    }
                    else
                    {
                        // newLastDate is the new last point date and bounds the slip rewrite range
                        // from above.
                        newLastDate = ui.GetDate(AppGlobals.Maxb);
                        if (TextExtensions.isNull(lastOldDate))
                        {
                            // With no old last date, the date just before today's point serves as
                            // the lower bound instead.
                            lastOldDate = ui.GetDate(AppGlobals.TodayPoint - 1);
                        }

                        if (tempCaleFailed)
                        {
                            res = true;
                        }
                        else if (AppGlobals.NN.SpeedTestMode && ui.MsgDlg(MessageTranslator.TransMsg(15413) + "\r\n" + MessageTranslator.TransMsg(15414)))
                        {
                            // In SpeedTestMode the user may confirm to skip the data migration;
                            // the calendar itself stays rebuilt and the call counts as a success.
                            res = true;
                        }
                        else
                        {
                            //旧時点から新時点への対応表を作成
                            for (ix = 0; ix <= Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays; ix++)
                            {
                                icvn[ix] = 0;
                            }

                            // Each old wide index from the start point to the old last point is
                            // looked up among the new dates 1..Maxb by a linear scan; if old index
                            // 35 holds a date now found at new point 12, icvn[35] becomes 12.
                            for (ix = sTermP + oldSa; ix <= AppGlobals.Maxb + oldSa; ix += 1)
                            {
                                for (iy = 1; oldCale[ix] != ui.GetDateNonErr(iy) && iy < AppGlobals.Maxb; iy += 1)
                                {
                                    ;
                                }

                                // The scan stops at Maxb whether or not it matched, so equality is
                                // tested once more before the mapping is stored.
                                if (oldCale[ix] == ui.GetDateNonErr(iy))
                                {
                                    icvn[ix] = iy;
                                }
                                else
                                {
                                    icvn[ix] = 0;
                                }
                            }

                            oldSeik.Clear(0);

                            //[カレンダー再作成(部分)]作業データの更新開始
                            if (SeikRr.GetSQL("select * from " + AppGlobals.SeikTbl))
                            {
                                AppGlobals.Counter.Start("Copying " + AppGlobals.SeikTbl, SeikRr.RecordCount, "");

                                TSeikRc zeroSeik;
                                zeroSeik = new TSeikRc(0);

                                do
                                {
                                    // Advances the progress counter once for every Seik row read.
                                    AppGlobals.Counter.Count_CancelExit();

                                    // Rows with negative SKUBU are the calendar rows themselves
                                    // and are not migrated.
                                    if (SeikRr.SKubu >= 0)
                                    {
                                        // newSeik holds the row as stored, in the old layout;
                                        // oldSeik starts from it with a fresh zeroed PV array and
                                        // receives the remapped values, so every new point not
                                        // filled below stays 0.
                                        newSeik = SeikRr.All;
                                        oldSeik = newSeik;
                                        oldSeik.PV = new TSeikRc(0).PV;

                                        // Only old points from the start point onward are carried;
                                        // points before sTermP fall off the front of the new
                                        // calendar.
                                        for (ix = sTermP; ix <= AppGlobals.Maxb; ix += 1)
                                        {
                                            // A surviving date moves its value to the new point,
                                            // unless the bucket type there differs from the old
                                            // one. In that case the new point is set to 0 and
                                            // lastOldDate is pulled back to that date, so the slip
                                            // rewrite below covers it.
                                            if (icvn[ix + oldSa] != 0)
                                            {
                                                //バケットがかわっている場合
                                                if (oldCaleW[ix + oldSa] != ui.GetCaleBucket(icvn[ix + oldSa]))
                                                {
                                                    if (string.Compare(lastOldDate, ui.GetDateNonErr(icvn[ix + oldSa])) > 0)
                                                    {
                                                        lastOldDate = ui.GetDateNonErr(icvn[ix + oldSa]);
                                                    }

                                                    oldSeik.PV[icvn[ix + oldSa]] = 0;
                                                }
                                                else
                                                {
                                                    oldSeik.PV[icvn[ix + oldSa]] = newSeik.PV[ix];
                                                }
                                            }
                                            else if (oldCaleW[ix + oldSa] == ui.ConvD(AppUtilities.TBucketType.Day) && ui.GetCaleBucket(icvn[ix + oldSa]) == ui.ConvD(AppUtilities.TBucketType.Day))
                                            {
                                                // 切り捨てられる時点を合算
                                                for (iy = ix; icvn[iy + oldSa] == 0 && iy > sTermP; iy -= 1)
                                                {
                                                    ;
                                                }
                                                // Values of dropped daily dates are added to the
                                                // nearest earlier old point that still maps,
                                                // searching back no further than sTermP. If old
                                                // points 8 and 9 are dropped and point 7 maps to new
                                                // point 4, both values are added into new PV4. When
                                                // nothing maps back to sTermP, the value is dropped.
                                                if (icvn[iy + oldSa] != 0)
                                                {
                                                    oldSeik.PV[icvn[iy + oldSa]] += newSeik.PV[ix];
                                                }
                                            }
                                        }

                                        // TextReadWrite is forced true around the SKaku and SDKaku
                                        // conversion and restored from HondoSakuseiF afterwards.
                                        bool HondoSakuseiF = AppGlobals.TextReadWrite;
                                        AppGlobals.TextReadWrite = true;

                                        //締日変換
                                        if (newSeik.SKaku > 0 && newSeik.SKaku <= AppGlobals.Maxb && newSeik.SKubu == 0)
                                        {
                                            // SKaku is converted only for SKUBU 0 rows whose value
                                            // lies in 1..Maxb. Its old date is looked up; if it is
                                            // not before the new first point, CaleFind gives the
                                            // new point, capped at Maxb. An earlier date, or any
                                            // other row, gets 0.
                                            if (string.Compare(oldCale[newSeik.SKaku + oldSa], ui.GetDateNonErr(1)) >= 0)
                                            {
                                                oldSeik.SKaku = ui.Small(ui.CaleFind(oldCale[newSeik.SKaku + oldSa], 1, out _), AppGlobals.Maxb);
                                            }
                                            else
                                            {
                                                oldSeik.SKaku = 0;
                                            }
                                        }
                                        else
                                        {
                                            oldSeik.SKaku = 0;
                                        }

                                        // SDKaku follows the same old-point-to-new-point rule as
                                        // SKaku.
                                        if (newSeik.SDKaku > 0 && newSeik.SDKaku <= AppGlobals.Maxb && newSeik.SKubu == 0)
                                        {
                                            if (string.Compare(oldCale[newSeik.SDKaku + oldSa], ui.GetDateNonErr(1)) >= 0)
                                            {
                                                oldSeik.SDKaku = ui.Small(ui.CaleFind(oldCale[newSeik.SDKaku + oldSa], 1, out _), AppGlobals.Maxb);
                                            }
                                            else
                                            {
                                                oldSeik.SDKaku = 0;
                                            }
                                        }
                                        else
                                        {
                                            oldSeik.SDKaku = 0;
                                        }

                                        AppGlobals.TextReadWrite = HondoSakuseiF;

                                        // SeikPut compares the stored row with the remapped one,
                                        // so only the PV columns that changed are written, plus
                                        // SKAKU and SDKAKU.
                                        SeikPut(newSeik, oldSeik);
                                    }
                                }
                                while (SeikRr.Next());
                            }

                            // With the Seiban option, SKUBU 0 rows whose head has DOSEIBAN 2 or 4
                            // get SKAKU set to Maxb after the migration, overriding the converted
                            // value.
                            if (AppGlobals.Opt.Seiban)
                            {
                                ledger.ExeSQLNoInputDate("update " + AppGlobals.SeikTbl + " set SKAKU=" + Convert.ToString(AppGlobals.Maxb) +
                                    " where SKUBU=0 and CODE in (Select CODE from " + AppGlobals.HeadTbl + " where DOSEIBAN in(2,4) )");
                            }

                            res = true;
                        }
                    }
                }

                // This slip rewrite runs on every path that reaches here, including after a failed
                // rebuild or a skipped migration.
                SeikRewriter MM = new SeikRewriter(Options);

                {
                    // NotFirstF is passed by ref to each ReWriteSeikBySlipCode call, so the
                    // rewriter can carry state from one slip code to the next.
                    bool NotFirstF = true;

                    SlipQuery MMData;
                    MMData = new SlipQuery();
                    // Each distinct slip code with NDATE after lastOldDate and up to newLastDate
                    // is rewritten once; because changed buckets pulled lastOldDate back, the
                    // range also covers those dates.
                    if (MMData.GetSQL(" select distinct CODE from " + AppGlobals.SlipTbl
                                      + " where NDATE> " + ledger.MojiIns(lastOldDate)
                                      + " and NDATE <= " + ledger.MojiIns(newLastDate)))
                    {
                        do
                        {
                            MM.ReWriteSeikBySlipCode(MMData.Code, ref NotFirstF);
                        }
                        while (MMData.Next());
                    }

                    // Seib records are rewritten for SeikPV1Date through newLastDate only when at
                    // least one Seib row has NDATE in that range.
                    if (ledger.ExistsSQL("select SEIBAN from " + AppGlobals.SeibTbl + " where NDATE>=" + ledger.MojiIns(AppGlobals.SeikPV1Date) + " and NDATE<=" + ledger.MojiIns(newLastDate)))
                    {
                        MM.WriteSeibRecord("", AppGlobals.SeikPV1Date, newLastDate);
                    }
                }

                //カレンダの修飾日付をクリア
                ui.SetDate(AppGlobals.WideCaleP0, "!!NotRead");

                ledger.EndTrans(MessageTranslator.TransMsg(31606));
                ui.DoingReset(AppGlobals.DoingType.dtCaleKousin);

                SeikRr.Free();
                AppGlobals.Log.Write(1, MessageTranslator.TransMsg(31608)); //カレンダ問合せ完了
                return res;
            }
            catch (Exception ex)
            {
                // An exception rolls back the transaction and resets the in-memory calendar
                // arrays, so no half-built calendar stays in memory; the call returns false.
                ledger.RBTransErr(MessageTranslator.TransMsg(31606), ex);
                ui.NewWideCaleCDays();
                return false;
            }
            finally { AppGlobals.Counter.Stop(); }
        }
        #endregion  作業定数の更新実行

        #region  稼働日選択

        /// <summary>
        /// Makes sure the start date falls on a working day before the real build. When holidays
        /// are excluded it first builds a check-only calendar with every day included and looks at
        /// calendar 1 on StartDate. It then either fails (DoContinue false) or moves StartDate back
        /// to the nearest earlier working point. The option changes are undone in the finally
        /// block, then Cale2Seik does the real build with the caller's IncludeHoliday setting.
        /// </summary>
        public bool Cale2SeikWithHolidayChk(string StartDate, bool FromSeikKoshin = false, bool DoContinue = false)
        {
            string oldInclHol;
            int ttt;

            // With IncludeHoliday already true every day can be a start, so the working-day check
            // is skipped.
            if (Options.IncludeHoliday == false)
            {
                oldInclHol = Options.CalendarRange;
                try
                {
                    // Cale2SeikRead is cleared because the check build below replaces the
                    // in-memory calendar; only a full successful build sets it again.
                    AppGlobals.Cale2SeikRead = false;

                    Options.IncludeHoliday = true;
                    // CalendarRange is replaced by a fixed string built from Options.Maxb for the
                    // check build; the saved value is put back in the finally.
                    Options.CalendarRange = "62, " + ui.ConvS(Options.Maxb, false);
                    // ForMemoryChk true fills memory only: StoreCaleToSeik returns at once, and
                    // the Seik verification and global point setup are skipped.
                    Cale2Seik(StartDate, false, true);

                    bool FindSaku;
                    ttt = ui.CaleFind(StartDate, -1, out FindSaku);

                    // A KadouJikan result of 0 or less for calendar 1 on the start point marks
                    // that point as non-working.
                    if (ui.KadouJikan(ui.GetCDays(1, ttt)) <= 0)
                    {
                        if (!DoContinue)
                        {
                            AppGlobals.Err.Pool(MessageTranslator.TransMsg(45901) + "\r\n"
                                  + MessageTranslator.TransMsg(45902) + "\r\n"
                                  + MessageTranslator.TransMsg(45903) + " = " + ui.ShowDateFormat(StartDate));

                            return false;
                        }

                        // Walks back one point at a time until a working point is found or point 0
                        // is reached. If points 10 and 9 are non-working and 8 is working,
                        // StartDate becomes the date of point 8.
                        while (ttt > 0)
                        {
                            ttt -= 1;
                            if (ui.KadouJikan(ui.GetCDays(1, ttt)) > 0)
                            {
                                break;
                            }
                        }

                        // Reaching point 0 still non-working means no earlier working day exists
                        // in the built range, so the build is refused.
                        if (ttt == 0 && ui.KadouJikan(ui.GetCDays(1, ttt)) <= 0)
                        {
                            AppGlobals.Err.Pool(MessageTranslator.TransMsg(45901) + "\r\n"
                                      + MessageTranslator.TransMsg(45904) + "\r\n"
                                      + MessageTranslator.TransMsg(45905));
                            return false;
                        }

                        StartDate = ui.GetDate(ttt);
                    }
                }
                finally
                {
                    // Restores the saved range and sets IncludeHoliday back to false, its value on
                    // entry to this branch, even on an early return or an exception.
                    Options.CalendarRange = oldInclHol;
                    Options.IncludeHoliday = false;
                }
            }

            return Cale2Seik(StartDate, FromSeikKoshin);
        }

        /// <summary>
        /// Builds the calendar from CaleTbl so that its first stored point is the PV1Date slot.
        /// Unless ForMemoryChk, it writes point dates and calendar values to the Seik calendar rows
        /// and reads them back. It counts working slots forward from today and backward, validates
        /// both ranges, expands the wide arrays with BuildCalendarDays, then sets SaCaleP and the
        /// WideCale points. Everything runs in one transaction that the finally rolls back when the
        /// result is false.
        /// </summary>
        public bool Cale2Seik(string PV1Date, bool FromSeikKoshin = false, bool ForMemoryChk = false)
        {
            // All build state lives in one BuildState, so the StoreCaleToSeik callback sees the
            // same positions that BuildCalendarDays advances.
            BuildState build = new BuildState();
            build.MemoryChk = ForMemoryChk;
            build.Owner = this;
            build.Pv1Date = PV1Date;
            bool res = true;
            build.SeikData = new SeikQuery();
            build.SeikRow = new TSeikRc(0);
            build.CaleReader = new CaleQuery();
            build.CurrentRow = default(TCaleRc);
            // CaleRows is indexed directly by CALES number, so CALES values above 24 do not fit.
            build.CaleRows = new TCaleRc[25];
            build.EndIndex = 1;
            build.StartIndex = 1;
            build.Position = 0;
            build.MemoryPoint = 0;
            build.Index = 0;
            build.CaleSCount = 1;
            build.IncludeHoliday = Options.IncludeHoliday;

            bool Change;
            bool Change2;
            decimal TMod;
            decimal Tmod1;
            string nextfirst0;
            string nextlast0;
            int iDAY;
            string firstdate = "";
            string nextlast = "";

            // -9999 means the PV1Date slot has not been placed yet; StoreCaleToSeik writes nothing
            // until it is found.
            build.StartPoint = -9999;
            build.EndPoint = 0;
            build.Offset = 0;

            //先行して時点合わせをしておかないと日付をデータ変数に読み込む時にエラー発生
            AppGlobals.SaCaleP = 0;
            AppGlobals.WideCaleP0 = 0;
            AppGlobals.WideCaleP1 = 0;

            ui.SetDate(AppGlobals.WideCaleP0, "!!NotRead");

            // NeedMCaleOpen is raised below whenever CaleTbl lacks the months or slots the
            // configured range needs.
            AppGlobals.NeedMCaleOpen = false;

            string fStart;
            string rStart;
            string PV1Date2;
            bool TodayFound;
            int NextOFF = 0;

            build.CaleSeq = new List<int>();

            if (build.Pv1Date.Length == 10)
                build.Pv1Date = ui.CutYMD8(build.Pv1Date) + ui.chokuc(ui.ConvI(TextExtensions.Substr(build.Pv1Date, 8, 2)));
            if (build.Pv1Date.Length != 9)
                build.Pv1Date = ui.CutYMD8(build.Pv1Date) + "1";

            // BuildCalendarDays calls OnRefresh after each month, so each month's expansion is
            // written to the Seik rows as soon as it is built.
            build.OnRefresh = build.StoreCaleToSeik;

            try
            {
                // A return inside the try with res false while this transaction is still open is
                // rolled back in the finally with message 34290.
                ledger.BeginTrans(AppGlobals.cCaleTenkai);

                ui.NewWideCaleCDays();

                // Clears every wide index from 0 to PastDays + CaleAddCount + FutureDays, the size
                // of the wide range used throughout.
                for (int ix = 0; ix <= Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays; ix += 1)
                {
                    ui.SetDate(ix, "");
                }

                // Today is normalized only by the not-nine-characters rule; a value IsDate rejects
                // aborts the build.
                PV1Date2 = AppGlobals.Today19S;
                if (PV1Date2.Length != 9)
                {
                    PV1Date2 = ui.CutYMD8(PV1Date2) + "1";
                }
                if (!ui.IsDate(PV1Date2, false, false))
                {
                    res = false;
                    return res;
                }

                // The earliest month header (CALENO 0, CALES 0) gives firstdate, its first day
                // with slot 1; past counting runs only when today is after it.
                nextfirst0 = ledger.GetStr("select MIN(CALENAME) from " + AppGlobals.CaleTbl + " where CALENO=0 and CALES=0");
                if (TextExtensions.isNotNull(nextfirst0))
                {
                    TMod = ledger.GetDcm("select WDAYNUM1 from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(nextfirst0) + " and CALENO=0 and CALES=0");
                    firstdate = ui.CutYMD8(ui.ConvS(TMod, false)) + "1";
                    if (string.Compare(PV1Date2, firstdate) > 0)
                    {
                        Change = true;
                    }
                    else
                    {
                        Change = false;
                    }
                }
                else
                {
                    Change = false;
                }

                // The latest month header gives nextlast: its last day (WDAYNUM at index DAYN)
                // plus the highest CALES of that month's slot rows. Future counting runs only when
                // nextlast is after today.
                nextlast0 = ledger.GetStr("select MAX(CALENAME) from " + AppGlobals.CaleTbl + " where CALENO=0 and CALES=0");
                if (TextExtensions.isNotNull(nextlast0))
                {
                    iDAY = ledger.GetInt("select DAYN from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(nextlast0) + " and CALENO=0 and CALES=0");
                    Tmod1 = ledger.GetDcm("select WDAYNUM" + iDAY + " from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(nextlast0) + " and CALENO=0 and CALES=0");
                    NextOFF = ledger.GetInt("Select max(CALES) from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(nextlast0) + ")and(CALETYPE=2)and(CALENO=1)");

                    nextlast = ui.CutYMD8(ui.ConvS(Tmod1, false)) + ui.chokuc(NextOFF); //作業日範囲
                    if (string.Compare(nextlast, PV1Date2) > 0)
                    {
                        Change2 = true;
                    }
                    else
                    {
                        Change2 = false;
                    }
                }
                else
                {
                    Change2 = false;
                }

                //本日以降の稼働日を数える
                res = true;
                // The forward count starts at 1 for today; each later working slot adds 1 until
                // CaleAddCount + FutureDays is reached or the data ends.
                build.Index = 1;
                build.PeriodStart = ui.CutYMD8(PV1Date2) + "1";
                build.PeriodName = TextExtensions.Substr(build.PeriodStart, 0, 6);
                rStart = PV1Date2;
                bool found = false;

                // Walks month by month; a month without a header stops the walk without failing
                // it.
                while ((Change2 && build.Index < AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays) & res && !found)
                {
                    if (!build.CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(build.PeriodName) + ")and(CALENO=0)and(CALES=0)"))
                    {
                        break;
                    }

                    build.CaleRow = build.CaleReader.All;

                    // Only the first month starts mid-month: FirstDay moves to the first day not
                    // before today, and clearing PeriodStart makes later months start at day 1.
                    if (TextExtensions.isNotNull(build.PeriodStart))
                    {
                        build.FirstDay = 0;
                        do
                        {
                            build.FirstDay += 1;
                        } while (build.FirstDay < build.CaleRow.DayN && string.Compare(ui.Decim2Cale(build.CaleRow.WdayNum[build.FirstDay]), build.PeriodStart) < 0);

                        build.PeriodStart = "";
                    }
                    else
                    {
                        build.FirstDay = 1;
                    }

                    // Slot rows (CALETYPE 2, CALENO 1) in ascending CALES order fill CaleRows, so
                    // the last CALES read becomes CaleSCount.
                    if (!build.CaleReader.GetSQL("Select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(build.PeriodName) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES"))
                    {
                        ui.MsgS(MessageTranslator.TransMsg(39176) + build.PeriodName);
                        res = false;
                    }
                    else
                    {
                        do
                        {
                            build.CaleRows[build.CaleReader.CaleS] = build.CaleReader.All;

                        } while (build.CaleReader.Next());

                        build.CaleSCount = build.CaleReader.CaleS;

                        for (int iST = build.FirstDay; iST <= build.CaleRow.DayN && !found; iST += 1)
                        {
                            for (int iSET = 1; iSET <= build.CaleSCount && !found; iSET += 1)
                            {
                                // A slot counts when holidays are included or its value on that
                                // day is above 0.
                                if (build.IncludeHoliday || build.CaleRows[iSET].WdayNum[iST] > 0.0M)
                                {
                                    string strWork = ui.CutYMD8(ui.Decim2Cale(build.CaleRow.WdayNum[iST])) + ui.chokuc(iSET);
                                    // Reaching nextlast ends the count. An exact hit counts that
                                    // slot and makes it rStart; a slot past it sets rStart to the
                                    // same slot on the previous day.
                                    if (string.Compare(strWork, nextlast) >= 0)
                                    {
                                        if (strWork == nextlast)
                                        {
                                            rStart = strWork;
                                            build.Index += 1;
                                        }
                                        else
                                        {
                                            rStart = ui.CutYMD8(ui.Decim2Cale(build.CaleRow.WdayNum[iST - 1])) + ui.chokuc(iSET);
                                        }

                                        res = true;
                                        found = true;
                                    }
                                    else if (string.Compare(strWork, rStart) > 0)
                                    {
                                        // Only slots strictly after rStart are counted, which
                                        // skips today's own slot and earlier slots in the first
                                        // month.
                                        build.Index += 1;
                                        rStart = strWork;
                                        if (build.Index >= AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays)
                                        {
                                            res = true;
                                            found = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!found)
                    {
                        // Moves to the next month name through CalcYYMM.
                        build.PeriodName = ui.CalcYYMM(build.PeriodName, 1);
                    }
                }

                // A month without slot rows fails the whole build with message 31598 and ends the
                // transaction.
                if (!res)
                {
                    ui.MsgS(MessageTranslator.TransMsg(31598));
                    ledger.EndTrans(AppGlobals.cCaleTenkai);
                    return res;
                }

                // LDateCalePoint holds only the forward count here; it becomes an absolute index
                // once the backward count is known.
                AppGlobals.LDateCalePoint = build.Index;

                //本日以前の稼働日を数える
                res = true;
                // The backward count mirrors the forward one. It starts at 0, walks days and slots
                // in descending order from today, and stops at CalendarRangePastDays or at
                // firstdate.
                build.Index = 0;
                build.PeriodStart = ui.CutYMD8(PV1Date2) + "1";
                build.PeriodName = TextExtensions.Substr(build.PeriodStart, 0, 6);
                fStart = PV1Date2;
                found = false;

                while ((Change && build.Index < Options.CalendarRangePastDays) & res && !found)
                {
                    if (!build.CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(build.PeriodName) + ")and(CALENO=0)and(CALES=0)"))
                    {
                        break;
                    }

                    build.CaleRow = build.CaleReader.All;

                    // The first month starts at the last day on or before today whose date value
                    // is non-zero; later months start at DAYN.
                    if (TextExtensions.isNotNull(build.PeriodStart))
                    {
                        build.FirstDay = build.CaleRow.DayN + 1;
                        do
                        {
                            build.FirstDay -= 1;
                        } while (build.FirstDay > 1 && (string.Compare(ui.Decim2Cale(build.CaleRow.WdayNum[build.FirstDay]), build.PeriodStart) > 0 || build.CaleRow.WdayNum[build.FirstDay] == 0.0M));

                        build.PeriodStart = "";
                    }
                    else
                    {
                        build.FirstDay = build.CaleRow.DayN;
                    }

                    // Slot rows come in descending CALES order, so CaleSCount is taken from the
                    // first row, the highest CALES.
                    if (!build.CaleReader.GetSQL("Select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(build.PeriodName) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES desc"))
                    {
                        ui.MsgS(MessageTranslator.TransMsg(39176) + build.PeriodName);
                        res = false;
                    }
                    else
                    {
                        build.CaleSCount = build.CaleReader.CaleS;
                        do
                        {
                            build.CaleRows[build.CaleReader.CaleS] = build.CaleReader.All;
                        } while (build.CaleReader.Next());

                        for (int iST = build.FirstDay; iST >= 1 && !found; iST += -1)
                        {
                            for (int iSET = build.CaleSCount; iSET >= 1 && !found; iSET += -1)
                            {
                                // Days whose date value is 0 are skipped for every slot.
                                if (build.CaleRow.WdayNum[iST] != 0.0M)
                                {
                                    if (build.IncludeHoliday || build.CaleRows[iSET].WdayNum[iST] > 0.0M)
                                    {
                                        string strWork = ui.CutYMD8(ui.Decim2Cale(build.CaleRow.WdayNum[iST])) + ui.chokuc(iSET);
                                        // Reaching firstdate ends the count. An exact hit counts
                                        // it; a slot before it sets fStart to the same slot on the
                                        // following day.
                                        if (string.Compare(strWork, firstdate) <= 0)
                                        {
                                            if (strWork == firstdate)
                                            {
                                                fStart = strWork;
                                                build.Index += 1;
                                            }
                                            else
                                            {
                                                fStart = ui.CutYMD8(ui.Decim2Cale(build.CaleRow.WdayNum[iST + 1])) + ui.chokuc(iSET);
                                            }

                                            res = true;
                                            found = true;
                                        }
                                        else if (string.Compare(strWork, fStart) < 0)
                                        {
                                            // Each earlier slot adds 1 to the past count and
                                            // becomes the new fStart.
                                            build.Index += 1;
                                            fStart = strWork;
                                            if (build.Index >= Options.CalendarRangePastDays)
                                            {
                                                res = true;
                                                found = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!found)
                    {
                        build.PeriodName = ui.CalcYYMM(build.PeriodName, -1);
                    }
                }

                if (!res)
                {
                    ui.MsgS(MessageTranslator.TransMsg(31598));
                    ledger.EndTrans(AppGlobals.cCaleTenkai);
                    return res;
                }

                //表示期間を確保
                string acq1;
                // acq1 and ndt2 are the first six characters of the dates PastDays before and
                // FutureDays after today, matching month header names.
                acq1 = TextExtensions.Substr(ui.CalcYYMMDD(AppGlobals.Today19S, -Options.CalendarRangePastDays, ""), 0, 6);

                string ndt2;
                ndt2 = TextExtensions.Substr(ui.CalcYYMMDD(AppGlobals.Today19S, Options.CalendarRangeFutureDays, ""), 0, 6);

                // The count(*) is non-zero only when both month headers exist, since both EXISTS
                // clauses must hold; a zero count raises NeedMCaleOpen.
                if (!AppGlobals.NeedMCaleOpen && ledger.GetInt("select count(*) from " + AppGlobals.CaleTbl + " where exists(select CALENAME from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(acq1) + " and CALENO=0 and CALES=0) and exists(select CALENAME from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(ndt2) + " and CALENO=0 and CALES=0)") == 0)
                {
                    AppGlobals.NeedMCaleOpen = true;
                }

                // Too few working slots in either direction also raises NeedMCaleOpen.
                if (build.Index < Options.CalendarRangePastDays || AppGlobals.LDateCalePoint < Options.CalendarRangeFutureDays)
                {
                    AppGlobals.NeedMCaleOpen = true;
                }

                // The message lists the configured past and future ranges and the month span
                // needed, then the build fails.
                if (AppGlobals.NeedMCaleOpen)
                {
                    ui.MsgS(MessageTranslator.TransMsg(33881) + "\r\n" + "\r\n" + "   " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(35638)
                                      + "\r\n" + "      " + MessageTranslator.TransMsg(35639) + "=" + Convert.ToString(Options.CalendarRangePastDays) + "\r\n" + "      " + MessageTranslator.TransMsg(35640) + "="
                                      + Convert.ToString(Options.CalendarRangeFutureDays) + "\r\n" + "\r\n" + MessageTranslator.TransMsg(33885) + "\r\n" + "   " + MessageTranslator.TransMsg(28257)
                                      + acq1 + " ～ " + ndt2);
                    res = false;
                    return res;
                }

                string Msg_ = "";

                // pmm classifies where the forward count ended. It is -1 when rStart lies from one
                // day before nextlast up to nextlast, a warning only. It is -2 when rStart is past
                // nextlast, which raises NeedMCaleOpen and fails.
                string nextlastMinus1 = ui.CalcYYMMDD(nextlast, -1, "");

                int pmm = 0;

                if (string.Compare(nextlastMinus1, rStart) <= 0 && string.Compare(rStart, nextlast) <= 0)
                {
                    pmm = -1;
                }
                else if (string.Compare(nextlast, rStart) < 0)
                {
                    pmm = -2;
                }

                if (pmm != 0)
                {
                    if (pmm == -2)
                    {
                        Msg_ = MessageTranslator.TransMsg(33886);
                    }
                    else
                    {
                        Msg_ = MessageTranslator.TransMsg(33887);
                    }

                    Msg_ += "\r\n"
                              + "\r\n"
                              + "\r\n"
                              + MessageTranslator.TransMsg(33888)
                              + "\r\n"
                              + "\r\n" + "   " + MessageTranslator.TransMsg(33889) + "=" + ui.ShowDateFormat(rStart)
                              + "\r\n" + "   " + MessageTranslator.TransMsg(33890) + "=" + ui.ShowDateFormat(nextlast)
                              + "\r\n"
                              + "\r\n" + MessageTranslator.TransMsg(36232);

                    ui.MsgS(Msg_);

                    if (pmm == -2)
                    {
                        AppGlobals.NeedMCaleOpen = true;
                        res = false;
                        return res;
                    }
                }

                string Msg_2 = "";

                string PV1DateMinus1 = ui.CalcYYMMDD(build.Pv1Date, -1, "");
                int pmm2 = 0;

                // pmm2 does the same for the backward end. It is -1 when fStart lies from one day
                // before Pv1Date up to Pv1Date, and -2 when fStart is after Pv1Date, so the
                // requested start is not inside the counted past.
                if ((string.Compare(PV1DateMinus1, fStart) <= 0) && (string.Compare(fStart, build.Pv1Date) <= 0))
                {
                    pmm2 = -1;
                }
                else if ((string.Compare(build.Pv1Date, fStart) < 0))
                {
                    pmm2 = -2;
                }

                if (pmm2 != 0)
                {
                    string Msg3 = "";
                    // Coming from SeikKosin, the -1 case gets note 43427 and -2 gets none; other
                    // callers get the boxed note in both cases.
                    if (FromSeikKoshin)
                    {
                        if (pmm2 != -2)
                        {
                            Msg3 = MessageTranslator.TransMsg(43427);
                        }
                    }
                    else
                    {
                        Msg3 = MessageTranslator.TransMsg(43428)
                                 + "\r\n-------------------------------------------------------------------------------\r\n"
                                 + MessageTranslator.TransMsg(34286)
                                 + "\r\n-------------------------------------------------------------------------------";
                    }

                    if (pmm2 == -2)
                    {
                        Msg_2 = MessageTranslator.TransMsg(43429);
                    }
                    else
                    {
                        Msg_2 = MessageTranslator.TransMsg(43430);
                    }
                    Msg_2 += "\r\n"
                               + "\r\n"
                               + "\r\n"
                               + MessageTranslator.TransMsg(43431)
                               + "\r\n"
                               + "\r\n" + "   " + MessageTranslator.TransMsg(43432) + "=" + ui.ShowDateFormat(build.Pv1Date)
                               + "\r\n" + "   " + MessageTranslator.TransMsg(43433) + "=" + ui.ShowDateFormat(fStart)
                               + "\r\n"
                               + "\r\n" + Msg3;

                    // Coming from SeikKosin, a -2 result goes to Err.Exit, and otherwise the user
                    // must confirm to go on. Other callers only see the message and fail on -2.
                    if (FromSeikKoshin)
                    {
                        if (pmm2 == -2)
                        {
                            AppGlobals.Err.Exit(MessageTranslator.TransMsg(43434) + "\r\n"
                                  + "\r\n" + MessageTranslator.TransMsg(43435) + " = " + ui.ShowDateFormat(fStart));
                        }

                        if (!ui.MsgDlg(Msg_2))
                        {
                            res = false;
                            return res;
                        }
                    }
                    else
                    {
                        ui.MsgS(Msg_2);
                        if (pmm2 == -2)
                        {
                            res = false;
                            return res;
                        }
                    }
                }

                // 作業定数編集用の日付配列の作成。
                AppGlobals.FDateCalePoint = ui.Large(0, build.Index);
                // FDateCalePoint is the past count, at least 0, and the forward count is shifted
                // past it; 25 past and 100 forward slots give FDateCalePoint 25 and LDateCalePoint
                // 125.
                AppGlobals.LDateCalePoint = AppGlobals.LDateCalePoint + AppGlobals.FDateCalePoint;

                string nextdate1;
                {
                    int tmpcale;
                    // nextdate1 is the slot right after rStart and bounds the expansion. If
                    // rStart's ninth character decodes to the month's highest CALES, it is the
                    // next day's slot 1; otherwise it is the next CALES on the same day.
                    tmpcale = ledger.GetInt("Select max(CALES) from " + AppGlobals.CaleTbl + " where (CALENAME="
                                                      + ledger.MojiIns(TextExtensions.Substr(rStart, 0, 6))
                                                      + ")and(CALETYPE=2)and(CALENO=1)");
                    // The ninth character decodes as '0'-'9' to 0-9 and 'A' upward to 10 upward; a
                    // final 'B' gives 11.
                    int ccc = Convert.ToInt32(Convert.ToChar(TextExtensions.Substr(rStart, 8)));
                    if (ccc >= 65)
                    {
                        ccc = ccc - 55;
                    }
                    else
                    {
                        ccc = ccc - 48;
                    }

                    if (ccc == tmpcale)
                    {
                        nextdate1 = ui.CutYMD8(ui.CalcYYMMDD(rStart, 1, "")) + "1";
                    }
                    else
                    {
                        nextdate1 = ui.CutYMD8(rStart) + ui.chokuc(ccc + 1);
                    }
                }

                // Expansion fills wide indexes up to LDateCalePoint with the slots from fStart up
                // to nextdate1; StoreCaleToSeik runs after each month through OnRefresh.
                res = build.BuildCalendarDays(0, AppGlobals.LDateCalePoint, fStart, nextdate1);
                if (build.MemoryChk)
                {
                    // The check build only sets SaCaleP to 1 and skips the write-back check, the
                    // range check and the global point setup.
                    AppGlobals.SaCaleP = 1;
                }
                else
                {
                    // A start point past the wide array length means PV1Date could not be placed,
                    // which goes to Err.Exit.
                    if (build.StartPoint - 1 > AppUtilities.WideCale.Length)
                    {
                        AppGlobals.Err.Exit(MessageTranslator.TransMsg(46234) + "\r\n"
                              + "    " + MessageTranslator.TransMsg(28257)
                              + MessageTranslator.TransMsg(46235)
                              + " = " + ui.ShowDateFormat(build.Pv1Date) + "\r\n");
                    }

                    // lastdate is the stored last point date (column PV Options.Maxb of the
                    // SKUBU=-1 row), normalized. Today must lie between Pv1Date and lastdate or
                    // the build fails.
                    decimal tmpPV = ledger.GetDcm("select PV" + Options.Maxb + " from " + AppGlobals.SeikTbl + " where SKUBU=-1");
                    string lastdate = ui.ConvS(tmpPV, false);
                    if (lastdate.Length == 10)
                        lastdate = ui.CutYMD8(lastdate) + ui.chokuc(ui.ConvI(TextExtensions.Substr(lastdate, 8, 2)));
                    if (lastdate.Length != 9)
                        lastdate = ui.CutYMD8(lastdate) + "1";

                    if (string.Compare(PV1Date2, build.Pv1Date) < 0 || string.Compare(lastdate, PV1Date2) < 0)
                    {
                        string Msg_3 = MessageTranslator.TransMsg(33897) + "\r\n"
                                  + "\r\n"
                                  + "   " + MessageTranslator.TransMsg(4887) + "=" + ui.ShowDateFormat(PV1Date2)
                                  + "\r\n" + "   " + MessageTranslator.TransMsg(33778) + "=" + ui.ShowDateFormat(build.Pv1Date) + "-" + ui.ShowDateFormat(lastdate)
                                  + "\r\n" + "\r\n";

                        string work;
                        work = "";
                        if (FromSeikKoshin)
                        {
                            work = MessageTranslator.TransMsg(43436);
                        }
                        else
                        {
                            work = MessageTranslator.TransMsg(43428) + "\r\n-------------------------------------------------------------------------------\r\n" + MessageTranslator.TransMsg(34286) + "\r\n-------------------------------------------------------------------------------";
                        }
                        ui.MsgS(Msg_3 + work);

                        res = false;
                        return res;
                    }

                    build.SeikData = new SeikQuery();
                    // SaCaleP = StartPoint - 1 aligns point 1 with the PV1Date wide index, so the
                    // checks below read dates and CDays by point.
                    AppGlobals.SaCaleP = build.StartPoint - 1;

                    string strA1;
                    strA1 = "" + "\r\n" + MessageTranslator.TransMsg(34287) + "\r\n" + "\r\n"
                                + MessageTranslator.TransMsg(34607) + "\r\n" + "\r\n" + MessageTranslator.TransMsg(42101) + "\r\n"
                                + MessageTranslator.TransMsg(34608);

                    // The rows just written are read back and compared point by point. On any
                    // mismatch the user may rebuild, which calls Cale2Seik again without the
                    // SeikKosin flag.
                    if (build.SeikData.GetSQL("select * from " + AppGlobals.SeikTbl + " where CODE=" + ledger.MojiIns(" Cale")
                                         + " and SKUBU=-1 and BUMO=" + ledger.MojiIns(" Cale")
                                         + " and NEXTBUMO=" + ledger.MojiIns(AppGlobals.NotNextBumo)))
                    {
                        build.SeikRow = build.SeikData.All;
                        for (int iSmong = 1; iSmong <= AppGlobals.Maxb; iSmong += 1)
                        {
                            if (ui.Cale2Decim(ui.GetDateNonErr(iSmong)) != build.SeikRow.PV[iSmong])
                            {
                                if (ui.MsgDlg(MessageTranslator.TransMsg(34288) + strA1))
                                {
                                    // After a successful nested build this call ends its
                                    // transaction with EndTrans and returns res; the globals set
                                    // by the nested build stay in force.
                                    if (Cale2Seik(build.Pv1Date))
                                    {
                                        ledger.EndTrans(AppGlobals.cCaleTenkai);
                                        return res;
                                    }
                                    else
                                    {
                                        ui.MsgS(MessageTranslator.TransMsg(30378));
                                        res = false;
                                        return res;
                                    }
                                }
                                else
                                {
                                    res = false;
                                    return res;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A main calendar row missing after the write fails the build with message
                        // 31594.
                        ui.MsgS(MessageTranslator.TransMsg(31594));
                        res = false;
                        return res;
                    }

                    // Each calendar row is compared with CDays the same way. A missing first
                    // calendar fails; a later missing one is filled from calendar 1 for points
                    // 0..Maxb.
                    for (int ix = 1; ix <= Options.CaleCnt; ix += 1)
                    {
                        if (build.SeikData.GetSQL("select * from "
                        + AppGlobals.SeikTbl + " where CODE =" + ledger.MojiIns(" Cale" + ix)
                        + " and SKUBU=" + Convert.ToString(-(ix + 1)) + " and BUMO=" + ledger.MojiIns(" Cale" + ix)
                        + " and NEXTBUMO=" + ledger.MojiIns(AppGlobals.NotNextBumo)))
                        {
                            build.SeikRow = build.SeikData.All;
                            for (int iSmong = 1; iSmong <= AppGlobals.Maxb; iSmong += 1)
                            {
                                if (ui.GetCDays(ix, iSmong) != build.SeikRow.PV[iSmong])
                                {
                                    if (ui.MsgDlg(MessageTranslator.TransMsg(34289) + strA1))
                                    {
                                        if (Cale2Seik(build.Pv1Date))
                                        {
                                            ledger.EndTrans(AppGlobals.cCaleTenkai);
                                            return res;
                                        }
                                        else
                                        {
                                            ui.MsgS(MessageTranslator.TransMsg(30378));
                                            res = false;
                                            return res;
                                        }
                                    }
                                    else
                                    {
                                        res = false;
                                        return res;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (ix == 1)
                            {
                                ui.MsgS(MessageTranslator.TransMsg(39179));
                                res = false;
                                return res;
                            }
                            else
                            {
                                for (int iSmong = 0; iSmong <= AppGlobals.Maxb; iSmong += 1)
                                {
                                    ui.SetCDays(ix, iSmong, ui.GetCDays(1, iSmong));
                                }
                            }
                        }
                    }

                    // SaCaleP is set to 0 so copying calendar 1 into calendar 0 covers the whole
                    // wide range by index.
                    AppGlobals.SaCaleP = 0;

                    for (int ix = 0; ix <= Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays; ix += 1)
                    {
                        ui.SetCDays(0, ix, ui.GetCDays(1, ix));
                    }

                    // The marker written at WideCaleP0 changes from '!!NotRead' to '!!ReadOK!'
                    // once every check has passed.
                    ui.SetDate(AppGlobals.WideCaleP0, "!!ReadOK!");

                    if (res)
                    {
                        AppGlobals.Cale2SeikRead = true;
                    }

                    AppGlobals.SaCaleP = build.StartPoint - 1; // オープン日

                    // With point p at wide index p + SaCaleP, WideCaleP0 is the point at wide
                    // index 0, WideCaleP1 at index 1 and WideCalePEnd at LDateCalePoint.
                    // StartPoint 26 gives SaCaleP 25, WideCaleP0 -25, WideCaleP1 -24, and with
                    // LDateCalePoint 125, WideCalePEnd 100.
                    AppGlobals.WideCaleP0 = -AppGlobals.SaCaleP; //配列用
                    AppGlobals.WideCaleP1 = 1 - AppGlobals.SaCaleP;
                    AppGlobals.WideCalePEnd = AppGlobals.LDateCalePoint - AppGlobals.SaCaleP;

                    AppGlobals.SeikPV1Date = build.Pv1Date;

                    // TodayPoint is looked up only after SaCaleP is final; MaxNoukiP is TodayPoint
                    // + MaxNoukiB capped at Maxb.
                    AppGlobals.TodayPoint = ui.CaleFind(AppGlobals.Today19S, -1, out TodayFound);
                    AppGlobals.MaxNoukiP = ui.Small(AppGlobals.Maxb, AppGlobals.TodayPoint + Options.MaxNoukiB);

                    // Bucket types are computed last, on the final point layout.
                    Cale2SeikForBucket();
                }

                ledger.EndTrans(AppGlobals.cCaleTenkai);
            }
            catch (Exception ex)
            {
                res = false;
                ledger.RBTransErr(AppGlobals.cCaleTenkai, ex);
            }
            finally
            {
                // Rollback and message 34290 happen only when the result is false and a
                // transaction is still open; otherwise the read time is stamped, including after a
                // false result whose transaction was already ended.
                if (!res && ledger.InTrans())
                {
                    ((SqlBuilder)ledger).RBTrans(AppGlobals.cCaleTenkai);
                    ui.MsgS(MessageTranslator.TransMsg(34290));
                }
                else
                {
                    DateTime Time_ = DateTime.Now;
                    AppGlobals.MyMemoryCalendarReadTime = ui.ConvD(ui.FormatDateTime("yMMddHHmmss", Time_));
                }

                build.SeikData.Free();
                build.CaleReader.Free();
            }

            return res;
        }
        #endregion  稼働日選択

        #region  メモリカレンダー作成
        /// <summary>
        /// Builds the in-memory calendar around the stored calendar rows without rewriting them.
        /// Stored dates and CDays fill the middle of the wide array, and BuildMemoryDays expands
        /// CaleTbl days before the first stored point and after the last one. Power values for the
        /// stored points are read separately. The InitMemoryBase callback finds the wide index of
        /// PV1Date, which becomes point 1. Range checks mirror Cale2Seik, but no Seik row is
        /// written or read back.
        /// </summary>
        public bool Seik2MemoryCalendar(string PV1Date)
        {
            MemoryBuildState memory = new MemoryBuildState();
            memory.Owner = this;
            memory.Pv1Date = PV1Date;
            bool res = true;
            SeikQuery Seik = new SeikQuery();
            TSeikRc oldSeik = new TSeikRc(0);
            memory.CaleReader = new CaleQuery();
            memory.CurrentRow = default(TCaleRc);
            memory.CaleRows = new TCaleRc[25];
            memory.EndIndex = 1;
            memory.StartIndex = 1;
            memory.Point = 0;
            memory.MemoryPoint = 0;
            memory.Index = 0;
            memory.CaleSCount = 1;
            memory.IncludeHoliday = Options.IncludeHoliday;

            bool Change;
            bool Change2;
            decimal TMod;
            decimal Tmod1;
            string nextfirst0;
            string nextlast0;
            int iDAY;
            string firstdate = "";
            string nextlast = "";

            // -9999 until InitMemoryBase finds the wide index holding Pv1Date.
            memory.MemoryBase = -9999;

            AppGlobals.SaCaleP = 0;
            AppGlobals.WideCaleP0 = 0;
            AppGlobals.WideCaleP1 = 0;

            ui.SetDate(AppGlobals.WideCaleP0, "!!NotRead");

            AppGlobals.NeedMCaleOpen = false;

            string fStart;
            string rStart;
            string PV1Date2;
            bool TodayFound;
            int NextOFF = 0;

            memory.SeqList = new List<int>();

            if (memory.Pv1Date.Length == 10)
                memory.Pv1Date = ui.CutYMD8(memory.Pv1Date) + ui.chokuc(ui.ConvI(TextExtensions.Substr(memory.Pv1Date, 8, 2)));
            if (memory.Pv1Date.Length != 9)
                memory.Pv1Date = ui.CutYMD8(memory.Pv1Date) + "1";

            // The callback only records the base index, so nothing reaches the Seik table during
            // expansion.
            memory.OnRefresh = memory.InitMemoryBase;

            try
            {
                ledger.BeginTrans(AppGlobals.cCaleTenkai);

                ui.NewWideCaleCDays();

                for (int ix = 0; ix <= Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays; ix += 1)
                {
                    ui.SetDate(ix, "");
                }

                // PVM1 and PV2 are the stored first and last point dates in nine-character form; a
                // PV2 that IsDate rejects aborts the build.
                string PVM1 = ui.ConvS(ledger.GetDcm("select PV1 from " + AppGlobals.SeikTbl + " where SKUBU=-1"), false);
                if (PVM1.Length == 10)
                    PVM1 = ui.CutYMD8(PVM1) + ui.chokuc(ui.ConvI(TextExtensions.Substr(PVM1, 8, 2)));
                if (PVM1.Length != 9)
                    PVM1 = ui.CutYMD8(PVM1) + "1";
                string PV2 = ui.ConvS(ledger.GetDcm("select PV" + AppGlobals.Maxb + " from " + AppGlobals.SeikTbl + " where SKUBU=-1"), false);
                if (PV2.Length == 10)
                    PV2 = ui.CutYMD8(PV2) + ui.chokuc(ui.ConvI(TextExtensions.Substr(PV2, 8, 2)));
                if (PV2.Length != 9)
                    PV2 = ui.CutYMD8(PV2) + "1";

                if (!ui.IsDate(PV2, false, false))
                {
                    res = false;
                    return res;
                }

                PV1Date2 = AppGlobals.Today19S;
                if (PV1Date2.Length != 9)
                {
                    PV1Date2 = ui.CutYMD8(PV1Date2) + "1";
                }
                if (!ui.IsDate(PV1Date2, false, false))
                {
                    res = false;
                    return res;
                }

                nextfirst0 = ledger.GetStr("select MIN(CALENAME) from " + AppGlobals.CaleTbl + " where CALENO=0 and CALES=0");
                if (TextExtensions.isNotNull(nextfirst0))
                {
                    TMod = ledger.GetDcm("select WDAYNUM1 from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(nextfirst0) + " and CALENO=0 and CALES=0");
                    firstdate = ui.CutYMD8(ui.ConvS(TMod, false)) + "1";
                    if (string.Compare(PV1Date2, firstdate) > 0)
                    {
                        Change = true;
                    }
                    else
                    {
                        Change = false;
                    }
                }
                else
                {
                    Change = false;
                }

                nextlast0 = ledger.GetStr("select MAX(CALENAME) from " + AppGlobals.CaleTbl + " where CALENO=0 and CALES=0");

                if (TextExtensions.isNotNull(nextlast0))
                {
                    iDAY = ledger.GetInt("select DAYN from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(nextlast0) + " and CALENO=0 and CALES=0");
                    Tmod1 = ledger.GetDcm("select WDAYNUM" + iDAY + " from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(nextlast0) + " and CALENO=0 and CALES=0");
                    NextOFF = ledger.GetInt("Select max(CALES) from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(nextlast0) + ")and(CALETYPE=2)and(CALENO=1)");

                    nextlast = ui.CutYMD8(ui.ConvS(Tmod1, false)) + ui.chokuc(NextOFF); //作業日範囲
                    if (string.Compare(nextlast, PV1Date2) > 0)
                    {
                        Change2 = true;
                    }
                    else
                    {
                        Change2 = false;
                    }
                }
                else
                {
                    Change2 = false;
                }

                //作業定数上の本日の時点を探す
                int todayP = 0;
                // todayP is the stored point whose date equals today, and stays 0 when the main
                // row is missing.
                if (Seik.GetSQL("select * from " + AppGlobals.SeikTbl + " where CODE=" + ledger.MojiIns(" Cale")
                                     + " and SKUBU=-1 and BUMO=" + ledger.MojiIns(" Cale")
                                     + " and NEXTBUMO=" + ledger.MojiIns(AppGlobals.NotNextBumo)))
                {
                    string wkDate = "";
                    string wkNextDate = "";
                    for (int ix = 1; ix <= AppGlobals.Maxb; ix++)
                    {
                        wkDate = ui.ConvS(Seik.GetPV(ix), false);
                        if (wkDate.Length == 10)
                            wkDate = ui.CutYMD8(wkDate) + ui.chokuc(ui.ConvI(TextExtensions.Substr(wkDate, 8, 2)));
                        if (wkDate.Length != 9)
                            wkDate = ui.CutYMD8(wkDate) + "1";

                        if (AppGlobals.Today19S == wkDate)
                        {
                            todayP = ix;
                            break;
                        }
                    }

                    // Without an exact match, a second pass picks a point in today's month: the
                    // first one not before today, or whose next point leaves the month, or whose
                    // next date is after today. Failing all of these, it picks the last point,
                    // Maxb.
                    if (todayP == 0)
                    {
                        for (int ix = 1; ix <= AppGlobals.Maxb; ix++)
                        {
                            wkDate = ui.ConvS(Seik.GetPV(ix), false);
                            if (ix != AppGlobals.Maxb)
                            {
                                wkNextDate = ui.ConvS(Seik.GetPV(ix + 1), false);
                            }

                            if (wkDate.Length == 10)
                            {
                                wkDate = ui.CutYMD8(wkDate) + ui.chokuc(ui.ConvI(TextExtensions.Substr(wkDate, 8, 2)));
                                if (ix != AppGlobals.Maxb)
                                {
                                    wkNextDate = ui.CutYMD8(wkNextDate) + ui.chokuc(ui.ConvI(TextExtensions.Substr(wkNextDate, 8, 2)));
                                }
                            }

                            if (wkDate.Length != 9)
                            {
                                wkDate = ui.CutYMD8(wkDate) + "1";
                                if (ix != AppGlobals.Maxb)
                                {
                                    wkNextDate = ui.CutYMD8(wkNextDate) + "1";
                                }
                            }

                            if (AppGlobals.Today19S == wkDate)
                            {
                                todayP = ix;
                                break;
                            }

                            if (ix == AppGlobals.Maxb)
                            {
                                todayP = ix;
                                break;
                            }

                            if (TextExtensions.Substr(AppGlobals.Today19S, 0, 6) == TextExtensions.Substr(wkDate, 0, 6))
                            {
                                if (string.Compare(AppGlobals.Today19S, wkDate) <= 0
                                    || TextExtensions.Substr(AppGlobals.Today19S, 0, 6) != TextExtensions.Substr(wkNextDate, 0, 6)
                                    || string.Compare(AppGlobals.Today19S, wkNextDate) < 0)
                                {
                                    todayP = ix;
                                    break;
                                }
                            }
                        }
                    }
                }

                // futureCount is how many slots beyond the stored range are still needed, and
                // futureBase is where the count starts. PastDays 30, CaleAddCount 10, FutureDays
                // 100, Maxb 60 and todayP 20 give futureCount 60 and futureBase 80, so the count
                // runs to 140.
                int futureCount = Options.CalendarRangeFutureDays - (AppGlobals.Maxb - todayP);
                int futureBase = Options.CalendarRangePastDays + AppGlobals.CaleAddCount + (AppGlobals.Maxb - todayP);

                //作業定数の最終時点以降の稼働日を数える
                res = true;
                // The forward count starts from the stored last date PV2 instead of from today.
                memory.Index = futureBase;
                memory.PeriodStart = ui.CutYMD8(PV2) + "1";
                memory.PeriodName = TextExtensions.Substr(memory.PeriodStart, 0, 6);
                rStart = PV2;
                bool found = false;

                while ((Change2 && memory.Index < futureBase + futureCount) & res && !found)
                {
                    if (!memory.CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(memory.PeriodName) + ")and(CALENO=0)and(CALES=0)"))
                    {
                        break;
                    }

                    memory.CaleRow = memory.CaleReader.All;
                    if (TextExtensions.isNotNull(memory.PeriodStart))
                    {
                        memory.FirstDay = 0;
                        do
                        {
                            memory.FirstDay += 1;
                        } while (memory.FirstDay < memory.CaleRow.DayN && string.Compare(ui.Decim2Cale(memory.CaleRow.WdayNum[memory.FirstDay]), memory.PeriodStart) < 0);

                        memory.PeriodStart = "";
                    }
                    else
                    {
                        memory.FirstDay = 1;
                    }

                    if (!memory.CaleReader.GetSQL("Select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(memory.PeriodName) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES"))
                    {
                        ui.MsgS(MessageTranslator.TransMsg(39176) + memory.PeriodName);
                        res = false;
                    }
                    else
                    {
                        do
                        {
                            memory.CaleRows[memory.CaleReader.CaleS] = memory.CaleReader.All;

                        } while (memory.CaleReader.Next());

                        memory.CaleSCount = memory.CaleReader.CaleS;
                        for (int iST = memory.FirstDay; iST <= memory.CaleRow.DayN && !found; iST += 1)
                        {
                            for (int iSET = 1; iSET <= memory.CaleSCount && !found; iSET += 1)
                            {
                                if (memory.IncludeHoliday || memory.CaleRows[iSET].WdayNum[iST] > 0.0M)
                                {
                                    string strWork = ui.CutYMD8(ui.Decim2Cale(memory.CaleRow.WdayNum[iST])) + ui.chokuc(iSET);
                                    if (string.Compare(strWork, nextlast) >= 0)
                                    {
                                        if (strWork == nextlast)
                                        {
                                            rStart = strWork;
                                            memory.Index += 1;
                                        }
                                        else
                                        {
                                            rStart = ui.CutYMD8(ui.Decim2Cale(memory.CaleRow.WdayNum[iST - 1])) + ui.chokuc(iSET);
                                        }

                                        res = true;
                                        found = true;
                                    }
                                    else if (string.Compare(strWork, rStart) > 0)
                                    {
                                        memory.Index += 1;
                                        rStart = strWork;
                                        if (memory.Index >= futureBase + futureCount)
                                        {
                                            res = true;
                                            found = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!found)
                    {
                        memory.PeriodName = ui.CalcYYMM(memory.PeriodName, 1);
                    }
                }

                if (!res)
                {
                    ui.MsgS(MessageTranslator.TransMsg(31598));
                    ledger.EndTrans(AppGlobals.cCaleTenkai);
                    return res;
                }

                // LDateCalePoint becomes the absolute end index: futureBase plus the slots found.
                AppGlobals.LDateCalePoint = memory.Index;

                //作業定数の先頭時点以前の稼働日を数える
                int pastCount = Options.CalendarRangePastDays + AppGlobals.CaleAddCount - todayP;
                // pastCount is PastDays + CaleAddCount - todayP, the past slots still needed
                // before the stored first point (30 + 10 - 20 = 20 in the example above); the
                // backward count runs from PVM1.
                res = true;
                memory.Index = 0;
                memory.PeriodStart = ui.CutYMD8(PVM1) + "1";
                memory.PeriodName = TextExtensions.Substr(memory.PeriodStart, 0, 6);
                fStart = PVM1;
                found = false;

                while ((Change && memory.Index < pastCount) & res && !found)
                {
                    if (!memory.CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(memory.PeriodName) + ")and(CALENO=0)and(CALES=0)"))
                    {
                        break;
                    }

                    memory.CaleRow = memory.CaleReader.All;

                    if (TextExtensions.isNotNull(memory.PeriodStart))
                    {
                        memory.FirstDay = memory.CaleRow.DayN + 1;
                        do
                        {
                            memory.FirstDay -= 1;
                        } while (memory.FirstDay > 1 && (string.Compare(ui.Decim2Cale(memory.CaleRow.WdayNum[memory.FirstDay]), memory.PeriodStart) > 0 || memory.CaleRow.WdayNum[memory.FirstDay] == 0.0M));

                        memory.PeriodStart = "";
                    }
                    else
                    {
                        memory.FirstDay = memory.CaleRow.DayN;
                    }

                    if (!memory.CaleReader.GetSQL("Select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(memory.PeriodName) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES desc"))
                    {
                        ui.MsgS(MessageTranslator.TransMsg(39176) + memory.PeriodName);
                        res = false;
                    }
                    else
                    {
                        memory.CaleSCount = memory.CaleReader.CaleS;
                        do
                        {
                            memory.CaleRows[memory.CaleReader.CaleS] = memory.CaleReader.All;
                        } while (memory.CaleReader.Next());

                        for (int iST = memory.FirstDay; iST >= 1 && !found; iST += -1)
                        {
                            for (int iSET = memory.CaleSCount; iSET >= 1 && !found; iSET += -1)
                            {
                                if (memory.CaleRow.WdayNum[iST] != 0.0M)
                                {
                                    if (memory.IncludeHoliday || memory.CaleRows[iSET].WdayNum[iST] > 0.0M)
                                    {
                                        string strWork = ui.CutYMD8(ui.Decim2Cale(memory.CaleRow.WdayNum[iST])) + ui.chokuc(iSET);
                                        if (string.Compare(strWork, firstdate) <= 0)
                                        {
                                            if (strWork == firstdate)
                                            {
                                                fStart = strWork;
                                                memory.Index += 1;
                                            }
                                            else
                                            {
                                                fStart = ui.CutYMD8(ui.Decim2Cale(memory.CaleRow.WdayNum[iST + 1])) + ui.chokuc(iSET);
                                            }
                                            res = true;
                                            found = true;
                                        }
                                        else if (string.Compare(strWork, fStart) < 0)
                                        {
                                            memory.Index += 1;
                                            fStart = strWork;
                                            if (memory.Index >= pastCount)
                                            {
                                                res = true;
                                                found = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!found)
                    {
                        memory.PeriodName = ui.CalcYYMM(memory.PeriodName, -1);
                    }
                }

                if (!res)
                {
                    ui.MsgS(MessageTranslator.TransMsg(31598));
                    ledger.EndTrans(AppGlobals.cCaleTenkai);
                    return res;
                }

                //表示期間を確保
                string ag1;
                ag1 = TextExtensions.Substr(ui.CalcYYMMDD(AppGlobals.Today19S, -Options.CalendarRangePastDays, ""), 0, 6);
                string ag2;
                ag2 = TextExtensions.Substr(ui.CalcYYMMDD(AppGlobals.Today19S, Options.CalendarRangeFutureDays, ""), 0, 6);

                if (!AppGlobals.NeedMCaleOpen && ledger.GetInt("select count(*) from " + AppGlobals.CaleTbl + " where exists(select CALENAME from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(ag1) + " and CALENO=0 and CALES=0) and exists(select CALENAME from " + AppGlobals.CaleTbl + " where CALENAME=" + ledger.MojiIns(ag2) + " and CALENO=0 and CALES=0)") == 0)
                {
                    AppGlobals.NeedMCaleOpen = true;
                }

                // LDateCalePoint is compared with the whole range PastDays + CaleAddCount +
                // FutureDays, because futureBase already includes the past part.
                if (memory.Index < pastCount || AppGlobals.LDateCalePoint < Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays)
                {
                    AppGlobals.NeedMCaleOpen = true;
                }

                if (AppGlobals.NeedMCaleOpen)
                {
                    ui.MsgS(MessageTranslator.TransMsg(33881) + "\r\n"
                           + "\r\n" + "   " + MessageTranslator.TransMsg(28257) + MessageTranslator.TransMsg(35638)
                           + "\r\n" + "      " + MessageTranslator.TransMsg(35639) + "=" + Convert.ToString(Options.CalendarRangePastDays)
                           + "\r\n" + "      " + MessageTranslator.TransMsg(35640) + "=" + Convert.ToString(Options.CalendarRangeFutureDays)
                           + "\r\n"
                           + "\r\n" + MessageTranslator.TransMsg(33885)
                           + "\r\n" + "   " + MessageTranslator.TransMsg(28257) + ag1 + " ～ " + ag2);

                    res = false;
                    return res;
                }

                string Msg_ = "";
                string nextlastMinus1 = ui.CalcYYMMDD(nextlast, -1, "");
                int pmm = 0;
                if (string.Compare(nextlastMinus1, rStart) <= 0 && string.Compare(rStart, nextlast) <= 0)
                {
                    pmm = -1;
                }
                else if (string.Compare(nextlast, rStart) < 0)
                {
                    pmm = -2;
                }

                if (pmm != 0)
                {
                    if (pmm == -2)
                    {
                        Msg_ = MessageTranslator.TransMsg(33886);
                    }
                    else
                    {
                        Msg_ = MessageTranslator.TransMsg(33887);
                    }

                    Msg_ += "\r\n"
                        + "\r\n"
                        + "\r\n"
                        + MessageTranslator.TransMsg(33888)
                        + "\r\n"
                        + "\r\n" + "   " + MessageTranslator.TransMsg(33889) + "=" + ui.ShowDateFormat(rStart)
                        + "\r\n" + "   " + MessageTranslator.TransMsg(33890) + "=" + ui.ShowDateFormat(nextlast)
                        + "\r\n"
                        + "\r\n" + MessageTranslator.TransMsg(36232);

                    ui.MsgS(Msg_);

                    if (pmm == -2)
                    {
                        AppGlobals.NeedMCaleOpen = true;
                        res = false;
                        return res;
                    }
                }

                string Msg_2 = "";

                string PV1DateMinus1 = ui.CalcYYMMDD(memory.Pv1Date, -1, "");
                int pmm2 = 0;

                if ((string.Compare(PV1DateMinus1, fStart) <= 0) && (string.Compare(fStart, memory.Pv1Date) <= 0))
                {
                    pmm2 = -1;
                }
                else if ((string.Compare(memory.Pv1Date, fStart) < 0))
                {
                    pmm2 = -2;
                }

                if (pmm2 != 0)
                {
                    // Unlike Cale2Seik, the boxed note is always added here and a -2 result always
                    // fails.
                    string Msg3 = "";
                    Msg3 = MessageTranslator.TransMsg(43428)
                           + "\r\n-------------------------------------------------------------------------------\r\n"
                           + MessageTranslator.TransMsg(34286)
                           + "\r\n-------------------------------------------------------------------------------";

                    if (pmm2 == -2)
                    {
                        Msg_2 = MessageTranslator.TransMsg(43429);
                    }
                    else
                    {
                        Msg_2 = MessageTranslator.TransMsg(43430);
                    }

                    Msg_2 += "\r\n"
                          + "\r\n"
                          + "\r\n"
                          + MessageTranslator.TransMsg(43431) + "\r\n"
                          + "\r\n" + "   " + MessageTranslator.TransMsg(43432) + "=" + ui.ShowDateFormat(memory.Pv1Date)
                          + "\r\n" + "   " + MessageTranslator.TransMsg(43433) + "=" + ui.ShowDateFormat(fStart)
                          + "\r\n"
                          + "\r\n" + Msg3;

                    ui.MsgS(Msg_2);
                    if (pmm2 == -2)
                    {
                        res = false;
                        return res;
                    }
                }

                // 作業定数編集用の日付配列の作成。
                AppGlobals.FDateCalePoint = ui.Large(0, memory.Index);

                // The first expansion fills wide indexes up to FDateCalePoint with the slots from
                // fStart up to PVM1, the part before the stored range.
                res = memory.BuildMemoryDays(0, AppGlobals.FDateCalePoint, fStart, PVM1);
                if (res)
                {
                    // Stored point ix goes to wide index ix + FDateCalePoint, so the stored range
                    // follows the expanded past directly; a missing main row goes to Err.Exit.
                    if (Seik.GetSQL("select * from " + AppGlobals.SeikTbl + " where CODE=" + ledger.MojiIns(" Cale")
                                         + " and SKUBU=-1 and BUMO=" + ledger.MojiIns(" Cale")
                                         + " and NEXTBUMO=" + ledger.MojiIns(AppGlobals.NotNextBumo)))
                    {
                        oldSeik = Seik.All;
                        for (int ix = 1; ix <= AppGlobals.Maxb; ix++)
                        {
                            ui.SetDate(ix + AppGlobals.FDateCalePoint, ui.Decim2Cale(oldSeik.PV[ix]));
                        }
                    }
                    else
                    {
                        AppGlobals.Err.Exit(MessageTranslator.TransMsg(31594));
                    }

                    // Calendar rows load at the same shifted indexes; a missing first calendar
                    // goes to Err.Exit and later missing ones take calendar 1's values.
                    for (int ix = 1; ix <= Options.CaleCnt; ix++)
                    {
                        if (Seik.GetSQL("select * from "
                            + AppGlobals.SeikTbl + " where CODE =" + ledger.MojiIns(" Cale" + ix)
                            + " and SKUBU=" + Convert.ToString(-(ix + 1)) + " and BUMO=" + ledger.MojiIns(" Cale" + ix)
                            + " and NEXTBUMO=" + ledger.MojiIns(AppGlobals.NotNextBumo)))
                        {
                            oldSeik = Seik.All;
                            for (int iy = 1; iy <= AppGlobals.Maxb; iy++)
                            {
                                ui.SetCDays(ix, iy + AppGlobals.FDateCalePoint, oldSeik.PV[iy]);
                            }
                        }
                        else if (ix == 1)
                        {
                            AppGlobals.Err.Exit(MessageTranslator.TransMsg(31595));
                        }
                        else
                        {
                            for (int iy = 0; iy <= AppGlobals.Maxb; iy++)
                            {
                                ui.SetCDays(ix, iy + AppGlobals.FDateCalePoint, ui.GetCDays(1, iy));
                            }
                        }
                    }

                    //省エネカレンダー
                    {
                        string prevdate;
                        prevdate = "";

                        CaleQuery rEKCale = new CaleQuery();
                        TCaleRc tmpEKCale;
                        TCaleRc tmpPowerCale;

                        // Power values for the stored points are filled per power calendar number,
                        // one point per loop pass, month by month from CaleTbl.
                        for (int ix1 = 1; ix1 <= ui.MaxPowerCaleNo; ix1++)
                        {
                            int iSET1 = 1;
                            int ixiEnd = 0;

                            // ixiEnd remembers the point handled in the previous pass. Seeing the
                            // same point again means no day matched; that calls Err.Exit when
                            // UsePowerCalendar is set and otherwise skips the point.
                            while (iSET1 <= AppGlobals.Maxb)
                            {
                                if (iSET1 != ixiEnd)
                                {
                                    ixiEnd = iSET1;
                                }
                                else
                                {
                                    if (Options.UsePowerCalendar)
                                    {
                                        AppGlobals.Err.Exit(MessageTranslator.TransMsg(54946) + "\r\n"
                                              + MessageTranslator.TransMsg(54947) + "\r\n"
                                              + MessageTranslator.TransMsg(54948) + "\r\n"
                                              + MessageTranslator.TransMsg(54949) + "=" + TextExtensions.Substr(prevdate, 0, 6));
                                    }

                                    iSET1 += 1;
                                    ixiEnd = iSET1;
                                }

                                // prevdate is the first eight characters of the current point's
                                // date; its first six pick the month rows.
                                prevdate = TextExtensions.Substr(ui.GetDate(iSET1 + AppGlobals.FDateCalePoint), 0, 8);

                                // Without the month's CALETYPE 1 row, each following point in the
                                // same month whose first eight characters are not after prevdate
                                // gets the fixed value 8.
                                if (!rEKCale.GetSQL("select * from "
                                   + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(TextExtensions.Substr(prevdate, 0, 6))
                                   + ")and(CALETYPE=1)and(CALENO=0)"))
                                {
                                    //省エネなし(標準値)
                                    while (iSET1 <= AppGlobals.Maxb
                                        && TextExtensions.Substr(prevdate, 0, 6) == TextExtensions.Substr(ui.GetDate(iSET1 + AppGlobals.FDateCalePoint), 0, 6)
                                        && string.Compare(TextExtensions.Substr(prevdate, 0, 8), TextExtensions.Substr(ui.GetDate(iSET1 + AppGlobals.FDateCalePoint), 0, 8)) >= 0)
                                    {
                                        ui.SetPowerDays(ix1, iSET1 + AppGlobals.FDateCalePoint, 8M);
                                        iSET1 += 1;
                                    }
                                    continue;
                                }

                                tmpEKCale = rEKCale.All;
                                memory.DayLimit = tmpEKCale.DayN;

                                // The same fixed value applies when the month has no CALETYPE 3
                                // row for this power calendar number.
                                if (!memory.CaleReader.GetSQL("select * from "
                                   + AppGlobals.CaleTbl + " where (CALENAME=" + ledger.MojiIns(TextExtensions.Substr(prevdate, 0, 6))
                                   + ")and(CALETYPE=3)and(CALENO=" + ix1 + ")"))
                                {
                                    //省エネなし(標準値)
                                    while (iSET1 <= AppGlobals.Maxb
                                        && TextExtensions.Substr(prevdate, 0, 6) == TextExtensions.Substr(ui.GetDate(iSET1 + AppGlobals.FDateCalePoint), 0, 6)
                                        && string.Compare(TextExtensions.Substr(prevdate, 0, 8), TextExtensions.Substr(ui.GetDate(iSET1 + AppGlobals.FDateCalePoint), 0, 8)) >= 0)
                                    {
                                        ui.SetPowerDays(ix1, iSET1 + AppGlobals.FDateCalePoint, 8M);
                                        iSET1 += 1;
                                    }
                                    continue;
                                }

                                //省エネあり
                                tmpPowerCale = memory.CaleReader.All;

                                // With both rows present, the day whose CALETYPE 1 date equals
                                // prevdate supplies its CALETYPE 3 value and the next point is
                                // taken.
                                for (int ix2 = 1; ix2 <= memory.DayLimit; ix2 += 1)
                                {
                                    if (prevdate == ui.CutYMD8(ui.Decim2Cale(tmpEKCale.WdayNum[ix2])))
                                    {
                                        ui.SetPowerDays(ix1, iSET1 + AppGlobals.FDateCalePoint, tmpPowerCale.WdayNum[ix2]);

                                        iSET1 += 1;
                                        if (iSET1 > AppGlobals.Maxb)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    string nextdate1;
                    string nextdate2;

                    // nextdate1 is the slot just after PV2, where the second expansion starts,
                    // using the ninth-character rule from Cale2Seik; nextdate2, the slot after
                    // rStart, ends it.
                    int NToff = ledger.GetInt("Select max(CALES) from " + AppGlobals.CaleTbl + " where (CALENAME="
                                      + ledger.MojiIns(TextExtensions.Substr(PV2, 0, 6))
                                      + ")and(CALETYPE=2)and(CALENO=1)");
                    int NToffC = Convert.ToInt32(Convert.ToChar(TextExtensions.Substr(PV2, 8)));
                    if (NToffC >= 65)
                    {
                        NToffC = NToffC - 55;
                    }
                    else
                    {
                        NToffC = NToffC - 48;
                    }

                    if (NToffC == NToff)
                    {
                        nextdate1 = ui.CutYMD8(ui.CalcYYMMDD(PV2, 1, "")) + "1";
                    }
                    else
                    {
                        nextdate1 = ui.CutYMD8(PV2) + ui.chokuc(NToffC + 1);
                    }

                    NToff = ledger.GetInt("Select max(CALES) from " + AppGlobals.CaleTbl + " where (CALENAME="
                                    + ledger.MojiIns(TextExtensions.Substr(rStart, 0, 6))
                                    + ")and(CALETYPE=2)and(CALENO=1)");
                    NToffC = Convert.ToInt32(Convert.ToChar(TextExtensions.Substr(rStart, 8)));
                    if (NToffC >= 65)
                    {
                        NToffC = NToffC - 55;
                    }
                    else
                    {
                        NToffC = NToffC - 48;
                    }

                    if (NToffC == NToff)
                    {
                        nextdate2 = ui.CutYMD8(ui.CalcYYMMDD(rStart, 1, "")) + "1";
                    }
                    else
                    {
                        nextdate2 = ui.CutYMD8(rStart) + ui.chokuc(NToffC + 1);
                    }

                    // The second expansion fills from FDateCalePoint + Maxb up to LDateCalePoint,
                    // right after the stored range.
                    res = memory.BuildMemoryDays(AppGlobals.FDateCalePoint + AppGlobals.Maxb, AppGlobals.LDateCalePoint, nextdate1, nextdate2);
                }

                decimal tmpPV = ledger.GetDcm("select PV" + Options.Maxb + " from " + AppGlobals.SeikTbl + " where SKUBU=-1");
                string lastdate = ui.ConvS(tmpPV, false);
                if (lastdate.Length == 10)
                    lastdate = ui.CutYMD8(lastdate) + ui.chokuc(ui.ConvI(TextExtensions.Substr(lastdate, 8, 2)));
                if (lastdate.Length != 9)
                    lastdate = ui.CutYMD8(lastdate) + "1";

                // Today must lie between the start date and the stored last date, as in Cale2Seik,
                // or the build fails.
                if (string.Compare(PV1Date2, memory.Pv1Date) < 0 || string.Compare(lastdate, PV1Date2) < 0)
                {
                    string Msg_3 = MessageTranslator.TransMsg(33897) + "\r\n"
                              + "\r\n"
                              + "   " + MessageTranslator.TransMsg(4887) + "=" + ui.ShowDateFormat(PV1Date2)
                              + "\r\n" + "   " + MessageTranslator.TransMsg(33778) + "=" + ui.ShowDateFormat(memory.Pv1Date) + "-" + ui.ShowDateFormat(lastdate)
                              + "\r\n" + "\r\n";

                    string work;
                    work = MessageTranslator.TransMsg(43428)
                             + "\r\n-------------------------------------------------------------------------------\r\n"
                             + MessageTranslator.TransMsg(34286)
                             + "\r\n-------------------------------------------------------------------------------";

                    ui.MsgS(Msg_3 + work);

                    res = false;
                    return res;
                }

                AppGlobals.SaCaleP = 0;

                for (int ix = 0; ix <= Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Options.CalendarRangeFutureDays; ix += 1)
                {
                    ui.SetCDays(0, ix, ui.GetCDays(1, ix));
                }

                ui.SetDate(AppGlobals.WideCaleP0, "!!ReadOK!");

                if (res)
                {
                    AppGlobals.Cale2SeikRead = true;
                }

                // MemoryBase from the first expansion sets the offset, so point 1 is the wide
                // index holding Pv1Date; the P0, P1 and PEnd points follow as in Cale2Seik.
                AppGlobals.SaCaleP = memory.MemoryBase - 1;

                AppGlobals.WideCaleP0 = -AppGlobals.SaCaleP;
                AppGlobals.WideCaleP1 = 1 - AppGlobals.SaCaleP;
                AppGlobals.WideCalePEnd = AppGlobals.LDateCalePoint - AppGlobals.SaCaleP;

                AppGlobals.SeikPV1Date = memory.Pv1Date;

                AppGlobals.TodayPoint = ui.CaleFind(AppGlobals.Today19S, -1, out TodayFound);
                AppGlobals.MaxNoukiP = ui.Small(AppGlobals.Maxb, AppGlobals.TodayPoint + Options.MaxNoukiB);

                Cale2SeikForBucket();

                ledger.EndTrans(AppGlobals.cCaleTenkai);
            }
            catch (Exception ex)
            {
                res = false;
                ledger.RBTransErr(AppGlobals.cCaleTenkai, ex);
            }
            finally
            {
                // Same rollback, message and read-time handling as at the end of Cale2Seik.
                if (!res && ledger.InTrans())
                {
                    ((SqlBuilder)ledger).RBTrans(AppGlobals.cCaleTenkai);
                    ui.MsgS(MessageTranslator.TransMsg(34290));
                }
                else
                {
                    DateTime Time_ = DateTime.Now;
                    AppGlobals.MyMemoryCalendarReadTime = ui.ConvD(ui.FormatDateTime("yMMddHHmmss", Time_));
                }

                Seik.Free();
                memory.CaleReader.Free();
            }

            return res;
        }
        #endregion  メモリカレンダー作成

        #region  日付（ＰＶ）の値の割付け
        /// <summary>
        /// Gives each point 1..Maxb a bucket type from how many consecutive points share its month,
        /// looking at the previous point and up to six following ones. Year, half and quarter
        /// patterns on months 01, 04, 07 and 10 are tested first. A month with one point then gets
        /// Month, 6, 5 or 4 points Week, 3 Season10, 2 Season15, anything else Day. A multi-point
        /// group sets a flag and counter so its following points take the same type untested.
        /// </summary>
        public bool Cale2SeikForBucket()
        {
            bool res = false;
            SeikQuery ini = new SeikQuery();

            int SKcnt = 0;
            string currentdate;
            string lastdate;
            string nextdate;
            string nextdate2;
            string nextdate3;
            string nextdate4;
            string nextdate5;
            string nextdate6;
            bool tmpweek1 = false;
            bool tmpweek2 = false;
            bool tmpweek3 = false;
            bool tmpseason1 = false;
            bool tmpseason2 = false;
            bool tmphalf = false;
            bool tmpquarter1A = false;
            bool tmpquarter2A = false;
            bool tmpquarter3A = false;
            decimal SaPVind;
            SaPVind = 0;

            // Fixed string used instead of a date when a look-ahead index falls past the end of
            // the wide array, so the comparisons never read beyond it.
            string ind1 = "111111111";

            // Buckets are computed only when a SKUBU=-1 row exists; the row's content is not read.
            if (ini.GetSQL("select * from " + AppGlobals.SeikTbl + " where SKUBU=(-1)"))
            {
                for (int ix = 1; ix <= AppGlobals.Maxb; ix += 1)
                {
                    SaPVind = ui.ConvD(AppUtilities.TBucketType.Day);

                    currentdate = ui.GetDate(ix);
                    lastdate = ui.GetDate(ix - 1);

                    // Each look-ahead compares ix + k + SaCaleP with WideCale.Length, because
                    // point p is stored at wide index p + SaCaleP.
                    if (ix + 1 + AppGlobals.SaCaleP < AppUtilities.WideCale.Length)
                    {
                        nextdate = ui.GetDate(ix + 1);
                    }
                    else
                    {
                        nextdate = ind1;
                    }

                    if (ix + 2 + AppGlobals.SaCaleP < AppUtilities.WideCale.Length)
                    {
                        nextdate2 = ui.GetDate(ix + 2);
                    }
                    else
                    {
                        nextdate2 = ind1;
                    }

                    if (ix + 3 + AppGlobals.SaCaleP < AppUtilities.WideCale.Length)
                    {
                        nextdate3 = ui.GetDate(ix + 3);
                    }
                    else
                    {
                        nextdate3 = ind1;
                    }

                    if (ix + 4 + AppGlobals.SaCaleP < AppUtilities.WideCale.Length)
                    {
                        nextdate4 = ui.GetDate(ix + 4);
                    }
                    else
                    {
                        nextdate4 = ind1;
                    }

                    if (ix + 5 + AppGlobals.SaCaleP < AppUtilities.WideCale.Length)
                    {
                        nextdate5 = ui.GetDate(ix + 5);
                    }
                    else
                    {
                        nextdate5 = ind1;
                    }

                    if (ix + 6 + AppGlobals.SaCaleP < AppUtilities.WideCale.Length)
                    {
                        nextdate6 = ui.GetDate(ix + 6);
                    }
                    else
                    {
                        nextdate6 = ind1;
                    }

                    // Open groups are handled first: SKcnt counts the points of the group so far,
                    // and the flag clears once the group size is reached.
                    if (tmphalf)
                    {
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Half);
                        // A half group spans 2 points: the January point that opened it and the
                        // next one.
                        if (SKcnt == 2)
                        {
                            SKcnt = 0;
                            tmphalf = false;
                        }
                    }
                    else if (tmpquarter1A)
                    {
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Quarter);

                        // Quarter groups end at SKcnt 4. Opening at 1, 2 or 3 gives groups of 4, 3
                        // or 2 points; a group opened at month 04 (SKcnt 2) covers that point and
                        // two more.
                        if (SKcnt == 4)
                        {
                            SKcnt = 0;
                            tmpquarter1A = false;
                        }
                    }
                    else if (tmpquarter2A)
                    {
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Quarter);

                        if (SKcnt == 4)
                        {
                            SKcnt = 0;
                            tmpquarter2A = false;
                        }
                    }
                    else if (tmpquarter3A)
                    {
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Quarter);

                        if (SKcnt == 4)
                        {
                            SKcnt = 0;
                            tmpquarter3A = false;
                        }
                    }
                    else if (tmpweek1)
                    {
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Week);

                        // Week groups end at SKcnt 6, 5 or 4 for tmpweek1, tmpweek2 and tmpweek3,
                        // matching the number of points found in the month.
                        if (SKcnt == 6)
                        {
                            SKcnt = 0;
                            tmpweek1 = false;
                        }
                    }
                    else if (tmpweek2)
                    {
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Week);

                        if (SKcnt == 5)
                        {
                            SKcnt = 0;
                            tmpweek2 = false;
                        }
                    }
                    else if (tmpweek3)
                    {
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Week);

                        if (SKcnt == 4)
                        {
                            SKcnt = 0;
                            tmpweek3 = false;
                        }
                    }
                    else if (tmpseason1)
                    {
                        // A Season10 group covers 3 points; the three SKcnt branches all set the
                        // same type.
                        SKcnt += 1;
                        if (SKcnt == 1)
                        {
                            SaPVind = ui.ConvD(AppUtilities.TBucketType.Season10);
                        }
                        else if (SKcnt == 2)
                        {
                            SaPVind = ui.ConvD(AppUtilities.TBucketType.Season10);
                        }
                        else if (SKcnt == 3)
                        {
                            SaPVind = ui.ConvD(AppUtilities.TBucketType.Season10);
                        }

                        if (SKcnt == 3)
                        {
                            SKcnt = 0;
                            tmpseason1 = false;
                        }
                    }
                    else if (tmpseason2)
                    {
                        SKcnt += 1;
                        if (SKcnt == 1)
                        {
                            SaPVind = ui.ConvD(AppUtilities.TBucketType.Season15);
                        }
                        else if (SKcnt == 2)
                        {
                            SaPVind = ui.ConvD(AppUtilities.TBucketType.Season15);
                        }
                        if (SKcnt == 2)
                        {
                            SKcnt = 0;
                            tmpseason2 = false;
                        }
                    }

                    //年の判断
                    //対象の年が異なっている場合
                    else if (TextExtensions.Substr(currentdate, 4, 2) == "01"
                          && (TextExtensions.Substr(lastdate, 0, 4) != TextExtensions.Substr(currentdate, 0, 4))
                          && (TextExtensions.Substr(currentdate, 0, 4) != TextExtensions.Substr(nextdate, 0, 4)))
                    {
                        // A January point alone in its year, with the previous and next points in
                        // other years, gets Year.
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Year);
                    }
                    //半期の判断
                    else if (TextExtensions.Substr(currentdate, 4, 2) == "01"
                       && TextExtensions.Substr(nextdate, 4, 2) == "07"
                       && TextExtensions.Substr(currentdate, 0, 4) == TextExtensions.Substr(nextdate, 0, 4))
                    {
                        // January followed directly by July of the same year opens a two-point
                        // Half group.
                        tmphalf = true;
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Half);
                    }
                    else if (TextExtensions.Substr(currentdate, 4, 2) == "07"
                       && TextExtensions.Substr(currentdate, 0, 4) != TextExtensions.Substr(nextdate, 0, 4))
                    {
                        // A July point whose next point is in another year is a Half on its own.
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Half);
                    }
                    //四半期の判断
                    else if (TextExtensions.Substr(currentdate, 4, 2) == "01"
                         && TextExtensions.Substr(nextdate, 4, 2) == "04"
                         && TextExtensions.Substr(currentdate, 0, 4) == TextExtensions.Substr(nextdate, 0, 4))
                    {
                        // January followed by April of the same year opens a four-point Quarter
                        // group. April followed by July opens a three-point group, July followed
                        // by October a two-point group, and October before a year change is a
                        // single Quarter.
                        tmpquarter1A = true;
                        SKcnt += 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Quarter);
                    }
                    else if (TextExtensions.Substr(currentdate, 4, 2) == "04"
                         && TextExtensions.In(TextExtensions.Substr(nextdate, 4, 2), "07")
                         && TextExtensions.Substr(currentdate, 0, 4) == TextExtensions.Substr(nextdate, 0, 4))
                    {
                        tmpquarter2A = true;
                        SKcnt = 2;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Quarter);
                    }
                    else if (TextExtensions.Substr(currentdate, 4, 2) == "07"
                         && TextExtensions.In(TextExtensions.Substr(nextdate, 4, 2), "10")
                         && TextExtensions.Substr(currentdate, 0, 4) == TextExtensions.Substr(nextdate, 0, 4))
                    {
                        tmpquarter3A = true;
                        SKcnt = 3;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Quarter);
                    }
                    else if (TextExtensions.Substr(currentdate, 4, 2) == "10" &&
                            TextExtensions.Substr(currentdate, 0, 4) != TextExtensions.Substr(nextdate, 0, 4))
                    {
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Quarter);
                    }
                    //月の判断
                    //対象の月が異なっている場合
                    else if (TextExtensions.Substr(lastdate, 0, 6) != TextExtensions.Substr(currentdate, 0, 6) &&
                            TextExtensions.Substr(currentdate, 0, 6) != TextExtensions.Substr(nextdate, 0, 6))
                    {
                        // A point alone in its month gets Month.
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Month);
                    }
                    //週の判断
                    else if (TextExtensions.Substr(lastdate, 0, 6) != TextExtensions.Substr(currentdate, 0, 6)
                          && TextExtensions.Substr(currentdate, 0, 6) == TextExtensions.Substr(nextdate, 0, 6)
                          && TextExtensions.Substr(nextdate, 0, 6) == TextExtensions.Substr(nextdate2, 0, 6)
                          && TextExtensions.Substr(nextdate2, 0, 6) == TextExtensions.Substr(nextdate3, 0, 6)
                          && TextExtensions.Substr(nextdate3, 0, 6) == TextExtensions.Substr(nextdate4, 0, 6)
                          && TextExtensions.Substr(nextdate4, 0, 6) == TextExtensions.Substr(nextdate5, 0, 6)
                          && TextExtensions.Substr(nextdate5, 0, 6) != TextExtensions.Substr(nextdate6, 0, 6))
                    {
                        // A month's first point followed by exactly five more in the same month
                        // opens a six-point Week group; five and four points in a month open the
                        // shorter groups below.
                        tmpweek1 = true;
                        SKcnt = 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Week);
                    }
                    else if (TextExtensions.Substr(lastdate, 0, 6) != TextExtensions.Substr(currentdate, 0, 6)
                         && TextExtensions.Substr(currentdate, 0, 6) == TextExtensions.Substr(nextdate, 0, 6)
                         && TextExtensions.Substr(nextdate, 0, 6) == TextExtensions.Substr(nextdate2, 0, 6)
                         && TextExtensions.Substr(nextdate2, 0, 6) == TextExtensions.Substr(nextdate3, 0, 6)
                         && TextExtensions.Substr(nextdate3, 0, 6) == TextExtensions.Substr(nextdate4, 0, 6)
                         && TextExtensions.Substr(nextdate4, 0, 6) != TextExtensions.Substr(nextdate5, 0, 6))
                    {
                        tmpweek2 = true;
                        SKcnt = 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Week);
                    }
                    else if (TextExtensions.Substr(lastdate, 0, 6) != TextExtensions.Substr(currentdate, 0, 6)
                         && TextExtensions.Substr(currentdate, 0, 6) == TextExtensions.Substr(nextdate, 0, 6)
                         && TextExtensions.Substr(nextdate, 0, 6) == TextExtensions.Substr(nextdate2, 0, 6)
                         && TextExtensions.Substr(nextdate2, 0, 6) == TextExtensions.Substr(nextdate3, 0, 6)
                         && TextExtensions.Substr(nextdate3, 0, 6) != TextExtensions.Substr(nextdate4, 0, 6))
                    {
                        tmpweek3 = true;
                        SKcnt = 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Week);
                    }
                    //旬の判断
                    else if (TextExtensions.Substr(lastdate, 0, 6) != TextExtensions.Substr(currentdate, 0, 6)
                           && TextExtensions.Substr(currentdate, 0, 6) == TextExtensions.Substr(nextdate, 0, 6)
                           && TextExtensions.Substr(nextdate, 0, 6) == TextExtensions.Substr(nextdate2, 0, 6)
                           && TextExtensions.Substr(nextdate2, 0, 6) != TextExtensions.Substr(nextdate3, 0, 6))
                    {
                        // A month with exactly three points gives Season10, and one with exactly
                        // two gives Season15.
                        tmpseason1 = true;
                        SKcnt = 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Season10);
                    }
                    else if (TextExtensions.Substr(lastdate, 0, 6) != TextExtensions.Substr(currentdate, 0, 6)
                           && TextExtensions.Substr(currentdate, 0, 6) == TextExtensions.Substr(nextdate, 0, 6)
                           && TextExtensions.Substr(nextdate, 0, 6) != TextExtensions.Substr(nextdate2, 0, 6))
                    {
                        tmpseason2 = true;
                        SKcnt = 1;
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Season15);
                    }
                    else
                    {
                        // Points inside a month with seven or more points, and points after the
                        // first in any month not covered by a group, stay Day.
                        SaPVind = ui.ConvD(AppUtilities.TBucketType.Day);
                    }

                    ui.SetCaleBucket(ix, SaPVind);
                }
            }

            return res;
        }
        #endregion 日付（ＰＶ）の値の割付け

        #region  作業定数の書込み
        /// <summary>
        /// Updates one Seik row, keyed by dstRc's CODE, SKUBU, BUMO and NEXTBUMO, to dstRc's
        /// values. Only PV columns that differ from srcRc are set; SKAKU and SDKAKU always are. PV3
        /// of 5 in srcRc and 0 in dstRc adds ',PV3=' with KakkoF(0). Returns true for an update
        /// count of 0 or more; an exception is pooled through Err.Pool and gives false.
        /// </summary>
        private bool SeikPut(TSeikRc srcRc, TSeikRc dstRc)
        {
            bool x;
            string oldwork = "";
            string exesql = "";
            x = false;
            for (int ix = 1; ix <= AppGlobals.Maxb; ix += 1)
            {
                if (srcRc.PV[ix] != dstRc.PV[ix])
                {
                    oldwork += ",PV" + ix + "=" + ledger.KakkoF(dstRc.PV[ix]);
                }
            }

            // SKAKU and SDKAKU lead the SET list so the PV parts, each starting with a comma,
            // follow them.
            oldwork = "SKAKU=" + dstRc.SKaku + ",SDKAKU=" + dstRc.SDKaku + oldwork;

            if (TextExtensions.isNotNull(oldwork))
            {
                exesql = "update "
                    + AppGlobals.SeikTbl + " Set " + oldwork
                    + " where CODE=" + ledger.MojiIns(dstRc.Code)
                    + " and SKUBU=" + dstRc.SKubu
                    + " and BUMO=" + ledger.MojiIns(dstRc.Bumo)
                    + " and NEXTBUMO=" + ledger.MojiIns(dstRc.NextBumo);

                try
                {
                    // A negative count from ExeSQLNoInputDate shows the statement in a message and
                    // returns false.
                    x = 0 <= ledger.ExeSQLNoInputDate(exesql);
                    if (!x)
                    {
                        ui.MsgS("SeikPut Error Count=0\r\n" + exesql);
                    }
                }
                catch
                {
                    AppGlobals.Err.Pool("SeikPut Error\r\n" + exesql);
                }
            }
            else
            {
                x = true;
            }

            return x;
        }
        #endregion  作業定数の書込み

        #region  カレンダー展開の作業状態
        /// <summary>
        /// State shared by Cale2Seik, BuildCalendarDays and the StoreCaleToSeik callback. It holds
        /// the current wide position, the month and slot rows, the calendar range of the last pass
        /// and the write progress (StartPoint, EndPoint, Offset).
        /// </summary>
        private sealed class BuildState
        {
            /// <summary>
            /// True for a check-only build; StoreCaleToSeik then writes nothing.
            /// </summary>
            public bool MemoryChk;
            /// <summary>
            /// Wide index of the PV1Date slot, -9999 until found; it becomes point 1.
            /// </summary>
            public int StartPoint;
            public SeikCalendarService Owner;
            /// <summary>
            /// Wide index of the last date placed or reached by BuildCalendarDays.
            /// </summary>
            public int Position;
            public string Pv1Date;
            public int EndPoint;
            /// <summary>
            /// Number of points already written to the Seik rows; each StoreCaleToSeik call writes
            /// from Offset + 1.
            /// </summary>
            public int Offset;
            public SeikQuery SeikData;
            public TSeikRc SeikRow;
            /// <summary>
            /// Slot count of the current month, the highest CALES of its slot rows.
            /// </summary>
            public int CaleSCount;
            /// <summary>
            /// Calendars StartIndex up to but not including EndIndex were filled in the last pass
            /// and are the ones StoreCaleToSeik writes.
            /// </summary>
            public int StartIndex;
            public int EndIndex;
            public int Index;
            public int FirstDay;
            public string PeriodStart;
            public string PeriodName;
            /// <summary>
            /// Order in which slots are processed for the current month, rotated so the first
            /// usable slot comes first.
            /// </summary>
            public List<int> CaleSeq;
            public CaleQuery CaleReader;
            public int DayLimit;
            public Action OnRefresh;
            public TCaleRc CaleRow;
            public TCaleRc[] CaleRows;
            public bool IncludeHoliday;
            public TCaleRc CurrentRow;
            /// <summary>
            /// Wide index for power values, advanced once per counted day.
            /// </summary>
            public int MemoryPoint;

            //展開済みのカレンダーを作業定数へ書き込む
            internal void StoreCaleToSeik()
            {
                // Writes the months expanded so far into the Seik calendar rows; it is called
                // through OnRefresh after each month, and check-only builds return at once.
                if (MemoryChk)
                {
                    return;
                }

                //第1回目は、作業実行日と同一の時点を見つける
                if (StartPoint == -9999 && string.Compare(Owner.ui.GetDateNonErr(Position), Pv1Date) >= 0)
                {
                    // On the first call where a placed date has reached Pv1Date, the wide array is
                    // scanned back from Position for an exact match; EndPoint is then StartPoint +
                    // Maxb.
                    for (int ix = Position; ix >= 1; ix--)
                    {
                        if (string.Compare(Owner.ui.GetDateNonErr(ix), Pv1Date) == 0)
                        {
                            StartPoint = ix;
                            EndPoint = StartPoint + AppGlobals.Maxb;
                            break;
                        }
                    }
                }

                // Nothing is written before the start slot is found or once Offset passes
                // EndPoint.
                if (StartPoint == -9999 || Offset > EndPoint)
                {
                    return;
                }

                // SaCaleP is set so GetDateNonErr and GetCDays read by point during the write, and
                // it is reset to 0 at the end.
                AppGlobals.SaCaleP = StartPoint - 1;

                if (SeikData.GetSQL("select * from " + AppGlobals.SeikTbl + " where SKUBU=-1"))
                {
                    SeikRow = SeikData.All;
                }
                else
                {
                    SeikRow.Clear(0);
                }

                // Only points after Offset are set, so earlier months' values are kept. With
                // StartPoint 26 and Position 60 after the first month, Offset becomes 35 and the
                // next call sets points 36 onward.
                for (int ix = Offset + 1; ix <= AppGlobals.Maxb; ix++)
                {
                    SeikRow.PV[ix] = Owner.ui.Cale2Decim(Owner.ui.GetDateNonErr(ix));
                }

                // PV0 is always 0, and SKaku holds the current month's slot count.
                SeikRow.PV[0] = 0;
                SeikRow.SKaku = CaleSCount;

                // An empty Code means no row was found, so a new calendar row is inserted with the
                // keys TempOldSeik2Cale reads; otherwise the found row is updated through Put and
                // Post.
                if (TextExtensions.isNull(SeikRow.Code))
                {
                    SeikRow.SKubu = -1;
                    SeikRow.Code = " Cale";
                    SeikRow.Bumo = SeikRow.Code;
                    SeikData.Insert(SeikRow);
                }
                else
                {
                    SeikData.Put(SeikRow, 0);
                    SeikData.Post(true, false, true);
                }

                // Each calendar filled in this pass goes to its row with SKUBU -(calNo + 1),
                // reading CDays by the pass-relative number calNo - (StartIndex - 1).
                for (int calNo = StartIndex; calNo < EndIndex; calNo++)
                {
                    if (SeikData.GetSQL("select * from " + AppGlobals.SeikTbl + " where SKUBU=" + Convert.ToString(-(calNo + 1))))
                    {
                        SeikRow = SeikData.All;
                    }
                    else
                    {
                        SeikRow.Clear(0);
                    }

                    for (int iy = Offset + 1; iy <= AppGlobals.Maxb; iy++)
                    {
                        SeikRow.PV[iy] = Owner.ui.GetCDays(calNo - (StartIndex - 1), iy);
                    }

                    SeikRow.SKaku = CaleSCount;

                    if (TextExtensions.isNull(SeikRow.Code))
                    {
                        SeikRow.SKubu = -(calNo + 1);
                        SeikRow.Code = " Cale" + calNo;
                        SeikRow.Bumo = SeikRow.Code;
                        SeikData.Insert(SeikRow);
                    }
                    else
                    {
                        SeikData.Put(SeikRow, 0);
                        SeikData.Post(true, false, true);
                    }
                }

                AppGlobals.SaCaleP = 0;

                // Offset becomes the number of points covered so far, measured from StartPoint.
                Offset = Position - StartPoint + 1;
            }

            //リソースカレンダーを日付配列へ展開する
            internal bool BuildCalendarDays(int fromPoint, int toPoint, string fromDate, string toDate)
            {
                // Expands CaleTbl month by month into the wide arrays from index fromPoint. It
                // places the dates of each usable slot from fromDate on, then each calendar's
                // values into CDays and the power values. It stops when toPoint is reached or a
                // placed date reaches toDate. It returns false when a month header is missing,
                // after marking the rest of the range N/A.
                bool res = true;
                Index = fromPoint;
                FirstDay = 0;
                Position = 0;
                CaleSCount = 1;
                bool firstSeq = true;
                // sameCount stays 0, so the cached-row branch below is taken only when CaleSCount
                // is 0; in every other case each calendar row is read from CaleTbl.
                int sameCount = 0;

                // The loop checks the date at Index against toDate, so a month whose placed dates
                // reach toDate ends the expansion.
                while ((string.Compare(Owner.ui.GetDateNonErr(Index), toDate) < 0 && Index < toPoint) & res)
                {
                    PeriodStart = Owner.ui.CutYMD8(fromDate) + "1";
                    PeriodName = TextExtensions.Substr(fromDate, 0, 6);
                    CaleSeq.Clear();

                    // A missing month header fills Index..toPoint with N/A, fails the build and
                    // still calls OnRefresh so the months already built are stored.
                    if (!CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + Owner.ledger.MojiIns(PeriodName) + ")and(CALENO=0)and(CALES=0)"))
                    {
                        Owner.ui.MsgS(MessageTranslator.TransMsg(31596) + PeriodName);
                        for (int ix = Index; ix <= toPoint; ix++)
                        {
                            Owner.ui.SetDate(ix, "     N/A");
                        }
                        res = false;
                        StartIndex = 1;
                        EndIndex = 1;
                        DayLimit = 31;
                        OnRefresh();
                    }
                    else
                    {
                        CaleRow = CaleReader.All;
                        // A month whose last day index DAYN has a date value of 0 goes to
                        // Err.Exit.
                        if (CaleRow.WdayNum[CaleRow.DayN] == 0.0M)
                        {
                            AppGlobals.Err.Exit(MessageTranslator.TransMsg(39175) + PeriodName + "\r\n" + MessageTranslator.TransMsg(35709));
                        }

                        // Slot rows refresh CaleRows and CaleSCount; without them the previous
                        // slot count is kept and slot 1 is cleared.
                        if (CaleReader.GetSQL("Select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + Owner.ledger.MojiIns(PeriodName) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES"))
                        {
                            do
                            {
                                CaleRows[CaleReader.CaleS] = CaleReader.All;
                            } while (CaleReader.Next());
                            CaleSCount = CaleReader.CaleS;
                            firstSeq = true;
                        }
                        else
                        {
                            Owner.ui.MsgS(MessageTranslator.TransMsg(39176) + PeriodName);
                            CaleRows[1].Clear();
                        }

                        FirstDay = 0;
                        Position = Index;
                        DayLimit = CaleRow.DayN;

                        // The first pass places dates: for each day from PeriodStart on, each
                        // usable slot not before fromDate takes the next wide index, until
                        // toPoint.
                        for (int iDay = 1; iDay <= DayLimit; iDay++)
                        {
                            if (Position < toPoint && string.Compare(Owner.ui.Decim2Cale(CaleRow.WdayNum[iDay]), PeriodStart) >= 0)
                            {
                                if (FirstDay == 0)
                                {
                                    FirstDay = iDay;
                                }

                                for (int iSft = 1; iSft <= CaleSCount; iSft++)
                                {
                                    if (Position < toPoint)
                                    {
                                        if (IncludeHoliday || CaleRows[iSft].WdayNum[iDay] != 0.0M)
                                        {
                                            if (string.Compare(Owner.ui.CutYMD8(Owner.ui.Decim2Cale(CaleRow.WdayNum[iDay])) + Owner.ui.chokuc(iSft), fromDate) >= 0)
                                            {
                                                // The first usable slot of the month fixes the
                                                // rotation; with 3 slots and slot 2 first usable,
                                                // CaleSeq becomes 2, 3, 1.
                                                if (firstSeq)
                                                {
                                                    for (int iSeq = iSft; iSeq <= CaleSCount; iSeq++)
                                                    {
                                                        CaleSeq.Add(iSeq);
                                                    }
                                                    for (int iSeq = 1; iSeq <= CaleSCount; iSeq++)
                                                    {
                                                        if (!CaleSeq.Contains(iSeq))
                                                        {
                                                            CaleSeq.Add(iSeq);
                                                        }
                                                    }
                                                    firstSeq = false;
                                                }

                                                Position += 1;
                                                Owner.ui.SetDate(Position, Owner.ui.CutYMD8(Owner.ui.Decim2Cale(CaleRow.WdayNum[iDay])) + Owner.ui.chokuc(iSft));
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // FirstDay 0 means no day of the month was placed, so no values are
                        // written and Index does not move.
                        if (FirstDay != 0)
                        {
                            StartIndex = 1;
                            EndIndex = 1;
                            while (true)
                            {
                                // Starting at 1, calNo runs 1..CaleCnt and breaks at CaleCnt + 1,
                                // leaving EndIndex at CaleCnt + 1, so the enclosing while ends
                                // after one pass.
                                for (int calNo = StartIndex; calNo < StartIndex + Owner.Options.CaleCnt + 1; calNo++)
                                {
                                    EndIndex = calNo;
                                    if (calNo > Owner.Options.CaleCnt)
                                    {
                                        break;
                                    }

                                    for (int iSeq = 0; iSeq < CaleSeq.Count; iSeq++)
                                    {
                                        int shift = CaleSeq[iSeq];
                                        // Each calendar row for this month and slot comes from
                                        // CaleTbl (CALETYPE 2, CALENO calNo, CALES shift); a
                                        // missing one goes to Err.Exit.
                                        if (calNo == 1 && CaleSCount == sameCount)
                                        {
                                            CurrentRow = CaleRows[shift];
                                        }
                                        else if (!CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + Owner.ledger.MojiIns(PeriodName) + ")and(CALETYPE=2)and(CALENO=" + calNo + ")and(CALES=" + shift + ")"))
                                        {
                                            CurrentRow.Clear();
                                            AppGlobals.Err.Exit(MessageTranslator.TransMsg(43933) + "\r\n    " + MessageTranslator.TransMsg(43934) + " : "
                                                + MessageTranslator.TransMsg(3211) + "=" + PeriodName + ", "
                                                + MessageTranslator.TransMsg(44407) + "=" + MessageTranslator.TransMsg(44318) + ", "
                                                + MessageTranslator.TransMsg(3190) + "=" + calNo + ", "
                                                + MessageTranslator.TransMsg(3212) + "=" + shift + "\r\n\r\n" + MessageTranslator.TransMsg(45395));
                                        }
                                        else
                                        {
                                            CurrentRow = CaleReader.All;
                                        }

                                        // For each day, slot shift's value is written at Position
                                        // + shift. Position then advances by the number of usable
                                        // slots that day, so the next day's writes start after
                                        // this day's points.
                                        Position = Index;
                                        for (int iDay = FirstDay; iDay <= DayLimit; iDay++)
                                        {
                                            if (Position + shift <= toPoint)
                                            {
                                                if (IncludeHoliday || CaleRows[shift].WdayNum[iDay] != 0.0M)
                                                {
                                                    Owner.ui.SetCDays(calNo - (StartIndex - 1), Position + shift, CurrentRow.WdayNum[iDay]);
                                                }
                                            }

                                            for (int iNext = 0; iNext < CaleSeq.Count; iNext++)
                                            {
                                                int seq = CaleSeq[iNext];
                                                // Position stops advancing at the end of the wide
                                                // range.
                                                if (Position < Owner.Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Owner.Options.CalendarRangeFutureDays)
                                                {
                                                    if (IncludeHoliday || CaleRows[seq].WdayNum[iDay] != 0.0M)
                                                    {
                                                        if (string.Compare(Owner.ui.CutYMD8(Owner.ui.Decim2Cale(CaleRow.WdayNum[iDay])) + Owner.ui.chokuc(seq), fromDate) >= 0)
                                                        {
                                                            Position += 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                //省エネカレンダー
                                for (int powerNo = 1; powerNo <= Owner.ui.MaxPowerCaleNo; powerNo++)
                                {
                                    // Power values are set once per usable day, judged by slot 1:
                                    // from the CALETYPE 3 row for powerNo, or the fixed value 8
                                    // when that row is missing.
                                    MemoryPoint = Index;
                                    if (!CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + Owner.ledger.MojiIns(PeriodName) + ")and(CALETYPE=3)and(CALENO=" + powerNo + ")"))
                                    {
                                        for (int iDay = FirstDay; iDay <= DayLimit; iDay++)
                                        {
                                            if (MemoryPoint < Owner.Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Owner.Options.CalendarRangeFutureDays)
                                            {
                                                if (IncludeHoliday || CaleRows[1].WdayNum[iDay] != 0.0M)
                                                {
                                                    MemoryPoint += 1;
                                                    Owner.ui.SetPowerDays(powerNo, MemoryPoint, 8M);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        CaleRow = CaleReader.All;
                                        for (int iDay = FirstDay; iDay <= DayLimit; iDay++)
                                        {
                                            if (MemoryPoint < Owner.Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Owner.Options.CalendarRangeFutureDays)
                                            {
                                                if (IncludeHoliday || CaleRows[1].WdayNum[iDay] != 0.0M)
                                                {
                                                    MemoryPoint += 1;
                                                    Owner.ui.SetPowerDays(powerNo, MemoryPoint, CaleRow.WdayNum[iDay]);
                                                }
                                            }
                                        }
                                    }
                                }

                                // OnRefresh writes the finished month before the pass loop ends.
                                OnRefresh();
                                if (EndIndex >= Owner.Options.CaleCnt + 1)
                                {
                                    break;
                                }
                                StartIndex = EndIndex;
                            }

                            // Index continues from the last position reached by the value pass.
                            Index = Position;
                        }

                        // The next month starts at day '00' with a blank ninth character, which
                        // sorts before every real day of that month, so all its days qualify.
                        fromDate = Owner.ui.CalcYYMM(fromDate, 1) + "00 ";
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Same expansion state as BuildState for Seik2MemoryCalendar, without the Seik write
        /// fields; Point plays the role of Position and MemoryBase that of StartPoint.
        /// </summary>
        private sealed class MemoryBuildState
        {
            /// <summary>
            /// Wide index holding Pv1Date, -9999 until InitMemoryBase finds it.
            /// </summary>
            public int MemoryBase;
            public SeikCalendarService Owner;
            public int Point;
            public string Pv1Date;
            public int Index;
            public int FirstDay;
            public int CaleSCount;
            public string PeriodStart;
            public string PeriodName;
            public List<int> SeqList;
            public CaleQuery CaleReader;
            public int StartIndex;
            public int EndIndex;
            public int DayLimit;
            public Action OnRefresh;
            public TCaleRc CaleRow;
            public TCaleRc[] CaleRows;
            public bool IncludeHoliday;
            public TCaleRc CurrentRow;
            public int MemoryPoint;

            //作業実行日と同一の時点を見つける
            internal void InitMemoryBase()
            {
                // Runs after each month. Once a placed date reaches Pv1Date it scans back from
                // Point for the exact slot and fixes MemoryBase; without an exact match MemoryBase
                // stays -9999 and the next call tries again.
                if (MemoryBase == -9999 && string.Compare(Owner.ui.GetDateNonErr(Point), Pv1Date) >= 0)
                {
                    for (int ix = Point; ix >= 1; ix--)
                    {
                        if (string.Compare(Owner.ui.GetDateNonErr(ix), Pv1Date) == 0)
                        {
                            MemoryBase = ix;
                            return;
                        }
                    }
                }
            }

            //リソースカレンダーを日付配列へ展開する
            internal bool BuildMemoryDays(int fromPoint, int toPoint, string fromDate, string toDate)
            {
                // Same expansion as BuildCalendarDays, with Point for the position and
                // InitMemoryBase as the callback, so it fills memory only.
                bool res = true;
                Index = fromPoint;
                FirstDay = 0;
                Point = 0;
                CaleSCount = 1;
                bool firstSeq = true;
                int sameCount = 0;

                while ((string.Compare(Owner.ui.GetDateNonErr(Index), toDate) < 0 && Index < toPoint) & res)
                {
                    PeriodStart = Owner.ui.CutYMD8(fromDate) + "1";
                    PeriodName = TextExtensions.Substr(fromDate, 0, 6);
                    SeqList.Clear();

                    if (!CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + Owner.ledger.MojiIns(PeriodName) + ")and(CALENO=0)and(CALES=0)"))
                    {
                        Owner.ui.MsgS(MessageTranslator.TransMsg(31596) + PeriodName);
                        // As in BuildCalendarDays, a missing month header marks the rest of the
                        // range N/A and fails the expansion.
                        for (int ix = Index; ix <= toPoint; ix++)
                        {
                            Owner.ui.SetDate(ix, "     N/A");
                        }
                        res = false;
                        StartIndex = 1;
                        EndIndex = 1;
                        DayLimit = 31;
                        OnRefresh();
                    }
                    else
                    {
                        CaleRow = CaleReader.All;
                        if (CaleRow.WdayNum[CaleRow.DayN] == 0.0M)
                        {
                            AppGlobals.Err.Exit(MessageTranslator.TransMsg(39175) + PeriodName + "\r\n" + MessageTranslator.TransMsg(35709));
                        }

                        if (CaleReader.GetSQL("Select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + Owner.ledger.MojiIns(PeriodName) + ")and(CALETYPE=2)and(CALENO=1) Order by CALES"))
                        {
                            do
                            {
                                CaleRows[CaleReader.CaleS] = CaleReader.All;
                            } while (CaleReader.Next());
                            CaleSCount = CaleReader.CaleS;
                            firstSeq = true;
                        }
                        else
                        {
                            Owner.ui.MsgS(MessageTranslator.TransMsg(39176) + PeriodName);
                            CaleRows[1].Clear();
                        }

                        FirstDay = 0;
                        Point = Index;
                        DayLimit = CaleRow.DayN;

                        for (int iDay = 1; iDay <= DayLimit; iDay++)
                        {
                            if (Point < toPoint && string.Compare(Owner.ui.Decim2Cale(CaleRow.WdayNum[iDay]), PeriodStart) >= 0)
                            {
                                if (FirstDay == 0)
                                {
                                    FirstDay = iDay;
                                }

                                for (int iSft = 1; iSft <= CaleSCount; iSft++)
                                {
                                    if (Point < toPoint)
                                    {
                                        if (IncludeHoliday || CaleRows[iSft].WdayNum[iDay] != 0.0M)
                                        {
                                            if (string.Compare(Owner.ui.CutYMD8(Owner.ui.Decim2Cale(CaleRow.WdayNum[iDay])) + Owner.ui.chokuc(iSft), fromDate) >= 0)
                                            {
                                                // The first usable slot of the month fixes the
                                                // rotation order in SeqList, the same way CaleSeq is
                                                // built.
                                                if (firstSeq)
                                                {
                                                    for (int iSeq = iSft; iSeq <= CaleSCount; iSeq++)
                                                    {
                                                        SeqList.Add(iSeq);
                                                    }
                                                    for (int iSeq = 1; iSeq <= CaleSCount; iSeq++)
                                                    {
                                                        if (!SeqList.Contains(iSeq))
                                                        {
                                                            SeqList.Add(iSeq);
                                                        }
                                                    }
                                                    firstSeq = false;
                                                }

                                                Point += 1;
                                                Owner.ui.SetDate(Point, Owner.ui.CutYMD8(Owner.ui.Decim2Cale(CaleRow.WdayNum[iDay])) + Owner.ui.chokuc(iSft));
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (FirstDay != 0)
                        {
                            StartIndex = 1;
                            EndIndex = 1;
                            while (true)
                            {
                                // One pass covers calendars 1..CaleCnt, leaving EndIndex at
                                // CaleCnt + 1 so the while ends after it.
                                for (int calNo = StartIndex; calNo < StartIndex + Owner.Options.CaleCnt + 1; calNo++)
                                {
                                    EndIndex = calNo;
                                    if (calNo > Owner.Options.CaleCnt)
                                    {
                                        break;
                                    }

                                    for (int iSeq = 0; iSeq < SeqList.Count; iSeq++)
                                    {
                                        int shift = SeqList[iSeq];
                                        if (calNo == 1 && CaleSCount == sameCount)
                                        {
                                            CurrentRow = CaleRows[shift];
                                        }
                                        else if (!CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + Owner.ledger.MojiIns(PeriodName) + ")and(CALETYPE=2)and(CALENO=" + calNo + ")and(CALES=" + shift + ")"))
                                        {
                                            CurrentRow.Clear();
                                            AppGlobals.Err.Exit(MessageTranslator.TransMsg(43933) + "\r\n    " + MessageTranslator.TransMsg(43934) + " : "
                                                + MessageTranslator.TransMsg(3211) + "=" + PeriodName + ", "
                                                + MessageTranslator.TransMsg(44407) + "=" + MessageTranslator.TransMsg(44318) + ", "
                                                + MessageTranslator.TransMsg(3190) + "=" + calNo + ", "
                                                + MessageTranslator.TransMsg(3212) + "=" + shift + "\r\n\r\n" + MessageTranslator.TransMsg(45395));
                                        }
                                        else
                                        {
                                            CurrentRow = CaleReader.All;
                                        }

                                        // Slot shift's value goes to Point + shift, then Point
                                        // advances by that day's usable slots.
                                        Point = Index;
                                        for (int iDay = FirstDay; iDay <= DayLimit; iDay++)
                                        {
                                            if (Point + shift <= toPoint)
                                            {
                                                if (IncludeHoliday || CaleRows[shift].WdayNum[iDay] != 0.0M)
                                                {
                                                    Owner.ui.SetCDays(calNo - (StartIndex - 1), Point + shift, CurrentRow.WdayNum[iDay]);
                                                }
                                            }

                                            for (int iNext = 0; iNext < SeqList.Count; iNext++)
                                            {
                                                int seq = SeqList[iNext];
                                                if (Point < Owner.Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Owner.Options.CalendarRangeFutureDays)
                                                {
                                                    if (IncludeHoliday || CaleRows[seq].WdayNum[iDay] != 0.0M)
                                                    {
                                                        if (string.Compare(Owner.ui.CutYMD8(Owner.ui.Decim2Cale(CaleRow.WdayNum[iDay])) + Owner.ui.chokuc(seq), fromDate) >= 0)
                                                        {
                                                            Point += 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                //省エネカレンダー
                                for (int powerNo = 1; powerNo <= Owner.ui.MaxPowerCaleNo; powerNo++)
                                {
                                    // Power values come from the CALETYPE 3 row for powerNo, or
                                    // the fixed value 8 when it is missing, one per usable day.
                                    MemoryPoint = Index;
                                    if (!CaleReader.GetSQL("select * from " + AppGlobals.CaleTbl + " where (CALENAME=" + Owner.ledger.MojiIns(PeriodName) + ")and(CALETYPE=3)and(CALENO=" + powerNo + ")"))
                                    {
                                        for (int iDay = FirstDay; iDay <= DayLimit; iDay++)
                                        {
                                            if (MemoryPoint < Owner.Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Owner.Options.CalendarRangeFutureDays)
                                            {
                                                if (IncludeHoliday || CaleRows[1].WdayNum[iDay] != 0.0M)
                                                {
                                                    MemoryPoint += 1;
                                                    Owner.ui.SetPowerDays(powerNo, MemoryPoint, 8M);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        CaleRow = CaleReader.All;
                                        for (int iDay = FirstDay; iDay <= DayLimit; iDay++)
                                        {
                                            if (MemoryPoint < Owner.Options.CalendarRangePastDays + AppGlobals.CaleAddCount + Owner.Options.CalendarRangeFutureDays)
                                            {
                                                if (IncludeHoliday || CaleRows[1].WdayNum[iDay] != 0.0M)
                                                {
                                                    MemoryPoint += 1;
                                                    Owner.ui.SetPowerDays(powerNo, MemoryPoint, CaleRow.WdayNum[iDay]);
                                                }
                                            }
                                        }
                                    }
                                }

                                OnRefresh();
                                if (EndIndex >= Owner.Options.CaleCnt + 1)
                                {
                                    break;
                                }
                                StartIndex = EndIndex;
                            }

                            Index = Point;
                        }

                        // The next month starts at day '00', before every real day of that month.
                        fromDate = Owner.ui.CalcYYMM(fromDate, 1) + "00 ";
                    }
                }

                return res;
            }
        }
        #endregion  カレンダー展開の作業状態
    }
}
