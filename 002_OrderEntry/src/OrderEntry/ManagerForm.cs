/*
 * Manager search screen built on SearchForm: the constructor lays out inherited panels and
 * installs a ManagerFormLib as the service library, adding no behaviour of its own.
 */
using System;
using AlneNix;

namespace OrderEntry
{

	#region 検索
	/// <summary>
	/// Manager search screen. It keeps the SearchForm behaviour unchanged and supplies only its
	/// layout and service instance.
	/// </summary>
	public class ManagerForm : SearchForm
	{
		public ManagerFormLib FrmLib;

		/// <summary>
		/// メインフォーム
		/// </summary>
		public static ManagerForm Instance;

		public static Type FormType = typeof(ManagerForm);

		public ManagerForm()
		{
			// Components are built before the library is assigned to Lib.
			InitializeComponent();
			FrmLib = new ManagerFormLib();
			// FrmLib and Lib hold the same instance, so typed access here and base-class calls
			// through Lib share one library.
			Lib = FrmLib;
		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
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
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1017, 640);
			this.Name = "SWMan";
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
	}


	/// <summary>
	/// ライブラリ
	/// </summary>
	public class ManagerFormLib : SharedServices
	{
		public ManagerFormLib()
		{
		}
	}
	#endregion

}
