using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using System.ComponentModel;
using System.Drawing;

namespace OrderEntry
{
	public partial class BaseForm2
	{

		//'Form は、Dispose をオーバーライドしてコンポーネント一覧を消去します。 
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		//'注意: 以下のプロシージャは Windows フォーム デザイナで必要です。 
		//'デザイナを使用して変更できます。 
		//'コード エディタを使って変更しないでください。 
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			System.Windows.Forms.DataVisualization.Charting.Legend withEventsField_Legend_Chart02 = new System.Windows.Forms.DataVisualization.Charting.Legend();
			ChartTitle1 = new System.Windows.Forms.DataVisualization.Charting.Title();
			ChartTitle2 = new System.Windows.Forms.DataVisualization.Charting.Title();
			Chart02 = new System.Windows.Forms.DataVisualization.Charting.Chart();
			((System.ComponentModel.ISupportInitialize)SourceBinding).BeginInit();
			DPanelSQL.SuspendLayout();
			TabCntMain.SuspendLayout();
			TabMain.SuspendLayout();
			TabSub.SuspendLayout();
			DPnlTrans.SuspendLayout();
			BatchPanel.SuspendLayout();
			DPnlCale.SuspendLayout();
			SplitBase.SuspendLayout();
			DPnlSort.SuspendLayout();
			plSort.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)Chart02).BeginInit();
			this.SuspendLayout();
			//
			//DPanelSQL
			//
			DPanelSQL.Controls.SetChildIndex(SqlPanel, 0);
			//
			//DPnlTrans
			//
			DPnlTrans.Controls.SetChildIndex(LabelTrans1, 0);
			DPnlTrans.Controls.SetChildIndex(LabelTrans0, 0);
			//
			//BatchPanel
			//
			BatchPanel.Controls.SetChildIndex(CBxDelete, 0);
			BatchPanel.Controls.SetChildIndex(ECValue, 0);
			BatchPanel.Controls.SetChildIndex(BtnDoHenkan00, 0);
			BatchPanel.Controls.SetChildIndex(EditKoumoku00, 0);
			//
			//DPnlCale
			//
			DPnlCale.Controls.SetChildIndex(Calendar, 0);
			//
			//DPnlSort
			//
			DPnlSort.Controls.SetChildIndex(plSort, 0);
			//
			//Legend_Chart02
			//
			withEventsField_Legend_Chart02.Name = "Legend1";
			Chart02.Legends.Add(withEventsField_Legend_Chart02);
			this.Chart02.Location = new System.Drawing.Point(159, 88);
			this.Chart02.Name = "Chart02";
			this.Chart02.Size = new System.Drawing.Size(276, 186);
			this.Chart02.TabIndex = 44;
			this.Chart02.Text = "chart1";
			//
			//ChartTitle1
			//
			ChartTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			ChartTitle1.Name = "Title1";
			ChartTitle1.Text = global::AlneNix.MessageTranslator.TransMsg(42736);
			//
			//ChartTitle2
			//
			ChartTitle2.Alignment = System.Drawing.ContentAlignment.MiddleRight;
			ChartTitle2.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
			ChartTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			ChartTitle2.Name = "Title2";
			ChartTitle2.Text = global::AlneNix.MessageTranslator.TransMsg(42840);
			//
			//Chart02
			//
			Chart02.Titles.Add(ChartTitle1);
			Chart02.Titles.Add(ChartTitle2);
			//TX02
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
			this.ClientSize = new System.Drawing.Size(1257, 640);
			this.Controls.Add(Chart02);
			this.Name = "TX02";
			this.FormClosing += Tx02_Closing;
			Controls.SetChildIndex(Chart02, 0);
			Controls.SetChildIndex(DPnlTrans, 0);
			Controls.SetChildIndex(DPnlTxMessage, 0);
			Controls.SetChildIndex(DockPanelCondition, 0);
			Controls.SetChildIndex(SplitBase, 0);
			Controls.SetChildIndex(BatchPanel, 0);
			Controls.SetChildIndex(PnlHeader, 0);
			Controls.SetChildIndex(DPanelSQL, 0);
			Controls.SetChildIndex(DPnl10Key, 0);
			Controls.SetChildIndex(DPnlCale, 0);
			Controls.SetChildIndex(DPnlSort, 0);


			((System.ComponentModel.ISupportInitialize)SourceBinding).EndInit();
			DPanelSQL.ResumeLayout(false);
			DPanelSQL.PerformLayout();
			TabCntMain.ResumeLayout(false);
			TabMain.ResumeLayout(false);
			TabSub.ResumeLayout(false);
			DPnlTrans.ResumeLayout(false);
			DPnlTrans.PerformLayout();
			BatchPanel.ResumeLayout(false);
			BatchPanel.PerformLayout();
			DPnlCale.ResumeLayout(false);
			DPnlCale.PerformLayout();
			SplitBase.ResumeLayout(false);
			DPnlSort.ResumeLayout(false);
			DPnlSort.PerformLayout();
			plSort.ResumeLayout(false);
			plSort.PerformLayout();
			((System.ComponentModel.ISupportInitialize)Chart02).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
