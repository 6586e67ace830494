/*
 * Plans one item's production quantities in SeikRc.PV in place, day index by day index from
 * TodayPoint to AppGlobals.Maxb, while the field ZaikValue carries the running stock, starting
 * from StartZaik. Before the main loop it sets defaults for Hokan and NextBumo, picks the
 * calendar, folds past OiageRc demand into today and may shift SusumiRc quantities to earlier
 * days. Each day in the loop takes one of two paths, fixed or Fmrp, then lot sizing and a possible
 * pull-forward from later days. The loop shares the CalcState object, the fields NotChange, EndLot
 * and BumoCnRc.CaleN, and flags such as hza, Oiage009 and KariSum. After the loop come the KigenRc
 * write-back, period lot gathering, zeroing past Uchikiri, WriteZaikMin and an optional report of
 * days where the balance turns negative.
 */
using System;

namespace OrderEntry
{
    public partial class MrpPlanner
    {
        /// <summary>
        /// 製造,３Ｄ表の計算
        /// </summary>
        public void CalcSeik(AlneNix.TItemMemoryRc MainItemRc, ref AlneNix.TSeikRc SeikRc, AlneNix.TSeikRc OiageRc, AlneNix.TSeikRc MotoRc, AlneNix.TSeikRc ZenkRc, AlneNix.TSeikRc SusumiRc, AlneNix.TSeikRc HikiRc, AlneNix.TSeikRc NeedRc, AlneNix.TSeikRc SubSeikRc, AlneNix.TSeikRc KigenHikiRc, AlneNix.TSeikRc KigenNeedRc, AlneNix.TSeikRc KigenRc, AlneNix.TSeikRc MikomiRc/*入庫未計画*/, decimal Furyou09, decimal StartZaik, ref int Gyaku)
        {
            // state holds the item, this planner and OiageRc, plus the working values Total,
            // LastLot and Remaining that later steps reuse. It must be filled before the
            // callLotDefect delegate is bound to it further down.
            CalcState state = new CalcState();
            state.Item = MainItemRc;//アイテム情報
            state.Owner = this;
            state.Series = OiageRc;
            // In the simplified planning mode, only the stock series is rebuilt, and only when
            // AppStartup.Network.DoCalcStock is on. None of the lot, max or min logic below runs.
            if (EasyMRP)
            {
                if (AlneNix.AppStartup.Network.DoCalcStock)
                {
                    CalcStockSeries(SeikRc, MotoRc, SusumiRc, SubSeikRc, KigenRc, Furyou09, StartZaik);
                }
                // Returning here skips everything below, so ZaikValue, the KigenRc write-back and
                // WriteZaikMin are not touched for this item in this mode.
                return;
            }

            int Oiage009;//ロットまとめ方法（現在）
            int LotHou;//ロットまとめ方法（マスター）
            int Matome;
            int ZaikSyunoN;
            int h;
            int JrnlNo;
            // hza is a three-state flag for pulling quantity forward: 2 means disabled for the
            // rest of the call, 0 means allowed but not requested, and 1 means the current day's
            // shortage must be covered from later days.
            int hza, hzi, hzj, hzx, q1, q2;
            bool ch, MaxOver, SusumiUp;
            string s1, s2, s3, s4, s5, s6;
            decimal ch2, hzk, lfo, KariSum, mz, Kei, Kei2, ww;

            lfo = 0;
            mz = 0;
            state.Total = 0;
            Kei2 = 0;

            // ZaikValue is the running stock balance. Each processed day adds that day's output
            // and subtracts its demand, and the limit checks below compare it with MinZaik,
            // MaxZaik and StartStock.
            ZaikValue = StartZaik;

            decimal ZM;
            bool ShowDetail, Kuto;
            int hz = 0;

            AlneNix.TSeikRc MemRc;
            // MemRc's PV is used in the pull-forward loop as a floor, together with SusumiRc,
            // below which a later day's quantity is not taken.
            memoryStore.SeikMemory.GetSeikMemoryInLoop0(SeikRc.Code, SeikRc.Bumo, SeikRc.NextBumo, 10/*下請H出庫*/, out MemRc);
            // The delegate passes a day index to state.AccumulateDelayedPv. It is invoked only
            // when LotCountTotal is 2 on a shortage, or 2 or 12 when stock is refilled to
            // StartStock.
            System.Action<int> callLotDefect = new System.Action<int>(state.AccumulateDelayedPv);
            // Only items with a nonzero Kuriage start with hza 0 and can pull quantity forward.
            // Any other item starts at 2, which keeps the pull-forward block off for the whole
            // call.
            if (state.Item.Kuriage != 0)
            {
                hza = 0;
            }
            else
            {
                hza = 2;
            }
            MaxOver = false;
            SeikRc.PV[0] = 0.0M;
            // GetCaleNo's result goes into BumoCnRc.CaleN, which every GetCDays and CaleOiageNr
            // call in the main loop reads. When LotCountTotal is 0, CaleN keeps whatever value it
            // already had and EndLot is 0.
            if (state.Item.LotCountTotal != 0)
            {
                BumoCnRc.CaleN = GetCaleNo(state.Item.Code, HikiRc.Code, HikiRc.Bumo, SeikRc.Bumo, HikiRc.NextBumo, SeikRc.NextBumo, state.Item.DoMultiple, 2, 1);
                // EndLot is the day from CaleOiageNr on TodayPoint with offset -(LotKikan - 1).
                // The LotCountTotal 1/11 lot step later walks back from it by the item's lead
                // time.
                EndLot = Calendar.CaleOiageNr(TodayPoint, -(state.Item.LotKikan - 1), BumoCnRc.CaleN, true);
            }
            else
            {
                EndLot = 0;
            }

            AlneNix.TSeikRc PusCanRc;//借繰上の出庫調整分
            // Past demand from day 1 to TodayPoint-1 is added into today's slot, so it counts as
            // due today. For example, PV[1]=3, PV[2]=4 and PV[3]=5 with TodayPoint 3 gives
            // PV[3]=12. The earlier slots are left as they are, and the main loop never reads
            // them.
            for (int c = 1; c < TodayPoint; c++)
            {
                OiageRc.PV[TodayPoint] = OiageRc.PV[TodayPoint] + OiageRc.PV[c];
            }
            // An empty Hokan is filled from the database only when PickKu is in PickKoSet and
            // DoMultiple is in MultiHikiSet. Otherwise it is copied from HikiRc.
            if (AlneNix.TextExtensions.isNullBumo(SeikRc.Hokan))
            {
                if (AlneNix.TextExtensions.In(state.Item.PickKu, AlneNix.AppGlobals.PickKoSet) && AlneNix.TextExtensions.In(state.Item.DoMultiple, AlneNix.AppGlobals.MultiHikiSet))
                {
                    SeikRc.Hokan = database.GetHokan(SeikRc.Code, SeikRc.Bumo);
                }
                else
                {
                    SeikRc.Hokan = HikiRc.Hokan;
                }
            }

            // A missing NextBumo, or one equal to NotNextBumo, is taken from HikiRc so that the
            // record has a usable next department.
            if (AlneNix.TextExtensions.isNullBumo(SeikRc.NextBumo) || SeikRc.NextBumo == AlneNix.AppGlobals.NotNextBumo)
            {
                SeikRc.NextBumo = HikiRc.NextBumo;
            }
            Oiage009 = 0;
            // LotCount packs two digits. The ones digit LotHou is the lot method and the tens
            // digit Matome is a switch. For example, 12 gives LotHou 2 and Matome 1, and Matome 1
            // turns lot rounding off on fixed-path days.
            LotHou = state.Item.LotCount % 10;
            Matome = state.Item.LotCount / 10;
            ZaikSyunoN = 0;
            KariSum = 0;
            ShowDetail = true;
            // PusCanRc records per day how much SusumiRc quantity the shifts in this method added
            // (+) or removed (-). Each shift adds to one day and takes the same amount from
            // another, so its entries balance across days.
            PusCanRc = new AlneNix.TSeikRc(0);

            // Because && binds tighter than ||, a seiban item (DoSeiban in bs_SeibanSet) enters
            // this block on its own. Any other item needs ttSusumiKuriageFixed, Kuriage 1, a
            // SusumiRc code, and either not UkemiFMRP or a positive FixKikan.
            if (ttSusumiKuriageFixed && state.Item.Kuriage == 1 && AlneNix.TextExtensions.isNotNull(SusumiRc.Code) && (!UkemiFMRP || FixKikan > 0) || AlneNix.TextExtensions.In(state.Item.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet))
            {
                // Under UkemiFMRP only the days after SelectKaku(FixedPeriod) up to FixKikan are
                // checked; otherwise TodayPoint to Maxb. If q1 ends up above q2, the loop does
                // nothing.
                if (UkemiFMRP)
                {
                    q1 = SeikRc.SelectKaku(state.Item.FixedPeriod) + 1;
                    q2 = FixKikan;
                }
                else
                {
                    q1 = TodayPoint;
                    q2 = AlneNix.AppGlobals.Maxb;
                }
                for (int c = q1; c <= q2; c++)
                {
                    // A day c whose production is below its SusumiRc is handled by scanning every
                    // earlier day d from today. A day d qualifies when its spare (SeikRc minus
                    // ZenkRc) covers ZenkRc.PV[c] minus SeikRc.PV[c].
                    if (SeikRc.PV[c] < SusumiRc.PV[c])
                    {
                        for (int d = TodayPoint; d < c; d++)
                        {
                            //借りられる余裕のある日付けに、借りられる数量を順次遡って貸す
                            if (SeikRc.PV[d] - ZenkRc.PV[d] >= ZenkRc.PV[c] - SeikRc.PV[c])
                            {
                                // Whole move: when d's spare after its own SusumiRc exceeds
                                // SusumiRc.PV[c], all of c's amount goes to d. For example, Seik
                                // 10, Zenk 2 and Susumi 1 leave a spare of 7, so Susumi[c]=5
                                // moves, giving Susumi[d]=6 and Susumi[c]=0. The scan continues
                                // with later d, which then move nothing.
                                if (SeikRc.PV[d] - ZenkRc.PV[d] - SusumiRc.PV[d] > SusumiRc.PV[c])
                                {
                                    SusumiRc.PV[d] = SusumiRc.PV[d] + SusumiRc.PV[c];
                                    PusCanRc.PV[d] = PusCanRc.PV[d] + SusumiRc.PV[c];

                                    PusCanRc.PV[c] = PusCanRc.PV[c] - SusumiRc.PV[c];
                                    SusumiRc.PV[c] = 0;
                                }
                                else if (SeikRc.PV[d] - ZenkRc.PV[d] - SusumiRc.PV[d] > 0 && SusumiRc.PV[d] == 0)
                                {
                                    SusumiRc.PV[c] = SusumiRc.PV[c] - (SeikRc.PV[d] - ZenkRc.PV[d] - SusumiRc.PV[d]);

                                    PusCanRc.PV[c] = PusCanRc.PV[c] - (SeikRc.PV[d] - ZenkRc.PV[d] - SusumiRc.PV[d]);
                                    PusCanRc.PV[d] = PusCanRc.PV[d] + SeikRc.PV[d] - ZenkRc.PV[d];

                                    SusumiRc.PV[d] = SeikRc.PV[d] - ZenkRc.PV[d];
                                }
                            }
                        }
                    }
                }
                // The shifted SusumiRc is written once, after every c has been checked.
                WriteSusumi(SusumiRc);
            }
            // ZM starts at the item's ZaikMin, is updated through Calendar.Small on each
            // fixed-path day, and is handed to WriteZaikMin after the loop. Kuto turns true on the
            // first Fmrp-path day, and the LotCountTotal 11 rounding below waits for it.
            ZM = state.Item.ZaikMin;
            Kuto = false;
            for (int c = TodayPoint; c <= AlneNix.AppGlobals.Maxb; c++)
            {
                hz = 0;
                // A day is skipped when GetCDays is 0, it is not the last day, and net production,
                // OiageRc, KigenRc and MikomiRc are all 0. The Kigen step at the bottom of the
                // loop still runs for skipped days.
                if (!(Calendar.GetCDays(BumoCnRc.CaleN, c) == 0 && c < AlneNix.AppGlobals.Maxb && SeikRc.PV[c] - SusumiRc.PV[c] + SubSeikRc.PV[c] == 0 && OiageRc.PV[c] == 0 && KigenRc.PV[c] == 0 && MikomiRc.PV[c] == 0))
                {
                    bool Skip = false;
                    bool Fmrp = true;
                    state.Total = 0.0M;
                    // NotChange marks days whose quantity must stay as planned. The later steps
                    // then log the needed change and move stock, but keep SeikRc. The parentheses
                    // group the SelectKaku and FixedPeriod 2/3 test with the seiban test as one
                    // alternative.
                    if ((!UkemiFMRP && ttFixFusokuPlan) || c <= FixKikan || (c <= SeikRc.SelectKaku(state.Item.FixedPeriod) && AlneNix.TextExtensions.In(state.Item.FixedPeriod, new int[] { 2, 3 }) || AlneNix.TextExtensions.In(state.Item.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet)))
                    {
                        NotChange = true;
                    }
                    else
                    {
                        NotChange = false;
                    }
                    // Both dates are compared as plain strings, which is correct only while they
                    // share a format that sorts like dates. The reset is made on state.Item, so it
                    // holds for every later day of the loop.
                    if (AlneNix.TextExtensions.isNotNull(state.Item.Uchikiri) && string.Compare(Calendar.GetDate(c), state.Item.Uchikiri) > 0)
                    {
                        state.Item.MinZaik = 0;
                        state.Item.StartStock = 0;
                    }
                    // After StZaikEnd, StartStock falls to MinZaik, which is 0 if Uchikiri has
                    // also passed.
                    if (AlneNix.TextExtensions.isNotNull(state.Item.StZaikEnd) && string.Compare(Calendar.GetDate(c), state.Item.StZaikEnd) > 0)
                    {
                        state.Item.StartStock = state.Item.MinZaik;
                    }
                    // Fixed path: a day inside SelectKaku, any day when not UkemiFMRP, or a
                    // NotChange day. An item with ChangeKaku 1 never takes it, so Fmrp stays true
                    // and the day goes to the replanning block further down.
                    if (c <= SeikRc.SelectKaku(state.Item.FixedPeriod) || !UkemiFMRP || NotChange)
                    {
                        if (state.Item.ChangeKaku != 1)
                        {
                            Fmrp = false;
                            // ZaikSyunoN counts fixed-path days with nonzero ZenkRc for MinasiKubu
                            // 1 or 3-6. The shortage allowance below applies only while the count
                            // is exactly 1, from the first such day until the next one.
                            if (AlneNix.TextExtensions.In(state.Item.MinasiKubu, new int[] { 1, 3, 4, 5, 6 }) && ZenkRc.PV[c] != 0)
                            {
                                ZaikSyunoN++;
                            }

                            // With Matome 1 these days get no lot method; otherwise they use
                            // LotHou.
                            if (Matome == 1)
                            {
                                Oiage009 = 0;
                            }
                            else
                            {
                                Oiage009 = LotHou;
                            }
                            // hza drops back to 0 each fixed day, clearing a request from a
                            // previous day, unless it has reached 2.
                            if (hza < 2)
                            {
                                hza = 0;
                            }

                            // The fixed-path stock update counts net production scaled by Furyou09
                            // through Zf45, less demand, plus KigenRc. For example, Seik 100,
                            // Susumi 0, Sub 0, Furyou09 0.98, Oiage 50 and Kigen 0 add Zf45(98) −
                            // 50.
                            ZaikValue = ZaikValue + Calendar.Zf45((SeikRc.PV[c] - SusumiRc.PV[c] + SubSeikRc.PV[c]) * Furyou09) - OiageRc.PV[c] + KigenRc.PV[c];
                            ZM = Calendar.Small(ZaikValue, ZM);
                            // Upper limit: the day's quantity is cut by the excess over MaxZaik.
                            // For example, Seik 100, Furyou09 1, MaxZaik 500 and ZaikValue 560
                            // give Total = 100 + 500 − 560 = 40. The stock is later reduced by 60
                            // at the common stock update.
                            if (state.Item.MaxZaik != 0 && ZaikValue - state.Item.MaxZaik > AlneNix.AppStartup.Network.Gosa)
                            {
                                // cqe keeps the original quantity for the journal, because later
                                // steps may overwrite SeikRc.PV[c].
                                decimal cqe = SeikRc.PV[c];

                                state.Total = Calendar.RoundVolume(SeikRc.PV[c] * Furyou09) + state.Item.MaxZaik - ZaikValue;
                                //Jrnl出力 "上限繰下げ"
                                WriteJrnl(false, 100, AlneNix.MessageTranslator.TransMsg(42850), new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20141), state.Item.Name, AlneNix.MessageTranslator.TransMsg(5433), SeikRc.Bumo, AlneNix.MessageTranslator.TransMsg(42851), HenkouBi(c), AlneNix.MessageTranslator.TransMsg(20144), Calendar.FloatToStrP(cqe, state.Item.PDigits), AlneNix.MessageTranslator.TransMsg(20145), Calendar.FloatToStrP(state.Total, state.Item.PDigits) + "  ", Calendar.FloatToStrP(ZenkRc.PV[c], state.Item.PDigits) + " -> " + state.Total.ToString() + " " }, 1);
                                // The editor line and detail journal are produced only when not
                                // UkemiFMRP or on NotChange days, with JrnlNo 91 for seiban, 90
                                // when not UkemiFMRP, and 89 otherwise. After the first NotChange
                                // message ShowDetail turns false for the rest of the call, so
                                // later messages drop s2 and the line break.
                                if (!UkemiFMRP || NotChange)
                                {
                                    LogHeader();
                                    s4 = "";
                                    s5 = "";
                                    if (AlneNix.TextExtensions.In(state.Item.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet))
                                    {
                                        s1 = AlneNix.MessageTranslator.TransMsg(36054);
                                        s2 = AlneNix.MessageTranslator.TransMsg(6343);
                                        s3 = AlneNix.MessageTranslator.TransMsg(6343);
                                        JrnlNo = 91;
                                    }
                                    else
                                    {
                                        if (!UkemiFMRP)
                                        {
                                            s1 = AlneNix.MessageTranslator.TransMsg(36055);
                                            if (ShowDetail)
                                            {
                                                s1 += "\r\n";
                                            }
                                            JrnlNo = 90;
                                        }
                                        else
                                        {
                                            s1 = AlneNix.MessageTranslator.TransMsg(36056);
                                            if (ShowDetail)
                                            {
                                                s1 += "\r\n";
                                            }
                                            JrnlNo = 89;
                                        }
                                        if (NotChange)
                                        {
                                            if (ShowDetail)
                                            {
                                                s2 = AlneNix.MessageTranslator.TransMsg(38149) + AlneNix.AppGlobals.cFMRPKoteiStr2 + AlneNix.MessageTranslator.TransMsg(38150) + AlneNix.AppGlobals.cFMRPKoteiStr3 + AlneNix.MessageTranslator.TransMsg(38151);
                                            }
                                            else
                                            {
                                                s2 = "";
                                            }
                                            s3 = AlneNix.MessageTranslator.TransMsg(38149) + AlneNix.AppGlobals.cFMRPKoteiStr2 + AlneNix.MessageTranslator.TransMsg(38150) + AlneNix.AppGlobals.cFMRPKoteiStr3 + AlneNix.MessageTranslator.TransMsg(38151);
                                            ShowDetail = false;
                                        }
                                        else
                                        {
                                            s2 = AlneNix.MessageTranslator.TransMsg(36058) + Calendar.ConvS(state.Item.LotSize, false) + ")";
                                            s3 = AlneNix.MessageTranslator.TransMsg(15463);
                                            s4 = AlneNix.MessageTranslator.TransMsg(20153);
                                            s5 = Calendar.ConvS(state.Item.LotSize, false);
                                        }
                                    }
                                    //プリント
                                    WriteToEditor(SeikRc.Bumo + " " + SeikRc.Code + " " + state.Item.Name +
                                        AlneNix.AppGlobals.JrnlIndentSpc + HenkouBi(c) + AlneNix.AppGlobals.JrnlIndentSpc +
                                        Calendar.FloatToStrP(SeikRc.PV[c], state.Item.PDigits) + " -> " +
                                        Calendar.FloatToStrP(state.Total, state.Item.PDigits) + s1 + s2);
                                    //納期が変更になる明細
                                    WriteJrnl(false, JrnlNo, s1.Trim() + s3.Trim(), new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20141), state.Item.Name, AlneNix.MessageTranslator.TransMsg(5433), SeikRc.Bumo, AlneNix.MessageTranslator.TransMsg(20154), HenkouBi(c), AlneNix.MessageTranslator.TransMsg(20144), Calendar.FloatToStrP(SeikRc.PV[c], state.Item.PDigits), AlneNix.MessageTranslator.TransMsg(20155), Calendar.FloatToStrP(state.Total, state.Item.PDigits), s4, s5 }, 1);
                                    // This path passes an empty date to AllOyaWrite, while the
                                    // lower-limit and pull-forward paths pass Calendar.GetDate(c).
                                    AllOyaWrite(SeikRc.Code, "", state.Item.ParentFlag);
                                }
                                // A negative cut, where stock exceeds the limit by more than the
                                // whole day, is clamped to 0. Journal 88 is written only for the
                                // first such day, because MaxOver is set below and never cleared.
                                if (state.Total < 0.0M)
                                {
                                    state.Total = 0.0M;
                                    if (!MaxOver)
                                    {
                                        WriteJrnl(true, 88, AlneNix.MessageTranslator.TransMsg(2524), new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20156), Calendar.Kakko(c) }, 1);
                                    }
                                }
                                // On NotChange days the planned quantity is restored and the stock
                                // is pinned at MaxZaik. Skip stays false, so rounding and lot
                                // steps still run on the restored quantity.
                                if (NotChange)
                                {
                                    state.Total = SeikRc.PV[c];
                                    ZaikValue = state.Item.MaxZaik;//ここで上限後の繰下げ分が反映
                                }
                                MaxOver = true;
                            }
                            else if (state.Item.Kuriage == 0 && OiageRc.PV[c] == 0 && c > TodayPoint && ZaikValue >= state.Item.MinZaik)
                            {
                                // An item with Kuriage 0 gets no change on a later day with no
                                // demand and stock already at or above MinZaik.
                                Skip = true;
                            }
                            else
                            {
                                // Allowed shortage: while ZaikSyunoN is 1, a gap below MinZaik is
                                // accepted and the stock set to MinZaik in two cases. MinasiKubu
                                // 3-6 needs the gap below MinasiZaikGosa. MinasiKubu 1 needs
                                // gap×100 ≤ MinasiGendo×Oiage, or MinasiGendo 0. For example,
                                // MinasiGendo 10 and Oiage 200 allow a gap up to 20.
                                if (ZaikSyunoN == 1 && state.Item.MinZaik - ZaikValue > AlneNix.AppStartup.Network.Gosa)
                                {
                                    if (AlneNix.TextExtensions.In(state.Item.MinasiKubu, new int[] { 3, 4, 5, 6 }) && state.Item.MinZaik - ZaikValue < MinasiZaikGosa
                                        || AlneNix.TextExtensions.In(state.Item.MinasiKubu, new int[] { 1 }) && ((state.Item.MinZaik - ZaikValue) * 100 <= state.Item.MinasiGendo * OiageRc.PV[c] || state.Item.MinasiGendo == 0))
                                    {
                                        WriteJrnl(true, 53, AlneNix.MessageTranslator.TransMsg(24012), new string[] { AlneNix.MessageTranslator.TransMsg(1612), state.Item.Code, AlneNix.MessageTranslator.TransMsg(20519), HenkouBi(c), AlneNix.MessageTranslator.TransMsg(20520), database.KakkoF(state.Item.MinZaik - ZaikValue) }, 1);
                                        ZaikValue = state.Item.MinZaik;
                                    }
                                }

                                // Without a gap above Gosa the day stays as planned. Otherwise the
                                // new quantity is the day's output plus the gap. For example, Seik
                                // 100, Susumi 0, Furyou09 1, MinZaik 300 and ZaikValue 250 give
                                // Total 150.
                                if (!(state.Item.MinZaik - ZaikValue > AlneNix.AppStartup.Network.Gosa))
                                {
                                    Skip = true;
                                }
                                else
                                {
                                    //下限割れに伴う製造不足の場合
                                    state.Total = Calendar.RoundVolume((SeikRc.PV[c] - SusumiRc.PV[c]) * Furyou09 + SusumiRc.PV[c]) + state.Item.MinZaik - ZaikValue;
                                    if (state.Item.LotCountTotal == 2)
                                    {
                                        callLotDefect(c);
                                    }
                                    // Setting hza to 1 asks the pull-forward block to take this
                                    // day's extra quantity from later days. hza 2 keeps it off.
                                    if (hza == 0)
                                    {
                                        hza = 1;
                                    }
                                    // Same logging as the upper-limit path, with JrnlNo 87, 86 or
                                    // 85. s6 adds extra text only when not UkemiFMRP.
                                    if (!UkemiFMRP || NotChange)
                                    {
                                        LogHeader();
                                        s4 = "";
                                        s5 = "";
                                        if (AlneNix.TextExtensions.In(state.Item.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet))
                                        {
                                            s1 = AlneNix.MessageTranslator.TransMsg(42029);
                                            s2 = AlneNix.MessageTranslator.TransMsg(42030);
                                            s3 = AlneNix.MessageTranslator.TransMsg(34820);
                                            JrnlNo = 87;
                                        }
                                        else
                                        {
                                            if (!UkemiFMRP)
                                            {
                                                s1 = AlneNix.MessageTranslator.TransMsg(36060);
                                                s6 = AlneNix.MessageTranslator.TransMsg(46247);
                                                if (ShowDetail)
                                                {
                                                    s1 += "\r\n";
                                                }
                                                JrnlNo = 86;
                                            }
                                            else
                                            {
                                                s1 = AlneNix.MessageTranslator.TransMsg(36056);
                                                s6 = "";
                                                if (ShowDetail)
                                                {
                                                    s1 += "\r\n";
                                                }
                                                JrnlNo = 85;
                                            }
                                            if (NotChange)
                                            {
                                                if (ShowDetail)
                                                {
                                                    s2 = s6 + AlneNix.MessageTranslator.TransMsg(46248) + AlneNix.AppGlobals.cFMRPKoteiStr2 + AlneNix.MessageTranslator.TransMsg(38150) + AlneNix.AppGlobals.cFMRPKoteiStr3 + AlneNix.MessageTranslator.TransMsg(38151);
                                                }
                                                else
                                                {
                                                    s2 = "";
                                                }
                                                s3 = s6 + AlneNix.MessageTranslator.TransMsg(46248) + AlneNix.AppGlobals.cFMRPKoteiStr2 + AlneNix.MessageTranslator.TransMsg(38150) + AlneNix.AppGlobals.cFMRPKoteiStr3 + AlneNix.MessageTranslator.TransMsg(38151);
                                                ShowDetail = false;
                                            }
                                            else
                                            {
                                                s2 = AlneNix.MessageTranslator.TransMsg(36058) + Calendar.ConvS(state.Item.LotSize, false) + ")";
                                                s3 = AlneNix.MessageTranslator.TransMsg(15463);
                                                s4 = AlneNix.MessageTranslator.TransMsg(20153);
                                                s5 = Calendar.ConvS(state.Item.LotSize, false);
                                            }
                                        }
                                        //プリント
                                        WriteToEditor(SeikRc.Bumo + " " + SeikRc.Code + " " + state.Item.Name + " " +
                                            AlneNix.AppGlobals.JrnlIndentSpc + HenkouBi(c) + AlneNix.AppGlobals.JrnlIndentSpc +
                                            Calendar.FloatToStrP(SeikRc.PV[c], state.Item.PDigits) + " -> " +
                                            Calendar.FloatToStrP(state.Total, state.Item.PDigits) + s1 + s2);
                                        WriteJrnl(false, JrnlNo, s1 + " " + s3, new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20141), state.Item.Name, AlneNix.MessageTranslator.TransMsg(5433), SeikRc.Bumo, AlneNix.MessageTranslator.TransMsg(20154), HenkouBi(c), AlneNix.MessageTranslator.TransMsg(20157), Calendar.FloatToStrP(SeikRc.PV[c], state.Item.PDigits), AlneNix.MessageTranslator.TransMsg(20145), Calendar.FloatToStrP(state.Total, state.Item.PDigits), s4, s5 }, 1);
                                        AllOyaWrite(SeikRc.Code, Calendar.GetDate(c), state.Item.ParentFlag);
                                    }
                                    // On NotChange days SeikRc keeps its quantity, but the stock
                                    // is credited with the extra as a borrowed amount and the
                                    // extra is added to KariSum. For example, Total 150, Seik 100
                                    // and Furyou09 1 add 50 to both.
                                    if (NotChange)
                                    {
                                        ZaikValue = ZaikValue + state.Total - Calendar.Zf45(SeikRc.PV[c] * Furyou09);
                                        KariSum = KariSum + state.Total - Calendar.Zf45(SeikRc.PV[c] * Furyou09);
                                        Skip = true;
                                    }
                                }
                            }
                        }
                    }
                    // Fmrp path: quantities on these days are replanned rather than adjusted.
                    if (Fmrp)
                    {
                        Kuto = true;
                        //前のページで借り等をして、繰上げ中の前のポイントを減らす。
                        if (KariSum > 0)
                        {
                            // Stock borrowed on earlier NotChange days is paid back once here, so
                            // it does not keep raising later days.
                            ZaikValue = ZaikValue - KariSum;
                            KariSum = 0;
                        }
                        // On this path the lot method always starts at LotHou, whatever Matome
                        // says.
                        Oiage009 = LotHou;
                        // A day is replanned when it has Sub, Oiage, Kigen or Mikomi quantity,
                        // stock is below MinZaik, or Replenish is set on a working day. If none
                        // holds, Total stays at the 0 set at the day's start and the steps below
                        // run on that.
                        if (SubSeikRc.PV[c] != 0 || OiageRc.PV[c] != 0 || KigenRc.PV[c] != 0 || MikomiRc.PV[c] != 0 || ZaikValue < state.Item.MinZaik
                            || state.Item.Replenish != 0 && Calendar.GetCDays(BumoCnRc.CaleN, c) != 0)
                        {
                            // Unlike the fixed path, SeikRc.PV[c] is left out here. Only the
                            // difference between the new Total and it reaches the stock at the
                            // common update below.
                            ZaikValue = ZaikValue - OiageRc.PV[c] + Calendar.Zf45((-SusumiRc.PV[c] + SubSeikRc.PV[c]) * Furyou09) + KigenRc.PV[c];
                            // Refill to StartStock when the gap exceeds both Gosa and MikomiRc.
                            // For example, StartStock 200, ZaikValue 120 and Mikomi 30 give Total
                            // 80. Otherwise a nonzero MikomiRc alone becomes the quantity.
                            if (state.Item.StartStock - ZaikValue > AlneNix.AppStartup.Network.Gosa && state.Item.StartStock - ZaikValue > MikomiRc.PV[c])
                            {
                                state.Total = state.Item.StartStock - ZaikValue;
                                if (AlneNix.TextExtensions.In(state.Item.LotCountTotal, new int[] { 2, 12 }))
                                {
                                    callLotDefect(c);
                                }
                            }
                            else if (MikomiRc.PV[c] != 0)
                            {
                                state.Total = state.Total + MikomiRc.PV[c];
                            }
                            else
                            {
                                Skip = true;
                            }
                        }
                    }

                    if (!Skip)
                    {
                        // Furyou1 scales only the part above SusumiRc. For example, Total 80,
                        // Susumi 0 and Furyou1 1.02 give RoundVolume(81.6).
                        state.Total = Calendar.RoundVolume((state.Total - SusumiRc.PV[c]) * Furyou1 + SusumiRc.PV[c]);

                        // An item with MaxLotH but no lot method is forced to method 1. Journal 57
                        // is written on every such day, because Oiage009 is reset each day.
                        if (state.Item.MaxLotH > 0 && Oiage009 == 0)
                        {
                            Oiage009 = 1;
                            WriteJrnl(true, 57, AlneNix.MessageTranslator.TransMsg(2588) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2589), new string[] { AlneNix.MessageTranslator.TransMsg(1612), state.Item.Code }, 1);
                        }

                        //ロット化
                        if ((state.Item.MainBumo == SeikRc.Bumo || AlneNix.TextExtensions.NotIn(state.Item.DoMultiple, AlneNix.AppGlobals.BunkSeikSet)
                            || (AlneNix.TextExtensions.In(state.Item.DoMultiple, AlneNix.AppGlobals.BunkSeikSet) && c <= SeikRc.SelectKaku(state.Item.FixedPeriod)
                            || (state.Item.MaxLotH != 0 && state.Item.MatoemH == 0)))
                            && state.Total != 0
                            && (Oiage009 != 0 && state.Item.MatoemH == 0 || (state.Item.LotCountTotal != 0 && state.Item.MatoemH == 0 || state.Item.MaxLotH != 0 && state.Item.MatoemH == 0)))
                        {
                            // Lot sizing runs only for a nonzero Total on an eligible department
                            // and day with lot settings, and with MatoemH 0 for the lot
                            // conditions. A quantity above MaxLotS is spread back onto earlier
                            // days. Days with GetCDays of 9000 or more take the whole excess, and
                            // other working days are filled up to MaxLotS. For example, MaxLotS
                            // 100, Total 250 and a previous day of 40 leave Total 190 and that day
                            // 100.
                            if (state.Item.MaxLotH != 0 && state.Total - state.Item.MaxLotS > AlneNix.AppStartup.Network.Gosa && Calendar.GetCDays(BumoCnRc.CaleN, c) < 9000)
                            {
                                int hzz = c - 1;
                                state.LastLot = 0;
                                // MaxLotH 1 keeps the spreading out of the fixed period, so h
                                // starts after SelectKaku or at today, whichever Large gives.
                                if (state.Item.MaxLotH == 1)
                                {
                                    h = Calendar.Large(TodayPoint, SeikRc.SelectKaku(state.Item.FixedPeriod) + 1);
                                }
                                else
                                {
                                    h = TodayPoint;
                                }
                                // The walk back stops at h, or at the first working day that
                                // already holds more than MaxLotS.
                                while (state.Total - state.Item.MaxLotS > AlneNix.AppStartup.Network.Gosa && (hzz >= h && (SeikRc.PV[hzz] <= state.Item.MaxLotS || Calendar.GetCDays(BumoCnRc.CaleN, hzz) >= 9000)))
                                {
                                    if (Calendar.GetCDays(BumoCnRc.CaleN, hzz) >= 9000)
                                    {
                                        SeikRc.PV[hzz] = SeikRc.PV[hzz] + (state.Total - state.Item.MaxLotS);
                                        ZaikValue += (state.Total - state.Item.MaxLotS) * Furyou09;
                                        state.Total = state.Item.MaxLotS;
                                        state.LastLot = hzz;
                                    }
                                    else if (Calendar.GetCDays(BumoCnRc.CaleN, hzz) > 0 && state.Item.MaxLotS - SeikRc.PV[hzz] > AlneNix.AppStartup.Network.Gosa)
                                    {
                                        state.Total = state.Total - (state.Item.MaxLotS - SeikRc.PV[hzz]);
                                        ZaikValue = ZaikValue + (state.Item.MaxLotS - SeikRc.PV[hzz]) * Furyou09;
                                        SeikRc.PV[hzz] = state.Item.MaxLotS;
                                        state.LastLot = hzz;
                                    }
                                    hzz = hzz - 1;
                                }
                                // With no lot method, a Total left below MaxLotS takes the
                                // difference back from the last day filled, so the current day
                                // becomes exactly MaxLotS.
                                if (Oiage009 == 0 && state.Item.MaxLotS - state.Total > AlneNix.AppStartup.Network.Gosa && state.LastLot != 0)
                                {
                                    SeikRc.PV[state.LastLot] = SeikRc.PV[state.LastLot] - (state.Item.MaxLotS - state.Total);
                                    state.Total = state.Item.MaxLotS;

                                    ZaikValue = ZaikValue - (state.Item.MaxLotS - state.Total);
                                }
                            }

                            //検品リードを考慮して、ロットまとめする
                            mz = 0;
                            // For LotCountTotal 1/11, LastLot is found by walking back from EndLot
                            // and using up the lead time through each day's GetCDays, staying
                            // between TodayPoint and Maxb. mz sums OiageRc after c up to that day
                            // and later caps the lot.
                            if (AlneNix.TextExtensions.In(state.Item.LotCountTotal, new int[] { 1, 11 }))
                            {
                                state.LastLot = EndLot;
                                state.Remaining = Math.Abs(state.Item.Lead);
                                while (state.Remaining >= Calendar.GetCDays(BumoCnRc.CaleN, state.LastLot) && (state.LastLot > TodayPoint && state.LastLot < AlneNix.AppGlobals.Maxb))
                                {
                                    state.Remaining = state.Remaining - Calendar.GetCDays(BumoCnRc.CaleN, state.LastLot);
                                    state.LastLot = state.LastLot - 1;
                                }
                                for (int c2 = c + 1; c2 <= state.LastLot; c2++)
                                {
                                    mz = mz + OiageRc.PV[c2];
                                }
                            }

                            // Kei keeps the unrounded quantity. The pull-forward uses it as its
                            // target and the LotCountTotal 1/11 cap falls back to it.
                            Kei = state.Total;

                            // LotCountTotal 11 rounds only once an Fmrp day has been reached
                            // (Kuto).
                            if (AlneNix.TextExtensions.In(Oiage009, new int[] { 1, 2, 3 }) && (state.Item.LotCountTotal != 11 || Kuto))
                            {
                                if (Oiage009 == 1)
                                {
                                    // Method 1 takes Math.Floor of Calendar.Waru(Total, LotSize)
                                    // times LotSize, then adds one more LotSize when Total is
                                    // still above that by more than Gosa.
                                    Kei2 = Math.Floor(Calendar.Waru(state.Total, state.Item.LotSize)) * state.Item.LotSize;
                                    if (state.Total - Kei2 > AlneNix.AppStartup.Network.Gosa)
                                    {
                                        Kei2 = Kei2 + state.Item.LotSize;
                                    }
                                }
                                else if (AlneNix.TextExtensions.In(Oiage009, new int[] { 2, 3 }))
                                {
                                    // Methods 2 and 3 lift Total to at least LotSize. For example,
                                    // LotSize 50 turns 30 into 50 and leaves 70 as 70.
                                    if (state.Item.LotSize - state.Total > AlneNix.AppStartup.Network.Gosa)
                                    {
                                        Kei2 = state.Item.LotSize;
                                    }
                                    else
                                    {
                                        Kei2 = state.Total;
                                    }
                                    // For method 2 with LotSize2, Kei2 is split into a LotSize
                                    // part (de) and a rest, and the rest is raised in LotSize2
                                    // steps through Calendar.Waru.
                                    if (Oiage009 == 2 && state.Item.LotSize2 > 0)
                                    {
                                        decimal en;
                                        decimal de;
                                        de = Math.Floor(Calendar.Waru(Kei2, state.Item.LotSize)) * state.Item.LotSize;
                                        Kei2 = Kei2 - de;
                                        en = Math.Floor(Calendar.Waru(Kei2, state.Item.LotSize2)) * state.Item.LotSize2;
                                        if (Kei2 - en > AlneNix.AppStartup.Network.Gosa)
                                        {
                                            en = en + state.Item.LotSize2;
                                        }
                                        Kei2 = de + en;
                                    }
                                }

                                //ロット化し過ぎのときは、最大ロットにすり替える。
                                if (AlneNix.TextExtensions.In(state.Item.LotCountTotal, new int[] { 1, 11 }) && Kei2 - state.Total - mz > AlneNix.AppStartup.Network.Gosa)
                                {
                                    Kei2 = state.Total + mz;
                                }

                                state.Total = Kei2;
                            }
                        }
                        else
                        {
                            // No lot step applies, so Kei is the quantity as is.
                            Kei = state.Total;
                        }

                        //ロットまとめの為に繰上がり
                        SusumiUp = false;
                        // Pull-forward works in two modes. When MakeTokkyuuCancelDenp is off, ch2
                        // is Kei minus the planned quantity, Total restarts from SeikRc.PV[c] and
                        // grows by what later days give. When it is on, Total is kept and later
                        // days are only reduced by ch2.
                        if (hza == 1)
                        {
                            int m = c;
                            if (!AlneNix.AppStartup.Network.MakeTokkyuuCancelDenp)
                            {
                                ch2 = Kei - SeikRc.PV[c];
                                state.Total = SeikRc.PV[c];
                            }
                            else
                            {
                                ch2 = state.Total - SeikRc.PV[c];
                            }
                            // Inside FixKikan under UkemiFMRP the search stops at the end of the
                            // fixed period; otherwise it runs to Maxb.
                            if (c <= FixKikan && UkemiFMRP && FixKikan > 0)
                            {
                                hzx = SeikRc.SelectKaku(state.Item.FixedPeriod);
                            }
                            else
                            {
                                hzx = AlneNix.AppGlobals.Maxb;
                            }
                            while (m < hzx && ch2 > AlneNix.AppStartup.Network.Gosa)
                            {
                                m++;
                                // ww is what day m can give, its quantity above Calendar.Large of
                                // SusumiRc and MemRc. Days with no such amount above Gosa give
                                // nothing.
                                ww = SeikRc.PV[m] - Calendar.Large(SusumiRc.PV[m], MemRc.PV[m]);
                                if (ww > AlneNix.AppStartup.Network.Gosa)
                                {
                                    // If m has more than ch2 to give, it gives exactly ch2 and the
                                    // search ends. Otherwise it gives all of ww (mode off) or its
                                    // whole quantity (mode on), and the search moves on.
                                    if (SeikRc.PV[m] - Calendar.Large(SusumiRc.PV[m], MemRc.PV[m]) - ch2 > AlneNix.AppStartup.Network.Gosa)
                                    {
                                        if (!AlneNix.AppStartup.Network.MakeTokkyuuCancelDenp)
                                        {
                                            state.Total = state.Total + ch2;
                                        }
                                        SeikRc.PV[m] = SeikRc.PV[m] - ch2;
                                        ch2 = 0.0M;
                                    }
                                    else if (!AlneNix.AppStartup.Network.MakeTokkyuuCancelDenp)
                                    {
                                        state.Total = state.Total + (SeikRc.PV[m] - Calendar.Large(SusumiRc.PV[m], MemRc.PV[m]));
                                        ch2 = ch2 - (SeikRc.PV[m] - Calendar.Large(SusumiRc.PV[m], MemRc.PV[m]));
                                        SeikRc.PV[m] = Calendar.Large(SusumiRc.PV[m], MemRc.PV[m]);
                                    }
                                    else
                                    {
                                        ch2 = ch2 - SeikRc.PV[m];
                                        SeikRc.PV[m] = 0;
                                    }
                                    // When the mode is off, day m is brought down to MemRc.PV[m]
                                    // and the rest joins Total. Its SusumiRc, less any amount
                                    // cached in DecimalCache under code, departments and date,
                                    // moves to day c, with PusCanRc and ZaikValue adjusted to
                                    // match.
                                    if (!AlneNix.AppStartup.Network.MakeTokkyuuCancelDenp)
                                    //特急オーダも繰上げ
                                    {
                                        decimal hzy = MemRc.PV[m];
                                        decimal Susumi = 0;
                                        if (DecimalCache.ContainsKey(SusumiRc.Code + SusumiRc.Bumo + SusumiRc.NextBumo + Calendar.GetDate(m)))
                                        {
                                            Susumi = DecimalCache[SusumiRc.Code + SusumiRc.Bumo + SusumiRc.NextBumo + Calendar.GetDate(m)];
                                        }
                                        state.Total = state.Total + (SeikRc.PV[m] - hzy);
                                        ZaikValue = ZaikValue - (SusumiRc.PV[m] - Susumi);
                                        SeikRc.PV[m] = hzy;
                                        PusCanRc.PV[c] = PusCanRc.PV[c] + (SusumiRc.PV[m] - Susumi);
                                        SusumiRc.PV[c] = SusumiRc.PV[c] + (SusumiRc.PV[m] - Susumi);
                                        PusCanRc.PV[m] = PusCanRc.PV[m] - (SusumiRc.PV[m] - Susumi);
                                        SusumiRc.PV[m] = Susumi;
                                        SusumiUp = true;
                                    }
                                }
                                // A journal line (84 for seiban, else 83) is written for each
                                // visited day that had quantity, only when not UkemiFMRP.
                                if (SeikRc.PV[m] != 0 || ww != 0)
                                {
                                    if (!UkemiFMRP)
                                    {
                                        LogHeader();
                                        if (AlneNix.TextExtensions.In(state.Item.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet))
                                        {
                                            s1 = AlneNix.MessageTranslator.TransMsg(2277);
                                            JrnlNo = 84;
                                        }
                                        else
                                        {
                                            s1 = AlneNix.MessageTranslator.TransMsg(31878);
                                            JrnlNo = 83;
                                        }
                                        //納期が変更になる明細
                                        WriteJrnl(true, JrnlNo, s1.Trim() + AlneNix.MessageTranslator.TransMsg(46970), new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20141), state.Item.Name, AlneNix.MessageTranslator.TransMsg(5433), SeikRc.Bumo, AlneNix.MessageTranslator.TransMsg(20154), HenkouBi(m), AlneNix.MessageTranslator.TransMsg(20144), Calendar.FloatToStrP(ww, state.Item.PDigits), AlneNix.MessageTranslator.TransMsg(20145), Calendar.FloatToStrP(SeikRc.PV[m], state.Item.PDigits) }, 1);
                                        AllOyaWrite(SeikRc.Code, Calendar.GetDate(c), state.Item.ParentFlag);
                                    }
                                }
                            }

                            // SusumiRc is rewritten once, after the loop, if any amount moved to
                            // day c.
                            if (SusumiUp && AlneNix.TextExtensions.isNotNull(SusumiRc.Code))
                            {
                                WriteSusumi(SusumiRc);
                            }
                            // Whatever later days could not cover stays on day c. When the mode is
                            // off it is re-lotted through LotMatomeMemory: with UseSameOrder 1 or
                            // 2 together with Total, otherwise on its own and then added. hza 2
                            // then ends all later pull-forward requests.
                            if (ch2 > AlneNix.AppStartup.Network.Gosa)
                            {
                                if (!AlneNix.AppStartup.Network.MakeTokkyuuCancelDenp)
                                //特急オーダも繰上げ
                                {
                                    if ((state.Item.MainBumo == SeikRc.Bumo || AlneNix.TextExtensions.NotIn(state.Item.DoMultiple, AlneNix.AppGlobals.BunkSeikSet) || (AlneNix.TextExtensions.In(state.Item.DoMultiple, AlneNix.AppGlobals.BunkSeikSet) && c <= SeikRc.SelectKaku(state.Item.FixedPeriod)))
                                        && (state.Item.LotCountTotal != 11 || Kuto))
                                    {
                                        if (AlneNix.TextExtensions.In(AlneNix.AppStartup.Network.UseSameOrder, new int[] { 1, 2 }))
                                        {
                                            state.Total = database.LotMatomeMemory(state.Total + ch2, state.Item, true);
                                        }
                                        else
                                        {
                                            state.Total = state.Total + database.LotMatomeMemory(ch2, state.Item, true);
                                        }
                                        // For LotCountTotal 1/11, the re-lotted quantity is capped
                                        // to Calendar.Large(mz, Kei) when it exceeds mz.
                                        if (AlneNix.TextExtensions.In(state.Item.LotCountTotal, new int[] { 1, 11 }) && state.Total - mz > AlneNix.AppStartup.Network.Gosa)
                                        {
                                            state.Total = Calendar.Large(mz, Kei);
                                        }
                                    }
                                    else
                                    {
                                        state.Total = state.Total + ch2;
                                    }
                                }
                                hza = 2;
                            }
                        }

                        // The stock takes the net change of the day. When V45 is negative and a
                        // positive change would round to 0 under RoundVolume, the raw amount is
                        // added instead of Zf45's result.
                        if (AlneNix.AppStartup.Network.V45 < 0 && Calendar.RoundVolume(state.Total * Furyou09 - SeikRc.PV[c] * Furyou09) == 0 && state.Total * Furyou09 - SeikRc.PV[c] * Furyou09 > 0)
                        {
                            ZaikValue += state.Total * Furyou09 - SeikRc.PV[c] * Furyou09;
                        }
                        else
                        {
                            ZaikValue += Calendar.Zf45(state.Total * Furyou09 - SeikRc.PV[c] * Furyou09);
                        }
                        // On a non-working day after today that has KigenRc, the quantity is added
                        // to day hz from CaleOiageNr(c, 1, ...) rather than replacing day c. hz
                        // tells the Kigen step which day to use.
                        if (KigenRc.PV[c] != 0 && state.Total > 0 && c > AlneNix.AppGlobals.TodayPoint && Calendar.GetCDays(BumoCnRc.CaleN, c) == 0)
                        {
                            hz = Calendar.CaleOiageNr(c, 1, BumoCnRc.CaleN, true);
                            SeikRc.PV[hz] += Calendar.RoundVolume(state.Total);
                        }
                        else
                        {
                            SeikRc.PV[c] = Calendar.RoundVolume(state.Total);
                        }
                    }
                }

                // Kigen recovery runs for every day, even skipped ones, for items with DoRirekiKo
                // 1, KigenKubu 1 and a positive Kigen. The net quantity on day hz, or on c when hz
                // is 0, is offered to ApplyRecoverAmounts for day + Kigen.
                if (OptRireki && !EasyMRP && AlneNix.AppStartup.Network.KigenHanei)
                {
                    if (hz > 0)
                    {
                        if (SeikRc.PV[hz] - SusumiRc.PV[hz] > 0 && state.Item.DoRirekiKo == 1 && state.Item.KigenKubu == 1 && state.Item.Kigen > 0)
                        {
                            int KigenP = hz + state.Item.Kigen;
                            decimal KigenV = ApplyRecoverAmounts(SeikRc.PV[hz] - SusumiRc.PV[hz], hz, KigenP, ref KigenHikiRc, ref KigenNeedRc);
                            if (KigenV > 0)
                            {
                                // The recovered amount is taken off KigenRc at the due day.
                                // Recover = -9 marks the record for the write-back after the loop.
                                KigenRc.PV[KigenP] = KigenRc.PV[KigenP] - KigenV;
                                KigenRc.Recover = -9;
                            }
                        }
                    }
                    else if (SeikRc.PV[c] - SusumiRc.PV[c] > 0 && state.Item.DoRirekiKo == 1 && state.Item.KigenKubu == 1 && state.Item.Kigen > 0)
                    {
                        int KigenP = c + state.Item.Kigen;
                        decimal KigenV = ApplyRecoverAmounts(SeikRc.PV[c] - SusumiRc.PV[c], c, KigenP, ref KigenHikiRc, ref KigenNeedRc);
                        if (KigenV > 0)
                        {
                            KigenRc.PV[KigenP] = KigenRc.PV[KigenP] - KigenV;
                            KigenRc.Recover = -9;
                        }
                    }
                }
            }
            // The marker is cleared before saving. A KigenRc without a code takes SeikRc's code
            // and departments with SKubu 7, so the stored record has an owner.
            if (KigenRc.Recover == -9)
            {
                KigenRc.Recover = 0;
                if (AlneNix.TextExtensions.isNull(KigenRc.Code))
                {
                    KigenRc.Code = SeikRc.Code;
                    KigenRc.Bumo = SeikRc.Bumo;
                    KigenRc.NextBumo = SeikRc.NextBumo;
                    KigenRc.SKubu = 7;
                }
                memoryStore.SeikMemory.PutSeikMemory(KigenRc);
            }

            // Period lots under UkemiFMRP: each lot day collects the quantities of the days up to
            // LastLot from CaleOiageNr with −lfo. lfo is LotKikan − 1, or 0 when LotKikan is 1 or
            // less. LotCountTotal 3 starts at today and 13 after the fixed period.
            if (AlneNix.TextExtensions.In(state.Item.LotCountTotal, new int[] { 3, 13 }) && UkemiFMRP)
            {
                lfo = 0;
                if (state.Item.LotKikan > 1)
                {
                    lfo = state.Item.LotKikan - 1;
                }

                if (state.Item.LotCountTotal == 3)
                {
                    h = TodayPoint;
                }
                else
                {
                    h = SeikRc.SelectKaku(state.Item.FixedPeriod) + 1;
                }
                for (int c = h; c <= AlneNix.AppGlobals.Maxb; c++)
                {
                    // Inside the fixed period only days with new quantity or existing ZenkRc
                    // gather. Collection stops at the next day with ZenkRc, which keeps its own
                    // quantity.
                    if (c <= SeikRc.SelectKaku(state.Item.FixedPeriod))
                    {
                        if (SeikRc.PV[c] - ZenkRc.PV[c] > 0 || ZenkRc.PV[c] > 0)
                        {
                            // CaleN is fetched again with argument 3 here, so later calls to
                            // GetCDays use this calendar.
                            BumoCnRc.CaleN = GetCaleNo(state.Item.Code, HikiRc.Code, HikiRc.Bumo, SeikRc.Bumo, HikiRc.NextBumo, SeikRc.NextBumo, state.Item.DoMultiple, 3, 1);
                            state.LastLot = Calendar.CaleOiageNr(c, -lfo, BumoCnRc.CaleN, true);
                            //集計で出てくるデータを足してみる
                            ww = SeikRc.PV[c];
                            for (int c2 = c + 1; c2 <= state.LastLot; c2++)
                            {
                                if (ZenkRc.PV[c2] > 0)
                                {
                                    break;
                                }
                                ww = ww + SeikRc.PV[c2];
                                SeikRc.PV[c2] = 0;
                            }
                            if (ww > AlneNix.AppStartup.Network.Gosa)
                            {
                                if (Oiage009 == 1 && c >= SeikRc.SelectKaku(state.Item.FixedPeriod) + 1)
                                {
                                    Kei2 = Math.Floor(Calendar.Waru(ww, state.Item.LotSize)) * state.Item.LotSize;
                                    if (ww - Kei2 > AlneNix.AppStartup.Network.Gosa)
                                    {
                                        state.Total = Kei2 + state.Item.LotSize;
                                    }
                                    else
                                    {
                                        state.Total = Kei2;
                                    }
                                }
                                else if (Oiage009 == 3 && c >= SeikRc.SelectKaku(state.Item.FixedPeriod) + 1)
                                {
                                    if (ww < state.Item.LotSize)
                                    {
                                        state.Total = state.Item.LotSize;
                                    }
                                    else
                                    {
                                        state.Total = ww;
                                    }
                                }
                                else
                                {
                                    state.Total = ww;
                                }
                                //余り調整
                                if (state.Total - ww > AlneNix.AppStartup.Network.Gosa)
                                {
                                    // 余り引くならロット内からだけでよい。
                                    Kei2 = state.Total - ww;
                                    for (int c2 = state.LastLot + 1; c2 <= AlneNix.AppGlobals.Maxb; c2++)
                                    {
                                        if (Kei2 - (SeikRc.PV[c2] - ZenkRc.PV[c2]) > AlneNix.AppStartup.Network.Gosa)
                                        {
                                            Kei2 = Kei2 - (SeikRc.PV[c2] - ZenkRc.PV[c2]);
                                            SeikRc.PV[c2] = ZenkRc.PV[c2];
                                        }
                                        else
                                        {
                                            SeikRc.PV[c2] = SeikRc.PV[c2] - Kei2;
                                            Kei2 = 0;
                                            break;
                                        }
                                    }
                                }
                                SeikRc.PV[c] = state.Total;
                            }
                        }
                    }
                    else if (SeikRc.PV[c] > 0)
                    {
                        // After the fixed period every day with quantity gathers c..LastLot.
                        // Oiage009 here is whatever the last main-loop day left in it, and only
                        // methods 1 and 3 change the sum.
                        BumoCnRc.CaleN = GetCaleNo(state.Item.Code, HikiRc.Code, HikiRc.Bumo, SeikRc.Bumo, HikiRc.NextBumo, SeikRc.NextBumo, state.Item.DoMultiple, 3, 1);
                        state.LastLot = Calendar.CaleOiageNr(c, -lfo, BumoCnRc.CaleN, true);
                        //集計で出てくるデータを足してみる
                        ww = 0;
                        for (int c2 = c; c2 <= state.LastLot; c2++)
                        {
                            ww = ww + SeikRc.PV[c2];
                            SeikRc.PV[c2] = 0;
                        }
                        if (Oiage009 == 1)
                        {
                            Kei2 = Math.Floor(Calendar.Waru(ww, state.Item.LotSize)) * state.Item.LotSize;
                            if (ww - Kei2 > AlneNix.AppStartup.Network.Gosa)
                            {
                                state.Total = Kei2 + state.Item.LotSize;
                            }
                            else
                            {
                                state.Total = Kei2;
                            }
                        }
                        else if (Oiage009 == 3)
                        {
                            if (ww < state.Item.LotSize)
                            {
                                state.Total = state.Item.LotSize;
                            }
                            else
                            {
                                state.Total = ww;
                            }
                        }
                        else
                        {
                            state.Total = ww;
                        }
                        //余り調整
                        if (state.Total - ww > AlneNix.AppStartup.Network.Gosa)
                        {
                            // 余り引くならロット内からだけでよい。
                            Kei2 = state.Total - ww;
                            // Surplus is taken back from days after LastLot down to 0, as in the
                            // fixed-period branch but without a ZenkRc floor.
                            for (int c2 = state.LastLot + 1; c2 <= AlneNix.AppGlobals.Maxb; c2++)
                            {
                                if (Kei2 - SeikRc.PV[c2] > AlneNix.AppStartup.Network.Gosa)
                                {
                                    Kei2 = Kei2 - SeikRc.PV[c2];
                                    SeikRc.PV[c2] = 0;
                                }
                                else
                                {
                                    SeikRc.PV[c2] = SeikRc.PV[c2] - Kei2;
                                    Kei2 = 0;
                                    break;
                                }
                            }
                        }
                        SeikRc.PV[c] = state.Total;
                    }
                }
            }
            // With an Uchikiri date, each positive quantity on days after the day from CaleFindNr
            // is journalled (46) and set to 0.
            string caleDate = state.Item.Uchikiri;
            if (AlneNix.TextExtensions.isNotNull(caleDate))
            {
                //超えた場合
                for (int c = Calendar.CaleFindNr(caleDate, -1, out ch) + 1; c <= AlneNix.AppGlobals.Maxb; c++)
                {
                    if (SeikRc.PV[c] > 0)
                    {
                        WriteJrnl(true, 46, AlneNix.MessageTranslator.TransMsg(24346), new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20141), state.Item.Name, AlneNix.MessageTranslator.TransMsg(5433), SeikRc.Bumo, AlneNix.MessageTranslator.TransMsg(24347), HenkouBi(c), AlneNix.MessageTranslator.TransMsg(20138), Calendar.FloatToStrP(SeikRc.PV[c], state.Item.PDigits) }, 1);
                        SeikRc.PV[c] = 0;
                    }
                }
            }
            // ZM, changed on fixed-path days, is saved for the item.
            WriteZaikMin(state.Item, state.Item.Code, ZM);
            // The balance check runs only under UkemiFMRP and ttDoAllZeroCheck, and only for items
            // without HcTenKanri or MaxZaik that are not seiban. ttCheckOnlySTZaik0 limits it to
            // StartStock 0, which may have changed in the loop.
            if (UkemiFMRP && ttDoAllZeroCheck)
            {
                if (!ttCheckOnlySTZaik0 || state.Item.StartStock == 0)
                {
                    if (state.Item.HcTenKanri == 0 && state.Item.MaxZaik == 0 && !AlneNix.TextExtensions.In(state.Item.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet))
                    {
                        // hzi ends as the last day with OiageRc, so the check covers only days
                        // after the final demand, up to the later of the two SelectKaku days.
                        hzi = TodayPoint - 1;
                        for (int c = TodayPoint; c <= AlneNix.AppGlobals.Maxb; c++)
                        {
                            if (OiageRc.PV[c] != 0)
                            {
                                hzi = c;
                            }
                        }
                        hzj = Calendar.Large(SeikRc.SelectKaku(state.Item.FixedPeriod), SubSeikRc.SelectKaku(state.Item.FixedPeriod));
                        // hzk starts from the Recover totals and falls with each day's net
                        // quantity. It is never reset, so once it is negative every later day with
                        // quantity is reported too. For example, 100 against days of 60 and 50
                        // turns negative on the second.
                        hzk = HikiRc.Recover + NeedRc.Recover - SubSeikRc.Recover - SeikRc.Recover;
                        for (int c = hzi + 1; c <= hzj; c++)
                        {
                            if (SeikRc.PV[c] + SubSeikRc.PV[c] - SusumiRc.PV[c] != 0)
                            {
                                hzk = hzk - SeikRc.PV[c] - SubSeikRc.PV[c] + SusumiRc.PV[c];
                                if (hzk < 0)
                                {
                                    //プリント
                                    WriteToEditor(AlneNix.MessageTranslator.TransMsg(12013));
                                    // With FixedPeriod 0 or 1, each slip table row for the code
                                    // and date with KBAN and HAND 0 is printed and journalled as
                                    // 55. When no row is found, journal 82 and SpcCheck follow
                                    // instead.
                                    if (c <= Calendar.Large(SeikRc.SelectKaku(state.Item.FixedPeriod), SubSeikRc.SelectKaku(state.Item.FixedPeriod)) && AlneNix.TextExtensions.In(state.Item.FixedPeriod, new int[] { 0, 1 }))
                                    {
                                        AlneNix.SlipTable QSbValue = new AlneNix.SlipTable();
                                        if (QSbValue.GetSQL("Select PORDER,PEDA,BUMO,VENDOR,KVOL from " + AlneNix.AppStartup.SlipTbl + " where CODE=" + database.MojiIns(SeikRc.Code) + " and NDATE=" + database.MojiIns(Calendar.GetDate(c)) + " and KBAN=0 and HAND=0"))
                                        {
                                            do
                                            {
                                                WriteToEditor(AlneNix.MessageTranslator.TransMsg(12047) + SeikRc.Code + " " + state.Item.Name + AlneNix.MessageTranslator.TransMsg(145)
                                                + QSbValue.Bumo + AlneNix.MessageTranslator.TransMsg(247) + QSbValue.Vendor + AlneNix.MessageTranslator.TransMsg(113)
                                                + HenkouBi(c) + AlneNix.MessageTranslator.TransMsg(15) + Calendar.FloatToStrP(QSbValue.KeyVolume, state.Item.PDigits)
                                                + AlneNix.MessageTranslator.TransMsg(6) + QSbValue.POrder + AlneNix.MessageTranslator.TransMsg(2) + QSbValue.ProcessBranch.ToString());
                                                WriteJrnl(false, 55, AlneNix.MessageTranslator.TransMsg(12013), new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20141), state.Item.Name, AlneNix.MessageTranslator.TransMsg(5433), QSbValue.Bumo, AlneNix.MessageTranslator.TransMsg(8745), QSbValue.Vendor, AlneNix.MessageTranslator.TransMsg(11597), HenkouBi(c), AlneNix.MessageTranslator.TransMsg(20138), Calendar.FloatToStrP(QSbValue.KeyVolume, state.Item.PDigits), AlneNix.MessageTranslator.TransMsg(352), QSbValue.POrder, AlneNix.MessageTranslator.TransMsg(56), QSbValue.ProcessBranch.ToString() }, 1);
                                            } while (QSbValue.Next());
                                        }
                                        else
                                        {
                                            WriteToEditor(AlneNix.MessageTranslator.TransMsg(12047) + SeikRc.Code + " " + state.Item.Name + AlneNix.MessageTranslator.TransMsg(145)
                                            + SeikRc.Bumo + AlneNix.MessageTranslator.TransMsg(29956) + HenkouBi(c) + AlneNix.MessageTranslator.TransMsg(29957));
                                            WriteJrnl(false, 82, AlneNix.MessageTranslator.TransMsg(29958), new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20141), state.Item.Name, AlneNix.MessageTranslator.TransMsg(5433), SeikRc.Bumo, AlneNix.MessageTranslator.TransMsg(20158) + HenkouBi(c) }, 1);
                                            Calendar.SpcCheck(SeikRc.Code);
                                        }
                                    }
                                    else
                                    {
                                        // Other FixedPeriod values report the planned quantity as
                                        // journal 52.
                                        WriteToEditor(AlneNix.MessageTranslator.TransMsg(12047) + SeikRc.Code + " " + state.Item.Name + AlneNix.MessageTranslator.TransMsg(145)
                                        + SeikRc.Bumo + AlneNix.MessageTranslator.TransMsg(113) + HenkouBi(c) + AlneNix.MessageTranslator.TransMsg(15) + Calendar.FloatToStrP(SeikRc.PV[c], state.Item.PDigits));
                                        WriteJrnl(false, 52, AlneNix.MessageTranslator.TransMsg(32508), new string[] { AlneNix.MessageTranslator.TransMsg(1612), SeikRc.Code, AlneNix.MessageTranslator.TransMsg(20141), state.Item.Name, AlneNix.MessageTranslator.TransMsg(5433), SeikRc.Bumo, AlneNix.MessageTranslator.TransMsg(11597), HenkouBi(c), AlneNix.MessageTranslator.TransMsg(20138), Calendar.FloatToStrP(SubSeikRc.PV[c], state.Item.PDigits) }, 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
