/*
 * Reuses the settings view as a log viewer: it loads rows from sections LOG, LOGINFO and
 * SERVERERRMSG and adds a reload button and a delete-log button to the title bar at load. Print is
 * gated on the user's ReadWrite2 log permission and on the BtnAll state, while the inherited load
 * hides the status bar for ManageInstance.
 */
using System.ComponentModel;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public class ManageView : ContentView
    {
        #region Instance
        /// <summary>
        /// Compared with this in ContentView.Each_Load to hide the status bar.
        /// </summary>
        public static ManageView ManageInstance;
        public ManageViewLib FrmLib;
        #endregion
        private System.ComponentModel.IContainer components;
        private ToolStripSeparator SepLog = new ToolStripSeparator();
        private MacroButton BtnKeitai = new MacroButton();
        private MacroButton BtnAllDelete = new MacroButton();
        /// <summary>
        /// Read once when the form is built, since field initializers run before the constructor
        /// body.
        /// </summary>
        private TKengen LogKengen = AppStartup.Sessions.MyKengen(AppStartup.FileLib.OutPutDataKanriLog);

        public ManageView()
        {
            FrmCnt.UseBarDesName = false;
            InitializeComponent();
        }
        public override void Each_Load(object sender, System.EventArgs e)
        {
            // Base load runs first so the splitter, grid hook and status bar hiding are in place
            // before the extra buttons go in.
            base.Each_Load(sender, e);
            this.MenuHenkan.Visible = false;
            this.BtnKeitai.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnAllDelete.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnKeitai.Text = MessageTranslator.TransMsg(30330);
            this.SetHint(this.BtnKeitai, MessageTranslator.TransMsg(30331));
            this.BtnAllDelete.Text = MessageTranslator.TransMsg(30332);
            this.SetHint(this.BtnAllDelete, MessageTranslator.TransMsg(30333));
            this.BtnKeitai.Click += on_BtnKeitai_Click;
            this.BtnAllDelete.Click += on_BtnAllDelete_Click;
            // Fixed positions 6 to 8 need BarTitle to already hold at least six items; Insert
            // throws past the end.
            this.BarTitle.Items.Insert(6, this.SepLog);
            this.BarTitle.Items.Insert(7, this.BtnKeitai);
            this.BarTitle.Items.Insert(8, this.BtnAllDelete);
            // Calling the handler directly loads the log rows as the form opens.
            this.on_BtnKeitai_Click(sender, e);
        }
        private void on_BtnKeitai_Click(object cee, System.EventArgs cef)
        {
            this.MainDh.GetData(this.MainDh.SelectActStr, this.MainDh.FromActStr, " where SECTION=" + SqlHelper.MojiIns("LOG") + " or SECTION=" + AppStartup.ReportDb.MojiIns("LOGINFO") + " or SECTION=" + AppStartup.ReportDb.MojiIns("SERVERERRMSG"), " order by INPUTDATE,ENTRY");
            this.MainDh.Grid.Last();
            // Print stays enabled only with BtnAll unchecked and ReadWrite2 permission.
            if (this.MainDh.BtnAll.Checked || this.LogKengen != TKengen.ReadWrite2)
            {
                this.MenuPrint.Enabled = false;
                return;
            }
            this.MenuPrint.Enabled = true;
        }
        private void on_BtnAllDelete_Click(object ceg, System.EventArgs ceh)
        {
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(30334)))
            {
                return;
            }
            // Only LOG rows are deleted; LOGINFO and SERVERERRMSG rows stay.
            string ki = " from " + AppStartup.MngeTbl + " where SECTION=" + AppStartup.ReportDb.MojiIns("LOG");
            AppStartup.ReportDb.ExeSQL("delete " + ki);
            ClickInvoker.Click(this.MainDh.BtnAll, true);
        }
        public override void On_BtnAll_Click(object sender, System.EventArgs e)
        {
            // Without ReadWrite2 print stays disabled; with it, each click flips MenuPrint from
            // the state left by the last reload.
            if (this.MenuPrint.Enabled || this.LogKengen != TKengen.ReadWrite2)
            {
                this.MenuPrint.Enabled = false;
            }
            else
            {
                this.MenuPrint.Enabled = true;
            }
            base.On_BtnAll_Click(sender, e);
        }
        #region "Dispose"
        protected override void Dispose(bool disposing)
        {
            if ((disposing)
                        && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region "Windows Form Designer generated code"
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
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
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(979, 575);
            this.Name = "XMngeVw";
            this.Text = "XMngeVw";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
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
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public static System.Type ManageViewType = typeof(ManageView);
        #endregion
    }
    public class ManageViewLib : ContentViewLib
    {
        public ManageViewLib()
        {

        }
    }
}
