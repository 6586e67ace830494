/*
 * Expands one slip and one link row into new rows and then calls itself for the rows below it. The
 * caller passes the slip (OyaSlipRc), the link (dPrtsRc) and the level. From these the method
 * writes Hiki rows, LinkP rows and Slip rows. It first consumes existing Hiki rows when usage is
 * negative. It then either writes Hiki rows and returns early, or builds a slip that it covers
 * from existing slips with spare volume and inserts for any remainder. Last, it recurses over link
 * rows and ProjTbl rows. The nested calls share FirstPDate, BumoSectRecord and DesSectRecord. A
 * sibling volume map keyed by POrder_PEda_Code is passed down to them.
 */
using System;
using System.Collections.Generic;
using static AlneNix.TextExtensions;

namespace AlneNix {
    public partial class AllocationManager {
        /// <summary>
        /// Returns false when the item record is missing, a project slip is missing, or the project
        /// branch at the end of the ProjData checks is taken. Ret also becomes false when no
        /// ProjTbl head row exists for the project. All other paths return true. TaishouCount is
        /// raised once for each recursive call it starts. It is also raised for each project row
        /// whose status it advances. HikiKVolForSameCode is shared with sibling calls, so Hiki
        /// volume that one sibling inserts is not counted again by the next.
        /// </summary>
        public bool _SeibanTenkaiSons(int dLevel, SlipTable SlipData, HikiTable HikiData, ProjectTable ProjData, string dSeiban, int dBEda, TSlipRc OyaSlipRc, TPrtsMemoryRc dPrtsRc, string dPSumi,
            ref int TaishouCount, TSlipRc JibunSlipRc, ref string ErrMsg, MultiValueMap ListTaishou, bool IsPInpt = false, TSeibanTenkaiMode TenkaiMode = TSeibanTenkaiMode.NormalSeibanTenkai, bool FromProjForProccesCount = false, bool FromProjZanHikiate = false,
            decimal OyaKouki = -1, bool MentSeikOya = true, SortedList<string, decimal> HikiKVolForSameCode = null) {
            // Stays true unless the project head-row check below sets it to false. Every other
            // false result is returned directly.
            bool Ret = true;
            // Local to this call and not passed to recursive calls. It collects the keys from
            // MakeSameOyakListStr, so a later link row with the same key is skipped.
            List<string> KanzanList = new List<string>();
            // dLevel:親子展開レベル, dSeiban:出力先の製番, dBEda:出力先のBedaのレベル
            if (dLevel == 0) {
                // FirstPDate is a field shared with all nested calls. Only a level-0 call resets
                // it, so the outermost call must pass 0. The sentinel compares greater than a
                // normal PDate string. It is lowered wherever a slip PDate compares smaller.
                FirstPDate = "99991231z";
            }
            // A link row whose Code equals its KCode would point at itself. It is reported here,
            // before any lookup or write.
            if (dPrtsRc.Code == dPrtsRc.KCode) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(35258) + "\r\n" + MessageTranslator.TransMsg(35259) + "\r\n" + MessageTranslator.TransMsg(1612) + dPrtsRc.Code);
            }
            TItemMemoryRc OyaData = new TItemMemoryRc();
            TSlipRc OyaSlipData = new TSlipRc();
            OyaSlipData.Clear();
            // Working Hiki record. SetHiki fills it, and each insert below overwrites HID, KVol
            // and the pointer fields on this same instance. Fields not overwritten carry over from
            // one insert to the next.
            THikiRc HikiTenkaiData = new THikiRc();
            // HikiSlipData and SlipSlipData are separate cursors. Scanning them does not move the
            // HikiData and SlipData cursors that belong to the caller.
            HikiTable HikiSlipData = new HikiTable();
            SlipTable SlipSlipData = new SlipTable();
            string Bumo, Vendor;
            string Syousai = "";
            // -999 marks "keep the HikiKu that SetHiki set". The value becomes 8 when
            // CheckOyaProjJissekiAri finds results for the project. Every later Hiki insert then
            // copies that value into HikiKu.
            int FmrpDousaFlag = -999; // 05828441
            bool IsHikiFilled = false;
            if (ProjData != null) {
                // Detail text that is added to the section error messages below. It stays empty
                // when there is no project row.
                Syousai = MessageTranslator.TransMsg(1612) + ProjData.Code + MessageTranslator.TransMsg(34609) + ProjData.Seiban + MessageTranslator.TransMsg(2) + ProjData.JobBranch.ToString() + MessageTranslator.TransMsg(21037) + ProjData.BEda.ToString();
            }

            AppStartup.Counter.Count_CancelExit();

            // Looks up the item for the link's KCode and returns the Bumo to use. OyaData is
            // filled as an out value. That Bumo drives the section lookups and the slip queries
            // that follow.
            Bumo = Database.GetBumoItemRcFromOyaBumo(dPrtsRc.KCode, OyaSlipRc.Bumo, out OyaData);
            // Only at the top level, and only when the item found is the slip's own code with
            // DoMultiple 1 and DoSeiban in fbs_SeibanSet, the slip's own Bumo wins. The item is
            // then read again for that Bumo.
            if (dLevel == 0 && OyaData.Code == OyaSlipRc.Code && OyaData.DoMultiple == 1 && OyaData.DoSeiban.In(AppGlobals.fbs_SeibanSet)) {
                Bumo = OyaSlipRc.Bumo;
                Database.GetItemRc(OyaSlipRc.Code, OyaSlipRc.Bumo, ref OyaData, MessageTranslator.TransMsg(756), true);
            }
            // An empty Code means no item record was found. The method reports this and stops with
            // false before it writes anything.
            if (OyaData.Code.isNull()) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(35260) + "\r\n" + MessageTranslator.TransMsg(1612) + dPrtsRc.KCode);
                return false;
            }
            // 06473079
            if (ProjData != null) {
                // The project overrides Vendor and Hokan on the in-memory item only. Vendor below,
                // and so the DesSectRecord lookup, then follow the project.
                OyaData.Vendor = ProjData.Vendor;
                OyaData.Hokan = ProjData.Hokan;
            }
            Vendor = OyaData.Vendor;
            // BumoSectRecord is a cached field and is read again only when its Bumo differs. For
            // DefProjBumo all three section checks are skipped.
            if (BumoSectRecord.Bumo != Bumo && !Database.GetSectRc(Bumo, ref BumoSectRecord, true, true)
                && Bumo != ConfigSettings.DefProjBumo) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(35261) + "\r\n" + MessageTranslator.TransMsg(1359) + Bumo + "\r\n" + Syousai);
            }
            // DesSectRecord is always read again for the current Vendor. The same call is repeated
            // after each nested expansion further down.
            if (!Database.GetSectRc(Vendor, ref DesSectRecord, true, true)
                 && Bumo != ConfigSettings.DefProjBumo) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(35262) + "\r\n" + MessageTranslator.TransMsg(1359) + Vendor + "\r\n" + Syousai);
            }
            // A blank DesName is accepted only for a section whose Gku is 2.
            if (DesSectRecord.DesName.isNull() && DesSectRecord.Gku != 2
                && Bumo != ConfigSettings.DefProjBumo) {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(33657) + "\r\n" + MessageTranslator.TransMsg(1359) + DesSectRecord.Bumo + MessageTranslator.TransMsg(20253) + DesSectRecord.BName + "\r\n" + Syousai);
            }
            // With a blank POrder, SetHiki is not called and HikiTenkaiData keeps its defaults.
            // The KVol tests that follow then see those defaults.
            if (TextExtensions.isNotNull(OyaSlipRc.POrder)) {
                SetHiki(ref HikiTenkaiData, OyaSlipRc, dPrtsRc, Bumo, OyaData, dPSumi, OyaKouki);
            }
            // For nested levels only. This first consumes existing Hiki rows to absorb negative
            // usage. For DoSeiban in fs0_SeibanSet it then writes Hiki rows and returns without
            // building a slip.
            if (dLevel > 0) {
                // Usage derived from the slip's KVol and the link. It is passed with a zero defect
                // rate here. A negative result is the case the block below handles.
                decimal dSiyou = Database.SiyouVolMemory(OyaSlipRc.KVol, dPrtsRc, 0, OyaData.HikiLotS);
                bool MakeHikiDosa;
                // For DoSeiban 0 only negative usage qualifies. A link with Opt then follows
                // fmrpMakeHikiDousaOnSeibanTenkai, and one without Opt follows the inverse of
                // MakeHikiByEachPrtsData. For any other DoSeiban, negative usage alone decides.
                if (OyaData.DoSeiban == 0) {
                    if (dSiyou < 0) {
                        if (TextExtensions.isNotNull(dPrtsRc.Opt)) {
                            MakeHikiDosa = (ConfigSettings.fmrpMakeHikiDousaOnSeibanTenkai == 1); //  10025135
                        } else {
                            MakeHikiDosa = !ConfigSettings.MakeHikiByEachPrtsData;
                        }
                    } else {
                        MakeHikiDosa = false;
                    }
                } else {
                    MakeHikiDosa = dSiyou < 0;
                }
                if (MakeHikiDosa) {
                    // Reads the Hiki rows that match this slip's POrder, PEda and code. The loop
                    // below then consumes them in the order the query returns.
                    if (HikiData.GetSQL("select HID,KVOL,KVOL0,IPORDER,IEDA,SEIBHKU,SEIBAN,BEDA,INPUTDATE,INPUTUSER from " + AppStartup.HikiTbl
                        + " where " + Database.MakePOrderECodeStr(HikiTenkaiData.POrder, HikiTenkaiData.PEda, HikiTenkaiData.Code, ""))) { // 08304522
                        do {
                            decimal _SiyouCalc;
                            // Example with dSiyou -5. A row holding 8 drops to 3, with _SiyouCalc
                            // 5, and dSiyou reaches 0, which stops the loop. A row holding 3
                            // instead gives dSiyou -2 and _SiyouCalc 3, and the row drops to 0.
                            if (HikiData.KeyVolume >= Math.Abs(dSiyou)) {
                                HikiData.KeyVolumeOriginal += HikiTenkaiData.KVol0;
                                HikiData.KeyVolume += dSiyou;
                                _SiyouCalc = -dSiyou;
                                dSiyou = 0;
                            } else {
                                dSiyou += HikiData.KeyVolume;
                                _SiyouCalc = HikiData.KeyVolume;
                                HikiData.KeyVolume = 0;
                            }
                            // 11086903
                            if (HikiData.ProductionClass.In(0)) {
                                if (SlipData.GetSQL("select s.PORDER,s.PEDA,s.KBAN,s.CODE,s.BUMO,s.NEXTBUMO,s.HOKAN,s.NDATE,"
                                    + "s.KVOL,s.KVOL0,s.HVOL,s.SEIBAN,s.BEDA,i.FURYOU,s.INPUTDATE,s.INPUTUSER "
                                    + "from " + AppStartup.SlipTbl + " s left join " + AppStartup.ItemTbl + " i "
                                    + "on i.CODE=s.CODE and i.BUMO=s.BUMO "
                                    + "where " + Database.MakePOrderEStr(HikiData.iPOrder, HikiData.iEda, ""))) {
                                    SlipData.HVolume -= _SiyouCalc;
                                    // When the linked slip carries the same Seiban and BEda, a
                                    // slip left with HVolume 0 is deleted. Otherwise its volumes
                                    // are reduced, using defect-inclusive and defect-free amounts,
                                    // and MentSeik is given the negative delta. A slip with a
                                    // different Seiban only has its HVolume saved.
                                    if (SlipData.Seiban == HikiData.Seiban && SlipData.BEda == HikiData.BEda) {
                                        if (SlipData.HVolume == 0) {
                                            SlipData.Delete(true, false);
                                        } else if (HikiData.ProductionClass.NotIn(1)) {
                                            decimal FuryouKomiAdd = -Util.FuryouKomiVol(_SiyouCalc, SlipData.Furyou);
                                            SlipData.KeyVolume += FuryouKomiAdd;
                                            SlipData.KeyVolumeOriginal -= Util.FuryouNasiVol(_SiyouCalc, SlipData.Furyou);
                                            SlipData.Update(false, "", false);
                                            SlipService.MentSeik(SlipData.Code, SlipData.Bumo, SlipData.NextBumo, SlipData.Hokan, 0, FuryouKomiAdd,
                                                SlipData.NDate, OyaData.DoMultiple, OyaData.DoSeiban, false, true, false, false);
                                        }
                                    } else {
                                        SlipData.Update(false, "", false);
                                    }
                                }
                            }
                            // A Hiki row brought to zero is deleted, and one still positive is
                            // posted.
                            if (HikiData.KeyVolume == 0) {
                                HikiData.Delete(true, false);
                            } else if (HikiData.KeyVolume > 0) {
                                HikiData.Post(true, false);
                            }
                        } while (dSiyou < 0 && HikiData.Next());
                        // Usage left uncovered is reported for DoSeiban in fbs_SeibanSet. When
                        // such usage is fully covered, the method returns at once. For other
                        // DoSeiban values it goes on to the code below.
                        if (dSiyou < 0 && HikiTenkaiData.DoSeiban.In(AppGlobals.fbs_SeibanSet)) {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(36405) + "\r\n" + MessageTranslator.TransMsg(46629) + "\r\n"
                                + MessageTranslator.TransMsg(36407) + dPrtsRc.Code + MessageTranslator.TransMsg(36408) + dPrtsRc.KCode + MessageTranslator.TransMsg(23524) + dPrtsRc.Usage.ToString());
                        } else if (HikiTenkaiData.DoSeiban.In(AppGlobals.fbs_SeibanSet)) {
                            return true;
                        }
                    } else if (HikiTenkaiData.DoSeiban.In(AppGlobals.fbs_SeibanSet)) {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(36409) + "\r\n" + MessageTranslator.TransMsg(36410) + "\r\n"
                            + MessageTranslator.TransMsg(36407) + dPrtsRc.Code + MessageTranslator.TransMsg(36408) + dPrtsRc.KCode + MessageTranslator.TransMsg(23524) + dPrtsRc.Usage.ToString());
                    }
                }
                if (OyaData.DoSeiban.In(AppGlobals.fs0_SeibanSet)) {
                    // Recomputes usage with the link's defect rate. The defect-free figure is
                    // written into HikiTenkaiData._KVol0.
                    decimal _SiyouForPure = Database.SiyouVolMemory_and_GetPureVol(OyaSlipRc.KVol, dPrtsRc, dPrtsRc.Furyou, OyaData.HikiLotS, out HikiTenkaiData._KVol0);
                    // For DoSeiban 0, negative usage is replaced by dSiyou. By now dSiyou may
                    // already have been raised toward 0 by the rows consumed above.
                    if (OyaData.DoSeiban == 0 && _SiyouForPure < 0) {
                        _SiyouForPure = dSiyou;
                    }
                    // DoSeiban 4 is handled entirely by AllocateHikiate, which returns the part it
                    // could not place. Example: requesting 10 and getting 3 back reports 10
                    // requested and 7 placed. Each collected row is then merged through
                    // JoinHikiAll.
                    if (OyaData.DoSeiban == 4) {
                        // For projects in these statuses, nothing is written and the call ends
                        // with true.
                        if (ProjData != null && ProjData.PStatus.In(1, 12, 13, 132, 6, 62, 7, 72, 8, 82, 9, 92, 10, 102, 11, 112, 55, 559, -7, -72, -8, -82, 77, 772, 88, 882)) {
                            return true;
                        }
                        List<THikiRc> HikiTenkaiDataList = new List<THikiRc>();
                        decimal _WMetsuyou = _SiyouForPure;
                        _SiyouForPure = AllocateHikiate(OyaData.Code, OyaSlipRc.PDate, _SiyouForPure, dSeiban, dBEda, HikiData,
                            HikiTenkaiData, ref HikiTenkaiDataList, ListTaishou, FromProjForProccesCount, OyaSlipRc, dPrtsRc);
                        if (_SiyouForPure > 0) {
                            AppStartup.Err.Exit("\r\n"
                                + MessageTranslator.TransMsg(34994) + "\r\n"
                                + MessageTranslator.TransMsg(1612) + OyaData.Code + " / "
                                + MessageTranslator.TransMsg(43399) + OyaSlipRc.PDate + " / "
                                + MessageTranslator.TransMsg(43400) + Util.ConvS(_SiyouForPure) + " / "
                                + MessageTranslator.TransMsg(36407) + HikiTenkaiData.OyaCode + " / "
                                + MessageTranslator.TransMsg(46506) + Util.ConvS(_WMetsuyou) + " / "
                                + MessageTranslator.TransMsg(46507) + Util.ConvS(_WMetsuyou - _SiyouForPure)
                                + "\r\n\r\n" + MessageTranslator.TransMsg(33659) + "\r\n" + MessageTranslator.TransMsg(33660) + "\r\n" + MessageTranslator.TransMsg(43957) + "\r\n" + MessageTranslator.TransMsg(43958));
                        }

                        if (HikiTenkaiDataList.Count > 0) {
                            foreach (THikiRc dHikiRc in HikiTenkaiDataList) {
                                JoinHikiAll(dHikiRc);
                            }
                        }
                        return true;
                    }
                    // Continues only without a project, or for a provisional project in status 0,
                    // 2, 4 or 42. Every other project status returns false at the end of this
                    // branch.
                    if (ProjData == null || (ProjData.PStatus.In(0, 2, 4, 42) && ProjData.ProvisionalFlag == 1)) {
                        if (ProjData != null && CheckOyaProjJissekiAri(ProjData, ProjData.All, true, false, true, -999, true)) {
                            FmrpDousaFlag = 8; // 05828441
                        }

                        string OpMat = "";
                        // With MakeHikiByEachPrtsData set, the existing-row scan below is also
                        // narrowed to the same KEDA.
                        if (ConfigSettings.MakeHikiByEachPrtsData) {
                            OpMat = " and h.KEDA=" + Util.ConvS(HikiTenkaiData.KEda);
                        }
                        // In temporary manual mode, existing Hiki rows for this POrder, PEda, code
                        // and Bumo are counted against the usage first. Only the remainder gets a
                        // new row.
                        if (TenkaiMode != TSeibanTenkaiMode.NoHikiateSeibanTenkai && AppGlobals.TempSeibTenkaiManualMode == 1) {
                            if (HikiSlipData.GetSQL("select h.* from " + AppStartup.HikiTbl + " h where " + Database.MakePOrderEStr(HikiTenkaiData.POrder, HikiTenkaiData.PEda, "h")
                                + " and h.CODE=" + Database.MojiIns(HikiTenkaiData.Code) + " and h.BUMO=" + Database.MojiIns(HikiTenkaiData.Bumo) + OpMat)) {
                                decimal HikiTotalRemain = _SiyouForPure; // 残り使用量
                                bool SeibanIsBlank = false;
                                decimal _HikiKVolForSameCode = 0;
                                decimal _HiVol = 0;
                                // Reads how much sibling calls have already inserted under this
                                // key. That amount is not subtracted a second time.
                                if (TextExtensions.isNotNull(HikiKVolForSameCode) && HikiKVolForSameCode.ContainsKey(HikiTenkaiData.POrder + "_" + HikiTenkaiData.PEda.ToString() + "_" + HikiTenkaiData.Code)) {
                                    _HikiKVolForSameCode = HikiKVolForSameCode[HikiTenkaiData.POrder + "_" + HikiTenkaiData.PEda.ToString() + "_" + HikiTenkaiData.Code];
                                }
                                do {
                                    if (TextExtensions.isNull(HikiSlipData.iPOrder)) {
                                        // Rows without iPOrder are reduced by the sibling amount
                                        // first. Example: sibling 4 and a row of 6 subtract 2 from
                                        // the remainder, leaving sibling 0. Sibling 4 and a row of
                                        // 3 subtract nothing, leaving sibling 1.
                                        if (_HikiKVolForSameCode >= HikiSlipData.KeyVolume) {
                                            _HiVol = 0;
                                            _HikiKVolForSameCode -= HikiSlipData.KeyVolume;
                                        } else {
                                            _HiVol = HikiSlipData.KeyVolume - _HikiKVolForSameCode;
                                            _HikiKVolForSameCode = 0;
                                        }
                                        HikiTotalRemain = HikiTotalRemain - _HiVol;
                                    } else {
                                        // A row pointing at a slip adds that slip's spare volume
                                        // (KeyVolumeOriginal minus HVolume) to the remainder. A
                                        // missing slip row is reported.
                                        if (SlipSlipData.GetSQL("select s.* from " + AppStartup.SlipTbl + " s where " + Database.MakePOrderEKStr(HikiSlipData.iPOrder, HikiSlipData.iEda, 0, "s"))) {
                                            HikiTotalRemain = HikiTotalRemain + SlipSlipData.KeyVolumeOriginal - SlipSlipData.HVolume;
                                        } else {
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(45629) + "\r\n" + MessageTranslator.TransMsg(3297) + "=" + OyaSlipRc.POrder + ", "
                                                + MessageTranslator.TransMsg(3311) + "=" + OyaSlipRc.PEda.ToString() + ", " + MessageTranslator.TransMsg(33702) + "=" + HikiSlipData.iPOrder + ", "
                                                + MessageTranslator.TransMsg(33703) + "=" + HikiSlipData.iEda.ToString());
                                        }
                                    }
                                    // For DoSeiban 0, blank Seiban rows take the target Seiban and
                                    // BEda. The post is deferred until the loop ends.
                                    if (OyaData.DoSeiban == 0 && TextExtensions.isNull(HikiSlipData.Seiban)) {
                                        HikiSlipData.Seiban = dSeiban;
                                        HikiSlipData.BEda = dBEda;
                                        SeibanIsBlank = true;
                                        if (FromProjForProccesCount) {
                                            AppGlobals.ProjTorikomiHikiModCount++;
                                        }
                                    }
                                } while (HikiTotalRemain > 0 && HikiSlipData.Next());
                                if (SeibanIsBlank) {
                                    HikiSlipData.Post(true, false);
                                }
                                // Any remainder becomes one new Hiki row with a fresh HID. The
                                // shared map is raised by the same amount, so later sibling calls
                                // with this key skip it.
                                if (HikiTotalRemain > 0) {
                                    HikiTenkaiData.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
                                    HikiTenkaiData.KVol = HikiTotalRemain;
                                    if (OyaData.DoSeiban.In(1)) {
                                        HikiTenkaiData.ClearSeib();
                                    }
                                    HikiTenkaiData.fromPS = ""; // 06057520
                                    if (FmrpDousaFlag != -999) {
                                        HikiTenkaiData.HikiKu = FmrpDousaFlag;
                                    }
                                    HikiData.Insert(HikiTenkaiData, TDMode.New, true, true, false);
                                    if (FromProjForProccesCount) {
                                        AppGlobals.ProjTorikomiHikiAddCount++;
                                    }
                                    MentRevOfSlip(OyaSlipRc, dPrtsRc);
                                    if (TextExtensions.isNotNull(HikiKVolForSameCode) && HikiKVolForSameCode.ContainsKey(HikiTenkaiData.POrder + "_" + HikiTenkaiData.PEda.ToString() + "_" + HikiTenkaiData.Code)) {
                                        HikiKVolForSameCode[HikiTenkaiData.POrder + "_" + HikiTenkaiData.PEda.ToString() + "_" + HikiTenkaiData.Code] += HikiTenkaiData.KVol;
                                    }
                                }
                                // Once matching rows were found, the method returns here. The
                                // default insert below runs only when the scan query found no
                                // rows.
                                return true;
                            }
                        }
                        // The test uses the KVol that SetHiki left on HikiTenkaiData. It passes
                        // for positive KVol, or negative KVol with DoSeiban 0, or zero KVol when
                        // SeibTenkaiMakeHikiZero is set and a KBAN 0 slip exists for POrder and
                        // PEda. The row inserted carries _SiyouForPure.
                        if (HikiTenkaiData.KVol > 0 || (HikiTenkaiData.KVol < 0 && HikiTenkaiData.DoSeiban == 0)
                            || (ConfigSettings.SeibTenkaiMakeHikiZero && HikiTenkaiData.KVol == 0 && Database.GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " where "
                            + Database.MakePOrderEKStr(HikiTenkaiData.POrder, HikiTenkaiData.PEda, 0, "")) > 0)) {
                            HikiTenkaiData.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
                            HikiTenkaiData.KVol = _SiyouForPure;
                            if (OyaData.DoSeiban.In(1)) {
                                HikiTenkaiData.ClearSeib();
                            }
                            HikiTenkaiData.fromPS = ""; // 06057520
                            if (FmrpDousaFlag != -999) {
                                HikiTenkaiData.HikiKu = FmrpDousaFlag;
                            }
                            HikiData.Insert(HikiTenkaiData, TDMode.New, true, true, false);
                            if (FromProjForProccesCount) {
                                AppGlobals.ProjTorikomiHikiAddCount++;
                            }
                            MentRevOfSlip(OyaSlipRc, dPrtsRc);
                            if (TextExtensions.isNotNull(HikiKVolForSameCode) && HikiKVolForSameCode.ContainsKey(HikiTenkaiData.POrder + "_" + HikiTenkaiData.PEda.ToString() + "_" + HikiTenkaiData.Code)) {
                                HikiKVolForSameCode[HikiTenkaiData.POrder + "_" + HikiTenkaiData.PEda.ToString() + "_" + HikiTenkaiData.Code] += HikiTenkaiData.KVol;
                            }
                        }
                        return true;
                    } else {
                        return false;
                    }
                }
            }
            // From here on the call is at level 0, or a level whose DoSeiban is outside
            // fs0_SeibanSet. SetKoSlip builds the slip to be covered or created. dSlipKVol keeps
            // its KVol so that prices are read again only if the quantity later changes.
            SetKoSlip(dLevel, dSeiban, dBEda,
                ref OyaSlipData, OyaSlipRc, dPrtsRc, Bumo, OyaData, BumoSectRecord, ref ErrMsg, dPSumi, OyaKouki, true);
            decimal dSlipKVol = OyaSlipData.KVol;
            if (!ConfigSettings.DevelopMode) {
                // Outside DevelopMode this setup is done now. In DevelopMode it runs instead after
                // the quantity adjustments, at slip creation.
                OyaSlipData = SlipService.SetSlipSeib(OyaSlipData, OyaData, BumoSectRecord, ref DesSectRecord, true, ProjData != null);
            }
            if (OyaSlipData.Hand == 1) {
                OyaSlipData.Hokan = Database.GetHikiHokan(OyaSlipData.Code, OyaSlipData.Bumo, OyaSlipData.Hokan,
                    OyaSlipRc.Code, OyaSlipRc.Bumo, OyaData.DoMultiple, OyaSlipRc.Hand, OyaSlipRc.Vendor, OyaSlipRc.PickKu);
            }
            if (ProjData != null) {
                CopyToSlip(ProjData, ref OyaSlipData);
            }
            TPrtsMemoryRc PrtsData = new TPrtsMemoryRc();
            bool IsHeadTenkaiEnd = false;
            // For a project that already has a POrder, its existing KBAN 0 slip replaces
            // OyaSlipRc. A provisional slip marked PSumi B is reopened. Stock matching and slip
            // creation are then skipped.
            if (ProjData != null) {
                if (TextExtensions.isNotNull(ProjData.POrder)) {
                    if (SlipData.GetSQL("select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(ProjData.POrder, ProjData.ProcessBranch, 0, ""))) {
                        OyaSlipRc = SlipData.All;
                        if (ProjData.ProvisionalFlag.In(1) && OyaSlipRc.PSumi.In("B")) {
                            SlipData.PSumi = "";
                            SlipData.YDate = ProjData.YDate;
                            SlipData.Post(true, false);
                        }
                        IsHeadTenkaiEnd = true;
                    } else if (ProjData.PStatus.NotIn(4, 42, 5, 52, 50, 502, 59, 592, 55, 552)) {
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(36411) + "\r\n" + MessageTranslator.TransMsg(1612) + ProjData.Code + MessageTranslator.TransMsg(149) + Database.GetName(ProjData.Code) + MessageTranslator.TransMsg(6) + ProjData.POrder + MessageTranslator.TransMsg(2) + ProjData.ProcessBranch.ToString());
                        return false;
                    } else if (ProjData.PStatus.In(4, 42) && CheckOyaProjJissekiAri(ProjData, ProjData.All, true, false, true, -999, true)) {
                        FmrpDousaFlag = 8; // 05828441
                    }
                } else {
                    // Projects without a POrder in these statuses also skip matching and creation.
                    // Other provisional projects with results get HikiKu 8.
                    if (ProjData.PStatus.In(1, 12, 13, 132, 6, 62, 7, 72, 8, 82, 9, 92, 10, 102, 11, 112, 55, 559, -7, -72, -8, -82, 77, 772, 88, 882)) {
                        IsHeadTenkaiEnd = true;
                    } else if (ProjData.ProvisionalFlag == 1 && CheckOyaProjJissekiAri(ProjData, ProjData.All, true, false, true, -999, true)) {
                        FmrpDousaFlag = 8; // 05828575
                    }
                }
            }
            if (!IsHeadTenkaiEnd && ProjData != null) {
                // For a non-provisional project, or status 5, 52, 50, 502, 59 or 592, the count
                // query looks for head ProjTbl rows (same SEIBAN, NEXTEDA equal to JobBranch, RBAN
                // 0). When it finds none, the call result becomes false and creation is skipped.
                if (ProjData.ProvisionalFlag == 0 || ProjData.PStatus.In(5, 52, 50, 502, 59, 592)) {
                    if (Database.GetInt("select count(SEIBAN) from " + AppStartup.ProjTbl + " where " + "SEIBAN=" + Database.MojiIns(ProjData.Seiban) + " and NEXTEDA=" + ProjData.JobBranch.ToString() + " and RBAN=0") == 0) {
                        Ret = false;
                        IsHeadTenkaiEnd = true;
                    }
                }
            }
            // KVol before any matching. A later KVol below this value means some of the need was
            // covered, which is what triggers MentProjZanHikiate.
            decimal dRawKVol = OyaSlipData.KVol;
            // Only a top-level call without a link code, without a project, in normal or manual
            // mode and with SerialBlockCount 0 or 1 runs HikiateAll. It runs against a temporary
            // LinkP row named Mihikiate.
            if (!IsHeadTenkaiEnd && TextExtensions.isNotNull(dSeiban) && TenkaiMode.In(TSeibanTenkaiMode.NormalSeibanTenkai, TSeibanTenkaiMode.ManualSeibanTenkai)
                && OyaData.SerialBlockCount.In(0, 1) && dPrtsRc.Code.isNull() && !FromProjZanHikiate
                && ProjData.isNull()) {
                decimal BfHikiVol = 0;
                if (ProjData.isNotNull()) {
                    BfHikiVol = Database.GetDcm("Select sum(HVOL) from " + AppStartup.LnkPTbl + " where " + "SEIBAN=" + Database.MojiIns(dSeiban)
                        + " and BEDA=" + Util.ConvS(dBEda) + " and " + AppStartup.LedgerDb.NotEqOrNull("PORDER", Database.MojiIns("Mihikiate")));
                }
                LinkPRecord tmpLnkPRc = new LinkPRecord();
                tmpLnkPRc.Seiban = dSeiban;
                tmpLnkPRc.BEda = dBEda;
                // The temporary row holds the whole need, so HikiateAll sees it as unlinked volume
                // for this Seiban and BEda. It is deleted again right after the call.
                tmpLnkPRc.HVol = OyaSlipData.KVol;
                tmpLnkPRc.POrder = "Mihikiate";
                tmpLnkPRc.PEda = 0;
                PurchaseLinkLedger TmpLinkLedger = new PurchaseLinkLedger();
                TmpLinkLedger.GetNoData();
                TmpLinkLedger.Insert(tmpLnkPRc);

                SeibanTable TmpSeibanTable = new SeibanTable(); // 07325022
                TmpSeibanTable.GetSQL("Select * from " + AppStartup.SeibTbl + " where SEIBAN=" + Database.MojiIns(dSeiban) + " and BEDA=" + Util.ConvS(dBEda));
                HikiateAll(TmpSeibanTable, ListTaishou, false, false, ProjData, true, TenkaiMode); // 07411263
                // DesSectRecord is read again for Vendor after the nested HikiateAll call.
                Database.GetSectRc(Vendor, ref DesSectRecord, true, true);

                Database.ExeSQL("Delete from " + AppStartup.LnkPTbl + " where " + "SEIBAN=" + Database.MojiIns(dSeiban) + " and BEDA=" + Util.ConvS(dBEda)
                    + " and PORDER=" + Database.MojiIns("Mihikiate"));
                // The need shrinks by what HikiateAll linked. Example: need 10, BfHikiVol 0 and a
                // linked sum of 6 afterwards leaves KVol 4.
                OyaSlipData.KVol += BfHikiVol - Database.GetDcm("Select sum(HVOL) from " + AppStartup.LnkPTbl + " where " + "SEIBAN=" + Database.MojiIns(dSeiban)
                    + " and BEDA=" + Util.ConvS(dBEda) + " and " + AppStartup.LedgerDb.NotEqOrNull("PORDER", Database.MojiIns("Mihikiate")));
                if (TextExtensions.isNotNull(ProjData) && dRawKVol > OyaSlipData.KVol)
                {
                    MentProjZanHikiate(ref ProjData, OyaSlipData, dRawKVol, dLevel, SlipData, HikiData, OyaSlipRc, dPrtsRc, dPSumi,
                        ref TaishouCount, ref ErrMsg, ListTaishou, FromProjForProccesCount);
                    IsHeadTenkaiEnd = true;
                }
            }

            // Covers the remaining need from existing slips with spare volume. The first pass uses
            // the PrtsKCodeAndNDate prefix, and a second pass runs with the prefix cleared.
            if (!IsHeadTenkaiEnd) {
                string WPrtsKCodeAndNDate = "";
                string PrtsKCodeAndNDate = this.MakePrtsKCodeAndNDate(ListTaishou, dPrtsRc.KCode, true, TenkaiMode);
                string WSyousai = "";
                string AndKanzanStr;
                string WLoopOpKey;
                string WSeibanOpKey;
                // A dPSumi of N selects only PSUMI N slips. Any other value excludes them, with
                // null PSUMI kept.
                if (dPSumi != "N") {
                    WSeibanOpKey = " and " + Database.NotEqOrNull("s.PSUMI", Database.MojiIns("N"));
                } else {
                    WSeibanOpKey = " and s.PSUMI=" + Database.MojiIns("N");
                }
                WSyousai = MakeSeibanOptJyokenStr(OyaData.DoSeiban, OyaSlipRc.Opt, "s", "", 0);
                decimal dINKVol;
                while (true) {
                    WLoopOpKey = "";
                    // Unless HikiateAfterNDate is set, only slips due by the PDate of OyaSlipRc,
                    // or already fully completed (TJITU of at least KVOL), qualify. The slip that
                    // HikiData already points at also qualifies.
                    if (ConfigSettings.HikiateAfterNDate) {
                        WPrtsKCodeAndNDate = "";
                    } else {
                        WPrtsKCodeAndNDate = " and (s.NDATE<=" + Database.MojiIns(OyaSlipRc.PDate) + " or s.TJITU>=s.KVOL)"; // t06185466
                        if (TextExtensions.isNotNull(HikiData.iPOrder)) {
                            WPrtsKCodeAndNDate = " and ("
                                + Database.MakePOrderEKStr(HikiData.iPOrder, HikiData.iEda, 0, "s.") + " or s.NDATE<=" + Database.MojiIns(OyaSlipRc.PDate)
                                + " or s.TJITU>=s.KVOL)";
                        }
                    }
                    AndKanzanStr = "";
                    // Items in NextBumoSet may only take slips whose NEXTBUMO is the Bumo of
                    // OyaSlipRc.
                    if (OyaData.DoMultiple.In(AppGlobals.NextBumoSet) && TextExtensions.isNotNull(OyaSlipRc.Bumo)) {
                        AndKanzanStr = " and s.NEXTBUMO=" + Database.MojiIns(OyaSlipRc.Bumo);
                    }
                    // Matching runs only in normal or manual mode, below the top level, with need
                    // left and SerialBlockCount 0. Without a project it always runs; with one,
                    // only when ProjSlipHikiateOfNoSeihin is set.
                    if (TenkaiMode.In(TSeibanTenkaiMode.NormalSeibanTenkai, TSeibanTenkaiMode.ManualSeibanTenkai) && dLevel > 0 && OyaSlipData.KVol > 0 && OyaData.SerialBlockCount.In(0)) {
                        if (ProjData.isNull() || ConfigSettings.ProjSlipHikiateOfNoSeihin)
                        {
                            // Selects KBAN 0 slips with spare volume (KVOL0 above HVOL) and
                            // DoSeiban 1, 2 or 4, earliest NDATE first.
                            if (SlipData.GetSQL("Select s.* from " + AppStartup.SlipTbl + " s where " + PrtsKCodeAndNDate
                                + "s.CODE=" + Database.MojiIns(dPrtsRc.KCode) + AndKanzanStr + " and s.DOSEIBAN in (1,2,4)  and s.BUMO=" + Database.MojiIns(Bumo) + " and s.KVOL0>s.HVOL "
                                + WPrtsKCodeAndNDate + " and s.HAND =" + OyaSlipRc.Hand.ToString()
                                + WSeibanOpKey + " and s.KBAN=0 " + WLoopOpKey + WSyousai + " order by s.NDATE ")) { // 01598546
                                do {
                                    // Snapshot taken before the slip is changed. The project
                                    // counters compare it with the updated row.
                                    TSlipRc TTTSlipRc = SlipData.All;
                                    // Example: spare 4 and need 10 takes 4, fills the slip and
                                    // leaves 6. Need 3 against spare 4 takes 3 and leaves 0.
                                    decimal dHalfVol = SlipData.KeyVolumeOriginal - SlipData.HVolume;
                                    if (OyaSlipData.KVol > dHalfVol) {
                                        dINKVol = dHalfVol;
                                        SlipData.HVolume = SlipData.KeyVolumeOriginal;
                                        OyaSlipData.KVol -= dHalfVol;
                                    } else {
                                        dINKVol = OyaSlipData.KVol;
                                        SlipData.HVolume += OyaSlipData.KVol;
                                        OyaSlipData.KVol = 0;
                                    }
                                    // A slip without Seiban is claimed for the target. When JCode
                                    // is set, its KBAN>0 rows get the same Seiban and BEda.
                                    if (SlipData.Seiban.isNull()) {
                                        SlipData.Seiban = dSeiban; // 06432818
                                        SlipData.BEda = dBEda;
                                        if (SlipData.JCode.isNotNull()) {
                                            Database.ExeSQL("Update " + AppStartup.SlipTbl + " set SEIBAN=" + Database.MojiIns(dSeiban)
                                                + ",BEDA=" + Util.ConvS(dBEda) + Database.SetInputDate(false)
                                                + " where PORDER=" + Database.MojiIns(SlipData.POrder)
                                                + " and PEDA=" + Util.ConvS(SlipData.ProcessBranch) + " and KBAN>0");
                                        }
                                    }

                                    // 日付が最も古い日の値を入れる
                                    if (FirstPDate.CompareTo(SlipData.PDate) > 0) {
                                        FirstPDate = SlipData.PDate;
                                    }
                                    if (FromProjForProccesCount) {
                                        CountHenkouSlipForProjTorikomi(TTTSlipRc, SlipData.All, false);
                                    }

                                    SlipData.Update(false, "", false);

                                    // A top-level call records the taken volume as a LinkP row. A
                                    // nested call records it as a Hiki row pointing at the matched
                                    // slip, and a filled JibunSlipRc replaces the volume with its
                                    // HVol.
                                    if (dPrtsRc.Code.isNull()) {
                                        if (TextExtensions.isNotNull(dSeiban)) {
                                            LinkPRecord tmpLnkPRc = new LinkPRecord();
                                            tmpLnkPRc.Seiban = dSeiban;
                                            tmpLnkPRc.BEda = dBEda;
                                            tmpLnkPRc.POrder = SlipData.POrder;
                                            tmpLnkPRc.PEda = SlipData.ProcessBranch;
                                            tmpLnkPRc.HVol = dINKVol;
                                            PurchaseLinkLedger TmpLinkLedger = new PurchaseLinkLedger();
                                            TmpLinkLedger.Insert(tmpLnkPRc);
                                        }
                                    } else {
                                        if (JibunSlipRc.POrder.isNotNull()) {
                                            dINKVol = JibunSlipRc.HVol;
                                        }

                                        HikiTenkaiData.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);

                                        HikiTenkaiData.POrder = OyaSlipRc.POrder;
                                        HikiTenkaiData.PEda = OyaSlipRc.PEda;
                                        // CalcNewKVol0_forHiki reads the previous KVol and KVol0.
                                        // It must run before KVol is overwritten on the next line.
                                        HikiTenkaiData.KVol0 = Database.CalcNewKVol0_forHiki(HikiTenkaiData.KVol, HikiTenkaiData.KVol0, dINKVol);
                                        HikiTenkaiData.KVol = dINKVol;

                                        if (FmrpDousaFlag != -999) {
                                            HikiTenkaiData.HikiKu = FmrpDousaFlag;
                                        }

                                        HikiTenkaiData.iPOrder = SlipData.POrder;
                                        HikiTenkaiData.iEda = SlipData.ProcessBranch;
                                        HikiTenkaiData.iBun = 0;
                                        HikiTenkaiData.fromPS = ""; // 06057520
                                        // A DevelopMode-only check that the PSumi SetHiki carried
                                        // matches the requested one.
                                        if (HikiTenkaiData.PSumi != dPSumi && ConfigSettings.DevelopMode) {
                                            throw new Exception("HikiRc.PSumi != dPSumi in US.Sons");
                                        }
                                        HikiData.Insert(HikiTenkaiData, TDMode.New, true, false, false);
                                        if (FromProjForProccesCount) {
                                            AppGlobals.ProjTorikomiHikiAddCount++;
                                        }
                                        MentRevOfSlip(OyaSlipRc, dPrtsRc);
                                    }
                                    // Hiki rows of the matched slip that point at another slip but
                                    // have no Seiban take the target Seiban.
                                    Database.ExeSQL("update " + AppStartup.HikiTbl + " set SEIBAN=" + Database.MojiIns(dSeiban) + ",BEDA=" + dBEda.ToString()
                                        + Database.SetInputDate(false) + " where " + Database.MakePOrderEStr(SlipData.POrder, SlipData.ProcessBranch, "")
                                        + " and " + Database.IsNull("SEIBAN", false) + " and " + Database.IsNotNull("IPORDER", false));

                                    string WPrtsKCodeAndPSumi = "";
                                    if (dPSumi != "N") {
                                        WPrtsKCodeAndPSumi = " and " + Database.NotEqOrNull("PSUMI", Database.MojiIns("N"));
                                    } else {
                                        WPrtsKCodeAndPSumi = " and PSUMI=" + Database.MojiIns("N");
                                    }

                                    // 子へ展開
                                    HikiateSons(SlipData.POrder, SlipData.ProcessBranch, SlipData.Bumo, SlipData.DoSeiban, dSeiban, dBEda,
                                        true, SlipData.Hand, WPrtsKCodeAndPSumi, ListTaishou, true, TenkaiMode, false, OyaSlipRc.Opt, 0);

                                    Database.GetSectRc(Vendor, ref DesSectRecord, true, true);

                                    // IsHikiFilled stops SeibTenkaiMakeHikiZero from creating a
                                    // zero slip when matching covered the whole need.
                                    if (OyaSlipData.KVol == 0) {
                                        IsHikiFilled = true;
                                    }
                                } while (SlipData.Next() && OyaSlipData.KVol > 0);

                                // For a project, any coverage hands the remainder to
                                // MentProjZanHikiate. Both passes and slip creation are then
                                // skipped.
                                if (TextExtensions.isNotNull(ProjData) && dRawKVol > OyaSlipData.KVol)
                                {
                                    MentProjZanHikiate(ref ProjData, OyaSlipData, dRawKVol, dLevel, SlipData, HikiData, OyaSlipRc, dPrtsRc, dPSumi,
                                        ref TaishouCount, ref ErrMsg, ListTaishou, FromProjForProccesCount);
                                    IsHeadTenkaiEnd = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Stops when no prefix was used, the need is met, or temporary manual mode is
                    // on. Otherwise it clears the prefix and repeats once.
                    if (!PrtsKCodeAndNDate.isNotNull() || OyaSlipData.KVol <= 0
                        || (TenkaiMode != TSeibanTenkaiMode.NoHikiateSeibanTenkai && AppGlobals.TempSeibTenkaiManualMode == 1)) {
                        break;
                    }
                    PrtsKCodeAndNDate = "";
                }
            }

            // Creates what is still needed. A zero need is honoured only under
            // SeibTenkaiMakeHikiZero and when matching did not fill it.
            if (IsHeadTenkaiEnd || OyaSlipData.KVol > 0 || (ConfigSettings.SeibTenkaiMakeHikiZero && OyaSlipData.KVol == 0 && !IsHikiFilled)) {
                if (!IsHeadTenkaiEnd) {
                    // dCreateKVol keeps the uncovered need before the defect and lot rounding
                    // enlarge KVol. The LinkP row at the end records the need, not the ordered
                    // quantity.
                    decimal dCreateKVol = OyaSlipData.KVol;
                    OyaSlipData.HVol = OyaSlipData.KVol;
                    if (OyaSlipData.KVol > 0)
                    {
                        // POrder comes from the project in the listed statuses. Otherwise it comes
                        // from JibunSlipRc, whose volumes and dates are also copied, or else from
                        // a new number based on the Bumo's or the vendor's DesName.
                        if (ProjData != null && ProjData.PStatus.In(4, 42, 5, 52, 50, 502, 59, 592, 55, 552) && ProjData.POrder.isNotNull())
                        {
                            OyaSlipData.POrder = ProjData.POrder;
                        } else if (JibunSlipRc.POrder.isNotNull()) {
                            OyaSlipData.POrder = JibunSlipRc.POrder;
                            OyaSlipData.PEda = JibunSlipRc.PEda;
                            OyaSlipData.PDate = JibunSlipRc.PDate;
                            OyaSlipData.NDate = JibunSlipRc.NDate;
                            OyaSlipData.KVol = JibunSlipRc.KVol;
                            OyaSlipData.KVol0 = Util.FuryouNasiVol(JibunSlipRc.KVol, OyaData.Furyou);
                            OyaSlipData.HVol = JibunSlipRc.HVol;
                        } else if (OyaSlipData.DoFukusuu.In(AppGlobals.SikyuuSet))
                        {
                            OyaSlipData.POrder = Database.GetNewPOrder(Database.GetDesName(OyaSlipData.Bumo), OyaSlipData.DoFukusuu);
                        } else {
                            OyaSlipData.POrder = Database.GetNewPOrder(DesSectRecord.DesName, OyaSlipData.DoFukusuu);
                        }
                        if (ProjData != null && TextExtensions.isNull(ProjData.POrder)) {
                            ProjData.POrder = OyaSlipData.POrder;
                        }

                        // Only new slips are rounded. Defects are added first, then lot rounding,
                        // and KVol0 is taken back without defects. For SerialBlockCount 1, HVol
                        // follows KVol0.
                        if (JibunSlipRc.POrder.isNull()) {
                            OyaSlipData.KVol = Util.FuryouKomiVol(OyaSlipData.KVol, OyaData.Furyou);
                            OyaSlipData.KVol = Database.LotMatomeMemory(OyaSlipData.KVol, OyaData, false);
                            OyaSlipData.KVol0 = Util.FuryouNasiVol(OyaSlipData.KVol, OyaData.Furyou);
                            if (OyaData.SerialBlockCount.In(1)) {
                                OyaSlipData.HVol = OyaSlipData.KVol0; // 06086786
                            }

                            // 日付が最も古い日の値を入れる
                            if (FirstPDate.CompareTo(OyaSlipData.PDate) > 0) {
                                FirstPDate = OyaSlipData.PDate;
                            }
                        }
                        if (!ConfigSettings.DevelopMode) {
                            // Prices are read again only when rounding changed the quantity set by
                            // SetKoSlip.
                            if (dSlipKVol != OyaSlipData.KVol)
                            {
                                SlipService.ReadJikaTankForSlip(DesSectRecord.Gku, ref OyaSlipData, false, false, false);
                            }
                        } else {
                            OyaSlipData = SlipService.SetSlipSeib(OyaSlipData, OyaData, BumoSectRecord, ref DesSectRecord, true, ProjData != null);
                        }

                        if (ProjData != null) {
                            // Non-provisional projects, or those in status 5, 52, 50, 502, 59 or
                            // 592, create the slip with PSumi B and this YDate.
                            if (ProjData.ProvisionalFlag.In(0) || ProjData.PStatus.In(5, 52, 50, 502, 59, 592)) {
                                OyaSlipData.PSumi = "B";
                                OyaSlipData.YDate = "999999999";
                            }
                        }

                        // Only a slip this call numbered itself is approved and inserted. At level
                        // 0, SCM vendors receive it with the Dt flag.
                        if (JibunSlipRc.POrder.isNull()) {
                            bool IsSagyariB = false;
                            SlipService.AutoApprove(DesSectRecord.Gku, OyaData.DoMultiple, OyaSlipData, ref OyaSlipData, ref IsSagyariB, true);

                            SlipData.Insert(OyaSlipData, TDMode.New, true, false, false);
                            if (FromProjForProccesCount) {
                                AppGlobals.ProjTorikomiSlipAddCount++;
                            }

                            if (AppStartup.Opt.SCM && Database.GetIsSCM(OyaSlipData.Vendor, "")) {
                                if (SlipHostMailer == null) {
                                    SlipHostMailer = new OrderDataExchange(TMailServerInfo.Host, ConfigSettings);
                                }
                                string NowPSumFlag = "";
                                if (dLevel == 0) {
                                    NowPSumFlag = "Dt";
                                }
                                SlipHostMailer.SlipToHost(OyaSlipData, null, true, NowPSumFlag);
                            }
                        }

                        // Writes MentSeik for the new slip, and a second time with kind 1 for
                        // DoSeiban 1. A level-0 call with MentSeikOya false instead resets SKAKU
                        // and SDKAKU on the SeikTbl row.
                        if (SlipService.FuncWriteSeikProjOnly(OyaData.ProjOnly) && (MentSeikOya || dLevel != 0)) {
                            SlipService.MentSeik(OyaSlipData.Code, OyaSlipData.Bumo, OyaSlipData.NextBumo,
                                OyaSlipData.Hokan, 0, OyaSlipData.KVol, OyaSlipData.NDate, OyaSlipData.DoFukusuu, OyaSlipData.DoSeiban, false, true, false, false);
                            if (OyaSlipData.DoSeiban.In(1)) {
                                SlipService.MentSeik(OyaSlipData.Code, OyaSlipData.Bumo, OyaSlipData.NextBumo,
                                    OyaSlipData.Hokan, 1, OyaSlipData.KVol, OyaSlipData.NDate, OyaSlipData.DoFukusuu, OyaSlipData.DoSeiban, false, true, false, false);
                            }
                        } else if (!MentSeikOya && OyaSlipData.DoSeiban.In(AppGlobals.bs_SeibanSet) && dLevel == 0) {
                            int WCaleStart = Util.CaleFindStart(AppGlobals.Today19S, 2, out _);
                            int WMKAKU = Database.GetCaleNo(OyaSlipData.Bumo);
                            // SDKAKU is the calendar position found by moving back by the item's
                            // DKAKU from today's start, on the Bumo's calendar.
                            int WSDKAKU = Util.CaleOiageDenp(WCaleStart, (decimal)-Database.GetInt("select DKAKU from " + AppStartup.ItemTbl + " where CODE=" + Database.MojiIns(OyaSlipData.Code) + " and BUMO=" + Database.MojiIns(OyaSlipData.Bumo)), WMKAKU);
                            string SistSetting = "SKAKU=" + AppGlobals.Maxb + ",SDKAKU=" + WSDKAKU;
                            Database.ExeSQL("update " + AppStartup.SeikTbl + " set " + SistSetting + Database.SetInputDate(false)
                                + " where CODE=" + Database.MojiIns(OyaSlipData.Code) + " and BUMO=" + Database.MojiIns(OyaSlipData.Bumo) + " and SKUBU=0");
                        }

                        // 出庫作成
                        if (TextExtensions.isNotNull(OyaSlipData.JCode)) {
                            // For slips with JCode, the KBAN>0 rows are deleted and rebuilt from
                            // XKOUT. Summed price or time then goes back onto the KBAN 0 row.
                            if (!AppGlobals.TextReadWrite || FromETeik || ConfigSettings.MakeKout.In(2, 3)) {
                                Database.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(OyaSlipData.POrder, OyaSlipData.PEda, "") + " and KBAN>0");
                                SlipService.MakeKoutFromXKOUT(ref OyaSlipData, ref ErrMsg, TMentHost.Yes, IsPInpt, FromProjForProccesCount);
                                if (ConfigSettings.SumSyousaiPrice || ConfigSettings.SumSyousaiTime)
                                {
                                    SlipTable AppData = new SlipTable();
                                    if (AppData.GetSQL("select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(OyaSlipData.POrder, OyaSlipData.PEda, 0, ""))) {
                                        if (ConfigSettings.SumSyousaiPrice) {
                                            AppData.Price = OyaSlipData.Price;
                                            AppData.Tax = OyaSlipData.Tax;
                                        }
                                        if (ConfigSettings.SumSyousaiTime) {
                                            AppData.STime = OyaSlipData.STime;
                                            AppData.DTime = OyaSlipData.DTime;
                                        }
                                        AppData.Post(true, false);
                                    }
                                }
                            }
                        }
                    }

                    // A top-level call links the created need to the target Seiban. A nested call
                    // writes Hiki rows that point at the new slip.
                    if (dPrtsRc.Code.isNull()) {
                        if (TextExtensions.isNotNull(dSeiban) && OyaSlipData.KVol > 0)
                        {
                            LinkPRecord tmpLnkPRc = new LinkPRecord();
                            tmpLnkPRc.Seiban = dSeiban;
                            tmpLnkPRc.BEda = dBEda;
                            tmpLnkPRc.POrder = OyaSlipData.POrder;
                            tmpLnkPRc.PEda = OyaSlipData.PEda;
                            tmpLnkPRc.HVol = dCreateKVol;
                            PurchaseLinkLedger TmpLinkLedger = new PurchaseLinkLedger();
                            TmpLinkLedger.Insert(tmpLnkPRc);
                        }
                    } else {
                        bool IsEndKojo = false;
                        // In temporary manual mode, existing Hiki rows for the slip and code are
                        // counted first. Blank-Seiban rows are pointed at the new slip, and only a
                        // positive remainder gets a new row.
                        if (TenkaiMode != TSeibanTenkaiMode.NoHikiateSeibanTenkai && AppGlobals.TempSeibTenkaiManualMode == 1) {
                            if (HikiSlipData.GetSQL("select h.* from " + AppStartup.HikiTbl + " h where " + Database.MakePOrderEStr(OyaSlipRc.POrder, OyaSlipRc.PEda, "h")
                                + " and h.CODE=" + Database.MojiIns(OyaSlipData.Code) + " and h.BUMO=" + Database.MojiIns(OyaSlipData.Bumo))) {
                                decimal HikiTotalRemain = OyaSlipData.HVol; // 残り使用量
                                bool SeibanIsBlank = false;
                                do {
                                    if (TextExtensions.isNull(HikiSlipData.iPOrder)) {
                                        HikiTotalRemain = HikiTotalRemain - HikiSlipData.KeyVolume;
                                    } else {
                                        if (SlipSlipData.GetSQL("select s.* from " + AppStartup.SlipTbl + " s where "
                                            + Database.MakePOrderEKStr(HikiSlipData.iPOrder, HikiSlipData.iEda, 0, "s"))) {
                                            HikiTotalRemain = HikiTotalRemain + SlipSlipData.KeyVolumeOriginal - SlipSlipData.HVolume;
                                        } else {
                                            AppStartup.Err.Exit(MessageTranslator.TransMsg(45629) + "\r\n" + MessageTranslator.TransMsg(3297) + "=" + OyaSlipRc.POrder + ", "
                                                + MessageTranslator.TransMsg(3311) + "=" + OyaSlipRc.PEda.ToString() + ", " + MessageTranslator.TransMsg(33702) + "=" + HikiSlipData.iPOrder + ", "
                                                + MessageTranslator.TransMsg(33703) + "=" + HikiSlipData.iEda.ToString());
                                        }
                                    }
                                    if (TextExtensions.isNull(HikiSlipData.Seiban)) {
                                        HikiSlipData.Seiban = OyaSlipData.Seiban;
                                        HikiSlipData.BEda = OyaSlipData.BEda;
                                        HikiSlipData.iPOrder = OyaSlipData.POrder;
                                        HikiSlipData.iEda = OyaSlipData.PEda;
                                        SeibanIsBlank = true;
                                        if (FromProjForProccesCount) {
                                            AppGlobals.ProjTorikomiHikiModCount++;
                                        }
                                    }
                                } while (HikiTotalRemain > 0 && HikiSlipData.Next());
                                if (SeibanIsBlank) {
                                    HikiSlipData.Post(true, false);
                                }
                                if (HikiTotalRemain > 0) {
                                    HikiTenkaiData.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);

                                    HikiTenkaiData.POrder = OyaSlipRc.POrder;
                                    HikiTenkaiData.PEda = OyaSlipRc.PEda;

                                    HikiTenkaiData.KVol0 = Database.CalcNewKVol0_forHiki(HikiTenkaiData.KVol, HikiTenkaiData.KVol0, HikiTotalRemain);
                                    HikiTenkaiData.KVol = HikiTotalRemain;

                                    if (FmrpDousaFlag != -999) {
                                        HikiTenkaiData.HikiKu = FmrpDousaFlag;
                                    }

                                    HikiTenkaiData.iPOrder = OyaSlipData.POrder;
                                    HikiTenkaiData.iEda = OyaSlipData.PEda;
                                    HikiTenkaiData.Seiban = OyaSlipData.Seiban;
                                    HikiData.Insert(HikiTenkaiData, TDMode.New, true, false, false);
                                    if (FromProjForProccesCount) {
                                        AppGlobals.ProjTorikomiHikiAddCount++;
                                    }
                                    MentRevOfSlip(OyaSlipRc, dPrtsRc);
                                }
                                IsEndKojo = true;
                            }
                        }
                        // Default path: one Hiki row for HVol. At zero volume its pointers and
                        // Seiban are cleared, and the row is inserted only if a KBAN 0 slip exists
                        // for POrder and PEda.
                        if (!IsEndKojo) {
                            HikiTenkaiData.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);

                            HikiTenkaiData.POrder = OyaSlipRc.POrder;
                            HikiTenkaiData.PEda = OyaSlipRc.PEda;

                            HikiTenkaiData.KVol0 = Database.CalcNewKVol0_forHiki(HikiTenkaiData.KVol, HikiTenkaiData.KVol0, OyaSlipData.HVol);
                            HikiTenkaiData.KVol = OyaSlipData.HVol;

                            if (FmrpDousaFlag != -999) {
                                HikiTenkaiData.HikiKu = FmrpDousaFlag;
                            }

                            HikiTenkaiData.iPOrder = OyaSlipData.POrder;
                            HikiTenkaiData.iEda = OyaSlipData.PEda;
                            HikiTenkaiData.Seiban = OyaSlipData.Seiban;
                            if (HikiTenkaiData.KVol == 0) {
                                HikiTenkaiData.iPOrder = "";
                                HikiTenkaiData.iEda = 0;
                                HikiTenkaiData.iBun = 0;
                                HikiTenkaiData.Seiban = "";
                                HikiTenkaiData.BEda = 0;
                            }

                            if (HikiTenkaiData.KVol > 0 || Database.GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(HikiTenkaiData.POrder, HikiTenkaiData.PEda, 0, "")) > 0) {
                                HikiData.Insert(HikiTenkaiData, TDMode.New, true, false, false);
                                if (FromProjForProccesCount) {
                                    AppGlobals.ProjTorikomiHikiAddCount++;
                                }
                                MentRevOfSlip(OyaSlipRc, dPrtsRc);
                            }
                        }
                    }

                    decimal WOyaKouki = 0;
                    decimal WLinkVol = 0;
                    string WLinkStr;
                    string WPrtsKCode = dPrtsRc.KCode;
                    // Recurses into link rows of kind 1 below the new slip. A ParentFlag of 255
                    // blocks this unless Search255NoFMRP is set.
                    if (OyaData.ParentFlag < 255 || AppStartup.Network.Search255NoFMRP) // 06426832
                    {
                        if (OyaData.DoSeiban.In(AppGlobals.bs_SeibanSet) && PrtsLinkSearcher.SearchPrtsLK(dLevel, dPrtsRc.KCode, Bumo, OyaSlipRc.Opt, out PrtsData, out WOyaKouki, out WLinkVol, out WLinkStr, 1, 1, true)) {
                            TSlipRc UpperSlipData = new TSlipRc();
                            SortedList<string, decimal> SonHikiKVolForSameCode = new SortedList<string, decimal>();
                            do {
                                // The link validity date is the slip's NDate when
                                // SearchPrtsByNDate is set, and its PDate otherwise.
                                string WDate = OyaSlipData.NDate;
                                if (!ConfigSettings.SearchPrtsByNDate) { // t06717630
                                    WDate = OyaSlipData.PDate;
                                }
                                if (Database.OyakYuukMemory(WDate, PrtsData)) {
                                    TItemMemoryRc TmpOyaData = new TItemMemoryRc();
                                    Database.GetItemRc(PrtsData.KCode, "", ref TmpOyaData, "", true);
                                    string WOyakKListStr = PrtsMemoryService.PrtsMemory.MakeSameOyakListStr(PrtsData, TmpOyaData.DoSeiban);
                                    // A key already in KanzanList is skipped unless PrtsTbl has at
                                    // most one row for this CODE and KCODE pair.
                                    if (!KanzanList.Contains(WOyakKListStr) || 1 >= Database.GetInt("select count(CODE) from " + AppStartup.PrtsTbl + " where " + "CODE=" + Database.MojiIns(PrtsData.Code) + " and KCODE=" + Database.MojiIns(PrtsData.KCode))) {
                                        bool MakeHikiDosa;
                                        if (TmpOyaData.DoSeiban == 0) {
                                            if (TextExtensions.isNotNull(PrtsData.Opt) && PrtsData.Usage < 0) {
                                                MakeHikiDosa = (ConfigSettings.fmrpMakeHikiDousaOnSeibanTenkai == 1); //  10025135
                                            } else {
                                                MakeHikiDosa = !ConfigSettings.MakeHikiByEachPrtsData;
                                            }
                                        } else {
                                            MakeHikiDosa = (!ConfigSettings.MakeHikiByEachPrtsData) || PrtsData.Usage < 0;
                                        }
                                        // The same MakeHikiDosa rules as above decide whether
                                        // CalcSiyouVolOp reworks the link's usage. It uses the
                                        // DoSeiban of the item below.
                                        if (MakeHikiDosa) {
                                            PrtsMemoryService.PrtsMemory.CalcSiyouVolOp(PrtsData.Code, OyaSlipRc, ref PrtsData, ref KanzanList, TmpOyaData.DoSeiban);
                                        }
                                        KanzanList.Add(WOyakKListStr);

                                        // The key is seeded with 0 so the child call can add the
                                        // volume it inserts. Later siblings with the same key then
                                        // see it. An empty UpperSlipData is passed as JibunSlipRc.
                                        if (PrtsData.Usage != 0.0M || PrtsData.UsageFixed != 0.0M || ConfigSettings.SeibTenkaiMakeHikiZero) {
                                            if (!SonHikiKVolForSameCode.ContainsKey(OyaSlipData.POrder + "_" + OyaSlipData.PEda.ToString() + "_" + PrtsData.KCode)) {
                                                SonHikiKVolForSameCode.Add(OyaSlipData.POrder + "_" + OyaSlipData.PEda.ToString() + "_" + PrtsData.KCode, 0);
                                            }
                                            TaishouCount++;
                                            _SeibanTenkaiSons(PartsSearcher.MagoLevel + 1, SlipData, HikiData, null, dSeiban, dBEda, OyaSlipData, PrtsData,
                                                dPSumi, ref TaishouCount, UpperSlipData, ref ErrMsg, ListTaishou, false,
                                                TenkaiMode, FromProjForProccesCount, false, WOyaKouki, true, SonHikiKVolForSameCode);
                                        }
                                    }
                                }
                            } while (PrtsLinkSearcher.NextPrtsLK(dLevel, out PrtsData, out WOyaKouki, out WLinkVol, out Bumo, 1, 1));
                        }
                    }
                    // Link rows of kind 3 under items with NoKanri 1 get a direct Hiki row without
                    // Seiban, and no recursion follows.
                    if (PrtsLinkSearcher.SearchPrtsLK(dLevel, WPrtsKCode, Bumo, OyaSlipRc.Opt, out PrtsData, out WOyaKouki, out WLinkVol, out WLinkStr, 3, 1, true)) {
                        TItemMemoryRc TmpOyaData = new TItemMemoryRc(); // 06967693
                        do {
                            string WBumo = Database.GetBumoItemRcFromOyaBumo(PrtsData.KCode, OyaSlipData.Bumo, out TmpOyaData);
                            if (TmpOyaData.NoKanri == 1) {
                                decimal dSiyou = Database.SiyouVolMemory(OyaSlipData.KVol, PrtsData, PrtsData.Furyou, TmpOyaData.HikiLotS);
                                SetHiki(ref HikiTenkaiData, OyaSlipData, PrtsData, WBumo, TmpOyaData, dPSumi, WOyaKouki);
                                if (dSiyou > 0 || (ConfigSettings.SeibTenkaiMakeHikiZero && dSiyou == 0 && Database.GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(HikiTenkaiData.POrder, HikiTenkaiData.PEda, 0, "")) > 0)) {
                                    HikiTenkaiData.Code = TmpOyaData.Code;
                                    HikiTenkaiData.Hokan = TmpOyaData.Hokan;
                                    HikiTenkaiData.NextBumo = AppGlobals.NotNextBumo;
                                    HikiTenkaiData.HID = IdCounter.GetMaxID(AppStartup.HikiTbl);
                                    HikiTenkaiData.KVol = dSiyou;
                                    HikiTenkaiData.ClearSeib();
                                    HikiTenkaiData.fromPS = ""; // 06057520
                                    if (FmrpDousaFlag != -999) {
                                        HikiTenkaiData.HikiKu = FmrpDousaFlag;
                                    }
                                    HikiData.Insert(HikiTenkaiData, TDMode.New, true, false, false);
                                    if (FromProjForProccesCount) {
                                        AppGlobals.ProjTorikomiHikiAddCount++;
                                    }
                                    MentRevOfSlip(OyaSlipRc, dPrtsRc);
                                }
                            }
                        } while (PrtsLinkSearcher.NextPrtsLK(dLevel, out PrtsData, out WOyaKouki, out WLinkVol, out Bumo, 3, 1));
                    }
                }

                // Each ProjTbl row under this Seiban and BEda, with NEXTEDA equal to JobBranch and
                // RBAN 0, is expanded in JEDA order. PrtsData keeps every field except those set
                // here from the last link search.
                if (ProjData != null) {
                    ProjectTable TmpProjTable = new ProjectTable();
                    if (TmpProjTable.GetSQL("select * from " + AppStartup.ProjTbl + " p where SEIBAN=" + Database.MojiIns(dSeiban)
                        + " and BEDA=" + dBEda.ToString() + " and NEXTEDA=" + ProjData.JobBranch.ToString() + " and RBAN=0 order by JEDA")) {
                        do {
                            PrtsData.Code = OyaSlipData.Code;
                            PrtsData.KCode = TmpProjTable.Code;
                            // Usage is the project volume divided by slip KVol through Waru1, so
                            // the nested call rebuilds the project quantity from the slip.
                            PrtsData.Usage = Util.Waru1(TmpProjTable.KeyVolume, OyaSlipData.KVol);
                            // The status advances only for ItemKubu 0 or 1, a successful nested
                            // call and an eligible status. NewPStatus returning 0 or less leaves
                            // the row unchanged.
                            if (TmpProjTable.ItemKubu.In(0, 1)
                                && _SeibanTenkaiSons(PartsSearcher.MagoLevel + 1, SlipData, HikiData, TmpProjTable, dSeiban, dBEda, OyaSlipData, PrtsData, dPSumi,
                                       ref TaishouCount, default, ref ErrMsg, ListTaishou, false, TSeibanTenkaiMode.NormalSeibanTenkai, FromProjForProccesCount, false, -1, true, null)
                                && TmpProjTable.PStatus.In(0, 2, 4, 42, 5, 52)) {
                                int WPStatus = NewPStatus(TmpProjTable.PStatus, true);
                                if (WPStatus > 0) {
                                    TmpProjTable.PStatus = WPStatus;
                                    TmpProjTable.Update(false, "", false);
                                    TaishouCount++;
                                }
                            }
                        } while (TmpProjTable.Next());
                    }
                }
            }
            // True unless the project head-row check set it to false.
            return Ret;
        }
    }
}
