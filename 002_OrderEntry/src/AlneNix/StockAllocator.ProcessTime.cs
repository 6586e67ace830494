/*
 * Applies actual production and withdrawal results to slip, stock and per-process labor rows by
 * building SQL text and running it through the Sql helpers. UpdateSlipForSeibanAKubuQ rewrites one
 * slip, calling MentSeikForSeibanAKubuQ once with the old quantity negated and once with the new
 * one. HikiZaikMent posts a withdrawal into stock columns chosen by the combined AKubu.
 * KouteiJikaMent moves totals in the labor table. CalcKoutTime_New, CalcKoutTime and MentKoutTime
 * sum process amounts into SOUKINGAKU and SOUTUMIKINGAKU and pass them to CalcZaikTankaMent(_New).
 * The shared UAct_ItemData, UAct_ZaikData and UAct_ZOldData fields are reloaded by FindZaik or
 * FindCodeBumoH before their values are read, and sw multiplies every quantity or amount as a
 * sign.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
    public partial class StockAllocator
    {
        #region 【メソッド盛り】
        #region UpdateSlipForSeibanAKubuQ メソッド
        /// <summary>
        /// 【処理概要】製番伝票の数量・日付・保管場所を実績で更新する
        /// </summary>
        public void UpdateSlipForSeibanAKubuQ( TSActRc SActRc)
        {
            // A negative Jitu0 leaves the slip untouched. Zero still rewrites the slip with zero
            // quantities.
            if (SActRc.Jitu0 < 0)
            {
                return;
            }

            SlipTable Sl = new SlipTable();
            TSlipRc Rc;
            Rc = new TSlipRc();

            // Reads the single slip keyed by POrder, PEda and KBan. If no row matches, the else
            // branch reports it through Err.Exit.
            if (Sl.GetSQL("Select * from " + AppStartup.SlipTbl + " where " + Sql.MakePOrderEKStr(SActRc.POrder, SActRc.PEda, SActRc.KBan, "")))
            {
                Rc = Sl.All;
                // Negating the stored KVol means the first call carries the old quantity with a
                // minus sign. For example, KVol 10 is sent as -10, and later, after the update,
                // Jitu0 8 is sent as +8.
                Rc.KVol = -Rc.KVol;
                MentSeikForSeibanAKubuQ(Rc);

                // Stays empty unless the storage location changes, so HOKAN, HAND and NEXTBUMO are
                // only rewritten on a move.
                string strPlus = "";

                if (Rc.Hokan != SActRc.Hokan)
                {
                    // NextBumo is recomputed only when DoFukusuu is in NextBumoSet. Otherwise the
                    // value read from the slip is written back unchanged.
                    if (TextExtensions.In(Rc.DoFukusuu, AppGlobals.NextBumoSet))
                    {
                        // Stops only when both counts are zero: no item row for the code with
                        // NEXTBUMO equal to NotNextBumo, and no item row matching code, Bumo and
                        // the new Hokan. Either match lets the move go ahead.
                        if (0 >= Sql.GetInt("select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + Sql.MojiIns(SActRc.Code) + " and NEXTBUMO=" + Sql.MojiIns(AppGlobals.NotNextBumo)) && 0 >= Sql.GetInt("select count(CODE) from " + AppStartup.ItemTbl + " where CODE=" + Sql.MojiIns(SActRc.Code) + " and BUMO=" + Sql.MojiIns(SActRc.Bumo) + " and HOKAN=" + Sql.MojiIns(SActRc.Hokan)))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(47316) + "\r\n" + MessageTranslator.TransMsg(47317) + "\r\n" + MessageTranslator.TransMsg(47318) + "\r\n" + MessageTranslator.TransMsg(6) + SActRc.POrder + MessageTranslator.TransMsg(2) + SActRc.PEda.ToString() + MessageTranslator.TransMsg(29915) + SActRc.KBan.ToString() + MessageTranslator.TransMsg(118) + SActRc.Code + MessageTranslator.TransMsg(145) + SActRc.Bumo + MessageTranslator.TransMsg(11) + SActRc.Hokan);
                        }

                        // Takes NEXTBUMO from the item row for the code at the new storage
                        // location.
                        Rc.NextBumo = Sql.GetStr("select NEXTBUMO from " + AppStartup.ItemTbl + " where CODE=" + Sql.MojiIns(SActRc.Code) + " and HOKAN=" + Sql.MojiIns(SActRc.Hokan));

                        // An empty result or the NotNextBumo marker falls back to the new Hokan
                        // itself.
                        if (TextExtensions.isNull(Rc.NextBumo) || Rc.NextBumo == AppGlobals.NotNextBumo)
                        {
                            Rc.NextBumo = SActRc.Hokan;
                        }
                    }

                    // HAND is filled from the stock table's JYOGAI for the same code and new
                    // location.
                    strPlus = ",HOKAN=" + Sql.MojiIns(SActRc.Hokan) + ",HAND=" + Sql.GetStr("Select JYOGAI from " + AppStartup.ZaikTbl + " where CODE=" + Sql.MojiIns(SActRc.Code) + " and HOKAN=" + Sql.MojiIns(SActRc.Hokan)) + ",NEXTBUMO=" + Sql.MojiIns(Rc.NextBumo);
                }

                // KVOL, KVOL0 and TJITU are all set to Jitu0, and the four date columns all take
                // FDate. strPlus goes before SetInputDate so the optional location columns join
                // the same statement.
                Sql.ExeSQL("Update " + AppStartup.SlipTbl + " set KVOL=" + Util.ConvS(SActRc.Jitu0, false) + ",KVOL0=" + Util.ConvS(SActRc.Jitu0, false) + ",TJITU=" + Util.ConvS(SActRc.Jitu0, false) + ",PDATE=" + Sql.MojiIns(SActRc.FDate) + ",NDATE=" + Sql.MojiIns(SActRc.FDate) + ",DDATE=" + Sql.MojiIns(SActRc.FDate) + ",YDATE=" + Sql.MojiIns(SActRc.FDate) + strPlus + Sql.SetInputDate(false) + " where " + Sql.MakePOrderEKStr(SActRc.POrder, SActRc.PEda, SActRc.KBan, ""));

                // Brings the in-memory record in line with what was just written before the second
                // call.
                Rc.KVol = SActRc.Jitu0;
                Rc.NDate = SActRc.FDate;
                MentSeikForSeibanAKubuQ(Rc);
            }
            else
            {
                // No slip row matched the order, branch and KBan key.
                AppStartup.Err.Exit(MessageTranslator.TransMsg(38804) + "\r\n" + Sql.MakeCodePOrderEKMsg(SActRc.Code, SActRc.POrder, SActRc.PEda, SActRc.KBan));
            }
        }
        #endregion

        #region HikiZaikMent メソッド
        /// <summary>
        /// 【処理概要】引落実績を在庫に反映する
        /// </summary>
        public bool HikiZaikMent(THActRc MRc, int sw, ProgressStatusStrip Footer, bool IkkatuMode, bool NeedBelowZeroChk)
        {
            // Stays false on every early return. Only reaching the end of the method sets it to
            // true.
            bool Result = false;
            decimal Jitu, wOldShuu;

            // Only the combined values "C" and "H" post stock changes below. Any other value skips
            // the switch but still re-reads the stock row and returns true.
            string AKubu = Util.GetAKubu(MRc.AKubu, MRc.AKubu2);

            // 品目がまだ検索されてない場合に検索
            if (UAct_ItemData.Code != MRc.Code)
            {
                // The item cache is reloaded only when its code differs from MRc.Code. A failed
                // lookup just shows a message and processing continues.
                if (!UAct_ItemData.FindCodeBumoH(MRc.Code, MRc.Bumo, false))
                {
                    Util.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(31586) + MRc.Code, null);
                }
            }

            // 現在庫取得
            if (!UAct_ZaikData.FindZaik(MRc.Code, MRc.Hokan, 9))
            {
                // Without a stock row for code and Hokan, the method gives up and returns false.
                AppStartup.Err.Exit(MessageTranslator.TransMsg(31587) + MRc.Code + "/" + MRc.Hokan);
                return Result;
            }

            // sw sets the direction. With Jitu0 5 and sw -1, Jitu is -5, so the later ZAIK post of
            // -Jitu adds 5 back.
            Jitu = sw * MRc.Jitu0;

            decimal MinasiZaik = sw * MRc.MinasiZaik;
            decimal RealMinasiZaik;
			decimal ZOldJitu;
			decimal ZOldMHPrice;

            RealMinasiZaik = MinasiZaik;

            // Compares dates as strings, so FDate and TogetuStartDate must share a format that
            // sorts as text.
            if (string.Compare(MRc.FDate, Settings.TogetuStartDate) >= 0)
            {
                // 入出庫入力の伝票日付が当月内の日付だったら
				ZOldJitu = Jitu;
				// Current month: the full quantity goes into the quantity argument and 0 into the
				// last argument.
				ZOldMHPrice = 0;
            }
            else
            {
                // 前月の時
                string ZengetuStr = AppStartup.LedgerDb.GetZengetu("", false);
				// A posting dated before the current month requires last month's stock data for
				// the code and Hokan.
				if ( ! UAct_ZOldData.FindZOld(ZengetuStr, MRc.Code, MRc.Hokan, 9) ) {
					// 前月データが存在しないとエラー
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42713) + "\r\n" + MessageTranslator.TransMsg(35904) + "\r\n\r\n" + MessageTranslator.TransMsg(35905) + ZengetuStr + "  " + MessageTranslator.TransMsg(1612) + MRc.Code + "  " + MessageTranslator.TransMsg(6235) + MRc.Hokan);
				}
                    
                // Previous month: the values swap, with Jitu in the last argument and 0 as the
                // quantity.
                ZOldMHPrice = Jitu;
				ZOldJitu = 0;
			}

			// wOldShuu stays 0 unless the Singouki option is on, AKubu is "H" and the slip for the
			// order and branch has a BDATE. It uses MRc.Jitu, not Jitu0.
			wOldShuu = 0;
			if (AppStartup.Opt.Singouki && AKubu == "H") {
				if (TextExtensions.isNotNull(Sql.GetStr("Select BDATE from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns(MRc.POrder) + " and PEDA=" + MRc.PEda.ToString()))) {
					// 単発伝票のみ
					wOldShuu = sw * MRc.Jitu;
				}
			}

                switch (AKubu)
                {
                    // "C" always posts TMOHIKI and ZAIK. SOUSUUOUT and its amount are added only
                    // when SonotaHanei is set.
                    case "C":
                        Sql.PutZaikVolPlus(0, MRc.Code, ref MRc.Hokan, "TMOHIKI", ZOldJitu, "", MRc.FDate, ZOldMHPrice);

                        if (Settings.SonotaHanei)
                        {
                            Sql.PutZaikVolPlus(0, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", Jitu, "", MRc.FDate, Jitu);

                            // The new amount is the stock row's SouOutKinGaku, as loaded before
                            // these posts, plus Jitu times HPrice. For example, 1000 + 5 × 20 =
                            // 1100.
                            Sql.PutZaikKingaku(MRc.Code, MRc.Hokan, "SOUOUTKINGAKU", UAct_ZaikData.SouOutKinGaku + Jitu * MRc.HPrice, UAct_ZaikData.SouOutKinGaku + Jitu * MRc.HPrice, MRc.FDate);
                        }

                        Sql.PutZaikVolPlus(0, MRc.Code, ref MRc.Hokan, "ZAIK", -Jitu, "", MRc.FDate, -Jitu);
						break;

                    // Unlike "C", "H" always posts SOUSUUOUT and its amount, and also reduces
                    // MINASIZAIK.
                    case "H":

                        Sql.PutZaikVolPlus(0, MRc.Code, ref MRc.Hokan, "TMHIKI", ZOldJitu, "", MRc.FDate, ZOldMHPrice);

                        Sql.PutZaikVolPlus(0, MRc.Code, ref MRc.Hokan, "SOUSUUOUT", Jitu, "", MRc.FDate, Jitu);
                        Sql.PutZaikKingaku(MRc.Code, MRc.Hokan, "SOUOUTKINGAKU", UAct_ZaikData.SouOutKinGaku + Jitu * MRc.HPrice, UAct_ZaikData.SouOutKinGaku + Jitu * MRc.HPrice, MRc.FDate);
                        Sql.PutZaikVolPlus(0, MRc.Code, ref MRc.Hokan, "ZAIK", -Jitu, "", MRc.FDate, -Jitu);
                        // RealMinasiZaik equals MinasiZaik at this point, so both value arguments
                        // carry the same figure.
                        Sql.PutZaikVolPlus(0, MRc.Code, ref MRc.Hokan, "MINASIZAIK", -MinasiZaik, "", MRc.FDate, -RealMinasiZaik);

						// 単発伝票のみ
						if (wOldShuu != 0) {
							// Posted only in the single-slip case detected above, when wOldShuu is
							// nonzero.
							Sql.PutZaikVolPlus(0, MRc.Code, ref MRc.Hokan, "CHAKUSHUZAIK", -wOldShuu, "", MRc.FDate, -wOldShuu);
						}

                        break;
                }

                // Re-reads the stock row so the checks below see quantities after the posts.
                if (UAct_ZaikData.FindZaik(MRc.Code, MRc.Hokan, 9))
                {
                    if (Settings.NoInputZaikBelow0 & NeedBelowZeroChk)
                    {
                        // When the setting and the caller both ask for the check, a negative
                        // resulting stock quantity reports an error and returns false.
                        if (UAct_ZaikData.StockQuantity2 < 0)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(25391) + "\r\n" + MessageTranslator.TransMsg(25392) + MRc.Code + "/" + MRc.Hokan);
                            Result = false;
                            return Result;
                        }
                    }
                	// 最少在庫優先ﾁｪｯｸ
                    if (Settings.DoJituMsgMinZaik && (UAct_ZaikData.StockQuantity2 < UAct_ItemData.MinZaik))
                    {
                        // The minimum-stock warning applies only to "C" and "H" with a positive
                        // Jitu, so a reversal with sw -1 never warns.
                        if (AKubu == "C" | AKubu == "H")
                        {
                            if (Jitu > 0)
                            {
                                // Batch mode writes a log entry instead of showing a message.
                                if (IkkatuMode)
                                {
                                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(31591), MessageTranslator.TransMsg(1612)
                                               + MRc.Code + MessageTranslator.TransMsg(18) + MRc.Hokan, true);
                                }
                                else
                                {
                                    Util.MsgIkkatu(Footer, IkkatuMode, MessageTranslator.TransMsg(31591) + MRc.Code + "/" + MRc.Hokan, null);
                                }
                            }
                        }
                    }

                    if (AKubu == "C" | AKubu == "H")
                    {
                        // SAIGO only moves forward. It is set when it is null or earlier than
                        // FDate, so an older posting never lowers it.
                        Sql.ExeSQL("update " + AppStartup.ZaikTbl + " set SAIGO=" + Sql.MojiIns(MRc.FDate) + Sql.SetInputDate(false) + " where CODE=" + Sql.MojiIns(MRc.Code) + " and HOKAN=" + Sql.MojiIns(MRc.Hokan) + " and (" + Sql.IsNull("SAIGO", false) + " or SAIGO<" + Sql.MojiIns(MRc.FDate) + ")");
                    }
                }

            // Err.Return runs before the success result is returned.
            AppStartup.Err.Return();
            Result = true;
            return Result;
        }
        #endregion
        #region KouteiJikaMent メソッド
        /// <summary>
        /// 【処理概要】工程自家を修正する
        /// </summary>
        public void KouteiJikaMent( TSActRc rc, LaborCostRecord JikaRc, bool bplus, TDMode DMode)
        {
            // Without a labor record code there is nothing to update.
            if ( TextExtensions.isNull( JikaRc.Code ) ) {
				return;
			}

			string pm;
			string pm2;
			// pm is the sign for the totals. pm2 adjusts DANSUU and flips when ADTime is negative.
			// For example, with bplus true and ADTime -3, DTSUM gets +(-3) and DANSUU gets -1.
			if ( bplus !=false  )
			{
				pm="+";
				if(rc.ADTime<0)
				{
					pm2 = "-1";
				}
				else
				{
					pm2 = "+1";
				}
			}else{
                if (rc.ADTime < 0)
                {
                    pm2 = "+1";
                }
                else
                {
                    pm2 = "-1";
                }

                pm = "-";
            }

			string AKubu = Util.GetAKubu( rc.AKubu, rc.AKubu2 );
			if ( TextExtensions.NotIn(AKubu,AppGlobals.SeikiHaneiSet) ) {
				// An AKubu outside SeikiHaneiSet continues only if it is one of T, Z, G or F and
				// SonotaHanei is on.
				if ( ! TextExtensions.In(AKubu,new string[]{"T", "Z", "G", "F"}) || ! Settings.SonotaHanei ) {
					return;
				}
			}

			string w = " where CODE=" + Sql.MojiIns(JikaRc.Code) + " and VENDOR=" + Sql.MojiIns(JikaRc.Vendor) + " and WCODE=" + Sql.MojiIns(JikaRc.WCode);
			decimal wBun;
			// Tests the raw rc.AKubu rather than the combined value. An "F" result adds nothing to
			// SOUSUUIN.
			if ( rc.AKubu == "F" ) {
				wBun = 0;
			}else{
				wBun = rc.Jitu0;
			}
			string wk;
			// A zero ADTime leaves DANSUU unchanged.
			if ( rc.ADTime == 0 ) {
				wk = "";
			}else{
				wk = "DANSUU=DANSUU" + pm2 + ",";
			}
			decimal wTIME;
			// The total time is per-unit time times quantity. For example, ATime 2.5 × Jitu0 4 =
			// 10.
			wTIME = rc.ATime * rc.Jitu0;

			// One statement moves DTSUM, SOUSUUIN and SOUTIME together for the row keyed by code,
			// vendor and WCode.
			Sql.ExeSQLNoInputDate( "update " + AppStartup.JikaTbl + " set " + wk + "DTSUM=DTSUM" + pm + Sql.KakkoF(rc.ADTime) + ",SOUSUUIN=SOUSUUIN" + pm + Sql.KakkoF(wBun) + ",SOUTIME=SOUTIME" + pm + Sql.KakkoF(wTIME) + w );
			
			
			// 工程自家の自動更新
			if ( TextExtensions.In(Settings.TankaHJika,new int[]{1, 2}) ) {
				switch ( Settings.TankaHJika ) {
                    case 1 :
						if ( TextExtensions.NotIn(DMode,new object[]{TDMode.Del, TDMode.MinusJitu}) ) {
							Sql.ExeSQL( "Update " + AppStartup.JikaTbl + " set ATIME=" + Sql.KakkoF(rc.ATime) + ",ADTIME=" + Sql.KakkoF(rc.ADTime) + Sql.SetInputDate(false) + w );
						}
						break;

                    case 2 :
						switch ( Sql.DBType ) {
                            case TDBType.OracleType :
								// decode and CASE give the same average, with 0 when the divisor
								// is 0. For example, SOUTIME 30 / SOUSUUIN 12 gives ATIME 2.5.
								Sql.ExeSQL( "Update " + AppStartup.JikaTbl + " set ATIME=decode(SOUSUUIN,0,0,SOUTIME/SOUSUUIN),ADTIME=decode(DANSUU,0,0,DTSUM/DANSUU)" + Sql.SetInputDate(false) + w );
								break;

							default :
								Sql.ExeSQL( "Update " + AppStartup.JikaTbl + " set ATIME=(case when SOUSUUIN=0 then 0 else SOUTIME/SOUSUUIN end),ADTIME=(case when DANSUU=0 then 0 else DTSUM/DANSUU end)" + Sql.SetInputDate(false) + w );
								break;
						}
						break;
				}
			}
        }
        #endregion

        #region CalcKoutTime_New メソッド
        /// <summary>
        /// 【処理概要】工程実績から加工時間・金額を集計し在庫金額に反映する
        /// </summary>
        public void CalcKoutTime_New(ref TSActRc Newrc, int sw, TDMode DMode)
        {
            ActTable2 Sq;
            decimal KSouKingaku, KTumiKingaku, jPrice, OldJitu, OldUTime;
            jPrice = 0;
            int KoutHiki = 0;
            TSlipRc stRc;
            // stRc KVol and TJitu are filled only when blnSeiki is false. Otherwise they stay at
            // their defaults.
            stRc = default(TSlipRc);
            Sq = new ActTable2();
            SectionTable FSq = new SectionTable();
            KTumiKingaku = 0;
            string AKubu;
            AKubu = Util.GetAKubu(Newrc.AKubu, Newrc.AKubu2);
            OldJitu = Newrc.Jitu0 * sw;
            decimal jBun, jtime, jPrice2, rKTime;
            jBun = jtime = jPrice2 = rKTime = 0;
            // True when AKubu is outside SeikiKubuSet. The slip read and the KVol fallbacks below
            // run only when it is false.
            bool blnSeiki = TextExtensions.NotIn(AKubu, AppGlobals.SeikiKubuSet);

            if (!blnSeiki)
            {
                SlipTable SL = new SlipTable();
                SL.GetSQL("Select KVOL,TJITU,KOUTHIKI from " + AppStartup.SlipTbl + @" where " + Sql.MakePOrderEKStr(Newrc.POrder, Newrc.PEda, Newrc.KBan, ""));
                // KoutHiki stays 0 when the slip is not read, which sends the later amount step
                // down the simple query path.
                KoutHiki = SL.KoutHiki;
                stRc.KVol = SL.KeyVolume;
                stRc.TJitu = SL.ActualQuantity;
            }

            // One row per KBAN for the order and branch, excluding AKUBU "M" and the last process.
            // The VMTIME alias holds the sum of VMTIME×RATE, while ATIME holds plain VMTIME.
            string TimeSql = "select Sum(k.VMTIME*k.RATE) as VMTIME,Sum(k.VMTIME) as ATIME,Sum(k.KOUNYUUGAKU) as KOUNYUUGAKU,Sum(k.APRICE) as APRICE,Sum(JITU0) as JITU0 from " + AppStartup.SActTbl + @" k," + AppStartup.SectTbl + @" s where k.PORDER=" + Sql.MojiIns(Newrc.POrder) + @" and k.PEDA=" + Newrc.PEda + @" and " + Sql.NotEqStr("k.AKUBU", "M") + @" and " + AppStartup.LedgerDb.NotEqOrNull("k.KBAN", AppGlobals.LastProc.ToString()) + @" and k.VENDOR=s.BUMO group by KBAN";
            if (Sq.GetSQL(TimeSql))
            {
                do
                {
                    // The per-row divisor. When it is 0 and the slip was read, the slip's KVol is
                    // used instead.
                    decimal JitsuChk = Sq.OriginalUnitPrice;
                    if (Sq.OriginalUnitPrice == 0 && !blnSeiki)
                    {
                        JitsuChk = stRc.KVol;
                    }
                    // Each process row adds its share, scaled by Newrc.Jitu against JitsuChk.
                    // jtime is the only unscaled sum.
                    jPrice += Util.Waru((Sq.VMTime + Sq.KounyuuGaku) * Newrc.Jitu, JitsuChk);
                    rKTime += Util.Waru((Sq.VMTime * Newrc.Jitu), JitsuChk);
                    jBun += Util.Waru(Sq.ATime * Newrc.Jitu, JitsuChk);
                    jtime += Sq.ATime;
                    jPrice2 += Util.Waru(Sq.KounyuuGaku, JitsuChk);
                } while (Sq.Next() != false);
            }

            // ▼集計部分
            if (sw == 1)
            {
                bool JitsuFlag = false;
                if (!blnSeiki)
                {
                    // True when this result uses up the slip's remaining quantity within Gosa. For
                    // example, KVol 10, TJitu 7 and Jitu 3 leave 0.
                    JitsuFlag = System.Math.Abs(stRc.KVol - stRc.TJitu - Newrc.Jitu) < Settings.Gosa;
                }
                if (!JitsuFlag)
                {
                    // The prorated case takes the summed shares directly.
                    Newrc.VMTime = jBun;
                    Newrc.Rate = Util.Waru(rKTime, jBun);
                    Newrc.ATime = Util.Waru(jBun - Newrc.ADTime, Newrc.Jitu);
                    Newrc.APrice = jPrice2;
                    Newrc.KounyuuGaku = jPrice;
                }
                else
                {
                    string FSql;
                    ActTable2 Max = new ActTable2();
                    ActTable2 This = new ActTable2();
                    // Max totals every process with KBAN above 0, and This totals only this KBAN.
                    // Both are limited to the AKUBU values in SeikiHaneiKubu.
                    FSql = @"Select Sum(VMTIME) as VMTIME,Sum(VMTIME*RATE) as KAKOUGAKU,Sum(KOUNYUUGAKU) as KOUNYUUGAKU from " + AppStartup.SActTbl + @" where " + Sql.MakePOrderEStr(Newrc.POrder, Newrc.PEda, "") + @" and KBAN>0 and AKUBU in (" + AppGlobals.SeikiHaneiKubu + ")";
                    Max.GetSQL(FSql);

                    FSql = @"Select Sum(VMTIME) as VMTIME,Sum(VMTIME*RATE) as KAKOUGAKU,Sum(KOUNYUUGAKU) as KOUNYUUGAKU from " + AppStartup.SActTbl + @" where " + Sql.MakePOrderEKStr(Newrc.POrder, Newrc.PEda, Newrc.KBan, "") + @" and AKUBU in (" + AppGlobals.SeikiHaneiKubu + ")";
                    This.GetSQL(FSql);

                    // The final result takes whatever time is left after subtracting this
                    // process's recorded time from the overall total.
                    Newrc.VMTime = jtime - This.VMTime;
                    Newrc.ATime = Util.Waru(Newrc.VMTime - Newrc.ADTime, Newrc.Jitu);
                    decimal KouTan = Max.GetDcm("KAKOUGAKU") - (This.GetDcm("KOUNYUUGAKU") - Max.GetDcm("KOUNYUUGAKU"));
                    Newrc.Rate = Util.Waru(KouTan, Newrc.VMTime);
                    // A negative derived rate stops processing with a detailed message.
                    if (Newrc.Rate < 0)
                    {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(44667) + "\r\n" +
                                    "    " + MessageTranslator.TransMsg(3226) + " = " + Newrc.POrder + ", " + MessageTranslator.TransMsg(12881) + " = " + Newrc.PEda + "\r\n\r\n" +
                                    MessageTranslator.TransMsg(44668) + "\r\n    " + MessageTranslator.TransMsg(44669) + "\r\n\r\n" +
                                    MessageTranslator.TransMsg(44670) + "\r\n\r\n" +
                                    MessageTranslator.TransMsg(44671) + "\r\n    " + MessageTranslator.TransMsg(44672) + "\r\n    " + MessageTranslator.TransMsg(44673) + "\r\n\r\n" +
                                    MessageTranslator.TransMsg(44674) + "\r\n    " + MessageTranslator.TransMsg(44675) + "\r\n    " + MessageTranslator.TransMsg(44676));
                    }
                    Newrc.APrice = jPrice2;
                    decimal Gokei = Max.GetDcm("KAKOUGAKU") + Max.KounyuuGaku;
                    // The purchase amount is the overall processing plus purchase total minus what
                    // this process already recorded.
                    Newrc.KounyuuGaku = Gokei - This.KounyuuGaku;
                }
            }

            // && binds tighter than ||, so T, Z and G count only with SonotaHanei. Unlike
            // KouteiJikaMent, "F" is not accepted here.
            if (TextExtensions.In(AKubu, AppGlobals.SeikiHaneiSet) || TextExtensions.In(AKubu, new string[] { "T", "Z", "G" }) && Settings.SonotaHanei)
            {
                if (TextExtensions.In(Settings.JituTankaH, new int[] { 0, 1, 2, 3 }))
                {
                    // SOUKINGAKU receives the processing amount signed by sw.
                    KSouKingaku = jPrice * sw;
                    Sql.PutZaikKingaku_New(ref UAct_ZaikData, ref UAct_ZOldData, Newrc.Code, Newrc.Hokan, "SOUKINGAKU", KSouKingaku, KSouKingaku, Newrc.FDate);
                    if (KoutHiki == 0)
                    {
                        if (sw == 1)
                        {
                            // Forward posting values the withdrawals at the stock row's
                            // ATUMIPRICE. A reversal below uses the HPRICE stored on each
                            // withdrawal.
                            KTumiKingaku = sw * Sql.GetDcm("Select sum(JITU0*ATUMIPRICE) from " + AppStartup.HActTbl + @" h," + AppStartup.ZaikTbl + @" z where h.CODE=z.CODE and h.HOKAN=z.HOKAN and PORDER=" + Sql.MojiIns(Newrc.POrder) + @" and PEDA=" + Newrc.PEda.ToString() + @" and BUN=" + Newrc.Bun.ToString());
                        }
                        else
                        {
                            KTumiKingaku = sw * Sql.GetDcm("Select sum(JITU0*HPRICE) from " + AppStartup.HActTbl + " where PORDER=" + Sql.MojiIns(Newrc.POrder) + " and PEDA=" + Newrc.PEda.ToString() + " and BUN=" + Newrc.Bun.ToString());
                        }
                    }
                    else
                    {
                        string FSql = "";

                        // ▼引落としが存在する場合。履歴を確認する
                        FSql = "Select Sum(JITU0*ATUMIPRICE) as HPRICE,Sum(JITU) as JITU,Min(h.KVOL) as KVOL from " + AppStartup.HActTbl + " a," + AppStartup.ZaikTbl + " z ," + AppStartup.HikiTbl + " h  \r\nwhere a.CODE=z.CODE and a.HOKAN=z.HOKAN and a.PORDER=" + Sql.MojiIns(Newrc.POrder) + " and a.PEDA=" + Newrc.PEda.ToString() + "\r\n and h.HID =a.HID \r\ngroup by a.CODE";

                        ActTable cRc = new ActTable();
                        if (cRc.GetSQL(FSql))
                        {
                            do
                            {
                                // Each code's amount is scaled by Newrc.Jitu against its unit
                                // figure, then by KeyVolume against the slip KVol.
                                decimal kPrice = Util.Waru0(cRc.HPrice * Newrc.Jitu, cRc.UnitPrice);
                                kPrice = Util.Waru0(kPrice * cRc.KeyVolume, stRc.KVol);
                                KTumiKingaku += kPrice;

                            } while (cRc.Next() != false);
                            // The sign is applied once after the loop, not per row.
                            KTumiKingaku *= sw;
                        }
                    }


                   // The total amount is processing plus withdrawal amounts.
                   KSouKingaku = jPrice * sw + KTumiKingaku;
                    Sql.PutZaikKingaku_New(ref UAct_ZaikData, ref UAct_ZOldData, Newrc.Code, Newrc.Hokan, "SOUTUMIKINGAKU", KSouKingaku, KSouKingaku, Newrc.FDate);

                    if (AKubu == "G")
                    {
                        // "G" passes 0 as OldUTime while still passing OldJitu.
                        OldUTime = 0;
                    }
                    else
                    {
                        OldUTime = OldJitu;
                    }
                    
                    CalcZaikTankaMent_New(ref UAct_ZaikData, ref UAct_ZOldData, Newrc, true, false, Settings.TumiageHanei, UAct_ZaikData.StockQuantity2, OldJitu, OldUTime, jPrice, KTumiKingaku, 0, DMode);

                }
            }
            // Both tables are freed on normal exit only. There is no finally block here, unlike
            // the sibling methods.
            Sq.Free();
            FSq.Free();
        }

        #endregion

        #region CalcKoutTime メソッド
        /// <summary>
        /// 【処理概要】工程実績の加工金額を集計し在庫金額に反映する
        /// </summary>
        public void CalcKoutTime(ref DataRowEditor Dst, ref TSActRc Newrc, int sw, TSActRc Krc)
        {
            ActTable2 Sq=new ActTable2();
            decimal TmpSouKingaku, TmpTumiKingaku, TmpSouTumiKingaku, OldShuu, OldJitu, OldUTime;
            SectionTable FSq=new SectionTable();

            try
            {
                TmpSouTumiKingaku = 0;
                string AKubu;
                AKubu = Util.GetAKubu(Newrc.AKubu, Newrc.AKubu2);

                OldJitu = Newrc.Jitu0 * sw;

                string SzSql;

                // CASE on the section's GKU: VMTIME is 0 when GKU is 0, otherwise VMTIME×RATE.
                // APRICE is APRICE alone when GKU is 1, otherwise (ATIME×RATE+APRICE)×JITU0.
                SzSql = "select Sum(" + Sql.SQL.Case("s.GKU", new List<string>(){"When 0 Then 0"}, "else k.VMTIME*k.RATE end");
                SzSql += ") as VMTIME,Sum(" + Sql.SQL.Case("s.GKU", new List<string>(){"When 1 Then k.APRICE"}, "else ((k.ATIME*k.RATE)+k.APRICE)*JITU0 end") + ") as APRICE,Sum(JITU0) as JITU0 from " + AppStartup.SActTbl + " k," + AppStartup.SectTbl;
                SzSql += " s where k.PORDER=" + Sql.MojiIns(Newrc.POrder) + " and k.PEDA=" + Newrc.PEda + " and " + AppStartup.LedgerDb.NotEqOrNull("k.KBAN", AppGlobals.LastProc.ToString()) + " and k.VENDOR=s.BUMO group by KBAN";

                if (Sq.GetSQL(SzSql))
                {
                    do
                    {
                        // Each process row is scaled by Krc.Jitu against OriginalUnitPrice and
                        // accumulated.
                        TmpSouTumiKingaku = TmpSouTumiKingaku + Util.Waru((Sq.VMTime + Sq.APrice) * Krc.Jitu, Sq.OriginalUnitPrice);
                    } while (Sq.Next() != false);
                }
                if (TextExtensions.In(AKubu,AppGlobals.SeikiHaneiSet) || TextExtensions.In(AKubu,new string[]{"T", "Z", "G"}) && Settings.SonotaHanei)
                {
                    if (TextExtensions.In(Settings.JituTankaH,new int[]{0, 1, 2, 3}))
                    {
                        if (UAct_ZaikData.FindZaik(Newrc.Code, Newrc.Hokan, 9))
                        {
                            // Adds Krc's own charge according to its vendor's GKU. If the section
                            // lookup fails, nothing is added. For example, ATime 2, Jitu0 5 and
                            // Rate 100 give 1000.
                            if (FSq.GetSQL("Select GKU from " + AppStartup.SectTbl + @" where BUMO=" + Sql.MojiIns(Krc.Vendor)))
                            {
                                if (FSq.GakuCode == 1)
                                {
                                    TmpSouTumiKingaku += Krc.VMTime * Krc.Rate;
                                }
                                else
                                {
                                    TmpSouTumiKingaku = TmpSouTumiKingaku + Krc.ATime * Krc.Jitu0 * Krc.Rate;
                                }
                            }
                            // Unlike CalcKoutTime_New, this adds to the stock row's current
                            // SouKingaku and writes the resulting total.
                            TmpSouKingaku = UAct_ZaikData.SouKingaku + TmpSouTumiKingaku * sw;
                            Sql.PutZaikKingaku(Newrc.Code, Newrc.Hokan, "SOUKINGAKU", TmpSouKingaku, TmpSouKingaku, Newrc.FDate);
                            if (sw == 1)
                            {
                                // Forward posting values withdrawals at ATUMIPRICE, and a reversal
                                // uses the stored HPRICE, as in CalcKoutTime_New.
                                OldShuu = sw * Sql.GetDcm("Select sum(JITU0*ATUMIPRICE) from " + AppStartup.HActTbl + @" h," + AppStartup.ZaikTbl + @" z where h.CODE=z.CODE and h.HOKAN=z.HOKAN and PORDER=" + Sql.MojiIns(Newrc.POrder) + @" and PEDA=" + Newrc.PEda + @" and BUN=" + Newrc.Bun);
                            }
                            else
                            {
                                OldShuu = sw * Sql.GetDcm("Select sum(JITU0*HPRICE) from " + AppStartup.HActTbl + " where PORDER=" + Sql.MojiIns(Newrc.POrder) + @" and PEDA=" + Newrc.PEda + @" and BUN=" + Newrc.Bun);
                            }
                            TmpTumiKingaku = UAct_ZaikData.SouTumiKingaku + TmpSouTumiKingaku * sw + OldShuu;
                            Sql.PutZaikKingaku(Newrc.Code, Newrc.Hokan, "SOUTUMIKINGAKU", TmpTumiKingaku, TmpTumiKingaku, Newrc.FDate);
                            if (AKubu == "G")
                            {
                                OldUTime = 0;
                            }
                            else
                            {
                                OldUTime = OldJitu;
                            }
                            CalcZaikTankaMent(UAct_ZaikData, Newrc, true, false, Settings.TumiageHanei, UAct_ZaikData.StockQuantity2, OldJitu, OldUTime, TmpSouKingaku, TmpTumiKingaku, TmpSouTumiKingaku, OldShuu);
                        }
                    }
                }
                // OldJitu already carries sw. The second branch multiplies by sw again, so ATime
                // 2, Jitu0 5 and sw -1 give 2 × -5 × -1 = 10.
                if (sw == 1 && Newrc.AKubu != "A")
                {
                    KoutSouTime = Newrc.ATime * (OldJitu);
                } else {
                    KoutSouTime = Newrc.ATime * (OldJitu) * sw;
                }

            } finally {
                Sq.Free();
                FSq.Free();
            }
        }

        #endregion

        #region MentKoutTime メソッド
        /// <summary>
        /// 【処理概要】工程時間を修正し在庫金額に反映する
        /// </summary>
        /// <param name="Rc"></param>
        /// <param name="sw"></param>
        public void MentKoutTime(TSActRc Rc, int sw)
        {
            ActTable2 Dq;
            TSActRc Def;
            Def = new TSActRc();
            Dq = new ActTable2();
            string wStr;
            decimal Zaik, TmpSouKingaku, TmpSouTumiKingaku, OldShuu, OldJitu;
            OldShuu = 0;
            OldJitu = 0;
            TmpSouTumiKingaku = 0;

            try
            {
                // Nothing happens unless a row matches order, branch, KBan and Bun.
                if (Dq.FindPOrderPEdaKBanBunA(Rc.POrder, Rc.PEda, Rc.KBan, Rc.Bun))
                {
                    Def = Dq.All;

                    // The first pass removes the order's current processing and withdrawal amounts
                    // from the stock totals before the times change.
                    if (TextExtensions.In(Settings.JituTankaH, new int[] { 0, 1, 2, 3 }))
                    {
                        if (UAct_ZaikData.FindZaik(Dq.Code, Dq.Hokan, 9))
                        {
                            // With sw 1, this KBan's own rows are left out of the amount being
                            // removed.
                            if (sw == 1)
                            {
                                wStr = " and " + AppStartup.LedgerDb.NotEqOrNull("KBAN", Rc.KBan.ToString());
                            }
                            else
                            {
                                wStr = "";
                            }
                            // OldShuu is the sum of VMTIME×RATE for the order and branch.
                            OldShuu = Sql.GetDcm("Select sum(VMTIME*RATE) from " + AppStartup.SActTbl + @" where PORDER=" + Sql.MojiIns(Rc.POrder) + @" and PEDA=" + Rc.PEda + wStr);
                            TmpSouKingaku = UAct_ZaikData.SouKingaku - (OldShuu);
                            Sql.PutZaikKingaku(Dq.Code, Dq.Hokan, "SOUKINGAKU", TmpSouKingaku, TmpSouKingaku, Dq.FDate);

                            OldJitu = Sql.GetDcm("Select sum(HPRICE*JITU0) from " + AppStartup.HActTbl + @" where PORDER=" + Sql.MojiIns(Rc.POrder) + @" and PEDA=" + Rc.PEda + @" and BUN=" + Rc.Bun);
                            TmpSouTumiKingaku = UAct_ZaikData.SouTumiKingaku - (OldShuu) - OldJitu;
                            Sql.PutZaikKingaku(Dq.Code, Dq.Hokan, "SOUTUMIKINGAKU", TmpSouTumiKingaku, TmpSouTumiKingaku, Dq.FDate);
                            // Passes the negated OriginalUnitPrice as the quantity arguments,
                            // opposite to the re-add call below.
                            CalcZaikTankaMent(UAct_ZaikData, Def, true, false, Settings.TumiageHanei, UAct_ZaikData.StockQuantity2, -Dq.OriginalUnitPrice, -Dq.OriginalUnitPrice, TmpSouKingaku, TmpSouTumiKingaku, OldShuu, OldJitu);
                        }
                    }

                    // ▲総使用時間割合
                    Zaik = Sql.GetDcm("Select KVOL from " + AppStartup.SlipTbl + " where PORDER=" + Sql.MojiIns(Rc.POrder) + " and PEDA=" + Rc.PEda);
                    // Each time moves by the result scaled by UnitPrice over the slip KVOL. For
                    // example, UnitPrice 4, KVOL 10 and ATime 5 add 2. A KVOL of 0 makes the
                    // decimal division throw.
                    Dq.ATime = Dq.ATime + Rc.ATime * sw * (Dq.UnitPrice / Zaik);
                    Dq.ADTime = Dq.ADTime + Rc.ADTime * sw * (Dq.UnitPrice / Zaik);
                    Dq.VMTime = Dq.VMTime + Rc.VMTime * sw * (Dq.UnitPrice / Zaik);
                    // Writes the adjusted times back before the amounts are added again.
                    Dq.Post(true, false, true);

                    if (TextExtensions.In(Settings.JituTankaH, new int[] { 0, 1, 2, 3 }))
                    {
                        if (UAct_ZaikData.FindZaik(Dq.Code, Dq.Hokan, 9))
                        {
                            // The amounts removed earlier are added back, plus this result's ATime
                            // × Rate.
                            OldShuu += Rc.ATime * Rc.Rate;
                            TmpSouKingaku = UAct_ZaikData.SouKingaku + OldShuu;
                            Sql.PutZaikKingaku(Dq.Code, Dq.Hokan, "SOUKINGAKU", TmpSouKingaku, TmpSouKingaku, Dq.FDate);
                            TmpSouTumiKingaku = UAct_ZaikData.SouTumiKingaku + OldShuu + OldJitu;
                            Sql.PutZaikKingaku(Dq.Code, Dq.Hokan, "SOUTUMIKINGAKU", TmpSouTumiKingaku, TmpSouTumiKingaku, Dq.FDate);

                            // ▼加工代を在庫単価に反映する
                            CalcZaikTankaMent(UAct_ZaikData, Def, true, false, Settings.TumiageHanei, UAct_ZaikData.StockQuantity2 - Dq.OriginalUnitPrice, Dq.OriginalUnitPrice, Dq.OriginalUnitPrice, TmpSouKingaku, TmpSouTumiKingaku, OldShuu, OldJitu);
                        }
                    }
                }
            } finally {
                // Dq is freed even when an exception is raised.
                Dq.Free();
            }
        }
        #endregion

        #endregion
    }

}
