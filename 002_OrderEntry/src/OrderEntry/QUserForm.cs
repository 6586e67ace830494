/*
 * Builds the user-management screen on top of DataEntryForm. The constructor lays out the
 * inherited panels with InitializeComponent and then attaches a QUserFormLib as the form's Lib;
 * the form adds no behaviour of its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;
namespace OrderEntry
{
	/// <summary>マスタ作成|ユーザ管理の画面</summary>
	public class QUserForm : DataEntryForm
	{
		/// <summary>インスタンス</summary>
		public static QUserForm Instance;
		/// <summary>追加の Lib</summary>
		public QUserFormLib FrmLib;
		private System.ComponentModel.IContainer components = null;
		public static Type FormType = typeof(QUserForm);

		/// <summary>マスタ作成|ユーザ管理の画面</summary>
		public QUserForm()
		{
			this.InitializeComponent();
			
			FrmLib = new QUserFormLib();
			// FrmLib and the inherited Lib end up pointing at the same helper object.
			Lib = FrmLib;



}

/// <summary>後始末する</summary>
/// <param name="disposing">trueの時は Code で設定したオブジェクトのみ Dispose する。</param>
		protected override void Dispose(bool disposing)
		{
if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}



		/// <summary>Windows フォーム デザイナのサポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。	  </summary>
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
            // QUserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(997, 599);
            this.Name = "QUser";
            this.Text = "QUser";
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
	}
}
