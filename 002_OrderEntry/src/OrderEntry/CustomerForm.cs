/*
 * Adapts SearchForm to picking a customer row and writing it back to the editor that opened the
 * search. On apply, when the linked editor belongs to ReceOrderForm's SubDh, every column the two
 * tables share is copied into that record and EditCust is set. Otherwise the base SetValue does
 * the transfer.
 */
using System;
using AlneNix;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Security.Cryptography;

namespace OrderEntry {
	public class CustomerForm : SearchForm {

		public static Type FormType = typeof(OrderEntry.CustomerForm);

		public CustomerFormLib FrmLib = null;

		public static CustomerForm Instance;

		private System.ComponentModel.IContainer components = null;

		#region uFormInitialize

		/// <summary>
		/// Form初期化処理部
		/// </summary>
		public CustomerForm() : base() {
			InitializeComponent();
			this.FrmLib = new CustomerFormLib();
			this.Lib = FrmLib;
		}

		#endregion

		#region On_BtnTekiyou_Click
		/// <summary>
		/// 適用ボタンClick
		/// </summary>
		public override void On_BtnTekiyou_Click(object sender, EventArgs e) {
			if (MainData.ExistRecord == false || LinkedEdt != null && LinkedEdt.dataHost != null && LinkedEdt.dataHost.Database.CurrentExist() == false) {
				return; // レコードが存在しないときは何もしない
			}

			if (IsEfldSearchFormThenSetValue() == true) {
				return;
			}

			// With no linked editor nothing is transferred and the form stays open, but the
			// owner's calendar and ten-key panels are still hidden.
			if (LinkedEdt != null) {
				LinkedEdt.SetFocus();
				if (LinkedEdt.dataHost != null) {
					if (ReceOrderForm.Frm != null && LinkedEdt.dataHost == ReceOrderForm.Frm.SubDh) {
						// Every shared column is copied by name. The detail display is then
						// refreshed before EditCust receives the customer code.
						foreach (DataColumn cl in LinkedEdt.dataHost.Database.Table.Columns) {
							if (MainData.FieldExist(cl.ColumnName) == true) {
								ReceOrderForm.Frm.SubDh.Database.SetVal(cl.ColumnName, MainData.GetVal(cl.ColumnName));
							}
						}
						ReceOrderForm.Frm.SubDh.MeisaiHyouji();
						ReceOrderForm.Frm.EditCust._StrVal = MainData.Cust;
					} else {
						SetValue();
					}
				} else {
					SetValue();
				}
				if (SystemSettings.SearchFrmDousa == 0) {
					Close();
				}
			}

			// Switch is called only while a panel is visible, so these calls close the panels and
			// never open them.
			if (OwnerFrm.DPnlCale.Visible) {
				OwnerFrm.DPnlCale.Switch();
			}
			if (OwnerFrm.DPnl10Key.Visible) {
				OwnerFrm.DPnl10Key.Switch();
			}
		}
		#endregion

		#region ---- Dispose

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード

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
			// SCust
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1003, 640);
			this.Name = "SCust";
			this.Text = "SCust";
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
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

		}

		#endregion 

	}

	public class CustomerFormLib : SharedServices {
		public CustomerFormLib() : base() {
		}
	}
}
