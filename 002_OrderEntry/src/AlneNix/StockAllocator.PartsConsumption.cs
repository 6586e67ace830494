/*
 * Writes rows to the HAct table for the parts used by a parent record (Mrc), and recalculates
 * stock amounts when a rate-based cost changes. MakeHActSonota walks the parts list of the parent
 * code. For each qualifying part it scales quantities from the parent's Jitu and Jitu0, resolves a
 * Hokan and inserts one row. MakeHActSonota_Aka instead rebuilds rows from those already recorded
 * under an earlier parent (OyaAkaMotoRc), and MakeHAct_Aka does the same for one code into a ref
 * record. The two Sonota methods share a guard sequence, report through ref flags whether a row
 * was inserted and whether the Hikimoto panel should be shown, and save, clear and restore the
 * four AppGlobals.GottenMemory flags around their loop. MentZaikAPrice_on_ATAct rewrites the total
 * and average price columns of one stock row from the old and new VMTime of an ActTable2 record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneNix
{
    public partial class StockAllocator
    {

        /// <summary>
        /// Returns false only after an AppStartup.Err.Exit report or a failed insert. Every early
        /// exit for a record that needs no part rows, and a cancelled run, returns true. The
        /// incoming dSlipMode value is never read; it is recomputed from OyaNewRc.KBan.
        /// </summary>
        public bool MakeHActSonota(ProgressStatusStrip Footer, TSActRc Mrc, bool dSlipMode, bool IkkatuMode, ref bool DoshowHikimoto, TSActRc OyaOrgRc,
            TSActRc OyaNewRc, TSActRc OyaAkaMotoRc, TDMode dMode, ref bool MadeHAct, bool AlwaysShowHikiPnl = false)
        {
            bool ret;
            THActRc HActRc = new THActRc();
            TPrtsMemoryRc PrtsRc;
            ActTable dd;
            List<string> KTokeshi = new List<string>();
            decimal Jitu0;
            string FormatGokei;
            int dHikiku = 0;
            bool May1 = false, May2 = false, May3 = false, May4 = false;
            int qCount = 0, eCount = 0;
            bool canceled = false;

            // Cleared first so every early return, including the KBan one, reports no panel
            // request.
            DoshowHikimoto = false;
            dHikiku = 0;
            ret = true;
            // Only a new parent record with KBan 0 gets part rows; any other value returns true at
            // once.
            dSlipMode = (OyaNewRc.KBan == 0);
            // The caller's flag and the global setting are merged here; the merged value drives
            // the after-loop panel decision and the negative-stock check.
            AlwaysShowHikiPnl = AlwaysShowHikiPnl || Settings.AlwaysShowHikimoto;
            if (!dSlipMode) {
                return ret;
            }


            // Reset only after the KBan return, so that return leaves MadeHAct as the caller
            // passed it.
            MadeHAct = false;

            // An HAct row for the same POrder/PEda/Bun with a null IDATE stops the run with an
            // error and false before anything is inserted.
            if (Sql.GetInt("Select Count(AID) from " + AppStartup.HActTbl +
                " where PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and PEDA=" + Mrc.PEda + " and BUN=" + Mrc.Bun +
                " and " + Sql.IsNull("IDATE", false)) > 0) {

                AppStartup.Err.Exit(MessageTranslator.TransMsg(25507) + "\r\n"
                    + Mrc.POrder + "/" + Mrc.PEda + "/" + Mrc.Bun + "\r\n"
                    + MessageTranslator.TransMsg(31580));
                ret = false;
                return ret;
            }

            // When modifying a record that already had an order and NeedHikiTeisei returns false
            // for the old and new parent, the existing rows are kept and nothing is regenerated.
            if (dMode == TDMode.Modi && TextExtensions.isNotNull(OyaOrgRc.POrder) && (!NeedHikiTeisei(OyaOrgRc, OyaNewRc, false))) {

                ret = true;
                return ret;
            }


            // Parents whose combined class from Util.GetAKubu is G, U, B, Z, D or Q get no rows,
            // and neither do parent codes with no parts entry.
            if (TextExtensions.In(Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2), new string[] { "G", "U", "B", "Z","D","Q"}) || UAct_PrtsData.FindCode(Mrc.Code) == false) {
                return ret;
            }

            dd = new ActTable();


            try {
                // Stopped in the finally block, so the progress display closes on every path out
                // of the try.
                AppStartup.Counter.Start("Doing...", 0, "", true);   //処理中...

                Jitu0 = 0;

                // The four GottenMemory flags are saved and cleared for the loop, then restored in
                // finally, so the caller gets its own values back even after an error return or an
                // exception.
                May1 = AppGlobals.GottenMemoryPrts;
                May2 = AppGlobals.GottenMemoryItem;
                May3 = AppGlobals.GottenMemorySect;
                May4 = AppGlobals.GottenMemoryChng;

                AppGlobals.GottenMemoryPrts = false;
                AppGlobals.GottenMemoryItem = false;
                AppGlobals.GottenMemorySect = false;
                AppGlobals.GottenMemoryChng = false;

                // For a MinusJitu run, KTokeshi collects each distinct "Code Bumo" key of the HAct
                // rows recorded under OyaAkaMotoRc. It later decides which parts are skipped.
                if (dMode == TDMode.MinusJitu) {
                    var FF = new ActTable();
                    if (FF.GetSQL("select * from " + AppStartup.HActTbl + " where "
                        + Sql.MakePOrderEBWStr(OyaAkaMotoRc.POrder, OyaAkaMotoRc.PEda, OyaAkaMotoRc.Bun, OyaAkaMotoRc.WCode, ""))) {
                        do {
                            var s = FF.Code + " " + FF.Bumo;
                            if (!KTokeshi.Contains(s)) KTokeshi.Add(s);
                        } while (FF.Next());
                    }

                }


                // SearchPrts yields the first part of Mrc.Code/Mrc.Bumo, and NextPrts advances the
                // same cursor. FormatGokei comes out with each part and becomes the row's Bumo; it
                // is reused later in the loop for the Hokan lookup and set again by NextPrts on
                // the next step.
                if (partsCursor.SearchPrts(0, Mrc.Code, Mrc.Bumo, "", out PrtsRc, out FormatGokei, 4, 0)) {

                    // Temporary negative HID values for rows that have none: -1, then -2, and so
                    // on, counted within this call only.
                    int ivIDKazu = -1;
                    do {
                        AppStartup.Counter.CMsg2(PrtsRc.KCode, false);
                        // Cancelling breaks out before the current part is written. The method
                        // still returns true, and the after-loop panel decisions are skipped.
                        if (AppStartup.Counter.Canceled) {
                            canceled = true;
                            break;
                        }
                        // Only parts that OyakYuukMemory accepts for the parent's FDate count
                        // toward qCount and are processed.
                        if (Sql.OyakYuukMemory(Mrc.FDate, PrtsRc)) {
                            qCount++;

                            HActRc.Clear();

                            // The key and class fields come from the parent; WCode is copied only
                            // when the parent has one.
                            HActRc.POrder = Mrc.POrder;
                            HActRc.PEda = Mrc.PEda;
                            HActRc.Bun = Mrc.Bun;
                            HActRc.Code = PrtsRc.KCode;
                            HActRc.KEda = PrtsRc.KeySubNumber;
                            HActRc.Bumo = FormatGokei;
                            HActRc.AKubu = Mrc.AKubu;
                            if (TextExtensions.isNotNull(Mrc.WCode)) HActRc.WCode = Mrc.WCode;
                            HActRc.AKubu2 = Mrc.AKubu2;
                            HActRc.OyaCode = Mrc.Code;


                            // Loads the part's item data, which also supplies HikiKu, HikiLotS,
                            // ParentFlag, Hokan and DoMultiplicity below. Rireki and Seiban flags
                            // are taken only when those options are on.
                            if (UAct_ItemData.FindCodeBumoH(HActRc.Code, HActRc.Bumo, false)) {
                                if (AppStartup.Opt.Rireki) {
                                    HActRc.manuHiki = UAct_ItemData.DoRirekiKo;
                                    HActRc.DoRirekiKo = UAct_ItemData.DoRirekiKo;
                                } else {
                                    HActRc.manuHiki = 0;
                                    HActRc.DoRirekiKo = 0;
                                }

                                if (AppStartup.Opt.Seiban) {
                                    HActRc.DoSeiban = UAct_ItemData.DoSeiban;
                                } else {
                                    HActRc.DoSeiban = 0;
                                }

                                dHikiku = UAct_ItemData.HikiKu;
                                // In Modi or MinusJitu runs with AKubu F or T, HikiKu 9 is treated
                                // as 7. In MinusJitu the next test can override that: a part whose
                                // Code+Bumo is not in KTokeshi becomes 9 whatever its HikiKu, so a
                                // HikiKu 0 part absent from the earlier rows is skipped.
                                if (TextExtensions.In(dMode, new object[] { TDMode.Modi, TDMode.MinusJitu }) && TextExtensions.In(Mrc.AKubu, new string[] { "F", "T" }) && dHikiku == 9) {
                                    dHikiku = 7;
                                }
                                if (dMode == TDMode.MinusJitu && TextExtensions.In(Mrc.AKubu, new string[] { "F", "T" }) && !KTokeshi.Contains(HActRc.Code + " " + HActRc.Bumo)) {
                                    dHikiku = 9;
                                }


                                // Picks the parent quantity behind Jitu0. Codes 0 and 7 use
                                // Mrc.Jitu0, plus FuryouVol when HikiDefectiveProduct is set (100
                                // + 3 = 103). Code 1 uses Mrc.Jitu, and 8 and 9 use 0. Any other
                                // value leaves Jitu0 as set for the previous part, or 0 for the
                                // first.
                                switch (dHikiku) {
                                    case 0:
                                    case 7:
                                        Jitu0 = Mrc.Jitu0;
                                        if (Settings.HikiDefectiveProduct) Jitu0 += Mrc.FuryouVol;
                                        break;
                                    case 1: Jitu0 = Mrc.Jitu; break;
                                    case 8:
                                    case 9: Jitu0 = 0; break;
                                }
                                // Code 7 forces manuHiki to 3 and, outside text mode, requests the
                                // panel.
                                if (dHikiku == 7) {
                                    HActRc.manuHiki = 3;
                                    if (!AppGlobals.TextReadWrite) DoshowHikimoto = true;
                                }
                            } else {
                                AppStartup.Err.Exit(MessageTranslator.TransMsg(31581) + UAct_HikiData.POrder + ":" + HActRc.Code);
                            }

                            // Parts with code 8 or 9 are counted in eCount and get no row. If
                            // every qualifying part ends up here, the panel request is withdrawn
                            // after the loop.
                            if (TextExtensions.In(dHikiku, new int[] { 8, 9 })) {
                                eCount++;
                            } else {
                                // Both quantities are converted from parent units to part usage by
                                // SiyouVolMemory, using the part's Furyou and the item's HikiLotS.
                                // Jitu always starts from Mrc.Jitu; Jitu0 starts from the value
                                // chosen above.
                                HActRc.Jitu = Sql.SiyouVolMemory(Mrc.Jitu, PrtsRc, PrtsRc.Furyou, UAct_ItemData.HikiLotS);
                                HActRc.Jitu0 = Sql.SiyouVolMemory(Jitu0, PrtsRc, PrtsRc.Furyou, UAct_ItemData.HikiLotS);

                                HActRc.FDate = Mrc.FDate;
                                HActRc.FTime = Mrc.FTime;
                                if (HActRc.HID == 0) {
                                    HActRc.HID = ivIDKazu;
                                    ivIDKazu -= 1;
                                }

                                // Rows flagged DoRirekiKo are allocated at once by Hikiate, in
                                // text mode or when RirekiHikiateByManual is off. In text mode, a
                                // row still lacking iPOrder with nonzero Jitu0 stops the run with
                                // false.
                                if (HActRc.DoRirekiKo == 1) {
                                    if (AppGlobals.TextReadWrite || !Settings.RirekiHikiateByManual) {

                                        decimal MadeManual0 = 0, MadeJitu0 = 0;
                                        int dC2 = 0;
                                        Hikiate(ref HActRc,
                                            "", true, true, UAct_ItemData.ParentFlag,
                                            Mrc.FDate, 0, ref MadeManual0, ref MadeJitu0, dC2);

                                        if (AppGlobals.TextReadWrite && TextExtensions.isNull(HActRc.iPOrder) && HActRc.Jitu0 != 0) {
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(19297) + Mrc.POrder + "/" + Mrc.PEda + "/" + Mrc.Bun);
                                            ret = false;
                                            return ret;
                                        }
                                    }
                                }

                                // With RirekiShowHikimoto on and RirekiOyaMode 1 or 2, the panel
                                // is requested for every row written in interactive mode.
                                if (!AppGlobals.TextReadWrite && Settings.RirekiShowHikimoto && TextExtensions.In(RirekiOyaMode, new int[] { 1, 2 }))
                                    DoshowHikimoto = true;


                                // When the row has no Hokan yet, a Rireki row takes HOKAN from its
                                // source record (iPOrder/iEda/iBun). That comes from the S table
                                // when fromPS is "S", or from the P table, also matched on CODE,
                                // when it is "P". Any other fromPS value leaves Hokan empty.
                                if (TextExtensions.isNullBumo(HActRc.Hokan)) {
                                    if (HActRc.DoRirekiKo == 1) {
                                        if (HActRc.fromPS == "S") {
                                            HActRc.Hokan = Sql.GetStr("Select HOKAN from " + AppStartup.SActTbl + " where PORDER=" + Sql.QuoteValue(HActRc.iPOrder) + " and PEDA=" + HActRc.iEda + " and BUN=" + HActRc.iBun);
                                        } else if (HActRc.fromPS == "P") {
                                            HActRc.Hokan = Sql.GetStr("Select HOKAN from " + AppStartup.PActTbl + " where PORDER=" + Sql.QuoteValue(HActRc.iPOrder) + " and PEDA=" + HActRc.iEda + " and BUN=" + HActRc.iBun + " and CODE=" + Sql.QuoteValue(HActRc.Code));
                                        }

                                        // Still no Hokan: interactive runs fall back to the panel,
                                        // while text runs stop with an error and false.
                                        if (TextExtensions.isNullBumo(HActRc.Hokan)) {
                                            if (!AppGlobals.TextReadWrite) {
                                                DoshowHikimoto = true;
                                            } else {
                                                AppStartup.Err.Exit(MessageTranslator.TransMsg(45737) + "\r\n" + MessageTranslator.TransMsg(352) + HActRc.iPOrder + " " + MessageTranslator.TransMsg(56) + HActRc.iEda + " " + MessageTranslator.TransMsg(8773) + HActRc.iBun +
                                                   " " + MessageTranslator.TransMsg(1348) + HActRc.Code + " " + MessageTranslator.TransMsg(23302) + HActRc.Hokan);
                                                ret = false;
                                                return ret;
                                            }
                                        }
                                    } else {
                                        // Non-Rireki rows get a candidate Hokan from GetHikiHokan.
                                        // It is kept only if FindZaik finds a stock row there, and
                                        // that lookup also loads the UAct_ZaikData quantities read
                                        // below.
                                        FormatGokei = Sql.GetHikiHokan(HActRc.Code, HActRc.Bumo, UAct_ItemData.Hokan,
                                                                            Mrc.Code, Mrc.Bumo, UAct_ItemData.DoMultiplicity, 0, "", -9);
                                        if (UAct_ZaikData.FindZaik(HActRc.Code, FormatGokei, 0)) {
                                            HActRc.Hokan = FormatGokei;
                                        }

                                        if (!AppGlobals.TextReadWrite) {
                                            // Interactive panel triggers: no Hokan; stock below
                                            // the row's Jitu0 with MinusShowHikimoto (5 < 8, for
                                            // example); or, with HukusuuShowHikimoto,
                                            // FindOneZaikHokan failing. manuHiki becomes 2 only if
                                            // still 0, so a 3 from code 7 or a Rireki value is
                                            // kept.
                                            if (TextExtensions.isNullBumo(HActRc.Hokan) ||
                                                ((Settings.MinusShowHikimoto && UAct_ZaikData.StockQuantity2 < HActRc.Jitu0) ||
                                                (Settings.HukusuuShowHikimoto && !UAct_ZaikData.FindOneZaikHokan(HActRc.Code, ref FormatGokei, 0)))) {
                                                if (HActRc.manuHiki == 0) HActRc.manuHiki = 2;
                                                DoshowHikimoto = true;
                                            }

                                        } else {
                                            // Text mode cannot fill in a missing Hokan, so a row
                                            // without one stops the run unless it is code 7.
                                            if (TextExtensions.isNullBumo(HActRc.Hokan) && dHikiku != 7) {
                                                AppStartup.Err.Exit(MessageTranslator.TransMsg(22840) + "\r\n" + MessageTranslator.TransMsg(352) + HActRc.POrder + " " + MessageTranslator.TransMsg(56) + HActRc.PEda + " " + MessageTranslator.TransMsg(8773) + HActRc.Bun + " " + MessageTranslator.TransMsg(1348) + HActRc.Code);
                                                ret = false;
                                                return ret;
                                            }
                                        }


                                        // Negative-stock block: with NoInputHikiZaikBelow0 on, no
                                        // panel already requested and stock below Jitu0, the run
                                        // stops unless the panel will be shown anyway
                                        // (AlwaysShowHikiPnl, or FuryouShowHikimoto on an F
                                        // parent). Text mode always stops here.
                                        if (Settings.NoInputHikiZaikBelow0 &&
                                            !DoshowHikimoto &&
                                            UAct_ZaikData.StockQuantity2 < HActRc.Jitu0 &&
                                            (!(AlwaysShowHikiPnl || (Settings.FuryouShowHikimoto && Mrc.AKubu == "F")) || AppGlobals.TextReadWrite)) {
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(19813) + "\r\n" +
                                                MessageTranslator.TransMsg(19789) + "\r\n" +
                                                MessageTranslator.TransMsg(395) + HActRc.Code + " " + MessageTranslator.TransMsg(396) + HActRc.Hokan);
                                            ret = false;
                                            return ret;
                                        }
                                    }
                                }

                                // The parent's note is copied, cut to 1000 by Util.CutStr.
                                HActRc.Note = Util.CutStr(Mrc.Note, 1000);


                                if (!UAct_HActData.Opened) UAct_HActData.Open();
                                // The AID comes from Code.GetMaxID on the HAct table immediately
                                // before each insert.
                                HActRc.AID = Code.GetMaxID(AppStartup.HActTbl);
                                // MadeHAct follows the last inserted row. Text mode sets it true
                                // only when that row had code 7; interactive mode sets it true for
                                // any insert. A failed insert returns false at once.
                                if (UAct_HActData.Insert(HActRc, TDMode.New, false, false, false)) {
                                    if (AppGlobals.TextReadWrite) {
                                        if (dHikiku == 7) {
                                            MadeHAct = true;
                                        } else {
                                            MadeHAct = false;
                                        }
                                    } else {
                                        MadeHAct = true;
                                    }

                                } else {
                                    ret = false;
                                    return ret;
                                }
                            }

                        }
                    } while (partsCursor.NextPrts(0, out PrtsRc, out FormatGokei, 4, 0));

                    // Unless cancelled, interactive runs request the panel when AlwaysShowHikiPnl
                    // is set or FuryouShowHikimoto applies to an F parent. The request is then
                    // withdrawn when qCount equals eCount: three valid parts all skipped (3 == 3),
                    // or no valid part at all (0 == 0).
                    if (!canceled) {
                        if (!AppGlobals.TextReadWrite) {
                            if (AlwaysShowHikiPnl || (Settings.FuryouShowHikimoto && Mrc.AKubu == "F"))
                                DoshowHikimoto = true;
                        }
                        if (DoshowHikimoto && qCount == eCount) DoshowHikimoto = false;
                    }

                }

            } finally {
                // Restores the caller's flag values saved before the loop.
                AppGlobals.GottenMemoryPrts = May1;
                AppGlobals.GottenMemoryItem = May2;
                AppGlobals.GottenMemorySect = May3;
                AppGlobals.GottenMemoryChng = May4;

                // Frees the table object and stops the progress display on every exit from the
                // try.
                dd.Free();
                AppStartup.Counter.Stop();
            }


            // Reached only on paths that did not return inside the try.
            AppStartup.Err.Return();
            return ret;

        }

        /// <summary>
        /// Builds HActRc from each HAct row with the same Code, POrder, PEda, HID and WCode and
        /// with AkaMotoRc's Bun, in AID order. From the second row on, the record built from the
        /// previous row is inserted before being overwritten, so the last row's values stay in
        /// HActRc without being inserted here. With no matching row, HActRc and both balances are
        /// left unchanged.
        /// </summary>
        public void MakeHAct_Aka(ref THActRc HActRc, TSActRc Mrc, int dHikiku, TSActRc AkaMotoRc, ref decimal HikiateJituZan, ref decimal HikiateJitu0Zan)
        {

            var dd = new ActTable();
            var HH = new ActTable2();
            decimal Jitu0;
            bool bFirst = true;

            if (dd.GetSQLw("select * from " + AppStartup.HActTbl + " where "
                + "CODE=" + Sql.QuoteValue(HActRc.Code) + " and "
                + "PORDER=" + Sql.QuoteValue(HActRc.POrder) + " and "
                + "PEDA=" + Util.ConvS(HActRc.PEda) + " and "
                + "BUN=" + Util.ConvS(AkaMotoRc.Bun) + " and "
                + "HID=" + Util.ConvS(HActRc.HID) + " and "
                + "WCODE=" + Sql.QuoteValue(HActRc.WCode) + " Order By AID")) {
                do {
                    // Each extra source row gets its own AID before the previous values are
                    // written out.
                    if (!bFirst) {
                        HActRc.AID = Code.GetMaxID(AppStartup.HActTbl);
                        UAct_HActData.Insert(HActRc, TDMode.New, true, false, false);
                    }

                    // Location, source links and HPrice are taken unchanged from the stored row.
                    HActRc.Hokan = dd.Hokan;
                    HActRc.WCode = dd.WCode;
                    HActRc.iPOrder = dd.iPOrder;
                    HActRc.iEda = dd.iEda;
                    HActRc.iBun = dd.iBun;
                    HActRc.fromPS = dd.fromPS;
                    HActRc.HPrice = dd.HPrice;

                    // Jitu0 first holds the earlier record's JITU from the S table. It is reused
                    // as the divisor for code 1 below.
                    Jitu0 = Sql.GetDcm("Select JITU from " + AppStartup.SActTbl +
                        " where  PORDER=" + Sql.QuoteValue(HActRc.POrder) +
                        " and PEDA=" + Util.ConvS(HActRc.PEda) +
                        " and BUN=" + Util.ConvS(AkaMotoRc.Bun));

                    // A zero JITU or zero Mrc.Jitu gives 0 and leaves the balance alone. Otherwise
                    // the row's UnitPrice is scaled by Mrc.Jitu/JITU: UnitPrice 6, JITU 10 and
                    // Mrc.Jitu 5 give RoundVolume(3). Under RirekiHikiateByKeshikomi, for a
                    // DoRirekiKo row of a DoRirekiOya parent with DoSeiban 0 and positive
                    // UnitPrice, Util.Large of the negated UnitPrice and the remaining balance is
                    // used instead.
                    if (Jitu0 * Mrc.Jitu == 0) {
                        HActRc.Jitu = 0;
                    } else {
                        if (Settings.RirekiHikiateByKeshikomi && dd.DoRirekiKo == 1 && Mrc.DoRirekiOya == 1 && dd.DoSeiban == 0 && dd.UnitPrice > 0) {
                            HActRc.Jitu = Util.Large(-dd.UnitPrice, HikiateJituZan);
                        } else {
                            HActRc.Jitu = Util.RoundVolume((dd.UnitPrice / Jitu0) * Mrc.Jitu);
                        }
                        HikiateJituZan -= HActRc.Jitu;
                    }


                    // Codes 0 and 7 rescale OriginalUnitPrice by Mrc.Jitu0 over the earlier JITU0,
                    // and code 1 by Mrc.Jitu over the JITU fetched above. When that divisor is 0,
                    // the negated OriginalUnitPrice is taken whole. Codes 8 and 9 give 0 and leave
                    // HikiateJitu0Zan unchanged.
                    switch (dHikiku) {
                        case 0:
                        case 7:
                            Jitu0 = Sql.GetDcm("Select JITU0 from " + AppStartup.SActTbl +
                            " where  PORDER=" + Sql.QuoteValue(HActRc.POrder) +
                            " and PEDA=" + Util.ConvS(HActRc.PEda) +
                            " and BUN=" + Util.ConvS(AkaMotoRc.Bun));
                            if (Jitu0 == 0) {
                                HActRc.Jitu0 = -dd.OriginalUnitPrice;
                            } else if (Settings.RirekiHikiateByKeshikomi && dd.DoRirekiKo == 1 && Mrc.DoRirekiOya == 1 && dd.DoSeiban == 0 && dd.OriginalUnitPrice > 0) {
                                HActRc.Jitu0 = Util.Large(-dd.OriginalUnitPrice, HikiateJitu0Zan);
                            } else {
                                HActRc.Jitu0 = Util.RoundVolume((dd.OriginalUnitPrice / Jitu0) * Mrc.Jitu0);
                            }
                            HikiateJitu0Zan -= HActRc.Jitu0;
                            break;
                        case 1:
                            if (Jitu0 == 0) {
                                HActRc.Jitu0 = -dd.OriginalUnitPrice;
                            } else if (Settings.RirekiHikiateByKeshikomi && dd.DoRirekiKo == 1 && Mrc.DoRirekiOya == 1 && dd.DoSeiban == 0 && dd.OriginalUnitPrice > 0) {
                                HActRc.Jitu0 = Util.Large(-dd.OriginalUnitPrice, HikiateJitu0Zan);
                            } else {
                                HActRc.Jitu0 = Util.RoundVolume((dd.OriginalUnitPrice / Jitu0) * Mrc.Jitu);
                            }
                            HikiateJitu0Zan -= HActRc.Jitu0;
                            break;
                        case 8:
                        case 9:
                            HActRc.Jitu0 = 0;
                            break;
                    }
                    // The stored MinasiZaik is negated for the new record.
                    HActRc.MinasiZaik = -dd.MinasiZaik;

                    bFirst = false;

                } while (dd.Next());
            }


            // Reported whether or not any row matched.
            AppStartup.Err.Return();

        }

        /// <summary>
        /// Same guards and ref outputs as MakeHActSonota, except the Modi check. Rows are rebuilt
        /// from the HAct rows already recorded under OyaAkaMotoRc rather than from the parts list:
        /// each becomes a row for Mrc with Hokan, source links and HID carried over and quantities
        /// rescaled. No FDate validity or qCount/eCount check applies, so a panel request is never
        /// withdrawn after the loop.
        /// </summary>
        public bool MakeHActSonota_Aka(TSActRc Mrc, ref bool DoshowHikimoto, TSActRc OyaNewRc, TSActRc OyaAkaMotoRc, ref bool MadeHAct, bool AlwaysShowHikiPnl = false)
        {
            bool ret;
            THActRc HActRc = new THActRc();
            ActTable dd;
            int dHikiku = 0;
            bool May1 = false, May2 = false, May3 = false, May4 = false;
            bool canceled = false;

            DoshowHikimoto = false;
            dHikiku = 0;
            ret = true;
            AlwaysShowHikiPnl = AlwaysShowHikiPnl || Settings.AlwaysShowHikimoto;
            // Only a parent with KBan 0 gets rows; otherwise returns true with both ref flags as
            // set so far.
            if (OyaNewRc.KBan != 0) {
                return ret;
            }




            MadeHAct = false;

            // An unsettled HAct row (null IDATE) for the new parent's key stops the run before any
            // insert.
            if (Sql.GetInt("Select Count(AID) from " + AppStartup.HActTbl +
                " where PORDER=" + Sql.QuoteValue(Mrc.POrder) + " and PEDA=" + Mrc.PEda + " and BUN=" + Mrc.Bun +
                " and " + Sql.IsNull("IDATE", false)) > 0) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(25507) + "\r\n"
                    + Mrc.POrder + "/" + Mrc.PEda + "/" + Mrc.Bun + "\r\n"
                    + MessageTranslator.TransMsg(31580));
                ret = false;
                return ret;
            }




            // Same class and parts-entry filter as MakeHActSonota.
            if (TextExtensions.In(Util.GetAKubu(Mrc.AKubu, Mrc.AKubu2), new string[] { "G", "U", "B", "Z", "D", "Q" }) || UAct_PrtsData.FindCode(Mrc.Code) == false) {
                return ret;
            }



            dd = new ActTable();


            try {
                AppStartup.Counter.Start("Doing...", 0, "", true);   //処理中...

                // Saved here and restored in finally, as in MakeHActSonota.
                May1 = AppGlobals.GottenMemoryPrts;
                May2 = AppGlobals.GottenMemoryItem;
                May3 = AppGlobals.GottenMemorySect;
                May4 = AppGlobals.GottenMemoryChng;

                AppGlobals.GottenMemoryPrts = false;
                AppGlobals.GottenMemoryItem = false;
                AppGlobals.GottenMemorySect = false;
                AppGlobals.GottenMemoryChng = false;


                // One row is read per source HAct row; its Code, KBranchNumber and Bumo become the
                // new row's part key.
                if (dd.GetSQL("select * from " + AppStartup.HActTbl + " where " + Sql.MakePOrderEBWStr(OyaAkaMotoRc.POrder, OyaAkaMotoRc.PEda, OyaAkaMotoRc.Bun, OyaAkaMotoRc.WCode, ""), false, null)) {
                    do {

                        AppStartup.Counter.CMsg2(dd.Code, false);
                        if (AppStartup.Counter.Canceled) {
                            canceled = true;
                            break;
                        }

                        HActRc.Clear();

                        HActRc.POrder = Mrc.POrder;
                        HActRc.PEda = Mrc.PEda;
                        HActRc.Bun = Mrc.Bun;

                        HActRc.Code = dd.Code;
                        HActRc.KEda = dd.KBranchNumber;
                        HActRc.Bumo = dd.Bumo;
                        HActRc.AKubu = Mrc.AKubu;
                        if (TextExtensions.isNotNull(Mrc.WCode)) HActRc.WCode = Mrc.WCode;
                        HActRc.AKubu2 = Mrc.AKubu2;
                        HActRc.OyaCode = Mrc.Code;

                        if (UAct_ItemData.FindCodeBumoH(HActRc.Code, HActRc.Bumo, false)) {
                            if (AppStartup.Opt.Rireki) {
                                HActRc.manuHiki = UAct_ItemData.DoRirekiKo;
                                HActRc.DoRirekiKo = UAct_ItemData.DoRirekiKo;
                            } else {
                                HActRc.manuHiki = 0;
                                HActRc.DoRirekiKo = 0;
                            }
                            if (AppStartup.Opt.Seiban) {
                                HActRc.DoSeiban = UAct_ItemData.DoSeiban;
                            } else {
                                HActRc.DoSeiban = 0;
                            }
                            dHikiku = UAct_ItemData.HikiKu;
                            // Here F or T turns HikiKu 9 into 7 in every mode, whereas
                            // MakeHActSonota limits this to Modi and MinusJitu.
                            if (TextExtensions.In(Mrc.AKubu, new string[] { "F", "T" }) && dHikiku == 9) {
                                dHikiku = 7;
                            }

                            if (dHikiku == 7) {
                                HActRc.manuHiki = 3;
                                if (!AppGlobals.TextReadWrite) DoshowHikimoto = true;
                            }

                        } else {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(31581) + UAct_HikiData.POrder + ":" + HActRc.Code);
                        }

                        // Rows with code 8 or 9 are dropped with no counter and no panel effect.
                        if (!TextExtensions.In(dHikiku, new int[] { 8, 9 })) {
                            // JITU of the earlier parent (Mrc.POrder/PEda with OyaAkaMotoRc.Bun)
                            // is the divisor. UnitPrice 4, JITU 10 and Mrc.Jitu 5 give
                            // RoundVolume(2); a zero on either side gives 0.
                            decimal Jitu0 = Sql.GetDcm("Select JITU from " + AppStartup.SActTbl +
                            " where  PORDER=" + Sql.QuoteValue(HActRc.POrder) +
                            " and PEDA=" + Util.ConvS(HActRc.PEda) +
                            " and BUN=" + Util.ConvS(OyaAkaMotoRc.Bun));

                            if (Jitu0 * Mrc.Jitu == 0) {
                                HActRc.Jitu = 0;
                            } else {
                                HActRc.Jitu = Util.RoundVolume((Decimal)dd.UnitPrice / Jitu0 * Mrc.Jitu);
                            }

                            // As in MakeHAct_Aka, but with no balance tracking. Code 1 divides by
                            // the JITU read above, and codes 0 and 7 by a freshly read JITU0.
                            switch (dHikiku) {
                                case 0:
                                case 7:
                                    Jitu0 = Sql.GetDcm("Select JITU0 from " + AppStartup.SActTbl +
                                        " where  PORDER=" + Sql.QuoteValue(HActRc.POrder) +
                                        " and PEDA=" + Util.ConvS(HActRc.PEda) +
                                        " and BUN=" + Util.ConvS(OyaAkaMotoRc.Bun));
                                    if (Jitu0 == 0) {
                                        HActRc.Jitu0 = -dd.OriginalUnitPrice;
                                    } else {
                                        HActRc.Jitu0 = Util.RoundVolume((Decimal)dd.OriginalUnitPrice / Jitu0 * Mrc.Jitu0);
                                    }
                                    break;
                                case 1:
                                    if (Jitu0 == 0) {
                                        HActRc.Jitu0 = -dd.OriginalUnitPrice;
                                    } else {
                                        HActRc.Jitu0 = Util.RoundVolume((Decimal)dd.OriginalUnitPrice / Jitu0 * Mrc.Jitu);
                                    }
                                    break;
                                case 8:
                                case 9:
                                    HActRc.Jitu0 = 0;
                                    break;
                            }

                            HActRc.FDate = Mrc.FDate;
                            HActRc.FTime = Mrc.FTime;
                            // A row without an HID inherits the source row's HID.
                            if (HActRc.HID == 0) {
                                HActRc.HID = dd.HID;
                            }

                            if (!AppGlobals.TextReadWrite && Settings.RirekiShowHikimoto && TextExtensions.In(RirekiOyaMode, new int[] { 1, 2 }))
                                DoshowHikimoto = true;


                            // Source links and Hokan are copied, so this path never runs the Hokan
                            // lookup or stock checks.
                            HActRc.iPOrder = dd.iPOrder;
                            HActRc.iEda = dd.iEda;
                            HActRc.iBun = dd.iBun;
                            HActRc.fromPS = dd.fromPS;

                            HActRc.Hokan = dd.Hokan;

                            HActRc.Note = Util.CutStr(Mrc.Note, 1000);


                            // AID, insert and MadeHAct follow the same rules as in MakeHActSonota.
                            if (!UAct_HActData.Opened) UAct_HActData.Open();
                            HActRc.AID = Code.GetMaxID(AppStartup.HActTbl);
                            if (UAct_HActData.Insert(HActRc, TDMode.New, false, false, false)) {
                                if (AppGlobals.TextReadWrite) {
                                    if (dHikiku == 7) {
                                        MadeHAct = true;
                                    } else {
                                        MadeHAct = false;
                                    }
                                } else {
                                    MadeHAct = true;
                                }

                            } else {
                                ret = false;
                                return ret;
                            }
                        }

                    } while (dd.Next());

                    // Unless cancelled, interactive runs request the panel under the same settings
                    // as MakeHActSonota.
                    if (!canceled) {
                        if (!AppGlobals.TextReadWrite) {
                            if (AlwaysShowHikiPnl || (Settings.FuryouShowHikimoto && Mrc.AKubu == "F"))
                                DoshowHikimoto = true;
                        }
                    }
                }

            } finally {
                // Restores the caller's flag values.
                AppGlobals.GottenMemoryPrts = May1;
                AppGlobals.GottenMemoryItem = May2;
                AppGlobals.GottenMemorySect = May3;
                AppGlobals.GottenMemoryChng = May4;

                // Frees the cursor and stops the progress display.
                dd.Free();
                AppStartup.Counter.Stop();
            }


            // Reached only on paths that did not return inside the try.
            AppStartup.Err.Return();
            return ret;

        }

        /// <summary>
        /// Adjusts one stock row (CODE/HOKAN of sd) for a change of sd's VMTime at its Rate. The
        /// cost difference is moved into the running totals, and the average prices are recomputed
        /// according to Settings.JituTankaH.
        /// </summary>
        public void MentZaikAPrice_on_ATAct(ActTable2 sd, StockEntity zd)
        {
            decimal UWa, ShitaS, T1n, T2n, C1n;
            decimal C2n = default(decimal);
            decimal T3n = default(decimal);
            decimal Jitu0 = sd.OriginalUnitPrice;
            decimal OldVMTime = (Decimal)sd.GetOrgVal("VMTIME", -1);
            decimal NewVMTime = sd.VMTime;
            decimal RRR = sd.Rate;

            // Nothing is done when OriginalUnitPrice is 0, when VMTime is unchanged and UseATAct
            // is off, or when the record carries a BatchNumber.
            if (Jitu0 == 0 || (OldVMTime == NewVMTime && !Settings.UseATAct) || sd.BatchNumber > 0)
                return;

            // A null stock entity is replaced by a fresh one so the lookup below can run.
            if (zd == null)
                zd = new StockEntity();


            // Old and new rate costs: Rate 50 with VMTime 2 becoming 3 gives UWa 100 and ShitaS
            // 150.
            UWa = RRR * (decimal)OldVMTime;
            ShitaS = RRR * (decimal)NewVMTime;

            // BBB is the HPRICE*JITU0 total of the record's HAct rows. T1n and T2n are the full
            // old and new costs including that total.
            var BBB = Sql.GetDcm("select sum(HPRICE*JITU0) from " + AppStartup.HActTbl + " where " + Sql.MakePOrderEBWStr(sd.POrder, sd.ProcessBranch, sd.Portion, sd.WCode, ""));

            T1n = BBB + UWa;
            T2n = BBB + ShitaS;



            var usCD = sd.Code;
            var usHA = sd.Hokan;
            var vSQL = " where CODE=" + Sql.QuoteValue(usCD) + " and HOKAN=" + Sql.QuoteValue(usHA);

            // When no stock row matches CODE and HOKAN, nothing is updated.
            if (zd.GetSQL("select CODE,HOKAN,ZAIK,ASUMPRICE,ATUMIPRICE,SOUKINGAKU,SOUTUMIKINGAKU,SOUSUUIN from " + AppStartup.ZaikTbl + vSQL, false, null)) {

                // Totals move by the cost difference: SouKingaku 1000 becomes 1000 - 100 + 150 =
                // 1050, and SouTumiKingaku moves the same way using T1n and T2n.
                decimal  SS = zd.SouKingaku - UWa + ShitaS;
                decimal TS = zd.SouTumiKingaku - T1n + T2n;
                // Mode 0 removes the old cost from the current valuation and averages the new one
                // back in. ASumPrice 100 with StockQuantity2 10 gives C1n 900 and C2n CF45(1050 /
                // 10) = 105. Zero stock keeps the current average.
                if (Settings.JituTankaH == 0) {
                    C1n = zd.ASumPrice * zd.StockQuantity2 - UWa;
                    if (zd.StockQuantity2 != 0) {
                        C2n = Util.CF45((C1n + ShitaS) / zd.StockQuantity2, Settings.PeriodTanka);
                    } else {
                        C2n = zd.ASumPrice;
                    }

                    // T1n is reused here to hold the stock valuation at ATumiPrice minus the old
                    // full cost.
                    T1n = (zd.ATumiPrice * zd.StockQuantity2) - T1n;
                    if (zd.StockQuantity2 != 0) {
                        T3n = Util.CF45((T1n + T2n) / zd.StockQuantity2, Settings.PeriodTanka);
                    } else {
                        T3n = zd.ATumiPrice;
                    }

                } else if (Settings.JituTankaH == 1) {
                    // Mode 1 divides the new costs by the record's OriginalUnitPrice.
                    if (Jitu0 != 0) {
                        C2n = Util.CF45((ShitaS) / Jitu0, Settings.PeriodTanka);
                    } else {
                        C2n = zd.ASumPrice;
                    }

                    T3n = Util.CF45((T2n) / Jitu0, Settings.PeriodTanka);
                } else if (TextExtensions.In(Settings.JituTankaH, new int[] { 2, 3 })) {
                    // Modes 2 and 3 divide the adjusted totals by SousuuIn, keeping the current
                    // averages when it is 0.
                    if (zd.SousuuIn != 0) {
                        C2n = Util.CF45(SS / zd.SousuuIn, Settings.PeriodTanka);
                    } else {
                        C2n = zd.ASumPrice;
                    }

                    if (zd.SousuuIn != 0) {
                        T3n = Util.CF45(TS / zd.SousuuIn, Settings.PeriodTanka);
                    } else {
                        T3n = zd.ATumiPrice;
                    }
                }


                // Mode 9 writes only the totals. Any other mode outside 0–3 writes C2n and T3n at
                // their zero defaults. Sql.SetInputDate is appended to the SET list.
                var jkSQL = "SOUKINGAKU=" + SS.ToString() + ",SOUTUMIKINGAKU=" + TS.ToString();
                if (Settings.JituTankaH != 9) {
                    jkSQL += ",ASUMPRICE=" + C2n.ToString() + ",ATUMIPRICE=" + T3n.ToString();
                }

                Sql.ExeSQL("update " + AppStartup.ZaikTbl + " set " + jkSQL + Sql.SetInputDate(false) + vSQL);


            }


        }








    }
}
