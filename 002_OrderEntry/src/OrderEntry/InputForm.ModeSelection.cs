/*
 * Builds the SQL filters for the main and sub data houses, handles mode-button clicks, grid clicks
 * and key presses, applies read-only rules to the detail fields, and runs registration. A click or
 * Up/Down key on the main grid goes through HandleMainSelectionChanged. That method links the sub
 * grid to the selected row's order, branch and batch number, reloads it, and in New mode prepares
 * a fresh detail record. A selection in the sub grid goes through HandleSubSelectionChanged, which
 * derives InptMode from the row's account classes and rebinds the detail panel. The methods share
 * form state, chiefly SelectedDMode, InptMode, MeiSubData and MasterChecker, so ApplyReadOnlyRules
 * must run again whenever the mode or the record changes. Registration branches on InptMode into
 * the single-row, multi-select or expt paths.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using AlneNix;

namespace OrderEntry {

    public partial class InputForm : DataEntryForm {

        /// <summary>抽出条件を作成します。</summary>
        public override string MakeFilter(DataHouseControl Dh) {
            // The base filter is combined into the result at the end. It also counts as "some
            // criterion present" in the category tests below.
            string WHERE_base = base.MakeFilter(Dh);
            string WHERE_table = "";
            // Only MainDh and SActDh get a table-specific filter; any other data house gets just
            // the base filter.
            if (Dh == MainDh) {
                WHERE_table = BuildMainFilter(Dh);
            } else if (Dh == SActDh) {
                WHERE_table = BuildAKubuFilter(Dh);
            }
            // The category clause below is only added for these two data houses.
            if (Dh == MainDh || Dh == SActDh) {
                string WHERE_add = "";
                // Each of the four category buttons adds its clause only when it is visible and
                // one of these holds: the all button is checked, an extra where string exists, the
                // Do button is checked, its own button is checked, or none of the four is checked
                // but a search, base filter or header filter is active. For example, with only
                // BtnHatu checked and nothing else set, only the SLIP clause is added.
                if (BtnSagyou.Visible) {
                    if (ActiveDh.BtnAll.Checked || ActiveDh.WhereAddStr.isNotNull() ||
                        ActiveDh.BtnDo.Checked || BtnSagyou.Checked ||
                        (!BtnSagyou.Checked && !BtnHatu.Checked && !BtnShikyu.Checked && !BtnGai.Checked && ((ActiveDh.SearchPanel.BtnDo.Checked) || (WHERE_base.isNotNull()) || (ActiveDh.HeaderWhereStr.isNotNull())))) {
                        // Matches rows that pass LedgerDb.NotEqOrNull on h.DOFUKUSUU against 5, or
                        // have s.KBAN>0, and whose c2.DESNAME matches the WORK% LIKE pattern.
                        WHERE_add = " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and c2.DESNAME like " + SqlHelper.MojiIns("WORK%");
                    }
                }
                if (BtnHatu.Visible) {
                    if (ActiveDh.BtnAll.Checked || ActiveDh.WhereAddStr.isNotNull() ||
                        ActiveDh.BtnDo.Checked || BtnHatu.Checked ||
                        (!BtnSagyou.Checked && !BtnHatu.Checked && !BtnShikyu.Checked && !BtnGai.Checked && ((ActiveDh.SearchPanel.BtnDo.Checked) || (WHERE_base.isNotNull()) || (ActiveDh.HeaderWhereStr.isNotNull())))) {
                        // When an earlier category clause exists, it goes through SqlHelper.PlusOr
                        // before this one is appended, so the clauses are chained as alternatives.
                        if (WHERE_add.isNotNull()) {
                            WHERE_add = SqlHelper.PlusOr(WHERE_add);
                        }
                        WHERE_add = WHERE_add + " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and c2.DESNAME like " + SqlHelper.MojiIns("SLIP%");
                    }
                }
                if (BtnShikyu.Visible) {
                    if (ActiveDh.BtnAll.Checked || ActiveDh.WhereAddStr.isNotNull() ||
                        ActiveDh.BtnDo.Checked || BtnShikyu.Checked ||
                        (!BtnSagyou.Checked && !BtnHatu.Checked && !BtnShikyu.Checked && !BtnGai.Checked && ((ActiveDh.SearchPanel.BtnDo.Checked) || (WHERE_base.isNotNull()) || (ActiveDh.HeaderWhereStr.isNotNull())))) {
                        if (WHERE_add.isNotNull()) {
                            WHERE_add = SqlHelper.PlusOr(WHERE_add);
                        }
                        // This clause is the complement of the other three: DOFUKUSUU equal to 5
                        // and KBAN zero, with no DESNAME test.
                        WHERE_add = WHERE_add + " (h.DOFUKUSUU=5 and s.KBAN=0) ";
                    }
                }
                if (BtnGai.Visible) {
                    if (ActiveDh.BtnAll.Checked || ActiveDh.WhereAddStr.isNotNull() ||
                        ActiveDh.BtnDo.Checked || BtnGai.Checked ||
                        (!BtnSagyou.Checked && !BtnHatu.Checked && !BtnShikyu.Checked && !BtnGai.Checked && ((ActiveDh.SearchPanel.BtnDo.Checked) || (WHERE_base.isNotNull()) || (ActiveDh.HeaderWhereStr.isNotNull())))) {
                        if (WHERE_add.isNotNull()) {
                            WHERE_add = SqlHelper.PlusOr(WHERE_add);
                        }
                        WHERE_add = WHERE_add + " (" + AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU", "5") + " or s.KBAN>0)  and c2.DESNAME like " + SqlHelper.MojiIns("GAIC%");
                    }
                }
                if (WHERE_add.isNotNull()) {
                    // The parentheses keep the chained alternatives together as one group. Without
                    // them, the AND with the table filter would bind only to the first or last
                    // alternative.
                    WHERE_add = "( " + WHERE_add + " )";
                    // BetweenAnd joins the table filter and the category group.
                    WHERE_table = SqlHelper.BetweenAnd(WHERE_table, WHERE_add);
                }
            }
            // The final filter is the table part ANDed with the base part. For data houses other
            // than MainDh and SActDh, the table part is the empty string.
            return SqlHelper.BetweenAnd(WHERE_table, WHERE_base);
        }

        /// <summary>
        /// Recomputes the states of both aKubu button groups before the base handler runs.
        /// Read-only rules are applied after it, so they see the SelectedDMode the base handler
        /// leaves.
        /// </summary>
        public override void DModeSentakuBtn_Click(object sender, EventArgs e) {
            ClickInvoker.ZokuseiSet(aKubuGroupPrimary);
            ClickInvoker.ZokuseiSet(aKubuGroupSecondary);
            base.DModeSentakuBtn_Click(sender, e);
            ApplyReadOnlyRules();
            BtnTouroku00.ForeColor = Color.Maroon;

            // Clears the detail record so the new mode starts with no record loaded.
            SubDh.GetNoRecord();
            // Registration is allowed only when the clicked mode button ends up checked and the
            // form is not read-only. The sender must be a MacroButton, or the cast throws.
            BtnTouroku00.Enabled = ((MacroButton)sender).Checked && !ThisReadOnly;
            Redisplay(0);
            // In Modi or Del mode, when the sub grid is not linked to a main row and holds no
            // records, it is filled with its own search data so there is something to edit or
            // delete.
            if (SelectedDMode.In(TDMode.Modi, TDMode.Del) && SActDh.LinkSQL.isNull() && SActDh.Database.RecordCount == 0) {
                //実績部分表示
                SActDh.GetSiboriData(true);
            }
            // The Add button is only available for New in the expt input modes.
            BtnAdd00.Enabled = (SelectedDMode == TDMode.New && InptMode.In(InptType.aexpt, InptType.kexpt));

            // The multi-select toggle is switched off and locked in the expt modes;
            // HandleMainSelectionChanged re-enables it.
            if (InptMode.In(InptType.aexpt, InptType.kexpt)) {
                BarMultiSelect.BtnV.Checked = false;
                BarMultiSelect.BtnV.Enabled = false;
            }
        }

        /// <summary>
        /// Restores the register button's caption from message 27 and its maroon color.
        /// </summary>
        private void ResetRegisterButton(object sender, EventArgs e) {
            BtnTouroku00.Text = MessageTranslator.TransMsg(27);
            BtnTouroku00.ForeColor = Color.Maroon;
        }

        /// <summary>実績画面の設定</summary>
        private void ApplyReadOnlyRules() {
            // First locks the whole detail record in Del or MinusJitu mode and unlocks it
            // otherwise. Every per-field call below overrides this, so it must come first.
            SubDh.SetReadOnlyAndColor(((SelectedDMode == TDMode.Del) || (SelectedDMode == TDMode.MinusJitu)));
            // AKUBU and SETTACT are locked in every mode.
            SubDh.SetReadOnlyAndColor("AKUBU", true);
            SubDh.SetReadOnlyAndColor("SETTACT", true);
            if (SystemSettings.UseATAct) {
                SubDh.SetReadOnlyAndColor("ATIME", true);
                SubDh.SetReadOnlyAndColor("ADTIME", true);
                SubDh.SetReadOnlyAndColor("VMTIME", true);
            }
            // In New and Modi mode, BUN is locked. The key fields stay editable only for New in an
            // expt mode. For example, New with ainpt gives ff true, so PORDER through BUMO are
            // locked.
            if (SelectedDMode.In(TDMode.New, TDMode.Modi)) {
                SubDh.SetReadOnlyAndColor("BUN", true);
                bool ff = SelectedDMode != TDMode.New || InptMode.NotIn(InptType.aexpt, InptType.kexpt);
                SubDh.SetReadOnlyAndColor("PORDER", ff);
                SubDh.SetReadOnlyAndColor("PEDA", ff);
                SubDh.SetReadOnlyAndColor("KBAN", ff);
                SubDh.SetReadOnlyAndColor("CODE", ff);
                SubDh.SetReadOnlyAndColor("BUMO", ff);
                // The && binds tighter than ||, so this is (New with ainpt or kinpt) or (Modi with
                // an account class in SeikiKubuSet). The price fields are then locked according to
                // the approval setting, chosen by whether the code's DoFukusuu is 5.
                if (SelectedDMode == TDMode.New && (InptMode == InptType.ainpt || InptMode == InptType.kinpt) || SelectedDMode == TDMode.Modi && ActiveDh.Database.AccountClass.In(AppGlobals.SeikiKubuSet)) {
                    bool KouteiSikyu = false;
                    if (SqlHelper.GetDoFukusuu(ActiveDh.Database.Code) == 5) {
                        KouteiSikyu = SystemSettings.DSyouninSikyu;
                    } else {
                        KouteiSikyu = SystemSettings.DSyounin;
                    }
                    SubDh.SetReadOnlyAndColor("APRICE", KouteiSikyu);
                    SubDh.SetReadOnlyAndColor("KOUNYUUGAKU", KouteiSikyu);
                    SubDh.SetReadOnlyAndColor("TAX", KouteiSikyu);
                }
                // Aligns the print menu with the first edit button and shows it only while the
                // place field is editable.
                if (PrintMenu.Left != PlaceField.EditDbBtn0.Left) {
                    PrintMenu.Left = PlaceField.EditDbBtn0.Left;
                }
                PrintMenu.Visible = !PlaceField._ReadOnly;
            }

            // MinusJitu starts with the whole record locked and reopens only the correction
            // fields. JITU stays locked only when the account class is "Q".
            if (SelectedDMode == TDMode.MinusJitu) {
                SubDh.SetReadOnlyAndColor("JITU", SubData.AccountClass == "Q");
                SubDh.SetReadOnlyAndColor("JITU0", false);
                SubDh.SetReadOnlyAndColor("FURYOUVOL", false);
                SubDh.SetReadOnlyAndColor("VMTIME", false);
                SubDh.SetReadOnlyAndColor("FDATE", false);
                SubDh.SetReadOnlyAndColor("NOTE", false);
                {
                    // Also reopens every column of the detail table that the XSACT definition
                    // marks as a user field.
                    TxTable fb = AppStartup.Teigi.GetTable("XSACT");
                    foreach (DataColumn dc in SubDh.Database.Table.Columns) {
                        FieldDef fd = fb.GetField(dc.ColumnName);
                        if (fd != null && fd.isUserField) {
                            SubDh.SetReadOnlyAndColor(dc.ColumnName, false);
                        }
                    }
                }
            }
            // MINASIZAIK is locked whenever the active row carries a batch number above zero,
            // whatever the mode.
            if (ActiveDh.Database.BatchNumber > 0) {
                SubDh.SetReadOnlyAndColor("MINASIZAIK", true);
            }
            // The hiki panel gets its own rules, applied last.
            ApplyHikiReadOnly();
        }
        private void ApplyHikiReadOnly() {
            // The hiki rows are fully locked in Del and MinusJitu mode. In MinusJitu only JITU0 is
            // reopened.
            HActDh.SetReadOnlyAndColor(SelectedDMode.In(TDMode.Del, TDMode.MinusJitu));
            if (SelectedDMode == TDMode.MinusJitu) {
                HActDh.SetReadOnlyAndColor("JITU0", false);
            }
        }

        /// <summary>
        /// Does nothing when DblPanelHikiMotoHeaderAftDblClick(false) returns false. In an expt
        /// mode, it cancels the pending edit and re-enables multi-select, which
        /// DModeSentakuBtn_Click had locked.
        /// </summary>
        private void HandleMainSelectionChanged() {
            if (!DblPanelHikiMotoHeaderAftDblClick(false)) {
                return;
            }
            if (InptMode.In(InptType.aexpt, InptType.kexpt)) {
                ClickInvoker.Click(BtnCancel00, true);
                BarMultiSelect.BtnV.Enabled = true;
            }
            // Falls back to ainpt when leaving an expt mode, or when the selector text differs
            // from the AKubu last used in the session, and re-checks the matching button.
            if (InptMode.In(InptType.aexpt, InptType.kexpt) || ModeSelector.Text != SessionState.LastInputAKubu) {
                InptMode = InptType.ainpt;
                SetAKubuChecked();
            }
            // The rest runs only when the selected main row has an order number.
            if (MainDh.Grid.GetGridStr("PORDER", true) != "") {
                KoutDh.Database.GetNoData();
                if (SelectedDMode == TDMode.New) {
                // For forms named AInpt, ATAct or ASing, the worker and name are copied into the
                // context before GridMainMeisaiSet runs.
                if (base.Name == "AInpt" || base.Name == "ATAct" || base.Name == "ASing") {
                    Context.MeiWMan = MeiSubData.WMan;
                    Context.MeiMName = MeiSubData.MName;
                }
                    GridMainMeisaiSet();
                }
                // Builds the link that restricts sub rows to the selected main row's order number,
                // process branch and batch number.
                string LSQL = " s.PORDER=" + SqlHelper.MojiIns(MainDh.Database.POrder) + " and s.PEDA=" + UiMessages.ConvS(MainDh.Database.ProcessBranch, false) + " and s.KBAN=" + UiMessages.ConvS(MainDh.Database.BatchNumber, false);
                SActDh.LinkSQL = LSQL;
                // When the sub data house is set to let the link replace the header filter, the
                // header filter is cleared so only the link applies.
                if (SActDh.LinkSQL != "" && SActDh.ClearLinkSQLByHeaderWhereStr) {
                    SActDh.HeaderWhereStr = "";
                }
                SActDh.GetSiboriData(true);
                // In New mode, a fresh detail record is prepared from the selected main row and
                // its masters are checked.
                if (SelectedDMode == TDMode.New) {
                    PrepareNewRecord();
                    ValidateMeisaiMasters("");
                }
            }
        }
        /// <summary>
        /// Acts only when the selected sub row has an order number. Its two account classes decide
        /// the AKubu, which sets InptMode and which toolbar buttons are enabled.
        /// </summary>
        private void HandleSubSelectionChanged() {
            if (GridSActData.POrder != "") {
                string ss = UiMessages.GetAKubu(GridSActData.AccountClass, GridSActData.AccountClass2);
                SetInptMode(ss);
                UpdateToolbarEnabled();

                // Normal and k input use GridSubMeisaiSet; the expt modes use the expt variant.
                if (InptMode == InptType.ainpt || InptMode == InptType.kinpt) {
                    GridSubMeisaiSet();
                } else {
                    GridSubMeisaiSet_AExpt();
                }
                SubDh.MeisaiHyouji();

                ValidateMeisaiMasters("");

                KoutDh.Database.GetNoData();
                if (InptMode == InptType.ainpt || InptMode == InptType.kinpt) {
                    // TextReadMode is passed only for ainpt and kinpt.
                    SetMentRc(MeiSubData, ref NowInputRc, TextReadMode);
                } else {
                    SetMentRc(MeiSubData, ref NowInputRc);
                }
                // In Modi mode, the read-only rules are reapplied for the newly loaded row, and
                // MINASIZAIK is locked again from the active row's batch number.
                if (SelectedDMode == TDMode.Modi) {
                    ApplyReadOnlyRules();
                    SubDh.SetReadOnlyAndColor("MINASIZAIK", (ActiveDh.Database.BatchNumber > 0));
                }
            }
        }
        /// <summary>
        /// For clicks on the main grid, the cell under the mouse is resolved and clicks outside any
        /// cell are ignored. Other senders skip the hit test.
        /// </summary>
        public virtual void MainDh_g_Click(object sender, EventArgs e) {
            //セルがヘッダー部以外をクリックしていないか判定しセルを設定
            if (sender == MainDh.Grid) {
                MainDh.Grid.Cell = MainDh.Grid.GetCellFromMose(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
                if (MainDh.Grid.Cell == null) { return; }
            }
            HandleMainSelectionChanged();
        }

        /// <summary>グリッドのキー押下時呼出元です。</summary>
        private void OnMainGridKeyDown(object sender, KeyEventArgs e) {
            // Only Up and Down count as a selection change.
            if (e.KeyCode.In(Keys.Up, Keys.Down)) {
                HandleMainSelectionChanged();
            }
        }

        /// <summary>
        /// The mode bar is disabled while the hiki panel is open.
        /// </summary>
        private void UpdateHikiButtons(object sender, EventArgs e) {
            BarMode.Enabled = !DblPanelHikiMoto.Visible;
            if (DblPanelHikiMoto.Visible) {
                // The substitute combo needs all of these: hiki allowed, not MinusJitu,
                // DoRirekiOya not 2, DoSeiban 0, and EnabledCombo enabled.
                ModeCombo.Enabled = hikiAllowed && SelectedDMode != TDMode.MinusJitu && SubDh.Database.DoRirekiOya != 2 && SubDh.Database.DoSeiban == 0 && EnabledCombo.Enabled;
                if (ModeCombo.Enabled) {
                    // DaitaiBtnCheck 2 forces substitution on and opens CODE; 3 forces it off and
                    // locks CODE. Any other value keeps the user's choice through DaitaiMode.
                    if (SystemSettings.DaitaiBtnCheck == 2) {
                        ModeCombo.Checked = true;
                        HActDh.SetReadOnlyAndColor("CODE", false);
                    } else if (SystemSettings.DaitaiBtnCheck == 3) {
                        ModeCombo.Checked = false;
                        HActDh.SetReadOnlyAndColor("CODE", true);
                    } else {
                        HActDh.SetReadOnlyAndColor("CODE", !DaitaiMode);
                    }
                } else {
                    HActDh.SetReadOnlyAndColor("CODE", true);
                }
                HActDh.Grid.Focus();
            }
            // The action bar's Do and Cancel buttons are enabled whenever the bar is visible.
            if (actionBar.Visible) {
                actionBar.BtnDo.Enabled = true;
                actionBar.BtnCancel.Enabled = true;
            }
        }

        /// <summary>
        /// Always treats e as MouseEventArgs and ignores clicks that hit no cell.
        /// </summary>
        private void OnSubGridClick(object sender, EventArgs e) {
            SActDh.Grid.Cell = SActDh.Grid.GetCellFromMose(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
            if (SActDh.Grid.Cell == null) { return; }
            HandleSubSelectionChanged();
        }

        private void OnSubGridKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode.In(Keys.Up, Keys.Down)) {
                HandleSubSelectionChanged();
            }
        }

        private void OnHikiGridKeyDown(object sender, KeyEventArgs e) {
            // Down on the last row clears the current cell and then re-selects the same column on
            // the row whose AID matches the current record, keeping the position on that record.
            // Any exception is swallowed, for example from Rows[-1] when BindingSource.Find finds
            // no match.
            if (e.KeyCode == Keys.Down && HActDh.Grid.CurrentRow.isNotNull() && HActDh.Grid.CurrentRow.Index == HActDh.Grid.RowCount - 1) {
                try {
                    int aid = HActDh.Database.GetInt("AID");
                    int col = HActDh.Grid.CurrentCell.ColumnIndex;
                    HActDh.Grid.CurrentCell = null;
                    int rid = ((BindingSource)HActDh.Grid.DataSource).Find("AID", aid);
                    HActDh.Grid.CurrentCell = HActDh.Grid.Rows[rid].Cells[col];
                } catch (Exception) { }
            } else if (e.KeyCode == SystemSettings.KeyCopy && HActDh.Navigator.Visible && HActDh.Navigator.Enabled && HActDh.nvCopy.Enabled) {
                ClickInvoker.ClickV(HActDh.nvCopy, ref e);
            } else if (e.Control && e.KeyCode == Keys.Delete && HActDh.Navigator.Visible && HActDh.Navigator.Enabled && HActDh.nvDel.Enabled) {
                ClickInvoker.ClickV(HActDh.nvDel, ref e);
            }
        }

        /// <summary>
        /// After ZokuseiSet, each AKubu button in both groups that is still enabled is narrowed by
        /// mode. Buttons whose AKubu is in ExceptKubuSet stay enabled only in the expt modes; all
        /// others stay enabled only outside them. Buttons already disabled are never re-enabled
        /// here.
        /// </summary>
        private void UpdateToolbarEnabled() {
            ClickInvoker.ZokuseiSet(aKubuGroupPrimary);
            ClickInvoker.ZokuseiSet(aKubuGroupSecondary);
            bool ThisIsInptModeNaitei = InptMode == InptType.aexpt || InptMode == InptType.kexpt;
            foreach (ToolStripItem item in aKubuGroupPrimary.Items) {
                if (item is MacroButton && item.Enabled && IsAKubuButton(item as MacroButton)) {
                    if (GetAKubu(item as MacroButton).In(AppGlobals.ExceptKubuSet)) {
                        item.Enabled = ThisIsInptModeNaitei;
                    } else {
                        item.Enabled = !ThisIsInptModeNaitei;
                    }
                }
            }
            foreach (ToolStripItem item in aKubuGroupSecondary.Items) {
                if (item is MacroButton && item.Enabled && IsAKubuButton(item as MacroButton)) {
                    if (GetAKubu(item as MacroButton).In(AppGlobals.ExceptKubuSet)) {
                        item.Enabled = ThisIsInptModeNaitei;
                    } else {
                        item.Enabled = !ThisIsInptModeNaitei;
                    }
                }
            }
        }
        private void OnAlwaysShowChanged(object sender, EventArgs e) {
            AlwaysShowHikiPnl = alwaysShowCheck.Checked;
        }

        /// <summary>明細のマスターチェック</summary>
        /// <param name="ChgDbName">再設定を指定する検索条件を持つフィールド名。
        /// (必要無い時は指定無し)</param>
        private void ValidateMeisaiMasters(string ChgDbName = "") {
            // Saves the Modified flag and the vendor. The finally block restores Modified, so the
            // master lookups never leave the record marked as changed.
            bool SaveModified = SubDh.Modified;
            string SaveMeiVendor = MeiSubData.Vendor;
            try {
                // Skips everything when the previous record count is zero.
                if (MeiSubData.RecordCount_Old == 0) return;

                //ChgDbName指定時は、関連検索条件満たすかチェック
                if (ChgDbName.isNotNull()) {
                    // When a field name is given, only the master-related fields proceed, and the
                    // checker's cached state is cleared first.
                    if (ChgDbName.NotIn("CODE", "BUMO", "VENDOR", "HOKAN", "WCODE", "KBAN")) {
                        return;
                    }
                    MasterChecker.Clear();
                }

                MasterChecker.dCode = MeiSubData.Code;
                MasterChecker.MasterRc.Code = MasterChecker.dCode;
                MasterChecker.dBumo = MeiSubData.Bumo;
                MasterChecker.MasterRc.Bumo = MasterChecker.dBumo;
                MasterChecker.dHokan = MeiSubData.Hokan;
                // The vendor is left out for account class "G" when the code's DoSeiban is in
                // fbs_SeibanSet. The same test guards the vendor check below.
                if (MeiSubData.AccountClass != "G" || SqlHelper.GetDoSeiban(MeiSubData.Code).NotIn(AppGlobals.fbs_SeibanSet))
                    MasterChecker.dVendor = MeiSubData.Vendor;
                MasterChecker.dWCode = MeiSubData.WCode;

                string Msg;
                // Checks run in this order: CODE, BUMO, WCODE, then VENDOR and HOKAN.
                MasterChecker.CheckAllMaster(SubDh, "CODE", MeiSubData.Code, out Msg, true);
                MasterChecker.CheckAllMaster(SubDh, "BUMO", MeiSubData.Bumo, out Msg, true);
                MasterChecker.CheckAllMaster(SubDh, "WCODE", MeiSubData.WCode, out Msg, true);

                // The saved vendor is written back after the first three checks, before it is
                // checked itself.
                MeiSubData.Vendor = SaveMeiVendor;
                if (MeiSubData.AccountClass != "G" || SqlHelper.GetDoSeiban(MeiSubData.Code).NotIn(AppGlobals.fbs_SeibanSet)) {
                    MasterChecker.dVendor = MeiSubData.Vendor;
                    MasterChecker.CheckAllMaster(SubDh, "VENDOR", MeiSubData.Vendor, out Msg, true);
                }
                MasterChecker.CheckAllMaster(SubDh, "HOKAN", MeiSubData.Hokan, out Msg, true);
            } finally {
                SubDh.Modified = SaveModified;
            }
        }

        /// <summary>
        /// Works the same way as ValidateMeisaiMasters, but for the kout data house. It returns
        /// when that table has no rows, always checks the vendor, and also checks WMAN.
        /// </summary>
        private void ValidateKoutMasters(string ChgDbName = "") {
            bool SaveModified = KoutDh.Modified;
            string SaveMeiVendor = KoutDh.Database.Vendor;
            try {
                if (KoutDh.Database.Table.Rows.Count == 0) {
                    return;
                }
                if (ChgDbName.isNotNull()) {
                    if (ChgDbName.NotIn("CODE", "BUMO", "VENDOR", "HOKAN", "WCODE", "KBAN")) {
                        return;
                    }
                    MasterChecker.Clear();
                }

                MasterChecker.dCode = KoutDh.Database.Code;
                MasterChecker.MasterRc.Code = MasterChecker.dCode;
                MasterChecker.dBumo = KoutDh.Database.Bumo;
                MasterChecker.MasterRc.Bumo = MasterChecker.dBumo;
                MasterChecker.dHokan = KoutDh.Database.Hokan;
                MasterChecker.dVendor = KoutDh.Database.Vendor;
                MasterChecker.dWCode = KoutDh.Database.WCode;

                string Msg;
                MasterChecker.CheckAllMaster(KoutDh, "CODE", KoutDh.Database.Code, out Msg, true);
                MasterChecker.CheckAllMaster(KoutDh, "BUMO", KoutDh.Database.Bumo, out Msg, true);
                MasterChecker.CheckAllMaster(KoutDh, "WCODE", KoutDh.Database.WCode, out Msg, true);

                KoutDh.Database.Vendor = SaveMeiVendor;
                {
                    MasterChecker.dVendor = KoutDh.Database.Vendor;
                    MasterChecker.CheckAllMaster(KoutDh, "VENDOR", KoutDh.Database.Vendor, out Msg, true);
                }
                MasterChecker.CheckAllMaster(KoutDh, "HOKAN", KoutDh.Database.Hokan, out Msg, true);
                MasterChecker.CheckAllMaster(KoutDh, "WMAN", KoutDh.Database.WMan, out Msg, true);
            } finally {
                KoutDh.Modified = SaveModified;
            }
        }

        /// <summary>
        /// Clears the detail record, adds a new row, resets the master checker and applies the
        /// read-only rules before filling in values. Any exception is reported through Err.Show.
        /// </summary>
        private void PrepareNewRecord() {
            try {
                TSActRc sarc = new TSActRc();
                sarc.Clear();
                //入力前準備
                SubDh.GetNoRecord();

                SubDh.On_nvAdd_Click(null, null, true);
                MasterChecker.Clear();
                ApplyReadOnlyRules();

                // In ainpt New mode, the order number, branch and code are taken from the main
                // row.
                if (InptMode == InptType.ainpt) {
                    if (SelectedDMode == TDMode.New) {
                        sarc.POrder = MainData.POrder;
                        sarc.PEda = MainData.ProcessBranch;
                        sarc.Code = MainData.Code;
                    }

                    // The fill below runs only when an order number was set from the main row.
                    if (sarc.POrder != "") {
                        if (SelectedDMode == TDMode.New) {
                            // Copies the main row into the detail record, excluding HVOL. Then
                            // user fields are taken from the active grid row, when there is one.
                            SqlHelper.CopyDt2Dt(MainData, MeiSubData, new List<string>() { "HVOL" }, false, null, true, true);
                            if (ActiveDh.Database.ExistRecord) {
                                SqlHelper.UserFldMakeActData(MeiSubData, MainData, ActiveDh.Grid.Rows[ActiveDh.Grid.GetDtRowIndex(ActiveDh.Database.CurrentIndex)], MainDh.GrdFieldStr);
                            }

                            // With multi-select on and a date present, the date remembered for the
                            // next input is set to today.
                            if (MainDh.Grid.MultiSelect && MeiSubData.FDate.isNotNull()) {
                                Context.LastInputRc.FDate = AppGlobals.Today19S;
                            }
                            GQFMeiSubNewRecord(MeiSubData);
                        }

                        SubDh.MeisaiHyouji();
                    }
                }
                // In aexpt New mode, the main record is cleared and the freshly cleared sarc is
                // written into the detail record before the defaults are applied.
                if (InptMode == InptType.aexpt && SelectedDMode == TDMode.New) {
                    MainDh.GetNoRecord();
                    ((ActTable2)MeiSubData).Put(sarc);
                    GQFNewRecord(MeiSubData);
                    SubDh.MeisaiHyouji();
                }
            } catch (Exception ex) {
                AppStartup.Err.Show("●", ex);
            }
        }

        /// <summary>入力可能な区分が無いか</summary>
        private bool CheckAKubuCodesMissing() {
            // Returns true and shows message 30404 when no input category is available.
            bool CheckResult = false;
            if (ssCanInputAKubu.Length == 0) {
                Msg(MessageTranslator.TransMsg(30404));
                CheckResult = true;
            }
            return CheckResult;
        }
        #region 登録
        private void OnRegisterClick(object sender, EventArgs e) {
            // isCancelling blocks re-entry while a registration is running. The finally block
            // resets it even after the early returns.
            if (isCancelling) return;
            isCancelling = true;
            try {
                if (ThisReadOnly) return;
                if (CheckAKubuCodesMissing()) return;
                // With auto input on and KouteiType 1 or 2, registering a batch-0 row is refused,
                // and the detail record cleared, when any row for the same order and branch
                // already has KBAN>0.
                if (SystemSettings.AutoInputKouteiMoto && SystemSettings.KouteiType.In(1, 2) && MeiSubData.BatchNumber == 0 && SqlHelper.ExistsSQL("Select * From " + AppStartup.SActTbl + " Where " + SqlHelper.MakePOrderEStr(MeiSubData.POrder, MeiSubData.ProcessBranch) + " and KBAN>0")) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(44213), null);
                    SubDh.GetNoRecord();
                    return;
                }
                string checkingMessage = "";
                // The seiban and category check applies only in the expt modes. CheckGku applies
                // to every mode, and both report through checkingMessage.
                if (InptMode == InptType.aexpt || InptMode == InptType.kexpt) {
                    if (!CheckSeibanAKubu(MeiSubData.Code, MeiSubData.Bumo, MeiSubData.AccountClass, ref checkingMessage)) {
                        UiMessages.MsgS(checkingMessage, null);
                        return;
                    }
                }
                if (!CheckGku(MeiSubData.Code, MeiSubData.Vendor, ref checkingMessage)) {
                    UiMessages.MsgS(checkingMessage, null);
                    return;
                }
                // When an edit control is active and the record has errors, the user is asked
                // whether to cancel the edit, and registration stops either way. includeTax is
                // true only while Validate runs.
                if (ActiveControlIsTEditDB()) {
                    if (ActiveDh.Database.Err_Have) {
                        if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou)) {
                            ActiveDh.On_nvCancel_Click(null, null);
                        }
                        return;
                    }
                    try {
                        includeTax = true;
                        if (!base.Validate()) return;
                    } finally { includeTax = false; }
                }
                // Pending grid edits are committed before MeiSubData is read.
                SubDh.EndEditAll();
                if (InptMode == InptType.ainpt || InptMode == InptType.kinpt) {
                    // When more than one main row is selected, the worker is carried into
                    // LastInputRc, and so is the name for the three named forms unless
                    // TextReadWrite is set. Then the multi-row registration runs.
                    if (MainDh.Grid.MultiSelect && MainDh.Grid.SelectedRows.Count > 1) {
                        if (MeiSubData.WMan != Context.LastInputRc.WMAN) { Context.LastInputRc.WMAN = MeiSubData.WMan; }
                        if (!AppGlobals.TextReadWrite) {
                            if (base.Name == "ATAct" || base.Name == "AInpt" || base.Name == "ASing") {
                                if (MeiSubData.MName != Context.LastInputRc.MNAME) { Context.LastInputRc.MNAME = MeiSubData.MName; }
                            }
                        }
                        BitBtnTourokuClick_for_GridMultiSelect();
                    } else {
                        bool result = false;
                        BitBtnTourokuClickNakami_New(sender, out result);

                        // After a single New registration with the navigation panel shown, the
                        // fields are optionally cleared and focus returns to the control with
                        // TabIndex 0.
                        if (SelectedDMode == TDMode.New && BarNaviPnl.BtnV.Checked) {
                            //オプション選択されていればクリア処理を行う。
                            if (SystemSettings.ClearNaviPnl) {
                                //初期表示項目まで全てクリア。
                                foreach (Control Cntl in PnlNaviMeisai.Controls) {
                                    if (Cntl is EditDbControl) { ((EditDbControl)Cntl)._StrVal = ""; }
                                }
                            }
                            //初期表示項目からフォーカスセットする。
                            foreach (Control Cntl in PnlNaviMeisai.Controls) {
                                if (Cntl is EditDbControl && Cntl.TabIndex == 0) {
                                    ((EditDbControl)(Cntl)).SetFocus();
                                    ((EditDbControl)(Cntl)).EditDbEdt0.SelectAll();
                                    break;
                                }
                            }
                        }
                    }

                } else {
                    AExpt_BitBtnTourokuClick_New(sender, e);
                }

                // Button states are refreshed. Add is enabled only for New in an expt mode while
                // the hiki panel is hidden.
                ClickInvoker.ZokuseiSet(aKubuGroupPrimary);
                ClickInvoker.ZokuseiSet(aKubuGroupSecondary);
                BtnAdd00.Enabled = DblPanelHikiMoto.Visible == false && InptMode.NotIn(InptType.ainpt, InptType.kinpt) && SelectedDMode == TDMode.New;
            } finally {
                isCancelling = false;
            }
        }
        #endregion

        #region パネル移動
        /// <summary>
        /// Toggles the hiki panel: it closes through the panel's own close button when open,
        /// otherwise it is shown.
        /// </summary>
        public void TBtnHikiClick(object sender, EventArgs e) {
            if (DblPanelHikiMoto.Visible) {
                ClickInvoker.Click(DblPanelHikiMoto.BtnClose, true);
            } else {
                ShowHikiMoto("");
            }
        }
        /// <summary>
        /// Logs the action, then hands off to the normal or expt hiki routine according to
        /// InptMode.
        /// </summary>
        private void OnDoHikiClick(object sender, EventArgs e) {
            AppStartup.Log.Write(0, "[" + BtnTitle00.Text + MessageTranslator.TransMsg(44498));
            if (InptMode == InptType.ainpt || InptMode == InptType.kinpt) {
                BitBtnDoHikiClick(sender, e);
            } else {
                AExpt_BitBtnDoHikiClick(sender, e);
            }
        }
        private void OnDaitaiCheckChanged(object sender, EventArgs e) {
            HActDh.SetReadOnlyAndColor("CODE", !DaitaiMode);
        }
        /// <summary>
        /// True only when the combo is both enabled and checked; this decides whether hiki CODE is
        /// editable.
        /// </summary>
        public bool DaitaiMode { get { return ModeCombo.Enabled && ModeCombo.Checked; } }
        /// <summary>
        /// In New mode, the category change applies only for categories in SeikiKubuSet. In Modi
        /// mode it always applies.
        /// </summary>
        private void OnAKubuComboChanged(object sender, EventArgs e) {
            if (SelectedDMode == TDMode.New) {
                if (CharKubu().In(AppGlobals.SeikiKubuSet)) {
                    SubDh.Grid.RowAKubu = ModeSelector.Text;
                    MCAKubuChange(sender);
                }
            }
            if (SelectedDMode == TDMode.Modi) {
                SubDh.Grid.RowAKubu = ModeSelector.Text;
                MCAKubuChange(sender);
            }
        }
        #endregion
        /// <summary>
        /// Takes the one-character Substr that starts at the last index of the button's name.
        /// </summary>
        public string GetAKubu(MacroButton Btn) {
            string bn = Btn.Name;
            return bn.Substr(bn.Length - 1, 1);
        }

        /// <summary>
        /// Only ainpt or aexpt is set here, decided by membership in SeikiKubuSet.
        /// </summary>
        public void SetInptMode(string dAKubu) {
            if (dAKubu.In(AppGlobals.SeikiKubuSet)) {
                InptMode = InptType.ainpt;
            } else {
                InptMode = InptType.aexpt;
            }
        }
    }
}
