/*
 * Defines a page with all eight FrmCnt feature switches set to false, plus an empty SharedServices
 * helper that is stored in FrmLib and Lib. The BtnTouroku click handler first checks Err_Have on
 * ActiveDh's database. If that flag is set, the handler shows the error in a dialog, cancels when
 * the dialog returns true, and stops. Otherwise, once Validate passes, it creates an
 * AccountingFormatter over AppGlobals.NN and calls PrepareAggregateLoad and then LoadShuukei.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;
using System.Data.OracleClient;

namespace Inventory
{
    public class LoadFormLib : SharedServices
    {
    }

    public class LoadForm : TemplatePage
    {
        public static LoadForm Instance;
        public LoadFormLib FrmLib;
        private System.ComponentModel.IContainer components;
        public LoadForm()
        {
            this.FrmCnt.UseMainMei = false;
            this.FrmCnt.UseSubDh = false;
            this.FrmCnt.UseTabCnt = false;
            this.FrmCnt.UseLeftPanel = false;
            this.FrmCnt.UseSubMei = false;
            this.FrmCnt.UseRightPanel = false;
            this.FrmCnt.UseTreeView = false;
            this.FrmCnt.UseBarDesName = false;
            this.InitializeComponent();
            this.FrmLib = new LoadFormLib();
            this.Lib = this.FrmLib;
        }

        public override void Each_Load(object sender, EventArgs e)
        {
        }
        public override void On_BtnTouroku_Click(object sender, EventArgs e)
        {
            if (this.ActiveDh.Db.Err_Have)
            {
                // The dialog text is translated message 30017, then a line break, then message
                // 30018 followed by Err_Naiyou. Only a true result from MsgDlg triggers
                // On_nvCancel_Click, which is called with null sender and null args.
                if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + this.ActiveDh.Db.Err_Naiyou))
                {
                    this.ActiveDh.On_nvCancel_Click(null, null);
                }
                // Returns whether or not the cancel ran, so no load happens while the error flag
                // is set.
                return;
            }
            // A false result from Validate also ends the handler before any formatter is created.
            if(!this.Validate())
                return;
            AccountingFormatter db = new AccountingFormatter(AppGlobals.NN);
            int seisandaisu = 0;
            int kHinmei = 0;
            int kSuryo = 0;

            // Both calls get identical arguments: three counters left at 0, four true flags and an
            // empty string. The prepare call comes first.
            db.PrepareAggregateLoad(seisandaisu, kHinmei, kSuryo, true, true, true, true, "");
            db.LoadShuukei(seisandaisu, kHinmei, kSuryo, true, true, true, true, "");

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.DPnlJyoku.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BSS)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.PnlSQL, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // LoadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "PLoad";
            this.Text = "PLoad";
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlJyoku, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.DPnlJyoku.ResumeLayout(false);
            this.DPnlJyoku.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BSS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public static Type FormType = typeof(LoadForm);
    }
}
