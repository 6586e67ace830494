/*
 * Switches a multi-tab entry form between its data houses and decides when the newly shown house
 * must fetch its rows; it also validates single fields typed into grid cells and edit controls.
 * When the tab changes, Deselecting saves the old index. SelectedIndexChanged then calls
 * SetActiveDh and TabChanged, which commits the previous house through DataKoushin before
 * GetDataByTabChanged compares saved filter state with current state and re-snapshots it. Cell and
 * edit-control validation both run the master check and then On_ValidatingChk00, which calls the
 * overridable EachValidatingChk hook, recalculates fields and fills user-SQL fields.
 * ValidatingChkAll applies the same per-field work to every column of one row, and Err_Set records
 * each field's error state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
	/// <summary>
	/// 画面クラス
	/// </summary>
	public partial class DataEntryForm : DockContent
	{
        /// <summary>
        /// Decides whether FW, the house behind the newly active tab, must fetch data, judging by
        /// how the previous tab's filter buttons and where string changed since the last switch.
        /// Both houses are resolved through AlterDh first, so two tabs sharing one alternate house
        /// count as the same house.
        /// </summary>
        public void GetDataByTabChanged()
        {
            // Only forms listed by Name in AppGlobals.MultiTblFrm take part; other forms leave the
            // saved Org state untouched.
            if (!AppGlobals.MultiTblFrm.Contains(this.Name)) return;
            DataHouseControl FW;
            if (this.ActiveDh.AlterDh == null) FW = this.ActiveDh;
            else FW = this.ActiveDh.AlterDh;

            DataHouseControl prevDh;
            if (this.PrevDh.AlterDh == null) prevDh = this.PrevDh;
            else prevDh = this.PrevDh.AlterDh;
            // When both tabs resolve to one house, nothing is compared, and neither the Org
            // snapshot nor FirstTabChenge is updated.
            if (prevDh == FW) return;
            // "WHERE 1=2" matches no rows, so FW has not loaded data yet; with user-bar buttons
            // checked, MentBtnsChecked gets no button and GetSiboriData loads it.
            if (FW.OrgWhereStr == "WHERE 1=2" && FW.BarUser.BtnCheckedList.Count > 0)
            {
                this.MentBtnsChecked(null);
                FW.GetSiboriData();
            }
            else if (prevDh.OrgSlctBtnVChecked && !prevDh.SearchStrip.BtnV.Checked &&
                    (FW.BtnDo.Checked || FW.SearchPanel.BtnDo.Checked))
            {
                // Reached when the previous house's search-strip V button was on at the last
                // switch and is off now, while FW has a Do button checked. FW's own Do button is
                // preferred over its search-panel one when both are checked.
                MacroButton BtnFW = null;
                if (FW.BtnDo.Checked) BtnFW = FW.BtnDo;
                else BtnFW = FW.SearchPanel.BtnDo;
                this.MentBtnsChecked(BtnFW);
                FW.GetSiboriData();
            }
            else if (prevDh.OrgBtnSiboriChecked && !prevDh.BtnSibori.Checked &&
                   FW.SearchPanel.BtnDo.Checked)
            {
                // Same pattern for the previous house's Sibori button turned off since the last
                // switch, with FW's search-panel Do button checked.
                this.MentBtnsChecked(FW.SearchPanel.BtnDo);
                FW.GetSiboriData();
            }
            else if (prevDh.OrgBarUserBtnVChecked != prevDh.BarUser.BtnV.Checked ||
                    prevDh.OrgBarDesNameBtnVChecked != prevDh.BarDesName.BtnV.Checked)
            {
                // A toggle of either the user-bar or the des-name-bar V button since the last
                // switch re-fetches through _GetDataByTabChangedNakami.
                _GetDataByTabChangedNakami(FW, prevDh);
            }
            else
            {
                // Otherwise compare the previous house's current where string, as
                // WhereStrRemoveBetumei returns it, with the one saved at the last switch.
                string WhereStr = this.WhereStrRemoveBetumei(prevDh);
                // A changed filter is carried over only when neither house has a header where
                // string or a checked Do button on its bar or search panel.
                if (prevDh.OrgWhereStr != WhereStr &&
                    !AlneNix.TextExtensions.isNotNull(prevDh.HeaderWhereStr) && !prevDh.BtnDo.Checked && !prevDh.SearchPanel.BtnDo.Checked && !AlneNix.TextExtensions.isNotNull(FW.HeaderWhereStr) && !FW.BtnDo.Checked && !FW.SearchPanel.BtnDo.Checked)
                {
                    // FW follows only if it shared the previous house's old filter or was never
                    // loaded. Example: prev Org "WHERE A=1", now "WHERE A=2", FW Org "WHERE A=1",
                    // so FW re-fetches.
                    if (prevDh.OrgWhereStr == FW.OrgWhereStr ||
                        FW.OrgWhereStr == "WHERE 1=2")
                    {
                        // On ItemMasterForm2.Instance the first tab switch never fetches here;
                        // FirstTabChenge is cleared at the end of each call that gets past the
                        // early returns.
                        if (this != ItemMasterForm2.Instance || !this.FirstTabChenge) _GetDataByTabChangedNakami(FW, prevDh);
                    }
                }
            }

            // Snapshot for the next switch: both houses store their current where strings, so the
            // next call compares against this moment.
            FW.OrgWhereStr = this.WhereStrRemoveBetumei(FW);
            prevDh.OrgWhereStr = this.WhereStrRemoveBetumei(prevDh);

            // FW's Org button flags copy the previous house's current button states rather than
            // FW's own, so the filter state of the tab being left carries forward.
            prevDh.OrgBarUserBtnVChecked = prevDh.BarUser.BtnV.Checked;
            FW.OrgBarUserBtnVChecked = prevDh.OrgBarUserBtnVChecked;
            prevDh.OrgBarDesNameBtnVChecked = prevDh.BarDesName.BtnV.Checked;
            FW.OrgBarDesNameBtnVChecked = prevDh.OrgBarDesNameBtnVChecked;
            prevDh.OrgSlctBtnVChecked = prevDh.SearchStrip.BtnV.Checked;
            FW.OrgSlctBtnVChecked = prevDh.OrgSlctBtnVChecked;
            prevDh.OrgBtnSiboriChecked = prevDh.BtnSibori.Checked;
            FW.OrgBtnSiboriChecked = prevDh.OrgBtnSiboriChecked;

            this.FirstTabChenge = false;
        }
        /// <summary>
        /// Commits pending edits in the previous house before the switch and puts the old tab back
        /// if that fails. After a successful commit it loads the new tab's data and refreshes menus
        /// and the detail view.
        /// </summary>
        public virtual void TabChanged()
        {
            if (!this.FrmCnt.UseTabCnt || this.ActiveDh == null) return;
            if (this.PrevDh != null)
            {
                // Setting SelectedIndex below raises SelectedIndexChanged again; skipFlag makes
                // that nested call return at once, so PrevDh keeps pointing at the house that
                // failed to commit.
                if (this.skipFlag)
                {
                    this.skipFlag = false;
                    return;
                }
                // No commit is made when the two tabs are alternates of each other or share the
                // same non-null AlterDh, since they show the same data.
                if (this.PrevDh.AlterDh != this.ActiveDh && this.ActiveDh.AlterDh != this.PrevDh)
                {
                    if (this.PrevDh.AlterDh == null || this.ActiveDh.AlterDh == null || this.PrevDh.AlterDh != this.ActiveDh.AlterDh)
                    {
                        // Any result other than Succeed from DataKoushin moves the tab back to the
                        // index saved in Deselecting and stops the switch.
                        if (this.PrevDh.DataKoushin() != AppGlobals.KoushinResult.Succeed)
                        {
                            this.skipFlag = true;
                            this.TabCntMain.SelectedIndex = this.workCounter;
                            return;
                        }
                    }
                }

                // GetDataByTabChanged reads PrevDh, which is replaced only after this block, so it
                // must run before that assignment.
                this.ActiveData = this.ActiveDh.Database;
                this.TuikaShori();
                this.GetDataByTabChanged();

                // When ActiveDh is flagged saisyutoku and any house in DhList shares its table
                // name, fields are recalculated and colours reset once; clearing the flag stops
                // repeats in later iterations.
                foreach (DataHouseControl cDh in this.DhList) {
                    if (this.ActiveDh.saisyutoku && cDh.Database.tName == this.ActiveDh.Database.tName)
                    {
                        this.ActiveDh.saisyutoku = false;
                        this.ActiveDh.CallCalcFields(false);
                        this.ActiveDh.SetBunrColor();
                    }
                }

				// The edit panel of each house is laid out only on its first activation.
				if (this.ActiveDh.isFirst)
				{
					this.ActiveDh.isFirst = false;
					this.ClickInvoker.SortEditDb(this.ActivePnl.Panel1, NNNSM.bOmg, true);
				}
				// The Henkan menu needs the session's read/write right on fcHenkan and a grid that
				// is neither ReadOnlyGrid nor CurrentReadOnly.
				this.MenuHenkan.Enabled = AlneNix.AppStartup.Sessions.MyKengenRW(Fields.fcHenkan) && (!this.ActiveDh.ReadOnlyGrid && !this.ActiveDh.CurrentReadOnly);
			}

			// Also runs on the first call, when PrevDh is null, so the first tab shown becomes the
			// baseline for the next switch.
			this.PrevDh = this.ActiveDh;
			this.ActiveDh.MeisaiHyouji(this.ActiveDh.Database.CurrentIndex);
			LoadPrintSettings();
        }
        /// <summary>
        /// True when the header holds BarMode, the form uses a sub house and the tab control is
        /// hidden; in that layout one panel shows either house, picked by the data mode.
        /// </summary>
        public bool isInptFrm_with2g
        {
            get
            {
				return PnlHeader.Controls.Contains(BarMode) && FrmCnt.UseSubDh && !TabCntMain.Visible;
			}
		}
		/// <summary>
		/// With tabs, the selected page picks MainDh/PnlBaseMain or SubDh/PnlBaseSub, and any other
		/// page leaves ActiveDh unchanged. In the tabless layout, New shows the main grid, while
		/// Modi, Del and MinusJitu show the sub grid read-only in the main panel; other modes
		/// change nothing.
		/// </summary>
		public virtual void SetActiveDh()
		{
            if (!this.isInptFrm_with2g)
            {
                if (TabCntMain.SelectedTab == this.TabMain)
                {
                    this.ActiveDh = this.MainDh;
                    this.ActivePnl = this.PnlBaseMain;
                    return;
                }
                if (TabCntMain.SelectedTab == this.TabSub)
                {
                    this.ActiveDh = this.SubDh;
                    this.ActivePnl = this.PnlBaseSub;
                    return;
                }
            }
            else
            {
                if (this.SelectedDMode == TDMode.New)
                {
                    this.ActiveDh = this.MainDh;
                    this.ActivePnl = this.PnlBaseMain;
                    this.SubDh.Grid.Visible = false;
                    this.MainDh.Grid.Visible = true;
                    return;
                }
                else if (SelectedDMode == TDMode.Modi || SelectedDMode == TDMode.Del || SelectedDMode == TDMode.MinusJitu)
                {
                    this.ActiveDh = this.SubDh;
                    this.ActivePnl = this.PnlBaseMain;
                    this.MainDh.Grid.Visible = false;
                    this.SubDh.Grid.Visible = true;
                    this.SubDh.ReadOnlyGrid = true;
                    this.SubDh.SetReadOnlyAndColor(this.ThisFunc);
                }
            }
		}
		/// <summary>
		/// Tailors the des-name bar, only while it is visible, by testing substrings of
		/// ActiveDh.FromOrgStr.
		/// </summary>
		public virtual void SetDesNameBtn()
        {
            if (ActiveDh.BarDesName.Visible == true){
                string tOrgStr = ActiveDh.FromOrgStr;
                // The bar is hidden unless the from string contains XSECT or the form is a
                // BaseForm2.
                if (!tOrgStr.Contains("XSECT") && !(this is BaseForm2)) ActiveDh.BarDesName.Visible = false;
                else {
                    // The Shousai button is hidden and removed unless the from string contains
                    // XSLIP, XSACT, XAACT or XATRN.
                    if (!tOrgStr.Contains("XSLIP") && !tOrgStr.Contains("XSACT") && !tOrgStr.Contains("XAACT") && !tOrgStr.Contains("XATRN"))
                    {
                        ActiveDh.BtnDesShousai.Visible = false;
                        ActiveDh.BarDesName.Items.Remove(ActiveDh.BtnDesShousai);
                    }
                    if (AlneNix.TextExtensions.In((Form)this, TabbedListForm.Instance, PurchaseEntryForm.Current)) ActiveDh.BarDesName.Items.Remove(ActiveDh.BtnDesKansei);
                    else if (AlneNix.TextExtensions.In((Form)this, BatchListForm.Instance)) ActiveDh.BarDesName.Items.Remove(ActiveDh.BtnDesHatu);

                    // Button captions are replaced with translated texts when neither XHEAD nor
                    // VMBSK appears.
                    if (!tOrgStr.Contains("XHEAD") && !tOrgStr.Contains("VMBSK"))
                    {
                        ActiveDh.BtnDesKansei.Text = AlneNix.MessageTranslator.TransMsg(18564);
                        ActiveDh.BtnDesKout.Text = AlneNix.MessageTranslator.TransMsg(7668);
                    }
                }
                // A MediumBlue ForeColor marks a MacroButton already wired, so calling this again
                // does not attach On_BtnDesName_Click twice.
                foreach (ToolStripItem tBtn in ActiveDh.BarDesName.Items)
                {
                    if(tBtn is MacroButton && tBtn.ForeColor != Color.MediumBlue)
                    {
                        tBtn.ForeColor = Color.MediumBlue;
                        ((MacroButton)tBtn).CheckOnClick = true;
                        tBtn.Click += new EventHandler(this.On_BtnDesName_Click);
                    }
                }
			}
		}
		public virtual void On_TabCntMain_Deselecting(object sender, TabControlCancelEventArgs e)
		{
			// Deselecting fires before SelectedIndexChanged, so TabChanged can put this index back
			// when DataKoushin does not succeed.
			workCounter = ((TabControl)sender).SelectedIndex;//設定前に現在のＩｎｄｅｘを「ひとつ前」として保持しておく
		}
		/// <summary>
		/// SetActiveDh must run before TabChanged so that ActiveDh is the new house while PrevDh
		/// still holds the old one. Any exception is shown through Err.Show and not thrown out of
		/// the event.
		/// </summary>
		public virtual void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
        {
			if (base.DesignMode || !this.FrmCnt.UseTabCnt || this.ActiveDh == null) return;
			try
			{
				this.SetActiveDh();
                this.TabChanged();

                TextSort.Text = "";
                // Replays AfterScroll for the new grid's current cell so displays that follow the
                // current row match the new tab.
                if (ActiveDh != null && ActiveDh.Grid.CurrentCell != null)
                {
                    DataGridViewCellEventArgs tE = new DataGridViewCellEventArgs(ActiveDh.Grid.CurrentCell.ColumnIndex, ActiveDh.Grid.CurrentCell.RowIndex);
                    On_AfterScroll(ActiveDh, tE);
                }

                // A tab tagged with a FloatFormRecord closes its owner form when that form is
                // shown, unless a float-form operation is under way.
                if (!this.nowFloatFrmOperating && this.TabCntMain.SelectedTab.Tag != null && this.TabCntMain.SelectedTab.Tag is FloatFormRecord)
                {
                    FloatFormRecord tg = (FloatFormRecord)TabCntMain.SelectedTab.Tag;
                    if (this.ClickInvoker.Appeared(tg.OwnerForm)) tg.OwnerForm.Close();
                }
                if (sender is TabControl) SharedState.Vocabulary.WriteMacro((TabControl)sender, true);
            }
			catch (Exception ex)
			{
				AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(28255), ex);

			}
        }
        /// <summary>
        /// Re-lays out the active edit panel only when isDirty is set and Mada is not; this is
        /// skipped in design mode and on the form named TX00.
        /// </summary>
        public void pnlBasePanel1_SizeChanged(object sender, System.EventArgs e)
		{
			if (!FrmCnt.DsgnMode && Name != "TX00" && ActivePnl != null)
            {
                if (!isDirty) return;
                if (this.Mada) return;
				ClickInvoker.SortEditDb(ActivePnl.Panel1, NNNSM.bOmg, true);
			}
		}
        /// <summary>
        /// Re-sorts the header toolbar after a resize, except in design mode or on TX00.
        /// </summary>
        public void On_pnlHeader_SizeChanged(object sender, EventArgs e)
        {
			if (!FrmCnt.DsgnMode && ClickInvoker != null && Name != "TX00") ClickInvoker.SortToolBar(this,PnlHeader);
		}
		/// <summary>
		/// Re-lays out the navigation detail panel when the form uses one and Mada is not set.
		/// </summary>
		protected virtual void PnlUeMeisai_SizeChanged(object sender, EventArgs e)
        {
			if (FrmCnt.UseNaviPanel)
			{
				if (this.Mada) return;
				ClickInvoker.SortEditDb(PnlNaviMeisai, NNNSM.bOmg, true);
			}
		}
		/// <summary>
		/// Shows the SQL panel in front and pushes its splitter as far as the panel's height
		/// allows.
		/// </summary>
		public void On_MenuSQL_Click(object sender, EventArgs e)
		{
			DPanelSQL.Visible = true;
            ActiveDh.MemoSQL.BringToFront();
            DPanelSQL.BringToFront();
            SqlPanel.SplitterDistance = SqlPanel.Height;
        }
		/// <summary>
		/// With the SQL combo visible, an empty MemoWhere also clears the combo text before BtnAll
		/// is clicked; otherwise the active house simply re-reads through GetData. Any exception is
		/// caught and dropped.
		/// </summary>
		public void SQLRetry_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.sqlComboBox.Visible)
				{
					if (AlneNix.TextExtensions.isNull(ActiveDh.MemoWhere.Text))
                        this.sqlComboBox.Text = "";
					ClickInvoker.Click(ActiveDh.BtnAll);
				}
                else ActiveDh.GetData();
			}
			catch (Exception)
			{
			}
        }
        /// <summary>
        /// Per-field hook for derived forms: null means no opinion, true passes, false fails, and
        /// ErrStr can carry a message. The base returns null.
        /// </summary>
        public virtual bool? EachValidatingChk(DataRowEditor AllData, string FName, Object FVal, ref string ErrStr)
		{
			return null;
		}
        /// <summary>
        /// Only an explicit false counts as failure; null and true both give true.
        /// </summary>
        bool IsTrueOrUnknown(bool? hnm)
        {
            return !hnm.HasValue || hnm.Value;
        }
        /// <summary>
        /// Leaves numbers and dates bare for splicing into SQL and sends other text through
        /// LedgerDb.MojiIns. Example: "12.5" stays 12.5, while "abc" goes through MojiIns. Null or
        /// empty input is returned as is.
        /// </summary>
        private static string NumOrDateSqlVal(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            decimal d;
            DateTime dt;
            if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d) || DateTime.TryParse(s, out dt)) return s;
            return AppStartup.LedgerDb.MojiIns(s);
        }
        /// <summary>
        /// Checks every column of the row at ad.CurrentIndex. Returns false as soon as
        /// UiMessages.ValChk rejects a field, true when any later custom or date check failed, and
        /// null when nothing failed.
        /// </summary>
        public bool? ValidatingChkAll(DataHouseControl Dh, DataRowEditor ad, ref string ErrStr)
        {
			bool? bool21 = null;

            for (int i = 0; i < ad.Table.Columns.Count; i++)
			{
                string tFName = ad.Table.Columns[i].ColumnName;
                Object tFVal = ad.Table.Rows[ad.CurrentIndex][i];
                
                if (!UiMessages.ValChk(tFName, tFVal.ToString(), ref ErrStr)) 
                    return false;
				if (AlneNix.TextExtensions.In(tFName, AppGlobals.MojiChkFldList) || tFName == "CURRE")
				{
					if (tFVal.ToString().EndsWith(" ") || tFVal.ToString().EndsWith("　")) {
                        do
                        {
                            ad.Table.Rows[ad.CurrentIndex][i] = ad.Table.Rows[ad.CurrentIndex][i].ToString().Remove(ad.Table.Rows[ad.CurrentIndex][i].ToString().Length-1);
                        } while ((ad.Table.Rows[ad.CurrentIndex][i].ToString().EndsWith(" ") || ad.Table.Rows[ad.CurrentIndex][i].ToString().EndsWith("　")));
                    }

                        if (SystemSettings.CodeStrLChgMode) ad.Table.Rows[ad.CurrentIndex][i] = ad.Table.Rows[ad.CurrentIndex][i].ToString().ToUpper();
                }

                // Custom checks run when IsLogicNasiTextRead is set or the table is neither
                // ReceTbl nor SlipTbl.
                if (AppGlobals.IsLogicNasiTextRead || AlneNix.TextExtensions.NotIn(ad.tName, AppStartup.ReceTbl, AppStartup.SlipTbl))
					if (!IsTrueOrUnknown(On_ValidatingChk00(Dh, tFName, tFVal, ref ErrStr, ad)))
						bool21 = true;

                // While reading text files with logic, date-typed fields are checked with
                // SetDateFormatOrg; a failure reports row number, field and value through Err.Exit
                // and marks the row as failed.
                if (AppGlobals.TextReadWrite)
                {
                    if (AppGlobals.IsLogicNasiTextRead == false)
                    {
                        if (SystemSettings.SetTransactionOneRecord || AppGlobals.TextReadFromGrid)
                        {
                            if (AppStartup.Teigi.GetTable(ad.tName).GetField(tFName).Tp.In(TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpDateTime))
                            {
                                var val = UiMessages.ConvS(tFVal);
                                bool rt = UiMessages.SetDateFormatOrg(ref val, 0, AlneNix.AppGlobals.TDateCheckMode.DateCheck, false, true, SystemSettings.DispDateShift, SystemSettings.AddShiftPoint);
                                if (!rt) { AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(38883) + " " + AppGlobals.TextReadRowNum + AlneNix.MessageTranslator.TransMsg(29672) + ": " + AlneNix.MessageTranslator.TransMsg(31735) + " " + AlneNix.MessageTranslator.TransMsg(46518) + "=" + tFName + ", " + AlneNix.MessageTranslator.TransMsg(32433) + "=" + UiMessages.ConvS(tFVal) + AppGlobals.ShiftErrStr); bool21 = true; }
                            }
                        }
                    }
                }
            }

			return bool21;
		}

		/// <summary>
		/// Returns the EachValidatingChk result unchanged, after recalculating fields and filling
		/// user-SQL fields. cd is ad when given and Dh.Database otherwise.
		/// </summary>
		public virtual bool? On_ValidatingChk00(DataHouseControl Dh, string FName, Object FVal, ref string ErrStr, DataRowEditor ad)
        {
			bool? bool0 = null;

			DataRowEditor cd;

			if (ad != null) cd = ad;
			else cd = Dh.Database;
            // LegacyMenuManager falls back to AppStartup.MasterLib when unset.
            if (AlneNix.TextExtensions.isNull(LegacyMenuManager)) LegacyMenuManager = AppStartup.MasterLib;

            // NewRow gives a row not added to the table; it holds a copy of the current row from
            // before the hook, so changes made by the hook can be found later.
            DataRow Org = cd.Table.NewRow();
            Org.ItemArray = cd.Table.Rows[cd.CurrentIndex].ItemArray;

                bool0 = EachValidatingChk(cd, FName, FVal, ref ErrStr);
			// Recalculation and user-SQL filling are skipped while reading or writing text files.
			if (!AlneNix.AppGlobals.TextReadWrite)
			{
                List<string> li = new List<string>();
                foreach (TabPage p in this.TabCntMain.TabPages) li.Add(p.Text);
				// Recalculates only when Dh's tab title is one of the form's tab pages and its
				// grid has a current row; three forms are excluded.
				if (AlneNix.TextExtensions.NotIn((Form)this, MrpForm.Instance, CaleMakeForm.Instance, ASingForm.Instance) && li.Contains(Dh.TabTitleStr) && AlneNix.TextExtensions.isNotNull(Dh.Grid) && AlneNix.TextExtensions.isNotNull(Dh.Grid.CurrentRow))
				{
					// On AllocationPanel.Current, every house linked to Dh through AlterDh, and Dh
					// itself, recalculates its own current row; the range index to index+1 covers
					// one row.
					if (this == AllocationPanel.Current)
					{
                        foreach (DataHouseControl cdh in DhList)
                        {
                            if (li.Contains(Dh.TabTitleStr) && (cdh.AlterDh == Dh || cdh == Dh.AlterDh || cdh == Dh))
							{
								On_CalcFields(cdh.Grid, cdh.Grid.CurrentRow.Index, cdh.Grid.CurrentRow.Index + 1, cdh.Database);
							}
						}
					}
					else On_CalcFields(Dh.Grid, Dh.Grid.CurrentRow.Index, Dh.Grid.CurrentRow.Index + 1, Dh.Database);
				}

				// li2 collects the columns whose value differs from the snapshot, that is, the
				// columns the hook changed.
				if (AlneNix.TextExtensions.isNotNull(Dh.Grid) && AlneNix.TextExtensions.isNotNull(Dh.Grid.CurrentRow) && AlneNix.TextExtensions.isNotNull(Dh.UserSQLStr))
				{
                    int i = Dh.Grid.CurrentRow.Index;
					string SQLStr;
					string SQLVal;
                    string Val;
                    Type rFldTp;

                    List<string> li2 = new List<string>();
                    for (int c = 0; c < cd.Table.Columns.Count; c++)
                    {
                        string tFName = cd.Table.Columns[c].ColumnName;
                        object tFAftVal = Org[tFName];
                        object tFVal = cd.GetVal(tFName);
                        if (tFAftVal != null && tFVal != null && tFAftVal.ToString() != tFVal.ToString()) li2.Add(tFName);
                    }

					foreach (KeyValuePair<string, TUserSQL> kv in Dh.UserSQLList)
					{
						TUserSQL userFld = kv.Value;
                        SQLStr = userFld.SQLStr;
						// A user SQL runs when it references [FName], when it lacks a bracket, or
						// when it references a column the hook changed; otherwise it is skipped.
						if (!SQLStr.Contains("[" + FName + "]") && SQLStr.Contains("[") && SQLStr.Contains("]"))
						{
                            bool bk = false;
                            foreach (string s in li2)
                            {
                                if (SQLStr.Contains("[" + s + "]") && SQLStr.Contains("[") && SQLStr.Contains("]"))
                                {
                                    bk = true;
                                    break;
                                }
                            }
                            if (!bk)
                            {
                                continue;
                            }
						}
                        TxTable tTb = AppStartup.Teigi.GetTable(Dh.Database.tName);
						foreach (TFld_Type fli in userFld.OkikaeList)
						{
							// Each [Fld] placeholder is replaced with the value from the current
							// grid row. Strings are always quoted; numbers and dates go in bare.
							if (fli.fType == AppGlobals.TFieldType.ftString) Val = SqlHelper.MojiIns(Dh.Grid.GetGridStr(fli.Fld, i));
							else Val = NumOrDateSqlVal(Dh.Grid.GetGridStr(fli.Fld, i));
							SQLStr = SQLStr.Replace("[" + fli.Fld + "]", Val);
						}
						// The fetched value is converted to the cell's ValueType before storing.
						rFldTp = Dh.Grid.CurrentRow.Cells[kv.Key].ValueType;

                        bool bcln = false;
                        // The cell is overwritten only when its column is not in the table
                        // definition, it is blank, the row is newly added, or it still holds the
                        // field's default. Numeric types compare as decimals, so a decimal cell at
                        // 0 with default 0 is overwritten; a typed-in value is kept.
                        if (!tTb._fields.ContainsKey(kv.Key) || Dh.Grid[kv.Key, i].Value == null || AlneNix.TextExtensions.isNull(Dh.Grid[kv.Key, i].Value.ToString().Trim()) || Dh.State == DataRowState.Added) bcln = true;
                        else if (AlneNix.TextExtensions.In(rFldTp, typeof(int), typeof(decimal), typeof(double)))
                        {
                            bcln = UiMessages.ConvD(Dh.Grid[kv.Key, i].Value) == UiMessages.ConvD(tTb.GetField(kv.Key).DefaultVal);
                        }
                        else bcln = Dh.Grid[kv.Key, i].Value.ToString().Trim().Equals(UiMessages.ConvS(tTb.GetField(kv.Key).DefaultVal));

						if (bcln)
						{
                            // SqlHelper.GetStr runs the substituted SQL; its text result is also
                            // handed to LegacyMenuManager.InpVal.
                            SQLVal = SqlHelper.GetStr(SQLStr);
                            if (rFldTp == typeof(int)) Dh.Grid[kv.Key, i].Value = UiMessages.ConvI(SQLVal);
                            else if (rFldTp == typeof(decimal)) Dh.Grid[kv.Key, i].Value = UiMessages.ConvD(SQLVal);
                            else if (rFldTp == typeof(double)) Dh.Grid[kv.Key, i].Value = UiMessages.ConvDbl(SQLVal);
                            else Dh.Grid[kv.Key, i].Value = UiMessages.ConvS(SQLVal);
                            LegacyMenuManager.InpVal(kv.Key, SQLVal);
						}
					}
				}
            }

			// The grid is refreshed unless the hook explicitly returned false.
			if (IsTrueOrUnknown(bool0)) Dh.Grid.Refresh();

            // Err_Set receives the negated result, so true marks an error; a null result leaves
            // the field's error state untouched.
            if (bool0 != null) Dh.Database.Err_Set(FName, (bool)!bool0);
            return bool0;
		}

		/// <summary>
		/// Checks an edited grid cell: the master check first, then the custom logic; either
		/// failure, or any error text, cancels leaving the cell.
		/// </summary>
		public void On_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
            try
            {
                if (!SystemSettings.CheckTableVw && this == TableViewForm.Frm) return;
                checkCellFormatting = true;
                // Only cells the user actually edited are checked. Leaving a cell without changing
                // it is never blocked. Mono's grid never marks a typed cell dirty: there a cell whose
                // typed text differs from its value's is checked.
                if (!((DataGridView)sender).IsCurrentCellDirty && (Type.GetType("Mono.Runtime") == null || Equals(e.FormattedValue, ((DataGridView)sender).CurrentCell.FormattedValue))) return;
                // Err.Begin pairs with Err.End on success and with Err.Clear on exception. A
                // minimized window is restored and the grid focused so the message and the
                // cancelled edit stay on the grid.
                Err.Begin(MessageTranslator.TransMsg(31154));
                if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
                if (!((OrderGrid)sender).Focused) ((OrderGrid)sender).Focus();

                    string FName = ((DataGridView)sender).Columns[e.ColumnIndex].DataPropertyName;
                    DataHouseControl Dh = ((OrderGrid)sender).OwnerDh;
                    string ErrStr = "";
                    bool? bool6 = null;
                    bool? bool7 = null;
                    // The field type from the table definition may be overridden by SetTpFromList
                    // before GetKanzanMaeVal converts the typed text.
                    AlneNix.TFieldTp Tp = AlneNix.AppStartup.Teigi.GetField(Dh.Database.tName, FName).Tp;
                    int ColLen;
                    Tp = Dh.SetTpFromList(FName, out ColLen, Tp);
                    object Val = AlneNix.AppStartup.Transactions.GetKanzanMaeVal(Dh.Database, Tp, FName, e.FormattedValue);

                    // A combo cell's formatted value is its display text; the first row of its
                    // source whose DD equals that text supplies the stored VV value, with quotes
                    // doubled for the filter. With no match, the converted value stays.
                    if (((DataGridView)sender).Columns[FName] is DataGridViewComboBoxColumn)
                    {
                        DataTable dt = (DataTable)((DataGridViewComboBoxCell)((DataGridView)sender).Rows[e.RowIndex].Cells[FName]).DataSource;
                        if (dt != null)
                        {
                            DataView dv = new DataView(dt, "DD='" + e.FormattedValue.ToString().Replace("'", "''") + "'", "", DataViewRowState.CurrentRows);

                            if (dv.Count > 0)
                            {
                                Val = dv.ToTable().Rows[0]["VV"];
                            }
                        }
                    }
                    //1.マスター存在チェック
                    bool6 = null;
                    // bool6 is true when the master check failed.
                    bool6 = !MasterChecker.CheckAllMaster(Dh, FName, Val, out ErrStr, false);
                    if (bool6 != null) Dh.Database.Err_Set(FName, (bool)bool6);
                    if (bool6 == null) bool6 = false;
                    //2.独自ロジック
                    bool? bool22 = On_ValidatingChk00(Dh, FName, Val, ref ErrStr, null);
                    bool7 = null;
                    // bool7 inverts the hook result so that true means failure; the field's error
                    // flag is then set when either check failed.
                    bool7 = bool22 != null ? !bool22 : null;
                    if (bool7 != null) Dh.Database.Err_Set(FName, (bool)bool7 || (bool)bool6);
                    if (bool7 == null) bool7 = false;
                    // Error text alone also cancels: a passing master check with a hook that
                    // returns null but fills ErrStr still blocks the cell and shows the message.
                    if (bool7 == true || bool6 == true || AlneNix.TextExtensions.isNotNull(ErrStr))
                    {
                        e.Cancel = true;
                        if (AlneNix.TextExtensions.isNotNull(ErrStr))
                        {
                            Msg(ErrStr);
                        }
                    }

                    Err.End(MessageTranslator.TransMsg(31154));
            }
            catch (Exception ex)
            {
                // Any exception cancels leaving the cell; if the user confirms the dialog, the
                // edit is rolled back with CancelEdit.
                e.Cancel = true;
                if (this.UiMessages.MsgDlg(MessageTranslator.TransMsg(31155) + "\r\n「" + ex.Message + "」\r\n" + MessageTranslator.TransMsg(31156))) ((OrderGrid)sender).CancelEdit();
                this.Err.Clear();
            }
        }

		/// <summary>
		/// Checks an edit control's value on leaving. FrmClosingNGFlg is cleared on entry and set
		/// whenever validation blocks.
		/// </summary>
		public void TEditDB_Validating(object sender, CancelEventArgs e)
		{
            if (!SystemSettings.CheckTableVw && this == TableViewForm.Frm) return;
            FrmClosingNGFlg = false;
            EditDbControl EditDB2 = (EditDbControl)sender;
            DataHouseControl Dh = EditDB2.dataHost;

            // Returns at once with no host house, with ErrOccurred already set, or with no bound
            // cell and no record.
            if (EditDB2.dataHost == null || EditDB2.ErrOccurred || (EditDB2.cell == null && !Dh.Database.ExistRecord)) return;
            string FName;
            if (EditDB2.cell != null && EditDB2.cell.OwningColumn != null) FName = EditDB2.cell.OwningColumn.Name;
            else FName = EditDB2._DataField;
            string fOldValStr = "";
            try
            {
                // The control's own CheckVal runs first; its failure cancels without master or
                // custom checks.
                if (!EditDB2.CheckVal(true))
                {
                    FrmClosingNGFlg = true;
                    e.Cancel = true;
                    EditDB2.ValidatingChkOk = false;
                    return;
                }
                // Unchanged text, OrgStrVal equal to _StrVal, needs no checks.
                if (Dh == null || EditDB2.OrgStrVal == EditDB2._StrVal) return;
                Err.Begin(MessageTranslator.TransMsg(31154));
                fOldValStr = EditDB2.OrgStrVal;
                Object Val;
                string ErrStr = "";
                string rVal = EditDB2._StrVal;
                // For a pull-down, the selected value is checked rather than the displayed text.
                if (EditDB2._PullDownList != "" && EditDB2.EditDbCmb0.SelectedValue != null) rVal = UiMessages.ConvS(EditDB2.EditDbCmb0.SelectedValue);
                AlneNix.TFieldTp Tp = AlneNix.AppStartup.Teigi.GetField(Dh.Database.tName, FName).Tp;
                int ColLen;
                Tp = Dh.SetTpFromList(FName, out ColLen, Tp);
                Val = AlneNix.AppStartup.Transactions.GetKanzanMaeVal(Dh.Database, Tp, FName, rVal);

                bool? bool1 = null;
                bool? bool2 = null;
                bool2 = !MasterChecker.CheckAllMaster(Dh, FName, Val, out ErrStr, false);
                if (bool2 != null) Dh.Database.Err_Set(FName, (bool)bool2);
                if (bool2 == null) bool2 = false;
                bool? bool27 = On_ValidatingChk00(Dh, FName, Val, ref ErrStr, null);
                bool1 = null;
                bool1 = bool27 != null ? !bool27 : null;
                if (bool1 != null) Dh.Database.Err_Set(FName, (bool)bool1);
                if (bool1 == null) bool1 = false;
                // Unlike the grid path, error text alone does not cancel here; only a failed
                // master or custom check does.
                e.Cancel = ((bool)bool1 || (bool)bool2);
                if (e.Cancel)
                {
                    this.FrmClosingNGFlg = true;
                    if (AlneNix.TextExtensions.isNotNull(ErrStr))
                    {
                        Msg(ErrStr);
                    }
                }
                Err.End(MessageTranslator.TransMsg(31154));
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                string ErrStr = Err.GetErrMsgS(ex);
                // Confirming the error dialog clicks the active house's nvCancel button.
                if (this.UiMessages.MsgDlg(MessageTranslator.TransMsg(31155) + "\r\n「" + ErrStr + "」\r\n" + MessageTranslator.TransMsg(31156))) ClickInvoker.Click(ActiveDh.nvCancel);
                this.Err.Clear();
            }
            // On cancel, _StrVal ends holding the rejected text while OrgStrVal takes the pre-edit
            // value, so the next validation still sees a change and checks again. While
            // ErrOccurred stays set, this handler returns at its entry check.
            if (e.Cancel)
            {
                string fNewValStr = EditDB2._StrVal;
                    EditDB2._StrVal = fOldValStr;
                    EditDB2._StrVal = fNewValStr;
                    EditDB2.OrgStrVal = fOldValStr;
                    EditDB2.ValidatingChkOk = false;
                    EditDB2.ErrOccurred = true;//クリックしてセルにフォーカスを取るとEditDB2.ValidatingChkOkがfalseになって更新が失敗となってしまうため
            }
		}
        /// <summary>
        /// Copies edited grid values back into Dh's table row for the current grid row. Each house
        /// that is Dh's resolved house, or has it as AlterDh, contributes the columns its grid
        /// shows and that MainDh.ChkChangedField reports as changed.
        /// </summary>
        public void GridToDh(DataHouseControl Dh)
        {
            if (!Dh.Database.ExistRecord) return;
            DataHouseControl cDh;
            if (Dh.AlterDh != null) cDh = Dh.AlterDh;
            else cDh = Dh;
            foreach (DataHouseControl cdh in DhList)
            {
                if (cDh == cdh || cDh == cdh.AlterDh)
                {
                    // GetDtRowIndex maps the grid row index to the DataTable row index; each
                    // linked grid is read at Dh's grid row index, so their rows must line up.
                    int dtRowNum = Dh.Grid.GetDtRowIndex(Dh.Grid.CurrentRow.Index);
                    for (int j = 0; j < Dh.Database.Table.Columns.Count; j++)
                    {
                        if (cdh.Grid.Columns.Contains(Dh.Database.Table.Columns[j].ColumnName) &&
                            MainDh.ChkChangedField(Dh.Database.Table, Dh.Database.Table.Columns[j].ColumnName, Dh.Database.Table.Rows[dtRowNum][j], cdh.Grid[Dh.Database.Table.Columns[j].ColumnName, Dh.Grid.CurrentRow.Index].Value))
                        {
                            Dh.Database.Table.Rows[dtRowNum][j] = cdh.Grid[Dh.Database.Table.Columns[j].ColumnName, Dh.Grid.CurrentRow.Index].Value;
                        }
                    }
                }
            }
        }
	}
	/// <summary>
	/// The top offset DataEntryForm hands to FormManager.SortEditDb when it lays out an edit panel.
	/// Nothing in the code gives its value; it is 0, as every other caller of SortEditDb passes.
	/// </summary>
	internal static class NNNSM
	{
		internal const int bOmg = 0;
	}
}
