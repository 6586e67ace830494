/*
 * Defines a page class derived from TemplatePage and an empty helper class derived from
 * SharedServices. The page's constructor sets its FrmCnt feature switches and then builds the
 * layout. After that it creates the helper and stores it in both FrmLib and the inherited Lib
 * member.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Data.OracleClient;
using AlneNix;

namespace Inventory
{
    public class KanpFormLib : SharedServices
    {
    }

    public class KanpForm : TemplatePage
    {
        public static KanpForm Instance;
        public KanpFormLib FrmLib;
        private System.ComponentModel.IContainer components;
        public KanpForm()
        {
            // Each FrmCnt switch is assigned before InitializeComponent runs.
            this.FrmCnt.UseMainMei = true;
            this.FrmCnt.UseSubDh = true;
            this.FrmCnt.UseTabCnt = true;
            this.FrmCnt.UseLeftPanel = false;
            this.FrmCnt.UseSubMei = true;
            this.FrmCnt.UseRightPanel = false;
            this.FrmCnt.UseTreeView = true;
            this.InitializeComponent();
            this.FrmLib = new KanpFormLib();
            // FrmLib and Lib refer to the same helper object, so state set through either name is
            // shared.
            this.Lib = this.FrmLib;
        }

        public override void Each_Load(object sender, EventArgs e)
        {
            // Returns at once when the page is loaded by the designer.
            if (base.DesignMode) return;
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
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // KanpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "PKanp";
            this.Text = "PKanp";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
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

        public static Type FormType = typeof(KanpForm);
    }
}
