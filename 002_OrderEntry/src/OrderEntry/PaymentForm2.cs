/*
 * A search form whose apply button, after checking that a record exists, focuses the linked edit
 * field and runs the base SearchForm apply handler. This happens only when
 * IsEfldSearchFormThenSetValue returns false. Its constructor, Dispose and layout follow the same
 * pattern as the other search forms, with name and title SPayM.
 */
namespace OrderEntry
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using AlneNix;
    using WeifenLuo.WinFormsUI.Docking;

    public class PaymentForm2 : SearchForm
    {
        public PaymentFormLibrary FrmLib;
        public static PaymentForm2 Instance;
        private IContainer components;

        public PaymentForm2()
        {
            this.InitializeComponent();
            this.FrmLib = new PaymentFormLibrary();
            base.Lib = this.FrmLib;
        }

        /// <summary>
        /// SetFocus on the linked edit field runs before the base handler, and both are skipped
        /// when IsEfldSearchFormThenSetValue returns true.
        /// </summary>
        public override void On_BtnTekiyou_Click(object sender, EventArgs e)
        {
            if (!base.MainData.ExistRecord)
            {
                return;
            }
            if (!base.IsEfldSearchFormThenSetValue())
            {
                _ = base.LinkedEdt.dataHost;
                base.LinkedEdt.SetFocus();
                base.On_BtnTekiyou_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize) this.SourceBinding).BeginInit();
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
            base.SuspendLayout();
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3f9, 640);
            base.Name = "SPayM";
            this.Text = "SPayM";
            base.Controls.SetChildIndex(this.PnlShadow00, 0);
            base.Controls.SetChildIndex(this.DPnlSort, 0);
            base.Controls.SetChildIndex(this.SplitBase, 0);
            base.Controls.SetChildIndex(this.DPnl10Key, 0);
            base.Controls.SetChildIndex(this.DPnlCale, 0);
            base.Controls.SetChildIndex(this.DockPanelCondition, 0);
            base.Controls.SetChildIndex(this.BatchPanel, 0);
            base.Controls.SetChildIndex(this.PnlHeader, 0);
            base.Controls.SetChildIndex(this.DPanelSQL, 0);
            base.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            base.Controls.SetChildIndex(this.DPnlTrans, 0);
            ((ISupportInitialize) this.SourceBinding).EndInit();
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
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public static Type FormType = typeof(PaymentForm2);
    }
}
