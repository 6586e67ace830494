/*
 * A Windows Forms screen that shows monthly figures as a grid and a chart when its toolbar toggle
 * is checked. The constructor hands a MonthlyTrendFormLib to the base form. Each_Load sets the
 * chart title and keeps the menu caption string. Each_AfterShown either hands the toggle to
 * SharedState.Vocabulary.Click or unchecks it. BtnDate_Click fills MainDh's query parts, loads the
 * grid, renames its columns from that caption and calls Chart1_Set, which plots the same table.
 * Chart2_Set builds a different, two-series column chart from the same table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Oracle.ManagedDataAccess.Client;

namespace OrderEntry
{
	/// <summary>注文手配画面クラス</summary>
	public class MonthlyTrendForm : OrderEntry.BaseForm2
	{
		/// <summary>
		///例MonthlyTrendForm
		///</summary>
		public static MonthlyTrendForm Instance = null;

		/// <summary>画面ライブラリ</summary>	
		public new OrderEntry.MonthlyTrendFormLib FrmLib = null;

		/// <summary>メニューに表示する名称</summary>		
		private string MInfoMenuName;

		#region VS Constructor/Dispose

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MonthlyTrendForm()
		{
			FrmCnt.NeedCaleOpen = true;
			InitializeComponent();
			// The instance goes into both the hiding FrmLib field and the base Lib, so this form
			// and base-form code share one object.
			FrmLib = new MonthlyTrendFormLib();
			Lib = FrmLib;
		}

		#endregion




		/// <summary>
		/// データベースからの読込を行ったとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void On_DebBtn_Click(object sender, EventArgs e)
		{

		}



		/// <summary>
		/// メイン
		/// </summary>
		/// <param name="Sender">呼び出し側</param>
		/// <param name="e">イベント</param>
		public override void Each_Load(object sender, System.EventArgs e)
		{
			base.Each_Load(sender, e);

			// MInfoMenuName is cached just after this; BtnDate_Click later uses it for the grid
			// column headers.
			ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42726);
            ChartTitle2.Text  = "";

            // 表示明細名称
            MInfoMenuName = MainDh.GrdCaptnStr;
		}


		/// <summary>
		/// 初回表示で(配備後)
		/// </summary>
		public override void Each_AfterShown()
		{
			base.Each_AfterShown();
			SetChecked(BarStyle, false);

			// When DownBtnAll is set, the button is passed to SharedState.Vocabulary.Click with
			// true. Otherwise it is just unchecked, and nothing is loaded here.
			if (AlneNix.AppStartup.Network.DownBtnAll)
			{
                OrderEntry.MacroButton s = BtnDate;
                SharedState.Vocabulary.Click(s, true);
            }
			else
			{
                BtnDate.Checked  = false;
            }

		}




        /// <summary>
        /// Clearing series and areas first means repeated calls replace the chart instead of
        /// stacking on it. The YValueMembers names must match the aliases in BtnDate_Click's select
        /// list, and Y4MM supplies the X axis.
        /// </summary>
        private void Chart1_Set()
        {
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();

            ChartArea ca = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42727);
                ca.AxisY.Title   =          AlneNix.MessageTranslator.TransMsg(42728);
            ca.AxisX.LabelStyle.Interval = 1;
            ca.AxisX.LabelStyle.Angle = -45;  // ラベルの傾斜はIntervalの後にAngleを設定する
            Chart02.ChartAreas.Add(ca);

            Chart02.DataSource = MainDh.Database.Table;

            int i = 0;
            // Each series is added unnamed and then reached by index, so i must follow the order
            // of the Add calls.
            Chart02.Series.Add("");
            Chart02.Series[i].YValueMembers = "WORK";
            Chart02.Series[i].Name = AlneNix.MessageTranslator.TransMsg(42729);

            i = 1;
            Chart02.Series.Add("");
            Chart02.Series[i].YValueMembers = "SLIP0";
            Chart02.Series[i].Name = AlneNix.MessageTranslator.TransMsg(42730);

            i = 2;
            Chart02.Series.Add("");
            Chart02.Series[i].YValueMembers = "SLIP1";
            Chart02.Series[i].Name = AlneNix.MessageTranslator.TransMsg(42731);

            i = 3;
            Chart02.Series.Add("");
            Chart02.Series[i].YValueMembers = "RECE";
            Chart02.Series[i].Name = AlneNix.MessageTranslator.TransMsg(42732);

            for (int m = 0; m < 4; m++)
            {
                Chart02.Series[m].XValueMember = "Y4MM";
                Chart02.Series[m].ChartType = SeriesChartType.Line;
                Chart02.Series[m].BorderWidth = 3;
                Chart02.Series[m].MarkerStyle = MarkerStyle.Diamond;
                Chart02.Series[m].MarkerSize = 15;
				// ToolTip is set after Name so it picks up the translated series name.
				Chart02.Series[m].ToolTip = Chart02.Series[m].Name;
            }
           
            // DataBind runs only after all four series are configured against the DataSource
            // table.
            Chart02.DataBind();
        }


        private void Chart2_Set()
        {
            Chart02.Series.Clear();
            Chart02.ChartAreas.Clear();
            // Unlike Chart1_Set, an empty result stops here and leaves the chart blank with the
            // previous title.
            if (MainDh.Database.ExistRecord == false)
            {
                return;
            }

            ChartArea ca = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42733);
                ca.AxisY.Title   =          AlneNix.MessageTranslator.TransMsg(42728);
            ca.AxisX.LabelStyle.Interval = 1;
            ca.AxisX.LabelStyle.Angle = -45;  // ラベルの傾斜はIntervalの後にAngleを設定する
            Chart02.ChartAreas.Add(ca);

            Chart02.DataSource = MainDh.Database.Table;

            int i = 0;
            Chart02.Series.Add("");
            Chart02.Series[i].YValueMembers = "GAKU";
            Chart02.Series[i].Name = AlneNix.MessageTranslator.TransMsg(42734);

            i = 1;
            Chart02.Series.Add("");
            Chart02.Series[i].YValueMembers = "SALE";
            Chart02.Series[i].Name = AlneNix.MessageTranslator.TransMsg(3812);

            for (int m = 0; m < 2; m++)
            {
                Chart02.Series[m].XValueMember = "Y4MM";
                Chart02.Series[m].ChartType = SeriesChartType.Column;
				Chart02.Series[m].ToolTip = Chart02.Series[m].Name;
            }

            Chart02.DataBind();
        }


        /// <summary>(他画面へ転送した時にも表示される)</summary>
        private void BtnDate_Click(object sender, System.EventArgs e)
		{
			try
			{
				MouseHG();
				bool ck;
                ck = BtnDate.Checked;

                // The tab switch happens even when the button is unchecked; in that case no query
                // runs and the chart keeps its last content.
                TabCntMain.SelectedTab = TabMain;

                if (ck == true)
                {
                    // Each amount is divided by 1000 and aliased back to its own name, so chart
                    // bindings and grid lookups by name still work. For example, 1234567 is shown
                    // as 1234.567.
                    MainDh.SelectWorkStr =  "select Y4MM" + AlneNix.MessageTranslator.CrLfm +",WORK/1000 as WORK"             
                                            + AlneNix.MessageTranslator.CrLfm + ",SLIP0/1000 as SLIP0"  
                                            + AlneNix.MessageTranslator.CrLfm + ",SLIP1/1000 as SLIP1" 
                                            + AlneNix.MessageTranslator.CrLfm + ",RECE/1000 as RECE";

                    // WHERE and GROUP BY are emptied so that parts left from an earlier query are
                    // not reused. The j. prefix expects the query to use j as its table alias.
                    MainDh.WhereWorkStr = "";
                    MainDh.GroupByWorkStr = "";
                    MainDh.OrderByWorkStr = "order by j.Y4MM";

                    // 明細画面に、データを設定する
                    MainDh.Grid.Columns.Clear();
                    // The columns are regenerated from the result, so the name lookups below throw
                    // if a column is missing; that exception reaches the catch block.
                    MainDh.Grid.AutoGenerateColumns = true;
                    MainDh.GetAllData();

                    // CutStr takes s0 by ref, so working on a copy keeps MInfoMenuName intact for
                    // the next click. The five calls run in column order on whatever s0 holds
                    // after the previous call.
                    string s0 = MInfoMenuName;
                    MainDh.Grid.Columns["Y4MM"].HeaderText = AlneNix.AppStartup.Ui.CutStr(ref s0);
                    MainDh.Grid.Columns["WORK"].HeaderText = AlneNix.AppStartup.Ui.CutStr(ref s0);
                    MainDh.Grid.Columns["SLIP0"].HeaderText = AlneNix.AppStartup.Ui.CutStr(ref s0);
                    MainDh.Grid.Columns["SLIP1"].HeaderText = AlneNix.AppStartup.Ui.CutStr(ref s0);
                    MainDh.Grid.Columns["RECE"].HeaderText = AlneNix.AppStartup.Ui.CutStr(ref s0);

                    // The chart is drawn after GetAllData because it binds to the table that call
                    // filled.
                    Chart1_Set();
                }
                // Returning inside try still runs finally, so MouseDef restores the cursor on
                // every path.
                return;
			}
			catch (Exception ex)
			{
                // Any failure in the query, the column lookups or the chart setup is reported here
                // instead of escaping the click handler.
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(42725), ex, 0);
			}
			finally
			{
				MouseDef();
			}
		}




		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		// 固有コード (ベース画面でなく、この画面でのみ配置)
		#region コンポーネント デザイナで生成されたコード

		private System.ComponentModel.IContainer components = null;



        private StatefulToolStrip BarStyle;

        public OrderEntry.MacroButton BtnDate;



		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonthlyTrendForm));
            this.BarStyle = new OrderEntry.StatefulToolStrip();
            this.BtnDate = new OrderEntry.MacroButton();

            ((System.ComponentModel.ISupportInitialize)(this.Chart02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.BarStyle.SuspendLayout();
            this.SuspendLayout();

            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            this.PnlHeader.Controls.Add(this.BarStyle);
            this.PnlHeader.Controls.SetChildIndex(this.BarStyle, 0);

            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);


            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);

            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);

            // 
            // BarStyle
            // 

            this.BarStyle._AllUpOnClosing = false;
            this.BarStyle.Dock = System.Windows.Forms.DockStyle.None;
            this.BarStyle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDate});
            this.BarStyle.Location = new System.Drawing.Point(770, 2);
            this.BarStyle.Name = "BarStyle";
            this.BarStyle.Size = new System.Drawing.Size(43, 25);
            this.BarStyle.TabIndex = 49;
            this.BarStyle.Text = "tBar1";
            // 
            // BtnDate
            // 
            this.BtnDate.AccessibleName = "BtnNAUP";
            this.BtnDate.CheckOnClick = true;
            this.BtnDate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDate.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDate.Image = ((System.Drawing.Image)(resources.GetObject("BtnDate.Image")));
            this.BtnDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDate.Name = "BtnDate";
            this.BtnDate.Size = new System.Drawing.Size(33, 22);
            this.BtnDate.Text = AlneNix.MessageTranslator.TransMsg(42714);
            this.BtnDate.ToolTipText = AlneNix.MessageTranslator.TransMsg(42842);
            this.BtnDate.Click += new System.EventHandler(this.BtnDate_Click);
            // 
            // DD_JyuchuuTehai
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "DD_JyuchuuTehai";
            this.Text = "DD_JyuchuuTehai";

            this.Controls.SetChildIndex(this.Chart02, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);

            ((System.ComponentModel.ISupportInitialize)(this.Chart02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.BarStyle.ResumeLayout(false);
            this.BarStyle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

		/// <summary>
		/// Original Type
		/// </summary>
		public static Type FormType = typeof(OrderEntry.MonthlyTrendForm);
	}
	/// <summary>
	/// MonthlyTrendFormのライブラリフォーム
	/// </summary>
	public class MonthlyTrendFormLib : SharedServices
	{
		/// <summary>
		/// The class adds nothing of its own; all its behaviour comes from SharedServices.
		/// </summary>
		public MonthlyTrendFormLib()
		{
		}
	}
}
