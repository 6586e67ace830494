/*
 * Fills in the derived fields of an activity record and then inserts, modifies or deletes that
 * record in the SActTbl table. ReadToDataTable_AtoShori_AExpt works out which fields the caller
 * did not supply, using either sentinel values in AActData or names missing from TargetList. It
 * computes those fields, and in Modi mode it first reloads them from the stored row.
 * MentSAct_AExpt turns DMode into an nLogTrouSa code: 1 for insert, 0 for modify, 9 for delete. It
 * then locks, validates, and calls MakeHActSonota, NewAct and DelAct on the shared NewRc and OrgRc
 * records. NowIn_MentSAct_AExpt is true only while that method runs, and HikiTochuuAri records a
 * pending sync in text read/write mode.
 */
#pragma warning disable 219,162
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.TextExtensions;
using static AlneNix.AppGlobals;
using static AlneNix.MessageTranslator;
namespace OrderEntry {
        public partial class ActivityValidator {
        /// <summary>
        /// Holds the last values entered. Clear empties the strings and zeroes the integers, but it
        /// leaves MNAME unchanged.
        /// </summary>
        public struct LastInputStru {
            public string POrder;
            public int PurchaseBranch;
            public int SlipSubNumber;
            public string Code;
            public string WMAN;
            public string MNAME;
            public string NDate;
            public string FDate;
            public void Clear() {
                POrder = "";
                PurchaseBranch = 0;
                SlipSubNumber = 0;
                WMAN = "";
                Code = "";
                NDate = "";
                // FDate is reset to Today19S rather than to an empty string, so a cleared record
                // still carries today's date.
                FDate = Today19S;
            }
        }

        /// <summary>
        /// These static handles are copied from AppStartup when the class is first initialized, so
        /// they hold whatever AppStartup held at that moment.
        /// </summary>
        public static InventoryCalculator Database = AppStartup.LedgerDb;
        public static ContStore CommonHelpers = AppStartup.ClientDb;

        /// <summary>
        /// ReadData is changed in place. A field is filled here only when its flag marks it as not
        /// supplied. When AActData is given, its table also receives an error status if Code is
        /// empty.
        /// </summary>
        public void ReadToDataTable_AtoShori_AExpt(TDMode DMode, SortedList<int, string> TargetList, ref ActTable2 ReadData, ActivityTable AActData) {
            // Each flag set to true means the field must be derived here. Both branches below
            // overwrite every one of these defaults.
            bool TargetListExist_Jitu = true;
            bool TargetListExist_Jitu0 = true;
            bool TargetListExist_VmTime = true;
            bool TargetListExist_KounyuuGaku = true;
            bool TargetListExist_APrice = false;
            bool TargetListExist_CRate = false;
            bool TargetListExist_Rate = false;
            bool TargetListExist_FuryouVol  = false;
            bool TargetListExist_Tax = true;
            bool TargetListExist_ATime = false;
            bool TargetListExist_ADTime = true;
            decimal TaxVal;

            if(AActData != null) {
                // Adds the CRATE and RATE columns when they are missing, so the CRate and Rate
                // comparisons below have columns to work with.
                if(AActData.FieldExist("CRATE") == false) {AActData.Table.Columns.Add("CRATE", typeof(decimal)); }
                if(AActData.FieldExist("RATE") == false) { AActData.Table.Columns.Add("RATE", typeof(decimal)); }

                // With AActData, a field counts as not supplied when it still holds the sentinel
                // Options.AActFloatDefVal.
                TargetListExist_Jitu = AActData.UnitPrice == Options.AActFloatDefVal;
                TargetListExist_Jitu0 = AActData.OriginalUnitPrice == Options.AActFloatDefVal;
                TargetListExist_VmTime = AActData.VMTime == Options.AActFloatDefVal;
                TargetListExist_KounyuuGaku = AActData.KounyuuGaku == Options.AActFloatDefVal;
                TargetListExist_APrice = AActData.APrice == Options.AActFloatDefVal;
                // CRate is also derived whenever Options.CanInputCRateSAct is false, even if the
                // caller supplied a value.
                TargetListExist_CRate = AActData.CRate == Options.AActFloatDefVal || Options.CanInputCRateSAct == false;
                TargetListExist_Rate = AActData.Rate == Options.AActFloatDefVal;
                TargetListExist_FuryouVol = AActData.FuryouVol == Options.AActFloatDefVal;
                TargetListExist_Tax = AActData.Tax == Options.AActFloatDefVal;
                TargetListExist_ATime = AActData.ATime == Options.AActFloatDefVal;
                TargetListExist_ADTime = AActData.ADTime == Options.AActFloatDefVal;
            } else {
                // Without AActData, a field counts as supplied when its column name appears among
                // TargetList's values; the keys are not used.
                TargetListExist_Jitu = TargetListExist_Jitu0 = !TargetList.ContainsValue("JITU");
                TargetListExist_Jitu0 = !TargetList.ContainsValue("JITU0");
                TargetListExist_VmTime = !TargetList.ContainsValue("VMTIME");
                TargetListExist_KounyuuGaku = !TargetList.ContainsValue("KOUNYUUGAKU");
                TargetListExist_APrice = !TargetList.ContainsValue("APRICE");
                // Because && binds tighter than ||, CRate is derived in three cases: it is not
                // listed, rate input is disabled, or input is enabled but ReadData.CRate still
                // holds the sentinel.
                TargetListExist_CRate = !TargetList.ContainsValue("CRATE") || Options.CanInputCRateSAct == false || Options.CanInputCRateSAct == true && ReadData.CRate == Options.AActFloatDefVal;
                TargetListExist_Rate = !TargetList.ContainsValue("RATE");
                TargetListExist_FuryouVol = !TargetList.ContainsValue("FURYOUVOL");
                TargetListExist_Tax = !TargetList.ContainsValue("TAX");
                TargetListExist_ATime = !TargetList.ContainsValue("ATIME");
                TargetListExist_ADTime = !TargetList.ContainsValue("ADTIME");
            }

            // In Modi mode each field that was not supplied is restored from the stored row found
            // by ReadData.CurrentWhere(). If no row is found, none of these values change.
            if(DMode == TDMode.Modi) {
                // データの更新はＤＢの値から取らなければならない場合はＤＢから取る
                ActTable2 dSActOrg = new ActTable2();
                if(dSActOrg.GetSQL("select JITU,JITU0,FURYOUVOL,CRATE,VENDOR,APRICE,ATIME,ADTIME,RATE,TUVOL,KARIUVOL from " + AppStartup.SActTbl + " where " + ReadData.CurrentWhere(), false)) {
                    if(TargetListExist_Jitu) {
                        ReadData.UnitPrice = dSActOrg.UnitPrice;
                    }
                    if(TargetListExist_FuryouVol) {
                        ReadData.FuryouVol = dSActOrg.FuryouVol;
                    }
                    if(TargetListExist_Jitu0) {
                        // OriginalUnitPrice is UnitPrice minus FuryouVol, using the values just
                        // reloaded. For example, UnitPrice 100 and FuryouVol 3 give 97.
                        ReadData.OriginalUnitPrice = ReadData.UnitPrice - ReadData.FuryouVol;
                    }
                    // When the vendor differs from the stored one, the rate is looked up again for
                    // the new vendor at FDate; otherwise the stored rate is kept. FDate is still
                    // the caller's value here, because the empty-date default is applied further
                    // down.
                    if(TextExtensions.isNotNull(ReadData.Vendor) && ReadData.Vendor != dSActOrg.Vendor && TargetListExist_CRate) {
                        ReadData.CRate = Database.GetCRate(ReadData.Vendor, ReadData.FDate);
                    } else if(TargetListExist_CRate) {
                        ReadData.CRate = dSActOrg.CRate;
                    }
                    if(TargetListExist_APrice) {
                        ReadData.APrice = dSActOrg.APrice;
                    }
                    if(TargetListExist_KounyuuGaku) {
                        // The product APrice × OriginalUnitPrice goes through
                        // Helper.CurrVendorGF45 with the vendor and date. For example, 12.5 × 97 =
                        // 1212.5 is passed in.
                        ReadData.KounyuuGaku = Helper.CurrVendorGF45(ReadData.APrice * ReadData.OriginalUnitPrice, ReadData.Vendor, ReadData.FDate);
                    }
                    if(TargetListExist_ATime) {ReadData.ATime = dSActOrg.ATime;}
                    if(TargetListExist_ADTime) {ReadData.ADTime = dSActOrg.ADTime;}
                    if(TargetListExist_VmTime) {
                        // This must run after ATime and ADTime are reloaded above. For example,
                        // ADTime 30 + ATime 2 × 97 gives 224.
                        ReadData.VMTime = ReadData.ADTime + ReadData.ATime * ReadData.OriginalUnitPrice;
                    }
                    if(TargetListExist_Rate) {
                        ReadData.Rate = dSActOrg.Rate;
                    }
                    // Whenever the stored row is found in Modi mode, TotalVolume and KariUVol are
                    // always taken from it, whatever TargetList says.
                    ReadData.TotalVolume = dSActOrg.TotalVolume;
                    ReadData.KariUVol = dSActOrg.KariUVol;

                }
            }

            // Trim is called before the null test, so FDate, FTime and IDate must not be null
            // references.
            if(TextExtensions.isNull(ReadData.FDate.Trim())) {
                ReadData.FDate = Today19S;
            }
            if(TextExtensions.isNull(ReadData.FTime.Trim())) {
                ReadData.FTime = Helper.FormatDateTime("HH:mm", DateTime.Now);
            }
            if(TextExtensions.isNull(ReadData.IDate.Trim())) {
                ReadData.IDate = Today19S;
            }

            // InputDate is always overwritten with the database's input date, whatever the caller
            // set.
            ReadData.InputDate = Database.TodayInputDate(false, false);

            // An empty Code gives the AActData row the status OrgStatus + 9 and message 17750,
            // then the same message is reported through AppStartup.Err.Exit.
            if(TextExtensions.isNull(ReadData.Code)) {
                if(AActData != null) {
                    AActData.AStatus = OrgStatus + 9;
                    AActData.EResult = TransMsg(17750);
                }
                AppStartup.Err.Exit(TransMsg(17750));
            }

            // For new records, the item flags are copied when Code and Bumo match an item, and an
            // empty POrder gets the next order number from Helper.GetSetLastOrder.
            if(DMode == TDMode.New) {
                if(Actions.UAct_ItemData.FindCodeBumoH(ReadData.Code, ReadData.Bumo, false)) {
                    ReadData.DoSeiban = Actions.UAct_ItemData.DoSeiban;
                    ReadData.DoRirekiKo = Actions.UAct_ItemData.DoRirekiKo;
                    ReadData.DoRirekiOya = Actions.UAct_ItemData.DoRirekiOya;
                }
                if(TextExtensions.isNull(ReadData.POrder)) {
                    ReadData.POrder = Helper.GetSetLastOrder(FormNumToOrderKind(), Options.MultiSetHandOrder);
                }
                // ProcessBranch is boxed to object so the general null test can be applied to it.
                if(TextExtensions.isNull((object)ReadData.ProcessBranch)) {
                    ReadData.ProcessBranch = 0;
                }
                // For account class B with DoRirekiKo equal to 1, Portion moves into the range
                // above Options.BDefBun. If a row already exists at Portion + BDefBun, Portion
                // becomes 1 + the largest BUN among the matching rows. For example, a largest BUN
                // of 105 gives 106. If the item is not found, Portion is left unchanged.
                if(ReadData.AccountClass == "B") {
                    if(TextExtensions.isNotNull(ReadData.Code) && Actions.UAct_ItemData.FindCodeBumoH(ReadData.Code, ReadData.Bumo, false)) {
                        if(Actions.UAct_ItemData.DoRirekiKo == 1) {
                            if(dSActData.FindPOrderEdaKBanBun(ReadData.POrder, ReadData.ProcessBranch, ReadData.BatchNumber, ReadData.Portion + Options.BDefBun)) {
                                string SQLStr = "select max(BUN) from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(ReadData.POrder) + " and PEDA=" + ReadData.ProcessBranch.ToString() + " and KBAN=" + ReadData.BatchNumber.ToString() + " and ((" + AppStartup.LedgerDb.NotEqOrNull("AKUBU", Database.MojiIns("A")) + ")or(AKUBU=" + Database.MojiIns("B") + " and BUN>" + Options.BDefBun.ToString() + "))";
                                ReadData.Portion = 1 + Database.GetInt(SQLStr);
                            } else if(ReadData.Portion < Options.BDefBun) {
                                // Example: with BDefBun 100 and Portion 2, and no row at 102,
                                // Portion becomes 102. A Portion at or above BDefBun is kept as it
                                // is.
                                ReadData.Portion = ReadData.Portion + Options.BDefBun;
                            }
                        } else {
                            ReadData.Portion = 1;
                        }
                    }
                } else {
                    // Account classes other than B always start at Portion 1.
                    ReadData.Portion = 1;
                }
            }

            // GDate is computed from FDate and the item's Kigen only under these conditions: the
            // Rireki option is on, the item is found, its KigenKubu is in KigenAutoCalcSet, and
            // the mode is New or Modi. It is skipped in Modi mode when Options.DoKigenFixedOnModi
            // is set.
            if(AppStartup.Opt.Rireki && Actions.UAct_ItemData.FindCodeBumoH(ReadData.Code, ReadData.Bumo, false)) {
                if(DMode != TDMode.Modi || Options.DoKigenFixedOnModi == false) {
                    if(TextExtensions.In(Actions.UAct_ItemData.KigenKubu, KigenAutoCalcSet)) {
                        if(DMode == TDMode.New || DMode == TDMode.Modi) {
                            // An existing GDate is replaced only when Options.CanCorrectKigen is
                            // false.
                            if(TextExtensions.isNull(ReadData.GDate) || Options.CanCorrectKigen == false) {
                                ReadData.GDate = Helper.CalcYYMMDD(ReadData.FDate, Actions.UAct_ItemData.Kigen, "");
                            }
                        }
                    }
                }
            }

            // Outside Modi mode, OriginalUnitPrice simply copies UnitPrice with no FuryouVol
            // subtraction, and VMTime is then built from that value.
            if(TargetListExist_Jitu0 && DMode != TDMode.Modi) {
                ReadData.OriginalUnitPrice = ReadData.UnitPrice;
            }
            if(TargetListExist_VmTime && DMode != TDMode.Modi) {
                ReadData.VMTime = ReadData.ADTime + ReadData.ATime * ReadData.OriginalUnitPrice;
            }

            // APrice is looked up only for new records. Classes other than B and U use the vendor
            // price lookup on ReadData.All, while B and U read ATUMIPRICE from ZaikTbl by CODE and
            // HOKAN.
            if(DMode == TDMode.New && TargetListExist_APrice) {
                TSActRc CurRc = ReadData.All;
                if(TextExtensions.NotIn(ReadData.AccountClass, new string[] { "B", "U" })) {
                    // The lookup may also fill Code, Vendor, CRate and Hokan on CurRc, but only
                    // APrice, Tax and VCode are written back, and only when the lookup succeeds.
                    if(Database._GetVendorVCodeTanka(ref CurRc.Code, CurRc.KBan, CurRc.Bumo, out CurRc.APrice, ref CurRc.Vendor, out CurRc.CRate, CurRc.WCode, ref CurRc.VCode, ref CurRc.Hokan, CurRc.FDate, CurRc.FDate, CurRc.Jitu0, 0, out CurRc.Tax, TUseVCodeMode.cUseVCode, 0m, false, out int TankaKubun, false, 1, true)) {
                        ReadData.APrice = CurRc.APrice;
                        ReadData.Tax = CurRc.Tax;
                        ReadData.VCode = CurRc.VCode;
                    }
                } else {
                    ReadData.APrice = Database.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + Database.MojiIns(ReadData.Code) + " and HOKAN=" + Database.MojiIns(ReadData.Hokan));
                }
            }

            // Only new records get a fresh rate lookup; other modes keep the current value. A zero
            // rate from any source is replaced by 1.
            if(TargetListExist_CRate) {
                if(DMode == TDMode.New) {
                    ReadData.CRate = Database.GetCRate(ReadData.Vendor, ReadData.FDate);
                }
                if(ReadData.CRate == 0m) {
                    ReadData.CRate = 1m;
                }
            }

            // Outside Modi mode, Rate comes from SectTbl for the record's BUMO.
            if(TargetListExist_Rate && DMode != TDMode.Modi) {
                ReadData.Rate = Database.GetDcm("Select RATE from " + AppStartup.SectTbl + " where BUMO=" + Database.MojiIns(ReadData.Bumo));
            }
            if(TargetListExist_KounyuuGaku && DMode != TDMode.Modi) {
                ReadData.KounyuuGaku = Helper.CurrVendorGF45(ReadData.APrice * ReadData.OriginalUnitPrice, ReadData.Vendor, ReadData.FDate);
            }
            // Tax is recomputed from KounyuuGaku in every mode when it was not supplied. This
            // replaces any Tax set by the vendor lookup above.
            if(TargetListExist_Tax) {
                TSActRc TaxRc = ReadData.All;
                Database.GetTaxByGaku(TaxRc.Code, TaxRc.KBan, TaxRc.Bumo, 0m, TaxRc.Vendor, TaxRc.WCode, TaxRc.VCode, TaxRc.Hokan, TaxRc.FDate, TaxRc.FDate, TaxRc.Jitu0, 0, out TaxVal, TUseVCodeMode.cNoUseVCode, TaxRc.KounyuuGaku, true);
                ReadData.Tax = TaxVal;
            }

            // For New and MinusJitu, the sentinel Options.AActNullVal in AccountClass2 means an
            // explicit blank: it is set to "" and the item default is skipped. An empty value
            // takes the item's DefaultAKu2.
            if (TextExtensions.In(DMode, TDMode.New, TDMode.MinusJitu)) {
                if (ReadData.AccountClass2 == Options.AActNullVal) {
                    ReadData.AccountClass2 = "";
                    return;
                }
                if (TextExtensions.isNull(ReadData.AccountClass2)) {
                    TItemMemoryRc dt2 = default(TItemMemoryRc);
                    Database.GetItemRc(ReadData.Code, ReadData.Bumo, ref dt2, "", true);
                    ReadData.AccountClass2 = dt2.DefaultAKu2;
                }
            }
        }

        /// <summary>
        /// Writes the record in Db to the database according to DMode. Insert adds the new row.
        /// Modify deletes the stored row, then reinserts it and posts it again. Delete removes the
        /// stored row. On failure the edit is cancelled, except in New mode.
        /// </summary>
        public void MentSAct_AExpt(DataRowEditor Db, TDMode DMode, bool FromDblPanelHikiMoto = false, SortedList<int, string> TargetList = null,  string[] LockItems = null, string SQL = "", string WhereOrgStr = "", string UserWhereStr = "") {
            bool nRet = false;
            int nLogTrouSa = -1;
            string sNowWhere = "";
            bool lHikiotoZoku_Synch = false;
            bool lHikiotoZoku_Synch_Pre = false;
            bool lErrReturn = false;
            HikiTochuuAri = false;
            ActTable2 dSActData = new ActTable2();
            // New, NorM and MinusJitu are inserts: Db defaults are erased and OrgRc is cleared.
            // Any unknown mode is reported with message 17687 and left at code -1, which matches
            // no case in the switch.
            if(TextExtensions.In(DMode, TDMode.New, TDMode.NorM, TDMode.MinusJitu)) {
                Database.TranDefvalErase(Db);
                nLogTrouSa = 1;
                OrgRc.Clear();
                
            } else if(DMode == TDMode.Modi) {
                nLogTrouSa = 0;
            } else if(DMode == TDMode.Del) {
                nLogTrouSa = 9;
            } else {
                AppStartup.Err.Exit(TransMsg(17687));
                DMode = TDMode.err;
            }

            try {
                // The finally block clears this flag on every path, including the early returns.
                NowIn_MentSAct_AExpt = true;

                // NewRc is loaded from Db unless FromDblPanelHikiMoto is set; in that case NewRc
                // is used as it already stands.
                if(FromDblPanelHikiMoto == false) {
                    this.SetMentRc(Db, ref NewRc);
                }

                // A failed lock returns with lErrReturn set. The finally block then calls
                // ErrF.Return and, because nRet is false, cancels the edit for any mode other than
                // New.
                if(TextExtensions.isNotNull(LockItems)) {
                    if(Database.LockWithCodes(LockItems) == false) {
                        nRet = false;
                        lErrReturn = true;
                        return;
                    }
                } else {
                    if(Database.LockWithPrts_AExpt(Db.Code, Db.Bumo, Db.FDate, "") == false) {
                        nRet = false;
                        lErrReturn = true;
                        return;
                    }
                }

                string POrder = Db.POrder;
                string PEda = Helper.ConvS(Db.ProcessBranch, false);
                string KBan = Helper.ConvS(Db.BatchNumber, false);
                string Bun = Helper.ConvS(Db.Portion, false);
                // 履歴分離の関係で、Codeも加えて検索する
                sNowWhere = "Select * from " + AppStartup.SActTbl + " where PORDER=" + Database.MojiIns(POrder) + " and PEDA=" + PEda + " and KBAN=" + KBan + " and BUN=" + Bun + " and CODE=" + Database.MojiIns(Db.Code);
                // The duplicate check runs only for inserts; NewCheck runs for every code except
                // delete.
                if(nLogTrouSa == 1) { if(ChoufukuCheck(Db, nLogTrouSa) == false) { nRet = false; lErrReturn = true; return; } }
                // 通值検査
                if(nLogTrouSa != 9) {
                    if(NewCheck(Db, DMode) == false) {nRet = false; lErrReturn = true; return; }
                }

                // Required fields come from the form's lists when there is a parent form.
                // Otherwise they come from the AINPT field definition, or from AINPTM or AINPTK
                // for SLIP and GAIC departments depending on AccountClass M. HubiStat is 1 for
                // insert and 2 for modify.
                if(TextExtensions.In(nLogTrouSa, 1, 0)) {
                    List<string> RequiredList = new List<string>() ;
                    if(TextExtensions.isNotNull(parentForm)) {
                        if(TextExtensions.In(nLogTrouSa, 1)) {RequiredList = formRequiredFieldsNew;
                        } else { RequiredList = formRequiredFieldsModi;
                        }
                    } else {
                        int HubiStat = 2;
                        if(TextExtensions.In(nLogTrouSa, 1)) { HubiStat = 1; }
                        string AInptEFL = "AINPT";
                        if(Helper.IsEqDesName(Database.GetDesName(Db.Bumo), "SLIP") || Helper.IsEqDesName(Database.GetDesName(Db.Bumo), "GAIC")) {
                            if(Db.AccountClass == "M") {
                                AInptEFL = "AINPTM";
                            } else {
                                AInptEFL = "AINPTK";
                            }
                        }
                        Helper.GetFieldRequiredOfEfld(ref RequiredList, AInptEFL, HubiStat);
                    }
                    Db.ChkRequiredFldAndDateFormat(true, RequiredList);
                }

                switch(nLogTrouSa) {
                    case 1:
                    case 8:
                        // The item data is reloaded only when the cached item is inactive or
                        // belongs to a different code.
                        if((Actions.UAct_ItemData.Active && Actions.UAct_ItemData.Code == NewRc.Code) == false) Actions.UAct_ItemData.FindCodeBumoH(NewRc.Code, NewRc.Bumo, true);

                        if(FromDblPanelHikiMoto == false) {
                            // parthub takes AlwaysShowHikiPnl from whichever known form is the
                            // parent. It stays false in text read/write mode, when there is no
                            // parent, or for any other form.
                            bool parthub = false;
                            if(TextReadWrite == false && TextExtensions.isNotNull(parentForm)) {
                                if(parentForm == InputForm.Current) {
                                    parthub = InputForm.Current.AlwaysShowHikiPnl;
                                } else if(parentForm == InputMainForm.Instance) {
                                    parthub = InputMainForm.Instance.AlwaysShowHikiPnl;
                                } else if(parentForm == InputForm2.Instance) {
                                    parthub = InputForm2.Instance.AlwaysShowHikiPnl;
                                } else if(parentForm == ASingForm.Instance) {
                                    parthub = ASingForm.Instance.AlwaysShowHikiPnl;
                                }
                            }
                            // A failed MakeHActSonota call breaks out before NewAct. A pending
                            // pre-sync outside NorM returns early with nRet true and lErrReturn
                            // false, so the finally block neither cancels nor calls ErrF.Return.
                            if(DMode == TDMode.MinusJitu) {
                                nRet = Actions.MakeHActSonota_Aka(NewRc, ref lHikiotoZoku_Synch_Pre, NewRc, AkaMotoRc, ref lHikiotoZoku_Synch, parthub);
                            } else {
                                    nRet = Actions.MakeHActSonota(Footer, NewRc, true, IkkatuBtnClick, ref lHikiotoZoku_Synch_Pre, OrgRc, NewRc, AkaMotoRc, DMode, ref lHikiotoZoku_Synch, parthub);
                            }
                            if(nRet == false) { break; }
                            if(lHikiotoZoku_Synch_Pre && DMode != TDMode.NorM) { return; }
                            if(TextReadWrite) HikiTochuuAri = lHikiotoZoku_Synch;
                        }


                        // NewAct writes the new record. When UserWhereStr is given outside text
                        // mode, the user registration check reports message 46609 if it returns
                        // true.
                        nRet = this.NewAct(Db, DMode, FromDblPanelHikiMoto);
                        if(TextReadWrite == false && TextExtensions.isNotNull(UserWhereStr)) {
                            if(SharedState.Vocabulary.Tourokucheck_Lib(SQL, UserWhereStr, DMode, Db)){ AppStartup.Err.Exit(TransMsg(46609)); };
                        }
                        break;

                    case 0:
                        dSActData = new ActTable2();
                        // In text mode the stored values are merged into Db for the fields in
                        // TargetList, and NewRc is refreshed. Without FromDblPanelHikiMoto, OrgRc
                        // takes the stored row, which DelAct then removes before the reinsert.
                        if(dSActData.GetSQL(sNowWhere, false)) {
                            if(TextReadWrite) {
                                Database.OrgDataToModiData(dSActData, Db, null, false, true, false, TargetList);
                                SetMentRc(Db, ref NewRc);
                            }

                            if(FromDblPanelHikiMoto) {
                                nRet = true;
                            } else {
                                SetMentRc(dSActData, ref OrgRc);
                                nRet = this.DelAct((DataRowEditor)dSActData, DMode);
                            }


                            if(nRet) {
                                try {
                                    if(FromDblPanelHikiMoto == false) {

                                        // With Rireki and DoKigenFixedOnModi both on, the modified
                                        // record keeps its original GDate.
                                        if(AppStartup.Opt.Rireki && Options.DoKigenFixedOnModi) {
                                            NewRc.GDate = OrgRc.GDate;
                                        }
                                        // A Keiri value of 1 becomes 2 on the reinserted record;
                                        // any other value is kept.
                                        if(NewRc.Keiri == 1) { NewRc.Keiri = 2; }
                                        // The user field list is built before NewRc is inserted.
                                        // Any exception in this block sets nRet to false, so
                                        // NewAct is skipped.
                                        Db.MakeUserFldList(Db);
                                        ((ActTable2)Db).Insert(NewRc, DMode, false, false, false);

                                        if(TextReadWrite == false && TextExtensions.isNotNull(UserWhereStr)) {
                                            if(SharedState.Vocabulary.Tourokucheck_Lib(SQL, UserWhereStr, DMode, Db)){ AppStartup.Err.Exit(TransMsg(46610)); };
                                        }

                                        if(FromDblPanelHikiMoto == false) {

                                            bool parthub = false;
                                            if(TextReadWrite == false && TextExtensions.isNotNull(parentForm)) {
                                                if(parentForm == InputForm.Current) {
                                                    parthub = InputForm.Current.AlwaysShowHikiPnl;
                                                } else if(parentForm == InputMainForm.Instance) {
                                                    parthub = InputMainForm.Instance.AlwaysShowHikiPnl;
                                                } else if(parentForm == InputForm2.Instance) {
                                                    parthub = InputForm2.Instance.AlwaysShowHikiPnl;
                                                } else if(parentForm == ASingForm.Instance) {
                                                    parthub = ASingForm.Instance.AlwaysShowHikiPnl;
                                                }; 
                                            }

                                            nRet = Actions.MakeHActSonota(Footer, NewRc, true, IkkatuBtnClick, ref lHikiotoZoku_Synch_Pre, OrgRc, NewRc, AkaMotoRc, DMode, ref lHikiotoZoku_Synch, parthub);
                                            if(lHikiotoZoku_Synch_Pre && DMode != TDMode.NorM) { return; }
                                            if(TextReadWrite) HikiTochuuAri = lHikiotoZoku_Synch;
                                        }
                                    }

                                } catch {
                                    nRet = false;
                                }
                                if(nRet == false) { break; }
                                // The reinserted row is posted as a Modi record, whatever DMode
                                // the caller passed.
                                nRet = this.NewAct(Db, TDMode.Modi, FromDblPanelHikiMoto);
                            }
                        } else {
                            // If the stored row is missing, the report names every key part so the
                            // user can see which row was not found.
                            AppStartup.Err.Exit(TransMsg(30485) + TransMsg(352) + POrder + TransMsg(2) + PEda + TransMsg(29915) + KBan + TransMsg(3) + Bun + " " + TransMsg(395) + Db.Code);
                            nRet = false;
                            break;
                        }

                        break;
                    case 9:
                        ActTable2 db3 = new ActTable2();
                        // Delete first confirms the row through sNowWhere and loads OrgRc from it,
                        // then removes the row found by Db.CurrentWhere().
                        if(db3.GetSQLw(sNowWhere)) {
                            this.SetMentRc(db3, ref OrgRc);

                            dSActData = new ActTable2();
                            dSActData.GetSQL("Select * from " + AppStartup.SActTbl + " where " + Db.CurrentWhere(), false);

                            nRet = this.DelAct((DataRowEditor)dSActData, DMode);
                            if(nRet == false) {
                                break;
                            }
                        } else {
                            
                            AppStartup.Err.Exit(TransMsg(30485) + TransMsg(352) + POrder + TransMsg(2) + PEda + TransMsg(29915) + KBan + TransMsg(3) + Bun + " " + TransMsg(395) + Db.Code);
                            nRet = false;
                            break;
                        }
                        break;
                }
                // Every path that leaves the switch sets lErrReturn, so ErrF.Return runs in those
                // cases as well as after the early error returns.
                lErrReturn = true;
            } finally {
                NowIn_MentSAct_AExpt = false;
                // When the operation fails, the pending edit on Db is cancelled for every mode
                // except New.
                if(nRet == false) {
                    if(DMode != TDMode.New) {
                        Db.CancelEdit(false);
                    }
                }
                if(lErrReturn) {
                    SharedState.ErrF.Return(null);
                }
            }
        }
    }
}
