/*
 * Sets up and drives the DataHouseControl panels of a DataEntryForm screen. SetAllDh builds each
 * panel, places its bars and memos on the form, routes its grid and navigator events to the form's
 * handlers and adds it to DhList. When a panel's row changes, On_AfterScroll can push the active
 * row's key values as filters into the panels of other open DataEntryForm windows, using the
 * column pairs from InitColumnPairs. SetOrgBtnsChecked saves the panel's current toggle states
 * into its Org fields, and WhereStrRemoveBetumei reads those fields when NowDhFlg is set. The form
 * also overrides WndProc, Validate and ValidateChildren so that closing and activating under Mono
 * validate only the focused control chain, as under .NET. It keeps a message label and the
 * permission registrations up to date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;
using ClosedXML.Excel;
using System.Security.Principal;
using System.DirectoryServices.ActiveDirectory;

using AlneNix;
using System.Linq;

namespace OrderEntry
{
    public partial class DataEntryForm : DockContent
    {
        //--------------------------------------------------------

        public void ResumeLayoutAll()
        {
            // The form size is read before layout resumes and written back after, so resuming the
            // panels and the form leaves the window at the size it had.
            Size wsize = Size;
            foreach (DataHouseControl Dh in DhList)
            {
                Dh.ResumeLayout(true);
            }
            ResumeLayout();
            ResumeLayout();
            Size = wsize;
        }


        //--------------------------------------------------------

        public void ShowTxMessage()
        {
            // The label is refreshed first, and DPnlTxMessage.Switch(1) runs only when that leaves
            // text in it, so an empty message does not switch the panel.
            UpdateMessage(null, null);
            if (LblTxMessage.Text != "")
            {
                DPnlTxMessage.Switch(1);
            }
        }
        //--------------------------------------------------------

        void UpdateMessage(object sender, EventArgs e)
        {
            // Mode 2 returns before the label is cleared, so the previous text and colour stay as
            // they were.
            if (SystemSettings.SystemMsgDisPlayMode == 2)
                return;
            // The label is cleared and reset to the default colour on each call, and every kept
            // entry below is appended again, so it shows only the entries of this call.
            LblTxMessage.Text = "";
            LblTxMessage.ForeColor = SystemColors.ControlText;
            Dictionary<AppGlobals.DoingType, String> kDic;
            // kDic receives the entries for AppGlobals.DoingAll, keyed by DoingType; an empty
            // dictionary leaves the label empty.
            UiMessages.isDoingOther(AppGlobals.DoingAll, out kDic);
            if (kDic.Count > 0)
            {
                String userID;
                String userName;
                String mes;
                foreach (KeyValuePair<AppGlobals.DoingType, string> kvp in kDic)
                {
                    mes = kvp.Value;
                    // Each value is split with two CutStr calls on ":". The first result is used
                    // as the user ID and the second as the user name, and mes, passed by ref,
                    // keeps the rest as the message body.
                    userID = UiMessages.CutStr(":", ref mes, false);
                    userName = UiMessages.CutStr(":", ref mes, false);
                    if (TextExtensions.isNotNull(mes))
                    {
                        // A non-empty remainder gets a translated prefix and a line break and
                        // turns the label red. No later entry sets the colour back, so one such
                        // entry colours all the text.
                        mes = MessageTranslator.TransMsg(35737) + mes + "\r\n";
                        LblTxMessage.ForeColor = Color.Red;
                    }
                    // dtTrans entries with no remaining text are not shown; entries of other types
                    // are still listed with only the user header.
                    if (kvp.Key == AppGlobals.DoingType.dtTrans && TextExtensions.isNull(mes))
                    {
                        continue;
                    }
                    // Mode 1 hides the entries that carry this user's own ID.
                    if (userID == AppGlobals.MyUserID && SystemSettings.SystemMsgDisPlayMode == 1)
                    {
                        continue;
                    }
                    // Each kept entry is appended as a translated header with userName, then the
                    // message, then a translated label followed by userID.
                    LblTxMessage.Text = TextExtensions.AddLine(LblTxMessage.Text, MessageTranslator.TransMsg(35738) + userName + "\r\n" + mes + MessageTranslator.TransMsg(35739) + userID);
                }
            }
        }

        //--------------------------------------------------------

        protected virtual void MakeObjFuncList()
        {
            // MenuSQL and the two tree controls register by name with a fixed function code; the
            // rest register through the _withReNameObj variant with this form's Name and ThisFunc.
            PermissionChecker.SetObjFunc(MenuSQL.Name, Fields.fcXSQL);
            PermissionChecker.SetObjFunc_withReNameObj(MenuHenkan, Name, Fields.fcHenkan, ThisFunc);
            PermissionChecker.SetObjFunc_withReNameObj(MenuTempCanWrite, Name, ThisFunc);
            // The trailing false is the same skip argument that sort bars pass as true further
            // below.
            PermissionChecker.SetObjFunc_withReNameObj(BtnTouroku00, Name, ThisFunc, false);
            PermissionChecker.SetObjFunc_withReNameObj(BtnKousei00, Name, ThisFunc, false);
            PermissionChecker.SetObjFunc_withReNameObj(BtnCancel00, Name, ThisFunc, false);
            PermissionChecker.SetObjFunc_withReNameObj(BtnAdd00, Name, ThisFunc, false);
            PermissionChecker.SetObjFunc(BarTree.Name, Fields.envTenkaigyaku);
            PermissionChecker.SetObjFunc(BtnLeftRightLeft.Name, Fields.envTenkaigyaku);
            Boolean skip;
            // Only visible ToolStrips in PnlHeader are registered. General bars and per-panel bars
            // whose names contain _BARDESNAME, _NV, _SLCT or _BARUSER are left out. Names are
            // upper-cased before every test, so both lists are matched against upper-case names.
            foreach (Object c in PnlHeader.Controls)
            {
                skip = false;
                if (c is ToolStrip)
                {
                    ToolStrip bar = (ToolStrip)c;
                    if (bar.Visible == true && !GeneralBarList.Contains(bar.Name.ToUpper()) && !EachFrmGeneralBarList.Contains(bar.Name.ToUpper()) && !bar.Name.ToUpper().Contains("_BARDESNAME") && !bar.Name.ToUpper().Contains("_NV") && !bar.Name.ToUpper().Contains("_SLCT") && !bar.Name.ToUpper().Contains("_BARUSER"))
                    {
                        // A sort bar, named BARSORT or containing _BARSORT, is registered with
                        // skip set to true; every other qualifying bar is registered with false.
                        if (bar.Name.ToUpper() == "BARSORT" || bar.Name.ToUpper().Contains("_BARSORT"))
                        {
                            skip = true;
                        }
                        PermissionChecker.SetObjFunc_withReNameObj(bar, Name, ThisFunc, skip);
                    }
                }
            }
            // Every item of MenuDataKanri is registered except MenuHenkan, which was already
            // registered above with Fields.fcHenkan.
            for (int o = 0; o < MenuDataKanri.DropDownItems.Count; o++)
            {
                if (MenuDataKanri.DropDownItems[o] != MenuHenkan)
                {
                    PermissionChecker.SetObjFunc_withReNameObj(MenuDataKanri.DropDownItems[o], Name, ThisFunc);
                }
            }
        }

        //--------------------------------------------------------

        void InitColumnPairs()
        {
            // The list is built once and kept on the form; later calls reuse it.
            if (ColumnPairs == null)
            {
                ColumnPairs = new List<ColumnPair>();
                // Each pair names a column to look for in this form's active row (Name) and a
                // column to filter on in another form's panel (Value). Pairs run both ways, for
                // example KCODE to CODE and CODE to KCODE. ApplyCrossFormFilters takes the first
                // pair that fits each panel, so list order decides which pair is used.
                ColumnPair km = new ColumnPair();
                km.Name = "CODE";
                km.Value = "CODE";
                ColumnPairs.Add(km);
                km.Name = "KCODE";
                km.Value = "CODE";
                ColumnPairs.Add(km);
                km.Name = "OYACODE";
                km.Value = "CODE";
                ColumnPairs.Add(km);
                km.Name = "NEWCODE";
                km.Value = "CODE";
                ColumnPairs.Add(km);
                km.Name = "CODE";
                km.Value = "KCODE";
                ColumnPairs.Add(km);
                km.Name = "CODE";
                km.Value = "OYACODE";
                ColumnPairs.Add(km);
                km.Name = "CODE";
                km.Value = "NEWCODE";
                ColumnPairs.Add(km);
                // MAINBUMO, VENDOR, HOKAN and NOUBA each map to BUMO, and BUMO maps back to each
                // of them, in the same pattern as the CODE group.
                km.Name = "CUST";
                km.Value = "CUST";
                ColumnPairs.Add(km);
                km.Name = "BUMO";
                km.Value = "BUMO";
                ColumnPairs.Add(km);
                km.Name = "MAINBUMO";
                km.Value = "BUMO";
                ColumnPairs.Add(km);
                km.Name = "VENDOR";
                km.Value = "BUMO";
                ColumnPairs.Add(km);
                km.Name = "HOKAN";
                km.Value = "BUMO";
                ColumnPairs.Add(km);
                km.Name = "NOUBA";
                km.Value = "BUMO";
                ColumnPairs.Add(km);
                km.Name = "BUMO";
                km.Value = "MAINBUMO";
                ColumnPairs.Add(km);
                km.Name = "BUMO";
                km.Value = "VENDOR";
                ColumnPairs.Add(km);
                km.Name = "BUMO";
                km.Value = "HOKAN";
                ColumnPairs.Add(km);
                km.Name = "BUMO";
                km.Value = "NOUBA";
                ColumnPairs.Add(km);
                // The last three pairs match a column only with the same name on both sides.
                km.Name = "JCODE";
                km.Value = "JCODE";
                ColumnPairs.Add(km);
                km.Name = "WCODE";
                km.Value = "WCODE";
                ColumnPairs.Add(km);
                km.Name = "VCODE";
                km.Value = "VCODE";
                ColumnPairs.Add(km);
            }
        }
        
        /// <summary>
        /// Pushes this form's active row into every other open DataEntryForm. For each of their
        /// panels with a select string, the first pair whose Name is a field of ActiveData and
        /// whose Value is a field of that panel adds an equality filter and reloads the panel. For
        /// example, with the pair KCODE to CODE and an active KCODE of A100, the panel's
        /// WhereOrgStr is combined with its prefix plus CODE= and the quoted A100, then stored in
        /// WhereActStr and run.
        /// </summary>
        void ApplyCrossFormFilters()
        {
            String sql;
            String sql_Select;
            String sql_From;
            String sql_Where;
            String sql_Order;
            InitColumnPairs();
            String sqlgrp = "";
            foreach (Form frm in Application.OpenForms)
            {
                if (frm is DataEntryForm && frm != this)
                {
                    DataEntryForm aaa = (DataEntryForm)frm;
                    foreach (DataHouseControl Dh in aaa.DhList)
                    {
                        // Panels with an empty SelectOrgStr are not reloaded.
                        if (!TextExtensions.isNull(Dh.SelectOrgStr))
                        {
                            foreach (ColumnPair kn in ColumnPairs)
                            {
                                if (ActiveData.FieldExist(kn.Name))
                                {
                                    // This happens as soon as the Name column exists in this form,
                                    // even when the other panel has no Value column and is not
                                    // reloaded.
                                    aaa.BtnRenkei.Checked = false;//再帰呼び出し防止
                                    if (Dh.Database.FieldExist(kn.Value))
                                    {
                                        sql_Select = Dh.SelectActStr;
                                        sql_From = Dh.FromActStr;
                                        // The filter is built on WhereOrgStr rather than the
                                        // current WHERE, so the filter from a new row replaces the
                                        // one from an earlier row instead of adding to it.
                                        sql_Where = Dh.WhereOrgStr;
                                        sql = "";
                                        sql_Order = Dh.OrderByActStr;
                                        String key = kn.Name;
                                        // On the PartsStructureForm.Current screen the value is
                                        // always read from KCODE, whichever pair matched.
                                        if (this == PartsStructureForm.Current)
                                        {
                                            key = "KCODE";
                                        }
                                        // Columns of the panel's main table take Dh.Betumei as
                                        // prefix; other columns take what GetBetumei returns for
                                        // that column.
                                        if (Dh.LstMainTblField.Contains(kn.Value))
                                        {
                                            sql_Where = SqlHelper.BetweenAnd(sql_Where, Dh.Betumei + kn.Value + "=" + SqlHelper.QuoteValue(ActiveData.GetStr(key)));
                                        }
                                        else
                                        {
                                            sql_Where = SqlHelper.BetweenAnd(sql_Where, Dh.GetBetumei(kn.Value) + kn.Value + "=" + SqlHelper.QuoteValue(ActiveData.GetStr(key)));
                                        }
                                        sqlgrp = Dh.GroupByActStr;
                                        Dh.WhereActStr = sql_Where;
                                        // The panel's owner form can change the select, from,
                                        // where and order parts by ref in PrepareSQL before the
                                        // statement is assembled; the group-by comes from
                                        // GroupByActStr and does not pass through it.
                                        Dh.OwnerFrm.PrepareSQL(Dh, ref sql_Select, ref sql_From, ref sql_Where, ref sql, ref sql_Order);
                                        String s = sql_Select + " " + sql_From + UiMessages.AddWhere(sql_Where) + " " + sqlgrp + " " + sql_Order;
                                        // GetData runs the assembled statement, and the break ends
                                        // the pair loop, so each panel is filtered on at most one
                                        // pair.
                                        Dh.GetData(s, true, null);
                                        break;
                                    }
                                }
                            }
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the panel's On_AfterScroll event, bound in SetAllDh. It clears MasterChecker
        /// when there is one and the panel's database errors. Then, only when BtnRenkei is both
        /// visible and checked, it filters the other open forms.
        /// </summary>
        public virtual void On_AfterScroll(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
            if (MasterChecker != null)
            {
                MasterChecker.Clear();
            }
            Dh.Database.Err_Clear();
            if (BtnRenkei.Visible && BtnRenkei.Checked)
            {
                ApplyCrossFormFilters();
            }
        }

        void HandleNoOp(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Colours the order cell of grid rows StartRow through LastRow-1: PORDER on the SlipTbl
        /// panel and SORDER on the ReceTbl panel. Other panels, or a grid without that column, are
        /// left alone. Dates are compared as strings with AppGlobals.Today19S, so both must use the
        /// same format for the order to hold.
        /// </summary>
        public virtual void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
        {
            if (g.OwnerDh.MainTblStr == AppStartup.SlipTbl && g.GridExist("PORDER"))
            {
                for (int i = StartRow; i < LastRow; i++)
                {
                    int di = g.GetDtRowIndex(i);
                    // Red means NDATE is before today and volume remains, that is KVOL minus TJITU
                    // above zero. For example, KVOL 10 and TJITU 4 leave 6, so a past NDATE turns
                    // red, while TJITU 10 leaves 0 and falls through to the blue test on PDATE. A
                    // row that meets neither test keeps the style it had.
                    if (String.Compare(Db.GetStr("NDATE", di), AppGlobals.Today19S) < 0 && Db.GetDcm("KVOL", di) - Db.GetDcm("TJITU", di) > 0)
                    {
                        g["PORDER", i].Style.BackColor = Color.Red;
                        g["PORDER", i].Style.ForeColor = Color.White;
                    }
                    else if (String.Compare(Db.GetStr("PDATE", di), AppGlobals.Today19S) > 0)
                    {
                        g["PORDER", i].Style.BackColor = Color.Blue;
                        g["PORDER", i].Style.ForeColor = Color.White;
                    }
                }
            }
            else if (g.OwnerDh.MainTblStr == AppStartup.ReceTbl && g.GridExist("SORDER"))
            {
                for (int i = StartRow; i < LastRow; i++)
                {
                    int di = g.GetDtRowIndex(i);
                    // A grid row without a data row ends the whole loop, so the rows after it in
                    // the range are not coloured.
                    if (di < 0)
                    {
                        return;
                    }
                    // Both tests use HDATE here: before today with volume remaining is red, after
                    // today is blue, and a date equal to today matches neither.
                    if (String.Compare(Db.GetStr("HDATE", di), AppGlobals.Today19S) < 0 && Db.GetDcm("KVOL", di) - Db.GetDcm("TJITU", di) > 0)
                    {
                        g["SORDER", i].Style.BackColor = Color.Red;
                        g["SORDER", i].Style.ForeColor = Color.White;
                    }
                    else if (String.Compare(Db.GetStr("HDATE", di), AppGlobals.Today19S) > 0)
                    {
                        g["SORDER", i].Style.BackColor = Color.Blue;
                        g["SORDER", i].Style.ForeColor = Color.White;
                    }
                }
            }
        }

        public virtual void On_CellDblClick(OrderGrid g, DataGridViewCellEventArgs e)
        {

        }

        public virtual void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Every mouse press on a grid records LastOpeTime. A right click settles the active
        /// panel's pending edit first. The edit is written through On_nvPut_Click unless
        /// NotCommitOnGridRowChng00 is set, in which case the changes are rejected.
        /// </summary>
        void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            AppGlobals.LastOpeTime = DateTime.Now;
            if (e.Button == MouseButtons.Right)
            {
                if (!NotCommitOnGridRowChng00)
                {
                    ActiveDh.On_nvPut_Click(sender, e);
                }
                else
                {
                    ActiveDh.RejectChanges();
                }
            }
            // checkCellFormatting is set by presses, releases, clicks and cell painting, and
            // cleared by each grid Paint.
            checkCellFormatting = true;
        }
        
        void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            checkCellFormatting = true;
        }

        void OnGridPaint(object sender, PaintEventArgs e)
        {
            checkCellFormatting = false;
        }

        void OnGridCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            checkCellFormatting = true;
        }

        void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            checkCellFormatting = true;
        }

        void OnGridMouseEnter(object sender, System.EventArgs e)
        {
            // formatPending is true while the pointer is over a grid and false once it leaves.
            formatPending = true;
        }

        void OnGridMouseLeave(object sender, System.EventArgs e)
        {
            formatPending = false;
        }

        //--------------------------------------------------------------------------

        public Boolean ActiveControlIsTEditDB()
        {
            // True when the active control is an EditDbControl, or a SplitPanelControl whose
            // active control is a SplitPanelControl whose active control is an EditDbControl;
            // deeper nesting returns false.
            return ActiveControl is EditDbControl || (ActiveControl is SplitPanelControl && ((SplitPanelControl)ActiveControl).ActiveControl is SplitPanelControl && ((SplitPanelControl)((SplitPanelControl)ActiveControl).ActiveControl).ActiveControl is EditDbControl);
        }
        // Mono's ContainerControl.Validate does nothing; .NET's validates the focused control and
        // its containers, so a typed edit's Validating (TEditDB_Validating) writes it to the row.
        public new bool Validate()
        {
            // Under .NET the base method runs unchanged; only Mono takes the path below.
            if (Type.GetType("Mono.Runtime") == null) return base.Validate();
            Control c = InnermostActiveControl();
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // Walks from the focused control up through its parents and stops before the form
            // itself, so the focused box validates first and its containers after it.
            for (; c != null && c != this; c = c.Parent)
            {
                // A control with CausesValidation off is passed over, but its parents are still
                // checked.
                if (!c.CausesValidation) continue;
                var e = new System.ComponentModel.CancelEventArgs();
                // OnValidating and OnValidated are protected, so they are reached through
                // reflection on Control. A cancel ends the walk and returns false without raising
                // OnValidated for that control or checking its parents.
                typeof(Control).GetMethod("OnValidating", flags).Invoke(c, new object[] { e });
                if (e.Cancel) return false;
                typeof(Control).GetMethod("OnValidated", flags).Invoke(c, new object[] { EventArgs.Empty });
            }
            return true;
        }
        // The control that has the focus: the form's ActiveControl, through the ActiveControl of each
        // container below it.
        private Control InnermostActiveControl()
        {
            Control c = ActiveControl;
            while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null) c = ((ContainerControl)c).ActiveControl;
            return c;
        }
        // A closing form validates its focused control under .NET (Form.WmClose: Validate) but every box
        // under Mono (ValidateChildren), where a box never typed in (USERNOTE) was checked and its master
        // check wrote back a refused grid value (TEditDB_Validating). A closing screen validates as under .NET.
        // An activated form (a window manager's focus, a box closed) gives the focus back to its control
        // under .NET and checks nothing; Mono's Form.WmActivate selects the form's ActiveControl, a
        // container above the focused box, and so leaves and validates that box again: a refused value
        // was refused again at each activation, endlessly. Under Mono the form's active control is the
        // focused control itself while Mono activates the form (it selects it without leaving it), and
        // the container again afterwards, as ActiveControlIsTEditDB reads it.
        private bool closeValidating;
        /// <summary>
        /// Reads Mono's private active_control field of ContainerControl. It is null under .NET,
        /// which turns off the activation handling in WndProc.
        /// </summary>
        private static readonly System.Reflection.FieldInfo monoActiveControl = Type.GetType("Mono.Runtime") == null ? null : typeof(ContainerControl).GetField("active_control", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        protected override void WndProc(ref Message m)
        {
            // The flag is set anew on every message, so it is true only while a WM_CLOSE is being
            // handled under Mono; ValidateChildren also clears it when it uses it.
            closeValidating = m.Msg == 0x0010 && Type.GetType("Mono.Runtime") != null; // WM_CLOSE
            // top is set only for a WM_ACTIVATE whose WParam low word is nonzero, that is an
            // activation rather than a deactivation, and only under Mono.
            Control top = m.Msg == 0x0006 && ((int)m.WParam & 0xFFFF) != 0 && monoActiveControl != null ? ActiveControl : null; // WM_ACTIVATE
            Control focused = top == null ? null : InnermostActiveControl();
            // Before Mono's activation handling runs, the form's active control is pointed at the
            // focused box itself, so selecting it does not leave and validate that box.
            if (top != null) monoActiveControl.SetValue(this, focused);
            base.WndProc(ref m);
            // Afterwards the container is put back, but only if the base handling left the active
            // control on that box; if focus moved elsewhere, the new control is kept.
            if (top != null && ActiveControl == focused) monoActiveControl.SetValue(this, top);
        }
        public override bool ValidateChildren()
        {
            // Outside a Mono close this is the normal ValidateChildren. During a close the flag is
            // cleared first, so a nested call validates all children again, and only the focused
            // chain is validated through Validate.
            if (!closeValidating) return base.ValidateChildren();
            closeValidating = false;
            return Validate();
        }
        //--------------------------------------------------------
        public void SetAllDh(ref DataHouseControl Dh,DataHouseControl aDh, int gNum, Panel Tab = null, Boolean UseMei = false, Panel PnlM = null, Panel PnlG = null, SplitPanelControl PnlBase = null,Boolean UseBtnAll = false, Boolean DoLoad = true,InventoryCalculator LL_Dh=null)
        {
            // --------------------------デザイン時はここで抜けます↑。
            if (this.DesignMode)
                return;
            // The new panel replaces whatever Dh referred to. On a read-only form both grid and
            // detail become read-only; otherwise the panel keeps its own settings.
            Dh = new DataHouseControl(this, UseMei, PnlM, PnlG, PnlBase, UseBtnAll,gNum,aDh, LL_Dh);
            Dh.ReadOnlyGrid = ThisReadOnly || Dh.ReadOnlyGrid;
            Dh.ReadOnlyMei = ThisReadOnly || Dh.ReadOnlyMei;
            int basePanelDevide;
            // TDataHouse_Load runs here only when DoLoad is true.
            if (DoLoad)
            {
                EventArgs e = new System.EventArgs();
                Dh.TDataHouse_Load(Dh, e);
            }
            basePanelDevide = -1;
            // NoWritePos stays true from here to the end of the method, while the bars read their
            // saved positions and the panel is placed.
            Dh.NoWritePos = true;
            // The splitter distance is read before SetFill moves PnlBase and written back after,
            // but only when it was above zero. The value -1 marks that there was no PnlBase.
            if (PnlBase != null) { basePanelDevide = PnlBase.SplitterDistance; }
            // When tabs are in use, the base panel fills the given tab; otherwise it fills Panel2
            // of BasePnlCenter.
            if (FrmCnt.UseTabCnt && Tab != null)
            {
                // A panel with no title goes by its table's caption, as the field editor lists it: an
                // empty tab text is drawn a few pixels high under Mono.
                Tab.Text = Dh.TabTitleStr = TextExtensions.isNotNull(Dh.TabTitleStr) ? Dh.TabTitleStr : AppStartup.Teigi.GetTable(Dh.MainTblStr)?.TableCaption ?? "";
                if (PnlBase != null)
                {
                    ClickInvoker.SetFill(PnlBase, Tab);
                }
            }
            else
            {
                if (PnlBase != null)
                {
                    ClickInvoker.SetFill(PnlBase, BasePnlCenter.Panel2);
                }
            }
            if(basePanelDevide>0)
            {
                PnlBase.SplitterDistance = basePanelDevide;
            }
            ClickInvoker.SetFontSizeAll(Dh.Grid, AppGlobals.FontSizeSys, AppGlobals.FontSizeData);
            // Detail panels resize through pnlBasePanel1_SizeChanged, except on
            // CaleMakeForm.Instance; BtnUD is shown in either case.
            if (UseMei && PnlM != null)
            {
                if (this != CaleMakeForm.Instance)
                {
                    PnlM.SizeChanged += new EventHandler(pnlBasePanel1_SizeChanged);
                }
                BtnUD.Visible = true;
            }
            // BtnAll is inserted at index 2 of BarTitle, so that bar must already hold at least
            // two items.
            BarTitle.Items.Insert(2, Dh.BtnAll);
            // Each panel's navigator, search strip, sort bar, user bar and name bar go into
            // PnlHeader. Its search panel goes into the form, and its two memos into the two
            // halves of SqlPanel.
            PnlHeader.Controls.Add(Dh.Navigator);
            StatefulToolStrip.BindingNavigatorReadPos(Dh.Navigator);
            PnlHeader.Controls.Add(Dh.SearchStrip);
            Dh.SearchStrip.ReadPos("");
            PnlHeader.Controls.Add(Dh.BarSort);
            Dh.BarSort.ReadPos("");
            Controls.Add(Dh.SearchPanel);
            SqlPanel.Panel1.Controls.Add(Dh.MemoSQL); SqlPanel.Panel2.Controls.Add(Dh.MemoWhere);
            Dh.MemoSQL.Dock = DockStyle.Fill;
            Dh.MemoWhere.Dock = DockStyle.Fill;
            PnlHeader.Controls.Add(Dh.BarUser);
            PnlHeader.Controls.Add(Dh.BarDesName);
            Dh.BarDesName.ReadPos("");
            // The panel's events are routed to the form's virtual handlers, so a subclass changes
            // panel behaviour by overriding them.
            Dh.On_CalcFields += new DataHouseControl.CalcFieldEvent(On_CalcFields);
            Dh.On_AfterScroll += new DataHouseControl.AfterScrollEvent(On_AfterScroll);
            Dh.On_CellDblClick += new DataHouseControl.CellDoubleClickEvent(On_CellDblClick);
            Dh.On_GridRowEnter += new DataHouseControl.GridRowEnterEvent(On_g_RowEnter);
            Dh.CheckUpdateRecord += new DataHouseControl.UpdateCheckEvent(On_CheckUpdateRecord);
            Dh.CheckDeleteRecord += new DataHouseControl.DeleteCheckEvent(On_CheckDeleteRecord);
            Dh.AfterUpdate += new DataHouseControl.AfterUpdateEvent(EachCheckAfterUpdate);
            Dh.BeforeCommit += new DataHouseControl.BeforeCommitEvent(EachCheckBeforeCommit);
            Dh.AfterCommit += new DataHouseControl.AfterCommitEvent(EachCheckAfterCommit);
            Dh.AfterDelete += new DataHouseControl.AfterDeleteEvent(EachCheckAfterBefCmtDelete);
            Dh.On_BeforeCancelEdit += new DataHouseControl.BeforeCancelEditEvent(EachCheckBeforeCancelEdit);
            Dh.MakeFilter += new DataHouseControl.MakeFilterEvent(MakeFilter);
            Dh.BtnAllClick += new DataHouseControl.BtnAllClickEvent(On_BtnAll_Click);
            Dh.BtnDesNameClick += new DataHouseControl.BtnDesNameClickEvent(On_BtnDesName_Click);
            // Grid events feed cell formatting, parsing and validation and the mouse and paint
            // flags above; drag and drop is handled by the form.
            Dh.Grid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(On_CellFormatting);
            Dh.Grid.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(On_CellParsing);
            Dh.Grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(On_CellValueChanged);
            Dh.Grid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(On_CellValidating);
            Dh.Grid.MouseDown += new System.Windows.Forms.MouseEventHandler(OnGridMouseDown);
            Dh.Grid.MouseUp += new System.Windows.Forms.MouseEventHandler(OnGridMouseUp);
            Dh.Grid.Paint += new PaintEventHandler(OnGridPaint);
            Dh.Grid.CellPainting += new DataGridViewCellPaintingEventHandler(OnGridCellPainting);
            Dh.Grid.CellClick+=new DataGridViewCellEventHandler(OnGridCellClick);
            Dh.Grid.MouseEnter+=new EventHandler(OnGridMouseEnter);
            Dh.Grid.MouseLeave += new EventHandler(OnGridMouseLeave);
            Dh.Grid.DragEnter += new DragEventHandler(HandleDragEnter);
            Dh.Grid.DragDrop += new DragEventHandler(HandleDragDrop);
            // Each navigator button drops the panel's own Click handler and takes the form's
            // instead, so add, cancel, copy, delete and put all go through the form.
            Dh.nvAdd.Click -= new EventHandler(Dh.On_nvAdd_Click);
            Dh.nvAdd.Click += new EventHandler(Dh_Add_Click);
            Dh.nvCancel.Click -= new EventHandler(Dh.On_nvCancel_Click);
            Dh.nvCancel.Click += new EventHandler(Dh_Cancel_Click);
            Dh.nvCopy.Click -= new EventHandler(Dh.On_nvCopy_Click);
            Dh.nvCopy.Click += new EventHandler(Dh_Copy_Click);
            Dh.nvDel.Click -= new EventHandler(Dh.On_nvDel_Click);
            Dh.nvDel.Click += new EventHandler(Dh_Del_Click);
            Dh.nvPut.Click -= new EventHandler(Dh.On_nvPut_Click);
            Dh.nvPut.Click += new EventHandler(Dh_Put_Click);
            // A nonzero HideDeleteButton setting starts the delete button disabled.
            if (SystemSettings.HideDeleteButton != 0)
            {
                Dh.nvDel.Enabled = false;
            }
            // This handler is added again for each panel set up. OnDeleteToggleClick sets the same
            // values on every run, so repeated runs give the same result.
            DeleteToggle.Click += new EventHandler(OnDeleteToggleClick);
            Dh.Grid.AllowDrop = true;
            // Only the first panel, named SqlHelper.DhName(Name, 0), keeps its bars, search panel
            // and memo visible; every other panel hides them.
            if (Dh.Name != SqlHelper.DhName(Name, 0))
            {
                Dh.BtnAll.Visible = false;
                Dh.Navigator.Visible = false;
                Dh.SearchPanel.Visible = false;
                Dh.BarSort.Visible = false;
                Dh.MemoSQL.Visible = false;
                Dh.SearchStrip.Visible = false;
                Dh.BarUser.Visible = false;
                Dh.BarDesName.Visible = false;
            }
            // The panel joins DhList, which the layout, delete toggle, cross-form filter and WHERE
            // code all iterate.
            DhList.Add(Dh);
            // 明細管理のコンポーネントを関連付ける為の処理
            if (Dh.AlterDh != null)
            {
                // A panel with an AlterDh is bound to that panel's components through ResetDhComp.
                Dh.ResetDhComp(Dh.AlterDh);
            }
            Dh.NoWritePos = false;
        }
        
        /// <summary>
        /// Enables delete on each panel whose navigator still holds its nvDel button when
        /// DeleteToggle is checked, and disables it when it is not.
        /// </summary>
        void OnDeleteToggleClick(object sender, EventArgs e)
        {
            foreach (DataHouseControl DH in DhList)
            {
                if (DH.Navigator.Items.Contains(DH.nvDel))
                {
                    DH.nvDel.Enabled = DeleteToggle.Checked;
                }
            }
        }
        
        // dh:対象のフォームフィールド
        // NowDhFlg:現在のオブジェクトなら無条件にオリジナルの条件の一部を削除
        //          現在のオブジェクトでないなら、TrueならオリジナルのCheckedが各Checkedが一致するとき同じく削除
        //                                        FalseならOrgNowの時オリジナルを削除
        public String WhereStrRemoveBetumei(DataHouseControl dh, Boolean NowDhFlg = false)
        {
            // Returns the panel's NowWhereStr, trimmed and upper-cased, with several prefixes
            // removed. It removes dh.Betumei, then the NAME, KBAN and GetBetumei(dh) prefixes
            // chosen by which des buttons are checked, and with several panels the Betumei of each
            // panel that has no AlterDh. For example, with dh.Betumei "A." the clause "where
            // a.code='x'" becomes "WHERE CODE='X'".
            String s;
            s = "";
            String s2;
            // s2 holds the original FROM text; an XHEAD or XSECT in it decides whether the NAME
            // and GetBetumei(dh) prefixes are removed.
            s2 = dh.FromOrgStr;
            if (TextExtensions.isNotNull(dh.NowWhereStr))
            {
                // A clause reading WHERE 1=2, in any case and with any spacing at its ends, is
                // returned unchanged, untrimmed and in its original case.
                if (dh.NowWhereStr.Trim().ToUpper() == "WHERE 1=2")
                {
                    return dh.NowWhereStr;
                }
                String t;
                t = "";
                t = dh.Betumei;
                s = dh.NowWhereStr.Trim().ToUpper();
                if (TextExtensions.isNotNull(t))
                {
                    t = t.ToUpper();
                    s = s.Replace(t, "");
                }
                // Every des-button block works the same way: its prefixes are removed when the
                // button is checked now, or when NowDhFlg is set and its Org copy from
                // SetOrgBtnsChecked was checked.
                if (dh.BtnDesKansei.Checked || (NowDhFlg && dh.OrgBtnDesKanseiChecked))
                {
                    if (s2.Contains("XHEAD"))
                    {
                        t = dh.GetBetumei("NAME");
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                    if(dh.Database.FieldExist("KBAN"))
                    {
                        t = dh.GetBetumei("KBAN");
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                }
                if (dh.BtnDesKout.Checked || (NowDhFlg && dh.OrgBtnDesKoutChecked))
                {
                    if (s2.Contains("XHEAD"))
                    {
                        t = dh.GetBetumei("NAME");
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                    if (s2.Contains("XSECT"))
                    {
                        t = GetBetumei(dh);
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                    if (dh.Database.FieldExist("KBAN"))
                    {
                        t = dh.GetBetumei("KBAN");
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                }
                if (dh.BtnDesShousai.Checked || (NowDhFlg && dh.OrgBtnDesShousaiChecked))
                {
                    if (dh.Database.FieldExist("KBAN"))
                    {
                        t = dh.GetBetumei("KBAN");
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                }
                if (dh.BtnDesGai.Checked || (NowDhFlg && dh.OrgBtnDesGaiChecked))
                {
                    if (s2.Contains("XHEAD"))
                    {
                        t = dh.GetBetumei("NAME");
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                    if (s2.Contains("XSECT"))
                    {
                        t = GetBetumei(dh);
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                }
                if (dh.BtnDesHatu.Checked || (NowDhFlg && dh.OrgBtnDesHatuChecked))
                {
                    if (s2.Contains("XHEAD"))
                    {
                        t = dh.GetBetumei("NAME");
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                    if (s2.Contains("XSECT"))
                    {
                        t = GetBetumei(dh);
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                }
                if (dh.BtnDesShikyu.Checked || (NowDhFlg && dh.OrgBtnDesShikyuChecked))
                {
                    if (s2.Contains("XHEAD"))
                    {
                        t = dh.GetBetumei("NAME");
                        if (TextExtensions.isNotNull(t))
                        {
                            t = t.ToUpper();
                            s = s.Replace(t, "");
                        }
                    }
                }
                // With more than one panel, the prefixes of every panel without AlterDh are also
                // removed, dh itself included.
                if (DhList.Count > 1)//対象画面が複数あるなら
                {
                    foreach (DataHouseControl dh2 in DhList)
                    {
                        if (dh2.AlterDh == null)
                        {//ノーマル画面だけを取り出して条件を取り除く
                            t = dh2.Betumei;
                            if (TextExtensions.isNotNull(t))
                            {
                                t = t.ToUpper();
                                s = s.Replace(t, "");
                            }
                        }
                    }
                }
            }
            // An empty result becomes WHERE 1=2 only when the panel has no rows, neither BtnAll
            // nor BtnDo is checked, and LinkSQL is set; otherwise it stays empty.
            if (s.Trim() == "")
            {
                if (dh.Database.Table.Rows.Count == 0 && dh.BtnAll.Checked == false && dh.BtnDo.Checked == false && TextExtensions.isNotNull(dh.LinkSQL))
                {
                    s = "WHERE 1=2";
                }
            }
            else
            {
                // When the user bar has checked buttons, VENDOR, MAINBUMO and BUMO are cut out of
                // the text. MAINBUMO is cut before BUMO so that it is not first reduced to MAIN.
                if (dh.BarUser.BtnCheckedList.Count > 0)
                {
                    s = s.Replace("VENDOR", "");
                    s = s.Replace("MAINBUMO", "");
                    s = s.Replace("BUMO", "");
                }
            }
            return s;
        }

        /// <summary>
        /// Copies the current checked state of the panel's and form's toggles into the panel's Org
        /// fields, together with its WHERE parts, LinkSQL and memo text. WhereStrRemoveBetumei
        /// reads these fields when NowDhFlg is set.
        /// </summary>
        public virtual void SetOrgBtnsChecked(DataHouseControl dh,object btn,Boolean OnClick)
        {
            // When called from a MacroButton click, the button is flipped before the copy and
            // flipped back at the end. The saved value is therefore the opposite of its state at
            // the call, while the button itself is left as it was. For example, a button checked
            // at the call is saved as unchecked and is checked again on return.
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }

            dh.OrgBtnAllChecked = dh.BtnAll.Checked;
            dh.OrgDhBthDoChecked = dh.BtnDo.Checked;
            dh.OrgSpBtnDoChecked = dh.SearchPanel.BtnDo.Checked;
            dh.OrgBarUserBtnVChecked = dh.BarUser.BtnV.Checked;
            dh.OrgBtnUser1Checked = dh.BtnUser1.Checked;
            dh.OrgBtnUser2Checked = dh.BtnUser2.Checked;
            dh.OrgBtnUser3Checked = dh.BtnUser3.Checked;
            dh.OrgBtnUser4Checked = dh.BtnUser4.Checked;
            dh.OrgBtnUser5Checked = dh.BtnUser5.Checked;
            dh.OrgBtnUser6Checked = dh.BtnUser6.Checked;
            dh.OrgBtnUser7Checked = dh.BtnUser7.Checked;
            dh.OrgBtnUser8Checked = dh.BtnUser8.Checked;
            dh.OrgBtnUser9Checked = dh.BtnUser9.Checked;
            dh.OrgBtnUser10Checked = dh.BtnUser10.Checked;
            dh.OrgBtnUser11Checked = dh.BtnUser11.Checked;
            dh.OrgBtnUser12Checked = dh.BtnUser12.Checked;
            dh.OrgBtnUser13Checked = dh.BtnUser13.Checked;
            dh.OrgBtnUser14Checked = dh.BtnUser14.Checked;
            dh.OrgBtnUser15Checked = dh.BtnUser15.Checked;
            dh.OrgBtnUser16Checked = dh.BtnUser16.Checked;
            dh.OrgBtnUser17Checked = dh.BtnUser17.Checked;
            dh.OrgBtnUser18Checked = dh.BtnUser18.Checked;
            dh.OrgBtnUser19Checked = dh.BtnUser19.Checked;
            dh.OrgBtnUser20Checked = dh.BtnUser20.Checked;
            dh.OrgBarDesNameBtnVChecked = dh.BarDesName.BtnV.Checked;
            dh.OrgBtnDesKanseiChecked = dh.BtnDesKansei.Checked;
            dh.OrgBtnDesKoutChecked = dh.BtnDesKout.Checked;
            dh.OrgBtnDesShousaiChecked = dh.BtnDesShousai.Checked;
            dh.OrgBtnDesHatuChecked = dh.BtnDesHatu.Checked;
            dh.OrgBtnDesGaiChecked = dh.BtnDesGai.Checked;
            dh.OrgBtnDesShikyuChecked = dh.BtnDesShikyu.Checked;
            dh.OrgBtnKouseiChecked = BtnKousei00.Checked;
            dh.OrgBtnKosChecked = BtnKos00.Checked;
            dh.OrgBtnGyakuChecked = ReverseButton.Checked;
            dh.OrgBtnOyasChecked = BtnOyas00.Checked;
            dh.OrgBtnSeibanChecked = BtnSeiban00.Checked;
            dh.OrgBtnSOrderChecked = BtnSOrder00.Checked;
            dh.OrgBtnPOrderChecked = BtnPOrder00.Checked;
            dh.OrgUDCodeChecked = BtnUDCode.Checked;
            dh.OrgMinyuuryokuWhereStr = dh.MinyuuryokuWhereStr;
            dh.OrgHeaderWhereStr = dh.HeaderWhereStr;
            dh.OrgLinkSQLStr = dh.LinkSQL;
            dh.OrgMemoSQLText = dh.MemoSQL.Text;
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }
        }
    }
    
}
