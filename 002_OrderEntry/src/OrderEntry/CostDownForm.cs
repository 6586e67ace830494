/*
 * Shows price up/down rates from AlneNix.AppStartup.VCDwnTbl as a grid and a chart. BtnDate,
 * BtnDatePlan and BtnVendor all run BtnSet_Click. It writes SQL fragments into MainDh, loads the
 * grid with GetSiboriData, renames the grid columns and then redraws Chart02. With a date button
 * checked, rates are pivoted by date into one F_ column per vendor (ranked by summed GAKUSUM) plus
 * an OTHER column, and DrawChart draws one line per column. Otherwise GAKU-weighted averages per
 * BNAME are loaded and DrawAnalyse draws two bar series. vendorRows is filled by BtnSet_Click and
 * walked again by DrawChart, so DrawChart must run after that query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using AlneNix;

namespace OrderEntry
{
	/// <summary>
	/// DD_CD のクラスです。
	/// </summary>
	public class CostDownForm : BaseForm2
	{
		/// <summary>
		/// チャートの項目情報
		/// </summary>
		public struct ChartItem
		{
			/// <summary>
			/// Pivot column index: BtnSet_Click names the vendor's column F_ plus this number, and
			/// DrawChart binds the vendor's series to the same name.
			/// </summary>
			private int k_No;
			/// <summary>
			/// 番号
			/// </summary>
			public int No { get { return k_No; } set { k_No = value; } }
			private string k_Name;
			/// <summary>
			/// 名称
			/// </summary>
			public string Name { get { return k_Name; } set { k_Name = value; } }
			private string k_Code;
			/// <summary>
			/// コード
			/// </summary>
			public string Code { get { return k_Code; } set { k_Code = value; } }
		}
		/// <summary>
		/// Form演算用
		/// </summary>
		public static CostDownForm Current;
		/// <summary>
		/// Create Lib
		/// </summary>
		public CostDownFormLibrary FrmLib;
		/// <summary>
		/// Disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// タイプを取得します。
		/// </summary>
		public static System.Type FormType = typeof(CostDownForm);
		private StatefulToolStrip BarStyle;
		/// <summary>
		/// ボタン日
		/// </summary>
		public MacroButton BtnDate;
		private MacroButton BtnVendor;
		private ToolStripSeparator Separator1;
		private ToolStripLabel LblBName;
		private ToolStripTextBox EditBName;
		private MacroButton BtnBName;
		public MacroButton BtnDatePlan;
		private ToolStripSeparator toolStripSeparator2;
		/// <summary>
		/// Holds the VENDOR/BNAME rows from the ranking query in BtnSet_Click; DrawChart rewinds it
		/// with First and walks it again to build one series per row.
		/// </summary>
		private DataRowEditor vendorRows = new DataRowEditor();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CostDownForm()
		{
			InitializeComponent();

			// The same instance is handed to the base form's Lib, so the base class works through
			// this form's library.
			FrmLib = new CostDownFormLibrary();
			Lib = FrmLib;
		}

		/// <summary>
		/// 各種ボタンClick
		/// </summary>
		public override void On_DebBtn_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Each Form Load
		/// </summary>
		public override void Each_Load(object sender, EventArgs e)
		{
			base.Each_Load(sender, e);

			// Replaces the designer image of the lookup button at load time.
			BtnBName.Image = BRABERIO.Properties.Resources.Ten3;

			ChartTitle1.Text = "詳細値段のＵＰ／ＤＯＷＮ表示";
			ChartTitle2.Text = AlneNix.MessageTranslator.TransMsg(42805);
		}

		/// <summary>
		/// Each Form Show
		/// </summary>
		public override void Each_AfterShown()
		{
			base.Each_AfterShown();
			SetChecked(BarStyle, false);
			// When the DownBtnAll setting is on, the form triggers BtnDate at once so the date
			// chart loads on open; otherwise BtnDate starts unchecked.
			if (SystemSettings.DownBtnAll == true)
			{
				ClickInvoker.Click(BtnDate, true);
			}
			else
			{
				BtnDate.Checked = false;
			}
		}

		/// <summary>
		/// DrawChart
		/// </summary>
		private void DrawChart(bool i_bDate, string i_LinkBName, SortedList<string, ChartItem> i_Conditions)
		{
			// The title depends on which rate column feeds the chart: true comes from BtnDate
			// (A_ST_RATE), false from BtnDatePlan (OD_ST_RATE).
			if (i_bDate == true)
			{
				ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(43437);
			}
			else
			{
				ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(43438);
			}
			// Series and areas are cleared first so repeated clicks replace the chart instead of
			// stacking on it.
			Chart02.Series.Clear();
			Chart02.ChartAreas.Clear();
			ChartArea CA = new ChartArea();
			CA.AxisY.Title = AlneNix.MessageTranslator.TransMsg(42808);
			CA.AxisX.LabelStyle.Interval = 1;
			CA.AxisX.LabelStyle.Angle = -45;
			Chart02.ChartAreas.Add(CA);
			Chart02.DataSource = MainDh.Database.Table;
			vendorRows.First();
			do
			{
				// With an empty filter every vendor gets a series; otherwise only rows whose BName
				// equals the filter text exactly.
				if ((AlneNix.TextExtensions.isNull(i_LinkBName) == true) || (i_LinkBName == vendorRows.BName))
				{
					Chart02.Series.Add(vendorRows.Vendor);
					// The Y member is the F_ column that BtnSet_Click built for this vendor, found
					// through its Code key in i_Conditions.
					Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "F_" + i_Conditions[vendorRows.Vendor].No.ToString();
					Chart02.Series[Chart02.Series.Count - 1].LegendText = vendorRows.BName;
				}
			}
			while (vendorRows.Next());
			// OTHER holds the vendors outside the ranked list, so it is drawn only when no BName
			// filter narrows the chart.
			if (AlneNix.TextExtensions.isNull(i_LinkBName) == true)
			{
				Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(4200));
				Chart02.Series[Chart02.Series.Count - 1].YValueMembers = "OTHER";
			}
			// Every series shares DDATE as its X value and the same line style; the tooltip
			// repeats the legend text.
			for (int tempCountI = 0; tempCountI < Chart02.Series.Count; tempCountI++)
			{
				Chart02.Series[tempCountI].XValueMember = "DDATE";
				Chart02.Series[tempCountI].ChartType = SeriesChartType.Line;
				Chart02.Series[tempCountI].BorderWidth = 3;
				Chart02.Series[tempCountI].MarkerStyle = MarkerStyle.Diamond;
				Chart02.Series[tempCountI].MarkerSize = 15;
				Chart02.Series[tempCountI].ToolTip = Chart02.Series[tempCountI].LegendText;
			}
			// Binds to MainDh.Database.Table, which GetSiboriData has just filled.
			Chart02.DataBind();
		}

		/// <summary>
		/// DrawAnalyse
		/// </summary>
		private void DrawAnalyse()
		{
			ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42895) + "  " + AlneNix.MessageTranslator.TransMsg(43439);
			Chart02.Series.Clear();
			Chart02.ChartAreas.Clear();
			// With no records the method returns after the clear, leaving an empty chart.
			if (MainDh.Database.ExistRecord == false)
			{
				return;
			}
			ChartArea CA = new ChartArea();
			CA.AxisX.LabelStyle.Interval = 1;
			CA.AxisX.LabelStyle.Angle = -45;
			// A bar chart draws its X axis vertically; reversing it puts the first row (largest
			// GAKUSUM, from the query order) at the top.
			CA.AxisX.IsReversed = true;
			CA.AxisX.MajorGrid.Enabled = false;
			CA.AxisX.MajorTickMark.Enabled = false;
			Chart02.ChartAreas.Add(CA);
			Chart02.DataSource = MainDh.Database.Table;
			// Two bar series per BNAME: OD_ST_RATE and A_ST_RATE, side by side.
			Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(42810));
			int tempCountI = Chart02.Series.Count - 1;
			Chart02.Series[tempCountI].XValueMember = "BNAME";
			Chart02.Series[tempCountI].ChartType = SeriesChartType.Bar;
			Chart02.Series[tempCountI].YValueMembers = "OD_ST_RATE";
			Chart02.Series.Add(AlneNix.MessageTranslator.TransMsg(42811));
			tempCountI = Chart02.Series.Count - 1;
			Chart02.Series[tempCountI].XValueMember = "BNAME";
			Chart02.Series[tempCountI].ChartType = SeriesChartType.Bar;
			Chart02.Series[tempCountI].YValueMembers = "A_ST_RATE";
			Chart02.DataBind();
		}

		/// <summary>
		/// Form Tool Button Click
		/// </summary>
		private void BtnSet_Click(object sender, EventArgs e)
		{
			try
			{
				// Precision used for every cast; Oracle needs number(20,6), other databases take
				// decimal(20,6).
				string WF_DECIMALTYPE = " decimal(20,6) ";
				SortedList<string, ChartItem> Conditions = new SortedList<string, ChartItem>();

				if (AlneNix.AppStartup.LedgerDb.Info.DBType == AlneNix.TDBType.OracleType)
				{
					WF_DECIMALTYPE = " number(20,6) ";
				}
				MouseHG();
				// The BName filter only takes effect in the BtnDate chart, so its controls follow
				// that button's state.
				BtnBName.Enabled = BtnDate.Checked;
				EditBName.Enabled = BtnDate.Checked;
				LblBName.Enabled = BtnDate.Checked;

				TabCntMain.SelectedTab = TabMain;
				if ((BtnDate.Checked == true) || (BtnDatePlan.Checked == true))
				{
					int tempCountI = 0;
					string labSelectSt = "select cc.DDATE";
					string labFromSt = "from ( select c.DDATE";
					string labVendors = "";
					string WF_RATE;
					// BtnDate pivots A_ST_RATE and BtnDatePlan pivots OD_ST_RATE; if both are
					// checked, BtnDate wins.
					if (BtnDate.Checked == true)
					{
						WF_RATE = "A_ST_RATE";
					}
					else
					{
						WF_RATE = "OD_ST_RATE";
					}

					string TopStr = "";
					string WF_WHERE = "";
					// MakeTopStr fills both TopStr and WF_WHERE from LineNumOnChart; TopStr goes
					// after select, and a non-empty WF_WHERE gets its where keyword here.
					SqlHelper.SQL.MakeTopStr(SystemSettings.LineNumOnChart, out TopStr, "", out WF_WHERE);
					if (AlneNix.TextExtensions.isNotNull(WF_WHERE))
					{
						WF_WHERE = " where " + WF_WHERE;
					}
					if (vendorRows.GetSQL("select " + TopStr + " c.VENDOR,c.BNAME from " + AlneNix.AppStartup.VCDwnTbl + " c " + WF_WHERE + " group by c.VENDOR,c.BNAME order by sum(c.GAKUSUM) desc") == true)
					{
						do
						{
							ChartItem temp;
							temp = new ChartItem();
							// Each ranked vendor adds matching pieces: the inner case column F_n
							// keeps its rate only on that vendor's rows, and the outer sum rolls
							// it up per date. For vendors A and B, a row of vendor C with rate
							// 0.05 gives F_0=0, F_1=0 and adds 0.05 to OTHER.
							labSelectSt = labSelectSt + "," + SqlHelper.SQL.Cast("sum(F_" + tempCountI.ToString() + ")", WF_DECIMALTYPE) + " as F_" + tempCountI.ToString();
							labFromSt = labFromSt + "\r\n,case when c.VENDOR=" + SqlHelper.MojiIns(vendorRows.Vendor) + " then " + WF_RATE + " else 0 end as F_" + tempCountI.ToString();
							labVendors = labVendors + "," + SqlHelper.MojiIns(vendorRows.Vendor);
							temp.Code = vendorRows.Vendor;
							temp.Name = vendorRows.BName;
							temp.No = tempCountI;
							// The vendor code is the key, and No ties the entry back to its F_
							// column.
							Conditions.Add(temp.Code, temp);
							tempCountI = ++tempCountI;
						}
						while (vendorRows.Next());
					}
					// Strips the leading comma from the quoted list; if no vendor came back, the
					// list is empty and the method returns (MouseDef still runs in finally).
					labVendors = AlneNix.TextExtensions.RemoveStart(labVendors, 1);
					if (AlneNix.TextExtensions.isNull(labVendors))
					{
						return;
					}
					MainDh.SelectWorkStr = labSelectSt + "," + SqlHelper.SQL.Cast("sum(OTHER)", WF_DECIMALTYPE) + " as OTHER";
					// The inner query lists every row of the table, so each pivot column and OTHER
					// are built from the same rows before grouping by DDATE.
					MainDh.FromWorkStr = labFromSt + "\r\n,case when c.VENDOR not in(" + labVendors + ") then " + WF_RATE + " else 0 end as OTHER" + "\r\nfrom " + AlneNix.AppStartup.VCDwnTbl + " c) cc";
					MainDh.WhereWorkStr = "";
					MainDh.GroupByWorkStr = "group by cc.DDATE";
					MainDh.OrderByWorkStr = "order by cc.DDATE";
					MainDh.Grid.Columns.Clear();
					MainDh.Grid.AutoGenerateColumns = true;
					MainDh.GetSiboriData(true);
					MainDh.Grid.Columns["DDATE"].HeaderText = AlneNix.MessageTranslator.TransMsg(42812);
					MainDh.Grid.Columns["OTHER"].HeaderText = AlneNix.MessageTranslator.TransMsg(4200);
					vendorRows.First();
					// Values come back sorted by key, not by No, but each header is matched
					// through its own No; the name is used when present, otherwise the code.
					for (tempCountI = 0; tempCountI < Conditions.Keys.Count; tempCountI++)
					{
						if (AlneNix.TextExtensions.isNotNull(Conditions.Values[tempCountI].Name))
						{
							MainDh.Grid.Columns["F_" + Conditions.Values[tempCountI].No.ToString()].HeaderText = Conditions.Values[tempCountI].Name;
						}
						else
						{
							MainDh.Grid.Columns["F_" + Conditions.Values[tempCountI].No.ToString()].HeaderText = Conditions.Values[tempCountI].Code;
						}
					}
					// The BName filter is passed only in BtnDate mode; the plan chart always shows
					// all vendors plus OTHER.
					DrawChart(BtnDate.Checked, BtnDate.Checked ? EditBName.Text : "", Conditions);
				}
				else//取引先、購入先別　ＵＰ／ＤＯＷＮ表示
				{
					string TopStr = "";
					string WF_WHERE = "";
					SqlHelper.SQL.MakeTopStr(SystemSettings.BarNumOnChart, out TopStr, "", out WF_WHERE);
					// Each price and rate is averaged with GAKU as the weight, and the case
					// returns 0 when the weights sum to 0 instead of dividing by zero. Example:
					// GAKU 100 at STPRICE 10 and GAKU 300 at STPRICE 20 gives (1000+6000)/400 =
					// 17.5.
					MainDh.SelectWorkStr = "select " + TopStr + "c.BNAME,c.GAKUSUM,sum(c.GAKU) as GAKU" +
						"\r\n,case when sum(c.GAKU)<>0 then " + SqlHelper.SQL.Cast("sum(c.GAKU*c.STPRICE)/sum(c.GAKU)", WF_DECIMALTYPE) + " else 0 end as STPRICE" +
						"\r\n,case when sum(c.GAKU)<>0 then " + SqlHelper.SQL.Cast("sum(c.GAKU*c.ODPRICE)/sum(c.GAKU)", WF_DECIMALTYPE) + " else 0 end as ODPRICE" +
						"\r\n,case when sum(c.GAKU)<>0 then " + SqlHelper.SQL.Cast("sum(c.GAKU*c.OD_ST_RATE)/sum(c.GAKU)", WF_DECIMALTYPE) + " else 0 end as OD_ST_RATE" +
						"\r\n,case when sum(c.GAKU)<>0 then " + SqlHelper.SQL.Cast("sum(c.GAKU*c.APRICE)/sum(c.GAKU)", WF_DECIMALTYPE) + " else 0 end as APRICE" +
						"\r\n,case when sum(c.GAKU)<>0 then " + SqlHelper.SQL.Cast("sum(c.GAKU*c.A_ST_RATE)/sum(c.GAKU)", WF_DECIMALTYPE) + " else 0 end as A_ST_RATE";
					if (AlneNix.TextExtensions.isNotNull(WF_WHERE))
					{
						MainDh.WhereWorkStr = "where " + WF_WHERE;
					}
					// GAKUSUM is both grouped and ordered on, so the largest totals come first in
					// the grid and top the bar chart.
					MainDh.GroupByWorkStr = "group by c.BNAME,c.GAKUSUM";
					MainDh.OrderByWorkStr = "order by c.GAKUSUM desc,c.BNAME";
					MainDh.Grid.Columns.Clear();
					MainDh.Grid.AutoGenerateColumns = true;
					MainDh.GetSiboriData(true);
					MainDh.Grid.Columns["BNAME"].HeaderText = AlneNix.MessageTranslator.TransMsg(3067);
					MainDh.Grid.Columns["GAKUSUM"].HeaderText = AlneNix.MessageTranslator.TransMsg(42897);
					MainDh.Grid.Columns["GAKU"].HeaderText = AlneNix.MessageTranslator.TransMsg(3237);
					MainDh.Grid.Columns["STPRICE"].HeaderText = AlneNix.MessageTranslator.TransMsg(43461);
					MainDh.Grid.Columns["ODPRICE"].HeaderText = AlneNix.MessageTranslator.TransMsg(43462);
					MainDh.Grid.Columns["OD_ST_RATE"].HeaderText = AlneNix.MessageTranslator.TransMsg(43463);
					MainDh.Grid.Columns["APRICE"].HeaderText = AlneNix.MessageTranslator.TransMsg(43464);
					MainDh.Grid.Columns["A_ST_RATE"].HeaderText = AlneNix.MessageTranslator.TransMsg(43465);
					DrawAnalyse();
				}
				return;
			}
			catch (Exception Ex)
			{
				// Any failure in query building, loading or drawing is shown through the shared
				// error dialog instead of being thrown to the caller.
				AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(42725), Ex, 0);
			}
			finally
			{
				MouseDef();
			}
		}

		/// <summary>
		/// VendorKeyDowm
		/// </summary>
		private void VendorKeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the BName box runs BtnDate again, so the typed filter is applied to the
			// chart.
			if (e.KeyCode == Keys.Return)
			{
				ClickInvoker.Click(BtnDate, true);
			}
		}

		/// <summary>
		/// 取引先
		/// </summary>
		private void BtnBName_Click(object sender, EventArgs e)
		{
			// Extra condition on the lookup list, handed over through andWhere after the form is
			// linked.
			string labWhere = " v.GKU=0";
			ClickInvoker.FormShow(SectionForm2.SectionFormType, null, "", AlneNix.AppStartup.FileLib.fcSSect, null);//購入先
			SectionForm2.Frm.BringToFront();
			// Links the lookup to EditBName so the chosen BNAME value is written back into the
			// filter box, with this form as owner.
			SectionForm2.Frm.SetLinkedToolitem(EditBName, LblBName.Text, "BNAME", this);
			SectionForm2.Frm.andWhere = labWhere;
		}

		#region Dispose

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing == true && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region InitializeComponent

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostDownForm));
			this.BarStyle = new OrderEntry.StatefulToolStrip();
			this.BtnDate = new OrderEntry.MacroButton();
			this.BtnDatePlan = new OrderEntry.MacroButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnVendor = new OrderEntry.MacroButton();
			this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.LblBName = new System.Windows.Forms.ToolStripLabel();
			this.EditBName = new System.Windows.Forms.ToolStripTextBox();
			this.BtnBName = new OrderEntry.MacroButton();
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
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarStyle);
			this.PnlHeader.Controls.SetChildIndex(this.BarStyle, 0);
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
			// DPnlCale
			// 
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// BarStyle
			// 
			this.BarStyle._AllUpOnClosing = false;
			this.BarStyle.Dock = System.Windows.Forms.DockStyle.None;
			this.BarStyle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDate,
            this.BtnDatePlan,
            this.toolStripSeparator2,
            this.BtnVendor,
            this.Separator1,
            this.LblBName,
            this.EditBName,
            this.BtnBName});
			this.BarStyle.Location = new System.Drawing.Point(755, 0);
			this.BarStyle.Name = "BarStyle";
			this.BarStyle.Size = new System.Drawing.Size(490, 25);
			this.BarStyle.TabIndex = 47;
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
			this.BtnDate.Size = new System.Drawing.Size(57, 22);
			this.BtnDate.Text = AlneNix.MessageTranslator.TransMsg(42834);
			this.BtnDate.ToolTipText = AlneNix.MessageTranslator.TransMsg(42835);
			this.BtnDate.Click += new System.EventHandler(this.BtnSet_Click);
			// 
			// BtnDatePlan
			// 
			this.BtnDatePlan.AccessibleName = "BtnNAUP";
			this.BtnDatePlan.CheckOnClick = true;
			this.BtnDatePlan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnDatePlan.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnDatePlan.Image = ((System.Drawing.Image)(resources.GetObject("BtnDatePlan.Image")));
			this.BtnDatePlan.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnDatePlan.Name = "BtnDatePlan";
			this.BtnDatePlan.Size = new System.Drawing.Size(57, 22);
			this.BtnDatePlan.Text = AlneNix.MessageTranslator.TransMsg(42836);
			this.BtnDatePlan.ToolTipText = AlneNix.MessageTranslator.TransMsg(42837);
			this.BtnDatePlan.Click += new System.EventHandler(this.BtnSet_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator1";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnVendor
			// 
			this.BtnVendor.AccessibleName = "BtnNAUP";
			this.BtnVendor.CheckOnClick = true;
			this.BtnVendor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnVendor.ForeColor = System.Drawing.Color.MediumBlue;
			this.BtnVendor.Image = ((System.Drawing.Image)(resources.GetObject("BtnVendor.Image")));
			this.BtnVendor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnVendor.Name = "BtnVendor";
			this.BtnVendor.Size = new System.Drawing.Size(57, 22);
			this.BtnVendor.Text = AlneNix.MessageTranslator.TransMsg(42838);
			this.BtnVendor.ToolTipText = AlneNix.MessageTranslator.TransMsg(42839);
			this.BtnVendor.Click += new System.EventHandler(this.BtnSet_Click);
			// 
			// Separator1
			// 
			this.Separator1.Name = "Separator1";
			this.Separator1.Size = new System.Drawing.Size(6, 25);
			// 
			// LblBName
			// 
			this.LblBName.Name = "LblBName";
			this.LblBName.Size = new System.Drawing.Size(41, 22);
			this.LblBName.Text = AlneNix.MessageTranslator.TransMsg(1741);
			this.LblBName.Click += new System.EventHandler(this.BtnSet_Click);
			// 
			// EditBName
			// 
			this.EditBName.Name = "EditBName";
			this.EditBName.Size = new System.Drawing.Size(200, 25);
			this.EditBName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VendorKeyDown);
			// 
			// BtnBName
			// 
			this.BtnBName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnBName.Image = ((System.Drawing.Image)(resources.GetObject("BtnBName.Image")));
			this.BtnBName.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnBName.Name = "BtnBName";
			this.BtnBName.Size = new System.Drawing.Size(23, 22);
			this.BtnBName.Text = "toolStripButton1";
			this.BtnBName.Click += new System.EventHandler(this.BtnBName_Click);
			// 
			// DD_CostDown
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1257, 640);
			this.Name = "DD_CostDown";
			this.Text = "DD_CostDown";
			this.Controls.SetChildIndex(this.Chart02, 0);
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

		#endregion InitializeComponent

	}
	/// <summary>
	/// Form Library
	/// </summary>
	public class CostDownFormLibrary : SharedServices
	{
	}
}
