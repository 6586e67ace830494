/*
 * Search form for Seiban records. When it is opened from the allocation tree form, its apply
 * button passes the current record to that form's ManuHikiateForTreeNodeS_Seiban and closes. From
 * any other owner it falls back to the base apply behaviour.
 */
using System;
using System.Drawing;

using AlneNix;
using OrderEntry;

namespace OrderEntry
{
	///<summary>
	///SSeib
	///</summary>
	public	class	SeibanSearchForm	:	SearchForm
	{
		public	SeibanFormLibrary FrmLib;

		public static SeibanSearchForm Current;
		
		public static System.Type FormType = typeof(SeibanSearchForm);
		
		public	SeibanSearchForm() : base()
		{
			InitializeComponent();
			FrmLib = new SeibanFormLibrary();
			Lib = FrmLib;
		}

		public	override	void	On_BtnTekiyou_Click(object sender, System.EventArgs e)
		{
			// Returns without action when there is no current record or
			// IsEfldSearchFormThenSetValue has handled the click; the tree-form path then closes
			// without checking SearchFrmDousa.
			if (MainData.ExistRecord == false) return;
				if (IsEfldSearchFormThenSetValue() == true) return;
			
			if (OwnerFrm == OrderEntry.AllocationTreeForm.Instance)
				{
					OrderEntry.AllocationTreeForm.Instance.ManuHikiateForTreeNodeS_Seiban((SeibanTable)MainData);
					Close();
				}
			else
				{
					base.On_BtnTekiyou_Click(sender, e);
				}
		}

		#region windows generated code
    private System.ComponentModel.IContainer components = null;
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region generated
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
        this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
        this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
        this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
        // 
        // SSeib
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.ClientSize = new System.Drawing.Size(1017, 640);
        this.Name = "SSeib";
        this.Text = "SSeib";
        this.Controls.SetChildIndex(this.SplitBase, 0);
        this.Controls.SetChildIndex(this.DPnlCale, 0);
        this.Controls.SetChildIndex(this.DPnl10Key, 0);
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
    #endregion
    #endregion
	}
}
