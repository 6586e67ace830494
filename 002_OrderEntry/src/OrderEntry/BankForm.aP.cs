/*
 * Sets up the bank maintenance screen as a DataEntryForm that shows only the main detail grid. The
 * form's FrmLib and the inherited Lib both point to one BankFormLib object, a plain SharedServices
 * subclass.
 */
using System;
using System.Drawing;
using System.DirectoryServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Channels;
using AlneNix;
using Microsoft.Win32;
using System.Windows.Forms.DataVisualization.Charting;

namespace OrderEntry
{
    /// <summary>
    /// データメンテナンスフォーム【銀行】
    /// </summary>
    public class BankForm : DataEntryForm
    {
        public new static BankForm Instance = null;
        
        public new BankFormLib FrmLib;

        private IContainer components = null;

        public BankForm()
        {
            // The FrmCnt switches are set before InitializeComponent runs, and of these seven only
            // UseMainMei is enabled.
            this.FrmCnt.UseMainMei = true;
            this.FrmCnt.UseSubDh = false;
            this.FrmCnt.UseTabCnt = false;
            this.FrmCnt.UseLeftPanel = false;
            this.FrmCnt.UseSubMei = false;
            this.FrmCnt.UseRightPanel = false;
            this.FrmCnt.UseTreeView = false;

            InitializeComponent();

            // FrmLib and the inherited Lib hold the same object, so code reaching the library
            // through either field sees the same state.
            FrmLib = new BankFormLib();
            Lib = FrmLib;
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
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.BasePnlRight.SuspendLayout();
            ((ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // BankForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(1272, 640);
            this.Name = "MBank";
            this.Text = "MBank";
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.BasePnlRight.ResumeLayout(false);
            ((ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public static Type FormType = typeof(BankForm);
    }

    /// <summary>
    /// ライブラリ用のフォーム
    /// </summary>
    public class BankFormLib : SharedServices
    {
    public BankFormLib():base(){
    }
}
}
