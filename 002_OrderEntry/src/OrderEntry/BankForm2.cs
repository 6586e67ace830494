/*
 * Defines a SearchForm with no behavior of its own. The constructor builds the designer layout and
 * assigns a BankFormLib2, which adds nothing to SharedServices, to both FrmLib and the base Lib.
 * Searching and applying therefore come entirely from the base class.
 */
using System;
using AlneNix;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Security.Cryptography;

namespace OrderEntry {
	public class BankForm2 : SearchForm {

		public static Type FormType = typeof(OrderEntry.BankForm2);

		public BankFormLib2 FrmLib = null;

		public static BankForm2 Instance;

		private System.ComponentModel.IContainer components = null;

		#region uFormInitialize

		/// <summary>
		/// Form初期化処理部
		/// </summary>
		public BankForm2() : base() {
			InitializeComponent();
			this.FrmLib = new BankFormLib2();
			this.Lib = FrmLib;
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
			this.BasePnlLeft.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.BasePnlRight.SuspendLayout();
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
			// SBank
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1017, 640);
			this.Name = "SBank";
			this.Text = "SBank";
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion 

	}

	public class BankFormLib2 : SharedServices {
		public BankFormLib2() : base() {
		}
	}
}
