/*
 * Form built on ActualPrintForm that adds only its layout and pairs itself with an empty
 * PrinSagyJituFormLib.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OrderEntry
{
	public class PrinSagyJituForm:ActualPrintForm
	{
		public static System.Type FormType=typeof(PrinSagyJituForm);
		public static PrinSagyJituForm Current;
		public PrinSagyJituFormLib FrmLib; //メインフォームのロジック処理定義
		private System.ComponentModel.IContainer components=null;
		public PrinSagyJituForm()
		{
			InitializeComponent();
			FrmLib=new PrinSagyJituFormLib();
			// Lib gets the same instance as FrmLib, so the base class works through this object.
			Lib=FrmLib;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components!=null) { components.Dispose(); }
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.Pnl00Sita.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.SuspendLayout();
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel,0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0,0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1,0);
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete,0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00,0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue,0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00,0);
			this.DPnlCale.Controls.SetChildIndex(this.Calendar,0);
			this.DPnlSort.Controls.SetChildIndex(this.plSort,0);
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(800,450);
			this.Name="PrinSagyJitu";
			this.Text="PrinSagyJitu";
			this.Controls.SetChildIndex(this.PnlShadow00,0);
			this.Controls.SetChildIndex(this.SplitBase,0);
			this.Controls.SetChildIndex(this.PnlHeader,0);
			this.Controls.SetChildIndex(this.DPanelSQL,0);
			this.Controls.SetChildIndex(this.DockPanelCondition,0);
			this.Controls.SetChildIndex(this.DPnlTxMessage,0);
			this.Controls.SetChildIndex(this.DPnlTrans,0);
			this.Controls.SetChildIndex(this.BatchPanel,0);
			this.Controls.SetChildIndex(this.DPnlCale,0);
			this.Controls.SetChildIndex(this.DPnl10Key,0);
			this.Controls.SetChildIndex(this.DPnlSort,0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.Pnl00Sita.ResumeLayout(false);
			this.Pnl00Sita.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.DPnlCale.ResumeLayout(false);
			this.DPnlCale.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

namespace OrderEntry
{
	public class PrinSagyJituFormLib:StandardComponent
	{
	}
}
