/*
 * Shows a grid of settings-table rows, with a multiline text box above it that edits whichever
 * column was last clicked, plus four tool bar buttons that filter, clear and refill rows.
 * Each_Load restores the splitter height stored under the form's Name, hooks grid clicks and
 * decides whether the text box is editable, and FormClosing writes that height back. The clear and
 * ID handlers walk selected rows by setting MainDh.Database.CurrentIndex before reading fields,
 * and every handler ends with a re-query through ActiveDh.GetSiboriData. ChkCommitTana is shared
 * by both clear paths and adds at most one to the running count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace OrderEntry
{
    public class ContentView : DataEntryForm
    {
        #region Instance
        /// <summary>
        /// Compared with this in Each_Load; only the form held here can get an editable text box.
        /// </summary>
        public static ContentView Instance;
        public ContentViewLib FrmLib;
        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel PnlSetBase;
        private System.Windows.Forms.Splitter Splitter1;
        public OrderEntry.TTextBox EdtTextVal;
        private OrderEntry.SingleButtonToolBar BarStatus;
        private OrderEntry.MacroButton BtnStatus;
        private OrderEntry.MacroButton BtnClear;
        private OrderEntry.MacroButton BtnIDHyouji;
        private OrderEntry.MacroButton BtnIDSyutoku;
        /// <summary>
        /// The FrmCnt switches are cleared before InitializeComponent, and FrmLib is created
        /// afterwards and also stored in the base Lib, so base code and this form use one instance.
        /// </summary>
        public ContentView()
        {
            FrmCnt.UseMainMei = false;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseRenkeiBtn = false;
            FrmCnt.NeedCaleOpen = false;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();
            this.FrmLib = new ContentViewLib();
            this.Lib = FrmLib;
        }
        public override void Each_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            AlneNix.TContRc g_ContRc;
            // The section is this.Name, which InitializeComponent sets to "XContVw" ("XMngeVw" in
            // ManageView), so each form keeps its own stored height.
            g_ContRc = CommonLib.GetRc(this.Name, "SplitterDistance", AlneNix.AppGlobals.AttribType.prv);
            // A zero reading is treated as unset, so the panel opens at 100 instead of collapsed.
            if (g_ContRc.IntVal == 0)
            {
                g_ContRc.IntVal = 100;
            }
            this.Splitter1.SplitPosition = g_ContRc.IntVal;
            this.ActiveDh.BtnAll.Checked = false;
            // The handler rebinds the text box to the clicked column of the current row.
            this.MainDh.Grid.CellClick += on_flt00_CellClick;
            // Editable only on the form stored in Instance, and then only when
            // SystemSettings.CanModifyXCont is true; every other instance is read-only.
            if (this == Instance)
            {
                this.EdtTextVal.ReadOnly = !SystemSettings.CanModifyXCont;
            }
            else
            {
                this.EdtTextVal.ReadOnly = true;
            }
            // ManageView calls this base method, so its instance hides the status bar and returns
            // before the image is set.
            if (this == ManageView.ManageInstance)
            {
                this.BarStatus.Visible = false;
                return;
            }
            this.BarStatus.BtnV.Image = BRABERIO.Properties.Resources.Sonota;
        }
        private void on_flt00_CellClick(object cdr, DataGridViewCellEventArgs cds)
        {
            // The row header reports column index -1 and has no data field to bind.
            if (cds.ColumnIndex >= 0)
            {
                // Windows Forms throws when a second binding targets the same Text property, so
                // the old binding must go first.
                this.EdtTextVal.DataBindings.Clear();
                string g_BindDataField = this.MainDh.Grid.Columns[cds.ColumnIndex].DataPropertyName;
                // OnPropertyChanged writes each edit into bSrc as it is typed rather than when
                // focus leaves; true turns on formatting.
                this.EdtTextVal.DataBindings.Add("Text", this.MainDh.bSrc, g_BindDataField, true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
        private void on_XContVw_FormClosing(object cdt, FormClosingEventArgs cdu)
        {
            AlneNix.TContRc g_ContRc;
            g_ContRc = new global::AlneNix.TContRc();
            g_ContRc.UserID = AlneNix.AppGlobals.MyUserID;
            g_ContRc.Section = this.Name;
            g_ContRc.Entry = "SplitterDistance";
            // Written under the same Name section and entry that Each_Load reads, so the height
            // round-trips between sessions.
            g_ContRc.IntVal = this.Splitter1.SplitPosition;
            CommonLib.WriteCntRc(g_ContRc, AlneNix.AppGlobals.AttribType.prv);
        }
        private void on_BtnStatus_Click(object cdv, EventArgs cdw)
        {
            this.MentBtnsChecked(null, false, false, null);
            // CheckOnClick has already flipped Checked when Click fires, so this reads the new
            // state: checked sets the filter, unchecked empties LinkSQL before the re-query.
            if (this.BtnStatus.Checked)
            {
                this.ActiveDh.LinkSQL = " (SECTION=" + SqlHelper.MojiIns("GENERAL") + " and ENTRY like " + SqlHelper.MojiIns("DOING%") + " and CKEY=" + SqlHelper.MojiIns("NONE") + ") or (ENTRY=" + SqlHelper.MojiIns("TANASTARTENDFLG") + ")";
            }
            else
            {
                this.ActiveDh.LinkSQL = "";
            }
            this.ActiveDh.GetSiboriData();
        }
        private void on_BtnClear_Click(object cdx, EventArgs cdy)
        {
            Func<int, int> d_Local_ChkCommitTana = new Func<int, int>(ChkCommitTana);
            List<int> d_DoeList;
            int d_Cnt;
            // A non-empty selection clears row by row; an empty one takes the clear-all branch
            // below.
            d_DoeList = this.MainDh.SelectedList(1, false);
            d_Cnt = 0;
            if (d_DoeList.Count > 0)
            {
                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(36306)))
                {
                    foreach (int ki_row in d_DoeList)
                    {
                        // Moving CurrentIndex makes Database.Entry read this selected row.
                        this.MainDh.Database.CurrentIndex = ki_row;
                        if (this.MainDh.Database.Entry == "TANASTARTENDFLG")
                        {
                            // Flag rows are not touched by SQL; ChkCommitTana may add one to the
                            // count.
                            d_Cnt = d_Local_ChkCommitTana(d_Cnt);
                        }
                        else
                        {
                            // Blanks the three value columns of the matching row; the last
                            // condition skips rows whose values are already empty or zero, and the
                            // int ExeSQL returns is added to the count shown afterwards.
                            d_Cnt += AlneNix.AppStartup.ClientDb.ExeSQL("update " + AlneNix.AppStartup.ContTbl + " set STRVAL='',TEXTVAL='',INTVAL=0" + SqlHelper.SetInputDate(false)
                                + " where USERID=" + SqlHelper.MojiIns("ALL")
                                + " and SECTION=" + SqlHelper.MojiIns("GENERAL")
                                + " and ENTRY like " + SqlHelper.MojiIns("DOING%")
                                + " and ENTRY=" + SqlHelper.MojiIns(this.MainDh.Database.Entry)
                                + " and CKEY=" + SqlHelper.MojiIns("NONE")
                                + " and (" + SqlHelper.IsNotNull("STRVAL")
                                + " or " + SqlHelper.IsNotNull(SqlHelper.SQL.Cast("TEXTVAL", true))
                                + " or INTVAL<>0)");

                        }
                    }
                    this.ActiveDh.GetSiboriData();
                    UiMessages.MsgS(d_Cnt.ToString() + AlneNix.MessageTranslator.TransMsg(31661));
                }
            }
            else
            {
                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(36307)))
                {
                    // The count from DoingAllClear passes through ChkCommitTana, which returns it
                    // unchanged or plus one.
                    int n = UiMessages.DoingAllClear(false);
                    n = d_Local_ChkCommitTana(n);
                    UiMessages.MsgS(n.ToString() + AlneNix.MessageTranslator.TransMsg(31661));
                    this.ActiveDh.GetSiboriData();
                }
            }
        }
        private void on_BtnIdHyouji_Click(object cdz, EventArgs cea)
        {
            if (this.BtnIDHyouji.Checked)
            {
                this.ActiveDh.LinkSQL = "USERID=" + SqlHelper.MojiIns("ALL") + " and  SECTION=" + SqlHelper.MojiIns("GENERAL") + "  and  ENTRY like " + SqlHelper.MojiIns("%_LASTID");
            }
            else
            {
                this.ActiveDh.LinkSQL = "";
            }
            this.ActiveDh.GetSiboriData();
        }
        public override void On_CalcFields(OrderEntry.OrderGrid g, int StartRow, int LastRow, AlneNix.DataRowEditor Db)
        {
            base.On_CalcFields(g, StartRow, LastRow, Db);
            string d_Entry = "";
            // Walks grid rows from StartRow up to but not including LastRow, mapping each to its
            // data row with GetDtRowIndex for both the read and the SetGrid write.
            for (int ki = StartRow; ki <= LastRow - 1; ki++)
            {
                int bits = g.GetDtRowIndex(ki);
                string d_Section = this.MainData.GetStr("SECTION", bits);
                d_Entry = this.MainData.GetStr("ENTRY", bits);
                // The last seven characters are tested for the suffix, then the five before it are
                // shown in STRVAL: "ABCDE_LASTID" has length 12, so the start is 0 and the result
                // is "ABCDE".
                if (d_Section == "GENERAL" && AlneNix.TextExtensions.Substr(d_Entry, d_Entry.Length - 7) == "_LASTID")
                {
                    g.SetGrid("STRVAL", bits, AlneNix.TextExtensions.Substr(d_Entry, d_Entry.Length - 12, 5));
                }
            }
        }
        private void on_BtnIdSyutoku_Click(object ceb, EventArgs cec)
        {
            List<int> d_Row;
            int d_Cnt;
            d_Row = this.MainDh.SelectedList(1, false);
            d_Cnt = 0;
            if (d_Row.Count > 0)
            {
                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(35945)))
                {
                    foreach (int si_row in d_Row)
                    {
                        this.MainDh.Database.CurrentIndex = si_row;
                        string d_Entry = this.MainData.GetStr("ENTRY", this.MainData.GetCrnt());
                        // Only the count uses this suffix test; the switch below runs for each
                        // selected row.
                        if (AlneNix.TextExtensions.Substr(d_Entry, d_Entry.Length - 7) == "_LASTID")
                        {
                            d_Cnt++;
                        }
                        // The row's StrVal picks whose last ID SetLastID_ToCont writes back;
                        // values not listed do nothing.
                        switch (this.MainDh.Database.StrVal)
                        {
                            case "XDENP": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.DenpTbl); break;
                            case "XHTMP": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.HTmpTbl); break;
                            case "XHIKI": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.HikiTbl); break;
                            case "XHACT": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.HActTbl); break;
                            case "XTANK": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.TankTbl); break;
                            case "XBAIK": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.BaikTbl); break;
                            case "XKANP": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.KanpTbl); break;
                            case "XTRCE": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.TrceTbl); break;
                            case "XJRNL": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.JrnlTbl); break;
                            case "XTOGO": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.TogoTbl); break;
                            case "XLNKA": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.LnkATbl); break;
                            case "XRHIK": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.RHikTbl); break;
                            case "XSRVC": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.SrvcTbl); break;
                            case "XRSRV": CommonLib.SetLastID_ToCont(AlneNix.AppStartup.RsrvTbl); break;

                        }
                    }
                    UiMessages.MsgS(d_Cnt.ToString() + AlneNix.MessageTranslator.TransMsg(35946));
                }
            }
            else
            {
                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(35947)))
                {
                    // With nothing selected, every GENERAL _LASTID row is deleted before
                    // SetEachLastID_ToCont(false) runs.
                    SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.ContTbl + " where SECTION="
                        + SqlHelper.MojiIns("GENERAL") + " and ENTRY like " + SqlHelper.MojiIns("%_LASTID"));
                    CommonLib.SetEachLastID_ToCont(false);
                }
            }
            // Runs after both branches, even when a dialog is declined.
            this.ActiveDh.GetSiboriData();
        }
        #region "Dispose"
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header tool bar with all four buttons created hidden and wired to their
        /// handlers; BtnStatus and BtnIDHyouji toggle Checked on click, which their handlers read
        /// as the new state.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderEntry.ContentView));
            this.PnlSetBase = new System.Windows.Forms.Panel();
            this.EdtTextVal = new OrderEntry.TTextBox();
            this.Splitter1 = new System.Windows.Forms.Splitter();
            this.BarStatus = new OrderEntry.SingleButtonToolBar();
            this.BtnStatus = new OrderEntry.MacroButton();
            this.BtnClear = new OrderEntry.MacroButton();
            this.BtnIDHyouji = new OrderEntry.MacroButton();
            this.BtnIDSyutoku = new OrderEntry.MacroButton();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.PnlBaseMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.PnlSetBase.SuspendLayout();
            this.BarStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarStatus);
            this.PnlHeader.Size = new System.Drawing.Size(815, 33);
            this.PnlHeader.Controls.SetChildIndex(this.BarStatus, 0);
            // 
            // PnlBaseMain
            // 
            this.PnlBaseMain.Controls.Add(this.Splitter1);
            this.PnlBaseMain.Controls.Add(this.PnlSetBase);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // PnlSetBase
            // 
            this.PnlSetBase.BackColor = System.Drawing.SystemColors.Control;
            this.PnlSetBase.Controls.Add(this.EdtTextVal);
            this.PnlSetBase.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlSetBase.Location = new System.Drawing.Point(0, 0);
            this.PnlSetBase.Name = "PnlSetBase";
            this.PnlSetBase.Size = new System.Drawing.Size(150, 41);
            this.PnlSetBase.TabIndex = 6;
            // 
            // EdtTextVal
            // 
            this.EdtTextVal.Dock = DockStyle.Fill;
            this.EdtTextVal.Location = new System.Drawing.Point(0, 0);
            this.EdtTextVal.Multiline = true;
            this.EdtTextVal.Name = "EdtTextVal";
            this.EdtTextVal.Size = new System.Drawing.Size(150, 41);
            this.EdtTextVal.TabIndex = 2;
            this.EdtTextVal.Text = AlneNix.MessageTranslator.TransMsg(30297);
            // 
            // Splitter1
            // 
            this.Splitter1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.Splitter1.Location = new System.Drawing.Point(0, 41);
            this.Splitter1.Name = "Splitter1";
            this.Splitter1.Size = new System.Drawing.Size(150, 3);
            this.Splitter1.TabIndex = 7;
            this.Splitter1.TabStop = false;
            // 
            // BarStatus
            // 
            this.BarStatus._AllUpOnClosing = true;
            this.BarStatus._Hint = "";
            this.BarStatus.Dock = System.Windows.Forms.DockStyle.None;
            this.BarStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnStatus,
            this.BtnClear,
            this.BtnIDHyouji,
            this.BtnIDSyutoku});
            this.BarStatus.Location = new System.Drawing.Point(352, 9);
            this.BarStatus.Name = "BarStatus";
            this.BarStatus.Size = new System.Drawing.Size(35, 25);
            this.BarStatus.TabIndex = 20;
            this.BarStatus.Text = "taBar1";
            this.Hint00.SetToolTip(this.BarStatus, AlneNix.MessageTranslator.TransMsg(35731));
            // 
            // BtnStatus
            // 
            this.BtnStatus.CheckOnClick = true;
            this.BtnStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnStatus.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnStatus.Image = (System.Drawing.Image)(resources.GetObject("BtnStatus.Image"));
            this.BtnStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnStatus.Name = "BtnStatus";
            this.BtnStatus.Size = new System.Drawing.Size(120, 22);
            this.BtnStatus.Text = AlneNix.MessageTranslator.TransMsg(35732);
            this.BtnStatus.Visible = false;
            this.BtnStatus.Click += on_BtnStatus_Click;
            // 
            // BtnClear
            // 
            this.BtnClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnClear.Image = (System.Drawing.Image)(resources.GetObject("BtnClear.Image"));
            this.BtnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(84, 22);
            this.BtnClear.Text = AlneNix.MessageTranslator.TransMsg(35733);
            this.BtnClear.Visible = false;
            this.BtnClear.Click += on_BtnClear_Click;
            // 
            // BtnIDHyouji
            // 
            this.BtnIDHyouji.CheckOnClick = true;
            this.BtnIDHyouji.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnIDHyouji.Image = (System.Drawing.Image)(resources.GetObject("BtnIDHyouji.Image"));
            this.BtnIDHyouji.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnIDHyouji.Name = "BtnIDHyouji";
            this.BtnIDHyouji.Size = new System.Drawing.Size(122, 22);
            this.BtnIDHyouji.Text = AlneNix.MessageTranslator.TransMsg(35943);
            this.BtnIDHyouji.Visible = false;
            this.BtnIDHyouji.Click += on_BtnIdHyouji_Click;
            // 
            // BtnIDSyutoku
            // 
            this.BtnIDSyutoku.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnIDSyutoku.Image = (System.Drawing.Image)(resources.GetObject("BtnIDSyutoku.Image"));
            this.BtnIDSyutoku.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnIDSyutoku.Name = "BtnIDSyutoku";
            this.BtnIDSyutoku.Size = new System.Drawing.Size(84, 22);
            this.BtnIDSyutoku.Text = AlneNix.MessageTranslator.TransMsg(35944);
            this.BtnIDSyutoku.Visible = false;
            this.BtnIDSyutoku.Click += on_BtnIdSyutoku_Click;
            // 
            // ContentView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1014, 575);
            this.Name = "XContVw";
            this.Text = "XContVw";
            this.FormClosing += on_XContVw_FormClosing;
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.PnlBaseMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.PnlSetBase.ResumeLayout(false);
            this.PnlSetBase.PerformLayout();
            this.BarStatus.ResumeLayout(false);
            this.BarStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        public static Type ViewType = typeof(ContentView);
        /// <summary>
        /// Returns ced, or ced + 1 when the flag is reset: for ced = 3 a reset gives 4.
        /// </summary>
        private int ChkCommitTana(int ced)
        {
            int n = ced;
            AlneNix.TContRc d_ContRc = AlneNix.AppStartup.ClientDb.GetRc("ALL", AlneNix.AppStartup.Pipeline.TanaStartEndFlg.Section, AlneNix.AppStartup.Pipeline.TanaStartEndFlg.Entry, AlneNix.AppStartup.Pipeline.TanaStartEndFlg.CKey, "", 0, 0M);
            // The shared flag record must have been entered by this user, with the flag at 9 and a
            // start date set.
            if (d_ContRc.InputUser == AlneNix.AppGlobals.MyUserID && SystemSettings.TanaStartEndFlg == 9 && AlneNix.TextExtensions.isNotNull(SystemSettings.TanaStartDate))
            {
                // Reset happens when commit is off, or the StockTakeForm is absent, hidden, or has
                // its DPnlTrans hidden.
                if (!SystemSettings.DoCommitTana || AlneNix.TextExtensions.isNull(StockTakeForm.Frm) || !StockTakeForm.Frm.Visible || !StockTakeForm.Frm.DPnlTrans.Visible)
                {
                    SystemSettings.TanaStartEndFlg = 1;
                    n++;
                }
            }
            return n;
        }
    }

    /// <summary>
    /// Empty subclass of SharedServices; ContentView assigns an instance to the base Lib.
    /// </summary>
    public class ContentViewLib : SharedServices
    {
        public ContentViewLib()
        {

        }
    }
}
