/*
 * Manages the layout and data refresh of a docking data-entry form. It snaps the window to one
 * edge of the dock area and restores it, collapses and reopens splitters, reorders header
 * toolbars, and re-runs a data-house control's query while keeping its sort and current record.
 * When the active data-house control changes, it carries toolbar placement and filter-button
 * states over from the previous one. Shared state links the steps: FrmCnt.OrgFormSize is written
 * when snapping and read when restoring, and the Tag of BtnUD, RightSplitter and SpltrLeft keeps
 * the splitter position to return to. anchorControl records the strip the pointer last entered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;
using System.Drawing;

namespace OrderEntry
{
    public partial class DataEntryForm : DockContent
    {
        /// <summary>
        /// Acts only when the sender is a MacroButton. A checked button saves the current placement
        /// and snaps the form to the edge that button stands for. An unchecked button puts the
        /// saved placement back, so the saved string must have been written by an earlier checked
        /// click.
        /// </summary>
        public void On_BtnYose_Click(object sender, EventArgs e)
        {
            if (sender is MacroButton)
            {
                // The snapped size is 40% of the dock area on the side that is reduced: for bounds
                // of 1000 by 800, w is 400 and h is 320 after ConvI turns the decimals into ints.
                decimal PortionToDisaply = 0.4m;
                int w = UiMessages.ConvI(dockAreaBounds.Width * 1m * PortionToDisaply),
                    h = UiMessages.ConvI(dockAreaBounds.Height * 1m * PortionToDisaply);
                // The placement is saved only while Dock is None. In DockStyle view the parent
                // form's position is stored, otherwise this form's own, so a later restore returns
                // to the undocked position.
                if (((MacroButton)sender).Checked)
                {
                    // 配置状態保存
                    if (this.Dock == DockStyle.None)
                    {
                        // Tx 窗口 OR A端 窗口
                        if (AlneNix.AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
                            FrmCnt.OrgFormSize = ClickInvoker.GetPositionString(this.ParentForm);
                        else
                            FrmCnt.OrgFormSize = ClickInvoker.GetPositionString(this);
                    }

                    if (sender == BtnLeftYose)
                    {
                        if (AlneNix.AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
                        {
                            // A floating window in DockStyle view is moved and resized through its
                            // parent form, because the DockContent sits inside that floating host.
                            // A docked one is re-shown in the main dock panel's left area instead.
                            if (this.DockState == DockState.Float)
                            {
                                this.ParentForm.Location = new Point(0, 0);
                                this.ParentForm.Size = new Size(w, dockAreaBounds.Height);
                            }
                            else
                                this.Show(MainForm2.Instance.dockPanel1, DockState.DockLeft);
                        }
                        else
                        {
                            // Outside DockStyle view the form docks itself and also gets an
                            // explicit location and size of w by the full dock-area height.
                            this.Dock = DockStyle.Left;
                            this.Location = new Point(0, 0);
                            this.Size = new Size(w, dockAreaBounds.Height);
                        }
                    }
                    else if (sender == BtnUeYose)
                    {
                        if (AlneNix.AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
                        {
                            if (this.DockState == DockState.Float)
                            {
                                this.ParentForm.Location = new Point(0, 0);
                                this.ParentForm.Size = new Size(dockAreaBounds.Width, h);
                            }
                            else
                                this.Show(MainForm2.Instance.dockPanel1, DockState.DockTop);
                        }
                        else
                        {
                            this.Dock = DockStyle.Top;
                            this.Location = new Point(0, 0);
                            this.Size = new Size(dockAreaBounds.Width, h);
                        }
                    }
                    else if (sender == BtnSitaYose)
                    {
                        if (AlneNix.AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
                        {
                            if (this.DockState == DockState.Float)
                            {
                                // The bottom edge is reached by placing the top at the dock height
                                // minus h: with height 800 and h 320 the window starts at y 480.
                                this.ParentForm.Location = new Point(0, dockAreaBounds.Height - h);
                                this.ParentForm.Size = new Size(dockAreaBounds.Width, h);
                            }
                            else
                                this.Show(MainForm2.Instance.dockPanel1, DockState.DockBottom);
                        }
                        else
                        {
                            this.Dock = DockStyle.Bottom;
                            this.Location = new Point(0, dockAreaBounds.Height - h);
                            this.Size = new Size(dockAreaBounds.Width, h);
                        }
                    }
                    else if (sender == BtnMigiYose)
                    {
                        if (AlneNix.AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
                        {
                            if (this.DockState == DockState.Float)
                            {
                                // The right edge is reached by placing the left at the dock width
                                // minus w: with width 1000 and w 400 the window starts at x 600.
                                this.ParentForm.Location = new Point(dockAreaBounds.Width - w, 0);
                                this.ParentForm.Size = new Size(w, dockAreaBounds.Height);
                            }
                            else
                                this.Show(MainForm2.Instance.dockPanel1, DockState.DockRight);
                        }
                        else
                        {
                            this.Dock = DockStyle.Right;
                            this.Location = new Point(dockAreaBounds.Width - w, 0);
                            this.Size = new Size(w, dockAreaBounds.Height);
                        }
                    }
                }
                else
                {
                    // Tx 窗口 OR A端 窗口
                    if (AlneNix.AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
                    {
                        // The saved string is read with four CutInt calls as left, top, width and
                        // height in that order, so it must hold them comma-separated in that
                        // sequence. A docked (not floating) pane is returned to the Document area
                        // instead.
                        if (this.DockState == DockState.Float)
                        {
                            this.Dock = DockStyle.None;
                            string ss = FrmCnt.OrgFormSize;
                            int left = UiMessages.CutInt(",", ref ss);
                            int top = UiMessages.CutInt(",", ref ss);
                            int width = UiMessages.CutInt(",", ref ss);
                            int height = UiMessages.CutInt(",", ref ss);
                            this.ParentForm.Location = new Point(left, top);
                            this.ParentForm.Size = new Size(width, height);
                        }
                        else
                            this.Show(MainForm2.Instance.dockPanel1, DockState.Document);
                    }
                    else
                    {
                        // TX 窗口
                        this.Dock = DockStyle.None;
                        // Outside DockStyle view the form is undocked first, so the restored
                        // location and size from the saved string take effect.
                        ClickInvoker.SetPositionAndSize(this, FrmCnt.OrgFormSize);
                    }
                }
            }
        }

        /// <summary>
        /// The arrow in BtnUD.Text is the toggle state and BtnUD.Tag holds a splitter distance to
        /// come back to; a missing or non-int Tag counts as 0.
        /// </summary>
        private void ToggleUpDownSplit(object sender, EventArgs e)
        {
            decimal ds = 0;
            if (BtnUD.Tag is int)
                ds = (int)BtnUD.Tag;

            if (BtnUD.Text == "↑")
            {
                BtnUD.Text = "↓";
                BtnUD.Image = BRABERIO.Properties.Resources.Sita;

                // For the main data-house of a BaseForm2, the saved distance is reused. If it
                // equals the nearly closed value of height minus 10, 30% of the height is used
                // instead: a 500-pixel panel gets 150.
                if (this is BaseForm2 && ActiveDh == MainDh)
                {
                    if (ds == ActivePnl.Height - 10)
                        ds = ActivePnl.Height * 0.3m;
                }
                else
                {
                    // Other panes store the current distance and move the splitter to 0, hiding
                    // the upper part.
                    BtnUD.Tag = ActivePnl.SplitterDistance;
                    ds = 0;
                }
            }
            else
            {
                BtnUD.Text = "↑";
                BtnUD.Image = BRABERIO.Properties.Resources.Ue;

                if (this is BaseForm2 && ActiveDh == MainDh)
                {
                    BtnUD.Tag = ActivePnl.SplitterDistance;
                    // For the main data-house of a BaseForm2, the splitter is pushed to 10 pixels
                    // above the bottom, for example 490 on a 500-pixel panel, after storing where
                    // it was.
                    ds = ActivePnl.Height - 10;
                }
                else if (ds == 0)
                {
                    // With no stored distance, a pane with fewer than 20 text boxes opens to 20%
                    // of the height and a larger one to 30%: 100 or 150 on a 500-pixel panel.
                    // Otherwise the stored distance is reused.
                    if (ActiveDh.tBxCount < 20)
                        ds = ActivePnl.Height * 0.2m;
                    else
                        ds = ActivePnl.Height * 0.3m;
                }
            }
            ActivePnl.SplitterDistance = UiMessages.ConvI(ds);
        }

        private void ToggleRightSplit(object sender, EventArgs e)
        {
            // The button text doubles as the state. Collapsing stores the current SplitPosition in
            // the splitter's Tag before setting it to 0.
            if (BtnLRRight.Text == AppGlobals.YoseMigiHe)
            {
                RightSplitter.Tag = RightSplitter.SplitPosition;
                BtnLRRight.Text = AppGlobals.YoseLeftHe;
                BtnLRRight.Image = BRABERIO.Properties.Resources.Hidari;
                RightSplitter.SplitPosition = 0;
            }
            else
            {
                BtnLRRight.Text = AppGlobals.YoseMigiHe;
                BtnLRRight.Image = BRABERIO.Properties.Resources.Migi;
                int ss = 0;
                if (RightSplitter.Tag is int) ss = (int)RightSplitter.Tag;
                // A missing or zero stored position falls back to 20% of the form width, for
                // example 240 for a 1200-pixel form.
                if (ss == 0) ss = UiMessages.ConvI(base.Width * 0.2);
                RightSplitter.SplitPosition = ss;
            }
        }

        /// <summary>
        /// Works like ToggleRightSplit with the text meaning reversed: YoseMigiHe here marks the
        /// collapsed state, so that click reopens the left splitter.
        /// </summary>
        public void On_BtnLRLeft_Click(object sender, EventArgs e)
        {
            if (BtnLeftRightLeft.Text == AppGlobals.YoseMigiHe)
            {
                BtnLeftRightLeft.Text = AppGlobals.YoseLeftHe;
                BtnLeftRightLeft.Image = BRABERIO.Properties.Resources.Hidari;
                int ss = 0;
                if (SpltrLeft.Tag is int) ss = (int)SpltrLeft.Tag;
                if (ss == 0) ss = UiMessages.ConvI(base.Width * 0.2);
                SpltrLeft.SplitPosition = ss;
            }
            else
            {
                // The current position is stored in the Tag before collapsing, so the next click
                // can reopen to the same width.
                SpltrLeft.Tag = SpltrLeft.SplitPosition;
                BtnLeftRightLeft.Text = AppGlobals.YoseMigiHe;
                BtnLeftRightLeft.Image = BRABERIO.Properties.Resources.Migi;
                SpltrLeft.SplitPosition = 0;

                //Ａ端一覧窗体閉じる
                if (this == ProjectEditForm.Instance)
                {
                    try
                    {
                        // The loop runs backwards because closing a form removes it from
                        // Application.OpenForms, which would shift the indexes of later entries.
                        // Any exception ends the loop and is ignored.
                        for (int i = Application.OpenForms.Count - 1; i >= 0; i -= 1)
                        {
                            Form QueryClosingFormName;
                            QueryClosingFormName = Application.OpenForms[i];

                            if (QueryClosingFormName is SearchForm)
                                QueryClosingFormName.Close();
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        public void SettsBtnMenu(Panel pnl)
        {
            // Only visible ToolStrips that are direct children of the panel get the shared MenuBtn
            // menu and the mouse-enter hook.
            foreach (Control con in pnl.Controls)
                if (con.Visible && (con is ToolStrip))
                {
                    con.ContextMenuStrip = MenuBtn;
                    con.MouseEnter += On_BtnMouseEnter;
                }
        }

        public void On_BtnMouseEnter(object sender, EventArgs e)
        {
            // Keeps the control the pointer last entered in anchorControl; the sender is assumed
            // to be a Control.
            anchorControl = (Control)sender;
        }

        public void On_BtnMenuToLeft_Click(object sender, EventArgs e)
        {
            // MoveToolStripFocus is called with -1 for the left button and 1 for the right one,
            // and both act on PnlHeader. The header is then re-sorted.
            Action<Panel, int> MoveBtnToLeftOrRight = MoveToolStripFocus;

            if (sender == BtnMenuToLeft)
                MoveBtnToLeftOrRight(PnlHeader, -1);
            else if (sender == BtnMenuToMigi)
                MoveBtnToLeftOrRight(PnlHeader, 1);

            ClickInvoker.SortToolBar(this, PnlHeader);

            //Navigator,btn,barタブ位置変更
            if (DhList.Count > 1)
                foreach (DataHouseControl obj in DhList)
                    if (obj != ActiveDh)
                    {
                        // The other data-house controls copy the active one's tab indexes, so
                        // switching between them keeps the same toolbar order.
                        obj.Navigator.TabIndex = ActiveDh.Navigator.TabIndex;
                        obj.SearchStrip.TabIndex = ActiveDh.SearchStrip.TabIndex;
                        obj.BarSort.TabIndex = ActiveDh.BarSort.TabIndex;
                        obj.BarUser.TabIndex = ActiveDh.BarUser.TabIndex;
                        obj.BarDesName.TabIndex = ActiveDh.BarDesName.TabIndex;
                    }
        }

        public void DoSQL(DataHouseControl Dh, object sender = null)
        {

            // Before querying, a committing data-house validates the form unless
            // ActiveControlIsTEditDB returns true. It then saves the current record unless
            // NotCommitOnGridRowChng00 is set. A failed validation or a nonzero result from
            // DataKoushin stops before any data is fetched.
            if (Dh.CommitOnDoSQL)
            {
                if (!ActiveControlIsTEditDB())
                    if (!base.Validate()) return;

                if (!NotCommitOnGridRowChng00)
                {
                    int w = (int)Dh.DataKoushin(Dh.Database.CurrentIndex);

                    if (w != 0)
                        return;
                }
            }

            Dh.GetSiboriData();
            // When the active control is a TEditDB and rows exist, the current row is left
            // unselected after the reload.
            if (ActiveControlIsTEditDB() && Dh.Grid.RowCount > 0)
                Dh.Grid.Rows[Dh.Grid.CurrentCell.RowIndex].Selected = false;

        }


        /// <summary>
        /// 指定ボタンがOnだったら OffにしてＯｆｆボタンだったら OnにしてDoSQL。但し、ほかの条件ボタンをOffする。　
        /// </summary>
        public virtual void On_BtnAll_Click(object sender, EventArgs e)
        {
            try
            {
                MacroButton btn = null;
                bool ischk = false, interlock = false;
                DataHouseControl Dh = ActiveDh;
                // The data-house to act on comes from the button's Tag when that is a
                // DataHouseControl other than ActiveDh; otherwise ActiveDh is used.
                if (sender is MacroButton)
                {
                    btn = (MacroButton)sender;
                    ischk = btn.Checked;
                    if (btn.Tag is DataHouseControl)
                        if (btn.Tag != ActiveDh)
                            Dh = (DataHouseControl)btn.Tag;
                }
                // The visible-registration button triggers a query only when another BarUser
                // button is already checked. If none is, the click returns without changing button
                // states or reloading.
                if (btn == Dh.BarUser.BtnV)
                {
                    //すでに可視登録以外が押されてたら　ｂｔｎのオン／オフを逆にしない
                    foreach (MacroButton bt in Dh.BarUser.Items)
                        if (bt != Dh.BarUser.BtnV && bt.Checked)
                        {
                            interlock = true;
                            break;
                        }
                    if (interlock == false) return;
                }

                MentBtnsChecked(btn, ischk, btn != null);

                DoSQL(Dh, sender);
                // After the query, WhereBunStr is set back to WhereOrgStr so the next query starts
                // from the base condition.
                Dh.WhereBunStr = Dh.WhereOrgStr;

            }
            catch (Exception Exc)
            {
                // On failure a translated message is shown and the filter buttons are reset
                // through ReSetBtnsChecked.
                AppStartup.Err.Show(MessageTranslator.TransMsg(28254), Exc);
                this.ReSetBtnsChecked();
            }
        }

        public virtual void On_BtnSaihyouji_Click(object sender, EventArgs e)
        {
            try
            {
                Redisplay(0);
            }
            catch (Exception Exc)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(39505), Exc);
            }
        }

        public virtual void Redisplay(int i = 0)
        {
            // The base version forwards i with an empty condition and ModeLinkSQL off, which makes
            // RedisplayCore go through DoSQL.
            RedisplayCore(i);
        }


        /// <summary>
        /// 押さらた条件を活かしたまま、画面を再表示する
        /// </summary>
        public void RedisplayCore(int i = 0, string WhereStr = "", bool ModeLinkSQL = false)
        {
            // Re-runs the query while keeping the grid's sort and the current record. It first
            // notes the sort, then snapshots the record's primary-key values, reloads, re-sorts
            // and searches the reloaded rows for the same key.
            try
            {
                DataHouseControl tOrderDh = ActiveDh;
                SortOrder tOrder = SortOrder.None;
                DataGridViewColumn tSortedColumn = null;
                // Sort state is taken from ActiveDh or from any data-house whose AlterDh is
                // ActiveDh; if several are sorted, the last one in DhList wins.
                foreach (DataHouseControl Dh in DhList)
                    if (ActiveDh == Dh || ActiveDh == Dh.AlterDh)
                        if (Dh.Grid.SortOrder != System.Windows.Forms.SortOrder.None)
                        {
                            tOrderDh = Dh;
                            tOrder = Dh.Grid.SortOrder;
                            tSortedColumn = Dh.Grid.SortedColumn;
                        }

                // Nothing is reloaded while the form is hidden, unless AppGlobals.AutoTask.On is
                // set.
                if (this.isNotNull())
                    if (Visible || AppGlobals.AutoTask.On)
                        if (ActiveDh.isNotNull())
                        {
                            //再表示の事前準備
                            SortedList<string, object> st = new SortedList<string, object>();
                            string strPrimaryIndex = "";
                            TxTable cf = AppStartup.Teigi.GetTable(ActiveDh.Database.tName);
                            // Only primary-key fields present in the current data source are
                            // stored, each with its current value. The first such field becomes
                            // strPrimaryIndex, the column used for the first lookup.
                            if (cf != null && cf.PrimaryIndex.isNotNull() && ActiveDh.Grid.Rows.Count > 0)
                                foreach (FieldDef field in cf._PrimaryIndex.Fields)
                                    if (ActiveDh.Database.FieldExist(field.Name))
                                    {
                                        if (strPrimaryIndex.isNull())
                                            strPrimaryIndex = field.Name;
                                        st.Add(field.Name, ActiveDh.Database.GetVal(field.Name));
                                    }

                            // With no condition and no link mode, the reload goes through DoSQL,
                            // which may commit first. Otherwise the given condition is applied
                            // directly, through the link SQL when ModeLinkSQL is set.
                            if (WhereStr.isNull() && !ModeLinkSQL)
                                //条件指定がないなら
                                DoSQL(ActiveDh, null);
                            else
                                //条件再現
                                if (ModeLinkSQL)
                                ActiveDh.GetSiboriDataByLinkSQL(WhereStr);
                            else
                                ActiveDh.GetSiboriData(WhereStr);

                            if (tOrder == SortOrder.Ascending)
                            {
                                tOrderDh.Grid.Sort(tSortedColumn, System.ComponentModel.ListSortDirection.Ascending);
                                tOrderDh.Grid.SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                            }
                            else if (tOrder == SortOrder.Descending)
                            {
                                tOrderDh.Grid.Sort(tSortedColumn, System.ComponentModel.ListSortDirection.Descending);
                                tOrderDh.Grid.SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                            }


                            //フォーカス位置を合わせる
                            if (ActiveDh.Grid.Rows.Count > 0 && strPrimaryIndex.isNotNull())
                            {
                                bool IndexExist = true;
                                foreach (string key in st.Keys)
                                    IndexExist = IndexExist && ActiveDh.Grid.Columns.Contains(key);
                                if (IndexExist)
                                {
                                    bool Breaked = false;
                                    // BindingSource.Find returns the first row whose first key
                                    // matches, or -1; with -1 the loop is skipped and no row is
                                    // selected.
                                    int idx = ((BindingSource)ActiveDh.Grid.DataSource).Find(strPrimaryIndex, st[strPrimaryIndex]);
                                    for (; idx != -1 && idx < ActiveDh.Grid.Rows.Count; idx++)
                                    {
                                        if (ActiveDh.Grid.Rows[idx].Cells[strPrimaryIndex].Value.isNotNull() && ActiveDh.Grid.Rows[idx].Cells[strPrimaryIndex].Value.ToString() != st[strPrimaryIndex].ToString())
                                        { Breaked = false; break; }

                                        foreach (string key in st.Keys)
                                        {
                                            // Breaked is set true before each key check and
                                            // cleared on a mismatch, so it ends true only if every
                                            // key matched. A null cell in a key column counts as a
                                            // match.
                                            Breaked = true;
                                            if (ActiveDh.Grid.Rows[idx].Cells[key].Value.isNotNull() && ActiveDh.Grid.Rows[idx].Cells[key].Value.ToString() != st[key].ToString())
                                            { Breaked = false; break; }
                                        }
                                        if (Breaked) break;
                                    }

                                    // Repositioning happens only when the grid shows a scrollable
                                    // row. The row is scrolled to the top and gets a current cell
                                    // in the first column that is visible in row 0.
                                    if (Breaked && ActiveDh.Grid.FirstDisplayedScrollingRowIndex >= 0)
                                    {
                                        ActiveDh.Grid.FirstDisplayedScrollingRowIndex = idx;
                                        int i1;
                                        for (i1 = 0; i1 < ActiveDh.Grid.Columns.Count; i1++)
                                            if (ActiveDh.Grid[i1, 0].Visible == true)
                                                break;
                                        ActiveDh.Grid.CurrentCell = ActiveDh.Grid.Rows[idx].Cells[i1];
                                        ActiveDh.MeisaiHyouji();
                                    }
                                }
                            }

                            ActiveDh.SetBunrColor();
                            // After the reload the grid colouring is reapplied and Log.ProcessNum
                            // is set to -1.
                            AppStartup.Log.ProcessNum = -1;
                        }

            }
            catch (Exception Exc)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(42334), Exc);
            }
        }




        /// <summary>
        /// Redisplay用 サブDhに対して実施 
        /// </summary>
        public void SaiHyoujiSub(int i = 0)
        {
            // A lighter refresh for the sub data-house: it runs only when FrmCnt.UseSubDh is set
            // and reloads with no condition. Unlike RedisplayCore, it keeps neither the sort nor
            // the current row.
            if (FrmCnt.UseSubDh)
            {
                SubDh.GetSiboriData();
                SubDh.SetBunrColor();
                AppStartup.Log.ProcessNum = -1;
            }
        }


        /// <summary>
        /// CellValueChanged時にそのDhのHyoujiに行う
        /// </summary>
        public void On_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Mono's grid commits a typed value with no CellParsing (still in edit mode): the typed text takes it here
            DataGridViewCell cell = ((OrderGrid)sender).CurrentCell;
            // Type.GetType("Mono.Runtime") is non-null only on Mono. The workaround applies only
            // when the changed cell is the current cell and is still in edit mode.
            if (Type.GetType("Mono.Runtime") != null && cell != null && cell.IsInEditMode && cell.RowIndex == e.RowIndex && cell.ColumnIndex == e.ColumnIndex)
            {
                DataGridViewCellParsingEventArgs typed = new DataGridViewCellParsingEventArgs(e.RowIndex, e.ColumnIndex, cell.EditedFormattedValue, cell.ValueType, cell.InheritedStyle);
                On_CellParsing(sender, typed);
                // The parsed value is written only when parsing applied and it differs from the
                // cell. Writing the cell raises CellValueChanged again, and on that second pass
                // the values are equal, so the recursion stops there.
                if (typed.ParsingApplied && !Equals(typed.Value, cell.Value)) cell.Value = typed.Value;
            }
            ((OrderGrid)sender).OwnerDh.MeisaiHyouji(e.RowIndex);
        }

        /// <summary>
        /// Looks up a grid field for a caption through GetFieldFromGrid, where a result equal to
        /// the input means not found. On failure it tries fallback captions in turn. srval is
        /// updated to the caption last tried, and the result can still equal srval when nothing
        /// matched. An empty caption returns an empty string.
        /// </summary>
        private string CycleGridField(DataHouseControl Dh, ref string srval)
        {
            // s keeps the caller's original caption, because srval may already hold the combined
            // caption when the swap is chosen.
            string s = srval;
            if (srval == "")
                return "";

            string fTxt = Dh.GetFieldFromGrid(srval);
            if (fTxt == srval)
            {
                // For messages 13968 and 1741, ItemMasterForm2 first tries both joined by a line
                // break. Every form then tries the other one of the pair, then message 1916, then
                // 44142, each step only if the previous one failed.
                if (srval == MessageTranslator.TransMsg(13968) || srval == MessageTranslator.TransMsg(1741))
                {
                    // 指定がだめだったら次は入れ替えたもの。それもダメだったら転送先
                    // クラス ItemMasterForm2 から きた時は DH指定
                    if (this == ItemMasterForm2.Instance)
                    {
                        srval = MessageTranslator.TransMsg(1741) + "\r\n" + MessageTranslator.TransMsg(13968);
                        fTxt = Dh.GetFieldFromGrid(srval);
                    }
                    if (fTxt == srval)
                    {
                        if (s == MessageTranslator.TransMsg(13968))
                            srval = MessageTranslator.TransMsg(1741);
                        else
                            srval = MessageTranslator.TransMsg(13968);
                        fTxt = Dh.GetFieldFromGrid(srval);
                    }

                    if (fTxt == srval)
                    {
                        srval = MessageTranslator.TransMsg(1916);
                        fTxt = Dh.GetFieldFromGrid(srval);
                    }

                    if (fTxt == srval)
                    {
                        srval = MessageTranslator.TransMsg(44142);
                        fTxt = Dh.GetFieldFromGrid(srval);
                    }
                }
                else if (srval == MessageTranslator.TransMsg(1916) || srval == MessageTranslator.TransMsg(44142))
                {
                    // 指定がだめだったら次は入れ替えたもの。それもダメだったら転送先
                    if (srval == MessageTranslator.TransMsg(1916))
                        srval = MessageTranslator.TransMsg(44142);
                    else
                        srval = MessageTranslator.TransMsg(1916);
                    fTxt = Dh.GetFieldFromGrid(srval);

                }
            }

            return fTxt;
        }

        private void BindUserButtons(DataHouseControl Dh)
        {
            // A ToolbarItemFilter links this form and the data-house; with no data-house nothing
            // is bound.
            ToolbarItemFilter c = new ToolbarItemFilter() { owner = this, dataSource = Dh };

            if (c.dataSource == null) return;

            c.dataSource.BarUser.BtnV.Click += On_BtnAll_Click;
            c.isValid = true;

            Action<string, MacroButton> al1 = c.FilterToolbarItem;
            // The visible-button list is cleared before the twenty calls, so entries from an
            // earlier binding do not stay. Setting MySelectN is paired with BtnUserN, for N from 1
            // to 20.
            c.dataSource.BarUser.BtnVisibleList.Clear();

            al1(SystemSettings.MySelect1, c.dataSource.BtnUser1);
            al1(SystemSettings.MySelect2, c.dataSource.BtnUser2);
            al1(SystemSettings.MySelect3, c.dataSource.BtnUser3);
            al1(SystemSettings.MySelect4, c.dataSource.BtnUser4);
            al1(SystemSettings.MySelect5, c.dataSource.BtnUser5);
            al1(SystemSettings.MySelect6, c.dataSource.BtnUser6);
            al1(SystemSettings.MySelect7, c.dataSource.BtnUser7);
            al1(SystemSettings.MySelect8, c.dataSource.BtnUser8);
            al1(SystemSettings.MySelect9, c.dataSource.BtnUser9);
            al1(SystemSettings.MySelect10, c.dataSource.BtnUser10);
            al1(SystemSettings.MySelect11, c.dataSource.BtnUser11);
            al1(SystemSettings.MySelect12, c.dataSource.BtnUser12);
            al1(SystemSettings.MySelect13, c.dataSource.BtnUser13);
            al1(SystemSettings.MySelect14, c.dataSource.BtnUser14);
            al1(SystemSettings.MySelect15, c.dataSource.BtnUser15);
            al1(SystemSettings.MySelect16, c.dataSource.BtnUser16);
            al1(SystemSettings.MySelect17, c.dataSource.BtnUser17);
            al1(SystemSettings.MySelect18, c.dataSource.BtnUser18);
            al1(SystemSettings.MySelect19, c.dataSource.BtnUser19);
            al1(SystemSettings.MySelect20, c.dataSource.BtnUser20);
        }

        /// <summary>
        /// When the active data-house changes, its toolbars take the previous one's location, size
        /// and tab index and are brought to the front, so the header layout does not jump. Without
        /// a previous data-house nothing changes.
        /// </summary>
        public void CopyPnlPos()
        {
            if (PrevDh == null)
                return;

            ActiveDh.MemoSQL.Location = PrevDh.MemoSQL.Location;
            ActiveDh.MemoSQL.Size = PrevDh.MemoSQL.Size;
            ActiveDh.MemoSQL.Visible = true;
            ActiveDh.MemoSQL.BringToFront();
            ActiveDh.BtnAll.Visible = true;

            ActiveDh.BarUser.Location = PrevDh.BarUser.Location;
            ActiveDh.BarUser.Size = PrevDh.BarUser.Size;
            ActiveDh.BarUser.Visible = true;
            ActiveDh.BarUser.BringToFront();
            ActiveDh.BarUser.TabIndex = PrevDh.BarUser.TabIndex;

            // BarDesName is copied only if it has not been disposed.
            if (!ActiveDh.BarDesName.IsDisposed)
            {
                ActiveDh.BarDesName.Location = PrevDh.BarDesName.Location;
                ActiveDh.BarDesName.Size = PrevDh.BarDesName.Size;
                ActiveDh.BarDesName.Visible = true;
                ActiveDh.BarDesName.BringToFront();
                ActiveDh.BarDesName.TabIndex = PrevDh.BarDesName.TabIndex;
            }


            ActiveDh.Navigator.Location = PrevDh.Navigator.Location;
            ActiveDh.Navigator.Size = PrevDh.Navigator.Size;
            ActiveDh.Navigator.Visible = true;
            ActiveDh.Navigator.BringToFront();
            ActiveDh.Navigator.TabIndex = PrevDh.Navigator.TabIndex;

            // When the data sources differ, the context menu and mouse-enter hook move from the
            // previous Navigator and SearchStrip to the active ones, and the previous controls are
            // hidden further down.
            if (ActiveDh.Database != PrevDh.Database)
            {
                ActiveDh.Navigator.ContextMenuStrip = MenuBtn;
                ActiveDh.Navigator.MouseEnter += On_BtnMouseEnter;
            }

            ActiveDh.SearchStrip.Location = PrevDh.SearchStrip.Location;
            ActiveDh.SearchStrip.Size = PrevDh.SearchStrip.Size;
            ActiveDh.SearchStrip.Visible = true;
            ActiveDh.SearchStrip.BringToFront();
            ActiveDh.SearchStrip.TabIndex = PrevDh.SearchStrip.TabIndex;
            if (ActiveDh.Database != PrevDh.Database)
            {
                ActiveDh.SearchStrip.ContextMenuStrip = MenuBtn;
                ActiveDh.SearchStrip.MouseEnter += On_BtnMouseEnter;
            }
            ActiveDh.BarSort.Location = PrevDh.BarSort.Location;
            ActiveDh.BarSort.Size = PrevDh.BarSort.Size;
            ActiveDh.BarSort.Visible = true;
            ActiveDh.BarSort.BringToFront();
            ActiveDh.BarSort.TabIndex = PrevDh.BarSort.TabIndex;

            ActiveDh.SearchPanel.Location = PrevDh.SearchPanel.Location;
            ActiveDh.SearchPanel.Size = PrevDh.SearchPanel.Size;

            ActiveDh.BtnSibori.Checked = PrevDh.BtnSibori.Checked;
            // The search panel is shown only when both the narrowing button and the search strip's
            // visibility button are checked.
            if (ActiveDh.BtnSibori.Checked && ActiveDh.SearchStrip.BtnV.Checked)
                ActiveDh.SearchPanel.Visible = true;
            else
                ActiveDh.SearchPanel.Visible = false;
            ActiveDh.SearchPanel.BtnMini.Checked = PrevDh.SearchPanel.BtnMini.Checked;
            ActiveDh.SearchPanel.BtnMini.Tag = PrevDh.SearchPanel.BtnMini.Tag;
            ActiveDh.SearchPanel.Height = PrevDh.SearchPanel.Height;

            if (ActiveDh.SearchPanel.Visible)
                ActiveDh.SearchPanel.BringToFront();

            if (ActiveDh.Database != PrevDh.Database)
            {
                PrevDh.SearchPanel.Visible = false;
                PrevDh.MemoSQL.Visible = false;
                PrevDh.BtnAll.Visible = false;

                PrevDh.BarUser.Visible = false;

                PrevDh.BarDesName.Visible = false;

                PrevDh.Navigator.Visible = false;
                PrevDh.Navigator.ContextMenuStrip = null;
                PrevDh.Navigator.MouseEnter -= On_BtnMouseEnter;

                PrevDh.SearchStrip.Visible = false;
                PrevDh.SearchStrip.ContextMenuStrip = null;
                PrevDh.SearchStrip.MouseEnter -= On_BtnMouseEnter;

                PrevDh.BarSort.Visible = false;
                PrevDh.BarSort.ContextMenuStrip = null;

            }

            // After the panels are placed, the design-name buttons, user buttons and header order
            // are refreshed for the new data-house.
            SetDesNameBtn();
            BindUserButtons(ActiveDh);
            ClickInvoker.SortToolBar(this, PnlHeader);
        }

        public virtual void TuikaShori()
        {
            // The base class only copies panel positions; overrides can add more work after a tab
            // change.
            CopyPnlPos();
        }

        public void _GetDataByTabChangedNakami(DataHouseControl aDh, DataHouseControl pDh)
        {
            // If BtnAll or BtnDo is checked on the new data-house, that button is passed on as
            // checked. Otherwise MentBtnsChecked gets null, and in both cases its third argument
            // is false.
            MacroButton b = null; bool ischk = false;

            if (aDh.BtnAll.Checked)
            {
                b = aDh.BtnAll;
                ischk = true;
            }
            else if (aDh.BtnDo.Checked)
            {
                b = aDh.BtnDo;
                ischk = true;
            }
            this.MentBtnsChecked(b, ischk, false);

            // Button states are inherited from pDh only when both share the same base condition,
            // or when aDh's is WHERE 1=2, which matches no rows. The BarUser buttons are paired by
            // Name.
            if (pDh.OrgWhereStr == aDh.OrgWhereStr || aDh.OrgWhereStr == "WHERE 1=2")
            {
                aDh.BtnAll.Checked = pDh.BtnAll.Checked;

                aDh.BarUser.BtnV.Checked = pDh.BarUser.BtnV.Checked;
                foreach (MacroButton b1 in pDh.BarUser.BtnVisibleList)
                    foreach (MacroButton b2 in aDh.BarUser.BtnVisibleList)
                        if (b1.Name == b2.Name)
                        {
                            b2.Checked = b1.Checked;
                            break;
                        }

                aDh.BarDesName.BtnV.Checked = pDh.BarDesName.BtnV.Checked;

                aDh.BtnDesKansei.Checked = pDh.BtnDesKansei.Checked;
                aDh.BtnDesKout.Checked = pDh.BtnDesKout.Checked;
                aDh.BtnDesShousai.Checked = pDh.BtnDesShousai.Checked;
                aDh.BtnDesHatu.Checked = pDh.BtnDesHatu.Checked;
                aDh.BtnDesGai.Checked = pDh.BtnDesGai.Checked;
                aDh.BtnDesShikyu.Checked = pDh.BtnDesShikyu.Checked;

                BtnKousei00.Checked = BtnKousei00.Checked;
                BtnKos00.Checked = BtnKos00.Checked;
                ReverseButton.Checked = ReverseButton.Checked;
                BtnOyas00.Checked = BtnOyas00.Checked;
                BtnSeiban00.Checked = BtnSeiban00.Checked;
                BtnSOrder00.Checked = BtnSOrder00.Checked;
                BtnPOrder00.Checked = BtnPOrder00.Checked;
                BtnUDCode.Checked = BtnUDCode.Checked;

                // The extra condition strings and the link SQL are cleared so that the reload uses
                // only the inherited button filters.
                aDh.MinyuuryokuWhereStr = "";
                aDh.HeaderWhereStr = "";
                aDh.LinkSQL = "";
            }

            // The reload runs in every case, whether or not the states were inherited.
            aDh.GetSiboriData();
        }
    }
}
