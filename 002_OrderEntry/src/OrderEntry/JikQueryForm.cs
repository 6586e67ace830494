/*
 * Query form that runs its designer layout, then sets every FrmCnt option except UseMainMei to
 * false, and creates a JikQueryLib kept as both FrmLib and the base form's Lib.
 */
using System;

using System.Drawing;

using Microsoft.Win32;
using AlneNix;

namespace OrderEntry {
	/// <summary>
	/// QLJik の概要の説明です。
	/// </summary>
	public class JikQueryForm : DataEntryForm {
		public static JikQueryForm Instance;
		public JikQueryLib FrmLib;
		private System.ComponentModel.IContainer components;

		public JikQueryForm() {
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();

			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseTabCnt = false;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = false;

			FrmLib = new JikQueryLib();
			// Both fields refer to one object, so the base form and FrmLib work on the same
			// library.
			Lib = FrmLib;
			}

		public override void Each_Load(object sender, EventArgs e) {
			}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.DPanelSQL.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// JikQueryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1257, 640);
			this.Name = "QLJik";
			this.Text = "QLJik";
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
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
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

			}
		#endregion

		static public System.Type FormType = typeof(JikQueryForm);

	}
}
