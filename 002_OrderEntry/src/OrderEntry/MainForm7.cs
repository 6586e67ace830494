/*
 * Builds a data-entry form. It sets its FrmCnt panel flags, lays out the inherited controls, then
 * attaches a MainFormLibrary4 as its library.
 */
using System;

namespace OrderEntry {
    class MainForm7 : DataEntryForm {
        public static MainForm7 Instance;
        public MainFormLibrary4 FrmLib;
        private System.ComponentModel.IContainer components;

        public MainForm7() {
            // All FrmCnt flags are assigned before InitializeComponent runs.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseBarDesName = false;
            InitializeComponent();
            FrmLib   = new  MainFormLibrary4();
            // One instance is held both in the typed FrmLib field and in the inherited Lib.
            Lib      = FrmLib;
        }

        public override void Each_Load(object sender, EventArgs e) {
        
        }//Each_Load()
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Layout stays suspended until child order and sizes are set, so the form lays out once.
        /// </summary>
        private void InitializeComponent() {
            this.DPanelSQL.SuspendLayout();
            this.DockPanelCondition.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout(); 
            this.TabSub.SuspendLayout(); 
            this.DPnlTrans.SuspendLayout(); 
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel,0);
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "QSaiB";
            this.Text = "QSaiB";
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);

            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.DockPanelCondition.ResumeLayout(false);
            this.DockPanelCondition.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        
        }//InitializeComponent()

        public static Type FormType = typeof(MainForm7);
    }//End_MainForm7
}
