/*
 * Event handling for a grid-based data control that shares one owner form with sibling controls
 * listed in OwnerFrm.DhList. Toolbar handlers keep the visibility buttons of matching bars in the
 * form's header panel in step, and the sort combo and column-header double-clicks drive sorting.
 * Edits, key presses and buttons all lead to ApplyQuickSearch. ApplyQuickSearch copies the stored
 * SQL pieces, lets the form prepare them, builds an extra condition with MakeSQLAut and reloads
 * with GetSiboriData. Grid clicks feed the search field, the sort field and the tree inputs, and
 * further helpers colour required inputs and filtered headers and rewrite saiki references in
 * where text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using AlneNix;
using System.Data;
using System.Drawing;
using System.Diagnostics;

namespace OrderEntry
{
    public partial class DataHouseControl : UserControl
    {
        #region BtnCode click処理

        //他の明細の同じ種類のツールバーの表示ボタンを揃える
        private void HideMatchingButtons(ToolStrip bar)
        {
            // Runs for every other control on the same form that has no AlterDh. It looks up that
            // control's counterpart of the given bar and both controls' visibility buttons. A bar
            // of any other kind leaves all three null, so nothing happens for it.
            foreach (DataHouseControl item in OwnerFrm.DhList)
            {
                if (item != this && item.AlterDh == null)
                {
                    ToolStrip otherBar = null;
                    MacroButton otherBtn = null;
                    MacroButton ownBtn = null;

                    // A BindingNavigator is matched by type rather than by reference. Any
                    // navigator passed in is therefore mapped to each other control's Navigator.
                    if (bar is BindingNavigator)
                    {
                        otherBar = item.Navigator;
                        otherBtn = item.BtnNavVisible;
                        ownBtn = BtnNavVisible;
                    }
                    else if (bar == SearchStrip)
                    {
                        otherBar = item.SearchStrip;
                        otherBtn = item.SearchStrip.BtnV;
                        ownBtn = SearchStrip.BtnV;
                    }
                    else if (bar == BarSort)
                    {
                        otherBar = item.BarSort;
                        otherBtn = item.BarSort.BtnV;
                        ownBtn = BarSort.BtnV;
                    }
                    else if (bar == BarUser)
                    {
                        otherBar = item.BarUser;
                        otherBtn = item.BarUser.BtnV;
                        ownBtn = BarUser.BtnV;
                    }
                    else if (bar == BarDesName)
                    {
                        otherBar = item.BarDesName;
                        otherBtn = item.BarDesName.BtnV;
                        ownBtn = BarDesName.BtnV;
                    }

                    // Acts only when all three were found, the two buttons' Checked states differ
                    // and the other control's bar also sits in the shared header panel. Example:
                    // this search bar is checked and another control's search bar is unchecked and
                    // docked in the header, so that control's button goes to SetBtnsVisible with
                    // false.
                    if (otherBar != null && otherBtn != null && ownBtn != null
                        && otherBtn.Checked != ownBtn.Checked
                        && OwnerFrm.PnlHeader.Contains(otherBar))
                    {
                        StatefulToolStrip.SetBtnsVisible(otherBtn, false);
                    }
                }
            }
        }

        private void OnNavigatorParentChanged(object sender, EventArgs e)
        {
            // The navigator's own visibility button is reset on every parent change, before any
            // syncing with other controls.
            StatefulToolStrip.SetBtnsVisible(BtnNavVisible, false);

            // Syncing with the other controls happens only while the navigator lives in the form's
            // header panel.
            if (OwnerFrm.PnlHeader.Contains(Navigator) == true)
            {
                HideMatchingButtons(Navigator);
            }

            // Reordering needs a parent and a DataEntryForm host. A detached navigator (Parent
            // null) skips it, and the cast assumes the parent is a Panel.
            if (Navigator.Parent != null && Navigator.FindForm() is DataEntryForm)
            {
                ColumnHelper.SortToolBar(this.OwnerFrm, (Panel)Navigator.Parent);
            }
        }

        private void OnSelectToolBarChanged(object sender, EventArgs e)
        {
            if (OwnerFrm.PnlHeader.Contains(SearchStrip) == true)
            {
                HideMatchingButtons(SearchStrip);
            }

            // This part works on the form's active control, which need not be this one. If its
            // search bar button is unchecked while its search panel is shown, the panel is hidden
            // and BtnSibori unchecked so the two agree.
            if (!OwnerFrm.ActiveDh.SearchStrip.BtnV.Checked && OwnerFrm.ActiveDh.SearchPanel.Visible)
            {
                OwnerFrm.ActiveDh.SearchPanel.Visible = false;
                this.OwnerFrm.ActiveDh.BtnSibori.Checked = false;
            }

            // The search strip's parent panel is reordered after the visibility change; the cast
            // requires that parent to be a Panel.
            ColumnHelper.SortToolBar(SearchStrip.FindForm(), (Panel)SearchStrip.Parent);

            if (!SearchStrip.BtnV.Checked)
            {
                // When the search bar is switched off while BtnDo is checked, the Do state is
                // cleared through the form and the data is fetched again with GetSiboriData.
                if (this.BtnDo.Checked == true)
                {
                    OwnerFrm.MentBtnsChecked(BtnDo, false);
                    GetSiboriData();
                }
            }
        }

        private void OnSortComboChanged(object sender, EventArgs e)
        {
            string val;

            // While the ASingForm instance has BtnOrder checked, sort combo changes are ignored
            // entirely, the same rule the header double-click applies.
            if (this.OwnerFrm == ASingForm.Instance && ASingForm.Instance.BtnOrder.Checked)
            { return; }

            // The combo text is cut to at most 40 characters and serves both as the shown title
            // and as the lookup key; a 55-character name is used as its first 40.
            val = TextExtensions.Substr(((TToolStripComboBox)sender).Text, 0, 40);

            if (this.OwnerFrm.TextSortTitle.Text != val)
            {
                this.OwnerFrm.TextSortTitle.Text = val;
            }

            if (TextExtensions.isNotNull(((TToolStripComboBox)sender).Text) == true)
            {
                // With a sort name chosen, the view's own Sort string is cleared first. The order
                // then comes from the code written to TextSort, and the form redisplays via
                // Redisplay(0).
                Database.Table.DefaultView.Sort = "";

                // The sort code is fetched by GetTxt, keyed on the sort bar's Name and the trimmed
                // title with AttribType.prv.
                string sortCode = IdGenerator.GetTxt(BarSort.Name, val, "", AppGlobals.AttribType.prv);
                this.OwnerFrm.TextSort.Text = sortCode;
                this.OwnerFrm.Redisplay(0);
            }
            else
            {
                // An empty combo clears nothing here. It only triggers a redisplay when the form
                // has an active control and this control's data holds a record.
                if (TextExtensions.isNotNull(OwnerFrm.ActiveDh))
                {
                    if (Database.ExistRecord == true)
                        OwnerFrm.Redisplay(0);
                }
            }
        }

        private void OnSortTitleClick(object sender, EventArgs e)
        {
            // Switch is called only while the sort panel is hidden, so an open panel stays open
            // and just receives the combo's text as title.
            if (this.OwnerFrm.DPnlSort.Visible == false)
                this.OwnerFrm.DPnlSort.Switch();

            OwnerFrm.TextSortTitle.Text = CmbSort.Text;
        }

        private void OnUserBarClick(object sender, EventArgs e)
        {
            // Clicking the visibility button of a user bar with at most one item shows an
            // explanatory message built from several translated lines. Handling then continues as
            // for any other click.
            if (sender == BarUser.BtnV && BarUser.Items.Count <= 1)
            {
                Messenger.MsgS(MessageTranslator.TransMsg(30033) + "\r\n" + MessageTranslator.TransMsg(30034) + "\r\n\r\n" + MessageTranslator.TransMsg(30035) + "\r\n・" + MessageTranslator.TransMsg(45915) + "\r\n・" + MessageTranslator.TransMsg(45916) + "\r\n・" + MessageTranslator.TransMsg(45917));
            }

            // The bar is taken from the clicked button's current parent, so sender must be a
            // MacroButton hosted on a tool strip whose parent is a Panel.
            ToolStrip T = (sender as MacroButton).GetCurrentParent();
            if (OwnerFrm.PnlHeader.Contains(T) == true)
            {
                HideMatchingButtons(T);
            }

            ColumnHelper.SortToolBar(OwnerFrm, (Panel)T.Parent);
        }
        #endregion

        #region EditValStaticChanged処理

        private void OnSiboriButtonClick(object sender, EventArgs e)
        {
            // Before the panel is shown it is placed directly under the search strip, aligned to
            // its left edge. When it is already visible its position is left alone.
            if (this.SearchPanel.Visible == false)
            {
                SearchPanel.Left = SearchStrip.Left;
                SearchPanel.Top = SearchStrip.Bottom;
            }

            this.SearchPanel.Switch();
            // After Switch, BtnSibori's checked state mirrors whether the search panel ended up
            // visible.
            if (this.SearchPanel.Visible == true)
                this.BtnSibori.Checked = true;
            else
                this.BtnSibori.Checked = false;
        }

        /// <summary>
        /// Central filter routine, reached from field and value edits, operator changes, Enter keys
        /// and buttons. A condition is built when the sender is one of the edit controls or a
        /// checked MacroButton; an unchecked button instead clears the Do state and reloads.
        /// Afterwards the texts used are remembered, detail input is cleared on transaction forms
        /// and the display form is refreshed. Any exception is reported and the form's button
        /// states are reset.
        /// </summary>
        private void ApplyQuickSearch(object sender, EventArgs e)
        {
            try
            {
                // Short-circuit evaluation means the cast to MacroButton is reached only when
                // sender is not EditVal, its combo or ComboOpe.
                if (sender == EditVal || sender == EditVal.valueCombo || sender == ComboOpe || ((MacroButton)sender).Checked)
                {
                    string SQLAddStr = "";
                    bool haveAlltxt = true;

                    // The operator chosen in ComboOpe is converted by MakeOpeStr before it is
                    // passed to MakeSQLAut.
                    string Ope = MakeOpeStr(this.ComboOpe.Text);

                    // Local copies of the stored select, from, where and order-by strings go to
                    // PrepareSQL by ref. The form can therefore adjust them without changing the
                    // stored originals.
                    string selectOrgStrWith = this.SelectOrgStr;
                    string fromOrgStrWith = this.FromOrgStr;
                    string whereOrgStrWith = this.WhereOrgStr;
                    string orderByOrgStrWith = this.OrderByOrgStr;

                    // BtnDo is marked checked through the form; the third argument tells whether
                    // BtnDo itself started the search.
                    OwnerFrm.MentBtnsChecked(this.BtnDo, true, (sender == BtnDo));

                    // The extra condition starts from Sql.BetweenAnd applied to the empty string
                    // and WhereAddStr.
                    SQLAddStr = Sql.BetweenAnd(SQLAddStr, WhereAddStr);

                    // UnionActStr is reset from UnionOrgStr on every call, so PrepareSQL starts
                    // from the stored union text rather than from an earlier search's result.
                    UnionActStr = UnionOrgStr;
                    OwnerFrm.PrepareSQL(this, ref selectOrgStrWith, ref fromOrgStrWith, ref whereOrgStrWith, ref UnionActStr, ref orderByOrgStrWith);

                    // MakeSQLAut fills SQLAddStr from the chosen field, the raw value text, the
                    // converted operator and the And button state. haveAlltxt is passed by ref,
                    // and the last argument is false only when the operator combo triggered the
                    // search.
                    MakeSQLAut(SearchStrip, ref SQLAddStr, this.SearchPanel.BtnAnd.Checked, "", EditField.Text, EditVal._Text, Ope, "", ref haveAlltxt, (sender != ComboOpe));
                    // A non-empty condition triggers a reload. Without one, an operator change
                    // still clears the Do state and reloads, while other triggers only reset the
                    // form's button states.
                    if (TextExtensions.isNotNull(SQLAddStr))
                    {
                        GetSiboriData();
                    }
                    else
                    {
                        if (sender == ComboOpe)
                        {
                            OwnerFrm.MentBtnsChecked(this.BtnDo, false, (sender != BtnDo));
                            GetSiboriData();
                        }
                        else
                        {
                            OwnerFrm.ReSetBtnsChecked();
                        }
                    }
                    // History is saved here only while quick search is off. With quick search on,
                    // the Enter path in OnSearchKeyDown saves it instead, so running this on every
                    // text change adds no entries.
                    if (!this.BtnQuick.Checked)
                    {
                        SaveSearchHistory();
                    }
                }
                else
                {
                    OwnerFrm.MentBtnsChecked(this.BtnDo, false, (sender != BtnDo));
                    GetSiboriData();
                }

                // The field, value and operator texts of this search are kept in the OrgDh fields.
                // For a combo value editor, the combo's own text is read instead of EditVal.Text.
                OrgDhEditFieldText = EditField.Text;

                if (this.EditVal._isCombo)
                {
                    OrgDhEditValText = this.EditVal.valueCombo.Text;
                }
                else
                {
                    OrgDhEditValText = this.EditVal.Text;
                }

                OrgDhComboOpeText = this.ComboOpe.Text;

                // On forms listed in TranInptFrmList, detail input is cleared after filtering. The
                // form's InptDh is used when present, otherwise the active control.
                if (AppGlobals.TranInptFrmList.Contains(OwnerFrm.Name) == true)
                {
                    if (OwnerFrm.InptDh != null)
                        OwnerFrm.InptDh.MeisaiClear();
                    else
                        (OwnerFrm.ActiveDh).MeisaiClear();
                }

                // The display form redraws its data after every filter run, including the
                // reload-only path.
                if (OwnerFrm == DispForm.Frm)
                {
                    DispForm.Frm.DispData();
                }
            }
            catch (Exception E)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30029), E);
                OwnerFrm.ReSetBtnsChecked();
            }
        }
        #endregion

        #region LinkSQL処理
        /// <summary>
        /// LinkSQL is set before GetSiboriData runs, and the form's button state named LinkSQL is
        /// cleared first.
        /// </summary>
        public void GetSiboriDataByLinkSQL(string whereStr)
        {
            LinkSQL = whereStr;
            OwnerFrm.MentBtnsChecked("LinkSQL", false);
            GetSiboriData();
        }
        #endregion

        #region クイックタイム処理
        // クイック検索が有効な場合に即時に検索処理を行う。
        private void OnEditFieldClick(object sender, EventArgs e)
        {
            // Quick search runs only when Mada is false, BtnQuick is checked and a field name is
            // present; OnEditFieldLeave uses the same guard.
            if (OwnerFrm.Mada == false && BtnQuick.Checked == true && TextExtensions.isNotNull(EditField.Text))
            {
                ApplyQuickSearch(sender, e);
            }
        }

        // 上記と同じ。フォーカスが外れた時に処理する。
        private void OnEditFieldLeave(object sender, EventArgs e)
        {
            if (OwnerFrm.Mada == false && this.BtnQuick.Checked == true && TextExtensions.isNotNull(this.EditField.Text))
            {
                ApplyQuickSearch(sender, e);
            }
        }

        private void OnEditValKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the value box switches it to its text box and reconfigures it for the
            // current field with SetEdt. Focus then goes to the combo or the text part, depending
            // on _isCombo.
            if (e.KeyCode == Keys.Return)
            {
                EditVal.ShowTextBox();
                EditVal.SetEdt(this, this.EditField.Text);
                if (EditVal._isCombo)
                    EditVal.valueCombo.Focus();
                else
                    EditVal.Focus();
            }
        }

        //検索値欄のキー入力
        private void OnEditValTextChanged(object sender, EventArgs e)
        {
            // Quick search fires on text changes when Mada is false. On a SearchForm with a
            // LinkedEdt it also fires while Mada is true.
            if (this.OwnerFrm.Mada == false || (OwnerFrm is SearchForm && (OwnerFrm as SearchForm).LinkedEdt != null))
            {
                // A single space counts as empty. While SkipDhEditValTextChanged is set, the
                // return also skips the history filtering below.
                if (TextExtensions.isNotNull(EditVal._Text) && EditVal._Text != " ")
                {
                    if (SkipDhEditValTextChanged)
                        return;
                    if (this.BtnQuick.Checked == true && TextExtensions.isNotNull(EditField.Text))
                    {
                        ApplyQuickSearch(sender, e);
                    }
                }
            }


            // While the history drop-down is open, the list is rebuilt from searchHistory and
            // entries whose value does not start with the typed text are removed, ignoring case.
            // Typing "ab" keeps "ABC" and "abd" but drops "xab". Only list items are removed;
            // searchHistory itself is untouched.
            if (filterCombo.DroppedDown == true)
            {
                RefreshHistoryList(searchHistory);
                String strTxt = EditVal.Text;
                for (int Count = 0; Count < searchHistory.Count; Count++)
                {
                    if (!searchHistory[Count].val.ToUpper().StartsWith(strTxt.ToUpper()))
                    {
                        filterCombo.Items.Remove(searchHistory[Count]);
                    }
                }
            }
        }

        //検索履歴のキー入力
        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            bool bslct = sender is ToolStripComboBox;
            // Up and Down move through history only when the sender is not a ToolStripComboBox or
            // its drop-down is closed. An open combo keeps its own arrow handling, and the key is
            // marked handled in both cases.
            if (e.KeyCode == Keys.Down && (!bslct || bslct && (sender as ToolStripComboBox).DroppedDown == false))
            {
                if (filterCombo.DroppedDown == false)
                {
                    EditVal.SelectAll();  //選択状態にする
                }
                this.SelectNextHistory();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up && (!bslct || bslct && (sender as ToolStripComboBox).DroppedDown == false))
            {
                SelectPreviousHistory();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Enter applies the highlighted history item when the list is visible and closes
                // an open drop-down. It saves history when quick search is on, since
                // ApplyQuickSearch saves only when it is off, and then runs the search.
                if (filterCombo.Visible)
                {
                    ApplySearchItem();
                }
                if (filterCombo.DroppedDown)
                {
                    ShowHistoryDropDown(false);
                }
                if (this.BtnQuick.Checked)
                {
                    SaveSearchHistory();
                }
                ApplyQuickSearch(sender, e);
                return;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete removes the selected entry from searchHistory itself and rebuilds the
                // list. The drop-down reopens only when entries remain, and the key is consumed
                // only when something was selected.
                if (filterCombo.SelectedIndex >= 0)
                {
                    SearchCondition selObj = (SearchCondition)filterCombo.SelectedItem;
                    searchHistory.Remove(selObj);             //元データから削除
                    ShowHistoryDropDown(false);             //一度クリア
                    RefreshHistoryList(searchHistory);                    //クリアした状態からセット
                    if (filterCombo.Items.Count > 0)  //ある時のみ
                    {
                        ShowHistoryDropDown(true);     //追加する
                    }
                    e.Handled = true;
                }
            }
        }

        private void OnEnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ApplyQuickSearch(sender, e);
            }
        }
        #endregion

        #region 列クリック・ClickTime処理
        public void On_BtnQuick_CheckedChanged(object sender, EventArgs e)
        {
            // With quick search on, every change searches at once, so the Do button and its
            // separator are hidden; the header panel's toolbars are then reordered.
            BtnDo.Visible = !BtnQuick.Checked;
            Sepl.Visible = BtnDo.Visible;

            ColumnHelper.SortToolBar(OwnerFrm, OwnerFrm.PnlHeader);
        }

        public void On_g_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A single header click only stores the event in lastHeaderClick and starts editTimer
            // with the system double-click time. Any single-click action belongs to the timer's
            // handler.
            editTimer.Enabled = true;
            lastHeaderClick = e;
            editTimer.Interval = SystemInformation.DoubleClickTime;
            editTimer.Start();
        }

        public void On_g_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A double-click stops the pending single-click timer first, so that timer does not
            // fire for this gesture.
            if (editTimer.Enabled)
            {
                editTimer.Enabled = false;
                editTimer.Stop();
            }
            if (TextExtensions.isNotNull(Grid.CurrentCell))
            {

                // SkipHeaderSort swallows exactly one double-click and then resets itself.
                if (SkipHeaderSort)
                {
                    SkipHeaderSort = false;
                    return;
                }

                // Sortできなくする。
                if (OwnerFrm == MrpForm.Instance)
                {
                    // Header sorting is blocked on MrpForm, on CaleMakeForm except for the
                    // CALENAME column, on BomDetailForm's current form, and on ASingForm while
                    // BtnOrder is checked.
                    return;
                }
                if (OwnerFrm == CaleMakeForm.Instance && Grid.Columns[e.ColumnIndex].Name != "CALENAME")
                {
                    return;
                }
                if (OwnerFrm == BomDetailForm.CurrentForm)
                {
                    return;
                }
                if (OwnerFrm == ASingForm.Instance && ASingForm.Instance.BtnOrder.Checked)
                { return; }

                //見つからない場合はMsg表示
                if (Database.Table.Columns.Contains(Grid.Columns[e.ColumnIndex].Name) == false)
                {
                    // A grid column with no matching column in the underlying DataTable cannot be
                    // sorted; the message names its header text.
                    Messenger.MsgS(MessageTranslator.TransMsg(33282) + " ｢" + Grid.Columns[e.ColumnIndex].HeaderText + "｣");
                    return;
                }


                DataGridViewColumn GridViewSortColumn = (Grid.Columns[e.ColumnIndex]);


                // Every control on the form bound to the same table name gets saisyutoku set, and
                // this control is set explicitly as well.
                foreach (DataHouseControl tmp in OwnerFrm.DhList)
                {
                    if (tmp.Database.tName == Database.tName)
                    {
                        tmp.saisyutoku = true;
                    }
                }
                saisyutoku = true;

                // Only columns in Programmatic sort mode get the sort cycle. Other columns skip
                // it, but the cursor nudge and SetBunrColor below still run.
                if (GridViewSortColumn.SortMode == DataGridViewColumnSortMode.Programmatic)
                {
                    //クリックの度に 昇順 -> 降順 -> ソートなし の順で切り替える

                    System.ComponentModel.ListSortDirection Direction = System.ComponentModel.ListSortDirection.Ascending;

                    //Not for the sort column specified, it differs from the sort.
                    if (Grid.SortedColumn != GridViewSortColumn)
                    {
                        // Example cycle on column A: the first double-click sorts ascending, the
                        // second descending, and the third takes the else branch.
                        Direction = System.ComponentModel.ListSortDirection.Ascending;
                    }
                    //Is specified for the sort column, if the boost display is asc, I'm done in desc order.
                    else if (Grid.SortedColumn == GridViewSortColumn && Grid.SortOrder == SortOrder.Ascending)
                    {
                        Direction = System.ComponentModel.ListSortDirection.Descending;
                    }
                    //Starting state and "not sorted" (initialization).
                    else
                    {
                        // The third step clears the view sort, runs CallCalcFields(false) and
                        // returns, so the cursor nudge and SetBunrColor are skipped on that path.
                        Database.Table.DefaultView.Sort = "";
                        CallCalcFields(false);
                        return;
                    }
                    Grid.Sort(GridViewSortColumn, Direction);
                }

                // The pointer is shifted one pixel right and down from its current screen position
                // and is not moved back.
                int x = Cursor.Position.X;
                int y = Cursor.Position.Y;
                Cursor.Position = new Point(x + 1, y + 1);

                SetBunrColor();
            }
        }

        /// <summary>
        /// 現在開いているフレームのフッターにセルの値を表示する。
        /// </summary>
        public void ShowRealValOnFooter()
        {
            //明細表示を中止している間はスキップ
            if (SkipMeisaiHyoujiFlg == true)    return;
            else if (Grid.Visible == false)        return;

            if (this.OwnerFrm != null)
            {
                // The footer shows header text, bound property name and converted value, for
                // example "Qty(QTY) = 5". A current cell must exist because its column index is
                // read.
                OwnerFrm.Footer.MsgS1(Grid.Columns[Grid.CurrentCell.ColumnIndex].HeaderText
                                        + "(" + Grid.Columns[Grid.CurrentCell.ColumnIndex].DataPropertyName + ") = "
                                        + Messenger.ConvS(Grid.CurrentCell.Value));
            }
        }

        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the header row (RowIndex -1) sets isInitialized, which stops On_g_Click
            // from copying the header into EditField; a click on a data cell clears it again.
            if (e.RowIndex == -1)
            {
                isInitialized = true;
                return;
            }
            else
            {
                isInitialized = false;
            }
        }

        public void On_g_Click(object sender, EventArgs e)
        {
            // 見出し欄の場合何もしない
            if (Grid.isRowSelecter || Grid.CurrentCell == null)
            {
                return;
            }

            // 明細にない列を表示しているフレームの対応
            if (OwnerFrm == MrpForm.Instance && Grid.Columns[Grid.CurrentCell.ColumnIndex].DataPropertyName == "SKUBU")
            {
                return;
            }

            // The clicked column becomes the search field only when EditField is shown, no filter
            // is active via BtnDo and the last click was not on the header row. SetEdt then adapts
            // the value editor to that field.
            if (EditField.Visible && Grid.CurrentCell != null && !BtnDo.Checked && isInitialized == false)
            {
                EditField.Text = Grid.Columns[Grid.CurrentCell.ColumnIndex].HeaderText;
                EditVal.SetEdt(this, this.EditField.Text);
            }

            #region sort処理

            if (Grid.CurrentCell != null)
            {
                if (OwnerFrm.DPnlSort.Visible == true)
                {
                    // SetBetumei returns an array whose first element is the order expression.
                    // "<ERR>" stops all further handling, including the tree updates below. An
                    // aliased expression containing " as " or " AS " is replaced by the plain
                    // column name.
                    String OrderFieldStr = SetBetumei(Grid.Columns[Grid.CurrentCell.ColumnIndex].Name, false, true)[0];
                    if (OrderFieldStr == "<ERR>")
                        return;

                    if (TextExtensions.Pos(OrderFieldStr, " as ") > 0 || TextExtensions.Pos(OrderFieldStr, " AS ") > 0)
                    {
                        OwnerFrm.TextSortField.Text = Grid.Columns[Grid.CurrentCell.ColumnIndex].Name;
                    }
                    else
                    {
                        OwnerFrm.TextSortField.Text = OrderFieldStr;
                    }
                }
            }
            #endregion sort処理

            if (OwnerFrm.ActiveDh != null)
            {
                // Tree inputs are updated only when the active control's current row is neither
                // Deleted nor Detached and its data has a CODE field.
                if ((TextExtensions.In(OwnerFrm.ActiveDh.Database.DbState, DataRowState.Deleted, DataRowState.Detached) == false))
                {
                    if (OwnerFrm.ActiveData.FieldExist("CODE"))
                    {
                        #region kohsei処理

                        //構成系のボタンが押されていない状態で、
                        //ツリー表示を使っているときは、
                        //ツリーの表示対象を設定する。

                        if (OwnerFrm.FrmCnt.UseTreeView == true
                            && OwnerFrm.BtnKousei00.Checked == false
                            && OwnerFrm.ReverseButton.Checked == false
                            && OwnerFrm.BtnKos00.Checked == false
                            && OwnerFrm.BtnOyas00.Checked == false
                        )
                        {
                            // Applies only when the form uses a tree view and every structure
                            // button listed is unchecked; the tree input then gets the active
                            // row's code.
                            this.OwnerFrm.EditTree00.Text = OwnerFrm.ActiveData.Code;

                            string mainBumoStr = "";
                            if (OwnerFrm.ActiveData.FieldExist("BUMO"))
                            {
                                mainBumoStr = OwnerFrm.ActiveData.Bumo;
                            }
                            else if (OwnerFrm.ActiveData.FieldExist("MAINBUMO"))
                            {
                                mainBumoStr = OwnerFrm.ActiveData.MainBumo;
                            }

                            if (TextExtensions.isDefaultAllBumo(mainBumoStr, false))
                            {
                                mainBumoStr = "";
                            }

                            if (OwnerFrm == PartsStructureForm.Current)
                            {
                                // PartsStructureForm additionally receives the row's Opt value.
                                OwnerFrm.EditTreeOpt00.Text = OwnerFrm.ActiveData.Opt;
                            }
                        }


                        #endregion kohsei処理

                        // The open tree navigator receives this control's own Database code and
                        // bumo, not the active control's. BUMO is preferred over MAINBUMO, and a
                        // value accepted by isDefaultAllBumo is sent as empty.
                        if (ColumnHelper.Appeared(TreeNavigatorForm.Instance))	//ツリー展開画面が開いている場合
                        {
                            if (Database.FieldExist("CODE"))
                            {
                                TreeNavigatorForm.Instance.EditTenkaiCode.Text = Database.Code;
                            }

                            string bumon = "";
                            if (Database.FieldExist("BUMO"))
                            {
                                bumon = Database.Bumo;
                            }
                            else if (Database.FieldExist("MAINBUMO"))
                            {
                                bumon = Database.MainBumo;
                            }
                            if (TextExtensions.isDefaultAllBumo(bumon, false))
                            {
                                bumon = "";
                            }
                            TreeNavigatorForm.Instance.EditTenkaiBumo.Text = bumon;
                        }

                    }
                }
            }
        }
        #endregion

        #region 選択行の一覧

        /// <summary>
        /// 選択されている行の一覧を取得する
        /// </summary>
        public List<int> SelectedList(int Zero1 = 0, bool shoujyunn=false, string fld="")
        {
            // The selection logic lives in the grid; the arguments are passed through unchanged.
            return Grid.SelectedList(Zero1, shoujyunn, fld);   
        }
        #endregion

        #region ほか表示可能処理
        private void OnEditClick(object sender, EventArgs e)
        {
            ApplyQuickSearch(sender, e);
        }
        #endregion

        #region 編集欄取得
        /// <summary>
        /// フォーカスが当たっている編集用コントロール取得
        /// </summary>
        /// <returns></returns>
        public EditDbControl GetFocusedEdit()
        {
            // Without a detail panel, null is returned. The first pass returns the EditDbControl
            // whose edit box or combo has focus. The second returns the first one that uses a
            // search button with a null button Tag, otherwise null.
            if (MeisaiPanel == null)
            {
                return null;
            }

            foreach (Control c in MeisaiPanel.Controls)
            {
                if (c is EditDbControl)
                {
                    EditDbControl cc = (EditDbControl)c;
                    if (cc.EditDbEdt0.Focused || cc.EditDbCmb0.Focused)
                    {
                        return c as EditDbControl;
                    }
                }
            }

            foreach (Control c in MeisaiPanel.Controls)
            {
                if (c is EditDbControl)
                {
                    EditDbControl cc = (EditDbControl)c;
                    if (cc._UseSearchBtn)
                    {
                        if (cc.EditDbBtn0.Tag == null)
                        {
                            return c as EditDbControl;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 取込用：フォーカスが当たっている編集用コントロール取得
        /// </summary>
        /// <returns></returns>
        public EditDbControl GetFocusedEditTorikomi()
        {
            // Unlike GetFocusedEdit, only the focused pass is done, so null comes back when no
            // edit box or combo has focus.
            if (MeisaiPanel == null)
            {
                return null;
            }

            foreach (Control c in MeisaiPanel.Controls)
            {
                if (c is EditDbControl)
                {
                    EditDbControl cc = (EditDbControl)c;
                    if (cc.EditDbEdt0.Focused || cc.EditDbCmb0.Focused)
                    {
                        return c as EditDbControl;
                    }
                }
            }
            return null;
        }
        #endregion

        #region Headerの色を再読み込みする
        /// <summary>
        /// Headerの色を再読み込みする 関連するDBすべて見に行くが絞り込んでいるときは色は消えない
        /// </summary>
        public void ResetHeaderColor()
        {
            // Covers this control, controls linked to it through AlterDh in either direction, and
            // controls sharing its AlterDh. When this control has no AlterDh, every other control
            // without one also matches. Only headers in HeaderSiboriColumnColor go back to
            // SystemColors.Control.
            foreach (DataHouseControl item in OwnerFrm.DhList)
            {
                //自身か自身の類似テーブルを持つDh
                if (item == this || item.AlterDh == this
                    || item == this.AlterDh || item.AlterDh == this.AlterDh)
                {
                    foreach (DataGridViewColumn col in item.Grid.Columns)
                    {
                        if (col.HeaderCell.Style.BackColor == AppGlobals.HeaderSiboriColumnColor)
                        {
                            col.HeaderCell.Style.BackColor = SystemColors.Control;
                        }
                    }
                }
            }
        }
        #endregion
        #region 指定フィールドを絞込みヘッダー色にする
        /// <summary>
        /// 指定フィールドを絞込みヘッダー色にする
        /// </summary>
        public void SetHeaderColor(string fld)
        {
            // An empty field name colours nothing. Matching uses the same AlterDh rule as
            // ResetHeaderColor.
            if (!TextExtensions.isNotNull(fld))
            {
                return;
            }
            foreach (DataHouseControl item in OwnerFrm.DhList)
            {
                //自身か自身の類似テーブルを持つDh
                if (item == this || item.AlterDh == this
                    || item == this.AlterDh || item.AlterDh == this.AlterDh)
                {
                    foreach (DataGridViewColumn col in item.Grid.Columns)
                    {
                        // Only the first column with that name in each grid is coloured.
                        if (col.Name == fld)
                        {
                            col.HeaderCell.Style.BackColor = AppGlobals.HeaderSiboriColumnColor;
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region Required Color
        /// <summary>
        /// 必須入力色設定
        /// </summary>
        /// <param name="OnNullErr">未入力をエラー表示するか</param>
        public void SetRequiredColor(bool OnNullErr = true)
        {
            // Nothing is coloured for read-only controls, in Del or MinusJitu mode, or when the
            // current row is deleted.
            if (ReadOnly || ReadOnlyMei || OwnerFrm == null)
            {
                return;
            }
            if (TextExtensions.In(OwnerFrm.SelectedDMode, TDMode.Del, TDMode.MinusJitu))
            {
                return;
            }
            if (TextExtensions.In(Database.DbState, DataRowState.Deleted))
            {
                return;
            }

            Color bgColor = AppGlobals.NotReadOnlyColor;
            Color bgColorNull = AppGlobals.RequiredColor;

            // With the colour-required menu checked, an empty required field gets RequiredColor
            // even when OnNullErr is false; otherwise it stays NotReadOnlyColor.
            if (this.OwnerFrm.MenuColorRequiredField.Checked == true)
            {
                bgColor = AppGlobals.RequiredColor;
            }

            if (this.Database.ExistRecord == false)
            {
                if (this.OwnerFrm.MenuColorRequiredField.Checked == true)
                {
                    bgColorNull = AppGlobals.RequiredColor;
                }
                else
                {
                    bgColorNull = AppGlobals.NotReadOnlyColor;
                }
            }

            if (MeisaiPanel != null && MeisaiPanel.Visible)
            {
                // When a handler is attached and StartEvent is set, that handler does all the
                // colouring and the loop below is skipped.
                if (On_SetRequiredColor != null && StartEvent)      //スレッドがぶつからない様に
                {
                    On_SetRequiredColor.Invoke(OnNullErr);
                    return;
                }

                foreach (object c in MeisaiPanel.Controls)
                {
                    if (c is EditDbControl)
                    {
                        EditDbControl eu = (EditDbControl)c;
                        if (RequiredList.Contains(eu._DataField))
                        {
                            // Only required fields that are not integer typed, not read-only and
                            // not already showing one of the three read-only colours are touched.
                            if (TextExtensions.NotIn(eu._FieldType, AppGlobals.TFieldType.ftInteger) && !eu._ReadOnly && TextExtensions.NotIn(eu._BackColor, AppGlobals.ReadOnlyColor, AppGlobals.NoFixReadOnlyColor, AppGlobals.FixReadOnlyColor))
                            {
                                Color tmpColor;

                                //入力済み
                                if (TextExtensions.isNotNull(eu._StrVal))
                                {
                                    tmpColor = AppGlobals.NotReadOnlyColor;
                                }
                                //まだ未入力
                                else
                                {
                                    tmpColor = bgColor;
                                }

                                //nullをエラーとするとき
                                if (OnNullErr)
                                {
                                    // With OnNullErr, a decimal field counts as empty when blank
                                    // or when it parses and ConvD gives 0, as for "0.00". With the
                                    // menu checked it gets bgColorNull and the remaining steps are
                                    // skipped.
                                    if (TextExtensions.In(eu._FieldType, AppGlobals.TFieldType.ftDecimal))
                                    {
                                        if (TextExtensions.isNull(eu._StrVal) || (decimal.TryParse(eu._StrVal, out _) && Messenger.ConvD(eu._StrVal) == 0))
                                        {
                                            if (this.OwnerFrm.MenuColorRequiredField.Checked == true)
                                            {
                                                tmpColor = bgColorNull;
                                                eu._BackColor = tmpColor;
                                                continue;
                                            }
                                        }
                                    }

                                    // For the other cases, a blank field with the menu checked
                                    // gets bgColorNull. Everything else ends up NotReadOnlyColor,
                                    // overriding the earlier choice.
                                    if (TextExtensions.isNull(eu._StrVal) && this.OwnerFrm.MenuColorRequiredField.Checked == true)
                                    {
                                        //エラー表示
                                        tmpColor = bgColorNull;
                                    }
                                    else
                                    {
                                        tmpColor = AppGlobals.NotReadOnlyColor;
                                    }
                                }
                                eu._BackColor = tmpColor;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 必須入力色を元に戻す
        /// </summary>
        public void SetRequiredColorOff()
        {
            Color bgColor = AppGlobals.NotReadOnlyColor;
            if (MeisaiPanel != null && MeisaiPanel.Visible)
            {
                foreach (object c in MeisaiPanel.Controls)
                {
                    if (c is EditDbControl)
                    {
                        EditDbControl eu = (EditDbControl)c;
                        if (RequiredList.Contains(eu._DataField))
                        {
                            // Only fields whose inner edit box shows RequiredColor or NeedColor
                            // are reset to NotReadOnlyColor; read-only and other colours stay.
                            if (TextExtensions.In(eu.EditDbEdt0.BackColor, AppGlobals.RequiredColor, AppGlobals.NeedColor))
                            {
                                eu._BackColor = bgColor;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region 構成とかで「すべて」の対応
        /// <summary>
        /// 構成とかで「すべて」の対応
        /// </summary>
        /// <param name="WhereStr"></param>
        /// <param name="forUpdate">updateするかどうか</param>
        /// <returns></returns>
        public string MakeWhereStrKouseiHyouji(string WhereStr, out string withStr, bool forUpdate = true)
        {
            // withStr is assigned empty up front, so callers get a value even on early returns.
            // The where text comes back unchanged unless a structure display is active and the
            // text mentions saiki.
            withStr = "";
            if (!NowKouseiHyouji())
            {
                return WhereStr;
            }
            string strWith = WithActStr + "\r\n";
            if (TextExtensions.isNull(strWith))
            {
                return WhereStr;
            }
            if(!WhereStr.Contains("saiki"))
            {
                return WhereStr;
            }
            string str = WhereStr.Trim();
            string withStr2 = "";
            // For non-update callers and for SQL Server, the WITH text goes out through withStr.
            // For Oracle updates it is instead embedded inside each generated IN subquery, and
            // non-update callers get the original where text back.
            if (!forUpdate || Sql.DBType == TDBType.MSSQLType)
            {
                withStr = strWith;
            }
            else if (Sql.DBType == TDBType.OracleType)
            {
                withStr2 = strWith;
            }
            if (!forUpdate)
            {
                return WhereStr;
            }
            string fld;
            // Each "=saiki.<field>" in the trimmed text becomes " in(<with> select <field> from
            // saiki)". On SQL Server, "A.CODE=saiki.CODE and X=1" becomes "A.CODE in( select CODE
            // from saiki) and X=1". The loop ends when no name is found or the scanned text runs
            // empty.
            do
            {
                fld = ExtractSaikiName(ref WhereStr);
                if (TextExtensions.isNotNull(fld))
                {
                    str = str.Replace("=saiki." + fld, " in(" + withStr2 + " select " + fld + " from saiki)");
                }
            } while (!TextExtensions.isNull(fld) && !TextExtensions.isNull(WhereStr));
            return str;
        }
        /// <summary>
        /// saiki.に続く文字群をスペースまで探して切り取る
        /// </summary>
        /// <param name="SQLText"></param>
        /// <returns></returns>
        private string ExtractSaikiName(ref string SQLText)
        {
            // Finds "saiki." and returns the trimmed characters after it up to the next space.
            // SQLText is cut from the front when a space follows and emptied otherwise, which ends
            // the caller's loop.
            string txt = SQLText.Trim();
            int pos = TextExtensions.Pos(txt, "saiki.");
            if (pos < 0)
            {
                SQLText = "";
                return "";
            }
            txt = TextExtensions.Substr(txt, pos + "saiki.".Length);
            int spcPos = TextExtensions.Pos(txt, " ");
            if (spcPos > 0)
            {
                txt = TextExtensions.Substr(txt, 0, spcPos);
                SQLText = TextExtensions.Substr(SQLText, spcPos);
            }
            else
            {
                SQLText = "";
            }
            return txt.Trim();
        }
        /// <summary>
        /// Gridが構成系の表示をしている時
        /// </summary>
        /// <returns></returns>
        public bool NowKouseiHyouji()
        {
            // True when the grid reports a "tree" element or when BtnKousei00, BtnKos00,
            // BtnOyas00, ReverseButton, BtnSeiban00, BtnSOrder00 or BtnPOrder00 is checked.
            if (Grid.GridExist("tree")
                || OwnerFrm.BtnKousei00.Checked == true
                || OwnerFrm.BtnKos00.Checked == true
                || OwnerFrm.BtnOyas00.Checked == true
                || OwnerFrm.ReverseButton.Checked == true
                || OwnerFrm.BtnSeiban00.Checked == true
                || OwnerFrm.BtnSOrder00.Checked == true
                || OwnerFrm.BtnPOrder00.Checked == true          //PlanOrderも構成ツリーのように扱う
                )
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 新規行にフォーカスをあてる
        private void OnRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // FocusNewRow is a one-shot request. The first rows-added event after it is set stores
            // that index in NewRowNum and clears the flag, and later additions are ignored.
            if (FocusNewRow)
            {
                NewRowNum = e.RowIndex;
                FocusNewRow = false;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; the base class then
            // disposes the control itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
