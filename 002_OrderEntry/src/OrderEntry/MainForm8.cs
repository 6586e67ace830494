/*
 * Defines a data-entry form that reuses controls from its base form and reorders and resizes some
 * of them at construction. It then creates one library object and exposes it through both its own
 * typed field and the inherited Lib member.
 */
namespace OrderEntry {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class SubFormLibrary : SharedServices {
		public SubFormLibrary() {
		}
	}

	public class MainForm8 : OrderEntry.DataEntryForm {
		public static MainForm8 Instance;

		public MainFormLibrary5 FrmLib;				// ﾗｲﾌﾞﾗﾘ取得（自FORMの関数等々。）

		private System.ComponentModel.IContainer components;

		public MainForm8() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			FrmLib = new MainFormLibrary5();
            // Lib and FrmLib now hold the same instance, so base-form code and this form share one
            // library.
            Lib = FrmLib;

		}

		protected override void Dispose( bool disposing ) {
			if( disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード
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
			// PnlHeader
			// 
			this.PnlHeader.Location = new System.Drawing.Point(25, 0);
			this.PnlHeader.Size = new System.Drawing.Size(934, 38);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// MainForm8
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(997, 599);
			this.Name = "QSltH";
			this.Text = "QSltH.cs";
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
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

		public static System.Type FormType = typeof(MainForm8);

	}
	public class MainFormLibrary5 : SharedServices {

		public MainFormLibrary5() {
		}
	}
}
