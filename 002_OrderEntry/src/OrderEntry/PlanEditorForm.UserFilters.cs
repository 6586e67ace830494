/*
 * Runs the user-defined filters for the plan editor's two grids: VendorGrid, which works with the
 * summaryHeaderBar toolbar, and BumoGrid, which works with bGroup. BindSelectButtons ties twenty
 * stored selection strings (MySelect1 to MySelect20) to twenty user buttons on each toolbar and
 * hooks each toolbar's BtnV toggle to OnFilterButtonClick. RunFilter, which that handler calls,
 * may reload the grids and asks HasMatchingSelection which kind of clause to build. It then lets a
 * FilterBuilder turn every checked selection into a predicate and either hides rows through
 * HideNonMatchingRows or hands the clauses to BuildSearchResults. OnGridCellChanged reloads the
 * grids and then puts the user's current cell back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
using System.Linq;
using System.Linq.Expressions;

namespace OrderEntry
{
    public partial class PlanEditorForm : BaseDockForm2
    {
        #region イベント
        /// <summary>
        /// [ボタン(更新)]ボタンのクリックイベント
        /// </summary>
        private void OnGridCellChanged(object sender, EventArgs e)
        {
            // カレンダーが開いている?
            if (DPnlCale.Visible)
            {
                // カレンダー非表示
                DPnlCale.Switch(-1);
            }

            // The PlanItem behind the current cell is captured before the reload so the selection
            // can be restored afterwards. It stays null when there is no grid, no current cell or
            // no tag, and in that case no cell is restored.
            PlanItem gCell = null;

            // The checks are chained left to right, so a missing grid or cell stops evaluation
            // before the next property is read.
            if (TextExtensions.isNotNull(CurrentGrid) && TextExtensions.isNotNull(CurrentGrid.CurrentCell) && TextExtensions.isNotNull(CurrentGrid.CurrentCell.Tag))
            {
                // Any non-null cell tag is assumed to be a PlanItem; a tag of another type makes
                // this cast throw InvalidCastException.
                gCell = (PlanItem)CurrentGrid.CurrentCell.Tag;
            }

            // 現在の深工状態退避
            this.fukaKoukiChecked = this.BtnDispFukaKouki.Checked;

            // DB取得処理実行
            this.RefreshGrids(false, false);

            // The PlanItem holds one cell reference as bCell and another as vCell. The one chosen
            // depends on which grid is current after the reload.
            if (TextExtensions.isNotNull(gCell))
            {
                // DataGridViewの種類判定
                if (CurrentGrid == this.BumoGrid)
                {
                    // Only BumoGrid uses bCell; every other grid, VendorGrid included, falls to
                    // the vCell branch.
                    CurrentGrid.CurrentCell = gCell.bCell;
                }
                else
                {
                    CurrentGrid.CurrentCell = gCell.vCell;
                }
            }
        }

        /// <summary>
        /// Turns an operator code into its display text by comparing it with each AppGlobals code
        /// in turn. A code that matches none, null included, gets the same text as cNasi. For
        /// example, an unrecognised code returns cNasiStr.
        /// </summary>
        private string MapOperator(string rString)
        {
            // The default is the text for cNasi, so the final branch below only repeats what an
            // unmatched code already returns.
            string ret = AppGlobals.cNasiStr;

            if (rString == AppGlobals.cEQ)
            {
                ret = AppGlobals.cEQStr;
            }
            else if (rString == AppGlobals.cPEQ)
            {
                ret = AppGlobals.cPEQStr;
            }
            else if (rString == AppGlobals.cInc)
            {
                ret = AppGlobals.cIncStr;
            }
            else if (rString == AppGlobals.cLG)
            {
                ret = AppGlobals.cLGStr;
            }
            else if (rString == AppGlobals.cSML)
            {
                ret = AppGlobals.cSMLStr;
            }
            else if (rString == AppGlobals.cNasi)
            {
                ret = AppGlobals.cNasiStr;
            }

            return ret;
        }

        /// <summary>
        /// Binds the twenty user buttons on each toolbar to their stored selection strings. It then
        /// restores toolbar positions, replays an already checked BtnV toggle, and subscribes both
        /// toggles to OnFilterButtonClick.
        /// </summary>
        private void BindSelectButtons()
        {
            // The delegate only wraps ApplyItemVisibility so that the forty calls below stay
            // short.
            Action<SingleButtonToolBar, string, MacroButton> applyVisibility = new Action<SingleButtonToolBar, string, MacroButton>(ApplyItemVisibility);

            // The visibility list is cleared first, so after this call it is rebuilt from the
            // current MySelect settings alone.
            summaryHeaderBar.BtnVisibleList.Clear();
            // Button n on each toolbar is paired with MySelect n. HasMatchingSelection and
            // RunFilter depend on the same pairing when they map a checked button back to its
            // selection string, so any change must be made in all three places.
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect1, BtnUserV1);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect2, BtnUserV2);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect3, BtnUserV3);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect4, BtnUserV4);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect5, BtnUserV5);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect6, BtnUserV6);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect7, BtnUserV7);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect8, BtnUserV8);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect9, BtnUserV9);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect10, BtnUserV10);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect11, BtnUserV11);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect12, BtnUserV12);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect13, BtnUserV13);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect14, BtnUserV14);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect15, BtnUserV15);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect16, BtnUserV16);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect17, BtnUserV17);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect18, BtnUserV18);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect19, BtnUserV19);
            applyVisibility(summaryHeaderBar, AppStartup.Network.MySelect20, BtnUserV20);

            // bGroup gets the same twenty pairings with its own BtnUserB buttons.
            bGroup.BtnVisibleList.Clear();
            applyVisibility(bGroup, AppStartup.Network.MySelect1, BtnUserB1);
            applyVisibility(bGroup, AppStartup.Network.MySelect2, BtnUserB2);
            applyVisibility(bGroup, AppStartup.Network.MySelect3, BtnUserB3);
            applyVisibility(bGroup, AppStartup.Network.MySelect4, BtnUserB4);
            applyVisibility(bGroup, AppStartup.Network.MySelect5, BtnUserB5);
            applyVisibility(bGroup, AppStartup.Network.MySelect6, BtnUserB6);
            applyVisibility(bGroup, AppStartup.Network.MySelect7, BtnUserB7);
            applyVisibility(bGroup, AppStartup.Network.MySelect8, BtnUserB8);
            applyVisibility(bGroup, AppStartup.Network.MySelect9, BtnUserB9);
            applyVisibility(bGroup, AppStartup.Network.MySelect10, BtnUserB10);
            applyVisibility(bGroup, AppStartup.Network.MySelect11, BtnUserB11);
            applyVisibility(bGroup, AppStartup.Network.MySelect12, BtnUserB12);
            applyVisibility(bGroup, AppStartup.Network.MySelect13, BtnUserB13);
            applyVisibility(bGroup, AppStartup.Network.MySelect14, BtnUserB14);
            applyVisibility(bGroup, AppStartup.Network.MySelect15, BtnUserB15);
            applyVisibility(bGroup, AppStartup.Network.MySelect16, BtnUserB16);
            applyVisibility(bGroup, AppStartup.Network.MySelect17, BtnUserB17);
            applyVisibility(bGroup, AppStartup.Network.MySelect18, BtnUserB18);
            applyVisibility(bGroup, AppStartup.Network.MySelect19, BtnUserB19);
            applyVisibility(bGroup, AppStartup.Network.MySelect20, BtnUserB20);

            // ReadPos runs only after all buttons have been bound on both toolbars.
            summaryHeaderBar.ReadPos("");
            bGroup.ReadPos("");

            // When a toggle is already checked at this point, its click is replayed through
            // SharedState.Vocabulary.
            if (summaryHeaderBar.BtnV.Checked)
            {
                SharedState.Vocabulary.Click(summaryHeaderBar.BtnV, true);
            }

            if (bGroup.BtnV.Checked)
            {
                SharedState.Vocabulary.Click(bGroup.BtnV, true);
            }

            // The handlers are attached last, after any replayed click above.
            summaryHeaderBar.BtnV.Click += this.OnFilterButtonClick;
            bGroup.BtnV.Click += this.OnFilterButtonClick;
        }
        #endregion イベント

        #region メソッド
        /// <summary>
        /// 検索条件の画面情報取得
        /// </summary>
        /// <returns></returns>
        private bool HasMatchingSelection()
        {
            // Collects counts from the selection strings of the checked buttons on the active
            // grid's toolbar. It returns true only when the count in total is non-zero and equals
            // the count kept for that grid.
            FilterState state = new FilterState();
            state.owner = this;
            // The result stays false unless the final comparison succeeds.
            bool matched = false;

            // 検索条件
            state.rowId = "";
            state.itemName = "";
            state.itemType = "";
            state.itemStatus = "";
            state.total = 0;
            state.dgvCount = 0;
            state.dgbCount = 0;

            // ParseRow is invoked once for each checked button that maps to a selection string.
            Action<string> parseRow = new Action<string>(state.ParseRow);

            // 検索条件が指定されたか
            if (this.activeGrid == this.VendorGrid)
            {
                // BtnCheckedList is refreshed from the toolbar before it is read, so it reflects
                // the buttons checked now.
                summaryHeaderBar.SetBtnCheckedList();

                foreach (MacroButton UiBtnVs in summaryHeaderBar.BtnCheckedList)
                {
                    // A button equals at most one of these twenty fields, so each checked button
                    // parses at most one string. A checked item that is none of them parses
                    // nothing.
                    if (UiBtnVs == this.BtnUserV1) { parseRow.Invoke(AppStartup.Network.MySelect1); }
                    if (UiBtnVs == this.BtnUserV2) { parseRow.Invoke(AppStartup.Network.MySelect2); }
                    if (UiBtnVs == this.BtnUserV3) { parseRow.Invoke(AppStartup.Network.MySelect3); }
                    if (UiBtnVs == this.BtnUserV4) { parseRow.Invoke(AppStartup.Network.MySelect4); }
                    if (UiBtnVs == this.BtnUserV5) { parseRow.Invoke(AppStartup.Network.MySelect5); }
                    if (UiBtnVs == this.BtnUserV6) { parseRow.Invoke(AppStartup.Network.MySelect6); }
                    if (UiBtnVs == this.BtnUserV7) { parseRow.Invoke(AppStartup.Network.MySelect7); }
                    if (UiBtnVs == this.BtnUserV8) { parseRow.Invoke(AppStartup.Network.MySelect8); }
                    if (UiBtnVs == this.BtnUserV9) { parseRow.Invoke(AppStartup.Network.MySelect9); }
                    if (UiBtnVs == this.BtnUserV10) { parseRow.Invoke(AppStartup.Network.MySelect10); }
                    if (UiBtnVs == this.BtnUserV11) { parseRow.Invoke(AppStartup.Network.MySelect11); }
                    if (UiBtnVs == this.BtnUserV12) { parseRow.Invoke(AppStartup.Network.MySelect12); }
                    if (UiBtnVs == this.BtnUserV13) { parseRow.Invoke(AppStartup.Network.MySelect13); }
                    if (UiBtnVs == this.BtnUserV14) { parseRow.Invoke(AppStartup.Network.MySelect14); }
                    if (UiBtnVs == this.BtnUserV15) { parseRow.Invoke(AppStartup.Network.MySelect15); }
                    if (UiBtnVs == this.BtnUserV16) { parseRow.Invoke(AppStartup.Network.MySelect16); }
                    if (UiBtnVs == this.BtnUserV17) { parseRow.Invoke(AppStartup.Network.MySelect17); }
                    if (UiBtnVs == this.BtnUserV18) { parseRow.Invoke(AppStartup.Network.MySelect18); }
                    if (UiBtnVs == this.BtnUserV19) { parseRow.Invoke(AppStartup.Network.MySelect19); }
                    if (UiBtnVs == this.BtnUserV20) { parseRow.Invoke(AppStartup.Network.MySelect20); }
                }
            }
            else
            {
                // Every grid other than VendorGrid, including a null active grid, reads the bGroup
                // toolbar.
                bGroup.SetBtnCheckedList();

                foreach (MacroButton UiBtnVs in bGroup.BtnCheckedList)
                {
                    if (UiBtnVs == this.BtnUserB1) { parseRow.Invoke(AppStartup.Network.MySelect1); }
                    if (UiBtnVs == this.BtnUserB2) { parseRow.Invoke(AppStartup.Network.MySelect2); }
                    if (UiBtnVs == this.BtnUserB3) { parseRow.Invoke(AppStartup.Network.MySelect3); }
                    if (UiBtnVs == this.BtnUserB4) { parseRow.Invoke(AppStartup.Network.MySelect4); }
                    if (UiBtnVs == this.BtnUserB5) { parseRow.Invoke(AppStartup.Network.MySelect5); }
                    if (UiBtnVs == this.BtnUserB6) { parseRow.Invoke(AppStartup.Network.MySelect6); }
                    if (UiBtnVs == this.BtnUserB7) { parseRow.Invoke(AppStartup.Network.MySelect7); }
                    if (UiBtnVs == this.BtnUserB8) { parseRow.Invoke(AppStartup.Network.MySelect8); }
                    if (UiBtnVs == this.BtnUserB9) { parseRow.Invoke(AppStartup.Network.MySelect9); }
                    if (UiBtnVs == this.BtnUserB10) { parseRow.Invoke(AppStartup.Network.MySelect10); }
                    if (UiBtnVs == this.BtnUserB11) { parseRow.Invoke(AppStartup.Network.MySelect11); }
                    if (UiBtnVs == this.BtnUserB12) { parseRow.Invoke(AppStartup.Network.MySelect12); }
                    if (UiBtnVs == this.BtnUserB13) { parseRow.Invoke(AppStartup.Network.MySelect13); }
                    if (UiBtnVs == this.BtnUserB14) { parseRow.Invoke(AppStartup.Network.MySelect14); }
                    if (UiBtnVs == this.BtnUserB15) { parseRow.Invoke(AppStartup.Network.MySelect15); }
                    if (UiBtnVs == this.BtnUserB16) { parseRow.Invoke(AppStartup.Network.MySelect16); }
                    if (UiBtnVs == this.BtnUserB17) { parseRow.Invoke(AppStartup.Network.MySelect17); }
                    if (UiBtnVs == this.BtnUserB18) { parseRow.Invoke(AppStartup.Network.MySelect18); }
                    if (UiBtnVs == this.BtnUserB19) { parseRow.Invoke(AppStartup.Network.MySelect19); }
                    if (UiBtnVs == this.BtnUserB20) { parseRow.Invoke(AppStartup.Network.MySelect20); }
                }
            }

            // For example, on VendorGrid with total 2 and dgvCount 2 the result is true. With
            // total 2 and dgvCount 1, or with total 0, it is false. BumoGrid compares total
            // against dgbCount instead.
            if ((activeGrid == VendorGrid && state.total != 0 && state.total == state.dgvCount) || (activeGrid == BumoGrid && state.total != 0 && state.total == state.dgbCount))
            {
                matched = true;
            }

            return matched;
        }

        /// <summary>
        /// DB取得処理実行
        /// </summary>
        private bool RunFilter(object sender, EventArgs e, bool skipRefresh = false)
        {
            // The builder receives the form as owner and gathers the clauses through
            // ReadFilterLine.
            FilterBuilder builder = new FilterBuilder();
            builder.owner = this;

            // カレンダーが開いている?
            if (DPnlCale.Visible)
            {
                // カレンダー非表示
                DPnlCale.Switch(-1);
            }

            // A missing active grid, or an active grid with no rows, ends the call with false
            // before any reload or message.
            if (TextExtensions.isNull(this.activeGrid) || (activeGrid == VendorGrid && VendorGrid.Rows.Count <= 0) || (activeGrid == BumoGrid && BumoGrid.Rows.Count <= 0))
            {
                // 表示しているものがない
                return false;
            }

            // res stays false on every early return, so false covers both "nothing filtered" and
            // "failed".
            bool res = false;

            // 例外が起こる可能性のある処理をtry-catchステートメントで囲む
            try
            {
                // 検索ボタンの制御
                if ((activeGrid == VendorGrid && summaryHeaderBar.BtnV.Checked && summaryHeaderBar.Items.Count <= 1) ||
                    (activeGrid == BumoGrid && bGroup.BtnV.Checked && bGroup.Items.Count <= 1))
                {
                    // The toggle is on, but the toolbar holds at most one item. A message made of
                    // five translated texts is shown, and the toggle is turned back off so that it
                    // does not stay on.
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(30033)
                        + "\r\n\r\n" + MessageTranslator.TransMsg(30035)
                        + "\r\n・" + MessageTranslator.TransMsg(45915)
                        + "\r\n・" + MessageTranslator.TransMsg(45916)
                        + "\r\n・" + MessageTranslator.TransMsg(45917));

                    // Only the toolbar of the active grid has its toggle reset.
                    if (activeGrid == VendorGrid)
                    {
                        summaryHeaderBar.BtnV.Checked = false;
                    }
                    else
                    {
                        bGroup.BtnV.Checked = false;
                    }

                    return res;
                }

                // 伝票(V)検索条件欄が入力されている場合のみ検索条件取得
                if (activeGrid == VendorGrid && summaryHeaderBar.BtnV.Checked)
                {
                    // The toggle is on for VendorGrid, so the checked buttons are read to see
                    // whether any selection is chosen.
                    summaryHeaderBar.SetBtnCheckedList();

                    if (summaryHeaderBar.BtnCheckedList.Count <= 0)
                    {
                        // With no button checked, the grids are reloaded unless the click came
                        // from this toggle itself, and the call then returns false.
                        if (sender != summaryHeaderBar.BtnV)
                        {
                            // DB取得
                            RefreshGrids(false, true);
                        }

                        return res;
                    }
                }
                // 前工程(B)検索条件欄が入力されている場合のみ検索条件取得
                else if (activeGrid == BumoGrid && bGroup.BtnV.Checked)
                {
                    // Same check for BumoGrid with the bGroup toolbar.
                    bGroup.SetBtnCheckedList();

                    if (bGroup.BtnCheckedList.Count <= 0)
                    {
                        if (sender != bGroup.BtnV)
                        {
                            // DB取得
                            RefreshGrids(false, true);
                        }

                        return res;
                    }
                }

                // When skipRefresh is true, the grids are filtered as they stand, without a
                // reload.
                if (skipRefresh == false)
                {
                    // DB取得
                    RefreshGrids(false, true);
                }

                // 検索条件が指定されたか
                if (activeGrid == VendorGrid && summaryHeaderBar.BtnV.Checked == false)
                {
                    // With the toggle off, the call ends after the reload. The grid is left
                    // unfiltered and the result is false.
                    return res;
                }
                else if (activeGrid == BumoGrid && bGroup.BtnV.Checked == false)
                {
                    return res;
                }

                // 合致条件のSortedList
                builder.whereClauses = new SortedList<int, Expression<Func<KeyValuePair<string, PlanItem>, bool>>>();
                // There are two clause lists. vendorWhereClauses holds predicates over slip
                // strings, and whereClauses holds predicates over key and PlanItem pairs. Only one
                // of them is used further on.
                builder.vendorWhereClauses = new SortedList<int, Expression<Func<string, bool>>>();
                // The flag is set before ReadFilterLine runs. The emptiness check and the branch
                // below read the list that matches this flag.
                builder.useVendorFilter = this.HasMatchingSelection();
                // The working fields are reset, so each ReadFilterLine call starts from a known
                // builder state.
                builder.fieldName = "";
                builder.operatorName = "";
                builder.inputValue = "";
                builder.resolvedValue = "";
                builder.index = 0;

                // The button-to-string mapping is the same as in HasMatchingSelection, so both
                // walk the same checked selections.
                Action<string> readFilterLine = new Action<string>(builder.ReadFilterLine);

                // 検索条件のSortedList
                if (this.activeGrid == this.VendorGrid)
                {
                    // The checked list is refreshed again here because HasMatchingSelection has
                    // just rebuilt it.
                    summaryHeaderBar.SetBtnCheckedList();

                    foreach (MacroButton UiBtnVs in summaryHeaderBar.BtnCheckedList)
                    {
                        if (UiBtnVs == this.BtnUserV1) { readFilterLine.Invoke(AppStartup.Network.MySelect1); }
                        if (UiBtnVs == this.BtnUserV2) { readFilterLine.Invoke(AppStartup.Network.MySelect2); }
                        if (UiBtnVs == this.BtnUserV3) { readFilterLine.Invoke(AppStartup.Network.MySelect3); }
                        if (UiBtnVs == this.BtnUserV4) { readFilterLine.Invoke(AppStartup.Network.MySelect4); }
                        if (UiBtnVs == this.BtnUserV5) { readFilterLine.Invoke(AppStartup.Network.MySelect5); }
                        if (UiBtnVs == this.BtnUserV6) { readFilterLine.Invoke(AppStartup.Network.MySelect6); }
                        if (UiBtnVs == this.BtnUserV7) { readFilterLine.Invoke(AppStartup.Network.MySelect7); }
                        if (UiBtnVs == this.BtnUserV8) { readFilterLine.Invoke(AppStartup.Network.MySelect8); }
                        if (UiBtnVs == this.BtnUserV9) { readFilterLine.Invoke(AppStartup.Network.MySelect9); }
                        if (UiBtnVs == this.BtnUserV10) { readFilterLine.Invoke(AppStartup.Network.MySelect10); }
                        if (UiBtnVs == this.BtnUserV11) { readFilterLine.Invoke(AppStartup.Network.MySelect11); }
                        if (UiBtnVs == this.BtnUserV12) { readFilterLine.Invoke(AppStartup.Network.MySelect12); }
                        if (UiBtnVs == this.BtnUserV13) { readFilterLine.Invoke(AppStartup.Network.MySelect13); }
                        if (UiBtnVs == this.BtnUserV14) { readFilterLine.Invoke(AppStartup.Network.MySelect14); }
                        if (UiBtnVs == this.BtnUserV15) { readFilterLine.Invoke(AppStartup.Network.MySelect15); }
                        if (UiBtnVs == this.BtnUserV16) { readFilterLine.Invoke(AppStartup.Network.MySelect16); }
                        if (UiBtnVs == this.BtnUserV17) { readFilterLine.Invoke(AppStartup.Network.MySelect17); }
                        if (UiBtnVs == this.BtnUserV18) { readFilterLine.Invoke(AppStartup.Network.MySelect18); }
                        if (UiBtnVs == this.BtnUserV19) { readFilterLine.Invoke(AppStartup.Network.MySelect19); }
                        if (UiBtnVs == this.BtnUserV20) { readFilterLine.Invoke(AppStartup.Network.MySelect20); }
                    }
                }
                else
                {
                    // Every grid other than VendorGrid reads bGroup, which matches the branches
                    // above.
                    bGroup.SetBtnCheckedList();

                    foreach (MacroButton UiBtnVs in bGroup.BtnCheckedList)
                    {
                        if (UiBtnVs == this.BtnUserB1) { readFilterLine.Invoke(AppStartup.Network.MySelect1); }
                        if (UiBtnVs == this.BtnUserB2) { readFilterLine.Invoke(AppStartup.Network.MySelect2); }
                        if (UiBtnVs == this.BtnUserB3) { readFilterLine.Invoke(AppStartup.Network.MySelect3); }
                        if (UiBtnVs == this.BtnUserB4) { readFilterLine.Invoke(AppStartup.Network.MySelect4); }
                        if (UiBtnVs == this.BtnUserB5) { readFilterLine.Invoke(AppStartup.Network.MySelect5); }
                        if (UiBtnVs == this.BtnUserB6) { readFilterLine.Invoke(AppStartup.Network.MySelect6); }
                        if (UiBtnVs == this.BtnUserB7) { readFilterLine.Invoke(AppStartup.Network.MySelect7); }
                        if (UiBtnVs == this.BtnUserB8) { readFilterLine.Invoke(AppStartup.Network.MySelect8); }
                        if (UiBtnVs == this.BtnUserB9) { readFilterLine.Invoke(AppStartup.Network.MySelect9); }
                        if (UiBtnVs == this.BtnUserB10) { readFilterLine.Invoke(AppStartup.Network.MySelect10); }
                        if (UiBtnVs == this.BtnUserB11) { readFilterLine.Invoke(AppStartup.Network.MySelect11); }
                        if (UiBtnVs == this.BtnUserB12) { readFilterLine.Invoke(AppStartup.Network.MySelect12); }
                        if (UiBtnVs == this.BtnUserB13) { readFilterLine.Invoke(AppStartup.Network.MySelect13); }
                        if (UiBtnVs == this.BtnUserB14) { readFilterLine.Invoke(AppStartup.Network.MySelect14); }
                        if (UiBtnVs == this.BtnUserB15) { readFilterLine.Invoke(AppStartup.Network.MySelect15); }
                        if (UiBtnVs == this.BtnUserB16) { readFilterLine.Invoke(AppStartup.Network.MySelect16); }
                        if (UiBtnVs == this.BtnUserB17) { readFilterLine.Invoke(AppStartup.Network.MySelect17); }
                        if (UiBtnVs == this.BtnUserB18) { readFilterLine.Invoke(AppStartup.Network.MySelect18); }
                        if (UiBtnVs == this.BtnUserB19) { readFilterLine.Invoke(AppStartup.Network.MySelect19); }
                        if (UiBtnVs == this.BtnUserB20) { readFilterLine.Invoke(AppStartup.Network.MySelect20); }
                    }
                }

                // 合致条件が指定されたか
                if ((builder.useVendorFilter && builder.vendorWhereClauses.Count <= 0) || (!builder.useVendorFilter && builder.whereClauses.Count <= 0))
                {
                    // No clause was built for the chosen list, so a message is shown and the call
                    // returns false with the grid only reloaded.
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44632));
                    return res;
                }

                if (builder.useVendorFilter)
                {
                    // Vendor clauses select slip numbers, and rows whose slip is not selected are
                    // hidden in place.
                    this.HideNonMatchingRows(builder.vendorWhereClauses);
                }
                else
                {
                    // Otherwise the PlanItem clauses are handed to BuildSearchResults.
                    this.BuildSearchResults(builder.whereClauses);
                }

                // 正常終了
                res = true;
                // true is returned only after one of the two filter paths has run.
                return res;
            }
            catch (System.Exception e2)
            {
                // エラーメッセージ
                Err.Show(MessageTranslator.TransMsg(44631), e2);

                // Any exception inside the try block shows the translated error and returns false.
                // A reload or hiding already done before the throw stays as it is.
                return res;
            }
        }

        /// <summary>
        /// [ボタン(実行)]ボタンのクリックイベント
        /// </summary>
        private void OnFilterButtonClick(object sender, EventArgs e)
        {
            this.RunFilter(sender, e, false);
        }

        /// <summary>
        /// 検索条件に合致しない伝票の行を非表示にする処理
        /// </summary>
        private void HideNonMatchingRows(SortedList<int, Expression<Func<string, bool>>> conditions)
        {
            // 伝票(V)の伝票No.一覧作成
            if (this.activeGrid == this.VendorGrid && this.vRowValues.Count <= 0)
            {
                // Row 0 is never read. Only rows tagged "P" are collected, keyed by row index,
                // with the text of column 0 as the value. A repeated value is skipped, so the
                // values are unique. The list is built only when it is empty, so a list filled by
                // an earlier call is reused as it is.
                for (int i = 1; i < activeGrid.RowCount; i++)
                {
                    // 表示する伝票(No.)
                    if (activeGrid.Rows[i].Tag != null && TextExtensions.In(AppStartup.Ui.ConvS(activeGrid.Rows[i].Tag), new string[] { "P" }))
                    {
                        // 行数の伝票No.存在なし
                        if (!this.vRowValues.ContainsValue(AppStartup.Ui.ConvS(activeGrid[0, i].Value)))
                        {
                            // 伝票No.追加
                            this.vRowValues.Add(i, AppStartup.Ui.ConvS(activeGrid[0, i].Value));
                        }
                    }
                }
            }
            // 以下同文
            else if (this.activeGrid == this.BumoGrid && this.bRowValues.Count <= 0)
            {
                // Same collection for BumoGrid into bRowValues.
                for (int i = 1; i < activeGrid.RowCount; i++)
                {
                    // 表示する伝票(No.)
                    if (activeGrid.Rows[i].Tag != null && TextExtensions.In(AppStartup.Ui.ConvS(activeGrid.Rows[i].Tag), new string[] { "P" }))
                    {
                        // 行数の伝票No.存在なし
                        if (!this.bRowValues.ContainsValue(AppStartup.Ui.ConvS(activeGrid[0, i].Value)))
                        {
                            // 伝票No.追加
                            this.bRowValues.Add(i, AppStartup.Ui.ConvS(activeGrid[0, i].Value));
                        }
                    }
                }
            }

            // values starts as the cached slip list of the active grid and is narrowed by the
            // conditions below.
            IEnumerable<string> values = null;

            if (activeGrid == VendorGrid)
            {
                values = vRowValues.Values;
            }
            else
            {
                values = bRowValues.Values;
            }

            // CBMySelectAndChecked chooses between AND and OR combination of the conditions.
            if (AppStartup.Network.CBMySelectAndChecked == true) // AND検索
            {
                // 検索条件のSortedList
                foreach (var condition in conditions.Values)
                {
                    // Each Where narrows the earlier result, so a value is kept only when every
                    // condition holds. The query is composed here and evaluated later, when Count
                    // runs.
                    values = values.AsQueryable().Where(condition);
                }
            }
            else  // OR検索
            {
                // The conditions are copied in key order into an array of twenty slots. Slots past
                // the number of conditions stay null, and the filled ones are joined by
                // PredicateExtensions.OrElse.
                var conditionArray = new Expression<Func<string, bool>>[20];
                var conditionIndex = 0;
                foreach (var condition in conditions.Values)
                {
                    conditionArray[conditionIndex] = condition;
                    conditionIndex++;
                }

                var orCondition = PredicateExtensions.OrElse<string>(conditionArray);

                // A value is kept when any one of the joined conditions holds.
                values = values.AsQueryable().Where(orCondition);
            }

            // 実データが存在するか確認
            if (values == null || values.Count() <= 0)
            {
                // Nothing matched, so a message is shown and no row is hidden.
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(44632));
                return;
            }

            // allValues lists the matches by position. vendorValues and bumoValues are
            // deduplicated copies, and only the one for the active grid is filled.
            var allValues = new SortedList<int, string>();
            var vendorValues = new SortedList<int, string>();
            var bumoValues = new SortedList<int, string>();

            // 伝票No.
            var zBNoStr = "";

            // Count runs the composed query. ElementAt below runs it again for each position.
            var count = values.Count();

            if (count > 0)
            {
                allValues.Clear();

                // The keys are 0 to count - 1. For example, three matches become keys 0, 1 and 2.
                for (var i = 0; i < count; i++)
                {
                    allValues.Add(i, values.ElementAt(i));
                }

                for (int i = 0; i < allValues.Count; i++)
                {
                    // The key in vendorValues or bumoValues is the position in allValues, so gaps
                    // appear where a duplicate was skipped.
                    zBNoStr = allValues.Values[i];

                    // 伝票No.存在なし
                    if (this.activeGrid == this.VendorGrid && !vendorValues.ContainsValue(zBNoStr))
                    {
                        // 伝票No.追加
                        vendorValues.Add(i, zBNoStr);
                    }

                    // 伝票No.存在なし
                    if (this.activeGrid == this.BumoGrid && !bumoValues.ContainsValue(zBNoStr))
                    {
                        // 伝票No.追加
                        bumoValues.Add(i, zBNoStr);
                    }
                }

                // 検索行数の初期値
                var prevRow = 0;

                // Rows from 1 upward are checked. Only "P" rows whose slip is not matched trigger
                // hiding. This method only hides rows and never makes one visible again.
                for (int i = 1; i < activeGrid.RowCount; i++)
                {
                    // 表示する伝票(No.)
                    if (activeGrid.Rows[i].Tag != null && TextExtensions.In(AppStartup.Ui.ConvS(activeGrid.Rows[i].Tag), new string[] { "P" }))
                    {
                        // 検索条件に存在しない伝票Noの行数
                        if (this.activeGrid == this.VendorGrid)
                        {
                            // The slip number is read from the vendor column, as the lists above.
                            if (!vendorValues.ContainsValue(AppStartup.Ui.ConvS(activeGrid[gridRowIndexSummary, i].Value)))
                            {
                                // 伝票(V)を非表示
                                activeGrid.Rows[i].Visible = false;
                                // 前工程(B)を非表示
                                activeGrid.Rows[i - 1].Visible = false;
                                // 1つ前の行
                                prevRow = i - 2;

                                // 1つ前の行が前工程(B)の場合
                                while (prevRow >= 0 && (activeGrid.Rows[prevRow].Tag == null || TextExtensions.NotIn(AppStartup.Ui.ConvS(activeGrid.Rows[prevRow].Tag), new string[] { "P" })))
                                {
                                    // The walk hides rows backwards until it reaches the previous
                                    // "P" row or runs past row 0. For example, rows 3 "P", 4
                                    // untagged, 5 untagged and 6 "P" unmatched: rows 6 and 5 are
                                    // hidden, then row 4, and the walk stops at row 3.
                                    activeGrid.Rows[prevRow].Visible = false;
                                    prevRow--;
                                }
                            }
                        }
                        else
                        {
                            // For BumoGrid the slip is read from bumoColumn rather than from the
                            // column used for VendorGrid.
                            if (!bumoValues.ContainsValue(AppStartup.Ui.ConvS(activeGrid[bumoColumn, i].Value)))
                            {
                                // 伝票(V)を非表示
                                activeGrid.Rows[i].Visible = false;
                                // 前工程(B)を非表示
                                activeGrid.Rows[i - 1].Visible = false;
                                // 1つ前の行
                                prevRow = i - 2;

                                // 1つ前の行が前工程(B)の場合
                                while (prevRow >= 0 && (activeGrid.Rows[prevRow].Tag == null || TextExtensions.NotIn(AppStartup.Ui.ConvS(activeGrid.Rows[prevRow].Tag), new string[] { "P" })))
                                {
                                    // The walk is the same as for VendorGrid, so a block of
                                    // untagged rows is hidden together with the "P" row that
                                    // follows it.
                                    activeGrid.Rows[prevRow].Visible = false;
                                    prevRow--;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion //メソッド
    }
}
