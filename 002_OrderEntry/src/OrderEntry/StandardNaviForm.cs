/*
 * Search form whose apply button checks where the linked edit field's data host lives. If that
 * host is the TeikiTreeForm's TeikNaviDh, it copies the current record into TeikNaviData and
 * redisplays it. For any other owner or data host it defers to the base apply behaviour.
 */
using System;
using System.Drawing;

using AlneNix;
using OrderEntry;

namespace OrderEntry
{
	///<summary>
	///STeik
	///</summary>
	public	class	StandardNaviForm	:	SearchForm
	{
		public	StandardNaviFormLibrary FrmLib;

		public static StandardNaviForm Current;
		
		public static System.Type FormType = typeof(StandardNaviForm);
		
		public	StandardNaviForm() : base()
		{
			InitializeComponent();
			FrmLib = new StandardNaviFormLibrary();
			Lib = FrmLib;
		}

		public	override	void	On_BtnTekiyou_Click(object sender, System.EventArgs e)
		{
			if (MainData.ExistRecord == false) return;
				if (IsEfldSearchFormThenSetValue() == true) return;
			
			// The data host is taken from the linked edit field rather than the owner form, and
			// focus returns to that field before either path runs.
			OrderEntry.DataHouseControl dh = LinkedEdt.dataHost;
			LinkedEdt.SetFocus();
			if (OwnerFrm == OrderEntry.TeikiTreeForm.Current
			 && dh == OrderEntry.TeikiTreeForm.Current.TeikNaviDh)
				{
					SqlHelper.CopyDt2Dt(MainData,OrderEntry.TeikiTreeForm.Current.TeikNaviData , null, false, null, true, true); 
					OrderEntry.TeikiTreeForm.Current.TeikNaviDh.MeisaiHyouji();
					// Closes only when SearchFrmDousa is 0; otherwise the form stays open for
					// another pick.
					if(SystemSettings.SearchFrmDousa == 0)
					Close();
				}
			else
				{
					base.On_BtnTekiyou_Click(sender,e);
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
        // STeik
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.ClientSize = new System.Drawing.Size(1017, 640);
        this.Name = "STeik";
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
