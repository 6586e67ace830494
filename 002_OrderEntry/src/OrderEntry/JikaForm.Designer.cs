using System;
  using System.Windows.Forms;
  using System.Drawing;
  using AlneNix;
  
namespace OrderEntry {
    public partial class JikaForm : DataEntryForm {
        
        private System.ComponentModel.IContainer components;
        
        private MacroMenuItem MenuMotoSyukei;

        public static System.Type ThisType2 = typeof(JikaForm);

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.MenuMotoSyukei = new MacroMenuItem();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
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
            // MenuMotoSyukei
            // 
            this.MenuMotoSyukei.Name = "MenuMotoSyukei";
            this.MenuMotoSyukei.Size = new System.Drawing.Size(280, 22);
            this.MenuMotoSyukei.Text = MessageTranslator.TransMsg(35824);
            // 
            // JikaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1187, 640);
            this.Name = "MJika";
            this.Text = "MJika";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
}
}
