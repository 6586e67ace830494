/*
 * Search form opened under a registered form name, with its title read from the form table. The
 * apply handler copies a value from the current search row into the owner's linked edit control.
 * It then runs the owner's validating handler, the control's validated step and the detail
 * display, in that order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OrderEntry
{
	public class CurrencyForm:SearchForm
	{
		public static System.Type FormType=typeof(CurrencyForm);
		public CurrencyFormLib FrmLib; //メインフォームのロジック処理定義
		public static CurrencyForm Current;
		public string FormName; //このフォームのフォーム登録名
		private System.ComponentModel.IContainer components=null;
		public CurrencyForm(string fname)
		{
			FormName=fname;
			IsUserForm=true;
			InitializeComponent();
			FrmLib=new CurrencyFormLib();
			Lib=FrmLib;
			this.Text=SqlHelper.GetStr("select FORMTITLE from "+AlneNix.AppStartup.EFrmTbl+" where FORMNAME="+SqlHelper.MojiIns(FormName));
			// Replaces the Name "SCurr" set by InitializeComponent with the registered name.
			this.Name=fname;
		}

		public override void On_BtnTekiyou_Click(object sender,EventArgs e)
		{
			// Stops without any change when the main data has no record, or when the linked
			// control's data host has no current record.
			if (!MainData.ExistRecord || (LinkedEdt!=null && LinkedEdt.dataHost!=null && !LinkedEdt.dataHost.Database.CurrentExist())) {
				return;
			} //エディットにフォーカスがあるときは、検索リストから選択し、
			if (LinkedEdt!=null) {
				LinkedEdt.SetFocus();
				if (LinkedEdt.dataHost!=null) {
					bool Flag=false;
					// A visible column bound to the control's own field supplies the value;
					// otherwise the first visible column does, e.g. a control on CURRE with CURRE
					// hidden takes the first visible column's value.
					foreach (DataGridViewColumn col in MainDh.Grid.Columns) {
						if (LinkedEdt._DataField==col.DataPropertyName && col.Visible) {
							Flag=true; break;
						}
					} //このコントロールが貼りついているフィールド名を持つ列が見つかるか調べ、
					if (Flag) {
						LinkedEdt._StrVal=UiMessages.ConvS(MainData.GetVal(LinkedEdt._DataField));
					}
					else {
						// Column 0 stays the choice when no column is visible.
						string FName=MainDh.Grid.Columns[0].DataPropertyName; //最初の列名を代表列名とする
						for (int i=0; i<MainDh.Grid.Columns.Count; i++) {
							if (MainDh.Grid.Columns[i].Visible) {
								FName=MainDh.Grid.Columns[i].DataPropertyName; break;
							}
						}
						LinkedEdt._StrVal=UiMessages.ConvS(MainData.GetVal(FName));
					} //コントロールの値を代表コラムの値と置き換える
					System.ComponentModel.CancelEventArgs cne=new System.ComponentModel.CancelEventArgs();
					OwnerFrm.TEditDB_Validating(LinkedEdt,cne);
					System.EventArgs ee=new System.EventArgs();
					LinkedEdt.CallValidated(ee);
					LinkedEdt.dataHost.MeisaiHyouji();
				}
				// The form closes only when a linked control exists and SearchFrmDousa is 0.
				if (SystemSettings.SearchFrmDousa==0) { Close(); }
			}
			if (OwnerFrm.DPnlCale.Visible) { OwnerFrm.DPnlCale.Switch(); }
			if (OwnerFrm.DPnl10Key.Visible) { OwnerFrm.DPnl10Key.Switch(); }
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components!=null) { components.Dispose(); }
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
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel,0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0,0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1,0);
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete,0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00,0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue,0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00,0);
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
			this.ClientSize=new System.Drawing.Size(1017,640);
			this.Name="SCurr";
			this.Controls.SetChildIndex(this.SplitBase,0);
			this.Controls.SetChildIndex(this.DPnl10Key,0);
			this.Controls.SetChildIndex(this.DPnlCale,0);
			this.Controls.SetChildIndex(this.DockPanelCondition,0);
			this.Controls.SetChildIndex(this.BatchPanel,0);
			this.Controls.SetChildIndex(this.PnlHeader,0);
			this.Controls.SetChildIndex(this.DPanelSQL,0);
			this.Controls.SetChildIndex(this.DPnlTxMessage,0);
			this.Controls.SetChildIndex(this.DPnlTrans,0);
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

namespace OrderEntry
{
	public class CurrencyFormLib:SharedServices
	{
	}
}
