/*
 * A SearchForm screen with no behaviour of its own. The constructor builds the designer layout,
 * then creates a CurrencyFormLib2 and stores it in both FrmLib and the inherited Lib, so
 * base-class code and this form share one helper.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
  public class CurrencyForm2 : SearchForm {

    public static CurrencyForm2 Instance;
    public CurrencyFormLib2 FrmLib;

    public static Type FormType = typeof(CurrencyForm2);

    private System.ComponentModel.IContainer components;

    #region Constructor

    public CurrencyForm2()
      : base() {
      InitializeComponent();
      FrmLib = new CurrencyFormLib2();
      Lib = FrmLib;
    }

    #endregion

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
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
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      // 
      // CurrencyForm2
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(1017, 640);
      this.Name = "SCurr";
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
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
