/*
 * Builds a vehicle search screen from SearchForm, giving it its own size and caption and a
 * VehicleFormLib service instance that the base class reaches through Lib.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OracleClient;
using AlneNix;


namespace OrderEntry
{
	/// <summary>
	/// Vehicle search screen. All search and apply behaviour comes from SearchForm, and this class
	/// adds only layout and its own service instance.
	/// </summary>
	public class VehicleForm : SearchForm
	{
		public VehicleForm()
		{
			// Layout must exist before the service object is attached.
			InitializeComponent();
			FrmLib  = new VehicleFormLib();
			// FrmLib and the inherited Lib point to one instance, so replacing FrmLib later leaves
			// Lib on the old object.
			Lib = FrmLib;
		}

		public VehicleFormLib FrmLib;

		/// <summary>
		/// メインフォーム
		/// </summary>
		public static VehicleForm Instance;

		public static Type FormType = typeof(VehicleForm);

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout on the inherited panels is suspended, their controls are restacked, and layout is
		/// then resumed in matching order.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.SuspendLayout();
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1017, 640);
			this.Name = "SVhcl";
			this.Text = "SVhcl";
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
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
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}


	/// <summary>
	/// ライブラリ
	/// </summary>
	public class VehicleFormLib : SharedServices
	{
		public VehicleFormLib()
		{
		}
	}


}
