/*
 * Configures JurikForm, a PayablesForm subclass. Among the FrmCnt flags it sets, only the main
 * detail grid is switched on; UseBarMaster is not set here. It orders the inherited panels in
 * InitializeComponent and gives the base class a JurikFormLib as Lib. Loading is left entirely to
 * the base form.
 */
#pragma warning disable 0108
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using WeifenLuo.WinFormsUI.Docking;

using AlneNix;

namespace OrderEntry
{
    public class JurikForm : PayablesForm
    {
        public static JurikForm Instance;
        public JurikFormLib FrmLib;

        private System.ComponentModel.IContainer components = null;

        public static Type FormType = typeof(JurikForm);

        /// <summary>
        ///    フォーム追加関連
        /// </summary>
        public JurikForm()
        {
            // These flags are set before InitializeComponent and before Lib is assigned.
            this.FrmCnt.UseMainMei          = true;
            this.FrmCnt.UseSubDh            = false;
            this.FrmCnt.UseTabCnt           = false;
            this.FrmCnt.UseLeftPanel        = false;
            this.FrmCnt.UseSubMei           = false;
            this.FrmCnt.UseRightPanel       = false;
            this.FrmCnt.UseTreeView         = false;
            this.FrmCnt.UseBarDesName       = false;

            InitializeComponent();

            this.FrmLib = new JurikFormLib() ;
            Lib = this.FrmLib ;
        }

        /// <summary>
        ///    読み込み時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, EventArgs e)
        {
            // Only forwards to the base class, so all load behaviour comes from PayablesForm.
            base.Each_Load(sender, e);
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
            // JurikForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "JUrik";
            this.Text = "JUrik";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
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

    /// <summary>
    /// Adds no members to SharedServices; it gives FrmLib its own distinct type.
    /// </summary>
    public class JurikFormLib : SharedServices
    {
    }
}
