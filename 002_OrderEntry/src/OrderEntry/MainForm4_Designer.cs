/*
 * After the base add runs, Dh_Add_Click reads the EDITFOCUS text value for the owner form's
 * upper-cased name from the control table and moves sub detail focus there. InitializeComponent
 * only repositions inherited controls and names the form.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	public partial class MainForm4 : DataEntryForm
	{
		private System.ComponentModel.IContainer components;

		//'##########################################################################################

		public override void Dh_Add_Click(object sender, System.EventArgs e)
		{
			base.Dh_Add_Click(sender, e);
			//サブ明細にフォーカスを移動
			string WFocusName = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));

			SubDh.MeisaiFocus(WFocusName);
		}

		//#############################################################################

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//************************************************************

		private void InitializeComponent()
		{
			this.DPanelSQL.SuspendLayout();
			this.DockPanelCondition.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DockPanelCondition
			// 
			this.DockPanelCondition.Location = new System.Drawing.Point(879, 59);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Size = new System.Drawing.Size(997, 38);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// AKens
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(997, 599);
			this.Name = "AKens";
			this.Text = "AKens";
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
		}
		//************************************************************
	}
}
