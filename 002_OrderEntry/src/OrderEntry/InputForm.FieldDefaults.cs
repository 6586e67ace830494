/*
 * Fills in dependent fields of the detail record MeiSubData after one field, named by FName, is
 * edited. It also saves or deletes that record through Context, lists source rows with an open
 * balance for the selected HaData item, and loads a data row into a TSActRc. AExpt_SetDefField
 * runs its steps in a fixed order: key numbering, item and Bumo defaults, work and vendor data,
 * price and tax, then derived amounts. Unless it returns early, it ends by copying MeiSubData into
 * the static InputForm.InputingSActRc. That static record is the state shared between calls: the
 * next edit compares against it to detect unchanged CODE or KBAN values and changed keys, rates or
 * vendors. TourokuProc clears Context.OrgRc after a save from the current form, and in Modi mode
 * AExpt_SetDefField reloads InputingSActRc from OrgRc whenever their keys differ.
 */
namespace OrderEntry {
    using System;
    using WeifenLuo.WinFormsUI.Docking;
    using System.Windows.Forms;
    using AlneNix;

    public partial class InputForm : DataEntryForm {
        // Methods
        protected void AExpt_SetDefField(string FName, string dVal) {
            // Applies the defaults that follow from editing field FName. Each block below is gated
            // on FName and on the mode flags, and later blocks read values that earlier blocks
            // wrote, so moving a block changes the results.
            decimal tax;
            bool found;
            bool byAmount;
            string vendor = "";
            string vendorKey = "";
            string hokan = "";
            string itemCode = "";
            string vCode = "";
            decimal price;
            // jitu0 and jitu are captured in the pricing block and reused by the amount-based tax
            // recalculation near the end, so they must outlive that block.
            decimal jitu0 = default(decimal);
            decimal jitu = default(decimal);
            // Set when the slip check finds no slip row for the item; it clears POrder, and at the
            // very end it triggers the PlaceField button so the user can choose again.
            bool slipMissing = false;
            // Turns false only when the user declines the re-fetched unit price. The price-based
            // Tax is then not applied, and tax is recomputed from the amount after
            // GakuPriceTimeRendouSet instead.
            bool priceAccepted = true;
            if ((this.SelectedDMode == TDMode.Modi)) {
                // When the record being modified (Context.OrgRc) has a different POrder, PEda, Bun
                // or KBan than the stored record, the stored record is replaced. The change checks
                // below then compare against the record actually being modified.
                if (((InputForm.InputingSActRc.POrder != this.Context.OrgRc.POrder)
                            || (InputForm.InputingSActRc.PEda != this.Context.OrgRc.PEda))
                            || ((InputForm.InputingSActRc.Bun != this.Context.OrgRc.Bun)
                            || (InputForm.InputingSActRc.KBan != this.Context.OrgRc.KBan))) {
                    InputForm.InputingSActRc = this.Context.OrgRc;
                }
            }

            // Re-entering the same Code or KBan as the stored record changes nothing. The method
            // returns before any default is recalculated and before the stored record is
            // refreshed.
            if (((FName == "CODE") && (InputForm.InputingSActRc.Code == this.MeiSubData.Code))
                        || ((FName == "KBAN") && (InputForm.InputingSActRc.KBan == this.MeiSubData.BatchNumber))) {
                return;
            }

            if (this.SelectedDMode != TDMode.Modi) {
                // New Portion number = highest BUN below AkaDefBun for the same POrder and PEda,
                // plus 1. For example, with existing BUN 1 and 3 and AkaDefBun 500, Portion
                // becomes 4. Class "B" is excluded here because its Bun selects a source row
                // instead (see the BUN rule below).
                if ((FName == "PORDER") && (this.MeiSubData.AccountClass != "B")) {
                    this.MeiSubData.Portion = (this.SqlHelper.GetInt("SELECT MAX(BUN) FROM " + AppStartup.SActTbl + " WHERE PORDER=" + this.SqlHelper.MojiIns(this.MeiSubData.POrder) + " and PEDA=" + this.UiMessages.ConvS(this.MeiSubData.ProcessBranch, false)
                                            + " and BUN<" + this.SystemSettings.AkaDefBun.ToString())
                                + 1);
                }

                // Same renumbering when the branch number changes, but only if IncrementEda is on
                // and the Character form of AccountClass is "T" or "Z".
                if ((FName == "PEDA")
                            && (this.SystemSettings.IncrementEda && TextExtensions.In(this.UiMessages.Character(this.MeiSubData.AccountClass), new string[] {
                            "T",
                            "Z"
                        }))) {
                    this.MeiSubData.Portion = (this.SqlHelper.GetInt("SELECT MAX(BUN) FROM " + AppStartup.SActTbl + " WHERE PORDER=" + this.SqlHelper.MojiIns(this.MeiSubData.POrder) + " and PEDA=" + this.UiMessages.ConvS(this.MeiSubData.ProcessBranch, false)
                                            + " and BUN<" + this.SystemSettings.AkaDefBun.ToString())
                                + 1);
                }

                if ((FName == "BUN") && (this.MeiSubData.AccountClass == "B")) {
                    ActTable2 sourceAct = new ActTable2();
                    // For class "B", the edited Portion points back to a source act at Portion -
                    // BDefBun under the same POrder, PEda and KBan. For example, Portion 1005 with
                    // BDefBun 1000 looks up Bun 5, and its Code and Hokan are copied when that row
                    // exists.
                    if (sourceAct.FindPOrderEdaKBanBun(this.MeiSubData.POrder, this.MeiSubData.ProcessBranch, this.MeiSubData.BatchNumber, (this.MeiSubData.Portion - this.SystemSettings.BDefBun))) {
                        this.MeiSubData.Code = sourceAct.Code;
                        this.MeiSubData.Hokan = sourceAct.Hokan;
                    }
                }
            }

            if ((FName == "CODE") || (FName == "AKUBU")) {
                // Bumo is re-derived from the item's main Bumo when it is empty, when MEACode or
                // its Tag is absent, or when the Tag holds a different code. Re-entering the code
                // whose Bumo was already derived keeps a Bumo the user picked by hand.
                if (TextExtensions.isNullBumo(this.MeiSubData.Bumo) || TextExtensions.isNull(this.MEACode) || TextExtensions.isNull(this.MEACode.Tag) || (this.MEACode.Tag.ToString() != this.MeiSubData.Code)) {
                    this.MeiSubData.Bumo = this.SqlHelper.GetMainBumo(this.MeiSubData.Code);
                }

                // The Tag remembers which Code the current Bumo belongs to, for the check above on
                // the next call.
                this.MEACode.Tag = this.MeiSubData.Code;
                // Every item-based default in this block needs UAct_ItemData loaded for Code and
                // Bumo. If the lookup fails, the block is skipped and the fields keep their
                // values.
                if (this.UserAccess.UAct_ItemData.FindCodeBumoH(this.MeiSubData.Code, this.MeiSubData.Bumo, false)) {
                    if ((FName == "CODE") && (this.SelectedDMode != TDMode.Modi)) {
                        // The item master flags are copied only in confirm mode; otherwise
                        // DoSeiban keeps its earlier value, and that value still drives the button
                        // below.
                        if (this.IsConfirmMode) {
                            this.MeiSubData.DoSeiban = this.UserAccess.UAct_ItemData.DoSeiban;
                            this.MeiSubData.DoRirekiKo = this.UserAccess.UAct_ItemData.DoRirekiKo;
                            this.MeiSubData.DoRirekiOya = this.UserAccess.UAct_ItemData.DoRirekiOya;
                            this.MeiSubData.LotCount = this.UserAccess.UAct_ItemData.LotCount;
                        }

                        this.SetMeisaiPOrderBtn(this.MeiSubData.DoSeiban);
                        // For class "G" items whose DoSeiban is in fbs_SeibanSet, the slip table
                        // must hold a row with this POrder, PEda, KBan and Code. If it doesn't,
                        // POrder and ProcessBranch are cleared and slipMissing is raised.
                        if ((TextExtensions.In(this.MeiSubData.DoSeiban, AppGlobals.fbs_SeibanSet) && (this.MeiSubData.AccountClass == "G"))) {
                            slipMissing = TextExtensions.isNull(this.SqlHelper.GetStr("Select PORDER from " + AppStartup.SlipTbl + " where " + this.SqlHelper.MakePOrderEKStr(this.MeiSubData.POrder, this.MeiSubData.ProcessBranch, this.MeiSubData.BatchNumber, "") + " and CODE=" + this.SqlHelper.MojiIns(this.MeiSubData.Code)));
                            if (slipMissing) {
                                this.MeiSubData.POrder = "";
                                this.MeiSubData.ProcessBranch = 0;
                            }
                        }

                        this.AKUBUSet(this.UserAccess.UAct_ItemData.Code, this.UserAccess.UAct_ItemData.Bumo, this.MeiSubData.AccountClass2);
                        // Vendor is cleared so that a later step refills it: from the item in
                        // confirm mode, from Bumo, or from the work lookup.
                        this.MeiSubData.Vendor = "";
                        // Rates fall back to 1.0 only when the code really differs from the stored
                        // record. Editing other fields keeps the loaded rates.
                        if (this.MeiSubData.Code != InputForm.InputingSActRc.Code) {
                            this.MeiSubData.Rate = 1.0m;
                            this.MeiSubData.CRate = 1.0m;
                        }

                        if (this.IsConfirmMode) {
                            this.MeiSubData.Vendor = this.UserAccess.UAct_ItemData.Vendor;
                            if (!this.IsEditableRecord()) {
                                this.MeiSubData.VCode = "";
                            }

                            this.MeiSubData.Note = this.UserAccess.UAct_ItemData.Note;
                        }

                        bool skipHokan = false;
                        // This condition holds in confirm mode, or outside it when BatchNumber
                        // equals LastProc.
                        if (this.IsConfirmMode || (!this.IsConfirmMode && (this.MeiSubData.BatchNumber == AppGlobals.LastProc))) {
                            // Class "D" opens the item selection through the MEACode button unless
                            // SItemForm is already showing, and in that case the Hokan default
                            // below is skipped.
                            if (this.MeiSubData.AccountClass == "D") {
                                if (!((SItemForm.Instance != null) && SItemForm.Instance.Visible)) {
                                    this.MEACode.On_btn0_Click(null, new EventArgs());
                                }

                                skipHokan = true;
                            }
                        }

                        // MCAHokanSet fills the Hokan combo first. With exactly one entry, Hokan
                        // comes from UAct_ZaikData; otherwise the item's Hokan is used only if the
                        // combo lists it, else Hokan stays unchanged.
                        if (!skipHokan && this.IsConfirmMode) {
                            this.MCAHokanSet(this.MeiSubData.Code);
                            if (this.DropCombo.EditDbCmb0.Items.Count == 1) {
                                this.MeiSubData.Hokan = this.UserAccess.UAct_ZaikData.Hokan;
                            } else if (this.DropCombo.EditDbCmb0.Items.IndexOf(this.UserAccess.UAct_ItemData.Hokan) != -1) {
                                this.MeiSubData.Hokan = this.UserAccess.UAct_ItemData.Hokan;
                            }
                        }

                        // Portion is renumbered again, this time also filtered by KBan. For
                        // example, if rows with this POrder, PEda and KBan 2 have BUN 1 and 2,
                        // Portion becomes 3 even when other KBan values use higher BUN numbers.
                        this.MeiSubData.Portion = (this.SqlHelper.GetInt("SELECT MAX(BUN) FROM " + AppStartup.SActTbl + " WHERE PORDER=" + this.SqlHelper.MojiIns(this.MeiSubData.POrder) + " and PEDA=" + this.UiMessages.ConvS(this.MeiSubData.ProcessBranch, false)
                                                + " and KBAN=" + this.UiMessages.ConvS(this.MeiSubData.BatchNumber, false)
                                                + " and BUN<" + this.SystemSettings.AkaDefBun.ToString())
                                    + 1);
                    }

                    // Runs for both CODE and AKUBU and in every mode. GDate is FDate plus the
                    // item's Kigen through CalcYYMMDD, for KigenKubu values in KigenAutoCalcSet;
                    // in modification it happens only while DoKigenFixedOnModi is off.
                    if (this.IsConfirmMode) {
                        if (TextExtensions.In(this.UserAccess.UAct_ItemData.KigenKubu, AppGlobals.KigenAutoCalcSet)) {
                            if ((this.SelectedDMode == TDMode.New) || !this.SystemSettings.DoKigenFixedOnModi) {
                                this.MeiSubData.GDate = this.UiMessages.CalcYYMMDD(this.MeiSubData.FDate, this.UserAccess.UAct_ItemData.Kigen, "");
                            }
                        }
                    }
                }

                if (FName == "CODE") {
                    if (this.MeiSubData.BatchNumber == 0) {
                        // With no batch, ATime and ADTime come from JikaData keyed on Code, Bumo
                        // and SubData.WCode. This happens only for classes other than "B" and "U",
                        // and only when IsKeyChanged reports a key change against the stored
                        // record.
                        if (((this.MeiSubData.AccountClass != "B") && (this.MeiSubData.AccountClass != "U")) && (this.JikaData.FindJika(this.MeiSubData.Code, this.MeiSubData.Bumo, this.SubData.WCode) && this.IsKeyChanged(InputForm.InputingSActRc, this.MeiSubData))) {
                            this.MeiSubData.ATime = this.JikaData.STime;
                            this.MeiSubData.ADTime = this.JikaData.DTime;
                        }

                        // An empty Vendor falls back to Bumo. For BatchNumber 0 the exchange rate
                        // is then reloaded, because it depends on the vendor.
                        if (TextExtensions.isNullBumo(this.MeiSubData.Vendor)) {
                            this.MeiSubData.Vendor = this.MeiSubData.Bumo;
                        }

                        this.LoadExchangeRate();
                    } else if (((this.MeiSubData.BatchNumber > 0) && TextExtensions.isNullBumo(this.MeiSubData.Vendor))) {
                        this.MeiSubData.Vendor = this.MeiSubData.Bumo;
                    }
                }
            }

            if ((FName == "CODE") || (FName == "KBAN")) {
                if (this.MeiSubData.BatchNumber > 0) {
                    DataRowEditor workData = new DataRowEditor();
                    string bumoFilter = "";
                    if (TextExtensions.isNotNull(this.MeiSubData.Bumo)) {
                        bumoFilter = (" and i.BUMO=" + AppStartup.LedgerDb.MojiIns(this.MeiSubData.Bumo));
                    }

                    // For a batch, WCode, Vendor and Himoku come from a join: the item with a
                    // non-null JCODE, then the KOUT row with that JCODE and this KBAN, then the
                    // WORK row with that WCODE. If no row matches, the three fields keep their
                    // values.
                    if (workData.GetSQL("select k.WCODE,w.VENDOR,w.HIMOKU from " + AppStartup.ItemTbl + " i," + AppStartup.KoutTbl + " k," + AppStartup.WorkTbl + " w where i.CODE=" + AppStartup.LedgerDb.MojiIns(this.MeiSubData.Code) + " and " + AppStartup.LedgerDb.IsNotNull("i.JCODE", false) + bumoFilter + " and i.JCODE=k.JCODE and k.KBAN=" + this.MeiSubData.BatchNumber.ToString() + " and k.WCODE=w.WCODE", false, null)) {
                        this.MeiSubData.WCode = workData.WCode;
                        this.MeiSubData.Vendor = workData.Vendor;
                        this.MeiSubData.Himoku = workData.Himoku;
                    }
                } else {
                    // A KBAN edit does not pass the item lookup above, so UAct_ItemData is
                    // reloaded here before its Vendor and Himoku are read.
                    if (FName == "KBAN") {
                        this.UserAccess.UAct_ItemData.FindCodeBumoH(this.MeiSubData.Code, this.MeiSubData.Bumo, false);
                    }

                    // Without a batch, WCode is set to the literal "NONE", and Vendor and Himoku
                    // come from the item master.
                    this.MeiSubData.WCode = "NONE";
                    this.MeiSubData.Vendor = this.UserAccess.UAct_ItemData.Vendor;
                    this.MeiSubData.Himoku = this.UserAccess.UAct_ItemData.Himoku;
                }
            }

            if (this.MeiSubData.BatchNumber > 0) {
                if ((FName == "CODE") || (FName == "VENDOR")) {
                    // For batched rows, the times are keyed on Vendor and WCode. Unbatched CODE
                    // edits use Bumo and SubData.WCode instead (see above).
                    if (this.JikaData.FindJika(this.MeiSubData.Code, this.MeiSubData.Vendor, this.MeiSubData.WCode)) {
                        this.MeiSubData.ATime = this.JikaData.STime;
                        this.MeiSubData.ADTime = this.JikaData.DTime;
                    }
                }
            }

            // A Bumo change outside Modi makes Bumo the vendor of a batched row and, in confirm
            // mode, reloads Hokan and Note from the item record for the new Bumo.
            if ((FName == "BUMO") && (this.MeiSubData.Bumo != InputForm.InputingSActRc.Bumo) && (this.SelectedDMode != TDMode.Modi)) {
                if (this.MeiSubData.BatchNumber > 0) {
                    this.MeiSubData.Vendor = this.MeiSubData.Bumo;
                }

                if (this.IsConfirmMode && this.UserAccess.UAct_ItemData.FindCodeBumoH(this.MeiSubData.Code, this.MeiSubData.Bumo, false)) {
                    this.MeiSubData.Hokan = this.UserAccess.UAct_ItemData.Hokan;
                    this.MeiSubData.Note = this.UserAccess.UAct_ItemData.Note;
                }
            }

            // A changed vendor invalidates the vendor code and the exchange rate, so both are
            // reset here before pricing runs.
            if ((this.IsConfirmMode && (FName == "VENDOR")) && (InputForm.InputingSActRc.Vendor != this.MeiSubData.Vendor)) {
                this.MeiSubData.VCode = "";
                this.LoadExchangeRate();
            }

            if (this.IsConfirmMode) {
                if ((FName == "CODE") || (FName == "HOKAN") || (FName == "AKUBU")) {
                    // Classes "B" and "U" take APrice from ATUMIPRICE in the Zaik table for Code
                    // and Hokan. These classes are left out of the price lookup below.
                    if ((this.MeiSubData.AccountClass == "B") || (this.MeiSubData.AccountClass == "U")) {
                        this.MeiSubData.APrice = this.SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + this.SqlHelper.MojiIns(this.MeiSubData.Code) + " and HOKAN=" + this.SqlHelper.MojiIns(this.MeiSubData.Hokan));
                    }
                }
            }

            if (((((((((((FName == "CODE") || (FName == "VCODE")) || (FName == "VENDOR")) || (FName == "FDATE")) || (FName == "JITU")) || (FName == "JITU0")) || (FName == "FURYOUVOL"))
                            || (FName == "KBAN")) || (FName == "KBUMO")) || (FName == "APRICE")) || (FName == "KOUNYUUGAKU")) {
                // A confirm-mode vendor edit whose vendor has GetGku == 1 only refreshes the times
                // (when the key changed), and the unit price is not looked up again.
                if ((this.IsConfirmMode && (FName == "VENDOR")) && (TextExtensions.isNotNullBumo(this.MeiSubData.Vendor) && (this.SqlHelper.GetGku(this.MeiSubData.Vendor, true) == 1))) {
                    if (this.IsKeyChanged(InputForm.InputingSActRc, this.MeiSubData) && this.JikaData.FindJika(this.MeiSubData.Code, this.MeiSubData.Vendor, this.SubData.WCode)) {
                        this.MeiSubData.ATime = this.JikaData.STime;
                        this.MeiSubData.ADTime = this.JikaData.DTime;
                    }
                } else if (this.MeiSubData.AccountClass != "B" && this.MeiSubData.AccountClass != "U") {
                    // Pricing needs at least a Code or a VCode; with neither, APrice and Tax stay
                    // as they are.
                    if (TextExtensions.isNotNull(this.MeiSubData.Code) || TextExtensions.isNotNull(this.MeiSubData.VCode)) {
                        itemCode = this.MeiSubData.Code;
                        jitu0 = this.MeiSubData.OriginalUnitPrice;
                        jitu = this.MeiSubData.UnitPrice;
                        price = 0.0m;
                        tax = 0.0m;
                        vendor = this.MeiSubData.Vendor;
                        vCode = this.MeiSubData.VCode;
                        // byAmount selects amount-driven tax, when the amount or price was typed,
                        // in MinusJitu mode or for an editable record. Otherwise a unit price
                        // lookup by vendor and vendor code runs.
                        byAmount = FName == "APRICE"
                            || FName == "KOUNYUUGAKU"
                            || this.SelectedDMode == TDMode.MinusJitu
                            || this.IsEditableRecord();
                        if (byAmount) {
                            // Class "A" passes the negated value to the tax calculation. For
                            // example, OriginalUnitPrice 10 is sent as -10.
                            if (this.MeiSubData.AccountClass == "A") {
                                jitu0 = -jitu0;
                            }

                            // GakuPriceTimeRendouSet recalculates the linked values before tax is
                            // taken from the amount. A KOUNYUUGAKU edit skips it here and reaches
                            // it in the derived-value block at the end of the method.
                            if (FName != "KOUNYUUGAKU") {
                                this.GakuPriceTimeRendouSet(FName);
                            }

                            found = this.SqlHelper.GetTaxByGaku(itemCode, this.SubData.BatchNumber, this.MeiSubData.Bumo, 0.0m, vendor, vendorKey, vCode, hokan, this.MeiSubData.FDate, this.MeiSubData.FDate, jitu0, 0, out tax, TUseVCodeMode.cNoUseVCode, this.MeiSubData.KounyuuGaku, this.includeTax);
                        } else {
                            // The item record is loaded into HyoujiItemD. Its LevelJ chooses
                            // whether UnitPrice (LevelJ 1) or OriginalUnitPrice is passed to the
                            // lookup. itemCode, vendor, vCode and hokan are ref arguments and may
                            // come back changed.
                            this.SqlHelper.GetItemRc(this.MeiSubData.Code, this.MeiSubData.Bumo, ref this.SqlHelper.HyoujiItemD, "", true);
                            if (this.SqlHelper.HyoujiItemD.LevelJ == 1) {
                                found = this.SqlHelper.GetVendorVCodeTanka(ref itemCode, this.SubData.BatchNumber, this.MeiSubData.Bumo, out price, ref vendor, vendorKey, ref vCode, ref hokan, this.MeiSubData.FDate, this.MeiSubData.FDate, jitu, 0, out tax, TUseVCodeMode.cUseVCode, true, this.includeTax);
                            } else {
                                found = this.SqlHelper.GetVendorVCodeTanka(ref itemCode, this.SubData.BatchNumber, this.MeiSubData.Bumo, out price, ref vendor, vendorKey, ref vCode, ref hokan, this.MeiSubData.FDate, this.MeiSubData.FDate, jitu0, 0, out tax, TUseVCodeMode.cUseVCode, true, this.includeTax);
                            }
                        }

                        if (found) {
                            if (!byAmount) {
                                // The vendor, vendor code and Hokan from the lookup are written
                                // back only in confirm mode. Hokan is written only when not empty,
                                // and Code only when the record had none.
                                if (this.IsConfirmMode) {
                                    this.MeiSubData.Vendor = vendor;
                                }

                                if (this.IsConfirmMode) {
                                    this.MeiSubData.VCode = vCode;
                                    if (TextExtensions.isNotNullBumo(hokan)) {
                                        this.MeiSubData.Hokan = hokan;
                                    }

                                    if (TextExtensions.isNull(this.MeiSubData.Code)) {
                                        this.MeiSubData.Code = itemCode;
                                    }
                                }

                                // The new price replaces APrice without asking in text read/write
                                // mode, on a CODE edit, when it equals APrice, or when
                                // DoMsgForReTakeTank is off. Otherwise the dialog shows the old
                                // and new price, and a refusal keeps the old APrice and clears
                                // priceAccepted.
                                if (AppGlobals.TextReadWrite || (FName == "CODE") || (this.MeiSubData.APrice == price) || !this.SystemSettings.DoMsgForReTakeTank
                                            || this.UiMessages.MsgDlg(MessageTranslator.TransMsg(43116) + "\r\n" + MessageTranslator.TransMsg(43117) + "\r\n\r\n" + MessageTranslator.TransMsg(43118) + this.MeiSubData.APrice.ToString()
                                                    + "\r\n" + MessageTranslator.TransMsg(43119) + price.ToString(), null)) {
                                    this.MeiSubData.APrice = price;
                                } else {
                                    priceAccepted = false;
                                }
                            }

                            // Lookup tax is applied only with the amount path or an accepted
                            // price. A refused price keeps the old Tax until the amount-based
                            // recalculation near the end.
                            if (byAmount || priceAccepted) {
                                this.MeiSubData.Tax = tax;
                            }
                        } else {
                            if (!byAmount) {
                                // A failed lookup zeroes APrice, KounyuuGaku and Tax under the
                                // same kind of conditions. The silent case also needs
                                // TankaCheckForTourokuSlip to differ from 2; otherwise the user is
                                // asked. price here is the value the failed lookup returned.
                                if (AppGlobals.TextReadWrite || (FName == "CODE") || (this.MeiSubData.APrice == price)
                                            || ((!this.SystemSettings.DoMsgForReTakeTank && (this.SystemSettings.TankaCheckForTourokuSlip != 2))
                                                || this.UiMessages.MsgDlg(MessageTranslator.TransMsg(43120) + "\r\n\r\n" + MessageTranslator.TransMsg(43118) + this.MeiSubData.APrice.ToString(), null))) {
                                    this.MeiSubData.APrice = 0.0m;
                                    this.MeiSubData.KounyuuGaku = 0.0m;
                                    this.MeiSubData.Tax = 0.0m;
                                }
                            }

                            // A remaining non-zero amount keeps the tax the lookup returned even
                            // though the lookup failed.
                            if (this.MeiSubData.KounyuuGaku != 0.0m) {
                                this.MeiSubData.Tax = tax;
                            }
                        }
                    }
                }

                // Outside confirm mode, times are always refreshed from JikaData for these fields,
                // and the exchange rate follows CODE and VENDOR edits.
                if (!this.IsConfirmMode) {
                    if (this.JikaData.FindJika(this.MeiSubData.Code, this.MeiSubData.Vendor, this.MeiSubData.WCode)) {
                        this.MeiSubData.ATime = this.JikaData.STime;
                        this.MeiSubData.ADTime = this.JikaData.DTime;
                    }

                    if ((FName == "CODE") || (FName == "VENDOR")) {
                        this.LoadExchangeRate();
                    }
                }
            }

            if (FName == "FDATE") {
                // A new FDate recalculates GDate under the same Kigen rules as a code change, but
                // only with the Rireki option on, in confirm mode, with both Code and FDate
                // present and the item found.
                if ((((((AppStartup.Opt.Rireki && this.IsConfirmMode)
                                && TextExtensions.isNotNull(this.MeiSubData.Code))
                                && TextExtensions.isNotNull(this.MeiSubData.FDate))
                                && this.UserAccess.UAct_ItemData.FindCodeBumoH(this.MeiSubData.Code, this.MeiSubData.Bumo, false))
                                && TextExtensions.In(this.UserAccess.UAct_ItemData.KigenKubu, AppGlobals.KigenAutoCalcSet))) {
                    if ((this.SelectedDMode == TDMode.New) || !this.SystemSettings.DoKigenFixedOnModi) {
                        this.MeiSubData.GDate = this.UiMessages.CalcYYMMDD(this.MeiSubData.FDate, this.UserAccess.UAct_ItemData.Kigen, "");
                    }
                }

                if ((this.SelectedDMode == TDMode.New) || ((this.SelectedDMode == TDMode.Modi) && this.SystemSettings.GetCRateForSAct)) {
                    // The exchange rate is reloaded for a new date in New mode, or in Modi when
                    // GetCRateForSAct is on. A CRATE value held in FieldValueStore takes
                    // precedence, so the reload is skipped then.
                    if (!FieldValueStore.FVList.ContainsKey("CRATE")) {
                        this.LoadExchangeRate();
                    }
                }
            }

            // These fields feed the linked amount, price and time values. APRICE counts only for
            // classes "B" and "U", whose price comes from stock rather than from the lookup.
            if ((TextExtensions.In(FName, new string[] {
                    "VENDOR",
                    "JITU",
                    "JITU0",
                    "FURYOUVOL",
                    "FDATE",
                    "KOUNYUUGAKU",
                    "ATIME",
                    "ADTIME",
                    "VMTIME"
                }))
                        || (TextExtensions.In(FName, new string[] {
                            "APRICE"
                        })
                            && TextExtensions.In(this.MeiSubData.AccountClass, new string[] {
                            "B",
                            "U"
                        }))) {
                this.GakuPriceTimeRendouSet(FName);
                // After a refused unit price, tax comes from the recalculated amount. It is
                // computed with includeTax forced to true instead of the form's includeTax.
                if (!priceAccepted) {
                    this.SqlHelper.GetTaxByGaku(itemCode, this.SubData.BatchNumber, this.MeiSubData.Bumo, 0.0m, vendor, vendorKey, vCode, hokan, this.MeiSubData.FDate, this.MeiSubData.FDate, jitu0, 0, out tax, TUseVCodeMode.cNoUseVCode, this.MeiSubData.KounyuuGaku, true);
                    this.MeiSubData.Tax = tax;
                }
            }

            // The stored record is refreshed only after all defaults are set. The next call's
            // change checks and early return compare against these values.
            InputForm.InputingSActRc = ActTable2.GetAll(this.MeiSubData, false);
            this.ValidateMeisaiMasters(FName);
            // The PlaceField button is pressed last so that its handler sees the finished record
            // with POrder already cleared.
            if (slipMissing) {
                this.PlaceField.On_btn0_Click(this.PlaceField.EditDbBtn0, new EventArgs());
            }
        }

        /// <summary>
        /// Saves, modifies or deletes the detail record and returns whether Context reported
        /// success. All bookkeeping sits in finally, so the button flag and AExptOK are reset even
        /// when DelAct or NewAct throws; the exception then still reaches the caller and flag stays
        /// false.
        /// </summary>
        public bool TourokuProc(bool DoHikiBtnClick, bool UseRemoteAct) {
            bool aShoriOk = default;
            TSActRc OldData;
            OldData = default(TSActRc);
            bool flag = false;
            try {
                // A remote act counts as success without touching Context. The form-specific
                // footer and last-input updates below are skipped for it.
                if (UseRemoteAct) {
                    flag = true;
                } else if ((this.SelectedDMode == TDMode.Del)) {
                    // The key and values are copied before DelAct, because the footer message
                    // after a deletion is built from this copy.
                    OldData.POrder = this.MeiSubData.POrder;
                    OldData.PEda = this.MeiSubData.ProcessBranch;
                    OldData.Bun = this.MeiSubData.Portion;
                    OldData.KBan = this.MeiSubData.BatchNumber;
                    OldData.Code = this.MeiSubData.Code;
                    OldData.Jitu = this.MeiSubData.UnitPrice;
                    OldData.Jitu0 = this.MeiSubData.OriginalUnitPrice;
                    flag = this.Context.DelAct(this.MeiSubData, TDMode.Del);
                } else if ((this.SelectedDMode == TDMode.Modi)) {
                    flag = this.Context.NewAct(this.MeiSubData, this.SelectedDMode, DoHikiBtnClick);
                } else {
                    // Every mode other than Del and Modi, including New, also saves through
                    // NewAct.
                    flag = this.Context.NewAct(this.MeiSubData, this.SelectedDMode, DoHikiBtnClick);
                }
            } finally {
                aShoriOk = flag;
                this.AExptOK = flag;

                // Applies only when this form is InputForm.Current. A New save whose POrder equals
                // GetSetLastOrder(12, MultiSetHandOrder) stores dumLastOrder in both the globals
                // and the settings, and a failure clears the footer. Context.OrgRc is cleared
                // either way, and AExpt_SetDefField reads it in Modi mode.
                if (TextExtensions.In(this, new Form[] { InputForm.Current }) && !UseRemoteAct) {
                    if (flag) {
                        if ((this.SelectedDMode == TDMode.New)
                                    && (this.Context.NewRc.POrder == this.UiMessages.GetSetLastOrder(12, this.SystemSettings.MultiSetHandOrder))) {
                            AppGlobals.LastNumOrderSonota = this.dumLastOrder;
                            this.SystemSettings.LastNumOrderSonota = AppGlobals.LastNumOrderSonota;
                        }
                    } else {
                        this.UiMessages.MsgFClear(Footer);
                    }

                    this.Context.OrgRc.Clear();
                }

                if (flag) {
                    this.SubDh.GetNoRecord();
                    string aTourokuNo;
                    if (this.SelectedDMode == TDMode.Del) {
                        // A deletion from the current form shows POrder/PEda/Bun, and from any
                        // other form also KBan. For example, POrder "A1", PEda 2, Bun 3, KBan 4
                        // gives "A1/2/3" or "A1/2/3/4".
                        if (TextExtensions.In(this, new Form[] { InputForm.Current })) {
                            aTourokuNo = ((OldData.POrder + "/" + OldData.PEda.ToString()) + "/"
                                        + OldData.Bun.ToString());
                        } else {
                            aTourokuNo = ((((OldData.POrder + "/" + OldData.PEda.ToString()) + "/"
                                            + OldData.Bun.ToString()) + "/"
                                            + OldData.KBan.ToString()));
                        }

                        this.UiMessages.MsgF(Footer, (MessageTranslator.TransMsg(405) + aTourokuNo + (MessageTranslator.TransMsg(118) + OldData.Code)
                                        + (MessageTranslator.TransMsg(8752) + this.UiMessages.ConvS(OldData.Jitu, false))
                                        + (MessageTranslator.TransMsg(8753) + this.UiMessages.ConvS(OldData.Jitu0, false))));
                    } else {
                        // Saved records use the same three- or four-part format, chosen by
                        // UseShortFormat and built from Context.NewRc.
                        if (this.UseShortFormat) {
                            aTourokuNo = ((((this.Context.NewRc.POrder + "/" + this.Context.NewRc.PEda.ToString()) + "/"
                                            + this.Context.NewRc.Bun.ToString())));
                        } else {
                            aTourokuNo = ((((((this.Context.NewRc.POrder + "/" + this.Context.NewRc.PEda.ToString()) + "/"
                                                + this.Context.NewRc.Bun.ToString()) + "/"
                                                + this.Context.NewRc.KBan.ToString()))));
                        }

                        this.UiMessages.MsgF(Footer, (MessageTranslator.TransMsg(406) + aTourokuNo + (MessageTranslator.TransMsg(118) + this.Context.NewRc.Code)
                                        + (MessageTranslator.TransMsg(8752) + this.UiMessages.ConvS(this.Context.NewRc.Jitu, false))
                                        + (MessageTranslator.TransMsg(8753) + this.UiMessages.ConvS(this.Context.NewRc.Jitu0, false))));
                        // After a successful save the register button caption is reset for the
                        // mode that stays active.
                        if (this.SelectedDMode == TDMode.New) {
                            BtnTouroku00.Text = MessageTranslator.TransMsg(35);
                        }

                        if (this.SelectedDMode == TDMode.Modi) {
                            BtnTouroku00.Text = MessageTranslator.TransMsg(408);
                        }
                    }
                }

                if (flag && (this.SelectedDMode == TDMode.New)) {
                    this.LastInputFDate = this.Context.NewRc.FDate;
                }

                if ((flag && (this.SelectedDMode != TDMode.Del)) && !UseRemoteAct) {
                    // The last input is stored in the order POrder,PEda,KBan,Bun, unlike the
                    // footer. For example, the same record gives "A1,2,4,3".
                    this.SessionState.LastInputData = (((((this.Context.NewRc.POrder + ",") + this.Context.NewRc.PEda.ToString()) + ",") + this.Context.NewRc.KBan.ToString()) + ","
                                + this.Context.NewRc.Bun.ToString());
                }

                // Reset on every outcome, success, failure or exception, because it sits in
                // finally.
                this.TourokuBtnClick = false;
            }

            return aShoriOk;
        }

        /// <summary>
        /// Builds one query over SActTbl and PActTbl rows for the HaData item with DORIREKIKO=1 and
        /// a positive remaining balance, sorted by GDATE, FDATE, FTIME, and loads the result into
        /// an ActTable2.
        /// </summary>
        public void GridHikiMotoCellClick() {
            string sql;
            string akaVol;
            string fromDate;
            string gdateFilter = "";
            // The GDATE filter applies only when HaData.DoRirekiKo is 1. It starts from the hiki
            // row's NDATE and switches to MeiSubData.FDate when the active detail has the same
            // POrder, ProcessBranch and Portion and a non-empty FDate.
            if (this.HaData.DoRirekiKo == 1) {
                fromDate = this.SqlHelper.GetStr("Select NDATE from " + AppStartup.HikiTbl + " where HID=" + this.HaData.HID.ToString());
                if (this.MeiSubData.Active && (this.MeiSubData.POrder == this.HaData.POrder) && (this.MeiSubData.ProcessBranch == this.HaData.ProcessBranch) && (this.MeiSubData.Portion == this.HaData.Portion) && TextExtensions.isNotNull(this.MeiSubData.FDate)) {
                    fromDate = this.MeiSubData.FDate;
                }

                // Rows without GDATE are kept next to those on or after the start date.
                gdateFilter = " and ((GDATE>=" + this.SqlHelper.MojiIns(fromDate) + ")or" + this.SqlHelper.IsNull("GDATE", false)
                                + ")";
            }

            // Correlated subquery per SAct row, wrapped by NullFunc0. It takes the negated JITU0
            // of the row with the same POrder and PEda and BUN raised by AkaDefBun. For example,
            // BUN 3 with AkaDefBun 9000 reads BUN 9003; JITU0 -5 there gives 5.
            akaVol = this.SqlHelper.NullFunc0("(select -a.JITU0 from " + AppStartup.SActTbl + " a where a.PORDER=" + AppStartup.SActTbl
                            + ".PORDER and " + AppStartup.SActTbl
                            + ".PEDA=a.PEDA and a.BUN=" + AppStartup.SActTbl
                            + ".BUN+" + this.SystemSettings.AkaDefBun.ToString() + ")");
            // ZAN is JITU0 - TUVOL - KARIUVOL - AKAVOL. For example, 100 - 30 - 10 - 5 = 55, and
            // that row is kept. Only SAct rows go through the two kubu filters. PAct rows get
            // constant FTIME, AKUBU, HVOL and AKAVOL so the columns of both selects line up, and
            // FROMPS marks which table a row came from.
            sql = this.SqlHelper.MakeUnionSQLStr("Union", new string[] {
                    "(Select PORDER,PEDA,BUN,CODE,FDATE,FTIME,LOTNAME,AKUBU,JITU0,TUVOL,KARIUVOL,HVOL," + akaVol + " as AKAVOL,JITU0-TUVOL-KARIUVOL-" + akaVol + " as ZAN," + this.SqlHelper.MojiIns_Cast("S") + " as FROMPS,GDATE From " + AppStartup.SActTbl + " Where CODE=" + this.SqlHelper.MojiIns(this.HaData.Code) + " and DORIREKIKO=1 and JITU0-TUVOL-KARIUVOL-" + akaVol + ">0 " + this.SqlHelper.AndPlus(this.SqlHelper.MakeKubu(this.SystemSettings.SikaJituKubu, "")) + this.SqlHelper.AndPlus(this.SqlHelper.MakeNotKubuHojyo(this.SystemSettings.SikaJituKubuHojyo, ""))
                            + gdateFilter + ")",
                    "(Select PORDER,PEDA,BUN,CODE,FDATE," + this.SqlHelper.MojiIns_Cast("000") + " as FTIME,LOTNAME," + this.SqlHelper.MojiIns_Cast("") + " as AKUBU,JITU0,TUVOL,KARIUVOL,0 as HVOL,0 as AKAVOL,JITU0-TUVOL-KARIUVOL as ZAN," + this.SqlHelper.MojiIns_Cast("P") + " as FROMPS,GDATE From " + AppStartup.PActTbl + " Where CODE=" + this.SqlHelper.MojiIns(this.HaData.Code) + " and JITU0-TUVOL-KARIUVOL>0 and DORIREKIKO=1" + gdateFilter + ")"
                }, " Order by GDATE asc,FDATE asc,FTIME asc");
            // The query result is loaded into this local table.
            ActTable2 historyActs = new ActTable2();
            historyActs.GetSQL(sql, false, null);
        }

        /// <summary>
        /// Copies the data row into the caller's record through ActTable2.GetAll and refreshes the
        /// register button caption for the current BarMode.
        /// </summary>
        public void SetMentRc(DataRowEditor Data, ref TSActRc MRc) {
            MRc = ActTable2.GetAll(Data, false);
            ClickInvoker.BtnCaptionSet(BarMode, BtnTouroku00);
        }
    }
}
