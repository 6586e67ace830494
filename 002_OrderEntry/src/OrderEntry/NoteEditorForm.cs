/*
 * A data-entry form shows the inherited grid with a multiline note box docked above it, and a
 * splitter between them. Clicking a grid cell binds the note box to the NOTE column of the main
 * binding source. When a record is saved, a new record or a changed QID is checked against the
 * user table, and an error is pooled if that QID already exists. The splitter height is saved per
 * user when the form closes and restored by Each_Load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public class NoteEditorForm : DataEntryForm
    {
        public NoteEditorLibrary FrmLib;
        public static NoteEditorForm Instance;
        public static System.Type FormType = typeof(NoteEditorForm);
		private System.Windows.Forms.Panel pnlSetBase;
		private System.Windows.Forms.Splitter splitter1;
		public TTextBox EdtTextVal;
		private System.ComponentModel.IContainer components;
		public NoteEditorForm()
        {
            // The base-form feature flags are set before InitializeComponent builds the controls.
            FrmCnt.UseMainMei = false;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseBtnMultiSelect = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseRenkeiBtn = false;
            FrmCnt.NeedCaleOpen = false;
            FrmCnt.UseBarDesName = false;

            InitializeComponent();
            FrmLib = new NoteEditorLibrary();
            this.Lib = FrmLib;
        }

        #region Each_ ====================================================
        public override void Each_Load(object sender, System.EventArgs e)
        {
            if (this.DesignMode) return;
            AlneNix.TContRc cc = new AlneNix.TContRc();

            cc = CommonLib.GetRc(Name, "SplitterDistance", AlneNix.AppGlobals.AttribType.prv);
            // A stored 0 counts as no saved value, so the first time the form opens the note panel
            // is 100 pixels high.
            if (cc.IntVal == 0)
            {
                cc.IntVal = 100;
            }
            this.splitter1.SplitPosition = cc.IntVal;

            ActiveDh.BtnAll.Checked = false;

            MainDh.Grid.CellClick += MainGridCellClick;

            MenuUserQA.Visible = false;

        }

        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // An edit that changes only NOTE skips the query, so an existing record is never
            // matched against its own row.
            if (NewRecord || Dh.Database.Changed("QID"))
            {
                var Dr = AppStartup.LedgerDb.GetInt("Select Count (QID) from " + AppStartup.UserTbl + " where QID=" + AppStartup.LedgerDb.MojiIns(Dh.Database.QID));
                if (Dr >= 1)
                {
                    AppStartup.Err.Pool(MessageTranslator.TransMsg(40185));
                }
            }
            SharedState.ErrF.Return(null);
        }
        #endregion

        private void MainGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The row header reports ColumnIndex -1, so clicks there leave the binding as it is.
            // Clearing first matters, because adding a second binding to Text would throw.
            // OnPropertyChanged writes each keystroke to the source straight away.
            if (e.ColumnIndex >= 0)
            {
                EdtTextVal.DataBindings.Clear();
                EdtTextVal.DataBindings.Add("Text", MainDh.bSrc, "NOTE", true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
		private void InitializeComponent()
		{
            this.pnlSetBase = new System.Windows.Forms.Panel();
            this.EdtTextVal = new TTextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.PnlBaseMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.pnlSetBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Size = new System.Drawing.Size(815, 33);
            // 
            // PnlBaseMain
            // 
            this.PnlBaseMain.Controls.Add(this.splitter1);
            this.PnlBaseMain.Controls.Add(this.pnlSetBase);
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
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // pnlSetBase
            // 
            this.pnlSetBase.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSetBase.Controls.Add(this.EdtTextVal);
            this.pnlSetBase.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSetBase.Location = new System.Drawing.Point(0, 0);
            this.pnlSetBase.Name = "PnlSetBase";
            this.pnlSetBase.Size = new System.Drawing.Size(150, 41);
            this.pnlSetBase.TabIndex = 6;
            // 
            // EdtTextVal
            // 
            this.EdtTextVal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EdtTextVal.Location = new System.Drawing.Point(0, 0);
            this.EdtTextVal.Multiline = true;
            this.EdtTextVal.Name = "EdtTextVal";
            this.EdtTextVal.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.EdtTextVal.Size = new System.Drawing.Size(150, 41);
            this.EdtTextVal.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 41);
            this.splitter1.Name = "Splitter1";
            this.splitter1.Size = new System.Drawing.Size(150, 3);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // XQaVw
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1014, 575);
            this.Name = "XQaVw";
            this.Text = "XQaVw";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormClosingSaveSplitter);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.PnlBaseMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.pnlSetBase.ResumeLayout(false);
            this.pnlSetBase.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		protected override void Dispose(bool disposing)
		{
            if (disposing && (null != components))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}
        /// <summary>
        /// The section (the form's Name) and the entry match the keys that Each_Load reads.
        /// </summary>
        private void FormClosingSaveSplitter(object sender, FormClosingEventArgs e)
        {
            AlneNix.TContRc cc = new AlneNix.TContRc();
            cc.UserID = AppGlobals.MyUserID;
            cc.Section = Name;
            cc.Entry = "SplitterDistance";
            cc.IntVal = this.splitter1.SplitPosition;
            CommonLib.WriteCntRc(cc, AlneNix.AppGlobals.AttribType.prv);
        }

	}

    public class NoteEditorLibrary : SharedServices
    {
        public NoteEditorLibrary() : base()
        {

        }
    }
}
