/*
 * Runs this dock form's setup after load, its first-show setup, and its close and cleanup, and
 * keeps the SQL WHERE and sort history lists. Each_AfterLoad restores the saved control state,
 * menus, splitter positions and detail-panel sorting for every data house in DhList. TX00_Shown
 * then trims the menus, builds the SQL panel header, turns on each data house's events and calls
 * the Each_Shown and Each_AfterShown hooks in that order. TX00_FormClosing asks about open
 * transactions and unsaved edits, then saves search history, control state and layout.
 * OnFormClosedCleanup unhooks handlers and frees the grids and data. History entries go through
 * CommonLib keyed by user, form or sort-bar name and a title cut to 40 characters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;
using AlneNix;
using System.Reflection;

namespace OrderEntry
{
    // 現サブモジュールの全画面入力・照会・一覧・レポート系を元に
    // 更に機能を増幅できる様なベースを作る

    public partial class DataEntryForm : DockContent
    {

        #region // Form Loaded後関連

        /// <summary>
        /// Overridable setup that runs once the form has loaded. It reads the saved header state
        /// before the MultiLineSet check, so that check sees the restored BtnV state. The final
        /// loop leaves StartEvent false on each data house, and TX00_Shown sets it back to true.
        /// </summary>
        public virtual void Each_AfterLoad()
        {
            // Binds the user buttons for every data house, both main and sub, before the menu and
            // function list are built.
            foreach (DataHouseControl _Dh in DhList)
            {
                BindUserButtons(_Dh);
            }
            // 下ヘッダに付くボタンのテキスト幅を整える
            LblUeBtn.Left = LblUeTitle.Left + LblUeTitle.Width ;

            MakeObjFuncList();
            ClickInvoker.ZokuseiSet(this);
            ClickInvoker.ZokuseiSet(MenuMain);

            // Restores the saved state of the header controls. The condition panel is restored
            // after the multi-select check that follows.
            ClickInvoker.AllReadControlEnv(PnlHeader);
            if (BarMultiSelect.BtnV.Checked) { MultiLineSet(); }
            ClickInvoker.AllReadControlEnv(DockPanelCondition);
            // Only ReadWrite2 permission on the drop-down list setting keeps its menu item usable;
            // every other level disables it.
            if (PermissionChecker.MyKengen(AppStartup.FileLib.envDropDownList) != TKengen.ReadWrite2) { subMenuItem1.Enabled = false; }
            // tmpUseDDList is 0 when the settings screen made no change. A value of 1 means use
            // the drop-down list, and any other nonzero value means do not. It is reset to 0 here
            // so the pending change is applied only once.
            if (AppGlobals.tmpUseDDList != 0)
            {
                // 設定画面内での変更が有った場合は変更後の設定を読込
                subMenuItem1.Checked = (AppGlobals.tmpUseDDList == 1);
                // Writes the pending choice into the shared setting, so other forms read it too.
                SystemSettings.UseDropDownList = (AppGlobals.tmpUseDDList == 1);
                AppGlobals.tmpUseDDList = 0;
            }
            else
            {
                //そうでなければ単なる値読込
                subMenuItem1.Checked = SystemSettings.UseDropDownList;
            }
            // With read-only SQL permission the SQL menu stays enabled for viewing, but the
            // execute and cancel buttons are turned off.
            if (AppStartup.Sessions.MyKengen(Fields.fcXSQL) == TKengen.ReadOnly2)
            {
                MenuSQL.Enabled = true;
                DPanelSQL.BtnDo.Enabled = false;
                DPanelSQL.BtnCancel.Enabled = false;
            }
            if (BarYose.BtnV.Checked)
            {
                // In DockStyle mode all four alignment buttons are cleared instead of reapplied.
                if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
                {
                    // DockStyle時は、寄せ無しにしておかないとペイントに影響してちらつきの原因となるので、
                    // やむを得ず、下記事前措置を施している
                    BtnLeftYose.Checked = false;
                    BtnUeYose.Checked = false;
                    BtnSitaYose.Checked = false;
                    BtnMigiYose.Checked = false;
                }
                else
                {
                    MacroButton btnChecked = null;
                    // Replays a click on the first checked alignment button other than BtnV, which
                    // re-applies the saved alignment. The break makes sure only one alignment is
                    // applied.
                    foreach (MacroButton _Btn in BarYose.Items)
                    {
                        if (_Btn != BarYose.BtnV && _Btn.Checked)
                        {
                            btnChecked = _Btn;
                            ClickInvoker.Click(btnChecked, true);
                            break;
                        }
                    }
                }
            }
            // If any user filter button is checked after the restore, the main data house becomes
            // the active one and its filtered data is fetched at once.
            MainDh.BarUser.SetBtnCheckedList();
            if (MainDh.BarUser.BtnCheckedList.Count > 0)
            {
                ActiveDh = MainDh;
                ActiveData = MainDh.Database;
                ActivePnl = PnlBaseMain;
                MainDh.GetSiboriData();
            }
            // For multi-table forms, the original checked states of the main data house's bars are
            // stored in its Org* fields.
            if (AppGlobals.MultiTblFrm.Contains(Name))
            {
                if (SubDh != null)
                { SubDh.BarUser.SetBtnCheckedList(); }
                MainDh.OrgBarUserBtnVChecked = MainDh.BarUser.BtnV.Checked;
                MainDh.OrgBarDesNameBtnVChecked = MainDh.BarDesName.BtnV.Checked;
                MainDh.OrgSlctBtnVChecked = MainDh.SearchStrip.BtnV.Checked;
                MainDh.OrgBtnSiboriChecked = MainDh.BtnSibori.Checked;
            }

            // Panel配置
            int adiHouhou = 0;
            // A maximized window gets an extra 19 on the bottom margin. For example, a footer of
            // 30 makes the fill margin 49 instead of 30.
            if (WindowState == FormWindowState.Maximized) { adiHouhou = 19; }
            // Fills the form with SplitBase, leaving room at the bottom for the footer.
            ClickInvoker.SetFill(SplitBase, this, 0, Footer.Height + adiHouhou);

            // Each side panel reopens at the width stored in its Tag when its toggle is on, and
            // collapses to 0 when the toggle is off. The left and right casts need an int Tag
            // whenever their button is checked; the navi panel also checks the Tag type first.
            if (FrmCnt.UseNaviPanel)
            {
                if (BarNaviPnl.BtnV.Checked && BasePnlCenter.Tag is int)
                {
                    BasePnlCenter.SplitterDistance = (int)BasePnlCenter.Tag;
                }
                else
                {
                    BasePnlCenter.SplitterDistance = 0;
                }
            }
            if (FrmCnt.UseLeftPanel)
            {
                if (BtnLeftRightLeft.Checked)
                {
                    SpltrLeft.SplitPosition = (int)SpltrLeft.Tag;
                }
                else
                {
                    SpltrLeft.SplitPosition = 0;
                }
            }
            if (FrmCnt.UseRightPanel)
            {
                if (BtnLRRight.Checked)
                {
                    RightSplitter.SplitPosition = (int)RightSplitter.Tag;
                }
                else
                {
                    RightSplitter.SplitPosition = 0;
                }
            }

            // Hooks the message panel's Do button and sizes the message label to fill the panel
            // below its header.
            DPnlTxMessage.BtnDo.Click += new System.EventHandler(UpdateMessage);
            ClickInvoker.SetFill(LblTxMessage, DPnlTxMessage, DPnlTxMessage.Header.Bottom, valueCaptionLabel.Height, 3);

            // Resumes layout only after all sizes and splitter positions are set, so the form lays
            // out once with the final values.
            ResumeLayoutAll();

            // A Tag of "did" is compared by reference to the literal. It is cleared before
            // SortEditDb runs so the navi detail panel is sorted again.
            if (FrmCnt.UseNaviPanel)
            {
                if (PnlNaviMeisai.Tag == (object)"did")
                { PnlNaviMeisai.Tag = null; }
                ClickInvoker.SortEditDb(PnlNaviMeisai);
            }

            // isPgr is true for the listed detail and master forms. Their detail panels are not
            // re-sorted in the loop below.
            bool isPgr = TextExtensions.In(this, BomDetailForm.CurrentForm, ItemMasterForm.Current, BomMasterForm.Instance, ItemDetailForm.Instance);
            foreach (DataHouseControl _Dh in DhList)
            {
                // StartEvent stays false until TX00_Shown, which keeps the macro buttons inert
                // during setup. The sort combo text is also cleared.
                _Dh.StartEvent = false;
                _Dh.CmbSort.Text = "";
                if (_Dh.MeisaiPanel != null && !isPgr)
                {
                    // Skips the navi detail panel when its Tag reads "did" at this point, so that
                    // panel is not sorted a second time.
                    if (_Dh.MeisaiPanel != PnlNaviMeisai || _Dh.MeisaiPanel.Tag != (object)"did")
                    {
                        if (_Dh.MeisaiPanel.Tag == (object)"did")
                        { _Dh.MeisaiPanel.Tag = null; }
                        ClickInvoker.SortEditDb(_Dh.MeisaiPanel);
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the Parent chain recursively and returns the first TabPage it meets, including
        /// ctrl itself. It returns null when no ancestor is a TabPage.
        /// </summary>
        private TabPage FindTabPage(Control ctrl)
        {
            if (ctrl is TabPage) { return ctrl as TabPage; }
            if (ctrl.Parent != null){return  FindTabPage(ctrl.Parent); }
            return null;
        }


        #endregion


        #region // Form Shown後関連
        /// <summary>
        /// First-show handler. Most of its work runs inside a try block, so a failure is reported
        /// and does not reach the caller. The timer and focus steps after the catch run even when
        /// setup failed.
        /// </summary>
        public void TX00_Shown(object sender, System.EventArgs e)
        {
            try
            {
                // While CaleOpened is false, the handler only clicks the title button and returns.
                // All the setup below runs only when CaleOpened is true.
                if (!CaleOpened)
                {
                    // Mono raises Shown inside Show; .NET posts it, so the code that opened the screen
                    // finishes on it before it closes. Under Mono the close is posted likewise.
                    if (Type.GetType("Mono.Runtime") != null) { BeginInvoke(new MethodInvoker(delegate { ClickInvoker.Click(BtnTitle00, true); })); return; }
                    // On .NET the click runs directly inside this handler.
                    ClickInvoker.Click(BtnTitle00, true);
                    return;
                }

                if (DesignMode) { return; }

                AppGlobals.SkipWriteingMacro = true;

                // Forms listed in ActFrm open with a new record by clicking BtnNew000.
                if (AppGlobals.ActFrm.Contains(Name))
                {
                    ClickInvoker.Click(BtnNew000, true);
                }
                // Appends a translated remote marker to the title for transaction input forms when
                // remote action is on, and for ReceOrderForm when remote receive is on. The main
                // read form and the write form are always excluded.
                if (ActiveDh != null && this != TranReadForm.MainForm && this != TranWriteForm.Instance)
                {
                    if (TextExtensions.NotIn(this, ReceOrderForm.Frm, UDbub.Current, AllocationForm.Instance)
                        && AppGlobals.TranInptFrmList.Contains(Name) && SystemSettings.UseRemoteAct
                        || this == ReceOrderForm.Frm && SystemSettings.UseRemoteRece)
                    { BtnTitle00.Text += " (" + MessageTranslator.TransMsg(45543) + ")"; }
                }

                // Shows a diagnostic message when the multi-select bar is visible with more than 3
                // items but the main data house has no KeyWord.
                if (BarMultiSelect.Visible && TextExtensions.isNull(MainDh.KeyWord) && BarMultiSelect.Items.Count > 3)
                {
                    Msg("BarMaster ga Visible nanoni Each de KeyField no setteiga dekite imasenn");
                }

                EditMaster00.Text = MessageTranslator.TransMsg(28245);

                // TreeView系フォームにて、値が無い時は初期値を読み込む。
                if (TextExtensions.isNull(EditTree00.Text))
                {
                    // Empty tree code, department and option fields take the shared default values
                    // from AppGlobals.
                    EditTree00.Text = AppGlobals.cnstCode;
                }
                if (TextExtensions.isNull(EditTreeBumo00.Text))
                {
                    EditTreeBumo00.Text = AppGlobals.cnstBumo;
                }
                if (TextExtensions.isNull(EditTreeOpt00.Text))
                {
                    EditTreeOpt00.Text = AppGlobals.cnstOpt;
                }


                if (TextExtensions.isNull(EditPrtsYuukDateS00.Text))
                {
                    // Empty start and end date fields are filled with ShowDateFormatY4 applied to
                    // the fixed start and end strings.
                    EditPrtsYuukDateS00.Text = UiMessages.ShowDateFormatY4("000000011");
                }
                if (TextExtensions.isNull(EditPrtsYuukDateE00.Text))
                {
                    EditPrtsYuukDateE00.Text = UiMessages.ShowDateFormatY4("999999991");
                }

                ClickInvoker.SortToolBar(this, PnlHeader);
                // The SizeChanged handler is attached after the toolbar is sorted, so the initial
                // sort does not trigger it.
                PnlHeader.SizeChanged += new EventHandler(On_pnlHeader_SizeChanged);

                // ヘッダバーのボタンに機能を整備して抽象化可能な形にする
                SettsBtnMenu(PnlHeader);

                // Input forms (other than the four listed) and view forms lose the conversion menu
                // item. Read-only data houses lose it as well, and the parent menu is dropped once
                // it has no items left.
                if (AppGlobals.InptFrm.Contains(Name) && TextExtensions.NotIn(this, AllocationPanel.Current, PurchaseEntryForm.Current, ReceOrderForm.Frm, TranReadForm.MainForm)
                    || AppGlobals.ViewFrmList.Contains(Name))
                {
                    MenuDataKanri.DropDownItems.Remove(MenuHenkan);
                }
                if (ActiveDh != null && ActiveDh.ReadOnly)
                {
                    MenuDataKanri.DropDownItems.Remove(MenuHenkan);
                }
                if (MenuDataKanri.DropDownItems.Count == 0)
                {
                    MenuMain.Items.Remove(MenuDataKanri);
                }

                // The temporary-write menu is used only in open-read-only mode, and only for a
                // form and main data house that are writable. Clicking it once with simulate set
                // and then unchecking it leaves the item visible but unchecked. Otherwise the item
                // is removed from the menu bar.
                MenuTempCanWrite.Enabled = SystemSettings.OpenReadOnlyMode;
                if (SystemSettings.OpenReadOnlyMode && !ThisReadOnly && !MainDh.ReadOnly && MenuTempCanWrite.Available)
                {
                    ClickInvoker.Click(MenuTempCanWrite, true);
                    MenuTempCanWrite.Visible = true;
                    MenuTempCanWrite.Checked = false;
                }
                else
                {
                    MenuMain.Items.Remove(MenuTempCanWrite);
                }

                // A condition panel with at most one control has no conditions to edit, so its
                // menu item is removed. The settings menu goes too if it ends up empty.
                if (DockPanelCondition.Controls.Count <= 1)
                {
                    MenuSettei.DropDownItems.Remove(MenuJyouken);
                    if (MenuSettei.DropDownItems.Count <= 0)
                    {
                        MenuMain.Items.Remove(MenuSettei);
                    }
                }

                if (BarSeibanHyouji.Visible)
                {
                    // Selecting a project code clears the order checks. A blank entry at index 0
                    // lets the user choose no code.
                    CmbSeiban00.SelectedIndexChanged += new EventHandler(ClearOrderChecks);
                    if (!CmbSeiban00.Items.Contains(""))
                    {
                        CmbSeiban00.Items.Insert(0, "");
                    }
                    // Except for the three listed forms, a list with fewer than 20 entries is
                    // topped up with the newest 30 codes.
                    if (TextExtensions.NotIn(this, CostLedgerForm.Current, TeikiTreeForm.Current) && CmbSeiban00.Items.Count < 20 && TextExtensions.NotIn(this, EstimateForm.Instance))
                    {
                        SetCmbSeiban(CmbSeiban00, 30);
                    }
                }

                // SQlバーのコントロールを追加
                DPnl10Key.Header.Items.Remove(DPnl10Key.BtnMini);
                DPnlCale.Header.Items.Remove(DPnlCale.BtnMini);
                // Removing and re-adding BtnCancel moves it to the end of the header, so the combo
                // and save button added next follow it.
                DPanelSQL.Header.Items.Remove(DPanelSQL.BtnCancel);   // 「ＳＱＬ編集・実行」ボタンの煩わしさ改善用の　布石
                DPanelSQL.Header.Items.Add(DPanelSQL.BtnCancel);      // 「ＳＱＬ編集・実行」ボタンの煩わしさ改善用の　布石
                DPanelSQL.BtnCancel.Text = HeaderStrip.cWhereKu;
                DPanelSQL.Header.Items.Add(sqlComboBox);
                DPanelSQL.Header.Items.Add(tempButton2);
                // BtnCancel now shows or hides the WHERE history controls, Ctrl+Delete in the
                // combo clears the list, and the save button stores the current WHERE text.
                DPanelSQL.BtnCancel.Click += new EventHandler(ToggleSqlPanel);
                sqlComboBox.SelectedIndexChanged += new EventHandler(LoadWhereHistory);
                sqlComboBox.KeyDown += new KeyEventHandler(OnWhereKeyDown);
                tempButton2.Click += new EventHandler(SaveWhereHistory);
                DPanelSQL.Header.ReadPos("");
                if (!sqlComboBox.Items.Contains(""))
                {
                    // Keeps a blank entry at index 0. SaveWhereHistory inserts new titles at index
                    // 1, right after it.
                    sqlComboBox.Items.Insert(0, "");
                }
                sqlComboBox.Text = "";
                tempButton2.Text = MessageTranslator.TransMsg(27);
                // The history combo and save button start hidden until ToggleSqlPanel shows them.
                sqlComboBox.Visible = false;
                tempButton2.Visible = false;
                //ＳＱＬ編集・実行ボタンの煩わしさ改善用の　布石
                DPanelSQL.BtnCancel.ToolTipText = MessageTranslator.TransMsg(36374);
                DPanelSQL.Header.Items.Remove(DPanelSQL.Spacer2);

                ClickInvoker.CheckPnlInPnl(this);

                // Turns on every data house now that the form is shown.
                foreach (DataHouseControl _Dh in DhList)
                {
                    // マクロボタンを有効にする
                    _Dh.StartEvent = true;

                    // 照会で内容が見つからなかった時は入力欄をクリアに
                    if (_Dh.Database.RecordCount_Old == 0) { _Dh.MeisaiClear(); }

                    // A blank first entry in each sort combo lets SaveSortHistory skip index 0
                    // when it trims the oldest title.
                    if (!_Dh.CmbSort.Items.Contains(""))
                        _Dh.CmbSort.Items.Insert(0, "");
                }

                boxButton3.Image = BRABERIO.Properties.Resources.Torikomi;
                Mada = false;

                // Marks the form as shown before the per-form hooks run, so they can rely on it.
                thisShown = true;

                // Each_Shown runs before Each_AfterShown, which may load all data.
                Each_Shown(sender, e);
                Each_AfterShown();

                AppGlobals.SkipWriteingMacro = false;
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show("Err in Shown", ex);
            }
            // The startup timer runs only when FrmCnt gives a positive interval.
            TimerStarted.Enabled = FrmCnt.TimerStartedInterval > 0;
            if (TimerStarted.Enabled) { TimerStarted.Interval = FrmCnt.TimerStartedInterval; }

            // Focuses the first writable input in tab order in the navi detail panel and selects
            // its text. Otherwise it focuses the active data house's grid.
            if (PnlNaviMeisaiIsVisible() && TextExtensions.isNotNull(PnlNaviMeisai.Controls))
            {
                foreach (Control _Control in PnlNaviMeisai.Controls.Cast<Control>().OrderBy(p=>p.TabIndex))
                {
                    if (_Control is EditDbControl && !((EditDbControl)_Control)._ReadOnly)
                    {
                        ((EditDbControl)_Control).SetFocus();
                        ((EditDbControl)_Control).EditDbEdt0.SelectAll();
                        break;
                    }
                }
            }
            else if (ActiveDh != null && TextExtensions.isNotNull(ActiveDh.Grid))
            {
                ActiveDh.Grid.Focus();
            }
        }
        #endregion


        #region // Header MenuCtl関連

        /// <summary>
        /// Sets Change to match whether the required-field coloring menu item is checked.
        /// </summary>
        public void ColorField()
        {
            if (MenuColorRequiredField.Checked)
            {
                Change = true;
            }
            else
            {
                Change = false;
            }
        }

        #endregion

        /// <summary>
        /// Empty hook that derived forms can override.
        /// </summary>
        public virtual void On_DebBtn_Click(object sender, EventArgs e)
        {
        }


        #region // 名前短縮関連

        /// <summary>
        /// Grows and shrinks Width by one, which raises the resize and layout events while leaving
        /// the final size unchanged.
        /// </summary>
        public void SetDh_g()
        {
            Width += 1;
            Width -= 1;
        }

        #endregion

        #region // 汎用設定専用SQLエディット＆実行 表示コントロール

        /// <summary>
        /// Ctrl+Delete clears the WHERE history list after the user confirms, leaving only the
        /// blank entry. Only the combo's list is cleared here; stored entries are not deleted.
        /// </summary>
        private void OnWhereKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return && e.Control && e.KeyCode == Keys.Delete)
            {
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33558)))
                { return; };
                sqlComboBox.Items.Clear();
                sqlComboBox.Items.Add("");
                sqlComboBox.Text = "";
            }
        }
        /// <summary>
        /// Stores the active data house's WHERE text under the combo title and moves that title to
        /// index 1, just after the blank entry. With more than 20 items, the last one (the oldest)
        /// is deleted from storage and from the list. For example, a 21st save removes item 20.
        /// </summary>
        private void SaveWhereHistory(object sender, EventArgs e)
        {
            if (TextExtensions.isNotNull(sqlComboBox.Text) && TextExtensions.isNotNull(ActiveDh.MemoWhere.Text))
            {
                // Titles are cut to 40 characters, so two names that match in their first 40
                // characters share one stored entry.
                string title = TextExtensions.Substr(sqlComboBox.Text, 0, 40);
                CommonLib.WriteCnt(AppGlobals.MyUserID, this.Name, title, "", "", 0, 0, ActiveDh.MemoWhere.Text, AppGlobals.AttribType.prv);
                if (sqlComboBox.Items.Contains(title)) { sqlComboBox.Items.Remove(title); }
                sqlComboBox.Items.Insert(1, title);
                sqlComboBox.Text = title;
                if (sqlComboBox.Items.Count > 20)
                {
                    title = TextExtensions.Substr(sqlComboBox.Items[sqlComboBox.Items.Count - 1].ToString(), 0, 40);
                    CommonLib.DelCnt(AppGlobals.MyUserID, this.Name, title, "", AppGlobals.AttribType.prv);
                    sqlComboBox.Items.RemoveAt(sqlComboBox.Items.Count - 1);
                }
            }
        }

        /// <summary>
        /// Loads the WHERE text saved under the selected title into the active data house. A blank
        /// selection clears it.
        /// </summary>
        private void LoadWhereHistory(object sender, EventArgs e)
        {
            if (TextExtensions.isNotNull(sqlComboBox.Text))
            {
                string title = TextExtensions.Substr(sqlComboBox.Text, 0, 40);
                string savedWhere = CommonLib.GetTxt(this.Name, title, "", AppGlobals.AttribType.prv);
                ActiveDh.MemoWhere.Text = savedWhere;
            }
            else
            {
                ActiveDh.MemoWhere.Text = "";
            }
        }


        /// <summary>
        /// Stores the sort text under its title and adds that title to the end of the sort combo,
        /// so the oldest title is first. When more than 20 items remain, the oldest is dropped from
        /// storage and from the list. It sits at index 1 when the blank entry is at 0, else at 0.
        /// </summary>
        private void SaveSortHistory(object sender, EventArgs e)
        {
            if (TextExtensions.isNotNull(TextSortTitle.Text))
            {
                string title = TextExtensions.Substr(TextSortTitle.Text, 0, 40);
                CommonLib.WriteCnt(AppGlobals.MyUserID, ActiveDh.BarSort.Name, title, "", "", 0, 0, TextSort.Text, AppGlobals.AttribType.prv);

                if (ActiveDh.CmbSort.Items.Contains(title))
                {
                    ActiveDh.CmbSort.Items.Remove(title);
                }
                ActiveDh.CmbSort.Items.Add(title);
                ActiveDh.CmbSort.Text = title;
                if (ActiveDh.CmbSort.Items.Count > 20)
                {
                    int oldest = ActiveDh.CmbSort.Items.IndexOf("") == 0 ? 1 : 0;
                    title = TextExtensions.Substr(ActiveDh.CmbSort.Items[oldest].ToString(), 0, 40);
                    CommonLib.DelCnt(AppGlobals.MyUserID, ActiveDh.BarSort.Name, title, "", AppGlobals.AttribType.prv);
                    ActiveDh.CmbSort.Items.RemoveAt(oldest);
                }
            }
            else
            {
                // A missing title only shows a message and saves nothing.
                UiMessages.MsgS(MessageTranslator.TransMsg(36917));
            }
        }

        /// <summary>
        /// Deletes the selected sort title from storage and from the combo.
        /// </summary>
        private void DeleteSortHistory(object sender, EventArgs e)
        {
            CommonLib.DelCnt(AppGlobals.MyUserID, ActiveDh.BarSort.Name, TextExtensions.Substr(ActiveDh.CmbSort.Text, 0, 40), "", AppGlobals.AttribType.prv);
            ActiveDh.CmbSort.Items.Remove(ActiveDh.CmbSort.Text);
        }

        private void ClearSortText(object sender, EventArgs e)
        {
            TextSort.Text = "";
        }

        /// <summary>
        /// Adds the chosen field to the sort text: sortButton2 gives asc, and any other sender
        /// gives desc. A field already present has its direction replaced. For example, " CODE asc"
        /// with CODE desc becomes " CODE desc". The spaces around the name keep CODE from matching
        /// " CODE2 asc".
        /// </summary>
        private void AddSortField(object sender, EventArgs e)
        {
            if (TextExtensions.isNull(TextSortField.Text))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(46374));
                return;
            }

            String ascDesc;
            if (sender == sortButton2)
            {
                ascDesc = " asc";
            }
            else
            {
                ascDesc = " desc";
            }

            if (TextSort.Text.Length == 0)
            {
                TextSort.Text = " " + TextSortField.Text + ascDesc;
            }
            else
            {
                if (TextSort.Text.Contains(" " + TextSortField.Text + " "))
                {
                    TextSort.Text = TextSort.Text.Replace(" " + TextSortField.Text + " desc", " " + TextSortField.Text + ascDesc)
                        .Replace(" " + TextSortField.Text + " asc", " " + TextSortField.Text + ascDesc);
                }
                else
                {
                    // A new field is appended through SqlHelper.CommaPlus after the existing sort
                    // text.
                    TextSort.Text = TextSort.Text + SqlHelper.CommaPlus(" " + TextSortField.Text + ascDesc);
                }
            }
        }
        /// <summary>
        /// Flips whether the WHERE history combo and save button are shown. ToolStripItem.Visible
        /// reports whether an item is actually displayed, so the loop widens DPanelSQL by half the
        /// button width until the button reads as requested. When shown, the splitter moves to 70%
        /// of the height (400 gives 280); when hidden, it moves to the full height.
        /// </summary>
        private void ToggleSqlPanel(object sender, EventArgs e)
        {
            pendingRefresh = !pendingRefresh;
            do
            {
                sqlComboBox.Visible = pendingRefresh;
                tempButton2.Visible = pendingRefresh;
                if (tempButton2.Visible != pendingRefresh)
                {
                    DPanelSQL.Width = DPanelSQL.Width + tempButton2.Width / 2;
                }
            } while (tempButton2.Visible != pendingRefresh);
            if (pendingRefresh)
            {
                SqlPanel.SplitterDistance = UiMessages.ConvI(SqlPanel.Height * 0.7);
            }
            else
            {
                SqlPanel.SplitterDistance = SqlPanel.Height;
            }
        }
        #endregion

        /// <summary>
        /// Adds up to top distinct SEIBAN values to the combo, newest first unless Ascending is
        /// set. It skips values already in the list. isSeib0Proj1 equal to 1 reads through
        /// ProjectTable, and any other value reads through SeibanTable.
        /// </summary>
        public void SetCmbSeiban(TToolStripComboBox targetCmb, int top, int isSeib0Proj1 = 0, bool Ascending = false)
        {
            string topStr;
            string whereStr;
            // MakeTopStr produces the row-limit text for the query and the matching WHERE text for
            // the SQL dialect in use.
            SqlHelper.SQL.MakeTopStr(top, out topStr, "where", out whereStr);
            string order = "desc";
            if (Ascending) { order = ""; }
            string sql = "select distinct " + topStr + " SEIBAN from " + AppStartup.SeibTbl + whereStr + " order by SEIBAN " + order;
            if (isSeib0Proj1 == 1)
            {
                ProjectTable project = new ProjectTable();
                if (project.GetSQL(sql, false))
                {
                    // GetSQL leaves the first row current, so the do-while reads it before Next
                    // moves on. The loop ends when Next returns false.
                    do
                    {
                        if (!targetCmb.Items.Contains(project.Seiban))
                        {
                            targetCmb.Items.Add(project.Seiban);
                        }
                    } while (project.Next());
                }
            }
            else
            {
                SeibanTable seiban = new SeibanTable();
                if (seiban.GetSQL(sql, false))
                {
                    do
                    {
                        if (!targetCmb.Items.Contains(seiban.Seiban))
                        {
                            targetCmb.Items.Add(seiban.Seiban);
                        }
                    } while (seiban.Next());
                }
            }
        }

        /// <summary>
        /// Empty per-form hook called by TX00_Shown before Each_AfterShown.
        /// </summary>
        public virtual void Each_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When DownBtnAll is on (and the form is not one of the listed views), loads all data on
        /// first show. A data house driven by LinkSQL is skipped.
        /// </summary>
        public virtual void Each_AfterShown()
        {
            if (SystemSettings.DownBtnAll && TextExtensions.NotIn(this, TableViewForm.Frm, ContentView.Instance, LogViewForm.Frm, ManageView.ManageInstance))
            {
                if (MainDh != null && TextExtensions.isNull(MainDh.LinkSQL))
                {
                    // A SearchForm skips the initial full load only when it has a linked edit,
                    // quick mode is on, both value and field are filled, and SetEditValOnSearchFrm
                    // is set. Any one of these missing triggers the load.
                    if (!(this is SearchForm) || ((SearchForm)this).LinkedEdt == null || !MainDh.BtnQuick.Checked
                        || !TextExtensions.isNotNull(MainDh.EditVal._Text) || !TextExtensions.isNotNull(MainDh.EditField.Text)
                        || !SystemSettings.SetEditValOnSearchFrm)
                    {
                        MainDh.GetAllData();
                    }
                }
                // The sub data house is also loaded, except on QFukuForm and on input forms.
                if (SubDh != null && TextExtensions.isNull(SubDh.LinkSQL) && TextExtensions.NotIn(this, QFukuForm.Instance) && !AppGlobals.InptFrm.Contains(Name))
                {
                    SubDh.GetAllData();
                }
                if (TextExtensions.In(this, AllocationTreeForm.Instance))
                {
                    AllocationTreeForm.Instance.ChildDataHandler.GetAllData();
                }
            }
            // FirstShown turns false here whether or not any load ran.
            FirstShown = false;
        }

        /// <summary>
        /// Decides whether the form may close and saves its state. The whole handler is skipped
        /// during application shutdown. Any exception leads to an error report and a choice to
        /// close anyway or keep the form open.
        /// </summary>
        public virtual void TX00_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (AppGlobals.NowShutDown) { return; }
            try
            {
                e.Cancel = false;
                bool confirmClose = false;
                // In view style 1, focusing and validating commits the pending edit in the current
                // control first.
                if (SystemSettings.ViewStyle == 1)
                {
                    Focus();
                    Validate();
                }
                // An open transaction with its panel visible stops the close. The conversion-batch
                // panel is shown when the transaction name equals cHenkan plus the form name;
                // otherwise the transaction panel is shown.
                if (SqlHelper.InTrans())
                {
                    if (DPnlTrans.Visible || BatchPanel.Visible)
                    {
                        Focus();
                        UiMessages.MsgS("[" + BtnTitle00.Text + "]" + MessageTranslator.TransMsg(39165) + "\r\n\r\n" + MessageTranslator.TransMsg(31152) + "\r\n" + MessageTranslator.TransMsg(31153), SystemIcons.Exclamation);
                        e.Cancel = true;
                        if (SqlHelper._ActTransName == AppGlobals.cHenkan + Name)
                        {
                            BatchPanel.ShowTrans(SqlHelper._ActTransName, null);
                        }
                        else
                        {
                            DPnlTrans.ShowTrans(SqlHelper._ActTransName, null);
                        }
                        return;
                    }
                }
                // Input forms check each data house in turn. The first one holding a real unsaved
                // change of the current row asks the user, and the loop stops there. Yes allows
                // the close, and No cancels it.
                if (AppGlobals.InptFrm.Contains(Name))
                {
                    foreach (DataHouseControl _Dh in DhList)
                    {
                        _Dh.EndEditAll();
                        if (_Dh != null && !_Dh.ReadOnly && _Dh.Modified && _Dh.Database.CurrentExist()
                            && _Dh.ChkChanged(_Dh.Database.Table.Rows[_Dh.Database.CurrentIndex], true))
                        {
                            Focus();
                            if (UiMessages.MsgDlg("[" + BtnTitle00.Text + "]" + MessageTranslator.TransMsg(39165) + "\r\n\r\n" + MessageTranslator.TransMsg(28246) + "\r\n" + MessageTranslator.TransMsg(28247) + "\r\n" + MessageTranslator.TransMsg(28248), SystemIcons.Exclamation))
                            {
                                e.Cancel = false;
                                break;
                            }
                            e.Cancel = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Other forms ask when the active data house's FrmClosingNGFlg is set. When
                    // the form flag is set, or commit-on-row-change is on and DataKoushin returns
                    // nonzero, the answer depends only on whether the row state is Added or
                    // Modified.
                    if (ActiveDh.FrmClosingNGFlg) { confirmClose = true; }
                    if (FrmClosingNGFlg || !NotCommitOnGridRowChng00 && ActiveDh.DataKoushin(ActiveDh.Database.CurrentIndex) != 0)
                    {
                        confirmClose = TextExtensions.In(ActiveDh.Database.DbState, DataRowState.Added, DataRowState.Modified);
                    }
                    if (confirmClose)
                    {
                        Focus();
                        if (UiMessages.MsgDlg("[" + BtnTitle00.Text + "]" + MessageTranslator.TransMsg(39165) + "\r\n\r\n" + MessageTranslator.TransMsg(28249) + "\r\n" + MessageTranslator.TransMsg(28250), SystemIcons.Exclamation))
                        {
                            e.Cancel = false;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
                // The steps from here run whether or not e.Cancel was set above. The title is
                // restored from lastFilter.
                BtnTitle00.Text = lastFilter;
                foreach (DataHouseControl _Dh in DhList)
                {
                    _Dh.BtnSibori.Checked = false;
                    _Dh.SearchPanel.BtnDo.Checked = false;
                    _Dh.BtnDo.Checked = false;
                    // Hides any drop-down list boxes left open inside each grid.
                    foreach (Control _Control in _Dh.Grid.Controls)
                    {
                        if (_Control is ListBox && ((ListBox)_Control).Visible)
                        {
                            ((ListBox)_Control).Visible = false;
                        }
                    }
                    _Dh.WriteSearchHistory();
                }
                // GaibuClose already saved the control state before closing, so it is not written
                // twice.
                if (!GaibuClosefrm)
                {
                    ClickInvoker.AllWriteControlEnv(this);
                }
                if (MenuControl != null)
                {
                    ClickInvoker.SetMenuControlClosedColor(MenuControl);
                }
                // Saves the layout only for an undocked window in normal state. Each splitter uses
                // its open position, then its Tag, then 0. For example, a collapsed left panel
                // with Tag 180 saves 180, so the saved width survives while collapsed. The layout
                // string is position;left;right;center;.
                if (Dock == DockStyle.None && WindowState == FormWindowState.Normal)
                {
                    int leftPos;
                    if (SpltrLeft.SplitPosition > 0) { leftPos = SpltrLeft.SplitPosition; }
                    else if (SpltrLeft.Tag is int) { leftPos = (int)SpltrLeft.Tag; }
                    else { leftPos = 0; }
                    int rightPos;
                    if (RightSplitter.SplitPosition > 0) { rightPos = RightSplitter.SplitPosition; }
                    else if (RightSplitter.Tag is int) { rightPos = (int)RightSplitter.Tag; }
                    else { rightPos = 0; }
                    int centerPos;
                    if (BasePnlCenter.SplitterDistance > 0) { centerPos = BasePnlCenter.SplitterDistance; }
                    else if (BasePnlCenter.Tag is int) { centerPos = (int)BasePnlCenter.Tag; }
                    else { centerPos = 0; }
                    string layout = ClickInvoker.GetPositionString(this) + ";" + leftPos.ToString() + ";" + rightPos.ToString() + ";" + centerPos.ToString() + ";";
                    CommonLib.WriteCnt(AppGlobals.MyUserID, Name, "Form", "NONE", BtnTitle00.Text, 0, 0, layout, AppGlobals.AttribType.prv);
                }
                // Closes the child forms that ClickInvoker reports as shown.
                foreach (Form _Frm in OpenFormsList)
                {
                    if (ClickInvoker.Appeared(_Frm))
                    {
                        _Frm.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the error, then asks whether to close anyway. Yes closes and resets the
                // menu colour, and No keeps the form open.
                Focus();
                AppStartup.Err.Show("[" + BtnTitle00.Text + "]" + MessageTranslator.TransMsg(39165) + "\r\n\r\n" + MessageTranslator.TransMsg(28251), ex);
                if (UiMessages.MsgDlg("[" + BtnTitle00.Text + "]" + MessageTranslator.TransMsg(39165) + "\r\n\r\n" + MessageTranslator.TransMsg(28251) + "\r\n" + MessageTranslator.TransMsg(29262), SystemIcons.Exclamation))
                {
                    e.Cancel = false;
                    ClickInvoker.SetMenuControlClosedColor(MenuControl);
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs after the form has closed. It detaches the handlers attached for this form,
        /// disposes its bars, grids and navigators, and frees its data.
        /// </summary>
        private void OnFormClosedCleanup(object sender, FormClosedEventArgs e)
        {
            EditTree00.VisibleChanged -= new EventHandler(RefreshTreeCodeText);
            EditTreeBumo00.VisibleChanged -= new EventHandler(RefreshTreeDepartmentText);
            EditMaster00.Enter -= new EventHandler(ClearPlaceholderOnEnter);
            DebEdit.KeyDown -= new KeyEventHandler(OnKeyDownEnter);
            // Only tree forms with a header bar have the size handler detached, and at most one
            // branch applies.
            if (this == PartsStructureForm.Current)
            {
                PartsStructureForm.Current.BarTreeHeader.SizeChanged -= new EventHandler(BarTreeHeader_SizeChanged);
            }
            else if (this == ProjectEditForm.Instance)
            {
                ProjectEditForm.Instance.BarTreeHeader.SizeChanged -= new EventHandler(BarTreeHeader_SizeChanged);
            }
            else if (this == AllocationTreeForm.Instance)
            {
                AllocationTreeForm.Instance.BarTreeHeader.SizeChanged -= new EventHandler(BarTreeHeader_SizeChanged);
            }
            else if (this == TeikiTreeForm.Current)
            {
                TeikiTreeForm.Current.BarTreeHeader.SizeChanged -= new EventHandler(BarTreeHeader_SizeChanged);
            }
            else if (this == TraceTreeForm.Instance)
            {
                TraceTreeForm.Instance.BarTreeHeader.SizeChanged -= new EventHandler(BarTreeHeader_SizeChanged);
            }
            BarTree.Dispose();
            BarMultiSelect.Dispose();
            BarMode.Dispose();
            BarDousa.Dispose();
            isLoaded = false;
            // When no settings-screen change is pending, the drop-down setting goes back to the
            // original value stored in OrgUseDDList (1 means on), which is then reset to 0.
            if (AppGlobals.tmpUseDDList == 0 && AppGlobals.OrgUseDDList != 0)
            {
                SystemSettings.UseDropDownList = (AppGlobals.OrgUseDDList == 1);
                AppGlobals.OrgUseDDList = 0;
            }
            foreach (DataHouseControl _Dh in DhList)
            {
                // SkipDataKoushinFlg is set before the grid is disposed and its table cleared.
                _Dh.SkipDataKoushinFlg = true;
                _Dh.Grid.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
                _Dh.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                _Dh.Grid.Dispose();
                _Dh.Navigator.Dispose();
                _Dh.Database.Table.Clear();
            }
            // GetFields without binding flags returns public fields only. Each field whose type is
            // TAllData, or whose direct base type is named TAllData, is cast to DataRowEditor and
            // freed. A non-null check skips empty fields.
            foreach (FieldInfo field in GetType().GetFields())
            {
                if (field.FieldType.Name == "TAllData"
                    || TextExtensions.isNotNull(field.FieldType.BaseType) && field.FieldType.BaseType.Name == "TAllData")
                {
                    DataRowEditor data = (DataRowEditor)field.GetValue(this);
                    if (TextExtensions.isNotNull(data))
                    {
                        data.Free();
                    }
                }
            }
            // Resets the process number before writing the closing log entry for this form's
            // function.
            AppStartup.Log.ProcessNum = -1;
            if (ThisFunc != null)
            {
                AppStartup.Log.Write(0, ThisFunc.Text + MessageTranslator.TransMsg(43423), true);
            }
            // In view style 0 focus returns to the main window when it exists.
            if (SystemSettings.ViewStyle == 0 && TextExtensions.isNotNull(MainForm2.Instance))
            {
                MainForm2.Instance.Focus();
            }
        }

        /// <summary>
        /// Closes the form, which raises the closing and closed handlers above.
        /// </summary>
        private void CloseForm(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closes the form from outside. It saves the control state, then disposes each grid and
        /// data house before Close. GaibuClosefrm is true while Close runs, so the closing handler
        /// skips its own state write, and the flag is reset afterwards.
        /// </summary>
        public void GaibuClose()
        {
            ClickInvoker.AllWriteControlEnv(this);
            foreach (DataHouseControl _Dh in DhList)
            {
                _Dh.Grid.Dispose();
                _Dh.Dispose();
            }
            GaibuClosefrm = true;
            Close();
            GaibuClosefrm = false;
        }
    }
}
